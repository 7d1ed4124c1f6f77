using System.Linq;

namespace SimConnect3
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// HID reader for the knob unit; forwards button presses and encoder steps to the simulator.
        /// <para/>
        /// HID report layout:
        /// <list type="bullet">
        ///   <item>Byte 0 = Report ID</item>
        ///   <item>Byte 1 [8,2] b0=BTN8_1 (COM Push), b1=BTN8_2 (CRS Push), b2=BTN8_3 (Pan Push), b3=BTN8_4 (CRSR/MDF Push), b4=BTN8_5 (COM Switch), b7=BTN8_8 (CDI Push)</item>
        ///   <item>Byte 2 [8,2] b0=BTN8_9 (COM Inner+), b1=BTN8_10 (COM Inner-), b2=BTN8_11 (CRS Inner+), b3=BTN8_12 (CRS Inner-), b4=BTN8_13 (MFD Range+), b5=BTN8_14 (MFD Range-), b6=BTN8_15 (FMS MFD Inner+), b7=BTN8_16 (FMS MFD Inner-)</item>
        ///   <item>Byte 3 [8,3] b0=BTN8_17 (COM Outer+), b1=BTN8_18 (COM Outer-), b2=BTN8_19 (Baro+), b3=BTN8_20 (Baro-), b4=BTN8_21 (Pan Right), b5=BTN8_22 (Pan Left), b6=BTN8_23 (FMS MFD Outer+), b7=BTN8_24 (FMS MFD Outer-)</item>
        ///   <item>Byte 4 [8,3] b2=BTN8_27 (Baro STD), b3=BTN8_28 (Baro Set), b4=BTN8_29 (Pan Up), b5=BTN8_30 (Pan Down)</item>
        ///   <item>Byte 5 [8,3] b1=BTN8_34 (FMS PFD Inner+), b2=BTN8_35 (FMS PFD Inner-), b3=BTN8_36 (FMS PFD Outer+), b4=BTN8_37 (FMS PFD Outer-), b5=BTN8_38 (CRSR PFD Push)</item>
        /// </list>
        /// Every event is sent on the 0-to-1 edge only, in GROUP0.
        /// </summary>
        private void ReadHidButtons5()
        {
            const int VID = 5840;
            const int PID = 5091;
            while (!stopHidThread5)
            {
                try
                {
                    var device = HidSharp.DeviceList.Local
                        .GetHidDevices(VID, PID)
                        .FirstOrDefault();
                    if (device == null)
                    {
                        isType2GCConnected = false;
                        System.Threading.Thread.Sleep(500);
                        continue;
                    }
                    if (!device.TryOpen(out HidSharp.HidStream stream))
                    {
                        isType2GCConnected = false;
                        System.Threading.Thread.Sleep(500);
                        continue;
                    }
                    isType2GCConnected = true;
                    using (stream)
                    {
                        byte[] buf = new byte[device.GetMaxInputReportLength()];
                        while (!stopHidThread5)
                        {
                            try
                            {
                                int len = stream.Read(buf, 0, buf.Length);
                                if (len <= 0) break; // reconnect outer loop
                                if (len <= 1) continue;
                                // ── [8,2] Byte 1: GROUP0 PUSH masks ────────────────────
                                // b0=BTN8_1 b1=BTN8_2 b2=BTN8_3 b3=BTN8_4 b4=BTN8_5
                                // b7=BTN8_8 — 0-to-1 edge only.
                                {
                                    byte byte1 = buf[1];
                                    bool cur1 = (byte1 & 0x01) != 0;
                                    if (cur1 && !prevB1_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_PUSH,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB1_b = cur1;
                                    bool cur2 = (byte1 & 0x02) != 0;
                                    if (cur2 && !prevB2_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CRS_PUSH,   0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB2_b = cur2;
                                    bool cur3 = (byte1 & 0x04) != 0;
                                    if (cur3 && !prevB3_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PAN_PUSH,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB3_b = cur3;
                                    bool cur4 = (byte1 & 0x08) != 0;
                                    if (cur4 && !prevB4_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CRSR_MDF_PUSH,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB4_b = cur4;
                                    bool cur5 = (byte1 & 0x10) != 0;
                                    if (cur5 && !prevB5_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_SWITCH, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB5_b = cur5;
                                    bool cur8 = (byte1 & 0x80) != 0;
                                    if (cur8 && !prevB8_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CDI, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB8_b = cur8;
                                }
                                // ── [8,2] Byte 2: GROUP0 CW/CCW mask ───────────────────
                                // b0=BTN8_9  COM_INNER_INC
                                // b1=BTN8_10 COM_INNER_DEC
                                // b2=BTN8_11 CRS_INC
                                // b3=BTN8_12 CRS_DEC
                                // b4=BTN8_13 MFD_RANGE_INC
                                // b5=BTN8_14 MFD_RANGE_DEC
                                // b6=BTN8_15 FMS_MFD_INNER_INC
                                // b7=BTN8_16 FMS_MFD_INNER_DEC
                                if (len > 2)
                                {
                                    byte byte2 = buf[2];
                                    bool cur9  = (byte2 & 0x01) != 0;
                                    if (cur9 && !prevB9_b) { int multiplier = ComputeAccelMultiplier(ref _comInnerLastTick, ref _comInnerWindowStart, ref _comInnerAppliedInWindow); for (int i=0;i<multiplier;i++) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_INNER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); }   prevB9_b = cur9;
                                    bool cur10 = (byte2 & 0x02) != 0;
                                    if (cur10 && !prevB10_b) { int multiplier = ComputeAccelMultiplier(ref _comInnerLastTick, ref _comInnerWindowStart, ref _comInnerAppliedInWindow); for (int i=0;i<multiplier;i++) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_INNER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); } prevB10_b = cur10;
                                    bool cur11 = (byte2 & 0x04) != 0;
                                    if (cur11 && !prevB11_b) { int multiplier = ComputeAccelMultiplier(ref _crsLastTick, ref _crsWindowStart, ref _crsAppliedInWindow); for (int i=0;i<multiplier;i++) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CRS_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); }    prevB11_b = cur11;
                                    bool cur12 = (byte2 & 0x08) != 0;
                                    if (cur12 && !prevB12_b) { int multiplier = ComputeAccelMultiplier(ref _crsLastTick, ref _crsWindowStart, ref _crsAppliedInWindow); for (int i=0;i<multiplier;i++) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CRS_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY); } prevB12_b = cur12;
                                    bool cur13 = (byte2 & 0x10) != 0;
                                    if (cur13 && !prevB13_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_RANGE_INC, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB13_b = cur13;
                                    bool cur14 = (byte2 & 0x20) != 0;
                                    if (cur14 && !prevB14_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_RANGE_DEC, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB14_b = cur14;
                                    bool cur15 = (byte2 & 0x40) != 0;
                                    if (cur15 && !prevB15_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_MFD_INNER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB15_b = cur15;
                                    bool cur16 = (byte2 & 0x80) != 0;
                                    if (cur16 && !prevB16_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_MFD_INNER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB16_b = cur16;
                                }
                                // ── [8,3] Byte 3: GROUP0 CW/CCW mask ───────────────────
                                // b0=BTN8_17 COM_OUTER_INC
                                // b1=BTN8_18 COM_OUTER_DEC
                                // b2=BTN8_19 BARO_INC
                                // b3=BTN8_20 BARO_DEC
                                // b4=BTN8_21 MFD_PAN_RIGHT
                                // b5=BTN8_22 MFD_PAN_LEFT
                                // b6=BTN8_23 FMS_MFD_OUTER_INC
                                // b7=BTN8_24 FMS_MFD_OUTER_DEC
                                if (len > 3)
                                {
                                    byte byte3 = buf[3];
                                    bool cur17 = (byte3 & 0x01) != 0;
                                    if (cur17 && !prevB17_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_OUTER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB17_b = cur17;
                                    bool cur18 = (byte3 & 0x02) != 0;
                                    if (cur18 && !prevB18_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.COM_OUTER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB18_b = cur18;
                                    bool cur19 = (byte3 & 0x04) != 0;
                                    if (cur19 && !prevB19_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.BARO_INC,       1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB19_b = cur19;
                                    bool cur20 = (byte3 & 0x08) != 0;
                                    if (cur20 && !prevB20_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.BARO_DEC,       1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB20_b = cur20;
                                    bool cur21 = (byte3 & 0x10) != 0;
                                    if (cur21 && !prevB21_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_PAN_RIGHT,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB21_b = cur21;
                                    bool cur22 = (byte3 & 0x20) != 0;
                                    if (cur22 && !prevB22_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_PAN_LEFT,   0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB22_b = cur22;
                                    bool cur23 = (byte3 & 0x40) != 0;
                                    if (cur23 && !prevB23_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_MFD_OUTER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB23_b = cur23;
                                    bool cur24 = (byte3 & 0x80) != 0;
                                    if (cur24 && !prevB24_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_MFD_OUTER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB24_b = cur24;
                                }
                                // ── [8,3] Byte 4: GROUP0 BARO + PAN bits ─────────────────
                                // b2=BTN8_27 BARO_STD
                                // b3=BTN8_28 BARO_SET
                                // b4=BTN8_29 MFD_PAN_UP
                                // b5=BTN8_30 MFD_PAN_DOWN
                                if (len > 4)
                                {
                                    byte byte4 = buf[4];
                                    bool cur27 = (byte4 & 0x04) != 0;
                                    if (cur27 && !prevB27_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.BARO_STD,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB27_b = cur27;
                                    bool cur28 = (byte4 & 0x08) != 0;
                                    if (cur28 && !prevB28_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.BARO_SET,  0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB28_b = cur28;
                                    bool cur29 = (byte4 & 0x10) != 0;
                                    if (cur29 && !prevB29_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_PAN_UP, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB29_b = cur29;
                                    bool cur30 = (byte4 & 0x20) != 0;
                                    if (cur30 && !prevB30_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.MFD_PAN_DOWN, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB30_b = cur30;
                                }
                                // ── [8,3] Byte 5: GROUP0 FMS PFD + CRSR rings ────────────
                                // b1=BTN8_34 FMS_PFD_INNER_INC
                                // b2=BTN8_35 FMS_PFD_INNER_DEC
                                // b3=BTN8_36 FMS_PFD_OUTER_INC
                                // b4=BTN8_37 FMS_PFD_OUTER_DEC
                                // b5=BTN8_38 CRSR_PFD_PUSH
                                if (len > 5)
                                {
                                    byte byte5 = buf[5];
                                    bool cur34 = (byte5 & 0x02) != 0;
                                    if (cur34 && !prevB34_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_PFD_INNER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB34_b = cur34;
                                    bool cur35 = (byte5 & 0x04) != 0;
                                    if (cur35 && !prevB35_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_PFD_INNER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB35_b = cur35;
                                    bool cur36 = (byte5 & 0x08) != 0;
                                    if (cur36 && !prevB36_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_PFD_OUTER_INC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB36_b = cur36;
                                    bool cur37 = (byte5 & 0x10) != 0;
                                    if (cur37 && !prevB37_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FMS_PFD_OUTER_DEC, 1, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB37_b = cur37;
                                    bool cur38 = (byte5 & 0x20) != 0;
                                    if (cur38 && !prevB38_b) simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.CRSR_PFD_PUSH, 0, SIMCONNECT_GROUPS.GROUP0, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                    prevB38_b = cur38;
                                }
                            }
                            catch (System.IO.IOException)
                            {
                                break; // reconnect outer loop
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                    isType2GCConnected = false;
                    System.Threading.Thread.Sleep(100);
                }
                catch { isType2GCConnected = false; System.Threading.Thread.Sleep(500); }
            }
        }
        /// <summary>
        /// Clean up on close
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initialize the controls
        /// </summary>
        private void InitializeComponent()
        {
            simStatusTextBox = new System.Windows.Forms.TextBox();
            closeButton = new System.Windows.Forms.Button();
            pbMain = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)pbMain).BeginInit();
            SuspendLayout();
            // 
            // simStatusTextBox
            // 
            simStatusTextBox.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            simStatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            simStatusTextBox.Font = new System.Drawing.Font("Segoe UI Emoji", 17.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            simStatusTextBox.ForeColor = System.Drawing.Color.Cyan;
            simStatusTextBox.Location = new System.Drawing.Point(510, 260);
            simStatusTextBox.Multiline = true;
            simStatusTextBox.Name = "simStatusTextBox";
            simStatusTextBox.Size = new System.Drawing.Size(353, 55);
            simStatusTextBox.TabIndex = 34;
            simStatusTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // closeButton
            // 
            closeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            closeButton.BackColor = System.Drawing.Color.DarkRed;
            closeButton.FlatAppearance.BorderSize = 1;
            closeButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            closeButton.Font = new System.Drawing.Font("Segoe UI Emoji", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            closeButton.ForeColor = System.Drawing.Color.White;
            closeButton.Location = new System.Drawing.Point(3477, 1100);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(363, 63);
            closeButton.TabIndex = 0;
            closeButton.Text = "✕  EXIT pnanelAIR";
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += closeButton_Click;
            // 
            // pbMain
            // 
            pbMain.BackColor = System.Drawing.Color.Black;
            pbMain.Location = new System.Drawing.Point(0, 0);
            pbMain.Name = "pbMain";
            pbMain.Size = new System.Drawing.Size(3840, 2160);
            pbMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            pbMain.TabIndex = 38;
            pbMain.TabStop = false;
            // 
            // frmMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.Black;
            ClientSize = new System.Drawing.Size(3840, 2160);
            Controls.Add(pbMain);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            Name = "frmMain";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "SimConnect and C#";
            ((System.ComponentModel.ISupportInitialize)pbMain).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
