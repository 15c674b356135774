/*
 * Reads PWM state from the device into the form's controls. GetPWMConfig fills one channel's row
 * of settings, GetInverseOption sets the output-level combo box, and ReadPWMStatus refreshes the
 * on/off labels, enable checkboxes and remaining pulse counts for every channel. RunModel repeats
 * that refresh until runFlag is cleared. RunMonitor does one pass, keeps IoDevice.updateFinished
 * and hasFinishFirstUpdate current and returns the elapsed ticks. The load handler lays out the
 * form, loads UI text, reads each channel's configuration and sets the title, while
 * GetInverseOption and ReadPWMStatus clear activated as they set controls so activated-guarded
 * handlers do not send the change back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace LANNOTRA
{
    public partial class PwmConfigForm : Form
    {

        /// <summary>
        /// Maps the two inverse bits read from the device to combo index reverse1 * 2 + reverse0,
        /// so reverse1 1 with reverse0 0 selects index 2. It ends with activated true whatever the
        /// flag was on entry, so a caller that cleared it beforehand, as the load handler does, has
        /// it set again from here on.
        /// </summary>
        private void GetInverseOption()
        {
            activated = false;
            CmdDebug act = new CmdDebug("Get_PWM_Output_Level_Inverse");
            byte reverse0, reverse1;
            reverse0 = 0;
            reverse1 = 0;
            if (DIOProtocol.GetPWMReverseOption(IoDevice, ref act, ref reverse0, ref reverse1) == 0)
            {
                // On a failed read the combo box keeps its current selection.
                cboPWMLevel.SelectedIndex = (reverse1 * 2 + reverse0);
            }
            activated = true;
        }//end GetInverseOption

        /// <summary>
        /// Reads one channel's period, duty, pulse count and sync flags into row chIndex, which
        /// must be 0 to 31 to index the arrays. Only the period read's status is checked; if that
        /// read fails, the whole row is left as it was.
        /// </summary>
        private void GetPWMConfig(short chIndex)
        {
            TextBox[] period = new TextBox[32] {
                    txtPeriod0,
                    txtPeriod1,
                    txtPeriod2,
                    txtPeriod3,
                    txtPeriod4,
                    txtPeriod5,
                    txtPeriod6,
                    txtPeriod7,
                    txtPeriod8,
                    txtPeriod9,
                    txtPeriod10,
                    txtPeriod11,
                    txtPeriod12,
                    txtPeriod13,
                    txtPeriod14,
                    txtPeriod15,
                    txtPeriod16,
                    txtPeriod17,
                    txtPeriod18,
                    txtPeriod19,
                    txtPeriod20,
                    txtPeriod21,
                    txtPeriod22,
                    txtPeriod23,
                    txtPeriod24,
                    txtPeriod25,
                    txtPeriod26,
                    txtPeriod27,
                    txtPeriod28,
                    txtPeriod29,
                    txtPeriod30,
                    txtPeriod31
            
            };
            TextBox[] duty = new TextBox[32]{
                    txtDuty0,
                    txtDuty1,
                    txtDuty2,
                    txtDuty3,
                    txtDuty4,
                    txtDuty5,
                    txtDuty6,
                    txtDuty7,
                    txtDuty8,
                    txtDuty9,
                    txtDuty10,
                    txtDuty11,
                    txtDuty12,
                    txtDuty13,
                    txtDuty14,
                    txtDuty15,
                    txtDuty16,
                    txtDuty17,
                    txtDuty18,
                    txtDuty19,
                    txtDuty20,
                    txtDuty21,
                    txtDuty22,
                    txtDuty23,
                    txtDuty24,
                    txtDuty25,
                    txtDuty26,
                    txtDuty27,
                    txtDuty28,
                    txtDuty29,
                    txtDuty30,
                    txtDuty31
            };
            Label[] pulseMode = new Label[32] {
                lbPulseMode0,
                lbPulseMode1,
                lbPulseMode2,
                lbPulseMode3,
                lbPulseMode4,
                lbPulseMode5,
                lbPulseMode6,
                lbPulseMode7,
                lbPulseMode8,
                lbPulseMode9,
                lbPulseMode10,
                lbPulseMode11,
                lbPulseMode12,
                lbPulseMode13,
                lbPulseMode14,
                lbPulseMode15,
                lbPulseMode16,
                lbPulseMode17,
                lbPulseMode18,
                lbPulseMode19,
                lbPulseMode20,
                lbPulseMode21,
                lbPulseMode22,
                lbPulseMode23,
                lbPulseMode24,
                lbPulseMode25,
                lbPulseMode26,
                lbPulseMode27,
                lbPulseMode28,
                lbPulseMode29,
                lbPulseMode30,
                lbPulseMode31
            };
            TextBox[] cnt = new TextBox[32]{ 
                txtCnt0,
                txtCnt1,
                txtCnt2,
                txtCnt3,
                txtCnt4,
                txtCnt5,
                txtCnt6,
                txtCnt7,
                txtCnt8,
                txtCnt9,
                txtCnt10,
                txtCnt11,
                txtCnt12,
                txtCnt13,
                txtCnt14,
                txtCnt15,
                txtCnt16,
                txtCnt17,
                txtCnt18,
                txtCnt19,
                txtCnt20,
                txtCnt21,
                txtCnt22,
                txtCnt23,
                txtCnt24,
                txtCnt25,
                txtCnt26,
                txtCnt27,
                txtCnt28,
                txtCnt29,
                txtCnt30,
                txtCnt31
            };
            CheckBox[] syn = new CheckBox[32]{
                ckSync0,
                ckSync1,
                ckSync2,
                ckSync3,
                ckSync4,
                ckSync5,
                ckSync6,
                ckSync7,
                ckSync8,
                ckSync9,
                ckSync10,
                ckSync11,
                ckSync12,
                ckSync13,
                ckSync14,
                ckSync15,
                ckSync16,
                ckSync17,
                ckSync18,
                ckSync19,
                ckSync20,
                ckSync21,
                ckSync22,
                ckSync23,
                ckSync24,
                ckSync25,
                ckSync26,
                ckSync27,
                ckSync28,
                ckSync29,
                ckSync30,
                ckSync31
            };
            CheckBox []stopSync= new CheckBox[32]{
                stopSyn0,
                stopSyn1,
                stopSyn2,
                stopSyn3,
                stopSyn4,
                stopSyn5,
                stopSyn6,
                stopSyn7,
                stopSyn8,
                stopSyn9,
                stopSyn10,
                stopSyn11,
                stopSyn12,
                stopSyn13,
                stopSyn14,
                stopSyn15,
                stopSyn16,
                stopSyn17,
                stopSyn18,
                stopSyn19,
                stopSyn20,
                stopSyn21,
                stopSyn22,
                stopSyn23,
                stopSyn24,
                stopSyn25,
                stopSyn26,
                stopSyn27,
                stopSyn28,
                stopSyn29,
                stopSyn30,
                stopSyn31
            };
            float fValue = (float)0;
            short status = 0;
            CmdDebug act = new CmdDebug("GetPWMPeriod_" + chIndex.ToString());
            status = DIOProtocol.GetPWMPeriod(IoDevice, ref act, chIndex, ref fValue);
            if (status == 0)
            {
                // The "000.00" format pads to three integer digits and rounds to two decimals: 5.5
                // shows as 005.50 and 1234.567 as 1234.57.
                period[chIndex].Text = fValue.ToString("000.00");
                // Reset so the duty box does not show the period value if the duty read leaves
                // fValue untouched.
                fValue = 0;
                act = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
                status = DIOProtocol.GetPWMDuty(IoDevice, ref act, chIndex, ref fValue);
                duty[chIndex].Text = Utility.Float2Str(fValue, 2, 1);


                int intValue = 0;
                act = new CmdDebug("GetPWMPulseCount_" + chIndex.ToString());
                status = DIOProtocol.GetPWMPulseCount(IoDevice, ref act, chIndex, ref intValue);
                cnt[chIndex].Text = intValue.ToString();
                // A pulse count of 0 is shown as continuous output; any other count, such as 100,
                // is shown as burst mode.
                if (intValue == 0) pulseMode[chIndex].Text = "Continuous";
                else pulseMode[chIndex].Text = "Burst Mode";


                //Syn modes should be after "Pulse Mode".
                short synMode = 0;
                short syn2Stop = 0;
                act = new CmdDebug("GetPWMSynChannel_" + chIndex.ToString());
                status = DIOProtocol.GetPWMSynChannel(IoDevice, ref act, chIndex, ref synMode, ref syn2Stop);
                // Only a value of exactly 1 checks a box; 0 or any other value unchecks it.
                if (synMode == 1) syn[chIndex].Checked = true;
                else syn[chIndex].Checked = false;
                if (syn2Stop == 1) stopSync[chIndex].Checked = true;
                else stopSync[chIndex].Checked = false;
            }
        }


        //Status refresh should be always run while timer works.
        private void RunModel()
        {
            // step stays 0 in this loop, so the status bar message here always reports step 0.
            int step=0;
            while (runFlag)
            {
                try
                {
                    // Each pass is wrapped on its own, so an exception is shown in the status bar
                    // and the loop goes on with the next pass.
                    ReadPWMStatus();
                    if (hasWDT)
                    {
                        step = 0;
                        wdt.UpdateWDT();
                    }
                    // startLoopTime is set only in RunMonitor, so this elapsed time counts from
                    // the start of the last RunMonitor pass.
                    IoDevice.oneLoopTime = IoDevice.GetTicks() - startLoopTime;
                    IoDevice.updateFinished = true;
                    System.Threading.Thread.Sleep(5);
                    // DoEvents processes queued window messages on this thread between passes, so
                    // the form keeps responding while the loop runs.
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                    System.Threading.Thread.Sleep(5);
                    Application.DoEvents();
                }

            }
        }//end run model

		/// <summary>
		/// Runs one refresh pass when runFlag is set and returns the ticks elapsed since
		/// startLoopTime. When runFlag is clear, startLoopTime is not reset, so the return value
		/// counts from the last pass that did run.
		/// </summary>
		public uint RunMonitor()
		{
            int step = 0;
            try
            {
                if (runFlag)
                {
                    startLoopTime = IoDevice.GetTicks();
                    // updateFinished is false for the length of the pass. If a read throws, the
                    // catch sets it again, and hasFinishFirstUpdate is still set.
                    IoDevice.updateFinished = false;
                    ReadPWMStatus();
                    if (hasWDT)
                    {
                        step = 0;
                        wdt.UpdateWDT();
                    }

                    // An exception raised after this point reports step 2; one raised in the reads
                    // or the watchdog update reports step 0.
                    step = 1;
                    step = 2;
                    IoDevice.oneLoopTime = IoDevice.GetTicks() - startLoopTime;
                    IoDevice.updateFinished = true;
                    // oneLoopTime was taken before this sleep, but the value returned at the end
                    // is taken after it, so only the return value includes the 10 ms pause.
                    System.Threading.Thread.Sleep(10);
                }
                else
                {
                    IoDevice.updateFinished = true;
                }
            }
            catch (Exception ex)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                IoDevice.updateFinished = true;
            }
            // Set on every path, including a skipped or failed pass.
            IoDevice.hasFinishFirstUpdate = true;
            return (uint)(IoDevice.GetTicks() - startLoopTime);
		}

        /// <summary>
        /// One GetPWMDIOStatus call fills a start byte for each of uiCtrl.PWMCh channels, and then
        /// each channel's remaining count is read with its own call; channel i drives row i of the
        /// 32-entry arrays.
        /// </summary>
        private void ReadPWMStatus()
        {
            Label[] PWMMode = new Label[32]{
                pwm0,
                pwm1,
                pwm2,
                pwm3,
                pwm4,
                pwm5,
                pwm6,
                pwm7,
                pwm8,
                pwm9,
                pwm10,
                pwm11,
                pwm12,
                pwm13,
                pwm14,
                pwm15,
                pwm16,
                pwm17,
                pwm18,
                pwm19,
                pwm20,
                pwm21,
                pwm22,
                pwm23,
                pwm24,
                pwm25,
                pwm26,
                pwm27,
                pwm28,
                pwm29,
                pwm30,
                pwm31
            };

            CheckBox[] enPWM = new CheckBox[32]{
                ckEnPWM0,
                ckEnPWM1,
                ckEnPWM2,
                ckEnPWM3,
                ckEnPWM4,
                ckEnPWM5,
                ckEnPWM6,
                ckEnPWM7,
                ckEnPWM8,
                ckEnPWM9,
                ckEnPWM10,
                ckEnPWM11,
                ckEnPWM12,
                ckEnPWM13,
                ckEnPWM14,
                ckEnPWM15,
                ckEnPWM16,
                ckEnPWM17,
                ckEnPWM18,
                ckEnPWM19,
                ckEnPWM20,
                ckEnPWM21,
                ckEnPWM22,
                ckEnPWM23,
                ckEnPWM24,
                ckEnPWM25,
                ckEnPWM26,
                ckEnPWM27,
                ckEnPWM28,
                ckEnPWM29,
                ckEnPWM30,
                ckEnPWM31
            };
            TextBox[] remainCount = new TextBox[32]{
                txtRemainCnt0,
                txtRemainCnt1,
                txtRemainCnt2,
                txtRemainCnt3,
                txtRemainCnt4,
                txtRemainCnt5,
                txtRemainCnt6,
                txtRemainCnt7,
                txtRemainCnt8,
                txtRemainCnt9,
                txtRemainCnt10,
                txtRemainCnt11,
                txtRemainCnt12,
                txtRemainCnt13,
                txtRemainCnt14,
                txtRemainCnt15,
                txtRemainCnt16,
                txtRemainCnt17,
                txtRemainCnt18,
                txtRemainCnt19,
                txtRemainCnt20,
                txtRemainCnt21,
                txtRemainCnt22,
                txtRemainCnt23,
                txtRemainCnt24,
                txtRemainCnt25,
                txtRemainCnt26,
                txtRemainCnt27,
                txtRemainCnt28,
                txtRemainCnt29,
                txtRemainCnt30,
                txtRemainCnt31
            };
            UInt32 high, low;
            high = 0;
            low = 0;
            byte []startStatus=new byte[uiCtrl.PWMCh];
            byte[] diVal = new byte[uiCtrl.DICh];
            short status = 0; 
            CmdDebug act = new CmdDebug("GetPWMDIOStatus");
            status =DIOProtocol.GetPWMDIOStatus(IoDevice, ref act, startStatus, diVal);
            // If the status read fails, the labels and pwmStartBit keep their last values, but the
            // remaining counts below are still read.
            if (status == 0 )
            {
                for (int ch = 0; ch < uiCtrl.PWMCh; ch++)
                {
                    // A start byte of 1 marks the channel as running: pwmStartBit gets 1 and the
                    // label shows ON in red. Any other value gives 0 and OFF in gray.
                    if (startStatus[ch] == 1)
                    {
                        pwmStartBit[ch] = 1;
                        PWMMode[ch].Text = "ON";
                        PWMMode[ch].BackColor = System.Drawing.Color.Red;
                        // activated is cleared around the check, so activated-guarded handlers
                        // treat this as a refresh and not as a user edit.
                        activated = false;
                        enPWM[ch].Checked = true;
                        activated = true;
                    }
                    else
                    {
                       
                        pwmStartBit[ch] = 0;
                        PWMMode[ch].Text = "OFF";
                        PWMMode[ch].BackColor = System.Drawing.Color.Gray;
                        activated = false; 
                        enPWM[ch].Checked = false;
                        activated = true;
                    }

                }//end for
            }

            //Read "Remain Count" after "En_PWM".
            for (short ch = 0; ch < uiCtrl.PWMCh; ch++)
            {
                UInt32 rCnt = 0;
                // A failed read leaves that channel's box showing its previous count.
                status = DIOProtocol.ReadPWMRemainedCount(IoDevice, ref act, ch, ref rCnt);
                if (status == 0)
                {
                    remainCount[ch].Text = rCnt.ToString();
                }
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

	    /// <summary>
	    /// Sets up the form in this order: layout, UI text, then reads of the inverse option,
	    /// power-on and safe states and every channel's settings, then the title. An exception
	    /// stops the remaining setup and is reported through EventCenter, but the summary update
	    /// and refresh timer below still run.
	    /// </summary>
	    private void frm608832_Load(System.Object sender, System.EventArgs e)
	    {
		    // The About tab is removed first, so the SelectedIndex values below count only the
		    // remaining tabs.
		    tabPWM.Controls.Remove(tbAbout);
		    string str = "Enter Load" ;
		    try
		    {
			    tabPWM.SelectedIndex = 0;
			    // Only a remote module that is not ru87K moves btnSetting off the configuration
			    // tab onto the form, beside Exit, with an iniComment control to its right. Every
			    // other case keeps the button in the tab's lower-right corner, 30 pixels in from
			    // each edge.
			    if (!IoDevice.module.ru87K)
			    {
				    if (IoDevice.isRemote)
				    {
					    tbConfiguration.Controls.Remove(btnSetting);
					    Controls.Add(btnSetting);
					    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
					    btnSetting.Text = "Write Configurations to I/O Module";
					    iniCtrl = new iniComment(IoDevice);
					    Controls.Add(iniCtrl);
					    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
					    iniCtrl.Height = btnSetting.Height + 10;
					    iniCtrl.AdjustUI(btnSetting);
				    }
				    else
				    {
					    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				    }
			    }
			    else
			    {
				    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
			    }
			    btnSetting.Height = btnExit.Height;
			    // The form is sized to end 35 pixels, plus the status bar height, below the Exit
			    // button, and 25 pixels to the right of the configuration tab.
			    this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
			    this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;
                // With auto-configuration on a module that is not offline, the settings button is
                // disabled.
                if ((IoDevice.module.autoConfig) && (!IoDevice.isOffline))
                {
                    btnSetting.Enabled = false;
                }
			    // Cleared so controls filled during loading do not trigger writes;
			    // GetInverseOption sets it true again.
			    activated = false;

                // Text is fetched first, saved once under English if the language has not been
                // saved yet, and then applied to the controls.
                uiCtrl.GetUIText();
                if (!IoDevice.LangSaved)
                {
                    IoDevice.LangSaved = true;
                    Document.SaveUILanguage(IoDevice, "English", IoDevice.uiName, IoDevice.uiValue, false); //Saving the new one.
                }
                uiCtrl.LoadUIText();

			    GetInverseOption();
                GetPowerONStatus();
                GetSafeStatus();
                // One GetPWMConfig call per channel, so each row starts with the device's current
                // values.
                for(short ch=0;ch<uiCtrl.PWMCh;ch++)
        		{
					GetPWMConfig(ch);
				}
                if (IoDevice.isRemote)
                {
                    // The firmware number is shown as four hex digits, so 0x1A2 appears as 01A2.
                    this.Text = uiCtrl.ID + " Firmware["+string.Format("{0:X4}",uiCtrl.Firmware)+"] [Offline Configuration]";
                }
                else
                {
                    if ((IoDevice.isOffline) && (!IoDevice.isRemote)) this.Text = uiCtrl.ID + " [Offline Configuration]";
                    else this.Text = uiCtrl.ID +" Firmware["+string.Format("{0:X4}",uiCtrl.Firmware)+"]";
                }
                LoadVer();
                tabPWM.SelectedIndex = 1;
            }
            catch (Exception ex)  
            {
                EventCenter.Raise("Form Load Stage " + ex.Message, "Exception at FormLoad");
        	}
            summary.UpdateSummarize();
            if (IoDevice.doModel)
            {
                // The refresh timer runs every 2000 ms, and only when doModel is set.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }//end frm608832_Load.
    }
}
