/*
 * Configures and monitors one module: a temperature and humidity sensor, four PIR motion sensors
 * and two relay outputs, all reached through the shared CIO object and the static AIProtocol and
 * DIOProtocol command calls. The constructor builds the designer controls and the Configuration
 * tab through ConfigID. Load places the write button, loads the UI text and calls UIRefresh to
 * read every setting back. The first activation runs one RunMonitor pass, and tmrRefresh then
 * repeats it with an interval that follows the last pass time. Each user action sets Var.waitFlag
 * to hold polling, sends one write, reads the value back into its control, and clears the flag
 * again. The activated flag is cleared while the Get* methods fill controls; closing stops polling
 * and releases the EventCenter handlers once gIO.updateFinished shows no pass running, or hands
 * the shutdown to timer1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class frmPIR234 : System.Windows.Forms.Form
    {
        // CONSTANTS
        private const int labelCnt = 11;

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Enabled only by frmPIR234_Closing when a poll pass is still marked as running. Its Tick
        /// retries the shutdown until the pass has finished, then disables itself.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Button btnExit;
        /// <summary>
        /// Holds every tab page. ConfigID adds its controls to page 0, the Configuration tab, and
        /// finds the WDT page by its name, so adding or reordering pages in the designer doesn't
        /// break that lookup.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        /// <summary>
        /// Template for the switch labels. ConfigID widens it, then copies its size, back color and
        /// left edge into every lbBit label, and builds dipSW from its bottom edge.
        /// </summary>
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private ListBox lstAbout;
        /// <summary>
        /// Drives polling. Load enables it only for doModel, starting at 2000 ms. After that, each
        /// tick sets the next interval from the duration of the pass it just ran.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Lamp for the temperature high alarm. SetAlarmColor draws it each poll from the high
        /// status that getDOAlarmON reads for channel ChTempC.
        /// </summary>
        private System.Windows.Forms.PictureBox lbHAlarmTempC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAIDewF;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAITempF;
        private Button btnHClearTemperature;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Together with rdo1th, this sets the step of all four offset buttons. The step is 1 when
        /// rdo1th is checked, otherwise 0.1, and the same radio pair serves temperature and
        /// humidity.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        private Button btnHumidityUp;
        private Button btnHumidityDown;
        /// <summary>
        /// Shows the humidity offset read from the module. The + and - buttons parse this text,
        /// step it and write the result, so what is shown here is the starting point of the next
        /// step.
        /// </summary>
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private Button btnTemperatureUp;
        private Button btnTemperatureDown;
        /// <summary>
        /// Same role as txtHumidityOffset for the temperature offset, and it is filled by
        /// GetTemperatureOffset.
        /// </summary>
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Label lbHAlm;
        /// <summary>
        /// High limit as typed. UpdateAlarmConfig parses it and multiplies it by 100 under Modbus,
        /// and GetAlarmConfig writes the value read back into it.
        /// </summary>
        private System.Windows.Forms.TextBox txtHLimitTempC;
        /// <summary>
        /// Item order is the alarm mode code: 0 Disable, 1 Momentary, 2 Latch. UpdateAlarmConfig
        /// sends the selected index, and GetAlarmConfig selects the code the module returns.
        /// </summary>
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private Button btnSetAlarm;
        /// <summary>
        /// Receives RunMonitor and RunModel exceptions with their step number, event messages from
        /// OnConfigEvent, and text passed to OnUpdateMessage. The latest writer wins.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private TabPage tbPIR;
        /// <summary>
        /// Lamps for the four PIR sensors. GetAlarmDIOStatus paints them each poll from bits 1 to 4
        /// of the PIR state.
        /// </summary>
        private PictureBox pir3;
        private PictureBox pir2;
        private PictureBox pir1;
        private PictureBox pir0;
        private Label label9;
        /// <summary>
        /// Checkbox ckPIRn is bit n of the enable mask. A user click on any of the four goes to
        /// SetPIREnStatus, and GetPIREnable rewrites all four from the module.
        /// </summary>
        private CheckBox ckPIR3;
        private CheckBox ckPIR2;
        private CheckBox ckPIR1;
        private CheckBox ckPIR0;
        private Label label8;
        private Label lbReadDI;
        /// <summary>
        /// Shows "OFF" or "ON" from bit 0 of the PIR state that GetAlarmDIOStatus reads.
        /// </summary>
        private Label lbPIRStatus;
        private Label lbSec;
        private Label lbOnTime;
        /// <summary>
        /// btnPIROutput_Click sends its SelectedIndex, and GetPIROutputOnTime selects the index the
        /// module returns, so the item list must keep its order.
        /// </summary>
        private ComboBox cboRelayON;
        private Label label10;
        /// <summary>
        /// Item order 0 to 3 is the trigger code for DO 1 in SetDOTriggerOption and
        /// GetDOTrigOption. cboTrigger0 uses the same four items for DO 0.
        /// </summary>
        private ComboBox cboTrigger1;
        private Label label4;
        /// <summary>
        /// Starts as blank text until GetONDelay fills it. btnPIROutput_Click and SetONDelay parse
        /// it with Convert.ToInt16 before sending it.
        /// </summary>
        private TextBox txtOnDelay;
        private Label label6;
        private Label lbSensorout;
        private ComboBox cboTrigger0;
        private Button btnPir;
        private Label lbBuzzer;
        /// <summary>
        /// Index 0 (Disable) or 1 (Enable) is sent as the buzzer option, in the first position of
        /// the trigger option command.
        /// </summary>
        private ComboBox cboBuzzer;
        /// <summary>
        /// Groups the relay checkboxes, the power-on and safe buttons, and the three view radios.
        /// Disabling the panel blocks all of them at once.
        /// </summary>
        private Panel panelDO;
        /// <summary>
        /// The three radios pick what the relay checkboxes show: the live outputs (rdo_DO), the
        /// stored power-on value (rdo_PO) or the stored safe value (rdo_SA). UpdateAlarmDO and
        /// GetPowerOnSafeConfig check them on every poll.
        /// </summary>
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;
        /// <summary>
        /// Tag "1" is the channel number that CommandDO parses. ckPirRelay0 carries "0".
        /// </summary>
        private CheckBox ckPirRelay1;
        private CheckBox ckPirRelay0;
        private Button btnPIROutput;
        private Label label3;
        /// <summary>
        /// Sent by SetPIROffTime and refilled by GetPIR_OFF_Time. It starts as blank text, so it
        /// has to be filled by a read or typed before the PIR output settings can be applied.
        /// </summary>
        private TextBox txtInaceiveTime;
        private Label label12;
        /// <summary>
        /// Shared connection and module state. Its flags updateFinished, quit and stopUpdate
        /// coordinate polling with shutdown, and hasFinishFirstUpdate records that a poll has run.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Serial configuration control created in ConfigID. LoadConfig and UIRefresh read the
        /// configuration through it.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// Created in ConfigID only when hasWDT is true. UIRefresh checks it for null, while
        /// RunMonitor and RunModel test hasWDT before using it.
        /// </summary>
        private WDTCtrl wdt;
        /// <summary>
        /// Created for remote or slotted modules, in ConfigID and again in Load for remote modules.
        /// In remote mode, btnSetting_Click hands the write to it.
        /// </summary>
        private iniComment iniCtrl;
        /// <summary>
        /// Exists only under protocol 2. There it replaces ioConfig, both on the Configuration tab
        /// and for the write in btnSetting_Click.
        /// </summary>
        private wifiConfig wifi;
        /// <summary>
        /// Reads the switch states into dipArray on every pass of RunMonitor or RunModel.
        /// </summary>
        private dipSwCtrl dipSW;
        private byte[] lockBit;
        /// <summary>
        /// Supplies the module ID, firmware, DO and AI channel counts, and the UI text load. It is
        /// built in the constructor before ConfigID.
        /// </summary>
        private FormUICtrl uiCtrl;
        /// <summary>
        /// Logging control on the Commands Log tab. OnConfigEvent writes its messages into it.
        /// </summary>
        private eventLog evLog;
        /// <summary>
        /// Summary control refreshed at the end of Load and UIRefresh, and on grade 0 events.
        /// </summary>
        private SummaryCtrl summary;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Releases the designer container if one exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPIR234));
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.txtHLimitTempC = new System.Windows.Forms.TextBox();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.cboModeTempC = new System.Windows.Forms.ComboBox();
            this.lbHAlarmTempC = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.txtAIDewF = new System.Windows.Forms.TextBox();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAITempF = new System.Windows.Forms.TextBox();
            this.btnHClearTemperature = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.rdo01th = new System.Windows.Forms.RadioButton();
            this.rdo1th = new System.Windows.Forms.RadioButton();
            this.btnHumidityUp = new System.Windows.Forms.Button();
            this.btnHumidityDown = new System.Windows.Forms.Button();
            this.txtHumidityOffset = new System.Windows.Forms.TextBox();
            this.btnTemperatureUp = new System.Windows.Forms.Button();
            this.btnTemperatureDown = new System.Windows.Forms.Button();
            this.txtTemperatureOffset = new System.Windows.Forms.TextBox();
            this.lbHumidity = new System.Windows.Forms.Label();
            this.picDT = new System.Windows.Forms.PictureBox();
            this.picDTF = new System.Windows.Forms.PictureBox();
            this.picT = new System.Windows.Forms.PictureBox();
            this.lbDew = new System.Windows.Forms.Label();
            this.txtAIDewC = new System.Windows.Forms.TextBox();
            this.picTF = new System.Windows.Forms.PictureBox();
            this.txtAIHumid = new System.Windows.Forms.TextBox();
            this.txtAITempC = new System.Windows.Forms.TextBox();
            this.tbPIR = new System.Windows.Forms.TabPage();
            this.btnPIROutput = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtInaceiveTime = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panelDO = new System.Windows.Forms.Panel();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.ckPirRelay1 = new System.Windows.Forms.CheckBox();
            this.ckPirRelay0 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboTrigger1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtOnDelay = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbSensorout = new System.Windows.Forms.Label();
            this.cboTrigger0 = new System.Windows.Forms.ComboBox();
            this.btnPir = new System.Windows.Forms.Button();
            this.lbBuzzer = new System.Windows.Forms.Label();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.lbSec = new System.Windows.Forms.Label();
            this.lbOnTime = new System.Windows.Forms.Label();
            this.cboRelayON = new System.Windows.Forms.ComboBox();
            this.pir3 = new System.Windows.Forms.PictureBox();
            this.pir2 = new System.Windows.Forms.PictureBox();
            this.pir1 = new System.Windows.Forms.PictureBox();
            this.pir0 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ckPIR3 = new System.Windows.Forms.CheckBox();
            this.ckPIR2 = new System.Windows.Forms.CheckBox();
            this.ckPIR1 = new System.Windows.Forms.CheckBox();
            this.ckPIR0 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lbReadDI = new System.Windows.Forms.Label();
            this.lbPIRStatus = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbPIR.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 506);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 132;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbPIR);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(3, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(912, 497);
            this.tabAI.TabIndex = 131;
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
            this.lbBase.Size = new System.Drawing.Size(158, 22);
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
            // tbAI
            // 
            this.tbAI.Controls.Add(this.panel2);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(904, 468);
            this.tbAI.Text = "AI";
            // 
            // panel2
            // 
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
            this.panel2.Location = new System.Drawing.Point(3, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(740, 188);
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(418, 93);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(182, 23);
            this.btnSetAlarm.TabIndex = 540;
            this.btnSetAlarm.Text = "Set Temperature Alarm";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(518, 47);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 518;
            this.txtHLimitTempC.Tag = "HiTC";
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(639, 13);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(87, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.Add("Disable");
            this.cboModeTempC.Items.Add("Momentary");
            this.cboModeTempC.Items.Add("Latch");
            this.cboModeTempC.Location = new System.Drawing.Point(418, 44);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 516;
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(616, 51);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 19);
            this.label1.Text = "Dew Point Temperature";
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(423, 21);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(83, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtAIDewF
            // 
            this.txtAIDewF.Location = new System.Drawing.Point(185, 148);
            this.txtAIDewF.Name = "txtAIDewF";
            this.txtAIDewF.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewF.TabIndex = 288;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(523, 24);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 19);
            this.label7.Text = "Temperature";
            // 
            // txtAITempF
            // 
            this.txtAITempF.Location = new System.Drawing.Point(185, 72);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(99, 23);
            this.txtAITempF.TabIndex = 285;
            // 
            // btnHClearTemperature
            // 
            this.btnHClearTemperature.Location = new System.Drawing.Point(639, 45);
            this.btnHClearTemperature.Name = "btnHClearTemperature";
            this.btnHClearTemperature.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTemperature.TabIndex = 154;
            this.btnHClearTemperature.Tag = "Humidity";
            this.btnHClearTemperature.Text = "Clear Latch";
            this.btnHClearTemperature.Click += new System.EventHandler(this.btnHClearTemperature_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 19);
            this.label11.Text = "Temperature";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.rdo01th);
            this.panel3.Controls.Add(this.rdo1th);
            this.panel3.Controls.Add(this.btnHumidityUp);
            this.panel3.Controls.Add(this.btnHumidityDown);
            this.panel3.Controls.Add(this.txtHumidityOffset);
            this.panel3.Controls.Add(this.btnTemperatureUp);
            this.panel3.Controls.Add(this.btnTemperatureDown);
            this.panel3.Controls.Add(this.txtTemperatureOffset);
            this.panel3.Location = new System.Drawing.Point(286, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(120, 153);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 19);
            this.label2.Text = "Degree of offset";
            // 
            // rdo01th
            // 
            this.rdo01th.Location = new System.Drawing.Point(58, 23);
            this.rdo01th.Name = "rdo01th";
            this.rdo01th.Size = new System.Drawing.Size(48, 19);
            this.rdo01th.TabIndex = 291;
            this.rdo01th.TabStop = false;
            this.rdo01th.Text = "0.1";
            // 
            // rdo1th
            // 
            this.rdo1th.Checked = true;
            this.rdo1th.Location = new System.Drawing.Point(8, 23);
            this.rdo1th.Name = "rdo1th";
            this.rdo1th.Size = new System.Drawing.Size(44, 19);
            this.rdo1th.TabIndex = 290;
            this.rdo1th.Text = "1";
            // 
            // btnHumidityUp
            // 
            this.btnHumidityUp.Location = new System.Drawing.Point(10, 97);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click += new System.EventHandler(this.btnHumidityUp_Click);
            // 
            // btnHumidityDown
            // 
            this.btnHumidityDown.Location = new System.Drawing.Point(31, 97);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click += new System.EventHandler(this.btnHumidityDown_Click);
            // 
            // txtHumidityOffset
            // 
            this.txtHumidityOffset.Location = new System.Drawing.Point(51, 97);
            this.txtHumidityOffset.Name = "txtHumidityOffset";
            this.txtHumidityOffset.Size = new System.Drawing.Size(59, 23);
            this.txtHumidityOffset.TabIndex = 12;
            // 
            // btnTemperatureUp
            // 
            this.btnTemperatureUp.Location = new System.Drawing.Point(10, 47);
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Location = new System.Drawing.Point(31, 47);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
            // 
            // txtTemperatureOffset
            // 
            this.txtTemperatureOffset.Location = new System.Drawing.Point(51, 47);
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTemperatureOffset.TabIndex = 15;
            // 
            // lbHumidity
            // 
            this.lbHumidity.Location = new System.Drawing.Point(10, 97);
            this.lbHumidity.Name = "lbHumidity";
            this.lbHumidity.Size = new System.Drawing.Size(116, 19);
            this.lbHumidity.Text = "Humidity (%)";
            // 
            // picDT
            // 
            this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
            this.picDT.Location = new System.Drawing.Point(161, 125);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 20);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(161, 148);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(161, 47);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(10, 123);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(149, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // txtAIDewC
            // 
            this.txtAIDewC.Location = new System.Drawing.Point(185, 123);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewC.TabIndex = 8;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(161, 72);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(185, 97);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(185, 47);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(99, 23);
            this.txtAITempC.TabIndex = 227;
            // 
            // tbPIR
            // 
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
            this.tbPIR.Location = new System.Drawing.Point(4, 25);
            this.tbPIR.Name = "tbPIR";
            this.tbPIR.Size = new System.Drawing.Size(904, 468);
            this.tbPIR.Text = "PIR / Relay Output";
            this.tbPIR.Click += new System.EventHandler(this.tbPIR_Click);
            // 
            // btnPIROutput
            // 
            this.btnPIROutput.Location = new System.Drawing.Point(298, 101);
            this.btnPIROutput.Name = "btnPIROutput";
            this.btnPIROutput.Size = new System.Drawing.Size(244, 36);
            this.btnPIROutput.TabIndex = 588;
            this.btnPIROutput.Text = "Apply PIR Output Settings";
            this.btnPIROutput.Click += new System.EventHandler(this.btnPIROutput_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(657, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 21);
            this.label3.Text = "0 ~ 30 sec";
            // 
            // txtInaceiveTime
            // 
            this.txtInaceiveTime.Location = new System.Drawing.Point(548, 66);
            this.txtInaceiveTime.Name = "txtInaceiveTime";
            this.txtInaceiveTime.Size = new System.Drawing.Size(93, 23);
            this.txtInaceiveTime.TabIndex = 585;
            this.txtInaceiveTime.Text = "  ";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(298, 69);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(244, 19);
            this.label12.Text = "PIR Inactive Time After Power On ";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Controls.Add(this.ckPirRelay1);
            this.panelDO.Controls.Add(this.ckPirRelay0);
            this.panelDO.Location = new System.Drawing.Point(356, 214);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new System.Drawing.Size(372, 142);
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(190, 104);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 198;
            this.rdo_SA.Text = "Read Safe Value";
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(192, 86);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 197;
            this.rdo_PO.Text = "Read Power On Value";
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(192, 65);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(84, 20);
            this.rdo_DO.TabIndex = 196;
            this.rdo_DO.Text = "Read DO";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(22, 104);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(162, 26);
            this.btnSafeValue.TabIndex = 195;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(22, 68);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(162, 26);
            this.btnPowerOn.TabIndex = 194;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // ckPirRelay1
            // 
            this.ckPirRelay1.Location = new System.Drawing.Point(21, 42);
            this.ckPirRelay1.Name = "ckPirRelay1";
            this.ckPirRelay1.Size = new System.Drawing.Size(124, 23);
            this.ckPirRelay1.TabIndex = 193;
            this.ckPirRelay1.Tag = "1";
            this.ckPirRelay1.Text = "DO 1 (Relay 1)";
            this.ckPirRelay1.Click += new System.EventHandler(this.CommandDO);
            // 
            // ckPirRelay0
            // 
            this.ckPirRelay0.Location = new System.Drawing.Point(21, 10);
            this.ckPirRelay0.Name = "ckPirRelay0";
            this.ckPirRelay0.Size = new System.Drawing.Size(124, 23);
            this.ckPirRelay0.TabIndex = 178;
            this.ckPirRelay0.Tag = "0";
            this.ckPirRelay0.Text = "DO 0 (Relay 0)";
            this.ckPirRelay0.Click += new System.EventHandler(this.CommandDO);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(20, 256);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(154, 20);
            this.label10.Text = "DO 1 Triggered Options";
            // 
            // cboTrigger1
            // 
            this.cboTrigger1.Items.Add("By Command");
            this.cboTrigger1.Items.Add("By PIR Output");
            this.cboTrigger1.Items.Add("By Temperature Alarm");
            this.cboTrigger1.Items.Add("By Command or PIR");
            this.cboTrigger1.Location = new System.Drawing.Point(180, 253);
            this.cboTrigger1.Name = "cboTrigger1";
            this.cboTrigger1.Size = new System.Drawing.Size(150, 23);
            this.cboTrigger1.TabIndex = 568;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(657, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 21);
            this.label4.Text = "1 ~ 3000 ms";
            // 
            // txtOnDelay
            // 
            this.txtOnDelay.Location = new System.Drawing.Point(548, 37);
            this.txtOnDelay.Name = "txtOnDelay";
            this.txtOnDelay.Size = new System.Drawing.Size(93, 23);
            this.txtOnDelay.TabIndex = 567;
            this.txtOnDelay.Text = "  ";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(298, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(260, 19);
            this.label6.Text = "PIR Active Delay Time After Power On ";
            // 
            // lbSensorout
            // 
            this.lbSensorout.Location = new System.Drawing.Point(19, 227);
            this.lbSensorout.Name = "lbSensorout";
            this.lbSensorout.Size = new System.Drawing.Size(154, 20);
            this.lbSensorout.Text = "DO 0 Triggered Options";
            // 
            // cboTrigger0
            // 
            this.cboTrigger0.Items.Add("By Command");
            this.cboTrigger0.Items.Add("By PIR Output");
            this.cboTrigger0.Items.Add("By Temperature Alarm");
            this.cboTrigger0.Items.Add("By Command or PIR");
            this.cboTrigger0.Location = new System.Drawing.Point(179, 224);
            this.cboTrigger0.Name = "cboTrigger0";
            this.cboTrigger0.Size = new System.Drawing.Size(150, 23);
            this.cboTrigger0.TabIndex = 566;
            // 
            // btnPir
            // 
            this.btnPir.Location = new System.Drawing.Point(20, 320);
            this.btnPir.Name = "btnPir";
            this.btnPir.Size = new System.Drawing.Size(309, 36);
            this.btnPir.TabIndex = 565;
            this.btnPir.Text = "Apply DO Output Settings";
            this.btnPir.Click += new System.EventHandler(this.btnPir_Click);
            // 
            // lbBuzzer
            // 
            this.lbBuzzer.Location = new System.Drawing.Point(19, 282);
            this.lbBuzzer.Name = "lbBuzzer";
            this.lbBuzzer.Size = new System.Drawing.Size(121, 20);
            this.lbBuzzer.Text = "Buzzer Enabled";
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.Add("Disable");
            this.cboBuzzer.Items.Add("Enable");
            this.cboBuzzer.Location = new System.Drawing.Point(179, 282);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(150, 23);
            this.cboBuzzer.TabIndex = 564;
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(647, 11);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(254, 20);
            this.lbSec.Text = "Sec (need under software configuration) ";
            // 
            // lbOnTime
            // 
            this.lbOnTime.Location = new System.Drawing.Point(298, 13);
            this.lbOnTime.Name = "lbOnTime";
            this.lbOnTime.Size = new System.Drawing.Size(154, 20);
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
            this.cboRelayON.Location = new System.Drawing.Point(548, 8);
            this.cboRelayON.Name = "cboRelayON";
            this.cboRelayON.Size = new System.Drawing.Size(93, 23);
            this.cboRelayON.TabIndex = 550;
            this.cboRelayON.SelectedIndexChanged += new System.EventHandler(this.cboRelayON_SelectedIndexChanged);
            // 
            // pir3
            // 
            this.pir3.Location = new System.Drawing.Point(200, 143);
            this.pir3.Name = "pir3";
            this.pir3.Size = new System.Drawing.Size(17, 17);
            // 
            // pir2
            // 
            this.pir2.Location = new System.Drawing.Point(200, 120);
            this.pir2.Name = "pir2";
            this.pir2.Size = new System.Drawing.Size(17, 17);
            // 
            // pir1
            // 
            this.pir1.Location = new System.Drawing.Point(200, 97);
            this.pir1.Name = "pir1";
            this.pir1.Size = new System.Drawing.Size(17, 17);
            // 
            // pir0
            // 
            this.pir0.Location = new System.Drawing.Point(200, 74);
            this.pir0.Name = "pir0";
            this.pir0.Size = new System.Drawing.Size(17, 17);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(151, 41);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 20);
            this.label9.Text = "PIR Sensor Status";
            // 
            // ckPIR3
            // 
            this.ckPIR3.Location = new System.Drawing.Point(20, 143);
            this.ckPIR3.Name = "ckPIR3";
            this.ckPIR3.Size = new System.Drawing.Size(112, 17);
            this.ckPIR3.TabIndex = 543;
            this.ckPIR3.Text = "PIR Sensor 4";
            this.ckPIR3.Click += new System.EventHandler(this.SetPIREnStatus);
            // 
            // ckPIR2
            // 
            this.ckPIR2.Location = new System.Drawing.Point(20, 120);
            this.ckPIR2.Name = "ckPIR2";
            this.ckPIR2.Size = new System.Drawing.Size(112, 17);
            this.ckPIR2.TabIndex = 542;
            this.ckPIR2.Text = "PIR Sensor 3";
            this.ckPIR2.Click += new System.EventHandler(this.SetPIREnStatus);
            // 
            // ckPIR1
            // 
            this.ckPIR1.Location = new System.Drawing.Point(20, 97);
            this.ckPIR1.Name = "ckPIR1";
            this.ckPIR1.Size = new System.Drawing.Size(112, 17);
            this.ckPIR1.TabIndex = 541;
            this.ckPIR1.Text = "PIR Sensor 2";
            this.ckPIR1.Click += new System.EventHandler(this.SetPIREnStatus);
            // 
            // ckPIR0
            // 
            this.ckPIR0.Location = new System.Drawing.Point(20, 74);
            this.ckPIR0.Name = "ckPIR0";
            this.ckPIR0.Size = new System.Drawing.Size(112, 17);
            this.ckPIR0.TabIndex = 540;
            this.ckPIR0.Text = "PIR Sensor 1";
            this.ckPIR0.Click += new System.EventHandler(this.SetPIREnStatus);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 20);
            this.label8.Text = "PIR Sensor Enabled";
            // 
            // lbReadDI
            // 
            this.lbReadDI.Location = new System.Drawing.Point(6, 13);
            this.lbReadDI.Name = "lbReadDI";
            this.lbReadDI.Size = new System.Drawing.Size(94, 20);
            this.lbReadDI.Text = "PIR Status";
            // 
            // lbPIRStatus
            // 
            this.lbPIRStatus.BackColor = System.Drawing.Color.DimGray;
            this.lbPIRStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbPIRStatus.ForeColor = System.Drawing.Color.White;
            this.lbPIRStatus.Location = new System.Drawing.Point(147, 13);
            this.lbPIRStatus.Name = "lbPIRStatus";
            this.lbPIRStatus.Size = new System.Drawing.Size(134, 20);
            this.lbPIRStatus.Text = "0";
            this.lbPIRStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(904, 468);
            this.tbWDT.Text = "Host WDT";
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
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(904, 468);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(797, 338);
            this.lstAbout.TabIndex = 0;
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 540);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(924, 24);
            // 
            // frmPIR234
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(924, 564);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAI);
            this.Name = "frmPIR234";
            this.Text = "frmPIR234";
            this.Load += new System.EventHandler(this.frmPIR234_Load);
            this.Activated += new System.EventHandler(this.frmPIR234_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPIR234_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmPIR234_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tbPIR.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        // variable
        public bool updateFinished = true;
        /// <summary>
        /// Tick count taken by RunMonitor from gIO.GetTicks at the start of each pass that actually
        /// runs.
        /// </summary>
        double startLoopTime = 0;
        /// <summary>
        /// Public. It turns true once a shutdown path has found no pass running, either in
        /// timer1_Tick or in frmPIR234_Closing.
        /// </summary>
        public bool canShutdown = false;
        public bool gotFocus = false;

        /// <summary>
        /// Filled through ref by ioConfig.GetConfig in LoadConfig and UIRefresh.
        /// </summary>
        byte useTT = 0;
        byte useFF = 0;
        /// <summary>
        /// ConfigID sets this to true. It decides whether wdt is created and placed on the WDT tab,
        /// and whether the polling paths call wdt.UpdateWDT.
        /// </summary>
        bool hasWDT = false;
        bool multiTypeCode = false;
        bool hasDipSW = true;
        /// <summary>
        /// One entry per switch, 1 meaning on, filled by dipSW.UpdateDipSwich. RunMonitor reads
        /// indexes 0 to 13, and RunModel reads 0 to 9.
        /// </summary>
        byte[] dipArray = new byte[16];
        /// <summary>
        /// Outputs of UpdateDipSwich. Of them, only hardwareConfig is read in this form, by
        /// RunModel.
        /// </summary>
        int hardwareAddress = 0;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        bool preSoftwareFlag = false;
        short useDataFormat = 0;
        /// <summary>
        /// Name and version of the running assembly, set in the constructor.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Makes frmPIR234_Activated run its start-up only once. The Activated event fires again
        /// each time the form regains focus.
        /// </summary>
        bool frmActivated = false;
        /// <summary>
        /// Gate for the handlers that send commands or react to events. The Get* methods clear it
        /// while they set controls. SetPIREnStatus, CommandDO and SetDOTriggerOption send nothing
        /// while it is false, and OnConfigEvent and OnExceptionMessage ignore events while it is
        /// false.
        /// </summary>
        bool activated = false;
        /// <summary>
        /// Polling switch. It is set on the first activation and cleared by Exit, by Closing, by a
        /// failed configuration write and by a communication frame error.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Copy of the constructor's offline argument, passed to every control that ConfigID
        /// creates.
        /// </summary>
        bool OfflineFlag = false;

        byte[] useChannelTypeCode = new byte[256];
        byte[] supportChannelTypeCode = new byte[256];

        byte[] useAoChannelTypeCode = new byte[256];
        byte[] supportAoChannelTypeCode = new byte[256];
        uint OffLineDO = 0;
        byte[] doBit = new byte[2];
        /// <summary>
        /// Packed masks last written or read, with channel 0 as bit 0.
        /// </summary>
        ushort powerONValue = 0;
        ushort safeValue = 0;
        /// <summary>
        /// Per-channel bits of the power-on and safe values, two entries each. GetPowerOnSafeConfig
        /// fills them, and the two set buttons change one of the halves.
        /// </summary>
        public byte[] powerOnBit = new byte[2];
        public byte[] safeBit = new byte[2];
        /// <summary>
        /// Capability flags that ConfigID passes to ConfigCtrl when it creates ioConfig.
        /// </summary>
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;

        //Channel offset
        short ChTempC = 0;
        /// <summary>
        /// Channel numbers passed to ReadAI. ChTempC also indexes the alarm status arrays.
        /// </summary>
        short ChTempF = 1;
        short ChHumid = 2;
        short ChDewC = 3;
        short ChDewF = 4;

        /// <summary>
        /// One label per switch row. labelCnt sets their number.
        /// </summary>
        Label[] lbBit = new Label[labelCnt];
        /// <summary>
        /// True when the switches select hardware configuration. RunModel then disables btnSetting.
        /// </summary>
        bool hardwareConfig = false; //by dip switch
        /// <summary>
        /// Holds the same 16 ON-time values, in the same order, as the cboRelayON items. The list
        /// position is the code exchanged with the module.
        /// </summary>
        short[] pirONDelayT = new short[16];
        short[,] relayOutputOption = new short[2, 3];
        bool[] pirEnableBits = new bool[4];
        int updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form and never cleared in this class. Once set, the next
        /// UI_Activated call sets gotFocus.
        /// </summary>
        bool keyPressed = false;

        /// <summary>
        /// InitializeComponent must run first because ConfigID places controls relative to the
        /// designer ones. A failure during setup is only reported, so the form can still open with
        /// part of its controls missing.
        /// </summary>
        public frmPIR234(CIO io, bool ifOffline)
        {
            InitializeComponent();
            // assemName and assemVer are taken from the running assembly.
            System.Reflection.Assembly currentAssem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName objCA = currentAssem.GetName();
            assemName = objCA.Name;
            assemVer = objCA.Version.ToString();
            canShutdown = false;
            gIO = io;
            // Stores the offline mode on the shared CIO before FormUICtrl and the ConfigID
            // controls are created with it.
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);
            activated = false;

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
            // The handlers attached here are removed in frmPIR234_Closing, but only once no poll
            // is running.
            if (io.needShow)
            {
                // Subscribes to a static event, so EventCenter keeps a reference to this form
                // until Closing removes the handler.
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
            if (gIO.doModel)
            {
                // Config and exception events are handled only for doModel, and Closing removes
                // them under the same test.
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            try
            {
                OfflineFlag = ifOffline;
                // One entry per DO channel of the module.
                lockBit = new byte[gIO.module.doCh];
                // ConfigID catches its own exceptions, so evLog and summary are still added after
                // a partial failure there. Only an exception on these lines reaches the catch
                // below.
                ConfigID();
                // The log and summary controls take the page sizes that InitializeComponent gave
                // the Commands Log and Summary tabs.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (System.Exception err)
            {
                EventCenter.Raise(err.Message, "Init UI failed ");
            }
        }
        /// <summary>
        /// Hides the About tab, places the write button, saves the English UI text once per CIO,
        /// loads the translated text, then reads the module. Polling starts at 2000 ms only for
        /// doModel.
        /// </summary>
        private void frmPIR234_Load(object sender, System.EventArgs e)
        {
            // The About page is removed before anything else, so it never shows.
            tabAI.TabPages.Remove(tbAbout);

            int[] bX = { 30, 70, 110, 150 };
            int[] by = { 40, 60, 80, 100, 120, 140, 160, 180, 200, 220 };

            int totalHW = 488;
            try
            {
                // ru87K keeps the write button on the Configuration tab. Any other module moves it
                // onto the form beside Exit when remote, or else into the tab's bottom-right
                // corner.
                if (!gIO.module.ru87K)
                {
                    if (gIO.isRemote)
                    {
                        // 如果是遠端的話則把按鈕移過去
                        tbConfiguration.Controls.Remove(btnSetting);
                        // On the form itself, the button stays visible whichever tab is selected.
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                    {
                        // Bottom-right of the Configuration tab, 30 pixels in from each edge. With
                        // the designer sizes this is (904 - 215 - 30, 25 + 468 - 28 - 30) = (659,
                        // 435).
                        btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                }
                else
                {
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                // The button takes the Exit height only after it has been placed, so the position
                // above used the earlier height.
                btnSetting.Height = btnExit.Height;
                // The window size follows the Exit button and the Configuration tab, so moving
                // either one resizes the form.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 55;
                // With the designer values the form becomes 506 + 28 + 24 + 55 = 613 pixels high
                // and 4 + 904 + 35 = 943 pixels wide.
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;
                uiCtrl.GetUIText();
                //Save UI language, new edit value
                if (!gIO.LangSaved)
                {
                    // The flag is set before the save is attempted, so a save that throws is not
                    // tried again for this CIO.
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

                //Load multi-language 
                uiCtrl.LoadUIText();
                // Reads the serial configuration and the ON delay. The full read of every setting
                // follows in UIRefresh.
                LoadConfig();
            }
            catch (System.Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at Form Load");
            }
            string titlePrefix = string.Empty;
            // Protocol 2 adds "IP[port] " before the title.
            if (gIO.useProtocol == 2) titlePrefix = gIO.IP + "[" + gIO.tcpPort + "] ";

            // The firmware is shown as four hex digits. For example, 0x0102 appears as "0102".
            if (gIO.isRemote) this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]"; else if (gIO.isOffline && !gIO.isRemote) this.Text = uiCtrl.ID + " [Offline Configuration]"; else this.Text = titlePrefix + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            // The Configuration tab is selected before the first full read.
            tabAI.SelectedIndex = 0;
            // UIRefresh has no catch around it here, so an exception in it leaves Load before the
            // timer is started.
            UIRefresh();
            summary.UpdateSummarize();
            if (gIO.doModel)
            {
                //Star data update
                tmrRefresh.Enabled = true;
                // Interval is set after Enabled. The first tick comes after 2000 ms, and
                // tmrRefresh_Tick computes every later interval.
                tmrRefresh.Interval = 2000;
            }
        }
        /// <summary>
        /// Reads every setting back from the module. Each Get* that fills a control clears
        /// activated while it does so, so the control changes don't echo back as commands.
        /// </summary>
        public void UIRefresh()
        {
            byte useFFTemp = 0;
            byte useTTTemp = 0;
            // Remote mode sets the same title as Load.
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig();
            // wdt is null when ConfigID didn't create it, and then the WDT read is skipped.
            if (wdt != null) wdt.GetWDTConfig();
            // Each read below reports its own error code and ignores the others', so a failed read
            // leaves only its own controls unchanged. An exception still stops the rest.
            GetTemperatureOffset();
            GetHumidityOffset();
            GetAlarmConfig();
            GetDOTrigOption();
            GetONDelay();
            // GetPIREnable, and the later calls that set controls, end with activated true. So the
            // command handlers are live after this call, even before the first activation.
            GetPIREnable();
            GetPIROutputOnTime();
            GetPIR_OFF_Time();
            summary.UpdateSummarize();
        }
        /// <summary>
        /// Var.waitFlag makes tmrRefresh_Tick skip polling while the command runs, and it is
        /// cleared on every path out. When the write returns a non-zero error, the form closes.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            // If waitReady returns false, nothing is sent and the flag is cleared at the end.
            if (Var.waitReady())
            {
                try
                {
                    // Remote mode hands the write to iniCtrl, and every other mode writes to the
                    // module.
                    if (gIO.isRemote) iniCtrl.ToRemote(); else
                    {
                        byte Renumber = 0;
                        short err = 0;
                        Renumber = 0xff;
                        // Protocol 2 writes the Wi-Fi settings, and any other protocol writes the
                        // serial configuration through ioConfig.
                        if (gIO.useProtocol == 2) err = wifi.UpdateWiFiConfig(); else err = ioConfig.UpdateModuleConfig(ref gIO, Renumber);
                        if (err != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            // runFlag is cleared before Close so no poll pass starts while the
                            // form shuts.
                            this.Close();
                        }
                        else
                        {
                            // On success the configuration is read back so the controls show what
                            // the module now holds.
                            LoadConfig();
                        }
                    }
                }
                catch (System.Exception err)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(err.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }
        private void LoadConfig()
        {
            // Protocol 2 skips the serial configuration read. The Wi-Fi control read its own
            // settings in ConfigID.
            if (gIO.useProtocol != 2)
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            GetONDelay();
            int protocol = 0;
            if (gIO.isRemote)
                protocol = gIO.wantSetProtocol;
            else
                protocol = gIO.useProtocol;
            // Keeps the low two bits of FF. For example, FF 0x06 gives 2.
            useDataFormat = (short)(gIO.FF & 0x03);
        }
        /// <summary>
        /// Writes the text of txtOnDelay, not dly. Convert.ToInt16 throws on text that isn't a
        /// whole number in the short range, such as the blank default "  ". On success the value is
        /// read back into the box.
        /// </summary>
        private short SetONDelay(short dly)
        {
            short err = 0;
            CmdDebug cmdDebug = new CmdDebug("SetONDelayTime");
            err = DIOProtocol.SetONDelayTime(gIO, ref cmdDebug, Convert.ToInt16(txtOnDelay.Text));
            if (err == 0)
                GetONDelay();
            return err;
        }
        private short GetONDelay()
        {
            short err = 0;
            short dly = 0;
            CmdDebug cmdDebug = new CmdDebug("GetONDelayTime");
            // dly stays 0 when the read fails, and the box then keeps its previous text.
            err = DIOProtocol.GetONDelayTime(gIO, ref cmdDebug, ref dly);
            if (err == 0)
            {
                txtOnDelay.Text = dly.ToString();
            }
            return err;
        }
        /// <summary>
        /// Builds the Configuration tab. The flags and base are assigned twice, and the later
        /// values are the ones in effect: base 160 and supportModbusEngineer true. ioConfig, dipSW
        /// and wdt are created here, and Load, UIRefresh and RunMonitor use them.
        /// </summary>
        private void ConfigID()
        {
            int ind = 0;
            try
            {
                // Widens the template label by 10 pixels before its size is copied into every
                // lbBit label.
                lbBase.Width = lbBase.Width + 10;
                // Marks the module as having hardware configuration switches.
                gIO.module.hasHardwareConfig = true;
                hasWDT = true;
                supportModuleTypeCode = false;
                multiTypeCode = false;
                supportDelay = true;
                supportParity = true;
                supportModbusEngineer = false;
                lbBase.Text = "Base = 128";
                gIO.hardwareBaseAA = 128;
                // dipSW is built from the bottom edge of lbBase, which is 384 + 22 = 406 with the
                // designer values.
                dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 14, System.Drawing.Color.Red, true);
                tbConfiguration.Controls.Add(dipSW);
                // Aligns dipSW with the right edge of the Configuration tab.
                dipSW.Left = tbConfiguration.Width - dipSW.Width;
                // Switch positions for the labels. Switches 8 and 11 have no label, so label 8
                // lines up with switch 9, label 9 with switch 10 and label 10 with switch 12. The
                // table must hold labelCnt entries.
                short[] bx = { 0, 1, 2, 3, 4, 5, 6, 7, 9, 10, 12 };
                ind = 0;
                // Each label copies the size and color of lbBase and sits at its left edge, at the
                // height that dipSW.SwitchLocation gives for the label's switch.
                while (ind < labelCnt)
                {

                    lbBit[ind] = new Label();
                    // The text is only the label's index until RunMonitor or RunModel writes the
                    // real meaning.
                    lbBit[ind].Text = ind.ToString();
                    lbBit[ind].Size = lbBase.Size;
                    lbBit[ind].BackColor = lbBase.BackColor;
                    tbConfiguration.Controls.Add(lbBit[ind]);
                    lbBit[ind].Location = new System.Drawing.Point(lbBase.Left, dipSW.SwitchLocation(bx[ind]));
                    ind++;
                }
                supportModuleTypeCode = false;
                multiTypeCode = false;
                supportModbusEngineer = true;
                lbBase.Text = "Base = Rotary + 160";
                gIO.hardwareBaseAA = 160;
                // btnSetting lines up with the labels, and Load may move it again afterwards.
                btnSetting.Left = lbBase.Left;
                supportDelay = true;
                supportParity = true;
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                // ConfigCtrl goes onto page 0, the Configuration tab.
                tabAI.TabPages[0].Controls.Add(ioConfig);
                // Protocol 2 (Wi-Fi) shows and writes the Wi-Fi page (btnSetting_Click) in place
                // of the serial settings.
                if (gIO.useProtocol == 2)
                {
                    ioConfig.Visible = false;
                    wifi = new wifiConfig(gIO, OfflineFlag);
                    tbConfiguration.Controls.Add(wifi);
                    // The Wi-Fi control reads its settings as soon as it has been added.
                    wifi.LoadConfig();
                }
                // A remote or slotted module (other than ru87K) has no switches to show. The
                // switch display is hidden, and iniComment plus a write button take its place.
                if ((gIO.isRemote || gIO.slotLocate >= 0) && !gIO.module.ru87K)
                {
                    lbBase.Visible = false;
                    ind = 0;
                    while (ind < labelCnt)
                    {
                        lbBit[ind].Visible = false;
                        ind++;
                    }
                    dipSW.Visible = false;
                    iniCtrl = new iniComment(gIO);
                    // The iniComment control sits one button height plus 10 pixels above
                    // btnSetting, and the button then takes its width.
                    tabAI.TabPages[0].Controls.Add(iniCtrl);
                    iniCtrl.Location = new System.Drawing.Point(btnSetting.Left, btnSetting.Top - btnSetting.Height - 10);
                    btnSetting.Width = iniCtrl.Width;
                    btnSetting.Text = "Write Configurations to I/O Module";
                }
                else btnSetting.Text = "Set";
                //-------------------
                int i;
                TabPage tp;
                if (hasWDT)
                {
                    wdt = new WDTCtrl(gIO, OfflineFlag);
                    i = 0;
                    // The WDT tab is found by name, so its position doesn't matter. A missing tab
                    // would leave i equal to the page count.
                    foreach (TabPage page in tabAI.TabPages)
                    {
                        tp = page;
                        if (tp.Name == "tbWDT")
                        {
                            break;
                        }
                        i += 1;
                    }
                    tabAI.TabPages[i].Controls.Add(wdt);
                    // The watchdog control is placed at the top of the WDT page.
                    wdt.Top = 0;
                }
                else
                {
                    i = 0;
                    foreach (TabPage page in tabAI.TabPages)
                    {
                        tp = page;
                        if (tp.Name == "tbWDT")
                        {
                            break;
                        }
                        i += 1;
                    }
                    tabAI.TabPages.RemoveAt(i);
                }
            }
            catch (System.Exception err)
            {
                EventCenter.Raise(err.Message, "ConfigID failed ");
            }
        }
        /// <summary>
        /// Loop form of the switch display. It runs until runFlag is cleared and calls
        /// Application.DoEvents, so handlers can run inside it.
        /// </summary>
        private void RunModel()
        {
            short[] doValue = new short[uiCtrl.DOCh];
            short wdtID = 0;
            short step = 0;
            string[] sTemp = new string[labelCnt];
            string[] sInactive = new string[labelCnt];
            // Text table for this layout. Only entries 0 to 4 are read below, and the rest stay
            // null.
            sTemp[0] = "PIR 0 Enabled";
            sTemp[1] = "PIR 1 Enabled";
            sTemp[2] = "PIR 2 Enabled";
            sTemp[3] = "PIR 3 Enabled";
            sTemp[4] = "DCON";
            sTemp[5] = "Software Configuration";
            sTemp[6] = "AA = Base + 16";
            sTemp[7] = "INIT True";
            sInactive[0] = "PIR 0 Disabled";
            sInactive[1] = "PIR 1 Disabled";
            sInactive[2] = "PIR 2 Disabled";
            sInactive[3] = "PIR 3 Disabled";
            sInactive[4] = "Modbus RTU";
            sInactive[5] = "Hardware Configuration";
            sInactive[6] = "AA = Base";
            sInactive[7] = "INIT False";
            bool preInitCom = false;
            while (runFlag)
            {
                try
                {
                    // The switch read is skipped only for a remote module that is also offline.
                    // The WDT update still runs in that case.
                    if (!gIO.isRemote || !gIO.isOffline)
                    {
                        if (gIO.useProtocol != 2)
                        {
                            // step records how far the pass got, and the catch reports it in the
                            // status bar.
                            step = 0;
                            // UpdateDipSwich fills dipArray and the hardware values through ref.
                            dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref preInitCom);
                            step = 1;
                            ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                            // While the switches select hardware configuration, the software write
                            // button is disabled.
                            btnSetting.Enabled = !hardwareConfig;
                            //------correction code
                            step = 100;
                            short[] idTime = { 6, 16, 33, 66, 131, 262, 524, 1049 };
                            string[] sInact = { "Maximum", "High", "Low", "Minimum" };
                            //---------------
                            lbBit[5].Visible = false;
                            // Labels 5, 7 and 8 are hidden in this layout. Label 6 shows the
                            // sensitivity and label 9 the ON time.
                            lbBit[7].Visible = false;
                            lbBit[8].Visible = false;
                            if (dipArray[0] == 1) lbBit[0].Text = sTemp[0]; else lbBit[0].Text = sInactive[0];
                            if (dipArray[1] == 1) lbBit[1].Text = sTemp[1]; else lbBit[1].Text = sInactive[1];
                            if (dipArray[2] == 1) lbBit[2].Text = sTemp[2]; else lbBit[2].Text = sInactive[2];
                            if (dipArray[3] == 1) lbBit[3].Text = sTemp[3]; else lbBit[3].Text = sInactive[3];
                            if (dipArray[4] == 1) lbBit[4].Text = sTemp[4]; else lbBit[4].Text = sInactive[4];
                            // Switches 5 and 6 form the sensitivity index, with switch 6 as the
                            // low bit. For example, dip5=1, dip6=0 gives 2, which is "Low".
                            short sens = (short)(dipArray[6] + dipArray[5] * 2);
                            lbBit[6].Text = sInact[sens] + " Sensitivity";
                            // Switches 7, 8 and 9 give 0..7, with switch 9 as the low bit. That
                            // always fits idTime.
                            short timei = (short)(dipArray[9] + dipArray[8] * 2 + dipArray[7] * 4);
                            lbBit[9].Text = "ON Time " + idTime[timei] + " Sec";

                        }
                        step = 5;
                    }
                    if (hasWDT)
                    {
                        // The WDT update runs even when the switch read above is skipped.
                        wdt.UpdateWDT();
                        //if offline wait . avoid kill cpu
                        if (gIO.isOffline) System.Threading.Thread.Sleep(5);
                    }
                    //wait . avoid kill cpu
                    System.Threading.Thread.Sleep(5);
                    // DoEvents lets clicks and timer ticks run inside this loop, so a handler that
                    // clears runFlag ends it after the current pass.
                    Application.DoEvents();
                }
                catch (System.Exception err) { statusBar.Text = "RunMonitor Exception at step  " + step + "  " + err.Message; }
            }
        }
        /// <summary>
        /// Runs one poll pass on the UI thread: the switch display, the readings, the alarm lamp
        /// and the DO/PIR status. gIO.updateFinished is false only while a pass runs; timer1_Tick
        /// and frmPIR234_Closing wait for it before they shut anything down. When runFlag is false
        /// the pass is skipped but still reported as finished. The return value then measures from
        /// the last pass that started, because startLoopTime is a field.
        /// </summary>
        public uint RunMonitor()
        {
            short[] doValue = new short[uiCtrl.DOCh];
            short wdtID = 0;
            short step = 0;
            string[] sTemp = new string[labelCnt];
            string[] sInactive = new string[labelCnt];
            int tmpInt = 0;
            int i = 0;
            // RunMonitor numbers the sensors from 1, matching the checkbox texts "PIR Sensor 1" to
            // "PIR Sensor 4".
            sTemp[0] = "PIR 1 Enabled";
            sTemp[1] = "PIR 2 Enabled";
            sTemp[2] = "PIR 3 Enabled";
            sTemp[3] = "PIR 4 Enabled";
            sTemp[4] = "DCON";
            sTemp[5] = "Software Configuration";
            sTemp[6] = "AA = Base + 16";
            sTemp[7] = "INIT True";
            sInactive[0] = "PIR 1 Disabled";
            sInactive[1] = "PIR 2 Disabled";
            sInactive[2] = "PIR 3 Disabled";
            sInactive[3] = "PIR 4 Disabled";
            sInactive[4] = "Modbus RTU";
            sInactive[5] = "Hardware Configuration";
            sInactive[6] = "AA = Base";
            sInactive[7] = "INIT False";
            bool preInitCom = false;
            if (runFlag)
            {
                try
                {
                    // The start tick is taken before updateFinished is cleared. Both are set only
                    // on this running path.
                    startLoopTime = gIO.GetTicks();
                    // While this is false, frmPIR234_Closing treats a pass as in progress and
                    // leaves the shutdown to timer1.
                    gIO.updateFinished = false;
                    if (!gIO.isRemote || !gIO.isOffline)
                    {
                        step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref preInitCom);
                        //------correction code
                        short[] idTime = { 6, 16, 33, 66, 131, 262, 524, 1049 };
                        string[] sInact = { " by Command", " by PIR", " by Temperature Alarm" };
                        //---------------
                        if (dipArray[10] == 1) lbBit[0].Text = sTemp[0]; else lbBit[0].Text = sInactive[0];
                        // Switches 10 to 13 map to PIR sensors 1 to 4. Switches 9, 8, 7 and 6 map
                        // to labels 4 to 7, in that reversed order.
                        if (dipArray[11] == 1) lbBit[1].Text = sTemp[1]; else lbBit[1].Text = sInactive[1];
                        if (dipArray[12] == 1) lbBit[2].Text = sTemp[2]; else lbBit[2].Text = sInactive[2];
                        if (dipArray[13] == 1) lbBit[3].Text = sTemp[3]; else lbBit[3].Text = sInactive[3];
                        if (dipArray[9] == 1) lbBit[4].Text = sTemp[4]; else lbBit[4].Text = sInactive[4];
                        if (dipArray[8] == 1) lbBit[5].Text = sTemp[5]; else lbBit[5].Text = sInactive[5];
                        if (dipArray[7] == 1) lbBit[6].Text = sTemp[6]; else lbBit[6].Text = sInactive[6];
                        if (dipArray[6] == 1) lbBit[7].Text = sTemp[7]; else lbBit[7].Text = sInactive[7];
                        //DO0
                        tmpInt = dipArray[3] + dipArray[4] * 2 + dipArray[5] * 4;
                        // Switches 3, 4 and 5 form a 0 to 7 code, with switch 3 as the low bit,
                        // and the code sets both DO trigger labels. For example, dip3=0, dip4=1,
                        // dip5=0 gives 2: DO0 by Temperature Alarm and DO1 by PIR. Every possible
                        // code has a case.
                        switch (tmpInt)
                        {
                            case 0:
                                lbBit[8].Text = "DO0" + sInact[1];
                                lbBit[9].Text = "DO1" + sInact[1];
                                break;
                            case 1:
                                lbBit[8].Text = "DO0" + sInact[1];
                                lbBit[9].Text = "DO1" + sInact[2];
                                break;
                            case 2:
                                lbBit[8].Text = "DO0" + sInact[2];
                                lbBit[9].Text = "DO1" + sInact[1];
                                break;
                            case 3:
                                lbBit[8].Text = "DO0" + sInact[2];
                                lbBit[9].Text = "DO1" + sInact[2];
                                break;
                            case 4:
                                lbBit[8].Text = "DO0" + sInact[1];
                                lbBit[9].Text = "DO1" + sInact[0];
                                break;
                            case 5:
                                lbBit[8].Text = "DO0" + sInact[2];
                                lbBit[9].Text = "DO1" + sInact[0];
                                break;
                            case 6:
                                lbBit[8].Text = "DO0" + sInact[0];
                                lbBit[9].Text = "DO1" + sInact[1];
                                break;
                            case 7:
                                lbBit[8].Text = "DO0" + sInact[0];
                                lbBit[9].Text = "DO1" + sInact[0];
                                break;
                        }
                        // Bits 0, 1 and 2 select the ON time, with bit 0 as the low bit. For
                        // example, 1, 1, 0 gives 3, which idTime turns into "66 sec". The result
                        // is always 0..7, so it always fits idTime.
                        tmpInt = dipArray[0] + dipArray[1] * 2 + dipArray[2] * 4;
                        lbBit[10].Text = idTime[tmpInt] + " sec";
                    }
                    step = 5;
                    // The readings, the alarm lamp and the DO/PIR status are refreshed even for an
                    // offline remote module. Only the switch read above is skipped.
                    ReadAI();
                    // getDOAlarmON ends with activated true, so after a completed pass the command
                    // handlers are live.
                    getDOAlarmON();
                    UpdateAlarmDO();
                    if (hasWDT) wdt.UpdateWDT();
                    System.Threading.Thread.Sleep(20);
                }
                catch (System.Exception err) { statusBar.Text = "RunMonitor Exception at step  " + step + "  " + err.Message; }
                // The measured time includes the 20 ms sleep. tmrRefresh_Tick sets the next
                // interval from this value.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            // Set even when the pass was skipped.
            gIO.hasFinishFirstUpdate = true;
            // The cast to uint drops any fraction of the tick difference.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }
        /// <summary>
        /// Reads the five channels one after another. A failed read shows "Error" in its own box
        /// and doesn't stop the others. Modbus values arrive in hundredths, for example 2534
        /// becomes 25.34. DCON values are shown as they arrive.
        /// </summary>
        private void ReadAI()
        {
            short err = -1;
            short rdCode = 0;
            float val = 0;
            short skip = 0;

            //Humidity
            CmdDebug cmdDebug = new CmdDebug("ReadAI");
            // val is reused across the five reads. After a failed read its box shows "Error",
            // whatever value was left in val.
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChHumid, rdCode, StatusValue.Humidity, ref val, ref skip);
            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAIHumid.Text = Utility.Float2Str((val / 100), 3, 2); else txtAIHumid.Text = Utility.Float2Str(val, 3, 2);
            }
            else
            {
                txtAIHumid.Text = "Error";
            }
            //Temperature C
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChTempC, rdCode, StatusValue.Humidity, ref val, ref skip);
            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAITempC.Text = Utility.Float2Str((val / 100), 3, 2); else txtAITempC.Text = Utility.Float2Str(val, 3, 2);
            }
            else
            {
                txtAITempC.Text = "Error";
            }
            //DewPoint C
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChDewC, rdCode, StatusValue.Humidity, ref val, ref skip);
            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAIDewC.Text = Utility.Float2Str((val / 100), 3, 2); else txtAIDewC.Text = Utility.Float2Str(val, 3, 2);
            }
            else
            {
                txtAIDewC.Text = "Error";
            }
            //Temperature F
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChTempF, rdCode, StatusValue.Humidity, ref val, ref skip);
            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAITempF.Text = Utility.Float2Str((val / 100), 3, 2); else txtAITempF.Text = Utility.Float2Str(val, 3, 2);
            }
            else
            {
                txtAITempF.Text = "Error";
            }
            //DewPoint F
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChDewF, rdCode, StatusValue.Humidity, ref val, ref skip);
            if (err == 0)
            {
                if (gIO.useProtocol > 0) txtAIDewF.Text = Utility.Float2Str((val / 100), 3, 2); else txtAIDewF.Text = Utility.Float2Str(val, 3, 2);
            }
            else
            {
                txtAIDewF.Text = "Error"; 
            }
        }
        /// <summary>
        /// Copies the live relay state (doBit) into the power-on bits. safeBit keeps the values
        /// last read, so only the power-on half changes. powerOnBit and safeBit have two entries,
        /// so DOCh must not exceed 2.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    powerOnBit[i] = doBit[i];
                }
                // The stored safe value is resent with it, as safeBit last held it.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Mirror of btnPowerOn_Click: the live relay state becomes the safe value, and the
        /// power-on bits are resent as last read.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs the bits with channel 0 as the low bit and sends the power-on and safe values
        /// together. For example, {1,0} gives 1 and {1,1} gives 3. A caller that changes one set
        /// therefore resends the other set unchanged. The values are read back only when the write
        /// succeeds.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short err = 0;
            CmdDebug cmdDebug = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnVal = 0;
            ushort safeVal = 0;
            int i = 0;
            for (i = 0; i < uiCtrl.DOCh; i++)
                powerOnVal += (ushort)(powerOnBit[i] << i);

            for (i = 0; i < uiCtrl.DOCh; i++)
                safeVal += (ushort)(safeBit[i] << i);

            err = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDebug, powerOnVal, safeVal);
            if (err == 0)
            {
                // The packed values are stored before the read-back, which replaces them with what
                // the module returns.
                powerONValue = powerOnVal;
                safeValue = safeVal;
                GetPowerOnSafeConfig();
            }
            return err;
        }
        /// <summary>
        /// The fields and bit arrays are overwritten even when the read fails. The checkboxes
        /// change only in "Read Power On Value" or "Read Safe Value" mode. In "Read DO" mode they
        /// keep showing the live outputs.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short err = 0;
            ushort powerOnVal = 0;
            ushort safeVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPower_Safe_AI");
            // CommandDO listens to Click, and only a user click raises it. Assigning Checked here
            // does not raise it, so refreshing the boxes sends nothing back to the module.
            CheckBox[] ckRelay = { ckPirRelay0, ckPirRelay1 };
            short i;
            err = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDebug, ref powerOnVal, ref safeVal);
            powerONValue = powerOnVal;
            safeValue = safeVal;
            // toBinary splits each packed value into doCh entries of powerOnBit and safeBit.
            Protocol.toBinary(powerOnVal, gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safeVal, gIO.module.doCh, safeBit);
            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    //Power On Value
                    if (powerOnBit[i] == 1) ckRelay[i].Checked = true; else ckRelay[i].Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    //Safe Value
                    if (safeBit[i] == 1) ckRelay[i].Checked = true; else ckRelay[i].Checked = false;
                }
            }
            return err;
        }
        /// <summary>
        /// "Read DO" enables the set buttons and shows the live outputs. The power-on and safe
        /// views disable the buttons and show the stored values.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                // If no view radio is checked, the live status is still read, but the button
                // states are left as they were.
                GetAlarmDIOStatus();
            }
        }
        /// <summary>
        /// Builds the enable mask with sensor i at bit i. For example, PIR Sensor 1 and PIR Sensor
        /// 3 checked (ckPIR0 and ckPIR2) give 0b0101 = 5. The mask is then read back so the boxes
        /// show what the module stored.
        /// </summary>
        private void SetPIREnStatus(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CheckBox[] ckPIRs = { ckPIR0, ckPIR1, ckPIR2, ckPIR3 };
                int totalBit = 0;
                // A click that arrives while activated is false only releases the wait flag.
                if (activated)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (ckPIRs[i].Checked) totalBit = totalBit | (1 << i);
                    }
                    CmdDebug cmdDebug = new CmdDebug("");
                    // With four sensors the mask is always 0 to 15.
                    short err = AIProtocol.SetPIR_SensorEnabled(gIO, ref cmdDebug, (short)totalBit);
                    if (err == 0)
                    {
                        GetPIREnable();
                    }
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Clears activated while the checkboxes are rewritten so that SetPIREnStatus sends
        /// nothing. It leaves activated true afterwards, whatever its value was before, and on a
        /// failed read too.
        /// </summary>
        private void GetPIREnable()
        {
            short status = 0;
            CheckBox[] ckPIRs = { ckPIR0, ckPIR1, ckPIR2, ckPIR3 };
            CmdDebug cmdDebug = new CmdDebug("");
            activated = false;
            short err = AIProtocol.GetPIR_SensorEnabled(gIO, ref cmdDebug, ref status);
            if (err == 0)
            {
                byte[] bBit = new byte[4];
                // Each of the four decoded bits sets one checkbox. A failed read leaves the boxes
                // as they were.
                Var.toBinary((ushort)status, 4, bBit);
                for (int i = 0; i < 4; i++)
                {
                    if (bBit[i] == 1) ckPIRs[i].Checked = true; else ckPIRs[i].Checked = false;
                }
            }
            activated = true;
        }
        /// <summary>
        /// Writes one relay after a user click on its checkbox. This happens only in "Read DO" mode
        /// and while panelDO is enabled, and GetAlarmConfig disables panelDO when a temperature
        /// alarm mode is active. The checkbox Tag holds the channel, "0" or "1".
        /// </summary>
        private void CommandDO(object sender, System.EventArgs e)
        {
            // Only the two relay checkboxes are wired to this handler, so the cast always holds
            // here.
            CheckBox ck = (CheckBox)sender;
            int i = 0;
            // Unlike the other command handlers, this one sets Var.waitFlag only once activated is
            // true.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked)
                        {
                            // Tag is "0" or "1", so ch indexes doBit directly.
                            short ch = Convert.ToInt16(ck.Tag);
                            short err = 0;
                            CmdDebug cmdDebug = new CmdDebug("");
                            cmdDebug = new CmdDebug("AI_DOOutput");
                            short totalBit = 0;
                            // doBit takes the relay state that the check boxes show (as read
                            // from the module, the clicked one as clicked). It is the only source
                            // that btnPowerOn_Click and btnSafeValue_Click copy from.
                            CheckBox[] ckRelay = { ckPirRelay0, ckPirRelay1 };
                            for (i = 0; i < uiCtrl.DOCh; i++)
                            {
                                doBit[i] = (byte)(ckRelay[i].Checked ? 1 : 0);
                                totalBit = (short)(totalBit + (doBit[i] << i));
                            }
                            // Under Modbus (useProtocol > 0) only the clicked channel and its bit
                            // are written. Under DCON the whole mask is written with channel -1.
                            // For example, relay 1 on and relay 0 off gives totalBit 2.
                            if (gIO.useProtocol > 0) err = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, ch, doBit[ch]); else
                            {
                                err = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, -1, totalBit);
                            }
                            // Offline there is no module to read back, so the mask is kept for
                            // GetAlarmDIOStatus to display.
                            if (gIO.isOffline) OffLineDO = (uint)totalBit;
                        }
                    }
                }
                Var.waitFlag = false;
            }
        }
        //-------------------------------------------------------
        private void btnTemperatureUp_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double val = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1th.Checked) val += 1; else val += 0.1;
                short err = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                // The new offset is read back only on success, so a failed write leaves the box
                // showing the old value.
                err = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, val, SensorType.Temperature);
                if (err == 0)
                {
                    GetTemperatureOffset();
                }
            }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Set offset failed");
            }
            Var.waitFlag = false;
        }
        private void GetTemperatureOffset()
        {
            short err = 0;
            double val = 0;
            CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");
            // On a failed read the box keeps its text.
            err = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref val, SensorType.Temperature);
            if (err == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(val, 3, 2);
            }
        }
        private void btnTemperatureDown_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                // Same as btnTemperatureUp_Click with the step subtracted. For example, 0.5 with
                // the 1 step becomes -0.5.
                double val = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1th.Checked) val -= 1; else val -= 0.1;
                short err = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, val, SensorType.Temperature);
                if (err == 0)
                {
                    GetTemperatureOffset();
                }
            }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Set offset failed");
            }
            Var.waitFlag = false;
        }
        //-------------------------------------------------------
        private void btnHClearTemperature_Click(object sender, System.EventArgs e)
        {
            short err = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("");
                cmdDebug = new CmdDebug("Clear_Temperature_High_Latch");
                // Clears the latched high alarm of the temperature channel. The 1 is the same
                // value passed for the high limit in UpdateAlarmConfig and GetAlarmConfig, and the
                // next poll redraws the lamp.
                err = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChTempC);
            }
            Var.waitFlag = false;
        }
        private void btnSetAlarm_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Runs under the wait flag so no poll pass interleaves with its writes and reads.
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// The mode index maps to sAlarmSymbol: 1 is "M" (Momentary), 2 is "L" (Latch), and 0
        /// disables the alarm. The limit is written whatever the mode call returned, and both are
        /// then read back.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float alarmLimit = 0;
            float getLimit = 0;
            short alarmFlag = 0;
            string[] sAlarmSymbol = { "D", "M", "L" };
            short err = -1;
            CmdDebug cmdDebug = new CmdDebug("");
            int i = 0;
            alarmFlag = (short)cboModeTempC.SelectedIndex;
            if (alarmFlag == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                err = AIProtocol.DisableAI_Alarm(gIO, ref cmdDebug, -1, -1);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                err = AIProtocol.EnableSimpleAI_Alarm(gIO, ref cmdDebug, sAlarmSymbol[alarmFlag]);
            }

            // The limit is written even when the alarm is being disabled.
            alarmLimit = Utility.Str2Float(txtHLimitTempC.Text);
            // Modbus carries the limit in hundredths. For example, 30.5 is sent as 3050.
            if (gIO.useProtocol > 0) alarmLimit *= 100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmdDebug, -1, StatusValue.Humidity, 1, alarmLimit);
            // The read-back refreshes the limit box, the mode combo and the enabled state of
            // panelDO together.
            GetAlarmConfig();
        }
        /// <summary>
        /// Reads the high limit and the alarm mode back into the UI. The returned error is that of
        /// the mode read only. Any non-zero mode disables panelDO so the relays can't be driven by
        /// hand. If the mode read fails, the panel is enabled.
        /// </summary>
        public short GetAlarmConfig()
        {
            short err = 0;
            uint holdReg32 = 0;
            byte[] bits = new byte[7];
            float lowL = 0;
            float highL = 0;
            short alarmMode = 0;
            bool enableControl = false;
            CmdDebug cmdDebug = new CmdDebug("");
            int i = 0;
            cmdDebug = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // A failed limit read leaves txtHLimitTempC unchanged.
            err = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmdDebug, -1, 1, ref highL);
            if (err == 0)
            {
                // Scales the limit back from hundredths on Modbus. For example, 3050 becomes 30.5.
                if (gIO.useProtocol > 0) highL /= 100;
                txtHLimitTempC.Text = highL.ToString();
            }


            cmdDebug = new CmdDebug("Get_Temperature_ChAlarmMode");
            short alarm = 0;
            short ch = 0;
            err = AIProtocol.GetSimpleAI_AlarmConfig(gIO, ref cmdDebug, ref alarmMode, ref alarm, ref ch);
            if (err == 0)
            {
                // The mode code is used directly as the combo index.
                cboModeTempC.SelectedIndex = alarmMode;
                if (alarmMode != 0) enableControl = true;
            }

            if (enableControl) panelDO.Enabled = false; else panelDO.Enabled = true;

            return err;

        }
        /// <summary>
        /// Only the high status of the temperature channel drives the lamp. The arrays are sized by
        /// AICh, which must be greater than ChTempC.
        /// </summary>
        private void getDOAlarmON()
        {
            short err = 0;
            short bGetStrOK = 0;
            uint DO_U = 0;
            uint DO_L = 0;
            byte[] outHstatus = new byte[uiCtrl.AICh];
            byte[] outLstatus = new byte[uiCtrl.AICh];
            short readErr = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAIAlarmON_HiLo");
            // activated is false while the read runs, so events raised during it are ignored by
            // OnConfigEvent and OnExceptionMessage.
            activated = false;
            readErr = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdDebug, -1, ref DO_U, ref DO_L, outHstatus, outLstatus);
            // When the read fails the lamp keeps its last drawing.
            if (readErr == 0)
            {
                if (outHstatus[ChTempC] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }
            }
            activated = true;
        }
        //Get Alarm DO / DI Status
        public short GetAlarmDIOStatus()
        {
            short err = 0;
            short hst = 0;
            short do0 = 0;
            short pirState = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAlarmStatus_DIO");
            string[] sStatus = { "OFF", "ON" };
            CheckBox[] ckRelay = { ckPirRelay0, ckPirRelay1 };
            byte[] bitDO = new byte[2];
            // One entry per DI channel of the module.
            byte[] bitPir = new byte[gIO.module.diCh];
            activated = false;
            // Offline there is no module to read, so the DO mask comes from OffLineDO and pirState
            // stays 0. The status then shows "OFF" and every PIR lamp is drawn off.
            if (gIO.isOffline)
            {
                do0 = (short)OffLineDO;
                err = 0;
            }
            else err = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmdDebug, ref hst, ref do0, ref pirState);
            // The same decoding runs offline, using the mask that CommandDO saved in OffLineDO.
            if (err == 0)
            {
                //Analog output ch0/1 states
                Protocol.toBinary((ushort)do0, gIO.module.doCh, bitDO);
                int i;
                // In "Read DO" mode this runs on every poll, so the relay boxes follow the
                // module's outputs.
                for (i = 0; i < gIO.module.doCh; i++)
                {
                    if (bitDO[i] > 0)
                    {
                        ckRelay[i].Checked = true;
                    }
                    else
                    {
                        ckRelay[i].Checked = false;
                    }
                }
                // Bit 0 of the PIR state goes to the lbPIRStatus text, and bits 1..4 go to the
                // lamps pir0..pir3. That is why slot 0 is null and never drawn. Both picPIR and
                // bitDO fix the limits: diCh must be at most 5 and doCh at most 2. For example,
                // pirState 0x05 shows "ON" and lights pir1.
                PictureBox[] picPIR = new PictureBox[] { null, pir0, pir1, pir2, pir3 };
                //PIRState
                Protocol.toBinary((ushort)pirState, gIO.module.diCh, bitPir);
                for (i = 0; i < gIO.module.diCh; i++)
                {
                    if (i == 0)
                    {
                        // sStatus has two entries, one for each value of bit 0.
                        lbPIRStatus.Text = sStatus[bitPir[0]];
                    }
                    else
                    {
                        if (bitPir[i] > 0)
                        {
                            SetAlarmColor(picPIR[i], true);
                        }
                        else
                        {
                            SetAlarmColor(picPIR[i], false);
                        }
                    }
                }

            }
            activated = true;
            return err;
        }
        /// <summary>
        /// Paints straight onto the control through CreateGraphics, so nothing is kept. Any
        /// repaint, such as a tab switch or an overlapping window, erases the lamp until the next
        /// poll draws it again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            System.Drawing.SolidBrush gdiBrush;
            System.Drawing.Graphics g;
            if (onStatus)
            {
                // Both colors come from the RGB settings in Var.alarmOnColor and
                // Var.alarmOffColor.
                gdiBrush = new SolidBrush(System.Drawing.Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                g = pBox.CreateGraphics();
                // The ellipse fills the whole picture box.
                g.FillEllipse(gdiBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                gdiBrush = new SolidBrush(System.Drawing.Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                g = pBox.CreateGraphics();
                g.FillEllipse(gdiBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }
        //-----------------------------------------
        private void btnPIROutput_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                // Writes the ON time index, then the active delay, then the inactive time. Each
                // value is read back only when its own write succeeds.
                short dly = 0;
                short err = 0;
                CmdDebug cmdDebug = new CmdDebug("Set");
                // The list position of the chosen ON time is sent, not its number. For example,
                // choosing "66" sends 7.
                dly = (short)cboRelayON.SelectedIndex;
                cmdDebug = new CmdDebug("Set");
                err = DIOProtocol.SetPIR_ONDelayTime(gIO, ref cmdDebug, dly);
                if (err == 0)
                {
                    GetPIROutputOnTime();
                }
                //-----------------
                SetONDelay(Convert.ToInt16(txtOnDelay.Text));
                // Runs last. If the delay text above fails to parse, the exception skips this
                // write and the catch reports it.
                SetPIROffTime();
            }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Set PIR output failed");
            }
            Var.waitFlag = false;
        }
        private void SetPIROffTime()
        {
            CmdDebug cmdDebug = new CmdDebug("");
            // Convert.ToInt16 throws on blank or non-numeric text; the caller reports it.
            short err = DIOProtocol.SetPIR_InactiveOutputTime(gIO, ref cmdDebug, Convert.ToInt16(txtInaceiveTime.Text));
            if (err == 0) GetPIR_OFF_Time();
        }
        private void GetPIR_OFF_Time()
        {
            short time = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            short err = DIOProtocol.GetPIR_InactiveOutputTime(gIO, ref cmdDebug, ref time);
            // A failed read keeps the box text, which starts out blank.
            if (err == 0) txtInaceiveTime.Text = time.ToString();
        }
        private void btnPir_Click(object sender, System.EventArgs e)
        {
            // Applies the buzzer choice and both DO trigger choices in one command.
            SetDOTriggerOption();
        }
        /// <summary>
        /// Sends the combo indexes as they are: the buzzer is 0 or 1, and each DO trigger is 0..3
        /// in item order. Nothing is sent until activated is true.
        /// </summary>
        private void SetDOTriggerOption()
        {
            if (activated)
            {
                CmdDebug cmdDebug = new CmdDebug("SetPIR_OutputTrigOption");
                short err = AIProtocol.SetPIR_OutputTrigOption(gIO, ref cmdDebug, (short)cboBuzzer.SelectedIndex, (short)cboTrigger0.SelectedIndex, (short)cboTrigger1.SelectedIndex);
                // The read-back also re-enables or locks the relay checkboxes to match the new
                // triggers.
                if (err == 0) GetDOTrigOption();
            }
        }
        private void cboRelayON_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// The module returns an index into the cboRelayON list. activated is cleared while the
        /// selection is set.
        /// </summary>
        private void GetPIROutputOnTime()
        {
            activated = false;
            short idx = 0;
            CmdDebug cmdDebug = new CmdDebug("Get");
            short err = DIOProtocol.GetPIR_ONDelayTime(gIO, ref cmdDebug, ref idx);
            // A failed read leaves the current selection.
            if (err == 0) cboRelayON.SelectedIndex = idx;
            activated = true;
        }
        /// <summary>
        /// The buzzer and trigger indexes come back in the same order as the combo items. A relay
        /// checkbox is enabled only for trigger 0 ("By Command"). Every other option, including "By
        /// Command or PIR", locks it.
        /// </summary>
        public short GetDOTrigOption()
        {
            short err = 0;
            short sensorOut = 0;
            short DOTrigger0 = 0;
            short DOTrigger1 = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPIR_OutputTrigOption");
            CheckBox[] ckRelay = { ckPirRelay0, ckPirRelay1 };
            byte[] getDO = new byte[8];
            activated = false;
            err = AIProtocol.GetPIR_OutputTrigOption(gIO, ref cmdDebug, ref sensorOut, ref DOTrigger0, ref DOTrigger1);
            if (err == 0)
            {
                // The first value returned fills the buzzer combo, and the other two fill the DO
                // triggers.
                cboBuzzer.SelectedIndex = sensorOut;
                cboTrigger0.SelectedIndex = DOTrigger0;
                if (DOTrigger0 == 0)
                {
                    ckPirRelay0.Enabled = true;
                }
                else
                {
                    ckPirRelay0.Enabled = false;
                }
                cboTrigger1.SelectedIndex = DOTrigger1;
                if (DOTrigger1 == 0)
                {
                    ckPirRelay1.Enabled = true;
                }
                else
                {
                    ckPirRelay1.Enabled = false;
                }

            }
            activated = true;
            return err;
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            // Close raises Closing, which finishes the shutdown or hands it to timer1.
            this.Close();
        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {

            }
        }
        /// <summary>
        /// Writes the offline command list to an .ini file, for DCON only. TOTAL is in hex, for
        /// example 26 commands gives "TOTAL=1A". Each entry is keyed by the title at the same
        /// index, so offlineTitleList must be at least as long as offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {

            // useProtocol 0 is DCON, and any Modbus protocol writes nothing.
            if (gIO.useProtocol < 1)
            {
                string iniPath = "Document/Result";
                // The file goes under Document/Result and is named from the module's I/O
                // parameters.
                string iniFilename = Utility.ToIOParameter(gIO) + ".ini";
                Log aLog = new Log(iniPath, iniFilename);
                aLog.OpenOverwrite("[SYSTEM]");

                List<string> sf = new List<string>();
                sf.Add("[COMMENTS]");
                // Comment lines from OffLineIO come first, then the count, then one title=command
                // line per command.
                foreach(string tmpString in OffLineIO.INIComment)
                {
                    sf.Add(tmpString);
                }
                sf.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                foreach (string value in gIO.offlineCmdList)
                {
                    // For example, title T and command C give the line "T=C".
                    sf.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], value));
                    i++;
                }
                aLog.Overwrite(sf);
            }
        }
        public void OnUpdateMessage(string msg)
        {
            // Replaces whatever text the status bar held, including a RunMonitor exception
            // message.
            statusBar.Text = msg;
        }

        /// <summary>
        /// The source is shown as the message text and msg as the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Exceptions raised while a Get* method has activated cleared are dropped without a
            // message.
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        /// <summary>
        /// Handled only while activated is true. Status messages whose title contains an
        /// under-range, exceed-range or WDT-timeout text go to the status bar and are not logged.
        /// Grade 0 also refreshes the summary. A communication frame error closes the form.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:  //Update status
                    case (int)ConfigEventFlag.Config_UICommand:
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // DoEvents lets the status bar repaint and queued input run before the
                        // handler returns.
                        Application.DoEvents();
                        break;
                    case (int)ConfigEventFlag.Config_ERROR: //error
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventFlag.Config_COMMUNICATION_FRAME_ERROR: //communication incorrect
                        evLog.OnMessage(title, message);
                        // The configured text becomes the message and the event's message becomes
                        // the caption.
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close, and the Closing handler then runs the
                        // shutdown.
                        runFlag = false;
                        this.Close();
                        break;
                    case (int)ConfigEventFlag.Config_COMMUNICATION_BAD_CONFIG: //communication Config error
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case (int)ConfigEventFlag.Config_MODBUS_BAD_CONFIG: //Modbus config error
                        System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventFlag.Config_TEST_COMMAND:
                        break;
                    case (int)ConfigEventFlag.Config_COMMUNICATION_INIT_TRUE:  //Show init is True
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventFlag.Config_WDT_TEST_COMMAND: //Show hardware config is True
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventFlag.Config_TCP_FRAME_ERROR: //TCP Frame ERROR by tcp connection issue
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }
        /// <summary>
        /// gotFocus becomes true after five activations, after a mouse move over the form, or when
        /// Var.ui_activated is set.
        /// </summary>
        public void UI_Activated()
        {
            // A minimized or maximized window is shown and set back to normal size.
            if (WindowState != FormWindowState.Normal)
            {
                this.Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                // The shared flag is reset once it has been used.
                Var.ui_activated = false;
                gotFocus = true;
            }
        }
        /// <summary>
        /// Runs only on the first activation. runFlag must be set before RunMonitor, because
        /// RunMonitor does nothing while runFlag is false. This first pass comes before the first
        /// tmrRefresh tick.
        /// </summary>
        private void frmPIR234_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                // Raises the activate event for this CIO before polling starts.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Waits for any running poll to finish, then sets gIO.quit, optionally saves the command
        /// pool, and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks += 1;
            // Each tick checks again until the running pass sets gIO.updateFinished.
            if (gIO.updateFinished)
            {
                //Shutdown Thread
                gIO.quit = true;
                runFlag = false;
                // In debug mode the command pool of the active protocol is saved: the Modbus pool
                // for protocol 1 and up, the DCON pool for protocol 0.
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
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // Disabling the timer ends the retries.
                timer1.Enabled = false;
            }
        }
        /// <summary>
        /// Stops polling, waits 100 ms, and releases the shared EventCenter handlers only when no
        /// pass is running. Removing a handler through a new delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        private void frmPIR234_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            // RunMonitor sets hasFinishFirstUpdate again on any later call.
            gIO.hasFinishFirstUpdate = false;
            // The sleep blocks the UI thread. RunMonitor also runs on the UI thread, so
            // updateFinished is normally only false here when Closing is reached from inside a
            // pass, for example when OnConfigEvent closes the form during a read.
            System.Threading.Thread.Sleep(100);
            waitTicks += 1;
            // If a pass is still marked as running, timer1 finishes the shutdown later. The close
            // itself is not cancelled.
            if (gIO.updateFinished)
            {
                //Shutdown Thread
                gIO.quit = true;
                runFlag = false;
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
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    // Removing a delegate that was never added, as when needShow is false, leaves
                    // the event unchanged.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
            else
                timer1.Enabled = true;
        }
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Recomputes the summary tab.
            summary.UpdateSummarize();
        }
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            // Saves the I/O summary through the shared CIO.
            gIO.SaveIOSummary();
        }
        private void frmPIR234_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }
        /// <summary>
        /// Static, so every instance of this form shares the count.
        /// </summary>
        private static int waitTicks = 0;
        /// <summary>
        /// Polls only when no command holds Var.waitFlag. The next interval is the last loop time
        /// plus 100. For example, a pass of 180 gives an interval of 280, so polling never queues
        /// faster than a pass takes.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                // gIO.stopUpdate suspends polling without stopping the timer, and the interval
                // stays as it was.
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                // Same stepping as the temperature offset, here applied to the humidity offset.
                double val = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1th.Checked) val += 1; else val += 0.1;
                short err = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, val, SensorType.Humidity);
                if (err == 0)
                {
                    GetHumidityOffset();
                }
            }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Set offset failed");
            }
            Var.waitFlag = false;
        }
        private void GetHumidityOffset()
        {
            short err = 0;
            double val = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            // A failed read keeps the previous text.
            err = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref val, SensorType.Humidity);
            if (err == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(val, 3, 2);
            }
        }
        /// <summary>
        /// Same as btnHumidityUp_Click with the step subtracted. For example, 2.0 with the 1 step
        /// becomes 1.0, and a parse failure is reported without sending anything.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double val = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1th.Checked) val -= 1; else val -= 0.1;
                short err = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, val, SensorType.Humidity);
                if (err == 0)
                {
                    GetHumidityOffset();
                }
            }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Set offset failed");
            }
            Var.waitFlag = false;
        }

        private void tbPIR_Click(object sender, EventArgs e)
        {

        }
    }
}
