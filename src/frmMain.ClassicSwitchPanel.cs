/*
 * Adds the G1000 layout's switch panel to the main form. Drawn switch art and painted label and
 * cover boxes go into overlayImages, extra click hotspots go into mainSurface.Buttons, and the
 * trim zones and indicator positions go into frmMain fields. Each element carries a visibility
 * predicate and often a click action, all methods of frmMain, so one panel serves every aircraft
 * type by showing only what the current type has. Many elements share one position, for example
 * SW_ALT1 and SW_CARAVAN_GENERATOR_ON at 500,1200, and only their predicates decide which one
 * appears. The method only appends, so every call adds another full set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G1000 layout switch panel: overlayImages, hotspots, zones and indicators.
        private void BuildClassicSwitchPanel()
        {
            // Switch art is drawn while showWhen holds (null: always); its bounds take the click.
            // Overlays of one TypeKey share one size, since calibration resizes them together.
            void Art(string name, string typeKey, Image img, int x, int y, Func<bool> showWhen, Action onClick = null, Func<bool> onClickEnabled = null) =>
                overlayImages.Add(new OverlayImage { Name = name, TypeKey = typeKey, Img = img, BasePos = new Point(x, y), ZoomWidth = img.Width,
                                                     ShowWhen = showWhen, OnClick = onClick, OnClickEnabled = onClickEnabled });
            // Labels and covers are painted boxes with no image, shown only while showWhen holds.
            void Box(string name, string typeKey, int x, int y, int w, int h, Func<bool> showWhen) =>
                overlayImages.Add(new OverlayImage { Name = name, TypeKey = typeKey, BasePos = new Point(x, y), ZoomWidth = w, ZoomHeight = h, ShowWhen = showWhen });
            // Hotspots for the actions with no overlay of their own; x and y are the centre.
            void Spot(string name, int x, int y, int w, int h, Func<bool> showWhen, Action onClick) =>
                mainSurface.Buttons.Add(new UiButton { Name = name, BasePos = new Point(x, y), W = w, H = h, ShowWhen = showWhen, OnClick = onClick });

            // Every toggle, knob and lamp overlay refers to the same loaded Image instance, each
            // with its own position and with ZoomWidth taken from that image's width.
            Image toggle = LoadOverlayImage("sw_toggle.png");
            Image knob = LoadOverlayImage("sw_knob.png");
            Image lamp = LoadOverlayImage("sw_lamp.png");

            // Magneto keys, turned by the left or right half of the knob.
            Art("SW_IGNITION", "sw_knob", knob, 100, 1200, null);
            // The second key knob's art has a null predicate and is always drawn; on some types it
            // is hidden by SW_CIRRUS_COVER_RELIEF_2, which covers 90,1440 to 290,1620.
            Art("SW_IGNITION2", "sw_knob", knob, 100, 1450, null);
            // Spot takes centre coordinates, so this half spans x 100 to 180 and y 1200 to 1360,
            // and the clockwise half beside it spans x 180 to 260.
            Spot("SW_IGNITION_CCW", 140, 1280, 80, 160, IsCirrusC400C172BaronOrBonanzaUi, OnIgnition1Ccw);
            Spot("SW_IGNITION_CW", 220, 1280, 80, 160, IsCirrusC400C172BaronOrBonanzaUi, OnIgnition1Cw);
            // The second key's halves are live only on the Baron G58, while the first key's halves
            // serve several types.
            Spot("SW_IGNITION2_CCW", 140, 1530, 80, 160, IsBaronG58, OnIgnition2Ccw);
            Spot("SW_IGNITION2_CW", 220, 1530, 80, 160, IsBaronG58, OnIgnition2Cw);

            // Row 1: electrical switches, art shown in the off position.
            Art("SW_MASTER_BATT", "sw_toggle", toggle, 330, 1200, MasterBatteryOffState, OnMasterBatteryToggle);
            // Alternator 1 and the Caravan generator art share one spot, and only the SW_ALT1 art
            // gets a click action, gated by IsAlternator1Available.
            Art("SW_ALT1", "sw_toggle", toggle, 500, 1200, AltGen1OffState, Alternator1Button, IsAlternator1Available);
            Art("SW_CARAVAN_GENERATOR_ON", "sw_toggle", toggle, 500, 1200, CaravanGeneratorOnState);
            // Reset and trip hotspots stack over the switch: centres at 1240 and 1320, each 80
            // high, give bands from 1200 to 1280 and from 1280 to 1360.
            Spot("SW_ALTGEN1_RESET", 540, 1240, 80, 80, IsAltGen1ResetEnabled, OnAltGen1Reset);
            Spot("SW_ALTGEN1_TRIP", 540, 1320, 80, 80, IsAltGen1OffEnabled, OnAltGen1Off);
            // The position labels step 60 pixels down (1205, 1265, 1325) beside the switch, from
            // reset through on to trip.
            Box("SW_CARAVAN_ALTGEN1_LBL_RESET", "lbl_pos", 585, 1205, 75, 30, IsCaravanAltGen1ResetLabelVisible);
            Box("SW_CARAVAN_ALTGEN1_LBL_ON", "lbl_pos", 585, 1265, 75, 30, IsCaravanAltGen1OnLabelVisible);
            Box("SW_CARAVAN_ALTGEN1_LBL_TRIP", "lbl_pos", 585, 1325, 75, 30, IsCaravanAltGen1TripLabelVisible);
            Box("SW_CARAVAN_GENERATOR_LBL", "lbl_2line", 470, 1370, 140, 80, IsCaravanGeneratorLabelVisible);
            Art("SW_ALT2", "sw_toggle", toggle, 670, 1200, AltGen2OffState, OnAltGen2Toggle);
            Box("SW_CARAVAN_ALTGEN2_LBL", "lbl_2line", 640, 1370, 140, 80, IsCaravanAltGen2LabelVisible);
            // The Caravan AltGen2 label and the DA40 essential bus label use the same box; only
            // their predicates choose between them.
            Box("SW_DA40_ESSBUS_LBL", "lbl_2line", 640, 1370, 140, 80, IsDA40EssBusLabelVisible);
            Art("SW_AVIONICS1", "sw_toggle", toggle, 840, 1200, Avionics1OffState, Avionics1Button);
            Art("SW_AVIONICS2", "sw_toggle", toggle, 1010, 1200, Avionics2OffState, Avionics2Button, IsAvionics2Available);

            // Row 2: engine masters (ignition on the Caravan), starters and fuel pumps.
            Art("SW_ENGINE_MASTER1", "sw_toggle", toggle, 330, 1510, IsStarter1IgnitionOn, EngineMaster1Toggle, HasCustomIgnition1Ui);
            // The DA62 cover and label sit just above (y 1460) and below (y 1680) the master
            // switch art at y 1510, each 140 wide from x 300.
            Box("SW_DA62_MASTER_COVER", "cover_switch", 300, 1460, 140, 45, IsMaster1CoverVisible);
            Box("SW_DA62_MASTER_LBL", "lbl_switch", 300, 1680, 140, 45, IsMaster1LabelVisible);
            Box("SW_CARAVAN_IGNITION1_LBL_ON", "lbl_pos", 415, 1515, 75, 30, IsCaravanIgnitionOnLabelVisible);
            Box("SW_CARAVAN_IGNITION1_LBL_NORM", "lbl_pos", 415, 1635, 75, 30, IsCaravanIgnitionNormLabelVisible);
            Art("SW_ENGINE_MASTER2", "sw_toggle", toggle, 500, 1510, IsStarter2IgnitionOn, EngineMaster2Toggle);
            Box("SW_DA62_MASTER_COVER_2", "cover_switch", 470, 1460, 140, 45, IsDA62Master2CoverVisible);
            Box("SW_DA62_MASTER_LBL_2", "lbl_switch", 470, 1680, 140, 45, IsDA62Master2LabelVisible);

            Image starter = LoadOverlayImage("sw_starter.png");
            // Starter art sits 30 pixels lower than the toggles in this row (1540 against 1510)
            // and has its own TypeKey, so calibration sizes it apart from the toggles.
            Art("SW_STARTER1", "sw_starter", starter, 660, 1540, StarterUsesNormalToggle, ActivateStarter1Button, IsStarter1Enabled);
            // These two toggle arts show the Caravan starter's upper and lower positions and are
            // given no click action, so input comes from the two hotspots below.
            Art("SW_CARAVAN_STARTER1_POS2", "sw_toggle", toggle, 670, 1510, IsStarter1UpActive);
            Art("SW_CARAVAN_STARTER1_POS1", "sw_toggle", toggle, 670, 1510, IsStarter1DownActive);
            Spot("SW_CARAVAN_STARTER_LEFT", 710, 1550, 100, 80, IsCaravan3PosStarterUi, CaravanStarterLeft);
            // The right half has its own enabled predicate, while the left half is live whenever
            // the three-position starter UI is.
            Spot("SW_CARAVAN_STARTER_RIGHT", 710, 1630, 100, 80, IsCaravanStarterRightEnabled, CaravanStarterRight);
            Box("SW_CARAVAN_STARTER1_LBL_START", "lbl_pos", 765, 1515, 75, 30, IsCaravanStarterStartLabelVisible);
            Box("SW_CARAVAN_STARTER1_LBL_OFF", "lbl_pos", 765, 1575, 75, 30, IsCaravanStarterOffLabelVisible);
            Box("SW_CARAVAN_STARTER1_LBL_MOTOR", "lbl_pos", 765, 1635, 75, 30, IsCaravanStarterMotorLabelVisible);
            // Starter 2 art is always drawn; on the DA40, SW_DA40_COVER_RELIEF_4 at 850,1500
            // covers it while its predicate holds.
            Art("SW_STARTER2", "sw_starter", starter, 860, 1540, null, ActivateStarter2Button, IsStarter2Enabled);

            // Pumps: a toggle over the whole switch, or up/down halves for the 3-state schemes
            // (state 0 up, 1 centre, 2 down). The labels read top to bottom.
            Art("SW_FUELPUMP1", "sw_toggle", toggle, 1010, 1510, IsFuelPump1DownActive, ActivateFuelPump1Button, IsFuelPump1ToggleEnabled);
            Art("SW_FUELPUMP1_MID", "sw_toggle", toggle, 1010, 1510, IsFuelPump1NeutralActive);
            Spot("SW_FUELPUMP1_UP", 1050, 1550, 80, 80, IsFuelPump1UpEnabled, FuelPump1UpClick);
            Spot("SW_FUELPUMP1_DN", 1050, 1630, 80, 80, IsFuelPump1DownEnabled, FuelPump1DownClick);
            Box("SW_CARAVAN_FUELBOOST_LBL", "lbl_wide", 980, 1460, 200, 45, IsCaravanFuelBoostLabelVisible);
            // The Bonanza, Baron, Cirrus and Caravan label sets all use the same three slots at x
            // 1095 (y 1515, 1575, 1635); only their predicates decide which set is shown.
            Box("SW_BONANZA_FUELPUMP_LBL_HI", "lbl_pos", 1095, 1515, 75, 30, IsBonanzaPumpHiLabelVisible);
            Box("SW_BONANZA_FUELPUMP_LBL_LO", "lbl_pos", 1095, 1575, 75, 30, IsBonanzaPumpLoLabelVisible);
            Box("SW_BONANZA_FUELPUMP_LBL_OFF", "lbl_pos", 1095, 1635, 75, 30, IsBonanzaPumpOffLabelVisible);
            Box("SW_BARON_FUELPUMP1_LBL_HI", "lbl_pos", 1095, 1515, 75, 30, IsBaronPump1HiLabelVisible);
            Box("SW_BARON_FUELPUMP1_LBL_LO", "lbl_pos", 1095, 1575, 75, 30, IsBaronPump1LoLabelVisible);
            Box("SW_BARON_FUELPUMP1_LBL_OFF", "lbl_pos", 1095, 1635, 75, 30, IsBaronPump1OffLabelVisible);
            Box("SW_CIRRUS_FUELPUMP_LBL_BOOST", "lbl_pos", 1095, 1515, 75, 30, IsCirrusPumpBoostLabelVisible);
            Box("SW_CIRRUS_FUELPUMP_LBL_OFF", "lbl_pos", 1095, 1575, 75, 30, IsCirrusPumpOffLabelVisible);
            Box("SW_CIRRUS_FUELPUMP_LBL_PRIME", "lbl_pos", 1095, 1635, 75, 30, IsCirrusPumpPrimeLabelVisible);
            Box("SW_CARAVAN_FUELBOOST_LBL_ON", "lbl_pos", 1095, 1515, 75, 30, IsCaravanFuelBoostOnLabelVisible);
            Box("SW_CARAVAN_FUELBOOST_LBL_NORM", "lbl_pos", 1095, 1575, 75, 30, IsCaravanFuelBoostNormLabelVisible);
            Box("SW_CARAVAN_FUELBOOST_LBL_OFF", "lbl_pos", 1095, 1635, 75, 30, IsCaravanFuelBoostOffLabelVisible);
            Art("SW_FUELPUMP2", "sw_toggle", toggle, 1200, 1510, IsFuelPump2DownActive, ActivateFuelPump2Button, IsFuelPump2ToggleEnabled);
            Art("SW_FUELPUMP2_MID", "sw_toggle", toggle, 1200, 1510, IsFuelPump2NeutralActive);
            Spot("SW_FUELPUMP2_UP", 1240, 1550, 80, 80, IsFuelPump2UpEnabled, FuelPump2UpClick);
            Spot("SW_FUELPUMP2_DN", 1240, 1630, 80, 80, IsFuelPump2DownEnabled, FuelPump2DownClick);
            Box("SW_BARON_FUELPUMP2_LBL_HI", "lbl_pos", 1285, 1515, 75, 30, IsBaronPump2HiLabelVisible);
            Box("SW_BARON_FUELPUMP2_LBL_LO", "lbl_pos", 1285, 1575, 75, 30, IsBaronPump2LoLabelVisible);
            Box("SW_BARON_FUELPUMP2_LBL_OFF", "lbl_pos", 1285, 1635, 75, 30, IsBaronPump2OffLabelVisible);
            Box("SW_DA40_FUELTRANSF_LBL", "lbl_wide", 1140, 1680, 200, 45, IsDA40FuelTransferLabelVisible);
            // The Caravan has no second pump: its switch and labels are covered.
            Box("SW_CARAVAN_COVER_1", "cover_caravan", 1190, 1500, 100, 180, IsCaravanPump2Cover1Visible);
            Box("SW_CARAVAN_COVER_2", "cover_caravan", 1285, 1500, 100, 180, IsCaravanPump2Cover2Visible);

            // Row 3: lights, pitot heat, de-ice and cowl flaps.
            Art("SW_BEACON", "sw_toggle", toggle, 330, 1780, CanActivateBeacon, ActivateBeaconButton);
            Art("SW_LAND", "sw_toggle", toggle, 460, 1780, CanActivateLand, ActivateLandButton);
            Art("SW_TAXI", "sw_toggle", toggle, 590, 1780, CanActivateTaxi, ActivateTaxiButton);
            Art("SW_NAV", "sw_toggle", toggle, 720, 1780, CanActivateNav, ActivateNavButton);
            Art("SW_STROBE", "sw_toggle", toggle, 850, 1780, CanActivateStrobe, ActivateStrobeButton);
            Art("SW_RECOGN", "sw_toggle", toggle, 980, 1780, CanActivateRecogn, ActivateRecognButton);
            Art("SW_PANEL_LIGHT", "sw_toggle", toggle, 1110, 1780, IsPanelLightingOn, HandlePanelLightSwitchClick, SupportsPanelLightSwitch);
            Art("SW_PITOT", "sw_toggle", toggle, 1240, 1780, IsPitotHeatOn, HandlePitotHeatSwitchClick, SupportsPitotHeatSwitch);
            // The de-ice background has its own image and TypeKey and sits 10 pixels up and left
            // of the de-ice toggle at 1370,1780.
            Art("SW_DEICE_BG", "sw_deice_bg", LoadOverlayImage("sw_deice_bg.png"), 1360, 1770, SupportsDeiceBackgroundSprite);
            Art("SW_DEICE", "sw_toggle", toggle, 1370, 1780, IsDeiceDrawnOn, HandleDeiceSwitchClick);
            // Cowl flaps: closed is the panel itself; the upper half opens a step, the lower closes.
            Art("SW_COWL_L_MID", "sw_toggle", toggle, 1500, 1780, IsCowlFlapAutoClosed);
            Art("SW_COWL_L_OPEN", "sw_toggle", toggle, 1500, 1780, IsCowlFlapOpen);
            Spot("SW_COWL_L_UP", 1540, 1820, 80, 80, SupportsCowlFlapLeft, CowlFlapLeftAutoClosedClick);
            Spot("SW_COWL_L_DN", 1540, 1900, 80, 80, SupportsCowlFlapLeft, CowlFlapLeftOpenClosedClick);
            Art("SW_COWL_R_MID", "sw_toggle", toggle, 1630, 1780, IsCowlFlapRightAutoClosed);
            Art("SW_COWL_R_OPEN", "sw_toggle", toggle, 1630, 1780, IsCowlFlapRightOpen);
            // The left cowl flap hotspots share SupportsCowlFlapLeft, but the right side has
            // separate up and down predicates, so one direction on the right can be live without
            // the other.
            Spot("SW_COWL_R_UP", 1670, 1820, 80, 80, SupportsCowlFlapRightUp, CowlFlapRightAutoClosedClick);
            Spot("SW_COWL_R_DN", 1670, 1900, 80, 80, SupportsCowlFlapRightDown, CowlFlapRightOpenClosedClick);

            // Fuel: two selector knobs for the twins and the Caravan, one tank selector (under its
            // cover) for the listed single-engine types.
            Box("SW_SE_SELECTOR_COVER", "cover_se", 1650, 1150, 600, 430, IsSeSelectorCoverVisible);
            Box("SW_CARAVAN_FUELTANK_SELECTORS_LBL", "lbl_fueltank", 1780, 1175, 440, 110, IsCaravanFuelTankLabelVisible);
            Art("SW_FUEL1", "sw_knob", knob, 1800, 1330, IsFuelSelector1Visible);
            Art("SW_FUEL2", "sw_knob", knob, 2040, 1330, IsFuelSelector2Visible);
            Spot("SW_FUEL1_LEFT", 1840, 1410, 80, 160, IsFuel1LeftEnabled, OnFuel1Left);
            Spot("SW_FUEL1_RIGHT", 1920, 1410, 80, 160, IsFuel1RightEnabled, OnFuel1Right);
            Spot("SW_FUEL2_LEFT", 2080, 1410, 80, 160, IsFuel2LeftEnabled, OnFuel2Left);
            Spot("SW_FUEL2_RIGHT", 2160, 1410, 80, 160, IsFuel2RightEnabled, OnFuel2Right);
            // The single selector reuses the first twin knob's place and hotspot centres; the
            // predicates choose which set is in use.
            Art("SW_SE_SELECTOR", "sw_knob", knob, 1800, 1330, IsSeSelectorVisible);
            Spot("SW_SE_LEFT", 1840, 1410, 80, 160, IsSeSelectorLeftEnabled, StepSeSelectorLeft);
            Spot("SW_SE_RIGHT", 1920, 1410, 80, 160, IsSeSelectorRightEnabled, StepSeSelectorRight);
            // The three position labels sit left of, above and right of the knob (x 1680, 1795,
            // 1910).
            Box("SW_SE_LBL_1", "lbl_se", 1680, 1225, 170, 34, IsSeSelectorLabel1Visible);
            Box("SW_SE_LBL_2", "lbl_se", 1795, 1170, 170, 34, IsSeSelectorLabel2Visible);
            Box("SW_SE_LBL_3", "lbl_se", 1910, 1225, 170, 34, IsSeSelectorLabel3Visible);
            Box("SW_SE_TITLE_LBL", "lbl_se_title", 1660, 1525, 440, 45, IsSeSelectorTitleVisible);

            // Flaps lever and landing gear handle, moved by their upper and lower halves.
            Art("SW_FLAPS", "sw_flaps", LoadOverlayImage("sw_flaps.png"), 2300, 1560, null);
            Spot("SW_FLAPS_UP", 2360, 1620, 120, 110, null, FlapsUpButton);
            Spot("SW_FLAPS_DN", 2360, 1740, 120, 110, null, FlapsDownButton);
            // The handle art uses the same predicate as the up hotspot, so where gear up is
            // unavailable the handle is not drawn, while the down hotspot follows
            // IsGearDownAvailable.
            Art("SW_LGEAR", "sw_lgear", LoadOverlayImage("sw_lgear.png"), 2800, 1250, IsGearUpAvailable);
            Spot("SW_GEAR_UP", 2850, 1300, 110, 100, IsGearUpAvailable, GearUpButton);
            Spot("SW_GEAR_DN", 2850, 1410, 110, 100, IsGearDownAvailable, GearDownButton);
            // The nose lamp is at top centre, the left and right lamps 30 pixels to each side and
            // 60 below it, and the transit lamp below those, all sharing one image.
            Art("SW_GEAR_N_LAMP", "sw_lamp", lamp, 2950, 1250, GearNoseDownState);
            Art("SW_GEAR_L_LAMP", "sw_lamp", lamp, 2920, 1310, GearLeftDownState);
            Art("SW_GEAR_R_LAMP", "sw_lamp", lamp, 2980, 1310, GearRightDownState);
            Art("SW_GEAR_TRANSIT_LAMP", "sw_lamp", lamp, 2950, 1370, GearInTransitState);
            // The parking brake art is always drawn and gets a click action with no enabled
            // predicate; its lamp sits to the right.
            Art("SW_PBRAKE", "sw_pbrake", LoadOverlayImage("sw_pbrake.png"), 3150, 1300, null, OnParkingBrakeToggle);
            Art("SW_PBRAKE_LAMP", "sw_lamp", lamp, 3340, 1325, ParkingBrakeState);

            // Type titles.
            Box("SW_DA62_TITLE_LBL", "lbl_title", 3000, 1650, 440, 70, IsDA62TitleVisible);
            Box("SW_DA40_TITLE_LBL", "lbl_title", 3000, 1650, 440, 70, IsDA40TitleVisible);
            Box("SW_CARAVAN_TITLE_LBL", "lbl_title", 3000, 1650, 440, 70, IsCaravanTitleVisible);

            // Relief covers over the controls a type lacks, drawn above everything else.
            Box("SW_DA62_COVER_RELIEF", "relief_pair", 90, 1190, 200, 430, IsDA62);
            Box("SW_DA40_COVER_RELIEF", "relief_pair", 90, 1190, 200, 430, IsDA40);
            Box("SW_DA40_COVER_RELIEF_3", "relief_switch", 480, 1500, 120, 180, IsDA40Master2CoverVisible);
            Box("SW_DA40_COVER_RELIEF_4", "relief_switch", 850, 1500, 120, 180, IsDA40Starter2CoverVisible);
            Box("SW_C172_ALTGEN2_COVER", "relief_switch", 650, 1190, 120, 180, IsC172AltGen2CoverVisible);
            // The box spans x 290 to 620 and y 1455 to 1735, so it covers both engine masters
            // together with the DA62 covers, the DA62 labels and the Caravan ignition labels.
            Box("SW_CIRRUS_COVER_RELIEF", "relief_masters", 290, 1455, 330, 280, IsCirrusC400C172OrBonanzaUi);
            Box("SW_CIRRUS_COVER_RELIEF_2", "relief_knob", 90, 1440, 200, 180, IsBonanzaCaravanCirrusC400OrC172Ui);
            Box("SW_CARAVAN_COVER_IGNITION_R", "relief_knob", 90, 1190, 200, 180, IsCaravanIgnition2CoverVisible);
            // On the Bonanza G36 this covers only the second fuel knob at 2040,1330.
            Box("SW_BONANZA_FUELSEL_R_COVER", "relief_knob", 2020, 1300, 200, 180, IsBonanzaG36);

            // Trim wheels and the flaps and trim indicators beside them.
            flapsIndX = 2460;
            trimIndX = 2690;
            trimZoneBaseX = 2540; trimZoneBaseY = 1500;
            trimZone = new Rectangle(trimZoneBaseX, trimZoneBaseY, 100, 507);
            // The up arrow sits near the bottom (y 1965) and the down arrow near the top (y 1542),
            // both at x 2590; the margins at the two ends are equal, since 507 − 465 = 42.
            trimArrowUpPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 465);
            trimArrowDownPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 42);
            rudderTrimIndY = 1950;
            rudderTrimZoneBaseX = 2732; rudderTrimZoneBaseY = 1990;
            // The rudder trim zone is the pitch zone turned sideways: 507 by 100 from 2732,1990,
            // with arrows 42 pixels in from each end at x 2774 and 3197, both at y 2040.
            rudderTrimZone = new Rectangle(rudderTrimZoneBaseX, rudderTrimZoneBaseY, 507, 100);
            rudderTrimArrowLeftPos = new Point(rudderTrimZoneBaseX + 42, rudderTrimZoneBaseY + 50);
            rudderTrimArrowRightPos = new Point(rudderTrimZoneBaseX + 465, rudderTrimZoneBaseY + 50);
        }
    }
}
