/*
 * Builds and drives a Windows Forms dialog for one digital I/O module described by a CIO object.
 * The constructor reads the module ID string, firmware number and protocol settings to decide
 * which features to offer (delay, parity, DI active level, host watchdog), then fills tab pages
 * with configuration, DO, WDT, DI, latch, counter, event-log and summary controls and removes tabs
 * that do not apply. Load lays out buttons, applies UI text and calls UIRefresh. The first
 * Activated event runs one RunMonitor pass, and when doModel is set tmrRefresh repeats it. Closing
 * stops polling and hands off to timer1 if a pass is still marked unfinished on gIO.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace LANNOTRA
{
	/// <summary>
	/// The form shares its progress through flags on gIO (updateFinished, stopUpdate, quit,
	/// hasFinishFirstUpdate). RunMonitor and the close handlers set these flags so that other code
	/// can tell when a polling pass is done and when the form may shut down.
	/// </summary>
	public class UI_DIO : System.Windows.Forms.Form
	{
        #region usable values
        /// <summary>
        /// The module object handed to every child control. It is assigned at the start of the
        /// constructor's try block, and all feature decisions write their results back into it or
        /// into gIO.module.
        /// </summary>
        public CIO gIO;

        //FormUI controller
        private ConfigCtrl ioConfig;
        /// <summary>
        /// doCtrl is created by InitDO, which runs only when DOCh &gt; 0. wdt is created there only
        /// if hasWDT is already true at that moment, and later uses of wdt are guarded by hasWDT.
        /// </summary>
        private DOCtrl doCtrl;
        private WDTCtrl wdt;
        /// <summary>
        /// di, diLatch and diCnt are created together by InitDI, which runs only when DICh &gt; 0.
        /// Polling reaches them only after checking hasDI, and UIRefresh reaches them only after
        /// checking DICh.
        /// </summary>
        private DICtrl di;
        private DILatchCtrl diLatch;
        private DICntCtrl diCnt;
        /// <summary>
        /// Created in frmDIO_Load only for a remote module whose ru87K is false. btnSetting_Click
        /// and LoadVer use it under the same condition.
        /// </summary>
        private iniComment iniCtrl;
        /// <summary>
        /// Created in the constructor only inside the hasDipSW branch, and every later use is
        /// guarded by hasDipSW.
        /// </summary>
        private dipSwCtrl dipSW;
        /// <summary>
        /// Supplies ID, Firmware, DICh and DOCh, which drive the feature and tab decisions. It also
        /// loads and applies the UI text.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;

        /// <summary>
        /// Set to true only by the close paths. This is separate from gIO.updateFinished, which
        /// RunMonitor clears and sets around each pass.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Holds the tick count from the start of the current RunMonitor pass. The pass uses it
        /// both for gIO.oneLoopTime and for its return value.
        /// </summary>
        double startLoopTime = 0;
        /// <summary>
        /// Becomes true only after a close path sees gIO.updateFinished set, either directly in
        /// frmDIO_Closing or later in timer1_Tick.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated on its fifth call, or earlier once the mouse has moved over the form
        /// or the tab selection has changed.
        /// </summary>
        public bool gotFocus = false;

        bool timerActived = false;

        byte useTT = 0;
        byte useFF = 0;

        /// <summary>
        /// hasDO and hasDI are set by InitDO and InitDI and decide which controls RunMonitor polls.
        /// hasWDT is settled in the constructor before InitDO runs.
        /// </summary>
        bool hasDO = false;
        bool hasDI = false;
        bool hasDILatch = false;
        bool hasWDT = false;
        bool hasCnt = false;

        /// <summary>
        /// frmActivated makes the Activated handler start monitoring only once. activated gates the
        /// message handlers, so no dialogs or log entries appear before the first activation or
        /// after closing.
        /// </summary>
        bool frmActivated = false;
        bool activated = false;
        /// <summary>
        /// True from the first activation until Exit, closing, a grade-2 config event or a failed
        /// settings write. While it is false, RunMonitor only marks the pass finished.
        /// </summary>
        bool runFlag = false;
        bool OfflineFlag = false;
        /// <summary>
        /// These flags are worked out in the constructor and passed by value to ConfigCtrl.
        /// supportModbusEngineer and supportModuleTypeCode are not assigned anywhere in this class,
        /// so ConfigCtrl receives false for both.
        /// </summary>
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;

        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version, and listed in
        /// lstAbout by LoadVer.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        static int waitTicks = 0;

        bool hasDipSW = false;
        /// <summary>
        /// A 16-byte buffer that dipSW.UpdateDipSwich fills in each pass. It is then passed to
        /// ioConfig.UpdateZTSoftwareConfig.
        /// </summary>
        byte[] dipArray = new byte[16];
        int hardwareAddress = 0;
        bool hardwareConfig = false;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        /// <summary>
        /// Remembers the last result of UpdateZTSoftwareConfig, so that a change between passes can
        /// be flagged as dipChanged.
        /// </summary>
        bool preSoftwareFlag = false;

        /// <summary>
        /// updateCount and keyPressed feed the gotFocus rule in UI_Activated.
        /// </summary>
        int updateCount = 0;
        bool keyPressed = false;
        #endregion

        private System.Windows.Forms.TabPage tbDI;
		/// <summary>
		/// Pages are removed from this control at runtime, which shifts the indexes. RunMonitor
		/// therefore picks the visible page by its Name, so the designer names must stay equal to
		/// the strings "tbDI", "tbDICnt" and "tbDO" used there.
		/// </summary>
		private System.Windows.Forms.TabControl tabDIO;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.TabPage tbDO;
		private System.Windows.Forms.TabPage tbWDT;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TabPage tbDILatch;
		private System.Windows.Forms.TabPage tbDICnt;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
		/// <summary>
		/// timer1 is enabled only by frmDIO_Closing, when a pass was still marked unfinished. Its
		/// tick keeps checking until the pass is done.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        /// <summary>
        /// tmrRefresh is started in frmDIO_Load only when doModel is set. Each tick then resets its
        /// interval from the duration of the last pass.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// io supplies the module description and ifOffline becomes OfflineFlag for every child
		/// control. Feature flags are decided in one of two branches, depending on whether
		/// useProtocol is above zero, before any child control is built. If anything in the try
		/// block throws, it is logged and raised through EventCenter and construction still
		/// completes, so fields assigned after the failing step stay null.
		/// </summary>
		public UI_DIO(CIO io, bool ifOffline )
		{
            Assembly asm;
            AssemblyName asmName;
            asm = Assembly.GetExecutingAssembly();
            asmName = asm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();
            canShutdown = false;
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The ProtocolChangedEvent handler is added only when needShow is true, yet
            // frmDIO_Closing removes it unconditionally. Removing a handler that was never added
            // leaves a C# event unchanged.
            if (io.needShow == true)
            {
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
            
            try
            {
                gIO = io;

                this.OfflineFlag = ifOffline;
                uiCtrl = new FormUICtrl(gIO, this);

                // These two subscriptions are undone in frmDIO_Closing under the same doModel
                // test.
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }

                // Every form instance gives the module a fresh 8-byte dioConfig buffer.
                gIO.module.dioConfig = new byte[8];

                // Protocol branch: hasWDT starts false here, and only the ID and firmware checks
                // further down can turn it on.
                if (gIO.useProtocol > 0)
                {
                    hasWDT = false;

                    //For ZT SoftwareConfig
                    if (uiCtrl.ID.IndexOf("t") >= 0 && uiCtrl.DICh > 0)
                    {
                        gIO.diReverseVer = 0;
                        gIO.module.hasDIActive = true;
                        gIO.module.defaultDIActive = 1;
                    }
                    else if ((uiCtrl.ID.Substring(0,1) == "Z" || uiCtrl.ID.Substring(0,2) == "20") && uiCtrl.DICh > 0)
                    {
                        gIO.diReverseVer = 0;
                        gIO.module.hasDIActive = true;
                        gIO.module.defaultDIActive = 0;
                    }
                    else if (uiCtrl.ID.Length >= 4 && uiCtrl.DICh > 0)
                    {
                        if (uiCtrl.ID.Substring(0, 4) == "7052" ||
                            uiCtrl.ID.Substring(0, 4) == "7058" ||
                            uiCtrl.ID.Substring(0, 4) == "7059" ||
                            uiCtrl.ID == "705816" ||
                            uiCtrl.ID == "705916")
                        {
                            gIO.diReverseVer = -1;
                            gIO.module.hasDIActive = false;
                            gIO.module.defaultDIActive = 1;
                        }
                        else
                        {
                            gIO.diReverseVer = 0;
                            gIO.module.hasDIActive = true;
                            gIO.module.defaultDIActive = 1;
                        }
                    }



                    //For ZT Parity and delay
                    if (uiCtrl.ID.IndexOf("t") >= 0 )
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")//ZT have no delay and parity
                            supportDelay = false;
                        else
                            supportDelay = true;
                    }
                    else if (uiCtrl.ID.Length >= 4)
                    {
                        // The first matching test wins. An ID containing ZB, ZT or XV never gets
                        // delay. The next tests compare each model prefix with the firmware level
                        // in its trailing comment. For example, "7050" at 0x160 passes its 0x150
                        // test. "7045" at 0x100 fails its own test, matches none of the rest, and
                        // ends in the final else as false.
                        if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0 || uiCtrl.ID.IndexOf("XV") >= 0)
                            supportDelay = false;
                        else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0x110) //7045 have delay since 1.1.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0x150) //7050 have delay since 1.5.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0x111) //7051 have delay since 1.1.1
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0x150) //7052 have delay since 1.5.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046" )  //7054 7046 have delay since 0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0x220 ) //7065 have delay since 2.2.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0x100) //7058 have delay since 1.0.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0x170) //7060 have delay since 1.7.0
                            supportDelay = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0x170) //7067 have delay since 1.7.0
                            supportDelay = true;
                        else if (uiCtrl.Firmware >= 0x200)  //other module since 2.0.0
                        {
                            supportDelay = true;
                            supportParity = true;
                        }
                        else
                        {
                            supportDelay = false;
                            supportParity = false;
                        }
                    }


                    //For ZT Parity
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")//ZT have no delay and parity
                            supportParity = false;
                        else
                            supportParity = true;
                    }
                    else if (uiCtrl.ID.Length >= 4)
                    {
                        if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0 || uiCtrl.ID.IndexOf("XV") >= 0)
                            supportParity = false;
                        else if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0x113) //7041 have parity since 1.1.3
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0x110) //7045 have parity since 1.1.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0x170) //7050 have parity since 1.7.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0x110) //7051 have parity since 1.1.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0x170) //7052 have parity since 1.7.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")  //7054 7046 have parity since 0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0x134) //7055 have parity since 1.34
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0x170) //7060 have parity since 1.7.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0x220) //7065 have parity since 2.2.0
                            supportParity = true;
                        else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0x170) //7067 have parity since 1.7.0
                            supportParity = true;
                        else if (uiCtrl.Firmware >= 0x200)  //other module since 2.0.0
                        {
                            supportDelay = true;
                            supportParity = true;
                        }
                        else
                            supportParity = false;
                    }


                    // Watchdog rules for the protocol branch. ZB, ZT and "t" IDs get WDT when the
                    // module has DO channels. The block below can then turn it on for 7054, for an
                    // ID containing 7055 at firmware 0x135 or above, or for any firmware of 0x200
                    // or above with DO channels. An XV ID turns it off.
                    if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0 || uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (gIO.module.doCh > 0)
                            hasWDT = true;
                    }
                    if (uiCtrl.ID.Length >= 4)
                    {
                        if (uiCtrl.ID.Substring(0, 4) == "7054")
                            hasWDT = true;
                        else  if (uiCtrl.ID.IndexOf("7055")>=0 &&uiCtrl.Firmware>=0x135)
                            hasWDT = true;
                        else if (uiCtrl.ID.IndexOf("XV") >= 0)
                            hasWDT = false;
                        else if (uiCtrl.Firmware >= 0x200 && uiCtrl.DOCh > 0)
                            hasWDT = true;
                    }
                }
                else
                {
                    //For ZT SoftwareConfig
                    if (uiCtrl.ID.IndexOf("t") >= 0 )
                    {
                        // Non-protocol branch: an ID containing "t" gets delay unless it starts
                        // with "tZT". An ID starting "20" or containing "ZT" gets none. The block
                        // below decides the remaining IDs.
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")//ZT have no delay and parity
                            supportDelay = false;
                        else
                            supportDelay = true;
                    }
                    else if (uiCtrl.ID.Substring(0, 2) == "20" || uiCtrl.ID.IndexOf("ZT")>=0)
                    {
                        supportDelay = false;
                    }
                    

                    // This block runs after the checks above and sets supportDelay for any ID of
                    // four or more characters other than 't', "20" and ZT IDs, which keep the
                    // result set above.
                    // When supportedProtocol is neither 0 nor -1, every such ID gets delay
                    // support.
                    if (uiCtrl.ID.Length >= 4 && uiCtrl.ID.IndexOf("t") < 0 && uiCtrl.ID.Substring(0, 2) != "20" && uiCtrl.ID.IndexOf("ZT") < 0)
                    {
                        // With supportedProtocol 0 or -1, each listed model needs its own firmware
                        // threshold, compared numerically. For example, "7058" at 0xa103 gets
                        // delay but at 0xa102 does not. Any model not in the list gets no delay.
                        if (gIO.supportedProtocol == 0 || gIO.supportedProtocol == -1)
                        {
                            if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7042" && uiCtrl.Firmware >= 0xB107)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7043" && uiCtrl.Firmware >= 0xB107)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7044" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0xB107)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7053" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")  //7054 7046 have delay since 0
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0xB200 )
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0xa103)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7059" && uiCtrl.Firmware >= 0xa130)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7063" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7061" && uiCtrl.Firmware >= 0xb106)
                                supportDelay = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7066" && uiCtrl.Firmware >= 0xB200)
                                supportDelay = true;
                            else
                                supportDelay = false;
                        }
                        else
                        {
                            supportDelay = true;
                        }


                    }


                    //For ZT Parity
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")//ZT have no delay and parity
                            supportParity = false;
                        else
                            supportParity = true;
                    }
                    else if ( uiCtrl.ID.Substring(0, 2) == "20" || uiCtrl.ID.IndexOf("ZT")>=0 )
                    {
                        // IDs starting "20" or containing "ZT" get no parity in this branch. An ID
                        // with neither a "t" nor four characters keeps the default false.
                        supportParity = false;
                    }
                    else if (uiCtrl.ID.Length >= 4 && uiCtrl.ID.IndexOf("t") < 0)
                    {
                        // This parity table is separate from the delay table above and lists other
                        // models and levels. For example, "7052" at 0xB105 gets parity here, but
                        // it has no entry in the delay table, so it gets no delay in this branch.
                        // "7067" at 0xb104 likewise gets parity only.
                        if (gIO.supportedProtocol == 0 || gIO.supportedProtocol == -1)
                        {
                            if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7042" && uiCtrl.Firmware >= 0xB106)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7043" && uiCtrl.Firmware >= 0xB106)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7044" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0xB106)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0xB105)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7053" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")  //7054 7046 have parity since 0
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0xa102)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7059" && uiCtrl.Firmware >= 0xa102)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7063" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0xB109)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7061" && uiCtrl.Firmware >= 0xb106)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7066" && uiCtrl.Firmware >= 0xb104)
                                supportParity = true;
                            else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0xb104)
                                supportParity = true;
                            else
                                supportParity = false;
                        }
                        else
                        {
                            supportParity = true;
                        }
                    }

                    // The DI active-level rules here give the same outcomes as in the protocol
                    // branch. The same Substring length condition applies.
                    if (uiCtrl.ID.IndexOf("t") >= 0 && uiCtrl.DICh > 0)
                    {
                        gIO.module.hasDIActive = true;
                        gIO.diReverseVer = 0;
                        gIO.module.defaultDIActive = 1;
                    }
                    else if ((uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20") && uiCtrl.DICh > 0)
                    {
                        gIO.module.hasDIActive = true;
                        gIO.diReverseVer = 0;
                        gIO.module.defaultDIActive = 0;
                    }
                    else if (uiCtrl.ID.Length >= 4 && uiCtrl.DICh > 0)
                    {
                        if (uiCtrl.ID.Substring(0, 4) == "7052" ||
                            uiCtrl.ID.Substring(0, 4) == "7058" ||
                            uiCtrl.ID.Substring(0, 4) == "7059" ||
                            uiCtrl.ID == "705816" ||
                            uiCtrl.ID == "705916")
                        {
                            gIO.diReverseVer = -1;
                            gIO.module.hasDIActive = false;
                            gIO.module.defaultDIActive = 1;
                        }
                        else
                        {
                            gIO.diReverseVer = 0;
                            gIO.module.hasDIActive = true;
                            gIO.module.defaultDIActive = 1;
                        }
                    }


                    // Outside a protocol, any module reporting DO channels gets the host watchdog
                    // tab.
                    if (gIO.module.doCh > 0)
                        hasWDT = true;
                }

                hasDipSW = false;

                if (uiCtrl.ID.IndexOf("ZT") >= 0)
                {
                    int spaceSize = 8;//bigger than actually workspace is avaliable.
                                //Please run GUI again, if workspace enlarged.
                    if (hasDipSW != false)
                    {
                        // The dip-switch control sits at the right edge of the configuration tab,
                        // and frmDIO_Load places btnSetting 30 pixels to its left whenever
                        // hasDipSW is set.
                        dipSW = new dipSwCtrl(io, ifOffline, tbConfiguration.Height, spaceSize, System.Drawing.Color.Black);
                        tbConfiguration.Controls.Add(dipSW);
                        dipSW.Left = tbConfiguration.Width - dipSW.Width;
                    }
                }

                // The ID comparison is exact, so only the bare "7051" at firmware 0x205 or above
                // gets the DI filter. An ID with extra characters does not.
                if (uiCtrl.ID == "7051" && uiCtrl.Firmware >= 0x205)
                    gIO.module.hasDIFilter = true;

                // ConfigCtrl is created only after every flag has been settled, because the bools
                // are copied into the call.
                ioConfig = new ConfigCtrl(io, ifOffline, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tbConfiguration.Controls.Add(ioConfig);

                // For a remote module or one in a slot (slotLocate 0 or above) whose ru87K is
                // false, the button text says the write goes to the I/O module.
                if ((gIO.isRemote || gIO.slotLocate >= 0) && gIO.module.ru87K == false)
                {
                    btnSetting.Text = "Write Configurations to I/O Module";
                }

                // Both flags are cleared so that the first Activated event starts the monitoring.
                activated = false;
                frmActivated = false;

                // Tabs without channels are removed. tbWDT is removed on the hasWDT value as
                // decided above, before InitDO reads it.
                if (uiCtrl.DOCh == 0)
                {
                    tabDIO.Controls.Remove(tbDO);
                }

                if (hasWDT == false)
                {
                    tabDIO.Controls.Remove(tbWDT);
                }

                if (uiCtrl.DICh == 0)
                {
                    tabDIO.Controls.Remove(tbDI);
                    tabDIO.Controls.Remove(tbDILatch);
                    tabDIO.Controls.Remove(tbDICnt);
                }

                // Outside a protocol, hasWDT is forced true whenever DOCh > 0. This must happen
                // before InitDO, because InitDO creates wdt only when the flag is set.
                if (uiCtrl.DOCh > 0)
                {
                    if (gIO.useProtocol < 1)
                        hasWDT = true;
                    InitDO(uiCtrl.DOCh);
                }

                if (uiCtrl.DICh > 0)
                    InitDI(uiCtrl.DICh);

                // When the module configures itself automatically and the form is online, manual
                // settings writes are disabled.
                if (gIO.module.autoConfig == true && gIO.isOffline == false)
                {
                    btnSetting.Enabled = false;
                }

                // The event log and summary are created last. If an earlier step throws, they stay
                // null for OnConfigEvent and UIRefresh.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);

            }
            catch (Exception ex)
            {
                Document.TLog("", "UI_DIO Exception " + ex.Message);
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }

        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote == false)
            {
                if (activated == true)
                {
                }
            }
        }
        /// <summary>
        /// Only runs after the first activation and before closing. MessageBox.Show takes the text
        /// first and the caption second, so exceptionSource is shown as the text and msg as the
        /// caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        /// <summary>
        /// With 8 or fewer channels, the DI, latch and counter controls are stacked on tbDI with
        /// 10-pixel gaps, and both extra tabs are removed. With more channels, DI and latch share
        /// the renamed "DI/DI Latch" tab and the counter gets tbDICnt, so 16 channels give two DI
        /// tabs. RunMonitor follows the same 8-channel split.
        /// </summary>
        private void InitDI(int diCh)
		{
			try
			{
                hasDI = true;
                if (diCh <= 8)
                {
                    di = new DICtrl(gIO, OfflineFlag);
                    tbDI.Controls.Add(di);
                    di.Left = tbDI.Left;
                    di.Width = tbDI.Width;

                    diLatch = new DILatchCtrl(gIO, OfflineFlag);
                    tbDI.Controls.Add(diLatch);
                    diLatch.Left = di.Left;
                    // Each control's Top is placed below the bottom of the one above it, so the
                    // stack follows whatever heights the controls report.
                    diLatch.Top = di.Top + di.Height + 10;

                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    tbDI.Controls.Add(diCnt);
                    diCnt.Left = di.Left;
                    diCnt.Top = diLatch.Top + diLatch.Height + 10;

                    tabDIO.Controls.Remove(tbDILatch);
                    tabDIO.Controls.Remove(tbDICnt);
                }
                else
                {
                    tbDI.Text = "DI/DI Latch";
                    di = new DICtrl(gIO, OfflineFlag);
                    tbDI.Controls.Add(di);
                    di.Left = tbDI.Left;
                    di.Width = tbDI.Width;

                    diLatch = new DILatchCtrl(gIO, OfflineFlag);
                    tbDI.Controls.Add(diLatch);
                    diLatch.Left = di.Left;
                    diLatch.Top = di.Top + di.Height + 15;

                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    tbDICnt.Controls.Add(diCnt);
                    diCnt.Left = tbDICnt.Left;
                    tabDIO.Controls.Remove(tbDILatch);
                }

			}
			catch(Exception ex)
			{
                EventCenter.Raise(ex.Message, "InitDI failed ");
            }
		}

		/// <summary>
		/// The DO control is always created. The watchdog control is created only when hasWDT is
		/// true at the time of the call, and it is sized to the width of its tab.
		/// </summary>
		private void InitDO(int doCh)
		{
			try
			{
                hasDO = true;
 				doCtrl = new DOCtrl(gIO, OfflineFlag);
				tbDO.Controls.Add(doCtrl);

                if (hasWDT == true)
                {
                    wdt = new WDTCtrl(gIO, OfflineFlag);
                    wdt.Width = tbWDT.Width;
                    tbWDT.Controls.Add(wdt);
                }

            }
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message, "InitDO failed ");
			}
		}

        /// <summary>
        /// Events are ignored until the form is activated. Grades 0 and 4 are logged (except titles
        /// about analog range or a host WDT timeout) and shown in the status bar, and grade 0 also
        /// refreshes the summary. Grades 1, 3 and 5–8, and 20, show a dialog and log the event.
        /// Grade 2 logs, shows a dialog and closes the form. Unlisted grades are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated == true)
            {
                switch (grade)
                {
                    case 0://ConfigErr
                    case 4://Information
                        if( (title.IndexOf("Analog Input Under Range") >= 0) ||
                            (title.IndexOf("Analog Input Exceed Range") >= 0) ||
                            (title.IndexOf("Host WDT Timeout") >= 0) )
                        {
                            //Not log
                        }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }

                        if (grade == 0)
                            summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Pending window messages are processed here so that the new status text
                        // is painted before the handler returns.
                        Application.DoEvents();

                        break;
                    case 1://Warnning
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2://Alert and Return
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close, so any RunMonitor call made during
                        // closing only marks the pass finished.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3://Error
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5://Modbus configuration ok
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 6://ZT configuration ok
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7://ZT detect Init
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 8://ZT detect hardware config
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 20:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }

            }

        }

		/// <summary>
		/// ioConfig reads the module's configuration into gIO. After that, the DO power-on and safe
		/// values, the WDT settings, the DI display and the counter edge settings are reloaded, and
		/// the summary is rebuilt. Each guard matches the condition under which that control was
		/// created.
		/// </summary>
		public void UIRefresh()
		{
			byte lastCh = 0;
			byte waitTime = 0;

            if (gIO.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

 			//Get the last channel and COS configuration values from config file.
			ioConfig.GetConfig(ref gIO, ref lastCh, ref waitTime);

			if (uiCtrl.DOCh > 0)
			{
				doCtrl.LoadPO();
                doCtrl.LoadSafe();
                if (hasWDT == true)
                {
                    wdt.GetWDTConfig();
                }
			}

            if (uiCtrl.DICh > 0)
            {
                di.updateRefresh();
                diCnt.LoadCntEdgeUI();
                diCnt.CheckDICntBytes( 0 );
            }

            summary.UpdateSummarize();

		}

        /// <summary>
        /// Only used outside a protocol. The file is named from Utility.ToIOParameter(gIO) plus
        /// ".ini" in the search result path. It is overwritten with a "[SYSTEM]" header, then
        /// "[COMMENTS]" and the comment lines, then the command count in hex, then one
        /// title=command line per entry. For example, 26 commands give "TOTAL=1A". offlineTitleList
        /// is indexed in step with offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string title = Utility.ToIOParameter(gIO) + ".ini";
                Log INILogFile = new Log(path, title);
                INILogFile.OpenOverwrite("[SYSTEM]");
                List<string> Cont = new List<string>();
                int i;

                Cont.Add("[COMMENTS]");
                foreach (string ss in OffLineIO.INIComment)
                {
                    Cont.Add(ss);
                }

                Cont.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                i = 0;
                foreach (string ss in gIO.offlineCmdList)
                {
                    Cont.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], ss));
                    i++;
                }

                INILogFile.Overwrite(Cont);
 
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>
        /// Restores and focuses the window on every call. With no mouse movement or tab change,
        /// calls one to four leave gotFocus alone and the fifth sets it. updateCount keeps rising,
        /// so every later call sets it too. Var.ui_activated is cleared once it has been used.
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
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        #region UI event
        /// <summary>
        /// The About tab is removed at once, but LoadVer still fills its list. For a remote module,
        /// btnSetting moves off the configuration tab onto the form beside Exit, and an iniComment
        /// control goes next to it. Otherwise, the button is anchored 30 pixels in from the tab's
        /// right and bottom edges, or left of the dip-switch control.
        /// </summary>
        private void frmDIO_Load(object sender, System.EventArgs e)
		{
            tabDIO.Controls.Remove(tbAbout);
			try
			{
				this.tabDIO.SelectedIndex = 0;
                if (gIO.module.ru87K == false)
                {

                    if (gIO.isRemote == true)
                    {
                        //move btnSetting and generate iniComment
                        tbConfiguration.Controls.Remove(this.btnSetting);
                        this.Controls.Add(this.btnSetting);
                        btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        this.iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        this.iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        this.iniCtrl.Height = this.btnSetting.Height + 10;
                        this.iniCtrl.AdjustUI(btnSetting);
                    }
                    else if( hasDipSW )
                    {
                        btnSetting.Location = new System.Drawing.Point(dipSW.Left - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                    }else
                        btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                else
                {
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }

                btnSetting.Height = btnExit.Height;

                // The designer values give a height of 419+26+24+35 = 504 and a width of 4+806+25
                // = 835.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

				// UI text is gathered first. The first time, it is saved as the English language
				// set, and LangSaved stops that from happening again. The text is applied
				// afterwards.
				uiCtrl.GetUIText();
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }

				uiCtrl.LoadUIText();

                // A remote module shows its firmware and the offline tag. An offline local module
                // shows only the offline tag, and an online one shows only its firmware.
                if (gIO.isRemote == true)
                {
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                else if (gIO.isOffline == true && gIO.isRemote == false)
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";

                LoadVer();

            }
            catch (Exception ex)
			{
                EventCenter.Raise(ex.Message, "Exception at Form Load");
			}


            // UIRefresh runs even if the try block above failed.
            UIRefresh();
            // The first refresh comes after 2000 ms. From then on, tmrRefresh_Tick replaces the
            // interval after each pass.
            if (gIO.doModel == true)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

		private void btnExit_Click(object sender, System.EventArgs e)
		{
            runFlag = false;
            this.Close();
		}

        /// <summary>
        /// This is a blocking form of the RunMonitor pass. It repeats the same polling until
        /// runFlag is cleared. It sleeps for 5 ms and processes window messages on each iteration,
        /// so Exit and Close can still run and clear runFlag. Exceptions are shown in the status
        /// bar and the loop goes on.
        /// </summary>
        private void RunModel()
        {
            int step = 0;
            bool dipChanged = false;
            int i = 0;

            while (runFlag)
            {
                try
                {
                    if (hasDipSW)
                    {
                        step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat,
                            ref hardwareTypeCode, ref dipChanged);
                        step = 1;

                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20")
                        {
                            step = 4;
                            enableSoftwareConfig = this.ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                dipChanged = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !(enableSoftwareConfig);
                        }
                        step = 5;

                    }
                    i = this.tabDIO.SelectedIndex;
                    TabPage tb = this.tabDIO.TabPages[i];
                    if (hasDI)
                    {
                        if (tb.Name != null)
                        {
                            if (uiCtrl.DICh > 8)
                            {
                                if (tb.Name == "tbDI")
                                {
                                    di.UpdateDI();
                                    diLatch.UpdateDILatch();
                                    step = 6;
                                }
                                if (tb.Name == "tbDILatch")
                                {
                                }
                                step = 7;
                                if (tb.Name == "tbDICnt")
                                {
                                    diCnt.UpdateCnt();
                                }
                            }
                            else
                            {
                                di.UpdateDI();
                                diLatch.UpdateDILatch();
                                diCnt.UpdateCnt();
                            }
                        }
                    }

                    if (hasDO)
                    {
                        step = 8;
                        if (tb.Name == "tbDO")
                        {
                            doCtrl.UpdateDO();
                        }
                    }

                    if (hasWDT)
                    {
                        step = 9;
                        wdt.UpdateWDT();
                    }
                    System.Threading.Thread.Sleep(5);
                    Application.DoEvents();

                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            }

        }


        /// <summary>
        /// Runs a single polling pass. gIO.updateFinished is false for the duration of the pass, so
        /// the close handlers can wait for it. The elapsed time is stored in gIO.oneLoopTime and
        /// returned. hasFinishFirstUpdate is set after every call, even when runFlag is false. An
        /// exception stops the rest of the pass and is shown in the status bar with the last step
        /// number reached.
        /// </summary>
        public uint RunMonitor()
		{
            int step = 0;
            bool dipChanged = false;
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
			
			if (runFlag == true)
            {
                try
                {
					 if(hasDipSW)
					 {
					 	step = 0;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat,
							ref hardwareTypeCode, ref dipChanged);
						step = 1;
					
                        // For Z and 20 IDs, the software-config result from the dip bytes is
                        // compared with the previous one. A change sets dipChanged, and
                        // hardwareConfig is always the inverse of the result.
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0,2) == "20")
						{
                            step = 4;
                            enableSoftwareConfig = this.ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if( enableSoftwareConfig != preSoftwareFlag )
                            {
                                dipChanged = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !( enableSoftwareConfig );
                        }
                        step = 5;
						
					 }
                    // Only the visible tab's controls are polled when there are more than 8
                    // channels. The DI tab polls DI and latch, and the counter tab polls the
                    // counters. With 8 or fewer channels, all three controls share tbDI and are
                    // polled on every pass, whichever tab is showing.
                    int i = this.tabDIO.SelectedIndex;
					TabPage tb = this.tabDIO.TabPages[i];
					if (hasDI)
					{
                        if (tb.Name != null)
						{
							 if(uiCtrl.DICh > 8)
							 {
								if (tb.Name == "tbDI") 
								{
									di.UpdateDI();
                    				diLatch.UpdateDILatch();
									step = 6;
								}
								if (tb.Name == "tbDILatch")
								{
								}
								step = 7;
								if (tb.Name == "tbDICnt") 
								{
									diCnt.UpdateCnt();
								}
							 }
							 else
							 {
								di.UpdateDI();
               					diLatch.UpdateDILatch();
								diCnt.UpdateCnt();
							 }
						}
					}
					// DO is polled only while the DO tab is visible. The watchdog is polled on
					// every pass.
					if (hasDO)
					{
						step = 8;
						if (tb.Name == "tbDO") 
						{
							doCtrl.UpdateDO();
                        }
					}
					if (hasWDT)
					{
						step = 9;
                        wdt.UpdateWDT();
					}

				}
				catch(Exception ex)
				{
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                // tmrRefresh_Tick adds 100 to this value to set the next interval.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }

            gIO.hasFinishFirstUpdate = true;

            return (uint)(gIO.GetTicks() - startLoopTime);

		}


		/// <summary>
		/// Setting Var.waitFlag makes tmrRefresh_Tick skip polling while the write runs. The write
		/// happens only if Var.waitReady() returns true. A remote module without ru87K writes
		/// through iniCtrl. Otherwise, UpdateModuleConfig is called with 64, and a non-zero result
		/// closes the form. waitFlag is cleared on every path.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			short result = 0;

            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                if (gIO.isRemote == true && gIO.module.ru87K == false)
                    iniCtrl.ToRemote();
                else
                {
                    result = ioConfig.UpdateModuleConfig(ref gIO, 64);
                    if (result != 0)
                    {
                        Var.waitFlag = false;
                        runFlag = false;
                        this.Close();
                    }
                }
            }
            Var.waitFlag = false;

        }

        /// <summary>
        /// The list entries follow the same creation conditions as the controls. The DO and DI
        /// entries test gIO.module.doCh and diCh, so each must agree with the DOCh and DICh counts
        /// used when the controls were built.
        /// </summary>
        private void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);

            if (gIO.module.doCh > 0)
            {
                lstAbout.Items.Add(doCtrl.assemName + ".dll Version :" + doCtrl.assemVer);
                if (hasWDT)
                    lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            }
            if (gIO.module.diCh > 0)
            {
                lstAbout.Items.Add(di.assemName + ".dll Version :" + di.assemVer);
                lstAbout.Items.Add(diCnt.assemName + ".dll Version :" + diCnt.assemVer);
                lstAbout.Items.Add(diLatch.assemName + ".dll Version :" + diLatch.assemVer);
            }

            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);

            if (hasDipSW)
                lstAbout.Items.Add(dipSW.assemName + ".dll Version :" + dipSW.assemVer);

            if (gIO.isRemote && gIO.module.ru87K == false)
                lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer);

        }

        /// <summary>
        /// Runs only after a close found a pass still in progress. On the first tick where
        /// gIO.updateFinished is true, it sets the quit, stopUpdate and shutdown flags and disables
        /// itself.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
			if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;

                gIO.stopUpdate = true;
                canShutdown = true;

                timer1.Enabled = false; 
            }
        }

        /// <summary>
        /// Refreshing and monitoring are stopped, then the handler waits 100 ms for a pass to
        /// finish. If the pass is done, the shutdown flags are set and the EventCenter handlers are
        /// removed. Otherwise, timer1 takes over the waiting. The close itself is not cancelled
        /// here.
        /// </summary>
        private void frmDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tmrRefresh.Enabled = false;
            activated = false;
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;

            System.Threading.Thread.Sleep(100);
				waitTicks++;
                if (gIO.updateFinished == true)
				{
					gIO.quit = true;
					runFlag = false;
					activated = false;
					updateFinished = true;
                    canShutdown = true;
                    // C# matches delegates by target and method when removing them, so a new
                    // delegate instance removes the one added in the constructor.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel == true)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
                else
                    timer1.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Only the first activation has any effect. It notifies EventCenter, enables monitoring
        /// and message handling, and runs one pass straight away.
        /// </summary>
        private void frmDIO_Activated(object sender, System.EventArgs e)
        {
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Mouse movement lets UI_Activated set gotFocus on its next call.
        /// </summary>
        private void UI_DIO_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// A tab change sets the shared Var.ui_activated flag, which UI_Activated uses and then
        /// clears.
        /// </summary>
        private void tabDIO_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// The tick is skipped while a settings write has Var.waitFlag set, and no pass runs once
        /// gIO.stopUpdate is true. The next interval is the last pass time plus 100, so a pass
        /// measured at 150 gives an interval of 250.
        /// </summary>
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            if (Var.waitFlag == false)
            {
                Var.canUpdate = false;
                if (gIO.stopUpdate == false)
                {
                    this.RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Calls Protocol.DumpEEP once for each value from 0 to 15, sharing one CmdDebug and using
        /// a fresh result string each time.
        /// </summary>
        private void btnDump_Click(object sender, System.EventArgs e)
        {
            CmdDebug cmdString = new CmdDebug("");
            for (int i = 0; i < 0x10; i++)
            {
                string result = string.Empty;
                Protocol.DumpEEP(gIO, ref cmdString, (Byte)i, ref result);
            }

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here. Child controls added to tab pages are
			// disposed by the base Form through the control tree.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbDI = new System.Windows.Forms.TabPage();
			this.tabDIO = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.tbDILatch = new System.Windows.Forms.TabPage();
			this.tbDICnt = new System.Windows.Forms.TabPage();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.tbSummary = new System.Windows.Forms.TabPage();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tmrRefresh = new System.Windows.Forms.Timer();
			this.tabDIO.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbDI
			// 
			this.tbDI.Location = new System.Drawing.Point(4, 25);
			this.tbDI.Name = "tbDI";
			this.tbDI.Size = new System.Drawing.Size(806, 384);
			this.tbDI.Text = "DI";
			// 
			// tabDIO
			// 
			this.tabDIO.Controls.Add(this.tbConfiguration);
			this.tabDIO.Controls.Add(this.tbDO);
			this.tabDIO.Controls.Add(this.tbWDT);
			this.tabDIO.Controls.Add(this.tbDI);
			this.tabDIO.Controls.Add(this.tbDILatch);
			this.tabDIO.Controls.Add(this.tbDICnt);
			this.tabDIO.Controls.Add(this.tbEvent);
			this.tabDIO.Controls.Add(this.tbSummary);
			this.tabDIO.Controls.Add(this.tbAbout);
			this.tabDIO.Location = new System.Drawing.Point(9, 0);
			this.tabDIO.Name = "tabDIO";
			this.tabDIO.SelectedIndex = 0;
			this.tabDIO.Size = new System.Drawing.Size(814, 413);
			this.tabDIO.TabIndex = 48;
			this.tabDIO.SelectedIndexChanged += new System.EventHandler(this.tabDIO_SelectedIndexChanged);
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(806, 384);
			this.tbConfiguration.Text = "Configuration";
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(357, 234);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(223, 27);
			this.btnSetting.TabIndex = 60;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// tbDO
			// 
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(806, 384);
			this.tbDO.Text = "DO";
			// 
			// tbWDT
			// 
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(806, 384);
			this.tbWDT.Text = "Host WDT";
			// 
			// tbDILatch
			// 
			this.tbDILatch.Location = new System.Drawing.Point(4, 25);
			this.tbDILatch.Name = "tbDILatch";
			this.tbDILatch.Size = new System.Drawing.Size(806, 384);
			this.tbDILatch.Text = "DI Latch";
			// 
			// tbDICnt
			// 
			this.tbDICnt.Location = new System.Drawing.Point(4, 25);
			this.tbDICnt.Name = "tbDICnt";
			this.tbDICnt.Size = new System.Drawing.Size(806, 384);
			this.tbDICnt.Text = "DI Counter";
			// 
			// tbEvent
			// 
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(806, 384);
			this.tbEvent.Text = "Commands Log";
			// 
			// tbSummary
			// 
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(806, 384);
			this.tbSummary.Text = "Summary";
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(806, 384);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(15, 11);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(788, 338);
			this.lstAbout.TabIndex = 0;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(13, 419);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(74, 26);
			this.btnExit.TabIndex = 47;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 451);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(833, 24);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// UI_DIO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(833, 475);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.tabDIO);
			this.Controls.Add(this.btnExit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UI_DIO";
			this.Text = "frmDIO";
			this.Load += new System.EventHandler(this.frmDIO_Load);
			this.Activated += new System.EventHandler(this.frmDIO_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDIO_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_DIO_MouseMove);
			this.tabDIO.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
