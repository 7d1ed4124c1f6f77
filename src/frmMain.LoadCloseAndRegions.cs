/*
 * Runs the main form's startup, shutdown, window-region cutting and a few electrical-switch writes
 * to the simulator. On load it takes one of two paths. In demo mode it shows a welcome dialog and
 * then a ten-minute countdown that kills the process. Otherwise it checks three hardware
 * conditions, and if any fails it shows a failure dialog and the same ten-minute limit. After that
 * it builds the UI-thread timers for polling, animation and reconnecting, connects through
 * SimConnect and watches for the monitor process. The region methods punch fixed virtual-screen
 * rectangles out of the window, mapping them through the demo transform in demo mode. The
 * electrical setters write either through SimConnect data definitions or through RPN strings via
 * SendGenericRpn, depending on _isMsfs2024.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using HidSharp;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        #region UI Click and Drag

        // Prevent X close during calibration — only Cancel/Save allowed
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (calibrationMode) return;
            this.Close();
        }
        #endregion

        #region Configuration Window & Alternate Movement Zones
        /// <summary>
        /// Keeps at most one configuration window: while the current one exists and isn't disposed,
        /// it is brought to the front instead of a second one being created. After it closes, a
        /// later call finds it disposed and builds a fresh one.
        /// </summary>
        private void OpenConfigurationScreen()
        {
            if (_configForm != null && !_configForm.IsDisposed)
            {
                _configForm.Activate();
                return;
            }

            _configForm = new ConfigurationForm();
            // Each window gets its own handler, so RefreshNoCompatibleAircraftMessage(true) runs
            // once every time a configuration window closes.
            _configForm.FormClosed += (cs, ce) => RefreshNoCompatibleAircraftMessage(true);
            // Showing with this form as owner keeps the configuration window above the main form
            // and minimizes it along with it.
            _configForm.Show(this);
        }

        // Cuts the G1000 PFD and MFD rectangles out of the form's region
        // (virtual screen coordinates).
        private void ApplyPfdRegion()
        {
            // Fixed virtual-screen rectangles. The first covers x 238 to 1560 and y 47 to 1038;
            // the second has the same size and starts at x 2278.
            Rectangle pfdBounds = new Rectangle(238, 47, 1323, 992);
            Rectangle mfdBounds = new Rectangle(2278, 47, 1323, 992);

            // In demo mode the window is resizable and scaled, so the fixed rectangles must go
            // through the demo transform rather than be cut as they stand.
            if (IsDemoMode)
            {
                ApplyDemoRegionHoles(pfdBounds, mfdBounds);
                return;
            }

            // Start from the whole form, subtract each accessible rect.
            Region r = new Region(new Rectangle(0, 0, this.Width, this.Height));
            // Excluded areas are neither painted nor hit-tested by this form, so whatever lies
            // behind the window shows there and receives clicks. The base rectangle uses the form
            // size at the moment of the call.
            r.Exclude(pfdBounds);
            r.Exclude(mfdBounds);
            this.Region = r;
        }

        // Same pattern as ApplyPfdRegion but for the G3000 instruments:
        // PFD, MFD and the two lower screens.
        private void ApplyG3000Region()
        {
            // Four fixed virtual-screen rectangles. The two lower ones are much smaller, for
            // example 721x439 starting at (1867,1654).
            Rectangle pfdBounds = new Rectangle(200, 458, 1595, 995);
            Rectangle mfdBounds = new Rectangle(2040, 459, 1594, 993);
            Rectangle lowerLeftBounds = new Rectangle(1867, 1654, 721, 439);
            Rectangle lowerRightBounds = new Rectangle(2821, 1653, 724, 442);

            // All four rectangles go to the demo mapping in the same order they are cut below.
            if (IsDemoMode)
            {
                ApplyDemoRegionHoles(pfdBounds, mfdBounds, lowerLeftBounds, lowerRightBounds);
                return;
            }

            Region r = new Region(new Rectangle(0, 0, this.Width, this.Height));
            r.Exclude(pfdBounds);
            r.Exclude(mfdBounds);
            r.Exclude(lowerLeftBounds);
            r.Exclude(lowerRightBounds);
            this.Region = r;
        }

        // DEMO mode variant: maps the virtual-screen holes through the current
        // demo transform and cuts them out of the form's region.
        private void ApplyDemoRegionHoles(params Rectangle[] virtualHoles)
        {
            var (scale, offX, offY) = GetDemoTransform();
            // A zero or negative scale gives no usable mapping, so the region is cleared and the
            // whole window is shown without holes.
            if (scale <= 0f)
            {
                this.Region = null;
                return;
            }

            // Offset of pbMain's client origin from the form's window origin.
            Point pbScreenOrigin = pbMain.PointToScreen(Point.Empty);
            // The difference between pbMain's client origin on screen and the window location is
            // the border and title bar. Form region coordinates include that chrome, so it is
            // added to every mapped hole.
            int chromeDx = pbScreenOrigin.X - this.Location.X;
            int chromeDy = pbScreenOrigin.Y - this.Location.Y;
            // Maps a virtual-screen rect into window coordinates: where the demo transform draws
            // it in pbMain, plus pbMain's offset in the window. The int casts truncate toward
            // zero. For example, with scale 0.5, offX 0, offY 0, chromeDx 8 and chromeDy 31, the
            // PFD rect (238,47,1323,992) becomes (127,54,661,496).
            Func<Rectangle, Rectangle> virtToForm = r => new Rectangle(
                (int)(offX + r.X * scale) + chromeDx,
                (int)(offY + r.Y * scale) + chromeDy,
                (int)(r.Width  * scale),
                (int)(r.Height * scale));

            // Starts from the full window and subtracts every mapped hole, so passing no
            // rectangles leaves a region that covers the whole window.
            Region rg = new Region(new Rectangle(0, 0, this.Width, this.Height));
            foreach (Rectangle vh in virtualHoles)
            {
                rg.Exclude(virtToForm(vh));
            }
            this.Region = rg;

            // Diagnostic log of the region inputs and outputs.
            try
            {
                // Appends one line per call to a relative path, which resolves against the
                // process's current directory. The empty catch swallows any I/O failure.
                File.AppendAllText("jalraTia_crash.txt",
                    $"\r\n[REGION DEBUG] scale={scale} offX={offX} offY={offY} pbScreenOrigin={pbScreenOrigin} " +
                    $"thisLocation={this.Location} chromeDx={chromeDx} chromeDy={chromeDy} " +
                    $"thisSize={this.Width}x{this.Height} " +
                    $"holes=[{string.Join(" | ", virtualHoles.Select(v => $"{{x={v.X} y={v.Y} w={v.Width} h={v.Height}}}"))}]");
            }
            catch { /* never let a logging failure cascade into the UI thread */ }
        }


        // Mono reads a process's name only when asked, and a process that has exited by then has
        // none (Windows reads the names with the list). Such a process is not the monitor.
        private static bool IsSfsMonitor(Process p)
        {
            try { return p.ProcessName.StartsWith("SFSmonitor"); }
            catch (InvalidOperationException) { return false; }
        }

        /// <summary>
        /// Runs in this order: demo welcome and countdown or hardware verification, then timer
        /// creation, SimConnect connection, monitor check, reconnect start and the status timer.
        /// The dialogs shown here are modal, so every later step waits until they are dismissed.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            if (IsDemoMode)
            {
                // DEMO mode: welcome message first, then a 10-minute countdown.
                {
                    // These three fonts are shared by every label that WelcomeLine builds.
                    Font welcomeFont = new Font("Segoe UI", 11);
                    Font welcomeBoldFont = new Font("Segoe UI", 11, FontStyle.Bold);
                    Font welcomeItalicFont = new Font("Segoe UI", 11, FontStyle.Italic);
                    Color welcomeColor = Color.Black;
                    // Builds one horizontal row of labels so bold or italic pieces sit inline with
                    // regular text. Any style other than Bold or Italic falls back to the regular
                    // font, and gapBelow sets the space under the row.
                    Control WelcomeLine(int gapBelow, params (string Text, FontStyle Style)[] segments)
                    {
                        FlowLayoutPanel line = new FlowLayoutPanel
                        {
                            FlowDirection = FlowDirection.LeftToRight,
                            WrapContents = false,
                            AutoSize = true,
                            AutoSizeMode = AutoSizeMode.GrowAndShrink,
                            Margin = new Padding(0, 0, 0, gapBelow)
                        };
                        foreach (var (segText, segStyle) in segments)
                        {
                            Font f = segStyle == FontStyle.Bold ? welcomeBoldFont
                                   : segStyle == FontStyle.Italic ? welcomeItalicFont
                                   : welcomeFont;
                            line.Controls.Add(new Label
                            {
                                Text = segText,
                                Font = f,
                                ForeColor = welcomeColor,
                                AutoSize = true,
                                Margin = new Padding(0)
                            });
                        }
                        return line;
                    }

                    // The using block disposes the dialog once ShowDialog returns. DPI scaling
                    // from a 96 dpi base keeps the layout in proportion on high-DPI screens.
                    using (Form welcomeForm = new Form
                    {
                        AutoScaleDimensions = new SizeF(96f, 96f),
                        AutoScaleMode = AutoScaleMode.Dpi,
                        FormBorderStyle = FormBorderStyle.FixedDialog,
                        MaximizeBox = false,
                        MinimizeBox = false,
                        Text = $"fenleFen App — DEMO",
                        BackColor = Color.White,
                        StartPosition = FormStartPosition.CenterParent,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        Padding = new Padding(30),
                    })
                    {
                        // A top-down, non-wrapping, auto-sized panel, so the auto-sized dialog
                        // grows to fit all its rows.
                        FlowLayoutPanel panel = new FlowLayoutPanel
                        {
                            FlowDirection = FlowDirection.TopDown,
                            WrapContents = false,
                            AutoSize = true,
                            AutoSizeMode = AutoSizeMode.GrowAndShrink,
                            Dock = DockStyle.Fill
                        };

                        panel.Controls.Add(WelcomeLine(16,
                            ("You're running ", FontStyle.Regular),
                            ("fenleFen App", FontStyle.Bold),
                            (" in DEMO mode (no ", FontStyle.Regular),
                            ("fenleFen", FontStyle.Bold),
                            (" panel detected).", FontStyle.Regular)));
                        panel.Controls.Add(WelcomeLine(4,
                            ("You have 10 minutes to explore the app. This demo runs in a resizable window — resize it or move it to any monitor you like.", FontStyle.Regular)));
                        panel.Controls.Add(WelcomeLine(16,
                            ("The full version runs full-screen, fixed to your fenleFen panel.", FontStyle.Italic)));
                        panel.Controls.Add(WelcomeLine(24,
                            ("IMPORTANT: Before testing this demo, please download our SFS Link add-on from our website and install it in your MSFS Community folder. You can find it in the ", FontStyle.Regular),
                            ("fenleFen", FontStyle.Bold),
                            (" Downloads tab.", FontStyle.Regular)));

                        // Setting DialogResult to OK makes a click close the modal dialog with
                        // that result.
                        Button okBtn = new Button
                        {
                            Text = "OK",
                            FlatStyle = FlatStyle.Flat,
                            BackColor = Color.FromArgb(235, 91, 37),
                            ForeColor = Color.White,
                            Font = new Font("Segoe UI", 14, FontStyle.Bold),
                            Size = new Size(160, 48),
                            DialogResult = DialogResult.OK
                        };
                        okBtn.FlatAppearance.BorderSize = 0;
                        panel.Controls.Add(okBtn);

                        welcomeForm.Controls.Add(panel);
                        // AcceptButton lets the Enter key press OK.
                        welcomeForm.AcceptButton = okBtn;
                        // Blocks the rest of Load until the dialog is dismissed, so the countdown
                        // below starts only afterwards.
                        welcomeForm.ShowDialog(this);
                    }

                    // Start 10-minute demo timer
                    _demoStartTime = DateTime.Now;
                    // The countdown measures wall-clock time since _demoStartTime instead of
                    // counting ticks, so a late tick doesn't stretch the limit. For example, 125
                    // seconds left shows as 2:05.
                    int demoTotalSeconds = 600;
                    // These locals are captured by the timer callback. Through BeginInvoke they
                    // are read and written only on the UI thread.
                    bool demoExpiryHandled = false;
                    Form? demoCountdownForm = null;
                    Label? demoCountdownLabel = null;
                    // Fires at once and then every second on a thread-pool thread. secondsLeft is
                    // computed there and carried into the UI-thread action.
                    _demoTimer = new System.Threading.Timer(_ =>
                    {
                        int elapsedSec = (int)(DateTime.Now - _demoStartTime).TotalSeconds;
                        int secondsLeft = demoTotalSeconds - elapsedSec;
                        // BeginInvoke needs a live handle, so disposal is checked first. The catch
                        // below covers the form closing between the check and the call.
                        if (this.IsDisposed || !this.IsHandleCreated) return;
                        try
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                // Once expiry has been handled, actions still queued do nothing.
                                if (demoExpiryHandled) return;

                                // The first tick, and any tick after the user closes the countdown
                                // window, builds and shows a new window and returns without
                                // checking expiry. The expiry test runs on the following tick.
                                if (demoCountdownForm == null || demoCountdownForm.IsDisposed)
                                {
                                    demoCountdownForm = SmartTitledForm.Create();
                                    SmartTitledForm.Style(demoCountdownForm,
                                        "fenleFen App - DEMO version", "");
                                    demoCountdownForm.StartPosition = FormStartPosition.Manual;
                                    demoCountdownForm.Size = new Size(330, 150);
                                    demoCountdownForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                                    demoCountdownForm.MaximizeBox = false;
                                    demoCountdownForm.MinimizeBox = false;
                                    demoCountdownForm.TopMost = true;
                                    demoCountdownForm.ControlBox = true;
                                    // Centers on the primary screen. On a 1920x1080 screen at
                                    // (0,0), the 330x150 window lands at (795,465).
                                    var cr = Screen.PrimaryScreen.Bounds;
                                    demoCountdownForm.Location = new Point(
                                        cr.X + (cr.Width - demoCountdownForm.Width) / 2,
                                        cr.Y + (cr.Height - demoCountdownForm.Height) / 2);

                                    demoCountdownLabel = new Label
                                    {
                                        Text = $"DEMO mode — you have {secondsLeft/60}:{secondsLeft%60:D2} remaining",
                                        Dock = DockStyle.Fill,
                                        TextAlign = ContentAlignment.MiddleCenter,
                                        Font = new Font("Arial", 9)
                                    };
                                    demoCountdownForm.Controls.Add(demoCountdownLabel);
                                    demoCountdownForm.Show();
                                    return;
                                }

                                if (secondsLeft <= 0)
                                {
                                    demoExpiryHandled = true;
                                    // Kill ends the process at once, so FormClosing and its
                                    // cleanup do not run.
                                    Process.GetCurrentProcess().Kill();
                                    return;
                                }

                                // The null-forgiving operator holds because this label is created
                                // together with its window in the branch above.
                                demoCountdownLabel!.Text =
                                    $"DEMO mode — you have {secondsLeft/60}:{secondsLeft%60:D2} remaining";
                            }));
                        }
                        catch { }
                    }, null, 0, 1000);
                }
            }
            else
            {
                // Full mode needs all three: the touch controller, the screen
                // and at least one RotAIR module.
                bool ftdiFound = false;
                // WMI lists Plug and Play devices whose ID matches the pattern, that report
                // ConfigManagerErrorCode 0 and that are present. Any match counts as found.
                using (var ftdiSearcher = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE '%VID_0457%PID_0819%' AND ConfigManagerErrorCode = 0 AND Present = TRUE"))
                    ftdiFound = ftdiSearcher.Get().Count > 0;

                bool rtkFound = false;
                // This query matches its ID pattern and error code but, unlike the first one, has
                // no Present condition.
                using (var rtkSearcher = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE '%RTK2775%' AND ConfigManagerErrorCode = 0"))
                    rtkFound = rtkSearcher.Get().Count > 0;

                // HidSharp is asked for vendor 0x16D0 with each listed product ID in turn. The
                // loop stops at the first hit, so one connected device with any listed ID is
                // enough.
                int[] rotPidsChecked = new[] { 0x128F, 0x13E5, 0x1290, 0x13E4, 0x13E3 };
                bool rotFound = false;
                foreach (int pid in rotPidsChecked)
                {
                    if (DeviceList.Local.GetHidDevices(vendorID: 0x16D0, productID: pid).Any()) { rotFound = true; break; }
                }

                // If any one of the three checks fails, the failure dialog and ten-minute trial
                // follow. With all three found, this branch is skipped and no time limit is set
                // here.
                if (!ftdiFound || !rtkFound || !rotFound)
                {
                    // Look for the 3840x2160 panel screen, preferring a non-primary one.
                    Screen? target = FindPanelScreen();
                    // Created outside the try so that the finally disposes it whatever happens
                    // while it is built or shown.
                    Form verifyFailedForm = new Form
                    {
                        AutoScaleDimensions = new SizeF(96f, 96f),
                        AutoScaleMode = AutoScaleMode.Dpi,
                        FormBorderStyle = FormBorderStyle.Sizable,
                        MaximizeBox = false,
                        MinimizeBox = false,
                        ControlBox = false,
                        Text = "fenleFen",
                        BackColor = Color.White,
                        StartPosition = FormStartPosition.Manual,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        Padding = new Padding(30),
                    };
                    try
                    {
                        Font bodyFont;
                        Font bodyBoldFont;
                        Color bodyColor;

                        // Builds one row of three labels with only the middle one bold. The fonts
                        // and color are read when the function is called, not when it is declared.
                        Control InlineBoldLine(string before, string bold, string after, int gapBelow)
                        {
                            FlowLayoutPanel line = new FlowLayoutPanel
                            {
                                FlowDirection = FlowDirection.LeftToRight,
                                WrapContents = false,
                                AutoSize = true,
                                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                                Margin = new Padding(0, 0, 0, gapBelow)
                            };
                            foreach (var (segText, isBold) in new[] { (before, false), (bold, true), (after, false) })
                            {
                                line.Controls.Add(new Label
                                {
                                    Text = segText,
                                    Font = isBold ? bodyBoldFont : bodyFont,
                                    ForeColor = bodyColor,
                                    AutoSize = true,
                                    Margin = new Padding(0)
                                });
                            }
                            return line;
                        }

                        // Builds a single label. Its top margin sets the gap above it, and indent
                        // sets its left margin.
                        Control BulletLine(string text, int indent, int gapBelowPrev)
                        {
                            return new Label
                            {
                                Text = text,
                                Font = bodyFont,
                                ForeColor = bodyColor,
                                AutoSize = true,
                                Margin = new Padding(indent, gapBelowPrev, 0, 0)
                            };
                        }

                        FlowLayoutPanel panel = new FlowLayoutPanel
                        {
                            FlowDirection = FlowDirection.TopDown,
                            WrapContents = false,
                            AutoSize = true,
                            AutoSizeMode = AutoSizeMode.GrowAndShrink,
                            Dock = DockStyle.Fill
                        };
                        panel.Controls.Add(new Label
                            {
                                Text = "fenleFen App - verification failed",
                                AutoSize = true,
                                Font = new Font("Segoe UI", 24, FontStyle.Bold),
                                ForeColor = Color.FromArgb(22, 32, 42),
                                Margin = new Padding(0, 0, 0, 20)
                            });
                        // The body fonts and color are assigned here, before the first
                        // InlineBoldLine or BulletLine call. Because those local functions capture
                        // them, C# requires the variables to be definitely assigned at each call
                        // site.
                        bodyFont = new Font("Segoe UI", 14);
                        bodyBoldFont = new Font("Segoe UI", 14, FontStyle.Bold);
                        bodyColor = Color.FromArgb(60, 60, 60);
                        panel.Controls.Add(InlineBoldLine("If you own a ", "fenleFen", " panel, please ensure that:", 14));
                        panel.Controls.Add(BulletLine("1.  The fenleFen screen is powered ON.", indent: 0, gapBelowPrev: 2));
                        panel.Controls.Add(BulletLine("2.  The fenleFen USB \"touch\" cable is connected to the computer.", indent: 0, gapBelowPrev: 2));
                        panel.Controls.Add(BulletLine("3.  The RotAIR module USB cables are connected to the computer.", indent: 0, gapBelowPrev: 20));
                        panel.Controls.Add(BulletLine("Then restart the application.", indent: 0, gapBelowPrev: 20));
                        panel.Controls.Add(BulletLine("(Until these 3 points are resolved, the application will remain functional for 10 minutes only.)", indent: 0, gapBelowPrev: 30));

                        Button okBtn = new Button
                        {
                            Text = "OK",
                            FlatStyle = FlatStyle.Flat,
                            BackColor = Color.FromArgb(235, 91, 37),
                            ForeColor = Color.White,
                            Font = new Font("Segoe UI", 14, FontStyle.Bold),
                            Size = new Size(160, 48),
                            DialogResult = DialogResult.OK
                        };
                        okBtn.FlatAppearance.BorderSize = 0;
                        panel.Controls.Add(okBtn);

                        verifyFailedForm.Controls.Add(panel);
                        verifyFailedForm.AcceptButton = okBtn;
                        // Centering waits for Shown because the auto-sized form has its final
                        // width and height only after layout.
                        verifyFailedForm.Shown += (s, ev) =>
                        {
                            Rectangle sb = Screen.PrimaryScreen.Bounds;
                            verifyFailedForm.Location = new Point(
                                sb.X + (sb.Width  - verifyFailedForm.Width)  / 2,
                                sb.Y + (sb.Height - verifyFailedForm.Height) / 2);
                        };
                        // Modal, with no owner and no control box, so Load continues only after OK
                        // is pressed.
                        verifyFailedForm.ShowDialog();
                    }
                    finally { verifyFailedForm?.Dispose(); }
                    // Non-modal and topmost, so it stays visible while the main form keeps
                    // loading. With no control box it can't be closed from its title bar.
                    Form countdownForm = new Form()
                    {
                        Text = "fenleFen - Trial Mode",
                        Size = new Size(280, 110),
                        FormBorderStyle = FormBorderStyle.FixedDialog,
                        StartPosition = FormStartPosition.Manual,
                        TopMost = true,
                        ControlBox = false
                    };
                    Rectangle cr = Screen.PrimaryScreen.Bounds;
                    countdownForm.Location = new Point(
                        cr.X + (cr.Width  - countdownForm.Width)  / 2,
                        cr.Y + (cr.Height - countdownForm.Height) / 2);
                    Label label = new Label()
                    {
                        Text = "No fenleFen detected.\nClosing in 10:00...",
                        Dock = DockStyle.Fill,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font("Arial", 9)
                    };
                    countdownForm.Controls.Add(label);
                    countdownForm.Show();

                    // The same wall-clock countdown as demo mode, with its own start time and
                    // expiry flag.
                    DateTime startTime = DateTime.Now;
                    int totalSeconds = 600;
                    bool expiryHandled = false;

                    trialBgTimer = new System.Threading.Timer(_ =>
                    {
                        int elapsedSec   = (int)(DateTime.Now - startTime).TotalSeconds;
                        int secondsLeft  = totalSeconds - elapsedSec;

                        // Only the countdown window's disposal is checked. BeginInvoke on it runs
                        // the action on the UI thread that owns it.
                        if (countdownForm.IsDisposed) return;
                        try
                        {
                            countdownForm.BeginInvoke(new Action(() =>
                            {
                                if (expiryHandled)
                                    return;

                                // At zero or below the process is killed at once. For example,
                                // after 600.2 seconds the elapsed time truncates to 600, so
                                // secondsLeft is 0.
                                if (secondsLeft <= 0)
                                {
                                    expiryHandled = true;
                                    Process.GetCurrentProcess().Kill();
                                    return;
                                }

                                // With 200 ms ticks the text is set about five times a second but
                                // changes only each whole second, for example 0:59 at 59 seconds
                                // left.
                                label.Text = $"No fenleFen detected.\nClosing in {secondsLeft/60}:{secondsLeft%60:D2}...";
                            }));
                        }
                        catch { /* Form was closed between the IsDisposed check and the marshal — nothing to do */ }
                    }, null, 0, 200);   // start immediately, then every 0.2 sec so the first tick shows 10:00
                }
            }

            // Repaints pbMain now that the mode is settled.
            pbMain.Invalidate();

            // SimConnect reconnect timer — fires every 5 seconds only when sim is disconnected
            simReconnectTimer = new System.Windows.Forms.Timer { Interval = 5000 };
            // The timer isn't started here. Each tick retries only while simReconnectPending is
            // set, so clearing the flag ends the retries without stopping the timer.
            simReconnectTimer.Tick += (s, ev) => { if (simReconnectPending) TryReconnectSim(); };

            // Low-frequency SimVar timer — reads every 1000ms
            _dataPollTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            // Created and wired here but not started in this method.
            _dataPollTimer.Tick += (s, ev) => PollLowFrequencySimData();

            // DEMO-mode periodic redraw while no sim is connected.
            _demoDisconnectedRefreshTimer = new System.Windows.Forms.Timer { Interval = 50 };
            // Redraws about 20 times a second, but only in demo mode while simconnect is null. In
            // any other state the tick does nothing and the timer keeps running.
            _demoDisconnectedRefreshTimer.Tick += (s, ev) =>
            {
                if (IsDemoMode && simconnect == null)
                    pbMain.Invalidate();
            };
            _demoDisconnectedRefreshTimer.Start();

            _flapsActiveReadTimer = new System.Windows.Forms.Timer { Interval = 50 };
            _flapsActiveReadTimer.Tick += (s, ev) =>
            {
                // Stops itself once UtcNow reaches _flapsActiveReadUntilUtc. Setting that deadline
                // and starting the timer therefore gives a bounded burst of
                // SyncFlapsHandleIndexOnce calls every 50 ms.
                if (DateTime.UtcNow >= _flapsActiveReadUntilUtc)
                {
                    _flapsActiveReadTimer.Stop();
                    return;
                }
                SyncFlapsHandleIndexOnce();
            };

            _elevatorTrimActiveReadTimer = new System.Windows.Forms.Timer { Interval = 50 };
            // Unlike the flaps timer, this tick checks no deadline. It calls SyncElevatorTrimOnce
            // every 50 ms for as long as the timer runs.
            _elevatorTrimActiveReadTimer.Tick += (s, ev) =>
            {
                SyncElevatorTrimOnce();
            };

            _rudderTrimActiveReadTimer = new System.Windows.Forms.Timer { Interval = 50 };
            // Same as the elevator trim tick: no deadline check, so it calls SyncRudderTrimOnce
            // every 50 ms while running.
            _rudderTrimActiveReadTimer.Tick += (s, ev) =>
            {
                SyncRudderTrimOnce();
            };

            _flapsAnimTimerG1000 = new System.Windows.Forms.Timer { Interval = 33 };
            // Ticks about 30 times a second and stops as soon as flapsAnimDurationSec is no longer
            // positive.
            _flapsAnimTimerG1000.Tick += (s, ev) =>
            {
                // Stop condition: when no transition is still animating, kill the timer.
                if (flapsAnimDurationSec <= 0f) { _flapsAnimTimerG1000.Stop(); return; }
                // Invalidate just the flaps indicator band instead of the whole canvas.
                Rectangle inv = new Rectangle(flapsIndX - 20, 1594 + flapsIndYOffset - 20, 60, 290);
                // The band is in virtual coordinates: 60 wide and 290 tall, starting at flapsIndX
                // minus 20 and y 1574 plus flapsIndYOffset. ToRealInvalidateRect maps it to pbMain
                // coordinates, so only that area is repainted.
                pbMain.Invalidate(ToRealInvalidateRect(inv));
            };
            _flapsAnimTimerG3000 = new System.Windows.Forms.Timer { Interval = 33 };
            _flapsAnimTimerG3000.Tick += (s, ev) =>
            {
                // Mirrors the timer above using its own fields. The band is 57 by 250 and starts
                // at _g3kFlapsIndX minus 20 and y 430 plus _g3kFlapsIndYOffset.
                if (_g3kFlapsAnimDurationSec <= 0f) { _flapsAnimTimerG3000.Stop(); return; }
                // Same narrow-band invalidation as the G1000 tick above, for
                // the G3000 flaps indicator.
                Rectangle inv = new Rectangle(_g3kFlapsIndX - 20, 450 + _g3kFlapsIndYOffset - 20, 57, 250);
                pbMain.Invalidate(ToRealInvalidateRect(inv));
            };

            // G3000 fuel-tank-selector animation: invalidates the selector
            // sprite until it reaches its target angle.
            _g3kFuelSelAnimTimer = new System.Windows.Forms.Timer { Interval = 33 };
            _g3kFuelSelAnimTimer.Tick += (s, ev) =>
            {
                // The angles are compared exactly, so the timer runs until _g3kFuelSelAngle equals
                // the target exactly.
                if (_g3kFuelSelAngle == _g3kFuelSelTargetAngle)
                {
                    _g3kFuelSelAnimTimer.Stop();
                    return;
                }

                // The sprite is looked up by name on every tick. If it is missing or has no image,
                // the timer stops.
                var tpl = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_FSEL_SW");
                if (tpl?.Img == null) { _g3kFuelSelAnimTimer.Stop(); return; }

                // Padding by half the larger image side leaves room for the sprite as it turns. A
                // 40x60 image gets pad 30, giving a 100x120 rectangle that starts 30 left of and
                // 30 above BasePos.
                int pad = Math.Max(tpl.Img.Width, tpl.Img.Height) / 2;
                Rectangle inv = new Rectangle(
                    tpl.BasePos.X - pad, tpl.BasePos.Y - pad,
                    tpl.Img.Width + pad * 2, tpl.Img.Height + pad * 2);
                pbMain.Invalidate(ToRealInvalidateRect(inv));
            };

            _fuelTankSelectorActiveReadTimer = new System.Windows.Forms.Timer { Interval = 50 };
            _fuelTankSelectorActiveReadTimer.Tick += (s, ev) =>
            {
                // The same deadline pattern as the flaps read: it polls every 50 ms until
                // _fuelTankSelectorActiveReadUntilUtc, then stops itself.
                if (DateTime.UtcNow >= _fuelTankSelectorActiveReadUntilUtc)
                {
                    _fuelTankSelectorActiveReadTimer.Stop();
                    return;
                }

                PollFuelTankSelectors();
            };

            // Throttle lever active-read tick; auto-stops at the deadline.
            _thrLeverActiveReadTimer = new System.Windows.Forms.Timer { Interval = 50 };
            _thrLeverActiveReadTimer.Tick += (s, ev) =>
            {
                // Stops once _thrLeverActiveReadUntilUtc has passed; before that,
                // SyncThrLeverPosOnce runs every 50 ms.
                if (DateTime.UtcNow >= _thrLeverActiveReadUntilUtc)
                {
                    _thrLeverActiveReadTimer.Stop();
                    return;
                }
                SyncThrLeverPosOnce();
            };

            // Connect to SimConnect
            ConnectToSimConnect();

            // SFS Monitor check (skipped in DEMO mode — no sim, no add-on)
            if (!IsDemoMode)
            {
                // Enumerates every process. IsSfsMonitor turns a process that exits mid-check into
                // "not running" instead of an exception.
                sfsMonitorRunning = Process.GetProcesses()
                    .Any(IsSfsMonitor);

                // Auto-launch if not running and a valid path is configured
                if (!sfsMonitorRunning
                    && AppSettings.Instance.SfsMonitorAutoLaunch
                    && !string.IsNullOrWhiteSpace(AppSettings.Instance.SfsMonitorPath)
                    && File.Exists(AppSettings.Instance.SfsMonitorPath))
                {
                    // A launch failure is swallowed, and the flag stays false, so the warning
                    // below still shows.
                    try
                    {
                        Process? started = Process.Start(new ProcessStartInfo
                        {
                            FileName = AppSettings.Instance.SfsMonitorPath,
                            UseShellExecute = true
                        });
                        // sfsMonitorRunning is not set after a launch, so the warning appears
                        // until the periodic check finds the new process.
                        if (started != null) ProcessWindowMover.MoveToPrimaryScreenWhenReady(started);
                    }
                    catch { /* fall through to warning */ }
                }

                if (!sfsMonitorRunning)
                    ShowSfsWarning();

                // Keep checking every 3 s — auto-hide again if user launches SFS Monitor manually
                _sfsCheckTimer = new System.Threading.Timer(_ =>
                {
                    // Runs on a thread-pool thread after 3 seconds and then every 3 seconds.
                    // Processes are enumerated off the UI thread, and only the result is
                    // marshalled with Invoke, which waits for the UI thread to run it.
                    if (IsDisposed || !IsHandleCreated) return;
                    bool running = Process.GetProcesses().Any(IsSfsMonitor);
                    try
                    {
                        Invoke(new Action(() =>
                        {
                            sfsMonitorRunning = running;
                            // The warning follows the latest result on each tick, so a monitor
                            // that stops later brings it back.
                            if (running) HideSfsWarning();
                            else         ShowSfsWarning();
                        }));
                    }
                    catch (Exception ex) when (ex is ObjectDisposedException || ex is InvalidOperationException) { /* form closed — nothing to do */ }
                }, null, 3000, 3000);
            }

            // If SimConnect isn't available at startup, keep the form ready and retry.
            if (simconnect == null)
            {
                // Without a connection at startup, the status shows "waiting" in orange and the
                // reconnect timer begins retrying every 5 seconds.
                simStatusTextBox.Text = "waiting";
                simStatusTextBox.ForeColor = Color.Orange;
                simReconnectPending = true;
                simReconnectTimer.Start();
            }

            Text = "fenleFen";
            // The closing handler is attached only here, so its cleanup runs only for a form whose
            // Load has reached this point.
            FormClosing += frmMain_FormClosing;

            // RotAIR status — re-reads every second so indicator reflects plug/unplug without restart
            var rotStatusTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            // Windows Forms timer ticks run on the UI thread, so UpdateRotAIRStatus can update
            // controls directly.
            rotStatusTimer.Tick += (s, ev) => UpdateRotAIRStatus();
            rotStatusTimer.Start();
        }

        private void frmMain_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // Disposing the timer stops further monitor checks. A callback already in flight still
            // exits through its disposed-form guards.
            _sfsCheckTimer?.Dispose();
            stopHidThread1 = true;
            stopHidThread2 = true;
            stopHidThread3 = true;
            stopHidThread4 = true;
            stopHidThread5 = true;

            try
            {
                // Monitor processes are asked to close through their main window rather than
                // killed. The outer catch covers a failure while enumerating processes.
                Process[] processes = Process.GetProcesses().Where(IsSfsMonitor).ToArray();
                foreach (Process p in processes)
                {
                    // CloseMainWindow only posts a close request and returns. A failure for one
                    // process is ignored, so the rest are still asked.
                    try { p.CloseMainWindow(); } catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Does nothing while disconnected. With _isMsfs2024 set, the value is rounded and sent as
        /// an RPN event: 0.6 becomes "1 (&gt;B:ELECTRICAL_SOURCE_SWITCH_Set)" before the sequence
        /// suffix, and Math.Round sends 0.5 as 0. Otherwise the raw double is written through
        /// ElecSrcWrite on the user aircraft.
        /// </summary>
        private void SetElecSourceSwitch(double value)
        {
            if (simconnect == null)
                return;
            if (_isMsfs2024)
            {
                SendGenericRpn((int)Math.Round(value) + " (>B:ELECTRICAL_SOURCE_SWITCH_Set)");
                return;
            }
            simconnect.SetDataOnSimObject(
                DEFINITIONS.ElecSrcWrite,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                new ElecSrcStruct { value = value });
        }

        private void ToggleElecCrashbar()
        {
            if (simconnect == null)
                return;
            // Works from the cached _elecCrashbar: below 0.5 counts as off and sends 1, anything
            // else sends 0.
            double value = _elecCrashbar < 0.5 ? 1.0 : 0.0;
            if (_isMsfs2024)
            {
                SendGenericRpn((value >= 0.5 ? 1 : 0) + " (>B:ELECTRICAL_CRASHBAR_Set)");
            }
            else
            {
                simconnect.SetDataOnSimObject(
                    DEFINITIONS.ElecCrashbarWrite,
                    SimConnect.SIMCONNECT_OBJECT_ID_USER,
                    SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                    new ElecCrashbarStruct { value = value });
            }
            // Runs after the crashbar write on either path, so the off command goes out before the
            // source and generator commands.
            if (value < 0.5)
            {
                // Closing the crashbar cuts power, so force the source and
                // generator switches off via the same setters used by the manual UI clicks.
                SetElecSourceSwitch(0);
                SetElecGeneratorSwitch(0);
            }
        }

        /// <summary>
        /// Looks only at cached values and writes nothing unless the crashbar reads off while the
        /// source or generator reads on. Repeated calls in a consistent state therefore make no
        /// SimConnect writes.
        /// </summary>
        private void EnforceElecCrashbarConsistency()
        {
            if (_elecCrashbar < 0.5)
            {
                if (_elecSourceSwitch > 0.5 || _elecGeneratorSwitch > 0.5)
                {
                    SetElecSourceSwitch(0);
                    SetElecGeneratorSwitch(0);
                }
            }
        }

        /// <summary>
        /// Unlike the source and crashbar setters, it has no _isMsfs2024 branch and always writes
        /// through ElecStarterWrite while connected.
        /// </summary>
        private void SetElecStarter(double value)
        {
            if (simconnect == null)
                return;
            simconnect.SetDataOnSimObject(
                DEFINITIONS.ElecStarterWrite,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                new ElecStarterStruct { value = value });
        }

        // Sends an RPN event string through the ClientData channel. A sequence
        // number is appended so repeated events always differ.
        private void SendGenericRpn(string rpn)
        {
            if (simconnect == null) return;
            // The counter is post-incremented and the suffix cycles through 0 to 999. A counter of
            // 1002 gives suffix 2, for example "1 (>B:ELECTRICAL_CRASHBAR_Set) 2".
            string unique = rpn + " " + (_genericRpnSeq++ % 1000).ToString();
            if (unique.Length > 1023) return;   // drop, never truncate (would corrupt RPN)
            // Writes the whole string at offset 0 of the GenericRpnData client area, using the
            // GenericRpnClientDataDef layout.
            simconnect.SetClientData(
                CLIENT_DATA_ID.GenericRpnData,
                DEFINITIONS.GenericRpnClientDataDef,
                SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT,
                0u,
                new GenericRpnStruct { rpn = unique });
        }

        #endregion
    }
}
