/*
 * Drives the G3000 layout through its message loop against the simulator from Panel.Simulator.
 * Tests press g3000OverlayImages entries at their centres or drag on pbMain, then check the EVENT,
 * SET and CLIENTDATA lines in the log and the colours the panel paints. Each test hands its steps
 * to Run, which passes at most one step per poll, so the program can read the simulator between
 * steps. Tests change what the simulator reports by writing the state file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    /// <summary>
    /// The G3000 (TBM 930) layout against the simulator stand-in: presses on pbMain, what the
    /// simulator receives and what the panel shows from its replies.
    /// </summary>
    [Collection("message loop")]
    public class G3000PanelTests : IDisposable
    {
        /// <summary>
        /// The base state, a TBM 930 title at VERSION=11, which tests extend by appending more
        /// lines.
        /// </summary>
        private const string Tbm2020 = "TITLE=TBM 930 Asobo\nVERSION=11\n";
        private string _state, _log;

        /// <summary>
        /// Sets up the simulator with the given state, keeps the paths of its state file and log,
        /// and only then builds the form.
        /// </summary>
        private frmMain Start(string state)
        {
            (_state, _log) = Panel.Simulator(state);
            return new frmMain();
        }

        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it, so SIMCONNECT_STATE
        /// never carries over to the next test.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("SIMCONNECT_STATE", null);

        /// <summary>
        /// Runs the program and takes the steps in turn, each once the one before it has held.
        /// </summary>
        private static bool Run(frmMain form, params Func<bool>[] steps)
        {
            int next = 0;
            return Panel.RunUntil(() => Application.Run(form), () =>
            {
                Panel.CloseDialog();
                // A step is tried only while the form is visible, and at most one step passes per
                // poll even when the next one would already hold.
                if (form.Visible && steps[next]()) next++;
                return next == steps.Length;
            });
        }

        /// <summary>
        /// First throws if no overlay has the name.
        /// </summary>
        private static object Overlay(frmMain form, string name) =>
            form.Get<IEnumerable>("g3000OverlayImages").Cast<object>().First(o => (string)o.GetType().GetField("Name").GetValue(o) == name);

        private static Rectangle Bounds(frmMain form, string name)
        {
            object o = Overlay(form, name);
            return (Rectangle)o.GetType().GetProperty("Bounds").GetValue(o);
        }

        private static bool Shown(frmMain form, string name)
        {
            object o = Overlay(form, name);
            // ShowWhen is evaluated at the moment of the call, so the answer follows the current
            // state.
            return ((Func<bool>)o.GetType().GetField("ShowWhen").GetValue(o))();
        }

        private static Point Centre(frmMain form, string name)
        {
            Rectangle r = Bounds(form, name);
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        /// <summary>
        /// Only a press is sent, with no release.
        /// </summary>
        private static void Press(frmMain form, string overlay)
        {
            Point c = Centre(form, overlay);
            form.Mouse("OnMouseDown", c.X, c.Y);
        }

        private static void Drag(frmMain form, Point from, int dx, int dy)
        {
            form.Mouse("OnMouseDown", from.X, from.Y);
            form.Mouse("OnMouseMove", from.X + dx, from.Y + dy);
            form.Mouse("OnMouseUp", from.X + dx, from.Y + dy);
        }

        /// <summary>
        /// The colour the panel paints in the middle of the AP master lamp, which sits 2 px right
        /// of and below the key's top right corner.
        /// </summary>
        private static int MasterLamp(frmMain form)
        {
            Rectangle r = Bounds(form, "G3K_AP_MASTER");
            // For key bounds r this samples (r.Right + 5, r.Y + 22): the 2 px offset to the lamp
            // plus 3 across and 20 down into it.
            return Pixel(form, new Point(r.Right + 2 + 3, r.Y + 2 + 20)).ToArgb();
        }

        private static Color Pixel(frmMain form, Point p)
        {
            var pb = form.Get<PictureBox>("pbMain");
            using var bmp = new Bitmap(pb.Width, pb.Height);
            // The whole client area is drawn, so p must lie inside it or GetPixel throws.
            pb.DrawToBitmap(bmp, pb.ClientRectangle);
            return bmp.GetPixel(p.X, p.Y);
        }

        [Fact]
        public void TheLayoutFollowsTheAircraftTitleToG3000AndBack()
        {
            var form = Start(Tbm2020);
            // The lower left screen is a hole in the G3000 layout only.
            var lowerLeft = new Point(2000, 1800);
            bool g3000Hole = false, g1000Closed = false;

            // The steps wait for G3000, sample the hole and switch the title, wait for G1000, then
            // sample the same point again.
            bool back = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () =>
                {
                    g3000Hole = !form.Region.IsVisible(lowerLeft);
                    // WriteAllText replaces the whole state, so the simulator now reports only a
                    // G1000 title and VERSION=11.
                    File.WriteAllText(_state, "TITLE=Cessna Skyhawk G1000\nVERSION=11\n");
                    return true;
                },
                () => !form.Get<bool>("_g3000Active"),
                () => g1000Closed = form.Region.IsVisible(lowerLeft));

            Assert.True(back);
            Assert.True(g3000Hole);
            Assert.True(g1000Closed);
        }

        [Fact]
        public void AnApKeySendsItsEventAndItsLampLightsFromTheReportedState()
        {
            var form = Start(Tbm2020);
            int dark = 0, lit = 0;

            bool done = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () =>
                {
                    dark = MasterLamp(form);
                    Press(form, "G3K_AP_MASTER");
                    // The press alone must not light the lamp; it lights only after the simulator
                    // reports AUTOPILOT MASTER=1 and _apMaster reads 1.
                    File.AppendAllText(_state, "AUTOPILOT MASTER=1\n");
                    return true;
                },
                () => form.Get<int>("_apMaster") == 1,
                () => { lit = MasterLamp(form); return true; });

            Assert.True(done);
            Assert.Contains("EVENT AP_MASTER 0", File.ReadAllText(_log));
            Assert.Equal(Color.FromArgb(35, 35, 30).ToArgb(), dark);
            Assert.Equal(Color.FromArgb(255, 255, 220).ToArgb(), lit);
        }

        [Fact]
        public void EachCoursePushGoesToItsOwnPfd()
        {
            var form = Start(Tbm2020);

            bool pressed = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () => { Press(form, "G3K_CRS1_PUSH"); Press(form, "G3K_CRS2_PUSH"); return true; });

            Assert.True(pressed);
            string log = File.ReadAllText(_log);
            // No parameter is given, so any value after the event name is accepted.
            Assert.Contains("EVENT SOLLAVO.G3000_PFD1_CRS_Push", log);
            Assert.Contains("EVENT SOLLAVO.G3000_PFD2_CRS_Push", log);
        }

        [Theory]
        [InlineData(11, "L:XMLVAR_Elec_CrashBar_State", "SET L:XMLVAR_Elec_Source_Switch_State=1")]
        [InlineData(12, "L:1:TBM_Elec_CrashBar_State", "CLIENTDATA SOLLAVO_LINK.GENERIC_RPN 1 (>B:ELECTRICAL_SOURCE_SWITCH_Set)")]
        public void TheSourceSwitchStepsUpThroughTheSimulatorsOwnPath(int version, string crashbar, string sent)
        {
            // The crashbar variable name differs by version, and the first step waits for it to
            // read at least 0.5 before the press.
            var form = Start($"TITLE=TBM 930 Asobo\nVERSION={version}\n{crashbar}=1\n");

            bool pressed = Run(form,
                () => form.Get<bool>("_g3000Active") && form.Get<double>("_elecCrashbar") >= 0.5,
                () => { Press(form, "G3K_SOURCE_UP"); return true; });

            Assert.True(pressed);
            // Version 11 expects a direct SET of the L-variable, and version 12 a GENERIC_RPN
            // client-data line.
            Assert.Contains(sent, File.ReadAllText(_log));
        }

        [Fact]
        public void APoweredTbmStaysOnAtConnectAndOpeningTheCrashbarForcesSourceAndGeneratorOff()
        {
            // The crashbar, source and generator all start at 1.
            var form = Start(Tbm2020 + "L:XMLVAR_Elec_CrashBar_State=1\nL:XMLVAR_Elec_Source_Switch_State=1\nL:XMLVAR_Elec_Generator_Switch_State=1\n");
            string atConnect = null;

            bool done = Run(form,
                () => form.Get<bool>("_g3000Active") && form.Get<double>("_elecSourceSwitch") >= 0.5 && form.Get<double>("_elecGeneratorSwitch") >= 0.5,
                () => { atConnect = File.Exists(_log) ? File.ReadAllText(_log) : ""; Press(form, "G3K_CRASHBAR_A"); return true; },
                () => form.Get<double>("_elecCrashbar") < 0.5 && form.Get<double>("_elecSourceSwitch") < 0.5,
                () => { Press(form, "G3K_SOURCE_UP"); return true; });

            string log = File.ReadAllText(_log);
            Assert.True(done);
            // atConnect was read before the crashbar press, so nothing sent while connecting may
            // set a switch state to 0.
            Assert.DoesNotContain("Switch_State=0", atConnect);
            Assert.Contains("SET L:XMLVAR_Elec_CrashBar_State=0", log);
            Assert.Contains("SET L:XMLVAR_Elec_Source_Switch_State=0", log);
            Assert.Contains("SET L:XMLVAR_Elec_Generator_Switch_State=0", log);
            // With the crashbar open, the later SOURCE_UP press must not send the source switch
            // back to 1.
            Assert.DoesNotContain("SET L:XMLVAR_Elec_Source_Switch_State=1", log);
        }

        [Fact]
        public void TheAreasDisplayShowsTheSoftkeysUnderTheSwitchPanelsCovers()
        {
            var form = Start(Tbm2020);
            Color area = Color.Empty;

            bool shown = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () =>
                {
                    // The 👆 button in the bottom right corner.
                    form.Mouse("OnMouseDown", 3790, 2110);
                    // The softkey's centre is sampled after the 👆 press; the assert below only
                    // needs red to outweigh blue there.
                    area = Pixel(form, Centre(form, "G3K_PFD1_SK1"));
                    return true;
                });

            Assert.True(shown);
            // The colour found is passed as the failure message.
            Assert.True(area.R > area.B, area.ToString());
        }

        [Fact]
        public void TheQuadrantButtonShowsTheQuadrantAndDraggingTheHandleSendsThrottle()
        {
            var form = Start(Tbm2020 + "GENERAL ENG FUEL VALVE:1=1\n");
            var thrButton = form.Get<Button>("_thrQuadrantBtn");
            bool hidden = false, shown = false;
            int railY = 0, draggedY = 0;

            bool dragged = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () =>
                {
                    // OnClick is protected, so the button's click is raised by reflection; the
                    // first call hides the quadrant and the second shows it again.
                    var click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    click.Invoke(thrButton, new object[] { EventArgs.Empty });
                    hidden = !Shown(form, "G3K_THR_HANDLE");
                    click.Invoke(thrButton, new object[] { EventArgs.Empty });
                    shown = Shown(form, "G3K_THR_HANDLE");
                    // Taxi puts the handle on the left rail, where it drags.
                    Press(form, "G3K_THR_TAXI");
                    railY = Bounds(form, "G3K_THR_HANDLE").Y;
                    // Dragging the handle's centre 100 px up must move it by exactly 100 px, as
                    // the last assert checks.
                    Drag(form, Centre(form, "G3K_THR_HANDLE"), 0, -100);
                    draggedY = Bounds(form, "G3K_THR_HANDLE").Y;
                    return true;
                });

            string log = File.ReadAllText(_log);
            Assert.True(dragged);
            Assert.True(hidden && shown);
            Assert.Contains("EVENT PROP_PITCH_SET 8250", log);
            // 100 px above the rail centre: -16383 + 100 * 32766 / 375.
            Assert.Contains("EVENT AXIS_THROTTLE_SET " + unchecked((uint)-7646), log);
            Assert.Equal(railY - 100, draggedY);
        }

        /// <summary>
        /// A trim drag 16 px up gives ELEV_TRIM_DN, a rudder trim drag 48 px right gives
        /// RUDDER_TRIM_RIGHT, and an AP slider drag 40 px down gives AP_VS_VAR_INC.
        /// </summary>
        [Theory]
        [InlineData("_g3kTrimZone", 0, -16, "EVENT ELEV_TRIM_DN 0")]
        [InlineData("_g3kRudderTrimZone", 48, 0, "EVENT RUDDER_TRIM_RIGHT 0")]
        [InlineData("g3kApSliderInputZone", 0, 40, "EVENT AP_VS_VAR_INC 0")]
        public void DraggingAG3000WheelSendsItsEvents(string zone, int dx, int dy, string sent)
        {
            var form = Start(Tbm2020);

            bool dragged = Run(form,
                () => form.Get<bool>("_g3000Active"),
                () =>
                {
                    // Near the zone's top left corner, outside the narrower AP wheel itself.
                    Rectangle z = form.Get<Rectangle>(zone);
                    Drag(form, new Point(z.X + 5, z.Y + 20), dx, dy);
                    return true;
                });

            Assert.True(dragged);
            Assert.Contains(sent, File.ReadAllText(_log));
        }

        [Fact]
        public void TheFuelSelectorSendsThePositionPressedAndTurnsToTheReportedOne()
        {
            var form = Start(Tbm2020 + "FUEL TANK SELECTOR:1=0\n");

            // The press waits until the reported selector value 0 has turned the knob to angle 0.
            bool turned = Run(form,
                () => form.Get<bool>("_g3000Active") && form.Get<float>("_g3kFuelSelAngle") == 0f,
                () => { Press(form, "G3K_FSEL_LEFT"); return true; });

            Assert.True(turned);
            Assert.Contains("EVENT FUEL_SELECTOR_SET 2", File.ReadAllText(_log));
        }
    }
}
