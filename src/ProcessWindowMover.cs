using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SimConnect3
{
    public static class ProcessWindowMover
    {
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOACTIVATE = 0x0010;

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(nint hWnd, nint hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Waits in the background (up to about 10 s) for the process's main window, then moves
        /// it to the top-left of the primary screen's working area. Errors are ignored.
        /// </summary>
        public static void MoveToPrimaryScreenWhenReady(Process p)
        {
            Task.Run(async () =>
            {
                try
                {
                    for (int i = 0; i < 40; i++)
                    {
                        if (p.HasExited) return;
                        p.Refresh();
                        nint hWnd = p.MainWindowHandle;
                        if (hWnd != 0)
                        {
                            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
                            SetWindowPos(hWnd, 0, wa.X, wa.Y, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
                            return;
                        }
                        await Task.Delay(250);
                    }
                }
                catch { }
            });
        }
    }
}
