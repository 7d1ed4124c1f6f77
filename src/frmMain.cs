/*
 * Builds the main window of a SimConnect cockpit panel and keeps the state its handlers share:
 * switch and light flags, lever and trim positions, knob acceleration windows, calibration drags
 * and timers. The constructor runs in a fixed order. It calls the designer setup, sizes the form
 * for full or demo mode, and wires painting and mouse input through a UiSurface. It then builds a
 * borderless overlay form that carries most buttons, and a centered message card. Last, it builds
 * the two panel layouts and loads the saved calibration positions. The Is* helpers match the
 * current aircraft title by case-insensitive substring. SeSelectorLabelText and the pump-scheme
 * checks choose labels and behavior from those helpers.
 */
using System;
using System.Threading;
using Microsoft.FlightSimulator.SimConnect;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO.Compression;
using System.Management;
using System.Text.Json;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Media;
using HidSharp;
using System.Net.Http;


namespace SimConnect3
{ 
    public partial class frmMain : Form
    {

        // =====================================================
        // REGIÓN 1: LECTURA HID DE MÚLTIPLES DISPOSITIVOS
        // =====================================================
        const bool enableHidReading = false;

        /// <summary>
        /// Five reader threads, each paired with its own stop flag; the constructor starts only
        /// hidThread5, and only when enableHidReading is true.
        /// </summary>
        private Thread hidThread1;
        private bool stopHidThread1;
        private Thread hidThread2;
        private bool stopHidThread2;
        private Thread hidThread3;
        private bool stopHidThread3;
        private Thread hidThread4;
        private bool stopHidThread4;
        private Thread hidThread5;
        private bool stopHidThread5;

        private SimConnect simconnect;
        /// <summary>
        /// The System.Windows.Forms timers tick on the UI thread, while _sfsCheckTimer, _demoTimer
        /// and trialBgTimer are System.Threading timers whose callbacks run on thread-pool threads
        /// and must marshal to the UI thread before touching controls.
        /// </summary>
        private System.Windows.Forms.Timer simReconnectTimer;
        private bool simReconnectPending;
        private System.Windows.Forms.Timer _dataPollTimer;
        private System.Windows.Forms.Timer _flapsActiveReadTimer;
        private DateTime _flapsActiveReadUntilUtc;
        private System.Windows.Forms.Timer _elevatorTrimActiveReadTimer;
        private System.Windows.Forms.Timer _rudderTrimActiveReadTimer;
        private bool _suppressRetryOnConnectFail;
        private bool showAllClickAreas;
        private UiSurface mainSurface;
        private bool sfsMonitorRunning;
        private Form _sfsMissingForm;
        private System.Threading.Timer _sfsCheckTimer;
        private Label _aircraftTitleLbl;
        private System.Threading.Timer _demoTimer;
        private DateTime _demoStartTime;
        private bool isType1GCConnected;
        private bool isType1ANAConnected;
        private bool isType2GCConnected;
        private bool isType2ANAConnected;
        private bool isType2GCAMConnected;
        /// <summary>
        /// WM_USER is 0x400 (1024) in Win32, so this message id is WM_USER + 2.
        /// </summary>
        private const int WM_USER_SIMCONNECT = 1026;
        private double previousNav1Stby;
        private double previousNav2Stby;
        private bool b1WasPressed_NAV;

        /// <summary>
        /// Eighty edge-detection flags: forty plain ones and forty with the _b suffix, numbered 1
        /// to 40.
        /// </summary>
        private bool prevB1, prevB2, prevB3, prevB4, prevB5, prevB6, prevB7, prevB8, prevB9, prevB10;
        private bool prevB11, prevB12, prevB13, prevB14, prevB15, prevB16, prevB17, prevB18, prevB19, prevB20;
        private bool prevB21, prevB22, prevB23, prevB24, prevB25, prevB26, prevB27, prevB28, prevB29, prevB30;
        private bool prevB31, prevB32, prevB33, prevB34, prevB35, prevB36, prevB37, prevB38, prevB39, prevB40;
        private bool prevB1_b, prevB2_b, prevB3_b, prevB4_b, prevB5_b, prevB6_b, prevB7_b, prevB8_b, prevB9_b, prevB10_b;
        private bool prevB11_b, prevB12_b, prevB13_b, prevB14_b, prevB15_b, prevB16_b, prevB17_b, prevB18_b, prevB19_b, prevB20_b;
        private bool prevB21_b, prevB22_b, prevB23_b, prevB24_b, prevB25_b, prevB26_b, prevB27_b, prevB28_b, prevB29_b, prevB30_b;
        private bool prevB31_b, prevB32_b, prevB33_b, prevB34_b, prevB35_b, prevB36_b, prevB37_b, prevB38_b, prevB39_b, prevB40_b;

        private bool com1Tx;
        private bool com2Tx;
        private bool displayBackupActive;
        private bool mkrMutePressed;
        private bool com1Active;
        private bool com2Active;
        private bool comReceiveAll;
        private bool dmeActive;
        private bool nav1Active;
        private bool spkrActive;
        private bool mkrMute;
        private bool adfMute;
        private bool nav2Active;
        private bool beaconActive;
        private bool landActive;
        private bool taxiActive;
        private bool navActive;
        private bool strobeActive;
        private bool recognActive;
        private bool panelLightActive;
        private bool deiceActive;
        private bool propDeiceActive;
        private bool antiIceEng1Active;
        private double _airframeDeice;
        private double _airframeDeice2;
        private bool _ltsTestActive;
        private bool pitotHeatLActive;
        private bool pitotHeatRActive;
        private bool windshieldDeiceActive;
        private System.Windows.Forms.Timer trialTimer;
        private System.Threading.Timer trialBgTimer;
        private int cowlFlapL;
        private int cowlFlapR;
        private bool pitotheatActive;
        private bool fuelpump1Active;
        private bool fuelpump2Active;
        /// <summary>
        /// Read by UsesCaravanPumpScheme and UsesPump1_3StateUi, so the same aircraft title can
        /// pick a different pump layout per simulator version.
        /// </summary>
        private bool _isMsfs2024;
        /// <summary>
        /// Every Is* helper below searches this text; the constructor sets it to empty, so all of
        /// them return false until a title is stored.
        /// </summary>
        private string _currentAircraftTitle;
        private int _fuelPump1State3;
        private int _fuelPump2State3;
        private int _caravanStarter1Pos;
        private DateTime _lastCaravanStarter1ClickUtc;
        private bool pbrakeActive;
        private double _lastFuelSelLeftDebugValue;
        private double _propRpm1;
        private double _propRpm2;
        private double _daFuelTankSelector;
        private double _daFuelTankSelector2;
        private double _daFuelTankSelector3;
        private double _daFuelTankSelector4;
        /// <summary>
        /// The constructor sets _fuelTankSelector1 to int.MinValue, while _fuelTankSelector2 keeps
        /// its default of zero.
        /// </summary>
        private int _fuelTankSelector1;
        private int _fuelTankSelector2;
        private System.Windows.Forms.Timer _fuelTankSelectorActiveReadTimer;
        private DateTime _fuelTankSelectorActiveReadUntilUtc;
        private int _bonanzaFuelSelectorRawLast;
        private int _cirrusFuelSelectorRawLast;
        private int _da40FuelSelectorRawLast;
        private int _c172FuelSelectorRawLast;
        private double _da62AvionicsLineConn;
        private double _c172Avionics1LineConn;
        private double _c172Avionics2LineConn;
        private double _caravanAvionics1LineConn;
        private double _caravanAvionics2LineConn;
        private double _caravanAltGen2LineConn;
        private double _c400JunctionSetting;
        private double _da62EngineMaster1;
        private double _da62EngineMaster2;
        private double _da40EssentialBus2;
        private double _da40BusConnOn3;
        private double _da40CircuitSwitchOn7;
        private double _da40EngineMaster1;
        private double _cirrusDeiceMaster;
        /// <summary>
        /// Both start at int.MinValue, assigned in the constructor's chained assignment.
        /// </summary>
        private int _c408Idx3;
        private int _c408Idx4;
        private DateTime _fuelSel1IgnoreFollowUntil;
        private DateTime _fuelSel2IgnoreFollowUntil;
        private DateTime _seSelectorIgnoreFollowUntil;
        private bool masterBatteryOff;
        private bool avionics1Off;
        private bool avionics2Off;
        private bool altGen1Off;
        private bool altGen2Off;
        private bool starter1Active;
        private bool starter2Active;
        private int _ign1Left;
        private int _ign1Right;
        private int _ign1Starter;
        private int _ign2Left;
        private int _ign2Right;
        private int _ign2Starter;
        private int _readFuelpump1;
        private int _readFuelpump2;
        private int _readFuelpump1_2024;
        private int _readFuelpump2_2024;
        private int _readFuelpumpIdx3_2024;
        private bool ignition1Active;
        private bool ignition2Active;
        private bool _caravanIgnitionOn;
        private bool _da40FuelTransferOn;
        private DateTime _caravanStarter1IgnoreFollowUntil;
        private bool _altGen1ResetAnim;
        private bool da62EngineMaster1On;
        private bool da62EngineMaster2On;
        private bool da40EngineMaster1On;
        private int ign1Pos;
        private int ign2Pos;
        private int fuel1Pos;
        private int fuel2Pos;
        private int seSelectorPos;
        private int numEngines;
        private float _g3kFuelSelAngle;
        private float _g3kFuelSelTargetAngle;
        private DateTime _g3kFuelSelLastPaint;
        private int gearNosePercent;
        private int gearLeftPercent;
        private int gearRightPercent;
        private double mainBusVolts;
        private int flapsNumPositions;
        private int flapsPoscPalanca;
        /// <summary>
        /// Starts at -1 in the constructor, which differs from every position index of zero or
        /// more.
        /// </summary>
        private int flapsPoscPalanca_Last;
        private float flapsCircleY_Start;
        private double elevatorTrim;
        private double elevatorTrim_Last;
        private float flapsCircleY_Current;
        private float flapsCircleY_Target;
        private DateTime flapsAnimStartTime;
        private float flapsAnimDurationSec;
        private System.Windows.Forms.Timer _flapsAnimTimerG1000;
        private System.Windows.Forms.Timer _flapsAnimTimerG3000;
        private int trimAccumulatedDelta;
        /// <summary>
        /// Pixel distances per step: the rudder strip needs six times the drag of the elevator
        /// strip (48 against 8).
        /// </summary>
        private const int TRIM_TICK_PIXELS = 8;
        private const int RUDDER_TRIM_TICK_PIXELS = 48;
        private int trimZoneBaseX;
        private int trimZoneBaseY;
        private Rectangle trimZone;
        private Point trimArrowUpPos;
        private Point trimArrowDownPos;
        private bool calibDragTrimZone;
        private Point calibTrimZoneDragStart;
        private int calibTrimZoneStartX;
        private int calibTrimZoneStartY;
        private bool trimDragging;
        private int trimLastMouseY;
        private int g3kApSliderBaseX;
        private int g3kApSliderBaseY;
        private Rectangle g3kApSliderZone;
        private bool calibDragG3kApSlider;
        private Point calibG3kApSliderDragStart;
        private int calibG3kApSliderStartX;
        private int calibG3kApSliderStartY;
        private int g3kApSliderInputBaseX;
        private int g3kApSliderInputBaseY;
        private Rectangle g3kApSliderInputZone;
        private bool calibDragG3kApSliderInput;
        private Point calibG3kApSliderInputDragStart;
        private int calibG3kApSliderInputStartX;
        private int calibG3kApSliderInputStartY;
        private int _apLvlIndBaseX;
        private int _apLvlIndBaseY;
        private int _apLvlIndW;
        private int _apLvlIndH;
        private Rectangle _apLvlIndRect;
        private bool _calibDragApLvlInd;
        private bool _calibResizeApLvlInd;
        private Point _calibApLvlIndDragStart;
        private int _calibApLvlIndStartX;
        private int _calibApLvlIndStartY;
        private int _calibApLvlIndStartW;
        private int _calibApLvlIndStartH;
        private bool g3kApSliderDragging;
        private int g3kApSliderLastMouseY;
        private int g3kApSliderAccumDelta;
        /// <summary>
        /// Pixels of drag per autopilot slider step; at 40 this is five times the elevator trim
        /// step.
        /// </summary>
        private const int G3K_AP_SLIDER_TICK_PIXELS = 40;
        private float _g3kApWheelOffset;
        private Image[] trimFrames;
        private float trimFramePos;
        /// <summary>
        /// With 26 frames at 9 pixels each, a full pass through the frame strip spans 234 pixels of
        /// drag; the rudder constants below use the same numbers.
        /// </summary>
        private const float TRIM_PIXELS_PER_FRAME = 9f;
        private const int TRIM_FRAME_COUNT = 26;
        private double rudderTrim;
        private int rudderTrimAccumulatedDelta;
        private bool rudderTrimDragging;
        private int rudderTrimLastMouseX;
        private int rudderTrimLastDir;
        private Image[] rudderTrimFrames;
        private float rudderTrimFramePos;
        private const int RUDDER_TRIM_FRAME_COUNT = 26;
        private const float RUDDER_TRIM_PIXELS_PER_FRAME = 9f;
        private int rudderTrimZoneBaseX;
        private int rudderTrimZoneBaseY;
        private Rectangle rudderTrimZone;
        private Point rudderTrimArrowLeftPos;
        private Point rudderTrimArrowRightPos;
        private bool calibDragRudderTrimZone;
        private Point calibRudderTrimZoneDragStart;
        private int calibRudderTrimZoneStartX;
        private int calibRudderTrimZoneStartY;
        private int rudderTrimIndY;
        private int rudderTrimIndXOffset;
        private bool calibDragRudderTrimInd;
        private Point calibRudderTrimIndDragStart;
        private int calibRudderTrimIndStartY;
        private int calibRudderTrimIndStartXOff;
        private int trimLastDir;
        /// <summary>
        /// Single-precision factor kept with the elevator trim fields.
        /// </summary>
        private const float TRIM_SENSITIVITY = 0.0025f;
        private int _g3kTrimZoneBaseX;
        private int _g3kTrimZoneBaseY;
        private Rectangle _g3kTrimZone;
        private bool _g3kTrimDragging;
        private int _g3kTrimLastMouseY;
        private int _g3kTrimAccumulatedDelta;
        private int _g3kTrimLastDir;
        private bool _calibDragG3kTrimZone;
        private Point _calibG3kTrimZoneDragStart;
        private int _calibG3kTrimZoneStartX;
        private int _calibG3kTrimZoneStartY;
        private int _g3kTrimIndX;
        private int _g3kTrimIndYOffset;
        private bool _calibDragG3kTrimInd;
        private Point _calibG3kTrimIndDragStart;
        private int _calibG3kTrimIndStartX;
        private int _calibG3kTrimIndStartYOff;
        private bool _calibResizeG3kTrimZone;
        private Point _calibResizeG3kTrimZoneDragStart;
        private int _calibResizeG3kTrimZoneStartH;
        private int _g3kRudderTrimZoneBaseX;
        private int _g3kRudderTrimZoneBaseY;
        private Rectangle _g3kRudderTrimZone;
        private bool _g3kRudderTrimDragging;
        private int _g3kRudderTrimLastMouseX;
        private int _g3kRudderTrimAccumulatedDelta;
        private int _g3kRudderTrimLastDir;
        private bool _calibDragG3kRudderTrimZone;
        private Point _calibG3kRudderTrimZoneDragStart;
        private int _calibG3kRudderTrimZoneStartX;
        private int _calibG3kRudderTrimZoneStartY;
        private bool _calibResizeG3kRudderTrimZone;
        private Point _calibResizeG3kRudderTrimZoneDragStart;
        private int _calibResizeG3kRudderTrimZoneStartW;
        private int _g3kRudderTrimIndY;
        private int _g3kRudderTrimIndXOffset;
        private bool _calibDragG3kRudderTrimInd;
        private Point _calibG3kRudderTrimIndDragStart;
        private int _calibG3kRudderTrimIndStartY;
        private int _calibG3kRudderTrimIndStartXOff;
        private double _aileronTrimFrac;
        private int _aileronTrimPos;
        private DateTime _ailTrimIndLeftUntilUtc;
        private DateTime _ailTrimIndRightUntilUtc;
        /// <summary>
        /// Seven knobs (gcHdg, anaHdg, gyro, crs, comInner, crs1, crs2) each keep a last-tick time,
        /// a window start and a count of steps applied in that window.
        /// </summary>
        private DateTime _gcHdgLastTick;
        private DateTime _gcHdgWindowStart;
        private int _gcHdgAppliedInWindow;
        private DateTime _anaHdgLastTick;
        private DateTime _anaHdgWindowStart;
        private int _anaHdgAppliedInWindow;
        private DateTime _gyroLastTick;
        private DateTime _gyroWindowStart;
        private int _gyroAppliedInWindow;
        private DateTime _crsLastTick;
        private DateTime _crsWindowStart;
        private int _crsAppliedInWindow;
        private DateTime _comInnerLastTick;
        private DateTime _comInnerWindowStart;
        private int _comInnerAppliedInWindow;
        private DateTime _crs1LastTick;
        private DateTime _crs1WindowStart;
        private int _crs1AppliedInWindow;
        private DateTime _crs2LastTick;
        private DateTime _crs2WindowStart;
        private int _crs2AppliedInWindow;
        /// <summary>
        /// Four rate thresholds in clicks per second (7, 11, 19, 22) pair level by level with four
        /// step sizes (1, 2, 4, 7). The window is 230 ms and caps at 24. All seven knob triplets
        /// above share these values.
        /// </summary>
        private const int ACCEL_W1_CPS = 7;
        private const int ACCEL_W2_CPS = 11;
        private const int ACCEL_W3_CPS = 19;
        private const int ACCEL_MAX_CPS = 22;
        private const int ACCEL_STEP_L1 = 1;
        private const int ACCEL_STEP_L2 = 2;
        private const int ACCEL_STEP_L3 = 4;
        private const int ACCEL_STEP_L4 = 7;
        private const int ACCEL_WINDOW_MS = 230;
        private const int ACCEL_MAX_PER_WINDOW = 24;
        private Image imglightOff;
        private Image imglightOn;
        private Image _bgImage;
        private Image _bgG3000Image;
        private bool _g3000Active;
        private Image trimWheelImg;
        private bool b1WasPressed_COM;
        /// <summary>
        /// Win32 values: posting WM_NCLBUTTONDOWN (0xA1) with HTCAPTION makes Windows handle a
        /// press as if it were on the caption bar, which lets a borderless window be dragged.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 161;
        private const int HTCAPTION = 2;
        /// <summary>
        /// Win32 virtual-key codes for volume up and down, Alt, Enter and Escape.
        /// </summary>
        private const byte VK_VOLUME_UP = 175;
        private const byte VK_VOLUME_DOWN = 174;
        private const byte VK_MENU = 18;
        private const byte VK_RETURN = 13;
        private const byte VK_ESCAPE = 27;
        /// <summary>
        /// The keybd_event flag that marks a synthesized key release instead of a press.
        /// </summary>
        private const uint KEYEVENTF_KEYUP = 2u;
        private int nav1SwapCnt;
        private int nav2SwapCnt;
        /// <summary>
        /// Button geometry: the click area (85x65) is 15 pixels wider and taller than the drawn
        /// shadow (70x50).
        /// </summary>
        private const int BTN_RADIUS = 12;
        private const int BTN_CLICK_W = 85;
        private const int BTN_CLICK_H = 65;
        private const int BTN_SHADOW_W = 70;
        private const int BTN_SHADOW_H = 50;
        private const int TRI_HALF_WIDTH = 14;
        private const int TRI_HEIGHT = 6;
        /// <summary>
        /// Holds only mainSurface in the constructor; uiSurfaceTimer ticks every 30 ms.
        /// </summary>
        private readonly List<UiSurface> uiSurfaces;
        private readonly System.Windows.Forms.Timer uiSurfaceTimer;
        private readonly System.Windows.Forms.Timer _thrSyncTimer;
        private List<AudioTriangle> audioTriangles;
        private List<OverlayImage> overlayImages;
        private List<OverlayImage> g3000OverlayImages;
        private double _elecSourceSwitch;
        private double _elecGeneratorSwitch;
        private double _elecCrashbar;
        private double _elecStarter;
        private double _elecIgnition;
        private double _elecFuelPump;
        private double _apTrim;
        private int _apDisengaged;
        private int _kap140State;
        private int _apVsHold;
        private int _apFlcActive;
        private int _apWingLeveler;
        private int _apHdgLock;
        private int _apAprHold;
        private int _apGsHold;
        private int _apNav1Lock;
        private int _apFdActive;
        private int _apAltLock;
        private int _apVnavBtn;
        private int _apYawDamper;
        private double _apMaxBank;
        private int _apBcHold;
        private int _apMaster;
        private int _xfrPushL;
        private double _headingIndicator;
        private double _cameraState;
        private int _masterCautionActive;
        private int _masterWarningActive;
        private int _rudderTrimDisabled;
        private int _aileronTrimDisabled;
        private double _lightingLogo1;
        private bool _tbmPulseLight2024On;
        private double _lightingWing1;
        private int _lightLogo;
        private int _circuitConn17;
        private double _fuelSelectionSet;
        /// <summary>
        /// Compile-time switch, fixed at false.
        /// </summary>
        private const bool DEBUG_DISABLE_TRIM_INDICATORS = false;
        private bool calibrationMode;
        private Button _configBtn;
        private bool _configBtnDragging;
        private Point _configBtnDragOffset;
        private ConfigurationForm _configForm;
        private bool _closeBtnDragging;
        private Point _closeBtnDragOffset;
        private bool _showAreasBtnDragging;
        private Point _showAreasBtnDragOffset;
        private Point _showAreasBtnPos;
        private Button _gearBtn;
        private Button _overlayGearBtn;
        private bool _gearBtnDragging;
        private Point _gearBtnDragOffset;
        private bool _panelVisible;
        private Button _volUpBtn;
        private Button _volDownBtn;
        private Point _volGrpAnchor;
        private bool _volGrpDragging;
        private Point _volGrpDragStartScreen;
        private Button _fullscreenBtn;
        private bool _fullscreenBtnDragging;
        private Point _fullscreenBtnDragOffset;
        private Button _msfsEndBtn;
        private bool _msfsEndBtnDragging;
        private Point _msfsEndBtnDragOffset;
        private Button _focusBtn;
        private bool _focusBtnDragging;
        private Point _focusBtnDragOffset;
        private Button _g3000Btn;
        private bool _g3000BtnDragging;
        private Point _g3000BtnDragOffset;
        private Button _g1000Btn;
        private bool _g1000BtnDragging;
        private Point _g1000BtnDragOffset;
        private bool _fsConnDragging;
        private Point _fsConnDragOffset;
        private DateTime _lastRepaint;
        private DateTime _lastElevatorTrimInvalidate;
        private DateTime _lastRudderTrimInvalidate;
        private System.Windows.Forms.Timer _g3kFuelSelAnimTimer;
        private bool _elevatorTrimAwaitingFirstTick;
        private bool _rudderTrimAwaitingFirstTick;
        private DateTime _lastCommandSentUtc;
        private Form _popoutReminderForm;
        private Label _popoutReminderMsgLbl;
        private Form _noAircraftMessageForm;
        private string _noAircraftMessageDismissedFor;
        private Panel _mainOverlayCard;
        private Label _mainOverlayMsgLbl;
        private Button _mainOverlayPrimaryBtn;
        private Button _mainOverlaySecondaryBtn;
        private Action _mainOverlayOnPrimaryClick;
        private Form _overlayPanel;
        private Panel _fsConnPanel;
        private Panel _appVersionPanel;
        private int _demoPaintDebugCount;
        private System.Windows.Forms.Timer _demoDisconnectedRefreshTimer;
        private bool _appVersionDragging;
        private Point _appVersionDragOffset;
        /// <summary>
        /// Shown in the version panel with a "v" prefix, giving "v00.00".
        /// </summary>
        private const string AppVersion = "00.00";
        private bool _taxiPropActive;
        private bool _thrSliderFollow;
        private bool _thrQuadrantVisible;
        private Button _thrQuadrantBtn;
        private bool _thrHandleDragging;
        private int _thrHandleDragOffsetY;
        private int _thrHandleDragOffsetX;
        private int _thrHandleDefaultY;
        private double _thrLeverPos;
        private DateTime _lastThrHandleInvalidate;
        private DateTime _lastG3kApSliderInvalidate;
        private DateTime _lastThrHandleDragInvalidate;
        private DateTime _lastIgn1Invalidate;
        private DateTime _lastIgn2Invalidate;
        private DateTime _lastFuel1Invalidate;
        private DateTime _lastFuel2Invalidate;
        private DateTime _lastSeSelectorInvalidate;
        private double _propLeverPosCached;
        private int _fuelValveCached;
        private System.Windows.Forms.Timer _thrLeverActiveReadTimer;
        private DateTime _thrLeverActiveReadUntilUtc;
        private bool _thrHandleLeftRail;
        private int _thrHandleRightRailX;
        private int _thrHandleLeftRailCenterY;
        private DateTime _thrIgnoreFollowUntil;
        private DateTime _thrIgnoreRightRailUntil;
        private double _lastThrLeverPos;
        private bool _tbm930ModCheckDone;
        private UiButton calibDragBtn;
        private AudioTriangle calibDragTri;
        private UiButton calibSelectedBtn;
        private AudioTriangle calibSelectedTri;
        private OverlayImage calibDragOverlay;
        private OverlayImage calibResizeOverlay;
        private OverlayImage calibSelectedOverlay;
        private UiButton calibResizeBtn;
        private int calibResizeBtnStartW;
        private int calibResizeBtnStartH;
        private int calibResizeBtnStartMouseX;
        private int calibResizeBtnStartMouseY;
        private Point calibDragOffset;
        private Point calibOverlayDragOffset;
        private float calibResizeStartWidth;
        private float calibResizeStartHeight;
        private int calibResizeStartMouseX;
        private int calibResizeStartMouseY;
        /// <summary>
        /// Fixed at (10, 10) and 180x60 by the constructor; readonly, so it cannot move afterwards.
        /// </summary>
        private readonly Rectangle calibExportBtnRect;
        private TextBox calibZoomBox;
        private int flapsAnimOffsetY;
        private int flapsAnimDir;
        private int _g3kFlapsAnimDir;
        private int _g3kFlapsPoscLast;
        private float _g3kFlapsCircleY_Current;
        private float _g3kFlapsCircleY_Target;
        private float _g3kFlapsCircleY_Start;
        private DateTime _g3kFlapsAnimStartTime;
        private float _g3kFlapsAnimDurationSec;
        private int _g3kFlapsIndX;
        private int _g3kFlapsIndYOffset;
        private bool _calibDragG3kFlapsInd;
        private Point _calibG3kFlapsIndDragStart;
        private int _calibG3kFlapsIndStartX;
        private int _calibG3kFlapsIndStartYOff;
        private int lgearAnimOffsetY;
        private bool lgearHandleUp;
        private int flapsIndX;
        private int flapsIndYOffset;
        private bool calibDragFlapsInd;
        private Point calibFlapsIndDragStart;
        private int calibFlapsIndStartX;
        private int calibFlapsIndStartYOff;
        private int trimIndX;
        private int trimIndYOffset;
        private bool calibDragTrimInd;
        private Point calibTrimIndDragStart;
        private int calibTrimIndStartX;
        private int calibTrimIndStartYOff;
        private DateTime flapsPressStart;
        private DateTime flapsReleaseStart;
        private int flapsOffsetAtRelease;
        private int _genericRpnSeq;
        private DateTime _lastPump1ClickUtc;
        private DateTime _lastPump2ClickUtc;
        private Bitmap _demoCompositeBg;
        private Image _demoCompositeBgSource;
        private int _demoCompositeBgAlpha;

        private System.ComponentModel.IContainer components;
        private TextBox simStatusTextBox;
        private Button closeButton;
        private PictureBox pbMain;

        // The 3840x2160 panel screen, a non-primary one preferred; null when there is none.
        internal static Screen FindPanelScreen() =>
            Screen.AllScreens.FirstOrDefault(sc => !sc.Primary && sc.Bounds.Width == 3840 && sc.Bounds.Height == 2160)
            ?? Screen.AllScreens.FirstOrDefault(sc => sc.Bounds.Width == 3840 && sc.Bounds.Height == 2160);

        public frmMain()
        {
            // pbMain, simStatusTextBox and closeButton are used below without being created here,
            // so this call must come before everything else.
            InitializeComponent();

            // Start values the code compares against before the first reading arrives.
            _currentAircraftTitle = "";
            // -1 here, and in the next three lines, differs from any valid zero-based index or
            // angle the code later compares against.
            flapsPoscPalanca_Last = -1;
            _g3kFlapsPoscLast = -1;
            _g3kFuelSelAngle = -1;
            _thrHandleDefaultY = -1;
            // Chained assignment: all three fields receive int.MinValue.
            _c408Idx3 = _c408Idx4 = _fuelTankSelector1 = int.MinValue;
            // NaN compares unequal to every value, itself included, so the first lever reading
            // never matches this start value.
            _lastThrLeverPos = double.NaN;

            // Full mode covers the 3840x2160 panel screen, a non-primary one preferred. Demo mode
            // is a sizable window, and pbMain follows its size for GetDemoTransform.
            if (IsDemoMode)
            {
                // In demo mode the client area is 1600x900 and pbMain fills it, so later control
                // positions computed from ClientSize use that width.
                FormBorderStyle = FormBorderStyle.Sizable;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new Size(1600, 900);
                pbMain.Dock = DockStyle.Fill;
                // Shown invokes its handlers in subscription order, so in demo mode
                // FrmMain_ShownDebug runs before frmMain_Shown and ApplyRegionOnShown.
                Shown += FrmMain_ShownDebug;
                LocationChanged += ApplyRegionOnMoveOrResize;
            }
            else
            {
                // In full mode the form takes the whole bounds of the screen FindPanelScreen
                // returns.
                Bounds = FindPanelScreen().Bounds;
            }

            // Drawing and input. PbMain_Paint is hooked before the surface, which paints its
            // buttons over the background.
            pbMain.Paint += PbMain_Paint;
            // The lists exist before the surface and before BuildG1000Keys,
            // BuildClassicSwitchPanel and BuildG3000Panel, which run later in this constructor.
            audioTriangles = new List<AudioTriangle>();
            overlayImages = new List<OverlayImage>();
            g3000OverlayImages = new List<OverlayImage>();
            // The surface receives method groups rather than values, so it reads the form's
            // current calibration, G3000 and cover state on every use; ToVirtualCoords converts
            // mouse positions and MarkCommandSent runs on any click.
            mainSurface = new UiSurface(pbMain)
            {
                SuppressInput = IsCalibrationOrG3000Active,
                HideAreasWhenActive = IsG3000Active,
                IsHiddenByCover = IsHiddenByActiveCover,
                TransformMouse = ToVirtualCoords,
                OnAnyClick = MarkCommandSent
            };
            uiSurfaces = new List<UiSurface> { mainSurface };
            // These form-level handlers are attached alongside the surface's own input handling on
            // pbMain.
            pbMain.MouseDown += PbMainTranslated_MouseDown;
            pbMain.MouseMove += PbMainTranslated_MouseMove;
            pbMain.MouseUp += PbMainTranslated_MouseUp;
            // A 30 ms interval gives about 33 ticks per second.
            uiSurfaceTimer = new System.Windows.Forms.Timer { Interval = 30 };
            uiSurfaceTimer.Tick += uiSurfaceTimer_Tick;
            uiSurfaceTimer.Start();
            calibExportBtnRect = new Rectangle(10, 10, 180, 60);
            // The show-areas button starts near the bottom-right corner of the 3840x2160 layout.
            _showAreasBtnPos = new Point(3767, 2087);
            // Starts hidden and lives on pbMain; CalibZoomBox_KeyDown handles its keys.
            calibZoomBox = new TextBox { Visible = false, Width = 80 };
            calibZoomBox.KeyDown += CalibZoomBox_KeyDown;
            pbMain.Controls.Add(calibZoomBox);

            // Art: blank placeholders until the panel images are added under Resources.
            _bgImage = LoadOverlayImage("bg_g1000.png");
            _bgG3000Image = LoadOverlayImage("bg_g3000.png");
            trimFrames = new Image[TRIM_FRAME_COUNT];
            rudderTrimFrames = new Image[RUDDER_TRIM_FRAME_COUNT];
            // One loop fills both frame arrays, bounded by TRIM_FRAME_COUNT, which equals
            // RUDDER_TRIM_FRAME_COUNT at 26. The format {i:00} pads to two digits, so i = 3 loads
            // trim_03.png and rudder_trim_03.png.
            for (int i = 0; i < TRIM_FRAME_COUNT; i++)
            {
                trimFrames[i] = LoadOverlayImage($"trim_{i:00}.png");
                rudderTrimFrames[i] = LoadOverlayImage($"rudder_trim_{i:00}.png");
            }

            // Form events and keys: F12 toggles calibration, ProcessCmdKey takes the arrows.
            Load += frmMain_Load;
            Shown += frmMain_Shown;
            Shown += ApplyRegionOnShown;
            SizeChanged += ApplyRegionOnMoveOrResize;
            // KeyPreview lets the form see key presses before the focused child control does, so
            // F12 works wherever focus sits.
            KeyPreview = true;
            KeyDown += (s, e) => HandleCalibrationToggleKey(e);

            // The gear button on the form opens the control panel, an owned form over the panel
            // whose own gear button closes it again.
            // Each button drags in calibration mode and saves its place on release.
            Button DragBtn(string text, int x, int y, EventHandler click, MouseEventHandler down, MouseEventHandler move, MouseEventHandler up, int w = 90)
            {
                // w defaults to 90, and the G1000 and G3000 buttons pass 170.
                Button b = MakeBtn(text, w);
                b.Location = new Point(x, y);
                b.Click += click;
                b.MouseDown += down;
                b.MouseMove += move;
                b.MouseUp += up;
                return b;
            }

            // In demo mode ClientSize is 1600 wide at this point, so the gear button starts at x =
            // 1500. It stays on the main form, not on the overlay, so it can open the overlay.
            _gearBtn = DragBtn("⚙", ClientSize.Width - 100, 10, (s, e) => GearBtn_Click_ToggleOverlay(), GearBtn_MouseDown, GearBtn_MouseMove, GearBtn_MouseUp);
            _gearBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _gearBtn.Paint += GearBtn_Paint_SlashIfEditing;
            Controls.Add(_gearBtn);
            _gearBtn.BringToFront();

            // Borderless, kept out of the taskbar, and 3840x2160. With TransparencyKey equal to
            // the black background, Windows draws the black areas as see-through and passes clicks
            // there through to the panel below.
            _overlayPanel = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Bounds = new Rectangle(0, 0, 3840, 2160),
                BackColor = Color.Black,
                TransparencyKey = Color.Black,
                KeyPreview = true
            };
            _overlayPanel.Paint += OverlayPanel_Paint;
            _overlayPanel.KeyDown += (s, e) => HandleCalibrationToggleKey(e);
            // Each time the overlay appears it takes the main form's client rectangle in screen
            // coordinates, so in demo mode it covers the window rather than a full 3840x2160 area.
            _overlayPanel.VisibleChanged += (s, e) => { if (_overlayPanel.Visible) _overlayPanel.Bounds = RectangleToScreen(ClientRectangle); };

            // Empty text; OverlayGearBtn_Paint draws its face. It sits at x = 3740, the same x as
            // the form's gear button at full width, and it toggles the same overlay.
            _overlayGearBtn = MakeBtn("");
            _overlayGearBtn.Location = new Point(3740, 10);
            _overlayGearBtn.Click += (s, e) => GearBtn_Click_ToggleOverlay();
            _overlayGearBtn.Paint += OverlayGearBtn_Paint;

            _configBtn = DragBtn("🔧", 3640, 10, btnConfig_Click, btnConfig_MouseDown, btnConfig_MouseMove, btnConfig_MouseUp);

            _fsConnPanel = new Panel { Location = new Point(3277, 90), Size = new Size(363, 110), BackColor = Color.FromArgb(40, 40, 40) };
            _fsConnPanel.Paint += fsConn_Paint;
            _fsConnPanel.MouseDown += fsConn_MouseDown;
            _fsConnPanel.MouseMove += fsConn_MouseMove;
            _fsConnPanel.MouseUp += fsConn_MouseUp;
            // The designer-created status box moves into the connection panel. The title label
            // below is 353 wide at x = 5, leaving 5 pixels on each side of the 363-wide panel.
            simStatusTextBox.Location = new Point(5, 5);
            _aircraftTitleLbl = new Label { Text = "—", Location = new Point(5, 65), Size = new Size(353, 40), ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter };
            // The label has its own MouseDown and MouseUp handlers but shares fsConn_MouseMove
            // with the panel.
            _aircraftTitleLbl.MouseDown += fsConnLabel_MouseDown;
            _aircraftTitleLbl.MouseMove += fsConn_MouseMove;
            _aircraftTitleLbl.MouseUp += fsConnLabel_MouseUp;
            _fsConnPanel.Controls.Add(simStatusTextBox);
            _fsConnPanel.Controls.Add(_aircraftTitleLbl);

            _appVersionPanel = new Panel { Location = new Point(3650, 90), Size = new Size(180, 40), BackColor = Color.FromArgb(40, 40, 40) };
            var appVersionLabel = new Label { Text = "v" + AppVersion, Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter };
            appVersionLabel.MouseDown += appVersionLabel_MouseDown;
            appVersionLabel.MouseMove += appVersionLabel_MouseMove;
            appVersionLabel.MouseUp += appVersionLabel_MouseUp;
            _appVersionPanel.Controls.Add(appVersionLabel);

            // 3470 + 170 = 3640, then a 20-pixel gap to 3660, and 3660 + 170 = 3830, which leaves
            // 10 pixels before the 3840 edge.
            _g1000Btn = DragBtn("G1000", 3470, 220, G1000Btn_Click, G1000Btn_MouseDown, G1000Btn_MouseMove, G1000Btn_MouseUp, 170);
            _g3000Btn = DragBtn("G3000", 3660, 220, G3000Btn_Click, G3000Btn_MouseDown, G3000Btn_MouseMove, G3000Btn_MouseUp, 170);
            // Starts hidden; nothing in this constructor shows it.
            _thrQuadrantBtn = MakeBtn("THR");
            _thrQuadrantBtn.Location = new Point(3740, 300);
            _thrQuadrantBtn.Visible = false;
            _thrQuadrantBtn.Click += ThrQuadrantBtn_Click;

            _volUpBtn = MakeBtn("🔊");
            _volDownBtn = MakeBtn("🔉");
            _volUpBtn.Click += volUpBtn_Click;
            _volDownBtn.Click += volDownBtn_Click;
            // Both volume buttons share the volGroup drag handlers, unlike the other buttons,
            // which each have their own.
            foreach (var volBtn in new[] { _volUpBtn, _volDownBtn })
            {
                volBtn.MouseDown += volGroup_MouseDown;
                volBtn.MouseMove += volGroup_MouseMove;
                volBtn.MouseUp += volGroup_MouseUp;
            }
            _volGrpAnchor = new Point(3740, 380);
            // Called after _volGrpAnchor is assigned; no position is set on either volume button
            // before this call.
            RepositionVolButtons();

            _fullscreenBtn = DragBtn("⛶", 3640, 380, fullscreenBtn_Click, fullscreenBtn_MouseDown, fullscreenBtn_MouseMove, fullscreenBtn_MouseUp);
            // The END button clicks through cockpitViewBtn_Click but drags through the msfsEndBtn
            // handlers.
            _msfsEndBtn = DragBtn("END", 3640, 450, cockpitViewBtn_Click, msfsEndBtn_MouseDown, msfsEndBtn_MouseMove, msfsEndBtn_MouseUp);
            _focusBtn = DragBtn("🎯", 3540, 380, focusBtn_Click, focusBtn_MouseDown, focusBtn_MouseMove, focusBtn_MouseUp);

            closeButton.MouseDown += CloseBtn_MouseDown;
            closeButton.MouseMove += CloseBtn_MouseMove;
            closeButton.MouseUp += CloseBtn_MouseUp;

            // Moves thirteen controls onto the overlay form. Adding closeButton here takes it out
            // of its designer parent, since a WinForms control has only one parent.
            foreach (Control c in new Control[] { _overlayGearBtn, _configBtn, _fsConnPanel, _appVersionPanel, _g1000Btn, _g3000Btn,
                                                  _thrQuadrantBtn, _volUpBtn, _volDownBtn, _fullscreenBtn, _msfsEndBtn, _focusBtn, closeButton })
            {
                // Anchored right, so a demo window keeps the group at its right edge.
                c.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                _overlayPanel.Controls.Add(c);
            }
            // Runs after all mode buttons exist.
            UpdateCockpitModeButtons();

            // The message card over the panel, e.g. the TBM930 mod suggestion.
            _mainOverlayCard = new Panel { Visible = false, BackColor = Color.White, Size = new Size(1400, 560) };
            _mainOverlayCard.Paint += MainOverlayCard_Paint;
            // The label spans x 40 to 1360 and the buttons spans y 460 to 523, leaving a margin
            // inside the 1400x560 card.
            _mainOverlayMsgLbl = new Label { Location = new Point(40, 30), Size = new Size(1320, 400), Font = new Font("Segoe UI", 18), ForeColor = Color.Black };
            _mainOverlayPrimaryBtn = new Button { Location = new Point(760, 460), Size = new Size(360, 63), BackColor = Color.FromArgb(235, 91, 37), ForeColor = Color.White, FlatStyle = FlatStyle.Flat, Font = new Font("Segoe UI", 14, FontStyle.Bold) };
            _mainOverlayPrimaryBtn.Click += MainOverlayPrimaryBtn_Click;
            _mainOverlaySecondaryBtn = new Button { Text = "Close", Location = new Point(1140, 460), Size = new Size(220, 63), FlatStyle = FlatStyle.Flat, Font = new Font("Segoe UI", 14) };
            // The secondary button only hides the card, which through VisibleChanged also stops
            // the one-minute timer.
            _mainOverlaySecondaryBtn.Click += (s, e) => _mainOverlayCard.Visible = false;
            _mainOverlayCard.Controls.AddRange(new Control[] { _mainOverlayMsgLbl, _mainOverlayPrimaryBtn, _mainOverlaySecondaryBtn });
            var mainOverlayTimer = new System.Windows.Forms.Timer { Interval = 60000 };
            mainOverlayTimer.Tick += MainOverlayTimer_Tick;
            // The timer stops on every visibility change and restarts only when the card is shown,
            // so each showing gets a fresh minute. On a 3840x2160 pbMain the card centers at
            // (1220, 800).
            _mainOverlayCard.VisibleChanged += (s, e) =>
            {
                mainOverlayTimer.Stop();
                if (!_mainOverlayCard.Visible) return;
                _mainOverlayCard.Location = new Point((pbMain.Width - _mainOverlayCard.Width) / 2, (pbMain.Height - _mainOverlayCard.Height) / 2);
                mainOverlayTimer.Start();
            };
            pbMain.Controls.Add(_mainOverlayCard);

            // The two layouts, then the positions saved by calibration.
            BuildG1000Keys();
            BuildClassicSwitchPanel();
            BuildG3000Panel();
            LoadCalibrationPositions();
            // First throws InvalidOperationException when no overlay named G3K_THR_HANDLE exists,
            // so BuildG3000Panel must add it before this line.
            if (_thrHandleDefaultY < 0) _thrHandleDefaultY = g3000OverlayImages.First(o => o.Name == "G3K_THR_HANDLE").BasePos.Y;

            // The knob-box reader runs only behind the author's switch.
            if (enableHidReading)
            {
                // A background thread does not keep the process running after the last foreground
                // thread ends.
                hidThread5 = new Thread(ReadHidButtons5) { IsBackground = true };
                hidThread5.Start();
            }
        }

        /// <summary>
        /// Win32 imports: ReleaseCapture and SendMessage go with WM_NCLBUTTONDOWN and HTCAPTION
        /// above, and nint carries pointer-sized window handles.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern int SendMessage(nint hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Win32 imports for foreground handling: find the foreground window and its thread, then
        /// attach input queues between threads before SetForegroundWindow.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(nint hWnd);

        [DllImport("user32.dll")]
        private static extern nint GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(nint hWnd, out uint processId);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        [DllImport("user32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        /// <summary>
        /// Synthesizes one key event per call; a full keystroke needs a second call with
        /// KEYEVENTF_KEYUP.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, nuint dwExtraInfo);

        /// <summary>
        /// Case-insensitive substring match on "DA40" or "DA 40", so any title that contains either
        /// spelling counts.
        /// </summary>
        private bool IsDA40()
        {
            return _currentAircraftTitle.IndexOf("DA40", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("DA 40", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsC400()
        {
            return _currentAircraftTitle.IndexOf("C400", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("Corvalis", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Any title containing "172" matches, but a title that also contains "Classic" or "IFD" is
        /// excluded, e.g. "Test 172 IFD" returns false.
        /// </summary>
        private bool IsC172()
        {
            bool matches = _currentAircraftTitle.IndexOf("C172", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("172", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("Skyhawk", StringComparison.OrdinalIgnoreCase) >= 0;
            return matches
                && _currentAircraftTitle.IndexOf("Classic", StringComparison.OrdinalIgnoreCase) < 0
                && _currentAircraftTitle.IndexOf("IFD", StringComparison.OrdinalIgnoreCase) < 0;
        }

        /// <summary>
        /// Checks aircraft in a fixed order and the first match wins, so a title containing both
        /// "C400" and "172" gets the C400 labels. Slot 1 and slot 2 get the first two labels and
        /// any other slot number, 0 or 3 alike, gets the third. An unmatched title yields an empty
        /// string.
        /// </summary>
        private string SeSelectorLabelText(int slot)
        {
            if (IsC400())
                return slot == 1 ? "OFF" : slot == 2 ? "LEFT" : "RIGHT";
            if (IsC172())
                return slot == 1 ? "LEFT" : slot == 2 ? "BOTH" : "RIGHT";
            if (IsBonanzaG36())
                return slot == 1 ? "OFF" : slot == 2 ? "LEFT" : "RIGHT";
            if (IsCirrusSR22())
                return slot == 1 ? "OFF" : slot == 2 ? "LEFT" : "RIGHT";
            if (IsDA40())
                return slot == 1 ? "OFF" : slot == 2 ? "NORMAL" : "EMERGENCY";
            if (IsC408())
                return slot == 1 ? "L TANK" : slot == 2 ? "TRANSF OFF" : "R TANK";
            return "";
        }

        /// <summary>
        /// "G58" alone is enough, so the match is not limited to titles naming the Baron.
        /// </summary>
        private bool IsBaronG58()
        {
            return _currentAircraftTitle.IndexOf("Baron", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("G58", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Any title containing "208" counts, whether or not it names the Caravan.
        /// </summary>
        private bool IsCaravan()
        {
            return _currentAircraftTitle.IndexOf("Caravan", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("208", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private bool IsCirrusSR22()
        {
            return _currentAircraftTitle.IndexOf("SR22", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("Cirrus", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Cirrus titles use this scheme on either simulator version, Caravan titles only when
        /// _isMsfs2024 is true.
        /// </summary>
        private bool UsesCaravanPumpScheme()
        {
            return (IsCaravan() && _isMsfs2024) || IsCirrusSR22();
        }

        /// <summary>
        /// The Baron and Bonanza qualify only on 2024. The Caravan qualifies on both versions: on
        /// 2024 through UsesCaravanPumpScheme, otherwise through the last clause. Cirrus qualifies
        /// always.
        /// </summary>
        private bool UsesPump1_3StateUi()
        {
            return (IsBaronG58() && _isMsfs2024)
                || UsesCaravanPumpScheme()
                || (IsBonanzaG36() && _isMsfs2024)
                || (IsCaravan() && !_isMsfs2024);
        }

        /// <summary>
        /// Matches "Bonanza" or "G36" in any case, by substring like the other helpers.
        /// </summary>
        private bool IsBonanzaG36()
        {
            return _currentAircraftTitle.IndexOf("Bonanza", StringComparison.OrdinalIgnoreCase) >= 0
                || _currentAircraftTitle.IndexOf("G36", StringComparison.OrdinalIgnoreCase) >= 0;
        }

    }
}
