/*
 * Restores saved module settings to the slots of a backplane. The constructor picks the port and
 * first slot number from the OS platform, takes a pooled ClientPort, subscribes to static
 * EventCenter events and builds one row of labels and buttons per slot. Load opens the port, and
 * ScanIO fills gSlotIO with one CIO per present slot. Loading an .ini file parses saved IDs,
 * firmware and command lists into gSlotIO and the static loaded arrays, and a matching .cfg file
 * adds descriptions. Each Restore button then sends one slot's commands and reports a result for
 * each command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
/// <summary>
/// LANNOTRA.cs 能提供下列動作的界面
/// 1.讀回先前已經存下的組態ＩＮＩ檔案，將該組態回存至系統背板模組
/// 2.詢問系統背板模組組態，將先前已經存下的組態回復。
/// 3.存取相關Log
/// 
/// </summary>
namespace LANNOTRA
{

    public partial class frmAutoConfig : Form
    {
        /// <summary>
        /// 可用來判斷使用者是否欲避免開啟本視窗
        /// </summary>
        public bool canShutdown = false;
        private String pathString = null;
        /// <summary>
        /// Set true by LoadAndRestoreIO when it meets a "[Slot" header whose length is not 7, and
        /// reset to false at the start of btnLoadConfig_Click. While true, Firmware lines no longer
        /// overwrite loadedSlotFirmware, and ShowSettingDetail lists the raw saved lines instead of
        /// pairing titles with values.
        /// </summary>
        private Boolean oldVersion = false;
        /// <summary>
        /// Subkey opened under HKEY_CURRENT_USER in frmAutoConfig_Load; its "Path" value is shown
        /// in the status bar, or a fixed notice when the subkey is missing.
        /// </summary>
        private String keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";
        /// <summary>
        /// Per-slot arrays are sized slotCount + 1 so that indices slotBase to slotCount + slotBase
        /// - 1 fit whether slotBase is 0 or 1; with 8 slots and base 1 the arrays have 9 entries
        /// and index 0 stays null.
        /// </summary>
        private int slotCount = 0;
        /// <summary>
        /// Set by Activated and cleared by Exit and FormClosing; OnExceptionMessage and
        /// OnConfigEvent do nothing while it is false, so no message boxes or log lines appear
        /// before the form is first activated or once it is closing.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Filled by LoadVer from the executing assembly's name and version for the About list.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;
        private string savePath = String.Empty;			//Cmd Config 存放位置檔名
        private int ticksTime = 0;
        /// <summary>
        /// Backplane port number: 0 on platform 1 and 1 on platforms 2 and 3; any other platform
        /// value leaves it at 0. It picks the pooled ClientPort, is copied into each CIO, and
        /// appears in the port error messages of Load.
        /// </summary>
        private short usePort = 0;
        /// <summary>
        /// Number of the first slot. Every slot loop runs from slotBase to GetSlotCount() +
        /// slotBase - 1, and row positions use j - slotBase, so the first slot sits on the top row
        /// whatever its number.
        /// </summary>
        private byte slotBase = 0;
     
        /// <summary>
        /// Besides the module ID set in the constructor, the shown code uses gIO only as the holder
        /// of the UI text tables uiName and uiValue and of the LangSaved flag read by Load.
        /// </summary>
        public CIO gIO;    // Cmd Config 所使用之IO
        /// <summary>
        /// Indexed by slot number and rebuilt by every ScanIO call; indices that are not slots stay
        /// null. LoadAndRestoreIO, LoadConfigDesc, RestoreIO and ShowSettingDetail index it
        /// directly, so a scan must have run before a file is loaded or a slot is restored.
        /// </summary>
        public CIO[] gSlotIO;    // Cmd Config 所使用之IO

        // Status byte of command list
        private static String[] SlotStatusStr = new String[20];
        // Status dword of command list
        private static String[] CmdStatusStr = new String[6];

        /// <summary>
        /// Static, so shared by every instance; used as the log name in btnSaveEvent_Click and as
        /// the file handed to Document.LoadConfigComments and Document.LoadAutoConfigCmd.
        /// </summary>
        static String configFile = String.Empty; 
        private short[] slotConfigStatus;
        /// <summary>
        /// Path of the .cfg description file derived from the chosen .ini in btnLoadConfig_Click:
        /// the .ini's folder plus "config\" plus the file name with "ini" replaced by "cfg".
        /// </summary>
        private static string ioDesFilePath = String.Empty;

        /// <summary>
        /// Indexed by slot number, so slots 0 to 8 fit.
        /// </summary>
        static string[] loadedSlotFirmware = new String[9] { "", "", "", "", "", "", "", "", "" }; 
        /// <summary>
        /// Saved module ID per slot, parallel to loadedSlotFirmware; "" means nothing has been
        /// loaded for that slot. LoadAndRestoreIO and LoadConfigDesc fill both arrays,
        /// btnLoadConfig_Click clears the entries of present slots, and RestoreIO and
        /// ShowSettingDetail print them beside the scanned values.
        /// </summary>
        static string[] loadedSlotID = new String[9] { "", "", "", "", "", "", "", "", "" }; 

        //按照系統背板的Slot個數來建立以下button與strip的數目
        private System.Windows.Forms.Button[] btnIODesc;
        private System.Windows.Forms.Button[] btnRestore;
        private System.Windows.Forms.Label[] lbSlotIndex;
        private System.Windows.Forms.Label[] lbSlotStatus;
        /// <summary>
        /// The text of each lbScanIO label doubles as the scanned module ID: LoadAndRestoreIO reads
        /// it as the slot's ID at each section header, and btnLoadConfig_Click passes it to
        /// LoadConfigDesc and builds the empty-slot message from it.
        /// </summary>
        private System.Windows.Forms.Label[] lbScanIO;

        private FormUICtrl uiCtrl;
        /// <summary>
        /// Replaced in the constructor by the pooled port for usePort; opened in Load and closed in
        /// FormClosing.
        /// </summary>
        private ClientPort clientp;		// BACKPLANE_CONNECTION;

        /// <summary>
        /// The client argument only reaches gIO; clientp is then replaced by the pooled port for
        /// usePort. InitUI must run after InitializeComponent because it adds controls to the first
        /// tab page and reads btnLoadConfig.Top.
        /// </summary>
        public frmAutoConfig(ClientPort client)
        {
			clientp = client;
            gIO = new CIO(clientp);
            gIO.module.ID = "AutoConfig";

            // Indices match the SLOT* constants, e.g. SLOTLOSTIO (6) gives "Can not find module";
            // RestoreIO and LoadConfigHandle use status values directly as indices into this
            // table.
            SlotStatusStr[0] = "OK";
            SlotStatusStr[1] = " module scanned in empty slot";
            SlotStatusStr[2] = "Commands not compiable";
            SlotStatusStr[3] = "Configuration failed";
            SlotStatusStr[4] = "Configuration command wrong format";
            SlotStatusStr[5] = "Set configuration failed";
            SlotStatusStr[6] = "Can not find module";
            SlotStatusStr[7] = " is not correct module";
            SlotStatusStr[8] = "Internal INIT* pin failed"; // 如果內部　INIT* 發生錯誤時顯示
            SlotStatusStr[9] = "Wrong configuration file for slot"; // 儲存的 NET ID 與開啟的 CMD 檔名不合
            SlotStatusStr[10] = "Command count different"; // CMD 數量不合導致配置錯誤
            SlotStatusStr[11] = "Set response delay time failed";

            // Indices match the CMD* result codes 0 to 5; RestoreIO and LoadConfigHandle look up
            // each command's status here when writing result rows.
            CmdStatusStr[0] = "OK"; 
            CmdStatusStr[1] = "Failed"; 
            CmdStatusStr[2] = "No response"; 
            CmdStatusStr[3] = "Not executed"; 
            CmdStatusStr[4] = "Not supported"; 
            CmdStatusStr[5] = "Checksum error"; 

            // Platform 1 addresses the backplane on port 0 with slots counted from 0; platforms 2
            // and 3 use port 1 with slots counted from 1.
            if (Utility.OSPlatform == 1)			// OS_Platform wince
            {
                this.usePort = 0;
                this.slotBase = 0;
            }
            else if (Utility.OSPlatform == 2)			// OS_Platform wincex86
            {
                this.usePort = 1;
                this.slotBase = 1;
            }
            else if (Utility.OSPlatform == 3)			// OS_Platform windows
            {
                this.usePort = 1;
                this.slotBase = 1;
            }
            // Reuses a port already in ClientPool for usePort; only when none exists is a new one
            // created and added to the pool, so later lookups for the same port return this
            // instance.
            clientp = ClientPool.GetClientPort(this.usePort);
            if( clientp == null )
            {
                clientp = new ClientPort( usePort );
                ClientPool.AddClientPortToPool( clientp );
            }

            // These events are static, so the form stays subscribed until frmAutoConfig_FormClosed
            // removes the same three handlers.
            EventCenter.AutoConfigEvent += new EventCenter.AutoConfigEventHandler(this.OnAutoConfigResult);
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            
            // 必須要放在最後，因為在InitializeComponent中會去指定這次Form的語系
            // 而語系的架構以及相關設定，必須在前面的init先行執行才正常
            // 否則會呼叫到NULL函式
            InitializeComponent();

            // Read here and again in InitUI, which also sizes the status and control arrays from
            // it.
            this.slotCount = Platform.GetSlotCount();
            InitUI();

        }

        //建置這次介面與第一個頁面當中的按鈕控制元件
        private void InitUI()
        {
            // Each slot row is 25 px high and rows start 35 px apart, leaving 10 px between them.
            int height = 25;
            int gapY = 35;
            this.slotCount = Platform.GetSlotCount();
            this.slotConfigStatus = new short[slotCount + 1];

            //依據系統當中的Slot數量決定control的數目，如:　系統的Slot有１４個，就會建立１４個button...等等
            btnIODesc = new System.Windows.Forms.Button[slotCount + 1];
            btnRestore = new System.Windows.Forms.Button[slotCount + 1];
            lbSlotIndex = new System.Windows.Forms.Label[slotCount + 1];
            lbSlotStatus = new System.Windows.Forms.Label[slotCount + 1];
            lbScanIO = new System.Windows.Forms.Label[slotCount + 1];

            // The row's vertical position comes from j - slotBase: with slotBase 1, slot 1 is at y
            // = 40 and slot 3 at y = 40 + 2 * 35 = 110. Column x positions are fixed: scan label
            // 10, slot label 130, status 190, description button 500, restore button 650.
            for (int i = 0, j = slotBase; j < (Platform.GetSlotCount() + slotBase); j++)
            {
                this.lbSlotIndex[j] = new System.Windows.Forms.Label();
                this.lbSlotIndex[j].Font = new System.Drawing.Font("Tahoma", 12F, this.Font.Style);
                this.lbSlotIndex[j].Width = 55;
                this.lbSlotIndex[j].Height = height;
                this.lbSlotIndex[j].Name = "SlotIndex" + j.ToString();
                this.lbSlotIndex[j].Text = "Slot:" + j.ToString();
                this.lbSlotIndex[j].Location = new System.Drawing.Point(130, 40 + (j - slotBase) * gapY);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbSlotIndex[j]);

                this.lbSlotStatus[j] = new System.Windows.Forms.Label();
                this.lbSlotStatus[j].Font = new System.Drawing.Font("Tahoma", 12F, this.Font.Style);
                this.lbSlotStatus[j].Width = 280;
                this.lbSlotStatus[j].Height = height;
                this.lbSlotStatus[j].TextAlign = ContentAlignment.TopCenter;
                this.lbSlotStatus[j].Name = "SlotStatus" + j.ToString();
                this.lbSlotStatus[j].Text = "-";
                this.lbSlotStatus[j].BackColor = Color.White;
                this.lbSlotStatus[j].Location = new System.Drawing.Point(190, 40 + (j - slotBase) * gapY);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbSlotStatus[j]);


                this.lbScanIO[j] = new System.Windows.Forms.Label();
                this.lbScanIO[j].Font = new System.Drawing.Font("Tahoma", 12F, this.Font.Style);
                this.lbScanIO[j].Width = 80;
                this.lbScanIO[j].Height = height;
                this.lbScanIO[j].BackColor = System.Drawing.Color.Aqua;
                this.lbScanIO[j].Name = "ScanIO" + j.ToString();
                this.lbScanIO[j].Text = "Empty";
                this.lbScanIO[j].ForeColor = System.Drawing.Color.Black;
                this.lbScanIO[j].BackColor = Color.White;
                this.lbScanIO[j].Location = new System.Drawing.Point(10, 40 + (j - slotBase) * gapY);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbScanIO[j]);

                this.btnIODesc[j] = new System.Windows.Forms.Button();
                this.btnIODesc[j].Font = new System.Drawing.Font("Tahoma", 12F, this.Font.Style);
                this.btnIODesc[j].Width = 120;
                this.btnIODesc[j].Height = height;
                // The slot number is kept in Tag; RestoreHandle and ShowConfigHandle parse it back
                // with Int16.Parse(Tag.ToString()), so one shared handler serves every row.
                this.btnIODesc[j].Tag = j;
                this.btnIODesc[j].Text = "Show Description";
                this.btnIODesc[j].Name = "Config" + j.ToString();
                this.btnIODesc[j].Location = new System.Drawing.Point(500, 40 + ((j - slotBase) * gapY));
                this.btnIODesc[j].Click += new System.EventHandler(this.ShowConfigHandle);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.btnIODesc[j]);

                this.btnRestore[j] = new System.Windows.Forms.Button();
                this.btnRestore[j].Font = new System.Drawing.Font("Tahoma", 12F, this.Font.Style);
                this.btnRestore[j].Width = 120;
                this.btnRestore[j].Height = height;
                this.btnRestore[j].Tag = j;
                this.btnRestore[j].Text = "Restore Settings";
                this.btnRestore[j].Name = "Restore" + j.ToString();
                this.btnRestore[j].Location = new System.Drawing.Point(650, 40 + ((j - slotBase) * gapY));
                this.btnRestore[j].Click += new System.EventHandler(this.RestoreHandle);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.btnRestore[j]);
                i++;
            }

            // Places the scan button 20 px under the last row: with 8 slots and base 1 the last
            // label (index 8) has Top 40 + 7 * 35 = 285 and height 25, so the button's Top becomes
            // 330.
            this.btnScan.Top = this.lbScanIO[(slotCount + slotBase) - 1].Top + this.lbScanIO[(slotCount + slotBase) - 1].Height + 20;

            // The comment list ends 30 px above the load button's top.
            this.lstComment.Height = btnLoadConfig.Top - 30;
        }

        /// <summary>
        /// Clears the logs and every present slot's loaded ID, firmware, description and command
        /// lists, then asks for a file. LoadAndRestoreIO parses it and returns its comment lines;
        /// frmDes shows them, and only when that dialog returns OK is the matching .cfg file read
        /// for each slot.
        /// </summary>
        private void btnLoadConfig_Click(object sender, EventArgs e)
        {
            this.oldVersion = false;
            this.lstEvent.Items.Clear();
            this.lstResult.Items.Clear();
            this.lstSettingDesc.Items.Clear();

            // gSlotIO[i] is used without a null check, so ScanIO must have filled every slot that
            // Platform.IsSlot reports.
            for (int i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
            {
                if (Platform.IsSlot(i))
                {
                    CIO tmpIO = gSlotIO[i];
                    loadedSlotID[i] = "";
                    loadedSlotFirmware[i] = "";
                    tmpIO.cmdDescList = new List<string>();
                    tmpIO.offlineCmdList = new List<string>();
                    tmpIO.offlineTitleList = new List<string>();
                    this.lbSlotStatus[i].Text = "-";
                }
            }
            // A new local dialog is created here, so the FileName and Filter set on the designer's
            // opDlg field do not apply; only the initial folder from Document.autoConfigPath is
            // set.
            OpenFileDialog opDlg = new OpenFileDialog();
            List<string> commentList = new List<string>();
            opDlg.InitialDirectory = Document.autoConfigPath;
            if (opDlg.ShowDialog() == DialogResult.OK)
            {
				lstSettingDesc.Items.Clear();
                commentList = this.LoadAndRestoreIO(opDlg.FileName);

                if (commentList != null)
                {
                    frmDes frmDescription = new frmDes(clientp,commentList, true, opDlg.FileName);
                    if (frmDescription.ShowDialog() == DialogResult.OK)
                    {
                        // Example: for a chosen file "dir\Set1.ini", configName is "Set1.ini",
                        // filepath becomes "dir\", and the description path is
                        // "dir\config\Set1.cfg".
                        String[] loadFileName = opDlg.FileName.Split('\\');
                        CIO tmpIO = new CIO(clientp);
                        String configName = loadFileName[loadFileName.Length - 1];
                        string filepath = opDlg.FileName.Substring(0, opDlg.FileName.Length - configName.Length);
                        filepath = filepath + "config\\" + configName.Replace("ini", "cfg");
                        ioDesFilePath = filepath;
                        if (FileUtil.IsFileExist(ioDesFilePath))
                        {
                            for (short i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
                            {
                                if (Platform.IsSlot(i))
                                {
                                    LoadConfigDesc(ioDesFilePath, this.lbScanIO[i].Text, i);
                                    // A slot with a scanned module but no description lines and no
                                    // saved ID gets its status label set to the scanned ID
                                    // followed by " module scanned in empty slot".
                                    if ((gSlotIO[i].module.ID != "") && (gSlotIO[i].cmdDescList.Count == 0))
                                    {
                                        if( loadedSlotID[i] == "" )
                                            this.lbSlotStatus[i].Text = this.lbScanIO[i].Text + SlotStatusStr[SLOTEMPTY];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the About tab, shows the registry path in the status bar, opens the backplane
        /// port and scans. If the port cannot be opened or the scan throws, the form is closed, yet
        /// the rest of this handler still runs. Then the designer texts are collected into gIO,
        /// saved once as the English table, and translated.
        /// </summary>
        private void frmAutoConfig_Load(object sender, EventArgs e)
        {
            // Taking the About tab out means its list is not shown; since it is the last tab, the
            // indices of the other tabs do not change.
            this.tabAutoConfig.Controls.Remove(tbAbout);
            start = Registry.CurrentUser;
            // OpenSubKey returns null when the subkey does not exist, which selects the fallback
            // status text.
            programName = start.OpenSubKey(keyPathString);
            if (programName != null)
            {
                statusBar.Text = (string)programName.GetValue("Path");
            }
            else
                statusBar.Text = "Do not have value";

            // Open() returning false is reported as the port being held by another program.
            if (clientp.Open())
            {

                try
                {
                    ScanIO();
                }
                catch (Exception exp)
                {
                    // Any exception from the scan shows its message with the port number, closes
                    // the port and closes the form.
                    string sysinfo = string.Empty;
                    sysinfo = "Exception to open backplane COM port" + usePort.ToString() + " \n";
                    System.Windows.Forms.MessageBox.Show(exp.Message, sysinfo);
                    clientp.Close();
                    this.Close();
                }
            }
            else
            {
                string sysinfo = string.Empty;
                sysinfo = "Backplane COM port" + usePort.ToString() + " has opened by other program\n";
                sysinfo += "Please shutdown the program before using DCON Utility Pro !";
                System.Windows.Forms.MessageBox.Show(sysinfo);
                this.Close();
            }

            this.tabAutoConfig.SelectedIndex = 0;

            // GetUIText records each control's name and current text into gIO before LoadUIText
            // replaces texts with translations.
            GetUIText();

            // On the first run, when gIO.LangSaved is false, the collected texts are saved as the
            // English table and the flag is set so this happens once.
            if (gIO.LangSaved == false)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
            }
            this.LoadUIText();
        }

        /// <summary>
        /// Handler of the "Scan backplane I/O" button; it rescans all slots.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ScanIO();
        }

        /// <summary>
        /// Identifies the module in every slot and stores one CIO per present slot in gSlotIO.
        /// Platform.SearchSlotID is tried first: IDs containing 8018, 8015, 9018 or 9015 get a slot
        /// COM port, Modbus RTU settings and a firmware read, and any other ID found this way is
        /// reported as parallel I/O. When it finds nothing, GetModuleName is sent over the
        /// backplane port, and a return value of 0 gives the module name and firmware.
        /// </summary>
        private void ScanIO()
        {
            // Each scan replaces the array with new CIO objects, so command lists loaded into the
            // previous objects are not carried over and a file must be loaded again after
            // rescanning. Length is GetSlotCount() + slotBase: 9 for 8 slots with base 1, leaving
            // index 0 null.
            this.gSlotIO = new CIO[Platform.GetSlotCount() + slotBase];

            for (byte i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
            {
                if (Platform.IsSlot(i))
                {
                    // Every row is reset and both buttons are disabled; LoadAndRestoreIO enables
                    // them again per slot from the loaded file.
                    this.lbScanIO[i].Text = String.Empty;
                    this.lbSlotStatus[i].Text = "-";
                    this.btnIODesc[i].Enabled = false;
                    this.btnRestore[i].Enabled = false;
                    
                    CmdDebug sendCmd = new CmdDebug("GetModuleName");
                    Int16 length = 0;
                    CIO tmpIO = new CIO(clientp);
                    tmpIO.useBaudrate = 10; //9600
                    tmpIO.useDataBit = 8;
                    tmpIO.useParity = 0;
                    tmpIO.useStopBit = 1;
                    // Backplane defaults for a module reached by command: address 0, one retry and
                    // a timeout of 100.
                    tmpIO.netAddress = 0;
                    tmpIO.retry = 1;
                    tmpIO.useTimeout = 100;     //Timeout
                    tmpIO.slotLocate = i;       //系統背板處於Slot幾
                    sendCmd.cmdType = 100; // DEFAULT COMMAND TYPE
                    tmpIO.isOffline = false;    //掃描IO不是離線操控
                    tmpIO.usePort = usePort;
                    bool defaultPort = true;
                    string slotID = String.Empty;
                    
                    // defaultPort is passed by reference and may be changed by SearchSlotID; its
                    // value is not read again here.
                    slotID = Platform.SearchSlotID(i, ref defaultPort);
                    if (slotID != String.Empty)
                    {
                        this.lbScanIO[i].Text = slotID;
                        tmpIO.module.ID = slotID;
                        // A plain substring test, so an ID that merely contains one of the four
                        // numbers also takes this path.
                        if (tmpIO.module.ID.IndexOf("8018") >= 0 || tmpIO.module.ID.IndexOf("8015") >= 0 || tmpIO.module.ID.IndexOf("9018") >= 0 || tmpIO.module.ID.IndexOf("9015") >= 0)
                        {
                            tmpIO.slotComportNumber = Platform.GetSlotComPort(tmpIO.slotLocate);
                            tmpIO.useProtocol = (short)USEPROTOCOLTYPE.MODBUS_RTU;
                            tmpIO.useDataBit = 8;
                            tmpIO.useParity = 0;
                            tmpIO.useStopBit = 1;
                            {
                                this.lbScanIO[i].Text = slotID;
                                tmpIO.useBaudrate = 16;

                                tmpIO.module.Aliases = slotID;
                                tmpIO.module.moduleType = -1;
                                tmpIO.netAddress = 1;
                                // The slot COM port is opened only around the firmware query and
                                // closed right after; RestoreIO opens it again for Modbus writes.
                                tmpIO.OpenSlotComport();
                                Protocol.GetFirmware(tmpIO, ref tmpIO.module.Firmware);
                                tmpIO.CloseSlotComport();
                            }
                        }
                        else
                        {
                            // moduleType 0 marks parallel I/O here; serially addressed modules get
                            // -1.
                            tmpIO.module.moduleType = 0;
                            this.lbSlotStatus[i].Text = "Parallel I/O. No need to configure";
                        }
                    }
                    else
                    {
                        String moduleID = string.Empty;
                        // GetModuleName returns 0 when a name came back; any other value leaves
                        // module.ID empty, which btnLoadConfig_Click reads as no module.
                        length = Protocol.GetModuleName(tmpIO, ref moduleID);
                        //積木模組的判斷式偏長
                        if (length == 0)
                        {
                            tmpIO.module.moduleType = -1;
                            tmpIO.module.ID = moduleID;
                            tmpIO.module.Aliases = tmpIO.module.ID;
                            this.lbScanIO[i].Text = moduleID;
                            Protocol.GetFirmware(tmpIO, ref  tmpIO.module.Firmware);
                        }
                        else
                        {
                            tmpIO.module.ID = "";
                        }
                    }
                    // Stored even when no module was found, so every present slot has a non-null
                    // entry.
                    this.gSlotIO[i] = tmpIO;
                }
                else
                {
                    // Indices that Platform.IsSlot rejects are only reset on screen; gSlotIO keeps
                    // null there.
                    this.lbScanIO[i].Text = String.Empty;
                    this.lbSlotStatus[i].Text = "-";
                    this.btnIODesc[i].Enabled = false;
                    this.btnRestore[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// 用來讀取INI檔案至內部記憶體
        /// 設定值需要過濾[]字元
        /// </summary>
        /// <param name="file"></param>
        /// <param name="configID"></param>
        /// <param name="slot"></param>
        public void LoadConfigDesc(String file, String configID, short slot)
        {
            // Rebuilds one slot's descriptions from a .cfg file: the title list matching the
            // slot's protocol (modGETTitleList when useProtocol > 0, otherwise offlineTitleList)
            // and cmdDescList are cleared, then only lines between "[SlotN]" and the next "[Slot"
            // line are read. ID and Firmware lines go to the loaded arrays; every other
            // "name=value" line adds its name to the title list and its value to cmdDescList at
            // the same position, which ShowSettingDetail relies on when pairing them.
            if( gSlotIO[slot].useProtocol > 0 )
                gSlotIO[slot].modGETTitleList.Clear(); // 若為MODBUS有不知道柔打開過CMD檔案.
            else
                gSlotIO[slot].offlineTitleList.Clear(); // 若為MODBUS有不知道柔打開過CMD檔案.
            gSlotIO[slot].cmdDescList.Clear();

            List<string> commentList = new List<string>();
            if (FileUtil.IsFileExist(file))
            {
                // ToLower makes the extension test case-insensitive, and > 0 requires ".cfg" after
                // at least one character; any other file leaves the cleared lists empty.
                if (file.ToLower().IndexOf(".cfg") > 0)
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(file, System.Text.Encoding.Default);
                    // The header must match the whole line exactly, e.g. slot 3 needs a line
                    // "[Slot3]" with no surrounding spaces.
                    string slotHeader = "[Slot" + slot.ToString() + "]";
                    Boolean isSlot = false;
                    String line = String.Empty;

                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();

                        // The header line itself is not parsed as an entry because isSlot is only
                        // set after this block.
                        if (isSlot)
                        {
                            //ㄧ旦發現下一個Slot公開　跳出Function
                            if (line.IndexOf("[Slot") >= 0)
                                break;

                            // Lines with no '=' fall out here, blank lines included.
                            String[] parts = line.Split('=');
                            if (parts.Length < 2)
                                continue;
                            if (parts[0].Trim() == "ID")
                            {
                                loadedSlotID[slot] = parts[1].Trim();
                                continue;
                            }
                            else if (parts[0].Trim() == "Firmware")
                            {
                                loadedSlotFirmware[slot] = parts[1].Trim();
                                continue;
                            }
                            else
                            {
                                // Lines without '=' (blank ones too) are skipped above, so
                                // endIndex is at least 0 here.
                                int endIndex = line.IndexOf("=");
                                // Example: line "C01 = 0102" gives title "C01 " (text before the
                                // first '=', untrimmed) and description "0102".
                                if( gSlotIO[slot].useProtocol > 0 )
                                    gSlotIO[slot].modGETTitleList.Add(line.Substring(0, endIndex));
                                else
                                    gSlotIO[slot].offlineTitleList.Add(line.Substring(0, endIndex));
                                gSlotIO[slot].cmdDescList.Add(line.Substring(endIndex + 1).Trim());
                            }
                        }
                        if (line == slotHeader)
                        {
                            isSlot = true;
                        }
    
                    }
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// 用來讀取INI檔案，並且將內容回復至相關接腳
        /// 設定值需要過濾[]字元
        /// </summary>
        /// <param name="file"></param>
        public List<string> LoadAndRestoreIO(String file)
        {
            // Reads the .ini line by line as a small state machine. "[COMMENTS]" starts a comment
            // block whose lines are returned and whose "Module ID" and "Module Firmware" values
            // are kept; a seven-character header such as "[Slot2]" starts a section whose ID,
            // Firmware and TOTAL lines set the saved ID, the buttons and the command list; any
            // longer "[Slot" header marks the older layout, whose following lines go straight into
            // cmdDescList.
            List<string> commentList = new List<String>();
            Boolean isComment = false;
            Boolean isSlot = false;
            String slotID = String.Empty;
            short slot = 0;
            short cmdCnt = 0;
            String[] CFile = new String[256];
            String[] CDesc = new String[256];
            short[] CStatus = new short[256];
            String BslotFirmware = String.Empty;
            String BslotID = String.Empty;
            String[] loadFileName = file.Split('\\');
            CIO tmpIO = new CIO(clientp);
            String configName = loadFileName[loadFileName.Length - 1];
            Boolean foundSlot = false;

            // Only names containing ".ini" after the first character, in any case, are parsed;
            // otherwise the empty list is returned and nothing changes.
            if (configName.ToLower().IndexOf(".ini") > 0)	//使用者有選擇特定的Ini
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(file, System.Text.Encoding.Default);
                Boolean gotSlot = false;
                string strTemp = String.Empty;
                while (!sr.EndOfStream)
                {
                    strTemp = sr.ReadLine();

                    // Empty lines are skipped before any state is checked, so they neither end a
                    // block nor get stored.
                    if (strTemp.Length <= 0)
                        continue;

                    //開始讀取CMD
                    if (isSlot)
                    {
                        //捨棄掉外部方塊的設定, //如果讀到以Slot開始的字串就是找到下一個Slot.                        
                        if (strTemp.IndexOf("[Slot") >= 0 && strTemp.Length == 7)
                        {
                            isSlot = false;
                        }
                        if (isSlot)
                        {
                            gSlotIO[slot].cmdDescList.Add(strTemp);
                        }
                    }

                    // The block ends at "[END]" or at any line containing "Slot"; the ending line
                    // is not stored. Example: "Module ID = M1" sets BslotID to "M1"; such a line
                    // needs an '=' for the split to give two parts.
                    if (isComment)
                    {
                        if (strTemp == "[END]" || strTemp.IndexOf("Slot") >= 0)
                        {
                            isComment = false;
                        }
                        if (isComment)
                        {
                            if (strTemp.IndexOf("Module ID") >= 0)
                            {
                                String[] w1 = strTemp.Split('=');

                                BslotID = w1[1].Trim();
                            }

                            if (strTemp.IndexOf("Module Firmware") >= 0)
                            {
                                String[] w1 = strTemp.Split('=');

                                BslotFirmware = w1[1].Trim();
                            }
                            commentList.Add(strTemp);
                        }
                    }
                    // gotSlot is true from a "[SlotN]" header until that section's TOTAL line has
                    // been handled or its ID check disables the slot.
                    if ( gotSlot )
                    {
                        //這次的spilt方法將把由 '=' 左右分成兩塊，如果"ID="　則找到了Slot
                        String[] NewArray = strTemp.Split('=');
                        // From here slotID holds the saved ID instead of the scanned label text
                        // taken at the header, and the Firmware branch below chooses button states
                        // from it.
                        if (NewArray[0].Trim() == "ID")
                        {
                            loadedSlotID[slot] = NewArray[1].Trim();
                            slotID = loadedSlotID[slot];
                            if (slotID == "Empty" || slotID == "")
                            {
                                // A saved ID of "Empty" or "" reports "Can not find module"
                                // followed by the raw saved value.
                                lbSlotStatus[slot].Text = SlotStatusStr[SLOTLOSTIO] + " " + NewArray[1];
                            }
                            else if (NewArray[1].Trim() != slotID)
                            {
                                this.lbSlotStatus[slot].Text = slotID + SlotStatusStr[SLOTWRONGID] + "[" + NewArray[1] + "]";
                                this.btnIODesc[slot].Enabled = false;
                                this.btnRestore[slot].Enabled = false;
                                gotSlot = false;
                            }
                        }

                        // Firmware line: stores the saved firmware and sets the slot's buttons
                        // from the saved ID. IDs containing 8018, 8015, 9018 or 9015 enable both
                        // buttons; "Empty" or "" disables Restore; IDs starting with "80" or "90"
                        // are shown as parallel I/O with both disabled; any other ID enables both.
                        if (NewArray[0].Trim() == "Firmware")
                        {
                            // In the older layout the firmware already taken from the comments
                            // block is kept.
                            if (!oldVersion)
                            {
                                loadedSlotFirmware[slot] = NewArray[1].Trim();
                            }
                            tmpIO.useDataBit = 8;
                            tmpIO.useParity = 0;
                            tmpIO.useStopBit = 1;
                            tmpIO.netAddress = 0;
                            tmpIO.retry = 1;
                            tmpIO.useTimeout = 100;	//Timeout
                            tmpIO.slotLocate = slot;	//系統背板處於Slot幾
                            tmpIO.isOffline = false;
                            if (slotID.IndexOf("8018") >= 0 || slotID.IndexOf("8015") >= 0 || slotID.IndexOf("9018") >= 0 || slotID.IndexOf("9015") >= 0)
                            {
                                tmpIO.useBaudrate = 16;
                                tmpIO.slotComportNumber = Platform.GetSlotComPort(tmpIO.slotLocate);
                                this.btnIODesc[slot].Enabled = true;
                                this.btnRestore[slot].Enabled = true;
                            }
                            else
                            {
                                tmpIO.useBaudrate = 10; //9600
                                tmpIO.usePort = usePort;

                                {
                                    if (slotID == "Empty" || slotID == "")
                                    {
                                        this.btnRestore[slot].Enabled = false;
                                        if (loadedSlotID[slot].Length >= 2 && (loadedSlotID[slot].Substring(0, 2) == "80" || loadedSlotID[slot].Substring(0, 2) == "90"))
                                            this.btnIODesc[slot].Enabled = false;
                                        else
                                            this.btnIODesc[slot].Enabled = true;
                                    }
                                    else
                                    {
                                            // Substring(0, 2) needs a saved ID of at least two
                                            // characters.
                                            if (slotID.Substring(0, 2) == "80" || slotID.Substring(0, 2) == "90")
                                            {
                                                this.lbSlotStatus[slot].Text = "Parallel I/O. No need to configure";
                                                this.btnIODesc[slot].Enabled = false;
                                                this.btnRestore[slot].Enabled = false;
                                            }
                                            else
                                            {
                                                btnIODesc[slot].Enabled = true;
                                                btnRestore[slot].Enabled = true;
                                            }
                                    }
                                }
                            }
                        }
                        // TOTAL gives the command count in hex, e.g. "0A" means 10. The next that
                        // many lines are read directly from the stream, bypassing the state checks
                        // above, so they must follow TOTAL with no blank lines between them.
                        if (NewArray[0].Trim() == "TOTAL")
                        {
                            cmdCnt = System.Convert.ToInt16(NewArray[1].Trim(), 16);
                            if (cmdCnt > 0)
                            {

                                // Slots given a COM port by ScanIO store each value in
                                // modSETCmdList and its name in modSETTitleList at the same
                                // position, which RestoreIO pairs by index: "C00 = DATA" gives
                                // name "C00" and value "DATA".
                                if (gSlotIO[slot].slotComportNumber > 0) // Firmware Version 1.06 同1.05 冗位畫分
                                {
                                    gSlotIO[slot].modSETCmdList.Clear();
                                    for (int j = 0; j < cmdCnt; j++)
                                    {
                                        strTemp = sr.ReadLine();
                                        String[] w1 = strTemp.Split('=');	//C00 = DATAS
                                        gSlotIO[slot].modSETCmdList.Add(w1[1].Trim());
                                        gSlotIO[slot].modSETTitleList.Add(w1[0].Trim());
                                    }
                                }
                                else
                                {
                                    // Other slots accept a line only when its name contains "C"
                                    // and the hex number after the first character equals the loop
                                    // count: "C0A" is taken only as the eleventh line (j = 10). If
                                    // C02 is missing, the line C03 is met at j = 2, is logged as a
                                    // wrong index and skipped, and so is each later line.
                                    gSlotIO[slot].offlineCmdList.Clear();
                                    for (int j = 0; j < cmdCnt; j++)
                                    {
                                        strTemp = sr.ReadLine();
                                        String[] w1 = strTemp.Split('=');	//C00 = DATAS

                                        if (w1[0].IndexOf("C") >= 0)
                                        {
                                            int index = Convert.ToInt32(w1[0].Trim().Substring(1), 16);
                                            if (j == index)
                                            {
                                                CFile[index] = w1[1].Trim();
                                                gSlotIO[slot].offlineCmdList.Add(CFile[index]);
                                            }
                                            else
                                                Document.TLog("LoadAndRestoreIO", "Wrong cmd index " + String.Format(" i={0}, index={1}", j, index));
                                        }
                                    }
                                }
                            }
                            // Clearing gotSlot ends the section; further lines are ignored until
                            // the next header.
                            gotSlot = false;
                        }
                    }
                    // Runs after the state blocks above, so a header first closes the comment
                    // block or older-layout section it ends, then switches slot.
                    if (strTemp.IndexOf("[Slot") >= 0)	//如果讀到以Slot開始的字串就是找到了Slot
                    {
                        if (strTemp.Length == 7)
                        {
                            foundSlot = true;
                            gotSlot = true;
                            // The slot number is the single character at position 5: "[Slot3]"
                            // gives 3, so only slots 0 to 9 can be named this way.
                            slot = System.Convert.ToInt16(strTemp.Substring(5, 1));
                            slotID = lbScanIO[slot].Text;
                            
                            // continue skips the [COMMENTS] test for the header line.
                            continue;
                        }
                        {
                            // Any other "[Slot" line is the older layout: the digit at position 5
                            // still picks the slot, which receives the ID and firmware read from
                            // the comments block, and oldVersion stays set for the rest of this
                            // load.
                            slot = System.Convert.ToInt16(strTemp.Substring(5, 1));
                            loadedSlotID[slot] = BslotID;
                            loadedSlotFirmware[slot] = BslotFirmware;
                            oldVersion = true;
                            isSlot = true;
                            isComment = false;
                        }

                    }
                    // The marker line is skipped, so comment collection starts with the next line.
                    if (strTemp == "[COMMENTS]")
                    {
                        isComment = true;
                        continue;
                    }
                }
                sr.Close();
            }
            // Holds only the lines inside [COMMENTS] up to its end marker.
            return commentList;
        }

        public void RestoreIO( short slot)
        {
            // Sends the loaded commands of one slot to its module. Slots with a COM port from
            // ScanIO send modSETCmdList as Modbus frames through that port; others select the slot
            // and send offlineCmdList through doDCONCmd. Each outcome lands in CStatus and a row
            // in lstResult, and the status label ends as "OK" when every checked status is OK or
            // Not executed, otherwise "Configuration failed".
            short length = 0;
            String strRecv = String.Empty;
            short retries = 0;
            // Sized for 256 commands; the R branch below also writes up to four entries past the
            // current index.
            String[] CFile = new String[256];
            String[] CDesc = new String[256];
            short[] CStatus = new short[256];

            // The result list is cleared on every call, so it shows only the last restored slot.
            this.lstResult.Items.Clear();
            this.lstResult.Items.Add("Scanned ID = " + gSlotIO[slot].module.ID + "cmdCnt =" + gSlotIO[slot].offlineCmdList.Count.ToString());
            this.lstResult.Items.Add("Scanned Firmware = " + gSlotIO[slot].module.Firmware);
            this.lstResult.Items.Add("Saved ID = " + loadedSlotID[slot]);
            this.lstResult.Items.Add("Saved Firmware = " + loadedSlotFirmware[slot]);
            CIO tmpIO = gSlotIO[slot];
            if (tmpIO.slotComportNumber > 0)
            {
                // Firmware Version 1.06 同1.05 冗位畫分
                tmpIO.useBaudrate = 16;
                tmpIO.useDataBit = 8;
                tmpIO.useParity = 0;
                tmpIO.useStopBit = 1;
                tmpIO.netAddress = 1;
                tmpIO.retry = 1;
                tmpIO.useTimeout = 100;	//Timeout
                tmpIO.slotLocate = slot;//系統背板處於Slot幾
                tmpIO.isOffline = false;
                // The port stays open for the whole loop and is closed after it.
                tmpIO.OpenSlotComport();
                tmpIO.usePort = this.usePort;
                // idx steps through modSETTitleList and CStatus together with the command strings.
                Int16 idx = 0;
                foreach (string CCmd in tmpIO.modSETCmdList)
                {
                    string cmdTitle = tmpIO.modSETTitleList[idx];

                    CmdDebug sendCmd = new CmdDebug(cmdTitle);
                    sendCmd.cmdType = CmdDebug.CT_SET;
                    byte[] buffer = new byte[256];

                    Int16 length1 = 0;

                    // In a Modbus RTU frame byte 1 is the function code; a reply whose byte 1
                    // equals the request's counts as OK.
                    byte[] bCmd = Modbus.ModbusStrToByte(CCmd);
                    // Every command starts as no response. Only an echoed reply raises it to OK.
                    CStatus[idx] = CMDNORESPONSE;
                    // A return of 0 means a reply was received; without one the status stays No
                    // response.
                    length = tmpIO.doModbusCmd(sendCmd, (Int16)bCmd.Length, bCmd, ref length, buffer, ref length1);
                    if (length == 0)
                    {
                        if (bCmd[1] == buffer[1])
                        {
                            CStatus[idx] = CMDOK;
                            this.lstResult.Items.Add(String.Format("Slot{0}, {1}, {2}, {3}", slot, cmdTitle, sendCmd.cmd, CmdStatusStr[CStatus[idx]]));
                        }
                        else if (bCmd[1] == (buffer[1] + 0x80))
                        {
                            // This case is logged with an "XXX =>" prefix and keeps No response;
                            // replies matching neither case add no row.
                            this.lstResult.Items.Add(String.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + idx.ToString("X2"), sendCmd.cmd, CmdStatusStr[CStatus[idx]]));
                        }
                    }
                    idx++;
                    // DoEvents lets the window repaint and handle input between commands.
                    Application.DoEvents();
                }
                tmpIO.CloseSlotComport();

            }
            else
            {
                // Non-COM-port slots: the slot is selected on the backplane, then each stored
                // command string is sent.
                tmpIO.useBaudrate = 10; //9600
                tmpIO.useDataBit = 8;
                tmpIO.useParity = 0;
                tmpIO.useStopBit = 1;
                tmpIO.netAddress = 0;
                tmpIO.retry = 1;
                tmpIO.useTimeout = 100;	//Timeout
                tmpIO.slotLocate = slot;//系統背板處於Slot幾
                tmpIO.isOffline = false;
                tmpIO.usePort = usePort;
                Platform.SDKChangeSlot((byte)slot);
                strRecv = String.Empty;
                for (int i = 0; i < tmpIO.offlineCmdList.Count; i++)
                {
                    CFile[i] = tmpIO.offlineCmdList[i];
                    strRecv = String.Empty;
                    String Mel = String.Empty;
                    String Cmd = String.Empty;
                    String Type = String.Empty;
                    Cmd = CFile[i].Trim();
                    // Each stored command is hex-coded: the first two characters are the hex code
                    // of the leading character, the last three are two hex digits of the expected
                    // first reply character and a type letter. Example "25010221R": Mel is char
                    // 0x21 ('!'), Type is "R", and the sent command is '%' + "00" + "0102" =
                    // "%000102".
                    Mel = Convert.ToChar(Convert.ToInt16(Cmd.Substring(Cmd.Length - 3, 2), 16)).ToString();
                    Type = Cmd.Substring(Cmd.Length - 1, 1);
                    string strShortCmd = Convert.ToChar(Convert.ToInt16(Cmd.Substring(0, 2), 16)).ToString() + "00" + Cmd.Substring(2, Cmd.Length - 5);
                    String cmdTitle = "C" + i.ToString("X2");
                    CmdDebug sendCmd = new CmdDebug(cmdTitle);

                    try
                    {
                        // Each command starts as No response and is raised only by a reply.
                        CStatus[i] = CMDNORESPONSE;
                        retries = 3;
                        //Send文數可以分為R,P,none類型命令
                        if (i == 0)		//Write Configuation
                            sendCmd.cmdType = 1; // IT WILL SEND BY CKSUM
                        else
                        {
                            if (Type == "P")		//Write to RAM (Cmd_Tail)
                                sendCmd.cmdType = -1; // IT WILL SEND TAIL=CR
                            else
                                sendCmd.cmdType = CmdDebug.CT_SET;
                        }
                        sendCmd.cmd = strShortCmd;
                        length = 0;
                        retries = 0;
                        length = tmpIO.doDCONCmd(sendCmd, ref retries, strShortCmd, ref strRecv, ref length);	// slot 資訊, 讀回字串
                        // Status from the reply: a leading "?" gives Failed, a first character
                        // other than Mel gives Not supported, anything else OK.
                        if (length == 0)	//讀取模式下 = 0 表示有資料讀回
                        {
                            CDesc[i] = strRecv;
                            if (strRecv.Substring(0, 1) == "?")	//傳送的指令有誤
                            {
                                length = SLOTCMDFAIL;
                                CStatus[i] = CMDFAILED;
                            }
                            else if (strRecv.Substring(0, 1) != Mel)
                            {
                                length = SLOTCMDFORMATERR;
                                CStatus[i] = CMDNOTSUPPORT;
                            }
                            else
                            {
                                CStatus[i] = CMDOK;

                                // Type R: the reply after its first three characters is compared
                                // with the next command's body. A match marks the next four
                                // commands Not executed and skips them; otherwise the next command
                                // is marked OK and skipped without being sent. Example at i = 2: a
                                // match leaves i = 6, so the loop continues at 7. At least one
                                // command must follow each R.
                                if (Type == "R")
                                {
                                    string replyBody = strRecv.Substring(3);

                                    string nextBody = String.Empty;
                                    string nextCmd = tmpIO.offlineCmdList[i + 1];
                                    nextBody = nextCmd.Substring(2, nextCmd.Length - 5);
                                    if (replyBody == nextBody)
                                    {
                                        CStatus[i + 1] = CMDNOEXECUTE;
                                        CStatus[i + 2] = CMDNOEXECUTE;
                                        CStatus[i + 3] = CMDNOEXECUTE;
                                        CStatus[i + 4] = CMDNOEXECUTE;
                                        i += 4;
                                    }
                                    else
                                    {
                                        //讀取並比較預設值，不從第一個指令開始送
                                        CStatus[i + 1] = CMDOK;
                                        i++;
                                    }
                                }
                                else if (Type == "P")
                                {
                                    // Type P marks the next two commands Not executed and skips
                                    // them.
                                    CStatus[i + 1] = CMDNOEXECUTE;
                                    CStatus[i + 2] = CMDNOEXECUTE;
                                    i += 2;
                                }

                            }

                        }
                        else // slotCmdFirst != 0 communication time out
                        {
                            // Without a reply, non-P commands set length to SLOTCMDFAIL; the
                            // status is No response either way.
                            if (Type != "P")
                            {
                                length = SLOTCMDFAIL;
                                 CStatus[i] = CMDNORESPONSE;
                            }
                        }

                    }
                    catch (Exception exp)
                    {
                        // An exception only writes to the console; the loop continues with the
                        // next command.
                        Console.WriteLine("SendCmd Exception " + exp.Message); ;
                    }

                    // A row is plain when the reply starts with "!" or ">" or the status is OK
                    // (or, with no reply, Not executed), and gets an "XXX =>" prefix otherwise.
                    // After an R or P skip, i has already advanced, so the row shows the advanced
                    // index and its status beside the command that was sent: after a match at i =
                    // 2 it reads C06, Not executed.
                    if (strRecv.Length > 0)
                    {
                        if (strRecv.Substring(0, 1) == "!" || strRecv.Substring(0, 1) == ">" || CStatus[i] == CMDOK)
                            this.lstResult.Items.Add(String.Format("Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), strShortCmd, CmdStatusStr[CStatus[i]]));
                        else
                            this.lstResult.Items.Add(String.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), strShortCmd, CmdStatusStr[CStatus[i]]));
                    }
                    else
                    {
                        if (CStatus[i] == CMDNOEXECUTE)
                            this.lstResult.Items.Add(String.Format("Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), strShortCmd, CmdStatusStr[CStatus[i]]));
                        else
                            this.lstResult.Items.Add(String.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + i.ToString("X2"), strShortCmd, CmdStatusStr[CStatus[i]]));
                    }
                }
            }
            // Checks the first cmdCnt statuses; any value other than OK or Not executed marks the
            // slot failed. length is then reused as the index into SlotStatusStr: 0 gives "OK", 3
            // gives "Configuration failed".
            Boolean isFailed = false;
            int cmdCnt = (tmpIO.slotComportNumber > 0) ? tmpIO.modSETCmdList.Count : tmpIO.offlineCmdList.Count;
            for (int i = 0; i < cmdCnt && i < CStatus.Length; i++)
            {
                if (CStatus[i] != CMDOK && CStatus[i] != CMDNOEXECUTE)
                {
                    isFailed = true;
                }
            }
            if (isFailed == false)
                length = 0;
            else length = 3;
            lbSlotStatus[slot].Text = SlotStatusStr[length];
        }

        private void RestoreHandle(object sender, EventArgs e)
        {
            // The slot number from Tag is restored first, then its saved details are listed.
            short i = Int16.Parse(((Button)sender).Tag.ToString());
            RestoreIO(i);
            ShowSettingDetail(i);
        }

        private void ShowConfigHandle(object sender, EventArgs e)
        {
            // Lists the slot's details and switches to tab index 1, the "Details of I/O Setting"
            // page in the designer's tab order.
            short i = Int16.Parse(((Button)sender).Tag.ToString());
            ShowSettingDetail(i);
            tabAutoConfig.SelectedIndex = 1;

        }
        /// <summary>
        /// 顯示目前被讀回的儲存值
        /// 以及現在的模組值
        /// </summary>
        /// <param name="slotIndex"></param>
        private void ShowSettingDetail(int slotIndex)
        {
            // Prints scanned ID and firmware, then the saved ones unless oldVersion. For the older
            // layout every cmdDescList line is printed, with lines containing "ID" or "Firmware"
            // prefixed by "Loaded ". Otherwise each description is paired with the title at the
            // same index i, from modGETTitleList when useProtocol > 0 or offlineTitleList
            // otherwise, so both lists must be at least as long as cmdDescList.
            this.lstSettingDesc.Items.Clear();
            int i = 0;
            this.lstSettingDesc.Items.Add("Scanned ID = " + gSlotIO[slotIndex].module.ID);
            this.lstSettingDesc.Items.Add("Scanned Firmware = " + gSlotIO[slotIndex].module.Firmware);
            if (!oldVersion)
            {
                lstSettingDesc.Items.Add("Saved ID = " + loadedSlotID[slotIndex]);
                lstSettingDesc.Items.Add("Saved Firmware = " + loadedSlotFirmware[slotIndex]);
            }
            foreach (String a in gSlotIO[slotIndex].cmdDescList)
            {
                if (oldVersion)
                {
                    if (a.IndexOf("ID") >= 0)
                    {
                        lstSettingDesc.Items.Add("Loaded " + a);
                        continue;
                    }
                    else if (a.IndexOf("Firmware") >= 0)
                    {
                        lstSettingDesc.Items.Add("Loaded " + a);
                        continue;
                    }

                    lstSettingDesc.Items.Add(a);
                }
                else
                {
                    if (gSlotIO[slotIndex].useProtocol > 0 )
                    {
                        lstSettingDesc.Items.Add(gSlotIO[slotIndex].modGETTitleList[i] + "= " + a);
                        i++;
                        continue;
                    }

                    string listStr = gSlotIO[slotIndex].offlineTitleList[i] + "= " + a;
                    // The first offline entry is split into four lines at the markers "TT", "CC"
                    // and "FF", which must all be present in that order. Continuation lines are
                    // indented by twice the title length: title "C00 " (four characters) gives
                    // eight spaces. Each part drops the character just before the next marker.
                    if (i == 0)
                    {	//寫入組態時才去比較ID Firmware
                        //第一個命令是寫入RAM;
                        String[] ListWord = listStr.Split('=');
                        String indent = String.Empty;
                        for (int t = 0; t < ListWord[0].Length * 2; t++)
                            indent += " ";
                        int w0 = listStr.IndexOf("TT");
                        int w1 = listStr.IndexOf("CC");
                        int w2 = listStr.IndexOf("FF");
                        lstSettingDesc.Items.Add(listStr.Substring(0, w0 - 1));
                        lstSettingDesc.Items.Add(indent + listStr.Substring(w0, w1 - w0 - 1));

                        lstSettingDesc.Items.Add(indent + listStr.Substring(w1, w2 - w1 - 1));
                        lstSettingDesc.Items.Add(indent + listStr.Substring(w2));
                    }
                    else
                    {
                        lstSettingDesc.Items.Add(listStr);
                    }
                }
                i++;
            }
        }
        //按下載入設定檔案的按鈕處理事件
        private void LoadConfigHandle(object sender, EventArgs e)
        {
            // Configures one slot straight from an .ini file through OffLineIO.Config, using the
            // slot number in the button's Tag. A label text shorter than three characters only
            // shows a warning; the file dialog still opens. When "Log All Commands" is unchecked,
            // the status label shows Config's slot status and the event list is refilled with one
            // row per command status.
            short i = Int16.Parse(((Button)sender).Tag.ToString());
            short slotStatus = 0;
            short cmdStatusCnt = 0;
            short[] cmdStatus = new short[128];

            String scanID = this.lbScanIO[i].Text;
            if (scanID == null || scanID.Length < 3)
                MessageBox.Show("No Module At Slot " + i.ToString(), "Configure Error");
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.Filter = "INI Files (*.ini)|*.INI";
            // With no configured folder, or just "\", the dialog starts in the application's
            // auto_Config folder, which MKDir creates when missing.
            if ((Document.autoConfigPath == String.Empty) || (Document.autoConfigPath == "\\"))
                opDlg.InitialDirectory = FileUtil.GetAppPath() + "auto_Config\\"; //記錄背板設定程式安裝位置
            else
                opDlg.InitialDirectory = Document.autoConfigPath;	//記錄背板設定程式安裝位置
            String strTmp = opDlg.InitialDirectory;
            FileUtil.MKDir(strTmp);//如果不存在指定路徑檔案就建立
            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    String[] fName = opDlg.FileName.Split('\\');
                    String fileName = fName[fName.Length - 1];
                    //請記得檔名不能在路徑名稱後面
                    strTmp = String.Empty;
                    // Rebuilds the folder with a trailing backslash: "dir\sub\a.ini" gives
                    // savePath "dir\sub\" and fileName "a.ini".
                    for (int j = 0; j < fName.Length - 1; j++)
                    {
                        strTmp = strTmp + fName[j] + "\\";
                    }
                    this.savePath = strTmp;
                    lstEvent.Items.Add(strTmp + fileName);
                    slotStatus = OffLineIO.Config(usePort, this.lbScanIO[i].Text, this.savePath, fileName, (Byte)i, ref cmdStatusCnt, ref cmdStatus);
                    if (!ckLogOption.Checked)
                    {
                        lstEvent.Items.Add("slotStatus " + slotStatus.ToString() + "  " + cmdStatusCnt.ToString());
                        // Config's return value indexes SlotStatusStr, so it must lie in 0 to 19,
                        // and entries above 11 are null. The summary line added just before is
                        // removed by the Clear below, leaving one row per command, with each
                        // cmdStatus value indexing CmdStatusStr (0 to 5).
                        this.lbSlotStatus[i].Text = "[" + slotStatus.ToString() + "] " + SlotStatusStr[slotStatus];
                        lstEvent.Items.Clear();
                        for (int j = 0; j < cmdStatusCnt; j++)
                        {
                            lstEvent.Items.Add(String.Format("CmdStatus[{0}][{1}] = {2}", j, cmdStatus[j], CmdStatusStr[cmdStatus[j]]));
                        }
                    }
                }
                catch (Exception exp1)	//找不到檔案
                {
                    // A missing or unreadable file lands here and its exception text is added to
                    // the event list.
                    lstEvent.Items.Add("exception " + exp1);
                    Console.WriteLine(exp1.Message); ;
                }
            }
        }


        /// <summary>
        /// 將來要做表單更新用的事件分配給event handle來處理
        /// </summary>
        private void OnAutoConfigResult(short slot, AutoConfigStruct configStruct)
        {
        }

        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            // Passes each event-list line to Document.TLog with configFile as the log name; any
            // exception is raised through EventCenter instead of leaving the handler.
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    Document.TLog(configFile, lstEvent.Items[i].ToString());
                }
                this.statusBar.Text = "Save Event Log OK";
            }
            catch (Exception exp)
            {
                EventCenter.Raise(exp.Message, "Exception at SaveEventMessage");
            }
        }
        
        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // activated is cleared before closing so the event handlers stop showing message
            // boxes.
            this.activated = false;
            this.Close();
        }

        private void frmAutoConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing new delegate instances works because delegates compare equal by target and
            // method. Without this the static events would keep referencing the closed form and
            // keep calling its handlers.
            EventCenter.AutoConfigEvent -= new EventCenter.AutoConfigEventHandler(this.OnAutoConfigResult);
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);

        }

        private void frmAutoConfig_Activated(object sender, EventArgs e)
        {
            this.activated = true;
        }

        private void frmAutoConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the backplane port opened in Load; this also runs when Load or OnConfigEvent
            // closes the form.
            clientp.Close();
            this.activated = false;
        }

        private void ShowComment(Boolean s)
        {
            // Toggles between the comment view (list, OK and Cancel) and the normal view (load
            // button and column headings). The list's DataSource is reloaded from configFile on
            // every call, also when hiding it.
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
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Hides the comment view, waits 20 ms, then loads the auto configuration commands from
            // configFile; a false result is reported with the file name.
            ShowComment(false);
            System.Threading.Thread.Sleep(20);
            if (Document.LoadAutoConfigCmd(configFile) == true)
            {
            }
            else
            {
                MessageBox.Show("Can not find " + configFile , "Error");
            }
        }
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Only while activated; the source is shown as the message body and msg as the
            // caption.
            if (this.activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        
        public void SaveOffCmd()
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShowComment(false);

        }

        private void lstComment_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnShowCmd_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// UI台詞語系程式
        /// </summary>
        private void LoadUIText()
        {
            // Applies the font settings from Var and replaces control texts with translations from
            // gIO. Each control's trimmed text is looked up in gIO.uiName; on a match it takes
            // uiValue at the same index, e.g. if uiName[3] is "Exit", btnExit gets uiValue[3] and
            // height 26. Labels become 20 px and check boxes 25 px high. Top-level panels are
            // searched one level, tab pages to two panel levels, nested tab controls one level.
            Document.LoadSystemPara();
            System.Drawing.FontStyle fStyle = System.Drawing.FontStyle.Regular;
            float fSize = 10;
            Int32 idx = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                // The font is set only on top-level controls; nested controls that set their own
                // Font in the designer or InitUI keep it. fontType 0 gives Arial, otherwise
                // Tahoma; fontStype 0 gives Regular, otherwise Bold.
                foreach (Control c in this.Controls)
                {
                    if (Var.fontStype == 0)
                        fStyle = System.Drawing.FontStyle.Regular;
                    else
                        fStyle = System.Drawing.FontStyle.Bold;

                    fSize = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        c.Font = new Font("Arial", fSize, fStyle);
                    }
                    else
                    {
                        c.Font = new Font("Tahoma", fSize, fStyle);
                    }

                    // Top-level combo boxes still get the new font before being skipped.
                    if (c is ComboBox)
                    {
                        continue;
                    }
                    else if (c is Panel)
                    {
                        Panel tcPanel = (Panel)c;

                        foreach (Control c1 in tcPanel.Controls)
                        {
                            if (c1 is ComboBox)
                            {
                                continue;
                            }

                            if (c1 is TextBox)
                            {
                                continue;
                            }

                            if (c1 is NumericUpDown)
                            {
                                continue;
                            }

                            if (c1 is ListBox)
                            {
                                continue;
                            }


		                    // idx must restart at 0 for each control, because it tracks the
		                    // position of the matched name in uiName.
		                    idx = 0;
                            foreach (string s1 in gIO.uiName)
                            {
                                if ( c1.Text.Trim() == s1 )
                                {
                                    c1.Text = gIO.uiValue[idx];
                                    if (c1 is Label)
                                    {
                                        c1.Height = 20;
                                    }
                                    else if (c1 is Button)
                                    {
                                        c1.Height = 26;
                                    }
                                    else if (c1 is CheckBox)
                                    {
                                        c1.Height = 25;
                                    }
                                    break;
                                }
                                idx++;
                            }
                        }
                    }

                    else if (c is TabControl)
                    {
                        // Tab page titles are translated by the same name lookup before their
                        // controls.
                        TabControl tc = (TabControl)c;
                        for (int i = 0; i < tc.TabPages.Count; i++)
                        {
			                idx = 0;
                            foreach (string s1 in gIO.uiName)
                            {
                                if (tc.TabPages[i].Text.Trim() == s1)
                                {
                                    tc.TabPages[i].Text = gIO.uiValue[idx];
                                    break;
                                }
                                idx++;
                            }

                            foreach (Control c1 in tc.TabPages[i].Controls)
                            {
                                if (c1 is ComboBox)
                                {
                                    continue;
                                }
                                if (c1 is TextBox)
                                {
                                    continue;
                                }
                                
                                if (c1 is NumericUpDown)
                                {
                                    continue;
                                }
                                if (c1 is ListBox)
                                {
                                    continue;
                                }

                                if (c1 is Panel)
                                {
                                    Panel tcPanel = (Panel)c1;
                                    foreach (Control c2 in tcPanel.Controls)
                                    {
                                        if (c2 is ComboBox)
                                        {
                                            continue;
                                        }
                                        if (c2 is TextBox)
                                        {
                                            continue;
                                        }
                                        if (c2 is NumericUpDown)
                                        {
                                            continue;
                                        }
                                        if (c2 is ListBox)
                                        {
                                            continue;
                                        }

                                        if (c2 is Panel)
                                        {
                                            foreach (Control c3 in ((Panel)c2).Controls )
                                            {
                                                if (c3 is ComboBox)
                                                {
                                                    continue;
                                                }
                                                if (c3 is TextBox)
                                                {
                                                    continue;
                                                }
                                                if (c3 is NumericUpDown)
                                                {
                                                    continue;
                                                }
                                                if (c3 is ListBox)
                                                {
                                                    continue;
                                                }

                                                idx = 0;
                                                foreach (string s1 in gIO.uiName)
                                                {
                                                    if (c3.Text.Trim() == s1)
                                                    {
                                                        c3.Text = gIO.uiValue[idx];
                                                        if (c3 is Label)
                                                        {
                                                            c3.Height = 20;
                                                        }
                                                        else if (c3 is Button)
                                                        {
                                                            c3.Height = 26;
                                                        }
                                                        else if (c3 is CheckBox)
                                                        {
                                                            c3.Height = 25;
                                                        }

                                                        break;
                                                    }
                                                    idx++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            idx = 0;
                                            foreach (string s1 in gIO.uiName)
                                            {
                                                if (c2.Text.Trim() == s1)
                                                {
                                                    c2.Text = gIO.uiValue[idx];
                                                    if (c2 is Label)
                                                    {
                                                        c2.Height = 20;
                                                    }
                                                    else if (c2 is Button)
                                                    {
                                                        c2.Height = 26;
                                                    }
                                                    else if (c2 is CheckBox)
                                                    {
                                                        c2.Height = 25;
                                                    }
                                                    break;
                                                }
                                                idx++;
                                            }
                                        }
                                    }
                                }
                                else if (c1 is TabControl)
                                {
                                    TabControl tccChild = (TabControl)c1;
                                    for (int j = 0; j < tccChild.TabPages.Count; j++)
                                    {
                                        idx = 0;
                                        foreach (string s1 in gIO.uiName)
                                        {
                                            if (tccChild.TabPages[j].Text.Trim() == s1)
                                            {
                                                tccChild.TabPages[j].Text = gIO.uiValue[idx];
                                                break;
                                            }
                                            idx++;
                                        }

                                        foreach (Control c2 in tccChild.TabPages[j].Controls)
                                        {
                                            if (c2 is ComboBox)
                                            {
                                                continue;
                                            }
                                            if (c2 is TextBox)
                                            {
                                                continue;
                                            }
                                            if (c2 is NumericUpDown)
                                            {
                                                continue;
                                            }
                                            if (c2 is ListBox)
                                            {
                                                continue;
                                            }

                                            if (c2 is Panel)
                                            {
                                                Panel tcPanel = (Panel)c2;
                                                foreach (Control c3 in tcPanel.Controls)
                                                {
                                                    if (c3 is ComboBox)
                                                    {
                                                        continue;
                                                    }
                                                    if (c3 is TextBox)
                                                    {
                                                        continue;
                                                    }
                                                    if (c3 is NumericUpDown)
                                                    {
                                                        continue;
                                                    }
                                                    if (c3 is ListBox)
                                                    {
                                                        continue;
                                                    }

                                                    idx = 0;
                                                    foreach (string s1 in gIO.uiName)
                                                    {
                                                        if (c3.Text.Trim() == s1)
                                                        {
                                                            c3.Text = gIO.uiValue[idx];
                                                            if (c3 is Label)
                                                            {
                                                                c3.Height = 20;
                                                            }
                                                            else if (c3 is Button)
                                                            {
                                                                c3.Height = 26;
                                                            }
                                                            else if (c3 is CheckBox)
                                                            {
                                                                c3.Height = 26;
                                                            }

                                                            break;
                                                        }
                                                        idx++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                idx = 0;
                                                foreach (string s1 in gIO.uiName)
                                                {
                                                    if (c2.Text.Trim() == s1)
                                                    {
                                                        c2.Text = gIO.uiValue[idx];
                                                        if (c2 is Label)
                                                        {
                                                            c2.Height = 20;
                                                        }
                                                        else if (c2 is Button)
                                                        {
                                                            c2.Height = 26;
                                                        }
                                                        else if (c2 is CheckBox)
                                                        {
                                                            c2.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    idx++;
                                                }                                                
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    idx = 0;
                                    foreach (string s1 in gIO.uiName)
                                    {
                                        if (c1.Text.Trim() == s1)
                                        {
                                            c1.Text = gIO.uiValue[idx];
                                            if (c1 is Label)
                                            {
                                                c1.Height = 20;
                                            }
                                            else if (c1 is Button)
                                            {
                                                c1.Height = 26;
                                            }
                                            else if (c1 is CheckBox)
                                            {
                                                c1.Height = 25;
                                            }
                                            break;
                                        }
                                        idx++;
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        idx = 0;
                        foreach (string s1 in gIO.uiName)
                        {
                            if (c.Text.Trim() == s1)
                            {
                                c.Text = gIO.uiValue[idx];
                                if (c is Label)
                                {
                                    c.Height = 20;
                                }
                                else if (c is Button)
                                {
                                    c.Height = 26;
                                }
                                else if (c is CheckBox)
                                {
                                    c.Height = 25;
                                }
                                break;
                            }
                            idx++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops the pass and is raised through EventCenter.
                EventCenter.Raise(e.Message, "Exception at LoadUILanguage");
            }
        }

        //將UI的界面各個物件的Text取下
        private void GetUIText()
        {
            // Records each control's name and trimmed text into gIO through
            // Document.AddUITextToIO. Tab pages are recorded even with empty text; other controls
            // only when their text is not empty. Combo boxes, text boxes, rich text boxes and list
            // boxes are skipped at the top level; combo boxes, text boxes, numeric fields and list
            // boxes inside tab pages. Panels are recorded as single controls without visiting
            // their children, and nested tab controls are searched one level.
            String id = String.Empty;
            String inText = String.Empty;
            String tTip = String.Empty;

            try
            {
                foreach (Control c in this.Controls)
                {
                    if (c is ComboBox)
                    {
                        continue;
                    }
                    else if (c is TextBox)
                    {
                        continue;
                    }
                    else if (c is RichTextBox)
                    {
                        continue;
                    }
                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)c;

                        for (int i = 0; i < tc.TabPages.Count; i++)
                        {
                            id = tc.TabPages[i].Name.Trim();
                            inText = tc.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(id, inText, gIO);
                            foreach (Control c1 in tc.TabPages[i].Controls)
                            {
                                if (c1 is ComboBox)
                                {
                                    continue;
                                }
                                if (c1 is TextBox)
                                {
                                    continue;
                                }
                                if (c1 is NumericUpDown)
                                {
                                    continue;
                                }
                                if (c1 is ListBox)
                                {
                                    continue;
                                }

                                if (c1 is TabControl)
                                {
                                    TabControl tcchild = (TabControl)c1;

                                    for (int x = 0; x < tcchild.TabPages.Count; x++)
                                    {
                                        id = tcchild.TabPages[x].Name.Trim();
                                        inText = tcchild.TabPages[x].Text.Trim();
                                        Document.AddUITextToIO(id, inText, gIO);
                                        foreach (Control c2 in ((TabControl)c1).TabPages[x].Controls)
                                        {
                                            if (c2 is ComboBox)
                                            {
                                                continue;
                                            }
                                            if (c2 is TextBox)
                                            {
                                                continue;
                                            }
                                            if (c2 is NumericUpDown)
                                            {
                                                continue;
                                            }
                                            if (c2 is ListBox)
                                            {
                                                continue;
                                            }
                                            id = c2.Name.Trim();
                                            inText = c2.Text.Trim();
                                            if (inText != "" && inText != null)
                                            {
                                                Document.AddUITextToIO(id, inText, gIO);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    id = c1.Name.Trim();
                                    inText = c1.Text.Trim();
                                    if (inText != "" && inText != null)
                                    {
                                        Document.AddUITextToIO(id, inText, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if( c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        id = c.Name.Trim();
                        inText = c.Text.Trim();
                        if (inText != "" && inText != null)
                        {
                            Document.AddUITextToIO(id, inText, gIO);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                EventCenter.Raise(exp.Message, "Exception at SaveUILanguage");
            }
        }
        private void LoadVer()
        {
            // Fills the About list with this assembly's name and version and the versions reported
            // by Platform and Utility.
            System.Reflection.Assembly executingAssemly= System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = executingAssemly.GetName();
            assemName = assemblyName.Name;

            assemVer = assemblyName.Version.ToString();
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());
        }

        private void OnConfigEvent(int grade, String title, String message)
        {
            // Handles configuration messages only while activated. Info and Message go to the
            // status bar and, with "Log All Commands" checked, to the event list; OK is logged;
            // Error is logged and shown in a box; Warning shows a box and logs;
            // CommunicationFailed logs when checked, shows a box and closes the form. Other grades
            // change nothing, and DoEvents then lets the UI repaint.
            if (this.activated)
            {
                switch (grade)
                {
                    // info message for system
                    case (int)EventCenter.DoConfigCmdResult.Result_Info :
                    case (int)EventCenter.DoConfigCmdResult.Result_Message :
                        {
                            if (ckLogOption.Checked)
                            {
                                // Titles containing these three phrases still reach the status bar
                                // but are kept out of the event list.
                                if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                                {
                                }
                                else
                                    this.lstEvent.Items.Add(title + "==>" + message);
                            }
                            this.statusBar.Text = title + "==>" + message;

                            break;
                        }
                    case (int)EventCenter.DoConfigCmdResult.Result_OK :
                        {
                            this.lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }
                    case (int)EventCenter.DoConfigCmdResult.Result_CommunicationFailed:
                        {
                            if( ckLogOption.Checked )
                                this.lstEvent.Items.Add(title + "==>" + message);
                            MessageBox.Show(Var.msg_CommunicationConfigInfo, message);	//可能的原因：連線DCE實際速度較應該傳輸率高很多
                            // Closing raises FormClosing, which closes the port.
                            this.Close();
                            break;
                        }
                    case (int)EventCenter.DoConfigCmdResult.Result_CommunicationError:
                        {
                            this.lstEvent.Items.Add(title + "==>" + message);
                            MessageBox.Show(Var.msg_CommunicationConfigError, message);
                            break;
                        }

                        
                    case (int)EventCenter.DoConfigCmdResult.Result_Warning:
                        {
                            MessageBox.Show(Var.msg_ModbusConfigInfo, title);	//可能的原因：連線DCE實際速度較應該傳輸率高很多
                            this.lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }
                }
                Application.DoEvents();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void tbAutoConfig_Click(object sender, EventArgs e)
        {

        }
    }
} // end nameSpace
