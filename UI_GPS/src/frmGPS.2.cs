/*
 * Runs the dialog for a GPS I/O module: it builds a tab set, fills it with configuration, DO and
 * watchdog child controls, and on each RunMonitor pass updates the watchdog, reads GPS data and
 * refreshes DO outputs. GPS readings arrive as NMEA-style degree-minute strings and are shown raw,
 * as signed decimal degrees, as a fix description and as a bar of satellite indicators. The shared
 * CIO object gIO carries the module description, the command lists shown on the Summary page and
 * the flags (updateFinished, quit, hasFinishFirstUpdate) that coordinate with the code that calls
 * RunMonitor. The expected order is constructor, then Load (capture and translate control texts,
 * fill the summary, read the transmission mode), then the first Activated event, which enables
 * polling. Shutdown happens in frmGPS_Closing or timer1_Tick once gIO.updateFinished is true,
 * which sets canShutdown.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using IOModule;
using Utility;
using Protocol;

using WindowsApplication_main;


namespace LANNOTRA
{
    /// <summary>
    /// The fields above gIO are the designer's controls; the fields from gIO down hold the runtime
    /// state that the handlers below share.
    /// </summary>
    public class frmGPS : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Page order is fixed in InitializeComponent, and ConfigID addresses pages 0, 3 and 4 by
        /// index, so reordering the pages changes where the child controls land.
        /// </summary>
        private System.Windows.Forms.TabControl tabGPS;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.TabPage tbGPS;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TextBox txtPosition;
        private System.Windows.Forms.Label lbPosition;
        private System.Windows.Forms.TextBox txtLongitude;
        private System.Windows.Forms.Label lbLongitude;
        private System.Windows.Forms.TextBox txtLatitude;
        private System.Windows.Forms.Label lbLatitude;
        private System.Windows.Forms.TextBox txtUTC;
        private System.Windows.Forms.Label lbUTC;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnUpdateDate;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.TextBox txtGLongitude;
        private System.Windows.Forms.TextBox txtGLatitude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox5;
        /// <summary>
        /// Shows the satellite count that ReadGPS gets from the module.
        /// </summary>
        private System.Windows.Forms.TextBox txtSettiles;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSetMode;
        private System.Windows.Forms.RadioButton rdoGPS;
        private System.Windows.Forms.RadioButton rdoComm;
        private System.Windows.Forms.ListBox lstInfo;
        private System.Windows.Forms.Button btnShowCmd;
        /// <summary>
        /// Its Tick handler repeats the shutdown check from frmGPS_Closing and switches the timer
        /// off once that check succeeds.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbGoogle;
        /// <summary>
        /// Hosts the 20 lbSignal bars that ConfigID creates and ReadGPS shows or hides.
        /// </summary>
        private System.Windows.Forms.Panel pSignal;
        private System.Windows.Forms.TextBox txtURL;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Label lbLSTIO;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.ListBox lstIO;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCmdConfig;

        /// <summary>
        /// Public module and connection state shared with the caller; this form reads its lists and
        /// module description and writes its updateFinished, quit and hasFinishFirstUpdate flags.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Child controls: ConfigID creates wdt, ioConfig and doCtl, and frmGPS_Load creates
        /// iniCtrl only when gIO.module.ru87K is false.
        /// </summary>
        private WDTCtrl wdt;
        private ConfigCtrl ioConfig;
        private DOCtrl doCtl;
        private iniComment iniCtrl;

        /// <summary>
        /// Filled from the executing assembly's name and version in the constructor; LoadVer prints
        /// them on the About list.
        /// </summary>
        string assemName = string.Empty;
        string assemVer = string.Empty;

        /// <summary>
        /// frmActivated is a one-way latch set by the first Activated event and gates
        /// OnConfigEvent; activated is cleared again on exit and shutdown and gates
        /// OnExceptionMessage.
        /// </summary>
        bool frmActivated = false;
        bool activated = false;
        /// <summary>
        /// RunMonitor does its polling work only while this is true; the first Activated event sets
        /// it, and exit, closing, config-event grade 2, a failed settings write and timer1_Tick
        /// clear it.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's ifOffline argument; while it is true, ReadGPS, ReadCnt and
        /// ClearDICnt send no command. NavFlag is set to its inverse.
        /// </summary>
        bool OfflineFlag = false;
        bool NavFlag = false;

        /// <summary>
        /// Raw latitude and longitude strings that Get_GPS_Data fills by ref, kept in fields so the
        /// last values survive between polling passes.
        /// </summary>
        string fltd = string.Empty;
        string flng = string.Empty;

        /// <summary>
        /// ConfigID sets the parity and delay flags for firmware 512 and above; all four are passed
        /// to the ConfigCtrl constructor.
        /// </summary>
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;

        /// <summary>
        /// Filled by ref whenever ioConfig.GetConfig runs in frmGPS_Load or UIRefresh.
        /// </summary>
        byte useTT = 0;
        byte useFF = 0;

        /// <summary>
        /// Form-level counterpart of gIO.updateFinished; the shutdown paths set it true next to
        /// canShutdown.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Tick count at the start of the last active RunMonitor pass; it stays 0 until runFlag is
        /// first true, and RunMonitor's return value subtracts it.
        /// </summary>
        double startLoopTime = 0;
        /// <summary>
        /// Stays false until a shutdown path finds gIO.updateFinished true; it is public so code
        /// outside the form can read it.
        /// </summary>
        public bool canShutdown = false;
        bool reflash = false;
        /// <summary>
        /// Map query address: the constructor seeds it with fixed coordinates, and each successful
        /// GPS read replaces it with the module's position.
        /// </summary>
        string icpUrl = string.Empty;

        /// <summary>
        /// Tick mark seeded in frmGPS_Load and refreshed by ReadGPS once more than 20000 ticks have
        /// passed since it was last set.
        /// </summary>
        uint T = 0;

        /// <summary>
        /// Set by UI_Activated after enough activation calls or user activity.
        /// </summary>
        public bool gotFocus=false;

        /// <summary>
        /// Twenty signal-strength bars, one per possible satellite, created once in ConfigID.
        /// </summary>
        Label[] lbSignal = new Label[20];
        long gpsUpdateTime = 0;
        /// <summary>
        /// Counts UI_Activated calls; gotFocus turns true from the fifth call on.
        /// </summary>
        int updateCount = 0;

        /// <summary>
        /// Disposes the designer container when disposing and then lets the Form base release the
        /// window and its child controls.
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
        /// Builds every designer control and wires its handlers; the Text values set here are also
        /// the keys that GetUIText records and that LoadUIText matches when it translates, so
        /// changing a caption changes which translation entry applies to it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGPS));
            this.tabGPS = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbGPS = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lstInfo = new System.Windows.Forms.ListBox();
            this.btnSetMode = new System.Windows.Forms.Button();
            this.rdoGPS = new System.Windows.Forms.RadioButton();
            this.rdoComm = new System.Windows.Forms.RadioButton();
            this.txtSettiles = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtGLongitude = new System.Windows.Forms.TextBox();
            this.txtGLatitude = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.lbDate = new System.Windows.Forms.Label();
            this.btnUpdateDate = new System.Windows.Forms.Button();
            this.txtPosition = new System.Windows.Forms.TextBox();
            this.lbPosition = new System.Windows.Forms.Label();
            this.txtLongitude = new System.Windows.Forms.TextBox();
            this.lbLongitude = new System.Windows.Forms.Label();
            this.txtLatitude = new System.Windows.Forms.TextBox();
            this.lbLatitude = new System.Windows.Forms.Label();
            this.txtUTC = new System.Windows.Forms.TextBox();
            this.lbUTC = new System.Windows.Forms.Label();
            this.tbGoogle = new System.Windows.Forms.TabPage();
            this.pSignal = new System.Windows.Forms.Panel();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.btnShowCmd = new System.Windows.Forms.Button();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.btnCmdConfig = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lbLSTIO = new System.Windows.Forms.Label();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.lstIO = new System.Windows.Forms.ListBox();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tabGPS.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbGPS.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tbGoogle.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbSummary.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabGPS
            // 
            this.tabGPS.Controls.Add(this.tbConfiguration);
            this.tabGPS.Controls.Add(this.tbGPS);
            this.tabGPS.Controls.Add(this.tbGoogle);
            this.tabGPS.Controls.Add(this.tbDO);
            this.tabGPS.Controls.Add(this.tbWDT);
            this.tabGPS.Controls.Add(this.tbEvent);
            this.tabGPS.Controls.Add(this.tbSummary);
            this.tabGPS.Controls.Add(this.tbAbout);
            this.tabGPS.Location = new System.Drawing.Point(9, 5);
            this.tabGPS.Name = "tabGPS";
            this.tabGPS.SelectedIndex = 0;
            this.tabGPS.Size = new System.Drawing.Size(883, 484);
            this.tabGPS.TabIndex = 0;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(875, 455);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(592, 395);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(230, 27);
            this.btnSetting.TabIndex = 119;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbGPS
            // 
            this.tbGPS.Controls.Add(this.panel1);
            this.tbGPS.Controls.Add(this.txtSettiles);
            this.tbGPS.Controls.Add(this.label3);
            this.tbGPS.Controls.Add(this.txtGLongitude);
            this.tbGPS.Controls.Add(this.txtGLatitude);
            this.tbGPS.Controls.Add(this.label2);
            this.tbGPS.Controls.Add(this.label1);
            this.tbGPS.Controls.Add(this.txtDate);
            this.tbGPS.Controls.Add(this.lbDate);
            this.tbGPS.Controls.Add(this.btnUpdateDate);
            this.tbGPS.Controls.Add(this.txtPosition);
            this.tbGPS.Controls.Add(this.lbPosition);
            this.tbGPS.Controls.Add(this.txtLongitude);
            this.tbGPS.Controls.Add(this.lbLongitude);
            this.tbGPS.Controls.Add(this.txtLatitude);
            this.tbGPS.Controls.Add(this.lbLatitude);
            this.tbGPS.Controls.Add(this.txtUTC);
            this.tbGPS.Controls.Add(this.lbUTC);
            this.tbGPS.Location = new System.Drawing.Point(4, 25);
            this.tbGPS.Name = "tbGPS";
            this.tbGPS.Size = new System.Drawing.Size(875, 455);
            this.tbGPS.Text = "GPS";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lstInfo);
            this.panel1.Controls.Add(this.btnSetMode);
            this.panel1.Controls.Add(this.rdoGPS);
            this.panel1.Controls.Add(this.rdoComm);
            this.panel1.Location = new System.Drawing.Point(8, 233);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(843, 219);
            // 
            // lstInfo
            // 
            this.lstInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lstInfo.Items.Add("1. Protocol Mode, it can communicate with DCON/MRTU protocol.");
            this.lstInfo.Items.Add("2. GPS Mode, GPS transmits data via RS-232 Port continuously.");
            this.lstInfo.Items.Add("3. When change the transmission mode, INIT* switch must be at 'Init' side.");
            this.lstInfo.Items.Add("4. Change the INIT* switch to 'Normal' side and  restarted to make new transmission mode effective. ");
            this.lstInfo.Location = new System.Drawing.Point(14, 47);
            this.lstInfo.Name = "lstInfo";
            this.lstInfo.Size = new System.Drawing.Size(826, 116);
            this.lstInfo.TabIndex = 59;
            // 
            // btnSetMode
            // 
            this.btnSetMode.Location = new System.Drawing.Point(14, 180);
            this.btnSetMode.Name = "btnSetMode";
            this.btnSetMode.Size = new System.Drawing.Size(244, 29);
            this.btnSetMode.TabIndex = 58;
            this.btnSetMode.Text = "(INIT*) Change Transmission Mode";
            this.btnSetMode.Click += new System.EventHandler(this.btnSetMode_Click);
            // 
            // rdoGPS
            // 
            this.rdoGPS.Location = new System.Drawing.Point(233, 13);
            this.rdoGPS.Name = "rdoGPS";
            this.rdoGPS.Size = new System.Drawing.Size(188, 26);
            this.rdoGPS.TabIndex = 57;
            this.rdoGPS.Text = "GPS Mode";
            // 
            // rdoComm
            // 
            this.rdoComm.Location = new System.Drawing.Point(7, 13);
            this.rdoComm.Name = "rdoComm";
            this.rdoComm.Size = new System.Drawing.Size(188, 26);
            this.rdoComm.TabIndex = 57;
            this.rdoComm.Text = "Protocol Mode";
            // 
            // txtSettiles
            // 
            this.txtSettiles.Location = new System.Drawing.Point(171, 14);
            this.txtSettiles.Name = "txtSettiles";
            this.txtSettiles.Size = new System.Drawing.Size(175, 23);
            this.txtSettiles.TabIndex = 47;
            this.txtSettiles.Text = "0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(154, 22);
            this.label3.Text = "Detected Settiles Count";
            // 
            // txtGLongitude
            // 
            this.txtGLongitude.Location = new System.Drawing.Point(229, 132);
            this.txtGLongitude.Name = "txtGLongitude";
            this.txtGLongitude.Size = new System.Drawing.Size(94, 23);
            this.txtGLongitude.TabIndex = 45;
            // 
            // txtGLatitude
            // 
            this.txtGLatitude.Location = new System.Drawing.Point(229, 105);
            this.txtGLatitude.Name = "txtGLatitude";
            this.txtGLatitude.Size = new System.Drawing.Size(94, 23);
            this.txtGLatitude.TabIndex = 44;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(229, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 22);
            this.label2.Text = "For Google Map";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(100, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 22);
            this.label1.Text = "NMEA Format";
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(226, 204);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(94, 23);
            this.txtDate.TabIndex = 32;
            this.txtDate.Text = "0";
            this.txtDate.Visible = false;
            // 
            // lbDate
            // 
            this.lbDate.Location = new System.Drawing.Point(11, 204);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(76, 23);
            this.lbDate.Text = "GPS Date";
            this.lbDate.Visible = false;
            // 
            // btnUpdateDate
            // 
            this.btnUpdateDate.Location = new System.Drawing.Point(348, 205);
            this.btnUpdateDate.Name = "btnUpdateDate";
            this.btnUpdateDate.Size = new System.Drawing.Size(106, 22);
            this.btnUpdateDate.TabIndex = 30;
            this.btnUpdateDate.Text = "Update Date";
            this.btnUpdateDate.Visible = false;
            this.btnUpdateDate.Click += new System.EventHandler(this.btnUpdateDate_Click);
            // 
            // txtPosition
            // 
            this.txtPosition.Location = new System.Drawing.Point(171, 39);
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Size = new System.Drawing.Size(175, 23);
            this.txtPosition.TabIndex = 9;
            this.txtPosition.Text = "0";
            // 
            // lbPosition
            // 
            this.lbPosition.Location = new System.Drawing.Point(11, 40);
            this.lbPosition.Name = "lbPosition";
            this.lbPosition.Size = new System.Drawing.Size(139, 22);
            this.lbPosition.Text = "Position Fix Indicator";
            // 
            // txtLongitude
            // 
            this.txtLongitude.Location = new System.Drawing.Point(100, 133);
            this.txtLongitude.Name = "txtLongitude";
            this.txtLongitude.Size = new System.Drawing.Size(94, 23);
            this.txtLongitude.TabIndex = 6;
            // 
            // lbLongitude
            // 
            this.lbLongitude.Location = new System.Drawing.Point(14, 134);
            this.lbLongitude.Name = "lbLongitude";
            this.lbLongitude.Size = new System.Drawing.Size(73, 22);
            this.lbLongitude.Text = "Longitude";
            // 
            // txtLatitude
            // 
            this.txtLatitude.Location = new System.Drawing.Point(100, 106);
            this.txtLatitude.Name = "txtLatitude";
            this.txtLatitude.Size = new System.Drawing.Size(94, 23);
            this.txtLatitude.TabIndex = 3;
            // 
            // lbLatitude
            // 
            this.lbLatitude.Location = new System.Drawing.Point(14, 109);
            this.lbLatitude.Name = "lbLatitude";
            this.lbLatitude.Size = new System.Drawing.Size(55, 22);
            this.lbLatitude.Text = "Latitude";
            // 
            // txtUTC
            // 
            this.txtUTC.Location = new System.Drawing.Point(226, 177);
            this.txtUTC.Name = "txtUTC";
            this.txtUTC.Size = new System.Drawing.Size(94, 23);
            this.txtUTC.TabIndex = 1;
            // 
            // lbUTC
            // 
            this.lbUTC.Location = new System.Drawing.Point(11, 180);
            this.lbUTC.Name = "lbUTC";
            this.lbUTC.Size = new System.Drawing.Size(73, 22);
            this.lbUTC.Text = "UTC Time";
            // 
            // tbGoogle
            // 
            this.tbGoogle.Controls.Add(this.pSignal);
            this.tbGoogle.Controls.Add(this.txtURL);
            this.tbGoogle.Location = new System.Drawing.Point(4, 25);
            this.tbGoogle.Name = "tbGoogle";
            this.tbGoogle.Size = new System.Drawing.Size(875, 455);
            this.tbGoogle.Text = "Google Map";
            // 
            // pSignal
            // 
            this.pSignal.Location = new System.Drawing.Point(0, 1);
            this.pSignal.Name = "pSignal";
            this.pSignal.Size = new System.Drawing.Size(109, 28);
            // 
            // txtURL
            // 
            this.txtURL.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtURL.Location = new System.Drawing.Point(115, 3);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(757, 26);
            this.txtURL.TabIndex = 1;
            this.txtURL.TextChanged += new System.EventHandler(this.txtURL_TextChanged);
            this.txtURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtURL_KeyDown);
            // 
            // tbDO
            // 
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(875, 455);
            this.tbDO.Text = "DO";
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(875, 455);
            this.tbWDT.Text = "WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.btnShowCmd);
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(875, 455);
            this.tbEvent.Text = "Commands Log";
            // 
            // btnShowCmd
            // 
            this.btnShowCmd.Location = new System.Drawing.Point(410, 426);
            this.btnShowCmd.Name = "btnShowCmd";
            this.btnShowCmd.Size = new System.Drawing.Size(130, 25);
            this.btnShowCmd.TabIndex = 128;
            this.btnShowCmd.Text = "Export Commands";
            this.btnShowCmd.Click += new System.EventHandler(this.btnShowCmd_Click);
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(210, 427);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(156, 25);
            this.ckLogOption.TabIndex = 126;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(13, 427);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 25);
            this.btnSaveEvent.TabIndex = 125;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(869, 418);
            this.lstEvent.TabIndex = 124;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(573, 426);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 25);
            this.btnClear.TabIndex = 123;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbSummary
            // 
            this.tbSummary.Controls.Add(this.btnCmdConfig);
            this.tbSummary.Controls.Add(this.label5);
            this.tbSummary.Controls.Add(this.btnRefresh);
            this.tbSummary.Controls.Add(this.lbLSTIO);
            this.tbSummary.Controls.Add(this.lstFile);
            this.tbSummary.Controls.Add(this.lstIO);
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(875, 455);
            this.tbSummary.Text = "Summary";
            // 
            // btnCmdConfig
            // 
            this.btnCmdConfig.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCmdConfig.Location = new System.Drawing.Point(100, 425);
            this.btnCmdConfig.Name = "btnCmdConfig";
            this.btnCmdConfig.Size = new System.Drawing.Size(230, 27);
            this.btnCmdConfig.TabIndex = 147;
            this.btnCmdConfig.Text = "save to path\\cmd_config\\";
            this.btnCmdConfig.Click += new System.EventHandler(this.btnCmdConfig_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(443, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(217, 22);
            this.label5.Text = "Configurations loaded from file";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnRefresh.Location = new System.Drawing.Point(3, 424);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(91, 28);
            this.btnRefresh.TabIndex = 134;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lbLSTIO
            // 
            this.lbLSTIO.Location = new System.Drawing.Point(3, 5);
            this.lbLSTIO.Name = "lbLSTIO";
            this.lbLSTIO.Size = new System.Drawing.Size(345, 22);
            this.lbLSTIO.Text = "Configurations loaded from module";
            // 
            // lstFile
            // 
            this.lstFile.Location = new System.Drawing.Point(443, 26);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(429, 386);
            this.lstFile.TabIndex = 133;
            // 
            // lstIO
            // 
            this.lstIO.Location = new System.Drawing.Point(3, 25);
            this.lstIO.Name = "lstIO";
            this.lstIO.Size = new System.Drawing.Size(434, 386);
            this.lstIO.TabIndex = 132;
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(875, 455);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 0);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(872, 450);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 535);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(903, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 493);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(84, 24);
            this.btnExit.TabIndex = 129;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(0, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(595, 26);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox2.Location = new System.Drawing.Point(0, 2);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(595, 26);
            this.textBox2.TabIndex = 1;
            // 
            // textBox3
            // 
            this.textBox3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox3.Location = new System.Drawing.Point(0, 2);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(595, 26);
            this.textBox3.TabIndex = 1;
            // 
            // textBox4
            // 
            this.textBox4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox4.Location = new System.Drawing.Point(0, 2);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(595, 26);
            this.textBox4.TabIndex = 1;
            // 
            // textBox5
            // 
            this.textBox5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox5.Location = new System.Drawing.Point(0, 2);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(595, 26);
            this.textBox5.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmGPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(903, 559);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabGPS);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGPS";
            this.Text = "GPS Module";
            this.Load += new System.EventHandler(this.frmGPS_Load);
            this.Activated += new System.EventHandler(this.frmGPS_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGPS_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmGPS_MouseMove);
            this.tabGPS.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbGPS.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tbGoogle.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbSummary.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Order matters: InitializeComponent must run before ConfigID, which adds child controls
        /// to the tab pages and the signal panel, and OfflineFlag must be set before ConfigID
        /// because it is passed to every child control. A failure in setup is reported through
        /// EventCenter.Raise and the form is still constructed.
        /// </summary>
        public frmGPS(CIO io,bool ifOffline)
        {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName aName = assem.GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();

            gIO = io;
            canShutdown = false;
            activated = false;
            InitializeComponent();

            // The handler is detached again in frmGPS_Closing and timer1_Tick once shutdown
            // succeeds; removing it with a new delegate works because delegates compare equal by
            // target and method.
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

            try
            {
                OfflineFlag = ifOffline;
                if (!OfflineFlag)
                    NavFlag = true;
                else NavFlag = false;

                // Reads gIO.module, so gIO must already describe the connected or offline module.
                ConfigID();
                icpUrl = "http://maps.google.com/maps?f=q&hl=zh-TW&geocode=&time=&date=&ttype=&q=" + 24.862031.ToString() + "%2C" + 121.016100.ToString();
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Init UI failed ");
            }
        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
            }
        }

        /// <summary>
        /// Builds the runtime parts of the UI from the module's firmware: it enables the parity,
        /// delay and date features for new enough firmware, creates the configuration, DO and
        /// watchdog controls and the signal bars, and removes the Google Map page. Any exception
        /// stops the remaining steps and is reported through EventCenter.Raise, leaving later
        /// controls null.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                string id = gIO.module.ID;
                int firmware = Firmware;

                // Firmware is the value from Utility.ToFirmware; with the {0:X4} format used for
                // the window title, 512 prints as 0200, matching the comment.
                if (firmware >= 512)//2.00
                {
                    supportDelay = true;
                    supportParity = true;
                    btnUpdateDate.Visible = true;
                    txtDate.Visible = true;
                    lbDate.Visible = true;
                }

                // Page 0 is the Configuration page, so the ConfigCtrl sits next to btnSetting.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tabGPS.TabPages[0].Controls.Add(ioConfig);

                // Each bar is 5 px wide with a 7 px pitch, and its height grows by one pixel per
                // index while its top moves up by one, so every bar ends at y = 24: bar 0 spans 22
                // to 24, and bar 19 spans 3 to 24.
                for (int i = 0; i < 20; i++)
                {
                    lbSignal[i] = new Label();
                    lbSignal[i].Size = new Size(5, 2 + i);
                    lbSignal[i].Left = i * 7;
                    lbSignal[i].Top = 22 - i;
                    lbSignal[i].BackColor = Color.Green;
                    pSignal.Controls.Add(lbSignal[i]);
                    lbSignal[i].Visible = false;
                }

                doCtl = new DOCtrl(gIO, OfflineFlag);
                // Indices 3 and 4 are the DO and WDT pages in the designer order; they are used
                // before the Google Map page is removed, since removing it first would shift both
                // pages down by one.
                tabGPS.TabPages[3].Controls.Add(doCtl);
                doCtl.Width = doCtl.Width + 250;

                wdt = new WDTCtrl(gIO, OfflineFlag);
                tabGPS.TabPages[4].Controls.Add(wdt);


                // Finds tbGoogle's position by name; with the designer order the loop stops at 2.
                // If no page had that name, count would equal the page count and RemoveAt would
                // throw, which the catch reports.
                int count = 0;
                foreach (TabPage tPage in tabGPS.TabPages)
                {
                    if (tPage.Name == "tbGoogle")
                    {
                        break;
                    }
                    else count++;
                }
                tabGPS.TabPages.RemoveAt(count);

                // An online module with autoConfig set cannot have its settings written from here;
                // frmGPS_Load repeats the same check.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    this.btnSetting.Enabled = false;
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "ConfigID failed ");
            }
        }
        /// <summary>
        /// 处理异常信息
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Ignored until the form has been activated and after exit or shutdown;
            // exceptionSource becomes the message text and msg the caption.
            if (activated)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// 处理配置参数
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events that arrive before the first Activated event are dropped entirely, including
            // the grade 2 event that would close the form.
            if (!frmActivated) return;
            // grade picks the reaction: 0 and 4 log (if enabled), refresh the summary and set the
            // status bar; 1, 3, 5, 7, 8 and 20 show a dialog and always log; 2 shows a dialog and
            // closes the form; 6 and any other value do nothing.
            switch (grade)
            {
                case 6://starting download
                    break;
                case 4://update finish msg
                    if (ckLogOption.Checked) //logging
                    {
                        // With logging on, titles containing the analog range or host watchdog
                        // texts are still kept out of the event list, but they do reach the status
                        // bar below.
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0) { }
                        else lstEvent.Items.Add(title + "==>" + message);
                    }
                    // Rebuilds the Summary lists so they show the configuration just written or
                    // read.
                    UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    break;
                case 0://download finish msg
                    if (ckLogOption.Checked) //logging
                    {
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0) { }
                        else lstEvent.Items.Add(title + "==>" + message);
                    }
                    UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    break;
                case 1: //popup how to setcommunication message
                    System.Windows.Forms.MessageBox.Show(message, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;
                case 2: //can not setcommunication or setModbus-engineer
                    if (ckLogOption.Checked) lstEvent.Items.Add(title + "==>" + message);//logging
                    System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // Clearing runFlag first makes any later RunMonitor pass skip its stages while
                    // the form closes.
                    runFlag = false;
                    this.Close();
                    break;
                case 3://setcommunication or setModbus-engineer error
                    lstEvent.Items.Add(title + "==>" + message);
                    System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                case 5: //popup modbus config info
                    System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;
                case 7: //popup SetInitTimeout message
                    System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;
                case 8: //popup Set HardwareConfig error message
                    System.Windows.Forms.MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;
                case 20://popup with text
                    System.Windows.Forms.MessageBox.Show(message, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break;
            }
        }
        /// <summary>
        /// Adds one line per library and per child control to the About list; the last line reads
        /// iniCtrl, which frmGPS_Load creates only when gIO.module.ru87K is false, so LoadVer must
        /// run after that setup.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            lstAbout.Items.Add(doCtl.assemName + ".dll Version :" + doCtl.assemVer);
            if (gIO.isRemote) lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName);
        }

        /// <summary>
        /// Stops polling and the exception pop-ups before closing, so frmGPS_Closing starts with
        /// both already off.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            activated = false;
            this.Close();
        }
        #region gateway update
        /// <summary>
        /// Reads a DI counter for channel chIndex into cnt; the CmdDebug label carries the channel,
        /// for example ReadDICnt_3. When offline it returns 0 and leaves cnt unchanged.
        /// </summary>
        short ReadCnt(ref uint cnt, short chIndex)
        {
            short rtn = 0;
            CmdDebug cmdDebug = new CmdDebug("ReadDICnt_" + chIndex.ToString());
            if (OfflineFlag == false)
            {
                rtn = DIOProtocol.ReadDICnt(gIO, ref cmdDebug, chIndex, ref cnt);
            }
            return rtn;
        }
        /// <summary>
        /// Raises Var.waitFlag around the clear command and drops it again whether or not
        /// Var.waitReady() returned true; offline, or when waitReady is false, it returns 0 without
        /// sending anything.
        /// </summary>
        short ClearDICnt(short chIndex)
        {
            short rtn = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("ClearDICnt_" + chIndex.ToString());
                if (OfflineFlag == false)
                {
                    rtn = DIOProtocol.ClearDICnt(gIO, ref cmdDebug, chIndex);
                }
            }
            Var.waitFlag = false;
            return rtn;
        }
        #endregion gateway update
        #region properties

        /// <summary>
        /// Converts the module's raw firmware value through Utility.ToFirmware; ConfigID and
        /// ReadGPS compare the result with 512.
        /// </summary>
        public int Firmware { get { return Utility.ToFirmware(gIO.module.Firmware); } }
        public string ID { get { return gIO.module.ID; } }
        public short DOCh { get { return gIO.module.doCh; } }
        public short DICh { get { return gIO.module.diCh; } }
        public short AICh { get { return gIO.module.aiCh; } }


        #endregion properties
        /// <summary>
        /// One polling pass, meant to be called repeatedly by the host: it marks gIO.updateFinished
        /// false, runs the watchdog update, the GPS read and the DO update in that order, stores
        /// the loop time and marks it true again. While runFlag is false it only sets
        /// gIO.updateFinished true, which is what happens on the call from frmGPS_Load, since Load
        /// fires before the first Activated event.
        /// </summary>
        public uint RunMonitor()
        {
            // Records the stage reached (0 watchdog, 1 GPS read, 2 DO update) so the status bar
            // message shows where an exception came from.
            int step = 0;
            try
            {
                if (runFlag)
                {
                    startLoopTime = gIO.GetTicks();

                    gIO.updateFinished = false;
                    step = 0;

                    wdt.UpdateWDT();
                    System.Threading.Thread.Sleep(2);
                    step = 1;
                    ReadGPS();
                    step = 2;
                    doCtl.UpdateDO();
                    gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;

                    gIO.updateFinished = true;
                }
                else
                    gIO.updateFinished = true;
            }
            catch (Exception e)
            {
                // Control reaches this point with gIO.updateFinished still false, and the shutdown
                // paths wait for it to read true before they set canShutdown.
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
            }
            // Set on every call, even a skipped or failed one; frmGPS_Closing clears it again.
            gIO.hasFinishFirstUpdate = true;
            // Elapsed ticks since the last active pass started; if no pass has run yet,
            // startLoopTime is 0 and the raw tick count comes back.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }
        /// <summary>
        /// Reads position, fix and satellite count from the module and updates the GPS page, the
        /// signal bars and icpUrl; for firmware 512 and above it also reads the date. It does
        /// nothing when offline or when the module reports no GPS sensor, and a failed read
        /// (non-zero return) leaves the previous values on screen.
        /// </summary>
        void ReadGPS()
        {
            string strUrl = string.Empty;
            string _time = string.Empty;
            string NSIndicator = string.Empty;
            string fLatitude = string.Empty;
            string EWindicator = string.Empty;
            string fLongitude = string.Empty;
            string sFixIndicator = string.Empty;

            string sDate = string.Empty;

            short sSatelites = 0;
            short rtn = 0;

            CmdDebug cmd = new CmdDebug("ReadGPS");

            // Indexed by the numeric fix indicator: 0 no fix, 1 and 2 valid fixes, 3 to 5
            // undefined, 6 estimated.
            string[] PosInd = new string[7] { "No fix invalid", "GPS SPS Mode ,fix valid", 
                           "Differential GPS,SPS Mode, fix valid",
                           "Not defined", "Not defined","Not defined",
                           "Estimated(DR) fix"};

            #region online
            if (OfflineFlag == false)
            {
                if (gIO.module.GPSSensor)
                {
                    cmd = new CmdDebug("ReadGPS");
                    rtn = Protocol.Get_GPS_Data(gIO, ref cmd, ref _time, ref NSIndicator, ref fltd, ref EWindicator, ref flng, ref sFixIndicator, ref sSatelites);
                    if (rtn == 0)
                    {
                        txtUTC.Text = _time;
                        // The raw strings are shown with their hemisphere letter, for example [N]
                        // followed by the module's degree-minute text.
                        txtLatitude.Text = "[" + NSIndicator + "]" + fltd;
                        txtLongitude.Text = "[" + EWindicator + "]" + flng;
                        // Only N and E give positive values; any other indicator, including an
                        // empty one, gets a minus sign. For example, S with 3330.0000 shows -33.5.
                        if (NSIndicator == "N")
                        {
                            txtGLatitude.Text = convStr(fltd);
                        }
                        else txtGLatitude.Text = "-" + convStr(fltd);

                        if (EWindicator == "E")
                            txtGLongitude.Text = convStr(flng);
                        else txtGLongitude.Text = "-" + convStr(flng);

                        // The query string uses the signed decimal values just written to the text
                        // boxes, so both conversions must finish before this line.
                        strUrl = "http://maps.google.com/maps?f=q&hl=zh-TW&geocode=&time=&date=&ttype=&q=" + txtGLatitude.Text + "%2C" + txtGLongitude.Text;
                        // A fix indicator outside 0 to 6 throws IndexOutOfRangeException, and
                        // non-numeric text throws FormatException; either one ends the pass in
                        // RunMonitor's catch at step 1.
                        txtPosition.Text = PosInd[Convert.ToInt16(sFixIndicator)];

                        // Shows one bar per satellite: with 7 satellites bars 0 to 6 are visible;
                        // with 20 or more, all are visible.
                        for (int i = 0; i < 20; i++)
                        {
                            if (i < sSatelites) lbSignal[i].Visible = true;
                            else lbSignal[i].Visible = false;
                        }
                        txtSettiles.Text = sSatelites.ToString();
                        icpUrl = strUrl;
                        // Utility.Ticks() and T are subtracted as unsigned values, and T is reset
                        // once the gap exceeds 20000.
                        if (Utility.Ticks() - T > 20000)
                        {
                            T = Utility.Ticks();
                        }
                    }
                    // Runs whether or not the position read succeeded, and on failure keeps the
                    // previous date text.
                    if (Firmware >= 512)
                    {
                        cmd = new CmdDebug("ReadGPS_Date");
                        rtn = Protocol.Get_GPS_Date(gIO, ref cmd, ref sDate);
                        if (rtn == 0)
                        {
                            txtDate.Text = sDate;
                        }
                    }
                }
            }
            #endregion online
        }
        /// <summary>
        /// Selects the radio button matching the module's transmission mode: 0 is Protocol Mode,
        /// any other value is GPS Mode. The return code is not checked, so the buttons reflect
        /// whatever mode holds after the call, starting from 0.
        /// </summary>
        void LoadGPSMode()
        {
            short rtn = -1;
            short mode = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            rtn = Protocol.Get_GPS_Mode(gIO, ref cmdDebug, ref mode);
            if (mode == 0) rdoComm.Checked = true;
            else rdoGPS.Checked = true; 
        }
        /// <summary>
        /// Turns a degree-minute string into decimal degrees. For 12130.0000 the '.' is at index 5,
        /// so j = 6 and the first j - 3 = 3 characters, 121, are whole degrees, while the rest,
        /// 30.0000, are minutes: 30 / 60 = 0.5, giving 121.5.
        /// </summary>
        private string convStr(string gps)//Convert NMEA ("ddmm.mmmm") to decimal degrees
        {
            float degree = 0;
            int i = 0, j = 0;
            string strDegree = string.Empty;
            string strMinute = string.Empty;
            string strTemp = string.Empty;
            float minute = 0;
            // Stops at the first '.'. Without a '.', j stays 0, and Substring(0, -3) below throws
            // ArgumentOutOfRangeException.
            for (i = 0; i < gps.Length; i++)
            {
                if (gps.Substring(i, 1) == ".")
                {
                    j = i + 1;
                    break;
                }
            }
            // strMinute receives the whole-degree digits and strDegree the minutes, so the names
            // are the reverse of their contents.
            strMinute = gps.Substring(0, j - 3);
            strDegree = gps.Substring(strMinute.Length);
            minute = Utility.Str2Float(strDegree) / 60;
            return (Utility.Str2Float(strMinute) + minute).ToString();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void UIRefresh()
        {
            byte dValue = 0;
            byte rValue = 0;

            // Remote modules show the firmware together with the offline-configuration tag in the
            // title, in the same format frmGPS_Load uses.
            if (gIO.isRemote)
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }


            // Re-reads the module configuration into the ConfigCtrl and refreshes useTT and useFF,
            // then re-reads the transmission mode and rebuilds the summary.
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadGPSMode();
            UpdateSummarize();
        }
        /// <summary>
        /// 更新离线模块配置信息
        /// </summary>
        public void UpdateSummarize()
        {
            // Position in the title list being walked; description lists are indexed by it, so
            // each title list must be matched by a description list at least as long.
            int cnt = 0;
            // cField carries the connected module's firmware, and cFile the firmware recorded with
            // the loaded configuration file.
            string cField = "VERSION = " + gIO.module.Firmware;
            string cFile = "VERSION = " + gIO.module.configFirmware;

            if (gIO.isOffline == false)
            {
                lbLSTIO.Text = Var.msg_LoadConnectIO;
            }
            else
            {
                lbLSTIO.Text = Var.msg_LoadOfflineIO;
            }
            lstIO.Items.Clear();

            // Mode 0 lists only the module's own settings on lstIO and leaves lstFile untouched;
            // mode 1 compares file and module settings side by side; any other mode only clears
            // lstIO.
            if (gIO.operateMode == 0)
            {
                if (gIO.isOffline == false)//connect mode, load connect cmds.
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                }

                lstIO.Items.Add(cField);
                // useProtocol below 1 selects the DCON title list; otherwise the Modbus title list
                // is used.
                if (gIO.useProtocol < 1)//dcon only
                {
                    if(gIO.offlineTitleList.Count>0)
                    {
                        foreach (string title in gIO.offlineTitleList)
                        {
                            // Titles and descriptions are paired by position, and an entry with an
                            // empty description is skipped while cnt still advances, so the
                            // pairing stays aligned.
                            string tempCmd = gIO.cmdDescList[cnt];
                            if (tempCmd.Length > 0)
                            {
                                string item = string.Format("{0} = {1}", title, gIO.cmdDescList[cnt]);
                                lstIO.Items.Add(item);
                            }
                            cnt++;
                        }
                    }
                    
                }
                else //modbus service only
                {
                    // Same position pairing as the DCON branch, using the Modbus title list
                    // against the same description list.
                    if (gIO.modGETTitleList.Count > 0)
                    {
                        foreach (string title in gIO.modGETTitleList)
                        {
                            if (gIO.cmdDescList[cnt] != "")
                            {
                                string item = string.Format("{0} = {1}", title, gIO.cmdDescList[cnt]);
                                lstIO.Items.Add(item);
                            }
                            cnt++;
                        }
                    }
                }
            }
            else if (gIO.operateMode == 1)
            {
                // Both lists are rebuilt from scratch here, each starting with a version line;
                // when offline, lstIO shows the file's version instead of the module's.
                cnt = 0;
                lstFile.Items.Clear();
                lstFile.Items.Add(cFile);

                lstIO.Items.Clear();
                if (gIO.isOffline == false)
                {
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                    lstIO.Items.Add(cField);
                }
                else
                {
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    lstIO.Items.Add(cFile);
                }

                if (gIO.useProtocol < 1)//dcon only
                {
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        foreach (string title in gIO.tempTitleList)
                        {
                            int index = -1;
                            // GetCmd returns, through index, where this title sits in the module's
                            // command list; -1 means the module has no such command, and the title
                            // is left out of both lists.
                            string tempCmd = gIO.GetCmd(title, ref index);
                            if (index != -1)
                            {
                                // The file description is taken by position in the file's title
                                // list (cnt), while the module description is taken by index, so
                                // titles in a different order still line up.
                                if (cnt < gIO.tempDescList.Count)
                                {
                                    string itemFile = string.Format("{0} = {1}", title, gIO.tempDescList[cnt]);

                                    if (gIO.isOffline == false)
                                    {
                                        if (gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                        {
                                            string itemConn = string.Format("{0} = {1}", title, gIO.cmdDescList[index]);

                                            // Rows that differ are marked on both sides: module X
                                            // = 2 against file X = 1 appears as ">> X = 2" in
                                            // lstIO and ">> X = 1" in lstFile.
                                            if (itemConn != itemFile)
                                            {
                                                lstIO.Items.Add(">> " + itemConn);
                                                lstFile.Items.Add(">> " + itemFile);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(itemConn);
                                                lstFile.Items.Add(itemFile);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                        {
                                            string itemConn = string.Format("{0} = {1}", title, gIO.cmdDescList[index]);

                                            if (itemConn != itemFile)
                                            {
                                                lstIO.Items.Add(">> " + itemConn);
                                                lstFile.Items.Add(">> " + itemFile);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(itemConn);
                                                lstFile.Items.Add(itemFile);
                                            }
                                        }

                                    }
                                }
                            }
                            cnt++;
                        }
                    }
                }
                else//modbus only
                {
                    // The Modbus comparison walks modGETTitleList and uses cnt for both the file
                    // and the module description lists.
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        foreach (string title in gIO.modGETTitleList)
                        {
                            string itemFile = string.Format("{0} = {1}", title, gIO.tempDescList[cnt]);
                            if (gIO.isOffline == false)
                            {

                                if (gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                {
                                    string itemConn = string.Format("{0} = {1}", title, gIO.cmdDescList[cnt]);
                                    // A pair is shown only when both sides have a description;
                                    // otherwise it is skipped while cnt still advances.
                                    if (gIO.tempDescList[cnt] != "" && gIO.cmdDescList[cnt] != "")
                                    {
                                        if (itemConn != itemFile)
                                        {
                                            lstIO.Items.Add(">> " + itemConn);
                                            lstFile.Items.Add(">> " + itemFile);
                                        }
                                        else
                                        {
                                            lstIO.Items.Add(itemConn);
                                            lstFile.Items.Add(itemFile);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
                                {
                                    string itemConn = string.Format("{0} = {1}", title, gIO.cmdDescList[cnt]);

                                    if (gIO.tempDescList[cnt] != "" && gIO.cmdDescList[cnt] != "")
                                    {
                                        if (itemConn != itemFile)
                                        {
                                            lstIO.Items.Add(">> " + itemConn);
                                            lstFile.Items.Add(">> " + itemFile);
                                        }
                                        else
                                        {
                                            lstIO.Items.Add(itemConn);
                                            lstFile.Items.Add(itemFile);
                                        }
                                    }
                                }

                            }
                            cnt++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Save the offline commands to an ini file
        /// </summary>
        public void SaveOffCmd()
        {
            // Writes the DCON command list as an ini file named after the module type; nothing is
            // written for Modbus.
            if (gIO.useProtocol < 1)//dcon only
            {
                string tempPathFile = Document.searchResultPath ;
                string tempFile = gIO.GetModuleType(gIO.module.ID) + ".ini";
                Log log = new Log(tempPathFile, tempFile);
                // OpenOverwrite starts the file with the [SYSTEM] section header, and Overwrite
                // below adds the collected lines.
                log.OpenOverwrite("[SYSTEM]");
                List<string> cL = new List<string>();

                cL.Add("[COMMENTS]");
                foreach (string s in OffLineIO.INIComment)
                    cL.Add(s);
                // The command count is written in hexadecimal, so 26 commands give TOTAL=1A.
                cL.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int cnt = 0;
                foreach (string s in gIO.offlineCmdList)
                {
                    // Titles are paired with commands by position, so offlineTitleList must be at
                    // least as long as offlineCmdList.
                    cL.Add(gIO.offlineTitleList[cnt] + "=" + s);
                    cnt++;
                }
                log.Overwrite(cL);
            }
        }

        /// <summary>
        /// 处理状态信息
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            // Public entry point for status text from outside the form; it replaces the status bar
            // text on each call.
            statusBar.Text = msg;
        }

        /// <summary>
        /// Finishes layout and startup once the controls exist: it places btnSetting and iniCtrl,
        /// sizes the window, sets the title, captures and translates the control texts, fills the
        /// Summary and About pages, loads the configuration and mode, and runs one RunMonitor call.
        /// An exception at any step skips the rest and is reported through EventCenter.Raise.
        /// </summary>
        private void frmGPS_Load(object sender, System.EventArgs e)
        {
            // Takes the About page out of the tab strip; LoadVer still fills lstAbout.
            tabGPS.Controls.Remove(tbAbout);
            // btnCmdConfig takes btnRefresh's place, and the Refresh button is hidden.
            btnCmdConfig.Location = btnRefresh.Location;
            btnRefresh.Visible = false;
            try
            {
                if (gIO.module.ru87K == false)
                {
                    if (gIO.isRemote)
                    {
                        // For remote modules the settings button moves from the Configuration page
                        // onto the form beside Exit, with iniCtrl to its right.
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);

                        iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 2;
                    }
                    else
                    {
                        // For local modules the button stays on the Configuration page, 30 px in
                        // from its right and bottom edges, and iniCtrl is created but hidden.
                        btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new Point(btnExit.Left + btnExit.Width + 20, btnExit.Top);
                        iniCtrl.btnSaveAs.Height = btnExit.Height;


                        iniCtrl.Visible = false;
                    }
                    // Runs for both local and remote layouts; it receives btnSetting after the
                    // button has been placed.
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }

                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    this.btnSetting.Enabled = false;
                }

                btnSetting.Height = btnExit.Height;
                // Fits the window to the Exit row: bottom of btnExit, plus the status bar, plus 35
                // px of margin.
                this.Height = (btnExit.Top + btnExit.Height) + statusBar.Height + 35;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

                activated = false;

                // Remote gives the firmware plus offline tag, offline local gives the offline tag
                // only, and online gives ID and firmware, for example ID Firmware[0200] for
                // firmware 512.
                if (gIO.isRemote)
                {
                    this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
                }

                else
                {
                    if (gIO.isOffline && gIO.isRemote == false) this.Text = ID + " [Offline Configuration]";
                    else this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
                }


                // Must run before LoadUIText: it records the current captions in gIO, and
                // LoadUIText then finds each caption in gIO.uiName to replace it with the matching
                // uiValue.
                GetUIText();

                // The captured English texts are saved through Document.SaveUILanguage once per
                // gIO; LangSaved stops repeat saves.
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

                LoadUIText();
                UpdateSummarize();
                LoadVer();
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

                Thread.Sleep(100);
                tabGPS.SelectedIndex = 0;

                // Seeds the tick mark that ReadGPS compares against.
                T = Utility.Ticks();
                LoadGPSMode();
                // runFlag is still false here, so this call only marks gIO.updateFinished and
                // hasFinishFirstUpdate true.
                RunMonitor();


            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at FormLoad");
            }
        }

        /// <summary>
        /// Writes the configuration: remote modules through iniCtrl, local modules through ioConfig
        /// with a fixed byte argument. A non-zero result from the local write stops polling and
        /// closes the form. Var.waitFlag is cleared on every path by the last line.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    byte rValue = 0x40;
                    short _rtn = 0;
                    if (gIO.isRemote)//remote save
                        iniCtrl.ToRemote();
                    else
                    {
                        // gIO is passed by ref, so UpdateModuleConfig may replace the object this
                        // form shares.
                        _rtn = ioConfig.UpdateModuleConfig(ref gIO, rValue);
                        if (_rtn != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                    }

                }
                catch (Exception err)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(err.Message, "Show type code error");
                }

            }
            Var.waitFlag = false;
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        /// <summary>
        /// Passes every event line, oldest first, to gIO.LogProtocol; any exception stops at the
        /// failing line and is reported through EventCenter.Raise.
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
        /// Sends the date update command; the return code is not checked and nothing on screen
        /// changes.
        /// </summary>
        private void btnUpdateDate_Click(object sender, System.EventArgs e)
        {
            short rtn = 0;
            CmdDebug cmdDebug = new CmdDebug("Update GPS Date");
            rtn = Protocol.UpdateGPSDate(gIO, ref cmdDebug);
        }

        private void Navigate(string address)
        {
        }

        private void txtURL_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void txtURL_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            Navigate(txtURL.Text);
        }

        /// <summary>
        /// Static, so shared by every frmGPS instance; ticks receives the current second on first
        /// activation and waitTicks counts shutdown checks.
        /// </summary>
        static int ticks = 0;
        static string title = string.Empty;

        static int waitTicks = 0;

        /// <summary>
        /// Shutdown poll: once gIO.updateFinished is true it stops polling, saves the command pools
        /// in debug mode, sets canShutdown, detaches the protocol handler and switches itself off.
        /// While it is false, each tick only increments waitTicks.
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
                    // Both branches make the same call, so Modbus pools are saved whether or not a
                    // Modbus table exists.
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == true)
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
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops polling, clears hasFinishFirstUpdate and waits 100 ms, then runs the same shutdown
        /// steps as timer1_Tick if gIO.updateFinished is true. When it is still false, canShutdown
        /// stays false and the handler stays attached; the close itself is never cancelled here.
        /// </summary>
        private void frmGPS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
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
                        if (gIO.hasModbusTable == true)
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
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
        }
        /// <summary>
        /// Brings the form back to a normal, focused window, counts the call, and sets gotFocus
        /// once five calls have been made, the mouse has moved over the form, or Var.ui_activated
        /// was set; that last flag is consumed here.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }
        /// <summary>
        /// Only the first activation counts: it starts polling and enables the exception and
        /// config-event reactions. Later activations change nothing because frmActivated is not
        /// reset in this form.
        /// </summary>
        private void frmGPS_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                runFlag = true;
                activated = true;

                ticks = System.DateTime.Now.Second;
            }
        }

        /// <summary>
        /// Sends the mode chosen by the radio buttons (0 Protocol, 1 GPS) and then re-reads the
        /// mode so the buttons show what the module reports. The instruction dialog appears only
        /// online; a non-zero return shows the failure dialog and does not re-read. Var.waitFlag is
        /// cleared at the end on every path.
        /// </summary>
        private void btnSetMode_Click(object sender, System.EventArgs e)
        {
            short rtn = -1;
            short mode = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            string s = string.Empty;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (rdoComm.Checked) mode = 0; else mode = 1;

                rtn = Protocol.Set_GPS_Mode(gIO, ref cmdDebug, mode);

                if (rtn == 0)
                {
                    if (OfflineFlag == false)
                    {

                        if (mode == 0)
                        {
                            s = "Transmission Mode has changed to Protocol Mode\n";
                            s += "Please change the INIT* switch to 'Normal' side and reset the power";
                            System.Windows.Forms.MessageBox.Show(s, "Change Transmission Mode OK");
                        }
                        else
                        {
                            s = "Transmission Mode has changed to GPS Mode\n";
                            s += "GPS data will trnsmit from RS-232 Port \n";
                            s += "Please change the INIT* switch to 'Normal' side and reset the power";
                            System.Windows.Forms.MessageBox.Show(s, "Change Transmission Mode OK");

                            Var.waitFlag = false;
                        }
                        LoadGPSMode();
                    }
                    else
                    {
                        LoadGPSMode();
                    }

                }
                else
                {
                    s = "Failed to change the Transmission Mode\n";
                    s += "Please check the INIT* switch at 'Init' side and set again";
                    System.Windows.Forms.MessageBox.Show(s, "Change Transmission Mode Failed");
                }
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Replaces the event log with the command table of the active protocol, four lines per
        /// entry: name, command, reply and error status.
        /// </summary>
        private void btnShowCmd_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
            if (gIO.useProtocol < 1)//dcon only
            {
                List<DCONReg> dconList = gIO.ShowDCONTable();
                if (dconList.Count > 0)
                {
                    foreach (DCONReg d in dconList)
                    {
                        lstEvent.Items.Add(d.cmdName);
                        lstEvent.Items.Add("cmd = " + d.cmd);
                        lstEvent.Items.Add("rec = " + d.rec);
                        lstEvent.Items.Add("err = " + d.recStatus);
                    }
                }
            }
            else
            {
                List<ModbusReg> modbusList = gIO.ShowModbusTable();
                if (modbusList.Count > 0)
                {
                    foreach (ModbusReg m in modbusList)
                    {
                        lstEvent.Items.Add(m.cmdName);
                        lstEvent.Items.Add("cmd = " + m.cmd);
                        lstEvent.Items.Add("rec = " + m.rec);
                        lstEvent.Items.Add("err = " + m.recStatus);
                    }
                }
            }
        }





        #region multi-language
        /// <summary>
        /// Declared here instead of with the other designer fields; InitializeComponent creates and
        /// wires it.
        /// </summary>
        private Button btnRefresh;

        /// <summary>
        /// Applies the configured font and translated captions: each top-level control gets the Var
        /// font, and any control whose trimmed Text equals an entry in gIO.uiName takes the uiValue
        /// at the same position. The walk reaches tab pages, panels two levels deep inside pages
        /// and one nested TabControl; text boxes, combo boxes, numeric boxes and list boxes keep
        /// their text.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            float fSize = 10;
            int cnt = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                // The font is set only on top-level controls; children whose Font was not set
                // explicitly inherit it, while ones with their own Font, such as lstInfo, keep
                // theirs.
                foreach (Control c in Controls)
                {
                    if (Var.fontStype == 0) fontStyle = System.Drawing.FontStyle.Regular;
                    else fontStyle = System.Drawing.FontStyle.Bold;
                    fSize = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        c.Font = new System.Drawing.Font("Arial", fSize, fontStyle);
                    }
                    else
                    {
                        c.Font = new System.Drawing.Font("Tahoma", fSize, fontStyle);
                    }

                    if (c is ComboBox) continue;
                    if (c is Panel)
                    {
                        Panel p = (Panel)c;
                        foreach (Control ctrl in p.Controls)
                        {
                            if (ctrl is ComboBox) continue;

                            if (ctrl is TextBox) continue;
                            if (ctrl is System.Windows.Forms.NumericUpDown) continue;
                            if (ctrl is System.Windows.Forms.ListBox) continue;

                            cnt = 0;
                            // The first matching name wins; cnt counts up to it so the same
                            // position is read from uiValue, which must be at least as long as
                            // uiName.
                            foreach (string name in gIO.uiName)
                            {
                                if (ctrl.Text.Trim() == name)
                                {
                                    ctrl.Text = gIO.uiValue[cnt];
                                    // Translated captions can differ in length, so heights are
                                    // reset by type: labels 20, buttons 26, check boxes 25.
                                    if (ctrl is Label)
                                    {
                                        ctrl.Height = 20;
                                    }
                                    else if (ctrl is Button)
                                    {
                                        ctrl.Height = 26;
                                    }
                                    else if (ctrl is CheckBox)
                                    {
                                        ctrl.Height = 25;
                                    }
                                    break;
                                }
                                cnt++;
                            }
                        }
                    }
                    else if (c is TabControl)
                    {
                        // Tab titles are matched like control captions, then each page's controls
                        // are walked one level down, with panels and a nested TabControl handled
                        // below.
                        TabControl tab = (TabControl)c;
                        for (int i = 0; i < tab.TabPages.Count; i++)
                        {
                            cnt = 0;
                            foreach (string name in gIO.uiName)
                            {
                                if (tab.TabPages[i].Text.Trim() == name)
                                {
                                    tab.TabPages[i].Text = gIO.uiValue[cnt];
                                    break;
                                }
                                cnt++;
                            }

                            foreach (Control ctrl in tab.TabPages[i].Controls)
                            {
                                if (ctrl is ComboBox) continue;
                                if (ctrl is TextBox) continue;
                                if (ctrl is System.Windows.Forms.NumericUpDown) continue;
                                if (ctrl is System.Windows.Forms.ListBox) continue;
                                if (ctrl is System.Windows.Forms.Panel)
                                {
                                    Panel p = (Panel)ctrl;
                                    foreach (Control ctrl1 in p.Controls)
                                    {
                                        if (ctrl1 is ComboBox) continue;
                                        if (ctrl1 is TextBox) continue;
                                        if (ctrl1 is System.Windows.Forms.NumericUpDown) continue;
                                        if (ctrl1 is System.Windows.Forms.ListBox) continue;

                                        if (ctrl1 is System.Windows.Forms.Panel)
                                        {
                                            Panel p1 = (Panel)ctrl1;
                                            foreach (Control ctrl2 in p1.Controls)
                                            {
                                                if (ctrl2 is ComboBox) continue;
                                                if (ctrl2 is TextBox) continue;
                                                if (ctrl2 is System.Windows.Forms.NumericUpDown) continue;
                                                if (ctrl2 is System.Windows.Forms.ListBox) continue;

                                                cnt = 0;
                                                foreach (string name in gIO.uiName)
                                                {
                                                    if (ctrl2.Text.Trim() == name)
                                                    {
                                                        ctrl2.Text = gIO.uiValue[cnt];
                                                        if (ctrl2 is Label)
                                                        {
                                                            ctrl2.Height = 20;
                                                        }
                                                        else if (ctrl2 is Button)
                                                        {
                                                            ctrl2.Height = 26;
                                                        }
                                                        else if (ctrl2 is CheckBox)
                                                        {
                                                            ctrl2.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    cnt++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            cnt = 0;
                                            foreach (string name in gIO.uiName)
                                            {
                                                if (ctrl1.Text.Trim() == name)
                                                {
                                                    ctrl1.Text = gIO.uiValue[cnt];
                                                    if (ctrl1 is Label)
                                                    {
                                                        ctrl1.Height = 20;
                                                    }
                                                    else if (ctrl1 is Button)
                                                    {
                                                        ctrl1.Height = 26;
                                                    }
                                                    else if (ctrl1 is CheckBox)
                                                    {
                                                        ctrl1.Height = 25;
                                                    }
                                                    break;
                                                }
                                                cnt++;
                                            }
                                        }
                                    }
                                }
                                else if (ctrl is TabControl)
                                {
                                    TabControl tabTemp = (TabControl)ctrl;

                                    for (int j = 0; j < tabTemp.TabPages.Count; j++)
                                    {
                                        cnt = 0;
                                        foreach (string name in gIO.uiName)
                                        {
                                            if (tabTemp.TabPages[j].Text.Trim() == name)
                                            {
                                                tabTemp.TabPages[j].Text = gIO.uiValue[cnt];
                                                break;
                                            }
                                            cnt++;
                                        }

                                        foreach (Control ctrl1 in tabTemp.TabPages[j].Controls)
                                        {
                                            if (ctrl1 is ComboBox) continue;
                                            if (ctrl1 is TextBox) continue;
                                            if (ctrl1 is System.Windows.Forms.NumericUpDown) continue;
                                            if (ctrl1 is System.Windows.Forms.ListBox) continue;
                                            if (ctrl1 is System.Windows.Forms.Panel)
                                            {
                                                Panel p = (Panel)ctrl1;
                                                foreach (Control ctrl2 in p.Controls)
                                                {
                                                    if (ctrl2 is ComboBox) continue;
                                                    if (ctrl2 is TextBox) continue;
                                                    if (ctrl2 is System.Windows.Forms.NumericUpDown) continue;
                                                    if (ctrl2 is System.Windows.Forms.ListBox) continue;

                                                    cnt = 0;
                                                    foreach (string name in gIO.uiName)
                                                    {
                                                        if (ctrl2.Text.Trim() == name)
                                                        {
                                                            ctrl2.Text = gIO.uiValue[cnt];
                                                            if (ctrl2 is Label)
                                                            {
                                                                ctrl2.Height = 20;
                                                            }
                                                            else if (ctrl2 is Button)
                                                            {
                                                                ctrl2.Height = 26;
                                                            }
                                                            else if (ctrl2 is CheckBox)
                                                            {
                                                                ctrl2.Height = 26;
                                                            }
                                                            break;
                                                        }
                                                        cnt++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                cnt = 0;
                                                foreach (string name in gIO.uiName)
                                                {
                                                    if (ctrl1.Text.Trim() == name)
                                                    {
                                                        ctrl1.Text = gIO.uiValue[cnt];
                                                        if (ctrl1 is Label)
                                                        {
                                                            ctrl1.Height = 20;
                                                        }
                                                        else if (ctrl1 is Button)
                                                        {
                                                            ctrl1.Height = 26;
                                                        }
                                                        else if (ctrl1 is CheckBox)
                                                        {
                                                            ctrl1.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    cnt++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    cnt = 0;
                                    foreach (string name in gIO.uiName)
                                    {
                                        if (ctrl.Text.Trim() == name)
                                        {
                                            ctrl.Text = gIO.uiValue[cnt];
                                            if (ctrl is Label)
                                            {
                                                ctrl.Height = 20;
                                            }
                                            else if (ctrl is Button)
                                            {
                                                ctrl.Height = 26;
                                            }
                                            else if (ctrl is CheckBox)
                                            {
                                                ctrl.Height = 25;
                                            }
                                            break;
                                        }
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Top-level list boxes keep their items; other top-level controls such as
                        // btnExit and the status bar are matched directly.
                        if (c is ListBox) continue;

                        cnt = 0;
                        foreach (string name in gIO.uiName)
                        {
                            if (c.Text.Trim() == name)
                            {
                                c.Text = gIO.uiValue[cnt];
                                if (c is Label)
                                {
                                    c.Height = 20;
                                }
                                else if (c is Button)
                                {
                                    c.Height = 26;
                                }
                                else if (c is CheckBox)
                                {
                                    c.Height = 25;
                                }
                                break;
                            }
                            cnt++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Exception at LoadUILanguage");
            }
        }
        /// <summary>
        /// Records each visible caption with its control name in gIO through
        /// Document.AddUITextToIO; these pairs become the language table that frmGPS_Load saves and
        /// LoadUIText matches against. Blank captions are skipped, and any exception is reported
        /// through EventCenter.Raise.
        /// </summary>
        private void GetUIText()
        {
            string cName = string.Empty;
            string cText = string.Empty;
            string cInfo = string.Empty;
            try
            {
                foreach (Control c in this.Controls)
                {
                    if (c is ComboBox) continue;
                    if (c is TextBox) continue;

                    else if (c is Panel)
                    {
                        foreach (Control child in c.Controls)
                        {
                            cName = child.Name.Trim();
                            cText = child.Text.Trim();
                            // Top-level panel children are recorded whatever their type, as long
                            // as their text is not blank.
                            if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl tab = (TabControl)c;
                        for (int i = 0; i < tab.TabPages.Count; i++)
                        {
                            // Tab titles are recorded even when blank, unlike control captions.
                            cName = tab.TabPages[i].Name.Trim(); cText = tab.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(cName, cText, gIO);

                            foreach (Control child in tab.TabPages[i].Controls)
                            {
                                if (child is ComboBox) continue;
                                if (child is TextBox) continue;
                                if (child is System.Windows.Forms.NumericUpDown) continue;
                                if (child is System.Windows.Forms.ListBox) continue;
                                if (child is System.Windows.Forms.Panel)
                                {
                                    foreach (Control children in child.Controls)
                                    {
                                        cName = children.Name.Trim(); cText = children.Text.Trim();
                                        if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                                    }
                                }
                                else if (child is TabControl)
                                {
                                    TabControl tabTemp = (TabControl)child;
                                    for (int j = 0; j < tabTemp.TabPages.Count; j++)
                                    {
                                        cName = tabTemp.TabPages[j].Name.Trim(); cText = tabTemp.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(cName, cText, gIO);
                                        foreach (Control child1 in tabTemp.TabPages[j].Controls)
                                        {
                                            if (child1 is ComboBox) continue;
                                            if (child1 is TextBox) continue;
                                            if (child1 is System.Windows.Forms.NumericUpDown) continue;
                                            if (child1 is System.Windows.Forms.ListBox) continue;
                                            if (child1 is System.Windows.Forms.Panel)
                                            {
                                                foreach (Control children in child1.Controls)
                                                {
                                                    cName = children.Name.Trim(); cText = children.Text.Trim();
                                                    if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                                                }
                                            }
                                            else
                                            {
                                                cName = child1.Name.Trim(); cText = child1.Text.Trim();
                                                if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    cName = child.Name.Trim(); cText = child.Text.Trim();
                                    if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Top-level list boxes are skipped; the remaining controls are recorded by
                        // name and trimmed text.
                        if (c is ListBox) continue;
                        cName = c.Name.Trim(); cText = c.Text.Trim();
                        if ((cText != "") && (cText != null)) Document.AddUITextToIO(cName, cText, gIO);
                    }
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Exception at SaveUILanguage");
            }
        }
        #endregion multi-language

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rebuilds both Summary lists from the current gIO lists; frmGPS_Load hides this
            // button.
            UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // gIO.SaveIOSummary writes the summary, so nothing in this form changes.
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Set only by frmGPS_MouseMove; UI_Activated treats it as user activity and sets gotFocus.
        /// </summary>
        bool keyPressed = false;
        private void frmGPS_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }
    }
}
