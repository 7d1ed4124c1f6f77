/*
 * Checks both ways the program starts: through Program.Main without demo mode, which ends in the
 * trial dialog, and in demo mode, where frmMain runs in a sizable window whose region has holes
 * over the screens.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    [Collection("message loop")]
    public class StartTests
    {
        [Fact]
        public void OnThePanelScreenTheHardwareCheckFailsIntoTheTrial()
        {
            // Main is not public, so it is found by reflection and invoked with no arguments.
            var main = typeof(frmMain).Assembly.GetType("SimConnect3.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            bool trial = Panel.RunUntil(() => main.Invoke(null, null), () =>
            {
                Panel.CloseDialog();
                return Panel.OpenForm("Trial Mode") != null && Application.OpenForms.OfType<frmMain>().Any(f => f.Visible);
            });

            Assert.False(frmMain.IsDemoMode);
            Assert.True(trial);
        }

        [Fact]
        public void WithoutThePanelTheDemoRunsInASizableWindowWithHolesOverItsScreens()
        {
            // IsDemoMode is static, so the finally block resets it; otherwise every later test in
            // the process would start in demo mode.
            frmMain.IsDemoMode = true;
            try
            {
                var form = new frmMain();
                var pb = form.Get<PictureBox>("pbMain");
                // Letterboxed: the 3840x2160 panel is drawn 0.4167 to scale, 150 px down.
                Point pfdLowerPart = new Point(899 * 5 / 12, 1000 * 5 / 12 + 150);
                bool resized = false, hole = false;
                bool countdown = Panel.RunUntil(() => Application.Run(form), () =>
                {
                    Panel.CloseDialog();
                    if (!resized && form.Visible) { form.ClientSize = new Size(1600, 1200); resized = true; }
                    if (Panel.OpenForm("DEMO version") == null || !form.Visible || pb.Height != 1200) return false;
                    // Region is in form coordinates, so the picture box point goes to the screen
                    // and then has the form's location taken off.
                    hole = !form.Region.IsVisible(pb.PointToScreen(pfdLowerPart) - (Size)form.Location);
                    return true;
                });

                Assert.True(countdown);
                Assert.True(hole);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(DockStyle.Fill, form.Get<PictureBox>("pbMain").Dock);
            }
            finally { frmMain.IsDemoMode = false; }
        }
    }
}
