/*
 * Drives a single module window for a PIR sensor, temperature and relay device reached through the
 * shared CIO object gIO. The constructor subscribes to EventCenter, builds the Configuration tab
 * through ConfigID, and adds the event log and summary views. Load lays out the window and reads
 * every setting once through UIRefresh, then starts tmrRefresh; the first Activated call sets
 * runFlag and runs the first RunMonitor pass. Each tmrRefresh tick runs another pass unless a
 * button handler holds Var.waitFlag while it waits on Var.waitReady and sends set commands.
 * Closing clears runFlag and completes shutdown only when gIO.updateFinished is true; otherwise
 * timer1 completes it on a later tick.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
/*** <DoNotMove> ***/
/*** <DoNotMove> ***/


namespace LANNOTRA
{
    /// <summary>
    /// Every device read and write goes through the static DIOProtocol and AIProtocol helpers with
    /// gIO. Model checks throughout use substring tests on uiCtrl.ID for PIR130, PIR230 and PIR231.
    /// </summary>
    public class frmPIR231 : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// This I/O object is passed to every protocol call and shared with the child controls. The
        /// constructor stores the offline flag on it, and RunMonitor keeps its updateFinished and
        /// oneLoopTime fields current.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Created in ConfigID only when useProtocol is not 2. LoadConfig, UIRefresh and
        /// btnSetting_Click test the protocol before they use it.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// Size of lbBit. ConfigID creates entries 0 to 9 only, so entry 10 stays null, and the
        /// loop that walks all labelCnt entries checks each one for null.
        /// </summary>
        private const int labelCnt = 11;
        private System.Windows.Forms.TextBox txtOnDelay;
        private System.Windows.Forms.Label lbONDelay;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.Label lbOnTime;
        private System.Windows.Forms.ComboBox cboRelayON;
        /// <summary>
        /// Enabled only by frmPIR231_Closing when a monitor pass is still running. Its ticks keep
        /// checking gIO.updateFinished and then disable the timer.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Polling timer. frmPIR231_Load starts it at 2000 ms, and each tick resets the interval
        /// from the last loop time.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.Label lbReadDI;
        private System.Windows.Forms.Label lbPIRStatus;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        /// <summary>
        /// In a remote configuration this button writes through iniCtrl; otherwise it writes
        /// through wifi or ioConfig. frmPIR231_Load and ConfigID move it and change its text.
        /// </summary>
        private System.Windows.Forms.Button btnSetting;

        private WDTCtrl wdt;
        /// <summary>
        /// Created in ConfigID or frmPIR231_Load, and only for remote or slotted modules without
        /// ru87K. btnSetting_Click calls ToRemote on it when gIO.isRemote is set.
        /// </summary>
        private iniComment iniCtrl;
        /// <summary>
        /// Exists only when useProtocol is 2; btnSetting_Click writes WiFi settings through it.
        /// </summary>
        private wifiConfig wifi;
        /// <summary>
        /// Stays null for WiFi modules. RunMonitor skips the DIP switch view whenever it is null.
        /// </summary>
        private dipSwCtrl dipSW;

        #region Locally variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Form-level flag set by the shutdown paths. It is separate from gIO.updateFinished, which
        /// RunMonitor clears and sets around each pass.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Tick count taken at the start of the last running pass. Both oneLoopTime and the
        /// RunMonitor return value are measured from it.
        /// </summary>
        private double startLoopTime = 0;
        /// <summary>
        /// Public flag. It becomes true only when timer1_Tick or frmPIR231_Closing sees that
        /// gIO.updateFinished is true.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated once its activation test passes.
        /// </summary>
        public bool gotFocus = false;

        /// <summary>
        /// Sized to the module's DO channel count in the constructor.
        /// </summary>
        private byte[] lockBit;
        
        /// <summary>
        /// Filled by reference through ioConfig.GetConfig.
        /// </summary>
        private byte useTT = 0;
        private byte useFF = 0;

        private bool hasWDT = false;
        private bool multiTypeCode = false;
        private bool hasDipSW = true;


        /// <summary>
        /// Filled by dipSW.UpdateDipSwich with one entry per switch. RunMonitor reads entries 0 to
        /// 9 and treats 1 as on.
        /// </summary>
        private byte[] dipArray = new byte[16];
        /// <summary>
        /// This value and the three fields below are reference outputs of UpdateDipSwich, refreshed
        /// on each DIP view pass.
        /// </summary>
        private int hardwareAddress = 0;
        private int hardwareFormat = 0;
        
        private int hardwareTypeCode = 0;

        private bool enableSoftwareConfig = false;
        private bool preSoftwareFlag = false;
        /// <summary>
        /// Set in LoadConfig from the low two bits of gIO.FF.
        /// </summary>
        private short useDataFormat = 0;


        /// <summary>
        /// Supplies the ID, Firmware and DOCh values used for the model tests, window titles and
        /// array sizes.
        /// </summary>
        FormUICtrl uiCtrl;

        eventLog evLog;
        SummaryCtrl summary;

        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        /// <summary>
        /// Guards the one-time startup work in frmPIR231_Activated.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates OnConfigEvent and OnExceptionMessage. Device read helpers clear it while they run
        /// and set it again afterwards.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// RunMonitor does its work only while this is true. It is set on first activation and
        /// cleared by Exit, by closing, by grade 2 events and by a failed settings write.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Offline flag from the constructor, passed on to wifiConfig, dipSwCtrl and ConfigCtrl.
        /// </summary>
        private bool OfflineFlag = false;
        /// <summary>
        /// ConfigID replaces supportChannelTypeCode below with a one-element array for the PIR
        /// models.
        /// </summary>
        private byte[] useChannelTypeCode = new byte[256];
        private byte[] supportChannelTypeCode = new byte[256];
        private byte[] useAoChannelTypeCode = new byte[256];
        private byte[] supportAoChannelTypeCode = new byte[256];
        private uint OffLineDO = 0;
        private byte[] doBit = new byte[2];
        private ushort powerONValue = 0;
        private ushort safeValue = 0;

        public byte[] powerOnBit = new byte[2];
        public byte[] safeBit = new byte[2];

        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;

        

        /// <summary>
        /// Channel numbers passed to AIProtocol.ReadAI. ChTempC also indexes the hon array in
        /// getDOAlarmON and names the channel whose latch is cleared.
        /// </summary>
        private short ChTempC = 0;
        private short ChTempF = 1;
        private short ChHumid = 2;
        private short ChDewC = 3;
        private short ChDewF = 4;

        /// <summary>
        /// Bit labels placed beside the DIP switches. RunMonitor rewrites their text on each pass.
        /// </summary>
        private System.Windows.Forms.Label[] lbBit = new System.Windows.Forms.Label[labelCnt];
        /// <summary>
        /// Set by the DIP view in RunMonitor. While it is true, cboRelayON is disabled and
        /// UpdatePIRConfig does not send the ON time.
        /// </summary>
        private bool hardwareConfig = false;
        /// <summary>
        /// Holds the same sixteen values, in the same order, as the cboRelayON items, so index i
        /// here matches item i there.
        /// </summary>
        private short[] pirONDelayT = new short[16];
        /// <summary>
        /// Counts UI_Activated calls; five calls are enough to set gotFocus.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form; UI_Activated reads it.
        /// </summary>
        private bool keyPressed = false;
        /// <summary>
        /// Static, so the count is shared by every open instance of this form. timer1_Tick and
        /// frmPIR231_Closing each add one.
        /// </summary>
        private static int waitTicks = 0;
        private System.Windows.Forms.TabPage tbPIR;
        private System.Windows.Forms.Button btnPIROutput;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbAC1;
        private System.Windows.Forms.Label lbACStatus1;
        private System.Windows.Forms.Label lbAC0;
        private System.Windows.Forms.Label lbACStatus0;
        private System.Windows.Forms.Label lbSensorout;
        private System.Windows.Forms.ComboBox cboSensorOut;
        private System.Windows.Forms.Label lbBuzzer;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.CheckBox ckPirRelay0;
        private System.Windows.Forms.Label lbDelayLimit;
        private System.Windows.Forms.Label lbux;
        private System.Windows.Forms.Label lbSensitivity;
        private System.Windows.Forms.ComboBox cboSensitivity;
        private System.Windows.Forms.Label lbLuminance;
        private System.Windows.Forms.ComboBox cboLux;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.PictureBox lbHAlarmTempC;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAITempF;
        private System.Windows.Forms.Button btnHClearTemperature;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Label lbRelay;
        #endregion

        /// <summary>
        /// The io object is stored in gIO before anything else uses it, and ifOffline is copied
        /// both onto gIO and into OfflineFlag. A failure while building the controls is reported
        /// through EventCenter, and the form is still returned.
        /// </summary>
        public frmPIR231(CIO io, bool ifOffline)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Name and version of the running assembly. They are kept in the public assemName and
            // assemVer fields.
            System.Reflection.Assembly curAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemName = curAssembly.GetName();

            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();



            canShutdown = false;
            // gIO must be set before FormUICtrl is built, because FormUICtrl receives it.
            gIO = io;
            gIO.isOffline = ifOffline;

            // ConfigID, LoadPIRConfig and the title code later read uiCtrl.ID and uiCtrl.Firmware.
            uiCtrl = new FormUICtrl(gIO, this);

            activated = false;
            // init array

            pirONDelayT[0] = 2;
            pirONDelayT[1] = 4;
            pirONDelayT[2] = 6;
            pirONDelayT[3] = 8;
            pirONDelayT[4] = 16;
            pirONDelayT[5] = 33;
            pirONDelayT[6] = 49;
            pirONDelayT[7] = 66;
            pirONDelayT[8] = 131;
            pirONDelayT[9] = 262;
            pirONDelayT[10] = 393;
            pirONDelayT[11] = 524;
            pirONDelayT[12] = 1049;
            pirONDelayT[13] = 2097;
            pirONDelayT[14] = 3146;
            pirONDelayT[15] = 4194;

            activated = false;

            // These subscriptions are undone in frmPIR231_Closing.
            if (io.needShow)
            {
                // Subscribed only when io.needShow is set. Closing removes the handler either way,
                // and removing one that was never added does nothing.
                EventCenter.ProtocolChangedEvent += 
                    new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }

            // Config and exception events reach this form only for doModel modules, and tmrRefresh
            // is started under the same test in Load.
            if (gIO.doModel == true)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }

            try
            {
                OfflineFlag = ifOffline;
                // A module with zero DO channels gives an empty array, not an error.
                lockBit = new byte[gIO.module.doCh];

                // Must follow the FormUICtrl creation above, because ConfigID reads uiCtrl.ID.
                ConfigID();

                // The event log and the summary are sized to fill their tab pages as the designer
                // laid them out.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);

                
            }
            catch (System.Exception ex)
            {
                // A failure here is reported, but the form is still created.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

		
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here. The child controls added at run time
            // belong to their parent control collections.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPIR231));
            this.txtOnDelay = new System.Windows.Forms.TextBox();
            this.lbONDelay = new System.Windows.Forms.Label();
            this.lbSec = new System.Windows.Forms.Label();
            this.lbOnTime = new System.Windows.Forms.Label();
            this.cboRelayON = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.lbReadDI = new System.Windows.Forms.Label();
            this.lbPIRStatus = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbPIR = new System.Windows.Forms.TabPage();
            this.lbRelay = new System.Windows.Forms.Label();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.txtHLimitTempC = new System.Windows.Forms.TextBox();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.cboModeTempC = new System.Windows.Forms.ComboBox();
            this.lbHAlarmTempC = new System.Windows.Forms.PictureBox();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAITempF = new System.Windows.Forms.TextBox();
            this.btnHClearTemperature = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.picT = new System.Windows.Forms.PictureBox();
            this.picTF = new System.Windows.Forms.PictureBox();
            this.txtAITempC = new System.Windows.Forms.TextBox();
            this.lbux = new System.Windows.Forms.Label();
            this.lbSensitivity = new System.Windows.Forms.Label();
            this.cboSensitivity = new System.Windows.Forms.ComboBox();
            this.lbLuminance = new System.Windows.Forms.Label();
            this.cboLux = new System.Windows.Forms.ComboBox();
            this.lbAC1 = new System.Windows.Forms.Label();
            this.lbACStatus1 = new System.Windows.Forms.Label();
            this.lbDelayLimit = new System.Windows.Forms.Label();
            this.lbAC0 = new System.Windows.Forms.Label();
            this.lbACStatus0 = new System.Windows.Forms.Label();
            this.lbSensorout = new System.Windows.Forms.Label();
            this.cboSensorOut = new System.Windows.Forms.ComboBox();
            this.lbBuzzer = new System.Windows.Forms.Label();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.ckPirRelay0 = new System.Windows.Forms.CheckBox();
            this.btnPIROutput = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbPIR.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOnDelay
            // 
            this.txtOnDelay.Location = new System.Drawing.Point(278, 188);
            this.txtOnDelay.Name = "txtOnDelay";
            this.txtOnDelay.Size = new System.Drawing.Size(66, 23);
            this.txtOnDelay.TabIndex = 567;
            this.txtOnDelay.Text = "  ";
            // 
            // lbONDelay
            // 
            this.lbONDelay.Location = new System.Drawing.Point(7, 191);
            this.lbONDelay.Name = "lbONDelay";
            this.lbONDelay.Size = new System.Drawing.Size(266, 19);
            this.lbONDelay.Text = "PIR Active Delay Time After Power On ";
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(251, 161);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(301, 20);
            this.lbSec.Text = "Sec (need under software configuration) ";
            // 
            // lbOnTime
            // 
            this.lbOnTime.Location = new System.Drawing.Point(6, 167);
            this.lbOnTime.Name = "lbOnTime";
            this.lbOnTime.Size = new System.Drawing.Size(137, 20);
            this.lbOnTime.Text = "PIR Output ON Time";
            // 
            // cboRelayON
            // 
            this.cboRelayON.Items.Add("2");
            this.cboRelayON.Items.Add("4");
            this.cboRelayON.Items.Add("6");
            this.cboRelayON.Items.Add("8");
            this.cboRelayON.Items.Add("16");
            this.cboRelayON.Items.Add("33");
            this.cboRelayON.Items.Add("49");
            this.cboRelayON.Items.Add("66");
            this.cboRelayON.Items.Add("131");
            this.cboRelayON.Items.Add("262");
            this.cboRelayON.Items.Add("393");
            this.cboRelayON.Items.Add("524");
            this.cboRelayON.Items.Add("1049");
            this.cboRelayON.Items.Add("2097");
            this.cboRelayON.Items.Add("3146");
            this.cboRelayON.Items.Add("4194");
            this.cboRelayON.Location = new System.Drawing.Point(148, 161);
            this.cboRelayON.Name = "cboRelayON";
            this.cboRelayON.Size = new System.Drawing.Size(93, 23);
            this.cboRelayON.TabIndex = 550;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // lbReadDI
            // 
            this.lbReadDI.Location = new System.Drawing.Point(6, 103);
            this.lbReadDI.Name = "lbReadDI";
            this.lbReadDI.Size = new System.Drawing.Size(94, 20);
            this.lbReadDI.Text = "PIR Status";
            // 
            // lbPIRStatus
            // 
            this.lbPIRStatus.BackColor = System.Drawing.Color.DimGray;
            this.lbPIRStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbPIRStatus.ForeColor = System.Drawing.Color.White;
            this.lbPIRStatus.Location = new System.Drawing.Point(147, 103);
            this.lbPIRStatus.Name = "lbPIRStatus";
            this.lbPIRStatus.Size = new System.Drawing.Size(132, 20);
            this.lbPIRStatus.Text = "0";
            this.lbPIRStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(904, 468);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(904, 468);
            this.tbSummary.Text = "Summary";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 505);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 135;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbPIR);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Location = new System.Drawing.Point(3, 2);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(912, 497);
            this.tabAI.TabIndex = 134;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(904, 468);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbBase
            // 
            this.lbBase.BackColor = System.Drawing.Color.White;
            this.lbBase.Location = new System.Drawing.Point(599, 384);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(167, 22);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(450, 425);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(215, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbPIR
            // 
            this.tbPIR.Controls.Add(this.lbRelay);
            this.tbPIR.Controls.Add(this.btnSetAlarm);
            this.tbPIR.Controls.Add(this.txtHLimitTempC);
            this.tbPIR.Controls.Add(this.lbHAlm);
            this.tbPIR.Controls.Add(this.cboModeTempC);
            this.tbPIR.Controls.Add(this.lbHAlarmTempC);
            this.tbPIR.Controls.Add(this.lbAlarmMode);
            this.tbPIR.Controls.Add(this.lbHighLimit);
            this.tbPIR.Controls.Add(this.label7);
            this.tbPIR.Controls.Add(this.txtAITempF);
            this.tbPIR.Controls.Add(this.btnHClearTemperature);
            this.tbPIR.Controls.Add(this.label11);
            this.tbPIR.Controls.Add(this.picT);
            this.tbPIR.Controls.Add(this.picTF);
            this.tbPIR.Controls.Add(this.txtAITempC);
            this.tbPIR.Controls.Add(this.lbux);
            this.tbPIR.Controls.Add(this.lbSensitivity);
            this.tbPIR.Controls.Add(this.cboSensitivity);
            this.tbPIR.Controls.Add(this.lbLuminance);
            this.tbPIR.Controls.Add(this.cboLux);
            this.tbPIR.Controls.Add(this.lbAC1);
            this.tbPIR.Controls.Add(this.lbACStatus1);
            this.tbPIR.Controls.Add(this.lbDelayLimit);
            this.tbPIR.Controls.Add(this.lbAC0);
            this.tbPIR.Controls.Add(this.lbACStatus0);
            this.tbPIR.Controls.Add(this.lbSensorout);
            this.tbPIR.Controls.Add(this.cboSensorOut);
            this.tbPIR.Controls.Add(this.lbBuzzer);
            this.tbPIR.Controls.Add(this.cboBuzzer);
            this.tbPIR.Controls.Add(this.ckPirRelay0);
            this.tbPIR.Controls.Add(this.btnPIROutput);
            this.tbPIR.Controls.Add(this.txtOnDelay);
            this.tbPIR.Controls.Add(this.lbONDelay);
            this.tbPIR.Controls.Add(this.lbSec);
            this.tbPIR.Controls.Add(this.lbOnTime);
            this.tbPIR.Controls.Add(this.cboRelayON);
            this.tbPIR.Controls.Add(this.lbReadDI);
            this.tbPIR.Controls.Add(this.lbPIRStatus);
            this.tbPIR.Location = new System.Drawing.Point(4, 25);
            this.tbPIR.Name = "tbPIR";
            this.tbPIR.Size = new System.Drawing.Size(904, 468);
            this.tbPIR.Text = "AI /PIR / Relay Output ";
            // 
            // lbRelay
            // 
            this.lbRelay.Location = new System.Drawing.Point(6, 132);
            this.lbRelay.Name = "lbRelay";
            this.lbRelay.Size = new System.Drawing.Size(94, 20);
            this.lbRelay.Text = "Relay Status";
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(301, 62);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(182, 23);
            this.btnSetAlarm.TabIndex = 659;
            this.btnSetAlarm.Text = "Set Temperature Alarm";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(401, 33);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 658;
            this.txtHLimitTempC.Tag = "HiTC";
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(522, 7);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(87, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.Add("Disable");
            this.cboModeTempC.Items.Add("Momentary");
            this.cboModeTempC.Items.Add("Latch");
            this.cboModeTempC.Location = new System.Drawing.Point(301, 30);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 657;
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(499, 37);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(306, 7);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(83, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(406, 7);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(107, 19);
            this.label7.Text = "Temperature";
            // 
            // txtAITempF
            // 
            this.txtAITempF.Location = new System.Drawing.Point(146, 62);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(133, 23);
            this.txtAITempF.TabIndex = 656;
            // 
            // btnHClearTemperature
            // 
            this.btnHClearTemperature.Location = new System.Drawing.Point(522, 33);
            this.btnHClearTemperature.Name = "btnHClearTemperature";
            this.btnHClearTemperature.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTemperature.TabIndex = 654;
            this.btnHClearTemperature.Tag = "Humidity";
            this.btnHClearTemperature.Text = "Clear Latch";
            this.btnHClearTemperature.Click += new System.EventHandler(this.btnHClearTemperature_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(4, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 19);
            this.label11.Text = "Temperature";
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(117, 30);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(117, 62);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(146, 30);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(133, 23);
            this.txtAITempC.TabIndex = 655;
            // 
            // lbux
            // 
            this.lbux.Location = new System.Drawing.Point(289, 243);
            this.lbux.Name = "lbux";
            this.lbux.Size = new System.Drawing.Size(36, 20);
            this.lbux.Text = "LUX";
            // 
            // lbSensitivity
            // 
            this.lbSensitivity.Location = new System.Drawing.Point(7, 217);
            this.lbSensitivity.Name = "lbSensitivity";
            this.lbSensitivity.Size = new System.Drawing.Size(121, 20);
            this.lbSensitivity.Text = "PIR Sensitivity";
            // 
            // cboSensitivity
            // 
            this.cboSensitivity.Items.Add("0");
            this.cboSensitivity.Items.Add("1");
            this.cboSensitivity.Items.Add("2");
            this.cboSensitivity.Items.Add("3");
            this.cboSensitivity.Items.Add("4");
            this.cboSensitivity.Items.Add("5");
            this.cboSensitivity.Items.Add("6");
            this.cboSensitivity.Items.Add("7");
            this.cboSensitivity.Items.Add("8");
            this.cboSensitivity.Items.Add("9");
            this.cboSensitivity.Location = new System.Drawing.Point(148, 214);
            this.cboSensitivity.Name = "cboSensitivity";
            this.cboSensitivity.Size = new System.Drawing.Size(134, 23);
            this.cboSensitivity.TabIndex = 642;
            // 
            // lbLuminance
            // 
            this.lbLuminance.Location = new System.Drawing.Point(7, 246);
            this.lbLuminance.Name = "lbLuminance";
            this.lbLuminance.Size = new System.Drawing.Size(121, 20);
            this.lbLuminance.Text = "PIR Luminance";
            // 
            // cboLux
            // 
            this.cboLux.Items.Add("Disable");
            this.cboLux.Items.Add("100 ");
            this.cboLux.Items.Add("200 ");
            this.cboLux.Items.Add("500 ");
            this.cboLux.Items.Add("1000 ");
            this.cboLux.Location = new System.Drawing.Point(148, 243);
            this.cboLux.Name = "cboLux";
            this.cboLux.Size = new System.Drawing.Size(135, 23);
            this.cboLux.TabIndex = 641;
            // 
            // lbAC1
            // 
            this.lbAC1.Location = new System.Drawing.Point(7, 406);
            this.lbAC1.Name = "lbAC1";
            this.lbAC1.Size = new System.Drawing.Size(94, 20);
            this.lbAC1.Text = "AC Input 1";
            // 
            // lbACStatus1
            // 
            this.lbACStatus1.BackColor = System.Drawing.Color.DimGray;
            this.lbACStatus1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbACStatus1.ForeColor = System.Drawing.Color.White;
            this.lbACStatus1.Location = new System.Drawing.Point(143, 406);
            this.lbACStatus1.Name = "lbACStatus1";
            this.lbACStatus1.Size = new System.Drawing.Size(132, 20);
            this.lbACStatus1.Text = "0";
            this.lbACStatus1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbDelayLimit
            // 
            this.lbDelayLimit.Location = new System.Drawing.Point(352, 190);
            this.lbDelayLimit.Name = "lbDelayLimit";
            this.lbDelayLimit.Size = new System.Drawing.Size(131, 21);
            this.lbDelayLimit.Text = "0 ~ 3000 ms";
            // 
            // lbAC0
            // 
            this.lbAC0.Location = new System.Drawing.Point(7, 377);
            this.lbAC0.Name = "lbAC0";
            this.lbAC0.Size = new System.Drawing.Size(94, 20);
            this.lbAC0.Text = "AC Input 0";
            // 
            // lbACStatus0
            // 
            this.lbACStatus0.BackColor = System.Drawing.Color.DimGray;
            this.lbACStatus0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbACStatus0.ForeColor = System.Drawing.Color.White;
            this.lbACStatus0.Location = new System.Drawing.Point(143, 377);
            this.lbACStatus0.Name = "lbACStatus0";
            this.lbACStatus0.Size = new System.Drawing.Size(132, 20);
            this.lbACStatus0.Text = "0";
            this.lbACStatus0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbSensorout
            // 
            this.lbSensorout.Location = new System.Drawing.Point(7, 275);
            this.lbSensorout.Name = "lbSensorout";
            this.lbSensorout.Size = new System.Drawing.Size(121, 20);
            this.lbSensorout.Text = "Sensor Output";
            // 
            // cboSensorOut
            // 
            this.cboSensorOut.Items.Add("Disable");
            this.cboSensorOut.Items.Add("Enable");
            this.cboSensorOut.Location = new System.Drawing.Point(148, 272);
            this.cboSensorOut.Name = "cboSensorOut";
            this.cboSensorOut.Size = new System.Drawing.Size(134, 23);
            this.cboSensorOut.TabIndex = 623;
            // 
            // lbBuzzer
            // 
            this.lbBuzzer.Location = new System.Drawing.Point(6, 304);
            this.lbBuzzer.Name = "lbBuzzer";
            this.lbBuzzer.Size = new System.Drawing.Size(121, 20);
            this.lbBuzzer.Text = "Buzzer Operation";
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.Add("Disable");
            this.cboBuzzer.Items.Add("Enable");
            this.cboBuzzer.Location = new System.Drawing.Point(147, 301);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(134, 23);
            this.cboBuzzer.TabIndex = 621;
            // 
            // ckPirRelay0
            // 
            this.ckPirRelay0.Enabled = false;
            this.ckPirRelay0.Location = new System.Drawing.Point(143, 129);
            this.ckPirRelay0.Name = "ckPirRelay0";
            this.ckPirRelay0.Size = new System.Drawing.Size(391, 23);
            this.ckPirRelay0.TabIndex = 619;
            // 
            // btnPIROutput
            // 
            this.btnPIROutput.Location = new System.Drawing.Point(147, 330);
            this.btnPIROutput.Name = "btnPIROutput";
            this.btnPIROutput.Size = new System.Drawing.Size(134, 25);
            this.btnPIROutput.TabIndex = 588;
            this.btnPIROutput.Text = "Apply Settings";
            this.btnPIROutput.Click += new System.EventHandler(this.btnPIROutput_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 547);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(919, 24);
            // 
            // frmPIR231
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(919, 571);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPIR231";
            this.Text = "frmPIR231";
            this.Load += new System.EventHandler(this.frmPIR231_Load);
            this.Activated += new System.EventHandler(this.frmPIR231_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPIR231_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmPIR231_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbPIR.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Clears runFlag before Close so that no further monitor pass does work while the Closing
        /// handler runs.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.runFlag = false;
            this.Close();
        }

        
        /// <summary>
        /// Writes the Configuration tab settings to the module, or to the remote target, and then
        /// reloads them. Var.waitReady decides whether the write happens at all.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {


            // Raised first so tmrRefresh_Tick skips its monitor pass while settings are written.
            // It is cleared on every path out of this method.
            Var.waitFlag = true;


            // When waitReady returns false, nothing is written and the flag is cleared at the end.
            if (Var.waitReady() == true)
            {
                try
                {
                    // Remote configurations are written through the ini comment control, and the
                    // configuration is not reloaded afterwards.
                    if (gIO.isRemote == true)
                    {
                        iniCtrl.ToRemote();
                    }
                    else
                    {
                        byte index = 0;
                        short err = 0;

                        

                        // 0xFF is passed to UpdateModuleConfig as the index argument.
                        index = 0xFF;

                        // WiFi modules (protocol 2) are written through the wifiConfig control.
                        // ConfigID creates wifi only for protocol 2 and ioConfig only for other
                        // protocols.
                        if (gIO.useProtocol == 2)
                            err = wifi.UpdateWiFiConfig();
                        else
                            err = ioConfig.UpdateModuleConfig(ref gIO, index);

                        // A nonzero error clears waitFlag and closes the form.
                        if (err != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                            return;
                        }

                        // Reads the configuration back so that useTT, useFF and useDataFormat
                        // match what was written.
                        LoadConfig();
                    }
                }
                catch (System.Exception ex)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Show type code error");
                }
            }

            // Reached on the success and exception paths; the error path returns after clearing
            // the flag itself.
            Var.waitFlag = false;
        }
        
        /// <summary>
        /// Refreshes useTT and useFF from ioConfig for non-WiFi modules, then derives useDataFormat
        /// from gIO.FF.
        /// </summary>
        private void LoadConfig()
        {
            // ioConfig exists only for protocols other than 2.
            if (!(gIO.useProtocol == 2))
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

            int curProtocol = 0;

            if (gIO.isRemote == true)
                curProtocol = gIO.wantSetProtocol;
            else
                curProtocol = gIO.useProtocol;

            // Only the low two bits of FF are kept. Example: FF = 0x46 gives 2.
            useDataFormat = (short)(gIO.FF & 3);
        }

        /// <summary>
        /// Reloads every section from the module in a fixed order: configuration, alarm settings,
        /// PIR settings, PIR ON time, then the summary view. Load calls it once, after the UI text
        /// and title are set.
        /// </summary>
        public void UIRefresh()
        {
            byte Node = 0;
            byte EchoNumber = 0;

            // Remote modules show the ID and firmware in four hex digits. Example: firmware 0x107
            // shows as Firmware[0107].
            if (gIO.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] " + "[Offline Configuration]";
            }


            if (!(gIO.useProtocol == 2))
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig();

            // The alarm mode and limit, the PIR settings and the ON time are each read with
            // separate commands, so one failed read leaves only its own controls unchanged.
            GetAlarmConfig();
            LoadPIRConfig();
            GetPIROutputOnTime();
            summary.UpdateSummarize();
        }

        
        /// <summary>
        /// Sends the PIR tab settings while monitoring is held off. An exception from parsing or
        /// sending is reported and the flag is still cleared.
        /// </summary>
        private void btnPIROutput_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;

            if (Var.waitReady() == true)
            {
                try
                {
                    // UpdatePIRConfig already reads everything back through LoadPIRConfig.
                    // GetPIROutputOnTime then selects the ON time again with activated cleared.
                    UpdatePIRConfig();
                    GetPIROutputOnTime();
                }
                catch (System.Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Apply settings failed ");
                }
            }

            Var.waitFlag = false;
        }


        /// <summary>
        /// Reads only the PIR ON time index into cboRelayON. A failed read leaves the current
        /// selection as it is.
        /// </summary>
        private void GetPIROutputOnTime()
        {
            // activated is cleared during the read so OnConfigEvent and OnExceptionMessage stay
            // silent for events it raises. It is set again afterwards.
            activated = false;
            short err = 0;
            short val = 0;
            CmdDebug cmdDbg = new CmdDebug("Get");

            err = DIOProtocol.GetPIR_ONDelayTime(gIO, ref cmdDbg, ref val);

            // val is an index into cboRelayON, not a time. A value outside 0 to 15 makes the
            // SelectedIndex setter throw ArgumentOutOfRangeException.
            if (err == 0)
                    cboRelayON.SelectedIndex = val;

            activated = true;
        }

        /// <summary>
        /// Fills the PIR tab from the module: sensitivity and luminance unless the model is PIR231,
        /// then the ON time index, the buzzer and sensor output mode, and the raw ON delay. Each
        /// read is separate, so a failed one leaves only its own controls untouched.
        /// </summary>
        private void LoadPIRConfig()
        {
            short err = -1;
            short val = 0;
            CmdDebug dbg = new CmdDebug("Get");


            // Sensitivity and luminance are read for every model except PIR231. For PIR231 the
            // controls are hidden instead.
            if (uiCtrl.ID.IndexOf("PIR231") < 0)
            {
                // Both values are used directly as combo indexes: sensitivity 0 to 9, and
                // luminance 0 for Disable up to 4 for 1000.
                err = DIOProtocol.Get_PIR_Sensitivity(gIO, ref dbg, ref val);
                if (err == 0)
                    cboSensitivity.SelectedIndex = val;

                val = 0;
                dbg = new CmdDebug("Get");
                err = DIOProtocol.GetPIR_Luminance(gIO, ref dbg, ref val);
                if (err == 0)
                    cboLux.SelectedIndex = val;
            }
            else
            {
                lbSensitivity.Visible = false;
                lbLuminance.Visible = false;
                cboSensitivity.Visible = false;
                cboLux.Visible = false;
                lbux.Visible = false;
            }

            val = 0;
            dbg = new CmdDebug("Get");
            // Same read as GetPIROutputOnTime, but activated stays as it is, so events raised here
            // are shown.
            err = DIOProtocol.GetPIR_ONDelayTime(gIO, ref dbg, ref val);
            if (err == 0)
                cboRelayON.SelectedIndex = val;

           

            val = 0;
            dbg = new CmdDebug("Get");
            err = DIOProtocol.GetPIR_BuzzerMode(gIO, ref dbg, ref val);
            if (err == 0)
            {
                // PIR130 reports the buzzer setting directly as the combo index.
                if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                    cboBuzzer.SelectedIndex = val;
                else
                {
                    // This is the inverse of the packing in UpdatePIRConfig: values 1 and 2 swap
                    // meaning between Modbus (useProtocol > 0) and DCON. A value outside 0 to 3
                    // leaves both combo boxes unchanged.
                    switch (val)
                    {
                        case 0://buzzer off sensor out off
                            cboBuzzer.SelectedIndex = 0;
                            cboSensorOut.SelectedIndex = 0;
                            break;
                        case 1:
                            if (gIO.useProtocol > 0)
                            {
                                cboBuzzer.SelectedIndex = 0;
                                cboSensorOut.SelectedIndex = 1;
                            }
                            else
                            {
                                cboBuzzer.SelectedIndex = 1;
                                cboSensorOut.SelectedIndex = 0;
                            }
                            break;
                        case 2:
                            if (gIO.useProtocol > 0)
                            {
                                cboBuzzer.SelectedIndex = 1;
                                cboSensorOut.SelectedIndex = 0;
                            }
                            else
                            {
                                cboBuzzer.SelectedIndex = 0;
                                cboSensorOut.SelectedIndex = 1;
                            }
                            break;
                        case 3://buzzer on sensor out on
                            cboBuzzer.SelectedIndex = 1;
                            cboSensorOut.SelectedIndex = 1;
                            break;
                    }
                }
            }

            

            

            err = 0;
            val = 0;
            dbg = new CmdDebug("GetONDelayTime");
            // The value is shown unscaled. UpdatePIRConfig parses this same text box and sends it
            // back.
            err = DIOProtocol.GetONDelayTime(gIO, ref dbg, ref val);
            if (err == 0)
            {
                txtOnDelay.Text = val.ToString();
            }
            
        }

        /// <summary>
        /// Writes the ON delay, the ON time index, then sensitivity and luminance if the model has
        /// them, and finally the packed buzzer and sensor output mode, before reading everything
        /// back.
        /// </summary>
        private void UpdatePIRConfig()
        {
            short err = -1;
            short val = 0;
            short sensorOut = 0;
            CmdDebug dbg = new CmdDebug("Set");

            // Empty or non-numeric text throws FormatException, and a value beyond the short range
            // throws OverflowException, before any command is sent.
            val = Convert.ToInt16(txtOnDelay.Text);

            // The result of this write is replaced by the next assignment to err, so only the ON
            // time result decides whether sensitivity and luminance are written.
            err = DIOProtocol.SetONDelayTime(gIO, ref dbg, Convert.ToInt16(txtOnDelay.Text));

            // SelectedIndex is -1 when nothing is selected, and that value is passed on unchanged.
            val = (short)cboRelayON.SelectedIndex;

            dbg = new CmdDebug("Set");
            // Under hardware configuration the ON time is not sent. err is forced to 0 so
            // sensitivity and luminance are still written.
            if (!hardwareConfig)
            {
                
                err = DIOProtocol.SetPIR_ONDelayTime(gIO, ref dbg, val);
            }
            else { err = 0; }

            // On failure an event of grade 8 is raised, which OnConfigEvent shows as a hardware
            // configuration message and logs.
            if (err != 0)
            {
                // err is used as an index into Var.ErrorCodeStr to get the error text.
                EventCenter.OnIOConfigEvent(gIO, 8, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
            }
            else
            {
                // PIR231 has no sensitivity or luminance setting. LoadPIRConfig hides those
                // controls using the same model test.
                if (uiCtrl.ID.IndexOf("PIR231") < 0)
                {
                    val = (short)cboSensitivity.SelectedIndex;
                    err = DIOProtocol.Set_PIR_Sensitivity(gIO, ref dbg, val);

                    val = (short)cboLux.SelectedIndex;
                    dbg = new CmdDebug("Set");
                    err = DIOProtocol.SetPIR_Luminance(gIO, ref dbg, val);
                }
            }


            // Combo index 0 is Disable and 1 is Enable, so val is used as one bit of the packed
            // mode below.
            val = (short)cboBuzzer.SelectedIndex;

            // Sensor output is read only for PIR230 and PIR231. For other models sensorOut stays 0, so
            // the sensor output bit is always sent as off.
            if (uiCtrl.ID.IndexOf("PIR230") >= 0 || uiCtrl.ID.IndexOf("PIR231") >= 0)
            {
                sensorOut = (short)cboSensorOut.SelectedIndex;
            }

            short setBzSentMode = 0;

            // PIR130 has no sensor output setting, so only the buzzer index is sent.
            if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                setBzSentMode = (short)cboBuzzer.SelectedIndex;
            else
            {
                // Modbus and DCON pack the two switches in opposite bit order. Under Modbus the
                // buzzer is bit 1 and sensor output is bit 0. Under DCON it is the reverse.
                // Example: buzzer Enable (1) with sensor output Disable (0) sends 2 under Modbus
                // and 1 under DCON. LoadPIRConfig decodes with the same split, so the two must
                // change together.
                if (gIO.useProtocol > 0)
                    setBzSentMode = (short)(val * 2 + sensorOut);
                else
                    setBzSentMode = (short)(sensorOut * 2 + val);
            }

            dbg = new CmdDebug("Set");
            // The buzzer mode is sent even when an earlier write in this method failed.
            err = DIOProtocol.SetPIR_BuzzerMode(gIO, ref dbg, setBzSentMode);
            // Reading back shows what the module actually holds after the writes.
            LoadPIRConfig();
        }


        /// <summary>
        /// Builds the Configuration tab for the model and protocol. It creates wifi, dipSW, the bit
        /// labels and ioConfig, which LoadConfig, RunMonitor and btnSetting_Click use later. An
        /// exception is raised as "ConfigID failed", and the controls not yet built stay missing.
        /// </summary>
        private void ConfigID()
        {
            // The model test covers PIR130, PIR230 and PIR231. Any other ID builds none of the
            // configuration controls and leaves ioConfig, wifi and dipSW null.
            int i = 0;
            try
            {
               
                if (uiCtrl.ID.IndexOf("PIR130") >= 0 || uiCtrl.ID.IndexOf("PIR230") >= 0 || uiCtrl.ID.IndexOf("PIR231") >= 0)
                {
                    hasWDT = false;
                    supportModuleTypeCode = false;
                    multiTypeCode = false;
                    supportModbusEngineer = true;

                    // WiFi modules hide the ON delay and base controls and have no DIP switch
                    // view.
                    if (gIO.useProtocol == 2)
                    {
                        lbONDelay.Visible = false;
                        txtOnDelay.Visible = false;
                        lbDelayLimit.Visible = false;
                        lbBase.Visible = false;
                        hasDipSW = false;
                        supportDelay = false;
                        supportParity = false;
                        wifi = new wifiConfig(gIO, OfflineFlag);
                        tbConfiguration.Controls.Add(wifi);
                        // Reads the current WiFi settings into the new control right away.
                        wifi.LoadConfig();
                    }
                    else
                    {
                        // The shown base text and hardwareBaseAA both use 160, so keep them equal.
                        lbBase.Text = "Base = Rotary + 160";
                        gIO.hardwareBaseAA = 160;

                        if (gIO.useProtocol != 2)
                        {
                            // The switch view starts just below lbBase. The 10 matches the ten bit
                            // labels created below.
                            dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 10, Color.Red);

                            tbConfiguration.Controls.Add(dipSW);
                            // Right-aligns the switch view on the tab, with the set button lined
                            // up under lbBase.
                            dipSW.Left = tbConfiguration.Width - dipSW.Width;
                            btnSetting.Left = lbBase.Left;

                            if (gIO.useProtocol > 0)
                            {
                                // For PIR130 under Modbus with firmware below 0x107, the DIP
                                // switch and base are hidden. The same test hides the bit labels
                                // below.
                                if (uiCtrl.ID.IndexOf("PIR130") >= 0 && Utility.ToFirmware(gIO.module.Firmware) < 0x107)
                                {
                                    dipSW.Visible = false;
                                    lbBase.Visible = false;
                                }
                            }

                            // Ten labels, 0 to 9, one per switch row; RunMonitor hides 5, 7 and 8
                            // and sets the text of the others.
                            for (i = 0; i < 10; i++)
                            {
                                this.lbBit[i] = new Label();
                                this.tbConfiguration.Controls.Add(this.lbBit[i]);
                                // Each label sits level with its switch, at the position given by
                                // dipSW.SwitchLocation.
                                this.lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
                                this.lbBit[i].Width = 120;
                                this.lbBit[i].Height = 14;
                                this.lbBit[i].BackColor = Color.White;
                                if (gIO.useProtocol > 0)
                                {
                                    if (uiCtrl.ID.IndexOf("PIR130") >= 0 && Utility.ToFirmware(gIO.module.Firmware) < 0x107)
                                    {
                                        this.lbBit[i].Visible = false;
                                    }
                                }
                            }
                        }
                        supportDelay = true;
                        supportParity = true;

                        // Parity and delay settings are on for every non-WiFi PIR module; module
                        // type code settings are off.
                        ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay
                            , supportModbusEngineer, supportModuleTypeCode);
                        tabAI.TabPages[0].Controls.Add(ioConfig);

					
                    }

                    // Replaces the 256-entry array with a single entry holding 32.
                    supportChannelTypeCode = new byte[1];
                    supportChannelTypeCode[0] = 32;
                }

                // Remote configurations, and slotted modules without ru87K, show an ini comment
                // control instead of the DIP switch view.
                if ((gIO.isRemote == true || gIO.slotLocate >= 0) && gIO.module.ru87K == false)
                {
                    // Bit labels from labelCnt that were never created are skipped by the null
                    // check.
                    this.lbBase.Visible = false;
                    for (i = 0; i < labelCnt; i++)
                        if (this.lbBit[i] != null)
                            this.lbBit[i].Visible = false;
                    if (dipSW != null)
                        dipSW.Visible = false;

                    iniCtrl = new iniComment(gIO);
                    tabAI.TabPages[0].Controls.Add(iniCtrl);
                    // Placed above the set button, with the button widened to match it.
                    iniCtrl.Location =
                        new Point(btnSetting.Left, btnSetting.Top - btnSetting.Height - 10);
                    btnSetting.Width = iniCtrl.Width;
                    btnSetting.Text = "Write Configurations to I/O Module";
                }
                else
                    btnSetting.Text = "Set";

            }
            catch (System.Exception ex)
            {
                // The remaining steps after the failing one are skipped.
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// One monitor pass covers the DIP switch view, temperatures, alarm indicator, and DIO and
        /// relay status. gIO.updateFinished is false during the pass; timer1_Tick and
        /// frmPIR231_Closing finish shutdown only when it is true. The return value is the elapsed
        /// ticks since the last started pass.
        /// </summary>
        public uint RunMonitor()
        {
            short[] doVal = new short[uiCtrl.DOCh];
            short index = 0;
            short err;
            int i, j;

            // Texts for switches 0 to 4 when on. The entries from 5 onward are not read by the
            // loop below.
            string[] dstrFF = new string[]{ "DCON",
		                                    "Software Configuration",
		                                    "AA = Base + 16",
		                                    "INIT True",
		                                    "Dust",
                                            "Sensitivity",
                                            "Sensitivity",
		                                    "ON Time Control",
		                                    "ON Time Control",
		                                    "ON Time Control"};
            // Texts for switches 0 to 4 when off, paired by position with dstrFF.
            string[] strFF = new string[]{ "Modbus RTU",
		                                    "Hardware Configuration",
		                                    "AA = Base",
		                                    "INIT False",
		                                    "Dawn",
                                            "MSB",
                                            "LSB",
		                                    "MSB",
		                                    "-",
		                                    "LSB"};
	
            bool preconfig = false;

            // With runFlag false the pass only marks gIO.updateFinished and returns. startLoopTime
            // is then not refreshed, so the return value counts from the last pass that ran.
            if (runFlag)
            {
                try
                {
                    startLoopTime = gIO.GetTicks();
                    // Cleared before any device traffic so that the shutdown paths wait for the
                    // pass to end.
                    gIO.updateFinished = false;

                    // The DIP view runs when the DIP switch control exists, unless the module is
                    // both remote and offline.
                    if ((gIO.isRemote == false || gIO.isOffline == false) && dipSW != null)
                    {
                        // index marks the step reported in the status bar if a step throws: 0 in
                        // the DIP view, 5 in the reads.
                        index = 0;

                        // hardwareConfig, hardwareAddress and the other reference arguments are
                        // updated here each pass from the current switch state.
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref preconfig);

                        // Under hardware configuration the ON time comes from switches 7 to 9. The
                        // combo box is locked, and UpdatePIRConfig does not send it.
                        if(hardwareConfig==true)
                            cboRelayON.Enabled = false;
                        else
                            cboRelayON.Enabled = true;

                        // Eight ON times selected by switches 7 to 9. Each entry also appears in
                        // the cboRelayON list.
                        short[] onTimeSec = new short[] { 6, 16, 33, 66, 131, 262, 524, 1049 };
                        string[] sensitivityName = new string[] { "Maximum", "High", "Low", "Minimum" };
                        short sensitivityIndex;
                        short onTimeIndex;

                        // Switches 5, 7 and 8 get no label of their own. Their meaning is shown
                        // combined on labels 6 and 9.
                        lbBit[5].Visible = false;
                        lbBit[7].Visible = false;
                        lbBit[8].Visible = false;

                        // Switches 0 to 4 each take the dstrFF text when on (1) and the strFF text
                        // otherwise. The two arrays are paired by switch number.
                        for (i = 0; i < 5; i++)
                        {
                            if (dipArray[i] == 1)
                                lbBit[i].Text = dstrFF[i];
                            else
                                lbBit[i].Text = strFF[i];
                        }

                        // Switches 5 and 6 form a two-bit number, with switch 5 as the high bit.
                        // Example: switch 5 on and switch 6 off give 2, "Low Sensitivity". A
                        // dipArray entry other than 0 or 1 indexes outside sensitivityName; the
                        // exception is caught below and shown in the status bar.
                        sensitivityIndex = (short)(dipArray[6] + dipArray[5] * 2);
                        lbBit[6].Text = sensitivityName[sensitivityIndex] + " Sensitivity";

                        // Switches 7, 8 and 9 form a three-bit number, with switch 7 as the high
                        // bit. It selects one of the eight onTimeSec entries. Example: 1, 0, 1
                        // gives 5, "ON Time 262 Sec".
                        onTimeIndex = (short)(dipArray[9] + dipArray[8] * 2 + dipArray[7] * 4);
                        lbBit[9].Text = "ON Time " + onTimeSec[onTimeIndex].ToString() + " Sec";
                    }

                    // From here on a thrown exception is reported as step 5, so the status bar
                    // shows which half of the pass failed.
                    index = 5;

                    // Temperatures first, then the alarm indicator, then DIO and relay status. One
                    // exception stops the remaining reads of this pass.
                    ReadAI();
                    getDOAlarmON();
                    GetAlarmDIOStatus();
                    // Blocks the calling thread for 20 ms at the end of each successful pass.
                    Thread.Sleep(20);
                }
                catch (System.Exception e)
                {
                    // The exception ends the pass, but updateFinished and the loop time below are
                    // still set.
                    statusBar.Text = "RunMonitor Exception at step  " + index.ToString() + "  " + e.Message;

                }

                // tmrRefresh_Tick reads this to size the next interval.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            // Set even when runFlag is false, so a pass that did nothing still counts as the first
            // update.
            gIO.hasFinishFirstUpdate = true;

            // Elapsed ticks since startLoopTime, cast to uint.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }


        

        #region DataAcquisition
        /// <summary>
        /// Reads the Celsius and Fahrenheit channels in turn. Each failed read shows "Error" in its
        /// own box, and the other read still runs.
        /// </summary>
        private void ReadAI()
        {
            short err = -1;
            short chStatus = 0;

            float valueT = 0;
            short channelOffDelay = 0;
            CmdDebug cmd = new CmdDebug("ReadAI");

            // chStatus is 0 and 14 is passed as a fixed argument; the reading comes back in
            // valueT.
            err = AIProtocol.ReadAI(gIO, ref cmd, ChTempC, chStatus, 14, ref valueT, ref channelOffDelay);

            if (err == 0)
            {
                // Under Modbus the reading arrives in hundredths of a degree, so 2534 shows as
                // 25.34. DCON returns degrees directly.
                if (gIO.useProtocol > 0) txtAITempC.Text = Utility.Float2Str((float)valueT / 100, 3, 2);
                else txtAITempC.Text = Utility.Float2Str((float)valueT, 3, 2);
            }
            else
            {
                txtAITempC.Text = "Error";
            }

            // cmd and valueT are reused from the Celsius read, and valueT is overwritten on
            // success.
            err = AIProtocol.ReadAI(gIO, ref cmd, ChTempF, chStatus, 14, ref valueT, ref channelOffDelay);

            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAITempF.Text = Utility.Float2Str((float)valueT / 100, 3, 2);
                else txtAITempF.Text = Utility.Float2Str((float)valueT, 3, 2);
            }
            else
            {

                txtAITempF.Text = "Error";
            }
        }
        
        #endregion

        





        #region Alarm
        /// <summary>
        /// Sends the alarm mode and high limit only if waitReady succeeds. The flag is cleared
        /// afterwards in either case.
        /// </summary>
        private void btnSetAlarm_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Sends the alarm mode first, then the high limit from txtHLimitTempC, then reads both
        /// back through GetAlarmConfig. The results of the two sends are not checked.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float highAlarm = 0;
            float lowAlarm = 0;
            short mode = 0;
            short err = 0;
            // Indexed by cboModeTempC.SelectedIndex, whose items are Disable, Momentary and Latch.
            // Index 0 goes to DisableAI_Alarm, so only "M" and "L" are ever sent.
            string[] alarmMode = new string[] { "D", "M", "L" };
            err = -1;
            CmdDebug cmd = new CmdDebug("");

            int index = 0;

            // Index 0 disables the alarm; 1 and 2 enable it with the matching alarmMode letter.
            mode = (short)cboModeTempC.SelectedIndex;

            if (mode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_Alarm(gIO, ref cmd, -1, -1); //disable alarm
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableSimpleAI_Alarm(gIO, ref cmd, alarmMode[mode]);
            }


            // The text box value is read as a float and scaled for Modbus below before it is sent.
            highAlarm = Utility.Str2Float(txtHLimitTempC.Text);

            // Modbus keeps the limit in hundredths, so 30.5 is sent as 3050. GetAlarmConfig
            // divides by 100 on read, so the two scalings must match.
            if (gIO.useProtocol > 0) highAlarm *= 100;

            cmd = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmd, -1, 14, 1, highAlarm);

            // The read-back replaces the text box and combo with what the module reports.
            GetAlarmConfig();
        }

        /// <summary>
        /// Reads the high limit into txtHLimitTempC and the alarm mode into cboModeTempC. A failed
        /// read leaves its control unchanged.
        /// </summary>
        public short GetAlarmConfig()
        {
            short err = 0;
            uint ts = 0;
            byte[] alarm = new byte[7];
            float highAlarm = 0;
            float lowAlarm = 0;
            short mode = 0;
            CmdDebug cmd = new CmdDebug("");
            bool hasAlarmMode = false;

            int index = 0;

            


			
            cmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // -1 and 1 are passed as fixed arguments; the limit comes back in highAlarm.
            err = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmd, -1, 1, ref highAlarm);
            if (err == 0)
            {
                // Inverse of the ×100 scaling in UpdateAlarmConfig.
                if (gIO.useProtocol > 0) highAlarm /= 100;
                txtHLimitTempC.Text = highAlarm.ToString();
            }

            short alarmMode = 0;
            short channelOffDelay = 0;

            cmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetSimpleAI_AlarmConfig(gIO, ref cmd, ref mode, ref alarmMode, ref channelOffDelay);

            if (err == 0)
            {
                // The mode is an index into cboModeTempC, where 0 means the alarm is disabled.
                cboModeTempC.SelectedIndex = mode;

                if (mode != 0)
                    hasAlarmMode = true;
            }
            // Returns the result of the mode read. The limit read result was overwritten.
            return err;
        }

        /// <summary>
        /// Updates the temperature high alarm indicator from the alarm state reported by the
        /// module, with activated cleared during the read.
        /// </summary>
        private void getDOAlarmON()
        {
            short err = 0;
            short index = 0;
            uint tickstamp = 0;
            uint doBit = 0;
            byte[] hon = new byte[2];
            byte[] lon = new byte[2];
            short alarmStyle = 0;

            CmdDebug cmd = new CmdDebug("GetAIAlarmON_HiLo");
            activated = false;

            // The return value is compared with 0 before hon is used.
            alarmStyle = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd, -1, ref tickstamp, ref doBit, hon, lon);

            if (alarmStyle == 0)
            {
                // Only the high alarm of the temperature channel (ChTempC, index 0) is shown. An
                // alarmStyle other than 0 leaves the indicator as it was.
                if (hon[ChTempC] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }
            }
            // Set again whatever the read returned.
            activated = true;
        }

        /// <summary>
        /// Reads the DIO bits and the relay state, and sets the PIR and AC input labels and the
        /// relay check box. The return value is the result of the DIO status read.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            // The order matches the DIO bits: onOff[0] drives the PIR label, onOff[1] AC input 0
            // and onOff[2] AC input 1. The loop below runs up to diCh, so diCh must not exceed
            // these three labels.
            Label[] lb = { lbPIRStatus, lbACStatus0, lbACStatus1 };
            short err = 0;
            short ticks = 0;
            short DIOStatus = 0;
            byte Ch = 0;
            short DOStatus = 0;
            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");
            // One entry per DI channel, filled from the low bits of DIOStatus.
            byte[] onOff = new byte[gIO.module.diCh];

            // toBinary runs on the value returned by this read before err is checked; the labels
            // are updated only when err is 0.
            err = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref ticks, ref DOStatus, ref DIOStatus);
            Utility.toBinary((ushort)DIOStatus, gIO.module.diCh, onOff);

            if (err == 0)
            {
                short pirRelayOn = 0;
                cmd = new CmdDebug("PIR_High_AlarmON");
                // Reports whether the temperature alarm is holding the relay on. Its error result
                // is not tested.
                short pirErr = AIProtocol.GetPIR_High_AlarmON(gIO, ref cmd, ref pirRelayOn);
                


                // DOStatus 0 means the relay is off. When it is on, the text names the cause: the
                // PIR input, the temperature alarm reported by GetPIR_High_AlarmON, or both. If no
                // case matches, the text keeps its previous value.
                if (DOStatus == 0)
                {
                    ckPirRelay0.Checked = false;
                    ckPirRelay0.Text = "Relay OFF";
                }
                else
                {
                    ckPirRelay0.Checked = true;
                    if (DIOStatus == 1 && pirRelayOn == 0)
                        ckPirRelay0.Text = "Relay ON [PIR]";
                    else if (DIOStatus == 0 && pirRelayOn == 1)
                        ckPirRelay0.Text = "Relay ON [Temperature]";
                    else if (DIOStatus == 1 && pirRelayOn == 1)
                        ckPirRelay0.Text = "Relay ON [PIR + Temperature]";
                }

                // Each channel shows "ON" when its bit is 1 and "OFF" otherwise. Example:
                // DIOStatus 5 with three channels sets the PIR label and AC input 1 to ON and AC
                // input 0 to OFF.
                for (Ch = 0; Ch < gIO.module.diCh; Ch++)
                {
                    if (onOff[Ch] == 1)
                    {
                        lb[Ch].Text = "ON";
                    }
                    else
                    {
                        lb[Ch].Text = "OFF";
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Paints straight onto the picture box surface with CreateGraphics. The paint is not kept,
        /// so a repaint of the box clears it until the next monitor pass draws it again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            // Both branches fill the whole box with an ellipse and differ only in the color taken
            // from Var.
            if (onStatus == true)
            {
                System.Drawing.SolidBrush yellowBrush = new System.Drawing.SolidBrush(
                    System.Drawing.Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                System.Drawing.Graphics formGraphics = pBox.CreateGraphics();
				formGraphics.FillEllipse(yellowBrush, new System.Drawing.Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                System.Drawing.SolidBrush yellowBrush = new System.Drawing.SolidBrush(
                    System.Drawing.Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                System.Drawing.Graphics formGraphics = pBox.CreateGraphics();
                formGraphics.FillEllipse(yellowBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Clears the temperature high alarm latch on the module if waitReady succeeds. The result
        /// is not shown.
        /// </summary>
        private void btnHClearTemperature_Click(object sender, System.EventArgs e)
        {
            short err = 0;

            Var.waitFlag = true;

            if (Var.waitReady() == true)
            {
                CmdDebug cmd = new CmdDebug("");
                cmd = new CmdDebug("Clear_Temperature_High_Latch");
                // 1 and ChTempC select what is cleared.
                err = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 1, ChTempC);
            }
            Var.waitFlag = false;
        }

        #endregion
        
        /// <summary>
        /// Rebuilds the summary view from the module state.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }
        
        /// <summary>
        /// Saves the I/O summary through gIO.
        /// </summary>
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }
        
        /// <summary>
        /// Completes a shutdown that frmPIR231_Closing deferred while a pass was running. Until
        /// gIO.updateFinished is true each tick only counts.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;

            // Like frmPIR231_Closing, this acts only once the current pass has finished. It then
            // saves the debug pools, marks the form as able to shut down, and stops timer1.
            if (gIO.updateFinished == true)
            {
                // gIO.quit is set here and in the Closing path under the same condition.
                gIO.quit = true;
                runFlag = false;

                // Debug pools are saved only when Utility.Debug is on: the Modbus pool for
                // useProtocol 1 or more, the DCON pool below 1.
                if (Utility.Debug == true)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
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
                // Disabling the timer stops further ticks, so this block runs at most once per
                // enable.
                timer1.Enabled = false;
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote == true)
            {
            }
        }

        /// <summary>
        /// Only DCON (useProtocol &lt; 1) writes a file. It overwrites the parameter-named .ini in
        /// Document.searchResultPath with [SYSTEM], [COMMENTS], a TOTAL count in hex (26 commands
        /// give TOTAL=1A), then one title=command line per entry.
        /// </summary>
        public void SaveOffCmd()
        {
            // Modbus and WiFi modules write nothing.
            if (gIO.useProtocol < 1)
            {

                string filePath = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                // The file name is built from the module's I/O parameter string and is written
                // into Document.searchResultPath.
                Log saveCmd = new Log(filePath, fileName);

                saveCmd.OpenOverwrite("[SYSTEM]");

                System.Collections.Generic.List<string> strList = new System.Collections.Generic.List<string>();

                strList.Add("[COMMENTS]");
                foreach (string com in OffLineIO.INIComment)
                    strList.Add(com);


                // The count is written in hex without padding. Example: 10 commands give TOTAL=A.
                strList.Add(string.Format("TOTAL={0}", string.Format("{0:X}", gIO.offlineCmdList.Count)));
                int i = 0;
                foreach (string str in gIO.offlineCmdList)
                {
  
                    // Titles and commands are paired by position, so offlineTitleList needs at
                    // least as many entries as offlineCmdList.
                    strList.Add(String.Format("{0}={1}", gIO.offlineTitleList[i], str));
                    i++;
                }


                // Replaces the file body with the collected lines after the [SYSTEM] header.
                saveCmd.Overwrite(strList);
            }
        }



        #region Event
        /// <summary>
        /// Shows the message in the status bar without logging it.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>
        /// Shown only while activated is true.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // The source text is passed as the message box body and msg as its caption.
            if (activated == true)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Ignored until the form is activated, and while activated is cleared around device reads.
        /// Grades 0 and 4 go to the status bar, and are logged unless the title is a range or host
        /// WDT message; grade 0 also refreshes the summary. Grade 2 closes the form. Grade 6 and
        /// unlisted grades do nothing.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // The grade chooses between a status bar update, a log entry, a message box and
            // closing the form.
            if (activated == true)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // These three titles still reach the status bar but are not written to the
                        // event log.
                        if (title.IndexOf("Analog Input Under Range") >= 0 ||
	                        title.IndexOf("Analog Input Exceed Range") >= 0 || 
	                        title.IndexOf("Host WDT Timeout") >= 0)
                        {

                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0)
                            summary.UpdateSummarize();

                        statusBar.Text = title + "==>" + message;
                        // Lets the status bar repaint before the handler returns.
                        Application.DoEvents();
                        break;
                    // Grades 1 and 20 show the event's own message with its title before logging.
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Logs the event, shows the communication configuration message, and then
                    // stops monitoring and closes the form.
                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    // Logs first and then shows the communication configuration error text, but
                    // the form stays open.
                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    // Grades 5, 7 and 8 each show a fixed text from Var, captioned with the event
                    // title, then log the event.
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

        /// <summary>
        /// Restores and focuses the window. gotFocus is set only after five calls, after a mouse
        /// move over the form, or when Var.ui_activated is set; Var.ui_activated is cleared once
        /// used.
        /// </summary>
        public void UI_Activated()
        {
            // A minimized or maximized window is shown and returned to normal before it is
            // activated.
            if (base.WindowState != FormWindowState.Normal)
            {
                base.Show();
                base.WindowState = FormWindowState.Normal;
            }

            base.Activate();
            base.Focus();

            // Counts every call; the fifth and later calls satisfy the focus test on their own.
            updateCount++;

            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;

            }
        }
        #endregion

        /// <summary>
        /// Polling is skipped while a button handler holds Var.waitFlag, so monitor reads are not
        /// sent while a set command is in progress.
        /// </summary>
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            // Var.canUpdate is cleared on every tick that is not held off by waitFlag, even when
            // gIO.stopUpdate skips the pass.
            if (Var.waitFlag == false)
            {
                Var.canUpdate = false;

                if (gIO.stopUpdate == false)//because of reboot will delete files
                {
                    RunMonitor();

                    // Interval is in milliseconds, so the next tick waits the last loop time plus
                    // 100. Example: a 350 ms loop gives a 450 ms interval.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    // oneLoopTime plus 100 is stored in Var.maxLooptime and cast to int for the
                    // interval.
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Lays out the set button and window, loads the UI text, sets the title, then reads all
        /// settings from the module. For remote modules the set button moves onto the form beside
        /// Exit, with the ini comment control to its right.
        /// </summary>
        private void frmPIR231_Load(object sender, System.EventArgs e)
        {
            int[] lbTop = { 30, 70, 110, 150 };
            int[] lbHeightAI = { 40, 60, 80, 100, 120, 140, 160, 180, 200, 220 };
            int lbHAI = 488;


            try
            {
                // Only modules without ru87K that are remote move the set button onto the form;
                // every other case keeps it on the Configuration tab, near the bottom right
                // corner.
                if (gIO.module.ru87K == false)
                {
                    if (gIO.isRemote == true)
                    {
                        // The button is taken out of the tab's controls before it is added to the
                        // form, because a control has only one parent.
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        // Lets the ini control size itself against the moved button.
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                    {
                        btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                }
                else
                {
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }

                // Matches the set button height to Exit before the window size is computed.
                btnSetting.Height = btnExit.Height; 
                // The window size follows the Exit button and status bar, plus margins of 55 and
                // 35.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 55;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

                // The UI text is collected from the controls, saved once as English if needed,
                // then loaded back onto the controls.
                uiCtrl.GetUIText();
                // The UI text is saved in English once per module, tracked by LangSaved.
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

                uiCtrl.LoadUIText();

                // An exception in any of the steps above skips the rest of them. The title and
                // UIRefresh below still run.
                LoadConfig();
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at Form Load");
            }

            string titlePrefix = string.Empty;

            // WiFi modules prefix the title with the IP address and TCP port in brackets.
            if (gIO.useProtocol == 2) titlePrefix = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";

            if (gIO.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] " + "[Offline Configuration]";
            }
            else if (gIO.isOffline == true && gIO.isRemote == false)
            {
                this.Text = uiCtrl.ID + " " + "[Offline Configuration]";
            }
            else
            {
                this.Text = titlePrefix + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }
            // Opens on the Configuration tab.
            tabAI.SelectedIndex = 0;
            UIRefresh();
            summary.UpdateSummarize();
            // Polling starts only when doModel is set. The first tick waits 2000 ms; later
            // intervals follow the loop time.
            if (gIO.doModel == true)
            {
                // The interval is set just after the timer is enabled, so the first tick follows
                // the 2000 ms interval.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }
        
        /// <summary>
        /// Any mouse movement over the form counts toward the UI_Activated focus test.
        /// </summary>
        private void frmPIR231_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }
        /// <summary>
        /// Runs once per form. runFlag is set before the first RunMonitor call, because RunMonitor
        /// does nothing while runFlag is false.
        /// </summary>
        private void frmPIR231_Activated(object sender, System.EventArgs e)
        {
            // Later activations, such as returning to this window, do nothing here.
            if (frmActivated == false)
            {
                // Raises the UI activation event for this module before monitoring starts.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;

                // The first pass runs at once, ahead of the first tmrRefresh tick.
                RunMonitor();
            }
        }

        /// <summary>
        /// e.Cancel is never set, so the form always closes. Cleanup runs here only when no monitor
        /// pass is in progress; otherwise timer1 is enabled to finish it.
        /// </summary>
        private void frmPIR231_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cleared first so no later tick starts a new monitor pass.
            runFlag = false;

            // Cleared so that the next opening of a form for this module starts from a fresh first
            // update.
            gIO.hasFinishFirstUpdate = false;

            Thread.Sleep(100);

            waitTicks++;

            // Same test and the same steps as timer1_Tick, with the event handlers also removed
            // here.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;

                if (Utility.Debug == true)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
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

                // The handlers added in the constructor are removed only on this path.
                if (gIO.updateFinished == true)
                {
                    // These flags match the ones timer1_Tick sets when it completes a deferred
                    // shutdown.
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;

                    // A new delegate removes the old subscription because delegates compare by
                    // target and method. Removing a handler that was never added does nothing.
                    EventCenter.ProtocolChangedEvent -=
                        new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

                    // Only doModel modules subscribed these two handlers in the constructor, so
                    // the same test guards their removal.
                    if (gIO.doModel == true)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }

                }
            }
            else
                timer1.Enabled = true;
        }

    }
}
