/*
 * Wraps a tablet driver's Wintab interface. Open fetches the driver's default system context,
 * limits its packets to status, location and pressure, and opens it for a window. Poll then drains
 * the queued packets into a reused array and passes each to Handle. Handle tracks proximity and
 * the last location and pressure, and raises events only when these change. Close releases the
 * context, and Enabled reports whether one is open.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenlefen.Tablets {
    /// <summary>
    /// A pen tablet read through its driver's Wintab interface (wintab32.dll).
    /// </summary>
    public class Tablet {
        private const uint WTI_DEFSYSCTX = 4;
        private const uint WTI_DEVICES = 100;
        private const uint DVC_NAME = 1;
        private const int LOGCONTEXT_SIZE = 172;
        private const int LC_PKTDATA_OFFSET = 64;
        /// <summary>PK_STATUS | PK_X | PK_Y | PK_NORMAL_PRESSURE: four 32-bit values a packet.</summary>
        private const int PACKETDATA = 0x0002 | 0x0080 | 0x0100 | 0x0400;
        private const int TPS_PROXIMITY = 0x0001;
        private const int MAX_PACKETS = 32;

        /// <summary>
        /// Holds one batch of MAX_PACKETS packets at four ints each, 32 × 4 = 128, and Poll reuses
        /// it for every batch.
        /// </summary>
        private int[] packets = new int[MAX_PACKETS * 4];
        private IntPtr context;
        private bool inProximity;
        private int lastX;
        private int lastY;
        /// <summary>
        /// The last values start at zero, so a first packet at (0, 0) with zero pressure raises
        /// ProximityEnter but no PenMove or NormalPressureChange.
        /// </summary>
        private int lastPressure;

        public event EventHandler<TabletEventArgs> PenMove;
        public event EventHandler<TabletEventArgs> NormalPressureChange;
        public event EventHandler<EventArgs> ProximityEnter;
        public event EventHandler<EventArgs> ProximityLeave;

        /// <summary>
        /// True where a tablet driver answers; false where wintab32 can't be loaded.
        /// </summary>
        public bool Present() {
            try {
                return WTInfoA(0, 0, IntPtr.Zero) > 0;
            } catch (DllNotFoundException) {
                return false;
            }
        }

        /// <summary>
        /// True while a tablet context is open.
        /// </summary>
        public bool Enabled {
            get { return context != IntPtr.Zero; }
        }

        /// <summary>
        /// The device's name as the driver reports it; empty where no tablet is present.
        /// </summary>
        public string Name {
            get {
                if (!Present()) {
                    return "";
                }
                // A call with no output buffer returns the size the name needs, which sizes the
                // buffer that the second call fills.
                IntPtr buffer = Marshal.AllocHGlobal((int)WTInfoA(WTI_DEVICES, DVC_NAME, IntPtr.Zero));
                try {
                    WTInfoA(WTI_DEVICES, DVC_NAME, buffer);
                    return Marshal.PtrToStringAnsi(buffer);
                } finally {
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        /// <summary>
        /// Opens the default system context for the window, asking for status, location and pressure.
        /// </summary>
        internal void Open(IntPtr window) {
            if (!Present()) {
                return;
            }
            IntPtr logContext = Marshal.AllocHGlobal(LOGCONTEXT_SIZE);
            try {
                WTInfoA(WTI_DEFSYSCTX, 0, logContext);
                // Overwrites the packet-data field of the fetched default context, so each packet
                // carries just the four values Handle unpacks.
                Marshal.WriteInt32(logContext, LC_PKTDATA_OFFSET, PACKETDATA);
                context = WTOpenA(window, logContext, true);
            } finally {
                // The context description is freed once WTOpenA returns; only the handle it gives
                // back is kept.
                Marshal.FreeHGlobal(logContext);
            }
        }

        internal void Close() {
            if (context != IntPtr.Zero) {
                WTClose(context);
                // Zeroing the handle makes Enabled false and makes a repeated Close do nothing.
                context = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Drains the queued packets and raises the events they call for.
        /// </summary>
        internal void Poll() {
            int count;
            // Keeps fetching until the queue is empty, so more than MAX_PACKETS queued packets are
            // handled over several batches.
            while ((count = WTPacketsGet(context, MAX_PACKETS, packets)) > 0) {
                for (int i = 0; i < count * 4; i += 4) {
                    // Each packet is four ints, read in order as status, x, y and pressure.
                    Handle(packets[i], packets[i + 1], packets[i + 2], packets[i + 3]);
                }
            }
        }

        private void Handle(int status, int x, int y, int pressure) {
            // A set proximity bit counts as the pen leaving. The method returns before storing the
            // values, so the last location and pressure stay as they were.
            if ((status & TPS_PROXIMITY) != 0) {
                if (inProximity) {
                    inProximity = false;
                    ProximityLeave?.Invoke(this, EventArgs.Empty);
                }
                return;
            }
            if (!inProximity) {
                inProximity = true;
                ProximityEnter?.Invoke(this, EventArgs.Empty);
            }
            bool moved = x != lastX || y != lastY;
            bool pressed = pressure != lastPressure;
            lastX = x;
            lastY = y;
            lastPressure = pressure;
            // Both events get this one instance. For example, a packet at the last location whose
            // pressure goes from 10 to 30 raises only NormalPressureChange.
            TabletEventArgs args = new TabletEventArgs(x, y, pressure);
            if (moved) {
                PenMove?.Invoke(this, args);
            }
            if (pressed) {
                NormalPressureChange?.Invoke(this, args);
            }
        }

        [DllImport("wintab32.dll")]
        private static extern uint WTInfoA(uint category, uint index, IntPtr output);

        [DllImport("wintab32.dll")]
        private static extern IntPtr WTOpenA(IntPtr window, IntPtr logContext, bool enable);

        [DllImport("wintab32.dll")]
        private static extern int WTPacketsGet(IntPtr context, int maxPackets, [Out] int[] packets);

        [DllImport("wintab32.dll")]
        private static extern bool WTClose(IntPtr context);
    }
}
