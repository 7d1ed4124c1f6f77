using System.Drawing;
using System.Windows.Forms;
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    [Collection("message loop")]
    public class CalibrationTests
    {
        [Fact]
        public void ExportedPositionsAreLoadedAtTheNextStart()
        {
            var form = new frmMain();
            form.Get<Button>("_gearBtn").Location = new Point(1234, 567);
            form.Set("_volGrpAnchor", new Point(2000, 300));
            form.Call("ExportCalibrationPositions", true);

            var next = new frmMain();

            Assert.Equal(new Point(1234, 567), next.Get<Button>("_gearBtn").Location);
            Assert.Equal(new Point(2000, 370), next.Get<Button>("_volDownBtn").Location);
        }
    }
}
