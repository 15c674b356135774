/*
 * Reads the logger's analog sensor channels into text boxes, keeps the Celsius and Fahrenheit
 * controls matched, and writes alarm modes, limits and buzzer settings back to the device. ReadAI
 * and UpdateAlarmConfig both send their commands through the shared gIO connection, one AIProtocol
 * call per channel, with a fresh or reused CmdDebug passed by reference. Whether the CO and CO2
 * channels are read or configured depends on substrings of uiCtrl.ID. When gIO.useProtocol is
 * above zero, humidity, temperature and dew point values are divided by 100 on read and multiplied
 * by 100 on write. The alarm button runs UpdateAlarmConfig only after Var.waitReady succeeds, and
 * UpdateAlarmConfig ends by calling GetAlarmConfig.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL212 : Form
    {
        /// <summary>
        /// Reads each channel in a fixed order (PM, then CO and CO2 if the model has them, then
        /// humidity, TempC, DewC, TempF and DewF) and writes one text box per channel. A failed
        /// read shows "Error" in that box only; the remaining channels are still read.
        /// </summary>
        private void ReadAI()
        {
            short err = -1;
            short recSize = 0;
            float aiValue = 0;
            short stationID = 0;
            // One CmdDebug is reused for every read in this method; only its unsignedData flag is
            // changed between calls.
            CmdDebug info = new CmdDebug("ReadAI");
           
            info.unsignedData = true;
            // aiValue and stationID are passed by ref and shared across all reads, so each
            // successful read overwrites the value left by the previous one.
            err = AIProtocol.ReadAI(gIO, ref info, ChPM, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
                txtAIPM.Text = aiValue.ToString();
            else
                txtAIPM.Text = "Error";

            // IndexOf matches substrings, so variant IDs such as "CL211E" or "CL223WF" also select
            // the CO channel.
            if ((uiCtrl.ID.IndexOf("CL211") >= 0) 
                     || (uiCtrl.ID.IndexOf("CL213") >= 0)
                     || (uiCtrl.ID.IndexOf("CL223") >= 0))
            {
                info.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref info, ChCO, recSize, 14, ref aiValue, ref stationID);
                if (err == 0)
                    txtAICO.Text = aiValue.ToString();
                else
                    txtAICO.Text = "Error";
            }
            // The CO2 channel is read for any ID that contains CL212, CL213 or CL223.
            if ((uiCtrl.ID.IndexOf("CL212")>=0) 
                     || (uiCtrl.ID.IndexOf("CL213") >= 0)
                     || (uiCtrl.ID.IndexOf("CL223") >= 0))
            {
                info.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref info, ChCO2, recSize, 14, ref aiValue, ref stationID);
                if (err == 0)
                    txtAICO2.Text = aiValue.ToString();
                else
                    txtAICO2.Text = "Error";
            }

            // Humidity, temperature and dew point channels are read with unsignedData false. The
            // PM, CO and CO2 reads above set it to true.
            info.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref info, ChHumid, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
            {
                // With useProtocol above zero the raw reading is divided by 100 before formatting,
                // so a raw 2534 is shown as 25.34. Otherwise the value is formatted as received.
                if (gIO.useProtocol > 0)
                    txtAIHumid.Text = Utility.Float2Str((aiValue / 100), 3, 2);
                else
                    txtAIHumid.Text = Utility.Float2Str((aiValue), 3, 2);
            }
            else
            {
                txtAIHumid.Text = "Error";
            }
            
            info.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref info, ChTempC, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAITempC.Text = Utility.Float2Str((aiValue / 100), 3, 2);
                else
                    txtAITempC.Text = Utility.Float2Str((aiValue), 3, 2);
            }
            else
            {
                txtAITempC.Text = "Error";
            }

            info.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref info, ChDewC, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAIDewC.Text = Utility.Float2Str((aiValue / 100), 3, 2);
                else
                    txtAIDewC.Text = Utility.Float2Str((aiValue), 3, 2);
            }
            else
            {
                txtAIDewC.Text = "Error";
            }

            info.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref info, ChTempF, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAITempF.Text = Utility.Float2Str((aiValue / 100), 3, 2);
                else
                    txtAITempF.Text = Utility.Float2Str((aiValue), 3, 2);
            }
            else
            {
                txtAITempF.Text = "Error";
            }

            info.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref info, ChDewF, recSize, 14, ref aiValue, ref stationID);
            if (err == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAIDewF.Text = Utility.Float2Str((aiValue / 100), 3, 2);
                else
                    txtAIDewF.Text = Utility.Float2Str((aiValue), 3, 2);
            }
            else
            {
                txtAIDewF.Text = "Error";
            }
        }
        /// <summary>
        /// UpdateAlarmConfig runs only when Var.waitReady() returns true. waitFlag is set before
        /// that check and cleared afterward on both paths.
        /// </summary>
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The four combo handlers keep each Celsius mode box and its Fahrenheit partner on the
        /// same index. The echoed assignment sets an index the box already has, so the exchange
        /// stops after one round.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex;
        }

        private void cboModeTempF_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex;
        }

        private void cboModeDewC_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex;
        }

        private void cboModeDewF_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex;
        }

        /// <summary>
        /// Shared handler for the Celsius limit boxes, which are told apart by their Tag. The text
        /// must be non-empty and pass both numeric checks before Convert.ToSingle runs. Tags that
        /// are not listed are ignored.
        /// </summary>
        private void TempCToF(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if ((t.Text != "") && Var.IsNumeric(t.Text) && Document.IsNumber(t.Text))
            {
                float f = Utility.CToF(Convert.ToSingle(t.Text));
                switch (t.Tag.ToString())
                {
                    case "LoTC":
                        // The "000.00" format pads to three integer digits. If CToF returns 77,
                        // the Fahrenheit box shows "077.00"; a result of -4 shows "-004.00".
                        txtLLimitTempF.Text = f.ToString("000.00");
                        break;
                    case "HiTC":
                        txtHLimitTempF.Text = f.ToString("000.00");
                        break;
                    case "LoDC":
                        txtLLimitDewF.Text = f.ToString("000.00");
                        break;
                    case "HiDC":
                        txtHLimitDewF.Text = f.ToString("000.00");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of TempCToF: a Fahrenheit limit box with a known Tag updates its Celsius partner,
        /// using the same validation and the same "000.00" format.
        /// </summary>
        private void TempFToC(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if ((t.Text != "") && Var.IsNumeric(t.Text) && Document.IsNumber(t.Text))
            {
                float c = Utility.FToC(Convert.ToSingle(t.Text));
                switch (t.Tag.ToString())
                {
                    case "LoTF":
                        txtLLimitTempC.Text = c.ToString("000.00");
                        break;
                    case "HiTF":
                        txtHLimitTempC.Text = c.ToString("000.00");
                        break;
                    case "LoDF":
                        txtLLimitDewC.Text = c.ToString("000.00");
                        break;
                    case "HiDF":
                        txtHLimitDewC.Text = c.ToString("000.00");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sends, for each channel, its alarm mode, then its high limit, then its low limit
        /// (humidity and temperature channels only). After that it sends the buzzer mask and
        /// interval, and finally calls GetAlarmConfig. Each result in err is overwritten by the
        /// next call, so a failed command does not stop the later ones.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float hVal = 0;
            float lVal = 0;
            short modeVal = 0;
            // Indexed by a mode combo's SelectedIndex. Index 0 never reaches this array because it
            // disables the channel instead, so in practice indices 1 and 2 select "M" and "L".
            string[] alarmMode = { "D", "M", "L" };

            short err = -1;
            // The position of each check box in this array is its bit number in the buzzer mask
            // built at the end of the method. IDs that match no case below keep this eight-entry
            // default.
            CheckBox[] cboHiAlarm = {ckHCO,ckHCO2,ckHPM,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF};

            // This switch compares whole IDs, unlike the substring tests elsewhere. The array
            // layout shifts with the model: for CL210 bit 0 is PM, while for CL213 bit 0 is CO and
            // PM is bit 2.
            switch (uiCtrl.ID)
            {
                case "CL210": 
                case "CL210E":
                case "CL210WF":
                    cboHiAlarm = new CheckBox[] { ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL211":
                case "CL211E":
                case "CL211WF":
                    cboHiAlarm = new CheckBox[] { ckHCO, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL212":
                case "CL212E":
                case "CL212WF":
                     cboHiAlarm = new CheckBox[] { ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL213":
                case "CL213E":
                case "CL213WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                     cboHiAlarm = new CheckBox[] { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                default:
                    break;
            }

            CmdDebug info = new CmdDebug("");
            short i = 0;
            //Configure PM sensor
            modeVal = Convert.ToInt16(cboModePM.SelectedIndex);
            // Mode index 0 disables the channel's alarm; any other index enables it with the
            // letter taken from alarmMode.
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChPM);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChPM, alarmMode[modeVal]);
            }
            // The PM high limit is clamped to 0..400 and written back to the text box, so an entry
            // of 500 is sent as 400 and shows as 400. No low limit is sent for PM.
            hVal = Utility.Str2Float(txtHLimitPM.Text);
            info = new CmdDebug("Set_High_AlarmLimit");
            if (hVal < 0)
                hVal = 0;
            else if (hVal > 400)
                hVal = 400;
            txtHLimitPM.Text = hVal.ToString();
            // The fourth argument selects which limit is set: 1 for the high limit here, 0 for the
            // low limit in the humidity and temperature blocks below.
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChPM, 1, hVal, SensorType.PM25);

            //Configure CO2 sensor
            if ((uiCtrl.ID.IndexOf("CL212") >= 0) 
                     || (uiCtrl.ID.IndexOf("CL213") >= 0)
                     || (uiCtrl.ID.IndexOf("CL223") >= 0))
            {
                // CO2 exists only on CL212, CL213 and CL223 IDs. Its high limit is clamped to
                // 0..9999 and echoed back to the box the same way as PM.
                modeVal = Convert.ToInt16(cboModeCO2.SelectedIndex);
                if (modeVal == 0)
                {
                    info = new CmdDebug("DisableAI_ChAlarm");
                    err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChCO2);
                }
                else
                {
                    info = new CmdDebug("EnableAI_ChAlarmMode");
                    err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChCO2, alarmMode[modeVal]);
                }
                hVal = Utility.Str2Float(txtHLimitCO2.Text);
                if (hVal < 0)
                    hVal = 0;
                else if (hVal > 9999)
                    hVal = 9999;
                txtHLimitCO2.Text = hVal.ToString();
                info = new CmdDebug("Set_High_AlarmLimit");
                err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChCO2, 1, hVal, SensorType.CO2);
            }

            //Configure CO sensor
            if ((uiCtrl.ID.IndexOf("CL211") >= 0)
                     || (uiCtrl.ID.IndexOf("CL213") >= 0)
                     || (uiCtrl.ID.IndexOf("CL223") >= 0))
            {
                // CO exists only on CL211, CL213 and CL223 IDs. Its high limit is clamped to
                // 0..1000; an entry of -5 is sent and shown as 0.
                modeVal = Convert.ToInt16(cboModeCO.SelectedIndex);
                if (modeVal == 0)
                {
                    info = new CmdDebug("DisableAI_ChAlarm");
                    err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChCO);
                }
                else
                {
                    info = new CmdDebug("EnableAI_ChAlarmMode");
                    err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChCO, alarmMode[modeVal]);
                }
                hVal = Utility.Str2Float(txtHLimitCO.Text);
                if (hVal < 0)
                    hVal = 0;
                else if (hVal > 1000)
                    hVal = 1000;
                txtHLimitCO.Text = hVal.ToString();
                info = new CmdDebug("Set_High_AlarmLimit");
                err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChCO, 1, hVal, SensorType.CO);
            }

            //Configure Humidity sensor
            modeVal = Convert.ToInt16(cboModeHumid.SelectedIndex);
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChHumid);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChHumid, alarmMode[modeVal]);
            }
            //HLimit
            hVal = Utility.Str2Float(txtHLimitHumid.Text);
            // Humidity limits are not clamped. When useProtocol is above zero they are scaled by
            // 100 to match the division in ReadAI, so an entry of 45.5 is sent as 4550.
            if (gIO.useProtocol > 0) hVal *= 100;           
            info = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChHumid, 1, hVal, SensorType.Humidity);
            //LLimit
            lVal = Utility.Str2Float(txtLLimitHumid.Text);
            if (gIO.useProtocol > 0) lVal *= 100;
            info = new CmdDebug("Set_Low_AlarmLimit");
            // Humidity, temperature and dew point channels each receive a low limit after the high
            // one. The low limit is scaled the same way as the high limit.
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChHumid, 0, lVal, SensorType.Humidity);

            //Configure  TempC sensor
            modeVal = Convert.ToInt16(cboModeTempC.SelectedIndex);
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChTempC);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChTempC, alarmMode[modeVal]);
            }
            // The TempC and TempF limits are sent as two separate channels. The conversion
            // handlers only fill the partner box when a text changes, so the two pairs are sent
            // exactly as they appear in the boxes.
            hVal = Utility.Str2Float(txtHLimitTempC.Text);
            if (gIO.useProtocol > 0) hVal *= 100;
            info = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChTempC, 1, hVal, SensorType.Temperature);
            lVal = Utility.Str2Float(txtLLimitTempC.Text);
            if (gIO.useProtocol > 0) lVal *= 100;
            info = new CmdDebug("Set_Low_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChTempC, 0, lVal, SensorType.Temperature);

            //Configure  TempF sensor
            modeVal = Convert.ToInt16(cboModeTempF.SelectedIndex);
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChTempF);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChTempF, alarmMode[modeVal]);
            }
            // TempF limits are read from the Fahrenheit boxes and scaled by 100 under the same
            // useProtocol condition.
            hVal = Utility.Str2Float(txtHLimitTempF.Text);
            if (gIO.useProtocol > 0) hVal *= 100;
            info = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChTempF, 1, hVal, SensorType.Temperature);
            lVal = Utility.Str2Float(txtLLimitTempF.Text);
            if (gIO.useProtocol > 0) lVal *= 100;
            info = new CmdDebug("Set_Low_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChTempF, 0, lVal, SensorType.Temperature);

            //Configure  DewC sensor
            modeVal = Convert.ToInt16(cboModeDewC.SelectedIndex);
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChDewC);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChDewC, alarmMode[modeVal]);
            }
            // Dew point channels use SensorType.Temperature, the same as TempC and TempF.
            hVal = Utility.Str2Float(txtHLimitDewC.Text);
            if (gIO.useProtocol > 0) hVal *= 100;
            info = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChDewC, 1, hVal, SensorType.Temperature);
            lVal = Utility.Str2Float(txtLLimitDewC.Text);
            if (gIO.useProtocol > 0) lVal *= 100;
            info = new CmdDebug("Set_Low_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChDewC, 0, lVal, SensorType.Temperature);

            //Configure  DewF sensor
            modeVal = Convert.ToInt16(cboModeDewF.SelectedIndex);
            if (modeVal == 0)
            {
                info = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_ChAlarm(gIO, ref info, ChDewF);
            }
            else
            {
                info = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableAI_ChAlarmMode(gIO, ref info, ChDewF, alarmMode[modeVal]);
            }
            // DewF is the last channel configured before the buzzer settings are sent.
            hVal = Utility.Str2Float(txtHLimitDewF.Text);
            if (gIO.useProtocol > 0) hVal *= 100;
            info = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChDewF, 1, hVal, SensorType.Temperature);
            lVal = Utility.Str2Float(txtLLimitDewF.Text);
            if (gIO.useProtocol > 0) lVal *= 100;
            info = new CmdDebug("Set_Low_AlarmLimit");
            err = AIProtocol.SetSensorAlarmLimit(gIO, ref info, ChDewF, 0, lVal, SensorType.Temperature);
            //BuzzerCtrl
            UInt32 buzzerMask = 0;
            // Builds one bit per analog channel: bit i is set when cboHiAlarm[i] is checked. On a
            // CL212, checking ckHCO2 (index 0) and ckHTemC (index 3) gives a mask of 1 + 8 = 9.
            // uiCtrl.AICh must not exceed the length of the model's array, or the indexing throws.
            for (i = 0; i < uiCtrl.AICh; i++)
            {
                if (cboHiAlarm[i].Checked)
                {
                    buzzerMask += Convert.ToUInt32(1 << i);
                }
            }
            info = new CmdDebug("EnableBuzzer");
            // The mask is sent before the interval. Channels whose bits are clear are left out of
            // the buzzer.
            err = AIProtocol.SetDLBuzzerEnStatus(gIO, ref info, buzzerMask);
            info = new CmdDebug("SetBuzzerInterval");
            // Buzzer mode 0 sends the typed time, which must parse as a short or no interval is
            // sent. Every other mode sends a fixed 251.
            if (cboBuzzerMode.SelectedIndex == 0)
            {
                short buzzerTime;
                if (short.TryParse(txtBuzzerTime.Text, out buzzerTime))
                    err = AIProtocol.SetDL30xBuzzer(gIO, ref info, buzzerTime);
            }
            else
                err = AIProtocol.SetDL30xBuzzer(gIO, ref info, 251);
            // Runs after every command above, regardless of each command's result.
            GetAlarmConfig();
        }
    }

}
