/*
 * Builds the form for an air-quality sensor module and connects it to the shared CIO connection.
 * The constructor records the assembly name and version and hooks event-center handlers. It then
 * calls ConfigID, which picks channel indices from the module ID, hides the CO or CO2 controls the
 * model lacks, and mounts the configuration, watchdog and logger panels. Digital outputs pass both
 * ways through the shared doBit array and activated flag: GetAlarmDIOStatus reads the output word
 * into doBit and the DO check boxes, and WriteDOBit sends a changed box back to the module.
 * Offline, WriteDOBit also keeps the word in OffLineDO, and GetAlarmDIOStatus reads it back from
 * there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using System.Reflection;



namespace LANNOTRA
{
    public partial class frm102x : System.Windows.Forms.Form
    {
        public bool updateFinished = true;	//防止頻繁下指令
        double startLoopTime = 0;
        public bool canShutdown = false;

        /// <summary>
        /// Connection passed in by the caller. The constructor overwrites its isOffline flag, and
        /// every panel built in ConfigID receives this same instance.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Panels created in ConfigID. Which of ioConfig, wifiCtrl, ble and dipSW get created
        /// depends on the module ID and protocol, so any of them can remain null.
        /// </summary>
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private logCtrl log;
        private wifiConfig wifiCtrl;
        private bleCtrl ble;
        private iniComment iniCtrl;
        private dipSwCtrl dipSW;
        /// <summary>
        /// Supplies ID, the module ID string that ConfigID branches on, and DOCh, the output
        /// channel count that both DO methods loop over.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.Label lbTimeSec;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.CheckBox ckHCO;
        private System.Windows.Forms.Label lbCOppm;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnLClearHumid;
        private System.Windows.Forms.TextBox txtAIDewF;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAITempF;
        private System.Windows.Forms.Button btnHClearHumid;
        private System.Windows.Forms.Button btnLClearDewC;
        private System.Windows.Forms.Button btnLClearDewF;
        private System.Windows.Forms.Button btnHClearDewF;
        private System.Windows.Forms.Button btnHClearDewC;
        private System.Windows.Forms.Button btnLClearTempF;
        private System.Windows.Forms.Button btnHClearTempF;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.Button btnLClearTempC;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Button btnHClearTempC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbDegree;
        private System.Windows.Forms.Button btnPM_Up_Offset;
        private System.Windows.Forms.Button btnPM_Down_Offset;
        private System.Windows.Forms.TextBox txtPMOffset;
        private System.Windows.Forms.Button btnCO_Up_Offset;
        private System.Windows.Forms.Button btnCO2_Up_Offset;
        private System.Windows.Forms.Button btnCO_Down_Offset;
        private System.Windows.Forms.Button btnCO2_Down_Offset;
        private System.Windows.Forms.TextBox txtCOOffset;
        private System.Windows.Forms.TextBox txtCO2Offset;
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Label lbCO;
        private System.Windows.Forms.TextBox txtAICO;
        private System.Windows.Forms.Label lbCO2;
        private System.Windows.Forms.TextBox txtAICO2;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.TextBox txtAIPM25;
        private System.Windows.Forms.Button btnHClearPM;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM25;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbCO2ppm;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lbPM25Alarm;
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDewC;
        private System.Windows.Forms.ComboBox cboModeCO2;
        private System.Windows.Forms.TextBox txtHLimitCO2;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.ComboBox cboModePM25;
        private System.Windows.Forms.TextBox txtHLimitPM25;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        private System.Windows.Forms.CheckBox cKDO0;
        private System.Windows.Forms.Label lbDO;
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbLogger;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbSec;

        private System.Windows.Forms.Timer timer1;

        private System.Windows.Forms.Label lbPM10;
        private System.Windows.Forms.TextBox txtAIPM10;
        private System.Windows.Forms.Label lbPM1;
        private System.Windows.Forms.TextBox txtAIPM1;
        private System.Windows.Forms.Label lbPMCnt5;
        private System.Windows.Forms.TextBox txtpCnt5;
        private System.Windows.Forms.Label lbPMCnt4;
        private System.Windows.Forms.TextBox txtpCnt4;
        private System.Windows.Forms.Label lbPMCnt3;
        private System.Windows.Forms.TextBox txtpCnt3;
        private System.Windows.Forms.Label lbPMCnt2;
        private System.Windows.Forms.TextBox txtpCnt2;
        private System.Windows.Forms.Label lbPMCnt1;
        private System.Windows.Forms.TextBox txtpCnt1;
        private System.Windows.Forms.Label lbPMCnt0;
        private System.Windows.Forms.TextBox txtpCnt0;
        private System.Windows.Forms.Button btnPM10_Up_Offset;
        private System.Windows.Forms.Button btnPM10_Down_Offset;
        private System.Windows.Forms.TextBox txtPM10Offset;
        private System.Windows.Forms.Button btnPM1_Up_Offset;
        private System.Windows.Forms.Button btnPM1_Down_Offset;
        private System.Windows.Forms.TextBox txtPM1Offset;
        private System.Windows.Forms.CheckBox cKDO3;
        private System.Windows.Forms.CheckBox cKDO2;
        private System.Windows.Forms.CheckBox cKDO1;
        private System.Windows.Forms.Button btnHClearCnt5;
        private System.Windows.Forms.Button btnHClearCnt4;
        private System.Windows.Forms.Button btnHClearCnt3;
        private System.Windows.Forms.Button btnHClearCnt2;
        private System.Windows.Forms.Button btnHClearCnt1;
        private System.Windows.Forms.Button btnHClearCnt0;
        private System.Windows.Forms.Button btnHClearPM10;
        private System.Windows.Forms.Button btnHClearPM1;
        private System.Windows.Forms.CheckBox ckHPMCnt5;
        private System.Windows.Forms.ComboBox cboModePMCnt5;
        private System.Windows.Forms.TextBox txtHLimitPMCnt5;
        private System.Windows.Forms.CheckBox ckHPMCnt4;
        private System.Windows.Forms.ComboBox cboModePMCnt4;
        private System.Windows.Forms.TextBox txtHLimitPMCnt4;
        private System.Windows.Forms.CheckBox ckHPMCnt3;
        private System.Windows.Forms.ComboBox cboModePMCnt3;
        private System.Windows.Forms.TextBox txtHLimitPMCnt3;
        private System.Windows.Forms.CheckBox ckHPMCnt2;
        private System.Windows.Forms.ComboBox cboModePMCnt2;
        private System.Windows.Forms.TextBox txtHLimitPMCnt2;
        private System.Windows.Forms.CheckBox ckHPMCnt1;
        private System.Windows.Forms.ComboBox cboModePMCnt1;
        private System.Windows.Forms.TextBox txtHLimitPMCnt1;
        private System.Windows.Forms.CheckBox ckHPMCnt0;
        private System.Windows.Forms.ComboBox cboModePMCnt0;
        private System.Windows.Forms.TextBox txtHLimitPMCnt0;
        private System.Windows.Forms.CheckBox ckHPM10;
        private System.Windows.Forms.Label lbPM10Alarm;
        private System.Windows.Forms.ComboBox cboModePM10;
        private System.Windows.Forms.TextBox txtHLimitPM10;
        private System.Windows.Forms.CheckBox ckHPM1;
        private System.Windows.Forms.Label lbPM1Alarm;
        private System.Windows.Forms.ComboBox cboModePM1;
        private System.Windows.Forms.TextBox txtHLimitPM1;
        private System.Windows.Forms.Label lbPMAlarmCnt5;
        private System.Windows.Forms.Label lbPMAlarmCnt4;
        private System.Windows.Forms.Label lbPMAlarmCnt3;
        private System.Windows.Forms.Label lbPMAlarmCnt2;
        private System.Windows.Forms.Label lbPMAlarmCnt1;
        private System.Windows.Forms.Label lbPMAlarmCnt0;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.PictureBox lbHAlarmDewF;
        private System.Windows.Forms.PictureBox lbHAlarmDewC;
        private System.Windows.Forms.PictureBox lbHAlarmTempF;
        private System.Windows.Forms.PictureBox lbHAlarmTempC;
        private System.Windows.Forms.PictureBox lbHAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmTempF;
        private System.Windows.Forms.PictureBox lbLAlarmDewF;
        private System.Windows.Forms.PictureBox lbLAlarmTempC;
        private System.Windows.Forms.PictureBox lbLAlarmDewC;
        private System.Windows.Forms.PictureBox lbHAlarmCnt5;
        private System.Windows.Forms.PictureBox lbHAlarmCnt0;
        private System.Windows.Forms.PictureBox lbHAlarmCnt2;
        private System.Windows.Forms.PictureBox lbHAlarmCnt4;
        private System.Windows.Forms.PictureBox lbHAlarmCnt1;
        private System.Windows.Forms.PictureBox lbHAlarmCnt3;
        private System.Windows.Forms.PictureBox lbHAlarmCO;
        private System.Windows.Forms.PictureBox lbHAlarmPM25;
        private System.Windows.Forms.PictureBox lbHAlarmPM10;
        private System.Windows.Forms.PictureBox lbHAlarmCO2;
        private System.Windows.Forms.PictureBox lbHAlarmPM1;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox picPM;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Channel indices into the module's analog data. These defaults give the full layout with
        /// CO at 0 and CO2 at 1. ConfigID shifts the indices down for IDs that lack one or both
        /// gases; for example, with neither gas PM2.5 moves from 2 to 0.
        /// </summary>
        short ChCO = 0;  //CO
        short ChCO2 = 1;  //CO2
        short ChPM25 = 2; //PM25
        short ChHumid = 3;  //濕度
        short ChTempC = 4;  //溫度
        short ChTempF = 5;  //溫度
        short ChDewC = 6;  //露點
        short ChDewF = 7;  //露點
        short ChPM1 = 8; //PM1 
        short ChPM10 = 9; //PM10
        short ChPCnt0 = 10; //Particle>0.3um
        short ChPCnt1 = 11; //Particle>0.5um
        short ChPCnt2 = 12; //Particle>1.0
        short ChPCnt3 = 13; //Particle>2.5um
        short ChPCnt4 = 14; //Particle>5.0um
        short ChPCnt5 = 15; //Particle>10.0um        
        /// <summary>
        /// ConfigID never reassigns this index, so it stays 2 for every ID.
        /// </summary>
        short ChTVOC = 2;  //TVOC
        public bool gotFocus = false;

        byte useTT = 0;		//1:除數為10   T
        byte useFF = 0;		//1 除數為100  F
        bool hasWDT = false;
        bool multiTypeCode = false;

        short useDataFormat = 0; //0:2'sComplement 1:OffsetBinary 2.Signed magnitude

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        bool frmActivated = false;

        /// <summary>
        /// The constructor clears this flag, and only GetAlarmDIOStatus sets it again. Because
        /// WriteDOBit does nothing while the flag is false, check-box changes made during a read
        /// are not written back to the module.
        /// </summary>
        bool activated = false; //ready to get or put i/o data
        bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's ifOffline argument, handed to every panel that ConfigID
        /// creates.
        /// </summary>
        bool OfflineFlag = false;
        bool supportParity = true;
        bool supportDelay = true;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = true;
        bool editable = false;
        /// <summary>
        /// Output word used in offline mode. WriteDOBit stores the composed value here, and
        /// GetAlarmDIOStatus reads it in place of a protocol call.
        /// </summary>
        uint OffLineDO = 0;
        /// <summary>
        /// Holds one 0/1 entry per DO channel. It has four entries, like the check-box arrays in
        /// both DO methods, so uiCtrl.DOCh must not exceed 4.
        /// </summary>
        byte[] doBit = new byte[4];
        ushort powerONValue = 0;
        ushort safeValue = 0;

        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];
        /// <summary>
        /// Has ten slots, but ConfigID fills only the first four. It does so as DIP-switch labels,
        /// and only for CL IDs on a non-TCP protocol.
        /// </summary>
        Label[] lbBit = new Label[10];

        private System.ComponentModel.IContainer components = null;

        bool hasDipSW = true;
        byte[] dipArray = new byte[16];
        int hardwareAddress = 0;
        bool hardwareConfig = false;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        bool preSoftwareFlag = false;
        bool useDegreeF = false;

        int updateCount = 0;

        bool keyPressed = false;

        /// <summary>
        /// ifOffline is written to both io.isOffline and OfflineFlag before ConfigID runs, because
        /// GetAlarmDIOStatus checks the former and every panel gets the latter. The protocol-change
        /// subscription sits outside the try block, so only failures after it are caught and
        /// reported.
        /// </summary>
        public frm102x(CIO io, bool ifOffline)
        {
            InitializeComponent();

            // Taken from the executing assembly, so assemName and assemVer describe the assembly
            // that holds this form.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            AssemblyName aName = myAssembly.GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();

            canShutdown = false;
            this.gIO = io;
            this.gIO.isOffline = ifOffline;
            // uiCtrl must exist before ConfigID, which reads uiCtrl.ID, and before any DO access,
            // which loops over uiCtrl.DOCh.
            this.uiCtrl = new FormUICtrl(this.gIO, this);
            if (io.needShow){
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }

            try{
                activated = false;
                // The config and exception handlers are hooked only when doModel is set. The
                // protocol handler above depends on needShow instead, so the two sets of
                // subscriptions are independent.
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                // ConfigID runs before the event-log and summary panels are created. If it throws,
                // for example because no tab is named tbWDT, those two panels are never added.
                this.ConfigID();

                // Both panels are sized from their tab pages at this point, so they take the
                // layout that InitializeComponent produced.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (System.Exception ex){
                // The error is reported and not rethrown, so the form still opens with whatever
                // panels were added before the failure.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote){
            }
        }

        /// <summary>
        /// Tests uiCtrl.ID against four pairs of ID substrings in order and takes the first pair
        /// that matches. An ID matching none keeps the field defaults, which equal the fourth
        /// pair's layout, and all controls stay shown. Because IndexOf is used, any ID containing
        /// the text matches, and the single | evaluates both tests. The hardware, network and
        /// watchdog panels added afterwards depend on the ID and protocol, not on which branch ran.
        /// </summary>
        private void ConfigID()
        {
            // Neither gas: every remaining channel moves down by two, so PM2.5 goes from 2 to 0
            // and particle count 5 from 15 to 13. All CO and CO2 controls and the baseline box are
            // hidden. ChCO and ChCO2 keep their defaults, but nothing on screen uses them.
            if (uiCtrl.ID.IndexOf("DL1020") >= 0 | uiCtrl.ID.IndexOf("CL220") >= 0)
            {
                ChPM25 = 0; //PM25
                ChHumid = 1;  //濕度
                ChTempC = 2;  //溫度
                ChTempF = 3;  //溫度
                ChDewC = 4;  //露點
                ChDewF = 5;  //露點
                ChPM1 = 6; //PM1 
                ChPM10 = 7; //PM10
                ChPCnt0 = 8; //Particle>0.3um
                ChPCnt1 = 9; //Particle>0.5um
                ChPCnt2 = 10; //Particle>1.0
                ChPCnt3 = 11; //Particle>2.5um
                ChPCnt4 = 12; //Particle>5.0um
                ChPCnt5 = 13; //Particle>10.0um    

                //CO2
                lbCO2.Visible = false;
                cboModeCO2.Visible = false;
                txtAICO2.Visible = false;
                txtHLimitCO2.Visible = false;
                ckHCO2.Visible = false;
                lbCO2ppm.Visible = false;
                btnCO2_Down_Offset.Visible = false;
                btnCO2_Up_Offset.Visible = false;
                txtCO2Offset.Visible = false;
                lbHAlarmCO2.Visible = false;
                btnHClearCO2.Visible = false;

                //CO
                lbCO.Visible = false;
                cboModeCO.Visible = false;
                txtAICO.Visible = false;
                txtHLimitCO.Visible = false;
                ckHCO.Visible = false;
                lbCOppm.Visible = false;
                btnCO_Down_Offset.Visible = false;
                btnCO_Up_Offset.Visible = false;
                txtCOOffset.Visible = false;
                lbHAlarmCO.Visible = false;
                btnHClearCO.Visible = false;
                ckBaseLine.Visible = false;

            }
            else if (uiCtrl.ID.IndexOf("DL1021") >= 0 | uiCtrl.ID.IndexOf("CL221") >= 0)
            {
                // CO only: CO keeps index 0 and every later channel moves down by one, so PM2.5
                // goes from 2 to 1 and particle count 5 from 15 to 14. Only the CO2 controls are
                // hidden.
                ChCO = 0;  //CO
                ChPM25 = 1; //PM25
                ChHumid = 2;  //濕度
                ChTempC = 3;  //溫度
                ChTempF = 4;  //溫度
                ChDewC = 5;  //露點
                ChDewF = 6;  //露點
                ChPM1 = 7; //PM1 
                ChPM10 = 8; //PM10
                ChPCnt0 = 9; //Particle>0.3um
                ChPCnt1 = 10; //Particle>0.5um
                ChPCnt2 = 11; //Particle>1.0
                ChPCnt3 = 12; //Particle>2.5um
                ChPCnt4 = 13; //Particle>5.0um
                ChPCnt5 = 14; //Particle>10.0um    

                //CO2
                lbCO2.Visible = false;
                cboModeCO2.Visible = false;
                txtAICO2.Visible = false;
                txtHLimitCO2.Visible = false;
                ckHCO2.Visible = false;
                lbCO2ppm.Visible = false;
                btnCO2_Down_Offset.Visible = false;
                btnCO2_Up_Offset.Visible = false;
                txtCO2Offset.Visible = false;
                lbHAlarmCO2.Visible = false;
                btnHClearCO2.Visible = false;

            }
            else if (uiCtrl.ID.IndexOf("DL1022") >= 0 | uiCtrl.ID.IndexOf("CL222") >= 0)
            {
                // CO2 only: CO2 moves from 1 to 0 and every later channel moves down by one. Only
                // the CO controls are hidden; the baseline box stays visible, unlike in the first
                // case.
                ChCO2 = 0;  //CO2
                ChPM25 = 1; //PM25
                ChHumid = 2;  //濕度
                ChTempC = 3;  //溫度
                ChTempF = 4;  //溫度
                ChDewC = 5;  //露點
                ChDewF = 6;  //露點
                ChPM1 = 7; //PM1 
                ChPM10 = 8; //PM10
                ChPCnt0 = 9; //Particle>0.3um
                ChPCnt1 = 10; //Particle>0.5um
                ChPCnt2 = 11; //Particle>1.0
                ChPCnt3 = 12; //Particle>2.5um
                ChPCnt4 = 13; //Particle>5.0um
                ChPCnt5 = 14; //Particle>10.0um    

                //CO
                lbCO.Visible = false;
                cboModeCO.Visible = false;
                txtAICO.Visible = false;
                txtHLimitCO.Visible = false;
                ckHCO.Visible = false;
                lbCOppm.Visible = false;
                btnCO_Down_Offset.Visible = false;
                btnCO_Up_Offset.Visible = false;
                txtCOOffset.Visible = false;
                lbHAlarmCO.Visible = false;
                btnHClearCO.Visible = false;

            }
            else if (uiCtrl.ID.IndexOf("DL1023") >= 0 | uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                // Both gases: this assigns the same values as the field defaults, so the layout is
                // unchanged and no control is hidden.
                ChCO = 0;  //CO
                ChCO2 = 1;  //CO2
                ChPM25 = 2; //PM25
                ChHumid = 3;  //濕度
                ChTempC = 4;  //溫度
                ChTempF = 5;  //溫度
                ChDewC = 6;  //露點
                ChDewF = 7;  //露點
                ChPM1 = 8; //PM1 
                ChPM10 = 9; //PM10
                ChPCnt0 = 10; //Particle>0.3um
                ChPCnt1 = 11; //Particle>0.5um
                ChPCnt2 = 12; //Particle>1.0
                ChPCnt3 = 13; //Particle>2.5um
                ChPCnt4 = 14; //Particle>5.0um
                ChPCnt5 = 15; //Particle>10.0um    
            }


            // For CL IDs only the first DO check box stays visible. This check is separate from
            // the channel branches, so it applies to whichever pair matched.
            if (uiCtrl.ID.IndexOf("CL") >= 0)
            {
                cKDO1.Visible = false;
                cKDO2.Visible = false;
                cKDO3.Visible = false;

                // On Modbus TCP the base label is hidden and no DIP panel is created, so dipSW
                // stays null.
                if (gIO.useProtocol == IOConst.PROTOCOL_MODBUSTCP)
                { lbBase.Visible = false; }
                else //with rs-485
                {
                    // The base address is stored on gIO before dipSwCtrl is built from that same
                    // gIO. The panel is placed just below the base label.
                    lbBase.Text = "Base = 128";
                    gIO.hardwareBaseAA = 128;
                    dipSW = new dipSwCtrl(gIO, OfflineFlag, (this.lbBase.Top + this.lbBase.Height), 4, Color.Red, true);
                    this.tbConfiguration.Controls.Add(this.dipSW);
                    // Right-aligns the DIP panel on the configuration tab.
                    this.dipSW.Left = this.tbConfiguration.Width - this.dipSW.Width;

                    for (int i = 0; i < 4; i++)
                    {
                        this.lbBit[i] = new Label();
                        this.lbBit[i].Size = lbBase.Size;
                        this.tbConfiguration.Controls.Add(lbBit[i]);
                        // Each label takes lbBase's size and left edge, and its top from
                        // SwitchLocation(i), so label i sits level with switch i.
                        this.lbBit[i].Location = new Point(lbBase.Left, this.dipSW.SwitchLocation(i));
                    }

                }
            }

            // Set to false just before ConfigCtrl is built, so that panel never gets the type-code
            // option, whatever the field initializer says.
            supportModuleTypeCode = false;
            if (gIO.useProtocol == IOConst.PROTOCOL_MODBUSTCP)
            {
                // On Modbus TCP, WF IDs get the WiFi panel on page 0, loaded right after it is
                // added. BLE IDs get the BLE panel, and the generic setting button is hidden. WF
                // is tested first, so an ID containing both WF and BLE gets the WiFi panel.
                if (uiCtrl.ID.IndexOf("WF") >= 0)       //WF   Support           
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
                else  //Other IP module RS232
                {
                    // Any other IP ID loses page 0 entirely, which shifts every later tab index
                    // down by one.
                    this.tabAI.TabPages.RemoveAt(0);
                }
            }
            else
            {
                // Every protocol other than Modbus TCP gets the serial configuration panel on page
                // 0, built with the support flags from the fields.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                this.tabAI.TabPages[0].Controls.Add(this.ioConfig);
            }

            // 設定WDT
            wdt = new WDTCtrl(gIO, OfflineFlag); 
            // The WDT page is found by name, not a fixed index, because RemoveAt(0) for IP modules
            // without WF or BLE shifts every later page down by one. If no page is named tbWDT,
            // pageIndex ends equal to the page count and the indexer throws, which the constructor's
            // catch reports.
            int pageIndex = 0;
            foreach (TabPage tbpage in this.tabAI.TabPages)
            {
                if (tbpage.Name == "tbWDT"){ break; }
                pageIndex++;
            }
            this.tabAI.TabPages[pageIndex].Controls.Add(this.wdt);
            this.wdt.Top = 0;
            //設定Logger
            log = new logCtrl(gIO, OfflineFlag);
            // The logger tab is reached through its field, not an index, so it is unaffected by
            // the RemoveAt(0) above.
            this.tbLogger.Controls.Add(this.log); 
        }

        /// <summary>
        /// 取得對應開機/安全值/DI值
        /// </summary>
        public void UpdateAlarmDO()
        {
            // Chooses among three cases by radio button. DO mode enables the power-on and
            // safe-value buttons and shows the live outputs. Power-on or safe-value mode disables
            // both buttons and loads the stored power-on and safe values. With no radio button
            // checked, it reads the live outputs and leaves the buttons as they were.
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                this.GetAlarmDIOStatus(); //取得DIO狀態
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                this.GetPowerOnSafeConfig(); //開機值安全值
            }
            else
            {
                this.GetAlarmDIOStatus(); //取得DIO狀態
            }
        }


        /// <summary>
        /// 讀取Bit值
        /// </summary>
        /// <returns></returns>
        public short GetAlarmDIOStatus()
        {
            // Index i of this array is DO channel i, matching doBit.
            CheckBox[] checkBox = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };
            // Returns 0 on success. A nonzero code from the protocol call leaves doBit and the
            // check boxes as they were.
            short iRet = 0, BufferIndex = 0, wdata = 0, wPOR = 0;
            CmdDebug debug = new CmdDebug("GetAlarmStatus_DIO");
            // Cleared before the boxes are rewritten, so WriteDOBit ignores the resulting changes.
            activated = false;
            if (gIO.isOffline)
            {
                // Offline, the stored word stands in for a read and always counts as success. For
                // example, after WriteDOBit stored 5, this call feeds 5 into the same conversion
                // as a device reply.
                wdata = (short)OffLineDO;
                iRet = 0;
            }
            else
                iRet = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref debug, ref BufferIndex, ref wdata, ref wPOR);

            if (iRet == 0)
            {
                // Protocol.toBinary fills doBit from the word for uiCtrl.DOCh channels, and the
                // loop then mirrors each entry onto its check box.
                Protocol.toBinary((ushort)wdata, uiCtrl.DOCh, this.doBit); //DO
                for (int i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (doBit[i] == 1)
                    {
                        checkBox[i].Checked = true;
                    }
                    else
                    {
                        checkBox[i].Checked = false;
                    }
                }
            }
            // Set whether or not the read succeeded, so writes are enabled again after a failed
            // read too.
            activated = true;
            return iRet;
        }

        /// <summary>
        /// 寫入DO Bit
        /// </summary>
        private void WriteDOBit(object sender, EventArgs e)
        {
            // Uses the same channel-to-box order as GetAlarmDIOStatus, so bitIndex picks both the
            // box and its doBit entry.
            CheckBox[] checkBox = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };
            if (activated)
            {
                // The sender's Tag must hold its channel index as text that parses as a short; a
                // null Tag or a non-number throws here.
                short bitIndex = short.Parse(((CheckBox)sender).Tag.ToString());
                // waitFlag is raised before waitReady and cleared after the block, whatever
                // waitReady returns.
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    // Writes only when the DO panel is enabled and DO mode is selected. In
                    // power-on or safe-value mode, toggling a box changes only the screen.
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked)
                        {
                            short iRet = 0;
                            CmdDebug dbg = new CmdDebug("AI_DOOutput");
                            short doValue = 0;
                            // Only the box that raised the event updates its doBit entry. The
                            // other entries keep their last read or written values.
                            if (checkBox[bitIndex].Checked) doBit[bitIndex] = 1;
                            else doBit[bitIndex] = 0;
                            // Composes the full word from all channels with bit i from entry i.
                            // For example, doBit {1,0,1,0} gives 1 + 4 = 5. Four bits fit easily
                            // in a short.
                            for (int i = 0; i < uiCtrl.DOCh; i++)
                                doValue += (short)(doBit[i] << i);
                            // A protocol above 0 gets a single-channel write of the changed bit.
                            // Protocol 0 gets index -1 together with the whole composed word.
                            if (gIO.useProtocol > 0)
                                iRet = AIProtocol.SetAI_DOOutput(gIO, ref dbg, bitIndex, (short)doBit[bitIndex]);
                            else
                                iRet = AIProtocol.SetAI_DOOutput(gIO, ref dbg, (short)(-1), doValue);
                            // Offline, the word is also kept in OffLineDO so the next
                            // GetAlarmDIOStatus shows the same states.
                            if (gIO.isOffline) OffLineDO = (uint)doValue;
                        }
                    }
                }
                // Cleared even when waitReady failed or no write happened, so later handlers are
                // not left waiting on this flag.
                Var.waitFlag = false;
            }
        }
    }
}
