//#################################################################################################
//                      C# User Interface for DL-302
//#################################################################################################
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA {
	public partial class frm102x : System.Windows.Forms.Form
	{
        //############################################################################
        //             Draw Layouts
        //############################################################################
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm102x));
            this.cboBuzzerMode = new System.Windows.Forms.ComboBox();
            this.lbTimeSec = new System.Windows.Forms.Label();
            this.txtBuzzerTime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ckHTemF = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboModeTempF = new System.Windows.Forms.ComboBox();
            this.ckHDewF = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cboModeDewF = new System.Windows.Forms.ComboBox();
            this.ckHCO = new System.Windows.Forms.CheckBox();
            this.lbCOppm = new System.Windows.Forms.Label();
            this.cboModeCO = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO = new System.Windows.Forms.TextBox();
            this.ckHDewC = new System.Windows.Forms.CheckBox();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.picDT = new System.Windows.Forms.PictureBox();
            this.picDTF = new System.Windows.Forms.PictureBox();
            this.picT = new System.Windows.Forms.PictureBox();
            this.picTF = new System.Windows.Forms.PictureBox();
            this.lbHAlarmDewF = new System.Windows.Forms.PictureBox();
            this.lbHAlarmDewC = new System.Windows.Forms.PictureBox();
            this.lbHAlarmTempF = new System.Windows.Forms.PictureBox();
            this.lbHAlarmTempC = new System.Windows.Forms.PictureBox();
            this.lbHAlarmHumid = new System.Windows.Forms.PictureBox();
            this.lbLAlarmHumid = new System.Windows.Forms.PictureBox();
            this.lbLAlarmTempF = new System.Windows.Forms.PictureBox();
            this.lbLAlarmDewF = new System.Windows.Forms.PictureBox();
            this.lbLAlarmTempC = new System.Windows.Forms.PictureBox();
            this.lbLAlarmDewC = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnLClearHumid = new System.Windows.Forms.Button();
            this.txtAIDewF = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAITempF = new System.Windows.Forms.TextBox();
            this.btnHClearHumid = new System.Windows.Forms.Button();
            this.btnLClearDewC = new System.Windows.Forms.Button();
            this.btnLClearDewF = new System.Windows.Forms.Button();
            this.btnHClearDewF = new System.Windows.Forms.Button();
            this.btnHClearDewC = new System.Windows.Forms.Button();
            this.btnLClearTempF = new System.Windows.Forms.Button();
            this.btnHClearTempF = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rdo01th = new System.Windows.Forms.RadioButton();
            this.rdo1th = new System.Windows.Forms.RadioButton();
            this.btnHumidityUp = new System.Windows.Forms.Button();
            this.btnHumidityDown = new System.Windows.Forms.Button();
            this.txtHumidityOffset = new System.Windows.Forms.TextBox();
            this.btnTemperatureUp = new System.Windows.Forms.Button();
            this.btnTemperatureDown = new System.Windows.Forms.Button();
            this.txtTemperatureOffset = new System.Windows.Forms.TextBox();
            this.lbHumidity = new System.Windows.Forms.Label();
            this.btnLClearTempC = new System.Windows.Forms.Button();
            this.lbDew = new System.Windows.Forms.Label();
            this.txtAIDewC = new System.Windows.Forms.TextBox();
            this.txtAIHumid = new System.Windows.Forms.TextBox();
            this.txtAITempC = new System.Windows.Forms.TextBox();
            this.btnHClearTempC = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picPM = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt5 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt0 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt2 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt4 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt1 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt3 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCO = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM25 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM10 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCO2 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM1 = new System.Windows.Forms.PictureBox();
            this.btnHClearCnt5 = new System.Windows.Forms.Button();
            this.btnHClearCnt4 = new System.Windows.Forms.Button();
            this.btnHClearCnt3 = new System.Windows.Forms.Button();
            this.btnHClearCnt2 = new System.Windows.Forms.Button();
            this.btnHClearCnt1 = new System.Windows.Forms.Button();
            this.btnHClearCnt0 = new System.Windows.Forms.Button();
            this.btnHClearPM10 = new System.Windows.Forms.Button();
            this.btnHClearPM1 = new System.Windows.Forms.Button();
            this.lbPMCnt5 = new System.Windows.Forms.Label();
            this.txtpCnt5 = new System.Windows.Forms.TextBox();
            this.lbPMCnt4 = new System.Windows.Forms.Label();
            this.txtpCnt4 = new System.Windows.Forms.TextBox();
            this.lbPMCnt3 = new System.Windows.Forms.Label();
            this.txtpCnt3 = new System.Windows.Forms.TextBox();
            this.lbPMCnt2 = new System.Windows.Forms.Label();
            this.txtpCnt2 = new System.Windows.Forms.TextBox();
            this.lbPMCnt1 = new System.Windows.Forms.Label();
            this.txtpCnt1 = new System.Windows.Forms.TextBox();
            this.lbPMCnt0 = new System.Windows.Forms.Label();
            this.txtpCnt0 = new System.Windows.Forms.TextBox();
            this.lbPM10 = new System.Windows.Forms.Label();
            this.txtAIPM10 = new System.Windows.Forms.TextBox();
            this.lbPM1 = new System.Windows.Forms.Label();
            this.txtAIPM1 = new System.Windows.Forms.TextBox();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.lbLAlm = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnPM10_Up_Offset = new System.Windows.Forms.Button();
            this.btnPM10_Down_Offset = new System.Windows.Forms.Button();
            this.txtPM10Offset = new System.Windows.Forms.TextBox();
            this.btnPM1_Up_Offset = new System.Windows.Forms.Button();
            this.btnPM1_Down_Offset = new System.Windows.Forms.Button();
            this.txtPM1Offset = new System.Windows.Forms.TextBox();
            this.lbDegree = new System.Windows.Forms.Label();
            this.btnPM_Up_Offset = new System.Windows.Forms.Button();
            this.btnPM_Down_Offset = new System.Windows.Forms.Button();
            this.txtPMOffset = new System.Windows.Forms.TextBox();
            this.btnCO_Up_Offset = new System.Windows.Forms.Button();
            this.btnCO2_Up_Offset = new System.Windows.Forms.Button();
            this.btnCO_Down_Offset = new System.Windows.Forms.Button();
            this.btnCO2_Down_Offset = new System.Windows.Forms.Button();
            this.txtCOOffset = new System.Windows.Forms.TextBox();
            this.txtCO2Offset = new System.Windows.Forms.TextBox();
            this.rdo1 = new System.Windows.Forms.RadioButton();
            this.rdo10 = new System.Windows.Forms.RadioButton();
            this.btnHClearCO = new System.Windows.Forms.Button();
            this.btnHClearCO2 = new System.Windows.Forms.Button();
            this.lbCO = new System.Windows.Forms.Label();
            this.txtAICO = new System.Windows.Forms.TextBox();
            this.lbCO2 = new System.Windows.Forms.Label();
            this.txtAICO2 = new System.Windows.Forms.TextBox();
            this.lbPM25 = new System.Windows.Forms.Label();
            this.txtAIPM25 = new System.Windows.Forms.TextBox();
            this.btnHClearPM = new System.Windows.Forms.Button();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.txtHLimitDewF = new System.Windows.Forms.TextBox();
            this.txtLLimitDewF = new System.Windows.Forms.TextBox();
            this.txtLLimitTempF = new System.Windows.Forms.TextBox();
            this.txtHLimitTempF = new System.Windows.Forms.TextBox();
            this.txtHLimitDewC = new System.Windows.Forms.TextBox();
            this.txtLLimitDewC = new System.Windows.Forms.TextBox();
            this.txtLLimitTempC = new System.Windows.Forms.TextBox();
            this.txtHLimitTempC = new System.Windows.Forms.TextBox();
            this.lbPMAlarmCnt5 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt4 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt3 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt2 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt1 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt0 = new System.Windows.Forms.Label();
            this.ckHPMCnt5 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt5 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt5 = new System.Windows.Forms.TextBox();
            this.ckHPMCnt4 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt4 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt4 = new System.Windows.Forms.TextBox();
            this.ckHPMCnt3 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt3 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt3 = new System.Windows.Forms.TextBox();
            this.ckHPMCnt2 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt2 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt2 = new System.Windows.Forms.TextBox();
            this.ckHPMCnt1 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt1 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt1 = new System.Windows.Forms.TextBox();
            this.ckHPMCnt0 = new System.Windows.Forms.CheckBox();
            this.cboModePMCnt0 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt0 = new System.Windows.Forms.TextBox();
            this.ckHPM10 = new System.Windows.Forms.CheckBox();
            this.lbPM10Alarm = new System.Windows.Forms.Label();
            this.cboModePM10 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM10 = new System.Windows.Forms.TextBox();
            this.ckHPM1 = new System.Windows.Forms.CheckBox();
            this.lbPM1Alarm = new System.Windows.Forms.Label();
            this.cboModePM1 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM1 = new System.Windows.Forms.TextBox();
            this.ckHTemC = new System.Windows.Forms.CheckBox();
            this.ckHHum = new System.Windows.Forms.CheckBox();
            this.ckHCO2 = new System.Windows.Forms.CheckBox();
            this.ckHPM25 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbCO2ppm = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lbPM25Alarm = new System.Windows.Forms.Label();
            this.txtLLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeDewC = new System.Windows.Forms.ComboBox();
            this.cboModeCO2 = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO2 = new System.Windows.Forms.TextBox();
            this.cboModeHumid = new System.Windows.Forms.ComboBox();
            this.txtHLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeTempC = new System.Windows.Forms.ComboBox();
            this.cboModePM25 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM25 = new System.Windows.Forms.TextBox();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.lbLowLimit = new System.Windows.Forms.Label();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.panelDO = new System.Windows.Forms.Panel();
            this.cKDO3 = new System.Windows.Forms.CheckBox();
            this.cKDO2 = new System.Windows.Forms.CheckBox();
            this.cKDO1 = new System.Windows.Forms.CheckBox();
            this.cKDO0 = new System.Windows.Forms.CheckBox();
            this.lbDO = new System.Windows.Forms.Label();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbAlmBuzzer = new System.Windows.Forms.Label();
            this.ckBaseLine = new System.Windows.Forms.CheckBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.lbSec = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.button1 = new System.Windows.Forms.Button();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboBuzzerMode
            // 
            this.cboBuzzerMode.Items.AddRange(new object[] {
            "0~250 Sec",
            "Continuously"});
            this.cboBuzzerMode.Location = new System.Drawing.Point(190, 523);
            this.cboBuzzerMode.Name = "cboBuzzerMode";
            this.cboBuzzerMode.Size = new System.Drawing.Size(91, 23);
            this.cboBuzzerMode.TabIndex = 264;
            this.cboBuzzerMode.SelectedIndexChanged += new System.EventHandler(this.cboBuzzerMode_SelectedIndexChanged);
            // 
            // lbTimeSec
            // 
            this.lbTimeSec.Location = new System.Drawing.Point(374, 526);
            this.lbTimeSec.Name = "lbTimeSec";
            this.lbTimeSec.Size = new System.Drawing.Size(79, 19);
            this.lbTimeSec.Text = "0 ~ 250 sec";
            // 
            // txtBuzzerTime
            // 
            this.txtBuzzerTime.Location = new System.Drawing.Point(284, 523);
            this.txtBuzzerTime.Name = "txtBuzzerTime";
            this.txtBuzzerTime.Size = new System.Drawing.Size(82, 23);
            this.txtBuzzerTime.TabIndex = 263;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 523);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(151, 19);
            this.label4.Text = " Buzzer On Alarm Time";
            // 
            // ckHTemF
            // 
            this.ckHTemF.Location = new System.Drawing.Point(500, 412);
            this.ckHTemF.Name = "ckHTemF";
            this.ckHTemF.Size = new System.Drawing.Size(25, 17);
            this.ckHTemF.TabIndex = 247;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 412);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 19);
            this.label10.Text = "Temperature (F)";
            // 
            // cboModeTempF
            // 
            this.cboModeTempF.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeTempF.Location = new System.Drawing.Point(208, 412);
            this.cboModeTempF.Name = "cboModeTempF";
            this.cboModeTempF.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempF.TabIndex = 245;
            this.cboModeTempF.SelectedIndexChanged += new System.EventHandler(this.cboModeTempF_SelectedIndexChanged);
            // 
            // ckHDewF
            // 
            this.ckHDewF.Location = new System.Drawing.Point(500, 464);
            this.ckHDewF.Name = "ckHDewF";
            this.ckHDewF.Size = new System.Drawing.Size(25, 17);
            this.ckHDewF.TabIndex = 241;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 464);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(186, 19);
            this.label9.Text = "Dew Point Temperature (F)";
            // 
            // cboModeDewF
            // 
            this.cboModeDewF.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeDewF.Location = new System.Drawing.Point(208, 464);
            this.cboModeDewF.Name = "cboModeDewF";
            this.cboModeDewF.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewF.TabIndex = 240;
            this.cboModeDewF.SelectedIndexChanged += new System.EventHandler(this.cboModeDewF_SelectedIndexChanged);
            // 
            // ckHCO
            // 
            this.ckHCO.Location = new System.Drawing.Point(502, 34);
            this.ckHCO.Name = "ckHCO";
            this.ckHCO.Size = new System.Drawing.Size(25, 17);
            this.ckHCO.TabIndex = 225;
            // 
            // lbCOppm
            // 
            this.lbCOppm.Location = new System.Drawing.Point(10, 34);
            this.lbCOppm.Name = "lbCOppm";
            this.lbCOppm.Size = new System.Drawing.Size(94, 19);
            this.lbCOppm.Text = "CO (ppm)";
            // 
            // cboModeCO
            // 
            this.cboModeCO.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeCO.Location = new System.Drawing.Point(210, 34);
            this.cboModeCO.Name = "cboModeCO";
            this.cboModeCO.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO.TabIndex = 224;
            // 
            // txtHLimitCO
            // 
            this.txtHLimitCO.Location = new System.Drawing.Point(393, 34);
            this.txtHLimitCO.Name = "txtHLimitCO";
            this.txtHLimitCO.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO.TabIndex = 223;
            // 
            // ckHDewC
            // 
            this.ckHDewC.Location = new System.Drawing.Point(500, 438);
            this.ckHDewC.Name = "ckHDewC";
            this.ckHDewC.Size = new System.Drawing.Size(25, 17);
            this.ckHDewC.TabIndex = 211;
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbAlarm);
            this.tabAI.Controls.Add(this.tbDO);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbLogger);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(3, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(923, 619);
            this.tabAI.TabIndex = 205;
            this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(915, 590);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbBase
            // 
            this.lbBase.BackColor = System.Drawing.Color.White;
            this.lbBase.Location = new System.Drawing.Point(700, 494);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(120, 22);
            this.lbBase.Visible = false;
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(625, 535);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(224, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.panel2);
            this.tbAI.Controls.Add(this.panel1);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(915, 590);
            this.tbAI.Text = "AI";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.picDT);
            this.panel2.Controls.Add(this.picDTF);
            this.panel2.Controls.Add(this.picT);
            this.panel2.Controls.Add(this.picTF);
            this.panel2.Controls.Add(this.lbHAlarmDewF);
            this.panel2.Controls.Add(this.lbHAlarmDewC);
            this.panel2.Controls.Add(this.lbHAlarmTempF);
            this.panel2.Controls.Add(this.lbHAlarmTempC);
            this.panel2.Controls.Add(this.lbHAlarmHumid);
            this.panel2.Controls.Add(this.lbLAlarmHumid);
            this.panel2.Controls.Add(this.lbLAlarmTempF);
            this.panel2.Controls.Add(this.lbLAlarmDewF);
            this.panel2.Controls.Add(this.lbLAlarmTempC);
            this.panel2.Controls.Add(this.lbLAlarmDewC);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.btnLClearHumid);
            this.panel2.Controls.Add(this.txtAIDewF);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.txtAITempF);
            this.panel2.Controls.Add(this.btnHClearHumid);
            this.panel2.Controls.Add(this.btnLClearDewC);
            this.panel2.Controls.Add(this.btnLClearDewF);
            this.panel2.Controls.Add(this.btnHClearDewF);
            this.panel2.Controls.Add(this.btnHClearDewC);
            this.panel2.Controls.Add(this.btnLClearTempF);
            this.panel2.Controls.Add(this.btnHClearTempF);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.lbHumidity);
            this.panel2.Controls.Add(this.btnLClearTempC);
            this.panel2.Controls.Add(this.lbDew);
            this.panel2.Controls.Add(this.txtAIDewC);
            this.panel2.Controls.Add(this.txtAIHumid);
            this.panel2.Controls.Add(this.txtAITempC);
            this.panel2.Controls.Add(this.btnHClearTempC);
            this.panel2.Location = new System.Drawing.Point(0, 367);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(900, 175);
            // 
            // picDT
            // 
            this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
            this.picDT.Location = new System.Drawing.Point(171, 120);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 20);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(171, 145);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(171, 67);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(171, 93);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbHAlarmDewF
            // 
            this.lbHAlarmDewF.Location = new System.Drawing.Point(589, 147);
            this.lbHAlarmDewF.Name = "lbHAlarmDewF";
            this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmDewC
            // 
            this.lbHAlarmDewC.Location = new System.Drawing.Point(589, 122);
            this.lbHAlarmDewC.Name = "lbHAlarmDewC";
            this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempF
            // 
            this.lbHAlarmTempF.Location = new System.Drawing.Point(589, 98);
            this.lbHAlarmTempF.Name = "lbHAlarmTempF";
            this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(589, 72);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmHumid
            // 
            this.lbHAlarmHumid.Location = new System.Drawing.Point(589, 47);
            this.lbHAlarmHumid.Name = "lbHAlarmHumid";
            this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmHumid
            // 
            this.lbLAlarmHumid.Location = new System.Drawing.Point(443, 48);
            this.lbLAlarmHumid.Name = "lbLAlarmHumid";
            this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempF
            // 
            this.lbLAlarmTempF.Location = new System.Drawing.Point(443, 98);
            this.lbLAlarmTempF.Name = "lbLAlarmTempF";
            this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewF
            // 
            this.lbLAlarmDewF.Location = new System.Drawing.Point(443, 147);
            this.lbLAlarmDewF.Name = "lbLAlarmDewF";
            this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempC
            // 
            this.lbLAlarmTempC.Location = new System.Drawing.Point(443, 72);
            this.lbLAlarmTempC.Name = "lbLAlarmTempC";
            this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewC
            // 
            this.lbLAlarmDewC.Location = new System.Drawing.Point(443, 122);
            this.lbLAlarmDewC.Name = "lbLAlarmDewC";
            this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 145);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(160, 19);
            this.label8.Text = "Dew Point Temperature";
            // 
            // btnLClearHumid
            // 
            this.btnLClearHumid.Location = new System.Drawing.Point(465, 45);
            this.btnLClearHumid.Name = "btnLClearHumid";
            this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnLClearHumid.TabIndex = 182;
            this.btnLClearHumid.Tag = "Humidity";
            this.btnLClearHumid.Text = "Clear Latch";
            this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // txtAIDewF
            // 
            this.txtAIDewF.Location = new System.Drawing.Point(197, 145);
            this.txtAIDewF.Name = "txtAIDewF";
            this.txtAIDewF.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewF.TabIndex = 288;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 19);
            this.label7.Text = "Temperature";
            // 
            // txtAITempF
            // 
            this.txtAITempF.Location = new System.Drawing.Point(197, 95);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(99, 23);
            this.txtAITempF.TabIndex = 285;
            // 
            // btnHClearHumid
            // 
            this.btnHClearHumid.Location = new System.Drawing.Point(611, 45);
            this.btnHClearHumid.Name = "btnHClearHumid";
            this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHumid.TabIndex = 154;
            this.btnHClearHumid.Tag = "Humidity";
            this.btnHClearHumid.Text = "Clear Latch";
            this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearDewC
            // 
            this.btnLClearDewC.Location = new System.Drawing.Point(465, 120);
            this.btnLClearDewC.Name = "btnLClearDewC";
            this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewC.TabIndex = 183;
            this.btnLClearDewC.Tag = "DewC";
            this.btnLClearDewC.Text = "Clear Latch";
            this.btnLClearDewC.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnLClearDewF
            // 
            this.btnLClearDewF.Location = new System.Drawing.Point(465, 145);
            this.btnLClearDewF.Name = "btnLClearDewF";
            this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewF.TabIndex = 281;
            this.btnLClearDewF.Tag = "DewF";
            this.btnLClearDewF.Text = "Clear Latch";
            this.btnLClearDewF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearDewF
            // 
            this.btnHClearDewF.Location = new System.Drawing.Point(611, 145);
            this.btnHClearDewF.Name = "btnHClearDewF";
            this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewF.TabIndex = 280;
            this.btnHClearDewF.Tag = "DewF";
            this.btnHClearDewF.Text = "Clear Latch";
            this.btnHClearDewF.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearDewC
            // 
            this.btnHClearDewC.Location = new System.Drawing.Point(611, 120);
            this.btnHClearDewC.Name = "btnHClearDewC";
            this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewC.TabIndex = 155;
            this.btnHClearDewC.Tag = "DewC";
            this.btnHClearDewC.Text = "Clear Latch";
            this.btnHClearDewC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearTempF
            // 
            this.btnLClearTempF.Location = new System.Drawing.Point(465, 95);
            this.btnLClearTempF.Name = "btnLClearTempF";
            this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempF.TabIndex = 275;
            this.btnLClearTempF.Tag = "TemperatureF";
            this.btnLClearTempF.Text = "Clear Latch";
            this.btnLClearTempF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearTempF
            // 
            this.btnHClearTempF.Location = new System.Drawing.Point(611, 95);
            this.btnHClearTempF.Name = "btnHClearTempF";
            this.btnHClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempF.TabIndex = 274;
            this.btnHClearTempF.Tag = "TemperatureF";
            this.btnHClearTempF.Text = "Clear Latch";
            this.btnHClearTempF.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 70);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 19);
            this.label11.Text = "Temperature";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.rdo01th);
            this.panel3.Controls.Add(this.rdo1th);
            this.panel3.Controls.Add(this.btnHumidityUp);
            this.panel3.Controls.Add(this.btnHumidityDown);
            this.panel3.Controls.Add(this.txtHumidityOffset);
            this.panel3.Controls.Add(this.btnTemperatureUp);
            this.panel3.Controls.Add(this.btnTemperatureDown);
            this.panel3.Controls.Add(this.txtTemperatureOffset);
            this.panel3.Location = new System.Drawing.Point(306, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(120, 153);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 19);
            this.label1.Text = "Degree of offset";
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
            this.btnHumidityUp.Location = new System.Drawing.Point(10, 45);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click += new System.EventHandler(this.btnHumidityUp_Click);
            // 
            // btnHumidityDown
            // 
            this.btnHumidityDown.Location = new System.Drawing.Point(31, 45);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click += new System.EventHandler(this.btnHumidityDown_Click);
            // 
            // txtHumidityOffset
            // 
            this.txtHumidityOffset.Location = new System.Drawing.Point(51, 45);
            this.txtHumidityOffset.Name = "txtHumidityOffset";
            this.txtHumidityOffset.Size = new System.Drawing.Size(59, 23);
            this.txtHumidityOffset.TabIndex = 12;
            // 
            // btnTemperatureUp
            // 
            this.btnTemperatureUp.Location = new System.Drawing.Point(10, 70);
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Location = new System.Drawing.Point(31, 70);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
            // 
            // txtTemperatureOffset
            // 
            this.txtTemperatureOffset.Location = new System.Drawing.Point(51, 70);
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTemperatureOffset.TabIndex = 15;
            // 
            // lbHumidity
            // 
            this.lbHumidity.Location = new System.Drawing.Point(10, 45);
            this.lbHumidity.Name = "lbHumidity";
            this.lbHumidity.Size = new System.Drawing.Size(116, 19);
            this.lbHumidity.Text = "Humidity (%)";
            // 
            // btnLClearTempC
            // 
            this.btnLClearTempC.Location = new System.Drawing.Point(465, 70);
            this.btnLClearTempC.Name = "btnLClearTempC";
            this.btnLClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempC.TabIndex = 181;
            this.btnLClearTempC.Tag = "TemperatureC";
            this.btnLClearTempC.Text = "Clear Latch";
            this.btnLClearTempC.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(10, 120);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(160, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // txtAIDewC
            // 
            this.txtAIDewC.Location = new System.Drawing.Point(197, 120);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewC.TabIndex = 8;
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(197, 45);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(197, 70);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(99, 23);
            this.txtAITempC.TabIndex = 227;
            // 
            // btnHClearTempC
            // 
            this.btnHClearTempC.Location = new System.Drawing.Point(611, 70);
            this.btnHClearTempC.Name = "btnHClearTempC";
            this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempC.TabIndex = 153;
            this.btnHClearTempC.Tag = "TemperatureC";
            this.btnHClearTempC.Text = "Clear Latch";
            this.btnHClearTempC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.picPM);
            this.panel1.Controls.Add(this.lbHAlarmCnt5);
            this.panel1.Controls.Add(this.lbHAlarmCnt0);
            this.panel1.Controls.Add(this.lbHAlarmCnt2);
            this.panel1.Controls.Add(this.lbHAlarmCnt4);
            this.panel1.Controls.Add(this.lbHAlarmCnt1);
            this.panel1.Controls.Add(this.lbHAlarmCnt3);
            this.panel1.Controls.Add(this.lbHAlarmCO);
            this.panel1.Controls.Add(this.lbHAlarmPM25);
            this.panel1.Controls.Add(this.lbHAlarmPM10);
            this.panel1.Controls.Add(this.lbHAlarmCO2);
            this.panel1.Controls.Add(this.lbHAlarmPM1);
            this.panel1.Controls.Add(this.btnHClearCnt5);
            this.panel1.Controls.Add(this.btnHClearCnt4);
            this.panel1.Controls.Add(this.btnHClearCnt3);
            this.panel1.Controls.Add(this.btnHClearCnt2);
            this.panel1.Controls.Add(this.btnHClearCnt1);
            this.panel1.Controls.Add(this.btnHClearCnt0);
            this.panel1.Controls.Add(this.btnHClearPM10);
            this.panel1.Controls.Add(this.btnHClearPM1);
            this.panel1.Controls.Add(this.lbPMCnt5);
            this.panel1.Controls.Add(this.txtpCnt5);
            this.panel1.Controls.Add(this.lbPMCnt4);
            this.panel1.Controls.Add(this.txtpCnt4);
            this.panel1.Controls.Add(this.lbPMCnt3);
            this.panel1.Controls.Add(this.txtpCnt3);
            this.panel1.Controls.Add(this.lbPMCnt2);
            this.panel1.Controls.Add(this.txtpCnt2);
            this.panel1.Controls.Add(this.lbPMCnt1);
            this.panel1.Controls.Add(this.txtpCnt1);
            this.panel1.Controls.Add(this.lbPMCnt0);
            this.panel1.Controls.Add(this.txtpCnt0);
            this.panel1.Controls.Add(this.lbPM10);
            this.panel1.Controls.Add(this.txtAIPM10);
            this.panel1.Controls.Add(this.lbPM1);
            this.panel1.Controls.Add(this.txtAIPM1);
            this.panel1.Controls.Add(this.lbHAlm);
            this.panel1.Controls.Add(this.lbLAlm);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.btnHClearCO);
            this.panel1.Controls.Add(this.btnHClearCO2);
            this.panel1.Controls.Add(this.lbCO);
            this.panel1.Controls.Add(this.txtAICO);
            this.panel1.Controls.Add(this.lbCO2);
            this.panel1.Controls.Add(this.txtAICO2);
            this.panel1.Controls.Add(this.lbPM25);
            this.panel1.Controls.Add(this.txtAIPM25);
            this.panel1.Controls.Add(this.btnHClearPM);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 358);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(56, 150);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(33, 23);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(56, 126);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 23);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picPM
            // 
            this.picPM.Image = ((System.Drawing.Image)(resources.GetObject("picPM.Image")));
            this.picPM.Location = new System.Drawing.Point(56, 101);
            this.picPM.Name = "picPM";
            this.picPM.Size = new System.Drawing.Size(33, 23);
            this.picPM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbHAlarmCnt5
            // 
            this.lbHAlarmCnt5.Location = new System.Drawing.Point(589, 299);
            this.lbHAlarmCnt5.Name = "lbHAlarmCnt5";
            this.lbHAlarmCnt5.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt0
            // 
            this.lbHAlarmCnt0.Location = new System.Drawing.Point(589, 176);
            this.lbHAlarmCnt0.Name = "lbHAlarmCnt0";
            this.lbHAlarmCnt0.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt2
            // 
            this.lbHAlarmCnt2.Location = new System.Drawing.Point(589, 225);
            this.lbHAlarmCnt2.Name = "lbHAlarmCnt2";
            this.lbHAlarmCnt2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt4
            // 
            this.lbHAlarmCnt4.Location = new System.Drawing.Point(589, 274);
            this.lbHAlarmCnt4.Name = "lbHAlarmCnt4";
            this.lbHAlarmCnt4.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt1
            // 
            this.lbHAlarmCnt1.Location = new System.Drawing.Point(589, 200);
            this.lbHAlarmCnt1.Name = "lbHAlarmCnt1";
            this.lbHAlarmCnt1.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt3
            // 
            this.lbHAlarmCnt3.Location = new System.Drawing.Point(589, 250);
            this.lbHAlarmCnt3.Name = "lbHAlarmCnt3";
            this.lbHAlarmCnt3.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCO
            // 
            this.lbHAlarmCO.Location = new System.Drawing.Point(589, 53);
            this.lbHAlarmCO.Name = "lbHAlarmCO";
            this.lbHAlarmCO.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM25
            // 
            this.lbHAlarmPM25.Location = new System.Drawing.Point(589, 102);
            this.lbHAlarmPM25.Name = "lbHAlarmPM25";
            this.lbHAlarmPM25.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM10
            // 
            this.lbHAlarmPM10.Location = new System.Drawing.Point(589, 151);
            this.lbHAlarmPM10.Name = "lbHAlarmPM10";
            this.lbHAlarmPM10.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCO2
            // 
            this.lbHAlarmCO2.Location = new System.Drawing.Point(589, 77);
            this.lbHAlarmCO2.Name = "lbHAlarmCO2";
            this.lbHAlarmCO2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM1
            // 
            this.lbHAlarmPM1.Location = new System.Drawing.Point(589, 126);
            this.lbHAlarmPM1.Name = "lbHAlarmPM1";
            this.lbHAlarmPM1.Size = new System.Drawing.Size(17, 17);
            // 
            // btnHClearCnt5
            // 
            this.btnHClearCnt5.Location = new System.Drawing.Point(612, 296);
            this.btnHClearCnt5.Name = "btnHClearCnt5";
            this.btnHClearCnt5.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt5.TabIndex = 237;
            this.btnHClearCnt5.Tag = "Cnt5";
            this.btnHClearCnt5.Text = "Clear Latch";
            this.btnHClearCnt5.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt4
            // 
            this.btnHClearCnt4.Location = new System.Drawing.Point(612, 271);
            this.btnHClearCnt4.Name = "btnHClearCnt4";
            this.btnHClearCnt4.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt4.TabIndex = 236;
            this.btnHClearCnt4.Tag = "Cnt4";
            this.btnHClearCnt4.Text = "Clear Latch";
            this.btnHClearCnt4.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt3
            // 
            this.btnHClearCnt3.Location = new System.Drawing.Point(612, 247);
            this.btnHClearCnt3.Name = "btnHClearCnt3";
            this.btnHClearCnt3.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt3.TabIndex = 235;
            this.btnHClearCnt3.Tag = "Cnt3";
            this.btnHClearCnt3.Text = "Clear Latch";
            this.btnHClearCnt3.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt2
            // 
            this.btnHClearCnt2.Location = new System.Drawing.Point(612, 222);
            this.btnHClearCnt2.Name = "btnHClearCnt2";
            this.btnHClearCnt2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt2.TabIndex = 228;
            this.btnHClearCnt2.Tag = "Cnt2";
            this.btnHClearCnt2.Text = "Clear Latch";
            this.btnHClearCnt2.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt1
            // 
            this.btnHClearCnt1.Location = new System.Drawing.Point(612, 197);
            this.btnHClearCnt1.Name = "btnHClearCnt1";
            this.btnHClearCnt1.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt1.TabIndex = 227;
            this.btnHClearCnt1.Tag = "Cnt1";
            this.btnHClearCnt1.Text = "Clear Latch";
            this.btnHClearCnt1.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt0
            // 
            this.btnHClearCnt0.Location = new System.Drawing.Point(612, 173);
            this.btnHClearCnt0.Name = "btnHClearCnt0";
            this.btnHClearCnt0.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt0.TabIndex = 226;
            this.btnHClearCnt0.Tag = "Cnt0";
            this.btnHClearCnt0.Text = "Clear Latch";
            this.btnHClearCnt0.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearPM10
            // 
            this.btnHClearPM10.Location = new System.Drawing.Point(612, 148);
            this.btnHClearPM10.Name = "btnHClearPM10";
            this.btnHClearPM10.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM10.TabIndex = 221;
            this.btnHClearPM10.Tag = "PM10";
            this.btnHClearPM10.Text = "Clear Latch";
            this.btnHClearPM10.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearPM1
            // 
            this.btnHClearPM1.Location = new System.Drawing.Point(612, 123);
            this.btnHClearPM1.Name = "btnHClearPM1";
            this.btnHClearPM1.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM1.TabIndex = 218;
            this.btnHClearPM1.Tag = "PM1";
            this.btnHClearPM1.Text = "Clear Latch";
            this.btnHClearPM1.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbPMCnt5
            // 
            this.lbPMCnt5.Location = new System.Drawing.Point(10, 296);
            this.lbPMCnt5.Name = "lbPMCnt5";
            this.lbPMCnt5.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt5.Text = "particle count(7.5-10.0um)";
            // 
            // txtpCnt5
            // 
            this.txtpCnt5.Location = new System.Drawing.Point(197, 296);
            this.txtpCnt5.Name = "txtpCnt5";
            this.txtpCnt5.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt5.TabIndex = 197;
            // 
            // lbPMCnt4
            // 
            this.lbPMCnt4.Location = new System.Drawing.Point(10, 271);
            this.lbPMCnt4.Name = "lbPMCnt4";
            this.lbPMCnt4.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt4.Text = "particle count(5.0-7.5um)";
            // 
            // txtpCnt4
            // 
            this.txtpCnt4.Location = new System.Drawing.Point(197, 271);
            this.txtpCnt4.Name = "txtpCnt4";
            this.txtpCnt4.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt4.TabIndex = 196;
            // 
            // lbPMCnt3
            // 
            this.lbPMCnt3.Location = new System.Drawing.Point(10, 247);
            this.lbPMCnt3.Name = "lbPMCnt3";
            this.lbPMCnt3.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt3.Text = "particle count(2.5-5.0um)";
            // 
            // txtpCnt3
            // 
            this.txtpCnt3.Location = new System.Drawing.Point(197, 247);
            this.txtpCnt3.Name = "txtpCnt3";
            this.txtpCnt3.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt3.TabIndex = 195;
            // 
            // lbPMCnt2
            // 
            this.lbPMCnt2.Location = new System.Drawing.Point(10, 222);
            this.lbPMCnt2.Name = "lbPMCnt2";
            this.lbPMCnt2.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt2.Text = "particle count(1.0-2.5um)";
            // 
            // txtpCnt2
            // 
            this.txtpCnt2.Location = new System.Drawing.Point(197, 222);
            this.txtpCnt2.Name = "txtpCnt2";
            this.txtpCnt2.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt2.TabIndex = 182;
            // 
            // lbPMCnt1
            // 
            this.lbPMCnt1.Location = new System.Drawing.Point(10, 197);
            this.lbPMCnt1.Name = "lbPMCnt1";
            this.lbPMCnt1.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt1.Text = "particle count(0.5-1.0um)";
            // 
            // txtpCnt1
            // 
            this.txtpCnt1.Location = new System.Drawing.Point(197, 197);
            this.txtpCnt1.Name = "txtpCnt1";
            this.txtpCnt1.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt1.TabIndex = 181;
            // 
            // lbPMCnt0
            // 
            this.lbPMCnt0.Location = new System.Drawing.Point(10, 173);
            this.lbPMCnt0.Name = "lbPMCnt0";
            this.lbPMCnt0.Size = new System.Drawing.Size(184, 19);
            this.lbPMCnt0.Text = "particle count(0.3-0.5um)";
            // 
            // txtpCnt0
            // 
            this.txtpCnt0.Location = new System.Drawing.Point(197, 173);
            this.txtpCnt0.Name = "txtpCnt0";
            this.txtpCnt0.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt0.TabIndex = 180;
            // 
            // lbPM10
            // 
            this.lbPM10.Location = new System.Drawing.Point(10, 152);
            this.lbPM10.Name = "lbPM10";
            this.lbPM10.Size = new System.Drawing.Size(58, 19);
            this.lbPM10.Text = "PM10";
            // 
            // txtAIPM10
            // 
            this.txtAIPM10.Location = new System.Drawing.Point(197, 148);
            this.txtAIPM10.Name = "txtAIPM10";
            this.txtAIPM10.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM10.TabIndex = 171;
            // 
            // lbPM1
            // 
            this.lbPM1.Location = new System.Drawing.Point(10, 128);
            this.lbPM1.Name = "lbPM1";
            this.lbPM1.Size = new System.Drawing.Size(58, 19);
            this.lbPM1.Text = "PM1.0";
            // 
            // txtAIPM1
            // 
            this.txtAIPM1.Location = new System.Drawing.Point(197, 123);
            this.txtAIPM1.Name = "txtAIPM1";
            this.txtAIPM1.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM1.TabIndex = 166;
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(589, 11);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(76, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // lbLAlm
            // 
            this.lbLAlm.Location = new System.Drawing.Point(454, 11);
            this.lbLAlm.Name = "lbLAlm";
            this.lbLAlm.Size = new System.Drawing.Size(76, 19);
            this.lbLAlm.Text = "Low Alarm ";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnPM10_Up_Offset);
            this.panel4.Controls.Add(this.btnPM10_Down_Offset);
            this.panel4.Controls.Add(this.txtPM10Offset);
            this.panel4.Controls.Add(this.btnPM1_Up_Offset);
            this.panel4.Controls.Add(this.btnPM1_Down_Offset);
            this.panel4.Controls.Add(this.txtPM1Offset);
            this.panel4.Controls.Add(this.lbDegree);
            this.panel4.Controls.Add(this.btnPM_Up_Offset);
            this.panel4.Controls.Add(this.btnPM_Down_Offset);
            this.panel4.Controls.Add(this.txtPMOffset);
            this.panel4.Controls.Add(this.btnCO_Up_Offset);
            this.panel4.Controls.Add(this.btnCO2_Up_Offset);
            this.panel4.Controls.Add(this.btnCO_Down_Offset);
            this.panel4.Controls.Add(this.btnCO2_Down_Offset);
            this.panel4.Controls.Add(this.txtCOOffset);
            this.panel4.Controls.Add(this.txtCO2Offset);
            this.panel4.Controls.Add(this.rdo1);
            this.panel4.Controls.Add(this.rdo10);
            this.panel4.Location = new System.Drawing.Point(306, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(120, 319);
            // 
            // btnPM10_Up_Offset
            // 
            this.btnPM10_Up_Offset.Location = new System.Drawing.Point(10, 150);
            this.btnPM10_Up_Offset.Name = "btnPM10_Up_Offset";
            this.btnPM10_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM10_Up_Offset.TabIndex = 212;
            this.btnPM10_Up_Offset.Tag = "0";
            this.btnPM10_Up_Offset.Text = "+";
            this.btnPM10_Up_Offset.Click += new System.EventHandler(this.btnPM10_Up_Offset_Click);
            // 
            // btnPM10_Down_Offset
            // 
            this.btnPM10_Down_Offset.Location = new System.Drawing.Point(31, 150);
            this.btnPM10_Down_Offset.Name = "btnPM10_Down_Offset";
            this.btnPM10_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM10_Down_Offset.TabIndex = 213;
            this.btnPM10_Down_Offset.Tag = "1";
            this.btnPM10_Down_Offset.Text = "-";
            this.btnPM10_Down_Offset.Click += new System.EventHandler(this.btnPM10_Down_Offset_Click);
            // 
            // txtPM10Offset
            // 
            this.txtPM10Offset.Location = new System.Drawing.Point(51, 150);
            this.txtPM10Offset.Name = "txtPM10Offset";
            this.txtPM10Offset.Size = new System.Drawing.Size(59, 23);
            this.txtPM10Offset.TabIndex = 214;
            // 
            // btnPM1_Up_Offset
            // 
            this.btnPM1_Up_Offset.Location = new System.Drawing.Point(10, 125);
            this.btnPM1_Up_Offset.Name = "btnPM1_Up_Offset";
            this.btnPM1_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM1_Up_Offset.TabIndex = 209;
            this.btnPM1_Up_Offset.Tag = "0";
            this.btnPM1_Up_Offset.Text = "+";
            this.btnPM1_Up_Offset.Click += new System.EventHandler(this.btnPM1_Up_Offset_Click);
            // 
            // btnPM1_Down_Offset
            // 
            this.btnPM1_Down_Offset.Location = new System.Drawing.Point(31, 125);
            this.btnPM1_Down_Offset.Name = "btnPM1_Down_Offset";
            this.btnPM1_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM1_Down_Offset.TabIndex = 210;
            this.btnPM1_Down_Offset.Tag = "1";
            this.btnPM1_Down_Offset.Text = "-";
            this.btnPM1_Down_Offset.Click += new System.EventHandler(this.btnPM1_Down_Offset_Click);
            // 
            // txtPM1Offset
            // 
            this.txtPM1Offset.Location = new System.Drawing.Point(51, 125);
            this.txtPM1Offset.Name = "txtPM1Offset";
            this.txtPM1Offset.Size = new System.Drawing.Size(59, 23);
            this.txtPM1Offset.TabIndex = 211;
            // 
            // lbDegree
            // 
            this.lbDegree.Location = new System.Drawing.Point(9, 2);
            this.lbDegree.Name = "lbDegree";
            this.lbDegree.Size = new System.Drawing.Size(108, 19);
            this.lbDegree.Text = "Degree of offset";
            // 
            // btnPM_Up_Offset
            // 
            this.btnPM_Up_Offset.Location = new System.Drawing.Point(10, 100);
            this.btnPM_Up_Offset.Name = "btnPM_Up_Offset";
            this.btnPM_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Up_Offset.TabIndex = 203;
            this.btnPM_Up_Offset.Tag = "0";
            this.btnPM_Up_Offset.Text = "+";
            this.btnPM_Up_Offset.Click += new System.EventHandler(this.btnPM_Up_Offset_Click);
            // 
            // btnPM_Down_Offset
            // 
            this.btnPM_Down_Offset.Location = new System.Drawing.Point(31, 100);
            this.btnPM_Down_Offset.Name = "btnPM_Down_Offset";
            this.btnPM_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Down_Offset.TabIndex = 204;
            this.btnPM_Down_Offset.Tag = "1";
            this.btnPM_Down_Offset.Text = "-";
            this.btnPM_Down_Offset.Click += new System.EventHandler(this.btnPM_Down_Offset_Click);
            // 
            // txtPMOffset
            // 
            this.txtPMOffset.Location = new System.Drawing.Point(51, 100);
            this.txtPMOffset.Name = "txtPMOffset";
            this.txtPMOffset.Size = new System.Drawing.Size(59, 23);
            this.txtPMOffset.TabIndex = 205;
            // 
            // btnCO_Up_Offset
            // 
            this.btnCO_Up_Offset.Location = new System.Drawing.Point(10, 50);
            this.btnCO_Up_Offset.Name = "btnCO_Up_Offset";
            this.btnCO_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Up_Offset.TabIndex = 206;
            this.btnCO_Up_Offset.Tag = "0";
            this.btnCO_Up_Offset.Text = "+";
            this.btnCO_Up_Offset.Click += new System.EventHandler(this.SetCOOffset);
            // 
            // btnCO2_Up_Offset
            // 
            this.btnCO2_Up_Offset.Location = new System.Drawing.Point(10, 75);
            this.btnCO2_Up_Offset.Name = "btnCO2_Up_Offset";
            this.btnCO2_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Up_Offset.TabIndex = 206;
            this.btnCO2_Up_Offset.Tag = "0";
            this.btnCO2_Up_Offset.Text = "+";
            this.btnCO2_Up_Offset.Click += new System.EventHandler(this.SetCO2Offset);
            // 
            // btnCO_Down_Offset
            // 
            this.btnCO_Down_Offset.Location = new System.Drawing.Point(31, 50);
            this.btnCO_Down_Offset.Name = "btnCO_Down_Offset";
            this.btnCO_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Down_Offset.TabIndex = 207;
            this.btnCO_Down_Offset.Tag = "1";
            this.btnCO_Down_Offset.Text = "-";
            this.btnCO_Down_Offset.Click += new System.EventHandler(this.SetCOOffset);
            // 
            // btnCO2_Down_Offset
            // 
            this.btnCO2_Down_Offset.Location = new System.Drawing.Point(31, 75);
            this.btnCO2_Down_Offset.Name = "btnCO2_Down_Offset";
            this.btnCO2_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Down_Offset.TabIndex = 207;
            this.btnCO2_Down_Offset.Tag = "1";
            this.btnCO2_Down_Offset.Text = "-";
            this.btnCO2_Down_Offset.Click += new System.EventHandler(this.SetCO2Offset);
            // 
            // txtCOOffset
            // 
            this.txtCOOffset.Location = new System.Drawing.Point(51, 50);
            this.txtCOOffset.Name = "txtCOOffset";
            this.txtCOOffset.Size = new System.Drawing.Size(59, 23);
            this.txtCOOffset.TabIndex = 208;
            // 
            // txtCO2Offset
            // 
            this.txtCO2Offset.Location = new System.Drawing.Point(51, 75);
            this.txtCO2Offset.Name = "txtCO2Offset";
            this.txtCO2Offset.Size = new System.Drawing.Size(59, 23);
            this.txtCO2Offset.TabIndex = 208;
            // 
            // rdo1
            // 
            this.rdo1.Location = new System.Drawing.Point(57, 21);
            this.rdo1.Name = "rdo1";
            this.rdo1.Size = new System.Drawing.Size(48, 19);
            this.rdo1.TabIndex = 6;
            this.rdo1.TabStop = false;
            this.rdo1.Text = "1";
            // 
            // rdo10
            // 
            this.rdo10.Checked = true;
            this.rdo10.Location = new System.Drawing.Point(7, 21);
            this.rdo10.Name = "rdo10";
            this.rdo10.Size = new System.Drawing.Size(44, 19);
            this.rdo10.TabIndex = 5;
            this.rdo10.Text = "10";
            // 
            // btnHClearCO
            // 
            this.btnHClearCO.Location = new System.Drawing.Point(612, 50);
            this.btnHClearCO.Name = "btnHClearCO";
            this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO.TabIndex = 156;
            this.btnHClearCO.Tag = "CO";
            this.btnHClearCO.Text = "Clear Latch";
            this.btnHClearCO.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCO2
            // 
            this.btnHClearCO2.Location = new System.Drawing.Point(612, 74);
            this.btnHClearCO2.Name = "btnHClearCO2";
            this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO2.TabIndex = 156;
            this.btnHClearCO2.Tag = "CO2";
            this.btnHClearCO2.Text = "Clear Latch";
            this.btnHClearCO2.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbCO
            // 
            this.lbCO.Location = new System.Drawing.Point(10, 54);
            this.lbCO.Name = "lbCO";
            this.lbCO.Size = new System.Drawing.Size(94, 19);
            this.lbCO.Text = "CO (ppm)";
            // 
            // txtAICO
            // 
            this.txtAICO.Location = new System.Drawing.Point(197, 50);
            this.txtAICO.Name = "txtAICO";
            this.txtAICO.Size = new System.Drawing.Size(99, 23);
            this.txtAICO.TabIndex = 119;
            // 
            // lbCO2
            // 
            this.lbCO2.Location = new System.Drawing.Point(10, 78);
            this.lbCO2.Name = "lbCO2";
            this.lbCO2.Size = new System.Drawing.Size(94, 19);
            this.lbCO2.Text = "CO2 (ppm)";
            // 
            // txtAICO2
            // 
            this.txtAICO2.Location = new System.Drawing.Point(197, 74);
            this.txtAICO2.Name = "txtAICO2";
            this.txtAICO2.Size = new System.Drawing.Size(99, 23);
            this.txtAICO2.TabIndex = 119;
            // 
            // lbPM25
            // 
            this.lbPM25.Location = new System.Drawing.Point(10, 103);
            this.lbPM25.Name = "lbPM25";
            this.lbPM25.Size = new System.Drawing.Size(55, 19);
            this.lbPM25.Text = "PM2.5 ";
            // 
            // txtAIPM25
            // 
            this.txtAIPM25.Location = new System.Drawing.Point(197, 99);
            this.txtAIPM25.Name = "txtAIPM25";
            this.txtAIPM25.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM25.TabIndex = 82;
            // 
            // btnHClearPM
            // 
            this.btnHClearPM.Location = new System.Drawing.Point(612, 99);
            this.btnHClearPM.Name = "btnHClearPM";
            this.btnHClearPM.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM.TabIndex = 152;
            this.btnHClearPM.Tag = "PM";
            this.btnHClearPM.Text = "Clear Latch";
            this.btnHClearPM.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.pictureBox3);
            this.tbAlarm.Controls.Add(this.pictureBox4);
            this.tbAlarm.Controls.Add(this.pictureBox5);
            this.tbAlarm.Controls.Add(this.txtHLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitTempC);
            this.tbAlarm.Controls.Add(this.txtHLimitTempC);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt5);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt4);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt3);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt2);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt1);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt0);
            this.tbAlarm.Controls.Add(this.ckHPMCnt5);
            this.tbAlarm.Controls.Add(this.cboModePMCnt5);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt5);
            this.tbAlarm.Controls.Add(this.ckHPMCnt4);
            this.tbAlarm.Controls.Add(this.cboModePMCnt4);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt4);
            this.tbAlarm.Controls.Add(this.ckHPMCnt3);
            this.tbAlarm.Controls.Add(this.cboModePMCnt3);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt3);
            this.tbAlarm.Controls.Add(this.ckHPMCnt2);
            this.tbAlarm.Controls.Add(this.cboModePMCnt2);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt2);
            this.tbAlarm.Controls.Add(this.ckHPMCnt1);
            this.tbAlarm.Controls.Add(this.cboModePMCnt1);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt1);
            this.tbAlarm.Controls.Add(this.ckHPMCnt0);
            this.tbAlarm.Controls.Add(this.cboModePMCnt0);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt0);
            this.tbAlarm.Controls.Add(this.ckHPM10);
            this.tbAlarm.Controls.Add(this.lbPM10Alarm);
            this.tbAlarm.Controls.Add(this.cboModePM10);
            this.tbAlarm.Controls.Add(this.txtHLimitPM10);
            this.tbAlarm.Controls.Add(this.ckHPM1);
            this.tbAlarm.Controls.Add(this.lbPM1Alarm);
            this.tbAlarm.Controls.Add(this.cboModePM1);
            this.tbAlarm.Controls.Add(this.txtHLimitPM1);
            this.tbAlarm.Controls.Add(this.cboBuzzerMode);
            this.tbAlarm.Controls.Add(this.lbTimeSec);
            this.tbAlarm.Controls.Add(this.txtBuzzerTime);
            this.tbAlarm.Controls.Add(this.label4);
            this.tbAlarm.Controls.Add(this.ckHTemF);
            this.tbAlarm.Controls.Add(this.label10);
            this.tbAlarm.Controls.Add(this.cboModeTempF);
            this.tbAlarm.Controls.Add(this.ckHDewF);
            this.tbAlarm.Controls.Add(this.label9);
            this.tbAlarm.Controls.Add(this.cboModeDewF);
            this.tbAlarm.Controls.Add(this.ckHCO);
            this.tbAlarm.Controls.Add(this.lbCOppm);
            this.tbAlarm.Controls.Add(this.cboModeCO);
            this.tbAlarm.Controls.Add(this.txtHLimitCO);
            this.tbAlarm.Controls.Add(this.ckHDewC);
            this.tbAlarm.Controls.Add(this.ckHTemC);
            this.tbAlarm.Controls.Add(this.ckHHum);
            this.tbAlarm.Controls.Add(this.ckHCO2);
            this.tbAlarm.Controls.Add(this.ckHPM25);
            this.tbAlarm.Controls.Add(this.label3);
            this.tbAlarm.Controls.Add(this.lbCO2ppm);
            this.tbAlarm.Controls.Add(this.label13);
            this.tbAlarm.Controls.Add(this.label14);
            this.tbAlarm.Controls.Add(this.label15);
            this.tbAlarm.Controls.Add(this.lbPM25Alarm);
            this.tbAlarm.Controls.Add(this.txtLLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeDewC);
            this.tbAlarm.Controls.Add(this.cboModeCO2);
            this.tbAlarm.Controls.Add(this.txtHLimitCO2);
            this.tbAlarm.Controls.Add(this.cboModeHumid);
            this.tbAlarm.Controls.Add(this.txtHLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeTempC);
            this.tbAlarm.Controls.Add(this.cboModePM25);
            this.tbAlarm.Controls.Add(this.txtHLimitPM25);
            this.tbAlarm.Controls.Add(this.btnSetAlarm);
            this.tbAlarm.Controls.Add(this.lbLowLimit);
            this.tbAlarm.Controls.Add(this.lbAlarmMode);
            this.tbAlarm.Controls.Add(this.lbHighLimit);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(915, 590);
            this.tbAlarm.Text = "Alarm";
            // 
            // txtHLimitDewF
            // 
            this.txtHLimitDewF.Location = new System.Drawing.Point(391, 464);
            this.txtHLimitDewF.Name = "txtHLimitDewF";
            this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewF.TabIndex = 360;
            this.txtHLimitDewF.Tag = "HiDF";
            this.txtHLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitDewF
            // 
            this.txtLLimitDewF.Location = new System.Drawing.Point(303, 464);
            this.txtLLimitDewF.Name = "txtLLimitDewF";
            this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewF.TabIndex = 359;
            this.txtLLimitDewF.Tag = "LoDF";
            this.txtLLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitTempF
            // 
            this.txtLLimitTempF.Location = new System.Drawing.Point(303, 412);
            this.txtLLimitTempF.Name = "txtLLimitTempF";
            this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempF.TabIndex = 358;
            this.txtLLimitTempF.Tag = "LoTF";
            this.txtLLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitTempF
            // 
            this.txtHLimitTempF.Location = new System.Drawing.Point(391, 412);
            this.txtHLimitTempF.Name = "txtHLimitTempF";
            this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempF.TabIndex = 357;
            this.txtHLimitTempF.Tag = "HiTF";
            this.txtHLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitDewC
            // 
            this.txtHLimitDewC.Location = new System.Drawing.Point(391, 438);
            this.txtHLimitDewC.Name = "txtHLimitDewC";
            this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewC.TabIndex = 356;
            this.txtHLimitDewC.Tag = "HiDC";
            this.txtHLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitDewC
            // 
            this.txtLLimitDewC.Location = new System.Drawing.Point(303, 438);
            this.txtLLimitDewC.Name = "txtLLimitDewC";
            this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewC.TabIndex = 355;
            this.txtLLimitDewC.Tag = "LoDC";
            this.txtLLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitTempC
            // 
            this.txtLLimitTempC.Location = new System.Drawing.Point(303, 386);
            this.txtLLimitTempC.Name = "txtLLimitTempC";
            this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempC.TabIndex = 354;
            this.txtLLimitTempC.Tag = "LoTC";
            this.txtLLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(391, 386);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 353;
            this.txtHLimitTempC.Tag = "HiTC";
            this.txtHLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // lbPMAlarmCnt5
            // 
            this.lbPMAlarmCnt5.Location = new System.Drawing.Point(10, 294);
            this.lbPMAlarmCnt5.Name = "lbPMAlarmCnt5";
            this.lbPMAlarmCnt5.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt5.Text = "particle count(7.5-10.0um)";
            // 
            // lbPMAlarmCnt4
            // 
            this.lbPMAlarmCnt4.Location = new System.Drawing.Point(10, 268);
            this.lbPMAlarmCnt4.Name = "lbPMAlarmCnt4";
            this.lbPMAlarmCnt4.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt4.Text = "particle count(5.0-7.5um)";
            // 
            // lbPMAlarmCnt3
            // 
            this.lbPMAlarmCnt3.Location = new System.Drawing.Point(10, 242);
            this.lbPMAlarmCnt3.Name = "lbPMAlarmCnt3";
            this.lbPMAlarmCnt3.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt3.Text = "particle count(2.5-5.0um)";
            // 
            // lbPMAlarmCnt2
            // 
            this.lbPMAlarmCnt2.Location = new System.Drawing.Point(10, 216);
            this.lbPMAlarmCnt2.Name = "lbPMAlarmCnt2";
            this.lbPMAlarmCnt2.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt2.Text = "particle count(1.0-2.5um)";
            // 
            // lbPMAlarmCnt1
            // 
            this.lbPMAlarmCnt1.Location = new System.Drawing.Point(10, 190);
            this.lbPMAlarmCnt1.Name = "lbPMAlarmCnt1";
            this.lbPMAlarmCnt1.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt1.Text = "particle count(0.5-1.0um)";
            // 
            // lbPMAlarmCnt0
            // 
            this.lbPMAlarmCnt0.Location = new System.Drawing.Point(10, 164);
            this.lbPMAlarmCnt0.Name = "lbPMAlarmCnt0";
            this.lbPMAlarmCnt0.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt0.Text = "particle count(0.3-0.5um)";
            // 
            // ckHPMCnt5
            // 
            this.ckHPMCnt5.Location = new System.Drawing.Point(501, 294);
            this.ckHPMCnt5.Name = "ckHPMCnt5";
            this.ckHPMCnt5.Size = new System.Drawing.Size(25, 19);
            this.ckHPMCnt5.TabIndex = 333;
            // 
            // cboModePMCnt5
            // 
            this.cboModePMCnt5.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt5.Location = new System.Drawing.Point(210, 294);
            this.cboModePMCnt5.Name = "cboModePMCnt5";
            this.cboModePMCnt5.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt5.TabIndex = 332;
            // 
            // txtHLimitPMCnt5
            // 
            this.txtHLimitPMCnt5.Location = new System.Drawing.Point(392, 294);
            this.txtHLimitPMCnt5.Name = "txtHLimitPMCnt5";
            this.txtHLimitPMCnt5.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt5.TabIndex = 331;
            // 
            // ckHPMCnt4
            // 
            this.ckHPMCnt4.Location = new System.Drawing.Point(501, 268);
            this.ckHPMCnt4.Name = "ckHPMCnt4";
            this.ckHPMCnt4.Size = new System.Drawing.Size(25, 17);
            this.ckHPMCnt4.TabIndex = 326;
            // 
            // cboModePMCnt4
            // 
            this.cboModePMCnt4.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt4.Location = new System.Drawing.Point(210, 268);
            this.cboModePMCnt4.Name = "cboModePMCnt4";
            this.cboModePMCnt4.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt4.TabIndex = 325;
            // 
            // txtHLimitPMCnt4
            // 
            this.txtHLimitPMCnt4.Location = new System.Drawing.Point(392, 268);
            this.txtHLimitPMCnt4.Name = "txtHLimitPMCnt4";
            this.txtHLimitPMCnt4.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt4.TabIndex = 324;
            // 
            // ckHPMCnt3
            // 
            this.ckHPMCnt3.Location = new System.Drawing.Point(501, 242);
            this.ckHPMCnt3.Name = "ckHPMCnt3";
            this.ckHPMCnt3.Size = new System.Drawing.Size(25, 17);
            this.ckHPMCnt3.TabIndex = 319;
            // 
            // cboModePMCnt3
            // 
            this.cboModePMCnt3.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt3.Location = new System.Drawing.Point(210, 242);
            this.cboModePMCnt3.Name = "cboModePMCnt3";
            this.cboModePMCnt3.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt3.TabIndex = 318;
            // 
            // txtHLimitPMCnt3
            // 
            this.txtHLimitPMCnt3.Location = new System.Drawing.Point(392, 242);
            this.txtHLimitPMCnt3.Name = "txtHLimitPMCnt3";
            this.txtHLimitPMCnt3.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt3.TabIndex = 317;
            // 
            // ckHPMCnt2
            // 
            this.ckHPMCnt2.Location = new System.Drawing.Point(501, 216);
            this.ckHPMCnt2.Name = "ckHPMCnt2";
            this.ckHPMCnt2.Size = new System.Drawing.Size(25, 17);
            this.ckHPMCnt2.TabIndex = 312;
            // 
            // cboModePMCnt2
            // 
            this.cboModePMCnt2.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt2.Location = new System.Drawing.Point(210, 216);
            this.cboModePMCnt2.Name = "cboModePMCnt2";
            this.cboModePMCnt2.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt2.TabIndex = 311;
            // 
            // txtHLimitPMCnt2
            // 
            this.txtHLimitPMCnt2.Location = new System.Drawing.Point(392, 216);
            this.txtHLimitPMCnt2.Name = "txtHLimitPMCnt2";
            this.txtHLimitPMCnt2.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt2.TabIndex = 310;
            // 
            // ckHPMCnt1
            // 
            this.ckHPMCnt1.Location = new System.Drawing.Point(501, 190);
            this.ckHPMCnt1.Name = "ckHPMCnt1";
            this.ckHPMCnt1.Size = new System.Drawing.Size(25, 17);
            this.ckHPMCnt1.TabIndex = 305;
            // 
            // cboModePMCnt1
            // 
            this.cboModePMCnt1.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt1.Location = new System.Drawing.Point(210, 190);
            this.cboModePMCnt1.Name = "cboModePMCnt1";
            this.cboModePMCnt1.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt1.TabIndex = 304;
            // 
            // txtHLimitPMCnt1
            // 
            this.txtHLimitPMCnt1.Location = new System.Drawing.Point(392, 190);
            this.txtHLimitPMCnt1.Name = "txtHLimitPMCnt1";
            this.txtHLimitPMCnt1.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt1.TabIndex = 303;
            // 
            // ckHPMCnt0
            // 
            this.ckHPMCnt0.Location = new System.Drawing.Point(501, 164);
            this.ckHPMCnt0.Name = "ckHPMCnt0";
            this.ckHPMCnt0.Size = new System.Drawing.Size(25, 17);
            this.ckHPMCnt0.TabIndex = 298;
            // 
            // cboModePMCnt0
            // 
            this.cboModePMCnt0.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePMCnt0.Location = new System.Drawing.Point(210, 164);
            this.cboModePMCnt0.Name = "cboModePMCnt0";
            this.cboModePMCnt0.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt0.TabIndex = 297;
            // 
            // txtHLimitPMCnt0
            // 
            this.txtHLimitPMCnt0.Location = new System.Drawing.Point(392, 164);
            this.txtHLimitPMCnt0.Name = "txtHLimitPMCnt0";
            this.txtHLimitPMCnt0.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt0.TabIndex = 296;
            // 
            // ckHPM10
            // 
            this.ckHPM10.Location = new System.Drawing.Point(501, 138);
            this.ckHPM10.Name = "ckHPM10";
            this.ckHPM10.Size = new System.Drawing.Size(25, 17);
            this.ckHPM10.TabIndex = 291;
            // 
            // lbPM10Alarm
            // 
            this.lbPM10Alarm.Location = new System.Drawing.Point(10, 138);
            this.lbPM10Alarm.Name = "lbPM10Alarm";
            this.lbPM10Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM10Alarm.Text = "PM10";
            // 
            // cboModePM10
            // 
            this.cboModePM10.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePM10.Location = new System.Drawing.Point(210, 138);
            this.cboModePM10.Name = "cboModePM10";
            this.cboModePM10.Size = new System.Drawing.Size(91, 23);
            this.cboModePM10.TabIndex = 290;
            // 
            // txtHLimitPM10
            // 
            this.txtHLimitPM10.Location = new System.Drawing.Point(392, 138);
            this.txtHLimitPM10.Name = "txtHLimitPM10";
            this.txtHLimitPM10.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM10.TabIndex = 289;
            // 
            // ckHPM1
            // 
            this.ckHPM1.Location = new System.Drawing.Point(501, 112);
            this.ckHPM1.Name = "ckHPM1";
            this.ckHPM1.Size = new System.Drawing.Size(25, 17);
            this.ckHPM1.TabIndex = 284;
            // 
            // lbPM1Alarm
            // 
            this.lbPM1Alarm.Location = new System.Drawing.Point(9, 112);
            this.lbPM1Alarm.Name = "lbPM1Alarm";
            this.lbPM1Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM1Alarm.Text = "PM1.0";
            // 
            // cboModePM1
            // 
            this.cboModePM1.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePM1.Location = new System.Drawing.Point(210, 112);
            this.cboModePM1.Name = "cboModePM1";
            this.cboModePM1.Size = new System.Drawing.Size(91, 23);
            this.cboModePM1.TabIndex = 283;
            // 
            // txtHLimitPM1
            // 
            this.txtHLimitPM1.Location = new System.Drawing.Point(392, 112);
            this.txtHLimitPM1.Name = "txtHLimitPM1";
            this.txtHLimitPM1.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM1.TabIndex = 282;
            // 
            // ckHTemC
            // 
            this.ckHTemC.Location = new System.Drawing.Point(500, 386);
            this.ckHTemC.Name = "ckHTemC";
            this.ckHTemC.Size = new System.Drawing.Size(25, 17);
            this.ckHTemC.TabIndex = 209;
            // 
            // ckHHum
            // 
            this.ckHHum.Location = new System.Drawing.Point(500, 360);
            this.ckHHum.Name = "ckHHum";
            this.ckHHum.Size = new System.Drawing.Size(25, 17);
            this.ckHHum.TabIndex = 207;
            // 
            // ckHCO2
            // 
            this.ckHCO2.Location = new System.Drawing.Point(502, 60);
            this.ckHCO2.Name = "ckHCO2";
            this.ckHCO2.Size = new System.Drawing.Size(25, 17);
            this.ckHCO2.TabIndex = 205;
            // 
            // ckHPM25
            // 
            this.ckHPM25.Location = new System.Drawing.Point(502, 86);
            this.ckHPM25.Name = "ckHPM25";
            this.ckHPM25.Size = new System.Drawing.Size(25, 17);
            this.ckHPM25.TabIndex = 204;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(489, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 20);
            this.label3.Text = "Alarm Buzzer On";
            // 
            // lbCO2ppm
            // 
            this.lbCO2ppm.Location = new System.Drawing.Point(10, 60);
            this.lbCO2ppm.Name = "lbCO2ppm";
            this.lbCO2ppm.Size = new System.Drawing.Size(94, 19);
            this.lbCO2ppm.Text = "CO2 (ppm)";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 360);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 19);
            this.label13.Text = "Humidity (%)";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 438);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(186, 19);
            this.label14.Text = "Dew Point Temperature (C)";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 386);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(136, 19);
            this.label15.Text = "Temperature (C)";
            // 
            // lbPM25Alarm
            // 
            this.lbPM25Alarm.Location = new System.Drawing.Point(10, 86);
            this.lbPM25Alarm.Name = "lbPM25Alarm";
            this.lbPM25Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM25Alarm.Text = "PM2.5";
            // 
            // txtLLimitHumid
            // 
            this.txtLLimitHumid.Location = new System.Drawing.Point(303, 360);
            this.txtLLimitHumid.Name = "txtLLimitHumid";
            this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitHumid.TabIndex = 146;
            // 
            // cboModeDewC
            // 
            this.cboModeDewC.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeDewC.Location = new System.Drawing.Point(208, 438);
            this.cboModeDewC.Name = "cboModeDewC";
            this.cboModeDewC.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewC.TabIndex = 144;
            this.cboModeDewC.SelectedIndexChanged += new System.EventHandler(this.cboModeDewC_SelectedIndexChanged);
            // 
            // cboModeCO2
            // 
            this.cboModeCO2.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeCO2.Location = new System.Drawing.Point(210, 60);
            this.cboModeCO2.Name = "cboModeCO2";
            this.cboModeCO2.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO2.TabIndex = 140;
            // 
            // txtHLimitCO2
            // 
            this.txtHLimitCO2.Location = new System.Drawing.Point(393, 60);
            this.txtHLimitCO2.Name = "txtHLimitCO2";
            this.txtHLimitCO2.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO2.TabIndex = 139;
            // 
            // cboModeHumid
            // 
            this.cboModeHumid.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeHumid.Location = new System.Drawing.Point(208, 360);
            this.cboModeHumid.Name = "cboModeHumid";
            this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
            this.cboModeHumid.TabIndex = 136;
            // 
            // txtHLimitHumid
            // 
            this.txtHLimitHumid.Location = new System.Drawing.Point(391, 360);
            this.txtHLimitHumid.Name = "txtHLimitHumid";
            this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHumid.TabIndex = 135;
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModeTempC.Location = new System.Drawing.Point(208, 386);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 132;
            this.cboModeTempC.SelectedIndexChanged += new System.EventHandler(this.cboModeTempC_SelectedIndexChanged);
            // 
            // cboModePM25
            // 
            this.cboModePM25.Items.AddRange(new object[] {
            "Disable",
            "Momentary",
            "Latch"});
            this.cboModePM25.Location = new System.Drawing.Point(210, 86);
            this.cboModePM25.Name = "cboModePM25";
            this.cboModePM25.Size = new System.Drawing.Size(91, 23);
            this.cboModePM25.TabIndex = 128;
            // 
            // txtHLimitPM25
            // 
            this.txtHLimitPM25.Location = new System.Drawing.Point(393, 86);
            this.txtHLimitPM25.Name = "txtHLimitPM25";
            this.txtHLimitPM25.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM25.TabIndex = 127;
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(471, 523);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
            this.btnSetAlarm.TabIndex = 126;
            this.btnSetAlarm.Text = "Set Alarm Configurations";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // lbLowLimit
            // 
            this.lbLowLimit.Location = new System.Drawing.Point(305, 5);
            this.lbLowLimit.Name = "lbLowLimit";
            this.lbLowLimit.Size = new System.Drawing.Size(82, 20);
            this.lbLowLimit.Text = "Low Limit";
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(208, 5);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(92, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(394, 5);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(82, 20);
            this.lbHighLimit.Text = "High Limit";
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(915, 590);
            this.tbDO.Text = "DO";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.label2);
            this.panelDO.Controls.Add(this.label6);
            this.panelDO.Controls.Add(this.label5);
            this.panelDO.Controls.Add(this.cKDO3);
            this.panelDO.Controls.Add(this.cKDO2);
            this.panelDO.Controls.Add(this.cKDO1);
            this.panelDO.Controls.Add(this.cKDO0);
            this.panelDO.Controls.Add(this.lbDO);
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Location = new System.Drawing.Point(18, 12);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new System.Drawing.Size(498, 250);
            // 
            // cKDO3
            // 
            this.cKDO3.Location = new System.Drawing.Point(75, 100);
            this.cKDO3.Name = "cKDO3";
            this.cKDO3.Size = new System.Drawing.Size(26, 22);
            this.cKDO3.TabIndex = 87;
            this.cKDO3.Tag = "3";
            this.cKDO3.Click += new System.EventHandler(this.WriteDOBit);
            // 
            // cKDO2
            // 
            this.cKDO2.Location = new System.Drawing.Point(75, 72);
            this.cKDO2.Name = "cKDO2";
            this.cKDO2.Size = new System.Drawing.Size(26, 22);
            this.cKDO2.TabIndex = 86;
            this.cKDO2.Tag = "2";
            this.cKDO2.Click += new System.EventHandler(this.WriteDOBit);
            // 
            // cKDO1
            // 
            this.cKDO1.Location = new System.Drawing.Point(75, 44);
            this.cKDO1.Name = "cKDO1";
            this.cKDO1.Size = new System.Drawing.Size(26, 22);
            this.cKDO1.TabIndex = 85;
            this.cKDO1.Tag = "1";
            this.cKDO1.Click += new System.EventHandler(this.WriteDOBit);
            // 
            // cKDO0
            // 
            this.cKDO0.Location = new System.Drawing.Point(75, 16);
            this.cKDO0.Name = "cKDO0";
            this.cKDO0.Size = new System.Drawing.Size(26, 22);
            this.cKDO0.TabIndex = 83;
            this.cKDO0.Tag = "0";
            this.cKDO0.Click += new System.EventHandler(this.WriteDOBit);
            // 
            // lbDO
            // 
            this.lbDO.Location = new System.Drawing.Point(19, 16);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(50, 22);
            this.lbDO.Text = "DO 0";
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(188, 211);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 79;
            this.rdo_SA.Text = "Read Safe Value";
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(190, 193);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 78;
            this.rdo_PO.Text = "Read Power On Value";
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(190, 172);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(84, 20);
            this.rdo_DO.TabIndex = 77;
            this.rdo_DO.Text = "Read DO";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(19, 208);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(163, 26);
            this.btnSafeValue.TabIndex = 76;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(19, 172);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(165, 26);
            this.btnPowerOn.TabIndex = 75;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(915, 590);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(915, 590);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(915, 590);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(915, 590);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(915, 590);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(893, 482);
            this.lstAbout.TabIndex = 0;
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.AddRange(new object[] {
            "0~250 Sec",
            "Continuously"});
            this.cboBuzzer.Location = new System.Drawing.Point(176, 59);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(122, 23);
            this.cboBuzzer.TabIndex = 209;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 628);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 206;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbAlmBuzzer
            // 
            this.lbAlmBuzzer.Location = new System.Drawing.Point(16, 59);
            this.lbAlmBuzzer.Name = "lbAlmBuzzer";
            this.lbAlmBuzzer.Size = new System.Drawing.Size(151, 19);
            // 
            // ckBaseLine
            // 
            this.ckBaseLine.Location = new System.Drawing.Point(21, 17);
            this.ckBaseLine.Name = "ckBaseLine";
            this.ckBaseLine.Size = new System.Drawing.Size(357, 21);
            this.ckBaseLine.TabIndex = 207;
            this.ckBaseLine.Text = "Automatic baseline correction for CO2 measurement";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 662);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(929, 24);
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(385, 61);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(79, 19);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(625, 535);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(224, 28);
            this.button1.TabIndex = 112;
            this.button1.Text = "Set Module Configurations";
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(65, 134);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(33, 23);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(65, 110);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(33, 23);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(65, 85);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(33, 23);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(19, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 22);
            this.label2.Text = "DO 3";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(19, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 22);
            this.label6.Text = "DO 2";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(19, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 22);
            this.label5.Text = "DO 1";
            // 
            // frm102x
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(929, 686);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.cboBuzzer);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lbAlmBuzzer);
            this.Controls.Add(this.ckBaseLine);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.lbSec);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm102x";
            this.Text = "frm102x";
            this.Load += new System.EventHandler(this.frm102x_Load);
            this.Activated += new System.EventHandler(this.frm102x_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm102x_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frm102x_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
