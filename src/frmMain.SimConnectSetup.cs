/*
 * Opens the SimConnect link for the form and prepares everything the rest of the form relies on
 * before any simulator data can flow. ConnectToSimConnect creates the connection tied to this
 * window and its message id, and hooks the open, quit, object-data and exception callbacks. It
 * then maps a long run of client event ids onto built-in and custom simulator event names, adding
 * most of them to GROUP0. Next it declares data definitions that each hold a single simulator or
 * L: variable, registers each with the struct it marshals into, starts a once-a-second request for
 * the aircraft title, and names one client data area. DisconnectFromSimConnect disposes the
 * connection and clears the field, so a null simconnect means there is no link.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Performs the whole setup in one pass and returns nothing, so success shows only through
        /// the simconnect field and the callbacks raised later. Most calls after the constructor
        /// only queue a request to the simulator. An unknown variable or event name therefore does
        /// not throw at its call but comes back later through the exception callback. The
        /// synchronous failure path is a COMException.
        /// </summary>
        private void ConnectToSimConnect()
        {
            try
            {
                // The window handle and message id WM_USER_SIMCONNECT tell SimConnect which window
                // to post to when data is waiting. The form's message handling must watch for this
                // same id and call ReceiveMessage, or none of the handlers below ever run. The constructor
                // throws COMException when the simulator is not running, and that sends control to
                // the catch at the end of this method.
                simconnect = new Microsoft.FlightSimulator.SimConnect.SimConnect("MSFS2020 SimConnect WinForms", this.Handle, WM_USER_SIMCONNECT, null, 0);

                // Handlers on these events run inside ReceiveMessage, on whichever thread calls
                // it. They can touch form controls directly only when that is the form's own
                // thread. The open notification is queued by the simulator and is not delivered
                // until ReceiveMessage runs, so attaching the handler after the constructor still
                // receives it.
                simconnect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(Simconnect_OnRecvOpen);
                // The quit callback is raised when the simulator ends the session from its side.
                // That is separate from DisconnectFromSimConnect, which closes the link from this
                // side.
                simconnect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(Simconnect_OnRecvQuit);
                // Object data for every request on this connection arrives through this one
                // handler, including the once-a-second aircraft title request started further
                // down. The request id in each message tells which definition the payload follows,
                // so the handler has to choose the matching struct type for every id it handles.
                simconnect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(Simconnect_OnRecvSimobjectData);
                // Errors found by the simulator come back as messages, not as .NET exceptions at
                // the failing call. The send id names the packet that failed, and the index names
                // the parameter within it that the simulator rejected.
                simconnect.OnRecvException += (s, d) =>
                {
                    // The relative file name resolves against the process's current directory.
                    // Each exception appends one line led by a CRLF, and nothing here truncates
                    // the file. The empty catch keeps a locked or read-only log file from throwing
                    // inside the message handling, at the cost of dropping that one entry.
                    try { File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[SIMCONNECT EXCEPTION] {d.dwException}  (SendID={d.dwSendID} Index={d.dwIndex})"); } catch { }
                };

                // G1000 PFD NAV Buttons
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_PUSH, "SOLLAVO.G1000_PFD_NAV_PUSH");
                // Each event takes two steps. The map call binds the client id to a simulator
                // event name, which is what lets the id be sent later with TransmitClientEvent.
                // Adding it to GROUP0 asks the simulator to report the event back to this client
                // when it fires, through OnRecvEvent. The false argument leaves it unmasked, so
                // lower-priority clients still receive it as well.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_PUSH, false);
                // A name containing a period, like the SOLLAVO ones, is taken as a custom event
                // rather than a built-in one. The mapping succeeds either way. Transmitting it has
                // an effect only if something loaded in the simulator listens for that exact name.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_SWITCH, "SOLLAVO.G1000_PFD_NAV_SWAP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_SWITCH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_PUSH, "SOLLAVO.G1000_PFD_COM_PUSH");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_PUSH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_SWITCH, "SOLLAVO.G1000_PFD_COM_SWAP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_SWITCH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_INNER_INC, "SOLLAVO.G1000_PFD_COM_INNER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_INNER_DEC, "SOLLAVO.G1000_PFD_COM_INNER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_OUTER_INC, "SOLLAVO.G1000_PFD_COM_OUTER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COM_OUTER_DEC, "SOLLAVO.G1000_PFD_COM_OUTER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COM_OUTER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CRS_PUSH, "SOLLAVO.G1000_PFD_CRS_PUSH");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CRS_PUSH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CRS_INC, "SOLLAVO.G1000_PFD_CRS_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CRS_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CRS_DEC, "SOLLAVO.G1000_PFD_CRS_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CRS_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.BARO_INC, "SOLLAVO.G1000_PFD_BARO_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.BARO_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.BARO_DEC, "SOLLAVO.G1000_PFD_BARO_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.BARO_DEC, false);
                // A name without a period, like this one, is a built-in event.
                // BAROMETRIC_STD_PRESSURE sets the altimeter to standard pressure, 29.92 inHg or
                // 1013.25 hPa, whatever the setting was before.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.BARO_STD, "BAROMETRIC_STD_PRESSURE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.BARO_STD, false);
                // BAROMETRIC copies the current sea-level pressure into the altimeter setting. It
                // is the counterpart to the standard-pressure event just above, and both are sent
                // as fixed ids.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.BARO_SET, "BAROMETRIC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.BARO_SET, false);

                // G1000 MFD Buttons
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PAN_PUSH, "SOLLAVO.G1000_MFD_PAN_PUSH");
                // Range and pan use separate increment and decrement ids rather than one event
                // with a signed value. The direction is therefore carried by which id is sent and
                // not by a data value.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PAN_PUSH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_RANGE_INC, "SOLLAVO.G1000_MFD_RANGE_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_RANGE_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_RANGE_DEC, "SOLLAVO.G1000_MFD_RANGE_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_RANGE_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_PAN_LEFT, "SOLLAVO.G1000_MFD_PAN_LEFT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_PAN_LEFT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_PAN_RIGHT, "SOLLAVO.G1000_MFD_PAN_RIGHT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_PAN_RIGHT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_PAN_UP, "SOLLAVO.G1000_MFD_PAN_UP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_PAN_UP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_PAN_DOWN, "SOLLAVO.G1000_MFD_PAN_DOWN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_PAN_DOWN, false);
                // CDI and PFD_SK_6, mapped further down, point at the same softkey name, so
                // transmitting either id has the same effect in the simulator. Changing one of the
                // two strings without the other makes them act differently.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CDI, "SOLLAVO.G1000_PFD_SOFTKEY_6");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CDI, false);

                // PFD-FMS Cursor Crsr
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CRSR_PFD_PUSH, "SOLLAVO.G1000_PFD_FMS_PUSH");
                // The cursor set follows the concentric-knob layout used for COM and NAV: a push
                // plus inner and outer increments and decrements. That makes five ids for one
                // knob.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CRSR_PFD_PUSH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_PFD_INNER_INC, "SOLLAVO.G1000_PFD_FMS_INNER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_PFD_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_PFD_INNER_DEC, "SOLLAVO.G1000_PFD_FMS_INNER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_PFD_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_PFD_OUTER_INC, "SOLLAVO.G1000_PFD_FMS_OUTER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_PFD_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_PFD_OUTER_DEC, "SOLLAVO.G1000_PFD_FMS_OUTER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_PFD_OUTER_DEC, false);

                // MFD-FMS Cursor Crsr
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CRSR_MDF_PUSH, "SOLLAVO.G1000_MFD_FMS_PUSH");
                // CRSR_MDF_PUSH is spelled as it stands in the enum and maps to the MFD cursor
                // push name. Renaming it means renaming every place that transmits it.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CRSR_MDF_PUSH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_MFD_INNER_INC, "SOLLAVO.G1000_MFD_FMS_INNER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_MFD_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_MFD_INNER_DEC, "SOLLAVO.G1000_MFD_FMS_INNER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_MFD_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_MFD_OUTER_INC, "SOLLAVO.G1000_MFD_FMS_OUTER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_MFD_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FMS_MFD_OUTER_DEC, "SOLLAVO.G1000_MFD_FMS_OUTER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FMS_MFD_OUTER_DEC, false);

                // Autopilot Heading
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.HDG_SYNC, "HEADING_BUG_SET");
                // HEADING_BUG_SET is a built-in event that takes the new heading, in degrees, from
                // the data value sent with it. Transmitting 270 moves the bug to 270. A sync
                // button therefore has to pass a current heading as the value, such as the HEADING
                // INDICATOR reading defined further down.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.HDG_SYNC, false);

                // Transponder
                simconnect.AddToDataDefinition(DEFINITIONS.XPNDR_SET, "TRANSPONDER STATE:1", "Enum", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // The definition just above holds one datum, TRANSPONDER STATE for transponder
                // index 1, as a 32-bit integer with unit Enum. Registering XPNDRWrite tells the
                // managed wrapper how to marshal that datum. The struct has to match this one-int
                // layout for values to pass through correctly in either direction.
                simconnect.RegisterDataDefineStruct<XPNDRWrite>(DEFINITIONS.XPNDR_SET);
                // XPNDR_IDENT_ON is a fixed built-in event sent without a value. It switches the
                // ident function on.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_IDNT, "XPNDR_IDENT_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_IDNT, false);
                // G1000 CDI Nav related Buttons (Default: GPS Mode)
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_INNER_INC, "SOLLAVO.G1000_PFD_NAV_INNER_INC");
                // These are the inner and outer rings of the NAV frequency knob. Together with the
                // push and swap ids at the top, they give NAV the same five-id shape as COM.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_INNER_DEC, "SOLLAVO.G1000_PFD_NAV_INNER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_OUTER_INC, "SOLLAVO.G1000_PFD_NAV_OUTER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.NAV_OUTER_DEC, "SOLLAVO.G1000_PFD_NAV_OUTER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.NAV_OUTER_DEC, false);

                // Autopilot Heading Increase/Decrease
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.HDG_BUG_INC, "HEADING_BUG_INC");
                // HEADING_BUG_INC and HEADING_BUG_DEC move the bug one step per transmit. A fast
                // knob turn therefore needs one transmit per detent to move the bug by the same
                // amount.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.HDG_BUG_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.HDG_BUG_DEC, "HEADING_BUG_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.HDG_BUG_DEC, false);

                // G1000
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ALT_G1000_INNER_INC, "SOLLAVO.G1000_PFD_ALT_INNER_INC");
                // The altitude selector uses inner and outer rings like the other knobs. Because
                // these are custom names, the size of each step is set by whatever handles those
                // names in the simulator, not by this code.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ALT_G1000_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ALT_G1000_INNER_DEC, "SOLLAVO.G1000_PFD_ALT_INNER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ALT_G1000_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ALT_G1000_OUTER_INC, "SOLLAVO.G1000_PFD_ALT_OUTER_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ALT_G1000_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ALT_G1000_OUTER_DEC, "SOLLAVO.G1000_PFD_ALT_OUTER_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ALT_G1000_OUTER_DEC, false);

                // ADF1
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ADF_INNER_INC, "ADF1_WHOLE_INC");
                // The inner knob is tied to the whole-kilohertz ADF step and the outer knob to the
                // hundreds step, as the built-in names say. From 350, one outer increment gives
                // 450 and one inner increment gives 351.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ADF_INNER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ADF_INNER_DEC, "ADF1_WHOLE_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ADF_INNER_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ADF_OUTER_INC, "ADF_100_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ADF_OUTER_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ADF_OUTER_DEC, "ADF_100_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ADF_OUTER_DEC, false);
                // ADF1_RADIO_SWAP exchanges the active and standby ADF frequencies in a single
                // event.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ADF_SWITCH, "ADF1_RADIO_SWAP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ADF_SWITCH, false);

                // Digit 1 is the leftmost transponder digit, so DIGIT_1 maps to the thousands
                // event and DIGIT_4 to the ones event. Squawk digits run from 0 to 7. From code
                // 1200, the thousands increment gives 2200 and the ones increment gives 1201.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_1_INC, "XPNDR_1000_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_1_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_1_DEC, "XPNDR_1000_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_1_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_2_INC, "XPNDR_100_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_2_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_2_DEC, "XPNDR_100_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_2_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_3_INC, "XPNDR_10_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_3_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_3_DEC, "XPNDR_10_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_3_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_4_INC, "XPNDR_1_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_4_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.XPNDR_DIGIT_4_DEC, "XPNDR_1_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.XPNDR_DIGIT_4_DEC, false);


                // Autopilot Master
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_MASTER, "AP_MASTER");
                // AP_MASTER is mapped here and again under G3K_AP_MASTER further down. The
                // simulator receives the same event from either id, so both drive the same
                // autopilot master.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_MASTER, false);
                // Autopilot HDG hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_HDG, "AP_HDG_HOLD");
                // The hold events are toggles in the simulator, so each transmit flips the mode.
                // The resulting state can be read back through the matching AUTOPILOT reads
                // further down, such as AUTOPILOT HEADING LOCK.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_HDG, false);
                // Autopilot NAV1 hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_NAV, "AP_NAV1_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_NAV, false);
                // Autopilot APR hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_APR, "AP_APR_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_APR, false);
                // Autopilot VS hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_VS, "AP_PANEL_VS_HOLD");
                // This id sends AP_PANEL_VS_HOLD, while G3K_AP_VS_HOLD further down sends
                // AP_VS_HOLD. These are two different built-in events, so the two vertical-speed
                // buttons do not have to behave alike.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_VS, false);
                // Autopilot FLC hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_FLC, "FLIGHT_LEVEL_CHANGE");
                // FLIGHT_LEVEL_CHANGE is shared with G3K_AP_FLC further down. Its state comes back
                // through the AUTOPILOT FLIGHT LEVEL CHANGE read.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_FLC, false);
                // Autopilot FD hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_FD, "TOGGLE_FLIGHT_DIRECTOR");
                // TOGGLE_FLIGHT_DIRECTOR flips the flight director. Its state is read back from
                // AUTOPILOT FLIGHT DIRECTOR ACTIVE for index 1.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_FD, false);
                // Autopilot ALT hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_ALT, "AP_ALT_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_ALT, false);
                // Autopilot VNV hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_VNV, "SOLLAVO.G1000_PFD_AP_VNV");
                // VNV goes through a custom G1000 name, while the G3000 VNV below uses
                // SOLLAVO.VNAV_Toggle. ApVnavBtnRead reads L:XMLVAR_VNAVButtonValue for the
                // indicator.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_VNV, false);
                // Autopilot BC hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_BC, "AP_BC_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_BC, false);
                // Autopilot Nose Up
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_UP, "SOLLAVO.G1000_PFD_AP_NOSE_UP");
                // Nose up and nose down go through custom names, so they act only when the loaded
                // panel listens for them. They are separate ids, so each button sends one fixed
                // event with no value.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_UP, false);
                // Autopilot Nose Down
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AP_DN, "SOLLAVO.G1000_PFD_AP_NOSE_DN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AP_DN, false);

                // G1000 PFD Softkeys
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_1, "SOLLAVO.G1000_PFD_SOFTKEY_1");
                // The twelve softkeys map index for index, so PFD_SK_1 sends softkey 1 and
                // PFD_SK_12 sends softkey 12. Keeping the numbers aligned lets a key's number be
                // read straight from the id.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_2, "SOLLAVO.G1000_PFD_SOFTKEY_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_3, "SOLLAVO.G1000_PFD_SOFTKEY_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_3, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_4, "SOLLAVO.G1000_PFD_SOFTKEY_4");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_4, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_5, "SOLLAVO.G1000_PFD_SOFTKEY_5");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_5, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_6, "SOLLAVO.G1000_PFD_SOFTKEY_6");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_6, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_7, "SOLLAVO.G1000_PFD_SOFTKEY_7");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_7, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_8, "SOLLAVO.G1000_PFD_SOFTKEY_8");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_8, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_9, "SOLLAVO.G1000_PFD_SOFTKEY_9");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_9, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_10, "SOLLAVO.G1000_PFD_SOFTKEY_10");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_10, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_11, "SOLLAVO.G1000_PFD_SOFTKEY_11");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_11, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_SK_12, "SOLLAVO.G1000_PFD_SOFTKEY_12");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_SK_12, false);
                // G3000 PFD1 Softkeys
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_1, "SOLLAVO.G3000_PFD1_SoftKey_1");
                // These softkey names use mixed case, unlike the upper-case names above. A custom
                // name has to match the listener's spelling exactly for the transmit to reach it.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_2, "SOLLAVO.G3000_PFD1_SoftKey_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_3, "SOLLAVO.G3000_PFD1_SoftKey_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_3, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_4, "SOLLAVO.G3000_PFD1_SoftKey_4");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_4, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_5, "SOLLAVO.G3000_PFD1_SoftKey_5");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_5, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_6, "SOLLAVO.G3000_PFD1_SoftKey_6");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_6, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_7, "SOLLAVO.G3000_PFD1_SoftKey_7");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_7, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_8, "SOLLAVO.G3000_PFD1_SoftKey_8");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_8, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_9, "SOLLAVO.G3000_PFD1_SoftKey_9");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_9, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_10, "SOLLAVO.G3000_PFD1_SoftKey_10");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_10, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_11, "SOLLAVO.G3000_PFD1_SoftKey_11");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_11, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_SK_12, "SOLLAVO.G3000_PFD1_SoftKey_12");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_SK_12, false);

                // G3000 MFD Softkeys
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_1, "SOLLAVO.G3000_PFD2_SoftKey_1");
                // The G3K_MFD_SK ids send the PFD2 softkey names, not an MFD name. Transmitting
                // G3K_MFD_SK_3, for example, raises the PFD2 softkey 3 event.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_2, "SOLLAVO.G3000_PFD2_SoftKey_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_3, "SOLLAVO.G3000_PFD2_SoftKey_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_3, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_4, "SOLLAVO.G3000_PFD2_SoftKey_4");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_4, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_5, "SOLLAVO.G3000_PFD2_SoftKey_5");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_5, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_6, "SOLLAVO.G3000_PFD2_SoftKey_6");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_6, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_7, "SOLLAVO.G3000_PFD2_SoftKey_7");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_7, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_8, "SOLLAVO.G3000_PFD2_SoftKey_8");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_8, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_9, "SOLLAVO.G3000_PFD2_SoftKey_9");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_9, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_10, "SOLLAVO.G3000_PFD2_SoftKey_10");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_10, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_11, "SOLLAVO.G3000_PFD2_SoftKey_11");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_11, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MFD_SK_12, "SOLLAVO.G3000_PFD2_SoftKey_12");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MFD_SK_12, false);
                // G3000 TSC Softkeys
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC1_SK_1, "SOLLAVO.G3000_TSC1_SoftKey_1");
                // Each touch controller gets three softkey ids here, TSC1 first and then TSC2,
                // numbered 1 to 3 within each controller.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC1_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC1_SK_2, "SOLLAVO.G3000_TSC1_SoftKey_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC1_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC1_SK_3, "SOLLAVO.G3000_TSC1_SoftKey_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC1_SK_3, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC2_SK_1, "SOLLAVO.G3000_TSC2_SoftKey_1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC2_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC2_SK_2, "SOLLAVO.G3000_TSC2_SoftKey_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC2_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC2_SK_3, "SOLLAVO.G3000_TSC2_SoftKey_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC2_SK_3, false);

                // G3000 Autopilot Master
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_MASTER, "AP_MASTER");
                // This second autopilot block reuses the built-in names above for master, heading,
                // NAV, approach, FLC, FD, altitude and back course. Those ids act on the same
                // autopilot state as their first-panel twins.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_MASTER, false);
                // G3000 Autopilot HDG hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_HDG_HOLD, "AP_HDG_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_HDG_HOLD, false);
                // G3000 Autopilot NAV1 hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_NAV1_HOLD, "AP_NAV1_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_NAV1_HOLD, false);
                // G3000 Autopilot APR hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_APR_HOLD, "AP_APR_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_APR_HOLD, false);
                // G3000 Autopilot XFR_Toggle
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_XFR, "SOLLAVO.XFR_Toggle");
                // XFR goes through a custom name. The L:XMLVAR_PushXFR Bool read further down is
                // the variable that pairs with it.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_XFR, false);
                // G3000 Autopilot VS hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_VS_HOLD, "AP_VS_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_VS_HOLD, false);
                // G3000 Autopilot FLC hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_FLC, "FLIGHT_LEVEL_CHANGE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_FLC, false);
                // G3000 Autopilot FD hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_FD, "TOGGLE_FLIGHT_DIRECTOR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_FD, false);
                // G3000 Autopilot ALT hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_ALT, "AP_ALT_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_ALT, false);
                // G3000 Autopilot VNV hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_VNV, "SOLLAVO.VNAV_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_VNV, false);
                // G3000 Autopilot BC hold
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_BC, "AP_BC_HOLD");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_BC, false);
                // G3000 Autopilot Mach Toggle
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_MACH_TOGGLE, "AP_MANAGED_SPEED_IN_MACH_TOGGLE");
                // AP_MANAGED_SPEED_IN_MACH_TOGGLE flips the speed reference between airspeed and
                // Mach each time it is sent.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_MACH_TOGGLE, false);
                // G3000 Autopilot Yaw Damper Toggle
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_YAW_DAMPER, "YAW_DAMPER_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_YAW_DAMPER, false);

                // G3000 Autopilot Level Toggle
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_LVL, "AP_WING_LEVELER");
                // AP_WING_LEVELER toggles the wing leveler. AUTOPILOT WING LEVELER is the read
                // that reports the result.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_LVL, false);

                // AP_MAX_BANK_INC raises the autopilot bank limit by one step per transmit. The
                // limit comes back in radians through AUTOPILOT MAX BANK, so 30 degrees reads as
                // about 0.524.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_BANK_INC, "AP_MAX_BANK_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_BANK_INC, false);



                // G3000 CDI sync buttons
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_HDG_SYNC, "HEADING_BUG_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_HDG_SYNC, false);
                // The two CRS push ids send the PFD1 and PFD2 names, one per side. The heading
                // sync just above reuses HEADING_BUG_SET, so like the first panel's sync it needs
                // a heading sent as the value.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_CRS1_DIR, "SOLLAVO.G3000_PFD1_CRS_Push");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_CRS1_DIR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_CRS2_DIR, "SOLLAVO.G3000_PFD2_CRS_Push");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_CRS2_DIR, false);
                // G3000 TSC events
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC1_TKP, "SOLLAVO.G3000_TSC1_TopKnob_Push");
                // The top and bottom knob pushes of TSC1 are fixed custom events sent without a
                // value.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC1_TKP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_TSC1_BKP, "SOLLAVO.G3000_TSC1_BottomKnob_Push");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_TSC1_BKP, false);
                // G3000 Annunciators
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MASTER_WARN, "MASTER_WARNING_ACKNOWLEDGE");
                // The acknowledge events clear the master warning and caution. Whether either is
                // lit is read from L:Generic_Master_Warning_Active and
                // L:Generic_Master_Caution_Active, defined further down as Bool integers.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MASTER_WARN, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_MASTER_CAUT, "MASTER_CAUTION_ACKNOWLEDGE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_MASTER_CAUT, false);


                // G1000 KAP140 Altitude
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_KAP140_UP, "AP_KAP140_UP");
                // KAP140_UP and KAP140_DN are built-in events for that autopilot unit.
                // L:KAP140_State, read further down as a 32-bit integer, is the related state
                // value.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_KAP140_UP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_KAP140_DN, "AP_KAP140_DN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_KAP140_DN, false);
                // The speed pair is mapped decrement first and the vertical-speed pair increment
                // first. Mapping order has no effect, because each id is bound only to its own
                // name.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, "AP_SPD_VAR_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_SPD_INC, "AP_SPD_VAR_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_SPD_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_VS_VAR_INC, "AP_VS_VAR_INC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_INC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.G3K_AP_VS_VAR_DEC, "AP_VS_VAR_DEC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_DEC, false);

                // Direct-to, flight plan, clear, menu, procedure and enter are mapped for the
                // first display. The MFD set further down repeats the same six keys.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_D_TO, "SOLLAVO.G1000_PFD_DTO");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_D_TO, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_FPL, "SOLLAVO.G1000_PFD_FPL");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_FPL, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_CLR, "SOLLAVO.G1000_PFD_CLR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_CLR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_MENU, "SOLLAVO.G1000_PFD_MENU");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_MENU, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_PROC, "SOLLAVO.G1000_PFD_PROC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_PROC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PFD_ENT, "SOLLAVO.G1000_PFD_ENT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PFD_ENT, false);
                // Audio
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_COM1_MIC, "COM1_TRANSMIT_SELECT");
                // COM1_TRANSMIT_SELECT picks COM1 as the transmitting radio. COM TRANSMIT for
                // indexes 1 and 2, defined further down, show which radio is selected.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_COM1_MIC, false);
                // AUDIO_COM1 and AUDIO_COM2 both send COM_RECEIVE_ALL_TOGGLE. Either button
                // therefore flips the one COM RECEIVE ALL state read further down, not a per-radio
                // setting.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_COM1, "COM_RECEIVE_ALL_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_COM1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_COM2_MIC, "COM2_TRANSMIT_SELECT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_COM2_MIC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_COM2, "COM_RECEIVE_ALL_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_COM2, false);
                // The remaining audio keys are custom names whose effect depends on the panel's
                // listener. The built-in SPEAKER ACTIVE, DME SOUND, NAV1 SOUND, NAV2 SOUND and ADF
                // SOUND reads further down report the related states.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_SPKR, "SOLLAVO.G1000_AUDIO_SPKR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_SPKR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_PA, "SOLLAVO.G1000_AUDIO_PA");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_PA, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_HI_SENS, "SOLLAVO.G1000_AUDIO_HI_SENS");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_HI_SENS, false);
                // Marker mute is split into explicit on and off ids instead of one toggle, so a
                // sender can force a known state. MARKER BEACON TEST MUTE is the read that pairs
                // with it.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_ON, "SOLLAVO.G1000_AUDIO_MKR_MUTE_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_OFF, "SOLLAVO.G1000_AUDIO_MKR_MUTE_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_NAV1, "SOLLAVO.G1000_AUDIO_NAV1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_NAV1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_DME, "SOLLAVO.G1000_AUDIO_DME");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_DME, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_NAV2, "SOLLAVO.G1000_AUDIO_NAV2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_NAV2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_ADF, "SOLLAVO.G1000_AUDIO_ADF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_ADF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_PLAY, "SOLLAVO.G1000_AUDIO_PLAY");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_PLAY, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_MAN_SQ, "SOLLAVO.G1000_AUDIO_MAN_SQ");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_MAN_SQ, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_PILOT, "SOLLAVO.G1000_AUDIO_PILOT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_PILOT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_COPILOT, "SOLLAVO.G1000_AUDIO_COPLT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_COPILOT, false);
                // Display backup also has explicit on and off ids.
                // L:AS1000_MID_Display_Backup_Active, read as a double further down, is the
                // matching state.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_ON, "SOLLAVO.G1000_AUDIO_DISPLAY_BACKUP_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_OFF, "SOLLAVO.G1000_AUDIO_DISPLAY_BACKUP_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_OFF, false);


                // G1000 MFD Softkeys
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_1, "SOLLAVO.G1000_MFD_SOFTKEY_1");
                // The MFD softkeys repeat the PFD pattern, one id per key from 1 to 12, each sent
                // to the matching numbered name.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_2, "SOLLAVO.G1000_MFD_SOFTKEY_2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_3, "SOLLAVO.G1000_MFD_SOFTKEY_3");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_3, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_4, "SOLLAVO.G1000_MFD_SOFTKEY_4");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_4, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_5, "SOLLAVO.G1000_MFD_SOFTKEY_5");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_5, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_6, "SOLLAVO.G1000_MFD_SOFTKEY_6");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_6, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_7, "SOLLAVO.G1000_MFD_SOFTKEY_7");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_7, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_8, "SOLLAVO.G1000_MFD_SOFTKEY_8");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_8, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_9, "SOLLAVO.G1000_MFD_SOFTKEY_9");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_9, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_10, "SOLLAVO.G1000_MFD_SOFTKEY_10");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_10, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_11, "SOLLAVO.G1000_MFD_SOFTKEY_11");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_11, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_SK_12, "SOLLAVO.G1000_MFD_SOFTKEY_12");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_SK_12, false);

                // The MFD direct-to, flight plan, clear, menu, procedure and enter ids mirror the
                // PFD set, with MFD in each name.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_D_TO, "SOLLAVO.G1000_MFD_DTO");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_D_TO, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_FPL, "SOLLAVO.G1000_MFD_FPL");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_FPL, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_CLR, "SOLLAVO.G1000_MFD_CLR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_CLR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_MENU, "SOLLAVO.G1000_MFD_MENU");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_MENU, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_PROC, "SOLLAVO.G1000_MFD_PROC");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_PROC, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MFD_ENT, "SOLLAVO.G1000_MFD_ENT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MFD_ENT, false);
                // Lights
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_BEACON, "TOGGLE_BEACON_LIGHTS");
                // These light events are toggles, so each transmit flips the current state. To
                // reach a definite on or off, a sender has to read the state first through the
                // LIGHT reads further down, such as LIGHT BEACON or LIGHT LANDING, and transmit
                // only when it differs.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_BEACON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_LAND, "LANDING_LIGHTS_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_LAND, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_TAXI, "TOGGLE_TAXI_LIGHTS");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_TAXI, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_NAV, "TOGGLE_NAV_LIGHTS");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_NAV, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_STROBE, "STROBES_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_STROBE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_RECOGN, "RECOGNITION_LIGHTS_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_RECOGN, false);
                // Pitot heat has a built-in toggle here and explicit custom on and off ids for two
                // pitot systems further down. PITOT HEAT and the L:DEICE_Pitot_1 and
                // L:DEICE_Pitot_2 reads cover both forms of the state.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_PITOTHEAT, "PITOT_HEAT_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_PITOTHEAT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_PANELLIGHT, "PANEL_LIGHTS_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_PANELLIGHT, false);
                // TOGGLE_STRUCTURAL_DEICE and TOGGLE_PROPELLER_DEICE flip their switches. The
                // STRUCTURAL DEICE SWITCH and PROP DEICE SWITCH reads report the outcome.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_DEICE, "TOGGLE_STRUCTURAL_DEICE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_DEICE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROPDEICE_TOGGLE, "TOGGLE_PROPELLER_DEICE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROPDEICE_TOGGLE, false);
                // INERT_SEP_TOGGLE sends the engine 1 anti-ice toggle, so its state is what ENG
                // ANTI ICE for index 1 reports.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.INERT_SEP_TOGGLE, "ANTI_ICE_TOGGLE_ENG1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.INERT_SEP_TOGGLE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PITOTHEAT_ON, "SOLLAVO.TBM930_PitotHeat_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PITOTHEAT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PITOTHEAT_OFF, "SOLLAVO.TBM930_PitotHeat_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PITOTHEAT_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PITOTHEAT2_ON, "SOLLAVO.TBM930_PitotHeat2_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PITOTHEAT2_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PITOTHEAT2_OFF, "SOLLAVO.TBM930_PitotHeat2_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PITOTHEAT2_OFF, false);
                //FUN SWITCHES
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.WING_LIGHTS_SET, "WING_LIGHTS_SET");
                // These _SET events take the new state from the data value sent with them rather
                // than flipping it. A sender passes 1 or 0 for the wing light and windshield deice
                // switches.
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.WING_LIGHTS_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.WINDSHIELD_DEICE_SET, "WINDSHIELD_DEICE_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.WINDSHIELD_DEICE_SET, false);
                // COWLFLAP1_SET and COWLFLAP2_SET take a position from 0 to 16383, while the cowl
                // flap reads further down come back in percent. Sending 8192 reads back as about
                // 50 percent.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COWL_FLAP_L_SET, "COWLFLAP1_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COWL_FLAP_L_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COWL_FLAP_R_SET, "COWLFLAP2_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COWL_FLAP_R_SET, false);
                // Two kinds of pump events are mapped. The TOGGLE_ELECT ids flip a numbered pump.
                // FUELSYSTEM_PUMP_ON and FUELSYSTEM_PUMP_OFF act on the pump whose index is sent
                // as the data value.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_FUELPUMP1, "TOGGLE_ELECT_FUEL_PUMP1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_FUELPUMP1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_FUELPUMP2, "TOGGLE_ELECT_FUEL_PUMP2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_FUELPUMP2, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_ON, "FUELSYSTEM_PUMP_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, "FUELSYSTEM_PUMP_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUELSYSTEM_PUMP_OFF, false);
                // The custom pump names give one fixed id per switch position, high, low and off
                // for each of two pumps. A three-way switch therefore sends one event per position
                // instead of stepping through them.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_HIGH, "SOLLAVO.FuelPump1_High");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_HIGH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_LOW, "SOLLAVO.FuelPump1_Low");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_LOW, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_OFF, "SOLLAVO.FuelPump1_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_HIGH, "SOLLAVO.FuelPump2_High");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_HIGH, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_LOW, "SOLLAVO.FuelPump2_Low");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_LOW, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_OFF, "SOLLAVO.FuelPump2_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_OFF, false);
                // SOLLAVO_CARAVAN_FUELPUMP1_OFF maps to the same name as SOLLAVO_FUELPUMP1_OFF a
                // few lines up, so either id sends the identical event.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_ON, "SOLLAVO.FuelPump1_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_AUTO, "SOLLAVO.FuelPump1_Auto");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_AUTO, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_OFF, "SOLLAVO.FuelPump1_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_OFF, false);
                // The left and right selectors each get off, on and crossfeed ids. Their state
                // comes back through L:FUEL_Switch_Cutoff_Crossfeed_1 and _2 further down, read as
                // doubles.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_OFF, "SOLLAVO.FuelSelLeft_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_ON, "SOLLAVO.FuelSelLeft_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_XFEED, "SOLLAVO.FuelSelLeft_Xfeed");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_LEFT_XFEED, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_OFF, "SOLLAVO.FuelSelRight_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_ON, "SOLLAVO.FuelSelRight_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_XFEED, "SOLLAVO.FuelSelRight_Xfeed");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELSEL_RIGHT_XFEED, false);
                // FUEL_VALVE_LEFT_SET is a built-in event that takes its setting from the data
                // value. The custom ids after it each stand for one fixed valve position.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.DA62_FUELVALVE_LEFT_SET, "FUEL_VALVE_LEFT_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.DA62_FUELVALVE_LEFT_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_ON, "SOLLAVO.FuelValveLeft_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_CROSS, "SOLLAVO.FuelValveLeft_Cross");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_CROSS, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_OFF, "SOLLAVO.FuelValveLeft_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_LEFT_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_ON, "SOLLAVO.FuelValveRight_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_CROSS, "SOLLAVO.FuelValveRight_Cross");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_CROSS, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_OFF, "SOLLAVO.FuelValveRight_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_FUELVALVE_RIGHT_OFF, false);
                // The toggle ids flip the valves, with separate ids for the first and second valve
                // on each side.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_LEFT_TOGGLE, "SOLLAVO.FuelValveLeft_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_LEFT_TOGGLE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_TOGGLE, "SOLLAVO.FuelValveRight_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_TOGGLE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_LEFT_TOGGLE, "SOLLAVO.FuelValve2Left_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_LEFT_TOGGLE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_RIGHT_TOGGLE, "SOLLAVO.FuelValve2Right_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE2_RIGHT_TOGGLE, false);
                // The four selector positions are four separate ids. The FUELSYSTEM VALVE SWITCH
                // reads further down, indexes 1 to 4, come back as doubles even though their unit
                // is Enum.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_NORMAL, "SOLLAVO.FuelSelDA40_Normal");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_NORMAL, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_EMERGENCY, "SOLLAVO.FuelSelDA40_Emergency");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_EMERGENCY, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_OFF, "SOLLAVO.FuelSelDA40_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_TEST, "SOLLAVO.FuelSelDA40_Test");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_TEST, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_FUELTRIGGER_TEST, "SOLLAVO.FuelTrigger_Test");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_FUELTRIGGER_TEST, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_DA62_AVIONICS_TOGGLE, "SOLLAVO.DA62_Avionics_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_DA62_AVIONICS_TOGGLE, false);
                // These avionics _Set customs act on electrical bus links. Their state is read
                // through the LINE CONNECTION ON definitions further down, one definition per
                // link.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_C172_AVIONICS1_SET, "SOLLAVO.C172_Avionics1_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_C172_AVIONICS1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_C172_AVIONICS2_SET, "SOLLAVO.C172_Avionics2_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_C172_AVIONICS2_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_AVIONICS1_SET, "SOLLAVO.Caravan_Avionics1_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_AVIONICS1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_AVIONICS2_SET, "SOLLAVO.Caravan_Avionics2_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_AVIONICS2_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_ALTGEN1_SET, "SOLLAVO.Caravan_AltGen1_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_ALTGEN1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_ALTGEN2_SET, "SOLLAVO.Caravan_AltGen2_Set");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_ALTGEN2_SET, false);
                // Left-tank use has its own on and off ids, each sent as a fixed event.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_ON, "SOLLAVO.Caravan_UseTankLeft_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_OFF, "SOLLAVO.Caravan_UseTankLeft_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SFS_CARAVAN_USETANK_LEFT_OFF, false);
                // Moving the switch up retracts the flaps, which is FLAPS_DECR; moving it down
                // extends them, which is FLAPS_INCR. Each transmit moves one detent. FLAPS HANDLE
                // INDEX and FLAPS NUM HANDLE POSITIONS give the current detent and the count, so
                // with 4 positions the index runs from 0 to 3.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FLAPS_SWITCH_UP, "FLAPS_DECR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FLAPS_SWITCH_UP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FLAPS_SWITCH_DN, "FLAPS_INCR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FLAPS_SWITCH_DN, false);
                // Each ELEV_TRIM_UP or ELEV_TRIM_DN transmit moves the trim one small step.
                // ELEVATOR TRIM INDICATOR is the matching read.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TRIM_UP, "ELEV_TRIM_UP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TRIM_UP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TRIM_DN, "ELEV_TRIM_DN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TRIM_DN, false);

                // Rudder trim steps left or right one increment per transmit. The result is read
                // back through RUDDER TRIM PCT in percent.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.RUDDER_TRIM_LEFT, "RUDDER_TRIM_LEFT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.RUDDER_TRIM_LEFT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.RUDDER_TRIM_RIGHT, "RUDDER_TRIM_RIGHT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.RUDDER_TRIM_RIGHT, false);

                // GEAR_UP and GEAR_DOWN set the handle outright rather than toggling it, so
                // sending one again changes nothing. GEAR HANDLE POSITION and the three GEAR
                // POSITION percent reads report the handle and the actual travel.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.LGEAR_UP, "GEAR_UP");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.LGEAR_UP, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.LGEAR_DN, "GEAR_DOWN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.LGEAR_DN, false);
                // PARKING_BRAKES toggles the parking brake. BRAKE PARKING POSITION, registered to
                // its own struct further down, is the read for it.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SWITCH_PBRAKE, "PARKING_BRAKES");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SWITCH_PBRAKE, false);
                // Battery and avionics masters use explicit on and off events, so a sender can set
                // a known state without reading it first. The ELECTRICAL MASTER BATTERY and
                // AVIONICS MASTER SWITCH reads confirm the result.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MASTER_BATTERY_ON, "MASTER_BATTERY_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MASTER_BATTERY_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MASTER_BATTERY_OFF, "MASTER_BATTERY_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MASTER_BATTERY_OFF, false);

                // Avionics masters 1 and 2 are set independently, each with its own on and off id.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AVIONICS_MASTER_1_ON, "AVIONICS_MASTER_1_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AVIONICS_MASTER_1_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AVIONICS_MASTER_1_OFF, "AVIONICS_MASTER_1_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AVIONICS_MASTER_1_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AVIONICS_MASTER_2_ON, "AVIONICS_MASTER_2_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AVIONICS_MASTER_2_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AVIONICS_MASTER_2_OFF, "AVIONICS_MASTER_2_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AVIONICS_MASTER_2_OFF, false);

                // TOGGLE_ALTERNATOR1 and TOGGLE_ALTERNATOR2 flip each alternator. GENERAL ENG
                // MASTER ALTERNATOR for indexes 1 and 2 report the state.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR1, "TOGGLE_ALTERNATOR1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR2, "TOGGLE_ALTERNATOR2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR2, false);

                // TOGGLE_STARTER1 and TOGGLE_STARTER2 flip the starters. GENERAL ENG STARTER for
                // indexes 1 and 2 are the matching reads.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TOGGLE_STARTER1, "TOGGLE_STARTER1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TOGGLE_STARTER1, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TOGGLE_STARTER2, "TOGGLE_STARTER2");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TOGGLE_STARTER2, false);

                // ENGINE_AUTO_START and ENGINE_AUTO_SHUTDOWN run the simulator's own start and
                // shutdown sequences for the loaded aircraft in a single event.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ENGINE_AUTO_START, "ENGINE_AUTO_START");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ENGINE_AUTO_START, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ENGINE_AUTO_SHUTDOWN, "ENGINE_AUTO_SHUTDOWN");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ENGINE_AUTO_SHUTDOWN, false);

                // TURBINE_IGNITION_SWITCH_TOGGLE flips the turbine ignition, while the SET1 form
                // that follows sets it from the data value.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TURBINE_IGNITION_SWITCH_TOGGLE, "TURBINE_IGNITION_SWITCH_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TURBINE_IGNITION_SWITCH_TOGGLE, false);

                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TURBINE_IGNITION_SWITCH_SET1, "TURBINE_IGNITION_SWITCH_SET1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TURBINE_IGNITION_SWITCH_SET1, false);
                // The cover and open events for each engine's ignition guard are separate fixed
                // ids, one pair per side.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COVER_LEFT_ENGINE_IGNITION, "COVER_LEFT_ENGINE_IGNITION");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COVER_LEFT_ENGINE_IGNITION, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.OPEN_LEFT_ENGINE_IGNITION, "OPEN_LEFT_ENGINE_IGNITION");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.OPEN_LEFT_ENGINE_IGNITION, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.COVER_RIGHT_ENGINE_IGNITION, "COVER_RIGHT_ENGINE_IGNITION");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.COVER_RIGHT_ENGINE_IGNITION, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.OPEN_RIGHT_ENGINE_IGNITION, "OPEN_RIGHT_ENGINE_IGNITION");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.OPEN_RIGHT_ENGINE_IGNITION, false);

                // The KINGAIR ignition ids give arm and off as fixed positions per engine through
                // custom names.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.KINGAIR_IGN1_ARM, "SOLLAVO.KingAir_Ign1_Arm");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.KINGAIR_IGN1_ARM, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.KINGAIR_IGN1_OFF, "SOLLAVO.KingAir_Ign1_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.KINGAIR_IGN1_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.KINGAIR_IGN2_ARM, "SOLLAVO.KingAir_Ign2_Arm");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.KINGAIR_IGN2_ARM, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.KINGAIR_IGN2_OFF, "SOLLAVO.KingAir_Ign2_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.KINGAIR_IGN2_OFF, false);

                // The TBM930 ignition ids give on, off and auto as three fixed positions through
                // custom names.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_IGN1_ON, "SOLLAVO.TBM930_Ign1_On");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_IGN1_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_IGN1_OFF, "SOLLAVO.TBM930_Ign1_Off");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_IGN1_OFF, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_IGN1_AUTO, "SOLLAVO.TBM930_Ign1_Auto");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_IGN1_AUTO, false);

                // MAGNETO1_INCR and MAGNETO1_DECR step the magneto switch one position per
                // transmit. The left and right magneto reads further down show which magnetos are
                // live after each step.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MAGNETO1_INCR, "MAGNETO1_INCR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MAGNETO1_INCR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MAGNETO1_DECR, "MAGNETO1_DECR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MAGNETO1_DECR, false);

                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MAGNETO2_INCR, "MAGNETO2_INCR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MAGNETO2_INCR, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.MAGNETO2_DECR, "MAGNETO2_DECR");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.MAGNETO2_DECR, false);

                // FUEL_SELECTOR_SET and FUEL_SELECTOR_2_SET take the selector position from the
                // data value. FUEL TANK SELECTOR for indexes 1 and 2 is read back as a 32-bit
                // Enum.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, "FUEL_SELECTOR_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUEL_SELECTOR_2_SET, "FUEL_SELECTOR_2_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUEL_SELECTOR_2_SET, false);
                // FUELSYSTEM_TRIGGER_ON and FUELSYSTEM_TRIGGER_OFF are explicit on and off events,
                // so a sender can set the trigger state without reading it first.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_ON, "FUELSYSTEM_TRIGGER_ON");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_ON, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_OFF, "FUELSYSTEM_TRIGGER_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.FUELSYSTEM_TRIGGER_OFF, false);


                // Priority belongs to the whole group, so events added to GROUP0 after this call
                // get the same highest priority. Highest means this client is offered these events
                // before clients with lower priority.
                simconnect.SetNotificationGroupPriority(SIMCONNECT_GROUPS.GROUP0, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);

                // Definitions named Write are built like the reads. A definition is only a layout
                // and can serve SetDataOnSimObject or a request alike. The 0.0 epsilon and the
                // SIMCONNECT_UNUSED datum id matter only for change-only or tagged requests, and
                // every definition in this method passes the same pair.
                simconnect.AddToDataDefinition(DEFINITIONS.CameraState, "CAMERA STATE", "number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CameraStateWrite>(DEFINITIONS.CameraState);

                // The source, generator and crash-bar write definitions name the same L: variables
                // as ElecSourceSwitchRead and the two reads after it further down. These are
                // separate definition ids over one variable, so a value written through one is
                // what the other reads.
                simconnect.AddToDataDefinition(DEFINITIONS.ElecSrcWrite, "L:XMLVAR_Elec_Source_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElecSrcStruct>(DEFINITIONS.ElecSrcWrite);
                simconnect.AddToDataDefinition(DEFINITIONS.ElecGenWrite, "L:XMLVAR_Elec_Generator_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElecGenStruct>(DEFINITIONS.ElecGenWrite);
                simconnect.AddToDataDefinition(DEFINITIONS.ElecCrashbarWrite, "L:XMLVAR_Elec_CrashBar_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElecCrashbarStruct>(DEFINITIONS.ElecCrashbarWrite);

                // L:XMLVAR_Starter appears here as a write and again as ElecStarterRead further
                // down. Both use FLOAT64, so the value passes as a double either way.
                simconnect.AddToDataDefinition(DEFINITIONS.ElecStarterWrite, "L:XMLVAR_Starter", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElecStarterStruct>(DEFINITIONS.ElecStarterWrite);
                // The ignition write goes to L:TBM930_IGNITION_SET, while ElecIgnitionRead reads
                // L:XMLVAR_Ignition. These are two different variables, so a value written here
                // does not come back through that read directly.
                simconnect.AddToDataDefinition(DEFINITIONS.ElecIgnitionWrite, "L:TBM930_IGNITION_SET", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElecIgnitionStruct>(DEFINITIONS.ElecIgnitionWrite);

                // L:XMLVAR_APTrim is defined only for writing in this method, as a single double.
                simconnect.AddToDataDefinition(DEFINITIONS.APTrimWrite, "L:XMLVAR_APTrim", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<APTrimStruct>(DEFINITIONS.APTrimWrite);
                // AILERON TRIM PCT is written in Percent and read back under AileronTrimFracRead
                // with the same unit. Both sides therefore use the same percent scale.
                simconnect.AddToDataDefinition(DEFINITIONS.AileronTrimWrite, "AILERON TRIM PCT", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<AileronTrimWriteStruct>(DEFINITIONS.AileronTrimWrite);

                // ELECT_FUEL_PUMP1_SET takes the pump state from the data value rather than
                // toggling it.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ELECT_FUEL_PUMP1_SET, "ELECT_FUEL_PUMP1_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.ELECT_FUEL_PUMP1_SET, false);
                // The starter and engine master events from here through ENGINE_MASTER_2_SET are
                // mapped but not added to GROUP0. They can still be transmitted, but the simulator
                // sends this client no notification when they fire. SET_STARTER1_HELD and the _SET
                // events take their state from the data value.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SET_STARTER1_HELD, "SET_STARTER1_HELD");
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.STARTER1_SET, "STARTER1_SET");
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.STARTER2_SET, "STARTER2_SET");
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ENGINE_MASTER_1_SET, "ENGINE_MASTER_1_SET");
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.ENGINE_MASTER_2_SET, "ENGINE_MASTER_2_SET");
                // AUTOPILOT_DISENGAGE_TOGGLE flips the disengage state. AUTOPILOT DISENGAGED is
                // read back as a Bool integer further down.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AUTOPILOT_DISENGAGE_TOGGLE, "AUTOPILOT_DISENGAGE_TOGGLE");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AUTOPILOT_DISENGAGE_TOGGLE, false);
                // The trim-disabled _SET events take 1 or 0 as the data value. RUDDER TRIM
                // DISABLED and AILERON TRIM DISABLED report the result.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.RUDDER_TRIM_DISABLED_SET, "RUDDER_TRIM_DISABLED_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.RUDDER_TRIM_DISABLED_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AILERON_TRIM_DISABLED_SET, "AILERON_TRIM_DISABLED_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AILERON_TRIM_DISABLED_SET, false);
                // AXIS_AILERONTRIM_SET takes an axis value from -16383 to 16383, so 0 centres the
                // trim. AILERON_TRIM_LEFT and AILERON_TRIM_RIGHT step it one increment instead.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AXIS_AILERONTRIM_SET, "AXIS_AILERONTRIM_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AXIS_AILERONTRIM_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AILERON_TRIM_RIGHT, "AILERON_TRIM_RIGHT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AILERON_TRIM_RIGHT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AILERON_TRIM_LEFT, "AILERON_TRIM_LEFT");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AILERON_TRIM_LEFT, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AILERON_TRIM_SET_EX1, "AILERON_TRIM_SET_EX1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AILERON_TRIM_SET_EX1, false);
                // Pulse light, landing, taxi and off are fixed custom ids, so a multi-position
                // light switch sends one event per position.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_PULSELIGHT_TOGGLE, "SOLLAVO.TBM930_PulseLight_Toggle");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_PULSELIGHT_TOGGLE, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_LIGHT_LDG, "SOLLAVO.TBM930_Light_LDG");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_LIGHT_LDG, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_LIGHT_TAXI, "SOLLAVO.TBM930_Light_TAXI");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_LIGHT_TAXI, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_LIGHT_OFF, "SOLLAVO.TBM930_Light_OFF");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_LIGHT_OFF, false);
                // Fuel selection auto and manual are two fixed custom ids.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_FUELSEL_AUTO, "SOLLAVO.TBM930_FuelSel_Auto");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_FUELSEL_AUTO, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.TBM930_FUELSEL_MAN, "SOLLAVO.TBM930_FuelSel_Man");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.TBM930_FUELSEL_MAN, false);

                // L:LIGHTING_LOGO_1 is written here and read under LightingLogo1Read further down.
                // Both are doubles on the same variable.
                simconnect.AddToDataDefinition(DEFINITIONS.LightingLogo1Write, "L:LIGHTING_LOGO_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightingLogo1Struct>(DEFINITIONS.LightingLogo1Write);

                // The prop deice write targets L:DEICE_Propeller_1, while PropDeiceRead reads the
                // PROP DEICE SWITCH simulation variable. These are different variables.
                simconnect.AddToDataDefinition(DEFINITIONS.PropDeiceWrite, "L:DEICE_Propeller_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<PropDeiceWriteStruct>(DEFINITIONS.PropDeiceWrite);

                // L:XMLVAR_LTS_Test is defined only for writing in this method, as a single
                // double.
                simconnect.AddToDataDefinition(DEFINITIONS.LtsTestWrite, "L:XMLVAR_LTS_Test", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LtsTestWriteStruct>(DEFINITIONS.LtsTestWrite);

                // The fuel selection write uses L:TBM930_FUEL_SELECTION_SET, a different variable
                // from L:1:TBM_Fuel_Selection_Switch_Position read further down.
                simconnect.AddToDataDefinition(DEFINITIONS.FuelSelectionWrite, "L:TBM930_FUEL_SELECTION_SET", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FuelSelectionStruct>(DEFINITIONS.FuelSelectionWrite);
                // L:Condition_Lever_CutOff_1 is written as a double. It is separate from the
                // CONDITION_LEVER_SET event mapped further down.
                simconnect.AddToDataDefinition(DEFINITIONS.CondLeverCutoffWrite, "L:Condition_Lever_CutOff_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CondLeverCutoffStruct>(DEFINITIONS.CondLeverCutoffWrite);

                // Position 16k scales the lever from 0 to 16384, so half travel is 8192.
                // PropLeverPosRead further down reads the same variable in the same unit, so a
                // written value can be compared directly with the read.
                simconnect.AddToDataDefinition(DEFINITIONS.PropLeverWrite, "GENERAL ENG PROPELLER LEVER POSITION:1", "Position 16k", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<PropLeverStruct>(DEFINITIONS.PropLeverWrite);

                // SET_FUEL_VALVE_ENG1 takes the valve state from the data value.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, "SET_FUEL_VALVE_ENG1");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, false);
                // Several propeller events are mapped side by side, and they differ in range.
                // PROPELLER_SET and PROPELLER1_SET take 0 to 16383, while the AXIS_ forms take
                // -16383 to 16383. Half lever is therefore 8192 on the first kind and 0 on the
                // second.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROP_PITCH1_SET, "PROP_PITCH1_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROP_PITCH1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AXIS_PROPELLER1_SET, "AXIS_PROPELLER1_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AXIS_PROPELLER1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROPELLER_SET, "PROPELLER_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROPELLER_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AXIS_PROPELLER_SET, "AXIS_PROPELLER_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AXIS_PROPELLER_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROPELLER1_SET, "PROPELLER1_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROPELLER1_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROP_PITCH1_AXIS_SET_EX, "PROP_PITCH1_AXIS_SET_EX");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROP_PITCH1_AXIS_SET_EX, false);
                // CONDITION_LEVER_SET takes its position from the data value rather than stepping
                // the lever.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.CONDITION_LEVER_SET, "CONDITION_LEVER_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.CONDITION_LEVER_SET, false);
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.PROP_PITCH_SET, "PROP_PITCH_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.PROP_PITCH_SET, false);
                // AXIS_THROTTLE_SET takes -16383 to 16383, so a lever fraction f from 0 to 1 maps
                // to 32766·f − 16383. Half throttle sends 0. The throttle read further down uses
                // Position 16k instead, running from 0 to 16384.
                simconnect.MapClientEventToSimEvent(SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, "AXIS_THROTTLE_SET");
                simconnect.AddClientEventToNotificationGroup(SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, false);

                // Aircraft Title
                simconnect.AddToDataDefinition(DEFINITIONS.AircraftTitle, "TITLE", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // TITLE is a string, so it takes no unit and is read as STRING256, a fixed
                // 256-character block. The registered struct needs a matching fixed-length string
                // field for the wrapper to marshal it.
                simconnect.RegisterDataDefineStruct<AircraftInfoStruct>(DEFINITIONS.AircraftTitle);
                // This is the only request started in this method. Period SECOND asks for the
                // title of the user aircraft once a second. The three zeros are origin, interval
                // and limit: start now, skip no periods and never stop. Every other definition
                // here produces no data until a request or a write names it.
                simconnect.RequestDataOnSimObject(REQUESTS.RequestAircraftTitle, DEFINITIONS.AircraftTitle,
                    SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

                // Misc reads
                simconnect.AddToDataDefinition(DEFINITIONS.FlapsNumPosRead, "FLAPS NUM HANDLE POSITIONS", "Number", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // FLAPS NUM HANDLE POSITIONS and FLAPS HANDLE INDEX are read as 32-bit integers,
                // each into its own struct.
                simconnect.RegisterDataDefineStruct<FlapsNumPosStruct>(DEFINITIONS.FlapsNumPosRead);
                simconnect.AddToDataDefinition(DEFINITIONS.FlapsHandleIndexRead, "FLAPS HANDLE INDEX", "Number", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FlapsHandleIndexStruct>(DEFINITIONS.FlapsHandleIndexRead);
                // ELEVATOR TRIM INDICATOR uses the Position unit as a double, a different scale
                // from the percent trim reads.
                simconnect.AddToDataDefinition(DEFINITIONS.ElevatorTrimRead, "ELEVATOR TRIM INDICATOR", "Position", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ElevatorTrimStruct>(DEFINITIONS.ElevatorTrimRead);
                simconnect.AddToDataDefinition(DEFINITIONS.RudderTrimRead, "RUDDER TRIM PCT", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<RudderTrimStruct>(DEFINITIONS.RudderTrimRead);
                // FUEL TANK SELECTOR for indexes 1 and 2 is read as a 32-bit integer with unit
                // Enum.
                simconnect.AddToDataDefinition(DEFINITIONS.FuelTankSelector1Read, "FUEL TANK SELECTOR:1", "Enum", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FuelTankSelector1Struct>(DEFINITIONS.FuelTankSelector1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelTankSelector2Read, "FUEL TANK SELECTOR:2", "Enum", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FuelTankSelector2Struct>(DEFINITIONS.FuelTankSelector2Read);
                // The throttle lever uses Position 16k, so full travel reads 16384 and half reads
                // 8192.
                simconnect.AddToDataDefinition(DEFINITIONS.ThrottleLeverPosRead, "GENERAL ENG THROTTLE LEVER POSITION:1", "Position 16k", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ThrottleLeverPosStruct>(DEFINITIONS.ThrottleLeverPosRead);

                // Switch/bool reads
                simconnect.AddToDataDefinition(DEFINITIONS.LightBeaconRead, "LIGHT BEACON", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // LightBoolStruct is registered again for every Bool definition because
                // registration is made per definition id. One struct type can serve them all
                // because each definition holds a single 32-bit integer, and Bool reads arrive as
                // 1 or 0.
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightBeaconRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightLandRead, "LIGHT LANDING", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightLandRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightTaxiRead, "LIGHT TAXI", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightTaxiRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightNavRead, "LIGHT NAV", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightNavRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightStrobeRead, "LIGHT STROBE", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightStrobeRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightRecognRead, "LIGHT RECOGNITION", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightRecognRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightPanelRead, "LIGHT PANEL", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightPanelRead);
                simconnect.AddToDataDefinition(DEFINITIONS.LightLogoRead, "LIGHT LOGO", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.LightLogoRead);
                // LightNumberStruct plays the same shared role for definitions that hold a single
                // double, such as this L: variable and the next one.
                simconnect.AddToDataDefinition(DEFINITIONS.LightingLogo1Read, "L:LIGHTING_LOGO_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.LightingLogo1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.LightingWing1Read, "L:LIGHTING_WING_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.LightingWing1Read);
                // The battery, avionics and alternator switch reads pair with the master events
                // mapped above. Each arrives as 1 or 0.
                simconnect.AddToDataDefinition(DEFINITIONS.MasterBatteryRead, "ELECTRICAL MASTER BATTERY", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.MasterBatteryRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Avionics1Read, "AVIONICS MASTER SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Avionics1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.Avionics2Read, "AVIONICS MASTER SWITCH:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Avionics2Read);
                // The :1 and :2 suffixes select the engine index of GENERAL ENG MASTER ALTERNATOR.
                simconnect.AddToDataDefinition(DEFINITIONS.AltGen1Read, "GENERAL ENG MASTER ALTERNATOR:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.AltGen1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.AltGen2Read, "GENERAL ENG MASTER ALTERNATOR:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.AltGen2Read);
                // The left and right magnetos of each engine are read separately, with the starter
                // state read alongside them.
                simconnect.AddToDataDefinition(DEFINITIONS.Ign1LeftRead, "RECIP ENG LEFT MAGNETO:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign1LeftRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Ign1RightRead, "RECIP ENG RIGHT MAGNETO:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign1RightRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Ign1StarterRead, "GENERAL ENG STARTER:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign1StarterRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Ign2LeftRead, "RECIP ENG LEFT MAGNETO:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign2LeftRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Ign2RightRead, "RECIP ENG RIGHT MAGNETO:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign2RightRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Ign2StarterRead, "GENERAL ENG STARTER:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Ign2StarterRead);
                // Two kinds of pump switch are read side by side. GENERAL ENG FUEL PUMP SWITCH is
                // indexed by engine, and FUELSYSTEM PUMP SWITCH is indexed by pump number.
                simconnect.AddToDataDefinition(DEFINITIONS.FuelPump1Read, "GENERAL ENG FUEL PUMP SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelPump1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelPump2Read, "GENERAL ENG FUEL PUMP SWITCH:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelPump2Read);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelPump1_2024Read, "FUELSYSTEM PUMP SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelPump1_2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelPump2_2024Read, "FUELSYSTEM PUMP SWITCH:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelPump2_2024Read);
                // Pump index 3 is read here, and pump index 4 is read in a later block under its
                // own struct.
                simconnect.AddToDataDefinition(DEFINITIONS.FuelPumpIdx3_2024Read, "FUELSYSTEM PUMP SWITCH:3", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelPumpIdx3_2024Read);
                // COM TRANSMIT for indexes 1 and 2 tell which radio transmits. COM RECEIVE ALL
                // pairs with the receive-all toggle sent by both audio COM ids.
                simconnect.AddToDataDefinition(DEFINITIONS.Com1Read, "COM TRANSMIT:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Com1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.Com2Read, "COM TRANSMIT:2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Com2Read);
                simconnect.AddToDataDefinition(DEFINITIONS.ComReceiveAllRead, "COM RECEIVE ALL", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ComReceiveAllRead);
                // The sound reads give the audio panel's built-in states. Each arrives as 1 or 0.
                simconnect.AddToDataDefinition(DEFINITIONS.DmeSoundRead, "DME SOUND", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.DmeSoundRead);
                simconnect.AddToDataDefinition(DEFINITIONS.SpkrSoundRead, "SPEAKER ACTIVE", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.SpkrSoundRead);
                simconnect.AddToDataDefinition(DEFINITIONS.MkrMuteRead, "MARKER BEACON TEST MUTE", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.MkrMuteRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Nav1SoundRead, "NAV1 SOUND", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Nav1SoundRead);
                simconnect.AddToDataDefinition(DEFINITIONS.AdfSoundRead, "ADF SOUND", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.AdfSoundRead);
                simconnect.AddToDataDefinition(DEFINITIONS.Nav2SoundRead, "NAV2 SOUND", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Nav2SoundRead);
                // Each AUTOPILOT read pairs with a hold or toggle event mapped above. The mode
                // after a toggle can therefore be read rather than assumed from the press.
                simconnect.AddToDataDefinition(DEFINITIONS.ApVsHoldRead, "AUTOPILOT VERTICAL HOLD", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApVsHoldRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApFlcActiveRead, "AUTOPILOT FLIGHT LEVEL CHANGE", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApFlcActiveRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApWingLevelerRead, "AUTOPILOT WING LEVELER", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApWingLevelerRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApHdgLockRead, "AUTOPILOT HEADING LOCK", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApHdgLockRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApAprHoldRead, "AUTOPILOT APPROACH HOLD", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApAprHoldRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApGsHoldRead, "AUTOPILOT GLIDESLOPE HOLD", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApGsHoldRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApNav1LockRead, "AUTOPILOT NAV1 LOCK", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApNav1LockRead);
                // AUTOPILOT FLIGHT DIRECTOR ACTIVE is indexed, and :1 reads the first flight
                // director.
                simconnect.AddToDataDefinition(DEFINITIONS.ApFdActiveRead, "AUTOPILOT FLIGHT DIRECTOR ACTIVE:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApFdActiveRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApAltLockRead, "AUTOPILOT ALTITUDE LOCK", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApAltLockRead);
                // L:XMLVAR_VNAVButtonValue is read as a 32-bit integer with unit Number into
                // LightBoolStruct. The field holds the full integer, not only 0 or 1.
                simconnect.AddToDataDefinition(DEFINITIONS.ApVnavBtnRead, "L:XMLVAR_VNAVButtonValue", "Number", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApVnavBtnRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApYawDamperRead, "AUTOPILOT YAW DAMPER", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApYawDamperRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ApBcHoldRead, "AUTOPILOT BACKCOURSE HOLD", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApBcHoldRead);
                // L:XMLVAR_PushXFR is read with unit Bool as an integer, pairing with the custom
                // XFR toggle.
                simconnect.AddToDataDefinition(DEFINITIONS.XfrPushLRead, "L:XMLVAR_PushXFR", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.XfrPushLRead);
                // The master caution and warning L: variables are read as Bool integers, pairing
                // with the acknowledge events mapped above.
                simconnect.AddToDataDefinition(DEFINITIONS.MasterCautionActiveRead, "L:Generic_Master_Caution_Active", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.MasterCautionActiveRead);
                simconnect.AddToDataDefinition(DEFINITIONS.MasterWarningActiveRead, "L:Generic_Master_Warning_Active", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.MasterWarningActiveRead);

                // Numeric-as-Bool reads
                simconnect.AddToDataDefinition(DEFINITIONS.ElecStarterRead, "L:XMLVAR_Starter", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecStarterRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ElecIgnitionRead, "L:XMLVAR_Ignition", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecIgnitionRead);
                // The AUTOPILOT DISENGAGED and trim-disabled reads arrive as 1 or 0 and match the
                // _SET and toggle events mapped above.
                simconnect.AddToDataDefinition(DEFINITIONS.ApDisengagedRead, "AUTOPILOT DISENGAGED", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApDisengagedRead);
                simconnect.AddToDataDefinition(DEFINITIONS.RudderTrimDisabledRead, "RUDDER TRIM DISABLED", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.RudderTrimDisabledRead);
                simconnect.AddToDataDefinition(DEFINITIONS.AileronTrimDisabledRead, "AILERON TRIM DISABLED", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.AileronTrimDisabledRead);
                simconnect.AddToDataDefinition(DEFINITIONS.PropDeiceRead, "PROP DEICE SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.PropDeiceRead);
                simconnect.AddToDataDefinition(DEFINITIONS.WindshieldDeiceRead, "WINDSHIELD DEICE SWITCH", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.WindshieldDeiceRead);
                // The pitot L: variables are read with unit Bool as integers, while the switch
                // they pair with is set through custom on and off events.
                simconnect.AddToDataDefinition(DEFINITIONS.Pitot1Read, "L:DEICE_Pitot_1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Pitot1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.Pitot2Read, "L:DEICE_Pitot_2", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Pitot2Read);
                simconnect.AddToDataDefinition(DEFINITIONS.AntiIce1Read, "ENG ANTI ICE:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.AntiIce1Read);
                // The GEAR POSITION reads use Percent as doubles, so each runs on a 0 to 100 scale
                // for center, left and right.
                simconnect.AddToDataDefinition(DEFINITIONS.GearCenterRead, "GEAR CENTER POSITION", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.GearCenterRead);
                simconnect.AddToDataDefinition(DEFINITIONS.GearLeftRead, "GEAR LEFT POSITION", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.GearLeftRead);
                simconnect.AddToDataDefinition(DEFINITIONS.GearRightRead, "GEAR right POSITION", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.GearRightRead);
                // GEAR HANDLE POSITION is a Bool integer. It shows where the handle is, which can
                // differ from the travel percent while the gear moves.
                simconnect.AddToDataDefinition(DEFINITIONS.GearHandleRead, "GEAR HANDLE POSITION", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.GearHandleRead);
                // The display backup L: variable is read as a double and pairs with the backup on
                // and off ids.
                simconnect.AddToDataDefinition(DEFINITIONS.DisplayBackupActiveRead, "L:AS1000_MID_Display_Backup_Active", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.DisplayBackupActiveRead);
                // These three reads name the same L: variables as ElecSrcWrite, ElecGenWrite and
                // ElecCrashbarWrite above, so they report what those writes set.
                simconnect.AddToDataDefinition(DEFINITIONS.ElecSourceSwitchRead, "L:XMLVAR_Elec_Source_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecSourceSwitchRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ElecGeneratorSwitchRead, "L:XMLVAR_Elec_Generator_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecGeneratorSwitchRead);
                simconnect.AddToDataDefinition(DEFINITIONS.ElecCrashbarStateRead, "L:XMLVAR_Elec_CrashBar_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecCrashbarStateRead);
                // L:KAP140_State is read as a 32-bit integer with unit Number into
                // LightBoolStruct. The field holds the full integer value.
                simconnect.AddToDataDefinition(DEFINITIONS.Kap140StateRead, "L:KAP140_State", "Number", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.Kap140StateRead);
                // AUTOPILOT MAX BANK comes back in radians, so 25 degrees reads as about 0.436.
                // Converting to degrees means multiplying by 180/π.
                simconnect.AddToDataDefinition(DEFINITIONS.ApMaxBankRead, "AUTOPILOT MAX BANK", "Radians", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ApMaxBankRead);

                // HEADING INDICATOR is read in degrees. A value read here, such as 270, is what
                // HEADING_BUG_SET expects as its data value to sync the bug.
                simconnect.AddToDataDefinition(DEFINITIONS.GyroRead, "HEADING INDICATOR", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.GyroRead);
                simconnect.AddToDataDefinition(DEFINITIONS.DeiceRead, "STRUCTURAL DEICE SWITCH", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.DeiceRead);
                simconnect.AddToDataDefinition(DEFINITIONS.PitotHeatSwitchRead, "PITOT HEAT", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.PitotHeatSwitchRead);
                // NUMBER OF ENGINES is an integer count on LightBoolStruct, so a twin reads 2
                // rather than a Bool 1.
                simconnect.AddToDataDefinition(DEFINITIONS.NumEnginesRead, "NUMBER OF ENGINES", "Number", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.NumEnginesRead);
                // The cowl flap reads are in percent for engines 1 and 2, while the cowl flap set
                // events take 0 to 16383.
                simconnect.AddToDataDefinition(DEFINITIONS.CowlFlapLRead, "RECIP ENG COWL FLAP POSITION:1", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.CowlFlapLRead);
                simconnect.AddToDataDefinition(DEFINITIONS.CowlFlapRRead, "RECIP ENG COWL FLAP POSITION:2", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.CowlFlapRRead);
                // CameraStateRead reads the same CAMERA STATE variable as the CameraState write
                // definition, both as doubles.
                simconnect.AddToDataDefinition(DEFINITIONS.CameraStateRead, "CAMERA STATE", "number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.CameraStateRead);
                // L:XMLVAR_BoostFuelPump is read as a double.
                simconnect.AddToDataDefinition(DEFINITIONS.ElecFuelPumpRead, "L:XMLVAR_BoostFuelPump", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.ElecFuelPumpRead);
                // This read matches PropLeverWrite in variable and unit, so both use the 0 to
                // 16384 scale.
                simconnect.AddToDataDefinition(DEFINITIONS.PropLeverPosRead, "GENERAL ENG PROPELLER LEVER POSITION:1", "Position 16k", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.PropLeverPosRead);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelValveRead, "GENERAL ENG FUEL VALVE:1", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.FuelValveRead);
                // AUTOPILOT MASTER pairs with both master event ids, since both send AP_MASTER.
                simconnect.AddToDataDefinition(DEFINITIONS.ApMasterRead, "AUTOPILOT MASTER", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightBoolStruct>(DEFINITIONS.ApMasterRead);

                // AileronTrimFracRead uses the Percent unit, so the value arrives in percent on
                // the same scale as AileronTrimWrite.
                simconnect.AddToDataDefinition(DEFINITIONS.AileronTrimFracRead, "AILERON TRIM PCT", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.AileronTrimFracRead);
                // The two deice L: variables are read as doubles.
                simconnect.AddToDataDefinition(DEFINITIONS.IsDeiceAirframeRead, "L:XMLVAR_IsDeiceAirFrame", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.IsDeiceAirframeRead);
                simconnect.AddToDataDefinition(DEFINITIONS.IsDeiceAirframe2Read, "L:XMLVAR_IsDeiceAirFrame2", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<LightNumberStruct>(DEFINITIONS.IsDeiceAirframe2Read);

                // From here on, each read gets its own struct type instead of the shared ones.
                // Each struct still has to match its single datum: an int for this Bool integer,
                // and a double for every definition after it in this method.
                simconnect.AddToDataDefinition(DEFINITIONS.ParkingBrakeRead, "BRAKE PARKING POSITION", "Bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<ParkingBrakeStruct>(DEFINITIONS.ParkingBrakeRead);
                // ELECTRICAL BATTERY VOLTAGE is read in volts as a double.
                simconnect.AddToDataDefinition(DEFINITIONS.BatteryVoltageRead, "ELECTRICAL BATTERY VOLTAGE", "Volts", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<BatteryVoltageStruct>(DEFINITIONS.BatteryVoltageRead);
                // The crossfeed L: variables for sides 1 and 2 are the state reads for the left
                // and right selector custom events.
                simconnect.AddToDataDefinition(DEFINITIONS.FuelSelLeftRead, "L:FUEL_Switch_Cutoff_Crossfeed_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FuelSelLeftStruct>(DEFINITIONS.FuelSelLeftRead);
                simconnect.AddToDataDefinition(DEFINITIONS.FuelSelRightRead, "L:FUEL_Switch_Cutoff_Crossfeed_2", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<FuelSelRightStruct>(DEFINITIONS.FuelSelRightRead);
                // PROP RPM for indexes 1 and 2 are read in revolutions per minute as doubles.
                simconnect.AddToDataDefinition(DEFINITIONS.PropRpm1Read, "PROP RPM:1", "Rpm", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<PropRpm1Struct>(DEFINITIONS.PropRpm1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.PropRpm2Read, "PROP RPM:2", "Rpm", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<PropRpm2Struct>(DEFINITIONS.PropRpm2Read);
                // FUELSYSTEM VALVE SWITCH has unit Enum but is declared FLOAT64. The selector
                // value therefore arrives as a whole number held in a double.
                simconnect.AddToDataDefinition(DEFINITIONS.DA40FuelTankSelectorRead, "FUELSYSTEM VALVE SWITCH:1", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40FuelTankSelectorStruct>(DEFINITIONS.DA40FuelTankSelectorRead);
                simconnect.AddToDataDefinition(DEFINITIONS.DA40FuelTankSelector2Read, "FUELSYSTEM VALVE SWITCH:2", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40FuelTankSelector2Struct>(DEFINITIONS.DA40FuelTankSelector2Read);
                simconnect.AddToDataDefinition(DEFINITIONS.DA40FuelTankSelector3Read, "FUELSYSTEM VALVE SWITCH:3", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40FuelTankSelector3Struct>(DEFINITIONS.DA40FuelTankSelector3Read);
                simconnect.AddToDataDefinition(DEFINITIONS.DA40FuelTankSelector4Read, "FUELSYSTEM VALVE SWITCH:4", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40FuelTankSelector4Struct>(DEFINITIONS.DA40FuelTankSelector4Read);
                // C400 extras
                simconnect.AddToDataDefinition(DEFINITIONS.C400JunctionSettingRead, "FUELSYSTEM JUNCTION SETTING:1", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // FUELSYSTEM JUNCTION SETTING for index 1 is an Enum read as a double, like the
                // valve switches above.
                simconnect.RegisterDataDefineStruct<C400JunctionSettingStruct>(DEFINITIONS.C400JunctionSettingRead);
                // DA62
                simconnect.AddToDataDefinition(DEFINITIONS.DA62AvionicsLineConnRead, "LINE CONNECTION ON:'rh_main_bustoavionics_bus'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // LINE CONNECTION ON takes a connection name inside the quotes. That name must
                // match a connection defined by the loaded aircraft's electrical system. Because
                // the datum is FLOAT64, Bool values arrive as 1.0 or 0.0.
                simconnect.RegisterDataDefineStruct<DA62AvionicsLineConnStruct>(DEFINITIONS.DA62AvionicsLineConnRead);
                // C172 extras
                simconnect.AddToDataDefinition(DEFINITIONS.C172Avionics1LineConnRead, "LINE CONNECTION ON:'BUS_1_To_AVIONICS_BUS_1'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<C172Avionics1LineConnStruct>(DEFINITIONS.C172Avionics1LineConnRead);
                simconnect.AddToDataDefinition(DEFINITIONS.C172Avionics2LineConnRead, "LINE CONNECTION ON:'BUS_2_To_AVIONICS_BUS_2'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<C172Avionics2LineConnStruct>(DEFINITIONS.C172Avionics2LineConnRead);
                // Percent over 100 scales the potentiometer from 0.0 to 1.0, so 75 percent reads
                // as 0.75.
                simconnect.AddToDataDefinition(DEFINITIONS.C172PanelLightPotRead, "LIGHT POTENTIOMETER:3", "Percent over 100", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<C172PanelLightPotStruct>(DEFINITIONS.C172PanelLightPotRead);
                // Caravan extras
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanAvionics1LineConnRead, "LINE CONNECTION ON:'AVIONICS_BUS_1_To_PWR_BUS_DISTRIB'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // Each bus link in this block has its own definition and struct, all read as
                // doubles with unit Bool.
                simconnect.RegisterDataDefineStruct<CaravanAvionics1LineConnStruct>(DEFINITIONS.CaravanAvionics1LineConnRead);
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanAvionics2LineConnRead, "LINE CONNECTION ON:'AVIONICS_BUS_2_To_PWR_BUS_DISTRIB'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CaravanAvionics2LineConnStruct>(DEFINITIONS.CaravanAvionics2LineConnRead);
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanAltGen2LineConnRead, "LINE CONNECTION ON:'BATT_BUS_To_ALT_BUS'_n", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CaravanAltGen2LineConnStruct>(DEFINITIONS.CaravanAltGen2LineConnRead);
                // DA62 engine master
                simconnect.AddToDataDefinition(DEFINITIONS.DA62EngineMaster1Read, "RECIP ENG ENGINE MASTER SWITCH:1", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // DA62EngineMaster1Read and DA40EngineMaster1Read further down read the same RECIP
                // ENG ENGINE MASTER SWITCH index 1, under different definition ids and structs.
                simconnect.RegisterDataDefineStruct<DA62EngineMaster1Struct>(DEFINITIONS.DA62EngineMaster1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.DA62EngineMaster2Read, "RECIP ENG ENGINE MASTER SWITCH:2", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA62EngineMaster2Struct>(DEFINITIONS.DA62EngineMaster2Read);
                // DA40
                simconnect.AddToDataDefinition(DEFINITIONS.DA40EssentialBus2Read, "L:ELECTRICAL_EssentialBus_2", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // L:ELECTRICAL_EssentialBus_2 is read as a double with unit Number.
                simconnect.RegisterDataDefineStruct<DA40EssentialBus2Struct>(DEFINITIONS.DA40EssentialBus2Read);
                // BUS CONNECTION ON and CIRCUIT SWITCH ON are indexed by bus and circuit number.
                // Here they read bus 3 and circuit 7.
                simconnect.AddToDataDefinition(DEFINITIONS.DA40BusConnOn3Read, "BUS CONNECTION ON:3", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40BusConnOn3Struct>(DEFINITIONS.DA40BusConnOn3Read);
                simconnect.AddToDataDefinition(DEFINITIONS.DA40CircuitSwitch7Read, "CIRCUIT SWITCH ON:7", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40CircuitSwitch7Struct>(DEFINITIONS.DA40CircuitSwitch7Read);
                simconnect.AddToDataDefinition(DEFINITIONS.DA40EngineMaster1Read, "RECIP ENG ENGINE MASTER SWITCH:1", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<DA40EngineMaster1Struct>(DEFINITIONS.DA40EngineMaster1Read);
                // Cirrus
                simconnect.AddToDataDefinition(DEFINITIONS.CirrusDeiceMasterRead, "L:XMLVAR_DEICE_MASTER", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // L:XMLVAR_DEICE_MASTER has unit Bool but is read as a double, so it arrives as
                // 1.0 or 0.0.
                simconnect.RegisterDataDefineStruct<CirrusDeiceMasterStruct>(DEFINITIONS.CirrusDeiceMasterRead);
                // C408
                simconnect.AddToDataDefinition(DEFINITIONS.C408FuelPump4Read, "FUELSYSTEM PUMP SWITCH:4", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // FUELSYSTEM PUMP SWITCH index 4 completes the pump indexes read above, on its own
                // struct.
                simconnect.RegisterDataDefineStruct<C408FuelPump4Struct>(DEFINITIONS.C408FuelPump4Read);
                // The two ignition L: variables are read as doubles with unit Bool.
                simconnect.AddToDataDefinition(DEFINITIONS.C408Ignition1Read, "L:XMLVAR_IGNITION_1_1", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<C408Ignition1Struct>(DEFINITIONS.C408Ignition1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.C408Ignition2Read, "L:XMLVAR_IGNITION_2_2", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<C408Ignition2Struct>(DEFINITIONS.C408Ignition2Read);
                // Caravan ignition
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanIgnition1Read, "TURB ENG IGNITION SWITCH EX1:1", "Enum", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // TURB ENG IGNITION SWITCH EX1 for index 1 is an Enum read as a double.
                simconnect.RegisterDataDefineStruct<CaravanIgnition1Struct>(DEFINITIONS.CaravanIgnition1Read);
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanStarter1Read, "L:XMLVAR_Starter1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CaravanStarter1Struct>(DEFINITIONS.CaravanStarter1Read);
                // L:XMLVAR_Starter1 and L:DEICE_Airframe_1 are read as doubles with unit Number.
                simconnect.AddToDataDefinition(DEFINITIONS.CaravanDeiceRead, "L:DEICE_Airframe_1", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<CaravanDeiceStruct>(DEFINITIONS.CaravanDeiceRead);
                // Bonanza
                simconnect.AddToDataDefinition(DEFINITIONS.BonanzaAntiIcePosRead, "GENERAL ENG ANTI ICE POSITION:1", "Percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // GENERAL ENG ANTI ICE POSITION is read in percent, a position scale instead of
                // the on-off ENG ANTI ICE read above.
                simconnect.RegisterDataDefineStruct<BonanzaAntiIcePosStruct>(DEFINITIONS.BonanzaAntiIcePosRead);

                // TBM 2024
                simconnect.AddToDataDefinition(DEFINITIONS.TbmCrashbar2024Read, "L:1:TBM_Elec_CrashBar_State", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // The L:1: names in this block are passed exactly as written. Each reads as a
                // double with unit Bool or Number, on its own struct.
                simconnect.RegisterDataDefineStruct<TbmCrashbar2024Struct>(DEFINITIONS.TbmCrashbar2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.TbmElecSource2024Read, "L:1:TBM_Elec_Source_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmElecSource2024Struct>(DEFINITIONS.TbmElecSource2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.TbmElecGenerator2024Read, "L:1:TBM_Elec_Generator_Switch_State", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmElecGenerator2024Struct>(DEFINITIONS.TbmElecGenerator2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.TbmFuelSelection2024Read, "L:1:TBM_Fuel_Selection_Switch_Position", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmFuelSelection2024Struct>(DEFINITIONS.TbmFuelSelection2024Read);
                // The AP trim switch position is read as a double with unit Number.
                simconnect.AddToDataDefinition(DEFINITIONS.TbmApTrim2024Read, "L:1:TBM_AP_Trim_Switch_Position", "Number", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmApTrim2024Struct>(DEFINITIONS.TbmApTrim2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.TbmDeiceCycle1_2024Read, "L:1:TBM_Airframe_Deice_Cycle_1_Active", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmDeiceCycle1_2024Struct>(DEFINITIONS.TbmDeiceCycle1_2024Read);
                simconnect.AddToDataDefinition(DEFINITIONS.TbmDeiceCycle2_2024Read, "L:1:TBM_Airframe_Deice_Cycle_2_Active", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmDeiceCycle2_2024Struct>(DEFINITIONS.TbmDeiceCycle2_2024Read);
                // The inert separator switch position is read as a double with unit Bool,
                // alongside the ENG ANTI ICE read that the separator toggle event acts on.
                simconnect.AddToDataDefinition(DEFINITIONS.TbmInertSep2024Read, "L:1:TBM_Inert_Sep_Switch_Position", "Bool", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                simconnect.RegisterDataDefineStruct<TbmInertSep2024Struct>(DEFINITIONS.TbmInertSep2024Read);

                // Generic RPN client data
                simconnect.MapClientDataNameToID("SOLLAVO_LINK.GENERIC_RPN", CLIENT_DATA_ID.GenericRpnData);
                // The name mapped just above must match the client data area name used inside the
                // simulator exactly, or writes go to a different area. Offset 0 and size 1024
                // bytes make the whole area one block. GenericRpnStruct must therefore
                // marshal to exactly 1024 bytes, or the definition and the struct disagree.
                // Growing the buffer means changing this size and the struct together, and the
                // area behind the name must be at least this large for a write to succeed.
                simconnect.AddToClientDataDefinition(DEFINITIONS.GenericRpnClientDataDef, 0, 1024, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // Registration lets data for this client data definition marshal into
                // GenericRpnStruct, the same way as for the simulation object definitions above.
                simconnect.RegisterDataDefineStruct<GenericRpnStruct>(DEFINITIONS.GenericRpnClientDataDef);
            }
            catch (COMException)
            {
                // Every failed attempt leaves the box orange with "waiting". A COMException from
                // the constructor leaves the simconnect field as it was, because the assignment
                // never runs.
                simStatusTextBox.Text = "waiting";
                simStatusTextBox.ForeColor = System.Drawing.Color.Orange;
                // When _suppressRetryOnConnectFail is set, a failed attempt only shows "waiting"
                // and schedules nothing. Otherwise the retry flag is raised and the timer started,
                // so another attempt can follow once the simulator is up. This handler runs for a
                // COMException from any call in the try, not only from the constructor. A failure
                // partway through therefore skips every registration after the failing call.
                if (!_suppressRetryOnConnectFail) { simReconnectPending = true; simReconnectTimer.Start(); }
            }
        }

        /// <summary>
        /// Closes the link from this side. Dispose releases the native connection, so this window
        /// gets no further SimConnect messages from it.
        /// </summary>
        private void DisconnectFromSimConnect()
        {
            // Callers test simconnect against null to know whether a connection is up.
            if (simconnect == null) return;
            simconnect.Dispose();
            // Clearing the field after Dispose makes a second call return at the null test instead
            // of disposing twice. It also lets a later ConnectToSimConnect assign a fresh
            // connection.
            simconnect = null;
        }
    }
}
