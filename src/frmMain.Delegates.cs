/*
 * Each method here turns one cockpit panel action into a SimConnect client event sent to the
 * simulator, or reports whether a panel light should show from state already cached on the form.
 * Event calls target object 0 (the user aircraft) and pass GROUP0 with GROUPID_IS_PRIORITY, so
 * GROUP0 is read as a priority rather than a notification group. Most toggles leave on/off logic
 * to the simulator. Prop deice and inertial separator instead choose an explicit on or off command
 * from cached flags. Aileron trim and flaps also update local fields and repaint pbMain, and the
 * gear and parking brake predicates stay dark below 5 volts of main bus power.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain
    {
        /// <summary>
        /// Every softkey press sends its event with data 0, because a press carries no value; only
        /// the event id differs between these methods.
        /// </summary>
        private void PressPfdSoftkey3()
        {
            // The null-conditional call means that with no open simconnect session the press is
            // dropped silently, with no event queued and no exception raised.
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_3, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey4()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_4, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey5()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_5, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey6()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_6, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey7()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_7, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey8()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_8, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey9()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_9, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey10()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_10, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey11()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_11, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressPfdSoftkey12()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_SK_12, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// The MFD softkeys follow the same pattern as the PFD ones, with their own G3K_MFD_SK
        /// event ids for keys 1 through 12.
        /// </summary>
        private void PressMfdSoftkey1()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_1, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey2()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_2, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey3()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_3, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey4()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_4, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey5()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_5, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey6()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_6, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey7()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_7, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey8()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_8, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey9()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_9, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey10()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_10, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey11()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_11, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressMfdSoftkey12()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MFD_SK_12, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Each TSC has three softkeys mapped here, sent with TSC1 or TSC2 event ids and no data.
        /// </summary>
        private void PressTsc1Softkey1()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC1_SK_1, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc1Softkey2()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC1_SK_2, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc1Softkey3()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC1_SK_3, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc2Softkey1()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC2_SK_1, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc2Softkey2()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC2_SK_2, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc2Softkey3()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC2_SK_3, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Autopilot mode buttons send a bare event and change no local field, so the engaged state
        /// shown elsewhere comes only from what the simulator reports back.
        /// </summary>
        private void ToggleApMaster()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_MASTER, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApHeadingHold()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_HDG_HOLD, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApNavHold()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_NAV1_HOLD, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApApproachHold()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_APR_HOLD, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTransfer()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_XFR, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApVerticalSpeedHold()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_VS_HOLD, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApFlightLevelChange()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_FLC, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleFlightDirector()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_FD, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApAltitudeHold()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_ALT, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApVnav()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_VNV, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApBackCourse()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_BC, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleApMach()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_MACH_TOGGLE, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void ToggleYawDamper()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_YAW_DAMPER, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// The event is sent only while _apWingLeveler reads 0, so this can engage the leveler but
        /// a press while it is already engaged sends nothing.
        /// </summary>
        private void EngageWingLeveler()
        {
            if (_apWingLeveler == 0)
            {
                simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_LVL, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }
        private void ToggleApBankLimit()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_AP_BANK_INC, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// The current heading indicator value is rounded and passed as event data so the bug jumps
        /// to it; for example 123.6 becomes 124. Math.Round rounds halves to even, so 122.5 gives
        /// 122.
        /// </summary>
        private void SyncHeadingBug()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_HDG_SYNC, (uint)Math.Round(_headingIndicator), SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Course direct events carry no data; the simulator supplies the course to use.
        /// </summary>
        private void SetCourse1Direct()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_CRS1_DIR, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void SetCourse2Direct()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_CRS2_DIR, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Top and bottom knob presses for TSC1 are separate events with no data.
        /// </summary>
        private void PressTsc1TopKnob()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC1_TKP, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void PressTsc1BottomKnob()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_TSC1_BKP, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Master warning and caution acknowledgements only send the event; the lit state is read
        /// back through IsMasterWarningActive and IsMasterCautionActive.
        /// </summary>
        private void AcknowledgeMasterWarning()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MASTER_WARN, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void AcknowledgeMasterCaution()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.G3K_MASTER_CAUT, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Trim moves one step of 328 and is clamped to plus or minus 16383, so about 50 presses go
        /// from centre to full deflection. Example: 16200 plus 328 is 16528, which clamps to 16383.
        /// The clamped value is stored before sending, so the next press starts from the limit.
        /// </summary>
        private void TrimAileronRight()
        {
            _aileronTrimPos = Math.Min(Math.Max(_aileronTrimPos + 328, -16383), 16383);
            SendAileronTrimSet(_aileronTrimPos);
            // The right indicator stays lit until 250 ms after the latest press, and each press
            // pushes that deadline forward.
            _ailTrimIndRightUntilUtc = DateTime.UtcNow.AddMilliseconds(250.0);
        }
        private void TrimAileronLeft()
        {
            // Left trim mirrors right: subtract 328, clamp to minus 16383, send, then light the
            // left indicator for 250 ms.
            _aileronTrimPos = Math.Min(Math.Max(_aileronTrimPos - 328, -16383), 16383);
            SendAileronTrimSet(_aileronTrimPos);
            _ailTrimIndLeftUntilUtc = DateTime.UtcNow.AddMilliseconds(250.0);
        }
        /// <summary>
        /// Indication compares the current UTC time with the deadline set by the last press. Until
        /// either trim method runs, the deadline fields keep whatever value they were given
        /// elsewhere.
        /// </summary>
        private bool IsAileronTrimLeftIndicated()
        {
            return DateTime.UtcNow < _ailTrimIndLeftUntilUtc;
        }
        private bool IsAileronTrimRightIndicated()
        {
            return DateTime.UtcNow < _ailTrimIndRightUntilUtc;
        }
        /// <summary>
        /// Airframe deice uses a simulator toggle event; the lit and on/off state comes from
        /// deiceActive, which is updated outside these methods.
        /// </summary>
        private void ToggleAirframeDeice()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.SWITCH_DEICE, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private bool IsDeiceOn()
        {
            return deiceActive;
        }
        private bool IsDeiceOff()
        {
            return !deiceActive;
        }
        private void ToggleWingLightsSwitch()
        {
            ToggleWingLights();
        }
        /// <summary>
        /// The wing lights read as on at half level or above, so 0.5 counts as on and 0.49 as off;
        /// the On and Off predicates are exact complements.
        /// </summary>
        private bool IsWingLightsOn()
        {
            return _lightingWing1 >= 0.5;
        }
        private bool IsWingLightsOff()
        {
            return _lightingWing1 < 0.5;
        }
        /// <summary>
        /// Rather than sending a toggle, this picks the opposite of the cached propDeiceActive
        /// flag. Two quick presses before the flag updates would send the same command twice.
        /// </summary>
        private void TogglePropDeice()
        {
            if (propDeiceActive)
            {
                SendPropDeiceOff();
            }
            else
            {
                SendPropDeiceOn();
            }
        }
        private bool IsPropDeiceOn()
        {
            return propDeiceActive;
        }
        private bool IsPropDeiceOff()
        {
            return !propDeiceActive;
        }
        /// <summary>
        /// The pitot heat and windshield switch methods delegate to toggle methods on the form;
        /// their predicates read the matching cached Active flags.
        /// </summary>
        private void TogglePitotHeatLeftSwitch()
        {
            TogglePitotHeatL();
        }
        private bool IsPitotHeatLeftOn()
        {
            return pitotHeatLActive;
        }
        private bool IsPitotHeatLeftOff()
        {
            return !pitotHeatLActive;
        }
        private void TogglePitotHeatRightSwitch()
        {
            TogglePitotHeatR();
        }
        private bool IsPitotHeatRightOn()
        {
            return pitotHeatRActive;
        }
        private bool IsPitotHeatRightOff()
        {
            return !pitotHeatRActive;
        }
        /// <summary>
        /// The inertial separator state is taken from antiIceEng1Active, and the command chosen is
        /// the opposite of that flag.
        /// </summary>
        private void ToggleInertSep()
        {
            if (antiIceEng1Active)
            {
                SendInertSepOff();
            }
            else
            {
                SendInertSepOn();
            }
        }
        private bool IsInertSepOn()
        {
            return antiIceEng1Active;
        }
        private bool IsInertSepOff()
        {
            return !antiIceEng1Active;
        }
        /// <summary>
        /// Lights test drives _ltsTestActive through SendLtsTest, which the Lit predicates below
        /// check.
        /// </summary>
        private void RunLightsTest()
        {
            SendLtsTest();
        }
        private void ToggleWindshieldDeiceSwitch()
        {
            ToggleWindshieldDeice();
        }
        private bool IsWindshieldDeiceOn()
        {
            return windshieldDeiceActive;
        }
        private bool IsWindshieldDeiceOff()
        {
            return !windshieldDeiceActive;
        }
        /// <summary>
        /// A leg counts as down only at 100 percent or more and with main bus volts at least 5.0,
        /// so with the bus below 5 V all gear-down lights read off even with the gear extended.
        /// </summary>
        private bool IsLeftGearDown()
        {
            return mainBusVolts >= 5.0 && gearLeftPercent >= 100;
        }
        private bool IsNoseGearDown()
        {
            return mainBusVolts >= 5.0 && gearNosePercent >= 100;
        }
        private bool IsRightGearDown()
        {
            return mainBusVolts >= 5.0 && gearRightPercent >= 100;
        }
        /// <summary>
        /// Each Lit predicate is true either from its own state or while the lights test is active,
        /// so the test lights every annunciator at once. The airframe deice values use the same 0.5
        /// threshold as the wing lights.
        /// </summary>
        private bool IsAirframeDeiceLit()
        {
            return _airframeDeice >= 0.5 || _ltsTestActive;
        }
        private bool IsAirframeDeice2Lit()
        {
            return _airframeDeice2 >= 0.5 || _ltsTestActive;
        }
        private bool IsPropDeiceLit()
        {
            return propDeiceActive || _ltsTestActive;
        }
        private bool IsWindshieldDeiceLit()
        {
            return windshieldDeiceActive || _ltsTestActive;
        }
        /// <summary>
        /// This returns exactly the same condition as IsWindshieldDeiceLit, so both windshield
        /// lamps always agree.
        /// </summary>
        private bool IsWindshieldDeiceLit2()
        {
            return windshieldDeiceActive || _ltsTestActive;
        }
        private void ToggleParkingBrake()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.SWITCH_PBRAKE, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            // The repaint is requested straight after sending, but the drawn state depends on
            // pbrakeActive, which this method does not change.
            pbMain.Invalidate();
        }
        private bool IsParkingBrakeSet()
        {
            // As with the gear lights, the parking brake reads as set only with at least 5 V on
            // the main bus.
            return mainBusVolts >= 5.0 && pbrakeActive;
        }
        /// <summary>
        /// Gear up and down send distinct events with no data; progress is tracked through the
        /// three gear percent fields.
        /// </summary>
        private void GearUp()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.LGEAR_UP, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        private void GearDown()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.LGEAR_DN, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        /// <summary>
        /// Without bus power the transit light is off. Otherwise it is on when any leg is strictly
        /// between 0 and 100 percent. Example: left 100, nose 100, right 40 gives true; all three
        /// at 0 or all at 100 gives false.
        /// </summary>
        private bool IsGearInTransit()
        {
            if (mainBusVolts < 5.0)
            {
                return false;
            }
            if ((gearLeftPercent <= 0 || gearLeftPercent >= 100) && (gearNosePercent <= 0 || gearNosePercent >= 100))
            {
                return gearRightPercent > 0 && gearRightPercent < 100;
            }
            return true;
        }
        private void FlapsUp()
        {
            // Setting the direction to minus 1 and repainting before sending lets the panel show
            // the up animation at once.
            _g3kFlapsAnimDir = -1;
            pbMain.Invalidate();
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.FLAPS_SWITCH_UP, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            // After 150 ms the direction is reset to 0. The reset is marshalled back through
            // BeginInvoke because the continuation runs off the UI thread, where touching pbMain
            // directly is not allowed.
            Task.Delay(150).ContinueWith((Task _) => BeginInvoke(new Action(() =>
            {
                _g3kFlapsAnimDir = 0;
                pbMain.Invalidate();
            })));
        }
        /// <summary>
        /// This performs the same reset as the lambda in FlapsUp. Its Task parameter matches the
        /// ContinueWith callback shape, and it returns the IAsyncResult from BeginInvoke without
        /// waiting on it.
        /// </summary>
        private IAsyncResult EndFlapsUpAnimation(Task task)
        {
            return BeginInvoke(new Action(() =>
            {
                _g3kFlapsAnimDir = 0;
                pbMain.Invalidate();
            }));
        }
        private void FlapsDown()
        {
            // Flaps down mirrors flaps up with direction plus 1 and the down switch event, again
            // cleared after 150 ms on the UI thread.
            _g3kFlapsAnimDir = 1;
            pbMain.Invalidate();
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.FLAPS_SWITCH_DN, 0u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            Task.Delay(150).ContinueWith((Task _) => BeginInvoke(new Action(() =>
            {
                _g3kFlapsAnimDir = 0;
                pbMain.Invalidate();
            })));
        }
        /// <summary>
        /// Same reset as EndFlapsUpAnimation; both set the direction to 0, whichever way the flaps
        /// moved.
        /// </summary>
        private IAsyncResult EndFlapsDownAnimation(Task task)
        {
            return BeginInvoke(new Action(() =>
            {
                _g3kFlapsAnimDir = 0;
                pbMain.Invalidate();
            }));
        }
        /// <summary>
        /// Any nonzero value counts as active, so the caution and warning fields are treated as
        /// flags rather than counts.
        /// </summary>
        private bool IsMasterCautionActive()
        {
            return _masterCautionActive != 0;
        }
        private bool IsMasterWarningActive()
        {
            return _masterWarningActive != 0;
        }
        /// <summary>
        /// The fixed value 2 is sent as event data, so this sets one selector position directly
        /// instead of stepping through positions.
        /// </summary>
        private void SetFuelSelectorPosition2()
        {
            simconnect?.TransmitClientEvent(0u, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, 2u, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
    }
}
