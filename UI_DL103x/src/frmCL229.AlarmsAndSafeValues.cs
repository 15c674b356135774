/*
 * Reads alarm limits, alarm modes, buzzer settings, digital-output start-up values and sensor
 * offsets from a device through AIProtocol calls on gIO, and shows them in the form's text boxes,
 * combo boxes and check boxes. GetAlarmConfig fills the alarm page and locks the digital-output
 * panel when any channel uses a nonzero alarm mode; getDOAlarmON reads the high and low alarm bits
 * and repaints each indicator circle through SetAlarmColor. The power-on and safe-value buttons
 * copy the four output check boxes into doBit plus powerOnBit or safeBit, and SetPowerOnSafeValue
 * packs both arrays into masks, writes them, then re-reads them through GetPowerOnSafeConfig. The
 * offset buttons add or subtract a step from the shown offset, write it, then re-read it into the
 * text box. Click handlers set Var.waitFlag and go on only when Var.waitReady() returns true,
 * clearing the flag on every exit path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {
        /// <summary>
        /// Get High/Low Alarm
        /// </summary>
        /// <returns></returns>
        public short GetAlarmConfig()
        {
            // Each protocol call below overwrites err, so the value returned at the end is only
            // the result of the buzzer-interval read; earlier failures show only as text boxes and
            // combo boxes keeping their previous contents.
            short err = 0;
            #region Declare
            uint highAlarmLatch_B31_B0 = 0;
            // This seven-byte array is replaced in the buzzer section by one sized to uiCtrl.AICh
            // before anything reads it.
            byte[] validAlarm = new byte[7];
            // Both floats are reused for every channel; a control is written only when its read
            // returns 0, so a failed read never shows the value left over from the previous
            // channel.
            float lowAlmTemp = 0f, highAlmTemp = 0f;
            // Reused for every channel like the limit floats; only a successful read copies it
            // into a combo box or into the Alarm flag.
            short chAlarmMode = 0;
            CmdDebug cmdID = new CmdDebug("");
            // Becomes true as soon as any successful mode read returns a nonzero mode and never
            // resets, so it ends up as an OR over all channels and decides whether panelDO is
            // enabled at the end.
            bool Alarm = false;
            #endregion
            int i;

            // Position i in this array must match byte i of the buzzer-enable array the device
            // returns, since the buzzer loop pairs them by index; with 18 entries, a uiCtrl.AICh
            // above 18 would make that loop throw IndexOutOfRangeException.
            CheckBox[] chkBuzzer30x = new CheckBox[18] {ckHHCHO, ckHTVOC,
                    ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF          //DL-302
                    ,ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5  //CL-229
                    };

            #region PM25
            //PM2.5 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // The fourth argument picks the limit: 1 reads the high limit, and the humidity,
            // temperature and dew sections pass 0 for the low limit. The float is formatted by
            // Utility.ToSensorStr with the same SensorType passed to the read.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPM25, 1, ref highAlmTemp, SensorType.PM25);
            if (err == 0)
                this.txtHLimitPM25.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.PM25);
            //PM2.5 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            // The mode is read separately from the limit; a failure here leaves the combo box and
            // the Alarm flag as they were.
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPM25, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                // The mode value is used directly as a combo-box index, so it must lie between -1
                // and the number of items minus one; otherwise ComboBox throws
                // ArgumentOutOfRangeException.
                this.cboModePM25.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region PM1
            //PM1 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // PM1 follows the same read-limit, format, read-mode pattern as PM2.5, differing only
            // in channel, controls and SensorType.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPM1, 1, ref highAlmTemp, SensorType.PM1);
            if (err == 0)
                this.txtHLimitPM1.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.PM1);
            //PM1 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPM1, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePM1.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region PM10
            //PM10 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // PM10 uses its own SensorType, so ToSensorStr may format it differently from PM2.5
            // and PM1.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPM10, 1, ref highAlmTemp, SensorType.PM10);
            if (err == 0)
                this.txtHLimitPM10.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.PM10);
            //PM10 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPM10, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePM10.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region Cnt0.3
            //PMCnt0 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // All six particle-count channels pass SensorType.ParticleCnt and differ only by
            // channel number and target controls, so they share one formatting rule.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt0, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt0.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt0 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt0, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt0.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region Cnt0.5
            //PMCnt1 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // Second particle-count channel; same handling as the first.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt1, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt1.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt1 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt1, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt1.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region Cnt1.0
            //PMCnt2 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // Third particle-count channel; a failed read here leaves txtHLimitPMCnt2 unchanged.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt2, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt2.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt2 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt2, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt2.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region Cnt2.5
            //PMCnt3 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // Fourth particle-count channel.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt3, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt3.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt3 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt3, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt3.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region Cnt5.0
            //PMCnt4 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // Fifth particle-count channel.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt4, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt4.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt4 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt4, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt4.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region Cnt10.0
            //PMCnt5 high alarm
            cmdID = new CmdDebug("Get_PM_High_AlarmLimit");
            // Sixth and last particle-count channel; the gas sensors follow.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChPCnt5, 1, ref highAlmTemp, SensorType.ParticleCnt);
            if (err == 0)
                this.txtHLimitPMCnt5.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.ParticleCnt);
            //PMCnt5 mode
            cmdID = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChPCnt5, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModePMCnt5.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region HCHO
            //HCHO high alarm
            cmdID = new CmdDebug("Get_HCHO_High_AlarmLimit");
            // HCHO has only a high limit; like every channel before humidity, no low limit is
            // read.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChHCHO, 1, ref highAlmTemp, SensorType.HCHO);
            if (err == 0)
                this.txtHLimitHCHO.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.HCHO);
            //HCHO mode
            cmdID = new CmdDebug("Get_HCHO_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChHCHO, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeHCHO.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }

            #endregion

            #region TVOC
            //TVOC high alarm
            cmdID = new CmdDebug("Get_TVOC_High_AlarmLimit");
            // TVOC is read the same way as HCHO, with its own SensorType for formatting.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChTVOC, 1, ref highAlmTemp, SensorType.TVOC);
            if (err == 0)
                this.txtHLimitTVOC.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.TVOC);
            //TVOC mode
            cmdID = new CmdDebug("Get_TVOC_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChTVOC, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeTVOC.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region CO
            //CO high alarm
            cmdID = new CmdDebug("Get_CO_High_AlarmLimit");
            // CO high limit; the CO2 section below uses a separate channel and SensorType.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChCO, 1, ref highAlmTemp, SensorType.CO);
            if (err == 0)
                this.txtHLimitCO.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.CO);
            //CO mode
            cmdID = new CmdDebug("Get_CO_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChCO, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeCO.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region CO2
            //CO2 high alarm
            cmdID = new CmdDebug("Get_CO2_High_AlarmLimit");
            // CO2 high limit, formatted with SensorType.CO2.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChCO2, 1, ref highAlmTemp, SensorType.CO2);
            if (err == 0)
                this.txtHLimitCO2.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.CO2);
            //CO2 mode
            cmdID = new CmdDebug("Get_CO2_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChCO2, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeCO2.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region Humidity
            //Humidity high alarm
            cmdID = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity is the first channel with both limits: this call passes 1 for the high
            // limit into highAlmTemp.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChHumid, 1, ref highAlmTemp, SensorType.Humidity);
            if (err == 0)
                this.txtHLimitHumid.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.Humidity);
            //Humidity low alarm
            cmdID = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            // Passing 0 reads the low limit into lowAlmTemp, shown in txtLLimitHumid.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChHumid, 0, ref lowAlmTemp, SensorType.Humidity);
            if (err == 0)
                this.txtLLimitHumid.Text = Utility.ToSensorStr((double)lowAlmTemp, SensorType.Humidity);
            //Humidity mode
            cmdID = new CmdDebug("Get_Humidity_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChHumid, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeHumid.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region Temperature
            //Temperature high alarm
            cmdID = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // Temperature is read for two channels, ChTempC and ChTempF; both pass
            // SensorType.Temperature, so the Celsius and Fahrenheit limits share one formatting
            // rule and differ only by channel.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChTempC, 1, ref highAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtHLimitTempC.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.Temperature);
            //Temperature low alarm
            cmdID = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChTempC, 0, ref lowAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtLLimitTempC.Text = Utility.ToSensorStr((double)lowAlmTemp, SensorType.Temperature);
            //Temperature mode
            cmdID = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChTempC, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeTempC.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            //Temperature high alarm
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChTempF, 1, ref highAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtHLimitTempF.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.Temperature);
            //Temperature low alarm
            cmdID = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            // Low limit for the Fahrenheit channel, shown in txtLLimitTempF.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChTempF, 0, ref lowAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtLLimitTempF.Text = Utility.ToSensorStr((double)lowAlmTemp, SensorType.Temperature);
            //Temperature mode
            cmdID = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChTempF, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeTempF.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region Dew
            //Dew high alarm
            cmdID = new CmdDebug("Get_Dew_High_AlarmLimit");
            // Dew point reuses SensorType.Temperature for both the read and the formatting, for
            // both the Celsius and the Fahrenheit dew channels.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChDewC, 1, ref highAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtHLimitDewC.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.Temperature);
            //Dew low alarm
            cmdID = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChDewC, 0, ref lowAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtLLimitDewC.Text = Utility.ToSensorStr((double)lowAlmTemp, SensorType.Temperature);
            //Dew mode
            cmdID = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChDewC, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeDewC.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            //Dew high alarm
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChDewF, 1, ref highAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtHLimitDewF.Text = Utility.ToSensorStr((double)highAlmTemp, SensorType.Temperature);
            //Dew low alarm
            cmdID = new CmdDebug("Get_Dew_Low_AlarmLimit");
            // Low limit for the Fahrenheit dew channel, shown in txtLLimitDewF.
            err = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdID, this.ChDewF, 0, ref lowAlmTemp, SensorType.Temperature);
            if (err == 0)
                this.txtLLimitDewF.Text = Utility.ToSensorStr((double)lowAlmTemp, SensorType.Temperature);
            //Dew mode
            cmdID = new CmdDebug("Get_Dew_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdID, ChDewF, ref chAlarmMode);   //Get status
            if (err == 0)
            {
                this.cboModeDewF.SelectedIndex = (int)chAlarmMode;
                if (chAlarmMode != 0)  //false : AC "Automatic clear alarm", true : ML "Manual clear alarm"
                    Alarm = true;
            }
            #endregion

            #region Buzzer
            //get Buzzer
            validAlarm = new byte[this.uiCtrl.AICh];
            cmdID = new CmdDebug("GetBuzzerEnStatus");
            // The call fills validAlarm with one byte per channel; highAlarmLatch_B31_B0 is an
            // output that nothing here reads afterwards.
            err = AIProtocol.GetDLBuzzerEnStatus(this.gIO, ref cmdID, ref highAlarmLatch_B31_B0, validAlarm);
            // The check boxes are set from validAlarm whatever err holds; a byte of exactly 1
            // checks the box and any other value clears it.
            for (i = 0; i < this.uiCtrl.AICh; i++)
            {
                if (validAlarm[i] == (byte)1)
                    chkBuzzer30x[i].Checked = true;
                else
                    chkBuzzer30x[i].Checked = false;
            }
            // The same interval threshold logic appears in LoadSystem, which uses the cboBuzzer
            // and lbSec controls instead of cboBuzzerMode and lbTimeSec.
            short BuzzerTime = 0;
            //get Buzzer period
            cmdID = new CmdDebug("GetBuzzerInterval");
            err = AIProtocol.GetDL30xBuzzer(this.gIO, ref cmdID, ref BuzzerTime);
            // An interval above 250 selects combo index 1 and hides the time box and its label; 0
            // to 250 selects index 0 and shows the number. For example, 30 shows "30" with index
            // 0, and 251 hides the box with index 1.
            if (BuzzerTime > 250)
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
                txtBuzzerTime.Text = BuzzerTime.ToString();
            }
            #endregion

            #region Digital and relay indicator
            // Any nonzero alarm mode found above disables the digital-output panel; when every
            // successfully read mode is 0, the panel is enabled.
            if (Alarm)
                panelDO.Enabled = false;    //Disable DI/O
            else
                panelDO.Enabled = true;    //enable DI/O

            #endregion
            // This holds the status of the buzzer-interval read only, as earlier results were
            // overwritten.
            return err;
        }

        /// <summary>
        /// Paints a filled circle over the whole picture box in the on or off color from Var. The
        /// drawing goes straight onto the control through CreateGraphics and is not retained by
        /// WinForms, so any repaint of the box erases it until this is called again, as each
        /// getDOAlarmON pass does.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush myBrush;
            Graphics drawer;
            if (onStatus)
            {
                // Color.FromArgb with three components gives a fully opaque color from the stored
                // red, green and blue values.
                myBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R,
                            Var.alarmOnColor._G, Var.alarmOnColor._B));
                // A fresh Graphics is created on each call because the one from CreateGraphics is
                // disposed at the end of the method.
                drawer = pBox.CreateGraphics();

                // The ellipse's bounding rectangle is the control's full width and height, so a
                // square box gets a circle and a non-square box an oval.
                drawer.FillEllipse(myBrush, new System.Drawing.Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                // The off color is built the same way from Var.alarmOffColor.
                myBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R,
                    Var.alarmOffColor._G, Var.alarmOffColor._B));
                // Same drawing path as the on branch; only the brush color differs.
                drawer = pBox.CreateGraphics();
                drawer.FillEllipse(myBrush, new System.Drawing.Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            // Both objects are created on every call, so both are disposed here to release their
            // GDI resources.
            myBrush.Dispose();
            drawer.Dispose();
        }

        /// <summary>
        /// Reads the high and low alarm bits for the channels in one call and repaints one
        /// indicator per channel, plus a low indicator for humidity, temperature and dew.
        /// </summary>
        private void getDOAlarmON()
        {
            short err = 0;
            short i = 0;
            uint highAlarmLatch_B31_B0 = 0;    //Temp
            uint lowAlarmLatch_B31_B0 = 0;     //Temp
            // One byte per channel for each direction, sized to uiCtrl.AICh; each channel's index
            // below must fall inside this length.
            byte[] highBit_B31_B0 =  new byte[this.uiCtrl.AICh];
            byte[] lowBit_B31_B0 = new byte[this.uiCtrl.AICh];
            // Holds the status of the read, not an alarm state; 0 means the bit arrays were
            // filled.
            short HighStatus = 0;

            // The CmdDebug label is used only for this single read.
            CmdDebug cmdID = new CmdDebug("GetAIAlarmON_HiLo");

            // activated stays false while the read and repaint run and is set back to true at the
            // end whether or not the read succeeded.
            activated = false; 
            // Both the latch words and the per-channel byte arrays are filled; only the byte
            // arrays are used for the indicators.
            HighStatus = AIProtocol.GetAIAlarmON_HiLo(this.gIO, ref cmdID, -1, ref highAlarmLatch_B31_B0, ref lowAlarmLatch_B31_B0,
                highBit_B31_B0, lowBit_B31_B0);
            // Indicators are repainted only after a successful read; on failure every circle keeps
            // whatever was last drawn.
            if (HighStatus == 0)
            {
                #region Temperature High & Low Alarm
                //High alarm
                if (highBit_B31_B0[ChPM25 - gIO.hiAlmStartCh]>0)
                {
                    // The array slot is the channel number minus gIO.hiAlmStartCh; with, say, a
                    // channel of 5 and a start channel of 2, slot 3 is checked. Any nonzero byte
                    // counts as an active alarm.
                    SetAlarmColor(lbHAlarmPM25,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM25, false);
                }

                // PM1 high alarm, using the same channel-to-slot mapping.
                if (highBit_B31_B0[ChPM1 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmPM1,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM1, false);
                }

                // PM10 high alarm.
                if (highBit_B31_B0[ChPM10 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmPM10,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM10, false);
                }

                // First particle-count high alarm; the six count channels map to lbHAlarmCnt0
                // through lbHAlarmCnt5 in order.
                if (highBit_B31_B0[ChPCnt0 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt0,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt0, false);
                }

                // Second particle-count channel.
                if (highBit_B31_B0[ChPCnt1 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt1,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt1, false);
                }

                // Third particle-count channel.
                if (highBit_B31_B0[ChPCnt2 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt2,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt2, false);
                }

                // Fourth particle-count channel.
                if (highBit_B31_B0[ChPCnt3 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt3,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt3, false);
                }

                // Fifth particle-count channel.
                if (highBit_B31_B0[ChPCnt4 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt4,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt4, false);
                }

                // Sixth particle-count channel.
                if (highBit_B31_B0[ChPCnt5 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCnt5,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt5, false);
                }

                // HCHO high alarm.
                if (highBit_B31_B0[ChHCHO - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmHCHO,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHCHO, false);
                }

                // TVOC high alarm.
                if (highBit_B31_B0[ChTVOC - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmTVOC,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTVOC, false);
                }

                // CO high alarm.
                if (highBit_B31_B0[ChCO - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCO,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCO, false);
                }

                // CO2 high alarm; gas channels have no low indicator.
                if (highBit_B31_B0[ChCO2 - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmCO2,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCO2, false);
                }

                // Humidity high alarm; humidity also has a low indicator below.
                if (highBit_B31_B0[ChHumid - gIO.hiAlmStartCh]>0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }
                //Low Alarm
                if (lowBit_B31_B0[ChHumid - gIO.lowAlmStartCh]>0)
                {
                    // Low bits use their own offset, gIO.lowAlmStartCh, so the same channel can
                    // sit in a different slot of the low array than of the high array.
                    SetAlarmColor(lbLAlarmHumid,true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }

                //High Alarm
                if (highBit_B31_B0[ChTempC - gIO.hiAlmStartCh]>0)
                {
                    // The Celsius temperature channel has both high and low indicators.
                    SetAlarmColor(lbHAlarmTempC,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }

                //Low Alarm
                if (lowBit_B31_B0[ChTempC - gIO.lowAlmStartCh]>0)
                {
                    // Low alarm for the Celsius temperature channel.
                    SetAlarmColor(lbLAlarmTempC,true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }

                //High Alarm
                if (highBit_B31_B0[ChTempF - gIO.hiAlmStartCh]>0)
                {
                    // The Fahrenheit temperature channel is checked on its own channel number and
                    // can differ from the Celsius one.
                    SetAlarmColor(lbHAlarmTempF,true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }
                //Low Alarm
                if (lowBit_B31_B0[ChTempF - gIO.lowAlmStartCh]>0)
                {
                    // Low alarm for the Fahrenheit temperature channel.
                    SetAlarmColor(lbLAlarmTempF,true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }
                //High Alarm
                if (highBit_B31_B0[ChDewC - gIO.hiAlmStartCh]>0)
                {
                    // Dew-point channels follow the same high and low pattern as temperature.
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }

                //Low Alarm
                if (lowBit_B31_B0[ChDewC - gIO.lowAlmStartCh]>0)
                {
                    // Low alarm for the Celsius dew channel.
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }

                //High Alarm
                if (highBit_B31_B0[ChDewF - gIO.hiAlmStartCh]>0)
                {
                    // High alarm for the Fahrenheit dew channel.
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }
                //Low Alarm
                if (lowBit_B31_B0[ChDewF - gIO.lowAlmStartCh]>0)
                {
                    // Last indicator painted in each pass.
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }

                #endregion
            }
            activated = true; 
        }  

        private bool UpdateSystem()
        {
            bool err = false;
            short i = 0;
            short myIm;
            if (i == 0)
            {
                err = true;
            }
            return err;
            CmdDebug ua;
        }

        /// <summary>
        /// Reads the buzzer interval and sets cboBuzzer, lbSec and txtBuzzerTime with the same rule
        /// as GetAlarmConfig: above 250 selects index 1 and hides the time, otherwise index 0 and
        /// the number is shown. Status is not checked, so a failed read falls through with
        /// BuzzerTime still 0 and shows "0".
        /// </summary>
        private void LoadSystem()
        {
            short i = 0, Status = 0;
            short result;
            short BuzzerTime = 0;

            //get Buzzer period
            CmdDebug cmdID = new CmdDebug("GetBuzzerInterval");
            Status = AIProtocol.GetDL30xBuzzer(this.gIO, ref cmdID, ref BuzzerTime);
            if (BuzzerTime > 250)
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
                txtBuzzerTime.Text = BuzzerTime.ToString();
            }
        }

        /// <summary>
        /// Takes the current state of the four output check boxes as the new power-on pattern;
        /// safeBit is not touched, so the safe pattern written alongside it is the last one loaded
        /// or set.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;
            // The array has four entries while the loop runs to uiCtrl.DOCh, so DOCh must not
            // exceed 4.
            CheckBox[] chkDO = new CheckBox[4] { this.cKDO0, this.cKDO1, this.cKDO2, this.cKDO3 };
            // The flag is raised before waitReady is asked, and cleared at the end whether or not
            // the write happened.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (chkDO[i].Checked)
                    {
                        // doBit tracks the checked state as 0 or 1, which SetPowerOnSafeValue
                        // later needs for its bit packing.
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    //Save to powerOnBit
                    powerOnBit[i] = doBit[i];
                }
                // Both masks go out in one command, so changing only the power-on pattern still
                // rewrites the safe pattern.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnPowerOn_Click, storing the check boxes into safeBit instead; the power-on
        /// pattern is resent unchanged.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;
            // Same four-box limit as the power-on handler; DOCh must be 4 or fewer.
            CheckBox[] chkDO = new CheckBox[4] { this.cKDO0, this.cKDO1, this.cKDO2, this.cKDO3 };
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (chkDO[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    //Save to safeBit
                    safeBit[i] = doBit[i];
                }
                // Writes both masks and, on success, reloads the check boxes from the device.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into one mask each, with entry i as bit i, and writes both
        /// in one call. Entries must be 0 or 1, because they are added rather than OR-ed: an entry
        /// of 2 would carry into the next bit. For example, powerOnBit {1,0,1,1} gives 1 + 4 + 8 =
        /// 13.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short err = 0;
            CmdDebug cmdID = new CmdDebug("SetPower_Safe_AI");
            ushort PwrONVal = 0, SafeVal = 0;
            int i;

            // The shift happens in int and is then cast, so channels up to 15 fit in the ushort
            // mask.
            for (i = 0; i < uiCtrl.DOCh; i++) PwrONVal += (ushort)(powerOnBit[i] << i);
            for (i = 0; i < uiCtrl.DOCh; i++) SafeVal += (ushort)(safeBit[i] << i);

            err = AIProtocol.SetPower_Safe_AI(this.gIO, ref cmdID, PwrONVal, SafeVal);
            // Only a successful write updates the cached values and re-reads the device, so the
            // check boxes end up showing what the device returned, not what was sent.
            if (err == 0)
            {
                powerONValue = PwrONVal;
                safeValue = SafeVal;
                GetPowerOnSafeConfig();
            }
            return err;
        }

        /// <summary>
        /// Reads both masks from the device, caches them, expands them into powerOnBit and safeBit,
        /// and shows whichever pattern the radio buttons select on the four output check boxes.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short err = 0; ushort powerON = 0, safe = 0;
            CheckBox[] chkDO = new CheckBox[4] { this.cKDO0, this.cKDO1, this.cKDO2, this.cKDO3 };
            CmdDebug cmdID = new CmdDebug("GetPower_Safe_AI");
            err = AIProtocol.GetPower_Safe_AI(this.gIO, ref cmdID, ref powerON, ref safe);
            // On failure the method returns at once, leaving the cached values, bit arrays and
            // check boxes unchanged.
            if (err != 0)
                return err;
            powerONValue = powerON;
            safeValue = safe;
            // The expansion is sized by gIO.module.doCh while the display loop uses uiCtrl.DOCh;
            // both counts must cover the four check boxes that are shown.
            Protocol.toBinary((uint)powerON, gIO.module.doCh, powerOnBit);    //Power on value
            Protocol.toBinary((uint)safe, gIO.module.doCh, safeBit);          //safe value
            int i;
            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                // rdo_PO shows the power-on pattern and rdo_SA the safe pattern; if neither is
                // checked, the check boxes are left as they are.
                if (rdo_PO.Checked)   //powerON
                {
                    if (powerOnBit[i] == 1)
                    {
                        chkDO[i].Checked = true;
                    }
                    else
                    {
                        chkDO[i].Checked = false;
                    }
                }
                else if (rdo_SA.Checked)   //safeValue 
                {
                    // Only a bit value of exactly 1 checks the box.
                    if (safeBit[i] == 1)
                        chkDO[i].Checked = true;
                    else
                        chkDO[i].Checked = false;
                }
            }
            return err;
        }

        /// <summary>
        /// Reads the offset currently shown, adds one step (1 when rdo1th is checked, otherwise
        /// 0.1), writes the result as the new absolute humidity offset, then re-reads it. For
        /// example, "2.30" with the 0.1 step sends 2.4.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                // double.TryParse uses the current culture; text that does not parse cancels the
                // click, so the flag is cleared here before the early return skips the final line.
                if (!double.TryParse(txtHumidityOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    offset = offset + 1;
                else
                    offset = offset + 0.1;
                short err = 0;
                CmdDebug cmdID = new CmdDebug("SetHumidityOffset");
                // The value sent is the full new offset, not the step, so the text box must hold
                // the device's current offset for the step to land where expected.
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdID, offset, SensorType.Humidity);
                if (err == 0)
                {
                    // The re-read replaces the text with the device's stored value, so the next
                    // click starts from what the device accepted.
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Shows the device's humidity offset formatted by Utility.Double2Str; on a failed read the
        /// text box keeps its old content, which the next up or down click then uses as its base.
        /// </summary>
        private void GetHumidityOffset()
        {
            short err = 0;
            double Offset = 0.0f;
            CmdDebug ID = new CmdDebug("");
            err = AIProtocol.GetSensorOffset(this.gIO, ref ID, ref Offset, SensorType.Humidity);
            if (err == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of btnHumidityUp_Click that subtracts the step; for example, "-1.00" with the 1
        /// step sends -2.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                // Same early return with the flag cleared when the text does not parse.
                if (!double.TryParse(txtHumidityOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    offset = offset - 1;
                else
                    offset = offset - 0.1;
                short err = 0;
                CmdDebug cmdID = new CmdDebug("SetHumidityOffset");
                // The lowered offset is written as an absolute value, like the up handler.
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdID, offset, SensorType.Humidity);
                if (err == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same up-step flow as humidity, applied to the temperature offset and
        /// txtTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                // Unparseable text cancels the click with the flag cleared.
                if (!double.TryParse(txtTemperatureOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    offset = offset + 1;
                else
                    offset = offset + 0.1;
                short err = 0;
                CmdDebug cmdID = new CmdDebug("SetHumidityOffset");
                // The status from this call is not stored, so err is still 0 and the offset is
                // re-read after every click.
                AIProtocol.SetSensorOffset(this.gIO, ref cmdID, offset, SensorType.Temperature);
                if (err == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Shows the device's temperature offset in the same format as the humidity offset; a
        /// failed read leaves the text box unchanged.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short err = 0;
            double Offset = 0.0f;
            CmdDebug ID = new CmdDebug("GetTemperatureOffset");
            err = AIProtocol.GetSensorOffset(this.gIO, ref ID, ref Offset, SensorType.Temperature);
            if (err == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }   

    }
}
