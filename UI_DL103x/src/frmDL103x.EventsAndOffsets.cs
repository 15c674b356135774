/*
 * Partial Windows Forms class for a sensor module's configuration window. It fills the controls
 * from the device, writes the offline command list to an .ini file, and handles load, first
 * activation, closing and two timers. Its buttons clear alarm latches and step sensor offsets up
 * or down. Each button handler that talks to the device sets Var.waitFlag, which makes tmrRefresh
 * skip polling. An offset change is written first and then read back, so the text box shows the
 * value the device reports. Load does layout and UI text before UIRefresh, and only the first
 * Activated event starts RunMonitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDL103x : Form
    {
        /// <summary>
        /// Incremented on each timer1 tick and on each closing attempt; being static, the count is
        /// shared by every instance of this form.
        /// </summary>
        private static int waitTicks = 0;

        #region private function

        /// <summary>
        /// Update the UI.
        /// </summary>
        public void UIRefresh()
        {
            // In remote mode the title is rebuilt with the firmware as four upper-case hex digits,
            // so a firmware value of 0x1A2 shows as "01A2".
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

            // With any protocol except ICPTCP, ioConfig refreshes the configuration through ref
            // arguments, so gIO, useTT and useFF may all be replaced before LoadConfig sees them;
            // with ICPTCP, gIO is passed on as it stands.
            if (gIO.useProtocol != Var.SerialProtocol.ICPTCP)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }

            // LoadConfig and LoadSystem run after the configuration fetch so they work from the
            // refreshed gIO.
            LoadConfig(gIO);
            LoadSystem();

            // Each Get*Offset call reads one offset from the device and writes its text box only
            // when the return code is 0; on failure the box keeps its previous text.
            GetTemperatureOffset();
            GetHumidityOffset();

            // The three PM sizes share GetPMOffset, which picks the text box from the sensor type.
            GetPMOffset(SensorType.PM25);
            GetPMOffset(SensorType.PM1);
            GetPMOffset(SensorType.PM10);

            // A substring test on the module ID: CO2 and CO offsets are read only when the ID
            // contains "DL1038".
            if (uiCtrl.ID.IndexOf("DL1038") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
            }
            // These two tests are complementary, so exactly one of the TVOC and NH3 offsets is
            // read, chosen by whether the ID contains "CL225".
            if (uiCtrl.ID.IndexOf("CL225") < 0)
                GetTVOCOffset();
            if (uiCtrl.ID.IndexOf("CL225") >= 0)
                GetNH3Offset();

            // Alarm, watchdog and power-on settings are loaded next, and the summary is updated
            // last so it reflects everything loaded above.
            GetAlarmConfig();

            wdt.GetWDTConfig();

            GetPowerOnSafeConfig();

            summary.UpdateSummarize();
        }

        /// <summary>
        /// Save the offline commands.
        /// </summary>
        public void SaveOffCmd()
        {
            // Runs only for protocols that come before MTCPRTU in the enum order; for the others
            // nothing is written. The check depends on the enum's member order.
            if (gIO.useProtocol < Var.SerialProtocol.MTCPRTU)
            {
                // The file is named from Utility.ToIOParameter(gIO) plus ".ini" and placed in
                // Document.searchResultPath.
                string fpath = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(fpath, fileName);
                // OpenOverwrite receives the "[SYSTEM]" header; every other line is gathered in a
                // list and handed to Overwrite in one call.
                log.OpenOverwrite("[SYSTEM]");
                List<string> lines = new List<string>();
                lines.Add("[COMMENTS]");
                foreach (string comment in OffLineIO.INIComment)
                    lines.Add(comment);
                // The command count is written in hex without padding, so 26 commands give
                // "TOTAL=1A".
                lines.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
                // ctr pairs each command with the title at the same index, so a title T and
                // command C become the line "T=C". offlineTitleList must hold at least as many
                // entries as offlineCmdList, or the index runs past its end.
                int ctr = 0;
                foreach (String command in gIO.offlineCmdList)
                {
                    lines.Add(String.Format("{0}={1}", gIO.offlineTitleList[ctr], command));
                    ctr++;
                }
                log.Overwrite(lines);
            }
        }

        /// <summary>
        /// Sets the status bar directly. As with any WinForms control, it must be called on the UI
        /// thread.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        #endregion //private function

        #region UI methods
        /// <summary>
        /// Shutdown watcher. Nothing happens until gIO.updateFinished is true. Then the loop is
        /// told to quit, the pool file for the protocol family is saved in debug mode, and the form
        /// is marked ready to shut down.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    // With Utility.Debug on, protocols from MTCPRTU upward save the Modbus pool
                    // and lower ones save the DCON pool.
                    if (gIO.useProtocol >= Var.SerialProtocol.MTCPRTU)
                    {
                        if (!gIO.hasModbusTable) gIO.SaveModbusPool(true, false);
                        else
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < Var.SerialProtocol.MTCPRTU)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }

                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Disabling the timer stops further ticks, so this teardown runs once per enable.
                timer1.Enabled = false;
            }
        }

        private void frmDL103x_Load(object sender, EventArgs e)
        {
            // The About tab page is taken out of the tab control before anything else is laid out.
            tabAI.Controls.Remove(tbAbout);
            string pipe = string.Empty;
            // Only ICPTCP connections get a title prefix: IP A and port P give "A[P] ".
            if (gIO.useProtocol == Var.SerialProtocol.ICPTCP)
                pipe = gIO.IP + "[" + gIO.tcpPort + "] ";

            // Three title forms: remote shows ID, firmware and the offline tag; offline but not
            // remote shows ID and the offline tag; otherwise the prefix, ID and firmware.
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = pipe + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";

            #region UI placement
            // On a remote module without ru87K, the Setting button moves beside Exit and gets an
            // iniComment control to its right. Every other case anchors the button at the tab
            // page's bottom right.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    // The button is moved off the tab page onto the form itself, so it sits in
                    // btnExit's row, 10 pixels to its right, with new caption text.
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";

                    // A new iniComment for gIO is placed 10 pixels right of the Setting button,
                    // made 10 pixels taller than it, and given the button through AdjustUI.
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // The button keeps a 30-pixel margin from the tab page's right and bottom; a
                    // 600-pixel-wide tab and a 120-pixel button give x = 450.
                    btnSetting.Location = new Point(
                        tbConfiguration.Width - btnSetting.Width - 30,
                        tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new Point(
                        tbConfiguration.Width - btnSetting.Width - 30,
                        tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            // The form is sized from its controls: height is the bottom of Exit plus the status
            // bar plus 35, and width is the tab's right edge plus 25.
            btnSetting.Height = btnExit.Height;
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;
            #endregion
            
            // The UI text is fetched, and English is saved as the language the first time; setting
            // LangSaved first keeps that save to once per gIO. The text is then loaded into the
            // controls.
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            uiCtrl.LoadUIText();

            // The device values are filled in only after layout and UI text are in place.
            UIRefresh();

            // Default step sizes: rdo10 picks 10 over 1 for the PM, gas and TVOC offsets, and
            // rdo1th picks 1.0 over 0.1 for humidity and temperature.
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // Polling runs only when gIO.doModel is set. It starts at 2000 ms, and tmrRefresh_Tick
            // then replaces the interval with the measured loop time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Reads the TVOC offset and shows it through Utility.Double2Str with arguments 3 and 0. A
        /// non-zero return code leaves the text box unchanged.
        /// </summary>
        private void GetTVOCOffset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.TVOC);
            if (rc == 0)
            {
                txtTVOCOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        
        /// <summary>
        /// Restores a minimized or maximized window to Normal and brings it to the front. It also
        /// counts calls and sets gotFocus once there have been five calls, or the mouse has moved
        /// over the form, or a tab change set Var.ui_activated. updateCount is not reset here, so
        /// from the fifth call on, every call sets gotFocus.
        /// </summary>
        public void UI_Activated()
        {
            // Show comes before the state change so a hidden window becomes visible as it is
            // restored.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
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
        /// Activated fires every time the window gains focus. The frmActivated guard makes the
        /// activation event, the run flags and the first RunMonitor call happen only on the first
        /// activation.
        /// </summary>
        private void frmDL103x_Activated(object sender, EventArgs e)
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
        /// Clears runFlag and hasFinishFirstUpdate, then blocks the UI thread for 100 ms before
        /// checking gIO.updateFinished. Teardown and unsubscribing happen only if that flag is
        /// true. e.Cancel is never set, so the close goes ahead either way.
        /// </summary>
        private void frmDL103x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= Var.SerialProtocol.MTCPRTU)
                    {
                        if (!gIO.hasModbusTable) gIO.SaveModbusPool(true, false);
                        else
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < Var.SerialProtocol.MTCPRTU)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;

                    // Each handler is removed by passing a new delegate for the same method;
                    // delegate removal matches on target and method, so the registered handler is
                    // detached. The config and exception handlers are detached only when doModel
                    // is set.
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
        /// Shared click handler whose button Tag names the channel; a Tag of null makes ToString
        /// throw. It passes 1 as the latch selector (the low-latch handler passes 0). A Tag that
        /// matches no case sends no command, and rc is never inspected.
        /// </summary>
        private void Clear_High_Latch(Object sender, EventArgs e)
        {
            string tag = ((Button)sender).Tag.ToString();

            Int16 rc = 0;

            // waitFlag is raised before waiting on Var.waitReady and cleared on every exit path,
            // so tmrRefresh skips polling while the latch command runs.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cdebug = new CmdDebug("");
                // All PM and particle-count tags share the debug label "Clear_PM_High_Latch", and
                // the Celsius and Fahrenheit tags share one label per quantity.
                switch (tag)
                {
                    case "PM":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPM25);
                        break;
                    case "PM1":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPM1);
                        break;
                    case "PM10":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPM10);
                        break;
                    case "Cnt0":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt0);
                        break;
                    case "Cnt1":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt1);
                        break;
                    case "Cnt2":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt2);
                        break;
                    case "Cnt3":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt3);
                        break;
                    case "Cnt4":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt4);
                        break;
                    case "Cnt5":
                        cdebug = new CmdDebug("Clear_PM_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChPCnt5);
                        break;
                    case "CO":
                        cdebug = new CmdDebug("Clear_CO_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChCO);
                        break;
                    case "CO2":
                        cdebug = new CmdDebug("Clear_CO2_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChCO2);
                        break;
                    case "Humidity":
                        cdebug = new CmdDebug("Clear_Humidity_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChHumid);
                        break;
                    case "TemperatureC":
                        cdebug = new CmdDebug("Clear_Temperature_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChTempC);
                        break;
                    case "TemperatureF":
                        cdebug = new CmdDebug("Clear_Temperature_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChTempF);
                        break;
                    case "DewC":
                        cdebug = new CmdDebug("Clear_Dew_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChDewC);
                        break;
                    case "DewF":
                        cdebug = new CmdDebug("Clear_Dew_High_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 1, ChDewF);
                        break;
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same flow as the high-latch handler with selector 0, but only the humidity, temperature
        /// and dew tags are handled; any other Tag sends nothing.
        /// </summary>
        private void Clear_Low_Latch(Object sender, EventArgs e)
        {
            string tag = ((Button)sender).Tag.ToString();

            Int16 rc = 0;

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cdebug = new CmdDebug("");
                switch (tag)
                {
                    case "Humidity":
                        cdebug = new CmdDebug("Clear_Humidity_Low_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 0, ChHumid);
                        break;
                    case "TemperatureC":
                        cdebug = new CmdDebug("Clear_Temperature_Low_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 0, ChTempC);
                        break;
                    case "TemperatureF":
                        cdebug = new CmdDebug("Clear_Temperature_Low_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 0, ChTempF);
                        break;
                    case "DewC":
                        cdebug = new CmdDebug("Clear_Dew_Low_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 0, ChDewC);
                        break;
                    case "DewF":
                        cdebug = new CmdDebug("Clear_Dew_Low_Latch");
                        rc = AIProtocol.ClearAI_AlarmLatch(gIO, ref cdebug, 0, ChDewF);
                        break;
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Selection index 1 hides the buzzer time box and its seconds label. Any other index,
        /// including -1 with nothing selected, shows them.
        /// </summary>
        private void cboBuzzerMode_SelectedIndexChanged(object sender, EventArgs e)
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
        /// Tag "0" raises the offset and any other Tag lowers it, by 10 when rdo10 is checked and
        /// by 1 otherwise. Text "5" with rdo10 checked writes 15, for example. After a successful
        /// write the device value is read back into the box; on failure the box keeps the text the
        /// user entered.
        /// </summary>
        private void SetTVOCOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                // Text that does not parse aborts before any device command. waitFlag is cleared
                // here because the early return skips the final clear.
                if (!double.TryParse(txtTVOCOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetTVOCOffset");

                // The device is written first, and the display is refreshed from a fresh read only
                // when the write returns 0.
                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.TVOC);
                if (rc == 0)
                {
                    GetTVOCOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same step-and-read-back flow as SetTVOCOffset, applied to the NH3 text box and sensor
        /// type.
        /// </summary>
        private void SetNH3Offset(Object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtNH3Offset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetNH3Offset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.NH3);
                if (rc == 0)
                {
                    GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Shows the NH3 offset with the same 3, 0 formatting as the other gas offsets; a failed
        /// read leaves the box as it was.
        /// </summary>
        private void GetNH3Offset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.NH3);
            if (rc == 0)
            {
                txtNH3Offset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Reads the HCHO offset into its text box only when the return code is 0.
        /// </summary>
        private void GetHCHOOffset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.HCHO);
            if (rc == 0)
            {
                txtHCHOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Same step-and-read-back flow as SetTVOCOffset, applied to HCHO.
        /// </summary>
        private void SetHCHOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtHCHOOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHCHOOffset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.HCHO);
                if (rc == 0)
                {
                    GetHCHOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Takes an offset already computed by one of the PM button handlers, writes it under the
        /// waitFlag guard, and on success re-reads only that PM type's box.
        /// </summary>
        private void SetPMOffset(SensorType type, double offset)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHumidityOffset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, type);
                if (rc == 0)
                {
                    GetPMOffset(type);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The sensor type chooses which of the three PM boxes receives the value. Any other type
        /// is read from the device but displayed nowhere.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, type);
            if (rc == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                        txtPMOffset.Text = Utility.Double2Str(offset, 3, 0);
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

        /// <summary>
        /// The PM buttons compute the new value themselves from their own text box. A parse failure
        /// returns before waitFlag is touched. With rdo10 unchecked, "-3" becomes -2 on the up
        /// button.
        /// </summary>
        private void btnPM_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPMOffset.Text, out offset)) return;
            if (rdo10.Checked) offset += 10;
            else offset += 1;

            SetPMOffset(SensorType.PM25, offset);
        }

        /// <summary>
        /// Subtracts the step from the PM2.5 box value, so "4" with rdo10 checked becomes -6 before
        /// SetPMOffset sends it.
        /// </summary>
        private void btnPM_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPMOffset.Text, out offset)) return;
            if (rdo10.Checked) offset -= 10;
            else offset -= 1;

            SetPMOffset(SensorType.PM25, offset);
        }

        /// <summary>
        /// Same as the PM2.5 up button, but it reads txtPM1Offset and targets PM1.
        /// </summary>
        private void btnPM1_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPM1Offset.Text, out offset)) return;
            if (rdo10.Checked) offset += 10;
            else offset += 1;

            SetPMOffset(SensorType.PM1, offset);
        }

        private void btnPM1_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPM1Offset.Text, out offset)) return;
            if (rdo10.Checked) offset -= 10;
            else offset -= 1;

            SetPMOffset(SensorType.PM1, offset);
        }

        /// <summary>
        /// Same as the PM2.5 up button, but it reads txtPM10Offset and targets PM10.
        /// </summary>
        private void btnPM10_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPM10Offset.Text, out offset)) return;
            if (rdo10.Checked) offset += 10;
            else offset += 1;

            SetPMOffset(SensorType.PM10, offset);
        }

        private void btnPM10_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset;
            if (!double.TryParse(txtPM10Offset.Text, out offset)) return;
            if (rdo10.Checked) offset -= 10;
            else offset -= 1;

            SetPMOffset(SensorType.PM10, offset);
        }

        /// <summary>
        /// Same step-and-read-back flow as SetTVOCOffset, applied to the CO2 box and sensor.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtCO2Offset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetCO2Offset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.CO2);
                if (rc == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }


        private void GetCO2Offset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.CO2);
            if (rc == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Same step-and-read-back flow as SetTVOCOffset, applied to the CO box and sensor.
        /// </summary>
        private void SetCOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtCOOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetCOOffset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.CO);
                if (rc == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetCOOffset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.CO);
            if (rc == 0)
            {
                txtCOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// The humidity step is 1.0 with rdo1th and 0.1 with rdo01th. If neither is checked, the
        /// unchanged value is still written. Text "2.35" with rdo01th checked gives about 2.45,
        /// which is written and then read back.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtHumidityOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1th.Checked)
                    offset += 1.0;
                else if (rdo01th.Checked)
                    offset += 0.1;

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHumidityOffset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.Humidity);
                if (rc == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Humidity uses Double2Str arguments 3 and 2, where the gas and PM offsets use 3 and 0.
        /// </summary>
        private void GetHumidityOffset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.Humidity);
            if (rc == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtHumidityOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1th.Checked)
                    offset -= 1.0;
                else if (rdo01th.Checked)
                    offset -= 0.1;

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHumidityOffset");

                rc = AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.Humidity);
                if (rc == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The temperature step is 1.0 when rdo1th is checked and 0.1 otherwise. The result of
        /// SetSensorOffset is not stored, so rc stays 0 and the offset is read back after every
        /// write.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1th.Checked)
                    offset += 1.0;
                else
                    offset += 0.1;
                
                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.Temperature);
                if (rc == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the temperature offset with the same 3, 2 formatting as humidity; a non-zero
        /// return code leaves the box unchanged.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short rc = 0;
            double offset = 0;
            CmdDebug debug = new CmdDebug("GetTemperatureOffset");

            rc = AIProtocol.GetSensorOffset(gIO, ref debug, ref offset, SensorType.Temperature);
            if (rc == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of the temperature up button: it subtracts 1.0 or 0.1, and because rc stays 0 it
        /// always reads the value back afterwards.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1th.Checked)
                    offset -= 1.0;
                else
                    offset -= 0.1;

                Int16 rc = 0;
                CmdDebug cdebug = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cdebug, offset, SensorType.Temperature);
                if (rc == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void frmDL103x_MouseMove(object sender, MouseEventArgs e)
        {
            // A mouse move counts as user presence, which lets UI_Activated set gotFocus before
            // its fifth call.
            keyPressed = true;
        }

        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Var.ui_activated is consumed and cleared by the next UI_Activated call.
            Var.ui_activated = true;
        }

        /// <summary>
        /// Polling
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Polling is skipped while a button command holds waitFlag. Otherwise canUpdate is
            // cleared, and unless gIO.stopUpdate is set, one monitor pass runs. The interval then
            // becomes the measured loop time plus 100 ms, so a 350 ms loop gives 450 ms.
            // Timer.Interval rejects values below 1.
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;//read loop time
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
        #endregion
    }
}
