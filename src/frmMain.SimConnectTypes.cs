/*
 * Declares, inside the main form, the numeric ids and byte layouts the form uses to talk to the
 * simulator through SimConnect. DEFINITIONS numbers data definitions for reading, writing and
 * subscribing. REQUESTS numbers the requests whose id comes back on each data reply.
 * SIMCONNECT_EVENTS numbers client events, and one notification group id and one client data area
 * id sit beside them. Each small struct is laid out sequentially with 1-byte packing so its bytes
 * match one data block: a lone double, a lone int or a fixed-size string. Only names and order tie
 * the enums together, so their values must be kept in step by hand.
 */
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
            /// From CameraState = 1 onward the members take implicit values, each one more than the
            /// member before, so ElecSrcWrite is 2 and this one is 3. The trailing number comments
            /// only record those values. The compiler does not check them, so after any insertion
            /// above they no longer match.
            /// </summary>
            ElecGenWrite, // = 3
            ElecCrashbarWrite, // = 4
            /// <summary>
            /// SimConnect's AddToDataDefinition appends a variable to whatever definition already
            /// carries the given id. A value used twice here would therefore merge two variables
            /// into one block, and a single-field struct could no longer hold what comes back.
            /// </summary>
            ElecStarterWrite, // = 5
            ElecIgnitionWrite, // = 6
            APTrimWrite, // = 7 // need to write elevator trim as well if required
            AileronTrimWrite, // = 8
            LightingLogo1Write, // = 9
            FuelSelectionWrite, // = 10
            CondLeverCutoffWrite, // = 11
            PropLeverWrite, // = 12
            PropDeiceWrite, // = 13
            /// <summary>
            /// Last of the write ids, at 14. GenericRpnClientDataDef follows as 15, and none of the
            /// sixteen ids from 0 to 15 has a counterpart in REQUESTS.
            /// </summary>
            LtsTestWrite, // = 14

            // Generic RPN Client Data
            GenericRpnClientDataDef, // = 15



            // PanelReadTest:
            AircraftTitle, // = 16

            /// <summary>
            /// Each read definition is exactly 16 above the request of the same name. Here
            /// FlapsNumPosRead is 17 and RequestFlapsNumPos is 1, because the sixteen ids 0 to 15
            /// come before AircraftTitle and have no request. Nothing enforces the pairing, so
            /// adding a member to one enum without the other shifts the gap for every id after it.
            /// Code must translate between the two by name, never by subtracting 16.
            /// </summary>
            FlapsNumPosRead, // = 17
            FlapsHandleIndexRead, // = 18

            ElevatorTrimRead, // = 19
            RudderTrimRead, // = 20

            FuelTankSelector1Read, // = 21
            FuelTankSelector2Read, // = 22

            ThrottleLeverPosRead, // = 23

            /// <summary>
            /// The ten light reads from LightBeaconRead to LightingWing1Read take 24 to 33, and
            /// their requests take 8 to 17.
            /// </summary>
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

            /// <summary>
            /// At 35, paired with RequestBatteryVoltage at 19.
            /// </summary>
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
            /// <summary>
            /// The eight TBM ids run from 66 (TbmCrashbar2024Read) to 73 (TbmInertSep2024Read),
            /// matching requests 50 to 57 and the eight Tbm...2024 structs by name.
            /// </summary>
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
            /// The explicit values from here through FuelPumpIdx3_2024Read only restate what
            /// counting would give. C# accepts duplicate enum values without a warning. A member
            /// inserted anywhere above would make Avionics1Read 76, the same id as Avionics2Read,
            /// while everything in the explicit run stayed put.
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
            /// <summary>
            /// MasterCautionActiveRead is 112 and this is 113, matching requests 96 and 97.
            /// </summary>
            MasterWarningActiveRead, // = 113


            // AnalogsSubscription
            ElecStarterRead, // = 114
            /// <summary>
            /// This second AnalogsSubscription block sits after the warnings ids instead of with
            /// the first one. Its place only fixes its numbers, 114 and 115, and moving it would
            /// renumber every id below.
            /// </summary>
            ElecIgnitionRead, // = 115

            // ConfigAircraftUtil
            ApDisengagedRead, // = 116
            /// <summary>
            /// ApDisengagedRead is 116, and these two trim-disabled reads are 117 and 118.
            /// </summary>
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
            /// <summary>
            /// At 132, closing the four TbmElectricalControlPopOut ids that start at
            /// ElecSourceSwitchRead, 129.
            /// </summary>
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
            /// The last member, 147. Appending new ids after it keeps every existing value
            /// unchanged. The matching request then belongs at the end of REQUESTS so the gap of 16
            /// still holds.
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
            /// A double is 8 bytes, so any definition sent from or read into this struct must use a
            /// 64-bit float datum. With one field, Pack = 1 has no effect. Were a second field
            /// added, it would follow the first directly, in declaration order and with no padding,
            /// which is how a multi-variable data block is laid out.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ElecGenStruct
        {
            /// <summary>
            /// Byte for byte the same as ElecSrcStruct. The marshaller ignores the type name and
            /// sends the same 8 bytes whichever of these double structs is passed.
            /// </summary>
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
            /// An int is 4 bytes, so the definition received into this struct must deliver a 32-bit
            /// integer. If the sim sent an 8-byte float instead, this field would not hold the
            /// number the sim meant.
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
            /// <summary>
            /// Like the flaps structs, an int rather than a double. A fuel tank selector read must
            /// arrive as a 4-byte integer, unlike the DA40 selector structs further down, which
            /// take doubles.
            /// </summary>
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
            /// <summary>
            /// A double even for a numbered light value. A value such as 2 travels as the 8-byte
            /// 2.0, so the definition it is written with must accept a 64-bit float.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for reading
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ParkingBrakeStruct
        {
            /// <summary>
            /// A 4-byte integer field, so the parking brake definition must deliver an integer
            /// datum rather than a float.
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
            /// Unlike the other structs, the name is not tied to one variable. Whatever definition
            /// is received into it must deliver exactly one 4-byte integer.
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
            /// A double, even though FuelSelectionWrite also exists among the write ids. Any
            /// definition used with this struct must carry a single 64-bit float.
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
            /// <summary>
            /// A double keeps fractional readings intact. A propeller speed such as 2199.7 arrives
            /// whole, where an int field would neither fit the 8 bytes nor keep the decimals.
            /// </summary>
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
            /// <summary>
            /// The four DA40 selector structs are separate types with identical layouts, one for
            /// each of the DEFINITIONS ids 40 to 43.
            /// </summary>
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
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        struct AircraftInfoStruct
        {
            /// <summary>
            /// ByValTStr with SizeConst 256 and CharSet.Ansi reserves 256 one-byte characters
            /// inline in the struct, so the definition must supply a 256-byte string. On receipt
            /// the marshaller stops at the first null byte, so a short title comes back without
            /// trailing padding. Holding 256 characters, the block leaves room for at most 255
            /// visible ones plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string title;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct XPNDRWrite
        {
            /// <summary>
            /// Unlike most write structs, this sends a 4-byte integer. The definition it is written
            /// with must therefore use a 32-bit integer datum; sent with a float definition, the
            /// sim would not receive the intended value.
            /// </summary>
            public int value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CameraStateWrite
        {
            /// <summary>
            /// Sent as an 8-byte double, so a camera state such as 2 goes out as 2.0.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct APTrimStruct
        {
            /// <summary>
            /// A single double like the other trim writes. The existing note about elevator trim
            /// means one call with this struct changes only the one variable its definition holds.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for writing to sim
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct AileronTrimWriteStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ThrottleLeverPosStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct BatteryVoltageStruct
        {
            /// <summary>
            /// An 8-byte double, so a reading such as 24.6 volts arrives with its fraction.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C400JunctionSettingStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C172Avionics1LineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C172Avionics2LineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C172PanelLightPotStruct
        {
            /// <summary>
            /// A lone double. Whatever range the panel light value has, it comes through unrounded.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanAvionics1LineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanAvionics2LineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanAltGen2LineConnStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C408FuelPump4Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C408Ignition1Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct C408Ignition2Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CaravanDeiceStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct BonanzaAntiIcePosStruct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmCrashbar2024Struct
        {
            /// <summary>
            /// Each of the eight TBM 2024 structs holds one double, matching DEFINITIONS 66 to 73
            /// by name.
            /// </summary>
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmElecSource2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmElecGenerator2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmFuelSelection2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmApTrim2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmDeiceCycle1_2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmDeiceCycle2_2024Struct
        {
            public double value;
        };


        /// <summary>
        /// Used for reading.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TbmInertSep2024Struct
        {
            /// <summary>
            /// The last of the single-value structs before the request ids. Any new one needs the
            /// same sequential, 1-byte-packed shape, with a field type that matches its datum.
            /// </summary>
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
            /// Every data reply carries back the request id it answers, and the handler can tell
            /// replies apart by this number alone. Two members sharing a value would make their
            /// replies indistinguishable.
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

            /// <summary>
            /// At 19, and BatteryVoltageRead at 35 is 16 higher, as for every read request here.
            /// </summary>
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
            /// As in DEFINITIONS, the explicit run from here to RequestFuelPumpIdx3_2024 restates
            /// the counted values 60 to 73. A member inserted earlier would make RequestAvionics1
            /// equal to RequestAvionics2 at 60, with no compiler warning.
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
            RequestFuelPumpIdx3_2024 = 73, // 2024 FBW Fuel Pump Index 3 (TBM)


            // ComsSubscription
            RequestCom1, // = 74
            /// <summary>
            /// Counting restarts from the explicit 73, so RequestCom1 is 74 and this is 75,
            /// whatever changes above the explicit run.
            /// </summary>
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
            /// <summary>
            /// RequestElecStarter is 98 and this is 99. Both sit after the warnings requests,
            /// mirroring their place in DEFINITIONS.
            /// </summary>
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
            /// <summary>
            /// At 116, four above RequestElecSourceSwitch at 113, matching DEFINITIONS 129 to 132.
            /// </summary>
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
            /// The last request, 131. That is IsDeiceAirframe2Read (147) minus 16, the same gap
            /// every read request keeps with its definition.
            /// </summary>
            RequestIsDeiceAirframe2, // = 131
        }


        /// <summary>
        /// Client event ids, mapped to simulator event names in ConnectToSimConnect.
        /// </summary>
        private enum SIMCONNECT_EVENTS
        {
            /// <summary>
            /// NAV_PUSH is 0 and each later member is one more, so the members down to
            /// AXIS_THROTTLE_SET take 0 to 306 with no gaps. Reordering them renumbers the ids but
            /// stays consistent as long as every use goes through the names and never through raw
            /// numbers.
            /// </summary>
            NAV_PUSH,
            NAV_SWITCH,
            COM_PUSH,
            COM_SWITCH,
            COM_INNER_INC,
            COM_INNER_DEC,
            COM_OUTER_INC,
            COM_OUTER_DEC,
            CRS_PUSH,
            CRS_INC,
            CRS_DEC,
            BARO_INC,
            BARO_DEC,
            BARO_STD,
            BARO_SET,
            PAN_PUSH,
            MFD_RANGE_INC,
            MFD_RANGE_DEC,
            MFD_PAN_LEFT,
            MFD_PAN_RIGHT,
            MFD_PAN_UP,
            MFD_PAN_DOWN,
            CDI,
            CRSR_PFD_PUSH,
            FMS_PFD_INNER_INC,
            FMS_PFD_INNER_DEC,
            FMS_PFD_OUTER_INC,
            FMS_PFD_OUTER_DEC,
            CRSR_MDF_PUSH,
            FMS_MFD_INNER_INC,
            FMS_MFD_INNER_DEC,
            FMS_MFD_OUTER_INC,
            FMS_MFD_OUTER_DEC,
            HDG_SYNC,
            /// <summary>
            /// A single id where the transponder digits below use an increment and a decrement id
            /// each, eight members for four digits.
            /// </summary>
            XPNDR_IDNT,
            NAV_INNER_INC,
            NAV_INNER_DEC,
            NAV_OUTER_INC,
            NAV_OUTER_DEC,
            HDG_BUG_INC,
            HDG_BUG_DEC,
            ALT_G1000_INNER_INC,
            ALT_G1000_INNER_DEC,
            ALT_G1000_OUTER_INC,
            ALT_G1000_OUTER_DEC,
            ADF_INNER_INC,
            ADF_INNER_DEC,
            ADF_OUTER_INC,
            ADF_OUTER_DEC,
            ADF_SWITCH,
            XPNDR_DIGIT_1_INC,
            XPNDR_DIGIT_1_DEC,
            XPNDR_DIGIT_2_INC,
            XPNDR_DIGIT_2_DEC,
            XPNDR_DIGIT_3_INC,
            XPNDR_DIGIT_3_DEC,
            XPNDR_DIGIT_4_INC,
            XPNDR_DIGIT_4_DEC,
            AP_MASTER,
            AP_HDG,
            AP_NAV,
            AP_APR,
            AP_VS,
            AP_FLC,
            AP_FD,
            AP_ALT,
            AP_VNV,
            AP_BC,
            AP_UP,
            AP_DN,
            PFD_SK_1,
            PFD_SK_2,
            PFD_SK_3,
            PFD_SK_4,
            PFD_SK_5,
            PFD_SK_6,
            PFD_SK_7,
            PFD_SK_8,
            PFD_SK_9,
            PFD_SK_10,
            PFD_SK_11,
            PFD_SK_12,
            G3K_SK_1,
            G3K_SK_2,
            G3K_SK_3,
            G3K_SK_4,
            G3K_SK_5,
            G3K_SK_6,
            G3K_SK_7,
            G3K_SK_8,
            G3K_SK_9,
            G3K_SK_10,
            G3K_SK_11,
            G3K_SK_12,
            G3K_MFD_SK_1,
            G3K_MFD_SK_2,
            G3K_MFD_SK_3,
            G3K_MFD_SK_4,
            G3K_MFD_SK_5,
            G3K_MFD_SK_6,
            G3K_MFD_SK_7,
            G3K_MFD_SK_8,
            G3K_MFD_SK_9,
            G3K_MFD_SK_10,
            G3K_MFD_SK_11,
            G3K_MFD_SK_12,
            G3K_TSC1_SK_1,
            G3K_TSC1_SK_2,
            G3K_TSC1_SK_3,
            G3K_TSC2_SK_1,
            G3K_TSC2_SK_2,
            G3K_TSC2_SK_3,
            G3K_AP_MASTER,
            G3K_AP_HDG_HOLD,
            G3K_AP_NAV1_HOLD,
            G3K_AP_APR_HOLD,
            G3K_XFR,
            G3K_AP_VS_HOLD,
            G3K_AP_FLC,
            G3K_AP_FD,
            G3K_AP_ALT,
            G3K_AP_VNV,
            G3K_AP_BC,
            G3K_AP_MACH_TOGGLE,
            G3K_AP_YAW_DAMPER,
            G3K_AP_LVL,
            G3K_AP_BANK_INC,
            G3K_HDG_SYNC,
            G3K_CRS1_DIR,
            G3K_CRS2_DIR,
            G3K_TSC1_TKP,
            G3K_TSC1_BKP,
            G3K_MASTER_WARN,
            G3K_MASTER_CAUT,
            G3K_AP_KAP140_UP,
            G3K_AP_KAP140_DN,
            G3K_AP_SPD_DEC,
            G3K_AP_SPD_INC,
            G3K_AP_VS_VAR_INC,
            G3K_AP_VS_VAR_DEC,
            PFD_D_TO,
            PFD_FPL,
            PFD_CLR,
            PFD_MENU,
            PFD_PROC,
            PFD_ENT,
            AUDIO_COM1_MIC,
            AUDIO_COM1,
            AUDIO_COM2_MIC,
            AUDIO_COM2,
            AUDIO_SPKR,
            AUDIO_PA,
            AUDIO_HI_SENS,
            AUDIO_MKR_MUTE_ON,
            AUDIO_MKR_MUTE_OFF,
            AUDIO_NAV1,
            AUDIO_DME,
            AUDIO_NAV2,
            AUDIO_ADF,
            AUDIO_PLAY,
            AUDIO_MAN_SQ,
            AUDIO_PILOT,
            AUDIO_COPILOT,
            AUDIO_DISPLAY_BKUP_ON,
            AUDIO_DISPLAY_BKUP_OFF,
            MFD_SK_1,
            MFD_SK_2,
            MFD_SK_3,
            MFD_SK_4,
            MFD_SK_5,
            MFD_SK_6,
            MFD_SK_7,
            MFD_SK_8,
            MFD_SK_9,
            MFD_SK_10,
            MFD_SK_11,
            MFD_SK_12,
            MFD_D_TO,
            MFD_FPL,
            MFD_CLR,
            MFD_MENU,
            MFD_PROC,
            MFD_ENT,
            SWITCH_BEACON,
            SWITCH_LAND,
            SWITCH_TAXI,
            SWITCH_NAV,
            SWITCH_STROBE,
            SWITCH_RECOGN,
            SWITCH_PITOTHEAT,
            SWITCH_PANELLIGHT,
            SWITCH_DEICE,
            PROPDEICE_TOGGLE,
            INERT_SEP_TOGGLE,
            /// <summary>
            /// The four PITOTHEAT_L/R names at the bottom alias these four ids in order. Left
            /// enabled and disabled equal PITOTHEAT_ON and PITOTHEAT_OFF, and right enabled and
            /// disabled equal PITOTHEAT2_ON and PITOTHEAT2_OFF.
            /// </summary>
            PITOTHEAT_ON,
            PITOTHEAT_OFF,
            PITOTHEAT2_ON,
            PITOTHEAT2_OFF,
            WING_LIGHTS_SET,
            WINDSHIELD_DEICE_SET,
            COWL_FLAP_L_SET,
            COWL_FLAP_R_SET,
            SWITCH_FUELPUMP1,
            SWITCH_FUELPUMP2,
            /// <summary>
            /// FUEL_PUMP1_SET at the bottom equals this id, and FUEL_PUMP1_TOGGLE equals
            /// FUELSYSTEM_PUMP_OFF on the next member. Sending either of those names transmits
            /// whatever is mapped for these two.
            /// </summary>
            FUELSYSTEM_PUMP_ON,
            FUELSYSTEM_PUMP_OFF,
            SOLLAVO_FUELPUMP1_HIGH,
            SOLLAVO_FUELPUMP1_LOW,
            SOLLAVO_FUELPUMP1_OFF,
            SOLLAVO_FUELPUMP2_HIGH,
            SOLLAVO_FUELPUMP2_LOW,
            SOLLAVO_FUELPUMP2_OFF,
            SOLLAVO_CARAVAN_FUELPUMP1_ON,
            SOLLAVO_CARAVAN_FUELPUMP1_AUTO,
            SOLLAVO_CARAVAN_FUELPUMP1_OFF,
            SOLLAVO_FUELSEL_LEFT_OFF,
            SOLLAVO_FUELSEL_LEFT_ON,
            SOLLAVO_FUELSEL_LEFT_XFEED,
            SOLLAVO_FUELSEL_RIGHT_OFF,
            SOLLAVO_FUELSEL_RIGHT_ON,
            SOLLAVO_FUELSEL_RIGHT_XFEED,
            DA62_FUELVALVE_LEFT_SET,
            SOLLAVO_DA62_FUELVALVE_LEFT_ON,
            SOLLAVO_DA62_FUELVALVE_LEFT_CROSS,
            /// <summary>
            /// The same id is also reachable as SFS_DA62_FUELVALVE_LEFT_OFF and DA62_L_FUEL_EN_OFF,
            /// and DA62_L_FUEL_EN_ON aliases the LEFT_ON member two lines up.
            /// </summary>
            SOLLAVO_DA62_FUELVALVE_LEFT_OFF,
            SOLLAVO_DA62_FUELVALVE_RIGHT_ON,
            SOLLAVO_DA62_FUELVALVE_RIGHT_CROSS,
            SOLLAVO_DA62_FUELVALVE_RIGHT_OFF,
            SOLLAVO_DA40_FUELSEL_NORMAL,
            SOLLAVO_DA40_FUELSEL_EMERGENCY,
            SOLLAVO_DA40_FUELSEL_OFF,
            SOLLAVO_DA40_FUELSEL_TEST,
            SOLLAVO_FUELTRIGGER_TEST,
            SOLLAVO_DA62_AVIONICS_TOGGLE,
            /// <summary>
            /// Value 234. SFS_C172_AVIONICS1_SET at the bottom is defined as this member, so
            /// sending either name sends whatever event name is mapped to 234.
            /// </summary>
            SOLLAVO_C172_AVIONICS1_SET,
            SOLLAVO_C172_AVIONICS2_SET,
            SOLLAVO_CARAVAN_AVIONICS1_SET,
            SOLLAVO_CARAVAN_AVIONICS2_SET,
            SOLLAVO_CARAVAN_ALTGEN1_SET,
            SOLLAVO_CARAVAN_ALTGEN2_SET,
            FLAPS_SWITCH_UP,
            FLAPS_SWITCH_DN,
            TRIM_UP,
            TRIM_DN,
            RUDDER_TRIM_LEFT,
            RUDDER_TRIM_RIGHT,
            LGEAR_UP,
            LGEAR_DN,
            SWITCH_PBRAKE,
            /// <summary>
            /// SFS_MASTER_BATTERY_ON and SFS_MASTER_BATTERY_OFF alias this pair, so the battery
            /// switch has one mapping under two names each.
            /// </summary>
            MASTER_BATTERY_ON,
            MASTER_BATTERY_OFF,
            /// <summary>
            /// AVIONICS1_ON and AVIONICS1_OFF, and likewise the AVIONICS2 names, alias these four
            /// ids and carry no mapping of their own.
            /// </summary>
            AVIONICS_MASTER_1_ON,
            AVIONICS_MASTER_1_OFF,
            AVIONICS_MASTER_2_ON,
            AVIONICS_MASTER_2_OFF,
            TOGGLE_ALTERNATOR1,
            TOGGLE_ALTERNATOR2,
            TOGGLE_STARTER1,
            TOGGLE_STARTER2,
            ENGINE_AUTO_START,
            ENGINE_AUTO_SHUTDOWN,
            TURBINE_IGNITION_SWITCH_TOGGLE,
            TURBINE_IGNITION_SWITCH_SET1,
            KINGAIR_IGN1_ARM,
            KINGAIR_IGN1_OFF,
            KINGAIR_IGN2_ARM,
            KINGAIR_IGN2_OFF,
            TBM930_IGN1_ON,
            TBM930_IGN1_OFF,
            TBM930_IGN1_AUTO,
            MAGNETO1_INCR,
            MAGNETO1_DECR,
            MAGNETO2_INCR,
            MAGNETO2_DECR,
            FUEL_SELECTOR_SET,
            FUEL_SELECTOR_2_SET,
            FUELSYSTEM_TRIGGER_ON,
            FUELSYSTEM_TRIGGER_OFF,
            ELECT_FUEL_PUMP1_SET,
            SET_STARTER1_HELD,
            STARTER1_SET,
            STARTER2_SET,
            ENGINE_MASTER_1_SET,
            ENGINE_MASTER_2_SET,
            AUTOPILOT_DISENGAGE_TOGGLE,
            RUDDER_TRIM_DISABLED_SET,
            AILERON_TRIM_DISABLED_SET,
            AXIS_AILERONTRIM_SET,
            AILERON_TRIM_RIGHT,
            AILERON_TRIM_LEFT,
            AILERON_TRIM_SET_EX1,
            TBM930_PULSELIGHT_TOGGLE,
            TBM930_LIGHT_LDG,
            TBM930_LIGHT_TAXI,
            TBM930_LIGHT_OFF,
            TBM930_FUELSEL_AUTO,
            TBM930_FUELSEL_MAN,
            SET_FUEL_VALVE_ENG1,
            PROP_PITCH1_SET,
            AXIS_PROPELLER1_SET,
            PROPELLER_SET,
            AXIS_PROPELLER_SET,
            PROPELLER1_SET,
            PROP_PITCH1_AXIS_SET_EX,
            CONDITION_LEVER_SET,
            PROP_PITCH_SET,
            /// <summary>
            /// Value 306, the last of the unbroken block. The ten switch-panel members after it
            /// continue from 307 to 316. They are not aliases, so each needs its own mapping before
            /// it can be sent.
            /// </summary>
            AXIS_THROTTLE_SET,

            // Switch-panel events, mapped in ConnectToSimConnect beside their kin
            COVER_LEFT_ENGINE_IGNITION,
            COVER_RIGHT_ENGINE_IGNITION,
            OPEN_LEFT_ENGINE_IGNITION,
            OPEN_RIGHT_ENGINE_IGNITION,
            SFS_CARAVAN_USETANK_LEFT_OFF,
            SFS_CARAVAN_USETANK_LEFT_ON,
            /// <summary>
            /// At 313 to 316, these four DA62 valve toggles are new ids and not aliases of the
            /// SOLLAVO_DA62 valve members. They reach the sim only under names mapped to them
            /// directly.
            /// </summary>
            SFS_DA62_FUELVALVE2_LEFT_TOGGLE,
            SFS_DA62_FUELVALVE2_RIGHT_TOGGLE,
            SFS_DA62_FUELVALVE_LEFT_TOGGLE,
            SFS_DA62_FUELVALVE_RIGHT_TOGGLE,

            // Sent under another name than the one mapped: the same id, so the mapped name goes out.
            // Keep these last, as a member after them would repeat a value.
            SFS_C172_AVIONICS1_SET = SOLLAVO_C172_AVIONICS1_SET,
            /// <summary>
            /// These names share numbers with earlier members. Enum.GetValues lists a shared value
            /// once for each name, and ToString on such a value may return either name, so a loop
            /// over the enum or a logged id can show a repeat or the other name.
            /// </summary>
            SFS_C172_AVIONICS2_SET = SOLLAVO_C172_AVIONICS2_SET,
            SFS_CARAVAN_ALTGEN2_SET = SOLLAVO_CARAVAN_ALTGEN2_SET,
            SFS_CARAVAN_AVIONICS1_SET = SOLLAVO_CARAVAN_AVIONICS1_SET,
            SFS_CARAVAN_AVIONICS2_SET = SOLLAVO_CARAVAN_AVIONICS2_SET,
            SFS_DA62_AVIONICS_TOGGLE = SOLLAVO_DA62_AVIONICS_TOGGLE,
            SFS_DA62_FUELVALVE_LEFT_OFF = SOLLAVO_DA62_FUELVALVE_LEFT_OFF,
            SFS_DA62_FUELVALVE_RIGHT_OFF = SOLLAVO_DA62_FUELVALVE_RIGHT_OFF,
            SFS_FUELPUMP1_OFF = SOLLAVO_FUELPUMP1_OFF,
            SFS_FUELPUMP2_OFF = SOLLAVO_FUELPUMP2_OFF,
            SFS_FUELSEL_LEFT_OFF = SOLLAVO_FUELSEL_LEFT_OFF,
            SFS_FUELSEL_LEFT_ON = SOLLAVO_FUELSEL_LEFT_ON,
            SFS_FUELSEL_LEFT_XFEED = SOLLAVO_FUELSEL_LEFT_XFEED,
            SFS_FUELSEL_RIGHT_OFF = SOLLAVO_FUELSEL_RIGHT_OFF,
            SFS_FUELSEL_RIGHT_ON = SOLLAVO_FUELSEL_RIGHT_ON,
            SFS_FUELSEL_RIGHT_XFEED = SOLLAVO_FUELSEL_RIGHT_XFEED,
            AVIONICS1_ON = AVIONICS_MASTER_1_ON,
            AVIONICS1_OFF = AVIONICS_MASTER_1_OFF,
            AVIONICS2_ON = AVIONICS_MASTER_2_ON,
            AVIONICS2_OFF = AVIONICS_MASTER_2_OFF,
            SFS_MASTER_BATTERY_ON = MASTER_BATTERY_ON,
            SFS_MASTER_BATTERY_OFF = MASTER_BATTERY_OFF,
            DA62_L_FUEL_EN_ON = SOLLAVO_DA62_FUELVALVE_LEFT_ON,
            DA62_L_FUEL_EN_OFF = SOLLAVO_DA62_FUELVALVE_LEFT_OFF,
            DA62_R_FUEL_EN_ON = SOLLAVO_DA62_FUELVALVE_RIGHT_ON,
            DA62_R_FUEL_EN_OFF = SOLLAVO_DA62_FUELVALVE_RIGHT_OFF,
            /// <summary>
            /// Equal to ELECT_FUEL_PUMP1_SET, so sending this name transmits the event mapped for
            /// that id, not one of its own.
            /// </summary>
            ELECT_FUEL_PUMP_OFF = ELECT_FUEL_PUMP1_SET,
            FUEL_PUMP1_SET = FUELSYSTEM_PUMP_ON,
            FUEL_PUMP1_TOGGLE = FUELSYSTEM_PUMP_OFF,
            PITOTHEAT_L_ENABLED_SET = PITOTHEAT_ON,
            PITOTHEAT_L_DISABLED_SET = PITOTHEAT_OFF,
            PITOTHEAT_R_ENABLED_SET = PITOTHEAT2_ON,
            PITOTHEAT_R_DISABLED_SET = PITOTHEAT2_OFF,
            /// <summary>
            /// A second alias of SOLLAVO_FUELPUMP1_OFF besides SFS_FUELPUMP1_OFF. All three names
            /// resolve to one id and send the same mapped event.
            /// </summary>
            SFS_FUEL_PUMP1_OFF = SOLLAVO_FUELPUMP1_OFF
        }

        /// <summary>
        /// GROUP0 is the only member, at 0, so every event placed in a group through this enum
        /// shares that one group and whatever priority it is given.
        /// </summary>
        private enum SIMCONNECT_GROUPS
        {
            GROUP0
        }

        /// <summary>
        /// Client data areas written through SetClientData.
        /// </summary>
        private enum CLIENT_DATA_ID
        {
            /// <summary>
            /// Value 0. Client data area ids are their own number space, apart from
            /// GenericRpnClientDataDef (15) in DEFINITIONS, so the area id and the definition id
            /// need not match.
            /// </summary>
            GenericRpnData
        }

        /// <summary>
        /// Used for receiving data from sim via SimConnect
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct GenericRpnStruct
        {
            /// <summary>
            /// ByValTStr with SizeConst 1024, under the Ansi character set that StructLayout uses
            /// by default, makes this struct exactly 1024 bytes with the text held inline rather
            /// than as a pointer. That size must equal the size of the client data area and of its
            /// definition.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string rpn;
        };
    }
}
