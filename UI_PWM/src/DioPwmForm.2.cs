/*
 * Event handlers of a window that writes per-channel PWM settings (frequency, duty, pulse count,
 * continue mode, sync flags) to a device through DIOProtocol, then reads them back into the
 * controls. Each device exchange is bracketed by setting Var.waitFlag, going ahead only when
 * Var.waitReady() returns true, and clearing the flag afterwards. Writes send the frequency first,
 * and the other settings plus the read-back through GetPWMConfig follow only when that frequency
 * call returns zero. Per-channel handlers take the channel number from the sending control's Tag
 * and use it to index 16-element arrays of controls. Shutdown runs from the timer and the Closing
 * handler once DeviceIO.updateFinished is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOTRA;
using System.Collections.Generic;

namespace LANNOTRA
{
	public partial class DioPwmForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Copies channel 0's controls to every channel from 0 to PWMCh-1. After channel 0 is
		/// written, GetPWMConfig(0) refills channel 0's controls with the values the device
		/// reports, so later channels receive those read-back values rather than the typed ones.
		/// GetPWMConfig indexes 16-element arrays, so PWMCh must not exceed 16.
		/// </summary>
		private void btnAsCh0_Click(object sender, System.EventArgs e)
		{
			short i;
         
            if (activated == true)
            {
                // The flag is raised before waitReady() is asked, and the finally below lowers it
                // even if a conversion or device call throws.
                Var.waitFlag = true;
                try
                {
                if (Var.waitReady())
                {
                    for (i = 0; i < PWMCh; i++)
                    {
                        short errCode = 0;
                        CmdDebug d1 = new CmdDebug("SetPWMFrequency_" + i.ToString());
                        // Convert.ToUInt32 throws on empty or non-numeric text and on negative
                        // values, and no exception is caught here; the finally below still clears
                        // Var.waitFlag after such input.
                        errCode = DIOProtocol.SetPWMFrequency(DeviceIO, ref d1, i, System.Convert.ToUInt32(txtHz0.Text));

                        // Only the frequency result gates the rest; later return codes are stored
                        // in errCode but not checked, so each setter is sent whatever the previous
                        // one returned.
                        if (errCode == 0)
                        {
                            d1 = new CmdDebug("SetPWMDuty_" + i.ToString());
                            errCode = DIOProtocol.SetPWMDuty(DeviceIO, ref d1, i, Utility.Str2Float(txtDuty0.Text));
                            d1 = new CmdDebug("SetPWMPulseCount_" + i.ToString());
                            errCode = DIOProtocol.SetPWMPulseCount(DeviceIO, ref d1, i, System.Convert.ToInt32(txtCnt0.Text));

                            d1 = new CmdDebug("SetPWMContinueMode_" + i.ToString());
                            errCode = DIOProtocol.SetPWMContinueMode(DeviceIO, ref d1, i, System.Convert.ToInt16(cboMode0.SelectedIndex));

                            // The checkbox states go to the device as 1 or 0.
                            short iSync = 0;
                            short iStopSync = 0;
                            if (ckSync0.Checked == true)
                                iSync = 1;
                            else
                                iSync = 0;

                            if (stopSyn0.Checked == true)
                                iStopSync = 1;
                            else
                                iStopSync = 0;

                            d1 = new CmdDebug("SetPWMSynChannel_" + i.ToString());
                            errCode = DIOProtocol.SetPWMSynChannel(DeviceIO, ref d1, i, iSync, iStopSync);
                            // Reading back makes the controls show what the device actually holds
                            // after the writes.
                            GetPWMConfig(i);
                        }
                    }
                }
                }
                finally
                {
                Var.waitFlag = false;
                }
            }//if (activated)
		}

		/// <summary>
		/// Shared handler for the per-channel apply buttons. The sender must be a Button whose Tag
		/// text parses to 0..15; for example Tag "3" selects txtHz3, txtDuty3, txtCnt3, cboMode3,
		/// ckSync3 and stopSyn3. Other Tag text makes short.Parse or the array indexing throw.
		/// </summary>
		private void ConfigPWMSettings(System.Object sender, System.EventArgs e)
		{
			// Position i in each array holds the control whose name ends in i, so one index
			// selects a whole channel row.
			TextBox []txtHz = new TextBox[16] {txtHz0,txtHz1,txtHz2,txtHz3,txtHz4,txtHz5,txtHz6,txtHz7,txtHz8,txtHz9,txtHz10,txtHz11,txtHz12,txtHz13,txtHz14,txtHz15};
			TextBox []txtDuty = new TextBox[16] {txtDuty0,txtDuty1,txtDuty2,txtDuty3,txtDuty4,txtDuty5,txtDuty6,txtDuty7,txtDuty8,txtDuty9,txtDuty10,txtDuty11,txtDuty12,txtDuty13,txtDuty14,txtDuty15};
            ComboBox[] cboMode = new ComboBox[16] { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7, cboMode8,cboMode9,cboMode10,cboMode11,cboMode12,cboMode13,cboMode14,cboMode15 };
            TextBox[] txtCnt = new TextBox[16] { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7, txtCnt8,txtCnt9,txtCnt10,txtCnt11,txtCnt12,txtCnt13,txtCnt14,txtCnt15 };

           
            CheckBox[] ckSync = new CheckBox[16] { ckSync0,ckSync1,ckSync2,ckSync3,ckSync4,ckSync5,ckSync6,ckSync7,ckSync8,ckSync9,ckSync10,ckSync11,ckSync12,ckSync13,ckSync14,ckSync15};
            CheckBox[] stopSync = new CheckBox[16] { stopSyn0,stopSyn1,stopSyn2,stopSyn3,stopSyn4,stopSyn5,stopSyn6,stopSyn7,stopSyn8,stopSyn9,stopSyn10,stopSyn11,stopSyn12,stopSyn13,stopSyn14,stopSyn15};

			short i;

			if (activated==true)
			{
                Var.waitFlag = true;
                try
                {
                if (Var.waitReady())
                {
                    i = 0;
                    // The channel comes from the Tag, replacing the 0 assigned just above.
                    i = short.Parse(((System.Windows.Forms.Button)sender).Tag.ToString());
                    short errCode = 0;
                    CmdDebug d1 = new CmdDebug("SetPWMFrequency_" + i.ToString());
                    errCode = DIOProtocol.SetPWMFrequency(DeviceIO, ref d1, i, System.Convert.ToUInt32(txtHz[i].Text));

                    if (errCode == 0)
                    {
                        d1 = new CmdDebug("SetPWMDuty_" + i.ToString());
                        errCode = DIOProtocol.SetPWMDuty(DeviceIO, ref d1, i, Utility.Str2Float(txtDuty[i].Text));
                        d1 = new CmdDebug("SetPWMPulseCount_" + i.ToString());
                        errCode = DIOProtocol.SetPWMPulseCount(DeviceIO, ref d1, i, System.Convert.ToInt32(txtCnt[i].Text));

                        d1 = new CmdDebug("SetPWMContinueMode_" + i.ToString());
                        errCode = DIOProtocol.SetPWMContinueMode(DeviceIO, ref d1, i, System.Convert.ToInt16(cboMode[i].SelectedIndex));

                        short iSync;
                        short iStopSync;
                        if (ckSync[i].Checked == true)
                            iSync = 1;
                        else
                            iSync = 0;

                        if (stopSync[i].Checked == true)
                            iStopSync = 1;
                        else
                            iStopSync = 0;

                        d1 = new CmdDebug("SetPWMSynChannel_" + i.ToString());
                        errCode = DIOProtocol.SetPWMSynChannel(DeviceIO, ref d1, i, iSync, iStopSync);
                        GetPWMConfig(i);
                    }
                }
                }
                finally
                {
                Var.waitFlag = false;
                }
			}//if (activated)
        }
       
      
		/// <summary>
		/// Reads one channel's settings from the device into its controls. The frequency is read
		/// first; if that call fails, nothing is updated and the controls keep their text. After
		/// that, each value is written to its control whatever its own call returned, so a failed
		/// read shows the initial 0.
		/// </summary>
		private void GetPWMConfig(short chIndex)
		{

            TextBox[] txtHz = new TextBox[16] { txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7, txtHz8, txtHz9, txtHz10, txtHz11, txtHz12, txtHz13, txtHz14, txtHz15 };
            TextBox[] txtDuty = new TextBox[16] { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7, txtDuty8,txtDuty9,txtDuty10,txtDuty11,txtDuty12,txtDuty13,txtDuty14,txtDuty15 };
            ComboBox[] cboMode = new ComboBox[16] { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7, cboMode8,cboMode9,cboMode10,cboMode11,cboMode12,cboMode13,cboMode14,cboMode15 };
            TextBox[] txtCnt = new TextBox[16] { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7, txtCnt8,txtCnt9,txtCnt10,txtCnt11,txtCnt12,txtCnt13,txtCnt14,txtCnt15 };
            CheckBox[] ckSync = new CheckBox[16] { ckSync0,ckSync1,ckSync2,ckSync3,ckSync4,ckSync5,ckSync6,ckSync7,ckSync8,ckSync9,ckSync10,ckSync11,ckSync12,ckSync13,ckSync14,ckSync15};
            CheckBox[] stopSync = new CheckBox[16] { stopSyn0,stopSyn1,stopSyn2,stopSyn3,stopSyn4,stopSyn5,stopSyn6,stopSyn7,stopSyn8,stopSyn9,stopSyn10,stopSyn11,stopSyn12,stopSyn13,stopSyn14,stopSyn15};
            UInt32 freq;
			short errCode = 0;
			
			freq = 0;
            CmdDebug d1 = new CmdDebug("GetPWMFrequency_" + chIndex.ToString());
            errCode = DIOProtocol.GetPWMFrequency(DeviceIO, ref d1, chIndex, ref freq);

			if (errCode == 0)
			{
                txtHz[chIndex].Text = freq.ToString();
				float duty;
				duty = 0;
                d1 = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
                errCode = DIOProtocol.GetPWMDuty(DeviceIO, ref d1, chIndex, ref duty);

                // Duty arrives as a float and is turned into display text by Utility.Float2Str.
                txtDuty[chIndex].Text = Utility.Float2Str(duty, 2, 1);
				int pulseCount;
				pulseCount=0;
                d1 = new CmdDebug("GetPWMPulseCount_" + chIndex.ToString());
                errCode = DIOProtocol.GetPWMPulseCount(DeviceIO, ref d1, chIndex, ref pulseCount);

                txtCnt[chIndex].Text = pulseCount.ToString();
				short cm;
				cm=0;
				

                d1 = new CmdDebug("GetPWMContinueMode_" + chIndex.ToString());
                errCode = DIOProtocol.GetPWMContinueMode(DeviceIO, ref d1, chIndex, ref cm);
                // The mode number becomes the combo box index directly; a value below -1 or at or
                // above the item count makes the SelectedIndex setter throw
                // ArgumentOutOfRangeException.
                cboMode[chIndex].SelectedIndex = (int)cm;

				short bSyn, bStopSyn;

                bSyn = 0;
                bStopSyn = 0;
                d1 = new CmdDebug("GetPWMSynChannel_" + chIndex.ToString());

                errCode = DIOProtocol.GetPWMSynChannel(DeviceIO, ref d1, chIndex, ref bSyn, ref bStopSyn);
				// Only exactly 1 ticks the box; 0 or any other value clears it.
				if (bSyn==1)
                    ckSync[chIndex].Checked = true;
				else
                    ckSync[chIndex].Checked = false;
				if (bStopSyn == 1)
                    stopSync[chIndex].Checked = true;
				else
                    stopSync[chIndex].Checked = false;
			}

        }

      
		/// <summary>
		/// Sends the synchronized start with argument 1.
		/// </summary>
		private void btnStartSyncPWM_Click(object sender, System.EventArgs e)
		{
			short errCode=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug d1 = new CmdDebug("Start_Synchorinzed_PWM");
                errCode = DIOProtocol.SyncPWMStart(DeviceIO, ref d1, 1);
            }
            Var.waitFlag = false;
		}

		/// <summary>
		/// Same call as the start button but with argument 0; both use the same CmdDebug label.
		/// </summary>
		private void btnStopSyncPWM_Click(object sender, System.EventArgs e)
		{
			short errCode=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug d1 = new CmdDebug("Start_Synchorinzed_PWM");
                errCode = DIOProtocol.SyncPWMStart(DeviceIO, ref d1, 0);
            }
            Var.waitFlag = false;
		}
        

		/// <summary>
		/// Asks the device to store its current PWM configuration; no parameters come from the
		/// controls.
		/// </summary>
		private void btnSavePWM_Click(object sender, System.EventArgs e)
		{
			short errCode=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                //================save PWM config  ======
                CmdDebug d1 = new CmdDebug("Save_PWM_Configurations");
                errCode = DIOProtocol.SavePWMConfig(DeviceIO, ref d1);
            }
            Var.waitFlag = false;  // End WaitModuleReady
           
        }
		

		/// <summary>
		/// Handles the per-channel enable checkboxes, whose Tag holds the channel number. The
		/// clicked channel's bit is recorded in pwmStartBit, then the whole mask is rebuilt and
		/// sent, so other channels keep their state.
		/// </summary>
		private void EnablePWM(System.Object sender, System.EventArgs e)
		{
			short i,errCode;

			if (activated==true)
			{
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    i = short.Parse(((System.Windows.Forms.CheckBox)sender).Tag.ToString());
                    errCode = 0;
                    System.Windows.Forms.CheckBox ckb = (System.Windows.Forms.CheckBox)sender;
                    UInt16 startBit = 0;
                    CmdDebug d1;
                    if (ckb.Checked == true)
                    {
                        pwmStartBit[i] = 1;
                        d1 = new CmdDebug("Start_PWM_" + i.ToString());
                    }
                    else
                    {
                        pwmStartBit[i] = 0;
                        d1 = new CmdDebug("Stop_PWM_" + i.ToString());
                    }

                    for (int s = 0; s < PWMCh; s++)
                    {
                        // Bit s carries channel s. For example, with channels 0 and 3 enabled,
                        // 1<<0 plus 1<<3 gives 9. Entries are only ever set to 0 or 1 here, so
                        // adding equals OR-ing, and 16 channels fit the ushort.
                        startBit = (ushort)(startBit + (pwmStartBit[s] << s));
                    }

                    errCode = DIOProtocol.SetPWMStart(DeviceIO, ref d1, startBit);
                }
                Var.waitFlag = false;
			}//if (activated)
		}

		#region "Switch Display"

		private void LoadConfig(CIO io)
		{
		}
		#endregion

        /// <summary>
        /// Clearing activated makes the settings handlers do nothing. Close() then raises the
        /// Closing handler.
        /// </summary>
        private void btnExit_Click(System.Object sender, System.EventArgs e)
		{
			runFlag = false;
			activated = false;
			Close();
		}

		/// <summary>
		/// Polls until DeviceIO.updateFinished is set, then shuts down once: it tells DeviceIO to
		/// quit and, in debug mode, saves the register pool (Modbus when useProtocol is 1 or more,
		/// DCON when 0 or less). It then unsubscribes OnProtocolChanged and disables the timer so
		/// this block does not repeat.
		/// </summary>
		private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            waitTicks++;
            if (DeviceIO.updateFinished == true)
            {
                DeviceIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (DeviceIO.useProtocol >= 1)
                    {
                        if (DeviceIO.hasModbusTable == true)
                            DeviceIO.SaveModbusPool(true, false);
                        else
                            DeviceIO.SaveModbusPool(true, false);
                    }

                    if (DeviceIO.useProtocol <= 0)
                        DeviceIO.SaveDCONPool(true, false);

                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // A new delegate for the same instance method compares equal to the subscribed
                // one, so this removes the earlier subscription.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                timer1.Enabled = false;
             }
        }

        /// <summary>
        /// Repeats the timer's shutdown steps when the window closes, after a 100 ms pause. It does
        /// not set e.Cancel, so closing goes ahead even when updateFinished is still false and
        /// these steps are skipped.
        /// </summary>
        private void frm708816_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;
            DeviceIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (DeviceIO.updateFinished == true)
            {
                DeviceIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (DeviceIO.useProtocol >= 1)
                    {
                        if (DeviceIO.hasModbusTable == true)
                            DeviceIO.SaveModbusPool(true, false);
                        else
                            DeviceIO.SaveModbusPool(true, false);
                    }

                    if (DeviceIO.useProtocol <= 0)
                        DeviceIO.SaveDCONPool(true, false);

                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
             }
        }

        /// <summary>
        /// Restores the window if it is minimized or maximized, then activates and focuses it.
        /// gotFocus is set only once the call has been made five times, or the mouse has moved over
        /// the form, or the tab selection has changed. For example, the first four calls with none
        /// of these events return early.
        /// </summary>
        public void UI_Activated()
        {
            

            if (this.WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();//啟動表單
            Focus();//取得焦點
            updateCount++;
            if (updateCount < 5 && keyPressed==false&&Var.ui_activated==false)
            { return; }
            Var.ui_activated = false;
            gotFocus = true;
            return;
        }

		/// <summary>
		/// Only the first activation sets the run and activated flags; later activations change
		/// nothing.
		/// </summary>
		private void frm708816_Activated(object sender, System.EventArgs e)
		{
            

			if (frmActivated == false)
			{
				frmActivated = true;
				runFlag = true;
				activated = true;
			}
        }
        
		/// <summary>
		/// Lists each entry of the current protocol's command table as four lines: name, sent
		/// command, reply and status. The table is DCON when useProtocol is 0 or less and Modbus
		/// otherwise, the same split the shutdown code uses.
		/// </summary>
		private void btnShowCmd_Click(object sender, System.EventArgs e)
		{
			lstEvent.Items.Clear();
			if (DeviceIO.useProtocol <= 0)
			{
				List<DCONReg> dcon_list = DeviceIO.ShowDCONTable();
				if (dcon_list.Count > 0)
				{
					foreach (DCONReg dcon in dcon_list)
					{
						lstEvent.Items.Add(dcon.cmdName);
						lstEvent.Items.Add("cmd = " + dcon.cmd);
						lstEvent.Items.Add("rec = " + dcon.rec);
						lstEvent.Items.Add("err = " + dcon.recStatus);
					}
				}
			}
			else
			{
				List<ModbusReg> mn_list = DeviceIO.ShowModbusTable();
				if (mn_list.Count > 0)
				{
					foreach(ModbusReg modbus in mn_list)
					{
						lstEvent.Items.Add(modbus.cmdName);
						lstEvent.Items.Add("cmd = " + modbus.cmd);
						lstEvent.Items.Add("rec = " + modbus.rec);
						lstEvent.Items.Add("err = " + modbus.recStatus);
					}
				}
			}
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{

			UpdateSummarize();
            
		}
        
		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{

			DeviceIO.SaveIOSummary();
		}

		/// <summary>
		/// Setting keyPressed lets UI_Activated pass its gate before five calls.
		/// </summary>
		private void frm708816_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			keyPressed = true;
		}
		
		/// <summary>
		/// Setting the shared flag also opens UI_Activated's gate; UI_Activated resets it
		/// afterwards.
		/// </summary>
		private void tabPWM_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Var.ui_activated=true;
		}

		/// <summary>
		/// Releases the designer's component container, if one was created, before the base form is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
	}
}
