/*
 * Reads a weather-sensor module's alarm settings and alarm states into this form and shows its
 * digital-output state. GetAlarmConfig pulls per-channel high and low limits and alarm modes,
 * fills the limit text boxes and mode combo boxes, and disables panelDO whenever any channel
 * reports an alarm mode other than NONE. getDOAlarmON fetches the high and low alarm flag arrays
 * in one request and paints each indicator through SetAlarmColor. GetAlarmDIOStatus and
 * UpdateAlarmDO turn the module's power-on DO bit pattern, or the stored offline value, into the
 * four DO check boxes. Channels guarded by the module ID containing "DLW1120" are queried and
 * drawn only for that model, and SaveOffCmd writes the queued offline commands to an INI file.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frmDLW112x : System.Windows.Forms.Form
	{
		/// <summary>
		/// Queries the module channel by channel, each as a fixed run of limit reads followed by an
		/// alarm-mode read, and copies each successful result into its control. A failed read
		/// leaves that control showing its previous content, and the method carries on with the
		/// next request. The value returned is only the status of the final request issued, so
		/// earlier failures are not reported: with a DLW1120 ID that is the ChPCnt5 mode read,
		/// otherwise the ChDewF mode read.
		/// </summary>
		public short GetAlarmConfig()
		{
			short        err = 0;
		
		    uint addr = 0;
			byte[] buffer = new byte[7];
			// lowLimit and hiLimit are reused for every channel, but each text box is written only
			// on SUCCESS, so a value left over from an earlier channel is never shown for a
			// channel whose read failed.
			float lowLimit = 0;
			float hiLimit = 0;
			// moduleStatus carries each channel's alarm mode and is used directly as a combo box
			// index, so every mode value the module returns must be a valid item position in the
			// matching combo box, or setting SelectedIndex throws.
			short moduleStatus = 0;
			// Cmd is replaced before most requests by a CmdDebug carrying a label, and it is
			// passed by ref to each protocol call.
			CmdDebug Cmd = new CmdDebug("");

			// Becomes true as soon as any successful mode read reports something other than
			// AlarmMode.NONE and never returns to false within a call; it alone decides whether
			// panelDO is enabled at the end.
			bool bDisable_DO = false;

			//wind
			Cmd = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
			// Wind speed reads only a high limit, while wind direction below reads both a low and
			// a high limit.
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChWindSpeed, (short)AlarmHiLo.HI, ref hiLimit, SensorType.WIND_SP);
			// Each limit arrives as a float and is widened to double for Utility.ToSensorStr,
			// which formats it according to the sensor type passed.
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitWindSp.Text = Utility.ToSensorStr((double)hiLimit, SensorType.WIND_SP);

			Cmd = new CmdDebug("Get_WindSpeed_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChWindSpeed, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeWindSp.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}
				
			Cmd = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChWindDirect, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.WIND_DIR);
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitWindDir.Text = Utility.ToSensorStr((double)lowLimit, SensorType.WIND_DIR);

			Cmd = new CmdDebug("Get_WindDirect_High_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChWindDirect, (short)AlarmHiLo.HI, ref hiLimit, SensorType.WIND_DIR);
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitWindDir.Text = Utility.ToSensorStr((double)hiLimit, SensorType.WIND_DIR);
			
			Cmd = new CmdDebug("Get_WindDirect_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChWindDirect, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeWindDir.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}

			//ATM
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				// These reads run only when the module ID contains "DLW1120"; for any other ID the
				// ATM controls are left untouched and the channel never contributes to
				// bDisable_DO.
				Cmd = new CmdDebug("Get_ATM_Low_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChATM, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ATM);
				if(err==(int)ErrorCode.SUCCESS)
					txtLLimitATM.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ATM);

				Cmd = new CmdDebug("Get_ATM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChATM, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ATM);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitATM.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ATM);
							
				Cmd = new CmdDebug("Get_ATM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChATM, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModeATM.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}

			}
			//Rain
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				// Rain and accumulated rain read only a high limit and a mode, with no low limit.
				Cmd = new CmdDebug("Get_Rain_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChRain, (short)AlarmHiLo.HI, ref hiLimit, SensorType.RAIN );
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitRain.Text = Utility.ToSensorStr((double)hiLimit, SensorType.RAIN);

				Cmd = new CmdDebug("Get_Rain_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChRain, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModeRain.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}

			}
			//AccuRain
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				Cmd = new CmdDebug("Get_AccuRain_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChAccuRain, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ACCURAIN);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitAccuRain.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ACCURAIN);

				Cmd = new CmdDebug("Get_AccuRain_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChAccuRain, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModeAccuRain.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}

			}

			//Humid
			Cmd = new CmdDebug("Get_Humidity_High_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChHumid, (short)AlarmHiLo.HI, ref hiLimit, SensorType.HUMIDITY );
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitHumid.Text = Utility.ToSensorStr((double)hiLimit, SensorType.HUMIDITY);

			Cmd = new CmdDebug("Get_Humidity_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChHumid, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.HUMIDITY );
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitHumid.Text = Utility.ToSensorStr((double)lowLimit, SensorType.HUMIDITY);		
	
			Cmd = new CmdDebug("Get_Humidity_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChHumid, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeHumid.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}
				
			//Temp
			Cmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChTempC, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitTempC.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChTempC, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitTempC.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ATEMP);	

			Cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChTempC, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeTempC.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}
				
			// The Fahrenheit channel's limits are formatted with SensorType.ATEMP, the same type
			// used for the Celsius channel.
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChTempF, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitTempF.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChTempF, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitTempF.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ATEMP);
				
			Cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChTempF, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeTempF.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}
				
			//Dew
			Cmd = new CmdDebug("Get_Dew_High_AlarmLimit");
			// Both dew point channels are also formatted with SensorType.ATEMP.
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChDewC, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitDewC.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChDewC, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitDewC.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChDewC, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeDewC.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}

			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChDewF, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtHLimitDewF.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Dew_Low_AlarmLimit");
			err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChDewF, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ATEMP );
			if(err==(int)ErrorCode.SUCCESS)
				txtLLimitDewF.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ATEMP);

			Cmd = new CmdDebug("Get_Dew_ChAlarmMode");
			err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChDewF, ref moduleStatus);
			if(err==(int)ErrorCode.SUCCESS)
			{
				cboModeDewF.SelectedIndex = moduleStatus;
				if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
			}

			//Lux
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				Cmd = new CmdDebug("Get_LUX_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChLux, (short)AlarmHiLo.HI, ref hiLimit, SensorType.IR_LIGHT_K );
				if(err==(int)ErrorCode.SUCCESS)
				{
				    if(gIO.useProtocol > 0)
				        hiLimit = hiLimit/1;
					txtHLimitLux.Text = Utility.ToSensorStr((double)hiLimit, SensorType.IR_LIGHT_K);
				}
				Cmd = new CmdDebug("Get_ATM_Low_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChLux, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.IR_LIGHT_K );
				if(err==(int)ErrorCode.SUCCESS)
					txtLLimitLux.Text = Utility.ToSensorStr((double)lowLimit, SensorType.IR_LIGHT_K);

				Cmd = new CmdDebug("Get_ATM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChLux, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboLux.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
			}
			//Altitude
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				Cmd = new CmdDebug("Get_ALTITUDE_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChAlti, (short)AlarmHiLo.HI, ref hiLimit, SensorType.ALTITUDE );
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitAlti.Text = Utility.ToSensorStr((double)hiLimit, SensorType.ALTITUDE);

				Cmd = new CmdDebug("Get_ALTITUDE_Low_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChAlti, (short)AlarmHiLo.LOW, ref lowLimit, SensorType.ALTITUDE );
				if(err==(int)ErrorCode.SUCCESS)
					txtLLimitAlti.Text = Utility.ToSensorStr((double)lowLimit, SensorType.ALTITUDE);

				Cmd = new CmdDebug("Get_ALTITUDE_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChAlti, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboAlti.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
			}

			//PM 2.5
			if(uiCtrl.ID.IndexOf("DLW1120")>=0)
			{
				// The particle channels (PM2.5, PM1, PM10 and six particle counts) all read only a
				// high limit and a mode, inside a single DLW1120 check.
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPM25, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PM_25);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPM25.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PM_25);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPM25, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePM25.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PM 1
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPM1, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PM_1);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPM1.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PM_1);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPM1, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePM1.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PM 10
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPM10, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PM_10);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPM10.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PM_10);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPM10, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePM10.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}

				//PCNT0
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt0, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt0.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt0, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt0.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PCNT1
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt1, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt1.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt1, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt1.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PCNT2
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt2, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt2.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt2, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt2.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PCNT3
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt3, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt3.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt3, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt3.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PCNT4
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt4, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt4.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt4, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt4.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}
				//PCNT5
				Cmd = new CmdDebug("Get_PM_High_AlarmLimit");
				err = AIProtocol.GetSensorAlarmLimit(gIO,ref Cmd, ChPCnt5, (short)AlarmHiLo.HI, ref hiLimit, SensorType.PARTICLE_COUNT);
				if(err==(int)ErrorCode.SUCCESS)
					txtHLimitPMCnt5.Text = Utility.ToSensorStr((double)hiLimit, SensorType.PARTICLE_COUNT);

				Cmd = new CmdDebug("Get_PM_ChAlarmMode");
				err = AIProtocol.GetAI_ChAlarmMode(gIO, ref Cmd, ChPCnt5, ref moduleStatus);
				if(err==(int)ErrorCode.SUCCESS)
				{
					cboModePMCnt5.SelectedIndex = moduleStatus;
					if(moduleStatus != (int)AlarmMode.NONE) bDisable_DO = true;
				}

			}
			
			//SAFE VAL
			if(bDisable_DO == true)
				panelDO.Enabled=false;
			else
				panelDO.Enabled=true;

			// panelDO was just enabled only if no successful mode read reported an alarm mode; a
			// channel whose mode read failed counts as NONE for that decision.
			return err;
		}


		/// <summary>
		/// Mirrors the module's power-on DO pattern into the DO check boxes. Offline, the pattern
		/// comes from OffLineDO and the status is set to SUCCESS without any request; online,
		/// GetSimpleAI_AlarmStatus_DIO supplies it, also filling iStatus and iSafeValue, which this
		/// method does not use. On failure the check boxes keep their state and the error status is
		/// returned.
		/// </summary>
		public short GetAlarmDIOStatus()
		{
			// Only four check boxes exist, so gIO.module.doCh must not exceed 4 or the loop below
			// indexes past this array.
			CheckBox[] chDO = {cKDO0,cKDO1,cKDO2,cKDO3};
		    
			short status = 0;
			short iStatus = 0;
			short iSafeValue = 0;
			short iPowerOn  = 0;
			CmdDebug Cmd = new CmdDebug("GetAlarmStatus_DIO");
			
			// activated stays false for the whole update and is set back to true at the end
			// whatever the status.
			activated = false;

			if(gIO.isOffline)
			{
				iPowerOn = (short)OffLineDO;
				status = (short)ErrorCode.SUCCESS;
			}
			else
				status = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref Cmd, ref iStatus, ref iPowerOn, ref iSafeValue);

			if (status == (int)ErrorCode.SUCCESS) 
			{
				// The double cast widens without sign extension: a short of -1 becomes ushort
				// 65535 and then uint 65535, not 0xFFFFFFFF, so only the 16 raw bits reach
				// toBinary. toBinary fills the shared doBit array with doCh entries, and each
				// nonzero entry checks the box with the same index.
				Protocol.toBinary((uint)(ushort)iPowerOn, gIO.module.doCh, doBit);
				for (int i = 0; i < gIO.module.doCh; i++)
				{
					if (doBit[i] > 0)
					{
						chDO[i].Checked = true;
					}
					else
					{
						chDO[i].Checked = false;
					}
				}
			}

			activated = true;
			return status;
		}
		
		/// <summary>
		/// Paints a filled circle covering the picture box's size in the on or off colour
		/// configured in Var. Drawing goes through CreateGraphics, so the fill is not stored in the
		/// control and lasts only until the control next repaints; getDOAlarmON repaints every
		/// indicator it handles each time its request succeeds.
		/// </summary>
		void SetAlarmColor(PictureBox pBox, bool onStatus)
		{
			
			if(onStatus == true)
			{
				// The colour is built from separate R, G and B components, so it is always fully
				// opaque.
				using (SolidBrush myBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B)))
				using (Graphics g = pBox.CreateGraphics())
				{
					g.FillEllipse(myBrush, new Rectangle(0, 0, pBox.Width,pBox.Height));
				}
			}
			else
			{
				using (SolidBrush myBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B)))
				using (Graphics g = pBox.CreateGraphics())
				{
					g.FillEllipse(myBrush, new Rectangle(0, 0, pBox.Width,pBox.Height));
				}
			}
		}

		/// <summary>
		/// Fetches the high and low alarm flags in one GetAIAlarmON_HiLo request, passing -1 as the
		/// channel argument, and sets the indicators from them. A flag is looked up by channel
		/// number minus gIO.hiAlmStartCh for high or gIO.lowAlmStartCh for low; for example, with
		/// ChHumid at 5 and hiAlmStartCh at 2, the humidity high flag is high[3]. Each difference
		/// must lie between 0 and uiCtrl.AICh - 1. If the request fails, no indicator is repainted.
		/// </summary>
		private void getDOAlarmON()
		{
			short   err = 0;
			short   i = 0;
			uint high_alarm = 0;
			uint low_alarm  = 0;
			// Both arrays are sized by uiCtrl.AICh and filled by the protocol call; any entry
			// above zero is drawn as an active alarm.
			byte[]  high = new byte[uiCtrl.AICh];	
			byte[]  low = new byte[uiCtrl.AICh];	

			short state = 0;
			CmdDebug Cmd = new CmdDebug("GetAIAlarmON_HiLo");
			activated = false;

			state = AIProtocol.GetAIAlarmON_HiLo(gIO, ref Cmd,-1, ref high_alarm, ref low_alarm,high,low);
			
			if (state == (short)ErrorCode.SUCCESS)
			{
				
				// Wind speed has only a high indicator, so its low flag is never read.
				if(high[ChWindSpeed - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmWindSp, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmWindSp, false);
				}
				if(high[ChWindDirect - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmWindDir, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmWindDir, false);
				}
				//ATM
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					if(low[ChATM - gIO.lowAlmStartCh] > 0)
					{
						SetAlarmColor(lbLAlarmATM, true);
					}
					else
					{
						SetAlarmColor(lbLAlarmATM, false);
					}
					if(high[ChATM - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmATM, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmATM, false);
					}
				}
				//Rain
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					if(high[ChRain - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmRain, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmRain, false);
					}
				}
				//ACCURain
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					if(high[ChAccuRain - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmAccuRain, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmAccuRain, false);
					}
				}
				//Humidity
				if(high[ChHumid - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmHumid, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmHumid, false);
				}
				// Wind direction's low indicator is handled here, after humidity high, rather than
				// beside its high indicator; the order has no effect because each check repaints
				// only its own box.
				if (low[ChWindDirect - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmWindDir, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmWindDir, false);
				}
				if (low[ChHumid - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmHumid, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmHumid, false);
				}
				//TEMP
				if(high[ChTempC - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmTempC, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmTempC, false);
				}
				if(low[ChTempC - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmTempC, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmTempC, false);
				}
				if(high[ChTempF - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmTempF, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmTempF, false);
				}
				if(low[ChTempF - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmTempF, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmTempF, false);
				}
				//DEW
				if(high[ChDewC - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmDewC, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmDewC, false);
				}
				if(low[ChDewC - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmDewC, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmDewC, false);
				}
				if(high[ChDewF - gIO.hiAlmStartCh] > 0)
				{
					SetAlarmColor(lbHAlarmDewF, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmDewF, false);
				}
				if(low[ChDewF - gIO.lowAlmStartCh] > 0)
				{
					SetAlarmColor(lbLAlarmDewF, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmDewF, false);
				}
				//LUX
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					if(low[ChLux - gIO.lowAlmStartCh] > 0)
					{
						SetAlarmColor(lbLAlarmLux, true);
					}
					else
					{
						SetAlarmColor(lbLAlarmLux, false);
					}
					if(high[ChLux - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmLux, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmLux, false);
					}
				}
				//Altitude
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					if(low[ChAlti - gIO.lowAlmStartCh] > 0)
					{
						SetAlarmColor(lbLAlarmAlti, true);
					}
					else
					{
						SetAlarmColor(lbLAlarmAlti, false);
					}
					if(high[ChAlti - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmAlti, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmAlti, false);
					}
				}

				//PM
				if(uiCtrl.ID.IndexOf("DLW1120")>=0)
				{
					// The particle channels show only high indicators, all inside the DLW1120
					// check.
					if(high[ChPM25 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmPM25, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmPM25, false);
					}
					if(high[ChPM1 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmPM1, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmPM1, false);
					}
					if(high[ChPM10 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmPM10, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmPM10, false);
					}
					if(high[ChPCnt0 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt0, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt0, false);
					}
					if(high[ChPCnt1 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt1, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt1, false);
					}
					if(high[ChPCnt2 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt2, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt2, false);
					}
					if(high[ChPCnt3 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt3, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt3, false);
					}
					if(high[ChPCnt4 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt4, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt4, false);
					}
					if(high[ChPCnt5 - gIO.hiAlmStartCh] > 0)
					{
						SetAlarmColor(lbHAlarmCnt5, true);
					}
					else
					{
						SetAlarmColor(lbHAlarmCnt5, false);
					}
				}
			}
			// Set back to true even when the request failed.
			activated = true;
		}

		/// <summary>
		/// Chooses what the DO area shows from three radio buttons. With rdo_DO checked, the
		/// power-on and safe-value buttons are enabled and the DO pattern is loaded; with rdo_PO or
		/// rdo_SA checked, both buttons are disabled and GetPowerOnSafeConfig is called instead.
		/// When none is checked, the DO pattern is loaded but the buttons keep whatever enabled
		/// state they had.
		/// </summary>
		public void UpdateAlarmDO()
		{
			if (rdo_DO.Checked)
			{			
				btnPowerOn.Enabled = true;
				btnSafeValue.Enabled = true;
				GetAlarmDIOStatus();
			}
			else if (rdo_PO.Checked || rdo_SA.Checked)
			{
				btnPowerOn.Enabled = false;
				btnSafeValue.Enabled = false;
				GetPowerOnSafeConfig();
			}
			else
			{	
				GetAlarmDIOStatus();
			}
		}

		/// <summary>
		/// Writes the queued offline commands to an INI file in the search result folder, named
		/// from the module parameters. Only protocols whose ModuleProtocol value is below
		/// LANNOTRA_DLW112 write anything, so this depends on the numeric order of that enum.
		/// </summary>
		public void SaveOffCmd()
		{
			if(gIO.useProtocol < (int)ModuleProtocol.LANNOTRA_DLW112)
			{
				string path = Document.searchResultPath;
				// The file name is the text from Utility.ToIOParameter plus ".ini", so the same
				// module parameters always produce the same file name in searchResultPath.
				string moudleNameString = Utility.ToIOParameter(gIO)+".ini";
				Log setting = new Log(path, moudleNameString);
				// OpenOverwrite receives the [SYSTEM] header when the file is opened; the
				// remaining lines are assembled first and then handed to Overwrite in a single
				// call.
				setting.OpenOverwrite("[SYSTEM]");

				List<string> retString = new List<string>();

				//write comments
				retString.Add("[COMMENTS]");

				// The comment lines from OffLineIO.INIComment follow the [COMMENTS] header in
				// their stored order.
				foreach(string iniCommand in OffLineIO.INIComment)
					retString.Add(iniCommand);
					
				// The count is written as uppercase hexadecimal with no prefix: 26 queued commands
				// give TOTAL=1A, and an empty list gives TOTAL=0.
				retString.Add("TOTAL="+string.Format("{0:X}",gIO.offlineCmdList.Count));
    			
				int i=0;
				// Titles and commands are paired by position, so offlineTitleList must hold at
				// least as many entries as offlineCmdList; each pair becomes one title=command
				// line.
				foreach (string iniCommand in gIO.offlineCmdList)
				{
					retString.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], iniCommand));
					i++;
				}
				setting.Overwrite(retString);
			}
		}

		/// <summary>
		/// Replaces the status bar text with msg exactly as given.
		/// </summary>
		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}

		private void InitRange()
		{
			return;
		}
	}
}
