/*
 * Runs the offline configuration dialog for remote I/O modules. The user picks a COM port or a TCP
 * connection. The user then either chooses a model from a family list or opens a saved
 * configuration file, and the form passes the resulting CIO to Utility.LoadIO to open that
 * module's UI assembly. Two CIO objects are kept: gIO collects each control's name and designer
 * text so LoadUIText can swap in translated text, while io describes the module and is rebuilt on
 * every model choice or file load. clientP is the shared port client; the port combo handler
 * replaces it, and only CIO objects built afterwards use the new one. The load handler must run
 * its steps in order: drop the About tab, record the UI text, translate, fill the combos, pick a
 * port, and last check rdo7K to fill the model list.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Microsoft.Win32;
using System.IO;
#endregion
namespace LANNOTRA
{
    /// <summary>
    /// Wires the controls to Document, OffLineIO, ClientPool, IOList and Utility. It keeps the port
    /// client, the chosen file and the module description in fields, so later clicks act on what
    /// earlier clicks chose. The form has a fixed dialog border and no maximize or minimize box.
    /// </summary>
    public class frmRemoteConfig : Form
    {
        #region Windows Form Designer generated code
        private System.Windows.Forms.TabControl tabAutoConfig;
        private System.Windows.Forms.TabPage tbAutoConfig;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        /// <summary>
        /// Written only through OnUpdateMessage. With no panels added, the bar shows its Text.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.OpenFileDialog opDlg;
        private System.Windows.Forms.Button btnByFile;
        private System.Windows.Forms.Button btnConfig;
        /// <summary>
        /// Hidden until btnConfig is clicked. At load its designer items are replaced by the list
        /// of whichever family radio is checked, and index 0 of that list is a placeholder that
        /// loads nothing.
        /// </summary>
        private System.Windows.Forms.ComboBox cboRemoteID;
        private System.Windows.Forms.Label lbSelIO;
        /// <summary>
        /// Filled at load with the usable pool port names plus a trailing TCP entry, or with COM1
        /// alone when the pool is empty. Its positions map to pool entries only through the filters
        /// used in the load handler.
        /// </summary>
        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.Label lbComport;
        private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.Label lbParity;
        /// <summary>
        /// Holds 256 entries whose index equals the address. It is added to the form itself rather
        /// than to the tab page, and it stays hidden.
        /// </summary>
        private System.Windows.Forms.ComboBox cboAddress;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.ComboBox cboBaudrate;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbComments;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// The four family radios share tbAutoConfig, so checking one unchecks the others. Each
        /// handler rebuilds cboRemoteID only when its own radio becomes checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo87K;
        private System.Windows.Forms.RadioButton rdo7K;
        private System.Windows.Forms.Label lbNote;
        private System.Windows.Forms.RadioButton rdotM;
        private System.Windows.Forms.RadioButton rdoGAS;

        /// <summary>
        /// components is the designer container. The base call then disposes the form together with
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio handlers are attached after Checked is set, so the designer's initial checks
        /// do not fill the model list. The model items added here are replaced when the form loads.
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
            this.cboRemoteID.Items.AddRange(new object[] {
            "Select I/O ",
            "7005",
            "7015",
            "7015P",
            "87018Z",
            "7017R",
            "87028U",
            "7016",
            "87016",
            "7011",
            "7012",
            "7013",
            "7014",
            "7014D",
            "7033",
            "7060D"});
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

        /// <summary>
        /// Filled by GetUIText with control names and texts. Its uiName and uiValue lists are what
        /// LoadUIText matches and substitutes.
        /// </summary>
        private CIO gIO;
        private RegistryKey programName;
        private RegistryKey start;
        /// <summary>
        /// Public, and replaced as a whole object by the model selection handler and by
        /// btnByFile_Click. btnOK_Click passes whatever io holds to Utility.LoadIO.
        /// </summary>
        public CIO io;
        private pacCOM currCom;
        /// <summary>
        /// The port client handed to every new CIO. Both the port combo handler and the pool scan
        /// in the load handler overwrite it.
        /// </summary>
        private ClientPort clientP;

        /// <summary>
        /// Builds both CIO objects and reads the assembly details before InitializeComponent.
        /// Nothing here touches a control, because none exist until that call.
        /// </summary>
        public frmRemoteConfig(ClientPort client)
        {
            // A null client falls back to a new ClientPort built with 1.
            if (client == null) clientP = new ClientPort(1); else clientP = client;
            gIO = new CIO(clientP);
            // gIO only carries UI text and language data, while io holds the module being
            // configured.
            gIO.module.ID = "Remote";
            io = new CIO(clientP);
            // The executing assembly's name and version are shown on the About list by LoadVer.
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyInformation = myAssembly.GetName();
            assemName = assemblyInformation.Name;
            assemVer = assemblyInformation.Version.ToString();

            // Runs last, so every control field stays null until this point.
            InitializeComponent();
        }

        /// <summary>
        /// Forwards the event to every loaded plugin. An exception from one plugin stops delivery
        /// to the ones after it and shows the event details instead.
        /// </summary>
        private void OnIOConfigEvent(CIO io, int grade,
                             string title, string message)
        {
            try
            {
                // If the plug-in program doesn't existe, then don't raise event
                if (Utility.objList.Count > 0)
                {
                    // The list is static on Utility and emptied when this form closes. Plugins
                    // therefore only receive events raised while the form is open.
                    foreach (IPlugin plugin in Utility.objList)
                    {
                        CIO plugInIO = plugin.GetIO();
                        plugin.OnConfigEvent(grade, title, message);
                    }
                }
            }
            catch (Exception ex)
            {
                // MessageBox.Show takes the text first and the caption second. The word Exception
                // is therefore the body, and the module ID, grade, title and message joined by
                // commas form the caption.
                System.Windows.Forms.MessageBox.Show("Exception",
                                                     io.module.ID + "," + grade.ToString() + "," + title + "," + message);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Cleared before closing so OnExceptionMessage shows no more message boxes.
            activated = false;
            // Close raises Closing, which empties the plugin list and sets canShutdown.
            this.Close();
        }

        public void OnUpdateMessage(string msg)
        {
            // Replaces the whole status text; earlier messages are not kept.
            statusBar.Text = msg;
        }

        #region Member Variables
        private IContainer components = null;

        /// <summary>
        /// Set to true only by the Closing handler. Public, so the owner can read it after the form
        /// closes.
        /// </summary>
        public bool canShutdown = false;

        private string pathString = null;
        private string keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";

        /// <summary>
        /// Both are filled in the constructor from the executing assembly and listed by LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        private string savePath = string.Empty;

        /// <summary>
        /// Static, so the last chosen file name is shared by every instance of this form.
        /// </summary>
        private static string configFile = string.Empty;
        /// <summary>
        /// Holds the folder part of the last picked file, including its trailing backslash. For
        /// example, C:\cfg\a.txt gives configFile a.txt and configPath C:\cfg\.
        /// </summary>
        private static string configPath = string.Empty;
        private static string[] SlotStatusStr = new string[20];
        private static string[] CmdStatusStr = new string[6];

        private CmdDebug p = new CmdDebug("");
        private Int16 readCnt = 0;
        private Int16 wT = 0;
        private string recStr = string.Empty;

        private Int16 maxAA = 0xFF;
        private Int16 miniAA = 0;

        #endregion

        #region Form OnLoad Method
        /// <summary>
        /// Runs when the form is first loaded. The existing step order matters: the text capture
        /// needs untranslated designer text, the port selection needs the filled port combo, and
        /// checking rdo7K comes last so the model list is built once at the end.
        /// </summary>
        private void frmRemoteConfig_Load(object sender, System.EventArgs e)
        {
            // Removed before GetUIText, so neither the About tab nor its list is collected for
            // translation.
            tabAutoConfig.Controls.Remove(tbAbout);
            // Must run before LoadUIText, while the controls still show their designer text. It
            // records each control's name and text into gIO.
            GetUIText();
            //useTitme out of remote 500ms
            useTimeout = 500;

            // Var.protocolStr must hold at least three entries.
            cboProtocol.Items.Add(Var.protocolStr[0]);
            cboProtocol.Items.Add(Var.protocolStr[1]);
            cboProtocol.Items.Add(Var.protocolStr[2]);
            // Address 0 matches the cboAddress item selected further down, which is also address
            // 0.
            io.netAddress = 0;

            // The English text is saved only once per gIO; LangSaved guards against saving it
            // again on later loads.
            if (!gIO.LangSaved)
            {
                // Save UI Language
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }


            // Each control's trimmed text is matched against gIO.uiName and replaced by uiValue at
            // the same index, so the two lists must stay parallel.
            LoadUIText();

            // Used only in the pool branch, as the running combo position of the pool entry under
            // test.
            int j = 0;
            if (ClientPool.pacPortList.Count == 0)
            {
                // This branch lists no TCP entry, so COM1 sits at the last index.
                cboComport.Items.Add("COM1");
                // With "COM1" as the only item, index 0 is also the last index. The change handler
                // therefore treats it as the TCP entry and opens the TCP dialog.
                cboComport.SelectedIndex = 0;
            }
            else
            {
                // Both loops over the pool must apply the same null, backplane and xVBoard filters
                // in the same order. Otherwise j would no longer equal the combo position of the
                // entry it counts.
                foreach (pacCOM pacPort in ClientPool.pacPortList)
                {
                    if (pacPort == null) continue;
                    if (pacPort.isBackplaneCOM || pacPort.xVBoard) continue;
                    cboComport.Items.Add(pacPort.portName);
                }
                // Appended after every COM name, so TCP is always the last item in this branch.
                cboComport.Items.Add("TCP");

                // j counts the pool entries listed above, including ones whose client port is
                // null. The first entry whose client is activated gives selectIndex, which is used
                // directly as the combo index.
                foreach (pacCOM pacPort in ClientPool.pacPortList)
                {
                    if (pacPort == null) continue;
                    if (pacPort.isBackplaneCOM || pacPort.xVBoard) continue;
                    // An entry whose pool client is missing still occupies a combo slot, so j must
                    // advance for it as well.
                    clientP = ClientPool.GetClientPort(pacPort.portNum);
                    if (clientP == null) { j++; continue; }
                    if (clientP.sOption.activated)
                    {
                        // selectIndex starts at -1, and this is its only write. If no pool client
                        // is activated, the first combo item is chosen instead.
                        selectIndex = j;
                        break;
                    }
                    else j++;
                }
                // Setting SelectedIndex raises cboComport_SelectedIndexChanged, which replaces
                // clientP again. After the loop above, clientP holds whichever pool client was
                // inspected last, and that value does not survive this call.
                if (selectIndex == -1) cboComport.SelectedIndex = 0; else cboComport.SelectedIndex = selectIndex;
            }

            // This adds BaudRateSelection[10] down to [3], eight entries with the highest index
            // first, so combo index k maps to BaudRateSelection[10 - k]. The array needs at least
            // 11 entries.
            for (int i = 10; i >= 3; i--)
            {
                cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
            }
            // Var.checksumStr must hold at least two entries.
            cboChecksum.Items.Add(Var.checksumStr[0]);
            cboChecksum.Items.Add(Var.checksumStr[1]);

            // Var.parityS and Var.parityString need at least four entries each; they are shown as
            // "<parityS>-<parityString>".
            for (int i = 0; i < 4; i++)
            {
                // Parity item i pairs entry i of both arrays, so combo index and array index
                // match.
                cboParity.Items.Add(Var.parityS[i] + "-" + Var.parityString[i]);
            }//for

            // load remote id or address; i = remote id
            string addressItem = string.Empty;
            // Item position equals the address, and each item shows decimal then two-digit hex,
            // for example 26 gives "26[1A]". The 256 entries cover 0 up to maxAA, which is 0xFF.
            for (int i = 0; i < 256; i++)
            {
                if (i == 0)
                {
                    // Gives the same text that the format below would produce for 0.
                    addressItem = "0[00]";
                }
                else
                {
                    addressItem = string.Format("{0}[{1:X2}]", i, i);
                }
                cboAddress.Items.Add(addressItem);
            }
            // Address 0 is the default, shown as 0[00].
            cboAddress.SelectedIndex = 0;

            // Each of these picks the first item: protocolStr[0], checksumStr[0] and parity pair
            // 0.
            cboProtocol.SelectedIndex = 0;
            // Index 0 is the first baud item added, BaudRateSelection[10], so the highest index in
            // that range is the default.
            cboBaudrate.SelectedIndex = 0;
            cboChecksum.SelectedIndex = 0;
            cboParity.SelectedIndex = 0;
            LoadVer();
            // Checking rdo7K runs rdo7K_CheckedChanged, which replaces the designer's model list
            // with the 7K list. It also unchecks the other family radios, because they share
            // tbAutoConfig. Their handlers fire too but do nothing when unchecked.
            rdo7K.Checked = true;
            
            // rdoGAS stays hidden here and in btnConfig_Click, so the GAS list is never offered
            // from these controls.
            rdoGAS.Visible = false;
        }
        #endregion



        /// <summary>
        /// Clears the plugin list so no plugin receives events after the form closes, then signals
        /// that shutdown may proceed.
        /// </summary>
        private void frmRemoteConfig_Closing(object sender, CancelEventArgs e)
        {
            if (Utility.objList.Count > 0)
            {
                Utility.objList.Clear();
            }
            // Set only after the plugin list is cleared. A caller that sees true can rely on no
            // plugin still being registered by this form.
            canShutdown = true;
        }

        private void frmRemoteConfig_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, including the first showing and each return from a child
            // dialog such as the TCP form or the file picker.
            activated = true;
        }

        #region Configuration
        /// <summary>
        /// Selecting the placeholder raises the selection handler, which then does nothing. rdoGAS
        /// is not shown here.
        /// </summary>
        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            // Only the picker is revealed here; the port, protocol and file controls keep their
            // state.
            lbSelIO.Visible = true;
            cboRemoteID.Visible = true;
            cboRemoteID.SelectedIndex = 0;
            rdo7K.Visible = true;
            rdo87K.Visible = true;
            rdotM.Visible = true;
        }
        private void cboRemoteID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Logged on every index change, including the placeholder and the reset to -1 after a
            // failed load.
            Document.TLog("Search", "\n==> Remote Load IO Form");
            // Index 0 is always the "Select I/O" placeholder that the family radios insert, so it
            // never loads a module.
            if (cboRemoteID.SelectedIndex > 0)
            {
                // A fresh CIO is built for every selection, so nothing carries over from a
                // previously chosen model or loaded file.
                io = new CIO(clientP);
                // A new module starts with a 500 ms timeout, parity 0, 8 data bits, 1 stop bit and
                // FF 0, and with protocol 1 while its INI is read.
                io.useTimeout = 500;
                io.useParity = 0;
                io.useDataBit = 8;
                io.useStopBit = 1;
                io.FF = 0;
                io.module.ID = cboRemoteID.Text;
                io.module.Aliases = io.module.ID;
                io.useProtocol = 1;
                // io goes by ref, so every value read below comes from the object this call leaves
                // behind.
                bool status = Document.LoadModuleINI(io.module.ID, ref io);
                // These IDs always get moduleType -1, even when they start with 80, which would
                // otherwise give 0 below.
                if (io.module.ID.IndexOf("8018") >= 0 || io.module.ID.IndexOf("9018") >= 0 ||
                    io.module.ID.IndexOf("8015") >= 0 || io.module.ID.IndexOf("9015") >= 0)
                {
                    // 87K -> -1 I/O 
                    // 80K -> 0 AI/O
                    io.module.moduleType = -1;
                }
                else
                {
                    // This needs an ID of at least two characters. It runs before the try block
                    // below, so a shorter ID throws out of the handler.
                    if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                        io.module.moduleType = 0;
                    else
                        io.module.moduleType = -1;
                }
                // Sets the offline defaults: firmware and hardware version 0, no slot, remote and
                // offline. The ID is set again from the combo text so it matches the selection,
                // whatever the INI load left in it.
                io.module.configFirmware = "0";
                io.module.Firmware = "0";
                io.module.hVersion = 0;
                io.module.ID = cboRemoteID.Text;
                io.ifDebug = Utility.Debug;
                io.isRemote = true;
                io.slotLocate = -1;
                io.isOffline = true;
                // The version check runs with protocol 0. Support is then checked for protocol 1
                // and then for protocol 0, so useProtocol is left at 0.
                io.useProtocol = 0;

                // io goes by ref, so the version check may change any field before the port and
                // protocol are set below.
                ParamenterSupport.CheckVersionSupport(ref io);

                // The current clientP supplies the port. A port change made after this selection
                // does not reach this io.
                io.usePort = clientP.portNum;
                io.netAddress = 0;
                io.useProtocol = 1;
                io.CheckProtocolSupport(ref io, Utility.Debug);

                io.useProtocol = 0;
                io.CheckProtocolSupport(ref io, Utility.Debug);

                // IDs starting with 87 or Z get useBaudrate 10; all others get 6. For
                // supportedProtocol: Z gives 1, 87 gives 0, t or T gives 3, and otherwise it is 1
                // only when there is a mod command list.
                if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 1) == "Z")
                {
                    io.useBaudrate = 10;
                    if (io.module.ID.Substring(0, 1) == "Z")
                        io.supportedProtocol = 1;
                    else
                        io.supportedProtocol = 0;
                }
                else
                {
                    io.useBaudrate = 6;
                    if (io.module.ID.Substring(0, 1).ToLower() == "t")
                           io.supportedProtocol = 3;
                    else
                    {
                        if (io.hasModCmdList)
                            io.supportedProtocol = 1;
                        else
                            io.supportedProtocol = 0;
                    }
                }


                try
                {
                    // Models without an offline command list hide the whole model picker,
                    // including rdoGAS, and stop here.
                    if (!io.hasOfflineCmdList)
                    {
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdotM.Visible = false;
                        rdoGAS.Visible = false;
                        EventCenter.Raise("Not Support For " + cboRemoteID.Text,"Select IO");
                        // io keeps the rejected model until the next selection or file load
                        // replaces it.
                        return;
                    }
                    // This overrides the prefix rule above: without a mod command list, even a
                    // t-prefixed model ends up with protocol 0.
                    if (!io.hasModCmdList) io.supportedProtocol = 0;
                    io.netAddress = 0;
                    io.needShow = true;
                    io.doModel = false;
                    // These are the same flags btnOK_Click sets before its own LoadIO call, so
                    // both routes open the module UI the same way.
                    io.wantSetProtocol = 0;
                    // The UI assembly is looked up by the module's DLL name under the application
                    // folder, as <app>\system\ioLib\<moduleDLL>.dll.
                    Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, true);
                }
                catch (Exception ex)
                {
                    lbSelIO.Visible = false;
                    cboRemoteID.Visible = false;
                    rdo7K.Visible = false;
                    rdo87K.Visible = false;
                    // Reports the failure through EventCenter, with the exception text first and
                    // the model named in the second argument.
                    EventCenter.Raise(ex.Message, "Select IO Not Support For " + cboRemoteID.Text);
                    // Setting -1 raises this handler again, but the index > 0 check makes that
                    // call do nothing beyond the log line.
                    cboRemoteID.SelectedIndex = -1;
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the same prefix rule as the selection handler, then lets io run its own protocol
        /// check.
        /// </summary>
        private void CheckProtocolSupport(ref CIO io)
        {
            Boolean isExtend = false;

            if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 1) == "Z")
            {
                io.useBaudrate = 10;
                if (io.module.ID.Substring(0, 1) == "Z")
                    io.supportedProtocol = 1;
                else
                    io.supportedProtocol = 0;
            }
            else
            {

                io.useBaudrate = 6;
                if (io.module.ID.Substring(0, 1).ToLower() == "t")
                      io.supportedProtocol = 3;
                else
                {
                    if (io.hasModCmdList)
                        io.supportedProtocol = 1;
                    else
                        io.supportedProtocol = 0;
                }
            }
            // Runs after the prefix rule, so io's own check sees the baud rate and protocol just
            // chosen.
            io.CheckProtocolSupport(ref io, Utility.Debug);

        }

        #region Offline configure
        /// <summary>
        /// Replaces io with the module read from a file the user picks, then shows that file's
        /// comments, which reveals the Next and Cancel buttons that act on it.
        /// </summary>
        private void btnByFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A new dialog replaces the designer one, so the designer's filter and default
                // file name do not apply; only the starting folder is set.
                opDlg = new OpenFileDialog();
                opDlg.InitialDirectory = Document.remoteConfigPath;
                string openpath = Document.remoteConfigPath;

                if (opDlg.ShowDialog() == DialogResult.OK)
                {
                    // The file name and its folder are kept apart; the file is read from the
                    // folder it was picked in.
                    string[] pathParts = opDlg.FileName.Split('\\');
                    // The last backslash-separated part is the file name; for example,
                    // C:\cfg\a.txt gives a.txt.
                    configFile = pathParts[pathParts.Length - 1];
                    configPath = opDlg.FileName.Substring(0, opDlg.FileName.Length - configFile.Length);
                    string status = string.Empty;
                    // Built with the current clientP and marked offline before OffLineIO reads the
                    // file into it.
                    CIO tempio = new CIO(clientP);
                    tempio.isOffline = true;
                    // The returned CIO replaces tempio. If it is null, the next line throws inside
                    // the try and io is left null, which btnOK_Click checks before loading.
                    tempio = OffLineIO.GetOfflineIOFromFile(tempio, configPath, configFile, ref status);
                    io = tempio;
                    io.operateMode = 1;
                    io.usePort = clientP.portNum;
                    // The client's interface value is cast to short to fit the useInterface field.
                    io.useInterface = (short)clientP.CommInterface;
                    io.ifDebug = Utility.Debug;
                    // Runs only after io has been replaced, so the comments shown always belong to
                    // the file now held in io.
                    ShowComment(true);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are written only to the console. This call then shows no message box
                // and does not reveal the comment view.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Shows or hides the comment view and the Next and Cancel buttons together. Showing it
        /// reloads the comment lines of configFile, each ending in CRLF; an empty list leaves the
        /// box empty.
        /// </summary>
        public void ShowComment(bool s)
        {
            // These four controls always change visibility together. The model picker is not
            // touched, so both views can be visible at once.
            lbComments.Visible = s;
            txtComment.Visible = s;
            btnOK.Visible = s;
            btnCancel.Visible = s;

            // Show the comments of the file
            if (s)
            {
                txtComment.Text = "";
                // The shared comment list is cleared before each reload.
                OffLineIO.INIComment = new List<string>();
                List<string> tlist = new List<string>();
                // Comments are read from the same folder and file name that btnByFile_Click
                // stored, so a file must have been picked first.
                tlist = OffLineIO.LoadRemoteComment(configPath, configFile);
                if (tlist.Count > 0)
                {

                    foreach (String cm in tlist)
                    {
                        // Appends each line with CRLF, so the text always ends with a line break
                        // when there is at least one comment.
                        txtComment.Text += cm + "\r\n";
                    }
                }
            }
        }
        #endregion

        #region OK, Cancel, Show Comment
        /// <summary>
        /// io and gIO keep the client they were built with; only CIO objects created after this
        /// change use the new clientP.
        /// </summary>
        private void cboComport_SelectedIndexChanged(object sender, EventArgs e)
        {
            DialogResult rs = DialogResult.None;
            // When the pool has ports, the last item is always "TCP". Cancelling the TCP dialog
            // falls back to index 0; since the index then changes, this handler runs again for
            // that entry.
            if (cboComport.SelectedIndex == cboComport.Items.Count - 1)
            {
                // tcp mode
                frmRemoteTCP tcpForm = new frmRemoteTCP();
                rs = tcpForm.ShowDialog();
                if (rs != DialogResult.OK)
                {
                    // When COM1 is the only item, the index is already 0, so setting it again
                    // raises no second change event and no loop occurs.
                    cboComport.SelectedIndex = 0;
                }
                else
                {
                    // Only an accepted TCP dialog replaces clientP; COM entries take their client
                    // from the pool instead, or a new one for a port that has none there.
                    clientP = tcpForm.clientP;
                }
            }
            else
            {
                if (cboComport.Text.IndexOf("COM") >= 0)
                {
                    // Everything after the first three characters must parse as a number; for
                    // example, COM12 gives port 12.
                    Int16 portNum = Convert.ToInt16(cboComport.Text.Substring(3));
                    clientP = ClientPool.GetClientPort(portNum);
                    if (clientP == null) clientP = new ClientPort(portNum);
                }
            }
        }


        /// <summary>
        /// Opens the module UI for the file loaded by btnByFile_Click. It can only be reached
        /// through the Next button that ShowComment(true) reveals.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The comment view is hidden first, so a failed load below does not leave the Next
            // button showing.
            ShowComment(false);
            // Casting to Object makes this a plain reference check that no overloaded operator on
            // CIO can change.
            if (((Object)io) == null) MessageBox.Show("Invalid Configuration file " + configFile, "Load File Error");
            else
            {
                     try
                     {
                         // Remembers the file and folder in OffLineIO's static fields before the
                         // module UI is opened.
                         OffLineIO.oldFile = configFile;
                         OffLineIO.oldPath = configPath;
                         FileInfo aa = new FileInfo(configPath + configFile);
                         // These flags are set again because the file load does not set them, so
                         // the module UI opens as a remote module.
                         io.isRemote = true;
                         io.doModel = false;
                         io.needShow = true;
                         Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, true);
                     }
                     catch (Exception ex)
                     {
                         // The failure is reported with the module ID, and the comment view stays
                         // hidden because it was closed first.
                         EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");
                     }
                }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the comment view but keeps io and the remembered file; Next is simply no
            // longer offered.
            ShowComment(false);
        }
        #endregion


        #region Remote ID selcetion
        /// <summary>
        /// Clicking the tab page hides any open file comments.
        /// </summary>
        private void tbAutoConfig_Click(object sender, EventArgs e)
        {
            ShowComment(false);
        }


        #region Remote IO Selection
        /// <summary>
        /// Each family radio rebuilds the model list with the placeholder at index 0. The Checked
        /// test is needed because unchecking a radio also raises CheckedChanged.
        /// </summary>
        private void rdo7K_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo7K.Checked)
            {   
                cboRemoteID.Items.Clear();
                // Every family handler inserts this same placeholder first, which is why the
                // selection handler skips index 0.
                cboRemoteID.Items.Add("Select I/O");

                // Every ID the list returns is added in order after the placeholder, so model
                // positions start at 1.
                List<string> IDlist = IOList.Load7KList();
                foreach (string IOID in IDlist)
                {
                    cboRemoteID.Items.Add(IOID);
                }
                
            }
        }

        private void rdo87K_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo87K.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                List<string> IDlist = IOList.Load87KList();
                foreach (string IOID in IDlist)
                {
                    cboRemoteID.Items.Add(IOID);
                }
            }
        }

        private void rdoOthers_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// Follows the same pattern as the 7K handler but uses the tM list; rdotM is made visible
        /// by btnConfig_Click.
        /// </summary>
        private void rdotM_CheckedChanged(object sender, EventArgs e)
        {
            if (rdotM.Checked)  
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                List<string> IDlist = IOList.LoadtMList();
                foreach (string IOID in IDlist)
                {
                    cboRemoteID.Items.Add(IOID);
                }
            }
        }
        #endregion

        #region GAS sensor series
        
        /// <summary>
        /// Fills the model list from IOList.LoadGASList when rdoGAS becomes checked, in the same
        /// way as the other family handlers.
        /// </summary>
        private void rdoGAS_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoGAS.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");

                List<string> IDlist = IOList.LoadGASList();
                foreach (string IOID in IDlist)
                {
                    cboRemoteID.Items.Add(IOID);
                }
            }
        }
        
        #endregion

        #region Text UI
        /// <summary>
        /// Loads system parameters and translated text, then walks the control tree up to three
        /// levels deep. It sets fonts on top-level controls and replaces any trimmed text found in
        /// gIO.uiName with the uiValue entry at the same index.
        /// </summary>
        private void LoadUIText()
        {
            // Must run before the Var font settings are read in the loop below.
            Document.LoadSystemPara();
            System.Drawing.FontStyle fontType = System.Drawing.FontStyle.Regular;
            float fSize = 10;
            int index = 0;
            // gIO goes by ref, so the uiName and uiValue lists used below are whatever this call
            // leaves in it.
            Document.LoadUIText(ref gIO);

            try
            {

                foreach (Control c in this.Controls)
                {
                    // Set Font Type and Size
                    if (Var.fontStype == 0)
                        fontType = System.Drawing.FontStyle.Regular;
                    else
                        fontType = System.Drawing.FontStyle.Bold;
                    fSize = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        // Only top-level controls get a new font here. Children inherit it as the
                        // ambient font unless the designer gave them their own, as it did for the
                        // PMingLiU combo boxes and the comment box.
                        c.Font = new Font("Arial", fSize, fontType);
                    }
                    else
                    {
                        c.Font = new Font("Tahoma", fSize, fontType);
                    }

                    // Combo boxes fall through every branch, so their items and text are never
                    // translated.
                    if (c is ComboBox)
                    {
                    }
                    else if (c is Panel)
                    {
                        Panel p = (Panel)c;
                        foreach (Control ctl in p.Controls)
                        {
                            if (ctl is ComboBox)
                            {
                            }
                            else if (ctl is TextBox)
                                continue;
                            else if (ctl is NumericUpDown)
                                continue;
                            else if (ctl is ListBox)
                                continue;
                            else
                            {
                                index = 0;
                                // If uiValue is shorter than uiName, a match past its end throws.
                                // The outer catch then stops the translation of all remaining
                                // controls.
                                foreach (String oldContent in gIO.uiName)
                                {
                                    // Matching is exact and case-sensitive after trimming the
                                    // control text. For example, a control showing "Exit " matches
                                    // a uiName entry "Exit".
                                    if (ctl.Text.Trim() == oldContent)
                                    {
                                        // After translation, labels, buttons and check boxes get a
                                        // fixed height so the new text fits the layout.
                                        ctl.Text = gIO.uiValue[index];
                                        if (ctl is Label)
                                            ctl.Height = 20;
                                        else if (ctl is Button)
                                            ctl.Height = 26;
                                        else if (ctl is CheckBox)
                                            ctl.Height = 25;
                                        break;
                                    }
                                    index++;
                                }
                            }
                        }
                    }
                    // Another TabControl in First Level TabControl
                    else if (c is TabControl)
                    {
                        // At load the only page left here is tbAutoConfig, because the About tab
                        // was removed first.
                        TabControl t = (TabControl)c;
                        for (int i = 0; i < t.TabPages.Count; i++)
                        {
                            index = 0;
                            foreach (String oldContent in gIO.uiName)
                            {
                                // Tab page captions are matched the same way, but their height is
                                // left unchanged.
                                if (t.TabPages[i].Text.Trim() == oldContent)
                                {
                                    t.TabPages[i].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }
                            foreach (Control sc in t.TabPages[i].Controls)
                            {
                                if (sc is ComboBox)
                                {
                                }
                                else if (sc is TextBox)
                                    continue;
                                else if (sc is NumericUpDown)
                                    continue;
                                else if (sc is ListBox)
                                    continue;
                                else if (sc is Panel)
                                {
                                    Panel p = (Panel)sc;
                                    foreach (Control ctl in p.Controls)
                                    {
                                        if (ctl is ComboBox)
                                        {
                                        }
                                        else if (ctl is TextBox)
                                            continue;
                                        else if (ctl is NumericUpDown)
                                            continue;
                                        else if (ctl is ListBox)
                                            continue;
                                        else if (ctl is Panel)
                                        {
                                            Panel pa = (Panel)ctl;
                                            foreach (Control ctlc in pa.Controls)
                                            {
                                                if (ctlc is ComboBox)
                                                {
                                                }
                                                else if (ctlc is TextBox)
                                                    continue;
                                                else if (ctlc is NumericUpDown)
                                                    continue;
                                                else if (ctlc is ListBox)
                                                    continue;
                                                else
                                                {
                                                    index = 0;
                                                    foreach (String oldContent in gIO.uiName)
                                                    {
                                                        if (ctlc.Text.Trim() == oldContent)
                                                        {
                                                            ctlc.Text = gIO.uiValue[index];
                                                            if (ctlc is Label)
                                                                ctlc.Height = 20;
                                                            else if (ctlc is Button)
                                                                ctlc.Height = 26;
                                                            else if (ctlc is CheckBox)
                                                                ctlc.Height = 25;
                                                            break;
                                                        }
                                                        index++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            index = 0;
                                            foreach (String oldContent in gIO.uiName)
                                            {
                                                if (ctl.Text.Trim() == oldContent)
                                                {
                                                    ctl.Text = gIO.uiValue[index];
                                                    if (ctl is Label)
                                                        ctl.Height = 20;
                                                    else if (ctl is Button)
                                                        ctl.Height = 26;
                                                    else if (ctl is CheckBox)
                                                        ctl.Height = 25;
                                                    break;
                                                }
                                                index++;
                                            }
                                        }

                                    }
                                }
                                else if (sc is TabControl)
                                {
                                    TabControl tc = (TabControl)sc;
                                    for (int j = 0; j < tc.TabPages.Count; j++)
                                    {
                                        index = 0;
                                        foreach (String oldContent in gIO.uiName)
                                        {
                                            if (tc.TabPages[j].Text.Trim() == oldContent)
                                            {
                                                tc.TabPages[j].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }
                                        foreach (Control ctl in tc.TabPages[j].Controls)
                                        {
                                            if (ctl is ComboBox)
                                            {
                                            }
                                            else if (ctl is TextBox)
                                                continue;
                                            else if (ctl is NumericUpDown)
                                                continue;
                                            else if (ctl is ListBox)
                                                continue;
                                            else if (ctl is Panel)
                                            {
                                                Panel p = (Panel)ctl;
                                                foreach (Control ctlp in p.Controls)
                                                {
                                                    if (ctlp is ComboBox)
                                                    {
                                                    }
                                                    else if (ctlp is TextBox)
                                                        continue;
                                                    else if (ctlp is NumericUpDown)
                                                        continue;
                                                    else if (ctlp is ListBox)
                                                        continue;
                                                    else
                                                    {
                                                        index = 0;
                                                        foreach (String oldContent in gIO.uiName)
                                                        {
                                                            if (ctlp.Text.Trim() == oldContent)
                                                            {
                                                                ctlp.Text = gIO.uiValue[index];
                                                                if (ctlp is Label)
                                                                    ctlp.Height = 20;
                                                                else if (ctlp is Button)
                                                                    ctlp.Height = 26;
                                                                else if (ctlp is CheckBox)
                                                                    ctlp.Height = 26;
                                                                break;
                                                            }
                                                            index++;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                index = 0;
                                                foreach (String oldContent in gIO.uiName)
                                                {
                                                    if (ctl.Text.Trim() == oldContent)
                                                    {
                                                        ctl.Text = gIO.uiValue[index];
                                                        if (ctl is Label)
                                                            ctl.Height = 20;
                                                        else if (ctl is Button)
                                                            ctl.Height = 26;
                                                        else if (ctl is CheckBox)
                                                            ctl.Height = 25;
                                                        break;
                                                    }
                                                    index++;
                                                }
                                            }

                                        }
                                    }
                                }


                                else
                                {
                                    // The family radios land here. RadioButton does not derive
                                    // from CheckBox, so they are translated but keep their
                                    // designer height.
                                    index = 0;
                                    foreach (String oldContent in gIO.uiName)
                                    {
                                        if (sc.Text.Trim() == oldContent)
                                        {
                                            sc.Text = gIO.uiValue[index];
                                            if (sc is Label)
                                                sc.Height = 20;
                                            else if (sc is Button)
                                                sc.Height = 26;
                                            else if (sc is CheckBox)
                                                sc.Height = 25;
                                            break;
                                        }
                                        index++;
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox)
                        continue;
                    else
                    {
                        // Top-level controls such as btnExit, btnSaveAs, the parameter labels and
                        // the status bar are matched in this branch.
                        index = 0;
                        foreach (String oldContent in gIO.uiName)
                        {
                            if (c.Text.Trim() == oldContent)
                            {
                                c.Text = gIO.uiValue[index];
                                if (c is Label)
                                    c.Height = 20;
                                else if (c is Button)
                                    c.Height = 26;
                                else if (c is CheckBox)
                                    c.Height = 25;
                                break;
                            }
                            index++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }


        }
        #endregion

        #region SAVE UI Language
        /// <summary>
        /// Records each control's name and trimmed text into gIO through Document.AddUITextToIO.
        /// This builds the English list that the load handler saves and that LoadUIText matches
        /// against.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty; string text = string.Empty; string func = string.Empty;
            try
            {
                // Walks the top-level controls, the pages of a tab control and one nested tab
                // control inside a page. It does not look inside panels, even though LoadUIText
                // does.
                foreach (Control c in this.Controls)
                {
                    // Combo boxes fall into the empty branch and add nothing, matching LoadUIText,
                    // which never translates them.
                    if (c is ComboBox)
                    {
                    }
                    else if (c is TextBox)
                        continue;
                    else if (c is TabControl)
                    {
                        TabControl t = (TabControl)c;
                        for (int i = 0; i < t.TabPages.Count; i++)
                        {
                            // At load this records tbAutoConfig, because the About page is already
                            // removed.
                            name = t.TabPages[i].Name.Trim();
                            text = t.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(name, text, gIO);
                            foreach (Control sc in t.TabPages[i].Controls)
                            {
                                if (sc is ComboBox)
                                {
                                }
                                else if (sc is TextBox)
                                    continue;
                                else if (sc is NumericUpDown)
                                    continue;
                                else if (sc is ListBox)
                                    continue;
                                else if (sc is TabControl)
                                {
                                    TabControl tt = (TabControl)sc;
                                    for (int j = 0; j < tt.TabPages.Count; j++)
                                    {
                                        name = tt.TabPages[j].Name.Trim();
                                        text = tt.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(name, text, gIO);
                                        foreach (Control ssc in tt.TabPages[j].Controls)
                                        {
                                            if (ssc is ComboBox)
                                            {
                                            }
                                            else if (ssc is TextBox)
                                                continue;
                                            else if (ssc is NumericUpDown)
                                                continue;
                                            else if (ssc is ListBox)
                                                continue;
                                            else
                                            {
                                                name = ssc.Name.Trim();
                                                text = ssc.Text.Trim();
                                                // Controls with empty text are skipped, but tab page
                                                // names are always added, even when the page text is
                                                // empty.
                                                if (text != "" && text != null)
                                                {
                                                    Document.AddUITextToIO(name, text, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // On tbAutoConfig this picks up the radios, buttons and
                                    // labels; lbSelIO has no designer text and is skipped.
                                    name = sc.Name.Trim();
                                    text = sc.Text.Trim();
                                    if (text != "" && text != null)
                                    {
                                        Document.AddUITextToIO(name, text, gIO);
                                    }
                                }
                            }
                        }
                    }

                    else if (c is ListBox)
                        continue;

                    else
                    {
                        // Top-level controls with text, such as btnExit and the parameter labels,
                        // are recorded here, while the empty status bar is skipped.
                        name = c.Name.Trim();
                        text = c.Text.Trim();
                        if (text != "" && text != null)
                        {
                            Document.AddUITextToIO(name, text, gIO);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }
        #endregion

        #region EventHandler
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Messages are shown only after the form has been activated and before Exit is
            // pressed. exceptionSource is the body and msg is the caption.
            if (activated)
            MessageBox.Show(exceptionSource, msg);
        }

        private void OnConfigEvent(int grade, string title, string message)
        {
        }
        #endregion

        #region Ver.
        /// <summary>
        /// Each line reads "&lt;name&gt;.dll Version :&lt;version&gt;".
        /// </summary>
        private void LoadVer()
        {
            // The About list is filled even though its tab was removed at load.
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
        }
        #endregion
        #region Offline Save



        public void SaveOffCmd()
        {
        }


        #endregion

        #region added from Expert mode  removed in status status
        private short port = 1;
        /// <summary>
        /// Set again to 500 at load. Model CIO objects set their own useTimeout in the selection
        /// handler instead.
        /// </summary>
        private short useTimeout = 500;
        /// <summary>
        /// Set on every Activated event and cleared only by the Exit button.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// -1 means no activated pool client was found at load; only the load handler writes it.
        /// </summary>
        private int selectIndex = -1;
        #endregion

    }
}
