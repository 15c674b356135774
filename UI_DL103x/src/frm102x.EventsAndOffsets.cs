/*
 * Handles the calibration-offset, alarm-latch and lifecycle controls of the module form. Offset
 * buttons read the current value from a text box, step it by an amount chosen by a radio button,
 * and send it with AIProtocol.SetSensorOffset over gIO. On success the matching Get method reads
 * the offset back, so the box shows what the module holds. Setting handlers raise Var.waitFlag and
 * proceed only when Var.waitReady() agrees; tmrRefresh_Tick skips its monitor pass while the flag
 * is up. Load and UIRefresh read configuration and each applicable offset in sequence, and closing
 * coordinates with timer1 through gIO.updateFinished, runFlag and canShutdown.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frm102x : System.Windows.Forms.Form
	{
        private void btnHumidityDown_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				double offset = Convert.ToDouble(txtHumidityOffset.Text);
				if(rdo1th.Checked) offset--;
				else offset -= 0.1;
				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetHumidityOffset");
				iret = AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, SensorType.Humidity);
				if(iret == IOerr.SUCCESS) 
				{
					// Reads the value back from the module instead of displaying the computed one,
					// so the box shows what the device accepted.
					GetHumidityOffset();
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
        }

        /// <summary>
        /// Raises the temperature offset by 1 with rdo1th checked, otherwise by 0.1, sends it for
        /// SensorType.Temperature and then re-reads it into txtTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);
				if(rdo1th.Checked) offset++;
				else offset += 0.1;
				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetHumidityOffset");
				AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, SensorType.Temperature);
				if(iret == IOerr.SUCCESS) 
				{
					GetTemperatureOffset();
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
        }

        /// <summary>
        /// Reads the temperature offset and formats it into txtTemperatureOffset. On a failed read
        /// the box keeps its previous text. It does not touch Var.waitFlag itself, so it relies on
        /// its caller for that.
        /// </summary>
        private void GetTemperatureOffset()
        {
			short iret = 0;
			double offset = 0;
			CmdDebug cdebug = new CmdDebug("GetTemperatureOffset");
			iret = AIProtocol.GetSensorOffset(gIO,ref cdebug, ref offset, SensorType.Temperature);
			if(iret == IOerr.SUCCESS) 
			{
				txtTemperatureOffset.Text = Utility.Double2Str(offset,3,2);
			}
        }

        /// <summary>
        /// Mirror of btnTemperatureUp_Click: subtracts 1 or 0.1 depending on rdo1th, so 2.5 becomes
        /// 1.5 or 2.4.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);
				if(rdo1th.Checked) offset--;
				else offset -= 0.1;

				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetHumidityOffset");
				AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, SensorType.Temperature);
				if(iret == IOerr.SUCCESS) 
				{
					GetTemperatureOffset();
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
        }

        /// <summary>
        /// Shared Click handler for the high-alarm latch buttons. The button's Tag selects the
        /// channel, and ClearAI_AlarmLatch is called with 1 and that channel. A Tag missing from
        /// the switch sends nothing, and each button wired here must carry a Tag because it is read
        /// before any check.
        /// </summary>
        private void Clear_High_Latch(object sender, System.EventArgs e)
        {
			string tag = ((Button)sender).Tag.ToString();
			short iret = 0;
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				CmdDebug cdebug = new CmdDebug("");
				switch(tag)
				{
					// The PM and particle-count tags all log under the same CmdDebug name and
					// differ only in the channel passed.
					case "PM": 
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPM25); break;
					case "PM1":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPM1); break;
					case "PM10":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPM10); break;
					case "Cnt0":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt0); break;
					case "Cnt1":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt1); break;
					case "Cnt2":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt2); break;
					case "Cnt3":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt3); break;
					case "Cnt4":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt4); break;
					case "Cnt5":
						cdebug = new CmdDebug("Clear_PM_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChPCnt5); break;
					case "CO": 
						cdebug = new CmdDebug("Clear_CO_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChCO); break;
					case "CO2": 
						cdebug = new CmdDebug("Clear_CO2_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChCO2); break;
					case "Humidity": 
						cdebug = new CmdDebug("Clear_Humidity_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChHumid); break;
					case "TemperatureC": 
						cdebug = new CmdDebug("Clear_Temperature_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChTempC); break;
					case "TemperatureF": 
						cdebug = new CmdDebug("Clear_Temperature_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChTempF); break;
					case "DewC": 
						cdebug = new CmdDebug("Clear_Dew_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChDewC); break;
					case "DewF": 
						cdebug = new CmdDebug("Clear_Dew_High_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 1, ChDewF); break;
				}
			}
			Var.waitFlag = false;
        }

        /// <summary>
        /// Counterpart of Clear_High_Latch for low-alarm latches, passing 0 instead of 1. Only the
        /// humidity, temperature and dew tags are handled, so any other Tag sends nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, System.EventArgs e)
        {
			string tag = ((Button)sender).Tag.ToString();
			short iret = 0;
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				CmdDebug cdebug = new CmdDebug("");
				switch(tag)
				{
					case "Humidity": 
						cdebug = new CmdDebug("Clear_Humidity_Low_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 0, ChHumid); break;
					case "TemperatureC": 
						cdebug = new CmdDebug("Clear_Temperature_Low_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 0, ChTempC); break;
					case "TemperatureF": 
						cdebug = new CmdDebug("Clear_Temperature_Low_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 0, ChTempF); break;
					case "DewC": 
						cdebug = new CmdDebug("Clear_Dew_Low_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref  cdebug, 0, ChDewC); break;
					case "DewF": 
						cdebug = new CmdDebug("Clear_Dew_Low_Latch");
						iret = AIProtocol.ClearAI_AlarmLatch(gIO,ref cdebug, 0, ChDewF); break;
				}
			}
			Var.waitFlag = false;
		}

        /// <summary>
        /// Hides the buzzer time box and its seconds label only for index 1. Every other index,
        /// including -1 when nothing is selected, shows them.
        /// </summary>
        private void cboBuzzerMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cboBuzzerMode.SelectedIndex == 1)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
            }
        }

        /// <summary>
        /// Shared sender for the PM offset buttons. It sends the already-stepped value for the
        /// given type and, on success, re-reads it through GetPMOffset so the matching box updates.
        /// </summary>
        private void SetPMOffset(SensorType type, double offset)
        {
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetPMOffset");
				iret = AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, type);
				if(iret == IOerr.SUCCESS) 
				{
					GetPMOffset(type);
				}
			}
			Var.waitFlag = false;
        }

        /// <summary>
        /// Routes the read value to the box for PM25, PM1 or PM10. Any other SensorType is still
        /// read from the module but shown nowhere.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
			short iret = 0;
			double offset = 0;
			CmdDebug cdebug = new CmdDebug("");
			iret = AIProtocol.GetSensorOffset(gIO,ref cdebug, ref offset, type);
			if(iret == IOerr.SUCCESS) 
			{
				switch(type)
				{
					case SensorType.PM25:
						txtPMOffset.Text = Utility.Double2Str(offset,3,0);
						break;
					case SensorType.PM1:
						txtPM1Offset.Text = Utility.Double2Str(offset,3,0);
						break;
					case SensorType.PM10:
						txtPM10Offset.Text = Utility.Double2Str(offset,3,0);
						break;
				}
			}
        }

		/// <summary>
		/// Steps the PM2.5 offset by 10 when rdo10 is checked, otherwise by 1, so 20 becomes 30 or
		/// 21. The text is parsed here, before SetPMOffset raises the wait flag, so an unparsable
		/// box throws before Var.waitFlag is touched.
		/// </summary>
		private void btnPM_Up_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPMOffset.Text);
			if(rdo10.Checked) offset+=10;
			else offset++;
			SetPMOffset(SensorType.PM25,offset);
		}

		/// <summary>
		/// Decrement counterpart: 20 becomes 10 or 19 depending on rdo10.
		/// </summary>
		private void btnPM_Down_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPMOffset.Text);
			if(rdo10.Checked) offset-=10;
			else offset--;
			SetPMOffset(SensorType.PM25,offset);
		}

		/// <summary>
		/// Same 10-or-1 stepping as btnPM_Up_Offset_Click, applied to the PM1 box and sensor type.
		/// </summary>
		private void btnPM1_Up_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPM1Offset.Text);
			if(rdo10.Checked) offset+=10;
			else offset++;
			SetPMOffset(SensorType.PM1,offset);
		}

		private void btnPM1_Down_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPM1Offset.Text);
			if(rdo10.Checked) offset-=10;
			else offset--;
			SetPMOffset(SensorType.PM1,offset);
		}

		/// <summary>
		/// The PM10 pair follows the same stepping rule on txtPM10Offset.
		/// </summary>
		private void btnPM10_Up_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPM10Offset.Text);
			if(rdo10.Checked) offset+=10;
			else offset++;
			SetPMOffset(SensorType.PM10,offset);
		}

		private void btnPM10_Down_Offset_Click(object sender, System.EventArgs e)
		{
			double offset = Convert.ToDouble(txtPM10Offset.Text);
			if(rdo10.Checked) offset-=10;
			else offset--;
			SetPMOffset(SensorType.PM10,offset);
		}

		/// <summary>
		/// One handler serves both CO2 buttons. A Tag of "0" means up and any other Tag means down,
		/// with a step of 10 or 1 from rdo10, so 400 becomes 410 or 401 going up, and 390 or 399
		/// going down. Parsing sits inside the try, so a conversion error still clears
		/// Var.waitFlag.
		/// </summary>
		private void SetCO2Offset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				double offset = Convert.ToDouble(txtCO2Offset.Text);
				string tag = ((Button)sender).Tag.ToString();
				if(tag == "0"){
					if(rdo10.Checked) offset+=10;
					else offset++;
				}else{
					if(rdo10.Checked) offset-=10;
					else offset--;
				}
				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetCO2Offset");
				iret = AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, SensorType.CO2);
				if(iret == IOerr.SUCCESS) 
				{
					GetCO2Offset();
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
		}

		/// <summary>
		/// Reads the CO2 offset and formats it into txtCO2Offset only on success.
		/// </summary>
		private void GetCO2Offset()
		{
			short iret = 0;
			double offset = 0;
			CmdDebug cdebug = new CmdDebug("");
			iret = AIProtocol.GetSensorOffset(gIO,ref cdebug, ref offset, SensorType.CO2);
			if(iret == IOerr.SUCCESS) 
			{
				txtCO2Offset.Text = Utility.Double2Str(offset,3,0);
			}
		}

		/// <summary>
		/// Same Tag and step rules as SetCO2Offset, applied to txtCOOffset and SensorType.CO.
		/// </summary>
		private void SetCOOffset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				double offset = Convert.ToDouble(txtCOOffset.Text);
				string tag = ((Button)sender).Tag.ToString();
				if(tag == "0"){
					if(rdo10.Checked) offset+=10;
					else offset++;
				}else{
					if(rdo10.Checked) offset-=10;
					else offset--;
				}
				short iret = 0;
				CmdDebug cdebug = new CmdDebug("SetCOOffset");
				iret = AIProtocol.SetSensorOffset(gIO,ref cdebug, offset, SensorType.CO);
				if(iret == IOerr.SUCCESS) 
				{
					GetCOOffset();
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
		}

		private void GetCOOffset()
		{
			short iret = 0;
			double offset = 0;
			CmdDebug cdebug = new CmdDebug("");
			iret = AIProtocol.GetSensorOffset(gIO,ref cdebug, ref offset, SensorType.CO);
			if(iret == IOerr.SUCCESS) 
			{
				txtCOOffset.Text = Utility.Double2Str(offset,3,0);
			}
		}

		/// <summary>
		/// Reloads the whole form from the module. Except under ModbusTCP, ioConfig.GetConfig first
		/// refreshes gIO by ref, so LoadConfig then works from the updated object. The method
		/// continues with system data, the offset boxes, power-on/safe values, watchdog and alarm
		/// settings, and the summary.
		/// </summary>
		public void UIRefresh()
		{
			byte dio = 0;
			byte value = 0;
			if (gIO.isRemote)
			{
				// Only the remote case retitles the window here. Firmware prints as four uppercase
				// hex digits, so 0x1A2 shows as 01A2.
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			}
			if (gIO.useProtocol != IOConst.PROTOCOL_MODBUSTCP)
			{
				ioConfig.GetConfig(ref gIO,ref useTT, ref useFF);
			}
			LoadConfig(gIO);
			LoadSystem();
			GetTemperatureOffset();
			GetHumidityOffset();
			GetPMOffset(SensorType.PM25);
			GetPMOffset(SensorType.PM1);
			GetPMOffset(SensorType.PM10);
			// Gas offsets are read only when uiCtrl.ID contains the matching substring, and the
			// first matching branch wins. The third branch reads both offsets. frm102x_Load
			// accepts one more substring each for the CO2-only and CO-only branches.
			if (uiCtrl.ID.IndexOf("DL1022") >= 0)
				GetCO2Offset();
			else if (uiCtrl.ID.IndexOf("DL1021") >= 0)
				GetCOOffset();
			else if (uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
			{
				GetCO2Offset();
				GetCOOffset();
			}
			GetPowerOnSafeConfig();
			wdt.GetWDTConfig();
			GetAlarmConfig();
			summary.UpdateSummarize();
		}
		
		/// <summary>
		/// Runs only for protocols numbered below PROTOCOL_MODBUS. It writes the queued offline
		/// commands to an .ini file in Document.searchResultPath, named from
		/// Utility.ToIOParameter(gIO). The file is written in overwrite mode: the comments marker,
		/// the OffLineIO.INIComment lines, a TOTAL entry, then one title=command line per queued
		/// command.
		/// </summary>
		public void SaveOffCmd()
		{
			if(gIO.useProtocol < IOConst.PROTOCOL_MODBUS)
			{
				string parameterDir = Document.searchResultPath;
				string parameterFile = Utility.ToIOParameter( gIO ) + ".ini";
				Log parameter = new Log(parameterDir, parameterFile);

				parameter.OpenOverwrite(IOConst.INI_SYSTEM);

				List<string> UIVal = new List<string>();
				UIVal.Add(IOConst.INI_COMMENTS);
				foreach (string comment in OffLineIO.INIComment)
				{
					UIVal.Add(comment);
				}
				// TOTAL is hexadecimal without padding, so 26 commands give TOTAL=1A.
				UIVal.Add("TOTAL="+ string.Format("{0:X}",gIO.offlineCmdList.Count));
				int i = 0;
				foreach (string command in gIO.offlineCmdList)
				{
					// offlineTitleList is indexed in step with offlineCmdList, so it needs at
					// least as many entries; the i-th title labels the i-th command.
					UIVal.Add(string.Format("{0}={1}",gIO.offlineTitleList[i],command));
					i++;
				}
				parameter.Overwrite(UIVal);
			}
		}
		
		/// <summary>
		/// Writes straight to a control, so it has to be called on the UI thread.
		/// </summary>
		public void OnUpdateMessage(string msg)
		{
			this.statusBar.Text = msg;
		}
		#region tabControl
        /// <summary>
        /// Builds the form on first show. It removes the About tab and loads the UI text, saving
        /// the English set only once because gIO.LangSaved is raised first. It then reads
        /// configuration and offsets, sets the title for remote, offline or live use, and places
        /// btnSetting.
        /// </summary>
        private void frm102x_Load(object sender, System.EventArgs e)
        {
			tabAI.Controls.Remove(tbAbout);
			uiCtrl.GetUIText();
			if(!gIO.LangSaved)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
			LoadConfig(gIO);
			LoadSystem();
			GetTemperatureOffset();
			GetHumidityOffset();
			GetPMOffset(SensorType.PM25);
			GetPMOffset(SensorType.PM1);
			GetPMOffset(SensorType.PM10);
			if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0)
				GetCO2Offset();
			else if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("CL221") >= 0)
				GetCOOffset();
			else if (uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
			{
				GetCO2Offset();
				GetCOOffset();
			}
			GetAlarmConfig();
			GetPowerOnSafeConfig();
			// The IP and port prefix appears only for ModbusTCP and only in the live-connection
			// title.
			string ip = string.Empty;
			if (gIO.useProtocol == IOConst.PROTOCOL_MODBUSTCP)
				ip = gIO.IP + "["+ gIO.tcpPort + "] ";
			if (gIO.isRemote)
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			else if (gIO.isOffline && !gIO.isRemote)
				this.Text = uiCtrl.ID + " [Offline Configuration]";
			else
				this.Text = ip + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
			summary.UpdateSummarize();
			// Both step radio buttons start checked, so the default steps are 10 for PM and gas
			// offsets and 1 for temperature and humidity.
			rdo10.Checked = true;
			rdo1th.Checked = true;
			
			// In remote mode on a module without ru87K, btnSetting moves from the configuration
			// tab onto the form beside btnExit and is relabelled, and an iniComment control is
			// placed to its right. In every other case it stays on the tab, 30 pixels in from the
			// right and bottom.
			if (!gIO.module.ru87K)
			{
				if (gIO.isRemote)
				{
					tbConfiguration.Controls.Remove(btnSetting);
					this.Controls.Add(btnSetting);
					btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
					btnSetting.Text = "Write Configurations to I/O Module";
					iniCtrl = new iniComment(gIO);
					this.Controls.Add(iniCtrl);
					iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
					iniCtrl.Height = btnSetting.Height + 10;
					iniCtrl.AdjustUI(btnSetting);
				}
				else
				{
					btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30,
					tbConfiguration.Bottom - btnSetting.Height - 30);
				}
			}
			else
			{
				btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30,
				tbConfiguration.Bottom - btnSetting.Height - 30);
			}
			btnSetting.Height = btnExit.Height;
			// With doModel set, polling starts at 2000 ms; tmrRefresh_Tick later replaces that
			// interval with the measured loop time.
			if(gIO.doModel){
				tmrRefresh.Enabled = true;
				tmrRefresh.Interval = 2000;
			}
        }
		#endregion

		/// <summary>
		/// Restores a minimized or maximized window and brings it forward. gotFocus is set from the
		/// fifth call onward, or earlier once mouse movement or a tab switch has flagged activity,
		/// and a pending Var.ui_activated is consumed.
		/// </summary>
		public void UI_Activated()
		{
			{
				if(this.WindowState != System.Windows.Forms.FormWindowState.Normal)
				{
					this.Show();
					this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				this.Activate();
				this.Focus();
			}
			updateCount++;
			if (updateCount >= 5 || keyPressed || Var.ui_activated)
			{
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		/// <summary>
		/// frmActivated limits this to the first activation, so regaining focus later neither
		/// raises the activate event again nor starts a second RunMonitor.
		/// </summary>
		private void frm102x_Activated(object sender, System.EventArgs e)
		{
			if(!this.frmActivated)
			{
				EventCenter.OnActivateUIEvent(gIO);
				this.frmActivated = true;
				this.activated = true;
				this.runFlag = true;
				this.RunMonitor();
			}
		}

		/// <summary>
		/// Completes a deferred close. Once gIO.updateFinished is true it tells gIO to quit, stops
		/// the run loop, saves a protocol pool in debug mode, sets canShutdown and disables itself;
		/// until then each tick only counts.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			waitTicks++;
			if(gIO.updateFinished)
			{	
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					// The two protocol tests are complementary, so exactly one pool is saved: the
					// Modbus pool for Modbus protocols, the other pool for lower-numbered ones.
					if(gIO.useProtocol >= IOConst.PROTOCOL_MODBUS)
					{
						if(!gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true, false);
						}
						else
						{
							gIO.SaveModbusPool(true, false);
						}
					}
					if(gIO.useProtocol < IOConst.PROTOCOL_MODBUS)
					{
						gIO.SaveDCONPool(true, false);
					}
				}
				activated = false;
				updateFinished = true;
                canShutdown = true;
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Stops the monitor loop and waits 100 ms. If the update has finished, it performs the
		/// same shutdown as timer1_Tick and waits again. On a second confirmation it also
		/// unsubscribes the EventCenter handlers, with the config and exception handlers only under
		/// doModel. Otherwise it enables timer1 to finish later, and the close itself is never
		/// cancelled.
		/// </summary>
		private void frm102x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag = false;
			gIO.hasFinishFirstUpdate = false;
			System.Threading.Thread.Sleep(100);
			waitTicks++;
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					if(gIO.useProtocol >= IOConst.PROTOCOL_MODBUS)
					{
						if(!gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true, false);
						}
						else
						{
							gIO.SaveModbusPool(true, false);
						}
					}
					if(gIO.useProtocol < IOConst.PROTOCOL_MODBUS)
					{
						gIO.SaveDCONPool(true, false);
					}
				}
				System.Threading.Thread.Sleep(100);
				if (gIO.updateFinished)
				{
					activated = false;
					updateFinished = true;
					canShutdown = true;
					// A new delegate over the same target and method compares equal to the
					// subscribed one, so this removes the earlier subscription.
					EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

					if (gIO.doModel)
					{
						EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
						EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
					}
				}
			}
			else
				timer1.Enabled = true;
		}
		#region btnCovert
        /// <summary>
        /// When the box text is non-empty and passes both numeric checks, converts it with
        /// Utility.CToF. The result goes to the Fahrenheit box chosen by the sender's Tag, and an
        /// unknown Tag writes nothing. The "000.00" format pads, so 77 prints as 077.00 and -5 as
        /// -005.00.
        /// </summary>
        private void TempCToF(object sender, System.EventArgs e)
        {
            float fTmp = 0f;
            TextBox txtBox = (TextBox)sender;
            if (txtBox.Text != "" && Var.IsNumeric(txtBox.Text) && Document.IsNumber(txtBox.Text))
            {
                float tCti = Utility.CToF(Convert.ToSingle(txtBox.Text));
                string tag = txtBox.Tag.ToString();
                switch (tag)
                {
                    case "LoTC":
                        txtLLimitTempF.Text = tCti.ToString("000.00");
                        break;
                    case "HiTC":
                        txtHLimitTempF.Text = tCti.ToString("000.00");
                        break;
                    case "LoDC":
                        txtLLimitDewF.Text = tCti.ToString("000.00");
                        break;
                    case "HiDC":
                        txtHLimitDewF.Text = tCti.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// Reverse of TempCToF for the Fahrenheit boxes, writing the Celsius value with the same
        /// padded format.
        /// </summary>
        private void TempFToC(object sender, System.EventArgs e)
        {
            float fTmp = 0f;
            TextBox txtBox = (TextBox)sender;
            if (txtBox.Text != "" && Var.IsNumeric(txtBox.Text) && Document.IsNumber(txtBox.Text))
            {
                float tCti = Utility.FToC(Convert.ToSingle(txtBox.Text));
                string tag = txtBox.Tag.ToString();
                switch (tag)
                {
                    case "LoTF":
                        txtLLimitTempC.Text = tCti.ToString("000.00");
                        break;
                    case "HiTF":
                        txtHLimitTempC.Text = tCti.ToString("000.00");
                        break;
                    case "LoDF":
                        txtLLimitDewC.Text = tCti.ToString("000.00");
                        break;
                    case "HiDF":
                        txtHLimitDewC.Text = tCti.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// The four mode handlers keep each C/F combo pair on one index. Assigning a ComboBox the
        /// index it already has raises no new SelectedIndexChanged, so the mutual updates stop
        /// after one round.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex;
		}

        private void cboModeTempF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex;
		}

        private void cboModeDewC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex;
		}

        private void cboModeDewF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex;
        }
		#endregion
		/// <summary>
		/// Any mouse movement over the form counts as activity for UI_Activated.
		/// </summary>
		void frm102x_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			keyPressed = true;
		}

		/// <summary>
		/// A tab switch sets Var.ui_activated, which the next UI_Activated call consumes.
		/// </summary>
		void tabAI_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Var.ui_activated = true;
		}

		/// <summary>
		/// Runs one monitor pass per tick unless a device command holds Var.waitFlag or
		/// gIO.stopUpdate is set. It then sets the next interval to the last loop time plus 100 ms,
		/// so a 350 ms loop gives a 450 ms interval.
		/// </summary>
		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			if(!Var.waitFlag)
			{
				Var.canUpdate = false;
				if (! gIO.stopUpdate)
				{
					RunMonitor();
					Var.maxLooptime = gIO.oneLoopTime + 100;
					tmrRefresh.Interval = (int)(Var.maxLooptime);
				}
			}
		}

	    private void SetNH3Offset(object sender, System.EventArgs e)
	    {
	    }

		/// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components only on an explicit Dispose, not during
            // finalization, then lets Form release the window.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
