using System;
using System.Linq;
using System.Windows.Forms;

namespace SimConnect3
{
    internal static class Program
    {
        /// <summary>
        /// The panel is the 3840x2160 screen frmMain_Load looks for. With no such screen the
        /// program runs in demo mode, in a resizable window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain.IsDemoMode = !Screen.AllScreens.Any(s => s.Bounds.Width == 3840 && s.Bounds.Height == 2160);
            Application.Run(new frmMain());
        }
    }
}
