/*
 * Builds and drives a WinForms window that configures and polls one analog-input I/O module
 * described by a shared CIO object. The constructor runs ConfigID, which reads the model ID and
 * firmware from FormUICtrl, removes tab pages, sets the support flags and creates the child
 * controls that all share gIO. Load positions the buttons and loads UI text, then calls LoadConfig
 * to show gIO's FF and TT bytes in the combo boxes. The first Activated event runs RunMonitor
 * once, and when gIO.doModel is set tmrRefresh keeps re-running it while Var.waitFlag is clear.
 * Closing stops polling and detaches event handlers once gIO.updateFinished is true; otherwise
 * timer1 keeps checking.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Most shared state lives in gIO rather than in this form: FF carries the format bits (bits
	/// 0–1 data format, bit 5 sample mode, bit 7 input filter, bit 4 read into the soft-WDT check
	/// box), TT carries the module type code, and updateFinished says whether a RunMonitor pass is
	/// in progress. Each child control gets the same gIO and reads or writes it directly, so a
	/// change made by one is seen by the others and by this form.
	/// </summary>
	public class frmAI_VC : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set true together with canShutdown by timer1_Tick and Closing; it is a separate flag
        /// from gIO.updateFinished, which RunMonitor clears and sets around each polling pass.
        /// </summary>
        public bool updateFinished = true;

        /// <summary>
        /// Module state shared with every child control; LoadConfig replaces this reference with
        /// the object it is given.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// GetTicks value taken at the start of the latest running RunMonitor pass; both
        /// gIO.oneLoopTime and RunMonitor's return value are measured from it.
        /// </summary>
        private double startLoopTime = 0;//the time before enter in RunMonitor
        /// <summary>
        /// Becomes true only after a close attempt finds gIO.updateFinished set, either directly in
        /// Closing or later in timer1_Tick.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated once five activations have been counted, the mouse has moved over
        /// the form, or a tab has been switched; nothing here clears it again.
        /// </summary>
        public bool gotFocus = false;
        private bool timerActived = false;
        private bool loopEnded = false;

        /// <summary>
        /// Receive the type code and format byte from ioConfig.GetConfig in Load and UIRefresh; the
        /// polling path uses its own local TT and FF instead.
        /// </summary>
        private byte useTT = 0;
        private byte useFF = 0;


        /// <summary>
        /// Gate which digital-input controls RunMonitor polls. ConfigID sets each flag only in
        /// branches that also create the matching control, and hasWDT is set by ConfigTypeWDT only
        /// together with creating wdt, so a true flag means the control exists.
        /// </summary>
        private bool hasDI = false ;
		private bool hasDILatch = false ;
		private bool hasWDT = false ;
		private bool hasCnt = false ;

        /// <summary>
        /// When true, and the model is neither 7017R nor a 7017RM, the module-level type code combo
        /// is hidden and both LoadConfig and btnSetting_Click skip the type code entirely. Set by
        /// ConfigTypeWDT and directly by the tAD2 and 17mC16 branches of ConfigID.
        /// </summary>
        private bool multiTypeCode = false;
        /// <summary>
        /// Holds FF bits 0–1; refreshed by LoadConfig, by the dip-switch part of RunMonitor and at
        /// the end of cboDataFormat_SelectedIndexChanged.
        /// </summary>
        private short useDataFormat = (short)0;
        /// <summary>
        /// Filled in the constructor from the executing assembly and listed on the About list by
        /// LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty; 

		/// <summary>
		/// Both become true on the first Activated event. Combo handlers require both, so
		/// SelectedIndex values assigned during construction and in Load's LoadConfig are not
		/// written back into FF. activated is cleared again by timer1_Tick and Closing and also
		/// gates OnExceptionMessage; frmActivated stays true and gates OnConfigEvent and the
		/// single-ended check box.
		/// </summary>
		private bool frmActivated = false;
		private bool activated = false;
		/// <summary>
		/// While false RunMonitor only marks the update finished. Cleared by Exit, by Closing, by
		/// timer1_Tick, by a grade-2 config event and by a failed module write in btnSetting_Click.
		/// </summary>
		private bool runFlag = false;
		/// <summary>
		/// Constructor argument handed to every child control; it also decides whether
		/// SetSingleMode sends the mode to the module or only reshapes gIO locally.
		/// </summary>
		private bool OfflineFlag = false;
        /// <summary>
        /// Computed in ConfigID from the model ID and firmware and handed by value to the
        /// ConfigCtrl constructor, so any change made after ioConfig is built (for example in the
        /// data format list step or in OnProtocolChanged) does not reach ioConfig.
        /// </summary>
        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;

        /// <summary>
        /// Set only for online D-family models whose ID contains "D"; makes every RunMonitor pass
        /// call GetDSubStatus.
        /// </summary>
        private bool hasDSub = false;
        /// <summary>
        /// Read from the module by GetSingleMode or taken from the check box by an offline
        /// SetSingleMode; passed to ai.UpdateUI by UpdateSingleEndedUI.
        /// </summary>
        private bool isSingleEnded = false;
        /// <summary>
        /// Scratch flag recomputed on each polling pass for 7017R/7017RM models.
        /// </summary>
        private bool typeCodeChanged = false;


        //dipsw
        private bool hasDipSW = false;
        /// <summary>
        /// Sixteen-byte buffer that dipSW.UpdateDipSwich fills and ioConfig.UpdateZTSoftwareConfig
        /// reads; it persists between polling passes.
        /// </summary>
        private byte[] dipArray = new byte[16];
        /// <summary>
        /// Outputs of dipSW.UpdateDipSwich, forwarded to ai.UpdateZTDipswitchConfig; while
        /// hardwareConfig is true, hardwareFormat is copied into gIO.FF on every pass.
        /// </summary>
        private int hardwareAddress = 0;
        private bool hardwareConfig = false;
        private int hardwareFormat = 0;
        private int hardwareTypeCode = 0;
        /// <summary>
        /// preSoftwareFlag keeps the previous software-config state so RunMonitor can see a change
        /// and force one configuration reload; updateHardwareConfig itself is a local that starts
        /// false on each pass.
        /// </summary>
        private bool enableSoftwareConfig = false;
        private bool preSoftwareFlag = false;

        /// <summary>
        /// Static, so the count is shared by every instance of this form; timer1_Tick and Closing
        /// only increment it.
        /// </summary>
        private static int waitTicks = 0;  //wait time

        private string savePath = string.Empty;

		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TabControl tabAI;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Label[] lbBit = new Label[4];
		private System.Windows.Forms.CheckBox ckSoftWDT;
        private ConfigCtrl ioConfig;

        private System.Windows.Forms.Label lbDataFormat;
		private System.Windows.Forms.ComboBox cboDataFormat;
		private System.Windows.Forms.Label lbFastMode;
		private System.Windows.Forms.ComboBox cboFastMode;
		private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.ComboBox cboInputFilter;
		private System.Windows.Forms.Label lbTypeCode;
		private System.Windows.Forms.ComboBox cboTypeCode;

		private System.Windows.Forms.TabPage tbAI;
        private bool hasAI = true;
        private bool hasAO = false;

		private System.Windows.Forms.TabPage tabAlarm;
		private System.Windows.Forms.TabPage tabWDT;
		private System.Windows.Forms.TabPage tbDI;

        private AICtrl ai;
        private aiAlarmCtrl aiAlarm;
        private DOAlarmCtrl doAlarm;
        private WDTCtrl wdt;
        private DICtrl di;
        private DILatchCtrl diLatch;
        private DICntCtrl diCnt;        
        private LEDCtrl led;
        private logCtrl log;


		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// Created in Load only for remote configurations, where btnSetting writes through it
        /// instead of through ioConfig.
        /// </summary>
        private iniComment iniCtrl;
        private AOCtrl ao;
        /// <summary>
        /// Exists only for ZT-2017 and ZT-2017C; hasDipSW is set with it and is what the other code
        /// checks.
        /// </summary>
        private dipSwCtrl dipSW;
        /// <summary>
        /// Source of the model ID, firmware number and channel counts behind every model decision
        /// in this form; it is created before InitializeComponent and ConfigID because both later
        /// read it.
        /// </summary>
        private FormUICtrl uiCtrl;

		private System.Windows.Forms.TextBox txtDSub;
		private System.Windows.Forms.Label lbDSub;
		private System.Windows.Forms.TabPage tbAO;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.TabPage tbLogger;
		private System.Windows.Forms.Label lbSingleEnd;
		private System.Windows.Forms.CheckBox ckSingleEnded;
		private System.Windows.Forms.Timer timer1;
        private eventLog evLog;
        private SummaryCtrl summary;
        private System.Windows.Forms.TabPage tbSummary;
		/// <summary>
		/// Enabled in Load only when gIO.doModel is set; its tick runs RunMonitor and then
		/// stretches its own interval to the measured loop time.
		/// </summary>
		private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.TabPage tbAICalibrate;
        /// <summary>
        /// updateCount counts UI_Activated calls and keyPressed is set by any mouse movement;
        /// either one can make UI_Activated set gotFocus.
        /// </summary>
        private int updateCount = 0;
        private bool keyPressed = false;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters here: uiCtrl must exist before InitializeComponent and ConfigID, the
		/// controls must exist before ConfigID hides or fills them, and the protocol-change handler
		/// is attached before ConfigID runs. An exception inside the try block is passed to
		/// EventCenter.Raise, so the form is still returned to the caller.
		/// </summary>
		public frmAI_VC(CIO io, bool ifOffline)
		{
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName asmName = asm.GetName();
            this.assemName = asmName.Name;
            this.assemVer = asmName.Version.ToString();

            gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
            canShutdown = false;

            activated = false;
            frmActivated = false;
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            activated = false;
            // These two handlers are attached only for doModel, and Closing detaches them under
            // the same condition.
            if (gIO.doModel)
			{
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
			try
			{
                this.OfflineFlag = ifOffline;                

                if(gIO.needShow)
                {                    
                    // Attached only when needShow is set, while Closing detaches it without
                    // testing needShow.
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                }

                // Runs once for the life of the form; everything it decides (tabs, flags, child
                // controls, combo items) stays fixed afterwards apart from the single-ended
                // channel count.
                ConfigID();

                // The command log and summary are sized to their tab pages; OnConfigEvent writes
                // into evLog, and many paths call summary.UpdateSummarize.
                evLog = new eventLog(gIO, this.tbEvent.Width, this.tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, this.tbSummary.Width, this.tbSummary.Height);
                
                tbSummary.Controls.Add(summary);
            }
			catch(Exception er)
			{
                EventCenter.Raise(er.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Rebuilds the data format list when the protocol changes. Below 1 the list holds formats
        /// 0, 1 and 2, so the index equals FF bits 0–1. Otherwise format 2 is listed first and
        /// format 0 second, which is the order that cboDataFormat_SelectedIndexChanged and
        /// LoadConfig assume when they map index 0 to 2 and index 1 to 0.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            cboDataFormat.Items.Clear();
            if (protocol < 1)
            {
                for(int i = 0 ; i < 3 ; i++)
                {
                    cboDataFormat.Items.Add(Var.formatString[i]);
                }
            }
            else
            {
                this.cboDataFormat.Items.Clear();
                // The two-entry list is given to firmware at or above 0xB209, to the listed IDs
                // and to any ID containing "tAD"; any other model gets format 2 only, so its
                // single index 0 always maps back to format 2.
                if (uiCtrl.Firmware >= 0xB209 || uiCtrl.ID == "7002" ||
                    uiCtrl.ID == "87002" || uiCtrl.ID == "2002" ||
                    uiCtrl.ID == "7017HL" || uiCtrl.ID.IndexOf("tAD") >= 0)
                {
                    this.supportModbusEngineer = true;
                    cboDataFormat.Items.Add(Var.formatString[2]);
                    cboDataFormat.Items.Add(Var.formatString[0]);
                }
                else
                {
                    cboDataFormat.Items.Add(Var.formatString[2]);
                }
            }
        }

        /// <summary>
        /// Reads the single-ended setting from the module; a result of 0 means the read succeeded,
        /// and on failure nothing below changes. Single-ended sets aiCh to 20 for IDs containing
        /// "17Z" and to 16 for others, while differential leaves aiCh as it was.
        /// </summary>
        public short GetSingleMode()
        {
            Document.TLog("Steps", "GetSingleMode");
            short result = -1;
            byte singleEnd = 0;

            string uiModelID = uiCtrl.ID;

            CmdDebug cDebug = new CmdDebug("GetSingleMode");

            result = AIProtocol.Get17ZSingleEnded(gIO, ref cDebug, ref singleEnd);
            if (result == 0)
            {
                if (singleEnd == 0)
                {
                    this.isSingleEnded = false;
                    lbSingleEnd.Text = "Differential";
                }
                else
                {
                    this.isSingleEnded = true;
                    if (uiModelID.IndexOf("17Z") >= 0)
                        gIO.module.aiCh = 20;
                    else
                        gIO.module.aiCh = 16;
                    lbSingleEnd.Text = "Single-Ended";                        
                }
                // Setting Checked here does not send anything while frmActivated is false, and
                // after activation it raises CheckStateChanged only if the value actually changes.
                ckSingleEnded.Checked = isSingleEnded;

                // For slot-located modules the offline command list is reloaded to match the new
                // channel count, with the 87/97 prefixes using LoadOfflineCmd and any other prefix
                // using Load_7K_OfflineCmd.
                if (gIO.slotLocate >= 0)
                {
                    if (uiCtrl.ID.Substring(0, 2) == "87" || uiCtrl.ID.Substring(0, 2) == "97")
                        OfflineCmdList.LoadOfflineCmd(ref gIO, false);
                    else
                        OfflineCmdList.Load_7K_OfflineCmd(ref gIO, false);
                }
                else
                {
                    // The UI refresh only runs once hasFinishFirstUpdate is set (RunMonitor sets
                    // it at the end of every call); it is cleared while UIRefresh runs and set
                    // again afterwards.
                    if (gIO.hasFinishFirstUpdate)
                    {
                        UpdateSingleEndedUI();
                        gIO.hasFinishFirstUpdate = false;
                        UIRefresh();
                        gIO.hasFinishFirstUpdate = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs once from the constructor in three phases: it removes tab pages by channel counts
        /// and model, then a switch on the model ID sets the support flags, fills combo lists and
        /// builds child controls, and finally it fills the data format list, locks controls for
        /// auto-configured online modules and removes the calibration page.
        /// </summary>
        private void ConfigID()
        {
            int firmware;
            string sUIModelID;
            byte originalTypeCode;
            byte originalDataFormat;
            int i;
            string offCmd;

            // The watchdog page is dropped for non-XV models that have any AO or DO channel.
            if (uiCtrl.ID.IndexOf("XV") < 0 && (gIO.module.aoCh != 0 || gIO.module.doCh != 0))
                this.removeTab(tabWDT);

            if (gIO.module.diCh == 0)
                this.removeTab(tbDI);

            if (gIO.module.doCh == 0)
                this.removeTab(tabAlarm);

            if (gIO.module.aiCh == 0)
                this.removeTab(tbAI);

            // The logger page survives only for the exact ID "7017mC16", the one model that gets a
            // logCtrl.
            if (uiCtrl.ID != "7017mC16")         
                this.removeTab(tbLogger);

            // Index 2 is positional: with Configuration and AI still present it is the AO page, so
            // only XV310, XV307 and XV303 keep AO. If the AI page was removed above, a different
            // page sits at index 2.
            if (uiCtrl.ID != "XV310" && uiCtrl.ID != "XV307" && uiCtrl.ID != "XV303")
            {
                tabAI.TabPages.RemoveAt(2);                
            }

            firmware = uiCtrl.Firmware;
            sUIModelID = uiCtrl.ID;
            // Only the 7H17 family is a separate case; every other model goes through one if/else
            // chain in which the first match wins, so order decides. For example "87002" is taken
            // before the generic "tAD" test, and the "tAD" branch excludes tAD4P2C2 and tAD2 by
            // name.
            switch (sUIModelID)
            {
                // The 7H17 family hides all four format and type code combos; LoadConfig and
                // btnSetting_Click also skip IDs containing "7H17", so this family never reads or
                // writes FF through the combos.
                case "7H17":
                case "87H17":
                case "I-87H17W":
                    this.supportParity = true;
                    this.supportDelay=true;
                    this.lbDataFormat.Visible = false;
                    this.cboDataFormat.Visible = false;
                    this.lbFastMode.Visible = false;
                    this.cboFastMode.Visible = false;
                    this.lbFilter.Visible = false;
                    this.cboInputFilter.Visible = false;
                    this.lbTypeCode.Visible = false;
                    this.cboTypeCode.Visible = false;
                    ConfigTypeWDT(false, false);
                    
                    ai = new AICtrl(gIO, OfflineFlag, false);
                    this.tbAI.Controls.Add(ai);
                    supportModbusEngineer = false;
                    supportModuleTypeCode = false;
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                    this.tbConfiguration.Controls.Add(ioConfig);                    
                    break;
                default:
                    {                    
                        //compatible for low version firmware !!!
                        if (firmware >= 0xB206 || sUIModelID.IndexOf("02") >= 0 || sUIModelID.IndexOf("003") >= 0)
                            this.supportParity = true;
                        // Each test can only switch a flag on; later model tests may set
                        // supportDelay false again. For example, ID "7017" with firmware 0xB301
                        // gets parity (0xB301 ≥ 0xB206), delay (≥ 0xB301) and Modbus engineer (≥
                        // 0x0209) all true at this point.
                        if (firmware >= 0xB301 || sUIModelID.IndexOf("02") >= 0 || sUIModelID.IndexOf("003") >= 0)
                            this.supportDelay = true;
                        if (firmware >= 0x0209 || sUIModelID.IndexOf("02") >= 0 || sUIModelID.IndexOf("003") >= 0)
                            this.supportModbusEngineer = true;
                        // For protocol below 1 and IDs containing "17", firmware 0xC104 turns
                        // delay off even though it passed the 0xB301 test above, and 7017A5 always
                        // gets delay.
                        if (gIO.useProtocol < 1 && sUIModelID.IndexOf("17") >= 0)
                        {
                            if (firmware >= 0xB301)
                                this.supportDelay = true;
                            if (firmware == 0xC104)
                                this.supportDelay = false;
                            if (sUIModelID == "7017A5")
                                this.supportDelay = true;
                        }
                        else
                        {
                            if (sUIModelID == "7017A5")
                                this.supportDelay = true;                            
                        }                        
                        // tAD and XV models get parity and Modbus engineer; delay is added unless
                        // the ID starts with "ZT" or "20".
                        if (sUIModelID.IndexOf("tAD") >= 0 || sUIModelID.Substring(0, 2) == "XV")
                        {
                            this.supportParity = true;
                            this.supportModbusEngineer = true;
                            if (sUIModelID.Substring(0, 2) != "ZT" && sUIModelID.Substring(0, 2) != "20")// not 7017 ZT
                            {
                                this.supportDelay = true;
                            }
                        }
                        if (sUIModelID.IndexOf("tAD") >= 0)
                        {
                            this.lbFilter.Visible = false;
                            this.cboInputFilter.Visible = false;
                        }
                        // 7017HL gets no 60/50 Hz items here; Load gives it its own two mode items
                        // before LoadConfig selects one.
                        if (sUIModelID != "7017HL")
                        {
                            this.cboInputFilter.Items.Add("60Hz");
                            this.cboInputFilter.Items.Add("50Hz");
                        }
                        // The sample-mode list always has these two entries so index 0 or 1
                        // matches FF bit 5, but the combo is enabled only for the ID patterns
                        // below. "R" counts only when "RM" is absent, so 7017R qualifies and
                        // 7017RM does not.
                        this.cboFastMode.Items.Add("Normal Mode");
                        this.cboFastMode.Items.Add("Fast Mode");
                        if (sUIModelID.IndexOf("F") >= 0 ||
                            (sUIModelID.IndexOf("R") >= 0 && sUIModelID.IndexOf("RM") < 0) ||
                            sUIModelID.IndexOf("A5") >= 0 || sUIModelID.IndexOf("87017") >= 0 ||
                            sUIModelID.IndexOf("002") >= 0 || sUIModelID.IndexOf("003") >= 0 || 
                            sUIModelID == "7017HL" || sUIModelID.IndexOf("tAD") >= 0 || 
                            sUIModelID == "XV308" || sUIModelID == "XV310" || sUIModelID == "M2017" ||                            
                            sUIModelID.IndexOf("17Z") >= 0 || sUIModelID.IndexOf("17D") >= 0 || sUIModelID.IndexOf("17mC16") >= 0)
                        {
                            this.cboFastMode.Enabled = true;
                        }
                        else
                        {
                            this.cboFastMode.Enabled = false;
                        }
                        // D and Z models: delay support follows firmware (0xB201 for protocol
                        // above 0, 0xB301 otherwise). The D-sub status is shown online for IDs
                        // containing "D", and the single-ended check box is editable for 7017Z or
                        // when offline.
                        if (sUIModelID == "7017D" || sUIModelID == "87017D" || sUIModelID == "87017Z" || 
                            sUIModelID == "7017Z" || sUIModelID == "97017Z")
                        {
                            if (gIO.useProtocol > 0)
                            {
                                if (firmware >= 0xB201)
                                    this.supportDelay = true;
                                else
                                    this.supportDelay = false;
                            }
                            else
                            {
                                if (firmware >= 0xB301)
                                    this.supportDelay = true;
                                else
                                    this.supportDelay = false;
                            }
                            this.supportModuleTypeCode = false;
                            if (!OfflineFlag)
                            {
                                if (uiCtrl.ID.IndexOf("D") >= 0)
                                {
                                    this.hasDSub = true;
                                    this.lbDSub.Visible = true;
                                    this.txtDSub.Visible = true;
                                }
                            }
                            this.ckSingleEnded.Visible = true;
                            this.lbSingleEnd.Visible = true;
                            if (sUIModelID == "7017Z")
                                this.ckSingleEnded.Enabled = true;
                            else
                            {
                                if (OfflineFlag)
                                    this.ckSingleEnded.Enabled = true;
                                else
                                    this.ckSingleEnded.Enabled = false;
                            }

                            // GetSingleMode runs before ConfigCtrl and AICtrl are built, so both
                            // are created after aiCh has been set for the module's current mode.
                            GetSingleMode();

                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            // For slot-located modules the configuration is read right away into
                            // throwaway locals.
                            if (this.gIO.slotLocate >= 0)
                            {
                                originalTypeCode = 0;
                                originalDataFormat = 0;
                                ioConfig.GetConfig(ref gIO, ref originalTypeCode, ref originalDataFormat);
                            }

                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);

                            ConfigTypeWDT(true, false);

                            // Called after ai exists, because UpdateSingleEndedUI works through
                            // ai.
                            UpdateSingleEndedUI();
                        }
                        else if (sUIModelID == "ZT-2017" || sUIModelID == "ZT-2017C")
                        {
                            supportModuleTypeCode = false;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);
                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);
                            ConfigTypeWDT(true, false);

                            this.dipSW = new dipSwCtrl(gIO, OfflineFlag, this.tbConfiguration.Height, 12, Color.Red);
                            this.tbConfiguration.Controls.Add(this.dipSW);
                            this.dipSW.Left = this.tbConfiguration.Width - this.dipSW.Width;
                            this.hasDipSW = true;
                        }
                        else if (sUIModelID == "M2017")
                        {
                            supportModuleTypeCode = false;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);
                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);
                            ConfigTypeWDT(true, false);
                        }
                        else if (sUIModelID == "7017HL")
                        {
                            supportModuleTypeCode = false;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);
                            this.tabAI.TabPages[0].Controls.Add(ioConfig);
                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);
                            ConfigTypeWDT(true, false);
                            this.tabAI.TabPages.RemoveAt(2);
                            this.tabAI.TabPages.RemoveAt(2);
                            this.tabAI.TabPages.RemoveAt(2);
                        }
                        else if (sUIModelID == "7002" || sUIModelID=="2002")
                        {
                            this.supportModbusEngineer = true;

                            supportModuleTypeCode = false;
                            gIO.module.hasDIActive = true;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);

                            ConfigTypeWDT(true, true);                            
                            this.tabWDT.Controls.Add(wdt);

                            hasDI = true;
                            di = new DICtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(di);
                            di.Location = new System.Drawing.Point(20, 5);

                            hasDILatch = true;
                            diLatch = new DILatchCtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(diLatch);
                            diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 10);

                            hasCnt = true;
                            diCnt = new DICntCtrl(gIO, OfflineFlag,false);
                            this.tbDI.Controls.Add(diCnt);
                            diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height + 10);

                            // On the alarm page the DO alarm panel sits to the right of the AI
                            // alarm panel, 10 px past its width and on the same top edge.
                            aiAlarm = new aiAlarmCtrl(gIO);
                            this.tabAlarm.Controls.Add(aiAlarm);

                            this.ai.Top = this.ai.Top + 20;

                            doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, uiCtrl.DOCh);
                            this.tabAlarm.Controls.Add(doAlarm);
                            doAlarm.Location = new System.Drawing.Point(tabAlarm.Left + aiAlarm.Width + 10, aiAlarm.Top);
                        }
                        else if (sUIModelID == "87002" || sUIModelID == "tAD4P2C2")
                        {
                            if (sUIModelID == "tAD4P2C2")
                                this.supportModbusEngineer = true;

                            this.cboInputFilter.Visible = false;
                            this.lbFilter.Visible = false;

                            supportModuleTypeCode = false;
                            gIO.module.hasDIActive = true;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);

                            this.tbAI.Text = "AI/DO Alarm";
                            this.removeTab(tabAlarm);
                            ConfigTypeWDT(true, true);
                            
                            this.tabWDT.Controls.Add(wdt);

                            hasDI = true;
                            di = new DICtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(di);
                            di.Location = new System.Drawing.Point(20, 10);

                            hasDILatch = true;
                            diLatch = new DILatchCtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(diLatch);
                            diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height);

                            hasCnt = true;
                            diCnt = new DICntCtrl(gIO, OfflineFlag,false);
                            this.tbDI.Controls.Add(diCnt);
                            diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height);

                            this.ai.Top = this.ai.Top + 10;
                            aiAlarm = new aiAlarmCtrl(gIO);
                            aiAlarm.Location = new System.Drawing.Point(ai.Left + ai.Width+10, ai.Top-5);
                            this.tbAI.Controls.Add(aiAlarm);

                            doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, uiCtrl.DOCh);
                            this.tbAI.Controls.Add(doAlarm);
                            // tAD4P2C2 puts the DO panel under the AI alarm panel; 87002 puts it
                            // at the AI panel's left edge.
                            if (sUIModelID == "tAD4P2C2")
                            {
                                doAlarm.Location = new System.Drawing.Point(aiAlarm.Left, aiAlarm.Top + aiAlarm.Height + 30);
                            }
                            else
                            {
                                doAlarm.Location = new System.Drawing.Point(ai.Left, aiAlarm.Top + aiAlarm.Height + 5);
                            }
                        }
                        else if (sUIModelID == "tAD2")
                        {
                            this.multiTypeCode = true;
                            supportModuleTypeCode = false;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);
                            ai = new AICtrl(gIO, OfflineFlag, this.multiTypeCode);
                            this.tbAI.Controls.Add(ai);
                            ConfigTypeWDT(true, false);
                        }
                        else if (sUIModelID == "87003" || sUIModelID=="7003")
                        {
                            if (sUIModelID == "7003")
                                this.supportModbusEngineer = true;
                            else
                                this.supportModbusEngineer = false;

                            this.cboInputFilter.Visible = true;
                            this.lbFilter.Visible = true;

                            supportModuleTypeCode = false;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);

                            aiAlarm = new aiAlarmCtrl(gIO);
                            this.tabAlarm.Controls.Add(aiAlarm);

                            this.ai.Top = this.ai.Top + 20;
                            doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, uiCtrl.DOCh);
                            this.tabAlarm.Controls.Add(doAlarm);
                            doAlarm.Location = new System.Drawing.Point(tabAlarm.Left + aiAlarm.Width + 10, aiAlarm.Top);

                            ConfigTypeWDT(true, true);
                            this.tabWDT.Controls.Add(wdt);
                        }
                        else if (sUIModelID == "XV308" || sUIModelID == "XV310" || sUIModelID == "XV307" || 
                            sUIModelID=="XV306" || sUIModelID=="XV303")
                        {
                            this.supportModbusEngineer = true;
                            this.cboInputFilter.Visible = false;
                            this.lbFilter.Visible = false;

                            supportModuleTypeCode = false;
                            gIO.module.hasDIActive = true;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            if (sUIModelID == "XV307" || sUIModelID == "XV303")
                            {
                                this.hasAI = false;
                            }
                            else
                            {
                                ai = new AICtrl(gIO, OfflineFlag, true);
                                this.tbAI.Controls.Add(ai);
                                tbAI.Text = "AI";
                                ai.Top = ai.Top + 20;
                            }
                            // ConfigTypeWDT sets multiTypeCode to true here, so the AOCtrl built
                            // below receives true.
                            ConfigTypeWDT(true, false);

                            hasDI = true;
                            di = new DICtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(di);
                            di.Location = new System.Drawing.Point(20, 10);
                            hasDILatch = true;
                            diLatch = new DILatchCtrl(gIO, OfflineFlag);
                            this.tbDI.Controls.Add(diLatch);
                            diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height);

                            hasCnt = true;
                            diCnt = new DICntCtrl(gIO, OfflineFlag,false);
                            this.tbDI.Controls.Add(diCnt);
                            diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height);

                            doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, uiCtrl.DOCh);
                            tabAlarm.Text = "DO";
                            tabAlarm.Controls.Add(doAlarm);

                            if (sUIModelID == "XV310" || sUIModelID == "XV307" || sUIModelID == "XV303")
                            {
                                hasAO = true;
                                ao = new AOCtrl(gIO, OfflineFlag, this.multiTypeCode);
                                this.tbAO.Controls.Add(ao);                                
                            }
                        }
                        else if (sUIModelID.IndexOf("7012") >= 0)
                        {
                            this.supportDelay = false;
                            this.supportModuleTypeCode = true;

                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            ai = new AICtrl(gIO, OfflineFlag, false);
                            this.tbAI.Controls.Add(ai);
                            ai.Top = ai.Top + 7;

                            aiAlarm = new aiAlarmCtrl(gIO);
                            aiAlarm.Location = new System.Drawing.Point(this.ai.Left + this.ai.Width, 0);

                            this.tabAI.TabPages[1].Controls.Add(aiAlarm);
                            int posX = aiAlarm.Left + aiAlarm.Width + 20;

                            doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, 1);
                            doAlarm.Location = new System.Drawing.Point(this.ai.Left, this.ai.Top + this.ai.Height);
                            this.tabAI.TabPages[1].Controls.Add(doAlarm);
                            int posV = doAlarm.Left + doAlarm.Width + 20;

                            hasDI = true;
                            di = new DICtrl(gIO, OfflineFlag);

                            di.Location = new System.Drawing.Point(this.ai.Left, doAlarm.Height + doAlarm.Top);
                            this.tbAI.Controls.Add(di);

                            this.hasDILatch = false;

                            this.hasCnt = true;
                            diCnt = new DICntCtrl(gIO, OfflineFlag,false);
                            this.tbAI.Controls.Add(diCnt);
                            diCnt.Location = new System.Drawing.Point(di.Left + di.Width+10, di.Top);

                            if (uiCtrl.ID.IndexOf("D") > 0)
                            {
                                led = new LEDCtrl(gIO, OfflineFlag);
                                led.Location = new System.Drawing.Point(aiAlarm.Left, aiAlarm.Top + aiAlarm.Height + 30);
                                this.tbAI.Controls.Add(led);
                            }

                            ConfigTypeWDT(false, true);
                            
                            this.tabWDT.Controls.Add(wdt);

                            // Six entries, "[08]" through "[0D]", each with the code in characters
                            // 1–2 so LoadConfig and btnSetting_Click can read it back as hex.
                            for (i = 8; i <= 13; i++)
                            {
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(i, 2) + "] " + Var.gsRangeCode[i]);
                            }

                            // Two more positional removals at index 2, each taking whichever page
                            // is third at that moment.
                            this.tabAI.TabPages.RemoveAt(2);
                            this.tabAI.TabPages.RemoveAt(2);
                        }
                        else if (sUIModelID.IndexOf("tAD") >= 0 && sUIModelID != "tAD4P2C2" && sUIModelID != "tAD2")
                        {
                            this.supportModuleTypeCode = true;
                            if (sUIModelID == "tAD5")
                            {
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(5, 2) + "] " + Var.gsRangeCode[5]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(8, 2) + "] " + Var.gsRangeCode[8]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(9, 2) + "] " + Var.gsRangeCode[9]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(10, 2) + "] " + Var.gsRangeCode[10]);
                            }
                            else if (sUIModelID == "tAD5C" || sUIModelID == "tAD8C")
                            {
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(7, 2) + "] " + Var.gsRangeCode[7]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(13, 2) + "] " + Var.gsRangeCode[13]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(26, 2) + "] " + Var.gsRangeCode[26]);
                            }
                            else if (sUIModelID == "tAD8")
                            {
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(5, 2) + "] " + Var.gsRangeCode[5]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(8, 2) + "] " + Var.gsRangeCode[8]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(9, 2) + "] " + Var.gsRangeCode[9]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(10, 2) + "] " + Var.gsRangeCode[10]);
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(11, 2) + "] " + Var.gsRangeCode[11]);
                            }
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);

                            ai = new AICtrl(gIO, OfflineFlag, false);
                            this.tbAI.Controls.Add(ai);
                            ConfigTypeWDT(false, false);
                        }
                        else if (uiCtrl.ID.IndexOf("17mC16") >= 0)
                        {
                            supportParity = true;
                            supportDelay = true;
                            supportModbusEngineer = true;
                            supportModuleTypeCode = false;

                            this.cboInputFilter.Visible = false;
                            this.lbFilter.Visible = false;

                            this.cboTypeCode.Items.Add("[" + Utility.Hex(7, 2) + "] " + Var.gsRangeCode[7]);
                            this.cboTypeCode.Items.Add("[" + Utility.Hex(13, 2) + "] " + Var.gsRangeCode[13]);
                            this.cboTypeCode.Items.Add("[" + Utility.Hex(26, 2) + "] " + Var.gsRangeCode[26]);
                            this.multiTypeCode = true;
                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            ConfigTypeWDT(true, false);
                            this.tbConfiguration.Controls.Add(ioConfig);
                            ai = new AICtrl(gIO, OfflineFlag, true);
                            this.tbAI.Controls.Add(ai);
                            log = new logCtrl(gIO, OfflineFlag);
                            this.tbLogger.Controls.Add(log);
                        }
                        else
                        {
                            //compatible for low version firmware !!!
                            if (gIO.useProtocol > 0)
                            {
                                if (firmware >= 0xB201)
                                    this.supportDelay = true;
                                else
                                    this.supportDelay = false;
                            }
                            else
                            {
                                if (firmware >= 0xB301)
                                    this.supportDelay = true;
                                else
                                    this.supportDelay = false;
                            }

                            // Per-channel type codes: 7017R with firmware at or above 0xB309, or
                            // any module with module-to-channel type codes. The list is the
                            // module's supported codes plus a 255 entry. hasWDT is still false at
                            // this point, so no watchdog control is created.
                            if ((firmware >= 0xB309 && sUIModelID == "7017R") || gIO.hasModuleToChTypeCode)
                            {
                                this.supportModuleTypeCode = false;
                                for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                }
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(255, 2) + "] " + Var.gsRangeCode[255]);
                                
                                ConfigTypeWDT(true, hasWDT);

                                ai = new AICtrl(gIO, OfflineFlag, true);
                                this.tbAI.Controls.Add(ai);
                            }
                            //7017RM uses the channel type code command
                            else if (sUIModelID.IndexOf("7017RM") >= 0)
                            {
                                this.supportModuleTypeCode = false;
                                for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                }
                                this.cboTypeCode.Items.Add("[" + Utility.Hex(255, 2) + "] " + Var.gsRangeCode[255]);

                                ConfigTypeWDT(true, hasWDT);

                                ai = new AICtrl(gIO, OfflineFlag, true);
                                this.tbAI.Controls.Add(ai);
                            }
                            else
                            {
                                // Module-level type code: every sub-branch lists the module's
                                // supported codes except the 87017R firmware-0xF400 case, which
                                // lists code 29 only.
                                this.supportModuleTypeCode = true;
                                if (sUIModelID.IndexOf("C") >= 0)
                                {
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }
                                else if (sUIModelID.IndexOf("ML") >= 0 || sUIModelID.IndexOf("E5") >= 0)
                                {                                    
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }
                                else if (sUIModelID.IndexOf("A5") >= 0)
                                {                                                                    
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }                   
                                else if (sUIModelID == "7017" && (firmware >= 0xF300 && firmware < 0xF400) ||
                                    sUIModelID == "87017R" && firmware >= 0xF300 && firmware < 0xF400)
                                {
                                    this.supportDelay = false;
                                    Var.gsRangeCode[29] = "0 ~ 5.5V[FFFFh]";
                                    Var.gTypeMax[29] = (float)5.5;
                                    Var.gTypeMin[29] = (float)0;
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }
                                else if (sUIModelID == "87017R" && firmware >= 0xF400)
                                {
                                    this.cboTypeCode.Items.Add("[" + Utility.Hex(29, 2) + "] " + Var.gsRangeCode[29]);
                                    offCmd = gIO.offlineCmdList[0];//0TA00 
                                    offCmd = offCmd.Substring(0, 4) + "1D" + offCmd.Substring(6);//0T A1 D00
                                    gIO.offlineCmdList[0] = offCmd;//save
                                }
                                else if (sUIModelID == "87017R" && firmware < 0xF000 && firmware >= 0xB202)
                                {
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }
                                else
                                {
                                    for (i = 0; i < gIO.totalSupportAITypeCode; i++)
                                    {
                                        this.cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                                    }
                                }

                                ConfigTypeWDT(false, false);

                                ai = new AICtrl(gIO, OfflineFlag, false);
                                this.tbAI.Controls.Add(ai);
                            }

                            // 7017R and 7017RM reach ConfigCtrl with module type code support on,
                            // even though their branches set it false; other modules that came in
                            // through module-to-channel type codes keep false.
                            if (sUIModelID == "7017R" || sUIModelID.IndexOf("7017RM") >= 0)
                                this.supportModuleTypeCode = true;

                            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                            this.tbConfiguration.Controls.Add(ioConfig);
                        }

                        // The list is built here only when nothing filled it earlier; the 7H17
                        // case leaves the switch before reaching this.
                        if (cboDataFormat.Items.Count == 0)
                        {
                            if (gIO.useProtocol == 0)
                            {
                                cboDataFormat.Items.Clear();
                                for (i = 0; i < 3; i++)
                                {
                                    cboDataFormat.Items.Add(Var.formatString[i]);
                                }
                            }
                            else
                            {
                                // Same two-entry order as OnProtocolChanged (format 2 first, then
                                // 0), with more IDs accepted: 7003, XV, ZT and 17mC models as
                                // well.
                                if (firmware >= 0xB209 || sUIModelID == "7002" || sUIModelID == "7003" ||
                                sUIModelID == "87002" || sUIModelID == "2002" || sUIModelID == "7017HL" || sUIModelID.IndexOf("tAD") >= 0 ||
                                sUIModelID.Substring(0, 2) == "XV" || sUIModelID.IndexOf("ZT") >= 0 || sUIModelID.IndexOf("17mC") >= 0)
                                {
                                    this.cboDataFormat.Items.Clear();
                                    this.supportModbusEngineer = true;
                                    cboDataFormat.Items.Add(Var.formatString[2]);
                                    cboDataFormat.Items.Add(Var.formatString[0]);
                                }
                                else
                                {
                                    this.cboDataFormat.Items.Clear();
                                    cboDataFormat.Items.Add(Var.formatString[2]);
                                }
                            }
                        }
                    }
                    break;
            }

            // Online auto-configured modules get every format, type code and setting control
            // disabled, so the configuration can only be viewed.
            if (gIO.module.autoConfig == true && !gIO.isOffline)
            {
                this.cboFastMode.Enabled = false;
                this.cboDataFormat.Enabled = false;
                this.cboTypeCode.Enabled = false;
                this.cboDataFormat.Enabled = false;
                this.btnSetting.Enabled = false;
                this.ckSoftWDT.Enabled = false;
                this.cboInputFilter.Enabled = false;
            }

            // The calibration page is always removed last, so the positional removals above still
            // see it in the list.
            this.removeTab(this.tbAICalibrate);
        }

        /// <summary>
        /// Looks the page up by its designer Name, counts its position, and removes it by index
        /// from the tab control.
        /// </summary>
        private void removeTab(TabPage tb)
        {
            int i = 0;
            foreach(TabPage p in tabAI.TabPages)
            {
                if (p.Name == tb.Name)
                    break;
                ++i;
            }
            tabAI.TabPages.RemoveAt(i);
        }

        /// <summary>
        /// Shows a box only while activated; exceptionSource goes into the message body and msg
        /// into the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource,string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource,msg);
            }
        }

		/// <summary>
		/// Ignores every event until the first activation. Grades 0 and 4 log and show the title on
		/// the status bar, grade 2 closes the form, grade 6 and unlisted grades do nothing, and the
		/// other listed grades show a message box and log.
		/// </summary>
		public void OnConfigEvent(int grade, string title, string message)
		{
			if(frmActivated)
			{
				switch(grade)
				{
                    case (int)ConfigEventGrade.Log://0
                    case (int)ConfigEventGrade.AI_Range_Modified://4
                        
						// Titles with these three phrases are kept out of the command log but
						// still reach the status bar below.
						if(title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
						{
						}
						else
						{
							evLog.OnMessage(title, message);
						}

                        if (grade == (int)ConfigEventGrade.Log)
                        {
                            // Only grade 0 refreshes the summary and updates the alarm defaults.
                            summary.UpdateSummarize();

                            if (gIO.isOffline)
                            {
                                #region AOChannel
                                // Offline, any title containing INPUT_RANGE resets the alarm
                                // defaults for the channel it names. The title is split on
                                // underscores and the token starting with "CH" gives the channel:
                                // "GET_CH3_INPUT_RANGE" yields 3.
                                if (title.IndexOf("INPUT_RANGE") >= 0)
                                {
                                    int channel = -1;
                                    string[] splits = title.Split('_');
                                    if (splits.Length > 0)
                                    {
                                        foreach (string reg in splits)
                                        {
                                            if (reg.IndexOf("CH") == 0)
                                                channel = Convert.ToInt32(reg.Substring(2));
                                        }
                                    }
                                    // Only the listed AI-with-alarm models react, and only when
                                    // the channel is below the DO channel count and an AI alarm
                                    // control exists.
                                    if (uiCtrl.ID == "7002" || uiCtrl.ID == "2002" || uiCtrl.ID == "7003" ||
                                        uiCtrl.ID == "7026" || uiCtrl.ID == "87002" || uiCtrl.ID == "tAD4P2C2" || uiCtrl.ID == "XV308" || uiCtrl.ID == "XV310")
                                    {
                                        if(channel < gIO.module.doCh && aiAlarm != null)
                                            aiAlarm.SetDefaultAlarmConfig((short)channel);
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                #region AOChannel
                                // Online, the title must also contain GET, and the alarm panel
                                // then re-reads the type code in use for that channel.
                                if (title.IndexOf("GET") >= 0 && title.IndexOf("INPUT_RANGE") >= 0)
                                {
                                    int channel = -1;
                                    string[] splits = title.Split('_');
                                    if (splits.Length > 0)
                                    {
                                        foreach (string reg in splits)
                                        {
                                            if (reg.IndexOf("CH") == 0)
                                                channel = Convert.ToInt32(reg.Substring(2));
                                        }
                                    }
                                    if (uiCtrl.ID == "7002" || uiCtrl.ID == "2002" || uiCtrl.ID == "7003" ||
                                        uiCtrl.ID == "7026" || uiCtrl.ID == "87002" || uiCtrl.ID == "tAD4P2C2" || uiCtrl.ID == "XV308" || uiCtrl.ID == "XV310")
                                    {
                                        Document.TLog("TYPE", string.Format("frmAO CH {0}, ", channel));
                                        if(channel < gIO.module.doCh && aiAlarm != null)
                                            aiAlarm.UpdateUseTypeCode((short)channel);
                                    }
                                }
                                #endregion
                            }
                        }

                        // DoEvents lets the status bar repaint while the caller's command sequence
                        // is still running.
                        statusBar.Text = title + "==>" + message;
                        Application.DoEvents();
						break;
                    case (int)ConfigEventGrade.Message://1
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventGrade.CommunicationConfigInfo://2
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
						// runFlag is cleared before Close so no further RunMonitor pass does any
						// work.
						runFlag = false;
						Close();
						break;
                    case (int)ConfigEventGrade.CommunicationConfigError://3
						evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
						break;
                    case (int)ConfigEventGrade.ModbusConfigInfo://5:
						MessageBox.Show(Var.msg_ModbusConfigInfo, title);
						evLog.OnMessage(title, message);
                        break;
                    case (int)ConfigEventGrade.StartDetect://7:
						MessageBox.Show(Var.msg_DetectInitInfo, title);
						evLog.OnMessage(title, message);
						break;
                    case (int)ConfigEventGrade.OnDetectHardwareConfig://8:
						MessageBox.Show(Var.msg_DetectHardwareConfig, title);
						evLog.OnMessage(title, message);
						break;
                    case (int)ConfigEventGrade.Warning://20:
                        MessageBox.Show(message, title);
						evLog.OnMessage(title, message);
						break;
                    case (int)ConfigEventGrade.AI_AO_REMOTE_INFO://6:
                        break;
				}
			}
		}

		/// <summary>
		/// Remote configurations map through the protocol that will be written (wantSetProtocol),
		/// not the one currently in use, because the data format list order depends on the
		/// protocol.
		/// </summary>
		public void LoadConfig(CIO io)
		{
			bool isFound = false;

			this.gIO = io;
			string item;
			string modelID;

            int useProtocol = 0;
            if (gIO.isRemote)
            {
                useProtocol = gIO.wantSetProtocol;
            }
            else
            {
                useProtocol = gIO.useProtocol;
            }

            modelID = uiCtrl.ID;

            // IDs containing "7H17" have all these combos hidden, so nothing is loaded for them.
            if (modelID.IndexOf("7H17") < 0)
            {
                //load dataformat
                if (useProtocol < 1)//smart protocol modbus rtu=>slave
                {
                    // Below protocol 1 the index equals FF bits 0–1; FF = 0x82 selects index 2.
                    this.cboDataFormat.SelectedIndex = this.gIO.FF & 3;
                }
                else
                {
                    // Two-entry list: FF bits 0–1 equal to 0 select index 1 (format 0), and any
                    // other value selects index 0 (format 2).
                    if ((this.gIO.FF & 3) == 0)
                       this.cboDataFormat.SelectedIndex = 1;
                    else
                       this.cboDataFormat.SelectedIndex = 0;
                }
                useDataFormat = (short)(gIO.FF & 3);

                // Bit 5 selects the sample mode: FF = 0x22 gives (0x22 & 0x20) >> 5 = 1, which is
                // "Fast Mode".
                this.cboFastMode.SelectedIndex = (this.gIO.FF & 0x20) >> 5;
                // These four IDs have their filter combo hidden in ConfigID, so bit 7 is not shown
                // for them.
                if (uiCtrl.ID != "87002" && uiCtrl.ID != "tAD4P2C2" && uiCtrl.ID!="XV308" && uiCtrl.ID!="XV310")
                {
                    this.cboInputFilter.SelectedIndex = (this.gIO.FF & 0x80) >> 7;
                }
                // Only exact 7017 with firmware at or above 0xC104 shows FF bit 4 in the soft-WDT
                // check box.
                if (uiCtrl.ID == "7017")
                {
                    if (uiCtrl.Firmware >= 0xC104)
                    {
                        if ((this.gIO.FF & 0x10) > 0)
                            ckSoftWDT.Checked = true;
                        else
                            ckSoftWDT.Checked = false;
                    }
                }

                // Same condition under which ConfigTypeWDT hides the type code combo, so the code
                // is only loaded into a visible combo.
                if (!(multiTypeCode && uiCtrl.ID != "7017R" && uiCtrl.ID.IndexOf("7017RM") < 0))
                {
                    int i;
                    for (i = 0; i < cboTypeCode.Items.Count; i++)
                    {
                        item = (string)cboTypeCode.Items[i];
                        // Characters 1–2 of each item are read as hex, so "[0D] ..." matches TT =
                        // 13; a match also records the code as channel 0's type code.
                        if (Convert.ToByte(item.Substring(1, 2), 16) == this.gIO.TT)
                        {
                            gIO.useAITypeCode[0] = (byte)gIO.TT;
                            this.cboTypeCode.SelectedIndex = i;
                            isFound = true;
                            break;
                        }
                    }
                    // Offline with TT 0xFF, the first list entry is selected and its code becomes
                    // TT, even if a "[FF]" entry was matched in the loop above.
                    if (gIO.isOffline)
                    {
                        if (gIO.TT == 0xFF)
                        {
                            this.cboTypeCode.SelectedIndex = 0;
                            gIO.TT = Convert.ToByte(cboTypeCode.Text.Substring(1, 2), 16);
                            isFound = true;
                        }
                    }
                    // The message shows TT in two hex digits, for example "0Dh".
                    if (!isFound)
                        MessageBox.Show(uiCtrl.ID + "has not type " + string.Format("{0:X2}h", gIO.TT), "Error");
                }
            }
		}

		/// <summary>
		/// Re-reads the configuration through ioConfig, then asks each child control to reload in
		/// turn: DO power-on safe values, DI and counter settings, alarm settings when both AI and
		/// DO exist, AI, AO when there are AO channels, and the watchdog; the summary is refreshed
		/// last.
		/// </summary>
		public void UIRefresh()
		{
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);            

            if (uiCtrl.DOCh > 0)
            {
                doAlarm.GetPowerOnSafeConfig(); 
            }
            
            if (uiCtrl.DICh > 0)
            {
                di.updateRefresh();
                diCnt.LoadCntEdgeUI();
                diCnt.CheckDICntBytes(0);
            }

            if (uiCtrl.AICh > 0 && uiCtrl.DOCh > 0)
            {
                if (aiAlarm != null)
                {
                    aiAlarm.GetAlarmConfig();
                }
            }

            ai.updateRefresh();
            if(gIO.module.aoCh > 0)
			    ao.updateRefresh();

			if(wdt != null)
				wdt.GetWDTConfig();

            summary.UpdateSummarize();
        }
        
        /// <summary>
        /// Only for protocol below 1. Writes an .ini named from the I/O parameters under a [SYSTEM]
        /// header: a [COMMENTS] section, TOTAL= the command count in hex (26 commands give
        /// "TOTAL=1A"), then one title=command line per entry. offlineTitleList must line up index
        /// for index with offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string di = Document.searchResultPath, name = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(di, name);
                log.OpenOverwrite("[SYSTEM]");

                List<string> lineString = new List<string>();
                lineString.Add("[COMMENTS]");
                foreach (string m in OffLineIO.INIComment)
                    lineString.Add(m);
                lineString.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));

                int pos = 0;
                foreach (string item in gIO.offlineCmdList)
                {
                    lineString.Add(string.Format("{0}={1}", gIO.offlineTitleList[pos], item));
                    ++pos;
                }

                log.Overwrite(lineString);
            }
        }

		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}
        /// <summary>
        /// Lays out the buttons, loads UI text and the current configuration, sets the title, and
        /// finally starts tmrRefresh for doModel. Exceptions from the layout and loading steps are
        /// shown in a box, and the summary refresh and timer start after the catch still run.
        /// </summary>
        private void frmAI_VC_Load(object sender, System.EventArgs e)
		{
            // Removing the page from Controls takes it off the tab strip before anything else
            // runs.
            this.tabAI.Controls.Remove(this.tbAbout);
            try
			{
				tabAI.SelectedIndex = 0;

				if(!gIO.module.ru87K)
				{
					// Remote configurations move btnSetting from the configuration page to the
					// form beside Exit and add the iniComment control to its right, 10 px apart.
					if (gIO.isRemote)
					{
						this.tbConfiguration.Controls.Remove(this.btnSetting);
                        this.Controls.Add(btnSetting);
                        
						this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
						this.btnSetting.Text = "Write Configurations to I/O Module";
						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						this.iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
						this.iniCtrl.Height = this.btnSetting.Height + 10;
						this.iniCtrl.AdjustUI(btnSetting);
					}
					else
					{
						//btnSetting
						if (hasDipSW)
						{
							// With a dip-switch panel the button sits 30 px left of it; otherwise
							// it sits 30 px from the page's right edge, and in both cases 30 px
							// above the page's bottom.
							this.btnSetting.Location = new Point(dipSW.Left - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
						}
						else
						{
							this.btnSetting.Location = new Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
						}
					}
				}
                else
                {
                    //btnSetting
                    this.btnSetting.Location = new Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
                }
				this.btnSetting.Height = this.btnExit.Height;

				// With the designer sizes, Exit at top 412 with height 24 and a 24 px status bar
				// give a height of 412 + 24 + 24 + 35 = 495; the width is 4 + 886 + 25 = 915.
				this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height +35;
				this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;
				if (gIO.module.autoConfig == true && !this.gIO.isOffline)
				{
					this.btnSetting.Enabled = false;
				}
				activated = false;
                
                // The texts gathered by GetUIText are saved under "English" once per gIO
                // (LangSaved guards this) before LoadUIText applies the stored texts.
                uiCtrl.GetUIText();

                if (gIO.LangSaved == false)
                {   
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

                uiCtrl.LoadUIText();

                // 7017HL reuses the filter combo as a second mode selector for channels 4–7; its
                // items are added here because ConfigID left the combo empty for this model, and
                // they must exist before LoadConfig selects an index.
                if (uiCtrl.ID == "7017HL")
                {
                    this.lbFilter.Text = "Mode CH:4~7";

                    this.cboInputFilter.Items.Clear();
                    this.cboInputFilter.Items.Add("Normal Mode");
                    this.cboInputFilter.Items.Add("Fast Mode");

                    this.lbFastMode.Text = "Mode Ch:0~3";
                }
				// Reads the configuration through ioConfig before LoadConfig shows gIO's FF and TT
				// in the combos.
				ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
				LoadConfig(gIO);
                if (this.gIO.isRemote)
                {
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                else if (this.gIO.isOffline && !this.gIO.isRemote)
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                Thread.Sleep(10);
			}
			catch(Exception er)
			{
				MessageBox.Show(er.Message, "Exception at Form Load");
			}
            summary.UpdateSummarize();
            // The first tick comes after 2000 ms; each tick then resets the interval from the
            // measured loop time.
            if (gIO.doModel)
            {
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh.Interval = 2000;
            }
        }
		
		/// <summary>
		/// ConfigTypeWDT
		/// </summary>
		/// <param name="multitype"></param>
		/// <param name="ifWdt"></param>
		private void ConfigTypeWDT(bool multitype, bool ifWdt)
		{            
			// Called from ConfigID. Callers that pass ifWdt true add the new wdt to the watchdog
			// page themselves.
			this.multiTypeCode = multitype;
			this.hasWDT = ifWdt;
			// 7017R and 7017RM keep the type code combo visible even in multi-type mode, matching
			// the checks in LoadConfig and btnSetting_Click.
			if(multitype && uiCtrl.ID != "7017R" && uiCtrl.ID.IndexOf("7017RM") < 0)
			{
				this.cboTypeCode.Visible = false;
			    this.lbTypeCode.Visible = false;
			}
            if (ifWdt)
            {
                wdt = new WDTCtrl(gIO, OfflineFlag); 
            }
           
		}

		public short CommunicationInterface
		{
			get
			{
				return gIO.useInterface;
			}
		}

		public short Comport
		{
			get
			{
				return gIO.usePort;
			}
		}

        /// <summary>
        /// Runs the same polling steps as RunMonitor in a loop until runFlag is cleared, sleeping 5
        /// ms and pumping messages each pass so the window keeps handling events. It does not touch
        /// gIO.updateFinished or the loop timing.
        /// </summary>
        private void RunModel()
        {
            int Step = 0;
            bool updateHardwareConfig = false;
            byte TT = 0;
            byte FF = 0;
            short[] pre = new short[uiCtrl.DOCh];
            while (runFlag)
            {
                try
                {
                    if (this.hasAI)
                    {
                        try
                        {
                            ai.UpdateAI();
                        }
                        catch (Exception) { }
                        // && binds tighter than ||: 7017R counts only with firmware at or above
                        // 0xB309, while any ID containing "7017RM" qualifies.
                        if (uiCtrl.ID == "7017R" && uiCtrl.Firmware >= 0xB309 || uiCtrl.ID.IndexOf("7017RM") >= 0)
                        {
                            typeCodeChanged = false;
                            short originalT;
                            originalT = gIO.useAITypeCode[0];
                            // The channels count as uniform when every entry matches channel 0.
                            // With aiCh of 0 or 1 the loop never runs and typeCodeChanged stays
                            // false.
                            for (int i = 1; i < gIO.module.aiCh; i++)
                            {
                                if (gIO.useAITypeCode[i] != originalT)
                                {
                                    typeCodeChanged = true;
                                    break;
                                }
                            }
                            // Mixed channel codes with TT not 0xFF, or uniform codes with TT 0xFF,
                            // both trigger a configuration reload through LoadConfig.
                            if (typeCodeChanged && gIO.TT != 0xFF)
                            {
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                typeCodeChanged = false;
                                this.LoadConfig(gIO);
                            }
                            if (!typeCodeChanged && gIO.TT == 0xFF)
                            {
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                this.LoadConfig(gIO);
                            }
                        }
                    }
                    if (hasDipSW)
                    {
                        Step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref updateHardwareConfig);
                        Step = 1;
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "LC")
                        {
                            Step = 4;
                            //7019Z has more func for software config
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                updateHardwareConfig = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !enableSoftwareConfig;
                        }
                        if (hardwareConfig)
                        {
                            gIO.FF = (byte)(hardwareFormat);
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 3;
                            }
                            else
                            {
                                if ((gIO.FF & 3) == 0)
                                    this.cboDataFormat.SelectedIndex = 1;
                                else
                                    this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            if (updateHardwareConfig)//software setting ==> updated just after event
                            {
                                Step = 2;
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                Step = 3;
                                gIO.TT = TT;
                                gIO.FF = FF;
                                if (gIO.useProtocol < 1)
                                {
                                    this.cboDataFormat.SelectedIndex = gIO.FF & 3;
                                }
                                else
                                {
                                    if ((gIO.FF & 3) == 0)
                                        this.cboDataFormat.SelectedIndex = 1;
                                    else
                                        this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        if (uiCtrl.AICh > 0)
                        {
                            useDataFormat = (short)(gIO.FF & 3);
                            Step = 4;
                            if (hardwareConfig)
                                this.cboDataFormat.Enabled = false;
                            else
                                this.cboDataFormat.Enabled = true;
                            ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, updateHardwareConfig);
                            Step = 5;
                        }
                    }
                    Step = 3;

                    if (this.hasWDT)
                    {
                        Step = 0;
                        wdt.UpdateWDT();
                    }
                    if (gIO.module.doCh > 0)
                    {
                        Step = 1;
                        if (uiCtrl.ID.Substring(0, 2) != "XV")
                        {
                            Step = 2;
                        }
                        doAlarm.UpdateAlarmDO();                        
                    }
                    if (this.hasDI)
                    {
                        short value = 0;
                        short tmp = 0;
                        short channel = 0;
                        Step = 4;
                        di.UpdateAlarmDIO(ref value, ref tmp, ref channel);
                        Step = 5;
                        if (this.hasDILatch)
                            diLatch.UpdateDILatch();
                        Step = 6;
                        if (this.hasCnt)
                            diCnt.UpdateCnt();
                    }
                    Step = 7;
                    if (this.hasDSub)
                        GetDSubStatus();
                    if (this.hasAO)
                        ao.UpdateAO();
                    if (uiCtrl.ID == "7017mC16")
                        log.UpdateLogStatus();                    
                    // Without DoEvents the loop would hold the thread and no button or close event
                    // would ever clear runFlag.
                    Thread.Sleep(5);
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception er)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + Step.ToString() + er.Message;
                }
            }
        }

		/// <summary>
		/// Performs one polling pass over every present child control and returns the elapsed
		/// GetTicks count. When runFlag is false, startLoopTime keeps its previous value, so the
		/// result measures from the last real pass's start.
		/// </summary>
		public uint RunMonitor()
		{            
            int Step = 0;
            bool updateHardwareConfig = false;          
            byte TT = 0;
            byte FF = 0;
            short[] pre = new short[uiCtrl.DOCh];
          
			if(runFlag)
			{
                startLoopTime = gIO.GetTicks();
                // Cleared while the pass runs; Closing and timer1_Tick wait for it to become true
                // again before finishing shutdown.
                gIO.updateFinished = false;                
				try
				{
                    if (this.hasAI)
					{
						// An AI read error is swallowed so the alarm, DI and other updates in the
						// same pass still run.
						try
						{
                            ai.UpdateAI();
						}
                        catch(Exception){ }
                        // && binds tighter than ||, so this means (7017R with firmware ≥ 0xB309)
                        // or any ID containing "7017RM".
                        if (uiCtrl.ID == "7017R" && uiCtrl.Firmware >= 0xB309 || uiCtrl.ID.IndexOf("7017RM") >= 0)
                        {
                            typeCodeChanged = false;
                            short originalT;
                            originalT = gIO.useAITypeCode[0];
                            for (int i = 1; i < gIO.module.aiCh; i++)
                            {
                                if (gIO.useAITypeCode[i] != originalT)
                                {
                                    typeCodeChanged = true;
                                    break;
                                }
                            }                         
                            // Channels no longer share one code while TT is not 0xFF: reload so
                            // the module-level selection is brought up to date.
                            if (typeCodeChanged && gIO.TT != 0xFF)
                            {
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                typeCodeChanged = false;
                                this.LoadConfig(gIO);                               
                            }
                            // All channels share one code while TT is 0xFF: reload as well.
                            if (!typeCodeChanged && gIO.TT == 0xFF)
                            {
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                this.LoadConfig(gIO);
                            }
                        }
					}
                    // Dip-switch models: read the switches, then decide whether the switches or
                    // the software settings own the data format.
                    if (hasDipSW)
                    {
                        Step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode,ref updateHardwareConfig);
                        Step = 1;
                        // IDs starting with "Z" or "LC" let the software-config flag from ioConfig
                        // override the switch result, and any change in that flag forces a reload
                        // once.
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "LC")
                        {
                            Step = 4;
                            //hardware more func for hardware config
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                updateHardwareConfig = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !enableSoftwareConfig;
                        }
                        // Under hardware config the switch format replaces gIO.FF on every pass,
                        // and the combo follows the same index mapping as LoadConfig.
                        if (hardwareConfig)
                        {
                            gIO.FF = (byte)(hardwareFormat);
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 3;
                            }
                            else
                            {
                                if ((gIO.FF & 3) == 0)
                                    this.cboDataFormat.SelectedIndex = 1;
                                else
                                    this.cboDataFormat.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            // Software config reloads TT and FF only when the switch reader or the
                            // flag change above asked for it.
                            if (updateHardwareConfig)//software setting ==> updated just after event
                            {
                                Step = 2;
                                ioConfig.GetConfig(ref gIO, ref TT, ref FF);
                                Step = 3;
                                gIO.TT = TT;
                                gIO.FF = FF;
                                if (gIO.useProtocol < 1)
                                {
                                    this.cboDataFormat.SelectedIndex = gIO.FF & 3;
                                }
                                else
                                {
                                    if ((gIO.FF & 3) == 0)
                                        this.cboDataFormat.SelectedIndex = 1;
                                    else
                                        this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        // The data format combo is locked while the switches own the
                        // configuration.
                        if (uiCtrl.AICh > 0)
                        {
                            useDataFormat = (short)(gIO.FF & 3);
                            Step = 4;
                            if (hardwareConfig)
                                this.cboDataFormat.Enabled = false;
                            else
                                this.cboDataFormat.Enabled = true;
                            ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, updateHardwareConfig);
                            Step = 5;
                        }
                    }
                    // Step only labels the status bar message if an exception occurs; the last
                    // value set before the throw is the one shown.
                    Step = 3;
                    if (this.hasWDT) 
					{
                        Step = 0;
                        wdt.UpdateWDT();
					}
                    // DO alarm panels are polled whenever the module has DO channels, regardless
                    // of model prefix.
                    if (gIO.module.doCh > 0)
                    {
                        Step = 1;
                        if (uiCtrl.ID.Substring(0, 2) != "XV")
                        {
                            Step = 2;
                        }
						
                        doAlarm.UpdateAlarmDO();
                    }          
				    // Latch and counter are polled only inside the DI block, so a model without DI
				    // never polls them.
				    if (this.hasDI)
                    {
                        short value = 0;
                        short tmp = 0;
                        short channel = 0;
                        Step = 4;
                        di.UpdateAlarmDIO(ref value, ref tmp, ref channel);
						Step = 5;
                        if (this.hasDILatch)
							diLatch.UpdateDILatch();
						Step = 6;
                        if (this.hasCnt)
                            diCnt.UpdateCnt();
                    }
					Step = 7;
                    if (this.hasDSub)
                        GetDSubStatus();
                    if (this.hasAO)
                        ao.UpdateAO();
                    if (uiCtrl.ID == "7017mC16")// 7017mC16 Data Logger
                        log.UpdateLogStatus();
				}
				catch(Exception er)
				{					
					// One failing control stops the rest of this pass, but the timing and
					// updateFinished lines after the catch still run.
					statusBar.Text = "RunMonitor Exception at step  " + Step.ToString()  + er.Message;
				}
                // tmrRefresh_Tick_1 uses this as the next interval minus 100.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
			}
			else
			{
                gIO.updateFinished = true;
			}
            // Set even when runFlag is false, so GetSingleMode may refresh the UI after any call.
            gIO.hasFinishFirstUpdate = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

        /// <summary>
        /// Writes the filter selection into FF bit 7.
        /// </summary>
        private void cboInputFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (frmActivated && activated)
            {
                this.ioConfig.SetFFBit(7, (byte)this.cboInputFilter.SelectedIndex);
            }
        }

        /// <summary>
        /// Writes the sample mode into FF bit 5.
        /// </summary>
        private void cboFastMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (frmActivated && activated)
            {
                this.ioConfig.SetFFBit(5, (byte)this.cboFastMode.SelectedIndex);
            }
        }

        /// <summary>
        /// Converts the selected entry into FF bits 0–1. With protocol above 0 the list order is
        /// format 2 then format 0, so index 0 sets bit 0 = 0 and bit 1 = 1 (format 2), and index 1
        /// clears both bits (format 0).
        /// </summary>
        private void cboDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            byte dataFormat = 0;
            if (frmActivated && activated)
            {
                if (gIO.isRemote)
                {
                    if(gIO.wantSetProtocol > 0)
                    {
                        switch (cboDataFormat.SelectedIndex)
                        {
                            case 0:dataFormat = 2;break;
                            case 1:dataFormat = 0;break;
                        }
                    }
                    else
                        dataFormat = (byte)cboDataFormat.SelectedIndex;
                    // Format 0 or 1 goes into bit 0 with bit 1 cleared; 2 sets only bit 1; 3 sets
                    // both bits.
                    switch (dataFormat)
                    {
                        case 0:
                        case 1:
                            this.ioConfig.SetFFBit(0, dataFormat);
                            this.ioConfig.SetFFBit(1, (byte)0);
                            break;
                        case 2:
                            this.ioConfig.SetFFBit(0, (byte)0);
                            this.ioConfig.SetFFBit(1, (byte)1);
                            break;
                        case 3:
                            this.ioConfig.SetFFBit(0, (byte)1);
                            this.ioConfig.SetFFBit(1, (byte)1);
                            break;
                    }
                }
                else
                {
                    if (gIO.useProtocol > 0)
                    {
                        switch (cboDataFormat.SelectedIndex)
                        {
                            case 0: dataFormat = 2; break;
                            case 1: dataFormat = 0; break;
                        }
                    }
                    else
                        dataFormat = (byte)cboDataFormat.SelectedIndex;
                    switch (dataFormat)
                    {
                        case 0:
                        case 1:
                            this.ioConfig.SetFFBit(0, dataFormat);
                            this.ioConfig.SetFFBit(1, (byte)0);
                            break;
                        case 2:
                            this.ioConfig.SetFFBit(0, (byte)0);
                            this.ioConfig.SetFFBit(1, (byte)1);
                            break;
                    }
                }
            }
            // Runs even when the form is not yet active, in which case dataFormat is still 0.
            this.useDataFormat = dataFormat;
        }

        /// <summary>
        /// Writes the selected configuration to the module. Var.waitFlag is set first so tmrRefresh
        /// skips its polling pass while the write runs.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte typeCode = 0;
            short error = 0;
            Var.waitFlag = true;
            //Wait predefined timer cycle time if model is CAN protocol           
            if (Var.waitReady())
            {
                if (gIO.isRemote)
                {
                    iniCtrl.ToRemote();
                }
                else
                {
                    if (uiCtrl.ID.IndexOf("7H17") < 0)
                    {
                        // The type code is taken from the combo only where the combo is visible;
                        // other models write 0.
                        if (!(multiTypeCode && uiCtrl.ID != "7017R" && uiCtrl.ID.IndexOf("7017RM") < 0))
                        {
                            // With no entry selected (the module's type is not listed) the
                            // module's own type code is written back. The code is parsed from
                            // characters 1–2, as in LoadConfig.
                            if (cboTypeCode.SelectedIndex < 0)
                                typeCode = (byte)gIO.TT;
                            else
                            {
                                string item = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                                typeCode = Convert.ToByte(item.Substring(1, 2), 16);
                            }
                        }
                    }
                    // Any error closes the form after clearing waitFlag and runFlag.
                    error = ioConfig.UpdateModuleConfig(ref gIO, typeCode);
                    if (error != (short)ErrorCode.NoError)
                    {
                        Var.waitFlag = false;
                        this.runFlag = false;
                        Close();
                    }
                    else
                    {
                        // && binds tighter than ||, as in RunMonitor. For 7017R/7017RM, a code
                        // other than 255 is applied to every AI channel after each channel's code
                        // is re-read.
                        if (uiCtrl.Firmware >= 0xB309 && uiCtrl.ID == "7017R" || uiCtrl.ID.IndexOf("7017RM") >= 0)
                        {
                            if (typeCode != (byte)255)
                            {
                                for (short i = (short)0; i < uiCtrl.AICh; i++)
                                {
                                    this.ai.GetChTypeCode(i);
                                    gIO.useAITypeCode[i] = typeCode;
                                }
                            }
                        }

                        // Reloading puts the combos back in line with what was written.
                        LoadConfig(gIO);
                    }
                }
            }
            // Cleared on every path so tmrRefresh resumes polling.
            Var.waitFlag = false;          
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // runFlag is cleared before Close so the next timer pass does no work.
            this.runFlag = false;
            Close();
        }

        /// <summary>
        /// Reads the D-sub connector state; status 1 shows "Disconnected" and any other value
        /// "Connected". The text box is left unchanged when the read fails.
        /// </summary>
        public short GetDSubStatus()
        {
            byte status = 0;
            short error = 0;            
            CmdDebug cDebug = new CmdDebug("GetDSubStatus");
            error = Protocol.GetDSubConnector(gIO, ref cDebug, ref status);
            if (error == 0)
            {
                if (status == 1)
                    this.txtDSub.Text = "Disconnected";
                else
                    this.txtDSub.Text = "Connected";
            }
            return error;
        }

        /// <summary>
        /// Applies the check box to IDs containing "17Z" or "17D"; other IDs return -1. bitArray
        /// turns flag 0 or 1 into false or true.
        /// </summary>
        public short SetSingleMode()
        {
            short result = -1;
            bool[] bitArray = new bool[2] { false, true };
            byte singleEnableFlag = 0;

            string uiModelID = uiCtrl.ID;

            try
            {
                string[] splits = new string[2] { "Differential", "Single-Ended" };
                if (uiModelID.IndexOf("17Z") >= 0 || uiModelID.IndexOf("17D") >= 0)
                {
                    CmdDebug cDebug = new CmdDebug("SetSingleMode");

                    if (ckSingleEnded.Checked)
                        singleEnableFlag = 1; //single-Ended mode
                    else
                        singleEnableFlag = 0; //differential mode

                    // Offline, the channel count is reshaped locally instead: "17Z" gives 20
                    // single-ended or 10 differential channels, "17D" gives 16 or 8.
                    if (OfflineFlag)
                    {
                        this.isSingleEnded = bitArray[singleEnableFlag];
                        if (isSingleEnded)
                        {
                            if (uiModelID.IndexOf("17Z") >= 0)
                            {
                                gIO.module.aiCh = 20;
                            }
                            else if (uiModelID.IndexOf("17D") >= 0)
                            {
                                gIO.module.aiCh = 16;
                            }
                        }
                        else
                        {
                            if (uiModelID.IndexOf("17Z") >= 0)
                            {
                                gIO.module.aiCh = 10;
                            }
                            else if (uiModelID.IndexOf("17D") >= 0)
                            {
                                gIO.module.aiCh = 8;
                            }
                        }

                        // The per-channel arrays are replaced with new zero-filled arrays of the
                        // new length, so earlier per-channel codes and patterns are lost.
                        gIO.useAITypeCode = new byte[gIO.module.aiCh];
                        gIO.preAITypeCode = new byte[gIO.module.aiCh];
                        gIO.module.aiPattern = new AIChPattern[gIO.module.aiCh];

                        // Clearing hasOfflineCmdList before CheckProtocolSupport lets the protocol
                        // check run against the new channel count.
                        gIO.hasOfflineCmdList = false;
                        gIO.CheckProtocolSupport(ref gIO, false);

                        // The jumper warning is shown for 87017Z/87017D only when the module is
                        // not ru87K.
                        if ((uiModelID == "87017Z" || uiModelID == "87017D") && !gIO.module.ru87K)
                        {
                            MessageBox.Show("Please make sure to change the jumper to " + splits[singleEnableFlag] + " position after write configuration", "Warnning for " + uiModelID);
                        }
                        result = 0;
                    }
                    else
                    {
                        // Online, the flag is sent to the module; on success GetSingleMode reads
                        // it back so the UI shows the module's actual state.
                        result = AIProtocol.Set17ZSingleEnded(gIO, ref cDebug, singleEnableFlag);//byte flag 00/01                        
                    }

                    if (result == 0)
                    {
                        if (!OfflineFlag)
                        {
                            GetSingleMode();
                        }
                        UpdateSingleEndedUI();

                        this.summary.UpdateSummarize();
                    }
                }
            }
            catch (Exception er)
            {
                EventCenter.Raise(er.Message, "Exception at SetSingleMode");
            }
            return result;
        }

        /// <summary>
        /// Passes the current mode to the AI control; ai must already exist when this is called.
        /// </summary>
        private void UpdateSingleEndedUI()
        {
            ai.UpdateUI(isSingleEnded);            
        }

        /// <summary>
        /// The frmActivated guard keeps the Checked value set during construction from sending
        /// anything; waitFlag pauses polling while the mode is changed.
        /// </summary>
        private void ckSingleEnded_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (frmActivated)
            {
                Var.waitFlag = true;//set true first and wait
                if (Var.waitReady())
                {
                    SetSingleMode();
                }
                Var.waitFlag = false;//reset flag
            }
        }

        /// <summary>
        /// Only remote configurations react at once, by rewriting the stored MODULE_CONFIG command;
        /// online selections wait for btnSetting. Characters 2–9 of the command are taken, and
        /// their characters 2–3 are replaced by the code in hex: "0108060000" with code 0x0D gives
        /// "010D0600".
        /// </summary>
        private void cboTypeCode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int cmdIndex = -1;
            string command = string.Empty, response = string.Empty;
            if (gIO.isRemote)
            {
                byte typeCode = 0;
                string item = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                typeCode = Convert.ToByte(item.Substring(1, 2), 16);
                command = gIO.GetCmd("MODULE_CONFIG", ref cmdIndex);
                if (cmdIndex != -1)
                {
                    string s = command.Substring(2, 8);
                    s = s.Substring(0, 2) + typeCode.ToString("X2") + s.Substring(4, 4);
                    gIO.SetCmd(ref cmdIndex, "25", "MODULE_CONFIG", s, ref response);
                }
            }
        }

        private void ckSoftWDT_CheckStateChanged(object sender, System.EventArgs e)
        {

        }

		/// <summary>
		/// Restores and focuses the window. gotFocus becomes true after the fifth call, or sooner
		/// once the mouse has moved or a tab has been switched; Var.ui_activated is consumed here.
		/// </summary>
		public void UI_Activated()
		{
			if(this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
            this.Activate();
            this.Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
		}

        /// <summary>
        /// Only the first activation starts anything: it notifies EventCenter, sets both activation
        /// flags and runs one polling pass. Later activations leave the state unchanged.
        /// </summary>
        private void frmAI_VC_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                
                runFlag = true;
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }
        /// <summary>
        /// Enabled by Closing when a poll was still running. Each tick re-checks
        /// gIO.updateFinished; once it is true it stops polling, saves the command pool in debug
        /// mode, sets the shutdown flags and disables itself.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {           
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable)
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
                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }            
        }

        /// <summary>
        /// Polling stops first, then shutdown completes only if no pass is running; otherwise
        /// timer1 finishes it. The close itself is never cancelled.
        /// </summary>
        private void frmAI_VC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            Thread.Sleep(100);

            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable)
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
                // This repeats the outer test, so handlers are detached whenever the outer branch
                // runs.
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    // Removing with a new delegate works because C# delegates compare equal when
                    // they refer to the same method on the same target.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
            else
                timer1.Enabled = true;
        }

        private void btnRefresh_Click_1(object sender, System.EventArgs e)
        {
            this.summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse movement counts as user input for UI_Activated.
        /// </summary>
        private void frmAI_VC_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;            
        }

        /// <summary>
        /// Tab switches make the next UI_Activated call set gotFocus.
        /// </summary>
        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Skipped entirely while waitFlag is set, so it never polls during a write. After a pass
        /// the interval becomes the measured loop time plus 100: a pass measured at 350 gives 450.
        /// </summary>
        private void tmrRefresh_Tick_1(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    this.RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int) Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Lists the assembly name and version of this form and its helpers; the alarm panels are
        /// listed together with the watchdog, and the LED panel for IDs ending in "D" other than
        /// 87017D.
        /// </summary>
        private void LoadVer()
        {
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            this.lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            this.lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);

            if (hasAI)
                this.lstAbout.Items.Add(ai.assemName + ".dll Version :" + ai.assemVer);

            if (hasWDT)
            {
                this.lstAbout.Items.Add(aiAlarm.assemName + ".dll Version :" + aiAlarm.assemVer);
                this.lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
                this.lstAbout.Items.Add(doAlarm.assemName + ".dll Version :" + doAlarm.assemVer);
            }

            if (hasAO)
                this.lstAbout.Items.Add(ao.assemName + ".dll Version :" + ao.assemVer);

            if (hasDI)
            {
                this.lstAbout.Items.Add(di.assemName + ".dll Version :" + di.assemVer);
                if (hasCnt)
                    this.lstAbout.Items.Add(diCnt.assemName + ".dll Version :" + diCnt.assemVer);
                if (hasDILatch)
                    this.lstAbout.Items.Add(diLatch.assemName + ".dll Version :" + diLatch.assemVer);
            }
            if (uiCtrl.ID.Substring(uiCtrl.ID.Length - 1, 1) == "D" && uiCtrl.ID != "87017D")
                this.lstAbout.Items.Add(led.assemName + ".dll Version :" + led.assemVer);// dipsw & led for indicator
            if (gIO.isRemote)
                this.lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Not wired to any button; CIO keeps no list of Modbus set commands to save.
        }

        private void lbFilter_ParentChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows 窗体设计器生成的代码

        /// <summary>
        /// The page add order sets the tab indices that positional removals rely on: 0
        /// Configuration, 1 AI, 2 AO, 3 DO/Alarm, 4 DI, 5 Host WDT, 6 Logger, 7 Commands Log, 8
        /// Summary, 9 AI Calibration, 10 About.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAI_VC));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.txtDSub = new System.Windows.Forms.TextBox();
            this.lbDSub = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.ckSoftWDT = new System.Windows.Forms.CheckBox();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.lbFastMode = new System.Windows.Forms.Label();
            this.cboFastMode = new System.Windows.Forms.ComboBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.lbSingleEnd = new System.Windows.Forms.Label();
            this.ckSingleEnded = new System.Windows.Forms.CheckBox();
            this.tbAO = new System.Windows.Forms.TabPage();
            this.tabAlarm = new System.Windows.Forms.TabPage();
            this.tbDI = new System.Windows.Forms.TabPage();
            this.tabWDT = new System.Windows.Forms.TabPage();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAICalibrate = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.imgList = new System.Windows.Forms.ImageList();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 450);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(905, 24);
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbAO);
            this.tabAI.Controls.Add(this.tabAlarm);
            this.tabAI.Controls.Add(this.tbDI);
            this.tabAI.Controls.Add(this.tabWDT);
            this.tabAI.Controls.Add(this.tbLogger);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAICalibrate);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(8, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(894, 398);
            this.tabAI.TabIndex = 56;
            this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.txtDSub);
            this.tbConfiguration.Controls.Add(this.lbDSub);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Controls.Add(this.ckSoftWDT);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFastMode);
            this.tbConfiguration.Controls.Add(this.cboFastMode);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(886, 369);
            this.tbConfiguration.Text = "Configuration";
            // 
            // txtDSub
            // 
            this.txtDSub.Location = new System.Drawing.Point(145, 313);
            this.txtDSub.Name = "txtDSub";
            this.txtDSub.Size = new System.Drawing.Size(94, 23);
            this.txtDSub.TabIndex = 112;
            this.txtDSub.Text = "0";
            this.txtDSub.Visible = false;
            // 
            // lbDSub
            // 
            this.lbDSub.Location = new System.Drawing.Point(10, 313);
            this.lbDSub.Name = "lbDSub";
            this.lbDSub.Size = new System.Drawing.Size(109, 19);
            this.lbDSub.Text = "DSub Connector";
            this.lbDSub.Visible = false;
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(426, 236);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(234, 27);
            this.btnSetting.TabIndex = 106;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // ckSoftWDT
            // 
            this.ckSoftWDT.Location = new System.Drawing.Point(10, 288);
            this.ckSoftWDT.Name = "ckSoftWDT";
            this.ckSoftWDT.Size = new System.Drawing.Size(375, 22);
            this.ckSoftWDT.TabIndex = 101;
            this.ckSoftWDT.Text = "Enable timeout checking when receiving Commands";
            this.ckSoftWDT.Visible = false;
            this.ckSoftWDT.CheckStateChanged += new System.EventHandler(this.ckSoftWDT_CheckStateChanged);
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(10, 147);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(109, 16);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(145, 142);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // lbFastMode
            // 
            this.lbFastMode.Location = new System.Drawing.Point(10, 174);
            this.lbFastMode.Name = "lbFastMode";
            this.lbFastMode.Size = new System.Drawing.Size(110, 16);
            this.lbFastMode.Text = "Sample Mode";
            // 
            // cboFastMode
            // 
            this.cboFastMode.Location = new System.Drawing.Point(145, 169);
            this.cboFastMode.Name = "cboFastMode";
            this.cboFastMode.Size = new System.Drawing.Size(124, 23);
            this.cboFastMode.TabIndex = 75;
            this.cboFastMode.SelectedIndexChanged += new System.EventHandler(this.cboFastMode_SelectedIndexChanged);
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(10, 200);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(110, 16);
            this.lbFilter.Text = "60/50 Hz";
            this.lbFilter.ParentChanged += new System.EventHandler(this.lbFilter_ParentChanged);
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Location = new System.Drawing.Point(145, 195);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 72;
            this.cboInputFilter.SelectedIndexChanged += new System.EventHandler(this.cboInputFilter_SelectedIndexChanged);
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(10, 226);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(107, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(145, 221);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 69;
            this.cboTypeCode.SelectedIndexChanged += new System.EventHandler(this.cboTypeCode_SelectedIndexChanged);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.lbSingleEnd);
            this.tbAI.Controls.Add(this.ckSingleEnded);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(886, 369);
            this.tbAI.Text = "AI";
            // 
            // lbSingleEnd
            // 
            this.lbSingleEnd.Location = new System.Drawing.Point(178, 335);
            this.lbSingleEnd.Name = "lbSingleEnd";
            this.lbSingleEnd.Size = new System.Drawing.Size(214, 22);
            this.lbSingleEnd.Text = "SingleEnd";
            this.lbSingleEnd.Visible = false;
            // 
            // ckSingleEnded
            // 
            this.ckSingleEnded.Location = new System.Drawing.Point(4, 335);
            this.ckSingleEnded.Name = "ckSingleEnded";
            this.ckSingleEnded.Size = new System.Drawing.Size(168, 22);
            this.ckSingleEnded.TabIndex = 59;
            this.ckSingleEnded.Text = "Enable SingleEnded";
            this.ckSingleEnded.Visible = false;
            this.ckSingleEnded.CheckStateChanged += new System.EventHandler(this.ckSingleEnded_CheckStateChanged);
            // 
            // tbAO
            // 
            this.tbAO.Location = new System.Drawing.Point(4, 25);
            this.tbAO.Name = "tbAO";
            this.tbAO.Size = new System.Drawing.Size(886, 369);
            this.tbAO.Text = "AO";
            // 
            // tabAlarm
            // 
            this.tabAlarm.Location = new System.Drawing.Point(4, 25);
            this.tabAlarm.Name = "tabAlarm";
            this.tabAlarm.Size = new System.Drawing.Size(886, 369);
            this.tabAlarm.Text = "DO/Alarm";
            // 
            // tbDI
            // 
            this.tbDI.Location = new System.Drawing.Point(4, 25);
            this.tbDI.Name = "tbDI";
            this.tbDI.Size = new System.Drawing.Size(886, 369);
            this.tbDI.Text = "DI";
            // 
            // tabWDT
            // 
            this.tabWDT.Location = new System.Drawing.Point(4, 25);
            this.tabWDT.Name = "tabWDT";
            this.tabWDT.Size = new System.Drawing.Size(886, 369);
            this.tabWDT.Text = "Host WDT";
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(886, 369);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(886, 369);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(886, 369);
            this.tbSummary.Text = "Summary";
            // 
            // tbAICalibrate
            // 
            this.tbAICalibrate.Location = new System.Drawing.Point(4, 25);
            this.tbAICalibrate.Name = "tbAICalibrate";
            this.tbAICalibrate.Size = new System.Drawing.Size(886, 369);
            this.tbAICalibrate.Text = "AI Calibratation";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(886, 369);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(8, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(815, 338);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(5, 412);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 55;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // imgList
            // 
            this.imgList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick_1);
            // 
            // frmAI_VC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(905, 474);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.btnExit);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAI_VC";
            this.Text = "frmAI_VC";
            this.Load += new System.EventHandler(this.frmAI_VC_Load);
            this.Activated += new System.EventHandler(this.frmAI_VC_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAI_VC_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmAI_VC_MouseMove);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
    }
}
