/*
 * Scans each backplane slot for a module, reads a saved INI file of per-slot settings and sends
 * those settings back to a chosen slot, showing the results in tabbed lists. The constructor picks
 * the port and the first slot number from the platform code, and InitUI builds one row of labels
 * and buttons per slot. The Load handler then opens the port and calls ScanIO, which fills
 * gSlotIO. btnLoadConfig_Click resets per-slot state, parses the INI through LoadAndRestoreIO and,
 * after the frmDes dialog, reads descriptions from a matching .cfg file through LoadConfigDesc.
 * Each Restore button runs RestoreIO and ShowSettingDetail for its slot, so a scan must come
 * before loading, and loading before restoring.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Threading;

namespace LANNOTRA
{
    public class frm_AutoConfig : System.Windows.Forms.Form
    {
        /// <summary>
        /// Slot result codes. Codes 0 to 10 are also indexes into SlotStatusStr, so a result such
        /// as SLOTWRONGID (7) is shown as SlotStatusStr[7]. RestoreIO always ends with either
        /// SLOTOK or SLOTCMDERR after its final tally.
        /// </summary>
        public static readonly short SLOTOK = 0;
        public static readonly short SLOTEMPTY = 1;
        public static readonly short SLOTFIRM = 2;
        public static readonly short SLOTCMDERR = 3;
        public static readonly short SLOTCMDFORMATERR = 4;
        public static readonly short SLOTCMDFAIL = 5;
        public static readonly short SLOTLOSTIO = 6;
        public static readonly short SLOTWRONGID = 7;
        public static readonly short SLOTINITFAIL = 8;
        public static readonly short SLOTADDRESSERR = 9;
        public static readonly short SLOTCMDCNTERR = 10;
        public static readonly short AUTODISABLE = 128;
        public static readonly short AUTOINITFAIL = 129;
        /// <summary>
        /// Per-command result codes 0 to 5, used as indexes into the six-entry CmdStatusStr.
        /// RestoreIO's tally counts CMDOK and CMDNOEXECUTE as success and every other code as a
        /// slot error.
        /// </summary>
        public static readonly short CMDOK = 0;
        public static readonly short CMDFAILED = 1;
        public static readonly short CMDNORESPONSE = 2;
        public static readonly short CMDNOEXECUTE = 3;
        public static readonly short CMDNOTSUPPORT = 4;
        public static readonly short CMDCHECKSUMERROR = 5;
        public static readonly short PROTOCOLNOTSUPPORT = 0x100;

        private IContainer components;

        /// <summary>
        /// Static, so one value is shared by every instance of the form. It is the file handed to
        /// the Document load and save calls and the log name given to TLog.
        /// </summary>
        private static string configFile = String.Empty;
        /// <summary>
        /// Public flag that frm_AutoConfig_Closing sets to true as soon as the form begins to
        /// close.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// gIO carries the UI text tables (uiName, uiValue) and the LangSaved flag. gSlotIO holds
        /// one CIO per slot, indexed by slot number and created by ScanIO for each present slot.
        /// </summary>
        public CIO gIO;
        public CIO[] gSlotIO;

        private string pathString;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER whose Path value the Load handler shows in the status
        /// bar.
        /// </summary>
        private string keyPathString = @"SOFTWARE\Apps\Dcon_Utility";
        /// <summary>
        /// Set by LoadAndRestoreIO when a slot header longer than seven characters marks the older
        /// INI layout. It changes how ShowSettingDetail lays out descriptions and stops firmware
        /// from the file overwriting loadedSlotFirmware. btnLoadConfig_Click clears it before each
        /// load.
        /// </summary>
        private bool oldVersion = false;

        //UI Text translate
        FormUICtrl uiCtrl;

        /// <summary>
        /// Registry keys opened in frm_AutoConfig_Load only to read the Path value.
        /// </summary>
        private RegistryKey programName;
        private RegistryKey start;
        private int slotCount = 0;
        /// <summary>
        /// True from the Activated event until Exit or Closing; OnExceptionMessage and
        /// OnConfigEvent do nothing while it is false. No handler resets it when the form merely
        /// loses focus.
        /// </summary>
        private bool activated = false;

        private short[] slotConfigStatus;

        //Slot Status
        private static string[] SlotStatusStr = new string[20];

        //Command status
        private static string[] CmdStatusStr = new string[6];

        /// <summary>
        /// Path of the .cfg description file that btnLoadConfig_Click derives from the last loaded
        /// INI name.
        /// </summary>
        private static string ioDesFilePath = string.Empty;
        /// <summary>
        /// Saved ID and firmware per slot from the loaded file, indexed by slot number, with room
        /// for slots 0 to 8. Static, so the values outlive the form; btnLoadConfig_Click clears
        /// them for present slots.
        /// </summary>
        private static string[] loadedSlotFirmware = new string[] { "", "",
                                                                    "", "",
                                                                    "", "",
                                                                    "", "", ""};
        private static string[] loadedSlotID = new string[] { "", "",
                                                              "", "",
                                                              "", "",
                                                              "", "", ""};

        /// <summary>
        /// One Show Description and one Restore Settings button per slot, created by InitUI. Each
        /// Tag holds the slot number, which ShowConfigHandle and RestoreHandle parse back.
        /// </summary>
        private Button[] btnIODesc;
        private Button[] btnRestore;

        /// <summary>
        /// Builds the fixed controls: a five-page tab control (restore, setting details, results,
        /// command log, about), the load and exit buttons and the status bar. InitUI adds the
        /// per-slot rows later onto tab page 0. The Load handler removes the About page, so the
        /// details page ends up at index 1.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_AutoConfig));
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.tabAutoConfig = new System.Windows.Forms.TabControl();
            this.tbAutoConfig = new System.Windows.Forms.TabPage();
            this.btnScan = new System.Windows.Forms.Button();
            this.lbScaned = new System.Windows.Forms.Label();
            this.lbConfigStatus = new System.Windows.Forms.Label();
            this.lbSlot = new System.Windows.Forms.Label();
            this.lbConfigIO = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lstComment = new System.Windows.Forms.ListBox();
            this.tbDesc = new System.Windows.Forms.TabPage();
            this.lstSettingDesc = new System.Windows.Forms.ListBox();
            this.tbResult = new System.Windows.Forms.TabPage();
            this.lstResult = new System.Windows.Forms.ListBox();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAutoConfig.SuspendLayout();
            this.tbAutoConfig.SuspendLayout();
            this.tbDesc.SuspendLayout();
            this.tbResult.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // svDlg
            // 
            this.svDlg.FileName = "Cmd_Config";
            this.svDlg.Filter = "*.txt | *.csv";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 464);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(836, 24);

            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.btnLoadConfig.Location = new System.Drawing.Point(134, 421);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(385, 34);
            this.btnLoadConfig.TabIndex = 44;
            this.btnLoadConfig.Text = "Load configured INI file";
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // tabAutoConfig
            // 
            this.tabAutoConfig.Controls.Add(this.tbAutoConfig);
            this.tabAutoConfig.Controls.Add(this.tbDesc);
            this.tabAutoConfig.Controls.Add(this.tbResult);
            this.tabAutoConfig.Controls.Add(this.tbEvent);
            this.tabAutoConfig.Controls.Add(this.tbAbout);
            this.tabAutoConfig.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.tabAutoConfig.Location = new System.Drawing.Point(3, 3);
            this.tabAutoConfig.Name = "tabAutoConfig";
            this.tabAutoConfig.SelectedIndex = 0;
            this.tabAutoConfig.Size = new System.Drawing.Size(828, 412);
            this.tabAutoConfig.TabIndex = 43;
            // 
            // tbAutoConfig
            // 
            this.tbAutoConfig.Controls.Add(this.btnScan);
            this.tbAutoConfig.Controls.Add(this.lbScaned);
            this.tbAutoConfig.Controls.Add(this.lbConfigStatus);
            this.tbAutoConfig.Controls.Add(this.lbSlot);
            this.tbAutoConfig.Controls.Add(this.lbConfigIO);
            this.tbAutoConfig.Controls.Add(this.btnCancel);
            this.tbAutoConfig.Controls.Add(this.btnOK);
            this.tbAutoConfig.Controls.Add(this.lstComment);
            this.tbAutoConfig.Location = new System.Drawing.Point(4, 25);
            this.tbAutoConfig.Name = "tbAutoConfig";
            this.tbAutoConfig.Size = new System.Drawing.Size(820, 383);
            this.tbAutoConfig.Text = "Restore Configuration";

            this.btnScan.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.btnScan.Location = new System.Drawing.Point(7, 286);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(157, 34);
            this.btnScan.TabIndex = 43;
            this.btnScan.Text = "Scan backplane I/O";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lbScaned
            // 
            this.lbScaned.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbScaned.Location = new System.Drawing.Point(5, 10);
            this.lbScaned.Name = "lbScaned";
            this.lbScaned.Size = new System.Drawing.Size(119, 21);
            this.lbScaned.Text = "Scaned I/O";
            // 
            // lbConfigStatus
            // 
            this.lbConfigStatus.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbConfigStatus.Location = new System.Drawing.Point(206, 10);
            this.lbConfigStatus.Name = "lbConfigStatus";
            this.lbConfigStatus.Size = new System.Drawing.Size(242, 21);
            this.lbConfigStatus.Text = " Configured Status";
            this.lbConfigStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbSlot
            // 
            this.lbSlot.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbSlot.Location = new System.Drawing.Point(147, 10);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(58, 21);
            this.lbSlot.Text = "Slot";
            // 
            // lbConfigIO
            // 
            this.lbConfigIO.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbConfigIO.Location = new System.Drawing.Point(490, 10);
            this.lbConfigIO.Name = "lbConfigIO";
            this.lbConfigIO.Size = new System.Drawing.Size(134, 21);
            this.lbConfigIO.Text = "Setting details";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.btnCancel.Location = new System.Drawing.Point(688, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(102, 35);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.btnOK.Location = new System.Drawing.Point(7, 263);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(102, 35);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lstComment
            // 
            this.lstComment.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lstComment.Location = new System.Drawing.Point(0, 34);
            this.lstComment.Name = "lstComment";
            this.lstComment.Size = new System.Drawing.Size(817, 178);
            this.lstComment.TabIndex = 26;
            this.lstComment.Visible = false;
            // 
            // tbDesc
            // 
            this.tbDesc.Controls.Add(this.lstSettingDesc);
            this.tbDesc.Location = new System.Drawing.Point(4, 25);
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.Size = new System.Drawing.Size(820, 383);
            this.tbDesc.Text = "Details of I/O Setting";
            // 
            // lstSettingDesc
            // 
            this.lstSettingDesc.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lstSettingDesc.Location = new System.Drawing.Point(1, 3);
            this.lstSettingDesc.Name = "lstSettingDesc";
            this.lstSettingDesc.Size = new System.Drawing.Size(816, 370);
            this.lstSettingDesc.TabIndex = 116;
            // 
            // tbResult
            // 
            this.tbResult.Controls.Add(this.lstResult);
            this.tbResult.Location = new System.Drawing.Point(4, 25);
            this.tbResult.Name = "tbResult";
            this.tbResult.Size = new System.Drawing.Size(820, 383);
            this.tbResult.Text = "Configured Result";
            // 
            // lstResult
            // 
            this.lstResult.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lstResult.Location = new System.Drawing.Point(3, 1);
            this.lstResult.Name = "lstResult";
            this.lstResult.Size = new System.Drawing.Size(821, 386);
            this.lstResult.TabIndex = 115;
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(820, 383);
            this.tbEvent.Text = "Commands Log";

            // 
            // ckLogOption
            // 
            this.ckLogOption.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.ckLogOption.Location = new System.Drawing.Point(211, 351);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(149, 31);
            this.ckLogOption.TabIndex = 116;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // lstEvent
            // 
            this.lstEvent.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(814, 322);
            this.lstEvent.TabIndex = 114;
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 350);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(180, 31);
            this.btnSaveEvent.TabIndex = 115;
            this.btnSaveEvent.Text = "Save To path\\Log\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.btnClear.Location = new System.Drawing.Point(378, 350);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 31);
            this.btnClear.TabIndex = 113;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(820, 383);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lstAbout.Location = new System.Drawing.Point(3, -1);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(817, 370);
            this.lstAbout.TabIndex = 1;
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.btnExit.Location = new System.Drawing.Point(7, 421);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(104, 34);
            this.btnExit.TabIndex = 42;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);

            // 
            // frm_AutoConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(836, 488);
            this.Controls.Add(this.btnLoadConfig);
            this.Controls.Add(this.tabAutoConfig);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_AutoConfig";
            this.Text = "Restore Configuration For Backplane I-87K";
            this.Load += new System.EventHandler(this.frm_AutoConfig_Load);
            this.Closed += new System.EventHandler(this.frm_AutoConfig_Closed);
            this.Activated += new System.EventHandler(this.frm_AutoConfig_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_AutoConfig_Closing);
            this.tabAutoConfig.ResumeLayout(false);
            this.tbAutoConfig.ResumeLayout(false);
            this.tbDesc.ResumeLayout(false);
            this.tbResult.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Disposes the designer container when there is one, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Per-slot labels built by InitUI and indexed by slot number. lbScanIO shows the scanned
        /// module name, which LoadAndRestoreIO compares with the ID saved in the file; lbSlotStatus
        /// shows each slot's result text.
        /// </summary>
        private Label[] lbSlotIndex;
        private Label[] lbSlotStatus;
        private Label[] lbScanIO;
        private int ticksTime = 0;
		private Button btnScan;
        
        private OpenFileDialog opDlg;
        private SaveFileDialog svDlg;
        private StatusBar statusBar;
        private Button btnLoadConfig;

        private TabControl tabAutoConfig;
		private TabPage tbAutoConfig;
		private Label lbScaned;
		private Label lbConfigStatus;
		private Label lbSlot;
		private Label lbConfigIO;
		private Button btnCancel;
		private Button btnOK;
		private ListBox lstComment;
		private TabPage tbDesc;
		private ListBox lstSettingDesc;
		private TabPage tbResult;
		private ListBox lstResult;
		private TabPage tbEvent;
		private CheckBox ckLogOption;
		private ListBox lstEvent;
		private Button btnSaveEvent;
		private Button btnClear;
		private TabPage tbAbout;
		private ListBox lstAbout;
		private Button btnExit;
        /// <summary>
        /// Backplane port number and first slot number, chosen by the constructor from
        /// Utility.OSPlatform. slotBase offsets every per-slot loop and array index.
        /// </summary>
        private short usePort = 0;
        private byte slotBase = 0;

        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;
        private string savePath = String.Empty;

        /// <summary>
        /// Port used by the scan and restore CIO objects. The constructor replaces the passed-in
        /// client with the pooled port for usePort.
        /// </summary>
        private ClientPort clientp = null;

        /// <summary>
        /// gIO is built on the client passed in, but clientp is replaced further down by the pooled
        /// port for usePort, and the per-slot CIO objects later use that pooled port.
        /// InitializeComponent must run before InitUI, because InitUI adds rows to the designer's
        /// tab page and positions btnScan.
        /// </summary>
        public frm_AutoConfig(ClientPort client)
        {
            // Client port
            this.clientp = client;
            
            gIO = new CIO(clientp);
            gIO.module.ID = "AutoConfig";
            
            //Slot Status
            SlotStatusStr[0] = "OK";
            // Together with entry 0 above, fills entries 0 to 11. Index 11 has no named code, and
            // entries 12 to 19 of the twenty-entry array stay null. The array is static, so each
            // new form rewrites the same shared strings.
            SlotStatusStr[1] = "Module scanned in empty slot";
            SlotStatusStr[2] = "Commands not compiable";
            SlotStatusStr[3] = "Configuration failed";
            SlotStatusStr[4] = "Configuration command wrong format";
            SlotStatusStr[5] = "Set configuration failed";
            SlotStatusStr[6] = "Can not find module";
            SlotStatusStr[7] = "Incorrect module name";
            SlotStatusStr[8] = "Internal INIT* pin failed";
            SlotStatusStr[9] = "Wrong configuration file for slot";
            SlotStatusStr[10] = "Command count different";
            SlotStatusStr[11] = "Set response delay time failed";
            
            //Command Status
            CmdStatusStr[0] = "OK";
            // Entries 0 to 5 match the CMD codes one to one; the static array is shared and
            // rewritten by each new form.
            CmdStatusStr[1] = "Failed";
            CmdStatusStr[2] = "No response";
            CmdStatusStr[3] = "Not executed";
            CmdStatusStr[4] = "Not supported";
            CmdStatusStr[5] = "Checksum error";
            
            // Platform codes 2, 3 and 4 number the port and slots from 1; codes 1 and 5 number
            // them from 0. Any other code leaves both fields at their 0 defaults.
            if (Utility.OSPlatform == 1)
            {
                usePort = 0;
                slotBase = 0;
            }
            else if (Utility.OSPlatform == 2)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 3)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 4)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 5)
            {
                usePort = 0;
                slotBase = 0;
            }    

            // Reuses the pooled client for this port number, or creates and registers one, so
            // later forms for the same port share one ClientPort.
            clientp = ClientPool.GetClientPort(usePort);
            if (clientp == null)
            {
                clientp = new ClientPort(usePort);
                ClientPool.AddClientPortToPool(clientp);
            }    

            // Subscribes to the static EventCenter events. frm_AutoConfig_Closed removes the same
            // handlers; removing with a new delegate works because delegates compare equal by
            // target and method.
            EventCenter.AutoConfigEvent +=
              new EventCenter.AutoConfigEventHandler(OnAutoConfigResult);

            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            InitializeComponent();

            // InitUI reads slotCount again at its start and sizes every per-slot array from it.
            slotCount = Platform.GetSlotCount();
            
            InitUI();
        }

        /// <summary>
        /// Shows the exception only while the form is active. The source is passed as the message
        /// text and msg as the caption.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        #region form event handler

        /// <summary>
        /// Removes the About page first, which shifts the details page to index 1 for
        /// ShowConfigHandle. The port must open before ScanIO can reach any slot. If the scan
        /// throws, the port is closed and the form closes; if the port cannot be opened, the user
        /// is told and the form closes.
        /// </summary>
        private void frm_AutoConfig_Load(object sender, System.EventArgs e)
        {
            tabAutoConfig.TabPages.Remove(tbAbout);
            start = Registry.CurrentUser;
            programName = start.OpenSubKey(keyPathString);
            if (programName != null)
                statusBar.Text = (string)programName.GetValue("Path");
            else
                statusBar.Text = "Do not have value";

            if (clientp.Open())
            {
                try
                {
                    ScanIO();
                }
                catch (Exception err)
                {
                    string Caption = String.Empty;
                    Caption = "Exception to open backplane COM port" + usePort.ToString() + " \n";
                    MessageBox.Show(err.Message, Caption);
                    clientp.Close();
                    Close();
                }
            }
            else
            {
                string Caption = String.Empty;
                Caption = "Backplane COM port" + usePort.ToString() + " has opened by other program\n";
                Caption += "Please shutdown the program before using DCON Utility Pro !";
                MessageBox.Show(Caption);
                Close();
            }            

            // GetUIText records the designer texts before LoadUIText replaces them. As a result,
            // the English table saved once per gIO (guarded by LangSaved) holds the original
            // strings.
            tabAutoConfig.SelectedIndex = 0;
            GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }    
            LoadUIText();
        }

        #endregion

        /// <summary>
        /// Creates one row per slot, from slotBase to slotBase + count - 1. The arrays get
        /// slotCount + 1 entries so the highest slot number fits when slots start at 1; with 8
        /// slots and base 1, indexes run 1 to 8 and entry 0 stays unused.
        /// </summary>
        private void InitUI()
        {
            // Each control is 25 pixels high and row tops are 35 apart, leaving a 10-pixel gap
            // between rows.
            int heightStep = 25;
            int heightSlot = 35;

            slotCount = Platform.GetSlotCount();
            gSlotIO = new CIO[slotCount + 1];
            this.slotConfigStatus = new short[slotCount + 1];
            btnIODesc = new Button[slotCount + 1];
            btnRestore = new Button[slotCount + 1];
            lbSlotIndex = new Label[slotCount + 1];
            lbSlotStatus = new Label[slotCount + 1];
    
            lbScanIO = new Label[slotCount + 1];
            short j = 0;

            for (int i = slotBase; i < (Platform.GetSlotCount() + slotBase);i ++ )
            {
                // show the name which scaned via auto-scan function
                lbScanIO[i] = new Label();
                lbScanIO[i].Font = new System.Drawing.Font("Tahoma", 12, this.Font.Style);
                lbScanIO[i].Width = 80;
                lbScanIO[i].Height = heightStep;
                lbScanIO[i].BackColor = System.Drawing.Color.Aqua;
                lbScanIO[i].Name = "ScanIO" + i.ToString();
                lbScanIO[i].Text = "Empty";
                lbScanIO[i].ForeColor = Color.Black;
                lbScanIO[i].BackColor = Color.White;
                // Row top is 40 + (i - slotBase) * 35, so the first slot always sits at 40
                // whatever the base; slot 3 with base 1 sits at 110.
                lbScanIO[i].Location = new System.Drawing.Point(10, 40 + (i - slotBase) * heightSlot);
                this.tabAutoConfig.TabPages[0].Controls.Add(lbScanIO[i]);

                // show the slot order
                lbSlotIndex[i] = new Label();
                lbSlotIndex[i].Font = new System.Drawing.Font("Tahoma", 12, this.Font.Style);
                lbSlotIndex[i].Width = 55;
                lbSlotIndex[i].Height = heightStep;
                lbSlotIndex[i].Name = "SlotIndex" + i.ToString();
                // The label shows the real slot number, so with base 1 the first row reads Slot:1.
                lbSlotIndex[i].Text = "Slot:" + i.ToString();
                lbSlotIndex[i].Location = new System.Drawing.Point(130, 40 + (i - slotBase) * heightSlot);
                this.tabAutoConfig.TabPages[0].Controls.Add(lbSlotIndex[i]);

                // show configuration status
                //  - OK
                //  - Module changed on slot i. 
                //  - AutoScan command format error
                //  - Slot: some commands configured failed
                lbSlotStatus[i] = new Label();
                lbSlotStatus[i].Font = new System.Drawing.Font("Tahoma", 12, this.Font.Style);
                lbSlotStatus[i].Width = 280;
                lbSlotStatus[i].Height = heightStep;
                lbSlotStatus[i].TextAlign = ContentAlignment.MiddleCenter;
                lbSlotStatus[i].Name = "SlotStatus" + i.ToString();
                lbSlotStatus[i].Text = "-";
                lbSlotStatus[i].BackColor = Color.White;
                lbSlotStatus[i].Location = new System.Drawing.Point(190, 40 + (i - slotBase) * heightSlot);
                this.tabAutoConfig.TabPages[0].Controls.Add(lbSlotStatus[i]);

                // show the button for configured IO details
                btnIODesc[i] = new Button();
                btnIODesc[i].Font = new System.Drawing.Font("Tahoma", 12, this.Font.Style);
                btnIODesc[i].Width = 130;
                btnIODesc[i].Height = heightStep;
                // The click handlers turn the boxed slot number in Tag back into a short through
                // ToString and short.Parse.
                btnIODesc[i].Tag = i;
                btnIODesc[i].Text = "Show Description";
                btnIODesc[i].Name = "Config" + i.ToString();
				btnIODesc[i].Location = new System.Drawing.Point(500, 40 + (i - slotBase) * heightSlot);
                btnIODesc[i].Click +=new EventHandler(ShowConfigHandle);
                this.tabAutoConfig.TabPages[0].Controls.Add(btnIODesc[i]);

                // show the button for configured IO
                btnRestore[i] = new Button();
                btnRestore[i].Font = new System.Drawing.Font("Tahoma", 12, this.Font.Style);
                btnRestore[i].Width = 130;
                btnRestore[i].Height = heightStep;                
                btnRestore[i].Tag = i;
                btnRestore[i].Text = "Restore Settings";
                btnRestore[i].Name = "Restore" + i.ToString();
                btnRestore[i].Location = new System.Drawing.Point(650, 40 + (i - slotBase) * heightSlot);
                this.btnRestore[i].Click += new EventHandler(RestoreHandle);             
                this.tabAutoConfig.TabPages[0].Controls.Add(btnRestore[i]);

                j++;

            }
            // Places the scan button 20 pixels below the last slot row. With 8 slots and base 1
            // that row is index 8 at top 285 and height 25, so the button top becomes 330.
            btnScan.Top = lbScanIO[slotCount + slotBase - 1].Top + lbScanIO[slotCount + slotBase - 1].Height + 20;
            // Sizes the hidden comment list to end above the load button.
            lstComment.Height = btnLoadConfig.Top - 30;
           
        }

        #region Restore valid settings to I-87K modules
        /// <summary>
        /// Sends the saved commands for one slot, records a result per command in cmdStatus and
        /// turns those results into the slot label. Slots with a slot serial port (set by ScanIO
        /// for Modbus IDs) replay modSETCmdList as Modbus frames; all others select the slot and
        /// replay offlineCmdList through doDCONCmd. It relies on ScanIO having created
        /// gSlotIO[slot] and on LoadAndRestoreIO having filled the command lists.
        /// </summary>
        public void RestoreIO(short slot)
        {
            short Status = 0;
            short nCmds = 0;
            // Fixed room for 256 commands per slot. cmdStatus entries that are never written stay
            // 0, which equals CMDOK.
            string[] offlineCmds = new string[256];
            string[] offlineFileCmds = new string[256];
            short[] cmdStatus = new short[256];

            lstResult.Items.Clear();
           
            // The command count shown is offlineCmdList's even on the Modbus path, where the
            // commands come from modSETCmdList.
            lstResult.Items.Add("Scanned ID = " + gSlotIO[slot].module.ID + "cmdCnt =" + gSlotIO[slot].offlineCmdList.Count.ToString());
            lstResult.Items.Add("Scanned Firmware = " + gSlotIO[slot].module.Firmware);           
            lstResult.Items.Add("Saved ID = " + loadedSlotID[slot]);
            lstResult.Items.Add("Saved Firmware = " + loadedSlotFirmware[slot]);

            CIO tmp = gSlotIO[slot];

            #region modbus protocol I-8xx8
            // ScanIO sets slotComportNumber only for IDs containing 8018, 8015, 9018 or 9015, so
            // this test picks the Modbus path for those modules.
            if (tmp.slotComportNumber > 0) // I-8xx8
            {
                tmp.useBaudrate = 16;
                tmp.useDataBit = 8;
                tmp.useParity = 0;
                tmp.useStopBit = 1;
                tmp.netAddress = 1; // always 1 for dcon net address
                tmp.retry = 1;
                tmp.useTimeout = 100;
                tmp.slotLocate = slot;
                tmp.isOffline = false;

                // Opens the slot's own serial port for the loop below; it is closed again after
                // the last command.
                tmp.OpenSlotComport();
                    
                tmp.usePort = usePort;
                // nCmds bounds the final tally, so only the first nCmds statuses decide the slot
                // result.
                nCmds = (short)tmp.modSETCmdList.Count;

                int i = 0;
                // modSETTitleList is read at the same index as modSETCmdList, because
                // LoadAndRestoreIO fills both from the same command line.
                foreach (String cmd in tmp.modSETCmdList)
                {						
                    string modbustitle = tmp.modSETTitleList[i];
                    CmdDebug cmdDebug = new CmdDebug(modbustitle);
                    cmdDebug.cmdType = CmdDebug.CT_SET;
                    byte[] response = new byte[256];
                    short nResponseLen = 0;
                    short nResponseCmds = 0;
                    byte[] cmdArray = Modbus.ModbusStrToByte(cmd);
                    // Starts at CMDNORESPONSE. A non-zero err, or a reply whose function byte
                    // passes neither test, keeps No response, adds no result line and fails the
                    // tally.
                    cmdStatus[i] = CMDNORESPONSE;
                    short err = tmp.doModbusCmd(cmdDebug, (short)cmdArray.Length, cmdArray, ref nResponseLen, response, ref nResponseCmds);

                    if (err == 0)
                    {
                        // Byte 1 is compared as the Modbus function code. An echo counts as OK;
                        // the same code plus 128 (high bit set) is the Modbus exception reply and
                        // counts as failed. Example: a request with function 0x06 succeeds on
                        // reply byte 0x06 and fails on 0x86.
                        if (cmdArray[1] == response[1])
                        {
                            cmdStatus[i] = CMDOK;
                            lstResult.Items.Add(string.Format("Slot{0}, {1}, {2}, {3}", slot, modbustitle, cmdDebug.cmd, CmdStatusStr[cmdStatus[i]]));
                        }
                        else if (response[1] == cmdArray[1] + 128)
                        {
                            cmdStatus[i] = CMDFAILED;
                            // Failed lines name the command by a C plus two-hex-digit index
                            // instead of its title.
                            lstResult.Items.Add(string.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), cmdDebug.cmd, CmdStatusStr[cmdStatus[i]]));
                        }
                    }

                    i++;
                    // Lets the form repaint lstResult and process messages while commands run one
                    // after another on the UI thread.
                    Application.DoEvents();
                }
                tmp.CloseSlotComport();
            }
            #endregion

            #region protocol DCON
            else 
            {  // for I-87Kx or others
                tmp.useBaudrate = 10;
                tmp.useDataBit = 8;
                tmp.useParity = 0;
                tmp.useStopBit = 1;
                tmp.netAddress = 0;
                tmp.retry = 1;
                tmp.useTimeout = 100;
                tmp.slotLocate = slot;
                tmp.isOffline = false;
                tmp.usePort = usePort;

                // Selects the slot before sending, so every doDCONCmd below reaches this slot.
                Platform.SDKChangeSlot((byte)slot);
                nCmds = (short)tmp.offlineCmdList.Count;

                // The body also advances i for the R and P flags, skipping entries that are only
                // marked.
                for (int i = 0; i < tmp.offlineCmdList.Count; i++)
                {
                    offlineFileCmds[i] = tmp.offlineCmdList[i];                    

                    string response = String.Empty;
                    string expected = String.Empty;
                    string testReq = String.Empty;
                    // Each saved command is two hex digits for its first character, then the
                    // command body, then two hex digits for the character the reply must start
                    // with, then one flag character. Example: 24M21R gives regCmd $00M (0x24, then
                    // 00, then body M), expected reply start ! (0x21) and flag R. Strings shorter
                    // than five characters throw here, outside the try, and end the restore.
                    string cmdStr = offlineFileCmds[i].Trim();
                    expected = Convert.ToChar(Convert.ToInt16(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                    testReq = cmdStr.Substring(cmdStr.Length - 1, 1);
                    string regCmd = Convert.ToChar(Convert.ToInt16(cmdStr.Substring(0, 2), 16)).ToString() + "00" + cmdStr.Substring(2, cmdStr.Length - 5);

                    // Titles use the same Cn form as the INI keys, with the index in two hex
                    // digits; entry 10 is C0A.
                    string titleS = "C" + i.ToString("X2");

                    CmdDebug cmdDebug = new CmdDebug(titleS);
                    try
                    {
                        // Status set here and in the branches below is replaced by the tally after
                        // the loop.
                        cmdStatus[i] = CMDNORESPONSE;  //initial value for show "No Response" on list
                        Status = SLOTCMDERR;

                        // The first command gets type 1, a command flagged P gets -1, and the rest
                        // get CT_SET; CmdDebug carries the type together with the command text.
                        if (i == 0)
                            cmdDebug.cmdType = 1;
                        else
                        {
                            if (testReq == "P")
                                cmdDebug.cmdType = -1;
                            else
                                cmdDebug.cmdType = CmdDebug.CT_SET;
                        }    
                        cmdDebug.cmd = regCmd;
                        short nSent = 0;
                        short nReceived = 0;

                        // A zero return is treated as a reply received, and the reply's first
                        // character then decides the status. An empty reply makes Substring throw;
                        // the catch below logs it and the command stays No response.
                        short err = tmp.doDCONCmd(cmdDebug, ref nSent, regCmd, ref response, ref nReceived);
                        if (err == 0)
                        {
                            offlineCmds[i] = response;
                            // A first character of ? marks a rejected command; any first character
                            // other than the expected one marks it not supported.
                            if (response.Substring(0, 1) == "?")
                            {  // check response string format 
                                Status = SLOTCMDFAIL;
                                cmdStatus[i] = CMDFAILED;
                            }
                            else if (response.Substring(0, 1) != expected)
                            {
                                Status = SLOTCMDFORMATERR;
                                cmdStatus[i] = CMDNOTSUPPORT;
                            }
                            else
                            {
                                cmdStatus[i] = CMDOK;  //Normal case
                                // Flag R compares the reply after its first three characters with
                                // the body of the next saved command. Example at i = 2: a match
                                // marks entries 3 to 6 not executed and the loop resumes at 7; a
                                // mismatch marks entry 3 OK and resumes at 4.
                                if (testReq == "R")
                                {
                                    string readback = response.Substring(3);
                                    string wcmd = String.Empty;
                                    string w = tmp.offlineCmdList[i + 1];
                                    wcmd = w.Substring(2, w.Length - 5);
                                    if (readback == wcmd)
                                    {
                                        cmdStatus[i + 1] = CMDNOEXECUTE;
                                        cmdStatus[i + 2] = CMDNOEXECUTE;
                                        cmdStatus[i + 3] = CMDNOEXECUTE;
                                        cmdStatus[i + 4] = CMDNOEXECUTE;
                                        i += 4;
                                    }
                                    else
                                    {
                                        cmdStatus[i + 1] = CMDOK; 
                                        i++;
                                    }
                                }
                                else if (testReq == "P")
                                {
                                    //parallel 
                                    cmdStatus[i + 1] = CMDNOEXECUTE; //to avoid next command should be read operation
                                    cmdStatus[i + 2] = CMDNOEXECUTE;
                                    i += 2;
                                }
                            }
                        }
                        else
                        {
                            if (testReq != "P")
                            {
                                Status = SLOTCMDFAIL;
                                cmdStatus[i] = CMDNORESPONSE;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("SendCmd Exception " + ex.Message);
                    }
                    // A non-empty reply starting with ! or >, or a command marked OK, is listed
                    // plainly; other results get the XXX prefix. With no reply, only entries
                    // marked not executed are listed plainly.
                    if (response.Length > 0)
                    {
                        if ((response.Substring(0, 1) == "!") || (response.Substring(0, 1) == ">") || (cmdStatus[i] == CMDOK))
                            lstResult.Items.Add(String.Format("Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), regCmd, CmdStatusStr[cmdStatus[i]]));
                        else
                            lstResult.Items.Add(String.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), regCmd, CmdStatusStr[cmdStatus[i]]));
                    }    
                    else if (cmdStatus[i] == CMDNOEXECUTE)
                        lstResult.Items.Add(String.Format("Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), regCmd, CmdStatusStr[cmdStatus[i]]));
                    else
                        lstResult.Items.Add(String.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), regCmd, CmdStatusStr[cmdStatus[i]]));
                }
            }
            #endregion

            {
                // Recomputes the slot status from the first nCmds results, replacing whatever the
                // loops set. Example: OK, Not executed, No response gives SLOTCMDERR; an empty
                // command list leaves the loop idle and gives SLOTOK.
                bool errEncounter = false;
                for (int i = 0; i < nCmds;i ++)
                {
                    if ((cmdStatus[i] != CMDOK) && (cmdStatus[i] != CMDNOEXECUTE))
                        errEncounter = true;
                }
                if (!errEncounter)
                    Status = SLOTOK;
                else 
                    Status = SLOTCMDERR;
                lbSlotStatus[slot].Text = SlotStatusStr[Status];
            }
        }

        #endregion

        /// <summary>
        /// Restores the slot named by the button Tag and refreshes the details list without
        /// switching tabs; the per-command lines appear on the result page.
        /// </summary>
        private void RestoreHandle(object sender, EventArgs e)
        {
            short i = short.Parse(((Button)sender).Tag.ToString());
            RestoreIO(i);
            ShowSettingDetail(i);
        }

        /// <summary>
        /// Tab index 1 is the details page only because the Load handler removed the About page.
        /// </summary>
        private void ShowConfigHandle(object sender, EventArgs e)
        {
            short slot = short.Parse(((Button)sender).Tag.ToString());
            ShowSettingDetail(slot);
            tabAutoConfig.SelectedIndex = 1;
        }

        #region 讀取.cfg檔
        /// <summary>
        /// Reads descriptions for one slot from a .cfg file. It skips to the exact line [SlotN],
        /// then stores ID and Firmware in the loaded arrays and every other key=value pair in a
        /// title list and cmdDescList, stopping at the next line containing [Slot. The lists are
        /// cleared first, so a missing or non-.cfg file leaves them empty; btnLoadConfig_Click
        /// reads that as no saved settings for the slot.
        /// </summary>
        public void LoadConfigDesc(string file, string configID, short slot)
        {
            // 清除上一次載入的模組配置描述
            if (gSlotIO[slot].useProtocol > 0)
                gSlotIO[slot].modGETTitleList.Clear();
            else
                gSlotIO[slot].offlineTitleList.Clear();
            gSlotIO[slot].cmdDescList.Clear();

            // The name must contain .cfg, in any case, after its first character, and the file
            // must exist.
            if (FileUtil.IsFileExist(file) && file.ToLower().IndexOf(".cfg") > 0)
            {
                StreamReader sr = new StreamReader(file, System.Text.Encoding.Default);
                // Exact header for the slot, e.g. [Slot3] for slot 3; a line with extra spaces
                // does not match.
                string slotHeader = "[Slot" + slot.ToString() + "]";
                bool AssingID = false;
                string s = string.Empty;
                while (!sr.EndOfStream)
                {
                    s = sr.ReadLine();
                    if (AssingID)
                    {
                        // Any later line containing [Slot ends this slot's section.
                        if (s.IndexOf("[Slot") >= 0)
                            break;
                        // Lines without = are skipped. For ID and Firmware, only the text between
                        // the first and second = is kept.
                        string[] arry = s.Split('=');
                        if (arry.Length < 2)
                            continue;
                        if (arry[0].Trim() == "ID")
                            loadedSlotID[slot] = arry[1].Trim();
                        else if (arry[0].Trim() == "Firmware")
                            loadedSlotFirmware[slot] = arry[1].Trim();
                        else
                        {
                            // Lines without "=" are skipped above, so p is at least 0 here.
                            // Titles go to modGETTitleList when useProtocol
                            // is above 0 and to offlineTitleList otherwise, at the same index as
                            // cmdDescList.
                            int p = s.IndexOf("=");
                            if (gSlotIO[slot].useProtocol > 0)
                                gSlotIO[slot].modGETTitleList.Add(s.Substring(0, p));
                            else
                                gSlotIO[slot].offlineTitleList.Add(s.Substring(0, p));
                            gSlotIO[slot].cmdDescList.Add(s.Substring(p + 1).Trim());
                        }
                    }
                    // Tested after the section parse, so the header line itself is never read as a
                    // key line and parsing starts on the next line.
                    if (s == slotHeader)
                    {
                        AssingID = true;
                    }
                }

                sr.Close();
            }
        }
        #endregion

        #region 顯示模組配置描述
        /// <summary>
        /// Lists the scanned and saved identity, then one line per description, reading the title
        /// list at the same index i as cmdDescList; the title list must therefore have at least as
        /// many entries. For non-Modbus slots the first entry is split at its TT, CC and FF markers
        /// into four lines, and all three markers must be present in that order. Continuation lines
        /// are indented by twice the title length, e.g. six spaces for C00.
        /// </summary>
        private void ShowSettingDetail(int slotIndex)
        {
            lstSettingDesc.Items.Clear();
            int i = 0;
            lstSettingDesc.Items.Add("Scanned ID = " + gSlotIO[slotIndex].module.ID);
            lstSettingDesc.Items.Add("Scanned Firmware = " + gSlotIO[slotIndex].module.Firmware);            

            // In the older layout the saved ID and firmware arrive as ordinary description lines,
            // so the loop labels them Loaded instead.
            if (!oldVersion)
            {
                lstSettingDesc.Items.Add("Saved ID = " + loadedSlotID[slotIndex]);
                lstSettingDesc.Items.Add("Saved Firmware = " + loadedSlotFirmware[slotIndex]);
            }    
            foreach (string s in gSlotIO[slotIndex].cmdDescList)
            {
                if (oldVersion)
                {
                    if (s.IndexOf("ID") >= 0)
                        lstSettingDesc.Items.Add("Loaded " + s);
                    else if (s.IndexOf("Firmware") >= 0)
                        lstSettingDesc.Items.Add("Loaded " + s);
                    else
                        lstSettingDesc.Items.Add(s);
                }
                else
                {
                    // ScanIO sets useProtocol above 0 for Modbus modules, whose titles
                    // LoadConfigDesc stores in modGETTitleList.
                    if (gSlotIO[slotIndex].useProtocol > 0)
                    {
                        lstSettingDesc.Items.Add(gSlotIO[slotIndex].modGETTitleList[i] + "= " + s);
                    }
                    else
                    {
                        string str = gSlotIO[slotIndex].offlineTitleList[i] + "= " + s;
                        if (i == 0)
                        {  
                            string[] parts = str.Split('=');
                            string indent = string.Empty;
                            for (int j = 0; j < (parts[0].Length * 2); j++)
                            {
                                indent += " ";
                            }
                            int p1 = str.IndexOf("TT");
                            int p2 = str.IndexOf("CC");
                            int p3 = str.IndexOf("FF");

                            // Each length stops one character before the next marker, dropping the
                            // separator in front of TT, CC and FF.
                            lstSettingDesc.Items.Add(str.Substring(0, p1 - 1));

                            lstSettingDesc.Items.Add(indent + str.Substring(p1, p2 - p1 - 1));

                            lstSettingDesc.Items.Add(indent + str.Substring(p2, p3 - p2 - 1));

                            lstSettingDesc.Items.Add(indent + str.Substring(p3));
                        }
                        else
                            lstSettingDesc.Items.Add(str);
                    }    
                }                     

                i++;
            }
        }
        #endregion

        #region 進入自動設定載入.ini檔
        /// <summary>
        /// Configures one slot from an INI file through OffLineIO.Config. The call receives the
        /// scanned name, the folder, the file name and the slot, and returns a slot code plus
        /// per-command results by reference.
        /// </summary>
        private void LoadConfigHandle(object sender, EventArgs e)
        {
            short slot = short.Parse(((Button)sender).Tag.ToString());
            short configStatus = 0;
            short cmdCount = 0;
            short[] cmdStatus = new short[128];

            // Names shorter than three characters, including the empty text of an absent slot, are
            // reported as no module.
            string s = lbScanIO[slot].Text;
            if (s == null || s.Length < 3)
            {
                MessageBox.Show("No Module At Slot " + slot.ToString(), "Configure Error");
            }

            opDlg = new System.Windows.Forms.OpenFileDialog();
            opDlg.Filter = "INI Files (*.ini)|*.INI";            
            // An empty setting or a lone backslash falls back to auto_Config under the application
            // folder; MKDir creates the folder before the dialog opens.
            if( Document.autoConfigPath == string.Empty || Document.autoConfigPath == "\\")
                opDlg.InitialDirectory = FileUtil.GetAppPath() + "auto_Config\\";
            else
                opDlg.InitialDirectory = Document.autoConfigPath;
            
     
            string tmp = opDlg.InitialDirectory;
            FileUtil.MKDir(tmp);
            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string filePath = opDlg.FileName;
                    // Splits the chosen path into the folder with a trailing backslash and the
                    // file name: D:\cfg\a.ini gives savePath D:\cfg\ and a.ini.
                    string[] l = filePath.Split('\\');
                    string saveFileName = l[l.Length - 1];
                    tmp = string.Empty;
                    for (int i = 0; i < l.Length - 1; i++)
                    {
                        tmp = tmp + l[i] + "\\";
                    }
                    this.savePath = tmp;

                    lstEvent.Items.Add(tmp + saveFileName);
                    // cmdCount and cmdStatus come back by reference; cmdStatus has room for 128
                    // entries.
                    configStatus = OffLineIO.Config(usePort, s, savePath, saveFileName, (byte)slot, ref cmdCount, ref cmdStatus);

                    // Per-command results are listed only when Log All Commands is unchecked. The
                    // list is cleared just before they are added, and each line pairs a status
                    // with the command at the same index of offlineCmdList.
                    if (!ckLogOption.Checked)
                    {
                        // config setting for single slot
                        lstEvent.Items.Add("slotStatus " + configStatus.ToString() + "  " + cmdCount.ToString());

                        // set result for single slot
                        lbSlotStatus[slot].Text = "[" + configStatus.ToString() + "] " + SlotStatusStr[configStatus];

                        // set detail message
                        lstEvent.Items.Clear();
                        for (int i = 0; i < cmdCount; i++)
                        {
                            lstEvent.Items.Add(String.Format("CmdStatus[{0}][{1}] = {2}", i, gSlotIO[slot].offlineCmdList[i], CmdStatusStr[cmdStatus[i]]));
                        }
                    }
                }
                catch (Exception ex)
                {
                    lstEvent.Items.Add("exception " + ex);
                    Console.WriteLine(ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Has no body, so AutoConfigEvent results are ignored while the form is subscribed.
        /// </summary>
        private void OnAutoConfigResult(short slot, AutoConfigStruct configStruct)
        {

        }

        #region button
        /// <summary>
        /// Saves the slot commands to the static configFile through Document.
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            Document.SaveSlotAutoConfigCmd(configFile);
        }

        #region btnLoadConfig
        /// <summary>
        /// For each present slot, clears the saved ID and firmware, replaces the description,
        /// command and title lists and resets the status to -. The same IsSlot test that ScanIO
        /// used guards the gSlotIO access, since only present slots have an entry.
        /// </summary>
        private void btnLoadConfig_Click(object sender, EventArgs e)
        {
            oldVersion = false;
            lstEvent.Items.Clear();
            lstResult.Items.Clear();
            lstSettingDesc.Items.Clear();
            for (int i = slotBase; i < (Platform.GetSlotCount() + slotBase); i++)
            {
                if (Platform.IsSlot(i))
                {
                    CIO gio = gSlotIO[i];
                    loadedSlotID[i] = "";
                    loadedSlotFirmware[i] = "";
                    gio.cmdDescList = new List<string>();
                    gio.offlineCmdList = new List<string>();
                    gio.offlineTitleList = new List<string>();
                    this.lbSlotStatus[i].Text = "-";
                }
            }

            OpenFileDialog fpc = new OpenFileDialog();
            List<string> vResult = new List<string>();

            fpc.InitialDirectory = Document.autoConfigPath;
           
            if (fpc.ShowDialog() == DialogResult.OK)
            {
                lstSettingDesc.Items.Clear();
                // LoadAndRestoreIO returns the list it creates, holding the [COMMENTS] lines, so
                // the frmDes dialog opens for every INI read without an exception. The .cfg
                // descriptions load only when the user confirms that dialog.
                vResult = LoadAndRestoreIO(fpc.FileName);
                
                if (vResult != null)
                {
                    //Start show window for it.
                    frmDes frmDes = new frmDes(clientp, vResult, true, fpc.FileName);
                    if (frmDes.ShowDialog() == DialogResult.OK)
                    {
                        //1、解析檔名 (好像已經在前面做掉了)
                        string filePath = fpc.FileName;
                        string[] l = filePath.Split('\\');
                        CIO gio = new CIO(clientp);
                        string saveFileName = l[l.Length - 1];
                        // Builds the description path in a config subfolder beside the INI,
                        // replacing ini with cfg in the name: D:\cfg\plant.ini gives
                        // D:\cfg\config\plant.cfg.
                        string path = fpc.FileName.Substring(0, fpc.FileName.Length - saveFileName.Length);
                        path = path + "config\\" + saveFileName.Replace("ini", "cfg");

                        //2、確認檔名
                        ioDesFilePath = path;
                        // Descriptions load only if the .cfg file exists; otherwise the slots keep
                        // the lists filled from the INI.
                        if (FileUtil.IsFileExist(ioDesFilePath))
                        {   //3、loop for all filled slots
                            for (short i = slotBase; i < (Platform.GetSlotCount() + slotBase); i++)
                            {
                                // Only slots that ScanIO filled have a gSlotIO entry (part 014's copy
                                // of this loop tests the same).
                                if (!Platform.IsSlot(i))
                                    continue;
                                LoadConfigDesc(ioDesFilePath, this.lbScanIO[i].Text, i);

                                // A slot with a scanned module, no descriptions in the .cfg and no
                                // ID from the INI is labelled with its name and the
                                // module-in-empty-slot text, joined without a space.
                                if (gSlotIO[i].module.ID != "" &&
                                    gSlotIO[i].cmdDescList.Count == 0 &&
                                    loadedSlotID[i] == "")
                                {
                                    lbSlotStatus[i].Text = lbScanIO[i].Text + SlotStatusStr[SLOTEMPTY];
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 處理.ini檔
        /// <summary>
        /// Parses an INI file line by line as a small state machine. [COMMENTS] starts collecting
        /// lines into the returned list until [END] or a line containing Slot. A seven-character
        /// header such as [Slot3] starts the newer layout, with ID, Firmware and TOTAL keys, where
        /// TOTAL gives a hex count of command lines read directly. A longer [Slot header marks the
        /// older layout: the comment block's Module ID and Firmware become the slot's saved values,
        /// and raw lines go to cmdDescList until the next seven-character header.
        /// </summary>
        public List<string> LoadAndRestoreIO(string file)
        {
            List<string> vResult = new List<string>();
            bool fgCommentState = false;
            bool fgConfigState = false;
            string moduleName = string.Empty;
            short slot = 0;
            short nCmds = 0;
            string[] s = new string[256];
            string fileVersion = string.Empty;
            string fwVersion = string.Empty;

            string[] arrayStr = file.Split('\\');
            CIO tmpc = new CIO(clientp);
            string pureFileName = arrayStr[arrayStr.Length - 1];
            
            // Only names containing .ini, in any case, after the first character are read;
            // otherwise the empty list is returned and no slot state changes.
            if (pureFileName.ToLower().IndexOf(".ini") > 0)
            {
                StreamReader sr = new StreamReader(file, System.Text.Encoding.Default);
                
                bool bfgUIName = false;
                String strs = string.Empty;
                while (!sr.EndOfStream)
                {
                    strs = sr.ReadLine();

                    // Blank lines are skipped entirely and do not end any section.
                    if (strs.Length > 0)
                    {
                        // 讀取模組說明區域(byte by byte)，存放於陣列中
                        if (fgConfigState)
                        {
                            // Older-layout capture stops at a seven-character header. Because this
                            // check runs before the header test below, the header that starts a
                            // capture is not itself added.
                            if ((strs.IndexOf("[Slot") >= 0) && (strs.Length == 7))
                                fgConfigState = false;
                            if (fgConfigState)
                                gSlotIO[slot].cmdDescList.Add(strs);
                        }

                        // 讀取文件註解區域
                        if (fgCommentState)
                        {
                            // The comment block ends at [END] or at any line containing Slot,
                            // which also ends it when a slot header follows directly.
                            if (strs == "[END]" || strs.IndexOf("Slot") >= 0)
                                fgCommentState = false;

                            if (fgCommentState)
                            {
                                // Module ID and Module Firmware lines in the comments are kept for
                                // older-layout headers, which have no ID or Firmware keys of their
                                // own. These lines are still added to the returned list.
                                if (strs.IndexOf("Module ID") >= 0)
                                {
                                    string[] x = strs.Split('=');
                                    fileVersion = x[1].Trim();
                                }
                                if (strs.IndexOf("Module Firmware") >= 0)
                                {
                                    string[] x = strs.Split('=');
                                    fwVersion = x[1].Trim();
                                }
                                vResult.Add(strs);
                            }
                        }

                        //Read module name, firmware, total infomation                       
                        if (bfgUIName)
                        {
                            // Keys of the newer layout, read while bfgUIName is set; after the
                            // split on =, arry[1] is the value.
                            string[] arry = strs.Split('=');

                            if (arry[0].Trim() == "ID")
                            {
                                loadedSlotID[slot] = arry[1].Trim();
                                moduleName = loadedSlotID[slot];

                                // An Empty or blank saved ID marks the slot as lost I/O and
                                // appends the saved text.
                                if (moduleName == "Empty" || moduleName == "")
                                {
                                    lbSlotStatus[slot].Text = SlotStatusStr[SLOTLOSTIO] + " " + arry[1];
                                }
                                else if (arry[1].Trim() != lbScanIO[slot].Text)
                                {
                                    lbSlotStatus[slot].Text = lbScanIO[slot].Text + SlotStatusStr[SLOTWRONGID] + "[" + arry[1] + "]";
                                    this.btnIODesc[slot].Enabled = false;
                                    this.btnRestore[slot].Enabled = false;
                                    bfgUIName = false;
                                }
                            }
                            if (arry[0].Trim() == "Firmware")
                            {
                                // Firmware from the file is stored only in the newer layout; the
                                // older layout keeps the value from the comment block.
                                if (!oldVersion)
                                {
                                    string firmware = arry[1].Trim();
                                    loadedSlotFirmware[slot] = firmware;
                                }    
                                tmpc.useDataBit = 8;
                                tmpc.useParity = CIO.PARITY_NONE;        //0 none
                                tmpc.useStopBit = CIO.STOPBITS_ONE; //1 one stop bit

                                tmpc.netAddress = 0;
                                tmpc.retry = 1;
                                tmpc.useTimeout = 100;
                                tmpc.slotLocate = slot;
                                tmpc.isOffline = false;

                                // Button states follow the saved ID. Modbus IDs (8018, 8015, 9018,
                                // 9015) enable both buttons; IDs starting 80 or 90 are parallel
                                // I/O and disable both; Empty or blank IDs disable Restore; any
                                // other ID enables both. This list of Modbus IDs must stay in step
                                // with ScanIO's.
                                if ((moduleName.IndexOf("8018") >= 0) || (moduleName.IndexOf("8015") >= 0) ||
                                    (moduleName.IndexOf("9018") >= 0) || (moduleName.IndexOf("9015") >= 0))  //Modbus RTU
                                {
                                    tmpc.useBaudrate = 16;
                                    tmpc.slotComportNumber = Platform.GetSlotComPort(tmpc.slotLocate);
                                    this.btnIODesc[slot].Enabled = true;
                                    this.btnRestore[slot].Enabled = true;
                                }
                                else
                                {   
                                    //file read for scan module
                                    tmpc.useBaudrate = 10;
                                    tmpc.usePort = usePort;
                                    
                                    if (moduleName == "Empty" || moduleName == "")
                                    {
                                        btnRestore[slot].Enabled = false;
                                        if (loadedSlotID[slot].StartsWith("80") ||
                                            loadedSlotID[slot].StartsWith("90"))
                                        {
                                            this.btnIODesc[slot].Enabled = false;
                                        }
                                        else
                                        {
                                            this.btnIODesc[slot].Enabled = true;
                                        }
                                    }
                                    else if ((moduleName.Substring(0, 2) == "80") ||
                                            (moduleName.Substring(0, 2) == "90"))
                                    {
                                        //Parallel  card neither to config and to read
                                        lbSlotStatus[slot].Text = "Parallel I/O. No need to configure";
                                        this.btnIODesc[slot].Enabled = false;
                                        this.btnRestore[slot].Enabled = false;
                                    }    
                                    else
                                    {
                                        this.btnIODesc[slot].Enabled = true;
                                        this.btnRestore[slot].Enabled = true;    
                                    }    
                                }
                            }
                            if (arry[0].Trim() == "TOTAL")
                            {
                                // TOTAL is hex, so TOTAL=0A reads the next ten lines straight from
                                // the reader, and those lines bypass the state checks above; zero
                                // or less reads none. Slots that ScanIO gave a slot serial port
                                // fill the Modbus lists; all others fill offlineCmdList.
                                nCmds = Convert.ToInt16(arry[1].Trim(), 16);
                                if (nCmds > 0)
                                {
                                    // set command
                                    if (gSlotIO[slot].slotComportNumber > 0)
                                    {
                                        gSlotIO[slot].modSETCmdList.Clear();
                                        for (int count = 0; count < nCmds; count++)
                                        {
                                            string cmd = sr.ReadLine();
                                            // Each command line is key=value: the trimmed key
                                            // becomes the title and the trimmed value the command.
                                            string[] tmpData = cmd.Split('=');
                                            gSlotIO[slot].modSETCmdList.Add(tmpData[1].Trim());
                                            gSlotIO[slot].modSETTitleList.Add(tmpData[0].Trim());
                                        }
                                    }
                                    else
                                    {
                                        gSlotIO[slot].offlineCmdList.Clear();
                                        for (int count = 0; count < nCmds; count++)
                                        {
                                            string cmd = sr.ReadLine();
                                            string[] tmpData = cmd.Split('=');
                                            // Only keys containing C are used, and the hex number
                                            // after the first character must equal the line's
                                            // position. C0A at position 10 is kept; a mismatch is
                                            // logged through TLog and skipped, so offlineCmdList
                                            // holds only in-order commands.
                                            if (tmpData[0].IndexOf("C") >= 0)
                                            {
                                                int k = Convert.ToInt32(tmpData[0].Trim().Substring(1), 16);
                                                if (count == k)
                                                {
                                                    s[k] = tmpData[1].Trim();
                                                    gSlotIO[slot].offlineCmdList.Add(s[k]);
                                                }
                                                else
                                                {
                                                    Document.TLog("LoadAndRestoreIO", "Wrong cmd index " + string.Format(" i={0}, index={1}", count, k));
                                                }
                                            }
                                        }
                                    }
                                                                        
                                }                                
                                // Key parsing for the section ends after TOTAL, so later lines up
                                // to the next header are ignored.
                                bfgUIName = false;
                            }


                        }
                        if (strs.IndexOf("[Slot") >= 0)
                        {  // Slot's module identify
                            // Exactly seven characters, as in [Slot3], marks a newer-layout
                            // header.
                            if (strs.Length == 7)
                            {
                                bfgUIName = true;
                                // The slot number is the single digit after [Slot, so only slots 0
                                // to 9 can be named; [Slot3] gives 3. moduleName starts as the
                                // scanned label and is replaced by the saved ID when the ID line
                                // arrives.
                                slot = Convert.ToInt16(strs.Substring(5, 1));
                                moduleName = lbScanIO[slot].Text;
                            }
                            else
                            {
                                // Older layout: the comment block's Module ID and Firmware become
                                // this slot's saved values, oldVersion is set, and raw description
                                // capture begins on the next line.
                                slot = Convert.ToInt16(strs.Substring(5, 1));
                                loadedSlotID[slot] = fileVersion;
                                loadedSlotFirmware[slot] = fwVersion;
                                oldVersion = true;
                                fgConfigState = true;
                                fgCommentState = false;
                            }
                        }
                        // Tested last, so the [COMMENTS] line itself is not collected.
                        if (strs == "[COMMENTS]")
                            fgCommentState = true;
                    }
                }
                sr.Close();

            }  // if (file.indexOf(.ini) 

            return vResult;
        }
        #endregion

        #endregion

        #region ScanIO
        /// <summary>
        /// Probes every present slot and stores a new CIO per slot in gSlotIO, dropping any lists
        /// loaded earlier. Platform.SearchSlotID is tried first: a non-empty ID there is either a
        /// Modbus module, whose firmware is read over its own slot port, or a built-in module
        /// marked parallel. Otherwise the module name is requested over the backplane port, and a
        /// failure leaves the ID empty. Absent slots only have their row reset.
        /// </summary>
        private void ScanIO()
        {        
            for (byte i = slotBase; i < (Platform.GetSlotCount() + slotBase); i ++ )
            {
                if (Platform.IsSlot((int)i))
                {
                    //Show scanning messages
                    this.lbScanIO[i].Text = String.Empty;
                    // Buttons stay disabled until an INI load enables them for matching modules.
                    this.lbSlotStatus[i].Text = "-";
                    this.btnIODesc[i].Enabled = false;
                    this.btnRestore[i].Enabled = false;
                    CmdDebug cmdDebug = new CmdDebug("GetModuleName");
                    string response = String.Empty;
                    short Status = 0;

                    // Each scan builds a fresh CIO on the shared port, so settings from an earlier
                    // scan or load do not carry over.
                    CIO tmp = new CIO(clientp);
                    tmp.useBaudrate = 10;
                    tmp.useDataBit = 8;
                    tmp.useParity = 0;
                    tmp.useStopBit = 1;
                    tmp.netAddress = 0;
                    tmp.retry = 1;
                    tmp.useTimeout = 100;
                    tmp.slotLocate = i;
                    cmdDebug.cmdType = CmdDebug.ScanCmd;
                    tmp.isOffline = false;
                    tmp.usePort = usePort;  

                    // scan PID for Build-In Module with IDF
                    bool found = false;
                    string result = string.Empty;
                    // A non-empty result means the platform identified the slot itself, so no
                    // backplane name query is sent.
                    result = Platform.SearchSlotID(i, ref found);
                    if (result != String.Empty)
                    {   // For DBUXXX
                        lbScanIO[i].Text = result;
                        tmp.module.ID = result;
                        // This set of Modbus IDs must match the set in LoadAndRestoreIO, which
                        // decides button states from the saved ID.
                        if ((tmp.module.ID.IndexOf("8018") >= 0) || (tmp.module.ID.IndexOf("8015") >= 0) ||
                            (tmp.module.ID.IndexOf("9018") >= 0) || (tmp.module.ID.IndexOf("9015") >= 0))
                        {
                            //Modbus
                            tmp.slotComportNumber = Platform.GetSlotComPort(tmp.slotLocate);
                            // useProtocol and slotComportNumber set here later steer
                            // LoadConfigDesc, ShowSettingDetail, LoadAndRestoreIO and RestoreIO to
                            // the Modbus lists.
                            tmp.useProtocol = 1;
                            tmp.useDataBit = 8;
                            tmp.useParity = CIO.PARITY_NONE; //0 none
                            tmp.useStopBit = CIO.STOPBITS_ONE; //1 one stop bit
                            lbScanIO[i].Text = result;
                            tmp.useBaudrate = 16;
                            tmp.module.Aliases = result;
                            tmp.module.moduleType = BaseModule.ModuleTypeDCON;
                            tmp.netAddress = 1; // always 1 for dcon net address

                            // The slot port is open only around the firmware read.
                            tmp.OpenSlotComport();

                            Protocol.GetFirmware(tmp, ref tmp.module.Firmware);

                            tmp.CloseSlotComport();
                        }
                        else
                        {   // onboard module we can't config
                            // A platform-identified module that is not one of the Modbus IDs is
                            // shown as parallel I/O and gets no settings.
                            tmp.module.moduleType = BaseModule.ModuleTypeBuildIn;
                            lbSlotStatus[i].Text = "Parallel I/O. No need to configure";
                        }
                        tmp.cmdDescList = new List<string>();
                        tmp.offlineCmdList = new List<string>();
                        tmp.offlineTitleList = new List<string>();
                    }
                    else
                    {
                        result = String.Empty;

                        // Get ID from hardware via protocol
                        Status = Protocol.GetModuleName(tmp, ref result);
                        // On success the slot becomes a ModuleTypeDCON module whose ID and alias
                        // are the returned name; firmware is then read the same way.
                        if (Status == CIO.SUCCESS)  // Ge ID OK
                        {
                            tmp.module.moduleType = BaseModule.ModuleTypeDCON;
                            tmp.module.ID = result;
                            tmp.module.Aliases = tmp.module.ID;
                            lbScanIO[i].Text = result;
                            Protocol.GetFirmware(tmp, ref tmp.module.Firmware);

                            tmp.cmdDescList = new List<string>();
                            tmp.offlineCmdList = new List<string>();
                            tmp.offlineTitleList = new List<string>();
                        }
                        else
                        {                    
                            // A failed query leaves an empty ID and an empty label, which
                            // btnLoadConfig_Click's empty-slot test then passes over.
                            tmp.module.ID = "";
                            tmp.cmdDescList = new List<string>();
                            tmp.offlineCmdList = new List<string>();
                            tmp.offlineTitleList = new List<string>();
                        }                        
                    }    
                    // Stored even when no module answered, so every present slot has an entry.
                    gSlotIO[i] = tmp;
                }
                else
                {
                    // Absent slots keep whatever gSlotIO entry they had, which is null before the
                    // first scan.
                    this.lbScanIO[i].Text = String.Empty;
                    this.lbSlotStatus[i].Text = "-";
                    this.btnIODesc[i].Enabled = false;
                    this.btnRestore[i].Enabled = false;
                }
            }
        }
        
        #endregion

        #region 停止設定
        /// <summary>
        /// Switches between the comment view (the list with OK and Cancel) and the normal view. The
        /// list is reloaded from configFile on every call, including when hiding it.
        /// </summary>
        private void ShowComment(bool s)
        {

            lstComment.DataSource = Document.LoadConfigComments(configFile);
            btnOK.Visible = s;
            btnCancel.Visible = s;
            lstComment.Visible = s;
            btnLoadConfig.Visible = !s;
           
            lbConfigIO.Visible = !s;
            lbSlot.Visible = !s;
            lbConfigStatus.Visible = !s;
            lbScaned.Visible = !s;

        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Clearing activated first stops the event handlers from showing message boxes while
            // the form closes.
            activated = false;
            Close();
        }

        private void frm_AutoConfig_Activated(object sender, System.EventArgs e)
        {
            activated = true;
        }

        #endregion

        /// <summary>
        /// Marks the form as closing and inactive before the Closed handler detaches the events.
        /// </summary>
        private void frm_AutoConfig_Closing(object sender, CancelEventArgs e)
        {
            canShutdown = true;
            activated = false;
        }
        /// <summary>
        /// Detaches the handlers added in the constructor, so the static EventCenter no longer
        /// holds or calls this form after it closes.
        /// </summary>
        private void frm_AutoConfig_Closed(object sender, System.EventArgs e)
        {
            EventCenter.AutoConfigEvent -=
               new EventCenter.AutoConfigEventHandler(OnAutoConfigResult);

            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
        }


        #region 已點選取回自動設定檔, 將值帶入Cond_Config分頁中讓使用者檢查與修改
        /// <summary>
        /// Hides the comment view and loads the commands from configFile; a false return shows an
        /// error naming the file.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            
            ShowComment(false);
            Thread.Sleep(20);
            if (Document.LoadAutoConfigCmd(configFile))
                return;
            else
                MessageBox.Show("Can not find " + configFile, "Error");
        }
        #endregion

        #region 動作取消, 關閉textbox
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShowComment(false);
        }
        #endregion

        #region 置換文字介面
        /// <summary>
        /// Applies the translated UI text. Each control whose trimmed Text equals an entry of
        /// gIO.uiName gets the uiValue at the same position, and its height is set by type (labels
        /// 20, buttons 26, check boxes 25). The walk covers the form's controls, panels inside
        /// them, tab pages and their controls, panels two deep, and one level of nested tab
        /// controls. List, combo, text and numeric controls keep their text, and exceptions go to
        /// EventCenter.Raise.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
                                                                    
            FontStyle style =  FontStyle.Regular;
            float size = 10;
            short j = 0;
            Document.LoadUIText(ref gIO);
    
            try
            {
                foreach (Control cont in this.Controls)
                {
                    // Font choice: style 0 is Regular, otherwise Bold; type 0 is Arial, otherwise
                    // Tahoma; the size comes from Var.fontSize. Only top-level controls get the
                    // new font, and children that set their own Font in the designer keep it.
                    if(Var.fontStype == 0)
                        style = (FontStyle)Enum.Parse(typeof(FontStyle),"Regular");
                    else
                        style = (FontStyle)Enum.Parse(typeof(FontStyle),"Bold");
                        
                    size = Var.fontSize;
                    if (Var.fontType == 0)    
                        cont.Font = new System.Drawing.Font("Arial",size,style);
                    else 
                        cont.Font = new System.Drawing.Font("Tahoma",size,style);

                    // ComboBoxes still receive the font above but no text change.
                    if (cont is ComboBox)
                        continue;
                    else if(cont is Panel)
                    {
                        Panel p = (Panel)cont;
                        foreach(Control con in p.Controls)
                        {
                            if (con is ComboBox || con is TextBox || con is NumericUpDown || con is ListBox)
                                continue;
                            
                            j = 0;
                            // j tracks the uiValue index that pairs with the matching uiName
                            // entry, and the first match wins.
                            foreach (String s in gIO.uiName)
                            {
                                if ((con.Text.Trim() == s))
                                {
                                    con.Text = gIO.uiValue[j];
                                    if (con is Label)
                                        con.Height = 20;
                                    else if (con is Button)
                                        con.Height = 26;
                                    else if (con is CheckBox)
                                        con.Height = 25;
                                    break;
                                }
                                j++;
                            }    
                        }
                    }
                    else if (cont is TabControl)
                    {
                        TabControl tbC = (TabControl)cont;
                        // Tab page titles are matched first, then each control on the page.
                        for(int i=0;i < tbC.TabPages.Count;i++)
                        { 
                            // Get tab
                            j = 0;
                            foreach (String s in gIO.uiName)
                            {
                                if (tbC.TabPages[i].Text.Trim() == s)
                                {
                                    tbC.TabPages[i].Text = gIO.uiValue[j];
                                    break;
                                }
                                j++;
                            }
                            
                            // Get controls in tab
                            foreach(Control con in tbC.TabPages[i].Controls)
                            {
                                if (con is ComboBox || con is TextBox || con is NumericUpDown || con is ListBox)
                                    continue;
                                else if(con is Panel)
                                {
                                    Panel p = (Panel)con;
                                    foreach(Control c in p.Controls)
                                    {
                                        if (c is ComboBox || c is TextBox || c is NumericUpDown || c is ListBox)
                                            continue;
                                        else if (c is Panel)
                                        {
                                            Panel p1 = (Panel)c;
                                            foreach (Control c1 in p1.Controls)
                                            {
                                                if (c1 is ComboBox || c1 is TextBox || c1 is NumericUpDown || c1 is ListBox)
                                                    continue;
                                                j = 0;
                                                foreach (String s in gIO.uiName)
                                                {
                                                    if ((c1.Text.Trim() == s))
                                                    {
                                                        c1.Text = gIO.uiValue[j];
                                                        if (c1 is Label)
                                                            c1.Height = 20;
                                                        else if (c1 is Button)
                                                            c1.Height = 26;
                                                        else if (c1 is CheckBox)
                                                            c1.Height = 25;
                                                        break;
                                                    }
                                                    j++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            j = 0;
                                            foreach (String s in gIO.uiName)
                                            {
                                                if ((c.Text.Trim() == s))
                                                {
                                                    c.Text = gIO.uiValue[j];
                                                    if (c is Label)
                                                        c.Height = 20;
                                                    else if (c is Button)
                                                        c.Height = 26;
                                                    else if (c is CheckBox)
                                                        c.Height = 25;
                                                    break;
                                                }
                                                j++;
                                            }
                                        }
                                    }
                                }
                                else if (con is TabControl)
                                {
                                    TabControl tb = (TabControl)con;
                                    for (int k = 0; k < tb.TabPages.Count; k++)
                                    {
                                        // Get tab
                                        j = 0;
                                        foreach (String s in gIO.uiName)
                                        {
                                            if (tb.TabPages[k].Text.Trim() == s)
                                            {
                                                tb.TabPages[k].Text = gIO.uiValue[j];
                                                break;
                                            }
                                            j++;
                                        }

                                        // Get controls in tab
                                        foreach (Control c1 in tb.TabPages[k].Controls)
                                        {
                                            if (c1 is ComboBox || c1 is TextBox || c1 is NumericUpDown || c1 is ListBox)
                                                continue;
                                            else if (c1 is Panel)
                                            {
                                                Panel p2 = (Panel)c1;
                                                foreach (Control c11 in p2.Controls)
                                                {
                                                    if (c11 is ComboBox || c11 is TextBox || c11 is NumericUpDown || c11 is ListBox)
                                                        continue;
                                                    j = 0;
                                                    foreach (String s in gIO.uiName)
                                                    {
                                                        if ((c11.Text.Trim() == s))
                                                        {
                                                            c11.Text = gIO.uiValue[j];
                                                            if (c11 is Label)
                                                                c11.Height = 20;
                                                            else if (c11 is Button)
                                                                c11.Height = 26;
                                                            else if (c11 is CheckBox)
                                                                c11.Height = 26;
                                                            break;
                                                        }
                                                        j++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                j = 0;
                                                foreach (String s in gIO.uiName)
                                                {
                                                    if ((c1.Text.Trim() == s))
                                                    {
                                                        c1.Text = gIO.uiValue[j];
                                                        if (c1 is Label)
                                                            c1.Height = 20;
                                                        else if (c1 is Button)
                                                            c1.Height = 26;
                                                        else if (c1 is CheckBox)
                                                            c1.Height = 25;
                                                        break;
                                                    }
                                                    j++;
                                                }
                                            }
                                        }
                                    }                                        
                                }
                                else
                                {
                                    j = 0;
                                    foreach (String s in gIO.uiName)
                                    {
                                        if (con.Text.Trim() == s)
                                        {
                                            con.Text = gIO.uiValue[j];
                                            if (con is Label)
                                                con.Height = 20;
                                            else if (con is Button)
                                                con.Height = 26;
                                            else if (con is CheckBox)
                                                con.Height = 25;
                                            break;
                                        }
                                        j++;
                                    }
                                }
                            }
                        }
                    }
                    else if (cont is ListBox )
                        continue;
                    else
                    {
                        j = 0;
                        
                        // Get control
                        foreach (String s in gIO.uiName)
                        {
                            if ((cont.Text.Trim() == s))
                            {
                                cont.Text = gIO.uiValue[j];
                                if (cont is Label)
                                    cont.Height = 20;
                                else if (cont is Button)
                                    cont.Height = 26;
                                else if (cont is CheckBox)
                                    cont.Height = 25;
                                break;
                            }
                            j++;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }
        #endregion            

        /// <summary>
        /// Records the designer name and text of the form's controls, each tab page and its
        /// controls, and one level of nested tab controls into gIO through Document.AddUITextToIO.
        /// List, combo, text and numeric controls are skipped, empty control texts are skipped, and
        /// panel children are not visited. It must run before LoadUIText so that the recorded text
        /// is the untranslated one.
        /// </summary>
        private void GetUIText()
        {
            string uiName = string.Empty;
            string uiValue = string.Empty;
            string language = string.Empty;

            try
            {
                foreach (Control cont in this.Controls)
                {
                    if ((cont is ComboBox || cont is TextBox))
                        continue;
                    else if (cont is TabControl)
                    {
                        TabControl tbC = (TabControl)cont;
                        for (int i = 0; i < tbC.TabPages.Count; i++)
                        {
                            // Get tab
                            uiName = tbC.TabPages[i].Name.Trim();
                            uiValue = tbC.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(uiName, uiValue, gIO);

                            // Get controls in tab
                            foreach (Control con in tbC.TabPages[i].Controls)
                            {
                                if ((con is ComboBox || con is TextBox || con is NumericUpDown || con is ListBox))
                                    continue;
                                else if (con is TabControl)
                                {
                                    TabControl tb = (TabControl)con;
                                    for (int k = 0; k < tb.TabPages.Count; k++)
                                    {
                                        // Get tab
                                        uiName = tb.TabPages[k].Name.Trim();
                                        uiValue = tb.TabPages[k].Text.Trim();
                                        Document.AddUITextToIO(uiName, uiValue, gIO);

                                        // Get controls in tab
                                        foreach (Control c1 in tb.TabPages[k].Controls)
                                        {
                                            if ((c1 is ComboBox || c1 is TextBox || c1 is NumericUpDown || c1 is ListBox))
                                                continue;
                                            uiName = c1.Name.Trim();
                                            uiValue = c1.Text.Trim();
                                            if (uiValue != "" && uiValue != null)
                                                Document.AddUITextToIO(uiName, uiValue, gIO);

                                        }
                                    }
                                }
                                else
                                {
                                    uiName = con.Name.Trim();
                                    uiValue = con.Text.Trim();
                                    if (uiValue != "" && uiValue != null)
                                        Document.AddUITextToIO(uiName, uiValue, gIO);
                                }
                            }
                        }
                    }
                    else if (cont is ListBox)
                        continue;
                    else
                    {
                        uiName = cont.Name.Trim();
                        uiValue = cont.Text.Trim();
                        if (uiValue != "" && uiValue != null)
                            Document.AddUITextToIO(uiName, uiValue, gIO);
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        /// <summary>
        /// Writes each event line through Document.TLog with configFile as the log name, then
        /// reports success in the status bar.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++ )
                {
                    Document.TLog(configFile, lstEvent.Items[i].ToString());
                }    
                statusBar.Text = "Save Event Log OK";
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        private void btnScan_Click(object sender, System.EventArgs e)
        {
            ScanIO();
        }        

        /// <summary>
        /// Handles configuration events only while the form is active. Grades 0 and 4 update the
        /// status bar and, with Log All Commands checked, log every title except the three
        /// analog-range and watchdog ones. Grade 1 always logs; grade 2 logs when checked, shows a
        /// message and closes the form; grade 3 logs and shows an error; grade 5 shows a Modbus
        /// message and logs. Other grades only pump messages.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        {
                            //  資訊­事件發生
                            if (ckLogOption.Checked &&
                                ((title.IndexOf("Analog Input Under Range") < 0) &&
                                (title.IndexOf("Analog Input Exceed Range") < 0) &&
                                (title.IndexOf("Host WDT Timeout") < 0)))
                            {
                                lstEvent.Items.Add(title + "==>" + message);
                            }
                            statusBar.Text = title + "==>" + message;
                            break;
                        }
                    case 1:
                        {   // 自動設定事件
                            lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }
                    case 2:
                        {
                            if (ckLogOption.Checked)
                            {
                                lstEvent.Items.Add(title + "==>" + message);
                            }
                            // Closing the form here runs the Closing and Closed handlers, which
                            // clear activated and detach this handler.
                            MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                            Close();
                            break;
                        }
                    case 3:
                        {   // 自動設定與通訊例外事件
                            lstEvent.Items.Add(title + "==>" + message);
                            MessageBox.Show(Var.msg_CommunicationConfigError, message); 
                            break;
                        }
                    case 5:
                        {   // Modbus 自動設定沒有回應
                            MessageBox.Show(Var.msg_ModbusConfigInfo ,title);
                            lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }

                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Fills the About list with this assembly's name and version plus the Platform and Utility
        /// versions.
        /// </summary>
        private void LoadVer()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            AssemblyName an = a.GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());
        }
    }
}
