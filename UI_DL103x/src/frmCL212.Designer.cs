namespace LANNOTRA
{
    #region [Using definition] ...
    using		System;
    using		System.Drawing;
    using		System.ComponentModel;
    using		System.Windows.Forms;
    using		System.IO.Ports;
    using		System.Threading;

    #endregion
    /// <summary>
    /// Summary description for frmCL212.
    /// </summary>
    public partial class frmCL212 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds every page and control; the Clear Latch buttons pass their Tag as the channel
        /// name to shared handlers.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCL212));
            this.tbDO = new System.Windows.Forms.TabPage();
            this.panelDO = new System.Windows.Forms.Panel();
            this.cKDO = new System.Windows.Forms.CheckBox();
            this.lbDO = new System.Windows.Forms.Label();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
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
            this.lbHAlarmPM = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCO = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCO2 = new System.Windows.Forms.PictureBox();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.lbLAlm = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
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
            this.picPM = new System.Windows.Forms.PictureBox();
            this.lbPM25 = new System.Windows.Forms.Label();
            this.txtAIPM = new System.Windows.Forms.TextBox();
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
            this.ckHTemF = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboModeTempF = new System.Windows.Forms.ComboBox();
            this.ckHDewF = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cboModeDewF = new System.Windows.Forms.ComboBox();
            this.ckHDewC = new System.Windows.Forms.CheckBox();
            this.ckHTemC = new System.Windows.Forms.CheckBox();
            this.ckHHum = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtLLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeDewC = new System.Windows.Forms.ComboBox();
            this.cboModeHumid = new System.Windows.Forms.ComboBox();
            this.txtHLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeTempC = new System.Windows.Forms.ComboBox();
            this.lbCO2MaxRange = new System.Windows.Forms.Label();
            this.lbCOMaxRange = new System.Windows.Forms.Label();
            this.lbPM25MaxRange = new System.Windows.Forms.Label();
            this.cboBuzzerMode = new System.Windows.Forms.ComboBox();
            this.lbTimeSec = new System.Windows.Forms.Label();
            this.txtBuzzerTime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ckHCO = new System.Windows.Forms.CheckBox();
            this.lbCOppm = new System.Windows.Forms.Label();
            this.cboModeCO = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO = new System.Windows.Forms.TextBox();
            this.ckHCO2 = new System.Windows.Forms.CheckBox();
            this.ckHPM = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lbCO2ppm = new System.Windows.Forms.Label();
            this.lbPM25Alarm = new System.Windows.Forms.Label();
            this.cboModeCO2 = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO2 = new System.Windows.Forms.TextBox();
            this.cboModePM = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM = new System.Windows.Forms.TextBox();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.lbLowLimit = new System.Windows.Forms.Label();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.ckBaseLine = new System.Windows.Forms.CheckBox();
            this.lbAlmBuzzer = new System.Windows.Forms.Label();
            this.txtBuzzer = new System.Windows.Forms.TextBox();
            this.lbSec = new System.Windows.Forms.Label();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(998, 395);
            this.tbDO.Text = "DO";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.cKDO);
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
            // cKDO
            // 
            this.cKDO.Location = new System.Drawing.Point(75, 16);
            this.cKDO.Name = "cKDO";
            this.cKDO.Size = new System.Drawing.Size(26, 22);
            this.cKDO.TabIndex = 83;
            this.cKDO.CheckStateChanged += new System.EventHandler(cKDO_CheckStateChanged);
            // 
            // lbDO
            // 
            this.lbDO.Location = new System.Drawing.Point(19, 16);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(37, 22);
            this.lbDO.Text = "DO";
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
            this.btnSafeValue.Click += new System.EventHandler(btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(19, 164);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(162, 26);
            this.btnPowerOn.TabIndex = 75;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(btnPowerOn_Click);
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
            this.tabAI.Location = new System.Drawing.Point(8, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(1006, 424);
            this.tabAI.TabIndex = 132;
            this.tabAI.SelectedIndexChanged += new System.EventHandler(tabAI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(998, 395);
            this.tbConfiguration.Text = "Configuration";
            this.tbConfiguration.Click += new System.EventHandler(tbConfiguration_Click);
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
            this.tbAI.Size = new System.Drawing.Size(998, 395);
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
            this.panel2.Location = new System.Drawing.Point(0, 138);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(885, 175);
            // 
            // lbHAlarmDewF
            // 
            this.lbHAlarmDewF.Location = new System.Drawing.Point(598, 147);
            this.lbHAlarmDewF.Name = "lbHAlarmDewF";
            this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmDewC
            // 
            this.lbHAlarmDewC.Location = new System.Drawing.Point(598, 122);
            this.lbHAlarmDewC.Name = "lbHAlarmDewC";
            this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempF
            // 
            this.lbHAlarmTempF.Location = new System.Drawing.Point(598, 98);
            this.lbHAlarmTempF.Name = "lbHAlarmTempF";
            this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(598, 72);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmHumid
            // 
            this.lbHAlarmHumid.Location = new System.Drawing.Point(598, 47);
            this.lbHAlarmHumid.Name = "lbHAlarmHumid";
            this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmHumid
            // 
            this.lbLAlarmHumid.Location = new System.Drawing.Point(452, 47);
            this.lbLAlarmHumid.Name = "lbLAlarmHumid";
            this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempF
            // 
            this.lbLAlarmTempF.Location = new System.Drawing.Point(452, 98);
            this.lbLAlarmTempF.Name = "lbLAlarmTempF";
            this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewF
            // 
            this.lbLAlarmDewF.Location = new System.Drawing.Point(452, 147);
            this.lbLAlarmDewF.Name = "lbLAlarmDewF";
            this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempC
            // 
            this.lbLAlarmTempC.Location = new System.Drawing.Point(452, 72);
            this.lbLAlarmTempC.Name = "lbLAlarmTempC";
            this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewC
            // 
            this.lbLAlarmDewC.Location = new System.Drawing.Point(452, 122);
            this.lbLAlarmDewC.Name = "lbLAlarmDewC";
            this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 19);
            this.label1.Text = "Dew Point Temperature";
            // 
            // btnLClearHumid
            // 
            this.btnLClearHumid.Location = new System.Drawing.Point(475, 45);
            this.btnLClearHumid.Name = "btnLClearHumid";
            this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnLClearHumid.TabIndex = 182;
            this.btnLClearHumid.Tag = "Humidity";
            this.btnLClearHumid.Text = "Clear Latch";
            this.btnLClearHumid.Click += new System.EventHandler(Clear_Low_Latch);
            // 
            // txtAIDewF
            // 
            this.txtAIDewF.Location = new System.Drawing.Point(213, 145);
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
            this.txtAITempF.Location = new System.Drawing.Point(213, 95);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(99, 23);
            this.txtAITempF.TabIndex = 285;
            // 
            // btnHClearHumid
            // 
            this.btnHClearHumid.Location = new System.Drawing.Point(621, 45);
            this.btnHClearHumid.Name = "btnHClearHumid";
            this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHumid.TabIndex = 154;
            this.btnHClearHumid.Tag = "Humidity";
            this.btnHClearHumid.Text = "Clear Latch";
            this.btnHClearHumid.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // btnLClearDewC
            // 
            this.btnLClearDewC.Location = new System.Drawing.Point(475, 120);
            this.btnLClearDewC.Name = "btnLClearDewC";
            this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewC.TabIndex = 183;
            this.btnLClearDewC.Tag = "DewC";
            this.btnLClearDewC.Text = "Clear Latch";
            this.btnLClearDewC.Click += new System.EventHandler(Clear_Low_Latch);
            // 
            // btnLClearDewF
            // 
            this.btnLClearDewF.Location = new System.Drawing.Point(475, 145);
            this.btnLClearDewF.Name = "btnLClearDewF";
            this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewF.TabIndex = 281;
            this.btnLClearDewF.Tag = "DewF";
            this.btnLClearDewF.Text = "Clear Latch";
            this.btnLClearDewF.Click += new System.EventHandler(Clear_Low_Latch);
            // 
            // btnHClearDewF
            // 
            this.btnHClearDewF.Location = new System.Drawing.Point(621, 145);
            this.btnHClearDewF.Name = "btnHClearDewF";
            this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewF.TabIndex = 280;
            this.btnHClearDewF.Tag = "DewF";
            this.btnHClearDewF.Text = "Clear Latch";
            this.btnHClearDewF.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // btnHClearDewC
            // 
            this.btnHClearDewC.Location = new System.Drawing.Point(621, 120);
            this.btnHClearDewC.Name = "btnHClearDewC";
            this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewC.TabIndex = 155;
            this.btnHClearDewC.Tag = "DewC";
            this.btnHClearDewC.Text = "Clear Latch";
            this.btnHClearDewC.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // btnLClearTempF
            // 
            this.btnLClearTempF.Location = new System.Drawing.Point(475, 95);
            this.btnLClearTempF.Name = "btnLClearTempF";
            this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempF.TabIndex = 275;
            this.btnLClearTempF.Tag = "TemperatureF";
            this.btnLClearTempF.Text = "Clear Latch";
            this.btnLClearTempF.Click += new System.EventHandler(Clear_Low_Latch);
            // 
            // btnHClearTempF
            // 
            this.btnHClearTempF.Location = new System.Drawing.Point(621, 95);
            this.btnHClearTempF.Name = "btnHClearTempF";
            this.btnHClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempF.TabIndex = 274;
            this.btnHClearTempF.Tag = "TemperatureF";
            this.btnHClearTempF.Text = "Clear Latch";
            this.btnHClearTempF.Click += new System.EventHandler(Clear_High_Latch);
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
            this.panel3.Location = new System.Drawing.Point(314, 0);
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
            this.btnHumidityUp.Location = new System.Drawing.Point(10, 45);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click += new System.EventHandler(btnHumidityUp_Click);
            // 
            // btnHumidityDown
            // 
            this.btnHumidityDown.Location = new System.Drawing.Point(31, 45);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click += new System.EventHandler(btnHumidityDown_Click);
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
            this.btnTemperatureUp.Click += new System.EventHandler(btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Location = new System.Drawing.Point(31, 70);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click += new System.EventHandler(btnTemperatureDown_Click);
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
            this.picDT.Location = new System.Drawing.Point(189, 122);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 20);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(189, 145);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnLClearTempC
            // 
            this.btnLClearTempC.Location = new System.Drawing.Point(475, 70);
            this.btnLClearTempC.Name = "btnLClearTempC";
            this.btnLClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempC.TabIndex = 181;
            this.btnLClearTempC.Tag = "TemperatureC";
            this.btnLClearTempC.Text = "Clear Latch";
            this.btnLClearTempC.Click += new System.EventHandler(Clear_Low_Latch);
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(189, 70);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(10, 120);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(170, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // txtAIDewC
            // 
            this.txtAIDewC.Location = new System.Drawing.Point(213, 120);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewC.TabIndex = 8;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(189, 95);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(213, 45);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(213, 70);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(99, 23);
            this.txtAITempC.TabIndex = 227;
            // 
            // btnHClearTempC
            // 
            this.btnHClearTempC.Location = new System.Drawing.Point(621, 70);
            this.btnHClearTempC.Name = "btnHClearTempC";
            this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempC.TabIndex = 153;
            this.btnHClearTempC.Tag = "TemperatureC";
            this.btnHClearTempC.Text = "Clear Latch";
            this.btnHClearTempC.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbHAlarmPM);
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
            this.panel1.Controls.Add(this.picPM);
            this.panel1.Controls.Add(this.lbPM25);
            this.panel1.Controls.Add(this.txtAIPM);
            this.panel1.Controls.Add(this.btnHClearPM);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(885, 130);
            // 
            // lbHAlarmPM
            // 
            this.lbHAlarmPM.Location = new System.Drawing.Point(598, 48);
            this.lbHAlarmPM.Name = "lbHAlarmPM";
            this.lbHAlarmPM.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCO
            // 
            this.lbHAlarmCO.Location = new System.Drawing.Point(598, 73);
            this.lbHAlarmCO.Name = "lbHAlarmCO";
            this.lbHAlarmCO.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCO2
            // 
            this.lbHAlarmCO2.Location = new System.Drawing.Point(598, 98);
            this.lbHAlarmCO2.Name = "lbHAlarmCO2";
            this.lbHAlarmCO2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(599, 5);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(87, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // lbLAlm
            // 
            this.lbLAlm.Location = new System.Drawing.Point(454, 5);
            this.lbLAlm.Name = "lbLAlm";
            this.lbLAlm.Size = new System.Drawing.Size(85, 19);
            this.lbLAlm.Text = "Low Alarm ";
            // 
            // panel4
            // 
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
            this.panel4.Location = new System.Drawing.Point(314, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(119, 129);
            // 
            // lbDegree
            // 
            this.lbDegree.Location = new System.Drawing.Point(9, 1);
            this.lbDegree.Name = "lbDegree";
            this.lbDegree.Size = new System.Drawing.Size(108, 19);
            this.lbDegree.Text = "Degree of offset";
            // 
            // btnPM_Up_Offset
            // 
            this.btnPM_Up_Offset.Location = new System.Drawing.Point(10, 46);
            this.btnPM_Up_Offset.Name = "btnPM_Up_Offset";
            this.btnPM_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Up_Offset.TabIndex = 203;
            this.btnPM_Up_Offset.Tag = "0";
            this.btnPM_Up_Offset.Text = "+";
            this.btnPM_Up_Offset.Click += new System.EventHandler(SetPMOffset);
            // 
            // btnPM_Down_Offset
            // 
            this.btnPM_Down_Offset.Location = new System.Drawing.Point(31, 46);
            this.btnPM_Down_Offset.Name = "btnPM_Down_Offset";
            this.btnPM_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Down_Offset.TabIndex = 204;
            this.btnPM_Down_Offset.Tag = "1";
            this.btnPM_Down_Offset.Text = "-";
            this.btnPM_Down_Offset.Click += new System.EventHandler(SetPMOffset);
            // 
            // txtPMOffset
            // 
            this.txtPMOffset.Location = new System.Drawing.Point(52, 46);
            this.txtPMOffset.Name = "txtPMOffset";
            this.txtPMOffset.Size = new System.Drawing.Size(59, 23);
            this.txtPMOffset.TabIndex = 205;
            // 
            // btnCO_Up_Offset
            // 
            this.btnCO_Up_Offset.Location = new System.Drawing.Point(10, 70);
            this.btnCO_Up_Offset.Name = "btnCO_Up_Offset";
            this.btnCO_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Up_Offset.TabIndex = 206;
            this.btnCO_Up_Offset.Tag = "0";
            this.btnCO_Up_Offset.Text = "+";
            this.btnCO_Up_Offset.Click += new System.EventHandler(SetCOOffset);
            // 
            // btnCO2_Up_Offset
            // 
            this.btnCO2_Up_Offset.Location = new System.Drawing.Point(10, 95);
            this.btnCO2_Up_Offset.Name = "btnCO2_Up_Offset";
            this.btnCO2_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Up_Offset.TabIndex = 206;
            this.btnCO2_Up_Offset.Tag = "0";
            this.btnCO2_Up_Offset.Text = "+";
            this.btnCO2_Up_Offset.Click += new System.EventHandler(SetCO2Offset);
            // 
            // btnCO_Down_Offset
            // 
            this.btnCO_Down_Offset.Location = new System.Drawing.Point(31, 70);
            this.btnCO_Down_Offset.Name = "btnCO_Down_Offset";
            this.btnCO_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Down_Offset.TabIndex = 207;
            this.btnCO_Down_Offset.Tag = "1";
            this.btnCO_Down_Offset.Text = "-";
            this.btnCO_Down_Offset.Click += new System.EventHandler(SetCOOffset);
            // 
            // btnCO2_Down_Offset
            // 
            this.btnCO2_Down_Offset.Location = new System.Drawing.Point(31, 95);
            this.btnCO2_Down_Offset.Name = "btnCO2_Down_Offset";
            this.btnCO2_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Down_Offset.TabIndex = 207;
            this.btnCO2_Down_Offset.Tag = "1";
            this.btnCO2_Down_Offset.Text = "-";
            this.btnCO2_Down_Offset.Click += new System.EventHandler(SetCO2Offset);
            // 
            // txtCOOffset
            // 
            this.txtCOOffset.Location = new System.Drawing.Point(52, 70);
            this.txtCOOffset.Name = "txtCOOffset";
            this.txtCOOffset.Size = new System.Drawing.Size(59, 23);
            this.txtCOOffset.TabIndex = 208;
            // 
            // txtCO2Offset
            // 
            this.txtCO2Offset.Location = new System.Drawing.Point(52, 95);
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
            this.btnHClearCO.Location = new System.Drawing.Point(621, 70);
            this.btnHClearCO.Name = "btnHClearCO";
            this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO.TabIndex = 156;
            this.btnHClearCO.Tag = "CO";
            this.btnHClearCO.Text = "Clear Latch";
            this.btnHClearCO.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // btnHClearCO2
            // 
            this.btnHClearCO2.Location = new System.Drawing.Point(621, 95);
            this.btnHClearCO2.Name = "btnHClearCO2";
            this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO2.TabIndex = 156;
            this.btnHClearCO2.Tag = "CO2";
            this.btnHClearCO2.Text = "Clear Latch";
            this.btnHClearCO2.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // lbCO
            // 
            this.lbCO.Location = new System.Drawing.Point(10, 70);
            this.lbCO.Name = "lbCO";
            this.lbCO.Size = new System.Drawing.Size(78, 19);
            this.lbCO.Text = "CO (ppm)";
            // 
            // txtAICO
            // 
            this.txtAICO.Location = new System.Drawing.Point(213, 70);
            this.txtAICO.Name = "txtAICO";
            this.txtAICO.Size = new System.Drawing.Size(99, 23);
            this.txtAICO.TabIndex = 119;
            // 
            // lbCO2
            // 
            this.lbCO2.Location = new System.Drawing.Point(10, 95);
            this.lbCO2.Name = "lbCO2";
            this.lbCO2.Size = new System.Drawing.Size(94, 19);
            this.lbCO2.Text = "CO2 (ppm)";
            // 
            // txtAICO2
            // 
            this.txtAICO2.Location = new System.Drawing.Point(213, 95);
            this.txtAICO2.Name = "txtAICO2";
            this.txtAICO2.Size = new System.Drawing.Size(99, 23);
            this.txtAICO2.TabIndex = 119;
            // 
            // picPM
            // 
            this.picPM.Image = ((System.Drawing.Image)(resources.GetObject("picPM.Image")));
            this.picPM.Location = new System.Drawing.Point(66, 45);
            this.picPM.Name = "picPM";
            this.picPM.Size = new System.Drawing.Size(33, 23);
            this.picPM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM25
            // 
            this.lbPM25.Location = new System.Drawing.Point(10, 45);
            this.lbPM25.Name = "lbPM25";
            this.lbPM25.Size = new System.Drawing.Size(50, 19);
            this.lbPM25.Text = "PM2.5 ";
            // 
            // txtAIPM
            // 
            this.txtAIPM.Location = new System.Drawing.Point(213, 45);
            this.txtAIPM.Name = "txtAIPM";
            this.txtAIPM.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM.TabIndex = 82;
            // 
            // btnHClearPM
            // 
            this.btnHClearPM.Location = new System.Drawing.Point(621, 46);
            this.btnHClearPM.Name = "btnHClearPM";
            this.btnHClearPM.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM.TabIndex = 152;
            this.btnHClearPM.Tag = "PM";
            this.btnHClearPM.Text = "Clear Latch";
            this.btnHClearPM.Click += new System.EventHandler(Clear_High_Latch);
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.txtHLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitTempC);
            this.tbAlarm.Controls.Add(this.txtHLimitTempC);
            this.tbAlarm.Controls.Add(this.ckHTemF);
            this.tbAlarm.Controls.Add(this.label10);
            this.tbAlarm.Controls.Add(this.cboModeTempF);
            this.tbAlarm.Controls.Add(this.ckHDewF);
            this.tbAlarm.Controls.Add(this.label9);
            this.tbAlarm.Controls.Add(this.cboModeDewF);
            this.tbAlarm.Controls.Add(this.ckHDewC);
            this.tbAlarm.Controls.Add(this.ckHTemC);
            this.tbAlarm.Controls.Add(this.ckHHum);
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
            this.tbAlarm.Controls.Add(this.lbPM25MaxRange);
            this.tbAlarm.Controls.Add(this.cboBuzzerMode);
            this.tbAlarm.Controls.Add(this.lbTimeSec);
            this.tbAlarm.Controls.Add(this.txtBuzzerTime);
            this.tbAlarm.Controls.Add(this.label4);
            this.tbAlarm.Controls.Add(this.ckHCO);
            this.tbAlarm.Controls.Add(this.lbCOppm);
            this.tbAlarm.Controls.Add(this.cboModeCO);
            this.tbAlarm.Controls.Add(this.txtHLimitCO);
            this.tbAlarm.Controls.Add(this.ckHCO2);
            this.tbAlarm.Controls.Add(this.ckHPM);
            this.tbAlarm.Controls.Add(this.label3);
            this.tbAlarm.Controls.Add(this.pictureBox3);
            this.tbAlarm.Controls.Add(this.lbCO2ppm);
            this.tbAlarm.Controls.Add(this.lbPM25Alarm);
            this.tbAlarm.Controls.Add(this.cboModeCO2);
            this.tbAlarm.Controls.Add(this.txtHLimitCO2);
            this.tbAlarm.Controls.Add(this.cboModePM);
            this.tbAlarm.Controls.Add(this.txtHLimitPM);
            this.tbAlarm.Controls.Add(this.btnSetAlarm);
            this.tbAlarm.Controls.Add(this.lbLowLimit);
            this.tbAlarm.Controls.Add(this.lbAlarmMode);
            this.tbAlarm.Controls.Add(this.lbHighLimit);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(998, 395);
            this.tbAlarm.Text = "Alarm";
            // 
            // txtHLimitDewF
            // 
            this.txtHLimitDewF.Location = new System.Drawing.Point(398, 228);
            this.txtHLimitDewF.Name = "txtHLimitDewF";
            this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewF.TabIndex = 519;
            this.txtHLimitDewF.Tag = "HiDF";
            this.txtHLimitDewF.TextChanged += new System.EventHandler(TempFToC);
            // 
            // txtLLimitDewF
            // 
            this.txtLLimitDewF.Location = new System.Drawing.Point(310, 228);
            this.txtLLimitDewF.Name = "txtLLimitDewF";
            this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewF.TabIndex = 518;
            this.txtLLimitDewF.Tag = "LoDF";
            this.txtLLimitDewF.TextChanged += new System.EventHandler(TempFToC);
            // 
            // txtLLimitTempF
            // 
            this.txtLLimitTempF.Location = new System.Drawing.Point(310, 176);
            this.txtLLimitTempF.Name = "txtLLimitTempF";
            this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempF.TabIndex = 517;
            this.txtLLimitTempF.Tag = "LoTF";
            this.txtLLimitTempF.TextChanged += new System.EventHandler(TempFToC);
            // 
            // txtHLimitTempF
            // 
            this.txtHLimitTempF.Location = new System.Drawing.Point(398, 176);
            this.txtHLimitTempF.Name = "txtHLimitTempF";
            this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempF.TabIndex = 516;
            this.txtHLimitTempF.Tag = "HiTF";
            this.txtHLimitTempF.TextChanged += new System.EventHandler(TempFToC);
            // 
            // txtHLimitDewC
            // 
            this.txtHLimitDewC.Location = new System.Drawing.Point(398, 202);
            this.txtHLimitDewC.Name = "txtHLimitDewC";
            this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewC.TabIndex = 515;
            this.txtHLimitDewC.Tag = "HiDC";
            this.txtHLimitDewC.TextChanged += new System.EventHandler(TempCToF);
            // 
            // txtLLimitDewC
            // 
            this.txtLLimitDewC.Location = new System.Drawing.Point(310, 202);
            this.txtLLimitDewC.Name = "txtLLimitDewC";
            this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewC.TabIndex = 514;
            this.txtLLimitDewC.Tag = "LoDC";
            this.txtLLimitDewC.TextChanged += new System.EventHandler(TempCToF);
            // 
            // txtLLimitTempC
            // 
            this.txtLLimitTempC.Location = new System.Drawing.Point(310, 150);
            this.txtLLimitTempC.Name = "txtLLimitTempC";
            this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempC.TabIndex = 513;
            this.txtLLimitTempC.Tag = "LoTC";
            this.txtLLimitTempC.TextChanged += new System.EventHandler(TempCToF);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(398, 150);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 512;
            this.txtHLimitTempC.Tag = "HiTC";
            this.txtHLimitTempC.TextChanged += new System.EventHandler(TempCToF);
            // 
            // ckHTemF
            // 
            this.ckHTemF.Location = new System.Drawing.Point(674, 176);
            this.ckHTemF.Name = "ckHTemF";
            this.ckHTemF.Size = new System.Drawing.Size(25, 17);
            this.ckHTemF.TabIndex = 511;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 19);
            this.label10.Text = "Temperature (F)";
            // 
            // cboModeTempF
            // 
            this.cboModeTempF.Items.Add("Disable");
            this.cboModeTempF.Items.Add("Momentary");
            this.cboModeTempF.Items.Add("Latch");
            this.cboModeTempF.Location = new System.Drawing.Point(215, 176);
            this.cboModeTempF.Name = "cboModeTempF";
            this.cboModeTempF.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempF.TabIndex = 510;
            this.cboModeTempF.SelectedIndexChanged += new System.EventHandler(cboModeTempF_SelectedIndexChanged);
            // 
            // ckHDewF
            // 
            this.ckHDewF.Location = new System.Drawing.Point(674, 228);
            this.ckHDewF.Name = "ckHDewF";
            this.ckHDewF.Size = new System.Drawing.Size(25, 17);
            this.ckHDewF.TabIndex = 509;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 228);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(180, 19);
            this.label9.Text = "Dew Point Temperature (F)";
            // 
            // cboModeDewF
            // 
            this.cboModeDewF.Items.Add("Disable");
            this.cboModeDewF.Items.Add("Momentary");
            this.cboModeDewF.Items.Add("Latch");
            this.cboModeDewF.Location = new System.Drawing.Point(215, 228);
            this.cboModeDewF.Name = "cboModeDewF";
            this.cboModeDewF.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewF.TabIndex = 508;
            this.cboModeDewF.SelectedIndexChanged += new System.EventHandler(cboModeDewF_SelectedIndexChanged);
            // 
            // ckHDewC
            // 
            this.ckHDewC.Location = new System.Drawing.Point(674, 202);
            this.ckHDewC.Name = "ckHDewC";
            this.ckHDewC.Size = new System.Drawing.Size(25, 17);
            this.ckHDewC.TabIndex = 507;
            // 
            // ckHTemC
            // 
            this.ckHTemC.Location = new System.Drawing.Point(674, 150);
            this.ckHTemC.Name = "ckHTemC";
            this.ckHTemC.Size = new System.Drawing.Size(25, 17);
            this.ckHTemC.TabIndex = 506;
            // 
            // ckHHum
            // 
            this.ckHHum.Location = new System.Drawing.Point(674, 124);
            this.ckHHum.Name = "ckHHum";
            this.ckHHum.Size = new System.Drawing.Size(25, 17);
            this.ckHHum.TabIndex = 505;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 124);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(107, 19);
            this.label13.Text = "Humidity (%)";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 202);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(180, 19);
            this.label14.Text = "Dew Point Temperature (C)";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 150);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(136, 19);
            this.label15.Text = "Temperature (C)";
            // 
            // txtLLimitHumid
            // 
            this.txtLLimitHumid.Location = new System.Drawing.Point(310, 124);
            this.txtLLimitHumid.Name = "txtLLimitHumid";
            this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitHumid.TabIndex = 504;
            // 
            // cboModeDewC
            // 
            this.cboModeDewC.Items.Add("Disable");
            this.cboModeDewC.Items.Add("Momentary");
            this.cboModeDewC.Items.Add("Latch");
            this.cboModeDewC.Location = new System.Drawing.Point(215, 202);
            this.cboModeDewC.Name = "cboModeDewC";
            this.cboModeDewC.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewC.TabIndex = 503;
            this.cboModeDewC.SelectedIndexChanged += new System.EventHandler(cboModeDewC_SelectedIndexChanged);
            // 
            // cboModeHumid
            // 
            this.cboModeHumid.Items.Add("Disable");
            this.cboModeHumid.Items.Add("Momentary");
            this.cboModeHumid.Items.Add("Latch");
            this.cboModeHumid.Location = new System.Drawing.Point(215, 124);
            this.cboModeHumid.Name = "cboModeHumid";
            this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
            this.cboModeHumid.TabIndex = 502;
            // 
            // txtHLimitHumid
            // 
            this.txtHLimitHumid.Location = new System.Drawing.Point(398, 124);
            this.txtHLimitHumid.Name = "txtHLimitHumid";
            this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHumid.TabIndex = 501;
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.Add("Disable");
            this.cboModeTempC.Items.Add("Momentary");
            this.cboModeTempC.Items.Add("Latch");
            this.cboModeTempC.Location = new System.Drawing.Point(215, 150);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 500;
            this.cboModeTempC.SelectedIndexChanged += new System.EventHandler(cboModeTempC_SelectedIndexChanged);
            // 
            // lbCO2MaxRange
            // 
            this.lbCO2MaxRange.Location = new System.Drawing.Point(495, 83);
            this.lbCO2MaxRange.Name = "lbCO2MaxRange";
            this.lbCO2MaxRange.Size = new System.Drawing.Size(131, 20);
            this.lbCO2MaxRange.Text = "0 ~ 9999 ppm";
            this.lbCO2MaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCOMaxRange
            // 
            this.lbCOMaxRange.Location = new System.Drawing.Point(495, 58);
            this.lbCOMaxRange.Name = "lbCOMaxRange";
            this.lbCOMaxRange.Size = new System.Drawing.Size(131, 20);
            this.lbCOMaxRange.Text = "0 ~ 1000 ppm ";
            this.lbCOMaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbPM25MaxRange
            // 
            this.lbPM25MaxRange.Location = new System.Drawing.Point(495, 31);
            this.lbPM25MaxRange.Name = "lbPM25MaxRange";
            this.lbPM25MaxRange.Size = new System.Drawing.Size(137, 20);
            this.lbPM25MaxRange.Text = "0 ~ 400 μg/m3";
            this.lbPM25MaxRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboBuzzerMode
            // 
            this.cboBuzzerMode.Items.Add("0~250 Sec");
            this.cboBuzzerMode.Items.Add("Continuously");
            this.cboBuzzerMode.Location = new System.Drawing.Point(215, 273);
            this.cboBuzzerMode.Name = "cboBuzzerMode";
            this.cboBuzzerMode.Size = new System.Drawing.Size(91, 23);
            this.cboBuzzerMode.TabIndex = 264;
            // 
            // lbTimeSec
            // 
            this.lbTimeSec.Location = new System.Drawing.Point(403, 277);
            this.lbTimeSec.Name = "lbTimeSec";
            this.lbTimeSec.Size = new System.Drawing.Size(91, 19);
            this.lbTimeSec.Text = "0 ~ 250 sec";
            // 
            // txtBuzzerTime
            // 
            this.txtBuzzerTime.Location = new System.Drawing.Point(310, 274);
            this.txtBuzzerTime.Name = "txtBuzzerTime";
            this.txtBuzzerTime.Size = new System.Drawing.Size(82, 23);
            this.txtBuzzerTime.TabIndex = 263;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 274);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(164, 19);
            this.label4.Text = " Buzzer On Alarm Time";
            // 
            // ckHCO
            // 
            this.ckHCO.Location = new System.Drawing.Point(674, 57);
            this.ckHCO.Name = "ckHCO";
            this.ckHCO.Size = new System.Drawing.Size(25, 17);
            this.ckHCO.TabIndex = 225;
            // 
            // lbCOppm
            // 
            this.lbCOppm.Location = new System.Drawing.Point(10, 59);
            this.lbCOppm.Name = "lbCOppm";
            this.lbCOppm.Size = new System.Drawing.Size(94, 19);
            this.lbCOppm.Text = "CO (ppm)";
            // 
            // cboModeCO
            // 
            this.cboModeCO.Items.Add("Disable");
            this.cboModeCO.Items.Add("Momentary");
            this.cboModeCO.Items.Add("Latch");
            this.cboModeCO.Location = new System.Drawing.Point(215, 55);
            this.cboModeCO.Name = "cboModeCO";
            this.cboModeCO.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO.TabIndex = 224;
            // 
            // txtHLimitCO
            // 
            this.txtHLimitCO.Location = new System.Drawing.Point(398, 54);
            this.txtHLimitCO.Name = "txtHLimitCO";
            this.txtHLimitCO.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO.TabIndex = 223;
            // 
            // ckHCO2
            // 
            this.ckHCO2.Location = new System.Drawing.Point(674, 83);
            this.ckHCO2.Name = "ckHCO2";
            this.ckHCO2.Size = new System.Drawing.Size(25, 17);
            this.ckHCO2.TabIndex = 205;
            // 
            // ckHPM
            // 
            this.ckHPM.Location = new System.Drawing.Point(674, 32);
            this.ckHPM.Name = "ckHPM";
            this.ckHPM.Size = new System.Drawing.Size(25, 17);
            this.ckHPM.TabIndex = 204;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(621, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 20);
            this.label3.Text = "Alarm Buzzer On";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(63, 26);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(33, 23);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbCO2ppm
            // 
            this.lbCO2ppm.Location = new System.Drawing.Point(10, 85);
            this.lbCO2ppm.Name = "lbCO2ppm";
            this.lbCO2ppm.Size = new System.Drawing.Size(94, 19);
            this.lbCO2ppm.Text = "CO2 (ppm)";
            // 
            // lbPM25Alarm
            // 
            this.lbPM25Alarm.Location = new System.Drawing.Point(10, 28);
            this.lbPM25Alarm.Name = "lbPM25Alarm";
            this.lbPM25Alarm.Size = new System.Drawing.Size(55, 19);
            this.lbPM25Alarm.Text = "PM2.5";
            // 
            // cboModeCO2
            // 
            this.cboModeCO2.Items.Add("Disable");
            this.cboModeCO2.Items.Add("Momentary");
            this.cboModeCO2.Items.Add("Latch");
            this.cboModeCO2.Location = new System.Drawing.Point(215, 81);
            this.cboModeCO2.Name = "cboModeCO2";
            this.cboModeCO2.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO2.TabIndex = 140;
            // 
            // txtHLimitCO2
            // 
            this.txtHLimitCO2.Location = new System.Drawing.Point(398, 80);
            this.txtHLimitCO2.Name = "txtHLimitCO2";
            this.txtHLimitCO2.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO2.TabIndex = 139;
            // 
            // cboModePM
            // 
            this.cboModePM.Items.Add("Disable");
            this.cboModePM.Items.Add("Momentary");
            this.cboModePM.Items.Add("Latch");
            this.cboModePM.Location = new System.Drawing.Point(215, 28);
            this.cboModePM.Name = "cboModePM";
            this.cboModePM.Size = new System.Drawing.Size(91, 23);
            this.cboModePM.TabIndex = 128;
            // 
            // txtHLimitPM
            // 
            this.txtHLimitPM.Location = new System.Drawing.Point(398, 28);
            this.txtHLimitPM.Name = "txtHLimitPM";
            this.txtHLimitPM.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM.TabIndex = 127;
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(520, 276);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
            this.btnSetAlarm.TabIndex = 126;
            this.btnSetAlarm.Text = "Set Alarm Configurations";
            this.btnSetAlarm.Click += new System.EventHandler(btnSetAlarm_Click);
            // 
            // lbLowLimit
            // 
            this.lbLowLimit.Location = new System.Drawing.Point(321, 5);
            this.lbLowLimit.Name = "lbLowLimit";
            this.lbLowLimit.Size = new System.Drawing.Size(77, 20);
            this.lbLowLimit.Text = "Low Limit";
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(207, 5);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(108, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(407, 5);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(998, 395);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(998, 395);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(998, 395);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(998, 395);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(998, 395);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(957, 354);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 433);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 133;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 467);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1024, 24);
            // 
            // ckBaseLine
            // 
            this.ckBaseLine.Location = new System.Drawing.Point(21, 17);
            this.ckBaseLine.Name = "ckBaseLine";
            this.ckBaseLine.Size = new System.Drawing.Size(357, 21);
            this.ckBaseLine.TabIndex = 192;
            this.ckBaseLine.Text = "Automatic baseline correction for CO2 measurement";
            // 
            // lbAlmBuzzer
            // 
            this.lbAlmBuzzer.Location = new System.Drawing.Point(16, 59);
            this.lbAlmBuzzer.Name = "lbAlmBuzzer";
            this.lbAlmBuzzer.Size = new System.Drawing.Size(151, 19);
            // 
            // txtBuzzer
            // 
            this.txtBuzzer.Location = new System.Drawing.Point(0, 0);
            this.txtBuzzer.Name = "txtBuzzer";
            this.txtBuzzer.Size = new System.Drawing.Size(75, 23);
            this.txtBuzzer.TabIndex = 200;
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(385, 61);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(79, 19);
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.Add("0~250 Sec");
            this.cboBuzzer.Items.Add("Continuously");
            this.cboBuzzer.Location = new System.Drawing.Point(176, 59);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(122, 23);
            this.cboBuzzer.TabIndex = 201;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(tmrRefresh_Tick);
            // 
            // frmCL212
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1024, 491);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCL212";
            this.Text = "frmLC212";
            this.Load += new System.EventHandler(frmCL212_Load);
            this.Activated += new System.EventHandler(frmCL212_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmCL212_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(frmCL212_MouseMove);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
