/*
 * Copies the alarm settings typed into the form onto the device through AIProtocol, one sensor
 * channel at a time, then calls GetAlarmConfig. For each channel, the mode combo box chooses
 * between a disable call and an enable call that carries a mode letter. The limit text is then
 * parsed and sent as a high limit, plus a low limit for humidity, temperature and dew point. After
 * the channels, a bit mask built from the buzzer check boxes and a buzzer interval are sent. Each
 * call's return code lands in Ecode and is replaced by the next call, so a failed write does not
 * stop later ones.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {
        /// <summary>
        /// Runs every channel block in a fixed order, then the buzzer mask, then the buzzer
        /// interval, and ends with GetAlarmConfig. It holds no state between calls except the
        /// form's controls and gIO.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            // Reused for every limit: it is parsed from a text box, adjusted for that channel, and
            // sent before the next block overwrites it.
            float fVal = 0;
            float LL = 0;
            // Holds the current channel's mode combo selection. Index 0 means disable, and 1 or 2
            // pick an entry of Mode.
            short idx = 0;
            // Indexed by the combo selection. Entry 0 is never sent, because index 0 takes the
            // disable path. A selection of -1 or above 2 reaches Mode[idx] in the else branch and
            // throws, so each mode combo must have one of its first three items selected.
            string[] Mode = { "D" , "M" , "L" };
            // Holds only the result of the most recent protocol call. Nothing in this method
            // branches on it.
            short Ecode = -1;
            // Array position is the bit position in the buzzer mask sent later. This order (HCHO,
            // TVOC, CO, CO2, PM2.5, ...) is not the order the channel blocks below run in, so
            // reordering it changes which channel each box controls.
            CheckBox[] ckH = new CheckBox[18] {
                            ckHHCHO,
                            ckHTVOC,
                            ckHCO,
                            ckHCO2,
                            ckHPM25,
                            ckHHum,
                            ckHTemC,
                            ckHTemF,
                            ckHDewC,
                            ckHDewF,
                            ckHPM1,
                            ckHPM10,
                            ckHPMCnt0,
                            ckHPMCnt1 ,
                            ckHPMCnt2,
                            ckHPMCnt3,
                            ckHPMCnt4,
                            ckHPMCnt5};


            // Every protocol call gets a fresh CmdDebug named after the operation and passed by
            // ref, so the callee can fill in or replace it for that one call.
            CmdDebug Cmd = new CmdDebug("");

            int j = 0;

            // Each channel block follows the same pattern as this one: set the alarm mode first,
            // then send the limit for the same channel constant.
            idx = (short)cboModeHCHO.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChHCHO);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                // Sends the letter for the chosen mode, e.g. index 1 sends "M" and index 2 sends
                // "L".
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChHCHO, Mode[idx]);
            }
            // Str2Float's result is narrowed to float before it is sent. HCHO, TVOC, CO2 and CO
            // send the typed value with no scaling or clamping.
            fVal = (float)Utility.Str2Float(txtHLimitHCHO.Text);
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // The argument after the channel picks the limit: 1 for the high limit here and 0 for
            // the low limit, as in the humidity and temperature blocks.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChHCHO, 1, fVal, SensorType.HCHO);

            idx = (short)cboModeTVOC.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChTVOC);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChTVOC, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitTVOC.Text);
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // The limit is sent even when the alarm was just disabled, so the stored threshold is
            // updated in both modes.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChTVOC, 1, fVal, SensorType.TVOC);

            idx = (short)cboModeCO2.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChCO2);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChCO2, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitCO2.Text);
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChCO2, 1, fVal, SensorType.CO2);

            idx = (short)cboModeCO.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChCO);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChCO, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitCO.Text);
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChCO, 1, fVal, SensorType.CO);

            idx = (short)cboModeHumid.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChHumid);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChHumid, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitHumid.Text);
            // When gIO.useProtocol is above zero, humidity limits are sent as hundredths, e.g.
            // 45.5 becomes 4550. Otherwise the typed value is sent as is.
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChHumid, 1, fVal, SensorType.Humid);

            // Humidity is the first channel to get both a high (1) and a low (0) limit. Each limit
            // is parsed and scaled on its own.
            fVal = (float)Utility.Str2Float(txtLLimitHumid.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_Low_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChHumid, 0, fVal, SensorType.Humid);

            idx = (short)cboModeTempC.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChTempC);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChTempC, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitTempC.Text);
            // Same x100 scaling as humidity, e.g. 25.3 is sent as 2530 when useProtocol is above
            // zero.
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // Celsius, Fahrenheit and both dew point channels all pass SensorType.Temp and differ
            // only in channel constant and source text box.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChTempC, 1, fVal, SensorType.Temp);

            fVal = (float)Utility.Str2Float(txtLLimitTempC.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_Low_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChTempC, 0, fVal, SensorType.Temp);

            idx = (short)cboModeTempF.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChTempF);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChTempF, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitTempF.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // The Fahrenheit limits are read from their own text boxes and are not converted from
            // the Celsius fields.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChTempF, 1, fVal, SensorType.Temp);

            fVal = (float)Utility.Str2Float(txtLLimitTempF.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_Low_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChTempF, 0, fVal, SensorType.Temp);

            idx = (short)cboModeDewC.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChDewC);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChDewC, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitDewC.Text);
            // Dew point limits take the same conditional x100 scaling as temperature.
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChDewC, 1, fVal, SensorType.Temp);

            fVal = (float)Utility.Str2Float(txtLLimitDewC.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_Low_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChDewC, 0, fVal, SensorType.Temp);

            idx = (short)cboModeDewF.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChDewF);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChDewF, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitDewF.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // The Fahrenheit dew point block repeats the Celsius dew point block on ChDewF with
            // its own text boxes.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChDewF, 1, fVal, SensorType.Temp);

            fVal = (float)Utility.Str2Float(txtLLimitDewF.Text);
            if (gIO.useProtocol > 0) fVal *= 100;
            Cmd = new CmdDebug("Set_Low_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChDewF, 0, fVal, SensorType.Temp);

            idx = (short)cboModePM25.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPM25);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPM25, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPM25.Text);
            // PM mass limits are floored at zero, e.g. "-5" is sent as 0. They are not scaled and
            // have no low limit.
            if (fVal <= 0) fVal = 0;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPM25, 1, fVal, SensorType.PM25);

            idx = (short)cboModePM1.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPM1);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPM1, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPM1.Text);
            if (fVal <= 0) fVal = 0;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            // Same floor at zero as PM2.5, with SensorType.PM1.
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPM1, 1, fVal, SensorType.PM1);

            idx = (short)cboModePM10.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPM10);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPM10, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPM10.Text);
            // Same floor at zero for PM10.
            if (fVal <= 0) fVal = 0;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPM10, 1, fVal, SensorType.PM10);



            // The six particle count channels ChPCnt0 to ChPCnt5 each use their own combo and text
            // box and share SensorType.Partical.
            idx = (short)cboModePMCnt0.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt0);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt0, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt0.Text);
            // Particle count limits are floored at 1 rather than 0, e.g. "0" or "-3" are both sent
            // as 1, while 2.5 passes through unchanged.
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt0, 1, fVal, SensorType.Partical);

            idx = (short)cboModePMCnt1.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt1);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt1, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt1.Text);
            // Same floor at 1 as the first count channel.
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt1, 1, fVal, SensorType.Partical);

            idx = (short)cboModePMCnt2.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt2);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt2, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt2.Text);
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt2, 1, fVal, SensorType.Partical);

            idx = (short)cboModePMCnt3.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt3);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt3, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt3.Text);
            // Same floor at 1, applied on ChPCnt3.
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt3, 1, fVal, SensorType.Partical);

            idx = (short)cboModePMCnt4.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt4);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt4, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt4.Text);
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt4, 1, fVal, SensorType.Partical);

            idx = (short)cboModePMCnt5.SelectedIndex;
            if (idx == 0)
            {
                Cmd = new CmdDebug("DisableAI_ChAlarm");
                Ecode = AIProtocol.DisableAI_ChAlarm(gIO, ref Cmd, ChPCnt5);
            }
            else
            {
                Cmd = new CmdDebug("EnableAI_ChAlarmMode");
                Ecode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref Cmd, ChPCnt5, Mode[idx]);
            }
            fVal = (float)Utility.Str2Float(txtHLimitPMCnt5.Text);
            // Same floor at 1 for the last count channel, which finishes the per-channel writes.
            if (fVal <= 0) fVal = 1;
            Cmd = new CmdDebug("Set_High_AlarmLimit");
            Ecode = AIProtocol.SetSensorAlarmLimit(gIO, ref Cmd, ChPCnt5, 1, fVal, SensorType.Partical);


            /****************************************
             *  Buzzer
             ***************************************/
            UInt32 Ch = 0;
            // Only the first uiCtrl.AICh boxes of ckH are read. A value above 18 would index past
            // the array, and boxes beyond AICh never set a bit.
            for (j = 0; j < uiCtrl.AICh; j++)
            {
                // Unchecked boxes leave their bit as zero, so the sent mask fully replaces the
                // buzzer enable set.
                if (ckH[j].Checked == true)
                {
                    // Adds bit j for each checked box, e.g. ckHHCHO (j=0) and ckHCO (j=2) checked
                    // gives 1 + 4 = 5. Each j is visited once, so adding is the same as OR-ing the
                    // bits.
                    Ch = Ch + (UInt32)(1 << j);
                }
            }
            Cmd = new CmdDebug("EnableBuzzer");
            // The mask is sent in one call after every channel's alarm mode and limits have been
            // written.
            Ecode = AIProtocol.SetDLBuzzerEnStatus(gIO, ref Cmd, Ch);

            Cmd = new CmdDebug("SetBuzzerInterval");
            // Index 0 sends the typed interval when it is a valid number. Any other selection sends the fixed value 251.
            if (cboBuzzerMode.SelectedIndex == 0)
            {
                // When the text is not a valid short, for example empty, "1.5" or above 32767,
                // TryParse fails and no interval is sent at all.
                short sBuzzerTime;
                if (short.TryParse(txtBuzzerTime.Text, out sBuzzerTime))
                    Ecode = AIProtocol.SetDL30xBuzzer(gIO, ref Cmd, sBuzzerTime);
            }
            else
                Ecode = AIProtocol.SetDL30xBuzzer(gIO, ref Cmd, 251);

            // Runs only after every alarm and buzzer write above has been issued, whatever their
            // return codes were.
            GetAlarmConfig();
        }
    }
}
