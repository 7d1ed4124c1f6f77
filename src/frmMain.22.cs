using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G1000 bezel, autopilot and audio panel keys on mainSurface.
        private void BuildG1000Keys()
        {
        }
    }
}
