/*
 * Mirrors an 8K-series controller reached through a CIO link and sends the user's changes back to
 * it. The form shows five seven-segment digits, three LEDs, four system keys, the DI polarity and
 * the COM port roles, and it talks to the device through i8KProtocol and DIOProtocol. The
 * constructor adds the ConfigCtrl, WDTCtrl, eventLog and SummaryCtrl pages. Load reads the device
 * state through LoadConfig and, in doModel, starts tmrRefresh, whose ticks run RunMonitor one pass
 * at a time. User handlers set Var.waitFlag and wait on Var.waitReady before a request, and
 * polling skips any tick while that flag is set. Closing hands off to timer1, which waits for
 * gIO.updateFinished, then sets gIO.quit and raises canShutdown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class frmRemote_8K : System.Windows.Forms.Form
    {
        //User define variables
        public bool updateFinished = true;
        /// <summary>
        /// This is the shared device link. Every protocol call and every module property below
        /// reads through it, so it must be assigned before anything else in the constructor.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// This holds the gIO.GetTicks value taken at the start of the current RunMonitor pass, so
        /// the pass duration can be measured against it.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// Becomes true only in timer1_Tick, once no monitor pass is running and the pools have
        /// been saved.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// Set by UI_Activated once it has been called three times. It is never cleared in this
        /// form.
        /// </summary>
        public bool gotFocus;
        /// <summary>
        /// assemName and assemVer are filled in the constructor from the executing assembly and
        /// listed by LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// builtDate and osDate stay empty until GetOSInfo gets a successful reply. They are then
        /// shown in the window title.
        /// </summary>
        public string builtDate = string.Empty;
        public string osDate = string.Empty;
        /// <summary>
        /// This is the module configuration control on the first tab. btnSetting_Click pushes its
        /// settings to the device.
        /// </summary>
        ConfigCtrl ioConfig;
        /// <summary>
        /// This is the watchdog control placed on the second tab.
        /// </summary>
        WDTCtrl wdt;
        byte useTT = 0;
        byte useFF = 0;
        /// <summary>
        /// Passed unchanged to ConfigCtrl and WDTCtrl.
        /// </summary>
        private bool OfflineFlag;
        bool frmActivated;
        /// <summary>
        /// Gates SetDIReverse, OnConfigEvent and OnExceptionMessage. It also makes the Activated
        /// handler run its setup only once until the flag is cleared again.
        /// </summary>
        private bool activated;
        /// <summary>
        /// RunMonitor does its work only while this is true. Exit, a grade 2 event, a failed module
        /// update and timer1_Tick all clear it.
        /// </summary>
        private bool runFlag;
        /// <summary>
        /// True after the device accepted display mode 1. While it is set, each pass pushes slider
        /// changes and checks the 5 s idle window.
        /// </summary>
        public bool userMode;
        /// <summary>
        /// The slider value waiting to be sent, between 0 and 32767. tkSg7_ValueChanged stores it
        /// and the next monitor pass writes it.
        /// </summary>
        public ushort seg7Val;
        /// <summary>
        /// Set once mode 1 has been sent for the current slider session. This keeps repeated slider
        /// events from resending the mode.
        /// </summary>
        private bool pressed;
        /// <summary>
        /// The last value written to the display. It starts at 0, so a slider value of 0 is sent
        /// only after some other value has been sent.
        /// </summary>
        private int sgValue = 0;
        /// <summary>
        /// DateTime ticks of the last accepted slider move, in 100 ns units.
        /// </summary>
        private long preTicks = 0;
        /// <summary>
        /// hasCom2 to hasCom4 are set by model in ConfigID. Only ports flagged here are read or
        /// written by the COM role code.
        /// </summary>
        private bool hasCom2 = false;
        private bool hasCom3 = false;
        private bool hasCom4 = false;
        /// <summary>
        /// com2Config to com4Config hold the role last read from the device, 0 for Up-Link and 1
        /// for VxComm. btnVxComm_Click compares the combo selections against them.
        /// </summary>
        private short com2Config = 0;
        private short com3Config = 0;
        private short com4Config = 0;
        /// <summary>
        /// Handles the localized UI text in Load.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        /// <summary>
        /// Counts UI_Activated calls for gotFocus.
        /// </summary>
        int updateCount = 0;

        /// <summary>
        /// The cached LED states, 0 or 1. Index 0 to 2 belongs to LED tags 1 to 3. GetLED refreshes
        /// the cache and SetLED toggles from it.
        /// </summary>
        short[] led3 = new short[3];
        short[] keyLatched = new short[4];

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tab8K;
        private System.Windows.Forms.TabPage tbConfig;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// The slider's range is 0 to 32767, and its moves drive the user display value.
        /// </summary>
        private System.Windows.Forms.TrackBar tkSg7;
        private System.Windows.Forms.RadioButton rdoActiveLow;
        private System.Windows.Forms.RadioButton rdoActiveHigh;
        private System.Windows.Forms.PictureBox pg4;
        private System.Windows.Forms.PictureBox pg3;
        private System.Windows.Forms.PictureBox pg2;
        private System.Windows.Forms.PictureBox pg1;
        /// <summary>
        /// pg0 to pg4 are the five digits from left to right, so pg0 shows the first character of a
        /// five-digit string.
        /// </summary>
        private System.Windows.Forms.PictureBox pg0;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btnPWD;
        private System.Windows.Forms.Button btnL3;
        private System.Windows.Forms.Button btnL2;
        private System.Windows.Forms.Button btnL1;
        private System.Windows.Forms.PictureBox pSet;
        private System.Windows.Forms.PictureBox pDown;
        private System.Windows.Forms.PictureBox pUp;
        private System.Windows.Forms.PictureBox pMode;
        private System.Windows.Forms.Panel pnCOM;
        private System.Windows.Forms.Label lbCOM4;
        private System.Windows.Forms.Label lbCOM3;
        private System.Windows.Forms.Label lbCOM2;
        private System.Windows.Forms.ComboBox cboCOM4;
        private System.Windows.Forms.ComboBox cboCOM3;
        private System.Windows.Forms.ComboBox cboCOM2;
        private System.Windows.Forms.Button btnVxComm;
        /// <summary>
        /// Used only during shutdown to wait for a running monitor pass to finish.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The periodic poll timer. Its interval adapts to the measured pass time.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        /// <summary>
        /// Counts timer1 ticks. Being static, it is shared by every instance of this form.
        /// </summary>
        static int waitTicks = 0;

        /// <summary>
        /// io must be a connected CIO whose module data is already filled in. The properties,
        /// ConfigID and Load all read gIO.module during construction and startup.
        /// </summary>
        public frmRemote_8K(CIO io, bool ifOffline)
        {
            gIO = io;
            // FormUICtrl is given gIO and this form before the controls exist. It does its text
            // work only later, from Load.
            uiCtrl = new FormUICtrl(gIO, this);
            OfflineFlag = ifOffline;
            System.Reflection.Assembly assem;
            System.Reflection.AssemblyName aName;
            // The executing assembly's name and version are captured here for the About list.
            assem = System.Reflection.Assembly.GetExecutingAssembly();
            aName = assem.GetName();
            assemName = aName.Name;
            assemVer = (aName.Version).ToString();
            //Required for Windows Form Designer support
            InitializeComponent();
            // These are static events, so the handlers keep this form reachable from EventCenter.
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            // ConfigID must run after InitializeComponent because it adds controls to tab pages
            // that exist only from that point.
            ConfigID();
            // evLog is attached even when ConfigID removed the page, so OnConfigEvent can still
            // log to it.
            evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
            tbEvent.Controls.Add(evLog);

            // The summary control is built here even though Load later removes its tab page.
            // UIRefresh and Load still call UpdateSummarize on it.
            summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
            tbSummary.Controls.Add(summary);
        }

        /// <summary>
        /// Standard designer disposal. Only the components container is disposed here. The
        /// EventCenter handlers added in the constructor are not removed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ConfigID depends on tbConfig and tbWDT being added to tab8K first and second, because it
        /// addresses them as TabPages[0] and [1]. The Tag strings set here on the key pictures, the
        /// LED buttons and the DI radio buttons are parsed as numbers or compared as text by the
        /// handlers, so they must stay as they are.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote_8K));
            this.tab8K = new System.Windows.Forms.TabControl();
            this.tbConfig = new System.Windows.Forms.TabPage();
            this.pnCOM = new System.Windows.Forms.Panel();
            this.btnVxComm = new System.Windows.Forms.Button();
            this.lbCOM4 = new System.Windows.Forms.Label();
            this.lbCOM3 = new System.Windows.Forms.Label();
            this.lbCOM2 = new System.Windows.Forms.Label();
            this.cboCOM4 = new System.Windows.Forms.ComboBox();
            this.cboCOM3 = new System.Windows.Forms.ComboBox();
            this.cboCOM2 = new System.Windows.Forms.ComboBox();
            this.pSet = new System.Windows.Forms.PictureBox();
            this.pDown = new System.Windows.Forms.PictureBox();
            this.pUp = new System.Windows.Forms.PictureBox();
            this.pMode = new System.Windows.Forms.PictureBox();
            this.btnPWD = new System.Windows.Forms.Button();
            this.btnL3 = new System.Windows.Forms.Button();
            this.btnL2 = new System.Windows.Forms.Button();
            this.btnL1 = new System.Windows.Forms.Button();
            this.pg4 = new System.Windows.Forms.PictureBox();
            this.pg3 = new System.Windows.Forms.PictureBox();
            this.pg2 = new System.Windows.Forms.PictureBox();
            this.pg1 = new System.Windows.Forms.PictureBox();
            this.pg0 = new System.Windows.Forms.PictureBox();
            this.rdoActiveLow = new System.Windows.Forms.RadioButton();
            this.rdoActiveHigh = new System.Windows.Forms.RadioButton();
            this.btnSetting = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tkSg7 = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.imgList = new System.Windows.Forms.ImageList();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tab8K.SuspendLayout();
            this.tbConfig.SuspendLayout();
            this.pnCOM.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab8K
            // 
            this.tab8K.Controls.Add(this.tbConfig);
            this.tab8K.Controls.Add(this.tbWDT);
            this.tab8K.Controls.Add(this.tbEvent);
            this.tab8K.Controls.Add(this.tbSummary);
            this.tab8K.Controls.Add(this.tbAbout);
            this.tab8K.Location = new System.Drawing.Point(3, 1);
            this.tab8K.Name = "tab8K";
            this.tab8K.SelectedIndex = 0;
            this.tab8K.Size = new System.Drawing.Size(632, 394);
            this.tab8K.TabIndex = 489;
            // 
            // tbConfig
            // 
            this.tbConfig.Controls.Add(this.pnCOM);
            this.tbConfig.Controls.Add(this.pSet);
            this.tbConfig.Controls.Add(this.pDown);
            this.tbConfig.Controls.Add(this.pUp);
            this.tbConfig.Controls.Add(this.pMode);
            this.tbConfig.Controls.Add(this.btnPWD);
            this.tbConfig.Controls.Add(this.btnL3);
            this.tbConfig.Controls.Add(this.btnL2);
            this.tbConfig.Controls.Add(this.btnL1);
            this.tbConfig.Controls.Add(this.pg4);
            this.tbConfig.Controls.Add(this.pg3);
            this.tbConfig.Controls.Add(this.pg2);
            this.tbConfig.Controls.Add(this.pg1);
            this.tbConfig.Controls.Add(this.pg0);
            this.tbConfig.Controls.Add(this.rdoActiveLow);
            this.tbConfig.Controls.Add(this.rdoActiveHigh);
            this.tbConfig.Controls.Add(this.btnSetting);
            this.tbConfig.Controls.Add(this.pictureBox1);
            this.tbConfig.Controls.Add(this.tkSg7);
            this.tbConfig.Controls.Add(this.panel1);
            this.tbConfig.Location = new System.Drawing.Point(4, 25);
            this.tbConfig.Name = "tbConfig";
            this.tbConfig.Size = new System.Drawing.Size(624, 365);
            this.tbConfig.Text = "Configuration";
            // 
            // pnCOM
            // 
            this.pnCOM.Controls.Add(this.btnVxComm);
            this.pnCOM.Controls.Add(this.lbCOM4);
            this.pnCOM.Controls.Add(this.lbCOM3);
            this.pnCOM.Controls.Add(this.lbCOM2);
            this.pnCOM.Controls.Add(this.cboCOM4);
            this.pnCOM.Controls.Add(this.cboCOM3);
            this.pnCOM.Controls.Add(this.cboCOM2);
            this.pnCOM.Location = new System.Drawing.Point(279, 233);
            this.pnCOM.Name = "pnCOM";
            this.pnCOM.Size = new System.Drawing.Size(307, 129);
            // 
            // btnVxComm
            // 
            this.btnVxComm.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnVxComm.Location = new System.Drawing.Point(115, 96);
            this.btnVxComm.Name = "btnVxComm";
            this.btnVxComm.Size = new System.Drawing.Size(120, 27);
            this.btnVxComm.TabIndex = 71;
            this.btnVxComm.Text = "Set ";
            this.btnVxComm.Click += new System.EventHandler(this.btnVxComm_Click);
            // 
            // lbCOM4
            // 
            this.lbCOM4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbCOM4.Location = new System.Drawing.Point(11, 64);
            this.lbCOM4.Name = "lbCOM4";
            this.lbCOM4.Size = new System.Drawing.Size(64, 20);
            this.lbCOM4.Text = "COM4";
            // 
            // lbCOM3
            // 
            this.lbCOM3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbCOM3.Location = new System.Drawing.Point(11, 35);
            this.lbCOM3.Name = "lbCOM3";
            this.lbCOM3.Size = new System.Drawing.Size(64, 20);
            this.lbCOM3.Text = "COM3";
            // 
            // lbCOM2
            // 
            this.lbCOM2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbCOM2.Location = new System.Drawing.Point(11, 6);
            this.lbCOM2.Name = "lbCOM2";
            this.lbCOM2.Size = new System.Drawing.Size(64, 20);
            this.lbCOM2.Text = "COM2";
            // 
            // cboCOM4
            // 
            this.cboCOM4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboCOM4.Items.Add("Set as Up-Link Port");
            this.cboCOM4.Items.Add("Set as VxComm Port");
            this.cboCOM4.Location = new System.Drawing.Point(81, 64);
            this.cboCOM4.Name = "cboCOM4";
            this.cboCOM4.Size = new System.Drawing.Size(203, 26);
            this.cboCOM4.TabIndex = 70;
            // 
            // cboCOM3
            // 
            this.cboCOM3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboCOM3.Items.Add("Set as Up-Link Port");
            this.cboCOM3.Items.Add("Set as VxComm Port");
            this.cboCOM3.Location = new System.Drawing.Point(81, 35);
            this.cboCOM3.Name = "cboCOM3";
            this.cboCOM3.Size = new System.Drawing.Size(203, 26);
            this.cboCOM3.TabIndex = 69;
            // 
            // cboCOM2
            // 
            this.cboCOM2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboCOM2.Items.Add("Set as Up-Link Port");
            this.cboCOM2.Items.Add("Set as VxComm Port");
            this.cboCOM2.Location = new System.Drawing.Point(81, 6);
            this.cboCOM2.Name = "cboCOM2";
            this.cboCOM2.Size = new System.Drawing.Size(203, 26);
            this.cboCOM2.TabIndex = 68;
            // 
            // pSet
            // 
            this.pSet.Image = ((System.Drawing.Image)(resources.GetObject("pSet.Image")));
            this.pSet.Location = new System.Drawing.Point(508, 157);
            this.pSet.Name = "pSet";
            this.pSet.Size = new System.Drawing.Size(50, 50);
            this.pSet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pSet.Tag = "4";
            this.pSet.Click += new System.EventHandler(this.pMode_Click);
            // 
            // pDown
            // 
            this.pDown.Image = ((System.Drawing.Image)(resources.GetObject("pDown.Image")));
            this.pDown.Location = new System.Drawing.Point(438, 157);
            this.pDown.Name = "pDown";
            this.pDown.Size = new System.Drawing.Size(50, 50);
            this.pDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pDown.Tag = "3";
            this.pDown.Click += new System.EventHandler(this.pMode_Click);
            // 
            // pUp
            // 
            this.pUp.Image = ((System.Drawing.Image)(resources.GetObject("pUp.Image")));
            this.pUp.Location = new System.Drawing.Point(369, 157);
            this.pUp.Name = "pUp";
            this.pUp.Size = new System.Drawing.Size(50, 50);
            this.pUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pUp.Tag = "2";
            this.pUp.Click += new System.EventHandler(this.pMode_Click);
            // 
            // pMode
            // 
            this.pMode.Image = ((System.Drawing.Image)(resources.GetObject("pMode.Image")));
            this.pMode.Location = new System.Drawing.Point(300, 157);
            this.pMode.Name = "pMode";
            this.pMode.Size = new System.Drawing.Size(49, 50);
            this.pMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pMode.Tag = "1";
            this.pMode.Click += new System.EventHandler(this.pMode_Click);
            // 
            // btnPWD
            // 
            this.btnPWD.BackColor = System.Drawing.Color.Red;
            this.btnPWD.Location = new System.Drawing.Point(519, 114);
            this.btnPWD.Name = "btnPWD";
            this.btnPWD.Size = new System.Drawing.Size(25, 15);
            this.btnPWD.TabIndex = 86;
            // 
            // btnL3
            // 
            this.btnL3.Location = new System.Drawing.Point(446, 114);
            this.btnL3.Name = "btnL3";
            this.btnL3.Size = new System.Drawing.Size(25, 15);
            this.btnL3.TabIndex = 85;
            this.btnL3.Tag = "3";
            this.btnL3.Click += new System.EventHandler(this.SetLED);
            // 
            // btnL2
            // 
            this.btnL2.Location = new System.Drawing.Point(381, 114);
            this.btnL2.Name = "btnL2";
            this.btnL2.Size = new System.Drawing.Size(25, 15);
            this.btnL2.TabIndex = 84;
            this.btnL2.Tag = "2";
            this.btnL2.Click += new System.EventHandler(this.SetLED);
            // 
            // btnL1
            // 
            this.btnL1.Location = new System.Drawing.Point(309, 114);
            this.btnL1.Name = "btnL1";
            this.btnL1.Size = new System.Drawing.Size(25, 15);
            this.btnL1.TabIndex = 83;
            this.btnL1.Tag = "1";
            this.btnL1.Click += new System.EventHandler(this.SetLED);
            // 
            // pg4
            // 
            this.pg4.Location = new System.Drawing.Point(508, 34);
            this.pg4.Name = "pg4";
            this.pg4.Size = new System.Drawing.Size(48, 55);
            this.pg4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pg3
            // 
            this.pg3.Location = new System.Drawing.Point(456, 34);
            this.pg3.Name = "pg3";
            this.pg3.Size = new System.Drawing.Size(48, 55);
            this.pg3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pg2
            // 
            this.pg2.Image = ((System.Drawing.Image)(resources.GetObject("pg2.Image")));
            this.pg2.Location = new System.Drawing.Point(404, 34);
            this.pg2.Name = "pg2";
            this.pg2.Size = new System.Drawing.Size(48, 55);
            this.pg2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pg1
            // 
            this.pg1.Image = ((System.Drawing.Image)(resources.GetObject("pg1.Image")));
            this.pg1.Location = new System.Drawing.Point(351, 34);
            this.pg1.Name = "pg1";
            this.pg1.Size = new System.Drawing.Size(48, 55);
            this.pg1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pg0
            // 
            this.pg0.Image = ((System.Drawing.Image)(resources.GetObject("pg0.Image")));
            this.pg0.Location = new System.Drawing.Point(299, 34);
            this.pg0.Name = "pg0";
            this.pg0.Size = new System.Drawing.Size(48, 55);
            this.pg0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // rdoActiveLow
            // 
            this.rdoActiveLow.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.rdoActiveLow.Location = new System.Drawing.Point(10, 316);
            this.rdoActiveLow.Name = "rdoActiveLow";
            this.rdoActiveLow.Size = new System.Drawing.Size(260, 27);
            this.rdoActiveLow.TabIndex = 71;
            this.rdoActiveLow.TabStop = false;
            this.rdoActiveLow.Tag = "1";
            this.rdoActiveLow.Text = "DI Normal 1, Active 0";
            this.rdoActiveLow.Click += new System.EventHandler(this.SetDIReverse);
            // 
            // rdoActiveHigh
            // 
            this.rdoActiveHigh.Checked = true;
            this.rdoActiveHigh.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.rdoActiveHigh.Location = new System.Drawing.Point(10, 283);
            this.rdoActiveHigh.Name = "rdoActiveHigh";
            this.rdoActiveHigh.Size = new System.Drawing.Size(260, 27);
            this.rdoActiveHigh.TabIndex = 70;
            this.rdoActiveHigh.Tag = "0";
            this.rdoActiveHigh.Text = "DI Normal 0, Active 1 (Default)";
            this.rdoActiveHigh.Click += new System.EventHandler(this.SetDIReverse);
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSetting.Location = new System.Drawing.Point(10, 233);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(221, 27);
            this.btnSetting.TabIndex = 61;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(290, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(281, 203);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tkSg7
            // 
            this.tkSg7.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tkSg7.Location = new System.Drawing.Point(290, 7);
            this.tkSg7.Maximum = 32767;
            this.tkSg7.Name = "tkSg7";
            this.tkSg7.Size = new System.Drawing.Size(281, 18);
            this.tkSg7.TabIndex = 73;
            this.tkSg7.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkSg7.ValueChanged += new System.EventHandler(this.tkSg7_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(6, 263);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(263, 92);
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(624, 365);
            this.tbWDT.Text = "WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(624, 365);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(624, 365);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(624, 365);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(515, 178);
            this.lstAbout.TabIndex = 2;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 431);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(638, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 401);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 490;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // imgList
            // 
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource22"))));
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmRemote_8K
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.tab8K);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote_8K";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmRemote_8K_Load);
            this.Activated += new System.EventHandler(this.frmRemote_8K_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote_8K_Closing);
            this.tab8K.ResumeLayout(false);
            this.tbConfig.ResumeLayout(false);
            this.pnCOM.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sends the settings from the configuration control to the device, then either reloads the
        /// whole display or ends the session.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Int16 ret = 0;

            // waitFlag stays set for the whole device exchange so tmrRefresh_Tick does not poll in
            // between.
            Var.waitFlag = true;
            // If the device is not ready, nothing is sent and only the flag is cleared.
            if (Var.waitReady())
            {
                // A nonzero result ends the session and closes the form. On success, the display
                // is reloaded from the device.
                ret = ioConfig.UpdateModuleConfig(ref gIO,0x40); 
                if (ret != 0)
                {
                    runFlag = false;
                    Close();
                }
                else
                {
                     LoadConfig(gIO);
                }
            }
            // The flag is cleared whether or not the update ran, so polling resumes.
            Var.waitFlag = false;
        }
        /// <summary>
        /// Re-reads all device state through LoadConfig and recomputes the summary. It is public so
        /// the owner of this form can trigger a full refresh.
        /// </summary>
        public void UIRefresh()
        {
            LoadConfig(gIO);
            summary.UpdateSummarize();
        }
        /// <summary>
        /// Brings the form to the front when called, typically by its owner, and counts the calls.
        /// For example, the first two calls leave gotFocus false and the third sets it.
        /// </summary>
        public void UI_Activated()
        {
            // A minimized or maximized form is restored to normal before it is brought to the
            // front.
            if (WindowState!= FormWindowState.Normal)
            {
                Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            // gotFocus becomes true on the third call and stays true.
            if (updateCount >= 3)
            {
                gotFocus = true;
            }
        }
        /// <summary>
        /// Runs once when the form first loads. It reads the device state, sets the title, loads
        /// the UI text and starts polling in doModel.
        /// </summary>
        private void frmRemote_8K_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadConfig(gIO);
                // The Summary and About pages are built but removed here, so the user never sees
                // them.
                this.tab8K.Controls.Remove(this.tbSummary);
                this.tab8K.Controls.Remove(this.tbAbout);
            }
            catch (Exception ex)
            {
                // A failure in LoadConfig or in the tab removal is reported through EventCenter,
                // and loading continues with the title, text and summary.
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }

            // Firmware is shown as four hex digits, for example A500.
            this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]" + " built at " + builtDate
                + " MiniOS " + osDate;
            // The first remaining tab, Configuration, is selected.
            tab8K.SelectedIndex = 0;
            
            //Localization
            uiCtrl.GetUIText();
            // The English UI text is saved only once per CIO, guarded by LangSaved.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                // The English text captured by GetUIText is saved from gIO.uiName and gIO.uiValue
                // before LoadUIText applies the stored language.
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue,false);
            }
            uiCtrl.LoadUIText();
            summary.UpdateSummarize();

            // Polling and the EventCenter handlers exist only in doModel. The 2000 ms is just the
            // first interval; tmrRefresh_Tick resets it after each pass.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }
        /// <summary>
        /// Reads the firmware build date and the MiniOS date. Each value is updated only when its
        /// request returns 0. A failed request leaves the previous value in place, which is empty
        /// on the first load.
        /// </summary>
        private void GetOSInfo()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("GetBuidDate");
            string buildInfo = string.Empty;
            ret = i8KProtocol.GetBuidDate(gIO, ref cmd, ref buildInfo);
            if (ret == 0)
                builtDate = buildInfo;

            cmd = new CmdDebug("GetBuidDate");
            buildInfo = string.Empty;
            ret = i8KProtocol.GetOSDate(gIO, ref cmd, ref buildInfo);
            if (ret == 0)
                osDate = buildInfo;
        }
        /// <summary>
        /// Reads the device state the form shows, in this order: OS dates, the digits, the LEDs,
        /// the DI polarity, and then the COM roles when the firmware allows them. It is called from
        /// Load, UIRefresh and a successful btnSetting_Click.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            // The slider width is set to 257 on every reload, replacing the designer width of 281.
            tkSg7.Size = new Size(257, 18);
            GetOSInfo();
            // For these models the display is cleared to zeros in device mode instead of being
            // read.
            if (ID == "8KE4" || ID == "8KE8" || ID == "8430" || ID == "8830"
                || ID == "8431" || ID == "8831" || ID == "iP-8441" || ID == "iP-8841")
            {
                Clear7Segment();
            }
            else
            {
                Get7Segment();
            }
            // GetLED must succeed at least once before SetLED, because SetLED computes its toggle
            // from led3.
            GetLED();
            // GetReverse clears activated. After a reload, SetDIReverse and the event handlers
            // stay inactive until the next Activated event.
            GetReverse();
            // The COM role panel needs firmware 0xA500 or later.
            if (Firmware >= 0xA500)
            {
                this.pnCOM.Visible = true;
                GetVxCommConfig();
            }
            else
                this.pnCOM.Visible = false;
        }
        private void GetUIOConfig()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("GetUIOConfig");
            ushort uioConfig = 0;
            byte[] ioType = new byte[16];
            ret = DIOProtocol.GetUIOConfig(gIO, ref cmd, ref uioConfig, ioType);
            
        }
        /// <summary>
        /// Reads the five digit strings the device is showing and draws them on pg0 to pg4 in
        /// order. If the read fails, the display keeps its previous images.
        /// </summary>
        private void Get7Segment()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("Get8K5LED");
            PictureBox[] pg = { pg0, pg1, pg2, pg3, pg4 };
            string[] val = new string[5];
            ret = i8KProtocol.Get8K5LED(gIO, ref cmd, val);
            if (ret == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    WriteTextToPicBox(pg[i], val[i], 32, Color.Gray, Color.Red);
                }
            }
        }
        /// <summary>
        /// Reads the three LED states, caches them in led3 and colors the LED buttons.
        /// </summary>
        private void GetLED()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("Get8KLED");
            Color[] ledColor = { Color.White, Color.Green };
            Int16[] led8KleD = new Int16[3];
            ret = i8KProtocol.Get8KLED(gIO, ref cmd, led8KleD);           
            if (ret == 0)
            {
                // The cache is taken from the device so that the next SetLED toggles the real
                // state rather than a stale one.
                led3[0] = led8KleD[0];
                led3[1] = led8KleD[1];
                led3[2] = led8KleD[2];
                // Each LED state indexes ledColor, so the device must report 0 (white) or 1
                // (green). Any other value throws, and the catch is in the caller.
                this.btnL1.BackColor = ledColor[led8KleD[0]];
                this.btnL2.BackColor = ledColor[led8KleD[1]];
                this.btnL3.BackColor = ledColor[led8KleD[2]];
            }
        }
        /// <summary>
        /// Reads the four system key states and redraws each key picture. The array order Mode, Up,
        /// Down, Set matches the device's key order, which is the picture tag minus one.
        /// </summary>
        private void GetPushButton()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("Get8KSystemKey");
            PictureBox[] pg = { pMode, pUp, pDown, pSet };
            Int16[] sKey = new Int16[4];
            ret = i8KProtocol.Get8KSystemKey(gIO, ref cmd, sKey);
            if (ret == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    // A key reported as 1 is drawn red for pressed. Any other value is drawn
                    // white.
                    if (sKey[i] == 1)
                        DrawButton(pg[i], Color.Gray, Color.Red);
                    else
                        DrawButton(pg[i], Color.Gray, Color.White);
                }
            }            
        }
        /// <summary>
        /// This is a blocking polling loop that runs until runFlag is cleared. DoEvents keeps the
        /// form responsive between 5 ms sleeps.
        /// </summary>
        private void RunModel()
        {
            int nStep = 0;
            Int16 ret = 0;
            string v7seg = string.Empty;
            // Each iteration is one monitor cycle, and the loop ends only when another handler
            // clears runFlag during DoEvents.
            while (runFlag)
            {
                try
                {
                    // Keys are read on every cycle, whether or not the user display is active.
                    GetPushButton();
                    if (userMode)
                    {
                        // sgValue holds the last value sent, so the display is written only when
                        // the slider has actually moved.
                        if (sgValue != seg7Val)
                        {
                            sgValue = seg7Val;
                            CmdDebug cmd = new CmdDebug("Set8K5LED");
                            // D5 zero-pads to five digits, for example 42 becomes "00042".
                            // tkSg7.Maximum is 32767, so the string is always exactly five
                            // characters and Substring(0..4) stays in range.
                            v7seg = string.Format("{0:D5}", seg7Val);
                            ret = i8KProtocol.Set8K5LED(gIO, ref cmd, v7seg);
                            if (ret == 0)
                            {
                                WriteTextToPicBox(pg0, v7seg.Substring(0, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg1, v7seg.Substring(1, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg2, v7seg.Substring(2, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg3, v7seg.Substring(3, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg4, v7seg.Substring(4, 1), 32, Color.Gray, Color.Red);
                            }
                        }
                        // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds.
                        // About 5 s after the last slider move, the display goes back to device
                        // mode and the device's own digits are read back.
                        if ((DateTime.Now.Ticks - preTicks) / 10000 >=5000)
                        {
                            // ResetTicks sends mode 0 first, so the device shows its own value
                            // when Get7Segment reads it. If the mode write fails, userMode stays
                            // true and preTicks is unchanged, so this check fires again on every
                            // later cycle.
                            ResetTicks();
                            Get7Segment();
                        }
                    }
                    System.Threading.Thread.Sleep(5);
                    // DoEvents is what lets the slider, the buttons and Close run while this loop
                    // holds the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception e)
                {
                    // An exception ends only the current cycle. The message goes to the status bar
                    // and the loop continues.
                    statusBar.Text = "RunMonitor Exception at step  " + nStep.ToString() + "  " + e.Message;
                }                
            }
        }
        /// <summary>
        /// This runs one monitor pass: read the keys, push a changed slider value, and hand the
        /// display back after 5 s idle. It returns the elapsed time of the pass.
        /// </summary>
        public uint RunMonitor()
        {
            int nStep = 0;
            Int16 ret = 0;
            string v7seg = string.Empty;
            // Times are taken from gIO.GetTicks, so oneLoopTime and the return value are in that
            // clock's units.
            startLoopTime = gIO.GetTicks();
            // This is cleared for the whole pass and restored below whether or not the body threw,
            // because the exception is caught inside. timer1_Tick depends on this.
            gIO.updateFinished = false;
            // When runFlag is false, the pass does no device work but still records its time and
            // sets updateFinished back to true.
            if (runFlag)
            {
                try
                {
                    GetPushButton();
                    if (userMode)
                    {
                        // Same change-only write as in RunModel. A slider at 1234 sends "01234"
                        // once, and later passes skip the write until seg7Val changes.
                        if (sgValue != seg7Val)
                        {
                            sgValue = seg7Val;
                            CmdDebug cmd = new CmdDebug("Set8K5LED");
                            v7seg = string.Format("{0:D5}", seg7Val);
                            ret = i8KProtocol.Set8K5LED(gIO, ref cmd, v7seg);
                            if (ret == 0)
                            {
                                WriteTextToPicBox(pg0, v7seg.Substring(0, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg1, v7seg.Substring(1, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg2, v7seg.Substring(2, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg3, v7seg.Substring(3, 1), 32, Color.Gray, Color.Red);
                                WriteTextToPicBox(pg4, v7seg.Substring(4, 1), 32, Color.Gray, Color.Red);
                            }
                        }
                        // For example, with the slider last moved at time t, a pass at t plus 4.9
                        // s does nothing here and the first pass at or after t plus 5 s restores
                        // device mode.
                        if ((DateTime.Now.Ticks - preTicks) / 10000 >= 5000)
                        {
                            ResetTicks();
                            Get7Segment();
                        }
                    }
                }
                catch (Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + nStep.ToString() + "  " + e.Message;
                }
            }
            // oneLoopTime feeds tmrRefresh_Tick, which spaces the next pass by this duration.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;
            // GetTicks is read again here, so the returned value can be slightly larger than
            // oneLoopTime.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }
         /// <summary>
         /// Adds the configuration and watchdog controls, decides which COM ports exist for this
         /// model, and removes the Commands Log tab outside debug mode. Any failure is reported
         /// through EventCenter instead of being thrown.
         /// </summary>
         private void ConfigID()
        {
            try
            {
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, false, false, false, false);
                // TabPages[0] is tbConfig and TabPages[1] is tbWDT, following the order in
                // InitializeComponent.
                tab8K.TabPages[0].Controls.Add(ioConfig);

                //hostWatchDogCtrl
                wdt = new WDTCtrl(gIO, OfflineFlag);
                tab8K.TabPages[1].Controls.Add(wdt);
                wdt.Top = 0;
                // The model ID is read once here. Every later comparison uses this copy.
                string id = ID;
                // Which COM ports exist depends on the model. 8KE4 and 8KE8 have none to
                // configure. 8430 and 8830 have COM3 only. 8431 and 8831 have COM3 and COM4. 8441
                // and 8841 have COM2 to COM4. For other IDs the hasCom flags stay false, so no
                // port is read or written.
                if (Firmware >= 0xA500)
                {
                    if (id == "8KE4" || id == "8KE8" || id == "8430" || id == "8830"
                        || id == "8431" || id == "8831" || id == "8441" || id == "8841")
                    {
                        if (id == "8KE4" || id == "8KE8")
                            this.pnCOM.Visible = false;
                        else if (id == "8430" || id == "8830" || id == "8431" || id == "8831")
                        {
                            this.lbCOM2.Visible = false;
                            this.cboCOM2.Visible = false;
                            this.hasCom3 = true;
                            // Both COM3 and COM4 are marked first. The 8430 and 8830 branch below
                            // then takes COM4 away.
                            this.hasCom4 = true;
                            if (id == "8430" || id == "8830")
                            {
                                this.lbCOM4.Visible = false;
                                this.cboCOM4.Visible = false;
                                this.hasCom4 = false;
                            }                            
                        }
                        else
                        {
                            this.hasCom4 = true;
                            this.hasCom3 = true;
                            this.hasCom2 = true;
                        }
                    }
                    else if (id == "8410" || id == "8810" || id == "8411" || id == "8811" || id == "iP-8411" || id == "iP-8811")
                    {                      
                        this.pnCOM.Visible = false;
                    }

                }
                //alarmLog
                if (!gIO.ifDebug)
                {
                    // The page is found by name rather than by a fixed index, so this still works
                    // if the tab order changes. Without debug, the Commands Log tab is hidden.
                    int nIndex = 0;
                    // nIndex stops at the tbEvent page. If no page has that name, nIndex equals
                    // the page count and RemoveAt throws, and the catch below reports it.
                    foreach (TabPage eachTP in tab8K.TabPages)
                    {
                        if (eachTP.Name == "tbEvent")
                            break;
                        nIndex++;
                    }
                    tab8K.TabPages.RemoveAt(nIndex);
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message,"ConfigID failed ");
            }
        }
        private void SetUIOConfig(object sender, System.EventArgs e)
        {
            if (activated)
            {
                int portTag = Int16.Parse(((ComboBox)sender).Tag.ToString());
            }
        }
        /// <summary>
        /// The slider move is recorded here but not sent. The value goes to the device on the next
        /// monitor pass. If the device is not ready, this move is dropped.
        /// </summary>
        private void tkSg7_ValueChanged(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The mode switch to user display (1) is sent only once per slider session.
                // pressed stays set until ResetTicks puts the device back to mode 0.
                if (!pressed)
                {
                    Int16 ret = -1;
                    CmdDebug cmd = new CmdDebug("Set8K5LEDMode");
                    ret = i8KProtocol.Set8K5LEDMode(gIO, ref cmd, 1);
                    if (ret == 0)
                    {
                        pressed = true;
                        userMode = true;
                    }
                }
                // Every slider move restarts the 5 s idle window checked in RunMonitor.
                preTicks = DateTime.Now.Ticks;
                // For example, moving the slider to 42 stores 42, and the next pass sends "00042"
                // and draws those five digits.
                seg7Val = (ushort)tkSg7.Value;
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Returns the display to device mode 0. Only a successful write clears pressed and
        /// userMode, so the next slider move sends mode 1 again. After a failure, both flags keep
        /// their values.
        /// </summary>
        private void ResetTicks()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("Set8K5LEDMode");
            ret = i8KProtocol.Set8K5LEDMode(gIO, ref cmd, 0);
            if (ret == 0)
            {
                pressed = false;
                userMode = false;
            }
        }
        /// <summary>
        /// Toggles one LED on a button click. The button's Tag selects which of the three LEDs.
        /// </summary>
        private void SetLED(object sender, System.EventArgs e)
        {
            // Tags 1 to 3 come from InitializeComponent. Any other tag would index outside led3.
            Int16 ledInd = Int16.Parse(((Button)sender).Tag.ToString());
            Int16 ret = -1;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmd = new CmdDebug("Set8KLED_" + ledInd.ToString());
                // Tags 1 to 3 map to led3[0] to led3[2]. The value sent is the opposite of the
                // cached state, so 0 becomes 1 and 1 becomes 0, and each click toggles one LED.
                ret = i8KProtocol.Set8KLED(gIO, ref cmd, ledInd, (Int16)(1 - led3[ledInd - 1]));
                if (ret == 0)
                {
                    // The cache is flipped only after the device accepts the write. GetLED then
                    // reads all three states back from the device, which overwrites this guess.
                    led3[ledInd - 1] = (Int16)(1 - led3[ledInd - 1]);
                    GetLED();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Switches the display to device mode 0 and draws "0" in all five digits locally, without
        /// reading the device. userMode is cleared only if the mode write succeeds. pressed is left
        /// as it was.
        /// </summary>
        private void Clear7Segment()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("Set8K5LEDMode");
            ret = i8KProtocol.Set8K5LEDMode(gIO, ref cmd, 0);
            if (ret == 0)
            {
                userMode = false;
            }
            for (int i = 0; i < 5; i++)
            {
                WriteTextToPicBox(pg0, "0", 32, Color.Gray, Color.Red);
                WriteTextToPicBox(pg1, "0", 32, Color.Gray, Color.Red);
                WriteTextToPicBox(pg2, "0", 32, Color.Gray, Color.Red);
                WriteTextToPicBox(pg3, "0", 32, Color.Gray, Color.Red);
                WriteTextToPicBox(pg4, "0", 32, Color.Gray, Color.Red);
            }
        }
        /// <summary>
        /// Sends a key press to the device for the clicked picture, then reads all four key states
        /// back so the pictures show what the device reports.
        /// </summary>
        private void pMode_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The picture box tags give the key IDs: Mode is 1, Up is 2, Down is 3 and Set is
                // 4.
                Int16 keyId = Int16.Parse(((PictureBox)sender).Tag.ToString());
                Int16 ret = -1;
                CmdDebug cmd = new CmdDebug("SetPushKey_" + keyId.ToString());
                ret = i8KProtocol.Set8KSystemKey(gIO, ref cmd, keyId);
                if (ret == 0)
                {
                    GetPushButton();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Shown only while activated. MessageBox.Show takes the text first, so exceptionSource is
        /// the body and msg is the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated)
                MessageBox.Show(exceptionSource, msg);
        }
        /// <summary>
        /// Handles configuration events raised through EventCenter. Grade selects how each event is
        /// shown: status bar, log, message box, or a forced close. Grades not listed here, and any
        /// event that arrives while activated is false, are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (this.activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Grades 0 and 4 keep these three frequent alarm titles out of the command
                        // log. They still appear in the status bar.
                        if (title.IndexOf("Analog Input Under Range") < 0
                            && title.IndexOf("Analog Input Exceed Range") < 0
                            && title.IndexOf("Host WDT Timeout") < 0)
                        {
                            evLog.OnMessage(title, message);
                        }
                        // Grades 0 and 4 never show a message box. The latest event replaces the
                        // status bar text.
                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        // The box shows a fixed information text and uses the event message as its
                        // caption.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // A grade 2 event stops the monitor and closes the form after the user
                        // acknowledges it.
                        runFlag = false;
                        // Close leads to the Closing handler, which finishes the shutdown through
                        // timer1.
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
                    case 6:
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }

        }

        /// <summary>
        /// runFlag is cleared before Close, so any RunMonitor pass that starts afterwards does no
        /// device work.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            Close();
        }
        #region properties
        /// <summary>
        /// This is read from gIO.module on every access. The model checks in LoadConfig and
        /// ConfigID depend on it.
        /// </summary>
        public string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }
        public short DOCh
        {
            get { return gIO.module.doCh; }
        } 
        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }
        public short AICh
        {
            get { return gIO.module.aiCh; }
        }
        /// <summary>
        /// This is the module firmware converted to a number, compared against 0xA500 above.
        /// </summary>
        public int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        /// <summary>
        /// The first line uses the name and version captured in the constructor. The other two come
        /// from IOModule and Utility.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
        }
        public short CFCh
        {
            get
            {
                return gIO.module.cfCh;
            }

        }
        #endregion properties

        /// <summary>
        /// Sets up the session on the first activation, or the first one after activated was
        /// cleared. It then runs one monitor pass at once, without waiting for tmrRefresh.
        /// </summary>
        private void frmRemote_8K_Activated(object sender, EventArgs e)
        {
            // Activated fires on every focus change. The flag limits setup to once, until
            // GetReverse or shutdown clears it.
            if (!activated)
            {
                frmActivated = true;
                this.activated = true;
                this.runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// The close is not cancelled. Shutdown continues in timer1_Tick once the running pass, if
        /// any, has finished.
        /// </summary>
        private void frmRemote_8K_Closing(object sender, CancelEventArgs e)
        {
            // The form does not shut the device link down here. timer1 polls every 1 ms and
            // finishes only once no RunMonitor pass is in progress.
            timer1.Interval = 1;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Reads the DI polarity flag and checks the matching radio button. A flag of 1 selects
        /// active low. Any other value selects active high. If the read fails, the radio buttons
        /// keep their current state.
        /// </summary>
        private void GetReverse()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("GetUIOConfig");
            Int16 flag = 0;
            // Clearing activated makes SetDIReverse, OnConfigEvent and OnExceptionMessage ignore
            // input. This lasts until the next Activated event, or a successful SetDIReverse, sets
            // it again. The Activated handler also starts a new RunMonitor pass.
            activated = false;
            ret = DIOProtocol.GetDIReverseFlag(gIO, ref cmd, ref flag);
            if (ret == 0)
            {
               if (flag == 1)
               {
                   rdoActiveHigh.Checked = false;
                   rdoActiveLow.Checked = true;
               }
               else
               {
                   rdoActiveHigh.Checked = true;
                   rdoActiveLow.Checked = false;
               }
            }


        }

        /// <summary>
        /// Runs on a radio button click. It sends the polarity for the clicked button's Tag, but
        /// only while activated and once the device is ready.
        /// </summary>
        private void SetDIReverse(object sender, System.EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("SetDIReverse");
            RadioButton rdo = (RadioButton)sender;
            if (activated)
            {
                Var.waitFlag = true;
                // The flag is cleared on both paths, so a device that is not ready does not leave
                // polling blocked.
                bool ready = Var.waitReady();
                if (!ready)
                    Var.waitFlag = false;
                if (ready)
                {
                    // Tag "0" (the default) means DI is normal 0 and active 1. Tag "1" means DI is
                    // normal 1 and active 0.
                    if (rdo.Tag.ToString() == "0")
                    {
                        //HC High Activated                    
                        DIOProtocol.SetDIReverseFlag(gIO, ref cmd, 0);
                    }
                    else
                    {
                        //LC Low Activated                    
                        DIOProtocol.SetDIReverseFlag(gIO, ref cmd, 1);
                    }
                    activated = true;
                    Var.waitFlag = false;//SetDIReverse affects GetDi            
                }
            }            
        }
        /// <summary>
        /// The new bitmap replaces whatever image the picture box had. Text is drawn from the
        /// top-left corner, so a size of 32 fits a single character in the 50x60 bitmap.
        /// </summary>
        private void WriteTextToPicBox(PictureBox p, string text, int textSize, Color backColor, Color foreColor)
        {
            // Each digit is drawn on a 50x60 bitmap, and the picture box is resized to fit,
            // replacing its designer size.
            Font fntText = new Font(FontFamily.GenericMonospace, textSize, FontStyle.Bold);
            Bitmap img = new Bitmap(50, 60);
            Graphics g = Graphics.FromImage(img);
            Brush b = new SolidBrush(backColor);
            g.FillRectangle(b, new Rectangle(0, 0, img.Width, img.Height));
            Brush foreBrush = new SolidBrush(foreColor);
            g.DrawString(text, fntText, foreBrush, 0.0f, 0.0f);
            p.Image = img;
            p.Size = img.Size;
        }

        /// <summary>
        /// Draws one system key as a colored dot on a gray square. GetPushButton passes red for
        /// pressed and white otherwise.
        /// </summary>
        private void DrawButton(PictureBox p, Color backColor, Color foreColor)
        {
            Bitmap img = new Bitmap(50, 50);
            Graphics g = Graphics.FromImage(img);
            Brush b = new SolidBrush(backColor);
            g.FillRectangle(b, new Rectangle(0, 0, img.Width, img.Height));
            Brush foreBrush = new SolidBrush(foreColor);
            // The key is a 40x40 dot in the top-left corner of a 50x50 gray square.
            g.FillEllipse(foreBrush, new Rectangle(0, 0, 40, 40));
            p.Image = img;
            p.Size = img.Size;
        }

        /// <summary>
        /// Writes the chosen COM port roles to the device, tells the user to power-cycle if any
        /// write was accepted, and then reads the roles back.
        /// </summary>
        private void btnVxComm_Click(object sender, EventArgs e)
        {
            Int16 ret = -1, ret2 = -1, ret3 = -1, ret4 = -1;
            CmdDebug cmd = new CmdDebug("EnableVxCommom");
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The enable command must return 0 before any port is written. If it fails, no
                // write is attempted, but the roles are still read back below.
                ret = i8KProtocol.EnableVxCommom(gIO, ref cmd);

                if (ret == 0)
                {
                    // Only ports that exist on this model and whose selection differs from the
                    // last value read are written. Combo index 0 is Up-Link and index 1 is VxComm,
                    // matching the item order.
                    if (hasCom2 && com2Config != this.cboCOM2.SelectedIndex)
                    {
                        cmd = new CmdDebug("SetVxCommStatus_2");
                        ret2 = i8KProtocol.SetVxCommStatus(gIO, ref cmd, 2, (Int16)this.cboCOM2.SelectedIndex);
                    }

                    if (hasCom3 && com3Config != this.cboCOM3.SelectedIndex)
                    {
                        cmd = new CmdDebug("SetVxCommStatus_3");
                        ret3 = i8KProtocol.SetVxCommStatus(gIO, ref cmd, 3, (Int16)this.cboCOM3.SelectedIndex);
                    }
                    
                    if (hasCom4 && com4Config != this.cboCOM4.SelectedIndex)
                    {
                        cmd = new CmdDebug("SetVxCommStatus_2");
                        ret4 = i8KProtocol.SetVxCommStatus(gIO, ref cmd, 4, (Int16)this.cboCOM4.SelectedIndex);
                    }

                    // ret2 to ret4 start at -1, so a skipped port never counts as a success. The
                    // message appears if at least one write was accepted.
                    if (ret2 == 0 || ret3 == 0 || ret4 == 0)
                    {
                        MessageBox.Show("Please reset the power to make changes effected", "COM Port Configurations have been changed!");
                    }
                }

                // The roles are read back after every attempt, so com2Config to com4Config match
                // the device again before the next comparison.
                this.GetVxCommConfig();

            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the role of each port this model has and selects it in the matching combo box. A
        /// failed read leaves that combo box unchanged.
        /// </summary>
        private void GetVxCommConfig()
        {
            Int16 ret = 0, ret2 = 0, ret3 = 0;
            CmdDebug cmd = new CmdDebug("EnableVxCommom");

            {
                if (hasCom2)
                { 
                    cmd = new CmdDebug("GetVxCommStatus_2");
                    ret = i8KProtocol.GetVxCommStatus(gIO, ref cmd, 2, ref com2Config);

                    if (ret == 0)
                    {
                        // The combo boxes have only two items, so the device value must be 0 or 1.
                        // Any other value throws.
                        this.cboCOM2.SelectedIndex = com2Config;
                    }
                }
                if (hasCom3)
                {
                    cmd = new CmdDebug("GetVxCommStatus_3");
                    ret2 = i8KProtocol.GetVxCommStatus(gIO, ref cmd, 3, ref com3Config);
                    if (ret2 == 0)
                    {
                        this.cboCOM3.SelectedIndex = com3Config;
                    }
                }
                if (hasCom4)
                {
                    cmd = new CmdDebug("GetVxCommStatus_2");
                    ret3 = i8KProtocol.GetVxCommStatus(gIO, ref cmd, 4, ref com4Config);
                    if (ret3 == 0)
                    {
                        this.cboCOM4.SelectedIndex = com4Config;
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 1 ms after Closing and does nothing until the current monitor pass has
        /// finished.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;

            // updateFinished is false only while a RunMonitor pass runs. Waiting for it keeps quit
            // and the pool saves from overlapping a pass.
            if (gIO.updateFinished)
            {
                // quit is set on the shared CIO before anything else, and runFlag is cleared so no
                // later pass does device work.
                gIO.quit = true;
                this.runFlag = false;
                // Pools are saved only when Utility.Debug is set: the Modbus pool when useProtocol
                // is 1 or more, otherwise the DCON pool.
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
                this.activated = false;
                this.updateFinished = true;
                // canShutdown and updateFinished are the signals the owner of this form can check
                // for a finished shutdown.
                this.canShutdown = true;
                // The timer stops itself, so the shutdown steps run once.
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Recomputes the summary page.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Saves the I/O summary through the CIO.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Runs one monitor pass per tick in doModel and then adapts its own interval.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Polling is skipped while a user command holds Var.waitFlag, so two requests are
            // never sent to the device at once.
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                // While gIO.stopUpdate is set, no pass runs and the interval stays at its last
                // value.
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    // The next interval is the last pass time plus 100, so a slow link polls less
                    // often. For example, a pass of 250 gives a 350 ms interval.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    // The interval is set on every pass. Its unit is the same as gIO.GetTicks, and
                    // it is cast to int for the timer.
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
    }
}
