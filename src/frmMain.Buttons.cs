/*
 * Turns presses on a simulated cockpit panel into SimConnect client events. Each event goes to
 * object 0 in GROUP0 with the GROUPID_IS_PRIORITY flag. Most methods just forward one event. A few
 * read or keep form state: marker mute flips its own flag, COM1 and COM2 selection is skipped
 * while the matching transmit flag is set, and the avionics and display backup handlers pick ON or
 * OFF from the current flags. The avionics handlers also choose a path by aircraft and by
 * _isMsfs2024. Because every send goes through simconnect?., presses do nothing in the sim while
 * simconnect is null, but flag changes and pbMain repaints still happen.
 */
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3;

public partial class frmMain : Form
{
    #region Button Methods

    /// <summary>
    /// Simplest form of a handler: a fixed event with data 0 and no local state, so pressing it
    /// twice sends the same event twice.
    /// </summary>
    private void ApVnvButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_VNV, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void ApBcButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_BC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void ApUpButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void ApDnButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AP_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// The twelve PFD soft keys map one to one onto PFD_SK_1 to PFD_SK_12; renumbering the events
    /// would shift every key.
    /// </summary>
    private void PfdSoftKey1Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey2Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey3Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_3, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey4Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_4, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey5Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_5, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey6Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_6, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey7Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_7, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey8Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_8, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey9Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_9, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey10Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_10, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey11Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_11, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdSoftKey12Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_SK_12, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// Sends the same COM_SWITCH event as MfdComSwitchButton, so the PFD and MFD keys cannot be
    /// told apart in the sim.
    /// </summary>
    private void PfdComSwitchButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_SWITCH, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdDirectToButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_D_TO, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdFplButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_FPL, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdClrButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_CLR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdMenuButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_MENU, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdProcButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_PROC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void PfdEntButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PFD_ENT, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// The mic handlers send their event on every press, even while com1Tx or com2Tx is set.
    /// </summary>
    private void Com1MicButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_COM1_MIC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// Selecting COM1 audio is skipped while com1Tx is true, so a press then sends nothing. The
    /// flag is only read here.
    /// </summary>
    private void Com1Button()
    {
        if (!com1Tx)
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_COM1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void Com2MicButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_COM2_MIC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// Same as Com1Button but guarded by com2Tx.
    /// </summary>
    private void Com2Button()
    {
        if (!com2Tx)
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_COM2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void SpeakerButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_SPKR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// Keeps its own on or off state in mkrMutePressed rather than reading it back from the sim.
    /// The flag flips even when simconnect is null, so it can drift from the sim while
    /// disconnected.
    /// </summary>
    private void MarkerMuteButton()
    {
        if (!mkrMutePressed)
        {
            // ON carries data 1; the OFF event below carries 0.
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_ON, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            mkrMutePressed = true;
            return;
        }
        // Reached only when mkrMutePressed was already true, so presses alternate ON, OFF, ON.
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_MKR_MUTE_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        mkrMutePressed = false;
    }

    private void Nav1Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_NAV1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void DmeButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_DME, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void Nav2Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_NAV2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void AdfButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_ADF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void DisplayBackupButton()
    {
        // This method only reads displayBackupActive and never flips it, unlike the marker
        // mute. Repeated presses send the same event until that flag changes. ON carries data 1.
        if (!displayBackupActive)
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_ON, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            return;
        }
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AUDIO_DISPLAY_BKUP_OFF, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// The MFD keys mirror the PFD block, using the MFD_ event set.
    /// </summary>
    private void MfdSoftKey1Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey2Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_2, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey3Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_3, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey4Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_4, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey5Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_5, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey6Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_6, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey7Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_7, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey8Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_8, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey9Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_9, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey10Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_10, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey11Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_11, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdSoftKey12Button()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_SK_12, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdComSwitchButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_SWITCH, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdDirectToButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_D_TO, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdFplButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_FPL, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdClrButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_CLR, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdMenuButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_MENU, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdProcButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_PROC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    private void MfdEntButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_ENT, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }

    /// <summary>
    /// Sets the drawing direction and repaints before sending, so the lever shows movement at once.
    /// The direction is cleared about 150 ms later.
    /// </summary>
    private void FlapsUpButton()
    {
        // -1 means moving up, 1 means moving down and 0 means at rest; the repaint of pbMain reads
        // this value.
        flapsAnimDir = -1;
        pbMain.Invalidate();
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FLAPS_SWITCH_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        // The delay is not awaited, so the method returns right away and the form stays
        // responsive. The continuation may run off the UI thread.
        Task.Delay(150).ContinueWith(_ =>
        {
            // Invoke moves the reset onto the form's thread before pbMain is touched.
            Invoke(() =>
            {
                flapsAnimDir = 0;
                pbMain.Invalidate();
            });
        });
    }

    /// <summary>
    /// Does the same reset as the inline continuation in FlapsUpButton. Its signature fits a
    /// ContinueWith callback, and the task argument is ignored.
    /// </summary>
    private void ResetFlapsAfterUp(Task task)
    {
        Invoke(() =>
        {
            flapsAnimDir = 0;
            pbMain.Invalidate();
        });
    }

    /// <summary>
    /// Mirror of FlapsUpButton with direction 1 and FLAPS_SWITCH_DN.
    /// </summary>
    private void FlapsDownButton()
    {
        flapsAnimDir = 1;
        pbMain.Invalidate();
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FLAPS_SWITCH_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        Task.Delay(150).ContinueWith(_ =>
        {
            Invoke(() =>
            {
                flapsAnimDir = 0;
                pbMain.Invalidate();
            });
        });
    }

    /// <summary>
    /// Same body as ResetFlapsAfterUp; the ignored Task parameter only matches the ContinueWith
    /// callback shape.
    /// </summary>
    private void ResetFlapsAfterDown(Task task)
    {
        Invoke(() =>
        {
            flapsAnimDir = 0;
            pbMain.Invalidate();
        });
    }

    /// <summary>
    /// False for six aircraft checks (DA40, SR22, C408, C400, C172, Caravan) and true for any other
    /// aircraft. GearUpButton does not consult it.
    /// </summary>
    private bool IsGearUpAvailable()
    {
        return !IsDA40() && !IsCirrusSR22() && !IsC408() && !IsC400() && !IsC172() && !IsCaravan();
    }

    /// <summary>
    /// Sends LGEAR_UP and then repaints; no gear state is kept locally.
    /// </summary>
    private void GearUpButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.LGEAR_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        pbMain.Invalidate();
    }

    /// <summary>
    /// Same six exclusions as IsGearUpAvailable, so up and down are always offered together.
    /// </summary>
    private bool IsGearDownAvailable()
    {
        return !IsDA40() && !IsCirrusSR22() && !IsC408() && !IsC400() && !IsC172() && !IsCaravan();
    }

    private void GearDownButton()
    {
        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.LGEAR_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        pbMain.Invalidate();
    }

    /// <summary>
    /// Picks one of five paths. The first matching branch returns, so the order of the checks
    /// decides the result. In each branch, avionics1Off selects "turn on" when true.
    /// </summary>
    private void Avionics1Button()
    {
        SIMCONNECT_EVENTS eid;
        // This branch must come before the plain IsDA62 check, which would otherwise catch every
        // DA62. It sends a calculator string instead of a client event; with avionics1Off true it
        // sends "1 (>K:AVIONICS_MASTER_1_SET)", and with it false it sends "0 (…)".
        if (IsDA62() && !_isMsfs2024)
        {
            uint val = avionics1Off ? 1u : 0u;
            SendGenericRpn($"{val} (>K:AVIONICS_MASTER_1_SET)");
            pbMain.Invalidate();
            return;
        }

        // Reached only by a DA62 with _isMsfs2024 true. A toggle carries no state, so the result
        // depends on the sim's current switch position and avionics1Off is not read.
        if (IsDA62())
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SFS_DA62_AVIONICS_TOGGLE,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
            return;
        }

        // The SET event takes the target state as data: avionics1Off true gives 1 (on), and false
        // gives 0 (off).
        if (IsC172() && _isMsfs2024)
        {
            uint val = avionics1Off ? 1u : 0u;
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SFS_C172_AVIONICS1_SET,
                val,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
            return;
        }

        // Same SET pattern as the C172 branch, using the Caravan event.
        if (IsCaravan() && _isMsfs2024)
        {
            uint val = avionics1Off ? 1u : 0u;
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SFS_CARAVAN_AVIONICS1_SET,
                val,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
            return;
        }

        // Fallback for every other aircraft, and for C172 or Caravan when _isMsfs2024 is false.
        // The direction is carried by choosing the ON or OFF event, while the data stays 0.
        eid = avionics1Off
            ? SIMCONNECT_EVENTS.AVIONICS1_ON
            : SIMCONNECT_EVENTS.AVIONICS1_OFF;

        simconnect?.TransmitClientEvent(0,
            eid,
            0,
            SIMCONNECT_GROUPS.GROUP0,
            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        pbMain.Invalidate();
    }

    /// <summary>
    /// False for seven aircraft checks. Avionics2Button does not call it, so hiding the button is
    /// left to the caller.
    /// </summary>
    private bool IsAvionics2Available()
    {
        return !IsCirrusSR22() && !IsC408() && !IsDA62() && !IsDA40() && !IsC400() && !IsBaronG58() && !IsBonanzaG36();
    }

    /// <summary>
    /// Unlike Avionics1Button, the DA40 check here returns before anything is sent or repainted.
    /// </summary>
    private void Avionics2Button()
    {
        // Avionics 2 toggle.
        if (IsDA40() && !_isMsfs2024) return;

        // Same SET scheme as Avionics1Button: avionics2Off true sends 1, false sends 0.
        if (IsC172() && _isMsfs2024)
        {
            uint val = avionics2Off ? 1u : 0u;
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SFS_C172_AVIONICS2_SET,
                val,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
            return;
        }

        if (IsCaravan() && _isMsfs2024)
        {
            uint val = avionics2Off ? 1u : 0u;
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SFS_CARAVAN_AVIONICS2_SET,
                val,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            pbMain.Invalidate();
            return;
        }

        // Any aircraft not matched above, including a DA40 on MSFS 2024, falls through to the
        // plain ON/OFF pair picked by avionics2Off.
        SIMCONNECT_EVENTS eid = avionics2Off
            ? SIMCONNECT_EVENTS.AVIONICS2_ON
            : SIMCONNECT_EVENTS.AVIONICS2_OFF;

        simconnect?.TransmitClientEvent(0,
            eid,
            0,
            SIMCONNECT_GROUPS.GROUP0,
            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        pbMain.Invalidate();
    }

    /// <summary>
    /// False only for the Caravan. Alternator1Button does not check it.
    /// </summary>
    private bool IsAlternator1Available()
    {
        return !IsCaravan();
    }

    /// <summary>
    /// Sends a toggle with no state, so the result depends on the sim's current alternator
    /// position. It repaints afterwards so the panel picks up any change.
    /// </summary>
    private void Alternator1Button()
    {
        // Alternator 1 toggle.
        simconnect?.TransmitClientEvent(0,
            SIMCONNECT_EVENTS.TOGGLE_ALTERNATOR1,
            0,
            SIMCONNECT_GROUPS.GROUP0,
            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        pbMain.Invalidate();
    }
    #endregion
}
