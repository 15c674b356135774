/*
 * Builds the tabbed channel grid for channels 0–15 and wires its controls to event handlers.
 */
namespace LANNOTRA
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmUI6026 : Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Buttons, check boxes and combo boxes that share one handler carry their channel number
        /// in Tag.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUI6026));
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAO = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.ckAsCh0 = new System.Windows.Forms.CheckBox();
            this.txtAI15 = new System.Windows.Forms.Label();
            this.txtAI14 = new System.Windows.Forms.Label();
            this.txtAI13 = new System.Windows.Forms.Label();
            this.txtAI12 = new System.Windows.Forms.Label();
            this.txtAI11 = new System.Windows.Forms.Label();
            this.txtAI10 = new System.Windows.Forms.Label();
            this.txtAI9 = new System.Windows.Forms.Label();
            this.txtAI8 = new System.Windows.Forms.Label();
            this.txtAI7 = new System.Windows.Forms.Label();
            this.txtAI6 = new System.Windows.Forms.Label();
            this.txtAI5 = new System.Windows.Forms.Label();
            this.txtAI4 = new System.Windows.Forms.Label();
            this.txtAI3 = new System.Windows.Forms.Label();
            this.txtAI2 = new System.Windows.Forms.Label();
            this.txtAI1 = new System.Windows.Forms.Label();
            this.txtAI0 = new System.Windows.Forms.Label();
            this.txtOff15 = new System.Windows.Forms.TextBox();
            this.txtOff14 = new System.Windows.Forms.TextBox();
            this.txtOff13 = new System.Windows.Forms.TextBox();
            this.txtOff12 = new System.Windows.Forms.TextBox();
            this.txtOff11 = new System.Windows.Forms.TextBox();
            this.txtOff10 = new System.Windows.Forms.TextBox();
            this.txtOff9 = new System.Windows.Forms.TextBox();
            this.txtOff8 = new System.Windows.Forms.TextBox();
            this.txtOff7 = new System.Windows.Forms.TextBox();
            this.txtOff6 = new System.Windows.Forms.TextBox();
            this.txtOff5 = new System.Windows.Forms.TextBox();
            this.txtOff4 = new System.Windows.Forms.TextBox();
            this.txtOff3 = new System.Windows.Forms.TextBox();
            this.txtOff2 = new System.Windows.Forms.TextBox();
            this.txtOff1 = new System.Windows.Forms.TextBox();
            this.txtOff0 = new System.Windows.Forms.TextBox();
            this.ck15 = new System.Windows.Forms.CheckBox();
            this.ck14 = new System.Windows.Forms.CheckBox();
            this.ck13 = new System.Windows.Forms.CheckBox();
            this.ck12 = new System.Windows.Forms.CheckBox();
            this.ck11 = new System.Windows.Forms.CheckBox();
            this.ck10 = new System.Windows.Forms.CheckBox();
            this.ck9 = new System.Windows.Forms.CheckBox();
            this.ck8 = new System.Windows.Forms.CheckBox();
            this.ck7 = new System.Windows.Forms.CheckBox();
            this.ck6 = new System.Windows.Forms.CheckBox();
            this.ck5 = new System.Windows.Forms.CheckBox();
            this.ck4 = new System.Windows.Forms.CheckBox();
            this.ck3 = new System.Windows.Forms.CheckBox();
            this.ck2 = new System.Windows.Forms.CheckBox();
            this.ck1 = new System.Windows.Forms.CheckBox();
            this.ck0 = new System.Windows.Forms.CheckBox();
            this.bdown15 = new System.Windows.Forms.Button();
            this.bdown14 = new System.Windows.Forms.Button();
            this.bdown13 = new System.Windows.Forms.Button();
            this.bdown12 = new System.Windows.Forms.Button();
            this.bdown11 = new System.Windows.Forms.Button();
            this.bdown10 = new System.Windows.Forms.Button();
            this.bdown9 = new System.Windows.Forms.Button();
            this.bdown8 = new System.Windows.Forms.Button();
            this.bdown7 = new System.Windows.Forms.Button();
            this.bdown6 = new System.Windows.Forms.Button();
            this.bdown5 = new System.Windows.Forms.Button();
            this.bdown4 = new System.Windows.Forms.Button();
            this.bdown3 = new System.Windows.Forms.Button();
            this.bdown2 = new System.Windows.Forms.Button();
            this.bdown1 = new System.Windows.Forms.Button();
            this.bdown0 = new System.Windows.Forms.Button();
            this.bup15 = new System.Windows.Forms.Button();
            this.bup14 = new System.Windows.Forms.Button();
            this.bup13 = new System.Windows.Forms.Button();
            this.bup12 = new System.Windows.Forms.Button();
            this.bup11 = new System.Windows.Forms.Button();
            this.bup10 = new System.Windows.Forms.Button();
            this.bup9 = new System.Windows.Forms.Button();
            this.bup8 = new System.Windows.Forms.Button();
            this.bup7 = new System.Windows.Forms.Button();
            this.bup6 = new System.Windows.Forms.Button();
            this.bup5 = new System.Windows.Forms.Button();
            this.bup4 = new System.Windows.Forms.Button();
            this.bup3 = new System.Windows.Forms.Button();
            this.bup2 = new System.Windows.Forms.Button();
            this.bup1 = new System.Windows.Forms.Button();
            this.bup0 = new System.Windows.Forms.Button();
            this.cboAIT15 = new System.Windows.Forms.ComboBox();
            this.cboAIT14 = new System.Windows.Forms.ComboBox();
            this.cboAIT13 = new System.Windows.Forms.ComboBox();
            this.cboAIT12 = new System.Windows.Forms.ComboBox();
            this.cboAIT11 = new System.Windows.Forms.ComboBox();
            this.cboAIT10 = new System.Windows.Forms.ComboBox();
            this.cboAIT9 = new System.Windows.Forms.ComboBox();
            this.cboAIT8 = new System.Windows.Forms.ComboBox();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.cboAIT7 = new System.Windows.Forms.ComboBox();
            this.cboAIT6 = new System.Windows.Forms.ComboBox();
            this.cboAIT5 = new System.Windows.Forms.ComboBox();
            this.cboAIT4 = new System.Windows.Forms.ComboBox();
            this.cboAIT3 = new System.Windows.Forms.ComboBox();
            this.cboAIT2 = new System.Windows.Forms.ComboBox();
            this.cboAIT1 = new System.Windows.Forms.ComboBox();
            this.cboAIT0 = new System.Windows.Forms.ComboBox();
            this.label79 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.label85 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.tbAODI = new System.Windows.Forms.TabPage();
            this.lbDIL15 = new System.Windows.Forms.PictureBox();
            this.lbDIL14 = new System.Windows.Forms.PictureBox();
            this.lbDIL13 = new System.Windows.Forms.PictureBox();
            this.lbDIL0 = new System.Windows.Forms.PictureBox();
            this.lbDIL1 = new System.Windows.Forms.PictureBox();
            this.lbDIL12 = new System.Windows.Forms.PictureBox();
            this.lbDIL7 = new System.Windows.Forms.PictureBox();
            this.lbDIL9 = new System.Windows.Forms.PictureBox();
            this.lbDIL11 = new System.Windows.Forms.PictureBox();
            this.lbDIL8 = new System.Windows.Forms.PictureBox();
            this.lbDIL10 = new System.Windows.Forms.PictureBox();
            this.lbDIL2 = new System.Windows.Forms.PictureBox();
            this.lbDIL4 = new System.Windows.Forms.PictureBox();
            this.lbDIL6 = new System.Windows.Forms.PictureBox();
            this.lbDIL3 = new System.Windows.Forms.PictureBox();
            this.lbDIL5 = new System.Windows.Forms.PictureBox();
            this.lbDIH15 = new System.Windows.Forms.PictureBox();
            this.lbDIH14 = new System.Windows.Forms.PictureBox();
            this.lbDIH13 = new System.Windows.Forms.PictureBox();
            this.lbDIH0 = new System.Windows.Forms.PictureBox();
            this.lbDIH1 = new System.Windows.Forms.PictureBox();
            this.lbDIH12 = new System.Windows.Forms.PictureBox();
            this.lbDIH7 = new System.Windows.Forms.PictureBox();
            this.lbDIH9 = new System.Windows.Forms.PictureBox();
            this.lbDIH11 = new System.Windows.Forms.PictureBox();
            this.lbDIH8 = new System.Windows.Forms.PictureBox();
            this.lbDIH10 = new System.Windows.Forms.PictureBox();
            this.lbDIH2 = new System.Windows.Forms.PictureBox();
            this.lbDIH4 = new System.Windows.Forms.PictureBox();
            this.lbDIH6 = new System.Windows.Forms.PictureBox();
            this.lbDIH3 = new System.Windows.Forms.PictureBox();
            this.lbDIH5 = new System.Windows.Forms.PictureBox();
            this.lbDI15 = new System.Windows.Forms.PictureBox();
            this.lbDI14 = new System.Windows.Forms.PictureBox();
            this.lbDI13 = new System.Windows.Forms.PictureBox();
            this.lbDI0 = new System.Windows.Forms.PictureBox();
            this.lbDI1 = new System.Windows.Forms.PictureBox();
            this.lbDI12 = new System.Windows.Forms.PictureBox();
            this.lbDI7 = new System.Windows.Forms.PictureBox();
            this.lbDI9 = new System.Windows.Forms.PictureBox();
            this.lbDI11 = new System.Windows.Forms.PictureBox();
            this.lbDI8 = new System.Windows.Forms.PictureBox();
            this.lbDI10 = new System.Windows.Forms.PictureBox();
            this.lbDI2 = new System.Windows.Forms.PictureBox();
            this.lbDI4 = new System.Windows.Forms.PictureBox();
            this.lbDI6 = new System.Windows.Forms.PictureBox();
            this.lbDI3 = new System.Windows.Forms.PictureBox();
            this.lbDI5 = new System.Windows.Forms.PictureBox();
            this.cboSetAOAsCh0 = new System.Windows.Forms.CheckBox();
            this.lbRealAO = new System.Windows.Forms.Label();
            this.lbLastAO = new System.Windows.Forms.Label();
            this.lbRAO15 = new System.Windows.Forms.Label();
            this.lbRAO14 = new System.Windows.Forms.Label();
            this.lbRAO13 = new System.Windows.Forms.Label();
            this.lbRAO12 = new System.Windows.Forms.Label();
            this.lbRAO11 = new System.Windows.Forms.Label();
            this.lbRAO10 = new System.Windows.Forms.Label();
            this.lbRAO9 = new System.Windows.Forms.Label();
            this.lbRAO8 = new System.Windows.Forms.Label();
            this.lbRAO7 = new System.Windows.Forms.Label();
            this.lbRAO6 = new System.Windows.Forms.Label();
            this.lbRAO5 = new System.Windows.Forms.Label();
            this.lbRAO4 = new System.Windows.Forms.Label();
            this.lbRAO3 = new System.Windows.Forms.Label();
            this.lbRAO2 = new System.Windows.Forms.Label();
            this.lbRAO1 = new System.Windows.Forms.Label();
            this.lbRAO0 = new System.Windows.Forms.Label();
            this.lbLAO15 = new System.Windows.Forms.Label();
            this.lbLAO14 = new System.Windows.Forms.Label();
            this.lbLAO13 = new System.Windows.Forms.Label();
            this.lbLAO12 = new System.Windows.Forms.Label();
            this.lbLAO11 = new System.Windows.Forms.Label();
            this.lbLAO10 = new System.Windows.Forms.Label();
            this.lbLAO9 = new System.Windows.Forms.Label();
            this.lbLAO8 = new System.Windows.Forms.Label();
            this.lbLAO7 = new System.Windows.Forms.Label();
            this.lbLAO6 = new System.Windows.Forms.Label();
            this.lbLAO5 = new System.Windows.Forms.Label();
            this.lbLAO4 = new System.Windows.Forms.Label();
            this.lbLAO3 = new System.Windows.Forms.Label();
            this.lbLAO2 = new System.Windows.Forms.Label();
            this.lbLAO1 = new System.Windows.Forms.Label();
            this.lbLAO0 = new System.Windows.Forms.Label();
            this.btnClearLatch = new System.Windows.Forms.Button();
            this.cboSlew15 = new System.Windows.Forms.ComboBox();
            this.cboSlew14 = new System.Windows.Forms.ComboBox();
            this.cboSlew13 = new System.Windows.Forms.ComboBox();
            this.cboSlew12 = new System.Windows.Forms.ComboBox();
            this.cboSlew11 = new System.Windows.Forms.ComboBox();
            this.cboSlew10 = new System.Windows.Forms.ComboBox();
            this.cboSlew9 = new System.Windows.Forms.ComboBox();
            this.cboSlew8 = new System.Windows.Forms.ComboBox();
            this.cboSlew7 = new System.Windows.Forms.ComboBox();
            this.cboSlew6 = new System.Windows.Forms.ComboBox();
            this.cboSlew5 = new System.Windows.Forms.ComboBox();
            this.cboSlew4 = new System.Windows.Forms.ComboBox();
            this.cboSlew3 = new System.Windows.Forms.ComboBox();
            this.cboSlew2 = new System.Windows.Forms.ComboBox();
            this.cboSlew1 = new System.Windows.Forms.ComboBox();
            this.cboSlew0 = new System.Windows.Forms.ComboBox();
            this.ckAsEngineer = new System.Windows.Forms.CheckBox();
            this.rdoSA = new System.Windows.Forms.RadioButton();
            this.rdoPO = new System.Windows.Forms.RadioButton();
            this.rdoAO = new System.Windows.Forms.RadioButton();
            this.btnSetSafeValue = new System.Windows.Forms.Button();
            this.btnSetPowerOn = new System.Windows.Forms.Button();
            this.lbCnt15 = new System.Windows.Forms.Label();
            this.lbCnt14 = new System.Windows.Forms.Label();
            this.lbCnt13 = new System.Windows.Forms.Label();
            this.lbCnt12 = new System.Windows.Forms.Label();
            this.lbCnt11 = new System.Windows.Forms.Label();
            this.lbCnt10 = new System.Windows.Forms.Label();
            this.lbCnt9 = new System.Windows.Forms.Label();
            this.lbCnt8 = new System.Windows.Forms.Label();
            this.lbCnt7 = new System.Windows.Forms.Label();
            this.lbCnt6 = new System.Windows.Forms.Label();
            this.lbCnt5 = new System.Windows.Forms.Label();
            this.lbCnt4 = new System.Windows.Forms.Label();
            this.lbCnt3 = new System.Windows.Forms.Label();
            this.lbCnt2 = new System.Windows.Forms.Label();
            this.lbCnt1 = new System.Windows.Forms.Label();
            this.lbCnt0 = new System.Windows.Forms.Label();
            this.bClr15 = new System.Windows.Forms.Button();
            this.bClr14 = new System.Windows.Forms.Button();
            this.bClr13 = new System.Windows.Forms.Button();
            this.bClr12 = new System.Windows.Forms.Button();
            this.bClr11 = new System.Windows.Forms.Button();
            this.bClr10 = new System.Windows.Forms.Button();
            this.bClr9 = new System.Windows.Forms.Button();
            this.bClr8 = new System.Windows.Forms.Button();
            this.bClr7 = new System.Windows.Forms.Button();
            this.bClr6 = new System.Windows.Forms.Button();
            this.bClr5 = new System.Windows.Forms.Button();
            this.bClr4 = new System.Windows.Forms.Button();
            this.bClr3 = new System.Windows.Forms.Button();
            this.bClr2 = new System.Windows.Forms.Button();
            this.bClr1 = new System.Windows.Forms.Button();
            this.bClr0 = new System.Windows.Forms.Button();
            this.bAO15 = new System.Windows.Forms.Button();
            this.bAO14 = new System.Windows.Forms.Button();
            this.bAO13 = new System.Windows.Forms.Button();
            this.bAO12 = new System.Windows.Forms.Button();
            this.txtAO15 = new System.Windows.Forms.TextBox();
            this.txtAO14 = new System.Windows.Forms.TextBox();
            this.txtAO13 = new System.Windows.Forms.TextBox();
            this.txtAO12 = new System.Windows.Forms.TextBox();
            this.bAO11 = new System.Windows.Forms.Button();
            this.bAO10 = new System.Windows.Forms.Button();
            this.bAO9 = new System.Windows.Forms.Button();
            this.bAO8 = new System.Windows.Forms.Button();
            this.txtAO11 = new System.Windows.Forms.TextBox();
            this.txtAO10 = new System.Windows.Forms.TextBox();
            this.txtAO9 = new System.Windows.Forms.TextBox();
            this.txtAO8 = new System.Windows.Forms.TextBox();
            this.bAO7 = new System.Windows.Forms.Button();
            this.bAO6 = new System.Windows.Forms.Button();
            this.bAO5 = new System.Windows.Forms.Button();
            this.bAO4 = new System.Windows.Forms.Button();
            this.txtAO7 = new System.Windows.Forms.TextBox();
            this.txtAO6 = new System.Windows.Forms.TextBox();
            this.txtAO5 = new System.Windows.Forms.TextBox();
            this.txtAO4 = new System.Windows.Forms.TextBox();
            this.bAO3 = new System.Windows.Forms.Button();
            this.bAO2 = new System.Windows.Forms.Button();
            this.bAO1 = new System.Windows.Forms.Button();
            this.bAO0 = new System.Windows.Forms.Button();
            this.cboAOT15 = new System.Windows.Forms.ComboBox();
            this.cboAOT14 = new System.Windows.Forms.ComboBox();
            this.cboAOT13 = new System.Windows.Forms.ComboBox();
            this.cboAOT12 = new System.Windows.Forms.ComboBox();
            this.cboAOT11 = new System.Windows.Forms.ComboBox();
            this.cboAOT10 = new System.Windows.Forms.ComboBox();
            this.cboAOT9 = new System.Windows.Forms.ComboBox();
            this.cboAOT8 = new System.Windows.Forms.ComboBox();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.cboAOT7 = new System.Windows.Forms.ComboBox();
            this.cboAOT6 = new System.Windows.Forms.ComboBox();
            this.cboAOT5 = new System.Windows.Forms.ComboBox();
            this.cboAOT4 = new System.Windows.Forms.ComboBox();
            this.txtAO3 = new System.Windows.Forms.TextBox();
            this.cboAOT3 = new System.Windows.Forms.ComboBox();
            this.txtAO2 = new System.Windows.Forms.TextBox();
            this.cboAOT2 = new System.Windows.Forms.ComboBox();
            this.txtAO1 = new System.Windows.Forms.TextBox();
            this.cboAOT1 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtAO0 = new System.Windows.Forms.TextBox();
            this.cboAOT0 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();

            this.tabAO.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tbAODI.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(24, 544);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(103, 24);
            this.btnExit.TabIndex = 54;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tabAO
            // 
            this.tabAO.Controls.Add(this.tbConfiguration);
            this.tabAO.Controls.Add(this.tbAI);
            this.tabAO.Controls.Add(this.tbAODI);
            this.tabAO.Controls.Add(this.tbWDT);
            this.tabAO.Controls.Add(this.tbEvent);
            this.tabAO.Controls.Add(this.tbSummary);
            this.tabAO.Controls.Add(this.tbAbout);
            this.tabAO.Location = new System.Drawing.Point(10, 3);
            this.tabAO.Name = "tabAO";
            this.tabAO.SelectedIndex = 0;
            this.tabAO.Size = new System.Drawing.Size(1062, 531);
            this.tabAO.TabIndex = 55;
            this.tabAO.SelectedIndexChanged += new System.EventHandler(this.tabAO_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(1054, 502);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(10, 142);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(129, 16);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(145, 138);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 84;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.btnSetting.Location = new System.Drawing.Point(799, 456);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(221, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.ckAsCh0);
            this.tbAI.Controls.Add(this.txtAI15);
            this.tbAI.Controls.Add(this.txtAI14);
            this.tbAI.Controls.Add(this.txtAI13);
            this.tbAI.Controls.Add(this.txtAI12);
            this.tbAI.Controls.Add(this.txtAI11);
            this.tbAI.Controls.Add(this.txtAI10);
            this.tbAI.Controls.Add(this.txtAI9);
            this.tbAI.Controls.Add(this.txtAI8);
            this.tbAI.Controls.Add(this.txtAI7);
            this.tbAI.Controls.Add(this.txtAI6);
            this.tbAI.Controls.Add(this.txtAI5);
            this.tbAI.Controls.Add(this.txtAI4);
            this.tbAI.Controls.Add(this.txtAI3);
            this.tbAI.Controls.Add(this.txtAI2);
            this.tbAI.Controls.Add(this.txtAI1);
            this.tbAI.Controls.Add(this.txtAI0);
            this.tbAI.Controls.Add(this.txtOff15);
            this.tbAI.Controls.Add(this.txtOff14);
            this.tbAI.Controls.Add(this.txtOff13);
            this.tbAI.Controls.Add(this.txtOff12);
            this.tbAI.Controls.Add(this.txtOff11);
            this.tbAI.Controls.Add(this.txtOff10);
            this.tbAI.Controls.Add(this.txtOff9);
            this.tbAI.Controls.Add(this.txtOff8);
            this.tbAI.Controls.Add(this.txtOff7);
            this.tbAI.Controls.Add(this.txtOff6);
            this.tbAI.Controls.Add(this.txtOff5);
            this.tbAI.Controls.Add(this.txtOff4);
            this.tbAI.Controls.Add(this.txtOff3);
            this.tbAI.Controls.Add(this.txtOff2);
            this.tbAI.Controls.Add(this.txtOff1);
            this.tbAI.Controls.Add(this.txtOff0);
            this.tbAI.Controls.Add(this.ck15);
            this.tbAI.Controls.Add(this.ck14);
            this.tbAI.Controls.Add(this.ck13);
            this.tbAI.Controls.Add(this.ck12);
            this.tbAI.Controls.Add(this.ck11);
            this.tbAI.Controls.Add(this.ck10);
            this.tbAI.Controls.Add(this.ck9);
            this.tbAI.Controls.Add(this.ck8);
            this.tbAI.Controls.Add(this.ck7);
            this.tbAI.Controls.Add(this.ck6);
            this.tbAI.Controls.Add(this.ck5);
            this.tbAI.Controls.Add(this.ck4);
            this.tbAI.Controls.Add(this.ck3);
            this.tbAI.Controls.Add(this.ck2);
            this.tbAI.Controls.Add(this.ck1);
            this.tbAI.Controls.Add(this.ck0);
            this.tbAI.Controls.Add(this.bdown15);
            this.tbAI.Controls.Add(this.bdown14);
            this.tbAI.Controls.Add(this.bdown13);
            this.tbAI.Controls.Add(this.bdown12);
            this.tbAI.Controls.Add(this.bdown11);
            this.tbAI.Controls.Add(this.bdown10);
            this.tbAI.Controls.Add(this.bdown9);
            this.tbAI.Controls.Add(this.bdown8);
            this.tbAI.Controls.Add(this.bdown7);
            this.tbAI.Controls.Add(this.bdown6);
            this.tbAI.Controls.Add(this.bdown5);
            this.tbAI.Controls.Add(this.bdown4);
            this.tbAI.Controls.Add(this.bdown3);
            this.tbAI.Controls.Add(this.bdown2);
            this.tbAI.Controls.Add(this.bdown1);
            this.tbAI.Controls.Add(this.bdown0);
            this.tbAI.Controls.Add(this.bup15);
            this.tbAI.Controls.Add(this.bup14);
            this.tbAI.Controls.Add(this.bup13);
            this.tbAI.Controls.Add(this.bup12);
            this.tbAI.Controls.Add(this.bup11);
            this.tbAI.Controls.Add(this.bup10);
            this.tbAI.Controls.Add(this.bup9);
            this.tbAI.Controls.Add(this.bup8);
            this.tbAI.Controls.Add(this.bup7);
            this.tbAI.Controls.Add(this.bup6);
            this.tbAI.Controls.Add(this.bup5);
            this.tbAI.Controls.Add(this.bup4);
            this.tbAI.Controls.Add(this.bup3);
            this.tbAI.Controls.Add(this.bup2);
            this.tbAI.Controls.Add(this.bup1);
            this.tbAI.Controls.Add(this.bup0);
            this.tbAI.Controls.Add(this.cboAIT15);
            this.tbAI.Controls.Add(this.cboAIT14);
            this.tbAI.Controls.Add(this.cboAIT13);
            this.tbAI.Controls.Add(this.cboAIT12);
            this.tbAI.Controls.Add(this.cboAIT11);
            this.tbAI.Controls.Add(this.cboAIT10);
            this.tbAI.Controls.Add(this.cboAIT9);
            this.tbAI.Controls.Add(this.cboAIT8);
            this.tbAI.Controls.Add(this.label62);
            this.tbAI.Controls.Add(this.label63);
            this.tbAI.Controls.Add(this.label64);
            this.tbAI.Controls.Add(this.label65);
            this.tbAI.Controls.Add(this.label66);
            this.tbAI.Controls.Add(this.label75);
            this.tbAI.Controls.Add(this.label76);
            this.tbAI.Controls.Add(this.label77);
            this.tbAI.Controls.Add(this.cboAIT7);
            this.tbAI.Controls.Add(this.cboAIT6);
            this.tbAI.Controls.Add(this.cboAIT5);
            this.tbAI.Controls.Add(this.cboAIT4);
            this.tbAI.Controls.Add(this.cboAIT3);
            this.tbAI.Controls.Add(this.cboAIT2);
            this.tbAI.Controls.Add(this.cboAIT1);
            this.tbAI.Controls.Add(this.cboAIT0);
            this.tbAI.Controls.Add(this.label79);
            this.tbAI.Controls.Add(this.label80);
            this.tbAI.Controls.Add(this.label81);
            this.tbAI.Controls.Add(this.label82);
            this.tbAI.Controls.Add(this.label83);
            this.tbAI.Controls.Add(this.label84);
            this.tbAI.Controls.Add(this.label85);
            this.tbAI.Controls.Add(this.label86);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(1054, 502);
            this.tbAI.Text = "AI";
            // 
            // ckAsCh0
            // 
            this.ckAsCh0.Location = new System.Drawing.Point(99, 8);
            this.ckAsCh0.Name = "ckAsCh0";
            this.ckAsCh0.Size = new System.Drawing.Size(262, 24);
            this.ckAsCh0.TabIndex = 471;
            this.ckAsCh0.Tag = "0";
            this.ckAsCh0.Text = "Set Type Code As CH:0";
            // 
            // txtAI15
            // 
            this.txtAI15.BackColor = System.Drawing.Color.White;
            this.txtAI15.Location = new System.Drawing.Point(206, 413);
            this.txtAI15.Name = "txtAI15";
            this.txtAI15.Size = new System.Drawing.Size(126, 20);
            this.txtAI15.Text = "0";
            // 
            // txtAI14
            // 
            this.txtAI14.BackColor = System.Drawing.Color.White;
            this.txtAI14.Location = new System.Drawing.Point(206, 388);
            this.txtAI14.Name = "txtAI14";
            this.txtAI14.Size = new System.Drawing.Size(126, 20);
            this.txtAI14.Text = "0";
            // 
            // txtAI13
            // 
            this.txtAI13.BackColor = System.Drawing.Color.White;
            this.txtAI13.Location = new System.Drawing.Point(206, 363);
            this.txtAI13.Name = "txtAI13";
            this.txtAI13.Size = new System.Drawing.Size(126, 20);
            this.txtAI13.Text = "0";
            // 
            // txtAI12
            // 
            this.txtAI12.BackColor = System.Drawing.Color.White;
            this.txtAI12.Location = new System.Drawing.Point(206, 338);
            this.txtAI12.Name = "txtAI12";
            this.txtAI12.Size = new System.Drawing.Size(126, 20);
            this.txtAI12.Text = "0";
            // 
            // txtAI11
            // 
            this.txtAI11.BackColor = System.Drawing.Color.White;
            this.txtAI11.Location = new System.Drawing.Point(206, 313);
            this.txtAI11.Name = "txtAI11";
            this.txtAI11.Size = new System.Drawing.Size(126, 20);
            this.txtAI11.Text = "0";
            // 
            // txtAI10
            // 
            this.txtAI10.BackColor = System.Drawing.Color.White;
            this.txtAI10.Location = new System.Drawing.Point(206, 288);
            this.txtAI10.Name = "txtAI10";
            this.txtAI10.Size = new System.Drawing.Size(126, 20);
            this.txtAI10.Text = "0";
            // 
            // txtAI9
            // 
            this.txtAI9.BackColor = System.Drawing.Color.White;
            this.txtAI9.Location = new System.Drawing.Point(206, 263);
            this.txtAI9.Name = "txtAI9";
            this.txtAI9.Size = new System.Drawing.Size(126, 20);
            this.txtAI9.Text = "0";
            // 
            // txtAI8
            // 
            this.txtAI8.BackColor = System.Drawing.Color.White;
            this.txtAI8.Location = new System.Drawing.Point(206, 238);
            this.txtAI8.Name = "txtAI8";
            this.txtAI8.Size = new System.Drawing.Size(126, 20);
            this.txtAI8.Text = "0";
            // 
            // txtAI7
            // 
            this.txtAI7.BackColor = System.Drawing.Color.White;
            this.txtAI7.Location = new System.Drawing.Point(206, 213);
            this.txtAI7.Name = "txtAI7";
            this.txtAI7.Size = new System.Drawing.Size(126, 20);
            this.txtAI7.Text = "0";
            // 
            // txtAI6
            // 
            this.txtAI6.BackColor = System.Drawing.Color.White;
            this.txtAI6.Location = new System.Drawing.Point(206, 188);
            this.txtAI6.Name = "txtAI6";
            this.txtAI6.Size = new System.Drawing.Size(126, 20);
            this.txtAI6.Text = "0";
            // 
            // txtAI5
            // 
            this.txtAI5.BackColor = System.Drawing.Color.White;
            this.txtAI5.Location = new System.Drawing.Point(206, 163);
            this.txtAI5.Name = "txtAI5";
            this.txtAI5.Size = new System.Drawing.Size(126, 20);
            this.txtAI5.Text = "0";
            // 
            // txtAI4
            // 
            this.txtAI4.BackColor = System.Drawing.Color.White;
            this.txtAI4.Location = new System.Drawing.Point(206, 138);
            this.txtAI4.Name = "txtAI4";
            this.txtAI4.Size = new System.Drawing.Size(126, 20);
            this.txtAI4.Text = "0";
            // 
            // txtAI3
            // 
            this.txtAI3.BackColor = System.Drawing.Color.White;
            this.txtAI3.Location = new System.Drawing.Point(206, 113);
            this.txtAI3.Name = "txtAI3";
            this.txtAI3.Size = new System.Drawing.Size(126, 20);
            this.txtAI3.Text = "0";
            // 
            // txtAI2
            // 
            this.txtAI2.BackColor = System.Drawing.Color.White;
            this.txtAI2.Location = new System.Drawing.Point(206, 88);
            this.txtAI2.Name = "txtAI2";
            this.txtAI2.Size = new System.Drawing.Size(126, 20);
            this.txtAI2.Text = "0";
            // 
            // txtAI1
            // 
            this.txtAI1.BackColor = System.Drawing.Color.White;
            this.txtAI1.Location = new System.Drawing.Point(206, 63);
            this.txtAI1.Name = "txtAI1";
            this.txtAI1.Size = new System.Drawing.Size(126, 20);
            this.txtAI1.Text = "0";
            // 
            // txtAI0
            // 
            this.txtAI0.BackColor = System.Drawing.Color.White;
            this.txtAI0.Location = new System.Drawing.Point(206, 38);
            this.txtAI0.Name = "txtAI0";
            this.txtAI0.Size = new System.Drawing.Size(126, 20);
            this.txtAI0.Text = "0";
            // 
            // txtOff15
            // 
            this.txtOff15.Location = new System.Drawing.Point(338, 412);
            this.txtOff15.Name = "txtOff15";
            this.txtOff15.Size = new System.Drawing.Size(51, 23);
            this.txtOff15.TabIndex = 438;
            // 
            // txtOff14
            // 
            this.txtOff14.Location = new System.Drawing.Point(338, 387);
            this.txtOff14.Name = "txtOff14";
            this.txtOff14.Size = new System.Drawing.Size(51, 23);
            this.txtOff14.TabIndex = 437;
            // 
            // txtOff13
            // 
            this.txtOff13.Location = new System.Drawing.Point(338, 362);
            this.txtOff13.Name = "txtOff13";
            this.txtOff13.Size = new System.Drawing.Size(51, 23);
            this.txtOff13.TabIndex = 436;
            // 
            // txtOff12
            // 
            this.txtOff12.Location = new System.Drawing.Point(338, 337);
            this.txtOff12.Name = "txtOff12";
            this.txtOff12.Size = new System.Drawing.Size(51, 23);
            this.txtOff12.TabIndex = 435;
            // 
            // txtOff11
            // 
            this.txtOff11.Location = new System.Drawing.Point(338, 312);
            this.txtOff11.Name = "txtOff11";
            this.txtOff11.Size = new System.Drawing.Size(51, 23);
            this.txtOff11.TabIndex = 434;
            // 
            // txtOff10
            // 
            this.txtOff10.Location = new System.Drawing.Point(338, 287);
            this.txtOff10.Name = "txtOff10";
            this.txtOff10.Size = new System.Drawing.Size(51, 23);
            this.txtOff10.TabIndex = 433;
            // 
            // txtOff9
            // 
            this.txtOff9.Location = new System.Drawing.Point(338, 262);
            this.txtOff9.Name = "txtOff9";
            this.txtOff9.Size = new System.Drawing.Size(51, 23);
            this.txtOff9.TabIndex = 432;
            // 
            // txtOff8
            // 
            this.txtOff8.Location = new System.Drawing.Point(338, 237);
            this.txtOff8.Name = "txtOff8";
            this.txtOff8.Size = new System.Drawing.Size(51, 23);
            this.txtOff8.TabIndex = 431;
            // 
            // txtOff7
            // 
            this.txtOff7.Location = new System.Drawing.Point(338, 212);
            this.txtOff7.Name = "txtOff7";
            this.txtOff7.Size = new System.Drawing.Size(51, 23);
            this.txtOff7.TabIndex = 430;
            // 
            // txtOff6
            // 
            this.txtOff6.Location = new System.Drawing.Point(338, 187);
            this.txtOff6.Name = "txtOff6";
            this.txtOff6.Size = new System.Drawing.Size(51, 23);
            this.txtOff6.TabIndex = 429;
            // 
            // txtOff5
            // 
            this.txtOff5.Location = new System.Drawing.Point(338, 162);
            this.txtOff5.Name = "txtOff5";
            this.txtOff5.Size = new System.Drawing.Size(51, 23);
            this.txtOff5.TabIndex = 428;
            // 
            // txtOff4
            // 
            this.txtOff4.Location = new System.Drawing.Point(338, 137);
            this.txtOff4.Name = "txtOff4";
            this.txtOff4.Size = new System.Drawing.Size(51, 23);
            this.txtOff4.TabIndex = 427;
            // 
            // txtOff3
            // 
            this.txtOff3.Location = new System.Drawing.Point(338, 112);
            this.txtOff3.Name = "txtOff3";
            this.txtOff3.Size = new System.Drawing.Size(51, 23);
            this.txtOff3.TabIndex = 426;
            // 
            // txtOff2
            // 
            this.txtOff2.Location = new System.Drawing.Point(338, 87);
            this.txtOff2.Name = "txtOff2";
            this.txtOff2.Size = new System.Drawing.Size(51, 23);
            this.txtOff2.TabIndex = 425;
            // 
            // txtOff1
            // 
            this.txtOff1.Location = new System.Drawing.Point(338, 62);
            this.txtOff1.Name = "txtOff1";
            this.txtOff1.Size = new System.Drawing.Size(51, 23);
            this.txtOff1.TabIndex = 424;
            // 
            // txtOff0
            // 
            this.txtOff0.Location = new System.Drawing.Point(338, 37);
            this.txtOff0.Name = "txtOff0";
            this.txtOff0.Size = new System.Drawing.Size(51, 23);
            this.txtOff0.TabIndex = 423;
            // 
            // ck15
            // 
            this.ck15.Location = new System.Drawing.Point(66, 413);
            this.ck15.Name = "ck15";
            this.ck15.Size = new System.Drawing.Size(24, 24);
            this.ck15.TabIndex = 406;
            this.ck15.Tag = "15";
            this.ck15.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck14
            // 
            this.ck14.Location = new System.Drawing.Point(66, 388);
            this.ck14.Name = "ck14";
            this.ck14.Size = new System.Drawing.Size(24, 24);
            this.ck14.TabIndex = 405;
            this.ck14.Tag = "14";
            this.ck14.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck13
            // 
            this.ck13.Location = new System.Drawing.Point(66, 363);
            this.ck13.Name = "ck13";
            this.ck13.Size = new System.Drawing.Size(24, 24);
            this.ck13.TabIndex = 404;
            this.ck13.Tag = "13";
            this.ck13.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck12
            // 
            this.ck12.Location = new System.Drawing.Point(66, 338);
            this.ck12.Name = "ck12";
            this.ck12.Size = new System.Drawing.Size(24, 24);
            this.ck12.TabIndex = 403;
            this.ck12.Tag = "12";
            this.ck12.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck11
            // 
            this.ck11.Location = new System.Drawing.Point(66, 313);
            this.ck11.Name = "ck11";
            this.ck11.Size = new System.Drawing.Size(24, 24);
            this.ck11.TabIndex = 402;
            this.ck11.Tag = "11";
            this.ck11.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck10
            // 
            this.ck10.Location = new System.Drawing.Point(66, 288);
            this.ck10.Name = "ck10";
            this.ck10.Size = new System.Drawing.Size(24, 24);
            this.ck10.TabIndex = 401;
            this.ck10.Tag = "10";
            this.ck10.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck9
            // 
            this.ck9.Location = new System.Drawing.Point(66, 263);
            this.ck9.Name = "ck9";
            this.ck9.Size = new System.Drawing.Size(24, 24);
            this.ck9.TabIndex = 400;
            this.ck9.Tag = "9";
            this.ck9.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck8
            // 
            this.ck8.Location = new System.Drawing.Point(66, 238);
            this.ck8.Name = "ck8";
            this.ck8.Size = new System.Drawing.Size(24, 24);
            this.ck8.TabIndex = 399;
            this.ck8.Tag = "8";
            this.ck8.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck7
            // 
            this.ck7.Location = new System.Drawing.Point(66, 213);
            this.ck7.Name = "ck7";
            this.ck7.Size = new System.Drawing.Size(24, 24);
            this.ck7.TabIndex = 398;
            this.ck7.Tag = "7";
            this.ck7.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck6
            // 
            this.ck6.Location = new System.Drawing.Point(66, 188);
            this.ck6.Name = "ck6";
            this.ck6.Size = new System.Drawing.Size(24, 24);
            this.ck6.TabIndex = 397;
            this.ck6.Tag = "6";
            this.ck6.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck5
            // 
            this.ck5.Location = new System.Drawing.Point(66, 163);
            this.ck5.Name = "ck5";
            this.ck5.Size = new System.Drawing.Size(24, 24);
            this.ck5.TabIndex = 396;
            this.ck5.Tag = "5";
            this.ck5.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck4
            // 
            this.ck4.Location = new System.Drawing.Point(66, 138);
            this.ck4.Name = "ck4";
            this.ck4.Size = new System.Drawing.Size(24, 24);
            this.ck4.TabIndex = 395;
            this.ck4.Tag = "4";
            this.ck4.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck3
            // 
            this.ck3.Location = new System.Drawing.Point(66, 113);
            this.ck3.Name = "ck3";
            this.ck3.Size = new System.Drawing.Size(24, 24);
            this.ck3.TabIndex = 394;
            this.ck3.Tag = "3";
            this.ck3.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck2
            // 
            this.ck2.Location = new System.Drawing.Point(66, 88);
            this.ck2.Name = "ck2";
            this.ck2.Size = new System.Drawing.Size(24, 24);
            this.ck2.TabIndex = 393;
            this.ck2.Tag = "2";
            this.ck2.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck1
            // 
            this.ck1.Location = new System.Drawing.Point(66, 63);
            this.ck1.Name = "ck1";
            this.ck1.Size = new System.Drawing.Size(24, 24);
            this.ck1.TabIndex = 392;
            this.ck1.Tag = "1";
            this.ck1.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // ck0
            // 
            this.ck0.Location = new System.Drawing.Point(66, 38);
            this.ck0.Name = "ck0";
            this.ck0.Size = new System.Drawing.Size(24, 24);
            this.ck0.TabIndex = 391;
            this.ck0.Tag = "0";
            this.ck0.Click += new System.EventHandler(this.SetChEnStatus);
            // 
            // bdown15
            // 
            this.bdown15.Location = new System.Drawing.Point(411, 413);
            this.bdown15.Name = "bdown15";
            this.bdown15.Size = new System.Drawing.Size(22, 22);
            this.bdown15.TabIndex = 390;
            this.bdown15.Tag = "15";
            this.bdown15.Text = "-";
            this.bdown15.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown14
            // 
            this.bdown14.Location = new System.Drawing.Point(411, 388);
            this.bdown14.Name = "bdown14";
            this.bdown14.Size = new System.Drawing.Size(22, 22);
            this.bdown14.TabIndex = 389;
            this.bdown14.Tag = "14";
            this.bdown14.Text = "-";
            this.bdown14.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown13
            // 
            this.bdown13.Location = new System.Drawing.Point(411, 363);
            this.bdown13.Name = "bdown13";
            this.bdown13.Size = new System.Drawing.Size(22, 22);
            this.bdown13.TabIndex = 388;
            this.bdown13.Tag = "13";
            this.bdown13.Text = "-";
            this.bdown13.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown12
            // 
            this.bdown12.Location = new System.Drawing.Point(411, 338);
            this.bdown12.Name = "bdown12";
            this.bdown12.Size = new System.Drawing.Size(22, 22);
            this.bdown12.TabIndex = 387;
            this.bdown12.Tag = "12";
            this.bdown12.Text = "-";
            this.bdown12.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown11
            // 
            this.bdown11.Location = new System.Drawing.Point(411, 313);
            this.bdown11.Name = "bdown11";
            this.bdown11.Size = new System.Drawing.Size(22, 22);
            this.bdown11.TabIndex = 386;
            this.bdown11.Tag = "11";
            this.bdown11.Text = "-";
            this.bdown11.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown10
            // 
            this.bdown10.Location = new System.Drawing.Point(411, 288);
            this.bdown10.Name = "bdown10";
            this.bdown10.Size = new System.Drawing.Size(22, 22);
            this.bdown10.TabIndex = 385;
            this.bdown10.Tag = "10";
            this.bdown10.Text = "-";
            this.bdown10.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown9
            // 
            this.bdown9.Location = new System.Drawing.Point(411, 263);
            this.bdown9.Name = "bdown9";
            this.bdown9.Size = new System.Drawing.Size(22, 22);
            this.bdown9.TabIndex = 384;
            this.bdown9.Tag = "9";
            this.bdown9.Text = "-";
            this.bdown9.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown8
            // 
            this.bdown8.Location = new System.Drawing.Point(411, 238);
            this.bdown8.Name = "bdown8";
            this.bdown8.Size = new System.Drawing.Size(22, 22);
            this.bdown8.TabIndex = 383;
            this.bdown8.Tag = "8";
            this.bdown8.Text = "-";
            this.bdown8.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown7
            // 
            this.bdown7.Location = new System.Drawing.Point(411, 213);
            this.bdown7.Name = "bdown7";
            this.bdown7.Size = new System.Drawing.Size(22, 22);
            this.bdown7.TabIndex = 382;
            this.bdown7.Tag = "7";
            this.bdown7.Text = "-";
            this.bdown7.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown6
            // 
            this.bdown6.Location = new System.Drawing.Point(411, 188);
            this.bdown6.Name = "bdown6";
            this.bdown6.Size = new System.Drawing.Size(22, 22);
            this.bdown6.TabIndex = 381;
            this.bdown6.Tag = "6";
            this.bdown6.Text = "-";
            this.bdown6.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown5
            // 
            this.bdown5.Location = new System.Drawing.Point(411, 163);
            this.bdown5.Name = "bdown5";
            this.bdown5.Size = new System.Drawing.Size(22, 22);
            this.bdown5.TabIndex = 380;
            this.bdown5.Tag = "5";
            this.bdown5.Text = "-";
            this.bdown5.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown4
            // 
            this.bdown4.Location = new System.Drawing.Point(411, 138);
            this.bdown4.Name = "bdown4";
            this.bdown4.Size = new System.Drawing.Size(22, 22);
            this.bdown4.TabIndex = 379;
            this.bdown4.Tag = "4";
            this.bdown4.Text = "-";
            this.bdown4.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown3
            // 
            this.bdown3.Location = new System.Drawing.Point(411, 113);
            this.bdown3.Name = "bdown3";
            this.bdown3.Size = new System.Drawing.Size(22, 22);
            this.bdown3.TabIndex = 378;
            this.bdown3.Tag = "3";
            this.bdown3.Text = "-";
            this.bdown3.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown2
            // 
            this.bdown2.Location = new System.Drawing.Point(411, 88);
            this.bdown2.Name = "bdown2";
            this.bdown2.Size = new System.Drawing.Size(22, 22);
            this.bdown2.TabIndex = 377;
            this.bdown2.Tag = "2";
            this.bdown2.Text = "-";
            this.bdown2.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown1
            // 
            this.bdown1.Location = new System.Drawing.Point(411, 63);
            this.bdown1.Name = "bdown1";
            this.bdown1.Size = new System.Drawing.Size(22, 22);
            this.bdown1.TabIndex = 376;
            this.bdown1.Tag = "1";
            this.bdown1.Text = "-";
            this.bdown1.Click += new System.EventHandler(this.DownOffset);
            // 
            // bdown0
            // 
            this.bdown0.Location = new System.Drawing.Point(411, 38);
            this.bdown0.Name = "bdown0";
            this.bdown0.Size = new System.Drawing.Size(22, 22);
            this.bdown0.TabIndex = 375;
            this.bdown0.Tag = "0";
            this.bdown0.Text = "-";
            this.bdown0.Click += new System.EventHandler(this.DownOffset);
            // 
            // bup15
            // 
            this.bup15.Location = new System.Drawing.Point(389, 413);
            this.bup15.Name = "bup15";
            this.bup15.Size = new System.Drawing.Size(22, 22);
            this.bup15.TabIndex = 357;
            this.bup15.Tag = "15";
            this.bup15.Text = "+";
            this.bup15.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup14
            // 
            this.bup14.Location = new System.Drawing.Point(389, 388);
            this.bup14.Name = "bup14";
            this.bup14.Size = new System.Drawing.Size(22, 22);
            this.bup14.TabIndex = 356;
            this.bup14.Tag = "14";
            this.bup14.Text = "+";
            this.bup14.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup13
            // 
            this.bup13.Location = new System.Drawing.Point(389, 363);
            this.bup13.Name = "bup13";
            this.bup13.Size = new System.Drawing.Size(22, 22);
            this.bup13.TabIndex = 355;
            this.bup13.Tag = "13";
            this.bup13.Text = "+";
            this.bup13.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup12
            // 
            this.bup12.Location = new System.Drawing.Point(389, 338);
            this.bup12.Name = "bup12";
            this.bup12.Size = new System.Drawing.Size(22, 22);
            this.bup12.TabIndex = 354;
            this.bup12.Tag = "12";
            this.bup12.Text = "+";
            this.bup12.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup11
            // 
            this.bup11.Location = new System.Drawing.Point(389, 313);
            this.bup11.Name = "bup11";
            this.bup11.Size = new System.Drawing.Size(22, 22);
            this.bup11.TabIndex = 349;
            this.bup11.Tag = "11";
            this.bup11.Text = "+";
            this.bup11.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup10
            // 
            this.bup10.Location = new System.Drawing.Point(389, 288);
            this.bup10.Name = "bup10";
            this.bup10.Size = new System.Drawing.Size(22, 22);
            this.bup10.TabIndex = 348;
            this.bup10.Tag = "10";
            this.bup10.Text = "+";
            this.bup10.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup9
            // 
            this.bup9.Location = new System.Drawing.Point(389, 263);
            this.bup9.Name = "bup9";
            this.bup9.Size = new System.Drawing.Size(22, 22);
            this.bup9.TabIndex = 347;
            this.bup9.Tag = "9";
            this.bup9.Text = "+";
            this.bup9.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup8
            // 
            this.bup8.Location = new System.Drawing.Point(389, 238);
            this.bup8.Name = "bup8";
            this.bup8.Size = new System.Drawing.Size(22, 22);
            this.bup8.TabIndex = 346;
            this.bup8.Tag = "8";
            this.bup8.Text = "+";
            this.bup8.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup7
            // 
            this.bup7.Location = new System.Drawing.Point(389, 213);
            this.bup7.Name = "bup7";
            this.bup7.Size = new System.Drawing.Size(22, 22);
            this.bup7.TabIndex = 341;
            this.bup7.Tag = "7";
            this.bup7.Text = "+";
            this.bup7.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup6
            // 
            this.bup6.Location = new System.Drawing.Point(389, 188);
            this.bup6.Name = "bup6";
            this.bup6.Size = new System.Drawing.Size(22, 22);
            this.bup6.TabIndex = 340;
            this.bup6.Tag = "6";
            this.bup6.Text = "+";
            this.bup6.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup5
            // 
            this.bup5.Location = new System.Drawing.Point(389, 163);
            this.bup5.Name = "bup5";
            this.bup5.Size = new System.Drawing.Size(22, 22);
            this.bup5.TabIndex = 339;
            this.bup5.Tag = "5";
            this.bup5.Text = "+";
            this.bup5.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup4
            // 
            this.bup4.Location = new System.Drawing.Point(389, 138);
            this.bup4.Name = "bup4";
            this.bup4.Size = new System.Drawing.Size(22, 22);
            this.bup4.TabIndex = 338;
            this.bup4.Tag = "4";
            this.bup4.Text = "+";
            this.bup4.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup3
            // 
            this.bup3.Location = new System.Drawing.Point(389, 113);
            this.bup3.Name = "bup3";
            this.bup3.Size = new System.Drawing.Size(22, 22);
            this.bup3.TabIndex = 333;
            this.bup3.Tag = "3";
            this.bup3.Text = "+";
            this.bup3.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup2
            // 
            this.bup2.Location = new System.Drawing.Point(389, 88);
            this.bup2.Name = "bup2";
            this.bup2.Size = new System.Drawing.Size(22, 22);
            this.bup2.TabIndex = 332;
            this.bup2.Tag = "2";
            this.bup2.Text = "+";
            this.bup2.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup1
            // 
            this.bup1.Location = new System.Drawing.Point(389, 63);
            this.bup1.Name = "bup1";
            this.bup1.Size = new System.Drawing.Size(22, 22);
            this.bup1.TabIndex = 331;
            this.bup1.Tag = "1";
            this.bup1.Text = "+";
            this.bup1.Click += new System.EventHandler(this.UpOffset);
            // 
            // bup0
            // 
            this.bup0.Location = new System.Drawing.Point(389, 38);
            this.bup0.Name = "bup0";
            this.bup0.Size = new System.Drawing.Size(22, 22);
            this.bup0.TabIndex = 330;
            this.bup0.Tag = "0";
            this.bup0.Text = "+";
            this.bup0.Click += new System.EventHandler(this.UpOffset);
            // 
            // cboAIT15
            // 
            this.cboAIT15.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT15.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT15.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT15.Items.Add("[08] 0 ~  10 V");
            this.cboAIT15.Items.Add("[09] 0 ~  5 V");
            this.cboAIT15.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT15.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT15.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT15.Items.Add("[2A] Pt 1000");
            this.cboAIT15.Location = new System.Drawing.Point(99, 413);
            this.cboAIT15.Name = "cboAIT15";
            this.cboAIT15.Size = new System.Drawing.Size(99, 23);
            this.cboAIT15.TabIndex = 329;
            this.cboAIT15.Tag = "15";
            this.cboAIT15.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT14
            // 
            this.cboAIT14.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT14.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT14.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT14.Items.Add("[08] 0 ~  10 V");
            this.cboAIT14.Items.Add("[09] 0 ~  5 V");
            this.cboAIT14.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT14.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT14.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT14.Items.Add("[2A] Pt 1000");
            this.cboAIT14.Location = new System.Drawing.Point(99, 388);
            this.cboAIT14.Name = "cboAIT14";
            this.cboAIT14.Size = new System.Drawing.Size(99, 23);
            this.cboAIT14.TabIndex = 328;
            this.cboAIT14.Tag = "14";
            this.cboAIT14.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT13
            // 
            this.cboAIT13.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT13.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT13.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT13.Items.Add("[08] 0 ~  10 V");
            this.cboAIT13.Items.Add("[09] 0 ~  5 V");
            this.cboAIT13.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT13.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT13.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT13.Items.Add("[2A] Pt 1000");
            this.cboAIT13.Location = new System.Drawing.Point(99, 363);
            this.cboAIT13.Name = "cboAIT13";
            this.cboAIT13.Size = new System.Drawing.Size(99, 23);
            this.cboAIT13.TabIndex = 327;
            this.cboAIT13.Tag = "13";
            this.cboAIT13.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT12
            // 
            this.cboAIT12.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT12.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT12.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT12.Items.Add("[08] 0 ~  10 V");
            this.cboAIT12.Items.Add("[09] 0 ~  5 V");
            this.cboAIT12.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT12.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT12.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT12.Items.Add("[2A] Pt 1000");
            this.cboAIT12.Location = new System.Drawing.Point(99, 338);
            this.cboAIT12.Name = "cboAIT12";
            this.cboAIT12.Size = new System.Drawing.Size(99, 23);
            this.cboAIT12.TabIndex = 326;
            this.cboAIT12.Tag = "12";
            this.cboAIT12.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT11
            // 
            this.cboAIT11.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT11.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT11.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT11.Items.Add("[08] 0 ~  10 V");
            this.cboAIT11.Items.Add("[09] 0 ~  5 V");
            this.cboAIT11.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT11.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT11.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT11.Items.Add("[2A] Pt 1000");
            this.cboAIT11.Location = new System.Drawing.Point(99, 313);
            this.cboAIT11.Name = "cboAIT11";
            this.cboAIT11.Size = new System.Drawing.Size(99, 23);
            this.cboAIT11.TabIndex = 325;
            this.cboAIT11.Tag = "11";
            this.cboAIT11.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT10
            // 
            this.cboAIT10.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT10.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT10.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT10.Items.Add("[08] 0 ~  10 V");
            this.cboAIT10.Items.Add("[09] 0 ~  5 V");
            this.cboAIT10.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT10.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT10.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT10.Items.Add("[2A] Pt 1000");
            this.cboAIT10.Location = new System.Drawing.Point(99, 288);
            this.cboAIT10.Name = "cboAIT10";
            this.cboAIT10.Size = new System.Drawing.Size(99, 23);
            this.cboAIT10.TabIndex = 324;
            this.cboAIT10.Tag = "10";
            this.cboAIT10.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT9
            // 
            this.cboAIT9.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT9.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT9.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT9.Items.Add("[08] 0 ~  10 V");
            this.cboAIT9.Items.Add("[09] 0 ~  5 V");
            this.cboAIT9.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT9.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT9.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT9.Items.Add("[2A] Pt 1000");
            this.cboAIT9.Location = new System.Drawing.Point(99, 263);
            this.cboAIT9.Name = "cboAIT9";
            this.cboAIT9.Size = new System.Drawing.Size(99, 23);
            this.cboAIT9.TabIndex = 323;
            this.cboAIT9.Tag = "9";
            this.cboAIT9.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT8
            // 
            this.cboAIT8.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT8.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT8.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT8.Items.Add("[08] 0 ~  10 V");
            this.cboAIT8.Items.Add("[09] 0 ~  5 V");
            this.cboAIT8.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT8.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT8.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT8.Items.Add("[2A] Pt 1000");
            this.cboAIT8.Location = new System.Drawing.Point(99, 238);
            this.cboAIT8.Name = "cboAIT8";
            this.cboAIT8.Size = new System.Drawing.Size(99, 23);
            this.cboAIT8.TabIndex = 322;
            this.cboAIT8.Tag = "8";
            this.cboAIT8.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // label62
            // 
            this.label62.Location = new System.Drawing.Point(10, 413);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(48, 19);
            this.label62.Text = "CH:15";
            // 
            // label63
            // 
            this.label63.Location = new System.Drawing.Point(10, 388);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(48, 19);
            this.label63.Text = "CH:14";
            // 
            // label64
            // 
            this.label64.Location = new System.Drawing.Point(10, 363);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(48, 19);
            this.label64.Text = "CH:13";
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(10, 338);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(48, 19);
            this.label65.Text = "CH:12";
            // 
            // label66
            // 
            this.label66.Location = new System.Drawing.Point(10, 313);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(48, 19);
            this.label66.Text = "CH:11";
            // 
            // label75
            // 
            this.label75.Location = new System.Drawing.Point(10, 288);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(48, 19);
            this.label75.Text = "CH:10";
            // 
            // label76
            // 
            this.label76.Location = new System.Drawing.Point(10, 263);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(48, 19);
            this.label76.Text = "CH:9";
            // 
            // label77
            // 
            this.label77.Location = new System.Drawing.Point(10, 238);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(48, 19);
            this.label77.Text = "CH:8";
            // 
            // cboAIT7
            // 
            this.cboAIT7.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT7.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT7.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT7.Items.Add("[08] 0 ~  10 V");
            this.cboAIT7.Items.Add("[09] 0 ~  5 V");
            this.cboAIT7.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT7.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT7.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT7.Items.Add("[2A] Pt 1000");
            this.cboAIT7.Location = new System.Drawing.Point(99, 213);
            this.cboAIT7.Name = "cboAIT7";
            this.cboAIT7.Size = new System.Drawing.Size(99, 23);
            this.cboAIT7.TabIndex = 321;
            this.cboAIT7.Tag = "7";
            this.cboAIT7.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT6
            // 
            this.cboAIT6.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT6.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT6.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT6.Items.Add("[08] 0 ~  10 V");
            this.cboAIT6.Items.Add("[09] 0 ~  5 V");
            this.cboAIT6.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT6.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT6.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT6.Items.Add("[2A] Pt 1000");
            this.cboAIT6.Location = new System.Drawing.Point(99, 188);
            this.cboAIT6.Name = "cboAIT6";
            this.cboAIT6.Size = new System.Drawing.Size(99, 23);
            this.cboAIT6.TabIndex = 320;
            this.cboAIT6.Tag = "6";
            this.cboAIT6.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT5
            // 
            this.cboAIT5.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT5.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT5.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT5.Items.Add("[08] 0 ~  10 V");
            this.cboAIT5.Items.Add("[09] 0 ~  5 V");
            this.cboAIT5.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT5.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT5.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT5.Items.Add("[2A] Pt 1000");
            this.cboAIT5.Location = new System.Drawing.Point(99, 163);
            this.cboAIT5.Name = "cboAIT5";
            this.cboAIT5.Size = new System.Drawing.Size(99, 23);
            this.cboAIT5.TabIndex = 319;
            this.cboAIT5.Tag = "5";
            this.cboAIT5.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT4
            // 
            this.cboAIT4.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT4.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT4.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT4.Items.Add("[08] 0 ~  10 V");
            this.cboAIT4.Items.Add("[09] 0 ~  5 V");
            this.cboAIT4.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT4.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT4.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT4.Items.Add("[2A] Pt 1000");
            this.cboAIT4.Location = new System.Drawing.Point(99, 138);
            this.cboAIT4.Name = "cboAIT4";
            this.cboAIT4.Size = new System.Drawing.Size(99, 23);
            this.cboAIT4.TabIndex = 318;
            this.cboAIT4.Tag = "4";
            this.cboAIT4.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT3
            // 
            this.cboAIT3.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT3.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT3.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT3.Items.Add("[08] 0 ~  10 V");
            this.cboAIT3.Items.Add("[09] 0 ~  5 V");
            this.cboAIT3.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT3.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT3.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT3.Items.Add("[2A] Pt 1000");
            this.cboAIT3.Location = new System.Drawing.Point(99, 113);
            this.cboAIT3.Name = "cboAIT3";
            this.cboAIT3.Size = new System.Drawing.Size(99, 23);
            this.cboAIT3.TabIndex = 316;
            this.cboAIT3.Tag = "3";
            this.cboAIT3.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT2
            // 
            this.cboAIT2.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT2.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT2.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT2.Items.Add("[08] 0 ~  10 V");
            this.cboAIT2.Items.Add("[09] 0 ~  5 V");
            this.cboAIT2.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT2.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT2.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT2.Items.Add("[2A] Pt 1000");
            this.cboAIT2.Location = new System.Drawing.Point(99, 88);
            this.cboAIT2.Name = "cboAIT2";
            this.cboAIT2.Size = new System.Drawing.Size(99, 23);
            this.cboAIT2.TabIndex = 314;
            this.cboAIT2.Tag = "2";
            this.cboAIT2.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT1
            // 
            this.cboAIT1.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT1.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT1.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT1.Items.Add("[08] 0 ~  10 V");
            this.cboAIT1.Items.Add("[09] 0 ~  5 V");
            this.cboAIT1.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT1.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT1.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT1.Items.Add("[2A] Pt 1000");
            this.cboAIT1.Location = new System.Drawing.Point(99, 63);
            this.cboAIT1.Name = "cboAIT1";
            this.cboAIT1.Size = new System.Drawing.Size(99, 23);
            this.cboAIT1.TabIndex = 312;
            this.cboAIT1.Tag = "1";
            this.cboAIT1.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // cboAIT0
            // 
            this.cboAIT0.Items.Add("[05] 0 ~  2.5 V");
            this.cboAIT0.Items.Add("[06] 0 ~ 20 mA");
            this.cboAIT0.Items.Add("[07] 4 ~ 20 mA");
            this.cboAIT0.Items.Add("[08] 0 ~  10 V");
            this.cboAIT0.Items.Add("[09] 0 ~  5 V");
            this.cboAIT0.Items.Add("[0A] 0 ~  1 V");
            this.cboAIT0.Items.Add("[0D] 0 ~ 20 mA");
            this.cboAIT0.Items.Add("[1A] 0 ~ 20 mA");
            this.cboAIT0.Items.Add("[2A] Pt 1000");
            this.cboAIT0.Location = new System.Drawing.Point(99, 38);
            this.cboAIT0.Name = "cboAIT0";
            this.cboAIT0.Size = new System.Drawing.Size(99, 23);
            this.cboAIT0.TabIndex = 310;
            this.cboAIT0.Tag = "0";
            this.cboAIT0.SelectedIndexChanged += new System.EventHandler(this.ChangeInputRange);
            // 
            // label79
            // 
            this.label79.Location = new System.Drawing.Point(10, 213);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(48, 19);
            this.label79.Text = "CH:7";
            // 
            // label80
            // 
            this.label80.Location = new System.Drawing.Point(10, 188);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(48, 19);
            this.label80.Text = "CH:6";
            // 
            // label81
            // 
            this.label81.Location = new System.Drawing.Point(10, 163);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(48, 19);
            this.label81.Text = "CH:5";
            // 
            // label82
            // 
            this.label82.Location = new System.Drawing.Point(10, 138);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(48, 19);
            this.label82.Text = "CH:4";
            // 
            // label83
            // 
            this.label83.Location = new System.Drawing.Point(10, 115);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(48, 19);
            this.label83.Text = "CH:3";
            // 
            // label84
            // 
            this.label84.Location = new System.Drawing.Point(10, 88);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(48, 19);
            this.label84.Text = "CH:2";
            // 
            // label85
            // 
            this.label85.Location = new System.Drawing.Point(10, 63);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(48, 19);
            this.label85.Text = "CH:1";
            // 
            // label86
            // 
            this.label86.Location = new System.Drawing.Point(10, 38);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(48, 19);
            this.label86.Text = "CH:0";
            // 
            // tbAODI
            // 
            this.tbAODI.Controls.Add(this.lbDIL15);
            this.tbAODI.Controls.Add(this.lbDIL14);
            this.tbAODI.Controls.Add(this.lbDIL13);
            this.tbAODI.Controls.Add(this.lbDIL0);
            this.tbAODI.Controls.Add(this.lbDIL1);
            this.tbAODI.Controls.Add(this.lbDIL12);
            this.tbAODI.Controls.Add(this.lbDIL7);
            this.tbAODI.Controls.Add(this.lbDIL9);
            this.tbAODI.Controls.Add(this.lbDIL11);
            this.tbAODI.Controls.Add(this.lbDIL8);
            this.tbAODI.Controls.Add(this.lbDIL10);
            this.tbAODI.Controls.Add(this.lbDIL2);
            this.tbAODI.Controls.Add(this.lbDIL4);
            this.tbAODI.Controls.Add(this.lbDIL6);
            this.tbAODI.Controls.Add(this.lbDIL3);
            this.tbAODI.Controls.Add(this.lbDIL5);
            this.tbAODI.Controls.Add(this.lbDIH15);
            this.tbAODI.Controls.Add(this.lbDIH14);
            this.tbAODI.Controls.Add(this.lbDIH13);
            this.tbAODI.Controls.Add(this.lbDIH0);
            this.tbAODI.Controls.Add(this.lbDIH1);
            this.tbAODI.Controls.Add(this.lbDIH12);
            this.tbAODI.Controls.Add(this.lbDIH7);
            this.tbAODI.Controls.Add(this.lbDIH9);
            this.tbAODI.Controls.Add(this.lbDIH11);
            this.tbAODI.Controls.Add(this.lbDIH8);
            this.tbAODI.Controls.Add(this.lbDIH10);
            this.tbAODI.Controls.Add(this.lbDIH2);
            this.tbAODI.Controls.Add(this.lbDIH4);
            this.tbAODI.Controls.Add(this.lbDIH6);
            this.tbAODI.Controls.Add(this.lbDIH3);
            this.tbAODI.Controls.Add(this.lbDIH5);
            this.tbAODI.Controls.Add(this.lbDI15);
            this.tbAODI.Controls.Add(this.lbDI14);
            this.tbAODI.Controls.Add(this.lbDI13);
            this.tbAODI.Controls.Add(this.lbDI0);
            this.tbAODI.Controls.Add(this.lbDI1);
            this.tbAODI.Controls.Add(this.lbDI12);
            this.tbAODI.Controls.Add(this.lbDI7);
            this.tbAODI.Controls.Add(this.lbDI9);
            this.tbAODI.Controls.Add(this.lbDI11);
            this.tbAODI.Controls.Add(this.lbDI8);
            this.tbAODI.Controls.Add(this.lbDI10);
            this.tbAODI.Controls.Add(this.lbDI2);
            this.tbAODI.Controls.Add(this.lbDI4);
            this.tbAODI.Controls.Add(this.lbDI6);
            this.tbAODI.Controls.Add(this.lbDI3);
            this.tbAODI.Controls.Add(this.lbDI5);
            this.tbAODI.Controls.Add(this.cboSetAOAsCh0);
            this.tbAODI.Controls.Add(this.lbRealAO);
            this.tbAODI.Controls.Add(this.lbLastAO);
            this.tbAODI.Controls.Add(this.lbRAO15);
            this.tbAODI.Controls.Add(this.lbRAO14);
            this.tbAODI.Controls.Add(this.lbRAO13);
            this.tbAODI.Controls.Add(this.lbRAO12);
            this.tbAODI.Controls.Add(this.lbRAO11);
            this.tbAODI.Controls.Add(this.lbRAO10);
            this.tbAODI.Controls.Add(this.lbRAO9);
            this.tbAODI.Controls.Add(this.lbRAO8);
            this.tbAODI.Controls.Add(this.lbRAO7);
            this.tbAODI.Controls.Add(this.lbRAO6);
            this.tbAODI.Controls.Add(this.lbRAO5);
            this.tbAODI.Controls.Add(this.lbRAO4);
            this.tbAODI.Controls.Add(this.lbRAO3);
            this.tbAODI.Controls.Add(this.lbRAO2);
            this.tbAODI.Controls.Add(this.lbRAO1);
            this.tbAODI.Controls.Add(this.lbRAO0);
            this.tbAODI.Controls.Add(this.lbLAO15);
            this.tbAODI.Controls.Add(this.lbLAO14);
            this.tbAODI.Controls.Add(this.lbLAO13);
            this.tbAODI.Controls.Add(this.lbLAO12);
            this.tbAODI.Controls.Add(this.lbLAO11);
            this.tbAODI.Controls.Add(this.lbLAO10);
            this.tbAODI.Controls.Add(this.lbLAO9);
            this.tbAODI.Controls.Add(this.lbLAO8);
            this.tbAODI.Controls.Add(this.lbLAO7);
            this.tbAODI.Controls.Add(this.lbLAO6);
            this.tbAODI.Controls.Add(this.lbLAO5);
            this.tbAODI.Controls.Add(this.lbLAO4);
            this.tbAODI.Controls.Add(this.lbLAO3);
            this.tbAODI.Controls.Add(this.lbLAO2);
            this.tbAODI.Controls.Add(this.lbLAO1);
            this.tbAODI.Controls.Add(this.lbLAO0);
            this.tbAODI.Controls.Add(this.btnClearLatch);
            this.tbAODI.Controls.Add(this.cboSlew15);
            this.tbAODI.Controls.Add(this.cboSlew14);
            this.tbAODI.Controls.Add(this.cboSlew13);
            this.tbAODI.Controls.Add(this.cboSlew12);
            this.tbAODI.Controls.Add(this.cboSlew11);
            this.tbAODI.Controls.Add(this.cboSlew10);
            this.tbAODI.Controls.Add(this.cboSlew9);
            this.tbAODI.Controls.Add(this.cboSlew8);
            this.tbAODI.Controls.Add(this.cboSlew7);
            this.tbAODI.Controls.Add(this.cboSlew6);
            this.tbAODI.Controls.Add(this.cboSlew5);
            this.tbAODI.Controls.Add(this.cboSlew4);
            this.tbAODI.Controls.Add(this.cboSlew3);
            this.tbAODI.Controls.Add(this.cboSlew2);
            this.tbAODI.Controls.Add(this.cboSlew1);
            this.tbAODI.Controls.Add(this.cboSlew0);
            this.tbAODI.Controls.Add(this.ckAsEngineer);
            this.tbAODI.Controls.Add(this.rdoSA);
            this.tbAODI.Controls.Add(this.rdoPO);
            this.tbAODI.Controls.Add(this.rdoAO);
            this.tbAODI.Controls.Add(this.btnSetSafeValue);
            this.tbAODI.Controls.Add(this.btnSetPowerOn);
            this.tbAODI.Controls.Add(this.lbCnt15);
            this.tbAODI.Controls.Add(this.lbCnt14);
            this.tbAODI.Controls.Add(this.lbCnt13);
            this.tbAODI.Controls.Add(this.lbCnt12);
            this.tbAODI.Controls.Add(this.lbCnt11);
            this.tbAODI.Controls.Add(this.lbCnt10);
            this.tbAODI.Controls.Add(this.lbCnt9);
            this.tbAODI.Controls.Add(this.lbCnt8);
            this.tbAODI.Controls.Add(this.lbCnt7);
            this.tbAODI.Controls.Add(this.lbCnt6);
            this.tbAODI.Controls.Add(this.lbCnt5);
            this.tbAODI.Controls.Add(this.lbCnt4);
            this.tbAODI.Controls.Add(this.lbCnt3);
            this.tbAODI.Controls.Add(this.lbCnt2);
            this.tbAODI.Controls.Add(this.lbCnt1);
            this.tbAODI.Controls.Add(this.lbCnt0);
            this.tbAODI.Controls.Add(this.bClr15);
            this.tbAODI.Controls.Add(this.bClr14);
            this.tbAODI.Controls.Add(this.bClr13);
            this.tbAODI.Controls.Add(this.bClr12);
            this.tbAODI.Controls.Add(this.bClr11);
            this.tbAODI.Controls.Add(this.bClr10);
            this.tbAODI.Controls.Add(this.bClr9);
            this.tbAODI.Controls.Add(this.bClr8);
            this.tbAODI.Controls.Add(this.bClr7);
            this.tbAODI.Controls.Add(this.bClr6);
            this.tbAODI.Controls.Add(this.bClr5);
            this.tbAODI.Controls.Add(this.bClr4);
            this.tbAODI.Controls.Add(this.bClr3);
            this.tbAODI.Controls.Add(this.bClr2);
            this.tbAODI.Controls.Add(this.bClr1);
            this.tbAODI.Controls.Add(this.bClr0);
            this.tbAODI.Controls.Add(this.bAO15);
            this.tbAODI.Controls.Add(this.bAO14);
            this.tbAODI.Controls.Add(this.bAO13);
            this.tbAODI.Controls.Add(this.bAO12);
            this.tbAODI.Controls.Add(this.txtAO15);
            this.tbAODI.Controls.Add(this.txtAO14);
            this.tbAODI.Controls.Add(this.txtAO13);
            this.tbAODI.Controls.Add(this.txtAO12);
            this.tbAODI.Controls.Add(this.bAO11);
            this.tbAODI.Controls.Add(this.bAO10);
            this.tbAODI.Controls.Add(this.bAO9);
            this.tbAODI.Controls.Add(this.bAO8);
            this.tbAODI.Controls.Add(this.txtAO11);
            this.tbAODI.Controls.Add(this.txtAO10);
            this.tbAODI.Controls.Add(this.txtAO9);
            this.tbAODI.Controls.Add(this.txtAO8);
            this.tbAODI.Controls.Add(this.bAO7);
            this.tbAODI.Controls.Add(this.bAO6);
            this.tbAODI.Controls.Add(this.bAO5);
            this.tbAODI.Controls.Add(this.bAO4);
            this.tbAODI.Controls.Add(this.txtAO7);
            this.tbAODI.Controls.Add(this.txtAO6);
            this.tbAODI.Controls.Add(this.txtAO5);
            this.tbAODI.Controls.Add(this.txtAO4);
            this.tbAODI.Controls.Add(this.bAO3);
            this.tbAODI.Controls.Add(this.bAO2);
            this.tbAODI.Controls.Add(this.bAO1);
            this.tbAODI.Controls.Add(this.bAO0);
            this.tbAODI.Controls.Add(this.cboAOT15);
            this.tbAODI.Controls.Add(this.cboAOT14);
            this.tbAODI.Controls.Add(this.cboAOT13);
            this.tbAODI.Controls.Add(this.cboAOT12);
            this.tbAODI.Controls.Add(this.cboAOT11);
            this.tbAODI.Controls.Add(this.cboAOT10);
            this.tbAODI.Controls.Add(this.cboAOT9);
            this.tbAODI.Controls.Add(this.cboAOT8);
            this.tbAODI.Controls.Add(this.label67);
            this.tbAODI.Controls.Add(this.label68);
            this.tbAODI.Controls.Add(this.label69);
            this.tbAODI.Controls.Add(this.label70);
            this.tbAODI.Controls.Add(this.label71);
            this.tbAODI.Controls.Add(this.label72);
            this.tbAODI.Controls.Add(this.label73);
            this.tbAODI.Controls.Add(this.label74);
            this.tbAODI.Controls.Add(this.cboAOT7);
            this.tbAODI.Controls.Add(this.cboAOT6);
            this.tbAODI.Controls.Add(this.cboAOT5);
            this.tbAODI.Controls.Add(this.cboAOT4);
            this.tbAODI.Controls.Add(this.txtAO3);
            this.tbAODI.Controls.Add(this.cboAOT3);
            this.tbAODI.Controls.Add(this.txtAO2);
            this.tbAODI.Controls.Add(this.cboAOT2);
            this.tbAODI.Controls.Add(this.txtAO1);
            this.tbAODI.Controls.Add(this.cboAOT1);
            this.tbAODI.Controls.Add(this.label16);
            this.tbAODI.Controls.Add(this.label12);
            this.tbAODI.Controls.Add(this.label11);
            this.tbAODI.Controls.Add(this.label10);
            this.tbAODI.Controls.Add(this.label9);
            this.tbAODI.Controls.Add(this.txtAO0);
            this.tbAODI.Controls.Add(this.cboAOT0);
            this.tbAODI.Controls.Add(this.label8);
            this.tbAODI.Controls.Add(this.label7);
            this.tbAODI.Controls.Add(this.label6);
            this.tbAODI.Controls.Add(this.label5);
            this.tbAODI.Controls.Add(this.label4);
            this.tbAODI.Controls.Add(this.label3);
            this.tbAODI.Controls.Add(this.label2);
            this.tbAODI.Controls.Add(this.label1);
            this.tbAODI.Location = new System.Drawing.Point(4, 25);
            this.tbAODI.Name = "tbAODI";
            this.tbAODI.Size = new System.Drawing.Size(1054, 502);
            this.tbAODI.Text = "AO/DI";
            this.tbAODI.Click += new System.EventHandler(this.tbAODI_Click);
            // 
            // lbDIL15
            // 
            this.lbDIL15.Location = new System.Drawing.Point(790, 406);
            this.lbDIL15.Name = "lbDIL15";
            this.lbDIL15.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL14
            // 
            this.lbDIL14.Location = new System.Drawing.Point(790, 381);
            this.lbDIL14.Name = "lbDIL14";
            this.lbDIL14.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL13
            // 
            this.lbDIL13.Location = new System.Drawing.Point(790, 356);
            this.lbDIL13.Name = "lbDIL13";
            this.lbDIL13.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL0
            // 
            this.lbDIL0.Location = new System.Drawing.Point(789, 31);
            this.lbDIL0.Name = "lbDIL0";
            this.lbDIL0.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL1
            // 
            this.lbDIL1.Location = new System.Drawing.Point(789, 56);
            this.lbDIL1.Name = "lbDIL1";
            this.lbDIL1.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL12
            // 
            this.lbDIL12.Location = new System.Drawing.Point(790, 331);
            this.lbDIL12.Name = "lbDIL12";
            this.lbDIL12.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL7
            // 
            this.lbDIL7.Location = new System.Drawing.Point(790, 206);
            this.lbDIL7.Name = "lbDIL7";
            this.lbDIL7.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL9
            // 
            this.lbDIL9.Location = new System.Drawing.Point(790, 256);
            this.lbDIL9.Name = "lbDIL9";
            this.lbDIL9.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL11
            // 
            this.lbDIL11.Location = new System.Drawing.Point(790, 306);
            this.lbDIL11.Name = "lbDIL11";
            this.lbDIL11.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL8
            // 
            this.lbDIL8.Location = new System.Drawing.Point(790, 231);
            this.lbDIL8.Name = "lbDIL8";
            this.lbDIL8.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL10
            // 
            this.lbDIL10.Location = new System.Drawing.Point(790, 281);
            this.lbDIL10.Name = "lbDIL10";
            this.lbDIL10.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL2
            // 
            this.lbDIL2.Location = new System.Drawing.Point(790, 81);
            this.lbDIL2.Name = "lbDIL2";
            this.lbDIL2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL4
            // 
            this.lbDIL4.Location = new System.Drawing.Point(790, 131);
            this.lbDIL4.Name = "lbDIL4";
            this.lbDIL4.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL6
            // 
            this.lbDIL6.Location = new System.Drawing.Point(790, 181);
            this.lbDIL6.Name = "lbDIL6";
            this.lbDIL6.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL3
            // 
            this.lbDIL3.Location = new System.Drawing.Point(790, 106);
            this.lbDIL3.Name = "lbDIL3";
            this.lbDIL3.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIL5
            // 
            this.lbDIL5.Location = new System.Drawing.Point(790, 156);
            this.lbDIL5.Name = "lbDIL5";
            this.lbDIL5.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH15
            // 
            this.lbDIH15.Location = new System.Drawing.Point(719, 406);
            this.lbDIH15.Name = "lbDIH15";
            this.lbDIH15.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH14
            // 
            this.lbDIH14.Location = new System.Drawing.Point(719, 381);
            this.lbDIH14.Name = "lbDIH14";
            this.lbDIH14.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH13
            // 
            this.lbDIH13.Location = new System.Drawing.Point(719, 356);
            this.lbDIH13.Name = "lbDIH13";
            this.lbDIH13.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH0
            // 
            this.lbDIH0.Location = new System.Drawing.Point(718, 31);
            this.lbDIH0.Name = "lbDIH0";
            this.lbDIH0.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH1
            // 
            this.lbDIH1.Location = new System.Drawing.Point(718, 56);
            this.lbDIH1.Name = "lbDIH1";
            this.lbDIH1.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH12
            // 
            this.lbDIH12.Location = new System.Drawing.Point(719, 331);
            this.lbDIH12.Name = "lbDIH12";
            this.lbDIH12.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH7
            // 
            this.lbDIH7.Location = new System.Drawing.Point(719, 206);
            this.lbDIH7.Name = "lbDIH7";
            this.lbDIH7.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH9
            // 
            this.lbDIH9.Location = new System.Drawing.Point(719, 256);
            this.lbDIH9.Name = "lbDIH9";
            this.lbDIH9.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH11
            // 
            this.lbDIH11.Location = new System.Drawing.Point(719, 306);
            this.lbDIH11.Name = "lbDIH11";
            this.lbDIH11.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH8
            // 
            this.lbDIH8.Location = new System.Drawing.Point(719, 231);
            this.lbDIH8.Name = "lbDIH8";
            this.lbDIH8.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH10
            // 
            this.lbDIH10.Location = new System.Drawing.Point(719, 281);
            this.lbDIH10.Name = "lbDIH10";
            this.lbDIH10.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH2
            // 
            this.lbDIH2.Location = new System.Drawing.Point(719, 81);
            this.lbDIH2.Name = "lbDIH2";
            this.lbDIH2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH4
            // 
            this.lbDIH4.Location = new System.Drawing.Point(719, 131);
            this.lbDIH4.Name = "lbDIH4";
            this.lbDIH4.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH6
            // 
            this.lbDIH6.Location = new System.Drawing.Point(719, 181);
            this.lbDIH6.Name = "lbDIH6";
            this.lbDIH6.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH3
            // 
            this.lbDIH3.Location = new System.Drawing.Point(719, 106);
            this.lbDIH3.Name = "lbDIH3";
            this.lbDIH3.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDIH5
            // 
            this.lbDIH5.Location = new System.Drawing.Point(719, 156);
            this.lbDIH5.Name = "lbDIH5";
            this.lbDIH5.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI15
            // 
            this.lbDI15.Location = new System.Drawing.Point(648, 405);
            this.lbDI15.Name = "lbDI15";
            this.lbDI15.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI14
            // 
            this.lbDI14.Location = new System.Drawing.Point(648, 380);
            this.lbDI14.Name = "lbDI14";
            this.lbDI14.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI13
            // 
            this.lbDI13.Location = new System.Drawing.Point(648, 355);
            this.lbDI13.Name = "lbDI13";
            this.lbDI13.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI0
            // 
            this.lbDI0.Location = new System.Drawing.Point(647, 30);
            this.lbDI0.Name = "lbDI0";
            this.lbDI0.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI1
            // 
            this.lbDI1.Location = new System.Drawing.Point(647, 55);
            this.lbDI1.Name = "lbDI1";
            this.lbDI1.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI12
            // 
            this.lbDI12.Location = new System.Drawing.Point(648, 330);
            this.lbDI12.Name = "lbDI12";
            this.lbDI12.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI7
            // 
            this.lbDI7.Location = new System.Drawing.Point(648, 205);
            this.lbDI7.Name = "lbDI7";
            this.lbDI7.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI9
            // 
            this.lbDI9.Location = new System.Drawing.Point(648, 255);
            this.lbDI9.Name = "lbDI9";
            this.lbDI9.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI11
            // 
            this.lbDI11.Location = new System.Drawing.Point(648, 305);
            this.lbDI11.Name = "lbDI11";
            this.lbDI11.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI8
            // 
            this.lbDI8.Location = new System.Drawing.Point(648, 230);
            this.lbDI8.Name = "lbDI8";
            this.lbDI8.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI10
            // 
            this.lbDI10.Location = new System.Drawing.Point(648, 280);
            this.lbDI10.Name = "lbDI10";
            this.lbDI10.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI2
            // 
            this.lbDI2.Location = new System.Drawing.Point(648, 80);
            this.lbDI2.Name = "lbDI2";
            this.lbDI2.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI4
            // 
            this.lbDI4.Location = new System.Drawing.Point(648, 130);
            this.lbDI4.Name = "lbDI4";
            this.lbDI4.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI6
            // 
            this.lbDI6.Location = new System.Drawing.Point(648, 180);
            this.lbDI6.Name = "lbDI6";
            this.lbDI6.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI3
            // 
            this.lbDI3.Location = new System.Drawing.Point(648, 105);
            this.lbDI3.Name = "lbDI3";
            this.lbDI3.Size = new System.Drawing.Size(17, 17);
            // 
            // lbDI5
            // 
            this.lbDI5.Location = new System.Drawing.Point(648, 155);
            this.lbDI5.Name = "lbDI5";
            this.lbDI5.Size = new System.Drawing.Size(17, 17);
            // 
            // cboSetAOAsCh0
            // 
            this.cboSetAOAsCh0.Location = new System.Drawing.Point(61, 3);
            this.cboSetAOAsCh0.Name = "cboSetAOAsCh0";
            this.cboSetAOAsCh0.Size = new System.Drawing.Size(201, 24);
            this.cboSetAOAsCh0.TabIndex = 615;
            this.cboSetAOAsCh0.Tag = "0";
            this.cboSetAOAsCh0.Text = "Set Configuration As CH:0";
            // 
            // lbRealAO
            // 
            this.lbRealAO.Location = new System.Drawing.Point(542, 0);
            this.lbRealAO.Name = "lbRealAO";
            this.lbRealAO.Size = new System.Drawing.Size(80, 24);
            this.lbRealAO.Text = "Real AO";
            // 
            // lbLastAO
            // 
            this.lbLastAO.Location = new System.Drawing.Point(460, 0);
            this.lbLastAO.Name = "lbLastAO";
            this.lbLastAO.Size = new System.Drawing.Size(76, 24);
            this.lbLastAO.Text = "Last AO";
            // 
            // lbRAO15
            // 
            this.lbRAO15.BackColor = System.Drawing.Color.White;
            this.lbRAO15.Location = new System.Drawing.Point(544, 404);
            this.lbRAO15.Name = "lbRAO15";
            this.lbRAO15.Size = new System.Drawing.Size(78, 20);
            this.lbRAO15.Text = "0";
            // 
            // lbRAO14
            // 
            this.lbRAO14.BackColor = System.Drawing.Color.White;
            this.lbRAO14.Location = new System.Drawing.Point(544, 379);
            this.lbRAO14.Name = "lbRAO14";
            this.lbRAO14.Size = new System.Drawing.Size(78, 20);
            this.lbRAO14.Text = "0";
            // 
            // lbRAO13
            // 
            this.lbRAO13.BackColor = System.Drawing.Color.White;
            this.lbRAO13.Location = new System.Drawing.Point(544, 354);
            this.lbRAO13.Name = "lbRAO13";
            this.lbRAO13.Size = new System.Drawing.Size(78, 20);
            this.lbRAO13.Text = "0";
            // 
            // lbRAO12
            // 
            this.lbRAO12.BackColor = System.Drawing.Color.White;
            this.lbRAO12.Location = new System.Drawing.Point(544, 329);
            this.lbRAO12.Name = "lbRAO12";
            this.lbRAO12.Size = new System.Drawing.Size(78, 20);
            this.lbRAO12.Text = "0";
            // 
            // lbRAO11
            // 
            this.lbRAO11.BackColor = System.Drawing.Color.White;
            this.lbRAO11.Location = new System.Drawing.Point(544, 304);
            this.lbRAO11.Name = "lbRAO11";
            this.lbRAO11.Size = new System.Drawing.Size(78, 20);
            this.lbRAO11.Text = "0";
            // 
            // lbRAO10
            // 
            this.lbRAO10.BackColor = System.Drawing.Color.White;
            this.lbRAO10.Location = new System.Drawing.Point(544, 279);
            this.lbRAO10.Name = "lbRAO10";
            this.lbRAO10.Size = new System.Drawing.Size(78, 20);
            this.lbRAO10.Text = "0";
            // 
            // lbRAO9
            // 
            this.lbRAO9.BackColor = System.Drawing.Color.White;
            this.lbRAO9.Location = new System.Drawing.Point(544, 254);
            this.lbRAO9.Name = "lbRAO9";
            this.lbRAO9.Size = new System.Drawing.Size(78, 20);
            this.lbRAO9.Text = "0";
            // 
            // lbRAO8
            // 
            this.lbRAO8.BackColor = System.Drawing.Color.White;
            this.lbRAO8.Location = new System.Drawing.Point(544, 229);
            this.lbRAO8.Name = "lbRAO8";
            this.lbRAO8.Size = new System.Drawing.Size(78, 20);
            this.lbRAO8.Text = "0";
            // 
            // lbRAO7
            // 
            this.lbRAO7.BackColor = System.Drawing.Color.White;
            this.lbRAO7.Location = new System.Drawing.Point(544, 204);
            this.lbRAO7.Name = "lbRAO7";
            this.lbRAO7.Size = new System.Drawing.Size(78, 20);
            this.lbRAO7.Text = "0";
            // 
            // lbRAO6
            // 
            this.lbRAO6.BackColor = System.Drawing.Color.White;
            this.lbRAO6.Location = new System.Drawing.Point(544, 179);
            this.lbRAO6.Name = "lbRAO6";
            this.lbRAO6.Size = new System.Drawing.Size(78, 20);
            this.lbRAO6.Text = "0";
            // 
            // lbRAO5
            // 
            this.lbRAO5.BackColor = System.Drawing.Color.White;
            this.lbRAO5.Location = new System.Drawing.Point(544, 154);
            this.lbRAO5.Name = "lbRAO5";
            this.lbRAO5.Size = new System.Drawing.Size(78, 20);
            this.lbRAO5.Text = "0";
            // 
            // lbRAO4
            // 
            this.lbRAO4.BackColor = System.Drawing.Color.White;
            this.lbRAO4.Location = new System.Drawing.Point(544, 129);
            this.lbRAO4.Name = "lbRAO4";
            this.lbRAO4.Size = new System.Drawing.Size(78, 20);
            this.lbRAO4.Text = "0";
            // 
            // lbRAO3
            // 
            this.lbRAO3.BackColor = System.Drawing.Color.White;
            this.lbRAO3.Location = new System.Drawing.Point(544, 104);
            this.lbRAO3.Name = "lbRAO3";
            this.lbRAO3.Size = new System.Drawing.Size(78, 20);
            this.lbRAO3.Text = "0";
            // 
            // lbRAO2
            // 
            this.lbRAO2.BackColor = System.Drawing.Color.White;
            this.lbRAO2.Location = new System.Drawing.Point(544, 79);
            this.lbRAO2.Name = "lbRAO2";
            this.lbRAO2.Size = new System.Drawing.Size(78, 20);
            this.lbRAO2.Text = "0";
            // 
            // lbRAO1
            // 
            this.lbRAO1.BackColor = System.Drawing.Color.White;
            this.lbRAO1.Location = new System.Drawing.Point(544, 54);
            this.lbRAO1.Name = "lbRAO1";
            this.lbRAO1.Size = new System.Drawing.Size(78, 20);
            this.lbRAO1.Text = "0";
            // 
            // lbRAO0
            // 
            this.lbRAO0.BackColor = System.Drawing.Color.White;
            this.lbRAO0.Location = new System.Drawing.Point(544, 29);
            this.lbRAO0.Name = "lbRAO0";
            this.lbRAO0.Size = new System.Drawing.Size(78, 20);
            this.lbRAO0.Text = "0";
            // 
            // lbLAO15
            // 
            this.lbLAO15.BackColor = System.Drawing.Color.White;
            this.lbLAO15.Location = new System.Drawing.Point(460, 404);
            this.lbLAO15.Name = "lbLAO15";
            this.lbLAO15.Size = new System.Drawing.Size(78, 20);
            this.lbLAO15.Text = "0";
            // 
            // lbLAO14
            // 
            this.lbLAO14.BackColor = System.Drawing.Color.White;
            this.lbLAO14.Location = new System.Drawing.Point(460, 379);
            this.lbLAO14.Name = "lbLAO14";
            this.lbLAO14.Size = new System.Drawing.Size(78, 20);
            this.lbLAO14.Text = "0";
            // 
            // lbLAO13
            // 
            this.lbLAO13.BackColor = System.Drawing.Color.White;
            this.lbLAO13.Location = new System.Drawing.Point(460, 354);
            this.lbLAO13.Name = "lbLAO13";
            this.lbLAO13.Size = new System.Drawing.Size(78, 20);
            this.lbLAO13.Text = "0";
            // 
            // lbLAO12
            // 
            this.lbLAO12.BackColor = System.Drawing.Color.White;
            this.lbLAO12.Location = new System.Drawing.Point(460, 329);
            this.lbLAO12.Name = "lbLAO12";
            this.lbLAO12.Size = new System.Drawing.Size(78, 20);
            this.lbLAO12.Text = "0";
            // 
            // lbLAO11
            // 
            this.lbLAO11.BackColor = System.Drawing.Color.White;
            this.lbLAO11.Location = new System.Drawing.Point(460, 304);
            this.lbLAO11.Name = "lbLAO11";
            this.lbLAO11.Size = new System.Drawing.Size(78, 20);
            this.lbLAO11.Text = "0";
            // 
            // lbLAO10
            // 
            this.lbLAO10.BackColor = System.Drawing.Color.White;
            this.lbLAO10.Location = new System.Drawing.Point(460, 279);
            this.lbLAO10.Name = "lbLAO10";
            this.lbLAO10.Size = new System.Drawing.Size(78, 20);
            this.lbLAO10.Text = "0";
            // 
            // lbLAO9
            // 
            this.lbLAO9.BackColor = System.Drawing.Color.White;
            this.lbLAO9.Location = new System.Drawing.Point(460, 254);
            this.lbLAO9.Name = "lbLAO9";
            this.lbLAO9.Size = new System.Drawing.Size(78, 20);
            this.lbLAO9.Text = "0";
            // 
            // lbLAO8
            // 
            this.lbLAO8.BackColor = System.Drawing.Color.White;
            this.lbLAO8.Location = new System.Drawing.Point(460, 229);
            this.lbLAO8.Name = "lbLAO8";
            this.lbLAO8.Size = new System.Drawing.Size(78, 20);
            this.lbLAO8.Text = "0";
            // 
            // lbLAO7
            // 
            this.lbLAO7.BackColor = System.Drawing.Color.White;
            this.lbLAO7.Location = new System.Drawing.Point(460, 204);
            this.lbLAO7.Name = "lbLAO7";
            this.lbLAO7.Size = new System.Drawing.Size(78, 20);
            this.lbLAO7.Text = "0";
            // 
            // lbLAO6
            // 
            this.lbLAO6.BackColor = System.Drawing.Color.White;
            this.lbLAO6.Location = new System.Drawing.Point(460, 179);
            this.lbLAO6.Name = "lbLAO6";
            this.lbLAO6.Size = new System.Drawing.Size(78, 20);
            this.lbLAO6.Text = "0";
            // 
            // lbLAO5
            // 
            this.lbLAO5.BackColor = System.Drawing.Color.White;
            this.lbLAO5.Location = new System.Drawing.Point(460, 154);
            this.lbLAO5.Name = "lbLAO5";
            this.lbLAO5.Size = new System.Drawing.Size(78, 20);
            this.lbLAO5.Text = "0";
            // 
            // lbLAO4
            // 
            this.lbLAO4.BackColor = System.Drawing.Color.White;
            this.lbLAO4.Location = new System.Drawing.Point(460, 129);
            this.lbLAO4.Name = "lbLAO4";
            this.lbLAO4.Size = new System.Drawing.Size(78, 20);
            this.lbLAO4.Text = "0";
            // 
            // lbLAO3
            // 
            this.lbLAO3.BackColor = System.Drawing.Color.White;
            this.lbLAO3.Location = new System.Drawing.Point(460, 104);
            this.lbLAO3.Name = "lbLAO3";
            this.lbLAO3.Size = new System.Drawing.Size(78, 20);
            this.lbLAO3.Text = "0";
            // 
            // lbLAO2
            // 
            this.lbLAO2.BackColor = System.Drawing.Color.White;
            this.lbLAO2.Location = new System.Drawing.Point(460, 79);
            this.lbLAO2.Name = "lbLAO2";
            this.lbLAO2.Size = new System.Drawing.Size(78, 20);
            this.lbLAO2.Text = "0";
            // 
            // lbLAO1
            // 
            this.lbLAO1.BackColor = System.Drawing.Color.White;
            this.lbLAO1.Location = new System.Drawing.Point(460, 54);
            this.lbLAO1.Name = "lbLAO1";
            this.lbLAO1.Size = new System.Drawing.Size(78, 20);
            this.lbLAO1.Text = "0";
            // 
            // lbLAO0
            // 
            this.lbLAO0.BackColor = System.Drawing.Color.White;
            this.lbLAO0.Location = new System.Drawing.Point(460, 29);
            this.lbLAO0.Name = "lbLAO0";
            this.lbLAO0.Size = new System.Drawing.Size(78, 20);
            this.lbLAO0.Text = "0";
            // 
            // btnClearLatch
            // 
            this.btnClearLatch.Location = new System.Drawing.Point(697, 437);
            this.btnClearLatch.Name = "btnClearLatch";
            this.btnClearLatch.Size = new System.Drawing.Size(126, 22);
            this.btnClearLatch.TabIndex = 529;
            this.btnClearLatch.Tag = "15";
            this.btnClearLatch.Text = "Reset DI Latch";
            this.btnClearLatch.Click += new System.EventHandler(this.btnClearLatch_Click);
            // 
            // cboSlew15
            // 
            this.cboSlew15.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew15.Items.Add("[F] Digital Input");
            this.cboSlew15.Location = new System.Drawing.Point(185, 405);
            this.cboSlew15.Name = "cboSlew15";
            this.cboSlew15.Size = new System.Drawing.Size(119, 23);
            this.cboSlew15.TabIndex = 443;
            this.cboSlew15.Tag = "15";
            this.cboSlew15.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew14
            // 
            this.cboSlew14.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew14.Items.Add("[F] Digital Input");
            this.cboSlew14.Location = new System.Drawing.Point(185, 380);
            this.cboSlew14.Name = "cboSlew14";
            this.cboSlew14.Size = new System.Drawing.Size(119, 23);
            this.cboSlew14.TabIndex = 442;
            this.cboSlew14.Tag = "14";
            this.cboSlew14.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew13
            // 
            this.cboSlew13.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew13.Items.Add("[F] Digital Input");
            this.cboSlew13.Location = new System.Drawing.Point(185, 355);
            this.cboSlew13.Name = "cboSlew13";
            this.cboSlew13.Size = new System.Drawing.Size(119, 23);
            this.cboSlew13.TabIndex = 441;
            this.cboSlew13.Tag = "13";
            this.cboSlew13.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew12
            // 
            this.cboSlew12.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew12.Items.Add("[F] Digital Input");
            this.cboSlew12.Location = new System.Drawing.Point(185, 330);
            this.cboSlew12.Name = "cboSlew12";
            this.cboSlew12.Size = new System.Drawing.Size(119, 23);
            this.cboSlew12.TabIndex = 440;
            this.cboSlew12.Tag = "12";
            this.cboSlew12.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew11
            // 
            this.cboSlew11.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew11.Items.Add("[F] Digital Input");
            this.cboSlew11.Location = new System.Drawing.Point(185, 305);
            this.cboSlew11.Name = "cboSlew11";
            this.cboSlew11.Size = new System.Drawing.Size(119, 23);
            this.cboSlew11.TabIndex = 439;
            this.cboSlew11.Tag = "11";
            this.cboSlew11.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew10
            // 
            this.cboSlew10.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew10.Items.Add("[F] Digital Input");
            this.cboSlew10.Location = new System.Drawing.Point(185, 280);
            this.cboSlew10.Name = "cboSlew10";
            this.cboSlew10.Size = new System.Drawing.Size(119, 23);
            this.cboSlew10.TabIndex = 438;
            this.cboSlew10.Tag = "10";
            this.cboSlew10.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew9
            // 
            this.cboSlew9.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew9.Items.Add("[F] Digital Input");
            this.cboSlew9.Location = new System.Drawing.Point(185, 255);
            this.cboSlew9.Name = "cboSlew9";
            this.cboSlew9.Size = new System.Drawing.Size(119, 23);
            this.cboSlew9.TabIndex = 437;
            this.cboSlew9.Tag = "9";
            this.cboSlew9.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew8
            // 
            this.cboSlew8.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew8.Items.Add("[F] Digital Input");
            this.cboSlew8.Location = new System.Drawing.Point(185, 230);
            this.cboSlew8.Name = "cboSlew8";
            this.cboSlew8.Size = new System.Drawing.Size(119, 23);
            this.cboSlew8.TabIndex = 436;
            this.cboSlew8.Tag = "8";
            this.cboSlew8.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew7
            // 
            this.cboSlew7.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew7.Items.Add("[F] Digital Input");
            this.cboSlew7.Location = new System.Drawing.Point(185, 205);
            this.cboSlew7.Name = "cboSlew7";
            this.cboSlew7.Size = new System.Drawing.Size(119, 23);
            this.cboSlew7.TabIndex = 435;
            this.cboSlew7.Tag = "7";
            this.cboSlew7.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew6
            // 
            this.cboSlew6.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew6.Items.Add("[F] Digital Input");
            this.cboSlew6.Location = new System.Drawing.Point(185, 180);
            this.cboSlew6.Name = "cboSlew6";
            this.cboSlew6.Size = new System.Drawing.Size(119, 23);
            this.cboSlew6.TabIndex = 434;
            this.cboSlew6.Tag = "6";
            this.cboSlew6.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew5
            // 
            this.cboSlew5.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew5.Items.Add("[F] Digital Input");
            this.cboSlew5.Location = new System.Drawing.Point(185, 155);
            this.cboSlew5.Name = "cboSlew5";
            this.cboSlew5.Size = new System.Drawing.Size(119, 23);
            this.cboSlew5.TabIndex = 433;
            this.cboSlew5.Tag = "5";
            this.cboSlew5.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew4
            // 
            this.cboSlew4.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew4.Items.Add("[F] Digital Input");
            this.cboSlew4.Location = new System.Drawing.Point(185, 130);
            this.cboSlew4.Name = "cboSlew4";
            this.cboSlew4.Size = new System.Drawing.Size(119, 23);
            this.cboSlew4.TabIndex = 432;
            this.cboSlew4.Tag = "4";
            this.cboSlew4.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew3
            // 
            this.cboSlew3.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew3.Items.Add("[F] Digital Input");
            this.cboSlew3.Location = new System.Drawing.Point(185, 105);
            this.cboSlew3.Name = "cboSlew3";
            this.cboSlew3.Size = new System.Drawing.Size(119, 23);
            this.cboSlew3.TabIndex = 431;
            this.cboSlew3.Tag = "3";
            this.cboSlew3.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew2
            // 
            this.cboSlew2.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew2.Items.Add("[F] Digital Input");
            this.cboSlew2.Location = new System.Drawing.Point(185, 80);
            this.cboSlew2.Name = "cboSlew2";
            this.cboSlew2.Size = new System.Drawing.Size(119, 23);
            this.cboSlew2.TabIndex = 430;
            this.cboSlew2.Tag = "2";
            this.cboSlew2.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew1
            // 
            this.cboSlew1.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew1.Items.Add("[F] Digital Input");
            this.cboSlew1.Location = new System.Drawing.Point(185, 55);
            this.cboSlew1.Name = "cboSlew1";
            this.cboSlew1.Size = new System.Drawing.Size(119, 23);
            this.cboSlew1.TabIndex = 429;
            this.cboSlew1.Tag = "1";
            this.cboSlew1.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboSlew0
            // 
            this.cboSlew0.Items.Add("[2] 0 V ~ 10 V");
            this.cboSlew0.Items.Add("[F] Digital Input");
            this.cboSlew0.Location = new System.Drawing.Point(185, 30);
            this.cboSlew0.Name = "cboSlew0";
            this.cboSlew0.Size = new System.Drawing.Size(119, 23);
            this.cboSlew0.TabIndex = 428;
            this.cboSlew0.Tag = "0";
            this.cboSlew0.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // ckAsEngineer
            // 
            this.ckAsEngineer.Location = new System.Drawing.Point(447, 476);
            this.ckAsEngineer.Name = "ckAsEngineer";
            this.ckAsEngineer.Size = new System.Drawing.Size(279, 21);
            this.ckAsEngineer.TabIndex = 427;
            this.ckAsEngineer.Text = "Operate AO Data as engineering format";
            // 
            // rdoSA
            // 
            this.rdoSA.Location = new System.Drawing.Point(250, 476);
            this.rdoSA.Name = "rdoSA";
            this.rdoSA.Size = new System.Drawing.Size(165, 23);
            this.rdoSA.TabIndex = 426;
            this.rdoSA.Text = "Read Safe Value";
            // 
            // rdoPO
            // 
            this.rdoPO.Location = new System.Drawing.Point(252, 460);
            this.rdoPO.Name = "rdoPO";
            this.rdoPO.Size = new System.Drawing.Size(165, 19);
            this.rdoPO.TabIndex = 425;
            this.rdoPO.Text = "Read Power-on Value";
            // 
            // rdoAO
            // 
            this.rdoAO.Checked = true;
            this.rdoAO.Location = new System.Drawing.Point(252, 439);
            this.rdoAO.Name = "rdoAO";
            this.rdoAO.Size = new System.Drawing.Size(100, 20);
            this.rdoAO.TabIndex = 424;
            this.rdoAO.Text = "Read AO";
            // 
            // btnSetSafeValue
            // 
            this.btnSetSafeValue.Location = new System.Drawing.Point(18, 473);
            this.btnSetSafeValue.Name = "btnSetSafeValue";
            this.btnSetSafeValue.Size = new System.Drawing.Size(173, 26);
            this.btnSetSafeValue.TabIndex = 423;
            this.btnSetSafeValue.Text = "Set [Safe Value]";
            this.btnSetSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            // 
            // btnSetPowerOn
            // 
            this.btnSetPowerOn.Location = new System.Drawing.Point(17, 441);
            this.btnSetPowerOn.Name = "btnSetPowerOn";
            this.btnSetPowerOn.Size = new System.Drawing.Size(174, 26);
            this.btnSetPowerOn.TabIndex = 422;
            this.btnSetPowerOn.Text = "Set [Power-on Value]";
            this.btnSetPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            // 
            // lbCnt15
            // 
            this.lbCnt15.BackColor = System.Drawing.Color.White;
            this.lbCnt15.Location = new System.Drawing.Point(843, 404);
            this.lbCnt15.Name = "lbCnt15";
            this.lbCnt15.Size = new System.Drawing.Size(61, 20);
            this.lbCnt15.Text = "0";
            // 
            // lbCnt14
            // 
            this.lbCnt14.BackColor = System.Drawing.Color.White;
            this.lbCnt14.Location = new System.Drawing.Point(843, 379);
            this.lbCnt14.Name = "lbCnt14";
            this.lbCnt14.Size = new System.Drawing.Size(61, 20);
            this.lbCnt14.Text = "0";
            // 
            // lbCnt13
            // 
            this.lbCnt13.BackColor = System.Drawing.Color.White;
            this.lbCnt13.Location = new System.Drawing.Point(843, 354);
            this.lbCnt13.Name = "lbCnt13";
            this.lbCnt13.Size = new System.Drawing.Size(61, 20);
            this.lbCnt13.Text = "0";
            // 
            // lbCnt12
            // 
            this.lbCnt12.BackColor = System.Drawing.Color.White;
            this.lbCnt12.Location = new System.Drawing.Point(843, 329);
            this.lbCnt12.Name = "lbCnt12";
            this.lbCnt12.Size = new System.Drawing.Size(61, 20);
            this.lbCnt12.Text = "0";
            // 
            // lbCnt11
            // 
            this.lbCnt11.BackColor = System.Drawing.Color.White;
            this.lbCnt11.Location = new System.Drawing.Point(843, 304);
            this.lbCnt11.Name = "lbCnt11";
            this.lbCnt11.Size = new System.Drawing.Size(61, 20);
            this.lbCnt11.Text = "0";
            // 
            // lbCnt10
            // 
            this.lbCnt10.BackColor = System.Drawing.Color.White;
            this.lbCnt10.Location = new System.Drawing.Point(843, 279);
            this.lbCnt10.Name = "lbCnt10";
            this.lbCnt10.Size = new System.Drawing.Size(61, 20);
            this.lbCnt10.Text = "0";
            // 
            // lbCnt9
            // 
            this.lbCnt9.BackColor = System.Drawing.Color.White;
            this.lbCnt9.Location = new System.Drawing.Point(843, 254);
            this.lbCnt9.Name = "lbCnt9";
            this.lbCnt9.Size = new System.Drawing.Size(61, 20);
            this.lbCnt9.Text = "0";
            // 
            // lbCnt8
            // 
            this.lbCnt8.BackColor = System.Drawing.Color.White;
            this.lbCnt8.Location = new System.Drawing.Point(843, 229);
            this.lbCnt8.Name = "lbCnt8";
            this.lbCnt8.Size = new System.Drawing.Size(61, 20);
            this.lbCnt8.Text = "0";
            // 
            // lbCnt7
            // 
            this.lbCnt7.BackColor = System.Drawing.Color.White;
            this.lbCnt7.Location = new System.Drawing.Point(843, 204);
            this.lbCnt7.Name = "lbCnt7";
            this.lbCnt7.Size = new System.Drawing.Size(61, 20);
            this.lbCnt7.Text = "0";
            // 
            // lbCnt6
            // 
            this.lbCnt6.BackColor = System.Drawing.Color.White;
            this.lbCnt6.Location = new System.Drawing.Point(843, 179);
            this.lbCnt6.Name = "lbCnt6";
            this.lbCnt6.Size = new System.Drawing.Size(61, 20);
            this.lbCnt6.Text = "0";
            // 
            // lbCnt5
            // 
            this.lbCnt5.BackColor = System.Drawing.Color.White;
            this.lbCnt5.Location = new System.Drawing.Point(843, 154);
            this.lbCnt5.Name = "lbCnt5";
            this.lbCnt5.Size = new System.Drawing.Size(61, 20);
            this.lbCnt5.Text = "0";
            // 
            // lbCnt4
            // 
            this.lbCnt4.BackColor = System.Drawing.Color.White;
            this.lbCnt4.Location = new System.Drawing.Point(843, 129);
            this.lbCnt4.Name = "lbCnt4";
            this.lbCnt4.Size = new System.Drawing.Size(61, 20);
            this.lbCnt4.Text = "0";
            // 
            // lbCnt3
            // 
            this.lbCnt3.BackColor = System.Drawing.Color.White;
            this.lbCnt3.Location = new System.Drawing.Point(843, 104);
            this.lbCnt3.Name = "lbCnt3";
            this.lbCnt3.Size = new System.Drawing.Size(61, 20);
            this.lbCnt3.Text = "0";
            // 
            // lbCnt2
            // 
            this.lbCnt2.BackColor = System.Drawing.Color.White;
            this.lbCnt2.Location = new System.Drawing.Point(843, 79);
            this.lbCnt2.Name = "lbCnt2";
            this.lbCnt2.Size = new System.Drawing.Size(61, 20);
            this.lbCnt2.Text = "0";
            // 
            // lbCnt1
            // 
            this.lbCnt1.BackColor = System.Drawing.Color.White;
            this.lbCnt1.Location = new System.Drawing.Point(843, 54);
            this.lbCnt1.Name = "lbCnt1";
            this.lbCnt1.Size = new System.Drawing.Size(61, 20);
            this.lbCnt1.Text = "0";
            // 
            // lbCnt0
            // 
            this.lbCnt0.BackColor = System.Drawing.Color.White;
            this.lbCnt0.Location = new System.Drawing.Point(843, 29);
            this.lbCnt0.Name = "lbCnt0";
            this.lbCnt0.Size = new System.Drawing.Size(61, 20);
            this.lbCnt0.Text = "0";
            // 
            // bClr15
            // 
            this.bClr15.Location = new System.Drawing.Point(909, 404);
            this.bClr15.Name = "bClr15";
            this.bClr15.Size = new System.Drawing.Size(102, 22);
            this.bClr15.TabIndex = 320;
            this.bClr15.Tag = "15";
            this.bClr15.Text = "Clear Counter";
            this.bClr15.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr14
            // 
            this.bClr14.Location = new System.Drawing.Point(909, 379);
            this.bClr14.Name = "bClr14";
            this.bClr14.Size = new System.Drawing.Size(102, 22);
            this.bClr14.TabIndex = 319;
            this.bClr14.Tag = "14";
            this.bClr14.Text = "Clear Counter";
            this.bClr14.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr13
            // 
            this.bClr13.Location = new System.Drawing.Point(909, 354);
            this.bClr13.Name = "bClr13";
            this.bClr13.Size = new System.Drawing.Size(102, 22);
            this.bClr13.TabIndex = 318;
            this.bClr13.Tag = "13";
            this.bClr13.Text = "Clear Counter";
            this.bClr13.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr12
            // 
            this.bClr12.Location = new System.Drawing.Point(909, 329);
            this.bClr12.Name = "bClr12";
            this.bClr12.Size = new System.Drawing.Size(102, 22);
            this.bClr12.TabIndex = 317;
            this.bClr12.Tag = "12";
            this.bClr12.Text = "Clear Counter";
            this.bClr12.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr11
            // 
            this.bClr11.Location = new System.Drawing.Point(909, 304);
            this.bClr11.Name = "bClr11";
            this.bClr11.Size = new System.Drawing.Size(102, 22);
            this.bClr11.TabIndex = 316;
            this.bClr11.Tag = "11";
            this.bClr11.Text = "Clear Counter";
            this.bClr11.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr10
            // 
            this.bClr10.Location = new System.Drawing.Point(909, 279);
            this.bClr10.Name = "bClr10";
            this.bClr10.Size = new System.Drawing.Size(102, 22);
            this.bClr10.TabIndex = 315;
            this.bClr10.Tag = "10";
            this.bClr10.Text = "Clear Counter";
            this.bClr10.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr9
            // 
            this.bClr9.Location = new System.Drawing.Point(909, 254);
            this.bClr9.Name = "bClr9";
            this.bClr9.Size = new System.Drawing.Size(102, 22);
            this.bClr9.TabIndex = 314;
            this.bClr9.Tag = "9";
            this.bClr9.Text = "Clear Counter";
            this.bClr9.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr8
            // 
            this.bClr8.Location = new System.Drawing.Point(909, 229);
            this.bClr8.Name = "bClr8";
            this.bClr8.Size = new System.Drawing.Size(102, 22);
            this.bClr8.TabIndex = 313;
            this.bClr8.Tag = "8";
            this.bClr8.Text = "Clear Counter";
            this.bClr8.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr7
            // 
            this.bClr7.Location = new System.Drawing.Point(909, 204);
            this.bClr7.Name = "bClr7";
            this.bClr7.Size = new System.Drawing.Size(102, 22);
            this.bClr7.TabIndex = 312;
            this.bClr7.Tag = "7";
            this.bClr7.Text = "Clear Counter";
            this.bClr7.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr6
            // 
            this.bClr6.Location = new System.Drawing.Point(909, 179);
            this.bClr6.Name = "bClr6";
            this.bClr6.Size = new System.Drawing.Size(102, 22);
            this.bClr6.TabIndex = 311;
            this.bClr6.Tag = "6";
            this.bClr6.Text = "Clear Counter";
            this.bClr6.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr5
            // 
            this.bClr5.Location = new System.Drawing.Point(909, 154);
            this.bClr5.Name = "bClr5";
            this.bClr5.Size = new System.Drawing.Size(102, 22);
            this.bClr5.TabIndex = 310;
            this.bClr5.Tag = "5";
            this.bClr5.Text = "Clear Counter";
            this.bClr5.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr4
            // 
            this.bClr4.Location = new System.Drawing.Point(909, 129);
            this.bClr4.Name = "bClr4";
            this.bClr4.Size = new System.Drawing.Size(102, 22);
            this.bClr4.TabIndex = 309;
            this.bClr4.Tag = "4";
            this.bClr4.Text = "Clear Counter";
            this.bClr4.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr3
            // 
            this.bClr3.Location = new System.Drawing.Point(909, 104);
            this.bClr3.Name = "bClr3";
            this.bClr3.Size = new System.Drawing.Size(102, 22);
            this.bClr3.TabIndex = 308;
            this.bClr3.Tag = "3";
            this.bClr3.Text = "Clear Counter";
            this.bClr3.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr2
            // 
            this.bClr2.Location = new System.Drawing.Point(909, 79);
            this.bClr2.Name = "bClr2";
            this.bClr2.Size = new System.Drawing.Size(102, 22);
            this.bClr2.TabIndex = 307;
            this.bClr2.Tag = "2";
            this.bClr2.Text = "Clear Counter";
            this.bClr2.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr1
            // 
            this.bClr1.Location = new System.Drawing.Point(909, 54);
            this.bClr1.Name = "bClr1";
            this.bClr1.Size = new System.Drawing.Size(102, 22);
            this.bClr1.TabIndex = 306;
            this.bClr1.Tag = "1";
            this.bClr1.Text = "Clear Counter";
            this.bClr1.Click += new System.EventHandler(this.ResetDI);
            // 
            // bClr0
            // 
            this.bClr0.Location = new System.Drawing.Point(909, 29);
            this.bClr0.Name = "bClr0";
            this.bClr0.Size = new System.Drawing.Size(102, 22);
            this.bClr0.TabIndex = 305;
            this.bClr0.Tag = "0";
            this.bClr0.Text = "Clear Counter";
            this.bClr0.Click += new System.EventHandler(this.ResetDI);
            // 
            // bAO15
            // 
            this.bAO15.Location = new System.Drawing.Point(392, 404);
            this.bAO15.Name = "bAO15";
            this.bAO15.Size = new System.Drawing.Size(62, 22);
            this.bAO15.TabIndex = 292;
            this.bAO15.Tag = "15";
            this.bAO15.Text = "Output";
            this.bAO15.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO14
            // 
            this.bAO14.Location = new System.Drawing.Point(392, 379);
            this.bAO14.Name = "bAO14";
            this.bAO14.Size = new System.Drawing.Size(62, 22);
            this.bAO14.TabIndex = 291;
            this.bAO14.Tag = "14";
            this.bAO14.Text = "Output";
            this.bAO14.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO13
            // 
            this.bAO13.Location = new System.Drawing.Point(392, 354);
            this.bAO13.Name = "bAO13";
            this.bAO13.Size = new System.Drawing.Size(62, 22);
            this.bAO13.TabIndex = 290;
            this.bAO13.Tag = "13";
            this.bAO13.Text = "Output";
            this.bAO13.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO12
            // 
            this.bAO12.Location = new System.Drawing.Point(392, 329);
            this.bAO12.Name = "bAO12";
            this.bAO12.Size = new System.Drawing.Size(62, 22);
            this.bAO12.TabIndex = 289;
            this.bAO12.Tag = "12";
            this.bAO12.Text = "Output";
            this.bAO12.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // txtAO15
            // 
            this.txtAO15.Location = new System.Drawing.Point(310, 404);
            this.txtAO15.Name = "txtAO15";
            this.txtAO15.Size = new System.Drawing.Size(80, 23);
            this.txtAO15.TabIndex = 287;
            // 
            // txtAO14
            // 
            this.txtAO14.Location = new System.Drawing.Point(310, 379);
            this.txtAO14.Name = "txtAO14";
            this.txtAO14.Size = new System.Drawing.Size(80, 23);
            this.txtAO14.TabIndex = 285;
            // 
            // txtAO13
            // 
            this.txtAO13.Location = new System.Drawing.Point(310, 354);
            this.txtAO13.Name = "txtAO13";
            this.txtAO13.Size = new System.Drawing.Size(80, 23);
            this.txtAO13.TabIndex = 283;
            // 
            // txtAO12
            // 
            this.txtAO12.Location = new System.Drawing.Point(310, 329);
            this.txtAO12.Name = "txtAO12";
            this.txtAO12.Size = new System.Drawing.Size(80, 23);
            this.txtAO12.TabIndex = 281;
            // 
            // bAO11
            // 
            this.bAO11.Location = new System.Drawing.Point(392, 304);
            this.bAO11.Name = "bAO11";
            this.bAO11.Size = new System.Drawing.Size(62, 22);
            this.bAO11.TabIndex = 256;
            this.bAO11.Tag = "11";
            this.bAO11.Text = "Output";
            this.bAO11.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO10
            // 
            this.bAO10.Location = new System.Drawing.Point(392, 279);
            this.bAO10.Name = "bAO10";
            this.bAO10.Size = new System.Drawing.Size(62, 22);
            this.bAO10.TabIndex = 255;
            this.bAO10.Tag = "10";
            this.bAO10.Text = "Output";
            this.bAO10.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO9
            // 
            this.bAO9.Location = new System.Drawing.Point(392, 254);
            this.bAO9.Name = "bAO9";
            this.bAO9.Size = new System.Drawing.Size(62, 22);
            this.bAO9.TabIndex = 254;
            this.bAO9.Tag = "9";
            this.bAO9.Text = "Output";
            this.bAO9.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO8
            // 
            this.bAO8.Location = new System.Drawing.Point(392, 229);
            this.bAO8.Name = "bAO8";
            this.bAO8.Size = new System.Drawing.Size(62, 22);
            this.bAO8.TabIndex = 253;
            this.bAO8.Tag = "8";
            this.bAO8.Text = "Output";
            this.bAO8.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // txtAO11
            // 
            this.txtAO11.Location = new System.Drawing.Point(310, 304);
            this.txtAO11.Name = "txtAO11";
            this.txtAO11.Size = new System.Drawing.Size(80, 23);
            this.txtAO11.TabIndex = 251;
            // 
            // txtAO10
            // 
            this.txtAO10.Location = new System.Drawing.Point(310, 279);
            this.txtAO10.Name = "txtAO10";
            this.txtAO10.Size = new System.Drawing.Size(80, 23);
            this.txtAO10.TabIndex = 249;
            // 
            // txtAO9
            // 
            this.txtAO9.Location = new System.Drawing.Point(310, 254);
            this.txtAO9.Name = "txtAO9";
            this.txtAO9.Size = new System.Drawing.Size(80, 23);
            this.txtAO9.TabIndex = 247;
            // 
            // txtAO8
            // 
            this.txtAO8.Location = new System.Drawing.Point(310, 229);
            this.txtAO8.Name = "txtAO8";
            this.txtAO8.Size = new System.Drawing.Size(80, 23);
            this.txtAO8.TabIndex = 245;
            // 
            // bAO7
            // 
            this.bAO7.Location = new System.Drawing.Point(392, 204);
            this.bAO7.Name = "bAO7";
            this.bAO7.Size = new System.Drawing.Size(62, 22);
            this.bAO7.TabIndex = 220;
            this.bAO7.Tag = "7";
            this.bAO7.Text = "Output";
            this.bAO7.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO6
            // 
            this.bAO6.Location = new System.Drawing.Point(392, 179);
            this.bAO6.Name = "bAO6";
            this.bAO6.Size = new System.Drawing.Size(62, 22);
            this.bAO6.TabIndex = 219;
            this.bAO6.Tag = "6";
            this.bAO6.Text = "Output";
            this.bAO6.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO5
            // 
            this.bAO5.Location = new System.Drawing.Point(392, 154);
            this.bAO5.Name = "bAO5";
            this.bAO5.Size = new System.Drawing.Size(62, 22);
            this.bAO5.TabIndex = 218;
            this.bAO5.Tag = "5";
            this.bAO5.Text = "Output";
            this.bAO5.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO4
            // 
            this.bAO4.Location = new System.Drawing.Point(392, 129);
            this.bAO4.Name = "bAO4";
            this.bAO4.Size = new System.Drawing.Size(62, 22);
            this.bAO4.TabIndex = 217;
            this.bAO4.Tag = "4";
            this.bAO4.Text = "Output";
            this.bAO4.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // txtAO7
            // 
            this.txtAO7.Location = new System.Drawing.Point(310, 204);
            this.txtAO7.Name = "txtAO7";
            this.txtAO7.Size = new System.Drawing.Size(80, 23);
            this.txtAO7.TabIndex = 215;
            // 
            // txtAO6
            // 
            this.txtAO6.Location = new System.Drawing.Point(310, 179);
            this.txtAO6.Name = "txtAO6";
            this.txtAO6.Size = new System.Drawing.Size(80, 23);
            this.txtAO6.TabIndex = 213;
            // 
            // txtAO5
            // 
            this.txtAO5.Location = new System.Drawing.Point(310, 154);
            this.txtAO5.Name = "txtAO5";
            this.txtAO5.Size = new System.Drawing.Size(80, 23);
            this.txtAO5.TabIndex = 211;
            // 
            // txtAO4
            // 
            this.txtAO4.Location = new System.Drawing.Point(310, 129);
            this.txtAO4.Name = "txtAO4";
            this.txtAO4.Size = new System.Drawing.Size(80, 23);
            this.txtAO4.TabIndex = 209;
            // 
            // bAO3
            // 
            this.bAO3.Location = new System.Drawing.Point(392, 104);
            this.bAO3.Name = "bAO3";
            this.bAO3.Size = new System.Drawing.Size(62, 22);
            this.bAO3.TabIndex = 196;
            this.bAO3.Tag = "3";
            this.bAO3.Text = "Output";
            this.bAO3.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO2
            // 
            this.bAO2.Location = new System.Drawing.Point(392, 79);
            this.bAO2.Name = "bAO2";
            this.bAO2.Size = new System.Drawing.Size(62, 22);
            this.bAO2.TabIndex = 195;
            this.bAO2.Tag = "2";
            this.bAO2.Text = "Output";
            this.bAO2.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO1
            // 
            this.bAO1.Location = new System.Drawing.Point(392, 54);
            this.bAO1.Name = "bAO1";
            this.bAO1.Size = new System.Drawing.Size(62, 22);
            this.bAO1.TabIndex = 194;
            this.bAO1.Tag = "1";
            this.bAO1.Text = "Output";
            this.bAO1.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // bAO0
            // 
            this.bAO0.Location = new System.Drawing.Point(392, 29);
            this.bAO0.Name = "bAO0";
            this.bAO0.Size = new System.Drawing.Size(62, 22);
            this.bAO0.TabIndex = 193;
            this.bAO0.Tag = "0";
            this.bAO0.Text = "Output";
            this.bAO0.Click += new System.EventHandler(this.DoWriteAO);
            // 
            // cboAOT15
            // 
            this.cboAOT15.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT15.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT15.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT15.Items.Add("[0F] Digital Input");
            this.cboAOT15.Location = new System.Drawing.Point(61, 406);
            this.cboAOT15.Name = "cboAOT15";
            this.cboAOT15.Size = new System.Drawing.Size(118, 23);
            this.cboAOT15.TabIndex = 153;
            this.cboAOT15.Tag = "15";
            this.cboAOT15.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT14
            // 
            this.cboAOT14.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT14.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT14.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT14.Items.Add("[0F] Digital Input");
            this.cboAOT14.Location = new System.Drawing.Point(61, 381);
            this.cboAOT14.Name = "cboAOT14";
            this.cboAOT14.Size = new System.Drawing.Size(118, 23);
            this.cboAOT14.TabIndex = 150;
            this.cboAOT14.Tag = "14";
            this.cboAOT14.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT13
            // 
            this.cboAOT13.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT13.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT13.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT13.Items.Add("[0F] Digital Input");
            this.cboAOT13.Location = new System.Drawing.Point(61, 356);
            this.cboAOT13.Name = "cboAOT13";
            this.cboAOT13.Size = new System.Drawing.Size(118, 23);
            this.cboAOT13.TabIndex = 147;
            this.cboAOT13.Tag = "13";
            this.cboAOT13.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT12
            // 
            this.cboAOT12.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT12.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT12.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT12.Items.Add("[0F] Digital Input");
            this.cboAOT12.Location = new System.Drawing.Point(61, 331);
            this.cboAOT12.Name = "cboAOT12";
            this.cboAOT12.Size = new System.Drawing.Size(118, 23);
            this.cboAOT12.TabIndex = 144;
            this.cboAOT12.Tag = "12";
            this.cboAOT12.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT11
            // 
            this.cboAOT11.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT11.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT11.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT11.Items.Add("[0F] Digital Input");
            this.cboAOT11.Location = new System.Drawing.Point(61, 306);
            this.cboAOT11.Name = "cboAOT11";
            this.cboAOT11.Size = new System.Drawing.Size(118, 23);
            this.cboAOT11.TabIndex = 141;
            this.cboAOT11.Tag = "11";
            this.cboAOT11.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT10
            // 
            this.cboAOT10.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT10.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT10.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT10.Items.Add("[0F] Digital Input");
            this.cboAOT10.Location = new System.Drawing.Point(61, 281);
            this.cboAOT10.Name = "cboAOT10";
            this.cboAOT10.Size = new System.Drawing.Size(118, 23);
            this.cboAOT10.TabIndex = 138;
            this.cboAOT10.Tag = "10";
            this.cboAOT10.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT9
            // 
            this.cboAOT9.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT9.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT9.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT9.Items.Add("[0F] Digital Input");
            this.cboAOT9.Location = new System.Drawing.Point(61, 256);
            this.cboAOT9.Name = "cboAOT9";
            this.cboAOT9.Size = new System.Drawing.Size(118, 23);
            this.cboAOT9.TabIndex = 135;
            this.cboAOT9.Tag = "9";
            this.cboAOT9.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT8
            // 
            this.cboAOT8.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT8.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT8.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT8.Items.Add("[0F] Digital Input");
            this.cboAOT8.Location = new System.Drawing.Point(61, 231);
            this.cboAOT8.Name = "cboAOT8";
            this.cboAOT8.Size = new System.Drawing.Size(118, 23);
            this.cboAOT8.TabIndex = 132;
            this.cboAOT8.Tag = "8";
            this.cboAOT8.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // label67
            // 
            this.label67.Location = new System.Drawing.Point(10, 406);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(48, 19);
            this.label67.Text = "CH:15";
            // 
            // label68
            // 
            this.label68.Location = new System.Drawing.Point(10, 381);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(48, 19);
            this.label68.Text = "CH:14";
            // 
            // label69
            // 
            this.label69.Location = new System.Drawing.Point(10, 356);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(48, 19);
            this.label69.Text = "CH:13";
            // 
            // label70
            // 
            this.label70.Location = new System.Drawing.Point(10, 331);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(48, 19);
            this.label70.Text = "CH:12";
            // 
            // label71
            // 
            this.label71.Location = new System.Drawing.Point(10, 306);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(48, 19);
            this.label71.Text = "CH:11";
            // 
            // label72
            // 
            this.label72.Location = new System.Drawing.Point(10, 281);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(48, 19);
            this.label72.Text = "CH:10";
            // 
            // label73
            // 
            this.label73.Location = new System.Drawing.Point(10, 256);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(48, 19);
            this.label73.Text = "CH:9";
            // 
            // label74
            // 
            this.label74.Location = new System.Drawing.Point(10, 231);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(48, 19);
            this.label74.Text = "CH:8";
            // 
            // cboAOT7
            // 
            this.cboAOT7.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT7.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT7.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT7.Items.Add("[0F] Digital Input");
            this.cboAOT7.Location = new System.Drawing.Point(61, 206);
            this.cboAOT7.Name = "cboAOT7";
            this.cboAOT7.Size = new System.Drawing.Size(118, 23);
            this.cboAOT7.TabIndex = 89;
            this.cboAOT7.Tag = "7";
            this.cboAOT7.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT6
            // 
            this.cboAOT6.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT6.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT6.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT6.Items.Add("[0F] Digital Input");
            this.cboAOT6.Location = new System.Drawing.Point(61, 181);
            this.cboAOT6.Name = "cboAOT6";
            this.cboAOT6.Size = new System.Drawing.Size(118, 23);
            this.cboAOT6.TabIndex = 80;
            this.cboAOT6.Tag = "6";
            this.cboAOT6.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT5
            // 
            this.cboAOT5.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT5.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT5.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT5.Items.Add("[0F] Digital Input");
            this.cboAOT5.Location = new System.Drawing.Point(61, 156);
            this.cboAOT5.Name = "cboAOT5";
            this.cboAOT5.Size = new System.Drawing.Size(118, 23);
            this.cboAOT5.TabIndex = 71;
            this.cboAOT5.Tag = "5";
            this.cboAOT5.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // cboAOT4
            // 
            this.cboAOT4.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT4.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT4.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT4.Items.Add("[0F] Digital Input");
            this.cboAOT4.Location = new System.Drawing.Point(61, 131);
            this.cboAOT4.Name = "cboAOT4";
            this.cboAOT4.Size = new System.Drawing.Size(118, 23);
            this.cboAOT4.TabIndex = 62;
            this.cboAOT4.Tag = "4";
            this.cboAOT4.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // txtAO3
            // 
            this.txtAO3.Location = new System.Drawing.Point(310, 104);
            this.txtAO3.Name = "txtAO3";
            this.txtAO3.Size = new System.Drawing.Size(80, 23);
            this.txtAO3.TabIndex = 54;
            // 
            // cboAOT3
            // 
            this.cboAOT3.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT3.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT3.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT3.Items.Add("[0F] Digital Input");
            this.cboAOT3.Location = new System.Drawing.Point(61, 106);
            this.cboAOT3.Name = "cboAOT3";
            this.cboAOT3.Size = new System.Drawing.Size(118, 23);
            this.cboAOT3.TabIndex = 53;
            this.cboAOT3.Tag = "3";
            this.cboAOT3.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // txtAO2
            // 
            this.txtAO2.Location = new System.Drawing.Point(310, 79);
            this.txtAO2.Name = "txtAO2";
            this.txtAO2.Size = new System.Drawing.Size(80, 23);
            this.txtAO2.TabIndex = 45;
            // 
            // cboAOT2
            // 
            this.cboAOT2.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT2.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT2.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT2.Items.Add("[0F] Digital Input");
            this.cboAOT2.Location = new System.Drawing.Point(61, 81);
            this.cboAOT2.Name = "cboAOT2";
            this.cboAOT2.Size = new System.Drawing.Size(118, 23);
            this.cboAOT2.TabIndex = 44;
            this.cboAOT2.Tag = "2";
            this.cboAOT2.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // txtAO1
            // 
            this.txtAO1.Location = new System.Drawing.Point(310, 54);
            this.txtAO1.Name = "txtAO1";
            this.txtAO1.Size = new System.Drawing.Size(80, 23);
            this.txtAO1.TabIndex = 36;
            // 
            // cboAOT1
            // 
            this.cboAOT1.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT1.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT1.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT1.Items.Add("[0F] Digital Input");
            this.cboAOT1.Location = new System.Drawing.Point(61, 56);
            this.cboAOT1.Name = "cboAOT1";
            this.cboAOT1.Size = new System.Drawing.Size(118, 23);
            this.cboAOT1.TabIndex = 35;
            this.cboAOT1.Tag = "1";
            this.cboAOT1.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(843, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(61, 24);
            this.label16.Text = "Counter";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(765, 1);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 24);
            this.label12.Text = "Low Latch";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(690, 1);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(75, 24);
            this.label11.Text = "High Latch";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(621, 1);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 24);
            this.label10.Text = "DI Status";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(310, 2);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 24);
            this.label9.Text = "Output Value";
            // 
            // txtAO0
            // 
            this.txtAO0.Location = new System.Drawing.Point(310, 29);
            this.txtAO0.Name = "txtAO0";
            this.txtAO0.Size = new System.Drawing.Size(80, 23);
            this.txtAO0.TabIndex = 16;
            // 
            // cboAOT0
            // 
            this.cboAOT0.Items.Add("[00] 0 ~ 20 mA");
            this.cboAOT0.Items.Add("[01] 4 ~ 20 mA");
            this.cboAOT0.Items.Add("[02] 0 ~ 10 V");
            this.cboAOT0.Items.Add("[0F] Digital Input");
            this.cboAOT0.Location = new System.Drawing.Point(61, 31);
            this.cboAOT0.Name = "cboAOT0";
            this.cboAOT0.Size = new System.Drawing.Size(118, 23);
            this.cboAOT0.TabIndex = 15;
            this.cboAOT0.Tag = "0";
            this.cboAOT0.SelectedIndexChanged += new System.EventHandler(this.ChangeOutputMode);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 206);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 19);
            this.label8.Text = "CH:7";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 181);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 19);
            this.label7.Text = "CH:6";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 156);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 19);
            this.label6.Text = "CH:5";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 19);
            this.label5.Text = "CH:4";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 19);
            this.label4.Text = "CH:3";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 19);
            this.label3.Text = "CH:2";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 19);
            this.label2.Text = "CH:1";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 19);
            this.label1.Text = "CH:0";
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(1054, 502);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(1054, 502);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(1054, 502);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(1054, 502);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(1048, 482);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 574);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1083, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1083, 598);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAO);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUI6026";
            this.Text = "frmUI6026";
            this.Load += new System.EventHandler(this.frmUI6026_Load);
            this.Activated += new System.EventHandler(this.frmUI6026_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUI6026_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmUI6026_MouseMove);
            this.tabAO.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbAODI.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
