using System;

namespace Fenlefen.Tablets {
    /// <summary>
    /// The pen's location and normal pressure from one tablet packet.
    /// </summary>
    public class TabletEventArgs : EventArgs {
        public TabletEventArgs(int x, int y, int normalPressure) {
            X = x;
            Y = y;
            NormalPressure = normalPressure;
        }

        public int X { get; }

        public int Y { get; }

        public int NormalPressure { get; }
    }
}
