/*
 * Builds and runs a form that configures and monitors an analog input module held in a CIO object.
 * The constructor calls ConfigID, which works out from the module type, ID string and firmware
 * number which type codes the module accepts, fills the combo boxes and places the AI, alarm, CJC
 * and temperature controls on the tab pages. LoadConfig reads the module's type code and
 * configuration byte and sets the combo boxes from its bits, and btnSetting_Click packs the
 * selections back into that byte and writes it. RunMonitor makes one refresh pass over the
 * controls; it runs on first activation and then on tmrRefresh ticks. Var.waitFlag keeps a refresh
 * from running during a write, and the updateFinished flags let closing wait for a pass to end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;


namespace LANNOTRA
{
	/// <summary>
	/// Configuration and monitoring form for I-8K analog input modules.
	/// </summary>
	public partial class frmRemote8KAI : System.Windows.Forms.Form
	{
        /// <summary>
        /// Child controls created by ConfigID. Which of them exist depends on the module branch
        /// taken: moduleCJC and temper are only created for the 8018/8019 and 8015 style branches,
        /// so code that uses them checks the module ID first.
        /// </summary>
        private AICtrl ai;
        private alarm8KCtrl alarm;
        private mCJCCtrl moduleCJC;
        private TemperOffsetCtrl temper;
        
        /// <summary>
        /// Created in the constructor before InitializeComponent; frmRemote8KAI_Load calls its
        /// GetUIText and LoadUIText to collect and apply the form's UI text.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;

		/// <summary>
		/// Shared with every child control and protocol call; ConfigID writes the supported type
		/// code list into it, LoadConfig stores the read configuration in it, and the monitor pass
		/// stores its loop time there.
		/// </summary>
		public CIO gIO;
		/// <summary>
		/// Set to true only in timer1_Tick when closing has finished; the per-pass flag that
		/// RunMonitor toggles lives on gIO, not here.
		/// </summary>
		public bool updateFinished = true; //Used To see if the Update function has been finished
        /// <summary>
        /// Tick count taken at the start of a monitor pass, so the elapsed time can be stored in
        /// gIO.oneLoopTime and returned.
        /// </summary>
        private double startLoopTime;
		/// <summary>
		/// Keeps the RunModel loop going; cleared by Exit, by a grade 2 config event and by
		/// timer1_Tick.
		/// </summary>
		bool runFlag;
		/// <summary>
		/// Per-channel buffers, reallocated to gIO.module.aiCh at the start of each pass;
		/// GetAIStatus fills them and UpdateAlarmStatus reads them.
		/// </summary>
		byte[] channelEnableBit;
		short[] hArray;
		float[] fArray;

        /// <summary>
        /// Becomes true in timer1_Tick once a running pass has finished after the form began
        /// closing.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// Set only after UI_Activated has been called three times.
        /// </summary>
        public bool gotFocus;
        bool OfflineFlag;
        bool frmActivated;
        /// <summary>
        /// Guards against starting the first monitor pass twice and gates the message and config
        /// event handlers; timer1_Tick clears it on shutdown.
        /// </summary>
        bool activated;

        /// <summary>
        /// Reset to 0 by LoadConfig and passed by reference to ai.GetAIStatus on each pass.
        /// </summary>
        short useDataFormat;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        /// <summary>
        /// Stays true unless ConfigID clears it for module type 2 or an older 8019 firmware; when
        /// false, LoadConfig leaves the filter combo unset.
        /// </summary>
        bool hasFilter = true;
        /// <summary>
        /// True when each channel carries its own type code; then the single module type code combo
        /// is hidden and btnSetting_Click sends a type code of 0.
        /// </summary>
        bool multiTypeCode;
        /// <summary>
        /// Set in ConfigID per branch but not read anywhere in this form.
        /// </summary>
        bool supportModuleTypeCode;

        /// <summary>
        /// Counts calls to UI_Activated so gotFocus turns on only from the third call.
        /// </summary>
        int updateCount;
		#region Form Component
        private System.Windows.Forms.TextBox txtDSub;
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbDSub;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.CheckBox ckSoftWDT;
        private System.Windows.Forms.Label lbDataFormat;
        private System.Windows.Forms.ComboBox cboDataFormat;
        private System.Windows.Forms.Label lbFastMode;
        private System.Windows.Forms.ComboBox cboFastMode;
        private System.Windows.Forms.Label lbFilter;
        private System.Windows.Forms.ComboBox cboInputFilter;
        private System.Windows.Forms.Label lbTypeCode;
        private System.Windows.Forms.ComboBox cboTypeCode;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tabAlarm;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Label lbSingleEnd;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;
        #endregion

        /// <summary>
        /// Set by GetSingleMode from the module's reply; only the 8017Z/8017D branch uses it.
        /// </summary>
        bool isSingleEnded;
        
        #region Constructors, Destructor, and Property
        /// <summary>
        /// Constructor for the Form
        /// </summary>
        /// <param name="io"> used to control the I/O module</param>
        /// <param name="ifOffline">true when the module is configured offline</param>
        public frmRemote8KAI(CIO io, bool ifOffline)
		{
			// The CIO must be set before FormUICtrl is built and before ConfigID, since both read
			// from it.
			gIO = io;
            OfflineFlag = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);
            System.Reflection.Assembly thisAssem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName thisAssemName = thisAssem.GetName();

            assemName = thisAssemName.Name;
            assemVer = thisAssemName.Version.ToString();
			// Must run before ConfigID, which fills and hides the controls created here and
			// indexes tabAI.TabPages.
			InitializeComponent();
            // Config and exception events are only subscribed in this mode; the handlers still
            // ignore them until the form has been activated.
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            // Runs after the designer controls exist and before the Event and Summary tabs get
            // their controls, since ConfigID may remove the Configuration tab and the Event tab,
            // which shifts the page indexes.
            ConfigID();
            // The event log and summary controls take the tab page's size at construction time.
            evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
            tbEvent.Controls.Add(evLog);
            
            summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
            tbSummary.Controls.Add(summary);
		}

        /// <summary>
        /// Configure type of I/O module
        /// </summary>
        private void ConfigID()
        {
            // Module type 2 has no Configuration tab, so removing page 0 makes the AI page index 0
            // and the alarm page index 1; all other branches use indexes 1 and 2.
            if (gIO.module.moduleType == 2)
            {
                // Removing the first page here shifts every later page index down by one.
                tabAI.TabPages.RemoveAt(0);
                supportModuleTypeCode = false;
                hasFilter = false;
                gIO.totalSupportAITypeCode = 5;
                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                // Supported codes are the five consecutive values 5 to 9, stored in order at
                // indexes 0 to 4.
                for (byte index = 5; index <= 9; index++)
                    gIO.supportAITypeCode[index - 5] = index;

                // The third argument is true here and in other branches where each channel has its
                // own type code, false in the branches where one module type code is chosen from
                // cboTypeCode.
                ai = new AICtrl(gIO, OfflineFlag, true);
                tabAI.TabPages[0].Controls.Add(ai);

                alarm = new alarm8KCtrl(gIO);
                tabAI.TabPages[1].Controls.Add(alarm);
            }
            else
            {
                // Fast mode is offered when the ID contains F, R, A5 or 8017; IDs such as 8018R
                // match on R here but the 8018/8019 branch below hides the combo again.
                if (ID.IndexOf("F") >= 0 || ID.IndexOf("R") >= 0 || ID.IndexOf("A5") >= 0 || ID.IndexOf("8017") >= 0)
                {
                    cboFastMode.Enabled = true;
                }
                else
                {
                    cboFastMode.Visible = false;
                    lbFastMode.Visible = false;
                    cboFastMode.Enabled = false;
                }
                // 15
                if (ID.IndexOf("15") >= 0)
                {
                    // Modules whose ID contains 15 use per-channel type codes, so the module type
                    // code combo is hidden below and only the filter and data format are set here.
                    supportModuleTypeCode = false;
                    multiTypeCode = true;

                    cboInputFilter.Items.Add("60Hz");
                    cboInputFilter.Items.Add("50Hz");

                    // The firmware ranges are checked from newest to oldest, so each firmware
                    // number lands in exactly one branch; a Firmware of 0 is caught by the second
                    // branch before the last test could also match it.
                    if (Firmware >= 45577) //0xB209
                    {
                        gIO.totalSupportAITypeCode = 22;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        // Codes 32 to 47 fill indexes 0 to 15, and the six codes 128 to 133 fill
                        // indexes 16 to 21, giving the 22 entries allocated.
                        for (byte index = 32; index <= 47; index++)
                            gIO.supportAITypeCode[index - 32] = index;

                        gIO.supportAITypeCode[16] = 128;
                        gIO.supportAITypeCode[17] = 129;
                        gIO.supportAITypeCode[18] = 130;
                        gIO.supportAITypeCode[19] = 131;
                        gIO.supportAITypeCode[20] = 132;
                        gIO.supportAITypeCode[21] = 133;
                    }
                    else if ((Firmware >= 41481 && Firmware < 45577) || Firmware == 0) //0xA209
                    {
                        // Same 16 codes at indexes 0 to 15 plus 128 to 131 at 16 to 19, for 20
                        // entries.
                        gIO.totalSupportAITypeCode = 20;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 47; index++)
                            gIO.supportAITypeCode[index - 32] = index;

                        gIO.supportAITypeCode[16] = 128;
                        gIO.supportAITypeCode[17] = 129;
                        gIO.supportAITypeCode[18] = 130;
                        gIO.supportAITypeCode[19] = 131;
                    }
                    else if ((Firmware >= 41216 && Firmware < 41481)) // 0xA100
                    {
                        // Same 16 codes plus 128 and 129 at indexes 16 and 17, for 18 entries.
                        gIO.totalSupportAITypeCode = 18;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 47; index++)
                            gIO.supportAITypeCode[index - 32] = index;

                        gIO.supportAITypeCode[16] = 128;
                        gIO.supportAITypeCode[17] = 129;
                    }
                    else if (Firmware < 41216)
                    {
                        // Only codes 32 to 45, at indexes 0 to 13, giving 14 entries.
                        gIO.totalSupportAITypeCode = 14;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 45; index++)
                            gIO.supportAITypeCode[index - 32] = index;
                    }
                    // Hidden because this branch sets multiTypeCode, so LoadConfig and
                    // btnSetting_Click never read cboTypeCode.
                    cboTypeCode.Visible = false;
                    lbTypeCode.Visible = false;

                    // Index 2 of Var.formatString is skipped, so combo index 2 holds
                    // formatString[3]; this is why btnSetting_Click sends 3 for index 2 and
                    // LoadConfig maps a format value of 3 back to index 2.
                    for (int i = 0; i < 4; i++)
                    {
                        if (i != 2)
                            cboDataFormat.Items.Add(Var.formatString[i]);
                    }

                    // ai.Top is set before temper is positioned, because the temperature offset
                    // control is placed just right of the AI control using its Left, Width and
                    // Top.
                    ai = new AICtrl(gIO, OfflineFlag, true);
                    tabAI.TabPages[1].Controls.Add(ai);
                    ai.Top = 10;

                    // Placed 10 pixels left of the AI control's right edge, at the same top.
                    temper = new TemperOffsetCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(temper);
                    temper.Location = new Point(ai.Left + ai.Width - 10, ai.Top);

                    alarm = new alarm8KCtrl(gIO);
                    tabAI.TabPages[2].Controls.Add(alarm);
                }
                else if (ID == "8013")
                {
                    // The 8013 uses one module-wide type code picked from cboTypeCode; the combo
                    // items carry the same codes as gIO.supportAITypeCode so LoadConfig can find
                    // the current code in the list.
                    supportModuleTypeCode = true;
                    cboInputFilter.Items.Add("60Hz");
                    cboInputFilter.Items.Add("50Hz");

                    for (int i = 0; i < 4; i++)
                    {
                        if (i != 2)
                            cboDataFormat.Items.Add(Var.formatString[i]);
                    }

                    // This one-entry array is replaced by every firmware branch below.
                    gIO.totalSupportAITypeCode = 1;
                    gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                    // Each item is built as "[" + two hex digits + "] " + range text;
                    // btnSetting_Click and LoadConfig rely on the two characters after the bracket
                    // being the code in hex.
                    for (int i = 32; i <= 42; i++)
                        cboTypeCode.Items.Add("[" + Utility.Hex(i, 2) + "] " + Var.gsRangeCode[i]);

                    // Codes 32 to 42 fill indexes 0 to 10 and the five extra codes fill 11 to 15,
                    // for 16 entries; the combo gets the same five extra items in the same order.
                    if (Firmware >= 45317) // 0xB105
                    {
                        gIO.totalSupportAITypeCode = 16;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 42; index++)
                            gIO.supportAITypeCode[index - 32] = index;

                        gIO.supportAITypeCode[11] = 46;
                        gIO.supportAITypeCode[12] = 47;
                        gIO.supportAITypeCode[13] = 128;
                        gIO.supportAITypeCode[14] = 129;
                        gIO.supportAITypeCode[15] = 130;

                        cboTypeCode.Items.Add("[" + Utility.Hex(46, 2) + "] " + Var.gsRangeCode[46]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(47, 2) + "] " + Var.gsRangeCode[47]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(128, 2) + "] " + Var.gsRangeCode[128]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(129, 2) + "] " + Var.gsRangeCode[129]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(130, 2) + "] " + Var.gsRangeCode[130]);
                    }
                    else if (Firmware >= 45315 && Firmware < 45317) // 0xB103 && 0xB104
                    {
                        // Firmware 45315 and 45316 get four extra codes (indexes 11 to 14), for 15
                        // entries.
                        gIO.totalSupportAITypeCode = 15;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 42; index++)
                            gIO.supportAITypeCode[index - 32] = index;

                        gIO.supportAITypeCode[11] = 46;
                        gIO.supportAITypeCode[12] = 47;
                        gIO.supportAITypeCode[13] = 128;
                        gIO.supportAITypeCode[14] = 129;

                        cboTypeCode.Items.Add("[" + Utility.Hex(46, 2) + "] " + Var.gsRangeCode[46]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(47, 2) + "] " + Var.gsRangeCode[47]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(128, 2) + "] " + Var.gsRangeCode[128]);
                        cboTypeCode.Items.Add("[" + Utility.Hex(129, 2) + "] " + Var.gsRangeCode[129]);
                    }
                    else
                    {
                        // Any other firmware, including 0, keeps only codes 32 to 42, which the
                        // combo already lists.
                        gIO.totalSupportAITypeCode = 11;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 32; index <= 42; index++)
                            gIO.supportAITypeCode[index - 32] = index;
                    }

                    // False here because the 8013 uses a single module type code.
                    ai = new AICtrl(gIO, OfflineFlag, false);
                    tabAI.TabPages[1].Controls.Add(ai);

                    alarm = new alarm8KCtrl(gIO);
                    tabAI.TabPages[2].Controls.Add(alarm);
                }
                else if (gIO.module.ID == "8017" || gIO.module.ID == "8017R" || gIO.module.ID == "8017RC"
                    || gIO.module.ID == "8017Z" || gIO.module.ID == "8017D")
                {
                    // Only the first two data formats are offered, so combo index equals the
                    // format bit and LoadConfig reads just bit 0.
                    for (int i = 0; i < 2; i++)
                        cboDataFormat.Items.Add(Var.formatString[i]);

                    cboInputFilter.Items.Add("60Hz");
                    cboInputFilter.Items.Add("50Hz");
                    cboFastMode.Items.Add("Normal Mode");
                    cboFastMode.Items.Add("Fast Mode");

                    if (ID == "8017Z" || ID == "8017D")
                    {
                        // The 8017Z and 8017D use per-channel type codes, so the module type code
                        // combo is disabled and not consulted.
                        multiTypeCode = true;
                        supportModuleTypeCode = false;
                        cboTypeCode.Enabled = false;

                        // Codes 7 to 13 fill indexes 0 to 6 and code 26 fills index 7, for 8
                        // entries.
                        gIO.totalSupportAITypeCode = 8;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                        for (byte index = 7; index <= 13; index++)
                            gIO.supportAITypeCode[index - 7] = index;
                        gIO.supportAITypeCode[7] = 26;

                        lbSingleEnd.Visible = true;
                        // Must run before the AI control and useAITypeCode are created:
                        // GetSingleMode sets gIO.module.aiCh and the channel pattern array from
                        // the module's single-ended or differential mode.
                        GetSingleMode();

                        ai = new AICtrl(gIO, OfflineFlag, true);
                        tabAI.TabPages[1].Controls.Add(ai);

                        // Sized from AICh after GetSingleMode, so it holds one type code per
                        // channel for the current wiring mode, for example 20 for an 8017Z in
                        // single-ended mode.
                        gIO.useAITypeCode = new byte[AICh];

                        UpdateSingleEndedUI();
                    }
                    else
                    {
                        // Other 8017 variants use one module type code; which codes are offered
                        // depends on letters in the ID and the firmware number.
                        supportModuleTypeCode = true;

                        // IDs containing C, such as 8017RC, are checked before ML, E5 and A5, so
                        // an ID matching several of these takes the first branch.
                        if (ID.IndexOf("C") >= 0)
                        {
                            // A Firmware of 0 is grouped with the newer firmware here and gets
                            // three codes; older firmware gets only code 13.
                            if (Firmware >= 45570 || Firmware == 0) //0xB202
                            {
                                gIO.totalSupportAITypeCode = 3;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                                gIO.supportAITypeCode[0] = 7;
                                gIO.supportAITypeCode[1] = 13;
                                gIO.supportAITypeCode[2] = 26;

                                cboTypeCode.Items.Add("[" + Utility.Hex(7, 2) + "] " + Var.gsRangeCode[7]);
                                cboTypeCode.Items.Add("[" + Utility.Hex(13, 2) + "] " + Var.gsRangeCode[13]);
                                cboTypeCode.Items.Add("[" + Utility.Hex(26, 2) + "] " + Var.gsRangeCode[26]);
                            }
                            else
                            {
                                gIO.totalSupportAITypeCode = 1;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                                gIO.supportAITypeCode[0] = 13;
                                cboTypeCode.Items.Add("[" + Utility.Hex(13, 2) + "] " + Var.gsRangeCode[13]);
                            }
                        }
                        else if (ID.IndexOf("ML") >= 0 || ID.IndexOf("E5") >= 0)
                        {
                            // Both firmware cases give two codes, but different pairs: 8 and 27
                            // for newer or 0, 27 and 28 otherwise.
                            if (Firmware >= 45320 || Firmware == 0) //0xB108
                            {
                                gIO.totalSupportAITypeCode = 2;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                                gIO.supportAITypeCode[0] = 8;
                                gIO.supportAITypeCode[1] = 27;

                                cboTypeCode.Items.Add("[" + Utility.Hex(8, 2) + "] " + Var.gsRangeCode[8]);
                                cboTypeCode.Items.Add("[" + Utility.Hex(27, 2) + "] " + Var.gsRangeCode[27]);
                            }
                            else
                            {
                                gIO.totalSupportAITypeCode = 2;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                                gIO.supportAITypeCode[0] = 27;
                                gIO.supportAITypeCode[1] = 28;

                                for (int index = 27; index <= 28; index++)
                                    cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }
                        }
                        else if (ID.IndexOf("A5") >= 0)
                        {
                            // A5 IDs get codes 27 and 28 with no firmware check.
                            gIO.totalSupportAITypeCode = 2;
                            gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                            gIO.supportAITypeCode[0] = 27;
                            gIO.supportAITypeCode[1] = 28;

                            for (int index = 27; index <= 28; index++)
                                cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                        }
                        else
                        {
                            // Unlike the branches above, a Firmware of 0 falls to the older
                            // six-code list here.
                            if (Firmware >= 45570) // 0xB202
                            {
                                gIO.totalSupportAITypeCode = 8;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (byte index = 7; index <= 13; index++)
                                    gIO.supportAITypeCode[index - 7] = index;
                                gIO.supportAITypeCode[7] = 26;

                                for (int index = 7; index <= 13; index++)
                                    cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                                cboTypeCode.Items.Add("[" + Utility.Hex(26, 2) + "] " + Var.gsRangeCode[26]);
                            }
                            else
                            {
                                // Codes 8 to 13 at indexes 0 to 5.
                                gIO.totalSupportAITypeCode = 6;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (byte index = 8; index <= 13; index++)
                                    gIO.supportAITypeCode[index - 8] = index;

                                for (int index = 8; index <= 13; index++)
                                    cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }
                        }

                        ai = new AICtrl(gIO, OfflineFlag, false);
                        tabAI.TabPages[1].Controls.Add(ai);
                    }

                    // Every 8017 variant, whether it took the Z/D branch or not, gets the alarm
                    // control on page 2.
                    alarm = new alarm8KCtrl(gIO);
                    tabAI.TabPages[2].Controls.Add(alarm);
                }
                else if (gIO.module.ID == "8018" || gIO.module.ID == "8018R" || gIO.module.ID == "8018P"
                    || gIO.module.ID == "8018Z" || gIO.module.ID == "8019R" || gIO.module.ID == "8019" || gIO.module.ID == "8019Z")
                {
                    // These modules never offer fast mode, so the combo and its label are hidden
                    // even if the ID matched the fast mode test above.
                    cboFastMode.Visible = false;
                    lbFastMode.Visible = false;

                    for (int i = 0; i < 2; i++)
                        cboDataFormat.Items.Add(Var.formatString[i]);

                    cboInputFilter.Items.Add("60Hz");
                    cboInputFilter.Items.Add("50Hz");
                    cboInputFilter.Visible = true;

                    if (ID.IndexOf("18Z") >= 0 || ID.IndexOf("19") >= 0 || ID == "8018P")
                    {
                        // 8018Z, 8018P and 8019 variants use per-channel type codes, and the later
                        // 8018/8019 monitor code uses multiTypeCode to decide how to read
                        // gIO.useAITypeCode.
                        supportModuleTypeCode = false;
                        multiTypeCode = true;
                        if (ID.IndexOf("18") >= 0)  // 8018 series; include 18Z
                        {
                            // Firmware at or above the threshold, or 0, gets codes 0 to 7 at
                            // indexes 0 to 7 and codes 0x0E to 0x1A at indexes 8 to 20, for 21
                            // entries.
                            if (Firmware >= 45829 || Firmware == 0) //0xB305
                            {
                                gIO.totalSupportAITypeCode = 21;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (int index = 0x00; index <= 0x07; index++)
                                    gIO.supportAITypeCode[index] = (byte)index;

                                for (int index = 0x0E; index <= 0x1A; index++)
                                    gIO.supportAITypeCode[index - 6] = (byte)index;
                            }
                            else
                            {
                                // Older firmware stops one short at both ends: codes 0 to 6 at
                                // indexes 0 to 6 and 0x0E to 0x19 at 7 to 18, for 19 entries.
                                gIO.totalSupportAITypeCode = 19;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (int index = 0x00; index <= 0x06; index++)
                                    gIO.supportAITypeCode[index] = (byte)index;

                                for (int index = 0x0E; index <= 0x19; index++)
                                    gIO.supportAITypeCode[index - 7] = (byte)index;
                            }

                            ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
                            tabAI.TabPages[1].Controls.Add(ai);
                            ai.Top = 10;

                            // The CJC control is placed directly below the AI control, so ai.Top
                            // must be set first.
                            moduleCJC = new mCJCCtrl(gIO, OfflineFlag);
                            tabAI.TabPages[1].Controls.Add(moduleCJC);
                            moduleCJC.Location = new Point(ai.Left, ai.Top + ai.Height);
                        }
                        else // 8019; include 19R and 19Z
                        {
                            // Newer firmware or 0 gets every code 0 to 0x1A at its own index, 27
                            // entries.
                            if (Firmware >= 45575 || Firmware == 0) //0xB207
                            {
                                gIO.totalSupportAITypeCode = 27;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (int index = 0x00; index <= 0x1A; index++)
                                    gIO.supportAITypeCode[index] = (byte)index;
                            }
                            else
                            {
                                // Code 7 is left out: 0 to 6 sit at indexes 0 to 6 and 8 to 0x19
                                // shift down one to indexes 7 to 24, for 25 entries.
                                gIO.totalSupportAITypeCode = 25;
                                gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                                for (int index = 0x00; index <= 0x06; index++)
                                    gIO.supportAITypeCode[index] = (byte)index;

                                for (int index = 0x08; index <= 0x19; index++)
                                    gIO.supportAITypeCode[index - 1] = (byte)index;
                            }

                            ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
                            tabAI.TabPages[1].Controls.Add(ai);
                            ai.Top = 10;

                            // The 8019 variants get both the temperature offset control, right of
                            // the AI control, and the CJC control below it.
                            temper = new TemperOffsetCtrl(gIO, OfflineFlag);
                            tabAI.TabPages[1].Controls.Add(temper);
                            temper.Location = new Point(ai.Left + ai.Width, ai.Top);

                            moduleCJC = new mCJCCtrl(gIO, OfflineFlag);
                            tabAI.TabPages[1].Controls.Add(moduleCJC);
                            moduleCJC.Location = new Point(ai.Left, ai.Top + ai.Height);

                            // Only this firmware check turns the 50/60 Hz filter on or off; a
                            // Firmware of 0 counts as older here, so the filter is hidden for it.
                            if (Firmware >= 45575)
                                hasFilter = true;
                            else
                                hasFilter = false;

                            lbFilter.Visible = hasFilter;
                            cboInputFilter.Visible = hasFilter;
                        }
                    }
                    else    //8018 and 8018R
                    {
                        // Plain 8018 and 8018R use one module type code, listed both in
                        // gIO.supportAITypeCode and in cboTypeCode in the same order.
                        supportModuleTypeCode = true;
                        multiTypeCode = false;
                        gIO.totalSupportAITypeCode = 1;
                        gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];
                        // Uses the type code already stored on gIO; both firmware branches below
                        // replace this array.
                        gIO.supportAITypeCode[0] = (byte)gIO.TT;

                        if (Firmware >= 45829) // 0xB305
                        {
                            gIO.totalSupportAITypeCode = 18;
                            gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                            // Codes 0 to 7 go to indexes 0 to 7, codes 0x0E to 0x16 to indexes 8
                            // to 16, and 0x1A to index 17, giving the 18 entries allocated.
                            for (int index = 0x00; index <= 0x07; index++)
                            {
                                gIO.supportAITypeCode[index] = (byte)index;
                                cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }

                            for (int index = 0x0E; index <= 0x16; index++)
                            {
                                gIO.supportAITypeCode[index - 6] = (byte)index;
                                cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }
                            gIO.supportAITypeCode[17] = 0x1A;
                            cboTypeCode.Items.Add("[" + Utility.Hex(0x1A, 2) + "] " + Var.gsRangeCode[0x1A]);
                        }
                        else
                        {
                            // Codes 0 to 6 at indexes 0 to 6 and 0x0E to 0x16 at indexes 7 to 15,
                            // giving 16 entries.
                            gIO.totalSupportAITypeCode = 16;
                            gIO.supportAITypeCode = new byte[gIO.totalSupportAITypeCode];

                            for (int index = 0x00; index <= 0x06; index++)
                            {
                                gIO.supportAITypeCode[index] = (byte)index;
                                cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }

                            for (int index = 0x0E; index <= 0x16; index++)
                            {
                                gIO.supportAITypeCode[index - 7] = (byte)index;
                                cboTypeCode.Items.Add("[" + Utility.Hex(index, 2) + "] " + Var.gsRangeCode[index]);
                            }
                        }

                        ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
                        tabAI.TabPages[1].Controls.Add(ai);
                        ai.Top = 10;

                        moduleCJC = new mCJCCtrl(gIO, OfflineFlag);
                        tabAI.TabPages[1].Controls.Add(moduleCJC);
                        // This branch leaves a 10 pixel gap between the AI and CJC controls.
                        moduleCJC.Location = new Point(ai.Left, ai.Top + ai.Height + 10);
                    }

                    alarm = new alarm8KCtrl(gIO);
                    tabAI.TabPages[2].Controls.Add(alarm);
                }
            }

            // Only the button caption changes for remote or slot-located modules; the write path
            // in btnSetting_Click is the same.
            if (gIO.isRemote || gIO.slotLocate >= 0)
            {
                btnSetting.Text = "Write Configurations to I/O Module";
            }

            // For more than 10 channels the tab control and form are resized to the width of the
            // AI control created above.
            if (gIO.module.aiCh > 10)
            {
                tabAI.Width = ai.Width + 10;
                this.Width = ai.Width + 20;
            }

            // The commands log tab is kept only in debug mode.
            if (!gIO.ifDebug)
            {
                int pageIndex = 0;
                // The loop stops right after removing the page, since changing TabPages while
                // still enumerating it would throw.
                foreach (TabPage page in tabAI.TabPages)
                {
                    if (page.Name == "tbEvent")
                    {
                        tabAI.TabPages.RemoveAt(pageIndex);
                        break;
                    }
                    pageIndex++;
                }
            }
        }

        /// <summary>
        /// Passes the wiring mode read by GetSingleMode to the AI control.
        /// </summary>
        private void UpdateSingleEndedUI()
        {
            ai.UpdateUI(isSingleEnded);
        }

		#endregion
        #region Event Handle and GetData
        /// <summary>
        /// Asks the module for its wiring mode and resizes the channel data to match; returns the
        /// protocol status, where 0 means the reply was used.
        /// </summary>
        public short GetSingleMode()
        {
            short status = -1;
            byte isSingle = 0;
            string id = gIO.module.ID;
            CmdDebug dbg = new CmdDebug("GetSingleMode");

            // isSingle is passed by reference and is only read when the call returns 0.
            status = AIProtocol.Get17ZSingleEnded(gIO, ref dbg, ref isSingle);
            // On a non-zero status the channel count, patterns and label are left as they were.
            if (status == 0)
            {
                // A reply of 0 means differential wiring, any other value means single-ended.
                if (isSingle == 0)
                {
                    isSingleEnded = false;

                    // IDs containing 17Z get 10 channels differential or 20 single-ended; other
                    // IDs, such as the 8017D, get 8 or 16.
                    if (id.IndexOf("17Z") >= 0) //I-8017Z
                        gIO.module.aiCh = 10;
                    else
                        gIO.module.aiCh = 8;

                    lbSingleEnd.Text = "Differential";
                }
                else
                {
                    isSingleEnded = true;

                    if (id.IndexOf("17Z") >= 0) //I-8017Z
                        gIO.module.aiCh = 20;
                    else
                        gIO.module.aiCh = 16;

                    lbSingleEnd.Text = "Single-Ended";
                }
                // Builds a fresh pattern array of aiCh entries, discarding any previous patterns.
                gIO.module.aiPattern = new AIChPattern[gIO.module.aiCh];

                for (int index = 0; index < gIO.module.aiCh; index++)
                {
                    gIO.module.aiPattern[index] = new AIChPattern();
                }
                // For slot-located modules the change is also passed to OffLineIO with the new
                // mode.
                if (gIO.slotLocate >= 0)
                    OffLineIO.ChangeSingle_DifferentConfigCmd(gIO, isSingleEnded);
            }
            return status;
        }

        /// <summary>
        /// Reads the module configuration into the form again and refreshes the summary.
        /// </summary>
        public void UIRefresh()
        {
            LoadConfig(gIO);
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Restores the form if minimized, brings it to the front and counts the call.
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
            updateCount++;

            // gotFocus stays false for the first two activations; with updateCount starting at 0
            // it becomes true on the third.
            if (updateCount >= 3)
            {
                gotFocus = true;
            }
        }

		/// <summary>
		/// Reads the current configuration, sets the title and UI text, and starts periodic refresh
		/// when in model mode.
		/// </summary>
		private void frmRemote8KAI_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Any exception here is reported through EventCenter and loading continues with
                // the title and UI text.
                LoadConfig(gIO);
                // The Summary and About tabs are removed from view, though their controls still
                // exist and summary is still updated below.
                tabAI.Controls.Remove(tbSummary);
                tabAI.Controls.Remove(tbAbout);
            }
            catch (Exception x)
            {
                EventCenter.Raise(x.Message, "Exception at FormLoad");
            }

            // Remote modules show the firmware as four hex digits plus an offline tag; offline
            // non-remote modules show only the ID and tag; online modules show the firmware alone.
            // For example a Firmware of 45577 shows as B209.
            if (gIO.isRemote)
            {
                this.Text = ID +" Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }
            else if (gIO.isOffline && !gIO.isRemote)
            {
                this.Text = ID + " [Offline Configuration]";
            }
            else
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            }
            // Selects the first remaining tab, which is the AI tab when ConfigID removed the
            // Configuration page.
            tabAI.SelectedIndex = 0;

            // UI text is collected first, saved once per CIO when not yet saved, then loaded back
            // into the controls.
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            summary.UpdateSummarize();
            // The first tick comes after 2000 ms; tmrRefresh_Tick then resets the interval from
            // the measured loop time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
		}

		/// <summary>
		/// Packs the combo selections into one configuration byte and writes it with the chosen
		/// type code, then reads the configuration back.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			short status = 0;
			short typeCode = 0;
            byte dataFormat = 0;
            byte fastModeBit = 0;
            byte filterBit = 0;
            // Setting waitFlag first keeps tmrRefresh_Tick from starting a monitor pass while the
            // write is in progress; it is cleared at the end whether or not waitReady succeeded.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // With a single module type code, the code is parsed from the selected item's two
                // hex characters after the bracket, for example "[0E] ..." gives 14.
                if (!multiTypeCode)
                {
                    string item = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                    typeCode = System.Convert.ToByte(item.Substring(1, 2), 16);
                }

                // Combo index 2 exists only for modules whose list skipped formatString[2], so it
                // is sent as format value 3; indexes 0 and 1 are sent as they are.
                if (cboDataFormat.SelectedIndex == 2)
                    dataFormat = 3;
                else
                    dataFormat = (byte)cboDataFormat.SelectedIndex;

                // Bit 0x20 is set only for IDs containing 17 with the second fast mode item
                // chosen; no selection counts as the first item.
                if (ID.IndexOf("17") >= 0)
                {
                    if (cboFastMode.SelectedIndex == 0 || cboFastMode.SelectedIndex == -1)
                        fastModeBit = 0;
                    else
                        fastModeBit = 0x20;
                }

                // Bit 0x80 is set when the second filter item is chosen; no selection leaves it
                // clear.
                if (cboInputFilter.SelectedIndex == 0 || cboInputFilter.SelectedIndex == -1)
                    filterBit = 0;
                else
                    filterBit = 0x80;

                // The parts use separate bits, so adding them equals OR-ing them. Example: format
                // index 2 gives 3, fast mode gives 0x20, filter gives 0x80, so the byte is 0xA3.
                status = (byte)(dataFormat + fastModeBit + filterBit);

                CmdDebug debug = new CmdDebug("Set8KConfig");

                // Channel -1 is passed and the packed byte goes in the status argument.
                i8KProtocol.Set8KConfig(gIO, ref debug, (short)-1, typeCode, status);
                // Reading back makes the combos show what the module actually holds after the
                // write.
                LoadConfig(gIO);
            }
            Var.waitFlag = false;
		}

		/// <summary>
		/// Reads the type code and configuration byte from the module, stores them on gIO, and sets
		/// the combos from the byte's bits; it is the inverse of btnSetting_Click.
		/// </summary>
		private void LoadConfig(CIO io)
		{
            bool found = false;
            gIO = io;
            short typeCode = 0;
            short status = 0;
            CmdDebug debug = new CmdDebug("Get8KConfig");
            // typeCode receives the type code and status receives the configuration byte. They are
            // kept in TT and FF, which the rest of this method decodes.
            i8KProtocol.Get8KConfig(gIO, ref debug, (short)-1, ref typeCode, ref status);

			// These stored values are what the monitor and the decode below read.
			gIO.FF = status;
			gIO.TT = typeCode;

            // Data format is only decoded for module type 1; the combos of module type 2 are on
            // the removed Configuration tab.
            if (gIO.module.moduleType == 1) //DAQ module
            {
                // 13 and 15 modules use the low two bits: value 3 maps to combo index 2, 0 to
                // index 0, and 1 or 2 to index 1. For 0xA3 the low bits are 3, so index 2.
                if (gIO.module.ID.IndexOf("13") >= 0 || gIO.module.ID.IndexOf("15") >= 0)
                {

                    if ((gIO.FF & 0x03) == 3)
                        cboDataFormat.SelectedIndex = 2;
                    else if ((gIO.FF & 0x03) == 0)
                        cboDataFormat.SelectedIndex = 0;
                    else
                        cboDataFormat.SelectedIndex = 1;

                    // Both cases reset useDataFormat to 0 before the next monitor pass.
                    useDataFormat = 0;
                }
                else
                {
                    // Other type 1 modules use only bit 0, matching their two-item format list.
                    if ((gIO.FF & 0x01) == 0)
                        cboDataFormat.SelectedIndex = 0;
                    else
                        cboDataFormat.SelectedIndex = 1;

                    useDataFormat = 0;
                }
            }

            // Fast mode is bit 5; for 0xA3, (0xA3 & 0x20) >> 5 is 1, the second item.
            if (gIO.module.ID.IndexOf("17") >= 0 && gIO.module.moduleType == 1) //DAQ module
            {
                if (gIO.module.ID.IndexOf("17") >= 0)
                    cboFastMode.SelectedIndex = (gIO.FF & 0x20) >> 5;
            }

            // Filter is bit 7; for 0xA3 this selects index 1. Skipped when hasFilter is false,
            // leaving the hidden combo unselected.
            if(hasFilter)
                cboInputFilter.SelectedIndex = (gIO.FF & 0x80) >> 7;

            // With a single module type code the combo is searched for the item whose hex code
            // equals the code read; with per-channel codes the combo is hidden instead.
            if (!multiTypeCode)
            {
                if (cboTypeCode.Items.Count > 0)
                {
                    // An empty combo, as in the module type 2 branch, skips the search and its
                    // error message.
                    for (int index = 0; index < cboTypeCode.Items.Count; index++)
                    {
                        String temp_Value = (string)cboTypeCode.Items[index];

                        if (System.Convert.ToByte(temp_Value.Substring(1, 2), 16) == gIO.TT)
                        {
                            // Channel 0's entry holds the module-wide type code, which the monitor
                            // pass reads when multiTypeCode is false.
                            gIO.useAITypeCode[0] = (byte)gIO.TT;
                            cboTypeCode.SelectedIndex = index;
                            found = true;
                        }
                    }
                    // If the code read is not in the list, an error box shows the code as two hex
                    // digits and the method returns with the combo selection unchanged.
                    if (!found)
                    {
                        MessageBox.Show(gIO.module.ID + "has not type " + String.Format("{0:X2}h", gIO.TT), "Error");
                        return;
                    }
                }
            }
            else
            {
                lbTypeCode.Visible = false;
                cboTypeCode.Visible = false;
            }
		}

        /// <summary>
        /// A continuous version of RunMonitor's pass, repeated while runFlag stays true; DoEvents
        /// keeps the form responsive between passes.
        /// </summary>
        private void RunModel()
        {
            int step = 0;
            bool avgEnable = false;

            
            // Buffers are sized once to the current channel count before the loop starts.
            channelEnableBit = new byte[gIO.module.aiCh];
            hArray = new short[gIO.module.aiCh];
            fArray = new float[gIO.module.aiCh];

            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            // Each pass catches its own exceptions and shows them on the status bar, so an error
            // does not end the loop.
            while (runFlag)
            {
                try
                {
                    // The AI control is updated before the CJC, temperature and alarm controls
                    // read from it.
                    ai.UpdateAI();
                    // Only 18 and 19 IDs have the CJC control, and only 19 IDs have the
                    // temperature offset control.
                    if (ID.IndexOf("18") >= 0 || ID.IndexOf("19") >= 0)
                    {
                        // With per-channel codes, averaging is enabled when any channel's type
                        // code is between 0x0E and 0x19 inclusive; for example codes {0x02, 0x10}
                        // enable it.
                        if (multiTypeCode)
                        {
                            avgEnable = false;
                            for (int i = 0; i < gIO.useAITypeCode.Length; i++)
                            {
                                if (gIO.useAITypeCode[i] >= 0x0e && gIO.useAITypeCode[i] <= 0x19)
                                    avgEnable = true;
                            }
                        }
                        else
                        {
                            // With one module code, channel 0's code alone decides.
                            if (gIO.useAITypeCode[0] >= 0x0e && gIO.useAITypeCode[0] <= 0x19)
                                avgEnable = true;
                            else
                                avgEnable = false;
                        }

                        moduleCJC.UpdateCJCTemper(avgEnable);

                        if (ID.IndexOf("19") >= 0)
                        {
                            temper.UpdateCHTemperEnable(multiTypeCode, gIO.useAITypeCode);
                        }
                    }

                    // Fills the float, raw and enable buffers, which the alarm control then reads.
                    ai.GetAIStatus(fArray, hArray, channelEnableBit, ref useDataFormat);
                    Thread.Sleep(2);

                    // Analog input alarm status
                    alarm.UpdateAlarmStatus(fArray, hArray, gIO.useAITypeCode, channelEnableBit);
                    Thread.Sleep(5);

                    // Lets queued window messages, including clicks that clear runFlag, run
                    // between passes.
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            }
            return;
        }
        /// <summary>
        /// Counts timer1 ticks while the form waits to shut down; it is static, so the count is
        /// shared by all instances of this form.
        /// </summary>
        static int waitTicks = 0;
        /// <summary>
        /// Runs one refresh pass of the AI, CJC, temperature and alarm controls and returns the
        /// time it took in GetTicks units.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;
            bool avgEnable = false;


            channelEnableBit = new byte[gIO.module.aiCh];
            hArray = new short[gIO.module.aiCh];
            fArray = new float[gIO.module.aiCh];

            // gIO.updateFinished is false for the length of the pass; timer1_Tick waits for it to
            // become true before shutting down.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            try
            {
                // Same order of steps as one pass of RunModel: AI update, CJC and temperature for
                // 18 and 19 IDs, read AI status, then alarm status.
                ai.UpdateAI();
                if (ID.IndexOf("18") >= 0 || ID.IndexOf("19") >= 0)
                {
                    if (multiTypeCode)
                    {
                        avgEnable = false;
                        for (int i = 0; i < gIO.useAITypeCode.Length; i++)
                        {
                            if (gIO.useAITypeCode[i] >= 0x0e && gIO.useAITypeCode[i] <= 0x19)
                                avgEnable = true;
                        }
                    }
                    else
                    {
                        if (gIO.useAITypeCode[0] >= 0x0e && gIO.useAITypeCode[0] <= 0x19)
                            avgEnable = true;
                        else
                            avgEnable = false;
                    }

                    moduleCJC.UpdateCJCTemper(avgEnable);

                    if (ID.IndexOf("19") >= 0)
                    {
                        temper.UpdateCHTemperEnable(multiTypeCode, gIO.useAITypeCode);
                    }
                }

                // Buffers were reallocated above, so a change in channel count since the last pass
                // is picked up.
                ai.GetAIStatus(fArray, hArray, channelEnableBit, ref useDataFormat);
                Thread.Sleep(2);

                // Analog input alarm status
                alarm.UpdateAlarmStatus(fArray, hArray, gIO.useAITypeCode, channelEnableBit);
                Thread.Sleep(2);
            }
            catch (Exception ex)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
            }

            // Stored before updateFinished is set so tmrRefresh_Tick can size the next interval
            // from it.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;

            // Ticks are read again here, so the returned value can be slightly larger than the
            // stored oneLoopTime.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Shows the exception only after the form has been activated and before shutdown has
        /// cleared activated.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// Routes config events by grade once the form is active: logging, status bar text, message
        /// boxes, or closing the form.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    // Grades 0 and 4 always update the status bar, but titles about under range,
                    // exceed range or host WDT timeout are not logged.
                    case 0:
                    case 4:
                        if (title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0
                            && title.IndexOf("Host WDT Timeout") < 0)
                            evLog.OnMessage(title, message);
                        
                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 2 stops monitoring and closes the form after logging and showing the
                    // message.
                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 6:
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    default:
                        break;
                }
            }
        }

		#endregion

		private void frmRemote8KAI_Click(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Stops the monitor loop before closing; the Closing handler then waits for the current
        /// pass to finish.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        #region some UI property

        /// <summary>
        /// Converts the module's firmware value with Utility.ToFirmware; ConfigID compares this
        /// number with its firmware thresholds, and some branches treat 0 on its own.
        /// </summary>
        public int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        /// <summary>
        /// Adds this assembly's and two other assemblies' names and versions to the About list.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
        }

        /// <summary>
        /// Returns the module ID, except that "8017H/HS" becomes "8017H_HS"; ConfigID and the
        /// monitor match on this value.
        /// </summary>
        public string ID
        {
            get
            {
                if (gIO.module.ID == "8017H/HS")
                    return "8017H_HS";
                else
                    return gIO.module.ID;
            }
        }

        /// <summary>
        /// Channel counts read straight from the module description; AICh changes when
        /// GetSingleMode sets a new wiring mode.
        /// </summary>
        public short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        public short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }
        #endregion

        /// <summary>
        /// Does not cancel the close; it starts timer1 at a 1 ms interval so timer1_Tick can finish
        /// shutdown once the current monitor pass has ended.
        /// </summary>
        private void frmRemote8KAI_Closing(object sender, CancelEventArgs e)
        {
            timer1.Interval = 1;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Runs one monitor pass on the first activation only; activated stays true until
        /// timer1_Tick clears it.
        /// </summary>
        private void frmRemote8KAI_Activated(object sender, EventArgs e)
        {
            if (!activated)
            {
                frmActivated = true;
                activated = true;
                this.runFlag = true;
                RunMonitor();
            }
        }

        private void statusBar_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Polls until gIO.updateFinished is true, then signals quit, stops the loop, saves data in
        /// debug mode and marks the form ready to shut down.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            // Ticks while a monitor pass is still running do nothing but count.
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                // The save only happens when Utility.Debug is set; protocol values of 1 and above
                // save the Modbus pool, lower values save the DCON pool.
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
                        gIO.SaveDCONPool(true, false);
                }
                // Clearing activated makes later config and exception events do nothing.
                activated = false;
                updateFinished = true;
                // timer1 is disabled last so this block runs once.
                canShutdown = true;
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Refreshes the summary control.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Asks gIO to save its I/O summary.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Runs one monitor pass per tick unless a write is in progress or gIO.stopUpdate is set,
        /// and retimes itself from the pass length.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                // Var.canUpdate is set false before the pass and not set back here.
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();

                    // The next interval is the last loop time plus 100; for example a 250 tick
                    // pass gives a 350 ms interval.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
	}
}
