using System;
using LANNOTRA;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace LANNOTRA
{
    public partial class frmRU : Form
    {
	#region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRU));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.openFDlg = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer();
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.imgCPU = new System.Windows.Forms.ImageList();
            this.imgP4P8 = new System.Windows.Forms.ImageList();
            this.imgP1P2 = new System.Windows.Forms.ImageList();
            this.timer2 = new System.Windows.Forms.Timer();
            this.tbRU = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstConfigResult = new System.Windows.Forms.ListBox();
            this.tabAutoConfig = new System.Windows.Forms.TabControl();
            this.tbAotoConfig = new System.Windows.Forms.TabPage();
            this.panelScanned = new System.Windows.Forms.Panel();
            this.lbScanned = new System.Windows.Forms.Label();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnWriteTo87Pn = new System.Windows.Forms.Button();
            this.btnSetScanned = new System.Windows.Forms.Button();
            this.btnSaveConfig = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbAutoStatus = new System.Windows.Forms.Label();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.lbSlotAA = new System.Windows.Forms.Label();
            this.lbConfigIO = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lstConfigData = new System.Windows.Forms.ListBox();
            this.tbHelp = new System.Windows.Forms.TabPage();
            this.lbLevel = new System.Windows.Forms.Label();
            this.lbDes = new System.Windows.Forms.Label();
            this.cboError = new System.Windows.Forms.ComboBox();
            this.lbS = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.pbConfig = new System.Windows.Forms.ProgressBar();
            this.pUSBP1 = new System.Windows.Forms.PictureBox();
            this.panelTCP = new System.Windows.Forms.Panel();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lbGateway = new System.Windows.Forms.Label();
            this.lbMask = new System.Windows.Forms.Label();
            this.lbIP = new System.Windows.Forms.Label();
            this.pETPn = new System.Windows.Forms.PictureBox();
            this.pUSBP4 = new System.Windows.Forms.PictureBox();
            this.L7 = new System.Windows.Forms.PictureBox();
            this.pRUP4 = new System.Windows.Forms.PictureBox();
            this.L6 = new System.Windows.Forms.PictureBox();
            this.pRUP8 = new System.Windows.Forms.PictureBox();
            this.L5 = new System.Windows.Forms.PictureBox();
            this.pUSBP8 = new System.Windows.Forms.PictureBox();
            this.L4 = new System.Windows.Forms.PictureBox();
            this.pUSBP2 = new System.Windows.Forms.PictureBox();
            this.L3 = new System.Windows.Forms.PictureBox();
            this.pRUP2 = new System.Windows.Forms.PictureBox();
            this.L2 = new System.Windows.Forms.PictureBox();
            this.pRUP1 = new System.Windows.Forms.PictureBox();
            this.L1 = new System.Windows.Forms.PictureBox();
            this.p48H2 = new System.Windows.Forms.PictureBox();
            this.L0 = new System.Windows.Forms.PictureBox();
            this.p48H3 = new System.Windows.Forms.PictureBox();
            this.p48H4 = new System.Windows.Forms.PictureBox();
            this.p48H0 = new System.Windows.Forms.PictureBox();
            this.p48H5 = new System.Windows.Forms.PictureBox();
            this.dip128 = new System.Windows.Forms.Label();
            this.p48L0 = new System.Windows.Forms.PictureBox();
            this.dipBaud0 = new System.Windows.Forms.Label();
            this.p48H6 = new System.Windows.Forms.PictureBox();
            this.dipBaud1 = new System.Windows.Forms.Label();
            this.p48H7 = new System.Windows.Forms.PictureBox();
            this.dipBaud2 = new System.Windows.Forms.Label();
            this.p12L0 = new System.Windows.Forms.PictureBox();
            this.dipChecksum = new System.Windows.Forms.Label();
            this.p48H8 = new System.Windows.Forms.PictureBox();
            this.dipConfig = new System.Windows.Forms.Label();
            this.p48L1 = new System.Windows.Forms.PictureBox();
            this.p12H15 = new System.Windows.Forms.PictureBox();
            this.p48L2 = new System.Windows.Forms.PictureBox();
            this.p12L15 = new System.Windows.Forms.PictureBox();
            this.p48H9 = new System.Windows.Forms.PictureBox();
            this.p12H14 = new System.Windows.Forms.PictureBox();
            this.p48L3 = new System.Windows.Forms.PictureBox();
            this.p48L15 = new System.Windows.Forms.PictureBox();
            this.p48L4 = new System.Windows.Forms.PictureBox();
            this.p12H13 = new System.Windows.Forms.PictureBox();
            this.p48H10 = new System.Windows.Forms.PictureBox();
            this.p12L14 = new System.Windows.Forms.PictureBox();
            this.p48L5 = new System.Windows.Forms.PictureBox();
            this.p12H12 = new System.Windows.Forms.PictureBox();
            this.p48L6 = new System.Windows.Forms.PictureBox();
            this.p48H15 = new System.Windows.Forms.PictureBox();
            this.p48H11 = new System.Windows.Forms.PictureBox();
            this.p12H11 = new System.Windows.Forms.PictureBox();
            this.p48L7 = new System.Windows.Forms.PictureBox();
            this.p12L13 = new System.Windows.Forms.PictureBox();
            this.p48L8 = new System.Windows.Forms.PictureBox();
            this.p12H10 = new System.Windows.Forms.PictureBox();
            this.p12L1 = new System.Windows.Forms.PictureBox();
            this.p48L14 = new System.Windows.Forms.PictureBox();
            this.p48H12 = new System.Windows.Forms.PictureBox();
            this.p12H9 = new System.Windows.Forms.PictureBox();
            this.p12L2 = new System.Windows.Forms.PictureBox();
            this.p12L12 = new System.Windows.Forms.PictureBox();
            this.p48L9 = new System.Windows.Forms.PictureBox();
            this.p12H8 = new System.Windows.Forms.PictureBox();
            this.p12L3 = new System.Windows.Forms.PictureBox();
            this.p48H1 = new System.Windows.Forms.PictureBox();
            this.p12L4 = new System.Windows.Forms.PictureBox();
            this.p12H7 = new System.Windows.Forms.PictureBox();
            this.p48L10 = new System.Windows.Forms.PictureBox();
            this.p12L11 = new System.Windows.Forms.PictureBox();
            this.p12L5 = new System.Windows.Forms.PictureBox();
            this.p12H6 = new System.Windows.Forms.PictureBox();
            this.p48H13 = new System.Windows.Forms.PictureBox();
            this.p48L13 = new System.Windows.Forms.PictureBox();
            this.p12L6 = new System.Windows.Forms.PictureBox();
            this.p12H5 = new System.Windows.Forms.PictureBox();
            this.p48L11 = new System.Windows.Forms.PictureBox();
            this.p12L10 = new System.Windows.Forms.PictureBox();
            this.p12L7 = new System.Windows.Forms.PictureBox();
            this.p12H4 = new System.Windows.Forms.PictureBox();
            this.p12H0 = new System.Windows.Forms.PictureBox();
            this.p48H14 = new System.Windows.Forms.PictureBox();
            this.p12L8 = new System.Windows.Forms.PictureBox();
            this.p12H3 = new System.Windows.Forms.PictureBox();
            this.p12H1 = new System.Windows.Forms.PictureBox();
            this.p12L9 = new System.Windows.Forms.PictureBox();
            this.p48L12 = new System.Windows.Forms.PictureBox();
            this.p12H2 = new System.Windows.Forms.PictureBox();
            this.lbUSBConfig = new System.Windows.Forms.Label();
            this.ledConfig = new System.Windows.Forms.PictureBox();
            this.ledRdy = new System.Windows.Forms.PictureBox();
            this.ledPWD = new System.Windows.Forms.PictureBox();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbRU.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabAutoConfig.SuspendLayout();
            this.tbAotoConfig.SuspendLayout();
            this.panelScanned.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tbHelp.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.panelTCP.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 608);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(935, 24);
            this.statusBar.ParentChanged += new System.EventHandler(this.statusBar_ParentChanged);
            // 
            // openFDlg
            // 
            this.openFDlg.FileName = "openFileDialog1";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // imgCPU
            // 
            this.imgCPU.Images.Clear();
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imgCPU.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            // 
            // imgP4P8
            // 
            this.imgP4P8.Images.Clear();
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
            this.imgP4P8.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
            // 
            // imgP1P2
            // 
            this.imgP1P2.Images.Clear();
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource25"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource26"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource27"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource28"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource29"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource30"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource31"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource32"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource33"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource34"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource35"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource36"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource37"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource38"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource39"))));
            this.imgP1P2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource40"))));
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // tbRU
            // 
            this.tbRU.Controls.Add(this.tabPage1);
            this.tbRU.Controls.Add(this.tabPage2);
            this.tbRU.Location = new System.Drawing.Point(844, 421);
            this.tbRU.Name = "tbRU";
            this.tbRU.SelectedIndex = 0;
            this.tbRU.Size = new System.Drawing.Size(32, 95);
            this.tbRU.TabIndex = 93;
            this.tbRU.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(24, 66);
            this.tabPage1.Text = "System Informaton";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(425, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(262, 25);
            this.button1.TabIndex = 185;
            this.button1.Text = "Clear";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(24, 66);
            this.tabPage2.Text = "To Configure I/O";
            // 
            // lstConfigResult
            // 
            this.lstConfigResult.Location = new System.Drawing.Point(171, 395);
            this.lstConfigResult.Name = "lstConfigResult";
            this.lstConfigResult.Size = new System.Drawing.Size(758, 210);
            this.lstConfigResult.TabIndex = 96;
            // 
            // tabAutoConfig
            // 
            this.tabAutoConfig.Controls.Add(this.tbAotoConfig);
            this.tabAutoConfig.Controls.Add(this.tabPage3);
            this.tabAutoConfig.Controls.Add(this.tbHelp);
            this.tabAutoConfig.Controls.Add(this.tbEvent);
            this.tabAutoConfig.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.tabAutoConfig.Location = new System.Drawing.Point(170, 0);
            this.tabAutoConfig.Name = "tabAutoConfig";
            this.tabAutoConfig.SelectedIndex = 0;
            this.tabAutoConfig.Size = new System.Drawing.Size(759, 384);
            this.tabAutoConfig.TabIndex = 97;
            // 
            // tbAotoConfig
            // 
            this.tbAotoConfig.Controls.Add(this.panelScanned);
            this.tbAotoConfig.Controls.Add(this.btnLoad);
            this.tbAotoConfig.Controls.Add(this.btnWriteTo87Pn);
            this.tbAotoConfig.Controls.Add(this.btnSetScanned);
            this.tbAotoConfig.Controls.Add(this.btnSaveConfig);
            this.tbAotoConfig.Controls.Add(this.btnExit);
            this.tbAotoConfig.Controls.Add(this.lbAutoStatus);
            this.tbAotoConfig.Controls.Add(this.btnLoadConfig);
            this.tbAotoConfig.Controls.Add(this.lbSlotAA);
            this.tbAotoConfig.Controls.Add(this.lbConfigIO);
            this.tbAotoConfig.Location = new System.Drawing.Point(4, 27);
            this.tbAotoConfig.Name = "tbAotoConfig";
            this.tbAotoConfig.Size = new System.Drawing.Size(751, 353);
            this.tbAotoConfig.Text = "Auto Configuration";
            // 
            // panelScanned
            // 
            this.panelScanned.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelScanned.Controls.Add(this.lbScanned);
            this.panelScanned.Location = new System.Drawing.Point(627, 3);
            this.panelScanned.Name = "panelScanned";
            this.panelScanned.Size = new System.Drawing.Size(120, 346);
            // 
            // lbScanned
            // 
            this.lbScanned.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbScanned.Location = new System.Drawing.Point(2, 2);
            this.lbScanned.Name = "lbScanned";
            this.lbScanned.Size = new System.Drawing.Size(100, 21);
            this.lbScanned.Text = "Scanned I/O";
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(220, 325);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(147, 26);
            this.btnLoad.TabIndex = 64;
            this.btnLoad.Text = "Load Configurations";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnWriteTo87Pn
            // 
            this.btnWriteTo87Pn.Location = new System.Drawing.Point(496, 3);
            this.btnWriteTo87Pn.Name = "btnWriteTo87Pn";
            this.btnWriteTo87Pn.Size = new System.Drawing.Size(118, 26);
            this.btnWriteTo87Pn.TabIndex = 59;
            this.btnWriteTo87Pn.Text = "Write To 87PN";
            this.btnWriteTo87Pn.Click += new System.EventHandler(this.btnWriteTo87Pn_Click);
            // 
            // btnSetScanned
            // 
            this.btnSetScanned.Location = new System.Drawing.Point(373, 3);
            this.btnSetScanned.Name = "btnSetScanned";
            this.btnSetScanned.Size = new System.Drawing.Size(117, 26);
            this.btnSetScanned.TabIndex = 58;
            this.btnSetScanned.Text = "Set As Scanned";
            this.btnSetScanned.Click += new System.EventHandler(this.btnSetScanned_Click);
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.Location = new System.Drawing.Point(64, 324);
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(151, 25);
            this.btnSaveConfig.TabIndex = 57;
            this.btnSaveConfig.Text = "Save configurations";
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 325);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(56, 25);
            this.btnExit.TabIndex = 56;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbAutoStatus
            // 
            this.lbAutoStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbAutoStatus.Location = new System.Drawing.Point(196, 8);
            this.lbAutoStatus.Name = "lbAutoStatus";
            this.lbAutoStatus.Size = new System.Drawing.Size(197, 21);
            this.lbAutoStatus.Text = "Slot Configuration Status";
            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.Location = new System.Drawing.Point(373, 324);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(248, 25);
            this.btnLoadConfig.TabIndex = 23;
            this.btnLoadConfig.Text = "Load configurations and write to 87PN";
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // lbSlotAA
            // 
            this.lbSlotAA.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbSlotAA.Location = new System.Drawing.Point(112, 9);
            this.lbSlotAA.Name = "lbSlotAA";
            this.lbSlotAA.Size = new System.Drawing.Size(87, 21);
            this.lbSlotAA.Text = "Addr.[Hex]";
            // 
            // lbConfigIO
            // 
            this.lbConfigIO.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbConfigIO.Location = new System.Drawing.Point(3, 8);
            this.lbConfigIO.Name = "lbConfigIO";
            this.lbConfigIO.Size = new System.Drawing.Size(110, 21);
            this.lbConfigIO.Text = "Configured I/O";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lstConfigData);
            this.tabPage3.Location = new System.Drawing.Point(4, 27);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(751, 353);
            this.tabPage3.Text = "Configure Data";
            // 
            // lstConfigData
            // 
            this.lstConfigData.Location = new System.Drawing.Point(3, 4);
            this.lstConfigData.Name = "lstConfigData";
            this.lstConfigData.Size = new System.Drawing.Size(745, 338);
            this.lstConfigData.TabIndex = 93;
            // 
            // tbHelp
            // 
            this.tbHelp.Controls.Add(this.lbLevel);
            this.tbHelp.Controls.Add(this.lbDes);
            this.tbHelp.Controls.Add(this.cboError);
            this.tbHelp.Controls.Add(this.lbS);
            this.tbHelp.Controls.Add(this.label4);
            this.tbHelp.Controls.Add(this.label3);
            this.tbHelp.Controls.Add(this.label2);
            this.tbHelp.Controls.Add(this.label1);
            this.tbHelp.Location = new System.Drawing.Point(4, 27);
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Size = new System.Drawing.Size(751, 353);
            this.tbHelp.Text = "Error Code References";
            // 
            // lbLevel
            // 
            this.lbLevel.BackColor = System.Drawing.Color.White;
            this.lbLevel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbLevel.Location = new System.Drawing.Point(160, 72);
            this.lbLevel.Name = "lbLevel";
            this.lbLevel.Size = new System.Drawing.Size(582, 24);
            this.lbLevel.Text = "Description";
            // 
            // lbDes
            // 
            this.lbDes.BackColor = System.Drawing.Color.White;
            this.lbDes.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbDes.Location = new System.Drawing.Point(160, 39);
            this.lbDes.Name = "lbDes";
            this.lbDes.Size = new System.Drawing.Size(582, 24);
            this.lbDes.Text = "Description";
            // 
            // cboError
            // 
            this.cboError.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboError.Location = new System.Drawing.Point(160, 6);
            this.cboError.Name = "cboError";
            this.cboError.Size = new System.Drawing.Size(120, 26);
            this.cboError.TabIndex = 10;
            this.cboError.SelectedIndexChanged += new System.EventHandler(this.cboError_SelectedIndexChanged);
            // 
            // lbS
            // 
            this.lbS.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbS.Location = new System.Drawing.Point(20, 130);
            this.lbS.Multiline = true;
            this.lbS.Name = "lbS";
            this.lbS.Size = new System.Drawing.Size(722, 220);
            this.lbS.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(20, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 18);
            this.label4.Text = "Solution";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(20, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 18);
            this.label3.Text = "Serious Level";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(20, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 18);
            this.label2.Text = "Description";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(20, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 18);
            this.label1.Text = "Error Code";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 27);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(751, 353);
            this.tbEvent.Text = "Commands Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(387, 312);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(164, 25);
            this.ckLogOption.TabIndex = 120;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 312);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(213, 25);
            this.btnSaveEvent.TabIndex = 119;
            this.btnSaveEvent.Text = "Save To path\\Log_Report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(768, 306);
            this.lstEvent.TabIndex = 118;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(244, 312);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 25);
            this.btnClear.TabIndex = 117;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // pbConfig
            // 
            this.pbConfig.Location = new System.Drawing.Point(169, 384);
            this.pbConfig.Name = "pbConfig";
            this.pbConfig.Size = new System.Drawing.Size(760, 10);
            // 
            // pUSBP1
            // 
            this.pUSBP1.Image = ((System.Drawing.Image)(resources.GetObject("pUSBP1.Image")));
            this.pUSBP1.Location = new System.Drawing.Point(3, 3);
            this.pUSBP1.Name = "pUSBP1";
            this.pUSBP1.Size = new System.Drawing.Size(167, 593);
            this.pUSBP1.Visible = false;
            // 
            // panelTCP
            // 
            this.panelTCP.BackColor = System.Drawing.Color.Gray;
            this.panelTCP.Controls.Add(this.txtGateway);
            this.panelTCP.Controls.Add(this.txtMask);
            this.panelTCP.Controls.Add(this.txtIP);
            this.panelTCP.Controls.Add(this.lbGateway);
            this.panelTCP.Controls.Add(this.lbMask);
            this.panelTCP.Controls.Add(this.lbIP);
            this.panelTCP.Location = new System.Drawing.Point(3, 480);
            this.panelTCP.Name = "panelTCP";
            this.panelTCP.Size = new System.Drawing.Size(295, 118);
            this.panelTCP.Visible = false;
            // 
            // txtGateway
            // 
            this.txtGateway.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtGateway.Location = new System.Drawing.Point(101, 83);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(177, 26);
            this.txtGateway.TabIndex = 9;
            // 
            // txtMask
            // 
            this.txtMask.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtMask.Location = new System.Drawing.Point(101, 47);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(177, 26);
            this.txtMask.TabIndex = 8;
            // 
            // txtIP
            // 
            this.txtIP.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtIP.Location = new System.Drawing.Point(101, 10);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(177, 26);
            this.txtIP.TabIndex = 7;
            // 
            // lbGateway
            // 
            this.lbGateway.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbGateway.ForeColor = System.Drawing.Color.White;
            this.lbGateway.Location = new System.Drawing.Point(15, 86);
            this.lbGateway.Name = "lbGateway";
            this.lbGateway.Size = new System.Drawing.Size(75, 23);
            this.lbGateway.Text = "Gateway:";
            // 
            // lbMask
            // 
            this.lbMask.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbMask.ForeColor = System.Drawing.Color.White;
            this.lbMask.Location = new System.Drawing.Point(15, 53);
            this.lbMask.Name = "lbMask";
            this.lbMask.Size = new System.Drawing.Size(73, 20);
            this.lbMask.Text = "Mask:";
            // 
            // lbIP
            // 
            this.lbIP.BackColor = System.Drawing.Color.Gray;
            this.lbIP.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbIP.ForeColor = System.Drawing.Color.White;
            this.lbIP.Location = new System.Drawing.Point(15, 10);
            this.lbIP.Name = "lbIP";
            this.lbIP.Size = new System.Drawing.Size(76, 26);
            this.lbIP.Text = "IP:";
            // 
            // pETPn
            // 
            this.pETPn.Image = ((System.Drawing.Image)(resources.GetObject("pETPn.Image")));
            this.pETPn.Location = new System.Drawing.Point(2, 2);
            this.pETPn.Name = "pETPn";
            this.pETPn.Size = new System.Drawing.Size(297, 482);
            this.pETPn.Visible = false;
            // 
            // pUSBP4
            // 
            this.pUSBP4.Image = ((System.Drawing.Image)(resources.GetObject("pUSBP4.Image")));
            this.pUSBP4.Location = new System.Drawing.Point(0, 3);
            this.pUSBP4.Name = "pUSBP4";
            this.pUSBP4.Size = new System.Drawing.Size(167, 593);
            this.pUSBP4.Visible = false;
            // 
            // L7
            // 
            this.L7.BackColor = System.Drawing.Color.Transparent;
            this.L7.Location = new System.Drawing.Point(99, 480);
            this.L7.Name = "L7";
            this.L7.Size = new System.Drawing.Size(18, 18);
            this.L7.Visible = false;
            // 
            // pRUP4
            // 
            this.pRUP4.Image = ((System.Drawing.Image)(resources.GetObject("pRUP4.Image")));
            this.pRUP4.Location = new System.Drawing.Point(0, 2);
            this.pRUP4.Name = "pRUP4";
            this.pRUP4.Size = new System.Drawing.Size(167, 583);
            this.pRUP4.Visible = false;
            // 
            // L6
            // 
            this.L6.BackColor = System.Drawing.Color.Transparent;
            this.L6.Location = new System.Drawing.Point(99, 452);
            this.L6.Name = "L6";
            this.L6.Size = new System.Drawing.Size(18, 18);
            this.L6.Visible = false;
            // 
            // pRUP8
            // 
            this.pRUP8.Image = ((System.Drawing.Image)(resources.GetObject("pRUP8.Image")));
            this.pRUP8.Location = new System.Drawing.Point(0, 2);
            this.pRUP8.Name = "pRUP8";
            this.pRUP8.Size = new System.Drawing.Size(167, 583);
            this.pRUP8.Visible = false;
            // 
            // L5
            // 
            this.L5.BackColor = System.Drawing.Color.Transparent;
            this.L5.Location = new System.Drawing.Point(99, 426);
            this.L5.Name = "L5";
            this.L5.Size = new System.Drawing.Size(18, 18);
            this.L5.Visible = false;
            // 
            // pUSBP8
            // 
            this.pUSBP8.Image = ((System.Drawing.Image)(resources.GetObject("pUSBP8.Image")));
            this.pUSBP8.Location = new System.Drawing.Point(2, 2);
            this.pUSBP8.Name = "pUSBP8";
            this.pUSBP8.Size = new System.Drawing.Size(167, 593);
            this.pUSBP8.Visible = false;
            // 
            // L4
            // 
            this.L4.BackColor = System.Drawing.Color.Transparent;
            this.L4.Location = new System.Drawing.Point(99, 398);
            this.L4.Name = "L4";
            this.L4.Size = new System.Drawing.Size(18, 18);
            this.L4.Visible = false;
            // 
            // pUSBP2
            // 
            this.pUSBP2.Image = ((System.Drawing.Image)(resources.GetObject("pUSBP2.Image")));
            this.pUSBP2.Location = new System.Drawing.Point(1, 3);
            this.pUSBP2.Name = "pUSBP2";
            this.pUSBP2.Size = new System.Drawing.Size(167, 593);
            this.pUSBP2.Visible = false;
            // 
            // L3
            // 
            this.L3.BackColor = System.Drawing.Color.Transparent;
            this.L3.Location = new System.Drawing.Point(68, 480);
            this.L3.Name = "L3";
            this.L3.Size = new System.Drawing.Size(18, 18);
            this.L3.Visible = false;
            // 
            // pRUP2
            // 
            this.pRUP2.Image = ((System.Drawing.Image)(resources.GetObject("pRUP2.Image")));
            this.pRUP2.Location = new System.Drawing.Point(4, 3);
            this.pRUP2.Name = "pRUP2";
            this.pRUP2.Size = new System.Drawing.Size(167, 583);
            this.pRUP2.Visible = false;
            // 
            // L2
            // 
            this.L2.BackColor = System.Drawing.Color.Transparent;
            this.L2.Location = new System.Drawing.Point(68, 452);
            this.L2.Name = "L2";
            this.L2.Size = new System.Drawing.Size(18, 18);
            this.L2.Visible = false;
            // 
            // pRUP1
            // 
            this.pRUP1.Image = ((System.Drawing.Image)(resources.GetObject("pRUP1.Image")));
            this.pRUP1.Location = new System.Drawing.Point(1, 12);
            this.pRUP1.Name = "pRUP1";
            this.pRUP1.Size = new System.Drawing.Size(167, 583);
            this.pRUP1.Visible = false;
            // 
            // L1
            // 
            this.L1.BackColor = System.Drawing.Color.Transparent;
            this.L1.Location = new System.Drawing.Point(68, 427);
            this.L1.Name = "L1";
            this.L1.Size = new System.Drawing.Size(18, 18);
            this.L1.Visible = false;
            // 
            // p48H2
            // 
            this.p48H2.Image = ((System.Drawing.Image)(resources.GetObject("p48H2.Image")));
            this.p48H2.Location = new System.Drawing.Point(68, 79);
            this.p48H2.Name = "p48H2";
            this.p48H2.Size = new System.Drawing.Size(54, 55);
            this.p48H2.Visible = false;
            // 
            // L0
            // 
            this.L0.BackColor = System.Drawing.Color.Transparent;
            this.L0.Location = new System.Drawing.Point(68, 398);
            this.L0.Name = "L0";
            this.L0.Size = new System.Drawing.Size(18, 18);
            this.L0.Visible = false;
            // 
            // p48H3
            // 
            this.p48H3.Image = ((System.Drawing.Image)(resources.GetObject("p48H3.Image")));
            this.p48H3.Location = new System.Drawing.Point(68, 79);
            this.p48H3.Name = "p48H3";
            this.p48H3.Size = new System.Drawing.Size(54, 55);
            this.p48H3.Visible = false;
            // 
            // p48H4
            // 
            this.p48H4.Image = ((System.Drawing.Image)(resources.GetObject("p48H4.Image")));
            this.p48H4.Location = new System.Drawing.Point(68, 79);
            this.p48H4.Name = "p48H4";
            this.p48H4.Size = new System.Drawing.Size(54, 55);
            this.p48H4.Visible = false;
            // 
            // p48H0
            // 
            this.p48H0.Image = ((System.Drawing.Image)(resources.GetObject("p48H0.Image")));
            this.p48H0.Location = new System.Drawing.Point(68, 79);
            this.p48H0.Name = "p48H0";
            this.p48H0.Size = new System.Drawing.Size(54, 55);
            this.p48H0.Visible = false;
            // 
            // p48H5
            // 
            this.p48H5.Image = ((System.Drawing.Image)(resources.GetObject("p48H5.Image")));
            this.p48H5.Location = new System.Drawing.Point(68, 79);
            this.p48H5.Name = "p48H5";
            this.p48H5.Size = new System.Drawing.Size(54, 55);
            this.p48H5.Visible = false;
            // 
            // dip128
            // 
            this.dip128.BackColor = System.Drawing.Color.White;
            this.dip128.Location = new System.Drawing.Point(99, 342);
            this.dip128.Name = "dip128";
            this.dip128.Size = new System.Drawing.Size(12, 7);
            this.dip128.Visible = false;
            // 
            // p48L0
            // 
            this.p48L0.Image = ((System.Drawing.Image)(resources.GetObject("p48L0.Image")));
            this.p48L0.Location = new System.Drawing.Point(68, 138);
            this.p48L0.Name = "p48L0";
            this.p48L0.Size = new System.Drawing.Size(54, 55);
            this.p48L0.Visible = false;
            // 
            // dipBaud0
            // 
            this.dipBaud0.BackColor = System.Drawing.Color.White;
            this.dipBaud0.Location = new System.Drawing.Point(99, 313);
            this.dipBaud0.Name = "dipBaud0";
            this.dipBaud0.Size = new System.Drawing.Size(12, 7);
            this.dipBaud0.Visible = false;
            // 
            // p48H6
            // 
            this.p48H6.Image = ((System.Drawing.Image)(resources.GetObject("p48H6.Image")));
            this.p48H6.Location = new System.Drawing.Point(68, 79);
            this.p48H6.Name = "p48H6";
            this.p48H6.Size = new System.Drawing.Size(54, 55);
            this.p48H6.Visible = false;
            // 
            // dipBaud1
            // 
            this.dipBaud1.BackColor = System.Drawing.Color.White;
            this.dipBaud1.Location = new System.Drawing.Point(99, 299);
            this.dipBaud1.Name = "dipBaud1";
            this.dipBaud1.Size = new System.Drawing.Size(12, 7);
            this.dipBaud1.Visible = false;
            // 
            // p48H7
            // 
            this.p48H7.Image = ((System.Drawing.Image)(resources.GetObject("p48H7.Image")));
            this.p48H7.Location = new System.Drawing.Point(68, 79);
            this.p48H7.Name = "p48H7";
            this.p48H7.Size = new System.Drawing.Size(54, 55);
            this.p48H7.Visible = false;
            // 
            // dipBaud2
            // 
            this.dipBaud2.BackColor = System.Drawing.Color.White;
            this.dipBaud2.Location = new System.Drawing.Point(99, 286);
            this.dipBaud2.Name = "dipBaud2";
            this.dipBaud2.Size = new System.Drawing.Size(12, 7);
            this.dipBaud2.Visible = false;
            // 
            // p12L0
            // 
            this.p12L0.Image = ((System.Drawing.Image)(resources.GetObject("p12L0.Image")));
            this.p12L0.Location = new System.Drawing.Point(68, 138);
            this.p12L0.Name = "p12L0";
            this.p12L0.Size = new System.Drawing.Size(54, 55);
            this.p12L0.Visible = false;
            // 
            // dipChecksum
            // 
            this.dipChecksum.BackColor = System.Drawing.Color.White;
            this.dipChecksum.Location = new System.Drawing.Point(99, 271);
            this.dipChecksum.Name = "dipChecksum";
            this.dipChecksum.Size = new System.Drawing.Size(12, 7);
            this.dipChecksum.Visible = false;
            // 
            // p48H8
            // 
            this.p48H8.Image = ((System.Drawing.Image)(resources.GetObject("p48H8.Image")));
            this.p48H8.Location = new System.Drawing.Point(68, 79);
            this.p48H8.Name = "p48H8";
            this.p48H8.Size = new System.Drawing.Size(54, 55);
            this.p48H8.Visible = false;
            // 
            // dipConfig
            // 
            this.dipConfig.BackColor = System.Drawing.Color.White;
            this.dipConfig.Location = new System.Drawing.Point(113, 242);
            this.dipConfig.Name = "dipConfig";
            this.dipConfig.Size = new System.Drawing.Size(12, 7);
            this.dipConfig.Visible = false;
            // 
            // p48L1
            // 
            this.p48L1.Image = ((System.Drawing.Image)(resources.GetObject("p48L1.Image")));
            this.p48L1.Location = new System.Drawing.Point(68, 138);
            this.p48L1.Name = "p48L1";
            this.p48L1.Size = new System.Drawing.Size(54, 55);
            this.p48L1.Visible = false;
            // 
            // p12H15
            // 
            this.p12H15.Image = ((System.Drawing.Image)(resources.GetObject("p12H15.Image")));
            this.p12H15.Location = new System.Drawing.Point(68, 79);
            this.p12H15.Name = "p12H15";
            this.p12H15.Size = new System.Drawing.Size(54, 55);
            this.p12H15.Visible = false;
            // 
            // p48L2
            // 
            this.p48L2.Image = ((System.Drawing.Image)(resources.GetObject("p48L2.Image")));
            this.p48L2.Location = new System.Drawing.Point(68, 138);
            this.p48L2.Name = "p48L2";
            this.p48L2.Size = new System.Drawing.Size(54, 55);
            this.p48L2.Visible = false;
            // 
            // p12L15
            // 
            this.p12L15.Image = ((System.Drawing.Image)(resources.GetObject("p12L15.Image")));
            this.p12L15.Location = new System.Drawing.Point(68, 138);
            this.p12L15.Name = "p12L15";
            this.p12L15.Size = new System.Drawing.Size(54, 55);
            this.p12L15.Visible = false;
            // 
            // p48H9
            // 
            this.p48H9.Image = ((System.Drawing.Image)(resources.GetObject("p48H9.Image")));
            this.p48H9.Location = new System.Drawing.Point(68, 79);
            this.p48H9.Name = "p48H9";
            this.p48H9.Size = new System.Drawing.Size(54, 55);
            this.p48H9.Visible = false;
            // 
            // p12H14
            // 
            this.p12H14.Image = ((System.Drawing.Image)(resources.GetObject("p12H14.Image")));
            this.p12H14.Location = new System.Drawing.Point(68, 79);
            this.p12H14.Name = "p12H14";
            this.p12H14.Size = new System.Drawing.Size(54, 55);
            this.p12H14.Visible = false;
            // 
            // p48L3
            // 
            this.p48L3.Image = ((System.Drawing.Image)(resources.GetObject("p48L3.Image")));
            this.p48L3.Location = new System.Drawing.Point(68, 138);
            this.p48L3.Name = "p48L3";
            this.p48L3.Size = new System.Drawing.Size(54, 55);
            this.p48L3.Visible = false;
            // 
            // p48L15
            // 
            this.p48L15.Image = ((System.Drawing.Image)(resources.GetObject("p48L15.Image")));
            this.p48L15.Location = new System.Drawing.Point(68, 138);
            this.p48L15.Name = "p48L15";
            this.p48L15.Size = new System.Drawing.Size(54, 55);
            this.p48L15.Visible = false;
            // 
            // p48L4
            // 
            this.p48L4.Image = ((System.Drawing.Image)(resources.GetObject("p48L4.Image")));
            this.p48L4.Location = new System.Drawing.Point(68, 138);
            this.p48L4.Name = "p48L4";
            this.p48L4.Size = new System.Drawing.Size(54, 55);
            this.p48L4.Visible = false;
            // 
            // p12H13
            // 
            this.p12H13.Image = ((System.Drawing.Image)(resources.GetObject("p12H13.Image")));
            this.p12H13.Location = new System.Drawing.Point(68, 79);
            this.p12H13.Name = "p12H13";
            this.p12H13.Size = new System.Drawing.Size(54, 55);
            this.p12H13.Visible = false;
            // 
            // p48H10
            // 
            this.p48H10.Image = ((System.Drawing.Image)(resources.GetObject("p48H10.Image")));
            this.p48H10.Location = new System.Drawing.Point(68, 79);
            this.p48H10.Name = "p48H10";
            this.p48H10.Size = new System.Drawing.Size(54, 55);
            this.p48H10.Visible = false;
            // 
            // p12L14
            // 
            this.p12L14.Image = ((System.Drawing.Image)(resources.GetObject("p12L14.Image")));
            this.p12L14.Location = new System.Drawing.Point(68, 138);
            this.p12L14.Name = "p12L14";
            this.p12L14.Size = new System.Drawing.Size(54, 55);
            this.p12L14.Visible = false;
            // 
            // p48L5
            // 
            this.p48L5.Image = ((System.Drawing.Image)(resources.GetObject("p48L5.Image")));
            this.p48L5.Location = new System.Drawing.Point(68, 138);
            this.p48L5.Name = "p48L5";
            this.p48L5.Size = new System.Drawing.Size(54, 55);
            this.p48L5.Visible = false;
            // 
            // p12H12
            // 
            this.p12H12.Image = ((System.Drawing.Image)(resources.GetObject("p12H12.Image")));
            this.p12H12.Location = new System.Drawing.Point(68, 79);
            this.p12H12.Name = "p12H12";
            this.p12H12.Size = new System.Drawing.Size(54, 55);
            this.p12H12.Visible = false;
            // 
            // p48L6
            // 
            this.p48L6.Image = ((System.Drawing.Image)(resources.GetObject("p48L6.Image")));
            this.p48L6.Location = new System.Drawing.Point(68, 138);
            this.p48L6.Name = "p48L6";
            this.p48L6.Size = new System.Drawing.Size(54, 55);
            this.p48L6.Visible = false;
            // 
            // p48H15
            // 
            this.p48H15.Image = ((System.Drawing.Image)(resources.GetObject("p48H15.Image")));
            this.p48H15.Location = new System.Drawing.Point(68, 79);
            this.p48H15.Name = "p48H15";
            this.p48H15.Size = new System.Drawing.Size(54, 55);
            this.p48H15.Visible = false;
            // 
            // p48H11
            // 
            this.p48H11.Image = ((System.Drawing.Image)(resources.GetObject("p48H11.Image")));
            this.p48H11.Location = new System.Drawing.Point(68, 79);
            this.p48H11.Name = "p48H11";
            this.p48H11.Size = new System.Drawing.Size(54, 55);
            this.p48H11.Visible = false;
            // 
            // p12H11
            // 
            this.p12H11.Image = ((System.Drawing.Image)(resources.GetObject("p12H11.Image")));
            this.p12H11.Location = new System.Drawing.Point(68, 79);
            this.p12H11.Name = "p12H11";
            this.p12H11.Size = new System.Drawing.Size(54, 55);
            this.p12H11.Visible = false;
            // 
            // p48L7
            // 
            this.p48L7.Image = ((System.Drawing.Image)(resources.GetObject("p48L7.Image")));
            this.p48L7.Location = new System.Drawing.Point(68, 138);
            this.p48L7.Name = "p48L7";
            this.p48L7.Size = new System.Drawing.Size(54, 55);
            this.p48L7.Visible = false;
            // 
            // p12L13
            // 
            this.p12L13.Image = ((System.Drawing.Image)(resources.GetObject("p12L13.Image")));
            this.p12L13.Location = new System.Drawing.Point(68, 138);
            this.p12L13.Name = "p12L13";
            this.p12L13.Size = new System.Drawing.Size(54, 55);
            this.p12L13.Visible = false;
            // 
            // p48L8
            // 
            this.p48L8.Image = ((System.Drawing.Image)(resources.GetObject("p48L8.Image")));
            this.p48L8.Location = new System.Drawing.Point(68, 138);
            this.p48L8.Name = "p48L8";
            this.p48L8.Size = new System.Drawing.Size(54, 55);
            this.p48L8.Visible = false;
            // 
            // p12H10
            // 
            this.p12H10.Image = ((System.Drawing.Image)(resources.GetObject("p12H10.Image")));
            this.p12H10.Location = new System.Drawing.Point(68, 79);
            this.p12H10.Name = "p12H10";
            this.p12H10.Size = new System.Drawing.Size(54, 55);
            this.p12H10.Visible = false;
            // 
            // p12L1
            // 
            this.p12L1.Image = ((System.Drawing.Image)(resources.GetObject("p12L1.Image")));
            this.p12L1.Location = new System.Drawing.Point(68, 138);
            this.p12L1.Name = "p12L1";
            this.p12L1.Size = new System.Drawing.Size(54, 55);
            this.p12L1.Visible = false;
            // 
            // p48L14
            // 
            this.p48L14.Image = ((System.Drawing.Image)(resources.GetObject("p48L14.Image")));
            this.p48L14.Location = new System.Drawing.Point(68, 138);
            this.p48L14.Name = "p48L14";
            this.p48L14.Size = new System.Drawing.Size(54, 55);
            this.p48L14.Visible = false;
            // 
            // p48H12
            // 
            this.p48H12.Image = ((System.Drawing.Image)(resources.GetObject("p48H12.Image")));
            this.p48H12.Location = new System.Drawing.Point(68, 79);
            this.p48H12.Name = "p48H12";
            this.p48H12.Size = new System.Drawing.Size(54, 55);
            this.p48H12.Visible = false;
            // 
            // p12H9
            // 
            this.p12H9.Image = ((System.Drawing.Image)(resources.GetObject("p12H9.Image")));
            this.p12H9.Location = new System.Drawing.Point(68, 79);
            this.p12H9.Name = "p12H9";
            this.p12H9.Size = new System.Drawing.Size(54, 55);
            this.p12H9.Visible = false;
            // 
            // p12L2
            // 
            this.p12L2.Image = ((System.Drawing.Image)(resources.GetObject("p12L2.Image")));
            this.p12L2.Location = new System.Drawing.Point(68, 138);
            this.p12L2.Name = "p12L2";
            this.p12L2.Size = new System.Drawing.Size(54, 55);
            this.p12L2.Visible = false;
            // 
            // p12L12
            // 
            this.p12L12.Image = ((System.Drawing.Image)(resources.GetObject("p12L12.Image")));
            this.p12L12.Location = new System.Drawing.Point(68, 138);
            this.p12L12.Name = "p12L12";
            this.p12L12.Size = new System.Drawing.Size(54, 55);
            this.p12L12.Visible = false;
            // 
            // p48L9
            // 
            this.p48L9.Image = ((System.Drawing.Image)(resources.GetObject("p48L9.Image")));
            this.p48L9.Location = new System.Drawing.Point(68, 138);
            this.p48L9.Name = "p48L9";
            this.p48L9.Size = new System.Drawing.Size(54, 55);
            this.p48L9.Visible = false;
            // 
            // p12H8
            // 
            this.p12H8.Image = ((System.Drawing.Image)(resources.GetObject("p12H8.Image")));
            this.p12H8.Location = new System.Drawing.Point(68, 79);
            this.p12H8.Name = "p12H8";
            this.p12H8.Size = new System.Drawing.Size(54, 55);
            this.p12H8.Visible = false;
            // 
            // p12L3
            // 
            this.p12L3.Image = ((System.Drawing.Image)(resources.GetObject("p12L3.Image")));
            this.p12L3.Location = new System.Drawing.Point(68, 138);
            this.p12L3.Name = "p12L3";
            this.p12L3.Size = new System.Drawing.Size(54, 55);
            this.p12L3.Visible = false;
            // 
            // p48H1
            // 
            this.p48H1.Image = ((System.Drawing.Image)(resources.GetObject("p48H1.Image")));
            this.p48H1.Location = new System.Drawing.Point(68, 79);
            this.p48H1.Name = "p48H1";
            this.p48H1.Size = new System.Drawing.Size(54, 55);
            this.p48H1.Visible = false;
            // 
            // p12L4
            // 
            this.p12L4.Image = ((System.Drawing.Image)(resources.GetObject("p12L4.Image")));
            this.p12L4.Location = new System.Drawing.Point(68, 138);
            this.p12L4.Name = "p12L4";
            this.p12L4.Size = new System.Drawing.Size(54, 55);
            this.p12L4.Visible = false;
            // 
            // p12H7
            // 
            this.p12H7.Image = ((System.Drawing.Image)(resources.GetObject("p12H7.Image")));
            this.p12H7.Location = new System.Drawing.Point(68, 79);
            this.p12H7.Name = "p12H7";
            this.p12H7.Size = new System.Drawing.Size(54, 55);
            this.p12H7.Visible = false;
            // 
            // p48L10
            // 
            this.p48L10.Image = ((System.Drawing.Image)(resources.GetObject("p48L10.Image")));
            this.p48L10.Location = new System.Drawing.Point(68, 138);
            this.p48L10.Name = "p48L10";
            this.p48L10.Size = new System.Drawing.Size(54, 55);
            this.p48L10.Visible = false;
            // 
            // p12L11
            // 
            this.p12L11.Image = ((System.Drawing.Image)(resources.GetObject("p12L11.Image")));
            this.p12L11.Location = new System.Drawing.Point(68, 138);
            this.p12L11.Name = "p12L11";
            this.p12L11.Size = new System.Drawing.Size(54, 55);
            this.p12L11.Visible = false;
            // 
            // p12L5
            // 
            this.p12L5.Image = ((System.Drawing.Image)(resources.GetObject("p12L5.Image")));
            this.p12L5.Location = new System.Drawing.Point(68, 138);
            this.p12L5.Name = "p12L5";
            this.p12L5.Size = new System.Drawing.Size(54, 55);
            this.p12L5.Visible = false;
            // 
            // p12H6
            // 
            this.p12H6.Image = ((System.Drawing.Image)(resources.GetObject("p12H6.Image")));
            this.p12H6.Location = new System.Drawing.Point(68, 79);
            this.p12H6.Name = "p12H6";
            this.p12H6.Size = new System.Drawing.Size(54, 55);
            this.p12H6.Visible = false;
            // 
            // p48H13
            // 
            this.p48H13.Image = ((System.Drawing.Image)(resources.GetObject("p48H13.Image")));
            this.p48H13.Location = new System.Drawing.Point(68, 79);
            this.p48H13.Name = "p48H13";
            this.p48H13.Size = new System.Drawing.Size(54, 55);
            this.p48H13.Visible = false;
            // 
            // p48L13
            // 
            this.p48L13.Image = ((System.Drawing.Image)(resources.GetObject("p48L13.Image")));
            this.p48L13.Location = new System.Drawing.Point(68, 138);
            this.p48L13.Name = "p48L13";
            this.p48L13.Size = new System.Drawing.Size(54, 55);
            this.p48L13.Visible = false;
            // 
            // p12L6
            // 
            this.p12L6.Image = ((System.Drawing.Image)(resources.GetObject("p12L6.Image")));
            this.p12L6.Location = new System.Drawing.Point(68, 138);
            this.p12L6.Name = "p12L6";
            this.p12L6.Size = new System.Drawing.Size(54, 55);
            this.p12L6.Visible = false;
            // 
            // p12H5
            // 
            this.p12H5.Image = ((System.Drawing.Image)(resources.GetObject("p12H5.Image")));
            this.p12H5.Location = new System.Drawing.Point(68, 79);
            this.p12H5.Name = "p12H5";
            this.p12H5.Size = new System.Drawing.Size(54, 55);
            this.p12H5.Visible = false;
            // 
            // p48L11
            // 
            this.p48L11.Image = ((System.Drawing.Image)(resources.GetObject("p48L11.Image")));
            this.p48L11.Location = new System.Drawing.Point(68, 138);
            this.p48L11.Name = "p48L11";
            this.p48L11.Size = new System.Drawing.Size(54, 55);
            this.p48L11.Visible = false;
            // 
            // p12L10
            // 
            this.p12L10.Image = ((System.Drawing.Image)(resources.GetObject("p12L10.Image")));
            this.p12L10.Location = new System.Drawing.Point(68, 138);
            this.p12L10.Name = "p12L10";
            this.p12L10.Size = new System.Drawing.Size(54, 55);
            this.p12L10.Visible = false;
            // 
            // p12L7
            // 
            this.p12L7.Image = ((System.Drawing.Image)(resources.GetObject("p12L7.Image")));
            this.p12L7.Location = new System.Drawing.Point(68, 138);
            this.p12L7.Name = "p12L7";
            this.p12L7.Size = new System.Drawing.Size(54, 55);
            this.p12L7.Visible = false;
            // 
            // p12H4
            // 
            this.p12H4.Image = ((System.Drawing.Image)(resources.GetObject("p12H4.Image")));
            this.p12H4.Location = new System.Drawing.Point(68, 79);
            this.p12H4.Name = "p12H4";
            this.p12H4.Size = new System.Drawing.Size(54, 55);
            this.p12H4.Visible = false;
            // 
            // p12H0
            // 
            this.p12H0.Image = ((System.Drawing.Image)(resources.GetObject("p12H0.Image")));
            this.p12H0.Location = new System.Drawing.Point(68, 79);
            this.p12H0.Name = "p12H0";
            this.p12H0.Size = new System.Drawing.Size(54, 55);
            this.p12H0.Visible = false;
            // 
            // p48H14
            // 
            this.p48H14.Image = ((System.Drawing.Image)(resources.GetObject("p48H14.Image")));
            this.p48H14.Location = new System.Drawing.Point(68, 79);
            this.p48H14.Name = "p48H14";
            this.p48H14.Size = new System.Drawing.Size(54, 55);
            this.p48H14.Visible = false;
            // 
            // p12L8
            // 
            this.p12L8.Image = ((System.Drawing.Image)(resources.GetObject("p12L8.Image")));
            this.p12L8.Location = new System.Drawing.Point(68, 138);
            this.p12L8.Name = "p12L8";
            this.p12L8.Size = new System.Drawing.Size(54, 55);
            this.p12L8.Visible = false;
            // 
            // p12H3
            // 
            this.p12H3.Image = ((System.Drawing.Image)(resources.GetObject("p12H3.Image")));
            this.p12H3.Location = new System.Drawing.Point(68, 79);
            this.p12H3.Name = "p12H3";
            this.p12H3.Size = new System.Drawing.Size(54, 55);
            this.p12H3.Visible = false;
            // 
            // p12H1
            // 
            this.p12H1.Image = ((System.Drawing.Image)(resources.GetObject("p12H1.Image")));
            this.p12H1.Location = new System.Drawing.Point(68, 79);
            this.p12H1.Name = "p12H1";
            this.p12H1.Size = new System.Drawing.Size(54, 55);
            this.p12H1.Visible = false;
            // 
            // p12L9
            // 
            this.p12L9.Image = ((System.Drawing.Image)(resources.GetObject("p12L9.Image")));
            this.p12L9.Location = new System.Drawing.Point(68, 138);
            this.p12L9.Name = "p12L9";
            this.p12L9.Size = new System.Drawing.Size(54, 55);
            this.p12L9.Visible = false;
            // 
            // p48L12
            // 
            this.p48L12.Image = ((System.Drawing.Image)(resources.GetObject("p48L12.Image")));
            this.p48L12.Location = new System.Drawing.Point(68, 138);
            this.p48L12.Name = "p48L12";
            this.p48L12.Size = new System.Drawing.Size(54, 55);
            this.p48L12.Visible = false;
            // 
            // p12H2
            // 
            this.p12H2.Image = ((System.Drawing.Image)(resources.GetObject("p12H2.Image")));
            this.p12H2.Location = new System.Drawing.Point(68, 79);
            this.p12H2.Name = "p12H2";
            this.p12H2.Size = new System.Drawing.Size(54, 55);
            this.p12H2.Visible = false;
            // 
            // lbUSBConfig
            // 
            this.lbUSBConfig.BackColor = System.Drawing.Color.White;
            this.lbUSBConfig.Location = new System.Drawing.Point(103, 63);
            this.lbUSBConfig.Name = "lbUSBConfig";
            this.lbUSBConfig.Size = new System.Drawing.Size(22, 21);
            this.lbUSBConfig.Visible = false;
            // 
            // ledConfig
            // 
            this.ledConfig.BackColor = System.Drawing.Color.Transparent;
            this.ledConfig.Location = new System.Drawing.Point(105, 41);
            this.ledConfig.Name = "ledConfig";
            this.ledConfig.Size = new System.Drawing.Size(18, 18);
            // 
            // ledRdy
            // 
            this.ledRdy.BackColor = System.Drawing.Color.Transparent;
            this.ledRdy.Location = new System.Drawing.Point(76, 41);
            this.ledRdy.Name = "ledRdy";
            this.ledRdy.Size = new System.Drawing.Size(18, 18);
            // 
            // ledPWD
            // 
            this.ledPWD.BackColor = System.Drawing.Color.Transparent;
            this.ledPWD.Location = new System.Drawing.Point(48, 41);
            this.ledPWD.Name = "ledPWD";
            this.ledPWD.Size = new System.Drawing.Size(18, 18);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmRU
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(935, 632);
            this.Controls.Add(this.lbUSBConfig);
            this.Controls.Add(this.ledConfig);
            this.Controls.Add(this.ledRdy);
            this.Controls.Add(this.tbRU);
            this.Controls.Add(this.ledPWD);
            this.Controls.Add(this.pUSBP4);
            this.Controls.Add(this.L7);
            this.Controls.Add(this.pRUP4);
            this.Controls.Add(this.L6);
            this.Controls.Add(this.pRUP8);
            this.Controls.Add(this.L5);
            this.Controls.Add(this.pUSBP8);
            this.Controls.Add(this.L4);
            this.Controls.Add(this.pUSBP2);
            this.Controls.Add(this.L3);
            this.Controls.Add(this.pRUP2);
            this.Controls.Add(this.L2);
            this.Controls.Add(this.pRUP1);
            this.Controls.Add(this.L1);
            this.Controls.Add(this.p48H2);
            this.Controls.Add(this.L0);
            this.Controls.Add(this.p48H3);
            this.Controls.Add(this.p48H4);
            this.Controls.Add(this.p48H0);
            this.Controls.Add(this.p48H5);
            this.Controls.Add(this.dip128);
            this.Controls.Add(this.p48L0);
            this.Controls.Add(this.dipBaud0);
            this.Controls.Add(this.p48H6);
            this.Controls.Add(this.dipBaud1);
            this.Controls.Add(this.p48H7);
            this.Controls.Add(this.dipBaud2);
            this.Controls.Add(this.p12L0);
            this.Controls.Add(this.dipChecksum);
            this.Controls.Add(this.p48H8);
            this.Controls.Add(this.dipConfig);
            this.Controls.Add(this.p48L1);
            this.Controls.Add(this.p12H15);
            this.Controls.Add(this.p48L2);
            this.Controls.Add(this.p12L15);
            this.Controls.Add(this.p48H9);
            this.Controls.Add(this.p12H14);
            this.Controls.Add(this.p48L3);
            this.Controls.Add(this.p48L15);
            this.Controls.Add(this.p48L4);
            this.Controls.Add(this.p12H13);
            this.Controls.Add(this.p48H10);
            this.Controls.Add(this.p12L14);
            this.Controls.Add(this.p48L5);
            this.Controls.Add(this.p12H12);
            this.Controls.Add(this.p48L6);
            this.Controls.Add(this.p48H15);
            this.Controls.Add(this.p48H11);
            this.Controls.Add(this.p12H11);
            this.Controls.Add(this.p48L7);
            this.Controls.Add(this.p12L13);
            this.Controls.Add(this.p48L8);
            this.Controls.Add(this.p12H10);
            this.Controls.Add(this.p12L1);
            this.Controls.Add(this.p48L14);
            this.Controls.Add(this.p48H12);
            this.Controls.Add(this.p12H9);
            this.Controls.Add(this.p12L2);
            this.Controls.Add(this.p12L12);
            this.Controls.Add(this.p48L9);
            this.Controls.Add(this.p12H8);
            this.Controls.Add(this.p12L3);
            this.Controls.Add(this.p48H1);
            this.Controls.Add(this.p12L4);
            this.Controls.Add(this.p12H7);
            this.Controls.Add(this.p48L10);
            this.Controls.Add(this.p12L11);
            this.Controls.Add(this.p12L5);
            this.Controls.Add(this.p12H6);
            this.Controls.Add(this.p48H13);
            this.Controls.Add(this.p48L13);
            this.Controls.Add(this.p12L6);
            this.Controls.Add(this.p12H5);
            this.Controls.Add(this.p48L11);
            this.Controls.Add(this.p12L10);
            this.Controls.Add(this.p12L7);
            this.Controls.Add(this.p12H4);
            this.Controls.Add(this.p12H0);
            this.Controls.Add(this.p48H14);
            this.Controls.Add(this.p12L8);
            this.Controls.Add(this.p12H3);
            this.Controls.Add(this.p12H1);
            this.Controls.Add(this.p12L9);
            this.Controls.Add(this.p48L12);
            this.Controls.Add(this.p12H2);
            this.Controls.Add(this.lstConfigResult);
            this.Controls.Add(this.tabAutoConfig);
            this.Controls.Add(this.pbConfig);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.pETPn);
            this.Controls.Add(this.panelTCP);
            this.Controls.Add(this.pUSBP1);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRU";
            this.Text = "frmRU";
            this.Load += new System.EventHandler(this.frmRU_Load);
            this.Activated += new System.EventHandler(this.frmRU_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRU_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRU_MouseMove);
            this.tbRU.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabAutoConfig.ResumeLayout(false);
            this.tbAotoConfig.ResumeLayout(false);
            this.panelScanned.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tbHelp.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.panelTCP.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
