/*
 * Windows Forms dialog that configures and monitors a strain-gauge I/O module through one shared
 * CIO object, which it also hands to every child control it creates. The constructor builds the
 * designer controls, and ConfigID then sets per-model options from the module ID string and places
 * the child pages: AI, linear mapping, configuration, alarms, DI, counter, LED and watchdog. On
 * load, UIRefresh reads the module configuration into gIO and LoadConfig maps it into the combo
 * boxes. The first activation runs one RunMonitor pass, and in model mode tmrRefresh repeats it
 * with an interval that follows the measured loop time. Closing waits for gIO.updateFinished,
 * retrying from timer1 until the current pass has ended, before it sets canShutdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
namespace LANNOTRA
{
    /// <summary>
    /// The form keeps the shared CIO in gIO, so changes made by any page or handler are seen by all
    /// the others through the same object.
    /// </summary>
    public class frmStrain_Gauge : System.Windows.Forms.Form
    {

        #region Windows Form Designer generated code
        /// <summary>
        /// Other code addresses pages by position: 0 Configuration, 1 AI, 3 Linear Mapping, 5 WDT.
        /// The Controls.Add order in InitializeComponent therefore decides which page each child
        /// control lands on.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbLinear;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.Label lbDataFormat;
        private System.Windows.Forms.ComboBox cboDataFormat;
        private System.Windows.Forms.Label lbFilter;
        private System.Windows.Forms.ComboBox cboInputFilter;
        private System.Windows.Forms.Label lbTypeCode;
        private System.Windows.Forms.ComboBox cboTypeCode;
        /// <summary>
        /// This page is removed at run time for module IDs starting with 7014, after ConfigID has
        /// finished adding controls to pages by index.
        /// </summary>
        private System.Windows.Forms.TabPage tbExcitation;
        private System.Windows.Forms.Button btnAOPowerOn;
        /// <summary>
        /// Holds the excitation voltage as text; btnWriteAO_Click and btnAOPowerOn_Click parse it
        /// with Utility.Str2Float, and showExcitation overwrites it with the value read back.
        /// </summary>
        private System.Windows.Forms.TextBox txtVO;
        private System.Windows.Forms.Label lbExcitation;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnWriteAO;
        private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// Enabled only from the Closing handler when a pass was still running; each tick retries
        /// the shutdown steps until gIO.updateFinished is true, then disables itself.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        /// <summary>
        /// Drives repeated RunMonitor calls in model mode; it starts at 2000 and is then reset
        /// after each pass to the last loop time plus 100.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases designer components only on an explicit dispose; base.Dispose then disposes the
        /// form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: creates the controls, sets positions and texts, and wires events.
        /// Layout stays suspended until every property has been set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStrain_Gauge));
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.tbExcitation = new System.Windows.Forms.TabPage();
            this.btnWriteAO = new System.Windows.Forms.Button();
            this.lbUnit = new System.Windows.Forms.Label();
            this.btnAOPowerOn = new System.Windows.Forms.Button();
            this.txtVO = new System.Windows.Forms.TextBox();
            this.lbExcitation = new System.Windows.Forms.Label();
            this.tbLinear = new System.Windows.Forms.TabPage();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbExcitation.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbExcitation);
            this.tabAI.Controls.Add(this.tbLinear);
            this.tabAI.Controls.Add(this.tbAlarm);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(8, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(667, 376);
            this.tabAI.TabIndex = 0;
            this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(659, 347);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(378, 197);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(263, 25);
            this.btnSetting.TabIndex = 120;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(10, 169);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(111, 18);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Items.Add("Engineering");
            this.cboDataFormat.Items.Add("Percent");
            this.cboDataFormat.Items.Add("2\'s Complement");
            this.cboDataFormat.Location = new System.Drawing.Point(145, 164);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 84;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(10, 197);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(126, 18);
            this.lbFilter.Text = "Filter (60/50Hz)";
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Items.Add("60Hz");
            this.cboInputFilter.Items.Add("50Hz");
            this.cboInputFilter.Location = new System.Drawing.Point(145, 192);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 83;
            this.cboInputFilter.SelectedIndexChanged += new System.EventHandler(this.cboInputFilter_SelectedIndexChanged);
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(10, 141);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(103, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(145, 136);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 82;
            this.cboTypeCode.SelectedIndexChanged += new System.EventHandler(this.cboTypeCode_SelectedIndexChanged);
            // 
            // tbAI
            // 
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(659, 347);
            this.tbAI.Text = "AI";
            // 
            // tbExcitation
            // 
            this.tbExcitation.Controls.Add(this.btnWriteAO);
            this.tbExcitation.Controls.Add(this.lbUnit);
            this.tbExcitation.Controls.Add(this.btnAOPowerOn);
            this.tbExcitation.Controls.Add(this.txtVO);
            this.tbExcitation.Controls.Add(this.lbExcitation);
            this.tbExcitation.Location = new System.Drawing.Point(4, 25);
            this.tbExcitation.Name = "tbExcitation";
            this.tbExcitation.Size = new System.Drawing.Size(659, 347);
            this.tbExcitation.Text = "Excitation";
            // 
            // btnWriteAO
            // 
            this.btnWriteAO.Location = new System.Drawing.Point(408, 36);
            this.btnWriteAO.Name = "btnWriteAO";
            this.btnWriteAO.Size = new System.Drawing.Size(122, 22);
            this.btnWriteAO.TabIndex = 5;
            this.btnWriteAO.Text = "Write AO";
            this.btnWriteAO.Click += new System.EventHandler(this.btnWriteAO_Click);
            // 
            // lbUnit
            // 
            this.lbUnit.Location = new System.Drawing.Point(319, 36);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(65, 19);
            this.lbUnit.Text = "0 ~ 10 V";
            // 
            // btnAOPowerOn
            // 
            this.btnAOPowerOn.Location = new System.Drawing.Point(31, 85);
            this.btnAOPowerOn.Name = "btnAOPowerOn";
            this.btnAOPowerOn.Size = new System.Drawing.Size(156, 26);
            this.btnAOPowerOn.TabIndex = 3;
            this.btnAOPowerOn.Text = "Set As Power On Value";
            this.btnAOPowerOn.Click += new System.EventHandler(this.btnAOPowerOn_Click);
            // 
            // txtVO
            // 
            this.txtVO.Location = new System.Drawing.Point(196, 32);
            this.txtVO.Name = "txtVO";
            this.txtVO.Size = new System.Drawing.Size(117, 23);
            this.txtVO.TabIndex = 2;
            // 
            // lbExcitation
            // 
            this.lbExcitation.Location = new System.Drawing.Point(31, 32);
            this.lbExcitation.Name = "lbExcitation";
            this.lbExcitation.Size = new System.Drawing.Size(159, 23);
            this.lbExcitation.Text = "Excitation Voltage Output";
            // 
            // tbLinear
            // 
            this.tbLinear.Location = new System.Drawing.Point(4, 25);
            this.tbLinear.Name = "tbLinear";
            this.tbLinear.Size = new System.Drawing.Size(659, 347);
            this.tbLinear.Text = "Linear Mapping";
            // 
            // tbAlarm
            // 
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(659, 347);
            this.tbAlarm.Text = "DI0/Alarm";
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(659, 347);
            this.tbWDT.Text = "WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(659, 347);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(659, 347);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(659, 347);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 0);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(605, 242);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 420);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(685, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 390);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(69, 24);
            this.btnExit.TabIndex = 129;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmStrain_Gauge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(685, 444);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAI);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStrain_Gauge";
            this.Text = "frmStrain_Gauge";
            this.Load += new System.EventHandler(this.frmStrain_Gauge_Load);
            this.Activated += new System.EventHandler(this.frmStrain_Gauge_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmStrain_Gauge_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmStrain_Gauge_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbExcitation.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region declare
        /// <summary>
        /// Form-level shutdown flag, set true by Closing or timer1; it is separate from
        /// gIO.updateFinished, which RunMonitor toggles around each pass.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Tick count at the start of the latest RunMonitor pass, used both for gIO.oneLoopTime and
        /// for the method's return value.
        /// </summary>
        private double startLoopTime = 0;
        /// <summary>
        /// Public flag that becomes true only after Closing or timer1 finds no pass in progress.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated once enough activations or user interaction have been seen.
        /// </summary>
        public bool gotFocus = false;

        public CIO gIO;
        private WDTCtrl wdt;
        private AICtrl ai;
        private ConfigCtrl ioConfig;
        private aiAlarmCtrl aiAlm;
        private DOAlarmCtrl doAlm;
        private DICtrl di;
        private DICntCtrl diCnt;
        private LEDCtrl led;
        private LinearCtrl linCtrl;
        private iniComment iniCtrl;
        /// <summary>
        /// Per-channel bridge selectors, created only for 87016 modules; each name is "CH" plus the
        /// channel index, which OnBridgeChanged parses back.
        /// </summary>
        private ComboBox[] cboBridge;
        private byte[] enableChBit;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// True after the first Activated event; the format, filter and type-code handlers ignore
        /// selection changes until then, so the selections made during load set no configuration
        /// bits.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates the change handlers. GetBridgeStatus clears it while setting the bridge combos, so
        /// OnBridgeChanged does not write those values back to the module.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Keeps RunMonitor and RunModel doing work. It is cleared by Exit, Closing, timer1, a
        /// failed configuration write and a grade 2 config event.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Offline mode passed in by the constructor and given to each child control.
        /// </summary>
        private bool OfflineFlag = false;

        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;

        /// <summary>
        /// One element per bridge channel, each holding a combo index (0 Full Bridge, 1 Half
        /// Bridge); OnBridgeChanged packs them as CH0 + 2 × CH1.
        /// </summary>
        private byte[] bridgeBit = new byte[2];
        /// <summary>
        /// True for 87016 modules. These hide the module-wide type code combo, so btnSetting_Click
        /// sends type code 0 and LoadConfig skips matching TT.
        /// </summary>
        private bool multiTypeCode = false;
        private short chMode = 0;
        private short useDataFormat = 0;
        private short[] useChTypeCode = new short[2];
        private bool pressed = false;

        private bool enableLinearMap = false;
        private float[,] rangeL = new float[2, 10];
        private float[,] rangeH = new float[2, 10];

        /// <summary>
        /// Capability flags chosen per model in ConfigID and passed to the ConfigCtrl constructor.
        /// </summary>
        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;

        /// <summary>
        /// Filled by ioConfig.GetConfig in UIRefresh; cboTypeCode_SelectedIndexChanged later stores
        /// the selected combo index in useTT.
        /// </summary>
        private byte useTT = 0;
        private byte useFF = 0;

        /// <summary>
        /// Counts UI_Activated calls; at five it sets gotFocus.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by any mouse movement over the form; UI_Activated treats it as user interaction.
        /// </summary>
        private bool keyPressed = false; 
        #endregion

        #region init
        /// <summary>
        /// uiCtrl is created before InitializeComponent, and ConfigID runs only after the designer
        /// controls exist because it moves and fills them. Config and exception subscriptions are
        /// made only in model mode. The Closing handler removes the subscriptions made here.
        /// </summary>
        public frmStrain_Gauge(CIO io, Boolean ifOffline)
        {
            // The assembly name and version are kept for the About list that LoadVer builds.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = assembly.GetName();
            assemName = assemblyName.Name;
            assemVer = assemblyName.Version.ToString(); 

            gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
            canShutdown = false;
            activated = false;
            frmActivated = false;
            InitializeComponent();
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            if(io.needShow) EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            // A failure while building the pages is reported through EventCenter rather than
            // thrown, so construction completes with whatever pages were built.
            try
            {
                OfflineFlag = ifOffline;
                ConfigID();
                
                // The log and summary controls are sized to fill their tab pages.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Init UI failed "); 
            }
        }

        /// <summary>
        /// Rebuilds the data format list when the protocol changes. Below 1 it lists
        /// Var.formatString entries in order, so the combo index equals the FF format value.
        /// Otherwise it lists only entries 2 and 0, so index 0 means format 2 and index 1 means
        /// format 0, the mapping cboDataFormat_SelectedIndexChanged and LoadConfig use.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            cboDataFormat.Items.Clear();
            if (protocol < 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    cboDataFormat.Items.Add(Var.formatString[i]);
                }
            }
            else
            {
                supportModbusEngineer = true;
                cboDataFormat.Items.Add(Var.formatString[2]);
                cboDataFormat.Items.Add(Var.formatString[0]);
            }
        }

        /// <summary>
        /// Sets per-model options from uiCtrl.ID, fills the format and type-code combos, then
        /// creates the child controls and places them on pages by index. LoadConfig and the change
        /// handlers rely on the combo contents set here. Exceptions are reported through
        /// EventCenter.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                //init model
                string moduleName = uiCtrl.ID;
                int fv = uiCtrl.Firmware;
                cboDataFormat.Items.Clear();
                // Below protocol 1 the three formats are listed in FF order. Otherwise the
                // two-entry list is reversed relative to FF, so index 0 is format 2.
                if (gIO.useProtocol < 1)
                {
                    supportModbusEngineer = false;
                    for (int i = 0; i < 3; i++) cboDataFormat.Items.Add(Var.formatString[i]);
                }
                else
                {
                    supportModbusEngineer = true;
                    cboDataFormat.Items.Add(Var.formatString[2]);
                    cboDataFormat.Items.Add(Var.formatString[0]);
                }
                //init special module
                if (uiCtrl.ID.IndexOf("87016") >= 0)
                {
                    multiTypeCode = true;
                    supportModuleTypeCode = false;
                    lbFilter.Location = lbDataFormat.Location;
                    cboInputFilter.Location = cboDataFormat.Location;

                    lbDataFormat.Location = lbTypeCode.Location;
                    cboDataFormat.Location = cboTypeCode.Location;

                    lbTypeCode.Visible = false;
                    cboTypeCode.Visible = false;

                    supportParity = true;
                    supportDelay = true;
                    enableChBit = new byte[2];
                    cboBridge = new ComboBox[2];

                    // Each bridge combo offers Full Bridge (index 0) and Half Bridge (index 1);
                    // the arrays and the fixed placement below cover two channels.
                    for (int i = 0; i < uiCtrl.AICh; i++)
                    {
                        cboBridge[i] = new ComboBox();
                        // OnBridgeChanged reads the channel number back from this name.
                        cboBridge[i].Name = "CH" + i.ToString();

                        cboBridge[i].Items.Add("Full Bridge");
                        cboBridge[i].Items.Add("Half Bridge");

                        for (int j = 0; j < gIO.totalSupportAITypeCode; j++)
                            cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[j], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[j]]);
                        cboBridge[i].SelectedIndexChanged += new EventHandler(OnBridgeChanged);
                        tbAI.Controls.Add(cboBridge[i]);
                    }
                    cboBridge[0].Left = 370;
                    cboBridge[0].Top = 45;
                    cboBridge[0].Width = 140;
                    cboBridge[1].Left = 370;
                    cboBridge[1].Top = 75;
                    cboBridge[1].Width = 140;
                }
                else if (uiCtrl.ID.Substring(0, 4) == "7016")
                {
                    multiTypeCode = false;
                    supportModuleTypeCode = true;
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);

                    // Delay and parity depend on separate firmware thresholds; a firmware value of
                    // exactly 45318 enables parity but not delay.
                    if (uiCtrl.Firmware >= 45319) supportDelay = true; else supportDelay = false;
                    if (uiCtrl.Firmware >= 45318) supportParity = true; else supportParity = false;
                }
                else if (uiCtrl.ID.Substring(0, 4) == "7014")
                {
                    multiTypeCode = false;
                    supportModuleTypeCode = true;
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    supportDelay = false;
                    supportParity = false;
                }

                //init AI
                ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
                tbAI.Controls.Add(ai);
                linCtrl = new LinearCtrl(gIO, OfflineFlag, gIO.supportAITypeCode);
                tabAI.TabPages[3].Controls.Add(linCtrl);
                ai.Width += 250;

                //init Config
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                //init Alarm
                aiAlm = new aiAlarmCtrl(gIO);
                tbAlarm.Controls.Add(aiAlm);
                doAlm = new DOAlarmCtrl(gIO, OfflineFlag, 2);
                tbAlarm.Controls.Add(doAlm);
                doAlm.Top = aiAlm.Top + aiAlm.Height;
                di = new DICtrl(gIO, OfflineFlag);
                tbAlarm.Controls.Add(di);
                di.Top = doAlm.Top;
                di.Left = doAlm.Left + doAlm.Width + 10;
                diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                tbAlarm.Controls.Add(diCnt);
                diCnt.Left = di.Left;
                diCnt.Top = di.Top + di.Height;
                //init ledio
                if (uiCtrl.ID.IndexOf("D") >= 0)
                {
                    led = new LEDCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(led);
                    led.Location = new Point(ai.Left, ai.Top + ai.Height + 20);
                }

                tabAI.TabPages[0].Controls.Add(ioConfig);

                //init page
                wdt = new WDTCtrl(gIO, OfflineFlag);
                tabAI.TabPages[5].Controls.Add(wdt);

                // Removing the excitation page last keeps the indices used above valid; after
                // removal, the later pages shift down by one.
                if (uiCtrl.ID.Substring(0, 4) == "7014")
                {
                    tabAI.TabPages.RemoveAt(2);
                }
                // With auto configuration on a live module, the configuration editors and the
                // power-on button are disabled.
                if (gIO.module.autoConfig && (!gIO.isOffline))
                {
                    cboDataFormat.Enabled = false;
                    cboTypeCode.Enabled = false;
                    cboDataFormat.Enabled = false;
                    btnSetting.Enabled = false;
                    btnAOPowerOn.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Reloads everything from the module. ioConfig.GetConfig fills gIO, useTT and useFF first,
        /// and LoadConfig then maps those values into the combos, so these two calls must stay in
        /// this order. GetBridgeStatus ends by setting activated, which enables the change
        /// handlers.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig(gIO);
            ai.updateRefresh();
            //AOUpdate
            showExcitation();
            GetBridgeStatus();
            if (aiAlm != null) aiAlm.GetAlarmConfig();
            if (doAlm != null) doAlm.GetPowerOnSafeConfig();
            if (wdt != null) wdt.UpdateWDT();
            // The DI counter check runs only when the module reports DI channels.
            if (uiCtrl.DICh > 0) diCnt.CheckDICntBytes(0);
            summary.UpdateSummarize();
        }

        /// <summary>
        /// For protocol below 1, writes the queued offline commands to "&lt;IO parameter&gt;.ini"
        /// in the search result folder. The file has a [SYSTEM] header, a [COMMENTS] section, a hex
        /// TOTAL count and one title=command line per entry. For 26 commands, TOTAL=1A is written.
        /// Titles and commands are paired by position.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string searchResultPath = Document.searchResultPath;
                string commandFile = Utility.ToIOParameter(gIO) + ".ini";
                Log offlineLog = new Log(searchResultPath, commandFile);
                offlineLog.OpenOverwrite("[SYSTEM]");
                List<string> lineList = new List<string>();
                lineList.Add("[COMMENTS]");
                foreach (string val in OffLineIO.INIComment) lineList.Add(val);
                lineList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                foreach (string cmd in gIO.offlineCmdList)
                {
                    lineList.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], cmd));
                    i++;
                }
                offlineLog.Overwrite(lineList);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        #endregion

        #region UI events
        /// <summary>
        /// The About page is removed first, so it is never shown, though LoadVer still fills its
        /// list.
        /// </summary>
        private void frmStrain_Gauge_Load(object sender, System.EventArgs e)
        {
            tabAI.Controls.Remove(tbAbout);
            try
            {
                tabAI.SelectedIndex = 0;
                if (!gIO.module.ru87K)
                {
                    // On a remote module without the ru87K flag, the setting button moves from the
                    // configuration page to the Exit row and writes the whole configuration
                    // through iniComment. Otherwise it stays on the configuration page, 30 pixels
                    // from its right and bottom edges.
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
                        iniCtrl.AdjustUI(btnSetting);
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

                if(gIO.module.autoConfig && (!gIO.isOffline))
                {
                    btnSetting.Enabled = false;
                }

                // The form size is derived from the Exit row and the configuration page width.
                btnSetting.Height = btnExit.Height;
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;
                // activated stays false while UIRefresh fills the combos, so their handlers do
                // nothing; GetBridgeStatus inside UIRefresh turns it back on.
                activated = false;
                uiCtrl.GetUIText();
                // UI texts are saved in English once per CIO, before the language texts are
                // loaded.
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                UIRefresh();
                lbUnit.Text = "0 ~ 10 V";
                if (gIO.isRemote)
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                else if (gIO.isOffline && (!gIO.isRemote)) this.Text = uiCtrl.ID + " [Offline Configuration]";
                else this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                LoadVer(); 
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }
            // Runs even if loading threw; the refresh timer starts only in model mode.
            summary.UpdateSummarize();
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Blocking polling loop with the same steps as RunMonitor. It repeats until runFlag is
        /// cleared, sleeps 5 ms and pumps messages with DoEvents on every pass.
        /// </summary>
        private void RunModel()
        {
            // step records the last stage reached, so the status bar message shows where a pass
            // failed.
            short step = 0;
            short[] doArray = new short[gIO.module.doCh];
            while (runFlag)
            {
                try
                {
                    diCnt.UpdateCnt();
                    if (uiCtrl.ID.IndexOf("87016") >= 0)
                    {
                        step = 0;
                        ai.UpdateAI();
                        step = 1;
                        short diByte0 = 0;
                        short diByte1 = 0;
                        short diByte2 = 0;
                        di.UpdateAlarmDIO(ref diByte0, ref diByte1, ref diByte2);
                        step = 2;
                        doAlm.UpdateAlarmDO();

                    }
                    else
                    {
                        step = 3;
                        ai.UpdateAI();
                        short diByte0 = 0;
                        short diByte1 = 0;
                        short diByte2 = 0;
                        step = 4;
                        di.UpdateAlarmDIO(ref diByte0, ref diByte1, ref diByte2);
                        step = 5;
                        doAlm.UpdateAlarmDO();
                    }
                    step = 6;
                    linCtrl.UpdateLinearMap(gIO.useAITypeCode);

                    step = 7;
                    wdt.UpdateWDT();
                    step = 8;
                    for (short i = 0; i < gIO.module.aiCh; i++)
                    {
                        aiAlm.UpdateUseTypeCode(i);
                    }
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                Thread.Sleep(5);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs one polling pass in this order: DI counters, AI, DI alarm bits, DO alarms, linear
        /// mapping, watchdog, then the alarm type code for each AI channel. gIO.updateFinished is
        /// false during the pass, so the close logic waits for it. Returns the ticks elapsed since
        /// startLoopTime; when runFlag is off, startLoopTime keeps its earlier value.
        /// </summary>
        public uint RunMonitor()
        {
            short step = 0;
            short[] doArray = new short[gIO.module.doCh];
            if (runFlag)
            {
                try
                {
                    startLoopTime = gIO.GetTicks();
                    gIO.updateFinished = false;
                    diCnt.UpdateCnt();
                    // Both branches make the same calls; only the step numbers differ, so 87016
                    // failures report steps 0-2 and others report steps 3-5.
                    if (uiCtrl.ID.IndexOf("87016") >= 0)
                    {
                        step = 0;
                        ai.UpdateAI();
                        step = 1;
                        short diByte0 = 0;
                        short diByte1 = 0;
                        short diByte2 = 0;
                        di.UpdateAlarmDIO(ref diByte0, ref diByte1, ref diByte2);
                        step = 2;
                        doAlm.UpdateAlarmDO();

                    }
                    else
                    {
                        step = 3;
                        ai.UpdateAI();
                        short diByte0 = 0;
                        short diByte1 = 0;
                        short diByte2 = 0;
                        step = 4;
                        di.UpdateAlarmDIO(ref diByte0, ref diByte1, ref diByte2);
                        step = 5;
                        doAlm.UpdateAlarmDO();
                    }
                    step = 6;
                    linCtrl.UpdateLinearMap(gIO.useAITypeCode);

                    step = 7;
                    wdt.UpdateWDT();
                    step = 8;
                    for (short i = 0; i < gIO.module.aiCh; i++)
                    {
                        aiAlm.UpdateUseTypeCode(i);
                    }
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                Thread.Sleep(5);
                // oneLoopTime includes the 5 ms sleep; tmrRefresh_Tick uses it to set the next
                // interval.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            // Set on every call, including calls where no pass ran.
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Reads the bridge setting and splits it into one bit per channel combo. activated is
        /// false while the combos are set, so OnBridgeChanged ignores these changes, and it becomes
        /// true again whether or not the read succeeded.
        /// </summary>
        private void GetBridgeStatus()
        {
            short status = 0;
            CmdDebug cmdDebug = new CmdDebug("SetBridge");
            short curBridge = 0;
            activated = false;
            status = AIProtocol.GetAI_Bridge(gIO, ref cmdDebug, ref curBridge);
            if (status == Var.NoError)
            { 
                Protocol.toBinary((UInt16)curBridge, 2, bridgeBit);
                cboBridge[0].SelectedIndex = bridgeBit[0];
                cboBridge[1].SelectedIndex = bridgeBit[1];
            }
            activated = true;
        }

        /// <summary>
        /// The channel comes from the combo name: "CH1" gives Substring(2) "1", which is 1. The
        /// value written packs both channels as CH0 + 2 × CH1, so CH0 Full (0) with CH1 Half (1)
        /// gives 2. Var.waitFlag is held so tmrRefresh skips its poll, and on success the state is
        /// read back into the combos.
        /// </summary>
        private void OnBridgeChanged(object sender, EventArgs e)
        {
            short index = Convert.ToInt16(((ComboBox)sender).Name.Substring(2));
            short status = 0;

            byte value;
            if (!activated) return;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                value = 0;
                bridgeBit[index] = (byte)cboBridge[index].SelectedIndex;
                value = (byte)(bridgeBit[0] + 2 * bridgeBit[1]);
                CmdDebug cmdDebug = new CmdDebug("SetBridge_" + index.ToString());
                status = AIProtocol.SetAI_Bridge(gIO, ref cmdDebug, value);
                if (status == Var.NoError) GetBridgeStatus();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Turns the selection into a format value and stores it in FF bits 0-1 through
        /// ioConfig.SetFFBit. Remote mode checks wantSetProtocol and local mode checks useProtocol;
        /// above 0 the list is reversed, so index 0 gives 2 and index 1 gives 0. Values 0 and 1 set
        /// bit 0 to the value and clear bit 1, while value 2 clears bit 0 and sets bit 1.
        /// </summary>
        private void cboDataFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte value;
            if (frmActivated && activated)
            {
                value = 0;
                if (gIO.isRemote)
                {
                    if (gIO.wantSetProtocol > 0)
                    {
                        switch (cboDataFormat.SelectedIndex)
                        {
                            case 0:
                                value = 2; //2's
                                break;
                            case 1:
                                value = 0; //Eng.
                                break;
                        }
                    }
                    else
                        value = (byte)cboDataFormat.SelectedIndex;
                    switch (value)
                    {
                        case 0:
                        case 1:
                            ioConfig.SetFFBit(0, value);
                            ioConfig.SetFFBit(1, 0);
                            break;
                        case 2:
                            ioConfig.SetFFBit(0, 0);
                            ioConfig.SetFFBit(1, 1);
                            break;
                    }

                }
                else
                {
                    if (gIO.useProtocol > 0)
                    {
                        switch (cboDataFormat.SelectedIndex)
                        {
                            case 0:
                                value = 2; //2's
                                break;
                            case 1:
                                value = 0; //Eng.
                                break;
                        }
                    }
                    else
                        value = (byte)cboDataFormat.SelectedIndex;
                    switch (value)
                    {
                        case 0:
                        case 1:
                            ioConfig.SetFFBit(0, value);
                            ioConfig.SetFFBit(1, 0);
                            break;
                        case 2:
                            ioConfig.SetFFBit(0, 0);
                            ioConfig.SetFFBit(1, 1);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The filter choice goes to FF bit 7: index 0 (60Hz) clears it and index 1 (50Hz) sets it,
        /// matching LoadConfig's (FF &amp; 128) &gt;&gt; 7.
        /// </summary>
        private void cboInputFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (frmActivated && activated)
            {
                byte value = (byte)cboInputFilter.SelectedIndex;
                ioConfig.SetFFBit(7, value);
            }
        }

        /// <summary>
        /// Skipped when the ID is exactly "87016". In remote mode, characters 2-9 of the stored
        /// MODULE_CONFIG command are taken and the second pair is replaced by the selected code in
        /// hex. For example, "01020600" with code 1A becomes "011A0600", which is saved back with
        /// SetCmd. This remote step runs even before activation.
        /// </summary>
        private void cboTypeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte TTc;
            int index;
            string cmd, resp;
            string useCmd;
            if (uiCtrl.ID != "87016")
            {
                if (frmActivated && activated)
                {
                    TTc = (byte)cboTypeCode.SelectedIndex;
                    useTT = TTc;
                }
                index = -1;
                cmd = string.Empty;
                resp = string.Empty;
                if (gIO.isRemote)
                {
                    byte value = 0;
                    string typeCode = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                    value = Convert.ToByte(typeCode.Substring(1, 2), 16);

                    cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                    if (index != -1)
                    {
                        useCmd = cmd.Substring(2, 8);
                        useCmd = useCmd.Substring(0, 2) + value.ToString("X2") + useCmd.Substring(4, 4);
                        gIO.SetCmd(ref index, "25", "MODULE_CONFIG", useCmd, ref resp);
                    }
                }
            }
        }

        /// <summary>
        /// Parses txtVO and stores it as the power-on value for output 0, while Var.waitFlag holds
        /// off the refresh poll.
        /// </summary>
        private void btnAOPowerOn_Click(object sender, EventArgs e)
        {
            short status = 0;
            CmdDebug cmdDebug = new CmdDebug("SetExcitationAOAsPowerOn");
            short offset = 0;
            float pVO = Utility.Str2Float(txtVO.Text);

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                status = AOProtocol.SetPowerOn_AO(gIO, ref cmdDebug, -1, 0, offset, pVO);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the excitation output into txtVO. With a protocol above 0 the value read is
        /// divided by 1000, so a raw 5000 becomes 5 before formatting, the inverse of the × 1000 in
        /// btnWriteAO_Click.
        /// </summary>
        private void showExcitation()
        {
            int pVOType = 0;
            float pVO = 0;
            short status = 0;
            CmdDebug cmdDebug = new CmdDebug("Read Excitation AO");
            status = AOProtocol.Read_AO(gIO, ref cmdDebug, -1, 0, ref pVO, ref pVOType);

            if (status == Var.NoError)
            {
                if (gIO.useProtocol > 0) txtVO.Text = Utility.Float2Str(pVO / 1000, 2, 3);
                else txtVO.Text = Utility.Float2Str(pVO, 2, 3);
            }
        }

        /// <summary>
        /// Writes txtVO to the excitation output, multiplied by 1000 when the protocol is above 0
        /// (2.5 is sent as 2500). It then reads the value back so the box shows what the module
        /// returned.
        /// </summary>
        private void btnWriteAO_Click(object sender, System.EventArgs e)
        {
            float pVO = Utility.Str2Float(txtVO.Text);
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short status;
                CmdDebug cmdDebug = new CmdDebug("Write Excitation AO");
                if (gIO.useProtocol > 0)
                    status = AOProtocol.Write_AO(gIO, ref cmdDebug, -1, 0, pVO * 1000, 0);
                else
                    status = AOProtocol.Write_AO(gIO, ref cmdDebug, -1, 0, pVO, 0);
                showExcitation();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// In remote mode the configuration goes to iniCtrl. Locally, a single-type-code module
        /// parses the selected "[HH] ..." entry into the type code and stores it as channel 0's
        /// code, while 87016 passes 0. ioConfig then writes the configuration; a failure stops
        /// polling and closes the form, and success reloads the combos from gIO.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte inputTypeCode = 0;
            short status = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (gIO.isRemote)
                    iniCtrl.ToRemote();
                else
                {
                    if (!multiTypeCode)
                    {
                        string typeCode = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                        inputTypeCode = Convert.ToByte(typeCode.Substring(1, 2), 16);
                        gIO.useAITypeCode[0] = inputTypeCode;
                    }
                    status = ioConfig.UpdateModuleConfig(ref gIO, inputTypeCode);
                    if (status != Var.NoError)
                    {
                        Var.waitFlag = false;
                        runFlag = false;
                        this.Close();
                    }
                    else LoadConfig(gIO);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Maps gIO.FF and gIO.TT into the combos, taking the protocol from wantSetProtocol in
        /// remote mode. Below 1, FF bits 0-1 are the index; otherwise format 0 selects index 1 and
        /// any other value index 0. FF 0x82 gives format index 2 under protocol 0 and filter index
        /// 1. For single-type-code modules, the entry whose hex prefix equals TT is selected and
        /// copied into useAITypeCode[0], and if none matches an error box is shown.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            bool result = false;
            gIO = io;
            int useProtocol = 0;
            if (gIO.isRemote) useProtocol = gIO.wantSetProtocol;
            else useProtocol = gIO.useProtocol;
            if (useProtocol < 1)
            {
                cboDataFormat.SelectedIndex = gIO.FF & 3;
            }
            else
            {
                if ((gIO.FF & 3) == 0) cboDataFormat.SelectedIndex = 1;
                else cboDataFormat.SelectedIndex = 0;
            }
            useDataFormat = (byte)(gIO.FF & 3);
            cboInputFilter.SelectedIndex = (gIO.FF & 128) >> 7;
            if (!multiTypeCode)
            {
                for (int i = 0; i < cboTypeCode.Items.Count; i++)
                {
                    string typeCode = (string)cboTypeCode.Items[i];
                    if (Convert.ToByte(typeCode.Substring(1, 2), 16) == gIO.TT)
                    {
                        gIO.useAITypeCode[0] = (byte)gIO.TT;
                        cboTypeCode.SelectedIndex = i;
                        result = true;
                    }
                }
                if (!result) MessageBox.Show(uiCtrl.ID + "has not type " + string.Format("{0:X2}h", gIO.TT), "Error");
            }
        }

        /// <summary>
        /// Dispatches config events by grade once the form is active. Grades 0 and 4 log everything
        /// except the range and host WDT titles and show on the status bar, and grade 0 also
        /// refreshes the summary. Grades 1, 5, 7, 8 and 20 show a message and log. Grade 2 logs,
        /// warns and closes the form, grade 3 logs and shows the communication error, and grade 6
        /// and unlisted grades do nothing.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (frmActivated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                        {

                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Lets the status bar repaint immediately.
                        Application.DoEvents();
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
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
                    case 6: break;
                }
            }
        }

        /// <summary>
        /// Lists the DLL name and version of this form and of each child control on the About page;
        /// the LED and iniComment lines are added only under the "D" ID check and the remote check.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            lstAbout.Items.Add(ai.assemName + ".dll Version :" + ai.assemVer);
            lstAbout.Items.Add(aiAlm.assemName + ".dll Version :" + aiAlm.assemVer);
            lstAbout.Items.Add(di.assemName + ".dll Version :" + di.assemVer);
            lstAbout.Items.Add(doAlm.assemName + ".dll Version :" + doAlm.assemVer);
            lstAbout.Items.Add(diCnt.assemName + ".dll Version :" + diCnt.assemVer);
            if (uiCtrl.ID.IndexOf("D") >= 0) lstAbout.Items.Add(led.assemName + ".dll Version :" + led.assemVer);
            if (gIO.isRemote) lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer);
        }

        /// <summary>
        /// Stops polling and disables the handlers before Close, which runs the Closing shutdown
        /// logic.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            activated = false;
            this.Close();
        }

        /// <summary>
        /// Counts shutdown attempts from Closing and timer1; because it is static, every instance
        /// of the form shares it.
        /// </summary>
        static int waitTicks = 0;
        /// <summary>
        /// Completes a shutdown that Closing deferred. Once gIO.updateFinished is true it sets
        /// gIO.quit, saves the Modbus or DCON pool in debug mode, marks canShutdown and disables
        /// itself.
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
                        {
                            gIO.SaveModbusPool(true, false);
                        }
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

        /// <summary>
        /// Stops polling and sleeps 100 ms so a running pass can end. If gIO.updateFinished is true
        /// it sets quit, saves pools in debug mode, marks canShutdown and removes the EventCenter
        /// subscriptions; otherwise timer1 is started to retry. The close itself is not cancelled
        /// in either case.
        /// </summary>
        private void frmStrain_Gauge_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            Thread.Sleep(100);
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
                        {
                            gIO.SaveModbusPool(true, false);
                        }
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
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel) 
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
        /// Restores and focuses the form. gotFocus becomes true on the fifth call, or sooner if the
        /// mouse has moved over the form or a tab change set Var.ui_activated, which is then
        /// cleared.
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
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Runs only on the first activation: it notifies EventCenter, enables the handlers and
        /// polling, and runs one RunMonitor pass; later passes come from tmrRefresh.
        /// </summary>
        private void frmStrain_Gauge_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                runFlag = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Exception messages are shown only while the handlers are enabled.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse movement counts as user interaction for UI_Activated.
        /// </summary>
        private void frmStrain_Gauge_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }
        /// <summary>
        /// A tab change sets the shared flag that UI_Activated checks.
        /// </summary>
        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// Skips the pass while a command holds Var.waitFlag or gIO.stopUpdate is set. After a pass
        /// the interval becomes the measured loop time plus 100, so a oneLoopTime of 40 gives an
        /// interval of 140.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
        #endregion
    }
}
