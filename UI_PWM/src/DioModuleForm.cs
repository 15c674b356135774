/*
 * A Windows Forms window for a digital I/O module with PWM and counter channels, built around the
 * CIO object passed to its constructor. The constructor reads its own assembly name and version,
 * builds the designer controls, and then calls ConfigID, which puts a configuration control and a
 * watchdog control on tab pages. On load the form lays out its buttons and loads UI text and
 * configuration, then reads each channel's PWM settings, preset maxima, counter-enable status and
 * DI reverse flag, and runs one RunMonitor pass. RunMonitor is the polling step: it refreshes the
 * watchdog, reads status and counters, and records loop timing and completion flags in gIO.
 * UpdateSummarize lists the module's settings and, for search results, marks lines where module
 * and file values differ with ">>".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

using System.Threading;
using LANNOTRA;

namespace LANNOTRA
{
	public partial class DioModuleForm : System.Windows.Forms.Form
	{
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        public bool updateFinished = true;
        /// <summary>
        /// Tick count taken at the start of each running monitor pass. When runFlag is false it is
        /// not reset, so RunMonitor's return value is the time elapsed since the last pass that
        /// actually ran, or since tick 0 if none has run.
        /// </summary>
        private double startLoopTime = 0;
        public bool canShutdown = false, gotFocus = false;
        /// <summary>
        /// Filled by reference from ioConfig.GetConfig in ConfigID and UIRefresh.
        /// </summary>
        private byte useTT = 0, useFF = 0;
        public string assemName = string.Empty, assemVer = string.Empty;
        /// <summary>
        /// OnConfigEvent ignores every event while this is false.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// OnExceptionMessage shows nothing while this is false; GetDIReverse clears it around its
        /// programmatic combo change and sets it true afterwards.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// RunMonitor reads from the module only while this is true; grade 2 in OnConfigEvent
        /// clears it before closing the form.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// When true, ReadCnt, ClearDICnt and ReadCF skip the device call and return 0.
        /// </summary>
        private bool OfflineFlag = false;

        private short useDataFormat = 0;
        byte[] useChTypeCode = new byte[8];
        /// <summary>
        /// ConfigID replaces supportChannelTypeCode with a two-byte array, so its 256-byte initial
        /// size does not last past configuration.
        /// </summary>
        private byte[] useChannelTypeCode = new byte[256];
        byte[] supportChannelTypeCode = new byte[256];
        /// <summary>
        /// RunMonitor refreshes the watchdog only when this is set.
        /// </summary>
        bool hasWDT = true;
        /// <summary>
        /// These four flags are passed to the ConfigCtrl constructor in ConfigID.
        /// </summary>
        bool supportParity = false, supportDelay = false, supportModbusEngineer = false, supportModuleTypeCode = false;
        byte[] pwmStartBit = new byte[8];
        byte[] CntEnBit = new byte[8];
        int updateCount = 0;
        bool keyPressed = false;
        
        /// <summary>
        /// The order matters: gIO and OfflineFlag must be set, and InitializeComponent must have
        /// created tabPWM, before ConfigID runs, because ConfigID passes both to the controls it
        /// creates and adds them to tab pages.
        /// </summary>
        public DioModuleForm(CIO io, bool ifOffline)
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
            assemName = myAssemblyName.Name;
            assemVer = myAssemblyName.Version.ToString();

            gIO = io;
            canShutdown = false;
            activated = false;
            frmActivated = false;

            InitializeComponent();
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                OfflineFlag = ifOffline;
                ConfigID();
            }
            catch (Exception e)
            {
                // A failure is reported through EventCenter (message first, title second), and the
                // form is still built, possibly without ioConfig or wdt.
                EventCenter.Raise(e.Message, "Init UI failed ");
            }

        }

        private void OnProtocolChanged(Int32 protocol)
        {
        }

        /// <summary>
        /// Configuration controls are created here: ConfigCtrl receives the support flags and
        /// offline state and fills gIO, useTT and useFF by reference, so it may also replace the
        /// gIO reference. The watchdog control goes on the tab at index 3, so tabPWM needs at least
        /// four pages, or the exception is caught and the remaining steps are skipped.
        /// </summary>
        private void ConfigID()
        {
            try
            {

                string id = gIO.module.ID;
                supportParity = true;
                supportDelay = true;
                supportModbusEngineer = false;
                supportModuleTypeCode = true;

                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
                this.tabPWM.TabPages[0].Controls.Add(this.ioConfig);
                supportChannelTypeCode = new byte[2];
                // Each DI channel up to diCh gets hex display with HexBytes 4, so piPattern must
                // hold at least diCh entries.
                for (int i = 0; i < gIO.module.diCh; i++)
                {
                    gIO.module.piPattern[i].UseHexFormat = true;
                    gIO.module.piPattern[i].HexBytes = 4;
                }
                supportChannelTypeCode[0] = (byte)'P';
                supportChannelTypeCode[0] = (byte)'R';

                hasWDT = true;

                wdt = new WDTCtrl(gIO, OfflineFlag);
                this.tabPWM.TabPages[3].Controls.Add(this.wdt);                

                // With auto-configuration on a connected module, every editing control listed here
                // is disabled, so module settings cannot be changed from this form.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    cboTypeCode.Enabled = false;
                    btnSetting.Enabled = false;
                    cboDIReverse.Enabled = false;
                    btnSavePWM.Enabled = false;

                    ckCh0.Enabled = ckCh1.Enabled = ckCh2.Enabled = ckCh3.Enabled = ckCh4.Enabled = ckCh5.Enabled = ckCh6.Enabled = ckCh7.Enabled = false;
                    btnPresetMax0.Enabled = btnPresetMax1.Enabled = btnPresetMax2.Enabled = btnPresetMax3.Enabled 
                        = btnPresetMax4.Enabled = btnPresetMax5.Enabled = btnPresetMax6.Enabled = btnPresetMax7.Enabled = false;
                }


            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "ConfigID failed ");
            }

        }

        /// <summary>
        /// The source string is shown as the box text and msg as its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Events are routed by grade. Grades 0 and 4 optionally log, refresh the summary and set
        /// the status bar. Grades 1 and 20 show the message and always log. Grade 2 optionally
        /// logs, stops monitoring and closes the form. Grade 3 logs and then shows an error. Grades
        /// 5, 7 and 8 show fixed Var texts with the title as caption. Other grades are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {

            if (!frmActivated)
                return;

            switch (grade)
            {
                case 0:
                case 4:
                    if (ckLogOption.Checked)
                    {
                        // The three titles are matched as substrings, so for example "Host WDT
                        // Timeout ch0" is kept out of the log but still reaches the status bar
                        // below.
                        if (title.IndexOf("Analog Input Under Range") < 0 &&
                            title.IndexOf("Analog Input Exceed Range") < 0 &&
                            title.IndexOf("Host WDT Timeout") < 0)
                        {
                            lstEvent.Items.Add(title + "==>" + message);
                        }
                    }
                    UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    break;
                case 1:
                    MessageBox.Show(message, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;

                case 2:
                    if (ckLogOption.Checked) lstEvent.Items.Add(title + "==>" + message);
                    // In this case the event message becomes the box caption, under a fixed text.
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // Clearing runFlag first means any later RunMonitor call only sets the
                    // completion flag instead of polling a closing form.
                    runFlag = false;
                    this.Close();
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
                default:
                    break;
            }

        }

        /// <summary>
        /// Each line reads "&lt;name&gt;.dll Version :&lt;version&gt;". It reads ioConfig, wdt and
        /// iniCtrl, so it must run after ConfigID and after the load handler has created iniCtrl;
        /// the iniComment line is added only for remote modules.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            if (gIO.isRemote)
                lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer);
        }


        #region Protocol

        /// <summary>
        /// Returns the protocol status. When offline it returns 0 and leaves cnt unchanged. The
        /// debug label includes the channel, for example "ReadDICnt_3".
        /// </summary>
        private Int16 ReadCnt(ref UInt32 cnt, Int16 chIndex)
        {
            Int16 result = 0;
            CmdDebug debug = new CmdDebug("ReadDICnt_" + chIndex.ToString());
            if (!OfflineFlag)
            {
                result = DIOProtocol.ReadDICnt(gIO, ref debug, (Int32)chIndex, ref cnt);
            }
            return result;
        }

        /// <summary>
        /// Sets Var.waitFlag, then waits through Var.waitReady. If that reports not ready, nothing
        /// is cleared and 0 is returned. The flag is reset on the normal return path.
        /// </summary>
        private Int16 ClearDICnt(Int16 chIndex)
        {
            Int16 result = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug debug = new CmdDebug("ClearDICnt_" + chIndex.ToString());
                if (!OfflineFlag)
                {
                    result = DIOProtocol.ClearDICnt(gIO, ref debug, (Int32)chIndex);
                }
            }
            Var.waitFlag = false;
            return result;
        }

        /// <summary>
        /// Status 0 means success, and val is then used directly as the combo index. A value
        /// outside the combo's item range makes WinForms throw ArgumentOutOfRangeException, which
        /// is not caught here. Unlike the counter calls, this does not check OfflineFlag.
        /// </summary>
        private void GetDIReverse()
        {
            Int16 result = 0;
            CmdDebug debug = new CmdDebug("GetDIReverseFlag");
            Int16 val = 0;
            result = DIOProtocol.GetDIReverseFlag(gIO, ref debug, ref val);
            if (result == 0)
            {
                activated = false;
                cboDIReverse.SelectedIndex = val;
                activated = true;
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// The firmware value is converted by Utility.ToFirmware; titles print it with {0:X4}, so
        /// 0x1A2 appears as "01A2".
        /// </summary>
        public Int32 Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        public String ID
        {
            get
            {
                return gIO.module.ID;
            }
        }

        /// <summary>
        /// The channel-count properties read gIO.module on every access, so the loops in this form
        /// follow the module's current counts.
        /// </summary>
        public Int16 DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        public Int16 DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        public Int16 AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }

        public Int16 PWMCh
        {
            get
            {
                return gIO.module.pwmCh;
            }
        }

        public Int16 CommunicationInterface
        {
            get
            {
                return gIO.useInterface;
            }
        }

        public Int16 Comport
        {
            get
            {
                return gIO.usePort;
            }
        }

        #endregion

        /// <summary>
        /// One polling pass. step records which stage failed for the status message: 0 is the
        /// watchdog, 1 the PWM/DI status, 2 the counters. gIO.oneLoopTime excludes the 10 ms sleep,
        /// but the returned value, taken after it, includes the sleep.
        /// </summary>
        public UInt32 RunMonitor()
        {
            int step = 0; ;
            try
            {
                if (runFlag)
                {
                   
                    startLoopTime = gIO.GetTicks();
                    // updateFinished stays false only while a pass is in progress. Every exit path
                    // sets it true again, whether the pass succeeded, did not run, or threw, so a
                    // caller waiting on it is released.
                    gIO.updateFinished = false;

                    if (hasWDT)
                    {
                        step = 0;
                        wdt.UpdateWDT();
                    }

                    step = 1;
                    ReadPWM_DIStatus();

                    step = 2;
                    ReadCF();

                    gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;

                    gIO.updateFinished = true;
                    Thread.Sleep(10);
                }
                else
                {
                    gIO.updateFinished = true;
                }
            }
            catch (Exception e)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                gIO.updateFinished = true;
            }

            // This is set after any pass, including one that failed or did not poll.
            gIO.hasFinishFirstUpdate = true;
            // The tick difference is a double; the cast to UInt32 drops the fraction.
            return (UInt32)(gIO.GetTicks() - startLoopTime);
            
        }

        /// <summary>
        /// Reads each DI channel's counter with mode 2. A box is updated only on status 0, so a
        /// failed channel keeps its previous text. The Int32 is shown as unsigned, so -1 displays
        /// as 4294967295. The return value is the last channel's status, or 0 when offline or when
        /// DICh is 0. txtVal has eight boxes, matching channels 0 to 7.
        /// </summary>
        private Int16 ReadCF()
        {
            TextBox[] txtVal = new TextBox[8] { txtVal0, txtVal1, txtVal2, txtVal3, txtVal4, txtVal5, txtVal6, txtVal7 };

            Int32 temp = 0;
            Int16 result = 0, ch = 0;

            CmdDebug debug = new CmdDebug("ReadCounter");
            if (!OfflineFlag)
            {
                for (ch = 0; ch < this.DICh; ch++)
                {
                    result = CFProtocol.GetCounter_Freq_CF(gIO, ref debug, ch, 2, ref temp);
                    if (result == 0)
                        txtVal[ch].Text = ((UInt32)temp).ToString();
                }
            }
            return result;
        }

        

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        /// <summary>
        /// Lines go to gIO.LogProtocol in list order; the first exception stops the loop and is
        /// reported.
        /// </summary>
        private void btnSaveEvent_Click(object sender, System.EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    gIO.LogProtocol(lstEvent.Items[i].ToString());
                }

            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at SaveEventMessage");
            }
        }

        /// <summary>
        /// Re-reads everything in the same order as the load handler, without the layout and text
        /// steps. The title is rewritten only for remote modules.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }

            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig(gIO);
            for (int i = 0; i < PWMCh; i++)
            {
                GetPWMConfig((Int16)i);
            }
            for (int i = 0; i < PWMCh; i++)
            {
                GetChPresetMax((Int16)i);
            }
            GetCntEnableStatus();
            GetDIReverse();

            if (wdt != null)
                wdt.GetWDTConfig();
            UpdateSummarize();
        }

        /// <summary>
        /// In FILE mode it lists the module's non-empty descriptions. In SEARCH_RESULT mode it
        /// fills lstFile with file values and lstIO with module values row by row. i pairs each
        /// title with the description at the same position, so the description lists must be at
        /// least as long as the title list being walked.
        /// </summary>
        public void UpdateSummarize()
        {
            int i = 0;

            string verRealTime = "VERSION = " + gIO.module.Firmware;
            string verOffline = "VERSION = " + gIO.module.configFirmware;

            if (gIO.operateMode == OperateMode.FILE)
            {
                if (!gIO.isOffline)
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                }
                lstIO.Items.Clear();
                // useProtocol below 1 selects the offline title list; otherwise the Modbus GET
                // title list is used.
                if (gIO.useProtocol < 1)
                {
                    if (gIO.offlineTitleList.Count > 0)
                    {
                        foreach (string title in gIO.offlineTitleList)
                        {
                            string desc = gIO.cmdDescList[i];
                            if (desc.Length > 0)
                            {
                                lstIO.Items.Add(string.Format("{0} = {1}", title, gIO.cmdDescList[i]));
                            }
                            i++;

                        }
                    }
                }
                else
                {
                    if (gIO.modGETTitleList.Count > 0)
                    {
                        foreach (string title in gIO.modGETTitleList)
                        {
                            if (gIO.cmdDescList[i] != string.Empty)
                            {
                                lstIO.Items.Add(string.Format("{0} = {1}", title, gIO.cmdDescList[i]));
                            }
                            i++;

                        }
                    }
                }
            }
            else if (gIO.operateMode == OperateMode.SEARCH_RESULT)
            {
                // lstFile starts with the configured firmware version. lstIO starts with the live
                // version when connected, or with the configured one when offline.
                i = 0;
                lstFile.Items.Clear();
                lstFile.Items.Add(verOffline);
                lstIO.Items.Clear();
                if (!gIO.isOffline)
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                    lstIO.Items.Add(verRealTime);
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    lstIO.Items.Add(verOffline);
                }

                if (gIO.useProtocol < 1)
                {
                    int index = 0;
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        foreach (string title in gIO.tempTitleList)
                        {
                            index = -1;
                            // GetCmd sets index to the title's position in cmdDescList, or leaves
                            // -1 when not found. Unmatched titles are skipped but i still
                            // advances, so with titles A, B, C and B unmatched, C still pairs with
                            // tempDescList[2].
                            string cmd = gIO.GetCmd(title, ref index);
                            if (index != -1)
                            {
                                if (i < gIO.tempDescList.Count)
                                {
                                    string itemF = string.Format("{0} = {1}", title, gIO.tempDescList[i]);
                                    // Both branches write the same lines; isOffline only changes
                                    // the header chosen above.
                                    if (gIO.isOffline)
                                    {
                                        if (gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                        {
                                            string itemR = string.Format("{0} = {1}", title, gIO.cmdDescList[index]);
                                            // When the two lines differ, both get the ">> "
                                            // prefix, so rows stay aligned; for example "Baud =
                                            // 9600" against "Baud = 115200" is marked in both
                                            // lists.
                                            if (itemR != itemF)
                                            {
                                                lstIO.Items.Add(">> " + itemR);
                                                lstFile.Items.Add(">> " + itemF);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(itemR);
                                                lstFile.Items.Add(itemF);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                        {
                                            string itemR = string.Format("{0} = {1}", title, gIO.cmdDescList[index]);
                                            if (itemR != itemF)
                                            {
                                                lstIO.Items.Add(">> " + itemR);
                                                lstFile.Items.Add(">> " + itemF);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(itemR);
                                                lstFile.Items.Add(itemF);
                                            }
                                        }
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        // This path walks modGETTitleList and uses i for both description lists.
                        // Pairs where either description is empty are left out of both lists,
                        // which keeps the rows aligned.
                        foreach (string title in gIO.modGETTitleList)
                        {
                            string itemF = string.Format("{0} = {1}", title, gIO.tempDescList[i]);
                            if (gIO.isOffline)
                            {
                                if (gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                {
                                    string itemR = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                    if (gIO.tempDescList[i] != "" && gIO.cmdDescList[i] != "")
                                    {
                                        if (itemR != itemF)
                                        {
                                            lstIO.Items.Add(">> " + itemR);
                                            lstFile.Items.Add(">> " + itemF);
                                        }
                                        else
                                        {
                                            lstIO.Items.Add(itemR);
                                            lstFile.Items.Add(itemF);

                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                {
                                    string itemR = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                    if (gIO.tempDescList[i] != "" && gIO.cmdDescList[i] != "")
                                    {
                                        if (itemR != itemF)
                                        {
                                            lstIO.Items.Add(">> " + itemR);
                                            lstFile.Items.Add(">> " + itemF);
                                        }
                                        else
                                        {
                                            lstIO.Items.Add(itemR);
                                            lstFile.Items.Add(itemF);

                                        }
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only for useProtocol below 1. It overwrites "&lt;Utility.ToIOParameter(gIO)&gt;.ini" in
        /// the search-result folder, with a [SYSTEM] header, a [COMMENTS] section and TOTAL in hex
        /// (26 commands gives "TOTAL=1A"), then one title=command line per entry, pairing
        /// offlineTitleList and offlineCmdList by position.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(path, fileName);
                log.OpenOverwrite("[SYSTEM]");
                List<string> stringList = new List<string>();
                stringList.Add("[COMMENTS]");
                foreach (string entry in OffLineIO.INIComment)
                {
                    stringList.Add(entry);
                }
                stringList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int index = 0;
                foreach (string cmd in gIO.offlineCmdList)
                {
                    stringList.Add(string.Format("{0}={1}", gIO.offlineTitleList[index], cmd));
                    index++;
                }
                log.Overwrite(stringList);
            }
        }
        #region message

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        #endregion

        /// <summary>
        /// Removes the About tab, so the list LoadVer fills is not shown as a tab. The
        /// command-config button takes over the hidden Refresh button's position.
        /// </summary>
        private void frm88_Load(object sender, EventArgs e)
        {
            tabPWM.TabPages.Remove(tbAbout);

            btnCmdConfig.Location = btnRefresh.Location;
            btnRefresh.Visible = false;
            try
            {
                tabPWM.SelectedIndex = 0;
                // For ru87K the setting button stays in the configuration tab, 30 px in from its
                // lower right, and no iniComment control is created.
                if (gIO.module.ru87K)
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                else
                {
                    // For remote modules the setting button is moved out of the tab, placed next
                    // to Exit and relabelled, with a visible iniComment control beside it.
                    // Otherwise the button stays in the tab and the iniComment control is created
                    // hidden.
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
                    }
                    else
                    {
                        btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);

                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new Point(btnExit.Left + btnExit.Width + 20, btnExit.Top);
                        iniCtrl.btnSaveAs.Height = btnExit.Height;
                        iniCtrl.Visible = false;
                    }
                    iniCtrl.AdjustUI(btnSetting);
                }
                btnSetting.Height = btnExit.Height;

                // The form size follows the Exit button and the configuration tab; for example,
                // Exit at top 500, height 30 and a 22 px status bar give a height of 592.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 40;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnSetting.Enabled = false;
                }


                // Keeps OnExceptionMessage quiet during loading until GetDIReverse reads the flag
                // successfully and sets activated true.
                activated = false;

                GetUIText();
                // The English UI text is saved only once per gIO; LangSaved is set before the save
                // so later loads skip it.
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

                
                LoadUIText();
                // Configuration loads first, then each channel's PWM settings, then the preset
                // maxima, counter enable and DI reverse flag: the same order UIRefresh uses.
                LoadConfig(gIO);
                for (int ch = 0; ch < PWMCh; ch++)
                {
                    GetPWMConfig((Int16)ch);
                }
                for (int ch = 0; ch < PWMCh; ch++)
                {
                    GetChPresetMax((Int16)ch);
                }
                GetCntEnableStatus();
                GetDIReverse();

                // Remote modules show firmware plus the offline tag, offline local modules only
                // the tag, and connected modules only the firmware, for example "Firmware[01A2]".
                if (gIO.isRemote)
                {
                    this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
                }
                else
                    if (gIO.isOffline && !gIO.isRemote)
                    {
                        this.Text = ID + " [Offline Configuration]";
                    }
                    else
                    {
                        this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
                    }


                // One monitor pass runs here; it only reads the module if runFlag has already been
                // set true.
                LoadVer();
                RunMonitor();
            }
            catch (Exception err)
            {
                EventCenter.Raise("Form Load Stage " + err.Message, "Exception at FormLoad");
            }

            // This sits outside the try, so the summary refreshes even when loading fails partway.
            UpdateSummarize();
        }
    }
}
