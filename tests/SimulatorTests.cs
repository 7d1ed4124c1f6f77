/*
 * Checks that a TBM 930 title reported by the simulator puts frmMain into G3000 mode, and that the
 * switch sends the SOLLAVO fuel selector auto event.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    [Collection("message loop")]
    public class SimulatorTests
    {
        [Fact]
        public void ATbm930TitleFromTheSimulatorSwitchesThePanelToG3000()
        {
            // Only the log path is kept, because this test never changes the reported state.
            string log = Panel.Simulator("TITLE=TBM 930 Asobo\nVERSION=11\n").Log;
            try
            {
                var form = new frmMain();
                bool g3000 = Panel.RunUntil(() => Application.Run(form), () =>
                {
                    Panel.CloseDialog();
                    return form.Visible && form.Get<bool>("_g3000Active");
                });

                Assert.True(g3000);
                Assert.Contains("EVENT SOLLAVO.TBM930_FuelSel_Auto 0", File.ReadAllText(log));
            }
            finally { Environment.SetEnvironmentVariable("SIMCONNECT_STATE", null); }
        }
    }
}
