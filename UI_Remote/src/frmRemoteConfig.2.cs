/*
 * Offline configuration window for a remote I/O module, with two routes to a module screen. In the
 * first, the user picks a COM port or the TCP entry, then a model family and a model.
 * cboRemoteID_SelectedIndexChanged builds a fresh CIO for that model, sets its module type, baud
 * index and protocol from the ID, and loads the model's screen DLL through Utility.LoadIO. In the
 * second, btnByFile_Click reads a saved configuration file into io and shows its comments, and
 * btnOK_Click opens the screen for it. clientP, set by the port combo, supplies the port to both
 * routes, and the static configFile and configPath carry the chosen file from btnByFile_Click to
 * ShowComment and btnOK_Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using IO;
using ClientPort;
using DCONxNET;

namespace LANNOTRA
{
	/// <summary>
	/// Captions come from the designer and are replaced at Load by LoadUIText. Most controls start
	/// hidden and are shown by btnConfig_Click or ShowComment. canShutdown stays false until the
	/// Closing handler runs.
	/// </summary>
	public class frmRemoteConfig : System.Windows.Forms.Form
	{
        private string keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";

        /// <summary>
        /// Filled in the constructor from the executing assembly and, with assemVer, written to the
        /// About list by LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer  = string.Empty;
        public string protoVer  = string.Empty;
        
        /// <summary>
        /// Static, so the last file opened is shared by every instance of this form; ShowComment
        /// and btnOK_Click read it.
        /// </summary>
        static string configFile = string.Empty;
        /// <summary>
        /// Folder part of the chosen path, ending in its separator, so configPath + configFile
        /// rebuilds the full path as btnOK_Click does. Like configFile, it is static and shared
        /// across instances.
        /// </summary>
        static string configPath = string.Empty;

        private static string[] SlotStatusStr = new string[20];
        private static string[] CmdStatusStr = new string[6];

        private string savePath = string.Empty;

        CmdDebug p = new CmdDebug("");

        private string recStr = string.Empty;

        /// <summary>
        /// Nothing in this class assigns this container, so it stays null and the check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabControl tabAutoConfig;
        private System.Windows.Forms.TabPage tbAutoConfig;
        private System.Windows.Forms.TabPage tbAbout;            //bAbout Us
        private System.Windows.Forms.ListBox lstAbout;           //Show Software Message

        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.OpenFileDialog opDlg;       //File Browser
        private System.Windows.Forms.Button btnByFile;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.ComboBox cboRemoteID;     //Select Remote I/O
        private System.Windows.Forms.Label lbSelIO;

        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.Label lbComport;
        private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.Button btnSaveAs;

        /// <summary>
        /// The protocol, parity, address, baud rate and checksum controls sit on the form itself,
        /// outside the tab page. They start hidden and receive their items and index 0 in
        /// frmRemoteConfig_Load.
        /// </summary>
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.ComboBox cboProtocol;

        private System.Windows.Forms.Label lbParity;
        private System.Windows.Forms.ComboBox cboAddress;
	    private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.ComboBox cboBaudrate;
	    private System.Windows.Forms.Label lbChecksum;

        //Add for Offline config
        private System.Windows.Forms.Label lbNote;
        /// <summary>
        /// These four controls make up the comment panel, and ShowComment shows or hides them as a
        /// group.
        /// </summary>
        private System.Windows.Forms.Label lbComments;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Family buttons. Checking one runs its CheckedChanged handler, which rebuilds cboRemoteID
        /// from the matching IOList call. They start hidden, and btnConfig_Click shows the 7K, 87K
        /// and tM buttons.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo87K;
        private System.Windows.Forms.RadioButton rdo7K;
        private RadioButton rdotM;
        private RadioButton rdoGAS;
        CIO gIO;
        /// <summary>
        /// Set to true by frmRemoteConfig_Closing. Nothing in this form sets it back to false.
        /// </summary>
        public bool canShutdown;

        private string pathString = string.Empty;
        private Microsoft.Win32.RegistryKey programName;
        private Microsoft.Win32.RegistryKey start;
        
        //For Load file
        public CIO io;
        
        short readCnt = 0;
        short wT;
        /// <summary>
        /// Becomes true each time the form is activated and false in btnExit_Click just before
        /// Close. OnExceptionMessage reads it.
        /// </summary>
        bool activated;

		/// <summary>
		/// Both CIO objects are built on the same clientP before the controls exist, and
		/// frmRemoteConfig_Load does the rest of the setup.
		/// </summary>
		public frmRemoteConfig(ClientPort.ClientPort client)
		{
            // With no client supplied, the form falls back to port 1 so gIO and io always have a
            // ClientPort.
            if (client == null)
            {
                clientP = new ClientPort.ClientPort(1);
            }
            else
            {
                clientP = client;
            }
          
            // gIO only carries UI text and language state for this form. io is the module being
            // configured and is replaced on each selection or file load.
            gIO = new CIO(clientP);
            gIO.module.ID = "Remote";

            io = new CIO(clientP);

            //For About Software
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The version string is the assembly version in its dotted form, and LoadVer prints it
            // after the assembly name.
            AssemblyName myAssemblyName = myAssembly.GetName();
            assemName = myAssemblyName.Name;
            assemVer = myAssemblyName.Version.ToString();

			// Creates the controls and wires their handlers. The combos receive their items only
			// later, in frmRemoteConfig_Load.
			InitializeComponent();
		}

        /// <summary>
        /// Each plugin refreshes its IO before receiving the event. One failing plugin ends the
        /// loop for the rest.
        /// </summary>
        private void OnIOConfigEvent(CIO io, int grade, string title, string message)
        {
            try
            {
                if (Utility.objList.Count > 0)
                {
                    foreach (IPlugin ip in Utility.objList)
                    {
                        ip.GetIO();
                        ip.OnConfigEvent(grade, title, message);
                    }
                }
            }
            catch (Exception)
            {
                 // MessageBox.Show takes the text first and the caption second. So "Exception" is
                 // the body, and the module ID, grade, title and message appear comma-joined in
                 // the title bar.
                 MessageBox.Show("Exception", (io.module.ID + "," + grade.ToString() + "," + title + "," + message));
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Cleared before Close so OnExceptionMessage stays silent while the form shuts down.
            activated = false;
            Close();
        }

        /// <summary>
        /// Overwrites the status bar with msg. Nothing is appended or queued.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        private short miniAA = 0;

		protected override void Dispose( bool disposing )
		{
			// disposing is true on an explicit Dispose call and false from the finalizer, where
			// the managed container must not be touched.
			if( disposing )
			{
                if (components != null) components.Dispose();
            }
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// 此為Windows表單設計工具所需要的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
      private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemoteConfig));
            this.tabAutoConfig = new System.Windows.Forms.TabControl();
            this.tbAutoConfig = new System.Windows.Forms.TabPage();
            this.rdoGAS = new System.Windows.Forms.RadioButton();
            this.rdotM = new System.Windows.Forms.RadioButton();
            this.lbNote = new System.Windows.Forms.Label();
            this.rdo87K = new System.Windows.Forms.RadioButton();
            this.rdo7K = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbComments = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnByFile = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.cboRemoteID = new System.Windows.Forms.ComboBox();
            this.lbSelIO = new System.Windows.Forms.Label();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.lbComport = new System.Windows.Forms.Label();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.lbParity = new System.Windows.Forms.Label();
            this.cboAddress = new System.Windows.Forms.ComboBox();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.tabAutoConfig.SuspendLayout();
            this.tbAutoConfig.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAutoConfig
            // 
            this.tabAutoConfig.Controls.Add(this.tbAutoConfig);
            this.tabAutoConfig.Controls.Add(this.tbAbout);
            this.tabAutoConfig.Location = new System.Drawing.Point(3, 3);
            this.tabAutoConfig.Name = "tabAutoConfig";
            this.tabAutoConfig.SelectedIndex = 0;
            this.tabAutoConfig.Size = new System.Drawing.Size(859, 333);
            this.tabAutoConfig.TabIndex = 67;
            // 
            // tbAutoConfig
            // 
            this.tbAutoConfig.Controls.Add(this.rdoGAS);
            this.tbAutoConfig.Controls.Add(this.rdotM);
            this.tbAutoConfig.Controls.Add(this.lbNote);
            this.tbAutoConfig.Controls.Add(this.rdo87K);
            this.tbAutoConfig.Controls.Add(this.rdo7K);
            this.tbAutoConfig.Controls.Add(this.btnCancel);
            this.tbAutoConfig.Controls.Add(this.btnOK);
            this.tbAutoConfig.Controls.Add(this.lbComments);
            this.tbAutoConfig.Controls.Add(this.txtComment);
            this.tbAutoConfig.Controls.Add(this.btnByFile);
            this.tbAutoConfig.Controls.Add(this.btnConfig);
            this.tbAutoConfig.Controls.Add(this.cboRemoteID);
            this.tbAutoConfig.Controls.Add(this.lbSelIO);
            this.tbAutoConfig.Controls.Add(this.cboComport);
            this.tbAutoConfig.Controls.Add(this.lbComport);
            this.tbAutoConfig.Location = new System.Drawing.Point(4, 25);
            this.tbAutoConfig.Name = "tbAutoConfig";
            this.tbAutoConfig.Size = new System.Drawing.Size(851, 304);
            this.tbAutoConfig.Text = "Remote I/O INIT* Quick Configuration ";
            this.tbAutoConfig.Click += new System.EventHandler(this.tbAutoConfig_Click);
            // 
            // rdoGAS
            // 
            this.rdoGAS.Checked = true;
            this.rdoGAS.Location = new System.Drawing.Point(569, 44);
            this.rdoGAS.Name = "rdoGAS";
            this.rdoGAS.Size = new System.Drawing.Size(131, 19);
            this.rdoGAS.TabIndex = 139;
            this.rdoGAS.Text = "Sensor Series";
            this.rdoGAS.Visible = false;
            this.rdoGAS.CheckedChanged += new System.EventHandler(this.rdoGAS_CheckedChanged);
            // 
            // rdotM
            // 
            this.rdotM.Checked = true;
            this.rdotM.Location = new System.Drawing.Point(520, 44);
            this.rdotM.Name = "rdotM";
            this.rdotM.Size = new System.Drawing.Size(46, 19);
            this.rdotM.TabIndex = 134;
            this.rdotM.Text = "tM ";
            this.rdotM.Visible = false;
            this.rdotM.CheckedChanged += new System.EventHandler(this.rdotM_CheckedChanged);
            // 
            // lbNote
            // 
            this.lbNote.Location = new System.Drawing.Point(233, 5);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(482, 19);
            this.lbNote.Text = "Please make sure the INIT* is connected to GND ";
            // 
            // rdo87K
            // 
            this.rdo87K.Checked = true;
            this.rdo87K.Location = new System.Drawing.Point(462, 44);
            this.rdo87K.Name = "rdo87K";
            this.rdo87K.Size = new System.Drawing.Size(63, 19);
            this.rdo87K.TabIndex = 130;
            this.rdo87K.Text = "87K";
            this.rdo87K.Visible = false;
            this.rdo87K.CheckedChanged += new System.EventHandler(this.rdo87K_CheckedChanged);
            // 
            // rdo7K
            // 
            this.rdo7K.Location = new System.Drawing.Point(414, 44);
            this.rdo7K.Name = "rdo7K";
            this.rdo7K.Size = new System.Drawing.Size(46, 19);
            this.rdo7K.TabIndex = 129;
            this.rdo7K.TabStop = false;
            this.rdo7K.Text = "7K";
            this.rdo7K.Visible = false;
            this.rdo7K.CheckedChanged += new System.EventHandler(this.rdo7K_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(123, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 34);
            this.btnCancel.TabIndex = 125;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(3, 250);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 34);
            this.btnOK.TabIndex = 124;
            this.btnOK.Text = "Next";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lbComments
            // 
            this.lbComments.Location = new System.Drawing.Point(3, 102);
            this.lbComments.Name = "lbComments";
            this.lbComments.Size = new System.Drawing.Size(310, 17);
            this.lbComments.Text = "View comments of the configuration";
            this.lbComments.Visible = false;
            // 
            // txtComment
            // 
            this.txtComment.AcceptsReturn = true;
            this.txtComment.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtComment.Location = new System.Drawing.Point(3, 122);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(809, 122);
            this.txtComment.TabIndex = 123;
            this.txtComment.Visible = false;
            // 
            // btnByFile
            // 
            this.btnByFile.Location = new System.Drawing.Point(8, 69);
            this.btnByFile.Name = "btnByFile";
            this.btnByFile.Size = new System.Drawing.Size(272, 30);
            this.btnByFile.TabIndex = 81;
            this.btnByFile.Text = "Configure I/O by File";
            this.btnByFile.Click += new System.EventHandler(this.btnByFile_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(8, 33);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(272, 30);
            this.btnConfig.TabIndex = 79;
            this.btnConfig.Text = "Configure in Offline Status";
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // cboRemoteID
            // 
            this.cboRemoteID.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboRemoteID.Items.Add("Select I/O ");
            this.cboRemoteID.Items.Add("7005");
            this.cboRemoteID.Items.Add("7015");
            this.cboRemoteID.Items.Add("7015P");
            this.cboRemoteID.Items.Add("87018Z");
            this.cboRemoteID.Items.Add("7017R");
            this.cboRemoteID.Items.Add("87028U");
            this.cboRemoteID.Items.Add("7016");
            this.cboRemoteID.Items.Add("87016");
            this.cboRemoteID.Items.Add("7011");
            this.cboRemoteID.Items.Add("7012");
            this.cboRemoteID.Items.Add("7013");
            this.cboRemoteID.Items.Add("7014");
            this.cboRemoteID.Items.Add("7014D");
            this.cboRemoteID.Items.Add("7033");
            this.cboRemoteID.Items.Add("7060D");
            this.cboRemoteID.Location = new System.Drawing.Point(296, 37);
            this.cboRemoteID.Name = "cboRemoteID";
            this.cboRemoteID.Size = new System.Drawing.Size(104, 26);
            this.cboRemoteID.TabIndex = 78;
            this.cboRemoteID.Visible = false;
            this.cboRemoteID.SelectedIndexChanged += new System.EventHandler(this.cboRemoteID_SelectedIndexChanged);
            // 
            // lbSelIO
            // 
            this.lbSelIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbSelIO.Location = new System.Drawing.Point(301, 10);
            this.lbSelIO.Name = "lbSelIO";
            this.lbSelIO.Size = new System.Drawing.Size(104, 19);
            this.lbSelIO.Visible = false;
            // 
            // cboComport
            // 
            this.cboComport.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboComport.Location = new System.Drawing.Point(107, 3);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(120, 26);
            this.cboComport.TabIndex = 76;
            this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
            // 
            // lbComport
            // 
            this.lbComport.Location = new System.Drawing.Point(12, 3);
            this.lbComport.Name = "lbComport";
            this.lbComport.Size = new System.Drawing.Size(86, 19);
            this.lbComport.Text = "COM Port";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(851, 304);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 15);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(605, 258);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 378);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(865, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 342);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(104, 34);
            this.btnExit.TabIndex = 66;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnSaveAs.Location = new System.Drawing.Point(202, 97);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(210, 30);
            this.btnSaveAs.TabIndex = 100;
            this.btnSaveAs.Text = "Save As";
            this.btnSaveAs.Visible = false;
            // 
            // lbProtocol
            // 
            this.lbProtocol.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbProtocol.Location = new System.Drawing.Point(202, 138);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(77, 19);
            this.lbProtocol.Text = "Protocol";
            this.lbProtocol.Visible = false;
            // 
            // cboProtocol
            // 
            this.cboProtocol.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboProtocol.Location = new System.Drawing.Point(291, 138);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(103, 26);
            this.cboProtocol.TabIndex = 95;
            this.cboProtocol.Visible = false;
            // 
            // lbParity
            // 
            this.lbParity.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbParity.Location = new System.Drawing.Point(202, 168);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(67, 19);
            this.lbParity.Text = "Parity";
            this.lbParity.Visible = false;
            // 
            // cboAddress
            // 
            this.cboAddress.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboAddress.Location = new System.Drawing.Point(291, 231);
            this.cboAddress.Name = "cboAddress";
            this.cboAddress.Size = new System.Drawing.Size(104, 26);
            this.cboAddress.TabIndex = 99;
            this.cboAddress.Visible = false;
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbBaudrate.Location = new System.Drawing.Point(202, 262);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(84, 19);
            this.lbBaudrate.Text = "Baudrate";
            this.lbBaudrate.Visible = false;
            // 
            // cboParity
            // 
            this.cboParity.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboParity.Location = new System.Drawing.Point(292, 170);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(103, 26);
            this.cboParity.TabIndex = 96;
            this.cboParity.Visible = false;
            // 
            // cboChecksum
            // 
            this.cboChecksum.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboChecksum.Location = new System.Drawing.Point(291, 200);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(104, 26);
            this.cboChecksum.TabIndex = 97;
            this.cboChecksum.Visible = false;
            // 
            // lbAddress
            // 
            this.lbAddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbAddress.Location = new System.Drawing.Point(200, 231);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(74, 19);
            this.lbAddress.Text = "Address";
            this.lbAddress.Visible = false;
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboBaudrate.Location = new System.Drawing.Point(292, 262);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(103, 26);
            this.cboBaudrate.TabIndex = 98;
            this.cboBaudrate.Visible = false;
            // 
            // lbChecksum
            // 
            this.lbChecksum.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbChecksum.Location = new System.Drawing.Point(196, 200);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(91, 19);
            this.lbChecksum.Text = "Checksum";
            this.lbChecksum.Visible = false;
            // 
            // frmRemoteConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(865, 402);
            this.Controls.Add(this.tabAutoConfig);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.cboProtocol);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.cboAddress);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboChecksum);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.cboBaudrate);
            this.Controls.Add(this.lbChecksum);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemoteConfig";
            this.Text = "Remote I/O Configuration";
            this.Load += new System.EventHandler(this.frmRemoteConfig_Load);
            this.Activated += new System.EventHandler(this.frmRemoteConfig_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemoteConfig_Closing);
            this.tabAutoConfig.ResumeLayout(false);
            this.tbAutoConfig.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        short maxAA = 255;

        /// <summary>
        /// Runs when the form is first shown, before Activated. When it ends, the combos hold their
        /// items and defaults, and cboRemoteID holds the 7K model list.
        /// </summary>
        private void frmRemoteConfig_Load(object sender, System.EventArgs e)
        {
            // The About tab is removed before GetUIText, so its caption and list are neither
            // collected nor translated.
            tabAutoConfig.Controls.Remove(tbAbout);

            // Order matters: the designer captions are collected into gIO first. They are saved
            // once as the English set, and only then replaced by LoadUIText. Calling LoadUIText
            // first would collect translated text as if it were English.
            GetUIText();
            // Captions are written as the English set only by a gIO that has not saved them yet,
            // and the flag is raised before the save call.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            LoadUIText();

            //For AutoConfiguration
            useTimeout = 500;
            //*************

            //Load selection into comboBox
            for (int i = 0; i < 3; i++)
                cboProtocol.Items.Add(Var.protocolStr[i]);

            // Both the model route and the file route replace io, so this address applies only to
            // the io built in the constructor.
            io.netAddress = 0;

            int index = 0;
            // With no pac ports, the combo gets a single COM1 entry and no TCP entry. Otherwise it
            // lists the usable COM ports and then TCP.
            if (ClientPool.pacPortList.Count == 0)
            {
                cboComport.Items.Add("COM1");
                cboComport.SelectedIndex = 0;
            }
            else
            {
                //load com port
                foreach (ClientPort.pacCOM pc in ClientPool.pacPortList)
                {
                    if (pc != null)
                    {
                        // Backplane and xVBoard ports are left out of the combo.
                        if (!pc.isBackplaneCOM && !pc.xVBoard)
                        {
                            cboComport.Items.Add(pc.portName);
                        }
                    }
                }
                // Added after the COM ports on purpose; cboComport_SelectedIndexChanged treats the
                // last item as the TCP choice.
                cboComport.Items.Add("TCP");

                //find screen to open
                foreach (ClientPort.pacCOM pc in ClientPool.pacPortList)
                {
                    // This loop uses the same filter as the listing loop, and index grows only for
                    // ports that pass it, so index equals the port's combo position. For example,
                    // with ports A (backplane), B and C, where C is activated, the combo is B, C,
                    // TCP and index ends at 1.
                    if (pc != null && !pc.isBackplaneCOM && !pc.xVBoard)
                    {
                        // clientP is reassigned for each port tried. After the loop it holds the
                        // activated port, or the last one tried. Setting SelectedIndex below
                        // raises cboComport_SelectedIndexChanged, which reassigns it again.
                        clientP = ClientPool.GetClientPort(pc.portNum);

                        if (clientP != null && clientP.sOption.activated == true)
                        {
                            selectIndex = index;
                            break;
                        }
                        index++;
                    }
                }

                // -1 means no listed port was activated, so the first entry is chosen. Either
                // assignment raises cboComport_SelectedIndexChanged, which sets clientP for that
                // entry.
                if (selectIndex == -1)
                    cboComport.SelectedIndex = 0;
                else
                    cboComport.SelectedIndex = selectIndex;
            }

            // Indexes 10 down to 3 give eight entries, highest index first, so combo index 0 holds
            // Var.BaudRateSelection[10].
            for (int i = 10; i >= 3; i--)
                cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());

			// Only the first two checksum strings are offered, and index 0 is selected below.
			cboChecksum.Items.Add(Var.checksumStr[0]);
			cboChecksum.Items.Add(Var.checksumStr[1]);

			// Each parity entry joins the two Var tables with a dash, four entries in all.
			for (int i=0; i<4; i++)
				cboParity.Items.Add(Var.parityS[i]+"-"+Var.parityString[i]);

            string adStr = string.Empty;
            // One entry per address 0–255, so the selected index equals the address. Each shows
            // decimal then hex, e.g. 10 shows as "10[0A]".
            for (int i = 0; i < 256; i++)
            {
                adStr = string.Format("{0}[{1:X2}]", i, i);
                cboAddress.Items.Add(adStr);

            }
            cboAddress.SelectedIndex = 0;
            
            cboProtocol.SelectedIndex = 0;

            cboBaudrate.SelectedIndex = 0;

			cboChecksum.SelectedIndex = 0;

			cboParity.SelectedIndex = 0;

            // Appends three version lines to lstAbout.
            LoadVer();

            // Raises rdo7K_CheckedChanged, which replaces the designer's fixed model list with the
            // 7K list from IOList.
            rdo7K.Checked = true;

            // Hidden again after Load, so only 7K, 87K and tM are offered.
            rdoGAS.Visible = false;
            
        }

        #region About Communication Port

        /// <summary>
        /// Dropping the plugin list here keeps plugin objects from receiving events after the form
        /// closes.
        /// </summary>
        private void frmRemoteConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Utility.objList is a shared list, so this empties it for every reader, not only for
            // this form.
            if (Utility.objList.Count > 0)
            {
                Utility.objList.Clear();
            }

            // Set after the plugin list is cleared. The close itself is not cancelled here.
            canShutdown = true;
        }

        private void frmRemoteConfig_Activated(object sender, System.EventArgs e)
        {
            activated = true;
        }
        #endregion

        #region Auto Configuration
        pacCOM currCom;
        short port = 1;
        short useTimeout = 500;
        /// <summary>
        /// Combo position of the first activated port found in Load, or -1 when there is none.
        /// </summary>
        int selectIndex = -1;
        //*******************

        ClientPort.ClientPort clientP;


        /// <summary>
        /// Each line shows an assembly name and its version: the IOModule library, the Utility
        /// library, then this form's own assembly.
        /// </summary>
        private void LoadVer() 
        {
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
        }
        /// <summary>
        /// Selecting index 0 shows the placeholder, so nothing is loaded until the user picks a
        /// model.
        /// </summary>
        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            // Shows the model picker. Its item list already exists because Load checked rdo7K.
            lbSelIO.Visible = true;
            cboRemoteID.Visible = true;
            cboRemoteID.SelectedIndex = 0;
            // rdoGAS is not shown here, so the sensor family cannot be picked from this screen.
            rdo7K.Visible = true;
            rdo87K.Visible = true;
            rdotM.Visible = true;
        }

        //trigger when change I/O module
        private void cboRemoteID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Logged on every index change, including the placeholder and the -1 set in the catch
            // below.
            Document.TLog("Search", "\n==> Remote Load IO Form");

            if (cboRemoteID.SelectedIndex > 0)
            {
                // A fresh CIO per selection, so settings from a previously chosen module never
                // carry over.
                io = new CIO(clientP);

                // Baseline timeout and serial framing for the new io (parity index 0, 8 data bits,
                // 1 stop bit), set before LoadModuleINI receives io by ref.
                io.useTimeout = 500;
                io.useParity = 0;
                io.useDataBit = 8;
                io.useStopBit = 1;
                io.FF = 0;

                // The ID is the combo text as shown, such as "7017R", and Aliases starts as a copy
                // of it.
                io.module.ID = cboRemoteID.Text;
                io.module.Aliases = io.module.ID;
                io.useProtocol = 1;


                Document.LoadModuleINI(io.module.ID,ref io);

                // IndexOf matches anywhere in the ID and is tested before the prefix rule. For
                // example, an ID like "8018P" gets -1 even though it starts with "80".
                if (io.module.ID.IndexOf("8018") >= 0 || io.module.ID.IndexOf("9018") >= 0 || io.module.ID.IndexOf("8015") >= 0 || io.module.ID.IndexOf("9015") >= 0)
                {
                    io.module.moduleType = -1;
                }
                else if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                {
                    // For example, "8017" contains none of the four substrings and starts with
                    // "80", so its type is 0. "7017R" starts with "70" and falls through to -1.
                    io.module.moduleType = 0;
                }
                else
                {
                    io.module.moduleType = -1;
                }

                
                // The firmware fields are zeroed before CheckVersionSupport runs below.
                io.module.configFirmware = "0";
                io.module.Firmware = "0";
                io.module.hVersion = 0;

                // Set again after LoadModuleINI, which takes io by ref, so the chosen model name
                // is what reaches the module screen.
                io.module.ID = cboRemoteID.Text;

                // Debug output follows the global Utility.Debug switch.
                io.ifDebug = Utility.Debug;

                io.isRemote = true;

                // A slotLocate of -1 means io is not tied to a slot, unlike the slot-based offline
                // I/O in frmRU, which stores its slot number there.
                io.slotLocate = -1;
                io.isOffline = true;
                io.useProtocol = 0;
                // CheckVersionSupport runs with useProtocol 0 and isOffline already set.
                ParamenterSupport.CheckVersionSupport(ref io);

                #region new method
                
                // The port comes from the current combo choice, since clientP is replaced whenever
                // cboComport changes.
                io.usePort = clientP.portNum;
                io.netAddress = 0;

                // Both protocols are checked in turn, and useProtocol is left at 0. Swapping these
                // pairs would change the protocol the module screen starts with.
                io.useProtocol = 1;
                io.CheckProtocolSupport(ref io, Utility.Debug);

                io.useProtocol = 0;
                io.CheckProtocolSupport(ref io, Utility.Debug);

                // IDs starting with "87" or "Z" use baud index 10; all others use 6. Among those,
                // IDs starting with t or T get protocol 3.
                if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 1) == "Z")
                {
                    // For supportedProtocol, IDs starting "87" get 0 and IDs starting "Z" get 1.
                    // Among the rest, t or T gets 3, then hasModCmdList gives 1, else 0. For
                    // example, "7017R" gets baud index 6 and then 1 or 0, depending on
                    // hasModCmdList.
                    io.useBaudrate = 10;

                    if (io.module.ID.Substring(0, 1) == "Z")
                    {
                        io.supportedProtocol = 1;
                    }
                    else
                    {
                        io.supportedProtocol = 0;
                    }
                }
                else
                {
                    io.useBaudrate = 6;

                    if (io.module.ID.Substring(0, 1).ToLower() == "t")
                    {
                        io.supportedProtocol = 3;
                    }
                    else if (io.hasModCmdList)
                    {
                        io.supportedProtocol = 1;
                    }
                    else
                    {
                        io.supportedProtocol = 0;
                    }
                }

                #endregion

                // The ID checks above run outside this try, so the catch covers only the load and
                // the hiding steps.
                try
                {
                    // Only models that have an offline command list can open a screen here; the
                    // rest hide the picker and raise a "Not Support" event.
                    if (io.hasOfflineCmdList)
                    {
                        // A model without hasModCmdList is forced to protocol 0 here, even when
                        // the prefix rules above chose 1 or 3.
                        if (io.hasModCmdList == false)
                        {
                            io.supportedProtocol = 0;
                        }

                        // Set right before LoadIO so the module screen opens shown, at address 0,
                        // with doModel false and wantSetProtocol 0.
                        io.netAddress = 0;
                        io.needShow = true;
                        io.doModel = false;
                        io.wantSetProtocol = 0;
                        // The module screen is loaded from system\ioLib under the application
                        // folder, named by moduleDLL from the INI data.
                        Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, true);
                    }
                    else
                    {

                        // Hides the whole picker, including the family buttons, so the user has to
                        // press Configure again to pick another model.
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdotM.Visible = false;
                        rdoGAS.Visible = false;
                        EventCenter.Raise("Not Support For " + cboRemoteID.Text, "Select IO");
                    }
                }
                catch (Exception ee)
                {
                    lbSelIO.Visible = false;
                    cboRemoteID.Visible = false;
                    rdo7K.Visible = false;
                    rdo87K.Visible = false;
                    EventCenter.Raise(ee.Message, "Select IO Not Support For " + cboRemoteID.Text);
                    // Setting -1 raises this handler again, but the SelectedIndex > 0 test skips
                    // it, so no second load is attempted.
                    cboRemoteID.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Applies the same prefix rules as the selection handler, then lets CIO adjust them.
        /// </summary>
        private void CheckProtocolSupport(ref CIO io)
        {
            if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 1) == "Z")
            {
                io.useBaudrate = 10;

                if (io.module.ID.Substring(0, 1) == "Z")
                {
                    io.supportedProtocol = 1;

                }
                else
                {
                    io.supportedProtocol = 0;
                }
            }
            else
            {
                io.useBaudrate = 6;

                if (io.module.ID.Substring(0, 1).ToLower() == "t")
                {
                    io.supportedProtocol = 3;
                }
                else if (io.hasModCmdList)
                {
                    io.supportedProtocol = 1;
                }
                else
                {
                    io.supportedProtocol = 0;
                }
            }

            io.CheckProtocolSupport(ref io, Utility.Debug);
        }

        /// <summary>
        /// Opens a saved configuration, builds io from it, and shows its comments. The module
        /// screen opens only when Next is pressed.
        /// </summary>
        private void btnByFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A new dialog replaces the designer's opDlg here, so the Cmd_Config file name and
                // the filter set in InitializeComponent do not apply. Only the starting folder is
                // set.
                opDlg = new OpenFileDialog();
                opDlg.InitialDirectory = Document.remoteConfigPath;
                string path = Document.remoteConfigPath;
            
                // Cancelling the dialog leaves io, configFile and configPath as they were.
                if(opDlg.ShowDialog() == DialogResult.OK)
                {
                    string fName =opDlg.FileName;

                    // For example, a chosen path of C:\cfg\a.txt splits into configFile "a.txt"
                    // and configPath "C:\cfg\", the folder with its trailing backslash.
                    string[] words = fName.Split('\\');
                    // The file name and its folder are kept separately; OffLineIO and ShowComment
                    // look the file up under the folder the dialog was browsed to.
                    configFile = words[words.Length-1];
                    configPath = fName.Substring(0, fName.Length - configFile.Length);

                    short port = clientP.portNum;

                    string ioID = string.Empty;
                    CIO io = new CIO(clientP);
                    io.isOffline = true;
                    // GetOfflineIOFromFile returns the io used from here on; the one created above
                    // only supplies the port and offline flag.
                    io = OffLineIO.GetOfflineIOFromFile(io, configPath, configFile, ref ioID);

                    // From here on, the field io is the file's module. btnOK_Click reads this
                    // field, not the local variable.
                    this.io = io;
                    // The port is taken from the client of the selected entry, a COM port or TCP.
                    this.io.operateMode = 1;
                    this.io.usePort = clientP.portNum;

                    this.io.ifDebug = Utility.Debug;

                    //for file load side
                    ShowComment(true); 

                }
            }
            catch (Exception ee)
            {
                // Any failure here, such as an unreadable file, is only written to the console
                // and leaves the previous io in place.
                Console.WriteLine(ee.Message);
            }
        }

        /// <summary>
        /// true shows the comment panel and reloads the comments of configFile; false only hides it
        /// and keeps the text.
        /// </summary>
        public void ShowComment(bool s)
        {
            // The labels, text box and both buttons follow s together, so Next and Cancel appear
            // only while the comments are shown.
            lbComments.Visible = s;
            txtComment.Visible = s;

            btnOK.Visible = s;
            btnCancel.Visible = s;

            if (s)
            {
                // Cleared before reading, so a file with no comments shows an empty box.
                txtComment.Text = "";
                // Reset first so comments from a previously opened file are not mixed into this
                // one.
                OffLineIO.INIComment = new List<string>();
                List<string> fileComments = new List<string>();
                // Reads the comments of the file named by configPath and configFile, so a call
                // with true must come after btnByFile_Click has set them.
                fileComments = OffLineIO.LoadRemoteComment(configPath, configFile);

                if (fileComments.Count > 0)
                {
                    foreach (string comm in fileComments)
                    {
                        // CRLF is used because the multiline TextBox breaks lines only on "\r\n".
                        txtComment.Text += comm + "\r\n";
                    }
                }
            }
        }



        private void cboComport_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // ret stays None unless the TCP dialog runs. An entry that is neither the last item
            // nor contains "COM" leaves clientP unchanged.
            DialogResult ret = DialogResult.None;
            // The TCP entry is always the last item in the list, so selecting the last index opens
            // the TCP dialog instead of parsing a COM number. Anything added after "TCP" in Load
            // would break this test.
            if (cboComport.SelectedIndex == cboComport.Items.Count - 1)
            {
                // The TCP dialog is modal, and its clientP is taken only when it returns OK.
                frmRemoteTCP frmTCP = new frmRemoteTCP();
                ret = frmTCP.ShowDialog();

                if (ret != DialogResult.OK)
                {
                    // Cancelling the TCP dialog falls back to the first item. That raises this
                    // handler again and picks that port's ClientPort.
                    cboComport.SelectedIndex = 0;
                    return;
                }
                else
                {
                    clientP = frmTCP.clientP;
                }

            }
            else if (cboComport.Text.IndexOf("COM") >= 0)
            {
                // The port number is the text after "COM", e.g. "COM12" gives 12.
                short port = Convert.ToInt16(cboComport.Text.Substring(3));
                // A port already held by ClientPool is reused. Otherwise a new ClientPort is made
                // for that number.
                clientP = ClientPool.GetClientPort(port);
                if (clientP == null) clientP = new ClientPort.ClientPort(port);
            }
        }


        #endregion

        //Add for Remote IO
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The comment panel is hidden before loading, so it is gone even if the load fails.
            ShowComment(false);
            // Next is shown only by ShowComment(true), so io here is the one btnByFile_Click
            // stored. A null io gets an error that names configFile, and no module screen opens.
            if (io == null)
            {
                MessageBox.Show("Invalid Configuration file for " + configFile, "Load File Error");
            }
            else
            {
                try
                {
                    // Recorded before LoadIO so the module screen can find the file it was opened
                    // from.
                    OffLineIO.oldFile = configFile;
                    OffLineIO.oldPath = configPath;

                    FileInfo configFileForm = new FileInfo(configPath + configFile);

                    // isRemote, doModel and needShow are set again here because this io comes from
                    // GetOfflineIOFromFile, not from the model handler that also sets them.
                    io.isRemote = true;

                    io.doModel = false;
                    io.needShow = true;

                    // Uses the same library folder and naming as the model route, with the DLL
                    // name taken from the io read from the file.
                    Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, true);

                }
                catch (System.Exception ee)
                {
                    // A failed screen load is reported through EventCenter with the module ID in
                    // the title. The comment panel stays hidden.
                    EventCenter.Raise(ee.Message, "Load " + io.module.ID + " UI Failed ");
                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Hides the panel but keeps configFile, configPath and io, so they still refer to the
            // same file.
            ShowComment(false);
        }

        /// <summary>
        /// Clicking the empty page area also closes the comment panel.
        /// </summary>
        private void tbAutoConfig_Click(object sender, System.EventArgs e)
        {
            ShowComment(false);
        }

        private void rdo7K_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on the button losing the check as well. Acting only when
            // checked rebuilds the model list once per family switch.
            if (rdo7K.Checked)
            {
                // The previous family's models are dropped before the new list is added, so the
                // picker shows one family at a time.
                cboRemoteID.Items.Clear();
                // The placeholder keeps index 0 free, so the cboRemoteID handler can ignore it
                // with SelectedIndex > 0.
                cboRemoteID.Items.Add("Select I/O");

                // The 7K model names follow the placeholder from index 1 onward, in the order
                // IOList returns them.
                List<string> modList = IOList.Load7KList();
                foreach (string mod in modList)
                {
                    cboRemoteID.Items.Add(mod);
                }
            }
        }

        private void rdo87K_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdo87K.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                // Same pattern as rdo7K_CheckedChanged, using the 87K list.
                List<string> modList = IOList.Load87KList();
                foreach (string mod in modList)
                {
                    cboRemoteID.Items.Add(mod);
                }
            }
        }

        private void rdoOthers_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void rdotM_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdotM.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                // Same pattern, using the tM list.
                List<string> modList = IOList.LoadtMList();
                foreach (string mod in modList)
                {
                    cboRemoteID.Items.Add(mod);
                }
            }
        }

        private void rdoGAS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoGAS.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                // Same pattern, using the GAS list.
                List<string> modList = IOList.LoadGASList();
                foreach (string mod in modList)
                {
                    cboRemoteID.Items.Add(mod);
                }
            }
        }
        /// <summary>
        /// Applies translated captions to this form. It goes to fixed depths: top level, one Panel
        /// level, TabControl pages with up to two Panel levels, and one nested TabControl. Controls
        /// deeper than that keep their designer text.
        /// </summary>
        private void LoadUIText()
        {
            #region Load UI text to userLib.ini

            // Loads the font settings and the UI text into gIO before any control is touched.
            Document.LoadSystemPara();
            // fs and fSize are recomputed for each top-level control from the same Var settings,
            // so every top-level control gets the same font.
            FontStyle fs = FontStyle.Regular;
            float fSize = 10F;
            int i = 0;
            // The lookups below read gIO.uiName and gIO.uiValue as they stand after this call.
            Document.LoadUIText(ref gIO);
            try
            {
                // The top level here holds tabAutoConfig, the status bar, btnExit, btnSaveAs and
                // the hidden connection labels and combos.
                foreach (Control ctl in this.Controls)
                {
                    // Font style and face come from Var after LoadSystemPara: fontStype 0 is
                    // regular, anything else bold; fontType 0 is Arial, anything else Tahoma.
                    if (Var.fontStype == 0) fs = FontStyle.Regular;
                    else fs = FontStyle.Bold;

                    // Var.fontSize is used as is, so every top-level control gets that point size.
                    fSize = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        // Only top-level controls get a new font. Children inherit it unless the
                        // designer gave them their own Font, as with the combos and txtComment.
                        ctl.Font = new Font("Arial", fSize, fs); 
                    }
                    else
                    {
                        ctl.Font = new Font("Tahoma", fSize, fs);
                    }


                    // Combo boxes receive the font but never have their text replaced, since their
                    // text is the current selection.
                    if (ctl is ComboBox)
                    {
                        continue;
                    }

                    // For a Panel, only its direct children are translated. The Panel's own text
                    // is not looked up.
                    if (ctl is Panel)
                    {
                        Panel panel = (Panel)ctl;
                        foreach (Control ctlp1 in panel.Controls) //default IO
                        {
                            // Controls that hold data inside the panel keep their text.
                            if (ctlp1 is ComboBox || ctlp1 is TextBox || ctlp1 is NumericUpDown || ctlp1 is ListBox)
                            {
                                continue;
                            }
                            i=0;
                            // uiName and uiValue are walked as parallel lists: i counts every name
                            // tried, so uiValue[i] is the text stored for the name that matched.
                            // Both lists must stay the same length and in the same order.
                            foreach (string UIName in gIO.uiName)
                            {
                                if (ctlp1.Text.Trim() == UIName)
                                {
                                    // For example, if a control's trimmed text equals uiName[3],
                                    // it gets uiValue[3]. A Label then gets height 20, a Button 26
                                    // and a CheckBox 25.
                                    ctlp1.Text = gIO.uiValue[i];
                                    if (ctlp1 is Label)
                                    {
                                        ctlp1.Height = 20;
                                        break;
                                    }
                                    else if (ctlp1 is Button)
                                    {
                                        ctlp1.Height = 26;
                                        break;
                                    }
                                    else if (ctlp1 is CheckBox)
                                    {
                                        ctlp1.Height = 25;
                                        break;
                                    }                                    
                                }
                                // For Label, Button and CheckBox the search stops at the first
                                // match. Other control types keep scanning, so their already
                                // replaced text is compared against the remaining names.
                                i++;
                            }
                        }
                    }
                    else if (ctl is TabControl)
                    {
                        // Each tab page's own caption is looked up first, then its children, and
                        // the lookup index i restarts at 0 for each.
                        TabControl tc = (TabControl)ctl;

                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string UIName in gIO.uiName)
                            {
                                // The first match replaces the caption and ends the scan. A
                                // caption with no match keeps its designer text.
                                if (tc.TabPages[j].Text.Trim() == UIName)
                                {
                                    tc.TabPages[j].Text = gIO.uiValue[i];                                    
                                    break;
                                }
                                i++;
                            }
                            // On this form the only page left is tbAutoConfig. Its radio buttons,
                            // labels and buttons are handled by the last else branch of this loop.
                            foreach (Control ctlp2 in tc.TabPages[j].Controls) //default IO
                            {
                                if (ctlp2 is ComboBox || ctlp2 is TextBox || ctlp2 is NumericUpDown || ctlp2 is ListBox)
                                {
                                    continue;
                                }
                                else if (ctlp2 is Panel)
                                {
                                    Panel panel = (Panel)ctlp2;
                                    foreach (Control ctlp1 in panel.Controls) //default IO
                                    {
                                        if (ctlp1 is ComboBox || ctlp1 is TextBox || ctlp1 is NumericUpDown || ctlp1 is ListBox)
                                        {
                                            continue;
                                        }
                                        else if (ctlp1 is Panel)
                                        {
                                            // A Panel two levels down is walked once more.
                                            // Anything nested deeper is not visited.
                                            Panel panel2 = (Panel)ctlp1;
                                            foreach (Control ctlp3 in panel2.Controls) //default IO
                                            {
                                                if (ctlp3 is ComboBox || ctlp3 is TextBox || ctlp3 is NumericUpDown || ctlp3 is ListBox)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    i = 0;
                                                    foreach (string UIName in gIO.uiName)
                                                    {
                                                        if (ctlp3.Text.Trim() == UIName)
                                                        {
                                                            ctlp3.Text = gIO.uiValue[i];
                                                            if (ctlp3 is Label)
                                                            {
                                                                ctlp3.Height = 20;
                                                                break;
                                                            }
                                                            else if (ctlp3 is Button)
                                                            {
                                                                ctlp3.Height = 26;
                                                                break;
                                                            }
                                                            else if (ctlp3 is CheckBox)
                                                            {
                                                                ctlp3.Height = 25;
                                                                break;
                                                            }                                                            
                                                        }
                                                        i++;
                                                    }
                                                
                                                }
                                            }

                                        }
                                        else
                                        {
                                            i = 0;
                                            foreach (string UIName in gIO.uiName)
                                            {
                                                if (ctlp1.Text.Trim() == UIName)
                                                {
                                                    ctlp1.Text = gIO.uiValue[i];
                                                    if (ctlp1 is Label)
                                                    {
                                                        ctlp1.Height = 20;
                                                        break;
                                                    }
                                                    else if (ctlp1 is Button)
                                                    {
                                                        ctlp1.Height = 26;
                                                        break;
                                                    }
                                                    else if (ctlp1 is CheckBox)
                                                    {
                                                        ctlp1.Height = 25;
                                                        break;
                                                    }                                                    
                                                }
                                                i++;
                                            }
                                        }
                                    }
                                }
                                else if (ctlp2 is TabControl)
                                {
                                    // A TabControl inside a tab page gets the same treatment one
                                    // level further down: page captions, direct children, and the
                                    // children of one Panel.
                                    TabControl tc2 = (TabControl)ctlp2;

                                    for (int ii = 0; ii < tc2.TabPages.Count; ii++)
                                    {
                                        i = 0;
                                        foreach (string UIName in gIO.uiName)
                                        {
                                            if (tc2.TabPages[ii].Text.Trim() == UIName)
                                            {
                                                tc2.TabPages[ii].Text = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                          foreach (Control ctlp1 in tc2.TabPages[ii].Controls) //default IO
                                          {
                                              if (ctlp1 is ComboBox || ctlp1 is TextBox || ctlp1 is NumericUpDown || ctlp1 is ListBox)
                                              {
                                                  continue;
                                              }
                                              else if (ctlp1 is Panel)
                                              {
                                                  Panel panel = (Panel)ctlp1;
                                                  foreach (Control ctlp3 in panel.Controls) //default IO
                                                  {
                                                      if (ctlp3 is ComboBox || ctlp3 is TextBox || ctlp3 is NumericUpDown || ctlp3 is ListBox)
                                                      {
                                                          continue;
                                                      }
                                                      else
                                                      {
                                                          i = 0;
                                                          foreach (string UIName in gIO.uiName)
                                                          {
                                                              if (ctlp3.Text.Trim() == UIName)
                                                              {
                                                                  ctlp3.Text = gIO.uiValue[i];
                                                                  if (ctlp3 is Label)
                                                                  {
                                                                      ctlp3.Height = 20;
                                                                      break;
                                                                  }
                                                                  else if (ctlp3 is Button)
                                                                  {
                                                                      ctlp3.Height = 26;
                                                                      break;
                                                                  }
                                                                  else if (ctlp3 is CheckBox)
                                                                  {
                                                                      ctlp3.Height = 26;
                                                                      break;
                                                                  }                                                                  
                                                              }
                                                              i++;
                                                          }

                                                      }
                                                  }

                                              }
                                              else
                                              {
                                                  i = 0;
                                                  foreach (string UIName in gIO.uiName)
                                                  {
                                                      if (ctlp1.Text.Trim() == UIName)
                                                      {
                                                          ctlp1.Text = gIO.uiValue[i];
                                                          if (ctlp1 is Label)
                                                          {
                                                              ctlp1.Height = 20;
                                                              break;
                                                          }
                                                          else if (ctlp1 is Button)
                                                          {
                                                              ctlp1.Height = 26;
                                                              break;
                                                          }
                                                          else if (ctlp1 is CheckBox)
                                                          {
                                                              ctlp1.Height = 25;
                                                              break;
                                                          }
                                                      }
                                                      i++;
                                                  }
                                              }
                                          }
                                        

                                    }
                                }
                                else
                                {
                                    // Direct children of a tab page end up here. For example,
                                    // btnByFile's "Configure I/O by File" is replaced when that
                                    // text is in uiName.
                                    i = 0;
                                    foreach (string UIName in gIO.uiName)
                                    {
                                        if (ctlp2.Text.Trim() == UIName)
                                        {
                                            ctlp2.Text = gIO.uiValue[i];
                                            if (ctlp2 is Label)
                                            {
                                                ctlp2.Height = 20;
                                                break;
                                            }
                                            else if (ctlp2 is Button)
                                            {
                                                ctlp2.Height = 26;
                                                break;
                                            }
                                            else if (ctlp2 is CheckBox)
                                            {
                                                ctlp2.Height = 25;
                                                break;
                                            }                                            
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (ctl is ListBox)
                    {
                        // A top-level ListBox keeps its items, like the combos.
                        continue;
                    }
                    else
                    {
                        // The remaining top-level controls, such as btnExit and the connection
                        // labels, are translated by their trimmed text.
                        i = 0;
                        foreach (string UIName in gIO.uiName)
                        {
                            if (ctl.Text.Trim() == UIName)
                            {
                                ctl.Text = gIO.uiValue[i];
                                if (ctl is Label)
                                {
                                    ctl.Height = 20;
                                    break;
                                }
                                else if (ctl is Button)
                                {
                                    ctl.Height = 26;
                                    break;
                                }
                                else if (ctl is CheckBox)
                                {
                                    ctl.Height = 25;
                                    break;
                                }                                                               
                            }
                            i++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Controls translated before the exception keep their new text, and the rest keep
                // their designer text.
                EventCenter.Raise(err.Message, "Exception at LoadUILanguage");
            }

            #endregion
        }
        /// <summary>
        /// Collects control Name/Text pairs into gIO so they can be saved as the English set.
        /// ComboBox, TextBox, NumericUpDown and ListBox are skipped because their text is data, not
        /// a caption.
        /// </summary>
        private void GetUIText()
        {
            string ctlName = string.Empty;
            string ctlUIText = string.Empty;
            string filePath = string.Empty;
            //*****************

            #region Save Form's UItext to userLib.ini
            try
            {
                // Each recorded pair is a control's Name and its trimmed Text, for example btnExit
                // with "Exit".
                foreach (Control ctl in Controls)
                {
                    if (ctl is ComboBox || ctl is TextBox)
                    {
                        continue;
                    }

                    // For tabAutoConfig this records the tbAutoConfig page caption, then the radio
                    // buttons, lbNote, buttons and labels that have text. lbSelIO has empty text
                    // and is left out.
                    if (ctl is TabControl)
                    {
                        TabControl tc = (TabControl)ctl;                     

                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {

                            // Tab page captions are added even when empty, unlike the controls
                            // below.
                            ctlName = tc.TabPages[j].Name.Trim();
                            ctlUIText = tc.TabPages[j].Text.Trim();

                            Document.AddUITextToIO(ctlName, ctlUIText,gIO);

                            foreach (Control Subctl in tc.TabPages[j].Controls)
                            {

                                // Controls that hold data inside a page are skipped: the same four
                                // types LoadUIText skips.
                                if (Subctl is ComboBox || Subctl is TextBox || Subctl is NumericUpDown || Subctl is ListBox)
                                {
                                    continue;
                                }
                                else if (Subctl is TabControl)
                                {
                                    // A TabControl inside a page is opened one level: each
                                    // sub-page caption, then that sub-page's direct children with
                                    // non-empty text.
                                    TabControl Subtc = (TabControl)Subctl;

                                    for (int k = 0; k < Subtc.TabPages.Count; k++)
                                    {
                                        ctlName = Subtc.TabPages[k].Name.Trim();
                                        ctlUIText = Subtc.TabPages[k].Text.Trim();

                                        Document.AddUITextToIO(ctlName, ctlUIText, gIO);

                                        foreach (Control Subctlc in Subtc.TabPages[k].Controls)
                                        {
                                            if (Subctlc is ComboBox || Subctlc is TextBox || Subctlc is NumericUpDown || Subctlc is ListBox)
                                            {
                                                continue;
                                            }
                                            ctlName = Subctlc.Name.Trim();
                                            ctlUIText = Subctlc.Text.Trim();

                                            //do not overwrite into config file
                                            if (ctlUIText != "" && ctlUIText != null)
                                            {
                                                Document.AddUITextToIO(ctlName, ctlUIText, gIO);
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Panels inside a tab page are recorded as a single control
                                    // with their own text; their children are not collected.
                                    ctlName = Subctl.Name.Trim();
                                    ctlUIText = Subctl.Text.Trim();

                                    if (ctlUIText != "" && ctlUIText != null)
                                    {
                                        Document.AddUITextToIO(ctlName, ctlUIText, gIO);
                                    }
                                }


                            }
                        }

                    }
                    else if (ctl is ListBox)
                    {
                        // A top-level ListBox is skipped like the combo boxes and text boxes
                        // above.
                        continue;
                    }
                    else
                    {
                        ctlName = ctl.Name.Trim();
                        ctlUIText = ctl.Text.Trim();

                        // Empty captions, such as the status bar's initial text, are not recorded.
                        if (ctlUIText != "" && ctlUIText != null)
                        {
                            Document.AddUITextToIO(ctlName, ctlUIText, gIO);
                        }
                    }


                }
            }
            catch (Exception err)
            {
                // The failure is reported through EventCenter and Load carries on. Pairs added
                // before it remain in gIO.
                EventCenter.Raise(err.Message, "Exception at SaveUILanguage");
            }
            #endregion
        }
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Messages are shown only while the form has been activated and not exited through
            // btnExit.
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        private void OnConfigEvent(int grade, string title, string message)
        {
        }

        #region Drop save
        public void SaveOffCmd()
        {
        }
        #endregion
    }
}
