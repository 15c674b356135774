/*
 * Event handlers that sync a form's per-channel controls with a digital I/O module that has PWM
 * outputs, through the protocol helper classes and the shared gIO handle. Read methods fill arrays
 * of eight controls from device replies, and write handlers send edits back, mostly reading the
 * result back afterwards. Most device-writing handlers set Var.waitFlag, go on only if
 * Var.waitReady() returns true, then clear the flag. The activated flag is cleared while code sets
 * checkboxes, so handlers that test it do not answer those changes with device writes. timer1_Tick
 * and the Closing handler run the same teardown once gIO.updateFinished is true.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class DioModuleForm : Form
    {
        /// <summary>
        /// Static, so the count is shared by every instance of this form; both the timer tick and
        /// the Closing handler add to it.
        /// </summary>
        static private int waitTicks = 0;
        /// <summary>
        /// Reads one status word from the device and shows each counter-enable bit on its channel
        /// checkbox, with CntEnBit keeping the bits for later use. ckSel holds eight boxes, so DICh
        /// must be at most 8. If the read fails, the boxes keep their old state.
        /// </summary>
        private void GetCntEnableStatus()
        {
            short Err = 0;
            uint channelStatus = 0;
            CheckBox[] ckSel = new CheckBox[] { ckCh0, ckCh1, ckCh2, ckCh3, ckCh4, ckCh5, ckCh6, ckCh7 };

            CmdDebug cmdDebug = new CmdDebug("GetDIEnable");
            Err = Protocol.GetChannelStatus(gIO, ref cmdDebug, ref channelStatus);
            if (Err == 0)
            {
                // The cast keeps only the low 16 bits of the status word before it is split into
                // DICh bits.
                Protocol.toBinary((ushort)channelStatus, DICh, CntEnBit);
                // Cleared so that handlers testing activated skip their device writes while these
                // boxes change from code.
                activated = false;
                for (int i = 0; i < DICh; i++)
                {
                    if (CntEnBit[i] == 1)
                        ckSel[i].Checked = true;
                    else
                        ckSel[i].Checked = false;
                }
                activated = true;
            }
        }
        /// <summary>
        /// One handler serves all counter-clear buttons. Each button's Tag holds its channel
        /// number, and short.Parse throws if the Tag is not numeric. The returned Err is not
        /// checked.
        /// </summary>
        private void ClearCnt(object sender, EventArgs e)
        {
            short Err = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short ch = short.Parse(((Button)sender).Tag.ToString());

                CmdDebug cmdDebug = new CmdDebug("ClearCnt");

                Err = CFProtocol.ClearCounter_CF(gIO, ref cmdDebug, ch);
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads PWM run flags and DI levels in one request and shows them as ON/OFF labels. It
        /// also refreshes pwmStartBit, which EnablePWM uses to build the full start mask. The loop
        /// always runs eight times, so PWMCh and DICh must each be at least 8.
        /// </summary>
        private void ReadPWM_DIStatus()
        {
            Label[] lbDI = new Label[8] { lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7 };
            Label[] lbPWM = new Label[8] { pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7 };
            CheckBox[] EnPWM = new CheckBox[8] { ckEnPWM0, ckEnPWM1, ckEnPWM2, ckEnPWM3, ckEnPWM4, ckEnPWM5, ckEnPWM6, ckEnPWM7 };
            uint pwmStart = 0;
            uint diSignal = 0;
            byte[] bStart = new byte[(int)PWMCh];
            byte[] bSignal = new byte[(int)DICh];

            short Err = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPWMDIOStatus");
            Err = DIOProtocol.GetPWMDIOStatus(gIO, ref cmdDebug, bStart, bSignal);
            if (Err == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (bStart[i] == 1)
                    {
                        // Keeps the local mask copy in line with the device. Without it, the next
                        // EnablePWM call could restart or stop other channels by mistake.
                        pwmStartBit[i] = 1;
                        lbPWM[i].Text = "ON";
                        lbPWM[i].BackColor = Color.Red;
                        // activated is cleared around the Checked change so EnablePWM ignores it
                        // rather than sending a start/stop command that only echoes the device
                        // state.
                        activated = false;
                        EnPWM[i].Checked = true;
                        activated = true;
                    }

                    else
                    {
                        pwmStartBit[i] = 0;
                        lbPWM[i].Text = "OFF";
                        lbPWM[i].BackColor = Color.Gray;
                        activated = false;
                        EnPWM[i].Checked = false;
                        activated = true;
                    }

                    if (bSignal[i] == 1)
                    {
                        lbDI[i].Text = "ON";
                        lbDI[i].BackColor = Color.Lime;
                    }
                    else
                    {
                        lbDI[i].Text = "OFF";
                        lbDI[i].BackColor = Color.Gray;
                    }
                }
            }
        }
        /// <summary>
        /// Writes all PWM settings for the channel in the clicked button's Tag, then reads them
        /// back. Frequency is sent first, and the other five settings go out only if that write
        /// returns 0. Their Err values are overwritten and never checked. Convert.ToUInt32 and
        /// Convert.ToInt32 throw on empty or non-numeric text. The exception leaves this method,
        /// but the finally block still clears Var.waitFlag.
        /// </summary>
        private void ConfigPWMSettings(object sender, EventArgs e)
        {
            TextBox[] txtHz = new TextBox[8] { txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7 };
            TextBox[] txtDuty = new TextBox[8] { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7 };
            ComboBox[] cboMode = new ComboBox[8] { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7 };
            TextBox[] txtCnt = new TextBox[8] { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7 };
            CheckBox[] ckSync = new CheckBox[8] { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7 };
            ComboBox[] cboTrigState = new ComboBox[8] { cboTrigState0, cboTrigState1, cboTrigState2, cboTrigState3, 
                cboTrigState4, cboTrigState5, cboTrigState6, cboTrigState7 };

            // Skipped during programmatic updates and before the form's first activation, when
            // activated is still false.
            if (activated)
            {
                Var.waitFlag = true;
                try
                {
                if (Var.waitReady())
                {
                    short ch = 0;
                    ch = short.Parse(((Button)sender).Tag.ToString());
                    short Err = 0;
                    CmdDebug cmdDebug = new CmdDebug("SetPWMFrequency_" + ch.ToString());
                    Err = DIOProtocol.SetPWMFrequency(gIO, ref cmdDebug, ch, Convert.ToUInt32(txtHz[ch].Text));

                    if (Err == 0)
                    {
                        cmdDebug = new CmdDebug("SetPWMDuty_" + ch.ToString());
                        Err = DIOProtocol.SetPWMDuty(gIO, ref cmdDebug, ch, Utility.Str2Float(txtDuty[ch].Text));

                        cmdDebug = new CmdDebug("SetPWMPulseCount_" + ch.ToString());
                        Err = DIOProtocol.SetPWMPulseCount(gIO, ref cmdDebug, ch, Convert.ToInt32(txtCnt[ch].Text));

                        cmdDebug = new CmdDebug("SetPWMContinueMode_" + ch.ToString());
                        // Sends the combo's SelectedIndex as the mode code, so the item order must
                        // match the device's codes. With no item selected, -1 would be sent.
                        Err = DIOProtocol.SetPWMContinueMode(gIO, ref cmdDebug, ch, (short)cboMode[ch].SelectedIndex);
                        short syncBit;
                        if (ckSync[ch].Checked)
                            syncBit = 1;
                        else
                            syncBit = 0;
                        cmdDebug = new CmdDebug("SetPWMSynChannel_" + ch.ToString());
                        // Sends only the sync on/off bit; the channel-number argument is always 0
                        // here.
                        Err = DIOProtocol.SetPWMSynChannel(gIO, ref cmdDebug, ch, syncBit, 0);

                        cmdDebug = new CmdDebug("SetPWMDITriggerConfig_" + ch.ToString());
                        Err = DIOProtocol.SetPWMDITriggerConfig(gIO, ref cmdDebug, ch, (short)cboTrigState[ch].SelectedIndex);
                        // The readback replaces the typed text with the device's values. For
                        // example, a duty the device rounds shows its rounded value.
                        GetPWMConfig(ch);
                    }
                }
                }
                finally
                {
                    Var.waitFlag = false;
                }
            }
        }
        /// <summary>
        /// Fills one channel's PWM controls from the device. The frequency read decides whether
        /// anything else is read. Later reads ignore Err, so a failed read shows the variable's
        /// initial value (0, or an unchecked box). If the device returns a mode or trigger value
        /// outside the combo's item range, the SelectedIndex assignment throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void GetPWMConfig(short chIndex)
        {
            TextBox[] txtHz = new TextBox[8] { txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7 };
            TextBox[] txtDuty = new TextBox[8] { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7 };
            ComboBox[] cboMode = new ComboBox[8] { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7 };
            TextBox[] txtCnt = new TextBox[8] { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7 };
            CheckBox[] ckSync = new CheckBox[8] { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7 };
            ComboBox[] cboTrigState = new ComboBox[8] { cboTrigState0, cboTrigState1, cboTrigState2, cboTrigState3, 
                cboTrigState4, cboTrigState5, cboTrigState6, cboTrigState7 };

            uint freq = 0;
            short Err = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPWMFrequency_" + chIndex.ToString());
            Err = DIOProtocol.GetPWMFrequency(gIO, ref cmdDebug, chIndex, ref freq);

            if (Err == 0)
            {
                txtHz[chIndex].Text = freq.ToString();

                float duty = 0.0f;
                cmdDebug = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
                Err = DIOProtocol.GetPWMDuty(gIO, ref cmdDebug, chIndex, ref duty);
                txtDuty[chIndex].Text = Utility.Float2Str(duty, 2, 1);

                int pwmCounter = 0;
                cmdDebug = new CmdDebug("GetPWMPulseCount_" + chIndex.ToString());
                Err = DIOProtocol.GetPWMPulseCount(gIO, ref cmdDebug, chIndex, ref pwmCounter);
                txtCnt[chIndex].Text = pwmCounter.ToString();

                short ContinueMode = 0;
                cmdDebug = new CmdDebug("GetPWMContinueMode_" + chIndex.ToString());
                Err = DIOProtocol.GetPWMContinueMode(gIO, ref cmdDebug, chIndex, ref ContinueMode);
                cboMode[chIndex].SelectedIndex = ContinueMode;
                short SyncBit = 0, ChNo = 0;
                cmdDebug = new CmdDebug("GetPWMSynChannel_" + chIndex.ToString());
                Err = DIOProtocol.GetPWMSynChannel(gIO, ref cmdDebug, chIndex, ref SyncBit, ref ChNo);
                if (SyncBit == 1)
                    ckSync[chIndex].Checked = true;
                else
                    ckSync[chIndex].Checked = false;

                short TriggerState = 0;
                cmdDebug = new CmdDebug("GetPWMDITriggerConfig_" + chIndex.ToString());
                Err = DIOProtocol.GetPWMDITriggerConfig(gIO, ref cmdDebug, chIndex, ref TriggerState);
                cboTrigState[chIndex].SelectedIndex = TriggerState;
            }
        }
        /// <summary>
        /// Sends 1 to start all PWM channels marked for synchronized start.
        /// </summary>
        private void btnStartSyncPWM_Click(object sender, EventArgs e)
        {
            short Err = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("Start_Synchorinzed_PWM");
                Err = DIOProtocol.SyncPWMStart(gIO, ref cmdDebug, 1);
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Sends 0 through the same call to stop synchronized PWM.
        /// </summary>
        private void btnStopSyncPWM_Click(object sender, EventArgs e)
        {
            short Err = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("Start_Synchorinzed_PWM");
                Err = DIOProtocol.SyncPWMStart(gIO, ref cmdDebug, 0);
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Asks the device to store its current PWM configuration; Err is not checked.
        /// </summary>
        private void btnSavePWM_Click(object sender, EventArgs e)
        {
            short Err = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("Save_PWM_Configurations");
                Err = DIOProtocol.SavePWMConfig(gIO, ref cmdDebug);
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Handles any of the eight enable checkboxes, whose Tag holds the channel number. It
        /// updates that channel's bit in pwmStartBit, then sends the whole eight-bit start mask, so
        /// channels not touched keep the state recorded in pwmStartBit.
        /// </summary>
        private void EnablePWM(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    short Err = 0;
                    CmdDebug cmdDebug;
                    short ch = short.Parse(((CheckBox)sender).Tag.ToString());
                    CheckBox ck = (CheckBox)sender;
                    if (ck.Checked)
                    {
                        pwmStartBit[ch] = 1;
                        cmdDebug = new CmdDebug("Start_PWM_" + ch.ToString());
                    }
                    else
                    {
                        pwmStartBit[ch] = 0;
                        cmdDebug = new CmdDebug("Stop_PWM_" + ch.ToString());
                    }
                    ushort PWMStart = 0;
                    // Bit i of the mask is channel i. For example, if channels 0 and 3 are on,
                    // this gives 1 + 8 = 9. Adding works like OR here because each shift sets a
                    // different bit, as long as the entries are 0 or 1.
                    for (int i = 0; i < 8; i++)
                    {
                        PWMStart += (ushort)(pwmStartBit[i] << i);
                    }
                    Err = DIOProtocol.SetPWMStart(gIO, ref cmdDebug, PWMStart);
                }
                // Cleared inside the activated branch, so the flag is not touched when the handler
                // is skipped.
                Var.waitFlag = false;
            }

        }
        /// <summary>
        /// Sends the combo index as the DI reverse flag, then calls GetDIReverse to refresh the
        /// display from the device.
        /// </summary>
        private void cboDIReverse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                short Err = 0;
                short DIReverse = 0;
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    DIReverse = (short)cboDIReverse.SelectedIndex;
                    CmdDebug cmdDebug = new CmdDebug("SetDIReverseFlag");
                    Err = DIOProtocol.SetDIReverseFlag(gIO, ref cmdDebug, DIReverse);
                    GetDIReverse();
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Applies the type code chosen in cboTypeCode, unless the module is remote, in which case
        /// only iniCtrl.ToRemote runs. If the update fails, the form closes. Errors such as no
        /// selection or a non-hex code are reported through EventCenter.Raise, and the flag is
        /// cleared on every path.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                byte oldCode;
                short Err;
                string sCode;
                try
                {
                    oldCode = 0;
                    Err = 0;

                    if (gIO.isRemote)
                        iniCtrl.ToRemote();
                    else
                    {
                        sCode = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                        // Reads the two characters at positions 1 and 2 of the item as hex; for
                        // example, "4A" gives 0x4A = 74.
                        oldCode = Convert.ToByte(sCode.Substring(1, 2), 16);
                        useChannelTypeCode[0] = oldCode;
                        Err = ioConfig.UpdateModuleConfig(ref gIO, oldCode);
                        if (Err != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            LoadConfig(gIO);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Stores io as the module and selects the combo item whose hex code matches gIO.TT. The
        /// loop does not stop at a match, so if codes repeat, the last match is selected. If
        /// nothing matches, the selection is left unchanged and a message box is shown.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            bool found = false;
            gIO = io;
            for (int i = 0; i < cboTypeCode.Items.Count; i++)
            {
                string typeCode = (string)cboTypeCode.Items[i];
                if (Convert.ToByte(typeCode.Substring(1, 2), 16) == gIO.TT)
                {
                    useChannelTypeCode[0] = (byte)gIO.TT;
                    cboTypeCode.SelectedIndex = i;
                    found = true;
                }
            }
            if (!found)
                MessageBox.Show(gIO.module.ID + "has not type " + (string.Format("{0:X2}h", gIO.TT)), "Error");
        }

        /// <summary>
        /// Clearing activated first stops handlers that run during closing from sending device
        /// commands.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            activated = false;
            this.Close();
        }

        /// <summary>
        /// Polls until the module's update loop reports it has finished, then stops it and runs
        /// teardown once. In debug mode it saves the Modbus pool when useProtocol is 1 or more,
        /// otherwise the DCON pool. It then removes the protocol-change handler and disables the
        /// timer, so later ticks cannot repeat the teardown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Removing through a new delegate works because delegates compare equal when their
                // target and method match.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the same teardown as timer1_Tick but does not cancel the close. It blocks the UI
        /// thread for 100 ms first. If gIO.updateFinished is still false, the form closes without
        /// teardown, and the timer is left enabled.
        /// </summary>
        private void frm88_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
        }
        /// <summary>
        /// Restores and focuses the window. gotFocus is set on the fifth call or later, after a
        /// mouse move (keyPressed), or after a tab change (Var.ui_activated). The tab-change flag
        /// is cleared so it counts only once.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();

            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }
        /// <summary>
        /// Only the first activation sets the flags, so switching between windows later does not
        /// re-enable anything.
        /// </summary>
        private void frm88_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                runFlag = true;
                activated = true;
            }
        }

        /// <summary>
        /// Lists each recorded command as four lines (name, command, reply, status), taken from the
        /// DCON or Modbus table depending on useProtocol.
        /// </summary>
        private void btnShowCmd_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
            if (gIO.useProtocol < 1)
            {
                List<DCONReg> dconTable = gIO.ShowDCONTable();
                if (dconTable.Count > 0)
                {
                    foreach (DCONReg item in dconTable)
                    {
                        lstEvent.Items.Add(item.cmdName);
                        lstEvent.Items.Add("cmd = " + item.cmd);
                        lstEvent.Items.Add("rec = " + item.rec);
                        lstEvent.Items.Add("err = " + item.recStatus);
                    }
                }
            }
            else
            {
                List<ModbusReg> modbusTable = gIO.ShowModbusTable();
                if (modbusTable.Count > 0)
                {
                    foreach (ModbusReg item in modbusTable)
                    {
                        lstEvent.Items.Add(item.cmdName);
                        lstEvent.Items.Add("cmd = " + item.cmd);
                        lstEvent.Items.Add("rec = " + item.rec);
                        lstEvent.Items.Add("err = " + item.recStatus);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the summary shown on the form.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            UpdateSummarize();
        }
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse move counts as user activity for UI_Activated.
        /// </summary>
        private void frm88_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// Tells UI_Activated that the user changed tabs, so gotFocus is set on its next call.
        /// </summary>
        private void tabPWM_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }
    }
}
