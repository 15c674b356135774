/*
 * Reads and writes sensor offsets, runs the form's load, activation, refresh and close steps, and
 * writes offline command lists for a partial Windows Forms window. The offset getters query the
 * module through AIProtocol and change their text box only when the call returns zero. The setters
 * step the current text-box value by one or ten, write it back, then re-read it so the box shows
 * what the module returned. Load and UIRefresh run much the same load-and-read sequence, picking
 * CO2, CO or both from substrings of uiCtrl.ID. Var.waitFlag is shared between the setters and
 * tmrRefresh_Tick, and gIO.updateFinished gates shutdown in timer1_Tick and the Closing handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL212 : System.Windows.Forms.Form
    {
        #region METHOD

        /// <summary>
        /// Only PM25 and PM10 reach txtPMOffset; any other type is read and then dropped, and a
        /// nonzero return leaves the box unchanged.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short ret = 0;
            double value = 0;
            CmdDebug cd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cd, ref value, type);
            if (ret == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                    case SensorType.PM10:
                        this.txtPMOffset.Text = Utility.Double2Str(value, 3, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Shared by the increase and decrease buttons: Tag "0" adds and any other tag subtracts,
        /// by 10 when rdo10 is checked, else by 1. For example, text "12.5" with rdo10 checked and
        /// Tag "1" sends 2.5.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            // Raised before anything else, so tmrRefresh_Tick skips RunMonitor while this write is
            // in progress.
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtCO2Offset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (this.rdo10.Checked)
                        offset += 10;
                    else
                        offset++;
                }
                else
                {
                    if (this.rdo10.Checked)
                        offset -= 10;
                    else
                        offset--;
                }

                short ret = 0;
                CmdDebug cd = new CmdDebug("SetCO2Offset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cd, offset, SensorType.CO2);
                if (ret == 0)
                {
                    // The box is refreshed only from the module, so a failed write leaves the old
                    // text in place instead of the stepped value.
                    GetCO2Offset();
                }
            }
            }
            finally
            {
            // Cleared in finally so an exception cannot leave the refresh timer blocked.
            Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Shows the module's CO2 offset in txtCO2Offset; a nonzero return leaves the box as it
        /// was.
        /// </summary>
        private void GetCO2Offset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug cd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cd, ref value, SensorType.CO2);
            if (ret == 0)
            {
                this.txtCO2Offset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        /// <summary>
        /// Same stepping rules as SetCO2Offset, applied to txtCOOffset and SensorType.CO.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(this.txtCOOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (this.rdo10.Checked)
                        offset += 10;
                    else
                        offset++;
                }
                else
                {
                    if (this.rdo10.Checked)
                        offset -= 10;
                    else
                        offset--;
                }

                short ret = 0;
                CmdDebug cd = new CmdDebug("SetCOOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cd, offset, SensorType.CO);
                if (ret == 0)
                {
                    GetCOOffset();
                }
            }

            }
            finally
            {
            Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Shows the module's CO offset in txtCOOffset; a nonzero return leaves the box as it was.
        /// </summary>
        private void GetCOOffset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug cd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cd, ref value, SensorType.CO);
            if (ret == 0)
            {
                this.txtCOOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        /// <summary>
        /// Re-reads configuration and offsets after the form is already shown.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
            {
                // Firmware is written as four hex digits, so 0x1A2 shows as "01A2".
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]"; ;
            }

            // Configuration is re-fetched through ioConfig for every protocol except 2, the
            // protocol Load treats as having an IP and port.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }

            LoadConfig(gIO);
            LoadSystem();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetPMOffset(SensorType.PM25);
            // Checks run in order and the first matching substring wins; CL213 and CL223 read both
            // gas offsets.
            if (uiCtrl.ID.IndexOf("CL212") >= 0)
                GetCO2Offset();
            else if (uiCtrl.ID.IndexOf("CL211") >= 0)
                GetCOOffset();
            else if (uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
            }

            // Unlike Load, this also re-reads the watchdog configuration through wdt.
            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();

            summary.UpdateSummarize();
        }

        public void SaveOffCmd()
        {
            // Runs only for protocol values below 1, the same ones that timer1_Tick saves through
            // SaveDCONPool.
            if (gIO.useProtocol < 1)
            {
                string filePath = Document.searchResultPath;
                string outputFile = Utility.ToIOParameter(gIO) + ".ini";
                System.Collections.Generic.List<string> lstOut = new System.Collections.Generic.List<string>();

                Log l1 = new Log(filePath, outputFile);
                // The file is started with a "[SYSTEM]" line, then the collected lines are written
                // after it.
                l1.OpenOverwrite("[SYSTEM]");

                lstOut.Add("[COMMENTS]");

                foreach (string item in OffLineIO.INIComment)
                {
                    lstOut.Add(item);
                }

                // The count is hexadecimal, so 26 commands give "TOTAL=1A".
                lstOut.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int idx = 0;
                foreach (string item in gIO.offlineCmdList)
                {
                    // Titles are paired by index, so offlineTitleList needs at least as many
                    // entries as offlineCmdList or the indexer throws.
                    lstOut.Add(string.Format("{0}={1}", gIO.offlineTitleList[idx], item));
                    idx++;
                }

                l1.Overwrite(lstOut);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }

        #endregion

        private void frmCL212_Load(object sender, System.EventArgs e)
        {
            // The About tab is removed before any layout is computed.
            this.tabAI.Controls.Remove(tbAbout);
            if (!gIO.module.ru87K)
            {
                // In remote mode the setting button leaves the configuration tab, sits 10 px right
                // of Exit with new text, and an iniComment control is placed after it.
                if (gIO.isRemote)
                {
                    this.tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                    this.btnSetting.Text = "Write Configurations to I/O Module";

                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // Otherwise the button is pinned 30 px in from the right and bottom of the
                    // configuration tab.
                    this.btnSetting.Location = new Point(tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
                }
            }
            else
            {
                this.btnSetting.Location = new Point(tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
            }

            this.btnSetting.Height = this.btnExit.Height;
            // Form size follows the Exit button and status bar with a 35 px margin, and the tab's
            // right edge plus 25 px.
            this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height + 35;
            this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;

            uiCtrl.GetUIText();
            // LangSaved is set first, so the English UI text is saved once per gIO, not on every
            // load.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            LoadConfig(gIO);
            LoadSystem();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetPMOffset(SensorType.PM25);
            if (uiCtrl.ID.IndexOf("CL212") >= 0)
                GetCO2Offset();
            else if (uiCtrl.ID.IndexOf("CL211") >= 0)
                GetCOOffset();
            else if (uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
            }

            GetAlarmConfig();

            GetPowerOnSafeConfig();

            // Only protocol 2 puts the IP and port in front of the title.
            string ipInfo = string.Empty;
            if (gIO.useProtocol == 2)
                ipInfo = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";

            // Remote always shows firmware with the offline tag, offline but not remote drops the
            // firmware, and any other case is treated as a live connection.
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]"; ;
            if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else if (!gIO.isRemote)
                this.Text = ipInfo +  uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";

            // Offset buttons start with the 10 step selected.
            this.rdo10.Checked = true;
            this.rdo1th.Checked = true;

            summary.UpdateSummarize();

            if (gIO.doModel)
            {
                // Starts at 2000 ms; tmrRefresh_Tick later replaces the interval with the measured
                // loop time.
                this.tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        public void UI_Activated()
        {
            // A minimized or maximized window is shown and restored to Normal before activation.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }

            this.Activate();
            this.Focus();

            // gotFocus is set after five calls, or earlier after a mouse move or tab change;
            // Var.ui_activated is cleared so one tab change counts once.
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        private void frmCL212_Activated(object sender, System.EventArgs e)
        {
            // frmActivated limits this to the first activation, so the activate event fires and
            // RunMonitor starts only once.
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;

                activated = true;

                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Counts ticks until gIO.updateFinished, then stops the monitor loop, saves the pool in
        /// debug mode, marks the form as able to shut down and stops itself.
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
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < 1)
                    {

                        gIO.SaveDCONPool(true, false);
                    }
                }

                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }
        }

        private void frmCL212_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            // The second runFlag reset and the saving below happen only if the update has already
            // finished.
            System.Threading.Thread.Sleep(100); //Let RunMonitor thread can shutdown first, then do other action.

            waitTicks++;
            // When the update is not finished, nothing else runs and the handlers stay subscribed;
            // the close itself is never cancelled here because e.Cancel is not set.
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
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }

                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;

                    // Removing through a new delegate works because delegates compare equal by
                    // target and method.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    // The config and exception handlers are removed only when doModel is set.
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
        }

        #region EVENT

        private void ckLogOption_CheckStateChanged(object sender, System.EventArgs e)
        {
        }

        #endregion

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void tbConfiguration_Click(object sender, System.EventArgs e)
        {

        }

        private void frmCL212_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement counts as user input for UI_Activated.
            keyPressed = true;
        }

        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lets the next UI_Activated call set gotFocus without waiting for five calls.
            Var.ui_activated = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Skipped while an offset setter holds Var.waitFlag.
            if (Var.waitFlag == false)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();

                    // The interval tracks the last loop time plus 100 ms, so an 850 ms loop gives
                    // a 950 ms interval.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }


        private void cboModeTempC_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void cboModeTempF_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void cboModeDewC_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void cboModeDewF_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not when called
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
