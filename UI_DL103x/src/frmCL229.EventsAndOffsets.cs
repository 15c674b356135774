/*
 * Reads the module's configuration and sensor offsets into the form, and keeps the form refreshed
 * and closed in step with the monitor loop. On load and in UIRefresh, each Get*Offset call asks
 * AIProtocol for one sensor offset and fills its text box only when the call returns 0. The offset
 * and latch buttons set Var.waitFlag while they talk to the module, and tmrRefresh_Tick skips its
 * monitor pass while that flag is set. Each offset setter writes the new value and, on success,
 * reads it back. Closing and timer1_Tick share the same shutdown steps, which run only once
 * gIO.updateFinished is true.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
    public partial class frmCL229 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Puts the given text into the status bar as it is.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        /// <summary>
        /// Runs once when the form first loads, in a fixed order: UI text first, then the
        /// configuration, the system data, every sensor offset, the alarm and power-on settings,
        /// then the title and the button layout.
        /// </summary>
        private void frmCL229_Load(object sender, System.EventArgs e)
        {
            // Takes the About page out of the tab control, so this form never shows it.
            tabAI.Controls.Remove(tbAbout);

            uiCtrl.GetUIText();
            // LangSaved is set before the save, so for this gIO the English UI language is saved
            // only on the first load.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            // Every offset read below has no waitFlag guard of its own; a failed read leaves the
            // text box as it was.
            LoadConfig(gIO);

            LoadSystem();

            GetTemperatureOffset();

            GetHumidityOffset();
            
            GetPMOffset(SensorType.PM25);
            GetPMOffset(SensorType.PM1);
            GetPMOffset(SensorType.PM10);
            
            GetHCHOOffset();

            GetTVOCOffset();

            GetCO2Offset();

            GetCOOffset();

            GetCO2Offset();

            GetCOOffset();

            GetAlarmConfig();

            GetPowerOnSafeConfig();
            // titlePrefix is filled only for Ethernet and is used only in the last title branch,
            // so remote and offline titles never show the IP and port.
            string titlePrefix = string.Empty;
            if (gIO.useProtocol == EnumProtocol.Ethernet)
                titlePrefix = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            // isRemote is tested first, so a module that is both remote and offline gets the
            // firmware title. Firmware is printed as four hex digits: 419 becomes "01A3".
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = titlePrefix + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";

            summary.UpdateSummarize();

            // Sets the default step sizes: rdo10 picks ±10 (else ±1) for the PM, CO2, CO, HCHO and
            // TVOC offsets; rdo1th picks ±1 (else ±0.1) for temperature.
            rdo10.Checked = true;
            rdo1th.Checked = true;
            // For a remote module that is not ru87K, btnSetting moves off the configuration tab
            // onto the form itself, 10 px right of btnExit, and an iniComment control is added 10
            // px to its right.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    Controls.Add(btnSetting);
                    btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    Controls.Add(iniCtrl);
                    iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    // iniCtrl takes its height from btnSetting before the height is set to match
                    // btnExit below.
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // Pins the button near the tab's lower right corner with a 30 px margin. For
                    // example, a tab 600 wide with bottom 400 and a 120×30 button gives (450,
                    // 340).
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
            }

            btnSetting.Height = btnExit.Height;
            // Only doModel starts the periodic refresh. The 2000 ms here is just the first
            // interval; tmrRefresh_Tick replaces it after each pass.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Brings the form back to the normal window state if it was minimized or maximized, then
        /// activates and focuses it. updateCount grows on every call, and gotFocus is set once the
        /// count reaches 5, the mouse has moved (keyPressed), or a tab change has set
        /// Var.ui_activated, which is cleared here.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
            {
                Show();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// frmActivated makes this run only on the first activation: it raises the activate event,
        /// sets the run flags and starts one RunMonitor pass. Later activations do nothing.
        /// </summary>
        private void frmCL229_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;

                RunMonitor();
            }
        }

        /// <summary>
        /// Closing turns this timer on when the last update has not finished. Each tick waits for
        /// gIO.updateFinished, then does the shutdown steps once and stops the timer.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    // In debug mode the register pool is saved: the Modbus pool when useProtocol
                    // is 1 or more, the DCON pool when it is below 1.
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }

                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Removing a freshly built delegate works, because C# matches delegates by their
                // target and method, not by the instance.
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
        /// Static, so every instance of frmCL229 shares one count of ticks and close attempts.
        /// </summary>
        private static int waitTicks = 0;
        /// <summary>
        /// Clears runFlag and the first-update flag, then sleeps 100 ms so a monitor pass already
        /// running can reach updateFinished before the check below.
        /// </summary>
        private void frmCL229_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            // If the last update has not finished, none of the bookkeeping below runs here.
            // timer1_Tick, started then, performs the same steps once updateFinished becomes true.
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }

                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                // Waits another 100 ms after the pool save and tests updateFinished again before
                // the form is marked ready to shut down and its event handlers are removed.
                System.Threading.Thread.Sleep(100);
                if (gIO.updateFinished)
                {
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
            else
                timer1.Enabled = true;
        }

        /// <summary>
        /// Writes the offline command list to an .ini file, for DCON only (useProtocol below 1).
        /// The file sits in Document.searchResultPath and is named by Utility.ToIOParameter(gIO).
        /// After the [SYSTEM] header it holds the [COMMENTS] lines, a hex TOTAL, then one
        /// title=command line per command.
        /// </summary>
        public void SaveOffCmd() 
        {
            if(gIO.useProtocol < 1) 
            {
                string filePath = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(filePath, fileName);
                log.OpenOverwrite("[SYSTEM]");
                List<string> lsString = new List<string>();
                lsString.Add("[COMMENTS]");
                foreach(string comment in OffLineIO.INIComment)
                {
                    lsString.Add(comment);
                }

                // TOTAL is written in hex: 26 commands gives "TOTAL=1A".
                lsString.Add("TOTAL=" + String.Format("{0:X}",gIO.offlineCmdList.Count));
                int i=0;
                // offlineTitleList is read with the same index as offlineCmdList, so it needs at
                // least as many entries, or the indexer throws.
                foreach(string command in gIO.offlineCmdList) 
                {
                    lsString.Add(String.Format("{0}={1}",gIO.offlineTitleList[i],command));
                    i++;
                }
                log.Overwrite(lsString);
            }
        }

        /// <summary>
        /// Any mouse movement over the form counts toward gotFocus in UI_Activated.
        /// </summary>
        private void frmCL229_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// A tab change sets Var.ui_activated; the next UI_Activated call consumes it.
        /// </summary>
        private void tabAI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// Skips the whole pass while an offset or latch command holds Var.waitFlag. Otherwise it
        /// clears Var.canUpdate and, unless updates are stopped, runs one monitor pass. The next
        /// interval is that loop's time plus 100 ms: a oneLoopTime of 850 gives 950 ms.
        /// </summary>
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Reloads everything Load reads, plus the watchdog settings, without touching the layout.
        /// For any protocol other than Ethernet, ioConfig.GetConfig first refreshes gIO and the
        /// useTT/useFF flags. The title changes only for a remote module.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            if (gIO.useProtocol != EnumProtocol.Ethernet)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }
            LoadConfig(gIO);

            LoadSystem();

            GetTemperatureOffset();

            GetHumidityOffset();

            GetPMOffset(SensorType.PM25);
            GetPMOffset(SensorType.PM1);
            GetPMOffset(SensorType.PM10);

            GetHCHOOffset();

            GetTVOCOffset();

            GetCO2Offset();

            GetCOOffset();

            GetPowerOnSafeConfig();

            wdt.GetWDTConfig();

            GetAlarmConfig();

            summary.UpdateSummarize();

        }
        /// <summary>
        /// Index 1 hides the buzzer time box and its seconds label; every other index shows them.
        /// </summary>
        private void cboBuzzerMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cboBuzzerMode.SelectedIndex == 1)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the °C and °F mode boxes on the same index. The two handlers do not loop, because
        /// a ComboBox raises SelectedIndexChanged only when the index actually changes.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex;
        }

        private void cboModeTempF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex;
        }

        private void cboModeDewC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex;
        }

        private void cboModeDewF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex;
        }

        /// <summary>
        /// Shared by the four °C limit boxes; each box's Tag picks the °F box to update. Text that
        /// is empty or fails either numeric check is ignored. The result is printed with "000.00":
        /// 77 shows as "077.00" and -4 as "-004.00".
        /// </summary>
        private void TempCToF(object sender, System.EventArgs e)
        {
            TextBox txtT = (TextBox)sender;
            if (txtT.Text != "" && Var.IsNumeric(txtT.Text) && Document.IsNumber(txtT.Text))
            {
                float temp = Utility.CToF(System.Convert.ToSingle(txtT.Text));
                string tag = txtT.Tag.ToString();
                switch (tag)
                {
                    case "LoTC":
                        txtLLimitTempF.Text = temp.ToString("000.00");
                        break;
                    case "HiTC":
                        txtHLimitTempF.Text = temp.ToString("000.00");
                        break;
                    case "LoDC":
                        txtLLimitDewF.Text = temp.ToString("000.00");
                        break;
                    case "HiDC":
                        txtHLimitDewF.Text = temp.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// The mirror of TempCToF: each °F limit box's Tag picks the °C box that gets the converted
        /// value.
        /// </summary>
        private void TempFToC(object sender, System.EventArgs e)
        {
            TextBox txtT = (TextBox)sender;
            if (txtT.Text != "" && Var.IsNumeric(txtT.Text) && Document.IsNumber(txtT.Text))
            {
                float temp = Utility.FToC(System.Convert.ToSingle(txtT.Text));
                string tag = txtT.Tag.ToString();
                switch (tag)
                {
                    case "LoTF":
                        txtLLimitTempC.Text = temp.ToString("000.00");
                        break;
                    case "HiTF":
                        txtHLimitTempC.Text = temp.ToString("000.00");
                        break;
                    case "LoDF":
                        txtLLimitDewC.Text = temp.ToString("000.00");
                        break;
                    case "HiDF":
                        txtHLimitDewC.Text = temp.ToString("000.00");
                        break;
                }
            }
        }

        #region[Low & High latch]
        /// <summary>
        /// The button's Tag picks the channel, and 1 is passed as the latch selector
        /// (Clear_Low_Latch passes 0). waitFlag is held for the whole call so the refresh timer
        /// stays idle, and the command is sent only if Var.waitReady() agrees. A tag with no case
        /// sends nothing.
        /// </summary>
        private void Clear_High_Latch(object sender, System.EventArgs e)
        {
            string tag =    ((Button)sender).Tag.ToString();
            short ret = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmd = new CmdDebug("");
                switch (tag)
                {
                    case "HCHO":
                        cmd = new CmdDebug("Clear_HCHO_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChHCHO);
                        break;
                    case "TVOC":
                        cmd = new CmdDebug("Clear_TVOC_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChTVOC);
                        break;
                    case "PM":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPM25);
                        break;
                    case "PM1":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPM1);
                        break;
                    case "PM10":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPM10);
                        break;
                    case "Cnt0":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt0);
                        break;
                    case "Cnt1":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt1);
                        break;
                    case "Cnt2":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt2);
                        break;
                    case "Cnt3":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt3);
                        break;
                    case "Cnt4":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt4);
                        break;
                    case "Cnt5":
                        cmd = new CmdDebug("Clear_PM_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChPCnt5);
                        break;
                    case "CO":
                        cmd = new CmdDebug("Clear_CO_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChCO);
                        break;
                    case "CO2":
                        cmd = new CmdDebug("Clear_CO2_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChCO2);
                        break;
                    case "Humidity":
                        cmd = new CmdDebug("Clear_Humidity_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChHumid);
                        break;
                    case "TemperatureC":
                        cmd = new CmdDebug("Clear_Temperature_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChTempC);
                        break;
                    case "TemperatureF":
                        cmd = new CmdDebug("Clear_Temperature_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChTempF);
                        break;
                    case "DewC":
                        cmd = new CmdDebug("Clear_Dew_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChDewC);
                        break;
                    case "DewF":
                        cmd = new CmdDebug("Clear_Dew_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChDewF);
                        break;
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Handles only the humidity, temperature and dew tags; any other tag just sets and clears
        /// waitFlag.
        /// </summary>
        private void Clear_Low_Latch(object sender, System.EventArgs e)
        {
            string tag = ((Button)sender).Tag.ToString();
            short ret = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmd = new CmdDebug("");
                switch (tag)
                {
                    case "Humidity":
                        cmd = new CmdDebug("Clear_Humidity_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)0, ChHumid);
                        break;
                    case "TemperatureC":
                        cmd = new CmdDebug("Clear_Temperature_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)0, ChTempC);
                        break;
                    case "TemperatureF":
                        cmd = new CmdDebug("Clear_Temperature_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)0, ChTempF);
                        break;
                    case "DewC":
                        cmd = new CmdDebug("Clear_Dew_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)0, ChDewC);
                        break;
                    case "DewF":
                        cmd = new CmdDebug("Clear_Dew_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)0, ChDewF);
                        break;
                }
            }
            Var.waitFlag = false;
        }
        #endregion

        #region[PM Sensor Offset]
        /// <summary>
        /// Writes the offset for one PM sensor and, on a 0 return, reads it back, so the text box
        /// shows what the module holds. On failure the box keeps the value the user stepped from.
        /// </summary>
        private void SetPMOffset(SensorType type,double offset)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetPMOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, type);
                if (ret == 0)
                {
                    GetPMOffset(type);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Picks the text box by sensor type. Types other than PM25, PM1 and PM10 read the module
        /// but update no box.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, type);
            if (ret == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                        txtPMOffset.Text = Utility.Double2Str(offset,3,0);
                        break;
                    case SensorType.PM1:
                        txtPM1Offset.Text = Utility.Double2Str(offset, 3, 0);
                        break;
                    case SensorType.PM10:
                        txtPM10Offset.Text = Utility.Double2Str(offset, 3, 0);
                        break;
                }
            }
        }

        private void btnPM_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPMOffset.Text);
            if (rdo10.Checked) offset += 10; else offset += 1;
            SetPMOffset(SensorType.PM25, offset);
        }

        /// <summary>
        /// Same as the up button but subtracts: "12" with rdo10 unchecked sends 11.
        /// </summary>
        private void btnPM_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPMOffset.Text);
            if (rdo10.Checked) offset -= 10; else offset -= 1;
            SetPMOffset(SensorType.PM25, offset);
        }

        /// <summary>
        /// The PM1 up button, with the same 10 or 1 step as PM2.5.
        /// </summary>
        private void btnPM1_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPM1Offset.Text);
            if (rdo10.Checked) offset += 10; else offset += 1;
            SetPMOffset(SensorType.PM1, offset);
        }

        /// <summary>
        /// The PM1 down button.
        /// </summary>
        private void btnPM1_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPM1Offset.Text);
            if (rdo10.Checked) offset -= 10; else offset -= 1;
            SetPMOffset(SensorType.PM1, offset);
        }

        /// <summary>
        /// The PM10 up button.
        /// </summary>
        private void btnPM10_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPM10Offset.Text);
            if (rdo10.Checked) offset += 10; else offset += 1;
            SetPMOffset(SensorType.PM10, offset);
        }

        /// <summary>
        /// The PM10 down button.
        /// </summary>
        private void btnPM10_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double offset = Convert.ToDouble(txtPM10Offset.Text);
            if (rdo10.Checked) offset -= 10; else offset -= 1;
            SetPMOffset(SensorType.PM10, offset);
        }
        /// <summary>
        /// Shared by the CO2 up and down buttons: Tag "0" adds the step, any other tag subtracts
        /// it. For example, "5" with rdo10 unchecked and Tag "1" sends 4. Text that does not parse
        /// sends nothing.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtCO2Offset.Text, out offset))
                {
                    // waitFlag must be cleared here, because the early return skips the clear at
                    // the end.
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked) offset += 10; else offset += 1;
                }
                else
                {
                    if (rdo10.Checked) offset -= 10; else offset -= 1;
                }                
                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetCO2Offset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.CO2);
                if (ret == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the CO2 offset into txtCO2Offset only when the module returns 0.
        /// </summary>
        private void GetCO2Offset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO2);
            if (ret == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(offset,3,0);
            }
        }

        /// <summary>
        /// Works like SetCO2Offset for the CO sensor, with the same Tag and rdo10 rules.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtCOOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked) offset += 10; else offset += 1;
                }
                else
                {
                    if (rdo10.Checked) offset -= 10; else offset -= 1;
                }
                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetCOOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.CO);
                if (ret == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the CO offset into txtCOOffset only when the module returns 0.
        /// </summary>
        private void GetCOOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO);
            if (ret == 0)
            {
                txtCOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        #endregion

        /// <summary>
        /// Lowers the temperature offset by 1 when rdo1th is checked, otherwise by 0.1 ("2.5"
        /// becomes 2.4). It then reads the value back into the text box. Text that does not parse
        /// sends nothing.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked) offset -= 1; else offset -= 0.1;
                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.Temperature);
                if (ret == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the HCHO offset into txtHCHOOffset only when the module returns 0.
        /// </summary>
        private void GetHCHOOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.HCHO);
            if (ret == 0)
            {
                txtHCHOOffset.Text = Utility.Double2Str(offset,3,0);
            }
        }

        /// <summary>
        /// Works like SetCO2Offset for HCHO: Tag "0" steps up, anything else steps down, by 10 or 1
        /// depending on rdo10.
        /// </summary>
        private void SetHCHOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {

                double offset;
                if (!double.TryParse(txtHCHOOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked) offset += 10; else offset += 1;
                }
                else
                {
                    if (rdo10.Checked) offset -= 10; else offset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHCHOOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.HCHO);
                if (ret == 0)
                {
                    GetHCHOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Works like SetCO2Offset for TVOC: on a 0 return the value is read back into
        /// txtTVOCOffset.
        /// </summary>
        private void SetTVOCOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {

                double offset;
                if (!double.TryParse(txtTVOCOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked) offset += 10; else offset += 1;
                }
                else
                {
                    if (rdo10.Checked) offset -= 10; else offset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetTVOCOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.TVOC);
                if (ret == 0)
                {
                    GetTVOCOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the TVOC offset into txtTVOCOffset only when the module returns 0.
        /// </summary>
        private void GetTVOCOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.TVOC);
            if (ret == 0)
            {
                txtTVOCOffset.Text = Utility.Double2Str(offset,3,0);
            }
        }
    }
}
