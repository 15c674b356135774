/*
 * Builds and drives a monitoring form for one sensor module, taking its layout from the module ID
 * string in uiCtrl.ID and the protocol number in gIO.useProtocol. The constructor adds the
 * designer-independent controls: DIP switch, configuration, Wi-Fi or BLE, watchdog, logger, event
 * log and summary. After that, either RunModel loops or RunMonitor runs one pass per call, and
 * each pass reads the DIP switches when present, reads every analog channel into its text box,
 * updates alarms and digital outputs, then refreshes the logger and watchdog. The Ch* fields map
 * each quantity to the channel number sent to AIProtocol, and they must be set before polling
 * starts. EventCenter callbacks route configuration events to the event log, the status bar or
 * message boxes, but only once activated is true; the shared state is gIO, runFlag and activated.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
    public partial class frmDLW102x : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// RunMonitor reports its progress through gIO.updateFinished, not through this field.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Tick count taken at the start of each RunMonitor pass. When runFlag is false it is not
        /// reset, so RunMonitor's return value then measures from the last pass that did run, or
        /// from zero.
        /// </summary>
        double startLoopTime = 0;
        public bool canShutdown = false;
        public bool gotFocus = false;
        byte useTT = 0;
        byte useFF = 0;
        bool hasWDT = false;
        bool multiTypeCode = false;
        short useDataFormat=0;
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        bool frmActivated = false;
        bool activated = false;
        bool runFlag = false;
        bool OfflineFlag = false;
        bool supportParity = true;
        bool supportDelay = true;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = true;
        bool editable = false;

        
        /// <summary>
        /// Default channel numbers passed to AIProtocol for each quantity. The constructor and
        /// ConfigID overwrite them per module ID; for example, ChHumid is 6 here, 5 for a DLW1100
        /// and 2 for a DLW1243.
        /// </summary>
        private Int16 ChWindSpeed = 0;
        private Int16 ChWindDirect = 1;
        private Int16 ChATM = 2;   
        private Int16 ChCO = 3;   
        private Int16 ChCO2 = 4;   
        private Int16 ChPM25 = 5;
        private Int16 ChHumid = 6;   
        private Int16 ChTempC = 7;   
        private Int16 ChTempF = 8;   
        private Int16 ChDewC = 9;   
        private Int16 ChDewF = 10;
        private Int16 ChLux = 19;
        private Int16 ChAlti = 20;
        private Int16 ChPM1 = 11;
        private Int16 ChPM10 = 12;
        private Int16 ChPCnt0 = 13;
        private Int16 ChPCnt1 = 14;
        private Int16 ChPCnt2 = 15;
        private Int16 ChPCnt3 = 16;
        private Int16 ChPCnt4 = 17;
        private Int16 ChPCnt5 = 18;
        private uint OffLineDO = 0;
        byte[] doBit = new byte[4];
        UInt16 powerONValue = 0;
        UInt16 safeValue = 0;
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];
        bool useDegreeF = false;
        /// <summary>
        /// Ten slots, but only indices 0 to 3 are ever created and written: one label beside each
        /// of the four DIP switches.
        /// </summary>
        Label[] lbBit = new System.Windows.Forms.Label[10];

        bool hasDipSW = true;
        /// <summary>
        /// Filled by dipSW.UpdateDipSwich; entries 0 to 3 are compared with 1 to choose each switch
        /// label's text.
        /// </summary>
        byte[] dipArray = new byte[16];
        /// <summary>
        /// Filled by reference on each DIP switch read; hardwareConfig is then passed on to
        /// ioConfig.UpdateHardwareConfigUI.
        /// </summary>
        int hardwareAddress = 0;
        bool hardwareConfig = false;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        bool preSoftwareFlag = false;
        int updateCount = 0;
        bool keyPressed = false;
        /// <summary>
        /// InitializeComponent must run first because every later step positions or adds to
        /// designer controls such as lbBase and tabAI. gIO is assigned before uiCtrl is built from
        /// it. Anything that throws inside the try is reported through EventCenter, and the
        /// controls after the failing step are then left uncreated.
        /// </summary>
        public frmDLW102x(CIO io,bool ifOffline)
        {
            InitializeComponent();

            // Name and version of the running assembly are kept in public fields for other code to
            // read.
            System.Reflection.Assembly curAssem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName curAssemName = curAssem.GetName();
            assemName = curAssemName.Name;
            assemVer = curAssemName.Version.ToString();

            canShutdown = false;
			gIO=io;
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);

            // Protocol change notifications are subscribed only when io.needShow is set.
            if (io.needShow)
            {
                EventCenter.ProtocolChangedEvent += new LANNOTRA.EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }		
			try
			{
                activated = false;

                // Configuration and exception events are subscribed only when gIO.doModel is set;
                // both handlers ignore events until activated is true.
                if (gIO.doModel)
                {
                    LANNOTRA.EventCenter.doConfigEvent += new LANNOTRA.EventCenter.ConfigEventHandler(OnConfigEvent);
                    LANNOTRA.EventCenter.ExceptionEvent += new LANNOTRA.EventCenter.ExceptionHandler(OnExceptionMessage);
                }                
 
                OfflineFlag = ifOffline;

				//Add Control
                if (uiCtrl.ID.IndexOf("DLW") < 0)
                {
                    // Only IDs without "DLW" get the DIP switch control, with a fixed base address
                    // of 128 stored in gIO.hardwareBaseAA. The polling code reads dipSW and lbBit
                    // under the same ID test, so DLW modules never touch these objects.
                    lbBase.Text = "Base = 128";
                    gIO.hardwareBaseAA = 128;
                    dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
                    this.tbConfiguration.Controls.Add(dipSW);
                    dipSW.Left = this.tbConfiguration.Width - dipSW.Width;

                    // One label per switch, placed at the switch's vertical position from
                    // SwitchLocation(i) and at lbBase's horizontal position. The polling code
                    // fills the text.
                    for (int i = 0; i < 4; i++)
                    {
                        lbBit[i] = new System.Windows.Forms.Label();
                        lbBit[i].Size = lbBase.Size;
                        this.tbConfiguration.Controls.Add(lbBit[i]);
                        lbBit[i].Location = new System.Drawing.Point(lbBase.Left, dipSW.SwitchLocation(i));
                    }
                }
                else
                {
                    // DLW IDs get no DIP switch, so the base label is hidden.
                    lbBase.Visible = false;
                }
                

                // For DLW1023 the channel numbers are the same as the field defaults. Tab index 5
                // is removed by position, so this depends on the designer's tab order, and it
                // shifts every later tab down by one.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    ChWindSpeed = 0;
                    ChWindDirect = 1;
                    ChATM = 2;
                    ChCO = 3;
                    ChCO2 = 4;
                    ChPM25 = 5;
                    ChHumid = 6;
                    ChTempC = 7;
                    ChTempF = 8;
                    ChDewC = 9;
                    ChDewF = 10;
                    ChLux = 19;
                    ChAlti = 20;
                    ChPM1 = 11;
                    ChPM10 = 12;
                    ChPCnt0 = 13;
                    ChPCnt1 = 14;
                    ChPCnt2 = 15;
                    ChPCnt3 = 16;
                    ChPCnt4 = 17;
                    ChPCnt5 = 18;
                    tabAI.TabPages.RemoveAt(5);
                }

                // Cleared before it is passed into the ConfigCtrl constructor below.
                supportModuleTypeCode = false;

                    // With protocol 2, a Wi-Fi or BLE control goes on the first tab, chosen by
                    // "WF" or "BLE" in the ID, and ioConfig is not created. The polling code calls
                    // ioConfig only when the protocol is not 2.
                    if (gIO.useProtocol == 2)
                    {
                        if (uiCtrl.ID.IndexOf("WF") >= 0)
                        {
                            wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                            this.tabAI.TabPages[0].Controls.Add(wifiCtrl);
                            wifiCtrl.LoadConfig();
                        }
                        else if (uiCtrl.ID.IndexOf("BLE") >= 0)
                        {
                            ble = new bleCtrl(gIO, OfflineFlag);
                            this.tabAI.TabPages[0].Controls.Add(ble);
                            this.btnSetting.Visible = false;
                            if (wifiCtrl != null)
                                wifiCtrl.LoadConfig();
                        }
                    }
                    else
                    {
                        // For every protocol other than 2, the general configuration control takes
                        // the first tab, built with the support flags set above.
                        ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                        this.tabAI.TabPages[0].Controls.Add(ioConfig);
                    }
           
                // The watchdog tab is found by name because earlier RemoveAt calls shift the
                // indexes. If no tab is named tbWDT, wdtIndex ends equal to the tab count, the
                // indexer throws, and the catch below reports it.
                wdt = new WDTCtrl(gIO, OfflineFlag);
                int wdtIndex = 0;
                foreach (TabPage t in tabAI.TabPages)
                {
                    if (t.Name == "tbWDT")
                    {
                        break;
                    }
                    wdtIndex++;
                }

				this.tabAI.TabPages[wdtIndex].Controls.Add(wdt);
                wdt.Top = 0;

                // The logger, event log and summary controls are created here; the event log and
                // summary are sized to their host tab pages.
                log = new logCtrl(gIO, OfflineFlag);

                this.tbLogger.Controls.Add(log);
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
			{
                // The exception message is raised with "Init UI failed" as its source text; the
                // form still opens with whatever was built before the failure.
                EventCenter.Raise(ex.Message, "Init UI failed ");
			}
		}
        
        /// <summary>
        /// Acts only for remote IO and only after activated is true. The new protocol is stored in
        /// gIO before Utility.LoadIOBasicInfo runs, so the reload sees it. Values below 1 clear
        /// hasDCONCmdList; any other value clears hasModCmdList.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
                if (activated)
                {
                    gIO.useProtocol = (short)protocol;
                    if (gIO.useProtocol < 1)
                        gIO.hasDCONCmdList = false;
                    else
                        gIO.hasModCmdList = false;
                    Utility.LoadIOBasicInfo(ref gIO);
                    UIRefresh();
                }
            }
        }

        /// <summary>
        /// Builds the same per-module layout as the constructor, but always creates the DIP switch.
        /// It also handles DLW1100 and DLW1243 channel maps, and removes the first tab for protocol
        /// 2 when the ID has neither "WF" nor "BLE". It does not create the event log or summary
        /// controls.
        /// </summary>
        private void ConfigID()
        {
            lbBase.Text = "Base = 128";
            gIO.hardwareBaseAA = 128;
            dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
            this.tbConfiguration.Controls.Add(dipSW);
            dipSW.Left = this.tbConfiguration.Width - dipSW.Width;

            for (int i = 0; i < 4; i++)
            {
                lbBit[i] = new System.Windows.Forms.Label();
                lbBit[i].Size = lbBase.Size;
                this.tbConfiguration.Controls.Add(lbBit[i]);
                lbBit[i].Location = new System.Drawing.Point(lbBase.Left, dipSW.SwitchLocation(i));
            }

            // DLW1100 moves humidity, temperature and dew point down one channel (ChHumid 5,
            // ChTempC 6, ChDewF 9); ChPM25, ChLux and the other channels keep their defaults. It
            // then removes tab 5 by position.
            if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
            {
                ChWindSpeed = 0;
                ChWindDirect = 1;
                ChATM = 2;
                ChCO = 3;
                ChCO2 = 4;
                ChHumid = 5;
                ChTempC = 6;
                ChTempF = 7;
                ChDewC = 8;
                ChDewF = 9;
                tabAI.TabPages.RemoveAt(5);
            }
            else if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                ChWindSpeed = 0;
                ChWindDirect = 1;
                ChHumid = 2;
                ChTempC = 3;
                ChTempF = 4;
                ChDewC = 5;
                ChDewF = 6;

                lbCO.Visible = false;
                lbATM.Visible = false;
                lbCO2.Visible = false;
                txtAIATM.Visible = false;
                txtAIRain.Visible = false;
                txtAIAccuRain.Visible = false;
                txtCOOffset.Visible = false;
                txtATMOffset.Visible = false;
                txtCO2Offset.Visible = false;
                btnATM_Up_Offset.Visible = false;
                btnCO_Up_Offset.Visible = false;
                btnCO2Up.Visible = false;
                btnATM_Down_Offset.Visible= false;
                btnCO_Down_Offset.Visible= false;
                btnCO2Down.Visible = false;
                lbHAlarmATM.Visible= false;
                lbHAlarmCO.Visible= false;
                lbHAlarmCO2.Visible= false;
                btnHClearATM.Visible= false;
                btnHClearCO.Visible= false;
                btnHClearCO2.Visible= false;
                lbATMAlm.Visible= false;
                lbCOAlm.Visible= false;
                lbCO2Alm.Visible= false;
                cboModeATM.Visible= false;
                cboModeCO.Visible= false;
                cboModeCO2.Visible= false;
                txtHLimitATM.Visible= false;
                txtHLimitCO.Visible= false;
                txtHLimitCO2.Visible= false;
            }

            supportModuleTypeCode = false;

            if (gIO.useProtocol == 2)
            {
                if (uiCtrl.ID.IndexOf("WF") >= 0)
                {
                    wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                    this.tabAI.TabPages[0].Controls.Add(wifiCtrl);
                    wifiCtrl.LoadConfig();
                }
                else if (uiCtrl.ID.IndexOf("BLE") >= 0)
                {
                    ble = new bleCtrl(gIO, OfflineFlag);
                    this.tabAI.TabPages[0].Controls.Add(ble);
                    this.btnSetting.Visible = false;
                }
                else
                    this.tabAI.TabPages.RemoveAt(0);
            }
            else
            {
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                this.tabAI.TabPages[0].Controls.Add(ioConfig);
            }

            wdt = new WDTCtrl(gIO, OfflineFlag);
            int wdtIndex = 0;
            foreach (TabPage t in tabAI.TabPages)
            {
                if (t.Name == "tbWDT")
                {
                    break;
                }
                wdtIndex++;
            }

            this.tabAI.TabPages[wdtIndex].Controls.Add(wdt);
            wdt.Top = 0;

            log = new logCtrl(gIO, OfflineFlag);

            this.tbLogger.Controls.Add(log);
        }

        /// <summary>
        /// Blocking loop on the calling thread that repeats one monitoring pass for as long as
        /// runFlag stays true. Thread.Sleep(5) plus Application.DoEvents keeps the form responsive
        /// and lets handlers run, including OnConfigEvent grade 2, which clears runFlag and ends
        /// the loop. The stage values are reused (0 and 1 are set both in the DIP block and after
        /// ReadAI), so the reported step narrows the failure only together with the message.
        /// </summary>
        private void RunModel()
        {
            int stage = 0;

            // Index i labels switch i: a value of 1 selects the text from this array, anything
            // else selects the matching hardwarestrConfiguration entry. For example, dipArray[2]
            // == 1 shows "AA = Base + 16", otherwise "AA = Base". Only entries 0 to 3 are filled.
            String[] DipstrConfiguration = new String[10];        
            String[] hardwarestrConfiguration = new String[10];

            DipstrConfiguration[0] = "DCON";
            DipstrConfiguration[1] = "Software Configuration";
            DipstrConfiguration[2] = "AA = Base + 16";
            DipstrConfiguration[3] = "INIT True";

            hardwarestrConfiguration[0] = "Modbus RTU";
            hardwarestrConfiguration[1] = "Hardware Configuration";
            hardwarestrConfiguration[2] = "AA = Base";
            hardwarestrConfiguration[3] = "INIT False";

            bool findIO = false;

            while (runFlag)
            {
                try
                {
                    // The DIP block runs only where the constructor created dipSW, lbBit and
                    // ioConfig: protocol not 2 and an ID without "DLW".
                    if (gIO.useProtocol != 2)
                    {
                        if (uiCtrl.ID.IndexOf("DLW") < 0)
                        {
                            stage = 0;
                            dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref findIO);
                            stage = 1;

                            ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                            stage = 101;
                            if (dipArray[3] == 1)
                                lbBit[3].Text = DipstrConfiguration[3];
                            else
                                lbBit[3].Text = hardwarestrConfiguration[3];

                            if (dipArray[2] == 1)
                                lbBit[2].Text = DipstrConfiguration[2];
                            else
                                lbBit[2].Text = hardwarestrConfiguration[2];

                            if (dipArray[1] == 1)
                                lbBit[1].Text = DipstrConfiguration[1];
                            else
                                lbBit[1].Text = hardwarestrConfiguration[1];

                            if (dipArray[0] == 1)
                                lbBit[0].Text = DipstrConfiguration[0];
                            else
                                lbBit[0].Text = hardwarestrConfiguration[0];
                        }
                    }

                    // Order within a pass: analog readings, then alarm and digital output updates,
                    // then logger status, then watchdog.
                    ReadAI();
                    stage = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    stage = 1;

                    log.UpdateLogStatus();
                    stage = 2;
                    wdt.UpdateWDT();
                    stage = 3;
                    Thread.Sleep(5);
                    Application.DoEvents();


                }
                catch (System.Exception err)
                {
                    // Errors are shown in the status bar and the loop continues with the next
                    // pass.
                    statusBar.Text = "RunMonitor Exception at step  " + stage.ToString() + "  " + err.Message;
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Runs a single monitoring pass for a caller that drives polling itself, and returns the
        /// elapsed ticks as a uint. gIO.updateFinished is false only while a pass is in progress.
        /// gIO.hasFinishFirstUpdate is set on every call, even when runFlag is false. For example,
        /// a start of 1000 ticks and an end of 1042 gives oneLoopTime 42. The return value comes
        /// from a second GetTicks call, so it can be slightly larger.
        /// </summary>
        public uint RunMonitor()
        {
            int stage = 0;

            String[] DipstrConfiguration = new String[10];
            String[] hardwarestrConfiguration = new String[10];

            DipstrConfiguration[0] = "DCON";
            DipstrConfiguration[1] = "Software Configuration";
            DipstrConfiguration[2] = "AA = Base + 16";
            DipstrConfiguration[3] = "INIT True";

            hardwarestrConfiguration[0] = "Modbus RTU";
            hardwarestrConfiguration[1] = "Hardware Configuration";
            hardwarestrConfiguration[2] = "AA = Base";
            hardwarestrConfiguration[3] = "INIT False";

            bool findIO = false;

            if (runFlag)
            {
                // The start tick is taken before updateFinished is cleared, so oneLoopTime covers
                // the whole pass.
                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
                try
                {
                    if (gIO.useProtocol != 2)
                    {
                        if (uiCtrl.ID.IndexOf("DLW") < 0)
                          {
                            stage = 0;
                            dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref findIO);
                            stage = 1;

                            ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                            stage = 101;
                            if (dipArray[3] == 1)
                                lbBit[3].Text = DipstrConfiguration[3];
                            else
                                lbBit[3].Text = hardwarestrConfiguration[3];

                            if (dipArray[2] == 1)
                                lbBit[2].Text = DipstrConfiguration[2];
                            else
                                lbBit[2].Text = hardwarestrConfiguration[2];

                            if (dipArray[1] == 1)
                                lbBit[1].Text = DipstrConfiguration[1];
                            else
                                lbBit[1].Text = hardwarestrConfiguration[1];

                            if (dipArray[0] == 1)
                                lbBit[0].Text = DipstrConfiguration[0];
                            else
                                lbBit[0].Text = hardwarestrConfiguration[0];
                        }
                    }

                    ReadAI();
                    stage = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    stage = 1;

                    log.UpdateLogStatus();
                    stage = 2;
                    wdt.UpdateWDT();
                    stage = 3;
                    // The 5 ms pause applies only in offline mode; online passes return without
                    // sleeping.
                    if (gIO.isOffline)
                        Thread.Sleep(5);


                }
                catch (System.Exception err)
                {
                    // The catch does not rethrow, so the lines after it still record the loop time
                    // and set updateFinished back to true.
                    statusBar.Text = "RunMonitor Exception at step  " + stage.ToString() + "  " + err.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                // When monitoring is stopped, updateFinished is still set to true, so callers see
                // no pass in progress.
                gIO.updateFinished = true;
            }
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Shown only after activation. exceptionSource goes in as the message box text and msg as
        /// its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Dispatches on grade, and only once activated is true; grades with no case, and grade 6,
        /// do nothing. Grades 0 and 4 go to the status bar without a dialog. Grade 2 also stops
        /// monitoring and closes the form. The other listed grades show a message box and write to
        /// the event log, using a fixed Var message for grades 3, 5, 7 and 8.
        /// </summary>
        public void OnConfigEvent(int grade, String title, String message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Titles containing the under-range, exceed-range or host WDT timeout
                        // texts are kept out of the event log, but they still reach the status bar
                        // below. Grade 0 also refreshes the summary.
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0)
                            summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        Application.DoEvents();
                        break;

                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo,message);
                        // runFlag is cleared before Close so that RunModel exits its loop and
                        // later RunMonitor calls do no work.
                        runFlag = false;
                        Close();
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

                    case 6:
                        break;


                }
            }


        }

        // transfer config from outside
        void LoadConfig(CIO io)
        {
            // Replaces the shared IO object, then keeps the low two bits of FF as the data format;
            // for example, FF 0x06 gives 2. Alarm settings are then loaded.
            gIO = io;
            int useprotocol = 0;
            if (gIO.isRemote)
                useprotocol = gIO.wantSetProtocol;
            else
                useprotocol = gIO.useProtocol;

            useDataFormat = (Int16)(gIO.FF & 0x03);

            GetAlarmConfig();
        }

        /// <summary>
        /// Reads each channel through AIProtocol, sharing one CmdDebug object and one pair of
        /// output variables across all reads. Each text box gets either the new value or "Error",
        /// never an older reading. For protocol values above 0, readings are divided by 100 before
        /// formatting; for example, 2534 becomes 25.34 and is then passed to Utility.Float2Str with
        /// 3 and 2.
        /// </summary>
        private void ReadAI()
        {

            Int16 error_Code = -1;
            Int16 format = 0x0;
            Single fData =0;
            Int16 intData =0;
            CmdDebug dbg = new CmdDebug("ReadAI");
            // unsignedData is set before every read because dbg is shared. It is true for wind,
            // light, PM and particle counts, and false for humidity, temperature, dew point and
            // altitude.
            dbg.unsignedData = true;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChWindSpeed,
                format,
                14,
                ref fData,
                ref  intData);

            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAIWindSp.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAIWindSp.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAIWindSp.Text = "Error";

            dbg.unsignedData = true;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChWindDirect,
                format,
                14,
                ref fData,
                ref  intData);
            // Wind direction is shown as read, with no division by 100 for any protocol.
            if ((error_Code == 0))
                txtAIWindDir.Text = fData.ToString();
            else
                txtAIWindDir.Text = "Error";


            // The ATM, CO and CO2 channels are read only for DLW1023; the CO value is shown in
            // txtAIRain and the CO2 value in txtAIAccuRain.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                    ChATM,
                    format,
                    14,
                    ref fData,
                    ref  intData);
                if ((error_Code == 0))
                    txtAIATM.Text = fData.ToString();
                else
                    txtAIATM.Text = "Error";
            }

            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                    ChCO,
                    format,
                    14,
                    ref fData,
                    ref  intData);
                if ((error_Code == 0))
                    txtAIRain.Text = fData.ToString();
                else
                    txtAIRain.Text = "Error";
            }

            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                    ChCO2,
                    format,
                    14,
                    ref fData,
                    ref  intData);
                if ((error_Code == 0))
                    txtAIAccuRain.Text = fData.ToString();
                else
                    txtAIAccuRain.Text = "Error";
            }

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChHumid,
                format,
                14,
                ref fData,
                ref  intData);
            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAIHumid.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAIHumid.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAIHumid.Text = "Error";

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChTempC,
                format,
                14,
                ref fData,
                ref  intData);
            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAITempC.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAITempC.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAITempC.Text = "Error";

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChDewC,
                format,
                14,
                ref fData,
                ref  intData);
            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAIDewC.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAIDewC.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAIDewC.Text = "Error";

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChTempF,
                format,
                14,
                ref fData,
                ref  intData);
            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAITempF.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAITempF.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAITempF.Text = "Error";

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAI(gIO, ref dbg,
                ChDewF,
                format,
                14,
                ref fData,
                ref  intData);
            if ((error_Code == 0))
            {
                if (gIO.useProtocol > 0)
                    txtAIDewF.Text = Utility.Float2Str(fData / 100, 3, 2);
                else
                    txtAIDewF.Text = Utility.Float2Str(fData, 3, 2);
            }
            else
                txtAIDewF.Text = "Error";

            // Ambient light and altitude are read for every module ID through separate AIProtocol
            // calls. Light comes back as an int, and altitude as a double formatted with
            // Utility.Double2Str using 4 and 1.
            int luxData = 0;
            double altitudeData = 0;
            dbg.unsignedData = true;
            error_Code = AIProtocol.ReadAmbientLight(gIO, ref dbg, ChLux, ref luxData);
            if ((error_Code == 0))
                txtAIAmbient.Text = luxData.ToString();
            else
                txtAIAmbient.Text = "Error";

            dbg.unsignedData = false;
            error_Code = AIProtocol.ReadAltitude(gIO, ref dbg, ChAlti, ref altitudeData);
            if ((error_Code == 0))
                txtAIAltitude.Text = Utility.Double2Str(altitudeData, 4, 1);
            else
                txtAIAltitude.Text = "Error";

            // The PM and particle count channels are read only for DLW1023, and shown without
            // scaling.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPM25, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtAIPM25.Text = fData.ToString();
                else
                    txtAIPM25.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPM1, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtAIPM1.Text = fData.ToString();
                else
                    txtAIPM1.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPM10, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtAIPM10.Text = fData.ToString();
                else
                    txtAIPM10.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt0, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt0.Text = fData.ToString();
                else
                    txtpCnt0.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt1, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt1.Text = fData.ToString();
                else
                    txtpCnt1.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt2, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt2.Text = fData.ToString();
                else
                    txtpCnt2.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt3, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt3.Text = fData.ToString();
                else
                    txtpCnt3.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt4, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt4.Text = fData.ToString();
                else
                    txtpCnt4.Text = "Error";

                dbg.unsignedData = true;
                error_Code = AIProtocol.ReadAI(gIO, ref dbg, ChPCnt5, format, 14, ref fData, ref intData);
                if ((error_Code == 0))
                    txtpCnt5.Text = fData.ToString();
                else
                    txtpCnt5.Text = "Error";
            }
        }

        /// <summary>
        /// Raises Var.waitFlag, then waits through Var.waitReady. The alarm configuration is
        /// written only if that returns true, and the flag is lowered either way.
        /// </summary>
        private void btnSetAlarm_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Keeps the Celsius and Fahrenheit mode boxes on the same index. Setting the partner's
        /// SelectedIndex fires its handler, which writes back the unchanged index, and a ComboBox
        /// raises SelectedIndexChanged only on a change, so the exchange stops after one round.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex;
        }

        private void cboModeTempF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex;      
        }

        /// <summary>
        /// The dew point pair is kept in step the same way as the temperature pair.
        /// </summary>
        private void cboModeDewC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex;   
        }

        private void cboModeDewF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex;   
        }
    }
}
