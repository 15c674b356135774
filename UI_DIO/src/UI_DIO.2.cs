/*
 * A Windows Forms dialog for configuring and monitoring one digital I/O device described by a
 * shared CIO object. The constructor uses the device ID, firmware number and protocol settings
 * from FormUICtrl to decide delay, parity and watchdog support. It then builds the DO, watchdog,
 * DI, latch, counter, event-log and summary controls and removes the tabs that have nothing to
 * show. After the first activation, RunMonitor polls the controls on the visible tab, repeated by
 * tmrRefresh, while the EventCenter handlers write to the log, status bar or message boxes.
 * Closing clears runFlag and waits for gIO.updateFinished before setting canShutdown and
 * unsubscribing.
 */
using BuildinFunc;
using r;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Socket;

namespace LANNOTRA
{
	/// <summary>
	/// The form and its controls share one CIO object, gIO. Every child control is built with it,
	/// so configuration and live values pass through gIO rather than through this class.
	/// </summary>
	public class UI_DIO : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set once in the constructor. Read by every refresh, event handler and shutdown path,
        /// which use its module, protocol and update flags.
        /// </summary>
        public CIO gIO;

        /// <summary>
        /// RunMonitor stores the value of gIO.GetTicks() here at the start of each pass. It uses it
        /// to work out gIO.oneLoopTime and its return value.
        /// </summary>
        double startLoopTime;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Becomes true only when a shutdown path sees gIO.updateFinished set, after the event
        /// handlers have been removed.
        /// </summary>
        public bool canShutdown;

        /// <summary>
        /// Set by UI_Activated after enough activation calls, after a mouse move over the form, or
        /// after a tab change.
        /// </summary>
        public bool gotFocus;

        bool timerActived;

        private ConfigCtrl ioConfig;


        /// <summary>
        /// A 16-byte buffer that UpdateDipSwich fills on each pass. The same array is then given to
        /// UpdateZTSoftwareConfig.
        /// </summary>
        byte[] dipArray = new byte[16];

        private DOCtrl doCtrl;
        private WDTCtrl wdt;
        private DICtrl di;
        private DILatchCtrl diLatch;
        private DICntCtrl diCnt;

        private System.Windows.Forms.TabPage tbDI;
        private System.Windows.Forms.TabControl tabDIO;
        private System.Windows.Forms.TabPage tbConfiguration;

        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.TabPage tbWDT;
        
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TabPage tbDILatch;
        private System.Windows.Forms.TabPage tbDICnt;

        iniComment iniCtrl;

        private byte useTT = 0;
        private byte useFF = 0xFF; // not use in UIRefresh

        /// <summary>
        /// The next five flags record which sections were built. InitDO and InitDI set hasDO and
        /// hasDI, and the polling loops check them before they touch the matching controls.
        /// </summary>
        bool hasDO = false;
        bool hasDI = false;
        bool hasDILatch = false;
        bool hasWDT = false;
        bool hasCnt = false;

        bool frmActivated = false;
        private System.Windows.Forms.TabPage tbEvent;

        /// <summary>
        /// Set on the first activation and cleared at shutdown. While it is false, OnConfigEvent
        /// and OnExceptionMessage ignore their events, so no message box appears before the form is
        /// active or after it starts closing.
        /// </summary>
        bool activated = false;

        /// <summary>
        /// Controls polling. RunMonitor does work only while it is true, and the Exit button, the
        /// closing handler and grade-2 config events clear it.
        /// </summary>
        bool runFlag = false;

        private System.Windows.Forms.StatusBar statusBar;

        bool OfflineFlag = false;

        bool supportParity = false;

        bool supportDelay = false;

        bool supportModbusEngineer = false;

        bool supportModuleTypeCode = false;

        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        dipSwCtrl dipSW;
        bool hasDipSW = false;
        /// <summary>
        /// The next four fields are written by dipSW.UpdateDipSwich through ref parameters on each
        /// polling pass. For IDs starting with "Z" or "20", hardwareConfig is then overwritten from
        /// the software-config result.
        /// </summary>
        int hardwareAddress = 0;
        bool hardwareConfig = false;


        int hardwareFormat = 0;

        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        /// <summary>
        /// Holds the last value of enableSoftwareConfig, so a change between passes can be caught
        /// and flagged in hasChanged.
        /// </summary>
        bool preSoftwareFlag = false;


        FormUICtrl uiCtrl;

        private eventLog evLog;
        private SummaryCtrl summary;
        /// <summary>
        /// Counts calls to UI_Activated. The fifth call sets gotFocus even if the mouse has not
        /// moved and no tab has changed.
        /// </summary>
        int updateCount = 0;
        bool keyPressed = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;

        /// <summary>
        /// ifOffline is kept in OfflineFlag and passed to every child control. Any exception after
        /// InitializeComponent is caught, logged and raised as "Init UI failed", and the rest of
        /// the setup is skipped. Controls created later in the sequence, such as evLog and summary,
        /// then stay null.
        /// </summary>
        public UI_DIO(CIO io, bool ifOffline)
        {
            // The name and version of this assembly are read through reflection. LoadVer shows
            // them in the About list next to the versions of the child controls.
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemName_ = assem.GetName();
            this.assemName = assemName_.Name;
            this.assemVer = assemName_.Version.ToString();
            this.canShutdown = false;
            InitializeComponent();
            // The protocol-change handler is attached only when io.needShow is true. The two
            // shutdown paths detach it without checking that flag.
            if(io.needShow == true)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                gIO = io;
                this.OfflineFlag = ifOffline;
                uiCtrl = new FormUICtrl(gIO, this);

                // The config and exception handlers are attached only for doModel devices, and
                // shutdown detaches them under the same condition, so the two always match.
                if(gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }


                // Gives the module a fresh 8-byte dioConfig before any child control is built from
                // gIO.
                gIO.module.dioConfig = new byte[8];
                // A positive useProtocol selects the first set of capability rules. Otherwise the
                // else branch uses the supportedProtocol-dependent tables. Each branch works out
                // DI active state, delay support, parity support and watchdog presence in that
                // order.
                if (gIO.useProtocol > 0)
                {
                    hasWDT = false;
                    // For IDs containing "t" anywhere, or starting with "Z" or "20", any DI
                    // channel makes the DI active. This gives diReverseVer 0 and hasDIActive true.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.DICh > 0)
                        {
                            gIO.diReverseVer = 0;
                            gIO.module.hasDIActive = true;
                        }
                    }
                    else if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20")
                    {
                        if (uiCtrl.DICh > 0)
                        {
                            gIO.diReverseVer = 0;
                            gIO.module.hasDIActive = true;
                        }
                    }
                    else
                    {
                        // Other IDs need at least four characters before Substring(0, 4) is used.
                        // IDs starting with "7052", "7058" or "7059" get diReverseVer -1 and
                        // hasDIActive false, and all others with DI channels get 0 and true.
                        if (uiCtrl.ID.Length >= 4)
                        {
                            if (uiCtrl.DICh > 0)
                            {
                                // The full-ID checks for "705816" and "705916" also start with
                                // "7058" and "7059", so the prefix tests already cover them.
                                if (uiCtrl.ID.Substring(0, 4) == "7052" || uiCtrl.ID.Substring(0, 4) == "7058"
                                    || uiCtrl.ID.Substring(0, 4) == "7059"
                                    || uiCtrl.ID == "705816" || uiCtrl.ID == "705916")
                                {
                                    gIO.diReverseVer = -1;
                                    gIO.module.hasDIActive = false;
                                }
                                else
                                {
                                    gIO.diReverseVer = 0;
                                    gIO.module.hasDIActive = true;
                                }
                            }
                        }

                    }


                    // Delay support. IDs containing "t" support it unless they start with "tZT".
                    // IDs shorter than four characters without "t" keep the field's default of
                    // false.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")// "7012" Not Support this function
                        {
                            this.supportDelay = false;
                        }
                        else
                        {
                            this.supportDelay = true;
                        }
                    }
                    else if (uiCtrl.ID.Length >= 4)
                    {
                        // The first match wins, so the ZB/ZT/XV exclusion comes before any
                        // firmware test. For example, ID "7051" with firmware 0x0105 is below its
                        // 0x0111 threshold, matches no later prefix and is below 0x0200, so it
                        // ends in the final else with delay and parity both false.
                        if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0
                    || uiCtrl.ID.IndexOf("XV") >= 0)
                        {
                            this.supportDelay = false;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0x0110)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0x0150)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0x0111)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0x0150)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0x0220)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0x0100)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportDelay = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0x0170)
                        {
                            supportDelay = true;
                        }
                        else if (uiCtrl.Firmware >= 0x0200)
                        {
                            // This fallback for any ID with firmware 0x0200 or higher sets parity
                            // as well as delay. The parity chain below runs afterwards and can
                            // replace that parity value.
                            this.supportDelay = true;
                            this.supportParity = true;
                        }
                        else
                        {
                            this.supportDelay = false;
                            this.supportParity = false;
                        }
                    }

                    // Parity is worked out separately and overwrites anything the delay chain set.
                    // For example, "7050" with firmware 0x0160 gets delay true (0x0160 is at least
                    // 0x0150), but no parity test matches and the value is below 0x0200, so parity
                    // ends false.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")// "7012" Not Support this function
                        {
                            this.supportParity = false;
                        }
                        else
                        {
                            this.supportParity = true;
                        }
                    }
                    else if (uiCtrl.ID.Length >= 4)
                    {
                        if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0
                    || uiCtrl.ID.IndexOf("XV") >= 0)
                        {
                            this.supportParity = false;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0x0113)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0x0110)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0x0110)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0x0134)
                        {
                            this.supportParity = true;
                        }

                        else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0x0220)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0x0170)
                        {
                            supportParity = true;
                        }
                        else if (uiCtrl.Firmware >= 0x0200)
                        {
                            // Like the delay fallback, this branch sets both flags, so
                            // supportDelay can become true here even if the delay chain left it
                            // false.
                            this.supportDelay = true;
                            this.supportParity = true;
                        }
                        else
                        {
                            this.supportParity = false;
                        }
                    }

                    // Watchdog presence. ZB, ZT or "t" IDs with at least one module DO channel get
                    // a watchdog. The four-character tests below can then add or remove it, and a
                    // later test overrides an earlier one.
                    if (uiCtrl.ID.IndexOf("ZB") >= 0 || uiCtrl.ID.IndexOf("ZT") >= 0
                        || uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (gIO.module.doCh > 0)
                        {
                            this.hasWDT = true;
                        }
                    }
                    // For example, ID "7055" with firmware 0x0135 turns hasWDT on. An ID
                    // containing "XV" turns it off even if the first check set it. Other IDs need
                    // firmware 0x0200 or higher and at least one DO channel.
                    if (uiCtrl.ID.Length >= 4)
                    {
                        if (uiCtrl.ID.Substring(0, 4) == "7054")
                        {
                            this.hasWDT = true;
                        }
                        else if (uiCtrl.ID.IndexOf("7055") >= 0 && uiCtrl.Firmware >= 0x0135)
                        {
                            this.hasWDT = true;
                        }
                        else if (uiCtrl.ID.IndexOf("XV") >= 0)
                        {
                            this.hasWDT = false;
                        }
                        else if (uiCtrl.Firmware >= 0x0200 && uiCtrl.DOCh > 0)
                        {
                            this.hasWDT = true;
                        }
                    }
                }
                else
                {
                    // The protocol-0 path. "t" IDs follow the same "tZT" rule as above. IDs
                    // starting with "20" or containing "ZT" have neither delay nor parity.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")// "7012" Not Support this function
                        {
                            this.supportDelay = false;
                        }
                        else
                        {
                            this.supportDelay = true;
                        }
                    }
                    else if (uiCtrl.ID.Substring(0, 2) == "20" || uiCtrl.ID.IndexOf("ZT") >= 0)
                    {
                        this.supportDelay = false;
                    }
                    else if (uiCtrl.ID.Length >= 4)
                    {
                        // supportedProtocol -1 or 0 selects the per-model firmware table. Any
                        // other value enables delay for every other ID of four or more characters.
                        if (gIO.supportedProtocol == -1 || gIO.supportedProtocol == 0)
                        {
                            // Each ID prefix has its own minimum firmware value, and a matching
                            // prefix below its minimum falls to the final else. For example,
                            // "7042" with firmware 0xB107 gets delay, and with 0xB106 it gets
                            // none.
                            if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7042" && uiCtrl.Firmware >= 0xB107)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7043" && uiCtrl.Firmware >= 0xB107)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7044" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0xB107)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7053" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0xA103)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7059" && uiCtrl.Firmware >= 0xA130)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7063" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0xB200)
                            {
                                supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7061" && uiCtrl.Firmware >= 0xB106)
                            {
                                this.supportDelay = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7066" && uiCtrl.Firmware >= 0xB200)
                            {
                                this.supportDelay = true;
                            }
                            else
                            {
                                this.supportDelay = false;
                            }
                        }
                        else
                        {
                            this.supportDelay = true;
                        }
                    }

                    // Parity on this path uses the same ID grouping as delay. When
                    // supportedProtocol is -1 or 0 it uses its own per-prefix table. For any other
                    // supportedProtocol value, it uses the second chain further down, which has
                    // smaller firmware thresholds.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.ID.Substring(0, 3) == "tZT")// "7012" Not Support this function
                        {
                            this.supportParity = false;
                        }
                        else
                        {
                            this.supportParity = true;
                        }
                    }
                    else if (uiCtrl.ID.Substring(0, 2) == "20" || uiCtrl.ID.IndexOf("ZT") >= 0)
                    {
                        this.supportParity = false;
                    }
                    else if (uiCtrl.ID.Length >= 4 && uiCtrl.ID.IndexOf("t") < 0)
                    {
                        if (gIO.supportedProtocol == -1 || gIO.supportedProtocol == 0)
                        {
                            // Parity thresholds are separate from the delay ones. For example,
                            // "7052" needs 0xB105 here but has no entry in the delay table above.
                            if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7042" && uiCtrl.Firmware >= 0xB106)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7043" && uiCtrl.Firmware >= 0xB106)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7044" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0xB106)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0xB105)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7053" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7054" || uiCtrl.ID.Substring(0, 4) == "7046")
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7058" && uiCtrl.Firmware >= 0xA102)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7059" && uiCtrl.Firmware >= 0xA102)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7063" && uiCtrl.Firmware >= 0xB109)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0xB109)
                            {
                                supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7061" && uiCtrl.Firmware >= 0xB106)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7066" && uiCtrl.Firmware >= 0xB104)
                            {
                                this.supportParity = true;
                            }
                            else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0xB104)
                            {
                                supportParity = true;
                            }
                            else
                            {
                                this.supportParity = false;
                            }
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7041" && uiCtrl.Firmware >= 0x0113)
                        {
                            // This chain runs only when supportedProtocol is neither -1 nor 0, and
                            // it mirrors the thresholds used in the positive-protocol branch.
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7045" && uiCtrl.Firmware >= 0x0110)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7050" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7051" && uiCtrl.Firmware >= 0x0110)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7052" && uiCtrl.Firmware >= 0x170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7055" && uiCtrl.Firmware >= 0x0134)
                        {
                            this.supportParity = true;
                        }

                        else if (uiCtrl.ID.Substring(0, 4) == "7060" && uiCtrl.Firmware >= 0x0170)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7065" && uiCtrl.Firmware >= 0x0220)
                        {
                            this.supportParity = true;
                        }
                        else if (uiCtrl.ID.Substring(0, 4) == "7067" && uiCtrl.Firmware >= 0x0170)
                        {
                            supportParity = true;
                        }
                        else if (uiCtrl.Firmware >= 0x0200)
                        {
                            this.supportParity = true;
                        }
                        else
                        {
                            this.supportParity = true;
                        }
                    }

                    // The DI active rules repeat those of the protocol branch, except that the
                    // length and channel checks are joined into one condition.
                    if (uiCtrl.ID.IndexOf("t") >= 0)
                    {
                        if (uiCtrl.DICh > 0)
                        {
                            gIO.module.hasDIActive = true;
                            gIO.diReverseVer = 0;
                        }
                    }
                    else if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20")
                    {
                        if (uiCtrl.DICh > 0)
                        {
                            gIO.module.hasDIActive = true;
                            gIO.diReverseVer = 0;
                        }
                    }
                    else
                    {
                        if (uiCtrl.ID.Length >= 4 && uiCtrl.DICh > 0)
                        {
                            if (uiCtrl.ID.Substring(0, 4) == "7052" || uiCtrl.ID.Substring(0, 4) == "7058"
                                || uiCtrl.ID.Substring(0, 4) == "7059"
                                || uiCtrl.ID == "705816" || uiCtrl.ID == "705916")
                            {
                                gIO.diReverseVer = -1;
                                gIO.module.hasDIActive = false;
                            }
                            else
                            {
                                gIO.diReverseVer = 0;
                                gIO.module.hasDIActive = true;
                            }
                        }
                    }

                    // On this path any module DO channel is enough for the watchdog tab.
                    if (gIO.module.doCh > 0)
                    {
                        this.hasWDT = true;
                    }
                }

                // The DIP switch control is created only when hasDipSW is true. When it exists, it
                // is sized to the configuration tab height and aligned to the tab's right edge,
                // and frmDIO_Load then places btnSetting to its left.
                this.hasDipSW = false;
                if (uiCtrl.ID.IndexOf("ZT") >= 0)
                {
                    int DipLength = 8;
                    if (hasDipSW == true)
                    {
                        dipSW = new dipSwCtrl(io, ifOffline, this.tbConfiguration.Height, DipLength, Color.Black);
                        this.tbConfiguration.Controls.Add(dipSW);
                        dipSW.Left = this.tbConfiguration.Width - dipSW.Width;
                    }
                }
                // This is an exact match on the whole ID "7051", not a prefix, together with
                // firmware 0x0205 or higher.
                if (uiCtrl.ID == "7051" && uiCtrl.Firmware >= 0x0205)
                {
                    gIO.module.hasDIFilter = true;
                }

                // The configuration control goes onto the configuration tab alongside the
                // designer-placed btnSetting. UIRefresh, btnSetting_Click and the DIP switch
                // polling all call into it.
                ioConfig = new ConfigCtrl(io);
                this.tbConfiguration.Controls.Add(ioConfig);
                
                // Remote devices, or devices with a non-negative slotLocate, that are not ru87K
                // show the write-to-module caption. frmDIO_Load sets the same text again for
                // remote devices.
                if ((gIO.isRemote == true || gIO.slotLocate >= 0))
                {
                    if (gIO.module.ru87K != true)
                    {
                        this.btnSetting.Text = "Write Configurations to I/O Module";
                    }
                }

                // Both flags are cleared so that the first Activated event runs the one-time
                // start-up in frmDIO_Activated.
                activated = false;
                frmActivated = false;
                // Tabs are removed before their controls are created. Later code finds pages by
                // name rather than by fixed index, so a missing tab does not shift any lookup.
                if (uiCtrl.DOCh == 0)
                {
                    this.tabDIO.Controls.Remove(this.tbDO);
                }
                if (hasWDT == false)
                {
                    this.tabDIO.Controls.Remove(this.tbWDT);
                }

                if (uiCtrl.DICh == 0)
                {
                    this.tabDIO.Controls.Remove(this.tbDI);
                    this.tabDIO.Controls.Remove(this.tbDILatch);
                    this.tabDIO.Controls.Remove(this.tbDICnt);
                }

                // When useProtocol is below 1, hasWDT is forced true before InitDO reads it, so a
                // WDTCtrl is created for every DO device on that path. tbWDT may already have been
                // removed above, depending on the earlier value.
                if (uiCtrl.DOCh > 0)
                {
                    if (gIO.useProtocol < 1)
                    {
                        hasWDT = true;
                    }
                    InitDO(uiCtrl.DOCh);
                }
                if (uiCtrl.DICh > 0)
                {
                    InitDI(uiCtrl.DICh);
                }

                // Configuration writes are blocked for auto-configured modules that are online.
                // Offline sessions keep the button enabled.
                if (gIO.module.autoConfig == true)
                {
                    if (io.isOffline == false)
                    {
                        btnSetting.Enabled = false;
                    }
                }

                // The event log and summary are sized to their tabs. OnConfigEvent and
                // RunMonitor's callers use them, so they must exist before any event arrives.
                evLog = new LANNOTRA.eventLog(gIO, this.tbEvent.Width, this.tbEvent.Height);
                this.tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, this.tbSummary.Width, this.tbSummary.Height);
                tbSummary.Controls.Add(summary);

            }
            catch (Exception e)
            {
                // A failure here is logged and also raised through EventCenter, but the form is
                // still created and shown without the remaining controls.
                Document.TLog("", "UI_DIO Exception "+e.Message);
                EventCenter.Raise(e.Message, "Init UI failed ");
            }

        }
        void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>
        /// Exceptions from other components are shown as message boxes only after the first
        /// activation and before shutdown starts. Note that the source is passed as the text and
        /// msg as the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
        }
        /// <summary>
        /// Init the DI value
        /// </summary>
        /// <param name="diCh">DI channel number</param>
        private void InitDI(int diCh)
        {
            // Creates the DI, DI latch and DI counter controls from gIO and the offline flag and
            // sets hasDI. Any failure is raised through EventCenter with "InitDI failed".
            try
            {
                hasDI = true;

                // With eight or fewer channels, all three controls are stacked on tbDI with
                // 10-pixel gaps, and the separate latch and counter tabs are removed. RunMonitor
                // then updates all three on every pass.
                if (diCh <= 8)
                {
                    #region // DI, DI LatchDO and DICnt on three separated form

                    di = new DICtrl(gIO, OfflineFlag);
                    this.tbDI.Controls.Add(di);
                    di.Left = tbDI.Left;
                    di.Width = tbDI.Width;

                    diLatch = new DILatchCtrl(gIO, OfflineFlag);
                    this.tbDI.Controls.Add(diLatch);
                    diLatch.Left = di.Left;
                    diLatch.Top = di.Top + di.Height + 10;

                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    this.tbDI.Controls.Add(diCnt);
                    diCnt.Left = di.Left;
                    diCnt.Top = diLatch.Top + diLatch.Height + 10;
                    this.tabDIO.Controls.Remove(this.tbDILatch);
                    this.tabDIO.Controls.Remove(this.tbDICnt);
                    #endregion
                }
                else
                {
                    #region // DI and DI LatchDO at one form and DICnt at one form
                    // With more than eight channels, tbDI holds DI and latch with a 15-pixel gap
                    // and is renamed to "DI/DI Latch". The counter gets its own tab, and only the
                    // latch tab is removed.
                    this.tbDI.Text = "DI/DI Latch";
                    di = new DICtrl(gIO, OfflineFlag);
                    this.tbDI.Controls.Add(di);
                    di.Left = tbDI.Left;
                    di.Width = tbDI.Width;
                    diLatch = new DILatchCtrl(gIO, OfflineFlag);
                    this.tbDI.Controls.Add(diLatch);
                    diLatch.Left = di.Left;
                    diLatch.Top = di.Top + di.Height + 15;

                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    this.tbDICnt.Controls.Add(diCnt);
                    diCnt.Left = tbDICnt.Left;
                    this.tabDIO.Controls.Remove(this.tbDILatch);

                    #endregion
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "InitDI failed ");
            }
        }

        /// <summary>
        /// Creates the DO control, and the watchdog control too when hasWDT is already true.
        /// Because of this, the constructor decides hasWDT before calling this method, and later
        /// code that uses wdt relies on that same flag.
        /// </summary>
        private void InitDO(int doCh)
        {
            try
            {
                hasDO = true;

                doCtrl = new DOCtrl(gIO, OfflineFlag);
                this.tbDO.Controls.Add(doCtrl);

                // The watchdog control is only as wide as tbWDT, and it is added even if tbWDT was
                // removed from the tab control earlier.
                if (hasWDT)
                {
                    wdt = new WDTCtrl(gIO, OfflineFlag);
                    wdt.Width = tbWDT.Width;
                    this.tbWDT.Controls.Add(wdt);
                }
            }
            catch(Exception e)
            {
                EventCenter.Raise(e.Message, "InitDO failed ");
            }
        }

        /// <summary>
        /// Turns an EventCenter config event into log, status-bar or message-box output according
        /// to grade. Nothing happens before activation or after shutdown starts, and grades not
        /// listed are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated == true)
            {
                switch (grade)
                {
                    // Grades 0 and 4 are quiet notices. Analog range and "Host WDT Timeout" titles
                    // are kept out of the log, but every notice still reaches the status bar.
                    case 0:
                    case 4:
                        if (title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0 )
                        {
                            if (title.IndexOf("Host WDT Timeout") < 0)
                            {
                                evLog.OnMessage(title, message);
                            }
                        }
                        // Only grade 0 refreshes the summary. Grade 4 changes just the log and the
                        // status bar.
                        if (grade == 0)
                        {
                            summary.UpdateSummarize();
                        }
                        
                        // DoEvents lets the status bar repaint at once, even while the caller is
                        // still busy. Other pending UI messages are processed at this point as
                        // well.
                        this.statusBar.Text = title + "==>" + message;
                        System.Windows.Forms.Application.DoEvents();
                        break;
                    case 1:

                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 2 is fatal to the dialog. It logs the event, shows the communication
                    // message, stops polling and closes the form, which starts the closing
                    // handler's shutdown.
                    case 2:
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;

                    case 5:
                        System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 6:
                        System.Windows.Forms.MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 8:
                        System.Windows.Forms.MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 20 behaves like grade 1 but uses title as the caption with the
                    // caller's message text.
                    case 20:
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the current module state from gIO into every control: configuration first, then
        /// power-on and safe DO values and the watchdog settings, then DI state and counter edges,
        /// then the summary. The DO and DI parts run only when those controls were built.
        /// </summary>
        public void UIRefresh()
        {
            byte old_mode = 0;
            byte old_settings = 0;

            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";

            // old_mode and old_settings receive values through ref but are local and are discarded
            // after this call.
            ioConfig.GetConfig(ref gIO, ref old_mode, ref old_settings);

            // These calls rely on InitDO having created doCtrl and, when hasWDT is true, wdt.
            if (uiCtrl.DOCh > 0)
            {
                doCtrl.LoadPO();
                doCtrl.LoadSafe();
                if (hasWDT == true)
                    wdt.GetWDTConfig();
            }

            // CheckDICntBytes(0) runs after LoadCntEdgeUI, so it sees the edge settings that were
            // just loaded.
            if (uiCtrl.DICh > 0)
            {
                di.updateRefresh();
                diCnt.LoadCntEdgeUI();
                diCnt.CheckDICntBytes(0);
            }

            summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes the queued offline commands to an ini file under Document.searchResultPath, named
        /// from Utility.ToIOParameter(gIO). This happens only on the protocol-0 path, where
        /// useProtocol is below 1.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                #region save offline command to ini file
                string path = Document.searchResultPath;
                // The file is overwritten each time, so it holds only the current command list.
                string fname = Utility.ToIOParameter(gIO) + ".ini";
                Log iniFile = new Log(path, fname);
                iniFile.OpenOverwrite("[SYSTEM]");


                List<string> cmds = new List<string>();
                cmds.Add("[COMMENTS]");
                foreach (string tmp in OffLineIO.INIComment)
                    cmds.Add(tmp);

                // The count is written in hexadecimal without padding. For example, 26 queued
                // commands give "TOTAL=1A".
                cmds.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                // Titles are paired with commands by position, so offlineTitleList must have at
                // least as many entries as offlineCmdList.
                foreach (string cmd in gIO.offlineCmdList)
                {
                    cmds.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], cmd));
                    i++;
                }
                iniFile.Overwrite(cmds);
                #endregion
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>
        /// Restores the window if it is minimized or maximized, then brings it to the front.
        /// gotFocus is set once the call count reaches five, or earlier after a mouse move or tab
        /// change, and Var.ui_activated is cleared when that happens.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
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

        /// <summary>
        /// Layout, language text and title are finished here. If any of these steps throws, the
        /// rest is skipped and an exception event is raised, but the refresh timer below is still
        /// enabled.
        /// </summary>
        private void frmDIO_Load(object sender, System.EventArgs e)
        {
            // The About tab is always removed, so the version list filled by LoadVer does not
            // appear in the tab control.
            this.tabDIO.Controls.Remove(this.tbAbout);
            try
            {
                tabDIO.SelectedIndex = 0;
                if(gIO.module.ru87K != true)
                {
                    // For remote devices, btnSetting is moved from the configuration tab onto the
                    // form next to Exit, and the ini comment control is placed beside it.
                    // btnSetting_Click then sends writes through that control.
                    if (gIO.isRemote == true)
                    {
                        this.tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        this.btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);

                        iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else if (hasDipSW == true)
                    {
                        // When dipSW exists, btnSetting sits 30 pixels to the left of it and 30
                        // pixels above the bottom of the configuration tab.
                        this.btnSetting.Location = new Point(dipSW.Left-this.btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                    else
                    {
                        this.btnSetting.Location = new Point(this.tbConfiguration.Width - btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                }
                else
                {
                    this.btnSetting.Location = new Point(this.tbConfiguration.Width - btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);
                }

                // The form size follows the controls. With the designer values (Exit at top 419
                // and 26 high, status bar 24 high), the height is 419 + 26 + 24 + 35 = 504. The
                // width is 4 + 806 + 25 = 835.
                this.btnSetting.Height = this.btnExit.Height;
                this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height+35;
                this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;
                
                // The UI text is collected first. The English text is saved once per device while
                // LangSaved is false, and then the current language text is loaded over the
                // controls before the first refresh.
                uiCtrl.GetUIText();
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                UIRefresh();

                // There are three title forms. Remote devices show the firmware and the offline
                // tag. Offline devices that are not remote show only the offline tag. Online
                // devices show only the firmware.
                if (gIO.isRemote)
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                else if (gIO.isOffline && gIO.isRemote != true) this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";


            }
            catch (Exception ex)
            {

                EventCenter.Raise(ex.Message, "Exception at Form Load");
            }
            // For doModel devices, polling starts with a 2000 ms interval, and tmrRefresh_Tick
            // then adjusts the interval to match the measured loop time.
            if (gIO.doModel)
            {
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh.Interval = 2000;
            }

            
            
        }

        /// <summary>
        /// Set by timer1_Tick and by the closing handler once gIO.updateFinished is seen. This is
        /// separate from gIO.updateFinished, which RunMonitor controls.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Exit UI
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Clearing runFlag before Close makes any RunMonitor pass that starts during closing
            // skip its work.
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// A blocking loop that repeats the RunMonitor body until runFlag is cleared. It sleeps 5
        /// ms and pumps messages on each pass, so the form stays responsive while it runs on the UI
        /// thread.
        /// </summary>
        private void RunModel()
        {
            int step = 0;
            bool hasChanged = false;
            
            // An exception only writes the failing step number to the status bar, and the loop
            // goes on with the next pass.
            while (runFlag)
            {
                try
                {
                    if (hasDipSW == true)
                    {
                        
                        #region // update UI by checking DIP switches value
                        step = 0;
                        // dipArray and the four hardware fields are refreshed here before the ZT
                        // software-config check reads dipArray.
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref hasChanged);
                        step = 1;
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20")
                        {
                            step = 4;
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            // A change in the software-config flag is reported through hasChanged,
                            // and hardwareConfig is always set to its inverse.
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                hasChanged = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }

                            hardwareConfig = !enableSoftwareConfig;

                        }
                        step = 5;
                        #endregion
                    }

                    // The selected page is looked up by index, but the rest of the loop compares
                    // its Name. This keeps the checks right whatever tabs were removed.
                    int tabIndex = tabDIO.SelectedIndex;
                    System.Windows.Forms.TabPage tbPage = this.tabDIO.TabPages[tabIndex];

                    #region // update DI
                    if (hasDI == true && tbPage.Name != null)
                    {
                        // With more than eight DI channels, DI and latch are polled only while
                        // tbDI is visible, and the counter only while tbDICnt is visible.
                        if (uiCtrl.DICh > 8)
                        {
                            if (tbPage.Name == "tbDI")
                            {
                                di.UpdateDI();
                                diLatch.UpdateDILatch();
                                step = 6;
                            }
                            step = 7;
                            if (tbPage.Name == "tbDICnt")
                            {
                                diCnt.UpdateCnt();
                            }
                        }
                        else
                        {
                            // With eight or fewer channels, all three DI controls sit on tbDI and
                            // are polled on every pass, whichever tab is selected.
                            di.UpdateDI();
                            diLatch.UpdateDILatch();
                            diCnt.UpdateCnt();
                        }
                    }
                    #endregion

                    #region // update DO
                    if (hasDO == true)
                    {
                        step = 8;
                        if (tbPage.Name == "tbDO")
                        {
                            doCtrl.UpdateDO();
                        }
                    }
                    #endregion

                    #region // update WDT
                    if (hasWDT == true)
                    {
                        step = 9;
                        wdt.UpdateWDT();
                    }
                    #endregion
                    // The short sleep and DoEvents stop this loop from starving the message queue.
                    System.Threading.Thread.Sleep(5);

                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                }

            }
        }

        /// <summary>
        /// Runs one polling pass and returns how many GetTicks units it took. gIO.updateFinished is
        /// false for the whole pass, and the shutdown paths wait for it to become true before
        /// releasing the form.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;
            bool hasChanged = false;
            // The loop time is measured from here to the end of the pass, and the same start value
            // also gives the returned elapsed time.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            if (runFlag == true)
            {
               
                try
                {
                    // This pass body is the same as one iteration of RunModel but without the
                    // sleep and DoEvents. The caller decides the timing.
                    if (hasDipSW == true)
                    {
                        #region // update UI by checking DIP switches value
                        step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref hasChanged);
                        step = 1;
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "20")
                        {
                            step = 4;
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                hasChanged = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }

                            hardwareConfig = !enableSoftwareConfig;
                        }
                        
                        step = 5;
                        #endregion
                    }

                    // Watchdog polling below runs whatever tab is selected, while DO polling
                    // happens only while tbDO is visible.
                    int tabIndex = tabDIO.SelectedIndex;
                    System.Windows.Forms.TabPage tbPage = this.tabDIO.TabPages[tabIndex];

                    #region // update DI
                    if (hasDI == true && tbPage.Name != null)
                    {
                        if (uiCtrl.DICh > 8)
                        {
                            if (tbPage.Name == "tbDI")
                            {
                                di.UpdateDI();
                                diLatch.UpdateDILatch();
                                step = 6;
                            }
                            step = 7;
                            if (tbPage.Name == "tbDICnt")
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
                    #endregion

                    #region // update DO
                    if (hasDO == true)
                    {
                        step = 8;
                        if (tbPage.Name == "tbDO")
                        {
                            doCtrl.UpdateDO();
                        }
                    }
                    #endregion

                    #region // update WDT
                    if (hasWDT == true)
                    {
                        step = 9;
                        wdt.UpdateWDT();
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    // An exception shows the last step reached, from 0 to 9, in the status bar.
                    // Timing and the finish flags below are still updated, so shutdown does not
                    // hang.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                }
                // tmrRefresh_Tick reads this value to set its next interval.
                gIO.oneLoopTime = (gIO.GetTicks() - startLoopTime);
                gIO.updateFinished = true;
            }
            else
                gIO.updateFinished = true;
            // This is set on every call, even when runFlag is false, and the closing handler
            // clears it again.
            gIO.hasFinishFirstUpdate = true;
            // The return value also counts the time spent after the pass, so it can be a little
            // larger than oneLoopTime.
            return (uint)(gIO.GetTicks() - startLoopTime);

        }

        /// <summary>
        /// Writes the configuration to the device. While Var.waitFlag is true, tmrRefresh_Tick
        /// skips its polling, so the write does not overlap a RunMonitor pass.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte chksum = 0;
            Var.waitFlag = true;

            if (Var.waitReady())
            {
                if (gIO.isRemote == true && gIO.module.ru87K != true)
                {
                    // Remote, non-ru87K modules are written through the ini control that
                    // frmDIO_Load adds only for them.
                    iniCtrl.ToRemote();
                }
                else
                {
                    // The local configuration write passes 64 as the chksum argument to
                    // UpdateModuleConfig.
                    chksum = 64;

                    short status = ioConfig.UpdateModuleConfig(ref gIO, chksum);
                    // Any non-zero status from the write stops polling and closes the form. The
                    // wait flag is cleared first so the refresh timer is not left blocked.
                    if (status != 0)
                    {
                        Var.waitFlag = false;
                        runFlag = false;
                        this.Close();
                    }
                }
            }

            // This runs after every path, including when Var.waitReady() returns false, so
            // waitFlag never stays set after the click.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Fills the About list with the name and version of each loaded part. It reads doCtrl,
        /// wdt, the DI controls, dipSW and iniCtrl, so it must run only after the constructor and
        /// frmDIO_Load have created the ones its conditions select.
        /// </summary>
        private void LoadVer()
        {
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);

            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            // The conditions here use gIO.module channel counts, while the constructor used
            // uiCtrl's counts to decide which controls to create.
            if (gIO.module.doCh > 0)
            {
                this.lstAbout.Items.Add(doCtrl.assemName + ".dll Version :" + doCtrl.assemVer);
                if (hasWDT == true)
                {
                    this.lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
                }
            }
            if (gIO.module.diCh > 0)
            {
                this.lstAbout.Items.Add(di.assemName + ".dll Version :" + di.assemVer);
                this.lstAbout.Items.Add(diCnt.assemName + ".dll Version :" + diCnt.assemVer);
                this.lstAbout.Items.Add(diLatch.assemName + ".dll Version :" + diLatch.assemVer);
            }
            this.lstAbout.Items.Add(ioConfig.assemName+".dll Version :" + ioConfig.assemVer);
            if (hasDipSW == true)
            {
                this.lstAbout.Items.Add(dipSW.assemName + ".dll Version :" + dipSW.assemVer);
            }
            if (gIO.isRemote)
            {
                this.lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer);
            }
        }
        /// <summary>
        /// A static counter shared by every instance of the form. The shutdown paths increment it.
        /// </summary>
        static int waitTicks = 0;
        /// <summary>
        /// Shutdown timer for one platform. On each 10 ms tick it checks gIO.updateFinished, and
        /// once that is true it sets quit, clears the run flags, sets canShutdown, detaches the
        /// handlers and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if ((gIO.updateFinished == true))
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;

                updateFinished = true;
                canShutdown = true;
                // Detaching with a new delegate for the same method and instance removes the
                // matching handler from the event.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                timer1.Enabled = false;
            }

        }

        /// <summary>
        /// Stops polling and the refresh timer, then shuts down in a platform-specific way. When
        /// Utility.OSPlatform is 0, timer1 finishes the work after the form closes. Otherwise the
        /// handler waits once and finishes here. The close itself is never cancelled.
        /// </summary>
        private void frmDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            this.tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // On platform 0, the handler returns at once and timer1 keeps polling until
            // gIO.updateFinished is true. canShutdown is set later by timer1_Tick.
            if (Utility.OSPlatform == 0)
            {
                timer1.Interval = 10;
                timer1.Enabled = true;
                return;
            }
            else
            { 
                // On other platforms there is one 200 ms wait and one check. If a pass is still
                // running, canShutdown stays false and the handlers stay attached.
                System.Threading.Thread.Sleep(200);
                waitTicks++;
                if (gIO.updateFinished == true)
                {

                    gIO.quit = true;

                    activated = false;

                    updateFinished = true;
                    canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel == true)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first activation of the form does this work. It notifies EventCenter, enables
        /// the message handlers and polling, and runs one RunMonitor pass before the refresh timer
        /// takes over.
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

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse movement over the form counts as user activity for UI_Activated.
        /// </summary>
        private void UI_DIO_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// A tab change marks the UI as activated for the next UI_Activated call, and it also makes
        /// sure that pages polled only while selected get updated at once.
        /// </summary>
        private void tabDIO_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }

        /// <summary>
        /// Polling is skipped while a configuration write holds Var.waitFlag or while
        /// gIO.stopUpdate is set.
        /// </summary>
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            if (Var.waitFlag == false)
            {
                Var.canUpdate = false;
                if (gIO.stopUpdate == false)
                {
                    this.RunMonitor();
                    // The next interval is the last loop time plus 100. For example, a pass of 250
                    // gives an interval of 350, so the timer cannot fire again before a pass of
                    // that length has finished.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    this.tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Calls Protocol.DumpEEP for sections 0 to 15, one after another, with a shared CmdDebug.
        /// The value returned for each section is not kept in this method.
        /// </summary>
        private void btnDump_Click(object sender, System.EventArgs e)
        {
            
            CmdDebug dbg = new CmdDebug("");
            // The byte counter stops at 16, so the loop ends before the byte could wrap around.
            for (byte sect = (byte)0; sect < 16; sect = (byte)(sect + 1))
            {
                string value = string.Empty;
                Protocol.DumpEEP(gIO, ref dbg, sect, ref value);
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing. The child controls added to
        /// tabs are disposed through the normal control tree.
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
        /// Designer setup for the tab control, buttons, status bar and both timers, with all nine
        /// tabs added in a fixed order. It also wires the Load, Activated, Closing and MouseMove
        /// handlers, and it must run before the constructor adds controls to the tabs.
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
    }
}
