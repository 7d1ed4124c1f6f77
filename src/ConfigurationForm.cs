/*
 * Shows a fixed-size dark dialog that edits two shared settings: the SFS Monitor program path and
 * whether that program launches at startup. The constructor fills the text box and check box from
 * AppSettings.Instance once, when the window is built. Browse only rewrites the text box. Nothing
 * reaches the settings until Save copies both values back, persists them and closes the window, so
 * closing any other way leaves the settings unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SimConnect3
{
    /// <summary>
    /// Configuration screen: SFS Monitor path and auto-launch. Save writes AppSettings and
    /// closes the window.
    /// </summary>
    public class ConfigurationForm : Form
    {
        private readonly TextBox pathBox;
        private readonly CheckBox autoLaunchBox;

        public ConfigurationForm()
        {
            Text = "fenleFen App - Configuration";
            // Pixel layout, as in the program's other code-built windows.
            AutoScaleMode = AutoScaleMode.None;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 190);
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            Font = new Font("Segoe UI", 10);
            // Centred on the primary screen, like the program's other dialogs.
            StartPosition = FormStartPosition.Manual;
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            // This uses the outer Width and Height, which already follow the ClientSize set above,
            // so it must come after that line; for a 1920 by 1040 working area at 0,0 and a 536 by
            // 229 window, the location is (692, 405).
            Location = new Point(wa.X + (wa.Width - Width) / 2, wa.Y + (wa.Height - Height) / 2);

            Controls.Add(new Label { Text = "SFS Monitor program:", AutoSize = true, Location = new Point(20, 20) });

            pathBox = new TextBox
            {
                Text = AppSettings.Instance.SfsMonitorPath ?? "",
                Location = new Point(20, 48),
                Width = 370,
                BackColor = Color.FromArgb(60, 60, 60),
                ForeColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle
            };
            Controls.Add(pathBox);

            Button browseBtn = MakeButton("Browse…", Color.FromArgb(60, 60, 60));
            browseBtn.Location = new Point(400, 46);
            browseBtn.Click += BrowseBtn_Click;
            Controls.Add(browseBtn);

            autoLaunchBox = new CheckBox
            {
                Text = "Launch SFS Monitor automatically at startup",
                Checked = AppSettings.Instance.SfsMonitorAutoLaunch,
                AutoSize = true,
                Location = new Point(20, 90)
            };
            Controls.Add(autoLaunchBox);

            Button saveBtn = MakeButton("Save", Color.FromArgb(235, 91, 37));
            saveBtn.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            saveBtn.Location = new Point(400, 140);
            saveBtn.Click += SaveBtn_Click;
            Controls.Add(saveBtn);
            // Pressing Enter in the dialog clicks Save, so Enter also stores the settings and
            // closes the window.
            AcceptButton = saveBtn;
        }

        /// <summary>
        /// Gives Browse and Save the same look: flat, borderless, white text on the given colour;
        /// callers set the location and may override the font.
        /// </summary>
        private static Button MakeButton(string text, Color backColor)
        {
            Button b = new Button
            {
                Text = text,
                Size = new Size(100, 30),
                FlatStyle = FlatStyle.Flat,
                BackColor = backColor,
                ForeColor = Color.White
            };
            b.FlatAppearance.BorderSize = 0;
            return b;
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog
            {
                Title = "Select SFS Monitor",
                Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*"
            })
            {
                // GetDirectoryName throws on a path with invalid characters; the dialog then
                // opens in its default folder.
                try
                {
                    // A bare file name gives an empty directory, so the dialog keeps its default
                    // start folder.
                    string dir = Path.GetDirectoryName(pathBox.Text.Trim());
                    if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir)) dlg.InitialDirectory = dir;
                }
                catch { }
                // Cancel leaves the box as it was.
                if (dlg.ShowDialog(this) == DialogResult.OK) pathBox.Text = dlg.FileName;
            }
        }

        private void SaveBtn_Click(object sender, EventArgs e)
        {
            // An empty box stores an empty string, not null.
            AppSettings.Instance.SfsMonitorPath = pathBox.Text.Trim();
            AppSettings.Instance.SfsMonitorAutoLaunch = autoLaunchBox.Checked;
            // If Save throws, Close is never reached and the window stays open.
            AppSettings.Instance.Save();
            Close();
        }
    }
}
