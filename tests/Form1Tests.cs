/*
 * Drives Form1 through a shown window: each test writes pen packet lines to a temporary file,
 * points WINTAB_PACKETS at it, and pumps the message loop so the form's polling timer reads them.
 * A packet line is "x y pressure", and the tests expect an "out" line to mark the pen as having
 * left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Fenlefen.Demos.Tablets;
using Xunit;

namespace Fenlefen.Demos.Tablets.Tests {
    /// <summary>
    /// Runs Form1 as the program does, with the Wintab stand-in reading packets from a file.
    /// </summary>
    public class Form1Tests {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own packet file.
        /// </summary>
        private string packets = Path.GetTempFileName();

        private Form1 Open(params string[] lines) {
            File.WriteAllLines(packets, lines);
            // This must be set before Show, because Show creates the handle, and that is when
            // TabletForm opens the tablet.
            Environment.SetEnvironmentVariable("WINTAB_PACKETS", packets);
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// The form's Windows Forms timer ticks only while messages are pumped. This returns the
        /// final check, so it gives false after five seconds without success.
        /// </summary>
        private static bool Wait(Func<bool> done) {
            DateTime deadline = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < deadline) {
                Application.DoEvents();
            }
            return done();
        }

        private static string Label(Form form, string name) {
            return form.Controls[name].Text;
        }

        [Fact]
        public void ShowsTabletPresentEnabledAndName() {
            using (Form1 form = Open()) {
                Assert.Equal("Tablet present: true", Label(form, "tabletPresentlabel"));
                Assert.Equal("Tablet enabled: true", Label(form, "tabletEnabledlabel"));
                Assert.Equal("Tablet name: Wintab stand-in tablet", Label(form, "tabletNameLabel"));
            }
        }

        [Fact]
        public void ShowsPenPacketsAndProximity() {
            using (Form1 form = Open("120 80 300", "125 90 410")) {
                Assert.True(Wait(() => Label(form, "pressureLabel") == "Pressure: 410"));
                Assert.Equal("Pen location: 125, 90", Label(form, "penLocationLabel"));
                Assert.Equal("Pen proximity: entered", Label(form, "penProximityLabel"));
                File.AppendAllText(packets, "out\n");
                Assert.True(Wait(() => Label(form, "penProximityLabel") == "Pen proximity: left"));
            }
        }

        [Fact]
        public void ShowsMouseLocation() {
            using (Form1 form = Open()) {
                // OnMouseMove is protected, so reflection is used to feed the form a move to (30,
                // 40) without a real cursor.
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.None, 0, 30, 40, 0) });
                Assert.Equal("Mouse location: 30, 40", Label(form, "mouseLocationLabel"));
            }
        }

        [Fact]
        public void RaisesEachEventOnlyWhenItsValueChanges() {
            List<string> events = new List<string>();
            using (Form1 form = Open()) {
                form.Tablet.ProximityEnter += (o, e) => events.Add("enter");
                form.Tablet.ProximityLeave += (o, e) => events.Add("leave");
                form.Tablet.PenMove += (o, e) => events.Add("move");
                form.Tablet.NormalPressureChange += (o, e) => events.Add("pressure");
                // Traced: 10 10 5 gives enter, move, pressure; 20 10 5 gives move; 20 10 9 gives
                // pressure; the repeat gives nothing; out gives leave; the second out gives
                // nothing; 20 10 9 gives enter; 20 20 9 gives move.
                File.WriteAllLines(packets, new[] {
                    "10 10 5", "20 10 5", "20 10 9", "20 10 9", "out", "out", "20 10 9", "20 20 9"
                });
                Wait(() => events.Count >= 8);
                Assert.Equal("enter move pressure move pressure leave enter move", string.Join(" ", events));
            }
        }
    }
}
