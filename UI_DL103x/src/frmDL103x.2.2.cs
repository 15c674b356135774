/*
 * Configures and monitors an environmental sensor module from a Windows Forms window. It reads and
 * adjusts the calibration offsets for temperature, humidity, PM, particle counts, CO2, CO, TVOC,
 * NH3 and HCHO through AIProtocol, clears high and low alarm latches, and shows the module's
 * power-on or safe output values as checkboxes. Each command to the module is wrapped in
 * Var.waitFlag, and tmrRefresh_Tick skips its RunMonitor pass while that flag is set. On load the
 * form lays itself out and reads everything through UIRefresh. The first activation starts
 * monitoring. Closing clears runFlag and waits for gIO.updateFinished before it detaches from
 * EventCenter.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmDL103x : Form
    {
        /// <summary>
        /// Fetches the power-on and safe output words in one protocol call and keeps the raw values
        /// in powerONValue and safeValue. It splits each word into a per-channel bit array with
        /// Var.toBinary, using gIO.module.doCh bits, and shows whichever set the rdo_PO or rdo_SA
        /// radio selects. It returns the protocol error code, but the fields and checkboxes are
        /// updated whether or not that code is zero.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short int16 = 0;
            ushort Value = 0;
            ushort num2 = 0;
            // Only four checkboxes exist, so the loop below relies on uiCtrl.DOCh being at most
            // four.
            CheckBox[] boxArray = new CheckBox[] { this.cKDO0, this.cKDO1, this.cKDO2, this.cKDO3 };
            CmdDebug cmdInf = new CmdDebug("GetPower_Safe_AI");
            int16 = AIProtocol.GetPower_Safe_AI(this.gIO, ref cmdInf, ref Value, ref num2);
            this.powerONValue = Value;
            this.safeValue = num2;
            Var.toBinary(Value, this.gIO.module.doCh, this.powerOnBit);
            Var.toBinary(num2, this.gIO.module.doCh, this.safeBit);
            // Bit i of the chosen array drives checkbox i. If neither radio is checked, the
            // checkboxes keep their current state.
            for (short i = 0; i < this.uiCtrl.DOCh; i = (short)(i + 1))
            {
                if (this.rdo_PO.Checked)
                {
                    if (this.powerOnBit[i] == 1)
                    {
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                    // Skips the safe branch, so the power-on radio takes precedence if both radios
                    // report checked.
                    continue;
                }
                if (this.rdo_SA.Checked)
                {
                    if (this.safeBit[i] == 1)
                    {
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                }
            }
            return int16;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Cleared before Close so the monitor loop already sees false when frmDL103x_Closing
            // begins.
            this.runFlag = false;
            base.Close();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rebuilds the summary view from the current gIO state without reading the module
            // again.
            this.summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Persists the I/O summary held in gIO. The form itself sends no module command here.
            this.gIO.SaveIOSummary();
        }

        /// <summary>
        /// Reloads the whole form from the module in a fixed order: title, device configuration,
        /// system page, then each sensor offset, alarm, watchdog and power-on/safe values. The
        /// summary comes last so it reflects the values just read. frmDL103x_Load calls it once
        /// during startup.
        /// </summary>
        public void UIRefresh()
        {
            if (this.gIO.isRemote)
            {
                this.Text = this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "] [Offline Configuration]";
            }
            // Protocol 2 is the case where frmDL103x_Load puts IP and TCP port in the title. For
            // it, ioConfig.GetConfig is skipped and only the later reads run.
            if (this.gIO.useProtocol != 2)
            {
                this.ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
            }
            this.LoadConfig(this.gIO);
            this.LoadSystem();
            this.GetTemperatureOffset();
            this.GetHumidityOffset();
            this.GetPMOffset(SensorType.PM25);
            this.GetPMOffset(SensorType.PM01);
            this.GetPMOffset(SensorType.PM10);
            // The module ID decides which sensors exist. Only IDs containing "DL1038" also read
            // CO2 and CO offsets.
            if (this.uiCtrl.ID.IndexOf("DL1038") >= 0)
            {
                this.GetCO2Offset();
                this.GetCOOffset();
            }
            // TVOC and NH3 are exclusive: IDs containing "CL225" or "DL1025" read NH3, and every
            // other ID reads TVOC. The HCHO offset is not read here.
            if ((this.uiCtrl.ID.IndexOf("CL225") < 0) && (this.uiCtrl.ID.IndexOf("DL1025") < 0))
            {
                this.GetTVOCOffset();
            }
            if ((this.uiCtrl.ID.IndexOf("CL225") >= 0) || (this.uiCtrl.ID.IndexOf("DL1025") >= 0))
            {
                this.GetNH3Offset();
            }
            this.GetAlarmConfig();
            this.wdt.GetWDTConfig();
            this.GetPowerOnSafeConfig();
            this.summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes the offline command list to an ini file only when useProtocol is below 1. The
        /// file sits under Document.searchResultPath and is named from Utility.ToIOParameter(gIO)
        /// plus ".ini". It starts with a [SYSTEM] header line, then a [COMMENTS] block made from
        /// OffLineIO.INIComment, a TOTAL line, and one "title=command" line per entry.
        /// </summary>
        public void SaveOffCmd()
        {
            if (this.gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string strName = Utility.ToIOParameter(this.gIO) + ".ini";
                Log log = new Log(path, strName);
                log.OpenOverwrite("[SYSTEM]");
                List<string> text = new List<string>();
                text.Add("[COMMENTS]");
                foreach (string str4 in OffLineIO.INIComment)
                {
                    text.Add(str4);
                }
                // The count is written in hex without padding. For example, 26 commands give
                // "TOTAL=1A".
                text.Add("TOTAL=" + this.gIO.offlineCmdList.Count.ToString("X"));
                int index = 0;
                foreach (string str5 in this.gIO.offlineCmdList)
                {
                    // Titles are paired with commands by position, so offlineTitleList must hold
                    // at least as many entries as offlineCmdList.
                    text.Add(string.Format("{0}={1}", this.gIO.offlineTitleList[index], str5));
                    index++;
                }
                log.Overwrite(text);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }

        /// <summary>
        /// Runs every 10 ms after frmDL103x_Closing enables it on Windows. It does nothing but
        /// count ticks until gIO.updateFinished is set. Then it tells gIO to quit, marks the form
        /// as shut down, detaches the EventCenter handlers and stops itself, so this teardown
        /// happens once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (this.gIO.updateFinished)
            {
                this.gIO.quit = true;
                this.runFlag = false;
                this.activated = false;
                this.updateFinished = true;
                this.canShutdown = true;
                // Removing with a new delegate works because delegates compare equal when target
                // and method match.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                // The config and exception handlers are detached only for doModel modules, the
                // same condition under which tmrRefresh runs.
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the window for the connection mode, sizes it around the Exit button and the
        /// configuration tab, and makes sure the UI language is saved once. It then loads the UI
        /// text and calls UIRefresh before choosing the default step sizes. For doModel modules it
        /// also starts the periodic refresh timer.
        /// </summary>
        private void frmDL103x_Load(object sender, EventArgs e)
        {
            this.tabAI.Controls.Remove(this.tbAbout);
        
            string str = string.Empty;
            // The IP and port prefix is used only in the online title, not in either offline
            // title.
            if (this.gIO.useProtocol == 2)
            {
                str = this.gIO.IP + "[" + this.gIO.tcpPort.ToString() + "] ";
            }
            if (this.gIO.isRemote)
            {
                this.Text = this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "] [Offline Configuration]";
            }
            else if (this.gIO.isOffline && !this.gIO.isRemote)
            {
                // Offline but not remote: the title shows no firmware version, since none is read
                // in this mode.
                this.Text = this.uiCtrl.ID + " [Offline Configuration]";
            }
            else
            {
                this.Text = str + this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "]";
            }
            // For modules other than ru87K in remote mode, btnSetting is moved off the
            // configuration tab onto the form, 10 px right of Exit, and relabelled. An iniComment
            // control is placed 10 px to its right. Otherwise the button stays on the tab, 30 px
            // in from its right and bottom edges. For example, a 600 px tab and a 150 px button
            // give x = 420.
            if (!this.gIO.module.ru87K)
            {
                if (this.gIO.isRemote)
                {
                    this.tbConfiguration.Controls.Remove(this.btnSetting);
                    base.Controls.Add(this.btnSetting);
                    this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                    this.btnSetting.Text = "Write Configurations to I/O Module";
                    this.iniCtrl = new iniComment(this.gIO);
                    base.Controls.Add(this.iniCtrl);
                    this.iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                    this.iniCtrl.Height = this.btnSetting.Height + 10;
                    this.iniCtrl.AdjustUI(this.btnSetting);
                    
                }
                else
                {
                    this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
                }
            }
            else
            {
                this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
            }
       
            this.btnSetting.Height = this.btnExit.Height;
            // The form height is the bottom of Exit plus the status bar plus 35 px. With Exit
            // ending at 500 and a 22 px status bar, that gives 557. The width is the tab's right
            // edge plus 25 px.
            base.Height = ((this.btnExit.Top + this.btnExit.Height) + this.statusBar.Height) + 35;
            base.Width = (this.tbConfiguration.Left + this.tbConfiguration.Width) + 25;
            this.uiCtrl.GetUIText();
            // LangSaved keeps the English language save to one per gIO. It happens before
            // LoadUIText so the saved UI text is in place when loaded.
            if (!this.gIO.LangSaved)
            {
                this.gIO.LangSaved = true;
                Document.SaveUILanguage(this.gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
            }
            this.uiCtrl.LoadUIText();
            this.UIRefresh();

            // Set after UIRefresh, so the offset buttons start on the coarse steps: 10 for the PM
            // and gas offsets, 1.0 for temperature and humidity.
            this.rdo10.Checked = true;
            this.rdo1th.Checked = true;
            if (this.gIO.doModel)
            {
                // Starts at 2000 ms. tmrRefresh_Tick replaces the interval after its first monitor
                // pass.
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Reads the TVOC offset and shows it with Double2Str(offset, 3, 0), as the other gas and
        /// PM offsets do. On a nonzero error code the text box keeps its previous text.
        /// </summary>
        private void GetTVOCOffset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.TVOC);
            if (errCode == 0)
            {
                this.txtTVOCOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Restores a minimized or maximized window to Normal, brings it to the front and counts
        /// the call. gotFocus is set once five calls have accumulated, after mouse movement
        /// (keyPressed), or after a tab change (Var.ui_activated). The tab flag is consumed here.
        /// updateCount is never reset, so from the fifth call on every call sets gotFocus.
        /// </summary>
        public void UI_Activated()
        {
            if (base.WindowState != FormWindowState.Normal)
            {
                base.Show();
                base.WindowState = FormWindowState.Normal;
            }
            base.Activate();
            base.Focus();
            this.updateCount++;
            if (((this.updateCount >= 5) || this.keyPressed) || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        /// <summary>
        /// Activated fires on every activation. frmActivated limits the startup work to the first
        /// one: it announces the UI, sets runFlag and runs one RunMonitor pass.
        /// </summary>
        private void frmDL103x_Activated(object sender, EventArgs e)
        {
            if (!this.frmActivated)
            {
                EventCenter.OnActivateUIEvent(this.gIO);
                this.frmActivated = true;
                this.activated = true;
                this.runFlag = true;
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Stops monitoring and clears hasFinishFirstUpdate without cancelling the close. On
        /// Windows, the wait for gIO.updateFinished is handed to timer1. On other platforms it
        /// sleeps 200 ms and checks once. If the update has not finished by then, quit is not set
        /// and no handlers are detached here.
        /// </summary>
        private void frmDL103x_Closing(object sender, CancelEventArgs e)
        {
            this.runFlag = false;
            this.gIO.hasFinishFirstUpdate = false;
            if (Utility.OSPlatform == OS.Windows)
            {
                this.timer1.Interval = 10;
                this.timer1.Enabled = true;
            }
            else
            {
                Thread.Sleep(200);
                waitTicks++;
                if (this.gIO.updateFinished)
                {
                    this.gIO.quit = true;
                    this.activated = false;
                    this.updateFinished = true;
                    this.canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                    if (this.gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// The clicked button's Tag selects the channel whose high alarm latch is cleared, with 1
        /// passed as the high-latch selector. waitFlag stays set during the command so
        /// tmrRefresh_Tick skips monitoring, and waitReady must agree before anything is sent. Tags
        /// not listed do nothing, and the protocol result is not checked.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string str = ((Button) sender).Tag.ToString();
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdInf = new CmdDebug(string.Empty);
                string str2 = str;
                if (str2 != null)
                {
                    switch (str2)
                    {
                        // PM1, PM10 and the six particle-count tags reuse the
                        // "Clear_PM_High_Latch" label. Only the channel field passed along
                        // differs.
                        case "PM":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPM25);
                            break;

                        case "PM1":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPM1);
                            break;

                        case "PM10":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPM10);
                            break;

                        case "Cnt0":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt0);
                            break;

                        case "Cnt1":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt1);
                            break;

                        case "Cnt2":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt2);
                            break;

                        case "Cnt3":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt3);
                            break;

                        case "Cnt4":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt4);
                            break;

                        case "Cnt5":
                            cmdInf = new CmdDebug("Clear_PM_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChPCnt5);
                            break;

                        // Gas and PM tags exist only in this handler. Clear_Low_Latch has no case
                        // for them.
                        case "CO":
                            cmdInf = new CmdDebug("Clear_CO_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChCO);
                            break;

                        case "CO2":
                            cmdInf = new CmdDebug("Clear_CO2_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChCO2);
                            break;

                        case "Humidity":
                            cmdInf = new CmdDebug("Clear_Humidity_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChHumid);
                            break;

                        case "TemperatureC":
                            cmdInf = new CmdDebug("Clear_Temperature_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChTempC);
                            break;

                        case "TemperatureF":
                            cmdInf = new CmdDebug("Clear_Temperature_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChTempF);
                            break;

                        case "DewC":
                            cmdInf = new CmdDebug("Clear_Dew_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChDewC);
                            break;

                        case "DewF":
                            cmdInf = new CmdDebug("Clear_Dew_High_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 1, this.ChDewF);
                            break;
                    }
                }
            }
            // Cleared whether or not waitReady allowed the command, so the refresh timer resumes
            // either way.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same pattern as Clear_High_Latch but passes 0 for the low latch. Only humidity,
        /// temperature and dew tags have a low latch, so other tags do nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string str = ((Button) sender).Tag.ToString();
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdInf = new CmdDebug(string.Empty);
                string str2 = str;
                if (str2 != null)
                {
                    switch (str2)
                    {
                        case "Humidity":
                            cmdInf = new CmdDebug("Clear_Humidity_Low_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 0, this.ChHumid);
                            break;

                        case "TemperatureC":
                            cmdInf = new CmdDebug("Clear_Temperature_Low_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 0, this.ChTempC);
                            break;

                        case "TemperatureF":
                            cmdInf = new CmdDebug("Clear_Temperature_Low_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 0, this.ChTempF);
                            break;

                        case "DewC":
                            cmdInf = new CmdDebug("Clear_Dew_Low_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 0, this.ChDewC);
                            break;

                        case "DewF":
                            cmdInf = new CmdDebug("Clear_Dew_Low_Latch");
                            AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdInf, 0, this.ChDewF);
                            break;
                    }
                }
            }
            Var.waitFlag = false;
        }

        private void cboBuzzerMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 hides the buzzer time field and its seconds label. Every other index,
            // including -1 for no selection, shows them.
            if (this.cboBuzzer.SelectedIndex == 1)
            {
                this.txtBuzzerTime.Visible = false;
                this.lbSec.Visible = false;
            }
            else
            {
                this.txtBuzzerTime.Visible = true;
                this.lbSec.Visible = true;
            }
        }

        /// <summary>
        /// The button Tag "0" means up and any other Tag means down, by 10 when rdo10 is checked
        /// and by 1 otherwise. For example, "2.5" stepped down with rdo10 sends -7.5. After a
        /// successful write the offset is read back, so the box shows the module's stored value
        /// rather than the computed one.
        /// </summary>
        private void SetTVOCOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Parses the text box with the current culture, so it must hold a number in that
                // culture's format.
                double offset = Convert.ToDouble(this.txtTVOCOffset.Text);
                string str = ((Button)sender).Tag.ToString();
                if (str == "0")
                {
                    if (this.rdo10.Checked)
                    {
                        offset += 10.0;
                    }
                    else
                    {
                        offset += 1.0;
                    }
                }
                else if (this.rdo10.Checked)
                {
                    offset -= 10.0;
                }
                else
                {
                    offset -= 1.0;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetTVOCOffset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.TVOC);
                if (err == 0)
                {
                    this.GetTVOCOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same up/down rule and read-back as SetTVOCOffset, applied to the NH3 offset.
        /// </summary>
        private void SetNH3Offset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtNH3Offset.Text);
                string str = ((Button)sender).Tag.ToString();
                if (str == "0")
                {
                    if (this.rdo10.Checked)
                    {
                        offset += 10.0;
                    }
                    else
                    {
                        offset += 1.0;
                    }
                }
                else if (this.rdo10.Checked)
                {
                    offset -= 10.0;
                }
                else
                {
                    offset -= 1.0;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetNH3Offset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.NH3);
                if (err == 0)
                {
                    this.GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the NH3 offset. The text box changes only when the error code is 0.
        /// </summary>
        private void GetNH3Offset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.NH3);
            if (errCode == 0)
            {
                this.txtNH3Offset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Reads the HCHO offset with the same formatting as the other gas offsets.
        /// </summary>
        private void GetHCHOOffset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.HCHO);
            if (errCode == 0)
            {
                this.txtHCHOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Same up/down rule and read-back as SetTVOCOffset, applied to the HCHO offset.
        /// </summary>
        private void SetHCHOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtHCHOOffset.Text);
                string str = ((Button)sender).Tag.ToString();
                if (str == "0")
                {
                    if (this.rdo10.Checked)
                    {
                        offset += 10.0;
                    }
                    else
                    {
                        offset += 1.0;
                    }
                }
                else if (this.rdo10.Checked)
                {
                    offset -= 10.0;
                }
                else
                {
                    offset -= 1.0;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetHCHOOffset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.HCHO);
                if (err == 0)
                {
                    this.GetHCHOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Shared by the six PM buttons. They compute the new value, and this method sends it under
        /// waitFlag and re-reads the offset only for the same type.
        /// </summary>
        private void SetPMOffset(SensorType type, double offset)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short errCode = 0;
                CmdDebug cmdInf = new CmdDebug("SetHumidityOffset");
                errCode = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, type);
                if (errCode == 0)
                {
                    this.GetPMOffset(type);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads one PM offset and routes it to the matching text box. Sensor types other than
        /// PM25, PM01 and PM10 are read but not shown.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, type);
            if (errCode == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                        this.txtPMOffset.Text = Utility.Double2Str(offset, 3, 0);
                        return;

                    case SensorType.PM01:
                        this.txtPM1Offset.Text = Utility.Double2Str(offset, 3, 0);
                        return;

                    case SensorType.PM10:
                        this.txtPM10Offset.Text = Utility.Double2Str(offset, 3, 0);
                        return;
                }
            }
        }

        /// <summary>
        /// The step is applied before waitFlag is set. For example, "5" with rdo10 checked sends 15
        /// for PM2.5.
        /// </summary>
        private void btnPM_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPMOffset.Text);

            if (this.rdo10.Checked)
            {
                offset += 10;
            }
            else
            {
                offset += 1;
            }

            this.SetPMOffset(SensorType.PM25, offset);

        }

        /// <summary>
        /// Same as the up button but subtracts, so "5" with rdo1 sends 4.
        /// </summary>
        private void btnPM_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPMOffset.Text);

            if (this.rdo10.Checked)
            {
                offset -= 10;
            }
            else
            {
                offset -= 1;
            }

            this.SetPMOffset(SensorType.PM25, offset);
        }

        /// <summary>
        /// Steps the PM1.0 offset up from its text box, then hands the value to SetPMOffset.
        /// </summary>
        private void btnPM1_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPM1Offset.Text);

            if (this.rdo10.Checked)
            {
                offset += 10;
            }
            else
            {
                offset += 1;
            }

            this.SetPMOffset(SensorType.PM01, offset);
        }



        /// <summary>
        /// Steps the PM1.0 offset down.
        /// </summary>
        private void btnPM1_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPM1Offset.Text);

            if (this.rdo10.Checked)
            {
                offset -= 10;
            }
            else
            {
                offset -= 1;
            }

            this.SetPMOffset(SensorType.PM01, offset);
        }

        /// <summary>
        /// Steps the PM10 offset up.
        /// </summary>
        private void btnPM10_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPM10Offset.Text);

            if (this.rdo10.Checked)
            {
                offset += 10;
            }
            else
            {
                offset += 1;
            }

            this.SetPMOffset(SensorType.PM10, offset);
        }

        /// <summary>
        /// Steps the PM10 offset down.
        /// </summary>
        private void btnPM10_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset = Convert.ToDouble(this.txtPM10Offset.Text);

            if (this.rdo10.Checked)
            {
                offset -= 10;
            }
            else
            {
                offset -= 1;
            }

            this.SetPMOffset(SensorType.PM10, offset);
        }

        /// <summary>
        /// Same Tag and step rule as SetTVOCOffset, applied to the CO2 offset. CO2 is read in
        /// UIRefresh only for DL1038 IDs.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtCO2Offset.Text);
                string str = ((Button)sender).Tag.ToString();
                if (str == "0")
                {
                    if (this.rdo10.Checked)
                    {
                        offset += 10.0;
                    }
                    else
                    {
                        offset += 1.0;
                    }
                }
                else if (this.rdo10.Checked)
                {
                    offset -= 10.0;
                }
                else
                {
                    offset -= 1.0;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetCO2Offset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.CO2);
                if (err == 0)
                {
                    this.GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the CO2 offset and shows it when the error code is 0.
        /// </summary>
        private void GetCO2Offset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.CO2);
            if (errCode == 0)
            {
                this.txtCO2Offset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Same Tag and step rule as SetTVOCOffset, applied to the CO offset.
        /// </summary>
        private void SetCOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtCOOffset.Text);
                string str = ((Button)sender).Tag.ToString();
                if (str == "0")
                {
                    if (this.rdo10.Checked)
                    {
                        offset += 10.0;
                    }
                    else
                    {
                        offset += 1.0;
                    }
                }
                else if (this.rdo10.Checked)
                {
                    offset -= 10.0;
                }
                else
                {
                    offset -= 1.0;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetCOOffset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.CO);
                if (err == 0)
                {
                    this.GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the CO offset and shows it when the error code is 0.
        /// </summary>
        private void GetCOOffset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.CO);
            if (errCode == 0)
            {
                this.txtCOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }

        /// <summary>
        /// Steps humidity by 1.0 when rdo1th is checked or by 0.1 when rdo01th is checked. For
        /// example, 1.25 with rdo01th becomes 1.35. If neither radio is checked, the unchanged
        /// value is still sent.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtHumidityOffset.Text);
                if (this.rdo1th.Checked)
                {
                    offset += 1.0;
                }
                else if (this.rdo01th.Checked)
                {
                    offset += 0.1;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.Humidity);
                if (err == 0)
                {
                    this.GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Humidity and temperature use Double2Str(offset, 3, 2), unlike the gas and PM offsets,
        /// which use 3, 0.
        /// </summary>
        private void GetHumidityOffset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug(string.Empty);
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.Humidity);
            if (errCode == 0)
            {
                this.txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of btnHumidityUp_Click, subtracting 1.0 or 0.1.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtHumidityOffset.Text);
                if (this.rdo1th.Checked)
                {
                    offset -= 1.0;
                }
                else if (this.rdo01th.Checked)
                {
                    offset -= 0.1;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.Humidity);
                if (err == 0)
                {
                    this.GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Any state other than rdo1th gives the 0.1 step, unlike humidity, which requires rdo01th.
        /// The SetSensorOffset result is not stored, so err stays 0 and the offset is always read
        /// back.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtTemperatureOffset.Text);
                if (this.rdo1th.Checked)
                {
                    offset += 1.0;
                }
                else
                {
                    offset += 0.1;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.Temperature);
                if (err == 0)
                {
                    this.GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the temperature offset into its text box when the error code is 0.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug cmdInf = new CmdDebug("GetTemperatureOffset");
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref cmdInf, ref offset, SensorType.Temperature);
            if (errCode == 0)
            {
                this.txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Mirror of btnTemperatureUp_Click. Here too the offset is always read back.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtTemperatureOffset.Text);
                if (this.rdo1th.Checked)
                {
                    offset -= 1.0;
                }
                else
                {
                    offset -= 0.1;
                }
                short err = 0;
                CmdDebug cmdInf = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(this.gIO, ref cmdInf, offset, SensorType.Temperature);
                if (err == 0)
                {
                    this.GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void frmDL103x_MouseMove(object sender, MouseEventArgs e)
        {
            // Lets UI_Activated set gotFocus before its count of five is reached.
            this.keyPressed = true;
        }

        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Consumed, and reset to false, by the next UI_Activated call.
            Var.ui_activated = true;
        }

        /// <summary>
        /// Skips the tick while a command holds waitFlag. Otherwise it clears Var.canUpdate and,
        /// unless gIO.stopUpdate is set, runs one monitor pass. It then retunes its own interval to
        /// the last loop time plus 100 ms. For example, a 350.7 ms loop gives 450.7, which the cast
        /// truncates to 450.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!this.gIO.stopUpdate)
                {
                    this.RunMonitor();
                    Var.maxLooptime = this.gIO.oneLoopTime + 100.0;
                    this.tmrRefresh.Interval = (int) Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Frees the designer components when disposing is true, then defers to Form.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
