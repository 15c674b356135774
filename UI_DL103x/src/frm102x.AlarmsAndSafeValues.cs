/*
 * Reads and writes a data logger's sensor alarm settings, alarm indicators, digital-output
 * power-on and safe values, and humidity offset, all through AIProtocol calls over the shared gIO
 * connection. GetAlarmConfig fills the limit text boxes, mode combo boxes and buzzer checkboxes
 * from the device, and locks panelDO when any alarm mode read back is non-zero. getDOAlarmON polls
 * the high and low alarm states and paints each indicator through SetAlarmColor. The power-on and
 * safe-value buttons copy checkbox states into the shared powerOnBit and safeBit arrays;
 * SetPowerOnSafeValue packs both into masks and writes them, then GetPowerOnSafeConfig reads them
 * back into the same arrays and checkboxes. The humidity button writes the shown offset plus one
 * step, then reads it back to refresh the text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANNOTRA
{
    public partial class frm102x : Form
    {
        /// <summary>
        /// Pulls the alarm setup for every channel the model has into the form and returns the
        /// status of the last device call made, the buzzer interval read, not a combined result of
        /// all the reads. Each read updates its control only when it returns 0, so a failed read
        /// leaves that control showing what it had before.
        /// </summary>
        public short GetAlarmConfig()
        {
            short hr = 0;
            uint setStat = 0;
            // This 7-byte array is replaced before use by one sized to uiCtrl.AICh.
            byte[] buzzerENBit = new byte[7];
            float lowSensor = 0, hiSensor = 0;
            short alarmMode = 0;
            CmdDebug dbg = new CmdDebug("");
            Boolean bConfigStatus = false;

            // Default buzzer checkbox order, kept for any ID not matched by the switch below; it
            // has 8 entries.
            CheckBox[] ckBzArray_tmp={ckHCO,ckHCO2,ckHPM25,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF};
            CheckBox[] ckBzArray = ckBzArray_tmp;

            // Selects a checkbox array whose order matches the bit order of the buzzer enable read
            // further down, so bit i drives ckBzArray[i]. For example, with DL1021 bit 0 goes to
            // ckHCO and bit 1 to ckHPM25, while with DL1020 bit 0 goes to ckHPM25. IDs here must
            // match exactly, unlike the substring tests used for the CO and CO2 blocks.
            switch (uiCtrl.ID)
            {
                default:
                    break;
                case "DL1020":
                case "DL1020E":
                case "DL1020WF":
                case "CL220":
                case "CL220E":
                case "CL220WF":
                    CheckBox[] ckBzArray2 ={ckHPM25,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF,ckHPM1,ckHPM10,ckHPMCnt0,
                        ckHPMCnt1,ckHPMCnt2,ckHPMCnt3,ckHPMCnt4,ckHPMCnt5};
                    ckBzArray = ckBzArray2;
                    break;
                case "DL1021":
                case "DL1021E":
                case "DL1021WF":
                case "CL221":
                case "CL221E":
                case "CL221WF":
                    CheckBox[] ckBzArray3 ={ckHCO,ckHPM25,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF,ckHPM1,ckHPM10,ckHPMCnt0,
                        ckHPMCnt1,ckHPMCnt2,ckHPMCnt3,ckHPMCnt4,ckHPMCnt5};
                    ckBzArray = ckBzArray3;
                    break;
                case "DL1022":
                case "DL1022E":
                case "DL1022WF":
                case "CL222":
                case "CL222E":
                case "CL222WF":
                    CheckBox[] ckBzArray4 ={ckHCO2,ckHPM25,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF,ckHPM1,ckHPM10,ckHPMCnt0,
                        ckHPMCnt1,ckHPMCnt2,ckHPMCnt3,ckHPMCnt4,ckHPMCnt5};
                    ckBzArray = ckBzArray4;
                    break;
                case "DL1023":
                case "DL1023E":
                case "DL1023WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    CheckBox[] ckBzArray5 ={ckHCO,ckHCO2,ckHPM25,ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF,ckHPM1,ckHPM10,ckHPMCnt0,
                        ckHPMCnt1,ckHPMCnt2,ckHPMCnt3,ckHPMCnt4,ckHPMCnt5};
                    ckBzArray = ckBzArray5;
                    break;
            }


            //PM high limit
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            // The argument 1 requests the high limit; the humidity, temperature and dew reads
            // below pass 0 to fill lowSensor with the low limit.
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM25, 1, ref hiSensor, SensorType.PM25);
            if (hr == 0)
            {
                // hiSensor is reused for every channel, but each text box is written only inside
                // its own success branch, so a failed read never shows the previous channel's
                // value.
                txtHLimitPM25.Text = Utility.ToSensorStr((double)hiSensor, SensorType.PM25);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM25, ref alarmMode);
            if (hr == 0)
            {
                // The mode value is used directly as the combo box index, so it must fall within
                // that combo's item count. Any non-zero mode sets bConfigStatus, which later
                // disables panelDO.
                cboModePM25.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM1, 1, ref hiSensor, SensorType.PM1);
            if (hr == 0)
            {
                txtHLimitPM1.Text = Utility.ToSensorStr((double)hiSensor, SensorType.PM1);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM1, ref alarmMode);
            if (hr == 0)
            {
                cboModePM1.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM10, 1, ref hiSensor, SensorType.PM10);
            if (hr == 0)
            {
                txtHLimitPM10.Text = Utility.ToSensorStr((double)hiSensor, SensorType.PM10);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM10, ref alarmMode);
            if (hr == 0)
            {
                cboModePM10.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            #region PM count>0.5um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            // All six particle count channels are read and formatted with SensorType.ParticleCnt;
            // only the channel constant and target controls differ.
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt0, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt0.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt0, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt0.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion

            #region PM count>1.0um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt1, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt1.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt1, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt1.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion

            #region PM count>2.5um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt2, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt2.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt2, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt2.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion

            #region PM count>5.0um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt3, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt3.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt3, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt3.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion

            #region PM count>7.5um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt4, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt4.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt4, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt4.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion

            #region PM count>10.0um
            dbg = new CmdDebug("Get_PM_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt5, 1, ref hiSensor, SensorType.ParticleCnt);
            if (hr == 0)
            {
                txtHLimitPMCnt5.Text = Utility.ToSensorStr((double)hiSensor, SensorType.ParticleCnt);
            }

            dbg = new CmdDebug("Get_PM_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt5, ref alarmMode);
            if (hr == 0)
            {
                cboModePMCnt5.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }
            #endregion
            //CO
            if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0
                || uiCtrl.ID.IndexOf("CL221") >= 0)
            {

                // Reached only when the ID contains one of these model strings as a substring, so
                // suffixed IDs such as DL1021E or CL221WF also match. On other models the CO
                // controls keep their current contents.
                dbg = new CmdDebug("Get_CO_High_AlarmLimit");
                hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChCO, 1, ref hiSensor, SensorType.CO);
                if (hr == 0)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr((double)hiSensor, SensorType.CO);
                }

                dbg = new CmdDebug("Get_CO_ChAlarmMode");
                hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChCO, ref alarmMode);
                if (hr == 0)
                {
                    cboModeCO.SelectedIndex = alarmMode;
                    if (alarmMode != 0) bConfigStatus = true;
                }
            }
            //CO2
            if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0
                || uiCtrl.ID.IndexOf("CL222") >= 0)
            {
                // Same substring test as for CO, here for the models listed with CO2.
                dbg = new CmdDebug("Get_CO2_High_AlarmLimit");
                hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChCO2, 1, ref hiSensor, SensorType.CO2);
                if (hr == 0)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr((double)hiSensor, SensorType.CO2);
                }

                dbg = new CmdDebug("Get_CO2_ChAlarmMode");
                hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChCO2, ref alarmMode);
                if (hr == 0)
                {
                    cboModeCO2.SelectedIndex = alarmMode;
                    if (alarmMode != 0) bConfigStatus = true;
                }
            }

            //humidity
            dbg = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity, temperature and dew channels have both limits: the high one read with 1
            // into hiSensor, the low one with 0 into lowSensor.
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChHumid, 1, ref hiSensor, SensorType.Humidity);
            if (hr == 0)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr((double)hiSensor, SensorType.Humidity);
            }

            dbg = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChHumid, 0, ref lowSensor, SensorType.Humidity);
            if (hr == 0)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr((double)lowSensor, SensorType.Humidity);
            }

            dbg = new CmdDebug("Get_Humidity_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChHumid, ref alarmMode);
            if (hr == 0)
            {
                cboModeHumid.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            //Temperature Celsius
            dbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempC, 1, ref hiSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr((double)hiSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempC, 0, ref lowSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr((double)lowSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChTempC, ref alarmMode);
            if (hr == 0)
            {
                cboModeTempC.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            //Temperature Fahrenheit
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempF, 1, ref hiSensor, SensorType.Temperature);
            // The Fahrenheit channels are formatted with SensorType.Temperature, the same type as
            // the Celsius ones; only the channel constant differs.
            if (hr == 0)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr((double)hiSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempF, 0, ref lowSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr((double)lowSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChTempF, ref alarmMode);
            if (hr == 0)
            {
                cboModeTempF.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            //Dew Celsius
            dbg = new CmdDebug("Get_Dew_High_AlarmLimit");
            // Dew point channels are also formatted as SensorType.Temperature.
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewC, 1, ref hiSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr((double)hiSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewC, 0, ref lowSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr((double)lowSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChDewC, ref alarmMode);
            if (hr == 0)
            {
                cboModeDewC.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            //Dew Fahrenheit
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewF, 1, ref hiSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr((double)hiSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Dew_Low_AlarmLimit");
            hr = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewF, 0, ref lowSensor, SensorType.Temperature);
            if (hr == 0)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr((double)lowSensor, SensorType.Temperature);
            }

            dbg = new CmdDebug("Get_Dew_ChAlarmMode");
            hr = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChDewF, ref alarmMode);
            if (hr == 0)
            {
                cboModeDewF.SelectedIndex = alarmMode;
                if (alarmMode != 0) bConfigStatus = true;
            }

            // Get Buzzer Enable
            buzzerENBit = new byte[uiCtrl.AICh];
            dbg = new CmdDebug("GetBuzzerEnStatus");
            // hr from this call is not tested; the loop below applies buzzerENBit as it stands
            // after the call.
            hr = AIProtocol.GetDLBuzzerEnStatus(gIO, ref dbg, ref setStat, buzzerENBit);
            // Requires ckBzArray to hold at least uiCtrl.AICh entries. Only a byte equal to 1
            // checks a box; any other value unchecks it.
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                if (buzzerENBit[i] == 1)
                    ckBzArray[i].Checked = true;
                else
                    ckBzArray[i].Checked = false;
            }

            // Get Buzzer Interval
            short buzzerInterval = 0;
            dbg = new CmdDebug("GetBuzzerInterval");
            hr = AIProtocol.GetDL30xBuzzer(gIO, ref dbg, ref buzzerInterval);
            // An interval above 250 selects mode index 1 and hides the seconds field. Otherwise
            // mode 0 is selected and the number is shown: a reading of 30 shows "30" with mode 0,
            // and 251 hides the field with mode 1.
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

            // panelDO stays enabled only when every mode that read back successfully was 0.
            if (bConfigStatus == true)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;

            // This is the status of the buzzer interval read alone.
            return hr;
        }
        /// <summary>
        /// Paints a filled circle over the whole picture box in the configured on or off color. The
        /// drawing goes through CreateGraphics rather than the control's Paint handling, so a later
        /// repaint of the box can cover it until this is called again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, Boolean onStatus)
        {
            if (onStatus)
            {
                // FromArgb with three components gives a fully opaque color built from
                // Var.alarmOnColor.
                SolidBrush RGBColor = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(RGBColor, new Rectangle(0, 0, pBox.Width, pBox.Height));
                // The Graphics and brush are disposed on every call, since a new pair is created
                // on each call.
                g.Dispose();
                RGBColor.Dispose();
            }
            else
            {
                SolidBrush RGBColor = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(RGBColor, new Rectangle(0, 0, pBox.Width, pBox.Height));
                g.Dispose();
                RGBColor.Dispose();
            }
        }
        /// <summary>
        /// Reads the current high and low alarm states for all channels and repaints each
        /// indicator. The activated flag is false while this runs and is set back to true only
        /// after the read and painting finish.
        /// </summary>
        private void getDOAlarmON()
        {
            short hr = 0;
            short ch = 0;
            uint setOnStatus = 0, setDOStatus = 0;
            // Both status arrays are sized to uiCtrl.AICh, so every channel offset computed below
            // must fall in 0 to AICh - 1.
            byte[] hiAlarmStatus = new byte[uiCtrl.AICh];
            byte[] lowAlarmStatus = new byte[uiCtrl.AICh];
            short sr = 0;

            CmdDebug dbg = new CmdDebug("GetAIAlarmON_HiLo");
            this.activated = false;

            // for high and low limit
            sr = AIProtocol.GetAIAlarmON_HiLo(gIO, ref dbg, -1, ref setOnStatus, ref setDOStatus, hiAlarmStatus, lowAlarmStatus);
            // One call with channel -1 fills both arrays, which are then indexed for every
            // indicator. On a non-zero status no indicator is touched, so they keep their previous
            // colors.
            if (sr == 0)
            {
                // A channel constant becomes an array index by subtracting gIO.hiAlmStartCh. For
                // example, a channel of 7 with a start of 3 reads hiAlarmStatus[4]. Any value
                // above 0 counts as an active alarm.
                if (hiAlarmStatus[ChPM25 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM25, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM25, false);
                }

                if (hiAlarmStatus[ChPM1 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM1, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM1, false);
                }

                if (hiAlarmStatus[ChPM10 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM10, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM10, false);
                }

                #region PM count>0.5um
                if (hiAlarmStatus[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt0, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt0, false);
                }
                #endregion

                #region PM count>1.0um
                if (hiAlarmStatus[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt1, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt1, false);
                }
                #endregion

                #region PM count>2.5um
                if (hiAlarmStatus[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt2, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt2, false);
                }
                #endregion

                #region PM count>5.0um
                if (hiAlarmStatus[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt3, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt3, false);
                }
                #endregion

                #region PM count>7.5um
                if (hiAlarmStatus[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt4, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt4, false);
                }
                #endregion

                #region PM count>10.0um
                if (hiAlarmStatus[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt5, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt5, false);
                }
                #endregion

                //CO
                if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0
                    || uiCtrl.ID.IndexOf("CL221") >= 0)
                {
                    // The CO indicator is painted only for models whose ID passes the same
                    // substring test used in GetAlarmConfig.
                    if (hiAlarmStatus[ChCO - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO, false);
                    }
                }
                //CO2
                if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0
                    || uiCtrl.ID.IndexOf("CL222") >= 0)
                {
                    if (hiAlarmStatus[ChCO2 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO2, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO2, false);
                    }
                }

                //humidity
                if (hiAlarmStatus[ChHumid - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }

                // Low alarms use their own base, gIO.lowAlmStartCh. Only humidity, temperature and
                // dew channels have low indicators.
                if (lowAlarmStatus[ChHumid - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }

                //Temperature Celsius
                if (hiAlarmStatus[ChTempC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }

                if (lowAlarmStatus[ChTempC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }

                //Temperature Fahrenheit
                if (hiAlarmStatus[ChTempF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }

                if (lowAlarmStatus[ChTempF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }

                //Dew Celsius
                if (hiAlarmStatus[ChDewC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }

                if (lowAlarmStatus[ChDewC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }

                //Dew Fahrenheit
                if (hiAlarmStatus[ChDewF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }

                if (lowAlarmStatus[ChDewF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }
            }

            // Restored on both the success and failure paths of the status read.
            this.activated = true;

        }
        /// <summary>
        /// st is never assigned after its initial 0, so this always returns true.
        /// </summary>
        private bool UpdateSystem()
        {
            bool bSuccess = false;
            short st = 0;
            short tVal = 0;

            if (st == 0)
            {
                bSuccess = true;
            }
            return bSuccess;
        }
        /// <summary>
        /// Loads only the buzzer interval. It applies the same above-250 rule as GetAlarmConfig,
        /// but to cboBuzzer and lbSec instead of cboBuzzerMode and lbTimeSec. The status st is not
        /// tested, so a failed read applies whatever buzzerInterval holds after the call.
        /// </summary>
        private void LoadSystem()
        {
            short st = 0;
            short i = 0;
            short itmp = 0;
            short buzzerInterval = 0;

            //DIO
            // Buzzer  Interval
            CmdDebug dbg = new CmdDebug("GetBuzzerInterval");
            st = AIProtocol.GetDL30xBuzzer(gIO, ref dbg, ref buzzerInterval);
            if (buzzerInterval > 250)
            {
                txtBuzzerTime.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzerTime.Text = buzzerInterval.ToString();
            }
        }

        /// <summary>
        /// Saves the checked outputs as the power-on value. The current safe bits are sent again
        /// unchanged, because both masks always go out together.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] ckArray = { cKDO0, cKDO1, cKDO2, cKDO3 };
            // Var.waitFlag is raised around the device work and cleared on both branches. The body
            // runs only when Var.waitReady() returns true.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // ckArray has four boxes, so uiCtrl.DOCh must not exceed 4.
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (ckArray[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else doBit[i] = 0;

                    // Only powerOnBit changes here; safeBit keeps its last values from a button
                    // press or readback.
                    powerOnBit[i] = doBit[i];
                }

                // The returned status is not used; on success the checkboxes are refreshed by the
                // readback inside.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Mirror of btnPowerOn_Click: the checked outputs become the safe value, and the power-on
        /// bits are resent as they are.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] ckArray = { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (ckArray[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else doBit[i] = 0;

                    // Only safeBit changes here; powerOnBit is left as it was.
                    safeBit[i] = doBit[i];
                }

                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into bit masks, writes both in one call, and on success
        /// reads them back through GetPowerOnSafeConfig. It returns the status of the write, not of
        /// the readback.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short st = 0;
            CmdDebug dbg = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnMask = 0, safeMask = 0;

            // Bit j of the mask is channel j. With powerOnBit {1,0,1,0} and DOCh 4, the mask is 1
            // + 4 = 5. Adding works like a bitwise OR here because each entry is 0 or 1 and each
            // lands on a different bit.
            for (int j = 0; j < uiCtrl.DOCh; j++) powerOnMask += (ushort)(powerOnBit[j] << j);
            for (int j = 0; j < uiCtrl.DOCh; j++) safeMask += (ushort)(safeBit[j] << j);
            st = AIProtocol.SetPower_Safe_AI(gIO, ref dbg, powerOnMask, safeMask);
            if (st == 0)
            {
                // The cached values are set from what was sent, then overwritten by what the
                // readback returns if that read succeeds.
                powerONValue = powerOnMask;
                safeValue = safeMask;

                GetPowerOnSafeConfig();
            }

            return st;
        }
        /// <summary>
        /// Reads both masks from the device, stores them in powerONValue and safeValue, expands
        /// them into powerOnBit and safeBit, and shows one of them in the checkboxes.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short st = 0;
            ushort powerOnMask = 0, safeMask = 0;
            CheckBox[] ckArray = { cKDO0, cKDO1, cKDO2, cKDO3 };

            CmdDebug dbg = new CmdDebug("GetPower_Safe_AI");
            // A failed read leaves powerONValue, safeValue and the checkboxes as they were.
            st = AIProtocol.GetPower_Safe_AI(gIO, ref dbg, ref powerOnMask, ref safeMask);
            if (st != 0)
                return st;
            powerONValue = powerOnMask;
            safeValue = safeMask;

            // The expansion uses gIO.module.doCh as the bit count, while the checkbox loop below
            // uses uiCtrl.DOCh.
            Protocol.toBinary((uint)powerOnMask, gIO.module.doCh, powerOnBit);
            Protocol.toBinary((uint)safeMask, gIO.module.doCh, safeBit);

            for (short i = 0; i < uiCtrl.DOCh; i++)
            {
                // The radio buttons choose which mask the checkboxes show. If neither rdo_PO nor
                // rdo_SA is checked, the checkboxes are left unchanged.
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                    {
                        ckArray[i].Checked = true;
                    }
                    else
                    {
                        ckArray[i].Checked = false;
                    }
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                        ckArray[i].Checked = true;
                    else
                        ckArray[i].Checked = false;
                }
            }

            return st;
        }
        
        /// <summary>
        /// Adds one step to the offset shown in txtHumidityOffset and writes the result as the new
        /// absolute offset, so each press builds on the value last read back. For example, "1.50"
        /// with the 0.1 step sends 1.6.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Text that does not parse as a number is ignored and nothing is sent. Parsing
                // follows the current culture's decimal separator.
                Double chValue = 0;
                if (!Double.TryParse(txtHumidityOffset.Text, out chValue))
                {
                    Var.waitFlag = false;
                    return;
                }
                // rdo1th selects a step of 1; otherwise the step is 0.1.
                if (rdo1th.Checked)
                    chValue += 1;
                else
                    chValue += 0.1;
                short st = 0;

                CmdDebug dbg = new CmdDebug("SetHumidityOffset");
                // If the write fails, the text box is not refreshed and still shows the old value.
                st = AIProtocol.SetSensorOffset(gIO, ref dbg, chValue, SensorType.Humidity);
                if (st == 0)
                {
                    GetHumidityOffset();
                }
            }
            // Cleared on every path, including the parse-failure return above.
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the humidity offset and shows it through Utility.Double2Str. A failed read leaves
        /// the text box unchanged.
        /// </summary>
        private void GetHumidityOffset()
        {
            short hr = 0;
            double hiSensor = 0;
            CmdDebug dbg = new CmdDebug("");
            hr = AIProtocol.GetSensorOffset(gIO, ref dbg, ref hiSensor, SensorType.Humidity);
            if (hr == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(hiSensor, 3, 2);
            }
        }
    }
}
