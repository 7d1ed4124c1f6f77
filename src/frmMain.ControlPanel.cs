/*
 * Runs the floating control panel of the main form: paint handlers that outline its panels and
 * draw X marks, click handlers that act on the simulator or on Windows, and drag handlers used in
 * calibration mode. Most draggable controls share one pattern. MouseDown records where inside the
 * control the cursor grabbed it, but only while calibrationMode is on. MouseMove moves the control
 * while its own dragging flag is set, and MouseUp clears the flag and calls
 * ExportCalibrationPositions(true), ignoring any exception. The volume pair instead moves through
 * a shared anchor point, and the Perform methods each send one SimConnect client event, doing
 * nothing while simconnect is null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// A one-pixel DrawRectangle covers Width+1 by Height+1 pixels, so subtracting 1 from each
        /// size keeps the right and bottom edges inside the client area.
        /// </summary>
        private void OverlayPanel_Paint(object s, PaintEventArgs e)
        {
            using Pen p = new Pen(Color.Orange, 1);
            e.Graphics.DrawRectangle(p, 0, 0, _overlayPanel.Width - 1, _overlayPanel.Height - 1);
        }
        private void btnConfig_Click(object s, EventArgs e)
        {
            // In calibration mode a press on this button starts a drag instead, so the click must
            // not also open the configuration screen.
            if (calibrationMode) return;
            OpenConfigurationScreen();
        }
        /// <summary>
        /// e.Location is in the button's own coordinates, so the stored offset is the grabbed point
        /// measured from the button's top-left corner.
        /// </summary>
        private void btnConfig_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _configBtnDragging   = true;
            _configBtnDragOffset = e.Location;
        }
        private void btnConfig_MouseMove(object s, MouseEventArgs e)
        {
            if (!_configBtnDragging) return;
            // Going through screen coordinates puts the cursor in the overlay's frame, where the
            // button's Location is measured, and subtracting the grab offset keeps the grabbed
            // point under the cursor. Example: an offset of (10, 5) and the cursor at overlay
            // (200, 120) place the button at (190, 115).
            Point screenPos   = _configBtn.PointToScreen(e.Location);
            Point overlayPos  = _overlayPanel.PointToClient(screenPos);
            _configBtn.Location = new Point(overlayPos.X - _configBtnDragOffset.X,
                                            overlayPos.Y - _configBtnDragOffset.Y);
        }
        private void btnConfig_MouseUp(object s, MouseEventArgs e)
        {
            // The flag is cleared first so later MouseMove events stop moving the button, and only
            // then is ExportCalibrationPositions called. Any exception from that call is
            // swallowed, so a failed export leaves the mouse handler running normally.
            _configBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        /// <summary>
        /// Same one-pixel inset as the overlay outline, drawn in white around the connection panel.
        /// </summary>
        private void fsConn_Paint(object s, PaintEventArgs e)
        {
            using Pen p = new Pen(Color.White, 1);
            e.Graphics.DrawRectangle(p, 0, 0, _fsConnPanel.Width - 1, _fsConnPanel.Height - 1);
        }
        private void fsConn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            // This flag and offset are shared with the title label's handlers, so a drag started
            // on either control moves the same panel.
            _fsConnDragging = true;
            _fsConnDragOffset = e.Location;
        }
        private void fsConn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_fsConnDragging) return;
            // The sender is the panel or its title label, and e.Location is in its coordinates.
            Point screenPos  = ((Control)s).PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _fsConnPanel.Location = new Point(overlayPos.X - _fsConnDragOffset.X,
                                              overlayPos.Y - _fsConnDragOffset.Y);
        }
        private void fsConn_MouseUp(object s, MouseEventArgs e)
        {
            _fsConnDragging = false;
            // Releasing the mouse on the panel ends the shared drag; the label's own MouseUp does
            // the same when the release happens over the label.
            try { ExportCalibrationPositions(true); } catch { }
        }
        /// <summary>
        /// The label shares the panel's drag flag, offset and move handler, so grabbing either one
        /// moves _fsConnPanel. The offset is kept in panel coordinates.
        /// </summary>
        private void fsConnLabel_MouseDown(object s, MouseEventArgs e)
        {
            // Example: with the label at (8, 4) inside the panel and the click at (20, 6) in the
            // label, the offset becomes (28, 10), the same point in panel coordinates.
            if (!calibrationMode) return;
            _fsConnDragging   = true;
            _fsConnDragOffset = e.Location + (Size)_aircraftTitleLbl.Location;
        }
        private void fsConnLabel_MouseUp(object s, MouseEventArgs e)
        {
            _fsConnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void appVersionLabel_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            // The version label is the grab point, but the drag moves its parent _appVersionPanel,
            // so the label keeps its place inside the panel.
            _appVersionDragging = true;
            _appVersionDragOffset = e.Location;
        }
        private void appVersionLabel_MouseMove(object s, MouseEventArgs e)
        {
            if (!_appVersionDragging) return;
            // appVersionLabel is a child of _appVersionPanel, so PointToScreen
            // on the label gives the correct client origin for _overlayPanel.
            Point screenPos  = ((Control)s).PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _appVersionPanel.Location = new Point(
                overlayPos.X - _appVersionDragOffset.X,
                overlayPos.Y - _appVersionDragOffset.Y);
        }
        private void appVersionLabel_MouseUp(object s, MouseEventArgs e)
        {
            _appVersionDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        /// <summary>
        /// The G3000 and G1000 buttons pass true and false to the same SetG3000Active, so the two
        /// act as a pair of choices.
        /// </summary>
        private void G3000Btn_Click(object s, EventArgs e) => SetG3000Active(true);
        private void G3000Btn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _g3000BtnDragging   = true;
            _g3000BtnDragOffset = e.Location;
        }
        private void G3000Btn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_g3000BtnDragging) return;
            Point screenPos = _g3000Btn.PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _g3000Btn.Location = new Point(overlayPos.X - _g3000BtnDragOffset.X,
                                      overlayPos.Y - _g3000BtnDragOffset.Y);
        }
        private void G3000Btn_MouseUp(object s, MouseEventArgs e)
        {
            _g3000BtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void G1000Btn_Click(object s, EventArgs e) => SetG3000Active(false);
        private void G1000Btn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _g1000BtnDragging   = true;
            _g1000BtnDragOffset = e.Location;
        }
        private void G1000Btn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_g1000BtnDragging) return;
            Point screenPos   = _g1000Btn.PointToScreen(e.Location);
            Point overlayPos  = _overlayPanel.PointToClient(screenPos);
            _g1000Btn.Location = new Point(overlayPos.X - _g1000BtnDragOffset.X,
                                           overlayPos.Y - _g1000BtnDragOffset.Y);
        }
        private void G1000Btn_MouseUp(object s, MouseEventArgs e)
        {
            _g1000BtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void ThrQuadrantBtn_Click(object s, EventArgs e)
        {
            if (calibrationMode) return;
            // Only the flag flips here; invalidating pbMain makes it repaint, so its paint code
            // can pick up the new value.
            _thrQuadrantVisible = !_thrQuadrantVisible;
            pbMain.Invalidate();
        }
        private void CloseBtn_MouseDown(object s, MouseEventArgs e)
        {
            // The close button only has drag handlers here; the code that closes anything is
            // attached elsewhere.
            if (!calibrationMode) return;
            _closeBtnDragging   = true;
            _closeBtnDragOffset = e.Location;
        }
        private void CloseBtn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_closeBtnDragging) return;
            Point screenPos  = closeButton.PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            closeButton.Location = new Point(overlayPos.X - _closeBtnDragOffset.X,
                                             overlayPos.Y - _closeBtnDragOffset.Y);
        }
        private void CloseBtn_MouseUp(object s, MouseEventArgs e)
        {
            _closeBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void OverlayGearBtn_Paint(object s, PaintEventArgs e)
        {
            using (Pen p = new Pen(Color.White, 3))
            {
                // Insetting both ends by 14 keeps the 3-pixel strokes of the X clear
                // of the button edges.
                int off = 14;
                // The first stroke runs from top-left to bottom-right and the second from
                // top-right to bottom-left, forming an X. On a 90 by 63 button, for example, they
                // run from (14, 14) to (76, 49) and from (76, 14) to (14, 49).
                e.Graphics.DrawLine(p, off, off, _overlayGearBtn.Width  - off, _overlayGearBtn.Height - off);
                e.Graphics.DrawLine(p, _overlayGearBtn.Width  - off, off, off, _overlayGearBtn.Height - off);
            }
        }
        private void GearBtn_Click_ToggleOverlay()
        {
            // In calibration mode the gear button is dragged rather than clicked, so the toggle is
            // skipped.
            if (calibrationMode) return;

            _panelVisible = !_panelVisible;   // toggle

            // Update the button appearance
            _gearBtn.BackColor = _panelVisible ? Color.Red : Color.FromArgb(40, 40, 40);
            // While the panel is open the glyph text is cleared so it cannot overlap the X drawn
            // by GearBtn_Paint_SlashIfEditing, and Invalidate makes that paint run at once with
            // the new colour.
            _gearBtn.Text      = _panelVisible ? "" : "⚙";
            _gearBtn.Invalidate();

            // Show or hide the overlay panel
            if (_panelVisible) _overlayPanel.Show(this);
            else               _overlayPanel.Hide();
        }
        private void GearBtn_Paint_SlashIfEditing(object s, PaintEventArgs e)
        {
            if (!_panelVisible) return;   // only draw the line when editing
            using (Pen p = new Pen(Color.White, 3))
            {
                int off = 14;
                // Same 14-pixel inset and 3-pixel pen as the overlay's X, so both buttons show the
                // same mark.
                e.Graphics.DrawLine(p, off, off, _gearBtn.Width  - off, _gearBtn.Height - off);
                e.Graphics.DrawLine(p, _gearBtn.Width  - off, off, off, _gearBtn.Height - off);
            }
        }
        private void GearBtn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _gearBtnDragging   = true;
            _gearBtnDragOffset = e.Location;
        }
        private void GearBtn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_gearBtnDragging) return;
            Point screenPos = _gearBtn.PointToScreen(e.Location);
            // The gear button's Location is measured against the form itself, so the cursor is
            // converted with this.PointToClient rather than with the overlay panel.
            Point formPos   = this.PointToClient(screenPos);
            _gearBtn.Location = new Point(formPos.X - _gearBtnDragOffset.X,
                                          formPos.Y - _gearBtnDragOffset.Y);
        }
        private void GearBtn_MouseUp(object s, MouseEventArgs e)
        {
            _gearBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void MainOverlayCard_Paint(object s, PaintEventArgs e)
        {
            // Light grey one-pixel border, inset by one like the other outlines so all four edges
            // stay visible.
            using (Pen p = new Pen(Color.FromArgb(217, 223, 229), 1))
            {
                e.Graphics.DrawRectangle(p, 0, 0, _mainOverlayCard.Width - 1, _mainOverlayCard.Height - 1);
            }
        }
        private void MainOverlayTimer_Tick(object s, EventArgs e)
        {
            // Timing out only hides the card; the primary-click callback is not run.
            _mainOverlayCard.Visible = false;
            // No action — time elapsed normally; do NOT set FirstConfigShown
        }
        private void MainOverlayPrimaryBtn_Click(object s, EventArgs e)
        {
            // The card is hidden before the callback runs, and the null-conditional call lets the
            // card be used with no action assigned.
            _mainOverlayCard.Visible = false;
            _mainOverlayOnPrimaryClick?.Invoke();
        }
        /// <summary>
        /// Both volume buttons are placed from _volGrpAnchor alone, so the pair is moved by
        /// changing the anchor and calling this method.
        /// </summary>
        private void RepositionVolButtons()
        {
            _volUpBtn.Location   = new Point(_volGrpAnchor.X, _volGrpAnchor.Y);
            // The down button always sits 70 pixels below the up button, so both follow
            // the single anchor.
            _volDownBtn.Location = new Point(_volGrpAnchor.X, _volGrpAnchor.Y + 70);
        }
        /// <summary>
        /// Looks for a process named FlightSimulator and, only if none exists, one named
        /// FlightSimulator2024. It returns null when neither is running and takes the first match
        /// if several share a name.
        /// </summary>
        internal static System.Diagnostics.Process? FindMSFSProcess()
        {
            return System.Diagnostics.Process.GetProcessesByName("FlightSimulator").FirstOrDefault()
                ?? System.Diagnostics.Process.GetProcessesByName("FlightSimulator2024").FirstOrDefault();
        }
        private void volGroup_MouseDown(object s, MouseEventArgs e)
        {
            // The start point is kept in screen coordinates, so either volume button can be the
            // sender and the group still drags as one.
            if (!calibrationMode) return;
            _volGrpDragging    = true;
            _volGrpDragStartScreen = ((Control)s).PointToScreen(e.Location);
        }
        private void volGroup_MouseMove(object s, MouseEventArgs e)
        {
            if (!_volGrpDragging) return;
            // Each move adds the screen distance since the last event to the anchor, then makes
            // the current point the new start, so the anchor moves step by step. Example: anchor
            // (300, 400), last point (1000, 500) and cursor now at (1012, 495) give an anchor of
            // (312, 395).
            Point screenPos = ((Control)s).PointToScreen(e.Location);
            _volGrpAnchor   = new Point(_volGrpAnchor.X + screenPos.X - _volGrpDragStartScreen.X,
                                        _volGrpAnchor.Y + screenPos.Y - _volGrpDragStartScreen.Y);
            _volGrpDragStartScreen = screenPos;
            // The buttons move only through the anchor, which keeps the fixed 70-pixel spacing
            // between them during the drag.
            RepositionVolButtons();
        }
        private void volGroup_MouseUp(object s, MouseEventArgs e)
        {
            _volGrpDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        /// <summary>
        /// Shared factory for the panel's buttons: 90 by 63 pixels unless other sizes are passed,
        /// dark fill, white text, flat style with a white one-pixel border and a hand cursor.
        /// </summary>
        internal static Button MakeBtn(string text, int w = 90, int h = 63)
        {
            Button b = new Button
            {
                Text      = text,
                Size      = new Size(w, h),
                BackColor = Color.FromArgb(40, 40, 40),
                ForeColor = Color.White,
            };
            b.FlatStyle = FlatStyle.Flat;
            // The 26 font size is given in pixels rather than points, on a face that carries emoji
            // glyphs such as the gear symbol.
            b.Font = new Font("Segoe UI Emoji", 26, FontStyle.Bold, GraphicsUnit.Pixel);
            b.Cursor = Cursors.Hand;
            b.FlatAppearance.BorderSize  = 1;
            b.FlatAppearance.BorderColor = Color.White;

            return b;
        }
        private void volDownBtn_Click(object s, EventArgs e)
        {
            // Like the other action buttons, a click in calibration mode does nothing, because a
            // press there starts a drag.
            if (calibrationMode) return;
            keybd_event(0xAE, 0, 0, UIntPtr.Zero);   // VK_VOLUME_DOWN press
        }
        private void volUpBtn_Click(object s, EventArgs e)
        {
            if (calibrationMode) return;
            keybd_event(0xAF, 0, 0, UIntPtr.Zero);   // VK_VOLUME_UP press
        }
        private void fullscreenBtn_Click(object s, EventArgs e)
        {
            if (calibrationMode) return;
            // Nothing happens when no simulator process is found.
            var proc = FindMSFSProcess();
            if (proc == null) return;

            // The simulator window has to be in the foreground to receive the synthetic
            // keystrokes, and the 80 ms pause gives Windows time to switch focus before they are
            // sent. The pause blocks the UI thread for that time.
            SetForegroundWindow(proc.MainWindowHandle);
            Thread.Sleep(80);

            // Alt+Enter is sent as four events: the keys are pressed outer to inner and released
            // inner to outer, and flag 2 marks a key release.
            keybd_event(0x12, 0, 0, UIntPtr.Zero);   // ALT down
            keybd_event(0x0D, 0, 0, UIntPtr.Zero);   // ENTER down
            keybd_event(0x0D, 0, 2, UIntPtr.Zero);   // ENTER up
            keybd_event(0x12, 0, 2, UIntPtr.Zero);   // ALT up

            // Restore SimConnect3 to the foreground once the simulator has
            // had time to apply the resolution/fullscreen change.
            var restoreTimer = new System.Windows.Forms.Timer { Interval = 500 };
            // The timer stops itself on its first Tick, so it fires once, 500 ms after starting.
            // The method returns at once, so the UI is not held while waiting.
            restoreTimer.Tick += (ts, te) =>
            {
                ((System.Windows.Forms.Timer)ts).Stop();
                SetForegroundWindow(this.Handle);
            };
            restoreTimer.Start();
        }
        private void fullscreenBtn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _fullscreenBtnDragging   = true;
            _fullscreenBtnDragOffset = e.Location;
        }
        private void fullscreenBtn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_fullscreenBtnDragging) return;
            Point screenPos = _fullscreenBtn.PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _fullscreenBtn.Location = new Point(overlayPos.X - _fullscreenBtnDragOffset.X,
                                                overlayPos.Y - _fullscreenBtnDragOffset.Y);
        }
        private void fullscreenBtn_MouseUp(object s, MouseEventArgs e)
        {
            _fullscreenBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void cockpitViewBtn_Click(object s, EventArgs e)
        {
            if (calibrationMode) return;
            // Without a SimConnect connection there is nothing to write to, so the click is
            // ignored.
            if (simconnect == null) return;
            // Writes 3 when the current state is 2, and 2 for any other value, so the button flips
            // between the two views and falls back to 2 from any third state. Example: a state of
            // 5 gives 2.
            int next = (int)_cameraState == 2 ? 3 : 2;
            var data = new CameraStateWrite { value = next };
            // The CameraStateWrite struct is written through the CameraState data definition to
            // the user aircraft with default flags.
            simconnect.SetDataOnSimObject(DEFINITIONS.CameraState,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_DATA_SET_FLAG.DEFAULT, data);
        }
        private void msfsEndBtn_MouseDown(object s, MouseEventArgs e)
        {
            // The end button only has drag handlers here; like the others it can only be moved in
            // calibration mode.
            if (!calibrationMode) return;
            _msfsEndBtnDragging   = true;
            _msfsEndBtnDragOffset = e.Location;
        }
        private void msfsEndBtn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_msfsEndBtnDragging) return;
            Point screenPos  = _msfsEndBtn.PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _msfsEndBtn.Location = new Point(overlayPos.X - _msfsEndBtnDragOffset.X,
                                              overlayPos.Y - _msfsEndBtnDragOffset.Y);
        }
        private void msfsEndBtn_MouseUp(object s, MouseEventArgs e)
        {
            _msfsEndBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void focusBtn_Click(object s, EventArgs e)
        {
            if (calibrationMode) return;
            var proc = FindMSFSProcess();
            if (proc == null) return;
            // Only brings the simulator window to the foreground; unlike the fullscreen button, no
            // keystrokes follow.
            SetForegroundWindow(proc.MainWindowHandle);
        }
        private void focusBtn_MouseDown(object s, MouseEventArgs e)
        {
            if (!calibrationMode) return;
            _focusBtnDragging   = true;
            _focusBtnDragOffset = e.Location;
        }
        private void focusBtn_MouseMove(object s, MouseEventArgs e)
        {
            if (!_focusBtnDragging) return;
            Point screenPos = _focusBtn.PointToScreen(e.Location);
            Point overlayPos = _overlayPanel.PointToClient(screenPos);
            _focusBtn.Location = new Point(overlayPos.X - _focusBtnDragOffset.X,
                                           overlayPos.Y - _focusBtnDragOffset.Y);
        }
        private void focusBtn_MouseUp(object s, MouseEventArgs e)
        {
            _focusBtnDragging = false;
            try { ExportCalibrationPositions(true); } catch { }
        }
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // In demo mode the configuration screen is never opened automatically on first show.
            if (IsDemoMode) return;
            if (AppSettings.Instance.FirstConfigShown) return;
            // The flag is set and saved before the screen opens, so the automatic opening happens
            // at most once, however the configuration screen is closed.
            AppSettings.Instance.FirstConfigShown = true;
            AppSettings.Instance.Save();

            // Fire the configuration screen after the window is fully rendered
            OpenConfigurationScreen();
        }
        /// <summary>
        /// Each Perform method sends one client event with data 0 to object 0, the user aircraft in
        /// SimConnect. The priority flag tells SimConnect to read GROUP0 as a priority rather than
        /// a group ID.
        /// </summary>
        private void PerformNavSwitch()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.NAV_SWITCH, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformComSwitch()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_SWITCH, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// The event named here is AP_MASTER, the same one PerformApMaster sends.
        /// </summary>
        private void PerformApEnable()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_MASTER, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApMaster()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_MASTER, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApHdg()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_HDG, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApNav()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_NAV, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApAppr()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_APR, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApVs()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_VS, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApFlc()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_FLC, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApFd()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_FD, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApAlt()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_ALT, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApVnv()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_VNV, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApBc()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_BC, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// AP_UP and AP_DN are separate events, one per direction, with no amount passed in the
        /// data argument.
        /// </summary>
        private void PerformApUp()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_UP, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApDn()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_DN, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// The event and arguments match PerformApHdg, so the two calls have the same effect on the
        /// simulator.
        /// </summary>
        private void PerformApHdgIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_HDG, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApNavIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_NAV, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApApprIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_APR, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApVsIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_VS, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApFlcIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_FLC, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PerformApFdIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_FD, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Last of the event senders; with no connection the null-conditional skips the call and
        /// the caller is not told.
        /// </summary>
        private void PerformApAltIncrement()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_ALT, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
    }
}
