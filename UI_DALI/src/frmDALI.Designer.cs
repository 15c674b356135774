namespace LANNOTRA
{
    partial class frmDALI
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
            this.tabDALI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tView = new System.Windows.Forms.TreeView();
            this.btnAllocate = new System.Windows.Forms.Button();
            this.btnAllocateNoAddress = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tvGroup = new System.Windows.Forms.TreeView();
            this.tbDali = new System.Windows.Forms.TabControl();
            this.tabDali_Addr = new System.Windows.Forms.TabPage();
            this.btnRemoveFromGroup = new System.Windows.Forms.Button();
            this.cboAddInGroup = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAddtoGroup = new System.Windows.Forms.Button();
            this.cboOldAddr = new System.Windows.Forms.ComboBox();
            this.btnRemoveAddr = new System.Windows.Forms.Button();
            this.lbUpdateAddr = new System.Windows.Forms.Label();
            this.btnAllocateNew = new System.Windows.Forms.Button();
            this.lbOldAddr = new System.Windows.Forms.Label();
            this.lbDALIAddr = new System.Windows.Forms.Label();
            this.cboDALIAddr = new System.Windows.Forms.ComboBox();
            this.btnChangeAddr = new System.Windows.Forms.Button();
            this.tabDali_Lamp = new System.Windows.Forms.TabPage();
            this.btnDALIToFile = new System.Windows.Forms.Button();
            this.cboScene = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnRemoveScene = new System.Windows.Forms.Button();
            this.lstScene = new System.Windows.Forms.ListBox();
            this.btnSaveSecene = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.btnLampOutput = new System.Windows.Forms.Button();
            this.txtLampOutput = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnLampControl = new System.Windows.Forms.Button();
            this.cboLampOperation = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btnUpdateLampConfig = new System.Windows.Forms.Button();
            this.txtFadeRate = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtFadeTime = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lbLampStatus = new System.Windows.Forms.Label();
            this.txtFailureLevel = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPowerONLevel = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtMinLevel = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMaxLevel = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCurrentLevel = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboLampOption = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboLampGroup = new System.Windows.Forms.ComboBox();
            this.lbLampGroup = new System.Windows.Forms.Label();
            this.tab_Dali_Cmd = new System.Windows.Forms.TabPage();
            this.ckTwice = new System.Windows.Forms.CheckBox();
            this.cboCmdSecene = new System.Windows.Forms.ComboBox();
            this.lbCmdSecene = new System.Windows.Forms.Label();
            this.txtDALICmd = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDTR = new System.Windows.Forms.TextBox();
            this.lbDTR = new System.Windows.Forms.Label();
            this.btnDTR = new System.Windows.Forms.Button();
            this.lbDALIStatus = new System.Windows.Forms.Label();
            this.cboDALICmdOption = new System.Windows.Forms.ComboBox();
            this.lbDALICmdOption = new System.Windows.Forms.Label();
            this.cboGroup = new System.Windows.Forms.ComboBox();
            this.lbGroup = new System.Windows.Forms.Label();
            this.btnSendDaliCmd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboDALICmdList = new System.Windows.Forms.ComboBox();
            this.tbLampTest = new System.Windows.Forms.TabPage();
            this.btnTestScene = new System.Windows.Forms.Button();
            this.btnTestLampLevel = new System.Windows.Forms.Button();
            this.btnTestLampOp = new System.Windows.Forms.Button();
            this.txtSLevel = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.btnSet0 = new System.Windows.Forms.Button();
            this.txtA = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.lbTestStatus = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.txtSS = new System.Windows.Forms.TextBox();
            this.txtLL = new System.Windows.Forms.TextBox();
            this.txtAddCode = new System.Windows.Forms.TextBox();
            this.lbCode = new System.Windows.Forms.Label();
            this.txtG = new System.Windows.Forms.TextBox();
            this.txtAddOptionStr = new System.Windows.Forms.TextBox();
            this.txtCmm = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.lstCmdList = new System.Windows.Forms.ListBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtLR = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtFR = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtFT = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtFL = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtPwL = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtMinL = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtMaxL = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.lbAddOp = new System.Windows.Forms.Label();
            this.lbAG = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.timerUpdate = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabDALI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tbDali.SuspendLayout();
            this.tabDali_Addr.SuspendLayout();
            this.tabDali_Lamp.SuspendLayout();
            this.tab_Dali_Cmd.SuspendLayout();
            this.tbLampTest.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDALI
            // 
            this.tabDALI.Controls.Add(this.tbConfiguration);
            this.tabDALI.Controls.Add(this.tbAI);
            this.tabDALI.Controls.Add(this.tbEvent);
            this.tabDALI.Controls.Add(this.tbSummary);
            this.tabDALI.Controls.Add(this.tbAbout);
            this.tabDALI.Location = new System.Drawing.Point(9, 3);
            this.tabDALI.Name = "tabDALI";
            this.tabDALI.SelectedIndex = 0;
            this.tabDALI.Size = new System.Drawing.Size(1081, 408);
            this.tabDALI.TabIndex = 60;
            this.tabDALI.SelectedIndexChanged += new System.EventHandler(this.tabDALI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(1073, 379);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.btnSetting.Location = new System.Drawing.Point(650, 311);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(234, 27);
            this.btnSetting.TabIndex = 106;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.tabControl2);
            this.tbAI.Controls.Add(this.tbDali);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(1073, 379);
            this.tbAI.Text = "DALI";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Location = new System.Drawing.Point(3, 3);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(185, 346);
            this.tabControl2.TabIndex = 10;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tView);
            this.tabPage4.Controls.Add(this.btnAllocate);
            this.tabPage4.Controls.Add(this.btnAllocateNoAddress);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(177, 317);
            this.tabPage4.Text = "Address View";
            // 
            // tView
            // 
            this.tView.Location = new System.Drawing.Point(3, 3);
            this.tView.Name = "tView";
            this.tView.Size = new System.Drawing.Size(178, 251);
            this.tView.TabIndex = 2;
            this.tView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tView_AfterSelect);
            // 
            // btnAllocate
            // 
            this.btnAllocate.Location = new System.Drawing.Point(3, 260);
            this.btnAllocate.Name = "btnAllocate";
            this.btnAllocate.Size = new System.Drawing.Size(178, 23);
            this.btnAllocate.TabIndex = 0;
            this.btnAllocate.Text = "Allocate All Gears";
            this.btnAllocate.Click += new System.EventHandler(this.btnAllocate_Click);
            // 
            // btnAllocateNoAddress
            // 
            this.btnAllocateNoAddress.Location = new System.Drawing.Point(3, 289);
            this.btnAllocateNoAddress.Name = "btnAllocateNoAddress";
            this.btnAllocateNoAddress.Size = new System.Drawing.Size(178, 23);
            this.btnAllocateNoAddress.TabIndex = 7;
            this.btnAllocateNoAddress.Text = "Allocate unknown gears";
            this.btnAllocateNoAddress.Click += new System.EventHandler(this.btnAllocateNoAddress_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.tvGroup);
            this.tabPage5.Location = new System.Drawing.Point(4, 25);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(177, 317);
            this.tabPage5.Text = "Group View";
            // 
            // tvGroup
            // 
            this.tvGroup.Location = new System.Drawing.Point(3, 3);
            this.tvGroup.Name = "tvGroup";
            this.tvGroup.Size = new System.Drawing.Size(170, 311);
            this.tvGroup.TabIndex = 3;
            // 
            // tbDali
            // 
            this.tbDali.Controls.Add(this.tabDali_Addr);
            this.tbDali.Controls.Add(this.tabDali_Lamp);
            this.tbDali.Controls.Add(this.tab_Dali_Cmd);
            this.tbDali.Controls.Add(this.tbLampTest);
            this.tbDali.Location = new System.Drawing.Point(194, 6);
            this.tbDali.Name = "tbDali";
            this.tbDali.SelectedIndex = 0;
            this.tbDali.Size = new System.Drawing.Size(876, 347);
            this.tbDali.TabIndex = 9;
            this.tbDali.SelectedIndexChanged += new System.EventHandler(this.tbDali_SelectedIndexChanged);
            // 
            // tabDali_Addr
            // 
            this.tabDali_Addr.Controls.Add(this.btnRemoveFromGroup);
            this.tabDali_Addr.Controls.Add(this.cboAddInGroup);
            this.tabDali_Addr.Controls.Add(this.label2);
            this.tabDali_Addr.Controls.Add(this.btnAddtoGroup);
            this.tabDali_Addr.Controls.Add(this.cboOldAddr);
            this.tabDali_Addr.Controls.Add(this.btnRemoveAddr);
            this.tabDali_Addr.Controls.Add(this.lbUpdateAddr);
            this.tabDali_Addr.Controls.Add(this.btnAllocateNew);
            this.tabDali_Addr.Controls.Add(this.lbOldAddr);
            this.tabDali_Addr.Controls.Add(this.lbDALIAddr);
            this.tabDali_Addr.Controls.Add(this.cboDALIAddr);
            this.tabDali_Addr.Controls.Add(this.btnChangeAddr);
            this.tabDali_Addr.Location = new System.Drawing.Point(4, 25);
            this.tabDali_Addr.Name = "tabDali_Addr";
            this.tabDali_Addr.Size = new System.Drawing.Size(868, 318);
            this.tabDali_Addr.Text = "Address Setting";
            // 
            // btnRemoveFromGroup
            // 
            this.btnRemoveFromGroup.Location = new System.Drawing.Point(424, 39);
            this.btnRemoveFromGroup.Name = "btnRemoveFromGroup";
            this.btnRemoveFromGroup.Size = new System.Drawing.Size(148, 23);
            this.btnRemoveFromGroup.TabIndex = 30;
            this.btnRemoveFromGroup.Text = "Remove Group";
            this.btnRemoveFromGroup.Click += new System.EventHandler(this.btnRemoveFromGroup_Click);
            // 
            // cboAddInGroup
            // 
            this.cboAddInGroup.Items.Add("0");
            this.cboAddInGroup.Items.Add("1");
            this.cboAddInGroup.Items.Add("2");
            this.cboAddInGroup.Items.Add("3");
            this.cboAddInGroup.Items.Add("4");
            this.cboAddInGroup.Items.Add("5");
            this.cboAddInGroup.Items.Add("6");
            this.cboAddInGroup.Items.Add("7");
            this.cboAddInGroup.Items.Add("8");
            this.cboAddInGroup.Items.Add("9");
            this.cboAddInGroup.Items.Add("10");
            this.cboAddInGroup.Items.Add("11");
            this.cboAddInGroup.Items.Add("12");
            this.cboAddInGroup.Items.Add("13");
            this.cboAddInGroup.Items.Add("14");
            this.cboAddInGroup.Items.Add("15");
            this.cboAddInGroup.Location = new System.Drawing.Point(139, 37);
            this.cboAddInGroup.Name = "cboAddInGroup";
            this.cboAddInGroup.Size = new System.Drawing.Size(89, 23);
            this.cboAddInGroup.TabIndex = 27;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 21);
            this.label2.Text = "Select Group";
            // 
            // btnAddtoGroup
            // 
            this.btnAddtoGroup.Location = new System.Drawing.Point(234, 38);
            this.btnAddtoGroup.Name = "btnAddtoGroup";
            this.btnAddtoGroup.Size = new System.Drawing.Size(169, 23);
            this.btnAddtoGroup.TabIndex = 25;
            this.btnAddtoGroup.Text = "Add Into Group";
            this.btnAddtoGroup.Click += new System.EventHandler(this.btnAddtoGroup_Click);
            // 
            // cboOldAddr
            // 
            this.cboOldAddr.Location = new System.Drawing.Point(139, 13);
            this.cboOldAddr.Name = "cboOldAddr";
            this.cboOldAddr.Size = new System.Drawing.Size(89, 23);
            this.cboOldAddr.TabIndex = 21;
            // 
            // btnRemoveAddr
            // 
            this.btnRemoveAddr.Location = new System.Drawing.Point(424, 14);
            this.btnRemoveAddr.Name = "btnRemoveAddr";
            this.btnRemoveAddr.Size = new System.Drawing.Size(148, 23);
            this.btnRemoveAddr.TabIndex = 16;
            this.btnRemoveAddr.Text = "Remove Address";
            this.btnRemoveAddr.Click += new System.EventHandler(this.btnRemoveAddr_Click);
            // 
            // lbUpdateAddr
            // 
            this.lbUpdateAddr.BackColor = System.Drawing.Color.White;
            this.lbUpdateAddr.Location = new System.Drawing.Point(17, 284);
            this.lbUpdateAddr.Name = "lbUpdateAddr";
            this.lbUpdateAddr.Size = new System.Drawing.Size(386, 25);
            // 
            // btnAllocateNew
            // 
            this.btnAllocateNew.Location = new System.Drawing.Point(234, 13);
            this.btnAllocateNew.Name = "btnAllocateNew";
            this.btnAllocateNew.Size = new System.Drawing.Size(169, 23);
            this.btnAllocateNew.TabIndex = 11;
            this.btnAllocateNew.Text = "Reallocate Address";
            this.btnAllocateNew.Click += new System.EventHandler(this.btnAllocateNew_Click);
            // 
            // lbOldAddr
            // 
            this.lbOldAddr.Location = new System.Drawing.Point(10, 13);
            this.lbOldAddr.Name = "lbOldAddr";
            this.lbOldAddr.Size = new System.Drawing.Size(123, 18);
            this.lbOldAddr.Text = "Selected Address";
            // 
            // lbDALIAddr
            // 
            this.lbDALIAddr.Location = new System.Drawing.Point(10, 68);
            this.lbDALIAddr.Name = "lbDALIAddr";
            this.lbDALIAddr.Size = new System.Drawing.Size(118, 18);
            this.lbDALIAddr.Text = "New Address";
            // 
            // cboDALIAddr
            // 
            this.cboDALIAddr.Location = new System.Drawing.Point(139, 63);
            this.cboDALIAddr.Name = "cboDALIAddr";
            this.cboDALIAddr.Size = new System.Drawing.Size(89, 23);
            this.cboDALIAddr.TabIndex = 4;
            // 
            // btnChangeAddr
            // 
            this.btnChangeAddr.Location = new System.Drawing.Point(234, 65);
            this.btnChangeAddr.Name = "btnChangeAddr";
            this.btnChangeAddr.Size = new System.Drawing.Size(169, 23);
            this.btnChangeAddr.TabIndex = 6;
            this.btnChangeAddr.Text = "Change Address";
            this.btnChangeAddr.Click += new System.EventHandler(this.btnChangeAddr_Click);
            // 
            // tabDali_Lamp
            // 
            this.tabDali_Lamp.Controls.Add(this.btnDALIToFile);
            this.tabDali_Lamp.Controls.Add(this.cboScene);
            this.tabDali_Lamp.Controls.Add(this.label15);
            this.tabDali_Lamp.Controls.Add(this.btnRemoveScene);
            this.tabDali_Lamp.Controls.Add(this.lstScene);
            this.tabDali_Lamp.Controls.Add(this.btnSaveSecene);
            this.tabDali_Lamp.Controls.Add(this.label14);
            this.tabDali_Lamp.Controls.Add(this.btnLampOutput);
            this.tabDali_Lamp.Controls.Add(this.txtLampOutput);
            this.tabDali_Lamp.Controls.Add(this.label13);
            this.tabDali_Lamp.Controls.Add(this.btnLampControl);
            this.tabDali_Lamp.Controls.Add(this.cboLampOperation);
            this.tabDali_Lamp.Controls.Add(this.label12);
            this.tabDali_Lamp.Controls.Add(this.btnUpdateLampConfig);
            this.tabDali_Lamp.Controls.Add(this.txtFadeRate);
            this.tabDali_Lamp.Controls.Add(this.label11);
            this.tabDali_Lamp.Controls.Add(this.txtFadeTime);
            this.tabDali_Lamp.Controls.Add(this.label10);
            this.tabDali_Lamp.Controls.Add(this.lbLampStatus);
            this.tabDali_Lamp.Controls.Add(this.txtFailureLevel);
            this.tabDali_Lamp.Controls.Add(this.label9);
            this.tabDali_Lamp.Controls.Add(this.txtPowerONLevel);
            this.tabDali_Lamp.Controls.Add(this.label8);
            this.tabDali_Lamp.Controls.Add(this.txtMinLevel);
            this.tabDali_Lamp.Controls.Add(this.label7);
            this.tabDali_Lamp.Controls.Add(this.txtMaxLevel);
            this.tabDali_Lamp.Controls.Add(this.label6);
            this.tabDali_Lamp.Controls.Add(this.txtCurrentLevel);
            this.tabDali_Lamp.Controls.Add(this.label5);
            this.tabDali_Lamp.Controls.Add(this.cboLampOption);
            this.tabDali_Lamp.Controls.Add(this.label3);
            this.tabDali_Lamp.Controls.Add(this.cboLampGroup);
            this.tabDali_Lamp.Controls.Add(this.lbLampGroup);
            this.tabDali_Lamp.Location = new System.Drawing.Point(4, 25);
            this.tabDali_Lamp.Name = "tabDali_Lamp";
            this.tabDali_Lamp.Size = new System.Drawing.Size(868, 318);
            this.tabDali_Lamp.Text = "Direct Lamp Control";
            // 
            // btnDALIToFile
            // 
            this.btnDALIToFile.Location = new System.Drawing.Point(13, 252);
            this.btnDALIToFile.Name = "btnDALIToFile";
            this.btnDALIToFile.Size = new System.Drawing.Size(279, 28);
            this.btnDALIToFile.TabIndex = 188;
            this.btnDALIToFile.Text = "Save DALI Configurations To File ";
            this.btnDALIToFile.Visible = false;
            this.btnDALIToFile.Click += new System.EventHandler(this.btnDALIToFile_Click);
            // 
            // cboScene
            // 
            this.cboScene.Items.Add("0");
            this.cboScene.Items.Add("1");
            this.cboScene.Items.Add("2");
            this.cboScene.Items.Add("3");
            this.cboScene.Items.Add("4");
            this.cboScene.Items.Add("5");
            this.cboScene.Items.Add("6");
            this.cboScene.Items.Add("7");
            this.cboScene.Items.Add("8");
            this.cboScene.Items.Add("9");
            this.cboScene.Items.Add("10");
            this.cboScene.Items.Add("11");
            this.cboScene.Items.Add("12");
            this.cboScene.Items.Add("13");
            this.cboScene.Items.Add("14");
            this.cboScene.Items.Add("15");
            this.cboScene.Location = new System.Drawing.Point(455, 99);
            this.cboScene.Name = "cboScene";
            this.cboScene.Size = new System.Drawing.Size(141, 23);
            this.cboScene.TabIndex = 173;
            this.cboScene.SelectedIndexChanged += new System.EventHandler(this.cboScene_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(323, 99);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(110, 21);
            this.label15.Text = "Select Scene";
            // 
            // btnRemoveScene
            // 
            this.btnRemoveScene.Location = new System.Drawing.Point(322, 159);
            this.btnRemoveScene.Name = "btnRemoveScene";
            this.btnRemoveScene.Size = new System.Drawing.Size(273, 28);
            this.btnRemoveScene.TabIndex = 171;
            this.btnRemoveScene.Text = "Remove Selected Scene ";
            this.btnRemoveScene.Click += new System.EventHandler(this.btnRemoveScene_Click);
            // 
            // lstScene
            // 
            this.lstScene.Location = new System.Drawing.Point(722, 28);
            this.lstScene.Name = "lstScene";
            this.lstScene.Size = new System.Drawing.Size(143, 242);
            this.lstScene.TabIndex = 155;
            this.lstScene.SelectedIndexChanged += new System.EventHandler(this.lstScene_SelectedIndexChanged);
            // 
            // btnSaveSecene
            // 
            this.btnSaveSecene.Location = new System.Drawing.Point(322, 128);
            this.btnSaveSecene.Name = "btnSaveSecene";
            this.btnSaveSecene.Size = new System.Drawing.Size(273, 28);
            this.btnSaveSecene.TabIndex = 138;
            this.btnSaveSecene.Text = "Save Current Luminance Level To Scene ";
            this.btnSaveSecene.Click += new System.EventHandler(this.btnSaveSecene_Click);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(722, 4);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(110, 21);
            this.label14.Text = "Go To Scene";
            // 
            // btnLampOutput
            // 
            this.btnLampOutput.Location = new System.Drawing.Point(623, 71);
            this.btnLampOutput.Name = "btnLampOutput";
            this.btnLampOutput.Size = new System.Drawing.Size(69, 26);
            this.btnLampOutput.TabIndex = 118;
            this.btnLampOutput.Text = "Output";
            this.btnLampOutput.Click += new System.EventHandler(this.btnLampOutput_Click);
            // 
            // txtLampOutput
            // 
            this.txtLampOutput.Location = new System.Drawing.Point(454, 71);
            this.txtLampOutput.Name = "txtLampOutput";
            this.txtLampOutput.Size = new System.Drawing.Size(141, 23);
            this.txtLampOutput.TabIndex = 104;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(322, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(135, 21);
            this.label13.Text = "Lamp Level (0~254)";
            // 
            // btnLampControl
            // 
            this.btnLampControl.Location = new System.Drawing.Point(623, 42);
            this.btnLampControl.Name = "btnLampControl";
            this.btnLampControl.Size = new System.Drawing.Size(69, 26);
            this.btnLampControl.TabIndex = 88;
            this.btnLampControl.Text = "Send";
            this.btnLampControl.Click += new System.EventHandler(this.btnLampControl_Click);
            // 
            // cboLampOperation
            // 
            this.cboLampOperation.Items.Add(" Off                  ");
            this.cboLampOperation.Items.Add(" Up                   ");
            this.cboLampOperation.Items.Add(" Down                 ");
            this.cboLampOperation.Items.Add(" Step Up              ");
            this.cboLampOperation.Items.Add(" Step Down            ");
            this.cboLampOperation.Items.Add(" Recall max level     ");
            this.cboLampOperation.Items.Add(" Recall min level     ");
            this.cboLampOperation.Items.Add(" Step down and off    ");
            this.cboLampOperation.Items.Add(" On and step up       ");
            this.cboLampOperation.Location = new System.Drawing.Point(454, 42);
            this.cboLampOperation.Name = "cboLampOperation";
            this.cboLampOperation.Size = new System.Drawing.Size(141, 23);
            this.cboLampOperation.TabIndex = 87;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(322, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(126, 21);
            this.label12.Text = "Lamp Operations";
            // 
            // btnUpdateLampConfig
            // 
            this.btnUpdateLampConfig.Location = new System.Drawing.Point(13, 188);
            this.btnUpdateLampConfig.Name = "btnUpdateLampConfig";
            this.btnUpdateLampConfig.Size = new System.Drawing.Size(279, 28);
            this.btnUpdateLampConfig.TabIndex = 73;
            this.btnUpdateLampConfig.Text = "Set Configurations";
            this.btnUpdateLampConfig.Click += new System.EventHandler(this.btnUpdateLampConfig_Click);
            // 
            // txtFadeRate
            // 
            this.txtFadeRate.Location = new System.Drawing.Point(200, 161);
            this.txtFadeRate.Name = "txtFadeRate";
            this.txtFadeRate.Size = new System.Drawing.Size(92, 23);
            this.txtFadeRate.TabIndex = 65;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(7, 161);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 21);
            this.label11.Text = "Fade Rate";
            // 
            // txtFadeTime
            // 
            this.txtFadeTime.Location = new System.Drawing.Point(200, 137);
            this.txtFadeTime.Name = "txtFadeTime";
            this.txtFadeTime.Size = new System.Drawing.Size(92, 23);
            this.txtFadeTime.TabIndex = 64;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(7, 138);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 21);
            this.label10.Text = "Fade Time";
            // 
            // lbLampStatus
            // 
            this.lbLampStatus.BackColor = System.Drawing.Color.White;
            this.lbLampStatus.Location = new System.Drawing.Point(7, 286);
            this.lbLampStatus.Name = "lbLampStatus";
            this.lbLampStatus.Size = new System.Drawing.Size(741, 25);
            this.lbLampStatus.Visible = false;
            // 
            // txtFailureLevel
            // 
            this.txtFailureLevel.Location = new System.Drawing.Point(200, 113);
            this.txtFailureLevel.Name = "txtFailureLevel";
            this.txtFailureLevel.Size = new System.Drawing.Size(92, 23);
            this.txtFailureLevel.TabIndex = 63;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(7, 111);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(174, 21);
            this.label9.Text = "Failure Luminance Level";
            // 
            // txtPowerONLevel
            // 
            this.txtPowerONLevel.Location = new System.Drawing.Point(200, 89);
            this.txtPowerONLevel.Name = "txtPowerONLevel";
            this.txtPowerONLevel.Size = new System.Drawing.Size(92, 23);
            this.txtPowerONLevel.TabIndex = 62;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(7, 87);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(187, 21);
            this.label8.Text = "Power ON Luminance Level";
            // 
            // txtMinLevel
            // 
            this.txtMinLevel.Location = new System.Drawing.Point(200, 65);
            this.txtMinLevel.Name = "txtMinLevel";
            this.txtMinLevel.Size = new System.Drawing.Size(92, 23);
            this.txtMinLevel.TabIndex = 61;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(7, 65);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(165, 21);
            this.label7.Text = "Min. Luminance Level";
            // 
            // txtMaxLevel
            // 
            this.txtMaxLevel.Location = new System.Drawing.Point(200, 41);
            this.txtMaxLevel.Name = "txtMaxLevel";
            this.txtMaxLevel.Size = new System.Drawing.Size(92, 23);
            this.txtMaxLevel.TabIndex = 60;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 21);
            this.label6.Text = "Max. Luminance Level";
            // 
            // txtCurrentLevel
            // 
            this.txtCurrentLevel.Location = new System.Drawing.Point(623, 9);
            this.txtCurrentLevel.Name = "txtCurrentLevel";
            this.txtCurrentLevel.Size = new System.Drawing.Size(69, 23);
            this.txtCurrentLevel.TabIndex = 59;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(455, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(162, 21);
            this.label5.Text = "Current Luminace Level";
            // 
            // cboLampOption
            // 
            this.cboLampOption.Items.Add("Broacast ");
            this.cboLampOption.Items.Add("Group");
            this.cboLampOption.Items.Add("Address");
            this.cboLampOption.Location = new System.Drawing.Point(200, 13);
            this.cboLampOption.Name = "cboLampOption";
            this.cboLampOption.Size = new System.Drawing.Size(101, 23);
            this.cboLampOption.TabIndex = 21;
            this.cboLampOption.SelectedIndexChanged += new System.EventHandler(this.cboLampOption_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(163, 21);
            this.label3.Text = "Address Option";
            // 
            // cboLampGroup
            // 
            this.cboLampGroup.Location = new System.Drawing.Point(381, 10);
            this.cboLampGroup.Name = "cboLampGroup";
            this.cboLampGroup.Size = new System.Drawing.Size(68, 23);
            this.cboLampGroup.TabIndex = 20;
            this.cboLampGroup.SelectedIndexChanged += new System.EventHandler(this.cboLampGroup_SelectedIndexChanged);
            // 
            // lbLampGroup
            // 
            this.lbLampGroup.Location = new System.Drawing.Point(322, 11);
            this.lbLampGroup.Name = "lbLampGroup";
            this.lbLampGroup.Size = new System.Drawing.Size(53, 21);
            this.lbLampGroup.Text = "Group";
            // 
            // tab_Dali_Cmd
            // 
            this.tab_Dali_Cmd.Controls.Add(this.ckTwice);
            this.tab_Dali_Cmd.Controls.Add(this.cboCmdSecene);
            this.tab_Dali_Cmd.Controls.Add(this.lbCmdSecene);
            this.tab_Dali_Cmd.Controls.Add(this.txtDALICmd);
            this.tab_Dali_Cmd.Controls.Add(this.label4);
            this.tab_Dali_Cmd.Controls.Add(this.txtDTR);
            this.tab_Dali_Cmd.Controls.Add(this.lbDTR);
            this.tab_Dali_Cmd.Controls.Add(this.btnDTR);
            this.tab_Dali_Cmd.Controls.Add(this.lbDALIStatus);
            this.tab_Dali_Cmd.Controls.Add(this.cboDALICmdOption);
            this.tab_Dali_Cmd.Controls.Add(this.lbDALICmdOption);
            this.tab_Dali_Cmd.Controls.Add(this.cboGroup);
            this.tab_Dali_Cmd.Controls.Add(this.lbGroup);
            this.tab_Dali_Cmd.Controls.Add(this.btnSendDaliCmd);
            this.tab_Dali_Cmd.Controls.Add(this.label1);
            this.tab_Dali_Cmd.Controls.Add(this.cboDALICmdList);
            this.tab_Dali_Cmd.Location = new System.Drawing.Point(4, 25);
            this.tab_Dali_Cmd.Name = "tab_Dali_Cmd";
            this.tab_Dali_Cmd.Size = new System.Drawing.Size(868, 318);
            this.tab_Dali_Cmd.Text = "DALI Command";
            // 
            // ckTwice
            // 
            this.ckTwice.Location = new System.Drawing.Point(432, 85);
            this.ckTwice.Name = "ckTwice";
            this.ckTwice.Size = new System.Drawing.Size(123, 23);
            this.ckTwice.TabIndex = 183;
            this.ckTwice.Text = "Send Twice ";
            // 
            // cboCmdSecene
            // 
            this.cboCmdSecene.Items.Add("0");
            this.cboCmdSecene.Items.Add("1");
            this.cboCmdSecene.Items.Add("2");
            this.cboCmdSecene.Items.Add("3");
            this.cboCmdSecene.Items.Add("4");
            this.cboCmdSecene.Items.Add("5");
            this.cboCmdSecene.Items.Add("6");
            this.cboCmdSecene.Items.Add("7");
            this.cboCmdSecene.Items.Add("8");
            this.cboCmdSecene.Items.Add("9");
            this.cboCmdSecene.Items.Add("10");
            this.cboCmdSecene.Items.Add("11");
            this.cboCmdSecene.Items.Add("12");
            this.cboCmdSecene.Items.Add("13");
            this.cboCmdSecene.Items.Add("14");
            this.cboCmdSecene.Items.Add("15");
            this.cboCmdSecene.Location = new System.Drawing.Point(562, 52);
            this.cboCmdSecene.Name = "cboCmdSecene";
            this.cboCmdSecene.Size = new System.Drawing.Size(141, 23);
            this.cboCmdSecene.TabIndex = 175;
            this.cboCmdSecene.SelectedIndexChanged += new System.EventHandler(this.cboCmdSecene_SelectedIndexChanged);
            // 
            // lbCmdSecene
            // 
            this.lbCmdSecene.Location = new System.Drawing.Point(432, 52);
            this.lbCmdSecene.Name = "lbCmdSecene";
            this.lbCmdSecene.Size = new System.Drawing.Size(113, 21);
            this.lbCmdSecene.Text = "Select Scene";
            // 
            // txtDALICmd
            // 
            this.txtDALICmd.Location = new System.Drawing.Point(189, 85);
            this.txtDALICmd.Name = "txtDALICmd";
            this.txtDALICmd.Size = new System.Drawing.Size(92, 23);
            this.txtDALICmd.TabIndex = 30;
            this.txtDALICmd.TextChanged += new System.EventHandler(this.txtDALICmd_TextChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(17, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(166, 21);
            this.label4.Text = "DALI Command (0~255)";
            // 
            // txtDTR
            // 
            this.txtDTR.Location = new System.Drawing.Point(189, 126);
            this.txtDTR.Name = "txtDTR";
            this.txtDTR.Size = new System.Drawing.Size(92, 23);
            this.txtDTR.TabIndex = 23;
            // 
            // lbDTR
            // 
            this.lbDTR.Location = new System.Drawing.Point(17, 128);
            this.lbDTR.Name = "lbDTR";
            this.lbDTR.Size = new System.Drawing.Size(112, 21);
            this.lbDTR.Text = "DTR (0 ~  255)";
            // 
            // btnDTR
            // 
            this.btnDTR.Location = new System.Drawing.Point(287, 122);
            this.btnDTR.Name = "btnDTR";
            this.btnDTR.Size = new System.Drawing.Size(128, 27);
            this.btnDTR.TabIndex = 20;
            this.btnDTR.Text = "Send DTR";
            this.btnDTR.Click += new System.EventHandler(this.btnDTR_Click);
            // 
            // lbDALIStatus
            // 
            this.lbDALIStatus.BackColor = System.Drawing.Color.White;
            this.lbDALIStatus.Location = new System.Drawing.Point(15, 162);
            this.lbDALIStatus.Name = "lbDALIStatus";
            this.lbDALIStatus.Size = new System.Drawing.Size(688, 25);
            // 
            // cboDALICmdOption
            // 
            this.cboDALICmdOption.Items.Add("Broacast ");
            this.cboDALICmdOption.Items.Add("Group");
            this.cboDALICmdOption.Items.Add("Address");
            this.cboDALICmdOption.Location = new System.Drawing.Point(186, 18);
            this.cboDALICmdOption.Name = "cboDALICmdOption";
            this.cboDALICmdOption.Size = new System.Drawing.Size(101, 23);
            this.cboDALICmdOption.TabIndex = 16;
            this.cboDALICmdOption.SelectedIndexChanged += new System.EventHandler(this.cboDALICmdOption_SelectedIndexChanged);
            // 
            // lbDALICmdOption
            // 
            this.lbDALICmdOption.Location = new System.Drawing.Point(14, 20);
            this.lbDALICmdOption.Name = "lbDALICmdOption";
            this.lbDALICmdOption.Size = new System.Drawing.Size(114, 21);
            this.lbDALICmdOption.Text = "Address Option";
            // 
            // cboGroup
            // 
            this.cboGroup.Location = new System.Drawing.Point(347, 20);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new System.Drawing.Size(68, 23);
            this.cboGroup.TabIndex = 14;
            // 
            // lbGroup
            // 
            this.lbGroup.Location = new System.Drawing.Point(293, 20);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(48, 21);
            this.lbGroup.Text = "Group";
            // 
            // btnSendDaliCmd
            // 
            this.btnSendDaliCmd.Location = new System.Drawing.Point(287, 81);
            this.btnSendDaliCmd.Name = "btnSendDaliCmd";
            this.btnSendDaliCmd.Size = new System.Drawing.Size(129, 27);
            this.btnSendDaliCmd.TabIndex = 9;
            this.btnSendDaliCmd.Text = "Send Command";
            this.btnSendDaliCmd.Click += new System.EventHandler(this.btnSendDaliCmd_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 22);
            this.label1.Text = "Command Options";
            // 
            // cboDALICmdList
            // 
            this.cboDALICmdList.Location = new System.Drawing.Point(187, 52);
            this.cboDALICmdList.Name = "cboDALICmdList";
            this.cboDALICmdList.Size = new System.Drawing.Size(229, 23);
            this.cboDALICmdList.TabIndex = 0;
            this.cboDALICmdList.SelectedIndexChanged += new System.EventHandler(this.cboDALICmdList_SelectedIndexChanged);
            // 
            // tbLampTest
            // 
            this.tbLampTest.Controls.Add(this.btnTestScene);
            this.tbLampTest.Controls.Add(this.btnTestLampLevel);
            this.tbLampTest.Controls.Add(this.btnTestLampOp);
            this.tbLampTest.Controls.Add(this.txtSLevel);
            this.tbLampTest.Controls.Add(this.label28);
            this.tbLampTest.Controls.Add(this.btnSet0);
            this.tbLampTest.Controls.Add(this.txtA);
            this.tbLampTest.Controls.Add(this.label26);
            this.tbLampTest.Controls.Add(this.lbTestStatus);
            this.tbLampTest.Controls.Add(this.label25);
            this.tbLampTest.Controls.Add(this.txtSS);
            this.tbLampTest.Controls.Add(this.txtLL);
            this.tbLampTest.Controls.Add(this.txtAddCode);
            this.tbLampTest.Controls.Add(this.lbCode);
            this.tbLampTest.Controls.Add(this.txtG);
            this.tbLampTest.Controls.Add(this.txtAddOptionStr);
            this.tbLampTest.Controls.Add(this.txtCmm);
            this.tbLampTest.Controls.Add(this.label27);
            this.tbLampTest.Controls.Add(this.lstCmdList);
            this.tbLampTest.Controls.Add(this.label16);
            this.tbLampTest.Controls.Add(this.txtLR);
            this.tbLampTest.Controls.Add(this.label17);
            this.tbLampTest.Controls.Add(this.label18);
            this.tbLampTest.Controls.Add(this.txtFR);
            this.tbLampTest.Controls.Add(this.label19);
            this.tbLampTest.Controls.Add(this.txtFT);
            this.tbLampTest.Controls.Add(this.label20);
            this.tbLampTest.Controls.Add(this.txtFL);
            this.tbLampTest.Controls.Add(this.label21);
            this.tbLampTest.Controls.Add(this.txtPwL);
            this.tbLampTest.Controls.Add(this.label22);
            this.tbLampTest.Controls.Add(this.txtMinL);
            this.tbLampTest.Controls.Add(this.label23);
            this.tbLampTest.Controls.Add(this.txtMaxL);
            this.tbLampTest.Controls.Add(this.label24);
            this.tbLampTest.Controls.Add(this.lbAddOp);
            this.tbLampTest.Controls.Add(this.lbAG);
            this.tbLampTest.Location = new System.Drawing.Point(4, 25);
            this.tbLampTest.Name = "tbLampTest";
            this.tbLampTest.Size = new System.Drawing.Size(868, 318);
            this.tbLampTest.Text = "Lamp Control Configuration Test  ";
            // 
            // btnTestScene
            // 
            this.btnTestScene.Location = new System.Drawing.Point(726, 171);
            this.btnTestScene.Name = "btnTestScene";
            this.btnTestScene.Size = new System.Drawing.Size(45, 21);
            this.btnTestScene.TabIndex = 272;
            this.btnTestScene.Text = "Test";
            this.btnTestScene.Click += new System.EventHandler(this.btnTestScene_Click);
            // 
            // btnTestLampLevel
            // 
            this.btnTestLampLevel.Location = new System.Drawing.Point(726, 98);
            this.btnTestLampLevel.Name = "btnTestLampLevel";
            this.btnTestLampLevel.Size = new System.Drawing.Size(45, 21);
            this.btnTestLampLevel.TabIndex = 271;
            this.btnTestLampLevel.Text = "Test";
            this.btnTestLampLevel.Click += new System.EventHandler(this.btnTestLampLevel_Click);
            // 
            // btnTestLampOp
            // 
            this.btnTestLampOp.Location = new System.Drawing.Point(726, 50);
            this.btnTestLampOp.Name = "btnTestLampOp";
            this.btnTestLampOp.Size = new System.Drawing.Size(45, 21);
            this.btnTestLampOp.TabIndex = 270;
            this.btnTestLampOp.Text = "Test";
            this.btnTestLampOp.Click += new System.EventHandler(this.btnTestLampOp_Click);
            // 
            // txtSLevel
            // 
            this.txtSLevel.Location = new System.Drawing.Point(626, 144);
            this.txtSLevel.Name = "txtSLevel";
            this.txtSLevel.Size = new System.Drawing.Size(83, 23);
            this.txtSLevel.TabIndex = 252;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(467, 143);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(154, 21);
            this.label28.Text = "Scene  Luminace Level";
            // 
            // btnSet0
            // 
            this.btnSet0.Location = new System.Drawing.Point(401, 169);
            this.btnSet0.Name = "btnSet0";
            this.btnSet0.Size = new System.Drawing.Size(45, 21);
            this.btnSet0.TabIndex = 250;
            this.btnSet0.Text = "Set";
            this.btnSet0.Click += new System.EventHandler(this.btnSet0_Click);
            // 
            // txtA
            // 
            this.txtA.Location = new System.Drawing.Point(625, 4);
            this.txtA.Name = "txtA";
            this.txtA.Size = new System.Drawing.Size(52, 23);
            this.txtA.TabIndex = 233;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(573, 5);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(48, 21);
            this.label26.Text = "Address";
            // 
            // lbTestStatus
            // 
            this.lbTestStatus.BackColor = System.Drawing.Color.White;
            this.lbTestStatus.Location = new System.Drawing.Point(136, 284);
            this.lbTestStatus.Name = "lbTestStatus";
            this.lbTestStatus.Size = new System.Drawing.Size(607, 25);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(136, 197);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(195, 21);
            this.label25.Text = "Comments";
            // 
            // txtSS
            // 
            this.txtSS.Location = new System.Drawing.Point(626, 171);
            this.txtSS.Name = "txtSS";
            this.txtSS.Size = new System.Drawing.Size(83, 23);
            this.txtSS.TabIndex = 216;
            // 
            // txtLL
            // 
            this.txtLL.Location = new System.Drawing.Point(626, 94);
            this.txtLL.Name = "txtLL";
            this.txtLL.Size = new System.Drawing.Size(83, 23);
            this.txtLL.TabIndex = 215;
            // 
            // txtAddCode
            // 
            this.txtAddCode.Location = new System.Drawing.Point(763, 3);
            this.txtAddCode.Name = "txtAddCode";
            this.txtAddCode.Size = new System.Drawing.Size(52, 23);
            this.txtAddCode.TabIndex = 213;
            // 
            // lbCode
            // 
            this.lbCode.Location = new System.Drawing.Point(694, 5);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(63, 21);
            this.lbCode.Text = "Code [h]";
            // 
            // txtG
            // 
            this.txtG.Location = new System.Drawing.Point(507, 5);
            this.txtG.Name = "txtG";
            this.txtG.Size = new System.Drawing.Size(52, 23);
            this.txtG.TabIndex = 211;
            // 
            // txtAddOptionStr
            // 
            this.txtAddOptionStr.Location = new System.Drawing.Point(317, 4);
            this.txtAddOptionStr.Name = "txtAddOptionStr";
            this.txtAddOptionStr.Size = new System.Drawing.Size(78, 23);
            this.txtAddOptionStr.TabIndex = 210;
            // 
            // txtCmm
            // 
            this.txtCmm.Location = new System.Drawing.Point(136, 221);
            this.txtCmm.Multiline = true;
            this.txtCmm.Name = "txtCmm";
            this.txtCmm.Size = new System.Drawing.Size(607, 60);
            this.txtCmm.TabIndex = 209;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(7, 7);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(112, 23);
            this.label27.Text = "Lamp Operation";
            // 
            // lstCmdList
            // 
            this.lstCmdList.Location = new System.Drawing.Point(3, 35);
            this.lstCmdList.Name = "lstCmdList";
            this.lstCmdList.Size = new System.Drawing.Size(116, 274);
            this.lstCmdList.TabIndex = 207;
            this.lstCmdList.SelectedIndexChanged += new System.EventHandler(this.lstCmdList_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(466, 170);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(110, 21);
            this.label16.Text = "Select Scene";
            // 
            // txtLR
            // 
            this.txtLR.Location = new System.Drawing.Point(626, 50);
            this.txtLR.Name = "txtLR";
            this.txtLR.Size = new System.Drawing.Size(83, 23);
            this.txtLR.TabIndex = 194;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(466, 96);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(138, 21);
            this.label17.Text = "Lamp Level (0~254)";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(466, 52);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(138, 21);
            this.label18.Text = "Lamp Operations";
            // 
            // txtFR
            // 
            this.txtFR.Location = new System.Drawing.Point(317, 168);
            this.txtFR.Name = "txtFR";
            this.txtFR.Size = new System.Drawing.Size(78, 23);
            this.txtFR.TabIndex = 192;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(138, 170);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(83, 21);
            this.label19.Text = "Fade Rate";
            // 
            // txtFT
            // 
            this.txtFT.Location = new System.Drawing.Point(317, 144);
            this.txtFT.Name = "txtFT";
            this.txtFT.Size = new System.Drawing.Size(78, 23);
            this.txtFT.TabIndex = 191;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(138, 147);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(95, 21);
            this.label20.Text = "Fade Time";
            // 
            // txtFL
            // 
            this.txtFL.Location = new System.Drawing.Point(317, 120);
            this.txtFL.Name = "txtFL";
            this.txtFL.Size = new System.Drawing.Size(78, 23);
            this.txtFL.TabIndex = 190;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(138, 120);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(161, 21);
            this.label21.Text = "Failure Luminance Level";
            // 
            // txtPwL
            // 
            this.txtPwL.Location = new System.Drawing.Point(317, 96);
            this.txtPwL.Name = "txtPwL";
            this.txtPwL.Size = new System.Drawing.Size(78, 23);
            this.txtPwL.TabIndex = 189;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(138, 96);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(173, 21);
            this.label22.Text = "Power ON Luminance Level";
            // 
            // txtMinL
            // 
            this.txtMinL.Location = new System.Drawing.Point(317, 72);
            this.txtMinL.Name = "txtMinL";
            this.txtMinL.Size = new System.Drawing.Size(78, 23);
            this.txtMinL.TabIndex = 188;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(138, 74);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(161, 21);
            this.label23.Text = "Min. Luminance Level";
            // 
            // txtMaxL
            // 
            this.txtMaxL.Location = new System.Drawing.Point(317, 48);
            this.txtMaxL.Name = "txtMaxL";
            this.txtMaxL.Size = new System.Drawing.Size(78, 23);
            this.txtMaxL.TabIndex = 187;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(138, 50);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(161, 21);
            this.label24.Text = "Max. Luminance Level";
            // 
            // lbAddOp
            // 
            this.lbAddOp.Location = new System.Drawing.Point(127, 7);
            this.lbAddOp.Name = "lbAddOp";
            this.lbAddOp.Size = new System.Drawing.Size(97, 21);
            this.lbAddOp.Text = "Address Option";
            // 
            // lbAG
            // 
            this.lbAG.Location = new System.Drawing.Point(453, 7);
            this.lbAG.Name = "lbAG";
            this.lbAG.Size = new System.Drawing.Size(48, 21);
            this.lbAG.Text = "Group";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(1073, 379);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(1073, 379);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(1073, 379);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(8, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(1062, 354);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 463);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1099, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 433);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 59;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(3, 417);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(1081, 10);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmDALI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1099, 487);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.tabDALI);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDALI";
            this.Text = "frmDALI";
            this.Load += new System.EventHandler(this.frmDALI_Load);
            this.Activated += new System.EventHandler(this.frmDALI_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDALI_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDALI_MouseMove);
            this.tabDALI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tbDali.ResumeLayout(false);
            this.tabDali_Addr.ResumeLayout(false);
            this.tabDali_Lamp.ResumeLayout(false);
            this.tab_Dali_Cmd.ResumeLayout(false);
            this.tbLampTest.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabDALI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnAllocate;
        private System.Windows.Forms.TreeView tView;
        private System.Windows.Forms.ComboBox cboDALIAddr;
        private System.Windows.Forms.Label lbDALIAddr;
        private System.Windows.Forms.Button btnChangeAddr;
        private System.Windows.Forms.Button btnAllocateNoAddress;
        private System.Windows.Forms.TabControl tbDali;
        private System.Windows.Forms.TabPage tabDali_Addr;
        private System.Windows.Forms.TabPage tab_Dali_Cmd;
        private System.Windows.Forms.Label lbOldAddr;
        private System.Windows.Forms.Button btnAllocateNew;
        private System.Windows.Forms.Button btnSendDaliCmd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboDALICmdList;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.ComboBox cboGroup;
        private System.Windows.Forms.Label lbGroup;
        private System.Windows.Forms.ComboBox cboDALICmdOption;
        private System.Windows.Forms.Label lbDALICmdOption;
        private System.Windows.Forms.TabPage tabDali_Lamp;
        private System.Windows.Forms.ComboBox cboLampOption;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboLampGroup;
        private System.Windows.Forms.Label lbLampGroup;
        private System.Windows.Forms.Label lbDALIStatus;
        private System.Windows.Forms.Label lbLampStatus;
        private System.Windows.Forms.Label lbUpdateAddr;
        private System.Windows.Forms.Label lbDTR;
        private System.Windows.Forms.Button btnDTR;
        private System.Windows.Forms.TextBox txtDTR;
        private System.Windows.Forms.Button btnRemoveAddr;
        private System.Windows.Forms.ComboBox cboOldAddr;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TreeView tvGroup;
        private System.Windows.Forms.Button btnRemoveFromGroup;
        private System.Windows.Forms.ComboBox cboAddInGroup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAddtoGroup;
        private System.Windows.Forms.TextBox txtDALICmd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtFadeRate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtFadeTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtFailureLevel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtPowerONLevel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtMinLevel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtMaxLevel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCurrentLevel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnUpdateLampConfig;
        private System.Windows.Forms.ComboBox cboLampOperation;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnLampControl;
        private System.Windows.Forms.TextBox txtLampOutput;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnLampOutput;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnSaveSecene;
        private System.Windows.Forms.ListBox lstScene;
        private System.Windows.Forms.Button btnRemoveScene;
        private System.Windows.Forms.ComboBox cboScene;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cboCmdSecene;
        private System.Windows.Forms.Label lbCmdSecene;
        private System.Windows.Forms.Button btnDALIToFile;
        private System.Windows.Forms.TabPage tbLampTest;
        private System.Windows.Forms.TextBox txtCmm;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ListBox lstCmdList;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lbAddOp;
        private System.Windows.Forms.Label lbAG;
        private System.Windows.Forms.TextBox txtAddOptionStr;
        private System.Windows.Forms.TextBox txtLR;
        private System.Windows.Forms.TextBox txtFR;
        private System.Windows.Forms.TextBox txtFT;
        private System.Windows.Forms.TextBox txtFL;
        private System.Windows.Forms.TextBox txtPwL;
        private System.Windows.Forms.TextBox txtMinL;
        private System.Windows.Forms.TextBox txtMaxL;
        private System.Windows.Forms.TextBox txtSS;
        private System.Windows.Forms.TextBox txtLL;
        private System.Windows.Forms.TextBox txtAddCode;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.TextBox txtG;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lbTestStatus;
        private System.Windows.Forms.TextBox txtA;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btnSet0;
        private System.Windows.Forms.TextBox txtSLevel;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btnTestScene;
        private System.Windows.Forms.Button btnTestLampLevel;
        private System.Windows.Forms.Button btnTestLampOp;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.CheckBox ckTwice;
    }
}
