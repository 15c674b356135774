/*
 * Runs the live view of a weather-station form that uses a shorter channel set with no PM or
 * particle-count readings. The constructor chooses the hosted controls from gIO.useProtocol and
 * the device ID. RunMonitor is one polling pass: it reads channels into text boxes, then updates
 * alarm outputs, logger and watchdog status, and stores the pass time in gIO. EventCenter messages
 * are routed to the event log, the status bar or message boxes only after activated is set.
 * Celsius and Fahrenheit mode combos and limit boxes are mirrored.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The constructor and monitor piece of frmDLW11xx, after frmDLW102x (DLW1100: twelve channels, rain in place of CO and CO2).</summary>
    public partial class frmDLW11xx : Form
    {
        public bool updateFinished = true;
        /// <summary>
        /// Channel numbers for this model run from 1 to 11. Lux and altitude are read last, through
        /// their own readers.
        /// </summary>
        private Int16 ChWindDirect = 1, ChATM = 2, ChRain = 3, ChAccuRain = 4, ChHumid = 5, ChTempC = 6, ChTempF = 7;
        private Int16 ChDewC = 8, ChDewF = 9, ChLux = 10, ChAlti = 11;
        byte[] doBit = new byte[4];
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];

        public frmDLW11xx(CIO io, bool ifOffline)
        {
            InitializeComponent();
            canShutdown = false;
            gIO = io;
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                // activated starts false, so the event handlers below do nothing until it is set.
                activated = false;
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                lbBase.Visible = false;
                // A DLW1100 ID drops the page at index 5, so later pages move down by one. The
                // watchdog page is therefore located by its name.
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                    tabAI.TabPages.RemoveAt(5);

                // Protocol 2 with "WF" hosts the Wi-Fi control and with "BLE" hosts the BLE
                // control, hiding Setting. Any other protocol hosts ConfigCtrl. Protocol 2 with
                // neither marker adds nothing to page 0.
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
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, supportModbusEngineer, false);
                    this.tabAI.TabPages[0].Controls.Add(ioConfig);
                }

                wdt = new WDTCtrl(gIO, OfflineFlag);
                int wdtIndex = 0;
                foreach (TabPage t in tabAI.TabPages)
                {
                    if (t.Name == "tbWDT")
                        break;
                    wdtIndex++;
                }
                this.tabAI.TabPages[wdtIndex].Controls.Add(wdt);
                wdt.Top = 0;

                log = new logCtrl(gIO, OfflineFlag);
                this.tbLogger.Controls.Add(log);
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(io, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
            {
                // Setup errors are raised through EventCenter and are not rethrown. Controls after
                // the failing step stay unassigned.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Ignored unless the IO is remote and the form is activated. A protocol below 1 clears the
        /// DCON command-list flag; otherwise the Modbus flag is cleared. Basic info is reloaded
        /// before the UI refresh.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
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

        /// <summary>
        /// One pass that returns the ticks elapsed since startLoopTime. An exception skips the
        /// remaining steps and is reported in the status bar with its stage number.
        /// gIO.updateFinished is true again once the pass ends.
        /// </summary>
        public uint RunMonitor()
        {
            int stage = 0;
            if (runFlag)
            {
                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
                try
                {
                    ReadAI();
                    stage = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    stage = 1;
                    log.UpdateLogStatus();
                    stage = 2;
                    wdt.UpdateWDT();
                    stage = 3;
                    // Offline passes sleep 5 ms.
                    if (gIO.isOffline)
                        Thread.Sleep(5);
                }
                catch (Exception err)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + stage.ToString() + "  " + err.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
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
            switch (grade)
            {
                case 0:
                case 4:
                    // These titles are left out of the event log but still go to the status bar.
                    // Only grade 0 refreshes the summary.
                    if (title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0 && title.IndexOf("Host WDT Timeout") < 0)
                        evLog.OnMessage(title, message);
                    if (grade == 0)
                        summary.UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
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
                    // Grade 2 stops further passes, because RunMonitor checks runFlag, and then
                    // closes the form.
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
            // A nonzero reader result shows "Error". With scaling on a Modbus protocol, a raw
            // value of 1875 is passed on as 18.75. Unscaled channels show the raw float.
            if (AIProtocol.ReadAI(gIO, ref dbg, ch, 0, 14, ref fData, ref intData) != 0)
                txt.Text = "Error";
            else if (scaled)
                txt.Text = Utility.Float2Str(gIO.useProtocol > 0 ? fData / 100 : fData, 3, 2);
            else
                txt.Text = fData.ToString();
        }

        private void ReadAI()
        {
            ReadCh(ChWindSpeed, true, true, txtAIWindSp);
            ReadCh(ChWindDirect, true, false, txtAIWindDir);
            // Pressure and rain boxes are read only when the ID contains "DLW1100".
            if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
            {
                ReadCh(ChATM, true, false, txtAIATM);
                ReadCh(ChRain, true, false, txtAIRain);
                ReadCh(ChAccuRain, true, false, txtAIAccuRain);
            }
            ReadCh(ChHumid, false, true, txtAIHumid);
            ReadCh(ChTempC, false, true, txtAITempC);
            ReadCh(ChDewC, false, true, txtAIDewC);
            ReadCh(ChTempF, false, true, txtAITempF);
            ReadCh(ChDewF, false, true, txtAIDewF);

            int luxData = 0;
            double altitudeData = 0;
            // One CmdDebug serves both reads. It is unsigned for lux and signed for altitude, and
            // altitude is formatted through Double2Str with arguments 4 and 1.
            CmdDebug dbg = new CmdDebug("ReadAI");
            dbg.unsignedData = true;
            txtAIAmbient.Text = AIProtocol.ReadAmbientLight(gIO, ref dbg, ChLux, ref luxData) == 0 ? luxData.ToString() : "Error";
            dbg.unsignedData = false;
            txtAIAltitude.Text = AIProtocol.ReadAltitude(gIO, ref dbg, ChAlti, ref altitudeData) == 0 ? Utility.Double2Str(altitudeData, 4, 1) : "Error";
        }

        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            // UpdateAlarmConfig runs only when Var.waitReady returns true, and waitFlag is cleared
            // afterwards in every case.
            Var.waitFlag = true;
            if (Var.waitReady())
                UpdateAlarmConfig();
            Var.waitFlag = false;
        }

        /// <summary>
        /// Paired combos copy each other's index. The echo ends because setting the same index
        /// raises no further change event.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, EventArgs e) { cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex; }
        private void cboModeTempF_SelectedIndexChanged(object sender, EventArgs e) { cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex; }
        private void cboModeDewC_SelectedIndexChanged(object sender, EventArgs e) { cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex; }
        private void cboModeDewF_SelectedIndexChanged(object sender, EventArgs e) { cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex; }

        /// <summary>
        /// Fills the Fahrenheit box chosen by the sender's Tag when the text is non-empty and
        /// passes both numeric checks. If CToF returns 50, the box shows "050.00". Other tags leave
        /// every box unchanged.
        /// </summary>
        private void TempCToF(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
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
    }
}
