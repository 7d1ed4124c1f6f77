/*
 * Checks that calibration positions survive a restart and that, in calibration mode, dragging the
 * aircraft title label moves the connection panel. The drag test runs the real message loop: it
 * opens the control panel on one poll and drags on a later one.
 */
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

            // A second frmMain is built in the same process, and the assertions read only the
            // positions it loads at construction.
            var next = new frmMain();

            Assert.Equal(new Point(1234, 567), next.Get<Button>("_gearBtn").Location);
            // The down button is placed from _volGrpAnchor, so an anchor of (2000, 300) puts it at
            // (2000, 370), 70 px lower.
            Assert.Equal(new Point(2000, 370), next.Get<Button>("_volDownBtn").Location);
        }

        [Fact]
        public void TheAircraftTitleDragsTheConnectionBox()
        {
            var form = new frmMain();
            var box = form.Get<System.Windows.Forms.Panel>("_fsConnPanel");
            var title = form.Get<Label>("_aircraftTitleLbl");
            Point from = Point.Empty, to = Point.Empty;

            bool dragged = Panel.RunUntil(() => Application.Run(form), () =>
            {
                Panel.CloseDialog();
                if (!form.Visible) return false;
                // The control panel open, as the gear button opens it, and in calibration.
                if (!box.Visible) { form.Call("GearBtn_Click_ToggleOverlay"); form.Set("calibrationMode", true); return false; }
                from = box.Location;
                // The label moves 50 px right and 20 px down between the press and the release,
                // and the panel must move by exactly the same amount.
                title.Mouse("OnMouseDown", 10, 10);
                title.Mouse("OnMouseMove", 60, 30);
                title.Mouse("OnMouseUp", 60, 30);
                to = box.Location;
                return true;
            });

            Assert.True(dragged);
            Assert.Equal(new Point(from.X + 50, from.Y + 20), to);
        }
    }
}
