/*
 * Manages the simulator connection and turns raw sim values into the panel's drawn state. A
 * top-most dialog asks for the SFSmonitor plugin, and TryReconnectSim tears down and reopens the
 * connection, with simReconnectTimer retrying while simconnect stays null. WndProc turns the
 * custom window message into ReceiveMessage calls, which is how answers to the one-shot
 * RequestDataOnSimObject calls below reach the app on the UI thread. The Update methods read
 * cached raw fields and map them to throttle-handle, fuel-selector and ignition positions on
 * pbMain. Grace windows and timestamps keep polls from overwriting recent user input and hold back
 * repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Windows.Forms;
using HidSharp;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using panelAIR1000.Properties;
using SimConnect3;


#pragma warning disable CS0169
namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the plugin warning dialog only when none is alive, so repeated calls never stack
        /// copies; HideSfsWarning nulls the field so a later call builds a fresh one.
        /// </summary>
        private void ShowSfsWarning()
        {
            if (_sfsMissingForm != null && !_sfsMissingForm.IsDisposed)
                return;

            // The message is kept in three parts so the highlighted word can be located later by
            // IndexOf and recoloured on its own.
            string staticMsg   = "Please activate the ";
            string highlightWord = "SFSmonitor";
            string trailingMsg = " plugin to complete the functionality of this panelAIR App.";

            // Dark dialog form, fixed size
            _sfsMissingForm = new Form
            {
                Text            = "panelAIR - WARNING",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox     = false,
                MinimizeBox     = false,
                StartPosition   = FormStartPosition.Manual,
                Size            = new Size(1640, 360),
                BackColor       = Color.FromArgb(41, 41, 41),
                TopMost         = true,
                Icon            = panelAIR1000.Properties.Resources.logo
            };

            // A RichTextBox is used because it allows colour per character range. Read-only, no
            // tab stop and no wrapping keep the sentence on a single line inside the 1608 px box.
            var rtb = new RichTextBox
            {
                Bounds          = new Rectangle(10, 145, 1608, 90),
                Font            = new Font("Segoe UI", 24F, FontStyle.Bold),
                BackColor       = Color.FromArgb(41, 41, 41),
                ForeColor       = Color.White,
                BorderStyle     = BorderStyle.None,
                ReadOnly        = true,
                ScrollBars      = RichTextBoxScrollBars.None, // ← disable scrollbars
                TabStop         = false,
                WordWrap        = false,
                Text            = staticMsg + highlightWord + trailingMsg
            };

            _sfsMissingForm.Controls.Add(rtb);

            // Styling runs when the dialog is shown. The whole text is first set to bold, white
            // and centred, and then only the highlighted word is recoloured.
            _sfsMissingForm.Shown += (s, ev) =>
            {
                Font bf = new Font(rtb.Font, FontStyle.Bold);

                rtb.SelectAll();
                rtb.SelectionFont      = bf;
                rtb.SelectionColor     = Color.White;
                rtb.SelectionAlignment = HorizontalAlignment.Center;

                string text   = staticMsg + highlightWord + trailingMsg;
                // The index is taken from the same concatenation that was assigned to Text, so the
                // selected range covers exactly the highlighted word.
                int idx = text.IndexOf(highlightWord);
                rtb.Select(idx, highlightWord.Length);
                rtb.SelectionFont  = bf;
                rtb.SelectionColor = Color.DeepSkyBlue;

                // Clears the selection so no selection highlight stays visible over the message.
                rtb.DeselectAll();
            };
            // Position at top, centered on panel screen
            var sc = Screen.FromControl(this).Bounds;
            // Centres the dialog horizontally on the screen holding the main form and pins it to
            // that screen's top edge. Example: a 1920 px screen at X 0 gives X = (1920 - 1640) / 2
            // = 140.
            _sfsMissingForm.Location = new Point(
                sc.X + (sc.Width - _sfsMissingForm.Width) / 2,
                sc.Y);

            // Shown non-modally and owned by the main form, so the form's timers and message
            // handling keep running underneath it.
            _sfsMissingForm.Show(this);
        }

        /// <summary>
        /// Closes the dialog and drops the reference. With no live dialog, the call does nothing.
        /// </summary>
        private void HideSfsWarning()
        {
            if (_sfsMissingForm != null && !_sfsMissingForm.IsDisposed)
            {
                _sfsMissingForm.Hide();
                _sfsMissingForm.Close();
                _sfsMissingForm = null;
            }
        }

        /// <summary>
        /// Reconnects by disconnecting and connecting again. Success is judged only by simconnect
        /// being non-null afterwards.
        /// </summary>
        private void TryReconnectSim()
        {
            try
            {
                // The flag is raised only for the length of this attempt. The finally block lowers
                // it again, even when an exception escapes.
                _suppressRetryOnConnectFail = true;
                // Errors from tearing down the old connection are swallowed so they cannot stop
                // the new connect attempt.
                try { DisconnectFromSimConnect(); } catch { }
                ConnectToSimConnect();

                if (simconnect != null)
                {
                    // On success, pending retries end: the timer stops, the status turns blue, and
                    // a line is appended to the log file.
                    simReconnectPending = false;
                    simReconnectTimer.Stop();
                    simStatusTextBox.Text      = "MSFS";
                    simStatusTextBox.ForeColor = Color.DodgerBlue;
                    try { File.AppendAllText("panelAIR_App_crash.txt", "\r\n[SimConnect] Reconnected OK."); } catch { }
                }
                else
                {
                    // Connection failed — stay alive and keep retrying
                    simReconnectPending = true;
                    // The timer is started only if it is not already running, so its current
                    // countdown is not restarted by each failed attempt.
                    if (!simReconnectTimer.Enabled)
                        simReconnectTimer.Start();
                    simStatusTextBox.Text      = "waiting";
                    simStatusTextBox.ForeColor = Color.Orange;
                }
            }
            catch { }
            finally
            {
                _suppressRetryOnConnectFail = false;
            }
        }

        /// <summary>
        /// The custom SimConnect message is consumed here and never passed to the base class.
        /// ReceiveMessage dispatches the queued sim data on the UI thread, and every other message
        /// goes to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_USER_SIMCONNECT)
            {
                if (simconnect != null)
                {
                    try
                    {
                        simconnect.ReceiveMessage();
                    }
                    catch (KeyNotFoundException knf)
                    {
                        // VS2010 SimConnect.cs value name for ID 27 can be missing in definitions — harmless, vars still updated
                        if (!knf.Message.Contains("'27'"))
                        {
                            try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[SIMCONNECT KeyNotFound] {knf.Message}"); } catch { }
                        }
                    }
                    catch (COMException cex)
                    {
                        // Connection dropped (e.g. pause, sim restart) — don't crash, flag for reconnect
                        try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[SIMCONNECT Dispatch] {cex}"); } catch { }
                        // A COM failure marks the connection as lost: the status turns orange and
                        // the reconnect timer starts.
                        simStatusTextBox.Text      = "waiting";
                        simStatusTextBox.ForeColor = Color.Orange;
                        simReconnectPending = true;
                        simReconnectTimer.Start();
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is only logged. Connection state and status are left
                        // as they were.
                        try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[SIMCONNECT Dispatch] {ex}"); } catch { }
                    }
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
/// <summary>
/// Sends one ONCE request for each (request, definition) pair in _lowFreqPolls. It also restores
/// the slow poll rate: for example, an interval of 250 after a command goes back to 1000 once 2 s
/// pass with no new command.
/// </summary>
private void PollLowFrequencySimData()
{
    if (simconnect == null) return;
    // Drop back to the 1s poll rate once no command was sent for 2 seconds
    if (_dataPollTimer != null && _dataPollTimer.Interval != 1000)
    {
        if ((DateTime.UtcNow - _lastCommandSentUtc).TotalSeconds >= 2)
            _dataPollTimer.Interval = 1000;
    }
    // Each request has its own try block, so one failing request does not skip the rest of the
    // list.
    foreach (var (req, def) in _lowFreqPolls)
    {
        try
        {
            simconnect.RequestDataOnSimObject(
                req,
                def,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }
        catch
        {
            // Ignore occasional SimConnect polling errors.
        }
    }
}

/// <summary>
/// Both selector reads share one try block, so if the first request throws, the second is not sent.
/// </summary>
private void PollFuelTankSelectors()
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(REQUESTS.RequestFuelTankSelector1,
            DEFINITIONS.FuelTankSelector1Read, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        simconnect.RequestDataOnSimObject(REQUESTS.RequestFuelTankSelector2,
            DEFINITIONS.FuelTankSelector2Read, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// One-shot read of the throttle lever. The value only arrives later, through ReceiveMessage.
/// </summary>
private void SyncThrLeverPosOnce()
{
    if (simconnect == null)
        return;
    try
    {
        simconnect.RequestDataOnSimObject(
            REQUESTS.RequestThrottleLeverPos,
            DEFINITIONS.ThrottleLeverPosRead,
            SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE,
            SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}
       
/// <summary>
/// Generic one-shot read for any request/definition pair, and a no-op while disconnected.
/// </summary>
private void SyncLightOnce(REQUESTS req, DEFINITIONS def)
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(req, def,
            SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// Ten separate light reads. Because SyncLightOnce guards each one, a single failure does not block
/// the others.
/// </summary>
private void SyncAllLightsOnce()
{
    SyncLightOnce(REQUESTS.RequestLightBeacon,     DEFINITIONS.LightBeaconRead);
    SyncLightOnce(REQUESTS.RequestLightLand,       DEFINITIONS.LightLandRead);
    SyncLightOnce(REQUESTS.RequestLightTaxi,       DEFINITIONS.LightTaxiRead);
    SyncLightOnce(REQUESTS.RequestLightNav,        DEFINITIONS.LightNavRead);
    SyncLightOnce(REQUESTS.RequestLightStrobe,     DEFINITIONS.LightStrobeRead);
    SyncLightOnce(REQUESTS.RequestLightRecogn,     DEFINITIONS.LightRecognRead);
    SyncLightOnce(REQUESTS.RequestLightPanel,      DEFINITIONS.LightPanelRead);
    SyncLightOnce(REQUESTS.RequestLightLogo,       DEFINITIONS.LightLogoRead);
    SyncLightOnce(REQUESTS.RequestLightingLogo1,   DEFINITIONS.LightingLogo1Read);
    SyncLightOnce(REQUESTS.RequestLightingWing1,   DEFINITIONS.LightingWing1Read);
}
/// <summary>
/// Positions the G3000 throttle handle from cached lever values. All work is posted to the UI
/// thread with BeginInvoke. It runs in order: enter the left rail, detect a jump, follow on the
/// left rail, then right-rail positions, which run last and so win within the same call.
/// </summary>
private void UpdateThrHandleFromLeverPos(bool includeRightRailCheck)
{
    if (!_g3000Active || !pbMain.IsHandleCreated) return;
    pbMain.BeginInvoke((System.Action)(() =>
    {
        // Follow attempt — catches pause scenarios where LeverPos updates but LeftRailPos doesn't fire
        if (includeRightRailCheck && !_thrHandleLeftRail && _thrQuadrantVisible && !_thrHandleDragging && DateTime.UtcNow > _thrIgnoreFollowUntil)
        {
            // These are the same three cases the right-rail block handles at the end: fuel valve
            // 0, or prop lever -4096 with throttle 4915 or 0. The left rail is entered only when
            // none of them applies.
            bool rightRailCondition = _fuelValveCached == 0 || ((int)_propLeverPosCached == -4096 && ((int)_thrLeverPos == 4915 || (int)_thrLeverPos == 0));
            if (!rightRailCondition)
            {
                var taxiImg   = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
                var handleImg = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (taxiImg != null && handleImg != null)
                {
                    // The rail centre lines up the handle's centre with the taxi image's centre.
                    // Example: taxi Y 1000, height 100, handle height 60 gives 1000 + 50 - 30 =
                    // 1020.
                    _thrHandleLeftRailCenterY = taxiImg.BasePos.Y + taxiImg.Bounds.Height / 2 - handleImg.Bounds.Height / 2;
                    _thrHandleLeftRail = true;
                    _taxiPropActive    = true;
                    _lastThrLeverPos   = _thrLeverPos;
                }
            }
        }

        // Pause-only catch — leverPos crosses large gap with no LeftRailPos event
        if (!_thrHandleLeftRail && _thrQuadrantVisible && !_thrHandleDragging && DateTime.UtcNow > _thrIgnoreFollowUntil)
        {
            // A change of more than 200 units between calls, while off the left rail, moves the
            // handle onto it. After a reset to NaN, the first call only records the value.
            if (!double.IsNaN(_lastThrLeverPos) && Math.Abs(_thrLeverPos - _lastThrLeverPos) > 200)
            {
                var taxiImg   = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
                var handleImg = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (taxiImg != null && handleImg != null)
                    _thrHandleLeftRailCenterY = taxiImg.BasePos.Y + taxiImg.Bounds.Height / 2 - handleImg.Bounds.Height / 2;
                _thrHandleLeftRail = true;
                _taxiPropActive    = true;
            }
            // The last value is updated on every pass through this block, so each comparison is
            // made against the previous call only.
            _lastThrLeverPos = _thrLeverPos;
        }

        if (_thrQuadrantVisible && !_thrHandleDragging && DateTime.UtcNow > _thrIgnoreFollowUntil && _thrHandleLeftRail)
        {
            var handleImg = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
            if (handleImg != null)
            {
                // Positive lever values move the handle up to 375 px above the rail centre, and
                // negative values move it up to 250 px below. The multiplication is done in long
                // before dividing. Example: 8192 gives 8192*375/16383 = 187, so Y = centre - 187;
                // -1024 gives -125, so Y = centre + 125.
                int    lever      = (int)_thrLeverPos;
                int    railCenter = _thrHandleLeftRailCenterY;
                int unclampedY;
                if (lever >= 0)
                    unclampedY = railCenter - (int)(lever * 375L / 16383L);
                else
                    unclampedY = railCenter - (int)(lever * 250L / 2048L);
                // Clamps the handle to [centre - 375, centre + 250] whatever the lever value.
                int handleDrawY = Math.Max(railCenter - 375, Math.Min(railCenter + 250, unclampedY));
                handleImg.BasePos = new Point(3694, handleDrawY);

                // Repaints are held to one per 50 ms. A position set inside that window is stored
                // but waits for a later repaint. The rectangle covers the full travel plus 30 px
                // margins and passes through ToRealInvalidateRect before invalidation.
                if ((DateTime.UtcNow - _lastThrHandleInvalidate).TotalMilliseconds >= 50)
                {
                    _lastThrHandleInvalidate = DateTime.UtcNow;
                    var thrRect = new Rectangle(3664, railCenter - 375 - 30, handleImg.Bounds.Width + 60, (375 + 250) + handleImg.Bounds.Height + 60);
                    pbMain.BeginInvoke((System.Action)(() => pbMain.Invalidate(ToRealInvalidateRect(thrRect))));
                }
            }
        }

        // Fixed positions use their own grace window, _thrIgnoreRightRailUntil. Leaving the left
        // rail resets _lastThrLeverPos to NaN, so jump detection starts over.
        if (includeRightRailCheck && _thrQuadrantVisible && !_thrHandleDragging && DateTime.UtcNow > _thrIgnoreRightRailUntil)
        {
            if (_fuelValveCached == 0)
            {
                if (_thrHandleLeftRail) { _thrHandleLeftRail = false; _lastThrLeverPos = double.NaN; }
                // Fuel valve 0 places the handle 150 px below its default Y; the next case places
                // it 170 px above.
                MoveThrHandle(_thrHandleDefaultY + 150);
            }
            else if ((int)_propLeverPosCached == -4096 && (int)_thrLeverPos == 4915)
            {
                if (_thrHandleLeftRail) { _thrHandleLeftRail = false; _lastThrLeverPos = double.NaN; }
                MoveThrHandle(_thrHandleDefaultY - 170);
            }
            else if ((int)_propLeverPosCached == -4096 && (int)_thrLeverPos == 0)
            {
                if (_thrHandleLeftRail) { _thrHandleLeftRail = false; _lastThrLeverPos = double.NaN; }
                // The handle's centre is aligned with the LOWIDLE image's centre. If either image
                // is missing, it falls back to the default Y.
                var idleImg = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_LOWIDLE");
                var handleImg = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (idleImg != null && handleImg != null)
                    MoveThrHandle(idleImg.BasePos.Y + idleImg.Bounds.Height / 2 - handleImg.Bounds.Height / 2);
                else
                    MoveThrHandle(_thrHandleDefaultY);
            }
        }
    }));
}

/// <summary>
/// One-shot read of the flaps position value.
/// </summary>
private void SyncFlapsNumPosOnce()
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(REQUESTS.RequestFlapsNumPos,
            DEFINITIONS.FlapsNumPosRead, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// One-shot read of the flaps handle index.
/// </summary>
private void SyncFlapsHandleIndexOnce()
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(REQUESTS.RequestFlapsHandleIndex,
            DEFINITIONS.FlapsHandleIndexRead, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// One-shot read of elevator trim, also used by the active-read timer logic below.
/// </summary>
private void SyncElevatorTrimOnce()
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(REQUESTS.RequestElevatorTrimPos,
            DEFINITIONS.ElevatorTrimRead, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// One-shot read of rudder trim.
/// </summary>
private void SyncRudderTrimOnce()
{
    if (simconnect == null) return;
    try
    {
        simconnect.RequestDataOnSimObject(REQUESTS.RequestRudderTrimPos,
            DEFINITIONS.RudderTrimRead, SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }
    catch { }
}

/// <summary>
/// The interval is 50 ms while either trim control is being dragged, and 150 ms otherwise.
/// </summary>
private void UpdateElevatorTrimActiveRate()
{
    if (_elevatorTrimActiveReadTimer == null) return;
    _elevatorTrimActiveReadTimer.Interval = (trimDragging || _g3kTrimDragging) ? 50 : 150;
}
/// <summary>
/// Sets the rate before starting, so the first interval already matches the drag state, and raises
/// the first-tick flag before the timer can fire.
/// </summary>
private void StartElevatorTrimActiveRead()
{
    UpdateElevatorTrimActiveRate();
    _elevatorTrimAwaitingFirstTick = true;
    _elevatorTrimActiveReadTimer?.Start();
}
/// <summary>
/// The timer keeps running while the autopilot master is 1 or a trim drag is active. In that case
/// only its rate is refreshed.
/// </summary>
private void StopElevatorTrimActiveReadIfNotNeeded()
{
    if (_apMaster != 1 && !trimDragging && !_g3kTrimDragging)
        _elevatorTrimActiveReadTimer?.Stop();
    else
        UpdateElevatorTrimActiveRate();
}
/// <summary>
/// Rudder trim has no rate switch. The flag is raised before Start, as with elevator trim.
/// </summary>
private void StartRudderTrimActiveRead()
{
    _rudderTrimAwaitingFirstTick = true;
    _rudderTrimActiveReadTimer?.Start();
}
/// <summary>
/// Stops only when neither rudder drag is active. Unlike elevator trim, autopilot state is not
/// consulted.
/// </summary>
private void StopRudderTrimActiveReadIfNotNeeded()
{
    if (!rudderTrimDragging && !_g3kRudderTrimDragging)
        _rudderTrimActiveReadTimer?.Stop();
}

/// <summary>
/// Maps raw fuel selector values to panel positions by aircraft type. The first matching branch
/// wins, so order matters: specific types come before the generic twin and single-engine branches.
/// A 3-way angle animation and a throttled repaint follow.
/// </summary>
private void UpdateFuelSelectorState()
{
    bool changed = false;
    if (IsBonanzaG36())
    {
        if (_fuelTankSelector1 != _bonanzaFuelSelectorRawLast)
            _bonanzaFuelSelectorRawLast = _fuelTankSelector1;
        // Raw 0, 2 and 3 map to positions 0, 1 and 2; any other value keeps the current position.
        // Following is suppressed until _seSelectorIgnoreFollowUntil passes.
        int newSelPos = _fuelTankSelector1 switch { 0 => 0, 2 => 1, 3 => 2, _ => seSelectorPos };
        if (newSelPos != seSelectorPos && DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
        { seSelectorPos = newSelPos; changed = true; }
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way; mask with effective f1/f2
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsCirrusSR22())
    {
        if (_fuelTankSelector1 != _cirrusFuelSelectorRawLast)
            _cirrusFuelSelectorRawLast = _fuelTankSelector1;
        int newSelPos = _fuelTankSelector1 switch { 0 => 0, 2 => 1, 3 => 2, _ => seSelectorPos };
        if (newSelPos != seSelectorPos && DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
        { seSelectorPos = newSelPos; changed = true; }
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsDA40() && !_isMsfs2024)
    {
        if (_fuelTankSelector1 != _da40FuelSelectorRawLast)
            _da40FuelSelectorRawLast = _fuelTankSelector1;
        int newSelPos = _fuelTankSelector1 switch { 0 => 0, 2 => 1, 3 => 2, _ => seSelectorPos };
        if (newSelPos != seSelectorPos && DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
            { seSelectorPos = newSelPos; changed = true; }
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsC172() && !_isMsfs2024)
    {
        if (_fuelTankSelector1 != _c172FuelSelectorRawLast)
            _c172FuelSelectorRawLast = _fuelTankSelector1;
        // The C172 mapping differs: raw 2 gives 0, raw 3 gives 2, and everything else, raw 0
        // included, gives 1.
        int newSelPos = _fuelTankSelector1 switch { 2 => 0, 3 => 2, _ => 1 };
        if (newSelPos != seSelectorPos && DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
        { seSelectorPos = newSelPos; changed = true; }
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsDA40() && _isMsfs2024)
    {
        // The MSFS 2024 DA40 reads two float flags, and the second takes priority. Example: both
        // at 1.0 gives 2; only the first at 0.7 gives 1; both below 0.5 gives 0.
        int newDaPos = _daFuelTankSelector2 >= 0.5 ? 2
                     : _daFuelTankSelector  >= 0.5 ? 1
                     : 0;
        if (newDaPos != seSelectorPos && DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
            { seSelectorPos = newDaPos; changed = true; }
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsCaravan() && _isMsfs2024)
    {
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsDA62() && !_isMsfs2024)
    {
        // For the DA62, selector 1 maps 0/19/20 to 0/1/2 and selector 2 maps 19/20/0 to 0/1/2. Any
        // other raw value keeps the current position.
        int f1 = fuel1Pos, f2 = fuel2Pos;
        if (_fuelTankSelector1 == 0) f1 = 0;
        else if (_fuelTankSelector1 == 19) f1 = 1;
        else if (_fuelTankSelector1 == 20) f1 = 2;
        // else keep current fuel1Pos (animation state)

        if (_fuelTankSelector2 == 19) f2 = 0;
        else if (_fuelTankSelector2 == 20) f2 = 1;
        else if (_fuelTankSelector2 == 0)  f2 = 2;
        // else keep current fuel2Pos (animation state)
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (_isMsfs2024 && numEngines >= 2)
    {
        // MSFS 2024 twins leave both positions as they are, whatever the raw selector values.
        int f1 = fuel1Pos, f2 = fuel2Pos; // panel task owns 3-way
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (numEngines >= 2)
    {
        // 2-engine MSFS2020
        int f1 = fuel1Pos, f2 = fuel2Pos;
        // Sel1: grace window after cycling FUEL SEL1 prevents typing being overwritten by stale sim polls
        if (IsBaronG58() && !_isMsfs2024 && DateTime.UtcNow < _fuelSel1IgnoreFollowUntil)
        {
            // G58 FUEL SEL1 grace — skip follow logic; keep current fuel1Pos
        }
        else if (_fuelTankSelector1 == 0 || _fuelTankSelector1 == 20) f1 = 0;
        else if (_fuelTankSelector1 == 2) f1 = 1;
        else if (_fuelTankSelector1 == 3) f1 = 2;
        else f1 = fuel1Pos; // native-only gap (value 1 or any other) — no container to render; keep prior pos

        // Sel2: positions INVERTED vs Sel1 — mirrors the pbMain canvas drawing code
        if (IsBaronG58() && !_isMsfs2024 && DateTime.UtcNow < _fuelSel2IgnoreFollowUntil)
        {
            // G58 FUEL SEL2 grace — skip follow logic; keep current fuel2Pos
        }
        else if (_fuelTankSelector2 == 2) f2 = 0;  // label Left Main (raw 2)
        else if (_fuelTankSelector2 == 3) f2 = 1;  // label Right Main (raw 3)
        else if (_fuelTankSelector2 == 0 || _fuelTankSelector2 == 20) f2 = 2;  // label Left Aux — auto = Left Aux for twins; native-only (1/16) keep prior pos
        else f2 = fuel2Pos; // native-only gap (value 1 or any other) — no container to render; keep prior pos
        // For the 2020 twin the second scale runs opposite to the first. Example: raw 2 on both
        // selectors gives f1 = 1 and f2 = 0. During a Baron G58 grace window the matching position
        // stays unchanged.
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }
    else if (IsCaravan() && DateTime.UtcNow < _fuelSel1IgnoreFollowUntil)
    {
        // Caravan SEL1 grace — skip typing-over sync; keep current state
    }
    else
    {
        // For single-engine types one raw value sets both positions. Example: raw 3 gives f1 = 0
        // and f2 = 1, and raw 2 gives f1 = 1 and f2 = 2.
        int f1 = fuel1Pos, f2 = fuel2Pos;
        switch (_fuelTankSelector1)
        {
        case 0:
            // raw 0 maps like AUTO
            f1 = 0; f2 = 2;
            break;
        case 2:  f1 = 1; f2 = 2; break;
        case 3:  f1 = 0; f2 = 1; break;
        case 1:
        case 16:
            // raw 1 = TIP source after Alt+2/3/4 (stale fuelTankSelector still reads 1)
            // raw 16 = TIP (padded) — canvas container is just "TIP"
            f1 = 1; f2 = 1;
            break;
        case 20: // AUTO (240 ÷ 12)
            f1 = 0; f2 = 2;
            break;
        // Unlisted raw values leave both positions unchanged.
        default:
            f1 = fuel1Pos; f2 = fuel2Pos;
            break;
        }
        if (f1 != fuel1Pos) { fuel1Pos = f1; changed = true; }
        if (f2 != fuel2Pos) { fuel2Pos = f2; changed = true; }
    }

    // The target angle is 245 for raw 2, 113 for raw 3 and 0 otherwise. It is computed after every
    // branch, including the Caravan grace branch.
    float targetAngle = _fuelTankSelector1 == 2 ? 245f : _fuelTankSelector1 == 3 ? 113f : 0f;
    // Init 3-way angle silently if not yet set, else smoothly interpolate to SimVar target
    if (_g3kFuelSelAngle < 0f)
    {
        _g3kFuelSelAngle = targetAngle;
        _g3kFuelSelTargetAngle = targetAngle;
    }
    else if (targetAngle != _g3kFuelSelTargetAngle)
    {
        // On a new target, the last-paint time is reset to MinValue and the animation timer
        // starts. The change also forces a repaint request.
        _g3kFuelSelTargetAngle = targetAngle;
        _g3kFuelSelLastPaint = DateTime.MinValue;
        _g3kFuelSelAnimTimer?.Start();
        changed = true;
    }

    // Full repaints are held to one per 200 ms. A change inside that window gets no repaint from
    // this call.
    if (changed && pbMain.IsHandleCreated)
    {
        if ((DateTime.UtcNow - _lastRepaint).TotalMilliseconds > 200)
        {
            _lastRepaint = DateTime.UtcNow;
            pbMain.BeginInvoke((System.Action)(() => pbMain.Invalidate()));
        }
    }
}

/// <summary>
/// Maps left, right and starter flags to five switch positions: off, right only, left only, both,
/// and both with starter. Other combinations, such as the starter with one side, keep the current
/// position, while starter1Active still tracks the starter flag on its own.
/// </summary>
private void UpdateIgnition1State()
{
    bool newStarter1 = _ign1Starter != 0;
    if (newStarter1 != starter1Active) { starter1Active = newStarter1; pbMain.Invalidate(); }

    int newPos = ign1Pos;
    if      (_ign1Left == 0 && _ign1Right == 0 && _ign1Starter == 0) newPos = 0;
    else if (_ign1Left == 0 && _ign1Right == 1 && _ign1Starter == 0) newPos = 1;
    else if (_ign1Left == 1 && _ign1Right == 0 && _ign1Starter == 0) newPos = 2;
    else if (_ign1Left == 1 && _ign1Right == 1 && _ign1Starter == 0) newPos = 3;
    else if (_ign1Left == 1 && _ign1Right == 1 && _ign1Starter == 1) newPos = 4;

    if (newPos != ign1Pos)
    {
        ign1Pos = newPos;
        pbMain.Invalidate();
    }
}

/// <summary>
/// Same mapping as engine 1, using the engine 2 fields and ign2Pos. Each detected change
/// invalidates all of pbMain.
/// </summary>
private void UpdateIgnition2State()
{
    bool newStarter2 = _ign2Starter != 0;
    if (newStarter2 != starter2Active) { starter2Active = newStarter2; pbMain.Invalidate(); }

    int newPos = ign2Pos;
    if      (_ign2Left == 0 && _ign2Right == 0 && _ign2Starter == 0) newPos = 0;
    else if (_ign2Left == 0 && _ign2Right == 1 && _ign2Starter == 0) newPos = 1;
    else if (_ign2Left == 1 && _ign2Right == 0 && _ign2Starter == 0) newPos = 2;
    else if (_ign2Left == 1 && _ign2Right == 1 && _ign2Starter == 0) newPos = 3;
    else if (_ign2Left == 1 && _ign2Right == 1 && _ign2Starter == 1) newPos = 4;

    if (newPos != ign2Pos)
    {
        ign2Pos = newPos;
        pbMain.Invalidate();
    }
}
    }
}
