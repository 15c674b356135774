/*
 * Reads and writes a data logger's alarm settings, alarm indicators, digital-output state and
 * sensor offsets for a WinForms form, through AIProtocol calls on the shared gIO connection.
 * GetAlarmConfig fills the limit, mode and buzzer controls, and it disables panelDO once any
 * channel has a nonzero alarm mode. getDOAlarmON paints high and low indicator circles from the
 * per-channel delay bytes. The DO checkbox cKDO serves three views chosen by rdo_DO, rdo_PO and
 * rdo_SA (live output, power-on value and safe value), with powerOnBit, safeBit and doBit holding
 * one byte per channel that is packed into bit masks for the device. Handlers that talk to the
 * device set Var.waitFlag, go on only if Var.waitReady() returns true, and clear the flag before
 * returning, while the activated field keeps cKDO_CheckStateChanged from sending output during
 * programmatic reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL212 : Form
    {
        /// <summary>
        /// Reads every alarm limit and mode the model supports, then the buzzer enable flags and
        /// the buzzer interval. Each value is written into its control only when its read returns
        /// ERR_NoError, so a failed read leaves the previous text or selection in place. The
        /// returned code is the one from the last call (the buzzer interval read), not a summary of
        /// all the reads.
        /// </summary>
        public short GetAlarmConfig()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            uint doValue = 0;
            byte[] delaySec = new byte[7];
            float fLowLimit = 0, fHighLimit = 0;
            short mode = 0;
            CmdDebug dc = new CmdDebug("");
            // Set when any channel read back has a nonzero alarm mode; at the end it decides
            // whether the DO panel can be used by hand.
            bool bAlarm = false;
            int nOffset = 0;
            CheckBox[] cBox;
            short buzzerInterval, buzzerMode;

            // Picks the buzzer-enable checkboxes in the channel order of aiBuzzOnStatus: CO and
            // CO2 come first on models that have them, then PM, humidity, temperature °C and °F,
            // and dew point °C and °F. Example: on a CL212, entry 0 is ckHCO2 and entry 1 is
            // ckHPM. IDs not listed get the full eight-entry list.
            switch (uiCtrl.ID)
            {
                case "CL210":
                case "CL210E":
                case "CL210WF":
                    cBox = new CheckBox[] { ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL211":
                case "CL211E":
                case "CL211WF":
                    cBox = new CheckBox[] { ckHCO,ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL212":
                case "CL212E":
                case "CL212WF":
                    cBox = new CheckBox[] { ckHCO2,ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                case "CL213":
                case "CL213E":
                case "CL213WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    cBox = new CheckBox[] { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
                default:
                    cBox = new CheckBox[] { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    break;
            }           

            dc = new CmdDebug("Get_PM_High_AlarmLimit");
            // The argument 1 asks for the high limit; the humidity, temperature and dew calls
            // below pass 0 for the low limit. PM reads only a high limit here.
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChPM, 1, ref fHighLimit, SensorType.PM25);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                // ToSensorStr formats the value according to the sensor type passed with it.
                txtHLimitPM.Text = Utility.ToSensorStr(fHighLimit, SensorType.PM25);
            }

            dc = new CmdDebug("Get_PM_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChPM, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                // The device's mode value is used directly as the combo box index, so the item
                // order of cboModePM has to follow the device's mode numbering.
                cboModePM.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            // IndexOf matches substrings, so CL211E and CL211WF also pass this test; only these
            // families read a CO channel.
            if (uiCtrl.ID.IndexOf("CL211") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                dc = new CmdDebug("Get_CO_High_AlarmLimit");
                retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChCO, 1, ref fHighLimit, SensorType.CO);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr(fHighLimit, SensorType.CO);
                }
                dc = new CmdDebug("Get_CO_ChAlarmMode");
                retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChCO, ref mode);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    cboModeCO.SelectedIndex = mode;
                    if (mode != 0)
                        bAlarm = true;
                }
            }
            // Same substring rule for CO2, covering the CL212, CL213 and CL223 variants.
            if(uiCtrl.ID.IndexOf("CL212") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                dc = new CmdDebug("Get_CO2_High_AlarmLimit");
                retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChCO2, 1, ref fHighLimit, SensorType.CO2);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr(fHighLimit,SensorType.CO2);
                }
                dc = new CmdDebug("Get_CO2_ChAlarmMode");
                retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChCO2, ref mode);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    cboModeCO2.SelectedIndex = mode;
                    if (mode != 0)
                        bAlarm = true;
                }
            }


            dc = new CmdDebug("Get_Humidity_High_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChHumid, 1, ref fHighLimit, SensorType.Humidity);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(fHighLimit, SensorType.Humidity);
            }
            dc = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChHumid, 0, ref fLowLimit, SensorType.Humidity);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(fLowLimit, SensorType.Humidity);
            }
            dc = new CmdDebug("Get_Humidity_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChHumid, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                cboModeHumid.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            // Temperature is read twice, from ChTempC and from ChTempF, each with its own limits
            // and mode. Dew point is read the same way from ChDewC and ChDewF, and all four
            // channels use SensorType.Temperature for formatting.
            dc = new CmdDebug("Get_Temperature_High_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChTempC, 1, ref fHighLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(fHighLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChTempC, 0, ref fLowLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(fLowLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChTempC, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                cboModeTempC.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChTempF, 1, ref fHighLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(fHighLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChTempF, 0, ref fLowLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(fLowLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChTempF, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                cboModeTempF.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            dc = new CmdDebug("Get_Dew_High_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChDewC, 1, ref fHighLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(fHighLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChDewC, 0, ref fLowLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(fLowLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Temperature_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChDewC, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                cboModeDewC.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChDewF, 1, ref fHighLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(fHighLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Dew_Low_AlarmLimit");
            retVal = AIProtocol.GetSensorAlarmLimit(gIO, ref dc, ChDewF, 0, ref fLowLimit, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(fLowLimit, SensorType.Temperature);
            }

            dc = new CmdDebug("Get_Dew_ChAlarmMode");
            retVal = AIProtocol.GetAI_ChAlarmMode(gIO, ref dc, ChDewF, ref mode);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                cboModeDewF.SelectedIndex = mode;
                if (mode != 0)
                    bAlarm = true;
            }

            // Buzzer
            byte[] aiBuzzOnStatus = new byte[uiCtrl.AICh];
            // aiBuzzOnStatus holds one byte per analog channel. A value of 1 checks the matching
            // cBox entry, and any other value clears it.
            dc = new CmdDebug("GetBuzzerEnStatus");
            retVal = AIProtocol.GetDLBuzzerEnStatus(gIO, ref dc, ref doValue, aiBuzzOnStatus);
            // The loop runs uiCtrl.AICh times and indexes cBox with the same i, so cBox must hold
            // at least that many entries for the model.
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                if (aiBuzzOnStatus[i] == 1)
                    cBox[i].Checked = true;
                else
                    cBox[i].Checked = false;
            }

            //  Buzzer
            buzzerInterval = 0; buzzerMode = 0;
            dc = new CmdDebug("GetBuzzerInterval");
            retVal = AIProtocol.GetDL30xBuzzer(gIO, ref dc, ref buzzerInterval);
            // Intervals above 250 are shown as the second buzzer mode with the seconds box hidden;
            // 250 or less selects the first mode and shows the value in seconds. Example: 300
            // selects index 1 and hides txtBuzzerTime, while 30 selects index 0 and shows "30".
            if (buzzerInterval > 250)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
                cboBuzzerMode.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
                cboBuzzerMode.SelectedIndex = 0;
                txtBuzzerTime.Text = buzzerInterval.ToString();
            }

            // Any channel with an alarm mode set disables manual DO control. Example: humidity at
            // mode 2 with every other mode at 0 still disables panelDO, and cKDO_CheckStateChanged
            // then skips its write.
            if (bAlarm)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;            

            return retVal;
        }
        /// <summary>
        /// Reads the live DO state and shows it in cKDO. Offline, the value comes from OffLineDO,
        /// which cKDO_CheckStateChanged stores when it writes while offline.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            short status = 0;
            short doValue = 0, diValue = 0;
            CmdDebug dc = new CmdDebug("GetAlarmStatus_DIO");

            // While activated is cleared, cKDO_CheckStateChanged does nothing, so setting
            // cKDO.Checked below only shows the state and does not send it back to the device.
            // activated is set again before returning, even after a failed read.
            activated = false;
            if (gIO.isOffline)
            {
                doValue = (short)OffLineDO;
                retVal = (short)Var.ErrorCode.ERR_NoError;
            }
            else
                retVal = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref dc, ref status, ref doValue, ref diValue);

            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                // Any nonzero DO mask checks the single box; 1 and 2 both check it.
                if (doValue > 0)
                {
                    cKDO.Checked = true;
                }
                else
                {
                    cKDO.Checked = false;
                }
            }
            activated = true;

            return retVal;
        }
        /// <summary>
        /// Paints a filled circle covering the PictureBox in the configured alarm-on or alarm-off
        /// color. Drawing made through CreateGraphics is not kept by the control, so a repaint
        /// erases it until this method is called again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush Paint;
            Graphics gpt;

            if (onStatus)
            {
                Paint = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                gpt = pBox.CreateGraphics();
                gpt.FillEllipse(Paint, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                Paint = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                gpt = pBox.CreateGraphics();
                gpt.FillEllipse(Paint, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            // The brush and the Graphics object are disposed here for both branches.
            Paint.Dispose();
            gpt.Dispose();
        }
        /// <summary>
        /// Reads all high and low alarm states in one call and colors each indicator. A nonzero
        /// delay byte for a channel means that side is in alarm.
        /// </summary>
        private void getDOAlarmON()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError, stopCh = 0;
            uint loAlarmStatus = 0, hiAlarmStatus = 0;
            byte[] loDelay = new byte[uiCtrl.AICh], hiDelay = new byte[uiCtrl.AICh];
            CmdDebug dc = new CmdDebug("GetAIAlarmON_HiLo");

            // activated is cleared for the duration of the read and set again at the end, as in
            // GetAlarmDIOStatus.
            activated = false;
            stopCh = -1;
            // hiDelay is passed before loDelay, following the parameter order of the call; each
            // array holds uiCtrl.AICh bytes.
            retVal = AIProtocol.GetAIAlarmON_HiLo(gIO, ref dc, stopCh, ref loAlarmStatus, ref hiAlarmStatus, hiDelay, loDelay);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                // A channel number becomes an array index by subtracting hiAlmStartCh for high
                // alarms, or lowAlmStartCh for low alarms. Example: with ChHumid at 3 and
                // hiAlmStartCh at 1, the humidity high state is hiDelay[2].
                if (hiDelay[ChPM - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM, false);
                }
                // The CO and CO2 indicators are touched only on models whose ID contains the
                // matching family name. PM, CO and CO2 have no low indicator.
                if (uiCtrl.ID.IndexOf("CL211") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
                {
                    if (hiDelay[ChCO - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO, false);
                    }
                }
                if(uiCtrl.ID.IndexOf("CL212") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
                {
                    if (hiDelay[ChCO2 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO2, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO2, false);
                    }
                }
                if (hiDelay[ChHumid - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }
                if (loDelay[ChHumid - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }
                if (hiDelay[ChTempC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }
                if (loDelay[ChTempC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }
                if (hiDelay[ChTempF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }
                if (loDelay[ChTempF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }
                if (hiDelay[ChDewC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }
                if (loDelay[ChDewC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }
                if (hiDelay[ChDewF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }
                if (loDelay[ChDewF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }
            }
            activated = true;
        }
        private bool UpdateSystem()
        {
            bool bCheck = false;
            short retVal = 0;

            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                bCheck = true;
            }

            return bCheck;
        }
        /// <summary>
        /// Reads the buzzer interval into txtBuzzer, lbSec and cboBuzzer, using the same rule
        /// GetAlarmConfig applies to its own buzzer controls: an interval above 250 selects index 1
        /// and hides the seconds box. The status code of the read is not used.
        /// </summary>
        private void LoadSystem()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            short nStart = 0, nLevel = 0;
            short Interval = 0;

            //  Buzzer
            CmdDebug dc = new CmdDebug("GetBuzzerInterval");
            retVal = AIProtocol.GetDL30xBuzzer(gIO, ref dc, ref Interval);
            if (Interval > 250)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;
            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzer.Text = Interval.ToString();
            }
        }       
        /// <summary>
        /// Stores the state of cKDO as the power-on value, then writes both the power-on and safe
        /// values to the device. The safe bits keep whatever safeBit already held.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            // cBox has a single entry, so the loop reads cKDO for index 0.
            CheckBox[] cBox = new CheckBox[] { cKDO };
            int index = 0;

            // doBit is replaced with a fresh array sized to the DO channel count;
            // cKDO_CheckStateChanged later reuses this array.
            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (index = 0; index < uiCtrl.DOCh; index++)
                {
                    if (cBox[index].Checked)
                    {
                        doBit[index] = 1;
                    }
                    else
                    {
                        doBit[index] = 0;
                    }
                    // powerOnBit is updated in place, so it must already hold at least uiCtrl.DOCh
                    // entries.
                    powerOnBit[index] = doBit[index];
                }
                // The return code is not used here. On success, SetPowerOnSafeValue reloads the
                // configuration into cKDO.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Same as btnPowerOn_Click, but stores into safeBit and leaves powerOnBit as it was.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int index = 0;
            CheckBox[] cBox = new CheckBox[] { cKDO };

            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (index = 0; index < uiCtrl.DOCh; index++)
                {
                    if (cBox[index].Checked)
                    {
                        doBit[index] = 1;
                    }
                    else
                    {
                        doBit[index] = 0;
                    }
                    safeBit[index] = doBit[index];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into bit masks, with channel n at bit n, and writes both in
        /// one command. Because each entry is 0 or 1, adding the shifted values gives the same
        /// result as OR-ing them. Example: two channels with bits {1, 0} give 1, and {1, 1} give 3.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            CmdDebug dc = new CmdDebug("SetPower_Safe_AI");
            ushort poval = 0, safeVal = 0;

            for (int nIndex = 0; nIndex < uiCtrl.DOCh; nIndex++)
                poval += (ushort)(powerOnBit[nIndex] << nIndex);
            for (int nIndex = 0; nIndex < uiCtrl.DOCh; nIndex++)
                safeVal += (ushort)(safeBit[nIndex] << nIndex);

            retVal = AIProtocol.SetPower_Safe_AI(gIO, ref dc, poval, safeVal);
            // The cached powerONValue and safeValue are updated, and the device is read back, only
            // after a successful write, so cKDO then shows what the device now holds.
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                powerONValue = poval;
                safeValue = safeVal;
                GetPowerOnSafeConfig();
            }
            return retVal;
        }
        /// <summary>
        /// Reads the power-on and safe masks, unpacks them into powerOnBit and safeBit, and shows
        /// in cKDO whichever one the selected radio button names.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            ushort powerOnVal = 0, safeOnVal = 0;
            CmdDebug dc = new CmdDebug("GetPower_Safe_AI");

            retVal = AIProtocol.GetPower_Safe_AI(gIO, ref dc, ref powerOnVal, ref safeOnVal);
            // A failed read leaves these fields and cKDO as they were.
            if (retVal != 0)
                return retVal;
            powerONValue = powerOnVal;
            safeValue = safeOnVal;

            // Unpacks each mask into the per-channel byte arrays that SetPowerOnSafeValue and the
            // loop below work with.
            Protocol.toBinary((uint)powerOnVal, gIO.module.doCh, powerOnBit);
            Protocol.toBinary((uint)safeOnVal, gIO.module.doCh, safeBit);
            // Each pass writes the same cKDO, so with more than one channel the last channel's bit
            // decides. With neither rdo_PO nor rdo_SA checked, the box is left as it was.
            for (short i = 0; i < uiCtrl.DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
            }
            return retVal;
        }       
        /// <summary>
        /// Sends the manual DO state when the box changes. It does so only if activated is set, the
        /// wait succeeds, panelDO is enabled (no channel has an alarm mode) and the live-output
        /// view rdo_DO is selected. It relies on doBit already holding at least uiCtrl.DOCh
        /// entries.
        /// </summary>
        private void cKDO_CheckStateChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked)
                        {
                            short SiteID = 0, retVal = (short)Var.ErrorCode.ERR_NoError;
                            CmdDebug dc = new CmdDebug("");

                            dc = new CmdDebug("AI_DOOutput");
                            short uDoValue = 0;
                            if (cKDO.Checked)
                                doBit[0] = 1;
                            else
                                doBit[0] = 0;
                            // Packs doBit into a mask with channel i at bit i. Only bit 0 comes
                            // from the checkbox; other channels keep their stored bytes.
                            for (int i = 0; i < uiCtrl.DOCh; i++)
                                uDoValue += (short)(doBit[i] << i);

                            // When gIO.useProtocol is above zero, only channel SiteID (0) is
                            // written, with its own bit; otherwise -1 is passed along with the
                            // whole mask. Example: a checked cKDO gives doBit[0] = 1 and uDoValue
                            // = 1 on both paths.
                            if (gIO.useProtocol > 0)
                                retVal = AIProtocol.SetAI_DOOutput(gIO, ref dc, SiteID, doBit[SiteID]);
                            else
                            {
                                retVal = AIProtocol.SetAI_DOOutput(gIO, ref dc, -1, uDoValue);
                            }
                            // Offline, the mask is kept in OffLineDO so that GetAlarmDIOStatus can
                            // show it again.
                            if (gIO.isOffline)
                                OffLineDO = (uint)uDoValue;
                        }
                    }
                }
                Var.waitFlag = false;
            }                    
        }
        /// <summary>
        /// Refreshes the DO area for the selected view. The live view enables the power-on and safe
        /// buttons and reads the live output. The power-on and safe views disable those buttons and
        /// show the stored configuration. With no view selected, the live output is read.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
            {                
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if(rdo_PO.Checked || rdo_SA.Checked)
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
        /// Raises the humidity offset by the step chosen with rdo1th (1 when checked, else 0.1),
        /// writes it, and on success reads it back into the box. Text that does not parse as a
        /// number sends nothing. Example: "2.50" with the 0.1 step sends 2.6.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset;
                // double.TryParse uses the current culture, so the decimal separator in the box
                // has to match the system setting.
                if (!double.TryParse(txtHumidityOffset.Text, out Offset))
                {
                    // The flag is cleared here because this early return skips the clear at the
                    // end of the method.
                    Var.waitFlag = false;
                    return;
                }

                if (rdo1th.Checked)
                    Offset += 1;
                else
                    Offset += 0.1;

                short retVal = (short)Var.ErrorCode.ERR_NoError;
                CmdDebug dc = new CmdDebug("SetHumidityOffset");

                retVal = AIProtocol.SetSensorOffset(gIO, ref dc, Offset, SensorType.Humidity);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the humidity offset and shows it formatted by Double2Str; a failed read leaves the
        /// box unchanged.
        /// </summary>
        private void GetHumidityOffset()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            double Offset = 0;
            CmdDebug dc = new CmdDebug("");

            retVal = AIProtocol.GetSensorOffset(gIO, ref dc, ref Offset, SensorType.Humidity);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtHumidityOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }
        /// <summary>
        /// Mirror of btnHumidityUp_Click that subtracts the step instead. Example: "0.00" with the
        /// 1 step sends -1.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset;
                if (!double.TryParse(txtHumidityOffset.Text, out Offset))
                {
                    Var.waitFlag = false;
                    return;
                }

                if (rdo1th.Checked)
                    Offset -= 1;
                else
                    Offset -= 0.1;

                short retVal = (short)Var.ErrorCode.ERR_NoError;
                CmdDebug dc = new CmdDebug("SetHumidityOffset");

                retVal = AIProtocol.SetSensorOffset(gIO, ref dc, Offset, SensorType.Humidity);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Temperature counterpart of btnHumidityUp_Click. retVal is never assigned from the write,
        /// so GetTemperatureOffset runs after every write attempt and the box shows whatever the
        /// device reports.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out Offset))
                {
                    Var.waitFlag = false;
                    return;
                }

                if (rdo1th.Checked)
                    Offset += 1;
                else
                    Offset += 0.1;

                short retVal = (short)Var.ErrorCode.ERR_NoError;
                CmdDebug dc = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref dc, Offset, SensorType.Temperature);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Same as GetHumidityOffset, but for SensorType.Temperature and txtTemperatureOffset.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short retVal = (short)Var.ErrorCode.ERR_NoError;
            double Offset = 0;
            CmdDebug dc = new CmdDebug("GetTemperatureOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref dc, ref Offset, SensorType.Temperature);
            if (retVal == (short)Var.ErrorCode.ERR_NoError)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }
        /// <summary>
        /// Subtracting counterpart of btnTemperatureUp_Click, with the same read-back after every
        /// write attempt.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out Offset))
                {
                    Var.waitFlag = false;
                    return;
                }

                if (rdo1th.Checked)
                    Offset -= 1;
                else
                    Offset -= 0.1;

                short retVal = (short)Var.ErrorCode.ERR_NoError;
                CmdDebug dc = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref dc, Offset, SensorType.Temperature);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// The clicked button's Tag picks the channel, and the argument 1 clears that channel's
        /// high alarm latch. Tags not listed reach the default case and send nothing, and the
        /// status code is not acted on.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string chTag = ((Button)sender).Tag.ToString();
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug dc = new CmdDebug("");
                switch (chTag)
                {
                    case "PM":
                        dc = new CmdDebug("Clear_PM_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChPM);
                        break;
                    case "CO":
                        dc = new CmdDebug("Clear_CO_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChCO);
                        break;
                    case "CO2":
                        dc = new CmdDebug("Clear_CO2_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChCO2);
                        break;
                    case "Humidity":
                        dc = new CmdDebug("Clear_Humidity_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChHumid);
                        break;
                    case "TemperatureC":
                        dc = new CmdDebug("Clear_Temperature_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChTempC);
                        break;
                    case "TemperatureF":
                        dc = new CmdDebug("Clear_Temperature_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChTempF);
                        break;
                    case "DewC":
                        dc = new CmdDebug("Clear_Dew_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChDewC);
                        break;
                    case "DewF":
                        dc = new CmdDebug("Clear_Dew_High_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 1, ChDewF);
                        break;
                    default:
                        break;
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Low-latch counterpart of Clear_High_Latch, passing 0. Tags without a case here send
        /// nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string chTag = ((Button)sender).Tag.ToString();
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug dc = new CmdDebug("");
                switch (chTag)
                {
                    case "PM":
                        dc = new CmdDebug("Clear_PM_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChPM);
                        break;
                    case "CO2":
                        dc = new CmdDebug("Clear_CO2_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChCO2);
                        break;
                    case "Humidity":
                        dc = new CmdDebug("Clear_Humidity_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChHumid);
                        break;
                    case "TemperatureC":
                        dc = new CmdDebug("Clear_Temperature_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChTempC);
                        break;
                    case "TemperatureF":
                        dc = new CmdDebug("Clear_Temperature_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChTempF);
                        break;
                    case "DewC":
                        dc = new CmdDebug("Clear_Dew_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChDewC);
                        break;
                    case "DewF":
                        dc = new CmdDebug("Clear_Dew_Low_Latch");
                        retVal = AIProtocol.ClearAI_AlarmLatch(gIO, ref dc, 0, ChDewF);
                        break;
                    default:
                        break;
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Keeps the seconds box in step with the chosen buzzer mode, using LoadSystem's rule:
        /// index 1 hides txtBuzzer and lbSec, and any other index shows them.
        /// </summary>
        private void cboBuzzer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBuzzer.SelectedIndex == 1)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
            }
        }
        /// <summary>
        /// Shared by the PM up and down buttons. Tag "0" adds the step and any other tag subtracts
        /// it; the step is 10 when rdo10 is checked and 1 otherwise. Example: "25" with rdo10
        /// checked and Tag "1" sends 15. On success the value is read back through GetPMOffset.
        /// </summary>
        private void SetPMOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset;
                if (!double.TryParse(txtPMOffset.Text, out Offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo10.Checked)
                        Offset += 10;
                    else
                        Offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        Offset -= 10;
                    else
                        Offset -= 1;
                }

                short retVal = (short)Var.ErrorCode.ERR_NoError;
                CmdDebug dc = new CmdDebug("SetHumidityOffset");

                retVal = AIProtocol.SetSensorOffset(gIO, ref dc, Offset, SensorType.PM25);
                if (retVal == (short)Var.ErrorCode.ERR_NoError)
                {
                    GetPMOffset(SensorType.PM25);
                }
            }
            Var.waitFlag = false;
        }
    }
}
