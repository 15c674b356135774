/*
 * Builds and runs a Windows Forms window that configures and monitors one analog input module
 * described by a CIO object. The constructor attaches EventCenter handlers and calls ConfigID,
 * which uses the module ID and firmware value to fill the data format list and to create, place
 * and remove the child controls and tab pages. On load the form reads TT and FF through
 * ConfigCtrl, and LoadConfig selects the matching combo entries. The first activation sets runFlag
 * and runs RunMonitor, which tmrRefresh_Tick then repeats at an interval taken from the measured
 * loop time. Combo edits write FF bits or the stored command through ConfigCtrl and CIO, and
 * btnSetting_Click writes the configuration and then reloads it. Closing clears runFlag and
 * completes shutdown only once gIO.updateFinished is true, handing off to timer1 while a pass is
 * still running.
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

    /// <summary>
    /// Two timers drive the form. tmrRefresh repeats the monitor pass when doModel is set. timer1
    /// is enabled only from frm18_Closing, and it finishes shutdown once the pass in progress has
    /// ended.
    /// </summary>
    public class UI_Thermo : Form
    {
        /// <summary>
        /// Module state shared with every child control: ID, protocol, TT, FF, per-channel type
        /// codes and the update flags. LoadConfig can replace this reference with the object it is
        /// given.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Tick value taken from gIO.GetTicks at the start of a pass. It is subtracted at the end
        /// of the pass to give gIO.oneLoopTime.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// Set true only where shutdown completes, in frm18_Closing or timer1_Tick, after the
        /// handlers are detached.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated and never cleared in this class.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// Created in each ConfigID branch. It reads TT and FF through GetConfig and writes single
        /// FF bits through SetFFBit.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// Each ConfigID branch creates ai and moduleCJC. The controls declared below them exist
        /// only for some module IDs, so code that reaches them must test the matching flag or test
        /// for null.
        /// </summary>
        private AICtrl ai;
        /// <summary>
        /// Created by ConfigTypeWDT, only for IDs containing "7011". It is created twice there, and
        /// the second instance is the one placed on the Host WDT page.
        /// </summary>
        private WDTCtrl wdt;
        private DICtrl di;
        /// <summary>
        /// Created only in the 7011 branch. It is updated only when both hasDI and hasCnt are true.
        /// </summary>
        private DICntCtrl diCnt;
        private aiAlarmCtrl aiAlarm;
        /// <summary>
        /// Created only in the 7011 branch. The monitor pass updates it together with wdt under
        /// hasWDT.
        /// </summary>
        private DOAlarmCtrl doAlarm;
        /// <summary>
        /// Created only for 7011 IDs that contain "D". It sits beside doAlarm, at aiAlarm's left
        /// edge.
        /// </summary>
        private LEDCtrl led;
        /// <summary>
        /// Placed under the AI control, or under the DI control for 7011. The monitor pass passes
        /// hasCJC to it on every pass.
        /// </summary>
        private mCJCCtrl moduleCJC;
        /// <summary>
        /// Created only for per-channel IDs that do not contain "18". The monitor pass calls it
        /// only for IDs containing "19".
        /// </summary>
        private TemperOffsetCtrl temper;
        private Button btnExit;
        /// <summary>
        /// Created in frm18_Load, and only for remote sessions on modules where ru87K is false.
        /// btnSetting_Click and LoadVer use it only when isRemote.
        /// </summary>
        private iniComment iniCtrl;
        /// <summary>
        /// useTT and useFF are the targets of GetConfig in frm18_Load and UIRefresh. UIRefresh
        /// copies them into gIO.TT and gIO.FF before LoadConfig runs.
        /// </summary>
        private byte useTT;
        private byte useFF;
        /// <summary>
        /// True only for 7011. It gates the DI alarm update and, together with hasCnt, the counter
        /// update.
        /// </summary>
        private bool hasDI;
        /// <summary>
        /// Written only by ConfigTypeWDT. In the monitor pass it gates wdt and doAlarm, and in
        /// LoadVer it gates their version lines.
        /// </summary>
        private bool hasWDT;
        private bool hasCnt = false;
        /// <summary>
        /// True when type codes are set per channel. The CJC check then scans every channel instead
        /// of channel 0 only. It also hides the type code combo, except for 7018R.
        /// </summary>
        private bool multiTypeCode;
        /// <summary>
        /// Recomputed on each monitor pass from the type codes, so LoadVer's CJC line depends on
        /// the codes read by the most recent pass.
        /// </summary>
        private bool hasCJC;
        /// <summary>
        /// Holds FF bits 0 and 1. It is set by LoadConfig and by the DIP switch path of the monitor
        /// pass; under Modbus with a slot COM port it is forced to 0.
        /// </summary>
        private short useDataFormat;
        /// <summary>
        /// Set once, on the first activation, and never cleared. Together with activated it keeps
        /// the two combo handlers from writing FF bits while the form is still loading.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Set on the first activation and cleared at shutdown. When it is false, OnConfigEvent and
        /// OnExceptionMessage drop their input.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// When false, a monitor pass does no device access and only marks itself finished. It is
        /// cleared by Exit, by closing and by a grade 2 config event.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// The constructor's offline argument. ConfigID passes it to each child control it creates.
        /// </summary>
        private bool OfflineFlag = false;
        /// <summary>
        /// supportParity, supportDelay, supportModbusEngineer and supportModuleTypeCode are set
        /// from the ID, protocol and firmware value. They are read when ConfigCtrl is constructed.
        /// </summary>
        private bool supportParity;
        private bool supportDelay;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        /// <summary>
        /// Set true only when the ID is exactly "87018P" under Modbus. While true, each monitor
        /// pass calls GetDSubStatus.
        /// </summary>
        private bool hasDSub = false;
        private dipSwCtrl dipSW;
        /// <summary>
        /// True only for ZT-2018, the one ID that gets a DIP switch control. It turns on the DIP
        /// switch polling steps in the monitor pass.
        /// </summary>
        private bool hasDipSW = false;
        /// <summary>
        /// Sixteen-byte buffer passed to dipSW.UpdateDipSwich and then to
        /// ioConfig.UpdateZTSoftwareConfig in the same pass.
        /// </summary>
        private byte[] dipArray = new byte[0x10];
        /// <summary>
        /// The four hardware fields are ref outputs of UpdateDipSwich. In hardware config,
        /// hardwareFormat replaces gIO.FF.
        /// </summary>
        private int hardwareAddress;
        private bool hardwareConfig;
        private int hardwareFormat;
        private int hardwareTypeCode;
        /// <summary>
        /// Software-config flag from the latest pass. preSoftwareFlag keeps the previous value, so
        /// that a change between passes can be detected and reported as softwareChanged.
        /// </summary>
        private bool enableSoftwareConfig;
        private bool preSoftwareFlag;
        /// <summary>
        /// Used only for 7018R. It is true when some channel's type code differs from channel 0's.
        /// </summary>
        private bool typeCodeChanged;
        /// <summary>
        /// Supplies the ID, Firmware, AICh and DICh values and the UI text load and save used
        /// throughout this class.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        /// <summary>
        /// Static, so the count is shared by every UI_Thermo instance. It is incremented by each
        /// closing attempt and by each timer1 tick.
        /// </summary>
        private static int waitTicks = 0;
        /// <summary>
        /// Counts calls to UI_Activated. Reaching 5 sets gotFocus.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form surface, and never cleared.
        /// </summary>
        private bool keyPressed = false;
        public bool updateFinished = true;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private byte[] supportChannelTypeCode = new byte[0x100];
        /// <summary>
        /// Starts true. ConfigID clears it only for IDs containing "19" whose firmware value is
        /// below 0xb207, and it is used only to make the filter combo visible.
        /// </summary>
        private bool hasFilter = true;
        private IContainer components;
        private TabPage tbConfiguration;
        private Label lbFilter;
        private ComboBox cboInputFilter;
        private Label lbTypeCode;
        private ComboBox cboTypeCode;
        private Button btnSetting;
        private TabControl tabAIThermo;
        private TabPage tbAI;
        private TabPage tbEvent;
        private Label lbDataFormat;
        private ComboBox cboDataFormat;
        private StatusBar statusBar;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private TabPage tbWDT;
        private TextBox txtDSub;
        private Label lbDSub;
        private System.Windows.Forms.Timer timer1;
        private TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;
        private TabPage tbAiCalibrate;

        /// <summary>
        /// Config and exception handlers are attached only when doModel, and the protocol handler
        /// only when needShow. The event log and summary must exist before the first OnConfigEvent
        /// call with grade 0.
        /// </summary>
        public UI_Thermo(CIO io, bool ifOffline)
        {
            // Name and version of this assembly, shown as the first line of the version list that
            // LoadVer builds.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName name = executingAssembly.GetName();
            this.assemName = name.Name;
            this.assemVer = name.Version.ToString();
            this.canShutdown = false;
            this.gIO = io;
            this.activated = false;
            // uiCtrl must exist before ConfigID, which reads uiCtrl.Firmware and uiCtrl.ID to
            // choose controls.
            this.uiCtrl = new FormUICtrl(this.gIO, this);
            this.frmActivated = false;
            // Creates the combos and tab pages that ConfigID fills and removes, so it has to run
            // before ConfigID.
            this.InitializeComponent();
            // Without doModel, config events and exception messages never reach this form, and
            // frm18_Load does not start the refresh timer.
            if (this.gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            }
            try
            {
                this.OfflineFlag = ifOffline;
                if (io.needShow)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                }
                // If ConfigID fails partway, it raises its own event and returns, so the event log
                // and summary below are still created.
                this.ConfigID();
                // The log and summary controls take their size from their tab pages, which
                // InitializeComponent has already sized.
                this.evLog = new eventLog(this.gIO, this.tbEvent.Width, this.tbEvent.Height);
                this.tbEvent.Controls.Add(this.evLog);
                this.summary = new SummaryCtrl(this.gIO, this.tbSummary.Width, this.tbSummary.Height);
                this.tbSummary.Controls.Add(this.summary);
            }
            catch (Exception exception)
            {
                // A failure here leaves evLog or summary null, and OnConfigEvent and frm18_Load
                // use both of them later.
                EventCenter.Raise(exception.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Status 1 shows disconnected and any other value connected. On a non-zero result the text
        /// is left as it was, and the code is returned to the caller.
        /// </summary>
        public short GetDSubStatus()
        {
            byte connectStatus = 0;
            // Labels the command for the protocol layer. result is 0 on success.
            CmdDebug debug = new CmdDebug("GetDSubStatus");
            short result = Protocol.GetDSubConnector(this.gIO, ref debug, ref connectStatus);
            if (result == 0)
            {
                if (connectStatus == 1)
                {
                    // txtDSub starts hidden in InitializeComponent, and this method changes only
                    // its text.
                    this.txtDSub.Text = "Daughter board disconnected";
                }
                else
                {
                    this.txtDSub.Text = "Daughter board connected";
                }
            }
            return result;
        }

        private void LoadVer()
        {
            // Each line has the form "<name>.dll Version :<version>", using the name and version
            // pair exposed by the assembly or control.
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            this.lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            // ioConfig and ai must already exist. Every ConfigID branch creates both unless
            // ConfigID threw earlier.
            this.lstAbout.Items.Add(this.ioConfig.assemName + ".dll Version :" + this.ioConfig.assemVer);
            this.lstAbout.Items.Add(this.ai.assemName + ".dll Version :" + this.ai.assemVer);
            // Only controls ConfigID created for this ID are listed: LED for IDs containing "D",
            // CJC, WDT with DO alarm, and the ini control for remote sessions.
            if (this.gIO.module.ID.IndexOf("D") >= 0)
            {
                this.lstAbout.Items.Add(this.led.assemName + ".dll Version :" + this.led.assemVer);
            }
            if (this.hasCJC)
            {
                this.lstAbout.Items.Add(this.moduleCJC.assemName + ".dll Version :" + this.moduleCJC.assemVer);
            }
            if (this.hasWDT)
            {
                this.lstAbout.Items.Add(this.wdt.assemName + ".dll Version :" + this.wdt.assemVer);
                this.lstAbout.Items.Add(this.doAlarm.assemName + ".dll Version :" + this.doAlarm.assemVer);
            }
            if (this.gIO.isRemote)
            {
                this.lstAbout.Items.Add(this.iniCtrl.assemName + ".dll Version :" + this.iniCtrl.assemVer);
            }
        }

        /// <summary>
        /// Ignored until the form is first activated. Grades 0 and 4 go to the status bar and the
        /// log, except the three titles for range and WDT timeout. Grade 0 also refreshes the
        /// summary, grade 2 stops the loop and closes the form, and unlisted grades are dropped.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (this.activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Grade 0 and 4 messages whose title contains one of these three strings
                        // are neither shown nor logged, but grade 0 still refreshes the summary.
                        if ((title.IndexOf("Analog Input Under Range") < 0) && (title.IndexOf("Analog Input Exceed Range") < 0) && (title.IndexOf("Host WDT Timeout") < 0))
                        {
                            this.statusBar.Text = title + "==>" + message;
                            // Needs evLog, which the constructor creates after ConfigID.
                            this.evLog.OnMessage(title, message);
                            // Lets the status bar repaint before control returns to a pass in
                            // progress.
                            Application.DoEvents();
                        }
                        if (grade == 0)
                        {
                            this.summary.UpdateSummarize();
                        }
                        return;

                    case 1:
                        // Grade 1 shows the message text with the title as caption, then logs it.
                        MessageBox.Show(message, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 2:
                        this.evLog.OnMessage(title, message);
                        // The text comes from Var, and the incoming message becomes the caption.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close, so any monitor pass started afterwards
                        // skips device access.
                        this.runFlag = false;
                        base.Close();
                        return;

                    case 3:
                        this.evLog.OnMessage(title, message);
                        // Grade 3 logs the event and shows the fixed error text from Var, but
                        // leaves the form open and the loop running.
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        return;

                    case 5:
                        // Grades 5 to 8 show a fixed text from Var with the title as caption, then
                        // log the message.
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 6:
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 20:
                        // Grade 20 is handled like grade 1.
                        MessageBox.Show(message, title);
                        this.evLog.OnMessage(title, message);
                        return;
                }
            }
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated)
            {
                // MessageBox.Show(text, caption) takes the exception source as the body and msg as
                // the caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Rebuilds the format list for the protocol being set. Under DCON the three entries are in
        /// format order, so index equals FF &amp; 3. Under Modbus, format 2 is listed first.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            string id = this.gIO.module.ID;
            this.cboDataFormat.Items.Clear();
            // Under Modbus the list holds one or two entries, so later SelectedIndex values above
            // 1 are not valid.
            if (this.gIO.wantSetProtocol >= 1)
            {
                if (this.gIO.hasModbusEngineer)
                {
                    this.supportModbusEngineer = true;
                    // With Modbus engineer support the list is format 2 then format 0. Without it
                    // only format 2 is listed, and LoadConfig's index 1 then has no entry.
                    this.cboDataFormat.Items.Add(Var.formatString[2]);
                    this.cboDataFormat.Items.Add(Var.formatString[0]);
                }
                else
                {
                    this.cboDataFormat.Items.Add(Var.formatString[2]);
                    this.supportModbusEngineer = false;
                }
                // IDs containing "18Z" or "87018P" take this branch. Only the exact ID "87018P"
                // sets hasDSub, and this method never clears it.
                if ((id.IndexOf("18Z") >= 0) || (id.IndexOf("87018P") >= 0))
                {
                    if (id == "87018P")
                    {
                        this.hasDSub = true;
                    }
                }
                else if (id.IndexOf("19") >= 0)
                {
                    // For IDs containing "19", a firmware value of at least 0xb300 adds engineer
                    // format support, and at least 0xb207 keeps the filter.
                    if (this.uiCtrl.Firmware >= 0xb300)
                    {
                        this.supportModbusEngineer = true;
                    }
                    if (this.uiCtrl.Firmware >= 0xb207)
                    {
                        this.hasFilter = true;
                    }
                    else
                    {
                        this.hasFilter = false;
                    }
                }
            }
            else
            {
                // Under DCON formats 0, 1 and 2 are listed in order, so the combo index equals the
                // format value.
                for (int i = 0; i < 3; i++)
                {
                    this.cboDataFormat.Items.Add(Var.formatString[i]);
                }
            }
        }

        /// <summary>
        /// Builds the tabs and controls for this module ID. The data format list is filled first,
        /// because LoadConfig and the monitor pass set SelectedIndex on it. Any failure is raised
        /// as one "ConfigID failed" event, leaving later controls uncreated.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                // Cleared first, so only the Modbus "87018P" case below turns D-Sub polling on.
                this.hasDSub = false;
                this.cboDataFormat.Items.Clear();
                // The list is filled from useProtocol, the protocol in use; OnProtocolChanged
                // later refills it from wantSetProtocol.
                if (this.gIO.useProtocol >= 1)
                {
                    if (this.gIO.hasModbusEngineer)
                    {
                        this.supportModbusEngineer = true;
                        this.cboDataFormat.Items.Add(Var.formatString[2]);
                        this.cboDataFormat.Items.Add(Var.formatString[0]);
                    }
                    else
                    {
                        this.cboDataFormat.Items.Add(Var.formatString[2]);
                        this.supportModbusEngineer = false;
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        this.cboDataFormat.Items.Add(Var.formatString[i]);
                    }
                }
                string id = this.gIO.module.ID;
                // 8018 and 9018 IDs: multi-type, no WDT and no type code, filter or format choice.
                // Tab page 2 (Host WDT) is removed. The hidden filter combo is still filled, as
                // LoadConfig selects its entry from FF bit 7.
                if ((id.IndexOf("8018") >= 0) || (id.IndexOf("9018") >= 0))
                {
                    this.cboInputFilter.Visible = false;
                    this.cboInputFilter.Items.Add("60Hz");
                    this.cboInputFilter.Items.Add("50Hz");
                    this.lbFilter.Visible = false;
                    this.cboTypeCode.Visible = false;
                    this.lbTypeCode.Visible = false;
                    this.supportParity = false;
                    this.supportDelay = true;
                    this.btnSetting.Enabled = false;
                    this.cboDataFormat.Enabled = false;
                    this.supportModuleTypeCode = false;
                    // The multi-type branch builds ConfigCtrl with no parity, with delay, and
                    // without module type code.
                    this.ioConfig = new ConfigCtrl(this.gIO, this.OfflineFlag, this.supportParity, this.supportDelay, this.supportModbusEngineer, this.supportModuleTypeCode);
                    this.tabAIThermo.TabPages[0].Controls.Add(this.ioConfig);
                    this.multiTypeCode = true;
                    this.hasWDT = false;
                    // Hides the type code combo and label, since multiTypeCode is true and the ID
                    // is not 7018R. No WDT control is created.
                    this.ConfigTypeWDT(this.multiTypeCode, this.hasWDT);
                    this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                    this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                    this.ai.Top = 10;
                    this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                    this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                    // CJC sits directly under the AI control, with its top at ai.Top + ai.Height.
                    this.moduleCJC.Location = new Point(this.ai.Left, this.ai.Top + this.ai.Height);
                    // Pages start as Configuration, AI, Host WDT, Commands Log, Summary, AI
                    // Calibratation, About. Index 2 is Host WDT here and in the non-7011 case
                    // below.
                    this.tabAIThermo.TabPages.RemoveAt(2);
                }
                else
                {
                    if (this.gIO.useProtocol >= 1)
                    {
                        // The ID "87018P" contains "7018P", so it is caught here as well, and it
                        // is the only ID here that enables D-Sub polling.
                        if (((id.IndexOf("18Z") >= 0) || (id.IndexOf("7018P") >= 0)) || (id == "ZT-2018"))
                        {
                            if (id == "87018P")
                            {
                                this.hasDSub = true;
                            }
                        }
                        else if (id.IndexOf("19") >= 0)
                        {
                            // A "19" ID below firmware value 0xb207 leaves the filter combo in its
                            // designer state instead of making it visible.
                            if (this.uiCtrl.Firmware >= 0xb207)
                            {
                                this.hasFilter = true;
                            }
                            else
                            {
                                this.hasFilter = false;
                            }
                        }
                    }
                    // Filled in this order so that the combo index equals FF bit 7 (0 = 60Hz, 1 =
                    // 50Hz), as LoadConfig and the filter handler expect.
                    this.cboInputFilter.Items.Add("60Hz");
                    this.cboInputFilter.Items.Add("50Hz");
                    if (this.hasFilter)
                    {
                        this.cboInputFilter.Visible = true;
                    }
                    // Only 7011 keeps the Host WDT page. Its WDTCtrl is added to TabPages[2]
                    // below.
                    if (id.IndexOf("7011") < 0)
                    {
                        this.tabAIThermo.TabPages.RemoveAt(2);
                    }
                    if (id.IndexOf("7011") >= 0)
                    {
                        this.supportDelay = false;
                        // For 7011, parity support needs a firmware value of at least 0xb107.
                        if (this.uiCtrl.Firmware >= 0xb107)
                        {
                            this.supportParity = true;
                        }
                    }
                    else if (this.uiCtrl.ID.IndexOf("18") >= 0)
                    {
                        // For "18" IDs the delay threshold depends on protocol: DCON needs
                        // firmware value 0xb306 or higher, Modbus 0xb201 or higher. Parity needs
                        // 0xb209 or higher in both the 18Z and other cases.
                        if (this.gIO.useProtocol < 1)
                        {
                            if (this.uiCtrl.Firmware >= 0xb306)
                            {
                                this.supportDelay = true;
                            }
                        }
                        else if (this.uiCtrl.Firmware >= 0xb201)
                        {
                            this.supportDelay = true;
                        }
                        if (this.uiCtrl.ID.IndexOf("18Z") >= 0)
                        {
                            if (this.uiCtrl.Firmware >= 0xb209)
                            {
                                this.supportParity = true;
                            }
                        }
                        else if (this.uiCtrl.Firmware >= 0xb209)
                        {
                            this.supportParity = true;
                        }
                    }
                    else if (this.uiCtrl.ID.IndexOf("19") >= 0)
                    {
                        // For "19" IDs, delay needs 0xb305 or higher under DCON and 0xb201 or
                        // higher under Modbus. Parity needs 0xb301 or higher.
                        if (this.gIO.useProtocol < 1)
                        {
                            if (this.uiCtrl.Firmware >= 0xb305)
                            {
                                this.supportDelay = true;
                            }
                        }
                        else if (this.uiCtrl.Firmware >= 0xb201)
                        {
                            this.supportDelay = true;
                        }
                        if (this.uiCtrl.Firmware >= 0xb301)
                        {
                            this.supportParity = true;
                        }
                    }
                    // These IDs set type codes per channel. 18-family IDs get CJC under the AI
                    // control; the others also get a temperature offset control to its right.
                    if ((((id.IndexOf("18Z") >= 0) || (id.IndexOf("19") >= 0)) || (id == "87018P")) || ((id == "ZT-2018") || (id == "97018")))
                    {
                        this.supportModuleTypeCode = false;
                        // Multi-type modules set type codes per channel, so ConfigCtrl is built
                        // without the module-wide type code option.
                        this.ioConfig = new ConfigCtrl(this.gIO, this.OfflineFlag, this.supportParity, this.supportDelay, this.supportModbusEngineer, this.supportModuleTypeCode);
                        this.tabAIThermo.TabPages[0].Controls.Add(this.ioConfig);
                        if (id == "ZT-2018")
                        {
                            // The DIP switch control sits at the right edge of the configuration
                            // page. hasDipSW turns on its polling in the monitor pass.
                            this.dipSW = new dipSwCtrl(this.gIO, this.OfflineFlag, this.tbConfiguration.Height, 12, Color.Red);
                            this.tbConfiguration.Controls.Add(this.dipSW);
                            // Aligns the control's right edge with the page's right edge: a page
                            // 845 wide and a control 200 wide give Left = 645.
                            this.dipSW.Left = this.tbConfiguration.Width - this.dipSW.Width;
                            this.hasDipSW = true;
                        }
                        this.multiTypeCode = true;
                        this.hasWDT = false;
                        this.ConfigTypeWDT(this.multiTypeCode, this.hasWDT);
                        // Among this branch's IDs, "18Z", "87018P", "ZT-2018" and "97018" contain
                        // "18"; the "19" IDs take the else path and also get the temperature
                        // offset control.
                        if (id.IndexOf("18") >= 0)
                        {
                            this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            this.ai.Top = 10;
                            this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                            this.moduleCJC.Location = new Point(this.ai.Left, this.ai.Top + this.ai.Height);
                        }
                        else
                        {
                            this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            this.ai.Top = 10;
                            this.temper = new TemperOffsetCtrl(this.gIO, this.OfflineFlag);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.temper);
                            // The offset control sits to the right of AI, at the same top of 10.
                            this.temper.Location = new Point(this.ai.Left + this.ai.Width, 10);
                            this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                            this.moduleCJC.Location = new Point(this.ai.Left, this.ai.Top + this.ai.Height);
                        }
                    }
                    else
                    {
                        // Single-type modules show the module-wide type code combo, so ConfigCtrl
                        // is told it is supported.
                        this.supportModuleTypeCode = true;
                        this.ioConfig = new ConfigCtrl(this.gIO, this.OfflineFlag, this.supportParity, this.supportDelay, this.supportModbusEngineer, this.supportModuleTypeCode);
                        this.tabAIThermo.TabPages[0].Controls.Add(this.ioConfig);
                        this.multiTypeCode = false;
                        // Single-type modules keep their one module-wide type code in channel 0.
                        this.gIO.useAITypeCode[0] = (byte)this.gIO.TT;
                        if (id.IndexOf("7011") >= 0)
                        {
                            this.hasWDT = true;
                            // First call: it sets hasWDT and creates a WDTCtrl that is replaced
                            // further down.
                            this.ConfigTypeWDT(this.multiTypeCode, this.hasWDT);
                            if (this.uiCtrl.Firmware >= 0xb107)
                            {
                                this.supportParity = true;
                            }
                            for (int i = 0; i < this.gIO.totalSupportAITypeCode; i++)
                            {
                                // Each entry reads "[XX] name": Utility.Hex gives the code as two
                                // hex digits, and Var.gsRangeCode is indexed by that same code.
                                // The code that LoadConfig and btnSetting_Click parse back relies
                                // on this layout.
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(this.gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[this.gIO.supportAITypeCode[i]]);
                            }
                            this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            this.ai.Top = 10;
                            this.aiAlarm = new aiAlarmCtrl(this.gIO);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.aiAlarm);
                            // Layout chain: alarm to the right of AI, DO alarm under the alarm, DI
                            // under that, counter to the right of DI, CJC under DI. Each position
                            // reads the one placed before it.
                            this.aiAlarm.Location = new Point((this.ai.Left + this.ai.Width) + 5, this.ai.Top - 5);
                            // The DO alarm control is positioned under the alarm control, at AI's
                            // left edge.
                            this.doAlarm = new DOAlarmCtrl(this.gIO, this.OfflineFlag, 1);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.doAlarm);
                            this.doAlarm.Location = new Point(this.ai.Left, this.aiAlarm.Top + this.aiAlarm.Height);
                            this.hasDI = true;
                            this.di = new DICtrl(this.gIO, this.OfflineFlag);
                            // DI goes 10 pixels below the DO alarm control. Moving doAlarm shifts
                            // DI, and with it the counter and the CJC control.
                            this.di.Location = new Point(this.ai.Left, (this.doAlarm.Height + this.doAlarm.Top) + 10);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.di);
                            this.hasCnt = true;
                            this.diCnt = new DICntCtrl(this.gIO, this.OfflineFlag, false);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.diCnt);
                            this.diCnt.Location = new Point(this.di.Left + this.di.Width + 10, this.di.Top);
                            // This second call replaces wdt with a new WDTCtrl, and that instance
                            // is the one added to the page.
                            this.ConfigTypeWDT(false, true);
                            this.tabAIThermo.TabPages[2].Controls.Add(this.wdt);
                            if (id.IndexOf("D") >= 0)
                            {
                                this.led = new LEDCtrl(this.gIO, this.OfflineFlag);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.led);
                                // The LED control shares the DO alarm row and sits at the alarm
                                // control's left edge.
                                this.led.Location = new Point(this.aiAlarm.Left, this.doAlarm.Top);
                                this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                                this.moduleCJC.Location = new Point(this.di.Left + 15, (this.di.Top + this.di.Height) + 10);
                            }
                            else
                            {
                                this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                                this.moduleCJC.Location = new Point(this.di.Left + 15, (this.di.Top + this.di.Height) + 10);
                            }
                        }
                        else
                        {
                            this.hasWDT = false;
                            // 701816K stays single-type with no WDT. The ConfigTypeWDT call
                            // receives multiTypeCode, which is already false here, so the type
                            // code combo stays visible.
                            if (this.uiCtrl.ID.IndexOf("701816K") >= 0)
                            {
                                this.hasWDT = false;
                                this.ConfigTypeWDT(this.multiTypeCode, this.hasWDT);
                                this.multiTypeCode = false;
                                this.supportModuleTypeCode = true;
                                for (int i = 0; i < this.gIO.totalSupportAITypeCode; i++)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(this.gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[this.gIO.supportAITypeCode[i]]);
                                }
                                this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            }
                            else if ((this.gIO.supportedProtocol > 0) && ((this.uiCtrl.Firmware >= 0xb405) || this.gIO.isOffline) && (this.uiCtrl.ID == "7018R"))
                            {
                                this.multiTypeCode = true;
                                this.supportModuleTypeCode = false;
                                // Because the ID is 7018R, ConfigTypeWDT leaves the type code
                                // combo visible even though multiTypeCode is true, and
                                // btnSetting_Click still reads it.
                                this.ConfigTypeWDT(true, this.hasWDT);
                                for (int i = 0; i < this.gIO.totalSupportAITypeCode; i++)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(this.gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[this.gIO.supportAITypeCode[i]]);
                                }
                                this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            }
                            else
                            {
                                this.ConfigTypeWDT(this.multiTypeCode, this.hasWDT);
                                for (int i = 0; i < this.gIO.totalSupportAITypeCode; i++)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(this.gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[this.gIO.supportAITypeCode[i]]);
                                }
                                this.ai = new AICtrl(this.gIO, this.OfflineFlag, this.multiTypeCode);
                                this.tabAIThermo.TabPages[1].Controls.Add(this.ai);
                            }
                            // All three single-type paths share this placement: AI at top 10, with
                            // CJC 10 pixels under it.
                            this.ai.Top = 10;
                            this.moduleCJC = new mCJCCtrl(this.gIO, this.OfflineFlag);
                            this.tabAIThermo.TabPages[1].Controls.Add(this.moduleCJC);
                            this.moduleCJC.Location = new Point(this.ai.Left, (this.ai.Top + this.ai.Height) + 10);
                        }
                    }
                }
                // The calibration page is removed for every ID. It is found by name because the
                // earlier RemoveAt(2) may already have shifted the indexes.
                this.removeTab(this.tbAiCalibrate);
                // Auto-configured modules that are online get no editable settings.
                if (this.gIO.module.autoConfig && !this.gIO.isOffline)
                {
                    this.cboDataFormat.Enabled = false;
                    this.cboTypeCode.Enabled = false;
                    this.cboDataFormat.Enabled = false;
                    this.cboInputFilter.Enabled = false;
                    this.btnSetting.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                // Controls not yet created stay null, and RunMonitor then fails at the step that
                // uses them. Its status bar message reports that step.
                EventCenter.Raise(exception.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Finds the page by Name and removes it. The page must still be in the control; otherwise
        /// the index equals the page count and RemoveAt throws.
        /// </summary>
        private void removeTab(TabPage tb)
        {
            // index counts the pages ahead of the match. On a match it holds the page's position.
            int index = 0;
            foreach (TabPage page in this.tabAIThermo.TabPages)
            {
                if (page.Name == tb.Name)
                {
                    break;
                }
                index++;
            }
            this.tabAIThermo.TabPages.RemoveAt(index);
        }

        /// <summary>
        /// Hides the type code controls for multi-type modules except 7018R. Each call with ifWdt
        /// creates a new WDTCtrl.
        /// </summary>
        private void ConfigTypeWDT(bool multitype, bool ifWdt)
        {
            // Both fields are overwritten, so the last call fixes multiTypeCode and hasWDT for the
            // monitor pass.
            this.multiTypeCode = multitype;
            this.hasWDT = ifWdt;
            if (multitype && (this.uiCtrl.ID != "7018R"))
            {
                this.cboTypeCode.Visible = false;
                this.lbTypeCode.Visible = false;
            }
            if (ifWdt)
            {
                // The new control is not added to any page here. Callers add it.
                this.wdt = new WDTCtrl(this.gIO, this.OfflineFlag);
            }
        }

        /// <summary>
        /// Written only for DCON. It overwrites "&lt;ToIOParameter&gt;.ini" under the search result
        /// path. TOTAL is the command count in hex: 26 commands give TOTAL=1A. Titles pair with
        /// commands by index, so offlineTitleList must be at least as long as offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {
            // Under Modbus (useProtocol 1 or more) nothing is written.
            if (this.gIO.useProtocol < 1)
            {
                string searchResultPath = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(this.gIO) + ".ini";
                Log log = new Log(searchResultPath, fileName);
                // OpenOverwrite starts the file with the [SYSTEM] section. The lines collected
                // below, starting with [COMMENTS], are written after it in a single Overwrite
                // call.
                string section = "[SYSTEM]";
                string item = "[COMMENTS]";
                log.OpenOverwrite(section);
                List<string> lines = new List<string>();
                lines.Add(item);
                foreach (string comment in OffLineIO.INIComment)
                {
                    lines.Add(comment);
                }
                // ToString("X") gives uppercase hex with no padding: 10 commands give TOTAL=A.
                lines.Add("TOTAL=" + this.gIO.offlineCmdList.Count.ToString("X"));
                int index = 0;
                foreach (string cmd in this.gIO.offlineCmdList)
                {
                    // Each entry is "title=command", for example a title "CMD1" and a command
                    // "$012" give "CMD1=$012".
                    lines.Add(string.Format("{0}={1}", this.gIO.offlineTitleList[index], cmd));
                    index++;
                }
                log.Overwrite(lines);
            }
        }

        /// <summary>
        /// Same steps as RunMonitor, but it neither times the pass nor touches gIO.updateFinished.
        /// It pumps messages with Application.DoEvents at the end.
        /// </summary>
        private void RunModel()
        {
            // step labels the call reached, so that the status bar names the failing call the same
            // way RunMonitor does.
            int step = 0;
            bool softwareChanged = false;
            byte tt = 0;
            byte ff = 0;
            if (this.runFlag)
            {
                try
                {
                    step = 0;
                    // The AI readings are updated first on every pass, before the DIP switch, WDT,
                    // CJC, DI and D-Sub steps.
                    this.ai.UpdateAI();
                    if (this.hasDipSW)
                    {
                        step = 1;
                        // The DIP switch outputs land in the hardware fields. softwareChanged can
                        // also be set by the call itself.
                        this.dipSW.UpdateDipSwich(this.dipArray, ref this.hardwareAddress, ref this.hardwareConfig, ref this.hardwareFormat, ref this.hardwareTypeCode, ref softwareChanged);
                        step = 2;
                        if ((this.gIO.module.ID.Substring(0, 1) == "Z") || (this.gIO.module.ID.Substring(0, 2) == "LC"))
                        {
                            step = 3;
                            this.enableSoftwareConfig = this.ioConfig.UpdateZTSoftwareConfig(this.dipArray);
                            if (this.enableSoftwareConfig != this.preSoftwareFlag)
                            {
                                softwareChanged = true;
                                this.preSoftwareFlag = this.enableSoftwareConfig;
                            }
                            // For Z and LC IDs, hardware config is on exactly when software config
                            // is off.
                            this.hardwareConfig = !this.enableSoftwareConfig;
                        }
                        if (this.hardwareConfig)
                        {
                            this.gIO.FF = (byte)this.hardwareFormat;
                            if (this.gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                            }
                            else if ((this.gIO.FF & 3) == 0)
                            {
                                this.cboDataFormat.SelectedIndex = 1;
                            }
                            else
                            {
                                this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        else if (softwareChanged)
                        {
                            step = 4;
                            // Reads TT and FF into local bytes, which are then copied into gIO
                            // before the format combo is reselected.
                            this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                            step = 5;
                            this.gIO.TT = tt;
                            this.gIO.FF = ff;
                            if (this.gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                            }
                            else if ((this.gIO.FF & 3) == 0)
                            {
                                this.cboDataFormat.SelectedIndex = 1;
                            }
                            else
                            {
                                this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        if (this.uiCtrl.AICh > 0)
                        {
                            this.useDataFormat = (short)(this.gIO.FF & 3);
                            step = 6;
                            if (this.hardwareConfig)
                            {
                                this.cboDataFormat.Enabled = false;
                            }
                            else
                            {
                                this.cboDataFormat.Enabled = true;
                            }
                            this.ai.UpdateZTDipswitchConfig(false, this.hardwareAddress, this.hardwareConfig, this.hardwareTypeCode, softwareChanged);
                        }
                    }
                    if (this.hasWDT)
                    {
                        step = 7;
                        this.wdt.UpdateWDT();
                        this.doAlarm.UpdateAlarmDO();
                        step = 8;
                    }
                    if (this.multiTypeCode)
                    {
                        this.hasCJC = false;
                        // Scans every entry of useAITypeCode, not just the first aiCh entries.
                        for (int i = 0; i < this.gIO.useAITypeCode.Length; i++)
                        {
                            if ((this.gIO.useAITypeCode[i] >= 14) && (this.gIO.useAITypeCode[i] <= 0x19))
                            {
                                this.hasCJC = true;
                            }
                        }
                        if (this.uiCtrl.ID == "7018R")
                        {
                            this.typeCodeChanged = false;
                            byte ch0TypeCode = this.gIO.useAITypeCode[0];
                            for (int j = 1; j < this.gIO.module.aiCh; j++)
                            {
                                if (this.gIO.useAITypeCode[j] != ch0TypeCode)
                                {
                                    this.typeCodeChanged = true;
                                    break;
                                }
                            }
                            if (this.typeCodeChanged && (this.gIO.TT != 0xff))
                            {
                                step = 9;
                                this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                                this.typeCodeChanged = false;
                                step = 10;
                                // LoadConfig reselects the combos. Its SelectedIndexChanged events
                                // write FF bits only after the form has been activated.
                                this.LoadConfig(this.gIO);
                            }
                            if (!this.typeCodeChanged && (this.gIO.TT == 0xff))
                            {
                                step = 11;
                                this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                                step = 12;
                                this.LoadConfig(this.gIO);
                            }
                        }
                    }
                    else if ((this.gIO.useAITypeCode[0] >= 14) && (this.gIO.useAITypeCode[0] <= 0x19))
                    {
                        this.hasCJC = true;
                    }
                    else
                    {
                        this.hasCJC = false;
                    }
                    if (((this.uiCtrl.ID.IndexOf("18") >= 0) && (this.uiCtrl.Firmware >= 0xb202)) || (this.uiCtrl.ID.IndexOf("19") >= 0))
                    {
                        step = 13;
                        this.ai.UpdateCHCJCEnable(this.multiTypeCode, this.gIO.useAITypeCode);
                    }
                    step = 14;
                    // Runs on every pass, with hasCJC just computed from the current type codes.
                    this.moduleCJC.UpdateCJCTemper(this.hasCJC);
                    if (this.uiCtrl.ID.IndexOf("19") >= 0)
                    {
                        step = 15;
                        this.temper.UpdateCHTemperEnable(this.multiTypeCode, this.gIO.useAITypeCode);
                    }
                    if (this.hasDI)
                    {
                        short alarmValue = 0;
                        short startValue = 0;
                        short resetValue = 0;
                        step = 0x10;
                        // The three alarm values are returned by ref and not used here.
                        this.di.UpdateAlarmDIO(ref alarmValue, ref startValue, ref resetValue);
                        if (this.hasCnt)
                        {
                            step = 0x11;
                            this.diCnt.UpdateCnt();
                        }
                    }
                    if (this.hasDSub)
                    {
                        step = 0x12;
                        this.GetDSubStatus();
                    }
                    // Waits 5 ms and then lets queued window messages run, so the UI repaints
                    // during a long sequence of passes.
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception exception)
                {
                    // The status bar shows the step number and the exception message. The pass
                    // then ends without running the later steps.
                    this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exception.Message;
                }
            }
        }

        /// <summary>
        /// One monitor pass over every control built by ConfigID. Each control used here must exist
        /// for the current ID: ai and moduleCJC always, wdt and doAlarm when hasWDT, di and diCnt
        /// when hasDI and hasCnt, temper for IDs containing "19".
        /// </summary>
        public uint RunMonitor()
        {
            // step records the point reached, so an exception message in the status bar names the
            // call that failed. The exception is caught here, so one failed pass does not stop
            // later timer ticks.
            int step = 0;
            bool softwareChanged = false;
            byte tt = 0;
            byte ff = 0;
            this.startLoopTime = this.gIO.GetTicks();
            // Cleared before any device access and set again at the end of the try block, or in
            // the catch when the pass throws. Closing and timer1_Tick wait on this flag.
            this.gIO.updateFinished = false;
            try
            {
                // With runFlag false the pass skips all device access and goes to the else branch,
                // which marks the update finished.
                if (this.runFlag)
                {
                    step = 0;
                    this.ai.UpdateAI();
                    // Only ZT-2018 has a DIP switch control, so only that ID runs steps 1 through
                    // 6.
                    if (this.hasDipSW)
                    {
                        step = 1;
                        // hardwareAddress, hardwareConfig, hardwareFormat and hardwareTypeCode are
                        // refreshed here and keep their values until the next pass.
                        this.dipSW.UpdateDipSwich(this.dipArray, ref this.hardwareAddress, ref this.hardwareConfig, ref this.hardwareFormat, ref this.hardwareTypeCode, ref softwareChanged);
                        step = 2;
                        // For IDs starting with "Z" or "LC" the software-config flag read from the
                        // DIP array overrides hardwareConfig. Any change of that flag counts as
                        // softwareChanged, so the config is read again below.
                        if ((this.gIO.module.ID.Substring(0, 1) == "Z") || (this.gIO.module.ID.Substring(0, 2) == "LC"))
                        {
                            step = 3;
                            this.enableSoftwareConfig = this.ioConfig.UpdateZTSoftwareConfig(this.dipArray);
                            if (this.enableSoftwareConfig != this.preSoftwareFlag)
                            {
                                softwareChanged = true;
                                this.preSoftwareFlag = this.enableSoftwareConfig;
                            }
                            this.hardwareConfig = !this.enableSoftwareConfig;
                        }
                        if (this.hardwareConfig)
                        {
                            // In hardware config the DIP switch format replaces FF. Under DCON the
                            // combo index equals FF & 3; under Modbus, format bits 0 map to index
                            // 1 and anything else to index 0.
                            this.gIO.FF = (byte)this.hardwareFormat;
                            if (this.gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                            }
                            else if ((this.gIO.FF & 3) == 0)
                            {
                                this.cboDataFormat.SelectedIndex = 1;
                            }
                            else
                            {
                                this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        else if (softwareChanged)
                        {
                            step = 4;
                            // In software config, a change read from the DIP switch triggers a
                            // fresh read of TT and FF from the module.
                            this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                            step = 5;
                            this.gIO.TT = tt;
                            this.gIO.FF = ff;
                            if (this.gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                            }
                            else if ((this.gIO.FF & 3) == 0)
                            {
                                this.cboDataFormat.SelectedIndex = 1;
                            }
                            else
                            {
                                this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        // The format combo is enabled only in software config, so the user cannot
                        // override a format set by the switch.
                        if (this.uiCtrl.AICh > 0)
                        {
                            this.useDataFormat = (short)(this.gIO.FF & 3);
                            step = 6;
                            if (this.hardwareConfig)
                            {
                                this.cboDataFormat.Enabled = false;
                            }
                            else
                            {
                                this.cboDataFormat.Enabled = true;
                            }
                            // Passes the current switch state to the AI control, with
                            // softwareChanged telling it whether the config mode just changed.
                            this.ai.UpdateZTDipswitchConfig(false, this.hardwareAddress, this.hardwareConfig, this.hardwareTypeCode, softwareChanged);
                        }
                    }
                    if (this.hasWDT)
                    {
                        step = 7;
                        // The WDT state and then the DO alarm are read, only for 7011.
                        this.wdt.UpdateWDT();
                        this.doAlarm.UpdateAlarmDO();
                        step = 8;
                    }
                    // A type code from 14 through 0x19 on any channel turns hasCJC on. Single-type
                    // modules check only channel 0.
                    if (this.multiTypeCode)
                    {
                        this.hasCJC = false;
                        for (int i = 0; i < this.gIO.useAITypeCode.Length; i++)
                        {
                            if ((this.gIO.useAITypeCode[i] >= 14) && (this.gIO.useAITypeCode[i] <= 0x19))
                            {
                                this.hasCJC = true;
                            }
                        }
                        // Only 7018R takes this path. typeCodeChanged is true when any channel from 1
                        // to aiCh-1 has a type code other than channel 0's. Config is reloaded
                        // when that disagrees with TT: mixed channels while TT is not 0xff, or
                        // uniform channels while TT is 0xff.
                        if (this.uiCtrl.ID == "7018R")
                        {
                            this.typeCodeChanged = false;
                            byte ch0TypeCode = this.gIO.useAITypeCode[0];
                            for (int j = 1; j < this.gIO.module.aiCh; j++)
                            {
                                if (this.gIO.useAITypeCode[j] != ch0TypeCode)
                                {
                                    this.typeCodeChanged = true;
                                    break;
                                }
                            }
                            if (this.typeCodeChanged && (this.gIO.TT != 0xff))
                            {
                                step = 9;
                                this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                                this.typeCodeChanged = false;
                                step = 10;
                                this.LoadConfig(this.gIO);
                            }
                            // typeCodeChanged was cleared just above, so if GetConfig left TT at 0xff
                            // this second reload can run in the same pass.
                            if (!this.typeCodeChanged && (this.gIO.TT == 0xff))
                            {
                                step = 11;
                                this.ioConfig.GetConfig(ref this.gIO, ref tt, ref ff);
                                step = 12;
                                this.LoadConfig(this.gIO);
                            }
                        }
                    }
                    else if ((this.gIO.useAITypeCode[0] >= 14) && (this.gIO.useAITypeCode[0] <= 0x19))
                    {
                        this.hasCJC = true;
                    }
                    else
                    {
                        this.hasCJC = false;
                    }
                    // Channel CJC enable is updated for "18" IDs with a firmware value of at least
                    // 0xb202, and for every "19" ID.
                    if (((this.uiCtrl.ID.IndexOf("18") >= 0) && (this.uiCtrl.Firmware >= 0xb202)) || (this.uiCtrl.ID.IndexOf("19") >= 0))
                    {
                        step = 13;
                        this.ai.UpdateCHCJCEnable(this.multiTypeCode, this.gIO.useAITypeCode);
                    }
                    step = 14;
                    this.moduleCJC.UpdateCJCTemper(this.hasCJC);
                    if (this.uiCtrl.ID.IndexOf("19") >= 0)
                    {
                        step = 15;
                        // temper exists only for per-channel IDs without "18", and every "19" ID
                        // in ConfigID falls in that group.
                        this.temper.UpdateCHTemperEnable(this.multiTypeCode, this.gIO.useAITypeCode);
                    }
                    if (this.hasDI)
                    {
                        short alarmValue = 0;
                        short startValue = 0;
                        short resetValue = 0;
                        step = 0x10;
                        this.di.UpdateAlarmDIO(ref alarmValue, ref startValue, ref resetValue);
                        if (this.hasCnt)
                        {
                            step = 0x11;
                            this.diCnt.UpdateCnt();
                        }
                    }
                    if (this.hasDSub)
                    {
                        step = 0x12;
                        // The D-Sub status code is not checked. A failed read leaves the text box
                        // unchanged.
                        this.GetDSubStatus();
                    }
                    Thread.Sleep(5);
                    // oneLoopTime is in GetTicks units and later sets the refresh interval. A pass
                    // that throws leaves the previous value.
                    this.gIO.oneLoopTime = this.gIO.GetTicks() - this.startLoopTime;
                    this.gIO.updateFinished = true;
                }
                else
                {
                    // updateFinished is also set when the loop is stopped, so a close that waits
                    // on it does not hang.
                    this.gIO.updateFinished = true;
                }
            }
            catch (Exception exception)
            {
                this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exception.Message;
                this.gIO.updateFinished = true;
            }
            // When runFlag is false, or the pass threw, the value returned is the previous loop
            // time.
            return (uint)this.gIO.oneLoopTime;
        }

        /// <summary>
        /// Reads the configuration again and reloads every control. The optional controls are
        /// checked for null because ConfigID creates them only for some IDs.
        /// </summary>
        public void UIRefresh()
        {
            // Remote sessions get their title reset here, with the firmware value as four hex
            // digits.
            if (this.gIO.isRemote)
            {
                this.Text = this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "] [Offline Configuration]";
            }
            // GetConfig fills useTT and useFF, which are then copied into gIO so that LoadConfig
            // selects from fresh values.
            this.ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
            this.gIO.TT = this.useTT;
            this.gIO.FF = this.useFF;
            this.LoadConfig(this.gIO);
            // moduleCJC and ai exist for every ID, so they are refreshed without a null check.
            this.moduleCJC.updateRefresh();
            this.ai.updateRefresh();
            if (this.doAlarm != null)
            {
                this.doAlarm.GetPowerOnSafeConfig();
            }
            if (this.temper != null)
            {
                this.temper.updateRefresh();
            }
            if (this.wdt != null)
            {
                this.wdt.GetWDTConfig();
            }
            // The counter control exists only for 7011, so DICh > 0 has to match that ID.
            if (this.uiCtrl.DICh > 0)
            {
                // diCnt is used without a null check, so DICh has to be 0 for every ID other than
                // 7011.
                this.diCnt.CheckDICntBytes(0);
            }
            this.summary.UpdateSummarize();
        }

        /// <summary>
        /// About is removed first, so LoadVer entries are never shown. Remote sessions move
        /// btnSetting from the page onto the form, beside Exit, so it shows on every tab. The ini
        /// comment control goes to its right.
        /// </summary>
        private void frm18_Load(object sender, EventArgs e)
        {
            // The About page is removed before the try, so it is gone even if the rest of the load
            // fails.
            this.tabAIThermo.Controls.Remove(this.tbAbout);
            try
            {
                this.tabAIThermo.SelectedIndex = 0;
                // When ru87K is set, btnSetting stays on the configuration page even in a remote
                // session.
                if (!this.gIO.module.ru87K)
                {
                    if (this.gIO.isRemote)
                    {
                        this.tbConfiguration.Controls.Remove(this.btnSetting);
                        base.Controls.Add(this.btnSetting);
                        // Places the button 10 pixels to the right of Exit, on the same top.
                        this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                        this.btnSetting.Text = "Write Configurations to I/O Module";
                        this.iniCtrl = new iniComment(this.gIO);
                        base.Controls.Add(this.iniCtrl);
                        this.iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                        this.iniCtrl.Height = this.btnSetting.Height + 10;
                        // Lets the ini comment control lay itself out against the moved button.
                        this.iniCtrl.AdjustUI(this.btnSetting);
                    }
                    else
                    {
                        // Bottom-right of the configuration page, 30 pixels in from each edge.
                        this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
                    }
                }
                else
                {
                    this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
                }
                if (this.gIO.module.autoConfig && !this.gIO.isOffline)
                {
                    this.btnSetting.Enabled = false;
                }
                // Matches the button height to Exit. Remote sessions set iniCtrl's height earlier
                // from the old button height, plus 10.
                this.btnSetting.Height = this.btnExit.Height;
                // Form height: bottom of Exit plus the status bar plus 35. Width: right edge of
                // the configuration page plus 25.
                base.Height = ((this.btnExit.Top + this.btnExit.Height) + this.statusBar.Height) + 0x23;
                base.Width = (this.tbConfiguration.Left + this.tbConfiguration.Width) + 0x19;
                // Collects the current control texts into gIO.uiName and gIO.uiValue, which the
                // English save below stores.
                this.uiCtrl.GetUIText();
                // English UI text is saved once per gIO, before LoadUIText applies the current
                // text.
                if (!this.gIO.LangSaved)
                {
                    this.gIO.LangSaved = true;
                    Document.SaveUILanguage(this.gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
                }
                this.uiCtrl.LoadUIText();
                // The current TT and FF must be read before LoadConfig selects the combo entries.
                this.ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
                // LoadConfig runs before activation, so the SelectedIndexChanged handlers it
                // triggers write no FF bits.
                this.LoadConfig(this.gIO);
                if (this.gIO.isRemote)
                {
                    // The three title forms are: remote, with firmware and "[Offline
                    // Configuration]"; offline, with no firmware; and online, with firmware only.
                    // Firmware 0xb207 shows as "B207".
                    this.Text = this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "] [Offline Configuration]";
                }
                else if (this.gIO.isOffline && !this.gIO.isRemote)
                {
                    this.Text = this.uiCtrl.ID + " [Offline Configuration]";
                }
                else
                {
                    this.Text = this.uiCtrl.ID + " Firmware[" + this.uiCtrl.Firmware.ToString("X4") + "]";
                }
                // Needs summary, which the constructor creates after ConfigID.
                this.summary.UpdateSummarize();
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "Exception at FormLoad");
            }
            // The refresh timer runs only when doModel. It starts at 2000 ms and is then tuned by
            // each tick.
            if (this.gIO.doModel)
            {
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh.Interval = 0x7d0;
            }
        }

        /// <summary>
        /// Repeats the shutdown steps of frm18_Closing once the monitor pass reports finished, then
        /// disables itself so this runs only once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1's interval is never set here, so it ticks at the Windows Forms Timer default
            // of 100 ms until the pass ends.
            waitTicks++;
            if (this.gIO.updateFinished)
            {
                // quit is set on gIO so that other code holding the same CIO can see the shutdown.
                this.gIO.quit = true;
                this.runFlag = false;
                // When Utility.Debug is set, the command pool is saved for the protocol in use:
                // Modbus pool for protocol 1 or more, DCON pool otherwise.
                if (Utility.Debug)
                {
                    if (this.gIO.useProtocol >= 1)
                    {
                        if (!this.gIO.hasModbusTable)
                        {
                            this.gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            this.gIO.SaveModbusPool(true, false);
                        }
                    }
                    if (this.gIO.useProtocol < 1)
                    {
                        this.gIO.SaveDCONPool(true, false);
                    }
                }
                this.activated = false;
                this.updateFinished = true;
                this.canShutdown = true;
                // Handlers are removed with new delegates over the same methods, which matches the
                // ones added in the constructor.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }
                // Disabled after one successful shutdown, so these steps never run twice.
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing runFlag first makes any later RunMonitor call skip the device updates. The 100
        /// ms sleep gives a pass in progress time to set gIO.updateFinished. Handlers are detached
        /// and canShutdown set only once that flag is true.
        /// </summary>
        private void frm18_Closing(object sender, CancelEventArgs e)
        {
            this.runFlag = false;
            // Cleared so that other code sharing this CIO can tell a first update has not yet
            // completed.
            this.gIO.hasFinishFirstUpdate = false;
            Thread.Sleep(100);
            waitTicks++;
            // e.Cancel is never set, so the close goes ahead whether or not shutdown completes
            // here.
            if (this.gIO.updateFinished)
            {
                this.gIO.quit = true;
                this.runFlag = false;
                if (Utility.Debug)
                {
                    if (this.gIO.useProtocol >= 1)
                    {
                        if (!this.gIO.hasModbusTable)
                        {
                            this.gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            this.gIO.SaveModbusPool(true, false);
                        }
                    }
                    if (this.gIO.useProtocol < 1)
                    {
                        this.gIO.SaveDCONPool(true, false);
                    }
                }
                if (this.gIO.updateFinished)
                {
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
            else
                this.timer1.Enabled = true;
        }

        public void OnUpdateMessage(string msg)
        {
            // Public hook for other code to put a message on the status bar.
            this.statusBar.Text = msg;
        }

        /// <summary>
        /// Var.waitFlag is raised for the whole write so tmrRefresh_Tick skips its pass. The flag
        /// is cleared after the try/catch, so it is also cleared when the write throws.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            // If Var.waitReady returns false nothing is written, but the flag is still cleared at
            // the end.
            if (Var.waitReady())
            {
                try
                {
                    if (this.gIO.isRemote)
                    {
                        // A remote session writes through the ini comment control instead of the
                        // module config path below.
                        this.iniCtrl.ToRemote();
                    }
                    else
                    {
                        byte tt = 0;
                        short result = 0;
                        // Type code entries read "[XX] name", so characters 1 and 2 parse as hex;
                        // "[0E] ..." gives 14. Multi-type modules other than 7018R send tt as 0.
                        if (!this.multiTypeCode || (this.uiCtrl.ID == "7018R"))
                        {
                            // With no selection, Items[-1] throws, and the catch raises "Show type
                            // code error" without writing.
                            string str = (string)this.cboTypeCode.Items[this.cboTypeCode.SelectedIndex];
                            tt = Convert.ToByte(str.Substring(1, 2), 0x10);
                            this.gIO.useAITypeCode[0] = tt;
                        }
                        // The module config is written with tt. For multi-type modules other than
                        // 7018R, tt stays 0.
                        result = this.ioConfig.UpdateModuleConfig(ref this.gIO, tt);
                        // A non-zero result from UpdateModuleConfig closes the form.
                        if (result != 0)
                        {
                            base.Close();
                        }
                        else
                        {
                            // When the module copies its type code to each channel, every channel
                            // of 7018R is set to tt. 0xff is skipped.
                            if (this.gIO.hasModuleToChTypeCode && (this.uiCtrl.ID == "7018R") && (tt != 0xff))
                            {
                                short channel = 0;
                                while (channel < this.uiCtrl.AICh)
                                {
                                    // Each channel's type code is read through the AI control, and
                                    // gIO's copy is then set to tt.
                                    this.ai.GetChTypeCode(channel);
                                    this.gIO.useAITypeCode[channel] = tt;
                                    channel = (short)(channel + 1);
                                }
                            }
                            // LoadConfig reselects the combos from gIO. The short sleep comes
                            // before the manual monitor pass.
                            this.LoadConfig(this.gIO);
                            Thread.Sleep(50);
                            // The loop is restarted by hand so new values show without waiting for
                            // the next tick.
                            this.runFlag = true;
                            this.RunMonitor();
                        }
                    }
                }
                catch (Exception exception)
                {
                    EventCenter.Raise(exception.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.runFlag = false;
            // runFlag is cleared before Close, so a pass started during closing skips device
            // access.
            base.Close();
        }

        /// <summary>
        /// A remote (offline file) session takes the protocol it is about to write,
        /// wantSetProtocol, not the one in use. Example for DCON: FF = 0x82 gives format index 2
        /// and filter index 1.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            bool found = false;
            // Replaces the form's CIO with the one passed in. Every caller in this class passes
            // gIO itself.
            this.gIO = io;
            int useProtocol = 0;
            if (this.gIO.isRemote)
            {
                useProtocol = this.gIO.wantSetProtocol;
            }
            else
            {
                useProtocol = this.gIO.useProtocol;
            }
            // A useProtocol below 1 means DCON, where the format index equals FF bits 0 and 1
            // directly.
            if (useProtocol < 1)
            {
                this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                this.cboInputFilter.SelectedIndex = (this.gIO.FF & 0x80) >> 7;
            }
            else if (this.gIO.slotComportNumber > 0)
            {
                this.cboDataFormat.SelectedIndex = 1;
                this.useDataFormat = 0;
            }
            else
            {
                // Under Modbus, format 0 is the second entry and any other format shows as the
                // first. FF = 0x02 gives index 0.
                if ((this.gIO.FF & 3) == 0)
                {
                    this.cboDataFormat.SelectedIndex = 1;
                }
                else
                {
                    this.cboDataFormat.SelectedIndex = 0;
                }
                this.useDataFormat = (short)(this.gIO.FF & 3);
                // The filter index is FF bit 7 under both protocols: FF = 0x80 selects 50Hz.
                this.cboInputFilter.SelectedIndex = (this.gIO.FF & 0x80) >> 7;
            }
            if (!this.multiTypeCode || (this.uiCtrl.ID == "7018R"))
            {
                // The loop does not stop at a match, so the last entry whose code equals TT is
                // selected. With no match the user gets a message and the selection is left as it
                // was.
                for (int i = 0; i < this.cboTypeCode.Items.Count; i++)
                {
                    string str = (string)this.cboTypeCode.Items[i];
                    // Parses the two hex digits inside the brackets. "[1A] ..." gives 26, which is
                    // compared with TT.
                    if (Convert.ToByte(str.Substring(1, 2), 0x10) == this.gIO.TT)
                    {
                        // Channel 0 holds the module-wide code, the same slot ConfigID fills for
                        // single-type modules.
                        this.gIO.useAITypeCode[0] = (byte)this.gIO.TT;
                        this.cboTypeCode.SelectedIndex = i;
                        found = true;
                    }
                }
                if (!found)
                {
                    // The ID and the message text are joined with no space between them, and TT is
                    // shown as two hex digits followed by "h".
                    MessageBox.Show(this.gIO.module.ID + "has not type " + $"{this.gIO.TT:X2}h", "Error");
                }
            }
        }

        /// <summary>
        /// Runs only after the first activation, so SelectedIndex values set during load and
        /// refresh write no FF bits. Under Modbus the list is formatString[2], then
        /// formatString[0], so index 0 maps to format 2 and index 1 to format 0.
        /// </summary>
        private void cboDataFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.frmActivated && this.activated)
            {
                // Under Modbus, an index other than 0 or 1 leaves format at 0, which clears both
                // bits.
                byte format = 0;
                if (this.gIO.isRemote)
                {
                    if (this.gIO.wantSetProtocol > 0)
                    {
                        switch (this.cboDataFormat.SelectedIndex)
                        {
                            case 0:
                                format = 2;
                                break;

                            case 1:
                                format = 0;
                                break;
                        }
                    }
                    else
                    {
                        // Under DCON the index is cast to byte, so -1 becomes 255. That value
                        // matches no case below, and nothing is written.
                        format = (byte)this.cboDataFormat.SelectedIndex;
                    }
                    // Format value to FF bits 0 and 1: 0 clears both, 1 sets bit 0, 2 sets bit 1,
                    // 3 sets both. Only the remote path handles 3.
                    switch (format)
                    {
                        case 0:
                        case 1:
                            this.ioConfig.SetFFBit(0, format);
                            this.ioConfig.SetFFBit(1, 0);
                            break;

                        case 2:
                            this.ioConfig.SetFFBit(0, 0);
                            this.ioConfig.SetFFBit(1, 1);
                            break;

                        case 3:
                            this.ioConfig.SetFFBit(0, 1);
                            this.ioConfig.SetFFBit(1, 1);
                            break;
                    }
                    return;
                }
                // An online session uses useProtocol. Index 0 writes format 2 (bit 0 clear, bit 1
                // set) and index 1 writes format 0.
                if (this.gIO.useProtocol > 0)
                {
                    switch (this.cboDataFormat.SelectedIndex)
                    {
                        case 0:
                            format = 2;
                            break;

                        case 1:
                            format = 0;
                            break;
                    }
                }
                else
                {
                    format = (byte)this.cboDataFormat.SelectedIndex;
                }
                switch (format)
                {
                    case 0:
                    case 1:
                        // Format 1 sets bit 0 and clears bit 1; format 0 clears both.
                        this.ioConfig.SetFFBit(0, format);
                        this.ioConfig.SetFFBit(1, 0);
                        break;

                    case 2:
                        this.ioConfig.SetFFBit(0, 0);
                        this.ioConfig.SetFFBit(1, 1);
                        break;
                }
            }
        }

        /// <summary>
        /// The filter combo lists 60Hz then 50Hz, so its index goes straight into FF bit 7.
        /// </summary>
        private void cboInputFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.frmActivated && this.activated)
            {
                // Index 1 (50Hz) sets FF bit 7, and index 0 (60Hz) clears it.
                this.ioConfig.SetFFBit(7, (byte)this.cboInputFilter.SelectedIndex);
            }
        }

        /// <summary>
        /// Only a remote session edits the stored MODULE_CONFIG command. There is no activation
        /// check, so selections made by LoadConfig also rewrite it. The GetCmd index stays -1 when
        /// no such command exists, and nothing is changed.
        /// </summary>
        private void cboTypeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            int cmdIndex = -1;
            string cmd = string.Empty;
            string errmsg = string.Empty;
            if (this.gIO.isRemote)
            {
                byte typeCode = 0;
                // Entries follow ConfigID's "[XX] name" layout, so characters 1 and 2 are the
                // code.
                string item = (string)this.cboTypeCode.Items[this.cboTypeCode.SelectedIndex];
                typeCode = Convert.ToByte(item.Substring(1, 2), 0x10);
                // GetCmd returns the stored command text and sets cmdIndex to its position.
                cmd = this.gIO.GetCmd("MODULE_CONFIG", ref cmdIndex);
                if (cmdIndex != -1)
                {
                    // Takes 8 characters from offset 2 and replaces the 2nd and 3rd of them with
                    // the new code as two hex digits: AABBCCDD becomes AA, new code, CCDD.
                    string config = cmd.Substring(2, 8);
                    // Example: config "01234567" with new code 0x1A becomes "011A4567".
                    config = config.Substring(0, 2) + typeCode.ToString("X2") + config.Substring(4, 4);
                    this.gIO.SetCmd(ref cmdIndex, "25", "MODULE_CONFIG", config, ref errmsg);
                }
            }
        }

        /// <summary>
        /// Runs once. The first activation enables the handlers and starts the first monitor pass.
        /// </summary>
        private void frm18_Activated(object sender, EventArgs e)
        {
            if (!this.frmActivated)
            {
                // Announces the activation to EventCenter, passing this form's CIO, before the
                // flags are set.
                EventCenter.OnActivateUIEvent(this.gIO);
                this.frmActivated = true;
                this.activated = true;
                this.runFlag = true;
                // Runs the first pass immediately instead of waiting for tmrRefresh, which starts
                // at 2000 ms.
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Restores and focuses the window. gotFocus turns on after 5 calls, or earlier after a
        /// mouse move over the form, a tab change, or a mouse move on the configuration page.
        /// </summary>
        public void UI_Activated()
        {
            if (base.WindowState != FormWindowState.Normal)
            {
                // A minimized or maximized window is shown and restored to normal before it is
                // activated.
                base.Show();
                base.WindowState = FormWindowState.Normal;
            }
            base.Activate();
            base.Focus();
            this.updateCount++;
            if (((this.updateCount >= 5) || this.keyPressed) || Var.ui_activated)
            {
                // The shared flag is consumed here, so another form's tab change or page mouse
                // move counts only once.
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        private void UI_Thermo_Deactivate(object sender, EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refreshes only the summary page, with no device read or config reload.
            this.summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Delegates the save to gIO, which decides the content and the location.
            this.gIO.SaveIOSummary();
        }

        private void UI_Thermo_MouseMove(object sender, MouseEventArgs e)
        {
            this.keyPressed = true;
        }

        private void tabAIThermo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Var.ui_activated is static, so it is shared across forms until UI_Activated consumes
            // it.
            Var.ui_activated = true;
        }

        private void tbConfiguration_MouseMove(object sender, MouseEventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// Skipped while Var.waitFlag is set, so a write from btnSetting_Click never overlaps a
        /// monitor pass. The next interval is the measured loop time plus 100; a 350 loop time
        /// gives a 450 ms interval.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared on every tick that is not held by waitFlag, and it is
                // not set back here.
                Var.canUpdate = false;
                // A set stopUpdate pauses passes but leaves the interval at its last value.
                if (!this.gIO.stopUpdate)
                {
                    this.RunMonitor();
                    Var.maxLooptime = this.gIO.oneLoopTime + 100.0;
                    // The cast truncates: a loop time of 350.7 gives 450.7, which becomes a 450 ms
                    // interval.
                    this.tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer components container when disposing. The base Form then disposes
            // its child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds pages to tabAIThermo in the order ConfigID's fixed TabPages indexes rely on, with
        /// About last, and wires every form and control event used above. Both timers start
        /// disabled, the D-Sub label and box start hidden, and the 864 by 519 client size is
        /// overwritten by frm18_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UI_Thermo));
            this.tbConfiguration = new TabPage();
            this.txtDSub = new TextBox();
            this.lbDSub = new Label();
            this.lbDataFormat = new Label();
            this.cboDataFormat = new ComboBox();
            this.lbFilter = new Label();
            this.cboInputFilter = new ComboBox();
            this.lbTypeCode = new Label();
            this.cboTypeCode = new ComboBox();
            this.btnSetting = new Button();
            this.tabAIThermo = new TabControl();
            this.tbAI = new TabPage();
            this.tbWDT = new TabPage();
            this.tbEvent = new TabPage();
            this.tbSummary = new TabPage();
            this.tbAiCalibrate = new TabPage();
            this.tbAbout = new TabPage();
            this.lstAbout = new ListBox();
            this.btnExit = new Button();
            this.statusBar = new StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbConfiguration.SuspendLayout();
            this.tabAIThermo.SuspendLayout();
            this.tbAbout.SuspendLayout();
            base.SuspendLayout();
            this.tbConfiguration.Controls.Add(this.txtDSub);
            this.tbConfiguration.Controls.Add(this.lbDSub);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new Point(4, 0x19);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new Size(0x34d, 430);
            this.tbConfiguration.Text = "Configuration";
            this.tbConfiguration.MouseMove += new MouseEventHandler(this.tbConfiguration_MouseMove);
            this.txtDSub.Location = new Point(0x91, 0x10d);
            this.txtDSub.Name = "txtDSub";
            this.txtDSub.Size = new Size(0x36, 0x17);
            this.txtDSub.TabIndex = 0x72;
            this.txtDSub.Text = "0";
            this.txtDSub.Visible = false;
            this.lbDSub.Location = new Point(10, 0x10d);
            this.lbDSub.Name = "lbDSub";
            this.lbDSub.Size = new Size(0x74, 0x13);
            this.lbDSub.Text = "DSub Connector";
            this.lbDSub.Visible = false;
            this.lbDataFormat.Location = new Point(10, 0x97);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new Size(0x6d, 0x10);
            this.lbDataFormat.Text = "Analog Format";
            this.cboDataFormat.Location = new Point(0x91, 0x92);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new Size(0x7c, 0x17);
            this.cboDataFormat.TabIndex = 0x4e;
            this.cboDataFormat.SelectedIndexChanged += new EventHandler(this.cboDataFormat_SelectedIndexChanged);
            this.lbFilter.Location = new Point(10, 0xb0);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new Size(0x54, 0x10);
            this.lbFilter.Text = "60/50 Hz";
            this.cboInputFilter.Location = new Point(0x91, 0xab);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new Size(0x7c, 0x17);
            this.cboInputFilter.TabIndex = 0x48;
            this.cboInputFilter.SelectedIndexChanged += new EventHandler(this.cboInputFilter_SelectedIndexChanged);
            this.lbTypeCode.Location = new Point(10, 0xcb);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new Size(0x6d, 0x10);
            this.lbTypeCode.Text = "Type Code";
            this.cboTypeCode.Location = new Point(0x91, 0xc6);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new Size(0x7c, 0x17);
            this.cboTypeCode.TabIndex = 0x45;
            this.cboTypeCode.SelectedIndexChanged += new EventHandler(this.cboTypeCode_SelectedIndexChanged);
            this.btnSetting.Location = new Point(0x195, 0x149);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new Size(0xe0, 0x1b);
            this.btnSetting.TabIndex = 0x3c;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            this.tabAIThermo.Controls.Add(this.tbConfiguration);
            this.tabAIThermo.Controls.Add(this.tbAI);
            this.tabAIThermo.Controls.Add(this.tbWDT);
            this.tabAIThermo.Controls.Add(this.tbEvent);
            this.tabAIThermo.Controls.Add(this.tbSummary);
            this.tabAIThermo.Controls.Add(this.tbAiCalibrate);
            this.tabAIThermo.Controls.Add(this.tbAbout);
            this.tabAIThermo.Location = new Point(8, 0);
            this.tabAIThermo.Name = "tabAIThermo";
            this.tabAIThermo.SelectedIndex = 0;
            this.tabAIThermo.Size = new Size(0x355, 0x1cb);
            this.tabAIThermo.TabIndex = 0x35;
            this.tabAIThermo.SelectedIndexChanged += new EventHandler(this.tabAIThermo_SelectedIndexChanged);
            this.tbAI.Location = new Point(4, 0x19);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new Size(0x2c9, 430);
            this.tbAI.Text = "AI";
            this.tbWDT.Location = new Point(4, 0x19);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new Size(0x2c9, 430);
            this.tbWDT.Text = "Host WDT";
            this.tbEvent.Location = new Point(4, 0x19);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new Size(0x2c9, 430);
            this.tbEvent.Text = "Commands Log";
            this.tbSummary.Location = new Point(4, 0x19);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new Size(0x2c9, 430);
            this.tbSummary.Text = "Summary";
            this.tbAiCalibrate.Location = new Point(4, 0x19);
            this.tbAiCalibrate.Name = "tbAiCalibrate";
            this.tbAiCalibrate.Size = new Size(0x2c9, 430);
            this.tbAiCalibrate.Text = "AI Calibratation";
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new Point(4, 0x19);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new Size(0x2c9, 430);
            this.tbAbout.Text = "About";
            this.lstAbout.Location = new Point(7, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new Size(0x2e0, 0x192);
            this.lstAbout.TabIndex = 0;
            this.btnExit.Location = new Point(8, 0x1d1);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(0x4a, 0x18);
            this.btnExit.TabIndex = 0x34;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.statusBar.Location = new Point(0, 0x1ef);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(0x360, 0x18);
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.tmrRefresh.Tick += new EventHandler(this.tmrRefresh_Tick);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            base.ClientSize = new Size(0x360, 0x207);
            base.Controls.Add(this.statusBar);
            base.Controls.Add(this.tabAIThermo);
            base.Controls.Add(this.btnExit);
            this.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "UI_Thermo";
            this.Text = "frm18";
            base.Deactivate += new EventHandler(this.UI_Thermo_Deactivate);
            base.Load += new EventHandler(this.frm18_Load);
            base.Activated += new EventHandler(this.frm18_Activated);
            base.Closing += new CancelEventHandler(this.frm18_Closing);
            base.MouseMove += new MouseEventHandler(this.UI_Thermo_MouseMove);
            this.tbConfiguration.ResumeLayout(false);
            this.tabAIThermo.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
