/*
 * Holds the state of one module window, builds its pages, and runs one monitor pass at a time for
 * whoever calls RunMonitor. The constructor creates the designer controls and uiCtrl first,
 * because ConfigID reads uiCtrl.ID to choose the channel numbers and show or hide the CO and CO2
 * rows. ConfigID then builds the configuration and watchdog pages, and the constructor adds the
 * event log and summary pages. runFlag gates every pass, and three things clear it before the
 * window closes: the Exit button, a grade 2 config event and a failed settings write. gIO is the
 * IO object shared with those child controls.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The fields, constructor and monitor loop of the CL-210/211/212/213/223 window, which no piece
    /// of the window holds; written after frm102x, whose window this one resembles.
    /// </summary>
    public partial class frmCL212 : System.Windows.Forms.Form
    {
        public bool updateFinished = true;
        public bool canShutdown = false;
        public bool gotFocus = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private static int waitTicks = 0;

        /// <summary>
        /// Shared IO object passed in by the caller. The constructor sets its isOffline flag, and
        /// each pass writes its updateFinished, oneLoopTime and hasFinishFirstUpdate fields, so
        /// every other holder of this object sees those changes.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Must exist before ConfigID runs, because ConfigID reads its ID string to pick the
        /// channel layout.
        /// </summary>
        private FormUICtrl uiCtrl;
        /// <summary>
        /// Stays null when useProtocol is 2, because ConfigID then removes the configuration tab
        /// instead of building this control; btnSetting_Click checks for that.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// Built by ConfigID for every model; RunMonitor refreshes it as the last step of each
        /// pass.
        /// </summary>
        private WDTCtrl wdt;
        private iniComment iniCtrl;
        /// <summary>
        /// Created after ConfigID, sized to the Commands Log tab; OnConfigEvent writes every
        /// accepted event here.
        /// </summary>
        private eventLog evLog;
        /// <summary>
        /// Created after ConfigID, sized to the Summary tab; refreshed only by grade 0 config
        /// events.
        /// </summary>
        private SummaryCtrl summary;
        private System.ComponentModel.IContainer components = null;

        // Channel numbers of the CL-213/CL-223 (CO, CO2, PM2.5 first); ConfigID moves them for the others.
        short ChCO = 0, ChCO2 = 1, ChPM = 2, ChHumid = 3, ChTempC = 4, ChTempF = 5, ChDewC = 6, ChDewF = 7;

        byte useTT = 0;
        byte useFF = 0;
        bool frmActivated = false;
        /// <summary>
        /// Set false in the constructor; while it is false, OnExceptionMessage and OnConfigEvent
        /// return without doing anything.
        /// </summary>
        bool activated = false;
        /// <summary>
        /// RunMonitor reads modules only while this is true.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's ifOffline, passed to ConfigCtrl and WDTCtrl when ConfigID
        /// builds them.
        /// </summary>
        bool OfflineFlag = false;
        bool keyPressed = false;
        int updateCount = 0;
        /// <summary>
        /// Tick count taken at the start of the last running pass. When runFlag is false no new
        /// value is taken, so RunMonitor's return value is measured from the previous pass, or from
        /// zero before any pass has run.
        /// </summary>
        double startLoopTime = 0;
        uint OffLineDO = 0;
        byte[] doBit = new byte[4];
        ushort powerONValue = 0;
        ushort safeValue = 0;
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];

        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        private System.Windows.Forms.CheckBox cKDO;
        private System.Windows.Forms.Label lbDO;
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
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
        private System.Windows.Forms.PictureBox lbHAlarmPM;
        private System.Windows.Forms.PictureBox lbHAlarmCO;
        private System.Windows.Forms.PictureBox lbHAlarmCO2;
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
        private System.Windows.Forms.PictureBox picPM;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.TextBox txtAIPM;
        private System.Windows.Forms.Button btnHClearPM;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDewC;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.Label lbCO2MaxRange;
        private System.Windows.Forms.Label lbCOMaxRange;
        private System.Windows.Forms.Label lbPM25MaxRange;
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.Label lbTimeSec;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckHCO;
        private System.Windows.Forms.Label lbCOppm;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lbCO2ppm;
        private System.Windows.Forms.Label lbPM25Alarm;
        private System.Windows.Forms.ComboBox cboModeCO2;
        private System.Windows.Forms.TextBox txtHLimitCO2;
        private System.Windows.Forms.ComboBox cboModePM;
        private System.Windows.Forms.TextBox txtHLimitPM;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbLogger;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.TextBox txtBuzzer;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer tmrRefresh;

        /// <summary>
        /// Order matters here: the designer controls must exist before ConfigID touches them, and
        /// uiCtrl must exist before ConfigID reads its ID. The protocol handler is subscribed only
        /// when io.needShow is set, and the config and exception handlers only when gIO.doModel is
        /// set.
        /// </summary>
        public frmCL212(CIO io, bool ifOffline)
        {
            InitializeComponent();
            // Name and version come from the executing assembly, not from the module.
            AssemblyName aName = Assembly.GetExecutingAssembly().GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();

            canShutdown = false;
            this.gIO = io;
            // Sets the offline flag on the shared object itself, so it affects every other holder
            // of gIO.
            this.gIO.isOffline = ifOffline;
            this.uiCtrl = new FormUICtrl(this.gIO, this);
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            // An exception inside this block is passed to EventCenter.Raise and construction still
            // finishes, so any page or control the block had not yet built stays unbuilt.
            try
            {
                activated = false;
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                this.ConfigID();

                // Both pages take the tab page size as it is at construction time.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Subscribed when io.needShow is set; a protocol change currently has no effect on this
        /// window.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>
        /// Channel layout by model, as the alarm pages list the channels: CL-210 has neither CO nor
        /// CO2, CL-211 only CO, CL-212 only CO2.
        /// </summary>
        private void ConfigID()
        {
            // Plain substring tests on uiCtrl.ID. "CL210" clears both flags, "CL211" clears CO2
            // only, and "CL212" clears CO only; any other ID, such as CL213, keeps both.
            bool hasCO = uiCtrl.ID.IndexOf("CL210") < 0 && uiCtrl.ID.IndexOf("CL212") < 0;
            bool hasCO2 = uiCtrl.ID.IndexOf("CL210") < 0 && uiCtrl.ID.IndexOf("CL211") < 0;
            // first counts the gas channels ahead of PM2.5. Example: for CL212, hasCO is false and
            // hasCO2 is true, so first is 1. That gives ChCO2 = 0, ChPM = 1, ChHumid = 2, and so
            // on up to ChDewF = 6. For CL210, first is 0, so ChPM = 0 and ChDewF = 5.
            short first = (short)((hasCO ? 1 : 0) + (hasCO2 ? 1 : 0));
            // ChCO is always 0. ChCO2 becomes 0 when there is no CO channel, so CO2 takes the
            // first slot; for CL210 and CL211 the value is set but its controls are hidden.
            ChCO = 0; ChCO2 = (short)(hasCO ? 1 : 0); ChPM = first;
            ChHumid = (short)(first + 1); ChTempC = (short)(first + 2); ChTempF = (short)(first + 3);
            ChDewC = (short)(first + 4); ChDewF = (short)(first + 5);
            // Hiding the whole row, from the reading box to the alarm settings and the offset
            // buttons, keeps hidden channels off both the AI and Alarm pages.
            foreach (Control c in new Control[] { lbCO, txtAICO, cboModeCO, txtHLimitCO, ckHCO, lbHAlarmCO, btnHClearCO, lbCOppm, txtCOOffset, btnCO_Up_Offset, btnCO_Down_Offset })
                c.Visible = hasCO;
            foreach (Control c in new Control[] { lbCO2, txtAICO2, cboModeCO2, txtHLimitCO2, ckHCO2, lbHAlarmCO2, btnHClearCO2, lbCO2ppm, txtCO2Offset, btnCO2_Up_Offset, btnCO2_Down_Offset })
                c.Visible = hasCO2;

            // With protocol 2 the configuration tab is removed rather than left empty, and
            // ioConfig stays null.
            if (gIO.useProtocol == 2)
                this.tabAI.TabPages.Remove(tbConfiguration);
            else
            {
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, false, false);
                this.tbConfiguration.Controls.Add(this.ioConfig);
            }
            wdt = new WDTCtrl(gIO, OfflineFlag);
            this.tbWDT.Controls.Add(this.wdt);
            // Keeps the watchdog control at the top edge of its page.
            this.wdt.Top = 0;
        }

        /// <summary>One monitor pass: the readings, the alarm flags and outputs, the watchdog page.</summary>
        public UInt32 RunMonitor()
        {
            // step records how far the pass got, for the status message: 0 while reading, 1 during
            // the alarm and output updates, 2 during the watchdog refresh. An exception skips
            // whatever steps remain.
            int step = 0;
            if (runFlag)
            {
                startLoopTime = gIO.GetTicks();
                // Cleared for the whole pass and set again at the end, whether or not the pass
                // threw.
                gIO.updateFinished = false;
                try
                {
                    ReadAI();
                    step = 1;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    step = 2;
                    wdt.UpdateWDT();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                // oneLoopTime is updated only by passes that actually ran.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            // Set even when runFlag is false, so the first call marks the first update as finished
            // whether or not anything was read.
            gIO.hasFinishFirstUpdate = true;
            return (UInt32)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Shown only after activation. exceptionSource is the box text and msg is the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// grade 0 also refreshes the summary, and grade 2 is fatal: it shows a box, stops the
        /// monitor and closes the window. Any other grade is only logged and shown in the status
        /// bar.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (!activated) return;
            evLog.OnMessage(title, message);
            if (grade == 0)
                summary.UpdateSummarize();
            this.statusBar.Text = title + "==>" + message;
            if (grade == 2)
            {
                MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                // runFlag is cleared before Close, so no pass starts while the window is closing.
                this.runFlag = false;
                this.Close();
            }
        }

        /// <summary>
        /// Var.waitFlag stays set for the whole settings write and is cleared on every path out,
        /// including when waitReady fails, ioConfig is null or an exception is caught.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() && ioConfig != null)
            {
                try
                {
                    // gIO is passed by ref, so UpdateModuleConfig may replace it. A nonzero result
                    // stops the monitor and closes the window; zero keeps the window open and
                    // stores the current gIO through LoadConfig.
                    if (ioConfig.UpdateModuleConfig(ref gIO, 0) != 0)
                    {
                        // Cleared before Close as well as at the end of the method, so the flag is
                        // already down while the window shuts.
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

        /// <summary>
        /// Only stores the given IO object; it does not refresh any control.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            this.gIO = io;
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Clearing runFlag first makes any RunMonitor call that arrives during closing skip
            // the module reads.
            this.runFlag = false;
            this.Close();
        }
    }
}
