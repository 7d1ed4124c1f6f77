using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G3000 (TBM 930) layout: g3000OverlayImages, zones and the throttle quadrant.
        private void BuildG3000Panel()
        {
            // An art overlay takes its size from its placeholder image. A hotspot has no image, so
            // it is never drawn, and its size is given. List order is click and draw order.
            OverlayImage Art(string name, string typeKey, string image, int x, int y, Action onClick = null, Func<bool> showWhen = null, bool round = false)
            {
                Image img = LoadOverlayImage(image);
                var ov = new OverlayImage { Name = name, TypeKey = typeKey, Img = img, BasePos = new Point(x, y), ZoomWidth = img.Width, OnClick = onClick, ShowWhen = showWhen, IsRound = round };
                g3000OverlayImages.Add(ov);
                return ov;
            }
            void Hotspot(string name, string typeKey, int x, int y, int w, int h, Action onClick)
            {
                g3000OverlayImages.Add(new OverlayImage { Name = name, TypeKey = typeKey, BasePos = new Point(x, y), ZoomWidth = w, ZoomHeight = h, OnClick = onClick });
            }
            // A three-position switch of the electrical panel: one image per position, and the
            // upper and lower half of the switch step it up or down.
            void Switch3(string name, int x, Func<bool> off, Func<bool> mid, Func<bool> high, Action up, Action down)
            {
                Art(name + "_OFF", "G3K_SWITCH", "g3k_switch_off.png", x, 1630, showWhen: off);
                Art(name + "_MID", "G3K_SWITCH", "g3k_switch_mid.png", x, 1630, showWhen: mid);
                Art(name + "_HIGH", "G3K_SWITCH", "g3k_switch_high.png", x, 1630, showWhen: high);
                Hotspot(name + "_UP", "G3K_SWITCH_HOT", x - 10, 1620, 80, 70, up);
                Hotspot(name + "_DN", "G3K_SWITCH_HOT", x - 10, 1690, 80, 70, down);
            }
            // A two-position switch of the de-ice panel: its ON and OFF images both toggle it.
            void Switch2(string name, int x, Func<bool> on, Func<bool> off, Action toggle)
            {
                Art(name + "_ON", "G3K_SWITCH", "g3k_switch_high.png", x, 1895, toggle, on);
                Art(name + "_OFF", "G3K_SWITCH", "g3k_switch_off.png", x, 1895, toggle, off);
            }

            // Annunciators and autopilot panel above the displays, below the SFS-monitor warning
            // at the top centre. The paint code draws each key's lamp just right of it.
            Art("G3K_MASTER_WARN", "G3K_MASTER", "g3k_master_warn.png", 300, 320, AcknowledgeMasterWarning, IsMasterWarningActive);
            Art("G3K_MASTER_CAUT", "G3K_MASTER", "g3k_master_caut.png", 500, 320, AcknowledgeMasterCaution, IsMasterCautionActive);
            Art("G3K_CRS1_PUSH", "G3K_ROUNDKEY", "g3k_round_key.png", 760, 327, SetCourse1Direct, round: true);
            Art("G3K_HDG_SYNC", "G3K_ROUNDKEY", "g3k_round_key.png", 3290, 327, SyncHeadingBug, round: true);
            (string name, Action click)[] apKeys =
            {
                ("G3K_AP_MASTER", ToggleApMaster), ("G3K_AP_FD", ToggleFlightDirector), ("G3K_AP_HDG_HOLD", ToggleApHeadingHold),
                ("G3K_AP_ALT", ToggleApAltitudeHold), ("G3K_AP_NAV1_HOLD", ToggleApNavHold), ("G3K_AP_VNV", ToggleApVnav),
                ("G3K_AP_APR_HOLD", ToggleApApproachHold),
                ("G3K_AP_BC", ToggleApBackCourse), ("G3K_AP_VS_HOLD", ToggleApVerticalSpeedHold), ("G3K_AP_FLC", ToggleApFlightLevelChange),
                ("G3K_AP_YAW_DMPR", ToggleYawDamper), ("G3K_AP_BANK_INC", ToggleApBankLimit), ("G3K_AP_MACH", ToggleApMach),
                ("G3K_AP_LVL", EngageWingLeveler)
            };
            // Seven keys above the PFD and seven above the MFD, with the AP wheel between them.
            for (int i = 0; i < apKeys.Length; i++)
                Art(apKeys[i].name, "G3K_APKEY", "g3k_ap_key.png", i < 7 ? 880 + 135 * i : 2040 + 135 * (i - 7), 365, apKeys[i].click);
            Art("G3K_XFR", "G3K_ROUNDKEY", "g3k_round_key.png", 3010, 327, PressTransfer, round: true);
            Art("G3K_CRS2_PUSH", "G3K_ROUNDKEY", "g3k_round_key.png", 3150, 327, SetCourse2Direct, round: true);
            Hotspot("G3K_AP_WHEEL_UP", "G3K_APWHEEL_HOT", 1885, 365, 70, 60, G3kApWheelUp);
            Hotspot("G3K_AP_WHEEL_DN", "G3K_APWHEEL_HOT", 1885, 745, 70, 60, G3kApWheelDown);

            // Softkeys under the PFD and the MFD (PFD2), twelve to a screen.
            Action[] pfd1Keys = { PressPfdSoftkey1, PressPfdSoftkey2, PressPfdSoftkey3, PressPfdSoftkey4, PressPfdSoftkey5, PressPfdSoftkey6,
                                  PressPfdSoftkey7, PressPfdSoftkey8, PressPfdSoftkey9, PressPfdSoftkey10, PressPfdSoftkey11, PressPfdSoftkey12 };
            Action[] pfd2Keys = { PressMfdSoftkey1, PressMfdSoftkey2, PressMfdSoftkey3, PressMfdSoftkey4, PressMfdSoftkey5, PressMfdSoftkey6,
                                  PressMfdSoftkey7, PressMfdSoftkey8, PressMfdSoftkey9, PressMfdSoftkey10, PressMfdSoftkey11, PressMfdSoftkey12 };
            for (int i = 0; i < 12; i++)
            {
                Art($"G3K_PFD1_SK{i + 1}", "G3K_SOFTKEY", "g3k_softkey.png", 211 + 133 * i, 1470, pfd1Keys[i]);
                Art($"G3K_PFD2_SK{i + 1}", "G3K_SOFTKEY", "g3k_softkey.png", 2051 + 133 * i, 1470, pfd2Keys[i]);
            }

            // Touch controllers: keys left of TSC1 with its two knobs, keys right of TSC2.
            Action[] tsc1Keys = { PressTsc1Softkey1, PressTsc1Softkey2, PressTsc1Softkey3 };
            Action[] tsc2Keys = { PressTsc2Softkey1, PressTsc2Softkey2, PressTsc2Softkey3 };
            for (int i = 0; i < 3; i++)
            {
                Art($"G3K_TSC1_SK{i + 1}", "G3K_TSCKEY", "g3k_tsc_key.png", 1745, 1660 + 80 * i, tsc1Keys[i]);
                Art($"G3K_TSC2_SK{i + 1}", "G3K_TSCKEY", "g3k_tsc_key.png", 3560, 1660 + 80 * i, tsc2Keys[i]);
            }
            Art("G3K_TSC1_TKP", "G3K_TSCKNOB", "g3k_tsc_knob.png", 1755, 1900, PressTsc1TopKnob, round: true);
            Art("G3K_TSC1_BKP", "G3K_TSCKNOB", "g3k_tsc_knob.png", 1755, 2000, PressTsc1BottomKnob, round: true);

            // Left of the PFD: aileron trim keys, lit while their indicator runs, under the
            // elevator trim wheel.
            Art("G3K_AILTRIM_L", "G3K_AILTRIM", "g3k_ailtrim_l.png", 20, 1330, TrimAileronLeft, IsAileronTrimLeftIndicated);
            Art("G3K_AILTRIM_R", "G3K_AILTRIM", "g3k_ailtrim_r.png", 110, 1330, TrimAileronRight, IsAileronTrimRightIndicated);

            // Between PFD and MFD: flaps and gear levers, each with up and down halves, the gear
            // lamps and the parking brake, the gear clear of the trial countdown.
            Art("G3K_FLAPS_SW", "G3K_FLAPS_SW", "g3k_flaps_lever.png", 1840, 835);
            Hotspot("G3K_FLAPS_UP", "G3K_FLAPS_HOT", 1830, 805, 100, 100, FlapsUp);
            Hotspot("G3K_FLAPS_DN", "G3K_FLAPS_HOT", 1830, 905, 100, 100, FlapsDown);
            Art("G3K_LGEAR_SW", "G3K_LGEAR_SW", "g3k_gear_lever.png", 1840, 1195);
            Hotspot("G3K_LGEAR_UP", "G3K_LEVER_HOT", 1830, 1140, 100, 110, GearUp);
            Hotspot("G3K_LGEAR_DN", "G3K_LEVER_HOT", 1830, 1250, 100, 110, GearDown);
            Art("G3K_GEAR_N_LT", "G3K_LAMP", "g3k_lamp.png", 1960, 1150, showWhen: IsNoseGearDown);
            Art("G3K_GEAR_L_LT", "G3K_LAMP", "g3k_lamp.png", 1935, 1200, showWhen: IsLeftGearDown);
            Art("G3K_GEAR_R_LT", "G3K_LAMP", "g3k_lamp.png", 1985, 1200, showWhen: IsRightGearDown);
            Art("G3K_GEAR_TRANSIT_LT", "G3K_LAMP", "g3k_lamp.png", 1960, 1250, showWhen: IsGearInTransit);
            Art("G3K_PBRAKE_SW", "G3K_PBRAKE_SW", "g3k_pbrake.png", 1845, 1370, ToggleParkingBrake);
            Art("G3K_PBRAKE_LT", "G3K_LAMP", "g3k_lamp.png", 1965, 1395, showWhen: IsParkingBrakeSet);

            // Electrical panel under the PFD. The crashbar image shows while it is off, over the
            // source and generator switches.
            Art("G3K_CRASHBAR_OFF", "G3K_CRASHBAR", "g3k_crashbar.png", 50, 1560, showWhen: CrashbarOffState);
            Hotspot("G3K_CRASHBAR_A", "G3K_CRASHBAR_HOT", 50, 1555, 115, 50, CrashbarToggleA);
            Hotspot("G3K_CRASHBAR_B", "G3K_CRASHBAR_HOT", 165, 1555, 115, 50, CrashbarToggleB);
            Switch3("G3K_SOURCE", 70, SourceSwitchOffState, SourceSwitchMidState, SourceSwitchHighState, SourceSwitchUp, SourceSwitchDown);
            Switch3("G3K_GENERATOR", 190, GeneratorSwitchOffState, GeneratorSwitchMidState, GeneratorSwitchHighState, GeneratorSwitchUp, GeneratorSwitchDown);
            Switch3("G3K_STARTER", 310, StarterOffState, StarterMidState, StarterHighState, StarterUp, StarterDown);
            Switch3("G3K_IGNITION", 430, IgnitionOffState, IgnitionMidState, IgnitionHighState, IgnitionUp, IgnitionDown);
            Switch3("G3K_FUELPUMP", 550, FuelPumpOffState, FuelPumpMidState, FuelPumpHighState, FuelPumpUp, FuelPumpDown);
            Switch3("G3K_APTRIM", 670, ApTrimOffState, ApTrimMidState, ApTrimHighState, ApTrimUp, ApTrimDown);
            Switch3("G3K_TAXILDG", 790, TaxiLandingLightOffState, TaxiLightState, LandingLightState, TaxiLandingLightUp, TaxiLandingLightDown);
            Art("G3K_PULSE_OFF", "G3K_SWITCH", "g3k_switch_off.png", 910, 1630, PulseLightToggle, PulseLightOffState);
            Art("G3K_NAV_OFF", "G3K_SWITCH", "g3k_switch_off.png", 1030, 1630, NavLightToggle, NavLightOffState);
            Art("G3K_STROBE_OFF", "G3K_SWITCH", "g3k_switch_off.png", 1150, 1630, StrobeToggle, StrobeOffState);
            Art("G3K_FUELSEL_MAN", "G3K_SWITCH", "g3k_switch_off.png", 1270, 1630, FuelSelectionToggle, FuelSelectionManualState);

            // De-ice panel below it, its lamps above the switches, then the lights test and the
            // rudder trim wheel.
            Art("G3K_DEICE_AIRFRAME_LT", "G3K_LAMP", "g3k_lamp.png", 55, 1840, showWhen: IsAirframeDeiceLit);
            Art("G3K_DEICE_AIRFRAME2_LT", "G3K_LAMP", "g3k_lamp.png", 105, 1840, showWhen: IsAirframeDeice2Lit);
            Art("G3K_DEICE_PROP_LT", "G3K_LAMP", "g3k_lamp.png", 200, 1840, showWhen: IsPropDeiceLit);
            Art("G3K_DEICE_WSHLD_LT", "G3K_LAMP", "g3k_lamp.png", 295, 1840, showWhen: IsWindshieldDeiceLit);
            Art("G3K_DEICE_WSHLD2_LT", "G3K_LAMP", "g3k_lamp.png", 345, 1840, showWhen: IsWindshieldDeiceLit2);
            Switch2("G3K_DEICE_AIRFRAME", 70, IsDeiceOn, IsDeiceOff, ToggleAirframeDeice);
            Switch2("G3K_DEICE_PROP", 190, IsPropDeiceOn, IsPropDeiceOff, TogglePropDeice);
            Switch2("G3K_DEICE_WSHLD", 310, IsWindshieldDeiceOn, IsWindshieldDeiceOff, ToggleWindshieldDeiceSwitch);
            Switch2("G3K_PITOT_L", 430, IsPitotHeatLeftOn, IsPitotHeatLeftOff, TogglePitotHeatLeftSwitch);
            Switch2("G3K_PITOT_R", 550, IsPitotHeatRightOn, IsPitotHeatRightOff, TogglePitotHeatRightSwitch);
            Switch2("G3K_INERT_SEP", 670, IsInertSepOn, IsInertSepOff, ToggleInertSep);
            Switch2("G3K_WING_LT", 790, IsWingLightsOn, IsWingLightsOff, ToggleWingLightsSwitch);
            Art("G3K_LTS_TEST", "G3K_PUSH", "g3k_push.png", 905, 1915, RunLightsTest, round: true);

            // Fuel selector between TSC1 and TSC2. The paint code turns the knob to the reported
            // tank and sizes it from its image, so calibration moves it but does not resize it.
            // Each position is a hotspot where the knob points for it.
            Art("G3K_FSEL_SW", "G3K_FSEL_SW", "g3k_fuel_selector.png", 2645, 1780, round: true).NoResize = true;
            Hotspot("G3K_FSEL_OFF", "G3K_FSEL_HOT", 2670, 1705, 70, 70, SetFuelSelectorPosition0);
            Hotspot("G3K_FSEL_RIGHT", "G3K_FSEL_HOT", 2592, 1838, 70, 70, SetFuelSelectorPosition3);
            Hotspot("G3K_FSEL_LEFT", "G3K_FSEL_HOT", 2747, 1841, 70, 70, SetFuelSelectorPosition2);

            // Throttle quadrant right of the MFD. The handle runs on the right rail (X 3734)
            // between high idle, low idle (its default) and cutoff, and on the left rail (X 3694)
            // around the taxi slider.
            Art("G3K_THR_TAXI", "G3K_THR_TAXI", "g3k_thr_taxi.png", 3638, 1080, ThrTaxiClick, ThrQuadrantVisibleA);
            Hotspot("G3K_THR_HIGHIDLE", "G3K_THR_STOP", 3780, 1080, 60, 70, ThrHighIdleClick);
            Art("G3K_THR_LOWIDLE", "G3K_THR_LOWIDLE", "g3k_thr_lowidle.png", 3780, 1250, ThrLowIdleClick, ThrQuadrantVisibleA);
            Hotspot("G3K_THR_CUTOFF", "G3K_THR_STOP", 3780, 1400, 60, 70, ThrCutoffClick);
            Art("G3K_THR_HANDLE", "G3K_THR_HANDLE", "g3k_thr_handle.png", 3734, 1250, showWhen: ThrQuadrantVisibleB);
            _thrHandleRightRailX = 3734;

            // Zones and indicators of the paint and mouse code: elevator trim wheel left of the
            // PFD, rudder trim wheel under the de-ice panel, AP wheel and flaps track between the
            // screens, and the LVL lamp beside its key.
            _g3kTrimZoneBaseX = 25;
            _g3kTrimZoneBaseY = 700;
            _g3kTrimZone = new Rectangle(_g3kTrimZoneBaseX, _g3kTrimZoneBaseY, 119, 603);
            _g3kTrimIndX = 175;
            _g3kRudderTrimZoneBaseX = 1050;
            _g3kRudderTrimZoneBaseY = 1960;
            _g3kRudderTrimZone = new Rectangle(_g3kRudderTrimZoneBaseX, _g3kRudderTrimZoneBaseY, 385, 76);
            _g3kRudderTrimIndY = 2075;
            g3kApSliderBaseX = 1905;
            g3kApSliderBaseY = 485;
            g3kApSliderZone = new Rectangle(g3kApSliderBaseX, g3kApSliderBaseY, 30, 200);
            g3kApSliderInputBaseX = 1885;
            g3kApSliderInputBaseY = 435;
            g3kApSliderInputZone = new Rectangle(g3kApSliderInputBaseX, g3kApSliderInputBaseY, 70, 300);
            // The flaps track starts at Y 450 plus the offset.
            _g3kFlapsIndX = 1985;
            _g3kFlapsIndYOffset = 360;
            _apLvlIndBaseX = 2955;
            _apLvlIndBaseY = 370;
            _apLvlIndW = 12;
            _apLvlIndH = 53;
            _apLvlIndRect = new Rectangle(_apLvlIndBaseX, _apLvlIndBaseY, _apLvlIndW, _apLvlIndH);
        }
    }
}
