using System;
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
            frmMain.IsDemoMode = frmMain.FindPanelScreen() == null;
            Application.Run(new frmMain());
        }
    }
}
