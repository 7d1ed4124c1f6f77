using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        // G1000 bezel, autopilot and audio panel keys on mainSurface.
        private void BuildG1000Keys()
        {
            // Softkeys 1-12 in a row just below each screen hole, one per twelfth of its width.
            Action[] pfdSoftKeys =
            {
                PfdSoftKey1Button, PfdSoftKey2Button, PfdSoftKey3Button, PfdSoftKey4Button, PfdSoftKey5Button, PfdSoftKey6Button,
                PfdSoftKey7Button, PfdSoftKey8Button, PfdSoftKey9Button, PfdSoftKey10Button, PfdSoftKey11Button, PfdSoftKey12Button
            };
            Action[] mfdSoftKeys =
            {
                MfdSoftKey1Button, MfdSoftKey2Button, MfdSoftKey3Button, MfdSoftKey4Button, MfdSoftKey5Button, MfdSoftKey6Button,
                MfdSoftKey7Button, MfdSoftKey8Button, MfdSoftKey9Button, MfdSoftKey10Button, MfdSoftKey11Button, MfdSoftKey12Button
            };
            for (int i = 0; i < 12; i++)
            {
                int dx = (2 * i + 1) * 1323 / 24;
                mainSurface.Buttons.Add(new UiButton { Name = $"PFD_SK{i + 1}", BasePos = new Point(238 + dx, 1070), W = 90, H = 50, OnClick = pfdSoftKeys[i] });
                mainSurface.Buttons.Add(new UiButton { Name = $"MFD_SK{i + 1}", BasePos = new Point(2278 + dx, 1070), W = 90, H = 50, OnClick = mfdSoftKeys[i] });
            }

            // PFD keys on the bezel left of the PFD, MFD keys right of the MFD (below the control
            // panel buttons), two columns each.
            AddG1000KeyGrid(new Point(60, 620), new (string, Action)[]
            {
                ("PFD_NAV_SWAP", PerformNavSwitch), ("PFD_COM_SWAP", PfdComSwitchButton),
                ("PFD_DTO", PfdDirectToButton), ("PFD_MENU", PfdMenuButton),
                ("PFD_FPL", PfdFplButton), ("PFD_PROC", PfdProcButton),
                ("PFD_CLR", PfdClrButton), ("PFD_ENT", PfdEntButton)
            });
            AddG1000KeyGrid(new Point(3660, 620), new (string, Action)[]
            {
                ("MFD_COM_SWAP", MfdComSwitchButton), ("MFD_DTO", MfdDirectToButton),
                ("MFD_MENU", MfdMenuButton), ("MFD_FPL", MfdFplButton),
                ("MFD_PROC", MfdProcButton), ("MFD_CLR", MfdClrButton),
                ("MFD_ENT", MfdEntButton)
            });

            // Autopilot keys in the column between the screens, next to the MFD, below the
            // SFS-monitor warning and above the trial countdown.
            AddG1000KeyGrid(new Point(2040, 430), new (string, Action)[]
            {
                ("AP_AP", PerformApMaster), ("AP_FD", PerformApFd),
                ("AP_HDG", PerformApHdg), ("AP_ALT", PerformApAlt),
                ("AP_NAV", PerformApNav), ("AP_VNV", ApVnvButton),
                ("AP_APR", PerformApAppr), ("AP_BC", ApBcButton),
                ("AP_VS", PerformApVs), ("AP_NOSE_UP", ApUpButton),
                ("AP_FLC", PerformApFlc), ("AP_NOSE_DN", ApDnButton)
            });

            // Audio panel in the column next to the PFD. Each key but DISPLAY BACKUP has a
            // triangle of the same name just above it, clear of the key so calibration can pick
            // it. Its rows match the autopilot keys.
            var audioKeys = new (string Name, Action OnClick, Func<bool> IsActive)[]
            {
                ("AUD_COM1MIC", Com1MicButton, IsCom1Active), ("AUD_COM1", Com1Button, IsCom1Receiving),
                ("AUD_COM2MIC", Com2MicButton, IsCom2Active), ("AUD_COM2", Com2Button, IsCom2Receiving),
                ("AUD_SPKR", SpeakerButton, IsSpkrActive), ("AUD_MKR_MUTE", MarkerMuteButton, IsMkrMuted),
                ("AUD_NAV1", Nav1Button, IsNav1Active), ("AUD_DME", DmeButton, IsDmeActive),
                ("AUD_NAV2", Nav2Button, IsNav2Active), ("AUD_ADF", AdfButton, IsAdfMuted),
                ("AUD_DISP_BKUP", DisplayBackupButton, null)
            };
            AddG1000KeyGrid(new Point(1700, 430), Array.ConvertAll(audioKeys, k => (k.Name, k.OnClick)));
            foreach (var k in audioKeys)
            {
                if (k.IsActive == null) continue;
                UiButton key = mainSurface.Buttons.Find(b => b.Name == k.Name);
                audioTriangles.Add(new AudioTriangle { Name = k.Name, BasePos = new Point(key.BasePos.X, key.ClickRect.Top - 12), IsActive = k.IsActive });
            }
        }

        // Default-sized keys in two columns 120 apart, rows 110 apart, from the first key's centre.
        private void AddG1000KeyGrid(Point first, (string Name, Action OnClick)[] keys)
        {
            for (int i = 0; i < keys.Length; i++)
                mainSurface.Buttons.Add(new UiButton { Name = keys[i].Name, BasePos = new Point(first.X + (i % 2) * 120, first.Y + (i / 2) * 110), OnClick = keys[i].OnClick });
        }
    }
}
