/*
 * Reads a sensor module's alarm settings and live alarm flags through AIProtocol and shows them on
 * the form. It also writes the power-on and safe values of the digital outputs and reads them
 * back. GetAlarmConfig fills the limit text boxes, mode combo boxes, buzzer-enable check boxes and
 * buzzer controls for the channels that uiCtrl.ID selects, and getDOAlarmON draws one indicator
 * per alarm flag through SetAlarmColor. For outputs, the button handlers copy cKDO0 to cKDO3 into
 * doBit and then into powerOnBit or safeBit. SetPowerOnSafeValue packs both flag arrays into
 * masks, writes them, and on success calls GetPowerOnSafeConfig to read the module back into the
 * fields and check boxes. All reads and writes go through the shared gIO connection and the
 * channel constants such as ChCO and ChPCnt5.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace LANNOTRA
{
    public partial class frmDL103x : Form
    {
        #region DL103x
        /// <summary>
        /// Reads each channel's alarm limits and alarm mode into the form, then the buzzer-enable
        /// flags and buzzer interval, and enables panelDO only when no channel reports a nonzero
        /// alarm mode. Each read updates its control only when it returns ErrorCode.NoError, so a
        /// failed read leaves the control's earlier text or selection in place. The method returns
        /// the status of the last call, the buzzer-interval read, and not a combined result of all
        /// reads.
        /// </summary>
        public short GetAlarmConfig()
        {
            short status = 0;
            uint startAddr = 0;
            // This array is replaced before use by one of uiCtrl.AICh entries.
            byte[] bitIndex = new byte[7];
            float lAlarmLimit = 0;
            float hAlarmLimit = 0;
            short alarmMode = 0;
            CmdDebug cmd = new CmdDebug("");
            bool hasHiAlarmMode = false;
            int idx;

            // Use for Get/Set Buzzer Enable Status
            CheckBox[] chkBuzzerEnable = new CheckBox[] { ckCO, ckHCO2, ckHPM25, 
                                                          ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
            // Each ID family gets its own check-box list, because buzzer-enable flag idx is
            // written to entry idx of this list. The order of entries must therefore match the
            // module's flag order. For example, on a DL1038 flag 0 drives ckCO and flag 2 drives
            // ckTVOC, while on a DL1028 flag 0 drives ckTVOC. The default list has 8 entries, so
            // any ID not listed here relies on uiCtrl.AICh being at most 8.
            if (uiCtrl.ID == "CL228" || uiCtrl.ID == "CL228WF" || uiCtrl.ID == "CL-228" || uiCtrl.ID == "CL-228-WF" ||
                uiCtrl.ID == "DL1028" || uiCtrl.ID == "DL1028E" || uiCtrl.ID == "DL1028WF" || 
                uiCtrl.ID == "DL-1028" || uiCtrl.ID == "DL-1028E" || uiCtrl.ID == "DL-1028-WF")
            {
                chkBuzzerEnable = new CheckBox[] { ckTVOC, ckHPM25, 
                                                   ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, 
                                                   ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            }
            else if (uiCtrl.ID == "DL1038" || uiCtrl.ID == "DL1038E" || uiCtrl.ID == "DL1038WF")
            {
                chkBuzzerEnable = new CheckBox[] { ckCO, ckHCO2, ckTVOC, ckHPM25, 
                                                   ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, 
                                                   ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            }
            else if (uiCtrl.ID == "CL225" || uiCtrl.ID == "CL225WF" || uiCtrl.ID == "CL-225" || uiCtrl.ID == "CL-225-WF")
            {
                chkBuzzerEnable = new CheckBox[] { ckNH3, ckHPM25, 
                                                   ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, 
                                                   ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            }

            #region CO
            // IndexOf matches a substring, so DL1038, DL1038E and DL1038WF all read CO and CO2
            // here. IDs without "DL1038" skip both channels, and their controls are left
            // untouched.
            if (uiCtrl.ID.IndexOf("DL1038") >= 0)
            {
                // CO 
                cmd = new CmdDebug("Get_CO_High_AlarmLimit");
                // A fourth argument of 1 reads the value that fills the high-limit box. In the
                // humidity, temperature and dew-point blocks, 0 reads the value that fills the
                // low-limit box.
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChCO, 1, ref hAlarmLimit, SensorType.CO);
                if (status == (short)ErrorCode.NoError)
                    txtHLimitCO.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.CO);

                cmd = new CmdDebug("Get_CO_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChCO, ref alarmMode);
                if (status == (short)ErrorCode.NoError)
                {
                    // The mode value from the module is used directly as the combo index, so the
                    // combo items must be listed in the module's mode order. A value outside the
                    // item range makes the ComboBox setter throw ArgumentOutOfRangeException.
                    cboModeCO.SelectedIndex = alarmMode;
                    // Any channel whose mode read succeeds with a nonzero mode sets this flag, and
                    // the flag is only ever set, never cleared. A single nonzero mode on any
                    // channel therefore disables panelDO at the end.
                    if (alarmMode != 0) hasHiAlarmMode = true;
                }
                // CO2
                cmd = new CmdDebug("Get_CO2_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChCO2, 1, ref hAlarmLimit, SensorType.CO2);
                if (status == (short)ErrorCode.NoError)
                    txtHLimitCO2.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.CO2);
                
                cmd = new CmdDebug("Get_CO2_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChCO2, ref alarmMode);
                if (status == (short)ErrorCode.NoError)
                {
                    cboModeCO2.SelectedIndex = alarmMode;
                    if (alarmMode != 0) hasHiAlarmMode = true;
                }
            }
            #endregion

            #region TVOC
            // Every ID that does not contain "CL225" reads TVOC, including the DL1028 and DL1038
            // families.
            if (uiCtrl.ID.IndexOf("CL225") < 0)
            {
                cmd = new CmdDebug("Get_TVOC_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTVOC, 1, ref hAlarmLimit, SensorType.TVOC);
                if (status == (short)ErrorCode.NoError)
                    txtHLimitTVOC.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.TVOC);

                cmd = new CmdDebug("Get_TVOC_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChTVOC, ref alarmMode);
                if (status == (short)ErrorCode.NoError)
                {
                    cboModeTVOC.SelectedIndex = alarmMode;
                    if (alarmMode != 0) hasHiAlarmMode = true;
                }

            }
            #endregion

            #region NH3
            // This is the complement of the TVOC test above, so for any ID exactly one of TVOC and
            // NH3 is read.
            if (uiCtrl.ID.IndexOf("CL225") >= 0)
            {
                cmd = new CmdDebug("Get_NH3_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChNH3, 1, ref hAlarmLimit, SensorType.NH3);
                if (status == (short)ErrorCode.NoError)
                    txtHLimitNH3.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.NH3);
                
                cmd = new CmdDebug("Get_NH3_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChNH3, ref alarmMode);
                if (status == (short)ErrorCode.NoError)
                {
                    cboModeNH3.SelectedIndex = alarmMode;
                    if (alarmMode != 0) hasHiAlarmMode = true;
                }
            }
            #endregion
            
            #region Humidity
            // Humidity, both temperature channels and both dew-point channels are read with a high
            // and a low limit. All other channels are read with a high limit only.
            cmd = new CmdDebug("Get_Humidity_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChHumid, 1, ref hAlarmLimit, SensorType.Humidity);
            if (status == (short)ErrorCode.NoError)
                txtHLimitHumid.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.Humidity);

            cmd = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChHumid, 0, ref lAlarmLimit, SensorType.Humidity);
            if (status == (short)ErrorCode.NoError)
                txtLLimitHumid.Text = Utility.ToSensorStr(lAlarmLimit, SensorType.Humidity);

            cmd = new CmdDebug("Get_Humidity_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChHumid, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModeHumid.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region Temperature Celsuis
            cmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempC, 1, ref hAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtHLimitTempC.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.Temperature); 

            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempC, 0, ref lAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtLLimitTempC.Text = Utility.ToSensorStr(lAlarmLimit, SensorType.Temperature);

            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChTempC, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModeTempC.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region Temperature Fahrenheit
            // The Fahrenheit channel is read with the same SensorType.Temperature formatting as
            // Celsius, and only the channel argument and the target boxes differ.
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempF, 1, ref hAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtHLimitTempF.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.Temperature); 

            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempF, 0, ref lAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtLLimitTempF.Text = Utility.ToSensorStr(lAlarmLimit, SensorType.Temperature);

            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChTempF, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModeTempF.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region DewPoint Celsuis
            cmd = new CmdDebug("Get_Dew_High_AlarmLimit");
            // Dew point is formatted as SensorType.Temperature, so it shows with the same text
            // format as the temperature channels.
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewC, 1, ref hAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtHLimitDewC.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.Temperature); 

            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewC, 0, ref lAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtLLimitDewC.Text = Utility.ToSensorStr(lAlarmLimit, SensorType.Temperature);

            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChDewC, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModeDewC.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region DewPoint Fahrenheit
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewF, 1, ref hAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtHLimitDewF.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.Temperature); 

            cmd = new CmdDebug("Get_Dew_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewF, 0, ref lAlarmLimit, SensorType.Temperature);
            if (status == (short)ErrorCode.NoError)
                txtLLimitDewF.Text = Utility.ToSensorStr(lAlarmLimit, SensorType.Temperature);

            cmd = new CmdDebug("Get_Dew_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChDewF, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModeDewF.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PM2.5
            // The PM and particle-count blocks share the same CmdDebug labels. The channel
            // argument and SensorType decide which value is read and how it is formatted.
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPM25, 1, ref hAlarmLimit, SensorType.PM25);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPM25.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.PM25);
            
            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPM25, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePM25.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PM1
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPM1, 1, ref hAlarmLimit, SensorType.PM1);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPM1.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.PM1);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPM1, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePM1.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PM10
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPM10, 1, ref hAlarmLimit, SensorType.PM10);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPM10.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.PM10);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPM10, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePM10.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt0
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            // The six particle-count channels all use SensorType.ParticleCnt, so the text format
            // in their boxes matches across them.
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt0, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt0.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt0, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt0.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt1
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt1, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt1.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt1, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt1.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt2
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt2, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt2.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt2, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt2.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt3
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt3, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt3.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt3, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt3.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt4
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt4, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt4.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt4, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt4.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion

            #region PMCnt5
            cmd = new CmdDebug("Get_PM_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChPCnt5, 1, ref hAlarmLimit, SensorType.ParticleCnt);
            if (status == (short)ErrorCode.NoError)
                txtHLimitPMCnt5.Text = Utility.ToSensorStr(hAlarmLimit, SensorType.ParticleCnt);

            cmd = new CmdDebug("Get_PM_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChPCnt5, ref alarmMode);
            if (status == (short)ErrorCode.NoError)
            {
                cboModePMCnt5.SelectedIndex = alarmMode;
                if (alarmMode != 0) hasHiAlarmMode = true;
            }
            #endregion


            #region Get Buzzer Enable Status
            // One flag is requested per analog channel of the model. The loop below then reads the
            // same count of entries from both this array and chkBuzzerEnable.
            bitIndex = new byte[uiCtrl.AICh];
            cmd = new CmdDebug("GetBuzzerEnStatus");
            // The status of this read is not checked before the loop. It is overwritten by the
            // buzzer-interval read that follows.
            status = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cmd, ref startAddr, bitIndex);

            for (idx = 0; idx < uiCtrl.AICh; idx++)
            {
                // Only a flag value of exactly 1 checks the box, and any other value clears it.
                if (bitIndex[idx] == 1)
                    chkBuzzerEnable[idx].Checked = true;
                else
                    chkBuzzerEnable[idx].Checked = false;
            }
            #endregion

            #region Get Buzzer
            short alarmTime = 0;
            cmd = new CmdDebug("GetBuzzerInterval");
            // The branch below depends only on alarmTime, and this call's status becomes the
            // method's return value.
            status = AIProtocol.GetDL30xBuzzer(gIO, ref cmd, ref alarmTime);
            // Values above 250 select buzzer mode index 1 and hide the seconds box. Values up to
            // 250 select index 0 and show the number. For example, 300 hides txtBuzzerTime, while
            // 30 shows "30", and 250 itself still counts as a time.
            if (alarmTime > 250)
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
                txtBuzzerTime.Text = alarmTime.ToString();
            }
            #endregion
            // panelDO is enabled only when no successful mode read returned a nonzero mode. For
            // example, if every mode is 0 the panel is enabled, and if humidity alone returns 2 it
            // is disabled.
            if (hasHiAlarmMode)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;

            return status;

        }

        /// <summary>
        /// Fills an ellipse covering the whole picture box with the on or off color from Var. It
        /// draws on the control at the moment of the call, outside any Paint handler.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush penColor;
            Graphics graphics;
            
            if (onStatus)
            {
                // The color is built from the separate _R, _G and _B fields of Var.alarmOnColor,
                // and alpha is left at opaque.
                penColor = new SolidBrush(Color.FromArgb(
                             Var.alarmOnColor._R,
                             Var.alarmOnColor._G,
                             Var.alarmOnColor._B));
                graphics = pBox.CreateGraphics();
                graphics.FillEllipse(penColor, 
                new Rectangle(0, 0, pBox.Width, pBox.Height));

            }
            else
            {
                penColor = new SolidBrush(Color.FromArgb(
                  Var.alarmOffColor._R,
                  Var.alarmOffColor._G,
                  Var.alarmOffColor._B));
                graphics = pBox.CreateGraphics();
                graphics.FillEllipse(penColor, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            // Both the brush and the Graphics object are created in whichever branch runs, so both
            // are always assigned at this point and both are disposed.
            penColor.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Reads all high and low alarm flags in one call and redraws every indicator shown for the
        /// model. Indicators for channels excluded by uiCtrl.ID, such as CO on a DL1028, are left
        /// untouched.
        /// </summary>
        private void getDOAlarmON()
        {
            short status = 0;
            short status1 = 0;
            uint hStartAddr = 0;
            uint lStartAddr = 0;
            // One flag per channel of the window's layout (the particle count 5 is its last), which
            // a module with fewer channels than the layout also needs.
            byte[] hBitIndex = new byte[ChPCnt5 + 1];
            byte[] lBitIndex = new byte[ChPCnt5 + 1];

            short idx = 0;
            CmdDebug cmd = new CmdDebug("GetAIAlarmON_HiLo");

            // activated stays false while the query and redraw run and is set true at the end,
            // whether or not the read succeeded.
            activated = false;
            // idx receives the status code of the call here, not an array index. hStartAddr and
            // lStartAddr are filled by the call but not read by this method.
            idx = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd, -1, ref hStartAddr, ref lStartAddr, hBitIndex, lBitIndex);

            // On any error no indicator is redrawn, so each keeps the color from the last
            // successful read.
            if (idx == (short)ErrorCode.NoError)
            {
                // CO
                if (uiCtrl.ID.IndexOf("DL1038") >= 0)
                {
                    // Each flag array is indexed by channel number minus the start channel of its
                    // kind. For example, if a channel were 10 and hiAlmStartCh 8, entry 2 is read.
                    if (hBitIndex[ChCO - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO, true);
                    else
                        SetAlarmColor(lbHAlarmCO, false);

                    // Every lookup needs the channel number to be at least gIO.hiAlmStartCh, or
                    // gIO.lowAlmStartCh for low flags. A smaller channel gives a negative index
                    // and throws IndexOutOfRangeException.
                    if (hBitIndex[ChCO2 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO2, true);
                    else
                        SetAlarmColor(lbHAlarmCO2, false);
                }

                // TVOC
                if (uiCtrl.ID.IndexOf("CL225") < 0)
                {
                    // The model tests here match those in GetAlarmConfig, so each indicator is
                    // drawn only for channels whose limits were read.
                    if (hBitIndex[ChTVOC - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmTVOC, true);
                    else
                        SetAlarmColor(lbHAlarmTVOC, false);
                }

                // NH3
                if (uiCtrl.ID.IndexOf("CL225") >= 0)
                {
                    // After this, PM, particle-count, humidity, temperature and dew-point
                    // indicators are drawn for every model. Humidity, temperature and dew point
                    // also get low-alarm indicators from lBitIndex.
                    if (hBitIndex[ChNH3 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmNH3, true);
                    else
                        SetAlarmColor(lbHAlarmNH3, false);
                }

                // PM2.5
                if (hBitIndex[ChPM25 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM25, true);
                else
                    SetAlarmColor(lbHAlarmPM25, false);

                // PM1
                if (hBitIndex[ChPM1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM1, true);
                else
                    SetAlarmColor(lbHAlarmPM1, false);

                // PM10
                if (hBitIndex[ChPM10 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM10, true);
                else
                    SetAlarmColor(lbHAlarmPM10, false);

                // PMCnt0
                if (hBitIndex[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt0, true);
                else
                    SetAlarmColor(lbHAlarmCnt0, false);

                // PMCnt1
                if (hBitIndex[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt1, true);
                else
                    SetAlarmColor(lbHAlarmCnt1, false);

                // PMCnt2
                if (hBitIndex[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt2, true);
                else
                    SetAlarmColor(lbHAlarmCnt2, false);

                // PMCnt3
                if (hBitIndex[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt3, true);
                else
                    SetAlarmColor(lbHAlarmCnt3, false);

                // PMCnt4
                if (hBitIndex[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt4, true);
                else
                    SetAlarmColor(lbHAlarmCnt4, false);

                // PMCnt5
                if (hBitIndex[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt5, true);
                else
                    SetAlarmColor(lbHAlarmCnt5, false);

                // humidity high
                if (hBitIndex[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);

                // humidity low
                if (lBitIndex[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);

                // temperature Celsuis high
                if (hBitIndex[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);
                // temperature Celsuis low
                if (lBitIndex[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                // temperature Fahrenheit high
                if (hBitIndex[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);
                // temperature Fahrenheit low
                if (lBitIndex[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                // dewpoint Celsuis high
                if (hBitIndex[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);
                // dewpoint Celsuis low
                if (lBitIndex[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                // dewpoint Fahrenheit high
                if (hBitIndex[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);
                // dewpoint Fahrenheit low
                if (lBitIndex[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);

            }

            // Reached on both the success and the failure path.
            activated = true;
        }

        #endregion

        private bool UpdateSystem()
        {
            bool statusValue = false;
            short idx = 0;
            short status = 0;

            if (status == (short)ErrorCode.NoError)
            {
                statusValue = true;
            }

            return statusValue;
        }

        /// <summary>
        /// Reads the buzzer interval into cboBuzzer, lbSec and txtBuzzerTime using the same 250
        /// threshold as GetAlarmConfig. The call's status is not returned or checked.
        /// </summary>
        private void LoadSystem()
        {
            short status = 0;
            short idx = 0;
            short alarmTime = 0;


            // Set buzzer
            CmdDebug cmd = new CmdDebug("GetBuzzerInterval");
            status = AIProtocol.GetDL30xBuzzer(gIO, ref cmd, ref alarmTime);
            // Above 250 selects index 1 and hides the time. For example, 100 shows "100" with
            // index 0.
            if (alarmTime > 250)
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
                txtBuzzerTime.Text = alarmTime.ToString();
            }
        }

        #region Power ON/Safe Value

        /// <summary>
        /// Stores the current output check boxes as the power-on pattern and writes it. safeBit
        /// keeps its last value, so the module receives the new power-on mask together with the
        /// unchanged safe mask.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int idx;
            // Only four output boxes exist, so a uiCtrl.DOCh above 4 would index past this array.
            CheckBox[] chkBit = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

            // waitFlag is raised before waiting and cleared afterwards, on both the ready and the
            // not-ready path. If waitReady returns false, nothing is written.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                    if (chkBit[idx].Checked)
                        doBit[idx] = 1;
                    else
                        doBit[idx] = 0;

                // doBit is filled first and then copied, so after this doBit and powerOnBit hold
                // the same flags.
                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                    powerOnBit[idx] = doBit[idx];

                SetPowerOnSafeValue();
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnPowerOn_Click for the safe pattern. It updates safeBit and writes it along
        /// with the unchanged powerOnBit.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int idx;
            CheckBox[] chkBit = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                    if (chkBit[idx].Checked)
                        doBit[idx] = 1;
                    else
                        doBit[idx] = 0;

                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                    safeBit[idx] = doBit[idx];

                SetPowerOnSafeValue();
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Packs powerOnBit and safeBit into one bit mask each, sends both in one call, and on
        /// success refreshes the fields and check boxes from the module. The returned status is
        /// that of the write, not of the read-back.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short status = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnMask = 0, safeMask = 0;

            // Bit idx of the mask holds output idx. For example, powerOnBit {1,0,1,1} gives 1 + 0
            // + 4 + 8 = 13. The masks are summed rather than ORed, so each flag must be 0 or 1; a
            // 2 would carry into the next output's bit.
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                powerOnMask += (ushort)(powerOnBit[idx] << idx);

            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                safeMask += (ushort)(safeBit[idx] << idx);

            status = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, powerOnMask, safeMask);

            // On failure the stored values, the bit arrays and the check boxes are left as they
            // were.
            if (status == (short)ErrorCode.NoError)
            {
                powerONValue = powerOnMask;
                safeValue = safeMask;

                // Update Configuration from Module
                GetPowerOnSafeConfig();
            }

            return status;
        }

        /// <summary>
        /// Reads both masks from the module and redraws cKDO0 to cKDO3 from whichever pattern the
        /// radio buttons select. On a failed read it returns at once and changes nothing.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short status = 0;
            ushort powerONVal = 0, safeVal = 0;
            CheckBox[] chkBit = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");

            status = AIProtocol.GetPower_Safe_AI(gIO, ref cmd, ref powerONVal, ref safeVal);
            if (status != (short)ErrorCode.NoError)
                return status;

            // These values are stored only when the read succeeded.
            powerONValue = powerONVal;
            safeValue = safeVal;

            // toBinary is given the word, gIO.module.doCh and the array to fill. The loop below
            // then reads each array entry as one output flag, with 1 meaning on.
            Protocol.toBinary(powerONVal, gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safeVal, gIO.module.doCh, safeBit);

            // The loop count comes from uiCtrl.DOCh, while toBinary used gIO.module.doCh.
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
            {
                // With rdo_PO checked the boxes show the power-on pattern, and with rdo_SA checked
                // they show the safe pattern. If neither radio is checked, the boxes keep their
                // current state.
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[idx] == 1)
                        chkBit[idx].Checked = true;
                    else
                        chkBit[idx].Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[idx] == 1)
                        chkBit[idx].Checked = true;
                    else
                        chkBit[idx].Checked = false;
                }
            }
            
            return status;
        }

        #endregion

        /// <summary>
        /// Clears runFlag before closing the form.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;  
            Close();
        }

        // Refresh
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Only the summary is refreshed here. The alarm and output controls are refreshed by
            // their own methods.
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Saving the Current values to IO module
            gIO.SaveIOSummary();
        }

    }
}
