/*
 * Checks the switch panel across aircraft types and simulator versions: which labels and covers
 * show, where knobs and levers are drawn, and which commands clicks and drags send. Each test
 * gives Fly a state line list and a chain of steps, and Fly hands back the whole log once the
 * chain is done. Painting is checked with PixelAt, which calls PbMain_Paint for one canvas point,
 * often after Mark has given an overlay a red image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    /// <summary>
    /// Kept in the message loop collection with the other tests that run Application.Run and set
    /// SIMCONNECT_STATE, so none of them overlap.
    /// </summary>
    [Collection("message loop")]
    public class SwitchPanelTests
    {
        /// <summary>
        /// Starts the panel against the stand-in simulator with this state, runs its message loop
        /// through the steps in turn (each returns true once done) and returns the stand-in's log.
        /// </summary>
        static string Fly(string state, params Func<frmMain, string, bool>[] steps)
        {
            // A state such as TITLE=X|VERSION=11 becomes "TITLE=X\nVERSION=11\n", one line for
            // each entry.
            string log = Panel.Simulator(state.Replace("|", "\n") + "\n").Log;
            try
            {
                var form = new frmMain();
                // step lives outside the poll, so progress carries over between polls; within one
                // poll the while loop can pass several steps, each reading the log as it is then.
                int step = 0;
                bool done = Panel.RunUntil(() => Application.Run(form), () =>
                {
                    Panel.CloseDialog();
                    // No step runs until the form shows and _currentAircraftTitle is no longer
                    // empty.
                    if (!form.Visible || form.Get<string>("_currentAircraftTitle") == "") return false;
                    while (step < steps.Length && steps[step](form, File.Exists(log) ? File.ReadAllText(log) : "")) step++;
                    return step == steps.Length;
                });
                // When RunUntil returns false, the message names the step that never held.
                Assert.True(done, $"stopped at step {step}");
                // The log is read again after the loop ends, so it also holds lines written after
                // the last step.
                return File.Exists(log) ? File.ReadAllText(log) : "";
            }
            finally { Environment.SetEnvironmentVariable("SIMCONNECT_STATE", null); }
        }

        static bool Click(frmMain form, int x, int y)
        {
            form.Mouse("OnMouseDown", x, y);
            form.Mouse("OnMouseUp", x, y);
            // Returns true so a click can end a step's && chain, as in the steps that click only
            // once a condition holds.
            return true;
        }

        /// <summary>
        /// Paints the panel as pbMain does and returns the colour at one canvas point.
        /// </summary>
        static Color PixelAt(frmMain form, int x, int y)
        {
            // A 1x1 bitmap is enough: moving the origin by (-x, -y) puts canvas point (x, y) on
            // its only pixel, while the clip still spans the full 3840 by 2160 canvas.
            using var bmp = new Bitmap(1, 1);
            using (var g = Graphics.FromImage(bmp))
            {
                g.TranslateTransform(-x, -y);
                form.Call("PbMain_Paint", form.Get<PictureBox>("pbMain"), new PaintEventArgs(g, new Rectangle(0, 0, 3840, 2160)));
            }
            return bmp.GetPixel(0, 0);
        }

        /// <summary>
        /// Only exact pure red counts, the colour Mark paints, so blended edge pixels do not match.
        /// </summary>
        static bool IsRed(Color c) => c.R == 255 && c.G == 0 && c.B == 0;

        static object Member(object o, string name) => o.GetType().GetField(name).GetValue(o);

        static object[] Overlays(frmMain form) => form.Get<System.Collections.IEnumerable>("overlayImages").Cast<object>().ToArray();

        /// <summary>
        /// Gives an overlay a visible image: a red mark at the top centre, or all red.
        /// </summary>
        static void Mark(frmMain form, string name, bool whole = false)
        {
            object ov = Overlays(form).Single(o => (string)Member(o, "Name") == name);
            var blank = (Image)Member(ov, "Img");
            var img = new Bitmap(blank.Width, blank.Height);
            // The mark is a 10 by 10 square 5 px below the top edge and centred; on a 100 px wide
            // image it covers x 45 to 54.
            using (var g = Graphics.FromImage(img))
                g.FillRectangle(Brushes.Red, whole ? new Rectangle(0, 0, img.Width, img.Height) : new Rectangle(img.Width / 2 - 5, 5, 10, 10));
            ov.GetType().GetField("Img").SetValue(ov, img);
        }

        /// <summary>
        /// Keeps the names holding _LBL or COVER whose ShowWhen is true now, drops each name's
        /// first three characters and sorts them, so the result compares with the space-separated
        /// lists in the theory data.
        /// </summary>
        static string[] ShownLabelsAndCovers(frmMain form) =>
            Overlays(form).Select(o => (string)Member(o, "Name"))
                .Where(n => n.Contains("_LBL") || n.Contains("COVER"))
                .Where(n => ((Func<bool>)Member(Overlays(form).First(o => (string)Member(o, "Name") == n), "ShowWhen"))())
                .Select(n => n.Substring(3)).OrderBy(n => n).ToArray();

        /// <summary>
        /// The SE labels and selector cover, expected for the C172, Bonanza, DA40 and Cirrus rows
        /// but not for the Baron, DA62 or Caravan.
        /// </summary>
        const string SeSet = "SE_LBL_1 SE_LBL_2 SE_LBL_3 SE_SELECTOR_COVER SE_TITLE_LBL";

        [Theory]
        [InlineData("Cessna Skyhawk G1000 Asobo", 11, "C172_ALTGEN2_COVER CIRRUS_COVER_RELIEF CIRRUS_COVER_RELIEF_2 " + SeSet)]
        [InlineData("Bonanza G36 Asobo", 12, "BONANZA_FUELPUMP_LBL_HI BONANZA_FUELPUMP_LBL_LO BONANZA_FUELPUMP_LBL_OFF BONANZA_FUELSEL_R_COVER CIRRUS_COVER_RELIEF CIRRUS_COVER_RELIEF_2 " + SeSet)]
        [InlineData("Baron G58 Asobo", 12, "BARON_FUELPUMP1_LBL_HI BARON_FUELPUMP1_LBL_LO BARON_FUELPUMP1_LBL_OFF BARON_FUELPUMP2_LBL_HI BARON_FUELPUMP2_LBL_LO BARON_FUELPUMP2_LBL_OFF")]
        [InlineData("DA40 NG Asobo", 11, "DA40_COVER_RELIEF DA40_COVER_RELIEF_3 DA40_COVER_RELIEF_4 DA40_ESSBUS_LBL DA40_FUELTRANSF_LBL DA40_TITLE_LBL DA62_MASTER_COVER DA62_MASTER_LBL " + SeSet)]
        [InlineData("DA62 Asobo", 11, "DA62_COVER_RELIEF DA62_MASTER_COVER DA62_MASTER_COVER_2 DA62_MASTER_LBL DA62_MASTER_LBL_2 DA62_TITLE_LBL")]
        [InlineData("Cessna 208B Grand Caravan EX", 11, "CARAVAN_ALTGEN1_LBL_ON CARAVAN_ALTGEN1_LBL_RESET CARAVAN_ALTGEN1_LBL_TRIP CARAVAN_ALTGEN2_LBL CARAVAN_COVER_1 CARAVAN_COVER_2 CARAVAN_COVER_IGNITION_R CARAVAN_FUELBOOST_LBL CARAVAN_FUELBOOST_LBL_NORM CARAVAN_FUELBOOST_LBL_OFF CARAVAN_FUELBOOST_LBL_ON CARAVAN_FUELTANK_SELECTORS_LBL CARAVAN_GENERATOR_LBL CARAVAN_IGNITION1_LBL_NORM CARAVAN_IGNITION1_LBL_ON CARAVAN_STARTER1_LBL_MOTOR CARAVAN_STARTER1_LBL_OFF CARAVAN_STARTER1_LBL_START CARAVAN_TITLE_LBL CIRRUS_COVER_RELIEF_2")]
        [InlineData("Cirrus SR22 Asobo", 11, "CIRRUS_COVER_RELIEF CIRRUS_COVER_RELIEF_2 CIRRUS_FUELPUMP_LBL_BOOST CIRRUS_FUELPUMP_LBL_OFF CIRRUS_FUELPUMP_LBL_PRIME " + SeSet)]
        public void TheSwitchPanelShowsTheLabelsAndCoversOfTheReportedType(string title, int version, string expected)
        {
            string[] shown = null;
            // The step returns true on the first poll after the title arrives, so the overlays are
            // sampled right then.
            Fly($"TITLE={title}|VERSION={version}", (form, log) => { shown = ShownLabelsAndCovers(form); return true; });

            // Both sides are sorted, so the data lists may be in any order, but any missing or
            // extra name fails.
            Assert.Equal(expected.Split(' ').OrderBy(n => n), shown);
        }

        [Fact]
        public void TheMagnetoKnobTurnsToThePositionTheSimulatorReports()
        {
            Fly("TITLE=Cessna Skyhawk G1000 Asobo|VERSION=11",
                (form, log) =>
                {
                    // The knob's centre is (180, 1280); its mark sits 70 px out, at -60 degrees for OFF.
                    Mark(form, "SW_IGNITION");
                    // Angles run clockwise from straight up: x = 180 + 70 sin(-60°) ≈ 119 and y =
                    // 1280 - 70 cos(-60°) = 1245.
                    Assert.True(IsRed(PixelAt(form, 119, 1245)));
                    // Both magnetos are reported at 1 together, and the mark must reach the BOTH
                    // position on a later poll.
                    File.AppendAllText(Environment.GetEnvironmentVariable("SIMCONNECT_STATE"), "RECIP ENG LEFT MAGNETO:1=1\nRECIP ENG RIGHT MAGNETO:1=1\n");
                    return true;
                },
                // BOTH is +30 degrees.
                (form, log) => IsRed(PixelAt(form, 215, 1219)));
        }

        [Fact]
        public void TheThreeStatePumpStepsUpThroughItsPositions()
        {
            DateTime first = DateTime.MaxValue;
            // The second click waits for IsFuelPump1NeutralActive and for more than 300 ms after
            // the first; the chain then waits for FuelPump1_High in the log.
            string log = Fly("TITLE=Bonanza G36 Asobo|VERSION=12",
                (form, _) => { first = DateTime.UtcNow; return Click(form, 1050, 1550); },
                (form, _) => (bool)form.Call("IsFuelPump1NeutralActive") && DateTime.UtcNow - first > TimeSpan.FromMilliseconds(300) && Click(form, 1050, 1550),
                (form, l) => l.Contains("FuelPump1_High"));

            // (.|\n)* spans line breaks, so the three events must appear in the order Off, Low,
            // High, with anything in between.
            Assert.Matches("SOLLAVO.FuelPump1_Off 0(.|\n)*SOLLAVO.FuelPump1_Low 0(.|\n)*SOLLAVO.FuelPump1_High 0", log);
        }

        [Fact]
        public void DraggingTheTrimWheelsSendsTrimSteps()
        {
            string log = Fly("TITLE=Baron G58 Asobo|VERSION=11",
                (form, _) =>
                {
                    // 16 px up on the elevator wheel is two steps; 50 px right on the rudder wheel one.
                    form.Mouse("OnMouseDown", 2590, 1800);
                    // Each drag is its own press, move and release; 16 px up on the elevator wheel
                    // is two steps, so 8 px per step.
                    form.Mouse("OnMouseMove", 2590, 1784);
                    form.Mouse("OnMouseUp", 2590, 1784);
                    form.Mouse("OnMouseDown", 2900, 2040);
                    form.Mouse("OnMouseMove", 2950, 2040);
                    form.Mouse("OnMouseUp", 2950, 2040);
                    return true;
                },
                (form, l) => l.Contains("RUDDER_TRIM_RIGHT"));

            // Exactly two ELEV_TRIM_DN lines and exactly one RUDDER_TRIM_RIGHT line are allowed.
            Assert.Equal(2, log.Split('\n').Count(l => l.StartsWith("EVENT ELEV_TRIM_DN")));
            Assert.Single(log.Split('\n'), l => l.StartsWith("EVENT RUDDER_TRIM_RIGHT"));
        }

        [Fact]
        public void TheFlapsLeverMovesWithItsCommandAndComesBack()
        {
            string log = Fly("TITLE=Cessna Skyhawk G1000 Asobo|VERSION=11",
                (form, _) =>
                {
                    // The lever ends at y 1800; pressed down it is drawn 30 px lower for 150 ms.
                    Mark(form, "SW_FLAPS", whole: true);
                    // The click at y 1740 is on the lever; the pixel at y 1815 lies 15 px below
                    // its end, so it is red only while the lever is drawn 30 px lower, and the
                    // next step holds once that has ended.
                    Click(form, 2360, 1740);
                    Assert.True(IsRed(PixelAt(form, 2360, 1815)));
                    return true;
                },
                (form, l) => !IsRed(PixelAt(form, 2360, 1815)));

            Assert.Contains("EVENT FLAPS_INCR 0", log);
        }

        [Fact]
        public void TheStarterButtonReleasesTheStarterASecondLater()
        {
            // One click, then the chain waits until TOGGLE_STARTER1 appears twice, for the press
            // and for the release a second later.
            string log = Fly("TITLE=Cessna Skyhawk G1000 Asobo|VERSION=11",
                (form, _) => Click(form, 710, 1590),
                (form, l) => l.Split('\n').Count(e => e.StartsWith("EVENT TOGGLE_STARTER1")) == 2);

            // Exactly two: a third toggle logged by the time the loop ends fails the test.
            Assert.Equal(2, log.Split('\n').Count(e => e.StartsWith("EVENT TOGGLE_STARTER1")));
        }

        [Theory]
        [InlineData("Cessna Skyhawk G1000 Asobo", 11, "EVENT TOGGLE_ELECT_FUEL_PUMP1 0")]
        [InlineData("DA40 NG Asobo", 12, "EVENT FUELSYSTEM_PUMP_ON 3")]
        [InlineData("Baron G58 Asobo", 11, "GENERIC_RPN 1 (>K:ELECT_FUEL_PUMP1_SET)")]
        [InlineData("Cessna 208B Grand Caravan EX", 11, "GENERIC_RPN 2 (>K:ELECT_FUEL_PUMP1_SET)")]
        [InlineData("Cessna 208B Grand Caravan EX", 12, "EVENT SOLLAVO.FuelPump1_Auto 0")]
        [InlineData("Cirrus SR22 Asobo", 11, "GENERIC_RPN 1 (>K:ELECT_FUEL_PUMP1_SET)")]
        [InlineData("Cirrus SR22 Asobo", 12, "EVENT SOLLAVO.FuelPump1_Low 0")]
        public void TheUpperHalfOfPump1SendsTheCommandOfTheTypesPumpScheme(string title, int version, string expected)
        {
            // (1050, 1550) is the upper half of pump 1; the command depends on type and version,
            // for example GENERIC_RPN 2 for the Caravan on 11 and SOLLAVO.FuelPump1_Auto on 12.
            string log = Fly($"TITLE={title}|VERSION={version}", (form, _) => Click(form, 1050, 1550), (form, l) => l.Contains(expected));

            Assert.Contains(expected, log);
        }

        [Theory]
        [InlineData("", false, "EVENT FUELSYSTEM_PUMP_ON 2")]
        [InlineData("|FUELSYSTEM PUMP SWITCH:2=1", true, "EVENT FUELSYSTEM_PUMP_OFF 2")]
        public void OnMsfs2024TheTwoStatePump2SwitchesPump2(string reported, bool on, string expected)
        {
            // The click waits until fuelpump2Active matches the reported switch, false with
            // nothing reported and true with PUMP SWITCH:2=1, and the command sent is the opposite
            // state.
            string log = Fly("TITLE=Cessna Skyhawk G1000 Asobo|VERSION=12" + reported,
                (form, _) => form.Get<bool>("fuelpump2Active") == on && Click(form, 1240, 1590),
                (form, l) => l.Contains(expected));

            Assert.Contains(expected, log);
        }

        [Fact]
        public void OnMsfs2020TheDa40Alternator2SwitchOpensTheBusLinkOnlyWhileItIsConnected()
        {
            // The essential bus 2 L-variable starts at 1, and the click waits for altGen2Off to
            // read false.
            string log = Fly("TITLE=DA40 NG Asobo|VERSION=11|L:ELECTRICAL_EssentialBus_2=1",
                (form, _) => !form.Get<bool>("altGen2Off") && Click(form, 710, 1280),
                (form, l) => l.Contains("(>L:ELECTRICAL_EssentialBus_2)"));

            // The expected command runs ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE only inside an if
            // on BUS CONNECTION ON:2.
            Assert.Contains("GENERIC_RPN 1 1 (>A:BUS LOOKUP INDEX, Number) (A:BUS CONNECTION ON:2, Bool) == if{ 2 1 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } 0 if{", log);
        }

        [Fact]
        public void TheCaravanIgnitionSwitchFollowsTheSimulator()
        {
            // Ignition is reported as 2 on engine 1, and the click is made only while
            // IsStarter1IgnitionOn returns false.
            string log = Fly("TITLE=Cessna 208B Grand Caravan EX|VERSION=11|TURB ENG IGNITION SWITCH EX1:1=2",
                // The switch's art shows ON once the reported ignition is read.
                (form, _) => !(bool)form.Call("IsStarter1IgnitionOn") && Click(form, 370, 1590),
                (form, l) => l.Contains("TURBINE_IGNITION_SWITCH_SET1"));

            Assert.Contains("GENERIC_RPN 1 (>K:TURBINE_IGNITION_SWITCH_SET1)", log);
        }

        [Fact]
        public void AShownCoverTakesTheClickAndACoverNotShownHidesNoArea()
        {
            Color pump2Area = Color.Empty;
            string log = Fly("TITLE=Cessna Skyhawk G1000 Asobo|VERSION=11",
                (form, _) =>
                {
                    // The C172's alternator-2 cover is shown; the Caravan's pump-2 cover is not.
                    Click(form, 710, 1280);
                    // The 👆 button in the bottom right corner.
                    Click(form, 3790, 2110);
                    // This is sampled after the 👆 press: the pump-2 area must show more red than
                    // blue, so the Caravan cover, not shown here, hides nothing.
                    pump2Area = PixelAt(form, 1240, 1590);
                    // The master battery click ends the step, and the chain waits for
                    // MASTER_BATTERY, so the final log is read after all three clicks.
                    return Click(form, 370, 1280);
                },
                (form, l) => l.Contains("MASTER_BATTERY"));

            // The click on the shown cover at (710, 1280) must never reach the alternator 2
            // switch.
            Assert.DoesNotContain("ALTERNATOR2", log);
            Assert.True(pump2Area.R > pump2Area.B, pump2Area.ToString());
        }

        /// <summary>
        /// Each row gives the reported state, the field that reads it back with its expected value,
        /// the click's x at y 1410, and the expected command.
        /// </summary>
        [Theory]
        [InlineData("Cessna Skyhawk G1000 Asobo", 11, "FUEL TANK SELECTOR:1=3", "seSelectorPos", 2, 1840, "EVENT FUEL_SELECTOR_SET 1")]
        [InlineData("Bonanza G36 Asobo", 11, "FUEL TANK SELECTOR:1=3", "seSelectorPos", 2, 1840, "EVENT FUEL_SELECTOR_SET 2")]
        [InlineData("Cessna Skyhawk G1000 Asobo", 12, "FUELSYSTEM JUNCTION SETTING:1=3", "seSelectorPos", 2, 1840, "GENERIC_RPN 1 2 (>K:2:FUELSYSTEM_JUNCTION_SET)")]
        [InlineData("DA40 NG Asobo", 12, "FUELSYSTEM VALVE SWITCH:2=0", "seSelectorPos", 0, 1920, "EVENT SOLLAVO.FuelSelDA40_Normal 0")]
        [InlineData("Baron G58 Asobo", 11, "FUEL TANK SELECTOR:1=2|NUMBER OF ENGINES=2", "fuel1Pos", 1, 1920, "EVENT FUEL_SELECTOR_SET 3")]
        [InlineData("Cessna 208B Grand Caravan EX", 11, "FUEL TANK SELECTOR:1=1", "fuel2Pos", 1, 2160, "EVENT FUEL_SELECTOR_SET 2")]
        public void AFuelSelectorClickSendsTheValueOfTheTypeAndVersion(string title, int version, string reported, string position, int readBack, int x, string expected)
        {
            // The click waits for the reported position (and engine count) to be read back.
            string log = Fly($"TITLE={title}|VERSION={version}|{reported}",
                (form, _) => form.Get<int>(position) == readBack && form.Get<int>("numEngines") == (title.Contains("Baron") ? 2 : 0) && Click(form, x, 1410),
                (form, l) => l.Contains(expected));

            Assert.Contains(expected, log);
        }
    }
}
