namespace LANNOTRA
{
    partial class frmTSL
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTSL));
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tabDIO = new System.Windows.Forms.TabControl();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.lbPreCombStatus = new System.Windows.Forms.Label();
            this.lbPreComb = new System.Windows.Forms.Label();
            this.lbCurSec = new System.Windows.Forms.Label();
            this.lbCurCombTime = new System.Windows.Forms.Label();
            this.lbCurCombT = new System.Windows.Forms.Label();
            this.lbPreSec = new System.Windows.Forms.Label();
            this.lbPreCombTime = new System.Windows.Forms.Label();
            this.lbPreCombT = new System.Windows.Forms.Label();
            this.lbCurCombStatus = new System.Windows.Forms.Label();
            this.lbCurComb = new System.Windows.Forms.Label();
            this.lbDI3 = new System.Windows.Forms.Label();
            this.L3 = new System.Windows.Forms.Label();
            this.lbDI2 = new System.Windows.Forms.Label();
            this.L2 = new System.Windows.Forms.Label();
            this.lbDI1 = new System.Windows.Forms.Label();
            this.L1 = new System.Windows.Forms.Label();
            this.lbDI0 = new System.Windows.Forms.Label();
            this.L0 = new System.Windows.Forms.Label();
            this.lbDSub = new System.Windows.Forms.Label();
            this.ckDO = new System.Windows.Forms.CheckBox();
            this.tbDICode = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.lbInput3 = new System.Windows.Forms.Label();
            this.lbInput2 = new System.Windows.Forms.Label();
            this.lbCombinatorCode = new System.Windows.Forms.Label();
            this.lbInput1 = new System.Windows.Forms.Label();
            this.lbInput0 = new System.Windows.Forms.Label();
            this.lbItemIndex = new System.Windows.Forms.Label();
            this.lstPage = new System.Windows.Forms.ListBox();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.label1 = new System.Windows.Forms.Label();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.txtDSub = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ckSoftWDT = new System.Windows.Forms.CheckBox();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.lbFastMode = new System.Windows.Forms.Label();
            this.cboFastMode = new System.Windows.Forms.ComboBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbConfiguration.SuspendLayout();
            this.tabDIO.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.tbDICode.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(711, 316);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(300, 231);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(228, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tabDIO
            // 
            this.tabDIO.Controls.Add(this.tbConfiguration);
            this.tabDIO.Controls.Add(this.tbDO);
            this.tabDIO.Controls.Add(this.tbDICode);
            this.tabDIO.Controls.Add(this.tbEvent);
            this.tabDIO.Controls.Add(this.tbSummary);
            this.tabDIO.Controls.Add(this.tbAbout);
            this.tabDIO.Location = new System.Drawing.Point(3, 3);
            this.tabDIO.Name = "tabDIO";
            this.tabDIO.SelectedIndex = 0;
            this.tabDIO.Size = new System.Drawing.Size(730, 345);
            this.tabDIO.TabIndex = 51;
            this.tabDIO.SelectedIndexChanged += new System.EventHandler(this.tabDIO_SelectedIndexChanged);
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.lbPreCombStatus);
            this.tbDO.Controls.Add(this.lbPreComb);
            this.tbDO.Controls.Add(this.lbCurSec);
            this.tbDO.Controls.Add(this.lbCurCombTime);
            this.tbDO.Controls.Add(this.lbCurCombT);
            this.tbDO.Controls.Add(this.lbPreSec);
            this.tbDO.Controls.Add(this.lbPreCombTime);
            this.tbDO.Controls.Add(this.lbPreCombT);
            this.tbDO.Controls.Add(this.lbCurCombStatus);
            this.tbDO.Controls.Add(this.lbCurComb);
            this.tbDO.Controls.Add(this.lbDI3);
            this.tbDO.Controls.Add(this.L3);
            this.tbDO.Controls.Add(this.lbDI2);
            this.tbDO.Controls.Add(this.L2);
            this.tbDO.Controls.Add(this.lbDI1);
            this.tbDO.Controls.Add(this.L1);
            this.tbDO.Controls.Add(this.lbDI0);
            this.tbDO.Controls.Add(this.L0);
            this.tbDO.Controls.Add(this.lbDSub);
            this.tbDO.Controls.Add(this.ckDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(711, 316);
            this.tbDO.Text = "DI/DO";
            // 
            // lbPreCombStatus
            // 
            this.lbPreCombStatus.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbPreCombStatus.Location = new System.Drawing.Point(379, 204);
            this.lbPreCombStatus.Name = "lbPreCombStatus";
            this.lbPreCombStatus.Size = new System.Drawing.Size(95, 19);
            this.lbPreCombStatus.Text = "DI: 0";
            // 
            // lbPreComb
            // 
            this.lbPreComb.Location = new System.Drawing.Point(378, 173);
            this.lbPreComb.Name = "lbPreComb";
            this.lbPreComb.Size = new System.Drawing.Size(227, 19);
            this.lbPreComb.Text = "Previous Combinatorial Status";
            // 
            // lbCurSec
            // 
            this.lbCurSec.Location = new System.Drawing.Point(217, 286);
            this.lbCurSec.Name = "lbCurSec";
            this.lbCurSec.Size = new System.Drawing.Size(52, 19);
            this.lbCurSec.Text = "Second";
            // 
            // lbCurCombTime
            // 
            this.lbCurCombTime.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbCurCombTime.Location = new System.Drawing.Point(33, 286);
            this.lbCurCombTime.Name = "lbCurCombTime";
            this.lbCurCombTime.Size = new System.Drawing.Size(151, 19);
            this.lbCurCombTime.Text = "DI: 0";
            // 
            // lbCurCombT
            // 
            this.lbCurCombT.Location = new System.Drawing.Point(32, 257);
            this.lbCurCombT.Name = "lbCurCombT";
            this.lbCurCombT.Size = new System.Drawing.Size(277, 19);
            this.lbCurCombT.Text = "Time of the current combinatorial status";
            // 
            // lbPreSec
            // 
            this.lbPreSec.Location = new System.Drawing.Point(572, 286);
            this.lbPreSec.Name = "lbPreSec";
            this.lbPreSec.Size = new System.Drawing.Size(52, 19);
            this.lbPreSec.Text = "Second";
            // 
            // lbPreCombTime
            // 
            this.lbPreCombTime.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbPreCombTime.Location = new System.Drawing.Point(380, 286);
            this.lbPreCombTime.Name = "lbPreCombTime";
            this.lbPreCombTime.Size = new System.Drawing.Size(147, 19);
            this.lbPreCombTime.Text = "DI: 0";
            // 
            // lbPreCombT
            // 
            this.lbPreCombT.Location = new System.Drawing.Point(379, 257);
            this.lbPreCombT.Name = "lbPreCombT";
            this.lbPreCombT.Size = new System.Drawing.Size(277, 19);
            this.lbPreCombT.Text = "Time of the previous combinatorial status";
            // 
            // lbCurCombStatus
            // 
            this.lbCurCombStatus.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbCurCombStatus.Location = new System.Drawing.Point(33, 204);
            this.lbCurCombStatus.Name = "lbCurCombStatus";
            this.lbCurCombStatus.Size = new System.Drawing.Size(95, 19);
            this.lbCurCombStatus.Text = "DI: 0";
            // 
            // lbCurComb
            // 
            this.lbCurComb.Location = new System.Drawing.Point(32, 173);
            this.lbCurComb.Name = "lbCurComb";
            this.lbCurComb.Size = new System.Drawing.Size(227, 19);
            this.lbCurComb.Text = "Current Combinatorial Status";
            // 
            // lbDI3
            // 
            this.lbDI3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI3.Location = new System.Drawing.Point(432, 129);
            this.lbDI3.Name = "lbDI3";
            this.lbDI3.Size = new System.Drawing.Size(95, 19);
            this.lbDI3.Text = "DI: 0";
            // 
            // L3
            // 
            this.L3.Location = new System.Drawing.Point(432, 101);
            this.L3.Name = "L3";
            this.L3.Size = new System.Drawing.Size(95, 19);
            this.L3.Text = "L: 3";
            // 
            // lbDI2
            // 
            this.lbDI2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI2.Location = new System.Drawing.Point(300, 129);
            this.lbDI2.Name = "lbDI2";
            this.lbDI2.Size = new System.Drawing.Size(95, 19);
            this.lbDI2.Text = "DI: 0";
            // 
            // L2
            // 
            this.L2.Location = new System.Drawing.Point(300, 101);
            this.L2.Name = "L2";
            this.L2.Size = new System.Drawing.Size(95, 19);
            this.L2.Text = "L: 2";
            // 
            // lbDI1
            // 
            this.lbDI1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI1.Location = new System.Drawing.Point(164, 129);
            this.lbDI1.Name = "lbDI1";
            this.lbDI1.Size = new System.Drawing.Size(95, 19);
            this.lbDI1.Text = "DI: 0";
            // 
            // L1
            // 
            this.L1.Location = new System.Drawing.Point(164, 101);
            this.L1.Name = "L1";
            this.L1.Size = new System.Drawing.Size(95, 19);
            this.L1.Text = "L: 1";
            // 
            // lbDI0
            // 
            this.lbDI0.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI0.Location = new System.Drawing.Point(33, 129);
            this.lbDI0.Name = "lbDI0";
            this.lbDI0.Size = new System.Drawing.Size(95, 19);
            this.lbDI0.Text = "DI: 0";
            // 
            // L0
            // 
            this.L0.Location = new System.Drawing.Point(33, 101);
            this.L0.Name = "L0";
            this.L0.Size = new System.Drawing.Size(95, 19);
            this.L0.Text = "L: 0";
            // 
            // lbDSub
            // 
            this.lbDSub.Location = new System.Drawing.Point(33, 72);
            this.lbDSub.Name = "lbDSub";
            this.lbDSub.Size = new System.Drawing.Size(131, 19);
            this.lbDSub.Text = "Stack Light Status";
            // 
            // ckDO
            // 
            this.ckDO.Location = new System.Drawing.Point(32, 13);
            this.ckDO.Name = "ckDO";
            this.ckDO.Size = new System.Drawing.Size(90, 22);
            this.ckDO.TabIndex = 114;
            this.ckDO.Text = "DO: 0";
            this.ckDO.CheckStateChanged += new System.EventHandler(this.ckDO_CheckStateChanged);
            // 
            // tbDICode
            // 
            this.tbDICode.Controls.Add(this.label7);
            this.tbDICode.Controls.Add(this.lbInput3);
            this.tbDICode.Controls.Add(this.lbInput2);
            this.tbDICode.Controls.Add(this.lbCombinatorCode);
            this.tbDICode.Controls.Add(this.lbInput1);
            this.tbDICode.Controls.Add(this.lbInput0);
            this.tbDICode.Controls.Add(this.lbItemIndex);
            this.tbDICode.Controls.Add(this.lstPage);
            this.tbDICode.Location = new System.Drawing.Point(4, 25);
            this.tbDICode.Name = "tbDICode";
            this.tbDICode.Size = new System.Drawing.Size(711, 316);
            this.tbDICode.Text = "Combinatorial Code";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 295);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(545, 20);
            this.label7.Text = "If Enable Item not checked, Update will write combinatorial  code 0xFFFF  (Disable)";
            // 
            // lbInput3
            // 
            this.lbInput3.Location = new System.Drawing.Point(93, 6);
            this.lbInput3.Name = "lbInput3";
            this.lbInput3.Size = new System.Drawing.Size(76, 16);
            this.lbInput3.Text = "DI:3 Status";
            // 
            // lbInput2
            // 
            this.lbInput2.Location = new System.Drawing.Point(175, 6);
            this.lbInput2.Name = "lbInput2";
            this.lbInput2.Size = new System.Drawing.Size(75, 16);
            this.lbInput2.Text = "DI:2 Status";
            // 
            // lbCombinatorCode
            // 
            this.lbCombinatorCode.Location = new System.Drawing.Point(425, 6);
            this.lbCombinatorCode.Name = "lbCombinatorCode";
            this.lbCombinatorCode.Size = new System.Drawing.Size(128, 16);
            this.lbCombinatorCode.Text = "Combinatorial Code";
            // 
            // lbInput1
            // 
            this.lbInput1.Location = new System.Drawing.Point(255, 6);
            this.lbInput1.Name = "lbInput1";
            this.lbInput1.Size = new System.Drawing.Size(76, 16);
            this.lbInput1.Text = "DI:1 Status";
            // 
            // lbInput0
            // 
            this.lbInput0.Location = new System.Drawing.Point(337, 6);
            this.lbInput0.Name = "lbInput0";
            this.lbInput0.Size = new System.Drawing.Size(75, 16);
            this.lbInput0.Text = "DI:0 Status";
            // 
            // lbItemIndex
            // 
            this.lbItemIndex.Location = new System.Drawing.Point(6, 6);
            this.lbItemIndex.Name = "lbItemIndex";
            this.lbItemIndex.Size = new System.Drawing.Size(80, 16);
            this.lbItemIndex.Text = "Enable Item";
            // 
            // lstPage
            // 
            this.lstPage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lstPage.Items.AddRange(new object[] {
            "Page 1",
            "Page 2",
            "Page 3",
            "Page 4",
            "Page 5",
            "Page 6",
            "Page 7",
            "Page 8",
            "Page 9"});
            this.lstPage.Location = new System.Drawing.Point(636, 6);
            this.lstPage.Name = "lstPage";
            this.lstPage.Size = new System.Drawing.Size(72, 192);
            this.lstPage.TabIndex = 173;
            this.lstPage.SelectedIndexChanged += new System.EventHandler(this.lstPage_SelectedIndexChanged);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(711, 316);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(722, 316);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(711, 316);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(15, 11);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(615, 242);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 354);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 50;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 387);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(736, 24);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 313);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 19);
            this.label1.Text = "DSub Connector";
            this.label1.Visible = false;
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(7, 219);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(76, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // txtDSub
            // 
            this.txtDSub.Location = new System.Drawing.Point(114, 313);
            this.txtDSub.Name = "txtDSub";
            this.txtDSub.Size = new System.Drawing.Size(94, 23);
            this.txtDSub.TabIndex = 112;
            this.txtDSub.Text = "0";
            this.txtDSub.Visible = false;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(234, 27);
            this.button1.TabIndex = 106;
            this.button1.Text = "Set Module Configurations";
            // 
            // ckSoftWDT
            // 
            this.ckSoftWDT.Location = new System.Drawing.Point(7, 288);
            this.ckSoftWDT.Name = "ckSoftWDT";
            this.ckSoftWDT.Size = new System.Drawing.Size(292, 22);
            this.ckSoftWDT.TabIndex = 101;
            this.ckSoftWDT.Text = "Enable Check Command Received Timeout";
            this.ckSoftWDT.Visible = false;
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(8, 147);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(109, 16);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(126, 142);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            // 
            // lbFastMode
            // 
            this.lbFastMode.Location = new System.Drawing.Point(7, 171);
            this.lbFastMode.Name = "lbFastMode";
            this.lbFastMode.Size = new System.Drawing.Size(110, 16);
            this.lbFastMode.Text = "Sample Mode";
            // 
            // cboFastMode
            // 
            this.cboFastMode.Location = new System.Drawing.Point(125, 166);
            this.cboFastMode.Name = "cboFastMode";
            this.cboFastMode.Size = new System.Drawing.Size(124, 23);
            this.cboFastMode.TabIndex = 75;
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(7, 195);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(110, 16);
            this.lbFilter.Text = "60/50 Hz";
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Location = new System.Drawing.Point(125, 190);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 72;
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(125, 214);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 69;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 313);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 19);
            this.label2.Text = "DSub Connector";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 219);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 16);
            this.label3.Text = "Type Code";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(114, 313);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(94, 23);
            this.textBox1.TabIndex = 112;
            this.textBox1.Text = "0";
            this.textBox1.Visible = false;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(305, 283);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(234, 27);
            this.button2.TabIndex = 106;
            this.button2.Text = "Set Module Configurations";
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(7, 288);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(292, 22);
            this.checkBox1.TabIndex = 101;
            this.checkBox1.Text = "Enable Check Command Received Timeout";
            this.checkBox1.Visible = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 16);
            this.label4.Text = "Analog Format";
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(126, 142);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(124, 23);
            this.comboBox1.TabIndex = 78;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 16);
            this.label5.Text = "Sample Mode";
            // 
            // comboBox2
            // 
            this.comboBox2.Location = new System.Drawing.Point(125, 166);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(124, 23);
            this.comboBox2.TabIndex = 75;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 195);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 16);
            this.label6.Text = "60/50 Hz";
            // 
            // comboBox3
            // 
            this.comboBox3.Location = new System.Drawing.Point(125, 190);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(124, 23);
            this.comboBox3.TabIndex = 72;
            // 
            // comboBox4
            // 
            this.comboBox4.Location = new System.Drawing.Point(125, 214);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(124, 23);
            this.comboBox4.TabIndex = 69;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmTSL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(736, 411);
            this.Controls.Add(this.tabDIO);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTSL";
            this.Text = "frmTSL";
            this.Load += new System.EventHandler(this.frmTSL_Load);
            this.Activated += new System.EventHandler(this.frmTSL_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTSL_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmTSL_MouseMove);
            this.tbConfiguration.ResumeLayout(false);
            this.tabDIO.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.tbDICode.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabControl tabDIO;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.TabPage tbDICode;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbDSub;
        private System.Windows.Forms.CheckBox ckDO;
        private System.Windows.Forms.Label lbDI3;
        private System.Windows.Forms.Label L3;
        private System.Windows.Forms.Label lbDI2;
        private System.Windows.Forms.Label L2;
        private System.Windows.Forms.Label lbDI1;
        private System.Windows.Forms.Label L1;
        private System.Windows.Forms.Label lbDI0;
        private System.Windows.Forms.Label L0;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbTypeCode;
        private System.Windows.Forms.TextBox txtDSub;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox ckSoftWDT;
        private System.Windows.Forms.Label lbDataFormat;
        private System.Windows.Forms.ComboBox cboDataFormat;
        private System.Windows.Forms.Label lbFastMode;
        private System.Windows.Forms.ComboBox cboFastMode;
        private System.Windows.Forms.Label lbFilter;
        private System.Windows.Forms.ComboBox cboInputFilter;
        private System.Windows.Forms.ComboBox cboTypeCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ListBox lstPage;
        private System.Windows.Forms.Label lbCombinatorCode;
        private System.Windows.Forms.Label lbInput1;
        private System.Windows.Forms.Label lbInput0;
        private System.Windows.Forms.Label lbItemIndex;
        private System.Windows.Forms.Label lbInput3;
        private System.Windows.Forms.Label lbInput2;
        private System.Windows.Forms.Label lbCurCombStatus;
        private System.Windows.Forms.Label lbCurComb;
        private System.Windows.Forms.Label lbPreCombTime;
        private System.Windows.Forms.Label lbPreCombT;
        private System.Windows.Forms.Label lbPreSec;
        private System.Windows.Forms.Label lbCurSec;
        private System.Windows.Forms.Label lbCurCombTime;
        private System.Windows.Forms.Label lbCurCombT;
        private System.Windows.Forms.Label lbPreCombStatus;
        private System.Windows.Forms.Label lbPreComb;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;
    }
}
