using System;
using System.Windows.Forms;

namespace Fenlefen.Tablets {
    /// <summary>
    /// A form that opens a tablet context for its window and polls it for pen packets.
    /// </summary>
    public class TabletForm : Form {
        private Timer timer = new Timer { Interval = 10 };

        public TabletForm() {
            timer.Tick += (o, e) => Tablet.Poll();
        }

        public Tablet Tablet { get; } = new Tablet();

        /// <summary>
        /// Opens the tablet before Load, so Enabled is known there; polls only an open tablet.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            Tablet.Open(Handle);
            timer.Enabled = Tablet.Enabled;
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e) {
            timer.Stop();
            Tablet.Close();
            base.OnHandleDestroyed(e);
        }
    }
}
