/*
 * Holds part of the main form: a table of simulator values polled at a low rate, small state
 * queries for calibration, G3000 and audio panels, and handlers for keys, window regions and
 * translated mouse events. The poll table pairs each request ID with its data definition, in the
 * order the entries are written. F12 toggles calibration mode. While it is on, the zoom box edits
 * overlay zoom sizes and saves them through ExportCalibrationPositions. The audio queries read
 * form fields, and the two receive queries also honor the receive-all flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using HidSharp;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Static, so one flag is shared by every frmMain instance and read through the class
        /// itself; it starts false.
        /// </summary>
        internal static bool IsDemoMode = false;

        #region low-frequency polls
        /// <summary>
        /// Each tuple links a REQUESTS value to the DEFINITIONS value that describes its reply
        /// data. Element order is the written order, which matters for the crashbar group further
        /// down. The array reference is static readonly, so it is fixed and shared by every form
        /// instance.
        /// </summary>
        static readonly (REQUESTS, DEFINITIONS)[] _lowFreqPolls = {
            (REQUESTS.RequestParkingBrake,     DEFINITIONS.ParkingBrakeRead),
            (REQUESTS.RequestBatteryVoltage,   DEFINITIONS.BatteryVoltageRead),
            (REQUESTS.RequestFuelSelLeft,      DEFINITIONS.FuelSelLeftRead),
            (REQUESTS.RequestFuelSelRight,     DEFINITIONS.FuelSelRightRead),
            (REQUESTS.RequestPropRpm1,         DEFINITIONS.PropRpm1Read),
            (REQUESTS.RequestPropRpm2,         DEFINITIONS.PropRpm2Read),
            // DA40
            (REQUESTS.RequestDA40FuelTankSelector,  DEFINITIONS.DA40FuelTankSelectorRead),
            (REQUESTS.RequestDA40FuelTankSelector2, DEFINITIONS.DA40FuelTankSelector2Read),
            (REQUESTS.RequestDA40FuelTankSelector3, DEFINITIONS.DA40FuelTankSelector3Read),
            (REQUESTS.RequestDA40FuelTankSelector4, DEFINITIONS.DA40FuelTankSelector4Read),
            // C400
            (REQUESTS.RequestC400JunctionSetting, DEFINITIONS.C400JunctionSettingRead),
            // DA62
            (REQUESTS.RequestDA62AvionicsLineConn, DEFINITIONS.DA62AvionicsLineConnRead),
            // C172
            (REQUESTS.RequestC172Avionics1LineConn, DEFINITIONS.C172Avionics1LineConnRead),
            (REQUESTS.RequestC172Avionics2LineConn, DEFINITIONS.C172Avionics2LineConnRead),
            (REQUESTS.RequestC172PanelLightPot,     DEFINITIONS.C172PanelLightPotRead),
            // Caravan
            (REQUESTS.RequestCaravanAvionics1LineConn, DEFINITIONS.CaravanAvionics1LineConnRead),
            (REQUESTS.RequestCaravanAvionics2LineConn, DEFINITIONS.CaravanAvionics2LineConnRead),
            (REQUESTS.RequestCaravanAltGen2LineConn,   DEFINITIONS.CaravanAltGen2LineConnRead),
            // Misc switches
            (REQUESTS.RequestDA62EngineMaster1,       DEFINITIONS.DA62EngineMaster1Read),
            (REQUESTS.RequestDA62EngineMaster2,       DEFINITIONS.DA62EngineMaster2Read),
            (REQUESTS.RequestDA40EssentialBus2,       DEFINITIONS.DA40EssentialBus2Read),
            (REQUESTS.RequestDA40BusConnOn3,          DEFINITIONS.DA40BusConnOn3Read),
            (REQUESTS.RequestDA40CircuitSwitch7,      DEFINITIONS.DA40CircuitSwitch7Read),
            (REQUESTS.RequestDA40EngineMaster1,       DEFINITIONS.DA40EngineMaster1Read),
            (REQUESTS.RequestCirrusDeiceMaster,       DEFINITIONS.CirrusDeiceMasterRead),
            (REQUESTS.RequestC408FuelPump4,           DEFINITIONS.C408FuelPump4Read),
            (REQUESTS.RequestC408Ignition1,           DEFINITIONS.C408Ignition1Read),
            (REQUESTS.RequestC408Ignition2,           DEFINITIONS.C408Ignition2Read),
            (REQUESTS.RequestCaravanIgnition1,        DEFINITIONS.CaravanIgnition1Read),
            (REQUESTS.RequestCaravanStarter1,         DEFINITIONS.CaravanStarter1Read),
            (REQUESTS.RequestCaravanDeice,            DEFINITIONS.CaravanDeiceRead),
            (REQUESTS.RequestBonanzaAntiIcePos,       DEFINITIONS.BonanzaAntiIcePosRead),
            (REQUESTS.RequestTbmCrashbar2024,         DEFINITIONS.TbmCrashbar2024Read),
            (REQUESTS.RequestTbmElecSource2024,       DEFINITIONS.TbmElecSource2024Read),
            (REQUESTS.RequestTbmElecGenerator2024,    DEFINITIONS.TbmElecGenerator2024Read),
            (REQUESTS.RequestTbmFuelSelection2024,    DEFINITIONS.TbmFuelSelection2024Read),
            (REQUESTS.RequestTbmApTrim2024,           DEFINITIONS.TbmApTrim2024Read),
            (REQUESTS.RequestTbmDeiceCycle1_2024,     DEFINITIONS.TbmDeiceCycle1_2024Read),
            (REQUESTS.RequestTbmDeiceCycle2_2024,     DEFINITIONS.TbmDeiceCycle2_2024Read),
            (REQUESTS.RequestTbmInertSep2024,         DEFINITIONS.TbmInertSep2024Read),
            // Lighting
            (REQUESTS.RequestLightBeacon,    DEFINITIONS.LightBeaconRead),
            (REQUESTS.RequestLightLand,      DEFINITIONS.LightLandRead),
            (REQUESTS.RequestLightTaxi,      DEFINITIONS.LightTaxiRead),
            (REQUESTS.RequestLightNav,       DEFINITIONS.LightNavRead),
            (REQUESTS.RequestLightStrobe,    DEFINITIONS.LightStrobeRead),
            (REQUESTS.RequestLightRecogn,    DEFINITIONS.LightRecognRead),
            (REQUESTS.RequestLightPanel,     DEFINITIONS.LightPanelRead),
            (REQUESTS.RequestLightLogo,      DEFINITIONS.LightLogoRead),
            (REQUESTS.RequestLightingLogo1,  DEFINITIONS.LightingLogo1Read),
            (REQUESTS.RequestLightingWing1,  DEFINITIONS.LightingWing1Read),

            (REQUESTS.RequestMasterBattery,   DEFINITIONS.MasterBatteryRead),
            (REQUESTS.RequestAvionics1,       DEFINITIONS.Avionics1Read),
            (REQUESTS.RequestAvionics2,       DEFINITIONS.Avionics2Read),
            (REQUESTS.RequestAltGen1,         DEFINITIONS.AltGen1Read),
            (REQUESTS.RequestAltGen2,         DEFINITIONS.AltGen2Read),
            (REQUESTS.RequestIgn1Left,        DEFINITIONS.Ign1LeftRead),
            (REQUESTS.RequestIgn1Right,       DEFINITIONS.Ign1RightRead),
            (REQUESTS.RequestIgn1Starter,     DEFINITIONS.Ign1StarterRead),
            (REQUESTS.RequestIgn2Left,        DEFINITIONS.Ign2LeftRead),
            (REQUESTS.RequestIgn2Right,       DEFINITIONS.Ign2RightRead),
            (REQUESTS.RequestIgn2Starter,     DEFINITIONS.Ign2StarterRead),
            (REQUESTS.RequestFuelPump1,       DEFINITIONS.FuelPump1Read),
            (REQUESTS.RequestFuelPump2,       DEFINITIONS.FuelPump2Read),
            (REQUESTS.RequestFuelPump1_2024,   DEFINITIONS.FuelPump1_2024Read),
            (REQUESTS.RequestFuelPump2_2024,   DEFINITIONS.FuelPump2_2024Read),
            (REQUESTS.RequestFuelPumpIdx3_2024, DEFINITIONS.FuelPumpIdx3_2024Read),
            (REQUESTS.RequestCom1,            DEFINITIONS.Com1Read),
            (REQUESTS.RequestCom2,            DEFINITIONS.Com2Read),
            (REQUESTS.RequestComReceiveAll,   DEFINITIONS.ComReceiveAllRead),
            (REQUESTS.RequestDmeSound,        DEFINITIONS.DmeSoundRead),
            (REQUESTS.RequestSpkrSound,       DEFINITIONS.SpkrSoundRead),
            (REQUESTS.RequestMkrMute,         DEFINITIONS.MkrMuteRead),
            (REQUESTS.RequestNav1Sound,       DEFINITIONS.Nav1SoundRead),
            (REQUESTS.RequestAdfSound,        DEFINITIONS.AdfSoundRead),
            (REQUESTS.RequestNav2Sound,       DEFINITIONS.Nav2SoundRead),
            (REQUESTS.RequestApVsHold,        DEFINITIONS.ApVsHoldRead),
            (REQUESTS.RequestApFlcActive,     DEFINITIONS.ApFlcActiveRead),
            (REQUESTS.RequestApWingLeveler,   DEFINITIONS.ApWingLevelerRead),
            (REQUESTS.RequestApHdgLock,       DEFINITIONS.ApHdgLockRead),
            (REQUESTS.RequestApAprHold,       DEFINITIONS.ApAprHoldRead),
            (REQUESTS.RequestApGsHold,        DEFINITIONS.ApGsHoldRead),
            (REQUESTS.RequestApNav1Lock,      DEFINITIONS.ApNav1LockRead),
            (REQUESTS.RequestApFdActive,      DEFINITIONS.ApFdActiveRead),
            (REQUESTS.RequestApAltLock,       DEFINITIONS.ApAltLockRead),
            (REQUESTS.RequestApVnavBtn,       DEFINITIONS.ApVnavBtnRead),
            (REQUESTS.RequestApYawDamper,     DEFINITIONS.ApYawDamperRead),
            (REQUESTS.RequestApBcHold,        DEFINITIONS.ApBcHoldRead),
            (REQUESTS.RequestXfrPushL,        DEFINITIONS.XfrPushLRead),
            (REQUESTS.RequestMasterCautionActive, DEFINITIONS.MasterCautionActiveRead),
            (REQUESTS.RequestMasterWarningActive, DEFINITIONS.MasterWarningActiveRead),
            (REQUESTS.RequestElecStarter,     DEFINITIONS.ElecStarterRead),
            (REQUESTS.RequestElecIgnition,    DEFINITIONS.ElecIgnitionRead),
            (REQUESTS.RequestApDisengaged,      DEFINITIONS.ApDisengagedRead),
            (REQUESTS.RequestRudderTrimDisabled, DEFINITIONS.RudderTrimDisabledRead),
            (REQUESTS.RequestAileronTrimDisabled,DEFINITIONS.AileronTrimDisabledRead),
            (REQUESTS.RequestPropDeice,          DEFINITIONS.PropDeiceRead),
            (REQUESTS.RequestWindshieldDeice,    DEFINITIONS.WindshieldDeiceRead),
            (REQUESTS.RequestPitot1,             DEFINITIONS.Pitot1Read),
            (REQUESTS.RequestPitot2,             DEFINITIONS.Pitot2Read),
            (REQUESTS.RequestAntiIce1,           DEFINITIONS.AntiIce1Read),
            (REQUESTS.RequestGearCenter,         DEFINITIONS.GearCenterRead),
            (REQUESTS.RequestGearLeft,           DEFINITIONS.GearLeftRead),
            (REQUESTS.RequestGearRight,          DEFINITIONS.GearRightRead),
            (REQUESTS.RequestGearHandle,         DEFINITIONS.GearHandleRead),
            (REQUESTS.RequestDisplayBackupActive,DEFINITIONS.DisplayBackupActiveRead),
            // The crashbar first: the source and generator replies are checked against it.
            (REQUESTS.RequestElecCrashbarState,  DEFINITIONS.ElecCrashbarStateRead),
            (REQUESTS.RequestElecSourceSwitch,   DEFINITIONS.ElecSourceSwitchRead),
            (REQUESTS.RequestElecGeneratorSwitch,DEFINITIONS.ElecGeneratorSwitchRead),
            (REQUESTS.RequestKap140State,        DEFINITIONS.Kap140StateRead),
            (REQUESTS.RequestApMaxBank,          DEFINITIONS.ApMaxBankRead),
            (REQUESTS.RequestGyro,               DEFINITIONS.GyroRead),
            (REQUESTS.RequestDeice,              DEFINITIONS.DeiceRead),
            (REQUESTS.RequestPitotHeatSwitch,    DEFINITIONS.PitotHeatSwitchRead),
            (REQUESTS.RequestNumEngines,         DEFINITIONS.NumEnginesRead),
            (REQUESTS.RequestCowlFlapL,          DEFINITIONS.CowlFlapLRead),
            (REQUESTS.RequestCowlFlapR,          DEFINITIONS.CowlFlapRRead),
            (REQUESTS.RequestCameraState,        DEFINITIONS.CameraStateRead),
            (REQUESTS.RequestElecFuelPump,       DEFINITIONS.ElecFuelPumpRead),
            (REQUESTS.RequestPropLeverPos,       DEFINITIONS.PropLeverPosRead),
            (REQUESTS.RequestFuelValve,          DEFINITIONS.FuelValveRead),
            (REQUESTS.RequestApMaster,           DEFINITIONS.ApMasterRead),
            (REQUESTS.RequestAileronTrimFrac,    DEFINITIONS.AileronTrimFracRead),
            (REQUESTS.RequestIsDeiceAirframe,    DEFINITIONS.IsDeiceAirframeRead),
            (REQUESTS.RequestIsDeiceAirframe2,   DEFINITIONS.IsDeiceAirframe2Read),
            (REQUESTS.RequestThrottleLeverPos,   DEFINITIONS.ThrottleLeverPosRead),
            (REQUESTS.RequestFuelTankSelector1,  DEFINITIONS.FuelTankSelector1Read),
            (REQUESTS.RequestFuelTankSelector2,  DEFINITIONS.FuelTankSelector2Read),
            (REQUESTS.RequestFlapsHandleIndex,   DEFINITIONS.FlapsHandleIndexRead),
        };
        #endregion

        private bool IsG3000Active()
        {
            // Reads the _g3000Active field directly; no other condition is checked.
            return _g3000Active;
        }

        /// <summary>
        /// True when either calibration mode or the G3000 layout is on; for example,
        /// calibrationMode false and _g3000Active true gives true.
        /// </summary>
        private bool IsCalibrationOrG3000Active()
        {
            return calibrationMode || _g3000Active;
        }

        private void HandleCalibrationToggleKey(KeyEventArgs e)
        {
            // Only F12 is acted on; any other key passes through with no change, and the event is
            // not marked handled here.
            if (e.KeyCode == Keys.F12)
            {
                calibrationMode = !calibrationMode;
                // Selections are cleared both when entering and when leaving calibration, so a new
                // session starts with nothing selected and no stale zoom editor showing.
                calibSelectedBtn = null;
                calibSelectedTri = null;
                calibSelectedOverlay = null;
                calibZoomBox.Visible = false;
                // Invalidate requests a repaint of pbMain, so the calibration drawing appears or
                // disappears at once.
                pbMain.Invalidate();
            }
        }

        private void CalibZoomBox_KeyDown(object s, KeyEventArgs e)
        {
            // Enter and Escape both close the zoom editor; Escape only hides it, while Enter may
            // first apply the typed size.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                // Apply zoom only to overlays with same TypeKey as selected
                if (e.KeyCode == Keys.Enter && calibSelectedOverlay != null && int.TryParse(calibZoomBox.Text, out int val) && val > 10)
                {
                    // Example: text "120" parses to 120 and is applied; "10", "8" or "abc" fail
                    // the test above, and the box closes with no change. Nothing is applied either
                    // if no overlay is selected.
                    string selType = calibSelectedOverlay.TypeKey;
                    // Both the normal overlay list and the G3000 list are scanned, so every
                    // overlay sharing the selected TypeKey is resized together, whichever layout
                    // it belongs to.
                    foreach (var ov in overlayImages.Concat(g3000OverlayImages).Where(o => o.TypeKey == selType))
                    {
                        ov.ZoomWidth = val;
                        // Round overlays keep equal width and height; all others keep their
                        // existing height, so only their width changes.
                        if (ov.IsRound) ov.ZoomHeight = val;
                    }
                    // Writes the new sizes out; any exception is swallowed, so a failed export
                    // still lets the repaint and the hiding below run.
                    try { ExportCalibrationPositions(true); } catch { }
                    pbMain.Invalidate();
                }
                calibZoomBox.Visible = false;
                e.Handled = true;
                // Handled and SuppressKeyPress stop the key from going further; SuppressKeyPress
                // also keeps the KeyPress event from firing, so the text box does not process the
                // Enter or Escape itself.
                e.SuppressKeyPress = true;
            }
        }

        private bool IsCom1Active() { return com1Active; }
        /// <summary>
        /// The receive queries are true when the radio is selected or the receive-all flag is on;
        /// for example, com1Active false and comReceiveAll true makes IsCom1Receiving true while
        /// IsCom1Active stays false.
        /// </summary>
        private bool IsCom1Receiving() { return com1Active || comReceiveAll; }
        private bool IsCom2Active() { return com2Active; }
        private bool IsCom2Receiving() { return com2Active || comReceiveAll; }
        private bool IsDmeActive() { return dmeActive; }
        private bool IsNav1Active() { return nav1Active; }
        private bool IsNav2Active() { return nav2Active; }
        private bool IsSpkrActive() { return spkrActive; }
        /// <summary>
        /// The last two report mute state, so true means muted, unlike the Active queries above.
        /// </summary>
        private bool IsMkrMuted() { return mkrMute; }
        private bool IsAdfMuted() { return adfMute; }

        private void FrmMain_ShownDebug(object s, EventArgs e)
        {
            // Appends one line with the form bounds, window state and pbMain size to a text file.
            // The path is relative, so it resolves against the current working directory, and any
            // I/O error is ignored so showing the form is not interrupted.
            try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[DEMO DEBUG Shown] ThisBounds={Bounds} WindowState={WindowState} pbMainSize={pbMain.Size}"); } catch { }
        }

        /// <summary>
        /// Picks the G3000 region when that layout is active and the PFD region otherwise.
        /// </summary>
        private void ApplyRegionOnShown(object s, EventArgs e)
        { if (_g3000Active) ApplyG3000Region(); else ApplyPfdRegion(); }

        /// <summary>
        /// Makes the same choice as ApplyRegionOnShown.
        /// </summary>
        private void ApplyRegionOnMoveOrResize(object s, EventArgs e)
        { if (_g3000Active) ApplyG3000Region(); else ApplyPfdRegion(); }

        /// <summary>
        /// Each wrapper passes the mouse arguments through TranslateMouseEventArgs before calling
        /// the matching PbMain handler. Those handlers therefore only ever see the translated
        /// arguments, not the raw ones from the control.
        /// </summary>
        private void PbMainTranslated_MouseDown(object s, MouseEventArgs e) { PbMain_MouseDown(s, TranslateMouseEventArgs(e)); }
        private void PbMainTranslated_MouseMove(object s, MouseEventArgs e) { PbMain_MouseMove(s, TranslateMouseEventArgs(e)); }
        private void PbMainTranslated_MouseUp(object s, MouseEventArgs e) { PbMain_MouseUp(s, TranslateMouseEventArgs(e)); }
    }
}
