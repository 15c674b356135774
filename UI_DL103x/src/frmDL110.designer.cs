namespace LANNOTRA
{
    partial class frmDL110
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDL110));
			this.btnLux_Up_Offset = new System.Windows.Forms.Button();
			this.btnLux_Down_Offset = new System.Windows.Forms.Button();
			this.tabAI = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.lbBase = new System.Windows.Forms.Label();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbAI = new System.Windows.Forms.TabPage();
			this.panelTemp = new System.Windows.Forms.Panel();
			this.pnlTempLatch = new System.Windows.Forms.Panel();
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
			this.btnLClearHumid = new System.Windows.Forms.Button();
			this.btnHClearHumid = new System.Windows.Forms.Button();
			this.btnLClearDewC = new System.Windows.Forms.Button();
			this.btnLClearDewF = new System.Windows.Forms.Button();
			this.btnHClearDewF = new System.Windows.Forms.Button();
			this.btnHClearDewC = new System.Windows.Forms.Button();
			this.btnLClearTempF = new System.Windows.Forms.Button();
			this.btnHClearTempF = new System.Windows.Forms.Button();
			this.btnLClearTempC = new System.Windows.Forms.Button();
			this.btnHClearTempC = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtAIDewF = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAITempF = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.rdo01th = new System.Windows.Forms.RadioButton();
			this.rdo1 = new System.Windows.Forms.RadioButton();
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
			this.panelLatch = new System.Windows.Forms.Panel();
			this.lbLAlarmLux = new System.Windows.Forms.PictureBox();
			this.lbHAlarmLux = new System.Windows.Forms.PictureBox();
			this.lbLAlm = new System.Windows.Forms.Label();
			this.btnHClearCO2 = new System.Windows.Forms.Button();
			this.btnHClearCO = new System.Windows.Forms.Button();
			this.lbHAlm = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.rdoLux1 = new System.Windows.Forms.RadioButton();
			this.rdoLux10 = new System.Windows.Forms.RadioButton();
			this.txtLuxOffset = new System.Windows.Forms.TextBox();
			this.txtAIAmbient = new System.Windows.Forms.TextBox();
			this.lbAmbient = new System.Windows.Forms.Label();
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
			this.cboTempF = new System.Windows.Forms.ComboBox();
			this.ckHDewF = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cboDewF = new System.Windows.Forms.ComboBox();
			this.ckHDewC = new System.Windows.Forms.CheckBox();
			this.ckHTemC = new System.Windows.Forms.CheckBox();
			this.ckHHum = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.txtHumL = new System.Windows.Forms.TextBox();
			this.cboDewC = new System.Windows.Forms.ComboBox();
			this.cboHumid = new System.Windows.Forms.ComboBox();
			this.txtHumH = new System.Windows.Forms.TextBox();
			this.cboTempC = new System.Windows.Forms.ComboBox();
			this.cboBuzzer = new System.Windows.Forms.ComboBox();
			this.lbSec = new System.Windows.Forms.Label();
			this.txtBuzzer = new System.Windows.Forms.TextBox();
			this.lbAlmBuzzer = new System.Windows.Forms.Label();
			this.ckHAmb = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.lbAlmLux = new System.Windows.Forms.Label();
			this.btnSetAlarm = new System.Windows.Forms.Button();
			this.lbAlarmMode = new System.Windows.Forms.Label();
			this.txtAmbL = new System.Windows.Forms.TextBox();
			this.cboAmbient = new System.Windows.Forms.ComboBox();
			this.txtAmbH = new System.Windows.Forms.TextBox();
			this.lbLowAlarm = new System.Windows.Forms.Label();
			this.lbHighAlarm = new System.Windows.Forms.Label();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.panelDO = new System.Windows.Forms.Panel();
			this.cKDO3 = new System.Windows.Forms.CheckBox();
			this.lbDO3 = new System.Windows.Forms.Label();
			this.cKDO2 = new System.Windows.Forms.CheckBox();
			this.lbDO2 = new System.Windows.Forms.Label();
			this.cKDO1 = new System.Windows.Forms.CheckBox();
			this.lbDO1 = new System.Windows.Forms.Label();
			this.rdo_DO = new System.Windows.Forms.RadioButton();
			this.cKDO0 = new System.Windows.Forms.CheckBox();
			this.lbDO0 = new System.Windows.Forms.Label();
			this.rdo_SA = new System.Windows.Forms.RadioButton();
			this.rdo_PO = new System.Windows.Forms.RadioButton();
			this.btnSafeValue = new System.Windows.Forms.Button();
			this.btnPowerOn = new System.Windows.Forms.Button();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.tbLogger = new System.Windows.Forms.TabPage();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.tbSummary = new System.Windows.Forms.TabPage();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnExit = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tmrRefresh = new System.Windows.Forms.Timer();
			this.tabAI.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tbAI.SuspendLayout();
			this.panelTemp.SuspendLayout();
			this.pnlTempLatch.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panelLatch.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tbAlarm.SuspendLayout();
			this.tbDO.SuspendLayout();
			this.panelDO.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnLux_Up_Offset
			// 
			this.btnLux_Up_Offset.Location = new System.Drawing.Point(10, 53);
			this.btnLux_Up_Offset.Name = "btnLux_Up_Offset";
			this.btnLux_Up_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnLux_Up_Offset.TabIndex = 203;
			this.btnLux_Up_Offset.Tag = "0";
			this.btnLux_Up_Offset.Text = "+";
			this.btnLux_Up_Offset.Click += new System.EventHandler(this.btnLux_Up_Offset_Click);
			// 
			// btnLux_Down_Offset
			// 
			this.btnLux_Down_Offset.Location = new System.Drawing.Point(31, 53);
			this.btnLux_Down_Offset.Name = "btnLux_Down_Offset";
			this.btnLux_Down_Offset.Size = new System.Drawing.Size(21, 23);
			this.btnLux_Down_Offset.TabIndex = 204;
			this.btnLux_Down_Offset.Tag = "1";
			this.btnLux_Down_Offset.Text = "-";
			this.btnLux_Down_Offset.Click += new System.EventHandler(this.btnLux_Down_Offset_Click);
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
			this.tabAI.Location = new System.Drawing.Point(8, 2);
			this.tabAI.Name = "tabAI";
			this.tabAI.SelectedIndex = 0;
			this.tabAI.Size = new System.Drawing.Size(849, 384);
			this.tabAI.TabIndex = 134;
			this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.lbBase);
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(841, 355);
			this.tbConfiguration.Text = "Configuration";
			// 
			// lbBase
			// 
			this.lbBase.BackColor = System.Drawing.Color.White;
			this.lbBase.Location = new System.Drawing.Point(608, 272);
			this.lbBase.Name = "lbBase";
			this.lbBase.Size = new System.Drawing.Size(120, 22);
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(524, 309);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(224, 28);
			this.btnSetting.TabIndex = 112;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// tbAI
			// 
			this.tbAI.Controls.Add(this.panelTemp);
			this.tbAI.Controls.Add(this.panelLatch);
			this.tbAI.Controls.Add(this.panel2);
			this.tbAI.Location = new System.Drawing.Point(4, 25);
			this.tbAI.Name = "tbAI";
			this.tbAI.Size = new System.Drawing.Size(841, 355);
			this.tbAI.Text = "AI";
			// 
			// panelTemp
			// 
			this.panelTemp.Controls.Add(this.pnlTempLatch);
			this.panelTemp.Controls.Add(this.label2);
			this.panelTemp.Controls.Add(this.txtAIDewF);
			this.panelTemp.Controls.Add(this.label3);
			this.panelTemp.Controls.Add(this.txtAITempF);
			this.panelTemp.Controls.Add(this.label11);
			this.panelTemp.Controls.Add(this.panel4);
			this.panelTemp.Controls.Add(this.lbHumidity);
			this.panelTemp.Controls.Add(this.picDT);
			this.panelTemp.Controls.Add(this.picDTF);
			this.panelTemp.Controls.Add(this.picT);
			this.panelTemp.Controls.Add(this.lbDew);
			this.panelTemp.Controls.Add(this.txtAIDewC);
			this.panelTemp.Controls.Add(this.picTF);
			this.panelTemp.Controls.Add(this.txtAIHumid);
			this.panelTemp.Controls.Add(this.txtAITempC);
			this.panelTemp.Location = new System.Drawing.Point(5, 107);
			this.panelTemp.Name = "panelTemp";
			this.panelTemp.Size = new System.Drawing.Size(788, 175);
			// 
			// pnlTempLatch
			// 
			this.pnlTempLatch.Controls.Add(this.lbHAlarmDewF);
			this.pnlTempLatch.Controls.Add(this.lbHAlarmDewC);
			this.pnlTempLatch.Controls.Add(this.lbHAlarmTempF);
			this.pnlTempLatch.Controls.Add(this.lbHAlarmTempC);
			this.pnlTempLatch.Controls.Add(this.lbHAlarmHumid);
			this.pnlTempLatch.Controls.Add(this.lbLAlarmHumid);
			this.pnlTempLatch.Controls.Add(this.lbLAlarmTempF);
			this.pnlTempLatch.Controls.Add(this.lbLAlarmDewF);
			this.pnlTempLatch.Controls.Add(this.lbLAlarmTempC);
			this.pnlTempLatch.Controls.Add(this.lbLAlarmDewC);
			this.pnlTempLatch.Controls.Add(this.btnLClearHumid);
			this.pnlTempLatch.Controls.Add(this.btnHClearHumid);
			this.pnlTempLatch.Controls.Add(this.btnLClearDewC);
			this.pnlTempLatch.Controls.Add(this.btnLClearDewF);
			this.pnlTempLatch.Controls.Add(this.btnHClearDewF);
			this.pnlTempLatch.Controls.Add(this.btnHClearDewC);
			this.pnlTempLatch.Controls.Add(this.btnLClearTempF);
			this.pnlTempLatch.Controls.Add(this.btnHClearTempF);
			this.pnlTempLatch.Controls.Add(this.btnLClearTempC);
			this.pnlTempLatch.Controls.Add(this.btnHClearTempC);
			this.pnlTempLatch.Location = new System.Drawing.Point(445, 32);
			this.pnlTempLatch.Name = "pnlTempLatch";
			this.pnlTempLatch.Size = new System.Drawing.Size(311, 142);
			// 
			// lbHAlarmDewF
			// 
			this.lbHAlarmDewF.Location = new System.Drawing.Point(184, 115);
			this.lbHAlarmDewF.Name = "lbHAlarmDewF";
			this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
			// 
			// lbHAlarmDewC
			// 
			this.lbHAlarmDewC.Location = new System.Drawing.Point(184, 90);
			this.lbHAlarmDewC.Name = "lbHAlarmDewC";
			this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
			// 
			// lbHAlarmTempF
			// 
			this.lbHAlarmTempF.Location = new System.Drawing.Point(184, 66);
			this.lbHAlarmTempF.Name = "lbHAlarmTempF";
			this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
			// 
			// lbHAlarmTempC
			// 
			this.lbHAlarmTempC.Location = new System.Drawing.Point(184, 40);
			this.lbHAlarmTempC.Name = "lbHAlarmTempC";
			this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
			// 
			// lbHAlarmHumid
			// 
			this.lbHAlarmHumid.Location = new System.Drawing.Point(184, 15);
			this.lbHAlarmHumid.Name = "lbHAlarmHumid";
			this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlarmHumid
			// 
			this.lbLAlarmHumid.Location = new System.Drawing.Point(38, 15);
			this.lbLAlarmHumid.Name = "lbLAlarmHumid";
			this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlarmTempF
			// 
			this.lbLAlarmTempF.Location = new System.Drawing.Point(38, 66);
			this.lbLAlarmTempF.Name = "lbLAlarmTempF";
			this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlarmDewF
			// 
			this.lbLAlarmDewF.Location = new System.Drawing.Point(38, 115);
			this.lbLAlarmDewF.Name = "lbLAlarmDewF";
			this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlarmTempC
			// 
			this.lbLAlarmTempC.Location = new System.Drawing.Point(38, 40);
			this.lbLAlarmTempC.Name = "lbLAlarmTempC";
			this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlarmDewC
			// 
			this.lbLAlarmDewC.Location = new System.Drawing.Point(38, 90);
			this.lbLAlarmDewC.Name = "lbLAlarmDewC";
			this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
			// 
			// btnLClearHumid
			// 
			this.btnLClearHumid.Location = new System.Drawing.Point(61, 13);
			this.btnLClearHumid.Name = "btnLClearHumid";
			this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
			this.btnLClearHumid.TabIndex = 182;
			this.btnLClearHumid.Tag = "Humidity";
			this.btnLClearHumid.Text = "Clear Latch";
			this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnHClearHumid
			// 
			this.btnHClearHumid.Location = new System.Drawing.Point(207, 13);
			this.btnHClearHumid.Name = "btnHClearHumid";
			this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
			this.btnHClearHumid.TabIndex = 154;
			this.btnHClearHumid.Tag = "Humidity";
			this.btnHClearHumid.Text = "Clear Latch";
			this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// btnLClearDewC
			// 
			this.btnLClearDewC.Location = new System.Drawing.Point(61, 88);
			this.btnLClearDewC.Name = "btnLClearDewC";
			this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
			this.btnLClearDewC.TabIndex = 183;
			this.btnLClearDewC.Tag = "DewC";
			this.btnLClearDewC.Text = "Clear Latch";
			this.btnLClearDewC.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnLClearDewF
			// 
			this.btnLClearDewF.Location = new System.Drawing.Point(61, 113);
			this.btnLClearDewF.Name = "btnLClearDewF";
			this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
			this.btnLClearDewF.TabIndex = 281;
			this.btnLClearDewF.Tag = "DewF";
			this.btnLClearDewF.Text = "Clear Latch";
			this.btnLClearDewF.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnHClearDewF
			// 
			this.btnHClearDewF.Location = new System.Drawing.Point(207, 113);
			this.btnHClearDewF.Name = "btnHClearDewF";
			this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
			this.btnHClearDewF.TabIndex = 280;
			this.btnHClearDewF.Tag = "DewF";
			this.btnHClearDewF.Text = "Clear Latch";
			this.btnHClearDewF.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// btnHClearDewC
			// 
			this.btnHClearDewC.Location = new System.Drawing.Point(207, 88);
			this.btnHClearDewC.Name = "btnHClearDewC";
			this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
			this.btnHClearDewC.TabIndex = 155;
			this.btnHClearDewC.Tag = "DewC";
			this.btnHClearDewC.Text = "Clear Latch";
			this.btnHClearDewC.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// btnLClearTempF
			// 
			this.btnLClearTempF.Location = new System.Drawing.Point(61, 63);
			this.btnLClearTempF.Name = "btnLClearTempF";
			this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
			this.btnLClearTempF.TabIndex = 275;
			this.btnLClearTempF.Tag = "TemperatureF";
			this.btnLClearTempF.Text = "Clear Latch";
			this.btnLClearTempF.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnHClearTempF
			// 
			this.btnHClearTempF.Location = new System.Drawing.Point(207, 63);
			this.btnHClearTempF.Name = "btnHClearTempF";
			this.btnHClearTempF.Size = new System.Drawing.Size(88, 23);
			this.btnHClearTempF.TabIndex = 274;
			this.btnHClearTempF.Tag = "TemperatureF";
			this.btnHClearTempF.Text = "Clear Latch";
			this.btnHClearTempF.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// btnLClearTempC
			// 
			this.btnLClearTempC.Location = new System.Drawing.Point(61, 38);
			this.btnLClearTempC.Name = "btnLClearTempC";
			this.btnLClearTempC.Size = new System.Drawing.Size(88, 23);
			this.btnLClearTempC.TabIndex = 181;
			this.btnLClearTempC.Tag = "TemperatureC";
			this.btnLClearTempC.Text = "Clear Latch";
			this.btnLClearTempC.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnHClearTempC
			// 
			this.btnHClearTempC.Location = new System.Drawing.Point(207, 38);
			this.btnHClearTempC.Name = "btnHClearTempC";
			this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
			this.btnHClearTempC.TabIndex = 153;
			this.btnHClearTempC.Tag = "TemperatureC";
			this.btnHClearTempC.Text = "Clear Latch";
			this.btnHClearTempC.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 145);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(170, 19);
			this.label2.Text = "Dew Point Temperature";
			// 
			// txtAIDewF
			// 
			this.txtAIDewF.Location = new System.Drawing.Point(215, 145);
			this.txtAIDewF.Name = "txtAIDewF";
			this.txtAIDewF.Size = new System.Drawing.Size(99, 23);
			this.txtAIDewF.TabIndex = 288;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 95);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(116, 19);
			this.label3.Text = "Temperature";
			// 
			// txtAITempF
			// 
			this.txtAITempF.Location = new System.Drawing.Point(215, 95);
			this.txtAITempF.Name = "txtAITempF";
			this.txtAITempF.Size = new System.Drawing.Size(99, 23);
			this.txtAITempF.TabIndex = 285;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(10, 70);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(116, 19);
			this.label11.Text = "Temperature";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label4);
			this.panel4.Controls.Add(this.rdo01th);
			this.panel4.Controls.Add(this.rdo1);
			this.panel4.Controls.Add(this.btnHumidityUp);
			this.panel4.Controls.Add(this.btnHumidityDown);
			this.panel4.Controls.Add(this.txtHumidityOffset);
			this.panel4.Controls.Add(this.btnTemperatureUp);
			this.panel4.Controls.Add(this.btnTemperatureDown);
			this.panel4.Controls.Add(this.txtTemperatureOffset);
			this.panel4.Location = new System.Drawing.Point(316, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(120, 153);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 1);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(108, 19);
			this.label4.Text = "Degree of offset";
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
			// rdo1
			// 
			this.rdo1.Checked = true;
			this.rdo1.Location = new System.Drawing.Point(8, 23);
			this.rdo1.Name = "rdo1";
			this.rdo1.Size = new System.Drawing.Size(44, 19);
			this.rdo1.TabIndex = 290;
			this.rdo1.Text = "1";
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
			this.picDT.Location = new System.Drawing.Point(191, 121);
			this.picDT.Name = "picDT";
			this.picDT.Size = new System.Drawing.Size(23, 20);
			this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// picDTF
			// 
			this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
			this.picDTF.Location = new System.Drawing.Point(191, 145);
			this.picDTF.Name = "picDTF";
			this.picDTF.Size = new System.Drawing.Size(23, 23);
			this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// picT
			// 
			this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
			this.picT.Location = new System.Drawing.Point(191, 70);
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
			this.txtAIDewC.Location = new System.Drawing.Point(215, 120);
			this.txtAIDewC.Name = "txtAIDewC";
			this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
			this.txtAIDewC.TabIndex = 8;
			// 
			// picTF
			// 
			this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
			this.picTF.Location = new System.Drawing.Point(191, 95);
			this.picTF.Name = "picTF";
			this.picTF.Size = new System.Drawing.Size(23, 23);
			this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// txtAIHumid
			// 
			this.txtAIHumid.Location = new System.Drawing.Point(215, 45);
			this.txtAIHumid.Name = "txtAIHumid";
			this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
			this.txtAIHumid.TabIndex = 7;
			// 
			// txtAITempC
			// 
			this.txtAITempC.Location = new System.Drawing.Point(215, 70);
			this.txtAITempC.Name = "txtAITempC";
			this.txtAITempC.Size = new System.Drawing.Size(99, 23);
			this.txtAITempC.TabIndex = 227;
			// 
			// panelLatch
			// 
			this.panelLatch.Controls.Add(this.lbLAlarmLux);
			this.panelLatch.Controls.Add(this.lbHAlarmLux);
			this.panelLatch.Controls.Add(this.lbLAlm);
			this.panelLatch.Controls.Add(this.btnHClearCO2);
			this.panelLatch.Controls.Add(this.btnHClearCO);
			this.panelLatch.Controls.Add(this.lbHAlm);
			this.panelLatch.Location = new System.Drawing.Point(445, 8);
			this.panelLatch.Name = "panelLatch";
			this.panelLatch.Size = new System.Drawing.Size(348, 97);
			// 
			// lbLAlarmLux
			// 
			this.lbLAlarmLux.Location = new System.Drawing.Point(38, 56);
			this.lbLAlarmLux.Name = "lbLAlarmLux";
			this.lbLAlarmLux.Size = new System.Drawing.Size(17, 17);
			// 
			// lbHAlarmLux
			// 
			this.lbHAlarmLux.Location = new System.Drawing.Point(184, 55);
			this.lbHAlarmLux.Name = "lbHAlarmLux";
			this.lbHAlarmLux.Size = new System.Drawing.Size(17, 17);
			// 
			// lbLAlm
			// 
			this.lbLAlm.Location = new System.Drawing.Point(61, 11);
			this.lbLAlm.Name = "lbLAlm";
			this.lbLAlm.Size = new System.Drawing.Size(76, 19);
			this.lbLAlm.Text = "Low Alarm ";
			// 
			// btnHClearCO2
			// 
			this.btnHClearCO2.Location = new System.Drawing.Point(61, 53);
			this.btnHClearCO2.Name = "btnHClearCO2";
			this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
			this.btnHClearCO2.TabIndex = 354;
			this.btnHClearCO2.Tag = "LUX";
			this.btnHClearCO2.Text = "Clear Latch";
			this.btnHClearCO2.Click += new System.EventHandler(this.Clear_Low_Latch);
			// 
			// btnHClearCO
			// 
			this.btnHClearCO.Location = new System.Drawing.Point(207, 53);
			this.btnHClearCO.Name = "btnHClearCO";
			this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
			this.btnHClearCO.TabIndex = 350;
			this.btnHClearCO.Tag = "LUX";
			this.btnHClearCO.Text = "Clear Latch";
			this.btnHClearCO.Click += new System.EventHandler(this.Clear_High_Latch);
			// 
			// lbHAlm
			// 
			this.lbHAlm.Location = new System.Drawing.Point(207, 11);
			this.lbHAlm.Name = "lbHAlm";
			this.lbHAlm.Size = new System.Drawing.Size(76, 19);
			this.lbHAlm.Text = "High Alarm ";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.txtAIAmbient);
			this.panel2.Controls.Add(this.lbAmbient);
			this.panel2.Location = new System.Drawing.Point(5, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(436, 98);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.rdoLux1);
			this.panel3.Controls.Add(this.rdoLux10);
			this.panel3.Controls.Add(this.btnLux_Up_Offset);
			this.panel3.Controls.Add(this.btnLux_Down_Offset);
			this.panel3.Controls.Add(this.txtLuxOffset);
			this.panel3.Location = new System.Drawing.Point(317, 5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(119, 90);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 19);
			this.label1.Text = "Degree of offset";
			// 
			// rdoLux1
			// 
			this.rdoLux1.Checked = true;
			this.rdoLux1.Location = new System.Drawing.Point(15, 26);
			this.rdoLux1.Name = "rdoLux1";
			this.rdoLux1.Size = new System.Drawing.Size(44, 19);
			this.rdoLux1.TabIndex = 279;
			this.rdoLux1.Text = "1";
			// 
			// rdoLux10
			// 
			this.rdoLux10.Location = new System.Drawing.Point(65, 26);
			this.rdoLux10.Name = "rdoLux10";
			this.rdoLux10.Size = new System.Drawing.Size(48, 19);
			this.rdoLux10.TabIndex = 280;
			this.rdoLux10.TabStop = false;
			this.rdoLux10.Text = "10";
			// 
			// txtLuxOffset
			// 
			this.txtLuxOffset.Location = new System.Drawing.Point(52, 53);
			this.txtLuxOffset.Name = "txtLuxOffset";
			this.txtLuxOffset.Size = new System.Drawing.Size(59, 23);
			this.txtLuxOffset.TabIndex = 205;
			// 
			// txtAIAmbient
			// 
			this.txtAIAmbient.Location = new System.Drawing.Point(215, 59);
			this.txtAIAmbient.Name = "txtAIAmbient";
			this.txtAIAmbient.Size = new System.Drawing.Size(99, 23);
			this.txtAIAmbient.TabIndex = 82;
			// 
			// lbAmbient
			// 
			this.lbAmbient.Location = new System.Drawing.Point(10, 59);
			this.lbAmbient.Name = "lbAmbient";
			this.lbAmbient.Size = new System.Drawing.Size(134, 19);
			this.lbAmbient.Text = "Ambient Light (lux)";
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
			this.tbAlarm.Controls.Add(this.cboTempF);
			this.tbAlarm.Controls.Add(this.ckHDewF);
			this.tbAlarm.Controls.Add(this.label9);
			this.tbAlarm.Controls.Add(this.cboDewF);
			this.tbAlarm.Controls.Add(this.ckHDewC);
			this.tbAlarm.Controls.Add(this.ckHTemC);
			this.tbAlarm.Controls.Add(this.ckHHum);
			this.tbAlarm.Controls.Add(this.label13);
			this.tbAlarm.Controls.Add(this.label14);
			this.tbAlarm.Controls.Add(this.label15);
			this.tbAlarm.Controls.Add(this.txtHumL);
			this.tbAlarm.Controls.Add(this.cboDewC);
			this.tbAlarm.Controls.Add(this.cboHumid);
			this.tbAlarm.Controls.Add(this.txtHumH);
			this.tbAlarm.Controls.Add(this.cboTempC);
			this.tbAlarm.Controls.Add(this.cboBuzzer);
			this.tbAlarm.Controls.Add(this.lbSec);
			this.tbAlarm.Controls.Add(this.txtBuzzer);
			this.tbAlarm.Controls.Add(this.lbAlmBuzzer);
			this.tbAlarm.Controls.Add(this.ckHAmb);
			this.tbAlarm.Controls.Add(this.label7);
			this.tbAlarm.Controls.Add(this.lbAlmLux);
			this.tbAlarm.Controls.Add(this.btnSetAlarm);
			this.tbAlarm.Controls.Add(this.lbAlarmMode);
			this.tbAlarm.Controls.Add(this.txtAmbL);
			this.tbAlarm.Controls.Add(this.cboAmbient);
			this.tbAlarm.Controls.Add(this.txtAmbH);
			this.tbAlarm.Controls.Add(this.lbLowAlarm);
			this.tbAlarm.Controls.Add(this.lbHighAlarm);
			this.tbAlarm.Location = new System.Drawing.Point(4, 25);
			this.tbAlarm.Name = "tbAlarm";
			this.tbAlarm.Size = new System.Drawing.Size(841, 355);
			this.tbAlarm.Text = "Alarm";
			// 
			// txtHLimitDewF
			// 
			this.txtHLimitDewF.Location = new System.Drawing.Point(421, 180);
			this.txtHLimitDewF.Name = "txtHLimitDewF";
			this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitDewF.TabIndex = 519;
			this.txtHLimitDewF.Tag = "HiDF";
			this.txtHLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
			// 
			// txtLLimitDewF
			// 
			this.txtLLimitDewF.Location = new System.Drawing.Point(309, 180);
			this.txtLLimitDewF.Name = "txtLLimitDewF";
			this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitDewF.TabIndex = 518;
			this.txtLLimitDewF.Tag = "LoDF";
			this.txtLLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
			// 
			// txtLLimitTempF
			// 
			this.txtLLimitTempF.Location = new System.Drawing.Point(309, 128);
			this.txtLLimitTempF.Name = "txtLLimitTempF";
			this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitTempF.TabIndex = 517;
			this.txtLLimitTempF.Tag = "LoTF";
			this.txtLLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
			// 
			// txtHLimitTempF
			// 
			this.txtHLimitTempF.Location = new System.Drawing.Point(421, 128);
			this.txtHLimitTempF.Name = "txtHLimitTempF";
			this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitTempF.TabIndex = 516;
			this.txtHLimitTempF.Tag = "HiTF";
			this.txtHLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
			// 
			// txtHLimitDewC
			// 
			this.txtHLimitDewC.Location = new System.Drawing.Point(421, 154);
			this.txtHLimitDewC.Name = "txtHLimitDewC";
			this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitDewC.TabIndex = 515;
			this.txtHLimitDewC.Tag = "HiDC";
			this.txtHLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
			// 
			// txtLLimitDewC
			// 
			this.txtLLimitDewC.Location = new System.Drawing.Point(309, 154);
			this.txtLLimitDewC.Name = "txtLLimitDewC";
			this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitDewC.TabIndex = 514;
			this.txtLLimitDewC.Tag = "LoDC";
			this.txtLLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
			// 
			// txtLLimitTempC
			// 
			this.txtLLimitTempC.Location = new System.Drawing.Point(309, 102);
			this.txtLLimitTempC.Name = "txtLLimitTempC";
			this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
			this.txtLLimitTempC.TabIndex = 513;
			this.txtLLimitTempC.Tag = "LoTC";
			this.txtLLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
			// 
			// txtHLimitTempC
			// 
			this.txtHLimitTempC.Location = new System.Drawing.Point(421, 102);
			this.txtHLimitTempC.Name = "txtHLimitTempC";
			this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
			this.txtHLimitTempC.TabIndex = 512;
			this.txtHLimitTempC.Tag = "HiTC";
			this.txtHLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
			// 
			// ckHTemF
			// 
			this.ckHTemF.Location = new System.Drawing.Point(535, 131);
			this.ckHTemF.Name = "ckHTemF";
			this.ckHTemF.Size = new System.Drawing.Size(25, 17);
			this.ckHTemF.TabIndex = 511;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(10, 128);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 19);
			this.label10.Text = "Temperature (F)";
			// 
			// cboTempF
			// 
			this.cboTempF.Items.Add("Disable");
			this.cboTempF.Items.Add("Momentary");
			this.cboTempF.Items.Add("Latch");
			this.cboTempF.Location = new System.Drawing.Point(205, 128);
			this.cboTempF.Name = "cboTempF";
			this.cboTempF.Size = new System.Drawing.Size(91, 23);
			this.cboTempF.TabIndex = 510;
			this.cboTempF.SelectedIndexChanged += new System.EventHandler(this.cboTempF_SelectedIndexChanged);
			// 
			// ckHDewF
			// 
			this.ckHDewF.Location = new System.Drawing.Point(535, 183);
			this.ckHDewF.Name = "ckHDewF";
			this.ckHDewF.Size = new System.Drawing.Size(25, 17);
			this.ckHDewF.TabIndex = 509;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 180);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(189, 19);
			this.label9.Text = "Dew Point Temperature (F)";
			// 
			// cboDewF
			// 
			this.cboDewF.Items.Add("Disable");
			this.cboDewF.Items.Add("Momentary");
			this.cboDewF.Items.Add("Latch");
			this.cboDewF.Location = new System.Drawing.Point(205, 180);
			this.cboDewF.Name = "cboDewF";
			this.cboDewF.Size = new System.Drawing.Size(91, 23);
			this.cboDewF.TabIndex = 508;
			this.cboDewF.SelectedIndexChanged += new System.EventHandler(this.cboDewF_SelectedIndexChanged);
			// 
			// ckHDewC
			// 
			this.ckHDewC.Location = new System.Drawing.Point(535, 157);
			this.ckHDewC.Name = "ckHDewC";
			this.ckHDewC.Size = new System.Drawing.Size(25, 17);
			this.ckHDewC.TabIndex = 507;
			// 
			// ckHTemC
			// 
			this.ckHTemC.Location = new System.Drawing.Point(535, 105);
			this.ckHTemC.Name = "ckHTemC";
			this.ckHTemC.Size = new System.Drawing.Size(25, 17);
			this.ckHTemC.TabIndex = 506;
			// 
			// ckHHum
			// 
			this.ckHHum.Location = new System.Drawing.Point(535, 79);
			this.ckHHum.Name = "ckHHum";
			this.ckHHum.Size = new System.Drawing.Size(25, 17);
			this.ckHHum.TabIndex = 505;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(10, 76);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(136, 19);
			this.label13.Text = "Humidity (%)";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(10, 154);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(189, 19);
			this.label14.Text = "Dew Point Temperature (C)";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(10, 102);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(136, 19);
			this.label15.Text = "Temperature (C)";
			// 
			// txtHumL
			// 
			this.txtHumL.Location = new System.Drawing.Point(309, 76);
			this.txtHumL.Name = "txtHumL";
			this.txtHumL.Size = new System.Drawing.Size(82, 23);
			this.txtHumL.TabIndex = 504;
			this.txtHumL.TextChanged += new System.EventHandler(this.txtHumL_TextChanged);
			// 
			// cboDewC
			// 
			this.cboDewC.Items.Add("Disable");
			this.cboDewC.Items.Add("Momentary");
			this.cboDewC.Items.Add("Latch");
			this.cboDewC.Location = new System.Drawing.Point(205, 154);
			this.cboDewC.Name = "cboDewC";
			this.cboDewC.Size = new System.Drawing.Size(91, 23);
			this.cboDewC.TabIndex = 503;
			this.cboDewC.SelectedIndexChanged += new System.EventHandler(this.cboDewC_SelectedIndexChanged);
			// 
			// cboHumid
			// 
			this.cboHumid.Items.Add("Disable");
			this.cboHumid.Items.Add("Momentary");
			this.cboHumid.Items.Add("Latch");
			this.cboHumid.Location = new System.Drawing.Point(205, 76);
			this.cboHumid.Name = "cboHumid";
			this.cboHumid.Size = new System.Drawing.Size(91, 23);
			this.cboHumid.TabIndex = 502;
			// 
			// txtHumH
			// 
			this.txtHumH.Location = new System.Drawing.Point(421, 76);
			this.txtHumH.Name = "txtHumH";
			this.txtHumH.Size = new System.Drawing.Size(82, 23);
			this.txtHumH.TabIndex = 501;
			// 
			// cboTempC
			// 
			this.cboTempC.Items.Add("Disable");
			this.cboTempC.Items.Add("Momentary");
			this.cboTempC.Items.Add("Latch");
			this.cboTempC.Location = new System.Drawing.Point(205, 102);
			this.cboTempC.Name = "cboTempC";
			this.cboTempC.Size = new System.Drawing.Size(91, 23);
			this.cboTempC.TabIndex = 500;
			this.cboTempC.SelectedIndexChanged += new System.EventHandler(this.cboTempC_SelectedIndexChanged);
			// 
			// cboBuzzer
			// 
			this.cboBuzzer.Items.Add("0~250 Sec");
			this.cboBuzzer.Items.Add("Continuously");
			this.cboBuzzer.Location = new System.Drawing.Point(205, 230);
			this.cboBuzzer.Name = "cboBuzzer";
			this.cboBuzzer.Size = new System.Drawing.Size(91, 23);
			this.cboBuzzer.TabIndex = 370;
			// 
			// lbSec
			// 
			this.lbSec.Location = new System.Drawing.Point(418, 234);
			this.lbSec.Name = "lbSec";
			this.lbSec.Size = new System.Drawing.Size(95, 19);
			this.lbSec.Text = "0 ~ 250 sec";
			// 
			// txtBuzzer
			// 
			this.txtBuzzer.Location = new System.Drawing.Point(309, 230);
			this.txtBuzzer.Name = "txtBuzzer";
			this.txtBuzzer.Size = new System.Drawing.Size(82, 23);
			this.txtBuzzer.TabIndex = 369;
			// 
			// lbAlmBuzzer
			// 
			this.lbAlmBuzzer.Location = new System.Drawing.Point(10, 234);
			this.lbAlmBuzzer.Name = "lbAlmBuzzer";
			this.lbAlmBuzzer.Size = new System.Drawing.Size(173, 19);
			this.lbAlmBuzzer.Text = " Buzzer On Alarm Time";
			// 
			// ckHAmb
			// 
			this.ckHAmb.Location = new System.Drawing.Point(535, 35);
			this.ckHAmb.Name = "ckHAmb";
			this.ckHAmb.Size = new System.Drawing.Size(25, 17);
			this.ckHAmb.TabIndex = 365;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(532, 4);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(117, 20);
			this.label7.Text = "Alarm Buzzer On";
			// 
			// lbAlmLux
			// 
			this.lbAlmLux.Location = new System.Drawing.Point(10, 30);
			this.lbAlmLux.Name = "lbAlmLux";
			this.lbAlmLux.Size = new System.Drawing.Size(149, 19);
			this.lbAlmLux.Text = "Ambient Light (lux)";
			// 
			// btnSetAlarm
			// 
			this.btnSetAlarm.Location = new System.Drawing.Point(535, 230);
			this.btnSetAlarm.Name = "btnSetAlarm";
			this.btnSetAlarm.Size = new System.Drawing.Size(194, 26);
			this.btnSetAlarm.TabIndex = 352;
			this.btnSetAlarm.Text = "Set Alarm Configurations";
			this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
			// 
			// lbAlarmMode
			// 
			this.lbAlarmMode.Location = new System.Drawing.Point(205, 6);
			this.lbAlarmMode.Name = "lbAlarmMode";
			this.lbAlarmMode.Size = new System.Drawing.Size(91, 18);
			this.lbAlarmMode.Text = "Alarm Mode";
			// 
			// txtAmbL
			// 
			this.txtAmbL.Location = new System.Drawing.Point(309, 30);
			this.txtAmbL.Name = "txtAmbL";
			this.txtAmbL.Size = new System.Drawing.Size(82, 23);
			this.txtAmbL.TabIndex = 356;
			// 
			// cboAmbient
			// 
			this.cboAmbient.Items.Add("Disable");
			this.cboAmbient.Items.Add("Momentary");
			this.cboAmbient.Items.Add("Latched");
			this.cboAmbient.Location = new System.Drawing.Point(205, 30);
			this.cboAmbient.Name = "cboAmbient";
			this.cboAmbient.Size = new System.Drawing.Size(91, 23);
			this.cboAmbient.TabIndex = 353;
			// 
			// txtAmbH
			// 
			this.txtAmbH.Location = new System.Drawing.Point(421, 29);
			this.txtAmbH.Name = "txtAmbH";
			this.txtAmbH.Size = new System.Drawing.Size(82, 23);
			this.txtAmbH.TabIndex = 355;
			// 
			// lbLowAlarm
			// 
			this.lbLowAlarm.Location = new System.Drawing.Point(311, 6);
			this.lbLowAlarm.Name = "lbLowAlarm";
			this.lbLowAlarm.Size = new System.Drawing.Size(80, 18);
			this.lbLowAlarm.Text = "Low Limit";
			// 
			// lbHighAlarm
			// 
			this.lbHighAlarm.Location = new System.Drawing.Point(418, 6);
			this.lbHighAlarm.Name = "lbHighAlarm";
			this.lbHighAlarm.Size = new System.Drawing.Size(85, 18);
			this.lbHighAlarm.Text = "High Limit";
			// 
			// tbDO
			// 
			this.tbDO.Controls.Add(this.panelDO);
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(841, 355);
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
			this.panelDO.Controls.Add(this.rdo_DO);
			this.panelDO.Controls.Add(this.cKDO0);
			this.panelDO.Controls.Add(this.lbDO0);
			this.panelDO.Controls.Add(this.rdo_SA);
			this.panelDO.Controls.Add(this.rdo_PO);
			this.panelDO.Controls.Add(this.btnSafeValue);
			this.panelDO.Controls.Add(this.btnPowerOn);
			this.panelDO.Location = new System.Drawing.Point(16, 22);
			this.panelDO.Name = "panelDO";
			this.panelDO.Size = new System.Drawing.Size(455, 292);
			// 
			// cKDO3
			// 
			this.cKDO3.Location = new System.Drawing.Point(74, 93);
			this.cKDO3.Name = "cKDO3";
			this.cKDO3.Size = new System.Drawing.Size(26, 22);
			this.cKDO3.TabIndex = 106;
			this.cKDO3.Tag = "3";
			this.cKDO3.Visible = false;
			this.cKDO3.CheckStateChanged += new System.EventHandler(this.WriteDOBit);
			// 
			// lbDO3
			// 
			this.lbDO3.Location = new System.Drawing.Point(18, 94);
			this.lbDO3.Name = "lbDO3";
			this.lbDO3.Size = new System.Drawing.Size(47, 22);
			this.lbDO3.Text = "DO 3";
			this.lbDO3.Visible = false;
			// 
			// cKDO2
			// 
			this.cKDO2.Location = new System.Drawing.Point(74, 71);
			this.cKDO2.Name = "cKDO2";
			this.cKDO2.Size = new System.Drawing.Size(26, 22);
			this.cKDO2.TabIndex = 103;
			this.cKDO2.Tag = "2";
			this.cKDO2.Visible = false;
			this.cKDO2.CheckStateChanged += new System.EventHandler(this.WriteDOBit);
			// 
			// lbDO2
			// 
			this.lbDO2.Location = new System.Drawing.Point(18, 72);
			this.lbDO2.Name = "lbDO2";
			this.lbDO2.Size = new System.Drawing.Size(47, 22);
			this.lbDO2.Text = "DO 2";
			this.lbDO2.Visible = false;
			// 
			// cKDO1
			// 
			this.cKDO1.Location = new System.Drawing.Point(74, 49);
			this.cKDO1.Name = "cKDO1";
			this.cKDO1.Size = new System.Drawing.Size(26, 22);
			this.cKDO1.TabIndex = 100;
			this.cKDO1.Tag = "1";
			this.cKDO1.Visible = false;
			this.cKDO1.CheckStateChanged += new System.EventHandler(this.WriteDOBit);
			// 
			// lbDO1
			// 
			this.lbDO1.Location = new System.Drawing.Point(18, 50);
			this.lbDO1.Name = "lbDO1";
			this.lbDO1.Size = new System.Drawing.Size(47, 22);
			this.lbDO1.Text = "DO 1";
			this.lbDO1.Visible = false;
			// 
			// rdo_DO
			// 
			this.rdo_DO.Checked = true;
			this.rdo_DO.Location = new System.Drawing.Point(252, 166);
			this.rdo_DO.Name = "rdo_DO";
			this.rdo_DO.Size = new System.Drawing.Size(104, 20);
			this.rdo_DO.TabIndex = 97;
			this.rdo_DO.Text = "Read DO";
			// 
			// cKDO0
			// 
			this.cKDO0.Location = new System.Drawing.Point(74, 27);
			this.cKDO0.Name = "cKDO0";
			this.cKDO0.Size = new System.Drawing.Size(26, 22);
			this.cKDO0.TabIndex = 83;
			this.cKDO0.Tag = "0";
			this.cKDO0.CheckStateChanged += new System.EventHandler(this.WriteDOBit);
			// 
			// lbDO0
			// 
			this.lbDO0.Location = new System.Drawing.Point(18, 28);
			this.lbDO0.Name = "lbDO0";
			this.lbDO0.Size = new System.Drawing.Size(47, 22);
			this.lbDO0.Text = "DO 0";
			// 
			// rdo_SA
			// 
			this.rdo_SA.Location = new System.Drawing.Point(252, 207);
			this.rdo_SA.Name = "rdo_SA";
			this.rdo_SA.Size = new System.Drawing.Size(148, 23);
			this.rdo_SA.TabIndex = 79;
			this.rdo_SA.Text = "Read Safe Value";
			// 
			// rdo_PO
			// 
			this.rdo_PO.Location = new System.Drawing.Point(252, 189);
			this.rdo_PO.Name = "rdo_PO";
			this.rdo_PO.Size = new System.Drawing.Size(171, 19);
			this.rdo_PO.TabIndex = 78;
			this.rdo_PO.Text = "Read Power ON Value";
			// 
			// btnSafeValue
			// 
			this.btnSafeValue.Location = new System.Drawing.Point(18, 189);
			this.btnSafeValue.Name = "btnSafeValue";
			this.btnSafeValue.Size = new System.Drawing.Size(190, 26);
			this.btnSafeValue.TabIndex = 76;
			this.btnSafeValue.Text = "Set [Safe Value]";
			this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
			// 
			// btnPowerOn
			// 
			this.btnPowerOn.Location = new System.Drawing.Point(18, 157);
			this.btnPowerOn.Name = "btnPowerOn";
			this.btnPowerOn.Size = new System.Drawing.Size(190, 26);
			this.btnPowerOn.TabIndex = 75;
			this.btnPowerOn.Text = "Set [Power On Value]";
			this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
			// 
			// tbWDT
			// 
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(841, 355);
			this.tbWDT.Text = "Host WDT";
			// 
			// tbLogger
			// 
			this.tbLogger.Location = new System.Drawing.Point(4, 25);
			this.tbLogger.Name = "tbLogger";
			this.tbLogger.Size = new System.Drawing.Size(841, 355);
			this.tbLogger.Text = "Logger Configuration";
			// 
			// tbEvent
			// 
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(841, 355);
			this.tbEvent.Text = "Commands Log";
			// 
			// tbSummary
			// 
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(841, 355);
			this.tbSummary.Text = "Summary";
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(841, 355);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(11, 8);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(755, 322);
			this.lstAbout.TabIndex = 0;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 451);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(868, 24);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(7, 408);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(126, 28);
			this.btnExit.TabIndex = 136;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// frmDL110
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(868, 475);
			this.Controls.Add(this.tabAI);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnExit);
			this.Font = new System.Drawing.Font("Tahoma", 10F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDL110";
			this.Load += new System.EventHandler(this.frmDL110_Load);
			this.Activated += new System.EventHandler(this.frmDL110_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDL110_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDL110_MouseMove);
			this.tabAI.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbAI.ResumeLayout(false);
			this.panelTemp.ResumeLayout(false);
			this.pnlTempLatch.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panelLatch.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tbAlarm.ResumeLayout(false);
			this.tbDO.ResumeLayout(false);
			this.panelDO.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private static int waitTicks = 0;
    }
}
