/*
 * Refreshes the PWM control form from the shared Board object, lists module and configuration-file
 * settings side by side, writes offline DCON commands to an INI file, and turns configuration
 * events into log entries, status text or message boxes. UIRefresh reloads settings through
 * ioConfig, the per-channel PWM getters and the watchdog, and then rebuilds the summary lists with
 * UpdateSummarize. The flags frmActivated, activated and runFlag are set on the first activation
 * and gate event handling. The Closing handler and timer1_Tick share one shutdown block that runs
 * only once Board.updateFinished is true.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class PwmControlForm : Form
    {
        /// <summary>
        /// Incremented by both the Closing handler and every timer tick; because it is static, the
        /// count is shared by all instances of the form.
        /// </summary>
        private static int waitTicks;

        public void UIRefresh()
        {
            // The title changes only for a remote board. Firmware is shown as four upper-case hex
            // digits, so 258 becomes "0102" and 255 becomes "00FF".
            if (Board.isRemote)
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }

            // Board, useTT and useFF are passed by ref, so ioConfig can replace them before the
            // getters below run.
            ioConfig.GetConfig(ref Board, ref useTT, ref useFF);
            GetInverseOption();
            GetInverseOption();
            GetPowerONStatus();
            GetSafeStatus();

            // Reads one PWM configuration per channel, from 0 to PWMCh - 1. A module with zero
            // channels skips the loop.
            for (short channel = 0; channel < PWMCh; channel++)
            {
                GetPWMConfig(channel);
            }

            // The watchdog helper is optional, so its configuration is read only when it exists.
            if (wdt != null)
                wdt.GetWDTConfig();

            // The summary is rebuilt last, after every getter above has run.
            UpdateSummarize();
        }

        /// <summary>
        /// Mode 0 fills lstIO with "title = description" rows. Mode 1 pairs module rows in lstIO
        /// with file rows in lstFile and marks differences with "&gt;&gt; ". Any other operateMode
        /// leaves both lists as they are.
        /// </summary>
        public void UpdateSummarize()
        {
            // Shared position into cmdDescList. Titles and descriptions are paired only by
            // position, so cmdDescList must be at least as long as the title list, or the List
            // indexer throws.
            int index = 0;
            string firmwareVersionString = "VERSION = " + Board.module.Firmware;
            string configFirmwareVersionString = "VERSION = " + Board.module.configFirmware;

            if (Board.operateMode == 0)
            {
                if (!Board.isOffline)
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                }

                lstIO.Items.Clear();
                // DCON boards (useProtocol below 1) take their titles from offlineTitleList, and
                // all other protocols use modGETTitleList.
                if (Board.useProtocol < 1)
                {
                    if (Board.offlineTitleList.Count > 0)
                    {
                        foreach (string title in Board.offlineTitleList)
                        {
                            string commandDescription = Board.cmdDescList[index];
                            // A blank description hides the row, but index still advances, so
                            // later titles stay paired. Titles A, B, C with descriptions "1", "",
                            // "3" give "A = 1" and "C = 3".
                            if (commandDescription.Length > 0)
                            {
                                string displayName = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                                lstIO.Items.Add(displayName);
                            }
                            index++;
                        }
                    }
                }
                else if (Board.modGETTitleList.Count > 0)
                {
                    foreach (string title in Board.modGETTitleList)
                    {
                        if (Board.cmdDescList[index] != "")
                        {
                            string displayName = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                            lstIO.Items.Add(displayName);
                        }
                        index++;
                    }
                }
            }
            else if (Board.operateMode == 1)
            {
                index = 0;
                lstFile.Items.Clear();
                // lstFile always starts with the configuration firmware. The lstIO header shows
                // the live firmware when connected and the configuration firmware when offline.
                lstFile.Items.Add(configFirmwareVersionString);
                lstIO.Items.Clear();
                if (!Board.isOffline)
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                    lstIO.Items.Add(firmwareVersionString);
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    lstIO.Items.Add(configFirmwareVersionString);
                }

                if (Board.useProtocol < 1)
                {
                    // Advances once per file title, so it follows tempDescList by position. index,
                    // by contrast, is looked up again for each title.
                    int tempIndex = 0;
                    if (Board.tempTitleList.Count > 0 && Board.tempDescList.Count > 0)
                    {
                        foreach (string title in Board.tempTitleList)
                        {
                            // index is reset to -1 and passed by ref. If it is still -1
                            // afterwards, the title is skipped, but tempIndex still moves on.
                            index = -1;
                            string command = Board.GetCmd(title, ref index);

                            if (index != -1)
                            {
                                // Stops reads past the end of tempDescList when tempTitleList
                                // holds more entries.
                                if (tempIndex < Board.tempDescList.Count)
                                {
                                    string fileRow = string.Format("{0} = {1}", title, Board.tempDescList[tempIndex]);

                                    // The online and offline branches run the same comparison.
                                    // Rows are added only when offlineTitleList and cmdDescList
                                    // are both non-empty.
                                    if (!Board.isOffline)
                                    {
                                        if (Board.offlineTitleList.Count > 0 && Board.cmdDescList.Count > 0)
                                        {
                                            string ioRow = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                                            // Both rows share the title, so only the descriptions
                                            // are really compared. For PWM0 with module value
                                            // "100" and file value "50", lstIO gets ">> PWM0 =
                                            // 100" and lstFile gets ">> PWM0 = 50".
                                            if (ioRow != fileRow)
                                            {
                                                lstIO.Items.Add(">> " + ioRow);
                                                lstFile.Items.Add(">> " + fileRow);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(ioRow);
                                                lstFile.Items.Add(fileRow);
                                            }
                                        }
                                    }
                                    else if (Board.offlineTitleList.Count > 0 && Board.cmdDescList.Count > 0)
                                    {
                                        string ioRow = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                                        if (ioRow != fileRow)
                                        {
                                            lstIO.Items.Add(">> " + ioRow);
                                            lstFile.Items.Add(">> " + fileRow);
                                        }
                                        else
                                        {
                                            lstIO.Items.Add(ioRow);
                                            lstFile.Items.Add(fileRow);
                                        }
                                    }
                                }
                            }

                            tempIndex++;
                        }
                    }
                }
                else if (Board.tempTitleList.Count > 0 && Board.tempDescList.Count > 0)
                {
                    // Walks modGETTitleList while the guard checks the temp lists. One index
                    // addresses tempDescList and cmdDescList, so both must be at least as long as
                    // modGETTitleList.
                    foreach (string title in Board.modGETTitleList)
                    {
                        string fileRow = string.Format("{0} = {1}", title, Board.tempDescList[index]);
                        if (!Board.isOffline)
                        {
                            if (Board.modGETTitleList.Count > 0 && Board.cmdDescList.Count > 0)
                            {
                                string ioRow = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                                // Rows appear only when both descriptions are non-blank. index
                                // still advances for skipped titles.
                                if (Board.tempDescList[index] != "" && Board.cmdDescList[index] != "")
                                {
                                    if (ioRow != fileRow)
                                    {
                                        lstIO.Items.Add(">> " + ioRow);
                                        lstFile.Items.Add(">> " + fileRow);
                                    }
                                    else
                                    {
                                        lstIO.Items.Add(ioRow);
                                        lstFile.Items.Add(fileRow);
                                    }
                                }
                            }
                        }
                        else if (Board.modGETTitleList.Count > 0 && Board.cmdDescList.Count > 0)
                        {
                            string ioRow = string.Format("{0} = {1}", title, Board.cmdDescList[index]);
                            if (Board.tempDescList[index] != "" && Board.cmdDescList[index] != "")
                            {
                                if (ioRow != fileRow)
                                {
                                    lstIO.Items.Add(">> " + ioRow);
                                    lstFile.Items.Add(">> " + fileRow);
                                }
                                else
                                {
                                    lstIO.Items.Add(ioRow);
                                    lstFile.Items.Add(fileRow);
                                }
                            }
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Only DCON boards are written; other protocols return without touching any file. The file
        /// "&lt;IO parameter&gt;.ini" in searchResultPath is reopened with a "[SYSTEM]" header,
        /// then filled with a COMMENTS section, a TOTAL line and one title=command line per offline
        /// command.
        /// </summary>
        public void SaveOffCmd()
        {
            if (Board.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string filePath = Utility.ToIOParameter(Board) + ".ini";
                Log log = new Log(path, filePath);
                log.OpenOverwrite("[SYSTEM]");
                List<string> strList = new List<string>();
                strList.Add("[COMMENTS]");
                foreach (string comment in OffLineIO.INIComment)
                {
                    strList.Add(comment);
                }

                // The count is written in upper-case hex without padding, so 12 commands give
                // "TOTAL=C".
                strList.Add("TOTAL=" + string.Format("{0:X}", Board.offlineCmdList.Count));
                int index = 0;
                foreach (string cmd in Board.offlineCmdList)
                {
                    // The title comes from offlineTitleList at the same position, so that list
                    // must hold at least as many entries as offlineCmdList.
                    strList.Add(string.Format("{0}={1}", Board.offlineTitleList[index], cmd));
                    index++;
                }

                log.Overwrite(strList);
            }
        }

        public int Firmware
        {
            get
            {
                // Converted through Utility.ToFirmware on every read; nothing is cached.
                return Utility.ToFirmware(Board.module.Firmware);
            }
        }

        public string ID
        {
            get
            {
                return Board.module.ID;
            }
        }

        /// <summary>
        /// These properties read through to Board.module or Board on every access, so they follow
        /// any replacement of Board made by GetConfig.
        /// </summary>
        public short DOCh
        {
            get
            {
                return Board.module.doCh;
            }
        }

        public short DICh
        {
            get
            {
                return Board.module.diCh;
            }
        }

        public short AICh
        {
            get
            {
                return Board.module.aiCh;
            }
        }

        public short PWMCh
        {
            get
            {
                return Board.module.pwmCh;
            }
        }

        public short CommunicationInterface
        {
            get
            {
                return Board.useInterface;
            }
        }

        public short Comport
        {
            get
            {
                return Board.usePort;
            }
        }

        /// <summary>
        /// Messages are dropped until the form has been activated. The source goes in the message
        /// body and msg becomes the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Nothing is handled until the first Activated event sets frmActivated. Grades 6 and any
        /// grade not listed do nothing.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (frmActivated)
            {
                switch (grade)
                {
                    // Grades 0 and 4 are routine updates. They are logged only when the log option
                    // is checked, then the summary is rebuilt and the status bar shows the event.
                    case 0:
                    case 4:
                        if (ckLogOption.Checked)
                        {
                            // Events whose title contains one of these three phrases never reach
                            // the event list, even with logging on. They still update the status
                            // bar.
                            if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                            {
                            }
                            else
                            {
                                lstEvent.Items.Add(title + "==>" + message);
                            }
                        }

                        UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        break;
                    // Grade 1 always logs, whatever the checkbox says, after the user dismisses
                    // the box.
                    case 1:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    // Grade 2 clears runFlag and closes the form after the message box. Close
                    // raises the Closing handler, which runs the shutdown checks.
                    case 2:
                        if (ckLogOption.Checked)
                            lstEvent.Items.Add(title + "==>" + message);

                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        Close();
                        break;
                    case 3:
                        lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 20:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 6:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one version line per loaded library. The INI handler line is added only for remote
        /// boards.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            if (Board.isRemote)
                lstAbout.Items.Add(IniHandler.assemName + ".dll Version :" + IniHandler.assemVer);
        }

        /// <summary>
        /// A form that is not in Normal state is shown and restored before it gets focus.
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
            updateCount++;
            // gotFocus is set from the fifth call on, or right away after a key press or a global
            // activation request. Var.ui_activated is cleared so that request counts only once.
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Only the first activation sets the three flags. Later activations change nothing.
        /// </summary>
        private void frm608832_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                runFlag = true;
                activated = true;
            }
        }

        /// <summary>
        /// Clearing runFlag and hasFinishFirstUpdate comes first, then the UI thread blocks for 100
        /// ms before updateFinished is checked. If the update loop has not finished, closing goes
        /// ahead without setting canShutdown, because e.Cancel is never set.
        /// </summary>
        private void frm608832_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;
            Board.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (Board.updateFinished)
            {
                Board.quit = true;
                runFlag = false;
                // In debug mode the pool for the active protocol is saved: Modbus for useProtocol
                // of 1 or more, DCON otherwise.
                if (Utility.Debug)
                {
                    if (Board.useProtocol >= 1)
                    {
                        if (Board.hasModbusTable)
                        {
                            Board.SaveModbusPool(true, false);
                        }
                        else
                        {
                            Board.SaveModbusPool(true, false);
                        }
                    }

                    if (Board.useProtocol < 1)
                    {
                        Board.SaveDCONPool(true, false);
                    }
                }

                activated = false;
                updateFinished = true;
                canShutdown = true;
            }
        }

        /// <summary>
        /// Polls Board.updateFinished on every tick. Once it is true, the same shutdown steps as in
        /// the Closing handler run.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (Board.updateFinished)
            {
                Board.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (Board.useProtocol >= 1)
                    {
                        if (Board.hasModbusTable)
                        {
                            Board.SaveModbusPool(true, false);
                        }
                        else
                        {
                            Board.SaveModbusPool(true, false);
                        }
                    }

                    if (Board.useProtocol < 1)
                    {
                        Board.SaveDCONPool(true, false);
                    }
                }

                activated = false;
                updateFinished = true;
                canShutdown = true;
                // The timer disables itself, so the shutdown block runs only once per enable.
                timer1.Enabled = false;
            }
        }
    }
}
