/*
 * Sends the alarm settings entered on the form to the connected logger through AIProtocol, one
 * sensor channel at a time, and then calls GetAlarmConfig. For each channel, the mode combo box
 * decides whether the channel alarm is disabled (selection 0) or enabled with a mode letter taken
 * from strAlarmMode. The limit text boxes are then parsed and sent as a high limit (level 1).
 * Humidity, temperature and dew point channels also get a low limit (level 0). Substring tests on
 * uiCtrl.ID decide which of the CO2/CO, TVOC and NH3 channels are written, and the switch on the
 * same ID decides which check boxes map to which buzzer enable bits. Each result goes into ret and
 * nothing branches on it, so every call is attempted whatever the earlier ones returned.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
	public partial class frmDL103x : System.Windows.Forms.Form
	{
		/// <summary>
		/// Performs the whole write sequence in a fixed order: optional gas channels, then
		/// humidity, the four temperature and dew point channels, the three PM mass channels and
		/// the six particle count channels, and finally the buzzer enable mask and the buzzer
		/// interval.
		/// </summary>
		private void UpdateAlarmConfig()
		{
			float   fValue=0.0F, fLowLimit=0.0F;
			short   modeIndex=0;
			// Indexed directly by a mode combo box's SelectedIndex. Selection 0 takes the disable
			// path instead, so only "M" (index 1) and "L" (index 2) are ever sent. The mode combo
			// boxes are therefore expected to offer exactly three entries in this order.
			string[] strAlarmMode = { "D", "M", "L" };
			short ret=-1;
			// Default check box order, identical to the DL1038 list below. Array position i
			// becomes bit i of the buzzer enable mask built near the end of the method, so the
			// order of these entries is significant.
			CheckBox[] ckAIAlarm={ ckCO, ckHCO2, ckTVOC, 
				ckHPM25, ckHHum, ckHTemC, ckHTemF, 
				ckHDewC, ckHDewF, ckHPM1, 
				ckHPM10, ckHPMCnt0, ckHPMCnt1, 
				ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, 
				ckHPMCnt5};
			                          		
			// Placeholder only. Each protocol call below gets a fresh CmdDebug labelled with the
			// operation it performs, passed by ref.
			CmdDebug cmd = new CmdDebug("");
			int i;
			
			//=========================================
			switch(uiCtrl.ID)
			{
				// IDs not listed in any case keep the 17-entry default array above.
				case "DL-1038":
				case "DL-1038E":
				case "DL-1038WF":
				case "DL1038":
				case "DL1038E":
				case "DL1038WF":
					ckAIAlarm = new CheckBox[]{ ckCO, ckHCO2, ckTVOC, 
						ckHPM25, ckHHum, ckHTemC, ckHTemF, 
						ckHDewC, ckHDewF, ckHPM1, 
						ckHPM10, ckHPMCnt0, ckHPMCnt1, 
						ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, 
						ckHPMCnt5};
					break;
				case "DL-1028":
				case "DL-1028E":
				case "DL-1028-WF":
				case "CL228":
				case "CL228WF":
				case "CL-228":
				case "CL-228-WF":
				case "DL1028":
				case "DL1028E":
				case "DL1028WF":
					// This list has 15 entries and starts at TVOC, so for these models bit 0 of
					// the buzzer mask refers to TVOC rather than CO.
					ckAIAlarm = new CheckBox[]{ ckTVOC, 
						ckHPM25, ckHHum, ckHTemC, ckHTemF, 
						ckHDewC, ckHDewF, ckHPM1, 
						ckHPM10, ckHPMCnt0, ckHPMCnt1, 
						ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, 
						ckHPMCnt5 };
					break;
				case "CL225":
				case "CL225WF":
				case "CL-225":
				case "CL-225-WF":
					// Same length as the DL-1028 list, but position 0 is NH3, so bit 0 of the
					// buzzer mask refers to the NH3 alarm on these models.
					ckAIAlarm = new CheckBox[]{ ckNH3, 
						ckHPM25, ckHHum, ckHTemC, ckHTemF, 
						ckHDewC, ckHDewF, ckHPM1, 
						ckHPM10, ckHPMCnt0, ckHPMCnt1, 
						ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, 
						ckHPMCnt5};
					break;
			}		
			//=========================================                                                	

			if( uiCtrl.ID.IndexOf("DL1038")>=0 )
			{
				//---------------------------------				
				modeIndex = (short)cboModeCO2.SelectedIndex;
		
				// This block runs only when the ID contains "DL1038". IndexOf is an exact,
				// case-sensitive match: "DL1038WF" matches, but "DL-1038" does not, so hyphenated
				// IDs skip the CO2 and CO writes even though the switch above matched them.
				if( modeIndex==0 )
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO2);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO2, strAlarmMode[modeIndex]);
				}
				//---------------------------------
				fValue = Utility.Str2Float(txtHLimitCO2.Text);
				cmd = new CmdDebug("Set_High_AlarmLimit");
				// The short argument selects the limit: 1 is the high limit and 0 the low limit.
				// CO2 and CO get only a high limit.
				ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO2, (short)1, fValue, SensorType.CO2);
	
				//---------------------------------				
				modeIndex = (short)cboModeCO.SelectedIndex;
		
				if( modeIndex==0 )
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO, strAlarmMode[modeIndex]);
				}
				//---------------------------------
				fValue = Utility.Str2Float(txtHLimitCO.Text);
				cmd = new CmdDebug("Set_High_AlarmLimit");
				ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO, (short)1, fValue, SensorType.CO);
			}
			//---------------------------------
			if( uiCtrl.ID.IndexOf("CL225") < 0 )
			{
				// TVOC is written for every ID that does not contain "CL225", DL1038 models
				// included. This test and the NH3 test below are exact opposites, so exactly one
				// of the two channels is written.
				modeIndex = (short)cboModeTVOC.SelectedIndex;
		
				if( modeIndex==0 )
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTVOC);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTVOC, strAlarmMode[modeIndex]);
				}
				//---------------------------------
				fValue = Utility.Str2Float(txtHLimitTVOC.Text);
				cmd = new CmdDebug("Set_High_AlarmLimit");
				ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTVOC, (short)1, fValue, SensorType.TVOC);
			}
			//=========================================
			if( uiCtrl.ID.IndexOf("CL225") >= 0 )
			{
				//---------------------------------				
				modeIndex = (short)cboModeNH3.SelectedIndex;
				// NH3 is written only for IDs containing "CL225", which covers "CL225WF" but not
				// "CL-225" or "CL-225-WF".
				if( modeIndex==0 )
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChNH3);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChNH3, strAlarmMode[modeIndex]);
				}
				//---------------------------------
				fValue = Utility.Str2Float(txtHLimitNH3.Text);
				cmd = new CmdDebug("Set_High_AlarmLimit");
				ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChNH3, (short)1, fValue, SensorType.NH3);
			}
			//=========================================			
			//---------------------------------				
			modeIndex = (short)cboModeHumid.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChHumid);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChHumid, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitHumid.Text);
			// When gIO.useProtocol is above zero, the typed value is scaled by 100 before sending.
			// For example, 45.5 becomes 4550. The same scaling is applied to the low limit and to
			// all four temperature and dew point channels. It is never applied to the gas, PM or
			// particle count limits.
			if( gIO.useProtocol > 0 )
				fValue = fValue*100;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, (short)1, fValue, SensorType.Humidity);

			// Humidity, temperature and dew point are the only channels that also receive a low
			// limit. It is sent after the high limit for the same channel.
			fLowLimit = Utility.Str2Float(txtLLimitHumid.Text);
			if( gIO.useProtocol > 0 )
				fLowLimit = fLowLimit*100;
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, (short)0, fLowLimit, SensorType.Humidity);
 			
 			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModeTempC.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempC);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempC, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitTempC.Text);
			if( gIO.useProtocol > 0 )
				fValue = fValue*100;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			// The Fahrenheit and dew point channels below are also sent with
			// SensorType.Temperature. They differ only in channel number and source text boxes.
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, (short)1, fValue, SensorType.Temperature);

			fLowLimit = Utility.Str2Float(txtLLimitTempC.Text);
			if( gIO.useProtocol > 0 )
				fLowLimit = fLowLimit*100;
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, (short)0, fLowLimit, SensorType.Temperature);            
            //=========================================
			//---------------------------------				
			modeIndex = (short)cboModeTempF.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempF);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempF, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitTempF.Text);
			if( gIO.useProtocol > 0 )
				fValue = fValue*100;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, (short)1, fValue, SensorType.Temperature);

			fLowLimit = Utility.Str2Float(txtLLimitTempF.Text);
			if( gIO.useProtocol > 0 )
				fLowLimit = fLowLimit*100;
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, (short)0, fLowLimit, SensorType.Temperature);            
            
            //=========================================
			//---------------------------------				
			modeIndex = (short)cboModeDewC.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewC);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewC, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitDewC.Text);
			if( gIO.useProtocol > 0 )
				fValue = fValue*100;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, (short)1, fValue, SensorType.Temperature);

			fLowLimit = Utility.Str2Float(txtLLimitDewC.Text);
			if( gIO.useProtocol > 0 )
				fLowLimit = fLowLimit*100;
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, (short)0, fLowLimit, SensorType.Temperature);            
            //=========================================
			//---------------------------------				
			modeIndex = (short)cboModeDewF.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewF);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewF, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitDewF.Text);
			if( gIO.useProtocol > 0 )
				fValue = fValue*100;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, (short)1, fValue, SensorType.Temperature);

			fLowLimit = Utility.Str2Float(txtLLimitDewF.Text);
			if( gIO.useProtocol > 0 )
				fLowLimit = fLowLimit*100;
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, (short)0, fLowLimit, SensorType.Temperature);            
   			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePM25.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM25);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM25, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPM25.Text);
			// A zero or negative PM limit is sent as 0. For example, "-5" is parsed to -5.0 and
			// replaced by 0. The PM1 and PM10 channels use the same rule.
			if( fValue <= 0 ) fValue = 0;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM25, (short)1, fValue, SensorType.PM25);
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePM1.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM1);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM1, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPM1.Text);
			if( fValue <= 0 ) fValue = 0;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM1, (short)1, fValue, SensorType.PM1);    
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePM10.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM10);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM10, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPM10.Text);
			if( fValue <= 0 ) fValue = 0;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM10, (short)1, fValue, SensorType.PM10);    
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt0.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt0);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt0, strAlarmMode[modeIndex]);
			}	
			//---------------------------------
 			fValue = Utility.Str2Float(txtHLimitPMCnt0.Text);
			// Particle count limits use a floor of 1 instead of 0. A typed "0" or "-3" is sent as
			// 1, while "250" is sent unchanged. The same rule is repeated for counts 1 to 5.
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt0, (short)1, fValue, SensorType.ParticleCnt);   
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt1.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt1);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt1, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPMCnt1.Text);
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt1, (short)1, fValue, SensorType.ParticleCnt);
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt2.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt2);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt2, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPMCnt2.Text);
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt2, (short)1, fValue, SensorType.ParticleCnt);
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt3.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt3);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt3, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPMCnt3.Text);
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt3, (short)1, fValue, SensorType.ParticleCnt);  
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt4.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt4);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt4, strAlarmMode[modeIndex]);
			}	
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPMCnt4.Text);
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt4, (short)1, fValue, SensorType.ParticleCnt);   
			//=========================================
			//---------------------------------				
			modeIndex = (short)cboModePMCnt5.SelectedIndex;
		
			if( modeIndex==0 )
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt5);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt5, strAlarmMode[modeIndex]);
			}
			//---------------------------------
			fValue = Utility.Str2Float(txtHLimitPMCnt5.Text);
			if( fValue <= 0 ) fValue = 1;
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt5, (short)1, fValue, SensorType.ParticleCnt);  
			
			//-----------------------------------------------------------------
			UInt32 dwValue=0;
			
			// Builds the buzzer enable mask from the model-specific check box array. Bit i is set
			// when ckAIAlarm[i] is checked. For example, on a DL1038 with ckCO (position 0) and
			// ckHHum (position 4) checked, the mask is 1 + 16 = 17. This relies on uiCtrl.AICh not
			// exceeding the array length (17 or 15). Any array entries beyond AICh are ignored.
			for(i=0;i<uiCtrl.AICh;i++)
			{
				if( ckAIAlarm[i].Checked )
				{
					// Adding the shifted 1 is the same as setting the bit, because each position
					// is visited once and starts out clear.
					dwValue = dwValue + ((UInt32)1 << i);
				}
			}
			
			cmd = new CmdDebug("EnableBuzzer");
			// The buzzer mask is sent only after every channel mode and limit write above has been
			// issued.
			ret = AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmd, dwValue);

       		// This CmdDebug is created once and shared by both buzzer interval branches below.
       		cmd = new CmdDebug("SetBuzzerInterval");	                                             			

			// Selection 0 sends the typed buzzer time, when it is a whole number within
			// -32768..32767. Any other selection sends the fixed value 251 and ignores the text box.
			if( cboBuzzerMode.SelectedIndex == 0 )
			{
				// Int16.TryParse accepts only whole numbers from -32768 to 32767. Text such as
				// "1.5", "abc" or "40000" fails, and then no buzzer interval call is made at all.
				Int16 lBuzzerTime;
				if( Int16.TryParse(txtBuzzerTime.Text, out lBuzzerTime) )
					ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, lBuzzerTime);
			}
			else
				ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, (short)251);

        	// GetAlarmConfig is called last, after every write in this method has been issued.
        	GetAlarmConfig();						                                             
		}
	}
}
