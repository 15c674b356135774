/*
 * Hosts the analog-output panel for one module reached through the shared CIO object gIO, and
 * shuts it down in step with gIO's update cycle. The constructor stores gIO and the offline flag
 * and builds the controls. ConfigID then picks the allowed channel type codes from the module's
 * type and ID and places an AOCtrl on the first tab. On Load the form fills the About list, runs
 * one monitor pass, records and then translates control texts, and builds the Summary lists.
 * RunMonitor calls UpdateAO only after the first Activated event has set runFlag. Closing and
 * timer1 set the quit and shutdown flags only once gIO.updateFinished is true.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms ;
using System.Drawing;
using System.Collections.Generic ;


namespace LANNOTRA
{
	public class frmRemote8K24 : System.Windows.Forms.Form
	{
        //----------------------------------------------------------

    #region Global Variables

        public CIO gIO ;
        /// <summary>
        /// Tick count taken at the start of each RunMonitor pass; the loop time and the return
        /// value are both measured from it.
        /// </summary>
        private double startLoopTime ;
        /// <summary>
        /// Set true only by the closing paths and timer1, and only after gIO.updateFinished was
        /// seen true.
        /// </summary>
        public bool canShutdown = false ;
        /// <summary>
        /// Becomes true on the third UI_Activated call and is never cleared in this form.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// This form's own flag, set true on shutdown; it is distinct from gIO.updateFinished,
        /// which RunMonitor toggles around each pass.
        /// </summary>
        public bool updateFinished = true;

        /// <summary>
        /// Filled in the constructor from the executing assembly and shown in the About list by
        /// LoadVer.
        /// </summary>
        public string assemName = String.Empty ;
        public string assemVer = String.Empty ;

        /// <summary>
        /// Created by ConfigID; LoadVer, RunMonitor and UIRefresh all dereference it, so ConfigID
        /// has to run before any of them.
        /// </summary>
        private AOCtrl ao ;

        private bool OfflineFlag = false ;
        private bool frmActivated = false ;
        /// <summary>
        /// Gates OnExceptionMessage and OnConfigEvent, which drop calls while it is false. The
        /// first Activated event sets it and the shutdown paths clear it.
        /// </summary>
        private bool activated = false ;
        /// <summary>
        /// RunMonitor calls UpdateAO only while this is true. The first activation sets it; Exit,
        /// Closing, timer1 and a grade-2 config event clear it.
        /// </summary>
        private bool runFlag = false ;
        private Int16 useDataFormat ;

        /// <summary>
        /// True only when one of ConfigID's ID rules matched; it is passed to AOCtrl together with
        /// the code list.
        /// </summary>
        private bool multiTypeCode = false;
        /// <summary>
        /// Replaced by the array that each UpdateAO call returns.
        /// </summary>
        private byte[] useAoChannelTypeCode = new byte[256] ;
        /// <summary>
        /// ConfigID swaps in a short code list when a rule matches; otherwise this 256-entry array
        /// is what AOCtrl receives.
        /// </summary>
        private byte[] supportAoChannelTypeCode = new byte[256] ;

        /// <summary>
        /// Counts UI_Activated calls so gotFocus can be raised on the third one.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Static, so the count adds up across every instance of this form; each close attempt and
        /// each timer1 tick adds one.
        /// </summary>
        private static int waitTicks = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabAO;
        private System.Windows.Forms.TabPage tbAO;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnShowCmd;
        private System.Windows.Forms.Button btnCmdConfig;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.ListBox lstIO;

    #endregion

    #region Windows Form Designer generated code

		/// <summary>
		/// Order matters here: gIO and OfflineFlag must be set before ConfigID reads gIO.module and
		/// ID. InitializeComponent must run before ConfigID, because ConfigID adds the AO control
		/// to tabAO's first page.
		/// </summary>
		public frmRemote8K24(CIO io, bool ifOffline)
		{
			//
			// Required for Windows Form Designer support
			//
            gIO = io ;
            OfflineFlag = ifOffline ;

            // Name and version come from the assembly that contains this form, not from the
            // module's libraries.
            System.Reflection.Assembly Asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName AsmName = Asm.GetName();
            assemName = AsmName.Name;
            assemVer = AsmName.Version.ToString();
            
            InitializeComponent();
            ConfigID();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds four tab pages: AO, which ConfigID fills later, Commands Log, Summary and About.
        /// It also wires the button handlers and the Load, Activated and Closing events. Layout is
        /// suspended while properties are set and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote8K24));
            this.tabAO = new System.Windows.Forms.TabControl();
            this.tbAO = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.btnShowCmd = new System.Windows.Forms.Button();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnCmdConfig = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.lstIO = new System.Windows.Forms.ListBox();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tabAO.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAO
            // 
            this.tabAO.Controls.Add(this.tbAO);
            this.tabAO.Controls.Add(this.tbEvent);
            this.tabAO.Controls.Add(this.tabPage1);
            this.tabAO.Controls.Add(this.tbAbout);
            this.tabAO.Location = new System.Drawing.Point(3, 3);
            this.tabAO.Name = "tabAO";
            this.tabAO.SelectedIndex = 0;
            this.tabAO.Size = new System.Drawing.Size(680, 348);
            this.tabAO.TabIndex = 52;
            // 
            // tbAO
            // 
            this.tbAO.Location = new System.Drawing.Point(4, 25);
            this.tbAO.Name = "tbAO";
            this.tbAO.Size = new System.Drawing.Size(672, 319);
            this.tbAO.Text = "AO";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.btnShowCmd);
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(672, 319);
            this.tbEvent.Text = "Commands Log";
            // 
            // btnShowCmd
            // 
            this.btnShowCmd.Location = new System.Drawing.Point(360, 282);
            this.btnShowCmd.Name = "btnShowCmd";
            this.btnShowCmd.Size = new System.Drawing.Size(130, 25);
            this.btnShowCmd.TabIndex = 129;
            this.btnShowCmd.Text = "Export Commands";
            this.btnShowCmd.Click += new System.EventHandler(this.btnShowCmd_Click);
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(186, 282);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 25);
            this.ckLogOption.TabIndex = 114;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 282);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 25);
            this.btnSaveEvent.TabIndex = 113;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(661, 274);
            this.lstEvent.TabIndex = 109;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(515, 282);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 25);
            this.btnClear.TabIndex = 107;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnCmdConfig);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.btnRefresh);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.lstFile);
            this.tabPage1.Controls.Add(this.lstIO);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(672, 319);
            this.tabPage1.Text = "Summary";
            // 
            // btnCmdConfig
            // 
            this.btnCmdConfig.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCmdConfig.Location = new System.Drawing.Point(127, 289);
            this.btnCmdConfig.Name = "btnCmdConfig";
            this.btnCmdConfig.Size = new System.Drawing.Size(210, 27);
            this.btnCmdConfig.TabIndex = 153;
            this.btnCmdConfig.Text = "save to path\\cmd_config\\";
            this.btnCmdConfig.Click += new System.EventHandler(this.btnCmdConfig_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(343, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(218, 22);
            this.label5.Text = "Configurations load from file";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnRefresh.Location = new System.Drawing.Point(10, 288);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(91, 28);
            this.btnRefresh.TabIndex = 152;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 22);
            this.label4.Text = "Configurations load from module";
            // 
            // lstFile
            // 
            this.lstFile.Location = new System.Drawing.Point(343, 24);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(326, 258);
            this.lstFile.TabIndex = 151;
            // 
            // lstIO
            // 
            this.lstIO.Location = new System.Drawing.Point(10, 24);
            this.lstIO.Name = "lstIO";
            this.lstIO.Size = new System.Drawing.Size(327, 258);
            this.lstIO.TabIndex = 150;
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(672, 319);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(10, 14);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(659, 274);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 396);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(689, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 367);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 54;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmRemote8K24
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(689, 420);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote8K24";
            this.Text = "frmRemote8K24";
            this.Load += new System.EventHandler(this.frmRemote8K24_Load);
            this.Activated += new System.EventHandler(this.frmRemote8K24_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote8K24_Closing);
            this.tabAO.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Tests the rules in order, and the first match wins. Type 2 or an exact "8024" ID gives
        /// six codes. Any ID containing "22" or "26" gives three, even if it also contains a "28"
        /// suffix checked later. For example, "8028V2" contains "28V", but that rule excludes
        /// "28V2", so it falls to the last rule and gets a single code. An ID matching none of the
        /// rules leaves multiTypeCode false.
        /// </summary>
        private void ConfigID()
        {
            if(gIO.module.moduleType == 2 || ID == "8024")
            {
                // use ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[6] {48, 49, 50, 51, 52, 53} ;
            }
            else if(ID.IndexOf("22") >= 0 || ID.IndexOf("26") >= 0)
            {
                // use ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[3] {48, 49, 50} ;
            }
            else if(ID.IndexOf("28C") >= 0)
            {
                // use ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[2] {48, 49} ;
            }
            else if(ID.IndexOf("28U") >= 0)
            {
                // use high resolution ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[6] {48, 49, 50, 51, 52, 53} ;
            }
            else if(ID.IndexOf("28V") >= 0 && ID.IndexOf("28V2") < 0)
            {
                // use voltage ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[1] {50} ;
            }
            else if(ID.IndexOf("28V2") >= 0)
            {
                // use ao channel type code
                multiTypeCode = true;  
                supportAoChannelTypeCode = new byte[1] {54} ;
            }

            // AOCtrl receives whichever code array was chosen above, including the 256-entry
            // default when no rule matched.
            ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode, supportAoChannelTypeCode) ;
            // TabPages[0] is tbAO, so the AO control fills the "AO" tab.
            this.tabAO.TabPages[0].Controls.Add(ao) ;

            if(gIO.isRemote == false)
            {
                short slotLocate = gIO.slotLocate ;
            }
        }

    #endregion

    #region Monitor

        /// <summary>
        /// Runs one monitor pass and returns its length in GetTicks units. gIO.updateFinished is
        /// false for the duration of the pass, and the closing path and timer1 wait on that flag.
        /// An exception from UpdateAO is shown on the status bar instead of propagating, so the
        /// flag is still set back to true.
        /// </summary>
        public UInt32 RunMonitor()
        {
            int step = 0 ;
            startLoopTime = gIO.GetTicks() ;
            gIO.updateFinished = false ;
            
            if(runFlag == true)
            {
                try
                {
                    useAoChannelTypeCode = this.ao.UpdateAO() ;
                    // This 2 ms pause falls inside the measured interval, so a pass that ran
                    // UpdateAO reports at least the sleep time.
                    System.Threading.Thread.Sleep(2) ;
                }
                catch(Exception ex)
                {
                    this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message ;
                }     
            }

            // The returned value reads GetTicks again, so it can be slightly larger than the
            // oneLoopTime stored here.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime ;
            gIO.updateFinished = true ;
            return (UInt32)(gIO.GetTicks() - startLoopTime) ;
        }


        /// <summary>
        /// Ignored until the first activation and after shutdown. exceptionSource becomes the
        /// message box text and msg becomes its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if(activated == false) return ;
            
            System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// The grade picks the handling, and grades other than 0 to 7 are ignored. Every grade is
        /// dropped while the form is not activated.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if(activated == false) return ;
            
            switch(grade)
            {
                // For grades 0 and 4, the log line is added only when "Log All Commands" is
                // checked and the title is none of the three range and watchdog titles. The status
                // bar is updated in every case.
                case 0 : // normal
                case 4 :
                    if(ckLogOption.Checked && 
                        title.IndexOf("Analog Input Under Range") < 0 &&
                        title.IndexOf("Analog Input Exceed Range") < 0 &&
                        title.IndexOf("Host WDT Timeout") < 0)
                    {
                        lstEvent.Items.Add(title + "==>" + message);
                    }
                    
                    this.statusBar.Text = title + "==>" + message ;
                    break;
                
                // Always logged, whatever the checkbox state, and also shown in a message box.
                case 1 : // info without event log
                {                   
                    System.Windows.Forms.MessageBox.Show(message, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break ;
                }
                
                // Logged only when the checkbox is checked. After the box is dismissed, monitoring
                // stops and Close runs the Closing handler.
                case 2 : // info with event log
                {                   
                    if(ckLogOption.Checked)
                    {
                        lstEvent.Items.Add(title + "==>" + message);
                    }

                    System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    this.runFlag = false;
                    this.Close();
                    break ;
                }

                // Always logged, then the error text from Var is shown with the event message as
                // caption.
                case 3 : // error
                {                   
                    lstEvent.Items.Add(title + "==>" + message);
                    System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break ;
                }

                // Always logged; the title becomes the caption of the box.
                case 5 : // modbus error
                {                    
                    System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break ;
                }

                // Same handling as grade 5, but with the ZT configuration text.
                case 6 : // zt error
                {                    
                    System.Windows.Forms.MessageBox.Show(Var.msg_ZTConfigInfo, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break ;
                }

                // Same handling as grades 5 and 6, but with the detection text.
                case 7 : // info with event log
                {
                    System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                    lstEvent.Items.Add(title + "==>" + message);
                    break ;
                }
            }
        }

        /// <summary>   
        ///  Activate ui form
        /// </summary>
        public void UI_Activated()
        {
            // A minimized or maximized window is shown and returned to Normal before it is given
            // focus.
            if(this.WindowState != FormWindowState.Normal)
            {
                this.Show() ;
                this.WindowState = FormWindowState.Normal ; 
            }
            
            this.Activate() ;
            this.Focus() ;

            // The counter keeps growing after gotFocus is set; the flag simply stays true.
            updateCount++;
            if (updateCount >= 3) { gotFocus = true; }
        }

    #endregion

    #region Events

        /// <summary>
        /// Load runs before the first Activated event, so runFlag is still false and the RunMonitor
        /// call below only refreshes the timing fields. The title shows Firmware as four hex
        /// digits; for example, 258 gives "[0102]".
        /// </summary>
        private void frmRemote8K24_Load(object sender, System.EventArgs e)
        {
            // load assembly information
            LoadVer() ;

            // update firmware label on this form
            this.Text = this.ID + " Firmware[" + String.Format("{0:X4}", this.Firmware) + "]";

            // update once before show
            RunMonitor();

            // Original texts must be recorded before LoadUIText replaces them. The language file
            // is written once per gIO, guarded by LangSaved.
            GetUIText() ;

            // save language file at frist run
            if(!gIO.LangSaved)
            {
                gIO.LangSaved = true ;
                Document.SaveUILanguage(gIO, "English",  gIO.uiName, gIO.uiValue, false) ;
            }
            LoadUIText() ;
            
            // detect and set ui label format
            UIRefresh() ;
        }

        /// <summary>
        /// Replaces control texts by looking each trimmed text up in gIO.uiName and taking uiValue
        /// at the same index. For example, if uiName[3] equals a button's text, the button shows
        /// uiValue[3]. The walk goes three levels deep: the form, its tab pages, and tab pages
        /// nested inside those. Any exception, such as uiValue being shorter than uiName, goes to
        /// EventCenter.Raise and stops the rest of the walk.
        /// </summary>
        private void LoadUIText()
        {
            System.Drawing.FontStyle FontStyle = System.Drawing.FontStyle.Regular  ;
            float FontSize = 12;
            int count = 0 ;

            Document.LoadUIText(ref gIO);
            
            try
            {
                foreach(Control c in this.Controls)
                {
                    // Only top-level controls get Tahoma, keeping their existing size and style;
                    // nested controls keep their fonts.
                    FontStyle = c.Font.Style ;
                    FontSize = c.Font.Size ;
                    c.Font = new System.Drawing.Font("Tahoma", FontSize, FontStyle) ;

                    // The font is already changed before this skip, so top-level combo and text
                    // boxes get Tahoma but keep their text.
                    if(c is ComboBox || c is TextBox) continue ;
                    else if(c is System.Windows.Forms.ListView)
                    {
                        ListView lv = (ListView)c ;
                        for(int i = 0 ; i < lv.Columns.Count ; i++)
                        {
                            count = 0 ;
                            // count tracks the position in uiName, so it must be reset before each
                            // lookup; the first match wins.
                            foreach(string text in gIO.uiName)
                            {
                                if(lv.Columns[i].Text.Trim() == text)
                                {
                                    lv.Columns[i].Text = gIO.uiValue[count] ;
                                    break;
                                }
                                else 
                                {
                                    ++count ;
                                }
                            }
                        }
                        continue ;      
                    } 
                    else if(c is System.Windows.Forms.TabControl)
                    {
                        TabControl tb = (TabControl)c ;
                        for(int i = 0 ; i < tb.TabPages.Count ; i++)
                        {
                            count = 0 ;
                            foreach(string text in gIO.uiName)
                            {
                                if(tb.TabPages[i].Text.Trim() == text)
                                {
                                    tb.TabPages[i].Text = gIO.uiValue[count] ;
                                    break;
                                }
                                else 
                                {
                                    ++count ;
                                }
                            }

                            foreach(Control cc in tb.TabPages[i].Controls)
                            {
                                // Inside tab pages, numeric spinners and list boxes are skipped as
                                // well, so list contents such as the log are never translated.
                                if(cc is ComboBox || cc is TextBox || cc is NumericUpDown || cc is ListBox) continue ;

                                else if(cc is System.Windows.Forms.ListView)
                                {                                        
                                    ListView lv = (ListView)cc ;
                                    for(int j = 0 ; j < lv.Columns.Count ; j++)
                                    {
                                        count = 0 ;
                                        foreach(string text in gIO.uiName)
                                        {
                                            if(lv.Columns[j].Text.Trim() == text)
                                            {
                                                lv.Columns[j].Text = gIO.uiValue[count] ;
                                                break;
                                            }
                                            else 
                                            {
                                                ++count ;
                                            }
                                        }
                                    }
                                    continue ;      
                                } 

                                else if(cc is System.Windows.Forms.TabControl)
                                {
                                    TabControl tbb = (TabControl)cc ;
                                    for(int j = 0 ; j < tbb.TabPages.Count ; j++)
                                    {
                                        count = 0 ;
                                        foreach(string text in gIO.uiName)
                                        {
                                            if(tbb.TabPages[j].Text.Trim() == text)
                                            {
                                                tbb.TabPages[j].Text = gIO.uiValue[count] ;
                                                break;
                                            }
                                            else 
                                            {
                                                ++count ;
                                            }
                                        }

                                        foreach(Control ccc in tbb.TabPages[j].Controls)
                                        {
                                            if(ccc is ComboBox || ccc is TextBox || ccc is NumericUpDown || ccc is ListBox) continue ;

                                            else if(ccc is System.Windows.Forms.ListView)
                                            {                                        
                                                ListView lv = (ListView)ccc ;
                                                for(int k = 0 ; k < lv.Columns.Count ; k++)
                                                {
                                                    count = 0 ;
                                                    foreach(string text in gIO.uiName)
                                                    {
                                                        if(lv.Columns[k].Text.Trim() == text)
                                                        {
                                                            lv.Columns[k].Text = gIO.uiValue[count] ;
                                                            break;
                                                        }
                                                        else 
                                                        {
                                                            ++count ;
                                                        }
                                                    }
                                                }
                                                continue ;      
                                            } 
                                            else
                                            {
                                                count = 0 ;
                                                foreach(string text in gIO.uiName)
                                                {
                                                    if(ccc.Text.Trim() == text)
                                                    {
                                                        ccc.Text = gIO.uiValue[count] ;
                                                        break;
                                                    }
                                                    else 
                                                    {
                                                        ++count ;
                                                    }
                                                }
                                            }
                                        }
                                    }                                 
                                }
                                else
                                {
                                    count = 0 ;
                                    foreach(string text in gIO.uiName)
                                    {
                                        if(cc.Text.Trim() == text)
                                        {
                                            cc.Text = gIO.uiValue[count] ;
                                            break;
                                        }
                                        else 
                                        {
                                            ++count ;
                                        }
                                    }
                                }
                            }                            
                        }
                        continue ;
                    }
                    else if(c is System.Windows.Forms.ListBox) continue ;

                    // Reached by top-level controls such as the Exit button and the status bar.
                    count = 0 ;
                    foreach(string text in gIO.uiName)
                    {
                        if(c.Text.Trim() == text)
                        {
                            c.Text = gIO.uiValue[count] ;
                            break;
                        }
                        else 
                        {
                            ++count ;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage") ;
            }
        }

        /// <summary>
        /// Records each translatable text in gIO through Document.AddUITextToIO, using the same
        /// three-level walk as LoadUIText. ListView columns use their trimmed text as both key and
        /// value. Tab pages and other controls use Name as the key and Text as the value.
        /// Exceptions are passed to EventCenter.Raise.
        /// </summary>
        private void GetUIText() 
        {
            string key = string.Empty ;
            string value = string.Empty ;
            string text = string.Empty;

            try
            {
                foreach(Control c in this.Controls)
                {
                    if(c is ComboBox || c is TextBox) continue ;
                    else if(c is System.Windows.Forms.ListView)
                    {
                        ListView lv = (ListView)c ;
                        for(int i = 0 ; i < lv.Columns.Count ; i++)
                        {
                            text = lv.Columns[i].Text.Trim() ;
                            key = text ;
                            value = text.Trim() ;
                            Document.AddUITextToIO(key, value, gIO);
                        }
                        continue ;      
                    } 
                    else if(c is System.Windows.Forms.TabControl)
                    {
                        TabControl tb = (TabControl)c ;
                        for(int i = 0 ; i < tb.TabPages.Count ; i++)
                        {
                            key = tb.TabPages[i].Name.Trim() ;
                            value = tb.TabPages[i].Text.Trim() ;
                            // Tab pages are recorded even when their text is blank; ordinary
                            // controls below are recorded only with non-blank text.
                            Document.AddUITextToIO(key, value, gIO);

                            foreach(Control cc in tb.TabPages[i].Controls)
                            {
                                if(cc is ComboBox || cc is TextBox || cc is NumericUpDown || cc is ListBox) continue ;

                                else if(cc is System.Windows.Forms.ListView)
                                {                                        
                                    ListView lv = (ListView)cc ;
                                    for(int j = 0 ; j < lv.Columns.Count ; j++)
                                    {
                                        text = lv.Columns[j].Text.Trim() ;
                                        key = text ;
                                        value = text.Trim() ;
                                        Document.AddUITextToIO(key, value, gIO);
                                    }
                                    continue ;      
                                } 

                                else if(cc is System.Windows.Forms.TabControl)
                                {
                                    TabControl tbb = (TabControl)cc ;
                                    for(int j = 0 ; j < tbb.TabPages.Count ; j++)
                                    {
                                        key = tbb.TabPages[j].Name.Trim() ;
                                        value = tbb.TabPages[j].Text.Trim() ;
                                        Document.AddUITextToIO(key, value, gIO);

                                        foreach(Control ccc in tbb.TabPages[j].Controls)
                                        {
                                            if(ccc is ComboBox || ccc is TextBox || ccc is NumericUpDown || ccc is ListBox) continue ;

                                            else if(ccc is System.Windows.Forms.ListView)
                                            {                                        
                                                ListView lv = (ListView)ccc ;
                                                for(int k = 0 ; k < lv.Columns.Count ; k++)
                                                {
                                                    text = lv.Columns[k].Text.Trim() ;
                                                    key = text ;
                                                    value = text.Trim() ;
                                                    Document.AddUITextToIO(key, value, gIO);
                                                }
                                                continue ;      
                                            } 

                                            else
                                            {
                                                key = ccc.Name.Trim() ;
                                                value = ccc.Text.Trim() ;

                                                // value comes from Trim, so controls whose text is
                                                // empty or only spaces are not recorded.
                                                if(value != "" && value != null)
                                                {
                                                    Document.AddUITextToIO(key, value, gIO);
                                                }
                                            }
                                        }
                                    }                                 
                                }
                                else
                                {
                                    key = cc.Name.Trim() ;
                                    value = cc.Text.Trim() ;

                                    if(value != "" && value != null)
                                    {
                                        Document.AddUITextToIO(key, value, gIO);
                                    }
                                }
                            }                            
                        }
                        continue ;
                    }
                    else if(c is System.Windows.Forms.ListBox) continue ;

                    key = c.Name.Trim() ;
                    value = c.Text.Trim() ;

                    if(value != "" && value != null)
                    {
                        Document.AddUITextToIO(key, value, gIO);
                    }
                }
            }
            catch(Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage") ;
            }
        }

        /// <summary>
        /// Only the first activation starts monitoring and event handling. Later activations change
        /// nothing while activated stays true.
        /// </summary>
        private void frmRemote8K24_Activated(object sender, System.EventArgs e)
        {
            if(!activated)
            {
                runFlag = true ;
                frmActivated = true ;
                activated = true ;
            }
        }

        /// <summary>
        /// The close is never cancelled here. The shutdown flags are set only if gIO.updateFinished
        /// is already true, and gIO.hasFinishFirstUpdate is reset in every case.
        /// </summary>
        private void frmRemote8K24_Closing(object sender, CancelEventArgs e)
        {	
            runFlag = false ;
            gIO.hasFinishFirstUpdate = false ;
            // if on developing, please keep the form alive for debugging

            if(Utility.Developing)
            {
                // On platform 0 in developing mode, the wait moves to timer1, which checks every
                // 10 ms until the current update has finished.
                if(Utility.OSPlatform == 0)
                { 
                    this.timer1.Interval = 10 ;
                    this.timer1.Enabled = true ; 
                }
                else
                {
                    // This path waits 100 ms once and checks once; if a pass is still running,
                    // quit and canShutdown stay unset.
                    System.Threading.Thread.Sleep(100) ;
                    waitTicks++ ;

                    if(gIO.updateFinished)
                    {
                        gIO.quit = true ;
                        runFlag = false ;
                        if(Utility.Debug)
                        {
                            // In debug mode the DCON pool is saved before shutdown.
                            gIO.SaveDCONPool(true, false) ;
                        }	
                        activated = false ;
                        updateFinished = true ;
                        canShutdown = true ;
                    }
                }
            }
            else
            {
                // Outside developing mode it is the same single 100 ms wait and check, with no
                // pool save.
                System.Threading.Thread.Sleep(100) ;
                waitTicks++ ;

                if(gIO.updateFinished)
                {
                    gIO.quit = true ;
                    runFlag = false ;
                    activated = false ;
                    updateFinished = true ;
                    canShutdown = true ;
                }
            }
        }

        /// <summary>
        /// Writes the log lines through Document.TLog, tagged with the module ID, in list order; an
        /// exception stops the loop and is passed to EventCenter.Raise.
        /// </summary>
        private void btnSaveEvent_Click(object sender, System.EventArgs e)
        {
            {
                try
                {
	                for(int i = 0 ; i < lstEvent.Items.Count ; i++)
	                {
                        Document.TLog(ID, lstEvent.Items[i].ToString()) ;
	                }
                }
                catch(Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Exception at SaveEventMessage") ;
                }
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear() ;
        }

    #endregion

    #region Properties


        /// <summary>
        /// Reads ao's assembly fields, so it must run after ConfigID.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add("Protocol.dll Version: " + IOModule.assemVer) ;
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(ao.assemName + ".dll Version :" + ao.assemVer);

        }


        /// <summary>
        /// Raw module firmware converted by Utility.ToFirmware; the form title prints it as four
        /// hex digits.
        /// </summary>
        public Int32 Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware) ;
            }
        }
        
        /// <summary>
        /// The module ID string that ConfigID's substring rules test.
        /// </summary>
        public string ID
        {
            get
            {
                return gIO.module.ID ;
            }
        }
    
        public Int16 DOCh
        {
            get
            {
                return gIO.module.doCh ;
            }
        }
    
        public Int16 DICh
        {
            get
            {
                return gIO.module.diCh ;
            }
        }

        public Int16 AICh
        {
            get
            {
                return gIO.module.aiCh ;
            }
        }
    
    #endregion

    #region exit

        /// <summary>
        /// runFlag is cleared before Close so no further UpdateAO call starts; the Closing handler
        /// then runs.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false ;
            this.Close() ;
        }
    
        /// <summary>
        /// Polls until gIO.updateFinished is true, then sets the shutdown flags and disables
        /// itself. Until then each tick only increments waitTicks.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++ ;

            if(gIO.updateFinished)
            {
                gIO.quit = true ;
                runFlag = false ;
                if(Utility.Debug)
                {
                    // In debug mode, useProtocol 1 or higher saves the Modbus pool, and lower
                    // values save the DCON pool. Both hasModbusTable branches make the same call.
                    if(gIO.useProtocol >= 1)
                    {
                        if(!gIO.hasModbusTable)
                        {
                            gIO.SaveModbusPool(true, false); 
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false) ;
                        }
                    }
                    if(gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false) ;
                    }
                }	

                activated = false ;
                updateFinished = true ;
                canShutdown = true ;
                this.timer1.Enabled = false ;
            }
        }
    #endregion

    #region UIRefresh

        /// <summary>
        /// Lets outside code write the status bar directly.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg ;
        }

        /// <summary>
        /// Asks the AO control for the type code of each channel from 0 to aoCh - 1, then rebuilds
        /// the Summary lists. An aoCh of zero skips straight to the summary.
        /// </summary>
        public void UIRefresh()
        {          
            for(short i = 0 ; i < gIO.module.aoCh ; i++)
            {
                ao.GetChTypeCode(i) ;
            }

            UpdateSummarize() ;      
        }
    #endregion

    #region Commands

        /// <summary>
        /// Replaces the log contents with four lines per DCON command: name, command, reply and
        /// status. When useProtocol is 1 or higher the list is only cleared.
        /// </summary>
        private void btnShowCmd_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear() ;
            if(gIO.useProtocol < 1)
            {
                List<DCONReg> clist = gIO.ShowDCONTable();
                if(clist.Count > 0)
                {
                    foreach(DCONReg cmd in clist)
                    {
                        lstEvent.Items.Add(cmd.cmdName) ;
                        lstEvent.Items.Add("cmd = " + cmd.cmd) ;
                        lstEvent.Items.Add("rec = " + cmd.rec) ;
                        lstEvent.Items.Add("err = " + cmd.recStatus) ;
                    }
                }
            }
        }

    #endregion

    #region Infromation

        /// <summary>
        /// Rebuilds the Summary lists from gIO's current data.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            UpdateSummarize() ;
        }
        
        /// <summary>
        /// Hands the summary save to gIO.SaveIOSummary.
        /// </summary>
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary() ;
        }

        /// <summary>
        /// operateMode 0 lists the module's settings in lstIO only. operateMode 1 compares the file
        /// settings in lstFile with the module settings in lstIO, line by line. Other modes leave
        /// both lists unchanged.
        /// </summary>
        public void UpdateSummarize()
        {
            int count = 0 ;
            // The module firmware line goes to lstIO only when online, while the config firmware
            // line always heads lstFile.
            string st = "VERSION = " + gIO.module.Firmware ;
            string rt = "VERSION = " + gIO.module.configFirmware ;

            if(gIO.operateMode == 0)
            {
                lstIO.Items.Clear() ;
                if(gIO.useProtocol < 1 && gIO.offlineTitleList.Count > 0)
                {
                    foreach(string title in gIO.offlineTitleList)
                    {
                        // cmdDescList is indexed in step with offlineTitleList, so it must be at
                        // least as long; entries with an empty description are skipped.
                        string ts = gIO.cmdDescList[count] ;
                        if(ts.Length>0)
                        {
                            lstIO.Items.Add(String.Format("{0} = {1}", title, gIO.cmdDescList[count] )) ;
                        }
                        count++ ;
                    }
                }
            }
            else if(gIO.operateMode == 1)
            {
                count = 0 ; 
                lstFile.Items.Clear() ;
                lstFile.Items.Add(rt) ;

                lstIO.Items.Clear() ;
                if(!gIO.isOffline)
                {
                    lstIO.Items.Add(st) ;
                }

                if(gIO.useProtocol < 1)
                {
                    int j = 0 ;
                    if(gIO.tempTitleList.Count > 0 && gIO.offlineTitleList.Count > 0)
                    {                        
                        foreach(string title in gIO.tempTitleList)
                        {
                            // GetCmd sets count to the title's index in the module's command list;
                            // -1 means not found, and the title is skipped.
                            count = -1 ;
                            gIO.GetCmd(title, ref count) ;

                            if(count != -1)
                            {
                                string fs = String.Format("{0} = {1}", title, gIO.tempDescList[j] ) ;

                                if(gIO.isOffline)
                                {
                                    lstFile.Items.Add(fs) ;
                                }
                                else
                                {
                                    string s = String.Format("{0} = {1}", title, gIO.cmdDescList[count] ) ;
                                        
                                    // Differing settings are marked in both lists. For example, if
                                    // title X is "A" in the file and "B" on the module, lstIO
                                    // shows ">> X = B" and lstFile shows ">> X = A".
                                    if(s != fs)
                                    {
                                        lstIO.Items.Add(">> " + s) ;
                                        lstFile.Items.Add(">> " + fs ) ;
                                    }
                                    else
                                    {
                                        lstIO.Items.Add(s) ;
                                        lstFile.Items.Add(fs) ;
                                    }
                                }
                            }
                            // j advances for every title, found or not, so tempDescList stays
                            // aligned with tempTitleList.
                            j++ ;
                        }
                    }

                    // When offline, Refresh is disabled after the first summary, so the comparison
                    // cannot be rebuilt from this form.
                    if(gIO.isOffline)
                    {
                        this.btnRefresh.Enabled = false ;
                    }
                }
            }
        }
	#endregion
}
}    
