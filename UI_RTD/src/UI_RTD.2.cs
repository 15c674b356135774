/*
 * Builds and drives a Windows Forms window that configures and monitors an analog-input module
 * described by a shared CIO object. The constructor reads the module ID. ConfigID then fills the
 * format, type-code and filter lists, adds only the child controls that model needs, and removes
 * the tabs it lacks. Activation runs one polling cycle through RunMonitor, covering dip switches,
 * AI values, WDT, alarms and DI counters, and when doModel is set tmrRefresh repeats the cycle at
 * an interval derived from the last cycle time. Combo handlers write single FF bits through the
 * config control, while btnSetting_Click writes the whole configuration and then reloads it with
 * LoadConfig. Closing clears runFlag and waits for gIO.updateFinished before leaving EventCenter.
 */
namespace LANNOTRA
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	/// <summary>
	/// Form for the module; every child control it creates gets the same gIO instance, so changes
	/// made by one control are seen by the others and by this form.
	/// </summary>
	public class UI_RTD : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lbDataFormat;
        private System.Windows.Forms.ComboBox cboDataFormat;
		private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.ComboBox cboInputFilter;
		private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.Label lbTypeCode;
        private System.Windows.Forms.TabControl tabAIRTD;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.ComboBox cboTypeCode;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.ComboBox cboSample;
        private System.Windows.Forms.Label lbSample;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.TabPage tbAiCalibrate;

		/// <summary>
		/// Shared module state; the constructor assigns it and LoadConfig reassigns it, and both FF
		/// and TT are read from and written back into it throughout the form.
		/// </summary>
		public CIO gIO;
        /// <summary>
        /// Public completion flag, set only by the shutdown paths; the polling cycle uses
        /// gIO.updateFinished instead.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Set to true only once a shutdown path has seen gIO.updateFinished, meaning no polling
        /// cycle is still running.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Tick value taken at the start of a RunMonitor cycle; both gIO.oneLoopTime and
        /// RunMonitor's return value are measured from it.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// Checked in frmRTD_Activated; while it is false, activation starts a polling cycle.
        /// </summary>
        private bool timerActived = false;
        /// <summary>
        /// Becomes true in UI_Activated once enough activations, a mouse move or a tab change has
        /// been seen.
        /// </summary>
        public bool gotFocus = false;

        // Control
        private ConfigCtrl ioConfig;
        private AICtrl ai;
        private TemperOffsetCtrl temper;
        private LEDCtrl led;
		private iniComment iniCtrl; 
        private WDTCtrl wdt;
        private DICtrl di;
        private DICntCtrl diCnt;
        private aiAlarmCtrl aiAlarm;
        private DOAlarmCtrl doAlarm;
        /// <summary>
        /// Set per model in ConfigID; RunMonitor polls the WDT, alarm, DI and counter controls only
        /// when these are true, because those controls exist only for the 7013P/7013PD branch.
        /// </summary>
        private bool hasDI = false, hasWDT = false, hasCnt = false;
        /// <summary>
        /// Type code and format bytes that UIRefresh fills from ioConfig.GetConfig.
        /// </summary>
        private byte useTT, useFF;
        /// <summary>
        /// Both this flag and activated must be true before the combo handlers write FF bits, so
        /// list filling and selections made during construction do not reach the configuration.
        /// </summary>
        private bool frmActivated = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Guards the message boxes and the event log; it is false until the first activation and
        /// becomes false again at shutdown.
        /// </summary>
        private bool activated = false;

        /// <summary>
        /// True while polling is allowed; activation sets it, while Exit, Close, the shutdown
        /// timer, grade-2 config events and a failed configuration write clear it.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Offline flag passed from the constructor to every child control that accepts one.
        /// </summary>
        private bool OfflineFlag = false;
        private dipSwCtrl dipSW;
        private bool hasDipSW = false;
        /// <summary>
        /// Sixteen-byte buffer that dipSW.UpdateDipSwich fills and ioConfig.UpdateZTSoftwareConfig
        /// reads.
        /// </summary>
        private byte[] dipArray = new byte[16];
        private int hardwareAddress = 0;
        /// <summary>
        /// True when the dip switches, not software, decide the address, format and type code; for
        /// IDs starting with "Z" or "LC" it is recomputed as the inverse of enableSoftwareConfig.
        /// </summary>
        private bool hardwareConfig = false;
        private int hardwareFormat = 0;
        private int hardwareTypeCode = 0;
        private bool enableSoftwareConfig = false;
        /// <summary>
        /// Last seen value of enableSoftwareConfig; a difference between the two marks a switch
        /// between hardware and software configuration, which sets bChange so the configuration is
        /// reloaded.
        /// </summary>
        private bool preSoftwareFlag = false;
        // uiCtrl
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;

        /// <summary>
        /// Counts UI_Activated calls; at five or more, gotFocus is set even when no user input has
        /// been seen.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form; UI_Activated treats it as proof of user presence.
        /// </summary>
        private bool keyPressed = false;

		/// <summary>
		/// ifOffline is stored in OfflineFlag before ConfigID creates child controls, because those
		/// controls receive the flag in their constructors.
		/// </summary>
		public UI_RTD(CIO io,bool ifOffline)
		{
            // The executing assembly name and version are kept for the About list that LoadVer
            // builds.
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = asm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();
            gIO = io;
            // uiCtrl supplies the module ID, firmware and channel counts that ConfigID branches
            // on, so it must exist before ConfigID runs.
            uiCtrl = new FormUICtrl(gIO, this);
            canShutdown = false;
			// Designer controls must exist before ConfigID adds items to the combos and children
			// to the tab pages.
			InitializeComponent();
            // Config and exception events are subscribed only in doModel mode; the shutdown paths
            // remove them under the same condition.
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            }
			try
			{
				OfflineFlag = ifOffline;
                // Protocol changes are followed only when needShow is set; OnProtocolChanged
                // rebuilds the format list to match.
                if (io.needShow)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                }
                //  Declar Conotrol
                ConfigID();

                // The event log and summary controls are sized to their tab pages and added to
                // every model, since they do not depend on the module ID.
                evLog = new eventLog(gIO, this.tbEvent.Width, this.tbEvent.Height);
                this.tbEvent.Controls.Add(this.evLog);

                summary = new SummaryCtrl(gIO, this.tbSummary.Width, this.tbSummary.Height);
                this.tbSummary.Controls.Add(this.summary);
			}
			catch(Exception e2)
			{
                EventCenter.Raise(e2.Message, "Init UI failed ");
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Protected Method

        /// <summary>
        /// Rebuilds the format list for a new protocol. Below 1 it lists all four format strings in
        /// order. Otherwise it lists index 2 first, then index 0 when hasModbusEngineer is set.
        /// This order matters because combo index 0 maps to format 2 and index 1 to format 0 in
        /// cboDataFormat_SelectedIndexChanged and LoadConfig.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            cboDataFormat.Items.Clear();
            if (protocol < 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    cboDataFormat.Items.Add(Var.formatString[i]);
                }

            }
            else
            {
                if (gIO.hasModbusEngineer == true)
                {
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
        /// Shows exceptions only after the form has activated; the source string is the box text
        /// and msg is its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Configures the form for the model in uiCtrl.ID. IDs containing "15", "87013",
        /// "7013"/"7013D", "7013P"/"7013PD" and IDs containing "7033" are checked in that order,
        /// and the first match wins. Each branch fills the format and type-code lists and adds the
        /// AI control, plus extra controls for some models. Tab removal follows, and its order
        /// matters because later removals shift indices. Exceptions are raised through EventCenter
        /// with "ConfigID failed".
        /// </summary>
        private void ConfigID()
        {
            // Receives a change flag from the dip switch read; ConfigID reads the switches only
            // once and ignores this value.
            bool bChange = false;
            try
            {
                string moduleName = uiCtrl.ID;
                int firmware = uiCtrl.Firmware;
                // Any ID containing "15" takes this branch before the exact-match branches below.
                if (uiCtrl.ID.IndexOf("15") >= 0)
                {
                    hasWDT = false;
                    hasDI = false;
                    hasCnt = false;
                    // Only these two IDs have a dip switch panel; it is placed at the right edge
                    // of the configuration tab, and hasDipSW enables switch polling in RunMonitor.
                    if (uiCtrl.ID == "Z2015" || uiCtrl.ID == "ZT-2015")
                    {
                        dipSW = new dipSwCtrl(gIO, OfflineFlag, this.tbConfiguration.Height, 12, System.Drawing.Color.Red);
                        this.tbConfiguration.Controls.Add(dipSW);
                        dipSW.Left = this.tbConfiguration.Width - dipSW.Width;
                        hasDipSW = true;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref bChange);

                        // With hardware configuration, the format switch sets FF: a switch value
                        // of 1 gives FF = 2, and any other value gives FF = 0.
                        if (hardwareConfig == true)
                        {
                            if (hardwareFormat == 1)
                            {
                                gIO.FF = 2;
                            }
                            else
                            {
                                gIO.FF = 0;
                            }
                        }
                        //  Format
                        if (gIO.useProtocol < 1)
                        {
                            gIO.hasModbusEngineer = false;
                            // Under hardware configuration, only format strings 0 and 2 are
                            // offered, in that order, even for protocol 0.
                            if (hardwareConfig == true)
                            {
                                cboDataFormat.Items.Add(Var.formatString[0]);
                                cboDataFormat.Items.Add(Var.formatString[2]);
                            }
                            else
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    cboDataFormat.Items.Add(Var.formatString[i]);
                                }
                            }
                        }
                        else
                        {
                            gIO.hasModbusEngineer = true;
                            if (hardwareConfig == true)
                            {
                                cboDataFormat.Items.Add(Var.formatString[0]);
                                cboDataFormat.Items.Add(Var.formatString[2]);
                            }
                            else
                            {
                                cboDataFormat.Items.Add(Var.formatString[2]);
                                cboDataFormat.Items.Add(Var.formatString[0]);
                            }
                        }
                    }
                    else
                    {
                        if (gIO.useProtocol < 1)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                cboDataFormat.Items.Add(Var.formatString[i]);
                            }
                        }
                        else
                        {
                            if (gIO.hasModbusEngineer == true)
                            {
                                cboDataFormat.Items.Add(Var.formatString[2]);
                                cboDataFormat.Items.Add(Var.formatString[0]);
                            }
                            else
                            {
                                cboDataFormat.Items.Add(Var.formatString[2]);
                            }
                        }
                    }
                    // type code
                    cboTypeCode.Visible = false;
                    lbTypeCode.Visible = false;
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                    {
                        // Each label is "[" plus the code as two hex digits, then "] " and the
                        // range name. LoadConfig, btnSetting_Click and
                        // cboTypeCode_SelectedIndexChanged parse characters 1–2 as hex to get the
                        // code back, so a label starting "[21]" becomes 0x21.
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    ai = new AICtrl(gIO);
                    // TabPages[1] is tbAI in the designer's tab order, since no tab has been
                    // removed at this point.
                    this.tabAIRTD.TabPages[1].Controls.Add(ai);
                    ai.Top = 10;
                    temper = new TemperOffsetCtrl(gIO, OfflineFlag);
                    this.tabAIRTD.TabPages[1].Controls.Add(temper);
                    // The temperature offset control sits just right of the AI control, 3 pixels
                    // apart.
                    temper.Location = new System.Drawing.Point(ai.Left + ai.Width + 3, 15);
                    // With the type code hidden, the filter row moves up to the data-format row
                    // and the data-format row moves to the type-code row, closing the gap.
                    cboInputFilter.Location = this.cboDataFormat.Location;
                    lbFilter.Location = this.lbDataFormat.Location;
                    this.cboDataFormat.Location = this.cboTypeCode.Location;
                    this.lbDataFormat.Location = this.lbTypeCode.Location;
                }
                else if (uiCtrl.ID == "87013")
                {
                    hasWDT = false;
                    hasDI = false;
                    hasCnt = false;
                    for (int i = 0; i < 4; i++)
                    {
                        cboDataFormat.Items.Add(Var.formatString[i]);
                    }
                    // type code
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                    {
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    ai = new AICtrl(gIO);
                    this.tabAIRTD.TabPages[1].Controls.Add(ai);
                }
                else if (uiCtrl.ID == "7013" || uiCtrl.ID == "7013D")
                {
                    hasWDT = false;
                    hasDI = false;
                    hasCnt = false;
                    //  Format
                    if (gIO.useProtocol < 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            cboDataFormat.Items.Add(Var.formatString[i]);
                        }
                    }
                    else
                    {
                        if (gIO.hasModbusEngineer == true)
                        {
                            cboDataFormat.Items.Add(Var.formatString[2]);
                            cboDataFormat.Items.Add(Var.formatString[0]);
                        }
                        else
                        {
                            cboDataFormat.Items.Add(Var.formatString[2]);
                        }
                    }
                    //  Sample Rate
                    if (gIO.hasAISampleRate == true)
                    {
                        this.lbSample.Visible = true;
                        this.cboSample.Visible = true;
                    }
                    // type code
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                    {
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    ai = new AICtrl(gIO);
                    this.tabAIRTD.TabPages[1].Controls.Add(ai);
                    if (uiCtrl.ID == "7013D")
                    {
                        led = new LEDCtrl(gIO, OfflineFlag);
                        this.tabAIRTD.TabPages[1].Controls.Add(led);
                        led.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height + 10);
                    }
                }
                else if (uiCtrl.ID == "7013P" || uiCtrl.ID == "7013PD")
                {
                    hasWDT = true;
                    hasDI = true;
                    hasCnt = true;
                    // For these models, channel 0's type code starts as the module-wide TT.
                    gIO.useAITypeCode[0] = gIO.TT;
                    //  Format
                    if (gIO.useProtocol < 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            cboDataFormat.Items.Add(Var.formatString[i]);
                        }
                    }
                    else
                    {
                        cboDataFormat.Items.Add(Var.formatString[2]);
                        cboDataFormat.Items.Add(Var.formatString[0]);
                    }
                    //  Sample Rate
                    this.lbSample.Visible = true;
                    this.cboSample.Visible = true;
                    // type code
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                    {
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    // AI Control
                    ai = new AICtrl(gIO);
                    this.tabAIRTD.TabPages[1].Controls.Add(ai);
                    aiAlarm = new aiAlarmCtrl(gIO);
                    aiAlarm.Location = new System.Drawing.Point(ai.Left + ai.Width, 0);
                    this.tabAIRTD.TabPages[1].Controls.Add(aiAlarm);
                    // Alarm Null
                    doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, 1);
                    doAlarm.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height);
                    this.tabAIRTD.TabPages[1].Controls.Add(doAlarm);
                    // DI DIO
                    hasDI = true;
                    di = new DICtrl(gIO, OfflineFlag);
                    di.Location = new System.Drawing.Point(ai.Left, doAlarm.Height + doAlarm.Top);
                    this.tabAIRTD.TabPages[1].Controls.Add(di);

                    // The sample rate stays visible for a nonzero protocol but cannot be changed.
                    if (gIO.useProtocol != 0)
                    {
                        this.cboSample.Enabled = false;
                    }
                    // DI
                    hasCnt = true;
                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    this.tabAIRTD.TabPages[1].Controls.Add(diCnt);
                    diCnt.Location = new System.Drawing.Point(di.Left + di.Width + 10, di.Top);
                    // The LED control goes under the DI control for 7013PD, while other LED models
                    // place it under the AI control.
                    if (uiCtrl.ID == "7013PD")
                    {
                        led = new LEDCtrl(gIO, OfflineFlag);
                        this.tabAIRTD.TabPages[1].Controls.Add(led);
                        led.Location = new System.Drawing.Point(ai.Left, di.Top + di.Height);
                    }
                }
                else if (uiCtrl.ID.IndexOf("7033") >= 0)
                {
                    hasWDT = false;
                    hasDI = false;
                    hasCnt = false;
                    //  Format
                    if (gIO.useProtocol < 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            cboDataFormat.Items.Add(Var.formatString[i]);
                        }
                    }
                    else
                    {
                        cboDataFormat.Items.Add(Var.formatString[2]);
                    }
                    for (int i = 0; i < gIO.totalSupportAITypeCode; i++)
                    {
                        cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    ai = new AICtrl(gIO);
                    this.tabAIRTD.TabPages[1].Controls.Add(ai);
                    if (uiCtrl.ID == "7033D")
                    {
                        led = new LEDCtrl(gIO, OfflineFlag);
                        this.tabAIRTD.TabPages[1].Controls.Add(led);
                        led.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height + 10);
                    }
                }
                // Index 2 is still tbWDT because no tab has been removed yet. Models without WDT
                // lose that tab, which shifts later tabs down by one.
                if (hasWDT == false)
                {
                    this.tabAIRTD.TabPages.RemoveAt(2);
                }
                else
                {
                    wdt = new WDTCtrl(gIO, OfflineFlag);
                    this.tabAIRTD.TabPages[2].Controls.Add(wdt);
                }
                //  Module Config   Do afet  ai and do control
                cboInputFilter.Items.Add("60Hz");
                cboInputFilter.Items.Add("50Hz");
                ioConfig = new ConfigCtrl(gIO); 
                this.tabAIRTD.TabPages[0].Controls.Add(ioConfig);
                // Outside debug mode, the event tab is found by name instead of by index, since
                // its index depends on whether the WDT tab was removed. If no tab is named
                // "tbEvent", index ends at the tab count and RemoveAt throws into the catch below.
                if (!gIO.ifDebug)
                {
                    int index = 0;
                    foreach (TabPage t in this.tabAIRTD.TabPages)
                    {
                        if (t.Name == "tbEvent")
                        {
                            break;
                        }
                        index++;
                    }
                    this.tabAIRTD.TabPages.RemoveAt(index);
                }
                // The calibration tab is always removed.
                removeTab(this.tbAiCalibrate); //移除不必要Tab

                // Auto-configured modules that are online cannot be edited, so the format,
                // type-code and setting controls are disabled.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    cboDataFormat.Enabled = false;
                    cboTypeCode.Enabled = false;
                    cboDataFormat.Enabled = false;
                    btnSetting.Enabled = false;
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Finds the tab by name and removes it. When no name matches, index equals the tab count
        /// and RemoveAt throws ArgumentOutOfRangeException.
        /// </summary>
        private void removeTab(TabPage tb)
        {
            int index = 0;
            foreach (TabPage t in this.tabAIRTD.TabPages)
            {
                if (t.Name == tb.Name)
                {
                    break;
                }
                index++;
            }
            this.tabAIRTD.TabPages.RemoveAt(index);
        }

        /// <summary>
        /// Blocking variant of the polling cycle. It repeats RunMonitor's steps while runFlag is
        /// true and pumps messages with DoEvents, so Exit or Close can clear runFlag. Exceptions
        /// are shown in the status bar with the last step reached, and the loop keeps going.
        /// </summary>
        private void RunModel()
        {
            byte eChannel = uiCtrl.DOCh;
            bool bChange = false;
            int step = 0;
            byte ttData = 0, ffData = 0;
            while (runFlag == true)
            {
                try
                {
                    // Dip switch models reread the switches on every pass, so the format list and
                    // AI settings follow a switch change without user action.
                    if (hasDipSW == true)
                    {
                        step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref bChange);
                        step = 1;
                        // For IDs starting with "Z" or "LC", a software-config setting can
                        // override the switches. A change in it forces bChange so the
                        // configuration is reloaded.
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "LC")
                        {
                            step = 4;
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                bChange = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !enableSoftwareConfig;
                        }
                        //  Auto set format by Dipsiwtch
                        if (hardwareConfig == true)
                        {
                            gIO.FF = (byte)hardwareFormat;
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;
                            }
                            else
                            {
                                if ((gIO.FF & 0x03) == 0x00)
                                {
                                    this.cboDataFormat.SelectedIndex = 1;
                                }
                                else
                                {
                                    this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        else if (bChange)
                        {
                            step = 2;
                            ioConfig.GetConfig(ref gIO, ref ttData, ref ffData);
                            step = 3;
                            gIO.TT = ttData;
                            gIO.FF = ffData;
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;
                            }
                            else
                            {
                                if ((gIO.FF & 0x03) == 0x00)
                                {
                                    this.cboDataFormat.SelectedIndex = 1;
                                }
                                else
                                {
                                    this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        // The format combo is locked while switches control the format. The AI
                        // control gets the address, mode, type code and change flag to update its
                        // display.
                        if (uiCtrl.AICh > 0)
                        {
                            step = 4;
                            if (hardwareConfig == true)
                            {
                                cboDataFormat.Enabled = false;
                            }
                            else
                            {
                                cboDataFormat.Enabled = true;
                            }
                            ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, bChange);
                            step = 5;
                        }
                    }
                    step = 3;
                    ai.UpdateAI();
                    if (hasWDT == true)
                    {
                        wdt.UpdateWDT();
                        //  Updatealarm 
                        doAlarm.UpdateAlarmDO();
                        for (short i = 0; i < gIO.module.aiCh; i++)
                        {
                            aiAlarm.UpdateUseTypeCode(i);
                        }
                    }
                    // DI input values are collected into locals and are not used further here.
                    if (hasDI == true)
                    {
                        short dInput1 = 0, dInput2 = 0, dInput3 = 0;
                        di.UpdateAlarmDIO(ref dInput1, ref dInput2, ref dInput3);
                        if (hasCnt == true)
                        {
                            diCnt.UpdateCnt();
                        }
                    }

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
        /// Runs one polling cycle when runFlag is set. gIO.updateFinished is cleared during the
        /// cycle and set again on success, on failure and when skipped, and closing waits on it
        /// before shutting down. On success gIO.oneLoopTime is stored, and the elapsed ticks are
        /// returned. When runFlag is false, startLoopTime is not reset, so the return value is
        /// measured from the last cycle's start.
        /// </summary>
        public uint RunMonitor()
        {
            byte eChannel = uiCtrl.DOCh;
            bool bChange = false;
            int step = 0;
            byte ttData = 0, ffData = 0;
            try
            {
                // Skipped cycles still reach the end, so hasFinishFirstUpdate becomes true even
                // when polling was not allowed.
                if (runFlag == true)
                {
                    // The start tick is taken before the dip switch read, so the switch handling
                    // counts in the cycle time that tmrRefresh uses to set its interval.
                    startLoopTime = gIO.GetTicks();
                    gIO.updateFinished = false;
                    if (hasDipSW == true)
                    {
                        step = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref bChange);
                        step = 1;
                        if (uiCtrl.ID.Substring(0, 1) == "Z" || uiCtrl.ID.Substring(0, 2) == "LC")
                        {
                            step = 4;
                            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
                            if (enableSoftwareConfig != preSoftwareFlag)
                            {
                                bChange = true;
                                preSoftwareFlag = enableSoftwareConfig;
                            }
                            hardwareConfig = !enableSoftwareConfig;
                        }
                        //  Auto set format by Dipsiwtch
                        if (hardwareConfig == true)
                        {
                            gIO.FF = (byte)hardwareFormat;
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;
                            }
                            else
                            {
                                if ((gIO.FF & 0x03) == 0x00)
                                {
                                    this.cboDataFormat.SelectedIndex = 1;
                                }
                                else
                                {
                                    this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        else if (bChange)
                        {
                            step = 2;
                            ioConfig.GetConfig(ref gIO, ref ttData, ref ffData);
                            step = 3;
                            gIO.TT = ttData;
                            gIO.FF = ffData;
                            if (gIO.useProtocol < 1)
                            {
                                this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;
                            }
                            else
                            {
                                if ((gIO.FF & 0x03) == 0x00)
                                {
                                    this.cboDataFormat.SelectedIndex = 1;
                                }
                                else
                                {
                                    this.cboDataFormat.SelectedIndex = 0;
                                }
                            }
                        }
                        if (uiCtrl.AICh > 0)
                        {
                            step = 4;
                            if (hardwareConfig == true)
                            {
                                cboDataFormat.Enabled = false;
                            }
                            else
                            {
                                cboDataFormat.Enabled = true;
                            }
                            ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, bChange);
                            step = 5;
                        }
                    }
                    // The AI update runs for every model, since every ConfigID branch creates ai.
                    step = 3;
                    ai.UpdateAI();
                    // hasWDT is true only for 7013P/7013PD, the one branch that creates wdt,
                    // doAlarm and aiAlarm, so these calls never meet a missing control.
                    if (hasWDT == true)
                    {
                        wdt.UpdateWDT();
                        //  Updatealarm 
                        doAlarm.UpdateAlarmDO();
                        // Type codes are refreshed for each AI channel the module reports.
                        for (short i = 0; i < gIO.module.aiCh; i++)
                        {
                            aiAlarm.UpdateUseTypeCode(i);
                        }
                    }
                    if (hasDI == true)
                    {
                        short dInput1 = 0, dInput2 = 0, dInput3 = 0;
                        di.UpdateAlarmDIO(ref dInput1, ref dInput2, ref dInput3);
                        if (hasCnt == true)
                        {
                            diCnt.UpdateCnt();
                        }
                    }

                    // The 5 ms pause counts in oneLoopTime, so the refresh interval is always at
                    // least 105 ms after a successful cycle.
                    System.Threading.Thread.Sleep(5);
                    gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                    gIO.updateFinished = true;
                }
                else
                {
                    gIO.updateFinished = true;
                }
            }
            catch (Exception e)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                gIO.updateFinished = true;
            }
            // Cleared again when the form closes.
            gIO.hasFinishFirstUpdate = true;
            // 回傳 milliseconds
            return (uint)(gIO.GetTicks() - startLoopTime);
        }



        /// <summary>
        /// Copies the configuration in io onto the combos. Remote setups choose the format mapping
        /// from wantSetProtocol and local ones from useProtocol. Type codes are matched only when
        /// channels do not have their own codes.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            bool bFind = false;
            gIO = io;
            //  Format
            int format = 0;
            if (gIO.isRemote == true)
            {
                format = gIO.wantSetProtocol;
            }
            else
            {
                format = gIO.useProtocol;
            }
            // Protocol 0 selects the index equal to FF bits 0–1, so FF 0x03 gives index 3. Other
            // protocols use the two-item list: FF 0x80 has bits 0–1 equal to 00 and gives index 1,
            // and any other low bits give index 0.
            if (format < 1)
            {
                this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;
            }
            else
            {
                if ((gIO.FF & 0x03) == 0x00)
                {
                    this.cboDataFormat.SelectedIndex = 1;
                }
                else
                {
                    this.cboDataFormat.SelectedIndex = 0;
                }
            }
            // Bit 7 chooses the filter index: FF 0x80 gives 1 ("50Hz") and FF 0x02 gives 0
            // ("60Hz").
            this.cboInputFilter.SelectedIndex = (gIO.FF & 0x80) >> 7;
            //  Type Code
            if (gIO.hasChannelTypeCode == false)
            {
                // The loop does not stop at a match, so if several labels decode to TT the last
                // one stays selected.
                for (int i = 0; i < cboTypeCode.Items.Count; i++)
                {
                    string code = (string)cboTypeCode.Items[i];
                    if (System.Convert.ToByte(code.Substring(1, 2), 16) == gIO.TT)
                    {
                        gIO.useAITypeCode[0] = gIO.TT;
                        cboTypeCode.SelectedIndex = i;
                        bFind = true;
                    }
                }
                // If no label matches TT, the selection is left as it was and the user is told the
                // module lacks that type.
                if (!bFind)
                {
                    System.Windows.Forms.MessageBox.Show(uiCtrl.ID + "has not type " + String.Format("{0:X2}h", gIO.TT), "Error");
                }
            }
        }

		/// <summary>
		/// Handles configuration events from EventCenter, but only after activation. Grades 0 and 4
		/// go to the log and status bar, and grade 0 also refreshes the summary. Grades 1, 3, 5, 7,
		/// 8 and 20 show a message box and log. Grade 2 logs, shows the communication message,
		/// stops polling and closes the form. Other grades are ignored.
		/// </summary>
		public void OnConfigEvent(int grade,string title, string message)
		{
            if (activated == true)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Out-of-range and host WDT timeout titles are left out of the log but
                        // still shown in the status bar.
                        if (title.IndexOf("Analog Input Under Range") < 0 &&
                            title.IndexOf("Analog Input Exceed Range") < 0 &&
                            title.IndexOf("Host WDT Timeout") < 0)
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0)
                        {
                            summary.UpdateSummarize();
                        }
                        statusBar.Text = title + "==>" + message;
                        // Pumps messages so the status text repaints while a long operation is
                        // still running.
                        System.Windows.Forms.Application.DoEvents();
                        break;
                    case 1:
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo,message);
                        // runFlag is cleared before Close so no new polling cycle starts while the
                        // form shuts down.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo,title);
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
                    case 20:
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    default:
                        break;
                }
            }
		}

        /// <summary>
        /// Writes the configuration to the module. Var.waitFlag is raised for the whole operation,
        /// which makes tmrRefresh skip polling, and finally always lowers it. Nothing happens
        /// unless Var.waitReady() returns true.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte TT = 0;	//range setting
            short rv = 0;
            
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady() == true)
                {
                    // Remote setups hand the write to the comment control instead of the module
                    // config path.
                    if (gIO.isRemote == true)
                    {
                        iniCtrl.ToRemote();
                    }
                    else
                    {
                        // The sample rate is written and read back only for IDs starting with
                        // "7013", firmware of at least 45321 and protocol 0. The ID must have at
                        // least four characters for the Substring call.
                        if ((uiCtrl.ID.Substring(0, 4) == "7013") &&
                            (uiCtrl.Firmware >= 45321) &&
                            (gIO.useProtocol == 0))
                        {
                            SetSampleConfig((byte)cboSample.SelectedIndex);
                            GetSampleConfig();
                        }

                        // With per-channel type codes, TT stays 0 when passed to
                        // UpdateModuleConfig; otherwise it is parsed from the selected label, so
                        // "[21] ..." gives 0x21.
                        if (gIO.hasChannelTypeCode == false)
                        {
                            string tytext = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                            TT = System.Convert.ToByte(tytext.Substring(1, 2), 16);
                            gIO.useAITypeCode[0] = TT;
                        }
                        rv = ioConfig.UpdateModuleConfig(ref gIO,TT);
                        // A nonzero result closes the form with polling stopped. Zero reloads the
                        // combos from gIO so they show what the module now holds.
                        if (rv != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            LoadConfig(gIO);
                        }
                    }
                }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Reads the sample rate index from the module and selects it, so 0 shows "10Hz" and 1
        /// shows "1Hz". The combo changes only when the protocol call returns 0, and that return
        /// code is passed back.
        /// </summary>
        public short GetSampleConfig()
        {
            short rv = 0;
            byte sampleIndex = 0;

            CmdDebug objCmd = new CmdDebug("GetSampleConfig");
            rv = AIProtocol.GetSampleConfig_AI(gIO, ref objCmd, ref sampleIndex);
            if (rv == 0)
            {
                cboSample.SelectedIndex = sampleIndex;
            }
            return rv;
        }
        /// <summary>
        /// Sends the sample rate index to the module and returns the protocol result without
        /// changing the UI.
        /// </summary>
        public short SetSampleConfig(byte sampleIndex)
        {
            short rv = 0;

            CmdDebug objCmd = new CmdDebug("SetSampleConfig");
            rv = AIProtocol.SetSampleConfig_AI(gIO, ref objCmd, sampleIndex);

            return rv;
        }

        /// <summary>
        /// Fills the About list with assembly names and versions. The LED line is added only for
        /// IDs containing "D", and the comment control line only in remote mode, since only those
        /// setups create led and iniCtrl.
        /// </summary>
        private void LoadVer()
        {
                this.lstAbout.Items.Add(assemName + ".dll Version :"+ assemVer);
                this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
                this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
                this.lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);

                this.lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
                this.lstAbout.Items.Add(ai.assemName + ".dll Version :" + ai.assemVer);
                if (uiCtrl.ID.IndexOf("D") >= 0)
                {
                    this.lstAbout.Items.Add(led.assemName + ".dll Version :" + led.assemVer);
                }
                if (gIO.isRemote)
                {
                    lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName);
                }
        }

        /// <summary>
        /// Rereads the whole configuration into the form. The module config comes first through
        /// ioConfig into useTT and useFF, then the combos and each model-specific control that
        /// exists. The null checks are needed because ConfigID creates temper, aiAlarm, doAlarm and
        /// wdt only for some models.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            //  Mudlue控件
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig(gIO);
            //  OFFline Setting Refesh
            ai.updateRefresh();
            if (this.temper != null)
            {
                temper.updateRefresh();
            }
            if (this.aiAlarm != null)
            {
                this.aiAlarm.GetAlarmConfig();
            }
            if (doAlarm != null)
            {
                this.doAlarm.GetPowerOnSafeConfig();
            }
            if (this.wdt != null)
            {
                this.wdt.GetWDTConfig();
            }
            // A nonzero DI channel count assumes diCnt exists, which only the 7013P/7013PD branch
            // creates.
            if (uiCtrl.DICh > 0)
            {
                this.diCnt.CheckDICntBytes(0);
            }
            // The sample rate controls are enabled and refreshed from the module only when the
            // module reports a sample rate setting.
            if (gIO.hasAISampleRate == true)
            {
                this.cboSample.Enabled = true;
                this.lbSample.Enabled = true;
                GetSampleConfig();
            }
            else
            {
                this.cboSample.Enabled = false;
                this.lbSample.Enabled = false;
            }
            summary.UpdateSummarize(); 
        }

        /// <summary>
        /// Saves the offline command list as an .ini file named from the IO parameters, but only
        /// for protocol 0. The layout is a "[SYSTEM]" header, then "[COMMENTS]" with each comment
        /// line, then "TOTAL=" with the command count in hex, then title=command pairs. Twelve
        /// commands give "TOTAL=C".
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log dataLog = new Log(path, fileName);
                dataLog.OpenOverwrite("[SYSTEM]");
                List<string> lstStr = new List<string>();
                lstStr.Add("[COMMENTS]");
                foreach (string msg in OffLineIO.INIComment)
                {
                    lstStr.Add(msg);
                }
                lstStr.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
                int index = 0;
                // Titles are paired with commands by position, so offlineTitleList must have at
                // least as many entries as offlineCmdList.
                foreach (string cmd in gIO.offlineCmdList)
                {
                    lstStr.Add(String.Format("{0}={1}", gIO.offlineTitleList[index], cmd));
                    index++;
                }
                dataLog.Overwrite(lstStr);
            }
        }

        //  Utility
        public void OnUpdateMessage(string msg)
        {
            // Shows msg in the status bar.
            this.statusBar.Text = msg;
        }

        #endregion 

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_RTD));
            this.btnExit = new System.Windows.Forms.Button();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.lbFilter = new System.Windows.Forms.Label();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.tabAIRTD = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.cboSample = new System.Windows.Forms.ComboBox();
            this.lbSample = new System.Windows.Forms.Label();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAiCalibrate = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAIRTD.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(2, 382);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 55;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(10, 165);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(114, 16);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(145, 160);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(769, 344);
            this.tbEvent.Text = "Commands Log";
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Location = new System.Drawing.Point(145, 185);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 72;
            this.cboInputFilter.SelectedIndexChanged += new System.EventHandler(this.cboInputFilter_SelectedIndexChanged);
            // 
            // tbAI
            // 
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(769, 344);
            this.tbAI.Text = "AI";
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(10, 190);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(91, 16);
            this.lbFilter.Text = "60/50 Hz";
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(10, 141);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(114, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // tabAIRTD
            // 
            this.tabAIRTD.Controls.Add(this.tbConfiguration);
            this.tabAIRTD.Controls.Add(this.tbAI);
            this.tabAIRTD.Controls.Add(this.tbWDT);
            this.tabAIRTD.Controls.Add(this.tbEvent);
            this.tabAIRTD.Controls.Add(this.tbSummary);
            this.tabAIRTD.Controls.Add(this.tbAiCalibrate);
            this.tabAIRTD.Controls.Add(this.tbAbout);
            this.tabAIRTD.Location = new System.Drawing.Point(7, 3);
            this.tabAIRTD.Name = "tabAIRTD";
            this.tabAIRTD.SelectedIndex = 0;
            this.tabAIRTD.Size = new System.Drawing.Size(835, 373);
            this.tabAIRTD.TabIndex = 56;
            this.tabAIRTD.SelectedIndexChanged += new System.EventHandler(this.tabAIRTD_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.cboSample);
            this.tbConfiguration.Controls.Add(this.lbSample);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(827, 344);
            this.tbConfiguration.Text = "Configuration";
            // 
            // cboSample
            // 
            this.cboSample.Items.Add("10Hz");
            this.cboSample.Items.Add("1Hz");
            this.cboSample.Location = new System.Drawing.Point(145, 211);
            this.cboSample.Name = "cboSample";
            this.cboSample.Size = new System.Drawing.Size(124, 23);
            this.cboSample.TabIndex = 103;
            this.cboSample.Visible = false;
            this.cboSample.SelectedIndexChanged += new System.EventHandler(this.cboSample_SelectedIndexChanged);
            // 
            // lbSample
            // 
            this.lbSample.Location = new System.Drawing.Point(10, 214);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new System.Drawing.Size(112, 16);
            this.lbSample.Text = "Sample Rate";
            this.lbSample.Visible = false;
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(145, 136);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 69;
            this.cboTypeCode.SelectedIndexChanged += new System.EventHandler(this.cboTypeCode_SelectedIndexChanged);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(455, 295);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(267, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(769, 344);
            this.tbWDT.Text = "WDT";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(769, 344);
            this.tbSummary.Text = "Summary";
            // 
            // tbAiCalibrate
            // 
            this.tbAiCalibrate.Location = new System.Drawing.Point(4, 25);
            this.tbAiCalibrate.Name = "tbAiCalibrate";
            this.tbAiCalibrate.Size = new System.Drawing.Size(769, 344);
            this.tbAiCalibrate.Text = "AI Calibratation";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(769, 344);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(655, 322);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 412);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(845, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // UI_RTD
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(845, 436);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAIRTD);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_RTD";
            this.Text = "frmRTD";
            this.Load += new System.EventHandler(this.UI_RTD_Load);
            this.Activated += new System.EventHandler(this.frmRTD_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRTD_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_RTD_MouseMove);
            this.tabAIRTD.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        #region Event Handler
        /***** Coordinater *****/

        private void UI_RTD_Load(object sender, System.EventArgs e)
        {
            // The About tab is taken out when the form loads, so LoadVer's list is never visible.
            tabAIRTD.Controls.Remove(this.tbAbout);
            try
            {
                tabAIRTD.SelectedIndex = 0;
                if (!gIO.module.ru87K)
                {
                    // In remote mode the setting button moves off the configuration tab to the
                    // form bottom, beside Exit, and the comment control goes to its right.
                    // Otherwise the button is placed 30 pixels inside the tab's lower right
                    // corner.
                    if (gIO.isRemote)
                    {
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new System.Drawing.Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new System.Drawing.Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                    {
                        btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                }
                else
                {
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                // Same lock as in ConfigID; repeated here after the button may have been moved to
                // the form.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnSetting.Enabled = false;
                }
                //  Location
                this.btnSetting.Height = this.btnExit.Height;
                // The form is sized to fit down to the Exit button and status bar, and across the
                // configuration tab, with fixed margins.
                this.Height = (this.btnExit.Top + this.btnExit.Height) + this.statusBar.Height + 35;
                this.Width = (this.tbConfiguration.Left + this.tbConfiguration.Width) + 25;
                //Get UI Text First
                uiCtrl.GetUIText();
                //Save Language file First
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                //Check or Load Language
                uiCtrl.LoadUIText();

                //  UI related
                UIRefresh();
                // The title shows the ID and the firmware as four hex digits, with "[Offline
                // Configuration]" added for remote setups and replacing the firmware for local
                // offline ones.
                if (gIO.isRemote)
                {
                    this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                else if (gIO.isOffline && !gIO.isRemote)
                {
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                }
                else
                {
                    this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
                }
            }
            catch (Exception e1)
            {
                EventCenter.Raise(e1.Message, "Exception at FormLoad");
            }
            // Periodic polling starts only in doModel mode, first at 2000 ms. tmrRefresh_Tick then
            // sets the interval from the measured cycle time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Turns the chosen format into FF bits 0–1. With a nonzero protocol, index 0 means format
        /// 2 and index 1 means format 0; with protocol 0 the index is the format. Both branches
        /// produce bits equal to the format value, so format 2 sets bit 0 = 0 and bit 1 = 1. Remote
        /// setups check wantSetProtocol and local ones check useProtocol.
        /// </summary>
        private void cboDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (frmActivated && activated)
            {
                byte dataFormat = 0;
                if (gIO.isRemote)
                {
                    if (gIO.wantSetProtocol > 0)
                    {
                        switch (cboDataFormat.SelectedIndex)
                        {
                            case 0: dataFormat = 2; break;
                            case 1: dataFormat = 0; break;
                        }
                    }
                    else
                    {
                        dataFormat = (byte)cboDataFormat.SelectedIndex;
                    }
                    switch (dataFormat)
                    {
                        case 0: //Type Code 
                        case 1: //Engineering
                            ioConfig.SetFFBit(0, dataFormat);
                            ioConfig.SetFFBit(1, (byte)0);
                            break;
                        case 2: //用户自定义  Reserved
                            ioConfig.SetFFBit(0, (byte)0);
                            ioConfig.SetFFBit(1, (byte)1);
                            break;
                        case 3: //用户自定义  Reserved
                            ioConfig.SetFFBit(0, (byte)1);
                            ioConfig.SetFFBit(1, (byte)1);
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
                    {
                        dataFormat = (byte)cboDataFormat.SelectedIndex;
                    }
                    switch (dataFormat)
                    {
                        case 0: //Type Code 
                        case 1: //Engineering
                            ioConfig.SetFFBit(0, dataFormat);
                            ioConfig.SetFFBit(1, (byte)0);
                            break;
                        case 2: //用户自定义  Reserved
                            ioConfig.SetFFBit(0, (byte)0);
                            ioConfig.SetFFBit(1, (byte)1);
                            break;
                        case 3: //用户自定义  Reserved
                            ioConfig.SetFFBit(0, (byte)1);
                            ioConfig.SetFFBit(1, (byte)1);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the filter index into FF bit 7: index 1 ("50Hz") sets it and index 0 clears it.
        /// </summary>
        private void cboInputFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (frmActivated && activated)
            {
                byte b60Hz = (byte)(this.cboInputFilter.SelectedIndex);
                ioConfig.SetFFBit(7, b60Hz);
            }
        }

        /// <summary>
        /// Acts only in remote mode, where the type code is patched into the stored MODULE_CONFIG
        /// command. Eight characters are taken after the first two, and their third and fourth are
        /// replaced by TT as two hex digits, so "01230600" with TT 0x20 becomes "01200600". Nothing
        /// changes when no such command is found (desiredChannel stays -1).
        /// </summary>
        private void cboTypeCode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int desiredChannel = -1;
            string tempCmd = string.Empty, retStr = string.Empty;
            if (gIO.isRemote)
            {
                byte TT = 0;
                string tytext = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
                TT = System.Convert.ToByte(tytext.Substring(1, 2), 16);
                string cmd = gIO.GetCmd("MODULE_CONFIG", ref desiredChannel);
                if (desiredChannel != -1)
                {
                    string cmd4bytes = cmd.Substring(2, 8);
                    cmd4bytes = cmd4bytes.Substring(0, 2) + TT.ToString("X2") + cmd4bytes.Substring(4, 4);
                    gIO.SetCmd(ref desiredChannel, "25", "MODULE_CONFIG", cmd4bytes, ref retStr);
                    gIO.TT = TT;
                    gIO.useAITypeCode[0] = TT;
                }
            }
        }

        /// <summary>
        /// In remote mode, for IDs containing "7013", firmware of at least 45321 and protocol 0, a
        /// new sample rate is written at once and read back. Other setups write it through
        /// btnSetting_Click.
        /// </summary>
        private void cboSample_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (gIO.isRemote &&
                (uiCtrl.ID.IndexOf("7013") >= 0) &&
                (uiCtrl.Firmware >= 45321) &&
                (gIO.useProtocol == 0))
            {
                SetSampleConfig((byte)cboSample.SelectedIndex);
                GetSampleConfig();
            }
        }

        /// <summary>
        /// Brings the form to the front, restoring it if it is minimized or maximized. gotFocus
        /// becomes true on the fifth or later call, after a mouse move, or after a tab change, and
        /// clearing Var.ui_activated makes a tab change count only once.
        /// </summary>
        public void UI_Activated()
        {
            if (WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }


        /// <summary>
        /// Activation enables the flags that gate events and polling, and runs one polling cycle at
        /// once instead of waiting for tmrRefresh.
        /// </summary>
        private void frmRTD_Activated(object sender, System.EventArgs e)
        {
            if (!timerActived)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;

                RunMonitor();
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // runFlag is cleared before Close so the closing handler finds no new cycle being
            // started.
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Static, so the tick count is shared by every instance of this form.
        /// </summary>
        private static int waitTicks = 0;
        /// <summary>
        /// Polls during shutdown until no cycle is running. Then it marks the form shut down,
        /// removes the EventCenter handlers added in the constructor, and stops itself. Removing a
        /// new delegate works because delegates built on the same instance and method compare
        /// equal.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if (this.gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops polling and begins a shutdown that waits for any running cycle to finish. On
        /// Windows, timer1 checks every 10 ms. The close itself is not cancelled.
        /// </summary>
        private void frmRTD_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.runFlag = false;
            tmrRefresh.Enabled = false;

            gIO.hasFinishFirstUpdate = false;
            if (Utility.OSPlatform == EnumOS.Windows)
            {
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                // Elsewhere there is a single check after 200 ms. If the cycle has not finished by
                // then, timer1 finishes the shutdown when it ends.
                System.Threading.Thread.Sleep(200);
                // This path does not clear runFlag again or stop timer1, since runFlag was cleared
                // above and timer1 has not been started on this path.
                waitTicks++;
                if (this.gIO.updateFinished == true)
                {
                    gIO.quit = true;
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                    }
                }
                else
                    timer1.Enabled = true;
            }
        }

        //  請裝置詳細資料
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the summary tab from current module data.
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            // Saves the module summary through gIO.
            gIO.SaveIOSummary();
        }

        private void UI_RTD_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }
        #endregion 

        private void tabAIRTD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab change counts as user activity for the next UI_Activated call.
            Var.ui_activated = true;
        }

        /// <summary>
        /// Periodic polling step. It is skipped while a configuration write holds Var.waitFlag, and
        /// no cycle runs when gIO.stopUpdate is set. After a cycle, the next interval becomes the
        /// last cycle time plus 100 ms, so a 40 ms cycle gives 140 ms.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared on every tick outside a configuration write, even when
                // gIO.stopUpdate stops the cycle.
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
    }
}
