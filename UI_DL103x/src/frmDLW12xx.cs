using System.Threading;
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;


namespace LANNOTRA {
	public partial class frmDLW12xx : System.Windows.Forms.Form {
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDLW12xx));
			this.label14 = new System.Windows.Forms.Label();
			this.tabAI = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.lbBase = new System.Windows.Forms.Label();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbAI = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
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
			this.label1 = new System.Windows.Forms.Label();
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
			this.btnLClearTempC = new System.Windows.Forms.Button();
			this.picT = new System.Windows.Forms.PictureBox();
			this.lbDew = new System.Windows.Forms.Label();
			this.txtAIDewC = new System.Windows.Forms.TextBox();
			this.picTF = new System.Windows.Forms.PictureBox();
			this.txtAIHumid = new System.Windows.Forms.TextBox();
			this.txtAITempC = new System.Windows.Forms.TextBox();
			this.btnHClearTempC = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbLAlarmWindDir = new System.Windows.Forms.PictureBox();
			this.btnLClearWindDir = new System.Windows.Forms.Button();
			this.lbHAlarmNH3 = new System.Windows.Forms.PictureBox();
			this.btnHClearNH3 = new System.Windows.Forms.Button();
			this.lbNH3 = new System.Windows.Forms.Label();
			this.txtAINH3 = new System.Windows.Forms.TextBox();
			this.lbHAlarmWindSp = new System.Windows.Forms.PictureBox();
			this.lbHAlarmWindDir = new System.Windows.Forms.PictureBox();
			this.btnHClearWindSp = new System.Windows.Forms.Button();
			this.btnHClearWindDir = new System.Windows.Forms.Button();
			this.lbWindSp = new System.Windows.Forms.Label();
			this.txtAIWindSp = new System.Windows.Forms.TextBox();
			this.lbWindDir = new System.Windows.Forms.Label();
			this.txtAIWindDir = new System.Windows.Forms.TextBox();
			this.lbHAlarmCO = new System.Windows.Forms.PictureBox();
			this.lbHAlarmCO2 = new System.Windows.Forms.PictureBox();
			this.lbHAlm = new System.Windows.Forms.Label();
			this.lbLAlm = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnWindSpUp = new System.Windows.Forms.Button();
			this.btnWindDirUp = new System.Windows.Forms.Button();
			this.btnNH3Up = new System.Windows.Forms.Button();
			this.btnWindDirDown = new System.Windows.Forms.Button();
			this.btnWindSpDown = new System.Windows.Forms.Button();
			this.btnNH3Down = new System.Windows.Forms.Button();
			this.txtWindDirOffset = new System.Windows.Forms.TextBox();
			this.txtNH3Offset = new System.Windows.Forms.TextBox();
			this.txtWindSpOffset = new System.Windows.Forms.TextBox();
			this.lbDegree = new System.Windows.Forms.Label();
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
			this.tbAlarm = new System.Windows.Forms.TabPage();
			this.txtLLimitWindDir = new System.Windows.Forms.TextBox();
			this.lbNH3MaxRange = new System.Windows.Forms.Label();
			this.lbNH3Alm = new System.Windows.Forms.Label();
			this.cboModeNH3 = new System.Windows.Forms.ComboBox();
			this.txtHLimitNH3 = new System.Windows.Forms.TextBox();
			this.lbWindSpAlm = new System.Windows.Forms.Label();
			this.cboModeWindSp = new System.Windows.Forms.ComboBox();
			this.txtHLimitWindSp = new System.Windows.Forms.TextBox();
			this.lbWindDirAlm = new System.Windows.Forms.Label();
			this.cboModeWindDir = new System.Windows.Forms.ComboBox();
			this.txtHLimitWindDir = new System.Windows.Forms.TextBox();
			this.txtHLimitDewF = new System.Windows.Forms.TextBox();
			this.txtLLimitDewF = new System.Windows.Forms.TextBox();
			this.txtLLimitTempF = new System.Windows.Forms.TextBox();
			this.txtHLimitTempF = new System.Windows.Forms.TextBox();
			this.txtHLimitDewC = new System.Windows.Forms.TextBox();
			this.txtLLimitDewC = new System.Windows.Forms.TextBox();
			this.txtLLimitTempC = new System.Windows.Forms.TextBox();
			this.txtHLimitTempC = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cboModeTempF = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cboModeDewF = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.txtLLimitHumid = new System.Windows.Forms.TextBox();
			this.cboModeDewC = new System.Windows.Forms.ComboBox();
			this.cboModeHumid = new System.Windows.Forms.ComboBox();
			this.txtHLimitHumid = new System.Windows.Forms.TextBox();
			this.cboModeTempC = new System.Windows.Forms.ComboBox();
			this.lbCO2MaxRange = new System.Windows.Forms.Label();
			this.lbCOMaxRange = new System.Windows.Forms.Label();
			this.lbCOAlm = new System.Windows.Forms.Label();
			this.cboModeCO = new System.Windows.Forms.ComboBox();
			this.txtHLimitCO = new System.Windows.Forms.TextBox();
			this.lbCO2Alm = new System.Windows.Forms.Label();
			this.cboModeCO2 = new System.Windows.Forms.ComboBox();
			this.txtHLimitCO2 = new System.Windows.Forms.TextBox();
			this.btnSetAlarm = new System.Windows.Forms.Button();
			this.lbLowLimit = new System.Windows.Forms.Label();
			this.lbAlarmMode = new System.Windows.Forms.Label();
			this.lbHighLimit = new System.Windows.Forms.Label();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.panelDO = new System.Windows.Forms.Panel();
			this.cKDO3 = new System.Windows.Forms.CheckBox();
			this.lbDO3 = new System.Windows.Forms.Label();
			this.cKDO2 = new System.Windows.Forms.CheckBox();
			this.lbDO2 = new System.Windows.Forms.Label();
			this.cKDO1 = new System.Windows.Forms.CheckBox();
			this.lbDO1 = new System.Windows.Forms.Label();
			this.cKDO0 = new System.Windows.Forms.CheckBox();
			this.lbDO0 = new System.Windows.Forms.Label();
			this.rdo_SA = new System.Windows.Forms.RadioButton();
			this.rdo_PO = new System.Windows.Forms.RadioButton();
			this.rdo_DO = new System.Windows.Forms.RadioButton();
			this.btnSafeValue = new System.Windows.Forms.Button();
			this.btnPowerOn = new System.Windows.Forms.Button();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.tbBaseline = new System.Windows.Forms.TabPage();
			this.panelSys = new System.Windows.Forms.Panel();
			this.lbLCD = new System.Windows.Forms.Label();
			this.ckBaseLine = new System.Windows.Forms.CheckBox();
			this.lbBackLigh = new System.Windows.Forms.Label();
			this.txtBackLight = new System.Windows.Forms.TextBox();
			this.trkBackLight = new System.Windows.Forms.TrackBar();
			this.btnEdit = new System.Windows.Forms.Button();
			this.tbLogger = new System.Windows.Forms.TabPage();
			this.tbSummary = new System.Windows.Forms.TabPage();
			this.btnCmdConfig = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.lbAlmBuzzer = new System.Windows.Forms.Label();
			this.lbSec = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.btnExit = new System.Windows.Forms.Button();
			this.tmrRefresh = new System.Windows.Forms.Timer();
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
			this.tbBaseline.SuspendLayout();
			this.panelSys.SuspendLayout();
			this.tbSummary.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			//
			// label14
			//
			this.label14.Location = new System.Drawing.Point(10, 264);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(184, 19);
			this.label14.Text = "Dew Point Temperature (C)";
			//
			// tabAI
			//
			this.tabAI.Controls.Add(this.tbConfiguration);
			this.tabAI.Controls.Add(this.tbAI);
			this.tabAI.Controls.Add(this.tbAlarm);
			this.tabAI.Controls.Add(this.tbDO);
			this.tabAI.Controls.Add(this.tbWDT);
			this.tabAI.Controls.Add(this.tbBaseline);
			this.tabAI.Controls.Add(this.tbLogger);
			this.tabAI.Controls.Add(this.tbSummary);
			this.tabAI.Controls.Add(this.tbEvent);
			this.tabAI.Controls.Add(this.tbAbout);
			this.tabAI.Location = new System.Drawing.Point(3, 3);
			this.tabAI.Name = "tabAI";
			this.tabAI.SelectedIndex = 0;
			this.tabAI.Size = new System.Drawing.Size(1024, 437);
			this.tabAI.TabIndex = 204;
			this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
			//
			// tbConfiguration
			//
			this.tbConfiguration.Controls.Add(this.lbBase);
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(1016, 408);
			this.tbConfiguration.Text = "Configuration";
			//
			// lbBase
			//
			this.lbBase.BackColor = System.Drawing.Color.White;
			this.lbBase.Location = new System.Drawing.Point(745, 308);
			this.lbBase.Name = "lbBase";
			this.lbBase.Size = new System.Drawing.Size(154, 22);
			//
			// btnSetting
			//
			this.btnSetting.Location = new System.Drawing.Point(718, 345);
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
			this.tbAI.Size = new System.Drawing.Size(1016, 408);
			this.tbAI.Text = "AI";
			//
			// panel2
			//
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
			this.panel2.Controls.Add(this.label1);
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
			this.panel2.Controls.Add(this.picDT);
			this.panel2.Controls.Add(this.picDTF);
			this.panel2.Controls.Add(this.btnLClearTempC);
			this.panel2.Controls.Add(this.picT);
			this.panel2.Controls.Add(this.lbDew);
			this.panel2.Controls.Add(this.txtAIDewC);
			this.panel2.Controls.Add(this.picTF);
			this.panel2.Controls.Add(this.txtAIHumid);
			this.panel2.Controls.Add(this.txtAITempC);
			this.panel2.Controls.Add(this.btnHClearTempC);
			this.panel2.Location = new System.Drawing.Point(0, 216);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(740, 183);
			//
			// lbHAlarmDewF
			//
			this.lbHAlarmDewF.Location = new System.Drawing.Point(578, 147);
			this.lbHAlarmDewF.Name = "lbHAlarmDewF";
			this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmDewC
			//
			this.lbHAlarmDewC.Location = new System.Drawing.Point(578, 122);
			this.lbHAlarmDewC.Name = "lbHAlarmDewC";
			this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmTempF
			//
			this.lbHAlarmTempF.Location = new System.Drawing.Point(578, 98);
			this.lbHAlarmTempF.Name = "lbHAlarmTempF";
			this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmTempC
			//
			this.lbHAlarmTempC.Location = new System.Drawing.Point(578, 72);
			this.lbHAlarmTempC.Name = "lbHAlarmTempC";
			this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmHumid
			//
			this.lbHAlarmHumid.Location = new System.Drawing.Point(578, 47);
			this.lbHAlarmHumid.Name = "lbHAlarmHumid";
			this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
			//
			// lbLAlarmHumid
			//
			this.lbLAlarmHumid.Location = new System.Drawing.Point(432, 48);
			this.lbLAlarmHumid.Name = "lbLAlarmHumid";
			this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
			//
			// lbLAlarmTempF
			//
			this.lbLAlarmTempF.Location = new System.Drawing.Point(432, 98);
			this.lbLAlarmTempF.Name = "lbLAlarmTempF";
			this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
			//
			// lbLAlarmDewF
			//
			this.lbLAlarmDewF.Location = new System.Drawing.Point(432, 147);
			this.lbLAlarmDewF.Name = "lbLAlarmDewF";
			this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
			//
			// lbLAlarmTempC
			//
			this.lbLAlarmTempC.Location = new System.Drawing.Point(432, 72);
			this.lbLAlarmTempC.Name = "lbLAlarmTempC";
			this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
			//
			// lbLAlarmDewC
			//
			this.lbLAlarmDewC.Location = new System.Drawing.Point(432, 122);
			this.lbLAlarmDewC.Name = "lbLAlarmDewC";
			this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(10, 145);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 19);
			this.label1.Text = "Dew Point Temperature";
			//
			// btnLClearHumid
			//
			this.btnLClearHumid.Location = new System.Drawing.Point(455, 45);
			this.btnLClearHumid.Name = "btnLClearHumid";
			this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
			this.btnLClearHumid.TabIndex = 182;
			this.btnLClearHumid.Tag = "Humidity";
			this.btnLClearHumid.Text = "Clear Latch";
			this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// txtAIDewF
			//
			this.txtAIDewF.Location = new System.Drawing.Point(200, 145);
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
			this.txtAITempF.Location = new System.Drawing.Point(200, 95);
			this.txtAITempF.Name = "txtAITempF";
			this.txtAITempF.Size = new System.Drawing.Size(99, 23);
			this.txtAITempF.TabIndex = 285;
			//
			// btnHClearHumid
			//
			this.btnHClearHumid.Location = new System.Drawing.Point(601, 45);
			this.btnHClearHumid.Name = "btnHClearHumid";
			this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
			this.btnHClearHumid.TabIndex = 154;
			this.btnHClearHumid.Tag = "Humidity";
			this.btnHClearHumid.Text = "Clear Latch";
			this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// btnLClearDewC
			//
			this.btnLClearDewC.Location = new System.Drawing.Point(455, 120);
			this.btnLClearDewC.Name = "btnLClearDewC";
			this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
			this.btnLClearDewC.TabIndex = 183;
			this.btnLClearDewC.Tag = "DewC";
			this.btnLClearDewC.Text = "Clear Latch";
			this.btnLClearDewC.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// btnLClearDewF
			//
			this.btnLClearDewF.Location = new System.Drawing.Point(455, 145);
			this.btnLClearDewF.Name = "btnLClearDewF";
			this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
			this.btnLClearDewF.TabIndex = 281;
			this.btnLClearDewF.Tag = "DewF";
			this.btnLClearDewF.Text = "Clear Latch";
			this.btnLClearDewF.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// btnHClearDewF
			//
			this.btnHClearDewF.Location = new System.Drawing.Point(601, 145);
			this.btnHClearDewF.Name = "btnHClearDewF";
			this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
			this.btnHClearDewF.TabIndex = 280;
			this.btnHClearDewF.Tag = "DewF";
			this.btnHClearDewF.Text = "Clear Latch";
			this.btnHClearDewF.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// btnHClearDewC
			//
			this.btnHClearDewC.Location = new System.Drawing.Point(601, 120);
			this.btnHClearDewC.Name = "btnHClearDewC";
			this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
			this.btnHClearDewC.TabIndex = 155;
			this.btnHClearDewC.Tag = "DewC";
			this.btnHClearDewC.Text = "Clear Latch";
			this.btnHClearDewC.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// btnLClearTempF
			//
			this.btnLClearTempF.Location = new System.Drawing.Point(455, 95);
			this.btnLClearTempF.Name = "btnLClearTempF";
			this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
			this.btnLClearTempF.TabIndex = 275;
			this.btnLClearTempF.Tag = "TemperatureF";
			this.btnLClearTempF.Text = "Clear Latch";
			this.btnLClearTempF.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// btnHClearTempF
			//
			this.btnHClearTempF.Location = new System.Drawing.Point(601, 95);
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
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.rdo01th);
			this.panel3.Controls.Add(this.rdo1th);
			this.panel3.Controls.Add(this.btnHumidityUp);
			this.panel3.Controls.Add(this.btnHumidityDown);
			this.panel3.Controls.Add(this.txtHumidityOffset);
			this.panel3.Controls.Add(this.btnTemperatureUp);
			this.panel3.Controls.Add(this.btnTemperatureDown);
			this.panel3.Controls.Add(this.txtTemperatureOffset);
			this.panel3.Location = new System.Drawing.Point(301, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(116, 168);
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
			// picDT
			//
			this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
			this.picDT.Location = new System.Drawing.Point(176, 120);
			this.picDT.Name = "picDT";
			this.picDT.Size = new System.Drawing.Size(23, 20);
			this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// picDTF
			//
			this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
			this.picDTF.Location = new System.Drawing.Point(176, 145);
			this.picDTF.Name = "picDTF";
			this.picDTF.Size = new System.Drawing.Size(23, 23);
			this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// btnLClearTempC
			//
			this.btnLClearTempC.Location = new System.Drawing.Point(455, 70);
			this.btnLClearTempC.Name = "btnLClearTempC";
			this.btnLClearTempC.Size = new System.Drawing.Size(88, 23);
			this.btnLClearTempC.TabIndex = 181;
			this.btnLClearTempC.Tag = "TemperatureC";
			this.btnLClearTempC.Text = "Clear Latch";
			this.btnLClearTempC.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// picT
			//
			this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
			this.picT.Location = new System.Drawing.Point(176, 70);
			this.picT.Name = "picT";
			this.picT.Size = new System.Drawing.Size(23, 23);
			this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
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
			this.txtAIDewC.Location = new System.Drawing.Point(200, 120);
			this.txtAIDewC.Name = "txtAIDewC";
			this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
			this.txtAIDewC.TabIndex = 8;
			//
			// picTF
			//
			this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
			this.picTF.Location = new System.Drawing.Point(176, 93);
			this.picTF.Name = "picTF";
			this.picTF.Size = new System.Drawing.Size(23, 23);
			this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// txtAIHumid
			//
			this.txtAIHumid.Location = new System.Drawing.Point(200, 45);
			this.txtAIHumid.Name = "txtAIHumid";
			this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
			this.txtAIHumid.TabIndex = 7;
			//
			// txtAITempC
			//
			this.txtAITempC.Location = new System.Drawing.Point(200, 70);
			this.txtAITempC.Name = "txtAITempC";
			this.txtAITempC.Size = new System.Drawing.Size(99, 23);
			this.txtAITempC.TabIndex = 227;
			//
			// btnHClearTempC
			//
			this.btnHClearTempC.Location = new System.Drawing.Point(601, 70);
			this.btnHClearTempC.Name = "btnHClearTempC";
			this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
			this.btnHClearTempC.TabIndex = 153;
			this.btnHClearTempC.Tag = "TemperatureC";
			this.btnHClearTempC.Text = "Clear Latch";
			this.btnHClearTempC.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.lbLAlarmWindDir);
			this.panel1.Controls.Add(this.btnLClearWindDir);
			this.panel1.Controls.Add(this.lbHAlarmNH3);
			this.panel1.Controls.Add(this.btnHClearNH3);
			this.panel1.Controls.Add(this.lbNH3);
			this.panel1.Controls.Add(this.txtAINH3);
			this.panel1.Controls.Add(this.lbHAlarmWindSp);
			this.panel1.Controls.Add(this.lbHAlarmWindDir);
			this.panel1.Controls.Add(this.btnHClearWindSp);
			this.panel1.Controls.Add(this.btnHClearWindDir);
			this.panel1.Controls.Add(this.lbWindSp);
			this.panel1.Controls.Add(this.txtAIWindSp);
			this.panel1.Controls.Add(this.lbWindDir);
			this.panel1.Controls.Add(this.txtAIWindDir);
			this.panel1.Controls.Add(this.lbHAlarmCO);
			this.panel1.Controls.Add(this.lbHAlarmCO2);
			this.panel1.Controls.Add(this.lbHAlm);
			this.panel1.Controls.Add(this.lbLAlm);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.btnHClearCO);
			this.panel1.Controls.Add(this.btnHClearCO2);
			this.panel1.Controls.Add(this.lbCO);
			this.panel1.Controls.Add(this.txtAICO);
			this.panel1.Controls.Add(this.lbCO2);
			this.panel1.Controls.Add(this.txtAICO2);
			this.panel1.Location = new System.Drawing.Point(0, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(740, 207);
			//
			// lbLAlarmWindDir
			//
			this.lbLAlarmWindDir.Location = new System.Drawing.Point(432, 74);
			this.lbLAlarmWindDir.Name = "lbLAlarmWindDir";
			this.lbLAlarmWindDir.Size = new System.Drawing.Size(17, 17);
			//
			// btnLClearWindDir
			//
			this.btnLClearWindDir.Location = new System.Drawing.Point(455, 71);
			this.btnLClearWindDir.Name = "btnLClearWindDir";
			this.btnLClearWindDir.Size = new System.Drawing.Size(88, 23);
			this.btnLClearWindDir.TabIndex = 188;
			this.btnLClearWindDir.Tag = "Direct";
			this.btnLClearWindDir.Text = "Clear Latch";
			this.btnLClearWindDir.Click += new System.EventHandler(this.Clear_Low_Latch);
			//
			// lbHAlarmNH3
			//
			this.lbHAlarmNH3.Location = new System.Drawing.Point(578, 151);
			this.lbHAlarmNH3.Name = "lbHAlarmNH3";
			this.lbHAlarmNH3.Size = new System.Drawing.Size(17, 17);
			//
			// btnHClearNH3
			//
			this.btnHClearNH3.Location = new System.Drawing.Point(601, 149);
			this.btnHClearNH3.Name = "btnHClearNH3";
			this.btnHClearNH3.Size = new System.Drawing.Size(88, 23);
			this.btnHClearNH3.TabIndex = 174;
			this.btnHClearNH3.Tag = "NH3";
			this.btnHClearNH3.Text = "Clear Latch";
			this.btnHClearNH3.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// lbNH3
			//
			this.lbNH3.Location = new System.Drawing.Point(10, 146);
			this.lbNH3.Name = "lbNH3";
			this.lbNH3.Size = new System.Drawing.Size(116, 19);
			this.lbNH3.Text = "NH3 (ppm)";
			//
			// txtAINH3
			//
			this.txtAINH3.Location = new System.Drawing.Point(200, 146);
			this.txtAINH3.Name = "txtAINH3";
			this.txtAINH3.Size = new System.Drawing.Size(99, 23);
			this.txtAINH3.TabIndex = 173;
			//
			// lbHAlarmWindSp
			//
			this.lbHAlarmWindSp.Location = new System.Drawing.Point(578, 52);
			this.lbHAlarmWindSp.Name = "lbHAlarmWindSp";
			this.lbHAlarmWindSp.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmWindDir
			//
			this.lbHAlarmWindDir.Location = new System.Drawing.Point(578, 76);
			this.lbHAlarmWindDir.Name = "lbHAlarmWindDir";
			this.lbHAlarmWindDir.Size = new System.Drawing.Size(17, 17);
			//
			// btnHClearWindSp
			//
			this.btnHClearWindSp.Location = new System.Drawing.Point(601, 49);
			this.btnHClearWindSp.Name = "btnHClearWindSp";
			this.btnHClearWindSp.Size = new System.Drawing.Size(88, 23);
			this.btnHClearWindSp.TabIndex = 166;
			this.btnHClearWindSp.Tag = "SPeed";
			this.btnHClearWindSp.Text = "Clear Latch";
			this.btnHClearWindSp.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// btnHClearWindDir
			//
			this.btnHClearWindDir.Location = new System.Drawing.Point(601, 74);
			this.btnHClearWindDir.Name = "btnHClearWindDir";
			this.btnHClearWindDir.Size = new System.Drawing.Size(88, 23);
			this.btnHClearWindDir.TabIndex = 165;
			this.btnHClearWindDir.Tag = "Direct";
			this.btnHClearWindDir.Text = "Clear Latch";
			this.btnHClearWindDir.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// lbWindSp
			//
			this.lbWindSp.Location = new System.Drawing.Point(10, 46);
			this.lbWindSp.Name = "lbWindSp";
			this.lbWindSp.Size = new System.Drawing.Size(160, 19);
			this.lbWindSp.Text = "Wind Speed (0.1m/s)";
			//
			// txtAIWindSp
			//
			this.txtAIWindSp.Location = new System.Drawing.Point(200, 46);
			this.txtAIWindSp.Name = "txtAIWindSp";
			this.txtAIWindSp.Size = new System.Drawing.Size(99, 23);
			this.txtAIWindSp.TabIndex = 163;
			//
			// lbWindDir
			//
			this.lbWindDir.Location = new System.Drawing.Point(10, 71);
			this.lbWindDir.Name = "lbWindDir";
			this.lbWindDir.Size = new System.Drawing.Size(165, 19);
			this.lbWindDir.Text = "Wind Direction (degree)";
			//
			// txtAIWindDir
			//
			this.txtAIWindDir.Location = new System.Drawing.Point(200, 71);
			this.txtAIWindDir.Name = "txtAIWindDir";
			this.txtAIWindDir.Size = new System.Drawing.Size(99, 23);
			this.txtAIWindDir.TabIndex = 164;
			//
			// lbHAlarmCO
			//
			this.lbHAlarmCO.Location = new System.Drawing.Point(578, 102);
			this.lbHAlarmCO.Name = "lbHAlarmCO";
			this.lbHAlarmCO.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlarmCO2
			//
			this.lbHAlarmCO2.Location = new System.Drawing.Point(578, 126);
			this.lbHAlarmCO2.Name = "lbHAlarmCO2";
			this.lbHAlarmCO2.Size = new System.Drawing.Size(17, 17);
			//
			// lbHAlm
			//
			this.lbHAlm.Location = new System.Drawing.Point(579, 5);
			this.lbHAlm.Name = "lbHAlm";
			this.lbHAlm.Size = new System.Drawing.Size(87, 19);
			this.lbHAlm.Text = "High Alarm ";
			//
			// lbLAlm
			//
			this.lbLAlm.Location = new System.Drawing.Point(434, 5);
			this.lbLAlm.Name = "lbLAlm";
			this.lbLAlm.Size = new System.Drawing.Size(85, 19);
			this.lbLAlm.Text = "Low Alarm ";
			//
			// panel4
			//
			this.panel4.Controls.Add(this.btnWindSpUp);
			this.panel4.Controls.Add(this.btnWindDirUp);
			this.panel4.Controls.Add(this.btnNH3Up);
			this.panel4.Controls.Add(this.btnWindDirDown);
			this.panel4.Controls.Add(this.btnWindSpDown);
			this.panel4.Controls.Add(this.btnNH3Down);
			this.panel4.Controls.Add(this.txtWindDirOffset);
			this.panel4.Controls.Add(this.txtNH3Offset);
			this.panel4.Controls.Add(this.txtWindSpOffset);
			this.panel4.Controls.Add(this.lbDegree);
			this.panel4.Controls.Add(this.btnCO_Up_Offset);
			this.panel4.Controls.Add(this.btnCO2_Up_Offset);
			this.panel4.Controls.Add(this.btnCO_Down_Offset);
			this.panel4.Controls.Add(this.btnCO2_Down_Offset);
			this.panel4.Controls.Add(this.txtCOOffset);
			this.panel4.Controls.Add(this.txtCO2Offset);
			this.panel4.Controls.Add(this.rdo1);
			this.panel4.Controls.Add(this.rdo10);
			this.panel4.Location = new System.Drawing.Point(301, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(119, 183);
			//
			// btnWindSpUp
			//
			this.btnWindSpUp.Location = new System.Drawing.Point(10, 46);
			this.btnWindSpUp.Name = "btnWindSpUp";
			this.btnWindSpUp.Size = new System.Drawing.Size(21, 23);
			this.btnWindSpUp.TabIndex = 216;
			this.btnWindSpUp.Tag = "0";
			this.btnWindSpUp.Text = "+";
			this.btnWindSpUp.Click += new System.EventHandler(this.SetWindSpeedOffset);
			//
			// btnWindDirUp
			//
			this.btnWindDirUp.Location = new System.Drawing.Point(10, 72);
			this.btnWindDirUp.Name = "btnWindDirUp";
			this.btnWindDirUp.Size = new System.Drawing.Size(21, 23);
			this.btnWindDirUp.TabIndex = 210;
			this.btnWindDirUp.Tag = "0";
			this.btnWindDirUp.Text = "+";
			this.btnWindDirUp.Click += new System.EventHandler(this.SetWindDirectOffset);
			//
			// btnNH3Up
			//
			this.btnNH3Up.Location = new System.Drawing.Point(9, 146);
			this.btnNH3Up.Name = "btnNH3Up";
			this.btnNH3Up.Size = new System.Drawing.Size(21, 23);
			this.btnNH3Up.TabIndex = 209;
			this.btnNH3Up.Tag = "0";
			this.btnNH3Up.Text = "+";
			this.btnNH3Up.Click += new System.EventHandler(this.btnNH3Up_Click);
			//
			// btnWindDirDown
			//
			this.btnWindDirDown.Location = new System.Drawing.Point(31, 72);
			this.btnWindDirDown.Name = "btnWindDirDown";
			this.btnWindDirDown.Size = new System.Drawing.Size(21, 23);
			this.btnWindDirDown.TabIndex = 212;
			this.btnWindDirDown.Tag = "1";
			this.btnWindDirDown.Text = "-";
			this.btnWindDirDown.Click += new System.EventHandler(this.SetWindDirectOffset);
			//
			// btnWindSpDown
			//
			this.btnWindSpDown.Location = new System.Drawing.Point(31, 46);
			this.btnWindSpDown.Name = "btnWindSpDown";
			this.btnWindSpDown.Size = new System.Drawing.Size(21, 23);
			this.btnWindSpDown.TabIndex = 218;
			this.btnWindSpDown.Tag = "1";
			this.btnWindSpDown.Text = "-";
			this.btnWindSpDown.Click += new System.EventHandler(this.SetWindSpeedOffset);
			//
			// btnNH3Down
			//
			this.btnNH3Down.Location = new System.Drawing.Point(30, 146);
			this.btnNH3Down.Name = "btnNH3Down";
			this.btnNH3Down.Size = new System.Drawing.Size(21, 23);
			this.btnNH3Down.TabIndex = 211;
			this.btnNH3Down.Tag = "1";
			this.btnNH3Down.Text = "-";
			this.btnNH3Down.Click += new System.EventHandler(this.btnNH3Down_Click);
			//
			// txtWindDirOffset
			//
			this.txtWindDirOffset.Location = new System.Drawing.Point(52, 72);
			this.txtWindDirOffset.Name = "txtWindDirOffset";
			this.txtWindDirOffset.Size = new System.Drawing.Size(59, 23);
			this.txtWindDirOffset.TabIndex = 214;
			//
			// txtNH3Offset
			//
			this.txtNH3Offset.Location = new System.Drawing.Point(52, 146);
			this.txtNH3Offset.Name = "txtNH3Offset";
			this.txtNH3Offset.Size = new System.Drawing.Size(59, 23);
			this.txtNH3Offset.TabIndex = 213;
			//
			// txtWindSpOffset
			//
			this.txtWindSpOffset.Location = new System.Drawing.Point(52, 46);
			this.txtWindSpOffset.Name = "txtWindSpOffset";
			this.txtWindSpOffset.Size = new System.Drawing.Size(59, 23);
			this.txtWindSpOffset.TabIndex = 220;
			//
			// lbDegree
			//
			this.lbDegree.Location = new System.Drawing.Point(9, 1);
			this.lbDegree.Name = "lbDegree";
			this.lbDegree.Size = new System.Drawing.Size(108, 19);
			this.lbDegree.Text = "Degree of offset";
			//
			// btnCO_Up_Offset
			//
			this.btnCO_Up_Offset.Location = new System.Drawing.Point(10, 96);
			this.btnCO_Up_Offset.Name = "btnCO_Up_Offset";
			this.btnCO_Up_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnCO_Up_Offset.TabIndex = 206;
			this.btnCO_Up_Offset.Tag = "0";
			this.btnCO_Up_Offset.Text = "+";
			this.btnCO_Up_Offset.Click += new System.EventHandler(this.SetCOOffset);
			//
			// btnCO2_Up_Offset
			//
			this.btnCO2_Up_Offset.Location = new System.Drawing.Point(10, 121);
			this.btnCO2_Up_Offset.Name = "btnCO2_Up_Offset";
			this.btnCO2_Up_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnCO2_Up_Offset.TabIndex = 206;
			this.btnCO2_Up_Offset.Tag = "0";
			this.btnCO2_Up_Offset.Text = "+";
			this.btnCO2_Up_Offset.Click += new System.EventHandler(this.SetCO2Offset);
			//
			// btnCO_Down_Offset
			//
			this.btnCO_Down_Offset.Location = new System.Drawing.Point(31, 96);
			this.btnCO_Down_Offset.Name = "btnCO_Down_Offset";
			this.btnCO_Down_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnCO_Down_Offset.TabIndex = 207;
			this.btnCO_Down_Offset.Tag = "1";
			this.btnCO_Down_Offset.Text = "-";
			this.btnCO_Down_Offset.Click += new System.EventHandler(this.SetCOOffset);
			//
			// btnCO2_Down_Offset
			//
			this.btnCO2_Down_Offset.Location = new System.Drawing.Point(31, 121);
			this.btnCO2_Down_Offset.Name = "btnCO2_Down_Offset";
			this.btnCO2_Down_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnCO2_Down_Offset.TabIndex = 207;
			this.btnCO2_Down_Offset.Tag = "1";
			this.btnCO2_Down_Offset.Text = "-";
			this.btnCO2_Down_Offset.Click += new System.EventHandler(this.SetCO2Offset);
			//
			// txtCOOffset
			//
			this.txtCOOffset.Location = new System.Drawing.Point(52, 96);
			this.txtCOOffset.Name = "txtCOOffset";
			this.txtCOOffset.Size = new System.Drawing.Size(59, 23);
			this.txtCOOffset.TabIndex = 208;
			//
			// txtCO2Offset
			//
			this.txtCO2Offset.Location = new System.Drawing.Point(52, 121);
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
			this.btnHClearCO.Location = new System.Drawing.Point(601, 99);
			this.btnHClearCO.Name = "btnHClearCO";
			this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
			this.btnHClearCO.TabIndex = 156;
			this.btnHClearCO.Tag = "CO";
			this.btnHClearCO.Text = "Clear Latch";
			this.btnHClearCO.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// btnHClearCO2
			//
			this.btnHClearCO2.Location = new System.Drawing.Point(601, 124);
			this.btnHClearCO2.Name = "btnHClearCO2";
			this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
			this.btnHClearCO2.TabIndex = 156;
			this.btnHClearCO2.Tag = "CO2";
			this.btnHClearCO2.Text = "Clear Latch";
			this.btnHClearCO2.Click += new System.EventHandler(this.Clear_High_Latch);
			//
			// lbCO
			//
			this.lbCO.Location = new System.Drawing.Point(10, 96);
			this.lbCO.Name = "lbCO";
			this.lbCO.Size = new System.Drawing.Size(130, 19);
			this.lbCO.Text = "CO (ppm)";
			//
			// txtAICO
			//
			this.txtAICO.Location = new System.Drawing.Point(200, 96);
			this.txtAICO.Name = "txtAICO";
			this.txtAICO.Size = new System.Drawing.Size(99, 23);
			this.txtAICO.TabIndex = 119;
			//
			// lbCO2
			//
			this.lbCO2.Location = new System.Drawing.Point(10, 121);
			this.lbCO2.Name = "lbCO2";
			this.lbCO2.Size = new System.Drawing.Size(116, 19);
			this.lbCO2.Text = "CO2 (ppm)";
			//
			// txtAICO2
			//
			this.txtAICO2.Location = new System.Drawing.Point(200, 121);
			this.txtAICO2.Name = "txtAICO2";
			this.txtAICO2.Size = new System.Drawing.Size(99, 23);
			this.txtAICO2.TabIndex = 119;
			//
			// tbAlarm
			//
			this.tbAlarm.Controls.Add(this.txtLLimitWindDir);
			this.tbAlarm.Controls.Add(this.lbNH3MaxRange);
			this.tbAlarm.Controls.Add(this.lbNH3Alm);
			this.tbAlarm.Controls.Add(this.cboModeNH3);
			this.tbAlarm.Controls.Add(this.txtHLimitNH3);
			this.tbAlarm.Controls.Add(this.lbWindSpAlm);
			this.tbAlarm.Controls.Add(this.cboModeWindSp);
			this.tbAlarm.Controls.Add(this.txtHLimitWindSp);
			this.tbAlarm.Controls.Add(this.lbWindDirAlm);
			this.tbAlarm.Controls.Add(this.cboModeWindDir);
			this.tbAlarm.Controls.Add(this.txtHLimitWindDir);
			this.tbAlarm.Controls.Add(this.txtHLimitDewF);
			this.tbAlarm.Controls.Add(this.txtLLimitDewF);
			this.tbAlarm.Controls.Add(this.txtLLimitTempF);
			this.tbAlarm.Controls.Add(this.txtHLimitTempF);
			this.tbAlarm.Controls.Add(this.txtHLimitDewC);
			this.tbAlarm.Controls.Add(this.txtLLimitDewC);
			this.tbAlarm.Controls.Add(this.txtLLimitTempC);
			this.tbAlarm.Controls.Add(this.txtHLimitTempC);
			this.tbAlarm.Controls.Add(this.label10);
			this.tbAlarm.Controls.Add(this.cboModeTempF);
			this.tbAlarm.Controls.Add(this.label9);
			this.tbAlarm.Controls.Add(this.cboModeDewF);
			this.tbAlarm.Controls.Add(this.label13);
			this.tbAlarm.Controls.Add(this.label14);
			this.tbAlarm.Controls.Add(this.label15);
			this.tbAlarm.Controls.Add(this.txtLLimitHumid);
			this.tbAlarm.Controls.Add(this.cboModeDewC);
			this.tbAlarm.Controls.Add(this.cboModeHumid);
			this.tbAlarm.Controls.Add(this.txtHLimitHumid);
			this.tbAlarm.Controls.Add(this.cboModeTempC);
			this.tbAlarm.Controls.Add(this.lbCO2MaxRange);
			this.tbAlarm.Controls.Add(this.lbCOMaxRange);
			this.tbAlarm.Controls.Add(this.lbCOAlm);
			this.tbAlarm.Controls.Add(this.cboModeCO);
			this.tbAlarm.Controls.Add(this.txtHLimitCO);
			this.tbAlarm.Controls.Add(this.lbCO2Alm);
			this.tbAlarm.Controls.Add(this.cboModeCO2);
			this.tbAlarm.Controls.Add(this.txtHLimitCO2);
			this.tbAlarm.Controls.Add(this.btnSetAlarm);
			this.tbAlarm.Controls.Add(this.lbLowLimit);
			this.tbAlarm.Controls.Add(this.lbAlarmMode);
			this.tbAlarm.Controls.Add(this.lbHighLimit);
			this.tbAlarm.Location = new System.Drawing.Point(4, 25);
			this.tbAlarm.Name = "tbAlarm";
			this.tbAlarm.Size = new System.Drawing.Size(1016, 408);
			this.tbAlarm.Text = "Alarm";
			//
			// txtLLimitWindDir
			//
			this.txtLLimitWindDir.Location = new System.Drawing.Point(298, 64);
			this.txtLLimitWindDir.Name = "txtLLimitWindDir";
			this.txtLLimitWindDir.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitWindDir.TabIndex = 568;
			//
			// lbNH3MaxRange
			//
			this.lbNH3MaxRange.Location = new System.Drawing.Point(479, 151);
			this.lbNH3MaxRange.Name = "lbNH3MaxRange";
			this.lbNH3MaxRange.Size = new System.Drawing.Size(120, 20);
			this.lbNH3MaxRange.Text = "0 ~ 1000 ppm ";
			this.lbNH3MaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// lbNH3Alm
			//
			this.lbNH3Alm.Location = new System.Drawing.Point(10, 152);
			this.lbNH3Alm.Name = "lbNH3Alm";
			this.lbNH3Alm.Size = new System.Drawing.Size(94, 19);
			this.lbNH3Alm.Text = "NH3 (ppm)";
			//
			// cboModeNH3
			//
			this.cboModeNH3.Items.Add("Disable");
			this.cboModeNH3.Items.Add("Momentary");
			this.cboModeNH3.Items.Add("Latch");
			this.cboModeNH3.Location = new System.Drawing.Point(200, 148);
			this.cboModeNH3.Name = "cboModeNH3";
			this.cboModeNH3.Size = new System.Drawing.Size(91, 23);
			this.cboModeNH3.TabIndex = 553;
			//
			// txtHLimitNH3
			//
			this.txtHLimitNH3.Location = new System.Drawing.Point(382, 147);
			this.txtHLimitNH3.Name = "txtHLimitNH3";
			this.txtHLimitNH3.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitNH3.TabIndex = 552;
			//
			// lbWindSpAlm
			//
			this.lbWindSpAlm.Location = new System.Drawing.Point(10, 36);
			this.lbWindSpAlm.Name = "lbWindSpAlm";
			this.lbWindSpAlm.Size = new System.Drawing.Size(150, 19);
			this.lbWindSpAlm.Text = "Wind Speed (0.1m/s)";
			//
			// cboModeWindSp
			//
			this.cboModeWindSp.Items.Add("Disable");
			this.cboModeWindSp.Items.Add("Momentary");
			this.cboModeWindSp.Items.Add("Latch");
			this.cboModeWindSp.Location = new System.Drawing.Point(200, 32);
			this.cboModeWindSp.Name = "cboModeWindSp";
			this.cboModeWindSp.Size = new System.Drawing.Size(91, 23);
			this.cboModeWindSp.TabIndex = 547;
			//
			// txtHLimitWindSp
			//
			this.txtHLimitWindSp.Location = new System.Drawing.Point(382, 31);
			this.txtHLimitWindSp.Name = "txtHLimitWindSp";
			this.txtHLimitWindSp.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitWindSp.TabIndex = 546;
			//
			// lbWindDirAlm
			//
			this.lbWindDirAlm.Location = new System.Drawing.Point(10, 69);
			this.lbWindDirAlm.Name = "lbWindDirAlm";
			this.lbWindDirAlm.Size = new System.Drawing.Size(164, 19);
			this.lbWindDirAlm.Text = "Wind Direction (degree)";
			//
			// cboModeWindDir
			//
			this.cboModeWindDir.Items.Add("Disable");
			this.cboModeWindDir.Items.Add("Momentary");
			this.cboModeWindDir.Items.Add("Latch");
			this.cboModeWindDir.Location = new System.Drawing.Point(200, 65);
			this.cboModeWindDir.Name = "cboModeWindDir";
			this.cboModeWindDir.Size = new System.Drawing.Size(91, 23);
			this.cboModeWindDir.TabIndex = 541;
			//
			// txtHLimitWindDir
			//
			this.txtHLimitWindDir.Location = new System.Drawing.Point(382, 64);
			this.txtHLimitWindDir.Name = "txtHLimitWindDir";
			this.txtHLimitWindDir.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitWindDir.TabIndex = 540;
			//
			// txtHLimitDewF
			//
			this.txtHLimitDewF.Location = new System.Drawing.Point(382, 290);
			this.txtHLimitDewF.Name = "txtHLimitDewF";
			this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitDewF.TabIndex = 519;
			this.txtHLimitDewF.Tag = "HiDF";
			this.txtHLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
			//
			// txtLLimitDewF
			//
			this.txtLLimitDewF.Location = new System.Drawing.Point(298, 290);
			this.txtLLimitDewF.Name = "txtLLimitDewF";
			this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitDewF.TabIndex = 518;
			this.txtLLimitDewF.Tag = "LoDF";
			this.txtLLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
			//
			// txtLLimitTempF
			//
			this.txtLLimitTempF.Location = new System.Drawing.Point(298, 238);
			this.txtLLimitTempF.Name = "txtLLimitTempF";
			this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitTempF.TabIndex = 517;
			this.txtLLimitTempF.Tag = "LoTF";
			this.txtLLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
			//
			// txtHLimitTempF
			//
			this.txtHLimitTempF.Location = new System.Drawing.Point(382, 238);
			this.txtHLimitTempF.Name = "txtHLimitTempF";
			this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitTempF.TabIndex = 516;
			this.txtHLimitTempF.Tag = "HiTF";
			this.txtHLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
			//
			// txtHLimitDewC
			//
			this.txtHLimitDewC.Location = new System.Drawing.Point(382, 264);
			this.txtHLimitDewC.Name = "txtHLimitDewC";
			this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitDewC.TabIndex = 515;
			this.txtHLimitDewC.Tag = "HiDC";
			this.txtHLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
			//
			// txtLLimitDewC
			//
			this.txtLLimitDewC.Location = new System.Drawing.Point(298, 264);
			this.txtLLimitDewC.Name = "txtLLimitDewC";
			this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitDewC.TabIndex = 514;
			this.txtLLimitDewC.Tag = "LoDC";
			this.txtLLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
			//
			// txtLLimitTempC
			//
			this.txtLLimitTempC.Location = new System.Drawing.Point(298, 212);
			this.txtLLimitTempC.Name = "txtLLimitTempC";
			this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitTempC.TabIndex = 513;
			this.txtLLimitTempC.Tag = "LoTC";
			this.txtLLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
			//
			// txtHLimitTempC
			//
			this.txtHLimitTempC.Location = new System.Drawing.Point(382, 212);
			this.txtHLimitTempC.Name = "txtHLimitTempC";
			this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitTempC.TabIndex = 512;
			this.txtHLimitTempC.Tag = "HiTC";
			this.txtHLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(10, 238);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 19);
			this.label10.Text = "Temperature (F)";
			//
			// cboModeTempF
			//
			this.cboModeTempF.Items.Add("Disable");
			this.cboModeTempF.Items.Add("Momentary");
			this.cboModeTempF.Items.Add("Latch");
			this.cboModeTempF.Location = new System.Drawing.Point(200, 238);
			this.cboModeTempF.Name = "cboModeTempF";
			this.cboModeTempF.Size = new System.Drawing.Size(91, 23);
			this.cboModeTempF.TabIndex = 510;
			this.cboModeTempF.SelectedIndexChanged += new System.EventHandler(this.cboModeTempF_SelectedIndexChanged);
			//
			// label9
			//
			this.label9.Location = new System.Drawing.Point(10, 290);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(184, 19);
			this.label9.Text = "Dew Point Temperature (F)";
			//
			// cboModeDewF
			//
			this.cboModeDewF.Items.Add("Disable");
			this.cboModeDewF.Items.Add("Momentary");
			this.cboModeDewF.Items.Add("Latch");
			this.cboModeDewF.Location = new System.Drawing.Point(200, 290);
			this.cboModeDewF.Name = "cboModeDewF";
			this.cboModeDewF.Size = new System.Drawing.Size(91, 23);
			this.cboModeDewF.TabIndex = 508;
			this.cboModeDewF.SelectedIndexChanged += new System.EventHandler(this.cboModeDewF_SelectedIndexChanged);
			//
			// label13
			//
			this.label13.Location = new System.Drawing.Point(10, 186);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(116, 19);
			this.label13.Text = "Humidity (%)";
			//
			// label15
			//
			this.label15.Location = new System.Drawing.Point(10, 212);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(136, 19);
			this.label15.Text = "Temperature (C)";
			//
			// txtLLimitHumid
			//
			this.txtLLimitHumid.Location = new System.Drawing.Point(298, 186);
			this.txtLLimitHumid.Name = "txtLLimitHumid";
			this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitHumid.TabIndex = 504;
			//
			// cboModeDewC
			//
			this.cboModeDewC.Items.Add("Disable");
			this.cboModeDewC.Items.Add("Momentary");
			this.cboModeDewC.Items.Add("Latch");
			this.cboModeDewC.Location = new System.Drawing.Point(200, 264);
			this.cboModeDewC.Name = "cboModeDewC";
			this.cboModeDewC.Size = new System.Drawing.Size(91, 23);
			this.cboModeDewC.TabIndex = 503;
			this.cboModeDewC.SelectedIndexChanged += new System.EventHandler(this.cboModeDewC_SelectedIndexChanged);
			//
			// cboModeHumid
			//
			this.cboModeHumid.Items.Add("Disable");
			this.cboModeHumid.Items.Add("Momentary");
			this.cboModeHumid.Items.Add("Latch");
			this.cboModeHumid.Location = new System.Drawing.Point(200, 186);
			this.cboModeHumid.Name = "cboModeHumid";
			this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
			this.cboModeHumid.TabIndex = 502;
			//
			// txtHLimitHumid
			//
			this.txtHLimitHumid.Location = new System.Drawing.Point(382, 186);
			this.txtHLimitHumid.Name = "txtHLimitHumid";
			this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitHumid.TabIndex = 501;
			//
			// cboModeTempC
			//
			this.cboModeTempC.Items.Add("Disable");
			this.cboModeTempC.Items.Add("Momentary");
			this.cboModeTempC.Items.Add("Latch");
			this.cboModeTempC.Location = new System.Drawing.Point(200, 212);
			this.cboModeTempC.Name = "cboModeTempC";
			this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
			this.cboModeTempC.TabIndex = 500;
			this.cboModeTempC.SelectedIndexChanged += new System.EventHandler(this.cboModeTempC_SelectedIndexChanged);
			//
			// lbCO2MaxRange
			//
			this.lbCO2MaxRange.Location = new System.Drawing.Point(479, 122);
			this.lbCO2MaxRange.Name = "lbCO2MaxRange";
			this.lbCO2MaxRange.Size = new System.Drawing.Size(120, 20);
			this.lbCO2MaxRange.Text = "0 ~ 9999 ppm";
			this.lbCO2MaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// lbCOMaxRange
			//
			this.lbCOMaxRange.Location = new System.Drawing.Point(479, 97);
			this.lbCOMaxRange.Name = "lbCOMaxRange";
			this.lbCOMaxRange.Size = new System.Drawing.Size(120, 20);
			this.lbCOMaxRange.Text = "0 ~ 1000 ppm ";
			this.lbCOMaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// lbCOAlm
			//
			this.lbCOAlm.Location = new System.Drawing.Point(10, 98);
			this.lbCOAlm.Name = "lbCOAlm";
			this.lbCOAlm.Size = new System.Drawing.Size(94, 19);
			this.lbCOAlm.Text = "CO (ppm)";
			//
			// cboModeCO
			//
			this.cboModeCO.Items.Add("Disable");
			this.cboModeCO.Items.Add("Momentary");
			this.cboModeCO.Items.Add("Latch");
			this.cboModeCO.Location = new System.Drawing.Point(200, 94);
			this.cboModeCO.Name = "cboModeCO";
			this.cboModeCO.Size = new System.Drawing.Size(91, 23);
			this.cboModeCO.TabIndex = 224;
			//
			// txtHLimitCO
			//
			this.txtHLimitCO.Location = new System.Drawing.Point(382, 93);
			this.txtHLimitCO.Name = "txtHLimitCO";
			this.txtHLimitCO.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitCO.TabIndex = 223;
			//
			// lbCO2Alm
			//
			this.lbCO2Alm.Location = new System.Drawing.Point(10, 124);
			this.lbCO2Alm.Name = "lbCO2Alm";
			this.lbCO2Alm.Size = new System.Drawing.Size(94, 19);
			this.lbCO2Alm.Text = "CO2 (ppm)";
			//
			// cboModeCO2
			//
			this.cboModeCO2.Items.Add("Disable");
			this.cboModeCO2.Items.Add("Momentary");
			this.cboModeCO2.Items.Add("Latch");
			this.cboModeCO2.Location = new System.Drawing.Point(200, 120);
			this.cboModeCO2.Name = "cboModeCO2";
			this.cboModeCO2.Size = new System.Drawing.Size(91, 23);
			this.cboModeCO2.TabIndex = 140;
			//
			// txtHLimitCO2
			//
			this.txtHLimitCO2.Location = new System.Drawing.Point(382, 119);
			this.txtHLimitCO2.Name = "txtHLimitCO2";
			this.txtHLimitCO2.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitCO2.TabIndex = 139;
			//
			// btnSetAlarm
			//
			this.btnSetAlarm.Location = new System.Drawing.Point(494, 338);
			this.btnSetAlarm.Name = "btnSetAlarm";
			this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
			this.btnSetAlarm.TabIndex = 126;
			this.btnSetAlarm.Text = "Set Alarm Configurations";
			this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
			//
			// lbLowLimit
			//
			this.lbLowLimit.Location = new System.Drawing.Point(306, 5);
			this.lbLowLimit.Name = "lbLowLimit";
			this.lbLowLimit.Size = new System.Drawing.Size(77, 20);
			this.lbLowLimit.Text = "Low Limit";
			//
			// lbAlarmMode
			//
			this.lbAlarmMode.Location = new System.Drawing.Point(193, 5);
			this.lbAlarmMode.Name = "lbAlarmMode";
			this.lbAlarmMode.Size = new System.Drawing.Size(107, 20);
			this.lbAlarmMode.Text = "Alarm Mode";
			this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// lbHighLimit
			//
			this.lbHighLimit.Location = new System.Drawing.Point(392, 5);
			this.lbHighLimit.Name = "lbHighLimit";
			this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
			this.lbHighLimit.Text = "High Limit";
			//
			// tbDO
			//
			this.tbDO.Controls.Add(this.panelDO);
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(1016, 408);
			this.tbDO.Text = "DO";
			//
			// panelDO
			//
			this.panelDO.Controls.Add(this.cKDO3);
			this.panelDO.Controls.Add(this.lbDO3);
			this.panelDO.Controls.Add(this.cKDO2);
			this.panelDO.Controls.Add(this.lbDO2);
			this.panelDO.Controls.Add(this.cKDO1);
			this.panelDO.Controls.Add(this.lbDO1);
			this.panelDO.Controls.Add(this.cKDO0);
			this.panelDO.Controls.Add(this.lbDO0);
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
			this.cKDO3.Location = new System.Drawing.Point(75, 74);
			this.cKDO3.Name = "cKDO3";
			this.cKDO3.Size = new System.Drawing.Size(26, 22);
			this.cKDO3.TabIndex = 100;
			this.cKDO3.Tag = "3";
			this.cKDO3.Click += new System.EventHandler(this.WriteDOBit);
			//
			// lbDO3
			//
			this.lbDO3.Location = new System.Drawing.Point(19, 77);
			this.lbDO3.Name = "lbDO3";
			this.lbDO3.Size = new System.Drawing.Size(37, 22);
			this.lbDO3.Text = "DO 3";
			//
			// cKDO2
			//
			this.cKDO2.Location = new System.Drawing.Point(75, 52);
			this.cKDO2.Name = "cKDO2";
			this.cKDO2.Size = new System.Drawing.Size(26, 22);
			this.cKDO2.TabIndex = 99;
			this.cKDO2.Tag = "2";
			this.cKDO2.Click += new System.EventHandler(this.WriteDOBit);
			//
			// lbDO2
			//
			this.lbDO2.Location = new System.Drawing.Point(19, 55);
			this.lbDO2.Name = "lbDO2";
			this.lbDO2.Size = new System.Drawing.Size(37, 22);
			this.lbDO2.Text = "DO 2";
			//
			// cKDO1
			//
			this.cKDO1.Location = new System.Drawing.Point(75, 30);
			this.cKDO1.Name = "cKDO1";
			this.cKDO1.Size = new System.Drawing.Size(26, 22);
			this.cKDO1.TabIndex = 98;
			this.cKDO1.Tag = "1";
			this.cKDO1.Click += new System.EventHandler(this.WriteDOBit);
			//
			// lbDO1
			//
			this.lbDO1.Location = new System.Drawing.Point(19, 33);
			this.lbDO1.Name = "lbDO1";
			this.lbDO1.Size = new System.Drawing.Size(37, 22);
			this.lbDO1.Text = "DO 1";
			//
			// cKDO0
			//
			this.cKDO0.Location = new System.Drawing.Point(75, 8);
			this.cKDO0.Name = "cKDO0";
			this.cKDO0.Size = new System.Drawing.Size(26, 22);
			this.cKDO0.TabIndex = 97;
			this.cKDO0.Tag = "0";
			this.cKDO0.Click += new System.EventHandler(this.WriteDOBit);
			//
			// lbDO0
			//
			this.lbDO0.Location = new System.Drawing.Point(19, 11);
			this.lbDO0.Name = "lbDO0";
			this.lbDO0.Size = new System.Drawing.Size(37, 22);
			this.lbDO0.Text = "DO 0";
			//
			// rdo_SA
			//
			this.rdo_SA.Location = new System.Drawing.Point(228, 203);
			this.rdo_SA.Name = "rdo_SA";
			this.rdo_SA.Size = new System.Drawing.Size(165, 23);
			this.rdo_SA.TabIndex = 79;
			this.rdo_SA.Text = "Read Safe Value";
			//
			// rdo_PO
			//
			this.rdo_PO.Location = new System.Drawing.Point(230, 185);
			this.rdo_PO.Name = "rdo_PO";
			this.rdo_PO.Size = new System.Drawing.Size(165, 19);
			this.rdo_PO.TabIndex = 78;
			this.rdo_PO.Text = "Read Power On Value";
			//
			// rdo_DO
			//
			this.rdo_DO.Checked = true;
			this.rdo_DO.Location = new System.Drawing.Point(230, 164);
			this.rdo_DO.Name = "rdo_DO";
			this.rdo_DO.Size = new System.Drawing.Size(84, 20);
			this.rdo_DO.TabIndex = 77;
			this.rdo_DO.Text = "Read DO";
			//
			// btnSafeValue
			//
			this.btnSafeValue.Location = new System.Drawing.Point(19, 200);
			this.btnSafeValue.Name = "btnSafeValue";
			this.btnSafeValue.Size = new System.Drawing.Size(162, 26);
			this.btnSafeValue.TabIndex = 76;
			this.btnSafeValue.Text = "Set [Safe Value]";
			this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
			//
			// btnPowerOn
			//
			this.btnPowerOn.Location = new System.Drawing.Point(19, 164);
			this.btnPowerOn.Name = "btnPowerOn";
			this.btnPowerOn.Size = new System.Drawing.Size(162, 26);
			this.btnPowerOn.TabIndex = 75;
			this.btnPowerOn.Text = "Set [Power On Value]";
			this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
			//
			// tbWDT
			//
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(1016, 408);
			this.tbWDT.Text = "Host WDT";
			//
			// tbBaseline
			//
			this.tbBaseline.Controls.Add(this.panelSys);
			this.tbBaseline.Controls.Add(this.btnEdit);
			this.tbBaseline.Location = new System.Drawing.Point(4, 25);
			this.tbBaseline.Name = "tbBaseline";
			this.tbBaseline.Size = new System.Drawing.Size(1016, 408);
			this.tbBaseline.Text = "CO2 Baseline Correction";
			//
			// panelSys
			//
			this.panelSys.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panelSys.Controls.Add(this.lbLCD);
			this.panelSys.Controls.Add(this.ckBaseLine);
			this.panelSys.Controls.Add(this.lbBackLigh);
			this.panelSys.Controls.Add(this.txtBackLight);
			this.panelSys.Controls.Add(this.trkBackLight);
			this.panelSys.Location = new System.Drawing.Point(112, 35);
			this.panelSys.Name = "panelSys";
			this.panelSys.Size = new System.Drawing.Size(647, 278);
			//
			// lbLCD
			//
			this.lbLCD.Location = new System.Drawing.Point(25, 65);
			this.lbLCD.Name = "lbLCD";
			this.lbLCD.Size = new System.Drawing.Size(110, 19);
			this.lbLCD.Text = "LCD Back Light";
			//
			// ckBaseLine
			//
			this.ckBaseLine.Location = new System.Drawing.Point(17, 6);
			this.ckBaseLine.Name = "ckBaseLine";
			this.ckBaseLine.Size = new System.Drawing.Size(357, 21);
			this.ckBaseLine.TabIndex = 124;
			this.ckBaseLine.Text = "Automatic baseline correction for CO2 measurement";
			//
			// lbBackLigh
			//
			this.lbBackLigh.Location = new System.Drawing.Point(254, 70);
			this.lbBackLigh.Name = "lbBackLigh";
			this.lbBackLigh.Size = new System.Drawing.Size(51, 19);
			this.lbBackLigh.Text = "0~255";
			//
			// txtBackLight
			//
			this.txtBackLight.Location = new System.Drawing.Point(162, 66);
			this.txtBackLight.Name = "txtBackLight";
			this.txtBackLight.Size = new System.Drawing.Size(75, 23);
			this.txtBackLight.TabIndex = 123;
			this.txtBackLight.Text = "255";
			this.txtBackLight.TextChanged += new System.EventHandler(this.txtBackLight_TextChanged);
			//
			// trkBackLight
			//
			this.trkBackLight.Location = new System.Drawing.Point(17, 88);
			this.trkBackLight.Maximum = 255;
			this.trkBackLight.Name = "trkBackLight";
			this.trkBackLight.Size = new System.Drawing.Size(591, 48);
			this.trkBackLight.TabIndex = 122;
			this.trkBackLight.ValueChanged += new System.EventHandler(this.trkBackLight_ValueChanged);
			//
			// btnEdit
			//
			this.btnEdit.Location = new System.Drawing.Point(802, 310);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(89, 42);
			this.btnEdit.TabIndex = 176;
			this.btnEdit.Text = "Apply";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			//
			// tbLogger
			//
			this.tbLogger.Location = new System.Drawing.Point(4, 25);
			this.tbLogger.Name = "tbLogger";
			this.tbLogger.Size = new System.Drawing.Size(1016, 408);
			this.tbLogger.Text = "Logger Configuration";
			//
			// tbSummary
			//
			this.tbSummary.Controls.Add(this.btnCmdConfig);
			this.tbSummary.Controls.Add(this.btnRefresh);
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(1016, 408);
			this.tbSummary.Text = "Summary";
			//
			// btnCmdConfig
			//
			this.btnCmdConfig.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnCmdConfig.Location = new System.Drawing.Point(123, 411);
			this.btnCmdConfig.Name = "btnCmdConfig";
			this.btnCmdConfig.Size = new System.Drawing.Size(238, 27);
			this.btnCmdConfig.TabIndex = 147;
			this.btnCmdConfig.Text = "save to path\\cmd_config\\";
			this.btnCmdConfig.Click += new System.EventHandler(this.btnCmdConfig_Click);
			//
			// btnRefresh
			//
			this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnRefresh.Location = new System.Drawing.Point(0, 410);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(91, 28);
			this.btnRefresh.TabIndex = 144;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			//
			// tbEvent
			//
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(1016, 408);
			this.tbEvent.Text = "Commands Log";
			//
			// tbAbout
			//
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(1016, 408);
			this.tbAbout.Text = "About";
			//
			// lstAbout
			//
			this.lstAbout.Location = new System.Drawing.Point(11, 8);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(957, 354);
			this.lstAbout.TabIndex = 0;
			//
			// lbAlmBuzzer
			//
			this.lbAlmBuzzer.Location = new System.Drawing.Point(15, 61);
			this.lbAlmBuzzer.Name = "lbAlmBuzzer";
			this.lbAlmBuzzer.Size = new System.Drawing.Size(151, 19);
			//
			// lbSec
			//
			this.lbSec.Location = new System.Drawing.Point(384, 63);
			this.lbSec.Name = "lbSec";
			this.lbSec.Size = new System.Drawing.Size(79, 19);
			//
			// statusBar
			//
			this.statusBar.Location = new System.Drawing.Point(0, 489);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(1029, 24);
			//
			// timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// btnExit
			//
			this.btnExit.Location = new System.Drawing.Point(7, 449);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(126, 28);
			this.btnExit.TabIndex = 205;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			//
			// tmrRefresh
			//
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			//
			// frmDLW12xx
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1029, 513);
			this.Controls.Add(this.tabAI);
			this.Controls.Add(this.lbAlmBuzzer);
			this.Controls.Add(this.lbSec);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.statusBar);
			this.Name = "frmDLW12xx";
			this.Text = "frmDLW12xx";
			this.Load += new System.EventHandler(this.frmDLW12xx_Load);
			this.Activated += new System.EventHandler(this.frmDLW12xx_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDLW12xx_Closing);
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
			this.tbBaseline.ResumeLayout(false);
			this.panelSys.ResumeLayout(false);
			this.tbSummary.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
