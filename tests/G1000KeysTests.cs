/*
 * Exercises the G1000 bezel, autopilot and audio keys of mainSurface against the simulator that
 * Panel.Simulator sets up, comparing the EVENT lines each batch of clicks adds to the log. Run
 * holds a test's step back until the form shows the reported title, and Events slices the log
 * around one action so earlier traffic is not counted. The calibration tests press F12, drag an
 * element and check that a fresh frmMain reads the moved position back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    /// xUnit runs the tests of one collection one after another; these tests all run
    /// Application.Run and share the SIMCONNECT_STATE environment variable.
    /// </summary>
    [Collection("message loop")]
    public class G1000KeysTests
    {
        private const string G1000Title = "Cessna Skyhawk G1000 Asobo";
        /// <summary>
        /// Paths of the state file a test may append to and of the log of sent events, filled by
        /// each Run.
        /// </summary>
        private string _state, _log;

        [Fact]
        public void PfdBezelKeysSendThePfdEvents()
        {
            string[] sent = ClickedEvents(SoftKeys("PFD").Concat(new[] { "PFD_NAV_SWAP", "PFD_COM_SWAP", "PFD_DTO", "PFD_FPL", "PFD_CLR", "PFD_MENU", "PFD_PROC", "PFD_ENT" }));

            Assert.Equal(SoftKeyEvents("PFD").Concat(new[] { "SOLLAVO.G1000_PFD_NAV_SWAP 0", "SOLLAVO.G1000_PFD_COM_SWAP 0", "SOLLAVO.G1000_PFD_DTO 0", "SOLLAVO.G1000_PFD_FPL 0",
                "SOLLAVO.G1000_PFD_CLR 0", "SOLLAVO.G1000_PFD_MENU 0", "SOLLAVO.G1000_PFD_PROC 0", "SOLLAVO.G1000_PFD_ENT 0" }), sent);
        }

        [Fact]
        public void MfdBezelKeysSendTheMfdEventsAndTheSharedComSwap()
        {
            string[] sent = ClickedEvents(SoftKeys("MFD").Concat(new[] { "MFD_COM_SWAP", "MFD_DTO", "MFD_FPL", "MFD_CLR", "MFD_MENU", "MFD_PROC", "MFD_ENT" }));

            // The MFD's COM swap key is expected to send the PFD's COM swap event, not an MFD one.
            Assert.Equal(SoftKeyEvents("MFD").Concat(new[] { "SOLLAVO.G1000_PFD_COM_SWAP 0", "SOLLAVO.G1000_MFD_DTO 0", "SOLLAVO.G1000_MFD_FPL 0",
                "SOLLAVO.G1000_MFD_CLR 0", "SOLLAVO.G1000_MFD_MENU 0", "SOLLAVO.G1000_MFD_PROC 0", "SOLLAVO.G1000_MFD_ENT 0" }), sent);
        }

        [Fact]
        public void AutopilotKeysSendTheAutopilotEvents()
        {
            string[] sent = ClickedEvents(new[] { "AP_AP", "AP_FD", "AP_HDG", "AP_ALT", "AP_NAV", "AP_VNV", "AP_APR", "AP_BC", "AP_VS", "AP_FLC", "AP_NOSE_UP", "AP_NOSE_DN" });

            Assert.Equal(new[] { "AP_MASTER 0", "TOGGLE_FLIGHT_DIRECTOR 0", "AP_HDG_HOLD 0", "AP_ALT_HOLD 0", "AP_NAV1_HOLD 0", "SOLLAVO.G1000_PFD_AP_VNV 0", "AP_APR_HOLD 0",
                "AP_BC_HOLD 0", "AP_PANEL_VS_HOLD 0", "FLIGHT_LEVEL_CHANGE 0", "SOLLAVO.G1000_PFD_AP_NOSE_UP 0", "SOLLAVO.G1000_PFD_AP_NOSE_DN 0" }, sent);
        }

        [Fact]
        public void AudioKeysSendTheirEventsAndTheComTriangleLightsWhileComOneTransmits()
        {
            string[] sent = null, whileTransmitting = null;
            bool litBefore = true;
            Run(G1000Title, form =>
            {
                // The step is polled until it returns true, so this guard makes the first batch of
                // clicks and the state change happen only once.
                if (sent == null)
                {
                    litBefore = TriangleLit(form, "AUD_COM1MIC");
                    sent = Events(() => ClickKeys(form, new[] { "AUD_COM1MIC", "AUD_COM1", "AUD_COM2MIC", "AUD_COM2", "AUD_SPKR", "AUD_MKR_MUTE", "AUD_NAV1", "AUD_DME", "AUD_NAV2", "AUD_ADF", "AUD_DISP_BKUP" }));
                    // Reporting COM 1 as transmitting should light the AUD_COM1MIC triangle; until
                    // TriangleLit sees it, the polls below return false.
                    File.AppendAllText(_state, "COM TRANSMIT:1=1\n");
                }
                if (!TriangleLit(form, "AUD_COM1MIC")) return false;
                // While COM 1 transmits, pressing AUD_COM1 must send nothing, as the Assert.Empty
                // further down requires.
                whileTransmitting = Events(() => ClickKeys(form, new[] { "AUD_COM1" }));
                return true;
            });

            // AUD_COM1 and AUD_COM2 both send COM_RECEIVE_ALL_TOGGLE, and the marker mute and
            // display backup keys carry 1 instead of 0.
            Assert.Equal(new[] { "COM1_TRANSMIT_SELECT 0", "COM_RECEIVE_ALL_TOGGLE 0", "COM2_TRANSMIT_SELECT 0", "COM_RECEIVE_ALL_TOGGLE 0", "SOLLAVO.G1000_AUDIO_SPKR 0",
                "SOLLAVO.G1000_AUDIO_MKR_MUTE_ON 1", "SOLLAVO.G1000_AUDIO_NAV1 0", "SOLLAVO.G1000_AUDIO_DME 0", "SOLLAVO.G1000_AUDIO_NAV2 0", "SOLLAVO.G1000_AUDIO_ADF 0",
                "SOLLAVO.G1000_AUDIO_DISPLAY_BACKUP_ON 1" }, sent);
            Assert.False(litBefore);
            Assert.Empty(whileTransmitting);
        }

        [Theory]
        [InlineData("TBM 930 Asobo", false)]
        [InlineData(G1000Title, true)]
        public void NoKeyFiresInG3000ModeOrWhileCalibrating(string title, bool calibrating)
        {
            string[] sent = null;
            Run(title, form =>
            {
                // The TBM row runs without F12 and so covers G3000 mode; the G1000 row covers
                // calibration mode.
                if (calibrating) PressF12(form);
                sent = Events(() => ClickKeys(form, new[] { "PFD_SK1", "AP_VNV", "AUD_COM1MIC" }));
                return true;
            });

            // Every G1000 key event here contains G1000 (AP_VNV maps to SOLLAVO.G1000_PFD_AP_VNV),
            // and the audio key's event would start with COM1_TRANSMIT.
            Assert.DoesNotContain(sent, e => e.Contains("G1000") || e.StartsWith("COM1_TRANSMIT"));
        }

        [Theory]
        [InlineData("Buttons", "PFD_SK1")]
        [InlineData("audioTriangles", "AUD_COM1")]
        public void F12MovesAnElementAndTheNextStartKeepsIt(string list, string name)
        {
            var form = new frmMain();
            try
            {
                PressF12(form);
                // The press starts at the element's BasePos, so BasePos and mouse coordinates
                // share one space; the drop point is 40 px right and 30 px down.
                Point from = Pos(Element(form, list, name)), to = new Point(from.X + 40, from.Y + 30);
                form.Mouse("OnMouseDown", from.X, from.Y);
                form.Mouse("OnMouseMove", to.X, to.Y);
                form.Mouse("OnMouseUp", to.X, to.Y);

                // A new frmMain must load the dropped point from the calibration file, which the
                // finally block deletes so that later tests start from the default positions.
                Assert.Equal(to, Pos(Element(new frmMain(), list, name)));
            }
            finally { File.Delete((string)form.Call("GetCalibrationFilePath")); }
        }

        /// <summary>
        /// Starts the program against the stand-in simulator flying title and runs its message
        /// loop until step, called once the title has arrived, returns true.
        /// </summary>
        private void Run(string title, Func<frmMain, bool> step)
        {
            (_state, _log) = Panel.Simulator($"TITLE={title}\nVERSION=11\n");
            // The finally block clears SIMCONNECT_STATE so the next test cannot pick up this
            // test's state file.
            try
            {
                var form = new frmMain();
                Assert.True(Panel.RunUntil(() => Application.Run(form), () =>
                {
                    Panel.CloseDialog();
                    // Because of the short-circuit &&, step runs only once the form is visible and
                    // holds the requested title.
                    return form.Visible && form.Get<string>("_currentAircraftTitle") == title && step(form);
                }));
            }
            finally { Environment.SetEnvironmentVariable("SIMCONNECT_STATE", null); }
        }

        /// <summary>
        /// The events the program sends for clicks on the keys, flying a G1000 aircraft.
        /// </summary>
        private string[] ClickedEvents(IEnumerable<string> keys)
        {
            string[] sent = null;
            Run(G1000Title, form => { sent = Events(() => ClickKeys(form, keys)); return true; });
            return sent;
        }

        /// <summary>
        /// The events the stand-in logs while act runs, without the EVENT prefix.
        /// </summary>
        private string[] Events(Action act)
        {
            int before = LogLines().Length;
            act();
            // Substring(6) drops the six-character "EVENT " prefix, so "EVENT AP_MASTER 0" becomes
            // "AP_MASTER 0".
            return LogLines().Skip(before).Where(l => l.StartsWith("EVENT ")).Select(l => l.Substring(6)).ToArray();
        }

        /// <summary>
        /// A log file that does not exist yet counts as holding no lines.
        /// </summary>
        private string[] LogLines() => File.Exists(_log) ? File.ReadAllLines(_log) : new string[0];

        private static string[] SoftKeys(string screen) => Enumerable.Range(1, 12).Select(i => $"{screen}_SK{i}").ToArray();

        /// <summary>
        /// The result lines up with SoftKeys: PFD_SK3 expects "SOLLAVO.G1000_PFD_SOFTKEY_3 0".
        /// </summary>
        private static string[] SoftKeyEvents(string screen) => Enumerable.Range(1, 12).Select(i => $"SOLLAVO.G1000_{screen}_SOFTKEY_{i} 0").ToArray();

        private static void ClickKeys(frmMain form, IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                Point p = Pos(Element(form, "Buttons", name));
                // Each key gets a press and a release at the same point, with no move in between.
                form.Mouse("OnMouseDown", p.X, p.Y);
                form.Mouse("OnMouseUp", p.X, p.Y);
            }
        }

        /// <summary>
        /// OnKeyDown is protected on Control, so it is invoked by reflection to deliver F12 without
        /// a keyboard.
        /// </summary>
        private static void PressF12(frmMain form) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.F12) });

        /// <summary>
        /// A key of mainSurface ("Buttons") or an audio triangle ("audioTriangles") by name.
        /// </summary>
        private static object Element(frmMain form, string list, string name)
        {
            var surface = form.Get<object>("mainSurface");
            // Buttons is a public field of the mainSurface object, while any other list is a field
            // of the form itself.
            var items = list == "Buttons" ? (IEnumerable)surface.GetType().GetField("Buttons").GetValue(surface) : form.Get<IEnumerable>(list);
            // Single throws unless exactly one element has the name, so a misspelt or duplicated
            // name fails the test.
            return items.Cast<object>().Single(e => (string)e.GetType().GetField("Name").GetValue(e) == name);
        }

        private static Point Pos(object element) => (Point)element.GetType().GetField("BasePos").GetValue(element);

        /// <summary>
        /// Whether pbMain, painted as on screen, shows the white triangle just above its base.
        /// </summary>
        private static bool TriangleLit(frmMain form, string name)
        {
            var pb = form.Get<PictureBox>("pbMain");
            // The whole picture box is drawn at its own size, so GetPixel below throws if the
            // point 2 px above BasePos falls outside it.
            using var bmp = new Bitmap(pb.Width, pb.Height);
            pb.DrawToBitmap(bmp, new Rectangle(Point.Empty, pb.Size));
            Point p = Pos(Element(form, "audioTriangles", name));
            // Colours are compared as ARGB values because Color equality also compares how the
            // colour was named.
            return bmp.GetPixel(p.X, p.Y - 2).ToArgb() == Color.White.ToArgb();
        }
    }
}
