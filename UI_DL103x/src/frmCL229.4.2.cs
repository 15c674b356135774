/*
 * Reads and writes a data logger's alarm, digital output and sensor offset settings through
 * AIProtocol calls on the shared gIO connection, and shows the results in the form's controls.
 * GetAlarmConfig reads the limit and alarm mode for each sensor channel, then the per-channel
 * buzzer flags and the buzzer interval, and enables panelDO only when no channel's alarm is
 * active. getDOAlarmON reads high and low alarm states and paints each indicator through
 * SetAlarmColor. The power-on and safe-value buttons pack checkbox states into bit masks, write
 * them, then read them back to refresh the boxes. The offset buttons change the humidity or
 * temperature offset by a step and then show the value read back from the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {
        // Alarm Limit
        public short GetAlarmConfig()
        {
            // Every read below reuses rtn, so the value returned at the end is only the result of
            // the buzzer interval read. A failed limit or mode read skips updating its control,
            // which keeps whatever text or selection it had before.
            short rtn = 0;
            uint EN = 0;
            // This seven-byte array is replaced by one of uiCtrl.AICh bytes before the buzzer
            // flags are read into it.
            byte[] ALMON = new byte[7];
            // tempFry and ModeFry are shared by every channel read. A failed read does not copy
            // their leftover value into a control, because each assignment sits inside its own
            // NO_ERR check.
            float tempFry = 0;
            short ModeFry = 0;
            // Set to true when any channel's mode differs from AlarmMode.CLOSE_AL. At the end, a
            // true value disables panelDO.
            bool enableAllDOPanel = false;

            // The order of these boxes must match the order of the flags in ALMON, because
            // ALMON[i] drives ckHIArr2[i] in the loop further down. Reordering this list would
            // tick the wrong sensors. It holds 18 boxes, so uiCtrl.AICh must not be larger than
            // 18.
            CheckBox[] ckHIArr2 = new CheckBox[] { ckHHCHO, ckHTVOC, ckHCO, ckHCO2, ckHPM25,
                                                          ckHHum,
                                                          ckHTemC, ckHTemF, ckHDewC, ckHDewF,
                                                   ckHPM1, ckHPM10,
                                                           ckHPMCnt0, ckHPMCnt1, ckHPMCnt2,
                                                           ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};

            // The fourth argument of GetSensorAlarmLimit picks the limit: 1 fills the high-limit
            // boxes and 0 fills the low-limit boxes. PM, gas and count channels read only a high
            // limit.
            CmdDebug cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM25, 1, ref tempFry, SensorType.PM25);
            if (rtn == ErrProcess.NO_ERR)
            {
                // ToSensorStr is given the sensor type, so each channel's limit is formatted for
                // its own kind of reading.
                txtHLimitPM25.Text = Utility.ToSensorStr(tempFry, SensorType.PM25);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            // The mode number is used directly as the combo index, so the combo's items must be in
            // the same order as the device's mode numbers. A value outside the item range makes
            // the SelectedIndex setter throw ArgumentOutOfRangeException.
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM25, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePM25.SelectedIndex = ModeFry;
                // A single channel that is not closed is enough to disable the whole DO panel
                // later.
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM1, 1, ref tempFry, SensorType.PM1);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPM1.Text = Utility.ToSensorStr(tempFry, SensorType.PM1);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM1, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePM1.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM10, 1, ref tempFry, SensorType.PM10);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPM10.Text = Utility.ToSensorStr(tempFry, SensorType.PM10);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM10, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePM10.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            // All six particle-count channels, ChPCnt0 through ChPCnt5, share SensorType.PMCnt, so
            // their limits are formatted the same way.
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt0, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt0.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt0, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt0.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt1, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt1.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt1, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt1.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt2, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt2.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt2, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt2.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt3, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt3.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt3, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt3.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt4, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt4.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt4, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt4.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt5, 1, ref tempFry, SensorType.PMCnt);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitPMCnt5.Text = Utility.ToSensorStr(tempFry, SensorType.PMCnt);
            }

            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt5, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModePMCnt5.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            // Formaldehyde, TVOC, CO and CO2 follow the same pattern as the PM channels: a high
            // limit, then the alarm mode.
            cmdDbg = new CmdDebug("Get_HCHO_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChHCHO, 1, ref tempFry, SensorType.HCHO);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitHCHO.Text = Utility.ToSensorStr(tempFry, SensorType.HCHO);
            }

            cmdDbg = new CmdDebug("Get_HCHO_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChHCHO, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeHCHO.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_TVOC_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTVOC, 1, ref tempFry, SensorType.TVOC);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitTVOC.Text = Utility.ToSensorStr(tempFry, SensorType.TVOC);
            }

            cmdDbg = new CmdDebug("Get_TVOC_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChTVOC, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeTVOC.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_CO_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChCO, 1, ref tempFry, SensorType.CO);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitCO.Text = Utility.ToSensorStr(tempFry, SensorType.CO);
            }

            cmdDbg = new CmdDebug("Get_CO_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChCO, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeCO.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_CO2_High_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChCO2, 1, ref tempFry, SensorType.CO2);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitCO2.Text = Utility.ToSensorStr(tempFry, SensorType.CO2);
            }

            cmdDbg = new CmdDebug("Get_CO2_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChCO2, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeCO2.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity, temperature and dew point each read a high limit, a low limit and a mode,
            // which fills both the txtH and txtL boxes.
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChHumid, 1, ref tempFry, SensorType.HUM);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(tempFry, SensorType.HUM);
            }

            cmdDbg = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChHumid, 0, ref tempFry, SensorType.HUM);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(tempFry, SensorType.HUM);
            }

            cmdDbg = new CmdDebug("Get_Humidity_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChHumid, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeHumid.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // The Celsius and Fahrenheit channels both use SensorType.TEMP, so any difference in
            // the numbers comes from the channel itself, not from the formatting.
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempC, 1, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempC, 0, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChTempC, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeTempC.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            // Reads the Fahrenheit channel's high limit. Like its Celsius pair, it is followed by
            // a low-limit read and a mode read.
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempF, 1, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempF, 0, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChTempF, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeTempF.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            cmdDbg = new CmdDebug("Get_Dew_High_AlarmLimit");
            // The dew point channels are formatted as SensorType.TEMP, the same as the temperature
            // channels.
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewC, 1, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewC, 0, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChDewC, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeDewC.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewF, 1, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Dew_Low_AlarmLimit");
            rtn = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewF, 0, ref tempFry, SensorType.TEMP);
            if (rtn == ErrProcess.NO_ERR)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(tempFry, SensorType.TEMP);
            }

            cmdDbg = new CmdDebug("Get_Dew_ChAlarmMode");
            rtn = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChDewF, ref ModeFry);
            if (rtn == ErrProcess.NO_ERR)
            {
                cboModeDewF.SelectedIndex = ModeFry;
                if (ModeFry != (short)AlarmMode.CLOSE_AL) enableAllDOPanel = true;
            }

            // Buzzer Enable Config
            ALMON = new byte[uiCtrl.AICh];
            cmdDbg = new CmdDebug("GetBuzzerEnStatus");
            // Fills ALMON with one flag per analog channel. The loop ticks a box only when its
            // flag is exactly 1; any other value unticks it.
            rtn = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cmdDbg, ref EN, ALMON);
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                if (ALMON[i] == 1)
                    ckHIArr2[i].Checked = true;
                else
                    ckHIArr2[i].Checked = false;
            }

            // Get Buzzer Interval
            short interval = 0;
            cmdDbg = new CmdDebug("GetBuzzerInterval");
            rtn = AIProtocol.GetDL30xBuzzer(gIO, ref cmdDbg, ref interval);
            // An interval above 250 selects buzzer mode index 1 and hides the seconds box and its
            // label. Otherwise index 0 is selected and the number is shown. For example, 30 shows
            // "30" with index 0, while 300 selects index 1 and hides the box.
            if (interval > 250)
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
                txtBuzzerTime.Text = interval.ToString();
            }

            // The DO panel is editable only when no mode read returned an active mode. A channel
            // whose mode read failed counts as closed here.
            if (enableAllDOPanel == true)
            {
                panelDO.Enabled = false;
            }
            else
            {
                panelDO.Enabled = true;
            }
            // This is the status of the GetDL30xBuzzer call only. Earlier failures only show up as
            // controls that were not updated.
            return rtn;
        }

        /// <summary>
        /// Paints a filled circle over the whole PictureBox in the on or off color. Drawing through
        /// CreateGraphics is not kept by the control, so the next repaint erases it; the indicator
        /// stays current only because getDOAlarmON calls this again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            if (onStatus == true)
            {
                // The three-argument Color.FromArgb gives a fully opaque color from the RGB fields
                // of Var.alarmOnColor.
                SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                Graphics graph = pBox.CreateGraphics();
                graph.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                // The Graphics object and the brush hold GDI resources, so both are disposed right
                // after the single fill.
                graph.Dispose();
                brush.Dispose();
            }
            else
            {
                // The off branch repeats the on branch, using Var.alarmOffColor instead.
                SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics graph = pBox.CreateGraphics();
                graph.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                graph.Dispose();
                brush.Dispose();
            }
        }

        /// <summary>
        /// Polls the high and low alarm states of every channel and repaints each indicator. The
        /// whole read and repaint is bracketed by the activated flag.
        /// </summary>
        private void getDOAlarmON()
        {
            // hi and lo receive whole status words, while hiStatus and loStatus receive one entry
            // per analog channel. Only the per-channel arrays are used below.
            uint hi = 0, lo = 0;
            byte[] hiStatus = new byte[uiCtrl.AICh];
            byte[] loStatus = new byte[uiCtrl.AICh];

            CmdDebug cmdDbg = new CmdDebug("GetAIAlarmON_HiLo");
            // activated is false while the read and the repainting run. It is set back to true at
            // the end whether or not the read succeeded.
            activated = false;
            short rtn = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdDbg, -1, ref hi, ref lo, hiStatus, loStatus);
            // If the read fails, no indicator is repainted, so each keeps its last painted state
            // until the control repaints.
            if (rtn == ErrProcess.NO_ERR)
            {
                //HiAlarm
                if (hiStatus[ChPM25 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM25, true);
                else
                    SetAlarmColor(lbHAlarmPM25, false);

                // The high-status array starts at channel gIO.hiAlmStartCh, so each channel number
                // is shifted by that amount. For example, channel 5 with a start of 2 reads
                // hiStatus[3]. Any shifted index outside 0 to AICh-1 throws
                // IndexOutOfRangeException.
                if (hiStatus[ChPM1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM1, true);
                else
                    SetAlarmColor(lbHAlarmPM1, false);

                if (hiStatus[ChPM10 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM10, true);
                else
                    SetAlarmColor(lbHAlarmPM10, false);

                if (hiStatus[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt0, true);
                else
                    SetAlarmColor(lbHAlarmCnt0, false);

                if (hiStatus[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt1, true);
                else
                    SetAlarmColor(lbHAlarmCnt1, false);

                if (hiStatus[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt2, true);
                else
                    SetAlarmColor(lbHAlarmCnt2, false);

                if (hiStatus[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt3, true);
                else
                    SetAlarmColor(lbHAlarmCnt3, false);

                if (hiStatus[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt4, true);
                else
                    SetAlarmColor(lbHAlarmCnt4, false);

                if (hiStatus[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt5, true);
                else
                    SetAlarmColor(lbHAlarmCnt5, false);

                if (hiStatus[ChHCHO - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHCHO, true);
                else
                    SetAlarmColor(lbHAlarmHCHO, false);

                if (hiStatus[ChTVOC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTVOC, true);
                else
                    SetAlarmColor(lbHAlarmTVOC, false);

                if (hiStatus[ChCO - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCO, true);
                else
                    SetAlarmColor(lbHAlarmCO, false);

                if (hiStatus[ChCO2 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCO2, true);
                else
                    SetAlarmColor(lbHAlarmCO2, false);

                // Humidity
                if (hiStatus[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);

                // Low alarms use their own offset, gIO.lowAlmStartCh. Only humidity, temperature
                // and dew point have low indicators.
                if (loStatus[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);

                // TempC
                if (hiStatus[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);

                if (loStatus[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                // TempF
                if (hiStatus[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);
                if (loStatus[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                // DewC
                if (hiStatus[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);

                if (loStatus[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                // DewF
                if (hiStatus[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);

                if (loStatus[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);
            }
            // Set back to true after every poll, including one whose read failed.
            activated = true;
        }

        /// <summary>
        /// Err is never given another value, so this returns true exactly when ErrProcess.NO_ERR
        /// equals 0.
        /// </summary>
        private bool UpdateSystem()
        {
            bool rtnFlag = false;
            short Err = 0;

            if (Err == ErrProcess.NO_ERR)
            {
                rtnFlag = true;
            }
            return rtnFlag;
        }

        // Read Buzzer Interval
        private void LoadSystem()
        {
            // Uses the same above-250 threshold as GetAlarmConfig, but drives cboBuzzer and lbSec
            // instead of cboBuzzerMode and lbTimeSec. The call's return code is not checked.
            short interval = 0;
            CmdDebug cmdDbg = new CmdDebug("GetBuzzerInterval");
            AIProtocol.GetDL30xBuzzer(gIO, ref cmdDbg, ref interval);
            if (interval > 250)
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
                txtBuzzerTime.Text = interval.ToString();
            }
        }

        /// <summary>
        /// Copies the four DO checkboxes into doBit and powerOnBit, then writes both masks. safeBit
        /// is left unchanged, so the current safe mask is sent again as it is.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            short i;
            // The loops index this four-entry array up to uiCtrl.DOCh, so DOCh must be at most 4.
            CheckBox[] DO_Bit = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };

            // waitFlag is raised before waitReady and cleared afterwards on every path through
            // this handler.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (DO_Bit[i].Checked == true)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;

                    powerOnBit[i] = doBit[i];
                }
                // Sends the power-on mask and the safe mask in one call, then refreshes the boxes
                // from the device.
                SetPowerOnSafeValue();//Write power on safe value to module
            }
            Var.waitFlag = false;
        }

        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            short i;
            CheckBox[] DO_Bit = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (DO_Bit[i].Checked == true)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;

                    // Mirrors btnPowerOn_Click, but only safeBit takes the new states, and
                    // powerOnBit is resent unchanged.
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue(); //Write power on safe value to module
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Packs each bit array into a mask where bit i comes from entry i of the array. For
        /// example, power-on entries 1,0,1,1 give 1+0+4+8 = 13. Because the entries set by the
        /// click handlers are 0 or 1, adding the shifted values gives the same result as OR.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short rtn = 0;
            CmdDebug cmdDbg = new CmdDebug("SetPower_Safe_AI");
            ushort pwValue = 0, safeValue = 0;

            for (int i = 0; i < (int)uiCtrl.DOCh; i++)
            {
                pwValue = (ushort)(pwValue + (powerOnBit[i] << i));
            }

            for (int i = 0; i < (int)uiCtrl.DOCh; i++)
            {
                safeValue = (ushort)(safeValue + (safeBit[i] << i));
            }

            // Only on success are the masks stored in the fields and read back. The read-back
            // makes the checkboxes show what the device reports, not what was sent.
            rtn = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDbg, pwValue, safeValue);
            if (rtn == ErrProcess.NO_ERR)
            {
                this.powerONValue = pwValue;
                this.safeValue = safeValue;
                GetPowerOnSafeConfig();
            }

            return rtn;
        }

        /// <summary>
        /// Reads both masks and stores them in the fields without checking rtn, so a failed read
        /// still overwrites powerONValue and safeValue with what the call left in the locals.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short rtn = 0;
            ushort pwValue = 0, safeValue = 0;
            CheckBox[] DO_Bit = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };

            CmdDebug cmdDbg = new CmdDebug("GetPower_Safe_AI");
            rtn = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDbg, ref pwValue, ref safeValue);
            powerONValue = pwValue;
            this.safeValue = safeValue;

            // Transfer Dectimal to Binary
            Var.toBinary(pwValue, gIO.module.doCh, powerOnBit);
            Var.toBinary(safeValue, gIO.module.doCh, safeBit);

            for (short i = 0; i < uiCtrl.DOCh; i++)
            {
                // The radio buttons choose which mask the same four boxes show: power-on or safe.
                // If neither is checked, the boxes are left as they are.
                if (rdo_PO.Checked == true)
                {
                    if (powerOnBit[i] == 1)
                        DO_Bit[i].Checked = true;
                    else
                        DO_Bit[i].Checked = false;
                }
                else if (rdo_SA.Checked == true)
                {
                    if (safeBit[i] == 1)
                        DO_Bit[i].Checked = true;
                    else
                        DO_Bit[i].Checked = false;
                }
            }

            return rtn;
        }

        /// <summary>
        /// Raises the humidity offset by 1 when rdo1th is checked, and by 0.1 otherwise. Text that
        /// is not a number clears waitFlag and returns without writing anything.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double humidityUp;
                if (!double.TryParse(txtHumidityOffset.Text, out humidityUp))
                {
                    Var.waitFlag = false;
                    return;
                }
                // For example, "2.35" with the 0.1 step sends 2.45. The text box is then refilled
                // from the device read, not from this double, so it shows the device's own
                // rounding.
                if (rdo1th.Checked)
                    humidityUp++;
                else
                    humidityUp = humidityUp + 0.1;

                short Err = 0;

                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                Err = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, humidityUp, SensorType.HUM);
                if (Err == ErrProcess.NO_ERR)
                {
                    // Re-reads the offset only after a successful write. On a failed write the box
                    // keeps the text the user typed.
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Shows the device's humidity offset through Double2Str. If the read fails, the box is
        /// left as it is.
        /// </summary>
        private void GetHumidityOffset()
        {
            short Err = 0;
            double offsetFry = 0;
            CmdDebug cmdDbg = new CmdDebug("");
            Err = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref offsetFry, SensorType.HUM);
            if (Err == ErrProcess.NO_ERR)
            {
                txtHumidityOffset.Text = Utility.Double2Str(offsetFry, 3, 2);
            }
        }

        /// <summary>
        /// Mirrors the up handler with subtraction and no lower bound, so "0.05" with the 0.1 step
        /// sends -0.05.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double humidityDn;
                if (!double.TryParse(txtHumidityOffset.Text, out humidityDn))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    humidityDn--;
                else
                    humidityDn = humidityDn - 0.1;

                short Err = 0;

                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                Err = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, humidityDn, SensorType.HUM);
                if (Err == ErrProcess.NO_ERR)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double temUp = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1th.Checked)
                    temUp++;
                else
                    temUp = temUp + 0.1;

                short Err = 0;

                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                // The write's result is not stored, so Err keeps its starting value and
                // GetTemperatureOffset runs after every write.
                AIProtocol.SetSensorOffset(gIO, ref cmdDbg, temUp, SensorType.TEMP);
                if (Err == ErrProcess.NO_ERR)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
    }
}
