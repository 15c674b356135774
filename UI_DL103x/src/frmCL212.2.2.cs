/*
 * Drives the CL212 configuration form: it steps PM, CO2 and CO sensor offsets on the module,
 * reloads all displayed settings, writes offline commands to an INI-style file, and handles
 * layout, activation, polling and shutdown. The offset handlers raise Var.waitFlag so that
 * tmrRefresh_Tick skips RunMonitor while a command is in flight. UIRefresh pulls every value from
 * the module and is called once at load, after the UI text is in place. On closing, runFlag is
 * cleared and teardown waits for gIO.updateFinished. On Win32 timer1 polls that flag; on other
 * platforms it is checked once after a short sleep.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
    public partial class frmCL212 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Steps the PM offset up or down and writes it to the module. The button's Tag picks the
        /// direction ("0" raises, any other value lowers), and rdo10 picks a step of 10 instead of
        /// 1. For example, text "5" with rdo10 checked and Tag "1" sends -5.
        /// </summary>
        private void SetPMOffset(object sender, System.EventArgs e)
        {
            // The finally below clears the flag even when the text fails to parse, so polling
            // resumes.
            Var.waitFlag = true; //to stop other I/O command
            try
            {
            // The offset is stepped and sent only when waitReady returns true; otherwise the click
            // only sets and clears the flag.
            if (Var.waitReady())
            {
                double value = Convert.ToDouble(txtPMOffset.Text);
                string command = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (command == "0") //Increase
                {
                    if (rdo10.Checked)
                        value = value + 10;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked)
                        value = value - 10;
                    else
                        value--;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetPMOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, value, SensorType.PM);
                // Reads the value back only on a zero return, so the box shows what the module
                // holds. A nonzero code leaves the old text in place.
                if (retVal == 0)
                    GetPMOffset(SensorType.PM);
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads one sensor offset. Both PM and HUMIDITY are written into txtPMOffset; other types
        /// are read but not shown, and a nonzero return leaves the box unchanged.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short retVal = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, type);   
            if (retVal == 0)
            {
                switch(type)
                {
                    case SensorType.PM:
                    case SensorType.HUMIDITY:
                        txtPMOffset.Text = Utility.Double2Str(offset, 3, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Same stepping as the PM handler, applied to txtCO2Offset and SensorType.CO2. Here
        /// waitFlag is cleared by the plain statement after the block rather than in a finally.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true; //to stop other I/O command
            if (Var.waitReady())
            {
                double value = Convert.ToDouble(txtCO2Offset.Text);
                string command = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (command == "0") //Increase
                {
                    if (rdo10.Checked)
                        value = value + 10;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked)
                        value = value - 10;
                    else
                        value--;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetCO2Offset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, value, SensorType.CO2);
                if (retVal == 0)
                    GetCO2Offset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the CO2 offset into txtCO2Offset; a nonzero return leaves the text as it was.
        /// </summary>
        private void GetCO2Offset()
        {
            short retVal = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO2);
            if (retVal == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        /// <summary>
        /// Same stepping as the PM handler, applied to txtCOOffset and SensorType.CO, clearing
        /// waitFlag after the block.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true; //to stop other I/O command
            if (Var.waitReady())
            {
                double value = Convert.ToDouble(txtCOOffset.Text);
                string command = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (command == "0") //Increase
                {
                    if (rdo10.Checked)
                        value = value + 10;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked)
                        value = value - 10;
                    else
                        value--;
                }
                short retVal = 0;
                CmdDebug cmd = new CmdDebug("SetCOOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmd, value, SensorType.CO);
                if (retVal == 0)
                    GetCOOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the CO offset into txtCOOffset only on a zero return.
        /// </summary>
        private void GetCOOffset()
        {
            short retVal = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO);
            if (retVal == 0)
            {
                txtCOOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        /// <summary>
        /// Reloads everything the form shows from gIO and the module. The summary is updated last
        /// so that it reflects the values just read.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            // Protocol 2 is the TCP case (see the IP and port title in the load handler), and it
            // skips ioConfig.GetConfig.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }
            LoadConfig(gIO);
            LoadSystem();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetPMOffset(SensorType.PM);
            // The ID substring decides which gas offsets exist: CL212 reads CO2, CL211 reads CO,
            // and CL213 or CL223 read both. The branches are tested in order, so an ID containing
            // "CL212" never reaches the later ones.
            if (uiCtrl.ID.IndexOf("CL212") >= 0)
            {
                GetCO2Offset();
            }
            else if (uiCtrl.ID.IndexOf("CL211") >= 0)
            {
                GetCOOffset();
            }
            else if (uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
            }

            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();

            summary.UpdateSummarize();
        }


        /// <summary>
        /// Runs only when useProtocol is below 1. It overwrites an INI file named from the I/O
        /// parameters under Document.searchResultPath.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string ioName = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(path, ioName);
                // The [SYSTEM] header is written first by OpenOverwrite; the list below follows
                // it.
                log.OpenOverwrite("[SYSTEM]");
                List<string> strList = new List<string>();
                strList.Add("[COMMENTS]");
                foreach (string str in OffLineIO.INIComment)
                {
                    strList.Add(str);
                }
                // TOTAL is written in hex, so 26 commands give "TOTAL=1A".
                strList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                for (int intIdx = 0; intIdx < gIO.offlineCmdList.Count; intIdx++)
                {
                    // Titles and commands are paired by index, so offlineTitleList must hold at
                    // least as many entries as offlineCmdList.
                    strList.Add(string.Format("{0}={1}", gIO.offlineTitleList[intIdx], gIO.offlineCmdList[intIdx]));
                }
                log.Overwrite(strList);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }
        /// <summary>
        /// Lays out the form, loads UI text, fills values and sets the title bar before polling
        /// starts.
        /// </summary>
        private void frmCL212_Load(object sender, System.EventArgs e)
        {
            // The About tab is removed from the tab control at every load.
            tabAI.Controls.Remove(tbAbout);
            // Only a non-ru87K remote module moves btnSetting off the configuration tab onto the
            // form, beside btnExit, and adds an iniComment control next to it. Every other case
            // pins the button 30 pixels in from the tab's bottom-right corner.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    this.iniCtrl = new iniComment(this.gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(this.btnSetting);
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
			
            // The form is sized from btnExit and tbConfiguration, so those must already be placed.
            btnSetting.Height = btnExit.Height;
			this.Height = btnExit.Top + btnExit.Height + this.statusBar.Height + 35;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

            uiCtrl.GetUIText();
            // The English UI text is saved once per gIO; LangSaved stops it being saved again on
            // later loads.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
            // UIRefresh runs after LoadUIText so that the values fill controls whose text is
            // already set.
            UIRefresh();

            string ip = "";
            if (gIO.useProtocol == 2)
            {
                ip = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }

            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else
            {
                if (gIO.isOffline && !gIO.isRemote)
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = ip + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }

            // Defaults the offset step to 10.
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // Polling starts only for doModel, at 2000 ms. tmrRefresh_Tick then retunes the
            // interval from the measured loop time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Restores a minimized or hidden form and brings it to the front. gotFocus is set after
        /// five calls, after any mouse movement, or after a tab change.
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
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        //Win32 ---- Call back after hide and show the form
        private void frmCL212_Activated(object sender, System.EventArgs e)
        {
            // frmActivated makes this run once, so later activations do not start a second
            // RunMonitor.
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
        /// Repeats until the monitor sets gIO.updateFinished. Then it unsubscribes the event
        /// handlers and stops itself. Removing a newly built delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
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
        /// Closing stops the monitor loop and defers teardown until gIO.updateFinished is set.
        /// </summary>
        private void frmCL212_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            if (Utility.OSPlatform == (int)_OSPlatform.Win32)
            {
                // On Win32, timer1 polls every 10 ms and timer1_Tick does the teardown.
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                // On other platforms the flag is checked a single time after a 200 ms sleep, with
                // no retry.
                System.Threading.Thread.Sleep(200);
                waitTicks++;
                if (gIO.updateFinished)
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

        private void ckLogOption_CheckStateChanged(object sender, System.EventArgs e)
        {

        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void tbConfiguration_Click(object sender, System.EventArgs e)
        {

        }

        private void frmCL212_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any mouse movement counts toward UI_Activated setting gotFocus.
            keyPressed = true;
        }

        private void tabAI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A tab change also makes UI_Activated set gotFocus.
            Var.ui_activated = true;

        }

        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            // Skipped while an offset handler holds waitFlag, so the two never send commands at
            // the same time.
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (gIO.stopUpdate == false)
                {
                    RunMonitor();
                    // The next interval is the last loop time plus 100 ms; for example, a 350 ms
                    // loop gives 450 ms.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        private void cboModeTempC_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

        }

        private void cboModeTempF_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

        }

        private void cboModeDewC_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

        }

        private void cboModeDewF_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

        }

        #region Windows Form Designer generated code		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // components is disposed only on the disposing path; base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}
        #endregion
    }
}
