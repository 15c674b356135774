/*
 * Drives a Windows Forms window for a multi-channel resistance-thermometer analog input module,
 * reading and writing the module through gIO and the AIProtocol and Protocol helpers. The
 * constructor maps the designer's per-channel controls into arrays and calls ConfigID to fill the
 * combos. Load then calls UIRefresh, which reads the configuration, channel mask, type codes,
 * offsets, moving average and sample mode from the module. Polling runs through RunMonitor and
 * UpdateAI: one pass starts on activation, tmrRefresh repeats it in doModel mode, and polling is
 * skipped while a command handler holds Var.waitFlag. The activated flag is cleared around every
 * programmatic combo or check box change, so those changes are not sent back as operator edits;
 * closing clears runFlag and waits for gIO.updateFinished before setting gIO.quit and releasing
 * the EventCenter handlers.
 */
using AICtrl;
using AIAlarmCtrl;
using ClientPort;
using ClientPort.Component;
using ConfigCtrl;
using DICntCtrl;
using DICtrl;
using DOAlarmCtrl;
using dipSWCtrl;
using eventLog;    
using FormUICtrl;
using iniComment;
using LEDCtrl;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using temperatureOffsetCtrl;
using WDTCtrl;
using sumaryCtrl;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// This form configures and polls one resistance-thermometer input module with up to 12 channel
    /// rows. The row controls are wired through Tags "0" to "11".
    /// </summary>
    public class UI_8015 : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabControl tabAIRTD;
        private TabPage tbConfiguration;
        private ComboBox cboDataFormat;
        private Button btnSetting;
        private TabPage tbAI;
        private TabPage tbEvent;
        private TabPage tbSummary;
        private TabPage tbAiCalibrate;
        private StatusBar statusBar;
        private System.Windows.Forms.Timer timer1;
        private Button btnExit;
        private System.Windows.Forms.Timer tmrRefresh;
        private Label lbDataFormat;
        private CheckBox ckCh0;
        private Label lbAI0;
        private TextBox txtTemOff0;
        private ComboBox cboType0;
        private Label label3;
        private Button btnOhmDn0;
        private Button btnOhmUp0;
        private Label lbOhm0;
        private TextBox txtOhmOff0;
        private Button btnTemDn0;
        private Button btnTemUp0;
        private Button btnOhmDn11;
        private Button btnOhmUp11;
        private Label lbOhm11;
        private TextBox txtOhmOff11;
        private Button btnTemDn11;
        private Button btnTemUp11;
        private Label lbAI11;
        private TextBox txtTemOff11;
        private ComboBox cboType11;
        private CheckBox ckCh11;
        private Button btnOhmDn10;
        private Button btnOhmUp10;
        private Label lbOhm10;
        private TextBox txtOhmOff10;
        private Button btnTemDn10;
        private Button btnTemUp10;
        private Label lbAI10;
        private TextBox txtTemOff10;
        private ComboBox cboType10;
        private CheckBox ckCh10;
        private Button btnOhmDn9;
        private Button btnOhmUp9;
        private Label lbOhm9;
        private TextBox txtOhmOff9;
        private Button btnTemDn9;
        private Button btnTemUp9;
        private Label lbAI9;
        private TextBox txtTemOff9;
        private ComboBox cboType9;
        private CheckBox ckCh9;
        private Button btnOhmDn8;
        private Button btnOhmUp8;
        private Label lbOhm8;
        private TextBox txtOhmOff8;
        private Button btnTemDn8;
        private Button btnTemUp8;
        private Label lbAI8;
        private TextBox txtTemOff8;
        private ComboBox cboType8;
        private CheckBox ckCh8;
        private Button btnOhmDn7;
        private Button btnOhmUp7;
        private Label lbOhm7;
        private TextBox txtOhmOff7;
        private Button btnTemDn7;
        private Button btnTemUp7;
        private Label lbAI7;
        private TextBox txtTemOff7;
        private ComboBox cboType7;
        private CheckBox ckCh7;
        private Button btnOhmDn6;
        private Button btnOhmUp6;
        private Label lbOhm6;
        private TextBox txtOhmOff6;
        private Button btnTemDn6;
        private Button btnTemUp6;
        private Label lbAI6;
        private TextBox txtTemOff6;
        private ComboBox cboType6;
        private CheckBox ckCh6;
        private Button btnOhmDn5;
        private Button btnOhmUp5;
        private Label lbOhm5;
        private TextBox txtOhmOff5;
        private Button btnTemDn5;
        private Button btnTemUp5;
        private Label lbAI5;
        private TextBox txtTemOff5;
        private ComboBox cboType5;
        private CheckBox ckCh5;
        private Button btnOhmDn4;
        private Button btnOhmUp4;
        private Label lbOhm4;
        private TextBox txtOhmOff4;
        private Button btnTemDn4;
        private Button btnTemUp4;
        private Label lbAI4;
        private TextBox txtTemOff4;
        private ComboBox cboType4;
        private CheckBox ckCh4;
        private Button btnOhmDn3;
        private Button btnOhmUp3;
        private Label lbOhm3;
        private TextBox txtOhmOff3;
        private Button btnTemDn3;
        private Button btnTemUp3;
        private Label lbAI3;
        private TextBox txtTemOff3;
        private ComboBox cboType3;
        private CheckBox ckCh3;
        private Button btnOhmDn2;
        private Button btnOhmUp2;
        private Label lbOhm2;
        private TextBox txtOhmOff2;
        private Button btnTemDn2;
        private Button btnTemUp2;
        private Label lbAI2;
        private TextBox txtTemOff2;
        private ComboBox cboType2;
        private CheckBox ckCh2;
        private Button btnOhmDn1;
        private Button btnOhmUp1;
        private Label lbOhm1;
        private TextBox txtOhmOff1;
        private Button btnTemDn1;
        private Button btnTemUp1;
        private Label lbAI1;
        private TextBox txtTemOff1;
        private ComboBox cboType1;
        private CheckBox ckCh1;
        private Label label7;
        private Label label6;
        private Label label4;
        private Button btnAsCh0;
        private Label label1;
        private Button btnSave;
        private Label lbAverage;
        private ComboBox cboAverage;
        private Label lbW11;
        private Label lbW10;
        private Label lbW9;
        private Label lbW8;
        private Label lbW7;
        private Label lbW6;
        private Label lbW5;
        private Label lbW4;
        private Label lbW3;
        private Label lbW2;
        private Label lbW1;
        private Label lbW0;
        private CheckBox ckEnAll;
        private Label lbFastMode;
        private ComboBox cboFastMode;

        /// <summary>
        /// Shared module state: connection, protocol, per-channel type code arrays, and the flags
        /// that the polling and shutdown logic read. LoadConfig reassigns it from its argument.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// This is set only at shutdown. The polling state itself lives in gIO.updateFinished.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Becomes true only after the event handlers are released, either in timer1_Tick or in the
        /// Closing path.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// Tick reading taken at the start of a RunMonitor pass. RunMonitor's return value and
        /// gIO.oneLoopTime are both measured from it.
        /// </summary>
        private double startLoopTime;
        private bool timerActived = false;
        /// <summary>
        /// Set by UI_Activated after enough calls or after user input.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// Created in ConfigID and placed on the Configuration tab. UIRefresh reads the
        /// configuration through it, and btnSetting_Click writes through it.
        /// </summary>
        private ConfigCtrl.ConfigCtrl ioConfig;
        /// <summary>
        /// Created in UI_8015_Load only for remote modules. In that case btnSetting_Click calls
        /// ToRemote on it.
        /// </summary>
        private iniComment.iniComment iniCtrl;
        private bool hasDI;
        private bool hasCnt;
        /// <summary>
        /// This and useFF are filled by ioConfig.GetConfig during UIRefresh.
        /// </summary>
        private byte useTT;
        private byte useFF;
        /// <summary>
        /// Set by UI_8015_Activated.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Guard shared by every handler that talks to the module: true means a control change came
        /// from the operator. GetChTypeCode, GetChannelStatus, LoadMovingAverage and GetSampleMode
        /// clear it while they set controls and restore it afterwards, and shutdown clears it for
        /// good.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// runFlag gates polling in RunMonitor and RunModel. Exit, closing and grade 2 events clear
        /// it.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's offline argument.
        /// </summary>
        private bool OfflineFlag = false;
        /// <summary>
        /// One byte per channel, set to 1 when the module reports that channel enabled. ConfigID
        /// allocates it with uiCtrl.AICh entries, only for matching module IDs, and
        /// GetChannelStatus fills it.
        /// </summary>
        private byte[] channelEnableBit;
        /// <summary>
        /// This is static, so every open instance of this form shares it.
        /// </summary>
        private static uint channelStatus = 0;

        /// <summary>
        /// Supplies the module ID, firmware version, channel count and UI texts used by this form.
        /// </summary>
        private FormUICtrl.FormUICtrl uiCtrl;
        /// <summary>
        /// Command log control hosted on the Commands Log tab. OnConfigEvent writes most event
        /// grades to it.
        /// </summary>
        private eventLog.eventLog evLog;
        /// <summary>
        /// Summary control on the Summary tab, rebuilt by UIRefresh and by grade 0 events.
        /// </summary>
        private SumaryCtrl.SummaryCtrl summary;
        /// <summary>
        /// Counts shutdown wait steps across all instances. It is only incremented.
        /// </summary>
        static private int waitTicks = 0;
        /// <summary>
        /// Number of UI_Activated calls; five or more set gotFocus.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form and read by UI_Activated.
        /// </summary>
        private bool keyPressed = false;

        /// <summary>
        /// These arrays are reassigned in the constructor to the designer controls, in channel
        /// order.
        /// </summary>
        private ComboBox[] cboType = new ComboBox[12];
        private Label[] lbOhm = new Label[12];
        /// <summary>
        /// Wiring-state labels, set to Open or Close by UpdateAI when the wiring read succeeds.
        /// </summary>
        private Label[] pWire = new Label[12];
        private Label[] lbAI = new Label[12];
        /// <summary>
        /// The offset text boxes hold the module's offsets with two decimals. The up and down
        /// handlers parse them back, so the box text is the value the next click starts from.
        /// </summary>
        private TextBox[] txtCHTemp = new TextBox[12];
        private TextBox[] txtCHOhm = new TextBox[12];
        private Button[] upT = new Button[12];
        private Button[] downT = new Button[12];
        private Button[] upO = new Button[12];
        private Button[] downO = new Button[12];
        private CheckBox[] chSelected = new CheckBox[12];

        /// <summary>
        /// Releases the designer container when disposing, then lets the base Form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout for the five tabs, the status bar, the Exit button and the two timers.
        /// Each channel row shares its handlers with the other rows: the type combo raises
        /// OnTypeCodeChanged, the check box's Click raises OnChannelSelected, and the plus and
        /// minus buttons raise TempUp, TempDown, OhmUp and OhmDown. Every such control carries its
        /// channel number as a Tag string, which the handler parses to index the control arrays.
        /// The up and down handlers also check the button Text, so the + and - captions must stay
        /// as set here. Timer intervals are set later: Load sets tmrRefresh and Closing sets
        /// timer1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_8015));
            this.tabAIRTD = new TabControl();
            this.tbConfiguration = new TabPage();
            this.lbDataFormat = new Label();
            this.cboDataFormat = new ComboBox();
            this.btnSetting = new Button();
            this.tbAI = new TabPage();
            this.lbFastMode = new Label();
            this.cboFastMode = new ComboBox();
            this.ckEnAll = new CheckBox();
            this.lbW11 = new Label();
            this.lbW10 = new Label();
            this.lbW9 = new Label();
            this.lbW8 = new Label();
            this.lbW7 = new Label();
            this.lbW6 = new Label();
            this.lbW5 = new Label();
            this.lbW4 = new Label();
            this.lbW3 = new Label();
            this.lbW2 = new Label();
            this.lbW1 = new Label();
            this.lbW0 = new Label();
            this.btnSave = new Button();
            this.lbAverage = new Label();
            this.cboAverage = new ComboBox();
            this.label1 = new Label();
            this.btnAsCh0 = new Button();
            this.btnOhmDn11 = new Button();
            this.btnOhmUp11 = new Button();
            this.lbOhm11 = new Label();
            this.txtOhmOff11 = new TextBox();
            this.btnTemDn11 = new Button();
            this.btnTemUp11 = new Button();
            this.lbAI11 = new Label();
            this.txtTemOff11 = new TextBox();
            this.cboType11 = new ComboBox();
            this.ckCh11 = new CheckBox();
            this.btnOhmDn10 = new Button();
            this.btnOhmUp10 = new Button();
            this.lbOhm10 = new Label();
            this.txtOhmOff10 = new TextBox();
            this.btnTemDn10 = new Button();
            this.btnTemUp10 = new Button();
            this.lbAI10 = new Label();
            this.txtTemOff10 = new TextBox();
            this.cboType10 = new ComboBox();
            this.ckCh10 = new CheckBox();
            this.btnOhmDn9 = new Button();
            this.btnOhmUp9 = new Button();
            this.lbOhm9 = new Label();
            this.txtOhmOff9 = new TextBox();
            this.btnTemDn9 = new Button();
            this.btnTemUp9 = new Button();
            this.lbAI9 = new Label();
            this.txtTemOff9 = new TextBox();
            this.cboType9 = new ComboBox();
            this.ckCh9 = new CheckBox();
            this.btnOhmDn8 = new Button();
            this.btnOhmUp8 = new Button();
            this.lbOhm8 = new Label();
            this.txtOhmOff8 = new TextBox();
            this.btnTemDn8 = new Button();
            this.btnTemUp8 = new Button();
            this.lbAI8 = new Label();
            this.txtTemOff8 = new TextBox();
            this.cboType8 = new ComboBox();
            this.ckCh8 = new CheckBox();
            this.btnOhmDn7 = new Button();
            this.btnOhmUp7 = new Button();
            this.lbOhm7 = new Label();
            this.txtOhmOff7 = new TextBox();
            this.btnTemDn7 = new Button();
            this.btnTemUp7 = new Button();
            this.lbAI7 = new Label();
            this.txtTemOff7 = new TextBox();
            this.cboType7 = new ComboBox();
            this.ckCh7 = new CheckBox();
            this.btnOhmDn6 = new Button();
            this.btnOhmUp6 = new Button();
            this.lbOhm6 = new Label();
            this.txtOhmOff6 = new TextBox();
            this.btnTemDn6 = new Button();
            this.btnTemUp6 = new Button();
            this.lbAI6 = new Label();
            this.txtTemOff6 = new TextBox();
            this.cboType6 = new ComboBox();
            this.ckCh6 = new CheckBox();
            this.btnOhmDn5 = new Button();
            this.btnOhmUp5 = new Button();
            this.lbOhm5 = new Label();
            this.txtOhmOff5 = new TextBox();
            this.btnTemDn5 = new Button();
            this.btnTemUp5 = new Button();
            this.lbAI5 = new Label();
            this.txtTemOff5 = new TextBox();
            this.cboType5 = new ComboBox();
            this.ckCh5 = new CheckBox();
            this.btnOhmDn4 = new Button();
            this.btnOhmUp4 = new Button();
            this.lbOhm4 = new Label();
            this.txtOhmOff4 = new TextBox();
            this.btnTemDn4 = new Button();
            this.btnTemUp4 = new Button();
            this.lbAI4 = new Label();
            this.txtTemOff4 = new TextBox();
            this.cboType4 = new ComboBox();
            this.ckCh4 = new CheckBox();
            this.btnOhmDn3 = new Button();
            this.btnOhmUp3 = new Button();
            this.lbOhm3 = new Label();
            this.txtOhmOff3 = new TextBox();
            this.btnTemDn3 = new Button();
            this.btnTemUp3 = new Button();
            this.lbAI3 = new Label();
            this.txtTemOff3 = new TextBox();
            this.cboType3 = new ComboBox();
            this.ckCh3 = new CheckBox();
            this.btnOhmDn2 = new Button();
            this.btnOhmUp2 = new Button();
            this.lbOhm2 = new Label();
            this.txtOhmOff2 = new TextBox();
            this.btnTemDn2 = new Button();
            this.btnTemUp2 = new Button();
            this.lbAI2 = new Label();
            this.txtTemOff2 = new TextBox();
            this.cboType2 = new ComboBox();
            this.ckCh2 = new CheckBox();
            this.btnOhmDn1 = new Button();
            this.btnOhmUp1 = new Button();
            this.lbOhm1 = new Label();
            this.txtOhmOff1 = new TextBox();
            this.btnTemDn1 = new Button();
            this.btnTemUp1 = new Button();
            this.lbAI1 = new Label();
            this.txtTemOff1 = new TextBox();
            this.cboType1 = new ComboBox();
            this.ckCh1 = new CheckBox();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.btnOhmDn0 = new Button();
            this.btnOhmUp0 = new Button();
            this.lbOhm0 = new Label();
            this.txtOhmOff0 = new TextBox();
            this.btnTemDn0 = new Button();
            this.btnTemUp0 = new Button();
            this.lbAI0 = new Label();
            this.txtTemOff0 = new TextBox();
            this.cboType0 = new ComboBox();
            this.ckCh0 = new CheckBox();
            this.tbEvent = new TabPage();
            this.tbSummary = new TabPage();
            this.tbAiCalibrate = new TabPage();
            this.statusBar = new StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnExit = new Button();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAIRTD.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAIRTD
            // 
            this.tabAIRTD.Controls.Add(this.tbConfiguration);
            this.tabAIRTD.Controls.Add(this.tbAI);
            this.tabAIRTD.Controls.Add(this.tbEvent);
            this.tabAIRTD.Controls.Add(this.tbSummary);
            this.tabAIRTD.Controls.Add(this.tbAiCalibrate);
            this.tabAIRTD.Location = new System.Drawing.Point(5, 7);
            this.tabAIRTD.Name = "tabAIRTD";
            this.tabAIRTD.SelectedIndex = 0;
            this.tabAIRTD.Size = new System.Drawing.Size(946, 449);
            this.tabAIRTD.TabIndex = 59;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(938, 420);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(12, 154);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(114, 23);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(145, 154);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(566, 379);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(267, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.lbFastMode);
            this.tbAI.Controls.Add(this.cboFastMode);
            this.tbAI.Controls.Add(this.ckEnAll);
            this.tbAI.Controls.Add(this.lbW11);
            this.tbAI.Controls.Add(this.lbW10);
            this.tbAI.Controls.Add(this.lbW9);
            this.tbAI.Controls.Add(this.lbW8);
            this.tbAI.Controls.Add(this.lbW7);
            this.tbAI.Controls.Add(this.lbW6);
            this.tbAI.Controls.Add(this.lbW5);
            this.tbAI.Controls.Add(this.lbW4);
            this.tbAI.Controls.Add(this.lbW3);
            this.tbAI.Controls.Add(this.lbW2);
            this.tbAI.Controls.Add(this.lbW1);
            this.tbAI.Controls.Add(this.lbW0);
            this.tbAI.Controls.Add(this.btnSave);
            this.tbAI.Controls.Add(this.lbAverage);
            this.tbAI.Controls.Add(this.cboAverage);
            this.tbAI.Controls.Add(this.label1);
            this.tbAI.Controls.Add(this.btnAsCh0);
            this.tbAI.Controls.Add(this.btnOhmDn11);
            this.tbAI.Controls.Add(this.btnOhmUp11);
            this.tbAI.Controls.Add(this.lbOhm11);
            this.tbAI.Controls.Add(this.txtOhmOff11);
            this.tbAI.Controls.Add(this.btnTemDn11);
            this.tbAI.Controls.Add(this.btnTemUp11);
            this.tbAI.Controls.Add(this.lbAI11);
            this.tbAI.Controls.Add(this.txtTemOff11);
            this.tbAI.Controls.Add(this.cboType11);
            this.tbAI.Controls.Add(this.ckCh11);
            this.tbAI.Controls.Add(this.btnOhmDn10);
            this.tbAI.Controls.Add(this.btnOhmUp10);
            this.tbAI.Controls.Add(this.lbOhm10);
            this.tbAI.Controls.Add(this.txtOhmOff10);
            this.tbAI.Controls.Add(this.btnTemDn10);
            this.tbAI.Controls.Add(this.btnTemUp10);
            this.tbAI.Controls.Add(this.lbAI10);
            this.tbAI.Controls.Add(this.txtTemOff10);
            this.tbAI.Controls.Add(this.cboType10);
            this.tbAI.Controls.Add(this.ckCh10);
            this.tbAI.Controls.Add(this.btnOhmDn9);
            this.tbAI.Controls.Add(this.btnOhmUp9);
            this.tbAI.Controls.Add(this.lbOhm9);
            this.tbAI.Controls.Add(this.txtOhmOff9);
            this.tbAI.Controls.Add(this.btnTemDn9);
            this.tbAI.Controls.Add(this.btnTemUp9);
            this.tbAI.Controls.Add(this.lbAI9);
            this.tbAI.Controls.Add(this.txtTemOff9);
            this.tbAI.Controls.Add(this.cboType9);
            this.tbAI.Controls.Add(this.ckCh9);
            this.tbAI.Controls.Add(this.btnOhmDn8);
            this.tbAI.Controls.Add(this.btnOhmUp8);
            this.tbAI.Controls.Add(this.lbOhm8);
            this.tbAI.Controls.Add(this.txtOhmOff8);
            this.tbAI.Controls.Add(this.btnTemDn8);
            this.tbAI.Controls.Add(this.btnTemUp8);
            this.tbAI.Controls.Add(this.lbAI8);
            this.tbAI.Controls.Add(this.txtTemOff8);
            this.tbAI.Controls.Add(this.cboType8);
            this.tbAI.Controls.Add(this.ckCh8);
            this.tbAI.Controls.Add(this.btnOhmDn7);
            this.tbAI.Controls.Add(this.btnOhmUp7);
            this.tbAI.Controls.Add(this.lbOhm7);
            this.tbAI.Controls.Add(this.txtOhmOff7);
            this.tbAI.Controls.Add(this.btnTemDn7);
            this.tbAI.Controls.Add(this.btnTemUp7);
            this.tbAI.Controls.Add(this.lbAI7);
            this.tbAI.Controls.Add(this.txtTemOff7);
            this.tbAI.Controls.Add(this.cboType7);
            this.tbAI.Controls.Add(this.ckCh7);
            this.tbAI.Controls.Add(this.btnOhmDn6);
            this.tbAI.Controls.Add(this.btnOhmUp6);
            this.tbAI.Controls.Add(this.lbOhm6);
            this.tbAI.Controls.Add(this.txtOhmOff6);
            this.tbAI.Controls.Add(this.btnTemDn6);
            this.tbAI.Controls.Add(this.btnTemUp6);
            this.tbAI.Controls.Add(this.lbAI6);
            this.tbAI.Controls.Add(this.txtTemOff6);
            this.tbAI.Controls.Add(this.cboType6);
            this.tbAI.Controls.Add(this.ckCh6);
            this.tbAI.Controls.Add(this.btnOhmDn5);
            this.tbAI.Controls.Add(this.btnOhmUp5);
            this.tbAI.Controls.Add(this.lbOhm5);
            this.tbAI.Controls.Add(this.txtOhmOff5);
            this.tbAI.Controls.Add(this.btnTemDn5);
            this.tbAI.Controls.Add(this.btnTemUp5);
            this.tbAI.Controls.Add(this.lbAI5);
            this.tbAI.Controls.Add(this.txtTemOff5);
            this.tbAI.Controls.Add(this.cboType5);
            this.tbAI.Controls.Add(this.ckCh5);
            this.tbAI.Controls.Add(this.btnOhmDn4);
            this.tbAI.Controls.Add(this.btnOhmUp4);
            this.tbAI.Controls.Add(this.lbOhm4);
            this.tbAI.Controls.Add(this.txtOhmOff4);
            this.tbAI.Controls.Add(this.btnTemDn4);
            this.tbAI.Controls.Add(this.btnTemUp4);
            this.tbAI.Controls.Add(this.lbAI4);
            this.tbAI.Controls.Add(this.txtTemOff4);
            this.tbAI.Controls.Add(this.cboType4);
            this.tbAI.Controls.Add(this.ckCh4);
            this.tbAI.Controls.Add(this.btnOhmDn3);
            this.tbAI.Controls.Add(this.btnOhmUp3);
            this.tbAI.Controls.Add(this.lbOhm3);
            this.tbAI.Controls.Add(this.txtOhmOff3);
            this.tbAI.Controls.Add(this.btnTemDn3);
            this.tbAI.Controls.Add(this.btnTemUp3);
            this.tbAI.Controls.Add(this.lbAI3);
            this.tbAI.Controls.Add(this.txtTemOff3);
            this.tbAI.Controls.Add(this.cboType3);
            this.tbAI.Controls.Add(this.ckCh3);
            this.tbAI.Controls.Add(this.btnOhmDn2);
            this.tbAI.Controls.Add(this.btnOhmUp2);
            this.tbAI.Controls.Add(this.lbOhm2);
            this.tbAI.Controls.Add(this.txtOhmOff2);
            this.tbAI.Controls.Add(this.btnTemDn2);
            this.tbAI.Controls.Add(this.btnTemUp2);
            this.tbAI.Controls.Add(this.lbAI2);
            this.tbAI.Controls.Add(this.txtTemOff2);
            this.tbAI.Controls.Add(this.cboType2);
            this.tbAI.Controls.Add(this.ckCh2);
            this.tbAI.Controls.Add(this.btnOhmDn1);
            this.tbAI.Controls.Add(this.btnOhmUp1);
            this.tbAI.Controls.Add(this.lbOhm1);
            this.tbAI.Controls.Add(this.txtOhmOff1);
            this.tbAI.Controls.Add(this.btnTemDn1);
            this.tbAI.Controls.Add(this.btnTemUp1);
            this.tbAI.Controls.Add(this.lbAI1);
            this.tbAI.Controls.Add(this.txtTemOff1);
            this.tbAI.Controls.Add(this.cboType1);
            this.tbAI.Controls.Add(this.ckCh1);
            this.tbAI.Controls.Add(this.label7);
            this.tbAI.Controls.Add(this.label6);
            this.tbAI.Controls.Add(this.label4);
            this.tbAI.Controls.Add(this.label3);
            this.tbAI.Controls.Add(this.btnOhmDn0);
            this.tbAI.Controls.Add(this.btnOhmUp0);
            this.tbAI.Controls.Add(this.lbOhm0);
            this.tbAI.Controls.Add(this.txtOhmOff0);
            this.tbAI.Controls.Add(this.btnTemDn0);
            this.tbAI.Controls.Add(this.btnTemUp0);
            this.tbAI.Controls.Add(this.lbAI0);
            this.tbAI.Controls.Add(this.txtTemOff0);
            this.tbAI.Controls.Add(this.cboType0);
            this.tbAI.Controls.Add(this.ckCh0);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(938, 420);
            this.tbAI.Text = "AI";
            // 
            // lbFastMode
            // 
            this.lbFastMode.Location = new System.Drawing.Point(18, 379);
            this.lbFastMode.Name = "lbFastMode";
            this.lbFastMode.Size = new System.Drawing.Size(110, 16);
            this.lbFastMode.Text = "Sample Mode";
            // 
            // cboFastMode
            // 
            this.cboFastMode.Items.Add("Normal Mode");
            this.cboFastMode.Items.Add("Fast Mode");
            this.cboFastMode.Location = new System.Drawing.Point(170, 373);
            this.cboFastMode.Name = "cboFastMode";
            this.cboFastMode.Size = new System.Drawing.Size(124, 23);
            this.cboFastMode.TabIndex = 275;
            this.cboFastMode.SelectedIndexChanged += new System.EventHandler(this.cboFastMode_SelectedIndexChanged);
            // 
            // ckEnAll
            // 
            this.ckEnAll.Location = new System.Drawing.Point(9, 331);
            this.ckEnAll.Name = "ckEnAll";
            this.ckEnAll.Size = new System.Drawing.Size(97, 25);
            this.ckEnAll.TabIndex = 231;
            this.ckEnAll.Text = "Enable All";
            this.ckEnAll.CheckStateChanged += new System.EventHandler(this.ckEnAll_CheckStateChanged_1);
            // 
            // lbW11
            // 
            this.lbW11.BackColor = System.Drawing.Color.White;
            this.lbW11.Location = new System.Drawing.Point(817, 302);
            this.lbW11.Name = "lbW11";
            this.lbW11.Size = new System.Drawing.Size(64, 20);
            this.lbW11.Text = "-";
            this.lbW11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW10
            // 
            this.lbW10.BackColor = System.Drawing.Color.White;
            this.lbW10.Location = new System.Drawing.Point(817, 277);
            this.lbW10.Name = "lbW10";
            this.lbW10.Size = new System.Drawing.Size(64, 20);
            this.lbW10.Text = "-";
            this.lbW10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW9
            // 
            this.lbW9.BackColor = System.Drawing.Color.White;
            this.lbW9.Location = new System.Drawing.Point(817, 252);
            this.lbW9.Name = "lbW9";
            this.lbW9.Size = new System.Drawing.Size(64, 20);
            this.lbW9.Text = "-";
            this.lbW9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW8
            // 
            this.lbW8.BackColor = System.Drawing.Color.White;
            this.lbW8.Location = new System.Drawing.Point(817, 227);
            this.lbW8.Name = "lbW8";
            this.lbW8.Size = new System.Drawing.Size(64, 20);
            this.lbW8.Text = "-";
            this.lbW8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW7
            // 
            this.lbW7.BackColor = System.Drawing.Color.White;
            this.lbW7.Location = new System.Drawing.Point(817, 202);
            this.lbW7.Name = "lbW7";
            this.lbW7.Size = new System.Drawing.Size(64, 20);
            this.lbW7.Text = "-";
            this.lbW7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW6
            // 
            this.lbW6.BackColor = System.Drawing.Color.White;
            this.lbW6.Location = new System.Drawing.Point(817, 177);
            this.lbW6.Name = "lbW6";
            this.lbW6.Size = new System.Drawing.Size(64, 20);
            this.lbW6.Text = "-";
            this.lbW6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW5
            // 
            this.lbW5.BackColor = System.Drawing.Color.White;
            this.lbW5.Location = new System.Drawing.Point(817, 152);
            this.lbW5.Name = "lbW5";
            this.lbW5.Size = new System.Drawing.Size(64, 20);
            this.lbW5.Text = "-";
            this.lbW5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW4
            // 
            this.lbW4.BackColor = System.Drawing.Color.White;
            this.lbW4.Location = new System.Drawing.Point(817, 127);
            this.lbW4.Name = "lbW4";
            this.lbW4.Size = new System.Drawing.Size(64, 20);
            this.lbW4.Text = "-";
            this.lbW4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW3
            // 
            this.lbW3.BackColor = System.Drawing.Color.White;
            this.lbW3.Location = new System.Drawing.Point(817, 102);
            this.lbW3.Name = "lbW3";
            this.lbW3.Size = new System.Drawing.Size(64, 20);
            this.lbW3.Text = "-";
            this.lbW3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW2
            // 
            this.lbW2.BackColor = System.Drawing.Color.White;
            this.lbW2.Location = new System.Drawing.Point(817, 77);
            this.lbW2.Name = "lbW2";
            this.lbW2.Size = new System.Drawing.Size(64, 20);
            this.lbW2.Text = "-";
            this.lbW2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW1
            // 
            this.lbW1.BackColor = System.Drawing.Color.White;
            this.lbW1.Location = new System.Drawing.Point(817, 52);
            this.lbW1.Name = "lbW1";
            this.lbW1.Size = new System.Drawing.Size(64, 20);
            this.lbW1.Text = "-";
            this.lbW1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbW0
            // 
            this.lbW0.BackColor = System.Drawing.Color.White;
            this.lbW0.Location = new System.Drawing.Point(817, 27);
            this.lbW0.Name = "lbW0";
            this.lbW0.Size = new System.Drawing.Size(64, 20);
            this.lbW0.Text = "-";
            this.lbW0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(723, 334);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(158, 25);
            this.btnSave.TabIndex = 200;
            this.btnSave.Text = "Save Moving Average";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // lbAverage
            // 
            this.lbAverage.Location = new System.Drawing.Point(478, 341);
            this.lbAverage.Name = "lbAverage";
            this.lbAverage.Size = new System.Drawing.Size(109, 16);
            this.lbAverage.Text = "Moving Average";
            // 
            // cboAverage
            // 
            this.cboAverage.Location = new System.Drawing.Point(593, 336);
            this.cboAverage.Name = "cboAverage";
            this.cboAverage.Size = new System.Drawing.Size(124, 23);
            this.cboAverage.TabIndex = 199;
            this.cboAverage.SelectedIndexChanged += new System.EventHandler(this.cboAverage_SelectedIndexChanged_1);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(817, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 21);
            this.label1.Text = "Wiring";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAsCh0
            // 
            this.btnAsCh0.Location = new System.Drawing.Point(109, 330);
            this.btnAsCh0.Name = "btnAsCh0";
            this.btnAsCh0.Size = new System.Drawing.Size(185, 26);
            this.btnAsCh0.TabIndex = 169;
            this.btnAsCh0.Text = "Set all channels as AI:00";
            this.btnAsCh0.Click += new System.EventHandler(this.btnAsCh0_Click_1);
            // 
            // btnOhmDn11
            // 
            this.btnOhmDn11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn11.Location = new System.Drawing.Point(780, 302);
            this.btnOhmDn11.Name = "btnOhmDn11";
            this.btnOhmDn11.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn11.TabIndex = 140;
            this.btnOhmDn11.Tag = "11";
            this.btnOhmDn11.Text = "-";
            this.btnOhmDn11.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp11
            // 
            this.btnOhmUp11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp11.Location = new System.Drawing.Point(758, 302);
            this.btnOhmUp11.Name = "btnOhmUp11";
            this.btnOhmUp11.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp11.TabIndex = 139;
            this.btnOhmUp11.Tag = "11";
            this.btnOhmUp11.Text = "+";
            this.btnOhmUp11.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm11
            // 
            this.lbOhm11.BackColor = System.Drawing.Color.White;
            this.lbOhm11.Location = new System.Drawing.Point(571, 304);
            this.lbOhm11.Name = "lbOhm11";
            this.lbOhm11.Size = new System.Drawing.Size(114, 20);
            this.lbOhm11.Text = "-";
            this.lbOhm11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff11
            // 
            this.txtOhmOff11.Location = new System.Drawing.Point(694, 302);
            this.txtOhmOff11.Name = "txtOhmOff11";
            this.txtOhmOff11.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff11.TabIndex = 138;
            // 
            // btnTemDn11
            // 
            this.btnTemDn11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn11.Location = new System.Drawing.Point(514, 304);
            this.btnTemDn11.Name = "btnTemDn11";
            this.btnTemDn11.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn11.TabIndex = 137;
            this.btnTemDn11.Tag = "11";
            this.btnTemDn11.Text = "-";
            this.btnTemDn11.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp11
            // 
            this.btnTemUp11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp11.Location = new System.Drawing.Point(492, 304);
            this.btnTemUp11.Name = "btnTemUp11";
            this.btnTemUp11.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp11.TabIndex = 136;
            this.btnTemUp11.Tag = "11";
            this.btnTemUp11.Text = "+";
            this.btnTemUp11.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI11
            // 
            this.lbAI11.BackColor = System.Drawing.Color.White;
            this.lbAI11.Location = new System.Drawing.Point(305, 304);
            this.lbAI11.Name = "lbAI11";
            this.lbAI11.Size = new System.Drawing.Size(114, 21);
            this.lbAI11.Text = "-";
            this.lbAI11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff11
            // 
            this.txtTemOff11.Location = new System.Drawing.Point(428, 303);
            this.txtTemOff11.Name = "txtTemOff11";
            this.txtTemOff11.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff11.TabIndex = 135;
            // 
            // cboType11
            // 
            this.cboType11.Location = new System.Drawing.Point(92, 302);
            this.cboType11.Name = "cboType11";
            this.cboType11.Size = new System.Drawing.Size(202, 23);
            this.cboType11.TabIndex = 134;
            this.cboType11.Tag = "11";
            this.cboType11.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh11
            // 
            this.ckCh11.Location = new System.Drawing.Point(9, 303);
            this.ckCh11.Name = "ckCh11";
            this.ckCh11.Size = new System.Drawing.Size(77, 26);
            this.ckCh11.TabIndex = 133;
            this.ckCh11.Tag = "11";
            this.ckCh11.Text = "CH:11";
            this.ckCh11.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn10
            // 
            this.btnOhmDn10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn10.Location = new System.Drawing.Point(780, 277);
            this.btnOhmDn10.Name = "btnOhmDn10";
            this.btnOhmDn10.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn10.TabIndex = 132;
            this.btnOhmDn10.Tag = "10";
            this.btnOhmDn10.Text = "-";
            this.btnOhmDn10.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp10
            // 
            this.btnOhmUp10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp10.Location = new System.Drawing.Point(758, 277);
            this.btnOhmUp10.Name = "btnOhmUp10";
            this.btnOhmUp10.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp10.TabIndex = 131;
            this.btnOhmUp10.Tag = "10";
            this.btnOhmUp10.Text = "+";
            this.btnOhmUp10.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm10
            // 
            this.lbOhm10.BackColor = System.Drawing.Color.White;
            this.lbOhm10.Location = new System.Drawing.Point(571, 279);
            this.lbOhm10.Name = "lbOhm10";
            this.lbOhm10.Size = new System.Drawing.Size(114, 20);
            this.lbOhm10.Text = "-";
            this.lbOhm10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff10
            // 
            this.txtOhmOff10.Location = new System.Drawing.Point(694, 277);
            this.txtOhmOff10.Name = "txtOhmOff10";
            this.txtOhmOff10.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff10.TabIndex = 130;
            // 
            // btnTemDn10
            // 
            this.btnTemDn10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn10.Location = new System.Drawing.Point(514, 279);
            this.btnTemDn10.Name = "btnTemDn10";
            this.btnTemDn10.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn10.TabIndex = 128;
            this.btnTemDn10.Tag = "10";
            this.btnTemDn10.Text = "-";
            this.btnTemDn10.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp10
            // 
            this.btnTemUp10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp10.Location = new System.Drawing.Point(492, 279);
            this.btnTemUp10.Name = "btnTemUp10";
            this.btnTemUp10.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp10.TabIndex = 129;
            this.btnTemUp10.Tag = "10";
            this.btnTemUp10.Text = "+";
            this.btnTemUp10.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI10
            // 
            this.lbAI10.BackColor = System.Drawing.Color.White;
            this.lbAI10.Location = new System.Drawing.Point(305, 279);
            this.lbAI10.Name = "lbAI10";
            this.lbAI10.Size = new System.Drawing.Size(114, 21);
            this.lbAI10.Text = "-";
            this.lbAI10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff10
            // 
            this.txtTemOff10.Location = new System.Drawing.Point(428, 278);
            this.txtTemOff10.Name = "txtTemOff10";
            this.txtTemOff10.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff10.TabIndex = 127;
            // 
            // cboType10
            // 
            this.cboType10.Location = new System.Drawing.Point(92, 278);
            this.cboType10.Name = "cboType10";
            this.cboType10.Size = new System.Drawing.Size(202, 23);
            this.cboType10.TabIndex = 126;
            this.cboType10.Tag = "10";
            this.cboType10.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh10
            // 
            this.ckCh10.Location = new System.Drawing.Point(9, 278);
            this.ckCh10.Name = "ckCh10";
            this.ckCh10.Size = new System.Drawing.Size(77, 26);
            this.ckCh10.TabIndex = 125;
            this.ckCh10.Tag = "10";
            this.ckCh10.Text = "CH:10";
            this.ckCh10.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn9
            // 
            this.btnOhmDn9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn9.Location = new System.Drawing.Point(780, 252);
            this.btnOhmDn9.Name = "btnOhmDn9";
            this.btnOhmDn9.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn9.TabIndex = 124;
            this.btnOhmDn9.Tag = "9";
            this.btnOhmDn9.Text = "-";
            this.btnOhmDn9.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp9
            // 
            this.btnOhmUp9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp9.Location = new System.Drawing.Point(758, 252);
            this.btnOhmUp9.Name = "btnOhmUp9";
            this.btnOhmUp9.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp9.TabIndex = 123;
            this.btnOhmUp9.Tag = "9";
            this.btnOhmUp9.Text = "+";
            this.btnOhmUp9.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm9
            // 
            this.lbOhm9.BackColor = System.Drawing.Color.White;
            this.lbOhm9.Location = new System.Drawing.Point(571, 254);
            this.lbOhm9.Name = "lbOhm9";
            this.lbOhm9.Size = new System.Drawing.Size(114, 20);
            this.lbOhm9.Text = "-";
            this.lbOhm9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff9
            // 
            this.txtOhmOff9.Location = new System.Drawing.Point(694, 252);
            this.txtOhmOff9.Name = "txtOhmOff9";
            this.txtOhmOff9.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff9.TabIndex = 122;
            // 
            // btnTemDn9
            // 
            this.btnTemDn9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn9.Location = new System.Drawing.Point(514, 254);
            this.btnTemDn9.Name = "btnTemDn9";
            this.btnTemDn9.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn9.TabIndex = 121;
            this.btnTemDn9.Tag = "9";
            this.btnTemDn9.Text = "-";
            this.btnTemDn9.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp9
            // 
            this.btnTemUp9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp9.Location = new System.Drawing.Point(492, 254);
            this.btnTemUp9.Name = "btnTemUp9";
            this.btnTemUp9.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp9.TabIndex = 120;
            this.btnTemUp9.Tag = "9";
            this.btnTemUp9.Text = "+";
            this.btnTemUp9.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI9
            // 
            this.lbAI9.BackColor = System.Drawing.Color.White;
            this.lbAI9.Location = new System.Drawing.Point(305, 254);
            this.lbAI9.Name = "lbAI9";
            this.lbAI9.Size = new System.Drawing.Size(114, 21);
            this.lbAI9.Text = "-";
            this.lbAI9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff9
            // 
            this.txtTemOff9.Location = new System.Drawing.Point(428, 253);
            this.txtTemOff9.Name = "txtTemOff9";
            this.txtTemOff9.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff9.TabIndex = 119;
            // 
            // cboType9
            // 
            this.cboType9.Location = new System.Drawing.Point(92, 253);
            this.cboType9.Name = "cboType9";
            this.cboType9.Size = new System.Drawing.Size(202, 23);
            this.cboType9.TabIndex = 118;
            this.cboType9.Tag = "9";
            this.cboType9.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh9
            // 
            this.ckCh9.Location = new System.Drawing.Point(9, 253);
            this.ckCh9.Name = "ckCh9";
            this.ckCh9.Size = new System.Drawing.Size(77, 26);
            this.ckCh9.TabIndex = 117;
            this.ckCh9.Tag = "9";
            this.ckCh9.Text = "CH:09";
            this.ckCh9.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn8
            // 
            this.btnOhmDn8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn8.Location = new System.Drawing.Point(780, 227);
            this.btnOhmDn8.Name = "btnOhmDn8";
            this.btnOhmDn8.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn8.TabIndex = 116;
            this.btnOhmDn8.Tag = "8";
            this.btnOhmDn8.Text = "-";
            this.btnOhmDn8.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp8
            // 
            this.btnOhmUp8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp8.Location = new System.Drawing.Point(758, 227);
            this.btnOhmUp8.Name = "btnOhmUp8";
            this.btnOhmUp8.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp8.TabIndex = 115;
            this.btnOhmUp8.Tag = "8";
            this.btnOhmUp8.Text = "+";
            this.btnOhmUp8.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm8
            // 
            this.lbOhm8.BackColor = System.Drawing.Color.White;
            this.lbOhm8.Location = new System.Drawing.Point(571, 229);
            this.lbOhm8.Name = "lbOhm8";
            this.lbOhm8.Size = new System.Drawing.Size(114, 20);
            this.lbOhm8.Text = "-";
            this.lbOhm8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff8
            // 
            this.txtOhmOff8.Location = new System.Drawing.Point(694, 227);
            this.txtOhmOff8.Name = "txtOhmOff8";
            this.txtOhmOff8.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff8.TabIndex = 114;
            // 
            // btnTemDn8
            // 
            this.btnTemDn8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn8.Location = new System.Drawing.Point(514, 229);
            this.btnTemDn8.Name = "btnTemDn8";
            this.btnTemDn8.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn8.TabIndex = 112;
            this.btnTemDn8.Tag = "8";
            this.btnTemDn8.Text = "-";
            this.btnTemDn8.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp8
            // 
            this.btnTemUp8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp8.Location = new System.Drawing.Point(492, 229);
            this.btnTemUp8.Name = "btnTemUp8";
            this.btnTemUp8.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp8.TabIndex = 113;
            this.btnTemUp8.Tag = "8";
            this.btnTemUp8.Text = "+";
            this.btnTemUp8.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI8
            // 
            this.lbAI8.BackColor = System.Drawing.Color.White;
            this.lbAI8.Location = new System.Drawing.Point(305, 229);
            this.lbAI8.Name = "lbAI8";
            this.lbAI8.Size = new System.Drawing.Size(114, 21);
            this.lbAI8.Text = "-";
            this.lbAI8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff8
            // 
            this.txtTemOff8.Location = new System.Drawing.Point(428, 228);
            this.txtTemOff8.Name = "txtTemOff8";
            this.txtTemOff8.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff8.TabIndex = 111;
            // 
            // cboType8
            // 
            this.cboType8.Location = new System.Drawing.Point(92, 228);
            this.cboType8.Name = "cboType8";
            this.cboType8.Size = new System.Drawing.Size(202, 23);
            this.cboType8.TabIndex = 110;
            this.cboType8.Tag = "8";
            this.cboType8.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh8
            // 
            this.ckCh8.Location = new System.Drawing.Point(9, 228);
            this.ckCh8.Name = "ckCh8";
            this.ckCh8.Size = new System.Drawing.Size(77, 26);
            this.ckCh8.TabIndex = 109;
            this.ckCh8.Tag = "8";
            this.ckCh8.Text = "CH:08";
            this.ckCh8.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn7
            // 
            this.btnOhmDn7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn7.Location = new System.Drawing.Point(780, 202);
            this.btnOhmDn7.Name = "btnOhmDn7";
            this.btnOhmDn7.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn7.TabIndex = 92;
            this.btnOhmDn7.Tag = "7";
            this.btnOhmDn7.Text = "-";
            this.btnOhmDn7.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp7
            // 
            this.btnOhmUp7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp7.Location = new System.Drawing.Point(758, 202);
            this.btnOhmUp7.Name = "btnOhmUp7";
            this.btnOhmUp7.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp7.TabIndex = 91;
            this.btnOhmUp7.Tag = "7";
            this.btnOhmUp7.Text = "+";
            this.btnOhmUp7.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm7
            // 
            this.lbOhm7.BackColor = System.Drawing.Color.White;
            this.lbOhm7.Location = new System.Drawing.Point(571, 204);
            this.lbOhm7.Name = "lbOhm7";
            this.lbOhm7.Size = new System.Drawing.Size(114, 20);
            this.lbOhm7.Text = "-";
            this.lbOhm7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff7
            // 
            this.txtOhmOff7.Location = new System.Drawing.Point(694, 202);
            this.txtOhmOff7.Name = "txtOhmOff7";
            this.txtOhmOff7.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff7.TabIndex = 90;
            // 
            // btnTemDn7
            // 
            this.btnTemDn7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn7.Location = new System.Drawing.Point(514, 204);
            this.btnTemDn7.Name = "btnTemDn7";
            this.btnTemDn7.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn7.TabIndex = 89;
            this.btnTemDn7.Tag = "7";
            this.btnTemDn7.Text = "-";
            this.btnTemDn7.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp7
            // 
            this.btnTemUp7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp7.Location = new System.Drawing.Point(492, 204);
            this.btnTemUp7.Name = "btnTemUp7";
            this.btnTemUp7.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp7.TabIndex = 88;
            this.btnTemUp7.Tag = "7";
            this.btnTemUp7.Text = "+";
            this.btnTemUp7.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI7
            // 
            this.lbAI7.BackColor = System.Drawing.Color.White;
            this.lbAI7.Location = new System.Drawing.Point(305, 204);
            this.lbAI7.Name = "lbAI7";
            this.lbAI7.Size = new System.Drawing.Size(114, 21);
            this.lbAI7.Text = "-";
            this.lbAI7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff7
            // 
            this.txtTemOff7.Location = new System.Drawing.Point(428, 203);
            this.txtTemOff7.Name = "txtTemOff7";
            this.txtTemOff7.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff7.TabIndex = 87;
            // 
            // cboType7
            // 
            this.cboType7.Location = new System.Drawing.Point(92, 203);
            this.cboType7.Name = "cboType7";
            this.cboType7.Size = new System.Drawing.Size(202, 23);
            this.cboType7.TabIndex = 86;
            this.cboType7.Tag = "7";
            this.cboType7.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh7
            // 
            this.ckCh7.Location = new System.Drawing.Point(9, 203);
            this.ckCh7.Name = "ckCh7";
            this.ckCh7.Size = new System.Drawing.Size(77, 26);
            this.ckCh7.TabIndex = 85;
            this.ckCh7.Tag = "7";
            this.ckCh7.Text = "CH:07";
            this.ckCh7.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn6
            // 
            this.btnOhmDn6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn6.Location = new System.Drawing.Point(780, 177);
            this.btnOhmDn6.Name = "btnOhmDn6";
            this.btnOhmDn6.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn6.TabIndex = 84;
            this.btnOhmDn6.Tag = "6";
            this.btnOhmDn6.Text = "-";
            this.btnOhmDn6.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp6
            // 
            this.btnOhmUp6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp6.Location = new System.Drawing.Point(758, 177);
            this.btnOhmUp6.Name = "btnOhmUp6";
            this.btnOhmUp6.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp6.TabIndex = 83;
            this.btnOhmUp6.Tag = "6";
            this.btnOhmUp6.Text = "+";
            this.btnOhmUp6.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm6
            // 
            this.lbOhm6.BackColor = System.Drawing.Color.White;
            this.lbOhm6.Location = new System.Drawing.Point(571, 179);
            this.lbOhm6.Name = "lbOhm6";
            this.lbOhm6.Size = new System.Drawing.Size(114, 20);
            this.lbOhm6.Text = "-";
            this.lbOhm6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff6
            // 
            this.txtOhmOff6.Location = new System.Drawing.Point(694, 177);
            this.txtOhmOff6.Name = "txtOhmOff6";
            this.txtOhmOff6.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff6.TabIndex = 82;
            // 
            // btnTemDn6
            // 
            this.btnTemDn6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn6.Location = new System.Drawing.Point(514, 179);
            this.btnTemDn6.Name = "btnTemDn6";
            this.btnTemDn6.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn6.TabIndex = 80;
            this.btnTemDn6.Tag = "6";
            this.btnTemDn6.Text = "-";
            this.btnTemDn6.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp6
            // 
            this.btnTemUp6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp6.Location = new System.Drawing.Point(492, 179);
            this.btnTemUp6.Name = "btnTemUp6";
            this.btnTemUp6.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp6.TabIndex = 81;
            this.btnTemUp6.Tag = "6";
            this.btnTemUp6.Text = "+";
            this.btnTemUp6.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI6
            // 
            this.lbAI6.BackColor = System.Drawing.Color.White;
            this.lbAI6.Location = new System.Drawing.Point(305, 179);
            this.lbAI6.Name = "lbAI6";
            this.lbAI6.Size = new System.Drawing.Size(114, 21);
            this.lbAI6.Text = "-";
            this.lbAI6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff6
            // 
            this.txtTemOff6.Location = new System.Drawing.Point(428, 178);
            this.txtTemOff6.Name = "txtTemOff6";
            this.txtTemOff6.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff6.TabIndex = 79;
            // 
            // cboType6
            // 
            this.cboType6.Location = new System.Drawing.Point(92, 178);
            this.cboType6.Name = "cboType6";
            this.cboType6.Size = new System.Drawing.Size(202, 23);
            this.cboType6.TabIndex = 78;
            this.cboType6.Tag = "6";
            this.cboType6.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh6
            // 
            this.ckCh6.Location = new System.Drawing.Point(9, 178);
            this.ckCh6.Name = "ckCh6";
            this.ckCh6.Size = new System.Drawing.Size(77, 26);
            this.ckCh6.TabIndex = 77;
            this.ckCh6.Tag = "6";
            this.ckCh6.Text = "CH:06";
            this.ckCh6.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn5
            // 
            this.btnOhmDn5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn5.Location = new System.Drawing.Point(780, 152);
            this.btnOhmDn5.Name = "btnOhmDn5";
            this.btnOhmDn5.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn5.TabIndex = 76;
            this.btnOhmDn5.Tag = "5";
            this.btnOhmDn5.Text = "-";
            this.btnOhmDn5.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp5
            // 
            this.btnOhmUp5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp5.Location = new System.Drawing.Point(758, 152);
            this.btnOhmUp5.Name = "btnOhmUp5";
            this.btnOhmUp5.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp5.TabIndex = 75;
            this.btnOhmUp5.Tag = "5";
            this.btnOhmUp5.Text = "+";
            this.btnOhmUp5.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm5
            // 
            this.lbOhm5.BackColor = System.Drawing.Color.White;
            this.lbOhm5.Location = new System.Drawing.Point(571, 154);
            this.lbOhm5.Name = "lbOhm5";
            this.lbOhm5.Size = new System.Drawing.Size(114, 20);
            this.lbOhm5.Text = "-";
            this.lbOhm5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff5
            // 
            this.txtOhmOff5.Location = new System.Drawing.Point(694, 152);
            this.txtOhmOff5.Name = "txtOhmOff5";
            this.txtOhmOff5.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff5.TabIndex = 74;
            // 
            // btnTemDn5
            // 
            this.btnTemDn5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn5.Location = new System.Drawing.Point(514, 154);
            this.btnTemDn5.Name = "btnTemDn5";
            this.btnTemDn5.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn5.TabIndex = 73;
            this.btnTemDn5.Tag = "5";
            this.btnTemDn5.Text = "-";
            this.btnTemDn5.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp5
            // 
            this.btnTemUp5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp5.Location = new System.Drawing.Point(492, 154);
            this.btnTemUp5.Name = "btnTemUp5";
            this.btnTemUp5.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp5.TabIndex = 72;
            this.btnTemUp5.Tag = "5";
            this.btnTemUp5.Text = "+";
            this.btnTemUp5.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI5
            // 
            this.lbAI5.BackColor = System.Drawing.Color.White;
            this.lbAI5.Location = new System.Drawing.Point(305, 154);
            this.lbAI5.Name = "lbAI5";
            this.lbAI5.Size = new System.Drawing.Size(114, 21);
            this.lbAI5.Text = "-";
            this.lbAI5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff5
            // 
            this.txtTemOff5.Location = new System.Drawing.Point(428, 153);
            this.txtTemOff5.Name = "txtTemOff5";
            this.txtTemOff5.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff5.TabIndex = 71;
            // 
            // cboType5
            // 
            this.cboType5.Location = new System.Drawing.Point(92, 153);
            this.cboType5.Name = "cboType5";
            this.cboType5.Size = new System.Drawing.Size(202, 23);
            this.cboType5.TabIndex = 70;
            this.cboType5.Tag = "5";
            this.cboType5.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh5
            // 
            this.ckCh5.Location = new System.Drawing.Point(9, 153);
            this.ckCh5.Name = "ckCh5";
            this.ckCh5.Size = new System.Drawing.Size(77, 26);
            this.ckCh5.TabIndex = 69;
            this.ckCh5.Tag = "5";
            this.ckCh5.Text = "CH:05";
            this.ckCh5.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn4
            // 
            this.btnOhmDn4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn4.Location = new System.Drawing.Point(780, 127);
            this.btnOhmDn4.Name = "btnOhmDn4";
            this.btnOhmDn4.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn4.TabIndex = 68;
            this.btnOhmDn4.Tag = "4";
            this.btnOhmDn4.Text = "-";
            this.btnOhmDn4.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp4
            // 
            this.btnOhmUp4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp4.Location = new System.Drawing.Point(758, 127);
            this.btnOhmUp4.Name = "btnOhmUp4";
            this.btnOhmUp4.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp4.TabIndex = 67;
            this.btnOhmUp4.Tag = "4";
            this.btnOhmUp4.Text = "+";
            this.btnOhmUp4.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm4
            // 
            this.lbOhm4.BackColor = System.Drawing.Color.White;
            this.lbOhm4.Location = new System.Drawing.Point(571, 129);
            this.lbOhm4.Name = "lbOhm4";
            this.lbOhm4.Size = new System.Drawing.Size(114, 20);
            this.lbOhm4.Text = "-";
            this.lbOhm4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff4
            // 
            this.txtOhmOff4.Location = new System.Drawing.Point(694, 127);
            this.txtOhmOff4.Name = "txtOhmOff4";
            this.txtOhmOff4.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff4.TabIndex = 66;
            // 
            // btnTemDn4
            // 
            this.btnTemDn4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn4.Location = new System.Drawing.Point(514, 129);
            this.btnTemDn4.Name = "btnTemDn4";
            this.btnTemDn4.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn4.TabIndex = 64;
            this.btnTemDn4.Tag = "4";
            this.btnTemDn4.Text = "-";
            this.btnTemDn4.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp4
            // 
            this.btnTemUp4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp4.Location = new System.Drawing.Point(492, 129);
            this.btnTemUp4.Name = "btnTemUp4";
            this.btnTemUp4.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp4.TabIndex = 65;
            this.btnTemUp4.Tag = "4";
            this.btnTemUp4.Text = "+";
            this.btnTemUp4.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI4
            // 
            this.lbAI4.BackColor = System.Drawing.Color.White;
            this.lbAI4.Location = new System.Drawing.Point(305, 129);
            this.lbAI4.Name = "lbAI4";
            this.lbAI4.Size = new System.Drawing.Size(114, 21);
            this.lbAI4.Text = "-";
            this.lbAI4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff4
            // 
            this.txtTemOff4.Location = new System.Drawing.Point(428, 128);
            this.txtTemOff4.Name = "txtTemOff4";
            this.txtTemOff4.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff4.TabIndex = 63;
            // 
            // cboType4
            // 
            this.cboType4.Location = new System.Drawing.Point(92, 128);
            this.cboType4.Name = "cboType4";
            this.cboType4.Size = new System.Drawing.Size(202, 23);
            this.cboType4.TabIndex = 62;
            this.cboType4.Tag = "4";
            this.cboType4.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh4
            // 
            this.ckCh4.Location = new System.Drawing.Point(9, 128);
            this.ckCh4.Name = "ckCh4";
            this.ckCh4.Size = new System.Drawing.Size(77, 26);
            this.ckCh4.TabIndex = 61;
            this.ckCh4.Tag = "4";
            this.ckCh4.Text = "CH:04";
            this.ckCh4.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn3
            // 
            this.btnOhmDn3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn3.Location = new System.Drawing.Point(780, 102);
            this.btnOhmDn3.Name = "btnOhmDn3";
            this.btnOhmDn3.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn3.TabIndex = 48;
            this.btnOhmDn3.Tag = "3";
            this.btnOhmDn3.Text = "-";
            this.btnOhmDn3.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp3
            // 
            this.btnOhmUp3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp3.Location = new System.Drawing.Point(758, 102);
            this.btnOhmUp3.Name = "btnOhmUp3";
            this.btnOhmUp3.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp3.TabIndex = 47;
            this.btnOhmUp3.Tag = "3";
            this.btnOhmUp3.Text = "+";
            this.btnOhmUp3.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm3
            // 
            this.lbOhm3.BackColor = System.Drawing.Color.White;
            this.lbOhm3.Location = new System.Drawing.Point(571, 104);
            this.lbOhm3.Name = "lbOhm3";
            this.lbOhm3.Size = new System.Drawing.Size(114, 20);
            this.lbOhm3.Text = "-";
            this.lbOhm3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff3
            // 
            this.txtOhmOff3.Location = new System.Drawing.Point(694, 102);
            this.txtOhmOff3.Name = "txtOhmOff3";
            this.txtOhmOff3.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff3.TabIndex = 46;
            // 
            // btnTemDn3
            // 
            this.btnTemDn3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn3.Location = new System.Drawing.Point(514, 104);
            this.btnTemDn3.Name = "btnTemDn3";
            this.btnTemDn3.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn3.TabIndex = 45;
            this.btnTemDn3.Tag = "3";
            this.btnTemDn3.Text = "-";
            this.btnTemDn3.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp3
            // 
            this.btnTemUp3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp3.Location = new System.Drawing.Point(492, 104);
            this.btnTemUp3.Name = "btnTemUp3";
            this.btnTemUp3.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp3.TabIndex = 44;
            this.btnTemUp3.Tag = "3";
            this.btnTemUp3.Text = "+";
            this.btnTemUp3.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI3
            // 
            this.lbAI3.BackColor = System.Drawing.Color.White;
            this.lbAI3.Location = new System.Drawing.Point(305, 104);
            this.lbAI3.Name = "lbAI3";
            this.lbAI3.Size = new System.Drawing.Size(114, 21);
            this.lbAI3.Text = "-";
            this.lbAI3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff3
            // 
            this.txtTemOff3.Location = new System.Drawing.Point(428, 103);
            this.txtTemOff3.Name = "txtTemOff3";
            this.txtTemOff3.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff3.TabIndex = 43;
            // 
            // cboType3
            // 
            this.cboType3.Location = new System.Drawing.Point(92, 103);
            this.cboType3.Name = "cboType3";
            this.cboType3.Size = new System.Drawing.Size(202, 23);
            this.cboType3.TabIndex = 42;
            this.cboType3.Tag = "3";
            this.cboType3.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh3
            // 
            this.ckCh3.Location = new System.Drawing.Point(9, 103);
            this.ckCh3.Name = "ckCh3";
            this.ckCh3.Size = new System.Drawing.Size(77, 26);
            this.ckCh3.TabIndex = 41;
            this.ckCh3.Tag = "3";
            this.ckCh3.Text = "CH:03";
            this.ckCh3.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn2
            // 
            this.btnOhmDn2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn2.Location = new System.Drawing.Point(780, 77);
            this.btnOhmDn2.Name = "btnOhmDn2";
            this.btnOhmDn2.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn2.TabIndex = 40;
            this.btnOhmDn2.Tag = "2";
            this.btnOhmDn2.Text = "-";
            this.btnOhmDn2.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp2
            // 
            this.btnOhmUp2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp2.Location = new System.Drawing.Point(758, 77);
            this.btnOhmUp2.Name = "btnOhmUp2";
            this.btnOhmUp2.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp2.TabIndex = 39;
            this.btnOhmUp2.Tag = "2";
            this.btnOhmUp2.Text = "+";
            this.btnOhmUp2.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm2
            // 
            this.lbOhm2.BackColor = System.Drawing.Color.White;
            this.lbOhm2.Location = new System.Drawing.Point(571, 79);
            this.lbOhm2.Name = "lbOhm2";
            this.lbOhm2.Size = new System.Drawing.Size(114, 20);
            this.lbOhm2.Text = "-";
            this.lbOhm2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff2
            // 
            this.txtOhmOff2.Location = new System.Drawing.Point(694, 77);
            this.txtOhmOff2.Name = "txtOhmOff2";
            this.txtOhmOff2.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff2.TabIndex = 38;
            // 
            // btnTemDn2
            // 
            this.btnTemDn2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn2.Location = new System.Drawing.Point(514, 79);
            this.btnTemDn2.Name = "btnTemDn2";
            this.btnTemDn2.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn2.TabIndex = 36;
            this.btnTemDn2.Tag = "2";
            this.btnTemDn2.Text = "-";
            this.btnTemDn2.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp2
            // 
            this.btnTemUp2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp2.Location = new System.Drawing.Point(492, 79);
            this.btnTemUp2.Name = "btnTemUp2";
            this.btnTemUp2.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp2.TabIndex = 37;
            this.btnTemUp2.Tag = "2";
            this.btnTemUp2.Text = "+";
            this.btnTemUp2.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI2
            // 
            this.lbAI2.BackColor = System.Drawing.Color.White;
            this.lbAI2.Location = new System.Drawing.Point(305, 79);
            this.lbAI2.Name = "lbAI2";
            this.lbAI2.Size = new System.Drawing.Size(114, 21);
            this.lbAI2.Text = "-";
            this.lbAI2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff2
            // 
            this.txtTemOff2.Location = new System.Drawing.Point(428, 78);
            this.txtTemOff2.Name = "txtTemOff2";
            this.txtTemOff2.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff2.TabIndex = 35;
            // 
            // cboType2
            // 
            this.cboType2.Location = new System.Drawing.Point(92, 78);
            this.cboType2.Name = "cboType2";
            this.cboType2.Size = new System.Drawing.Size(202, 23);
            this.cboType2.TabIndex = 34;
            this.cboType2.Tag = "2";
            this.cboType2.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh2
            // 
            this.ckCh2.Location = new System.Drawing.Point(9, 78);
            this.ckCh2.Name = "ckCh2";
            this.ckCh2.Size = new System.Drawing.Size(77, 26);
            this.ckCh2.TabIndex = 33;
            this.ckCh2.Tag = "2";
            this.ckCh2.Text = "CH:02";
            this.ckCh2.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // btnOhmDn1
            // 
            this.btnOhmDn1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn1.Location = new System.Drawing.Point(780, 52);
            this.btnOhmDn1.Name = "btnOhmDn1";
            this.btnOhmDn1.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn1.TabIndex = 26;
            this.btnOhmDn1.Tag = "1";
            this.btnOhmDn1.Text = "-";
            this.btnOhmDn1.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp1
            // 
            this.btnOhmUp1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp1.Location = new System.Drawing.Point(758, 52);
            this.btnOhmUp1.Name = "btnOhmUp1";
            this.btnOhmUp1.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp1.TabIndex = 25;
            this.btnOhmUp1.Tag = "1";
            this.btnOhmUp1.Text = "+";
            this.btnOhmUp1.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm1
            // 
            this.lbOhm1.BackColor = System.Drawing.Color.White;
            this.lbOhm1.Location = new System.Drawing.Point(571, 54);
            this.lbOhm1.Name = "lbOhm1";
            this.lbOhm1.Size = new System.Drawing.Size(114, 20);
            this.lbOhm1.Text = "-";
            this.lbOhm1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff1
            // 
            this.txtOhmOff1.Location = new System.Drawing.Point(694, 52);
            this.txtOhmOff1.Name = "txtOhmOff1";
            this.txtOhmOff1.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff1.TabIndex = 24;
            // 
            // btnTemDn1
            // 
            this.btnTemDn1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn1.Location = new System.Drawing.Point(514, 54);
            this.btnTemDn1.Name = "btnTemDn1";
            this.btnTemDn1.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn1.TabIndex = 23;
            this.btnTemDn1.Tag = "1";
            this.btnTemDn1.Text = "-";
            this.btnTemDn1.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp1
            // 
            this.btnTemUp1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp1.Location = new System.Drawing.Point(492, 54);
            this.btnTemUp1.Name = "btnTemUp1";
            this.btnTemUp1.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp1.TabIndex = 22;
            this.btnTemUp1.Tag = "1";
            this.btnTemUp1.Text = "+";
            this.btnTemUp1.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI1
            // 
            this.lbAI1.BackColor = System.Drawing.Color.White;
            this.lbAI1.Location = new System.Drawing.Point(305, 54);
            this.lbAI1.Name = "lbAI1";
            this.lbAI1.Size = new System.Drawing.Size(114, 21);
            this.lbAI1.Text = "-";
            this.lbAI1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff1
            // 
            this.txtTemOff1.Location = new System.Drawing.Point(428, 53);
            this.txtTemOff1.Name = "txtTemOff1";
            this.txtTemOff1.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff1.TabIndex = 21;
            // 
            // cboType1
            // 
            this.cboType1.Location = new System.Drawing.Point(92, 53);
            this.cboType1.Name = "cboType1";
            this.cboType1.Size = new System.Drawing.Size(202, 23);
            this.cboType1.TabIndex = 20;
            this.cboType1.Tag = "1";
            this.cboType1.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh1
            // 
            this.ckCh1.Location = new System.Drawing.Point(9, 53);
            this.ckCh1.Name = "ckCh1";
            this.ckCh1.Size = new System.Drawing.Size(77, 26);
            this.ckCh1.TabIndex = 19;
            this.ckCh1.Tag = "1";
            this.ckCh1.Text = "CH:01";
            this.ckCh1.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(305, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 18);
            this.label7.Text = "Temperature  ";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(571, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 24);
            this.label6.Text = "Resistance";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(699, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 21);
            this.label4.Text = "Offset";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(441, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 21);
            this.label3.Text = "Offset";
            // 
            // btnOhmDn0
            // 
            this.btnOhmDn0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmDn0.Location = new System.Drawing.Point(780, 27);
            this.btnOhmDn0.Name = "btnOhmDn0";
            this.btnOhmDn0.Size = new System.Drawing.Size(22, 22);
            this.btnOhmDn0.TabIndex = 11;
            this.btnOhmDn0.Tag = "0";
            this.btnOhmDn0.Text = "-";
            this.btnOhmDn0.Click += new System.EventHandler(this.OhmDown);
            // 
            // btnOhmUp0
            // 
            this.btnOhmUp0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOhmUp0.Location = new System.Drawing.Point(758, 27);
            this.btnOhmUp0.Name = "btnOhmUp0";
            this.btnOhmUp0.Size = new System.Drawing.Size(22, 22);
            this.btnOhmUp0.TabIndex = 10;
            this.btnOhmUp0.Tag = "0";
            this.btnOhmUp0.Text = "+";
            this.btnOhmUp0.Click += new System.EventHandler(this.OhmUp);
            // 
            // lbOhm0
            // 
            this.lbOhm0.BackColor = System.Drawing.Color.White;
            this.lbOhm0.Location = new System.Drawing.Point(571, 29);
            this.lbOhm0.Name = "lbOhm0";
            this.lbOhm0.Size = new System.Drawing.Size(114, 20);
            this.lbOhm0.Text = "-";
            this.lbOhm0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtOhmOff0
            // 
            this.txtOhmOff0.Location = new System.Drawing.Point(694, 27);
            this.txtOhmOff0.Name = "txtOhmOff0";
            this.txtOhmOff0.Size = new System.Drawing.Size(62, 23);
            this.txtOhmOff0.TabIndex = 6;
            // 
            // btnTemDn0
            // 
            this.btnTemDn0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemDn0.Location = new System.Drawing.Point(514, 29);
            this.btnTemDn0.Name = "btnTemDn0";
            this.btnTemDn0.Size = new System.Drawing.Size(22, 22);
            this.btnTemDn0.TabIndex = 4;
            this.btnTemDn0.Tag = "0";
            this.btnTemDn0.Text = "-";
            this.btnTemDn0.Click += new System.EventHandler(this.TempDown);
            // 
            // btnTemUp0
            // 
            this.btnTemUp0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnTemUp0.Location = new System.Drawing.Point(492, 29);
            this.btnTemUp0.Name = "btnTemUp0";
            this.btnTemUp0.Size = new System.Drawing.Size(22, 22);
            this.btnTemUp0.TabIndex = 4;
            this.btnTemUp0.Tag = "0";
            this.btnTemUp0.Text = "+";
            this.btnTemUp0.Click += new System.EventHandler(this.TempUp);
            // 
            // lbAI0
            // 
            this.lbAI0.BackColor = System.Drawing.Color.White;
            this.lbAI0.Location = new System.Drawing.Point(305, 29);
            this.lbAI0.Name = "lbAI0";
            this.lbAI0.Size = new System.Drawing.Size(114, 21);
            this.lbAI0.Text = "-";
            this.lbAI0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTemOff0
            // 
            this.txtTemOff0.Location = new System.Drawing.Point(428, 28);
            this.txtTemOff0.Name = "txtTemOff0";
            this.txtTemOff0.Size = new System.Drawing.Size(62, 23);
            this.txtTemOff0.TabIndex = 2;
            // 
            // cboType0
            // 
            this.cboType0.Location = new System.Drawing.Point(92, 28);
            this.cboType0.Name = "cboType0";
            this.cboType0.Size = new System.Drawing.Size(202, 23);
            this.cboType0.TabIndex = 1;
            this.cboType0.Tag = "0";
            this.cboType0.SelectedIndexChanged += new System.EventHandler(this.OnTypeCodeChanged);
            // 
            // ckCh0
            // 
            this.ckCh0.Location = new System.Drawing.Point(9, 28);
            this.ckCh0.Name = "ckCh0";
            this.ckCh0.Size = new System.Drawing.Size(77, 26);
            this.ckCh0.TabIndex = 0;
            this.ckCh0.Tag = "0";
            this.ckCh0.Text = "CH:00";
            this.ckCh0.Click += new System.EventHandler(this.OnChannelSelected);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(938, 420);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(938, 420);
            this.tbSummary.Text = "Summary";
            // 
            // tbAiCalibrate
            // 
            this.tbAiCalibrate.Location = new System.Drawing.Point(4, 25);
            this.tbAiCalibrate.Name = "tbAiCalibrate";
            this.tbAiCalibrate.Size = new System.Drawing.Size(938, 420);
            this.tbAiCalibrate.Text = "AI Calibratation";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 513);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(955, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(18, 473);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 58;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // UI_8015
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(955, 537);
            this.Controls.Add(this.tabAIRTD);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_8015";
            this.Text = "frm8015";
            this.Load += new System.EventHandler(this.UI_8015_Load);
            this.Activated += new System.EventHandler(this.UI_8015_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UI_8015_Closing);
            this.MouseMove += new MouseEventHandler(this.UI_8015_MouseMove);
            this.tabAIRTD.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Builds the form for one module. gIO and uiCtrl are set before InitializeComponent, the
        /// control arrays are then filled from the designer fields, and ConfigID loads the
        /// module-specific items.
        /// </summary>
        public UI_8015(CIO io, bool ifOffline)
        {
            System.Reflection.Assembly thisExe;
            System.Reflection.AssemblyName name;

            
            // The assembly name and version are read once here, for the public assemName and
            // assemVer fields.
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            name = thisExe.GetName();
            assemName = name.Name;
            assemVer = name.Version.ToString();            

            gIO = io;
            // uiCtrl needs both gIO and the form itself. ConfigID and Load read the ID, firmware
            // and channel count from it.
            uiCtrl = new FormUICtrl.FormUICtrl(gIO,this);
            // canShutdown stays false until the handlers are released during closing.
            canShutdown = false;            
            InitializeComponent();
            // The configuration and exception events are used only in doModel mode. Closing
            // removes them under the same condition.
            if(gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }

            try
            {
                OfflineFlag = ifOffline;
                // The protocol handler is hooked only when needShow is set. Shutdown removes it
                // without this check.
                if (io.needShow)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);    
                }                
                // Every control array is indexed by channel number. This matches each control's
                // Tag, which the handlers parse to pick the channel.
                this.txtCHOhm = new TextBox[12] { txtOhmOff0,txtOhmOff1,txtOhmOff2,
                                                 txtOhmOff3,txtOhmOff4,txtOhmOff5,
                                                 txtOhmOff6,txtOhmOff7,txtOhmOff8,
                                                 txtOhmOff9,txtOhmOff10,txtOhmOff11 };
                this.txtCHTemp = new TextBox[12] { txtTemOff0,txtTemOff1,txtTemOff2,
                                                 txtTemOff3,txtTemOff4,txtTemOff5,
                                                 txtTemOff6,txtTemOff7,txtTemOff8,
                                                 txtTemOff9,txtTemOff10,txtTemOff11 };
                this.lbOhm = new Label[12] { lbOhm0,lbOhm1,lbOhm2,
                                                 lbOhm3,lbOhm4,lbOhm5,
                                                 lbOhm6,lbOhm7,lbOhm8,
                                                 lbOhm9,lbOhm10,lbOhm11 };
                this.lbAI = new Label[12] { lbAI0,lbAI1,lbAI2,
                                                 lbAI3,lbAI4,lbAI5,
                                                 lbAI6,lbAI7,lbAI8,
                                                 lbAI9,lbAI10,lbAI11 };
                this.pWire = new Label[12] { lbW0,lbW1,lbW2,
                                                 lbW3,lbW4,lbW5,
                                                 lbW6,lbW7,lbW8,
                                                 lbW9,lbW10,lbW11 };
                // Check boxes and type combos are placed one by one, in the same channel order as
                // the arrays above.
                chSelected[0] = ckCh0;
                chSelected[1] = ckCh1;
                chSelected[2] = ckCh2;
                chSelected[3] = ckCh3;
                chSelected[4] = ckCh4;
                chSelected[5] = ckCh5;
                chSelected[6] = ckCh6;
                chSelected[7] = ckCh7;
                chSelected[8] = ckCh8;
                chSelected[9] = ckCh9;
                chSelected[10] = ckCh10;
                chSelected[11] = ckCh11;
                this.cboType[0] = cboType0;
                this.cboType[1] = cboType1;
                this.cboType[2] = cboType2;
                this.cboType[3] = cboType3;
                this.cboType[4] = cboType4;
                this.cboType[5] = cboType5;
                this.cboType[6] = cboType6;
                this.cboType[7] = cboType7;
                this.cboType[8] = cboType8;
                this.cboType[9] = cboType9;
                this.cboType[10] = cboType10;
                this.cboType[11] = cboType11;
                // This must run before the event log and summary are created. It fills the combos
                // and channelEnableBit that the later refresh uses.
                ConfigID();
                // The log and summary controls are sized to their tab pages when they are created.
                evLog = new eventLog.eventLog(gIO, tbEvent.Width, tbEvent.Height);
                this.tbEvent.Controls.Add(evLog);
                summary = new SumaryCtrl.SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                this.tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
            {
                // A failure in this block is reported through EventCenter. Controls that would
                // have been created after the failing step are not added.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }
        /// <summary>
        /// Adjusts the form to the connected module. For IDs containing 8015 or 9015 it fills the
        /// average and type combos, allocates channelEnableBit, sets capability flags on gIO and
        /// creates the configuration control. For other IDs only the configuration control is
        /// created. The calibration tab is removed in both cases.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                string ID = uiCtrl.ID;
                ushort firmVer = uiCtrl.Firmware; 
                if (ID.IndexOf("8015") >= 0 || ID.IndexOf("9015") >= 0)
                {
                    // Clearing the list first keeps it at exactly 128 items.
                    cboAverage.Items.Clear();
                    // Entry n stands for a window of n + 1 samples, from 1 to 128. Every
                    // SelectedIndex is offset by one for this reason.
                    for(int ch = 0; ch<128;ch++)
                    {
                        cboAverage.Items.Add((ch+1).ToString());
                    }
                    // This must be allocated before the first poll, because UpdateAI and
                    // GetChannelStatus index it by channel.
                    channelEnableBit = new byte[uiCtrl.AICh];
                    // These capability flags are set before ConfigCtrl is created below from the
                    // same gIO.
                    gIO.hasParity = false;
                    gIO.hasDelayTime = true;
                    // For these modules the write button and the format combo start out disabled.
                    btnSetting.Enabled = false;
                    gIO.hasModbusEngineer = true;
                    cboDataFormat.Items.Clear();
                    // Index 0 of this list is formatString[2] and index 1 is formatString[0].
                    // LoadConfig relies on that order.
                    cboDataFormat.Items.Add(Var.formatString[2]);
                    cboDataFormat.Items.Add(Var.formatString[0]);
                    cboDataFormat.Enabled = false;
                    gIO.hasChannelTypeCode = true;
                    ioConfig = new ConfigCtrl.ConfigCtrl(gIO);
                    tabAIRTD.TabPages[0].Controls.Add(ioConfig);
                    // Each type combo gets one item per supported code. The code is written as two
                    // hex digits in brackets, followed by its range name from Var.gsRangeCode.
                    // OnTypeCodeChanged and GetChTypeCode parse this layout.
                    for (int i = 0; i < uiCtrl.AICh; i++)
                    {
                        for (int j = 0; j < gIO.totalSupportAITypeCode; j++)
                        {
                            cboType[i].Items.Add("[" + Utility.Hex((ushort)gIO.supportAITypeCode[j], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[j]]);
                        }
                    }   
                    // On the 8-channel version, rows 8 to 11 stay visible but cannot be used.
                    if(gIO.module.aiCh == 8)
                    {
                        ckCh8.Enabled = false;
                        ckCh9.Enabled = false;
                        ckCh10.Enabled = false;
                        ckCh11.Enabled = false;
                        cboType8.Enabled = false;
                        cboType9.Enabled = false;
                        cboType10.Enabled = false;
                        cboType11.Enabled = false;
                        btnTemUp8.Enabled = false;
                        btnTemUp9.Enabled = false;
                        btnTemUp10.Enabled = false;
                        btnTemUp11.Enabled = false;
                        btnTemDn8.Enabled = false;
                        btnTemDn9.Enabled = false;
                        btnTemDn10.Enabled = false;
                        btnTemDn11.Enabled = false;
                        btnOhmDn8.Enabled = false;
                        btnOhmDn9.Enabled = false;
                        btnOhmDn10.Enabled = false;
                        btnOhmDn11.Enabled = false;
                        btnOhmUp8.Enabled = false;
                        btnOhmUp9.Enabled = false;
                        btnOhmUp10.Enabled = false;
                        btnOhmUp11.Enabled = false;
                    }
                }
                // For IDs that did not match above, the configuration control is still created,
                // because UIRefresh calls GetConfig on it.
                if (ioConfig == null)
                {
                ioConfig = new ConfigCtrl.ConfigCtrl(gIO);
                tabAIRTD.TabPages[0].Controls.Add(ioConfig);
                }
                // removeTab requires the tab to be present. If it is missing, RemoveAt gets an
                // index equal to the tab count and throws.
                removeTab(tbAiCalibrate);
                // When the module configures itself and the form is online, the format combo and
                // the write button stay disabled.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    cboDataFormat.Enabled = false;
                    cboDataFormat.Enabled = false;
                    btnSetting.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Errors here go only to the console. The constructor then continues with the
                // event log and summary.
                Console.WriteLine(ex.Message + "  ConfigID failed ");
            }
        }
        /// <summary>
        /// Polls continuously on the UI thread while runFlag is set. Unlike RunMonitor, it neither
        /// times passes nor changes gIO.updateFinished.
        /// </summary>
        private void RunModel()
        {
            // This loop holds the UI thread until runFlag is cleared. DoEvents lets clicks and
            // timers run between passes.
            int step = 0;
           while (runFlag)
            {
                try
                {
                    step = 3;
                    UpdateAI();
                    Thread.Sleep(5);
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // step is set to 3 before every pass, so that is the value reported. The loop
                    // keeps running after an error.
                    this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            } 
        }
        /// <summary>
        /// This runs one polling pass and records how long it took. gIO.updateFinished is false
        /// while the pass runs, and the close logic waits for it to become true.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;
            try
            {
                // With runFlag cleared, no module command is sent, and updateFinished is set so a
                // waiting shutdown can proceed.
                if(runFlag)
                {                    
                    startLoopTime = gIO.GetTicks();
                    gIO.updateFinished = false; 
                    step = 3;
                    UpdateAI();
                    // The 5 ms pause falls inside the measured span, so it is included in
                    // oneLoopTime.
                    Thread.Sleep(5);
                    // tmrRefresh uses this time to space out the next pass.
                    gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                    gIO.updateFinished = true;
                }
                else
                {
                    gIO.updateFinished = true;
                }
            }
            catch (Exception ex)
            {
                this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
            }
            // Set after every call, whether or not a pass ran. Closing clears it again.
            gIO.hasFinishFirstUpdate = true;
            // When runFlag is false, startLoopTime still holds the previous pass's start, or 0
            // before any pass.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }
        /// <summary>
        /// Runs one polling pass and writes the results into the row labels. The wiring state of
        /// all channels is read first, then each enabled channel's resistance and reading, with
        /// gIO.useAITypeCode choosing the scale. Module errors leave labels unchanged, except
        /// return codes 19 and 20. Exceptions are written to the console together with the last
        /// step.
        /// </summary>
        public void UpdateAI()
        {
            int step = 0;
            try
            {
                short retVal = 0;
                // One entry per module channel. A nonzero entry is shown as Open.
                byte[] openWiring = new byte[gIO.module.aiCh];
                // The same debug record is passed to every read in this pass.
                CmdDebug cmdDebug = new CmdDebug("ReadAI");
                float val = 0;
                short err = 0;
                float ohm = 0;

                step = 0;
                // If this read fails, openWiring stays all zero and the wiring labels keep their
                // last text. Every channel is then treated as closed.
                retVal = AIProtocol.ReadOpenWiring(gIO, ref cmdDebug, openWiring);
                if (retVal == 0)
                {
                    step = 1;
                    for (short i = 0; i < gIO.module.aiCh; i++)
                    {
                        if (openWiring[i] == 0)
                        {
                            this.pWire[i].Text = "Close";
                        }
                        else
                        {
                            this.pWire[i].Text = "Open";
                        }
                    }
                }
                // Each enabled channel costs two module reads, ReadOhm and ReadAI, so a pass
                // lengthens with the number of enabled channels. tmrRefresh spaces the next pass
                // by that length.
                for (short i = 0; i < gIO.module.aiCh; i++)
                {
                    // gIO.quit is set during shutdown and stops the pass between channels.
                    if (gIO.quit) break;
                    byte ttValue = (byte)gIO.TT;
                    step = 3;
                    // The value taken from gIO.TT is replaced by the channel's own code, as stored
                    // by GetChTypeCode. The read and the scale index therefore follow each
                    // channel's type.
                    ttValue = gIO.useAITypeCode[i];
                    step = 0;
                    // Only channels whose bit came back set from GetChannelStatus are polled. The
                    // others have their reading cleared.
                    if (channelEnableBit[i] == 1)
                    {
                        // The resistance label updates on its own success, whether or not the
                        // temperature read below succeeds.
                        retVal = AIProtocol.ReadOhm(gIO, ref cmdDebug, i, ref ohm);
                        if(retVal == 0)
                        {
                            this.lbOhm[i].Text = ohm.ToString();
                        }
                        step = 5;
                        // The arguments are channel i, 0 and the channel's type code; val and err
                        // come back by reference.
                        retVal = AIProtocol.ReadAI(gIO, ref cmdDebug, i, 0, ttValue, ref val, ref err);
                        if (retVal == 0)
                        {
                            // A successful read on an open-wired channel is still shown as "Under
                            // Range".
                            if (openWiring[i] == 0)
                            {
                                // Values of zero or more get a leading plus and go through
                                // Float2Str with its 3, 3 arguments. Negative values use default
                                // float formatting, which supplies the minus sign.
                                if (val >= 0)
                                {
                                    // Readings are written only for Modbus protocols. Under older
                                    // protocols the label keeps its previous text.
                                    if (gIO.useProtocol >= (int)Protocol.Protocols.MODBUSASCII)
                                    {
                                        // The raw value is divided by the scale for the channel's
                                        // type code. For example, 2500 with a scale of 100 shows
                                        // as 25, with a leading "+".
                                        this.lbAI[i].Text = string.Format(@"+{0}", Utility.Float2Str((float)(val / Var.gMEnginSize[ttValue]), 3, 3));
                                    }
                                }
                                else
                                {
                                    if (gIO.useProtocol >= (int)Protocol.Protocols.MODBUSASCII)
                                    {
                                        this.lbAI[i].Text = string.Format(@"{0}", (float)(val / Var.gMEnginSize[ttValue]));                                        
                                    }
                                }
                            }
                            else
                            {
                                this.lbAI[i].Text = "Under Range";
                            }

                        }
                        else if (retVal == 19)
                        {
                            // Return code 19 is shown as under range and 20 as exceed range. Any
                            // other failure leaves the label unchanged.
                            this.lbAI[i].Text = "Under Range";
                        }
                        else if (retVal == 20)
                        {
                            this.lbAI[i].Text = "Exceed Range";
                        }
                    }
                    else 
                    {
                        // Disabled channels get an empty reading. Their resistance label is not
                        // cleared.
                        this.lbAI[i].Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the pass early, and labels not yet reached keep their previous
                // text.
                Console.Write("Step {0}  {1}\r", step, ex.Message);
            }
        }        
        /// <summary>
        /// This paints straight onto the box's surface. It fills the whole box with a circle in the
        /// alarm on or off colour.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            if (onStatus)
            {
                SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                // Drawing through CreateGraphics is not retained, so a later repaint of the box
                // removes the circle.
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }
        public void UIRefresh()
        {
            // For remote modules the caption is also set here, before the module reads below.
            if (gIO.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";

            }
            // Order matters here. The configuration is loaded first. Channel status fills
            // channelEnableBit before the per-channel reads. The moving average is read twice, and
            // the second read sets the combo with activated cleared.
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig(gIO);
            // This read fills channelEnableBit, which UpdateAI checks for every channel.
            GetChannelStatus();
            // The per-channel reads cover uiCtrl.AICh channels, which is also the size of
            // channelEnableBit.
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                GetChTypeCode(i);
                GetChTempOffset(i);
                GetChOhmOffset(i);
            }
            GetMovingAverage();
            LoadMovingAverage();
            // GetSampleMode leaves activated true when it returns.
            GetSampleMode();
            // The summary is rebuilt last, after all reads have updated gIO.
            summary.UpdateSummarize();
        }
        /* set ai TypeCode */
        private void OnTypeCodeChanged(object sender, EventArgs e)
        {
            // Sends the selected type code for the combo's channel to the module, then reads it
            // back through GetChTypeCode. If the write fails, the combo keeps showing the new
            // choice and no read-back happens.
            CmdDebug cmdDebug = new CmdDebug("");
           ComboBox typeCodeBox = (ComboBox)sender;
           // Changes made by the code itself arrive while activated is false and are ignored here.
           if (activated)
           {
               // Var.waitFlag is set around every module command so tmrRefresh skips polling. It
               // is cleared even when waitReady fails.
               Var.waitFlag = true;
               if (Var.waitReady())
               {
                   // The channel comes from the combo's Tag string, so Tag "5" addresses channel
                   // 5.
                   short index = short.Parse(((ComboBox)sender).Tag.ToString());
                   short retVal = 0;
                   try {
                    
                    // Each item reads "[XX] name", where XX is the type code in two hex
                    // characters. Characters 1 and 2 parse back to the byte, so "[20] ..." gives
                    // 0x20.
                    byte value = Convert.ToByte(typeCodeBox.Text.Substring(1, 2), 16);
                    // The command's debug label carries the channel number. Its cmd and rec fields
                    // appear in the exception report below.
                    cmdDebug = new CmdDebug("SetChTypeCode_" + index.ToString());
                    retVal = Protocol.SetChTypeCode(gIO, ref cmdDebug, index, value);
                    // On success, the code is read back so the combo and gIO.useAITypeCode show
                    // the module's value.
                    if (retVal == 0)
                    {
                        GetChTypeCode(index);
                    }
                   }
                   catch (Exception ex)
                   {
                       EventCenter.Raise(ex.Message, "Exception at SetChTypeCode cmd=" + cmdDebug.cmd + "rec=" + cmdDebug.rec);
                   }                   
               }
               Var.waitFlag = false;
           }           
        }
        /// <summary>
        /// Writes channel 0's selected code to each module channel in turn, channel 0 included, and
        /// reads each one back on success. A failing channel does not stop the loop. Only an
        /// exception, such as unparsable combo text, ends it early.
        /// </summary>
        private void btnAsCh0_Click_1(object sender, EventArgs e)
        {
            short ch;
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                byte value;
                // Channel 0's combo text supplies the code that is written to every channel of the
                // module.
                value = Convert.ToByte(cboType[0].Text.Substring(1, 2), 16);
                for (ch = 0; ch < gIO.module.aiCh; ch++)
                {
                    CmdDebug cmdDebug = new CmdDebug("SetChTypeCode_" + ch.ToString());
                    retVal = Protocol.SetChTypeCode(gIO, ref cmdDebug, ch, value);
                    if (retVal == 0)
                    {
                        // Each read-back reselects that channel's combo with activated cleared, so
                        // no further write is triggered.
                        GetChTypeCode(ch);
                    }
                }
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Exception at SetChTypeCode");
                }
            }
            Var.waitFlag = false;
        }
        /*  get ai TypeCode  */
        public short GetChTypeCode(short chIndex)
        {
            // Reads one channel's code from the module, selects the matching combo item, and
            // stores the code in gIO.useAITypeCode. It marks gIO.chTypeCodeChanged when the code
            // differs from gIO.preAITypeCode. Returns the protocol result, or -1 when an exception
            // is thrown before the read returns.
            short retVal = -1;
            bool valid = false;
            byte value = 0;
            try
            {
                // Clearing activated stops the SelectedIndex change below from firing
                // OnTypeCodeChanged, which would write the same code back to the module. If an
                // exception is thrown first, activated stays false.
                activated = false;
                CmdDebug cmdDebug = new CmdDebug("GetChTypeCode_" + chIndex.ToString()); 
                retVal = Protocol.GetChTypeCode(gIO, ref cmdDebug, chIndex, ref value);
                if (retVal == 0)
                {
                    // Linear search: the two characters after each item's bracket are parsed as
                    // hex and compared. Item "[21] ..." therefore matches a returned 0x21.
                    for (int index = 0; index < this.cboType[chIndex].Items.Count; index++)
                    {
                        string tempStr;
                        tempStr = (string)this.cboType[chIndex].Items[index];
                        if (Convert.ToByte(tempStr.Substring(1, 2), 16) == value)
                        {
                            cboType[chIndex].SelectedIndex = index;
                            valid = true;
                            break;
                        }
                    }
                    // The code is stored even when no combo item matches it, and UpdateAI uses it
                    // as the scale index.
                    gIO.useAITypeCode[chIndex] = value;                    
                    // chTypeCodeChanged is raised only on a real change against the previous code.
                    if (gIO.preAITypeCode[chIndex] != gIO.useAITypeCode[chIndex])
                    {
                        gIO.preAITypeCode[chIndex] = gIO.useAITypeCode[chIndex];
                        gIO.chTypeCodeChanged[chIndex] = true;
                    }
                    if (!valid)
                    {
                        // The code is shown as two hex digits with an h suffix, so 0x2A appears as
                        // 2Ah.
                        MessageBox.Show(uiCtrl.ID + "has not channel type " + string.Format("{0:X2}h", value), @"Error");
                    }
                }
                activated = true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTypeCode");
            }
            return retVal;
        }
        /* Channel status */
        private void OnChannelSelected(object sender, EventArgs e)
        {
            // Turns the check boxes into a channel mask and sends it. The mask is rebuilt from
            // every box's Checked state, not only from the clicked one.
            uint current = 0;
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    for (int ch = 0; ch < gIO.module.aiCh; ch++)
                    {
                        if (chSelected[ch].Checked)
                        {
                            // Bit n of the mask stands for channel n. With CH:00 and CH:02
                            // checked, the mask is 1 + 4 = 5.
                            current = current + (uint)(1 << ch);
                        }
                    }
                    // The read-back makes the check boxes and channelEnableBit show what the
                    // module accepted, not what was clicked.
                    SetChannelStatus(current);
                    GetChannelStatus();
                }
                Var.waitFlag = false;
            }           
        }
        /// <summary>
        /// Sends the mask and returns the protocol result. The callers shown read the status back
        /// whatever that result is.
        /// </summary>
        private short SetChannelStatus( uint status)
        {
            short retVal = 0;
            CmdDebug cmdDebug = new CmdDebug("SetChannelStatus");
            try
            {
                retVal = Protocol.SetChannelStatus(gIO, ref cmdDebug, status);
                // This pauses the UI thread for 500 ms, unless moduleType is -1, before callers
                // read the status back.
                if (gIO.module.moduleType != -1)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetChannelStatus");
            }
            return retVal;
        }
        /// <summary>
        /// Reads the enable mask and spreads it over channelEnableBit and the check boxes. On a
        /// failed read, both keep their previous state and the static channelStatus keeps its last
        /// value.
        /// </summary>
        private short GetChannelStatus()
        {
            short retVal = 0;
            uint status = 0;
            byte[] array = new byte[gIO.module.aiCh];
            CmdDebug cmdDebug = new CmdDebug("GetChannelStatus");
            try
            {
                // activated is cleared so that setting Checked below does not count as an operator
                // edit.
                activated = false;
                retVal = Protocol.GetChannelStatus(gIO, ref cmdDebug, ref status);
                if (retVal == 0)
                {
                    // channelStatus is static, so another open instance sees this module's mask
                    // until it reads its own.
                    channelStatus = status;
                    // The status is expanded into one 0/1 byte per channel, with bit 0 going to
                    // channel 0.
                    Var.toBinary(channelStatus, gIO.module.aiCh, array);
                    for (short ch = 0; ch < gIO.module.aiCh; ch++)
                    {
                        this.channelEnableBit[ch] = array[ch];
                        if (array[ch] == 1)
                        {
                            this.chSelected[ch].Checked = true;
                        }
                        else
                        {
                            this.chSelected[ch].Checked = false;
                        }
                    }
                }
                activated = true;
            }
            catch (Exception ex)
            {
                // If an exception is thrown before the end, activated stays false until another
                // method sets it.
                EventCenter.Raise(ex.Message, "Exception at GetChannelStatus");
            }
            return retVal;
        }
        /// <summary>
        /// Lowers the channel's temperature offset by one hundredth, writes it, and reads it back
        /// into the text box.
        /// </summary>
        private void TempDown(object sender, EventArgs e) {
            double val = 0;
            short retVal = 0;
            // The caption check limits this handler to the minus buttons. waitFlag is set only
            // after the check passes.
            if (((Button)sender).Text == "-")
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    short ch = short.Parse(((Button)sender).Tag.ToString());
                    // The offset box holds the value with two decimals, so it is scaled to
                    // hundredths and one click moves it by 0.01. For example, "0.50" becomes 50,
                    // then 49. The short cast in SetChTempOffset truncates any fraction toward
                    // zero.
                    val = Utility.Str2Float(this.txtCHTemp[ch].Text) * 100;
                    val--;
                    // The temperature offset is kept within -128..127 hundredths, that is -1.28 to
                    // +1.27.
                    if (val < -128) val = -128;
                    // The value is passed in hundredths, and SetChTempOffset casts it to short.
                    retVal = SetChTempOffset(ch, (float)val);
                    // The read-back replaces the box text with the module's stored value, so the
                    // next click starts from that value.
                    if (retVal == 0) retVal = GetChTempOffset(ch);
                }
                Var.waitFlag = false;
            }                
        }
        /// <summary>
        /// Writes a temperature offset given in hundredths of the unit shown in the box; the short
        /// cast drops any fraction. Exceptions from the protocol call are not caught here.
        /// </summary>
        public short SetChTempOffset( short chIndex, float tempOffset)
        {
            short retVal = 0;
            CmdDebug cmdDebug = new CmdDebug("SetChTempOffset");
            float tempValue = tempOffset;
            // The value is sent as a whole number of hundredths.
            retVal = AIProtocol.SetTemperatureOffset(gIO,ref cmdDebug,chIndex,(short)tempValue);
            return retVal;
        }
        /// <summary>
        /// The module's offset is shown with two decimals, which are the text that TempUp and
        /// TempDown scale by 100.
        /// </summary>
        public short GetChTempOffset(short chIndex)
        {
            short retVal = 0;
            float offSet = 0;
            CmdDebug cmdDebug = new CmdDebug("GetChTempOffset");
            try
            {
                retVal = AIProtocol.GetTemperatureOffset(gIO, ref cmdDebug, chIndex, ref offSet);
                if (retVal == 0)
                {
                    this.txtCHTemp[chIndex].Text = string.Format("{0}", Utility.Float2Str(offSet, 2, 2));
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTempOffset");
            }
            return retVal;
        }
        /// <summary>
        /// Raises the channel's temperature offset by one hundredth. Unlike TempDown, it sets
        /// waitFlag before checking the caption and clears it at the end in every case.
        /// </summary>
        private void TempUp(object sender, EventArgs e) {
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (((Button)sender).Text == "+")
                {
                    double val;
                    short ch = short.Parse(((Button)sender).Tag.ToString());
                    // For example, a box showing 1.26 gives 126, then 127, which the cap leaves as
                    // 127. A box showing 1.27 gives 128, which is capped back to 127.
                    val = Utility.Str2Float(this.txtCHTemp[ch].Text) * 100;
                    val++;
                    // This is the upper end of the same -128..127 hundredths window that TempDown
                    // keeps.
                    if (val >= 127) val = 127;
                    retVal = SetChTempOffset(ch, (float)val);
                    if (retVal == 0) retVal = GetChTempOffset(ch);                    
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Lowers the channel's resistance offset by one hundredth and reads it back.
        /// </summary>
        private void OhmDown(object sender, EventArgs e)
        {
            double val = 0;
            short retVal = 0;
            if (((Button)sender).Text == "-")
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    short ch = short.Parse(((Button)sender).Tag.ToString());
                    // For example, 0.00 gives 0, then -1, which the floor returns to 0, so further
                    // clicks change nothing.
                    val = Utility.Str2Float(this.txtCHOhm[ch].Text) * 100;
                    val--;
                    // The resistance offset is never sent below zero, so its range is 0..127
                    // hundredths.
                    if (val < 0) val = 0;
                    retVal = SetChOhmOffset(ch, (float)val);
                    if (retVal == 0) retVal = GetChOhmOffset(ch);
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Raises the channel's resistance offset by one hundredth and reads it back, holding
        /// waitFlag for the whole handler.
        /// </summary>
        private void OhmUp(object sender, EventArgs e)
        {
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (((Button)sender).Text == "+")
                {
                    double val;
                    short ch = short.Parse(((Button)sender).Tag.ToString());
                    // For example, 0.40 gives 40, then 41, which is sent as 41 hundredths.
                    val = Utility.Str2Float(this.txtCHOhm[ch].Text) * 100;
                    val++;
                    // This is the upper end of the 0..127 hundredths window for the resistance
                    // offset.
                    if (val >= 127) val = 127;
                    retVal = SetChOhmOffset(ch, (float)val);
                    if (retVal == 0) retVal = GetChOhmOffset(ch);
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Writes a resistance offset in hundredths. The short cast drops any fraction, so 41.7 is
        /// sent as 41.
        /// </summary>
        public short SetChOhmOffset(short chIndex, float ohmOffset)
        {
            short retVal = 0;
            CmdDebug cmdDebug = new CmdDebug("SetChTempOffset");
            float tempValue = ohmOffset;
            retVal = AIProtocol.SetOhmOffset(gIO, ref cmdDebug, chIndex, (short)tempValue);
            return retVal;
        }
        /// <summary>
        /// Reads the channel's resistance offset and shows it with two decimals. A failed read
        /// leaves the box unchanged.
        /// </summary>
        public short GetChOhmOffset(short chIndex)
        {
            short retVal = 0;
            float offSet = 0;
            CmdDebug cmdDebug = new CmdDebug("GetChTempOffset");
            try
            {
                retVal = AIProtocol.GetOhmOffset(gIO, ref cmdDebug, chIndex, ref offSet);
                if (retVal == 0)
                {
                    this.txtCHOhm[chIndex].Text = string.Format("{0}", Utility.Float2Str(offSet, 2, 2));
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTempOffset");
            }
            return retVal;
        }
        /// <summary>
        /// Removes a tab page by matching its Name against the pages of tabAIRTD.
        /// </summary>
        private void removeTab(TabPage tb)
        {
            int r = 0;
            // r counts the pages passed before the match, so it ends as that page's index.
            foreach (TabPage t in tabAIRTD.TabPages)
            {
                if (t.Name == tb.Name)
                {
                    break;
                }
                r++;
            }
            // r equals the tab count when no name matches.
            tabAIRTD.TabPages.RemoveAt(r);
        }
        /// <summary>
        /// Selects the data format entry that matches gIO's settings. It only sets
        /// cboDataFormat.SelectedIndex, so each index it uses must exist in the list loaded by
        /// ConfigID or OnProtocolChanged.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            // When slotComportNumber is above zero, the second format entry is shown whatever the
            // protocol.
            if (gIO.slotComportNumber > 0)
            {
                this.cboDataFormat.SelectedIndex = 1;
            }
            else
            {
                int protocol = 0;
                // For remote modules the protocol about to be written decides the format, not the
                // one in use.
                if(gIO.isRemote)
                {
                    protocol = gIO.wantSetProtocol;                    
                }
                else
                {
                    protocol = gIO.useProtocol;                    
                }
                // For a protocol below Modbus with an FF of 6, 6 & 3 = 2 selects the third of the
                // four entries.
                if( protocol < (int) Protocol.Protocols.MODBUSASCII)
                {
                    // Below Modbus, the low two bits of FF pick one of the four entries that
                    // OnProtocolChanged loads. This needs those four items to be present.
                    this.cboDataFormat.SelectedIndex = gIO.FF & 3;
                }
                else
                {
                    // For Modbus protocols the list has two entries. Index 1 is used only when
                    // FF's low bits equal the PRIVATE value.
                    if ((gIO.FF & 3) == (int)Protocol.Protocols.PRIVATE)
                    {
                        this.cboDataFormat.SelectedIndex = 1;
                    }
                    else
                    {
                        this.cboDataFormat.SelectedIndex = 0;
                    }
                }                
            }
        }
        /// <summary>
        /// Handles module and communication events by grade, but only while activated is true. Most
        /// grades write to evLog and some also show a message box. Grade 0 also refreshes the
        /// summary, grade 2 stops polling and closes the form, and grade 6 and unknown grades are
        /// ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events that arrive while a read-back has activated cleared are dropped.
            if (activated)
            {
                switch (grade)
                {
                    // Grades 0 and 4 are the quiet path: status bar and log, with no dialog.
                    case 0:
                    case 4:
                        // Range and host watchdog messages are kept out of the command log, but
                        // the status bar still shows them.
                        if (title.IndexOf("Analog Input Under Range") < 0 &&
                            title.IndexOf("Analog Input Exceed Range") < 0 && 
                            title.IndexOf("Host WDT Timeout") < 0)
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0)
                        {
                            summary.UpdateSummarize();
                        }
                        this.statusBar.Text = title + "==>" + message;
                        // DoEvents processes pending messages, so the new status text is painted
                        // before this handler returns.
                        System.Windows.Forms.Application.DoEvents();
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 2 stops polling and closes the form.
                    case 2:
                        evLog.OnMessage(title, message);
                        // Here the fixed Var text is the message body and the event's message
                        // becomes the caption.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    // Grade 3 shows an error but leaves polling running.
                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    // Grades 5, 7 and 8 show a fixed Var text with the event title as caption.
                    // Grade 20 shows the event's own message.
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
                    // Grade 6 is accepted and ignored.
                    case 6:
                        // do nothing                        
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Lays out the write button, loads the UI texts, reads the module through UIRefresh and
        /// sets the caption, then starts polling in doModel mode. Exceptions during setup are
        /// raised through EventCenter, and the timer is still started afterwards.
        /// </summary>
        private void UI_8015_Load(object sender, EventArgs e)
        {
            try
            {
                tabAIRTD.SelectedIndex = 0;
                // Outside remote mode, and for ru87K modules, the button stays on the
                // Configuration tab, 30 px in from its right and bottom edges.
                if (!gIO.module.ru87K)
                {
                    // For remote modules, the write button moves off the tab to the form's bottom
                    // row, with the ini control placed to its right.
                    if (gIO.isRemote)
                    {
                        tbConfiguration.Controls.Remove(this.btnSetting);  // btnSetting to offline
                        this.Controls.Add(this.btnSetting);
                        // The button sits 10 px to the right of Exit on the same row. The ini
                        // control goes 10 px to the right of the button and is 10 px taller than
                        // it.
                        this.btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        this.btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment.iniComment(gIO);
                        this.Controls.Add(this.iniCtrl);
                        this.iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        this.iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(this.btnSetting);
                    }
                    else
                    {
                        this.btnSetting.Location = new Point(tbConfiguration.Width - this.btnSetting.Width - 30, tbConfiguration.Bottom - this.btnSetting.Height - 30);
                    }
                }
                else
                {
                    this.btnSetting.Location = new Point(tbConfiguration.Width - this.btnSetting.Width - 30, tbConfiguration.Bottom - this.btnSetting.Height - 30);
                }

                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    this.btnSetting.Enabled = false;
                }
                // for match setting button height to exit button height
                this.btnSetting.Height = this.btnExit.Height; 
               
                 // GetUIText runs first and LoadUIText last, with the one-time language save
                 // between them.
                 uiCtrl.GetUIText();
                // The UI language is saved once per CIO, using "English" as the name.
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                // UIRefresh needs ioConfig and channelEnableBit from ConfigID. A failure inside it
                // jumps to the catch and skips the caption code below.
                UIRefresh();
                // Caption rules: remote shows the firmware and the offline tag, offline local
                // shows only the tag, and online shows the firmware as four hex digits.
                if (gIO.isRemote == true)
                {
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                 else if (gIO.isOffline && !gIO.isRemote)
                 {
                     this.Text = uiCtrl.ID + " [Offline Configuration]";
                 }
                 else
                 {
                     this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                 }                
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }
            // Polling starts at 2000 ms and is then retimed after each pass.
            if(gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }        
        }
        /// <summary>
        /// Writes the configuration. Remote modules hand it to the ini control; others send it to
        /// the module through ioConfig with sendReset 0. A failed write closes the form, and a
        /// successful one refreshes the format combo.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            byte sendReset = 0;
            short retVal = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // For remote modules, the settings go to the ini control instead of being written
                // to the module.
                if (gIO.isRemote)
                {
                    iniCtrl.ToRemote();
                }
                else
                {
                    {
                        retVal = ioConfig.UpdateModuleConfig(ref gIO, sendReset);
                        // A failed configuration write stops polling and closes the form. On
                        // success, the format combo is refreshed.
                        if (retVal != 0)
                        { 
                            // waitFlag is cleared before Close so the flag is not left set while
                            // the form shuts down. It is cleared again at the end.
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();   
                        }
                        else
                        {
                            LoadConfig(gIO);
                        }
                    }
                }
            }
            Var.waitFlag = false;        
        }
        /// <summary>
        /// This ticks until the current polling pass reports finished, then sets gIO.quit, releases
        /// the handlers and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // waitTicks only counts; it sets no limit on how long the wait lasts.
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Removing a newly built delegate works because delegates compare equal by target
                // and method. Removing one that was never added has no effect.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if(gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                // Disabling the timer ends the wait loop once shutdown is done.
                timer1.Enabled = false;
            }
        }
        /// <summary>
        /// Starts a polling pass unless a command is in progress or gIO.stopUpdate is set. After
        /// each pass, it retimes itself from the pass's measured length.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Polling is skipped while a command handler holds Var.waitFlag, so reads never
            // interleave with a write.
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared on every tick that is not blocked.
                Var.canUpdate = false;
                if(!gIO.stopUpdate)
                {
                    RunMonitor();
                    // Each poll's interval is the last loop time plus 100 ticks. For example, a
                    // 350-tick pass gives an interval of 450.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;                    
                }
            }
        }
        /// <summary>
        /// Rebuilds the summary tab from the current gIO state.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }
        /// <summary>
        /// Asks gIO to save its I/O summary.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }
        private void cboDataFormat_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #region handle message/event
        /// <summary>
        /// Rebuilds the format list when the protocol changes. It does not select an entry.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            this.cboDataFormat.Items.Clear();
            // Four format entries are loaded only for protocols below Modbus. For Modbus the list
            // is left empty.
            if (protocol < (int)Protocol.Protocols.MODBUSASCII)
            {
                for (int i = 0; i < 4; i++)
                {
                    this.cboDataFormat.Items.Add(Var.formatString[i]);
                }
            }
        }
        /// <summary>
        /// Shows exception reports only while activated is true. exceptionSource becomes the box
        /// text and msg its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        #endregion
        /// <summary>
        /// Clearing runFlag first makes any RunMonitor call during closing skip its reads. Close
        /// then runs the Closing handler.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }
        /// <summary>
        /// Offline commands are saved only for protocols below Modbus.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < (int)Protocol.Protocols.MODBUSASCII)
            {
                // The file goes to Document.searchResultPath and is named from
                // Utility.ToIOParameter(gIO) with an .ini extension.
                string saveLogPath = Document.searchResultPath;
                string saveLogName = Utility.ToIOParameter(gIO) + ".ini";
                Log histLog = new Log(saveLogPath, saveLogName);
                // The file is rewritten from scratch with a [SYSTEM] header. The COMMENTS section,
                // the hex count and the commands follow in one Overwrite call.
                histLog.OpenOverwrite("[SYSTEM]");
                List<String> buf = new List<String>();
                buf.Add("[COMMENTS]");
                // Comment lines from OffLineIO.INIComment are copied unchanged.
                foreach (string cmt in OffLineIO.INIComment)
                {
                    buf.Add(cmt);
                }
                // The count is written in hex, so 26 commands give TOTAL=1A.
                buf.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int index = 0;
                foreach (string item in gIO.offlineCmdList)
                {
                    // offlineTitleList must run parallel to offlineCmdList, one title per command
                    // at the same index.
                    buf.Add(string.Format("{0}={1}", gIO.offlineTitleList[index], item));
                    index++;
                }
                histLog.Overwrite(buf);
                histLog = null;
            }
        }
        /// <summary>
        /// Shows msg in the status bar without logging it.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
            
        }
        private void UI_8015_Activated(object sender, EventArgs e)
        {
            // While timerActived is false, every activation re-arms activated and runFlag and runs
            // one polling pass.
            if (!timerActived)
            {
                // EventCenter is told that this module's form became active before the pass
                // starts.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                // One pass runs at once, so readings appear without waiting for tmrRefresh.
                RunMonitor();
            }
        }
        /// <summary>
        /// Brings the form to the front, first restoring it if it is minimized or maximized, and
        /// counts the call toward gotFocus.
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
            // gotFocus is set after five calls, after any mouse move over the form, or when
            // Var.ui_activated is set.
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }
        /// <summary>
        /// Closing stops polling. The event handlers are released only once gIO.updateFinished is
        /// true.
        /// </summary>
        private void UI_8015_Closing(object sender, CancelEventArgs e)
        {
            // runFlag and the refresh timer are stopped first, so no new pass starts while closing
            // waits.
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // When OSPlatform is 0, the wait is handed to timer1 at 10 ms steps. Otherwise a
            // single 200 ms sleep is followed by one check.
            if (Utility.OSPlatform == 0)
            {
                // timer1 then repeats timer1_Tick every 10 ms until gIO.updateFinished is true.
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                // The sleep blocks the UI thread for 200 ms before the single check.
                Thread.Sleep(200);
                waitTicks++;
                // If the pass is still running at this point, timer1 finishes the shutdown when
                // it ends.
                if (gIO.updateFinished)
                {
                    gIO.quit = true;
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if(gIO.doModel)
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
        /// A mouse move counts as user input for UI_Activated.
        /// </summary>
        private void UI_8015_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }
#region MovingAverage
        /// <summary>
        /// Sends the chosen window with the true flag and, on success, reads it back through
        /// LoadMovingAverage. The button handler and LoadMovingAverage pass true, while the combo
        /// handler and GetMovingAverage pass false, so each pair reads back the setting it writes.
        /// </summary>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            short retVal = -1;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("");
                // The combo index is converted back to a window size by adding one.
                retVal = AIProtocol.SetMovingAverage(gIO, ref cmdDebug, (short)(cboAverage.SelectedIndex + 1), true);
                if (retVal == 0)
                {
                    LoadMovingAverage();
                }
            }
            Var.waitFlag = false;
        }
        private void LoadMovingAverage()
        {
            // This one clears activated so that setting cboAverage below does not send the value
            // back. GetMovingAverage does not clear it, so a changed index there reaches
            // cboAverage_SelectedIndexChanged_1 whenever activated is true.
            activated = false;
            short retVal = -1;
            CmdDebug cmdDebug = new CmdDebug("");
            short value = 0;
            // A failed read leaves the combo as it was. activated is restored either way.
            retVal = AIProtocol.GetMovingAverage(gIO, ref cmdDebug, ref value, true);
            if (retVal == 0)
            {
                // A returned window of 0 gives index -1, which clears the selection.
                cboAverage.SelectedIndex = value -1;
            }
            activated = true;
        }
        /// <summary>
        /// Reads the window with the false flag into the combo. It is called from UIRefresh and
        /// after a combo write.
        /// </summary>
        private void GetMovingAverage()
        {
            short retVal = -1;
            CmdDebug cmdDebug = new CmdDebug("");
            short value = 0;
            retVal = AIProtocol.GetMovingAverage(gIO, ref cmdDebug, ref value, false);
            if (retVal == 0)
            {
                // For example, a window of 16 selects index 15, whose item text is "16".
                cboAverage.SelectedIndex = value - 1;
            }
        }
        /// <summary>
        /// Sends the operator's window choice with the false flag and reads it back. waitFlag is
        /// held around the check even when nothing is sent.
        /// </summary>
        private void cboAverage_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            short retVal = -1;
            CmdDebug cmdDebug = new CmdDebug("");
            Var.waitFlag = true;
            // Only operator changes are sent, because the code's own writes arrive with activated
            // false.
            if (Var.waitReady() && activated)
            {
                retVal = AIProtocol.SetMovingAverage(gIO, ref cmdDebug, (short)(cboAverage.SelectedIndex + 1), false);
                if (retVal == 0)
                {
                    GetMovingAverage();
                }
            }
            Var.waitFlag = false;
        }
        #endregion
        private void ckEnAll_CheckStateChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Sends the all-channels mask and reads it back, but only while activated is true. The
        /// mask is built before the activated check, so it is computed on every state change.
        /// </summary>
        private void ckEnAll_CheckStateChanged_1(object sender, EventArgs e)
        {
            uint current = 0;            
            // Both checking and unchecking "Enable All" send the all-on mask, for example 0xFF for
            // 8 channels or 0xFFF for 12.
            for (int ch = 0; ch < gIO.module.aiCh; ch++)
            {
                current = current + (uint)(1 << ch);
            }
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    SetChannelStatus(current);
                    GetChannelStatus();
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Sends the operator's sample mode choice and reads it back. An empty selection, index -1,
        /// is not sent.
        /// </summary>
        private void cboFastMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            short retVal = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            if (activated && cboFastMode.SelectedIndex != -1)
            {
                // Index 0 (Normal) and index 1 (Fast) are sent as the mode value.
                short sel = (short)(cboFastMode.SelectedIndex);
                retVal = AIProtocol.SetSampleMode(gIO, ref cmdDebug, sel);
                if(retVal == 0)
                {
                    GetSampleMode();
                }
            }
        }
        /// <summary>
        /// Reads the module's sample mode into cboFastMode with activated cleared, then sets
        /// activated to true.
        /// </summary>
        private void GetSampleMode()
        {
            // activated is cleared so the SelectedIndex write below does not send the mode back
            // through cboFastMode_SelectedIndexChanged.
            activated = false;
            short retVal = 0;
            short value = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            // A failed read leaves the combo selection unchanged.
            retVal = AIProtocol.GetSampleMode(gIO, ref cmdDebug, ref value);
            if(retVal == 0)
            {
                // The returned mode is used directly as the combo index.
                cboFastMode.SelectedIndex = value;
            }
            activated = true;
        }
    }
}
