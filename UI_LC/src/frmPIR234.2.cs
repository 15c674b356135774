/*
 * Drives a Windows Forms window for a module with four PIR sensors, two relays and temperature,
 * humidity and dew-point readings, through the gIO connection object and the AIProtocol and
 * DIOProtocol calls. The constructor builds the controls, attaches EventCenter handlers and calls
 * ConfigID to add the configuration, watchdog, log and summary child controls. Load lays out the
 * window and calls UIRefresh, which reads every setting from the module. The first Activated event
 * sets runFlag and runs one RunMonitor pass, and tmrRefresh_Tick repeats that pass whenever the
 * timer ticks. Button handlers raise Var.waitFlag so no pass runs during a write, and read the
 * value back afterwards; the activated flag is cleared during readbacks so events and clicks are
 * ignored then. Closing clears runFlag and waits for gIO.updateFinished before it detaches the
 * handlers.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Timer = System.Windows.Forms.Timer;

    public class frmPIR234 : Form
    {
        /// <summary>
        /// Matches the eleven entries of lbBit and the eleven-pass loops in ConfigID, which use the
        /// literal 11 rather than this constant.
        /// </summary>
        private const int labelCnt = 11;
        /// <summary>
        /// The module connection and shared state. RunMonitor and the closing code coordinate
        /// through its updateFinished, quit and hasFinishFirstUpdate fields, and btnSetting_Click
        /// passes it by ref, so the configuration update can replace this reference.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Tick count taken at the start of the last real RunMonitor pass. Both oneLoopTime and the
        /// RunMonitor return value are measured from it.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// Set to true only at the end of the teardown in frmPIR234_Closing or timer1_Tick, after
        /// gIO.updateFinished was seen as true.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// Set by UI_Activated once its focus condition is met; nothing in this class clears it.
        /// </summary>
        public bool gotFocus;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private iniComment iniCtrl;
        private wifiConfig wifi;
        /// <summary>
        /// useTT and useFF are filled through ref by ioConfig.GetConfig, in LoadConfig and
        /// UIRefresh.
        /// </summary>
        private byte useTT;
        private byte useFF;
        /// <summary>
        /// ConfigID sets this to true. The watchdog page is then kept, and each monitor pass calls
        /// wdt.UpdateWDT.
        /// </summary>
        private bool hasWDT;
        private bool multiTypeCode;
        /// <summary>
        /// Created only when gIO is online, in ConfigID. Every access in RunMonitor sits behind an
        /// online check.
        /// </summary>
        private dipSwCtrl dipSW;
        /// <summary>
        /// hardwareAddress, hardwareFormat, hardwareTypeCode and hardwareConfig are written through
        /// ref by dipSW.UpdateDipSwich on every DIP read.
        /// </summary>
        private int hardwareAddress;
        private int hardwareFormat;
        private int hardwareTypeCode;
        private bool enableSoftwareConfig;
        private bool preSoftwareFlag;
        /// <summary>
        /// One-shot guard for frmPIR234_Activated, so monitoring is started once per window and not
        /// on every later activation.
        /// </summary>
        private bool frmActivated;
        /// <summary>
        /// Gate for input handlers. It is false until the first activation, false while a readback
        /// fills the controls, and false again after teardown. CommandDO, SetDOTriggerOption,
        /// SetPIREnStatus, OnConfigEvent and OnExceptionMessage do nothing while it is false.
        /// </summary>
        private bool activated;
        /// <summary>
        /// RunMonitor does real work only while this is true. It is cleared by Exit, by closing, by
        /// a grade 2 config event and by a nonzero result from the configuration write.
        /// </summary>
        private bool runFlag;
        /// <summary>
        /// The constructor's offline argument, kept so it can be passed to the dipSW, wifi and WDT
        /// child controls.
        /// </summary>
        private bool OfflineFlag;
        /// <summary>
        /// Relay mask held in place of the module when offline. CommandDO writes it and
        /// GetAlarmDIOStatus reads it back as the relay state.
        /// </summary>
        private uint OffLineDO;
        /// <summary>
        /// powerONValue and safeValue hold the masks last written by SetPowerOnSafeValue or read by
        /// GetPowerOnSafeConfig.
        /// </summary>
        private ushort powerONValue;
        private ushort safeValue;
        private bool supportParity;
        private bool supportDelay;
        private bool supportModbusEngineer;
        private bool supportModuleTypeCode;
        private byte[] lockBit;
        /// <summary>
        /// ChTempC has no initializer, so it is channel 0. The Fahrenheit, humidity and dew-point
        /// channels are 1 to 4.
        /// </summary>
        private short ChTempC;
        private bool hardwareConfig;
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        /// <summary>
        /// Incremented on every UI_Activated call and never reset, so after five calls every later
        /// call reports focus.
        /// </summary>
        private int updateCount;
        /// <summary>
        /// Set by any mouse move over the form; no key handler touches it.
        /// </summary>
        private bool keyPressed;
        /// <summary>
        /// The form's own finished flag, set to true during teardown. It is separate from
        /// gIO.updateFinished, which RunMonitor toggles.
        /// </summary>
        public bool updateFinished = true;
        private bool hasDipSW = true;
        /// <summary>
        /// One entry per DIP switch position, 0 or 1, filled by UpdateDipSwich. RunMonitor reads
        /// positions 0 to 13 from it.
        /// </summary>
        private byte[] dipArray = new byte[0x10];
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private byte[] useChannelTypeCode = new byte[0x100];
        private byte[] supportChannelTypeCode = new byte[0x100];
        private byte[] useAoChannelTypeCode = new byte[0x100];
        private byte[] supportAoChannelTypeCode = new byte[0x100];
        /// <summary>
        /// Relay states as last clicked, entry 0 for relay 0 and entry 1 for relay 1. Each entry
        /// holds 1 for on and 0 for off.
        /// </summary>
        private byte[] doBit = new byte[2];
        /// <summary>
        /// powerOnBit and safeBit hold one 0/1 entry per relay. GetPowerOnSafeConfig unpacks module
        /// masks into them, and the Power On and Safe buttons overwrite them from doBit.
        /// </summary>
        public byte[] powerOnBit = new byte[2];
        public byte[] safeBit = new byte[2];
        /// <summary>
        /// These channel numbers are passed to AIProtocol.ReadAI, and ChTempC also indexes the
        /// alarm arrays in getDOAlarmON.
        /// </summary>
        private short ChTempF = 1;
        private short ChHumid = 2;
        private short ChDewC = 3;
        private short ChDewF = 4;
        /// <summary>
        /// labelCnt labels, one per DIP switch position given in ConfigID.
        /// </summary>
        private Label[] lbBit = new Label[11];
        private IContainer components = null;
        private Timer timer1;
        private Button btnExit;
        private TabControl tabAI;
        private TabPage tbConfiguration;
        private Label lbBase;
        private Button btnSetting;
        private TabPage tbAI;
        private TabPage tbWDT;
        private TabPage tbEvent;
        private TabPage tbSummary;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private Timer tmrRefresh;
        private Panel panel2;
        private PictureBox lbHAlarmTempC;
        private Label label1;
        private TextBox txtAIDewF;
        private Label label7;
        private TextBox txtAITempF;
        private Button btnHClearTemperature;
        private Label label11;
        private Panel panel3;
        private Label label2;
        private RadioButton rdo01th;
        private RadioButton rdo1th;
        private Button btnHumidityUp;
        private Button btnHumidityDown;
        private TextBox txtHumidityOffset;
        private Button btnTemperatureUp;
        private Button btnTemperatureDown;
        private TextBox txtTemperatureOffset;
        private Label lbHumidity;
        private PictureBox picDT;
        private PictureBox picDTF;
        private PictureBox picT;
        private Label lbDew;
        private TextBox txtAIDewC;
        private PictureBox picTF;
        private TextBox txtAIHumid;
        private TextBox txtAITempC;
        private Label lbHAlm;
        private TextBox txtHLimitTempC;
        private ComboBox cboModeTempC;
        private Label lbAlarmMode;
        private Label lbHighLimit;
        private Button btnSetAlarm;
        private StatusBar statusBar;
        private TabPage tbPIR;
        private PictureBox pir3;
        private PictureBox pir2;
        private PictureBox pir1;
        private PictureBox pir0;
        private Label label9;
        private CheckBox ckPIR3;
        private CheckBox ckPIR2;
        private CheckBox ckPIR1;
        private CheckBox ckPIR0;
        private Label label8;
        private Label lbReadDI;
        private Label lbPIRStatus;
        private Label lbSec;
        private Label lbOnTime;
        private ComboBox cboRelayON;
        private Label label10;
        private ComboBox cboTrigger1;
        private Label label4;
        private TextBox txtOnDelay;
        private Label label6;
        private Label lbSensorout;
        private ComboBox cboTrigger0;
        private Button btnPir;
        private Label lbBuzzer;
        private ComboBox cboBuzzer;
        private Panel panelDO;
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;
        private CheckBox ckPirRelay1;
        private CheckBox ckPirRelay0;
        private Button btnPIROutput;
        private Label label3;
        private TextBox txtInaceiveTime;
        private Label label12;
        private short[] pirONDelayT = new short[0x10];
        private short[,] relayOutputOption = new short[2, 3];
        private bool[] pirEnableBits = new bool[4];
        /// <summary>
        /// Static, so the count is shared by every open window and is never reset.
        /// </summary>
        private static int waitTicks;

        static frmPIR234()
        {
        }

        /// <summary>
        /// The order matters here. The designer controls must exist before anything reads their
        /// size or position, gIO must be set before FormUICtrl takes it, and lockBit must be sized
        /// before ConfigID. A failure in the try block is reported through EventCenter.Raise, and
        /// construction still completes.
        /// </summary>
        public frmPIR234(CIO io, bool ifOffline)
        {
            // Creates and lays out every designer control; ConfigID, the event log and the summary
            // all position themselves against these controls.
            this.InitializeComponent();
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName name = executingAssembly.GetName();
            this.assemName = name.Name;
            // The version is kept as its dotted string form in assemVer.
            this.assemVer = name.Version.ToString();
            this.canShutdown = false;
            this.gIO = io;
            // Sets the flag on the shared gIO, so everything else holding this gIO sees the same
            // offline state.
            this.gIO.isOffline = ifOffline;
            // uiCtrl supplies DOCh, AICh, ID and Firmware to the rest of the form, so it must
            // exist before ConfigID and Load run.
            this.uiCtrl = new FormUICtrl(this.gIO, this);
            this.activated = false;
            // Holds the cboRelayON item values in the same order, 2 to 4194 seconds for positions
            // 0 to 15.
            this.pirONDelayT[0] = 2;
            this.pirONDelayT[1] = 4;
            this.pirONDelayT[2] = 6;
            this.pirONDelayT[3] = 8;
            this.pirONDelayT[4] = 0x10;
            this.pirONDelayT[5] = 33;
            this.pirONDelayT[6] = 0x31;
            this.pirONDelayT[7] = 0x42;
            this.pirONDelayT[8] = 0x83;
            this.pirONDelayT[9] = 0x106;
            this.pirONDelayT[10] = 0x189;
            this.pirONDelayT[11] = 0x20c;
            this.pirONDelayT[12] = 0x419;
            this.pirONDelayT[13] = 0x831;
            this.pirONDelayT[14] = 0xc4a;
            this.pirONDelayT[15] = 0x1062;
            // activated stays false until frmPIR234_Activated runs, so clicks and events that
            // arrive earlier are ignored.
            this.activated = false;
            // Handlers are attached only under these flags. frmPIR234_Closing and timer1_Tick
            // detach them under the same doModel check.
            if (io.needShow)
            {
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
            }
            if (this.gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            }
            try
            {
                this.OfflineFlag = ifOffline;
                // lockBit has one entry per relay channel and must be sized before ConfigID.
                this.lockBit = new byte[this.gIO.module.doCh];
                // ConfigID adds the DIP view, the configuration control, the Wi-Fi page and the
                // watchdog control. It catches its own exceptions, so the log and summary below
                // are still created.
                this.ConfigID();
                // The log and summary are sized to fill their tab pages as laid out by
                // InitializeComponent.
                this.evLog = new eventLog(this.gIO, this.tbEvent.Width, this.tbEvent.Height);
                this.tbEvent.Controls.Add(this.evLog);
                this.summary = new SummaryCtrl(this.gIO, this.tbSummary.Width, this.tbSummary.Height);
                this.tbSummary.Controls.Add(this.summary);
            }
            catch (Exception exception)
            {
                // The message goes to EventCenter listeners, and the constructor then returns
                // normally with whatever was built.
                EventCenter.Raise(exception.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Unlike the other buttons, this does not raise Var.waitFlag. SetDOTriggerOption sends
        /// nothing unless activated is set.
        /// </summary>
        private void btnPir_Click(object sender, EventArgs e)
        {
            this.SetDOTriggerOption();
        }

        private void btnPIROutput_Click(object sender, EventArgs e)
        {
            // While waitFlag is set, tmrRefresh_Tick skips RunMonitor, so a polling pass cannot
            // interleave with this write. The flag is cleared on every path out.
            Var.waitFlag = true;
            try
            {
            // When waitReady returns false nothing is sent, and the finally block still clears
            // waitFlag.
            if (Var.waitReady())
            {
                short outputTime = 0;
                CmdDebug dbg = new CmdDebug("Set");
                // The module receives the list position, not the number of seconds. Position 5
                // means 33 sec, so the cboRelayON item order must not change.
                outputTime = (short) this.cboRelayON.SelectedIndex;
                dbg = new CmdDebug("Set");
                if (DIOProtocol.SetPIR_ONDelayTime(this.gIO, ref dbg, outputTime) == 0)
                {
                    // The module's value is read back so the combo shows what was stored.
                    // GetPIR_ONDelayTime must return 0..15 to be a valid SelectedIndex.
                    this.GetPIROutputOnTime();
                }
                // The three settings are written one after another, and each is read back on its
                // own. A failure in one does not stop the next.
                this.SetONDelay(Convert.ToInt16(this.txtOnDelay.Text));
                // SetONDelay and SetPIROffTime parse their text boxes with Convert.ToInt16, which
                // throws on non-numeric text such as the two spaces the designer puts in each box.
                // The exception leaves this handler, and the finally block still clears waitFlag.
                this.SetPIROffTime();
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Stores the relays as currently clicked as the power-on value. SetPowerOnSafeValue sends
        /// safeBit with it as it already stands.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int num = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                num = 0;
                // The loop runs over uiCtrl.DOCh entries of the two-entry arrays.
                while (num < this.uiCtrl.DOCh)
                {
                    // doBit is written only by CommandDO, so this copies the relays as last
                    // clicked in this window, not as read from the module.
                    this.powerOnBit[num] = this.doBit[num];
                    num++;
                }
                // The power-on and safe buttons are enabled only while Read DO is selected, as set
                // in UpdateDIOStatus. The readback in GetPowerOnSafeConfig therefore stores the
                // new masks without changing any check box.
                this.SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same flow as btnPowerOn_Click, but the clicked relay states become the safe value and
        /// powerOnBit is resent unchanged.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int num = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                num = 0;
                while (num < this.uiCtrl.DOCh)
                {
                    this.safeBit[num] = this.doBit[num];
                    num++;
                }
                this.SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Writes the configuration page to the module. Remote modules go through iniCtrl, Wi-Fi
        /// modules through the Wi-Fi control, and all others through ConfigCtrl. waitFlag is
        /// cleared on every path that does not throw.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            byte portOfIP = 0xff;
            short value = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    if (this.gIO.isRemote)
                    {
                        // The remote write has no result to check and is not followed by a reload.
                        this.iniCtrl.ToRemote();
                    }
                    else
                    {
                        if (this.gIO.useProtocol == 2)
                        {
                            value = this.wifi.UpdateWiFiConfig();
                        }
                        else
                        {
                            // Because gIO is passed by ref, UpdateModuleConfig can replace the
                            // form's gIO reference before LoadConfig reads from it.
                            value = this.ioConfig.UpdateModuleConfig(ref this.gIO, portOfIP);
                        }
                        // A nonzero result from the module or WiFi update closes the window.
                        // runFlag and waitFlag are cleared first so polling stops and the close
                        // teardown can proceed.
                        if (value != 0)
                        {
                            Var.waitFlag = false;
                            this.runFlag = false;
                            base.Close();
                        }
                        else
                        {
                            // Only a zero result reloads, so the fields show what the module now
                            // holds.
                            this.LoadConfig();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // An exception from any of the writes is reported under the title "Show type
                    // code error". The window stays open.
                    Var.waitFlag = false;
                    EventCenter.Raise(exception.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Called after a successful configuration write. For protocol 2 the serial settings are
        /// not read, because the Wi-Fi control holds the configuration; the ON delay is read for
        /// every protocol.
        /// </summary>
        private void LoadConfig()
        {
            if (this.gIO.useProtocol != 2)
            {
                this.ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
            }
            this.GetONDelay();
        }

        /// <summary>
        /// The temperature offset lowered by one step. An offset of 1.25 with the 0.1 step gives
        /// 1.15, within floating-point rounding, and that absolute value is sent to the module.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double num = Convert.ToDouble(this.txtTemperatureOffset.Text);
                // The step is 1 or 0.1, chosen by the shared radio pair. The new offset is sent
                // absolute, built from the text box value.
                if (this.rdo1th.Checked)
                {
                    num -= 1.0;
                }
                else
                {
                    num -= 0.1;
                }
                short num2 = 0;
                CmdDebug debug = new CmdDebug("SetHumidityOffset");
                // A nonzero result leaves the text box as it was, so the next click steps from the
                // old value again.
                num2 = AIProtocol.SetSensorOffset(this.gIO, ref debug, num, SensorType.temperature);
                if (num2 == 0)
                {
                    // The offset is read back so the box shows the module's stored value,
                    // formatted by Double2Str.
                    this.GetTemperatureOffset();
                }
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// The temperature offset raised by one step. An offset of 0.5 with the 1 step gives 1.5,
        /// which is sent as the new absolute offset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double num = Convert.ToDouble(this.txtTemperatureOffset.Text);
                if (this.rdo1th.Checked)
                {
                    num += 1.0;
                }
                else
                {
                    num += 0.1;
                }
                short num2 = 0;
                CmdDebug debug = new CmdDebug("SetHumidityOffset");
                // Only a zero result triggers the readback that refreshes txtTemperatureOffset.
                num2 = AIProtocol.SetSensorOffset(this.gIO, ref debug, num, SensorType.temperature);
                if (num2 == 0)
                {
                    this.GetTemperatureOffset();
                }
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Same as the temperature buttons, but it works on txtHumidityOffset and
        /// SensorType.humidity. An offset of 2 with the 0.1 step sends 2.1.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double num = Convert.ToDouble(this.txtHumidityOffset.Text);
                if (this.rdo1th.Checked)
                {
                    num += 1.0;
                }
                else
                {
                    num += 0.1;
                }
                short num2 = 0;
                CmdDebug debug = new CmdDebug("SetHumidityOffset");
                // On success the stored humidity offset is read back into the box through
                // GetHumidityOffset.
                num2 = AIProtocol.SetSensorOffset(this.gIO, ref debug, num, SensorType.humidity);
                if (num2 == 0)
                {
                    this.GetHumidityOffset();
                }
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Lowers the humidity offset by the selected step. An offset of 0 with the 1 step sends
        /// -1.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double num = Convert.ToDouble(this.txtHumidityOffset.Text);
                if (this.rdo1th.Checked)
                {
                    num -= 1.0;
                }
                else
                {
                    num -= 0.1;
                }
                short num2 = 0;
                CmdDebug debug = new CmdDebug("SetHumidityOffset");
                // A failed write leaves the box unchanged, and the readback is skipped.
                num2 = AIProtocol.SetSensorOffset(this.gIO, ref debug, num, SensorType.humidity);
                if (num2 == 0)
                {
                    this.GetHumidityOffset();
                }
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Clears the temperature alarm latch on channel ChTempC. Nothing is read back here; the
        /// next monitor pass redraws the alarm indicator through getDOAlarmON.
        /// </summary>
        private void btnHClearTemperature_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug dbg = new CmdDebug("Clear_Temperature_High_Latch");
                AIProtocol.ClearAI_AlarmLatch(this.gIO, ref dbg, 1, this.ChTempC);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// One monitoring pass, run on the UI thread. It refreshes the DIP labels, reads the five
        /// sensor channels, redraws the alarm indicator, refreshes the relay and PIR view and
        /// updates the watchdog. It returns the ticks elapsed since the last real pass started.
        /// </summary>
        public uint RunMonitor()
        {
            int num = this.uiCtrl.DOCh;
            short num2 = 0;
            string[] strArray = new string[0x10];
            string[] strArray2 = new string[0x10];
            int index = 0;
            int num5 = 0;
            strArray[0] = "PIR 1 Enabled";
            strArray[1] = "PIR 2 Enabled";
            strArray[2] = "PIR 3 Enabled";
            strArray[3] = "PIR 4 Enabled";
            strArray[4] = "DCON";
            strArray[5] = "Software Configuration";
            strArray[6] = "AA = Base + 16";
            strArray[7] = "INIT True";
            strArray2[0] = "PIR 1 Disabled";
            strArray2[1] = "PIR 2 Disabled";
            strArray2[2] = "PIR 3 Disabled";
            strArray2[3] = "PIR 4 Disabled";
            strArray2[4] = "Modbus RTU";
            strArray2[5] = "Hardware Configuration";
            strArray2[6] = "AA = Base";
            strArray2[7] = "INIT False";
            bool hasInitDipSW = false;
            if (this.runFlag)
            {
                try
                {
                    // Start of the timed span. Everything up to the oneLoopTime line, including
                    // the 20 ms sleep, counts toward the next refresh interval.
                    this.startLoopTime = this.gIO.GetTicks();
                    // Cleared while the pass runs. Closing and timer1_Tick wait until it is true
                    // again before they tear down.
                    this.gIO.updateFinished = false;
                    // The DIP switch panel is only built when online, and the DIP read does not
                    // apply to protocol 2. Both cases skip this block.
                    if ((this.gIO.useProtocol != 2) && !this.gIO.isOffline)
                    {
                        num2 = 0;
                        // Fills dipArray and the hardware fields from the module's switches.
                        // hasInitDipSW is only received here.
                        this.dipSW.UpdateDipSwich(this.dipArray, ref this.hardwareAddress, ref this.hardwareConfig, ref this.hardwareFormat, ref this.hardwareTypeCode, ref hasInitDipSW);
                        // Eight ON times, picked by three switches through num5 below.
                        short[] numArray = new short[] { 6, 0x10, 0x21, 0x42, 0x83, 0x106, 0x20c, 0x419 };
                        // Relay trigger source text. Index 0 means command, 1 means PIR and 2
                        // means temperature alarm.
                        string[] strArray3 = new string[] { " by Command", " by PIR", " by Temperature Alarm" };
                        // Labels 0 to 3 show the PIR enables from switches 10 to 13. Only a value
                        // of exactly 1 counts as on.
                        if (this.dipArray[10] == 1)
                        {
                            this.lbBit[0].Text = strArray[0];
                        }
                        else
                        {
                            this.lbBit[0].Text = strArray2[0];
                        }
                        if (this.dipArray[11] == 1)
                        {
                            this.lbBit[1].Text = strArray[1];
                        }
                        else
                        {
                            this.lbBit[1].Text = strArray2[1];
                        }
                        if (this.dipArray[12] == 1)
                        {
                            this.lbBit[2].Text = strArray[2];
                        }
                        else
                        {
                            this.lbBit[2].Text = strArray2[2];
                        }
                        if (this.dipArray[13] == 1)
                        {
                            this.lbBit[3].Text = strArray[3];
                        }
                        else
                        {
                            this.lbBit[3].Text = strArray2[3];
                        }
                        // Labels 4 to 7 read switches 9, 8, 7 and 6 in that order, for protocol,
                        // configuration source, address base and INIT.
                        if (this.dipArray[9] == 1)
                        {
                            this.lbBit[4].Text = strArray[4];
                        }
                        else
                        {
                            this.lbBit[4].Text = strArray2[4];
                        }
                        if (this.dipArray[8] == 1)
                        {
                            this.lbBit[5].Text = strArray[5];
                        }
                        else
                        {
                            this.lbBit[5].Text = strArray2[5];
                        }
                        if (this.dipArray[7] == 1)
                        {
                            this.lbBit[6].Text = strArray[6];
                        }
                        else
                        {
                            this.lbBit[6].Text = strArray2[6];
                        }
                        if (this.dipArray[6] == 1)
                        {
                            this.lbBit[7].Text = strArray[7];
                        }
                        else
                        {
                            this.lbBit[7].Text = strArray2[7];
                        }
                        // Three DIP switches select the relay trigger pair, with dipArray[3] as
                        // the lowest bit. Switches 1,1,0 give index 3, so both relays show "by
                        // Temperature Alarm".
                        index = (this.dipArray[3] + (this.dipArray[4] * 2)) + (this.dipArray[5] * 4);
                        switch (index)
                        {
                            // Indexes 0 to 3 pair PIR and temperature alarm, and indexes 4 to 7
                            // bring in command control. Index 6 gives DO0 by Command and DO1 by
                            // PIR. A value outside 0 to 7 matches no case and leaves both labels
                            // unchanged.
                            case 0:
                                this.lbBit[8].Text = "DO0" + strArray3[1];
                                this.lbBit[9].Text = "DO1" + strArray3[1];
                                break;

                            case 1:
                                this.lbBit[8].Text = "DO0" + strArray3[1];
                                this.lbBit[9].Text = "DO1" + strArray3[2];
                                break;

                            case 2:
                                this.lbBit[8].Text = "DO0" + strArray3[2];
                                this.lbBit[9].Text = "DO1" + strArray3[1];
                                break;

                            case 3:
                                this.lbBit[8].Text = "DO0" + strArray3[2];
                                this.lbBit[9].Text = "DO1" + strArray3[2];
                                break;

                            case 4:
                                this.lbBit[8].Text = "DO0" + strArray3[1];
                                this.lbBit[9].Text = "DO1" + strArray3[0];
                                break;

                            case 5:
                                this.lbBit[8].Text = "DO0" + strArray3[2];
                                this.lbBit[9].Text = "DO1" + strArray3[0];
                                break;

                            case 6:
                                this.lbBit[8].Text = "DO0" + strArray3[0];
                                this.lbBit[9].Text = "DO1" + strArray3[1];
                                break;

                            case 7:
                                this.lbBit[8].Text = "DO0" + strArray3[0];
                                this.lbBit[9].Text = "DO1" + strArray3[0];
                                break;
                        }
                        // Three DIP switches select the ON time from numArray, with dipArray[0] as
                        // the lowest bit. Switches 1,0,1 give index 5, which shows "262 sec".
                        num5 = this.dipArray[0] + (this.dipArray[1] * 2) + (this.dipArray[2] * 4);
                        this.lbBit[10].Text = numArray[num5].ToString() + " sec";
                    }
                    // num2 marks how far the pass got. The status bar shows it on an exception,
                    // where 0 means the DIP step and 5 means the live readings.
                    num2 = 5;
                    // These steps run even when the DIP block was skipped because the module is
                    // offline or uses protocol 2. An exception in any of them skips the rest of
                    // the pass.
                    this.ReadAI();
                    this.getDOAlarmON();
                    // Refreshes either the live relay and PIR state or the stored power-on or safe
                    // values, depending on the radio selection.
                    this.UpdateDIOStatus();
                    if (this.hasWDT)
                    {
                        this.wdt.UpdateWDT();
                    }
                    // The sleep blocks the UI thread and adds 20 ms to oneLoopTime, so it also
                    // lengthens the next tmrRefresh interval.
                    Thread.Sleep(20);
                }
                catch (Exception exception)
                {
                    // The step number and exception text replace the status bar message. The pass
                    // then ends normally, so the caller never sees the exception.
                    this.statusBar.Text = "RunMonitor Exception at step  " + num2.ToString() + "  " + exception.Message;
                }
                // tmrRefresh_Tick turns this into the next timer interval.
                this.gIO.oneLoopTime = this.gIO.GetTicks() - this.startLoopTime;
                // Closing waits on gIO.updateFinished, so it must be set again after every pass,
                // including one that threw.
                this.gIO.updateFinished = true;
            }
            else
            {
                this.gIO.updateFinished = true;
            }
            // This is set even when runFlag is off, so a caller waiting for the first update is
            // never left blocked.
            this.gIO.hasFinishFirstUpdate = true;
            // When runFlag is off, startLoopTime keeps the start of the last real pass, so the
            // result grows with time since then.
            return (uint) (this.gIO.GetTicks() - this.startLoopTime);
        }

        /// <summary>
        /// Rebuilds the summary page from the current module state.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.summary.UpdateSummarize();
        }

        /// <summary>
        /// Saves the IO summary through gIO.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            this.gIO.SaveIOSummary();
        }

        /// <summary>
        /// runFlag is cleared before Close, so no pass started by a timer does real work while the
        /// closing code waits.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.runFlag = false;
            base.Close();
        }

        /// <summary>
        /// The alarm mode and limit are written inside the waitFlag window, so no polling pass runs
        /// between the writes.
        /// </summary>
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                this.UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Click handler for both relay check boxes. It sends the new relay state only when the
        /// handlers are active, the command is ready, panelDO is enabled (alarm disabled) and Read
        /// DO is selected.
        /// </summary>
        private void CommandDO(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox) sender;
            if (this.activated)
            {
                Var.waitFlag = true;
                if ((Var.waitReady() && this.panelDO.Enabled) && this.rdo_DO.Checked)
                {
                    // The channel number comes from the check box Tag, which is "0" for
                    // ckPirRelay0 and "1" for ckPirRelay1; it indexes doBit, so a Tag outside 0..1
                    // would overrun the two-entry array.
                    short channel = Convert.ToInt16(box.Tag);
                    CmdDebug dbg = new CmdDebug("");
                    dbg = new CmdDebug("AI_DOOutput");
                    short num2 = 0;
                    if (box.Checked)
                    {
                        // The loop below rebuilds every doBit entry from both boxes, so doBit ends
                        // up matching both boxes and not only the clicked one.
                        this.doBit[channel] = 1;
                    }
                    else
                    {
                        this.doBit[channel] = 0;
                    }
                    for (int i = 0; i < this.uiCtrl.DOCh; i++)
                    {
                        // Entry 0 comes from ckPirRelay0, and any other index comes from
                        // ckPirRelay1.
                        this.doBit[i] = (byte) ((((i == 0) ? this.ckPirRelay0 : this.ckPirRelay1).Checked) ? 1 : 0);
                        // Packs the relay bits into one mask, with bit i taken from doBit[i]. For
                        // example, doBit {1,1} gives 3 and doBit {0,1} gives 2.
                        num2 = (short) (num2 + ((short) (this.doBit[i] << (i & 0x1f))));
                    }
                    // A protocol value above 0 writes only the clicked relay. Protocol 0 writes
                    // every relay at once as a mask, with channel -1.
                    if (this.gIO.useProtocol > 0)
                    {
                        AIProtocol.SetAI_DOOutput(this.gIO, ref dbg, channel, (short) this.doBit[channel]);
                    }
                    else
                    {
                        AIProtocol.SetAI_DOOutput(this.gIO, ref dbg, -1, num2);
                    }
                    // Offline there is no module to read back, so the mask is kept here.
                    // GetAlarmDIOStatus then shows it as the relay state.
                    if (this.gIO.isOffline)
                    {
                        this.OffLineDO = (uint) num2;
                    }
                }
                // waitFlag is raised and cleared only inside the activated branch, so an ignored
                // click leaves it untouched.
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sets the module's feature flags and builds the configuration-page child controls: the
        /// DIP view and labels when online, ConfigCtrl, the Wi-Fi control for protocol 2,
        /// iniComment for remote or slotted modules, and the watchdog control. An exception skips
        /// the remaining steps and is raised through EventCenter.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                // Widens lbBase by 10 on each call, before the DIP labels copy its size.
                this.lbBase.Width += 10;
                // Set on the shared module description, so other holders of gIO see the module as
                // hardware-configurable.
                this.gIO.module.hasHardwareConfig = true;
                this.hasWDT = true;
                this.supportModuleTypeCode = false;
                this.multiTypeCode = false;
                this.supportDelay = true;
                this.supportParity = true;
                this.supportModbusEngineer = false;
                this.lbBase.Text = "Base = 128";
                if (!this.gIO.isOffline)
                {
                    // dipSW exists only when online. Code that touches it is guarded by the same
                    // offline checks.
                    this.dipSW = new dipSwCtrl(this.gIO, this.OfflineFlag, this.lbBase.Top + this.lbBase.Height, 14, Color.Red, true);
                    this.tbConfiguration.Controls.Add(this.dipSW);
                    // Aligns the DIP view with the right edge of the configuration page.
                    this.dipSW.Left = this.tbConfiguration.Width - this.dipSW.Width;
                    // Maps label index to switch position. Labels 0..7 sit beside switches 0..7,
                    // and labels 8, 9 and 10 sit beside switches 9, 10 and 12.
                    int[] numArray = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 9, 10, 12 };
                    for (int index = 0; index < 11; index++)
                    {
                        // Each label copies lbBase's size and background. It sits at lbBase's left
                        // edge, at the height SwitchLocation gives for its mapped switch.
                        this.lbBit[index] = new Label();
                        this.lbBit[index].Text = index.ToString();
                        this.lbBit[index].Size = this.lbBase.Size;
                        this.lbBit[index].BackColor = this.lbBase.BackColor;
                        this.tbConfiguration.Controls.Add(this.lbBit[index]);
                        this.lbBit[index].Location = new Point(this.lbBase.Left, this.dipSW.SwitchLocation(numArray[index]));
                    }
                }
                // These assignments repeat or change the earlier ones and take effect last:
                // supportModbusEngineer ends true and lbBase shows "Base = Rotary + 160".
                this.supportModuleTypeCode = false;
                this.multiTypeCode = false;
                this.supportModbusEngineer = true;
                this.lbBase.Text = "Base = Rotary + 160";
                this.btnSetting.Left = this.lbBase.Left;
                this.supportDelay = true;
                this.supportParity = true;
                // TabPages[0] is tbConfiguration, which InitializeComponent adds first.
                this.ioConfig = new ConfigCtrl(this.gIO);
                this.tabAI.TabPages[0].Controls.Add(this.ioConfig);
                // Protocol 2 (Wi-Fi) shows and writes the Wi-Fi page (btnSetting_Click) in place
                // of the serial settings.
                if (this.gIO.useProtocol == 2)
                {
                    this.ioConfig.Visible = false;
                    this.wifi = new wifiConfig(this.gIO, this.OfflineFlag);
                    this.tbConfiguration.Controls.Add(this.wifi);
                    // The Wi-Fi control loads its own settings here. LoadConfig later skips
                    // ioConfig for protocol 2.
                    this.wifi.LoadConfig();
                }
                // Remote or slotted modules hide the DIP view and write through iniComment
                // instead. An ru87K module keeps the local layout.
                if ((this.gIO.isRemote || (this.gIO.slotLocate >= 0)) && !this.gIO.module.ru87K)
                {
                    this.lbBase.Visible = false;
                    // The labels and DIP view exist only when online, so hiding them is guarded
                    // the same way.
                    if (!this.gIO.isOffline)
                    {
                        for (int index = 0; index < 11; index++)
                        {
                            this.lbBit[index].Visible = false;
                        }
                        this.dipSW.Visible = false;
                    }
                    this.iniCtrl = new iniComment(this.gIO);
                    this.tabAI.TabPages[0].Controls.Add(this.iniCtrl);
                    // iniCtrl sits above btnSetting, one button height plus 10 higher, and the
                    // button is widened to match it.
                    this.iniCtrl.Location = new Point(this.btnSetting.Left, (this.btnSetting.Top - this.btnSetting.Height) - 10);
                    this.btnSetting.Width = this.iniCtrl.Width;
                    this.btnSetting.Text = "Write Configurations to I/O Module";
                }
                else
                {
                    this.btnSetting.Text = "Set";
                }
                if (this.hasWDT)
                {
                    this.wdt = new WDTCtrl(this.gIO, this.OfflineFlag);
                    int num2 = 0;
                    // The watchdog page is found by Name, so its position in TabPages does not
                    // matter.
                    foreach (TabPage page in this.tabAI.TabPages)
                    {
                        if (page.Name == "tbWDT")
                        {
                            break;
                        }
                        num2++;
                    }
                    // The watchdog control is added at the top of the tbWDT page.
                    this.tabAI.TabPages[num2].Controls.Add(this.wdt);
                    this.wdt.Top = 0;
                }
                else
                {
                    int num3 = 0;
                    foreach (TabPage page2 in this.tabAI.TabPages)
                    {
                        if (page2.Name == "tbWDT")
                        {
                            break;
                        }
                        num3++;
                    }
                    this.tabAI.TabPages.RemoveAt(num3);
                }
            }
            catch (Exception exception)
            {
                // The rest of the layout is skipped, and the message goes to EventCenter
                // listeners.
                EventCenter.Raise(exception.Message, "ConfigID failed ");
            }
        }

        private void cboRelayON_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tbPIR_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs once per window. The first activation starts monitoring and does one pass right
        /// away so readings appear at once.
        /// </summary>
        private void frmPIR234_Activated(object sender, EventArgs e)
        {
            if (!this.frmActivated)
            {
                // Notifies EventCenter listeners that this gIO's window is active before
                // monitoring starts.
                EventCenter.OnActivateUIEvent(this.gIO);
                this.frmActivated = true;
                this.activated = true;
                this.runFlag = true;
                // This immediate pass also sets gIO.hasFinishFirstUpdate, so the first update is
                // marked done without waiting for a timer tick.
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Closing is never cancelled here; e.Cancel is left untouched. The method only stops
        /// monitoring and arranges teardown.
        /// </summary>
        private void frmPIR234_Closing(object sender, CancelEventArgs e)
        {
            this.runFlag = false;
            // Reset so that a later hasFinishFirstUpdate = true comes only from a pass run after
            // this point.
            this.gIO.hasFinishFirstUpdate = false;
            // On platform 0, closing does not block. timer1 polls every 10 ms until the running
            // pass reports updateFinished, then timer1_Tick tears down. Elsewhere, the code sleeps
            // 200 ms and checks once.
            if (Utility.OSPlatform == 0)
            {
                this.timer1.Interval = 10;
                this.timer1.Enabled = true;
            }
            else
            {
                Thread.Sleep(200);
                // Counts this single check in the shared waitTicks.
                waitTicks++;
                if (this.gIO.updateFinished)
                {
                    // Teardown: gIO.quit is set, handlers are gated off and canShutdown is
                    // reported. If updateFinished is still false, this path sets none of these.
                    this.gIO.quit = true;
                    this.activated = false;
                    this.updateFinished = true;
                    this.canShutdown = true;
                    // Removing a freshly created delegate works because delegates compare equal by
                    // target and method.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                    if (this.gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                    }
                }
            }
        }

        private void frmPIR234_Load(object sender, EventArgs e)
        {
            // The About page is removed before layout, so it never shows. ConfigID finds the
            // watchdog page by name, so the change in page indexes does not affect it.
            this.tabAI.Controls.Remove(this.tbAbout);
            try
            {
                // ru87K modules and local modules both place btnSetting at the configuration
                // page's lower right. Only a remote module that is not ru87K moves it onto the
                // form beside Exit.
                if (!this.gIO.module.ru87K)
                {
                    if (this.gIO.isRemote)
                    {
                        // Remote mode moves btnSetting from the configuration page to the form
                        // beside Exit, with the iniComment control next to it.
                        this.tbConfiguration.Controls.Remove(this.btnSetting);
                        base.Controls.Add(this.btnSetting);
                        this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                        this.btnSetting.Text = "Write Configurations to I/O Module";
                        this.iniCtrl = new iniComment(this.gIO);
                        base.Controls.Add(this.iniCtrl);
                        this.iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                        this.iniCtrl.Height = this.btnSetting.Height + 10;
                        // AdjustUI receives the moved button, so iniCtrl can size itself against
                        // it.
                        this.iniCtrl.AdjustUI(this.btnSetting);
                    }
                    else
                    {
                        // Places btnSetting 30 pixels in from the right and bottom edges of the
                        // configuration page.
                        this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
                    }
                }
                else
                {
                    this.btnSetting.Location = new Point((this.tbConfiguration.Width - this.btnSetting.Width) - 30, (this.tbConfiguration.Bottom - this.btnSetting.Height) - 30);
                }
                // Makes btnSetting the same height as Exit, whichever layout branch ran.
                this.btnSetting.Height = this.btnExit.Height;
                // The window size follows the Exit button and tab page. It adds 55 below the
                // status bar and 35 to the right of the configuration page.
                base.Height = ((this.btnExit.Top + this.btnExit.Height) + this.statusBar.Height) + 0x37;
                // With the page at left 4 and width 900, the window becomes 939 wide; with Exit at
                // top 500, height 28 and a 24-high status bar, it becomes 607 tall.
                base.Width = (this.tbConfiguration.Left + this.tbConfiguration.Width) + 0x23;
                this.uiCtrl.GetUIText();
                // The English UI text is saved once per gIO. LangSaved stops repeat writes on
                // later opens.
                if (!this.gIO.LangSaved)
                {
                    this.gIO.LangSaved = true;
                    // SaveUILanguage sits between GetUIText and LoadUIText and receives gIO.uiName
                    // and gIO.uiValue under the language name English.
                    Document.SaveUILanguage(this.gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
                }
                this.uiCtrl.LoadUIText();
                // Reads every module setting into the controls. An exception anywhere in this
                // block is raised as "Exception at Form Load", and the title below is still set.
                this.UIRefresh();
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "Exception at Form Load");
            }
            string str = string.Empty;
            if (this.gIO.useProtocol == 2)
            {
                // Protocol 2 titles are prefixed with the address and port, such as an IP followed
                // by [502].
                str = this.gIO.IP + "[" + this.gIO.tcpPort.ToString() + "] ";
            }
            if (this.gIO.isRemote)
            {
                // Firmware shows as four hex digits, so 418 becomes "01A2". Protocol 2 titles
                // start with IP[port].
                this.Text = this.uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", this.uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else if (this.gIO.isOffline && !this.gIO.isRemote)
            {
                // The !isRemote test always holds here, because remote modules took the first
                // branch.
                this.Text = this.uiCtrl.ID + " [Offline Configuration]";
            }
            else
            {
                this.Text = str + this.uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", this.uiCtrl.Firmware) + "]";
            }
        }

        /// <summary>
        /// Any mouse movement counts toward UI_Activated reporting focus.
        /// </summary>
        private void frmPIR234_MouseMove(object sender, MouseEventArgs e)
        {
            this.keyPressed = true;
        }

        /// <summary>
        /// Reads the PIR inactive time into txtInaceiveTime. On failure the box keeps its previous
        /// text.
        /// </summary>
        private void GetPIR_OFF_Time()
        {
            short dtimeOff = 0;
            CmdDebug dbg = new CmdDebug("");
            if (DIOProtocol.GetPIR_InactiveOutputTime(this.gIO, ref dbg, ref dtimeOff) == 0)
            {
                this.txtInaceiveTime.Text = dtimeOff.ToString();
            }
        }

        /// <summary>
        /// Reads the temperature high limit into txtHLimitTempC and the alarm mode into
        /// cboModeTempC. It then enables or disables panelDO by the mode, leaving panelDO enabled
        /// if the mode read fails.
        /// </summary>
        public short GetAlarmConfig()
        {
            short num = 0;
            float num2 = 0f;
            short mode = 0;
            CmdDebug dbg = new CmdDebug("");
            bool flag = false;
            dbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            if ((num = AIProtocol.GetSimpleAI_AlarmLimit(this.gIO, ref dbg, -1, 1, ref num2)) == 0)
            {
                // With a protocol value above 0, the limit travels in hundredths. A stored 3050
                // shows as 30.5. UpdateAlarmConfig applies the reverse scaling.
                if (this.gIO.useProtocol > 0)
                {
                    num2 /= 100f;
                }
                this.txtHLimitTempC.Text = num2.ToString();
            }
            short channel = 0;
            short alarmON_LatchStatus = 0;
            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            if ((num = AIProtocol.GetSimpleAI_AlarmConfig(this.gIO, ref dbg, ref mode, ref channel, ref alarmON_LatchStatus)) == 0)
            {
                // The mode indexes Disable, Momentary and Latch, so it must be 0 to 2.
                this.cboModeTempC.SelectedIndex = mode;
                if (mode != 0)
                {
                    flag = true;
                }
            }
            // Any alarm mode other than Disable disables panelDO. Manual relay, power-on and
            // safe-value controls stay unavailable while the temperature alarm is active.
            if (flag)
            {
                this.panelDO.Enabled = false;
            }
            else
            {
                this.panelDO.Enabled = true;
            }
            // Returns the result of the alarm-mode read only. A failed limit read is not reflected
            // here.
            return num;
        }

        /// <summary>
        /// Shows the relay states in the two relay boxes, the overall PIR status as text and each
        /// sensor's activity as a colored dot. Offline, the relays come from OffLineDO and the DI
        /// display is left blank at zero.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            short num = 0;
            short doStatus = 0;
            short value = 0;
            short diStatus = 0;
            CmdDebug dbg = new CmdDebug("GetAlarmStatus_DIO");
            string[] strArray = new string[] { "OFF", "ON" };
            CheckBox[] boxArray = new CheckBox[] { this.ckPirRelay0, this.ckPirRelay1 };
            byte[] bits = new byte[2];
            byte[] buffer4 = new byte[this.gIO.module.diCh];
            // Clearing activated makes CommandDO, SetDOTriggerOption, SetPIREnStatus,
            // OnConfigEvent and OnExceptionMessage ignore input until the readback sets it again.
            this.activated = false;
            if (this.gIO.isOffline)
            {
                // Offline the DI status stays 0, so the PIR status reads "OFF" and every sensor
                // dot is drawn in the off color.
                doStatus = (short) this.OffLineDO;
                num = 0;
            }
            else
            {
                num = AIProtocol.GetSimpleAI_AlarmStatus_DIO(this.gIO, ref dbg, ref value, ref doStatus, ref diStatus);
            }
            if (num == 0)
            {
                // boxArray has two entries, so module.doCh must not exceed 2 here.
                Var.toBinary((uint) ((ushort) doStatus), this.gIO.module.doCh, bits);
                for (int i = 0; i < this.gIO.module.doCh; i++)
                {
                    if (bits[i] > 0)
                    {
                        // doStatus 2 unpacks to bits {0,1}, so ckPirRelay0 is cleared and
                        // ckPirRelay1 is checked. Setting Checked from code does not raise Click,
                        // so this does not call CommandDO.
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                }
                // DI bit 0 is the overall PIR status and is shown as text. Bits 1..4 light
                // pir0..pir3. Entry 0 of this array is never used, because bit 0 takes the text
                // branch. diCh must not exceed 5.
                PictureBox[] boxArray2 = new PictureBox[] { null, this.pir0, this.pir1, this.pir2, this.pir3 };
                // diStatus 3 gives bits 0 and 1 set: the status reads "ON", pir0 is lit and pir1
                // to pir3 are drawn off.
                Var.toBinary((uint) ((ushort) diStatus), this.gIO.module.diCh, buffer4);
                for (int j = 0; j < this.gIO.module.diCh; j++)
                {
                    if (j == 0)
                    {
                        // The bit value indexes {"OFF","ON"}, so only 0 or 1 is valid.
                        this.lbPIRStatus.Text = strArray[buffer4[0]];
                    }
                    else if (buffer4[j] > 0)
                    {
                        this.SetAlarmColor(boxArray2[j], true);
                    }
                    else
                    {
                        this.SetAlarmColor(boxArray2[j], false);
                    }
                }
            }
            // Set again whether or not the read succeeded, so a failed read does not leave input
            // handling off.
            this.activated = true;
            return num;
        }

        /// <summary>
        /// Reads the high and low alarm flags for all channels at once and redraws lbHAlarmTempC
        /// from entry ChTempC of alarmON_Low. The indicator is not redrawn when the read fails.
        /// </summary>
        private void getDOAlarmON()
        {
            uint doAlarmON_Low = 0;
            uint doAlarmON_High = 0;
            // Both arrays need an entry per AI channel, and ChTempC must be below uiCtrl.AICh.
            byte[] alarmON_Low = new byte[(int) this.uiCtrl.AICh];
            byte[] alarmON_High = new byte[(int) this.uiCtrl.AICh];
            CmdDebug dbg = new CmdDebug("GetAIAlarmON_HiLo");
            this.activated = false;
            if (AIProtocol.GetAIAlarmON_HiLo(this.gIO, ref dbg, -1, ref doAlarmON_Low, ref doAlarmON_High, alarmON_Low, alarmON_High) == 0)
            {
                if (alarmON_Low[this.ChTempC] > 0)
                {
                    this.SetAlarmColor(this.lbHAlarmTempC, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmTempC, false);
                }
            }
            this.activated = true;
        }

        /// <summary>
        /// Shows the buzzer and relay trigger options and, for each relay, enables its box only
        /// under command control. It returns the read's status code.
        /// </summary>
        public short GetDOTrigOption()
        {
            short num = 0;
            short value = 0;
            short num3 = 0;
            short num4 = 0;
            CmdDebug dbg = new CmdDebug("GetPIR_OutputTrigOption");
            this.activated = false;
            // Order of results: buzzer first, then DO0 trigger, then DO1 trigger. Each value must
            // be a valid index into its combo.
            if ((num = AIProtocol.GetPIR_OutputTrigOption(this.gIO, ref dbg, ref num3, ref num4, ref value)) == 0)
            {
                this.cboBuzzer.SelectedIndex = num3;
                // Index 3, "By Command or PIR", is nonzero, so ckPirRelay0 is disabled even though
                // that option includes command.
                this.cboTrigger0.SelectedIndex = num4;
                // Only trigger option 0, "By Command", leaves the relay box enabled. Any other
                // option lets the module drive that relay, so manual toggling is blocked.
                if (num4 == 0)
                {
                    this.ckPirRelay0.Enabled = true;
                }
                else
                {
                    this.ckPirRelay0.Enabled = false;
                }
                this.cboTrigger1.SelectedIndex = value;
                if (value == 0)
                {
                    this.ckPirRelay1.Enabled = true;
                }
                else
                {
                    this.ckPirRelay1.Enabled = false;
                }
            }
            this.activated = true;
            return num;
        }

        /// <summary>
        /// Reads the humidity offset into txtHumidityOffset. On failure the box keeps its text, and
        /// the humidity buttons step from that text.
        /// </summary>
        private void GetHumidityOffset()
        {
            short num = 0;
            double offsetValue = 0.0;
            CmdDebug dbg = new CmdDebug("");
            if ((num = AIProtocol.GetSensorOffset(this.gIO, ref dbg, ref offsetValue, SensorType.humidity)) == 0)
            {
                this.txtHumidityOffset.Text = Utility.Double2Str(offsetValue, 3, 2);
            }
        }

        /// <summary>
        /// Called from LoadConfig, SetONDelay and UIRefresh; the box changes only when the read
        /// returns 0.
        /// </summary>
        private short GetONDelay()
        {
            short num = 0;
            short delayTime = 0;
            CmdDebug dbg = new CmdDebug("GetONDelayTime");
            if ((num = DIOProtocol.GetONDelayTime(this.gIO, ref dbg, ref delayTime)) == 0)
            {
                this.txtOnDelay.Text = delayTime.ToString();
            }
            return num;
        }

        /// <summary>
        /// Reads the 4-bit PIR enable mask into ckPIR0 to ckPIR3. A value of 10 checks sensors 2
        /// and 4, that is ckPIR1 and ckPIR3.
        /// </summary>
        private void GetPIREnable()
        {
            short num = 0;
            CheckBox[] boxArray = new CheckBox[] { this.ckPIR0, this.ckPIR1, this.ckPIR2, this.ckPIR3 };
            CmdDebug dbg = new CmdDebug("");
            this.activated = false;
            if (AIProtocol.GetPIR_SensorEnabled(this.gIO, ref dbg, ref num) == 0)
            {
                byte[] bits = new byte[4];
                // Bit i of the 4-bit value sets ckPIR i, matching the mask built in
                // SetPIREnStatus.
                Var.toBinary((uint) ((ushort) num), (short) 4, bits);
                for (int i = 0; i < 4; i++)
                {
                    if (bits[i] == 1)
                    {
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                }
            }
            this.activated = true;
        }

        /// <summary>
        /// The returned value becomes the combo's SelectedIndex, so it must be 0 to 15. The
        /// SelectedIndexChanged handler it fires does nothing.
        /// </summary>
        private void GetPIROutputOnTime()
        {
            this.activated = false;
            short timeOn = 0;
            CmdDebug dbg = new CmdDebug("Get");
            if (DIOProtocol.GetPIR_ONDelayTime(this.gIO, ref dbg, ref timeOn) == 0)
            {
                this.cboRelayON.SelectedIndex = timeOn;
            }
            this.activated = true;
        }

        /// <summary>
        /// The result is not checked before storing and unpacking, so the fields take whatever
        /// values powerdata and safedata hold after the call, starting from 0. The status code is
        /// returned to the caller.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short num = 0;
            ushort powerdata = 0;
            ushort safedata = 0;
            CmdDebug dbg = new CmdDebug("GetPower_Safe_AI");
            CheckBox[] boxArray = new CheckBox[] { this.ckPirRelay0, this.ckPirRelay1 };
            num = AIProtocol.GetPower_Safe_AI(this.gIO, ref dbg, ref powerdata, ref safedata);
            this.powerONValue = powerdata;
            this.safeValue = safedata;
            // Unpacks uiCtrl.DOCh-independent gIO.module.doCh bits. Power mask 1 gives powerOnBit
            // {1,0}, and safe mask 3 gives safeBit {1,1}.
            Var.toBinary((uint) powerdata, this.gIO.module.doCh, this.powerOnBit);
            Var.toBinary((uint) safedata, this.gIO.module.doCh, this.safeBit);
            // Only the Power On or Safe radio choice updates the boxes. With Read DO selected, the
            // values are fetched and stored but not shown.
            for (int i = 0; i < this.uiCtrl.DOCh; i++)
            {
                if (this.rdo_PO.Checked)
                {
                    if (this.powerOnBit[i] == 1)
                    {
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                }
                else if (this.rdo_SA.Checked)
                {
                    if (this.safeBit[i] == 1)
                    {
                        boxArray[i].Checked = true;
                    }
                    else
                    {
                        boxArray[i].Checked = false;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Reads the temperature offset into txtTemperatureOffset. On failure the box keeps its
        /// previous text.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short num = 0;
            double offsetValue = 0.0;
            CmdDebug dbg = new CmdDebug("GetTemperatureOffset");
            if ((num = AIProtocol.GetSensorOffset(this.gIO, ref dbg, ref offsetValue, SensorType.temperature)) == 0)
            {
                this.txtTemperatureOffset.Text = Utility.Double2Str(offsetValue, 3, 2);
            }
        }

        /// <summary>
        /// Routes module and configuration events by grade: to the event log, the status bar, the
        /// summary, a message box, or closing the window. Grades with no case, such as 6, are
        /// ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events arriving while activated is false, such as during a readback, are dropped and
            // not queued.
            if (this.activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Range and watchdog-timeout notices would repeat every pass, so they go
                        // to the status bar only and stay out of the event log.
                        if ((title.IndexOf("Analog Input Under Range") < 0) && (title.IndexOf("Analog Input Exceed Range") < 0) && (title.IndexOf("Host WDT Timeout") < 0))
                        {
                            this.evLog.OnMessage(title, message);
                        }
                        if (grade == 0)
                        {
                            this.summary.UpdateSummarize();
                        }
                        this.statusBar.Text = title + "==>" + message;
                        // Lets the status bar paint while a command is still running on the UI
                        // thread.
                        Application.DoEvents();
                        return;

                    case 1:
                        // MessageBox.Show is modal, so the log entry is written only after the
                        // user closes the box.
                        MessageBox.Show(message, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 2:
                        this.evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // A grade 2 event ends monitoring and closes the window after the message
                        // is acknowledged.
                        this.runFlag = false;
                        base.Close();
                        return;

                    case 3:
                        this.evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        return;

                    case 5:
                        // Grades 5, 7 and 8 show fixed Var texts under the event title, and only
                        // then log the event.
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        this.evLog.OnMessage(title, message);
                        return;

                    case 20:
                        MessageBox.Show(message, title);
                        this.evLog.OnMessage(title, message);
                        return;
                }
            }
        }

        /// <summary>
        /// The source text is shown as the message body and msg as the box caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        private void OnProtocolChanged(int protocol)
        {
        }

        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }

        /// <summary>
        /// Restores and focuses the window on every call. Once updateCount reaches 5, each later
        /// call reports focus; Var.ui_activated is consumed when it triggers focus.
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
            this.updateCount++;
            // Focus is reported after five calls, after any mouse move over the form, or when
            // Var.ui_activated is set.
            if (((this.updateCount >= 5) || this.keyPressed) || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        /// <summary>
        /// Reads humidity, temperature in Celsius, dew point in Celsius, temperature in Fahrenheit
        /// and dew point in Fahrenheit, in that order, into their text boxes, reusing one value
        /// variable.
        /// </summary>
        private void ReadAI()
        {
            short num = -1;
            short flag = 0;
            float value = 0f;
            short num3 = 0;
            CmdDebug dbg = new CmdDebug("ReadAI");
            // The five channels are read independently. A failed read shows "Error" in that box
            // only, and the others still update.
            if ((num = AIProtocol.ReadAI(this.gIO, ref dbg, this.ChHumid, flag, 14, ref value, ref num3)) == 0)
            {
                // With a protocol value above 0, readings arrive in hundredths. A raw 2534 shows
                // as 25.34.
                if (this.gIO.useProtocol > 0)
                {
                    this.txtAIHumid.Text = Utility.Float2Str(value / 100f, 3, 2);
                }
                else
                {
                    this.txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
                }
            }
            else
            {
                this.txtAIHumid.Text = "Error";
            }
            // Each read assigns value again before its box is written, so a failed read cannot
            // show the previous channel's number.
            if ((num = AIProtocol.ReadAI(this.gIO, ref dbg, this.ChTempC, flag, 14, ref value, ref num3)) == 0)
            {
                if (this.gIO.useProtocol > 0)
                {
                    this.txtAITempC.Text = Utility.Float2Str(value / 100f, 3, 2);
                }
                else
                {
                    this.txtAITempC.Text = Utility.Float2Str(value, 3, 2);
                }
            }
            else
            {
                this.txtAITempC.Text = "Error";
            }
            if ((num = AIProtocol.ReadAI(this.gIO, ref dbg, this.ChDewC, flag, 14, ref value, ref num3)) == 0)
            {
                if (this.gIO.useProtocol > 0)
                {
                    this.txtAIDewC.Text = Utility.Float2Str(value / 100f, 3, 2);
                }
                else
                {
                    this.txtAIDewC.Text = Utility.Float2Str(value, 3, 2);
                }
            }
            else
            {
                this.txtAIDewC.Text = "Error";
            }
            if ((num = AIProtocol.ReadAI(this.gIO, ref dbg, this.ChTempF, flag, 14, ref value, ref num3)) == 0)
            {
                if (this.gIO.useProtocol > 0)
                {
                    this.txtAITempF.Text = Utility.Float2Str(value / 100f, 3, 2);
                }
                else
                {
                    this.txtAITempF.Text = Utility.Float2Str(value, 3, 2);
                }
            }
            else
            {
                this.txtAITempF.Text = "Error";
            }
            if ((num = AIProtocol.ReadAI(this.gIO, ref dbg, this.ChDewF, flag, 14, ref value, ref num3)) == 0)
            {
                if (this.gIO.useProtocol > 0)
                {
                    this.txtAIDewF.Text = Utility.Float2Str(value / 100f, 3, 2);
                }
                else
                {
                    this.txtAIDewF.Text = Utility.Float2Str(value, 3, 2);
                }
            }
            else
            {
                this.txtAIDewF.Text = "Error";
            }
        }

        /// <summary>
        /// A continuous loop that runs while runFlag is set. Each pass refreshes the DIP labels and
        /// configuration state, updates the watchdog and pumps the message queue. Unlike RunMonitor
        /// it reads no sensors, and its labels number the PIR sensors from 0.
        /// </summary>
        private void RunModel()
        {
            int num = this.uiCtrl.DOCh;
            short num2 = 0;
            string[] strArray = new string[0x10];
            string[] strArray2 = new string[0x10];
            strArray[0] = "PIR 0 Enabled";
            strArray[1] = "PIR 1 Enabled";
            strArray[2] = "PIR 2 Enabled";
            strArray[3] = "PIR 3 Enabled";
            strArray[4] = "DCON";
            strArray[5] = "Software Configuration";
            strArray[6] = "AA = Base + 16";
            strArray[7] = "INIT True";
            strArray2[0] = "PIR 0 Disabled";
            strArray2[1] = "PIR 1 Disabled";
            strArray2[2] = "PIR 2 Disabled";
            strArray2[3] = "PIR 3 Disabled";
            strArray2[4] = "Modbus RTU";
            strArray2[5] = "Hardware Configuration";
            strArray2[6] = "AA = Base";
            strArray2[7] = "INIT False";
            bool hasInitDipSW = false;
            while (this.runFlag)
            {
                try
                {
                    // Only a module that is both remote and offline skips the DIP update.
                    if (!this.gIO.isRemote || !this.gIO.isOffline)
                    {
                        if (this.gIO.useProtocol != 2)
                        {
                            num2 = 0;
                            this.dipSW.UpdateDipSwich(this.dipArray, ref this.hardwareAddress, ref this.hardwareConfig, ref this.hardwareFormat, ref this.hardwareTypeCode, ref hasInitDipSW);
                            num2 = 1;
                            // Passes the hardware configuration flag from the switches to
                            // ConfigCtrl, so that control can reflect it.
                            this.ioConfig.UpdateHardwareConfigUI(this.hardwareConfig);
                            // While the DIP switches select hardware configuration, writing
                            // settings from software is blocked.
                            this.btnSetting.Enabled = !this.hardwareConfig;
                            num2 = 100;
                            short[] numArray = new short[] { 6, 0x10, 0x21, 0x42, 0x83, 0x106, 0x20c, 0x419 };
                            string[] strArray3 = new string[] { "Maximum", "High", "Low", "Minimum" };
                            // Labels 5, 7 and 8 are hidden in this layout; switches 5 and 6 feed
                            // the sensitivity label and 7 to 9 the ON time.
                            this.lbBit[5].Visible = false;
                            this.lbBit[7].Visible = false;
                            this.lbBit[8].Visible = false;
                            if (this.dipArray[0] == 1)
                            {
                                this.lbBit[0].Text = strArray[0];
                            }
                            else
                            {
                                this.lbBit[0].Text = strArray2[0];
                            }
                            if (this.dipArray[1] == 1)
                            {
                                this.lbBit[1].Text = strArray[1];
                            }
                            else
                            {
                                this.lbBit[1].Text = strArray2[1];
                            }
                            if (this.dipArray[2] == 1)
                            {
                                this.lbBit[2].Text = strArray[2];
                            }
                            else
                            {
                                this.lbBit[2].Text = strArray2[2];
                            }
                            if (this.dipArray[3] == 1)
                            {
                                this.lbBit[3].Text = strArray[3];
                            }
                            else
                            {
                                this.lbBit[3].Text = strArray2[3];
                            }
                            if (this.dipArray[4] == 1)
                            {
                                this.lbBit[4].Text = strArray[4];
                            }
                            else
                            {
                                this.lbBit[4].Text = strArray2[4];
                            }
                            // Two DIP switches select sensitivity, with dipArray[6] as the lowest
                            // bit. Switches 5=1 and 6=0 give index 2, which is "Low".
                            short index = (short) (this.dipArray[6] + (this.dipArray[5] * 2));
                            this.lbBit[6].Text = strArray3[index] + " Sensitivity";
                            // Here dipArray[9] is the lowest bit and dipArray[7] the highest.
                            // Switches 7=1, 8=0, 9=1 give index 5, which is 262 seconds.
                            index = (short) ((this.dipArray[9] + (this.dipArray[8] * 2)) + (this.dipArray[7] * 4));
                            this.lbBit[9].Text = "ON Time " + numArray[index].ToString() + " Sec";
                        }
                        num2 = 5;
                    }
                    if (this.hasWDT)
                    {
                        this.wdt.UpdateWDT();
                        if (this.gIO.isOffline)
                        {
                            // Offline, each pass waits 10 ms in total rather than 5.
                            Thread.Sleep(5);
                        }
                    }
                    Thread.Sleep(5);
                    // DoEvents lets clicks and timers run between passes. Any of them can clear
                    // runFlag, which ends the loop at the next check.
                    Application.DoEvents();
                }
                catch (Exception exception)
                {
                    this.statusBar.Text = "RunMonitor Exception at step  " + num2.ToString() + "  " + exception.Message;
                }
            }
        }

        /// <summary>
        /// Writes the offline command list to an .ini file in Document.searchResultPath, named from
        /// the module's IO parameters. The file holds a [SYSTEM] header, a [COMMENTS] section, the
        /// TOTAL count and one title=command line per command.
        /// </summary>
        public void SaveOffCmd()
        {
            // Only protocol 0 keeps an offline command list to save.
            if (this.gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string relativePath = Utility.ToIOParameter(this.gIO) + ".ini";
                Log log = new Log(path, relativePath);
                // OpenOverwrite starts the file with the [SYSTEM] line, and Overwrite then writes
                // the collected lines after it.
                log.OpenOverwrite("[SYSTEM]");
                List<string> values = new List<string>();
                values.Add("[COMMENTS]");
                foreach (string str3 in OffLineIO.INIComment)
                {
                    values.Add(str3);
                }
                // The count is written in hex, so 26 commands give "TOTAL=1A". offlineTitleList
                // must hold at least as many entries as offlineCmdList, since titles pair with
                // commands by position.
                values.Add("TOTAL=" + string.Format("{0:X}", this.gIO.offlineCmdList.Count));
                int num2 = 0;
                foreach (string str4 in this.gIO.offlineCmdList)
                {
                    // Each line pairs a title with the command at the same position, such as a
                    // title followed by = and its command string.
                    values.Add(string.Format("{0}={1}", this.gIO.offlineTitleList[num2], str4));
                    num2++;
                }
                log.Overwrite(values);
            }
        }

        /// <summary>
        /// The ellipse is drawn through CreateGraphics and is not kept. A repaint of the box erases
        /// it until the next monitor pass draws it again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            // Both branches fill an ellipse covering the whole box. The RGB color comes from
            // Var.alarmOnColor or Var.alarmOffColor.
            if (onStatus)
            {
                SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                Graphics graphics = pBox.CreateGraphics();
                graphics.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                SolidBrush brush2 = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics graphics2 = pBox.CreateGraphics();
                graphics2.FillEllipse(brush2, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Sends the buzzer, DO0 and DO1 option indexes in one command and, on success, reads them
        /// back. Buzzer Enable, DO0 "By PIR Output" and DO1 "By Command" send 1, 1, 0, and the
        /// readback then disables ckPirRelay0.
        /// </summary>
        private void SetDOTriggerOption()
        {
            if (this.activated)
            {
                CmdDebug dbg = new CmdDebug("SetPIR_OutputTrigOption");
                if (AIProtocol.SetPIR_OutputTrigOption(this.gIO, ref dbg, (short) this.cboBuzzer.SelectedIndex, (short) this.cboTrigger0.SelectedIndex, (short) this.cboTrigger1.SelectedIndex) == 0)
                {
                    this.GetDOTrigOption();
                }
            }
        }

        /// <summary>
        /// The value sent is parsed from txtOnDelay.Text; a successful write is read back into the
        /// same box, and the status code is returned.
        /// </summary>
        private short SetONDelay(short dly)
        {
            short num = 0;
            CmdDebug dbg = new CmdDebug("SetONDelayTime");
            if ((num = DIOProtocol.SetONDelayTime(this.gIO, ref dbg, Convert.ToInt16(this.txtOnDelay.Text))) == 0)
            {
                this.GetONDelay();
            }
            return num;
        }

        /// <summary>
        /// Sends the inactive time parsed from txtInaceiveTime. On success it reads the value back,
        /// and it returns the status code either way.
        /// </summary>
        private short SetPIROffTime()
        {
            short num = 0;
            CmdDebug dbg = new CmdDebug("");
            if ((num = DIOProtocol.SetPIR_InactiveOutputTime(this.gIO, ref dbg, Convert.ToInt16(this.txtInaceiveTime.Text))) == 0)
            {
                this.GetPIR_OFF_Time();
            }
            return num;
        }

        /// <summary>
        /// Packs powerOnBit and safeBit into two masks and writes them in one command. On success
        /// it stores them and reads them back.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short num = 0;
            CmdDebug dbg = new CmdDebug("SetPower_Safe_AI");
            ushort powerdata = 0;
            ushort safedata = 0;
            // Builds each mask with bit i from entry i. powerOnBit {1,0} and safeBit {0,1} give
            // power 1 and safe 2. Both arrays have two entries, so DOCh must not exceed 2.
            for (int i = 0; i < this.uiCtrl.DOCh; i++)
            {
                powerdata = (ushort) (powerdata + ((ushort) (this.powerOnBit[i] << (i & 0x1f))));
            }
            for (int j = 0; j < this.uiCtrl.DOCh; j++)
            {
                safedata = (ushort) (safedata + ((ushort) (this.safeBit[j] << (j & 0x1f))));
            }
            // Power-on and safe values are always written together, so setting one resends the
            // other unchanged.
            if ((num = AIProtocol.SetPower_Safe_AI(this.gIO, ref dbg, powerdata, safedata)) == 0)
            {
                // The local copies are updated only after the module accepted both masks.
                this.powerONValue = powerdata;
                this.safeValue = safedata;
                this.GetPowerOnSafeConfig();
            }
            return num;
        }

        /// <summary>
        /// Click handler for the four PIR enable boxes. Any click sends the full 4-bit mask built
        /// from all four boxes, then reads it back into the boxes.
        /// </summary>
        private void SetPIREnStatus(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Bit i of the mask is ckPIR i. Sensors 1 and 3 checked gives 0b0101, which is 5.
                CheckBox[] boxArray = new CheckBox[] { this.ckPIR0, this.ckPIR1, this.ckPIR2, this.ckPIR3 };
                int pirEn = 0;
                // A click during a readback is dropped, though waitFlag is still raised and
                // cleared.
                if (this.activated)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (boxArray[i].Checked)
                        {
                            pirEn |= 1 << i;
                        }
                    }
                    CmdDebug dbg = new CmdDebug("");
                    if (AIProtocol.SetPIR_SensorEnabled(this.gIO, ref dbg, (short) pirEn) == 0)
                    {
                        // The readback resets the boxes to what the module stored, so a rejected
                        // bit shows unchecked again.
                        this.GetPIREnable();
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads every setting from the module in a fixed order, then rebuilds the summary last so
        /// it reflects the values just read. For protocols other than 2, ioConfig.GetConfig runs
        /// twice (here and in LoadConfig), and GetONDelay runs twice as well.
        /// </summary>
        public void UIRefresh()
        {
            if (this.gIO.isRemote)
            {
                this.Text = this.uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", this.uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            this.ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
            this.LoadConfig();
            if (this.wdt != null)
            {
                // wdt exists only when hasWDT was set in ConfigID.
                this.wdt.GetWDTConfig();
            }
            this.GetTemperatureOffset();
            this.GetHumidityOffset();
            this.GetAlarmConfig();
            this.GetDOTrigOption();
            this.GetONDelay();
            this.GetPIREnable();
            this.GetPIROutputOnTime();
            this.GetPIR_OFF_Time();
            this.summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes the alarm mode first and then the high limit, without checking either result.
        /// GetAlarmConfig then reads both back and sets panelDO from the stored mode.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float highLimit = 0f;
            short index = 0;
            // The letters follow the cboModeTempC items Disable, Momentary and Latch by index.
            // Index 0 takes the disable path, so "D" is never sent.
            string[] strArray = new string[] { "D", "M", "L" };
            CmdDebug dbg = new CmdDebug("");
            index = (short) this.cboModeTempC.SelectedIndex;
            if (index == 0)
            {
                dbg = new CmdDebug("DisableAI_ChAlarm");
                // Disable is sent for all channels, with -1 in both channel positions.
                AIProtocol.DisableAI_Alarm(this.gIO, ref dbg, -1, -1);
            }
            else
            {
                dbg = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableSimpleAI_Alarm(this.gIO, ref dbg, strArray[index]);
            }
            // Utility.Str2Float converts the limit text; the limit is sent even when the mode is
            // Disable.
            highLimit = Utility.Str2Float(this.txtHLimitTempC.Text);
            // The limit is sent in hundredths for a protocol value above 0, so 30.5 is sent as
            // 3050.
            if (this.gIO.useProtocol > 0)
            {
                highLimit *= 100f;
            }
            dbg = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSimpleAI_AlarmLimit(this.gIO, ref dbg, -1, 14, 1, highLimit);
            // The alarm is read back so the text box and panelDO state follow what the module
            // accepted.
            this.GetAlarmConfig();
        }

        /// <summary>
        /// Read DO shows the live relays and allows toggling. Read Power On Value and Read Safe
        /// Value show the stored values read-only, with both set buttons disabled.
        /// </summary>
        public void UpdateDIOStatus()
        {
            CheckBox[] boxArray = new CheckBox[] { this.ckPirRelay0, this.ckPirRelay1 };
            if (this.rdo_DO.Checked)
            {
                for (int i = 0; i < this.gIO.module.doCh; i++)
                {
                    boxArray[i].Enabled = true;
                }
                this.btnPowerOn.Enabled = true;
                this.btnSafeValue.Enabled = true;
                // With Read DO selected, each monitor pass reads the live relay and PIR state.
                this.GetAlarmDIOStatus();
            }
            else if (this.rdo_PO.Checked || this.rdo_SA.Checked)
            {
                for (int j = 0; j < this.gIO.module.doCh; j++)
                {
                    boxArray[j].Enabled = false;
                }
                this.btnPowerOn.Enabled = false;
                this.btnSafeValue.Enabled = false;
                // With Power On or Safe selected, each pass reads the stored masks, and
                // GetPowerOnSafeConfig shows the chosen one.
                this.GetPowerOnSafeConfig();
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing, then lets Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The relay and PIR check boxes are wired to Click, not CheckedChanged. Setting Checked
        /// from code during a readback therefore never sends a command back to the module. The
        /// relay boxes carry their channel number in Tag. The cboRelayON item order is the encoding
        /// the module uses for the PIR ON time.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmPIR234));
            this.timer1 = new Timer();
            this.btnExit = new Button();
            this.tabAI = new TabControl();
            this.tbConfiguration = new TabPage();
            this.lbBase = new Label();
            this.btnSetting = new Button();
            this.tbAI = new TabPage();
            this.panel2 = new Panel();
            this.btnSetAlarm = new Button();
            this.txtHLimitTempC = new TextBox();
            this.lbHAlm = new Label();
            this.cboModeTempC = new ComboBox();
            this.lbHAlarmTempC = new PictureBox();
            this.label1 = new Label();
            this.lbAlarmMode = new Label();
            this.txtAIDewF = new TextBox();
            this.lbHighLimit = new Label();
            this.label7 = new Label();
            this.txtAITempF = new TextBox();
            this.btnHClearTemperature = new Button();
            this.label11 = new Label();
            this.panel3 = new Panel();
            this.label2 = new Label();
            this.rdo01th = new RadioButton();
            this.rdo1th = new RadioButton();
            this.btnHumidityUp = new Button();
            this.btnHumidityDown = new Button();
            this.txtHumidityOffset = new TextBox();
            this.btnTemperatureUp = new Button();
            this.btnTemperatureDown = new Button();
            this.txtTemperatureOffset = new TextBox();
            this.lbHumidity = new Label();
            this.picDT = new PictureBox();
            this.picDTF = new PictureBox();
            this.picT = new PictureBox();
            this.lbDew = new Label();
            this.txtAIDewC = new TextBox();
            this.picTF = new PictureBox();
            this.txtAIHumid = new TextBox();
            this.txtAITempC = new TextBox();
            this.tbPIR = new TabPage();
            this.btnPIROutput = new Button();
            this.label3 = new Label();
            this.txtInaceiveTime = new TextBox();
            this.label12 = new Label();
            this.panelDO = new Panel();
            this.rdo_SA = new RadioButton();
            this.rdo_PO = new RadioButton();
            this.rdo_DO = new RadioButton();
            this.btnSafeValue = new Button();
            this.btnPowerOn = new Button();
            this.ckPirRelay1 = new CheckBox();
            this.ckPirRelay0 = new CheckBox();
            this.label10 = new Label();
            this.cboTrigger1 = new ComboBox();
            this.label4 = new Label();
            this.txtOnDelay = new TextBox();
            this.label6 = new Label();
            this.lbSensorout = new Label();
            this.cboTrigger0 = new ComboBox();
            this.btnPir = new Button();
            this.lbBuzzer = new Label();
            this.cboBuzzer = new ComboBox();
            this.lbSec = new Label();
            this.lbOnTime = new Label();
            this.cboRelayON = new ComboBox();
            this.pir3 = new PictureBox();
            this.pir2 = new PictureBox();
            this.pir1 = new PictureBox();
            this.pir0 = new PictureBox();
            this.label9 = new Label();
            this.ckPIR3 = new CheckBox();
            this.ckPIR2 = new CheckBox();
            this.ckPIR1 = new CheckBox();
            this.ckPIR0 = new CheckBox();
            this.label8 = new Label();
            this.lbReadDI = new Label();
            this.lbPIRStatus = new Label();
            this.tbWDT = new TabPage();
            this.tbEvent = new TabPage();
            this.tbSummary = new TabPage();
            this.tbAbout = new TabPage();
            this.lstAbout = new ListBox();
            this.tmrRefresh = new Timer();
            this.statusBar = new StatusBar();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbPIR.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tbAbout.SuspendLayout();
            base.SuspendLayout();
            this.timer1.Tick+=new EventHandler(this.timer1_Tick);
            this.btnExit.Location = new Point(7, 0x1fa);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(0x7e, 0x1c);
            this.btnExit.TabIndex = 0x84;
            this.btnExit.Text = "Exit";
            this.btnExit.Click+=new EventHandler(this.btnExit_Click);
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbPIR);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new Point(3, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new Size(0x390, 0x1f1);
            this.tabAI.TabIndex = 0x83;
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new Point(4, 0x19);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new Size(0x388, 0x1d4);
            this.tbConfiguration.Text = "Configuration";
            this.lbBase.BackColor = Color.White;
            this.lbBase.Location = new Point(0x257, 0x180);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new Size(0x9e, 0x16);
            this.btnSetting.Location = new Point(450, 0x1a9);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new Size(0xd7, 0x1c);
            this.btnSetting.TabIndex = 0x70;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click+=new EventHandler(this.btnSetting_Click);
            this.tbAI.Controls.Add(this.panel2);
            this.tbAI.Location = new Point(4, 0x19);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new Size(0x388, 0x1d4);
            this.tbAI.Text = "AI";
            this.panel2.Controls.Add(this.btnSetAlarm);
            this.panel2.Controls.Add(this.txtHLimitTempC);
            this.panel2.Controls.Add(this.lbHAlm);
            this.panel2.Controls.Add(this.cboModeTempC);
            this.panel2.Controls.Add(this.lbHAlarmTempC);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.lbAlarmMode);
            this.panel2.Controls.Add(this.txtAIDewF);
            this.panel2.Controls.Add(this.lbHighLimit);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.txtAITempF);
            this.panel2.Controls.Add(this.btnHClearTemperature);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.lbHumidity);
            this.panel2.Controls.Add(this.picDT);
            this.panel2.Controls.Add(this.picDTF);
            this.panel2.Controls.Add(this.picT);
            this.panel2.Controls.Add(this.lbDew);
            this.panel2.Controls.Add(this.txtAIDewC);
            this.panel2.Controls.Add(this.picTF);
            this.panel2.Controls.Add(this.txtAIHumid);
            this.panel2.Controls.Add(this.txtAITempC);
            this.panel2.Location = new Point(3, 0x12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(740, 0xbc);
            this.btnSetAlarm.Location = new Point(0x1a2, 0x5d);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new Size(0xb6, 0x17);
            this.btnSetAlarm.TabIndex = 540;
            this.btnSetAlarm.Text = "Set Temperature Alarm";
            this.btnSetAlarm.Click+=new EventHandler(this.btnSetAlarm_Click);
            this.txtHLimitTempC.Location = new Point(0x206, 0x2f);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new Size(0x52, 0x17);
            this.txtHLimitTempC.TabIndex = 0x206;
            this.txtHLimitTempC.Tag = "HiTC";
            this.lbHAlm.Location = new Point(0x27f, 0x18);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new Size(0x57, 0x13);
            this.lbHAlm.Text = "High Alarm ";
            this.cboModeTempC.Items.AddRange(new object[] { "Disable", "Momentary", "Latch" });
            this.cboModeTempC.Location = new Point(0x1a2, 0x2c);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new Size(0x5b, 0x17);
            this.cboModeTempC.TabIndex = 0x204;
            this.lbHAlarmTempC.Location = new Point(0x268, 0x33);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new Size(0x11, 0x11);
            this.label1.Location = new Point(10, 0x94);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x95, 0x13);
            this.label1.Text = "Dew Point Temperature";
            this.lbAlarmMode.Location = new Point(0x1a7, 0x15);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new Size(0x53, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = ContentAlignment.TopCenter;
            this.txtAIDewF.Location = new Point(0xb9, 0x94);
            this.txtAIDewF.Name = "txtAIDewF";
            this.txtAIDewF.Size = new Size(0x63, 0x17);
            this.txtAIDewF.TabIndex = 0x120;
            this.lbHighLimit.Location = new Point(0x20b, 0x18);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new Size(0x4d, 20);
            this.lbHighLimit.Text = "High Limit";
            this.label7.Location = new Point(10, 0x48);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x74, 0x13);
            this.label7.Text = "Temperature";
            this.txtAITempF.Location = new Point(0xb9, 0x48);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new Size(0x63, 0x17);
            this.txtAITempF.TabIndex = 0x11d;
            this.btnHClearTemperature.Location = new Point(0x27f, 0x2d);
            this.btnHClearTemperature.Name = "btnHClearTemperature";
            this.btnHClearTemperature.Size = new Size(0x58, 0x17);
            this.btnHClearTemperature.TabIndex = 0x9a;
            this.btnHClearTemperature.Tag = "Humidity";
            this.btnHClearTemperature.Text = "Clear Latch";
            this.btnHClearTemperature.Click+=new EventHandler(this.btnHClearTemperature_Click);
            this.label11.Location = new Point(10, 0x2f);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x74, 0x13);
            this.label11.Text = "Temperature";
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.rdo01th);
            this.panel3.Controls.Add(this.rdo1th);
            this.panel3.Controls.Add(this.btnHumidityUp);
            this.panel3.Controls.Add(this.btnHumidityDown);
            this.panel3.Controls.Add(this.txtHumidityOffset);
            this.panel3.Controls.Add(this.btnTemperatureUp);
            this.panel3.Controls.Add(this.btnTemperatureDown);
            this.panel3.Controls.Add(this.txtTemperatureOffset);
            this.panel3.Location = new Point(0x11e, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(120, 0x99);
            this.label2.Location = new Point(5, 1);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x6c, 0x13);
            this.label2.Text = "Degree of offset";
            this.rdo01th.Location = new Point(0x3a, 0x17);
            this.rdo01th.Name = "rdo01th";
            this.rdo01th.Size = new Size(0x30, 0x13);
            this.rdo01th.TabIndex = 0x123;
            this.rdo01th.TabStop = false;
            this.rdo01th.Text = "0.1";
            this.rdo1th.Checked = true;
            this.rdo1th.Location = new Point(8, 0x17);
            this.rdo1th.Name = "rdo1th";
            this.rdo1th.Size = new Size(0x2c, 0x13);
            this.rdo1th.TabIndex = 290;
            this.rdo1th.Text = "1";
            this.btnHumidityUp.Location = new Point(10, 0x61);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new Size(0x15, 0x17);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click+=new EventHandler(this.btnHumidityUp_Click);
            this.btnHumidityDown.Location = new Point(0x1f, 0x61);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new Size(0x15, 0x17);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click+=new EventHandler(this.btnHumidityDown_Click);
            this.txtHumidityOffset.Location = new Point(0x33, 0x61);
            this.txtHumidityOffset.Name = "txtHumidityOffset";
            this.txtHumidityOffset.Size = new Size(0x3b, 0x17);
            this.txtHumidityOffset.TabIndex = 12;
            this.btnTemperatureUp.Location = new Point(10, 0x2f);
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new Size(0x15, 0x17);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Click+=new EventHandler(this.btnTemperatureUp_Click);
            this.btnTemperatureDown.Location = new Point(0x1f, 0x2f);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new Size(0x15, 0x17);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click+=new EventHandler(this.btnTemperatureDown_Click);
            this.txtTemperatureOffset.Location = new Point(0x33, 0x2f);
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new Size(0x3b, 0x17);
            this.txtTemperatureOffset.TabIndex = 15;
            this.lbHumidity.Location = new Point(10, 0x61);
            this.lbHumidity.Name = "lbHumidity";
            this.lbHumidity.Size = new Size(0x74, 0x13);
            this.lbHumidity.Text = "Humidity (%)";
            this.picDT.Image = (Image) manager.GetObject("picDT.Image");
            this.picDT.Location = new Point(0xa1, 0x7d);
            this.picDT.Name = "picDT";
            this.picDT.Size = new Size(0x17, 20);
            this.picDT.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picDTF.Image = (Image) manager.GetObject("picDTF.Image");
            this.picDTF.Location = new Point(0xa1, 0x94);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new Size(0x17, 0x17);
            this.picDTF.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picT.Image = (Image) manager.GetObject("picT.Image");
            this.picT.Location = new Point(0xa1, 0x2f);
            this.picT.Name = "picT";
            this.picT.Size = new Size(0x17, 0x17);
            this.picT.SizeMode = PictureBoxSizeMode.StretchImage;
            this.lbDew.Location = new Point(10, 0x7b);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new Size(0x95, 0x13);
            this.lbDew.Text = "Dew Point Temperature";
            this.txtAIDewC.Location = new Point(0xb9, 0x7b);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new Size(0x63, 0x17);
            this.txtAIDewC.TabIndex = 8;
            this.picTF.Image = (Image) manager.GetObject("picTF.Image");
            this.picTF.Location = new Point(0xa1, 0x48);
            this.picTF.Name = "picTF";
            this.picTF.Size = new Size(0x17, 0x17);
            this.picTF.SizeMode = PictureBoxSizeMode.StretchImage;
            this.txtAIHumid.Location = new Point(0xb9, 0x61);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new Size(0x63, 0x17);
            this.txtAIHumid.TabIndex = 7;
            this.txtAITempC.Location = new Point(0xb9, 0x2f);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new Size(0x63, 0x17);
            this.txtAITempC.TabIndex = 0xe3;
            this.tbPIR.Controls.Add(this.btnPIROutput);
            this.tbPIR.Controls.Add(this.label3);
            this.tbPIR.Controls.Add(this.txtInaceiveTime);
            this.tbPIR.Controls.Add(this.label12);
            this.tbPIR.Controls.Add(this.panelDO);
            this.tbPIR.Controls.Add(this.label10);
            this.tbPIR.Controls.Add(this.cboTrigger1);
            this.tbPIR.Controls.Add(this.label4);
            this.tbPIR.Controls.Add(this.txtOnDelay);
            this.tbPIR.Controls.Add(this.label6);
            this.tbPIR.Controls.Add(this.lbSensorout);
            this.tbPIR.Controls.Add(this.cboTrigger0);
            this.tbPIR.Controls.Add(this.btnPir);
            this.tbPIR.Controls.Add(this.lbBuzzer);
            this.tbPIR.Controls.Add(this.cboBuzzer);
            this.tbPIR.Controls.Add(this.lbSec);
            this.tbPIR.Controls.Add(this.lbOnTime);
            this.tbPIR.Controls.Add(this.cboRelayON);
            this.tbPIR.Controls.Add(this.pir3);
            this.tbPIR.Controls.Add(this.pir2);
            this.tbPIR.Controls.Add(this.pir1);
            this.tbPIR.Controls.Add(this.pir0);
            this.tbPIR.Controls.Add(this.label9);
            this.tbPIR.Controls.Add(this.ckPIR3);
            this.tbPIR.Controls.Add(this.ckPIR2);
            this.tbPIR.Controls.Add(this.ckPIR1);
            this.tbPIR.Controls.Add(this.ckPIR0);
            this.tbPIR.Controls.Add(this.label8);
            this.tbPIR.Controls.Add(this.lbReadDI);
            this.tbPIR.Controls.Add(this.lbPIRStatus);
            this.tbPIR.Location = new Point(4, 0x19);
            this.tbPIR.Name = "tbPIR";
            this.tbPIR.Size = new Size(0x388, 0x1d4);
            this.tbPIR.Text = "PIR / Relay Output";
            this.tbPIR.Click+=new EventHandler(this.tbPIR_Click);
            this.btnPIROutput.Location = new Point(0x12a, 0x65);
            this.btnPIROutput.Name = "btnPIROutput";
            this.btnPIROutput.Size = new Size(0xf4, 0x24);
            this.btnPIROutput.TabIndex = 0x24c;
            this.btnPIROutput.Text = "Apply PIR Output Settings";
            this.btnPIROutput.Click+=new EventHandler(this.btnPIROutput_Click);
            this.label3.Location = new Point(0x291, 0x44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x5d, 0x15);
            this.label3.Text = "0 ~ 30 sec";
            this.txtInaceiveTime.Location = new Point(0x224, 0x42);
            this.txtInaceiveTime.Name = "txtInaceiveTime";
            this.txtInaceiveTime.Size = new Size(0x5d, 0x17);
            this.txtInaceiveTime.TabIndex = 0x249;
            this.txtInaceiveTime.Text = "  ";
            this.label12.Location = new Point(0x12a, 0x45);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0xf4, 0x13);
            this.label12.Text = "PIR Inactive Time After Power On ";
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Controls.Add(this.ckPirRelay1);
            this.panelDO.Controls.Add(this.ckPirRelay0);
            this.panelDO.Location = new Point(0x164, 0xd6);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new Size(0x174, 0x8e);
            this.rdo_SA.Location = new Point(0xc0, 0x68);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new Size(0xa5, 0x17);
            this.rdo_SA.TabIndex = 0xc6;
            this.rdo_SA.Text = "Read Safe Value";
            this.rdo_PO.Location = new Point(0xc0, 0x56);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new Size(0xa5, 0x13);
            this.rdo_PO.TabIndex = 0xc5;
            this.rdo_PO.Text = "Read Power On Value";
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new Point(0xc0, 0x41);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new Size(0x54, 20);
            this.rdo_DO.TabIndex = 0xc4;
            this.rdo_DO.Text = "Read DO";
            this.btnSafeValue.Location = new Point(0x16, 0x68);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new Size(0xa2, 0x1a);
            this.btnSafeValue.TabIndex = 0xc3;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click+=new EventHandler(this.btnSafeValue_Click);
            this.btnPowerOn.Location = new Point(0x16, 0x44);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new Size(0xa2, 0x1a);
            this.btnPowerOn.TabIndex = 0xc2;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click+=new EventHandler(this.btnPowerOn_Click);
            this.ckPirRelay1.Location = new Point(0x15, 0x2a);
            this.ckPirRelay1.Name = "ckPirRelay1";
            this.ckPirRelay1.Size = new Size(0x7c, 0x17);
            this.ckPirRelay1.TabIndex = 0xc1;
            this.ckPirRelay1.Tag = "1";
            this.ckPirRelay1.Text = "DO 1 (Relay 1)";
            this.ckPirRelay1.Click+=new EventHandler(this.CommandDO);
            this.ckPirRelay0.Location = new Point(0x15, 10);
            this.ckPirRelay0.Name = "ckPirRelay0";
            this.ckPirRelay0.Size = new Size(0x7c, 0x17);
            this.ckPirRelay0.TabIndex = 0xb2;
            this.ckPirRelay0.Tag = "0";
            this.ckPirRelay0.Text = "DO 0 (Relay 0)";
            this.ckPirRelay0.Click+=new EventHandler(this.CommandDO);
            this.label10.Location = new Point(20, 0x100);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x9a, 20);
            this.label10.Text = "DO 1 Triggered Options";
            this.cboTrigger1.Items.AddRange(new object[] { "By Command", "By PIR Output", "By Temperature Alarm", "By Command or PIR" });
            this.cboTrigger1.Location = new Point(180, 0xfd);
            this.cboTrigger1.Name = "cboTrigger1";
            this.cboTrigger1.Size = new Size(150, 0x17);
            this.cboTrigger1.TabIndex = 0x238;
            this.label4.Location = new Point(0x291, 0x27);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x5d, 0x15);
            this.label4.Text = "1 ~ 3000 ms";
            this.txtOnDelay.Location = new Point(0x224, 0x25);
            this.txtOnDelay.Name = "txtOnDelay";
            this.txtOnDelay.Size = new Size(0x5d, 0x17);
            this.txtOnDelay.TabIndex = 0x237;
            this.txtOnDelay.Text = "  ";
            this.label6.Location = new Point(0x12a, 40);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x104, 0x13);
            this.label6.Text = "PIR Active Delay Time After Power On ";
            this.lbSensorout.Location = new Point(0x13, 0xe3);
            this.lbSensorout.Name = "lbSensorout";
            this.lbSensorout.Size = new Size(0x9a, 20);
            this.lbSensorout.Text = "DO 0 Triggered Options";
            this.cboTrigger0.Items.AddRange(new object[] { "By Command", "By PIR Output", "By Temperature Alarm", "By Command or PIR" });
            this.cboTrigger0.Location = new Point(0xb3, 0xe0);
            this.cboTrigger0.Name = "cboTrigger0";
            this.cboTrigger0.Size = new Size(150, 0x17);
            this.cboTrigger0.TabIndex = 0x236;
            this.btnPir.Location = new Point(20, 320);
            this.btnPir.Name = "btnPir";
            this.btnPir.Size = new Size(0x135, 0x24);
            this.btnPir.TabIndex = 0x235;
            this.btnPir.Text = "Apply DO Output Settings";
            this.btnPir.Click+=new EventHandler(this.btnPir_Click);
            this.lbBuzzer.Location = new Point(0x13, 0x11a);
            this.lbBuzzer.Name = "lbBuzzer";
            this.lbBuzzer.Size = new Size(0x79, 20);
            this.lbBuzzer.Text = "Buzzer Enabled";
            this.cboBuzzer.Items.AddRange(new object[] { "Disable", "Enable" });
            this.cboBuzzer.Location = new Point(0xb3, 0x11a);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new Size(150, 0x17);
            this.cboBuzzer.TabIndex = 0x234;
            this.lbSec.Location = new Point(0x287, 11);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new Size(0xfe, 20);
            this.lbSec.Text = "Sec (need under software configuration) ";
            this.lbOnTime.Location = new Point(0x12a, 13);
            this.lbOnTime.Name = "lbOnTime";
            this.lbOnTime.Size = new Size(0x9a, 20);
            this.lbOnTime.Text = "PIR Output ON Time";
            this.cboRelayON.Items.AddRange(new object[] { 
                "2", "4", "6", "8", "16", "33", "49", "66", "131", "262", 
                "393", "524", "1049", "2097", "3146", "4194"
             });
            this.cboRelayON.Location = new Point(0x224, 8);
            this.cboRelayON.Name = "cboRelayON";
            this.cboRelayON.Size = new Size(0x5d, 0x17);
            this.cboRelayON.TabIndex = 0x226;
            this.cboRelayON.SelectedIndexChanged+=new EventHandler(this.cboRelayON_SelectedIndexChanged);
            this.pir3.Location = new Point(200, 0x8f);
            this.pir3.Name = "pir3";
            this.pir3.Size = new Size(0x11, 0x11);
            this.pir2.Location = new Point(200, 120);
            this.pir2.Name = "pir2";
            this.pir2.Size = new Size(0x11, 0x11);
            this.pir1.Location = new Point(200, 0x61);
            this.pir1.Name = "pir1";
            this.pir1.Size = new Size(0x11, 0x11);
            this.pir0.Location = new Point(200, 0x4a);
            this.pir0.Name = "pir0";
            this.pir0.Size = new Size(0x11, 0x11);
            this.label9.Location = new Point(0x97, 0x29);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x80, 20);
            this.label9.Text = "PIR Sensor Status";
            this.ckPIR3.Location = new Point(20, 0x8f);
            this.ckPIR3.Name = "ckPIR3";
            this.ckPIR3.Size = new Size(0x70, 0x11);
            this.ckPIR3.TabIndex = 0x21f;
            this.ckPIR3.Text = "PIR Sensor 4";
            this.ckPIR3.Click+=new EventHandler(this.SetPIREnStatus);
            this.ckPIR2.Location = new Point(20, 120);
            this.ckPIR2.Name = "ckPIR2";
            this.ckPIR2.Size = new Size(0x70, 0x11);
            this.ckPIR2.TabIndex = 0x21e;
            this.ckPIR2.Text = "PIR Sensor 3";
            this.ckPIR2.Click+=new EventHandler(this.SetPIREnStatus);
            this.ckPIR1.Location = new Point(20, 0x61);
            this.ckPIR1.Name = "ckPIR1";
            this.ckPIR1.Size = new Size(0x70, 0x11);
            this.ckPIR1.TabIndex = 0x21d;
            this.ckPIR1.Text = "PIR Sensor 2";
            this.ckPIR1.Click+=new EventHandler(this.SetPIREnStatus);
            this.ckPIR0.Location = new Point(20, 0x4a);
            this.ckPIR0.Name = "ckPIR0";
            this.ckPIR0.Size = new Size(0x70, 0x11);
            this.ckPIR0.TabIndex = 540;
            this.ckPIR0.Text = "PIR Sensor 1";
            this.ckPIR0.Click+=new EventHandler(this.SetPIREnStatus);
            this.label8.Location = new Point(4, 0x29);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x80, 20);
            this.label8.Text = "PIR Sensor Enabled";
            this.lbReadDI.Location = new Point(6, 13);
            this.lbReadDI.Name = "lbReadDI";
            this.lbReadDI.Size = new Size(0x5e, 20);
            this.lbReadDI.Text = "PIR Status";
            this.lbPIRStatus.BackColor = Color.DimGray;
            this.lbPIRStatus.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.lbPIRStatus.ForeColor = Color.White;
            this.lbPIRStatus.Location = new Point(0x93, 13);
            this.lbPIRStatus.Name = "lbPIRStatus";
            this.lbPIRStatus.Size = new Size(0x86, 20);
            this.lbPIRStatus.Text = "0";
            this.lbPIRStatus.TextAlign = ContentAlignment.TopCenter;
            this.tbWDT.Location = new Point(4, 0x19);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new Size(0x388, 0x1d4);
            this.tbWDT.Text = "Host WDT";
            this.tbEvent.Location = new Point(4, 0x19);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new Size(0x388, 0x1d4);
            this.tbEvent.Text = "Commands Log";
            this.tbSummary.Location = new Point(4, 0x19);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new Size(0x388, 0x1d4);
            this.tbSummary.Text = "Summary";
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new Point(4, 0x19);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new Size(0x388, 0x1d4);
            this.tbAbout.Text = "About";
            this.lstAbout.Location = new Point(3, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new Size(0x31d, 0x152);
            this.lstAbout.TabIndex = 0;
            this.tmrRefresh.Tick+=new EventHandler(this.tmrRefresh_Tick);
            this.statusBar.Location = new Point(0, 540);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(0x39c, 0x18);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(0x39c, 0x234);
            base.Controls.Add(this.statusBar);
            base.Controls.Add(this.btnExit);
            base.Controls.Add(this.tabAI);
            base.Name = "frmPIR234";
            this.Text = "frmPIR234";
            base.Load+=new EventHandler(this.frmPIR234_Load);
            base.Activated+=new EventHandler(this.frmPIR234_Activated);
            base.Closing+=new CancelEventHandler(this.frmPIR234_Closing);
            base.MouseMove+=new MouseEventHandler(this.frmPIR234_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tbPIR.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Repeats the shutdown from frmPIR234_Closing once the running pass has finished, then
        /// stops itself. waitTicks counts polls and is shared by every instance.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Counts each 10 ms poll in the static waitTicks shared by all windows.
            waitTicks++;
            if (this.gIO.updateFinished)
            {
                this.gIO.quit = true;
                this.runFlag = false;
                this.activated = false;
                this.updateFinished = true;
                this.canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }
                // Disabling the timer makes the teardown run once; until updateFinished is true,
                // each tick only counts.
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Runs one monitor pass per tick and resets the interval from the measured pass time.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // A user command holding waitFlag skips this tick entirely, and the next tick tries
            // again.
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared before the pass, and this handler does not set it
                // again.
                Var.canUpdate = false;
                if (!this.gIO.stopUpdate)
                {
                    this.RunMonitor();
                    // The next tick is the last loop time plus 100. A loop of 250 gives an
                    // interval of 350 ms, so a slow module is never polled back to back.
                    Var.maxLooptime = this.gIO.oneLoopTime + 100.0;
                    // The double is truncated to an int, so a loop time of 250.7 gives 350.
                    this.tmrRefresh.Interval = (int) Var.maxLooptime;
                }
            }
        }

    }
}
