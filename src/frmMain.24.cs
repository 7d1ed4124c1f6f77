using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G3000 (TBM 930) layout: g3000OverlayImages, zones and the throttle quadrant.
        private void BuildG3000Panel()
        {
        }
    }
}
