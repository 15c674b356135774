/*
 * Reads and writes the alarm settings of an analog-input device from a form. UpdateAlarmConfig
 * sends each channel's alarm mode and its limits through AIProtocol over the shared gIO link, then
 * calls GetAlarmConfig so every box and combo shows what the device reports after the write.
 * GetAlarmConfig also enables or disables panelDO depending on whether any channel reported an
 * active mode. The ATM, rain, accumulated rain, lux and altitude channels are handled only when
 * uiCtrl.ID contains "DLW1100". GetAlarmDIOStatus copies the DO alarm-control bits into four
 * checkboxes, and SetAlarmColor paints an on/off indicator.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW11xx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Event handler that copies a Fahrenheit entry into its matching Celsius box. The sender's
        /// Tag selects the target box: "LoTF", "HiTF", "LoDF" or "HiDF". Any other tag changes
        /// nothing. Nothing changes either when the text is empty or fails either numeric check, so
        /// the Celsius box keeps its old value.
        /// </summary>
        private void TempFToC(object sender, EventArgs e)
        {
        	float celTemp = 0.0f;
        	
        	// The cast assumes this handler is attached only to TextBox controls.
        	TextBox txtBox = (TextBox)sender;
        	if(txtBox.Text != "" && Var.IsNumeric(txtBox.Text) && Document.IsNumber(txtBox.Text) )
        	{
	        	celTemp = Utility.FToC( Convert.ToSingle(txtBox.Text) );
	        	switch( txtBox.Tag.ToString() )
	        	{
	        		// The "000.00" format pads to three integer digits and two decimals, so 5.5
	        		// shows as "005.50" and -12.3 as "-012.30".
	        		case "LoTF": txtLLimitTempC.Text = celTemp.ToString("000.00"); break;
	        		case "HiTF": txtHLimitTempC.Text = celTemp.ToString("000.00"); break;
	        		case "LoDF": txtLLimitDewC.Text = celTemp.ToString("000.00"); break;
	        		case "HiDF": txtHLimitDewC.Text = celTemp.ToString("000.00"); break;
	        	}
        	}
        }
        
		/// <summary>
		/// Pushes every channel's alarm mode and limits from the form to the device, one channel at
		/// a time, and returns nothing. For each channel the mode command goes first, then the low
		/// limit and/or high limit. The last argument of SetSensorAlarmLimit gives the sensor type,
		/// and the level argument is 0 for low and 1 for high, matching the debug labels. Each
		/// call's result lands in err and is overwritten by the next call.
		/// </summary>
		private void UpdateAlarmConfig()
		{
			float aiAlarmLimit   = 0.0f;
            float aiAlarmLimLow  = 0.0f;
			short mode=0;
			// The letter is picked by the combo's SelectedIndex. Index 0 never reaches this array
			// because it takes the disable branch, so index 1 sends "M" and index 2 sends "L".
			string[] AlarmModeArray = {"D", "M", "L"};
			short err = -1;
			// A new CmdDebug is created before every command, so each one carries the label of the
			// command it accompanies.
			CmdDebug modeDebug=new CmdDebug("");

			// Combo index 0 disables the channel alarm. Any other index enables it with the
			// matching mode letter.
			mode = (short)cboModeWindSp.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChWindSpeed);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChWindSpeed, AlarmModeArray[mode]);
			}
			// Wind speed has only a high limit. A negative entry is clamped to 0 and written back
			// to the box, so the box shows what was sent: "-3" becomes "0".
			aiAlarmLimit = Utility.Str2Float(txtHLimitWindSp.Text);
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			if(aiAlarmLimit < 0) aiAlarmLimit = 0;
			txtHLimitWindSp.Text = aiAlarmLimit.ToString();
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChWindSpeed, 1, aiAlarmLimit, SensorType.WinSpeed);
			
			mode = (short)cboModeWindDir.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChWindDirect);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChWindDirect, AlarmModeArray[mode]);
			}
			// Wind direction sends both limits, low first. Each limit is clamped below at 0 and
			// echoed back to its box.
			aiAlarmLimLow = Utility.Str2Float(txtLLimitWindDir.Text);
			if(aiAlarmLimLow < 0) aiAlarmLimLow = 0;
			txtLLimitWindDir.Text = aiAlarmLimLow.ToString();
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChWindDirect, 0, aiAlarmLimLow, SensorType.WinDirect);
			aiAlarmLimit = Utility.Str2Float(txtHLimitWindDir.Text);
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			if(aiAlarmLimit < 0) aiAlarmLimit = 0;
			txtHLimitWindDir.Text = aiAlarmLimit.ToString();
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChWindDirect, 1, aiAlarmLimit, SensorType.WinDirect);
		
			// IndexOf matches "DLW1100" anywhere in the ID, so any longer ID that contains it also
			// gets these channels.
			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				mode = (short)cboModeATM.SelectedIndex;
				if(mode==0)
				{
					modeDebug=new CmdDebug("DisableAI_ChAlarm");
					err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChATM);
				}	
				else
				{
					modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
					err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChATM, AlarmModeArray[mode]);
				}
				aiAlarmLimLow = Utility.Str2Float(txtLLimitATM.Text);
				if(aiAlarmLimLow < 0) aiAlarmLimLow = 0;
	            // ATM limits are clamped to the range 0 to 1000. An entry of 1200 is sent and
	            // shown as 1000, and -5 becomes 0.
	            if(aiAlarmLimLow > 1000) aiAlarmLimLow = 1000;
				txtLLimitATM.Text = aiAlarmLimLow.ToString();
				modeDebug=new CmdDebug("Set_Low_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChATM, 0, aiAlarmLimLow, SensorType.ATM);
				aiAlarmLimit = Utility.Str2Float(txtHLimitATM.Text);
				if(aiAlarmLimit < 0) aiAlarmLimit = 0;
	            if(aiAlarmLimit > 1000) aiAlarmLimit = 1000;
				txtHLimitATM.Text = aiAlarmLimit.ToString();
				modeDebug=new CmdDebug("Set_High_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChATM, 1, aiAlarmLimit, SensorType.ATM);
			}
		
			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				mode = (short)cboModeRain.SelectedIndex;
				if(mode==0)
				{
					modeDebug=new CmdDebug("DisableAI_ChAlarm");
					err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChRain);
				}	
				else
				{
					modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
					err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChRain, AlarmModeArray[mode]);
				}
				// Rain intensity has only a high limit, clamped to 0 to 9999, so 12000 is sent and
				// shown as 9999.
				aiAlarmLimit = Utility.Str2Float(txtHLimitRain.Text);
				if(aiAlarmLimit < 0) aiAlarmLimit = 0;
	            if(aiAlarmLimit > 9999) aiAlarmLimit = 9999;
				txtHLimitRain.Text = aiAlarmLimit.ToString();
				modeDebug=new CmdDebug("Set_High_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChRain, 1, aiAlarmLimit, SensorType.RainInsensity);
			}
			
			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				mode = (short)cboModeAccuRain.SelectedIndex;
				if(mode==0)
				{
					modeDebug=new CmdDebug("DisableAI_ChAlarm");
					err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChAccuRain);
				}	
				else
				{
					modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
					err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChAccuRain, AlarmModeArray[mode]);
				}
				// Accumulated rain has only a high limit, and it is clamped only from below.
				aiAlarmLimit = Utility.Str2Float(txtHLimitAccuRain.Text);
				if(aiAlarmLimit < 0) aiAlarmLimit = 0;
				txtHLimitAccuRain.Text = aiAlarmLimit.ToString();
				modeDebug=new CmdDebug("Set_High_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChAccuRain, 1, aiAlarmLimit, SensorType.RainAmount);
			}
			
			mode = (short)cboModeHumid.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChHumid);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChHumid, AlarmModeArray[mode]);
			}
			// Humidity, temperature and dew-point limits are neither clamped nor written back.
			// When gIO.useProtocol is above 0, they are multiplied by 100 before sending: 45.5
			// becomes 4550. Otherwise the raw float goes out.
			aiAlarmLimit = Utility.Str2Float(txtHLimitHumid.Text);
			if(gIO.useProtocol>0) aiAlarmLimit *= 100;
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChHumid, 1, aiAlarmLimit, SensorType.Humidity);
			aiAlarmLimLow = Utility.Str2Float(txtLLimitHumid.Text);
			if(gIO.useProtocol>0) aiAlarmLimLow *= 100;
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChHumid, 0, aiAlarmLimLow, SensorType.Humidity);
		
			mode = (short)cboModeTempC.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChTempC);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChTempC, AlarmModeArray[mode]);
			}
			aiAlarmLimit = Utility.Str2Float(txtHLimitTempC.Text);
			if(gIO.useProtocol>0) aiAlarmLimit *= 100;
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChTempC, 1, aiAlarmLimit, SensorType.Temperature);
			aiAlarmLimLow = Utility.Str2Float(txtLLimitTempC.Text);
			if(gIO.useProtocol>0) aiAlarmLimLow *= 100;
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChTempC, 0, aiAlarmLimLow, SensorType.Temperature);
		
			// The Fahrenheit temperature channel is sent with SensorType.Temperature, like the
			// Celsius one. Only the channel number differs.
			mode = (short)cboModeTempF.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChTempF);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChTempF, AlarmModeArray[mode]);
			}
			aiAlarmLimit = Utility.Str2Float(txtHLimitTempF.Text);
			if(gIO.useProtocol>0) aiAlarmLimit *= 100;
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChTempF, 1, aiAlarmLimit, SensorType.Temperature);
			aiAlarmLimLow = Utility.Str2Float(txtLLimitTempF.Text);
			if(gIO.useProtocol>0) aiAlarmLimLow *= 100;
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChTempF, 0, aiAlarmLimLow, SensorType.Temperature);
		
			// The dew-point channels, both Celsius and Fahrenheit, also use SensorType.Temperature
			// with the same ×100 scaling rule.
			mode = (short)cboModeDewC.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChDewC);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChDewC, AlarmModeArray[mode]);
			}
			aiAlarmLimit = Utility.Str2Float(txtHLimitDewC.Text);
			if(gIO.useProtocol>0) aiAlarmLimit *= 100;
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChDewC, 1, aiAlarmLimit, SensorType.Temperature);
			aiAlarmLimLow = Utility.Str2Float(txtLLimitDewC.Text);
			if(gIO.useProtocol>0) aiAlarmLimLow *= 100;
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChDewC, 0, aiAlarmLimLow, SensorType.Temperature);
		
			mode = (short)cboModeDewF.SelectedIndex;
			if(mode==0)
			{
				modeDebug=new CmdDebug("DisableAI_ChAlarm");
				err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChDewF);
			}	
			else
			{
				modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
				err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChDewF, AlarmModeArray[mode]);
			}
			aiAlarmLimit = Utility.Str2Float(txtHLimitDewF.Text);
			if(gIO.useProtocol>0) aiAlarmLimit *= 100;
			modeDebug=new CmdDebug("Set_High_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChDewF, 1, aiAlarmLimit, SensorType.Temperature);
			aiAlarmLimLow = Utility.Str2Float(txtLLimitDewF.Text);
			if(gIO.useProtocol>0) aiAlarmLimLow *= 100;
			modeDebug=new CmdDebug("Set_Low_AlarmLimit");
			err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChDewF, 0, aiAlarmLimLow, SensorType.Temperature);

			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				mode = (short)cboLux.SelectedIndex;
				if(mode==0)
				{
					modeDebug=new CmdDebug("DisableAI_ChAlarm");
					err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChLux);
				}	
				else
				{
					modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
					err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChLux, AlarmModeArray[mode]);
				}
				// Lux limits are clamped below at 0 and echoed back. There is no upper bound.
				aiAlarmLimLow = Utility.Str2Float(txtLLimitLux.Text);
	            if(aiAlarmLimLow < 0) aiAlarmLimLow = 0;
				txtLLimitLux.Text = aiAlarmLimLow.ToString();
				modeDebug=new CmdDebug("Set_Low_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChLux, 0, aiAlarmLimLow, SensorType.Lux);
				aiAlarmLimit = Utility.Str2Float(txtHLimitLux.Text);
	            if(aiAlarmLimit < 0) aiAlarmLimit = 0;
	            txtHLimitLux.Text = aiAlarmLimit.ToString();
				modeDebug=new CmdDebug("Set_High_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChLux, 1, aiAlarmLimit, SensorType.Lux);
			}

			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				mode = (short)cboAlti.SelectedIndex;
				if(mode==0)
				{
					modeDebug=new CmdDebug("DisableAI_ChAlarm");
					err=AIProtocol.DisableAI_ChAlarm(gIO, ref modeDebug, ChAlti);
				}	
				else
				{
					modeDebug=new CmdDebug("EnableAI_ChAlarmMode");
					err=AIProtocol.EnableAI_ChAlarmMode(gIO, ref modeDebug, ChAlti, AlarmModeArray[mode]);
				}
				// Altitude limits are not clamped. The text still passes through Str2Float and
				// back, so the box shows the parsed number that was sent.
				aiAlarmLimLow = Utility.Str2Float(txtLLimitAlti.Text);
				txtLLimitAlti.Text = aiAlarmLimLow.ToString();
				modeDebug=new CmdDebug("Set_Low_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChAlti, 0, aiAlarmLimLow, SensorType.Altitude);
				aiAlarmLimit = Utility.Str2Float(txtHLimitAlti.Text);
				txtHLimitAlti.Text = aiAlarmLimit.ToString();
				modeDebug=new CmdDebug("Set_High_AlarmLimit");
				err=AIProtocol.SetSensorAlarmLimit(gIO, ref modeDebug, ChAlti, 1, aiAlarmLimit, SensorType.Altitude);
			}
						
            // Reading back last replaces the form's entries with the device's stored values and
            // re-evaluates whether panelDO is enabled.
            GetAlarmConfig();
		}
		
		
        /// <summary>
        /// Reads the alarm limits and mode of every channel from the device into the form. A
        /// control is updated only when its own read returns 0, so a failed read leaves the
        /// previous text or selection in place. The return value is the err of the final mode read
        /// only: altitude on DLW1100 IDs, the Fahrenheit dew-point channel otherwise. Earlier
        /// failures are not reported to the caller.
        /// </summary>
        public short GetAlarmConfig()
        {
			short err = 0;
			uint sensorStat = 0;
			byte[] lowHighByte = new byte[7];
			float aiAlarmLimLow=0,aiAlarmLimit=0;
			short mode=0;
			CmdDebug modeDebug=new CmdDebug("");
			// Becomes true as soon as any successfully read channel reports a non-zero mode.
			// Channels whose mode read failed do not count.
			bool hasChAlarmCfg=false;
			
			modeDebug=new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            // The limit comes back through the ref argument. Utility.ToSensorStr formats it
            // according to the sensor type before it goes into the box.
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref modeDebug, ChWindSpeed, 1, ref aiAlarmLimit, SensorType.WinSpeed);
            if(err==0)
            	txtHLimitWindSp.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.WinSpeed);
    		modeDebug=new CmdDebug("Get_WindSpeed_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChWindSpeed, ref mode);	
   			if(err==0)
   			{
   				// The device's mode value is used directly as the combo index, so it must be a
   				// valid item index of that combo. Setting SelectedIndex out of range throws
   				// ArgumentOutOfRangeException.
   				cboModeWindSp.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
   	
			modeDebug=new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref modeDebug, ChWindDirect, 0, ref aiAlarmLimLow, SensorType.WinDirect);
            if(err==0)
            	txtLLimitWindDir.Text=Utility.ToSensorStr(aiAlarmLimLow,SensorType.WinDirect);
			modeDebug=new CmdDebug("Get_WindDirect_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref modeDebug, ChWindDirect, 1, ref aiAlarmLimit, SensorType.WinDirect);
            if(err==0)
            	txtHLimitWindDir.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.WinDirect);
    		modeDebug=new CmdDebug("Get_WindDirect_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChWindDirect, ref mode);	
   			if(err==0)
   			{
   				cboModeWindDir.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
            
			// On read, ATM, rain and accumulated rain share one DLW1100 block, under the same ID
			// test as the separate blocks used when writing.
			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				modeDebug=new CmdDebug("Get_ATM_Low_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug,ChATM, 0, ref aiAlarmLimLow, SensorType.ATM);
	            if(err==0)
	            	txtLLimitATM.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.ATM);
				modeDebug=new CmdDebug("Get_ATM_High_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChATM, 1, ref aiAlarmLimit, SensorType.ATM);
	            if(err==0)
	            	txtHLimitATM.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.ATM);
	    		modeDebug=new CmdDebug("Get_ATM_ChAlarmMode");
	   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChATM, ref mode);	
	   			if(err==0)
	   			{
	   				cboModeATM.SelectedIndex=mode;
	   				if(mode!=0) hasChAlarmCfg=true;
	   			}
	   			
				modeDebug=new CmdDebug("Get_Rain_High_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChRain, 1, ref aiAlarmLimit, SensorType.RainInsensity);
	            if(err==0)
	            	txtHLimitRain.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.RainInsensity);
	    		modeDebug=new CmdDebug("Get_Rain_ChAlarmMode");
	   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChRain, ref mode);	
	   			if(err==0)
	   			{
	   				cboModeRain.SelectedIndex=mode;
	   				if(mode!=0) hasChAlarmCfg=true;
	   			}
			
				modeDebug=new CmdDebug("Get_AccuRain_High_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChAccuRain, 1, ref aiAlarmLimit, SensorType.RainAmount);
	            if(err==0)
	            	txtHLimitAccuRain.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.RainAmount);
	    		modeDebug=new CmdDebug("Get_AccuRain_ChAlarmMode");
	   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChAccuRain, ref mode);	
	   			if(err==0)
	   			{
	   				cboModeAccuRain.SelectedIndex=mode;
	   				if(mode!=0) hasChAlarmCfg=true;
	   			}
			}
			// Humidity is read high limit first, then low, then mode. No ×100 scaling is applied
			// here in this method.
			modeDebug=new CmdDebug("Get_Humidity_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChHumid, 1, ref aiAlarmLimit, SensorType.Humidity);
            if(err==0)
            	txtHLimitHumid.Text=Utility.ToSensorStr(aiAlarmLimit,SensorType.Humidity);
			modeDebug=new CmdDebug("Get_Humidity_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChHumid, 0, ref aiAlarmLimLow, SensorType.Humidity);
            if(err==0)
            	txtLLimitHumid.Text=Utility.ToSensorStr(aiAlarmLimLow,SensorType.Humidity);
    		modeDebug=new CmdDebug("Get_Humidity_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChHumid, ref mode);	
   			if(err==0)
   			{
   				cboModeHumid.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
			
			modeDebug=new CmdDebug("Get_Temperature_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChTempC, 1, ref aiAlarmLimit, SensorType.Temperature);
            if(err==0)
            	txtHLimitTempC.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Temperature);
			modeDebug=new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChTempC, 0, ref aiAlarmLimLow, SensorType.Temperature);
            if(err==0)
            	txtLLimitTempC.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Temperature);
    		modeDebug=new CmdDebug("Get_Temperature_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChTempC, ref mode);	
   			if(err==0)
   			{
   				cboModeTempC.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
   			
            // This read reuses the CmdDebug left from the Celsius mode read instead of creating a
            // new one.
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChTempF, 1, ref aiAlarmLimit, SensorType.Temperature);
            if(err==0)
            	txtHLimitTempF.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Temperature);
			modeDebug=new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChTempF, 0, ref aiAlarmLimLow, SensorType.Temperature);
            if(err==0)
            	txtLLimitTempF.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Temperature);
    		modeDebug=new CmdDebug("Get_Temperature_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChTempF, ref mode);	
   			if(err==0)
   			{
   				cboModeTempF.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
   			
			modeDebug=new CmdDebug("Get_Dew_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChDewC, 1, ref aiAlarmLimit, SensorType.Temperature);
            if(err==0)
            	txtHLimitDewC.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Temperature);
			modeDebug=new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChDewC, 0, ref aiAlarmLimLow, SensorType.Temperature);
            if(err==0)
            	txtLLimitDewC.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Temperature);
    		modeDebug=new CmdDebug("Get_Temperature_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChDewC, ref mode);	
   			if(err==0)
   			{
   				cboModeDewC.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
   			
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChDewF, 1, ref aiAlarmLimit, SensorType.Temperature);
            if(err==0)
            	txtHLimitDewF.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Temperature);
			modeDebug=new CmdDebug("Get_Dew_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChDewF, 0, ref aiAlarmLimLow, SensorType.Temperature);
            if(err==0)
            	txtLLimitDewF.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Temperature);
    		modeDebug=new CmdDebug("Get_Dew_ChAlarmMode");
   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChDewF, ref mode);	
   			if(err==0)
   			{
   				cboModeDewF.SelectedIndex=mode;
   				if(mode!=0) hasChAlarmCfg=true;
   			}
			
			// Lux and altitude each follow the same high, low, mode sequence, and only for DLW1100
			// IDs.
			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				modeDebug=new CmdDebug("Get_LUX_High_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChLux, 1, ref aiAlarmLimit, SensorType.Lux);
	            if(err==0)
	            	txtHLimitLux.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Lux);
				modeDebug=new CmdDebug("Get_ATM_Low_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChLux, 0, ref aiAlarmLimLow, SensorType.Lux);
	            if(err==0)
	            	txtLLimitLux.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Lux);
	    		modeDebug=new CmdDebug("Get_ATM_ChAlarmMode");
	   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChLux, ref mode);	
	   			if(err==0)
	   			{
	   				cboLux.SelectedIndex=mode;
	   				if(mode!=0) hasChAlarmCfg=true;
	   			}
	   		}

			if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
			{
				modeDebug=new CmdDebug("Get_ALTITUDE_High_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChAlti, 1, ref aiAlarmLimit, SensorType.Altitude);
	            if(err==0)
	            	txtHLimitAlti.Text=Utility.ToSensorStr(aiAlarmLimit, SensorType.Altitude);
				modeDebug=new CmdDebug("Get_ALTITUDE_Low_AlarmLimit");
	            err=AIProtocol.GetSensorAlarmLimit(gIO, ref modeDebug, ChAlti, 0, ref aiAlarmLimLow, SensorType.Altitude);
	            if(err==0)
	            	txtLLimitAlti.Text=Utility.ToSensorStr(aiAlarmLimLow, SensorType.Altitude);
	    		modeDebug=new CmdDebug("Get_ALTITUDE_ChAlarmMode");
	   			err=AIProtocol.GetAI_ChAlarmMode(gIO,ref modeDebug, ChAlti, ref mode);	
	   			if(err==0)
	   			{
	   				cboAlti.SelectedIndex=mode;
	   				if(mode!=0) hasChAlarmCfg=true;
	   			}
	   		}

			// panelDO is usable only when no channel reported an active alarm mode. One non-zero
			// mode on any channel disables the whole panel.
			if(hasChAlarmCfg)
				panelDO.Enabled=false;
			else
				panelDO.Enabled=true;
				
            return err;
        }
		
		/// <summary>
		/// Shows which DO channels are under alarm control by checking or clearing one checkbox per
		/// channel. Offline, it uses the stored OffLineDO value instead of querying the device. The
		/// checkboxes are touched only when the value was obtained with err 0.
		/// </summary>
		public short GetAlarmDIOStatus()
		{
			// Only four checkboxes exist, so the loop below needs gIO.module.doCh to be at most 4
			// and doBit to hold at least that many entries.
			CheckBox[] cKDO = { cKDO0, cKDO1, cKDO2, cKDO3};
			short err = 0;
			short numberDIO=0, alarmDIO=0, alarmControlDO=0;
			CmdDebug modeDebug=new CmdDebug("GetAlarmStatus_DIO");

			// activated stays false while the checkboxes are being changed and is set back to true
			// before returning, whether or not the read succeeded.
			activated = false;

			if(gIO.isOffline)
			{
				// The offline path forces err to 0 so the checkboxes are still refreshed from
				// OffLineDO.
				alarmControlDO = (short)OffLineDO;
				err = 0;
			}
			else
				err = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref modeDebug, ref numberDIO, ref alarmControlDO, ref alarmDIO);
			if(err==0)
			{
				// Casting through ushort first keeps the 16-bit pattern without sign extension: a
				// short of -1 becomes 65535 rather than 4294967295. The word and the DO channel
				// count go to Protocol.toBinary, and the loop then reads doBit per channel.
				Protocol.toBinary(  (uint)(ushort)alarmControlDO, gIO.module.doCh, doBit);
				for(int i=0; i<gIO.module.doCh; i++)
				{
					// Any positive bit entry checks the box, and zero clears it, so every checkbox
					// up to doCh is overwritten.
					if(doBit[i] > 0)
						cKDO[i].Checked = true;
					else
						cKDO[i].Checked = false;
				}
			}                
			
			activated = true;
			
			return err;
		}
		         
        /// <summary>
        /// Paints a filled circle over the whole PictureBox in the configured alarm-on or alarm-off
        /// color, built from the R, G and B parts of Var.alarmOnColor or Var.alarmOffColor. Drawing
        /// goes straight to the control through CreateGraphics, so it is not kept when the control
        /// repaints itself.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
	    {
		    SolidBrush myBrush;
		    Graphics g;

		    if(onStatus)
		    {
		    	myBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
		    	g = pBox.CreateGraphics();				
		    	g.FillEllipse(myBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
			}
			else
		    {
		    	myBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
		    	g = pBox.CreateGraphics();				
		    	g.FillEllipse(myBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
			}
			// Both branches assign the brush and the Graphics, so both can be disposed here
			// unconditionally once the ellipse is drawn.
			myBrush.Dispose();
			g.Dispose();
			
	    }
    }
}
