/*
 * Monitors and configures a single-channel measuring module through the shared CIO object, using
 * the AIProtocol and DIOProtocol helpers for every device read and write. The constructor builds
 * the child controls (configuration, DIP switch, WDT, event log, summary) through ConfigID. Load
 * lays out the form and calls UIRefresh, which reads every setting back into the controls. The
 * first Activated event enables polling and runs one RunMonitor pass, and tmrRefresh repeats it,
 * resizing its interval from the last pass time. Each write button sets Var.waitFlag so polling
 * skips while it runs, then re-reads what it wrote. Closing ends polling and detaches the
 * EventCenter handlers, either at once or later through timer1 once gIO.updateFinished is true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Reflection;

namespace LANNOTRA
{
    public partial class frmiSN301 : Form
    {
        /// <summary>
        /// Shared device context; it is handed to every child control and every protocol call, so
        /// its flags (isOffline, quit, updateFinished, stopUpdate) coordinate them all.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Set true by UI_Activated once it has run five times, after a mouse move, or when
        /// Var.ui_activated was set.
        /// </summary>
        public Boolean gotFocus = false;
        /// <summary>
        /// Counts UI_Activated calls; gotFocus is raised when it reaches 5.
        /// </summary>
        Int32 updateCount = 0;
        /// <summary>
        /// Set by any mouse move over the form and never reset here, so once true every later
        /// UI_Activated call sets gotFocus.
        /// </summary>
        Boolean keyPressed = false;
        public Boolean updateFinished = true;
        /// <summary>
        /// Tick count taken at the start of a RunMonitor pass; it is not updated when polling is
        /// off, so RunMonitor's return value then measures from the last pass that ran.
        /// </summary>
        Double startLoopTime = 0;
        /// <summary>
        /// Becomes true only after the EventCenter handlers are detached, in Closing or in
        /// timer1_Tick.
        /// </summary>
        public Boolean canShutdown = false;		
        /// <summary>
        /// useTT and useFF are filled by ioConfig.GetConfig during UIRefresh.
        /// </summary>
        Byte useTT = 0;
        Byte useFF = 0;
		//DCON Module
        Boolean multiTypeCode = false;
        /// <summary>
        /// Always true here, so every polling pass reads the DIP switches first.
        /// </summary>
        Boolean hasDipSW = true;
        /// <summary>
        /// Filled by dipSW.UpdateDipSwich; only entries 0 to 3 are read, to label the four switch
        /// positions.
        /// </summary>
        Byte[] dipArray = new Byte[16];
        Int32 hardwareAddress = 0;
        /// <summary>
        /// Set from the DIP switch read; when true, btnSetting is disabled and ioConfig switches to
        /// its hardware-configuration display.
        /// </summary>
        Boolean hardwareConfig = false;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        Boolean enableSoftwareConfig = false;
        Boolean preSoftwareFlag = false;

        /// <summary>
        /// Low two bits of gIO.FF, set by LoadConfig and passed as the format argument to
        /// AIProtocol.ReadAI.
        /// </summary>
        int useDataFormat = 0;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Guards frmiSN301_Activated so the start-up work runs on the first activation only.
        /// </summary>
        Boolean frmActivated = false;
        /// <summary>
        /// Gates OnConfigEvent, OnExceptionMessage and the DO checkbox handler; GetAlarmDIOStatus
        /// clears it while it sets the checkbox, so that programmatic change sends nothing to the
        /// module.
        /// </summary>
        Boolean activated = false;
        /// <summary>
        /// Polling switch: RunMonitor does nothing while it is false and RunModel's loop ends;
        /// Exit, Closing, timer1 and a terminal config event clear it.
        /// </summary>
        Boolean runFlag = false;
        Boolean OfflineFlag = false;
        Boolean supportParity = false;
        Boolean supportDelay = false;
        Boolean supportModbusEngineer = false;
        /// <summary>
        /// Four labels placed beside the DIP switch positions; each polling pass fills them with
        /// the meaning of the matching switch.
        /// </summary>
        Label[] lbBit = new Label[4];
        Boolean supportModuleTypeCode = false;
        public Int16[] alarmMode = new Int16[4];
        /// <summary>
        /// True when the module reports a non-zero alarm mode; GetAlarmConfig then disables
        /// panelDO, which also blocks manual DO writes.
        /// </summary>
        public Boolean hasAlarm = false;
        private Boolean hasWDT = false;
        /// <summary>
        /// DO value remembered while offline; cKDO_CheckStateChanged writes it and
        /// GetAlarmDIOStatus reads it back in place of a device read.
        /// </summary>
        private UInt32 OffLineDO = 0;
        /// <summary>
        /// Per-channel DO bits; the power-on and safe buttons reallocate it to uiCtrl.DOCh entries,
        /// and the checkbox handler packs it into the value it sends.
        /// </summary>
        private byte[] doBit = new byte[4];
        /// <summary>
        /// powerONValue and safeValue hold the packed masks last written or read by
        /// SetPowerOnSafeValue and GetPowerOnSafeConfig.
        /// </summary>
        private UInt16 powerONValue = 0;
        private UInt16 safeValue = 0;
        /// <summary>
        /// Per-channel bits for the power-on and safe values; filled from the checkbox by the
        /// buttons and from the module by GetPowerOnSafeConfig.
        /// </summary>
        public byte[] powerOnBit = new byte[4];
        public byte[] safeBit = new byte[4];
        ConfigCtrl ioConfig;
        dipSwCtrl dipSW;
        iniComment iniCtrl;
        WDTCtrl wdt;
        FormUICtrl uiCtrl;
        eventLog evLog;
        SummaryCtrl summary;

        /// <summary>
        /// Captures the assembly name and version, stores the IO object with its offline flag,
        /// subscribes to EventCenter, then builds the tab contents; an exception in that build is
        /// reported through EventCenter.Raise and the form is still constructed.
        /// </summary>
        public frmiSN301(CIO io, Boolean ifOffline)
        {
            Assembly curAssem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = curAssem.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();

            // isOffline is set on the shared object before ConfigID runs, because ConfigID and the
            // WDT control test gIO.isOffline.
            gIO = io; gIO.isOffline = ifOffline;
            // uiCtrl is created before InitializeComponent, so it exists before any control event
            // can fire.
            uiCtrl = new FormUICtrl(gIO, this); canShutdown = false; activated = false;
            InitializeComponent(); 
            // Protocol-change subscription only when io.needShow; shutdown removes it
            // unconditionally, and removing a delegate that was never added is a no-op in C#.
            if (io.needShow)
            {
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
            // The config and exception handlers are added under the same gIO.doModel test that
            // shutdown uses to remove them.
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            try
            {
                OfflineFlag = ifOffline;
                ConfigID();                
                // The event log and summary controls are sized to their tab pages and added as
                // their only content.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Subscribed in the constructor when io.needShow and detached on shutdown; its body
        /// changes nothing for either value of gIO.isRemote.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
            }
        }

        /// <summary>
        /// Builds the Configuration tab: DIP switch control, its four bit labels and the
        /// ConfigCtrl; adds the WDT control or removes the DO and WDT tabs by hardware version; and
        /// swaps the DIP switch for an iniComment control on remote or slotted modules.
        /// </summary>
        private void ConfigID()
        {
            int idx = 0;
            try
            {
                // Places btnSetting 30 pixels in from the tab page's right and bottom edges; Load
                // recomputes the same position after layout.
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);

                // The capability flags set below are passed to ConfigCtrl when it is created
                // further down.
                hasWDT = true;

                supportModuleTypeCode = false;

                //MODULE Address Base Label
                lbBase.Text = "Base =  96 (0x60)";

                multiTypeCode = false;

                supportDelay = true;

                //check if has parity
                supportParity = true; 

                //check if support modbus engineer
                supportModbusEngineer = true;
                
                // The DIP switch control is created first because the bit labels below take their
                // positions from it.
                dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, 4, Color.Black, true);
                tbConfiguration.Controls.Add(dipSW);
                // Right-aligns the switch control with btnSetting's right edge.
                dipSW.Left = btnSetting.Left + btnSetting.Width - dipSW.Width;
                // lbBase is moved just left of the switch control, 5 pixels away.
                lbBase.Location = new Point(dipSW.Left - lbBase.Width - 5, dipSW.Height - dipSW.Top - lbBase.Height);

                //Create Bit Info
                for (idx = 0; idx < 4; idx++)
                {
                    // Each label takes lbBase's size and left edge and the y returned by
                    // dipSW.SwitchLocation(idx), so label idx sits beside switch idx; the polling
                    // pass fills them in reverse, lbBit[3] from dipArray[0].
                    lbBit[idx] = new Label();
                    lbBit[idx].Size = lbBase.Size;
                    tbConfiguration.Controls.Add(lbBit[idx]);
                    lbBit[idx].Location = new Point(lbBase.Left, dipSW.SwitchLocation(idx));
                }
                
                // Uses the supportParity, supportDelay, supportModbusEngineer and
                // supportModuleTypeCode values set just above.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);

                tabAI.TabPages[0].Controls.Add(ioConfig);
                // Same test UIRefresh uses before reading the sensor orientation. RunMonitor calls
                // wdt.UpdateWDT only when hVersion is at least 41222, which this wider test
                // covers, so wdt exists whenever that call runs.
                if (gIO.module.hVersion >= 41222 || gIO.module.configHVer >= 41222 || gIO.isOffline)
                {
                    wdt = new WDTCtrl(gIO,OfflineFlag);
                    tbWDT.Controls.Add(wdt);
                    // Reads the watchdog settings from the module as soon as the control exists.
                    wdt.GetWDTConfig();
                }
                else
                {
                    // Below this version neither the DO page nor the Host WDT page is shown.
                    removeTab(tbDO);
                    removeTab(tbWDT);
                }
                
                // For a remote module, or one in a slot (slotLocate of 0 or more), that is not
                // ru87K, the switch and its labels are hidden and an iniComment control is placed
                // above btnSetting, which is widened to match it.
                if ((gIO.isRemote || gIO.slotLocate >= 0) && !gIO.module.ru87K)
                {
                    lbBase.Visible = false;
                    lbBit[0].Visible = false;
                    lbBit[1].Visible = false;
                    lbBit[2].Visible = false;
                    lbBit[3].Visible = false;
                    dipSW.Visible = false;
                    iniCtrl = new iniComment(gIO);
                    tabAI.TabPages[0].Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left, btnSetting.Top - btnSetting.Height - 10);
                    btnSetting.Width = iniCtrl.Width;
                    btnSetting.Text = "Write Configurations to I/O Module";

                }
                else
                    btnSetting.Text = "Set";


            }
            catch (Exception e)
            {
                // Reports the failure and returns; whatever controls were created before the
                // exception stay on the page.
                EventCenter.Raise(e.Message, "ConfigID failed ");
            }
        }
        
        /// <summary>
        /// Removes the tab page whose Name matches tb's by walking tabAI.TabPages to find its
        /// index. If no page matches, idx ends equal to the page count and RemoveAt throws
        /// ArgumentOutOfRangeException, which ConfigID's catch reports.
        /// </summary>
        private void removeTab(TabPage tb)
        {
            int idx = 0;
            foreach (TabPage tbTemp in tabAI.TabPages)
            {
                if (tbTemp.Name == tb.Name)
                {
                    break;
                }

                idx++;
            }

            tabAI.TabPages.RemoveAt(idx);
        }
        /// <summary>
        /// Polling loop form of RunMonitor: repeats DIP switch, channel and alarm reads until
        /// this.runFlag is cleared, calling Application.DoEvents each pass so the close and exit
        /// events that clear the flag can be processed.
        /// </summary>
        private void RunModel()
        {
            // One text box, so the channel loop below expects gIO.module.aiCh to be at most 1.
            TextBox[] aiTxtBox = { txtLeakage0 };
            Int16 ret = 0;
            Int16 ret_id = 0;
            String[] sConfigMode = { "DCON", "Software Configure", "AA = 96 + Rotoary + 16", "INIT True" };
            String[] hConfigMode = { "Modbus RTU", "Hardware Configure", "AA =96 + Rotoary", "INIT False" };

            CmdDebug cmd = new CmdDebug("ReadAI");
            int[] ch_enable = new Int32[32];
            float[] ch_high = new float[32];
            float leakage = 0;
            Int16 statusAIChange = 0;
            // This local shadows the field; it only receives UpdateDipSwich's ref output, while
            // the loop condition reads this.runFlag.
            Boolean runFlag = false;

            while (this.runFlag)
            {
                try
                {
                    if (hasDipSW)
                    {
                        // ret_id marks progress for the exception message: 0 means the failure
                        // came from the DIP switch read, 1 means it came later.
                        ret_id = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref runFlag);
                        ret_id = 1;
                        ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                        btnSetting.Enabled = !hardwareConfig;

                        //Display dip SW config type as label text
                        if (uiCtrl.ID.IndexOf("iSN") < 0)
                        {
                        }
                        else
                        {
                            if (dipArray[0] == 1)
                                lbBit[3].Text = sConfigMode[3];
                            else
                                lbBit[3].Text = hConfigMode[3];

                            if (dipArray[1] == 1)
                                lbBit[2].Text = sConfigMode[2];
                            else
                                lbBit[2].Text = hConfigMode[2];

                            if (dipArray[2] == 1)
                                lbBit[1].Text = sConfigMode[1];
                            else
                                lbBit[1].Text = hConfigMode[1];

                            if (dipArray[3] == 1)
                                lbBit[0].Text = sConfigMode[0];
                            else
                                lbBit[0].Text = hConfigMode[0];
                        }
                    }
                    
                    for (Int16 ch = 0; ch < gIO.module.aiCh; ch++)
                    {
                        ret = AIProtocol.ReadAI(gIO, ref cmd, ch, (Int16)useDataFormat, 0, ref leakage, ref statusAIChange);

                        if (ret == (short)ErrorCode.NoError)
                        {
                            // In ASCII mode the float reading is shown; with other protocols the
                            // Int16 output of the same call is shown.
                            if (gIO.useProtocol == (short)Protocol.ASCII)
                                aiTxtBox[ch].Text = leakage.ToString();
                            else
                                aiTxtBox[ch].Text = statusAIChange.ToString();
                        }
                    }
                    GetAlarmON();
                    System.Threading.Thread.Sleep(5); Application.DoEvents();
                }
                catch (Exception e)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + ret_id.ToString() + "  " + e.Message;
                }
            }
        }
        
        /// <summary>
        /// Runs one polling pass and returns the ticks elapsed since startLoopTime. While a pass
        /// runs, gIO.updateFinished is false; Closing and timer1 wait for it to turn true before
        /// detaching handlers. The pass time is stored in gIO.oneLoopTime, which tmrRefresh uses to
        /// set its next interval.
        /// </summary>
        public UInt32 RunMonitor()
        {
            TextBox[] aiTxtBox = { txtLeakage0 };
            Int16 ret = 0;
            Int16 ret_id = 0;
            String[] sConfigMode = { "DCON", "Software Configure", "AA = 96 + Rotoary + 16", "INIT True" };
            String[] hConfigMode = { "Modbus RTU", "Hardware Configure", "AA =96 + Rotoary", "INIT False" };

            CmdDebug cmd = new CmdDebug("ReadAI");
            int[] ch_enable = new Int32[32];
            float[] ch_high = new float[32];
            float leakage = 0;
            Int16 statusAIChange = 0;
            Boolean runFlag = false;

            if (this.runFlag)
            {
                
                try
                {
                    // Start time for both gIO.oneLoopTime and the return value.
                    startLoopTime = gIO.GetTicks();
                    // Cleared for the whole pass so shutdown code can tell that device I/O is in
                    // progress.
                    gIO.updateFinished = false;
                    if (hasDipSW)
                    {
                        ret_id = 0;
                        // The switch read decides hardwareConfig; when hardware configuration is
                        // set, the software-configuration button is disabled.
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref runFlag);
                        ret_id = 1;
                        ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                        btnSetting.Enabled = !hardwareConfig;

                        //Display dip SW config type as label text
                        if (uiCtrl.ID.IndexOf("iSN") < 0)
                        {
						}
						else
						{
							// Switch n fills label 3 - n. For example dipArray {1,0,0,0} gives
							// lbBit[3] "INIT True" and lbBit[0..2] the Modbus RTU, Hardware
							// Configure and "AA =96 + Rotoary" texts.
							if (dipArray[0] == 1)
								lbBit[3].Text = sConfigMode[3];
							else
								lbBit[3].Text = hConfigMode[3];

							if (dipArray[1] == 1)
								lbBit[2].Text = sConfigMode[2];
							else
								lbBit[2].Text = hConfigMode[2];

							if (dipArray[2] == 1)
								lbBit[1].Text = sConfigMode[1];
							else
								lbBit[1].Text = hConfigMode[1];

							if (dipArray[3] == 1)
								lbBit[0].Text = sConfigMode[0];
							else
								lbBit[0].Text = hConfigMode[0];
						}
                    }
                    
                    // aiTxtBox has one entry, so this loop expects gIO.module.aiCh to be at most
                    // 1; a failed read leaves the box unchanged.
                    for (Int16 ch = 0; ch < gIO.module.aiCh; ch++)
                    {
                        ret = AIProtocol.ReadAI(gIO, ref cmd, ch, (Int16)useDataFormat, 0, ref leakage, ref statusAIChange);

                        if (ret == (short)ErrorCode.NoError)
                        {
                            if (gIO.useProtocol == (short)Protocol.ASCII)
                            {//SysFormat: d_d_d_d    d:0~9
                                aiTxtBox[ch].Text = leakage.ToString();
                            }                         
                            else
                            {
                                aiTxtBox[ch].Text = statusAIChange.ToString();
                            }
                        }
                    }
                    // The alarm indicator lamps are repainted on every pass.
                    GetAlarmON();
                    // DO status and the watchdog display are refreshed only from this hardware
                    // version on; wdt was created in ConfigID under a wider test.
                    if (gIO.module.hVersion >= 41222)
                    {
                        GetAlarmDIOStatus();
                        wdt.UpdateWDT();
                    }

                    System.Threading.Thread.Sleep(10);
                }
                catch (Exception e)
                {
                    // ret_id never advances past 1, so every failure after the DIP switch read is
                    // reported as step 1.
                    statusBar.Text = "RunMonitor Exception at step  " + ret_id.ToString() + "  " + e.Message;
                }
                // Includes the 10 ms sleep above; tmrRefresh adds 100 to this value to get its
                // next interval.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
			else
			{
				// When polling is off, the pass is marked finished so that Closing or timer1 can
				// complete shutdown.
				gIO.updateFinished = true;
			}
            // Set after every call, whether or not a pass ran; Closing resets it to false.
            gIO.hasFinishFirstUpdate = true;
            return (UInt32)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Lays out the form for local, remote and ru87K modules, loads UI text, sets the title and
        /// fills every control from the module; when gIO.doModel is set, it also starts tmrRefresh.
        /// </summary>
        private void frmiSN301_Load(object sender, EventArgs e)
        {           
            tabAI.TabPages.Remove(tbAbout);
            // orign is captured from btnROI's designer position here, before UIRefresh calls
            // LoadROI, which places the ROI button relative to it.
            this.pBox.Size = new Size(420, 390);
            orign = this.btnROI.Location;
            try
            {
                if (!gIO.module.ru87K)
                {
                    if (gIO.isRemote)
                    {
                        // For a remote module that is not ru87K, btnSetting moves from the tab
                        // page to the form beside Exit, with an iniComment control to its right.
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        iniCtrl = new iniComment(gIO);
                        this.Controls.Add(iniCtrl);
                        iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                // btnSetting matches Exit's height in every layout.
                btnSetting.Height = btnExit.Height;

                // Form size is derived from the Exit button, status bar and configuration page,
                // with a 45-pixel margin.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 45;
                uiCtrl.GetUIText();
                // The English UI text is saved once per IO object (gIO.LangSaved), between reading
                // the UI text and loading it.
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at FormLoad");
            }
            string titlePrefix = string.Empty;
            if (gIO.useProtocol == (short)Protocol.Modbus_TCP)
                titlePrefix = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            // Firmware is shown as four hex digits, so a Firmware value of 258 appears as
            // "Firmware[0102]".
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = titlePrefix + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", Firmware) + "]";

            tabAI.SelectedIndex = 0;
            // Reads every setting into the controls before the first poll.
            UIRefresh();
            if (gIO.doModel)
            {
                // The first tick comes after 2000 ms; each RunMonitor pass then replaces the
                // interval.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Re-reads all module settings into the form in a fixed order: communication settings,
        /// data format, alarm, measurement, ROI, orientation (by version), then the summary.
        /// </summary>
        public void UIRefresh()
        {
            Byte TT = 0;
            Byte FF = 0;
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            // LoadConfig then derives the data format from gIO.FF.
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig(gIO);
            GetAlarmConfig();
            LoadMeasureConfig();
            LoadROI();
            // Same version-or-offline test that decides whether the WDT tab exists.
            if (gIO.module.hVersion >= 41222 || gIO.module.configHVer >= 41222 || gIO.isOffline)
            {
                LoadSensorDir();
            }
            summary.UpdateSummarize();
        }

        /// <summary>
        /// The orientation returned by the module is used directly as the combo index (0
        /// Horizontal, 1 Vertical); the combo is disabled, so it only displays the value.
        /// </summary>
        private void LoadSensorDir()
        {
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("");
            UInt16 orientation = 0;
            ret = DIOProtocol.GetOrientation(gIO, ref cmd, ref orientation);
            if (ret == (Int16)ErrorCode.NoError)
                this.cboOriental.SelectedIndex = orientation;
        }

        /// <summary>
        /// Shown only while activated; the source string is passed as the message text and msg as
        /// the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// Handles EventCenter config events by severity grade: logging, status-bar text, message
        /// boxes, or closing the form. Events that arrive while activated is false are dropped.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (this.activated)
            {
                switch (grade)
                {
                    case (int)ErrorLevel.noError:
                    case (int)ErrorLevel.showLog:
                        // These three titles are kept out of the event log but still reach the
                        // status bar below.
                        if (title.IndexOf("Analog Input Under Range") >= 0 ||
                            title.IndexOf("Analog Input Exceed Range") >= 0 ||
                            title.IndexOf("Host WDT Timeout") >= 0)
                        { 
                        }else {
                            evLog.OnMessage(title, message);
                        }
                        // The summary is refreshed only for noError events, not for showLog.
                        if (grade == (int)ErrorLevel.noError)
                            summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Lets the status bar repaint while the caller is still busy.
                        Application.DoEvents();
                        break;
                    case (int)ErrorLevel.showMessage://error&exit
                        MessageBox.Show(message, title); evLog.OnMessage(title, message);
                        break;
                    case (int)ErrorLevel.terminal://user cancel
                        evLog.OnMessage(title, message); MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // Stops polling and closes the form, which runs frmiSN301_Closing.
                        runFlag = false; this.Close();
                        break;
                    case (int)ErrorLevel.configError://config error

                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case (int)ErrorLevel.configChange://config status change
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ErrorLevel.initDetectUnfinished:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ErrorLevel.detectHardwareConfig:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    case (int)ErrorLevel.fastWarring:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Remote refresh events are accepted and ignored.
                    case (int)ErrorLevel.remoteRefresh:
                        break;
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Polling is stopped before Close so Closing can finish shutdown at once when no pass
            // is running.
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Static, so it is shared by every instance of this form; Closing and timer1 increment it.
        /// </summary>
        private static int waitTicks = 0;
        
        /// <summary>
        /// Writes the module configuration through ioConfig while polling is held off. On failure
        /// the form closes; on success the data format is reloaded. Var.waitFlag is cleared on
        /// every path.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Byte pdoConfig = 0;
            Int16 ret = 0;
            
                pdoConfig = 0x40;
            
            // While Var.waitFlag is set, tmrRefresh skips its polling pass, so no poll interleaves
            // with the write.
            Var.waitFlag = true;            
            if (Var.waitReady())
            {
                try
                {
                    ret = ioConfig.UpdateModuleConfig(ref gIO, pdoConfig);
                    // A failed configuration write clears the wait flag and polling and then
                    // closes the form.
                    if (ret != (short)ErrorCode.NoError)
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
                catch (Exception err)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(err.Message, "Show type code error");
                }
                
            }
            // Cleared again after every path, including when Var.waitReady returns false.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Replaces gIO with io and sets useDataFormat from the low two bits of gIO.FF; for example
        /// an FF of 0x12 gives 2.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            Int32 protocol = 0;
            if (gIO.isRemote)
                protocol = gIO.wantSetProtocol;
            else
                protocol = gIO.useProtocol;

            useDataFormat = (short)(gIO.FF & 0x03);
            
        }

        /// <summary>
        /// Firmware number derived by Utility.ToFirmware; the title shows it in hex.
        /// </summary>
        int Firmware { get { return Utility.ToFirmware(gIO.module.Firmware); } }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();

        }

        /// <summary>
        /// Restores and focuses the window. gotFocus turns true on the fifth call, after any mouse
        /// move, or when Var.ui_activated is set, and that flag is reset here.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show(); this.WindowState = FormWindowState.Normal;
            }
            this.Activate(); this.Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;                
            }
        }

        private void frmiSN301_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// Only the first activation raises the activate event, enables the event handlers and
        /// polling, and runs one pass immediately so values appear before tmrRefresh's first tick.
        /// </summary>
        private void frmiSN301_Activated(object sender, EventArgs e)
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
        /// Started by Closing when a pass was still running; once gIO.updateFinished is true it
        /// does the shutdown Closing skipped and disables itself. Until then each tick does nothing
        /// but count.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                // gIO.quit makes GetAlarmON skip its device read from here on.
                gIO.quit = true;
                runFlag = false;
                // In debug builds the command pool is saved: the Modbus pool when useProtocol is 1
                // or more, the DCON pool otherwise.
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
                activated = false;
                updateFinished = true;
                // Signals that the form can now be disposed.
                canShutdown = true;
                // A new delegate on the same method and target compares equal to the subscribed
                // one, so this removes the subscription.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                // Stops further ticks once shutdown is done.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// For DCON (useProtocol below 1), overwrites an .ini file named from Utility.ToIOParameter
        /// with a [SYSTEM] header, the [COMMENTS] lines, a hex TOTAL count, then one title=command
        /// line per offline command; other protocols write nothing.
        /// </summary>
        public void SaveOffCmd()
        {
            if(gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string filename = Utility.ToIOParameter(gIO) + ".ini";

                Log log = new Log(path, filename);
                log.OpenOverwrite("[SYSTEM]");
                List<string> lst = new List<string>();
                lst.Add("[COMMENTS]");
                foreach (string text in gIO.offlineCommentList)
                    lst.Add(text);
                // The count is in hex, so 12 commands are written as "TOTAL=C".
                lst.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));                
                int idx = 0;
                foreach (string text in gIO.offlineCmdList)
                {
                    // Titles are read by the same index as the commands, so offlineTitleList needs
                    // at least as many entries as offlineCmdList.
                    lst.Add(string.Format("{0}={1}", gIO.offlineTitleList[idx], text));
                    idx++;
                }
                log.Overwrite(lst);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        private void frmiSN301_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Polling is stopped and the first-update flag cleared before testing whether a pass
            // is still in progress; the 100 ms sleep happens before that test.
            runFlag = false; gIO.hasFinishFirstUpdate = false; System.Threading.Thread.Sleep(100);
            waitTicks++;            
            // While a poll is still running, canShutdown stays false and the handlers stay
            // subscribed; timer1, started then, sets canShutdown and detaches them once it ends.
            if (gIO.updateFinished)
            {
                // gIO.quit stops GetAlarmON from sending further reads.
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
                // Same completion steps as timer1_Tick: mark inactive, allow shutdown, detach the
                // handlers.
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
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

        private void btnApply_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads distance mode, time budget and measurement period, then the distance offset; each
        /// control changes only if its own read succeeds, so a failed read leaves the previous
        /// value shown.
        /// </summary>
        private void LoadMeasureConfig()
        {
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;
            UInt16 distanceMode = 0;
            ret = DIOProtocol.GetDistanceMode(gIO, ref cmd, ref distanceMode);
            if (ret == (Int16)ErrorCode.NoError)
                this.cboDistanceMode.SelectedIndex = distanceMode - 1;
            cmd = new CmdDebug("");
            UInt16 timeBudget = 0;
            ret = DIOProtocol.GetTimeBudget(gIO, ref cmd, ref timeBudget);
            if (ret == (Int16)ErrorCode.NoError)
                this.txtBudget.Text = timeBudget.ToString();
            cmd = new CmdDebug("");
            UInt16 measurePeriod = 0;
            ret = DIOProtocol.GetMeasurePeriod(gIO, ref cmd, ref measurePeriod);
            if (ret == (Int16)ErrorCode.NoError)
                this.txtPeriod.Text = measurePeriod.ToString();


            GetDistanceOffset();
        }


        // alarmmode
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            // Polling is held off while the alarm settings are written and read back; the flag is
            // cleared whether or not Var.waitReady succeeds.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                    UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Disables the channel 0 alarm, then writes both limits from the text boxes;
        /// Convert.ToSingle throws FormatException on non-numeric text, after the disable has
        /// already been sent.
        /// </summary>
        private void SetDefaultAlarmConfig()
        {
            float high_alarm = 0;
            float low_alarm = 0;
            String[] modeArray = { "D", "M", "L" };
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, 0);
            high_alarm = System.Convert.ToSingle(txtHLimit.Text);
            low_alarm = System.Convert.ToSingle(txtLLimit.Text);
            cmd = new CmdDebug("Set_High_AlarmLimit_0");
            // The fourth argument picks the limit: 1 is high and 0 is low, the same convention
            // GetAlarmConfig uses to read them.
            ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmd, 0, 255, 1, high_alarm);
            cmd = new CmdDebug("Set_Low_AlarmLimit_0");
            ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmd, 0, 255, 0, low_alarm);
        }

        /// <summary>
        /// Writes channel 0's alarm mode, high and low limits and buzzer time from the controls,
        /// then re-reads them all through GetAlarmConfig.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float high_alarm = 0;
            float low_alarm = 0;
            Int16 ch_mode = 0;

            String[] modeArray = { "D", "M", "L" };
            Int16 ret = -1;
            CmdDebug cmd = new CmdDebug("");
            Int16 chIDX = 0;

            // Combo index 0 disables the alarm; 1 and 2 send "M" or "L" from modeArray. A
            // selection is required, because index -1 would fall into the else branch and index
            // modeArray out of range.
            ch_mode = (Int16)cboAlarm.SelectedIndex;
            if (ch_mode == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm_" + chIDX.ToString());
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, chIDX);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode_" + chIDX.ToString());
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, chIDX, modeArray[ch_mode]);
            }

            // Both branches parse with Utility.Str2Float, so the protocol does not change how the
            // limits are read from the text.
            if (gIO.useProtocol > Protocol.ASCII)
            {
                high_alarm = Utility.Str2Float(txtHLimit.Text);
                low_alarm = Utility.Str2Float(txtLLimit.Text);
            }
            else
            {
                high_alarm = Utility.Str2Float(txtHLimit.Text);
                low_alarm = Utility.Str2Float(txtLLimit.Text);
            }

            cmd = new CmdDebug("Set_High_AlarmLimit_" + chIDX.ToString());
            ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmd, chIDX, 255, 1, high_alarm);
            cmd = new CmdDebug("Set_Low_AlarmLimit_" + chIDX.ToString());
            ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref cmd, chIDX, 255, 0, low_alarm);

            cmd = new CmdDebug("SetBuzzerInterval");
            // Index 0 sends the typed seconds when they parse as a 16-bit integer; otherwise no
            // interval is sent, and the read-back below shows the module's.
            if (cboBuzzerMode.SelectedIndex == 0)
            {
                Int16 buzzerTime;
                if (Int16.TryParse(txtBuzzerTime.Text, out buzzerTime))
                    ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, buzzerTime);
            }
            else
                ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, 251);//Trun OFF buzzer


            // The 251 sent for the second buzzer mode is above 250, so this read-back selects
            // index 1 and hides the seconds box.
            GetAlarmConfig();
        }

        /// <summary>
        /// Reads channel 0's low limit, high limit, alarm mode and buzzer time into the controls
        /// and sets hasAlarm, which enables or disables the DO panel. It returns the result of the
        /// buzzer read, the last call.
        /// </summary>
        public Int16 GetAlarmConfig()
        {
            Int16 ret = 0;
            float high_alarm = 0;
            float low_alarm = 0;
            Int16 ch_mode = 0;

            CmdDebug cmd = new CmdDebug("");
            Int16 chIDX = 0;

            cmd = new CmdDebug("Get_Low_AlarmLimit_" + chIDX.ToString());
            ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmd, chIDX, 0, ref low_alarm);
            if (ret == (Int16)ErrorCode.NoError)
            {
                if (gIO.useProtocol > Protocol.ASCII)
                {
                    txtLLimit.Text = low_alarm.ToString();
                }
                else
                    txtLLimit.Text = low_alarm.ToString();
            }
            cmd = new CmdDebug("Get_High_AlarmLimit_" + chIDX.ToString());
            ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmd, chIDX, 1, ref high_alarm);
            if (ret == (Int16)ErrorCode.NoError)
            {
                if (gIO.useProtocol > Protocol.ASCII)
                {
                    txtHLimit.Text = high_alarm.ToString();
                }
                else
                    txtHLimit.Text = high_alarm.ToString();
            }
            cmd = new CmdDebug("GetAI_ChAlarmMode_" + chIDX.ToString());
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd, chIDX, ref ch_mode);
            if (ret == (Int16)ErrorCode.NoError)
            {
                // The mode number is the combo index: 0 Disabled, 1 Momentary, 2 Latched.
                cboAlarm.SelectedIndex = (int)ch_mode;
                if (ch_mode == 0) hasAlarm = false;
                else hasAlarm = true;
            }

            Int16 buzzerTime = 0;
            cmd = new CmdDebug("GetBuzzerInterval");
            ret = AIProtocol.GetDL30xBuzzer(gIO, ref cmd, ref buzzerTime);
            // Above 250 is shown as continuous with the seconds box hidden; for example 251
            // selects index 1, while 30 selects index 0 and shows "30". The branch runs whatever
            // the read returned, and a read that leaves 0 shows "0".
            if (buzzerTime > 250)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
                cboBuzzerMode.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
                cboBuzzerMode.SelectedIndex = 0;
                txtBuzzerTime.Text = buzzerTime.ToString();
            }
            
            // With any alarm mode active, the DO panel is disabled, and cKDO_CheckStateChanged
            // checks panelDO.Enabled before writing.
            if (hasAlarm)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;
            return ret;
        }

        /// <summary>
        /// Reads the high and low alarm states and repaints the two indicator lamps from the first
        /// byte of each output array; after gIO.quit it sends nothing and returns 0.
        /// </summary>
        public Int16 GetAlarmON()
        {
            UInt32 hiAlarmON = 0;
            UInt32 loAlarmON = 0;
            Byte[] hiTemp = new Byte[1];
            Byte[] loTemp = new Byte[1];
            Int16 ret = 0;
            Int16 ch = 0;
            Int16 ch_mode = 0;
            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");
            if (!gIO.quit)
            {
                // Channel -1 is passed with one-byte output arrays, and only index 0 of each is
                // used.
                ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd, -1, ref hiAlarmON, ref loAlarmON, hiTemp, loTemp);
                if (ret == (short)ErrorCode.NoError)
                {
                    if (hiTemp[0] == 1) SetAlarmColor(lbHiAlarmStatus, true); else SetAlarmColor(lbHiAlarmStatus, false);
                    if (loTemp[0] == 1) SetAlarmColor(lbLoAlarmStatus, true); else SetAlarmColor(lbLoAlarmStatus, false);
                }
            }

            return ret;

        }
        /// <summary>
        /// Paints a filled circle the size of the PictureBox using the configured on or off colour.
        /// It draws through CreateGraphics, so the drawing is not kept: a repaint clears it until
        /// the next poll draws it again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, Boolean onStatus)
        {
            if (onStatus)
            {
                
                    SolidBrush drawThis = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R,Var.alarmOnColor._G,Var.alarmOnColor._B));
                    Graphics g = pBox.CreateGraphics();
                    g.FillEllipse(drawThis, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                    SolidBrush drawThis = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                    Graphics g = pBox.CreateGraphics();
                    g.FillEllipse(drawThis, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }


        }


        private void btnClearHiLatch_Click(object sender, EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;
            // First argument 1 clears the high latch, and btnClearLoLatch passes 0 for the low
            // one, matching the 1/0 high/low convention of the limit calls.
            ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 1, 0);
        }

        private void btnClearLoLatch_Click(object sender, EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;
            ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, 0);
        }

        /// <summary>
        /// Writes distance mode, time budget and measurement period in that order, then reads them
        /// back. Convert.ToUInt16 throws on text that is not a number from 0 to 65535, for example
        /// "70000", and any value written before the throw stays written.
        /// </summary>
        private void btnSetMeasureMent_Click(object sender, EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;
            // Combo index plus one, the inverse of LoadMeasureConfig's minus one: "Long" (index 2)
            // sends 3.
            UInt16 distanceMode = (UInt16)(cboDistanceMode.SelectedIndex + 1);
            ret = DIOProtocol.SetDistanceMode(gIO, ref cmd, distanceMode);
            cmd = new CmdDebug("");
            UInt16 timeBudget = System.Convert.ToUInt16(this.txtBudget.Text);
            ret = DIOProtocol.SetTimeBudget(gIO, ref cmd, timeBudget);
            cmd = new CmdDebug("");
            UInt16 measurePeriod = System.Convert.ToUInt16(this.txtPeriod.Text);
            ret = DIOProtocol.SetMeasurePeriod(gIO, ref cmd, measurePeriod);

            LoadMeasureConfig();
        }

        /// <summary>
        /// Sends the ROI corners from the four boxes, passed to SetROI in X, Y order, then redraws
        /// the ROI button from the module's read-back. Convert.ToUInt16 throws on empty or
        /// non-numeric text, and then nothing is sent.
        /// </summary>
        private void btnROI_Click(object sender, EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;

            Boolean warning = false; ;
            UInt16 tlY = System.Convert.ToUInt16(this.txtTop.Text);
            UInt16 tlX = System.Convert.ToUInt16(this.txtLeft.Text);
            UInt16 brY = System.Convert.ToUInt16(this.txtBottom.Text);
            UInt16 brX = System.Convert.ToUInt16(this.txtRight.Text);

            if (!warning)
            {
                cmd = new CmdDebug("");
                ret = DIOProtocol.SetROI(gIO, ref cmd, tlX, tlY, brX, brY);
                LoadROI();
            }
        }

        /// <summary>
        /// Top-left of the 16 by 16 ROI grid, taken from btnROI's designer location in
        /// frmiSN301_Load.
        /// </summary>
        public Point orign;
        /// <summary>
        /// Reads the ROI corners and draws btnROI over a 16 by 16 grid of 22 by 21 pixel cells,
        /// with Y 15 at the top row. For example TopLeft (4,11) and BottomRight (8,7) give a 110 by
        /// 105 button at orign plus (88, 84); the full range (0,15)-(15,0) gives 352 by 336 at
        /// orign.
        /// </summary>
        private void LoadROI()
        {
            int height = 336;
            int width = 352;
            int rowHeight = 21;
            int colWidth = 22;
            CmdDebug cmd = new CmdDebug("");
            Int16 ret = -1;
            UInt16 tlY = 0;
            UInt16 tlX = 0;
            UInt16 brY = 0;
            UInt16 brX = 0;
            cmd = new CmdDebug("");
            ret = DIOProtocol.GetROI(gIO, ref cmd, ref tlX, ref tlY, ref brX, ref brY);
            if (ret == (Int16)ErrorCode.NoError)
            {

                // Width counts columns from tlX to brX inclusive and height counts rows from tlY
                // down to brY inclusive, so tlY must be at least brY.
                this.btnROI.Size = new Size((brX - tlX + 1) * colWidth, (tlY - brY + 1) * rowHeight);
                // Row offset is 15 - tlY because the grid's Y axis runs upward.
                this.btnROI.Location = new Point(orign.X + tlX * colWidth, orign.Y + (15 - tlY) * rowHeight);
                this.txtTop.Text = tlY.ToString();
                this.txtLeft.Text = tlX.ToString();
                this.txtBottom.Text = brY.ToString();
                this.txtRight.Text = brX.ToString();
            }
        }



        /// <summary>
        /// Clamps a numeric entry to the 0 to 15 grid range, for example "20" becomes "15"; text
        /// that Var.IsNumeric rejects is left unchanged.
        /// </summary>
        private void txtTop_TextChanged(object sender, EventArgs e)
        {
            int data = 0;
            if (Var.IsNumeric(this.txtTop.Text) == true)
            {
                data = Convert.ToInt32(this.txtTop.Text);
                if (data < 0) data = 0;
                if (data > 15) data = 15;
                this.txtTop.Text = data.ToString();
            }
        }

        /// <summary>
        /// Same 0 to 15 clamp as txtTop_TextChanged, applied to the bottom-right Y box.
        /// </summary>
        private void txtBottom_TextChanged(object sender, EventArgs e)
        {
            int data = 0;
            if (Var.IsNumeric(this.txtBottom.Text) == true)
            {
                data = Convert.ToInt32(this.txtBottom.Text);
                if (data < 0) data = 0;
                if (data > 15) data = 15;
                this.txtBottom.Text = data.ToString();
            }
        }

        /// <summary>
        /// Same 0 to 15 clamp, applied to the top-left X box.
        /// </summary>
        private void txtLeft_TextChanged(object sender, EventArgs e)
        {
            int data = 0;
            if (Var.IsNumeric(this.txtLeft.Text) == true)
            {
                data = Convert.ToInt32(this.txtLeft.Text);
                if (data < 0) data = 0;
                if (data > 15) data = 15;
                this.txtLeft.Text = data.ToString();
            }
        }

        /// <summary>
        /// Same 0 to 15 clamp, applied to the bottom-right X box.
        /// </summary>
        private void txtRight_TextChanged(object sender, EventArgs e)
        {
            int data = 0;
            if (Var.IsNumeric(this.txtRight.Text) == true)
            {
                data = Convert.ToInt32(this.txtRight.Text);
                if (data < 0) data = 0;
                if (data > 15) data = 15;
                this.txtRight.Text = data.ToString();
            }
        }

        /// <summary>
        /// Runs one RunMonitor pass unless a user write holds Var.waitFlag or gIO.stopUpdate is
        /// set, then sets the next interval from how long the pass took.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {            
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    UInt32 st = RunMonitor();
                    // A pass with oneLoopTime 250 gives Var.maxLooptime and an interval of 350 ms,
                    // so slower passes space the polls further apart.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Copies the DO checkbox into powerOnBit and sends it together with the stored safe bits.
        /// chkArray has one entry, so uiCtrl.DOCh is expected to be at most 1.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            CheckBox[] chkArray = { cKDO };
            int idx = 0;


            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                {
                    if (chkArray[idx].Checked)
                    {
                        doBit[idx] = 1;
                    }
                    else
                    {
                        doBit[idx] = 0;
                    }
                    powerOnBit[idx] = doBit[idx];
                }

                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Mirror of btnPowerOn_Click: the checkbox goes into safeBit and the stored power-on bits
        /// are sent with it.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            Int32 idx = 0;
            CheckBox[] chkArray = { cKDO };

            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idx = 0; idx < uiCtrl.DOCh; idx++)
                {
                    if (chkArray[idx].Checked)
                    {
                        doBit[idx] = 1;
                    }
                    else
                    {
                        doBit[idx] = 0;
                    }
                    safeBit[idx] = doBit[idx];
                }
                SetPowerOnSafeValue();

            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs the power-on and safe bit arrays into masks, bit idx from entry idx, and sends
        /// both in one call; on success it stores them and re-reads the module's values. With DOCh
        /// 3 and bits {1,0,1}, the mask is 1 + 4 = 5.
        /// </summary>
        private Int16 SetPowerOnSafeValue()
        {
            Int16 ret = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
            UInt16 doPowerOn = 0;
            UInt16 doSafeValue = 0;
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                doPowerOn += (UInt16)(powerOnBit[idx] << idx);
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                doSafeValue += (UInt16)(safeBit[idx] << idx);
            ret = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, doPowerOn, doSafeValue);
            if (ret == (Int16)ErrorCode.NoError)
            {
                powerONValue = doPowerOn;
                safeValue = doSafeValue;
                GetPowerOnSafeConfig();
            }

            return ret;
        }

        /// <summary>
        /// Reads both masks, stores them even if the read failed, expands them into the bit arrays
        /// by gIO.module.doCh, and shows in the checkbox whichever value the selected radio button
        /// names; with "Read DO" selected the checkbox is left as it is.
        /// </summary>
        private Int16 GetPowerOnSafeConfig()
        {
            Int16 ret = 0;
            UInt16 powerOn = 0;
            UInt16 safe = 0;
            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
            ret = AIProtocol.GetPower_Safe_AI(gIO, ref cmd, ref powerOn, ref safe);
            powerONValue = powerOn;
            safeValue = safe;

            Protocol.toBinary(powerOn, gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safe, gIO.module.doCh, safeBit);

            // Every channel writes the same cKDO, so the last channel's bit is the one shown.
            for (Int16 i = 0; i < uiCtrl.DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// With "Read DO" selected, the set buttons are enabled and the live output is read; with
        /// "Read Power On Value" or "Read Safe Value" selected, they are disabled and the stored
        /// value is shown.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                GetAlarmDIOStatus();
            }

        }

        /// <summary>
        /// Reads the DO state (or OffLineDO when offline) into the checkbox. activated is cleared
        /// around the update so the checkbox's change handler does not send the value back, and
        /// config events are ignored meanwhile.
        /// </summary>
        public Int16 GetAlarmDIOStatus()
        {
            Int16 ret = 0;
            Int16 ch = 0;
            Int16 ch_mode = 0;
            Int16 pwmDO = 0;
            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");

            activated = false;
            if (gIO.isOffline)
            {
                pwmDO = (short)OffLineDO;
                ret = 0;
            }
            else
                ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref ch, ref pwmDO, ref ch_mode);
            if (ret == (short)ErrorCode.NoError)
            {
                // Any positive value checks the box.
                if (pwmDO > 0)
                {
                    cKDO.Checked = true;
                }
                else
                {
                    cKDO.Checked = false;
                }
            }
            activated = true;
            return ret;
        }

        /// <summary>
        /// Sends the checkbox state only when the form is active, the DO panel is enabled (no alarm
        /// mode) and "Read DO" is selected.
        /// </summary>
        private void cKDO_CheckStateChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked)
                        {
                            Int16 chIDX = 0;
                            Int16 ret = 0;
                            CmdDebug cmd = new CmdDebug("");
                            cmd = new CmdDebug("AI_DOOutput");
                            Int16 dataByte = 0;
                            if (cKDO.Checked)
                                doBit[0] = 1;
                            else
                                doBit[0] = 0;
                            // Packs doBit into a value, bit idx from entry idx; doBit has 4
                            // entries until a power-on or safe button reallocates it to
                            // uiCtrl.DOCh.
                            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                                dataByte += (Int16)(doBit[idx] << idx);
                            // Non-ASCII protocols write channel 0's bit alone; ASCII writes the
                            // whole packed value with channel -1.
                            if (gIO.useProtocol > (Int16)Protocol.ASCII)
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmd, chIDX, doBit[chIDX]);
                            else
                            {
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, dataByte);
                            }

                            // Offline, the value is stored so GetAlarmDIOStatus shows it on the
                            // next poll.
                            if (gIO.isOffline)
                                OffLineDO = (uint)dataByte;
                        }
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Raises the offset by 1 or 10, depending on the step radio button, from the value
        /// currently shown, writes it, and re-reads it; for example 12.5 with step 10 sends 22.5.
        /// Text that does not parse as a number aborts before anything is sent.
        /// </summary>
        private void btnDistanceUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtDistanceOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    offset = offset + 1;
                else
                    offset = offset + 10;
                Int16 ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                ret = DIOProtocol.SetDistanceOffset(gIO, ref cmd, offset);
                if (ret == (Int16)ErrorCode.NoError)
                {
                    GetDistanceOffset();
                }
            }
            Var.waitFlag = false;

        }

        /// <summary>
        /// Mirror of btnDistanceUp_Click that subtracts the step; for example 3 with step 1 sends
        /// 2.
        /// </summary>
        private void btnDistanceDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset;
                if (!double.TryParse(txtDistanceOffset.Text, out offset))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1th.Checked)
                    offset = offset - 1;
                else
                    offset = offset - 10;
                Int16 ret = 0;
                CmdDebug cmd = new CmdDebug("SetDistanceOffset");
                ret = DIOProtocol.SetDistanceOffset(gIO, ref cmd, offset);
                if (ret == (Int16)ErrorCode.NoError)
                {
                    GetDistanceOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the offset and formats it with Utility.Double2Str; a failed read leaves the
        /// previous text, which the up and down buttons then use as their base.
        /// </summary>
        private void GetDistanceOffset()
        {
            Int16 ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = DIOProtocol.GetDistanceOffset(gIO, ref cmd, ref offset);
            if (ret == (Int16)ErrorCode.NoError)
            {
                txtDistanceOffset.Text = Utility.Double2Str(offset, 5, 0);
            }
        }

    }
}
