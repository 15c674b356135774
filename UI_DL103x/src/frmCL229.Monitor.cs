/*
 * Runs a monitor window for a multi-channel sensor module and its digital outputs. The constructor
 * builds the tab pages through ConfigID, based on the ID string in uiCtrl and on the protocol in
 * gIO. RunMonitor makes one polling pass and RunModel repeats the same pass while runFlag holds:
 * refresh the DIP-switch labels (CL IDs off Ethernet only), read every analog channel, refresh DO
 * or power-on/safe state, then the logger and watchdog. The activated flag gates the DO write
 * handler and the event handlers, while Var.waitFlag and Var.waitReady bracket user-started
 * writes. Every exit path clears runFlag before Close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Permissions;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {
        #region Fields

        // define what kind of mode support
        private bool supportParity = true;
        private bool supportDelay = true;
        private bool supportModbusEngineer = false;
        /// <summary>
        /// ConfigID sets this to false before building ConfigCtrl, so the initializer value never
        /// reaches ConfigCtrl.
        /// </summary>
        private bool supportModuleTypeCode = true;

        // utility variable
        private double startLoopTime = 0;
        /// <summary>
        /// RunMonitor updates gIO.updateFinished, not this field.
        /// </summary>
        public bool updateFinished = true;						// true if UI update thread finished
        public bool canShutdown = false;
        private bool editable = false;	// true if some field can be modified
        /// <summary>
        /// DO word kept for offline mode: WriteDOBit stores each composed value here, and
        /// GetAlarmDIOStatus reads it back instead of querying a device.
        /// </summary>
        private uint OffLineDO = 0;


        // runtime flag
        private bool runFlag = false;
        private bool OfflineFlag = false;
        public bool gotFocus = false;
        private byte useTT = 0;
        private byte useFF = 0;
        private bool hasWDT = false;
        private bool multiTypeCode = false;
        /// <summary>
        /// Set by LoadConfig from the low two bits of gIO.FF.
        /// </summary>
        private short useDataFormat = 0;

        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private bool frmActivated = false;

        /// <summary>
        /// False until the first GetAlarmDIOStatus completes, and cleared again while that method
        /// sets checkbox states; WriteDOBit, OnConfigEvent and OnExceptionMessage do nothing while
        /// it is false.
        /// </summary>
        private bool activated = false;


        /// <summary>
        /// Channel indices passed to AIProtocol.ReadAI; ReadAI does not read them in index order
        /// (TempF, 7, is read after DewC, 8), and each read is independent.
        /// </summary>
        private readonly short ChHCHO = 0;
        private readonly short ChTVOC = 1;
        private readonly short ChCO = 2;
        private readonly short ChCO2 = 3;
        private readonly short ChPM25 = 4;
        private readonly short ChHumid = 5;
        private readonly short ChTempC = 6;
        private readonly short ChTempF = 7;
        private readonly short ChDewC = 8;
        private readonly short ChDewF = 9;
        private readonly short ChPM1 = 10;
        private readonly short ChPM10 = 11;
        private readonly short ChPCnt0 = 12;
        private readonly short ChPCnt1 = 13;
        private readonly short ChPCnt2 = 14;
        private readonly short ChPCnt3 = 15;
        private readonly short ChPCnt4 = 16;
        private readonly short ChPCnt5 = 17;

        /// <summary>
        /// One entry per DO channel, entry i matching bit i of the DO word; GetAlarmDIOStatus fills
        /// it from the device and WriteDOBit edits one entry and rebuilds the word from all of
        /// them.
        /// </summary>
        private byte[] doBit = new byte[4];
        private ushort powerONValue = 0;
        private ushort safeValue = 0;
        private bool hasDipSW = true;

        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];

        /// <summary>
        /// Ten slots, but ConfigID creates only entries 0 to 3, and only for CL IDs on a
        /// non-Ethernet protocol; the monitor passes write just those four.
        /// </summary>
        private Label[] lbBit = new Label[10];

        /// <summary>
        /// Filled by dipSW.UpdateDipSwich; entries 0 to 3 choose the lbBit texts, where 1 picks the
        /// sItemNameT string and any other value the sItemNameF string.
        /// </summary>
        private byte[] dipArray = new byte[16];
        private int hardwareAddress = 0;
        private bool hardwareConfig = false;
        private int hardwareFormat = 0;
        private int hardwareTypeCode = 0;
        private bool enableSoftwareConfig = false;
        private bool preSoftwareFlag = false;
        private bool useDegreeF = false;

        private int updateCount = 0;
        private bool keyPressed = false;

        #endregion fields

        #region Construct and Initial

        /// <summary>
        /// gIO must be assigned before FormUICtrl is built, and ConfigID reads uiCtrl.ID, so the
        /// order here matters; OfflineFlag is also set before ConfigID because every child control
        /// receives it. An exception during setup is reported through EventCenter.Raise and does
        /// not propagate, which leaves the form partly built.
        /// </summary>
        public frmCL229(CIO io, bool ifOffline)
        {
            
            InitializeComponent();

            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = asm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();

            canShutdown = false;
            gIO = io;
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);

            if (io.needShow)
            {
                // Subscribed only when io.needShow is set.
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

            }
            try
            {
                activated = false;
                if (gIO.doModel)
                {
                    // Both handlers are attached only for doModel, and each checks activated
                    // before it shows anything.
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }

                OfflineFlag = ifOffline;
                ConfigID();

                // Created after ConfigID and sized to fill its tab page.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);

            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Init UI failed ");
            }



        }

        void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {

            }
        }

        /// <summary>
        /// Builds the controls in the tabs. Substring checks on uiCtrl.ID choose the layout: "CL"
        /// hides DO channels 1 to 3 and, off Ethernet, adds the DIP-switch view; "WF" and "BLE"
        /// pick the Ethernet settings page. For IDs without "CL", or on Ethernet, dipSW and lbBit
        /// stay unset, so the monitor passes must not touch them in those cases.
        /// </summary>
        private void ConfigID()
        {
            int i;

            if (uiCtrl.ID.IndexOf("CL") >= 0)
            {
                this.cKDO1.Visible = false;
                this.cKDO2.Visible = false;
                this.cKDO3.Visible = false;

                if (gIO.useProtocol == EnumProtocol.Ethernet)
                {
                    lbBase.Visible = false;
                }
                else
                {
                    // gIO.hardwareBaseAA takes the same 128 that the label shows.
                    lbBase.Text = "Base = 128";
                    gIO.hardwareBaseAA = 128;
                    // Placed just below lbBase and right-aligned on the configuration tab.
                    dipSW = new dipSwCtrl(
                         gIO,
                    OfflineFlag, 
                    lbBase.Top + lbBase.Height, 
                    4, 
                    Color.Red, 
                    true
                    );
                    this.tbConfiguration.Controls.Add(dipSW);
                    dipSW.Left = this.tbConfiguration.Width - dipSW.Width;

                    // One label per switch, put at the vertical position dipSW.SwitchLocation
                    // reports, so label i sits beside switch i and RunMonitor can write its
                    // meaning there.
                    for (i = 0; i < 4; i++)
                    {
                        lbBit[i] = new Label();
                        lbBit[i].Size = lbBase.Size;
                        tbConfiguration.Controls.Add(lbBit[i]);
                        lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
                    }
                }

                

            }


            supportModuleTypeCode = false;

            //update Configuration Tab Page
            if (gIO.useProtocol == EnumProtocol.Ethernet)
            {
                // On Ethernet, ioConfig is never created; btnSetting_Click and the monitor passes
                // use it only off Ethernet.
                if (uiCtrl.ID.IndexOf("WF") >= 0)
                {
                    wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                    tabAI.TabPages[0].Controls.Add(wifiCtrl);
                    wifiCtrl.LoadConfig();
                }
                else if(uiCtrl.ID.IndexOf("BLE") >= 0)
                {
                    ble = new bleCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[0].Controls.Add(ble);
                    // BLE settings live in bleCtrl, so the shared settings button is hidden.
                    btnSetting.Visible = false;
                }
                else
                {
                    // Removing page 0 shifts every later page down by one, which is why the
                    // watchdog page is found by name below rather than by a fixed index.
                    tabAI.TabPages.RemoveAt(0);
                }

            }
            else
            {
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tabAI.TabPages[0].Controls.Add(ioConfig);
            }

            //update Watchdog Tab Page

            wdt = new WDTCtrl(gIO, OfflineFlag);
            // If no page is named tbWDT, pageIndex ends equal to the page count and the indexer
            // below throws; the constructor's catch then reports it, and the logger control is not
            // created.
            int pageIndex = 0;
            foreach (TabPage tb in tabAI.TabPages)
            {
                if (tb.Name == "tbWDT")
                {
                    break;
                }
                pageIndex++;
            }

            tabAI.TabPages[pageIndex].Controls.Add(wdt);
            wdt.Top = 0;


            //update Logger Tab Page
            log = new logCtrl(gIO, OfflineFlag);
            tbLogger.Controls.Add(log);
        }


        #endregion Construct and Initial

        #region Component

        #region DIO

        /// <summary>
        /// The radio buttons choose the view. In DO mode, the power-on and safe-value buttons are
        /// enabled and live DO state is read. In power-on or safe mode, those buttons are disabled
        /// and the stored configuration is read instead. With no radio checked, live state is read
        /// and the buttons keep their last state.
        /// </summary>
        public void UpdateAlarmDO()
        {

            if (rdo_DO.Checked) //DO
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;

                GetAlarmDIOStatus();

            }
            else if (rdo_PO.Checked || rdo_SA.Checked) // Power-On or Safe
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;


                GetPowerOnSafeConfig();

            }
            else
            {

                GetAlarmDIOStatus();
            }

        }

        //Read DO Status and DIO Alarm Status
        public short GetAlarmDIOStatus()
        {
            // Maps channel j to its checkbox; only uiCtrl.DOCh entries are used, and both this
            // array and doBit hold four, so DOCh must not exceed 4.
            CheckBox[] DOCtrl = { cKDO0, cKDO1, cKDO2, cKDO3 };
            short ret = 0;
            short dio = 0;
            short dido = 0;
            short diff = 0;

            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");
            activated = false;
            // Offline, the last value written by WriteDOBit stands in for the device reading, and
            // the call counts as a success.
            if (gIO.isOffline)
            {
                dido = (short)OffLineDO;
                ret = 0;
            }
            else
                ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref dio, ref dido, ref diff);
            // On a failed read the checkboxes keep their old state, but activated still becomes
            // true, and the protocol return code is passed back.
            if (ret == 0)
            {
                // Splits the DO word into doBit, one entry per channel, then copies each bit to
                // its checkbox.
                Protocol.toBinary((ushort)dido, uiCtrl.DOCh, doBit);
                for (int j = 0; j < uiCtrl.DOCh; j++)
                {
                    if (doBit[j] == 1)
                    {
                        DOCtrl[j].Checked = true;
                    }
                    else
                    {
                        DOCtrl[j].Checked = false;
                    }
                }

            }
            activated = true;
            return ret;
        }

        /// <summary>
        /// Writes one DO channel from a checkbox. The channel number comes from the sender's Tag,
        /// which must parse as Int16 or Parse throws here. The write happens only when activated is
        /// set, Var.waitReady reports ready, panelDO is enabled and DO mode is selected.
        /// </summary>
        private void WriteDOBit(object sender, EventArgs e)
        {
            short ch = 0;
            CheckBox[] DOCtrl = { cKDO0, cKDO1, cKDO2, cKDO3 };
            if (activated)
            {
                ch = Int16.Parse(((sender as CheckBox).Tag).ToString());
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked)
                        {
                            short ret = 0;
                            CmdDebug cmd = new CmdDebug("");
                            cmd = new CmdDebug("AI_DOOutput");
                            short value = 0;

                            // Updates the cached bit, then rebuilds the whole word from all
                            // channels. Example: doBit {1,0,1,0}, DOCh 4, channel 1 checked gives
                            // doBit {1,1,1,0} and value 1+2+4 = 7.
                            if (DOCtrl[ch].Checked) doBit[ch] = 1; else doBit[ch] = 0;
                            for (int i = 0; i < uiCtrl.DOCh; i++)
                                value += (short)(doBit[i] << i);
                            // A nonzero protocol writes just this channel and its bit; protocol 0
                            // sends the full word with channel -1.
                            if (gIO.useProtocol > 0)
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmd, ch, doBit[ch]);
                            else
                            {
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, value);
                            }
                            // Keeps the offline view consistent, so the next GetAlarmDIOStatus
                            // shows what was just written.
                            if (gIO.isOffline) OffLineDO = (ushort)value;
                        }

                    }
                }
                // Cleared whether or not the write ran, so the wait flag is not left set.
                Var.waitFlag = false;
            }

        }

        #endregion DIO
        #endregion Component

        #region Thread


        /// <summary>
        /// Runs the monitor pass in a loop until runFlag is cleared, catching exceptions on each
        /// pass so one failure does not end the loop. step marks the stage that threw, but 0 and 1
        /// are used both in the DIP block and later, so the number alone is ambiguous.
        /// </summary>
        private void RunModel()
        {
            int step = 0;

            // Entry i is the text for DIP switch i when dipArray[i] is 1; sItemNameF holds the
            // text for the other position.
            string[] sItemNameT = new string[]{
                "DCON",  // software configuration
                "Software Configuration", //hardware configuration
                "AA = Base + 16", //AA=128+hardwareBaseAA
                "INIT True",// Hardware init mode
                };
            string[] sItemNameF = new string[]{
                "Modbus RTU",  // software configuration
                "Hardware Configuration", //hardware configuration
                "AA = Base",
                "INIT False"// Hardware init mode
                };
            bool softFunction = false;

            while (runFlag)
            {
                
                try
                {
                    
                    // The same condition under which ConfigID creates dipSW and lbBit, so both
                    // exist here.
                    if (uiCtrl.ID.IndexOf("CL") >= 0 && gIO.useProtocol != EnumProtocol.Ethernet)
                    {
                        step = 0;
                        dipSW.UpdateDipSwich(
                       dipArray,
                       ref hardwareAddress,
                       ref hardwareConfig,
                       ref hardwareFormat,
                       ref hardwareTypeCode,
                       ref softFunction
                       );
                        step = 1;
                        ioConfig.UpdateHardwareConfigUI(hardwareConfig);


                        step = 101;
                        if (dipArray[3] == 1) 
                            this.lbBit[3].Text = sItemNameT[3]; 
                        else 
                            this.lbBit[3].Text = sItemNameF[3];

                        if (dipArray[2] == 1) 
                            this.lbBit[2].Text = sItemNameT[2]; 
                        else 
                            this.lbBit[2].Text = sItemNameF[2];

                        if (dipArray[1] == 1) 
                            this.lbBit[1].Text = sItemNameT[1]; 
                        else 
                            this.lbBit[1].Text = sItemNameF[1];

                        if (dipArray[0] == 1) 
                            this.lbBit[0].Text = sItemNameT[0]; 
                        else 
                            this.lbBit[0].Text = sItemNameF[0];

                    }

                    #region Event Using AIReadAI
                    ReadAI();
                    #endregion AD


                    step = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();

                    

                    step = 1;
                    log.UpdateLogStatus();

                    step = 2;
                    wdt.UpdateWDT();

                    step = 3;
                   
                    // Sleeps briefly and pumps the calling thread's message queue each pass so the
                    // window keeps repainting and handling input.
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() +"  "+ e.Message;
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
            }
        }



        /// <summary>
        /// Makes one monitor pass when runFlag is set and returns its length in GetTicks units.
        /// When runFlag is clear it does no work, and startLoopTime keeps its previous value (0
        /// before any pass), so the return value is the time since the last pass started.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;

            string[] sItemNameT = new string[]{
                "DCON",  // software configuration
                "Software Configuration", //hardware configuration
                "AA = Base + 16", //AA=128+hardwareBaseAA
                "INIT True",// Hardware init mode
                };
            string[] sItemNameF = new string[]{
                "Modbus RTU",  // software configuration
                "Hardware Configuration", //hardware configuration
                "AA = Base",
                "INIT False"// Hardware init mode
                };
            bool softFunction = false;

            if (runFlag)
            {
                startLoopTime = gIO.GetTicks();
                // gIO.updateFinished stays false for the whole pass and is set true afterward,
                // even when the pass throws, because the catch does not rethrow.
                gIO.updateFinished = false;

                try
                {
                    
                    // Only CL IDs off Ethernet have dipSW, lbBit and the switch-driven labels.
                    if (uiCtrl.ID.IndexOf("CL") >= 0)
                    {
                        if (gIO.useProtocol != EnumProtocol.Ethernet)
                        {
                            
                            step = 0;
                            dipSW.UpdateDipSwich(
                           dipArray,
                           ref hardwareAddress,
                           ref hardwareConfig,
                           ref hardwareFormat,
                           ref hardwareTypeCode,
                           ref softFunction
                           );
                            step = 1;
                            ioConfig.UpdateHardwareConfigUI(hardwareConfig);

                            step = 101;
                            if (dipArray[3] == 1) this.lbBit[3].Text = sItemNameT[3]; else this.lbBit[3].Text = sItemNameF[3];
                            if (dipArray[2] == 1) this.lbBit[2].Text = sItemNameT[2]; else this.lbBit[2].Text = sItemNameF[2];
                            if (dipArray[1] == 1) this.lbBit[1].Text = sItemNameT[1]; else this.lbBit[1].Text = sItemNameF[1];
                            if (dipArray[0] == 1) this.lbBit[0].Text = sItemNameT[0]; else this.lbBit[0].Text = sItemNameF[0];

                        }

                    }

                    #region Event Using AIReadAI
                    ReadAI();
                    #endregion AD


                    step = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();

                    step = 1;
                    log.UpdateLogStatus();

                    step = 2;
                    wdt.UpdateWDT();

                    step = 3;
                    // The short sleep applies only offline, where reads return at once.
                    if (gIO.isOffline)
                        Thread.Sleep(5);

                }
                catch (Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() +"  "+ e.Message;
                }
                // Records this pass's length in gIO before marking it finished.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            // Set on every call, including when runFlag is clear.
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        #endregion Thread

        /// <summary>
        /// exceptionSource becomes the message text and msg the caption, following
        /// MessageBox.Show(text, caption).
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        #region Form Event

        /// <summary>
        /// Handles configuration events by grade. Grades 0 and 4 log (with three titles filtered
        /// out), update the status bar, and refresh the summary for grade 0 only. Grade 2 logs,
        /// notifies, then stops monitoring and closes the form. Grades 1, 3, 5, 7, 8 and 20 show a
        /// box and log the event. Any other grade is ignored, as is every event while activated is
        /// false.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {

                switch (grade)
                {
                    case 0: //information
                    case 4: //warning   
                        // Titles are matched by substring; matching events still reach the status
                        // bar but are kept out of the event log.
                        if (title.IndexOf("Analog Input Under Range") >= 0 ||
                              title.IndexOf("Analog Input Exceed Range") >= 0 ||
                              title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = (title + "==>" + message);
                        Application.DoEvents();
                        break;
                        
                    case 1: //error
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2: //Communication configuration changed information
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close so that RunModel leaves its loop and
                        // RunMonitor stops doing work.
                        runFlag = false;
                        Close();
                        break;
                    case 3: //Communication configuration  error
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;

                    case 5: //Hardware configuration changed information
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 7: //Hardware Init mode
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 8: //Software Configuration mode
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 20://Wifi error
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }
 
        /// <summary>
        /// Applies the settings page. On Ethernet only a WF ID does anything, through wifiCtrl. Off
        /// Ethernet, ioConfig writes the module config with forceTT 0 and may replace gIO through
        /// the ref argument: success reloads values from gIO, and failure closes the form.
        /// Exceptions go to EventCenter.Raise, and Var.waitFlag ends cleared on every path.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {

                    byte forceTT = 0;
                    short ret = 0;


                    

                    if (gIO.useProtocol == EnumProtocol.Ethernet)
                    {
                        if (uiCtrl.ID.IndexOf("WF") >= 0)
                        {
                            ret = wifiCtrl.UpdateWiFiConfig();
                        }
                        
                    }
                    else
                    {
                        ret = ioConfig.UpdateModuleConfig(ref gIO, forceTT);
                        
                        if (ret != EnumProtocolReturn.Succefully)
                        {
                            // Cleared before Close runs; the same flag is cleared again after the
                            // try block.
                            Var.waitFlag = false;
                            runFlag = false;
                            Close();
                        }
                        else
                        {
                            // update UI
                            LoadConfig(gIO);

                        }
                    }


                }
                catch (Exception ee)
                {
                    EventCenter.Raise(ee.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;

        }

        //load parameter from gIO
        private void LoadConfig(CIO io)
        {

            gIO = io;
            int useProtocol = 0;
            if (gIO.isRemote) useProtocol = gIO.wantSetProtocol;
            else useProtocol = gIO.useProtocol;

            // Keeps only the low two bits of FF, e.g. FF 0x06 gives 0x06 & 0x03 = 2.
            useDataFormat = (short)(gIO.FF & 0x03);

        }


        private void btnExit_Click(object sender, EventArgs e)
        {

            // Same order as the other exits: stop monitoring, then close.
            runFlag = false;
            Close();

        }

        /// <summary>
        /// Reads each channel in turn into its text box, sharing one cmd, value and status across
        /// all reads. A failed read shows "Error" rather than the stale value left by the previous
        /// channel. Every call passes errorCode 0 and the same constant 14.
        /// </summary>
        private void ReadAI()
        {
            short ret = -1;

            short errorCode = 0;
            float value = 0;
            short status = 0;

            CmdDebug cmd = new CmdDebug("ReadAI");

            //HCHO
            cmd.unsignedData = true;
            // The first thirteen reads (concentrations and counts) are unsigned; the last five
            // (humidity, temperatures and dew points) set unsignedData false and are read as
            // signed.
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChHCHO, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAIHCHO.Text = value.ToString();
            else
                this.txtAIHCHO.Text = "Error";


            //TVOC
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChTVOC, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAITVOC.Text = value.ToString();
            else
                this.txtAITVOC.Text = "Error";

            //CO
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChCO, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAICO.Text = value.ToString();
            else
                this.txtAICO.Text = "Error";


            //CO2
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChCO2, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAICO2.Text = value.ToString();
            else
                this.txtAICO2.Text = "Error";


            //PM25
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPM25, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAIPM25.Text = value.ToString();
            else
                this.txtAIPM25.Text = "Error";
            //PM1
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPM1, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAIPM1.Text = value.ToString();
            else
                this.txtAIPM1.Text = "Error";
            //PM10
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPM10, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtAIPM10.Text = value.ToString();
            else
                this.txtAIPM10.Text = "Error";

            //PCnt0
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt0, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt0.Text = value.ToString();
            else
                this.txtpCnt0.Text = "Error";
            //PCnt1
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt1, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt1.Text = value.ToString();
            else
                this.txtpCnt1.Text = "Error";
            //PCnt2
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt2, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt2.Text = value.ToString();
            else
                this.txtpCnt2.Text = "Error";
            //PCnt3
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt3, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt3.Text = value.ToString();
            else
                this.txtpCnt3.Text = "Error";
            //PCnt4
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt4, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt4.Text = value.ToString();
            else
                this.txtpCnt4.Text = "Error";
            //PCnt5
            cmd.unsignedData = true;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChPCnt5, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
                this.txtpCnt5.Text = value.ToString();
            else
                this.txtpCnt5.Text = "Error";



            //Humid
            cmd.unsignedData = false;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChHumid, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
            {
                // With a nonzero protocol the reading is scaled by 1/100, e.g. 2345 shows as
                // 23.45; protocol 0 shows the value unscaled. The temperature and dew-point reads
                // below follow the same rule.
                if (gIO.useProtocol > 0)
                    this.txtAIHumid.Text = Utility.Float2Str((value / 100f), 3, 2);
                else
                    this.txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
            }
            else
            {
                this.txtAIHumid.Text = "Error";
            }

            //Temp Degree C
            cmd.unsignedData = false;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChTempC, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
            {
                if (gIO.useProtocol > 0)
                    this.txtAITempC.Text = Utility.Float2Str((value / 100f), 3, 2);
                else
                    this.txtAITempC.Text = Utility.Float2Str(value, 3, 2);
            }
            else
            {
                this.txtAITempC.Text = "Error";
            }

            //Dewpoint Degree C
            cmd.unsignedData = false;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChDewC, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
            {
                if (gIO.useProtocol > 0)
                    this.txtAIDewC.Text = Utility.Float2Str((value / 100f), 3, 2);
                else
                    this.txtAIDewC.Text = Utility.Float2Str(value, 3, 2);

            }
            else
            {
                this.txtAIDewC.Text = "Error";
            }

            //Temp Degree F
            cmd.unsignedData = false;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChTempF, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
            {
                if (gIO.useProtocol > 0)
                    this.txtAITempF.Text = Utility.Float2Str((value / 100f), 3, 2);
                else
                    this.txtAITempF.Text = Utility.Float2Str(value, 3, 2);
            }
            else
            {
                this.txtAITempF.Text = "Error";
            }

            //Dewpoint Degree F
            cmd.unsignedData = false;
            ret = AIProtocol.ReadAI(gIO, ref cmd, ChDewF, errorCode, 14, ref value, ref status);
            if (ret == EnumProtocolReturn.Succefully)
            {
                if (gIO.useProtocol > 0)
                    this.txtAIDewF.Text = Utility.Float2Str((value / 100f), 3, 2);
                else
                    this.txtAIDewF.Text = Utility.Float2Str(value, 3, 2);

            }
            else
            {
                this.txtAIDewF.Text = "Error";
            }

        }

        #endregion

        /// <summary>
        /// Runs UpdateAlarmConfig only when Var.waitReady reports ready; the wait flag is cleared
        /// either way.
        /// </summary>
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

    }
}
