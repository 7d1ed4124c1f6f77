/*
 * Handles each SimConnect object-data reply by matching its request ID against the REQUESTS values
 * and copying the single struct in dwData[0] into the form's cached cockpit state. Most branches
 * compare the new value with the cached field, return early when nothing changed, and otherwise
 * store it and invalidate pbMain so the panel redraws from the cached fields. Several simulator
 * variables can feed the same field, so branches accept or skip a value depending on the aircraft
 * checks and _isMsfs2024, leaving one source per aircraft and simulator version. The aircraft
 * title reply also runs one-off actions when the aircraft type changes, and re-reads trims, flaps,
 * throttle, lights and fuel selectors when the title text changes.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Http;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;

#nullable disable
namespace SimConnect3
{
  public partial class frmMain : Form
  {
    /// <summary>
    /// Runs once per received packet, and only the first branch whose request ID matches does any
    /// work. Each branch is the last code in the method, so an early return inside a branch only
    /// skips that branch's remaining steps. A request ID that matches no branch reaches the final
    /// else and is ignored.
    /// </summary>
    private void Simconnect_OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
    {
      if (data.dwRequestID == (uint) REQUESTS.RequestAircraftTitle)
      {
        // A null title in the struct is treated as the empty string, so the comparison and the
        // label assignment below never see null.
        string title = ((AircraftInfoStruct) data.dwData[0]).title ?? "";
        // Computed before the field is overwritten, and used at the end of this branch to decide
        // whether the full resync runs.
        bool titleChanged = title != this._currentAircraftTitle;
        // These type checks are taken before _currentAircraftTitle is overwritten. Comparing them
        // with the same checks after the assignment tells whether the aircraft has just become
        // that type.
        bool wasBaron = this.IsBaronG58();
        bool wasCaravanOrCirrus = this.IsCaravan() || this.IsCirrusSR22();
        bool wasBonanza = this.IsBonanzaG36();
        bool wasDA62 = this.IsDA62();
        bool wasC408 = this.IsC408();
        bool wasTbm = this.IsTBM930();
        this._currentAircraftTitle = title;
        // The label is only touched when it exists and its text differs, so repeated replies with
        // the same title do not reassign it.
        if (this._aircraftTitleLbl != null && this._aircraftTitleLbl.Text != title)
          this._aircraftTitleLbl.Text = title;
        // Because of the else-if chain, at most one transition action runs per reply, checked in
        // this order. For example, a switch into a Baron forces its fuel pumps off and skips every
        // later check. The Bonanza and TBM actions also require _isMsfs2024, and a reply for the
        // same type as before triggers none of them.
        if (this.IsBaronG58() && !wasBaron)
          this.ForceBaronFuelPumpsOff();
        else if ((this.IsCaravan() || this.IsCirrusSR22()) && !wasCaravanOrCirrus)
          this.ForceCaravanFuelPumpOff();
        else if (this.IsBonanzaG36() && !wasBonanza && this._isMsfs2024)
          this.ForceBonanzaFuelPumpOff();
        else if (this.IsDA62() && !wasDA62)
        {
          // For a DA62 the fuel valves are synced from propeller RPM rather than forced off like
          // the pumps of the other types.
          this.SyncDA62FuelValvesFromRpm();
        }
        else
        {
          // Reached only when none of the earlier transitions matched, so a C408 or TBM entry is
          // acted on only if the aircraft did not also match an earlier type check.
          if (this.IsC408() && !wasC408)
            this.ForceC408FuelTransferOff();
          else if (this.IsTBM930() && !wasTbm && this._isMsfs2024)
            this.ForceTbmPulseLightOff();
        }
        // The G3000 state is turned on when entering a TBM and off when leaving one. This happens
        // only when _g3000Active differs from the wanted state and calibration mode is off. For
        // example, a switch from TBM to C172 while _g3000Active is true calls
        // SetG3000Active(false).
        bool isTbm = this.IsTBM930();
        if (isTbm != wasTbm && this._g3000Active != isTbm && !this.calibrationMode)
          this.SetG3000Active(isTbm);
        // Runs on every title reply, whether or not the title changed.
        this.RefreshNoCompatibleAircraftMessage(false);
        // Everything after this return runs only for a new title text, so repeated replies with
        // the same title do not re-read the controls.
        if (!titleChanged)
          return;
        // The labels and covers drawn depend on the aircraft type.
        this.pbMain.Invalidate();
        // Each control's simulator state is read again after an aircraft change, so the panel
        // starts from the new aircraft's values rather than the previous aircraft's cached ones.
        this.SyncFlapsNumPosOnce();
        this.SyncFlapsHandleIndexOnce();
        this.SyncElevatorTrimOnce();
        this.SyncRudderTrimOnce();
        this.SyncThrLeverPosOnce();
        // Lights and fuel tank selectors are re-read last, after the flap, trim and throttle
        // syncs.
        this.SyncAllLightsOnce();
        this.PollFuelTankSelectors();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFlapsNumPos)
      {
        // The number of flap positions decides how the flap handle is drawn, so any change redraws
        // the whole panel.
        FlapsNumPosStruct currentFlapsNumPosStruct = (FlapsNumPosStruct) data.dwData[0];
        if (this.flapsNumPositions == currentFlapsNumPosStruct.value)
          return;
        this.flapsNumPositions = currentFlapsNumPosStruct.value;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFlapsHandleIndex)
      {
        FlapsHandleIndexStruct currentHandleIndexStruct = (FlapsHandleIndexStruct) data.dwData[0];
        // flapsPoscPalanca holds the handle index last read from the simulator.
        if (this.flapsPoscPalanca == currentHandleIndexStruct.value)
          return;
        this.flapsPoscPalanca = currentHandleIndexStruct.value;
        // Each change opens a two-second active-read window and starts its timer. The timer is
        // called with a null check, so a reply that arrives before the timer exists is still
        // stored and drawn.
        this._flapsActiveReadUntilUtc = DateTime.UtcNow.AddSeconds(2.0);
        this._flapsActiveReadTimer?.Start();
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElevatorTrimPos)
      {
        ElevatorTrimStruct elevatorTrimStruct = (ElevatorTrimStruct) data.dwData[0];
        if (this.elevatorTrim == elevatorTrimStruct.value)
          return;
        // The delta is taken before the cached value is overwritten; it drives the wheel animation
        // below.
        double delta = elevatorTrimStruct.value - this.elevatorTrim;
        this.elevatorTrim = elevatorTrimStruct.value;
        // While either trim wheel is being dragged, the frame position is not moved from simulator
        // replies; only the cached trim value changes.
        if (!this.trimDragging && !this._g3kTrimDragging)
        {
          // The trim change is scaled to wheel frames as half the delta, times the frame count,
          // times 35. The result is then subtracted, so an increase in trim turns the wheel
          // backwards through the frames. For example, a delta of 0.02 with a count of 60 gives
          // 0.01 * 60 * 35 = 21 frames.
          float frameDelta = (float) (delta / 2.0) * TRIM_FRAME_COUNT * 35f;
          this.trimFramePos -= frameDelta;
          // Wraps the position back into the range from 0 up to the count. The C# remainder keeps
          // the sign of the dividend, so the count is added and the remainder taken again to fix
          // negatives. For example, with a count of 60, -5 becomes (-5 + 60) % 60 = 55, and 65
          // becomes 5.
          this.trimFramePos = (this.trimFramePos % TRIM_FRAME_COUNT + TRIM_FRAME_COUNT) % TRIM_FRAME_COUNT;
        }
        // While dragging, redraws are limited to one per 50 ms. Otherwise the limit is
        // one per 200 ms.
        double invalidateIntervalMs = this.trimDragging || this._g3kTrimDragging ? 50 : 200;
        // When the last redraw was too recent, the redraw is skipped but the new value stays
        // stored, so the next allowed redraw shows it. IsHandleCreated keeps this from
        // invalidating a control whose window does not exist yet.
        if (this.pbMain.IsHandleCreated && (DateTime.UtcNow - this._lastElevatorTrimInvalidate).TotalMilliseconds >= invalidateIntervalMs)
        {
          this._lastElevatorTrimInvalidate = DateTime.UtcNow;
          // The classic trim zone and the G3000 trim zone are each grown by 80 on every side and
          // then merged. One invalidate then covers both wheels and their surroundings, and the
          // union is converted by ToRealInvalidateRect before use.
          Rectangle r1 = Rectangle.Inflate(this.trimZone, 80 /*0x50*/, 80 /*0x50*/);
          Rectangle r2 = Rectangle.Inflate(this._g3kTrimZone, 80 /*0x50*/, 80 /*0x50*/);
          this.pbMain.Invalidate(this.ToRealInvalidateRect(Rectangle.Union(r1, r2)));
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestRudderTrimPos)
      {
        // Rudder trim arrives scaled by 100 and is divided down before the comparison, so 25
        // becomes 0.25.
        double value = ((RudderTrimStruct) data.dwData[0]).value / 100.0;
        if (this.rudderTrim == value)
          return;
        double delta = value - this.rudderTrim;
        this.rudderTrim = value;
        // Uses the same wheel-frame scaling and wrap as the elevator trim, but with the rudder
        // frame count and the rudder drag flags.
        if (!this.rudderTrimDragging && !this._g3kRudderTrimDragging)
        {
          float frameDelta = (float) (delta / 2.0) * RUDDER_TRIM_FRAME_COUNT * 35f;
          this.rudderTrimFramePos -= frameDelta;
          this.rudderTrimFramePos = (this.rudderTrimFramePos % RUDDER_TRIM_FRAME_COUNT + RUDDER_TRIM_FRAME_COUNT) % RUDDER_TRIM_FRAME_COUNT;
        }
        // Unlike the elevator, rudder trim redraws are limited to one per 50 ms whether or not a
        // drag is in progress.
        if (!this.pbMain.IsHandleCreated || (DateTime.UtcNow - this._lastRudderTrimInvalidate).TotalMilliseconds < 50.0)
          return;
        this._lastRudderTrimInvalidate = DateTime.UtcNow;
        Rectangle r1 = Rectangle.Inflate(this.rudderTrimZone, 80 /*0x50*/, 80 /*0x50*/);
        Rectangle r2 = Rectangle.Inflate(this._g3kRudderTrimZone, 80 /*0x50*/, 80 /*0x50*/);
        this.pbMain.Invalidate(this.ToRealInvalidateRect(Rectangle.Union(r1, r2)));
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelTankSelector1)
      {
        // The raw selector value is stored and UpdateFuelSelectorState derives the drawn state
        // from it; this branch does not invalidate pbMain itself.
        FuelTankSelector1Struct currentSelector1Struct = (FuelTankSelector1Struct) data.dwData[0];
        if (this._fuelTankSelector1 == currentSelector1Struct.value)
          return;
        this._fuelTankSelector1 = currentSelector1Struct.value;
        this.UpdateFuelSelectorState();
        // Each change opens a two-second active-read window shared by both tank selectors.
        this._fuelTankSelectorActiveReadUntilUtc = DateTime.UtcNow.AddSeconds(2.0);
        this._fuelTankSelectorActiveReadTimer?.Start();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelTankSelector2)
      {
        // Same handling as selector 1. Both selectors feed the same update method and the same
        // active-read window.
        FuelTankSelector2Struct currentSelector2Struct = (FuelTankSelector2Struct) data.dwData[0];
        if (this._fuelTankSelector2 == currentSelector2Struct.value)
          return;
        this._fuelTankSelector2 = currentSelector2Struct.value;
        this.UpdateFuelSelectorState();
        this._fuelTankSelectorActiveReadUntilUtc = DateTime.UtcNow.AddSeconds(2.0);
        this._fuelTankSelectorActiveReadTimer?.Start();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestThrottleLeverPos)
      {
        ThrottleLeverPosStruct currentLeverPosStruct = (ThrottleLeverPosStruct) data.dwData[0];
        if (this._thrLeverPos == currentLeverPosStruct.value)
          return;
        // The throttle lever gets its own two-second active-read window before the handle is
        // updated from the new value.
        this._thrLeverPos = currentLeverPosStruct.value;
        this._thrLeverActiveReadUntilUtc = DateTime.UtcNow.AddSeconds(2.0);
        this._thrLeverActiveReadTimer?.Start();
        // Passes false here, while the prop lever and fuel valve branches pass true.
        this.UpdateThrHandleFromLeverPos(false);
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightBeacon)
      {
        // Only bit 0 of the value counts, so 1 and 3 read as on and 2 reads as off.
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.beaconActive)
          return;
        this.beaconActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightLand)
      {
        // Uses the same bit-0 test as the beacon. Each light has its own cached flag and redraws
        // only when that flag flips.
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.landActive)
          return;
        this.landActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightTaxi)
      {
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.taxiActive)
          return;
        this.taxiActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightNav)
      {
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.navActive)
          return;
        this.navActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightStrobe)
      {
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.strobeActive)
          return;
        this.strobeActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightRecogn)
      {
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.recognActive)
          return;
        this.recognActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightPanel)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        // Three cases apply. For a C172 outside MSFS 2024 the current flag is kept, so this reply
        // never changes it and the C172PanelLightPot branch drives it instead. For a Baron outside
        // MSFS 2024 bit 0 is inverted, so 0 reads as lit. In every other case bit 0 set means lit.
        bool flag = this.IsC172() && !this._isMsfs2024 ? this.panelLightActive : (this.IsBaronG58() && !this._isMsfs2024 ? (num & 1) == 0 : (num & 1) != 0);
        if (flag == this.panelLightActive)
          return;
        this.panelLightActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightLogo)
      {
        // The logo light value is cached without a redraw, unlike the numeric logo lighting value
        // below.
        this._lightLogo = ((LightBoolStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightingLogo1)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._lightingLogo1)
          return;
        this._lightingLogo1 = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestLightingWing1)
      {
        // The wing lighting value is cached without a redraw or a change check.
        this._lightingWing1 = ((LightNumberStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestMasterBattery)
      {
        // Exactly 0 means the battery is off, and any nonzero value means it is on.
        bool flag = ((LightBoolStruct) data.dwData[0]).value == 0;
        if (flag == this.masterBatteryOff)
          return;
        this.masterBatteryOff = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAvionics1)
      {
        // Skipped for a DA62, C172 or Caravan in MSFS 2024, where avionics1Off comes from the
        // matching line-connection branch further down. In all other cases 0 means off.
        if (this.IsDA62() && this._isMsfs2024 || this.IsC172() && this._isMsfs2024 || this.IsCaravan() && this._isMsfs2024)
          return;
        bool flag = ((LightBoolStruct) data.dwData[0]).value == 0;
        if (flag == this.avionics1Off)
          return;
        this.avionics1Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAvionics2)
      {
        // Ignored for a C172 or Caravan in MSFS 2024, which take avionics2Off from their
        // line-connection branches. Also ignored for a Cirrus SR22 or DA40 outside MSFS 2024,
        // where nothing in this method sets avionics2Off.
        if (this.IsC172() && this._isMsfs2024 || this.IsCaravan() && this._isMsfs2024 || this.IsCirrusSR22() && !this._isMsfs2024 || this.IsDA40() && !this._isMsfs2024)
          return;
        bool flag = ((LightBoolStruct) data.dwData[0]).value == 0;
        if (flag == this.avionics2Off)
          return;
        this.avionics2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAltGen1)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value == 0;
        if (flag == this.altGen1Off)
          return;
        this.altGen1Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAltGen2)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value == 0;
        // Ignored for a Caravan in MSFS 2024 and for any DA40. Those aircraft take altGen2Off from
        // the Caravan line-connection branch and the DA40 essential bus branch.
        if (this.IsCaravan() && this._isMsfs2024 || this.IsDA40() || flag == this.altGen2Off)
          return;
        this.altGen2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn1Left)
      {
        // The left, right and starter values are stored raw and combined by UpdateIgnition1State.
        // There is no change check, so every reply recomputes the state.
        this._ign1Left = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition1State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn1Right)
      {
        this._ign1Right = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition1State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn1Starter)
      {
        this._ign1Starter = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition1State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn2Left)
      {
        // Engine 2 ignition follows the same pattern and is combined by UpdateIgnition2State.
        this._ign2Left = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition2State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn2Right)
      {
        this._ign2Right = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition2State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIgn2Starter)
      {
        this._ign2Starter = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateIgnition2State();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelPump1)
      {
        // Each pump reply stores its raw value and calls UpdateFuelPumpState, which can see all
        // five cached pump values. There is no change check here.
        this._readFuelpump1 = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateFuelPumpState();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelPump2)
      {
        this._readFuelpump2 = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateFuelPumpState();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelPump1_2024)
      {
        this._readFuelpump1_2024 = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateFuelPumpState();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelPump2_2024)
      {
        this._readFuelpump2_2024 = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateFuelPumpState();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelPumpIdx3_2024)
      {
        this._readFuelpumpIdx3_2024 = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateFuelPumpState();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCom1)
      {
        // COM1 receive and transmit are both set from one value, so the early return needs both to
        // match already.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.com1Active && flag == this.com1Tx)
          return;
        this.com1Active = this.com1Tx = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCom2)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.com2Active && flag == this.com2Tx)
          return;
        this.com2Active = this.com2Tx = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestComReceiveAll)
      {
        // Nonzero means the receive-all mode is on.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.comReceiveAll)
          return;
        this.comReceiveAll = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDmeSound)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.dmeActive)
          return;
        this.dmeActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestSpkrSound)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.spkrActive)
          return;
        this.spkrActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestMkrMute)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.mkrMute)
          return;
        this.mkrMute = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestNav1Sound)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.nav1Active)
          return;
        this.nav1Active = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAdfSound)
      {
        // adfMute is true when the value is nonzero, the same test the audio active flags above
        // use.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.adfMute)
          return;
        this.adfMute = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestNav2Sound)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.nav2Active)
          return;
        this.nav2Active = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApVsHold)
      {
        // Autopilot mode flags are kept as raw integers rather than booleans, so any change in the
        // integer triggers a redraw, not just a change between zero and nonzero.
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apVsHold)
          return;
        this._apVsHold = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApFlcActive)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apFlcActive)
          return;
        this._apFlcActive = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApWingLeveler)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apWingLeveler)
          return;
        this._apWingLeveler = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApHdgLock)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apHdgLock)
          return;
        this._apHdgLock = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApAprHold)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apAprHold)
          return;
        this._apAprHold = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApGsHold)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apGsHold)
          return;
        this._apGsHold = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApNav1Lock)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apNav1Lock)
          return;
        this._apNav1Lock = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApFdActive)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apFdActive)
          return;
        this._apFdActive = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApAltLock)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apAltLock)
          return;
        this._apAltLock = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApVnavBtn)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apVnavBtn)
          return;
        this._apVnavBtn = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApYawDamper)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apYawDamper)
          return;
        this._apYawDamper = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApBcHold)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apBcHold)
          return;
        this._apBcHold = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestXfrPushL)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._xfrPushL)
          return;
        this._xfrPushL = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestMasterCautionActive)
      {
        // The master caution and master warning values are also kept raw and redraw on any change.
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._masterCautionActive)
          return;
        this._masterCautionActive = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestMasterWarningActive)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._masterWarningActive)
          return;
        this._masterWarningActive = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecStarter)
      {
        // The starter and ignition electrical values are kept as doubles and compared exactly.
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._elecStarter)
          return;
        this._elecStarter = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecIgnition)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._elecIgnition)
          return;
        this._elecIgnition = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApDisengaged)
      {
        // Cached without a redraw. The two trim-disabled flags below are handled the same way.
        this._apDisengaged = ((LightBoolStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestRudderTrimDisabled)
      {
        this._rudderTrimDisabled = ((LightBoolStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAileronTrimDisabled)
      {
        this._aileronTrimDisabled = ((LightBoolStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPropDeice)
      {
        // The prop deice value drives propDeiceActive for every aircraft. For a Bonanza G36 in
        // MSFS 2024 only, it also drives deiceActive. The first redraw does not return, so the
        // second check still runs.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag != this.propDeiceActive)
        {
          this.propDeiceActive = flag;
          this.pbMain.Invalidate();
        }
        if (!this.IsBonanzaG36() || !this._isMsfs2024 || flag == this.deiceActive)
          return;
        this.deiceActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestWindshieldDeice)
      {
        // Nonzero means windshield deice is on.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.windshieldDeiceActive)
          return;
        this.windshieldDeiceActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPitot1)
      {
        // The left and right pitot heat each have their own flag and are fed by separate requests.
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.pitotHeatLActive)
          return;
        this.pitotHeatLActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPitot2)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.pitotHeatRActive)
          return;
        this.pitotHeatRActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAntiIce1)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        // Ignored for a TBM 930 in MSFS 2024, which takes antiIceEng1Active from the
        // TbmInertSep2024 branch.
        if (this.IsTBM930() && this._isMsfs2024 || flag == this.antiIceEng1Active)
          return;
        this.antiIceEng1Active = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestGearCenter)
      {
        // The gear position arrives as a number and is truncated toward zero, so 99.9 is stored as
        // 99. Only a change of the whole number redraws.
        int num = (int) ((LightNumberStruct) data.dwData[0]).value;
        if (num == this.gearNosePercent)
          return;
        this.gearNosePercent = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestGearLeft)
      {
        int num = (int) ((LightNumberStruct) data.dwData[0]).value;
        if (num == this.gearLeftPercent)
          return;
        this.gearLeftPercent = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestGearRight)
      {
        int num = (int) ((LightNumberStruct) data.dwData[0]).value;
        if (num == this.gearRightPercent)
          return;
        this.gearRightPercent = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestGearHandle)
      {
        // Bit 0 clear means the handle is up, so 0 sets lgearHandleUp and 1 clears it.
        bool flag = (((LightBoolStruct) data.dwData[0]).value & 1) == 0;
        if (flag == this.lgearHandleUp)
          return;
        this.lgearHandleUp = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDisplayBackupActive)
      {
        // Only values above 0.5 count as active, so exactly 0.5 reads as inactive.
        bool flag = ((LightNumberStruct) data.dwData[0]).value > 0.5;
        if (flag == this.displayBackupActive)
          return;
        this.displayBackupActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecSourceSwitch)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        // Outside a TBM 930 in MSFS 2024 the source switch is cached from this variable. For that
        // aircraft the TbmElecSource2024 branch sets it instead.
        if (!this.IsTBM930() || !this._isMsfs2024)
        {
          if (num != this._elecSourceSwitch)
          {
            this._elecSourceSwitch = num;
            this.pbMain.Invalidate();
          }
        }
        // The crashbar consistency check runs after every source, generator or crashbar reply,
        // even when the value was ignored for the TBM in MSFS 2024.
        this.EnforceElecCrashbarConsistency();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecGeneratorSwitch)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (!this.IsTBM930() || !this._isMsfs2024)
        {
          if (num != this._elecGeneratorSwitch)
          {
            this._elecGeneratorSwitch = num;
            this.pbMain.Invalidate();
          }
        }
        this.EnforceElecCrashbarConsistency();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecCrashbarState)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        // The crashbar value is gated the same way; for the TBM in MSFS 2024 it comes from
        // TbmCrashbar2024 as 0 or 1.
        if (!this.IsTBM930() || !this._isMsfs2024)
        {
          if (num != this._elecCrashbar)
          {
            this._elecCrashbar = num;
            this.pbMain.Invalidate();
          }
        }
        this.EnforceElecCrashbarConsistency();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestKap140State)
      {
        // The KAP140 state is kept as a raw integer and redraws on any change.
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._kap140State)
          return;
        this._kap140State = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApMaxBank)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._apMaxBank)
          return;
        this._apMaxBank = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestGyro)
      {
        // Compared by exact equality, so every change in the gyro value, however small, redraws
        // the panel.
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._headingIndicator)
          return;
        this._headingIndicator = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDeice)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        // The generic deice switch is ignored for the Cirrus SR22, Bonanza G36 and Caravan. Their
        // deiceActive comes from CirrusDeiceMaster, from PropDeice or BonanzaAntiIcePos, and from
        // CirrusDeiceMaster or CaravanDeice.
        if (this.IsCirrusSR22() || this.IsBonanzaG36() || this.IsCaravan() || flag == this.deiceActive)
          return;
        this.deiceActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPitotHeatSwitch)
      {
        bool flag = ((LightBoolStruct) data.dwData[0]).value != 0;
        if (flag == this.pitotheatActive)
          return;
        this.pitotheatActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestNumEngines)
      {
        // The engine count arrives through the integer struct and is stored as is.
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this.numEngines)
          return;
        this.numEngines = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCowlFlapL)
      {
        double percent = ((LightNumberStruct) data.dwData[0]).value;
        // Cowl flap percent is grouped into three drawn positions: below 10 is 0, from 10 up to 70
        // is 1, and 70 or more is 2. For example, 45 maps to 1, and only a change of group
        // redraws.
        int num = percent < 10.0 ? 0 : (percent < 70.0 ? 1 : 2);
        if (num == this.cowlFlapL)
          return;
        this.cowlFlapL = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCowlFlapR)
      {
        double percent = ((LightNumberStruct) data.dwData[0]).value;
        int num = percent < 10.0 ? 0 : (percent < 70.0 ? 1 : 2);
        if (num == this.cowlFlapR)
          return;
        this.cowlFlapR = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCameraState)
      {
        // The camera state is cached without a redraw or a change check.
        this._cameraState = ((LightNumberStruct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestElecFuelPump)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._elecFuelPump)
          return;
        this._elecFuelPump = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPropLeverPos)
      {
        // The prop lever and fuel valve values are cached on every reply and then passed to
        // UpdateThrHandleFromLeverPos with true, so the handle is recomputed even when nothing
        // changed.
        this._propLeverPosCached = ((LightNumberStruct) data.dwData[0]).value;
        this.UpdateThrHandleFromLeverPos(true);
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelValve)
      {
        this._fuelValveCached = ((LightBoolStruct) data.dwData[0]).value;
        this.UpdateThrHandleFromLeverPos(true);
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestApMaster)
      {
        int num = ((LightBoolStruct) data.dwData[0]).value;
        if (num == this._apMaster)
          return;
        this._apMaster = num;
        // The new value is stored before either call. A value of 1 starts the active elevator trim
        // read, and any other value asks for it to stop if it is not otherwise needed.
        if (this._apMaster == 1)
          this.StartElevatorTrimActiveRead();
        else
          this.StopElevatorTrimActiveReadIfNotNeeded();
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestAileronTrimFrac)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (num == this._aileronTrimFrac)
          return;
        this._aileronTrimFrac = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIsDeiceAirframe)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        // Ignored for a TBM 930 in MSFS 2024, where the TbmDeiceCycle branches set _airframeDeice
        // and _airframeDeice2 to 0 or 1.
        if (this.IsTBM930() && this._isMsfs2024 || num == this._airframeDeice)
          return;
        this._airframeDeice = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestIsDeiceAirframe2)
      {
        double num = ((LightNumberStruct) data.dwData[0]).value;
        if (this.IsTBM930() && this._isMsfs2024 || num == this._airframeDeice2)
          return;
        this._airframeDeice2 = num;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestParkingBrake)
      {
        // Only bit 0 of the parking brake value is tested.
        bool flag = (((ParkingBrakeStruct) data.dwData[0]).value & 1) != 0;
        if (flag == this.pbrakeActive)
          return;
        this.pbrakeActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestBatteryVoltage)
      {
        BatteryVoltageStruct currentVoltageStruct = (BatteryVoltageStruct) data.dwData[0];
        // Voltage changes of 0.05 or less are dropped without storing, so the comparison is always
        // against the last stored value. For example, starting from 24.00, a reading of 24.04 is
        // dropped, and a slow rise redraws only once it passes 24.05.
        if (Math.Abs(currentVoltageStruct.value - this.mainBusVolts) <= 0.05)
          return;
        this.mainBusVolts = currentVoltageStruct.value;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelSelLeft)
      {
        FuelSelLeftStruct currentSelLeftStruct = (FuelSelLeftStruct) data.dwData[0];
        // The debug value is updated only on a jump of more than 0.5, and this happens before any
        // aircraft filtering.
        if (Math.Abs(currentSelLeftStruct.value - this._lastFuelSelLeftDebugValue) > 0.5)
          this._lastFuelSelLeftDebugValue = currentSelLeftStruct.value;
        // A DA62, C408, Caravan, or Baron outside MSFS 2024 does not take fuel1Pos from this
        // variable.
        if (this.IsDA62() || this.IsC408() || this.IsCaravan())
          return;
        if (this.IsBaronG58() && !this._isMsfs2024)
          return;
        // The selector maps to three positions: below 0.5 is 0, from 0.5 up to 1.5 is 1, and
        // anything higher is 2. For example, 3 maps to 2.
        int pos = currentSelLeftStruct.value < 0.5 ? 0 : (currentSelLeftStruct.value < 1.5 ? 1 : 2);
        // While the ignore window is open the reply is dropped without storing. The first reply
        // after the window closes is then applied if it still differs.
        if (pos == this.fuel1Pos || DateTime.UtcNow < this._fuelSel1IgnoreFollowUntil)
          return;
        this.fuel1Pos = pos;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestFuelSelRight)
      {
        FuelSelRightStruct currentSelRightStruct = (FuelSelRightStruct) data.dwData[0];
        if (this.IsDA62() || this.IsC408() || this.IsCaravan())
          return;
        if (this.IsBaronG58() && !this._isMsfs2024)
          return;
        // Uses the same three-position mapping and ignore window as the left selector, with its
        // own window field.
        int pos = currentSelRightStruct.value < 0.5 ? 0 : (currentSelRightStruct.value < 1.5 ? 1 : 2);
        if (pos == this.fuel2Pos || DateTime.UtcNow < this._fuelSel2IgnoreFollowUntil)
          return;
        this.fuel2Pos = pos;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPropRpm1)
      {
        // Propeller RPM values are cached without a redraw.
        this._propRpm1 = ((PropRpm1Struct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestPropRpm2)
      {
        this._propRpm2 = ((PropRpm2Struct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40FuelTankSelector)
      {
        double num = ((DA40FuelTankSelectorStruct) data.dwData[0]).value;
        // This selector is cached only when it moves by more than 0.5. For a Caravan in MSFS 2024
        // the raw value also sets fuel1Pos: below 0.5 is position 0, and anything else is 1.
        if (Math.Abs(num - this._daFuelTankSelector) > 0.5)
          this._daFuelTankSelector = num;
        if (!this.IsCaravan() || !this._isMsfs2024)
          return;
        int index = num < 0.5 ? 0 : 1;
        if (index == this.fuel1Pos)
          return;
        this.fuel1Pos = index;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40FuelTankSelector2)
      {
        double num = ((DA40FuelTankSelector2Struct) data.dwData[0]).value;
        // Selectors 2 and 3 are only cached, on jumps of more than 0.5, and never redraw.
        if (Math.Abs(num - this._daFuelTankSelector2) <= 0.5)
          return;
        this._daFuelTankSelector2 = num;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40FuelTankSelector3)
      {
        double num = ((DA40FuelTankSelector3Struct) data.dwData[0]).value;
        if (Math.Abs(num - this._daFuelTankSelector3) <= 0.5)
          return;
        this._daFuelTankSelector3 = num;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40FuelTankSelector4)
      {
        double num = ((DA40FuelTankSelector4Struct) data.dwData[0]).value;
        // Selector 4 sets fuel2Pos for a Caravan in MSFS 2024 in the same way selector 1 sets
        // fuel1Pos.
        if (Math.Abs(num - this._daFuelTankSelector4) > 0.5)
          this._daFuelTankSelector4 = num;
        if (!this.IsCaravan() || !this._isMsfs2024)
          return;
        int index = num < 0.5 ? 0 : 1;
        if (index == this.fuel2Pos)
          return;
        this.fuel2Pos = index;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC400JunctionSetting)
      {
        double num = ((C400JunctionSettingStruct) data.dwData[0]).value;
        if (num != this._c400JunctionSetting)
          this._c400JunctionSetting = num;
        int mappedPos;
        if (this.IsC400())
        {
          // Math.Round uses round-half-to-even by default, so 2.5 becomes 2. Rounded values 1, 2
          // and 3 map to positions 0, 1 and 2, and every other value maps to 0.
          switch ((int) Math.Round(num))
          {
            case 1:
              mappedPos = 0;
              break;
            case 2:
              mappedPos = 1;
              break;
            case 3:
              mappedPos = 2;
              break;
            default:
              mappedPos = 0;
              break;
          }
          // The simulator value is not followed while the ignore window is open, and it is not
          // stored then either.
          if (mappedPos != this.seSelectorPos && DateTime.UtcNow >= this._seSelectorIgnoreFollowUntil)
          {
            this.seSelectorPos = mappedPos;
            this.pbMain.Invalidate();
          }
        }
        else
        {
          // A C172 in MSFS 2024 uses a different mapping: 1 gives 0, 3 gives 2, and every other
          // rounded value, including 0 and 2, gives the middle position 1.
          if (!this.IsC172() || !this._isMsfs2024)
            return;
          int rounded = (int) Math.Round(num);
          int c172Pos;
          switch (rounded)
          {
            case 1:
              c172Pos = 0;
              break;
            case 3:
              c172Pos = 2;
              break;
            default:
              c172Pos = 1;
              break;
          }
          if (c172Pos != this.seSelectorPos && DateTime.UtcNow >= this._seSelectorIgnoreFollowUntil)
          {
            this.seSelectorPos = c172Pos;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA62AvionicsLineConn)
      {
        // The line-connection value is cached for every aircraft, but it sets avionics1Off only
        // for a DA62 in MSFS 2024, where below 0.5 means off.
        double num = ((DA62AvionicsLineConnStruct) data.dwData[0]).value;
        if (num != this._da62AvionicsLineConn)
          this._da62AvionicsLineConn = num;
        if (!this.IsDA62() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.avionics1Off)
          return;
        this.avionics1Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC172Avionics1LineConn)
      {
        // The same below-0.5 rule applies to C172 avionics 1 and 2 in MSFS 2024, filling in for
        // the skipped generic avionics branches.
        double num = ((C172Avionics1LineConnStruct) data.dwData[0]).value;
        if (num != this._c172Avionics1LineConn)
          this._c172Avionics1LineConn = num;
        if (!this.IsC172() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.avionics1Off)
          return;
        this.avionics1Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC172Avionics2LineConn)
      {
        double num = ((C172Avionics2LineConnStruct) data.dwData[0]).value;
        if (num != this._c172Avionics2LineConn)
          this._c172Avionics2LineConn = num;
        if (!this.IsC172() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.avionics2Off)
          return;
        this.avionics2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC172PanelLightPot)
      {
        double num = ((C172PanelLightPotStruct) data.dwData[0]).value;
        // For a C172 outside MSFS 2024 the panel light comes from this value: 50 or more counts as
        // lit, so 49.9 is off.
        if (!this.IsC172() || this._isMsfs2024)
          return;
        bool flag = num >= 50.0;
        if (flag == this.panelLightActive)
          return;
        this.panelLightActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanAvionics1LineConn)
      {
        // The Caravan line connections in MSFS 2024 set avionics1Off, avionics2Off and altGen2Off,
        // with below 0.5 meaning off.
        double num = ((CaravanAvionics1LineConnStruct) data.dwData[0]).value;
        if (num != this._caravanAvionics1LineConn)
          this._caravanAvionics1LineConn = num;
        if (!this.IsCaravan() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.avionics1Off)
          return;
        this.avionics1Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanAvionics2LineConn)
      {
        double num = ((CaravanAvionics2LineConnStruct) data.dwData[0]).value;
        if (num != this._caravanAvionics2LineConn)
          this._caravanAvionics2LineConn = num;
        if (!this.IsCaravan() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.avionics2Off)
          return;
        this.avionics2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanAltGen2LineConn)
      {
        double num = ((CaravanAltGen2LineConnStruct) data.dwData[0]).value;
        if (num != this._caravanAltGen2LineConn)
          this._caravanAltGen2LineConn = num;
        if (!this.IsCaravan() || !this._isMsfs2024)
          return;
        bool flag = num < 0.5;
        if (flag == this.altGen2Off)
          return;
        this.altGen2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA62EngineMaster1)
      {
        double num = ((DA62EngineMaster1Struct) data.dwData[0]).value;
        if (num != this._da62EngineMaster1)
          this._da62EngineMaster1 = num;
        // The DA62 engine master flags are applied for any aircraft, with 0.5 or more meaning on.
        bool flag = num >= 0.5;
        if (flag == this.da62EngineMaster1On)
          return;
        this.da62EngineMaster1On = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA62EngineMaster2)
      {
        double num = ((DA62EngineMaster2Struct) data.dwData[0]).value;
        if (num != this._da62EngineMaster2)
          this._da62EngineMaster2 = num;
        bool flag = num >= 0.5;
        if (flag == this.da62EngineMaster2On)
          return;
        this.da62EngineMaster2On = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40EssentialBus2)
      {
        double num = ((DA40EssentialBus2Struct) data.dwData[0]).value;
        if (num != this._da40EssentialBus2)
          this._da40EssentialBus2 = num;
        // For any DA40, in either version, a bus value below 0.5 sets altGen2Off. The
        // RequestAltGen2 branch skips DA40s.
        if (!this.IsDA40())
          return;
        bool flag = num < 0.5;
        if (flag == this.altGen2Off)
          return;
        this.altGen2Off = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40BusConnOn3)
      {
        // Cached without a redraw or a change check.
        this._da40BusConnOn3 = ((DA40BusConnOn3Struct) data.dwData[0]).value;
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40CircuitSwitch7)
      {
        double num = ((DA40CircuitSwitch7Struct) data.dwData[0]).value;
        if (num != this._da40CircuitSwitchOn7)
          this._da40CircuitSwitchOn7 = num;
        // Drives the fuel transfer flag only for a DA40 outside MSFS 2024, with 0.5 or more
        // meaning on.
        if (!this.IsDA40() || this._isMsfs2024)
          return;
        bool flag = num >= 0.5;
        if (flag == this._da40FuelTransferOn)
          return;
        this._da40FuelTransferOn = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestDA40EngineMaster1)
      {
        double num = ((DA40EngineMaster1Struct) data.dwData[0]).value;
        if (num != this._da40EngineMaster1)
          this._da40EngineMaster1 = num;
        // The DA40 engine master flag is applied for any aircraft, not only a DA40.
        bool flag = num >= 0.5;
        if (flag == this.da40EngineMaster1On)
          return;
        this.da40EngineMaster1On = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCirrusDeiceMaster)
      {
        double num = ((CirrusDeiceMasterStruct) data.dwData[0]).value;
        if (num != this._cirrusDeiceMaster)
          this._cirrusDeiceMaster = num;
        // Applies to a Cirrus SR22 in either version, and to a Caravan only in MSFS 2024.
        if (!this.IsCirrusSR22() && (!this.IsCaravan() || !this._isMsfs2024))
          return;
        bool flag = num >= 0.5;
        if (flag == this.deiceActive)
          return;
        this.deiceActive = flag;
        this.pbMain.Invalidate();
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmCrashbar2024)
      {
        // The TBM 2024 branches normalize their inputs before comparing and are ignored for every
        // other aircraft. Here the crashbar becomes 0 or 1, so 0.7 stores 1.0.
        if (this.IsTBM930() && this._isMsfs2024)
        {
          double num = ((TbmCrashbar2024Struct) data.dwData[0]).value >= 0.5 ? 1.0 : 0.0;
          if (num != this._elecCrashbar)
          {
            this._elecCrashbar = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmElecSource2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          // Rounded to the nearest whole position with half-to-even rounding, so 1.4 becomes 1 and
          // 0.5 becomes 0.
          double num = Math.Round(((TbmElecSource2024Struct) data.dwData[0]).value);
          if (num != this._elecSourceSwitch)
          {
            this._elecSourceSwitch = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmElecGenerator2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          double num = Math.Round(((TbmElecGenerator2024Struct) data.dwData[0]).value);
          if (num != this._elecGeneratorSwitch)
          {
            this._elecGeneratorSwitch = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmFuelSelection2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          // Stored as 2 at 0.5 or above and as 1 below it, so the values are 1 and 2 rather than 0
          // and 1.
          double num = ((TbmFuelSelection2024Struct) data.dwData[0]).value >= 0.5 ? 2.0 : 1.0;
          if (num != this._fuelSelectionSet)
          {
            this._fuelSelectionSet = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmApTrim2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          double num = Math.Round(((TbmApTrim2024Struct) data.dwData[0]).value);
          if (num != this._apTrim)
          {
            this._apTrim = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmDeiceCycle1_2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          // Each deice cycle is reduced to 0 or 1 at the 0.5 threshold, feeding the same fields
          // the generic airframe deice branches skip for this aircraft.
          double num = ((TbmDeiceCycle1_2024Struct) data.dwData[0]).value >= 0.5 ? 1.0 : 0.0;
          if (num != this._airframeDeice)
          {
            this._airframeDeice = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmDeiceCycle2_2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          double num = ((TbmDeiceCycle2_2024Struct) data.dwData[0]).value >= 0.5 ? 1.0 : 0.0;
          if (num != this._airframeDeice2)
          {
            this._airframeDeice2 = num;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestTbmInertSep2024)
      {
        if (this.IsTBM930() && this._isMsfs2024)
        {
          // The inert separator sets antiIceEng1Active for the TBM in MSFS 2024, replacing the
          // generic anti-ice branch.
          bool flag = ((TbmInertSep2024Struct) data.dwData[0]).value >= 0.5;
          if (flag != this.antiIceEng1Active)
          {
            this.antiIceEng1Active = flag;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC408FuelPump4)
      {
        // The pump 4 switch is reduced to 0 or 1 for every aircraft, and
        // UpdateC408SeSelectorFromPumpSwitches runs only when that value changes.
        int psIdx4 = ((C408FuelPump4Struct) data.dwData[0]).value >= 0.5 ? 1 : 0;
        if (psIdx4 != this._c408Idx4)
        {
          this._c408Idx4 = psIdx4;
          this.UpdateC408SeSelectorFromPumpSwitches();
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC408Ignition1)
      {
        double num = ((C408Ignition1Struct) data.dwData[0]).value;
        // The C408 ignition flags are applied only while a C408 is loaded, with 0.5 or more
        // meaning on.
        if (this.IsC408())
        {
          bool flag = num >= 0.5;
          if (flag != this.ignition1Active)
          {
            this.ignition1Active = flag;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestC408Ignition2)
      {
        double num = ((C408Ignition2Struct) data.dwData[0]).value;
        if (this.IsC408())
        {
          bool flag = num >= 0.5;
          if (flag != this.ignition2Active)
          {
            this.ignition2Active = flag;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanIgnition1)
      {
        double num = ((CaravanIgnition1Struct) data.dwData[0]).value;
        if (this.IsCaravan())
        {
          // The Caravan ignition reads as on only at 1.5 or above, so 0 and 1 both read as off and
          // 2 reads as on.
          bool flag = num >= 1.5;
          if (flag != this._caravanIgnitionOn)
          {
            this._caravanIgnitionOn = flag;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanStarter1)
      {
        double num = ((CaravanStarter1Struct) data.dwData[0]).value;
        if (this.IsCaravan())
        {
          int rounded = (int) Math.Round(num);
          int minPos = 0;
          int maxPos = 2;
          // The starter value is rounded and clamped to positions 0 to 2. For example, 2.6 becomes
          // 3 and then 2, and -1 becomes 0. Updates are held off while the ignore window is open.
          int pos = Math.Min(maxPos, Math.Max(minPos, rounded));
          if (pos != this._caravanStarter1Pos && DateTime.UtcNow >= this._caravanStarter1IgnoreFollowUntil)
          {
            this._caravanStarter1Pos = pos;
            this.pbMain.Invalidate();
          }
        }
      }
      else if (data.dwRequestID == (uint) REQUESTS.RequestCaravanDeice)
      {
        double num = ((CaravanDeiceStruct) data.dwData[0]).value;
        if (!this.IsCaravan() || this._isMsfs2024)
          return;
        // For a Caravan outside MSFS 2024, values below 1.5 mean deice is active, so 1 is active
        // and 2 is not.
        bool flag = num < 1.5;
        if (flag == this.deiceActive)
          return;
        this.deiceActive = flag;
        this.pbMain.Invalidate();
      }
      else
      {
        // Any request ID that no branch above matched ends here and is ignored.
        if (data.dwRequestID != (uint) REQUESTS.RequestBonanzaAntiIcePos)
          return;
        double num = ((BonanzaAntiIcePosStruct) data.dwData[0]).value;
        if (!this.IsBonanzaG36() || this._isMsfs2024)
          return;
        // A Bonanza G36 outside MSFS 2024 takes deiceActive from the anti-ice position, which
        // counts as on at 0.5 or above.
        bool flag = num >= 0.5;
        if (flag == this.deiceActive)
          return;
        this.deiceActive = flag;
        this.pbMain.Invalidate();
      }
    }
  }
}
