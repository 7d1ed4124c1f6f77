/*
 * Maps simulator state held in form fields to the lit, three-position and visibility flags of the
 * cockpit overlay buttons, and turns button presses into SimConnect client events, B: variable
 * writes through SendGenericRpn, or calls to the form's Set helpers. Three-position switches keep
 * their position as a double and are read through thresholds at 0.5 and 1.5, so 0, 1 and 2 mean
 * off, mid and high; their Up/Down handlers round the current value and step it by one. The
 * throttle quadrant handlers find the handle, taxi slider and low-idle marker in
 * g3000OverlayImages by name and track which rail the handle is on. Before sending lever events
 * they push the follow and right-rail deadlines ahead, then move the handle. Delayed actions use
 * Task.Run with Task.Delay, and several come back to the UI thread through BeginInvoke.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using HidSharp;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // ==================== Dynamic Button States ====================

        private bool IsCaravanGeneratorLabelVisible() { return IsCaravan(); }
        /// <summary>
        /// The same six-aircraft test is repeated in each selector label, title and arrow predicate
        /// below, so adding an aircraft means changing all of them.
        /// </summary>
        private bool IsSeSelectorLabel1Visible() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }
        private bool IsSeSelectorLabel2Visible() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }
        private bool IsSeSelectorLabel3Visible() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }
        private bool IsSeSelectorTitleVisible() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }
        private bool IsSeSelectorLeftEnabled() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }
        private bool IsSeSelectorRightEnabled() { return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408(); }

        /// <summary>
        /// This is the exact negation of the selector test, so the fuel selector buttons and the
        /// selector labels are never shown together; both groups have to change together.
        /// </summary>
        private bool IsFuelSelector1Visible() { return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408(); }
        private bool IsFuelSelector2Visible() { return !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408(); }
        
        private bool MasterBatteryOffState() { return masterBatteryOff; }
        private bool Avionics1OffState() { return avionics1Off; }
        private bool Avionics2OffState() { return avionics2Off; }
        /// <summary>
        /// While _altGen1ResetAnim is set, the button shows neither off nor, on the Caravan,
        /// generator on.
        /// </summary>
        private bool AltGen1OffState() { return altGen1Off && !_altGen1ResetAnim; }
        private bool AltGen2OffState() { return altGen2Off; }
        private bool CaravanGeneratorOnState() { return IsCaravan() && !altGen1Off && !_altGen1ResetAnim; }
        /// <summary>
        /// Each of these annunciators reads dark when mainBusVolts is under 5, whatever the brake
        /// or gear value; a gear leg counts as down only at 100 percent or more.
        /// </summary>
        private bool ParkingBrakeState() { return mainBusVolts >= 5 && pbrakeActive; }
        private bool GearLeftDownState() { return mainBusVolts >= 5 && gearLeftPercent >= 100; }
        private bool GearNoseDownState() { return mainBusVolts >= 5 && gearNosePercent >= 100; }
        private bool GearRightDownState() { return mainBusVolts >= 5 && gearRightPercent >= 100; }

        /// <summary>
        /// True when any leg is strictly between 0 and 100 percent: left 100, nose 40, right 100
        /// gives true, while all at 0 or all at 100 give false.
        /// </summary>
        private bool GearInTransitState()
        {
            if (mainBusVolts < 5) return false;
            bool leftOrBetween = gearLeftPercent > 0 && gearLeftPercent < 100;
            bool noseOrBetween = gearNosePercent > 0 && gearNosePercent < 100;
            bool rightOrBetween = gearRightPercent > 0 && gearRightPercent < 100;
            return leftOrBetween || noseOrBetween || rightOrBetween;
        }

        /// <summary>
        /// The bands around 0.5 and 1.5 still give a single position when the reading is not a
        /// whole number.
        /// </summary>
        private bool SourceSwitchOffState() { return _elecSourceSwitch < 0.5; }
        private bool SourceSwitchMidState() { return _elecSourceSwitch >= 0.5 && _elecSourceSwitch < 1.5; }
        private bool SourceSwitchHighState() { return _elecSourceSwitch >= 1.5; }

        private void SourceSwitchUp()
        {
            // Works only with the crashbar up (>= 0.5) and below the top position, so the value
            // never passes 2.
            if (_elecCrashbar >= 0.5 && _elecSourceSwitch < 1.5)
            {
                // Rounding first snaps a fractional reading to a whole position: 0.2 becomes 0, so
                // next is 1.
                double next = Math.Round(_elecSourceSwitch) + 1;
                // For any non-negative value next is at least 1, so this fires when leaving OFF: 0
                // to 1 starts the engine, while 1 to 2 sends no starter events.
                if (next >= 0.5 && _elecSourceSwitch < 0.5)
                {
                    // Switch moved up from OFF: release the starter hold and fire starter 1.
                    simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_STARTER1_HELD, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.STARTER1_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
                SetElecSourceSwitch(next);
            }
        }

        private void SourceSwitchDown()
        {
            // Stops at the bottom: from 1 it goes to 0, and from 0.3 nothing happens because the
            // value is not above 0.5.
            if (_elecCrashbar >= 0.5 && _elecSourceSwitch > 0.5)
                SetElecSourceSwitch(Math.Round(_elecSourceSwitch) - 1);
        }

        private bool GeneratorSwitchOffState() { return _elecGeneratorSwitch < 0.5; }
        private bool GeneratorSwitchMidState() { return _elecGeneratorSwitch >= 0.5 && _elecGeneratorSwitch < 1.5; }
        private bool GeneratorSwitchHighState() { return _elecGeneratorSwitch >= 1.5; }

        /// <summary>
        /// Uses the same crashbar guard and 0 to 2 stepping as the source switch, without starter
        /// events.
        /// </summary>
        private void GeneratorSwitchUp()
        {
            if (_elecCrashbar >= 0.5 && _elecGeneratorSwitch < 1.5)
                SetElecGeneratorSwitch(Math.Round(_elecGeneratorSwitch) + 1);
        }

        private void GeneratorSwitchDown()
        {
            if (_elecCrashbar >= 0.5 && _elecGeneratorSwitch > 0.5)
                SetElecGeneratorSwitch(Math.Round(_elecGeneratorSwitch) - 1);
        }

        private bool CrashbarOffState() { return _elecCrashbar < 0.5; }
        /// <summary>
        /// Both entries call the same toggle, so either overlay region flips the crashbar.
        /// </summary>
        private void CrashbarToggleA() { ToggleElecCrashbar(); }
        private void CrashbarToggleB() { ToggleElecCrashbar(); }
        /// <summary>
        /// Landing has priority: with both flags true only the landing state shows, and the off
        /// state needs both flags false.
        /// </summary>
        private bool LandingLightState() { return landActive; }
        private bool TaxiLightState() { return !landActive && taxiActive; }
        private bool TaxiLandingLightOffState() { return !landActive && !taxiActive; }

        // MSFS2024 drives the taxi/landing switch through a B: variable; older sims use client events.
        private void TaxiLandingLightUp()
        {
            if (_isMsfs2024)
            {
                // From off this writes the next position, taxi; from taxi it writes landing. From
                // landing nothing is sent, so the switch stops at the top.
                if (!landActive && !taxiActive) SendGenericRpn("1 (>B:TBM930_LIGHTING_TAXI_LANDING_LIGHT_SWITCH_Set)");
                else if (taxiActive && !landActive) SendGenericRpn("2 (>B:TBM930_LIGHTING_TAXI_LANDING_LIGHT_SWITCH_Set)");
                return;
            }
            // Client-event form of the same steps: off sends the taxi event, taxi sends the
            // landing event.
            if (!landActive && !taxiActive) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_LIGHT_TAXI, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else if (taxiActive && !landActive) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_LIGHT_LDG, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void TaxiLandingLightDown()
        {
            if (_isMsfs2024)
            {
                // Down writes 1 from landing and 0 from taxi; from off nothing is sent.
                if (landActive) SendGenericRpn("1 (>B:TBM930_LIGHTING_TAXI_LANDING_LIGHT_SWITCH_Set)");
                else if (taxiActive) SendGenericRpn("0 (>B:TBM930_LIGHTING_TAXI_LANDING_LIGHT_SWITCH_Set)");
                return;
            }
            if (landActive) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_LIGHT_TAXI, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else if (taxiActive) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_LIGHT_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private bool StarterHighState() { return _elecStarter >= 1.5; }
        private bool StarterMidState() { return _elecStarter >= 0.5 && _elecStarter < 1.5; }
        private bool StarterOffState() { return _elecStarter < 0.5; }
        /// <summary>
        /// Puts the starter at 0 and sets the starter hold. After 4 s, ReturnStarterToOn restores
        /// position 1 and releases the hold; BeginInvoke hands that call from the pool task to the
        /// UI thread. Each press schedules its own return.
        /// </summary>
        private void StarterDown()
        {
            SetElecStarter(0);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_STARTER1_HELD, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            Task.Run(async () => { await Task.Delay(4000); BeginInvoke(new Action(ReturnStarterToOn)); });
        }

        /// <summary>
        /// Awaitable form of the 4 s wait and UI-thread hand-off used by StarterDown.
        /// </summary>
        private async Task ReturnStarterAfterHold()
        {
            await Task.Delay(4000);
            BeginInvoke(new Action(ReturnStarterToOn));
        }

        /// <summary>
        /// Ends the hold begun by StarterDown: position 1, with the starter hold cleared by data 0.
        /// </summary>
        private void ReturnStarterToOn()
        {
            SetElecStarter(1);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_STARTER1_HELD, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void StarterUp()
        {
            // Position 2 with the hold released and starter 1 fired; after 1.5 s the switch drops
            // back to 1 by itself.
            SetElecStarter(2);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_STARTER1_HELD, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.STARTER1_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            Task.Run(async () => { await Task.Delay(1500); SetElecStarter(1); });
        }

        /// <summary>
        /// Awaitable form of StarterUp's 1.5 s return; it calls SetElecStarter(1) directly after
        /// the delay.
        /// </summary>
        private async Task ReturnStarterAfterStart()
        {
            await Task.Delay(1500);
            SetElecStarter(1);
        }

        private bool IgnitionHighState() { return _elecIgnition >= 1.5; }
        private bool IgnitionMidState() { return _elecIgnition >= 0.5 && _elecIgnition < 1.5; }
        private bool IgnitionOffState() { return _elecIgnition < 0.5; }
        /// <summary>
        /// Clamped to 0 to 2 rather than guarded, so a press at an end still calls SetIgnitionPos
        /// with the same position: at 2, Up computes Math.Min(2, 3) = 2.
        /// </summary>
        private void IgnitionDown() { SetIgnitionPos((int)Math.Max(0, Math.Round(_elecIgnition) - 1)); }
        private void IgnitionUp() { SetIgnitionPos((int)Math.Min(2, Math.Round(_elecIgnition) + 1)); }
        private bool FuelPumpHighState() { return _elecFuelPump >= 1.5; }
        private bool FuelPumpMidState() { return _elecFuelPump >= 0.5 && _elecFuelPump < 1.5; }
        private bool FuelPumpOffState() { return _elecFuelPump < 0.5; }
        /// <summary>
        /// The fuel pump uses guards instead of clamps, so at 0 or 2 no call is made.
        /// </summary>
        private void FuelPumpDown() { if (_elecFuelPump > 0.5) SetFuelPump(Math.Round(_elecFuelPump) - 1); }
        private void FuelPumpUp() { if (_elecFuelPump < 1.5) SetFuelPump(Math.Round(_elecFuelPump) + 1); }
        private bool ApTrimHighState() { return _apTrim >= 1.5; }
        private bool ApTrimMidState() { return _apTrim >= 0.5 && _apTrim < 1.5; }
        private bool ApTrimOffState() { return _apTrim < 0.5; }
        /// <summary>
        /// Same clamped stepping as ignition, through SetAPTrimPos.
        /// </summary>
        private void ApTrimDown() { SetAPTrimPos((int)Math.Max(0, Math.Round(_apTrim) - 1)); }
        private void ApTrimUp() { SetAPTrimPos((int)Math.Min(2, Math.Round(_apTrim) + 1)); }

        // Pulse light: MSFS2024 uses its own tracked state, older sims the logo light value.
        private bool PulseLightOffState()
        {
            if (_isMsfs2024)
                return !_tbmPulseLight2024On;
            return _lightingLogo1 < 0.5;
        }
        private void PulseLightToggle() { TogglePulseLight(); }
        private bool NavLightOffState() { return !navActive; }
        /// <summary>
        /// Nav and strobe send a toggle event and leave navActive and strobeActive to the next sim
        /// update.
        /// </summary>
        private void NavLightToggle() { simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SWITCH_NAV, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); }
        private bool StrobeOffState() { return !strobeActive; }
        private void StrobeToggle() { simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SWITCH_STROBE, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); }
        /// <summary>
        /// The toggle below writes 1 for manual and 2 for auto.
        /// </summary>
        private bool FuelSelectionManualState() { return _fuelSelectionSet < 1.5; }

        private void FuelSelectionToggle()
        {
            // Without a connection nothing happens, not even the local flip.
            if (simconnect == null) return;
            if (_isMsfs2024)
            {
                // This path changes nothing locally and does not repaint, so the button changes
                // only when the sim reports the new value.
                SendGenericRpn("(>B:TBM930_FUEL_Selection_Toggle)");
                return;
            }
            // Optimistic flip: paint the new value immediately; the next sim update
            // reconciles it with the actual state.
            if (_fuelSelectionSet >= 1.5)
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_FUELSEL_MAN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                _fuelSelectionSet = 1;
            }
            else
            {
                simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TBM930_FUELSEL_AUTO, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                _fuelSelectionSet = 2;
            }
            // Repaint so the flipped value shows before the sim confirms it.
            pbMain.Invalidate();
        }

        private bool ThrQuadrantVisibleA() { return _thrQuadrantVisible; }
        private bool ThrQuadrantVisibleB() { return _thrQuadrantVisible; }

        // Cutoff click: closes the condition lever and fuel valve and moves the handle
        // down to the cutoff position. Ignored while the handle is on the left rail.
        private void ThrCutoffClick()
        {
            // On the left rail the handle is in the taxi range, and cutoff is refused. Only a
            // low-idle or high-idle click with the handle aligned to the taxi slider brings it
            // back.
            if (_thrHandleLeftRail) return;

            // Every lever click shares these resets: taxi prop mode and slider follow go off, the
            // last lever position is cleared, and _thrIgnoreFollowUntil and
            // _thrIgnoreRightRailUntil are pushed 1.5 s and 0.8 s ahead.
            _taxiPropActive = false;
            _thrSliderFollow = false;
            // NaN compares unequal to every value, so the next lever reading never matches the
            // stored one.
            _lastThrLeverPos = double.NaN;
            _thrIgnoreFollowUntil = DateTime.UtcNow.AddSeconds(1.5);
            _thrIgnoreRightRailUntil = DateTime.UtcNow.AddMilliseconds(800);
            simconnect?.SetDataOnSimObject(DEFINITIONS.CondLeverCutoffWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, new CondLeverCutoffStruct { value = 0 });
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);

            // Default plus 150 lies inside ApplyThrHighIdle's band of default plus 140 and lower,
            // so a high-idle click right after cutoff does nothing.
            MoveThrHandle(_thrHandleDefaultY + 150);
        }

        // Low-idle click; on the MSFS2024 TBM it is repeated once after 100 ms.
        private void ThrLowIdleClick()
        {
            // Runs once now; on the MSFS2024 TBM the second run is handed to the UI thread with
            // BeginInvoke.
            ApplyThrLowIdle();
            if (_isMsfs2024 && IsTBM930())
                Task.Run(async () => { await Task.Delay(100); BeginInvoke(new Action(ApplyThrLowIdle)); });
        }

        private void ApplyThrLowIdle()
        {
            // If the handle is on the left rail, move it back to the right rail only when
            // it is aligned with the taxi slider; otherwise do nothing.
            if (_thrHandleLeftRail)
            {
                var hOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                var sOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
                // If either overlay is missing, the handle stays flagged on the left rail and the
                // low-idle events are still sent.
                if (hOv != null && sOv != null)
                {
                    int hCenter = hOv.BasePos.Y + hOv.Bounds.Height / 2;
                    int sCenter = sOv.BasePos.Y + sOv.Bounds.Height / 2;
                    // Centres more than 20 px apart end the whole click: handle centre 860 and
                    // slider centre 875 differ by 15 and pass.
                    if (Math.Abs(hCenter - sCenter) > 20) return;
                    _thrHandleLeftRail = false;
                    // Only X changes here; the new Y comes from the MoveThrHandle call at the end.
                    hOv.BasePos = new Point(3734, hOv.BasePos.Y);
                }
            }

            _taxiPropActive = false;
            _thrSliderFollow = false;
            _lastThrLeverPos = double.NaN;
            _thrIgnoreFollowUntil = DateTime.UtcNow.AddSeconds(1.5);
            _thrIgnoreRightRailUntil = DateTime.UtcNow.AddMilliseconds(800);
            // The same low-idle events go out now and again 500 ms later, with the repeat handed
            // to the UI thread.
            Action sendLI = new Action(SendLowIdleEvents);
            sendLI();
            Task.Run(async () =>
            {
                await Task.Delay(500);
                BeginInvoke(sendLI);
            });

            // Move the handle to the low-idle marker, or to its default position if there is none.
            var lowIdle = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_LOWIDLE");
            if (lowIdle != null)
            {
                var hOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                // Centres the handle on the marker. With the marker at Y 900, marker height 40 and
                // handle height 60, the handle top is 900 + 20 - 30 = 890. Without a handle
                // overlay nothing moves.
                if (hOv != null) MoveThrHandle(lowIdle.BasePos.Y + lowIdle.Bounds.Height / 2 - hOv.Bounds.Height / 2);
            }
            else
            {
                MoveThrHandle(_thrHandleDefaultY);
            }
        }

        // Condition lever and fuel valve open, throttle fully at idle, prop pitch 0.
        private void SendLowIdleEvents()
        {
            // The condition lever is written through a data definition rather than an event. The
            // order is lever, fuel valve, throttle, then prop.
            simconnect?.SetDataOnSimObject(DEFINITIONS.CondLeverCutoffWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, new CondLeverCutoffStruct { value = 1 });
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, 0xFFFFC001, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        // Right-rail click; on the MSFS2024 TBM it is repeated once after 100 ms.
        private void ThrHighIdleClick()
        {
            ApplyThrHighIdle();
            if (_isMsfs2024 && IsTBM930())
                Task.Run(async () => { await Task.Delay(100); BeginInvoke(new Action(ApplyThrHighIdle)); });
        }

        private void ApplyThrHighIdle()
        {
            // Handle already on the right rail at or below the cutoff zone: nothing to do.
            if (!_thrHandleLeftRail)
            {
                var hOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (hOv != null && hOv.BasePos.Y >= _thrHandleDefaultY + 140)
                    return;
            }

            // Handle on the left rail: move it back to the right rail only when it is
            // aligned with the taxi slider; otherwise do nothing.
            if (_thrHandleLeftRail)
            {
                var hOv2 = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                var tOv2 = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
                // Missing overlays skip the rail check, leaving _thrHandleLeftRail true while the
                // events below are still sent.
                if (hOv2 != null && tOv2 != null)
                {
                    int hCenter2 = hOv2.BasePos.Y + hOv2.Bounds.Height / 2;
                    int tCenter2 = tOv2.BasePos.Y + tOv2.Bounds.Height / 2;
                    if (Math.Abs(hCenter2 - tCenter2) <= 20)
                    {
                        // Returns the handle to the X held in _thrHandleRightRailX.
                        hOv2.BasePos = new Point(_thrHandleRightRailX, hOv2.BasePos.Y);
                        _thrHandleLeftRail = false;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            _taxiPropActive = false;
            _thrSliderFollow = false;
            _lastThrLeverPos = double.NaN;
            _thrIgnoreFollowUntil = DateTime.UtcNow.AddSeconds(1.5);
            _thrIgnoreRightRailUntil = DateTime.UtcNow.AddMilliseconds(800);

            // Throttle axis -11000, prop pitch 0.
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, 0xFFFFD508, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);

            // This is 170 px above the default position, the same line ApplyThrTaxi uses as its
            // left-rail reference.
            MoveThrHandle(_thrHandleDefaultY - 170);
        }

        private void ThrTaxiClick()
        {
            ApplyThrTaxi();
            // Same 100 ms repeat on the MSFS2024 TBM as the other lever clicks.
            if (_isMsfs2024 && IsTBM930())
                Task.Run(async () => { await Task.Delay(100); BeginInvoke(new Action(ApplyThrTaxi)); });
        }

        private void ApplyThrTaxi()
        {
            var handleOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
            var taxiOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_TAXI");
            var lowIdle = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_LOWIDLE");
            // The handle and taxi overlays are required; the low-idle marker is optional and only
            // adds the second entry test.
            if (handleOv == null || taxiOv == null) return;

            int handleY = handleOv.BasePos.Y + handleOv.Bounds.Height / 2;
            // This equals the high-idle position, so a handle parked there by ApplyThrHighIdle
            // passes the atLeft test.
            int leftRailY = _thrHandleDefaultY - 170;
            // Worked example with default Y 1000 and handle height 60: the rail line is 830, so a
            // centre at or above 910 counts. A handle placed at 830 has centre 860 and qualifies.
            bool atLeft = handleY <= leftRailY + handleOv.Bounds.Height / 2 + 50;
            // The second way in: the handle centre within 20 px of the low-idle marker centre.
            bool aligned = lowIdle != null && Math.Abs(handleY - (lowIdle.BasePos.Y + lowIdle.Bounds.Height / 2)) <= 20;

            // Entry is tested only when coming from the right rail; once on the left rail, later
            // taxi clicks skip the test and recentre the handle.
            if (!_thrHandleLeftRail && (atLeft || aligned))
            {
                _thrHandleLeftRail = true;
                // Stores the top Y that centres the handle on the taxi slider, the same value
                // handleTopY computes below.
                _thrHandleLeftRailCenterY = taxiOv.BasePos.Y + taxiOv.Bounds.Height / 2 - handleOv.Bounds.Height / 2;
            }

            if (_thrHandleLeftRail)
            {
                // Taxi: prop pitch 8250, throttle fully at idle, handle centred on the taxi slider.
                int handleTopY = taxiOv.BasePos.Y + taxiOv.Bounds.Height / 2 - handleOv.Bounds.Height / 2;
                _taxiPropActive = true;
                _thrSliderFollow = true;
                _thrIgnoreRightRailUntil = DateTime.UtcNow.AddMilliseconds(800);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 8250, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, 0xFFFFC001, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                MoveThrHandle(handleTopY);
            }
        }

        // ==================== G3000 Soft Keys ====================

        private void PressPfdSoftkey1()
        {
            // Soft key presses carry no data and do nothing when there is no connection.
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_SK_1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void PressPfdSoftkey2()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_SK_2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
    }
}
