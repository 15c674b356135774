/*
 * Runs the window for a stack-light I/O module. It edits the module's 81 combinatorial codes, nine
 * rows per page across nine pages, polls the light and DO status, writes the configuration, and
 * swaps control captions for translated text. Device calls from buttons and the page list are
 * wrapped in Var.waitFlag and Var.waitReady, and tmrRefresh skips polling while waitFlag is set.
 * The activated flag gates every change handler and is cleared while the code sets control values
 * itself, so those changes are not written back to the module. Polling starts once from the first
 * Activated event, then repeats on tmrRefresh. Closing either unhooks the events right away or
 * hands off to timer1 when a poll is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Main Form
    /// </summary>
    public partial class frmTSL : System.Windows.Forms.Form
    {
        #region Data Member

        /// <summary>
        /// Shared I/O object. It supplies the module, the protocol choice and the flags
        /// (updateFinished, quit, stopUpdate, oneLoopTime) that the polling and shutdown code read
        /// and write.
        /// </summary>
        public CIO gIO;			                          // Port I/O process
        private static int waitTicks = 0;           // the waiting ticks for updating.
        /// <summary>
        /// Form-level flag, set only on the shutdown paths. It is separate from gIO.updateFinished,
        /// which RunMonitor toggles around each poll.
        /// </summary>
        public bool updateFinished = true;          // if true, the monitor is stop or complete

        private iniComment iniCtrl;                   // just generate initial configuration comments
        private ConfigCtrl ioConfig;                  // Communcation Configuration of I/O module
        private wifiConfig wifiCtrl;
        /// <summary>
        /// Tick count taken from gIO.GetTicks at the start of RunMonitor; subtracting it later
        /// gives one poll's duration.
        /// </summary>
        private double startLoopTime = 0;           // For calc the loop time

        private FormUICtrl uiCtrl;		                // UISetup WinForm
        private eventLog evLog;			                  // show log
        private SummaryCtrl summary;                  // show IO summary
        /// <summary>
        /// These four support flags are fixed here and are only used as ConfigCtrl constructor
        /// arguments in ConfigID.
        /// </summary>
        private bool supportParity = true;            // Is there Parity setting item
        private bool supportDelay = true;             // Is there receive delay setting  item
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        /// <summary>
        /// Becomes true only once a poll is seen finished, either in frmTSL_Closing or in
        /// timer1_Tick.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated once any of its focus conditions holds.
        /// </summary>
        public bool gotFocus = false;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        /// <summary>
        /// Makes frmTSL_Activated run its start-up work once, however many times the window is
        /// reactivated.
        /// </summary>
        private bool frmActivated = false;
        #endregion

        #region Private Data Member

        /// <summary>
        /// Gate checked by the combo, DO checkbox, page list and message handlers. It is cleared
        /// while code fills controls, so the resulting change events do nothing.
        /// </summary>
        private bool activated = false;             // initial is false
        /// <summary>
        /// RunMonitor reads the module only while this is true. frmTSL_Activated sets it; Exit,
        /// failed settings, grade-2 config events and closing clear it.
        /// </summary>
        private bool runFlag = false;              // initial is false (stop running)
        private bool OfflineFlag = false;           // the program is under offline mode

        #endregion

        #region Private Var

        /// <summary>
        /// Each of these nine-element arrays holds one control per visible row. The array index is
        /// the row on the current page, not the global item number.
        /// </summary>
        private System.Windows.Forms.CheckBox[] ckItem = new System.Windows.Forms.CheckBox[9];
        private System.Windows.Forms.Label[] lbCode = new System.Windows.Forms.Label[9];

        private System.Windows.Forms.ComboBox[] cboDI_0 = new System.Windows.Forms.ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_1 = new System.Windows.Forms.ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_2 = new System.Windows.Forms.ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_3 = new System.Windows.Forms.ComboBox[9];

        private System.Windows.Forms.Button[] btnEn = new System.Windows.Forms.Button[9];
                                     
        /// <summary>
        /// Cache of all 81 codes, nine pages by nine rows, indexed page*9+row; for example, page
        /// index 2, row 4 is entry 22. It starts at 0 for every entry and is filled from the module
        /// by LoadCombinatorialCode.
        /// </summary>
        private int[] CombinatorialCode  = new int[81];

        /// <summary>
        /// Counts UI_Activated calls; at 5 the form is treated as focused.
        /// </summary>
        private int updateCount = 0;
        private bool keyPressed = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here. gIO must be assigned before ConfigID and InitCombinatior, which read
        /// its protocol and firmware. LoadVer runs after ConfigID because it reads ioConfig, which
        /// exists only on the non-Wi-Fi path.
        /// </summary>
        public frmTSL(CIO io, bool ifOffline)
        {

            // The executing assembly's name and version become the first line of the About list.
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = asm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();

            this.canShutdown = false;

            InitializeComponent();
            try
            {
                gIO = io;
                this.OfflineFlag = ifOffline;
                this.activated = false;
    
           
                // Protocol changes are subscribed only when gIO.needShow is set; frmTSL_Closing
                // removes this handler unconditionally, which in C# does nothing if it was never
                // added.
                if (this.gIO.needShow)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                }

                // Config and exception events are hooked only for doModel, and frmTSL_Closing
                // unhooks them under the same condition.
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }

                // uiCtrl supplies the firmware value shown in the window title.
                uiCtrl = new FormUICtrl(gIO, this);
                // The log and summary controls are sized to their tab pages' designer sizes and
                // added as the pages' children.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
                this.ConfigID(this.gIO, this.OfflineFlag);
                this.InitCombinatior();
                this.LoadVer();
            }
            catch (System.Exception exp)
            {
                
            }
        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {

            }
        }

        /// <summary>
        /// Builds the nine editor rows on the code tab at run time. Each row has an enable
        /// checkbox, a code label, four state combos for DI 0 to 3 and an Update button. Controls
        /// are positioned from the designer's header labels and share one Top per row. Every combo
        /// and button carries its row number as a string in Tag, which the handlers parse back to
        /// find the row.
        /// </summary>
        private void InitCombinatior()
        {
            // Top of the first row; it grows by the checkbox height plus 5 pixels for each row.
            int tp = 30;

            for (int i = 0; i < 9; i++)
            {
                //**************************************************
                //Checkbox
                ckItem[i] = new CheckBox();
                tbDICode.Controls.Add(ckItem[i]);
                // Shows the global item number; lstPage_SelectedIndexChanged rewrites it as row
                // plus page*9.
                ckItem[i].Text = i.ToString();
                ckItem[i].Width = lbItemIndex.Width + 10;
                ckItem[i].Left = lbItemIndex.Left;
                ckItem[i].Top = tp;
                ckItem[i].Tag = i.ToString();
                this.ckItem[i].CheckStateChanged += new System.EventHandler(this.UpdateCombinatorialStatus);
                //**************************************************
                //Label
                lbCode[i] = new Label();
                tbDICode.Controls.Add(lbCode[i]);
                // Placeholder text until LoadPageCode writes the real cached code.
                lbCode[i].Text = "0xFFFF";
                lbCode[i].Size = lbInput0.Size;
                lbCode[i].Width = lbInput0.Width -20;
                lbCode[i].Left = lbCombinatorCode.Left + 8 + lbCombinatorCode.Width / 4;
                lbCode[i].Top = ckItem[i].Top;

                //**************************************************
                //Combox
                cboDI_0[i] = new ComboBox();
                tbDICode.Controls.Add(cboDI_0[i]);
                cboDI_0[i].Size = lbInput0.Size;
                cboDI_0[i].Left = lbInput0.Left;
                cboDI_0[i].Top = ckItem[i].Top;
                cboDI_0[i].Tag = i.ToString();
                // The item order matters: each option's index equals the 4-bit value packed into
                // the code (0 OFF, 1 ON, 2 Blinking), so SelectedIndex is shifted straight into
                // the code.
                cboDI_0[i].Items.Add("[0] OFF");
                cboDI_0[i].Items.Add("[1] ON");
                cboDI_0[i].Items.Add("[2] Blinking");
                this.cboDI_0[i].SelectedIndexChanged += new System.EventHandler(this.DI_0_CodeChanged);

                cboDI_1[i] = new ComboBox();
                tbDICode.Controls.Add(cboDI_1[i]);
                cboDI_1[i].Size = lbInput0.Size;
                cboDI_1[i].Left = lbInput1.Left;
                cboDI_1[i].Top = ckItem[i].Top;
                cboDI_1[i].Tag = i.ToString();
                cboDI_1[i].Items.Add("[0] OFF");
                cboDI_1[i].Items.Add("[1] ON");
                cboDI_1[i].Items.Add("[2] Blinking");
                this.cboDI_1[i].SelectedIndexChanged += new System.EventHandler(this.DI_1_CodeChanged);

                cboDI_2[i] = new ComboBox();
                tbDICode.Controls.Add(cboDI_2[i]);
                cboDI_2[i].Size = lbInput0.Size;
                cboDI_2[i].Left = lbInput2.Left;
                cboDI_2[i].Top = ckItem[i].Top;
                cboDI_2[i].Tag = i.ToString();
                cboDI_2[i].Items.Add("[0] OFF");
                cboDI_2[i].Items.Add("[1] ON");
                cboDI_2[i].Items.Add("[2] Blinking");
                this.cboDI_2[i].SelectedIndexChanged += new System.EventHandler(this.DI_2_CodeChanged);

                cboDI_3[i] = new ComboBox();
                tbDICode.Controls.Add(cboDI_3[i]);
                cboDI_3[i].Size = lbInput0.Size;
                cboDI_3[i].Left = lbInput3.Left;
                cboDI_3[i].Top = ckItem[i].Top;
                cboDI_3[i].Tag = i.ToString();
                cboDI_3[i].Items.Add("[0] OFF");
                cboDI_3[i].Items.Add("[1] ON");
                cboDI_3[i].Items.Add("[2] Blinking");
                this.cboDI_3[i].SelectedIndexChanged += new System.EventHandler(this.DI_3_CodeChanged);

                //**************************************************
                //buttom
                btnEn[i] = new Button();
                tbDICode.Controls.Add(btnEn[i]);
                btnEn[i].Size = lbInput0.Size;
                // The Update button sits at the right edge of the code header, just beyond the
                // code label column.
                btnEn[i].Left = lbCombinatorCode.Left + lbCombinatorCode.Width - 20;
                btnEn[i].Top = ckItem[i].Top;
                btnEn[i].Tag = i.ToString();
                btnEn[i].Height = lbInput0.Height +3;
                btnEn[i].Text = "Update";
                this.btnEn[i].Click += new System.EventHandler(this.UpdateCombinatorialCode);
                tp = tp + ckItem[i].Height +5;
            }

            // The page list is moved to the right of the first row's Update button, level with it.
            lstPage.Top = btnEn[0].Top;
            lstPage.Left = btnEn[0].Left + btnEn[0].Width + 10;

            // With a firmware value below 336, the previous-status and previous-time labels are
            // hidden. The previous-time caption text is then copied onto the current-time caption
            // label.
            if (Utility.ToFirmware(gIO.module.Firmware) < 336)
            {
                lbPreComb.Visible = false;
                lbPreCombStatus.Visible = false;
                lbPreCombT.Visible = false;
                lbPreCombTime.Visible = false;
                lbPreSec.Visible = false;

                lbCurCombT.Text = lbPreCombT.Text;
            }
        }

        /// <summary>
        /// Replaces bits 0 to 3 of the cached code with the DI 0 selection and refreshes that row's
        /// label. The module is not written until Update is pressed. For example, 0x1211 with
        /// Blinking (2) selected gives (0x1211 &amp; 0xFFF0) | 2 = 0x1212.
        /// </summary>
        private void DI_0_CodeChanged(object sender, EventArgs e)
        {
            // LoadPageCode sets SelectedIndex with activated false, so loading a page does not run
            // this edit.
            if (activated)
            {
                int mask = 0xFFF0;

                ComboBox child = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short pos = short.Parse(((ComboBox)sender).Tag.ToString());
                // Global index from the current page and the row in Tag; for example, page index
                // 1, row 3 gives 12.
                short index = (short)(page * 9 + pos);

                this.CombinatorialCode[index] = (ushort)((this.CombinatorialCode[index] & mask) | child.SelectedIndex);
                this.lbCode[pos].Text = "0x" + this.CombinatorialCode[index].ToString("X4");
            }
        }

        /// <summary>
        /// Same as DI 0 but for bits 4 to 7: SelectedIndex is shifted left 4. For example, 0x0000
        /// with ON gives 0x0010.
        /// </summary>
        private void DI_1_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                int mask = 0xFF0F;

                ComboBox child = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short pos = short.Parse(((ComboBox)sender).Tag.ToString());
                short index = (short)(page * 9 + pos);

                this.CombinatorialCode[index] = (ushort)((this.CombinatorialCode[index] & mask) | (child.SelectedIndex<<4));
                this.lbCode[pos].Text = "0x" + this.CombinatorialCode[index].ToString("X4");            }
        }

        /// <summary>
        /// Bits 8 to 11 hold DI 2. For example, 0x0012 with Blinking gives (0x0012 &amp; 0xF0FF) |
        /// 0x200 = 0x0212.
        /// </summary>
        private void DI_2_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                int mask = 0xF0FF;

                ComboBox child = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short pos = short.Parse(((ComboBox)sender).Tag.ToString());
                short index = (short)(page * 9 + pos);

                this.CombinatorialCode[index] = (ushort)((this.CombinatorialCode[index] & mask) | (child.SelectedIndex<<8));
                this.lbCode[pos].Text = "0x" + this.CombinatorialCode[index].ToString("X4");            }
        }

        /// <summary>
        /// Bits 12 to 15 hold DI 3. A disabled entry edits like any other: 0xFFFF with ON gives
        /// (0xFFFF &amp; 0x0FFF) | 0x1000 = 0x1FFF, and that is shown in the label.
        /// </summary>
        private void DI_3_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                int mask = (short)0x0FFF;

                ComboBox child = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short pos = short.Parse(((ComboBox)sender).Tag.ToString());
                short index = (short)(page * 9 + pos);

                this.CombinatorialCode[index] = (short)((this.CombinatorialCode[index] & mask) | (child.SelectedIndex << 12));
                this.lbCode[pos].Text = "0x" + this.CombinatorialCode[index].ToString("X4");
        }
        }
        private void UpdateCombinatorialStatus(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Writes one row's code to the module, reads it back and redraws the page. The code is
        /// rebuilt from the four combos, not from the cached value the edit handlers keep.
        /// </summary>
        private void UpdateCombinatorialCode(object sender, EventArgs e)
        {

            short page = (short)this.lstPage.SelectedIndex;
            short item = short.Parse(((Button)sender).Tag.ToString());

            short index = (short)(page * 9 + item);
            short ret = -1;

            // While waitFlag is true, tmrRefresh_Tick skips polling, so the write does not
            // interleave with a status read. The flag is cleared at the end whether or not
            // waitReady succeeds.
            Var.waitFlag = true;

            if (Var.waitReady())
            {
                ushort code = 0;
                CmdDebug debugCmd = null;

                // An unchecked row is always written as 0xFFFF, whatever the combos show.
                if (this.ckItem[item].Checked == false)
                {
                    code = (ushort)0xFFFF;
                }
                else
                {
                    // Packs DI 3 down to DI 0 into four nibbles. For example, DI3 ON, DI2 OFF, DI1
                    // Blinking, DI0 ON gives (1<<12)|(0<<8)|(2<<4)|1 = 0x1021.
                    code = (ushort)((cboDI_3[item].SelectedIndex << 12) | (cboDI_2[item].SelectedIndex << 8) | (cboDI_1[item].SelectedIndex << 4) | cboDI_0[item].SelectedIndex);
                }

                // The debug label includes the global index, for example SetCombinatorialCode_22.
                debugCmd = new CmdDebug("SetCombinatorialCode_" + index.ToString());
                ret = tSLProtocol.SetStackLight_CombinatorialCode(gIO, ref debugCmd, index, code);

                // A return of 0 is treated as success; on any other value the cache and page are
                // left as they were.
                if (ret == 0)
                {
                    //Update the combiatorial code.
                    debugCmd = new CmdDebug("GetCombinatorialCode_" + index.ToString());
                    // Reading the value back makes the cache hold what the module reports, not
                    // what was sent.
                    ret = tSLProtocol.GetStackLight_CombinatorialCode(gIO, ref debugCmd, index, ref code);

                    if (ret == 0)
                    {
                        this.CombinatorialCode[index] = code;
                        // Reloads all nine rows of the page from the module, not only the row just
                        // written, and redraws them.
                        this.LoadCombinatorialCode(page);
                    }
                }
            }

            Var.waitFlag = false;
        }
        #endregion


        /// <summary>
        /// Show I/O Module Communication_Config control
        /// </summary>
        /// <param name="io"></param>
        private void ConfigID(CIO io, bool ifOffline)
        {

            // Protocol 2 gets the Wi-Fi configuration control and every other value gets
            // ConfigCtrl, so only one of wifiCtrl and ioConfig is non-null. btnSetting_Click makes
            // the same test to choose which one to call.
            if (io.useProtocol == 2)
            {
                wifiCtrl = new wifiConfig(io, ifOffline);
                tbConfiguration.Controls.Add(wifiCtrl);
                wifiCtrl.LoadConfig();
            }
            else
            {
                ioConfig = new ConfigCtrl(io, ifOffline, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tbConfiguration.Controls.Add(ioConfig);
            }

            // Both flags stay false until the first Activated event, so handlers ignore changes
            // made while the form is built.
            activated = false;
            frmActivated = false;

            // auto-config module should disable set button
            if (gIO.module.autoConfig && !gIO.isOffline)
            {
                // When the module is auto-configured and online, the settings button is disabled.
                btnSetting.Enabled = false;
            }
        }

        #region General Event Function
        /// <summary>
        /// Show error messages via message box.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Messages are dropped unless the form is activated.
            if (activated)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Show messages onto IOTree node Event log and MessageBox
        /// </summary>
        /// <param name="grade">log level, if grade=0, show MessageBox</param>
        /// <param name="title">log title</param>
        public void OnConfigEvent(int grade, string title, string message)
        {

            // Routes a configuration event by grade, only while the form is activated; grades not
            // listed are ignored. Grades 0 and 4 go to the log and status bar, grade 0 also
            // refreshes the summary, and grade 2 closes the form. The other listed grades show a
            // message box with a fixed Var text or the event text, and log the event.
            if (activated)
            {
                switch (grade)
                {
                    case 0:	// not event, just show message
                    case 4:
                        // Titles containing any of these three phrases still reach the status bar
                        // but are kept out of the event log.
                        if (title.IndexOf("Analog Input Under Range") >= 0 ||
                            title.IndexOf("Analog Input Exceed Range") >= 0 ||
                            title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }

                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // DoEvents lets the status bar repaint when this runs in the middle of a
                        // long operation on the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                        break;

                    case 1:	// show MessageBox Error
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 2:	// communication conifg error, close program
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close, so no poll reads the module while
                        // frmTSL_Closing runs.
                        this.runFlag = false;
                        this.Close();
                        break;

                    case 3: // communication Config
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5: // Modbus
                        System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 6: // ZTAutoConnect 
                        System.Windows.Forms.MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    
                    case 7: // IniDetect 
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 8: // Hardware move ok
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 20:
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Fills the About list with name and version lines for this assembly, IOModule and
        /// Utility. A fourth line for the configuration control is added only on the ConfigCtrl
        /// path.
        /// </summary>
        private void LoadVer()
        {
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            if (ioConfig != null)
                this.lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);

        }

        /// <summary>
        /// Update (Write) Hardware Configuration
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Writes the module configuration through whichever control ConfigID created, using
            // the same protocol test.
            short ret = 0;

             Var.waitFlag = true;
                
                if (Var.waitReady())
                {
                    if (gIO.useProtocol == 2)
                    {
                        ret = wifiCtrl.UpdateWiFiConfig();
                    }
                    else
                    {
                        // The byte value 64 is passed through to UpdateModuleConfig unchanged.
                        ret = ioConfig.UpdateModuleConfig(ref this.gIO, (byte)64);
                    }

                    // A nonzero result closes the window; waitFlag is cleared first because Close
                    // runs frmTSL_Closing straight away.
                    if (ret != 0)
                    {
                        Var.waitFlag = false;                   //for bad configuration, allow access
                        this.runFlag = false;
                        this.Close();
                        
                    }
                }

                Var.waitFlag = false;
            }
        
        /// <summary>
        /// Clearing runFlag first stops RunMonitor from reading the module while the form closes.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Refreshes the form from the current I/O state. For remote I/O the title is rebuilt from
        /// uiCtrl. On the ConfigCtrl path the control's settings are copied back into gIO, and then
        /// the summary is recalculated.
        /// </summary>
        public void UIRefresh()
        {

             byte comport = 0;       // com port Value of CIO
             byte speed = 0;		// com port speed value of CIO
            if( gIO.isRemote )
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",uiCtrl.Firmware) +  "] [Offline Configuration]";


           

            // 1. load new config from ioConfig
            if (ioConfig != null)
                ioConfig.GetConfig(ref this.gIO, ref comport, ref speed);
            //Load Summerize values
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Write configuration into Offline command file if I/O is offline
        /// </summary>
        public void SaveOffCmd()
        {
            // Only for protocol values below 1, this writes the offline command list to an .ini
            // file. The file is named from Utility.ToIOParameter and stored under
            // Document.searchResultPath. It holds a [SYSTEM] header, then a [COMMENTS] section
            // with the fixed comment lines, a TOTAL count in hex and one title=command line per
            // command. For example, 26 commands give TOTAL=1A.
            if (gIO.useProtocol < 1)
            {
                string logPath = Document.searchResultPath;
                string logFile = Utility.ToIOParameter(gIO) + ".ini";

                Log any = new Log(logPath, logFile);
                any.OpenOverwrite("[SYSTEM]");

                List<string> deviceSection = new List<string>();
                deviceSection.Add("[COMMENTS]");
                foreach (var line in OffLineIO.INIComment)
                {
                    deviceSection.Add(line);
                }
                deviceSection.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int index = 0;
                // Titles pair with commands by position, so offlineTitleList must have at least as
                // many entries as offlineCmdList.
                foreach (var line in gIO.offlineCmdList)
                {
                    deviceSection.Add(string.Format("{0}={1}", gIO.offlineTitleList[index], line));
                    index++;
                }
                any.Overwrite(deviceSection);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        #region UI Forms Event

        /// <summary>
        /// Lays out the window, records and then translates the control captions, sets the title
        /// and loads page 0 of the codes. When doModel is set, it starts the refresh timer.
        /// </summary>
        private void frmTSL_Load(object sender, EventArgs e)
        {

            // The About tab is taken off the tab control, although LoadVer still fills its list.
            tabDIO.Controls.Remove(tbAbout);
            lstPage.SelectedIndex = 0;
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    // For remote I/O the settings button moves from the configuration tab onto the
                    // form next to Exit, and an iniComment control is placed to its right.
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // Otherwise the button sits at the bottom right of the configuration tab with
                    // a 30-pixel margin; the ru87K case below uses the same placement.
                    btnSetting.Location = new System.Drawing.Point(
                        tbConfiguration.Width - btnSetting.Width - 30,
                        tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new System.Drawing.Point(
                    tbConfiguration.Width - btnSetting.Width - 30,
                    tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            btnSetting.Height = this.btnExit.Height;


            // The form size comes from the Exit button, the status bar and the configuration tab,
            // not from the designer ClientSize.
            this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height + 35;
            this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;

            // GetUIText must run before LoadUIText so the original captions are recorded by
            // control name. They are saved once as the English set, with gIO.LangSaved stopping
            // repeat saves, before any translation replaces them.
            GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            LoadUIText();

            // Remote I/O shows the firmware and an offline tag, local offline I/O shows only the
            // offline tag, and online I/O shows the firmware.
            if (gIO.isRemote)
                this.Text = gIO.module.Aliases + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else
            {
                if (gIO.isOffline && !gIO.isRemote)
                    this.Text = gIO.module.Aliases + " [Offline Configuration]";
                else
                    this.Text = gIO.module.Aliases + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }

            // Page 0 is already selected at this point, so no page-change event fires and the
            // codes are loaded directly.
            this.lstPage.SelectedIndex = 0;
            // LoadCombinatorialCode ends in LoadPageCode, which sets activated to true, so the
            // edit handlers are live from here on.
            this.LoadCombinatorialCode(0);
            this.summary.UpdateSummarize();
            if (gIO.doModel)
            {
                // 2000 ms is only the first interval; each tick then resets it from the measured
                // poll time.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }


        /// <summary>
        /// Applies the configured font to each top-level control and replaces captions with
        /// translations. A control's trimmed text is looked up in gIO.uiName and replaced by the
        /// uiValue entry at the same position, with the first match used. The two lists must
        /// therefore stay parallel. Combos, text boxes, numeric spinners and list boxes keep their
        /// text. A replaced Label, Button or CheckBox gets a fixed height so the new text fits.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();

            FontStyle fStype = FontStyle.Regular;
            float fSize = 10;
            int index = 0;
            Document.LoadUIText(ref gIO);

            try
            {
                foreach (Control tmp in this.Controls)
                {
                    // Var.fontStype 0 means regular and anything else bold; Var.fontType 0 means
                    // Arial and anything else Tahoma. Child controls that do not set their own
                    // font take their parent's font.
                    if (Var.fontStype == 0) fStype = FontStyle.Regular; else fStype = FontStyle.Bold;
                    fSize = Var.fontSize;
                
                    if (Var.fontType == 0) tmp.Font = new Font("Arial", fSize, fStype);
                    else tmp.Font = new Font("Tahoma", fSize, fStype);

                    // Top-level combos get the font but their text is never replaced.
                    if (tmp is ComboBox) //combobox control can trigger by error, so skip.
                    {

                    }
                    else if (tmp is Panel)
                    {
                        Panel adv = (Panel)tmp;
                        foreach (Control obj in adv.Controls)
                        {
                            if (obj is ComboBox)
                            {
                                continue;
                            }
                            else if ((obj is TextBox) ||
                                (obj is NumericUpDown) || (obj is ListBox))
                            {
                                continue;
                            }
                            // index counts the position in uiName, so it must restart at 0 for
                            // each control before the search.
                            index = 0;
                            foreach (string txt in gIO.uiName)
                            {
                                if (obj.Text.Trim() == txt)
                                {
                                    obj.Text = gIO.uiValue[index];
                                    if (obj is Label)
                                    {
                                        obj.Height = 20;
                                    }
                                    else if (obj is Button)
                                    {
                                        obj.Height = 26;
                                    }
                                    else if (obj is CheckBox)
                                    {
                                        obj.Height = 25;
                                    }
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                    #region SubPanel
                    else if (tmp is TabControl)
                    {
                        // For tab controls the page captions are translated first, then each
                        // page's children. The walk goes into panels, panels inside panels and tab
                        // controls nested inside pages.
                        TabControl adv = (TabControl)tmp;
                        for (int pages = 0; pages < adv.TabPages.Count; pages++)
                        {
                            index = 0;
                            foreach (string txt in gIO.uiName)
                            {
                                if (adv.TabPages[pages].Text.Trim() == txt)
                                {
                                    adv.TabPages[pages].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }

                            foreach (Control comp in adv.TabPages[pages].Controls)
                            {
                                if (comp is ComboBox) //combobox control can trigger by error, so skip.
                                {
                                    continue;
                                }
                                else if ((comp is TextBox) ||
                                        (comp is NumericUpDown) ||(comp is ListBox))
                                {
                                    continue;
                                }

                                if (comp is Panel)
                                {
                                    Panel con = (Panel)comp;
                                    foreach (Control obj in con.Controls)
                                    {

                                        if (obj is ComboBox) 
                                        {
                                            continue;
                                        }
                                        else if ((obj is TextBox) ||
                                            (obj is NumericUpDown) || (obj is ListBox))
                                        {
                                            continue;
                                        }

                                        // A panel inside a panel is walked one more level; its own
                                        // text is not looked up.
                                        if (obj is Panel)
                                        {
                                            Panel innerPanel = (Panel)obj;
                                            foreach (Control driven in innerPanel.Controls)
                                            {
                                                if (driven is ComboBox) 
                                                {
                                                    continue;
                                                }
                                                else if ((driven is TextBox) ||
                                                    (driven is NumericUpDown) || (driven is ListBox))
                                                {
                                                    continue;
                                                }
                                                index = 0;
                                                foreach (string txt in gIO.uiName)
                                                {
                                                    if (driven.Text.Trim() == txt)
                                                    {
                                                        driven.Text = gIO.uiValue[index];
                                                        if (driven is Label)
                                                        {
                                                            driven.Height = 20;
                                                        }
                                                        else if (driven is Button)
                                                        {
                                                            driven.Height = 26;
                                                        }
                                                        else if (driven is CheckBox)
                                                        {
                                                            driven.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    index++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            index = 0;
                                            foreach (string txt in gIO.uiName)
                                            {
                                                if (obj.Text.Trim() == txt)
                                                {
                                                    obj.Text = gIO.uiValue[index];
                                                    if (obj is Label)
                                                    {
                                                        obj.Height = 20;
                                                    }
                                                    else if (obj is Button)
                                                    {
                                                        obj.Height = 26;
                                                    }
                                                    else if (obj is CheckBox)
                                                    {
                                                        obj.Height = 25;
                                                    }
                                                    break;
                                                }
                                                index++;
                                            }
                                        }
                                    }
                                }
                                else if (comp is TabControl)
                                {
                                    // A tab control inside a tab page gets the same treatment:
                                    // captions first, then children, with panels walked one level.
                                    TabControl innerTab = (TabControl)comp;
                                    for (int pagex = 0; pagex < innerTab.TabPages.Count; pagex++)
                                    {
                                        index = 0;
                                        foreach (string txt in gIO.uiName)
                                        {
                                            if (innerTab.TabPages[pagex].Text.Trim() == txt)
                                            {
                                                innerTab.TabPages[pagex].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }

                                        foreach (Control obj in innerTab.TabPages[pagex].Controls)
                                        {

                                            if (obj is ComboBox)
                                            {
                                                continue;
                                            }
                                            else if ((obj is TextBox) ||
                                                (obj is NumericUpDown) || (obj is ListBox))
                                            {
                                                continue;
                                            }
                                            if (obj is Panel)
                                            {
                                                Panel con = (Panel)obj;
                                                foreach (Control driven in con.Controls)
                                                {
                                                    if (driven is ComboBox) 
                                                    {
                                                        continue;
                                                    }
                                                    else if ((driven is TextBox) ||
                                                        (driven is NumericUpDown) || (driven is ListBox))
                                                    {
                                                        continue;
                                                    }
                                                    index = 0;
                                                    foreach (string txt in gIO.uiName)
                                                    {
                                                        if (driven.Text.Trim() == txt)
                                                        {
                                                            driven.Text = gIO.uiValue[index];
                                                            if (driven is Label)
                                                            {
                                                                driven.Height = 20;
                                                            }
                                                            else if (driven is Button)
                                                            {
                                                                driven.Height = 26;
                                                            }
                                                            else if (driven is CheckBox)
                                                            {
                                                                driven.Height = 26;
                                                            }
                                                            break;
                                                        }
                                                        index++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                index = 0;
                                                foreach (string txt in gIO.uiName)
                                                {
                                                    if (obj.Text.Trim() == txt)
                                                    {
                                                        obj.Text = gIO.uiValue[index];
                                                        if (obj is Label)
                                                        {
                                                            obj.Height = 20;
                                                        }
                                                        else if (obj is Button)
                                                        {
                                                            obj.Height = 26;
                                                        }
                                                        else if (obj is CheckBox)
                                                        {
                                                            obj.Height = 25;
                                                        }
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
                                    // A plain child such as a label is translated directly. For
                                    // example, if uiName holds "Exit" at position 3, the control
                                    // gets uiValue[3] and, if it is a Button, a height of 26.
                                    index = 0;
                                    foreach (string txt in gIO.uiName)
                                    {
                                        if (comp.Text.Trim() == txt)
                                        {
                                            comp.Text = gIO.uiValue[index];
                                            if (comp is Label)
                                            {
                                                comp.Height = 20;
                                            }
                                            else if (comp is Button)
                                            {
                                                comp.Height = 26;
                                            }
                                            else if (comp is CheckBox)
                                            {
                                                comp.Height = 25;
                                            }
                                            break; ;
                                        }
                                        index++;

                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    else
                    {
                        // Top-level list boxes are skipped; others, such as the Exit button and
                        // the status bar, are translated here.
                        if(tmp is ListBox)
                        {
                            continue;
                        }
                        else
                        {
                            index = 0;
                            foreach (string txt in gIO.uiName)
                            {
                                if (tmp.Text.Trim() == txt)
                                {
                                    tmp.Text = gIO.uiValue[index];
                                    if (tmp is Label)
                                    {
                                        tmp.Height = 20;
                                    }
                                    else if (tmp is Button)
                                    {
                                        tmp.Height = 26;
                                    }
                                    else if (tmp is CheckBox)
                                    {
                                        tmp.Height = 25;
                                    }
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Any failure stops the walk part way and is reported through EventCenter.Raise
                // with a context label.
                EventCenter.Raise(exp.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Makes the same control walk as LoadUIText but records name and trimmed text pairs in gIO
        /// through Document.AddUITextToIO; controls whose trimmed text is empty are skipped. Tab
        /// page captions are recorded even when empty. The skipped control types match the
        /// translation walk, so what is recorded is what can later be replaced.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string value = string.Empty;
            string title = string.Empty;

            try
            {
                foreach (Control tmp in this.Controls)
                {
                    if (tmp is ComboBox) //combobox control only test item and values are the same, so skip.
                    {
                        continue;
                    }
                    else if (tmp is TextBox) 
                    {
                        continue;
                    }
                    else if (tmp is Panel)
                    {
                        foreach (Control sub in tmp.Controls)
                        {
                            name = sub.Name.Trim();
                            value = sub.Text.Trim();

                            if ((value != "") && (value != null))
                            {
                                Document.AddUITextToIO(name, value, gIO);
                            }
                        }
                    }
                    #region SubPanel
                    else if (tmp is TabControl)
                    {
                        TabControl adv = (TabControl)tmp;
                        for (int pages = 0; pages < adv.TabPages.Count; pages++)
                        {
                            // Tab pages are recorded by their designer Name, for example tbDICode
                            // with its caption.
                            name = adv.TabPages[pages].Name.Trim();
                            value = adv.TabPages[pages].Text.Trim();
                            Document.AddUITextToIO(name, value, gIO);
                            
                            foreach (Control comp in adv.TabPages[pages].Controls)
                            {
                                if (comp is ComboBox) //combobox control only test item and values are the same, so skip.
                                {
                                    continue;
                                }
                                else if ((comp is TextBox) ||
                                    (comp is NumericUpDown) || (comp is ListBox))
                                {
                                    continue;
                                }

                                if (comp is Panel)
                                {
                                    Panel con = (Panel)comp;
                                    foreach (Control obj in con.Controls)
                                    {
                                        name = obj.Name.Trim();
                                        value = obj.Text.Trim();

                                        if ((value != "") && (value != null))
                                        {
                                            Document.AddUITextToIO(name, value, gIO);
                                        }

                                    }
                                }
                                else if (comp is TabControl)
                                {
                                    TabControl innerTab = (TabControl)comp;
                                    for (int pagex = 0; pagex < innerTab.TabPages.Count; pagex++)
                                    {
                                        name = innerTab.TabPages[pagex].Name.Trim();
                                        value = innerTab.TabPages[pagex].Text.Trim();
                                        Document.AddUITextToIO(name, value, gIO);

                                        foreach (Control obj in innerTab.TabPages[pagex].Controls)
                                        {


                                            if (obj is ComboBox) //combobox control only test item and values are the same, so skip.
                                            {
                                                continue;
                                            }
                                            else if ((obj is TextBox) ||
                                                (obj is NumericUpDown) || (obj is ListBox))
                                            {
                                                continue;
                                            }
                                            if (obj is Panel)
                                            {
                                                Panel con = (Panel)obj;
                                                foreach (Control driven in con.Controls)
                                                {

                                                    name = driven.Name.Trim();
                                                    value = driven.Text.Trim();
                                                    if ((value != "") && (value != null))
                                                    {
                                                        Document.AddUITextToIO(name, value, gIO);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                name = obj.Name.Trim();
                                                value = obj.Text.Trim();

                                                if ((value != "") && (value != null))
                                                {
                                                    Document.AddUITextToIO(name, value, gIO);
                                                }

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    name = comp.Name.Trim();
                                    value = comp.Text.Trim();

                                    if ((value != "") && (value != null))
                                    {
                                        Document.AddUITextToIO(name, value, gIO);
                                    }

                                }


                            }
                        }
                    }
                    #endregion
                    else
                    {
                        if (tmp is ListBox)
                        {
                            continue;
                        }
                        name = tmp.Name.Trim();
                        value = tmp.Text.Trim();

                        if ((value != "") && (value != null))
                        {
                            Document.AddUITextToIO(name, value, gIO);
                        }
                    }//end if-else(tmp is Panel)
                }//end foreach
            }
            catch (System.Exception exp)
            {
                EventCenter.Raise(exp.Message, "Exception at SaveUILanguage");
            }
        }

        #endregion

        /// <summary>
        /// Switches the code editor to another page, relabels the nine checkboxes with global item
        /// numbers and reloads that page's codes from the module. For example, index 2 makes rows
        /// read 18 to 26. Nothing happens while activated is false, such as during load.
        /// </summary>
        private void lstPage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int page;
            int item;

            if (activated)
            {
                // The page reload sends nine module reads, so polling is held off with waitFlag
                // until they finish.
                Var.waitFlag = true;
               
                if (Var.waitReady())
                {
                    page = this.lstPage.SelectedIndex;

                    for (item = 0; item < 9; item++)
                    {
                        this.ckItem[item].Text = (item + page * 9).ToString();
                    }

                    LoadCombinatorialCode(page);
                }

                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads the nine codes of a page from the module into the cache at 9*page+item, then
        /// redraws the rows. A read that does not return 0 leaves that entry as it was, which is 0
        /// if it was never read.
        /// </summary>
        private void LoadCombinatorialCode(int page)
        {
            

            short ret = -1;
            ushort code = 0;

            for (int item = 0; item < 9; item++)
            {
                CmdDebug debugCmd = new CmdDebug("GetCombinatorialCode_" + (9 * page + item).ToString());
                ret = tSLProtocol.GetStackLight_CombinatorialCode(gIO, ref debugCmd, (short)(9 * page + item), ref code);

                if (ret == 0)
                {
                    this.CombinatorialCode[(9 * page + item)] = code & 0xFFFF;
                }
            }

            LoadPageCode(page);
        }

        /// <summary>
        /// Redraws the nine rows from the cache with activated cleared, so setting Checked and
        /// SelectedIndex does not fire the edit handlers. 0xFFFF means disabled: the row is
        /// unchecked and every combo shows OFF. Otherwise each nibble chooses its combo: F shows
        /// OFF, 0 to 2 select that option, and 3 to E show OFF with the combo disabled. For
        /// example, 0x1F20 gives DI0 OFF, DI1 Blinking, DI2 OFF and DI3 ON.
        /// </summary>
        private void LoadPageCode(int page)
        {
            

            int code = 0;
            int value = 0;

            activated = false;

            for (int item = 0; item < 9; item++)
            {

                this.lbCode[item].Text = "0x" + this.CombinatorialCode[page * 9 + item].ToString("X4");

                if (CombinatorialCode[page * 9 + item] == 0xFFFF)
                {
                    ckItem[item].Checked = false;

                    cboDI_0[item].SelectedIndex = 0; // 0: OFF, 1: ON, 2: Blinking
                    cboDI_1[item].SelectedIndex = 0;
                    cboDI_2[item].SelectedIndex = 0;
                    cboDI_3[item].SelectedIndex = 0;
                }
                else
                {
                    ckItem[item].Checked = true;

                    code = this.CombinatorialCode[page * 9 + item];

                    value = code & 0x000F;
                    if (value == 0x000F)
                    {
                        cboDI_0[item].SelectedIndex = 0;
                    }
                    else
                    {
                        if (value <= 2)
                            cboDI_0[item].SelectedIndex = value;
                        else
                        {
                            cboDI_0[item].SelectedIndex = 0;
                            cboDI_0[item].Enabled = false;
                        }
                    }

                    value = (code >> 4) & 0x000F;
                    if (value == 0x000F)
                    {
                        cboDI_1[item].SelectedIndex = 0;
                    }
                    else
                    {
                        if (value <= 2)
                            cboDI_1[item].SelectedIndex = value;
                        else
                        {
                            cboDI_1[item].SelectedIndex = 0;
                            cboDI_1[item].Enabled = false;
                        }
                    }

                    value = (code >> 8) & 0x000F;
                    if (value == 0x000F)
                    {
                        cboDI_2[item].SelectedIndex = 0;
                    }
                    else
                    {
                        if (value <= 2)
                            cboDI_2[item].SelectedIndex = value;
                        else
                        {
                            cboDI_2[item].SelectedIndex = 0;
                            cboDI_2[item].Enabled = false;
                        }
                    }

                    value = (code >> 12) & 0x000F;
                    if (value == 0x000F)
                    {
                        cboDI_3[item].SelectedIndex = 0;
                    }
                    else
                    {
                        if (value <= 2)
                            cboDI_3[item].SelectedIndex = value;
                        else
                        {
                            cboDI_3[item].SelectedIndex = 0;
                            cboDI_3[item].Enabled = false;
                        }
                    }

                }
            }
            // Setting activated here also turns the handlers on for the rest of the session after
            // the first page load.
            activated = true;
        }

        private void RunModel()
        {
            Label[] standardTB = new Label[] { lbDI0, lbDI1, lbDI2, lbDI3, lbCurCombStatus, lbCurCombTime };
            Label[] curentSecTB = new Label[] { lbDI0, lbDI1, lbDI2, lbDI3, lbCurCombStatus, lbPreCombStatus };
            String[] opt = new string[]{"OFF","ON","Blinking"};

            CmdDebug debugCmd = null;
            short ret = -1;
            float value = 0;
            short code = 0;
            uint combTime = 0;
            int step = 0;


            if (runFlag)
            {
                try
                {
                    if (Utility.ToFirmware(gIO.module.Firmware) >= 336)
                    {
                        for (short bits = 0; bits < 6; bits++)
                        {
                            debugCmd = new CmdDebug("StackLight_" + bits.ToString());
                            step = bits;
                            //ST-500G only 1 AI Chanel(2)
                            ret = AIProtocol.ReadAI(gIO, ref debugCmd, bits, 2, 0, ref value, ref code);

                            if (ret == 0)
                            {
                                switch (bits)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                        curentSecTB[bits].Text = opt[code];
                                        break;
                                    case 4:
                                    case 5:
                                        ushort c = (ushort)(code & 0xFFFF);
                                        curentSecTB[bits].Text = "0x" + c.ToString("X4");
                                        break;
                                }
                            }
                        }

                        step = 21;
                        debugCmd = new CmdDebug("CombinatorialTime");
                        tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 0, ref combTime);
                        this.lbCurCombTime.Text = combTime.ToString();

                        step = 22;
                        debugCmd = new CmdDebug("PreCombinatorialTime");
                        tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 1, ref combTime);
                        this.lbPreCombTime.Text = combTime.ToString();
                    }
                    else
                    {
                        for (short bits = 0; bits < 6; bits++)
                        {
                            step = 30 + bits;
                            debugCmd = new CmdDebug("StackLight_" + bits.ToString());
                            //ST-500G only 1 AI Chanel(2)
                            ret = AIProtocol.ReadAI(gIO, ref debugCmd, bits, 2, 0, ref value, ref code);

                            if (ret == 0)
                            {
                                switch (bits)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:

                                        standardTB[bits].Text = opt[code];
                                        break;
                                    case 4:
                                        ushort c = (ushort)(code & 0xFFFF);
                                        standardTB[bits].Text = "0x" + c.ToString("X4");
                                        break;
                                    case 5:
                                        standardTB[bits].Text = code.ToString();
                                        break;
                                }
                            }

                            debugCmd = new CmdDebug("CombinatorialTime");
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 0, ref combTime);
                            this.lbCurCombTime.Text = combTime.ToString();
                        }

                        step = 40;

                        debugCmd = new CmdDebug("ReadDO");
                        uint status = 0;
                        byte[] data = new byte[1];
                        ret = DIOProtocol.ReadDO(gIO, ref debugCmd, ref status, data);
                        if (ret == 0)
                        {
                            activated = false;

                            if (status == 0)
                                this.ckDO.Checked = false;
                            else
                                this.ckDO.Checked = true;

                            activated = true;
                        }
                    }
                    System.Threading.Thread.Sleep(5);
                     System.Windows.Forms.Application.DoEvents();
                }
                catch (System.Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                }
     
            }
        }
        /// <summary>
        /// entrance of monitoring function
        /// </summary>
        /// <returns>one loop total time for monitoring</returns>
        public uint RunMonitor()
        {
            // Each array maps read number 0 to 5 to a label. Reads 0 to 3 are the four light
            // states. On newer firmware reads 4 and 5 are the current and previous combinatorial
            // codes; on older firmware read 5 goes to the current-time label.
            Label[] standardTB = new Label[] { lbDI0, lbDI1, lbDI2, lbDI3, lbCurCombStatus, lbCurCombTime };
            Label[] curentSecTB = new Label[] { lbDI0, lbDI1, lbDI2, lbDI3, lbCurCombStatus, lbPreCombStatus };
            String[] opt = new string[]{"OFF","ON","Blinking"};

            CmdDebug debugCmd = null;
            short ret = -1;
            float value = 0;
            short code = 0;
            uint combTime = 0;
            int step = 0;


            // gIO.updateFinished stays false during the poll; frmTSL_Closing and timer1_Tick wait
            // for it before shutting down.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;

            try
            {
                if (runFlag)
                {

                    // For a firmware value of 336 or above, six reads fill the status labels and
                    // two time reads fill both time labels. The time reads' results are not
                    // checked, so a failed read shows the last combTime held by this call, which
                    // starts at 0.
                    if (Utility.ToFirmware(gIO.module.Firmware) >= 336)
                    {
                        for (short bits = 0; bits < 6; bits++)
                        {
                            debugCmd = new CmdDebug("StackLight_" + bits.ToString());
                            step = bits;
                            //ST-500G only 1 AI Chanel(2)
                            ret = AIProtocol.ReadAI(gIO, ref debugCmd, bits, 2, 0, ref value, ref code);

                            if (ret == 0)
                            {
                                switch (bits)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                        // The read's code selects the caption; 0, 1 and 2 index
                                        // OFF, ON and Blinking.
                                        curentSecTB[bits].Text = opt[code];
                                        break;
                                    case 4:
                                    case 5:
                                        // code is a short, so masking and casting to ushort shows
                                        // its 16-bit pattern; for example, -1 appears as 0xFFFF.
                                        ushort c = (ushort)(code & 0xFFFF);
                                        curentSecTB[bits].Text = "0x" + c.ToString("X4");
                                        break;
                                }
                            }
                        }

                        step = 21;
                        debugCmd = new CmdDebug("CombinatorialTime");
                        tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 0, ref combTime);
                        this.lbCurCombTime.Text = combTime.ToString();

                        step = 22;
                        debugCmd = new CmdDebug("PreCombinatorialTime");
                        tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 1, ref combTime);
                        this.lbPreCombTime.Text = combTime.ToString();
                    }
                    else
                    {
                        for (short bits = 0; bits < 6; bits++)
                        {
                            // The step value tells the status-bar error which read failed: 0 to 5
                            // and 21 to 22 on newer firmware, 30 to 35 and 40 on older.
                            step = 30 + bits;
                            debugCmd = new CmdDebug("StackLight_" + bits.ToString());
                            //ST-500G only 1 AI Chanel(2)
                            ret = AIProtocol.ReadAI(gIO, ref debugCmd, bits, 2, 0, ref value, ref code);

                            if (ret == 0)
                            {
                                switch (bits)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:

                                        standardTB[bits].Text = opt[code];
                                        break;
                                    case 4:
                                        ushort c = (ushort)(code & 0xFFFF);
                                        standardTB[bits].Text = "0x" + c.ToString("X4");
                                        break;
                                    case 5:
                                        // On older firmware read 5 is shown as a plain decimal
                                        // number.
                                        standardTB[bits].Text = code.ToString();
                                        break;
                                }
                            }

                            debugCmd = new CmdDebug("CombinatorialTime");
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debugCmd, 0, ref combTime);
                            this.lbCurCombTime.Text = combTime.ToString();
                        }

                        // Reading the DO state sets ckDO with activated cleared, so
                        // ckDO_CheckStateChanged does not write the same value back to the module.
                        step = 40;

                        debugCmd = new CmdDebug("ReadDO");
                        uint status = 0;
                        byte[] data = new byte[1];
                        ret = DIOProtocol.ReadDO(gIO, ref debugCmd, ref status, data);
                        if (ret == 0)
                        {
                            activated = false;

                            if (status == 0)
                                this.ckDO.Checked = false;
                            else
                                this.ckDO.Checked = true;

                            activated = true;
                        }
                    }
                    // A 5 ms pause is included in the measured loop time.
                    System.Threading.Thread.Sleep(5);

                    // tmrRefresh_Tick uses this loop time to set its next interval.
                    gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                    gIO.updateFinished = true;
                }
                else
                {
                    //there is something wrong in updateThread, exit the update thread and show message.
                    gIO.updateFinished = true;
                }
            }
            catch (System.Exception e)
            {
                // On an exception the step number and message go to the status bar.
                // gIO.updateFinished is not set back to true on this path.
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
            }

            // The return value is the elapsed ticks since the start, including when runFlag is
            // false or a read threw.
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Writes the checkbox state to output bit 0 as 1 or 0, only for user changes while
        /// activated, and only when waitReady allows.
        /// </summary>
        private void ckDO_CheckStateChanged(object sender, EventArgs e)
        {
            CmdDebug debugCmd = null;

            if (activated)
            {
                Var.waitFlag = true;
               
                if (Var.waitReady())
                {
                    debugCmd = new CmdDebug("WriteDOBit");

                    if (this.ckDO.Checked)
                        DIOProtocol.WriteDOBit(gIO, ref debugCmd, 0, 1);
                    else
                        DIOProtocol.WriteDOBit(gIO, ref debugCmd, 0, 0);
                }

                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Restores and activates the window. gotFocus is set once this has been called five times,
        /// once the mouse has moved over the form, or once a tab change has set Var.ui_activated.
        /// That flag is cleared here when it is used.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }

  
            this.Activate();
            this.Focus();

            updateCount ++;

            //if more tha 5 times, we think program is run so slow or somehow can not get focus
            if ((updateCount >= 5) || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
         }

        /// <summary>
        /// On the first activation only, this raises the activate event, turns on the handlers and
        /// polling, and runs one poll straight away so the status labels fill before the refresh
        /// timer's first tick.
        /// </summary>
        private void frmTSL_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Enabled only by frmTSL_Closing when a poll was still running. On each tick it checks
        /// whether the poll has finished. Once it has, it sets the quit flags, saves the protocol
        /// pools in debug mode (Modbus for protocol 1 and above, DCON below 1), marks the form as
        /// able to shut down and turns itself off.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                this.runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                this.activated = false;
                this.updateFinished = true;
                this.canShutdown = true;
                this.timer1.Enabled = false;
                
            }
        }

        private void frmTSL_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Polling and the refresh timer stop first. The 100 ms sleep gives a running
            // RunMonitor time to finish before updateFinished is checked.
            this.runFlag = false;
            this.tmrRefresh.Enabled = false;
            this.gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            // If the last poll has finished, the event handlers added in the constructor are
            // removed now. Otherwise timer1 waits for the poll to finish, and the close itself is
            // not cancelled.
            if (gIO.updateFinished)
            {

                gIO.quit = true;
                this.runFlag = false;
                this.activated = false;
                this.updateFinished = true;
                this.canShutdown = true;

                EventCenter.ProtocolChangedEvent -= this.OnProtocolChanged;
                if (this.gIO.doModel)
                {
                    EventCenter.doConfigEvent -= this.OnConfigEvent;
                    EventCenter.ExceptionEvent -= this.OnExceptionMessage;
                }
            }
            else
                this.timer1.Enabled = true;
        }

        #region Tool bar
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            this.summary.UpdateSummarize();
        }
        
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        #endregion

        private void frmTSL_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement counts as user input for UI_Activated's focus test.
            keyPressed = true;
        }
    
        private void tabDIO_SelectedIndexChanged(object sender, EventArgs e)
        {
                // Switching tabs sets the shared flag that UI_Activated reads and clears.
                Var.ui_activated = true;
        }

        /// <summary>
        /// Polls the module on each tick unless a button or page handler holds waitFlag, or
        /// gIO.stopUpdate is set. The next interval becomes the measured loop time plus 100. For
        /// example, a 350-tick poll sets a 450 ms interval, so the timer never fires faster than a
        /// poll can finish.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;

                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
     }//end frmTSL class
}//end LANNOTRA
