/*
 * A Windows Forms window that shows live pen-tablet state next to the mouse position. On load it
 * hooks four handlers to Tablet's events for pen movement, pressure change and proximity enter and
 * leave. Each handler overwrites the text of one label. It also reads Tablet's presence, enabled
 * flag and name once. Mouse movement over the form updates a separate label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenlefen.Tablets;

namespace Fenlefen.Demos.Tablets {
    public class Form1 : TabletForm {
		private Label mouseLocationLabel;
		private Label penLocationLabel;
		private Label pressureLabel;
		private Label tabletPresentlabel;
		private Label penProximityLabel;
		private Label tabletEnabledlabel;
		private Label tabletNameLabel;
		private System.ComponentModel.IContainer components = null;

        public Form1() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the constructor's InitializeComponent, so every label the handlers write to
        /// already exists.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {
            Tablet.PenMove +=
               new EventHandler<TabletEventArgs>(tablet_PenMove);

            Tablet.NormalPressureChange +=
               new EventHandler<TabletEventArgs>(
                       tablet_NormalPressureChange);

            Tablet.ProximityEnter +=
                    new EventHandler<EventArgs>(tablet_ProximityEnter);

            Tablet.ProximityLeave +=
                  new EventHandler<EventArgs>(tablet_ProximityLeave);

            // Only the true case is written; otherwise the label keeps its designer text ending in
            // "false".
            if (Tablet.Present()) {
                tabletPresentlabel.Text = "Tablet present: true";
            }

            if (Tablet.Enabled) {
                tabletEnabledlabel.Text = "Tablet enabled: true";
            }

            tabletNameLabel.Text = "Tablet name: " + Tablet.Name;
        }

        /// <summary>
        /// Coordinates are shown as the event gives them, e.g. X=120, Y=45 gives "Pen location:
        /// 120, 45".
        /// </summary>
        private void tablet_PenMove(object o, TabletEventArgs e) {
            penLocationLabel.Text = "Pen location: " + e.X + ", " + e.Y;
        }

        void tablet_NormalPressureChange(object o, TabletEventArgs e) {
            pressureLabel.Text = "Pressure: " + e.NormalPressure;
        }

        void tablet_ProximityEnter(
                     object o, EventArgs e) {
            penProximityLabel.Text = "Pen proximity: entered";
        }

        void tablet_ProximityLeave(
                      object o, EventArgs e) {
            penProximityLabel.Text = "Pen proximity: left";
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e) {
            mouseLocationLabel.Text = "Mouse location: " + e.X + ", " + e.Y;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region InitializeComponent
		/// <summary>
		/// Stacks seven labels at x=12 and wires Load and MouseMove; layout stays suspended until
		/// all are added.
		/// </summary>
		private void InitializeComponent() {
			mouseLocationLabel = new System.Windows.Forms.Label();
			penLocationLabel = new System.Windows.Forms.Label();
			pressureLabel = new System.Windows.Forms.Label();
			tabletPresentlabel = new System.Windows.Forms.Label();
			penProximityLabel = new System.Windows.Forms.Label();
			tabletEnabledlabel = new System.Windows.Forms.Label();
			tabletNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mouseLocationLabel
			// 
			this.mouseLocationLabel.AutoSize = true;
			this.mouseLocationLabel.Location = new System.Drawing.Point(12, 9);
			this.mouseLocationLabel.Name = "mouseLocationLabel";
			this.mouseLocationLabel.Size = new System.Drawing.Size(82, 13);
			this.mouseLocationLabel.TabIndex = 1;
			this.mouseLocationLabel.Text = "Mouse location:";
			// 
			// penLocationLabel
			// 
			this.penLocationLabel.AutoSize = true;
			this.penLocationLabel.Location = new System.Drawing.Point(12, 101);
			this.penLocationLabel.Name = "penLocationLabel";
			this.penLocationLabel.Size = new System.Drawing.Size(69, 13);
			this.penLocationLabel.TabIndex = 2;
			this.penLocationLabel.Text = "Pen location:";
			// 
			// pressureLabel
			// 
			this.pressureLabel.AutoSize = true;
			this.pressureLabel.Location = new System.Drawing.Point(12, 124);
			this.pressureLabel.Name = "pressureLabel";
			this.pressureLabel.Size = new System.Drawing.Size(51, 13);
			this.pressureLabel.TabIndex = 3;
			this.pressureLabel.Text = "Pressure:";
			// 
			// tabletPresentlabel
			// 
			this.tabletPresentlabel.AutoSize = true;
			this.tabletPresentlabel.Location = new System.Drawing.Point(12, 32);
			this.tabletPresentlabel.Name = "tabletPresentlabel";
			this.tabletPresentlabel.Size = new System.Drawing.Size(103, 13);
			this.tabletPresentlabel.TabIndex = 4;
			this.tabletPresentlabel.Text = "Tablet present: false";
			// 
			// penProximityLabel
			// 
			this.penProximityLabel.AutoSize = true;
			this.penProximityLabel.Location = new System.Drawing.Point(12, 147);
			this.penProximityLabel.Name = "penProximityLabel";
			this.penProximityLabel.Size = new System.Drawing.Size(72, 13);
			this.penProximityLabel.TabIndex = 5;
			this.penProximityLabel.Text = "Pen proximity:";
			// 
			// tabletEnabledlabel
			// 
			this.tabletEnabledlabel.AutoSize = true;
			this.tabletEnabledlabel.Location = new System.Drawing.Point(12, 55);
			this.tabletEnabledlabel.Name = "tabletEnabledlabel";
			this.tabletEnabledlabel.Size = new System.Drawing.Size(106, 13);
			this.tabletEnabledlabel.TabIndex = 6;
			this.tabletEnabledlabel.Text = "Tablet enabled: false";
			// 
			// tabletNameLabel
			// 
			this.tabletNameLabel.AutoSize = true;
			this.tabletNameLabel.Location = new System.Drawing.Point(12, 78);
			this.tabletNameLabel.Name = "tabletNameLabel";
			this.tabletNameLabel.Size = new System.Drawing.Size(69, 13);
			this.tabletNameLabel.TabIndex = 7;
			this.tabletNameLabel.Text = "Tablet name:";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 269);
			this.Controls.Add(this.tabletNameLabel);
			this.Controls.Add(this.tabletEnabledlabel);
			this.Controls.Add(this.penProximityLabel);
			this.Controls.Add(this.tabletPresentlabel);
			this.Controls.Add(this.pressureLabel);
			this.Controls.Add(this.penLocationLabel);
			this.Controls.Add(this.mouseLocationLabel);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Form1";
			this.Text = "Tablet Demo";
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
