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
        public void WithoutThePanelTheDemoRunsInASizableWindow()
        {
            frmMain.IsDemoMode = true;
            try
            {
                var form = new frmMain();
                bool countdown = Panel.RunUntil(() => Application.Run(form), () =>
                {
                    Panel.CloseDialog();
                    return Panel.OpenForm("DEMO version") != null && form.Visible;
                });

                Assert.True(countdown);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(DockStyle.Fill, form.Get<PictureBox>("pbMain").Dock);
            }
            finally { frmMain.IsDemoMode = false; }
        }
    }
}
