namespace LANNOTRA
{
    partial class frmiSN301
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmiSN301));
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.rdo01th = new System.Windows.Forms.RadioButton();
            this.rdo1th = new System.Windows.Forms.RadioButton();
            this.btnDistanceUp = new System.Windows.Forms.Button();
            this.btnDistanceDown = new System.Windows.Forms.Button();
            this.txtDistanceOffset = new System.Windows.Forms.TextBox();
            this.cboBuzzerMode = new System.Windows.Forms.ComboBox();
            this.lbTimeSec = new System.Windows.Forms.Label();
            this.txtBuzzerTime = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtLLimit = new System.Windows.Forms.TextBox();
            this.txtHLimit = new System.Windows.Forms.TextBox();
            this.cboAlarm = new System.Windows.Forms.ComboBox();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbLowAlarm = new System.Windows.Forms.Label();
            this.lbHighAlarm = new System.Windows.Forms.Label();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.lbLoAlarmStatus = new System.Windows.Forms.PictureBox();
            this.lbHiAlarmStatus = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lbStatusWiring = new System.Windows.Forms.Label();
            this.btnClearLoLatch = new System.Windows.Forms.Button();
            this.btnClearHiLatch = new System.Windows.Forms.Button();
            this.lbStatusLeak = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLeakage0 = new System.Windows.Forms.TextBox();
            this.lbLeakage = new System.Windows.Forms.Label();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.cboOriental = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSetMeasureMent = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPeriod = new System.Windows.Forms.TextBox();
            this.txtBudget = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cboDistanceMode = new System.Windows.Forms.ComboBox();
            this.lbSensitive = new System.Windows.Forms.Label();
            this.txtTop = new System.Windows.Forms.TextBox();
            this.txtBottom = new System.Windows.Forms.TextBox();
            this.btnROI = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.txtRight = new System.Windows.Forms.TextBox();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pBox = new System.Windows.Forms.PictureBox();
            this.pan = new System.Windows.Forms.Panel();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.panelDO = new System.Windows.Forms.Panel();
            this.cKDO = new System.Windows.Forms.CheckBox();
            this.lbDO = new System.Windows.Forms.Label();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.label2 = new System.Windows.Forms.Label();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbAlarm);
            this.tabAI.Controls.Add(this.tbDO);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(3, 1);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(968, 569);
            this.tabAI.TabIndex = 137;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(947, 540);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbBase
            // 
            this.lbBase.BackColor = System.Drawing.Color.White;
            this.lbBase.Location = new System.Drawing.Point(619, 274);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(133, 22);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(303, 274);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(215, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.panel3);
            this.tbAI.Controls.Add(this.cboBuzzerMode);
            this.tbAI.Controls.Add(this.lbTimeSec);
            this.tbAI.Controls.Add(this.txtBuzzerTime);
            this.tbAI.Controls.Add(this.label7);
            this.tbAI.Controls.Add(this.txtLLimit);
            this.tbAI.Controls.Add(this.txtHLimit);
            this.tbAI.Controls.Add(this.cboAlarm);
            this.tbAI.Controls.Add(this.lbAlarmMode);
            this.tbAI.Controls.Add(this.lbLowAlarm);
            this.tbAI.Controls.Add(this.lbHighAlarm);
            this.tbAI.Controls.Add(this.btnSetAlarm);
            this.tbAI.Controls.Add(this.lbLoAlarmStatus);
            this.tbAI.Controls.Add(this.lbHiAlarmStatus);
            this.tbAI.Controls.Add(this.label5);
            this.tbAI.Controls.Add(this.lbStatusWiring);
            this.tbAI.Controls.Add(this.btnClearLoLatch);
            this.tbAI.Controls.Add(this.btnClearHiLatch);
            this.tbAI.Controls.Add(this.lbStatusLeak);
            this.tbAI.Controls.Add(this.label1);
            this.tbAI.Controls.Add(this.txtLeakage0);
            this.tbAI.Controls.Add(this.lbLeakage);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(947, 540);
            this.tbAI.Text = "AI";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.rdo01th);
            this.panel3.Controls.Add(this.rdo1th);
            this.panel3.Controls.Add(this.btnDistanceUp);
            this.panel3.Controls.Add(this.btnDistanceDown);
            this.panel3.Controls.Add(this.txtDistanceOffset);
            this.panel3.Location = new System.Drawing.Point(216, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(116, 80);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(108, 19);
            this.label11.Text = "Degree of offset";
            // 
            // rdo01th
            // 
            this.rdo01th.Location = new System.Drawing.Point(58, 23);
            this.rdo01th.Name = "rdo01th";
            this.rdo01th.Size = new System.Drawing.Size(48, 19);
            this.rdo01th.TabIndex = 291;
            this.rdo01th.TabStop = false;
            this.rdo01th.Text = "10";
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
            // btnDistanceUp
            // 
            this.btnDistanceUp.Location = new System.Drawing.Point(10, 45);
            this.btnDistanceUp.Name = "btnDistanceUp";
            this.btnDistanceUp.Size = new System.Drawing.Size(21, 23);
            this.btnDistanceUp.TabIndex = 10;
            this.btnDistanceUp.Text = "+";
            this.btnDistanceUp.Click += new System.EventHandler(this.btnDistanceUp_Click);
            // 
            // btnDistanceDown
            // 
            this.btnDistanceDown.Location = new System.Drawing.Point(31, 45);
            this.btnDistanceDown.Name = "btnDistanceDown";
            this.btnDistanceDown.Size = new System.Drawing.Size(21, 23);
            this.btnDistanceDown.TabIndex = 11;
            this.btnDistanceDown.Text = "-";
            this.btnDistanceDown.Click += new System.EventHandler(this.btnDistanceDown_Click);
            // 
            // txtDistanceOffset
            // 
            this.txtDistanceOffset.Location = new System.Drawing.Point(51, 45);
            this.txtDistanceOffset.Name = "txtDistanceOffset";
            this.txtDistanceOffset.Size = new System.Drawing.Size(59, 23);
            this.txtDistanceOffset.TabIndex = 12;
            // 
            // cboBuzzerMode
            // 
            this.cboBuzzerMode.Items.AddRange(new object[] {
            "0~250 Sec",
            "Continuously"});
            this.cboBuzzerMode.Location = new System.Drawing.Point(213, 174);
            this.cboBuzzerMode.Name = "cboBuzzerMode";
            this.cboBuzzerMode.Size = new System.Drawing.Size(113, 23);
            this.cboBuzzerMode.TabIndex = 463;
            // 
            // lbTimeSec
            // 
            this.lbTimeSec.Location = new System.Drawing.Point(441, 177);
            this.lbTimeSec.Name = "lbTimeSec";
            this.lbTimeSec.Size = new System.Drawing.Size(79, 19);
            this.lbTimeSec.Text = "0 ~ 250 sec";
            // 
            // txtBuzzerTime
            // 
            this.txtBuzzerTime.Location = new System.Drawing.Point(348, 174);
            this.txtBuzzerTime.Name = "txtBuzzerTime";
            this.txtBuzzerTime.Size = new System.Drawing.Size(82, 23);
            this.txtBuzzerTime.TabIndex = 462;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 178);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(151, 19);
            this.label7.Text = " Buzzer On Alarm Time";
            // 
            // txtLLimit
            // 
            this.txtLLimit.Location = new System.Drawing.Point(213, 147);
            this.txtLLimit.Name = "txtLLimit";
            this.txtLLimit.Size = new System.Drawing.Size(113, 23);
            this.txtLLimit.TabIndex = 403;
            // 
            // txtHLimit
            // 
            this.txtHLimit.Location = new System.Drawing.Point(213, 121);
            this.txtHLimit.Name = "txtHLimit";
            this.txtHLimit.Size = new System.Drawing.Size(113, 23);
            this.txtHLimit.TabIndex = 402;
            // 
            // cboAlarm
            // 
            this.cboAlarm.Items.AddRange(new object[] {
            "Disabled",
            "Momentary",
            "Latched"});
            this.cboAlarm.Location = new System.Drawing.Point(213, 95);
            this.cboAlarm.Name = "cboAlarm";
            this.cboAlarm.Size = new System.Drawing.Size(113, 23);
            this.cboAlarm.TabIndex = 401;
            this.cboAlarm.Tag = "0";
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(19, 99);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(100, 18);
            this.lbAlarmMode.Text = "Alarm Mode";
            // 
            // lbLowAlarm
            // 
            this.lbLowAlarm.Location = new System.Drawing.Point(19, 156);
            this.lbLowAlarm.Name = "lbLowAlarm";
            this.lbLowAlarm.Size = new System.Drawing.Size(130, 18);
            this.lbLowAlarm.Text = "Low Alarm Limit";
            // 
            // lbHighAlarm
            // 
            this.lbHighAlarm.Location = new System.Drawing.Point(19, 130);
            this.lbHighAlarm.Name = "lbHighAlarm";
            this.lbHighAlarm.Size = new System.Drawing.Size(119, 18);
            this.lbHighAlarm.Text = "High Alarm Limit";
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(19, 214);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(124, 28);
            this.btnSetAlarm.TabIndex = 400;
            this.btnSetAlarm.Text = "Set Alarm";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // lbLoAlarmStatus
            // 
            this.lbLoAlarmStatus.Location = new System.Drawing.Point(482, 50);
            this.lbLoAlarmStatus.Name = "lbLoAlarmStatus";
            this.lbLoAlarmStatus.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHiAlarmStatus
            // 
            this.lbHiAlarmStatus.Location = new System.Drawing.Point(359, 51);
            this.lbHiAlarmStatus.Name = "lbHiAlarmStatus";
            this.lbHiAlarmStatus.Size = new System.Drawing.Size(17, 17);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 23);
            this.label5.Text = "CH:0";
            // 
            // lbStatusWiring
            // 
            this.lbStatusWiring.Location = new System.Drawing.Point(482, 27);
            this.lbStatusWiring.Name = "lbStatusWiring";
            this.lbStatusWiring.Size = new System.Drawing.Size(130, 20);
            this.lbStatusWiring.Text = "Low Alarm Status";
            // 
            // btnClearLoLatch
            // 
            this.btnClearLoLatch.Location = new System.Drawing.Point(505, 48);
            this.btnClearLoLatch.Name = "btnClearLoLatch";
            this.btnClearLoLatch.Size = new System.Drawing.Size(104, 22);
            this.btnClearLoLatch.TabIndex = 192;
            this.btnClearLoLatch.Tag = "0";
            this.btnClearLoLatch.Text = "Clear Latch";
            this.btnClearLoLatch.Click += new System.EventHandler(this.btnClearLoLatch_Click);
            // 
            // btnClearHiLatch
            // 
            this.btnClearHiLatch.Location = new System.Drawing.Point(382, 47);
            this.btnClearHiLatch.Name = "btnClearHiLatch";
            this.btnClearHiLatch.Size = new System.Drawing.Size(91, 22);
            this.btnClearHiLatch.TabIndex = 178;
            this.btnClearHiLatch.Tag = "0";
            this.btnClearHiLatch.Text = "Clear Latch";
            this.btnClearHiLatch.Click += new System.EventHandler(this.btnClearHiLatch_Click);
            // 
            // lbStatusLeak
            // 
            this.lbStatusLeak.Location = new System.Drawing.Point(359, 26);
            this.lbStatusLeak.Name = "lbStatusLeak";
            this.lbStatusLeak.Size = new System.Drawing.Size(137, 20);
            this.lbStatusLeak.Text = "High Alarm Status";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(173, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 21);
            this.label1.Text = "mm";
            // 
            // txtLeakage0
            // 
            this.txtLeakage0.Location = new System.Drawing.Point(56, 48);
            this.txtLeakage0.Name = "txtLeakage0";
            this.txtLeakage0.Size = new System.Drawing.Size(111, 23);
            this.txtLeakage0.TabIndex = 149;
            this.txtLeakage0.Text = "  ";
            // 
            // lbLeakage
            // 
            this.lbLeakage.Location = new System.Drawing.Point(56, 25);
            this.lbLeakage.Name = "lbLeakage";
            this.lbLeakage.Size = new System.Drawing.Size(127, 20);
            this.lbLeakage.Text = "Measured Distance";
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.cboOriental);
            this.tbAlarm.Controls.Add(this.label3);
            this.tbAlarm.Controls.Add(this.btnSetMeasureMent);
            this.tbAlarm.Controls.Add(this.label10);
            this.tbAlarm.Controls.Add(this.label9);
            this.tbAlarm.Controls.Add(this.txtPeriod);
            this.tbAlarm.Controls.Add(this.txtBudget);
            this.tbAlarm.Controls.Add(this.label8);
            this.tbAlarm.Controls.Add(this.label6);
            this.tbAlarm.Controls.Add(this.cboDistanceMode);
            this.tbAlarm.Controls.Add(this.lbSensitive);
            this.tbAlarm.Controls.Add(this.txtTop);
            this.tbAlarm.Controls.Add(this.txtBottom);
            this.tbAlarm.Controls.Add(this.btnROI);
            this.tbAlarm.Controls.Add(this.listBox1);
            this.tbAlarm.Controls.Add(this.txtRight);
            this.tbAlarm.Controls.Add(this.txtLeft);
            this.tbAlarm.Controls.Add(this.label14);
            this.tbAlarm.Controls.Add(this.label13);
            this.tbAlarm.Controls.Add(this.pBox);
            this.tbAlarm.Controls.Add(this.pan);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(947, 540);
            this.tbAlarm.Text = "Measurement";
            // 
            // cboOriental
            // 
            this.cboOriental.Enabled = false;
            this.cboOriental.Items.AddRange(new object[] {
            "Horizontal",
            "Vertical"});
            this.cboOriental.Location = new System.Drawing.Point(674, 46);
            this.cboOriental.Name = "cboOriental";
            this.cboOriental.Size = new System.Drawing.Size(109, 23);
            this.cboOriental.TabIndex = 453;
            this.cboOriental.Tag = "0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(525, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 21);
            this.label3.Text = "Sensor Orientation";
            // 
            // btnSetMeasureMent
            // 
            this.btnSetMeasureMent.Location = new System.Drawing.Point(655, 161);
            this.btnSetMeasureMent.Name = "btnSetMeasureMent";
            this.btnSetMeasureMent.Size = new System.Drawing.Size(155, 34);
            this.btnSetMeasureMent.TabIndex = 452;
            this.btnSetMeasureMent.Text = "Set Measurement";
            this.btnSetMeasureMent.Click += new System.EventHandler(this.btnSetMeasureMent_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(793, 102);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(46, 21);
            this.label10.Text = "ms";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(793, 131);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 21);
            this.label9.Text = "ms";
            // 
            // txtPeriod
            // 
            this.txtPeriod.Location = new System.Drawing.Point(674, 129);
            this.txtPeriod.Name = "txtPeriod";
            this.txtPeriod.Size = new System.Drawing.Size(109, 23);
            this.txtPeriod.TabIndex = 451;
            // 
            // txtBudget
            // 
            this.txtBudget.Location = new System.Drawing.Point(674, 102);
            this.txtBudget.Name = "txtBudget";
            this.txtBudget.Size = new System.Drawing.Size(109, 23);
            this.txtBudget.TabIndex = 450;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(525, 131);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(150, 21);
            this.label8.Text = "Measurement Period";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(525, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 21);
            this.label6.Text = "Time Budget";
            // 
            // cboDistanceMode
            // 
            this.cboDistanceMode.Items.AddRange(new object[] {
            "Short",
            "Medium",
            "Long"});
            this.cboDistanceMode.Location = new System.Drawing.Point(674, 74);
            this.cboDistanceMode.Name = "cboDistanceMode";
            this.cboDistanceMode.Size = new System.Drawing.Size(109, 23);
            this.cboDistanceMode.TabIndex = 449;
            this.cboDistanceMode.Tag = "0";
            // 
            // lbSensitive
            // 
            this.lbSensitive.Location = new System.Drawing.Point(526, 76);
            this.lbSensitive.Name = "lbSensitive";
            this.lbSensitive.Size = new System.Drawing.Size(107, 21);
            this.lbSensitive.Text = "Distance Mode";
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(210, 22);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(45, 23);
            this.txtTop.TabIndex = 394;
            // 
            // txtBottom
            // 
            this.txtBottom.Location = new System.Drawing.Point(431, 454);
            this.txtBottom.Name = "txtBottom";
            this.txtBottom.Size = new System.Drawing.Size(45, 23);
            this.txtBottom.TabIndex = 396;
            // 
            // btnROI
            // 
            this.btnROI.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnROI.Location = new System.Drawing.Point(91, 69);
            this.btnROI.Name = "btnROI";
            this.btnROI.Size = new System.Drawing.Size(176, 126);
            this.btnROI.TabIndex = 399;
            this.btnROI.Text = "Set ROI Range";
            this.btnROI.Click += new System.EventHandler(this.btnROI_Click);
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.listBox1.Items.AddRange(new object[] {
            "Note",
            "",
            "TopLeft (y) : 0~ 15",
            "TopLeft (X) : 0~ 15",
            "",
            "BottomRight (y) : 0~ 15",
            "BottomRight (X) : 0~ 15",
            "",
            "TopLeft (Y) - BottomRight (Y) >= 3",
            "BottomRight (X) - TopLeft (X) >= 3"});
            this.listBox1.Location = new System.Drawing.Point(529, 259);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(311, 218);
            this.listBox1.TabIndex = 398;
            // 
            // txtRight
            // 
            this.txtRight.Location = new System.Drawing.Point(375, 454);
            this.txtRight.Name = "txtRight";
            this.txtRight.Size = new System.Drawing.Size(45, 23);
            this.txtRight.TabIndex = 395;
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(153, 22);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(45, 23);
            this.txtLeft.TabIndex = 393;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(241, 456);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(128, 21);
            this.label14.Text = "BottomRight(X,Y)";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(47, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 21);
            this.label13.Text = "TopLeft(X,Y)";
            // 
            // pBox
            // 
            this.pBox.Image = ((System.Drawing.Image)(resources.GetObject("pBox.Image")));
            this.pBox.Location = new System.Drawing.Point(57, 51);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(420, 390);
            this.pBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pan
            // 
            this.pan.Location = new System.Drawing.Point(57, 51);
            this.pan.Name = "pan";
            this.pan.Size = new System.Drawing.Size(420, 390);
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(947, 540);
            this.tbDO.Text = "DO";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.cKDO);
            this.panelDO.Controls.Add(this.lbDO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Location = new System.Drawing.Point(35, 22);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new System.Drawing.Size(498, 250);
            // 
            // cKDO
            // 
            this.cKDO.Location = new System.Drawing.Point(75, 16);
            this.cKDO.Name = "cKDO";
            this.cKDO.Size = new System.Drawing.Size(26, 22);
            this.cKDO.TabIndex = 83;
            this.cKDO.CheckStateChanged += new System.EventHandler(this.cKDO_CheckStateChanged);
            // 
            // lbDO
            // 
            this.lbDO.Location = new System.Drawing.Point(19, 16);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(37, 22);
            this.lbDO.Text = "DO";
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
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(230, 185);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 78;
            this.rdo_PO.Text = "Read Power On Value";
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(228, 203);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 79;
            this.rdo_SA.Text = "Read Safe Value";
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
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(19, 200);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(162, 26);
            this.btnSafeValue.TabIndex = 76;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(947, 540);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(947, 540);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(960, 540);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(947, 540);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(915, 498);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 610);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(974, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(10, 576);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(87, 28);
            this.btnExit.TabIndex = 139;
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
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            // 
            // frmiSN301
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(974, 634);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmiSN301";
            this.Text = "frmiSN301";
            this.Load += new System.EventHandler(this.frmiSN301_Load);
            this.Activated += new System.EventHandler(this.frmiSN301_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmiSN301_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmiSN301_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.PictureBox lbLoAlarmStatus;
        private System.Windows.Forms.PictureBox lbHiAlarmStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbStatusWiring;
        private System.Windows.Forms.Button btnClearLoLatch;
        private System.Windows.Forms.Button btnClearHiLatch;
        private System.Windows.Forms.Label lbStatusLeak;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtLeakage0;
        private System.Windows.Forms.Label lbLeakage;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.TextBox txtTop;
        private System.Windows.Forms.TextBox txtBottom;
        private System.Windows.Forms.Button btnROI;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TextBox txtRight;
        private System.Windows.Forms.TextBox txtLeft;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pBox;
        private System.Windows.Forms.Panel pan;
        private System.Windows.Forms.TextBox txtLLimit;
        private System.Windows.Forms.TextBox txtHLimit;
        private System.Windows.Forms.ComboBox cboAlarm;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbLowAlarm;
        private System.Windows.Forms.Label lbHighAlarm;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.CheckBox cKDO;
        private System.Windows.Forms.Label lbDO;
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.Panel panelDO;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.Label lbTimeSec;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        private System.Windows.Forms.Button btnDistanceUp;
        private System.Windows.Forms.Button btnDistanceDown;
        private System.Windows.Forms.TextBox txtDistanceOffset;
        private System.Windows.Forms.ComboBox cboOriental;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSetMeasureMent;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtPeriod;
        private System.Windows.Forms.TextBox txtBudget;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboDistanceMode;
        private System.Windows.Forms.Label lbSensitive;
    }
}
