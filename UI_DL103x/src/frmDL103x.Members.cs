/*
 * Holds the state, startup and per-pass monitor routine of a sensor module window with pages for
 * readings, alarm limits, digital outputs, watchdog, logger, events and summary. The constructor
 * builds the controls and subscribes to EventCenter. It then calls ConfigID, which reads the
 * module ID from uiCtrl, renumbers the Ch* channel indices, hides the controls of sensors the
 * module lacks and adds the configuration, watchdog and logger pages. RunMonitor does one timed
 * pass while runFlag is set: it reads the inputs and alarm outputs, then refreshes the logger and
 * watchdog pages. Config events and the Setting button can stop monitoring by clearing runFlag and
 * closing the window, and WriteDOBit packs the output check boxes into one mask sent through
 * AIProtocol.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The fields, constructor and monitor loop of the DL-1028/DL-1038/CL-225/CL-228 window, which
    /// no piece of the window holds; written after frm102x, whose window this one extends.
    /// </summary>
    public partial class frmDL103x : System.Windows.Forms.Form
    {
        public bool updateFinished = true;
        public bool canShutdown = false;
        public bool gotFocus = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        /// <summary>
        /// Shared device connection: the constructor stores it and marks it offline or not, every
        /// child page is built with it, and btnSetting_Click may replace it through LoadConfig
        /// after reconfiguration.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Built in the constructor before ConfigID, which reads its ID, and used by WriteDOBit,
        /// which takes from it DOCh, the number of output channels packed into the mask.
        /// </summary>
        private FormUICtrl uiCtrl;
        /// <summary>
        /// Stays null when the protocol is ICPTCP, because ConfigID then removes the configuration
        /// tab instead of creating this page; btnSetting_Click checks for that.
        /// </summary>
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private logCtrl log;
        private iniComment iniCtrl;
        /// <summary>
        /// Created in the constructor after ConfigID; OnConfigEvent writes every message here and,
        /// for grade 0, refreshes summary.
        /// </summary>
        private eventLog evLog;
        private SummaryCtrl summary;
        private System.ComponentModel.IContainer components = null;

        // Channel numbers of the DL-1038 (CO and CO2 first); ConfigID moves them for the other models.
        short ChCO = 0, ChCO2 = 1, ChTVOC = 2, ChNH3 = 2, ChPM25 = 3, ChHumid = 4, ChTempC = 5, ChTempF = 6,
            ChDewC = 7, ChDewF = 8, ChPM1 = 9, ChPM10 = 10, ChPCnt0 = 11, ChPCnt1 = 12, ChPCnt2 = 13,
            ChPCnt3 = 14, ChPCnt4 = 15, ChPCnt5 = 16;

        byte useTT = 0;
        byte useFF = 0;
        bool frmActivated = false;
        /// <summary>
        /// Set false in the constructor; OnExceptionMessage, OnConfigEvent and WriteDOBit do
        /// nothing while it is false, so events raised during startup are ignored.
        /// </summary>
        bool activated = false;
        /// <summary>
        /// RunMonitor reads and times a pass only while this is true; OnConfigEvent on grade 2 and
        /// a nonzero result from UpdateModuleConfig clear it before closing the window.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's offline flag, set before ConfigID so that ConfigCtrl, WDTCtrl
        /// and logCtrl are all built with it.
        /// </summary>
        bool OfflineFlag = false;
        bool keyPressed = false;
        int updateCount = 0;
        /// <summary>
        /// Tick count at the start of the current pass; later gIO.GetTicks readings are subtracted
        /// from it to give the pass duration.
        /// </summary>
        double startLoopTime = 0;
        /// <summary>
        /// Output mask remembered while gIO is offline, written by WriteDOBit with the same value
        /// it would send.
        /// </summary>
        uint OffLineDO = 0;
        /// <summary>
        /// One 0 or 1 per output box, index 0 to 3; WriteDOBit updates one entry and rebuilds the
        /// mask from all entries, so the other channels keep their last values.
        /// </summary>
        byte[] doBit = new byte[4];
        ushort powerONValue = 0;
        ushort safeValue = 0;
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];

        /// <summary>
        /// Controls created by InitializeComponent; ConfigID hides the CO and CO2 sets and either
        /// the TVOC or the NH3 set among them.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Panel panel2;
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
        private System.Windows.Forms.Label label1;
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
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.Button btnLClearTempC;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Button btnHClearTempC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox lbHAlarmNH3;
        private System.Windows.Forms.Button btnHClearNH3;
        private System.Windows.Forms.TextBox txtNH3;
        private System.Windows.Forms.Label lbNH3;
        private System.Windows.Forms.PictureBox lbHAlarmTVOC;
        private System.Windows.Forms.PictureBox lbHAlarmHCHO;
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
        private System.Windows.Forms.Button btnHClearCnt5;
        private System.Windows.Forms.Button btnHClearCnt4;
        private System.Windows.Forms.Button btnHClearCnt3;
        private System.Windows.Forms.Button btnHClearCnt2;
        private System.Windows.Forms.Button btnHClearCnt1;
        private System.Windows.Forms.Button btnHClearCnt0;
        private System.Windows.Forms.Button btnHClearPM10;
        private System.Windows.Forms.Button btnHClearPM1;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Button btnHClearPM;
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
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lbPM10;
        private System.Windows.Forms.TextBox txtAIPM10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbPM1;
        private System.Windows.Forms.TextBox txtAIPM1;
        private System.Windows.Forms.Label lbCO;
        private System.Windows.Forms.TextBox txtAICO;
        private System.Windows.Forms.Label lbCO2;
        private System.Windows.Forms.TextBox txtAICO2;
        private System.Windows.Forms.PictureBox picPM;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.TextBox txtAIPM25;
        private System.Windows.Forms.Label lbTVOC;
        private System.Windows.Forms.TextBox txtTVOC;
        private System.Windows.Forms.Label lbHCHO;
        private System.Windows.Forms.TextBox txtHCHO;
        private System.Windows.Forms.Button btnHClearTVOC;
        private System.Windows.Forms.Button btnHClearHCHO;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btn_NH3_up_offset;
        private System.Windows.Forms.Button btnPM10_Up_Offset;
        private System.Windows.Forms.Button btn_NH3_down_offset;
        private System.Windows.Forms.TextBox txtNH3Offset;
        private System.Windows.Forms.Button btnPM10_Down_Offset;
        private System.Windows.Forms.TextBox txtPM10Offset;
        private System.Windows.Forms.Button btnPM1_Up_Offset;
        private System.Windows.Forms.Button btnPM1_Down_Offset;
        private System.Windows.Forms.TextBox txtPM1Offset;
        private System.Windows.Forms.Button btnPM_Up_Offset;
        private System.Windows.Forms.Button btnPM_Down_Offset;
        private System.Windows.Forms.TextBox txtPMOffset;
        private System.Windows.Forms.Button btnCO_Up_Offset;
        private System.Windows.Forms.Button btnCO2_Up_Offset;
        private System.Windows.Forms.Button btnCO_Down_Offset;
        private System.Windows.Forms.Button btnCO2_Down_Offset;
        private System.Windows.Forms.TextBox txtCOOffset;
        private System.Windows.Forms.TextBox txtCO2Offset;
        private System.Windows.Forms.Button btn_TVOC_up_offset;
        private System.Windows.Forms.Button btn_HCHO_up_offset;
        private System.Windows.Forms.Button btn_TVOC_down_offset;
        private System.Windows.Forms.Button btn_HCHO_down_offset;
        private System.Windows.Forms.TextBox txtTVOCOffset;
        private System.Windows.Forms.TextBox txtHCHOOffset;
        private System.Windows.Forms.Label lbDegree;
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.CheckBox ckNH3;
        private System.Windows.Forms.Label lbalmNH3;
        private System.Windows.Forms.ComboBox cboModeNH3;
        private System.Windows.Forms.TextBox txtHLimitNH3;
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.Label lbPMAlarmCnt5;
        private System.Windows.Forms.Label lbPMAlarmCnt4;
        private System.Windows.Forms.Label lbPMAlarmCnt3;
        private System.Windows.Forms.Label lbPMAlarmCnt2;
        private System.Windows.Forms.Label lbPMAlarmCnt1;
        private System.Windows.Forms.Label lbPMAlarmCnt0;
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
        private System.Windows.Forms.PictureBox pic10;
        private System.Windows.Forms.Label lbPM10Alarm;
        private System.Windows.Forms.ComboBox cboModePM10;
        private System.Windows.Forms.TextBox txtHLimitPM10;
        private System.Windows.Forms.CheckBox ckHPM1;
        private System.Windows.Forms.PictureBox pic1;
        private System.Windows.Forms.Label lbPM1Alarm;
        private System.Windows.Forms.ComboBox cboModePM1;
        private System.Windows.Forms.TextBox txtHLimitPM1;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.CheckBox ckCO;
        private System.Windows.Forms.Label lbCOppm;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM25;
        private System.Windows.Forms.PictureBox pic25;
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
        private System.Windows.Forms.CheckBox ckTVOC;
        private System.Windows.Forms.Label lbalmTVOC;
        private System.Windows.Forms.ComboBox cboModeTVOC;
        private System.Windows.Forms.TextBox txtHLimitTVOC;
        private System.Windows.Forms.CheckBox ckHCHO;
        private System.Windows.Forms.Label lbalmCHOH;
        private System.Windows.Forms.ComboBox cboModeHCHO;
        private System.Windows.Forms.TextBox txtHLimitHCHO;
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.Label lbTimeSec;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        /// <summary>
        /// WriteDOBit reads these four boxes in the order 0 to 3 and uses the changed box's Tag as
        /// its index into that order and into doBit.
        /// </summary>
        private System.Windows.Forms.CheckBox cKDO3;
        private System.Windows.Forms.CheckBox cKDO2;
        private System.Windows.Forms.CheckBox cKDO1;
        private System.Windows.Forms.CheckBox cKDO0;
        private System.Windows.Forms.Label lbDO;
        /// <summary>
        /// WriteDOBit writes outputs only while rdo_DO is checked and panelDO is enabled.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbLogger;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.CheckBox ckBaseLine;
        /// <summary>
        /// RunMonitor shows a failed pass's step and message here, and OnConfigEvent shows every
        /// title and message it accepts.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Order matters here: InitializeComponent must run first because ConfigID and the page
        /// setup touch the controls, and uiCtrl must exist before ConfigID reads its ID. The
        /// protocol handler is subscribed only when needShow is set, and the config and exception
        /// handlers only when doModel is set.
        /// </summary>
        public frmDL103x(CIO io, bool ifOffline)
        {
            InitializeComponent();
            // Name and version are read from the assembly that holds this form.
            AssemblyName aName = Assembly.GetExecutingAssembly().GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();

            canShutdown = false;
            this.gIO = io;
            // The offline flag is stored on gIO before FormUICtrl and the pages are given gIO.
            this.gIO.isOffline = ifOffline;
            this.uiCtrl = new FormUICtrl(this.gIO, this);
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                activated = false;
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                // Hides unused sensor controls and builds the configuration, watchdog and logger
                // pages; it must follow the assignment of OfflineFlag.
                this.ConfigID();

                // The event and summary pages take the tab page sizes that InitializeComponent
                // left at this point.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (System.Exception ex)
            {
                // Any failure in the block is reported through EventCenter.Raise and construction
                // goes on, so pages after the failing step are not added and evLog or summary may
                // stay null.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>
        /// Channel layout by model, as the alarm pages list the channels: DL-1028, CL-225 and
        /// CL-228 have no CO and CO2 and start with TVOC (CL-225: NH3).
        /// </summary>
        private void ConfigID()
        {
            // For any ID without the tag tested here, CO and CO2 drop out and every other channel
            // moves down two: TVOC/NH3 goes from 2 to 0, PM2.5 from 3 to 1, PM10 from 10 to 8 and
            // the last count channel from 16 to 14. The CO and CO2 readout, alarm and clear
            // controls are hidden.
            if (uiCtrl.ID.IndexOf("DL1038") < 0)
            {
                ChTVOC = ChNH3 = 0; ChPM25 = 1; ChHumid = 2; ChTempC = 3; ChTempF = 4; ChDewC = 5; ChDewF = 6;
                ChPM1 = 7; ChPM10 = 8; ChPCnt0 = 9; ChPCnt1 = 10; ChPCnt2 = 11; ChPCnt3 = 12; ChPCnt4 = 13; ChPCnt5 = 14;
                foreach (Control c in new Control[] { lbCO, txtAICO, cboModeCO, txtHLimitCO, ckCO, lbHAlarmCO, btnHClearCO,
                    lbCO2, txtAICO2, cboModeCO2, txtHLimitCO2, ckHCO2, lbHAlarmCO2, btnHClearCO2 })
                    c.Visible = false;
            }
            // Exactly one of the TVOC and NH3 sets is hidden: for an ID with the tag tested here
            // the TVOC set goes, otherwise the NH3 set including its alarm label and limit box.
            // Both sets share one channel number, so only one of them is shown.
            foreach (Control c in (uiCtrl.ID.IndexOf("CL225") >= 0)
                ? new Control[] { lbTVOC, txtTVOC, cboModeTVOC, ckTVOC, lbHAlarmTVOC, btnHClearTVOC }
                : new Control[] { lbNH3, txtNH3, cboModeNH3, ckNH3, lbHAlarmNH3, btnHClearNH3, lbalmNH3, txtHLimitNH3 })
                c.Visible = false;

            // Under ICPTCP there is no configuration page: the tab is removed and ioConfig stays
            // null.
            if (gIO.useProtocol == Var.SerialProtocol.ICPTCP)
                this.tabAI.TabPages.Remove(tbConfiguration);
            else
            {
                // For the other protocols the configuration page is built with the offline flag
                // and the fixed option flags passed here.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, false, false);
                this.tbConfiguration.Controls.Add(this.ioConfig);
            }
            // The watchdog and logger pages are built for every protocol; RunMonitor calls log and
            // wdt on each pass, so both must exist before monitoring starts.
            wdt = new WDTCtrl(gIO, OfflineFlag);
            this.tbWDT.Controls.Add(this.wdt);
            this.wdt.Top = 0;
            log = new logCtrl(gIO, OfflineFlag);
            this.tbLogger.Controls.Add(this.log);
        }

        /// <summary>One monitor pass: the readings, the alarm flags, the logger and watchdog pages.</summary>
        public UInt32 RunMonitor()
        {
            // step records how far the pass got and is advanced after each stage, so an exception
            // in ReadAI reports 0, in getDOAlarmON 1, in the log update 2 and in the watchdog
            // update 3.
            int step = 0;
            // With runFlag false nothing is read, but the finished flags below are still set, so
            // anything waiting on gIO.updateFinished is released.
            if (runFlag)
            {
                startLoopTime = gIO.GetTicks();
                // Kept false for the duration of the pass so other code can tell that a pass is
                // under way.
                gIO.updateFinished = false;
                try
                {
                    // The stages run in this order, and a throw skips every later stage for this
                    // pass.
                    ReadAI();
                    step = 1;
                    getDOAlarmON();
                    step = 2;
                    log.UpdateLogStatus();
                    step = 3;
                    wdt.UpdateWDT();
                }
                catch (Exception ex)
                {
                    // An exception ends the pass without being rethrown; the next call starts
                    // again from ReadAI.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                // Duration of the guarded pass in GetTicks units, stored on gIO; for example, a
                // start at 1000 and an end at 1250 stores 250.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            // Set after every call, including calls made while runFlag is false.
            gIO.hasFinishFirstUpdate = true;
            // Returns the ticks elapsed since startLoopTime, measured after the flags are set, so
            // it can be slightly larger than oneLoopTime.
            return (UInt32)(gIO.GetTicks() - startLoopTime);
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Shown only once activated is true; exceptions raised earlier are dropped.
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            if (!activated) return;
            // Every accepted message goes to the event page; grade 0 also refreshes the summary
            // page.
            evLog.OnMessage(title, message);
            if (grade == 0)
                summary.UpdateSummarize();
            this.statusBar.Text = title + "==>" + message;
            // Grade 2 stops monitoring and closes the window only after the user dismisses the
            // message box, because MessageBox.Show blocks until then.
            if (grade == 2)
            {
                MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                this.runFlag = false;
                this.Close();
            }
        }

        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            // Var.waitFlag is raised before Var.waitReady and lowered again on every path at the
            // end, including after an exception, which the catch reports through EventCenter.
            Var.waitFlag = true;
            // Nothing happens when ioConfig is null, which is the case under ICPTCP.
            if (Var.waitReady() && ioConfig != null)
            {
                try
                {
                    // A nonzero result from UpdateModuleConfig stops the loop and closes the
                    // window; zero keeps the window open with gIO as updated through the ref
                    // argument.
                    if (ioConfig.UpdateModuleConfig(ref gIO, 0) != 0)
                    {
                        Var.waitFlag = false;
                        this.runFlag = false;
                        this.Close();
                    }
                    else
                        LoadConfig(gIO);
                }
                catch (Exception ex) { EventCenter.Raise(ex.Message, "Show type code error"); }
            }
            Var.waitFlag = false;
        }

        private void LoadConfig(CIO io)
        {
            // Takes on the connection that UpdateModuleConfig may have replaced.
            this.gIO = io;
        }

        private void WriteDOBit(object sender, EventArgs e)
        {
            CheckBox[] checkBox = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };
            if (!activated) return;
            // The sender's Tag must parse as a short from 0 to 3; it picks both the box to read
            // and the doBit entry to set, and a non-numeric Tag throws here.
            short bitIndex = short.Parse(((CheckBox)sender).Tag.ToString());
            Var.waitFlag = true;
            // Writes only when waitReady succeeds and the panel is enabled in direct-output mode;
            // otherwise the box change is not sent and doBit is left unchanged.
            if (Var.waitReady() && panelDO.Enabled && rdo_DO.Checked)
            {
                // Debug command record named for this output write, passed by reference to
                // AIProtocol.
                CmdDebug dbg = new CmdDebug("AI_DOOutput");
                short doValue = 0;
                doBit[bitIndex] = (byte)(checkBox[bitIndex].Checked ? 1 : 0);
                // The mask is built from the first DOCh entries, with bit i taken from doBit[i]:
                // with doBit {1,0,1,0} and DOCh 4 it is 1 + 4 = 5.
                for (int i = 0; i < uiCtrl.DOCh; i++)
                    doValue += (short)(doBit[i] << i);
                // A nonzero protocol is sent only the changed bit and its index; protocol 0 is
                // sent the whole mask with index -1.
                if (gIO.useProtocol > 0)
                    AIProtocol.SetAI_DOOutput(gIO, ref dbg, bitIndex, (short)doBit[bitIndex]);
                else
                    AIProtocol.SetAI_DOOutput(gIO, ref dbg, (short)(-1), doValue);
                // While offline, the mask is also kept in OffLineDO.
                if (gIO.isOffline) OffLineDO = (uint)doValue;
            }
            // waitFlag is cleared whether or not the write ran.
            Var.waitFlag = false;
        }
    }
}
