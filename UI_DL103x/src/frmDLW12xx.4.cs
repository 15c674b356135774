/*
 * Reads a data-logger module's alarm limits, alarm modes, alarm states, digital outputs and sensor
 * offsets into this form's controls, and writes offsets back when the step buttons are pressed.
 * Each device exchange goes through AIProtocol with gIO and a CmdDebug label, and a control
 * changes only when its call returns 0. UIRefresh runs the reads in a fixed order on load and on
 * refresh. The activated, runFlag and gIO flags are shared with the monitoring and shutdown
 * handlers here: they are cleared around device exchanges and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW12xx : Form
    {
        /// <summary>
        /// Fills the limit text boxes and mode combo boxes for every sensor channel. The gas
        /// channels are included only when the module ID contains the extended-model string.
        /// Passing 1 fills the H boxes and 0 fills the L boxes. Some channels have only a high
        /// limit. A failed read leaves its control unchanged and does not stop the later reads. The
        /// returned status comes only from the last call, the dew-point F mode read.
        /// </summary>
        public short GetAlarmConfig()
        {
            short status = 0;
            float lowLimit = 0, highLimit = 0;
            // The mode value doubles as the combo index, so 0 selects the first entry. Any nonzero
            // mode on any channel counts as alarm-on.
            short mode = 0;
            CmdDebug cmd = new CmdDebug("");
            // Becomes true when any successfully read channel has a nonzero alarm mode. It decides
            // whether the digital-output panel can be used.
            bool alarmOn = false;

            cmd = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChWindSpeed, 1, ref highLimit, SensorType.WindSpeed);
            if (status == 0)
            {
                txtHLimitWindSp.Text = Utility.ToSensorStr(highLimit, SensorType.WindSpeed);
            }
            cmd = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChWindSpeed, ref mode);
            if (status == 0)
            {
                cboModeWindSp.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            cmd = new CmdDebug("Get_WindDirect_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChWindDirect, 1, ref highLimit, SensorType.WindDirection);
            if (status == 0)
            {
                txtHLimitWindDir.Text = Utility.ToSensorStr(highLimit, SensorType.WindDirection);
            }
            cmd = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChWindDirect, 0, ref lowLimit, SensorType.WindDirection);
            if (status == 0)
            {
                txtLLimitWindDir.Text = Utility.ToSensorStr(lowLimit, SensorType.WindDirection);
            }
            cmd = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChWindDirect, ref mode);
            if (status == 0)
            {
                cboModeWindDir.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            // The same model-ID test guards each of the three gas channels in turn. On other
            // modules those boxes keep whatever they held.
            if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                cmd = new CmdDebug("Get_CO_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChCO, 1, ref highLimit, SensorType.CO);
                if (status == 0)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr(highLimit, SensorType.CO);
                }
                cmd = new CmdDebug("Get_CO_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChCO, ref mode);
                if (status == 0)
                {
                    cboModeCO.SelectedIndex = (int)mode;
                    if (mode != 0)
                        alarmOn = true;
                }
            }
            if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                cmd = new CmdDebug("Get_CO2_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChCO2, 1, ref highLimit, SensorType.CO2);
                if (status == 0)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr(highLimit, SensorType.CO2);
                }
                cmd = new CmdDebug("Get_CO2_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChCO2, ref mode);
                if (status == 0)
                {
                    cboModeCO2.SelectedIndex = (int)mode;
                    if (mode != 0)
                        alarmOn = true;
                }
            }
            if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                cmd = new CmdDebug("Get_NH3_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChNH3, 1, ref highLimit, SensorType.NH3);
                if (status == 0)
                {
                    txtHLimitNH3.Text = Utility.ToSensorStr(highLimit, SensorType.NH3);
                }
                cmd = new CmdDebug("Get_NH3_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChNH3, ref mode);
                if (status == 0)
                {
                    cboModeNH3.SelectedIndex = (int)mode;
                    if (mode != 0)
                        alarmOn = true;
                }
            }
            cmd = new CmdDebug("Get_Humidity_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChHumid, 1, ref highLimit, SensorType.Humidity);
            if (status == 0)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(highLimit, SensorType.Humidity);
            }
            cmd = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChHumid, 0, ref lowLimit, SensorType.Humidity);
            if (status == 0)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(lowLimit, SensorType.Humidity);
            }
            cmd = new CmdDebug("Get_Humidity_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChHumid, ref mode);
            if (status == 0)
            {
                cboModeHumid.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            cmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempC, 1, ref highLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempC, 0, ref lowLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChTempC, ref mode);
            if (status == 0)
            {
                cboModeTempC.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            // cmd here still holds the label from the Celsius mode read, because no new CmdDebug
            // is made before this call.
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempF, 1, ref highLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChTempF, 0, ref lowLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChTempF, ref mode);
            if (status == 0)
            {
                cboModeTempF.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            cmd = new CmdDebug("Get_Dew_High_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewC, 1, ref highLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewC, 0, ref lowLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChDewC, ref mode);
            if (status == 0)
            {
                cboModeDewC.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }

            // As with Fahrenheit temperature, this high-limit read reuses the previous cmd object.
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewF, 1, ref highLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Dew_Low_AlarmLimit");
            status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd, ChDewF, 0, ref lowLimit, SensorType.Temperature);
            if (status == 0)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            cmd = new CmdDebug("Get_Dew_ChAlarmMode");
            status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, ChDewF, ref mode);
            if (status == 0)
            {
                cboModeDewF.SelectedIndex = (int)mode;
                if (mode != 0)
                    alarmOn = true;
            }
            // While any channel has alarm mode enabled, the output panel is disabled. The outputs
            // can be changed by hand only when every read mode is 0.
            if (alarmOn)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;
            // A caller sees a failure only if the final dew-point mode read failed. Earlier
            // failures are not reported.
            return status;
        }

        /// <summary>
        /// Reads the digital-output state and mirrors it onto the check boxes. Offline, it uses the
        /// stored OffLineDO value instead of asking the device. activated is cleared for the
        /// exchange and set to true again before returning.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            // Four check boxes are listed, so gIO.module.doCh must not exceed four or the loop
            // below indexes past the array.
            CheckBox[] ckDO = { cKDO0, cKDO1, cKDO2, cKDO3 };

            short ret = 0, addr = 0;
            short DIStatus = 0;
            short DOStatus = 0;
            short Latch = 0;
            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");
            activated = false;
            // Offline mode counts as a successful read (ret 0), so the boxes show the cached
            // value.
            if (gIO.isOffline)
            {
                DOStatus = (short)OffLineDO;
                ret = 0;
            }
            else
            {
                ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref addr, ref DOStatus, ref Latch);
            }
            if (ret == 0)
            {
                int i;

                // The double cast keeps a negative short from sign-extending. For example, -1
                // becomes 65535 rather than 4294967295, so only the low 16 bits are expanded.
                // doBit receives one entry per output channel.
                Var.toBinary((uint)(ushort)DOStatus, (int)gIO.module.doCh, doBit);
                for (i = 0; i < gIO.module.doCh; i++)
                {
                    // Any nonzero bit ticks the box. Every channel up to doCh is written, so stale
                    // ticks are cleared.
                    if (doBit[i] > 0)
                    {
                        ckDO[i].Checked = true;
                    }
                    else
                    {
                        ckDO[i].Checked = false;
                    }
                }
            }
            activated = true;
            return ret;
        }

        #region "Digital Output"
        /// <summary>
        /// Paints a filled circle over the whole PictureBox in the alarm-on or alarm-off colour
        /// from Var. It draws straight onto the control's surface through CreateGraphics, not into
        /// its Image, so a later repaint of the control can erase it.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            if (onStatus == true)
            {
                SolidBrush ColorSetting = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(ColorSetting, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                SolidBrush ColorSetting = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(ColorSetting, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Reads the high and low alarm flags for all analog channels in one call and colours each
        /// indicator. The byte arrays are sized to uiCtrl.AICh. Each flag is found by subtracting
        /// the start channel of its block from the channel number: with hiAlmStartCh 2 and a
        /// channel of 5, byte 3 is tested. Nothing is repainted if the call fails.
        /// </summary>
        private void getDOAlarmON()
        {
            uint AIUpAlarmStatus32 = 0, AILowAlarmStatus32 = 0;
            byte[] AIUpAlarmStatus = new byte[uiCtrl.AICh], AILowAlarmStatus = new byte[uiCtrl.AICh];
            short ret = 0;
            CmdDebug cmd = new CmdDebug("GetAIAlarmON_HiLo");
            activated = false;
            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd, -1, ref AIUpAlarmStatus32, ref AILowAlarmStatus32, AIUpAlarmStatus, AILowAlarmStatus);
            if (ret == 0)
            {
                // High flags use hiAlmStartCh and low flags use lowAlmStartCh, because the two
                // blocks can begin at different channels.
                if (AIUpAlarmStatus[ChWindSpeed - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmWindSp, true);
                else
                    SetAlarmColor(lbHAlarmWindSp, false);

                if (AIUpAlarmStatus[ChWindDirect - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmWindDir, true);
                else
                    SetAlarmColor(lbHAlarmWindDir, false);

                // Gas indicators are updated only on the extended model, matching the channels
                // GetAlarmConfig reads.
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    if (AIUpAlarmStatus[ChCO - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO, true);
                    else
                        SetAlarmColor(lbHAlarmCO, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    if (AIUpAlarmStatus[ChCO2 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO2, true);
                    else
                        SetAlarmColor(lbHAlarmCO2, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    if (AIUpAlarmStatus[ChNH3 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmNH3, true);
                    else
                        SetAlarmColor(lbHAlarmNH3, false);
                }

                if (AIUpAlarmStatus[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);

                // Low-alarm indicators exist only for the channels that have a low limit in
                // GetAlarmConfig: wind direction, humidity, temperature and dew point.
                if (AILowAlarmStatus[ChWindDirect - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmWindDir, true);
                else
                    SetAlarmColor(lbLAlarmWindDir, false);

                if (AILowAlarmStatus[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);

                if (AIUpAlarmStatus[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);

                if (AILowAlarmStatus[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                if (AIUpAlarmStatus[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);

                if (AILowAlarmStatus[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                if (AIUpAlarmStatus[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);

                if (AILowAlarmStatus[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                if (AIUpAlarmStatus[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);

                if (AILowAlarmStatus[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);
            }
            activated = true;
        }

        /// <summary>
        /// Chooses what to refresh from the selected output-view radio button. In direct-output
        /// view, the Power-On and Safe-Value buttons are enabled and the live outputs are read. In
        /// the Power-On or Safe-Value view, those buttons are disabled and the stored values are
        /// read instead. With no button checked, it falls back to the live output read.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked == true)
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
                GetAlarmDIOStatus();
        }
        #endregion

        #region "General Info opearation"
        /// <summary>
        /// Reloads every section of the form from the device. The general configuration is fetched
        /// first and passed to LoadConfig; next come the sensor offsets, then the output, watchdog
        /// and alarm settings. The summary is refreshed last, after every read above has filled its
        /// controls.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            // With protocol 2, GetConfig is skipped and LoadConfig uses whatever gIO already
            // holds.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }

            LoadConfig(gIO);
            GetTemperatureOffset();
            GetHumidityOffset();
            GetWindSpeedOffset();
            GetWindDirectOffset();
            // CO2, CO and NH3 offsets and LoadSystem apply only to the extended model. Other
            // modules keep those controls as they are.
            if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
                GetNH3Offset();
                LoadSystem();
            }

            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes the recorded offline commands to an .ini file when useProtocol is below 1. The
        /// file is named from the module's I/O parameters and placed in the search-result folder.
        /// OpenOverwrite begins it with the [SYSTEM] line. Then come a [COMMENTS] block, a TOTAL
        /// line in hexadecimal and one title=command line per command; 26 commands, for example,
        /// give TOTAL=1A.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string fileName = Document.searchResultPath;
                string fileExt = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(fileName, fileExt);

                log.OpenOverwrite("[SYSTEM]");
                List<string> title = new List<string>();
                title.Add("[COMMENTS]");
                foreach (string keyStr in OffLineIO.INIComment)
                {
                    title.Add(keyStr);
                }
                title.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                // Titles and commands are paired by position, so offlineTitleList must have at
                // least as many entries as offlineCmdList.
                foreach (string cmd in gIO.offlineCmdList)
                {
                    title.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], cmd));
                    i++;
                }
                log.Overwrite(title);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>
        /// Lays out the form and loads its first data. It drops the About tab and puts the
        /// command-config button where Refresh was. For a remote module without ru87K, it moves
        /// Save out of the tab next to Exit and adds an iniComment control beside it; otherwise
        /// Save sits 30 pixels in from the tab's bottom-right corner.
        /// </summary>
        private void frmDLW12xx_Load(object sender, EventArgs e)
        {
            tabAI.Controls.Remove(tbAbout);
            btnCmdConfig.Location = btnRefresh.Location;
            btnRefresh.Visible = false;

            if (gIO.module.ru87K == false)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            btnSetting.Height = btnExit.Height;
            // The form is sized to fit its controls: 45 pixels of margin below Exit plus the
            // status bar, and 35 to the right of the tabs.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

            uiCtrl.GetUIText();
            // The first time, the UI text is saved under English and LangSaved is set, so this
            // save happens only once per gIO. The UI text is then loaded before UIRefresh fills
            // the controls.
            if (gIO.LangSaved == false)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
            UIRefresh();

            string strExt = String.Empty;
            // Over protocol 2 the title is prefixed with the address and port, for example an IP
            // followed by "[502] ". The firmware is shown as four hex digits, so 261 appears as
            // 0105.
            if (gIO.useProtocol == 2)
            {
                strExt = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }

            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else
            {
                // A module that is offline but not remote gets a title without firmware. The
                // remote case above already covers remote modules.
                if (gIO.isOffline && gIO.isRemote == false)

                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = strExt + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }
            // Sets the default step choices on the radio buttons each time the form loads.
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // Only doModel modules start the two-second refresh timer.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Reads the CO offset and shows it in its box, formatted with Double2Str(Offset, 3, 0). On
        /// failure the box is left as it was.
        /// </summary>
        private void GetCOOffset()
        {
            short retVal = 0;
            double Offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref Offset, SensorType.CO);
            if (retVal == 0)
            {
                txtCOOffset.Text = Utility.Double2Str(Offset, 3, 0);
            }
        }

        /// <summary>
        /// Same pattern as GetCOOffset, for the CO2 channel.
        /// </summary>
        private void GetCO2Offset()
        {
            short retVal = 0;
            double Offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref Offset, SensorType.CO2);
            if (retVal == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(Offset, 3, 0);
            }

        }

        /// <summary>
        /// Same pattern as GetCOOffset for NH3, but formatted with Double2Str(Offset, 3, 2) like
        /// the humidity and temperature offsets.
        /// </summary>
        private void GetNH3Offset()
        {
            short retVal = 0;
            double Offset = 0;
            CmdDebug cmd = new CmdDebug("GetNH3Offset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref Offset, SensorType.NH3);
            if (retVal == 0)
            {
                txtNH3Offset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }
        #endregion

        #region "Calibration and Offset operation"
        /// <summary>
        /// Raises the humidity offset by one step and writes it. waitFlag is set and waitReady must
        /// succeed before anything is sent. The step is 1 when rdo1 is checked and 0.1 otherwise:
        /// 1.25 becomes 1.35 with the fine step. After a successful write, the offset is read back
        /// so the box shows the device's value. waitFlag is cleared at the end.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1.Checked)
                {
                    Offset += 1;
                }
                else
                {
                    Offset += 0.1;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.Humidity);
                if (retVal == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the humidity offset into its box. It is called after each humidity step to show
        /// the stored value.
        /// </summary>
        private void GetHumidityOffset()
        {
            short retVal = 0;
            double Offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref Offset, SensorType.Humidity);
            if (retVal == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of btnHumidityUp_Click, subtracting 1 or 0.1 instead of adding.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1.Checked)
                {
                    Offset -= 1;
                }
                else
                {
                    Offset -= 0.1;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.Humidity);
                if (retVal == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Steps the temperature offset up by 1 or 0.1 from the box's value, writes it, and
        /// re-reads it through GetTemperatureOffset. retVal stays at its initial 0, so the re-read
        /// follows every write attempt.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtTemperatureOffset.Text);

                if (rdo1.Checked)
                {
                    Offset += 1;
                }
                else
                {
                    Offset += 0.1;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.Temperature);
                if (retVal == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the temperature offset into its box with two decimal places. UIRefresh calls it,
        /// and so do both temperature step buttons.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short retVal = 0;
            double Offset = 0;
            CmdDebug cmd = new CmdDebug("GetTemperatureOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref Offset, SensorType.Temperature);
            if (retVal == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(Offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of btnTemperatureUp_Click, subtracting 1 or 0.1.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1.Checked)
                {
                    Offset -= 1;
                }
                else
                {
                    Offset -= 0.1;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.Temperature);
                if (retVal == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        #endregion

        /// <summary>
        /// Restores a minimised or maximised window to normal, then activates and focuses it. Every
        /// call increments updateCount. gotFocus is set once the count reaches 5, a key has been
        /// pressed, or the global Var.ui_activated flag is set; the global flag is consumed (reset)
        /// here.
        /// </summary>
        public void UI_Activated()
        {

            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            if ((updateCount >= 5) || (keyPressed == true) || (Var.ui_activated == true))
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Waits for gIO.updateFinished while the form shuts down, counting ticks in waitTicks.
        /// When it is set, the form marks quit, clears its run flags, unsubscribes from EventCenter
        /// and stops the timer. A new delegate removes the handler because delegate equality
        /// compares the target and the method.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // The config and exception handlers are removed only for doModel modules, matching
                // the condition under which they are expected to be attached.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops the monitor loop and clears hasFinishFirstUpdate; e.Cancel is left alone, so the
        /// close goes ahead. On platform 0, cleanup is handed to timer1 at 10 ms and finishes
        /// asynchronously. On other platforms it sleeps 200 ms and checks updateFinished once; if
        /// the update is still running, the events stay subscribed.
        /// </summary>
        private void frmDLW12xx_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            if (Utility.OSPlatform == 0)
            {
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                System.Threading.Thread.Sleep(200);
                waitTicks++;
                if (gIO.updateFinished == true)
                {
                    gIO.quit = true;
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on the first activation, guarded by frmActivated. It announces the UI through
        /// EventCenter, sets activated and runFlag, and starts RunMonitor. The flags are set before
        /// RunMonitor starts, and later activations do not start a second monitor.
        /// </summary>
        private void frmDLW12xx_Activated(object sender, EventArgs e)
        {
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                this.activated = true;
                this.runFlag = true;
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Steps the NH3 offset up by 1 when rdo1 is checked, otherwise by 10, and writes it only
        /// on the extended model. After a successful write the value is read back; on other models
        /// nothing is sent.
        /// </summary>
        private void btnNH3Up_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtNH3Offset.Text);
                if (rdo1.Checked)
                {
                    Offset += 1;
                }
                else
                {
                    Offset += 10;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.NH3);
                    if (retVal == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnNH3Up_Click, subtracting 1 or 10. It is gated by the same model-ID test.
        /// </summary>
        private void btnNH3Down_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double Offset = Convert.ToDouble(txtNH3Offset.Text);
                if (rdo1.Checked)
                {
                    Offset -= 1;
                }
                else
                {
                    Offset -= 10;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, Offset, SensorType.NH3);
                    if (retVal == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }
    }
}
