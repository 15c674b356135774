/*
 * Holds part of the form for a weather-sensor I/O module: it reads alarm flags into label colours,
 * writes offline command lists to an INI file, lays out the window on load, and handles activation
 * and shutdown. Most offset handlers share one pattern. Each sets Var.waitFlag, waits on
 * Var.waitReady and parses a text box, then adds or subtracts a step picked by a radio button. It
 * sends the result with AIProtocol.SetSensorOffset and, on a zero return, reads it back with the
 * matching Get method so the box shows what the module reports. Shutdown is split between the
 * Closing handler and timer1_Tick, which share runFlag, activated, updateFinished and canShutdown
 * and wait on gIO.updateFinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace LANNOTRA
{
    public partial class frmDLW11xx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the high and low alarm flags for all AI channels in one call, then colours each
        /// alarm label from its flag byte. activated is cleared before the query and set again at
        /// the end whether or not the call returned 0. On a nonzero return no label is touched, so
        /// the labels keep their last colours.
        /// </summary>
        private void getDOAlarmON()
        {
            uint addr = 0;
            uint glhCh = 0;
            // Both arrays hold one byte per AI channel. A channel's slot is its channel number
            // minus the matching start channel. For example, ChHumid 5 with hiAlmStartCh 2 reads
            // AryHiCh[2]. Each difference must fall in 0 to AICh-1, or the indexing throws
            // IndexOutOfRangeException.
            byte[] AryHiCh = new byte[uiCtrl.AICh];
            byte[] AryLoCh = new byte[uiCtrl.AICh];
            Int16 ret = 0;
            CmdDebug cmdD = new CmdDebug("GetAIAlarmON_HiLo");
            activated = false;
            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdD, -1, ref addr, ref glhCh, AryHiCh, AryLoCh);
            if (ret == 0)
            {
                // Any nonzero flag byte counts as an active alarm. Zero resets the label, so a
                // cleared alarm turns its label back on the next read.
                if (AryHiCh[ChWindSpeed - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmWindSp, true); } else { SetAlarmColor(lbHAlarmWindSp, false); }
                if (AryHiCh[ChWindDirect - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmWindDir, true); } else { SetAlarmColor(lbHAlarmWindDir, false); }
                // The ATM, rain, accumulated rain, lux and altitude labels are updated only when
                // the module ID contains "DLW1100". For other IDs those labels are left in
                // whatever state they already had.
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (AryLoCh[ChATM - gIO.lowAlmStartCh] > 0)
                    { SetAlarmColor(lbLAlarmATM, true); } else { SetAlarmColor(lbLAlarmATM, false); }
                    if (AryHiCh[ChATM - gIO.hiAlmStartCh] > 0)
                    { SetAlarmColor(lbHAlarmATM, true); } else { SetAlarmColor(lbHAlarmATM, false); }
                }
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                    if (AryHiCh[ChRain - gIO.hiAlmStartCh] > 0)
                    { SetAlarmColor(lbHAlarmRain, true); } else { SetAlarmColor(lbHAlarmRain, false); }
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0) 
                    if (AryHiCh[ChAccuRain - gIO.hiAlmStartCh] > 0) 
                    { SetAlarmColor(lbHAlarmAccuRain, true); } else { SetAlarmColor(lbHAlarmAccuRain, false); }
                if (AryHiCh[ChHumid - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmHumid, true); } else { SetAlarmColor(lbHAlarmHumid, false); }

                // Wind direction, humidity, temperature and dew point get both high and low
                // labels. Wind speed and humidity sit outside the DLW1100 checks, and wind speed
                // has only a high label here.
                if (AryLoCh[ChWindDirect - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmWindDir, true); } else { SetAlarmColor(lbLAlarmWindDir, false); }
                if (AryLoCh[ChHumid - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmHumid, true); } else { SetAlarmColor(lbLAlarmHumid, false); }

                if (AryHiCh[ChTempC - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmTempC, true); } else { SetAlarmColor(lbHAlarmTempC, false); }
                if (AryLoCh[ChTempC - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmTempC, true); } else { SetAlarmColor(lbLAlarmTempC, false); }
                if (AryHiCh[ChTempF - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmTempF, true); } else { SetAlarmColor(lbHAlarmTempF, false); }
                if (AryLoCh[ChTempF - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmTempF, true); } else { SetAlarmColor(lbLAlarmTempF, false); }
                if (AryHiCh[ChDewC - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmDewC, true); } else { SetAlarmColor(lbHAlarmDewC, false); }
                if (AryLoCh[ChDewC - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmDewC, true); } else { SetAlarmColor(lbLAlarmDewC, false); }
                if (AryHiCh[ChDewF - gIO.hiAlmStartCh] > 0) 
                { SetAlarmColor(lbHAlarmDewF, true); } else { SetAlarmColor(lbHAlarmDewF, false); }
                if (AryLoCh[ChDewF - gIO.lowAlmStartCh] > 0) 
                { SetAlarmColor(lbLAlarmDewF, true); } else { SetAlarmColor(lbLAlarmDewF, false); }

                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (AryLoCh[ChLux - gIO.lowAlmStartCh] > 0)
                    { SetAlarmColor(lbLAlarmLux, true); } else { SetAlarmColor(lbLAlarmLux, false); }
                    if (AryHiCh[ChLux - gIO.hiAlmStartCh] > 0)
                    { SetAlarmColor(lbHAlarmLux, true); } else { SetAlarmColor(lbHAlarmLux, false); }
                }
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (AryLoCh[ChAlti - gIO.lowAlmStartCh] > 0)
                    { SetAlarmColor(lbLAlarmAlti, true); } else { SetAlarmColor(lbLAlarmAlti, false); }
                    if (AryHiCh[ChAlti - gIO.hiAlmStartCh] > 0)
                    { SetAlarmColor(lbHAlarmAlti, true); } else { SetAlarmColor(lbHAlarmAlti, false); }
                }
            }
            activated = true;
        }
        /// <summary>
        /// Chooses which module state to read from the mode radios. In DO mode it enables the
        /// power-on and safe-value buttons and reads the alarm DIO status. In PO or SA mode it
        /// disables both buttons and reads the power-on and safe-value configuration. With none of
        /// the three checked it reads the alarm DIO status and leaves the buttons as they are.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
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
        /// <summary>
        /// Writes the offline command list to an INI file, but only when gIO.useProtocol is below
        /// 1. The file is named from Utility.ToIOParameter(gIO) plus ".ini" and placed in
        /// Document.searchResultPath. It is opened for overwrite with a [SYSTEM] line, and then the
        /// [COMMENTS] block, a TOTAL count and one title=command row per command are written.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(path, fileName);
                log.OpenOverwrite("[SYSTEM]");
                List<string> rows = new List<string>();
                rows.Add("[COMMENTS]");
                foreach (string row in OffLineIO.INIComment)
                {
                    rows.Add(row);
                }
                // The count is written in uppercase hex without padding. For example, 26 commands
                // give "TOTAL=1A", so a reader must parse it as hex.
                rows.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                // offlineTitleList is read in step with offlineCmdList by position. It must hold
                // at least as many entries as there are commands, or the lookup fails before
                // anything is written.
                foreach (string s in gIO.offlineCmdList)
                {
                    rows.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], s));
                    i++;
                }

                log.Overwrite(rows);
            }
        }
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        /// <summary>
        /// Fills each range label from Var.GetSensorRange, using a fixed sensor key string per
        /// label. A label shows whatever text comes back for its key.
        /// </summary>
        private void InitRange()
        {
            lbRangeWinSpeed.Text = Var.GetSensorRange("WINSPEED");
            lbRangeWinDirect.Text = Var.GetSensorRange("WINDIRECT");
            lbRangeATM.Text= Var.GetSensorRange("ATM");
            lbRangeRain.Text = Var.GetSensorRange("RAININTENSITY");
            lbRangeAccuRain.Text = Var.GetSensorRange("ACCURAIN");
            lbRangeLux.Text = Var.GetSensorRange("LUX");
            lbRangeAltitude.Text = Var.GetSensorRange("ALTITUDE");
        }
        /// <summary>
        /// Lays out the form and sets its title when it is first loaded. The About tab is removed
        /// first. Where btnSetting goes depends on gIO.module.ru87K and gIO.isRemote. The form size
        /// follows from the Exit button, the status bar and the configuration tab. The UI text is
        /// loaded, the step radios get defaults, and for DO models tmrRefresh starts at 2000 ms.
        /// </summary>
        private void frmDLW11xx_Load(object sender, System.EventArgs e)
        {
            tabAI.Controls.Remove(tbAbout);

            if (gIO.module.ru87K)
            {
                // This places the button 30 pixels in from the right edge and the bottom of the
                // configuration tab. For example, a 600-pixel-wide tab and a 120-pixel-wide button
                // give x = 450.
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30,
                    tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            else
            {
                if (gIO.isRemote)
                {
                    // The button is taken off the configuration tab and added to the form itself,
                    // so it stays visible whatever tab is selected. It then sits 10 pixels to the
                    // right of Exit, with the iniComment control 10 pixels beyond it.
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, 
                        btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(
                        btnSetting.Left + btnSetting.Width + 10, 
                        btnSetting.Top);
                        
                    // The comment control is made 10 pixels taller than the button and is then
                    // passed the button through AdjustUI.
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30,
                        tbConfiguration.Bottom - btnSetting.Height - 30);
                }

            }

            // btnSetting is given Exit's height on every path. This keeps the buttons the same
            // height even though the layout above differs.
            btnSetting.Height = btnExit.Height;
            // The height covers everything down to the bottom of Exit, plus the status bar and a
            // 45-pixel margin. The width is the tab's right edge plus 35 pixels.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

            uiCtrl.GetUIText();
            // LangSaved makes sure the English UI text is saved only once for each gIO. The flag
            // is set before the save, so it is not retried if the save does not complete.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            UIRefresh();
            string strIP = string.Empty;
            // Only when useProtocol is 2 does the title start with the IP and the TCP port in
            // brackets, followed by a space.
            if (gIO.useProtocol == 2)
            {
                strIP = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }
            
            // The title is chosen in this order: remote, then offline, then online. Remote and
            // online titles show the firmware as four uppercase hex digits, so firmware 0x102
            // shows as "0102".
            if(gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else
            if (gIO.isOffline && !gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            }
            else
                this.Text = strIP + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";

            // These set the default step radios each time the form loads.
            rdo10.Checked = true;
            rdo1th.Checked = true;
            if(gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }
        /// <summary>
        /// Restores a minimized or maximized window, then activates and focuses it. updateCount
        /// goes up on every call and is not reset here. From the fifth call on, every call sets
        /// gotFocus. A key press or Var.ui_activated sets it sooner, and Var.ui_activated is
        /// cleared each time.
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
            updateCount = updateCount + 1;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }
        /// <summary>
        /// Polls for the end of the background update. waitTicks counts every tick. Once
        /// gIO.updateFinished is set, one tick sets the quit and shutdown flags, unsubscribes the
        /// handlers and stops the timer, so this work runs once.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks = waitTicks + 1;

            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // A new delegate can be used to unsubscribe because delegate equality compares
                // target and method. The doConfig and Exception handlers are removed only for DO
                // models, to match the doModel check.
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
        /// Shutdown takes one of two paths. On platform 0 the timer is restarted at 10 ms and
        /// timer1_Tick finishes the shutdown once gIO.updateFinished is set. On other platforms the
        /// thread sleeps 200 ms and checks only once. If the update has not finished by then,
        /// timer1 finishes the shutdown. e.Cancel is never set, so the close goes ahead on both paths.
        /// </summary>
        private void frmDLW11xx_Closing(object sender, CancelEventArgs e)
        {
            // Both shutdown paths start by clearing runFlag and gIO.hasFinishFirstUpdate.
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
                waitTicks = waitTicks + 1;

                // This repeats timer1_Tick's completion steps, except runFlag, which is already
                // cleared above. If the update is still running, timer1 is enabled at its current
                // interval to finish later.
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
                else
                    timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Runs its body only on the first activation of this form, guarded by frmActivated.
        /// activated and runFlag are set before RunMonitor is called, so the monitor starts with
        /// both flags already true.
        /// </summary>
        private void frmDLW11xx_Activated(object sender, System.EventArgs e)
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
        /// Raises the humidity offset by 1 when rdo1 is checked, otherwise by 0.1. For example,
        /// "2.50" with rdo1 unchecked sends 2.6. If the text does not parse, nothing is sent.
        /// Var.waitFlag is cleared on every exit path, including when waitReady fails.
        /// </summary>
        private void btnHumidityUp_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtHumidityOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                {
                    offset = offset + 1;
                }
                else
                    offset = offset + 0.1D;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.HUMIDITY);
                if (ret == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the humidity offset from the module and shows it with Utility.Double2Str(offset,
        /// 3, 2). On a nonzero return the box keeps its current text.
        /// </summary>
        private void GetHumidityOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.HUMIDITY);
            if (ret == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Mirrors the raise handler with the same steps. For example, "0.05" with rdo1 checked
        /// sends -0.95.
        /// </summary>
        private void btnHumidityDown_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtHumidityOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                {
                    offset = offset - 1;
                }
                else
                    offset = offset - 0.1D;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.HUMIDITY);
                if (ret == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Raises the temperature offset by 1 when rdo1 is checked, otherwise by 0.1, using the
        /// same wait-flag and parsing steps as the humidity handlers.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                {
                    offset = offset + 1;
                }
                else
                    offset = offset + 0.1D;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.TEMPERATURE);
                if (ret == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the temperature offset into its text box with the same format as humidity, and
        /// leaves the box as it is on a nonzero return.
        /// </summary>
        private void GetTemperatureOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetTemperatureOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.TEMPERATURE);
            if (ret == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Lowers the temperature offset by 1 or 0.1, chosen by rdo1.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtTemperatureOffset.Text, out offset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                {
                    offset = offset - 1;
                }
                else
                    offset = offset - 0.1D;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.TEMPERATURE);
                if (ret == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Sends the sea-level pressure typed in the box, then reads it back on a zero return.
        /// Unlike the offset handlers, it does not use the Var.waitFlag handshake. Text that does
        /// not parse returns without sending anything.
        /// </summary>
        private void btnSetSeaLevelPressure_Click(object sender, System.EventArgs e)
        {
            Int16 ret = 15;
            CmdDebug cmdD = new CmdDebug("");

            double value;
            if (!double.TryParse(txtSeaLevelPressure.Text, out value)) return;
            ret = AIProtocol.SetSeaLevelPressure(gIO, ref cmdD, value);
            if (ret == 0)
                GetSeaLevelPressure();
        }
        /// <summary>
        /// Shows the module's sea-level pressure with Double2Str(value, 4, 2). On a nonzero return
        /// the box is left as it is.
        /// </summary>
        private void GetSeaLevelPressure()
        {
            Int16 ret = 15;
            CmdDebug cmdD = new CmdDebug("");
            double value = 0;
            ret = AIProtocol.GetSeaLevelPressure(gIO, ref cmdD, ref value);
            if (ret == 0)
            {
                txtSeaLevelPressure.Text = Utility.Double2Str(value, 4, 2);
            }
        }
        /// <summary>
        /// Sends only the save command with gIO and cmdD. No value from the text box is passed.
        /// </summary>
        private void btnSaveSeaLevelEEP_Click(object sender, System.EventArgs e)
        {
            CmdDebug cmdD = new CmdDebug("");
            AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmdD);
        }
        /// <summary>
        /// One handler serves both buttons. A Tag of "0" adds and any other Tag subtracts. The step
        /// is 1 with rdo1 checked, otherwise 10, so "5" with Tag "1" and rdo1 unchecked sends -5.
        /// sender must be a Button with a non-null Tag.
        /// </summary>
        private void Set_AccuRainOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtAccuRainOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + 1;
                    }
                    else
                        offset = offset + 10;
                }
                else
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + (-1);
                    }
                    else
                        offset = offset + (-10);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetAccuRainOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.ACCURAIN);
                if (ret == 0)
                    GetAccuRainOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the accumulated-rain offset back into its box with format arguments 3 and 2.
        /// </summary>
        private void GetAccuRainOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetAccuRainOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.ACCURAIN);
            if (ret == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Uses the same Tag and rdo1 rules for rain intensity. The step is 1 or 10, and a Tag of
        /// "0" adds.
        /// </summary>
        private void Set_RainIntensityOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtRainOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + 1;
                    }
                    else
                        offset = offset + 10;
                }
                else
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + (-1);
                    }
                    else
                        offset = offset + (-10);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("RainInsensity");

                 ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.RAININTENSITY);
                if (ret == 0)
                    GetRainIntensityOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the rain-intensity offset into txtRainOffset. That same box is also read and
        /// written by the CO2 handlers below.
        /// </summary>
        private void GetRainIntensityOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.RAININTENSITY);
            if (ret == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Uses the same Tag and step rules for altitude. For example, "100" with Tag "0" and rdo1
        /// checked sends 101.
        /// </summary>
        private void Set_AltitudeOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtAltiOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + 1;
                    }
                    else
                        offset = offset + 10;
                }
                else
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + (-1);
                    }
                    else
                        offset = offset + (-10);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetAltitudeOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.ALTITUDE);
                if (ret == 0)
                    GetAltitudeOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the altitude offset back into txtAltiOffset.
        /// </summary>
        private void GetAltitudeOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.ALTITUDE);
            if (ret == 0)
            {
                txtAltiOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Uses the same Tag and step rules for lux, with a step of 1 or 10.
        /// </summary>
        private void Set_LuxOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtLuxOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + 1;
                    }
                    else
                        offset = offset + 10;
                }
                else
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + (-1);
                    }
                    else
                        offset = offset + (-10);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetLuxOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.LUX);
                if (ret == 0)
                    GetLuxOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the lux offset back into txtLuxOffset.
        /// </summary>
        private void GetLuxOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.LUX);
            if (ret == 0)
            {
                txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Uses the same Tag and step rules for ATM. txtATMOffset is also used by the CO handlers.
        /// </summary>
        private void SetATMOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtATMOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + 1;
                    }
                    else
                        offset = offset + 10;
                }
                else
                {
                    if (rdo1.Checked)
                    {
                        offset = offset + (-1);
                    }
                    else
                        offset = offset + (-10);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetLuxOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.ATM);
                if (ret == 0)
                    GetATMOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the ATM offset into txtATMOffset with format arguments 3 and 2.
        /// </summary>
        private void GetATMOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetATMOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.ATM);
            if (ret == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// The NH3 value is kept in txtAccuRainOffset, which GetNH3Offset also writes. The step is
        /// 1 with rdo1 checked, otherwise 10. The offset is sent only when the ID contains
        /// "DLW1243". For any other ID nothing is sent, but waitFlag is still cleared.
        /// </summary>
        private void btnNH3Up_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtAccuRainOffset.Text, out offset)) { Var.waitFlag = false; return; }

                if (rdo1.Checked)
                {
                    offset = offset + 1;
                }
                else
                    offset = offset + 10;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetNH3Offset");

                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.NH3);
                    if (ret == 0)
                        GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Lowers the NH3 offset by 1 or 10 under the same DLW1243 check, for example "3" with rdo1
        /// unchecked gives -7.
        /// </summary>
        private void btnNH3Down_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtAccuRainOffset.Text, out offset)) { Var.waitFlag = false; return; }

                if (rdo1.Checked)
                {
                    offset = offset - 1;
                }
                else
                    offset = offset - 10;
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetNH3Offset");

                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.NH3);
                    if (ret == 0)
                        GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Here the step comes from rdo10: 10 when it is checked, otherwise 1. That is the reverse
        /// of the rdo1 handlers. The CO value is kept in txtATMOffset. Because the form loads with
        /// rdo10 checked, the first change is 10.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtATMOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + 10;
                    }
                    else
                        offset = offset + 1;
                }
                else
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + (-10);
                    }
                    else
                        offset = offset + (-1);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetCOOffset");

                 ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.COABOVE1000PPM);
                if (ret == 0)
                    GetCOOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Uses the same Tag and rdo10 rules for CO2, which is kept in txtRainOffset. For example,
        /// "400" with Tag "0" and rdo10 checked sends 410.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtRainOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + 10;
                    }
                    else
                        offset = offset + 1;
                }
                else
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + (-10);
                    }
                    else
                        offset = offset + (-1);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetCO2Offset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.CO2);
                if (ret == 0)
                    GetCO2Offset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Uses the same Tag and rdo10 rules for wind speed.
        /// </summary>
        private void SetWindSpeedOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtWindSpOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + 10;
                    }
                    else
                        offset = offset + 1;
                }
                else
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + (-10);
                    }
                    else
                        offset = offset + (-1);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetWindSpeedOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.WINDSPEED);
                if (ret == 0)
                    GetWindSpeedOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the wind-speed offset back into txtWindSpOffset.
        /// </summary>
        private void GetWindSpeedOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetWindSpeedOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.WINDSPEED);
            if (ret == 0)
            {
                txtWindSpOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Uses the same Tag and rdo10 rules for wind direction, sent as SensorType.WINDDIRECT.
        /// </summary>
        private void SetWindDirectOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtWindDirOffset.Text, out offset)) { Var.waitFlag = false; return; }
                string tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + 10;
                    }
                    else
                        offset = offset + 1;
                }
                else
                {
                    if (rdo10.Checked)
                    {
                        offset = offset + (-10);
                    }
                    else
                        offset = offset + (-1);
                }
                Int16 ret = 0;
                CmdDebug cmdD = new CmdDebug("SetWindSpeedOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, offset, SensorType.WINDDIRECT);
                if (ret == 0)
                    GetWindDirectOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the wind-direction offset back into txtWindDirOffset.
        /// </summary>
        private void GetWindDirectOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetWindDirectOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.WINDDIRECT);
            if (ret == 0)
            {
                txtWindDirOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
        /// <summary>
        /// Writes the CO offset into txtATMOffset with 0 as the last Double2Str argument, where the
        /// ATM reader passes 2.
        /// </summary>
        private void GetCOOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.COABOVE1000PPM);
            if (ret == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        /// <summary>
        /// Writes the CO2 offset into txtRainOffset, also with 0 as the last Double2Str argument.
        /// </summary>
        private void GetCO2Offset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.CO2);
            if (ret == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(offset, 3, 0);
            }
        }
        /// <summary>
        /// Writes the NH3 offset into txtAccuRainOffset with format arguments 3 and 2, the box the
        /// NH3 buttons parse.
        /// </summary>
        private void GetNH3Offset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmdD = new CmdDebug("GetNH3Offset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref offset, SensorType.NH3);
            if (ret == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }
    }
}
