/*
 * Handles SimConnect open and quit events and turns sim pump data into panel repaints. On open,
 * the form records whether the sim is MSFS 2024, stops the reconnect timer, polls once and starts
 * polling, syncs controls once, and asks for the aircraft title every second. On quit, it clears
 * the title, stops the polling timers, arms the reconnect timer and disconnects.
 * UpdateFuelPumpState reduces the raw pump values of the active source to on/off flags and
 * repaints only on change. InvalidateRotarySwitch throttles mouse-wheel repaints through a
 * timestamp the caller owns.
 */
using System;
using System.Diagnostics.Metrics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using System.Management;
using HidSharp;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        private void UpdateFuelPumpState()
        {
            bool pump1On;
            bool pump2On;

            // In the three-state UI, any state other than 2 counts as a running pump.
            if (UsesPump1_3StateUi())
            {
                pump1On = _fuelPump1State3 != 2;
                pump2On = _fuelPump2State3 != 2;
            }
            else if (_isMsfs2024)
            {
                // On MSFS 2024 the DA40 takes pump 1 from the index-3 value; in every branch only
                // the lowest bit decides on or off.
                pump1On = IsDA40()
                    ? (_readFuelpumpIdx3_2024 & 1) != 0
                    : (_readFuelpump1_2024 & 1) != 0;
                pump2On = (_readFuelpump2_2024 & 1) != 0;
            }
            else
            {
                pump1On = (_readFuelpump1 & 1) != 0;
                pump2On = (_readFuelpump2 & 1) != 0;
            }

            // The main picture box is invalidated only when a flag changes, so an unchanged poll
            // costs no repaint.
            if (pump1On != fuelpump1Active)
            {
                fuelpump1Active = pump1On;
                pbMain.Invalidate();
            }

            if (pump2On != fuelpump2Active)
            {
                fuelpump2Active = pump2On;
                pbMain.Invalidate();
            }

            if (IsC408())
            {
                // For the C408, the low bit of the index-3 value is cached as 0 or 1, and the
                // selector is recomputed only when that cached value changes.
                int newState = (_readFuelpumpIdx3_2024 & 1) != 0 ? 1 : 0;
                if (newState != _c408Idx3)
                {
                    _c408Idx3 = newState;
                    UpdateC408SeSelectorFromPumpSwitches();
                }
            }
        }

        /// <summary>
        /// Each switch should pass its own timestamp field by ref, since the 50 ms window is
        /// tracked per field.
        /// </summary>
        private void InvalidateRotarySwitch(string overlayName, ref DateTime lastInvalidateUtc)
        {
            // Mouse wheel can generate a huge amount of repaint requests.
            // Throttle to ~20Hz and only invalidate the overlay’s update rect.
            if ((DateTime.UtcNow - lastInvalidateUtc).TotalMilliseconds < 50)
                return;

            lastInvalidateUtc = DateTime.UtcNow;

            var o = overlayImages.FirstOrDefault(o => o.Name == overlayName);
            // If no overlay has this name, or it has no image, the whole box is repainted instead.
            if (o?.Img == null)
            {
                pbMain.Invalidate();
                return;
            }

            float zoomWidth = o.ZoomWidth;
            float zoomHeight = zoomWidth / o.AspectRatio;
            // The cast applies before the halving, so the division is an integer one. Example:
            // width 100 and aspect ratio 2 give height 50 and pad 60, so the rect starts 60 left
            // of and above BasePos and is 220 by 170.
            int pad = (int)Math.Max(zoomWidth, zoomHeight) / 2 + 10;

            Rectangle baseRect = new Rectangle(
                o.BasePos.X - pad,
                o.BasePos.Y - pad,
                (int)zoomWidth + pad * 2,
                (int)zoomHeight + pad * 2
            );

            pbMain.Invalidate(ToRealInvalidateRect(baseRect));
        }

        private void Simconnect_OnRecvOpen(
            SimConnect sender,
            SIMCONNECT_RECV_OPEN data)
        {
            Console.WriteLine("SimConnect connection established");
            // Major version 12 or higher selects the 2024 pump variables in UpdateFuelPumpState.
            _isMsfs2024 = data.dwApplicationVersionMajor >= 12;
            simStatusTextBox.Text = _isMsfs2024 ? "MSFS 2024" : "MSFS 2020";
            simStatusTextBox.ForeColor = Color.DodgerBlue;

            simReconnectPending = false;
            if (simReconnectTimer.Enabled) simReconnectTimer.Stop();

            // One immediate poll fills the values before the timer's first tick.
            PollLowFrequencySimData();
            _dataPollTimer?.Start();

            SyncFlapsNumPosOnce();
            SyncFlapsHandleIndexOnce();
            SyncElevatorTrimOnce();
            SyncRudderTrimOnce();
            SyncThrLeverPosOnce();
            SyncAllLightsOnce();

            simconnect.RequestDataOnSimObject(
                REQUESTS.RequestAircraftTitle,
                DEFINITIONS.AircraftTitle,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.SECOND,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0,
                0,
                0);
            UpdateRotAIRStatus();
        }

        private void Simconnect_OnRecvQuit(
            SimConnect sender,
            SIMCONNECT_RECV data)
        {
            Console.WriteLine("SimConnect connection closed");

            simStatusTextBox.Text = "waiting";
            simStatusTextBox.ForeColor = Color.Orange;

            // The label can still be null here, so it is checked before use.
            if (_aircraftTitleLbl != null) _aircraftTitleLbl.Text = "—";
            _currentAircraftTitle = "";

            _dataPollTimer?.Stop();
            _flapsActiveReadTimer?.Stop();
            _elevatorTrimActiveReadTimer?.Stop();
            _rudderTrimActiveReadTimer?.Stop();
            _fuelTankSelectorActiveReadTimer?.Stop();
            _thrLeverActiveReadTimer?.Stop();

            // Reconnect is armed before DisconnectFromSimConnect runs.
            simReconnectPending = true;
            simReconnectTimer.Start();

            // The log append is best effort, and any failure to write it is ignored.
            try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", "\r\n[SimConnect] Quit received -> will try reconnect..."); } catch { }

            DisconnectFromSimConnect();
        }
    }
}
