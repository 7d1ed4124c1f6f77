using HidSharp;
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        private bool IsDA62()
        {
            // Case-insensitive substring match on either spelling; the title must not be null.
            var t = _currentAircraftTitle;
            return t.IndexOf("DA62", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   t.IndexOf("DA 62", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsC408()
        {
            var t = _currentAircraftTitle;
            return t.IndexOf("C408", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   t.IndexOf("SkyCourier", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsTBM930()
        {
            var t = _currentAircraftTitle;
            return t.IndexOf("TBM930", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   t.IndexOf("TBM 930", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // Returns how many adjust clicks to send for this detent tick, given how
        // fast the clicks are actually arriving (i.e. how fast the knob is spinning).
        private int ComputeAccelMultiplier(ref DateTime lastTick, ref DateTime windowStart, ref int appliedInWindow)
        {
            DateTime now = DateTime.UtcNow;
            int m = 1;

            // A first tick, with no earlier tick to time against, always gets one click.
            if (lastTick != DateTime.MinValue)
            {
                double gapMs = (now - lastTick).TotalMilliseconds;
                if (gapMs > 0)
                {
                    // A 40 ms gap is 25 Hz and gives 7 clicks; 50 ms gives 20 Hz and 4; 80 ms
                    // gives 12.5 Hz and 2.
                    double hz = 1000.0 / gapMs;  // how fast the knob is spinning
                    if (hz >= ACCEL_MAX_CPS) m = ACCEL_STEP_L4;          // max
                    else if (hz >= ACCEL_W3_CPS) m = ACCEL_STEP_L3;
                    else if (hz >= ACCEL_W2_CPS) m = ACCEL_STEP_L2;
                    else m = ACCEL_STEP_L1;                   // slow / single firm click = no scaling
                }
            }

            // open a fresh window if none, or the last one lapsed
            if (windowStart == DateTime.MinValue || (now - windowStart).TotalMilliseconds > ACCEL_WINDOW_MS)
            {
                windowStart = now;
                appliedInWindow = 0;
            }

            // cap events per window
            if (appliedInWindow + m > ACCEL_MAX_PER_WINDOW)
                m = Math.Max(1, ACCEL_MAX_PER_WINDOW - appliedInWindow);

            // The cap never lowers m below 1, so every tick in a full window still sends one click
            // and the count can pass the cap.
            appliedInWindow += m;
            lastTick = now;
            return m;
        }

        private void MarkCommandSent()
        {
            _lastCommandSentUtc = DateTime.UtcNow;
            // Restarting only on a change keeps a run of commands from pushing the next poll back.
            if (_dataPollTimer != null && _dataPollTimer.Interval != 200)
            {
                _dataPollTimer.Interval = 200;
                _dataPollTimer.Stop();
                _dataPollTimer.Start();
            }
        }
    }
}
