/*
 * Configures a vibrating-wire sensor module and reads one channel of one board at a time through
 * VWProtocol, using the shared CIO object gIO for every transfer. The constructor builds the
 * configuration, log and summary controls into the tab pages and subscribes EventCenter handlers.
 * UI_VW_Load then places the Setting button, loads the UI text and reads the module's frequency
 * range and trigger time into the combos. Choosing a board address sets boardIndex, and a Read
 * button sets selectChIndex and restarts functionIndex at 0; each later RunMonitor call, from
 * UI_VW_Activated or tmrRefresh_Tick, then performs one of four reads and writes the value into
 * that channel's text box. btnSetting_Click writes the combo settings and the module configuration
 * while Var.waitFlag holds off refresh ticks. Closing stops polling through runFlag and, once
 * gIO.updateFinished is true, marks the session finished and unsubscribes; otherwise it starts
 * timer1, whose ticks finish the session.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Tool window for a vibrating-wire sensor board. It sets the frequency range and trigger time
    /// and reads frequency, RTD, thermistor and resistance one channel at a time.
    /// </summary>
    public class UI_VW : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared I/O object used by every protocol call here. It is passed by reference to
        /// ioConfig.GetConfig and ioConfig.UpdateModuleConfig, so those calls can replace the
        /// instance this field refers to.
        /// </summary>
        public CIO gIO = null;        
		/// <summary>
		/// Created in ConfigID and hosted on the Configuration tab. It fills gIO, useTT and useFF,
		/// writes the module configuration in btnSetting_Click and supplies one version line in
		/// LoadVer.
		/// </summary>
		private ConfigCtrl ioConfig = null;
        /// <summary>
        /// Assigned only in the remote branch of UI_VW_Load. btnSetting_Click and LoadVer use it
        /// when gIO.isRemote is true.
        /// </summary>
        private iniComment iniCtrl = null;
        /// <summary>
        /// Built in the constructor before ConfigID. Its ID and Firmware values make up the window
        /// title, and UI_VW_Load uses it to gather and apply the UI text.
        /// </summary>
        private FormUICtrl uiCtrl = null;
        /// <summary>
        /// Hosted on the Commands Log tab. OnConfigEvent hands it titles and messages for most
        /// event grades.
        /// </summary>
        private eventLog evLog = null;
        /// <summary>
        /// Hosted on the Summary tab. UpdateSummarize runs after load, in UIRefresh, on
        /// Message-grade config events and in btnRefresh_Click.
        /// </summary>
        private SummaryCtrl summary = null;

		#region UI
        private System.Windows.Forms.Label lbRR0;
		private System.Windows.Forms.ListBox	lstAbout;		
        private System.Windows.Forms.TabPage tbVW;
		private System.Windows.Forms.Label lbTT0;
		private System.Windows.Forms.Label lbRT0;
		private System.Windows.Forms.Label lbHz0;
		private System.Windows.Forms.Button btnReadVW0;
		private System.Windows.Forms.TabPage tbEvent;        
        private System.Windows.Forms.TabPage tbAbout;         
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// The designer adds the pages in the order Configuration, VW Sensor Test, Commands Log,
        /// Summary, About, so TabPages[0] is the Configuration page; About is removed again at
        /// load.
        /// </summary>
        private System.Windows.Forms.TabControl tabVW; 
        private System.Windows.Forms.TabPage tbConfiguration;
        /// <summary>
        /// Receives text from OnUpdateMessage, config events and monitor exceptions; each write
        /// replaces the previous text.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbBoard;		
        /// <summary>
        /// Sixteen items, "0 (default)" to "15". The selected position is the trigger time that
        /// SetVWConfig sends and GetVWConfig sets back.
        /// </summary>
        private System.Windows.Forms.ComboBox cboVWTrigger; 
		private System.Windows.Forms.Label lbVWTrigger;
		/// <summary>
		/// Five range items with the default first. Positions 0 to 4 are the index written and read
		/// by the frequency calls.
		/// </summary>
		private System.Windows.Forms.ComboBox cboVWFreq;
		private System.Windows.Forms.Label lbFreqSelection;
		private System.Windows.Forms.Label lbRegistor;
		private System.Windows.Forms.Label lbThermistor;
		private System.Windows.Forms.Label lbRTD;
		private System.Windows.Forms.Label lbVWSampleFreq;
		/// <summary>
		/// Nine items "0" to "8", so the selected position equals the address text shown.
		/// </summary>
		private System.Windows.Forms.ComboBox cboVWAddress;		
		/// <summary>
		/// The read buttons are declared out of order here, but BeginReadCh and EndReadCh list them
		/// as btnReadVW0 to btnReadVW7, matching their Tags "1" to "8".
		/// </summary>
		private System.Windows.Forms.Button btnReadVW7;
		private System.Windows.Forms.Button btnReadVW5;
		private System.Windows.Forms.Button btnReadVW6;
		private System.Windows.Forms.Button btnReadVW3;
		private System.Windows.Forms.Button btnReadVW4;
		private System.Windows.Forms.Button btnReadVW2;
		private System.Windows.Forms.Button btnReadVW1;
		/// <summary>
		/// Each channel has four text boxes (frequency, RTD, thermistor, resistance). RunMonitor
		/// and RunModel gather them into arrays in channel order 0 to 7.
		/// </summary>
		private System.Windows.Forms.TextBox txtRTD0;
		private System.Windows.Forms.TextBox txtFreq0;
		private System.Windows.Forms.TextBox txtRegister0;
		private System.Windows.Forms.TextBox txtThermistor0;
		private System.Windows.Forms.TextBox txtFreq6;
		private System.Windows.Forms.TextBox txtFreq5;
		private System.Windows.Forms.TextBox txtFreq4;
		private System.Windows.Forms.TextBox txtFreq3;
		private System.Windows.Forms.TextBox txtFreq2;
		private System.Windows.Forms.TextBox txtFreq1;
		private System.Windows.Forms.TextBox txtFreq7;
		private System.Windows.Forms.TextBox txtRTD7;
		private System.Windows.Forms.Label lbRT7;
		private System.Windows.Forms.TextBox txtRTD6;
		private System.Windows.Forms.Label lbRT6;
		private System.Windows.Forms.TextBox txtRTD5;
		private System.Windows.Forms.Label lbRT5;
		private System.Windows.Forms.TextBox txtRTD4;
		private System.Windows.Forms.Label lbRT4;
		private System.Windows.Forms.TextBox txtRTD3;
		private System.Windows.Forms.Label lbRT3;
		private System.Windows.Forms.TextBox txtRTD2;
		private System.Windows.Forms.Label lbRT2;
		private System.Windows.Forms.TextBox txtRTD1;
		private System.Windows.Forms.Label lbRT1;
		private System.Windows.Forms.Label lbHz7;
		private System.Windows.Forms.Label lbHz6;
		private System.Windows.Forms.Label lbHz5;
		private System.Windows.Forms.Label lbHz4;
		private System.Windows.Forms.Label lbHz3;
		private System.Windows.Forms.Label lbHz2;
		private System.Windows.Forms.Label lbHz1;
		private System.Windows.Forms.TextBox txtRegister7;
		private System.Windows.Forms.Label lbRR7;
		private System.Windows.Forms.TextBox txtRegister6;
		private System.Windows.Forms.Label lbRR6;
		private System.Windows.Forms.TextBox txtRegister5;
		private System.Windows.Forms.Label lbRR5;
		private System.Windows.Forms.TextBox txtRegister4;
		private System.Windows.Forms.Label lbRR4;
		private System.Windows.Forms.TextBox txtRegister3;
		private System.Windows.Forms.Label lbRR3;
		private System.Windows.Forms.TextBox txtRegister2;
		private System.Windows.Forms.Label lbRR2;
		private System.Windows.Forms.TextBox txtRegister1;
		private System.Windows.Forms.Label lbRR1;
		private System.Windows.Forms.TextBox txtThermistor7;
		private System.Windows.Forms.Label lbTT7;
		private System.Windows.Forms.TextBox txtThermistor6;
		private System.Windows.Forms.Label lbTT6;
		private System.Windows.Forms.TextBox txtThermistor5;
		private System.Windows.Forms.Label lbTT5;
		private System.Windows.Forms.TextBox txtThermistor4;
		private System.Windows.Forms.Label lbTT4;
		private System.Windows.Forms.TextBox txtThermistor3;
		private System.Windows.Forms.Label lbTT3;
		private System.Windows.Forms.TextBox txtThermistor2;
		private System.Windows.Forms.Label lbTT2;
		private System.Windows.Forms.TextBox txtThermistor1;
		private System.Windows.Forms.Label lbTT1;
        /// <summary>
        /// Started only from UI_VW_Closing when the session is not finished. btnSetting_Click sets
        /// its period; until then the Windows Forms default of 100 ms applies.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbms;
		/// <summary>
		/// Shows timerInterval at load, and btnSetting_Click parses it back into the timer period.
		/// </summary>
		private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.Label lbTimeout;
        private System.Windows.Forms.TabPage tbSummary;
        /// <summary>
        /// Drives RunMonitor in doModel mode. UI_VW_Load enables it, and tmrRefresh_Tick resets its
        /// period on each tick.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
		#endregion


        /// <summary>
        /// This is the form's own flag; RunMonitor and timer1_Tick test gIO.updateFinished.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Static, so one count is shared by every UI_VW instance; timer1_Tick and UI_VW_Closing
        /// each add one.
        /// </summary>
        private static int waitTicks = 0;
        /// <summary>
        /// Tick reading taken at the start of RunMonitor. Both oneLoopTime and RunMonitor's return
        /// value are measured from it.
        /// </summary>
        private double startLoopTime = 0;
        /// <summary>
        /// Becomes true when timer1_Tick or UI_VW_Closing finds gIO.updateFinished set.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Public flag raised by UI_Activated and not cleared anywhere in this class.
        /// </summary>
        public bool gotFocus = false;

        /// <summary>
        /// Filled in the constructor from the executing assembly and listed first in lstAbout.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        /// <summary>
        /// -1 means nothing chosen. The channel index is 1-based, 1 to 8.
        /// </summary>
        private short boardIndex = -1;
        /// <summary>
        /// Set from the pressed button's Tag in ReadVWSensor. RunMonitor reads nothing while it is
        /// 0 or below.
        /// </summary>
        private short selectChIndex = -1;
        /// <summary>
        /// The next step of the read cycle, 0 to 3, or -1 when idle.
        /// </summary>
        private int functionIndex = 0;

        /// <summary>
        /// This is in milliseconds. It is shown in txtTimeout and read back from it in
        /// btnSetting_Click.
        /// </summary>
        private int timerInterval = 3000;

        private bool frmActivated = false;
        private bool activated = false;
        /// <summary>
        /// Set true on the first activation. It is cleared on close, in timer1_Tick, after a failed
        /// configuration write and on the IfCloseDlg event. RunMonitor and RunModel skip all reads
        /// while it is false.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Holds the constructor's ifOffline and is passed only to ConfigCtrl; the offline checks
        /// in this class test gIO.isOffline instead.
        /// </summary>
        private bool OfflineFlag = false;
        private string fltd = string.Empty;
        private string flng = string.Empty;
        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        /// <summary>
        /// Filled by reference from ioConfig.GetConfig in UI_VW_Load and UIRefresh.
        /// </summary>
        private byte useTT = 0;
        private byte useFF = 0;

        /// <summary>
        /// Counts UI_Activated calls and is never reset here.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by mouse movement over the form and never cleared in this class, so after one move
        /// every UI_Activated call sets gotFocus.
        /// </summary>
        private bool keyPressed = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run before ConfigID and the log and summary setup, because
        /// they add controls to tab pages and touch the combos. Failures inside the try are raised
        /// through EventCenter instead of thrown, so a failing step leaves the fields assigned
        /// after it at null.
        /// </summary>
        public UI_VW(CIO io, bool ifOffline)
        {
            // The assembly name and version are read before the form is built; LoadVer lists them
            // later.
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName thisName = thisExe.GetName();
            this.assemName = thisName.Name;
            this.assemVer = thisName.Version.ToString();
            this.canShutdown = false;
            InitializeComponent();
            // ProtocolChanged is subscribed only when io.needShow. The config and exception events
            // are subscribed only in doModel mode, matching their removal in UI_VW_Closing.
            if(io.needShow)
                 EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                gIO = io;
                this.OfflineFlag = ifOffline;
                uiCtrl = new FormUICtrl(this.gIO, this);
                if(this.gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
			        EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);                      
                }          
                // ConfigID reads gIO and OfflineFlag, so it has to stay after their assignments
                // just above.
                ConfigID();
                // The log and summary controls take the tab pages' size at construction.
                evLog = new eventLog(this.gIO,this.tbEvent.Width,this.tbEvent.Height);
                this.tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(this.gIO, this.tbSummary.Width, this.tbSummary.Height);
                this.tbSummary.Controls.Add(summary);
            }
            catch (Exception exx)
            {
                // Only the exception message and a fixed title are raised, and the constructor
                // then returns normally.
                EventCenter.Raise(exx.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
            }
        }

        /// <summary>
        /// Called once from the constructor. If the ConfigCtrl constructor throws, ioConfig stays
        /// null and the error goes to EventCenter.
        /// </summary>
        private void ConfigID()
        {            
            try
            {         
                    // The four support flags are still at their false defaults here, since nothing
                    // in this class assigns them.
                    ioConfig = new ConfigCtrl(this.gIO, this.OfflineFlag, this.supportParity,
                        this.supportDelay, this.supportModbusEngineer, this.supportModuleTypeCode);
                    // Index 0 is the Configuration tab, because the designer adds tbConfiguration
                    // to tabVW first.
                    this.tabVW.TabPages[0].Controls.Add(ioConfig);
                    // Online with autoConfig, the trigger and frequency combos and the Setting
                    // button are locked. UI_VW_Load disables btnSetting again after it may have
                    // moved.
                    if ((gIO.module.autoConfig == true) &&( this.gIO.isOffline ==false))
                    {
                        this.cboVWTrigger.Enabled = false;
                        this.btnSetting.Enabled = false;
                        this.cboVWFreq.Enabled = false;
                    }
            }
            catch (Exception exx)
            {
                EventCenter.Raise(exx.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Public refresh that repeats the read-back part of UI_VW_Load. The title changes only for
        /// remote sessions. Because GetVWConfig sets both combos again, any combo choice that was
        /// not yet written is replaced by the module's values.
        /// </summary>
        public void UIRefresh()
        {
            byte type_h = 0, type_l = 0;
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" +
                string.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            
            // As in UI_VW_Load, the references are filled before GetVWConfig and the summary
            // update.
            ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);    
            
            GetVWConfig();
            summary.UpdateSummarize();
        }

        public void SaveOffCmd()
        {
            // This runs only for useProtocol below 1. The file named from
            // Utility.ToIOParameter(gIO) plus ".ini" in the search result folder is overwritten,
            // starting with a [SYSTEM] line.
            if (gIO.useProtocol < 1)
            {
                string curPath = Document.searchResultPath;
                string filename = Utility.ToIOParameter(gIO) + ".ini";
                Log fileLog = new Log(curPath, filename);
                // The header line goes to OpenOverwrite, and the rest goes out as one list in this
                // order: [COMMENTS], each INIComment line, TOTAL, then one title=command line per
                // command.
                fileLog.OpenOverwrite("[SYSTEM]");
                List<string> txt = new List<string>();
                txt.Add("[COMMENTS]");
                foreach (string comment in OffLineIO.INIComment)
                {
                    txt.Add(comment);
                }
                // The count is written in hex without padding: 26 commands give "TOTAL=1A" and an
                // empty list gives "TOTAL=0".
                txt.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));

                int i = 0;
                // Titles pair with commands by position, so offlineTitleList needs at least as
                // many entries as offlineCmdList.
                foreach (string cmd in gIO.offlineCmdList)
                {
                    txt.Add(gIO.offlineTitleList[i] + "=" + cmd);
                    i++;
                }
                fileLog.Overwrite(txt);
            }
        }
        /// <summary>
        /// OnUpdateMessage
        /// </summary>
        /// <param name="msg"></param>
        public void OnUpdateMessage(string msg)
        {
            // Writes to the control directly, so a caller on another thread has to marshal to the
            // UI thread first.
            this.statusBar.Text = msg;
        }

        /// <summary>
        /// Runs layout, UI text, configuration read-back, button state, title and version list in
        /// one try, so an exception skips every later step in it. The summary refresh and the
        /// refresh timer come after the try.
        /// </summary>
        private void UI_VW_Load(object sender, System.EventArgs e)
        {   
            // The About tab is taken out of the tab control on load, although LoadVer still fills
            // lstAbout.
            tabVW.Controls.Remove(this.tbAbout); 
            try
            {
                // The Setting button moves off the Configuration tab onto the form only when the
                // module is not ru87K and the session is remote. It then sits beside Exit with the
                // iniComment control to its right, and iniCtrl exists only in that case.
                if (gIO.module.ru87K == false)
                {
                    if (gIO.isRemote == true)
                    {                        
                        // Re-parenting the button to the form means its Location is now measured
                        // in form coordinates instead of tab-page coordinates.
                        this.tbConfiguration.Controls.Remove(this.btnSetting);
                        this.Controls.Add(btnSetting);
                        // With the designer values (Exit at left 10, width 74, top 323) the button
                        // lands at x = 10 + 74 + 10 = 94, y = 323.
                        btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, this.btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        // This position is taken from btnSetting, so btnSetting must be placed
                        // first.
                        iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10,
                            btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                        btnSetting.Location = new System.Drawing.Point(this.tbConfiguration.Width - btnSetting.Width - 30,
                            this.tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                else
                {
                    // With the designer values, x = 629 - 254 - 30 = 345 and y = (25 + 286) - 27 -
                    // 30 = 254. The same placement is used for local sessions of a non-ru87K
                    // module.
                    btnSetting.Location = new System.Drawing.Point(this.tbConfiguration.Width - btnSetting.Width - 30,
                            this.tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                // Set after placement, so the positions above were computed from the designer
                // height of 27.
                this.btnSetting.Height = this.btnExit.Height;
                // With the designer values (Exit at top 323, height 24, status bar 24), the height
                // is 323 + 24 + 24 + 35 = 406.
                this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height + 35;

                // With the designer values this is 4 + 629 + 25 = 658.
                this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;

                if ((gIO.module.autoConfig == true) && (this.gIO.isOffline == false))
                {
                     this.btnSetting.Enabled = false;
                }
                
                this.activated = false;
                uiCtrl.GetUIText();
                // English UI text is saved once per gIO. LangSaved stops later loads from saving
                // it again.
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();

                
                // GetConfig fills gIO, useTT and useFF by reference, so it has to run before
                // anything below reads gIO.
                ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);  
                
                // Blocks the UI thread for 100 ms between reading the module configuration and the
                // VW read-back.
                System.Threading.Thread.Sleep(100);
                // The 1500 timeout is set before GetVWConfig so that the first read-back uses it.
                // UI_VW_Closing sets it to 300.
                gIO.useTimeout = 1500;
                GetVWConfig();
                // Shows 3000 on the first load, since btnSetting_Click is the only place that
                // changes timerInterval.
                this.txtTimeout.Text = timerInterval.ToString();

                // Online (gIO.isOffline false), the eight read buttons start disabled.
                if (gIO.isOffline == false)
                {
                    this.btnReadVW0.Enabled = false;
                    this.btnReadVW1.Enabled = false;
                    this.btnReadVW2.Enabled = false;
                    this.btnReadVW3.Enabled = false;
                    this.btnReadVW4.Enabled = false;
                    this.btnReadVW5.Enabled = false;
                    this.btnReadVW6.Enabled = false;
                    this.btnReadVW7.Enabled = false;
                }
                // Remote shows firmware plus the offline tag, offline alone omits firmware, and
                // online shows firmware only. Firmware prints as four upper-case hex digits, so
                // 258 gives "0102".
                if (gIO.isRemote)
                {
                    this.Text = uiCtrl.ID + " Firmware[" +
                    string.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                else if (gIO.isOffline && (!gIO.isRemote))
                {
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                }
                else
                    this.Text = uiCtrl.ID + " Firmware[" +
                    string.Format("{0:X4}",uiCtrl.Firmware) + "]";
                // LoadVer runs last inside the try, so an earlier exception leaves lstAbout empty.
                LoadVer();
            }
            catch (Exception exx)
            {
                EventCenter.Raise(exx.Message, "Exception at FormLoad");
            }
            
            // This runs after the try, so the summary refreshes even if loading threw.
            summary.UpdateSummarize();

            // tmrRefresh runs only in doModel mode. Its 2000 start value is replaced after the
            // first tick by the measured loop time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Unlike the getters, this does not catch exceptions from the protocol call; they reach
        /// the caller.
        /// </summary>
        public short SetTriggerTime(short triggerTime)
        {
            short ret = -1;
            string id = uiCtrl.ID;
            CmdDebug cdb = new CmdDebug("SetVW_TriggerTime");
            // Returns the protocol call's code, and SetVWConfig treats 0 as success.
            ret = VWProtocol.SetVW_TriggerTime(gIO, ref cdb, triggerTime);
            return ret;
        }

        /// <summary>
        /// Returns -1 when the protocol call throws, after reporting it through EventCenter.
        /// </summary>
        public short GetTriggerTime(ref short triggerTime)
        {
            short ret = -1;
            string id = uiCtrl.ID;
            // cdb is passed by reference, so the cmd and rec values put into the error text can
            // hold what the protocol call stored in it.
            CmdDebug cdb = new CmdDebug("GetVW_TriggerTime");
            try
            {
                ret = VWProtocol.GetVW_TriggerTime(gIO, ref cdb, ref triggerTime);
            }
            catch (Exception exx)
            {
                EventCenter.Raise(exx.Message, "Exception at GetTriggerTime" + cdb.cmd + "===" + cdb.rec);
            }
            return ret;
        }

        /// <summary>
        /// Same pattern as SetTriggerTime with no catch. A throw here leaves SetVWConfig before the
        /// trigger write and lands in btnSetting_Click's catch.
        /// </summary>
        public short SetFreqIndex(short freqIndex)
        {
            short ret = -1;
            string id = uiCtrl.ID;
            CmdDebug cdb = new CmdDebug("SetVW_FreqIndex");
            ret = VWProtocol.SetVW_FreqIndex(gIO, ref cdb, freqIndex);
            return ret;
        }

        /// <summary>
        /// On a throw the error is raised and -1 is returned. GetVWConfig starts freqIndex at 0, so
        /// a value the call never touched selects the first combo item.
        /// </summary>
        public short GetFreqIndex(ref short freqIndex)
        {
            short ret = -1;
            string id = uiCtrl.ID;
            CmdDebug cdb = new CmdDebug("GetVW_TriggerTime");
            try
            {
                ret = VWProtocol.GetVW_FreqIndex(gIO, ref cdb, ref freqIndex);
            }
            catch (Exception exx)
            {
                EventCenter.Raise(exx.Message, "Exception at GetFreqIndex," + cdb.cmd + "===" + cdb.rec);
            }
            return ret;
        }

        /// <summary>
        /// The read helpers return the protocol result without catching. Exceptions reach
        /// RunMonitor, which shows them in the status bar.
        /// </summary>
        public short ReadBoard_Ch_Freq(short bIndex, short cIndex, ref float freq)
        {
            // RunMonitor and RunModel ignore this result, so the text box shows whatever freq
            // holds afterwards, which is 0 if the call never assigned it.
            short ret = 0;
            // With bIndex 2 and cIndex 3 the label is "VW_Board_2Ch_3". The other three readers
            // build the same label.
            CmdDebug cdb = new CmdDebug("VW_Board_" + bIndex.ToString() + "Ch_" + cIndex.ToString());
            ret = VWProtocol.GetVW_Board_Ch_Freq(gIO, ref cdb, bIndex, cIndex, ref freq);
            return ret;
        }

        /// <summary>
        /// Step 2 of the cycle; its value goes to the thermistor column.
        /// </summary>
        public short ReadBoard_Ch_Thermistor(short bIndex, short cIndex, ref float therm)
        {
            short ret = 0;
            CmdDebug cdb = new CmdDebug("VW_Board_" + bIndex.ToString() + "Ch_" + cIndex.ToString());
            ret = VWProtocol.GetVW_Board_Ch_Thermistor(gIO, ref cdb, bIndex, cIndex, ref therm);
            return ret;
        }

        /// <summary>
        /// Step 1 of the cycle; its value goes to the RTD column.
        /// </summary>
        public short ReadBoard_Ch_RTD(short bIndex, short cIndex, ref float rtd)
        {
            short ret = 0;
            CmdDebug cdb = new CmdDebug("VW_Board_" + bIndex.ToString() + "Ch_" + cIndex.ToString());
            ret = VWProtocol.GetVW_Board_Ch_RTD(gIO, ref cdb, bIndex, cIndex, ref rtd);
            return ret;
        }

        /// <summary>
        /// Step 3 and last of the cycle; after it, functionIndex becomes -1.
        /// </summary>
        public short ReadBoard_Ch_Registor(short bIndex, short cIndex, ref float ohm)
        {
            short ret = 0;
            CmdDebug cdb = new CmdDebug("VW_Board_" + bIndex.ToString() + "Ch_" + cIndex.ToString());
            ret = VWProtocol.GetVW_Board_Ch_Registor(gIO, ref cdb, bIndex, cIndex, ref ohm);
            return ret;
        }

        /// <summary>
        /// Called only from btnSetting_Click, inside its try.
        /// </summary>
        private void SetVWConfig()
        {
            short ret = 0;
            short triggerRet = 0;
            // The combo SelectedIndex is sent as the device index, so the item order in cboVWFreq
            // (0 to 4) and cboVWTrigger (0 to 15) is the numbering sent. With nothing selected, -1
            // is sent.
            ret = SetFreqIndex((short)this.cboVWFreq.SelectedIndex);

            triggerRet = SetTriggerTime((short)this.cboVWTrigger.SelectedIndex);

            // The settings are read back into the combos when at least one of the two writes
            // returned 0.
            if ((ret == 0) || (triggerRet == 0))
                GetVWConfig();
        }

        /// <summary>
        /// The frequency result code is not checked, so the trigger read runs either way. Each
        /// SelectedIndex assignment also raises that combo's SelectedIndexChanged event.
        /// </summary>
        private void GetVWConfig()
        {
            short ret = 0;
            short freqIndex = 0;
            ret = GetFreqIndex(ref freqIndex);            
            // The returned index must lie within the combo's items (0 to 4 here, 0 to 15 for the
            // trigger), or ComboBox.SelectedIndex throws ArgumentOutOfRangeException. If the read
            // leaves the value untouched, 0 selects the default entry.
            this.cboVWFreq.SelectedIndex = freqIndex;
            short triggerTime = 0;
            GetTriggerTime(ref triggerTime);
            this.cboVWTrigger.SelectedIndex = triggerTime;
        }

        /// <summary>
        /// Each entry is the assembly name followed by ".dll Version :" and its version.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + this.assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            if(this.gIO.isRemote)
                lstAbout.Items.Add(this.iniCtrl.assemName + ".dll Version :" + this.iniCtrl.assemName);
        }        

        /// <summary>
        /// Shared Click handler for all eight read buttons. It only arms the cycle; the reads
        /// happen on later RunMonitor calls such as those from tmrRefresh_Tick. Pressing the
        /// still-enabled button again restarts the cycle at step 0.
        /// </summary>
        private void ReadVWSensor(object sender, System.EventArgs e)
        {
            // A board address must be chosen before any channel can be read.
            if (boardIndex == -1)
                MessageBox.Show("Please Slect Address For VW Sensor Board", "Warnning");
            else
            {
                functionIndex = 0;
                // Button Tags hold 1-based channel numbers, "1" for btnReadVW0 up to "8" for
                // btnReadVW7. So selectChIndex runs 1..8 and the text box arrays are indexed with
                // selectChIndex-1.
                selectChIndex = short.Parse(((System.Windows.Forms.Button)sender).Tag.ToString());
                BeginReadCh(selectChIndex);
            }
        }

        /// <summary>
        /// With chIndex 3 only btnReadVW2 ("Read CH3") stays enabled, so no other channel can be
        /// started until the cycle ends.
        /// </summary>
        private void BeginReadCh(int chIndex)
        {
            Button[] btns = { btnReadVW0, btnReadVW1, btnReadVW2, btnReadVW3, btnReadVW4, btnReadVW5, btnReadVW6, btnReadVW7 };
            for (int i = 0; i < 8; i++)
            {
                // chIndex is 1-based, hence i+1. Only the pressed channel's button stays enabled
                // while its four-step read is in progress.
                if(i+1 == chIndex)    
                    btns[i].Enabled = true; 
                else
                    btns[i].Enabled = false;
            }
        }

        /// <summary>
        /// Called when a cycle ends and when the address changes. Unlike BeginReadCh it ignores the
        /// channel and enables all eight buttons.
        /// </summary>
        private void EndReadCh()
        {
            Button[] btns = { btnReadVW0, btnReadVW1, btnReadVW2, btnReadVW3, btnReadVW4, btnReadVW5, btnReadVW6, btnReadVW7 };
            for (int i = 0; i < 8; i++)
            {
                btns[i].Enabled = true;
            }
        }

        /// <summary>
        /// This is the same four-step cycle as RunMonitor, without loop timing or gIO flags. It
        /// sleeps 5 ms and then calls Application.DoEvents, which can run other event handlers
        /// before it returns.
        /// </summary>
        private void RunModel()
        {
            int WhereAmI = 0;
            float freqValue = 0;
            float rtdValue = 0;
            float thermistorValue = 0;
            float registorValue = 0;
            TextBox[] freqBox = { txtFreq0, txtFreq1, txtFreq2, txtFreq3, txtFreq4, txtFreq5, txtFreq6, txtFreq7 };
            TextBox[] rtdBox = { txtRTD0, txtRTD1, txtRTD2, txtRTD3, txtRTD4, txtRTD5, txtRTD6, txtRTD7 };
            TextBox[] thermistorBox = { txtThermistor0, txtThermistor1, txtThermistor2, txtThermistor3, 
                                            txtThermistor4 ,txtThermistor5, txtThermistor6, txtThermistor7 };
            TextBox[] registorBox = { txtRegister0, txtRegister1, txtRegister2, txtRegister3, 
                                        txtRegister4, txtRegister5, txtRegister6, txtRegister7 };
            if (runFlag)
            {
                try
                {
                    if (selectChIndex > 0)
                    {
                        if ((boardIndex < 0)||(functionIndex < 0))
                        {
                        }
                        else
                        {
                            switch (functionIndex)
                            {
                                case 0:
                                    ReadBoard_Ch_Freq(boardIndex, selectChIndex, ref freqValue);
                                    freqBox[selectChIndex-1].Text = Utility.Float2Str(freqValue, 4, 3);

                                    break;
                                case 1:
                                    ReadBoard_Ch_RTD(boardIndex, selectChIndex, ref rtdValue);
                                    rtdBox[selectChIndex-1].Text = Utility.Float2Str(rtdValue, 4, 3);
                                    break;
                                case 2:
                                    ReadBoard_Ch_Thermistor(boardIndex, selectChIndex, ref thermistorValue);
                                    thermistorBox[selectChIndex-1].Text = Utility.Float2Str(thermistorValue, 4, 3);

                                    break;
                                case 3:
                                    ReadBoard_Ch_Registor(boardIndex, selectChIndex, ref registorValue);
                                    registorBox[selectChIndex-1].Text = Utility.Float2Str(registorValue, 4, 3);
                                    break;
                            }
                            functionIndex++;
                            if (functionIndex > 3)
                            {
                                functionIndex = -1;
                                timer1.Enabled = false;
                                EndReadCh();
                            }
                        }
                        WhereAmI = functionIndex;
                    }
                    // This also runs when no channel is selected, so every call with runFlag set
                    // pauses 5 ms and pumps messages.
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception exx)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + WhereAmI.ToString() + exx.Message;
                }
            }
        }

        /// <summary>
        /// Runs one step of the channel read and times it, and returns the elapsed ticks of this
        /// call. gIO.updateFinished is false while the step runs. gIO.hasFinishFirstUpdate is set
        /// even when a step throws.
        /// </summary>
        public uint RunMonitor()
        {
            int WhereAmI = 0;
            float freqValue = 0;
            float rtdValue = 0;
            float thermistorValue = 0;
            float registorValue = 0;
            TextBox[] freqBox = { txtFreq0, txtFreq1, txtFreq2, txtFreq3, txtFreq4, txtFreq5, txtFreq6, txtFreq7 };
            TextBox[] rtdBox = { txtRTD0, txtRTD1, txtRTD2, txtRTD3, txtRTD4, txtRTD5, txtRTD6, txtRTD7 };
            TextBox[] thermistorBox = { txtThermistor0, txtThermistor1, txtThermistor2, txtThermistor3, 
                                            txtThermistor4 ,txtThermistor5, txtThermistor6, txtThermistor7 };
            TextBox[] registorBox = { txtRegister0, txtRegister1, txtRegister2, txtRegister3, 
                                        txtRegister4, txtRegister5, txtRegister6, txtRegister7 };
            // RunMonitor takes the start tick before any flag changes, so the measured time
            // includes the whole step.
            startLoopTime = gIO.GetTicks();
            // Cleared here and set true again on every path out of the try, so timer1_Tick and
            // UI_VW_Closing see false only while a step is running.
            gIO.updateFinished = false;            
            
            try
            {
                if (runFlag)
                {
                    // Until a read button has been pressed, selectChIndex is -1 and nothing is
                    // read.
                    if (selectChIndex > 0)
                    {
                        // boardIndex stays -1 until an address is chosen, and functionIndex is -1
                        // after a finished cycle. Either case skips the read, but oneLoopTime is
                        // still updated below.
                        if ((boardIndex < 0) || (functionIndex < 0))
                        {
                        }
                        else
                        {
                            // Each call performs one step of a four-step cycle for the selected
                            // channel: 0 reads frequency, 1 RTD, 2 thermistor, 3 resistance. A
                            // full channel read therefore takes four calls of this method.
                            switch (functionIndex)
                            {
                                case 0:
                                    ReadBoard_Ch_Freq(boardIndex, selectChIndex, ref freqValue);
                                    freqBox[selectChIndex-1].Text = Utility.Float2Str(freqValue, 4, 3);

                                    break;
                                case 1:
                                    ReadBoard_Ch_RTD(boardIndex, selectChIndex, ref rtdValue);
                                    rtdBox[selectChIndex-1].Text = Utility.Float2Str(rtdValue, 4, 3);
                                    break;
                                case 2:
                                    ReadBoard_Ch_Thermistor(boardIndex, selectChIndex, ref thermistorValue);
                                    thermistorBox[selectChIndex-1].Text = Utility.Float2Str(thermistorValue, 4, 3);

                                    break;
                                case 3:
                                    ReadBoard_Ch_Registor(boardIndex, selectChIndex, ref registorValue);
                                    registorBox[selectChIndex-1].Text = Utility.Float2Str(registorValue, 4, 3);
                                    break;
                            }
                            functionIndex++;
                            // After step 3 the index becomes -1, which the guard above treats as
                            // idle. timer1 stops and all read buttons are enabled again.
                            // ReadVWSensor sets it back to 0 to start a new cycle.
                            if (functionIndex > 3)
                            {
                                functionIndex = -1;
                                timer1.Enabled = false;
                                EndReadCh();
                            }
                        }
                        // WhereAmI is assigned only after the switch, so an exception inside a
                        // read reports step 0 in the status bar.
                        WhereAmI = functionIndex;
                    }
                    // The loop time is the configured interval plus this call's elapsed ticks.
                    // With timerInterval 3000 and a call taking 40 ticks, oneLoopTime is 3040.
                    gIO.oneLoopTime = this.timerInterval + gIO.GetTicks() - startLoopTime;
                    gIO.updateFinished = true;
                }
                else
                {
                    // With runFlag false nothing is measured, and oneLoopTime keeps its last
                    // value.
                    gIO.updateFinished = true;
                }
            }
            catch(Exception exx)
            {
                // The flag is set on failure too, so timer1_Tick and UI_VW_Closing can still
                // finish the session.
                statusBar.Text = "RunMonitor Exception at step  " + WhereAmI.ToString() + exx.Message;
                gIO.updateFinished = true;
            }
            gIO.hasFinishFirstUpdate = true;
            // Ticks since startLoopTime, taken again after the flag updates. The callers in this
            // class ignore the value.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }        

        private void cboVWAddress_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // boardIndex equals the position in cboVWAddress, whose nine items are "0" to "8". It
            // stays -1 until an address is chosen; with a board chosen the read buttons, disabled
            // online at load, can be used.
            this.boardIndex = (short)cboVWAddress.SelectedIndex;
            // functionIndex is left alone, so a cycle in progress keeps advancing even though all
            // buttons are enabled again.
            EndReadCh();
        }

		/// <summary>
		/// Applies the timer period first. Then, under Var.waitFlag, it writes the VW settings and
		/// the module configuration, and for remote sessions calls iniCtrl.ToRemote.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
            // A positive whole number in txtTimeout no larger than 32767 sets the timer1 period
            // and is added into gIO.oneLoopTime; other text keeps the current period.
            short newInterval;
            // "2500" sets 2500, while "0", "-5", "abc" and "40000" fail this test and keep the
            // current period.
            if (short.TryParse(txtTimeout.Text, out newInterval) && newInterval > 0)
            {
                timerInterval = newInterval;
                timer1.Interval = timerInterval;
            }
            Var.waitFlag = true;
            // When Var.waitReady returns false nothing is written, and only the period above has
            // changed.
            if (Var.waitReady())
            {
                try
                {
                    // The frequency range and trigger time are written before the general module
                    // configuration.
                    SetVWConfig();
                    byte type = 64;
                    short ret = 0;
                    ret = ioConfig.UpdateModuleConfig(ref gIO, type);
                    // A non-zero result stops polling and closes the form.
                    if (ret != 0)
                    {
                        Var.waitFlag = false;
                        timer1.Enabled = false;
                        runFlag = false;
                        // Close leads to UI_VW_Closing, but this handler still continues to the
                        // isRemote check below.
                        this.Close();
                    }
                    if (gIO.isRemote)
                        this.iniCtrl.ToRemote();
                }
                catch (Exception exx)
                {
                    // The flag is cleared here and again after the catch.
                    Var.waitFlag = false;
                    EventCenter.Raise(exx.Message, "Show type code error");
                }

            }
            // The wait flag is cleared on every normal exit from this handler, including when
            // waitReady refused.
            Var.waitFlag = false;
           
		}

		/// <summary>
		/// Ticks every timer1.Interval ms after UI_VW_Closing starts it, and stops itself once
		/// gIO.updateFinished is seen.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            waitTicks++;
            // timer1 wraps up only once gIO.updateFinished is set. Until then each tick just
            // counts in waitTicks.
            if (gIO.updateFinished)
            {
                // gIO.quit is set before any pool file is saved.
                gIO.quit = true;
                runFlag = false;
                // Pool files are saved only in debug mode: the Modbus pool for useProtocol 1 and
                // above, the other pool below 1.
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
                // Marks the session finished, so canShutdown becomes true and the next activation
                // may start a monitor step again.
                this.activated = false;
                updateFinished = true;
                this.canShutdown = true;
                timer1.Enabled = false;
            }
		}

        /// <summary>
        /// e.Cancel is never set, so the form closes whichever branch runs. With gIO.updateFinished
        /// false, the handlers stay subscribed and timer1 is started instead.
        /// </summary>
        private void UI_VW_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Polling is stopped and the I/O timeout shortened before the finished check below.
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            // The shorter timeout is set before the 100 ms pause and the finished check.
            // UI_VW_Load sets it to 1500 again on the next load.
            gIO.useTimeout = 300;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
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
                // Handlers are unsubscribed only when gIO.updateFinished is true; otherwise they
                // stay attached to EventCenter.
                if (gIO.updateFinished)
                {
                    this.activated = false;
                    updateFinished = true;
                    this.canShutdown = true;
                    // Removing a delegate that was never added is a no-op in C#, so this line also
                    // holds when needShow was false.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if(gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);              
                    }
                }
            }
            else
                timer1.Enabled = true;
        }

        /// <summary>
        /// 當按鈕按下讓UI彈回當前畫面
        /// </summary>
        public void UI_Activated()
        {
            // Any state other than Normal, maximized as well as minimized, is shown and reset.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();

                //傳回視窗狀態為一般 (我是取消最小化)
                this.WindowState = FormWindowState.Normal;
            }

            // Activate can raise the form's Activated event, which reaches UI_VW_Activated and may
            // run one monitor step.
            this.Activate();
            this.Focus();
            updateCount++;

            // gotFocus is set once the form has been brought up more than four times, or after a
            // mouse move over the form or a tab change.
            if ((updateCount > 4) || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        private void UI_VW_Activated(object sender, System.EventArgs e)
        {
            // Only the first Activated event after load, or after timer1 has wrapped up, raises
            // OnActivateUIEvent and runs a monitor step. Later focus changes do nothing.
            if (!activated)
            {
                // The activation event goes out before runFlag is set, so its handlers run before
                // this form's monitor step.
                EventCenter.OnActivateUIEvent(this.gIO);
                activated = true;
                runFlag = true;
                RunMonitor();
            }   
        }

        /// <summary>
        /// timer1 is stopped before Close, but UI_VW_Closing starts it again if gIO.updateFinished
        /// is false.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;
            this.Close();
        }
        #region event handleing
        /// <summary>
        /// Subscribed in the constructor only in doModel mode.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Events are ignored until the form has been activated. MessageBox.Show takes text
            // then caption, so exceptionSource is the body and msg the title.
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Handles EventCenter.doConfigEvent, which is subscribed only in doModel mode. Events that
        /// arrive before the first activation, or after timer1_Tick clears activated, are dropped.
        /// Grades not listed below do nothing.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case (int)ConfigEvent.Message:
                    case (int)ConfigEvent.EventLog:
                        // Under-range, exceed-range and host WDT titles stay out of the event log
                        // but still reach the status bar.
                        if (title.IndexOf("Analog Input Under Range") >= 0 ||
                            title.IndexOf("Analog Input Exceed Range") >= 0 ||
                            title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                            evLog.OnMessage(title, message);
                        // Only the Message grade refreshes the summary; EventLog does not.
                        if (grade == (int)ConfigEvent.Message)
                            summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Processes pending window messages so the status text paints. Other
                        // handlers, including timer ticks, can run before it returns.
                        Application.DoEvents();
                        break;
                    // The box is shown first, and the log entry is written only after it is
                    // dismissed.
                    case (int)ConfigEvent.Warning:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // This grade ends the session: polling stops and the form closes.
                    case (int)ConfigEvent.IfCloseDlg:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        // Close leads to UI_VW_Closing, which decides whether the handlers are
                        // unsubscribed.
                        this.Close();
                        break;
                    case (int)ConfigEvent.CommConfigError:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case (int)ConfigEvent.RemindSet:
                        // The caption here is the title, while CommConfigError above uses the
                        // message as caption.
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }
        #endregion

        private void cboVWTrigger_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }
        
        private void UI_VW_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.keyPressed = true;
        }

        /// <summary>
        /// Var.ui_activated is read and cleared in UI_Activated.
        /// </summary>
        private void tabVW_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// Runs on the UI thread in doModel mode, one monitor step per tick.
        /// </summary>
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            // While btnSetting_Click holds Var.waitFlag, refresh ticks do nothing, so no monitor
            // step runs between its configuration writes.
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                // While gIO.stopUpdate is set, no step runs and the interval stays as it was.
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    // The refresh period follows the last measured loop, so with oneLoopTime 3040
                    // the next tick comes after 3140. Timer.Interval throws for values below 1, so
                    // the cast result must be positive.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_VW));
            this.lbRR0 = new System.Windows.Forms.Label();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.tbVW = new System.Windows.Forms.TabPage();
            this.txtRegister7 = new System.Windows.Forms.TextBox();
            this.lbRR7 = new System.Windows.Forms.Label();
            this.txtRegister6 = new System.Windows.Forms.TextBox();
            this.lbRR6 = new System.Windows.Forms.Label();
            this.txtRegister5 = new System.Windows.Forms.TextBox();
            this.lbRR5 = new System.Windows.Forms.Label();
            this.txtRegister4 = new System.Windows.Forms.TextBox();
            this.lbRR4 = new System.Windows.Forms.Label();
            this.txtRegister3 = new System.Windows.Forms.TextBox();
            this.lbRR3 = new System.Windows.Forms.Label();
            this.txtRegister2 = new System.Windows.Forms.TextBox();
            this.lbRR2 = new System.Windows.Forms.Label();
            this.txtRegister1 = new System.Windows.Forms.TextBox();
            this.lbRR1 = new System.Windows.Forms.Label();
            this.txtThermistor7 = new System.Windows.Forms.TextBox();
            this.lbTT7 = new System.Windows.Forms.Label();
            this.txtThermistor6 = new System.Windows.Forms.TextBox();
            this.lbTT6 = new System.Windows.Forms.Label();
            this.txtThermistor5 = new System.Windows.Forms.TextBox();
            this.lbTT5 = new System.Windows.Forms.Label();
            this.txtThermistor4 = new System.Windows.Forms.TextBox();
            this.lbTT4 = new System.Windows.Forms.Label();
            this.txtThermistor3 = new System.Windows.Forms.TextBox();
            this.lbTT3 = new System.Windows.Forms.Label();
            this.txtThermistor2 = new System.Windows.Forms.TextBox();
            this.lbTT2 = new System.Windows.Forms.Label();
            this.txtThermistor1 = new System.Windows.Forms.TextBox();
            this.lbTT1 = new System.Windows.Forms.Label();
            this.txtRTD7 = new System.Windows.Forms.TextBox();
            this.lbRT7 = new System.Windows.Forms.Label();
            this.txtRTD6 = new System.Windows.Forms.TextBox();
            this.lbRT6 = new System.Windows.Forms.Label();
            this.txtRTD5 = new System.Windows.Forms.TextBox();
            this.lbRT5 = new System.Windows.Forms.Label();
            this.txtRTD4 = new System.Windows.Forms.TextBox();
            this.lbRT4 = new System.Windows.Forms.Label();
            this.txtRTD3 = new System.Windows.Forms.TextBox();
            this.lbRT3 = new System.Windows.Forms.Label();
            this.txtRTD2 = new System.Windows.Forms.TextBox();
            this.lbRT2 = new System.Windows.Forms.Label();
            this.txtRTD1 = new System.Windows.Forms.TextBox();
            this.lbRT1 = new System.Windows.Forms.Label();
            this.txtFreq7 = new System.Windows.Forms.TextBox();
            this.lbHz7 = new System.Windows.Forms.Label();
            this.txtFreq6 = new System.Windows.Forms.TextBox();
            this.lbHz6 = new System.Windows.Forms.Label();
            this.txtFreq5 = new System.Windows.Forms.TextBox();
            this.lbHz5 = new System.Windows.Forms.Label();
            this.txtFreq4 = new System.Windows.Forms.TextBox();
            this.lbHz4 = new System.Windows.Forms.Label();
            this.txtFreq3 = new System.Windows.Forms.TextBox();
            this.lbHz3 = new System.Windows.Forms.Label();
            this.txtFreq2 = new System.Windows.Forms.TextBox();
            this.lbHz2 = new System.Windows.Forms.Label();
            this.txtFreq1 = new System.Windows.Forms.TextBox();
            this.lbHz1 = new System.Windows.Forms.Label();
            this.txtRegister0 = new System.Windows.Forms.TextBox();
            this.txtThermistor0 = new System.Windows.Forms.TextBox();
            this.txtRTD0 = new System.Windows.Forms.TextBox();
            this.txtFreq0 = new System.Windows.Forms.TextBox();
            this.cboVWAddress = new System.Windows.Forms.ComboBox();
            this.btnReadVW7 = new System.Windows.Forms.Button();
            this.btnReadVW5 = new System.Windows.Forms.Button();
            this.btnReadVW6 = new System.Windows.Forms.Button();
            this.btnReadVW3 = new System.Windows.Forms.Button();
            this.btnReadVW4 = new System.Windows.Forms.Button();
            this.btnReadVW2 = new System.Windows.Forms.Button();
            this.btnReadVW1 = new System.Windows.Forms.Button();
            this.lbRegistor = new System.Windows.Forms.Label();
            this.lbThermistor = new System.Windows.Forms.Label();
            this.lbRTD = new System.Windows.Forms.Label();
            this.lbVWSampleFreq = new System.Windows.Forms.Label();
            this.lbBoard = new System.Windows.Forms.Label();
            this.lbTT0 = new System.Windows.Forms.Label();
            this.lbRT0 = new System.Windows.Forms.Label();
            this.lbHz0 = new System.Windows.Forms.Label();
            this.btnReadVW0 = new System.Windows.Forms.Button();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tabVW = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbms = new System.Windows.Forms.Label();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.cboVWTrigger = new System.Windows.Forms.ComboBox();
            this.lbVWTrigger = new System.Windows.Forms.Label();
            this.cboVWFreq = new System.Windows.Forms.ComboBox();
            this.lbFreqSelection = new System.Windows.Forms.Label();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbVW.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.tabVW.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbRR0
            // 
            this.lbRR0.BackColor = System.Drawing.Color.White;
            this.lbRR0.Location = new System.Drawing.Point(570, 46);
            this.lbRR0.Name = "lbRR0";
            this.lbRR0.Size = new System.Drawing.Size(35, 20);
            this.lbRR0.Text = "ohm";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(615, 258);
            this.lstAbout.TabIndex = 0;
            // 
            // tbVW
            // 
            this.tbVW.Controls.Add(this.txtRegister7);
            this.tbVW.Controls.Add(this.lbRR7);
            this.tbVW.Controls.Add(this.txtRegister6);
            this.tbVW.Controls.Add(this.lbRR6);
            this.tbVW.Controls.Add(this.txtRegister5);
            this.tbVW.Controls.Add(this.lbRR5);
            this.tbVW.Controls.Add(this.txtRegister4);
            this.tbVW.Controls.Add(this.lbRR4);
            this.tbVW.Controls.Add(this.txtRegister3);
            this.tbVW.Controls.Add(this.lbRR3);
            this.tbVW.Controls.Add(this.txtRegister2);
            this.tbVW.Controls.Add(this.lbRR2);
            this.tbVW.Controls.Add(this.txtRegister1);
            this.tbVW.Controls.Add(this.lbRR1);
            this.tbVW.Controls.Add(this.txtThermistor7);
            this.tbVW.Controls.Add(this.lbTT7);
            this.tbVW.Controls.Add(this.txtThermistor6);
            this.tbVW.Controls.Add(this.lbTT6);
            this.tbVW.Controls.Add(this.txtThermistor5);
            this.tbVW.Controls.Add(this.lbTT5);
            this.tbVW.Controls.Add(this.txtThermistor4);
            this.tbVW.Controls.Add(this.lbTT4);
            this.tbVW.Controls.Add(this.txtThermistor3);
            this.tbVW.Controls.Add(this.lbTT3);
            this.tbVW.Controls.Add(this.txtThermistor2);
            this.tbVW.Controls.Add(this.lbTT2);
            this.tbVW.Controls.Add(this.txtThermistor1);
            this.tbVW.Controls.Add(this.lbTT1);
            this.tbVW.Controls.Add(this.txtRTD7);
            this.tbVW.Controls.Add(this.lbRT7);
            this.tbVW.Controls.Add(this.txtRTD6);
            this.tbVW.Controls.Add(this.lbRT6);
            this.tbVW.Controls.Add(this.txtRTD5);
            this.tbVW.Controls.Add(this.lbRT5);
            this.tbVW.Controls.Add(this.txtRTD4);
            this.tbVW.Controls.Add(this.lbRT4);
            this.tbVW.Controls.Add(this.txtRTD3);
            this.tbVW.Controls.Add(this.lbRT3);
            this.tbVW.Controls.Add(this.txtRTD2);
            this.tbVW.Controls.Add(this.lbRT2);
            this.tbVW.Controls.Add(this.txtRTD1);
            this.tbVW.Controls.Add(this.lbRT1);
            this.tbVW.Controls.Add(this.txtFreq7);
            this.tbVW.Controls.Add(this.lbHz7);
            this.tbVW.Controls.Add(this.txtFreq6);
            this.tbVW.Controls.Add(this.lbHz6);
            this.tbVW.Controls.Add(this.txtFreq5);
            this.tbVW.Controls.Add(this.lbHz5);
            this.tbVW.Controls.Add(this.txtFreq4);
            this.tbVW.Controls.Add(this.lbHz4);
            this.tbVW.Controls.Add(this.txtFreq3);
            this.tbVW.Controls.Add(this.lbHz3);
            this.tbVW.Controls.Add(this.txtFreq2);
            this.tbVW.Controls.Add(this.lbHz2);
            this.tbVW.Controls.Add(this.txtFreq1);
            this.tbVW.Controls.Add(this.lbHz1);
            this.tbVW.Controls.Add(this.txtRegister0);
            this.tbVW.Controls.Add(this.txtThermistor0);
            this.tbVW.Controls.Add(this.txtRTD0);
            this.tbVW.Controls.Add(this.txtFreq0);
            this.tbVW.Controls.Add(this.cboVWAddress);
            this.tbVW.Controls.Add(this.btnReadVW7);
            this.tbVW.Controls.Add(this.btnReadVW5);
            this.tbVW.Controls.Add(this.btnReadVW6);
            this.tbVW.Controls.Add(this.btnReadVW3);
            this.tbVW.Controls.Add(this.btnReadVW4);
            this.tbVW.Controls.Add(this.btnReadVW2);
            this.tbVW.Controls.Add(this.btnReadVW1);
            this.tbVW.Controls.Add(this.lbRegistor);
            this.tbVW.Controls.Add(this.lbThermistor);
            this.tbVW.Controls.Add(this.lbRTD);
            this.tbVW.Controls.Add(this.lbVWSampleFreq);
            this.tbVW.Controls.Add(this.lbBoard);
            this.tbVW.Controls.Add(this.lbRR0);
            this.tbVW.Controls.Add(this.lbTT0);
            this.tbVW.Controls.Add(this.lbRT0);
            this.tbVW.Controls.Add(this.lbHz0);
            this.tbVW.Controls.Add(this.btnReadVW0);
            this.tbVW.Location = new System.Drawing.Point(4, 25);
            this.tbVW.Name = "tbVW";
            this.tbVW.Size = new System.Drawing.Size(629, 286);
            this.tbVW.Text = "VW Sensor Test";
            // 
            // txtRegister7
            // 
            this.txtRegister7.Location = new System.Drawing.Point(472, 231);
            this.txtRegister7.Name = "txtRegister7";
            this.txtRegister7.Size = new System.Drawing.Size(90, 23);
            this.txtRegister7.TabIndex = 223;
            // 
            // lbRR7
            // 
            this.lbRR7.BackColor = System.Drawing.Color.White;
            this.lbRR7.Location = new System.Drawing.Point(570, 231);
            this.lbRR7.Name = "lbRR7";
            this.lbRR7.Size = new System.Drawing.Size(35, 20);
            this.lbRR7.Text = "ohm";
            // 
            // txtRegister6
            // 
            this.txtRegister6.Location = new System.Drawing.Point(472, 204);
            this.txtRegister6.Name = "txtRegister6";
            this.txtRegister6.Size = new System.Drawing.Size(90, 23);
            this.txtRegister6.TabIndex = 220;
            // 
            // lbRR6
            // 
            this.lbRR6.BackColor = System.Drawing.Color.White;
            this.lbRR6.Location = new System.Drawing.Point(570, 204);
            this.lbRR6.Name = "lbRR6";
            this.lbRR6.Size = new System.Drawing.Size(35, 20);
            this.lbRR6.Text = "ohm";
            // 
            // txtRegister5
            // 
            this.txtRegister5.Location = new System.Drawing.Point(472, 178);
            this.txtRegister5.Name = "txtRegister5";
            this.txtRegister5.Size = new System.Drawing.Size(90, 23);
            this.txtRegister5.TabIndex = 217;
            // 
            // lbRR5
            // 
            this.lbRR5.BackColor = System.Drawing.Color.White;
            this.lbRR5.Location = new System.Drawing.Point(570, 178);
            this.lbRR5.Name = "lbRR5";
            this.lbRR5.Size = new System.Drawing.Size(35, 20);
            this.lbRR5.Text = "ohm";
            // 
            // txtRegister4
            // 
            this.txtRegister4.Location = new System.Drawing.Point(472, 151);
            this.txtRegister4.Name = "txtRegister4";
            this.txtRegister4.Size = new System.Drawing.Size(90, 23);
            this.txtRegister4.TabIndex = 214;
            // 
            // lbRR4
            // 
            this.lbRR4.BackColor = System.Drawing.Color.White;
            this.lbRR4.Location = new System.Drawing.Point(570, 151);
            this.lbRR4.Name = "lbRR4";
            this.lbRR4.Size = new System.Drawing.Size(35, 20);
            this.lbRR4.Text = "ohm";
            // 
            // txtRegister3
            // 
            this.txtRegister3.Location = new System.Drawing.Point(472, 124);
            this.txtRegister3.Name = "txtRegister3";
            this.txtRegister3.Size = new System.Drawing.Size(90, 23);
            this.txtRegister3.TabIndex = 211;
            // 
            // lbRR3
            // 
            this.lbRR3.BackColor = System.Drawing.Color.White;
            this.lbRR3.Location = new System.Drawing.Point(570, 124);
            this.lbRR3.Name = "lbRR3";
            this.lbRR3.Size = new System.Drawing.Size(35, 20);
            this.lbRR3.Text = "ohm";
            // 
            // txtRegister2
            // 
            this.txtRegister2.Location = new System.Drawing.Point(472, 98);
            this.txtRegister2.Name = "txtRegister2";
            this.txtRegister2.Size = new System.Drawing.Size(90, 23);
            this.txtRegister2.TabIndex = 208;
            // 
            // lbRR2
            // 
            this.lbRR2.BackColor = System.Drawing.Color.White;
            this.lbRR2.Location = new System.Drawing.Point(570, 98);
            this.lbRR2.Name = "lbRR2";
            this.lbRR2.Size = new System.Drawing.Size(35, 20);
            this.lbRR2.Text = "ohm";
            // 
            // txtRegister1
            // 
            this.txtRegister1.Location = new System.Drawing.Point(472, 72);
            this.txtRegister1.Name = "txtRegister1";
            this.txtRegister1.Size = new System.Drawing.Size(90, 23);
            this.txtRegister1.TabIndex = 205;
            // 
            // lbRR1
            // 
            this.lbRR1.BackColor = System.Drawing.Color.White;
            this.lbRR1.Location = new System.Drawing.Point(570, 72);
            this.lbRR1.Name = "lbRR1";
            this.lbRR1.Size = new System.Drawing.Size(35, 20);
            this.lbRR1.Text = "ohm";
            // 
            // txtThermistor7
            // 
            this.txtThermistor7.Location = new System.Drawing.Point(353, 231);
            this.txtThermistor7.Name = "txtThermistor7";
            this.txtThermistor7.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor7.TabIndex = 202;
            // 
            // lbTT7
            // 
            this.lbTT7.BackColor = System.Drawing.Color.White;
            this.lbTT7.Location = new System.Drawing.Point(439, 231);
            this.lbTT7.Name = "lbTT7";
            this.lbTT7.Size = new System.Drawing.Size(17, 20);
            this.lbTT7.Text = "C";
            // 
            // txtThermistor6
            // 
            this.txtThermistor6.Location = new System.Drawing.Point(353, 204);
            this.txtThermistor6.Name = "txtThermistor6";
            this.txtThermistor6.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor6.TabIndex = 199;
            // 
            // lbTT6
            // 
            this.lbTT6.BackColor = System.Drawing.Color.White;
            this.lbTT6.Location = new System.Drawing.Point(439, 204);
            this.lbTT6.Name = "lbTT6";
            this.lbTT6.Size = new System.Drawing.Size(17, 20);
            this.lbTT6.Text = "C";
            // 
            // txtThermistor5
            // 
            this.txtThermistor5.Location = new System.Drawing.Point(353, 178);
            this.txtThermistor5.Name = "txtThermistor5";
            this.txtThermistor5.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor5.TabIndex = 196;
            // 
            // lbTT5
            // 
            this.lbTT5.BackColor = System.Drawing.Color.White;
            this.lbTT5.Location = new System.Drawing.Point(439, 178);
            this.lbTT5.Name = "lbTT5";
            this.lbTT5.Size = new System.Drawing.Size(17, 20);
            this.lbTT5.Text = "C";
            // 
            // txtThermistor4
            // 
            this.txtThermistor4.Location = new System.Drawing.Point(353, 151);
            this.txtThermistor4.Name = "txtThermistor4";
            this.txtThermistor4.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor4.TabIndex = 193;
            // 
            // lbTT4
            // 
            this.lbTT4.BackColor = System.Drawing.Color.White;
            this.lbTT4.Location = new System.Drawing.Point(439, 151);
            this.lbTT4.Name = "lbTT4";
            this.lbTT4.Size = new System.Drawing.Size(17, 20);
            this.lbTT4.Text = "C";
            // 
            // txtThermistor3
            // 
            this.txtThermistor3.Location = new System.Drawing.Point(353, 124);
            this.txtThermistor3.Name = "txtThermistor3";
            this.txtThermistor3.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor3.TabIndex = 190;
            // 
            // lbTT3
            // 
            this.lbTT3.BackColor = System.Drawing.Color.White;
            this.lbTT3.Location = new System.Drawing.Point(439, 124);
            this.lbTT3.Name = "lbTT3";
            this.lbTT3.Size = new System.Drawing.Size(17, 20);
            this.lbTT3.Text = "C";
            // 
            // txtThermistor2
            // 
            this.txtThermistor2.Location = new System.Drawing.Point(353, 98);
            this.txtThermistor2.Name = "txtThermistor2";
            this.txtThermistor2.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor2.TabIndex = 187;
            // 
            // lbTT2
            // 
            this.lbTT2.BackColor = System.Drawing.Color.White;
            this.lbTT2.Location = new System.Drawing.Point(439, 98);
            this.lbTT2.Name = "lbTT2";
            this.lbTT2.Size = new System.Drawing.Size(17, 20);
            this.lbTT2.Text = "C";
            // 
            // txtThermistor1
            // 
            this.txtThermistor1.Location = new System.Drawing.Point(353, 72);
            this.txtThermistor1.Name = "txtThermistor1";
            this.txtThermistor1.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor1.TabIndex = 184;
            // 
            // lbTT1
            // 
            this.lbTT1.BackColor = System.Drawing.Color.White;
            this.lbTT1.Location = new System.Drawing.Point(439, 72);
            this.lbTT1.Name = "lbTT1";
            this.lbTT1.Size = new System.Drawing.Size(17, 20);
            this.lbTT1.Text = "C";
            // 
            // txtRTD7
            // 
            this.txtRTD7.Location = new System.Drawing.Point(223, 231);
            this.txtRTD7.Name = "txtRTD7";
            this.txtRTD7.Size = new System.Drawing.Size(80, 23);
            this.txtRTD7.TabIndex = 181;
            // 
            // lbRT7
            // 
            this.lbRT7.BackColor = System.Drawing.Color.White;
            this.lbRT7.Location = new System.Drawing.Point(310, 231);
            this.lbRT7.Name = "lbRT7";
            this.lbRT7.Size = new System.Drawing.Size(24, 20);
            this.lbRT7.Text = "C";
            // 
            // txtRTD6
            // 
            this.txtRTD6.Location = new System.Drawing.Point(223, 204);
            this.txtRTD6.Name = "txtRTD6";
            this.txtRTD6.Size = new System.Drawing.Size(80, 23);
            this.txtRTD6.TabIndex = 178;
            // 
            // lbRT6
            // 
            this.lbRT6.BackColor = System.Drawing.Color.White;
            this.lbRT6.Location = new System.Drawing.Point(310, 204);
            this.lbRT6.Name = "lbRT6";
            this.lbRT6.Size = new System.Drawing.Size(24, 20);
            this.lbRT6.Text = "C";
            // 
            // txtRTD5
            // 
            this.txtRTD5.Location = new System.Drawing.Point(223, 178);
            this.txtRTD5.Name = "txtRTD5";
            this.txtRTD5.Size = new System.Drawing.Size(80, 23);
            this.txtRTD5.TabIndex = 175;
            // 
            // lbRT5
            // 
            this.lbRT5.BackColor = System.Drawing.Color.White;
            this.lbRT5.Location = new System.Drawing.Point(310, 178);
            this.lbRT5.Name = "lbRT5";
            this.lbRT5.Size = new System.Drawing.Size(24, 20);
            this.lbRT5.Text = "C";
            // 
            // txtRTD4
            // 
            this.txtRTD4.Location = new System.Drawing.Point(223, 151);
            this.txtRTD4.Name = "txtRTD4";
            this.txtRTD4.Size = new System.Drawing.Size(80, 23);
            this.txtRTD4.TabIndex = 172;
            // 
            // lbRT4
            // 
            this.lbRT4.BackColor = System.Drawing.Color.White;
            this.lbRT4.Location = new System.Drawing.Point(310, 151);
            this.lbRT4.Name = "lbRT4";
            this.lbRT4.Size = new System.Drawing.Size(24, 20);
            this.lbRT4.Text = "C";
            // 
            // txtRTD3
            // 
            this.txtRTD3.Location = new System.Drawing.Point(223, 124);
            this.txtRTD3.Name = "txtRTD3";
            this.txtRTD3.Size = new System.Drawing.Size(80, 23);
            this.txtRTD3.TabIndex = 169;
            // 
            // lbRT3
            // 
            this.lbRT3.BackColor = System.Drawing.Color.White;
            this.lbRT3.Location = new System.Drawing.Point(310, 124);
            this.lbRT3.Name = "lbRT3";
            this.lbRT3.Size = new System.Drawing.Size(24, 20);
            this.lbRT3.Text = "C";
            // 
            // txtRTD2
            // 
            this.txtRTD2.Location = new System.Drawing.Point(223, 98);
            this.txtRTD2.Name = "txtRTD2";
            this.txtRTD2.Size = new System.Drawing.Size(80, 23);
            this.txtRTD2.TabIndex = 166;
            // 
            // lbRT2
            // 
            this.lbRT2.BackColor = System.Drawing.Color.White;
            this.lbRT2.Location = new System.Drawing.Point(310, 98);
            this.lbRT2.Name = "lbRT2";
            this.lbRT2.Size = new System.Drawing.Size(24, 20);
            this.lbRT2.Text = "C";
            // 
            // txtRTD1
            // 
            this.txtRTD1.Location = new System.Drawing.Point(223, 72);
            this.txtRTD1.Name = "txtRTD1";
            this.txtRTD1.Size = new System.Drawing.Size(80, 23);
            this.txtRTD1.TabIndex = 163;
            // 
            // lbRT1
            // 
            this.lbRT1.BackColor = System.Drawing.Color.White;
            this.lbRT1.Location = new System.Drawing.Point(310, 72);
            this.lbRT1.Name = "lbRT1";
            this.lbRT1.Size = new System.Drawing.Size(24, 20);
            this.lbRT1.Text = "C";
            // 
            // txtFreq7
            // 
            this.txtFreq7.Location = new System.Drawing.Point(96, 231);
            this.txtFreq7.Name = "txtFreq7";
            this.txtFreq7.Size = new System.Drawing.Size(80, 23);
            this.txtFreq7.TabIndex = 154;
            // 
            // lbHz7
            // 
            this.lbHz7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz7.Location = new System.Drawing.Point(183, 231);
            this.lbHz7.Name = "lbHz7";
            this.lbHz7.Size = new System.Drawing.Size(26, 20);
            this.lbHz7.Text = "Hz";
            // 
            // txtFreq6
            // 
            this.txtFreq6.Location = new System.Drawing.Point(96, 204);
            this.txtFreq6.Name = "txtFreq6";
            this.txtFreq6.Size = new System.Drawing.Size(80, 23);
            this.txtFreq6.TabIndex = 151;
            // 
            // lbHz6
            // 
            this.lbHz6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz6.Location = new System.Drawing.Point(183, 204);
            this.lbHz6.Name = "lbHz6";
            this.lbHz6.Size = new System.Drawing.Size(26, 20);
            this.lbHz6.Text = "Hz";
            // 
            // txtFreq5
            // 
            this.txtFreq5.Location = new System.Drawing.Point(96, 178);
            this.txtFreq5.Name = "txtFreq5";
            this.txtFreq5.Size = new System.Drawing.Size(80, 23);
            this.txtFreq5.TabIndex = 148;
            // 
            // lbHz5
            // 
            this.lbHz5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz5.Location = new System.Drawing.Point(183, 178);
            this.lbHz5.Name = "lbHz5";
            this.lbHz5.Size = new System.Drawing.Size(26, 20);
            this.lbHz5.Text = "Hz";
            // 
            // txtFreq4
            // 
            this.txtFreq4.Location = new System.Drawing.Point(96, 151);
            this.txtFreq4.Name = "txtFreq4";
            this.txtFreq4.Size = new System.Drawing.Size(80, 23);
            this.txtFreq4.TabIndex = 145;
            // 
            // lbHz4
            // 
            this.lbHz4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz4.Location = new System.Drawing.Point(183, 151);
            this.lbHz4.Name = "lbHz4";
            this.lbHz4.Size = new System.Drawing.Size(26, 20);
            this.lbHz4.Text = "Hz";
            // 
            // txtFreq3
            // 
            this.txtFreq3.Location = new System.Drawing.Point(96, 124);
            this.txtFreq3.Name = "txtFreq3";
            this.txtFreq3.Size = new System.Drawing.Size(80, 23);
            this.txtFreq3.TabIndex = 142;
            // 
            // lbHz3
            // 
            this.lbHz3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz3.Location = new System.Drawing.Point(183, 124);
            this.lbHz3.Name = "lbHz3";
            this.lbHz3.Size = new System.Drawing.Size(26, 20);
            this.lbHz3.Text = "Hz";
            // 
            // txtFreq2
            // 
            this.txtFreq2.Location = new System.Drawing.Point(96, 98);
            this.txtFreq2.Name = "txtFreq2";
            this.txtFreq2.Size = new System.Drawing.Size(80, 23);
            this.txtFreq2.TabIndex = 139;
            // 
            // lbHz2
            // 
            this.lbHz2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz2.Location = new System.Drawing.Point(183, 98);
            this.lbHz2.Name = "lbHz2";
            this.lbHz2.Size = new System.Drawing.Size(26, 20);
            this.lbHz2.Text = "Hz";
            // 
            // txtFreq1
            // 
            this.txtFreq1.Location = new System.Drawing.Point(96, 72);
            this.txtFreq1.Name = "txtFreq1";
            this.txtFreq1.Size = new System.Drawing.Size(80, 23);
            this.txtFreq1.TabIndex = 136;
            // 
            // lbHz1
            // 
            this.lbHz1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz1.Location = new System.Drawing.Point(183, 72);
            this.lbHz1.Name = "lbHz1";
            this.lbHz1.Size = new System.Drawing.Size(26, 20);
            this.lbHz1.Text = "Hz";
            // 
            // txtRegister0
            // 
            this.txtRegister0.Location = new System.Drawing.Point(472, 46);
            this.txtRegister0.Name = "txtRegister0";
            this.txtRegister0.Size = new System.Drawing.Size(90, 23);
            this.txtRegister0.TabIndex = 125;
            // 
            // txtThermistor0
            // 
            this.txtThermistor0.Location = new System.Drawing.Point(353, 46);
            this.txtThermistor0.Name = "txtThermistor0";
            this.txtThermistor0.Size = new System.Drawing.Size(80, 23);
            this.txtThermistor0.TabIndex = 124;
            // 
            // txtRTD0
            // 
            this.txtRTD0.Location = new System.Drawing.Point(223, 46);
            this.txtRTD0.Name = "txtRTD0";
            this.txtRTD0.Size = new System.Drawing.Size(80, 23);
            this.txtRTD0.TabIndex = 123;
            // 
            // txtFreq0
            // 
            this.txtFreq0.Location = new System.Drawing.Point(96, 46);
            this.txtFreq0.Name = "txtFreq0";
            this.txtFreq0.Size = new System.Drawing.Size(80, 23);
            this.txtFreq0.TabIndex = 122;
            // 
            // cboVWAddress
            // 
            this.cboVWAddress.Items.Add("0");
            this.cboVWAddress.Items.Add("1");
            this.cboVWAddress.Items.Add("2");
            this.cboVWAddress.Items.Add("3");
            this.cboVWAddress.Items.Add("4");
            this.cboVWAddress.Items.Add("5");
            this.cboVWAddress.Items.Add("6");
            this.cboVWAddress.Items.Add("7");
            this.cboVWAddress.Items.Add("8");
            this.cboVWAddress.Location = new System.Drawing.Point(103, 2);
             this.cboVWAddress.Name = "cboVWAddress";
            this.cboVWAddress.Size = new System.Drawing.Size(88, 23);
            this.cboVWAddress.TabIndex = 84;
            this.cboVWAddress.SelectedIndexChanged += new System.EventHandler(this.cboVWAddress_SelectedIndexChanged);
            // 
            // btnReadVW7
            // 
            this.btnReadVW7.Location = new System.Drawing.Point(9, 231);
            this.btnReadVW7.Name = "btnReadVW7";
            this.btnReadVW7.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW7.TabIndex = 79;
            this.btnReadVW7.Tag = "8";
            this.btnReadVW7.Text = "Read CH8";
            this.btnReadVW7.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW5
            // 
            this.btnReadVW5.Location = new System.Drawing.Point(9, 178);
            this.btnReadVW5.Name = "btnReadVW5";
            this.btnReadVW5.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW5.TabIndex = 66;
            this.btnReadVW5.Tag = "6";
            this.btnReadVW5.Text = "Read CH6";
            this.btnReadVW5.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW6
            // 
            this.btnReadVW6.Location = new System.Drawing.Point(9, 204);
            this.btnReadVW6.Name = "btnReadVW6";
            this.btnReadVW6.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW6.TabIndex = 65;
            this.btnReadVW6.Tag = "7";
            this.btnReadVW6.Text = "Read CH7";
            this.btnReadVW6.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW3
            // 
            this.btnReadVW3.Location = new System.Drawing.Point(9, 124);
            this.btnReadVW3.Name = "btnReadVW3";
            this.btnReadVW3.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW3.TabIndex = 48;
            this.btnReadVW3.Tag = "4";
            this.btnReadVW3.Text = "Read CH4";
            this.btnReadVW3.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW4
            // 
            this.btnReadVW4.Location = new System.Drawing.Point(9, 151);
            this.btnReadVW4.Name = "btnReadVW4";
            this.btnReadVW4.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW4.TabIndex = 47;
            this.btnReadVW4.Tag = "5";
            this.btnReadVW4.Text = "Read CH5";
            this.btnReadVW4.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW2
            // 
            this.btnReadVW2.Location = new System.Drawing.Point(9, 98);
            this.btnReadVW2.Name = "btnReadVW2";
            this.btnReadVW2.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW2.TabIndex = 38;
            this.btnReadVW2.Tag = "3";
            this.btnReadVW2.Text = "Read CH3";
            this.btnReadVW2.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // btnReadVW1
            // 
            this.btnReadVW1.Location = new System.Drawing.Point(9, 72);
            this.btnReadVW1.Name = "btnReadVW1";
            this.btnReadVW1.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW1.TabIndex = 37;
            this.btnReadVW1.Tag = "2";
            this.btnReadVW1.Text = "Read CH2";
            this.btnReadVW1.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // lbRegistor
            // 
            this.lbRegistor.Location = new System.Drawing.Point(490, 26);
            this.lbRegistor.Name = "lbRegistor";
            this.lbRegistor.Size = new System.Drawing.Size(63, 20);
            this.lbRegistor.Text = "Register";
            // 
            // lbThermistor
            // 
            this.lbThermistor.Location = new System.Drawing.Point(378, 26);
            this.lbThermistor.Name = "lbThermistor";
            this.lbThermistor.Size = new System.Drawing.Size(78, 20);
            this.lbThermistor.Text = "Thermistor";
            // 
            // lbRTD
            // 
            this.lbRTD.Location = new System.Drawing.Point(233, 26);
            this.lbRTD.Name = "lbRTD";
            this.lbRTD.Size = new System.Drawing.Size(44, 20);
            this.lbRTD.Text = "RTD ";
            // 
            // lbVWSampleFreq
            // 
            this.lbVWSampleFreq.Location = new System.Drawing.Point(96, 26);
            this.lbVWSampleFreq.Name = "lbVWSampleFreq";
            this.lbVWSampleFreq.Size = new System.Drawing.Size(68, 20);
            this.lbVWSampleFreq.Text = "Frequency";
            // 
            // lbBoard
            // 
            this.lbBoard.Location = new System.Drawing.Point(8, 5);
            this.lbBoard.Name = "lbBoard";
            this.lbBoard.Size = new System.Drawing.Size(95, 19);
            this.lbBoard.Text = "Board Address";
            // 
            // lbTT0
            // 
            this.lbTT0.BackColor = System.Drawing.Color.White;
            this.lbTT0.Location = new System.Drawing.Point(439, 46);
            this.lbTT0.Name = "lbTT0";
            this.lbTT0.Size = new System.Drawing.Size(17, 20);
            this.lbTT0.Text = "C";
            // 
            // lbRT0
            // 
            this.lbRT0.BackColor = System.Drawing.Color.White;
            this.lbRT0.Location = new System.Drawing.Point(310, 46);
            this.lbRT0.Name = "lbRT0";
            this.lbRT0.Size = new System.Drawing.Size(24, 20);
            this.lbRT0.Text = "C";
            // 
            // lbHz0
            // 
            this.lbHz0.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbHz0.Location = new System.Drawing.Point(183, 46);
            this.lbHz0.Name = "lbHz0";
            this.lbHz0.Size = new System.Drawing.Size(26, 20);
            this.lbHz0.Text = "Hz";
            // 
            // btnReadVW0
            // 
            this.btnReadVW0.Location = new System.Drawing.Point(9, 46);
            this.btnReadVW0.Name = "btnReadVW0";
            this.btnReadVW0.Size = new System.Drawing.Size(81, 25);
            this.btnReadVW0.TabIndex = 8;
            this.btnReadVW0.Tag = "1";
            this.btnReadVW0.Text = "Read CH1";
            this.btnReadVW0.Click += new System.EventHandler(this.ReadVWSensor);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(629, 286);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(629, 286);
            this.tbAbout.Text = "About";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(10, 323);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 61;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(349, 189);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(254, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tabVW
            // 
            this.tabVW.Controls.Add(this.tbConfiguration);
            this.tabVW.Controls.Add(this.tbVW);
            this.tabVW.Controls.Add(this.tbEvent);
            this.tabVW.Controls.Add(this.tbSummary);
            this.tabVW.Controls.Add(this.tbAbout);
            this.tabVW.Location = new System.Drawing.Point(3, 2);
            this.tabVW.Name = "tabVW";
            this.tabVW.SelectedIndex = 0;
            this.tabVW.Size = new System.Drawing.Size(651, 315);
            this.tabVW.TabIndex = 62;
            this.tabVW.SelectedIndexChanged += new System.EventHandler(this.tabVW_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbms);
            this.tbConfiguration.Controls.Add(this.txtTimeout);
            this.tbConfiguration.Controls.Add(this.lbTimeout);
            this.tbConfiguration.Controls.Add(this.cboVWTrigger);
            this.tbConfiguration.Controls.Add(this.lbVWTrigger);
            this.tbConfiguration.Controls.Add(this.cboVWFreq);
            this.tbConfiguration.Controls.Add(this.lbFreqSelection);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(629, 286);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbms
            // 
            this.lbms.Location = new System.Drawing.Point(238, 192);
            this.lbms.Name = "lbms";
            this.lbms.Size = new System.Drawing.Size(31, 20);
            this.lbms.Text = "ms";
            // 
            // txtTimeout
            // 
            this.txtTimeout.Location = new System.Drawing.Point(145, 192);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(87, 23);
            this.txtTimeout.TabIndex = 109;
            // 
            // lbTimeout
            // 
            this.lbTimeout.Location = new System.Drawing.Point(10, 194);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(129, 20);
            this.lbTimeout.Text = "Timeout";
            // 
            // cboVWTrigger
            // 
            this.cboVWTrigger.Items.Add("0 (default)");
            this.cboVWTrigger.Items.Add("1");
            this.cboVWTrigger.Items.Add("2");
            this.cboVWTrigger.Items.Add("3");
            this.cboVWTrigger.Items.Add("4");
            this.cboVWTrigger.Items.Add("5");
            this.cboVWTrigger.Items.Add("6");
            this.cboVWTrigger.Items.Add("7");
            this.cboVWTrigger.Items.Add("8");
            this.cboVWTrigger.Items.Add("9");
            this.cboVWTrigger.Items.Add("10");
            this.cboVWTrigger.Items.Add("11");
            this.cboVWTrigger.Items.Add("12");
            this.cboVWTrigger.Items.Add("13");
            this.cboVWTrigger.Items.Add("14");
            this.cboVWTrigger.Items.Add("15");
            this.cboVWTrigger.Location = new System.Drawing.Point(145, 139);
            this.cboVWTrigger.Name = "cboVWTrigger";
            this.cboVWTrigger.Size = new System.Drawing.Size(124, 23);
            this.cboVWTrigger.TabIndex = 98;
            this.cboVWTrigger.SelectedIndexChanged += new System.EventHandler(this.cboVWTrigger_SelectedIndexChanged);
            // 
            // lbVWTrigger
            // 
            this.lbVWTrigger.Location = new System.Drawing.Point(10, 141);
            this.lbVWTrigger.Name = "lbVWTrigger";
            this.lbVWTrigger.Size = new System.Drawing.Size(129, 22);
            this.lbVWTrigger.Text = "Trigger Time";
            // 
            // cboVWFreq
            // 
            this.cboVWFreq.Items.Add("0.400Hz~3KHz (default)");
            this.cboVWFreq.Items.Add("0.45KHz~1.2KHz");
            this.cboVWFreq.Items.Add("0.8KHz~2KHz");
            this.cboVWFreq.Items.Add("1.4KHz~3.5KHz");
            this.cboVWFreq.Items.Add("2.4KHz~6KHz");
            this.cboVWFreq.Location = new System.Drawing.Point(145, 165);
            this.cboVWFreq.Name = "cboVWFreq";
            this.cboVWFreq.Size = new System.Drawing.Size(124, 23);
            this.cboVWFreq.TabIndex = 97;
            // 
            // lbFreqSelection
            // 
            this.lbFreqSelection.Location = new System.Drawing.Point(10, 168);
            this.lbFreqSelection.Name = "lbFreqSelection";
            this.lbFreqSelection.Size = new System.Drawing.Size(129, 20);
            this.lbFreqSelection.Text = "Frequency";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(643, 286);
            this.tbSummary.Text = "Summary";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 353);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(657, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // UI_VW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(657, 377);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabVW);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_VW";
            this.Text = "frmVW";
            this.Load += new System.EventHandler(this.UI_VW_Load);
            this.Activated += new System.EventHandler(this.UI_VW_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UI_VW_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_VW_MouseMove);
            this.tbVW.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.tabVW.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
