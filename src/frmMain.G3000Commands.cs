/*
 * Sends cockpit control commands to the simulator over SimConnect and keeps the drawn G3000/G1000
 * panel overlay in step with them. Most senders return at once when simconnect is null, then
 * either send an RPN string through SendGenericRpn when _isMsfs2024 is set (for several methods
 * only when the aircraft is a TBM930), or write a data definition or transmit a client event. Many
 * senders read cached sim state (propDeiceActive, antiIceEng1Active, _apDisengaged and others) to
 * choose between toggle or enable/disable events, so those caches must be current. The throttle
 * handle position comes from _lastThrLeverPos and is drawn by moving an overlay image and
 * invalidating pbMain. SetG3000Active switches panel modes, resets throttle tracking, and
 * schedules a delayed handle sync and a countdown reminder window on the UI thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Management;
using Microsoft.Win32;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        private void SetElecIgnition(double value)
        {
            if (simconnect == null) return;
            // Writes the raw value through ElecIgnitionWrite with no range check; SetIgnitionPos
            // uses the same definition with an offset.
            simconnect.SetDataOnSimObject(DEFINITIONS.ElecIgnitionWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new ElecIgnitionStruct
            {
                value = value
            });
        }

        private void SetIgnitionPos(int pos)
        {
            if (simconnect == null)
                return;

            // On MSFS 2024 the position goes to the input event as is, without the +1 offset used
            // below.
            if (_isMsfs2024)
            {
                SendGenericRpn($"{pos} (>B:ENGINE_IGNITION_1_Set)");
                return;
            }

            // The written value is one above the switch position, so pos 0 writes 1 and pos 2
            // writes 3.
            double value = pos + 1;
            simconnect.SetDataOnSimObject(DEFINITIONS.ElecIgnitionWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new ElecIgnitionStruct
            {
                value = value,
            });
        }

        private void SetAPTrimPos(int pos)
        {
            if (simconnect == null)
                return;

            if (_isMsfs2024)
            {
                // The MSFS 2024 path returns early, so _apTrim is not updated and none of the
                // autopilot or trim events below are sent.
                SendGenericRpn($"{pos} (>B:TBM930_HANDLING_AP_Trim_Set)");
                return;
            }

            _apTrim = pos;
            simconnect.SetDataOnSimObject(DEFINITIONS.APTrimWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new APTrimStruct { value = pos });

            // Position 0 re-engages the autopilot, 1 disengages it and sets both trim-disabled
            // flags to 0, and any other value disengages it and sets both flags to 1. Every event
            // is sent only when the cached flag differs, because AUTOPILOT_DISENGAGE_TOGGLE flips
            // state and would otherwise move it the wrong way.
            if (pos == 0)
            {
                // A nonzero _apDisengaged means the autopilot is disengaged, so the toggle here
                // re-engages it.
                if (_apDisengaged != 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUTOPILOT_DISENGAGE_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else if (pos == 1)
            {
                if (_apDisengaged == 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUTOPILOT_DISENGAGE_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (_rudderTrimDisabled != 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.RUDDER_TRIM_DISABLED_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (_aileronTrimDisabled != 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AILERON_TRIM_DISABLED_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else
            {
                if (_apDisengaged == 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUTOPILOT_DISENGAGE_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (_rudderTrimDisabled == 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.RUDDER_TRIM_DISABLED_SET, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (_aileronTrimDisabled == 0)
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AILERON_TRIM_DISABLED_SET, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }

        private void SetFuelSelection(double value)
        {
            if (simconnect == null) return;
            simconnect.SetDataOnSimObject(DEFINITIONS.FuelSelectionWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new FuelSelectionStruct
            {
                value = value,
            });
        }

        private void MoveThrHandle(int targetY)
        {
            var handle = g3000OverlayImages
                .FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
            // Without an overlay named G3K_THR_HANDLE nothing moves.
            if (handle == null) return;

            // Only Y comes from the caller; X is 3694 when _thrHandleLeftRail is set, else 3734,
            // the same column SetG3000Active resets the handle to.
            int targetX = _thrHandleLeftRail ? 3694 : 3734;
            handle.BasePos = new Point(targetX, targetY);
            pbMain.Invalidate();
        }

        private void SyncThrHandleFromMsfs()
        {
            // Skipped while the user drags the handle, so sim readings don't fight the drag.
            if (!_thrQuadrantVisible || _thrHandleDragging || simconnect == null) return;
            // NaN means no lever reading has arrived since SetG3000Active reset it.
            if (double.IsNaN(_lastThrLeverPos)) return;
            // Following stays off until the 400 ms window set by SetG3000Active has passed.
            if (DateTime.UtcNow < _thrIgnoreFollowUntil) return;

            // The first sync after a reset moves the handle to the left rail and computes its
            // centre once; later syncs reuse _thrHandleLeftRailCenterY.
            if (!_thrHandleLeftRail)
            {
                var taxiRail = g3000OverlayImages
                    .FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
                var handle = g3000OverlayImages
                    .FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (taxiRail == null || handle == null) return;

                // Keep the handle vertically centered on the taxi rail.
                _thrHandleLeftRailCenterY = taxiRail.BasePos.Y + taxiRail.Bounds.Height / 2 - handle.Bounds.Height / 2;
                _thrHandleLeftRail = true;
                _taxiPropActive = true;
            }

            // Forward values up to 16383 move the handle up to 375 px up, negative values down to
            // -2048 move it up to 250 px down. Example: 8192 gives 8192*375/16383 = 187, so
            // targetY = centre - 187; -1024 gives -1024*250/2048 = -125, so targetY = centre +
            // 125.
            int power = (int)_lastThrLeverPos;
            int railCenterY = _thrHandleLeftRailCenterY;
            int targetY = power >= 0
                ? railCenterY - (int)((long)power * 375 / 16383)
                : railCenterY - (int)((long)power * 250 / 2048);
            // Clamps to [centre - 375, centre + 250] for lever values outside those ranges.
            targetY = Math.Max(railCenterY - 375, Math.Min(railCenterY + 250, targetY));
            MoveThrHandle(targetY);
        }

        private void TogglePulseLight()
        {
            if (simconnect == null) return;
            if (_isMsfs2024)
            {
                // On MSFS 2024 the local flag, not a sim reading, decides the value sent; it is
                // flipped first, then sent as an explicit 0 or 1.
                _tbmPulseLight2024On = !_tbmPulseLight2024On;
                uint value = _tbmPulseLight2024On ? 1u : 0u;
                SendGenericRpn($"{value} (>B:TBM930_LIGHTING_PULSE_LIGHT_SWITCH_Set)");
                return;
            }
            // Other versions send a bare toggle event with no state.
            simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_PULSELIGHT_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void ToggleWingLights()
        {
            if (simconnect == null) return;
            // A cached level below 0.5 counts as off, so 1 is sent; otherwise 0.
            uint value = _lightingWing1 < 0.5 ? 1u : 0u;
            simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.WING_LIGHTS_SET, value, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void SendPropDeiceOn()
        {
            if (simconnect == null) return;
            if (_isMsfs2024 && IsTBM930())
            {
                SendGenericRpn("1 (>B:DEICE_PROPELLER_1_Set)");
                return;
            }

            // PROPDEICE_TOGGLE flips state, so it is sent only when the cache says off; the data
            // write below then sets 1 either way.
            if (!propDeiceActive)
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROPDEICE_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            simconnect.SetDataOnSimObject(DEFINITIONS.PropDeiceWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new PropDeiceWriteStruct { value = 1 });
        }

        private void SendPropDeiceOff()
        {
            if (simconnect == null) return;
            if (_isMsfs2024 && IsTBM930())
            {
                SendGenericRpn("0 (>B:DEICE_PROPELLER_1_Set)");
                return;
            }

            // Mirror of SendPropDeiceOn: toggle only when the cache says on, then write 0.
            if (propDeiceActive)
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROPDEICE_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            simconnect.SetDataOnSimObject(DEFINITIONS.PropDeiceWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new PropDeiceWriteStruct { value = 0 });
        }

        private void SendInertSepOn()
        {
            if (simconnect == null) return;
            if (_isMsfs2024 && IsTBM930())
            {
                SendGenericRpn("1 (>B:TBM930_DEICE_INERT_SEP_SWITCH_Set)");
                return;
            }

            // The inert separator toggle is gated on antiIceEng1Active, and no data write follows,
            // unlike prop de-ice.
            if (!antiIceEng1Active)
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.INERT_SEP_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }

        private void SendInertSepOff()
        {
            if (simconnect == null) return;
            if (_isMsfs2024 && IsTBM930())
            {
                SendGenericRpn("0 (>B:TBM930_DEICE_INERT_SEP_SWITCH_Set)");
                return;
            }

            if (antiIceEng1Active)
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.INERT_SEP_TOGGLE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }

        private void SendLtsTest()
        {
            if (simconnect == null) return;
            // Writes 1, flags the test for drawing, and one second later writes 0 and clears the
            // flag.
            simconnect.SetDataOnSimObject(DEFINITIONS.LtsTestWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new LtsTestWriteStruct { value = 1 });
            _ltsTestActive = true;
            pbMain.Invalidate();
            // ContinueWith runs off the UI thread, so Invoke brings the reset back to it before
            // touching the form.
            Task.Delay(1000).ContinueWith(_ => Invoke(new Action(() =>
            {
                // The connection is checked again because it may have been closed during the
                // delay.
                if (simconnect != null)
                    simconnect.SetDataOnSimObject(DEFINITIONS.LtsTestWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new LtsTestWriteStruct { value = 0 });
                _ltsTestActive = false;
                pbMain.Invalidate();
            })));
        }

        private void TogglePitotHeatL()
        {
            if (simconnect == null) return;
            // Chooses disable or enable from cached pitotHeatLActive, so each call inverts the
            // left heat.
            simconnect.TransmitClientEvent(0, pitotHeatLActive ? SIMCONNECT_EVENTS.PITOTHEAT_L_DISABLED_SET : SIMCONNECT_EVENTS.PITOTHEAT_L_ENABLED_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void TogglePitotHeatR()
        {
            if (simconnect == null) return;
            // Same inversion for the right pitot heat, driven by pitotHeatRActive.
            simconnect.TransmitClientEvent(0, pitotHeatRActive ? SIMCONNECT_EVENTS.PITOTHEAT_R_DISABLED_SET : SIMCONNECT_EVENTS.PITOTHEAT_R_ENABLED_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void ToggleWindshieldDeice()
        {
            if (simconnect == null) return;
            // Computed before the branch so both paths send the same target state.
            uint newState = windshieldDeiceActive ? 0u : 1u;
            if (_isMsfs2024 && IsTBM930())
            {
                SendGenericRpn($"{newState} (>B:TBM930_DEICE_WINDSHIELD_SWITCH_Set)");
                return;
            }
            simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.WINDSHIELD_DEICE_SET, newState, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void SetFuelPump(double pos)
        {
            if (simconnect == null) return;
            // The position is reversed: 0 sends 2, 1 sends 1, 2 sends 0; a fractional pos is
            // truncated first.
            uint newState = (uint)(2 - (int)pos);
            simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.ELECT_FUEL_PUMP1_SET, newState, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void StepCaravanStarter1(int direction)
        {
            var now = DateTime.UtcNow;
            // Clicks within 250 ms of the last accepted click are dropped; the timestamp updates
            // before the no-change check, so a click clamped at an end still restarts the
            // interval.
            if ((now - _lastCaravanStarter1ClickUtc).TotalMilliseconds < 250)
                return;

            _lastCaravanStarter1ClickUtc = now;
            // Clamped to 0..2, so stepping past either end gives next equal to the current
            // position and returns.
            int next = Math.Min(Math.Max(_caravanStarter1Pos + direction, 0), 2);
            if (next == _caravanStarter1Pos)
                return;

            // Positions 0 and 2 set turbine ignition switch 1 to 1 and 0 and hold the starter if
            // it isn't engaged; position 1 releases the hold and toggles the starter only if it is
            // engaged.
            string rpn = next switch
            {
                0 => "1 (>K:TURBINE_IGNITION_SWITCH_SET1) (A:GENERAL ENG STARTER:1, Bool) ! if{ 1 (>K:SET_STARTER1_HELD) }",
                1 => "(A:GENERAL ENG STARTER:1, Bool) if{ 0 (>K:SET_STARTER1_HELD) (>K:TOGGLE_STARTER1) }",
                _ => "0 (>K:TURBINE_IGNITION_SWITCH_SET1) (A:GENERAL ENG STARTER:1, Bool) ! if{ 1 (>K:SET_STARTER1_HELD) }"
            };

            SendGenericRpn(rpn);
            _caravanStarter1Pos = next;
            // Stores a timestamp 400 ms ahead in the same way SetG3000Active sets
            // _thrIgnoreFollowUntil.
            _caravanStarter1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            pbMain.Invalidate();
        }

        // DA62 fuel control helpers
        private void SyncDA62FuelValvesFromRpm()
        {
            if (simconnect == null) return;

            // RPM above 50 counts as running and gives 1; left off is 0 but right off is 2.
            fuel1Pos = _propRpm1 > 50 ? 1 : 0;

            fuel2Pos = _propRpm2 > 50 ? 1 : 2;

            // Events are sent on every call, even when nothing changed; only the value 1 selects
            // ON, so either off value sends OFF.
            simconnect.TransmitClientEvent(0, fuel1Pos == 1 ? SIMCONNECT_EVENTS.DA62_L_FUEL_EN_ON : SIMCONNECT_EVENTS.DA62_L_FUEL_EN_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            simconnect.TransmitClientEvent(0, fuel2Pos == 1 ? SIMCONNECT_EVENTS.DA62_R_FUEL_EN_ON : SIMCONNECT_EVENTS.DA62_R_FUEL_EN_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);

            pbMain.Invalidate();
        }

        private void ForceC408FuelTransferOff()
        {
            // Position 1 is OFF in TransmitC408FuelTransfer's mapping.
            seSelectorPos = 1;
            TransmitC408FuelTransfer(seSelectorPos);
            pbMain.Invalidate();
        }

        /// <summary>
        /// pos 0 = RIGHT, 1 = OFF, 2 = LEFT - drive both C408 selector event pairs.
        /// </summary>
        private void TransmitC408FuelTransfer(int pos)
        {
            if (simconnect == null) return;
            // Each position sends one event for pump index 3 and one for index 4: RIGHT turns 4
            // on, LEFT turns 3 on, and any other value, including 1, turns both off.
            switch (pos)
            {
                case 0:
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_ON, 4, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    break;
                case 2:
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_ON, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, 4, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    break;
                default:
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, 4, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    break;
            }
        }

        private void UpdateCockpitModeButtons()
        {
            // The active mode's button gets a 7 px orange border, the other a 1 px white one.
            var orange = Color.FromArgb(235, 91, 37);
            _g3000Btn.FlatAppearance.BorderSize = _g3000Active ? 7 : 1;
            _g3000Btn.FlatAppearance.BorderColor = _g3000Active ? orange : Color.White;
            _g1000Btn.FlatAppearance.BorderSize = _g3000Active ? 1 : 7;
            _g1000Btn.FlatAppearance.BorderColor = _g3000Active ? Color.White : orange;
        }

        private void SetG3000Active(bool active)
        {
            // In calibration mode the call is ignored completely, buttons included.
            if (calibrationMode) return;
            bool wasActive = _g3000Active;
            _g3000Active = active;
            UpdateCockpitModeButtons();
            _thrQuadrantBtn.Visible = _g3000Active;
            if (!_g3000Active) _thrQuadrantVisible = false;
            if (_g3000Active)
            {
                // An open reminder from an earlier switch-off is closed when G3000 is turned back
                // on.
                if (_popoutReminderForm != null && !_popoutReminderForm.IsDisposed)
                    _popoutReminderForm.Close();
                _thrQuadrantVisible = true;
                ApplyG3000Region();
                // Autopilot trim goes to position 0 on every activation, which outside MSFS 2024
                // can also re-engage the autopilot.
                SetAPTrimPos(0);
                // Resetting these makes the next sync recompute the rail centre, wait for a fresh
                // lever reading and ignore following for 400 ms.
                _thrHandleLeftRail = false;
                _lastThrLeverPos = double.NaN;
                _thrIgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                var handle = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (handle != null)
                {
                    // A stored default Y is used only when it is 0 or more; otherwise the handle
                    // keeps its current Y.
                    handle.BasePos = new Point(3734, (_thrHandleDefaultY >= 0 ? _thrHandleDefaultY : handle.BasePos.Y));
                }
                if (simconnect != null)
                {
                    // Selects automatic fuel selection and caches 2 in _fuelSelectionSet.
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_FUELSEL_AUTO, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    _fuelSelectionSet = 2;
                    Task.Run(async () =>
                    {
                        // The 500 ms delay outlasts the 400 ms ignore window, so the first sync is
                        // not blocked by it.
                        await Task.Delay(500);
                        BeginInvoke(new Action(() => SyncThrHandleFromMsfs()));
                    });
                }
                CheckTBM930Mod();
            }
            else
            {
                ApplyPfdRegion();
                if (_popoutReminderForm != null && !_popoutReminderForm.IsDisposed)
                    _popoutReminderForm.Close();
                // The reminder appears only on a real change from G3000 to G1000, not on repeated
                // calls with false.
                if (wasActive)
                {
                    // Show popout reminder after delay, then auto-close
                    Task.Run(async () =>
                    {
                        await Task.Delay(1000);
                        BeginInvoke(new Action(ShowPopoutReminder));
                        // After the form appears at 1 s, ten one-second ticks show 9 down to 1 and
                        // close it at 0; remaining is copied because the for variable is shared by
                        // every closure.
                        for (int i = 9; i >= 0; i--)
                        {
                            await Task.Delay(1000);
                            int remaining = i;
                            BeginInvoke(new Action(() =>
                            {
                                // If the user already closed the window, later ticks do nothing.
                                if (_popoutReminderForm == null || _popoutReminderForm.IsDisposed) return;
                                if (remaining <= 0) { _popoutReminderForm.Close(); return; }
                                if (_popoutReminderMsgLbl != null)
                                    _popoutReminderMsgLbl.Text = "If you no longer need G3000 mode, close the MSFS G3000 pop-out windows to restore full G1000 panel functionality.  [" + remaining.ToString() + "]";
                            }));
                        }
                    });
                }
            }
            pbMain.Invalidate();
        }

        private void ShowPopoutReminder()
        {
            // Manual start position lets Location apply: the window is centred on this form's
            // client area and 570 px down, in screen coordinates.
            var form = new Form
            {
                Text = "panelAIR",
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.None,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                Size = new Size(1440, 200),
                BackColor = Color.White,
                StartPosition = FormStartPosition.Manual,
                Location = PointToScreen(new Point((this.ClientSize.Width - 1440) / 2, 570))
            };
            // The text starts at [10] to match the countdown that follows.
            var msgLbl = new Label
            {
                Text = "If you no longer need G3000 mode, close the MSFS G3000 pop-out windows to restore full G1000 panel functionality.  [10]",
                AutoSize = false,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Font = new Font("Segoe UI", 18f),
                ForeColor = Color.FromArgb(55, 32, 42),
                Location = new Point(12, 20),
                Size = new Size(form.ClientSize.Width - 24, 110)
            };
            form.Controls.Add(msgLbl);
            var closeBtn = new Button
            {
                Text = "Close",
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(235, 91, 37),
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 14f, FontStyle.Bold),
                Size = new Size(160, 48),
                Location = new Point((form.ClientSize.Width - 160) / 2, 138)
            };
            closeBtn.FlatAppearance.BorderSize = 0;
            closeBtn.Click += (s, e) => form.Close();
            form.Controls.Add(closeBtn);
            // Kept in fields so the countdown and SetG3000Active can update or close this window.
            _popoutReminderMsgLbl = msgLbl;
            _popoutReminderForm = form;
            // Shown modeless with this form as owner.
            form.Show(this);
        }

        private void RefreshNoCompatibleAircraftMessage(bool forceRecheck = false)
        {
            // Nothing happens until an aircraft title is known.
            if (string.IsNullOrEmpty(_currentAircraftTitle))
                return;

            bool compatible =
                IsC172() || IsDA40() || IsDA62() || IsCirrusSR22() || IsBonanzaG36() || IsBaronG58() ||
                IsCaravan() || IsC400() || IsC408() || IsTBM930();
            // A compatible aircraft closes any open message.
            if (compatible)
            {
                if (_noAircraftMessageForm != null && !_noAircraftMessageForm.IsDisposed)
                    _noAircraftMessageForm.Close();
                return;
            }

            // forceRecheck clears the dismissal so the message can show again for the same
            // aircraft.
            if (forceRecheck)
                _noAircraftMessageDismissedFor = null;
            // The message stays hidden for the title stored in _noAircraftMessageDismissedFor.
            if (_noAircraftMessageDismissedFor == _currentAircraftTitle)
                return;

            // Avoids opening a second message window.
            if (_noAircraftMessageForm != null && !_noAircraftMessageForm.IsDisposed)
                return;

            ShowNoCompatibleAircraftMessage();
        }
    }
}
