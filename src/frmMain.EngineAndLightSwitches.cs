/*
 * Turns clicks on the engine, starter, fuel selector, fuel pump, de-ice, pitot heat, cowl flap and
 * exterior light switches into SimConnect client events or into RPN strings passed to
 * SendGenericRpn. Each handler picks its command from the aircraft type checks and from
 * _isMsfs2024, and it tests those branches in a fixed order, so one aircraft can match an earlier
 * branch before a later one. Handlers read cached switch fields such as fuelpump1Active,
 * ignition1Active and cowlFlapL, and some of them write local state and UTC "IgnoreFollowUntil"
 * deadlines that other parts of the form share. Delayed steps wait on a task and then use
 * BeginInvoke, so the SimConnect call and the field writes run on the form's thread. The many Is*,
 * Supports* and CanActivate* members only return booleans and change no state.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using HidSharp;

namespace SimConnect3
{
    // =========================
    // Main Form
    // =========================
    public partial class frmMain : Form
    {
        /// <summary>
        /// Waits 250 ms, then queues one right fuel valve off event on the form's thread. fuel2Pos
        /// and the 400 ms ignore deadline are set inside the same callback even when simconnect is
        /// null and no event goes out.
        /// </summary>
        private async Task DelayedSyncFuel2Cutoff()
        {
            // Give DA40 time to finish internal handling first
            await Task.Delay(250);

            BeginInvoke(new Action(() =>
            {
                // Non-zero / non-SET path, request valve off once after Fuel Sel 2 -> Off.
                simconnect?.TransmitClientEvent(
                    0,
                    SIMCONNECT_EVENTS.SFS_DA62_FUELVALVE_RIGHT_OFF,
                    0,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );

                fuel2Pos = 2;
                _fuelSel2IgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
            }));
        }

        /// <summary>
        /// True for six aircraft. These are the same six that SendSeSelectorCommand has branches
        /// for, so a visible selector always has a command to send.
        /// </summary>
        bool IsSeSelectorVisible()
        {
            return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408();
        }

        /// <summary>
        /// Moves the selector one step toward position 0. At 0 the click is dropped before any
        /// command or redraw, and with StepSeSelectorRight this keeps seSelectorPos within 0..2,
        /// the range SendSeSelectorCommand indexes with.
        /// </summary>
        void StepSeSelectorLeft()
        {
            if (seSelectorPos <= 0) return;
            seSelectorPos--;
            SendSeSelectorCommand(seSelectorPos);
            InvalidateRotarySwitch("SW_SE_SELECTOR", ref _lastSeSelectorInvalidate);
        }



          /// <summary>
          /// This lists the same aircraft as IsSeSelectorVisible; a change to one list has to be
          /// made in the other too.
          /// </summary>
          bool IsSeSelectorCoverVisible()
        {
            return IsDA40() || IsC400() || IsC172() || IsBonanzaG36() || IsCirrusSR22() || IsC408();
        }


        /// <summary>
        /// Moves the selector one step toward position 2. For example, from 1 it sends position 2,
        /// and a second click at 2 returns early without sending anything.
        /// </summary>
        void StepSeSelectorRight()
        {
            if (seSelectorPos >= 2) return;
            seSelectorPos++;
            SendSeSelectorCommand(seSelectorPos);
            InvalidateRotarySwitch("SW_SE_SELECTOR", ref _lastSeSelectorInvalidate);
        }

        /// <summary>
        /// Sends selector position 0..2 for the current type. The type checks run in the order of
        /// SeSelectorLabelText, so the command matches the label drawn for the position, and each
        /// command is the inverse of that type's read-back. The 400 ms hold keeps the read-backs
        /// from snapping the switch back before the simulator catches up.
        /// </summary>
        void SendSeSelectorCommand(int pos)
        {
            // Because this test comes first, a C172 takes the junction path only on MSFS 2024 and
            // otherwise falls to the legacy branch. For example, pos 2 produces "1 3
            // (>K:2:FUELSYSTEM_JUNCTION_SET)".
            if (IsC400() || (IsC172() && _isMsfs2024))
            {
                // Read back from FUELSYSTEM JUNCTION SETTING:1, where options 1, 2, 3 are positions 0, 1, 2
                SendGenericRpn($"1 {pos + 1} (>K:2:FUELSYSTEM_JUNCTION_SET)");
            }
            else if (IsC172() || IsBonanzaG36() || IsCirrusSR22() || (IsDA40() && !_isMsfs2024))
            {
                // Legacy selector: C172 LEFT/BOTH/RIGHT = 2, 1, 3; the others OFF/LEFT/RIGHT = 0, 2, 3
                uint[] seVals = IsC172() ? new uint[] { 2, 1, 3 } : new uint[] { 0, 2, 3 };
                // seVals is indexed directly by pos, so pos must be 0..2. For example, C172 pos 0
                // sends 2, and Bonanza pos 2 sends 3.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, seVals[pos], SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else if (IsDA40())
            {
                // MSFS 2024 DA40: one custom event per position OFF/NORMAL/EMERGENCY
                var evt = pos switch { 0 => SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_OFF, 1 => SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_NORMAL, _ => SIMCONNECT_EVENTS.SOLLAVO_DA40_FUELSEL_EMERGENCY };
                // The default arm catches 2 and any larger value, so every pos above 1 sends
                // EMERGENCY.
                simconnect?.TransmitClientEvent(0, evt, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            else if (IsC408())
            {
                // C408: the transfer pump pair, read back in UpdateC408SeSelectorFromPumpSwitches
                TransmitC408FuelTransfer(pos);
            }
            // The deadline is set on every call, including for a type with no matching branch or
            // when simconnect is null.
            _seSelectorIgnoreFollowUntil = DateTime.UtcNow.AddMilliseconds(400);
        }

        /// <summary>
        /// True for every aircraft except the Caravan, which uses the three-position starter
        /// handled by StepCaravanStarter1.
        /// </summary>
        bool StarterUsesNormalToggle()
        {
            return !IsCaravan();
        }

        /// <summary>
        /// DA62 gets a timed press: STARTER1_SET 1 now and STARTER1_SET 0 one second later. A click
        /// while starter1Active is true is ignored. Every other aircraft sends TOGGLE_STARTER1 now
        /// and the same toggle again after a second, so two toggles leave the starter as it was.
        /// </summary>
        void ActivateStarter1Button()
        {
            if (IsDA62())
            {
                if (starter1Active) return;

                simconnect?.TransmitClientEvent(
                    0, SIMCONNECT_EVENTS.STARTER1_SET, 1,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );

                // The delay runs on the thread pool, so the release must be marshalled back with
                // BeginInvoke before it touches simconnect.
                _ = Task.Run(async () =>
                {
                    await Task.Delay(1000);
                    BeginInvoke(new Action(() =>
                    {
                        simconnect?.TransmitClientEvent(
                            0, SIMCONNECT_EVENTS.STARTER1_SET, 0,
                            SIMCONNECT_GROUPS.GROUP0,
                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                        );
                    }));
                });
                return;
            }

            simconnect?.TransmitClientEvent(
                0, SIMCONNECT_EVENTS.TOGGLE_STARTER1, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            _ = ReleaseStarter1AfterClickAsync();
        }

        /// <summary>
        /// Sends the second TOGGLE_STARTER1 of the click pair. It does not read starter state
        /// first, so it reverses whatever the first toggle did.
        /// </summary>
        async Task ReleaseStarter1AfterClickAsync()
        {
            await Task.Delay(1000);
            BeginInvoke(new Action(() =>
            {
                simconnect?.TransmitClientEvent(
                    0, SIMCONNECT_EVENTS.TOGGLE_STARTER1, 0,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
            }));
        }

        bool IsCaravan3PosStarterUi()
        {
            return IsCaravan();
        }

        /// <summary>
        /// Steps the Caravan starter one position with -1. For any other aircraft it does nothing.
        /// </summary>
        void CaravanStarterLeft()
        {
            if (IsCaravan()) StepCaravanStarter1(-1);
        }

        /// <summary>
        /// Returns the same value as IsCaravan3PosStarterUi; both return true only for the Caravan.
        /// </summary>
        bool IsCaravanStarterRightEnabled()
        {
            return IsCaravan();
        }

        /// <summary>
        /// The counterpart of CaravanStarterLeft, stepping the Caravan starter with +1.
        /// </summary>
        void CaravanStarterRight()
        {
            if (IsCaravan()) StepCaravanStarter1(+1);
        }

        /// <summary>
        /// Dispatch order is DA62, DA40, C408, Caravan, then a cover fallback, and each matched
        /// branch returns. For DA62 the target is the opposite of the cached da62EngineMaster1On,
        /// so a master read as off sends ENGINE_MASTER_1_SET 1.
        /// </summary>
        void EngineMaster1Toggle()
        {
            if (IsDA62())
            {
                uint target = (uint)(!da62EngineMaster1On ? 1 : 0);

                simconnect?.TransmitClientEvent(
                    0,
                    SIMCONNECT_EVENTS.ENGINE_MASTER_1_SET,
                    target,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
                return;
            }

            if (IsDA40())
            {
                if (_isMsfs2024)
                {
                    // MSFS2024 DA40 (DA62-family): CIRCUIT_GENERAL vars are gone — use SimVars instead.
                    // ENGINE_Master_1_Cover open + Toggle = N position (starter hold)
                    // ENGINE_Master_1_Toggle (no cover) = BATT/M0 normal master on
                    SendGenericRpn("1 (>B:ENGINE_Master_1_Cover) (>B:ENGINE_Master_1_Toggle)");
                }
                else
                {
                    // MSFS 2020 DA40 uses the same set-the-opposite rule as the DA62, based on
                    // da40EngineMaster1On.
                    uint normalTarget = (uint)(!da40EngineMaster1On ? 1 : 0);
                    simconnect?.TransmitClientEvent(
                        0,
                        SIMCONNECT_EVENTS.ENGINE_MASTER_1_SET,
                        normalTarget,
                        SIMCONNECT_GROUPS.GROUP0,
                        SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                    );
                }
                return;
            }

            if (IsC408())
            {
                // C408 writes the opposite of ignition1Active into an L: variable instead of
                // sending a client event.
                uint target = (uint)(!ignition1Active ? 1 : 0);
                SendGenericRpn($"{target} (>L:XMLVAR_IGNITION_1_1)");
                return;
            }

            if (IsCaravan())
            {
                // Flips the local flag first, then derives the switch value from it. On gives 2.
                // Off gives 1 when the starter is at position 0 and 0 otherwise, so ignition off
                // with the starter at position 1 sends 0.
                _caravanIgnitionOn = !_caravanIgnitionOn;
                int ignVal = _caravanIgnitionOn ? 2 : (_caravanStarter1Pos == 0 ? 1 : 0);
                // DateTime.MaxValue means this ignore window never lapses by time. It ends only
                // when some other code writes a new value into the field.
                _caravanStarter1IgnoreFollowUntil = DateTime.MaxValue;
                SendGenericRpn($"{ignVal} (>K:TURBINE_IGNITION_SWITCH_SET1)");
                pbMain.Invalidate();
                return;
            }

            // Fallback: toggle cover logic
            simconnect?.TransmitClientEvent(
                0,
                ignition1Active ? SIMCONNECT_EVENTS.COVER_LEFT_ENGINE_IGNITION : SIMCONNECT_EVENTS.OPEN_LEFT_ENGINE_IGNITION,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }




        /// <summary>
        /// Same pattern as ActivateStarter1Button, using the STARTER2 events and the starter2Active
        /// guard.
        /// </summary>
        void ActivateStarter2Button()
        {
            if (IsDA62())
            {
                if (starter2Active) return;

                simconnect?.TransmitClientEvent(
                    0, SIMCONNECT_EVENTS.STARTER2_SET, 1,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );

                _ = Task.Run(async () =>
                {
                    await Task.Delay(1000);
                    BeginInvoke(new Action(() =>
                    {
                        simconnect?.TransmitClientEvent(
                            0, SIMCONNECT_EVENTS.STARTER2_SET, 0,
                            SIMCONNECT_GROUPS.GROUP0,
                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                        );
                    }));
                });
                return;
            }

            simconnect?.TransmitClientEvent(
                0, SIMCONNECT_EVENTS.TOGGLE_STARTER2, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
            _ = ReleaseStarter2AfterClickAsync();
        }





        /// <summary>
        /// Sends the second TOGGLE_STARTER2 one second after the click, undoing the first toggle
        /// without checking state.
        /// </summary>
        async Task ReleaseStarter2AfterClickAsync()
        {
            await Task.Delay(1000);
            BeginInvoke(new Action(() =>
            {
                simconnect?.TransmitClientEvent(
                    0, SIMCONNECT_EVENTS.TOGGLE_STARTER2, 0,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
            }));
        }






        /// <summary>
        /// Only DA62 and C408 have their own branches here. DA40, Caravan and all other types fall
        /// through to the right ignition cover/open events.
        /// </summary>
        void EngineMaster2Toggle()
        {
            if (IsDA62())
            {
                uint target = (uint)(!da62EngineMaster2On ? 1 : 0);

                simconnect?.TransmitClientEvent(
                    0,
                    SIMCONNECT_EVENTS.ENGINE_MASTER_2_SET,
                    target,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
                return;
            }

            if (IsC408())
            {
                uint target = (uint)(!ignition2Active ? 1 : 0);
                SendGenericRpn($"{target} (>L:XMLVAR_IGNITION_2_2)");
                return;
            }

            simconnect?.TransmitClientEvent(
                0,
                ignition2Active ? SIMCONNECT_EVENTS.COVER_RIGHT_ENGINE_IGNITION : SIMCONNECT_EVENTS.OPEN_RIGHT_ENGINE_IGNITION,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// False for the C408 and for the C172 on MSFS 2024, and true for every other combination.
        /// </summary>
        bool SupportsPanelLightSwitch()
        {
            return !(IsC408() || (IsC172() && _isMsfs2024));
        }

        void HandlePanelLightSwitchClick()
        {
            // The direction comes from panelLightActive. The RPN repeats the B: increment or
            // decrement 30 times in one string, for example "1 (>B:LIGHTING_PANEL_1_Inc) 1
            // (>B:LIGHTING_PANEL_1_Inc) ...", so a single click drives the rotation 30 steps.
            if (IsC172() && !_isMsfs2024)
            {
                // MSFS2020 C172: LIGHTING_PANEL_1_Dec/Inc are A-events; SimConnect_TransmitClientEvent
                // silently fails for them. Must use K:LIGHTING_PANEL_1_INC/DEC macros to move the
                // RotationSwitch rotation state (GAUGE102PART2 reads LIGHTING_PANEL_1 / 30).
                string incDec = panelLightActive ? "B:LIGHTING_PANEL_1_Dec" : "B:LIGHTING_PANEL_1_Inc";
                string rpn = string.Join(" ", Enumerable.Repeat($"1 (>{incDec})", 30));
                SendGenericRpn(rpn);
                pbMain.Invalidate(); // immediate visual response; GAUGE102PART2 takes over on next poll
            }
            else
            {
                // All other aircraft send one SWITCH_PANELLIGHT toggle and do not force a redraw.
                simconnect?.TransmitClientEvent(
                    0,
                    SIMCONNECT_EVENTS.SWITCH_PANELLIGHT,
                    0,
                    SIMCONNECT_GROUPS.GROUP0,
                    SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
            }
        }

        /// <summary>
        /// False for the DA62 on MSFS 2024, any DA40, any C172 and the Caravan on MSFS 2024. It is
        /// true otherwise.
        /// </summary>
        bool SupportsDeiceBackgroundSprite()
        {
            return !(IsDA62() && _isMsfs2024)
                && !IsDA40()
                && !IsC172()
                && !(IsCaravan() && _isMsfs2024);
        }



        void HandleDeiceSwitchClick()
        {
            // Cirrus SR22 and Caravan (MSFS2024).

            if (IsCirrusSR22() || (IsCaravan() && _isMsfs2024))
            {
                // Writing 0 when deiceActive is true is consistent with IsDeiceDrawnOn treating
                // deiceActive as the inverse of on.
                int newVal = deiceActive ? 0 : 1;
                // Cirrus SR22 on either simulator version and the MSFS 2024 Caravan share this L:
                // variable write.
                SendGenericRpn($"{newVal} (>L:XMLVAR_DEICE_MASTER)");
                pbMain.Invalidate(); // immediate visual response; Caravan.PNL syncs back on next poll
                return;
            }

            // The Bonanza branches send a toggle and force no redraw, unlike the L: variable
            // paths.
            if (IsBonanzaG36() && _isMsfs2024)
            {
                SendGenericRpn("1 (>B:DEICE_Propeller_1_Toggle)");
                return;
            }

            if (IsBonanzaG36() && !_isMsfs2024)
            {
                SendGenericRpn("1 (>K:ANTI_ICE_TOGGLE)");
                return;
            }

            if (IsCaravan() && !_isMsfs2024)
            {
                // When deiceActive is true, this writes 2; otherwise it writes 1. Path 2 sends
                // TOGGLE_STRUCTURAL_DEICE only if the A: switch reads on, so it ends off. Path 1
                // sends the toggle only if the switch reads off, so it ends on. Both paths then
                // write 0 to XMLVAR_IsDeiceAirFrame.
                int value = deiceActive ? 2 : 1;

                string rpn = value == 2
                    ? "2 (>L:DEICE_Airframe_1) (A:STRUCTURAL DEICE SWITCH, Bool) if{ (>K:TOGGLE_STRUCTURAL_DEICE) } 0 (>L:XMLVAR_IsDeiceAirFrame)"
                    : "1 (>L:DEICE_Airframe_1) (A:STRUCTURAL DEICE SWITCH, Bool) ! if{ (>K:TOGGLE_STRUCTURAL_DEICE) } 0 (>L:XMLVAR_IsDeiceAirFrame)";

                SendGenericRpn(rpn);
                pbMain.Invalidate();
                return;
            }

            // Any aircraft not matched above gets the generic SWITCH_DEICE event.
            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.SWITCH_DEICE,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// False for seven listed types. True for any other type, for example the Baron G58.
        /// </summary>
        bool SupportsPitotHeatSwitch()
        {
            return !IsDA62()
                && !IsDA40()
                && !IsCirrusSR22()
                && !IsC408()
                && !IsC400()
                && !IsC172()
                && !IsCaravan();
        }

        /// <summary>
        /// 16383 is the top of the value passed to COWL_FLAP_L_SET and 8191 is half of it. State 0
        /// sends 8191, and state 1 or 2 sends 16383.
        /// </summary>
        void CowlFlapLeftAutoClosedClick()
        {
            uint value = (uint)(cowlFlapL == 0 ? 8191 : 16383);

            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.COWL_FLAP_L_SET,
                value,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// Excludes the same seven types as SupportsPitotHeatSwitch.
        /// </summary>
        bool SupportsCowlFlapLeft()
        {
            return !IsDA62()
                && !IsDA40()
                && !IsCirrusSR22()
                && !IsC408()
                && !IsC400()
                && !IsC172()
                && !IsCaravan();
        }

        /// <summary>
        /// State 2 sends 8191, and any other state sends 0.
        /// </summary>
        void CowlFlapLeftOpenClosedClick()
        {
            uint value = (uint)(cowlFlapL == 2 ? 8191 : 0);

            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.COWL_FLAP_L_SET,
                value,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// Excludes the seven types plus the Bonanza G36, so a Bonanza gets left cowl flap controls
        /// but none on the right.
        /// </summary>
        bool SupportsCowlFlapRightUp()
        {
            return !IsDA62()
                && !IsDA40()
                && !IsCirrusSR22()
                && !IsC408()
                && !IsC400()
                && !IsC172()
                && !IsCaravan()
                && !IsBonanzaG36();
        }

        /// <summary>
        /// Mirrors the left handler on cowlFlapR. State 0 sends 8191, and any other state sends
        /// 16383.
        /// </summary>
        void CowlFlapRightAutoClosedClick()
        {
            uint value = (uint)(cowlFlapR == 0 ? 8191 : 16383);

            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.COWL_FLAP_R_SET,
                value,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// Returns the same set as SupportsCowlFlapRightUp.
        /// </summary>
        bool SupportsCowlFlapRightDown()
        {
            return !IsDA62()
                && !IsDA40()
                && !IsCirrusSR22()
                && !IsC408()
                && !IsC400()
                && !IsC172()
                && !IsCaravan()
                && !IsBonanzaG36();
        }

        /// <summary>
        /// State 2 sends 8191, and any other state sends 0.
        /// </summary>
        void CowlFlapRightOpenClosedClick()
        {
            uint value = (uint)(cowlFlapR == 2 ? 8191 : 0);

            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.COWL_FLAP_R_SET,
                value,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// Each light has a pair: Can* returns false while its cached flag is true, and Activate*
        /// sends the SWITCH toggle event without checking that flag.
        /// </summary>
        bool CanActivateBeacon() => !beaconActive;
        void ActivateBeaconButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_BEACON, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        bool CanActivateLand() => !landActive;
        void ActivateLandButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_LAND, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        bool CanActivateTaxi() => !taxiActive;
        void ActivateTaxiButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_TAXI, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        bool CanActivateNav() => !navActive;
        void ActivateNavButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_NAV, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        bool CanActivateStrobe() => !strobeActive;
        void ActivateStrobeButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_STROBE, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        bool CanActivateRecogn() => !recognActive;
        void ActivateRecognButton()
        {
            simconnect?.TransmitClientEvent(0,
                SIMCONNECT_EVENTS.SWITCH_RECOGN, 0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        /// <summary>
        /// Always false for the Caravan, and false while starter1Active is true.
        /// </summary>
        bool IsStarter1Enabled()
        {
            return !IsCaravan() && !starter1Active;
        }

        /// <summary>
        /// The Caravan starter at position 2 shows as up and position 1 as down. Position 0 shows
        /// neither, and every non-Caravan type gives false for both.
        /// </summary>
        bool IsStarter1UpActive()
        {
            return IsCaravan() && _caravanStarter1Pos == 2;
        }

        bool IsStarter1DownActive()
        {
            return IsCaravan() && _caravanStarter1Pos == 1;
        }

        /// <summary>
        /// Returns the negation of each type's cached flag, so DA62 with da62EngineMaster1On false
        /// returns true. Types not listed always return true.
        /// </summary>
        bool IsStarter1IgnitionOn()
        {
            if (IsDA62()) return !da62EngineMaster1On;
            if (IsDA40()) return !da40EngineMaster1On;
            if (IsC408()) return !ignition1Active;
            if (IsCaravan()) return !_caravanIgnitionOn;
            return true;
        }

        /// <summary>
        /// Unlike IsStarter1Enabled, this does not exclude the Caravan.
        /// </summary>
        bool IsStarter2Enabled()
        {
            return !starter2Active;
        }

        /// <summary>
        /// Read as DA62 ? !da62EngineMaster2On : (!IsC408() || !ignition2Active). Any type that is
        /// neither DA62 nor C408 returns true.
        /// </summary>
        bool IsStarter2IgnitionOn()
        {
            return IsDA62() ? !da62EngineMaster2On : !IsC408() || !ignition2Active;
        }

        /// <summary>
        /// IsDeiceDrawnOn and IsPitotHeatOn return the inverse of their flags. The cowl flap checks
        /// read states 1 and 2 of the same fields that the click handlers test for 0 and 2.
        /// </summary>
        bool IsPanelLightingOn() => panelLightActive;
        bool IsDeiceDrawnOn() => !deiceActive;
        bool IsCowlFlapAutoClosed() => cowlFlapL == 1;
        bool IsCowlFlapOpen() => cowlFlapL == 2;
        bool IsCowlFlapRightAutoClosed() => cowlFlapR == 1;
        bool IsCowlFlapRightOpen() => cowlFlapR == 2;
        bool IsPitotHeatOn() => !pitotheatActive;

        void HandlePitotHeatSwitchClick()
        {
            simconnect?.TransmitClientEvent(
                0,
                SIMCONNECT_EVENTS.SWITCH_PITOTHEAT,
                0,
                SIMCONNECT_GROUPS.GROUP0,
                SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

         /// <summary>
         /// With the 3-state UI, only state 2 counts as down. Otherwise down means fuelpump1Active
         /// is false.
         /// </summary>
         bool IsFuelPump1DownActive()
       {
   if (UsesPump1_3StateUi())
        return _fuelPump1State3 == 2;

    return !fuelpump1Active;
}

        /// <summary>
        /// The plain toggle and the 3-state buttons exclude each other through UsesPump1_3StateUi.
        /// </summary>
        bool IsFuelPump1ToggleEnabled()
        {
            return !UsesPump1_3StateUi();
        }

        void ActivateFuelPump1Button()
        {
       // 3-state aircraft change pump 1 only through FuelPump1UpClick and FuelPump1DownClick, so
       // this click does nothing for them.
       if (UsesPump1_3StateUi())
    {
        return;
    }

           if ((IsBonanzaG36() || IsBaronG58()) && !_isMsfs2024)
                {
                   // onOff is the opposite of fuelpump1Active, for example 1 when the pump reads
                   // off.
                   int onOff = fuelpump1Active ? 0 : 1;

        // Baron is a 2-state switch (OFF=0, ON=1) — use plain bool toggle.
        // G36/Bonanzas have a 3-state pump: action=1 goes to state 1 (ON_HIGH),
        // not toggle, so appending NORMAL re-cycles back to OFF immediately.
        string macro = IsBaronG58()
            ? $"{onOff} (>K:ELECT_FUEL_PUMP1_SET)"
            : $"{onOff} (>K:ELECT_FUEL_PUMP1_SET) {onOff} (>L:XMLVAR_FUEL_Pump1_High_ON)";

        SendGenericRpn(macro);
        return;
    }


            // On MSFS 2024 a running pump gets the TOGGLE event and a stopped pump gets SET, both
            // carrying v. The DA40 sends 3 and every other aircraft sends 1.
            if (_isMsfs2024)
            {
                // DA40: UP = 3 = ON_BOTH
                uint v = IsDA40() ? 3u : 1u; // DA40 = 3; all others = 1
                simconnect?.TransmitClientEvent(
                    0, fuelpump1Active ? SIMCONNECT_EVENTS.FUEL_PUMP1_TOGGLE : SIMCONNECT_EVENTS.FUEL_PUMP1_SET, v,
                    SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
                return;
            }
            // MSFS 2020 aircraft not handled above use the generic SWITCH_FUELPUMP1 toggle.
            simconnect?.TransmitClientEvent(
                0, SIMCONNECT_EVENTS.SWITCH_FUELPUMP1, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }
       
        /// <summary>
        /// Checks run in order. MSFS 2024 Baron reads its 3-state value. Caravan pump scheme and
        /// any Bonanza always show down. MSFS 2020 DA40 shows down when _da40FuelTransferOn is
        /// false. Everything else uses fuelpump2Active.
        /// </summary>
        bool IsFuelPump2DownActive()
        {
                  if (IsBaronG58() && _isMsfs2024)
       return _fuelPump2State3 == 2;

    if (UsesCaravanPumpScheme())
        return true;

  
                                if (IsBonanzaG36())
        return true;
 if (IsDA40() && !_isMsfs2024)
   return !_da40FuelTransferOn;
   
    return !fuelpump2Active;
        }

        /// <summary>
        /// False for exactly the cases where IsFuelPump2DownActive returns a 3-state value or a
        /// constant true.
        /// </summary>
        bool IsFuelPump2ToggleEnabled()
        {
            return !(IsBaronG58() && _isMsfs2024)
                && !UsesCaravanPumpScheme()
                && !IsBonanzaG36();
        }

        void ActivateFuelPump2Button()
        {
            // MSFS 2020 DA40 sends an RPN toggle of electrical circuit 7 instead of a pump event.
            if (IsDA40() && !_isMsfs2024)
            {
               SendGenericRpn("7 (>K:ELECTRICAL_CIRCUIT_TOGGLE)");
                return;
            }

            // MSFS 2024 Baron pump 2 changes only through the 3-state up and down handlers.
            if (IsBaronG58() && _isMsfs2024)
    {
        return;
    }
            if (IsBaronG58() && !_isMsfs2024)
            {
                // Plain toggle, same as Pump 1 — see ActivateFuelPump1Button.
                int onOff = fuelpump2Active ? 0 : 1;
                SendGenericRpn($"{onOff} (>K:ELECT_FUEL_PUMP2_SET)");
                return;
            }
            // Any remaining MSFS 2024 aircraft sends value 2 with the pump-1 TOGGLE or SET event,
            // chosen by fuelpump2Active.
            if (_isMsfs2024)
            {
                // DA40/C172/Cirrus/C400: UP = 2 = PUMP2
                // Pump 2 shares the pump-1 event pair here and is told apart only by the value 2.
                simconnect?.TransmitClientEvent(
                    0, fuelpump2Active ? SIMCONNECT_EVENTS.FUEL_PUMP1_TOGGLE : SIMCONNECT_EVENTS.FUEL_PUMP1_SET, 2,
                    SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                );
                return;
            }
            // The generic SWITCH_FUELPUMP2 toggle is the MSFS 2020 fallback.
            simconnect?.TransmitClientEvent(
                0, SIMCONNECT_EVENTS.SWITCH_FUELPUMP2, 0,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
            );
        }

        /// <summary>
        /// Neutral is state 1 of the 3-state switch.
        /// </summary>
        bool IsFuelPump1NeutralActive()
{
    return UsesPump1_3StateUi() && _fuelPump1State3 == 1;
}

/// <summary>
/// Checks the Baron on either simulator version, while the pump 2 3-state buttons are enabled only
/// on MSFS 2024.
/// </summary>
bool IsFuelPump2NeutralActive()
{
    return IsBaronG58() && _fuelPump2State3 == 1;
}

bool IsFuelPump1DownEnabled()
{
    return UsesPump1_3StateUi();
}

void FuelPump1DownClick()
{
    // Every aircraft that uses the pump 1 3-state UI steps through StepThreeStateFuelPump with pump
    // index 1, not only the Baron.
    if (UsesPump1_3StateUi())
        StepThreeStateFuelPump(1, -1);
}

bool IsFuelPump1UpEnabled()
{
    return UsesPump1_3StateUi();
}

void FuelPump1UpClick()
{
    if (UsesPump1_3StateUi())
        StepThreeStateFuelPump(1, +1);
}

/// <summary>
/// Pump 2 up and down are enabled only for the MSFS 2024 Baron, and the two click handlers repeat
/// that check.
/// </summary>
bool IsFuelPump2DownEnabled()
{
    return IsBaronG58() && _isMsfs2024;
}

void FuelPump2DownClick()
{
    if (IsBaronG58() && _isMsfs2024)
        StepThreeStateFuelPump(2, -1);
}

bool IsFuelPump2UpEnabled()
{
    return IsBaronG58() && _isMsfs2024;
}

void FuelPump2UpClick()
{
    if (IsBaronG58() && _isMsfs2024)
        StepThreeStateFuelPump(2, +1);
}

/// <summary>
/// Steps a 3-state pump switch one position. State 0 is up, 1 centre and 2 down, so a down click
/// (dir -1) moves toward 2. Clicks within 250 ms on the same pump are dropped, as in
/// StepCaravanStarter1. The state is kept only locally, so nothing changes without a connection.
/// </summary>
void StepThreeStateFuelPump(int pump, int dir)
{
    // Without a connection this returns before the click time is recorded.
    if (simconnect == null) return;
    var now = DateTime.UtcNow;
    if ((now - (pump == 1 ? _lastPump1ClickUtc : _lastPump2ClickUtc)).TotalMilliseconds < 250) return;
    // The click time is stored before the end-stop check, so a click that cannot move the switch
    // still starts a new 250 ms window.
    if (pump == 1) _lastPump1ClickUtc = now; else _lastPump2ClickUtc = now;
    int state = pump == 1 ? _fuelPump1State3 : _fuelPump2State3;
    // Subtracts dir and clamps to 0..2. For example, state 0 with dir -1 gives 1, and state 2 with
    // dir -1 gives 3, clamped back to 2. That equals the current state, so the method returns
    // without sending.
    int next = Math.Max(0, Math.Min(2, state - dir));
    if (next == state) return;

    if (!_isMsfs2024)
    {
        // MSFS 2020 reaches here only for the Caravan (ON/NORM/OFF) and the Cirrus (BOOST/OFF/PRIME).
        // ELECT_FUEL_PUMP1_SET: 0 = off, 1 = on, 2 = auto; both Cirrus end positions run the pump.
        int v = IsCirrusSR22() ? (next == 1 ? 0 : 1) : (next == 0 ? 1 : next == 1 ? 2 : 0);
        SendGenericRpn($"{v} (>K:ELECT_FUEL_PUMP1_SET)");
    }
    else
    {
        // MSFS 2024: one event per position in up/centre/down order. The Cirrus centre is OFF, so
        // its states shift by one: BOOST (up) = LOW, OFF, PRIME (down) = HIGH.
        var evts = IsCaravan() ? new[] { SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_ON, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_AUTO, SIMCONNECT_EVENTS.SOLLAVO_CARAVAN_FUELPUMP1_OFF }
                 : pump == 1 ? new[] { SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_HIGH, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_LOW, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP1_OFF }
                 : new[] { SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_HIGH, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_LOW, SIMCONNECT_EVENTS.SOLLAVO_FUELPUMP2_OFF };
        // For the Cirrus, (next + 1) % 3 maps state 0 to index 1 (LOW), 1 to 2 (OFF) and 2 to 0
        // (HIGH). Other aircraft index the array by next directly.
        simconnect.TransmitClientEvent(0, evts[IsCirrusSR22() ? (next + 1) % 3 : next], 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
    }
    // The local state changes only after the command has been sent, and a redraw is requested so
    // the switch moves at once.
    if (pump == 1) _fuelPump1State3 = next; else _fuelPump2State3 = next;
    pbMain.Invalidate();
}

/// <summary>
/// These visibility checks depend only on aircraft type, and some also on _isMsfs2024. They read no
/// switch state.
/// </summary>
bool IsDA40Master2CoverVisible()
{
    return IsDA40();
}

bool IsCaravanFuelBoostOnLabelVisible()
{
    return IsCaravan();
}

bool IsDA40Starter2CoverVisible()
{
    return IsDA40();
}

bool IsCaravanFuelBoostOffLabelVisible()
{
    return IsCaravan();
}

bool IsCaravanPump2Cover1Visible()
{
    return IsCaravan();
}

bool IsCaravanPump2Cover2Visible()
{
    return IsCaravan();
}

        bool IsCaravanAltGen2LabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanAltGen1ResetLabelVisible()
        {
            return IsCaravan();
        }

        bool IsDA62Master2LabelVisible()
        {
            return IsDA62();
        }

        bool IsDA62Master2CoverVisible()
        {
            return IsDA62();
        }

        bool IsMaster1LabelVisible()
        {
            return IsDA62() || IsDA40();
        }

        bool IsMaster1CoverVisible()
        {
            return IsDA62() || IsDA40();
        }

        bool IsDA62TitleVisible()
        {
            return IsDA62();
        }

        bool IsDA40FuelTransferLabelVisible()
        {
            return IsDA40();
        }

        bool IsCaravanAltGen1OnLabelVisible()
        {
            return IsCaravan();
        }

        /// <summary>
        /// These are the same four types that have their own branches in EngineMaster1Toggle before
        /// the cover fallback.
        /// </summary>
        bool HasCustomIgnition1Ui()
        {
            return IsDA62() || IsDA40() || IsC408() || IsCaravan();
        }

        bool IsDA40EssBusLabelVisible()
        {
            return IsDA40();
        }

        bool IsDA40TitleVisible()
        {
            return IsDA40();
        }

        bool IsCirrusC400C172OrBonanzaUi()
        {
            return IsCirrusSR22() || IsC400() || IsC172() || IsBonanzaG36();
        }

        bool IsCaravanAltGen1TripLabelVisible()
        {
            return IsCaravan();
        }

        /// <summary>
        /// Same as IsCirrusC400C172OrBonanzaUi, with the Baron G58 added.
        /// </summary>
        bool IsCirrusC400C172BaronOrBonanzaUi()
        {
            return IsCirrusSR22() || IsC400() || IsC172() || IsBaronG58() || IsBonanzaG36();
        }

        bool IsC172AltGen2CoverVisible()
        {
            return IsC172();
        }

        bool IsCirrusPumpBoostLabelVisible()
        {
            return IsCirrusSR22();
        }

        bool IsCirrusPumpOffLabelVisible()
        {
            return IsCirrusSR22();
        }

        bool IsCirrusPumpPrimeLabelVisible()
        {
            return IsCirrusSR22();
        }

        bool IsCaravanFuelBoostLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanTitleVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanFuelBoostNormLabelVisible()
        {
            return IsCaravan();
        }

        bool IsBonanzaCaravanCirrusC400OrC172Ui()
        {
            return IsBonanzaG36() || IsCaravan() || IsCirrusSR22() || IsC400() || IsC172();
        }

        /// <summary>
        /// The Bonanza HI/LO/OFF labels appear only on MSFS 2024.
        /// </summary>
        bool IsBonanzaPumpHiLabelVisible()
        {
            return IsBonanzaG36() && _isMsfs2024;
        }

        bool IsBonanzaPumpLoLabelVisible()
        {
            return IsBonanzaG36() && _isMsfs2024;
        }

        bool IsBonanzaPumpOffLabelVisible()
        {
            return IsBonanzaG36() && _isMsfs2024;
        }

        /// <summary>
        /// The Baron pump labels share the MSFS 2024 Baron condition used by the pump 2 3-state
        /// buttons.
        /// </summary>
        bool IsBaronPump1HiLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsBaronPump1LoLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsBaronPump1OffLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsBaronPump2HiLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsBaronPump2LoLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsBaronPump2OffLabelVisible()
        {
            return IsBaronG58() && _isMsfs2024;
        }

        bool IsCaravanStarterStartLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanStarterOffLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanStarterMotorLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanIgnitionOnLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanIgnitionNormLabelVisible()
        {
            return IsCaravan();
        }

        bool IsCaravanFuelTankLabelVisible()
        {
            return IsCaravan();
        }

        /// <summary>
        /// True only for the Caravan, like the other Caravan label and cover checks.
        /// </summary>
        bool IsCaravanIgnition2CoverVisible()
        {
            return IsCaravan();
        }
    }
}
