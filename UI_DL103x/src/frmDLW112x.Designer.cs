namespace LANNOTRA
{
    partial class frmDLW112x
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDLW112x));
            this.label14 = new System.Windows.Forms.Label();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnPM1_Up_Offset = new System.Windows.Forms.Button();
            this.lbHAlarmCnt0 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt2 = new System.Windows.Forms.PictureBox();
            this.txtPM1Offset = new System.Windows.Forms.TextBox();
            this.lbHAlarmCnt5 = new System.Windows.Forms.PictureBox();
            this.btnPM_Up_Offset = new System.Windows.Forms.Button();
            this.btnPM_Down_Offset = new System.Windows.Forms.Button();
            this.lbHAlarmCnt4 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt1 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmCnt3 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM25 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM10 = new System.Windows.Forms.PictureBox();
            this.lbHAlarmPM1 = new System.Windows.Forms.PictureBox();
            this.btnHClearCnt3 = new System.Windows.Forms.Button();
            this.btnHClearCnt4 = new System.Windows.Forms.Button();
            this.btnPM10_Up_Offset = new System.Windows.Forms.Button();
            this.btnHClearCnt2 = new System.Windows.Forms.Button();
            this.btnHClearCnt1 = new System.Windows.Forms.Button();
            this.btnHClearCnt0 = new System.Windows.Forms.Button();
            this.btnPM10_Down_Offset = new System.Windows.Forms.Button();
            this.txtPM10Offset = new System.Windows.Forms.TextBox();
            this.btnHClearPM10 = new System.Windows.Forms.Button();
            this.btnHClearPM1 = new System.Windows.Forms.Button();
            this.btnHClearPM = new System.Windows.Forms.Button();
            this.btnPM1_Down_Offset = new System.Windows.Forms.Button();
            this.lbPM25 = new System.Windows.Forms.Label();
            this.btnHClearCnt5 = new System.Windows.Forms.Button();
            this.txtPMOffset = new System.Windows.Forms.TextBox();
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
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lbPM10 = new System.Windows.Forms.Label();
            this.txtAIPM10 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbPM1 = new System.Windows.Forms.Label();
            this.txtAIPM1 = new System.Windows.Forms.TextBox();
            this.picPM = new System.Windows.Forms.PictureBox();
            this.txtAIPM25 = new System.Windows.Forms.TextBox();
            this.btnSaveSeaLevelEEP = new System.Windows.Forms.Button();
            this.btnSetSeaLevelPressure = new System.Windows.Forms.Button();
            this.txtSeaLevelPressure = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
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
            this.lbHAlarmAlti = new System.Windows.Forms.PictureBox();
            this.lbLAlarmATM = new System.Windows.Forms.PictureBox();
            this.btnHClearAlti = new System.Windows.Forms.Button();
            this.lbLAlarmAlti = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.btnLClearAlti = new System.Windows.Forms.Button();
            this.lbLAlarmWindDir = new System.Windows.Forms.PictureBox();
            this.lbHAlarmLux = new System.Windows.Forms.PictureBox();
            this.btnLClearWindDir = new System.Windows.Forms.Button();
            this.btnHClearLux = new System.Windows.Forms.Button();
            this.lbHAlarmAccuRain = new System.Windows.Forms.PictureBox();
            this.lbLAlarmLux = new System.Windows.Forms.PictureBox();
            this.btnHClearNH3 = new System.Windows.Forms.Button();
            this.btnLClearLux = new System.Windows.Forms.Button();
            this.lbAccuRain = new System.Windows.Forms.Label();
            this.txtAIAccuRain = new System.Windows.Forms.TextBox();
            this.lbAltitude = new System.Windows.Forms.Label();
            this.lbHAlarmWindSp = new System.Windows.Forms.PictureBox();
            this.txtAIAltitude = new System.Windows.Forms.TextBox();
            this.lbHAlarmWindDir = new System.Windows.Forms.PictureBox();
            this.btnHClearWindSp = new System.Windows.Forms.Button();
            this.btnHClearWindDir = new System.Windows.Forms.Button();
            this.lbAmbient = new System.Windows.Forms.Label();
            this.lbWindSp = new System.Windows.Forms.Label();
            this.txtAIWindSp = new System.Windows.Forms.TextBox();
            this.lbWindDir = new System.Windows.Forms.Label();
            this.txtAIWindDir = new System.Windows.Forms.TextBox();
            this.lbHAlarmATM = new System.Windows.Forms.PictureBox();
            this.lbHAlarmRain = new System.Windows.Forms.PictureBox();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.lbLAlm = new System.Windows.Forms.Label();
            this.txtAIAmbient = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnAlti_UP = new System.Windows.Forms.Button();
            this.btnWindSpUp = new System.Windows.Forms.Button();
            this.btnAlti_Down = new System.Windows.Forms.Button();
            this.txtAltiOffset = new System.Windows.Forms.TextBox();
            this.btnWindDirUp = new System.Windows.Forms.Button();
            this.btnLux_Up_Offset = new System.Windows.Forms.Button();
            this.btnAccuRainUp = new System.Windows.Forms.Button();
            this.btnWindDirDown = new System.Windows.Forms.Button();
            this.btnWindSpDown = new System.Windows.Forms.Button();
            this.btnLux_Down_Offset = new System.Windows.Forms.Button();
            this.btnAccuRainDown = new System.Windows.Forms.Button();
            this.txtWindDirOffset = new System.Windows.Forms.TextBox();
            this.txtAccuRainOffset = new System.Windows.Forms.TextBox();
            this.txtWindSpOffset = new System.Windows.Forms.TextBox();
            this.txtLuxOffset = new System.Windows.Forms.TextBox();
            this.lbDegree = new System.Windows.Forms.Label();
            this.btnATM_Up_Offset = new System.Windows.Forms.Button();
            this.btnRain_Up_Offset = new System.Windows.Forms.Button();
            this.btnATM_Down_Offset = new System.Windows.Forms.Button();
            this.btnRain_Down_Offset = new System.Windows.Forms.Button();
            this.txtATMOffset = new System.Windows.Forms.TextBox();
            this.txtRainOffset = new System.Windows.Forms.TextBox();
            this.rdo1 = new System.Windows.Forms.RadioButton();
            this.rdo10 = new System.Windows.Forms.RadioButton();
            this.btnHClearCO = new System.Windows.Forms.Button();
            this.btnHClearCO2 = new System.Windows.Forms.Button();
            this.lbATM = new System.Windows.Forms.Label();
            this.txtAIATM = new System.Windows.Forms.TextBox();
            this.lbRain = new System.Windows.Forms.Label();
            this.txtAIRain = new System.Windows.Forms.TextBox();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.lbPMAlarmCnt5 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt4 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt3 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt2 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt1 = new System.Windows.Forms.Label();
            this.lbPMAlarmCnt0 = new System.Windows.Forms.Label();
            this.cboModePMCnt5 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt5 = new System.Windows.Forms.TextBox();
            this.cboModePMCnt4 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt4 = new System.Windows.Forms.TextBox();
            this.cboModePMCnt3 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt3 = new System.Windows.Forms.TextBox();
            this.cboModePMCnt2 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt2 = new System.Windows.Forms.TextBox();
            this.cboModePMCnt1 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt1 = new System.Windows.Forms.TextBox();
            this.cboModePMCnt0 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPMCnt0 = new System.Windows.Forms.TextBox();
            this.pic10 = new System.Windows.Forms.PictureBox();
            this.lbPM10Alarm = new System.Windows.Forms.Label();
            this.cboModePM10 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM10 = new System.Windows.Forms.TextBox();
            this.pic1 = new System.Windows.Forms.PictureBox();
            this.lbPM1Alarm = new System.Windows.Forms.Label();
            this.cboModePM1 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM1 = new System.Windows.Forms.TextBox();
            this.pic25 = new System.Windows.Forms.PictureBox();
            this.lbPM25Alarm = new System.Windows.Forms.Label();
            this.cboModePM25 = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM25 = new System.Windows.Forms.TextBox();
            this.txtLLimitATM = new System.Windows.Forms.TextBox();
            this.lbAltiAlm = new System.Windows.Forms.Label();
            this.txtHLimitAlti = new System.Windows.Forms.TextBox();
            this.cboAlti = new System.Windows.Forms.ComboBox();
            this.txtLLimitAlti = new System.Windows.Forms.TextBox();
            this.lbLuxAlm = new System.Windows.Forms.Label();
            this.txtHLimitLux = new System.Windows.Forms.TextBox();
            this.cboLux = new System.Windows.Forms.ComboBox();
            this.txtLLimitLux = new System.Windows.Forms.TextBox();
            this.txtLLimitWindDir = new System.Windows.Forms.TextBox();
            this.lbAccuRainAlm = new System.Windows.Forms.Label();
            this.cboModeAccuRain = new System.Windows.Forms.ComboBox();
            this.txtHLimitAccuRain = new System.Windows.Forms.TextBox();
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
            this.lbATMAlm = new System.Windows.Forms.Label();
            this.cboModeATM = new System.Windows.Forms.ComboBox();
            this.txtHLimitATM = new System.Windows.Forms.TextBox();
            this.lbRainAlm = new System.Windows.Forms.Label();
            this.cboModeRain = new System.Windows.Forms.ComboBox();
            this.txtHLimitRain = new System.Windows.Forms.TextBox();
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
            this.btnEdit = new System.Windows.Forms.Button();
            this.ckBaseLine = new System.Windows.Forms.CheckBox();
            this.lbBackLigh = new System.Windows.Forms.Label();
            this.txtBackLight = new System.Windows.Forms.TextBox();
            this.trkBackLight = new System.Windows.Forms.TrackBar();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.lbAlmBuzzer = new System.Windows.Forms.Label();
            this.lbSec = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tbBaseline.SuspendLayout();
            this.panelSys.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 604);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(174, 19);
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
            this.tabAI.Size = new System.Drawing.Size(815, 767);
            this.tabAI.TabIndex = 204;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(807, 738);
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
            this.btnSetting.Location = new System.Drawing.Point(532, 424);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(224, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.panel5);
            this.tbAI.Controls.Add(this.btnSaveSeaLevelEEP);
            this.tbAI.Controls.Add(this.btnSetSeaLevelPressure);
            this.tbAI.Controls.Add(this.txtSeaLevelPressure);
            this.tbAI.Controls.Add(this.label3);
            this.tbAI.Controls.Add(this.panel2);
            this.tbAI.Controls.Add(this.panel1);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(807, 738);
            this.tbAI.Text = "AI";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnPM1_Up_Offset);
            this.panel5.Controls.Add(this.lbHAlarmCnt0);
            this.panel5.Controls.Add(this.lbHAlarmCnt2);
            this.panel5.Controls.Add(this.txtPM1Offset);
            this.panel5.Controls.Add(this.lbHAlarmCnt5);
            this.panel5.Controls.Add(this.btnPM_Up_Offset);
            this.panel5.Controls.Add(this.btnPM_Down_Offset);
            this.panel5.Controls.Add(this.lbHAlarmCnt4);
            this.panel5.Controls.Add(this.lbHAlarmCnt1);
            this.panel5.Controls.Add(this.lbHAlarmCnt3);
            this.panel5.Controls.Add(this.lbHAlarmPM25);
            this.panel5.Controls.Add(this.lbHAlarmPM10);
            this.panel5.Controls.Add(this.lbHAlarmPM1);
            this.panel5.Controls.Add(this.btnHClearCnt3);
            this.panel5.Controls.Add(this.btnHClearCnt4);
            this.panel5.Controls.Add(this.btnPM10_Up_Offset);
            this.panel5.Controls.Add(this.btnHClearCnt2);
            this.panel5.Controls.Add(this.btnHClearCnt1);
            this.panel5.Controls.Add(this.btnHClearCnt0);
            this.panel5.Controls.Add(this.btnPM10_Down_Offset);
            this.panel5.Controls.Add(this.txtPM10Offset);
            this.panel5.Controls.Add(this.btnHClearPM10);
            this.panel5.Controls.Add(this.btnHClearPM1);
            this.panel5.Controls.Add(this.btnHClearPM);
            this.panel5.Controls.Add(this.btnPM1_Down_Offset);
            this.panel5.Controls.Add(this.lbPM25);
            this.panel5.Controls.Add(this.btnHClearCnt5);
            this.panel5.Controls.Add(this.txtPMOffset);
            this.panel5.Controls.Add(this.lbPMCnt5);
            this.panel5.Controls.Add(this.txtpCnt5);
            this.panel5.Controls.Add(this.lbPMCnt4);
            this.panel5.Controls.Add(this.txtpCnt4);
            this.panel5.Controls.Add(this.lbPMCnt3);
            this.panel5.Controls.Add(this.txtpCnt3);
            this.panel5.Controls.Add(this.lbPMCnt2);
            this.panel5.Controls.Add(this.txtpCnt2);
            this.panel5.Controls.Add(this.lbPMCnt1);
            this.panel5.Controls.Add(this.txtpCnt1);
            this.panel5.Controls.Add(this.lbPMCnt0);
            this.panel5.Controls.Add(this.txtpCnt0);
            this.panel5.Controls.Add(this.pictureBox2);
            this.panel5.Controls.Add(this.lbPM10);
            this.panel5.Controls.Add(this.txtAIPM10);
            this.panel5.Controls.Add(this.pictureBox1);
            this.panel5.Controls.Add(this.lbPM1);
            this.panel5.Controls.Add(this.txtAIPM1);
            this.panel5.Controls.Add(this.picPM);
            this.panel5.Controls.Add(this.txtAIPM25);
            this.panel5.Location = new System.Drawing.Point(0, 261);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(742, 240);
            // 
            // btnPM1_Up_Offset
            // 
            this.btnPM1_Up_Offset.Location = new System.Drawing.Point(340, 30);
            this.btnPM1_Up_Offset.Name = "btnPM1_Up_Offset";
            this.btnPM1_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM1_Up_Offset.TabIndex = 382;
            this.btnPM1_Up_Offset.Tag = "0";
            this.btnPM1_Up_Offset.Text = "+";
            this.btnPM1_Up_Offset.Click += new System.EventHandler(this.btnPM1_Up_Offset_Click);
            // 
            // lbHAlarmCnt0
            // 
            this.lbHAlarmCnt0.Location = new System.Drawing.Point(625, 87);
            this.lbHAlarmCnt0.Name = "lbHAlarmCnt0";
            this.lbHAlarmCnt0.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt2
            // 
            this.lbHAlarmCnt2.Location = new System.Drawing.Point(625, 136);
            this.lbHAlarmCnt2.Name = "lbHAlarmCnt2";
            this.lbHAlarmCnt2.Size = new System.Drawing.Size(17, 17);
            // 
            // txtPM1Offset
            // 
            this.txtPM1Offset.Location = new System.Drawing.Point(381, 30);
            this.txtPM1Offset.Name = "txtPM1Offset";
            this.txtPM1Offset.Size = new System.Drawing.Size(59, 23);
            this.txtPM1Offset.TabIndex = 385;
            // 
            // lbHAlarmCnt5
            // 
            this.lbHAlarmCnt5.Location = new System.Drawing.Point(625, 210);
            this.lbHAlarmCnt5.Name = "lbHAlarmCnt5";
            this.lbHAlarmCnt5.Size = new System.Drawing.Size(17, 17);
            // 
            // btnPM_Up_Offset
            // 
            this.btnPM_Up_Offset.Location = new System.Drawing.Point(340, 5);
            this.btnPM_Up_Offset.Name = "btnPM_Up_Offset";
            this.btnPM_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Up_Offset.TabIndex = 379;
            this.btnPM_Up_Offset.Tag = "0";
            this.btnPM_Up_Offset.Text = "+";
            this.btnPM_Up_Offset.Click += new System.EventHandler(this.btnPM_Up_Offset_Click);
            // 
            // btnPM_Down_Offset
            // 
            this.btnPM_Down_Offset.Location = new System.Drawing.Point(361, 5);
            this.btnPM_Down_Offset.Name = "btnPM_Down_Offset";
            this.btnPM_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Down_Offset.TabIndex = 380;
            this.btnPM_Down_Offset.Tag = "1";
            this.btnPM_Down_Offset.Text = "-";
            this.btnPM_Down_Offset.Click += new System.EventHandler(this.btnPM_Down_Offset_Click);
            // 
            // lbHAlarmCnt4
            // 
            this.lbHAlarmCnt4.Location = new System.Drawing.Point(625, 185);
            this.lbHAlarmCnt4.Name = "lbHAlarmCnt4";
            this.lbHAlarmCnt4.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt1
            // 
            this.lbHAlarmCnt1.Location = new System.Drawing.Point(625, 111);
            this.lbHAlarmCnt1.Name = "lbHAlarmCnt1";
            this.lbHAlarmCnt1.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmCnt3
            // 
            this.lbHAlarmCnt3.Location = new System.Drawing.Point(625, 161);
            this.lbHAlarmCnt3.Name = "lbHAlarmCnt3";
            this.lbHAlarmCnt3.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM25
            // 
            this.lbHAlarmPM25.Location = new System.Drawing.Point(625, 13);
            this.lbHAlarmPM25.Name = "lbHAlarmPM25";
            this.lbHAlarmPM25.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM10
            // 
            this.lbHAlarmPM10.Location = new System.Drawing.Point(625, 62);
            this.lbHAlarmPM10.Name = "lbHAlarmPM10";
            this.lbHAlarmPM10.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmPM1
            // 
            this.lbHAlarmPM1.Location = new System.Drawing.Point(625, 37);
            this.lbHAlarmPM1.Name = "lbHAlarmPM1";
            this.lbHAlarmPM1.Size = new System.Drawing.Size(17, 17);
            // 
            // btnHClearCnt3
            // 
            this.btnHClearCnt3.Location = new System.Drawing.Point(649, 158);
            this.btnHClearCnt3.Name = "btnHClearCnt3";
            this.btnHClearCnt3.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt3.TabIndex = 412;
            this.btnHClearCnt3.Tag = "Cnt3";
            this.btnHClearCnt3.Text = "Clear Latch";
            this.btnHClearCnt3.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt4
            // 
            this.btnHClearCnt4.Location = new System.Drawing.Point(649, 182);
            this.btnHClearCnt4.Name = "btnHClearCnt4";
            this.btnHClearCnt4.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt4.TabIndex = 413;
            this.btnHClearCnt4.Tag = "Cnt4";
            this.btnHClearCnt4.Text = "Clear Latch";
            this.btnHClearCnt4.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnPM10_Up_Offset
            // 
            this.btnPM10_Up_Offset.Location = new System.Drawing.Point(340, 55);
            this.btnPM10_Up_Offset.Name = "btnPM10_Up_Offset";
            this.btnPM10_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM10_Up_Offset.TabIndex = 388;
            this.btnPM10_Up_Offset.Tag = "0";
            this.btnPM10_Up_Offset.Text = "+";
            this.btnPM10_Up_Offset.Click += new System.EventHandler(this.btnPM10_Up_Offset_Click);
            // 
            // btnHClearCnt2
            // 
            this.btnHClearCnt2.Location = new System.Drawing.Point(649, 133);
            this.btnHClearCnt2.Name = "btnHClearCnt2";
            this.btnHClearCnt2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt2.TabIndex = 411;
            this.btnHClearCnt2.Tag = "Cnt2";
            this.btnHClearCnt2.Text = "Clear Latch";
            this.btnHClearCnt2.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt1
            // 
            this.btnHClearCnt1.Location = new System.Drawing.Point(649, 108);
            this.btnHClearCnt1.Name = "btnHClearCnt1";
            this.btnHClearCnt1.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt1.TabIndex = 410;
            this.btnHClearCnt1.Tag = "Cnt1";
            this.btnHClearCnt1.Text = "Clear Latch";
            this.btnHClearCnt1.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCnt0
            // 
            this.btnHClearCnt0.Location = new System.Drawing.Point(649, 84);
            this.btnHClearCnt0.Name = "btnHClearCnt0";
            this.btnHClearCnt0.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt0.TabIndex = 409;
            this.btnHClearCnt0.Tag = "Cnt0";
            this.btnHClearCnt0.Text = "Clear Latch";
            this.btnHClearCnt0.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnPM10_Down_Offset
            // 
            this.btnPM10_Down_Offset.Location = new System.Drawing.Point(361, 55);
            this.btnPM10_Down_Offset.Name = "btnPM10_Down_Offset";
            this.btnPM10_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM10_Down_Offset.TabIndex = 390;
            this.btnPM10_Down_Offset.Tag = "1";
            this.btnPM10_Down_Offset.Text = "-";
            this.btnPM10_Down_Offset.Click += new System.EventHandler(this.btnPM10_Down_Offset_Click);
            // 
            // txtPM10Offset
            // 
            this.txtPM10Offset.Location = new System.Drawing.Point(381, 55);
            this.txtPM10Offset.Name = "txtPM10Offset";
            this.txtPM10Offset.Size = new System.Drawing.Size(59, 23);
            this.txtPM10Offset.TabIndex = 392;
            // 
            // btnHClearPM10
            // 
            this.btnHClearPM10.Location = new System.Drawing.Point(649, 59);
            this.btnHClearPM10.Name = "btnHClearPM10";
            this.btnHClearPM10.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM10.TabIndex = 408;
            this.btnHClearPM10.Tag = "PM10";
            this.btnHClearPM10.Text = "Clear Latch";
            this.btnHClearPM10.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearPM1
            // 
            this.btnHClearPM1.Location = new System.Drawing.Point(649, 34);
            this.btnHClearPM1.Name = "btnHClearPM1";
            this.btnHClearPM1.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM1.TabIndex = 407;
            this.btnHClearPM1.Tag = "PM1";
            this.btnHClearPM1.Text = "Clear Latch";
            this.btnHClearPM1.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearPM
            // 
            this.btnHClearPM.Location = new System.Drawing.Point(649, 10);
            this.btnHClearPM.Name = "btnHClearPM";
            this.btnHClearPM.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM.TabIndex = 406;
            this.btnHClearPM.Tag = "PM";
            this.btnHClearPM.Text = "Clear Latch";
            this.btnHClearPM.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnPM1_Down_Offset
            // 
            this.btnPM1_Down_Offset.Location = new System.Drawing.Point(361, 30);
            this.btnPM1_Down_Offset.Name = "btnPM1_Down_Offset";
            this.btnPM1_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM1_Down_Offset.TabIndex = 383;
            this.btnPM1_Down_Offset.Tag = "1";
            this.btnPM1_Down_Offset.Text = "-";
            this.btnPM1_Down_Offset.Click += new System.EventHandler(this.btnPM1_Down_Offset_Click);
            // 
            // lbPM25
            // 
            this.lbPM25.Location = new System.Drawing.Point(13, 14);
            this.lbPM25.Name = "lbPM25";
            this.lbPM25.Size = new System.Drawing.Size(55, 19);
            this.lbPM25.Text = "PM2.5 ";
            // 
            // btnHClearCnt5
            // 
            this.btnHClearCnt5.Location = new System.Drawing.Point(649, 207);
            this.btnHClearCnt5.Name = "btnHClearCnt5";
            this.btnHClearCnt5.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCnt5.TabIndex = 414;
            this.btnHClearCnt5.Tag = "Cnt5";
            this.btnHClearCnt5.Text = "Clear Latch";
            this.btnHClearCnt5.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // txtPMOffset
            // 
            this.txtPMOffset.Location = new System.Drawing.Point(381, 5);
            this.txtPMOffset.Name = "txtPMOffset";
            this.txtPMOffset.Size = new System.Drawing.Size(59, 23);
            this.txtPMOffset.TabIndex = 381;
            // 
            // lbPMCnt5
            // 
            this.lbPMCnt5.Location = new System.Drawing.Point(13, 207);
            this.lbPMCnt5.Name = "lbPMCnt5";
            this.lbPMCnt5.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt5.Text = "particle count(7.5-10.0um)";
            // 
            // txtpCnt5
            // 
            this.txtpCnt5.Location = new System.Drawing.Point(229, 203);
            this.txtpCnt5.Name = "txtpCnt5";
            this.txtpCnt5.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt5.TabIndex = 405;
            // 
            // lbPMCnt4
            // 
            this.lbPMCnt4.Location = new System.Drawing.Point(13, 182);
            this.lbPMCnt4.Name = "lbPMCnt4";
            this.lbPMCnt4.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt4.Text = "particle count(5.0-7.5um)";
            // 
            // txtpCnt4
            // 
            this.txtpCnt4.Location = new System.Drawing.Point(229, 178);
            this.txtpCnt4.Name = "txtpCnt4";
            this.txtpCnt4.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt4.TabIndex = 404;
            // 
            // lbPMCnt3
            // 
            this.lbPMCnt3.Location = new System.Drawing.Point(13, 158);
            this.lbPMCnt3.Name = "lbPMCnt3";
            this.lbPMCnt3.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt3.Text = "particle count(2.5-5.0um)";
            // 
            // txtpCnt3
            // 
            this.txtpCnt3.Location = new System.Drawing.Point(229, 154);
            this.txtpCnt3.Name = "txtpCnt3";
            this.txtpCnt3.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt3.TabIndex = 403;
            // 
            // lbPMCnt2
            // 
            this.lbPMCnt2.Location = new System.Drawing.Point(13, 133);
            this.lbPMCnt2.Name = "lbPMCnt2";
            this.lbPMCnt2.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt2.Text = "particle count(1.0-2.5um)";
            // 
            // txtpCnt2
            // 
            this.txtpCnt2.Location = new System.Drawing.Point(229, 129);
            this.txtpCnt2.Name = "txtpCnt2";
            this.txtpCnt2.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt2.TabIndex = 402;
            // 
            // lbPMCnt1
            // 
            this.lbPMCnt1.Location = new System.Drawing.Point(13, 108);
            this.lbPMCnt1.Name = "lbPMCnt1";
            this.lbPMCnt1.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt1.Text = "particle count(0.5-1.0um)";
            // 
            // txtpCnt1
            // 
            this.txtpCnt1.Location = new System.Drawing.Point(229, 104);
            this.txtpCnt1.Name = "txtpCnt1";
            this.txtpCnt1.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt1.TabIndex = 401;
            // 
            // lbPMCnt0
            // 
            this.lbPMCnt0.Location = new System.Drawing.Point(13, 84);
            this.lbPMCnt0.Name = "lbPMCnt0";
            this.lbPMCnt0.Size = new System.Drawing.Size(186, 19);
            this.lbPMCnt0.Text = "particle count(0.3-0.5um)";
            // 
            // txtpCnt0
            // 
            this.txtpCnt0.Location = new System.Drawing.Point(229, 80);
            this.txtpCnt0.Name = "txtpCnt0";
            this.txtpCnt0.Size = new System.Drawing.Size(99, 23);
            this.txtpCnt0.TabIndex = 400;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(74, 59);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(33, 23);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM10
            // 
            this.lbPM10.Location = new System.Drawing.Point(13, 63);
            this.lbPM10.Name = "lbPM10";
            this.lbPM10.Size = new System.Drawing.Size(58, 19);
            this.lbPM10.Text = "PM10";
            // 
            // txtAIPM10
            // 
            this.txtAIPM10.Location = new System.Drawing.Point(229, 55);
            this.txtAIPM10.Name = "txtAIPM10";
            this.txtAIPM10.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM10.TabIndex = 399;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(74, 35);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 23);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM1
            // 
            this.lbPM1.Location = new System.Drawing.Point(13, 39);
            this.lbPM1.Name = "lbPM1";
            this.lbPM1.Size = new System.Drawing.Size(58, 19);
            this.lbPM1.Text = "PM1.0";
            // 
            // txtAIPM1
            // 
            this.txtAIPM1.Location = new System.Drawing.Point(229, 30);
            this.txtAIPM1.Name = "txtAIPM1";
            this.txtAIPM1.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM1.TabIndex = 398;
            // 
            // picPM
            // 
            this.picPM.Image = ((System.Drawing.Image)(resources.GetObject("picPM.Image")));
            this.picPM.Location = new System.Drawing.Point(74, 10);
            this.picPM.Name = "picPM";
            this.picPM.Size = new System.Drawing.Size(33, 23);
            this.picPM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAIPM25
            // 
            this.txtAIPM25.Location = new System.Drawing.Point(229, 6);
            this.txtAIPM25.Name = "txtAIPM25";
            this.txtAIPM25.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM25.TabIndex = 397;
            // 
            // btnSaveSeaLevelEEP
            // 
            this.btnSaveSeaLevelEEP.Location = new System.Drawing.Point(469, 702);
            this.btnSaveSeaLevelEEP.Name = "btnSaveSeaLevelEEP";
            this.btnSaveSeaLevelEEP.Size = new System.Drawing.Size(271, 23);
            this.btnSaveSeaLevelEEP.TabIndex = 365;
            this.btnSaveSeaLevelEEP.Text = "Save Sea Level Pressure To EEPROM";
            this.btnSaveSeaLevelEEP.Click += new System.EventHandler(this.btnSaveSeaLevelEEP_Click);
            // 
            // btnSetSeaLevelPressure
            // 
            this.btnSetSeaLevelPressure.Location = new System.Drawing.Point(352, 702);
            this.btnSetSeaLevelPressure.Name = "btnSetSeaLevelPressure";
            this.btnSetSeaLevelPressure.Size = new System.Drawing.Size(83, 23);
            this.btnSetSeaLevelPressure.TabIndex = 364;
            this.btnSetSeaLevelPressure.Text = "Set";
            this.btnSetSeaLevelPressure.Click += new System.EventHandler(this.btnSetSeaLevelPressure_Click);
            // 
            // txtSeaLevelPressure
            // 
            this.txtSeaLevelPressure.Location = new System.Drawing.Point(228, 702);
            this.txtSeaLevelPressure.Name = "txtSeaLevelPressure";
            this.txtSeaLevelPressure.Size = new System.Drawing.Size(99, 23);
            this.txtSeaLevelPressure.TabIndex = 363;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 706);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(224, 19);
            this.label3.Text = "Sea Level Pressure(800~1260 hPa)";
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
            this.panel2.Location = new System.Drawing.Point(0, 507);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(742, 184);
            // 
            // lbHAlarmDewF
            // 
            this.lbHAlarmDewF.Location = new System.Drawing.Point(625, 147);
            this.lbHAlarmDewF.Name = "lbHAlarmDewF";
            this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmDewC
            // 
            this.lbHAlarmDewC.Location = new System.Drawing.Point(625, 122);
            this.lbHAlarmDewC.Name = "lbHAlarmDewC";
            this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempF
            // 
            this.lbHAlarmTempF.Location = new System.Drawing.Point(625, 98);
            this.lbHAlarmTempF.Name = "lbHAlarmTempF";
            this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(625, 72);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmHumid
            // 
            this.lbHAlarmHumid.Location = new System.Drawing.Point(625, 47);
            this.lbHAlarmHumid.Name = "lbHAlarmHumid";
            this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmHumid
            // 
            this.lbLAlarmHumid.Location = new System.Drawing.Point(460, 48);
            this.lbLAlarmHumid.Name = "lbLAlarmHumid";
            this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempF
            // 
            this.lbLAlarmTempF.Location = new System.Drawing.Point(460, 98);
            this.lbLAlarmTempF.Name = "lbLAlarmTempF";
            this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewF
            // 
            this.lbLAlarmDewF.Location = new System.Drawing.Point(460, 147);
            this.lbLAlarmDewF.Name = "lbLAlarmDewF";
            this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempC
            // 
            this.lbLAlarmTempC.Location = new System.Drawing.Point(460, 72);
            this.lbLAlarmTempC.Name = "lbLAlarmTempC";
            this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewC
            // 
            this.lbLAlarmDewC.Location = new System.Drawing.Point(460, 122);
            this.lbLAlarmDewC.Name = "lbLAlarmDewC";
            this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 19);
            this.label1.Text = "Dew Point Temperature";
            // 
            // btnLClearHumid
            // 
            this.btnLClearHumid.Location = new System.Drawing.Point(483, 45);
            this.btnLClearHumid.Name = "btnLClearHumid";
            this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnLClearHumid.TabIndex = 182;
            this.btnLClearHumid.Tag = "Humidity";
            this.btnLClearHumid.Text = "Clear Latch";
            this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // txtAIDewF
            // 
            this.txtAIDewF.Location = new System.Drawing.Point(228, 145);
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
            this.txtAITempF.Location = new System.Drawing.Point(228, 95);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(99, 23);
            this.txtAITempF.TabIndex = 285;
            // 
            // btnHClearHumid
            // 
            this.btnHClearHumid.Location = new System.Drawing.Point(649, 45);
            this.btnHClearHumid.Name = "btnHClearHumid";
            this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHumid.TabIndex = 154;
            this.btnHClearHumid.Tag = "Humidity";
            this.btnHClearHumid.Text = "Clear Latch";
            this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearDewC
            // 
            this.btnLClearDewC.Location = new System.Drawing.Point(483, 120);
            this.btnLClearDewC.Name = "btnLClearDewC";
            this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewC.TabIndex = 183;
            this.btnLClearDewC.Tag = "DewC";
            this.btnLClearDewC.Text = "Clear Latch";
            this.btnLClearDewC.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnLClearDewF
            // 
            this.btnLClearDewF.Location = new System.Drawing.Point(483, 145);
            this.btnLClearDewF.Name = "btnLClearDewF";
            this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewF.TabIndex = 281;
            this.btnLClearDewF.Tag = "DewF";
            this.btnLClearDewF.Text = "Clear Latch";
            this.btnLClearDewF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearDewF
            // 
            this.btnHClearDewF.Location = new System.Drawing.Point(649, 145);
            this.btnHClearDewF.Name = "btnHClearDewF";
            this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewF.TabIndex = 280;
            this.btnHClearDewF.Tag = "DewF";
            this.btnHClearDewF.Text = "Clear Latch";
            this.btnHClearDewF.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearDewC
            // 
            this.btnHClearDewC.Location = new System.Drawing.Point(649, 120);
            this.btnHClearDewC.Name = "btnHClearDewC";
            this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewC.TabIndex = 155;
            this.btnHClearDewC.Tag = "DewC";
            this.btnHClearDewC.Text = "Clear Latch";
            this.btnHClearDewC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearTempF
            // 
            this.btnLClearTempF.Location = new System.Drawing.Point(483, 95);
            this.btnLClearTempF.Name = "btnLClearTempF";
            this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempF.TabIndex = 275;
            this.btnLClearTempF.Tag = "TemperatureF";
            this.btnLClearTempF.Text = "Clear Latch";
            this.btnLClearTempF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearTempF
            // 
            this.btnHClearTempF.Location = new System.Drawing.Point(649, 95);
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
            this.panel3.Location = new System.Drawing.Point(329, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(116, 175);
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
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Location = new System.Drawing.Point(10, 70);
            this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Location = new System.Drawing.Point(31, 70);
            this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
            // 
            // txtTemperatureOffset
            // 
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTemperatureOffset.TabIndex = 15;
            this.txtTemperatureOffset.Location = new System.Drawing.Point(51, 70);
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
            this.picDT.Location = new System.Drawing.Point(161, 120);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 20);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(161, 145);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnLClearTempC
            // 
            this.btnLClearTempC.Location = new System.Drawing.Point(483, 70);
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
            this.picT.Location = new System.Drawing.Point(161, 70);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(10, 120);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(149, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // txtAIDewC
            // 
            this.txtAIDewC.Location = new System.Drawing.Point(228, 120);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewC.TabIndex = 8;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(161, 93);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(228, 45);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(228, 70);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(99, 23);
            this.txtAITempC.TabIndex = 227;
            // 
            // btnHClearTempC
            // 
            this.btnHClearTempC.Location = new System.Drawing.Point(649, 70);
            this.btnHClearTempC.Name = "btnHClearTempC";
            this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempC.TabIndex = 153;
            this.btnHClearTempC.Tag = "TemperatureC";
            this.btnHClearTempC.Text = "Clear Latch";
            this.btnHClearTempC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbHAlarmAlti);
            this.panel1.Controls.Add(this.lbLAlarmATM);
            this.panel1.Controls.Add(this.btnHClearAlti);
            this.panel1.Controls.Add(this.lbLAlarmAlti);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.btnLClearAlti);
            this.panel1.Controls.Add(this.lbLAlarmWindDir);
            this.panel1.Controls.Add(this.lbHAlarmLux);
            this.panel1.Controls.Add(this.btnLClearWindDir);
            this.panel1.Controls.Add(this.btnHClearLux);
            this.panel1.Controls.Add(this.lbHAlarmAccuRain);
            this.panel1.Controls.Add(this.lbLAlarmLux);
            this.panel1.Controls.Add(this.btnHClearNH3);
            this.panel1.Controls.Add(this.btnLClearLux);
            this.panel1.Controls.Add(this.lbAccuRain);
            this.panel1.Controls.Add(this.txtAIAccuRain);
            this.panel1.Controls.Add(this.lbAltitude);
            this.panel1.Controls.Add(this.lbHAlarmWindSp);
            this.panel1.Controls.Add(this.txtAIAltitude);
            this.panel1.Controls.Add(this.lbHAlarmWindDir);
            this.panel1.Controls.Add(this.btnHClearWindSp);
            this.panel1.Controls.Add(this.btnHClearWindDir);
            this.panel1.Controls.Add(this.lbAmbient);
            this.panel1.Controls.Add(this.lbWindSp);
            this.panel1.Controls.Add(this.txtAIWindSp);
            this.panel1.Controls.Add(this.lbWindDir);
            this.panel1.Controls.Add(this.txtAIWindDir);
            this.panel1.Controls.Add(this.lbHAlarmATM);
            this.panel1.Controls.Add(this.lbHAlarmRain);
            this.panel1.Controls.Add(this.lbHAlm);
            this.panel1.Controls.Add(this.lbLAlm);
            this.panel1.Controls.Add(this.txtAIAmbient);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.btnHClearCO);
            this.panel1.Controls.Add(this.btnHClearCO2);
            this.panel1.Controls.Add(this.lbATM);
            this.panel1.Controls.Add(this.txtAIATM);
            this.panel1.Controls.Add(this.lbRain);
            this.panel1.Controls.Add(this.txtAIRain);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(742, 256);
            // 
            // lbHAlarmAlti
            // 
            this.lbHAlarmAlti.Location = new System.Drawing.Point(625, 211);
            this.lbHAlarmAlti.Name = "lbHAlarmAlti";
            this.lbHAlarmAlti.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmATM
            // 
            this.lbLAlarmATM.Location = new System.Drawing.Point(460, 103);
            this.lbLAlarmATM.Name = "lbLAlarmATM";
            this.lbLAlarmATM.Size = new System.Drawing.Size(17, 17);
            // 
            // btnHClearAlti
            // 
            this.btnHClearAlti.Location = new System.Drawing.Point(649, 208);
            this.btnHClearAlti.Name = "btnHClearAlti";
            this.btnHClearAlti.Size = new System.Drawing.Size(88, 23);
            this.btnHClearAlti.TabIndex = 373;
            this.btnHClearAlti.Tag = "ALTI";
            this.btnHClearAlti.Text = "Clear Latch";
            this.btnHClearAlti.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbLAlarmAlti
            // 
            this.lbLAlarmAlti.Location = new System.Drawing.Point(460, 214);
            this.lbLAlarmAlti.Name = "lbLAlarmAlti";
            this.lbLAlarmAlti.Size = new System.Drawing.Size(17, 17);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(483, 100);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(88, 23);
            this.button3.TabIndex = 203;
            this.button3.Tag = "ATM";
            this.button3.Text = "Clear Latch";
            this.button3.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnLClearAlti
            // 
            this.btnLClearAlti.Location = new System.Drawing.Point(483, 211);
            this.btnLClearAlti.Name = "btnLClearAlti";
            this.btnLClearAlti.Size = new System.Drawing.Size(88, 23);
            this.btnLClearAlti.TabIndex = 372;
            this.btnLClearAlti.Tag = "ALTI";
            this.btnLClearAlti.Text = "Clear Latch";
            this.btnLClearAlti.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbLAlarmWindDir
            // 
            this.lbLAlarmWindDir.Location = new System.Drawing.Point(460, 74);
            this.lbLAlarmWindDir.Name = "lbLAlarmWindDir";
            this.lbLAlarmWindDir.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmLux
            // 
            this.lbHAlarmLux.Location = new System.Drawing.Point(625, 182);
            this.lbHAlarmLux.Name = "lbHAlarmLux";
            this.lbHAlarmLux.Size = new System.Drawing.Size(17, 17);
            // 
            // btnLClearWindDir
            // 
            this.btnLClearWindDir.Location = new System.Drawing.Point(483, 71);
            this.btnLClearWindDir.Name = "btnLClearWindDir";
            this.btnLClearWindDir.Size = new System.Drawing.Size(88, 23);
            this.btnLClearWindDir.TabIndex = 188;
            this.btnLClearWindDir.Tag = "Direct";
            this.btnLClearWindDir.Text = "Clear Latch";
            this.btnLClearWindDir.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearLux
            // 
            this.btnHClearLux.Location = new System.Drawing.Point(649, 179);
            this.btnHClearLux.Name = "btnHClearLux";
            this.btnHClearLux.Size = new System.Drawing.Size(88, 23);
            this.btnHClearLux.TabIndex = 367;
            this.btnHClearLux.Tag = "LUX";
            this.btnHClearLux.Text = "Clear Latch";
            this.btnHClearLux.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmAccuRain
            // 
            this.lbHAlarmAccuRain.Location = new System.Drawing.Point(625, 151);
            this.lbHAlarmAccuRain.Name = "lbHAlarmAccuRain";
            this.lbHAlarmAccuRain.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmLux
            // 
            this.lbLAlarmLux.Location = new System.Drawing.Point(460, 185);
            this.lbLAlarmLux.Name = "lbLAlarmLux";
            this.lbLAlarmLux.Size = new System.Drawing.Size(17, 17);
            // 
            // btnHClearNH3
            // 
            this.btnHClearNH3.Location = new System.Drawing.Point(649, 149);
            this.btnHClearNH3.Name = "btnHClearNH3";
            this.btnHClearNH3.Size = new System.Drawing.Size(88, 23);
            this.btnHClearNH3.TabIndex = 174;
            this.btnHClearNH3.Tag = "AccuRain";
            this.btnHClearNH3.Text = "Clear Latch";
            this.btnHClearNH3.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearLux
            // 
            this.btnLClearLux.Location = new System.Drawing.Point(483, 182);
            this.btnLClearLux.Name = "btnLClearLux";
            this.btnLClearLux.Size = new System.Drawing.Size(88, 23);
            this.btnLClearLux.TabIndex = 366;
            this.btnLClearLux.Tag = "LUX";
            this.btnLClearLux.Text = "Clear Latch";
            this.btnLClearLux.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbAccuRain
            // 
            this.lbAccuRain.Location = new System.Drawing.Point(10, 146);
            this.lbAccuRain.Name = "lbAccuRain";
            this.lbAccuRain.Size = new System.Drawing.Size(218, 19);
            this.lbAccuRain.Text = "Accumulated Precipitation (mm)";
            // 
            // txtAIAccuRain
            // 
            this.txtAIAccuRain.Location = new System.Drawing.Point(231, 146);
            this.txtAIAccuRain.Name = "txtAIAccuRain";
            this.txtAIAccuRain.Size = new System.Drawing.Size(99, 23);
            this.txtAIAccuRain.TabIndex = 173;
            // 
            // lbAltitude
            // 
            this.lbAltitude.Location = new System.Drawing.Point(13, 208);
            this.lbAltitude.Name = "lbAltitude";
            this.lbAltitude.Size = new System.Drawing.Size(174, 19);
            this.lbAltitude.Text = "Altitude (m)";
            // 
            // lbHAlarmWindSp
            // 
            this.lbHAlarmWindSp.Location = new System.Drawing.Point(625, 52);
            this.lbHAlarmWindSp.Name = "lbHAlarmWindSp";
            this.lbHAlarmWindSp.Size = new System.Drawing.Size(17, 17);
            // 
            // txtAIAltitude
            // 
            this.txtAIAltitude.Location = new System.Drawing.Point(231, 206);
            this.txtAIAltitude.Name = "txtAIAltitude";
            this.txtAIAltitude.Size = new System.Drawing.Size(99, 23);
            this.txtAIAltitude.TabIndex = 362;
            // 
            // lbHAlarmWindDir
            // 
            this.lbHAlarmWindDir.Location = new System.Drawing.Point(625, 76);
            this.lbHAlarmWindDir.Name = "lbHAlarmWindDir";
            this.lbHAlarmWindDir.Size = new System.Drawing.Size(17, 17);
            // 
            // btnHClearWindSp
            // 
            this.btnHClearWindSp.Location = new System.Drawing.Point(649, 49);
            this.btnHClearWindSp.Name = "btnHClearWindSp";
            this.btnHClearWindSp.Size = new System.Drawing.Size(88, 23);
            this.btnHClearWindSp.TabIndex = 166;
            this.btnHClearWindSp.Tag = "SPeed";
            this.btnHClearWindSp.Text = "Clear Latch";
            this.btnHClearWindSp.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearWindDir
            // 
            this.btnHClearWindDir.Location = new System.Drawing.Point(649, 74);
            this.btnHClearWindDir.Name = "btnHClearWindDir";
            this.btnHClearWindDir.Size = new System.Drawing.Size(88, 23);
            this.btnHClearWindDir.TabIndex = 165;
            this.btnHClearWindDir.Tag = "Direct";
            this.btnHClearWindDir.Text = "Clear Latch";
            this.btnHClearWindDir.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbAmbient
            // 
            this.lbAmbient.Location = new System.Drawing.Point(13, 177);
            this.lbAmbient.Name = "lbAmbient";
            this.lbAmbient.Size = new System.Drawing.Size(134, 19);
            this.lbAmbient.Text = "Ambient Light (lux)";
            // 
            // lbWindSp
            // 
            this.lbWindSp.Location = new System.Drawing.Point(10, 46);
            this.lbWindSp.Name = "lbWindSp";
            this.lbWindSp.Size = new System.Drawing.Size(169, 19);
            this.lbWindSp.Text = "Wind Speed (m/s)";
            // 
            // txtAIWindSp
            // 
            this.txtAIWindSp.Location = new System.Drawing.Point(231, 46);
            this.txtAIWindSp.Name = "txtAIWindSp";
            this.txtAIWindSp.Size = new System.Drawing.Size(99, 23);
            this.txtAIWindSp.TabIndex = 163;
            // 
            // lbWindDir
            // 
            this.lbWindDir.Location = new System.Drawing.Point(10, 71);
            this.lbWindDir.Name = "lbWindDir";
            this.lbWindDir.Size = new System.Drawing.Size(195, 19);
            this.lbWindDir.Text = "Wind Direction (degree)";
            // 
            // txtAIWindDir
            // 
            this.txtAIWindDir.Location = new System.Drawing.Point(231, 71);
            this.txtAIWindDir.Name = "txtAIWindDir";
            this.txtAIWindDir.Size = new System.Drawing.Size(99, 23);
            this.txtAIWindDir.TabIndex = 164;
            // 
            // lbHAlarmATM
            // 
            this.lbHAlarmATM.Location = new System.Drawing.Point(625, 102);
            this.lbHAlarmATM.Name = "lbHAlarmATM";
            this.lbHAlarmATM.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmRain
            // 
            this.lbHAlarmRain.Location = new System.Drawing.Point(625, 126);
            this.lbHAlarmRain.Name = "lbHAlarmRain";
            this.lbHAlarmRain.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(618, 5);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(87, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // lbLAlm
            // 
            this.lbLAlm.Location = new System.Drawing.Point(465, 5);
            this.lbLAlm.Name = "lbLAlm";
            this.lbLAlm.Size = new System.Drawing.Size(85, 19);
            this.lbLAlm.Text = "Low Alarm ";
            // 
            // txtAIAmbient
            // 
            this.txtAIAmbient.Location = new System.Drawing.Point(231, 175);
            this.txtAIAmbient.Name = "txtAIAmbient";
            this.txtAIAmbient.Size = new System.Drawing.Size(99, 23);
            this.txtAIAmbient.TabIndex = 356;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnAlti_UP);
            this.panel4.Controls.Add(this.btnWindSpUp);
            this.panel4.Controls.Add(this.btnAlti_Down);
            this.panel4.Controls.Add(this.txtAltiOffset);
            this.panel4.Controls.Add(this.btnWindDirUp);
            this.panel4.Controls.Add(this.btnLux_Up_Offset);
            this.panel4.Controls.Add(this.btnAccuRainUp);
            this.panel4.Controls.Add(this.btnWindDirDown);
            this.panel4.Controls.Add(this.btnWindSpDown);
            this.panel4.Controls.Add(this.btnLux_Down_Offset);
            this.panel4.Controls.Add(this.btnAccuRainDown);
            this.panel4.Controls.Add(this.txtWindDirOffset);
            this.panel4.Controls.Add(this.txtAccuRainOffset);
            this.panel4.Controls.Add(this.txtWindSpOffset);
            this.panel4.Controls.Add(this.txtLuxOffset);
            this.panel4.Controls.Add(this.lbDegree);
            this.panel4.Controls.Add(this.btnATM_Up_Offset);
            this.panel4.Controls.Add(this.btnRain_Up_Offset);
            this.panel4.Controls.Add(this.btnATM_Down_Offset);
            this.panel4.Controls.Add(this.btnRain_Down_Offset);
            this.panel4.Controls.Add(this.txtATMOffset);
            this.panel4.Controls.Add(this.txtRainOffset);
            this.panel4.Controls.Add(this.rdo1);
            this.panel4.Controls.Add(this.rdo10);
            this.panel4.Location = new System.Drawing.Point(332, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(119, 252);
            // 
            // btnAlti_UP
            // 
            this.btnAlti_UP.Name = "btnAlti_UP";
            this.btnAlti_UP.Size = new System.Drawing.Size(21, 23);
            this.btnAlti_UP.TabIndex = 365;
            this.btnAlti_UP.Tag = "0";
            this.btnAlti_UP.Text = "+";
            this.btnAlti_UP.Location = new System.Drawing.Point(9, 208);
            this.btnAlti_UP.Click += new System.EventHandler(this.Set_AltitudeOffset);
            // 
            // btnWindSpUp
            // 
            this.btnWindSpUp.Name = "btnWindSpUp";
            this.btnWindSpUp.Size = new System.Drawing.Size(21, 23);
            this.btnWindSpUp.TabIndex = 216;
            this.btnWindSpUp.Tag = "0";
            this.btnWindSpUp.Text = "+";
            this.btnWindSpUp.Location = new System.Drawing.Point(10, 46);
            this.btnWindSpUp.Click += new System.EventHandler(this.SetWindSpeedOffset);
            // 
            // btnAlti_Down
            // 
            this.btnAlti_Down.Name = "btnAlti_Down";
            this.btnAlti_Down.Size = new System.Drawing.Size(21, 23);
            this.btnAlti_Down.TabIndex = 366;
            this.btnAlti_Down.Tag = "1";
            this.btnAlti_Down.Text = "-";
            this.btnAlti_Down.Location = new System.Drawing.Point(30, 208);
            this.btnAlti_Down.Click += new System.EventHandler(this.Set_AltitudeOffset);
            // 
            // txtAltiOffset
            // 
            this.txtAltiOffset.Name = "txtAltiOffset";
            this.txtAltiOffset.Size = new System.Drawing.Size(59, 23);
            this.txtAltiOffset.TabIndex = 367;
            this.txtAltiOffset.Location = new System.Drawing.Point(51, 208);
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
            // btnLux_Up_Offset
            // 
            this.btnLux_Up_Offset.Location = new System.Drawing.Point(9, 177);
            this.btnLux_Up_Offset.Name = "btnLux_Up_Offset";
            this.btnLux_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnLux_Up_Offset.TabIndex = 357;
            this.btnLux_Up_Offset.Tag = "0";
            this.btnLux_Up_Offset.Text = "+";
            this.btnLux_Up_Offset.Click += new System.EventHandler(this.Set_LuxOffset);
            // 
            // btnAccuRainUp
            // 
            this.btnAccuRainUp.Location = new System.Drawing.Point(9, 146);
            this.btnAccuRainUp.Name = "btnAccuRainUp";
            this.btnAccuRainUp.Size = new System.Drawing.Size(21, 23);
            this.btnAccuRainUp.TabIndex = 209;
            this.btnAccuRainUp.Tag = "0";
            this.btnAccuRainUp.Text = "+";
            this.btnAccuRainUp.Click += new System.EventHandler(this.Set_AccuRainOffset);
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
            // btnLux_Down_Offset
            // 
            this.btnLux_Down_Offset.Location = new System.Drawing.Point(30, 177);
            this.btnLux_Down_Offset.Name = "btnLux_Down_Offset";
            this.btnLux_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnLux_Down_Offset.TabIndex = 358;
            this.btnLux_Down_Offset.Tag = "1";
            this.btnLux_Down_Offset.Text = "-";
            this.btnLux_Down_Offset.Click += new System.EventHandler(this.Set_LuxOffset);
            // 
            // btnAccuRainDown
            // 
            this.btnAccuRainDown.Location = new System.Drawing.Point(30, 146);
            this.btnAccuRainDown.Name = "btnAccuRainDown";
            this.btnAccuRainDown.Size = new System.Drawing.Size(21, 23);
            this.btnAccuRainDown.TabIndex = 211;
            this.btnAccuRainDown.Tag = "1";
            this.btnAccuRainDown.Text = "-";
            this.btnAccuRainDown.Click += new System.EventHandler(this.Set_AccuRainOffset);
            // 
            // txtWindDirOffset
            // 
            this.txtWindDirOffset.Location = new System.Drawing.Point(52, 72);
            this.txtWindDirOffset.Name = "txtWindDirOffset";
            this.txtWindDirOffset.Size = new System.Drawing.Size(59, 23);
            this.txtWindDirOffset.TabIndex = 214;
            // 
            // txtAccuRainOffset
            // 
            this.txtAccuRainOffset.Location = new System.Drawing.Point(51, 146);
            this.txtAccuRainOffset.Name = "txtAccuRainOffset";
            this.txtAccuRainOffset.Size = new System.Drawing.Size(59, 23);
            this.txtAccuRainOffset.TabIndex = 213;
            // 
            // txtWindSpOffset
            // 
            this.txtWindSpOffset.Location = new System.Drawing.Point(52, 46);
            this.txtWindSpOffset.Name = "txtWindSpOffset";
            this.txtWindSpOffset.Size = new System.Drawing.Size(59, 23);
            this.txtWindSpOffset.TabIndex = 220;
            // 
            // txtLuxOffset
            // 
            this.txtLuxOffset.Location = new System.Drawing.Point(51, 177);
            this.txtLuxOffset.Name = "txtLuxOffset";
            this.txtLuxOffset.Size = new System.Drawing.Size(59, 23);
            this.txtLuxOffset.TabIndex = 359;
            // 
            // lbDegree
            // 
            this.lbDegree.Location = new System.Drawing.Point(9, 1);
            this.lbDegree.Name = "lbDegree";
            this.lbDegree.Size = new System.Drawing.Size(108, 19);
            this.lbDegree.Text = "Degree of offset";
            // 
            // btnATM_Up_Offset
            // 
            this.btnATM_Up_Offset.Location = new System.Drawing.Point(10, 96);
            this.btnATM_Up_Offset.Name = "btnATM_Up_Offset";
            this.btnATM_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnATM_Up_Offset.TabIndex = 206;
            this.btnATM_Up_Offset.Tag = "0";
            this.btnATM_Up_Offset.Text = "+";
            this.btnATM_Up_Offset.Click += new System.EventHandler(this.SetATMOffset);
            // 
            // btnRain_Up_Offset
            // 
            this.btnRain_Up_Offset.Location = new System.Drawing.Point(10, 121);
            this.btnRain_Up_Offset.Name = "btnRain_Up_Offset";
            this.btnRain_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnRain_Up_Offset.TabIndex = 206;
            this.btnRain_Up_Offset.Tag = "0";
            this.btnRain_Up_Offset.Text = "+";
            this.btnRain_Up_Offset.Click += new System.EventHandler(this.Set_RainIntensityOffset);
            // 
            // btnATM_Down_Offset
            // 
            this.btnATM_Down_Offset.Location = new System.Drawing.Point(31, 96);
            this.btnATM_Down_Offset.Name = "btnATM_Down_Offset";
            this.btnATM_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnATM_Down_Offset.TabIndex = 207;
            this.btnATM_Down_Offset.Tag = "1";
            this.btnATM_Down_Offset.Text = "-";
            this.btnATM_Down_Offset.Click += new System.EventHandler(this.SetATMOffset);
            // 
            // btnRain_Down_Offset
            // 
            this.btnRain_Down_Offset.Location = new System.Drawing.Point(31, 121);
            this.btnRain_Down_Offset.Name = "btnRain_Down_Offset";
            this.btnRain_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnRain_Down_Offset.TabIndex = 207;
            this.btnRain_Down_Offset.Tag = "1";
            this.btnRain_Down_Offset.Text = "-";
            this.btnRain_Down_Offset.Click += new System.EventHandler(this.Set_RainIntensityOffset);
            // 
            // txtATMOffset
            // 
            this.txtATMOffset.Location = new System.Drawing.Point(52, 96);
            this.txtATMOffset.Name = "txtATMOffset";
            this.txtATMOffset.Size = new System.Drawing.Size(59, 23);
            this.txtATMOffset.TabIndex = 208;
            // 
            // txtRainOffset
            // 
            this.txtRainOffset.Location = new System.Drawing.Point(52, 121);
            this.txtRainOffset.Name = "txtRainOffset";
            this.txtRainOffset.Size = new System.Drawing.Size(59, 23);
            this.txtRainOffset.TabIndex = 208;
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
            this.btnHClearCO.Location = new System.Drawing.Point(649, 99);
            this.btnHClearCO.Name = "btnHClearCO";
            this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO.TabIndex = 156;
            this.btnHClearCO.Tag = "ATM";
            this.btnHClearCO.Text = "Clear Latch";
            this.btnHClearCO.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCO2
            // 
            this.btnHClearCO2.Location = new System.Drawing.Point(649, 124);
            this.btnHClearCO2.Name = "btnHClearCO2";
            this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO2.TabIndex = 156;
            this.btnHClearCO2.Tag = "RainIntensity";
            this.btnHClearCO2.Text = "Clear Latch";
            this.btnHClearCO2.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbATM
            // 
            this.lbATM.Location = new System.Drawing.Point(10, 96);
            this.lbATM.Name = "lbATM";
            this.lbATM.Size = new System.Drawing.Size(195, 19);
            this.lbATM.Text = "Atmospheric Pressure (hPa)";
            // 
            // txtAIATM
            // 
            this.txtAIATM.Location = new System.Drawing.Point(231, 96);
            this.txtAIATM.Name = "txtAIATM";
            this.txtAIATM.Size = new System.Drawing.Size(99, 23);
            this.txtAIATM.TabIndex = 119;
            // 
            // lbRain
            // 
            this.lbRain.Location = new System.Drawing.Point(10, 121);
            this.lbRain.Name = "lbRain";
            this.lbRain.Size = new System.Drawing.Size(218, 19);
            this.lbRain.Text = "Precipitation Intensity (mm/h)";
            // 
            // txtAIRain
            // 
            this.txtAIRain.Location = new System.Drawing.Point(231, 121);
            this.txtAIRain.Name = "txtAIRain";
            this.txtAIRain.Size = new System.Drawing.Size(99, 23);
            this.txtAIRain.TabIndex = 119;
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt5);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt4);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt3);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt2);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt1);
            this.tbAlarm.Controls.Add(this.lbPMAlarmCnt0);
            this.tbAlarm.Controls.Add(this.cboModePMCnt5);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt5);
            this.tbAlarm.Controls.Add(this.cboModePMCnt4);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt4);
            this.tbAlarm.Controls.Add(this.cboModePMCnt3);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt3);
            this.tbAlarm.Controls.Add(this.cboModePMCnt2);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt2);
            this.tbAlarm.Controls.Add(this.cboModePMCnt1);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt1);
            this.tbAlarm.Controls.Add(this.cboModePMCnt0);
            this.tbAlarm.Controls.Add(this.txtHLimitPMCnt0);
            this.tbAlarm.Controls.Add(this.pic10);
            this.tbAlarm.Controls.Add(this.lbPM10Alarm);
            this.tbAlarm.Controls.Add(this.cboModePM10);
            this.tbAlarm.Controls.Add(this.txtHLimitPM10);
            this.tbAlarm.Controls.Add(this.pic1);
            this.tbAlarm.Controls.Add(this.lbPM1Alarm);
            this.tbAlarm.Controls.Add(this.cboModePM1);
            this.tbAlarm.Controls.Add(this.txtHLimitPM1);
            this.tbAlarm.Controls.Add(this.pic25);
            this.tbAlarm.Controls.Add(this.lbPM25Alarm);
            this.tbAlarm.Controls.Add(this.cboModePM25);
            this.tbAlarm.Controls.Add(this.txtHLimitPM25);
            this.tbAlarm.Controls.Add(this.txtLLimitATM);
            this.tbAlarm.Controls.Add(this.lbAltiAlm);
            this.tbAlarm.Controls.Add(this.txtHLimitAlti);
            this.tbAlarm.Controls.Add(this.cboAlti);
            this.tbAlarm.Controls.Add(this.txtLLimitAlti);
            this.tbAlarm.Controls.Add(this.lbLuxAlm);
            this.tbAlarm.Controls.Add(this.txtHLimitLux);
            this.tbAlarm.Controls.Add(this.cboLux);
            this.tbAlarm.Controls.Add(this.txtLLimitLux);
            this.tbAlarm.Controls.Add(this.txtLLimitWindDir);
            this.tbAlarm.Controls.Add(this.lbAccuRainAlm);
            this.tbAlarm.Controls.Add(this.cboModeAccuRain);
            this.tbAlarm.Controls.Add(this.txtHLimitAccuRain);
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
            this.tbAlarm.Controls.Add(this.lbATMAlm);
            this.tbAlarm.Controls.Add(this.cboModeATM);
            this.tbAlarm.Controls.Add(this.txtHLimitATM);
            this.tbAlarm.Controls.Add(this.lbRainAlm);
            this.tbAlarm.Controls.Add(this.cboModeRain);
            this.tbAlarm.Controls.Add(this.txtHLimitRain);
            this.tbAlarm.Controls.Add(this.btnSetAlarm);
            this.tbAlarm.Controls.Add(this.lbLowLimit);
            this.tbAlarm.Controls.Add(this.lbAlarmMode);
            this.tbAlarm.Controls.Add(this.lbHighLimit);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(807, 738);
            this.tbAlarm.Text = "Alarm";
            // 
            // lbPMAlarmCnt5
            // 
            this.lbPMAlarmCnt5.Location = new System.Drawing.Point(10, 461);
            this.lbPMAlarmCnt5.Name = "lbPMAlarmCnt5";
            this.lbPMAlarmCnt5.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt5.Text = "particle count(7.5-10.0um)";
            // 
            // lbPMAlarmCnt4
            // 
            this.lbPMAlarmCnt4.Location = new System.Drawing.Point(10, 435);
            this.lbPMAlarmCnt4.Name = "lbPMAlarmCnt4";
            this.lbPMAlarmCnt4.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt4.Text = "particle count(5.0-7.5um)";
            // 
            // lbPMAlarmCnt3
            // 
            this.lbPMAlarmCnt3.Location = new System.Drawing.Point(10, 409);
            this.lbPMAlarmCnt3.Name = "lbPMAlarmCnt3";
            this.lbPMAlarmCnt3.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt3.Text = "particle count(2.5-5.0um)";
            // 
            // lbPMAlarmCnt2
            // 
            this.lbPMAlarmCnt2.Location = new System.Drawing.Point(10, 383);
            this.lbPMAlarmCnt2.Name = "lbPMAlarmCnt2";
            this.lbPMAlarmCnt2.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt2.Text = "particle count(1.0-2.5um)";
            // 
            // lbPMAlarmCnt1
            // 
            this.lbPMAlarmCnt1.Location = new System.Drawing.Point(10, 357);
            this.lbPMAlarmCnt1.Name = "lbPMAlarmCnt1";
            this.lbPMAlarmCnt1.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt1.Text = "particle count(0.5-1.0um)";
            // 
            // lbPMAlarmCnt0
            // 
            this.lbPMAlarmCnt0.Location = new System.Drawing.Point(10, 331);
            this.lbPMAlarmCnt0.Name = "lbPMAlarmCnt0";
            this.lbPMAlarmCnt0.Size = new System.Drawing.Size(186, 19);
            this.lbPMAlarmCnt0.Text = "particle count(0.3-0.5um)";
            // 
            // cboModePMCnt5
            // 
            this.cboModePMCnt5.Items.Add("Disable");
            this.cboModePMCnt5.Items.Add("Momentary");
            this.cboModePMCnt5.Items.Add("Latch");
            this.cboModePMCnt5.Location = new System.Drawing.Point(227, 461);
            this.cboModePMCnt5.Name = "cboModePMCnt5";
            this.cboModePMCnt5.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt5.TabIndex = 640;
            // 
            // txtHLimitPMCnt5
            // 
            this.txtHLimitPMCnt5.Location = new System.Drawing.Point(410, 461);
            this.txtHLimitPMCnt5.Name = "txtHLimitPMCnt5";
            this.txtHLimitPMCnt5.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt5.TabIndex = 639;
            // 
            // cboModePMCnt4
            // 
            this.cboModePMCnt4.Items.Add("Disable");
            this.cboModePMCnt4.Items.Add("Momentary");
            this.cboModePMCnt4.Items.Add("Latch");
            this.cboModePMCnt4.Location = new System.Drawing.Point(227, 435);
            this.cboModePMCnt4.Name = "cboModePMCnt4";
            this.cboModePMCnt4.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt4.TabIndex = 638;
            // 
            // txtHLimitPMCnt4
            // 
            this.txtHLimitPMCnt4.Location = new System.Drawing.Point(410, 435);
            this.txtHLimitPMCnt4.Name = "txtHLimitPMCnt4";
            this.txtHLimitPMCnt4.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt4.TabIndex = 637;
            // 
            // cboModePMCnt3
            // 
            this.cboModePMCnt3.Items.Add("Disable");
            this.cboModePMCnt3.Items.Add("Momentary");
            this.cboModePMCnt3.Items.Add("Latch");
            this.cboModePMCnt3.Location = new System.Drawing.Point(227, 409);
            this.cboModePMCnt3.Name = "cboModePMCnt3";
            this.cboModePMCnt3.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt3.TabIndex = 636;
            // 
            // txtHLimitPMCnt3
            // 
            this.txtHLimitPMCnt3.Location = new System.Drawing.Point(410, 409);
            this.txtHLimitPMCnt3.Name = "txtHLimitPMCnt3";
            this.txtHLimitPMCnt3.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt3.TabIndex = 635;
            // 
            // cboModePMCnt2
            // 
            this.cboModePMCnt2.Items.Add("Disable");
            this.cboModePMCnt2.Items.Add("Momentary");
            this.cboModePMCnt2.Items.Add("Latch");
            this.cboModePMCnt2.Location = new System.Drawing.Point(227, 383);
            this.cboModePMCnt2.Name = "cboModePMCnt2";
            this.cboModePMCnt2.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt2.TabIndex = 634;
            // 
            // txtHLimitPMCnt2
            // 
            this.txtHLimitPMCnt2.Location = new System.Drawing.Point(410, 383);
            this.txtHLimitPMCnt2.Name = "txtHLimitPMCnt2";
            this.txtHLimitPMCnt2.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt2.TabIndex = 633;
            // 
            // cboModePMCnt1
            // 
            this.cboModePMCnt1.Items.Add("Disable");
            this.cboModePMCnt1.Items.Add("Momentary");
            this.cboModePMCnt1.Items.Add("Latch");
            this.cboModePMCnt1.Location = new System.Drawing.Point(227, 357);
            this.cboModePMCnt1.Name = "cboModePMCnt1";
            this.cboModePMCnt1.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt1.TabIndex = 632;
            // 
            // txtHLimitPMCnt1
            // 
            this.txtHLimitPMCnt1.Location = new System.Drawing.Point(410, 357);
            this.txtHLimitPMCnt1.Name = "txtHLimitPMCnt1";
            this.txtHLimitPMCnt1.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt1.TabIndex = 631;
            // 
            // cboModePMCnt0
            // 
            this.cboModePMCnt0.Items.Add("Disable");
            this.cboModePMCnt0.Items.Add("Momentary");
            this.cboModePMCnt0.Items.Add("Latch");
            this.cboModePMCnt0.Location = new System.Drawing.Point(227, 331);
            this.cboModePMCnt0.Name = "cboModePMCnt0";
            this.cboModePMCnt0.Size = new System.Drawing.Size(91, 23);
            this.cboModePMCnt0.TabIndex = 630;
            // 
            // txtHLimitPMCnt0
            // 
            this.txtHLimitPMCnt0.Location = new System.Drawing.Point(410, 331);
            this.txtHLimitPMCnt0.Name = "txtHLimitPMCnt0";
            this.txtHLimitPMCnt0.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPMCnt0.TabIndex = 629;
            // 
            // pic10
            // 
            this.pic10.Image = ((System.Drawing.Image)(resources.GetObject("pic10.Image")));
            this.pic10.Location = new System.Drawing.Point(64, 305);
            this.pic10.Name = "pic10";
            this.pic10.Size = new System.Drawing.Size(33, 23);
            this.pic10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM10Alarm
            // 
            this.lbPM10Alarm.Location = new System.Drawing.Point(10, 305);
            this.lbPM10Alarm.Name = "lbPM10Alarm";
            this.lbPM10Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM10Alarm.Text = "PM10";
            // 
            // cboModePM10
            // 
            this.cboModePM10.Items.Add("Disable");
            this.cboModePM10.Items.Add("Momentary");
            this.cboModePM10.Items.Add("Latch");
            this.cboModePM10.Location = new System.Drawing.Point(227, 305);
            this.cboModePM10.Name = "cboModePM10";
            this.cboModePM10.Size = new System.Drawing.Size(91, 23);
            this.cboModePM10.TabIndex = 628;
            // 
            // txtHLimitPM10
            // 
            this.txtHLimitPM10.Location = new System.Drawing.Point(410, 305);
            this.txtHLimitPM10.Name = "txtHLimitPM10";
            this.txtHLimitPM10.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM10.TabIndex = 627;
            // 
            // pic1
            // 
            this.pic1.Image = ((System.Drawing.Image)(resources.GetObject("pic1.Image")));
            this.pic1.Location = new System.Drawing.Point(64, 279);
            this.pic1.Name = "pic1";
            this.pic1.Size = new System.Drawing.Size(33, 23);
            this.pic1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM1Alarm
            // 
            this.lbPM1Alarm.Location = new System.Drawing.Point(10, 279);
            this.lbPM1Alarm.Name = "lbPM1Alarm";
            this.lbPM1Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM1Alarm.Text = "PM1.0";
            // 
            // cboModePM1
            // 
            this.cboModePM1.Items.Add("Disable");
            this.cboModePM1.Items.Add("Momentary");
            this.cboModePM1.Items.Add("Latch");
            this.cboModePM1.Location = new System.Drawing.Point(227, 279);
            this.cboModePM1.Name = "cboModePM1";
            this.cboModePM1.Size = new System.Drawing.Size(91, 23);
            this.cboModePM1.TabIndex = 626;
            // 
            // txtHLimitPM1
            // 
            this.txtHLimitPM1.Location = new System.Drawing.Point(410, 279);
            this.txtHLimitPM1.Name = "txtHLimitPM1";
            this.txtHLimitPM1.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM1.TabIndex = 625;
            // 
            // pic25
            // 
            this.pic25.Image = ((System.Drawing.Image)(resources.GetObject("pic25.Image")));
            this.pic25.Location = new System.Drawing.Point(64, 253);
            this.pic25.Name = "pic25";
            this.pic25.Size = new System.Drawing.Size(33, 23);
            this.pic25.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbPM25Alarm
            // 
            this.lbPM25Alarm.Location = new System.Drawing.Point(10, 253);
            this.lbPM25Alarm.Name = "lbPM25Alarm";
            this.lbPM25Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM25Alarm.Text = "PM2.5";
            // 
            // cboModePM25
            // 
            this.cboModePM25.Items.Add("Disable");
            this.cboModePM25.Items.Add("Momentary");
            this.cboModePM25.Items.Add("Latch");
            this.cboModePM25.Location = new System.Drawing.Point(227, 253);
            this.cboModePM25.Name = "cboModePM25";
            this.cboModePM25.Size = new System.Drawing.Size(91, 23);
            this.cboModePM25.TabIndex = 624;
            // 
            // txtHLimitPM25
            // 
            this.txtHLimitPM25.Location = new System.Drawing.Point(410, 253);
            this.txtHLimitPM25.Name = "txtHLimitPM25";
            this.txtHLimitPM25.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM25.TabIndex = 623;
            // 
            // txtLLimitATM
            // 
            this.txtLLimitATM.Location = new System.Drawing.Point(325, 91);
            this.txtLLimitATM.Name = "txtLLimitATM";
            this.txtLLimitATM.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitATM.TabIndex = 595;
            // 
            // lbAltiAlm
            // 
            this.lbAltiAlm.Location = new System.Drawing.Point(10, 201);
            this.lbAltiAlm.Name = "lbAltiAlm";
            this.lbAltiAlm.Size = new System.Drawing.Size(149, 19);
            this.lbAltiAlm.Text = "Altitude (m)";
            // 
            // txtHLimitAlti
            // 
            this.txtHLimitAlti.Location = new System.Drawing.Point(410, 202);
            this.txtHLimitAlti.Name = "txtHLimitAlti";
            this.txtHLimitAlti.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitAlti.TabIndex = 593;
            // 
            // cboAlti
            // 
            this.cboAlti.Items.Add("Disable");
            this.cboAlti.Items.Add("Momentary");
            this.cboAlti.Items.Add("Latched");
            this.cboAlti.Location = new System.Drawing.Point(227, 201);
            this.cboAlti.Name = "cboAlti";
            this.cboAlti.Size = new System.Drawing.Size(91, 23);
            this.cboAlti.TabIndex = 591;
            // 
            // txtLLimitAlti
            // 
            this.txtLLimitAlti.Location = new System.Drawing.Point(325, 202);
            this.txtLLimitAlti.Name = "txtLLimitAlti";
            this.txtLLimitAlti.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitAlti.TabIndex = 592;
            // 
            // lbLuxAlm
            // 
            this.lbLuxAlm.Location = new System.Drawing.Point(10, 175);
            this.lbLuxAlm.Name = "lbLuxAlm";
            this.lbLuxAlm.Size = new System.Drawing.Size(149, 19);
            this.lbLuxAlm.Text = "Ambient Light (lux)";
            // 
            // txtHLimitLux
            // 
            this.txtHLimitLux.Location = new System.Drawing.Point(410, 175);
            this.txtHLimitLux.Name = "txtHLimitLux";
            this.txtHLimitLux.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitLux.TabIndex = 588;
            // 
            // cboLux
            // 
            this.cboLux.Items.Add("Disable");
            this.cboLux.Items.Add("Momentary");
            this.cboLux.Items.Add("Latched");
            this.cboLux.Location = new System.Drawing.Point(227, 175);
            this.cboLux.Name = "cboLux";
            this.cboLux.Size = new System.Drawing.Size(91, 23);
            this.cboLux.TabIndex = 586;
            // 
            // txtLLimitLux
            // 
            this.txtLLimitLux.Location = new System.Drawing.Point(325, 175);
            this.txtLLimitLux.Name = "txtLLimitLux";
            this.txtLLimitLux.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitLux.TabIndex = 587;
            // 
            // txtLLimitWindDir
            // 
            this.txtLLimitWindDir.Location = new System.Drawing.Point(325, 62);
            this.txtLLimitWindDir.Name = "txtLLimitWindDir";
            this.txtLLimitWindDir.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitWindDir.TabIndex = 568;
            // 
            // lbAccuRainAlm
            // 
            this.lbAccuRainAlm.Location = new System.Drawing.Point(10, 152);
            this.lbAccuRainAlm.Name = "lbAccuRainAlm";
            this.lbAccuRainAlm.Size = new System.Drawing.Size(207, 19);
            this.lbAccuRainAlm.Text = "Accumulated Precipitation (mm)";
            // 
            // cboModeAccuRain
            // 
            this.cboModeAccuRain.Items.Add("Disable");
            this.cboModeAccuRain.Items.Add("Momentary");
            this.cboModeAccuRain.Items.Add("Latch");
            this.cboModeAccuRain.Location = new System.Drawing.Point(227, 148);
            this.cboModeAccuRain.Name = "cboModeAccuRain";
            this.cboModeAccuRain.Size = new System.Drawing.Size(91, 23);
            this.cboModeAccuRain.TabIndex = 553;
            // 
            // txtHLimitAccuRain
            // 
            this.txtHLimitAccuRain.Location = new System.Drawing.Point(410, 147);
            this.txtHLimitAccuRain.Name = "txtHLimitAccuRain";
            this.txtHLimitAccuRain.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitAccuRain.TabIndex = 552;
            // 
            // lbWindSpAlm
            // 
            this.lbWindSpAlm.Location = new System.Drawing.Point(10, 36);
            this.lbWindSpAlm.Name = "lbWindSpAlm";
            this.lbWindSpAlm.Size = new System.Drawing.Size(150, 19);
            this.lbWindSpAlm.Text = "Wind Speed (m/s)";
            // 
            // cboModeWindSp
            // 
            this.cboModeWindSp.Items.Add("Disable");
            this.cboModeWindSp.Items.Add("Momentary");
            this.cboModeWindSp.Items.Add("Latch");
            this.cboModeWindSp.Location = new System.Drawing.Point(227, 32);
            this.cboModeWindSp.Name = "cboModeWindSp";
            this.cboModeWindSp.Size = new System.Drawing.Size(91, 23);
            this.cboModeWindSp.TabIndex = 547;
            // 
            // txtHLimitWindSp
            // 
            this.txtHLimitWindSp.Location = new System.Drawing.Point(410, 31);
            this.txtHLimitWindSp.Name = "txtHLimitWindSp";
            this.txtHLimitWindSp.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitWindSp.TabIndex = 546;
            // 
            // lbWindDirAlm
            // 
            this.lbWindDirAlm.Location = new System.Drawing.Point(10, 66);
            this.lbWindDirAlm.Name = "lbWindDirAlm";
            this.lbWindDirAlm.Size = new System.Drawing.Size(164, 19);
            this.lbWindDirAlm.Text = "Wind Direction (degree)";
            // 
            // cboModeWindDir
            // 
            this.cboModeWindDir.Items.Add("Disable");
            this.cboModeWindDir.Items.Add("Momentary");
            this.cboModeWindDir.Items.Add("Latch");
            this.cboModeWindDir.Location = new System.Drawing.Point(227, 62);
            this.cboModeWindDir.Name = "cboModeWindDir";
            this.cboModeWindDir.Size = new System.Drawing.Size(91, 23);
            this.cboModeWindDir.TabIndex = 541;
            // 
            // txtHLimitWindDir
            // 
            this.txtHLimitWindDir.Location = new System.Drawing.Point(410, 61);
            this.txtHLimitWindDir.Name = "txtHLimitWindDir";
            this.txtHLimitWindDir.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitWindDir.TabIndex = 540;
            // 
            // txtHLimitDewF
            // 
            this.txtHLimitDewF.Location = new System.Drawing.Point(405, 630);
            this.txtHLimitDewF.Name = "txtHLimitDewF";
            this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewF.TabIndex = 519;
            this.txtHLimitDewF.Tag = "HiDF";
            this.txtHLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitDewF
            // 
            this.txtLLimitDewF.Location = new System.Drawing.Point(320, 630);
            this.txtLLimitDewF.Name = "txtLLimitDewF";
            this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewF.TabIndex = 518;
            this.txtLLimitDewF.Tag = "LoDF";
            this.txtLLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitTempF
            // 
            this.txtLLimitTempF.Location = new System.Drawing.Point(320, 578);
            this.txtLLimitTempF.Name = "txtLLimitTempF";
            this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempF.TabIndex = 517;
            this.txtLLimitTempF.Tag = "LoTF";
            this.txtLLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitTempF
            // 
            this.txtHLimitTempF.Location = new System.Drawing.Point(405, 578);
            this.txtHLimitTempF.Name = "txtHLimitTempF";
            this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempF.TabIndex = 516;
            this.txtHLimitTempF.Tag = "HiTF";
            this.txtHLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitDewC
            // 
            this.txtHLimitDewC.Location = new System.Drawing.Point(405, 604);
            this.txtHLimitDewC.Name = "txtHLimitDewC";
            this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewC.TabIndex = 515;
            this.txtHLimitDewC.Tag = "HiDC";
            this.txtHLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitDewC
            // 
            this.txtLLimitDewC.Location = new System.Drawing.Point(320, 604);
            this.txtLLimitDewC.Name = "txtLLimitDewC";
            this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewC.TabIndex = 514;
            this.txtLLimitDewC.Tag = "LoDC";
            this.txtLLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitTempC
            // 
            this.txtLLimitTempC.Location = new System.Drawing.Point(320, 552);
            this.txtLLimitTempC.Name = "txtLLimitTempC";
            this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempC.TabIndex = 513;
            this.txtLLimitTempC.Tag = "LoTC";
            this.txtLLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(405, 552);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 512;
            this.txtHLimitTempC.Tag = "HiTC";
            this.txtHLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 578);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 19);
            this.label10.Text = "Temperature (F)";
            // 
            // cboModeTempF
            // 
            this.cboModeTempF.Items.Add("Disable");
            this.cboModeTempF.Items.Add("Momentary");
            this.cboModeTempF.Items.Add("Latch");
            this.cboModeTempF.Location = new System.Drawing.Point(222, 578);
            this.cboModeTempF.Name = "cboModeTempF";
            this.cboModeTempF.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempF.TabIndex = 510;
            this.cboModeTempF.SelectedIndexChanged += new System.EventHandler(this.cboModeTempF_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 630);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(174, 19);
            this.label9.Text = "Dew Point Temperature (F)";
            // 
            // cboModeDewF
            // 
            this.cboModeDewF.Items.Add("Disable");
            this.cboModeDewF.Items.Add("Momentary");
            this.cboModeDewF.Items.Add("Latch");
            this.cboModeDewF.Location = new System.Drawing.Point(222, 630);
            this.cboModeDewF.Name = "cboModeDewF";
            this.cboModeDewF.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewF.TabIndex = 508;
            this.cboModeDewF.SelectedIndexChanged += new System.EventHandler(this.cboModeDewF_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 526);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 19);
            this.label13.Text = "Humidity (%)";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 552);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(136, 19);
            this.label15.Text = "Temperature (C)";
            // 
            // txtLLimitHumid
            // 
            this.txtLLimitHumid.Location = new System.Drawing.Point(320, 526);
            this.txtLLimitHumid.Name = "txtLLimitHumid";
            this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitHumid.TabIndex = 504;
            // 
            // cboModeDewC
            // 
            this.cboModeDewC.Items.Add("Disable");
            this.cboModeDewC.Items.Add("Momentary");
            this.cboModeDewC.Items.Add("Latch");
            this.cboModeDewC.Location = new System.Drawing.Point(222, 604);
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
            this.cboModeHumid.Location = new System.Drawing.Point(222, 526);
            this.cboModeHumid.Name = "cboModeHumid";
            this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
            this.cboModeHumid.TabIndex = 502;
            // 
            // txtHLimitHumid
            // 
            this.txtHLimitHumid.Location = new System.Drawing.Point(405, 526);
            this.txtHLimitHumid.Name = "txtHLimitHumid";
            this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHumid.TabIndex = 501;
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.Add("Disable");
            this.cboModeTempC.Items.Add("Momentary");
            this.cboModeTempC.Items.Add("Latch");
            this.cboModeTempC.Location = new System.Drawing.Point(222, 552);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 500;
            this.cboModeTempC.SelectedIndexChanged += new System.EventHandler(this.cboModeTempC_SelectedIndexChanged);
            // 
            // lbATMAlm
            // 
            this.lbATMAlm.Location = new System.Drawing.Point(10, 96);
            this.lbATMAlm.Name = "lbATMAlm";
            this.lbATMAlm.Size = new System.Drawing.Size(195, 19);
            this.lbATMAlm.Text = "Atmospheric Pressure (hPa)";
            // 
            // cboModeATM
            // 
            this.cboModeATM.Items.Add("Disable");
            this.cboModeATM.Items.Add("Momentary");
            this.cboModeATM.Items.Add("Latch");
            this.cboModeATM.Location = new System.Drawing.Point(227, 92);
            this.cboModeATM.Name = "cboModeATM";
            this.cboModeATM.Size = new System.Drawing.Size(91, 23);
            this.cboModeATM.TabIndex = 224;
            // 
            // txtHLimitATM
            // 
            this.txtHLimitATM.Location = new System.Drawing.Point(410, 90);
            this.txtHLimitATM.Name = "txtHLimitATM";
            this.txtHLimitATM.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitATM.TabIndex = 223;
            // 
            // lbRainAlm
            // 
            this.lbRainAlm.Location = new System.Drawing.Point(10, 124);
            this.lbRainAlm.Name = "lbRainAlm";
            this.lbRainAlm.Size = new System.Drawing.Size(195, 19);
            this.lbRainAlm.Text = "Precipitation Intensity (mm/h)";
            // 
            // cboModeRain
            // 
            this.cboModeRain.Items.Add("Disable");
            this.cboModeRain.Items.Add("Momentary");
            this.cboModeRain.Items.Add("Latch");
            this.cboModeRain.Location = new System.Drawing.Point(227, 120);
            this.cboModeRain.Name = "cboModeRain";
            this.cboModeRain.Size = new System.Drawing.Size(91, 23);
            this.cboModeRain.TabIndex = 140;
            // 
            // txtHLimitRain
            // 
            this.txtHLimitRain.Location = new System.Drawing.Point(410, 119);
            this.txtHLimitRain.Name = "txtHLimitRain";
            this.txtHLimitRain.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitRain.TabIndex = 139;
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(501, 681);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
            this.btnSetAlarm.TabIndex = 126;
            this.btnSetAlarm.Text = "Set Alarm Configurations";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // lbLowLimit
            // 
            this.lbLowLimit.Location = new System.Drawing.Point(334, 5);
            this.lbLowLimit.Name = "lbLowLimit";
            this.lbLowLimit.Size = new System.Drawing.Size(77, 20);
            this.lbLowLimit.Text = "Low Limit";
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(223, 5);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(101, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(420, 5);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(807, 738);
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
            this.lbDO3.Size = new System.Drawing.Size(50, 22);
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
            this.lbDO2.Size = new System.Drawing.Size(50, 22);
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
            this.lbDO1.Size = new System.Drawing.Size(50, 22);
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
            this.lbDO0.Size = new System.Drawing.Size(50, 22);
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
            this.tbWDT.Size = new System.Drawing.Size(807, 738);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbBaseline
            // 
            this.tbBaseline.Controls.Add(this.panelSys);
            this.tbBaseline.Location = new System.Drawing.Point(4, 25);
            this.tbBaseline.Name = "tbBaseline";
            this.tbBaseline.Size = new System.Drawing.Size(807, 738);
            this.tbBaseline.Text = "CO2 Baseline Correction";
            // 
            // panelSys
            // 
            this.panelSys.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelSys.Controls.Add(this.lbLCD);
            this.panelSys.Controls.Add(this.btnEdit);
            this.panelSys.Controls.Add(this.ckBaseLine);
            this.panelSys.Controls.Add(this.lbBackLigh);
            this.panelSys.Controls.Add(this.txtBackLight);
            this.panelSys.Controls.Add(this.trkBackLight);
            this.panelSys.Location = new System.Drawing.Point(8, 13);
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
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(505, 222);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(89, 42);
            this.btnEdit.TabIndex = 176;
            this.btnEdit.Text = "Apply";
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
            // 
            // trkBackLight
            // 
            this.trkBackLight.Location = new System.Drawing.Point(17, 88);
            this.trkBackLight.Maximum = 255;
            this.trkBackLight.Name = "trkBackLight";
            this.trkBackLight.Size = new System.Drawing.Size(591, 48);
            this.trkBackLight.TabIndex = 122;
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(807, 738);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(807, 738);
            this.tbSummary.Text = "Summary";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(807, 738);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(807, 738);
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
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(5, 775);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 205;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 814);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(819, 24);
            // 
            // tmrRefresh
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmDLW112x
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(819, 838);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.lbAlmBuzzer);
            this.Controls.Add(this.lbSec);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Name = "frmDLW112x";
            this.Text = "frmDLW112x";
            this.Load += new System.EventHandler(this.frmDLW112x_Load);
            this.Activated += new System.EventHandler(this.frmDLW112x_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDLW112x_Closing);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tbBaseline.ResumeLayout(false);
            this.panelSys.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
