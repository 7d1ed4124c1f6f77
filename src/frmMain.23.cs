using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G1000 layout switch panel: overlayImages, hotspots, zones and indicators.
        private void BuildClassicSwitchPanel()
        {
        }
    }
}
