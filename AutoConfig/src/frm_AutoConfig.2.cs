/*
 * Restores saved module settings on an I/O backplane. It scans every slot for a module name, reads
 * a saved INI file of per-slot commands, checks saved module IDs against the scanned ones, and
 * replays a slot's commands. The Load handler opens the pooled port, and ScanIO puts a fresh CIO
 * for each slot into gSlotIO. btnLoadConfig_Click fills each CIO's command list and the static
 * saved ID and firmware arrays through LoadAndRestoreIO, then fills descriptions through
 * LoadConfigDesc. RestoreIO sends the stored commands. gSlotIO, the lbScanIO texts (which hold the
 * scanned IDs) and those arrays are shared, so a scan must come before loading, and loading must
 * come before restoring.
 */
using System;
using System.Drawing; 
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
namespace LANNOTRA 
{
	/// <summary>
	/// One form holds the whole flow. The per-slot arrays are indexed by the real slot number
	/// starting at slotBase, so every slot loop runs from slotBase to slotBase plus the slot count
	/// minus one.
	/// </summary>
	public class frm_AutoConfig : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set to true in frm_AutoConfig_Closing once the form starts closing; nothing in this form
        /// reads it.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Holds this form's UI text tables. The constructor gives it empty uiName and uiValue
        /// lists, GetUIText adds control names and texts, and LoadUIText reads translations back by
        /// shared index.
        /// </summary>
        public CIO gIO = new CIO();
        /// <summary>
        /// Holds nine entries, so eight slots fit from either slotBase (0 to 7 or 1 to 8); the same
        /// bound holds for loadedSlotID and loadedSlotFirmware.
        /// </summary>
        public CIO[] gSlotIO = new CIO[9];
        private string pathString = null;
        /// <summary>
        /// Becomes true when LoadAndRestoreIO meets a slot heading longer than "[Slot1]".
        /// btnLoadConfig_Click resets it to false. It changes what ShowSettingDetail prints and
        /// whether Firmware lines are stored.
        /// </summary>
        private bool oldVersion = false;
		//应用程序全局路径.
		private string keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";
		/// <summary>
		/// Number of backplane slots from Platform.GetSlotCount; InitUI reads it again before
		/// sizing the per-slot arrays.
		/// </summary>
		private int slotCount = 0;
		/// <summary>
		/// Gates message boxes and log entries from the EventCenter handlers. It is true after the
		/// Activated event and false again on Exit and when closing starts, so nothing pops up over
		/// a form that is going away.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// Assembly name and version text that LoadVer fills for the About list.
		/// </summary>
		public string assemName=String.Empty;
		public string assemVer=String.Empty;
        public string protoVer=String.Empty;
		/// <summary>
		/// Folder, with a trailing backslash, of the file last chosen in LoadConfigHandle; it is
		/// passed to OffLineIO.Config together with the bare file name.
		/// </summary>
		private string savePath=String.Empty;
		private int ticksTime=0;
        /// <summary>
        /// Backplane COM port number given to ClientPool, to every CIO and to IOAPI.uart_Close; it
        /// is 0 or 1 depending on the platform.
        /// </summary>
        private short usePort = 0;
        /// <summary>
        /// First slot number for the platform, 0 or 1; every slot loop and every per-slot array
        /// index starts from it.
        /// </summary>
        private byte slotBase = 0;
        /// <summary>
        /// Port object taken from ClientPool, so other users of the same port number share this
        /// instance.
        /// </summary>
        private ClientPort clientp;
		
        /// <summary>
        /// Builds the form in a fixed order: status texts, platform port and slot base, the pooled
        /// port, event subscriptions, the controls from InitializeComponent, and then the per-slot
        /// rows that InitUI adds to those controls.
        /// </summary>
        public frm_AutoConfig()
        {
            gIO.module.ID = "AutoConfig";
            gIO.uiName = new System.Collections.Generic.List<string>();
            gIO.uiValue = new System.Collections.Generic.List<string>();

            // SlotStatusStr is indexed by the SLOT status constants, so each text must sit at its
            // constant's value. Index 11 has no named constant and is written as a literal. The
            // array has 20 entries, so any status shown through it must stay within 0 to 19.
            SlotStatusStr[SLOTOK] = "OK";
            SlotStatusStr[SLOTEMPTY] = "Module scanned in empty slot";
            SlotStatusStr[SLOTFIRM] = "Commands not compiable";
            SlotStatusStr[SLOTCMDERR] = "Configuration failed";
            SlotStatusStr[SLOTCMDFORMATERR] = "Configuration command wrong format";
            SlotStatusStr[SLOTCMDFAIL] = "Set configuration failed";
            SlotStatusStr[SLOTLOSTIO] = "Can not find module";
            SlotStatusStr[SLOTWRONGID] = "Incorrect module name";
            SlotStatusStr[SLOTINITFAIL] = "Internal INIT* pin failed";
            SlotStatusStr[SLOTADDRESSERR] = "Wrong configuration file for slot";
            SlotStatusStr[SLOTCMDCNTERR] = "Command count different";
            SlotStatusStr[11] = "Set response delay time failed";

            // CmdStatusStr maps the six CMD result codes 0 to 5 to text. RestoreIO and
            // LoadConfigHandle index it directly with a result code, so codes must stay in that
            // range.
            CmdStatusStr[CMDOK] = "OK";
            CmdStatusStr[CMDFAILED] = "Failed";
            CmdStatusStr[CMDNORESPONSE] = "No response";
            CmdStatusStr[CMDNOEXECUTE] = "Not executed";
            CmdStatusStr[CMDNOTSUPPORT] = "Not supported";
            CmdStatusStr[CMDCHECKSUMERROR] = "Checksum error";

            // Platforms 1 and 5 use port 0 with slots numbered from 0; platforms 2, 3 and 4 use
            // port 1 with slots numbered from 1. Any other value keeps both at their field value
            // of 0.
            if (Utility.OSPlatform == 1)
            {
                usePort = (short)0;
                slotBase = (byte)0;
            }
            else if (Utility.OSPlatform == 2)
            {
                usePort = (short)1;
                slotBase = (byte)1;
            }
            else if (Utility.OSPlatform == 3)
            {
                usePort = (short)1;
                slotBase = (byte)1;
            }
            else if (Utility.OSPlatform == 4)
            {
                usePort = (short)1;
                slotBase = (byte)1;
            }
            else if (Utility.OSPlatform == 5) 
            {
                usePort = (short)0;
                slotBase = (byte)0;
            }
            // Reuses a port already pooled for this number. Only when none exists is a new one
            // created and registered, so later users share it.
            clientp = ClientPool.GetClientPort(usePort);
            if (clientp == null)
            {
                clientp = new ClientPort(usePort);
                ClientPool.AddClientPortToPool(clientp);
            }

            // The static events hold a reference to this form while subscribed;
            // frm_AutoConfig_Closed removes these same three handlers.
            EventCenter.AutoConfigEvent += new LANNOTRA.EventCenter.AutoConfigEventHandler(OnAutoConfigResult);
            EventCenter.doConfigEvent += new LANNOTRA.EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            //
            //Windows 窗体设计器支持的必需项
            //
            InitializeComponent();
            //载入插槽数.
            slotCount = Platform.GetSlotCount();
            // Must follow InitializeComponent, because InitUI adds rows to the first tab page and
            // positions btnScan and lstComment, which exist only after that call.
            InitUI();
            
        }
        /// <summary>
        /// Shows the raised source as the box text and the message as its caption. It does so only
        /// while the form is active, so exceptions raised while the form is inactive or closing
        /// produce no box.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated == true)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }
        
        private void frm_AutoConfig_Load(object sender, EventArgs e)
        {
            // Takes the About page out of the tab control; LoadVer still fills lstAbout, but that
            // list has no page in the tab strip.
            this.tabAutoConfig.Controls.Remove(tbAbout);

            // OpenSubKey gives null when the key is missing, which selects the fallback status
            // text; GetValue gives null when the Path value is absent.
            start = Registry.CurrentUser;
            programName = start.OpenSubKey(keyPathString);
            string msg;
            if (programName != null)
            {
                statusBar.Text = (string)programName.GetValue("Path");
            }
            else statusBar.Text = "Do not have value";

            // Open returns false when the port cannot be opened, and the message reads this as the
            // port being held by another program. In that case no scan runs and the form is
            // closed.
            if (clientp.Open())  //normal
            {
                try
                {
                    // This first scan fills gSlotIO for every slot, and the file-loading handlers
                    // depend on those CIO objects existing.
                    ScanIO();
                }
                catch (Exception exp)
                {
                    msg = string.Empty;
                    msg = "Exception to open backplane COM port" + usePort.ToString() + " \n";
                    MessageBox.Show(exp.Message, msg);
                    // A scan exception closes the UART before the form closes, so the port is
                    // released.
                    IOAPI.uart_Close(usePort);
                    Close();
                }
            }
            else
            {
                msg = string.Empty;
                msg = "Backplane COM port" + usePort.ToString() + " has opened by other program\n";
                msg += "Please shutdown the program before using DCON Utility Pro !";
                MessageBox.Show( msg );
                Close();
            }

            // GetUIText runs before LoadUIText. That way the texts it collects, and the English
            // table saved once while LangSaved is false, hold the texts set in InitializeComponent
            // rather than translated ones.
            LoadVer();
            tabAutoConfig.SelectedIndex = 0;
            GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            LoadUIText();
        }
        
        #region Button Handler
        #region Initial User Interface
        /// <summary>
        /// 控件值初始化
        /// </summary>
        private void InitUI()
        {
            // Rows start 40 pixels down and are 35 pixels apart. Columns sit at x 10 (scanned ID),
            // 130 (slot number), 190 (status), 500 (description button) and 650 (restore button).
            int distance = 40;
            int rowHeight = 15;
            int btnHeight = 25;
            float btnFontSize = 11.0f;
            int eachRow = 35;
            slotCount = Platform.GetSlotCount();
            // Arrays hold slotCount + 1 entries so the highest slot index fits when slots are
            // numbered from 1; with slotBase 0 the last entry stays unused. Example: 8 slots
            // numbered from 1 use indexes 1 to 8.
            slotConfigStatus = new short[slotCount + 1];
            btnIODesc = new Button[slotCount + 1];
            btnRestore = new Button[slotCount + 1];
            lbSlotIndex = new Label[slotCount + 1];
            lbSlotStatus = new Label[slotCount + 1];
            lbScanIO = new Label[slotCount + 1];
            
            // Loops over real slot numbers. The row is i - slotBase, so the first slot lands on
            // the top row whichever base is used.
            for (int j = 0, i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
            {
                
                #region  Button
                btnIODesc[i] = new Button();
                btnIODesc[i].Font = new System.Drawing.Font("Tahoma", 12f, this.Font.Style);
                btnIODesc[i].Width = 130;
                btnIODesc[i].Height = btnHeight;

                // The Tag carries the slot number, which RestoreHandle and ShowConfigHandle read
                // back with short.Parse on its text. Example with slotBase 1: slot 3 sits at y =
                // 40 + (3 - 1) * 35 = 110.
                btnIODesc[i].Tag = i;// slot 
                btnIODesc[i].Text = "Show Description";
                btnIODesc[i].Name = "Config" + i.ToString();
                btnIODesc[i].Location = new System.Drawing.Point(500, distance + ((i - slotBase) * eachRow));
                // All description buttons share ShowConfigHandle and all restore buttons share
                // RestoreHandle; the handlers tell slots apart only by the Tag.
                btnIODesc[i].Click += new System.EventHandler(ShowConfigHandle);
                this.tabAutoConfig.TabPages[0].Controls.Add(this.btnIODesc[i]);

                btnRestore[i] = new Button();
                btnRestore[i].Font = new System.Drawing.Font("Tahoma", 12f, this.Font.Style);
                btnRestore[i].Width = 130;
                btnRestore[i].Height = btnHeight;

                btnRestore[i].Tag = i;// slot 
                btnRestore[i].Text = "Restore Settings";
                btnRestore[i].Name = "Restore" + i.ToString();
                btnRestore[i].Location = new System.Drawing.Point(650, distance + ((i - slotBase) * eachRow));
                btnRestore[i].Click += new System.EventHandler(RestoreHandle);
                this.tabAutoConfig.TabPages[0].Controls.Add(btnRestore[i]);
                #endregion

                #region Label
                lbSlotIndex[i] = new Label();
                lbSlotIndex[i].Font = new System.Drawing.Font("Tahoma", 12f, Font.Style);
                lbSlotIndex[i].Width = 55;
                lbSlotIndex[i].Height = btnHeight;

                lbSlotIndex[i].Name = "SlotIndex" + i.ToString();
                lbSlotIndex[i].Text = "Slot:" + i.ToString();
                lbSlotIndex[i].Location = new System.Drawing.Point(130, distance + ((i - slotBase) * eachRow));
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbSlotIndex[i]);

                lbSlotStatus[i] = new Label();
                lbSlotStatus[i].Font = new System.Drawing.Font("Tahoma", 12f, Font.Style);
                lbSlotStatus[i].Width = 280;
                lbSlotStatus[i].Height = btnHeight;
                lbSlotStatus[i].TextAlign = ContentAlignment.TopCenter;

                lbSlotStatus[i].Name = "SlotStatus" + i.ToString();
                lbSlotStatus[i].Text = "-";
                lbSlotStatus[i].BackColor = Color.White;
                lbSlotStatus[i].Location = new System.Drawing.Point(190, distance + ((i - slotBase) * eachRow));
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbSlotStatus[i]);

                lbScanIO[i] = new Label();
                lbScanIO[i].Font = new System.Drawing.Font("Tahoma", 12f, Font.Style);
                lbScanIO[i].Width = 80;
                lbScanIO[i].Height = btnHeight;
                lbScanIO[i].BackColor = Color.Aqua;
                lbScanIO[i].Name = "ScanIO" + i.ToString();
                // The text "Empty" stays until ScanIO runs. LoadAndRestoreIO treats both "Empty"
                // and an empty text as a slot without a module.
                lbScanIO[i].Text = "Empty";
                lbScanIO[i].ForeColor = Color.Black;
                lbScanIO[i].BackColor = Color.White;
                lbScanIO[i].Location = new System.Drawing.Point(10, distance + ((i - slotBase) * eachRow));
                this.tabAutoConfig.TabPages[0].Controls.Add(this.lbScanIO[i]);
                #endregion

                j++;

            }
            // Places the scan button 20 pixels below the last row. Example: with 8 slots numbered
            // from 1, the last row is at 40 + 7 * 35 = 285 with height 25, so btnScan.Top becomes
            // 330.
            btnScan.Top = lbScanIO[slotCount + slotBase - 1].Top + lbScanIO[slotCount + slotBase - 1].Height + 20;
            // Sizes the comment list to end 30 pixels above the load button; with btnLoadConfig at
            // 421 the height is 391.
            this.lstComment.Height = btnLoadConfig.Top - 30;
            
        }
        #endregion

        /// <summary>
        /// Sends each saved command of one slot to its module, reports each result in lstResult,
        /// and sets an overall status in lbSlotStatus. gSlotIO[slot] must already hold a CIO from
        /// ScanIO whose offlineCmdList LoadAndRestoreIO filled. With an empty list nothing is sent
        /// and the slot shows OK.
        /// </summary>
        public void RestoreIO(short slot)
        {
            short status = 0;
            string strResponse = string.Empty;
            short u16ErrCode = 0;

            // These arrays are indexed by command position, including look-ahead writes up to four
            // places past the current one, so every index used must stay below 256.
            string[] cmdWritten = new string[256];
            string[] cmdResponse = new string[256];
            short[] u16ErrCodes = new short[256];
            
            this.lstResult.Items.Clear();

            // The header puts scanned and saved module identity side by side, so a mismatch is
            // visible before the command lines.
            this.lstResult.Items.Add("Scanned ID = " + this.gSlotIO[slot].module.ID + "cmdCnt =" + this.gSlotIO[slot].offlineCmdList.Count.ToString() );
            this.lstResult.Items.Add("Scanned Firmware = " + this.gSlotIO[slot].module.Firmware);
            this.lstResult.Items.Add("Saved ID = " + loadedSlotID[slot]);
            this.lstResult.Items.Add("Saved Firmware = " + loadedSlotFirmware[slot]);

            // cio refers to the same object stored in gSlotIO, so these line settings stay on the
            // slot's CIO after the method ends; they match the values ScanIO uses for its name
            // query.
            CIO cio = this.gSlotIO[slot];
            cio.useBaudrate = 10;
            cio.useDataBit = 8;
            cio.useParity = 0;
            cio.useStopBit = 1;
            cio.netAddress = 0;
            cio.retry = 1;
            cio.useTimeout = 100;
            cio.slotLocate = slot;
            cio.isOffline = false;
            cio.usePort = usePort;
            
            // Selects the slot on the backplane before anything is sent, so every command in the
            // loop goes to this module.
            Platform.ChangeToSlot((byte)slot);
            for (int index = 0; index < cio.offlineCmdList.Count; index++)
            {
                cmdWritten[index] = cio.offlineCmdList[index];
                string strResult = string.Empty;
                string preResponse = string.Empty;
                string attr = string.Empty;
                // A stored command is two hex digits for its first character, then the command
                // body, then two hex digits for the expected first reply character, then one
                // attribute letter. Example: "25XY21N" gives preResponse "!", attr "N" and
                // tempSetCmd "%00XY". The string must be at least five characters long, with valid
                // hex in those places.
                string tempCmd = cmdWritten[index].Trim();
                preResponse = Convert.ToChar(Convert.ToInt16(tempCmd.Substring(tempCmd.Length - 3, 2), 16)).ToString();
                attr = tempCmd.Substring(tempCmd.Length - 1, 1);
                string tempSetCmd = Convert.ToChar(Convert.ToInt16(tempCmd.Substring(0, 2), 16)).ToString() + "00" + tempCmd.Substring(2, tempCmd.Length - 5);
                // The log title is "C" plus the position in two hex digits; position 10 gives
                // "C0A".
                string title = "C" + index.ToString("X2");
                CmdDebug cmdDbg = new CmdDebug(title);

                try
                {
                    // Preset to no response and a command error, so a send that throws keeps these
                    // values for the log and for the final tally.
                    u16ErrCodes[index] = CMDNORESPONSE;
                    status = SLOTCMDERR;
                    // The first command is tagged type 1, "P" commands -1 and the rest 11; the tag
                    // reaches IOAPI.doDCONCmd inside cmdDbg.
                    if (index == 0)
                        cmdDbg.cmdType = 1;
                    else
                    {
                        if (attr == "P")
                            cmdDbg.cmdType = -1;
                        else cmdDbg.cmdType = 11;
                    }

                    
                    cmdDbg.cmd = tempSetCmd;
                    
                    short zero = 0;
                    short zero2 = 0;
                    // An error code of 0 means a reply arrived in strResult; the two zero values
                    // are passed by reference and not read afterwards.
                    u16ErrCode = IOAPI.doDCONCmd(cio, cmdDbg, ref zero, tempSetCmd, ref strResult, ref zero2);
                    if (u16ErrCode == 0)
                    {
                        cmdResponse[index] = strResult;

                        // Checks the reply in order. A leading "?" marks a refused command. A
                        // first character other than the one recorded in the command marks an
                        // unsupported format. Anything else is a success. A code of 0 with an
                        // empty reply throws on Substring and lands in the catch.
                        if (strResult.Substring(0, 1) == "?")
                        {
                            status = SLOTCMDFAIL;
                            u16ErrCodes[index] = CMDFAILED;

                        }
                        else if (strResult.Substring(0, 1) != preResponse)
                        {
                            status = SLOTCMDFORMATERR;
                            u16ErrCodes[index] = CMDNOTSUPPORT;
                        }
                        else
                        {
                            u16ErrCodes[index] = CMDOK;

                            // For an "R" command, the reply after its first three characters is
                            // compared with the body of the next stored command (its text without
                            // the two leading and three trailing characters). On a match the next
                            // four commands are marked not executed and skipped. Otherwise only
                            // the next one is marked OK and skipped without being sent. Example at
                            // index 2: a match skips 3 to 6 and the loop resumes at 7.
                            if (attr == "R")
                            {
                                string resp = strResult.Substring(3);
                                string preresp = string.Empty;
                                // Reading index + 1 needs a following command. When "R" is the
                                // last entry, the index is out of range and the exception is
                                // caught below.
                                string tmp = this.gSlotIO[slot].offlineCmdList[index + 1];

                                preresp = tmp.Substring(2, tmp.Length - 5);
                                if (resp == preresp)
                                {
                                    u16ErrCodes[index + 1] = CMDNOEXECUTE;	//$ff
                                    u16ErrCodes[index + 2] = CMDNOEXECUTE;	//$ff
                                    u16ErrCodes[index + 3] = CMDNOEXECUTE;	//$ff
                                    u16ErrCodes[index + 4] = CMDNOEXECUTE;	//$ff
                                    index += 4;
                                }
                                else
                                {
                                    u16ErrCodes[index + 1] = CMDOK;	//$ff
                                    index++;
                                }

                            }
                            else if (attr == "P")//$ff case
                            {

                                // A successful "P" command marks the next two as not executed and
                                // skips them; at index 5 the loop resumes at 8.
                                u16ErrCodes[index + 1] = CMDNOEXECUTE;	//$ff
                                u16ErrCodes[index + 2] = CMDNOEXECUTE;	//$ff
                                index += 2;

                            }

                        }

                    }
                    else
                    {
                        // A failed send of a "P" command leaves the slot status unchanged. Its
                        // code still stays at the preset no-response value and counts in the final
                        // tally.
                        if (attr != "P")
                        {
                            status = SLOTCMDFAIL;
                            u16ErrCodes[index] = CMDNORESPONSE;
                        }
                    }
                }
                catch (Exception exp)
                { 
                    // A send error only reaches the console, and the loop goes on with the next
                    // command.
                    Console.WriteLine("SendCmd Exception "+ exp.Message );
                }

                // With a reply, a line is plain when the reply starts with "!" or ">" or the code
                // is OK, and gets the "XXX => " prefix otherwise. Without a reply, only commands
                // marked not executed get a plain line.
                if (strResult.Length > 0)
                {
                    if ((strResult.Substring(0, 1) == "!") ||
                          (strResult.Substring(0, 1) == ">") ||
                          (u16ErrCodes[index] == CMDOK))//if send command ok
                        this.lstResult.Items.Add(string.Format("Slot{0}, {1}, {2}, {3}", slot , "C" + index.ToString("X2") , tempSetCmd, CmdStatusStr[u16ErrCodes[index]]));
                    else this.lstResult.Items.Add(string.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + index.ToString("X2"), tempSetCmd, CmdStatusStr[u16ErrCodes[index]]));

                }
                else
                {
                    if (u16ErrCodes[index] == CMDNOEXECUTE)
                        this.lstResult.Items.Add(string.Format("Slot{0}, {1}, {2}, {3}", slot, "C" + index.ToString("X2"), tempSetCmd, CmdStatusStr[u16ErrCodes[index]]));
                    else this.lstResult.Items.Add(string.Format("XXX => Slot{0}, {1}, {2}, {3}", slot, "C" + index.ToString("X2"), tempSetCmd, CmdStatusStr[u16ErrCodes[index]]));
                }
                
            }
            // The final status comes only from the per-command codes and replaces any status set
            // in the loop. Any code other than OK or not executed makes the slot "Configuration
            // failed". Example: codes OK, not executed and failed give SLOTCMDERR.
            bool modified = false;
            for (int i = 0; i < cio.offlineCmdList.Count; ++i)
            {
                if (u16ErrCodes[i] != CMDOK &&  u16ErrCodes[i] != CMDNOEXECUTE ) 
                { modified = true;}
            }
            if (modified == false) status = SLOTOK;
            else status = SLOTCMDERR;
            lbSlotStatus[slot].Text = SlotStatusStr[status];
             
            return;
            
        }

        #region ButtonHandler
        /// <summary>
        /// Restores the slot named in the clicked button's Tag, then lists its settings. It does
        /// not change the selected tab.
        /// </summary>
        private void RestoreHandle(object sender, EventArgs e)
        {
            short i = short.Parse((((Button)sender).Tag).ToString());
            RestoreIO(i);
            this.ShowSettingDetail(i);
            
        }
        /// <summary>
        /// Lists the slot's settings and switches to the second tab page, which holds
        /// lstSettingDesc.
        /// </summary>
        private void ShowConfigHandle(object sender, EventArgs e)
        {
            short i = short.Parse((((Button)sender).Tag).ToString());
            this.ShowSettingDetail(i);
            tabAutoConfig.SelectedIndex = 1;
            
        }
        /// <summary>
        /// Lists the scanned identity, plus the saved identity in the layout where oldVersion is
        /// false, then the setting descriptions. With oldVersion set, the raw lines of the slot's
        /// comment block are shown, and any line containing "ID" or "Firmware" gets "Loaded " in
        /// front.
        /// </summary>
        private void ShowSettingDetail(int slotIndex)
        {
            this.lstSettingDesc.Items.Clear();
            int Index = 0;
            this.lstSettingDesc.Items.Add("Scanned ID = " + this.gSlotIO[slotIndex].module.ID );
            this.lstSettingDesc.Items.Add("Scanned Firmware = " + this.gSlotIO[slotIndex].module.Firmware);
            if (!oldVersion)
            {
                this.lstSettingDesc.Items.Add("Saved ID = " + loadedSlotID[slotIndex]);
                this.lstSettingDesc.Items.Add("Saved Firmware = " + loadedSlotFirmware[slotIndex]);
            }
            foreach (string str in this.gSlotIO[slotIndex].cmdDescList)
            {
                if (oldVersion)
                {
                    if (((str.IndexOf("ID")) >= 0))
                    {
                        this.lstSettingDesc.Items.Add("Loaded " + str);
                        
                    }
                    else if ((str.IndexOf("Firmware")) >= 0)
                    {
                        this.lstSettingDesc.Items.Add("Loaded " + str);
                    }
                    
                    else this.lstSettingDesc.Items.Add(str);
                }
                else
                {
                    // offlineTitleList must hold at least as many entries as cmdDescList;
                    // LoadConfigDesc keeps the two paired by adding to both together.
                    string strDesc = this.gSlotIO[slotIndex].offlineTitleList[Index] + "= " + str;

                    // The first description is broken into four lines at the markers "TT", "CC"
                    // and "FF". These must appear in that order after the title or Substring
                    // throws. The last three lines are indented by twice the title length in
                    // spaces.
                    if (Index == 0)
                    {
                        string[] cRemarkDesc = strDesc.Split('=');
                        string sRemarkDesc = string.Empty;
                        for (int mm = 0; mm < cRemarkDesc[0].Length * 2; mm++)
                            {
                                sRemarkDesc += " ";
                            }

                        int TTIndex = strDesc.IndexOf("TT");
                        int CCIndex = strDesc.IndexOf("CC");
                        int FFIndex = strDesc.IndexOf("FF");

                        // Worked example: "C00= A TT=1 CC=2 FF=3" gives an indent of 6 and the
                        // lines "C00= A", "TT=1", "CC=2" and "FF=3"; each cut drops the character
                        // just before the next marker.
                        string str1 = strDesc.Substring(0, TTIndex - 1);
                        this.lstSettingDesc.Items.Add(str1);
                        // TT comment
                        string str2 = strDesc.Substring(TTIndex, CCIndex - TTIndex - 1);
                        this.lstSettingDesc.Items.Add(sRemarkDesc + str2);

                        //CC comment
                        string str3 = strDesc.Substring(CCIndex, FFIndex - CCIndex - 1);
                        this.lstSettingDesc.Items.Add(sRemarkDesc + str3);

                        //FF comment
                        string str4 = strDesc.Substring(FFIndex);
                        this.lstSettingDesc.Items.Add(sRemarkDesc + str4);

                    }
                    else
                    { 
                        this.lstSettingDesc.Items.Add(strDesc);
                    }
                }
                Index++;
            }
            
                
        }

        /// <summary>
        /// Hands one slot's configuration file to OffLineIO.Config instead of replaying it here.
        /// The slot comes from the button Tag, the module ID from that slot's scanned label, and
        /// the chosen file is split into its folder and name.
        /// </summary>
        private void LoadConfigHandle(object sender, EventArgs e)
        {
            short i = short.Parse((((Button)sender).Tag).ToString());
            short status = 0;
            short cmdCount = 0;
            short[] cmdStatus = new short[128];
            string configID = lbScanIO[i].Text;
            // A scanned ID shorter than three characters triggers a warning box naming the slot.
            if (configID == null || configID.Length < 0x3)
            {
                MessageBox.Show("No Module At Slot " + i.ToString(), "Configure Error");
            }
            this.opDlg = new OpenFileDialog();
            this.opDlg.Filter = "INI Files (*.ini)|*.INI";
            // An empty configuration path or a lone backslash falls back to the auto_Config folder
            // under the application path; the chosen folder is passed to MKDir before the dialog
            // opens.
            if ((Document.autoConfigPath == string.Empty) || (Document.autoConfigPath == @"\"))
            {
                this.opDlg.InitialDirectory = FileUtil.GetAppPath() + "auto_Config\\";
            }
            else
            {
                this.opDlg.InitialDirectory = Document.autoConfigPath;
            }
            string filepath = this.opDlg.InitialDirectory;

            FileUtil.MKDir(filepath);
            if (this.opDlg.ShowDialog() == DialogResult.OK)
            {

                try
                {
                    // Rebuilds the folder by rejoining every part except the last with
                    // backslashes, so savePath keeps a trailing separator.
                    string[] tmpFile = this.opDlg.FileName.Split('\\');
                    
                    string fileName = tmpFile[tmpFile.Length - 1];
                    filepath = "";
                    for (int k = 0; k < tmpFile.Length - 1; k++)
                    {
                        filepath += tmpFile[k];
                        filepath += "\\";
                    }
                    this.savePath = filepath;
                    this.lstEvent.Items.Add(filepath +  fileName);
                    // Config fills cmdCount and the 128-entry cmdStatus by reference. status
                    // indexes SlotStatusStr, and each cmdStatus entry indexes CmdStatusStr.
                    status = OffLineIO.Config(usePort, configID, this.savePath, fileName, (byte)i, ref cmdCount, ref cmdStatus);
                    // Results are listed only when command logging is off. lstEvent is cleared
                    // just after the status line is added, so only the per-command lines remain.
                    if (!this.ckLogOption.Checked)
                    {
                        this.lstEvent.Items.Add("slotStatus " + status.ToString() + "  " + cmdCount.ToString());
                        lbSlotStatus[i].Text = "[" + status.ToString() + "] " + SlotStatusStr[status];
                    
                    this.lstEvent.Items.Clear();

                    for (int j = 0; j < cmdCount; j++)
                    {
                        this.lstEvent.Items.Add(string.Format("CmdStatus[{0}][{1}] = {2}", j, cmdStatus[j], CmdStatusStr[cmdStatus[j]]));

                    }
                    }
                    
                }
                catch (Exception exp)
                {
                    this.lstEvent.Items.Add("exception " + exp);
                    Console.WriteLine(exp.Message);
                }
            }
        }

        /// <summary>
        /// Subscribed to AutoConfigEvent in the constructor and removed in frm_AutoConfig_Closed;
        /// it takes no action on a result.
        /// </summary>
        private void OnAutoConfigResult(short slot, AutoConfigStruct configStruct)
        {
        }
        #endregion

        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            // Hands the static configFile path to Document to save the slot commands.
            Document.SaveSlotAutoConfigCmd(configFile);
        }
        /// <summary>
        /// Starts a fresh load by clearing the lists, the saved IDs and firmware, and each slot
        /// CIO's command, title and description lists, so nothing from an earlier file survives. It
        /// then parses the chosen INI file and shows its comment lines in a frmDes dialog. Only if
        /// that dialog returns OK does it read descriptions from the matching .cfg file.
        /// </summary>
        private void btnLoadConfig_Click(object sender, EventArgs e)
        {
            oldVersion = false;
            this.lstEvent.Items.Clear();
            this.lstResult.Items.Clear();
            this.lstSettingDesc.Items.Clear();
            //清除上次配置文件内容
            for (int i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
            {
                // The gSlotIO entries must exist here, and ScanIO creates one for every slot in
                // range.
                CIO cio = this.gSlotIO[i];
                loadedSlotID[i] = "";
                loadedSlotFirmware[i] = "";
                cio.cmdDescList = new System.Collections.Generic.List<string>();
                cio.offlineCmdList = new System.Collections.Generic.List<string>();
                cio.offlineTitleList = new System.Collections.Generic.List<string>();
                
                lbSlotStatus[i].Text = "-";
                
            }

            OpenFileDialog opDlg = new OpenFileDialog();
            System.Collections.Generic.List<string> cStrDesc = new System.Collections.Generic.List<string>();
            opDlg.InitialDirectory = Document.autoConfigPath;
            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                this.lstSettingDesc.Items.Clear();

                // LoadAndRestoreIO fills the slot command lists and updates buttons and status
                // labels; the list it returns holds the comment lines for the dialog.
                cStrDesc = this.LoadAndRestoreIO(opDlg.FileName);
                if (cStrDesc != null)
                {
                    frmDes dlBoxResetConfig = new frmDes(cStrDesc, true,opDlg.FileName);
                    //Display the dialog box.
                    if (dlBoxResetConfig.ShowDialog() == DialogResult.OK)
                    {

                        // The description file sits in a config subfolder beside the INI file,
                        // with "ini" in the name replaced by "cfg". Example: a file Rack.ini in
                        // folder auto_Config maps to auto_Config\config\Rack.cfg.
                        string[] splitString = opDlg.FileName.Split('\\');
                        CIO cio1 = new CIO(); 
                        string autoConfigFileName = splitString[splitString.Length - 1];
                        string loadFileName = opDlg.FileName.Substring(0, (opDlg.FileName.Length - autoConfigFileName.Length ));
                        loadFileName = loadFileName + @"config\" + autoConfigFileName.Replace("ini", "cfg");
                        ioDesFilePath = loadFileName;

                        if (FileUtil.IsFileExist(ioDesFilePath))
                        {
                            for (short j = (short)slotBase; j < Platform.GetSlotCount() + slotBase; j++)
                            {
                                LoadConfigDesc(ioDesFilePath, lbScanIO[(int)j].Text, j);

                                // A slot that scanned a module but got no descriptions and no
                                // saved ID shows the scanned ID followed directly by the
                                // empty-slot text.
                                if ((gSlotIO[j].module.ID != "") && (this.gSlotIO[j].cmdDescList.Count == 0))
                                {
                                    if (loadedSlotID[(int)j] == "")
                                        this.lbSlotStatus[(int)j].Text = this.lbScanIO[(int)j].Text + SlotStatusStr[SLOTEMPTY];
                                }

                            }
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Parses an INI file line by line, using flags that carry state between lines, and returns
        /// the lines of the [COMMENTS] block. A "[SlotN]" heading exactly seven characters long
        /// starts a slot block whose ID, Firmware and TOTAL lines are read. A longer "[SlotN]"
        /// heading selects the oldVersion layout, and the lines after it become that slot's
        /// descriptions. A file whose name has no ".ini" after its first character is not read, and
        /// an empty list is returned.
        /// </summary>
        public List<string> LoadAndRestoreIO(String file)
        {
            List<string> strDesList = new List<string>() ;
            bool commentFound = false;
            short tempSlot = 0;
            bool devInformationFounded = false;
            string slotID = string.Empty;
            short currentSlot = 0;
            short cmdCount = 0;//最大256
            string[] cmdWritten = new string[256];
            string[] cmdResponse = new string[256];
            short[] u16ErrCodes = new short[256];
            string cmdFileID = "";
            string cmdFileFirmware = "";
            string[] pathString = file.Split('\\');
            CIO cio = new CIO();

            string filename =pathString[pathString.Length - 1];
            
            if (filename.ToLower().IndexOf(".ini") > 0)
            {
                //文件檔
                StreamReader reader = new StreamReader(file, System.Text.Encoding.Default);
                bool isSlotIDFounded = false;

                string sTemp = String.Empty;
                // Each pass reads one line, except that a TOTAL line reads its command lines
                // inside that same pass.
                for (int count = 0; !reader.EndOfStream; count++)
                {
                    sTemp = reader.ReadLine();

                    // Empty lines are skipped entirely, so they neither end a block nor get
                    // stored.
                    if (sTemp.Length > 0)
                    {
                        // In an oldVersion block, each non-empty line is stored as a description
                        // for currentSlot until a seven-character "[Slot" heading appears. This
                        // check runs before the heading checks below, so the block's own heading
                        // line is not stored.
                        if (devInformationFounded)
                        {
                            if (sTemp.IndexOf("[Slot") >= 0 && sTemp.Length == "[Slot1]".Length)
                            {
                                devInformationFounded = false;

                            }
                            if (devInformationFounded)
                            {
                                 this.gSlotIO[currentSlot].cmdDescList.Add(sTemp);
                            }
                        }
                        //如果找到COMMENTS标签.则把全部置于ArrayList中
                        //下载命令的时候，跳过此区块
                        if (commentFound)
                        {
                            if ((sTemp == "[END]") || (sTemp.IndexOf("Slot") >= 0))
                            {
                                commentFound = false;
                            }
                            if (commentFound)
                            {
                                if ((sTemp.IndexOf("Module ID") >= 0))
                                {
                                    string[] tmp = sTemp.Split('=');
         
                                    cmdFileID = tmp[1].Trim();
                                }
                                if ((sTemp.IndexOf("Module Firmware") >= 0))
                                {
                                    string[] tmp = sTemp.Split('=');

                                    cmdFileFirmware = tmp[1].Trim();
                                }
                                
                                
                                strDesList.Add( sTemp);
                                
                                
                            }
                        }
                        //抓取ID,Address
                        if (isSlotIDFounded)
                        {
                            string[] slotInfo = sTemp.Split('=');
                            if (slotInfo[0].Trim() == "ID")
                            {
                                // The saved ID is compared with the scanned label. With no module,
                                // the status reads "Can not find module" with the saved ID. With a
                                // different module, the status reads wrong name, both buttons are
                                // disabled, and the block ends, so its Firmware and TOTAL lines
                                // are not read.
                                loadedSlotID[currentSlot] = slotInfo[1].Trim();
                                
                                if ((this.lbScanIO[currentSlot].Text == "Empty") || (this.lbScanIO[currentSlot].Text == ""))
                                {
                                    this.lbSlotStatus[currentSlot].Text = SlotStatusStr[SLOTLOSTIO] + " " + slotInfo[1];
                                }
                                else if (slotInfo[1].Trim() != this.lbScanIO[currentSlot].Text)
                                {
                                    this.lbSlotStatus[currentSlot].Text = lbScanIO[currentSlot].Text + SlotStatusStr[SLOTWRONGID] + "[" + slotInfo[1] + "]";
                                    btnIODesc[currentSlot].Enabled = false;
                                    btnRestore[currentSlot].Enabled = false;
                                    isSlotIDFounded = false;
                                }
                            }

                            // The Firmware line decides which buttons work. With no module
                            // scanned, restore is off, and the description button is off only when
                            // the saved ID starts with "80" or "90". With a module, an ID starting
                            // with those digits is reported as parallel I/O with both buttons off,
                            // and any other ID enables both. For an empty slot, the saved ID must
                            // already hold at least two characters.
                            if (slotInfo[0].Trim() == "Firmware")
                            {
                                if (!oldVersion)
                                {
                                    string tmpFirmware = slotInfo[1].Trim();
                                    loadedSlotFirmware[currentSlot] = tmpFirmware;
                                }
                                cio.useBaudrate = 10;
                                cio.useDataBit = 8;
                                cio.useParity = 0;
                                cio.useStopBit = 1;
                                cio.netAddress = 0;
                                cio.retry = 1;
                                cio.useTimeout = 100;
                                cio.slotLocate = currentSlot;
                                cio.isOffline = false;
                                cio.usePort = usePort;
                                if ((this.lbScanIO[currentSlot].Text == "Empty") || (this.lbScanIO[currentSlot].Text == ""))
                                {
                                    this.btnRestore[currentSlot].Enabled = false;
                                    if (loadedSlotID[currentSlot].Substring(0,2) == "80" || loadedSlotID[currentSlot].Substring(0,2) == "90")
                                        this.btnIODesc[currentSlot].Enabled = false;
                                    else this.btnIODesc[currentSlot].Enabled = true;
                                }
                                else
                                {
                                    if (lbScanIO[currentSlot].Text.Substring(0, 2) == "80" || lbScanIO[currentSlot].Text.Substring(0, 2) == "90")
                                    {
                                        this.lbSlotStatus[currentSlot].Text = "Parallel I/O. No need to configure";
                                        this.btnIODesc[currentSlot].Enabled = false;
                                        this.btnRestore[currentSlot].Enabled = false;
                                    }
                                    else
                                    {
                                        this.btnIODesc[currentSlot].Enabled = true;
                                        this.btnRestore[currentSlot].Enabled = true;
                                    }
                                }
                            }
                            // TOTAL gives the command count in hex; "TOTAL=1A" means 26. That many
                            // following lines are then read straight from the reader, bypassing
                            // the flag checks. A line "Cxx=command" is kept only when its hex
                            // index equals its position; a mismatch is logged and dropped, and
                            // later commands keep their file order. A count of 0 leaves the list
                            // untouched.
                            if (slotInfo[0].Trim() == "TOTAL")
                            {
                                cmdCount = Convert.ToInt16(slotInfo[1].Trim(), 16);
                                if (cmdCount > 0)					//if total != 0
                                {
                                    this.gSlotIO[currentSlot].offlineCmdList.Clear();

                                    for (int i = 0; i < cmdCount; i++)
                                    {
                                        string tempcmdStr = reader.ReadLine();
                                        string[] tetmpps = tempcmdStr.Split('=');
                                        // A line whose key has no "C" is skipped but still uses up
                                        // one of the counted lines.
                                        if (tetmpps[0].IndexOf("C") >= 0)
                                        {
                                            int tempI = Convert.ToInt32(tetmpps[0].Trim().Substring(1), 16);
                                            if (i == tempI)     //No mistake for cmd index
                                            {
                                                cmdWritten[tempI] = tetmpps[1].Trim();

                                                //set offline cmd
                                                this.gSlotIO[currentSlot].offlineCmdList.Add(cmdWritten[tempI]);	//add cmd to list
                                            }
                                            else
                                            {
                                                Document.TLog("LoadAndRestoreIO", "Wrong cmd index " + string.Format(" i={0}, index={1}", i, tempI));
                                            }

                                        }
                                    }
                                }
                                // The block ends after TOTAL, so any later key lines for this slot
                                // are ignored.
                                isSlotIDFounded = false;
                            }
                        }
                        //if "[SLOT" is started from column
                        if (sTemp.IndexOf("[Slot") >= 0)
                        {
                            if (sTemp.Length == "[Slot1]".Length)
                            {
                                isSlotIDFounded = true;
                                // The slot number is the single character after "[Slot", so only
                                // slots 0 to 9 can be named; "[Slot3]" gives 3. It must also be a
                                // valid index into the per-slot arrays.
                                currentSlot = Convert.ToInt16(sTemp.Substring(5, 1));//"[SlotX]
                                //拿到要更改的插座指针
                                slotID = this.lbScanIO[currentSlot].Text;

                            }
                            else
                            {
                                // A longer heading such as "[Slot3]-Comment" selects the
                                // oldVersion layout. The ID and firmware read from [COMMENTS]
                                // become this slot's saved values, and its description block
                                // starts on the next line.
                                currentSlot = Convert.ToInt16(sTemp.Substring(5, 1));//"[SlotX]-Comment"
                                loadedSlotID[currentSlot] = cmdFileID;
                                loadedSlotFirmware[currentSlot] = cmdFileFirmware;
                                oldVersion = true;
                                devInformationFounded = true;
                                commentFound = false;
                            }
                        }

                        //寻找是否有[COMMENTS]
                        if (sTemp == "[COMMENTS]")
                        {
                            // The [COMMENTS] heading itself is not stored, because capture starts
                            // only on the next line.
                            commentFound = true;
                        }
                    }

                }
                reader.Close();
            }
            return strDesList;
        }
        /// <summary>
        /// Switches the first page between the comment view (list, OK and Cancel) and the normal
        /// view (load button and column headings). The comment list is reloaded from configFile on
        /// every call, whether it is being shown or hidden.
        /// </summary>
        private void ShowComment(bool s)
        {
            this.lstComment.DataSource = Document.LoadConfigComments(configFile);
            this.btnOK.Visible = s;
            this.btnCancel.Visible = s;
            this.lstComment.Visible = s;
            this.btnLoadConfig.Visible = !s;
            this.lbConfigIO.Visible = !s;
            this.lbSlot.Visible = !s;
            this.lbConfigStatus.Visible = !s;
            this.lbScaned.Visible = !s;
        }
		#endregion
		
		//button close main window.
		private void btnExit_Click(object sender, System.EventArgs e)
		{
            // Clearing activated first stops the event handlers from opening message boxes while
            // the form closes.
            this.activated = false;
			this.Close();
		}
        
        private void frm_AutoConfig_Activated(object sender, System.EventArgs e)
        {
            // Message boxes and event logging start only from the first activation.
            this.activated = true;
        }
        private void frm_AutoConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Marks that closing has begun and stops event handlers from showing boxes or logging
            // from here on.
            this.canShutdown = true;
            this.activated = false;
        }
        private void frm_AutoConfig_Closed(object sender, System.EventArgs e)
        {
            // Delegates made from the same method and target compare equal, so these new delegates
            // remove the ones added in the constructor. Without this, the static events would keep
            // calling a closed form.
            EventCenter.AutoConfigEvent -= new LANNOTRA.EventCenter.AutoConfigEventHandler( OnAutoConfigResult);
            EventCenter.doConfigEvent -= new LANNOTRA.EventCenter.ConfigEventHandler( this.OnConfigEvent );
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Returns to the normal view, waits 20 ms, then asks Document to load commands from
            // configFile; a false result shows an error naming the file.
            ShowComment(false);
            System.Threading.Thread.Sleep(20);
            if (Document.LoadAutoConfigCmd(configFile))
            {
            }
            else
            {
                MessageBox.Show("Can not find " + configFile, "Error");
                return;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShowComment(false);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                // Writes each event line through Document.TLog under configFile. Any exception
                // goes to EventCenter.Raise instead of the success text.
                for (int i = 0; i < this.lstEvent.Items.Count; i++)
                {
                    Document.TLog(configFile, this.lstEvent.Items[i].ToString());
                }
                this.statusBar.Text = "Save Event Log OK";
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // A rescan gives each slot a new CIO with empty lists, so commands and descriptions
            // from a loaded file are dropped until a file is loaded again.
            this.ScanIO();
        }


        #region //*** auto_config.c************************************************
        /// <summary>
        /// Probes each slot in turn and stores a new CIO for it in gSlotIO whatever the result, so
        /// later code can rely on non-null entries. Platform.ChangeToSlot selects the slot and
        /// returns a name for a module that needs no configuring; otherwise the module's name and
        /// firmware are queried over the port.
        /// </summary>
        private void ScanIO()
        {
            byte i = 0;
            for (i = slotBase; i < Platform.GetSlotCount() + slotBase; i++)
            {

                // Every row is reset first with both buttons disabled, so only a later file load
                // can enable them.
                lbScanIO[i].Text = "";
                this.lbSlotStatus[i].Text = "-";
                this.btnIODesc[i].Enabled = false;
                this.btnRestore[i].Enabled = false;
                CmdDebug cmdDbg = new CmdDebug("GetModuleName");
                short responseLen=0;
                string responseString=string.Empty;
                short errCode = 0;
                
                CIO cio = new CIO();
                cio.useBaudrate = 10;
                cio.useDataBit = 8;
                cio.useParity = 0;
                cio.useStopBit = 1;
                cio.netAddress = 0;
                cio.retry = 1;
                cio.useTimeout = 100;
                cio.slotLocate = i;
                // These line settings match RestoreIO's, so a later restore talks to the module
                // the same way.
                cmdDbg.cmdType = 100;
                cio.isOffline = false;
                cio.usePort = usePort;

                string tmp = String.Empty;
                tmp = Platform.ChangeToSlot(i);
                
                // A non-empty name from ChangeToSlot becomes the module ID with type 0, and the
                // slot is reported as parallel I/O without a serial query.
                if ( tmp != string.Empty )
                {//pass the escape slot
                    lbScanIO[i].Text = tmp;
                    cio.module.ID = tmp;
                    cio.module.moduleType = 0;
                    this.lbSlotStatus[i].Text = "Parallel I/O. No need to configure";
                    cio.cmdDescList = new System.Collections.Generic.List<string>();
                    cio.offlineCmdList = new System.Collections.Generic.List<string>();
                    cio.offlineTitleList = new System.Collections.Generic.List<string>();
                }
                else
                {
                    //取名字
                    tmp = string.Empty;
                    // An error code of 0 means the module answered: its name becomes the ID, the
                    // alias and the label text, and its firmware is read into module.Firmware. Any
                    // other code leaves both the label and the ID empty, which later checks treat
                    // as no module.
                    errCode = Protocol.GetModuleName(cio, ref tmp);
                    if (errCode == 0)
                    {
                        cio.module.moduleType = -1;

                        cio.module.ID = tmp;
                        cio.module.Aliases = cio.module.ID;                        
                        lbScanIO[i].Text = tmp;
                        Protocol.GetFirmware(cio, ref cio.module.Firmware);

                        cio.cmdDescList = new System.Collections.Generic.List<string>();
                        cio.offlineCmdList = new System.Collections.Generic.List<string>();
                        cio.offlineTitleList = new System.Collections.Generic.List<string>();

                    }
                    else
                    {
                        cio.module.ID = "";

                        cio.cmdDescList = new System.Collections.Generic.List<string>();
                        cio.offlineCmdList = new System.Collections.Generic.List<string>();
                        cio.offlineTitleList = new System.Collections.Generic.List<string>(); 
                    }
                }
                gSlotIO[i] = cio;
                
            }
        }
        /// <summary>
        /// Reads the "[SlotN]" section of a .cfg file for one slot, with N written as the plain
        /// slot number. ID and Firmware lines replace the saved values. Every other line is split
        /// at the first "=" into title and description; lines without "=", blank ones included,
        /// are skipped. The section ends at the next line containing "[Slot"
        /// or at the end of the file.
        /// </summary>
        public void LoadConfigDesc(String file,string configID,short slot)
        {
            // Clearing both lists first keeps titles and descriptions paired by position and stops
            // a reload from appending; gSlotIO[slot] must already exist.
            this.gSlotIO[slot].offlineTitleList.Clear();
            this.gSlotIO[slot].cmdDescList.Clear();

            System.Collections.Generic.List<string> cStrDesc = new System.Collections.Generic.List<string>(); ;
            // When the file is missing, or its name has no ".cfg" after the first character, the
            // slot keeps empty lists and its saved ID and firmware stay as they were.
            if( FileUtil.IsFileExist(file))
            {
                //文件檔
                if( file.ToLower().IndexOf(".cfg")>0)
                {
                    StreamReader reader = new StreamReader(file, System.Text.Encoding.Default);
                    // The heading must match a whole line exactly; for slot 2 the code looks for
                    // "[Slot2]".
                    string sFind = "[Slot" + slot.ToString() + "]";
                    bool isSlotIDFounded = false;//找到插槽号

                    string sTemp = String.Empty;
                    while (!reader.EndOfStream)
                    {
                        sTemp = reader.ReadLine();

                        if (isSlotIDFounded)
                        {
                            if (sTemp.IndexOf("[Slot") >= 0)
                            {
                                break;
                            }
                            string[] cSlotInfo = sTemp.Split('=');
                            if (cSlotInfo.Length < 2)
                                continue;
                            if (cSlotInfo[0].Trim() == "ID")
                            {
                                loadedSlotID[slot] = cSlotInfo[1].Trim();
                                                               
                            }
                            else if (cSlotInfo[0].Trim() == "Firmware")
                            {
                                loadedSlotFirmware[slot] = cSlotInfo[1].Trim();                               
                            }
                            else
                            {
                                // Only the description is trimmed; the title keeps any spaces
                                // before "=". Example: "C01 = Range" gives title "C01 " and
                                // description "Range", which ShowSettingDetail joins back as "C01
                                // = Range".
                                int i = sTemp.IndexOf("=");
                                this.gSlotIO[slot].offlineTitleList.Add(sTemp.Substring(0, i));
                                this.gSlotIO[slot].cmdDescList.Add(sTemp.Substring(i + 1).Trim());
                            }
                        }
                        // The heading test comes after the body, so the heading line itself is not
                        // parsed as a setting.
                        if (sTemp == sFind)
                        {
                            isSlotIDFounded = true;
                        }
                    }
                    reader.Close();
                }
            }

        }
        #endregion



        #region //*** load from file ************************************************
        
        /// <summary>
        /// Translates control texts. Document fills gIO.uiName and uiValue, and any control whose
        /// trimmed text equals a name gets the value at the same index, with the first match
        /// winning. It walks top-level controls and descends through panels, tab pages and tab
        /// controls a few levels deep. Input and list controls are skipped, so user data stays. Any
        /// exception stops the whole walk and goes to EventCenter.Raise.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();

            FontStyle myFontStype = FontStyle.Regular;
            float f = 10f;
            int iNameIndex = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control ctrl in this.Controls)
                {
                    // Fonts are set only on the form's own top-level controls: Arial when fontType
                    // is 0, else Tahoma; Regular when fontStype is 0, else Bold; size from
                    // Var.fontSize.
                    if (Var.fontStype == 0)
                        myFontStype = FontStyle.Regular;
                    else myFontStype = FontStyle.Bold;
                    f = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        ctrl.Font = new Font("Arial", f, myFontStype);
                    }
                    else
                    {
                        ctrl.Font = new Font("Tahoma", f, myFontStype);
                    }

                    if (ctrl is System.Windows.Forms.ComboBox)
                    { }
                    else if (ctrl is System.Windows.Forms.Panel)
                    {
                        Panel p = (Panel)ctrl;
                        foreach (Control ctls in p.Controls)
                        {
                            if (ctls is System.Windows.Forms.ComboBox)
                            { }
                            else if (ctls is System.Windows.Forms.TextBox)
                            { }
                            else if (ctls is System.Windows.Forms.NumericUpDown)
                            { }
                            else if (ctls is System.Windows.Forms.ListBox)
                            { }
                            else
                            {
                                // On a match the control gets the translated text and a fixed
                                // height: 20 for labels, 26 for buttons and 25 for check boxes.
                                iNameIndex = 0;
                                foreach (string ctlName in this.gIO.uiName)
                                {
                                    if (ctls.Text.Trim() == ctlName)
                                    {
                                        ctls.Text = this.gIO.uiValue[iNameIndex];
                                        if (ctls is Label)
                                        {
                                            ctls.Height = 20;
                                        }
                                        else if (ctls is Button)
                                        {
                                            ctls.Height = 26;
                                        }
                                        else if (ctls is CheckBox)
                                        {
                                            ctls.Height = 25;
                                        }
                                        break;
                                    }
                                    iNameIndex++;
                                }
                            }

                        }
                    }

                    else if (ctrl is System.Windows.Forms.TabControl)
                    {
                        // Tab page titles are matched the same way as control texts, and then each
                        // page's controls are walked.
                        TabControl tabCtrl = (TabControl)ctrl;
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            iNameIndex = 0;
                            foreach (string ctlName in this.gIO.uiName)
                            {
                                if (tabCtrl.TabPages[i].Text.Trim() == ctlName)
                                {
                                    tabCtrl.TabPages[i].Text = this.gIO.uiValue[iNameIndex];
                                    break;
                                }
                                iNameIndex++;
                            }

                            foreach (Control ctls in tabCtrl.TabPages[i].Controls)
                            {
                                if (ctls is System.Windows.Forms.ComboBox)
                                { }
                                else if (ctls is System.Windows.Forms.TextBox)
                                { }
                                else if (ctls is System.Windows.Forms.NumericUpDown)
                                { }
                                else if (ctls is System.Windows.Forms.ListBox)
                                { }
                                else if (ctls is System.Windows.Forms.Panel)
                                {
                                    Panel p = (Panel)ctls;
                                    foreach (Control ctlss in p.Controls)
                                    {
                                        if (ctlss is System.Windows.Forms.ComboBox)
                                        { }
                                        else if (ctlss is System.Windows.Forms.TextBox)
                                        { }
                                        else if (ctlss is System.Windows.Forms.NumericUpDown)
                                        { }
                                        else if (ctlss is System.Windows.Forms.ListBox)
                                        { }
                                        else if (ctlss is System.Windows.Forms.Panel)
                                        {
                                            // A panel inside a panel on a tab page is walked one
                                            // more level; controls nested deeper are left as they
                                            // are.
                                            Panel pp = (Panel)ctlss;
                                            foreach (Control ctlsss in pp.Controls)
                                            {
                                                if (ctlsss is System.Windows.Forms.ComboBox)
                                                { }
                                                else if (ctlsss is System.Windows.Forms.TextBox)
                                                { }
                                                else if (ctlsss is System.Windows.Forms.NumericUpDown)
                                                { }
                                                else if (ctlsss is System.Windows.Forms.ListBox)
                                                { }
                                                else
                                                {
                                                    iNameIndex = 0;
                                                    foreach (string ctlName in this.gIO.uiName)
                                                    {
                                                        if (ctlsss.Text.Trim() == ctlName)
                                                        {
                                                            ctlsss.Text = this.gIO.uiValue[iNameIndex];
                                                            if (ctlsss is Label)
                                                            {
                                                                ctlsss.Height = 20;
                                                            }
                                                            else if (ctlsss is Button)
                                                            {
                                                                ctlsss.Height = 26;
                                                            }
                                                            else if (ctlsss is CheckBox)
                                                            {
                                                                ctlsss.Height = 25;
                                                            }
                                                            break;
                                                        }
                                                        iNameIndex++;
                                                    }
                                                }

                                            }
                                        }

                                        else if (ctlss is System.Windows.Forms.TabControl)
                                        {
                                            // A tab control inside a panel on a tab page gets its
                                            // page titles and their controls translated, including
                                            // one level of panels.
                                            TabControl tabCtrll = (TabControl)ctlss;
                                            for (int j = 0; j < tabCtrll.TabPages.Count; j++)
                                            {
                                                iNameIndex = 0;
                                                foreach (string ctlName in this.gIO.uiName)
                                                {
                                                    if (tabCtrll.TabPages[j].Text.Trim() == ctlName)
                                                    {
                                                        tabCtrll.TabPages[j].Text = this.gIO.uiValue[iNameIndex];
                                                        break;
                                                    }
                                                    iNameIndex++;
                                                }

                                                foreach (Control ctlsss in tabCtrll.TabPages[j].Controls)
                                                {
                                                    if (ctlsss is System.Windows.Forms.ComboBox)
                                                    { }
                                                    else if (ctlsss is System.Windows.Forms.TextBox)
                                                    { }
                                                    else if (ctlsss is System.Windows.Forms.NumericUpDown)
                                                    { }
                                                    else if (ctlsss is System.Windows.Forms.ListBox)
                                                    { }
                                                    else if (ctlsss is System.Windows.Forms.Panel)
                                                    {
                                                        Panel pp = (Panel)ctlsss;
                                                        foreach (Control ctlssss in pp.Controls)
                                                        {
                                                            if (ctlssss is System.Windows.Forms.ComboBox)
                                                            { }
                                                            else if (ctlssss is System.Windows.Forms.TextBox)
                                                            { }
                                                            else if (ctlssss is System.Windows.Forms.NumericUpDown)
                                                            { }
                                                            else if (ctlssss is System.Windows.Forms.ListBox)
                                                            { }
                                                            else
                                                            {
                                                                iNameIndex = 0;
                                                                foreach (string ctlName in this.gIO.uiName)
                                                                {
                                                                    if (ctlssss.Text.Trim() == ctlName)
                                                                    {
                                                                        ctlssss.Text = this.gIO.uiValue[iNameIndex];
                                                                        if (ctlssss is Label)
                                                                        {
                                                                            ctlssss.Height = 20;
                                                                        }
                                                                        else if (ctlssss is Button)
                                                                        {
                                                                            ctlssss.Height = 26;
                                                                        }
                                                                        else if (ctlssss is CheckBox)
                                                                        {
                                                                            ctlssss.Height = 26;
                                                                        }
                                                                        break;
                                                                    }
                                                                    iNameIndex++;
                                                                }
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        iNameIndex = 0;
                                                        foreach (string ctlName in this.gIO.uiName)
                                                        {
                                                            if (ctlsss.Text.Trim() == ctlName)
                                                            {
                                                                ctlsss.Text = this.gIO.uiValue[iNameIndex];
                                                                if (ctlsss is Label)
                                                                {
                                                                    ctlsss.Height = 20;
                                                                }
                                                                else if (ctlsss is Button)
                                                                {
                                                                    ctlsss.Height = 26;
                                                                }
                                                                else if (ctlsss is CheckBox)
                                                                {
                                                                    ctlsss.Height = 25;
                                                                }
                                                                break;
                                                            }
                                                            iNameIndex++;
                                                        }
                                                    }

                                                }
                                            }

                                        }


                                        else
                                        {
                                            iNameIndex = 0;
                                            foreach (string ctlName in this.gIO.uiName)
                                            {
                                                if (ctlss.Text.Trim() == ctlName)
                                                {
                                                    ctlss.Text = this.gIO.uiValue[iNameIndex];
                                                    if (ctlss is Label)
                                                    {
                                                        ctlss.Height = 20;
                                                    }
                                                    else if (ctlss is Button)
                                                    {
                                                        ctlss.Height = 26;
                                                    }
                                                    else if (ctlss is CheckBox)
                                                    {
                                                        ctlss.Height = 25;
                                                    }
                                                    break;
                                                }
                                                iNameIndex++;

                                            }
                                        }


                                    }


                                }
                                else if (ctls is System.Windows.Forms.TabControl)
                                {
                                    // A tab control placed directly on a tab page gets the same
                                    // treatment: page titles, then controls, then one level of
                                    // panels.
                                    TabControl tabCtrll = (TabControl)ctls;
                                    for (int j = 0; j < tabCtrll.TabPages.Count; j++)
                                    {
                                        iNameIndex = 0;
                                        foreach (string ctlName in this.gIO.uiName)
                                        {
                                            if (tabCtrll.TabPages[j].Text.Trim() == ctlName)
                                            {
                                                tabCtrll.TabPages[j].Text = this.gIO.uiValue[iNameIndex];
                                                break;
                                            }
                                            iNameIndex++;
                                        }

                                        foreach (Control ctlsss in tabCtrll.TabPages[j].Controls)
                                        {
                                            if (ctlsss is System.Windows.Forms.ComboBox)
                                            { }
                                            else if (ctlsss is System.Windows.Forms.TextBox)
                                            { }
                                            else if (ctlsss is System.Windows.Forms.NumericUpDown)
                                            { }
                                            else if (ctlsss is System.Windows.Forms.ListBox)
                                            { }
                                            else if (ctlsss is System.Windows.Forms.Panel)
                                            {
                                                Panel pp = (Panel)ctlsss;
                                                foreach (Control ctlssss in pp.Controls)
                                                {
                                                    if (ctlssss is System.Windows.Forms.ComboBox)
                                                    { }
                                                    else if (ctlssss is System.Windows.Forms.TextBox)
                                                    { }
                                                    else if (ctlssss is System.Windows.Forms.NumericUpDown)
                                                    { }
                                                    else if (ctlssss is System.Windows.Forms.ListBox)
                                                    { }
                                                    else
                                                    {
                                                        iNameIndex = 0;
                                                        foreach (string ctlName in this.gIO.uiName)
                                                        {
                                                            if (ctlssss.Text.Trim() == ctlName)
                                                            {
                                                                ctlssss.Text = this.gIO.uiValue[iNameIndex];
                                                                if (ctlssss is Label)
                                                                {
                                                                    ctlssss.Height = 20;
                                                                }
                                                                else if (ctlssss is Button)
                                                                {
                                                                    ctlssss.Height = 26;
                                                                }
                                                                else if (ctlssss is CheckBox)
                                                                {
                                                                    ctlssss.Height = 26;
                                                                }
                                                                break;
                                                            }
                                                            iNameIndex++;
                                                        }
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                iNameIndex = 0;
                                                foreach (string ctlName in this.gIO.uiName)
                                                {
                                                    if (ctlsss.Text.Trim() == ctlName)
                                                    {
                                                        ctlsss.Text = this.gIO.uiValue[iNameIndex];
                                                        if (ctlsss is Label)
                                                        {
                                                            ctlsss.Height = 20;
                                                        }
                                                        else if (ctlsss is Button)
                                                        {
                                                            ctlsss.Height = 26;
                                                        }
                                                        else if (ctlsss is CheckBox)
                                                        {
                                                            ctlsss.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    iNameIndex++;
                                                }
                                            }

                                        }
                                    }

                                }

                                else
                                {
                                    iNameIndex = 0;
                                    foreach (string ctlName in this.gIO.uiName)
                                    {
                                        if (ctls.Text.Trim() == ctlName)
                                        {
                                            ctls.Text = this.gIO.uiValue[iNameIndex];
                                            if (ctls is Label)
                                            {
                                                ctls.Height = 20;
                                            }
                                            else if (ctls is Button)
                                            {
                                                ctls.Height = 26;
                                            }
                                            else if (ctls is CheckBox)
                                            {
                                                ctls.Height = 26;
                                            }

                                            break;
                                        }
                                        iNameIndex++;
                                    }
                                }

                            }
                        }

                    }
                    else if (ctrl is System.Windows.Forms.ListBox)
                    { }
                    else
                    {
                        // Any other top-level control, such as a button or label on the form
                        // itself, is matched by its text.
                        iNameIndex = 0;
                        foreach (string ctlName in this.gIO.uiName)
                        {
                            if (ctrl.Text.Trim() == ctlName)
                            {
                                ctrl.Text = this.gIO.uiValue[iNameIndex];
                                if (ctrl is Label)
                                {
                                    ctrl.Height = 20;
                                }
                                else if (ctrl is Button)
                                {
                                    ctrl.Height = 26;
                                }
                                else if (ctrl is CheckBox)
                                {
                                    ctrl.Height = 25;
                                }
                                break;
                            }
                            iNameIndex++;
                        }
                    }
         
         
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }


        /// <summary>
        /// Records the form's texts for the language tables by passing each non-input control's
        /// name and trimmed text to Document.AddUITextToIO for gIO. It covers top-level controls,
        /// tab page titles with their controls, and one nested tab control. Controls inside panels
        /// are not visited, and controls with empty text are skipped.
        /// </summary>
        private void GetUIText()
        {
            string ctrlName = string.Empty;
            string uiText = string.Empty;
            string uiType = string.Empty;
            try
            {
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is System.Windows.Forms.ComboBox)
                    { 
                    }
                    else if (ctrl is System.Windows.Forms.TextBox)
                    { }
                    else if (ctrl is System.Windows.Forms.TabControl)
                    {
                        TabControl tabCtrl = (TabControl)ctrl;
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            // Tab page titles are recorded even when empty.
                            ctrlName = tabCtrl.TabPages[i].Name.Trim();
                            uiText = tabCtrl.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(ctrlName, uiText, this.gIO);
                            
                            foreach (Control ctrls in tabCtrl.TabPages[i].Controls)
                            {
                                if (ctrls is System.Windows.Forms.ComboBox)
                                { }
                                else if (ctrls is System.Windows.Forms.TextBox)
                                { }
                                else if (ctrls is System.Windows.Forms.NumericUpDown)
                                { }
                                else if (ctrls is System.Windows.Forms.ListBox)
                                { }
                                else if (ctrls is System.Windows.Forms.TabControl)
                                {
                                    TabControl tabCtrll = (TabControl)ctrls;
                                    for (int j = 0; j < tabCtrll.TabPages.Count; j++)
                                    {
                                        ctrlName = tabCtrll.TabPages[j].Name.Trim();
                                        uiText = tabCtrll.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(ctrlName, uiText, this.gIO);
                                        foreach (Control ctrlss in tabCtrll.TabPages[j].Controls)
                                        {
                                            if (ctrlss is System.Windows.Forms.ComboBox)
                                            { }
                                            else if (ctrlss is System.Windows.Forms.TextBox)
                                            { }
                                            else if (ctrlss is System.Windows.Forms.NumericUpDown)
                                            { }
                                            else if (ctrlss is System.Windows.Forms.ListBox)
                                            { }
                                            else
                                            {
                                                ctrlName = ctrlss.Name.Trim();
                                                uiText = ctrlss.Text.Trim();
                                                if (uiText != "" && uiText != null)
                                                {
                                                    Document.AddUITextToIO(ctrlName, uiText, this.gIO);
                                                }
                                                
                                            }
                                        }

                                    }
                                }
                                else
                                {                    
                                    ctrlName = ctrls.Name.Trim();
                                    uiText = ctrls.Text.Trim();
                                    if (uiText != "" && uiText != null)
                                    {
                                        Document.AddUITextToIO(ctrlName, uiText, this.gIO);
                                    }
                                }

                            }

                        }

                    }
                    else if (ctrl is System.Windows.Forms.ListBox)
                    { }
                    else
                    {
                        
                        ctrlName = ctrl.Name.Trim();
                        uiText = ctrl.Text.Trim();
                        if (uiText != "" && uiText != null)
                        {
                            Document.AddUITextToIO(ctrlName, uiText, this.gIO);
                        }
                    }


                }
           } 
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }
        /// <summary>
        /// Lists this assembly's name and version, plus the versions reported by IOAPI, Platform
        /// and Utility, in lstAbout.
        /// </summary>
        private void LoadVer()
        {
            // Get the version information for the application.
            System.Reflection.Assembly myAssembly =
                 System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
            this.assemName = myAssemblyName.Name;
            this.assemVer = myAssemblyName.Version.ToString();

            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add("CommuIO.dll Version :" + IOAPI.GetVersion().ToString());
            this.lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            this.lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());

        }
        #endregion load from file

        #region //*** Event Message************************************************

        /// <summary>
        /// Handles configuration events only while the form is active. Grades 0 and 4 go to the
        /// status bar and, with command logging on, to the log, unless the title is one of three
        /// repeating analog or watchdog warnings. Grade 1 is always logged. Grade 2 is logged when
        /// logging is on, shown, and then closes the form. Grade 3 is logged and shown as an error.
        /// Grade 5 is shown with the title as caption and logged. Other grades are ignored.
        /// </summary>
        private void OnConfigEvent( int grade, string title, string message )
        {
            if (this.activated == true)
            {
                // After the switch, Application.DoEvents handles pending window messages, such as
                // repaints of the log, before the handler returns.
                switch (grade)
                {
                    case 0://EXCEPTION
                    case 4:
                        if (this.ckLogOption.Checked)
                        {
                            //filter the continue message of log
                            if (title.IndexOf("Analog Input Under Range") >= 0 ||
                            title.IndexOf("Analog Input Exceed Range") >= 0 ||
                            title.IndexOf("Host WDT Timeout") >= 0 )
                            {
                            }
                            else this.lstEvent.Items.Add(title + "==>" + message);
                        }
                        this.statusBar.Text = title + "==>" + message;
                        break;
                    case 1://TTY
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 2:
                        if (this.ckLogOption.Checked)
                            this.lstEvent.Items.Add(title + "==>" + message);
                        // Var.msg_CommunicationConfigInfo is the box text and message is its
                        // caption; the form closes once the box is dismissed.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        Close();
                        break;

                    case 3:
                        this.lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                }
                //PeekMessage
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion

        #region //***AutoConfig Structure***
        /// <summary>
        /// Slot status codes; each value is also the index of its text in SlotStatusStr.
        /// </summary>
        public static readonly Int16 SLOTOK = 0;
        public static readonly Int16 SLOTEMPTY = 1;
        public static readonly Int16 SLOTFIRM = 2;
        public static readonly Int16 SLOTCMDERR = 3;
        public static readonly Int16 SLOTCMDFORMATERR = 4;
        public static readonly Int16 SLOTCMDFAIL = 5;
        public static readonly Int16 SLOTLOSTIO = 6;
        public static readonly Int16 SLOTWRONGID = 7;
        public static readonly Int16 SLOTINITFAIL = 8;
        public static readonly Int16 SLOTADDRESSERR = 9;
        public static readonly Int16 SLOTCMDCNTERR = 10;

        public static readonly Int16 AUTODISABLE = 128;
        public static readonly Int16 AUTOINITFAIL = 129;

        /// <summary>
        /// Per-command result codes; each value indexes CmdStatusStr, and RestoreIO counts only
        /// CMDOK and CMDNOEXECUTE as success.
        /// </summary>
        public static readonly Int16 CMDOK=0;
        public static readonly Int16 CMDFAILED=1;
        public static readonly Int16 CMDNORESPONSE=2;
        public static readonly Int16 CMDNOEXECUTE=3;
        public static readonly Int16 CMDNOTSUPPORT = 4;
        public static readonly Int16 CMDCHECKSUMERROR = 5;
        #endregion

        #region Variables
        /// <summary>
        /// LoadConfigHandle replaces this with a new dialog each time; btnLoadConfig_Click uses a
        /// local dialog instead.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog opDlg;
        private System.Windows.Forms.SaveFileDialog svDlg;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnLoadConfig;
        private System.Windows.Forms.TabControl tabAutoConfig;
        private System.Windows.Forms.TabPage tbAutoConfig;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Label lbScaned;
        private System.Windows.Forms.Label lbConfigStatus;
        private System.Windows.Forms.Label lbSlot;
        private System.Windows.Forms.Label lbConfigIO;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListBox lstComment;
        private System.Windows.Forms.TabPage tbDesc;
        private System.Windows.Forms.ListBox lstSettingDesc;
        private System.Windows.Forms.TabPage tbResult;
        private System.Windows.Forms.ListBox lstResult;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        /// <summary>
        /// Per-slot controls created by InitUI, indexed by real slot number starting at slotBase.
        /// </summary>
        private System.Windows.Forms.Button[] btnIODesc;
        private System.Windows.Forms.Button[] btnRestore;
        private System.Windows.Forms.Label[] lbSlotIndex;
        private System.Windows.Forms.Label[] lbSlotStatus;
        private System.Windows.Forms.Label[] lbScanIO;
        private System.Windows.Forms.Button btnExit;
        #endregion

        #region Designer generated code


        /// <summary>
        /// Registry keys opened in frm_AutoConfig_Load; programName is null when the subkey does
        /// not exist.
        /// </summary>
        Microsoft.Win32.RegistryKey programName;
        Microsoft.Win32.RegistryKey start;
        /// <summary>
        /// Static path passed to Document by ShowComment, btnOK_Click, btnSaveConfig_Click and
        /// btnSaveEvent_Click; it starts as string.Empty.
        /// </summary>
        private static string configFile = string.Empty;

        //***AutoConfig Status***//
        private Int16[] slotConfigStatus;

		/// <summary> 
        /// 清除任何使用中的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Releases the components container only on an explicit dispose, then lets the base
            // form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Static, so all form instances share the text tables; the constructor writes the same
        /// texts again each time.
        /// </summary>
        private static string[] SlotStatusStr = new string[20];
        private static string[] CmdStatusStr = new string[6];
        
        /// <summary>
        /// Holds the .cfg path derived in btnLoadConfig_Click and is shared by all instances.
        /// </summary>
        private static string ioDesFilePath = string.Empty;

        public static readonly Int16 PROTOCOLNOTSUPPORT = 0x100;
       
        /// <summary>
        /// Static and fixed at nine entries, so saved ID and firmware per slot survive closing and
        /// reopening the form until btnLoadConfig_Click clears the scanned slot range.
        /// </summary>
        private static String[]  loadedSlotFirmware = {"",
			"","","","","","","",""};
		/// <summary>
		/// Saved module ID per slot, filled from ID lines or from [COMMENTS]. An empty string means
		/// no saved ID, which btnLoadConfig_Click checks before reporting an empty slot.
		/// </summary>
		private static String[]  loadedSlotID ={"",
			"","","","","","","",""};
		
		#region Windows Form Designer generated code
		/// <summary> 
		/// 此方法不要使用程式碼編輯器修改。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LANNOTRA.frm_AutoConfig));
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
            // 
            // btnScan
            // 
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
            this.lbConfigStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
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
        
		#endregion

        
		#endregion 

	}
}
