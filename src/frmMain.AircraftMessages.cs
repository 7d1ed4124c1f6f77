/*
 * Holds the panel's aircraft-related prompts and one-shot switch commands sent through SimConnect.
 * A modeless welcome window appears when no supported aircraft is loaded, and it records which
 * aircraft title it was dismissed for. A scan of the simulator's Community folder fills the shared
 * overlay card with a recommendation when no matching TBM 930 package is found. The Force helpers
 * push a switch to off, set the matching cached button state, and invalidate pbMain so the drawn
 * panel agrees without waiting for sim data. Each method that sends to the simulator returns early
 * while simconnect is null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text.Json;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using UInt16 = System.UInt16;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Which product these shared texts are built for: this program is the panel.
        /// </summary>
        private static class optSub
        {
            /// <summary>
            /// Because this is a const true, every ternary on it below takes its first branch, so
            /// the alternative texts are never shown.
            /// </summary>
            public const bool panelAIR = true;
        }

        /// <summary>
        /// Shows a fixed-size window that has no control box, which leaves Start Flying as the only
        /// way to close it from the window itself; the form is also kept in _noAircraftMessageForm.
        /// </summary>
        private void ShowNoCompatibleAircraftMessage()
        {
            Form msgForm = new Form
            {
                AutoScaleMode = AutoScaleMode.None,
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MaximizeBox = false,
                MinimizeBox = false,
                ControlBox = false,
                Text = optSub.panelAIR ? "panelAIR" : "rotAIR: Eurocopter EC135",
                Size = new Size(1500, 420),
                BackColor = Color.White,
                StartPosition = FormStartPosition.Manual,
            };
            // A Manual start position takes screen coordinates, so the point is centred over this
            // form's client area and then converted; for example, a client width of 1920 gives x =
            // (1920 - 1500) / 2 = 210 before conversion, with the top 400 pixels down.
            msgForm.Location = this.PointToScreen(new Point((this.ClientSize.Width - msgForm.Width) / 2, 400));

            Label titleLbl = new Label
            {
                Text = optSub.panelAIR ? "You're all set!" : "Welcome!",
                Font = new Font("Segoe UI", 32, FontStyle.Bold),
                ForeColor = Color.FromArgb(235, 32, 42),
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(40, 30),
                Size = new Size(msgForm.ClientSize.Width - 40 * 2, 70)
            };
            msgForm.Controls.Add(titleLbl);

            Label bodyLbl = new Label
            {
                Text = optSub.panelAIR
                    ? "panelAIR automatically adapts to any aircraft equipped with G1000, or the TBM 930. Choose one of those to get started."
                    : "rotAIR automatically adapts to any aircraft equipped with G1000. Choose one of those to get started.",
                Font = new Font("Segoe UI", 16),
                ForeColor = Color.FromArgb(102, 114, 127),
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(40, 110),
                Size = new Size(msgForm.ClientSize.Width - 40 * 2, 140)
            };
            msgForm.Controls.Add(bodyLbl);

            Button startBtn = new Button
            {
                Text = "Start Flying",
                Size = new Size(320, 64),
                Location = new Point((msgForm.ClientSize.Width - 320) / 2, 280),
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(235, 91, 37),
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 16, FontStyle.Bold)
            };
            startBtn.FlatAppearance.BorderSize = 0;
            // Copies _currentAircraftTitle into _noAircraftMessageDismissedFor before closing, so
            // the dismissal is tied to that aircraft title.
            startBtn.Click += (s, e) => { _noAircraftMessageDismissedFor = _currentAircraftTitle; msgForm.Close(); };
            msgForm.Controls.Add(startBtn);

            _noAircraftMessageForm = msgForm;
            // Show(this) makes the window owned by this form and returns at once instead of
            // blocking like ShowDialog.
            msgForm.Show(this);
        }

        /// <summary>
        /// Writes 0 to the TBM 930 pulse light switch as an RPN calculator string, then clears the
        /// cached flag so the panel draws the switch as off.
        /// </summary>
        private void ForceTbmPulseLightOff()
        {
            if (simconnect == null)
                return;
            SendGenericRpn("0 (>B:TBM930_LIGHTING_PULSE_LIGHT_SWITCH_Set)");
            _tbmPulseLight2024On = false;
            pbMain.Invalidate();
        }

        /// <summary>
        /// Sends separate off events for pump 1 and pump 2 at priority through group GROUP0,
        /// targeting object 0.
        /// </summary>
        private void ForceBaronFuelPumpsOff()
        {
            if (simconnect == null)
                return;
            // Transmit to the user aircraft via client events (pump 1/2 off events).
            simconnect.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.SFS_FUELPUMP1_OFF,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            simconnect.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.SFS_FUELPUMP2_OFF,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            // Reflect off state on the button images
            _fuelPump1State3 = 2;
            _fuelPump2State3 = 2;
            pbMain.Invalidate();
        }

        /// <summary>
        /// Outside MSFS 2024, both the SR22 and the Caravan get ELECT_FUEL_PUMP1_SET 0 through RPN
        /// and differ only in the cached state. When _isMsfs2024 is set, or the aircraft is neither
        /// type, a client event is sent instead: SFS_FUEL_PUMP1_OFF for the SR22 and
        /// ELECT_FUEL_PUMP_OFF otherwise.
        /// </summary>
        private void ForceCaravanFuelPumpOff()
        {
            if (simconnect == null)
                return;
            // The SR22 is tested before the Caravan. Its off is the centre position 1, the
            // Caravan's the lower position 2.
            if (IsCirrusSR22() && !_isMsfs2024)
            {
                // RPN: set ELECT_FUEL_PUMP1_SET = 0
                SendGenericRpn("0 (>K:ELECT_FUEL_PUMP1_SET)");
                _fuelPump1State3 = 1;
                pbMain.Invalidate();
                return;
            }
            if (IsCaravan() && !_isMsfs2024)
            {
                SendGenericRpn("0 (>K:ELECT_FUEL_PUMP1_SET)");
                _fuelPump1State3 = 2;
                pbMain.Invalidate();
                return;
            }
            SIMCONNECT_EVENTS evt = IsCirrusSR22() ? SIMCONNECT_EVENTS.SFS_FUEL_PUMP1_OFF : SIMCONNECT_EVENTS.ELECT_FUEL_PUMP_OFF;
            simconnect.TransmitClientEvent(
                0,
                evt,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            // The SR22 split again: the centre position 1 for the SR22, the lower position 2 for
            // the rest.
            _fuelPump1State3 = IsCirrusSR22() ? 1 : 2;
            pbMain.Invalidate();
        }

        /// <summary>
        /// Turns off only pump 1 and sets its cached state to 2, the same value the Baron helper
        /// uses for off.
        /// </summary>
        private void ForceBonanzaFuelPumpOff()
        {
            if (simconnect == null)
                return;
            simconnect.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.SFS_FUELPUMP1_OFF,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            _fuelPump1State3 = 2;
            pbMain.Invalidate();
        }

        /// <summary>
        /// With _isMsfs2024 set, the value is rounded with Math.Round, which rounds halves to even,
        /// and sent as a B: variable write. For example, 0.6 is sent as 1 and 0.5 as 0. Otherwise
        /// the unrounded double is written into the ElecGenWrite data definition on the user
        /// aircraft.
        /// </summary>
        private void SetElecGeneratorSwitch(double value)
        {
            if (simconnect == null)
                return;
            if (_isMsfs2024)
                SendGenericRpn((int)Math.Round(value) + " (>B:ELECTRICAL_GENERATOR_SWITCH_Set)");
            else
                simconnect.SetDataOnSimObject(DEFINITIONS.ElecGenWrite,
                    SimConnect.SIMCONNECT_OBJECT_ID_USER,
                    SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                    new ElecGenStruct { value = value });
        }

        /// <summary>
        /// Takes the package install path from the first UserCfg.opt that yields one, then looks in
        /// its Community folder for a package whose name contains tbm930 and which holds the
        /// Asobo_TBM930 SimObjects folder.
        /// </summary>
        private void CheckTBM930Mod()
        {
            if (_tbm930ModCheckDone)
                return;
            // The flag is set before any work, so a missing config file or folder also ends all
            // later checks.
            _tbm930ModCheckDone = true;

            string communityPath = null;
            // The two candidate config locations are tried in order: under roaming AppData and
            // under the packaged app's local cache.
            string[] cfgPaths = {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Microsoft Flight Simulator", "UserCfg.opt"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Packages\\Microsoft.FlightSimulator_8wekyb3d8bbwe\\LocalCache\\UserCfg.opt")
            };
            foreach (string cfg in cfgPaths)
            {
                if (!File.Exists(cfg))
                    continue;
                try
                {
                    foreach (string line in File.ReadAllLines(cfg))
                    {
                        // Only the InstalledPackagesPath line counts, and its path sits between
                        // the first two double quotes. For example, a quoted D:\Sim gives
                        // D:\Sim\Community.
                        if (!line.TrimStart().StartsWith("InstalledPackagesPath"))
                            continue;
                        int q1 = line.IndexOf('"');
                        int q2 = line.IndexOf('"', q1 + 1);
                        // A line without a closing quote is skipped, and the scan continues with
                        // the next line.
                        if (q1 >= 0 && q2 > q1)
                        {
                            communityPath = Path.Combine(line.Substring(q1 + 1, q2 - q1 - 1), "Community");
                            break;
                        }
                    }
                }
                catch { }
                // Stops at the first file that yields a path; a read error in one file only moves
                // the search on to the next.
                if (communityPath != null)
                    break;
            }

            if (communityPath == null || !Directory.Exists(communityPath))
                return;

            bool tbm930Found = false;
            try
            {
                foreach (string pkgDir in Directory.GetDirectories(communityPath))
                {
                    // The folder name is lower-cased so the tbm930 substring match ignores case.
                    string pkgName = Path.GetFileName(pkgDir).ToLowerInvariant();
                    if (pkgName.Contains("tbm930") &&
                        Directory.Exists(Path.Combine(pkgDir, "SimObjects", "Airplanes", "Asobo_TBM930")))
                    {
                        tbm930Found = true;
                        break;
                    }
                }
            }
            catch { }

            // When no package is found, the overlay's text and primary button are rewritten, the
            // browser-launch action is stored in _mainOverlayOnPrimaryClick, and the card is shown
            // on top.
            if (!tbm930Found)
            {
                // Update the overlay message and button, then bring it to front.
                _mainOverlayMsgLbl.Text =
                    "MSFS 2020 users: for full G3000 panel functionality, we recommend installing the free mod " +
                    "'TBM930 - LVars for Bleed Air, Inert Sep and Cabin Lights' by SkyTinkerer.\n\n" +
                    "Download it at:\n" +
                    "https://flightsim.to/addon/57918/tbm930-lvars-for-bleed-inert-and-cabin-lights\n\n" +
                    "Once downloaded, copy the contents to your MSFS 2020 Community folder.\n\n" +
                    "Would you like to open the download page?";
                _mainOverlayPrimaryBtn.Text = "Open Download Page";
                _mainOverlayOnPrimaryClick = () =>
                {
                    // UseShellExecute set to true lets the system's default handler open the
                    // address; any failure to launch is ignored.
                    try { Process.Start(new ProcessStartInfo(
                        "https://flightsim.to/addon/57918/tbm930-lvars-for-bleed-inert-and-cabin-lights")
                        { UseShellExecute = true }); } catch { }
                };
                _mainOverlayCard.Visible = true;
                _mainOverlayCard.BringToFront();
            }
        }

        private void UpdateRotAIRStatus()
        {
        }
    }
}
