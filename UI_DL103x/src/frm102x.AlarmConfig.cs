/*
 * Pushes the alarm settings entered on the form to the connected logger over gIO, one protocol
 * command at a time. For each channel the mode combo box either disables that channel's alarm or
 * enables it with a mode letter, then the limit text boxes are parsed, adjusted and sent through
 * SetSensorAlarmLimit. CO2 and CO are written only for model IDs containing the matching model
 * strings, while the other channels are written for every model. A buzzer enable mask is then
 * built from the checkboxes chosen for uiCtrl.ID, the buzzer interval is sent, and GetAlarmConfig
 * is called once all writes are done.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{	
	public partial class frm102x : System.Windows.Forms.Form
	{
        #region Alarm Configuration
        /// <summary>
        /// Sends every command in a fixed order and never stops early: each call's return value
        /// overwrites ret and is never checked, so a failed write is followed by the rest of the
        /// sequence. A fresh CmdDebug, labelled with the operation it accompanies, is created
        /// before each call and passed by ref.
        /// </summary>
        private void UpdateAlarmConfig()
		{
			// Scratch values shared by all channel blocks; each block assigns them before use, so
			// nothing carries over from the previous channel.
			float lHighLimit = 0f,lLowLimit = 0f;
			Int16 lMode=0;
			string [] lModeList;
			Int16 ret=-1;
			System.Windows.Forms.CheckBox[] ckHArray;
			var cmd = new CmdDebug("");

            // Maps a combo box index to a mode letter. Index 0 takes the disable branch in every
            // channel block, so only entries 1 and 2 ever reach EnableAI_ChAlarmMode: index 1
            // sends "M" and index 2 sends "L".
            lModeList = new string[] { "D", "M", "L" };
            // Checkbox order here is the bit order of the buzzer mask, so position i becomes bit
            // i. This 16-entry list stays in force for any ID the switch below does not name.
            ckHArray = new CheckBox[] { ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3,ckHPMCnt4, ckHPMCnt5 };
            // Exact ID matches. Each model family drops the gas checkboxes it lacks, which shifts
            // later checkboxes down. For example, ckHPM25 is bit 2 in the default list, bit 0 for
            // DL1020 and CL220 IDs, and bit 1 for DL1021 or DL1022 IDs.
            switch (uiCtrl.ID)
            {
                case "DL1020":
                case "DL1020E":
                case "DL1020WF":
                case "CL220":
                case "CL220E":
                case "CL220WF":
                    ckHArray = new CheckBox[] { ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
                case "DL1021":
                case "DL1021E":
                case "DL1021WF":
                case "CL221":
                case "CL221E":
                case "CL221WF":
                    ckHArray = new CheckBox[] { ckHCO, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
                case "DL1022":
                case "DL1022E":
                case "DL1022WF":
                case "CL222":
                case "CL222E":
                case "CL222WF":
                    ckHArray = new CheckBox[] { ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
                case "DL1023":
                case "DL1023E":
                case "DL1023WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    ckHArray = new CheckBox[] { ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
            }

            // Every channel block below follows this pattern: index 0 disables the channel alarm,
            // and any other index enables it with lModeList[index].
            lMode = (Int16)cboModePM25.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChPM25);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChPM25,lModeList[lMode]);
			}
			lHighLimit = Utility.Str2Float(txtHLimitPM25.Text);
			// Zero or negative PM limits are sent as 0, and positive values go out unchanged. PM1
			// and PM10 use the same rule.
			if (lHighLimit <= 0) lHighLimit = 0;
			cmd = new CmdDebug("Set_High_AlarmLimit");
            // The fourth argument selects the limit being written: 1 is the high limit here, and 0
            // is the low limit on the humidity and temperature channels. PM channels get only a
            // high limit.
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM25, 1, lHighLimit, SensorType.PM25);

            lMode = (Int16)cboModePM1.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM1, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPM1.Text);
            if (lHighLimit <= 0) lHighLimit = 0;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM1, 1, lHighLimit, SensorType.PM1);

            lMode = (Int16)cboModePM10.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM10);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM10, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPM10.Text);
            if (lHighLimit <= 0) lHighLimit = 0;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM10, 1, lHighLimit, SensorType.PM10);

            lMode = (Int16)cboModePMCnt0.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt0);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt0, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt0.Text);
            // Particle count channels clamp differently from the mass channels: a zero or negative
            // entry becomes 1, not 0, so "0" or "-5" is sent as 1.
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt0, 1, lHighLimit, SensorType.ParticleCnt);

            lMode = (Int16)cboModePMCnt1.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt1, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt1.Text);
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt1, 1, lHighLimit, SensorType.ParticleCnt);

            lMode = (Int16)cboModePMCnt2.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt2);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt2, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt2.Text);
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt2, 1, lHighLimit, SensorType.ParticleCnt);

            lMode = (Int16)cboModePMCnt3.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt3);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt3, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt3.Text);
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt3, 1, lHighLimit, SensorType.ParticleCnt);

            lMode = (Int16)cboModePMCnt4.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt4);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt4, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt4.Text);
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt4, 1, lHighLimit, SensorType.ParticleCnt);

            lMode = (Int16)cboModePMCnt5.SelectedIndex;
            if (lMode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt5);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt5, lModeList[lMode]);
            }
            lHighLimit = Utility.Str2Float(txtHLimitPMCnt5.Text);
            if (lHighLimit <= 0) lHighLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt5, 1, lHighLimit, SensorType.ParticleCnt);

            // This test uses substring matching, not the exact IDs of the switch above. Any ID
            // containing one of these strings, such as "DL1022WF" or "CL223E", gets the CO2
            // commands, and other models send nothing for ChCO2.
            if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0)
            {
                lMode = (Int16)cboModeCO2.SelectedIndex;
                if (lMode == 0)
                {
                    cmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO2);
                }
                else
                {
                    cmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO2, lModeList[lMode]);
                }
                // Unlike the PM channels, the CO2 and CO limits are sent exactly as parsed, with
                // no clamp on zero or negative values.
                lHighLimit = Utility.Str2Float(txtHLimitCO2.Text);
                cmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO2, 1, lHighLimit, SensorType.CO2);
            }

            // Uses the same substring test as the CO2 block, but for IDs containing DL1021,
            // DL1023, CL221 or CL223.
            if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL221") >= 0)
            {
                lMode = (Int16)cboModeCO.SelectedIndex;
                if (lMode == 0)
                {
                    cmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO);
                }
                else
                {
                    cmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO, lModeList[lMode]);
                }
                lHighLimit = Utility.Str2Float(txtHLimitCO.Text);
                cmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO, 1, lHighLimit, SensorType.CO);
            }

            lMode = (Int16)cboModeHumid.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChHumid);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChHumid,lModeList[lMode]);
			}
			lHighLimit = Utility.Str2Float(txtHLimitHumid.Text);
			// When gIO.useProtocol is positive, the limit is scaled by 100 before sending, so 65.5
			// becomes 6550. When useProtocol is 0 or below, the parsed value goes out as is. The
			// same scaling applies to both limits of every humidity, temperature and dew point
			// channel.
			if(gIO.useProtocol > 0)
			{
				lHighLimit *= 100;
			}

			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid,1, lHighLimit, SensorType.Humidity);
			lLowLimit = Utility.Str2Float(txtLLimitHumid.Text);

			if(gIO.useProtocol > 0)
			{
				lLowLimit *= 100;
			}

			// For each two-limit channel the low limit (index 0) is written after the high limit.
			// The two values are sent independently, and neither is compared with the other.
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid,0, lLowLimit, SensorType.Humidity);

			lMode = (Int16)cboModeTempC.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChTempC);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChTempC,lModeList[lMode]);
			}
			lHighLimit = Utility.Str2Float(txtHLimitTempC.Text);

			if(gIO.useProtocol > 0)
			{
				lHighLimit *= 100;
			}
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC,1, lHighLimit, SensorType.Temperature);
			lLowLimit = Utility.Str2Float(txtLLimitTempC.Text);

			if(gIO.useProtocol > 0)
			{
				lLowLimit *= 100;
			}
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC,0, lLowLimit, SensorType.Temperature);

			lMode = (Int16)cboModeTempF.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChTempF);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChTempF,lModeList[lMode]);
			}
			lHighLimit = Utility.Str2Float(txtHLimitTempF.Text);

			if(gIO.useProtocol > 0)
			{
				lHighLimit *= 100;
			}
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF,1, lHighLimit, SensorType.Temperature);
			lLowLimit = Utility.Str2Float(txtLLimitTempF.Text);

			if(gIO.useProtocol > 0)
			{
				lLowLimit *= 100;
			}
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF,0, lLowLimit, SensorType.Temperature);

			lMode = (Int16)cboModeDewC.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChDewC);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChDewC,lModeList[lMode]);
			}

			lHighLimit = Utility.Str2Float(txtHLimitDewC.Text);

			if(gIO.useProtocol > 0)
			{
				lHighLimit *= 100;
			}
			cmd = new CmdDebug("Set_High_AlarmLimit");
			// Dew point channels are sent with SensorType.Temperature, the same type used by the
			// Celsius and Fahrenheit temperature channels.
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC,1, lHighLimit, SensorType.Temperature);
			lLowLimit = Utility.Str2Float(txtLLimitDewC.Text);

			if(gIO.useProtocol > 0)
			{
				lLowLimit *= 100;
			}
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC,0, lLowLimit, SensorType.Temperature);

			lMode = (Int16)cboModeDewF.SelectedIndex;
			if(lMode==0)
			{
				cmd = new CmdDebug("DisableAI_ChAlarm");
				ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd,ChDewF);
			}
			else
			{
				cmd = new CmdDebug("EnableAI_ChAlarmMode");
				ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd,ChDewF,lModeList[lMode]);
			}
			lHighLimit = Utility.Str2Float(txtHLimitDewF.Text);

			if(gIO.useProtocol > 0)
			{
				lHighLimit *= 100;
			}
			cmd = new CmdDebug("Set_High_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF,1, lHighLimit, SensorType.Temperature);
			lLowLimit = Utility.Str2Float(txtLLimitDewF.Text);

			if(gIO.useProtocol > 0)
			{
				lLowLimit *= 100;
			}
			cmd = new CmdDebug("Set_Low_AlarmLimit");
			ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF,0, lLowLimit, SensorType.Temperature);

			// Bit mask of the checked alarm checkboxes, following the order of the ckHArray chosen
			// above.
			System.UInt32 lBuzzerStatus=0;
			Int16 lOpenMask = 0;
			// Only the first uiCtrl.AICh checkboxes are examined. AICh must not exceed the length
			// of the array chosen for the model (14, 15 or 16 entries), or the indexing throws
			// IndexOutOfRangeException.
			for(lOpenMask = 0; lOpenMask < uiCtrl.AICh; lOpenMask++)
			{
				if(ckHArray[lOpenMask].Checked)
				{
					// Each checked box at position i adds 1 << i. On a DL1020 with ckHPM25 and
					// ckHTemC checked (positions 0 and 2), the mask is 1 + 4 = 5. Each position is
					// visited once, so adding is the same as setting the bit.
					lBuzzerStatus+=(uint)(1 << lOpenMask);
				}
			}
			cmd = new CmdDebug("EnableBuzzer");
			// The whole mask goes out in one command, with unchecked positions and positions at or
			// above AICh left as 0 bits.
			ret = AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmd,lBuzzerStatus);
			cmd = new CmdDebug("SetBuzzerInterval");
			// Index 0 sends the interval typed by the user when it is a valid 16-bit integer. Any
			// other buzzer mode sends the fixed code 251 in its place.
			if(cboBuzzerMode.SelectedIndex == 0)
			{
				Int16 lBuzzerTime;
				// Text that is not a whole number in Int16 range, such as "1.5" or "40000", fails
				// TryParse, and then no interval command is sent even though cmd was already
				// created.
				if(Int16.TryParse(txtBuzzerTime.Text, out lBuzzerTime))
					ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd,lBuzzerTime);
			}
			else
				ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd,251);
			
			// Called last, after every alarm, limit and buzzer command has been issued, whatever
			// their return values were.
			GetAlarmConfig();
			
		}

		#endregion
	}
}
