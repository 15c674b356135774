/*
 * Hosts a usbAICtrl on the first tab of a three-tab form, with an eventLog and a SummaryCtrl on
 * the other two. The constructor reads the assembly name and version, creates FormUICtrl, and
 * builds the layout. ConfigID then picks the channel type codes and adds the usbAICtrl, after
 * which the log and summary are created at their tab sizes. The host polls RunMonitor, which times
 * one UpdateAI pass and sets gIO flags around it. The first activation sets runFlag and activated,
 * which gate config and exception popups. Closing sets canShutdown only when gIO.updateFinished is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;


using LANNOTRA;

namespace LANNOTRA{
    public class frmUSB : System.Windows.Forms.Form {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer container when present, then lets the base form dispose itself and
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnFirmware;

        /// <summary>
        /// Puts the tab control on top, the Exit and Module Information buttons below it and the
        /// status bar at the bottom, then wires the Load, Activated, Closing and MouseMove
        /// handlers.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUSB));
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnFirmware = new System.Windows.Forms.Button();
            this.tabAI.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Location = new System.Drawing.Point(3, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(685, 653);
            this.tabAI.TabIndex = 229;
            // 
            // tbAI
            // 
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(677, 624);
            this.tbAI.Text = "Temperature";
            this.tbAI.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbAI_MouseMove);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(677, 624);
            this.tbEvent.Text = "Commands Debug Log  ";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(677, 624);
            this.tbSummary.Text = "Summary of Settings";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 662);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 26);
            this.btnExit.TabIndex = 231;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 694);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(691, 24);
            // 
            // btnFirmware
            // 
            this.btnFirmware.Location = new System.Drawing.Point(103, 662);
            this.btnFirmware.Name = "btnFirmware";
            this.btnFirmware.Size = new System.Drawing.Size(149, 26);
            this.btnFirmware.TabIndex = 233;
            this.btnFirmware.Text = "Module Information";          
            this.btnFirmware.Click += new System.EventHandler(this.btnFirmware_Click);
            // 
            // frmUSB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(691, 718);
            this.Controls.Add(this.btnFirmware);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.tabAI);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUSB";
            this.Text = "frmUSB";
            this.Load += new System.EventHandler(this.frmUSB_Load);
            this.Activated += new System.EventHandler(this.frmUSB_Activated);
            this.Closing +=new System.ComponentModel.CancelEventHandler(this.frmUSB_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmUSB_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region  build-in variables
        public CIO gIO;
        eventLog evLog;
        SummaryCtrl summary;
        FormUICtrl uiCtrl;
        usbAICtrl usbai;
        public bool updateFinished = true;
        double startLoopTime = 0;
        public bool canShutdown = false;
        public bool gotFocus = false;
        bool timerActived = false;
        bool frmActivated = false;
        bool activated = false;
        bool runFlag = false;
        bool OfflineFlag = false;

        /// <summary>
        /// These 256-entry code tables go to usbAICtrl; ConfigID may replace supportChannelTypeCode
        /// with a 12-entry table first.
        /// </summary>
        byte[] useChannelTypeCode = new byte[256];
        byte[] supportChannelTypeCode = new byte[256];
        bool supportParity = true, supportDelay = true, supportModbusEngineer = true, isMultiTypeCode = true;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        int updateCount = 0;
        bool keyPressed = false;
        #endregion
        public frmUSB(CIO io, bool ifOffline) {
            //GetAssemblyInfo
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            assemName = assemblyName.Name;
            assemVer = assemblyName.Version.ToString();

            canShutdown = false;
            gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
            OfflineFlag = ifOffline;
            InitializeComponent();

            // ConfigID reads uiCtrl.ID and adds to tbAI, so it must follow both the FormUICtrl
            // creation and InitializeComponent.
            this.ConfigID();            

            # region Log UI

            evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
            tbEvent.Controls.Add(evLog);
            
            # endregion 

            # region Summarary UI
            summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
            tbSummary.Controls.Add(summary);
            # endregion
        }
        
        /// <summary>
        /// Returns the ticks spent on one pass. gIO.updateFinished stays false during UpdateAI, so
        /// frmUSB_Closing can tell whether a pass is running.
        /// </summary>
        public UInt32 RunMonitor() {
            Int32 idx = 0;
            bool isDataOK;
            Byte updateDiagnositic = 0;

            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;

            

            usbai.UpdateAI();
            

            // oneLoopTime covers only UpdateAI, while the returned value also includes the
            // DoEvents message pump below.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;
            Application.DoEvents();

            gIO.hasFinishFirstUpdate = true;

            return (uint)(gIO.GetTicks() - startLoopTime);
             
        }

        private void frmUSB_Load(object sender, EventArgs e) {
            // Get All GUI Text
            uiCtrl.GetUIText();
            // Setting LangSaved before the save means later loads on the same CIO skip writing the
            // English UI text.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            // Load all GUI texts and fill controls
            uiCtrl.LoadUIText();

            // Display PortName on Form title
            this.Text = uiCtrl.ID + " [" + string.Format("{0}", gIO.uartPort.PortName) + "]";

            summary.UpdateSummarize();
            
        }               
        private void btnFirmware_Click(object sender, System.EventArgs e) {
            // {0:X4} pads to four hex digits, so a firmware value of 0x12 shows as "0012".
            MessageBox.Show(" Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]", gIO.module.ID);
        }
        private void ConfigID()
        {

            gIO.FF = 0;


            // An ID containing "2018" or "4018" gets 12 codes, 14 through 25: index 0 holds 14 and
            // index 11 holds 25. Any other ID keeps the 256-entry array.
            if (uiCtrl.ID.IndexOf("2018") >= 0 || uiCtrl.ID.IndexOf("4018") >= 0)
            {
                supportChannelTypeCode = new Byte[12];
                for (Int32 idx = 14; idx <= 25; idx++)
                {
                    supportChannelTypeCode[idx - 14] = (Byte)idx;
                }
            }

            usbai = new usbAICtrl(gIO, isMultiTypeCode, supportChannelTypeCode, useChannelTypeCode);
            this.tbAI.Controls.Add(usbai);
        }


        #region  Event Handler
        /// <summary>
        /// Does nothing until the first activation. Grades not listed in the switch are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message) {
            if (activated == false)
                return;

            switch (grade) {
                case 0:
                case 4:

                    #region  Redundant Config Event
                    // Range and watchdog events are dropped without touching the summary, log or
                    // status bar.
                    if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0) {

                        break;
                    }
                    #endregion
                    summary.UpdateSummarize();

                    evLog.OnMessage(title, message);
                    statusBar.Text = title + "==>" + message;
                    break;
                case 1:
                    MessageBox.Show(message, title);
                    evLog.OnMessage(title, message);
                    break;
                case 2:
                    evLog.OnMessage(title, message);
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    runFlag = false;
                    // Closing here runs frmUSB_Closing, which decides whether canShutdown is set.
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

                case 6:

                    MessageBox.Show(Var.msg_ZTConfigInfo, title);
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
            }
        }
        public void OnExceptionMessage(string exceptionSource, string msg) {


            if (activated == true) {
                // MessageBox.Show takes the text first, so exceptionSource becomes the body and
                // msg the caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }
        /// <summary>
        /// Execute calls this when show is false. The title is rewritten only for a remote CIO, but
        /// the summary is refreshed in every case.
        /// </summary>
        public void UIRefresh() {
            Byte channel;
            Byte par;

            if (true == gIO.isRemote) {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Runs only when useProtocol is below 1. It writes an INI file, named by
        /// Utility.ToIOParameter, into the search result path: a [SYSTEM] header, then [COMMENTS]
        /// with the comment lines, a TOTAL count, and one title=command line per offline command.
        /// </summary>
        public void SaveOffCmd() {
            
            if (gIO.useProtocol < 1) {


                String resultPath = Document.searchResultPath;
                String nameString = Utility.ToIOParameter(gIO) + ".ini";
                Log logOffCmd = new Log(resultPath, nameString);
                logOffCmd.OpenOverwrite("[SYSTEM]");

                List<String> cmdList = new List<String>();
                //Section:[COMMENTS]
                cmdList.Add("[COMMENTS]");
                foreach (String line in OffLineIO.INIComment) {
                    cmdList.Add(line);
                }
                // The count is written in hex, so 26 commands give TOTAL=1A.
                cmdList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                
                int idx = 0;
                foreach (String line in gIO.offlineCmdList) {
                    // offlineTitleList is read by position alongside offlineCmdList, so both lists
                    // must hold the same number of entries.
                    cmdList.Add(string.Format("{0}={1}", gIO.offlineTitleList[idx], line));
                    idx++;


                }

                logOffCmd.Overwrite(cmdList);


            }



        }
        #endregion

        #region build-in methods
        public void OnUpdateMessage(string msg) {
            statusBar.Text = msg;
        }
        public void UI_Activated() {
            // Restores a minimized or maximized window before bringing it to the front.
            if (this.WindowState != FormWindowState.Normal) {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            this.updateCount++;
            // gotFocus turns true once updateCount reaches 5, or sooner when Var.ui_activated was
            // set, for example by the mouse-move handlers below. Var.ui_activated is cleared so
            // that one move counts only once.
            if (this.updateCount >= 5 || keyPressed || Var.ui_activated) {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }
        #endregion

        #region Event Handlers
        private void btnExit_Click(object sender, EventArgs e) {
            runFlag = false;
            activated = false;
            this.Close();
        }
        /// <summary>
        /// Waits 100 ms so a running RunMonitor can finish. If gIO.updateFinished is still false,
        /// canShutdown stays false, and the close is not cancelled.
        /// </summary>
        private void frmUSB_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            this.runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            if (true == gIO.updateFinished) {
                gIO.quit = true;
                this.runFlag = false;
                activated = false;
                this.updateFinished = true;
                canShutdown = true;
            }
        }
        private void frmUSB_Activated(object sender, EventArgs e) {
            // Only the first activation raises OnActivateUIEvent and enables runFlag and
            // activated; later activations change nothing.
            if (!frmActivated) {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                runFlag = true;
                activated = true;
            }
        }

        private void frmUSB_MouseMove(object sender, MouseEventArgs e) {
            // Marks user interaction that UI_Activated reads when deciding gotFocus.
            Var.ui_activated = true;
        }

        private void tbAI_MouseMove(object sender, MouseEventArgs e) {
            Var.ui_activated = true;
        }
        #endregion





    }
}
