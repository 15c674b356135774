/*
 * Configures and watches the PWM channels of an I/O board from a Windows Forms page. Each handler
 * reads per-channel text boxes and check boxes, writes period, duty, pulse count and sync options
 * through DIOProtocol, then calls GetPWMConfig to show what the board reports back. Writes are
 * bracketed by Var.waitFlag and Var.waitReady, and the activated flag is cleared while code sets
 * control values itself so that handlers guarded by it do nothing. RunMonitor makes one timed
 * polling pass over output states and remaining pulse counts. The Load handler lays out the form,
 * reads every setting from the board, then runs one monitor pass.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using PWM.DIOCmd;
using System.Reflection;

namespace LANNOTRA
{
	public partial class PwmControlForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Button handler for one channel, chosen by the button's Tag, which must parse to a short
        /// from 0 to 31 because it indexes 32-element control arrays; Tag "3" uses txtPeriod3,
        /// txtDuty3, txtCnt3, ckSync3 and stopSyn3. The period is written first, and only a zero
        /// status lets the duty, pulse count, sync writes and readback run.
        /// </summary>
        private void ConfigPWMSettings(object sender, System.EventArgs e)
        {
            // Each array lists its controls in channel order, so element n must belong to channel
            // n.
            TextBox[] txtPER = { txtPeriod0, txtPeriod1, txtPeriod2, txtPeriod3, txtPeriod4, txtPeriod5, txtPeriod6, txtPeriod7, txtPeriod8, txtPeriod9, txtPeriod10, txtPeriod11,txtPeriod12,txtPeriod13,txtPeriod14,txtPeriod15,txtPeriod16,txtPeriod17,txtPeriod18,txtPeriod19,txtPeriod20,txtPeriod21,txtPeriod22,txtPeriod23,txtPeriod24,txtPeriod25,txtPeriod26,txtPeriod27,txtPeriod28,txtPeriod29,txtPeriod30,txtPeriod31 };
            TextBox[] txtDRT = { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7, txtDuty8, txtDuty9, txtDuty10, txtDuty11, txtDuty12, txtDuty13, txtDuty14, txtDuty15, txtDuty16, txtDuty17, txtDuty18, txtDuty19, txtDuty20, txtDuty21, txtDuty22, txtDuty23, txtDuty24, txtDuty25, txtDuty26, txtDuty27, txtDuty28, txtDuty29, txtDuty30, txtDuty31 };
            TextBox[] txtCOUNT = { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7, txtCnt8, txtCnt9, txtCnt10, txtCnt11, txtCnt12, txtCnt13, txtCnt14, txtCnt15, txtCnt16, txtCnt17, txtCnt18, txtCnt19, txtCnt20, txtCnt21, txtCnt22, txtCnt23, txtCnt24, txtCnt25, txtCnt26, txtCnt27, txtCnt28, txtCnt29, txtCnt30, txtCnt31 };
            CheckBox[] syn = { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7, ckSync8, ckSync9, ckSync10, ckSync11, ckSync12, ckSync13, ckSync14, ckSync15, ckSync16, ckSync17, ckSync18, ckSync19, ckSync20, ckSync21, ckSync22, ckSync23, ckSync24, ckSync25, ckSync26, ckSync27, ckSync28, ckSync29, ckSync30, ckSync31 };
            CheckBox[] stopsyn = { stopSyn0, stopSyn1, stopSyn2, stopSyn3, stopSyn4, stopSyn5, stopSyn6, stopSyn7, stopSyn8, stopSyn9, stopSyn10, stopSyn11, stopSyn12, stopSyn13, stopSyn14, stopSyn15, stopSyn16, stopSyn17, stopSyn18, stopSyn19, stopSyn20, stopSyn21, stopSyn22, stopSyn23, stopSyn24, stopSyn25, stopSyn26, stopSyn27, stopSyn28, stopSyn29, stopSyn30, stopSyn31 };

            // activated is false while code fills controls, so changes made during loading or
            // readback do not write back to the board.
            if (activated == false) return;

            // Proceeds only if Var.waitReady returns true after the flag is raised; the flag is
            // lowered on the early return here and in the finally block on every later exit.
            Var.waitFlag = true;
            if (Var.waitReady() == false) { Var.waitFlag = false; return; } // wait for a dio monitor instruction 

            try
            {
            short pwmCh = 0;
            // A Tag that does not parse throws here; the finally block still lowers Var.waitFlag.
            pwmCh = Int16.Parse((((Button)sender).Tag).ToString());

            short iStatus = 0;
            CmdDebug dbg;
            dbg = new CmdDebug("SetPWMPeriod_" + pwmCh.ToString());
            // Convert.ToSingle parses with the current culture and throws on empty or non-numeric
            // text, which skips the remaining writes.
            iStatus = DIOProtocol.SetPWMPeriod(Board, ref dbg, pwmCh, Convert.ToSingle(txtPER[pwmCh].Text));
            if (iStatus == 0)
            {
                dbg = new CmdDebug("SetPWMDuty_" + pwmCh.ToString());
                iStatus = DIOProtocol.SetPWMDuty(Board, ref dbg, pwmCh, Utility.Str2Float(txtDRT[pwmCh].Text));

                dbg = new CmdDebug("SetPWMPulseCount_" + pwmCh.ToString());
                // A count of 0 is shown as "Continuous" by GetPWMConfig, any other value as "Burst
                // Mode".
                iStatus = DIOProtocol.SetPWMPulseCount(Board, ref dbg, pwmCh, Convert.ToInt32(txtCOUNT[pwmCh].Text));

                Int16 bSynEn = 0;
                // A checked box sends 1, an unchecked box 0, for both the sync enable and the
                // stop-sync option.
                if (syn[pwmCh].Checked == true) bSynEn = 1; else bSynEn = 0;
                Int16 iStop = 0;
                if (stopsyn[pwmCh].Checked == true) iStop = 1; else iStop = 0;
                dbg = new CmdDebug("SetPWMSynChannel_" + pwmCh.ToString());
                iStatus = DIOProtocol.SetPWMSynChannel(Board, ref dbg, pwmCh, bSynEn, iStop);

                //@ GetPWMConfig
                GetPWMConfig(pwmCh);
            }
            }
            finally
            {
            Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Copies channel 0's period, duty, pulse count and sync boxes to every channel from 0 to
        /// PWMCh-1, channel 0 included, and reads each back so its own boxes show the board's
        /// values. A channel whose period write fails is skipped and the loop continues with the
        /// next one.
        /// </summary>
        private void btnAsCh0_Click(object sender, System.EventArgs e)
        {
            if (activated == false) return;

            Var.waitFlag = true;
            if (Var.waitReady() == false) { Var.waitFlag = false; return; } // wait for a dio monitor instruction 

            short pwmCh = 0;

            try
            {
            for (pwmCh = 0; pwmCh < PWMCh; pwmCh++)
            {
                short iStatus = 0;
                CmdDebug dbg;
                dbg = new CmdDebug("SetPWMPeriod_" + pwmCh.ToString());
                iStatus = DIOProtocol.SetPWMPeriod(Board, ref dbg, pwmCh, Convert.ToSingle(txtPeriod0.Text));
                if (iStatus == 0)
                {
                    dbg = new CmdDebug("SetPWMDuty_" + pwmCh.ToString());
                    iStatus = DIOProtocol.SetPWMDuty(Board, ref dbg, pwmCh, Utility.Str2Float(txtDuty0.Text));

                    dbg = new CmdDebug("SetPWMPulseCount_" + pwmCh.ToString());
                    iStatus = DIOProtocol.SetPWMPulseCount(Board, ref dbg, pwmCh, Convert.ToInt32(txtCnt0.Text));

                    Int16 bSynEn = 0;
                    if (ckSync0.Checked == true) bSynEn = 1; else bSynEn = 0;
                    Int16 iStop = 0;
                    if (stopSyn0.Checked == true) iStop = 1; else iStop = 0;
                    dbg = new CmdDebug("SetPWMSynChannel_" + pwmCh.ToString());
                    iStatus = DIOProtocol.SetPWMSynChannel(Board, ref dbg, pwmCh, bSynEn, iStop);

                    //@ GetPWMConfig
                    GetPWMConfig(pwmCh);
                }
            }
            }
            finally
            {
            Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Splits the selected index into two bits: bit 0 goes to the first reverse flag and bit 1
        /// to the second, so index 2 sends 0 and 1 and index 3 sends 1 and 1. GetInverseOption
        /// joins them back the same way to refresh the selection.
        /// </summary>
        private void cboPWMLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (activated == false) return;

            Var.waitFlag = true;
            if (Var.waitReady() == false) { Var.waitFlag = false; return; } // wait for a dio monitor instruction 

            CmdDebug cs_dbg = new CmdDebug("Set_PWM_Output_Level_Inverse");
            byte brev1 = 0;
            byte brev2 = 0;
            int rev = cboPWMLevel.SelectedIndex;
            brev1 = (byte)(rev & 0x01);
            brev2 = (byte)((rev >> 1) & 0x01);
            short iStatus = DIOProtocol.SetPWMReverseOption(Board, ref cs_dbg, brev1, brev2);
            if (iStatus == 0)
            {
                GetInverseOption();
            }

            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads both reverse flags and selects OutReverse * 2 + IOReverse, so 1 and 0 select index
        /// 2.
        /// </summary>
        private void GetInverseOption()
        {
            // Cleared so that setting SelectedIndex below does not make the change handler write
            // to the board again; it is set to true on exit whatever its earlier value was.
            activated = false;
            CmdDebug cs_dbg = new CmdDebug("Get_PWM_Output_Level_Inverse");
            byte pbPWMxIOReverse = 0;
            byte pbPWMxOutReverse = 0;
            short iStatus = DIOProtocol.GetPWMReverseOption(Board, ref cs_dbg, ref pbPWMxIOReverse, ref pbPWMxOutReverse);
            if (iStatus == 0)
            {
                cboPWMLevel.SelectedIndex = (pbPWMxOutReverse * 2 + pbPWMxIOReverse);
            }
            activated = true;
        }

        /// <summary>
        /// Reads one channel's period, duty, pulse count and sync options from the board into that
        /// channel's controls. When the period read fails nothing is changed; the later reads are
        /// not gated on their own status.
        /// </summary>
        private void GetPWMConfig(short chIndex)
        {
            TextBox[] txtPER = { txtPeriod0, txtPeriod1, txtPeriod2, txtPeriod3, txtPeriod4, txtPeriod5, txtPeriod6, txtPeriod7, txtPeriod8, txtPeriod9, txtPeriod10, txtPeriod11, txtPeriod12, txtPeriod13, txtPeriod14, txtPeriod15, txtPeriod16, txtPeriod17, txtPeriod18, txtPeriod19, txtPeriod20, txtPeriod21, txtPeriod22, txtPeriod23, txtPeriod24, txtPeriod25, txtPeriod26, txtPeriod27, txtPeriod28, txtPeriod29, txtPeriod30, txtPeriod31 };
            TextBox[] txtDRT = { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7, txtDuty8, txtDuty9, txtDuty10, txtDuty11, txtDuty12, txtDuty13, txtDuty14, txtDuty15, txtDuty16, txtDuty17, txtDuty18, txtDuty19, txtDuty20, txtDuty21, txtDuty22, txtDuty23, txtDuty24, txtDuty25, txtDuty26, txtDuty27, txtDuty28, txtDuty29, txtDuty30, txtDuty31 };
            Label[] lbPulseMode = { lbPulseMode0, lbPulseMode1, lbPulseMode2, lbPulseMode3, lbPulseMode4, lbPulseMode5, lbPulseMode6, lbPulseMode7, lbPulseMode8, lbPulseMode9, lbPulseMode10, lbPulseMode11, lbPulseMode12, lbPulseMode13, lbPulseMode14, lbPulseMode15, lbPulseMode16, lbPulseMode17, lbPulseMode18, lbPulseMode19, lbPulseMode20, lbPulseMode21, lbPulseMode22, lbPulseMode23, lbPulseMode24, lbPulseMode25, lbPulseMode26, lbPulseMode27, lbPulseMode28, lbPulseMode29, lbPulseMode30, lbPulseMode31 };
            TextBox[] txtCOUNT = { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7, txtCnt8, txtCnt9, txtCnt10, txtCnt11, txtCnt12, txtCnt13, txtCnt14, txtCnt15, txtCnt16, txtCnt17, txtCnt18, txtCnt19, txtCnt20, txtCnt21, txtCnt22, txtCnt23, txtCnt24, txtCnt25, txtCnt26, txtCnt27, txtCnt28, txtCnt29, txtCnt30, txtCnt31 };
            CheckBox[] syn = { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7, ckSync8, ckSync9, ckSync10, ckSync11, ckSync12, ckSync13, ckSync14, ckSync15, ckSync16, ckSync17, ckSync18, ckSync19, ckSync20, ckSync21, ckSync22, ckSync23, ckSync24, ckSync25, ckSync26, ckSync27, ckSync28, ckSync29, ckSync30, ckSync31 };
            CheckBox[] stopsyn = { stopSyn0, stopSyn1, stopSyn2, stopSyn3, stopSyn4, stopSyn5, stopSyn6, stopSyn7, stopSyn8, stopSyn9, stopSyn10, stopSyn11, stopSyn12, stopSyn13, stopSyn14, stopSyn15, stopSyn16, stopSyn17, stopSyn18, stopSyn19, stopSyn20, stopSyn21, stopSyn22, stopSyn23, stopSyn24, stopSyn25, stopSyn26, stopSyn27, stopSyn28, stopSyn29, stopSyn30, stopSyn31 };

            short iStatus = 0;
            float pfPeriod = 0;
            CmdDebug dbg;
            dbg = new CmdDebug("GetPWMPeriod_" + chIndex.ToString());
            iStatus = DIOProtocol.GetPWMPeriod(Board, ref dbg, chIndex, ref pfPeriod);
            if (iStatus == 0)
            {
                // Format "000.00" pads to three integer digits and two decimals: 5 becomes
                // "005.00" and 1234.5 becomes "1234.50".
                txtPER[chIndex].Text = pfPeriod.ToString("000.00");

                float pfDutyCycle = 0;
                dbg = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
                iStatus = DIOProtocol.GetPWMDuty(Board, ref dbg, chIndex, ref pfDutyCycle);
                txtDRT[chIndex].Text = Utility.Float2Str(pfDutyCycle, 2, 1);

                int puiPulseCount = 0;
                dbg = new CmdDebug("GetPWMPulseCount_" + chIndex.ToString());
                iStatus = DIOProtocol.GetPWMPulseCount(Board, ref dbg, chIndex, ref puiPulseCount);
                txtCOUNT[chIndex].Text = puiPulseCount.ToString();
                if (puiPulseCount == 0) lbPulseMode[chIndex].Text = "Continuous"; else lbPulseMode[chIndex].Text = "Burst Mode";


                Int16 pbSyncChEn = 0;
                Int16 pbStopSyncEn = 0;
                dbg = new CmdDebug("GetPWMSynChannel_" + chIndex.ToString());
                iStatus = DIOProtocol.GetPWMSynChannel(Board, ref dbg, chIndex, ref pbSyncChEn, ref pbStopSyncEn);
                // Only an exact 1 checks a box; any other value unchecks it.
                if (pbSyncChEn == 1) syn[chIndex].Checked = true; else syn[chIndex].Checked = false;
                if (pbStopSyncEn == 1) stopsyn[chIndex].Checked = true; else stopsyn[chIndex].Checked = false;
            }
        }
        /// <summary>
        /// One monitor pass: with runFlag set it times the pass in Board ticks, reads PWM states,
        /// updates the watchdog when hasWDT is set, records oneLoopTime and sleeps 10 ms.
        /// updateFinished is false only during that work. An exception is shown in the status bar
        /// with the last step reached, and hasFinishFirstUpdate is set after any pass, failed or
        /// not.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;
            try
            {
                if (runFlag == true)
                {

                    startLoopTime = Board.GetTicks();
                    Board.updateFinished = false;
                    //////////////////////////////////////////////////////////////////
                    //@Read PWM status of the PWM Module
                    ReadPWMStatus();
                    //////////////////////////////////////////////////////////////////


                    if (hasWDT == true)
                    {
                        // step stays 0 until after the watchdog update, so a failure in
                        // ReadPWMStatus or UpdateWDT is reported as step 0.
                        step = 0;
                        wdt.UpdateWDT();
                    }
                    step = 1;
                    /////////////////////////////////////////////
                    step = 2;

                    // oneLoopTime is taken before the 10 ms sleep, so it covers only the board
                    // reads and watchdog update.
                    Board.oneLoopTime = Board.GetTicks() - startLoopTime;
                    Board.updateFinished = true;
                    // The sleep blocks the calling thread; Load calls RunMonitor directly, so it
                    // also delays the UI thread there.
                    System.Threading.Thread.Sleep(10);
                }
                else
                {
                    Board.updateFinished = true;
                }
            }
            catch (Exception e1)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e1.Message;

            }
            Board.hasFinishFirstUpdate = true;
            // Includes the 10 ms sleep. When runFlag is false, startLoopTime still holds the
            // previous pass's start, so the value counts from that earlier pass.
            return (uint)(Board.GetTicks() - startLoopTime);
        }
        /// <summary>
        /// One GetPWMDIOStatus call fills PWMOutput with a byte per channel; 1 marks the channel ON
        /// in red, sets pwmStartBit and checks its enable box, any other value marks it OFF in
        /// gray. PWMCh must not exceed the 32 controls in each array.
        /// </summary>
        private void ReadPWMStatus()
        {
            Label[] pwm_led = { pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7, pwm8, pwm9, pwm10, pwm11, pwm12, pwm13, pwm14, pwm15, pwm16, pwm17, pwm18, pwm19, pwm20, pwm21, pwm22, pwm23, pwm24, pwm25, pwm26, pwm27, pwm28, pwm29, pwm30, pwm31 };
            CheckBox[] pwmOnOff = { ckEnPWM0, ckEnPWM1, ckEnPWM2, ckEnPWM3, ckEnPWM4, ckEnPWM5, ckEnPWM6, ckEnPWM7, ckEnPWM8, ckEnPWM9, ckEnPWM10, ckEnPWM11, ckEnPWM12, ckEnPWM13, ckEnPWM14, ckEnPWM15, ckEnPWM16, ckEnPWM17, ckEnPWM18, ckEnPWM19, ckEnPWM20, ckEnPWM21, ckEnPWM22, ckEnPWM23, ckEnPWM24, ckEnPWM25, ckEnPWM26, ckEnPWM27, ckEnPWM28, ckEnPWM29, ckEnPWM30, ckEnPWM31 };
            TextBox[] txtRemain = { txtRemainCnt0, txtRemainCnt1, txtRemainCnt2, txtRemainCnt3, txtRemainCnt4, txtRemainCnt5, txtRemainCnt6, txtRemainCnt7, txtRemainCnt8, txtRemainCnt9, txtRemainCnt10, txtRemainCnt11, txtRemainCnt12, txtRemainCnt13, txtRemainCnt14, txtRemainCnt15, txtRemainCnt16, txtRemainCnt17, txtRemainCnt18, txtRemainCnt19, txtRemainCnt20, txtRemainCnt21, txtRemainCnt22, txtRemainCnt23, txtRemainCnt24, txtRemainCnt25, txtRemainCnt26, txtRemainCnt27, txtRemainCnt28, txtRemainCnt29, txtRemainCnt30, txtRemainCnt31 };

            UInt32 PortDO = 0, PortDI = 0;
            byte[] PWMOutput = new byte[PWMCh];
            byte[] DIOStatus = new byte[DICh];
            Int16 iStatus = 0;
            CmdDebug dbg;
            dbg = new CmdDebug("GetPWMDIOStatus");
            iStatus = DIOProtocol.GetPWMDIOStatus(Board, ref dbg, PWMOutput, DIOStatus);

            if (iStatus == 0)
            {

                for (int i = 0; i < PWMCh; i++)
                {
                    if (PWMOutput[i] == 1)
                    {
                        pwmStartBit[i] = 1;
                        pwm_led[i].Text = "ON";
                        pwm_led[i].BackColor = Color.Red;
                        // activated is lowered around setting Checked so the enable box's handler
                        // does not send a start or stop back to the board.
                        this.activated = false;
                        pwmOnOff[i].Checked = true;
                        activated = true;
                    }
                    else
                    {
                        pwmStartBit[i] = 0;
                        pwm_led[i].Text = "OFF";
                        pwm_led[i].BackColor = Color.Gray;
                        this.activated = false;
                        pwmOnOff[i].Checked = false;
                        activated = true;
                    }
                }
            }

            // Remaining counts are read even when the status read failed; a channel whose read
            // fails keeps its previous text.
            for (int i = 0; i < PWMCh; i++)
            {
                uint remainedCounter = 0;
                // Reuses the CmdDebug created for GetPWMDIOStatus rather than a new one per
                // channel.
                iStatus = DIOProtocol.ReadPWMRemainedCount(Board, ref dbg, (short)i, ref remainedCounter);
                if (iStatus == 0)
                {
                    txtRemain[i].Text = remainedCounter.ToString();
                }
            }

        }


        public void OnUpdateMessage(string msg)
        {
            // Replaces the status bar text rather than appending to it.
            statusBar.Text = msg;
        }
       
        /// <summary>
        /// Builds the layout first, then reads board state in a fixed order: text, reverse option,
        /// power-on and safe states, every channel's configuration, title, version and one monitor
        /// pass. Any exception stops the remaining steps and is raised through EventCenter;
        /// UpdateSummarize runs either way.
        /// </summary>
        private void frm608832_Load(object sender, System.EventArgs e)
        {
            tabPWM.Controls.Remove(tbAbout);
            btnCmdConfig.Location = btnRefresh.Location;
            btnRefresh.Visible = false;
            string step = "Enter Load";
            try
            {

                tabPWM.SelectedIndex = 0;
                if (Board.module.ru87K == false)
                {
                    if (Board.isRemote == true)
                    {
                        // For a remote board the settings button moves from the configuration tab
                        // onto the form, 10 px right of the exit button, and the iniComment
                        // control sits 10 px right of it.
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10,
                            btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        IniHandler = new iniComment(Board);
                        this.Controls.Add(IniHandler);
                        IniHandler.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        IniHandler.Height = btnSetting.Height + 10;
                    }
                    else
                    {
                        // For a local board the button stays on the configuration tab, 30 px in
                        // from its right and bottom edges, and the iniComment control is added but
                        // hidden.
                        btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);

                        IniHandler = new iniComment(Board);
                        this.Controls.Add(IniHandler);
                        IniHandler.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 20, btnExit.Top);
                        IniHandler.btnSaveAs.Height = btnExit.Height;
                        IniHandler.Visible = false;
                    }

                    IniHandler.AdjustUI(btnSetting);
                        
                }
                else
                {
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);

                }


                btnSetting.Height = btnExit.Height;
                // Form height is the exit button's bottom plus the status bar and a 35 px margin;
                // width is the configuration tab's right edge plus 25 px.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;


                // With auto-configuration on an online board the settings button is disabled.
                if(Board.module.autoConfig && !Board.isOffline)
                {
                    btnSetting.Enabled = false;
                }
                // GetInverseOption sets activated back to true, so the configuration reads after
                // it run with handlers enabled.
                activated = false;
                GetUIText();
                if (Board.LangSaved == false)
                {
                    // The flag is set before saving, so the English UI text is saved at most once
                    // per Board.
                    Board.LangSaved = true;
                    Document.SaveUILanguage(Board, "English", Board.uiName, Board.uiValue, false);
                }
                LoadUIText();
                GetInverseOption();
                GetPowerONStatus();
                GetSafeStatus();
                for (int i = 0; i < PWMCh; i++)
                {
                    GetPWMConfig((short)i);
                }

                // @ Display offline config
                if (Board.isRemote == true)
                {
                    // Firmware is shown as four uppercase hex digits: 0x1A2 becomes "01A2".
                    this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
                }
                else
                {
                    // A local offline board shows no firmware number in the title.
                    if (Board.isOffline && !Board.isRemote)
                        this.Text = ID + " [Offline Configuration]";
                    else
                        this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
                }

                LoadVer();
                RunMonitor();

                // Switches to tab 1 only after all reads succeed; after an exception the selection
                // stays at tab 0.
                tabPWM.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                EventCenter.Raise("Form Load Stage " + ex.Message, "Exception at FormLoad");
            }
            UpdateSummarize();
        }

    }




}
