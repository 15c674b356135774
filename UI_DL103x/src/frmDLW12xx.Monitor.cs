/*
 * Builds the DLW12xx window's configuration, watchdog, logger, event and summary pages, and runs
 * one polling pass per RunMonitor call. The constructor chooses the first page's configuration
 * control from gIO.useProtocol and the module ID, and subscribes to EventCenter. RunMonitor then
 * reads the analog channels into text boxes, updates the alarm outputs, the logger status and the
 * watchdog, in that order. Configuration events are routed by grade to the event log, the status
 * bar or message boxes, and the Celsius/Fahrenheit handlers keep paired limit boxes and mode
 * combos in step.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The fields, constructor and monitor piece of frmDLW12xx (missing), after frmDLW112x's; the
    /// channel numbers follow frmDLW102x, with NH3 (DLW1243) at 5.
    /// </summary>
    public partial class frmDLW12xx : Form
    {
        /// <summary>
        /// Shared module object, handed to every child control and replaced by LoadConfig.
        /// </summary>
        public CIO gIO;
        public bool canShutdown = false;
        public bool gotFocus = false;
        public bool updateFinished = true;
        private double startLoopTime;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private logCtrl log;
        private wifiConfig wifiCtrl;
        private bleCtrl ble;
        private iniComment iniCtrl;
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        private byte useTT, useFF;
        /// <summary>
        /// activated is cleared here and gates OnProtocolChanged, OnExceptionMessage and
        /// OnConfigEvent. runFlag gates the body of RunMonitor and is cleared by a grade-2
        /// configuration event.
        /// </summary>
        private bool frmActivated, activated, runFlag, OfflineFlag, keyPressed;
        private int updateCount;
        private uint OffLineDO = 0;
        private ushort powerONValue, safeValue;
        /// <summary>
        /// Channel indexes passed to AIProtocol.ReadAI. ReadAI never reads channel 2, and reads CO,
        /// CO2 and NH3 only for a DLW1243 ID.
        /// </summary>
        private Int16 ChWindSpeed = 0, ChWindDirect = 1, ChCO = 3, ChCO2 = 4, ChNH3 = 5, ChHumid = 6;
        private Int16 ChTempC = 7, ChTempF = 8, ChDewC = 9, ChDewF = 10;
        byte[] doBit = new byte[4];
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];

        public frmDLW12xx(CIO io, bool ifOffline)
        {
            InitializeComponent();
            canShutdown = false;
            gIO = io;
            // Set on gIO before FormUICtrl and the child controls are built from it.
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                activated = false;
                // The configuration and exception events are subscribed only for doModel, while
                // the protocol event is always subscribed.
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                lbBase.Visible = false;
                // Protocol 2 with "WF" in the ID gets the Wi-Fi control, and with "BLE" gets the
                // BLE control with the Setting button hidden. Any other protocol gets ConfigCtrl.
                // Protocol 2 with neither ID leaves the first page with no configuration control.
                if (gIO.useProtocol == 2 && uiCtrl.ID.IndexOf("WF") >= 0)
                {
                    wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                    this.tabAI.TabPages[0].Controls.Add(wifiCtrl);
                    wifiCtrl.LoadConfig();
                }
                else if (gIO.useProtocol == 2 && uiCtrl.ID.IndexOf("BLE") >= 0)
                {
                    ble = new bleCtrl(gIO, OfflineFlag);
                    this.tabAI.TabPages[0].Controls.Add(ble);
                    this.btnSetting.Visible = false;
                }
                else if (gIO.useProtocol != 2)
                {
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, true, false);
                    this.tabAI.TabPages[0].Controls.Add(ioConfig);
                }
                wdt = new WDTCtrl(gIO, OfflineFlag);
                tbWDT.Controls.Add(wdt);
                wdt.Top = 0;
                log = new logCtrl(gIO, OfflineFlag);
                tbLogger.Controls.Add(log);
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
            {
                // An exception here skips the controls not yet built. The error goes to
                // EventCenter.Raise instead of propagating, so the constructor still returns.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            // Acts only for remote IO after activation. For a protocol below 1 it clears
            // hasDCONCmdList, otherwise hasModCmdList, and then reloads the basic info and
            // refreshes the page.
            if (gIO.isRemote && activated)
            {
                gIO.useProtocol = (short)protocol;
                if (gIO.useProtocol < 1)
                    gIO.hasDCONCmdList = false;
                else
                    gIO.hasModCmdList = false;
                Utility.LoadIOBasicInfo(ref gIO);
                UIRefresh();
            }
        }

        public uint RunMonitor()
        {
            // Names the step that threw in the status bar: 0 is ReadAI, 1 is the alarm output
            // updates, 2 is the logger, 3 is the watchdog.
            int stage = 0;
            if (runFlag)
            {
                // The start time is taken only when runFlag is set. A call with runFlag false
                // returns the time since the previous pass's start.
                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
                try
                {
                    ReadAI();
                    stage = 1;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    stage = 2;
                    log.UpdateLogStatus();
                    stage = 3;
                    wdt.UpdateWDT();
                    if (gIO.isOffline)
                        Thread.Sleep(5);
                }
                catch (Exception err)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + stage.ToString() + "  " + err.Message;
                }
                // oneLoopTime is updated only when the pass actually ran.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            // Both flags are set even when runFlag is false, so a caller waiting on updateFinished
            // is never left blocked by a skipped pass.
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, String title, String message)
        {
            if (!activated)
                return;
            // Grades not listed here are ignored. Every listed grade except 0 and 4 always writes
            // to the event log.
            switch (grade)
            {
                case 0:
                case 4:
                    // Range and watchdog timeout notices still reach the status bar but are kept
                    // out of the event log. Grade 0 also refreshes the summary page.
                    if (title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0 && title.IndexOf("Host WDT Timeout") < 0)
                        evLog.OnMessage(title, message);
                    if (grade == 0)
                        summary.UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    // Lets the status bar repaint while the handler is called in the middle of
                    // other work.
                    Application.DoEvents();
                    break;
                case 1:
                case 20:
                    MessageBox.Show(message, title);
                    evLog.OnMessage(title, message);
                    break;
                case 2:
                    evLog.OnMessage(title, message);
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // Stops polling before Close so no further pass touches the closing form.
                    runFlag = false;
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
                case 7:
                    MessageBox.Show(Var.msg_DetectInitInfo, title);
                    evLog.OnMessage(title, message);
                    break;
                case 8:
                    MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                    evLog.OnMessage(title, message);
                    break;
            }
        }

        /// <summary>
        /// Replaces the module object and re-reads the alarm configuration from it.
        /// </summary>
        void LoadConfig(CIO io)
        {
            gIO = io;
            GetAlarmConfig();
        }

        /// <summary>Reads one channel into a box; wind and the humidity/temperature/dew channels are divided by 100 over Modbus.</summary>
        private void ReadCh(Int16 ch, bool unsigned, bool scaled, TextBox txt)
        {
            Single fData = 0;
            Int16 intData = 0;
            CmdDebug dbg = new CmdDebug("ReadAI");
            dbg.unsignedData = unsigned;
            // A non-zero return shows "Error" and leaves the value unformatted. Example: with
            // useProtocol 1, a raw 2534 is passed to Float2Str as 25.34. Unscaled channels show
            // fData.ToString() as read.
            if (AIProtocol.ReadAI(gIO, ref dbg, ch, 0, 14, ref fData, ref intData) != 0)
                txt.Text = "Error";
            else if (scaled)
                txt.Text = Utility.Float2Str(gIO.useProtocol > 0 ? fData / 100 : fData, 3, 2);
            else
                txt.Text = fData.ToString();
        }

        private void ReadAI()
        {
            // Wind speed and direction are read unsigned, but humidity, temperature and dew point
            // are read signed, so values below zero keep their sign.
            ReadCh(ChWindSpeed, true, true, txtAIWindSp);
            ReadCh(ChWindDirect, true, false, txtAIWindDir);
            ReadCh(ChHumid, false, true, txtAIHumid);
            ReadCh(ChTempC, false, true, txtAITempC);
            ReadCh(ChDewC, false, true, txtAIDewC);
            ReadCh(ChTempF, false, true, txtAITempF);
            ReadCh(ChDewF, false, true, txtAIDewF);
            // The gas channels are read only when the module ID contains DLW1243.
            if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
            {
                ReadCh(ChCO, true, false, txtAICO);
                ReadCh(ChCO2, true, false, txtAICO2);
                ReadCh(ChNH3, true, false, txtAINH3);
            }
        }

        /// <summary>
        /// Each pair mirrors its index. The echo assignment sets an unchanged SelectedIndex, which
        /// WinForms does not re-raise, so the pair does not loop.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, EventArgs e) { cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex; }
        private void cboModeTempF_SelectedIndexChanged(object sender, EventArgs e) { cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex; }
        private void cboModeDewC_SelectedIndexChanged(object sender, EventArgs e) { cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex; }
        private void cboModeDewF_SelectedIndexChanged(object sender, EventArgs e) { cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex; }

        /// <summary>
        /// The sender's Tag selects which Fahrenheit limit box receives the result, and tags other
        /// than these four change nothing. Example: 25 converts to 77, which is shown as "077.00";
        /// -5 would format as "-005.00".
        /// </summary>
        private void TempCToF(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Empty or non-numeric text is ignored, so a half-typed value leaves the paired box as
            // it was.
            if (txt.Text != "" && Var.IsNumeric(txt.Text) && Document.IsNumber(txt.Text))
            {
                string f = Utility.CToF(Convert.ToSingle(txt.Text)).ToString("000.00");
                switch (txt.Tag.ToString())
                {
                    case "LoTC": txtLLimitTempF.Text = f; break;
                    case "HiTC": txtHLimitTempF.Text = f; break;
                    case "LoDC": txtLLimitDewF.Text = f; break;
                    case "HiDC": txtHLimitDewF.Text = f; break;
                }
            }
        }

        /// <summary>
        /// Mirror of TempCToF: the Tag picks the Celsius limit box, and the result uses the same
        /// "000.00" format.
        /// </summary>
        private void TempFToC(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (txt.Text != "" && Var.IsNumeric(txt.Text) && Document.IsNumber(txt.Text))
            {
                string c = Utility.FToC(Convert.ToSingle(txt.Text)).ToString("000.00");
                switch (txt.Tag.ToString())
                {
                    case "LoTF": txtLLimitTempC.Text = c; break;
                    case "HiTF": txtHLimitTempC.Text = c; break;
                    case "LoDF": txtLLimitDewC.Text = c; break;
                    case "HiDF": txtHLimitDewC.Text = c; break;
                }
            }
        }
    }
}
