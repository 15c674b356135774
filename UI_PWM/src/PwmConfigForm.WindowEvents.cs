/*
 * Handles the window lifecycle, device callbacks and button commands of a PWM module configuration
 * form. UIRefresh reads the module, power-on, safe-value and per-channel PWM settings back into
 * the controls, then refreshes the watchdog page and the summary. Buttons that talk to the device
 * set Var.waitFlag around Var.waitReady(), and tmrRefresh_Tick skips its monitoring pass while
 * that flag is set, so a command and a refresh never overlap. Closing works in two stages: it
 * stops monitoring and finishes shutdown at once if the device update loop has finished, or else
 * hands the same steps to timer1, which polls until it has.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class PwmConfigForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Counts Closing calls and timer1 ticks while shutdown waits; being static, it is shared
        /// by every instance of the form.
        /// </summary>
        private static int waitTicks;

        #region Windows Forms

        /// <summary>
        /// Refresh user interface.
        /// </summary>
        public void UIRefresh()
        {
            int i;

            // A remote device is configured offline, so the caption says so and shows the firmware
            // as four hex digits, e.g. 0x1A3 becomes "01A3".
            if (IoDevice.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";            
            }

            /////////////////////////////
            /////Get Module Config
            ioConfig.GetConfig(ref IoDevice, ref useTT, ref useFF);
            // Reloads the controls from the device object after ioConfig.GetConfig has filled the
            // useTT and useFF fields.
            GetInverseOption();
            GetInverseOption();
            GetPowerONStatus();
            GetSafeStatus();

            // Reads channels 0 to PWMCh-1; with PWMCh at 0 no channel is read.
            for (i = 0; i < uiCtrl.PWMCh; i++)
                GetPWMConfig((short)i);     //get IO mode, output value

            /////////////////////////////
            if (wdt != null) wdt.GetWDTConfig();

            // Runs last so the summary reflects the values just loaded.
            summary.UpdateSummarize();

        }
        /// <summary>
        /// Saving PWM_offline configuration.
        /// </summary>
        public void SaveOffCmd()
        {

            // Writes the file only when useProtocol is zero or less, the same branch for which the
            // close path saves the DCON pool.
            if (IoDevice.useProtocol <= 0)
            {
                string path = Document.searchResultPath;
                // The file takes its name from Utility.ToIOParameter for this device and is
                // written to the search-result folder.
                string file = Utility.ToIOParameter(IoDevice) + ".ini";
                Log log = new Log(path, file);
                // Starts a fresh file headed "[SYSTEM]" instead of appending to an earlier one.
                log.OpenOverwrite("[SYSTEM]");
                List<string> data = new List<string>();

                data.Add("[COMMENTS]");
                foreach (string comment in OffLineIO.INIComment)
                    data.Add(comment);

                // The count is written in hex without padding, e.g. 12 commands give "TOTAL=C".
                data.Add("TOTAL=" + String.Format("{0:X}", IoDevice.offlineCmdList.Count));

                // count indexes offlineTitleList in step with offlineCmdList, so the title list
                // needs at least as many entries as the command list.
                int count = 0;
                foreach (string s in IoDevice.offlineCmdList)
                {
                    // Each entry becomes "title=command".
                    data.Add(String.Format("{0}={1}", IoDevice.offlineTitleList[count], s));
                    count++;
                }

                log.Overwrite(data);
            }
        }
        /// <summary>
        /// Communication Interface.
        /// USB[0] or COM Port[1]
        /// </summary>
        public short CommunicationInterface
        {
            get
            {
                return IoDevice.useInterface;
            }
        }
        /// <summary>
        /// Windows COM port.
        /// </summary>
        public short Comport
        {
            get
            {
                return IoDevice.usePort;
            }
        }

        #endregion


        #region Callback function

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Shows nothing until the form is activated; exceptionSource is the message text and
            // msg is the caption.
            if (activated) MessageBox.Show(exceptionSource, msg);
        }
        /// <summary>
        /// Routes device events by grade, ignoring all of them until the first Activated pass has
        /// set frmActivated.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (frmActivated)
            {
                switch (grade)//comm. config,modbus config, detect off-line start
                {
                    case 0:
                    case 4:

                            // Range and host-watchdog alarms are kept out of the event log, but
                            // the status bar below still shows them.
                            if ((title.IndexOf("Analog Input Under Range") < 0) && (title.IndexOf("Analog Input Exceed Range") < 0)
                                && (title.IndexOf("Host WDT Timeout") < 0))
                            {
                                evLog.OnMessage(title, message);
                            }

                        // Only grade 0 refreshes the summary; grade 4 updates the status bar
                        // alone.
                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Pumps pending messages so the status bar repaints even when the event
                        // arrives during long work on the UI thread.
                        System.Windows.Forms.Application.DoEvents();

                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // Stops monitoring before closing, so the close path finds the loop flag
                        // already cleared.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 20:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 6 and any grade not listed are dropped without logging.
                    case 6:
                    default:
                        break;
                }
            }
        }

        #endregion


        #region Function

        /// <summary>
        /// Fills the About list with the name and version of each library the form uses; the ini
        /// library is listed only for a remote device.
        /// </summary>
        void LoadVer()
        {
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            this.lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            this.lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            this.lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            if(IoDevice.isRemote==true)this.lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName);
        }
        public void UI_Activated()
        {
            // Restores the window when it is minimized or maximized before bringing it to the
            // front.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            Focus();
            updateCount++;
            // gotFocus is set once updateCount reaches 5, the mouse has moved over the form, or a
            // tab change has set Var.ui_activated; e.g. four calls with no movement leave it
            // unchanged, and the fifth sets it.
            if (!((updateCount < 5) && (!keyPressed) && (!Var.ui_activated)))
            {
                Var.ui_activated = false;
                gotFocus = true;
            }

        }
        /// <summary>
        /// Initialize
        /// </summary>
        private void frm608832_Activated(object sender, System.EventArgs e)
        {
            // Runs its body only on the first activation: it announces the device, enables the
            // callbacks and starts the first monitoring pass.
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(IoDevice);
                this.frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }
        private void frm608832_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Monitoring is stopped and the refresh timer disabled first, and the 100 ms sleep
            // gives a running loop time to finish and set updateFinished.
            runFlag = false;
            tmrRefresh.Enabled = false;
            IoDevice.hasFinishFirstUpdate = false;
            Thread.Sleep(100);
            waitTicks++;
            // If the update loop has not finished, timer1_Tick repeats these steps once it has
            // (it detaches no handlers); the close goes ahead anyway.
            if (IoDevice.updateFinished == true)
            {
                IoDevice.quit = true;
                runFlag = false;
                // In debug mode the pool is saved by protocol: Modbus when useProtocol is 1 or
                // more, DCON when it is 0 or less.
                if (Utility.Debug)
                {
                    if (IoDevice.useProtocol >= 1)
                    {
                        if (IoDevice.hasModbusTable == false)
                        {
                            IoDevice.SaveModbusPool(true, false);
                        }
                        else IoDevice.SaveModbusPool(true, false);
                    }
                    if (IoDevice.useProtocol <= 0)
                    {
                        IoDevice.SaveDCONPool(true, false);
                    }
                }
                if (IoDevice.updateFinished == true)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    // Removing with a new delegate works because delegates compare equal by target
                    // and method; the config and exception handlers are detached only for doModel
                    // devices.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (IoDevice.doModel == true)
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
        /// Polls once per tick until the update loop reports finished, then runs the same shutdown
        /// steps as Closing.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {

            waitTicks++;
            if (IoDevice.updateFinished == true)
            {
                IoDevice.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (IoDevice.useProtocol >= 1)
                    {
                        if (IoDevice.hasModbusTable == false)
                        {
                            IoDevice.SaveModbusPool(true, false);
                        }
                        else IoDevice.SaveModbusPool(true, false);
                    }
                    if (IoDevice.useProtocol <= 0)
                    {
                        IoDevice.SaveDCONPool(true, false);
                    }
                }

                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Turns itself off so the shutdown steps run only once.
                timer1.Enabled = false;
            }
        }
        private void btnStartSyncPWM_Click(object sender, System.EventArgs e)
        {
            short status = 0;
            // Setting the flag before waitReady keeps tmrRefresh_Tick from starting a new pass
            // while the command is sent.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdTxData = new CmdDebug("Start_Synchorinzed_PWM");
                // The last argument 1 starts synchronized PWM output.
                status = DIOProtocol.SyncPWMStart(IoDevice, ref cmdTxData, (short)1);
            }
            Var.waitFlag = false;
        }
        private void btnStopSyncPWM_Click(object sender, System.EventArgs e)
        {
            short status = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdTxData = new CmdDebug("Start_Synchorinzed_PWM");
                // The last argument 0 stops synchronized PWM output.
                status = DIOProtocol.SyncPWMStart(IoDevice, ref cmdTxData, (short)0);
            }
            Var.waitFlag = false;
        }
        private void btnSavePWM_Click(object sender, System.EventArgs e)
        {
            short status = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                int orgTimeout = IoDevice.useTimeout;
                // Saving uses a 2000 ms timeout; the device's own timeout is put back afterwards.
                IoDevice.useTimeout = 2000;
                CmdDebug cmdTxData = new CmdDebug("Save_PWM_Configurations");
                status = DIOProtocol.SavePWMConfig(IoDevice, ref cmdTxData);
                IoDevice.useTimeout = (short)orgTimeout;
            }
            Var.waitFlag = false;
        }
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // The flags are cleared before Close so the Closing handler starts from a stopped
            // state.
            runFlag = false;
            activated = false;
            this.Close();
        }

        #endregion


        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            // i stays 0 and is passed straight to UpdateModuleConfig.
            byte i = 0;
            short status = 0;
            // These locals hide the form's useTT and useFF fields, so the re-read below leaves the
            // fields unchanged.
            byte useTT, useFF;
            if (Var.waitReady())
            {
                try
                {
                    /////////////////////////////
                    /////Set Module Config////////////////////////////////////
                    if (IoDevice.isRemote == true) 
                    { 
                        // A remote device is written through the ini controller instead of being
                        // sent module settings.
                        iniCtrl.ToRemote();
                    }
                    else
                    {
                        status = ioConfig.UpdateModuleConfig(ref IoDevice, i);
                        // A non-zero status stops monitoring and closes the form at once.
                        if (status != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                            return;
                        }
                        else
                        {
                            useTT = 0; useFF = 0;
                            ioConfig.GetConfig(ref IoDevice, ref useTT, ref useFF);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Var.waitFlag = false;
                    // Errors are passed to EventCenter instead of being shown here.
                    EventCenter.Raise(exc.Message, "Show type code error");
                }
            }
            // Clears the wait flag on every path that reaches the end, including after an
            // exception.
            Var.waitFlag = false;
            return;
        }

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            // Saves the device's IO summary.
            IoDevice.SaveIOSummary();
            return;
        }
        private void frm608832_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Mouse movement counts as user input for the focus rule in UI_Activated.
            keyPressed = true;
        }
        private void tabPWM_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A tab change also satisfies the focus rule in UI_Activated.
            Var.ui_activated = true;
        }
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            // Skips the pass while a button command holds the wait flag.
            if (Var.waitFlag == true) return;
            
            Var.canUpdate = false;

            //don't refreash data during config
            if (IoDevice.stopUpdate == false)
            {
                RunMonitor();

                // The period follows the last loop time plus 100 ms, e.g. a 350 ms loop sets the
                // next interval to 450 ms.
                Var.maxLooptime = IoDevice.oneLoopTime + 100;
                tmrRefresh.Interval = (int)Var.maxLooptime;
            }
        }

        private void btnGetPowerOn_Click(object sender, EventArgs e)
        {
            // Re-reads the power-on values from the device on demand.
            GetPowerONStatus();
        }

        private void btnGetSafe_Click(object sender, EventArgs e)
        {
            // Re-reads the safe values from the device on demand.
            GetSafeStatus();
        }

        /// <summary>
        /// Releases designer components only on an explicit dispose, then lets the base form clean
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
