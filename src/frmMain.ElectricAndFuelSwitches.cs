/*
 * Turns panel clicks for the alternators, master battery, parking brake, magnetos and the two fuel
 * selectors into SimConnect client events or RPN scripts sent through SendGenericRpn, choosing the
 * command from aircraft checks, _isMsfs2024 and numEngines. Each handler reads the form's cached
 * switch state (altGen1Off, altGen2Off, masterBatteryOff, ign1Pos/ign2Pos, fuel1Pos/fuel2Pos) to
 * pick or suppress a command, then requests a repaint of pbMain, either directly or through
 * InvalidateRotarySwitch. Some fuel branches also write the new selector position locally and
 * stamp a deadline 400 ms ahead in _fuelSel1IgnoreFollowUntil or _fuelSel2IgnoreFollowUntil; other
 * branches leave the position as it was. Delayed work, namely the alternator reset animation and
 * the DA62 valve close, runs after a timer and is marshalled back to the UI thread with
 * BeginInvoke.
 */
using System;
using System.Drawing.Imaging;
using System.Media;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Enabled only when IsCaravan reports true; IsAltGen1OffEnabled uses the same gate.
        /// </summary>
        private bool IsAltGen1ResetEnabled()
        {
            return IsCaravan();
        }

        /// <summary>
        /// TOGGLE_ALTERNATOR1 flips the current state, so the toggle is sent only while altGen1Off
        /// is true and a reset never turns a running alternator off; the animation runs in either
        /// case.
        /// </summary>
        private void OnAltGen1Reset()
        {
            // If currently off, switch alternator 1 back on
            if (altGen1Off)
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);

            // Start the reset animation
            _altGen1ResetAnim = true;
            // Repaint now so the animation flag is drawn; the delayed continuation below repaints
            // again after clearing it.
            pbMain.Invalidate();

            // ~1s later, clear the animation flag
            Task.Delay(1000).ContinueWith(_ => BeginInvoke(() =>
            {
                // The continuation runs on a thread-pool thread, so BeginInvoke moves the flag
                // change and repaint onto the UI thread; if a second reset follows within the
                // second, the first continuation still clears the flag one second after the first
                // click.
                _altGen1ResetAnim = false;
                pbMain.Invalidate();
            }));
        }

        private bool IsAltGen1OffEnabled()
        {
            return IsCaravan();
        }

        /// <summary>
        /// Guarding the toggle on altGen1Off == false makes repeated Off clicks harmless: with the
        /// alternator already off, nothing is sent and only a repaint happens.
        /// </summary>
        private void OnAltGen1Off()
        {
            // Switch off: only toggle when currently on (altGen1Off == false).
            if (altGen1Off == false)
            {
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            pbMain.Invalidate();
        }

        private void OnAltGen2Toggle()
        {
            // Three ways to flip alternator 2: an explicit set event for the Caravan under MSFS
            // 2024, bus-connection RPN for the DA40, and a plain toggle for everything else.
            if (IsCaravan() && _isMsfs2024)
            {
                // Set alternator 2 directly to the opposite of its current state
                uint target = altGen2Off ? 1u : 0u;
                // The target is 1 when altGen2Off is true and 0 when false, so the sent value is
                // always the inverse of the cached state rather than a blind toggle.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SFS_CARAVAN_ALTGEN2_SET, target, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                pbMain.Invalidate();
            }
            else if (IsDA40())
            {
                if (_isMsfs2024)
                {
                    // MSFS 2024: set essential bus connection to match altGen2Off
                    int essTarget = altGen2Off ? 1 : 0;
                    // Each toggle sits inside a read of the current connection, so it fires only
                    // when the state must change. First, if (A:1:BUS CONNECTION ON:2) reads 1, the
                    // 2–1 connection is toggled. With essTarget 1, 1–3 is toggled if on and 2–3 if
                    // off; with essTarget 0 the reverse happens. Last, essTarget is written to
                    // L:ELECTRICAL_EssentialBus_2. Only the $ segments need doubled braces.
                    string rpn = $"1 (A:1:BUS CONNECTION ON:2, Bool) == if{{ 2 1 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) }} " +
                        $"{essTarget} if{{ 1 (A:1:BUS CONNECTION ON:3, Bool) if{{ 1 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) }} " +
                        "2 (A:1:BUS CONNECTION ON:3, Bool) ! if{ 2 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } } " +
                        "els{ 1 (A:1:BUS CONNECTION ON:3, Bool) ! if{ 1 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } " +
                        "2 (A:1:BUS CONNECTION ON:3, Bool) if{ 2 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } } " +
                        $"{essTarget} (>L:ELECTRICAL_EssentialBus_2)";
                    SendGenericRpn(rpn);
                }
                else
                {
                    // MSFS 2020: same, selecting the buses via BUS LOOKUP INDEX
                    int essBusTarget = altGen2Off ? 1 : 0;
                    // Same logic, but every BUS CONNECTION ON read is preceded by its own write of
                    // 1 or 2 to BUS LOOKUP INDEX; dropping one of those writes would make the
                    // following read use whichever index was set last. Each $ segment must double
                    // every brace, including the one on the sixth line that has no placeholder.
                    string rpn = "1 1 (>A:BUS LOOKUP INDEX, Number) " +
                        "(A:BUS CONNECTION ON:2, Bool) == if{ 2 1 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } " +
                        $"{essBusTarget} if{{ 1 (>A:BUS LOOKUP INDEX, Number) (A:BUS CONNECTION ON:3, Bool) if{{ 1 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) }} " +
                        "2 (>A:BUS LOOKUP INDEX, Number) (A:BUS CONNECTION ON:3, Bool) ! if{ 2 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } } " +
                        "els{ 1 (>A:BUS LOOKUP INDEX, Number) (A:BUS CONNECTION ON:3, Bool) ! if{ 1 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) } " +
                        $"2 (>A:BUS LOOKUP INDEX, Number) (A:BUS CONNECTION ON:3, Bool) if{{ 2 3 (>K:2:ELECTRICAL_BUS_TO_BUS_CONNECTION_TOGGLE) }} }} " +
                        $"{essBusTarget} (>L:ELECTRICAL_EssentialBus_2)";
                    SendGenericRpn(rpn);
                }
                pbMain.Invalidate();
            }
            else
            {
                // The default branch relies on the toggle event alone, so altGen2Off is not
                // consulted and repeated clicks simply alternate the state.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                pbMain.Invalidate();
            }
        }

        private void OnMasterBatteryToggle()
        {
            // Explicit ON/OFF events are chosen from masterBatteryOff instead of a toggle, so the
            // outcome follows the cached flag: true sends ON, false sends OFF.
            var evt = masterBatteryOff ? SIMCONNECT_EVENTS.SFS_MASTER_BATTERY_ON : SIMCONNECT_EVENTS.SFS_MASTER_BATTERY_OFF;
            simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
        }

        private void OnParkingBrakeToggle()
        {
            // The parking brake uses a plain toggle and no cached state, so every click flips it.
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SWITCH_PBRAKE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
        }

        private void OnIgnition1Cw()
        {  // Ign1 CW
            // Magneto 1 is clamped to positions 0..4 by the cached ign1Pos; at 4 a clockwise click
            // sends nothing and skips the redraw, and at 0 the CCW handler does the same.
            if (ign1Pos >= 4) return;
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MAGNETO1_INCR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            // The name selects which rotary is redrawn, and _lastIgn1Invalidate is passed by ref
            // so the helper can read and update that switch's own field.
            InvalidateRotarySwitch("SW_IGNITION", ref _lastIgn1Invalidate);
        }

        private void OnIgnition1Ccw()
        {  // Ign1 CCW
            if (ign1Pos <= 0) return;
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MAGNETO1_DECR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            InvalidateRotarySwitch("SW_IGNITION", ref _lastIgn1Invalidate);
        }

        private void OnIgnition2Cw()
        {  // Ign2 CW
            // Same 0..4 clamp for magneto 2, using ign2Pos and its own invalidate field.
            if (ign2Pos >= 4) return;
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MAGNETO2_INCR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            InvalidateRotarySwitch("SW_IGNITION2", ref _lastIgn2Invalidate);
        }

        private void OnIgnition2Ccw()
        {  // Ign2 CCW
            if (ign2Pos <= 0) return;
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MAGNETO2_DECR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            InvalidateRotarySwitch("SW_IGNITION2", ref _lastIgn2Invalidate);
        }

        private bool IsFuel1LeftEnabled()
        {
            // False for each of the six listed aircraft checks; the same expression gates all four
            // fuel-selector directions.
            return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408();
        }

        private void OnFuel1Left()
        {   // Fuel1 left
            // Selector 1 positions run from 0 to 2 (0 to 1 for the Caravan, see OnFuel1Right); at
            // 0 a Left click sends nothing.
            if (fuel1Pos <= 0) return;
            int newPos1 = fuel1Pos - 1;
            // Branch order matters: the Caravan and DA62 checks come before the generic numEngines
            // branches, otherwise those aircraft would fall into a generic branch.
            if (IsCaravan() && _isMsfs2024)
            {
                // Caravan: open or close the left tank
                var caravanEvt = newPos1 == 1 ? SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_ON : SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_OFF;
                // From position 1, newPos1 is 0 and the OFF event is sent. This branch writes
                // neither fuel1Pos nor a hold-off deadline.
                simconnect?.TransmitClientEvent(0, caravanEvt, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else if (_isMsfs2024 && IsDA62())
            {
                // DA62 standard switches: 204 = left tank open, 205 = right tank open
                // Closing: set the blocker first, then close the valve after a short delay
                if (newPos1 == 0)
                {
                    // The blocker is set at once while the valve close waits 250 ms; fuel1Pos
                    // keeps its old value until SendDA62FuelValveLeftOff runs.
                    SendGenericRpn("(>B:FUEL_BLOCKER_LEFT_ON)");
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        // The Task.Run body runs off the UI thread, so BeginInvoke hands the valve
                        // close and the fuel1Pos write back to the form's thread.
                        BeginInvoke((Action)delegate { SendDA62FuelValveLeftOff(); });
                    });
                }
                else
                {
                    // Position 1 toggles the left valve and position 2 the right valve; from 2, a
                    // Left click (newPos1 1) toggles the left one.
                    var evt = newPos1 == 1 ? SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_LEFT_TOGGLE
                                           : SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_TOGGLE;
                    simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    fuel1Pos = newPos1;
                    // In OnFuel1Left and OnFuel1Right, every branch that writes fuel1Pos also
                    // stamps this 400 ms deadline, directly or through SendDA62FuelValveLeftOff.
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                    // Release the blocker after switching the valve
                    SendGenericRpn("(>B:FUEL_BLOCKER_LEFT_OFF)");
                }
            }
            else if (IsDA62() && !_isMsfs2024)
            {
                // Under MSFS 2020 the DA62 selector is driven by K: events in RPN: 0 off, 1 left
                // main, and 2 or any other value right main.
                string rpnDA62Fuel1 = newPos1 switch
                {
                    0 => "1 (>K:FUEL_SELECTOR_OFF)",
                    1 => "1 (>K:FUEL_SELECTOR_LEFT_MAIN)",
                    _ => "1 (>K:FUEL_SELECTOR_RIGHT_MAIN)",
                };
                SendGenericRpn(rpnDA62Fuel1);
                fuel1Pos = newPos1;
                _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (_isMsfs2024 && numEngines >= 2)
            {
                // MSFS 2024 two-engine: use per-tank fuel selector events
                var evt = newPos1 switch { 0 => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_OFF, 1 => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_ON, _ => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_XFEED };
                simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                fuel1Pos = newPos1;
                // Hold off SimVar follow briefly
                _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (numEngines >= 2)
            {
                // Multi-engine legacy: map 0=OFF, 1=LEFT, 2=RIGHT
                uint[] multiVals = { 0, 2, 3 };
                // Worked example: fuel1Pos 2 gives newPos1 1, so multiVals[1] = 2 is sent. The
                // guards keep newPos1 in 0..2 as long as fuel1Pos itself stays in 0..2, so the
                // three-entry array is indexed in range.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, multiVals[newPos1], SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                // Baron G58: update locally and hold off SimVar follow for 400ms
                if (IsBaronG58() && !_isMsfs2024)
                {
                    // Only the Baron G58 under MSFS 2020 writes the position locally here; other
                    // multi-engine aircraft keep fuel1Pos unchanged.
                    fuel1Pos = newPos1;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            else
            {
                // Single-engine legacy: value derived from both selector positions
                uint val = SingleEngineFuelVal(newPos1, fuel2Pos);
                // The combined value also depends on fuel2Pos; for example, newPos1 0 with
                // fuel2Pos 1 sends 3.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, val, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                // Caravan: update locally and hold off SimVar follow briefly
                if (IsCaravan())
                {
                    fuel1Pos = newPos1;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            // The redraw runs on every path, including the DA62 close, whose position change is
            // still pending at this point.
            InvalidateRotarySwitch("SW_FUEL1", ref _lastFuel1Invalidate);
        }

        /// <summary>
        /// Second half of the DA62 close sequence, run on the UI thread 250 ms after
        /// FUEL_BLOCKER_LEFT_ON; for selector 1, position 0 means closed.
        /// </summary>
        private void SendDA62FuelValveLeftOff()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_LEFT_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            fuel1Pos = 0; // lokal aktualisieren, SimVar kommt evtl. verzögert
            _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
        }

        private bool IsFuel1RightEnabled()
        {
            return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408();
        }

        private void OnFuel1Right()
        {   // Fuel1 right
            // The upper bound depends on the aircraft: the Caravan stops at 1 and all others at 2,
            // so the Caravan selector moves only between 0 and 1.
            bool maxReached = IsCaravan() ? fuel1Pos >= 1 : fuel1Pos >= 2;
            if (maxReached) return;
            int newPos1 = fuel1Pos + 1;
            if (IsCaravan() && _isMsfs2024)
            {
                // The guard above stops the Caravan at 1, so newPos1 is always 1 here and LEFT_ON
                // is the event sent.
                var caravanEvt = newPos1 == 1 ? SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_ON : SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_OFF;
                simconnect?.TransmitClientEvent(0, caravanEvt, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else if (_isMsfs2024 && IsDA62())
            {
                // With fuel1Pos at 0 or more, newPos1 is at least 1, so a Right click takes the
                // opening path, which toggles a valve and releases the blocker.
                if (newPos1 == 0)
                {
                    // Closing: set the blocker first, then close the valve after a short delay
                    SendGenericRpn("(>B:FUEL_BLOCKER_LEFT_ON)");
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        BeginInvoke((Action)delegate { SendDA62FuelValveLeftOff(); });
                    });
                }
                else
                {
                    // From 0 this toggles the left valve (newPos1 1); from 1 it toggles the right
                    // valve (newPos1 2).
                    var evt = newPos1 == 1 ? SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_LEFT_TOGGLE
                                           : SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_TOGGLE;
                    simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    fuel1Pos = newPos1;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                    // Release the blocker after switching the valve
                    SendGenericRpn("(>B:FUEL_BLOCKER_LEFT_OFF)");
                }
            }
            else if (IsDA62() && !_isMsfs2024)
            {
                string rpnDA62Fuel1 = newPos1 switch
                {
                    0 => "1 (>K:FUEL_SELECTOR_OFF)",
                    1 => "1 (>K:FUEL_SELECTOR_LEFT_MAIN)",
                    _ => "1 (>K:FUEL_SELECTOR_RIGHT_MAIN)",
                };
                SendGenericRpn(rpnDA62Fuel1);
                fuel1Pos = newPos1;
                _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (_isMsfs2024 && numEngines >= 2)
            {
                // MSFS 2024 two-engine: per-tank fuel selector
                var evt = newPos1 switch { 0 => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_OFF, 1 => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_ON, _ => SIMCONNECT_EVENTS.SFS_FUELSEL_LEFT_XFEED };
                simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                fuel1Pos = newPos1;
                _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (numEngines >= 2)
            {
                // Worked example: fuel1Pos 0 gives newPos1 1, which sends 2; fuel1Pos 1 gives
                // newPos1 2, which sends 3.
                uint[] multiVals = { 0, 2, 3 };
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, multiVals[newPos1], SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsBaronG58() && !_isMsfs2024)
                {
                    fuel1Pos = newPos1;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            else
            {
                // For the Caravan, moving fuel1Pos from 0 to 1 with fuel2Pos 2 gives
                // SingleEngineFuelVal(1, 2) = 2.
                uint val = SingleEngineFuelVal(newPos1, fuel2Pos);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, val, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsCaravan())
                {
                    fuel1Pos = newPos1;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            InvalidateRotarySwitch("SW_FUEL1", ref _lastFuel1Invalidate);
        }

        private bool IsFuel2LeftEnabled()
        {
            return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408();
        }

        private void OnFuel2Left()
        {   // Fuel2 left
            // Under MSFS 2024 the Caravan treats selector 2 as an on/off trigger: Left sends
            // FUELSYSTEM_TRIGGER_ON with 4 only from position 0, and neither this branch nor its
            // Right counterpart writes fuel2Pos.
            if (IsCaravan() && _isMsfs2024)
            {
                if (fuel2Pos >= 1) return;
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_ON, 4, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                InvalidateRotarySwitch("SW_FUEL2", ref _lastFuel2Invalidate);
                return;
            }
            // The lower bound is 1 for the Caravan and 0 otherwise, so the Caravan's selector 2
            // moves only between 1 and 2.
            if (IsCaravan() ? fuel2Pos <= 1 : fuel2Pos <= 0) return;
            int newPos2 = fuel2Pos - 1;
            if (_isMsfs2024 && IsDA62())
            {
                // Selector 2 runs the other way round: 2 is the closed position, reached only
                // after the right-side blocker is set and the 250 ms delay has passed.
                if (newPos2 == 2)
                {
                    // Closing: set the blocker first, then close the valve after a short delay
                    SendGenericRpn("(>B:FUEL_BLOCKER_RIGHT_ON)");
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        BeginInvoke((Action)delegate { SendDA62FuelValveRightOff(); });
                    });
                }
                else
                {
                    // newPos2 1 toggles the right valve and 0 toggles the left valve, the mirror
                    // image of selector 1.
                    var evt = newPos2 == 1 ? SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_RIGHT_TOGGLE
                                           : SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_LEFT_TOGGLE;
                    simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    fuel2Pos = newPos2;
                    _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                    // Release the blocker after switching the valve
                    SendGenericRpn("(>B:FUEL_BLOCKER_RIGHT_OFF)");
                }
            }
            else if (IsDA62() && !_isMsfs2024)
            {
                // Positions: 1 right main, 2 off, and 0 or any other value left main.
                string rpnDA62Fuel2 = newPos2 switch
                {
                    1 => "1 (>K:FUEL_SELECTOR_2_RIGHT_MAIN)",
                    2 => "1 (>K:FUEL_SELECTOR_2_OFF)",
                    _ => "1 (>K:FUEL_SELECTOR_2_LEFT_MAIN)",
                };
                SendGenericRpn(rpnDA62Fuel2);
                fuel2Pos = newPos2;
                _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (_isMsfs2024 && numEngines >= 2)
            {
                // MSFS 2024 two-engine: per-tank fuel selector
                var evt = newPos2 switch { 1 => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_ON, 2 => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_OFF, _ => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_XFEED };
                // The 2024 events follow the same layout: 1 on, 2 off, and 0 or any other value
                // crossfeed.
                simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                fuel2Pos = newPos2;
                _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (numEngines >= 2)
            {
                // Multi-engine legacy: map positions 0, 1, 2 to selector values 13, 3, 0
                uint[] multiVals = { 13, 3, 0 };
                // Worked example: fuel2Pos 1 gives newPos2 0, which sends 13; fuel2Pos 2 gives
                // newPos2 1, which sends 3.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_2_SET, multiVals[newPos2], SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsBaronG58() && !_isMsfs2024)
                {
                    fuel2Pos = newPos2;
                    _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            else
            {
                // Combines the current fuel1Pos with the new selector 2 position; for the Caravan,
                // (1,2) becoming (1,1) changes the value from 2 to 1.
                uint val = SingleEngineFuelVal(fuel1Pos, newPos2);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, val, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsCaravan())
                {
                    fuel2Pos = newPos2;
                    // fuel2Pos is written here, but the deadline renewed is selector 1's, as in
                    // OnFuel2Right.
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            InvalidateRotarySwitch("SW_FUEL2", ref _lastFuel2Invalidate);
        }

        /// <summary>
        /// Delayed close for selector 2, run through BeginInvoke 250 ms after
        /// FUEL_BLOCKER_RIGHT_ON; position 2 marks closed for this selector.
        /// </summary>
        private void SendDA62FuelValveRightOff()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            fuel2Pos = 2; // lokal aktualisieren, SimVar kommt evtl. verzögert
            _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
        }

        private bool IsFuel2RightEnabled()
        {
            return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408();
        }

        private void OnFuel2Right()
        {   // Fuel2 right
            if (IsCaravan() && _isMsfs2024)
            {
                // Counterpart of the Caravan branch in OnFuel2Left: TRIGGER_OFF is sent only when
                // fuel2Pos is above 0.
                if (fuel2Pos <= 0) return;
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_OFF, 4, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                InvalidateRotarySwitch("SW_FUEL2", ref _lastFuel2Invalidate);
                return;
            }
            // On this path selector 2 tops out at 2 for every aircraft, Caravan included.
            if (fuel2Pos >= 2) return;
            int newPos2 = fuel2Pos + 1;
            if (_isMsfs2024 && IsDA62())
            {
                // From 1, a Right click reaches 2 and starts the delayed close; from 0 it reaches
                // 1 and toggles the right valve.
                if (newPos2 == 2)
                {
                    // Closing: set the blocker first, then close the valve after a short delay
                    SendGenericRpn("(>B:FUEL_BLOCKER_RIGHT_ON)");
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        BeginInvoke((Action)delegate { SendDA62FuelValveRightOff(); });
                    });
                }
                else
                {
                    var evt = newPos2 == 1 ? SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_RIGHT_TOGGLE
                                           : SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_LEFT_TOGGLE;
                    simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    fuel2Pos = newPos2;
                    _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                    // Release the blocker after switching the valve
                    SendGenericRpn("(>B:FUEL_BLOCKER_RIGHT_OFF)");
                }
            }
            else if (IsDA62() && !_isMsfs2024)
            {
                string rpnDA62Fuel2 = newPos2 switch
                {
                    1 => "1 (>K:FUEL_SELECTOR_2_RIGHT_MAIN)",
                    2 => "1 (>K:FUEL_SELECTOR_2_OFF)",
                    _ => "1 (>K:FUEL_SELECTOR_2_LEFT_MAIN)",
                };
                SendGenericRpn(rpnDA62Fuel2);
                fuel2Pos = newPos2;
                _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (_isMsfs2024 && numEngines >= 2)
            {
                // MSFS 2024 two-engine: per-tank fuel selector
                var evt = newPos2 switch { 1 => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_ON, 2 => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_OFF, _ => SIMCONNECT_EVENTS.SFS_FUELSEL_RIGHT_XFEED };
                simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                fuel2Pos = newPos2;
                _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }
            else if (numEngines >= 2)
            {
                // Worked example: fuel2Pos 0 gives newPos2 1, which sends 3; fuel2Pos 1 gives
                // newPos2 2, which sends 0.
                uint[] multiVals = { 13, 3, 0 };
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_2_SET, multiVals[newPos2], SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsBaronG58() && !_isMsfs2024)
                {
                    fuel2Pos = newPos2;
                    _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            else
            {
                // Caravan example: (1,1) moved Right becomes (1,2), which sends 2 instead of 1.
                uint val = SingleEngineFuelVal(fuel1Pos, newPos2);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, val, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                if (IsCaravan())
                {
                    fuel2Pos = newPos2;
                    _fuelSel1IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
                }
            }
            InvalidateRotarySwitch("SW_FUEL2", ref _lastFuel2Invalidate);
        }

        /// <summary>
        /// Builds the single-engine FUEL_SELECTOR_SET value from both selector positions, as the
        /// inverse of the single-engine fallback in UpdateFuelSelectorState. Position 1 on selector
        /// 1 opens the left tank and position 1 on selector 2 opens the right tank, so (1,1) gives 1
        /// (all), (1,2) gives 2 (left), (0,1) gives 3 (right) and any other pair gives 0 (off).
        /// </summary>
        private uint SingleEngineFuelVal(int pos1, int pos2)
        {
            bool left = pos1 == 1, right = pos2 == 1;
            // Only a position equal to 1 counts as open, so 0, 2 or any other value closes that
            // side; (2,1), for instance, also gives 3.
            return left ? (right ? 1u : 2u) : (right ? 3u : 0u);
        }
    }
}
