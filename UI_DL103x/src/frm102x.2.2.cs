/*
 * Sends the alarm settings on this form to the connected device through AIProtocol calls on gIO,
 * and then reloads them with GetAlarmConfig. Each sensor channel follows the same steps: its mode
 * combo either disables the channel alarm or enables it with a mode letter, and then its limit
 * text is parsed and written as a high limit. Humidity, temperature and dew channels also get a
 * low limit. The CO and CO2 channels are written only for device IDs that name them. Last, the
 * per-channel buzzer checkboxes are packed into a bitmask, and the buzzer interval is sent.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frm102x : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read only at the end of UpdateAlarmConfig, where its SelectedIndex decides whether the
        /// typed interval in txtBuzzerTime or a fixed value is sent.
        /// </summary>
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.CheckBox ckHCO;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM25;
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDewC;
        private System.Windows.Forms.ComboBox cboModeCO2;
        private System.Windows.Forms.TextBox txtHLimitCO2;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.ComboBox cboModePM25;
        private System.Windows.Forms.TextBox txtHLimitPM25;
        /// <summary>
        /// Device connection passed to every AIProtocol call. When its useProtocol is above 0,
        /// humidity, temperature and dew limits are multiplied by 100 before they are sent.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Channel number for CO. It is used only when uiCtrl.ID contains DL1021, DL1023, CL221 or
        /// CL223.
        /// </summary>
        short ChCO;
        private CheckBox ckHPMCnt5;
        private ComboBox cboModePMCnt5;
        private TextBox txtHLimitPMCnt5;
        private CheckBox ckHPMCnt4;
        private ComboBox cboModePMCnt4;
        private TextBox txtHLimitPMCnt4;
        private CheckBox ckHPMCnt3;
        private ComboBox cboModePMCnt3;
        private TextBox txtHLimitPMCnt3;
        private CheckBox ckHPMCnt2;
        private ComboBox cboModePMCnt2;
        private TextBox txtHLimitPMCnt2;
        private CheckBox ckHPMCnt1;
        private ComboBox cboModePMCnt1;
        private TextBox txtHLimitPMCnt1;
        private CheckBox ckHPMCnt0;
        private ComboBox cboModePMCnt0;
        private TextBox txtHLimitPMCnt0;
        private CheckBox ckHPM10;
        private ComboBox cboModePM10;
        private TextBox txtHLimitPM10;
        private CheckBox ckHPM1;
        private ComboBox cboModePM1;
        private TextBox txtHLimitPM1;
        private TextBox txtHLimitDewF;
        private TextBox txtLLimitDewF;
        private TextBox txtLLimitTempF;
        private TextBox txtHLimitTempF;
        private TextBox txtHLimitDewC;
        private TextBox txtLLimitDewC;
        private TextBox txtLLimitTempC;
        private TextBox txtHLimitTempC;
        /// <summary>
        /// Supplies ID, which picks the buzzer checkbox order and gates the CO and CO2 blocks, and
        /// AICh, the number of checkboxes read into the buzzer mask.
        /// </summary>
        FormUICtrl uiCtrl;

        /// <summary>
        /// Device channel numbers, one per sensor. Nothing here assigns them, so they must hold the
        /// right channels before UpdateAlarmConfig runs; otherwise they stay at the default 0.
        /// </summary>
        short ChCO2;
        short ChPM25;
        short ChHumid;
        short ChTempC;
        short ChTempF;
        short ChDewC;
        short ChDewF;
        short ChPM1;
        short ChPM10;
        short ChPCnt0;
        short ChPCnt1;
        short ChPCnt2;
        short ChPCnt3;
        short ChPCnt4;
        short ChPCnt5;

        /// <summary>
        /// Writes each channel's alarm mode and limits, then the buzzer mask and interval, and then
        /// calls GetAlarmConfig so the form shows what the device now holds. Each AIProtocol call
        /// gets its own CmdDebug labelled with the command name and passed by ref. No return value
        /// or result is checked between calls, so a failed write does not stop the later ones.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float val = 0, val2 = 0;
            short index = 0;
			// Indexed by the mode combo's SelectedIndex. Index 0 goes to DisableAI_ChAlarm, so
			// only "M" (index 1) and "L" (index 2) are ever sent. A SelectedIndex of -1 or above 2
			// would index outside this array.
			string[] szMode = { "D", "M", "L" };
            // Default list of all sixteen buzzer checkboxes, kept for any ID the switch below does
            // not match. Position n in this array sets bit n of the buzzer mask.
            System.Windows.Forms.CheckBox[] cb = new System.Windows.Forms.CheckBox[] { 
				ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5
			};
            // Placeholder only; every call below first replaces cmd with a new CmdDebug.
            CmdDebug cmd = new CmdDebug("");

            // Picks the checkbox order that matches the device's channel layout. Models without CO
            // leave out ckHCO, and models without CO2 leave out ckHCO2, so the list starts at the
            // first channel present. For DL1022, for example, bit 0 comes from ckHCO2 and bit 1
            // from ckHPM25. For DL1020 the list has 14 entries and starts at PM2.5.
            switch (uiCtrl.ID)
            {
                case "DL1020":
                case "DL1020E":
                case "DL1020WF":
                case "CL220":
                case "CL220E":
                case "CL220WF":
					cb = new System.Windows.Forms.CheckBox[] { 
					ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,ckHPM1, ckHPM10, ckHPMCnt0,
					ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5
					};
					break;
                case "DL1021":
                case "DL1021E":
                case "DL1021WF":
                case "CL221":
                case "CL221E":
                case "CL221WF":
                    cb = new System.Windows.Forms.CheckBox[] { 
					ckHCO, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,ckHPM1, ckHPM10, ckHPMCnt0,
					ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5
					};
                    break;
                case "DL1022":
                case "DL1022E":
                case "DL1022WF":
                case "CL222":
                case "CL222E":
                case "CL222WF":
                    cb = new System.Windows.Forms.CheckBox[] { 
					ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,ckHPM1, ckHPM10, ckHPMCnt0,
					ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5
					};
                    break;
                case "DL1023":
                case "DL1023E":
                case "DL1023WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    cb = new System.Windows.Forms.CheckBox[] { 
				ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,ckHPM1, ckHPM10, ckHPMCnt0,
					ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5
				};
                    break;
                // An unmatched ID keeps the sixteen-entry list built above.
                default:
                    break;
            }
            // PM2.5 channel: mode first, then the high limit. The same two steps repeat for each
            // channel below.
            index = (short)cboModePM25.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM25);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM25, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPM25.Text);
            // A zero or negative PM2.5 limit is sent as 0. For example, "-3" becomes 0 and "12.5"
            // is sent unchanged.
            if (val <= 0)
            {
                val = 0;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            // Mass concentration limits are sent as typed. They never get the ×100 scaling applied
            // to humidity and temperature.
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM25, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PM25);

            index = (short)cboModePM1.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM1, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPM1.Text);
            // Same floor of 0 as for PM2.5.
            if (val <= 0)
            {
                val = 0;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM1, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PM1);

            index = (short)cboModePM10.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM10);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM10, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPM10.Text);
            // Same floor of 0 for PM10.
            if (val <= 0)
            {
                val = 0;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM10, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PM10);

            // Particle count channels 0 to 5 follow the same pattern as the mass channels, each
            // with its own combo, text box and channel number.
            index = (short)cboModePMCnt0.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt0);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt0, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt0.Text);
            // Count limits are floored at 1, not 0, so "0" or "-5" is sent as 1.
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            // All six count channels share SensorType.PMCnt and differ only in the channel number.
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt0, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            index = (short)cboModePMCnt1.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt1, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt1.Text);
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt1, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            index = (short)cboModePMCnt2.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt2);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt2, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt2.Text);
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt2, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            index = (short)cboModePMCnt3.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt3);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt3, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt3.Text);
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt3, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            index = (short)cboModePMCnt4.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt4);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt4, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt4.Text);
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt4, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            index = (short)cboModePMCnt5.SelectedIndex;
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt5);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt5, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitPMCnt5.Text);
            if (val <= 0)
            {
                val = 1;
            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt5, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.PMCnt);

            // IndexOf is a substring match, so suffixed IDs such as DL1022E and CL223WF also enter
            // the CO2 block. On other models the CO2 controls are not read at all.
            if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0)
            {
                index = (short)cboModeCO2.SelectedIndex;
                if (index == 0)
                {
                    cmd = new CmdDebug("DisableAI_ChAlarm");
                    AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO2);
                }
                else
                {
                    cmd = new CmdDebug("EnableAI_ChAlarmMode");
                    AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO2, szMode[index]);
                }


                // Unlike the PM channels, the CO2 limit is not floored, so a negative parsed value
                // is passed on.
                val = Utility.Str2Float(txtHLimitCO2.Text);
                cmd = new CmdDebug("Set_High_AlarmLimit");
                AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO2, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.CO2);
            }
            // CO block, gated the same way on DL1021, DL1023, CL221 and CL223, substrings
            // included.
            if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL221") >= 0)
            {
                index = (short)cboModeCO.SelectedIndex;
                if (index == 0)
                {
                    cmd = new CmdDebug("DisableAI_ChAlarm");
                    AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO);
                }
                else
                {
                    cmd = new CmdDebug("EnableAI_ChAlarmMode");
                    AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO, szMode[index]);
                }


                // CO limit is also passed on without a floor.
                val = Utility.Str2Float(txtHLimitCO.Text);
                cmd = new CmdDebug("Set_High_AlarmLimit");
                AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.CO);
            }
            //'RH:

            index = (short)cboModeHumid.SelectedIndex;
            // Humidity is the first channel here that has both a high and a low limit.
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChHumid);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChHumid, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitHumid.Text);
            // When gIO.useProtocol is above 0, the limit is scaled by 100, so 65.5 is sent as
            // 6550. When it is 0 or below, 65.5 is sent as is.
            if (gIO.useProtocol > 0)
            {
                val = val * 100f;
            }

            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.Humid);

            // The low limit goes through the same scaling as the high limit, so both reach the
            // device in the same units.
            val2 = Utility.Str2Float(txtLLimitHumid.Text);
            if (gIO.useProtocol > 0)
            {
                val2 = val2 * 100f;
            }
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, (short)AI_AlarmLimit.L_LIMIT, val2, SensorType.Humid);

            ////'Temp C:
            index = (short)cboModeTempC.SelectedIndex;
            // Celsius temperature uses the same steps as humidity: mode, high limit and low limit,
            // each scaled by 100 when useProtocol is above 0.
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempC);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempC, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitTempC.Text);
            if (gIO.useProtocol > 0)
            {
                val = val * 100f;

            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            // Temperature C, Temperature F, Dew C and Dew F all pass SensorType.Temp. Only the
            // channel number tells them apart.
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.Temp);

            val2 = Utility.Str2Float(txtLLimitTempC.Text);
            if (gIO.useProtocol > 0)
            {
                val2 = val2 * 100f;

            }

            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, (short)AI_AlarmLimit.L_LIMIT, val2, SensorType.Temp);


            //'Temp F
            index = (short)cboModeTempF.SelectedIndex;
            // Fahrenheit temperature uses its own channel and its own text boxes, with the same
            // scaling rule.
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempF);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempF, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitTempF.Text);
            if (gIO.useProtocol > 0)
            {
                val = val * 100f;

            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.Temp);

            val2 = Utility.Str2Float(txtLLimitTempF.Text);
            if (gIO.useProtocol > 0)
            {
                val2 = val2 * 100f;

            }
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, (short)AI_AlarmLimit.L_LIMIT, val2, SensorType.Temp);


            ////'Dew C:
            index = (short)cboModeDewC.SelectedIndex;
            // Dew point in Celsius uses the same steps and the same ×100 rule as temperature.
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewC);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewC, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitDewC.Text);
            if (gIO.useProtocol > 0)
            {
                val = val * 100f;

            }
            cmd = new CmdDebug("Set_High_AlarmLimit");
            // Dew limits are sent as SensorType.Temp, not as a separate dew type.
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.Temp);

            val2 = Utility.Str2Float(txtLLimitDewC.Text);
            if (gIO.useProtocol > 0)
            {
                val2 = val2 * 100f;

            }
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, (short)AI_AlarmLimit.L_LIMIT, val2, SensorType.Temp);


            //'Dew F
            index = (short)cboModeDewF.SelectedIndex;
            // Dew point in Fahrenheit is the last channel whose mode and limits are written.
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewF);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewF, szMode[index]);
            }

            val = Utility.Str2Float(txtHLimitDewF.Text);

            if (gIO.useProtocol > 0)
            {
                val = val * 100f;

            }

            cmd = new CmdDebug("Set_High_AlarmLimit");

            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, (short)AI_AlarmLimit.H_LIMIT, val, SensorType.Temp);

            val2 = Utility.Str2Float(txtLLimitDewF.Text);

            if (gIO.useProtocol > 0)
            {
                val2 = val2 * 100f;

            }

            cmd = new CmdDebug("Set_Low_AlarmLimit");

            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, (short)AI_AlarmLimit.L_LIMIT, val2, SensorType.Temp);



            //'Buzzer En
            uint lbEn = 0;

            // Reads the first uiCtrl.AICh checkboxes from cb and sets bit ch for each checked one.
            // For example, with cb[0] and cb[2] checked, lbEn = 1 + 4 = 5. An AICh larger than the
            // length of cb would index past the array.
            for (short ch = 0; ch < uiCtrl.AICh; ch++)
            {
                // Each bit is added at most once, so the addition gives the same result as a
                // bitwise OR.
                if (cb[ch].Checked)
                    lbEn = (uint)(lbEn + ((short)(1) << ch));


            }

            cmd = new CmdDebug("EnableBuzzer");
            // The whole mask is sent in one call, after every channel's mode and limits have been
            // written.
            AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmd, lbEn);

            //'Buzzer interval


            cmd = new CmdDebug("SetBuzzerInterval");

            // Buzzer mode 0 sends the typed interval. Empty or non-numeric text, or a value
            // outside the short range, sends no interval, and GetAlarmConfig still runs. Any
            // other mode sends 251 instead of a typed interval.
            short buzzerTime;
            if (cboBuzzerMode.SelectedIndex == 0)
            {
                if (short.TryParse(txtBuzzerTime.Text, out buzzerTime))
                    AIProtocol.SetDL30xBuzzer(gIO, ref cmd, buzzerTime);
            }
            else
                AIProtocol.SetDL30xBuzzer(gIO, ref cmd, 251);
            // Reloads the alarm configuration after all writes, whether or not a buzzer interval
            // was sent.
            GetAlarmConfig();



        }
    }
}
