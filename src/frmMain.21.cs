using HidSharp;
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// What to read, write, or subscribe to via SimConnect. Organized by groups.
        /// </summary>
        private enum DEFINITIONS
        {
            // Ensure unique enumeration for each item!
            // XPNDR_SET
            XPNDR_SET = 0,

            // SecondaryMonitor
            CameraState = 1,


            // PanelWriteTest:
            ElecSrcWrite, // = 2
            /// <summary>
            /// ElecSrcWrite and this member get 2 and 3 only because CameraState is fixed at 1. The
            /// trailing "= N" notes are kept by hand and the compiler does not check them.
            /// </summary>
            ElecGenWrite, // = 3
            ElecCrashbarWrite, // = 4
            ElecStarterWrite, // = 5
            ElecIgnitionWrite, // = 6
            APTrimWrite, // = 7 // need to write elevator trim as well if required
            AileronTrimWrite, // = 8
            LightingLogo1Write, // = 9
            FuelSelectionWrite, // = 10
            CondLeverCutoffWrite, // = 11
            PropLeverWrite, // = 12
            PropDeiceWrite, // = 13
            LtsTestWrite, // = 14

            // Generic RPN Client Data
            GenericRpnClientDataDef, // = 15



            // PanelReadTest:
            AircraftTitle, // = 16

            FlapsNumPosRead, // = 17
            FlapsHandleIndexRead, // = 18

            ElevatorTrimRead, // = 19
            RudderTrimRead, // = 20

            FuelTankSelector1Read, // = 21
            FuelTankSelector2Read, // = 22

            ThrottleLeverPosRead, // = 23

            LightBeaconRead, // = 24
            LightLandRead, // = 25
            LightTaxiRead, // = 26
            LightNavRead, // = 27
            LightStrobeRead, // = 28
            LightRecognRead, // = 29
            LightPanelRead, // = 30
            LightLogoRead, // = 31
            LightingLogo1Read, // = 32
            LightingWing1Read, // = 33

            ParkingBrakeRead, // = 34

            BatteryVoltageRead, // = 35

            FuelSelLeftRead, // = 36
            FuelSelRightRead, // = 37

            PropRpm1Read, // = 38
            PropRpm2Read, // = 39


            // More Panel Operating States
            DA40FuelTankSelectorRead, // = 40
            DA40FuelTankSelector2Read, // = 41
            DA40FuelTankSelector3Read, // = 42
            DA40FuelTankSelector4Read, // = 43

            C400JunctionSettingRead, // = 44

            DA62AvionicsLineConnRead, // = 45
            C172Avionics1LineConnRead, // = 46
            C172Avionics2LineConnRead, // = 47
            C172PanelLightPotRead, // = 48

            CaravanAvionics1LineConnRead, // = 49
            CaravanAvionics2LineConnRead, // = 50
            CaravanAltGen2LineConnRead, // = 51

            DA62EngineMaster1Read, // = 52
            DA62EngineMaster2Read, // = 53

            DA40EssentialBus2Read, // = 54
            DA40BusConnOn3Read, // = 55
            DA40CircuitSwitch7Read, // = 56
            DA40EngineMaster1Read, // = 57
            CirrusDeiceMasterRead, // = 58
            C408FuelPump4Read, // = 59

            C408Ignition1Read, // = 60
            C408Ignition2Read, // = 61
            CaravanIgnition1Read, // = 62
            CaravanStarter1Read, // = 63

            CaravanDeiceRead, // = 64

            BonanzaAntiIcePosRead, // = 65

            // TBM FBW 2024
            TbmCrashbar2024Read, // = 66
            TbmElecSource2024Read, // = 67
            TbmElecGenerator2024Read, // = 68
            TbmFuelSelection2024Read, // = 69
            TbmApTrim2024Read, // = 70
            TbmDeiceCycle1_2024Read, // = 71
            TbmDeiceCycle2_2024Read, // = 72
            TbmInertSep2024Read, // = 73



            // AnalogsSubscription
            MasterBatteryRead, // = 74
            Avionics1Read, // = 75
            /// <summary>
            /// Avionics2Read through FuelPumpIdx3_2024Read have fixed values, but the members
            /// before them are counted implicitly. Inserting one member anywhere above makes
            /// Avionics1Read 76, the same as Avionics2Read. C# accepts duplicate enum values, so
            /// that clash compiles without any error. Add new members at the end, or renumber the
            /// fixed ones together.
            /// </summary>
            Avionics2Read = 76,
            AltGen1Read = 77,
            AltGen2Read = 78,
            Ign1LeftRead = 79, // "Ignition Switch Left:1"
            Ign1RightRead = 80, // "Ignition Switch Right:1"
            Ign1StarterRead = 81, // "Ignition Switch Starter:1"
            Ign2LeftRead = 82, // "Ignition Switch Left:2"
            Ign2RightRead = 83, // "Ignition Switch Right:2"
            Ign2StarterRead = 84, // "Ignition Switch Starter:2"

            FuelPump1Read = 85, // Generic Fuel Pump 1
            FuelPump2Read = 86, // Generic Fuel Pump 2

            FuelPump1_2024Read = 87, // 2024 FBW Fuel Pump 1 (TBM)
            FuelPump2_2024Read = 88, // 2024 FBW Fuel Pump 2 (TBM)
            /// <summary>
            /// Counting resumes implicitly after this fixed value, so Com1Read is 90. The trailing
            /// "= N" notes below stay correct only while nothing above them changes.
            /// </summary>
            FuelPumpIdx3_2024Read = 89, // 2024 FBW Fuel Pump Index 3 (TBM)


            // ComsSubscription
            Com1Read, // = 90
            Com2Read, // = 91
            ComReceiveAllRead, // = 92

            DmeSoundRead, // = 93
            SpkrSoundRead, // = 94
            MkrMuteRead, // = 95
            Nav1SoundRead, // = 96
            AdfSoundRead, // = 97
            Nav2SoundRead, // = 98


            // APSubscription
            ApVsHoldRead, // = 99
            ApFlcActiveRead, // = 100
            ApWingLevelerRead, // = 101
            ApHdgLockRead, // = 102
            ApAprHoldRead, // = 103
            ApGsHoldRead, // = 104
            ApNav1LockRead, // = 105
            ApFdActiveRead, // = 106
            ApAltLockRead, // = 107
            ApVnavBtnRead, // = 108
            ApYawDamperRead, // = 109
            ApBcHoldRead, // = 110
            XfrPushLRead, // = 111



            // WarningsCAUTIONSubscription
            MasterCautionActiveRead, // = 112
            MasterWarningActiveRead, // = 113


            // AnalogsSubscription
            ElecStarterRead, // = 114
            ElecIgnitionRead, // = 115

            // ConfigAircraftUtil
            ApDisengagedRead, // = 116
            RudderTrimDisabledRead, // = 117
            AileronTrimDisabledRead, // = 118

            // TbmAeroPropsPopOut
            PropDeiceRead, // = 119

            WindshieldDeiceRead, // = 120

            Pitot1Read, // = 121
            Pitot2Read, // = 122

            AntiIce1Read, // = 123

            GearCenterRead, // = 124
            GearLeftRead, // = 125
            GearRightRead, // = 126
            GearHandleRead, // = 127

            // DisplayBackupActivePopOut
            DisplayBackupActiveRead, // = 128

            // TbmElectricalControlPopOut
            ElecSourceSwitchRead, // = 129
            ElecGeneratorSwitchRead, // = 130
            ElecCrashbarStateRead, // = 131
            Kap140StateRead, // = 132

            // TbmManualTrimPopOut
            ApMaxBankRead, // = 133

            // TbmIceSystemsPopOut
            GyroRead, // = 134
            DeiceRead, // = 135
            PitotHeatSwitchRead, // = 136

            // ChassisSubscription
            NumEnginesRead, // = 137

            CowlFlapLRead, // = 138
            CowlFlapRRead, // = 139

            // SecondaryMonitor
            CameraStateRead, // = 140

            // TbmFuelPopOut
            ElecFuelPumpRead, // = 141
            PropLeverPosRead, // = 142
            FuelValveRead, // = 143
            ApMasterRead, // = 144
            AileronTrimFracRead, // = 145
            IsDeiceAirframeRead, // = 146
            /// <summary>
            /// This is the last member. Adding members after it is the only change that leaves
            /// every existing value and every "= N" note correct.
            /// </summary>
            IsDeiceAirframe2Read, // = 147
        }


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecSrcStruct
        {
            /// <summary>
            /// With Pack = 1 and a single double, the struct is an 8-byte block at offset 0. The
            /// value it carries must be a 64-bit float, because a 32-bit value would fill only half
            /// of it.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecGenStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecCrashbarStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecStarterStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecIgnitionStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElevatorTrimStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CondLeverCutoffStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FlapsNumPosStruct
        {
            /// <summary>
            /// This field is a 4-byte int, so the value read into it must be a 32-bit integer. A
            /// 64-bit float would deliver 8 bytes into a 4-byte struct.
            /// </summary>
            public int value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FlapsHandleIndexStruct
        {
            public int value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FuelTankSelector1Struct
        {
            public int value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FuelTankSelector2Struct
        {
            public int value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct LightingLogo1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct LightNumberStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ParkingBrakeStruct
        {
            /// <summary>
            /// This field is a 4-byte int, like the flaps and fuel tank selector structs, while
            /// most other read structs here hold 8-byte doubles. Changing its type changes the byte
            /// count it expects.
            /// </summary>
            public int value;
        };


        /// <summary>
        /// Used for subscribing
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct LightBoolStruct
        {
            /// <summary>
            /// This field is a 4-byte int, while LightingLogo1Struct and LightNumberStruct carry
            /// doubles. Use the struct whose width matches how the light value is registered;
            /// otherwise the received bytes do not line up with the field.
            /// </summary>
            public int value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FuelSelectionStruct
        {
            /// <summary>
            /// This field is an 8-byte double, while FuelTankSelector1Struct and
            /// FuelTankSelector2Struct hold ints. The two kinds of fuel selector value cannot share
            /// a struct.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FuelSelLeftStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FuelSelRightStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PropLeverStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PropDeiceWriteStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct LtsTestWriteStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct RudderTrimStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PropRpm1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PropRpm2Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40FuelTankSelectorStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40FuelTankSelector2Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40FuelTankSelector3Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40FuelTankSelector4Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA62AvionicsLineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40EssentialBus2Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40BusConnOn3Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40CircuitSwitch7Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA40EngineMaster1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CirrusDeiceMasterStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA62EngineMaster1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct DA62EngineMaster2Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanIgnition1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanStarter1Struct
        {
            public double value;
        };


        /// <summary>
        /// What to request from sim via SimConnect.
        /// </summary>
        private enum REQUESTS
        {
            // RequestAircraftTitle
            RequestAircraftTitle, // = 0

            /// <summary>
            /// REQUESTS counts from 0 independently of DEFINITIONS. RequestAircraftTitle is 0 while
            /// AircraftTitle is 16, so a request and its definition must be paired by name, never
            /// by number.
            /// </summary>
            RequestFlapsNumPos, // = 1
            RequestFlapsHandleIndex, // = 2

            RequestElevatorTrimPos, // = 3
            RequestRudderTrimPos, // = 4

            RequestFuelTankSelector1, // = 5
            RequestFuelTankSelector2, // = 6

            RequestThrottleLeverPos, // = 7

            RequestLightBeacon, // = 8
            RequestLightLand, // = 9
            RequestLightTaxi, // = 10
            RequestLightNav, // = 11
            RequestLightStrobe, // = 12
            RequestLightRecogn, // = 13
            RequestLightPanel, // = 14
            RequestLightLogo, // = 15
            RequestLightingLogo1, // = 16
            RequestLightingWing1, // = 17

            RequestParkingBrake, // = 18

            RequestBatteryVoltage, // = 19

            RequestFuelSelLeft, // = 20
            RequestFuelSelRight, // = 21

            RequestPropRpm1, // = 22
            RequestPropRpm2, // = 23


            // More Panel Operating States
            RequestDA40FuelTankSelector, // = 24
            RequestDA40FuelTankSelector2, // = 25
            RequestDA40FuelTankSelector3, // = 26
            RequestDA40FuelTankSelector4, // = 27

            RequestC400JunctionSetting, // = 28

            RequestDA62AvionicsLineConn, // = 29
            RequestC172Avionics1LineConn, // = 30
            RequestC172Avionics2LineConn, // = 31
            RequestC172PanelLightPot, // = 32

            RequestCaravanAvionics1LineConn, // = 33
            RequestCaravanAvionics2LineConn, // = 34
            RequestCaravanAltGen2LineConn, // = 35

            RequestDA62EngineMaster1, // = 36
            RequestDA62EngineMaster2, // = 37

            RequestDA40EssentialBus2, // = 38
            RequestDA40BusConnOn3, // = 39
            RequestDA40CircuitSwitch7, // = 40
            RequestDA40EngineMaster1, // = 41
            RequestCirrusDeiceMaster, // = 42
            RequestC408FuelPump4, // = 43

            RequestC408Ignition1, // = 44
            RequestC408Ignition2, // = 45
            RequestCaravanIgnition1, // = 46
            RequestCaravanStarter1, // = 47

            RequestCaravanDeice, // = 48

            RequestBonanzaAntiIcePos, // = 49

            // TBM FBW 2024
            RequestTbmCrashbar2024, // = 50
            RequestTbmElecSource2024, // = 51
            RequestTbmElecGenerator2024, // = 52
            RequestTbmFuelSelection2024, // = 53
            RequestTbmApTrim2024, // = 54
            RequestTbmDeiceCycle1_2024, // = 55
            RequestTbmDeiceCycle2_2024, // = 56
            RequestTbmInertSep2024, // = 57



            // AnalogsSubscription
            RequestMasterBattery, // = 58
            RequestAvionics1, // = 59
            /// <summary>
            /// RequestAvionics2 through RequestFuelPumpIdx3_2024 have fixed values, while the
            /// members before them are counted implicitly. One extra member above makes
            /// RequestAvionics1 60, a duplicate of RequestAvionics2 that compiles silently. Add new
            /// members at the end, or renumber the fixed ones together.
            /// </summary>
            RequestAvionics2 = 60,
            RequestAltGen1 = 61,
            RequestAltGen2 = 62,
            RequestIgn1Left = 63, // "Ignition Switch Left:1"
            RequestIgn1Right = 64, // "Ignition Switch Right:1"
            RequestIgn1Starter = 65, // "Ignition Switch Starter:1"
            RequestIgn2Left = 66, // "Ignition Switch Left:2"
            RequestIgn2Right = 67, // "Ignition Switch Right:2"
            RequestIgn2Starter = 68, // "Ignition Switch Starter:2"

            RequestFuelPump1 = 69, // Generic Fuel Pump 1
            RequestFuelPump2 = 70, // Generic Fuel Pump 2

            RequestFuelPump1_2024 = 71, // 2024 FBW Fuel Pump 1 (TBM)
            RequestFuelPump2_2024 = 72, // 2024 FBW Fuel Pump 2 (TBM)
            /// <summary>
            /// Counting resumes implicitly after this fixed value, so RequestCom1 is 74. The
            /// trailing "= N" notes below stay correct only while nothing above them changes.
            /// </summary>
            RequestFuelPumpIdx3_2024 = 73, // 2024 FBW Fuel Pump Index 3 (TBM)


            // ComsSubscription
            RequestCom1, // = 74
            RequestCom2, // = 75
            RequestComReceiveAll, // = 76

            RequestDmeSound, // = 77
            RequestSpkrSound, // = 78
            RequestMkrMute, // = 79
            RequestNav1Sound, // = 80
            RequestAdfSound, // = 81
            RequestNav2Sound, // = 82


            // APSubscription
            RequestApVsHold, // = 83
            RequestApFlcActive, // = 84
            RequestApWingLeveler, // = 85
            RequestApHdgLock, // = 86
            RequestApAprHold, // = 87
            RequestApGsHold, // = 88
            RequestApNav1Lock, // = 89
            RequestApFdActive, // = 90
            RequestApAltLock, // = 91
            RequestApVnavBtn, // = 92
            RequestApYawDamper, // = 93
            RequestApBcHold, // = 94
            RequestXfrPushL, // = 95


            // WarningsCAUTIONSubscription
            RequestMasterCautionActive, // = 96
            RequestMasterWarningActive, // = 97


            // AnalogsSubscription
            RequestElecStarter, // = 98
            RequestElecIgnition, // = 99


            // ConfigAircraftUtil
            RequestApDisengaged, // = 100
            RequestRudderTrimDisabled, // = 101
            RequestAileronTrimDisabled, // = 102


            // TbmAeroPropsPopOut
            RequestPropDeice, // = 103

            RequestWindshieldDeice, // = 104

            RequestPitot1, // = 105
            RequestPitot2, // = 106

            RequestAntiIce1, // = 107

            RequestGearCenter, // = 108
            RequestGearLeft, // = 109
            RequestGearRight, // = 110
            RequestGearHandle, // = 111

            // DisplayBackupActivePopOut
            RequestDisplayBackupActive, // = 112

            // TbmElectricalControlPopOut
            RequestElecSourceSwitch, // = 113
            RequestElecGeneratorSwitch, // = 114
            RequestElecCrashbarState, // = 115
            RequestKap140State, // = 116

            // TbmManualTrimPopOut
            RequestApMaxBank, // = 117

            // TbmIceSystemsPopOut
            RequestGyro, // = 118
            RequestDeice, // = 119
            RequestPitotHeatSwitch, // = 120

            // ChassisSubscription
            RequestNumEngines, // = 121

            RequestCowlFlapL, // = 122
            RequestCowlFlapR, // = 123

            // SecondaryMonitor
            RequestCameraState, // = 124

            // TbmFuelPopOut
            RequestElecFuelPump, // = 125
            RequestPropLeverPos, // = 126
            RequestFuelValve, // = 127
            RequestApMaster, // = 128
            RequestAileronTrimFrac, // = 129
            RequestIsDeiceAirframe, // = 130
            /// <summary>
            /// This is the last member. Adding members after it is the only change that leaves
            /// every existing value and every "= N" note correct.
            /// </summary>
            RequestIsDeiceAirframe2, // = 131
        }


        /// <summary>
        /// Used for receiving data from sim via SimConnect
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct GenericRpnStruct
        {
            /// <summary>
            /// ByValTStr marshals the string inline as a fixed 1024-element buffer. With the
            /// struct's default Ansi character set, that buffer is 1024 bytes. The text is cut to
            /// 1023 characters to leave room for the terminating null, so a longer RPN result
            /// arrives truncated. Any block read into this struct must use the same 1024-byte size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string rpn;
        };
    }
}
