/*
 * Hosts the dialog that configures and monitors one LC, SC or PIR module, and every page works
 * through the CIO passed to the constructor. The constructor builds the tab set for the model ID
 * through ConfigID. Load places Set, applies the UI language and calls UIRefresh to read the
 * module's settings. The first Activated event sets runFlag and runs one RunMonitor pass, and with
 * doModel tmrRefresh repeats that pass at an interval that follows the last pass time.
 * btnSetting_Click writes the Configuration page while Var.waitFlag holds polling off, and Closing
 * clears runFlag and unsubscribes from EventCenter only once gIO.updateFinished shows that no pass
 * is running.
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

    public class frm_LC : Form
    {
        /// <summary>
        /// Only the teardown in timer1_Tick and frm_LC_Closing sets this to true. RunMonitor tracks
        /// its progress on gIO.updateFinished, not on this field, so the two are separate flags.
        /// </summary>
        public bool updateFinished = true;
        private bool hasDipSW = true;
        /// <summary>
        /// dipSW refills this on every pass. PIR130 reads indexes 0 to 9; the other models read 0
        /// to 3.
        /// </summary>
        private byte[] dipArray = new byte[0x10];
        /// <summary>
        /// The constructor fills this and assemVer from the executing assembly's name and version.
        /// LoadVer puts them first in the About list as name.dll Version :version.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private byte[] useChannelTypeCode = new byte[0x100];
        private byte[] supportChannelTypeCode = new byte[0x100];
        private byte[] useAoChannelTypeCode = new byte[0x100];
        private byte[] supportAoChannelTypeCode = new byte[0x100];
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// There are ten slots, but ConfigID creates only lbBit[0..3].
        /// </summary>
        private Label[] lbBit = new Label[10];
        /// <summary>
        /// The constructor fills all sixteen entries in ascending order, from 2 up to 0x1062. The
        /// PIR130 label code in RunMonitor and RunModel uses its own local eight-entry table, not
        /// this field.
        /// </summary>
        private short[] pirONDelayT = new short[0x10];
        private short[] pirSensitivity = new short[0x10];
        /// <summary>
        /// The constructor sets the five entries to 0, 100, 200, 500 and 0x3e8 (1000), in ascending
        /// order.
        /// </summary>
        private short[] pirLuminance = new short[5];
        private TabPage tbConfiguration;
        private Button btnSetting;
        private Label lbDelayLimit;
        private TextBox txtOnDelay;
        private Label lbONDelay;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private Button btnExit;
        private TabControl tabAI;
        private TabPage tbDI;
        private TabPage tbAO;
        private TabPage tbWDT;
        private TabPage tbEvent;
        private StatusBar statusBar;
        private TabPage tbAI;
        private TabPage tbDO;
        private Label lbBase;
        private PictureBox pF;
        private RadioButton rdoF;
        private PictureBox pC;
        private RadioButton rdoC;
        private Label lbDisplayFormat;
        private ComboBox cboDIConnect;
        private Label lbDIConnection;
        private CheckBox cKDIConnection;
        private System.Windows.Forms.Timer timer1;
        private TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;
        /// <summary>
        /// This is the single CIO shared by every child control that ConfigID creates. ConfigCtrl's
        /// GetConfig and UpdateModuleConfig take it by ref, so the language lets them assign a
        /// different CIO to this field.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Each pass that runs sets this from gIO.GetTicks at its start. RunMonitor subtracts it to
        /// get both gIO.oneLoopTime and its own return value.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// The constructor sets this to false. Only a teardown in timer1_Tick or frm_LC_Closing
        /// sets it to true, and only after gIO.updateFinished was seen true.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// UI_Activated sets this once its condition holds, and nothing in this class clears it
        /// again.
        /// </summary>
        public bool gotFocus;
        private AOCtrl ao;
        private AICtrl ai;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private DOCtrl doCtl;
        private DICtrl di;
        private DICntCtrl diCnt;
        private DILatchCtrl diLatch;
        private aiAlarmCtrl aiAlm;
        private DOAlarmCtrl doAlm;
        private iniComment iniCtrl;
        private TemperOffsetCtrl temper;
        private DIAlarmCtrl diAlm;
        private pirCtrl pir;
        private SC_TempAlarmCtrl tAlarm;
        private LCAlarmCtrl lcAlm;
        private wifiConfig wifi;
        /// <summary>
        /// This and useFF are passed by ref to ioConfig.GetConfig from both UIRefresh and
        /// LoadConfig, so they hold whatever the last read left in them.
        /// </summary>
        private byte useTT;
        private byte useFF;
        /// <summary>
        /// This defaults to false, and each ConfigID branch sets it for its models. It decides
        /// whether the Host WDT page keeps a WDTCtrl, whether the monitor passes poll wdt, and
        /// whether LoadVer lists wdt's version. An ID that matches no branch keeps false, so its
        /// WDT page is removed.
        /// </summary>
        private bool hasWDT;
        private bool multiTypeCode;
        /// <summary>
        /// Only ConfigID creates this: in the LC101/LC102/LC103 branch on protocol 0, in the LC131
        /// branch on protocol 0, and always in the LC104/SC4104/SC6104 branch. On each pass that
        /// reads switches, its UpdateDipSwich refills dipArray and the four hardware fields by ref.
        /// </summary>
        private dipSwCtrl dipSW;
        private int hardwareAddress;
        /// <summary>
        /// dipSW rewrites this on each pass that reads switches. True disables Set and, for LC104,
        /// SC4104 and SC6104, makes btnSetting_Click skip UpdateModuleConfig. A pass that skips the
        /// switches, such as on protocol 2, leaves the last value in place.
        /// </summary>
        private bool hardwareConfig;
        private int hardwareFormat;
        private int hardwareTypeCode;
        private bool enableSoftwareConfig;
        private bool preSoftwareFlag;
        /// <summary>
        /// This guards frm_LC_Activated so that its setup and first pass run only once per form.
        /// The Activated event itself fires again each time the window becomes active.
        /// </summary>
        private bool frmActivated;
        /// <summary>
        /// This gates OnConfigEvent and OnExceptionMessage. The first activation sets it, and
        /// teardown clears it.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Only the first activation sets this to true. Exit, Closing, a grade 2 event, a nonzero
        /// write result in btnSetting_Click and the timer1 teardown all clear it. While it is
        /// false, RunMonitor skips its work and RunModel leaves its loop.
        /// </summary>
        private bool runFlag;
        /// <summary>
        /// This copies the constructor's ifOffline argument and is handed to every child control
        /// ConfigID creates.
        /// </summary>
        private bool OfflineFlag;
        /// <summary>
        /// These four flags are passed to the ConfigCtrl constructor in each branch that creates
        /// ioConfig. supportModbusEngineer keeps its default false, and the LC104 branch sets it to
        /// false explicitly.
        /// </summary>
        private bool supportParity;
        private bool supportDelay;
        private bool supportModbusEngineer;
        private bool supportModuleTypeCode;
        private byte[] lockBit;
        /// <summary>
        /// This supplies the model ID, firmware and DO count. IDs are tested in two ways. PIR130,
        /// LC101 and LC102 are tested by substring through IndexOf, so a longer ID that contains
        /// them also matches. LC103, LC104, LC131, LC221, SC4104 and SC6104 are tested by exact
        /// equality.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        /// <summary>
        /// This counts UI_Activated calls and is never reset. From the fifth call on, every call
        /// takes the gotFocus branch and clears Var.ui_activated.
        /// </summary>
        private int updateCount;
        /// <summary>
        /// frm_LC_MouseMove sets this on any mouse movement over the form, and nothing clears it.
        /// UI_Activated reads it as one of its three conditions.
        /// </summary>
        private bool keyPressed;
        /// <summary>
        /// This field is static, so one count is shared by every frm_LC instance. timer1_Tick and
        /// the non-zero-platform path of frm_LC_Closing increment it.
        /// </summary>
        private static int waitTicks;

        /// <summary>
        /// The constructor sets isOffline on the CIO it is given. The event subscriptions depend on
        /// needShow and doModel, which timer1_Tick and Closing mirror when unsubscribing. ConfigID
        /// catches its own exceptions, so the log and summary are still created from the page
        /// sizes.
        /// </summary>
        public frm_LC(CIO io, bool ifOffline)
        {
            // InitializeComponent must come first. ConfigID, eventLog and SummaryCtrl below read
            // the designer controls and page sizes it creates.
            InitializeComponent();
            Assembly exe = Assembly.GetExecutingAssembly();
            AssemblyName name = exe.GetName();
            assemName = name.Name;
            assemVer = name.Version.ToString();
            canShutdown = false;
            gIO = io;
            gIO.isOffline = ifOffline;
            // uiCtrl is created before ConfigID because every model branch there reads uiCtrl.ID
            // and uiCtrl.Firmware.
            uiCtrl = new FormUICtrl(gIO, this);
            activated = false;
            pirONDelayT[0] = 2;
            pirONDelayT[1] = 4;
            pirONDelayT[2] = 6;
            pirONDelayT[3] = 8;
            pirONDelayT[4] = 0x10;
            pirONDelayT[5] = 0x21;
            pirONDelayT[6] = 0x31;
            pirONDelayT[7] = 0x42;
            pirONDelayT[8] = 0x83;
            pirONDelayT[9] = 0x106;
            pirONDelayT[10] = 0x189;
            pirONDelayT[11] = 0x20c;
            pirONDelayT[12] = 0x419;
            pirONDelayT[13] = 0x831;
            pirONDelayT[14] = 0xc4a;
            pirONDelayT[15] = 0x1062;
            pirLuminance[0] = 0;
            pirLuminance[1] = 100;
            pirLuminance[2] = 200;
            pirLuminance[3] = 500;
            pirLuminance[4] = 0x3e8;
            activated = false;
            // EventCenter's events are static members reached through the type, so each
            // subscription keeps this form reachable until the matching removal in timer1_Tick or
            // frm_LC_Closing.
            if (io.needShow)
            {
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
            }
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            }
            // Failures inside ConfigID are caught there. This catch sees failures from the lockBit
            // sizing and from the eventLog and SummaryCtrl constructors. It reports them through
            // EventCenter.Raise without rethrowing, so the form is still constructed.
            try
            {
                OfflineFlag = ifOffline;
                // lockBit has one entry per DO channel and is sized before ConfigID. For LC131 it
                // is replaced on every pass by diAlm's alarm status.
                lockBit = new byte[gIO.module.doCh];
                ConfigID();
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Nothing in this class assigns components, so only base.Dispose does any work here. The
        /// base Form disposes the child controls through its control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// runFlag is cleared before Close. Close raises the Closing event, whose handler
        /// frm_LC_Closing clears it again and starts the deferred teardown.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            Close();
        }

        /// <summary>
        /// This rebuilds the Summary page from the module on demand, as OnConfigEvent does for
        /// grade 0 events.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        /// <summary>
        /// This writes the Configuration page to the module. Var.waitFlag holds off tmrRefresh for
        /// the whole write and is cleared on every exit path at the end.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // The flag is raised before Var.waitReady is asked, so a tmrRefresh tick that arrives
            // meanwhile is already skipped. When waitReady returns false, nothing is written and
            // only the final reset at the end runs.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    // Remote modules are written through iniComment only. None of the per-model
                    // settings below are sent.
                    if (gIO.isRemote)
                    {
                        iniCtrl.ToRemote();
                    }
                    else
                    {
                        int index;
                        // For example, take LC104 on protocol 0 with the switches in hardware
                        // configuration. The DI connection, display format and ON delay are
                        // written. UpdateModuleConfig is skipped, so rt stays 0, and LoadConfig
                        // reads everything back into the page.
                        if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
                        {
                            // With no selection, the value 1 is sent.
                            index = cboDIConnect.SelectedIndex;
                            if (index < 0)
                            {
                                index = 1;
                            }
                            // The DI connection is written on protocol 0 only.
                            if (gIO.useProtocol < 1)
                            {
                                EnableDIConnection(index);
                            }
                            // The designer checks rdoC, so "C" is sent unless the user or
                            // GetDisplayFormat has selected rdoF. The return value of
                            // SetDisplayFormat is not checked here.
                            if (rdoC.Checked)
                            {
                                SetDisplayFormat("C");
                            }
                            else
                            {
                                SetDisplayFormat("F");
                            }
                            // Convert.ToInt16 throws FormatException on non-numeric text, such as
                            // the "  " the box starts with, and OverflowException above 32767. The
                            // catch reports either as "Show type code error", and nothing after
                            // this line is sent.
                            SetONDelay(Convert.ToInt16(txtOnDelay.Text));
                        }
                        // LC103 sends the checkbox state as 1 or 0 on every protocol, unlike the
                        // protocol-0 guard the LC104 group uses above.
                        if (uiCtrl.ID == "LC103")
                        {
                            if (cKDIConnection.Checked)
                            {
                                EnableDIConnection(1);
                            }
                            else
                            {
                                EnableDIConnection(0);
                            }
                        }
                        // These are substring tests, so any ID that contains LC101 or LC102 sends
                        // the ON delay. The same text parsing rules and exceptions apply as in the
                        // LC104 branch.
                        if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                        {
                            SetONDelay(Convert.ToInt16(txtOnDelay.Text));
                        }
                        // rt starts at 0. A path that sends no module configuration, such as LC104
                        // with hardwareConfig true, therefore falls into the read-back branch.
                        byte parity = 0;
                        short rt = 0;
                        // LC131 passes 0x40 as the parity argument to UpdateModuleConfig. All
                        // other models pass 0.
                        if (uiCtrl.ID == "LC131")
                        {
                            parity = 0x40;
                        }
                        // LC104, SC4104 and SC6104 write the module configuration only when the
                        // switches do not report hardware configuration. Other models always write
                        // it, through wifi on protocol 2.
                        if ((uiCtrl.ID != "LC104") && (uiCtrl.ID != "SC4104") && (uiCtrl.ID != "SC6104"))
                        {
                            // On protocol 2 the configuration goes through the wifi control, and
                            // the parity value prepared above is not used.
                            if (gIO.useProtocol == 2)
                            {
                                rt = wifi.UpdateWiFiConfig();
                            }
                            else
                            {
                                rt = ioConfig.UpdateModuleConfig(ref gIO, parity);
                            }
                        }
                        else if (!hardwareConfig)
                        {
                            rt = ioConfig.UpdateModuleConfig(ref gIO, parity);
                        }
                        // A nonzero result closes the form. Zero reads the configuration back, so
                        // the page shows what the module now holds.
                        if (rt != 0)
                        {
                            // The flag is cleared before Close because Close raises Closing while
                            // still inside this handler. The final reset after the try would
                            // otherwise come only after the form has begun closing.
                            Var.waitFlag = false;
                            runFlag = false;
                            Close();
                        }
                        else
                        {
                            LoadConfig();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // This catch receives failures from any step above. Settings already sent are
                    // not rolled back, and controls that an earlier read-back refreshed keep those
                    // values.
                    Var.waitFlag = false;
                    EventCenter.Raise(exception.Message, "Show type code error");
                }
            }
            // Every exit path reaches this reset, including the case where waitReady returned
            // false, so tmrRefresh resumes polling on its next tick.
            Var.waitFlag = false;
        }

        /// <summary>
        /// This reads the DI connection back into the page. For LC104, SC4104 and SC6104 the flag
        /// is used as the combo index and must be below the item count (8, or 26 above firmware
        /// 0x100), or the ComboBox throws. For other models 0 unchecks the box and any other value
        /// checks it. On failure the controls are left as they are.
        /// </summary>
        private short CheckDIConnection()
        {
            short rt = 0;
            short diConnection = 0;
            // Each Get and Set helper in this class creates a fresh CmdDebug named after its
            // command and passes it by ref into the protocol call.
            CmdDebug cmdFrm = new CmdDebug("GetDIConnection");
            rt = DIOProtocol.GetDIConnection(gIO, ref cmdFrm, ref diConnection);
            if (rt == 0)
            {
                if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
                {
                    // For example, a reply of 3 selects "[3] 1100->1110->1111". A reply of 17
                    // exists only with firmware above 0x100, where it selects "[11]TXXX".
                    cboDIConnect.SelectedIndex = diConnection;
                }
                else if (diConnection == 0)
                {
                    cKDIConnection.Checked = false;
                }
                else
                {
                    cKDIConnection.Checked = true;
                }
            }
            return rt;
        }

        /// <summary>
        /// This builds the per-model page. It removes tab pages by channel count and model, adds
        /// the DIP switch and I/O controls, and decides hasWDT. Any exception skips the rest and is
        /// only reported, so the constructor still creates the log and summary.
        /// </summary>
        private void ConfigID()
        {
            // controlLoc is reused by every name search below. It counts the pages that come
            // before the one being looked for.
            int controlLoc = 0;
            try
            {
                // The width is raised before the bit labels copy lbBase.Size, so they get the
                // extra 10 pixels too.
                lbBase.Width += 10;
                // This is set for every model before any branch runs, even for those whose
                // switches are later hidden.
                gIO.module.hasHardwareConfig = true;
                // For example, with no DI channels, the search passes tbConfiguration and tbAI and
                // stops at tbDI with controlLoc 2, because nothing has been removed yet.
                // RemoveAt(2) then drops the DI page.
                if (gIO.module.diCh == 0)
                {
                    controlLoc = 0;
                    // The page is found by Name. If it is no longer present, controlLoc ends at
                    // the page count, RemoveAt throws, and ConfigID ends in its catch.
                    foreach (TabPage page in tabAI.TabPages)
                    {
                        if (page.Name == "tbDI")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
                // LC101 keeps the AI page even with no AI channels, because its LC alarm control
                // is placed on tbAI further down.
                if ((gIO.module.aiCh == 0) && (uiCtrl.ID.IndexOf("LC101") < 0))
                {
                    controlLoc = 0;
                    foreach (TabPage page2 in tabAI.TabPages)
                    {
                        if (page2.Name == "tbAI")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
                if (gIO.module.aoCh == 0)
                {
                    controlLoc = 0;
                    foreach (TabPage page3 in tabAI.TabPages)
                    {
                        if (page3.Name == "tbAO")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
                // PIR130 loses the DO page even when it has DO channels.
                if ((gIO.module.doCh == 0) || (uiCtrl.ID.IndexOf("PIR130") >= 0))
                {
                    controlLoc = 0;
                    foreach (TabPage page4 in tabAI.TabPages)
                    {
                        if (page4.Name == "tbDO")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
                // LC101 and LC102 match by substring, LC103 exactly. This branch creates either
                // lcAlm or di plus doCtl, and always creates ioConfig on the first tab.
                if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0) || (uiCtrl.ID == "LC103"))
                {
                    int index;
                    // The checkbox is hidden first and shown again only for LC103 in the else
                    // below. LC101 and LC102 get the ON delay row instead.
                    cKDIConnection.Visible = false;
                    if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                    {
                        cKDIConnection.Visible = false;
                        lbDelayLimit.Visible = true;
                        lbONDelay.Visible = true;
                        txtOnDelay.Visible = true;
                    }
                    else
                    {
                        cKDIConnection.Visible = true;
                        lbDelayLimit.Visible = false;
                        lbONDelay.Visible = false;
                        txtOnDelay.Visible = false;
                    }
                    if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                    {
                        // Only LC101 and LC102 with firmware 0xa100 or later get the WDT page. The
                        // same threshold gates UpdateLCAI in the monitor.
                        if (uiCtrl.Firmware >= 0xa100)
                        {
                            hasWDT = true;
                        }
                        else
                        {
                            hasWDT = false;
                        }
                    }
                    else
                    {
                        hasWDT = false;
                    }
                    // None of these three models supports module type codes in ConfigCtrl, but all
                    // of them get the delay and parity options.
                    supportModuleTypeCode = false;
                    multiTypeCode = false;
                    supportDelay = true;
                    supportParity = true;
                    // In this branch the switches and bit labels exist only on protocol 0. On
                    // other protocols dipSW stays null, and lbBase is hidden instead.
                    if (gIO.useProtocol < 1)
                    {
                        if (uiCtrl.ID.IndexOf("LC101") >= 0)
                        {
                            dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
                            tbConfiguration.Controls.Add(dipSW);
                            dipSW.Left = tbConfiguration.Width - dipSW.Width;
                            lbBase.Text = "Base = Rotary + 32";
                        }
                        else if (uiCtrl.ID.IndexOf("LC102") >= 0)
                        {
                            dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
                            tbConfiguration.Controls.Add(dipSW);
                            dipSW.Left = tbConfiguration.Width - dipSW.Width;
                            lbBase.Text = "Base = Rotary + 32";
                        }
                        else
                        {
                            dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
                            tbConfiguration.Controls.Add(dipSW);
                            dipSW.Left = tbConfiguration.Width - dipSW.Width;
                            // This test sits inside the protocol-0 block, so useProtocol is always
                            // below 1 here and LC103 always shows "Base = Rotary + 0".
                            if (gIO.useProtocol < 1)
                            {
                                lbBase.Text = "Base = Rotary + 0";
                            }
                            else
                            {
                                lbBase.Text = "Base = Rotary + 1";
                            }
                        }
                        // lbBit[0..3] are placed at the rows dipSW reports for switches 0 to 3.
                        // RunMonitor writes their text on every pass.
                        for (index = 0; index < 4; index++)
                        {
                            lbBit[index] = new Label();
                            lbBit[index].Size = lbBase.Size;
                            tbConfiguration.Controls.Add(lbBit[index]);
                            lbBit[index].Location = new Point(lbBase.Left, dipSW.SwitchLocation(index));
                        }
                    }
                    else
                    {
                        lbBase.Visible = false;
                    }
                    // LC101 and LC102 drop the DI and DO pages and show everything through one LC
                    // alarm control on tbAI.
                    if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                    {
                        controlLoc = 0;
                        foreach (TabPage page5 in tabAI.TabPages)
                        {
                            if (page5.Name == "tbDI")
                            {
                                break;
                            }
                            controlLoc++;
                        }
                        tabAI.TabPages.RemoveAt(controlLoc);
                        controlLoc = 0;
                        foreach (TabPage page6 in tabAI.TabPages)
                        {
                            if (page6.Name == "tbDO")
                            {
                                break;
                            }
                            controlLoc++;
                        }
                        tabAI.TabPages.RemoveAt(controlLoc);
                        tbAI.Text = "I/O Configuration";
                        // RunMonitor, RunModel and LoadVer call into lcAlm for any ID that
                        // contains LC101 or LC102. For LC103, lcAlm stays null.
                        lcAlm = new LCAlarmCtrl(gIO, OfflineFlag);
                        tbAI.Controls.Add(lcAlm);
                        lcAlm.Location = new Point(0, 0);
                    }
                    else
                    {
                        // LC103 gets separate DI and DO controls on their own pages. If an earlier
                        // check removed one of those pages for a zero channel count, its control
                        // is still added to the detached page but is not shown.
                        di = new DICtrl(gIO, OfflineFlag);
                        tbDI.Controls.Add(di);
                        di.Top = 10;
                        doCtl = new DOCtrl(gIO, OfflineFlag);
                        tbDO.Controls.Add(doCtl);
                        // doCtl.Top is measured from di even though the two controls sit on
                        // different pages.
                        doCtl.Width = tabAI.Width;
                        doCtl.Top = (di.Top + di.Height) + 5;
                    }
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                    // TabPages[0] is tbConfiguration. No check above removes it, so index 0 is
                    // stable.
                    tabAI.TabPages[0].Controls.Add(ioConfig);
                }
                else if (uiCtrl.ID == "LC131")
                {
                    // LC131 places DI, counter and latch in a left column and alarm over DO in a
                    // right column, all on the second tab. It is the only branch that creates
                    // diCnt, diLatch and diAlm.
                    int index;
                    lbBase.Text = "Base = Rotary + 96";
                    hasWDT = true;
                    supportModuleTypeCode = false;
                    // Only the LC131 branch sets hasDIActive in this class. The other branches
                    // leave the module's value as it was.
                    gIO.module.hasDIActive = true;
                    multiTypeCode = false;
                    supportDelay = true;
                    supportParity = true;
                    if (gIO.useProtocol < 1)
                    {
                        // The top passed here is Set's offset from the page top, so these switches
                        // are placed relative to Set and not below lbBase as in the other
                        // branches.
                        dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, 4, Color.Black, false);
                        tbConfiguration.Controls.Add(dipSW);
                        dipSW.Left = tbConfiguration.Width - dipSW.Width;
                        // dipSW sits above Set at the right edge, and lbBase goes to its left with
                        // a 5-pixel gap.
                        lbBase.Location = new Point(dipSW.Left - (lbBase.Width + 5), dipSW.Height - dipSW.Top - lbBase.Height);
                        for (index = 0; index < 4; index++)
                        {
                            lbBit[index] = new Label();
                            lbBit[index].Size = lbBase.Size;
                            tbConfiguration.Controls.Add(lbBit[index]);
                            lbBit[index].Location = new Point(lbBase.Left, dipSW.SwitchLocation(index));
                        }
                    }
                    else
                    {
                        lbBase.Visible = false;
                    }
                    di = new DICtrl(gIO, OfflineFlag);
                    // Index 1 is whichever page comes second after the removals above. Its text is
                    // changed to "I/O Configuration" further down.
                    tabAI.TabPages[1].Controls.Add(di);
                    di.Top = 10;
                    diCnt = new DICntCtrl(gIO, OfflineFlag, false);
                    tabAI.TabPages[1].Controls.Add(diCnt);
                    diCnt.Left = di.Left;
                    diCnt.Top = (di.Top + di.Height) + 5;
                    diLatch = new DILatchCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(diLatch);
                    diLatch.Left = di.Left;
                    diLatch.Top = (diCnt.Top + diCnt.Height) + 5;
                    diAlm = new DIAlarmCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(diAlm);
                    // The right column starts 10 pixels past the counter's right edge and is
                    // aligned with di's top.
                    diAlm.Left = (diCnt.Left + diCnt.Width) + 10;
                    diAlm.Top = di.Top;
                    doCtl = new DOCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(doCtl);
                    doCtl.Location = new Point(diAlm.Left, (diAlm.Top + diAlm.Height) + 5);
                    tabAI.TabPages[1].Text = "I/O Configuration";
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                    tabAI.TabPages[0].Controls.Add(ioConfig);
                    lbONDelay.Visible = false;
                    txtOnDelay.Visible = false;
                    lbDelayLimit.Visible = false;
                    // tbDO is removed only after doCtl was placed on the second tab, so LC131
                    // shows DO there and nowhere else.
                    controlLoc = 0;
                    foreach (TabPage page7 in tabAI.TabPages)
                    {
                        if (page7.Name == "tbDO")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
                else if (uiCtrl.ID == "LC221")
                {
                    lbBase.Text = "Base = Rotary + 64";
                }
                else if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
                {
                    int index;
                    // The display format and DI connection rows, which the designer hides, are
                    // shown only for these three models.
                    lbDisplayFormat.Visible = true;
                    lbDIConnection.Visible = true;
                    cboDIConnect.Visible = true;
                    lbONDelay.Visible = true;
                    txtOnDelay.Visible = true;
                    rdoC.Visible = true;
                    rdoF.Visible = true;
                    pC.Visible = true;
                    pF.Visible = true;
                    hasWDT = true;
                    supportModuleTypeCode = false;
                    multiTypeCode = false;
                    supportDelay = true;
                    supportParity = true;
                    supportModbusEngineer = false;
                    lbBase.Text = "Base = 128";
                    // Unlike the other branches, this one creates the switches on every protocol,
                    // so RunMonitor always has dipSW for these models.
                    dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, false);
                    tbConfiguration.Controls.Add(dipSW);
                    dipSW.Left = tbConfiguration.Width - dipSW.Width;
                    for (index = 0; index < 4; index++)
                    {
                        lbBit[index] = new Label();
                        lbBit[index].Size = lbBase.Size;
                        tbConfiguration.Controls.Add(lbBit[index]);
                        lbBit[index].Location = new Point(lbBase.Left, dipSW.SwitchLocation(index));
                    }
                    ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                    tabAI.TabPages[0].Controls.Add(ioConfig);
                    // Firmware strictly above 0x100 adds 18 entries to the 8 from
                    // InitializeComponent, 26 in all. The bracket holds the index in hex: index 16
                    // is "[10]" and index 25 is "[19]". The alarm control below uses >= 0x100, so
                    // firmware exactly 0x100 gets the alarm control with only 8 entries.
                    if (uiCtrl.Firmware > 0x100)
                    {
                        cboDIConnect.Items.Add("[8]T100->T010->T001");
                        cboDIConnect.Items.Add("[9]T100->T010->T001(Retentive)");
                        cboDIConnect.Items.Add("[A]TXXX");
                        cboDIConnect.Items.Add("[B]TXXX(Retentive)");
                        cboDIConnect.Items.Add("[C]T100->T110->T111");
                        cboDIConnect.Items.Add("[D]T100->T110->T111(Retentive)");
                        cboDIConnect.Items.Add("[E]T100->T010->T001");
                        cboDIConnect.Items.Add("[F]T100->T010->T001(Retentive)");
                        cboDIConnect.Items.Add("[10]T100->T110->T111");
                        cboDIConnect.Items.Add("[11]TXXX");
                        cboDIConnect.Items.Add("[12]T100->T110->T111");
                        cboDIConnect.Items.Add("[13]T100->T110->T111");
                        cboDIConnect.Items.Add("[14]T100->T010->T001");
                        cboDIConnect.Items.Add("[15]TXXX");
                        cboDIConnect.Items.Add("[16]T100->T110->T111");
                        cboDIConnect.Items.Add("[17]TTT1");
                        cboDIConnect.Items.Add("[18]TTT1");
                        cboDIConnect.Items.Add("[19]XXXX");
                    }
                    // With a nonzero network address on a nonzero protocol, the selection is shown
                    // but cannot be changed.
                    if ((gIO.netAddress != 0) && (gIO.useProtocol != 0))
                    {
                        cboDIConnect.Enabled = false;
                    }
                    // The 256-byte array is replaced with a single entry.
                    supportChannelTypeCode = new byte[1];
                    supportChannelTypeCode[0] = 0x20;
                    // The AI control is built with multiTypeCode, which this branch has just set
                    // to false.
                    ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
                    tabAI.TabPages[1].Controls.Add(ai);
                    ai.Top = 10;
                    temper = new TemperOffsetCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(temper);
                    // temper sits 10 pixels right of ai. Everything else stacks down the left side
                    // with 5-pixel gaps, using top as the running position.
                    temper.Location = new Point((ai.Left + ai.Width) + 10, 10);
                    int top = ai.Top + ai.Height;
                    top += 5;
                    if (uiCtrl.Firmware >= 0x100)
                    {
                        tAlarm = new SC_TempAlarmCtrl(gIO, OfflineFlag);
                        tabAI.TabPages[1].Controls.Add(tAlarm);
                        tAlarm.Top = top;
                        top = tAlarm.Top + tAlarm.Height;
                        top += 5;
                    }
                    di = new DICtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(di);
                    di.Top = top;
                    doCtl = new DOCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[1].Controls.Add(doCtl);
                    doCtl.Top = di.Top + di.Height;
                    doCtl.Top += 5;
                    doCtl.Width = tabAI.Width;
                    // The second tab is renamed to I/O Status here, while LC101, LC102 and LC131
                    // rename theirs to I/O Configuration.
                    tabAI.TabPages[1].Text = "I/O Status";
                    // This removal is positional. It takes whichever pages sit at index 2 and then
                    // index 3 at this point, so it depends on what the checks above already
                    // removed.
                    tabAI.TabPages.RemoveAt(2);
                    tabAI.TabPages.RemoveAt(2);
                }
                // This needs dipSW and lbBit[0..3] from one of the branches above. For remote or
                // slotted modules without ru87K, the switches are hidden and iniComment takes
                // their place.
                if ((gIO.isRemote || (gIO.slotLocate >= 0)) && !gIO.module.ru87K)
                {
                    lbBase.Visible = false;
                    lbBit[0].Visible = false;
                    lbBit[1].Visible = false;
                    lbBit[2].Visible = false;
                    lbBit[3].Visible = false;
                    dipSW.Visible = false;
                    iniCtrl = new iniComment(gIO);
                    tabAI.TabPages[0].Controls.Add(iniCtrl);
                    // iniCtrl's top is Set's height plus 10 pixels above Set's top, and Set is
                    // widened to iniCtrl's width so the two line up.
                    iniCtrl.Location = new Point(btnSetting.Left, (btnSetting.Top - btnSetting.Height) - 10);
                    btnSetting.Width = iniCtrl.Width;
                    btnSetting.Text = "Write Configurations to I/O Module";
                }
                else
                {
                    btnSetting.Text = "Set";
                }
                // The WDT page is kept only when a branch above set hasWDT. Otherwise it is
                // removed by name.
                if (hasWDT)
                {
                    // wdt is created before its page is looked up. If no page named tbWDT remains,
                    // controlLoc equals the page count, and the TabPages indexer throws into the
                    // catch below.
                    wdt = new WDTCtrl(gIO, OfflineFlag);
                    controlLoc = 0;
                    foreach (TabPage page8 in tabAI.TabPages)
                    {
                        if (page8.Name == "tbWDT")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages[controlLoc].Controls.Add(wdt);
                    wdt.Top = 0;
                }
                else
                {
                    controlLoc = 0;
                    foreach (TabPage page9 in tabAI.TabPages)
                    {
                        if (page9.Name == "tbWDT")
                        {
                            break;
                        }
                        controlLoc++;
                    }
                    tabAI.TabPages.RemoveAt(controlLoc);
                }
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// After a successful write the value is read back, so the page shows the module's setting.
        /// On failure the controls keep the user's choice.
        /// </summary>
        private short EnableDIConnection(int flag)
        {
            short rt = 0;
            CmdDebug cmdFrm = new CmdDebug("EnableDIConnection");
            // flag is narrowed to short for the protocol call. btnSetting_Click passes either a
            // combo index from 0 to 25 or the values 0 and 1.
            rt = DIOProtocol.SetDIConnection(gIO, ref cmdFrm, (short) flag);
            if (rt == 0)
            {
                // The read-back result is discarded. rt reports only whether the write succeeded.
                CheckDIConnection();
            }
            return rt;
        }

        /// <summary>
        /// 0 selects Celsius and any other value Fahrenheit. On failure the radio buttons are left
        /// unchanged.
        /// </summary>
        public short GetDisplayFormat()
        {
            short rt = 0;
            short displayFormat = 0;
            CmdDebug cmdFrm = new CmdDebug("GetDisplayFormat");
            // This helper is public, unlike the DI and delay helpers. In this class, LoadConfig
            // calls it only for LC104, SC4104 and SC6104.
            rt = AIProtocol.GetDisplayFormat(gIO, ref cmdFrm, ref displayFormat);
            if (rt == 0)
            {
                if (displayFormat == 0)
                {
                    rdoC.Checked = true;
                }
                else
                {
                    rdoF.Checked = true;
                }
            }
            return rt;
        }

        /// <summary>
        /// The text box is replaced only on success.
        /// </summary>
        private short GetONDelay()
        {
            short rt = 0;
            short delay = 0;
            CmdDebug cmdFrm = new CmdDebug("GetONDelayTime");
            rt = DIOProtocol.GetONDelayTime(gIO, ref cmdFrm, ref delay);
            if (rt == 0)
            {
                // For example, a reply of 500 shows "500" in txtOnDelay, which btnSetting_Click
                // later parses back with Convert.ToInt16.
                txtOnDelay.Text = delay.ToString();
            }
            return rt;
        }

        /// <summary>
        /// This is the designer layout. The tab order is Configuration, AI, DI, AO, DO, Host WDT,
        /// Commands Log, Summary, About, which ConfigID's positional lookups rely on.
        /// Model-specific controls start hidden, and ConfigID shows them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frm_LC));
            tbConfiguration = new TabPage();
            cKDIConnection = new CheckBox();
            lbDIConnection = new Label();
            cboDIConnect = new ComboBox();
            pF = new PictureBox();
            rdoF = new RadioButton();
            pC = new PictureBox();
            rdoC = new RadioButton();
            lbDisplayFormat = new Label();
            lbBase = new Label();
            btnSetting = new Button();
            lbDelayLimit = new Label();
            txtOnDelay = new TextBox();
            lbONDelay = new Label();
            tbAbout = new TabPage();
            lstAbout = new ListBox();
            btnExit = new Button();
            tabAI = new TabControl();
            tbAI = new TabPage();
            tbDI = new TabPage();
            tbAO = new TabPage();
            tbDO = new TabPage();
            tbWDT = new TabPage();
            tbEvent = new TabPage();
            tbSummary = new TabPage();
            statusBar = new StatusBar();
            timer1 = new System.Windows.Forms.Timer();
            tmrRefresh = new System.Windows.Forms.Timer();
            tbConfiguration.SuspendLayout();
            tbAbout.SuspendLayout();
            tabAI.SuspendLayout();
            base.SuspendLayout();
            tbConfiguration.Controls.Add(cKDIConnection);
            tbConfiguration.Controls.Add(lbDIConnection);
            tbConfiguration.Controls.Add(cboDIConnect);
            tbConfiguration.Controls.Add(pF);
            tbConfiguration.Controls.Add(rdoF);
            tbConfiguration.Controls.Add(pC);
            tbConfiguration.Controls.Add(rdoC);
            tbConfiguration.Controls.Add(lbDisplayFormat);
            tbConfiguration.Controls.Add(lbBase);
            tbConfiguration.Controls.Add(btnSetting);
            tbConfiguration.Controls.Add(lbDelayLimit);
            tbConfiguration.Controls.Add(txtOnDelay);
            tbConfiguration.Controls.Add(lbONDelay);
            tbConfiguration.Location = new Point(4, 0x19);
            tbConfiguration.Name = "tbConfiguration";
            tbConfiguration.Size = new Size(0x361, 0x187);
            tbConfiguration.Text = "Configuration";
            tbConfiguration.Click += new EventHandler(this.tbConfiguration_Click);
            cKDIConnection.Location = new Point(10, 0xb3);
            cKDIConnection.Name = "cKDIConnection";
            cKDIConnection.Size = new Size(0xa5, 0x12);
            cKDIConnection.TabIndex = 0x88;
            cKDIConnection.Text = "Enable DI Connection";
            cKDIConnection.Visible = false;
            lbDIConnection.Location = new Point(8, 0xb1);
            lbDIConnection.Name = "lbDIConnection";
            lbDIConnection.Size = new Size(0x5b, 20);
            lbDIConnection.Text = "DI Connection";
            lbDIConnection.Visible = false;
            cboDIConnect.Items.Add("[0] NONE");
            cboDIConnect.Items.Add("[1] 1000->1100->1110->1111");
            cboDIConnect.Items.Add("[2] 1000->0100->0010->0001");
            cboDIConnect.Items.Add("[3] 1100->1110->1111");
            cboDIConnect.Items.Add("[4] 1100->1010->1001");
            cboDIConnect.Items.Add("[5] X100->X110->X110");
            cboDIConnect.Items.Add("[6] X100->X010->X001");
            cboDIConnect.Items.Add("[7] 1XXX");
            cboDIConnect.Location = new Point(0x91, 0xaf);
            cboDIConnect.Name = "cboDIConnect";
            cboDIConnect.Size = new Size(0xf9, 0x17);
            cboDIConnect.TabIndex = 0x86;
            cboDIConnect.Visible = false;
            pF.Image = (Image) manager.GetObject("pF.Image");
            pF.Location = new Point(230, 0xcb);
            pF.Name = "pF";
            pF.Size = new Size(0x16, 0x16);
            pF.Visible = false;
            rdoF.Location = new Point(0xd1, 0xcd);
            rdoF.Name = "rdoF";
            rdoF.Size = new Size(20, 0x13);
            rdoF.TabIndex = 0x7c;
            rdoF.TabStop = false;
            rdoF.Visible = false;
            pC.Image = (Image) manager.GetObject("pC.Image");
            pC.Location = new Point(0xa6, 0xcc);
            pC.Name = "pC";
            pC.Size = new Size(0x16, 0x16);
            pC.Visible = false;
            rdoC.Checked = true;
            rdoC.Location = new Point(0x91, 0xce);
            rdoC.Name = "rdoC";
            rdoC.Size = new Size(20, 0x13);
            rdoC.TabIndex = 0x7b;
            rdoC.Visible = false;
            rdoC.CheckedChanged += new EventHandler(this.rdoC_CheckedChanged);
            lbDisplayFormat.Location = new Point(10, 0xce);
            lbDisplayFormat.Name = "lbDisplayFormat";
            lbDisplayFormat.Size = new Size(0x65, 20);
            lbDisplayFormat.Text = "Display Format";
            lbDisplayFormat.Visible = false;
            lbBase.BackColor = Color.White;
            lbBase.Location = new Point(0x24a, 0x132);
            lbBase.Name = "lbBase";
            lbBase.Size = new Size(130, 0x16);
            btnSetting.Location = new Point(0x1c8, 0x158);
            btnSetting.Name = "btnSetting";
            btnSetting.Size = new Size(0xd7, 0x1c);
            btnSetting.TabIndex = 0x70;
            btnSetting.Text = "Set Module Configurations";
            btnSetting.Click += new EventHandler(this.btnSetting_Click);
            lbDelayLimit.Location = new Point(0xeb, 0x94);
            lbDelayLimit.Name = "lbDelayLimit";
            lbDelayLimit.Size = new Size(0x5d, 0x15);
            lbDelayLimit.Text = "1 ~ 3000 ms";
            txtOnDelay.Location = new Point(0x91, 0x92);
            txtOnDelay.Name = "txtOnDelay";
            txtOnDelay.Size = new Size(0x54, 0x17);
            txtOnDelay.TabIndex = 0x6d;
            txtOnDelay.Text = "  ";
            txtOnDelay.Visible = false;
            lbONDelay.Location = new Point(10, 0x94);
            lbONDelay.Name = "lbONDelay";
            lbONDelay.Size = new Size(0x6b, 0x15);
            lbONDelay.Text = "ON Delay Time ";
            lbONDelay.Visible = false;
            tbAbout.Controls.Add(lstAbout);
            tbAbout.Location = new Point(4, 0x19);
            tbAbout.Name = "tbAbout";
            tbAbout.Size = new Size(0x361, 0x187);
            tbAbout.Text = "About";
            lstAbout.Location = new Point(3, 8);
            lstAbout.Name = "lstAbout";
            lstAbout.Size = new Size(0x31d, 0x152);
            lstAbout.TabIndex = 0;
            btnExit.Location = new Point(3, 0x1ab);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(0x7e, 0x1c);
            btnExit.TabIndex = 130;
            btnExit.Text = "Exit";
            btnExit.Click += new EventHandler(this.btnExit_Click);
            tabAI.Controls.Add(tbConfiguration);
            tabAI.Controls.Add(tbAI);
            tabAI.Controls.Add(tbDI);
            tabAI.Controls.Add(tbAO);
            tabAI.Controls.Add(tbDO);
            tabAI.Controls.Add(tbWDT);
            tabAI.Controls.Add(tbEvent);
            tabAI.Controls.Add(tbSummary);
            tabAI.Controls.Add(tbAbout);
            tabAI.Location = new Point(8, 1);
            tabAI.Name = "tabAI";
            tabAI.SelectedIndex = 0;
            tabAI.Size = new Size(0x369, 420);
            tabAI.TabIndex = 0x81;
            tabAI.SelectedIndexChanged += new EventHandler(this.tabAI_SelectedIndexChanged);
            tbAI.Location = new Point(4, 0x19);
            tbAI.Name = "tbAI";
            tbAI.Size = new Size(0x361, 0x187);
            tbAI.Text = "AI";
            tbDI.Location = new Point(4, 0x19);
            tbDI.Name = "tbDI";
            tbDI.Size = new Size(0x361, 0x187);
            tbDI.Text = "DI";
            tbAO.Location = new Point(4, 0x19);
            tbAO.Name = "tbAO";
            tbAO.Size = new Size(0x361, 0x187);
            tbAO.Text = "AO";
            tbDO.Location = new Point(4, 0x19);
            tbDO.Name = "tbDO";
            tbDO.Size = new Size(0x361, 0x187);
            tbDO.Text = "DO";
            tbWDT.Location = new Point(4, 0x19);
            tbWDT.Name = "tbWDT";
            tbWDT.Size = new Size(0x361, 0x187);
            tbWDT.Text = "Host WDT";
            tbEvent.Location = new Point(4, 0x19);
            tbEvent.Name = "tbEvent";
            tbEvent.Size = new Size(0x361, 0x187);
            tbEvent.Text = "Commands Log";
            tbSummary.Location = new Point(4, 0x19);
            tbSummary.Name = "tbSummary";
            tbSummary.Size = new Size(0x361, 0x187);
            tbSummary.Text = "Summary";
            statusBar.Location = new Point(0, 0x1cd);
            statusBar.Name = "statusBar";
            statusBar.Size = new Size(0x37b, 0x18);
            timer1.Tick += new EventHandler(this.timer1_Tick);
            tmrRefresh.Tick += new EventHandler(this.tmrRefresh_Tick);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(0x37b, 0x1e5);
            base.Controls.Add(btnExit);
            base.Controls.Add(tabAI);
            base.Controls.Add(statusBar);
            base.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frm_LC";
            this.Text = "frm_LC";
            base.Load += new EventHandler(this.frm_LC_Load);
            base.Activated += new EventHandler(this.frm_LC_Activated);
            base.Closing += new CancelEventHandler(this.frm_LC_Closing);
            base.MouseMove += new MouseEventHandler(this.frm_LC_MouseMove);
            tbConfiguration.ResumeLayout(false);
            tbAbout.ResumeLayout(false);
            tabAI.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// This reads the module's current settings into the page. Protocol 2 skips ConfigCtrl. The
        /// ON delay is read for PIR130, LC101, LC102, LC104, SC4104 and SC6104, but not for LC103.
        /// </summary>
        private void LoadConfig()
        {
            // On protocol 2 the ConfigCtrl read is skipped, so useTT and useFF keep whatever the
            // previous read left in them.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }
            // PIR130 also matches the else-if at the end, so its ON delay is requested twice per
            // call.
            if (uiCtrl.ID.IndexOf("PIR130") >= 0)
            {
                GetONDelay();
            }
            if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
            {
                GetDisplayFormat();
            }
            // For example, for SC6104 the reads run in this order: display format, then DI
            // connection, then ON delay.
            if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "LC103") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
            {
                CheckDIConnection();
                if (uiCtrl.ID != "LC103")
                {
                    GetONDelay();
                }
            }
            else if (((uiCtrl.ID.IndexOf("PIR130") >= 0) || (uiCtrl.ID.IndexOf("LC101") >= 0)) || (uiCtrl.ID.IndexOf("LC102") >= 0))
            {
                GetONDelay();
            }
        }

        private void LoadVer()
        {
            // The first four lines come from this assembly and from the static IOModule, Utility
            // and Protocol classes, each shown as name.dll Version :version.
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            // Protocol 2 lists the wifi control and other protocols list ioConfig, matching the
            // control btnSetting_Click writes through.
            if (gIO.useProtocol == 2)
            {
                lstAbout.Items.Add(wifi.assemName + ".dll Version :" + wifi.assemVer);
            }
            else
            {
                lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            }
            // PIR130 lists nothing more. LC101 and LC102 add lcAlm, and any other model with
            // hasWDT adds the WDT control.
            if (uiCtrl.ID.IndexOf("PIR130") < 0)
            {
                if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                {
                    lstAbout.Items.Add(lcAlm.assemName + ".dll Version :" + lcAlm.assemVer);
                }
                if (hasWDT)
                {
                    lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
                }
            }
        }

        /// <summary>
        /// Events are ignored until the first activation sets activated, and again after teardown
        /// clears it. Grades 0 and 4 go to the status bar and log. Grades 1 and 20 show the message
        /// and log it. Grade 2 closes the form and grade 3 is an error box. Grades 5, 7 and 8 show
        /// fixed texts. Grade 6 and any other grade are dropped.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // These three titles reach only the status bar, not the commands log.
                        if (((title.IndexOf("Analog Input Under Range") < 0) && (title.IndexOf("Analog Input Exceed Range") < 0)) && (title.IndexOf("Host WDT Timeout") < 0))
                        {
                            evLog.OnMessage(title, message);
                        }
                        // Only grade 0 refreshes the summary.
                        if (grade == 0)
                        {
                            summary.UpdateSummarize();
                        }
                        // For example, title Set with message OK shows "Set==>OK" and replaces the
                        // previous status text.
                        statusBar.Text = title + "==>" + message;
                        // This processes pending messages, including timer ticks and clicks,
                        // before returning to whoever raised the event.
                        Application.DoEvents();
                        break;

                    case 1:
                        // MessageBox.Show is modal, so grades 1, 5, 7, 8 and 20 log only after the
                        // user closes the box. Grades 2 and 3 log before showing it.
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 2:
                        evLog.OnMessage(title, message);
                        // Grade 2 shows a fixed text, with the event's message as the caption and
                        // not its title.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        // runFlag is cleared before Close, so no further pass starts while the
                        // form closes.
                        Close();
                        break;

                    case 6:
                        break;

                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;

                    case 5:
                        // Grades 5, 7 and 8 show a fixed text with the title as the caption. The
                        // message itself is not shown, but it is still logged.
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 8:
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
        /// This is subscribed only with doModel. Before the first activation and after teardown,
        /// the message is dropped without a box.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                // exceptionSource is the message body and msg the caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// The constructor subscribes this when needShow is set. Its body is empty, so a protocol
        /// change does not alter the form.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>
        /// This replaces the status bar text, which grades 0 and 4 of OnConfigEvent and
        /// RunMonitor's catch also write.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        private void rdoC_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This performs one monitoring pass: it maps the DIP labels, then refreshes I/O status by
        /// model. It is driven by tmrRefresh (doModel only) and once by the first activation. It
        /// returns the ticks spent.
        /// </summary>
        public uint RunMonitor()
        {
            int doCh = uiCtrl.DOCh;
            // This is a progress marker for the exception text in the catch. 0 is the DIP read, 1
            // the hardware-config UI, 100 the label mapping (101 for LC104/SC4104/SC6104), 5 after
            // the switches, 6 DI, 7 counter or DO, and 8 latch. Step 7 is used twice, so it alone
            // doesn't tell the counter from DO.
            short step = 0;
            // Both tables are indexed by label slot and rebuilt on every pass. A switch byte of
            // exactly 1 picks tAlarmLabel. A 0, or any other value, picks tSoftForceLabel.
            string[] tAlarmLabel = new string[10];
            string[] tSoftForceLabel = new string[10];
            tAlarmLabel[0] = "DCON";
            tAlarmLabel[1] = "Software Configuration";
            tAlarmLabel[2] = "AA = Base + 16";
            tAlarmLabel[3] = "INIT True";
            tAlarmLabel[4] = "Dust";
            tAlarmLabel[5] = "Sensitivity";
            tAlarmLabel[6] = "Sensitivity";
            tAlarmLabel[7] = "ON Time Control";
            tAlarmLabel[8] = "ON Time Control";
            tAlarmLabel[9] = "ON Time Control";
            tSoftForceLabel[0] = "Modbus RTU";
            tSoftForceLabel[1] = "Hardware Configuration";
            tSoftForceLabel[2] = "AA = Base";
            tSoftForceLabel[3] = "INIT False";
            tSoftForceLabel[4] = "Dawn";
            tSoftForceLabel[5] = "MSB";
            tSoftForceLabel[6] = "LSB";
            tSoftForceLabel[7] = "MSB";
            tSoftForceLabel[8] = "-";
            tSoftForceLabel[9] = "LSB";
            // A fresh false is handed to UpdateDipSwich by ref on each pass, so whatever it leaves
            // there is dropped when the pass ends.
            bool HardwareConfigPre = false;
            if (runFlag)
            {
                try
                {
                    // The tick reading is stored in the field so that the return value can still
                    // use it on later calls that skip the work.
                    startLoopTime = gIO.GetTicks();
                    // gIO.updateFinished stays false for the whole pass. timer1_Tick and
                    // frm_LC_Closing only set quit and unsubscribe once it is true again, so
                    // closing during a pass defers the teardown.
                    gIO.updateFinished = false;
                    // flag2 first holds the remote-offline test and is then reused for the
                    // hasDipSW and protocol 0 test. A remote module in offline mode skips the
                    // whole switch section and goes straight to the I/O refresh.
                    bool flag2 = gIO.isRemote && gIO.isOffline;
                    if (!flag2)
                    {
                        flag2 = hasDipSW && (gIO.useProtocol == 0);
                        // Switches are read when the module is not remote-offline and either
                        // hasDipSW holds with protocol 0, or the ID is LC104, SC4104, SC6104 or
                        // PIR130 on any protocol. hasDipSW starts true and is not changed in this
                        // file.
                        if (flag2 || ((((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104")) || (((uiCtrl.ID == "SC6104") || (uiCtrl.ID.IndexOf("PIR130") >= 0)))) || (uiCtrl.ID.IndexOf("PIR130") >= 0)))
                        {
                            // Protocol 2 skips the switches entirely. The labels and
                            // btnSetting.Enabled keep whatever they last showed.
                            if (gIO.useProtocol != 2)
                            {
                                step = 0;
                                // dipArray is refilled here, before any label mapping below reads
                                // it.
                                dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref HardwareConfigPre);
                                step = 1;
                                // ConfigCtrl updates its own page from the same hardwareConfig
                                // value before Set's enabled state is changed.
                                ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                                // Set stays disabled while the switches report hardware
                                // configuration. This is re-evaluated on every pass, so flipping
                                // the switch re-enables it on the next tick.
                                btnSetting.Enabled = !hardwareConfig;
                                step = 100;
                                // LC101 and LC102 show switch i on label 3-i. For example,
                                // dipArray[0] drives lbBit[3] ("INIT True/False"), and dipArray[3]
                                // drives lbBit[0] ("DCON"/"Modbus RTU").
                                if (uiCtrl.ID.IndexOf("LC101") >= 0)
                                {
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                // This is a separate if, not an else-if. For an LC101 ID the chain
                                // below is still tested, but none of its IDs match, so only the
                                // block above applies.
                                if (uiCtrl.ID.IndexOf("LC102") >= 0)
                                {
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID == "LC103")
                                {
                                    // LC103 swaps the lower two switches relative to LC101:
                                    // dipArray[0] goes to lbBit[2] and dipArray[1] to lbBit[3].
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
                                {
                                    // LC104, SC4104 and SC6104 map switch i straight to label i.
                                    step = 0x65;
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID == "LC131")
                                {
                                    // LC131 reads the switch state from dipSW instead of dipArray,
                                    // and gives label i the text of slot 3-i. For example, switch
                                    // 0 shows "INIT True/False" on lbBit[0].
                                    if (dipSW.GetDipStatus(0) == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[3];
                                    }
                                    if (dipSW.GetDipStatus(1) == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[2];
                                    }
                                    if (dipSW.GetDipStatus(2) == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[1];
                                    }
                                    if (dipSW.GetDipStatus(3) == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                                {
                                    short[] PIR130_MotionOnDelayT = new short[8];
                                    PIR130_MotionOnDelayT[0] = 6;
                                    PIR130_MotionOnDelayT[1] = 0x10;
                                    PIR130_MotionOnDelayT[2] = 0x21;
                                    PIR130_MotionOnDelayT[3] = 0x42;
                                    PIR130_MotionOnDelayT[4] = 0x83;
                                    PIR130_MotionOnDelayT[5] = 0x106;
                                    PIR130_MotionOnDelayT[6] = 0x20c;
                                    PIR130_MotionOnDelayT[7] = 0x419;
                                    string[] PIR130_MotionSensitivity = new string[4];
                                    PIR130_MotionSensitivity[0] = "Maximum";
                                    PIR130_MotionSensitivity[1] = "High";
                                    PIR130_MotionSensitivity[2] = "Low";
                                    PIR130_MotionSensitivity[3] = "Minimum";
                                    // PIR130 uses labels 0 to 9. It hides 5, 7 and 8 so that the
                                    // 2-switch and 3-switch groups each show one decoded text, on
                                    // labels 6 and 9.
                                    lbBit[5].Visible = false;
                                    lbBit[7].Visible = false;
                                    lbBit[8].Visible = false;
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[4] == 1)
                                    {
                                        lbBit[4].Text = tAlarmLabel[4];
                                    }
                                    else
                                    {
                                        lbBit[4].Text = tSoftForceLabel[4];
                                    }
                                    // The two switches form a 2-bit index with switch 5 as the
                                    // high bit. For example, dipArray[5]=1 and dipArray[6]=0 give
                                    // 2, shown as "Low Sensitivity". Each entry must be 0 or 1. A
                                    // larger value runs past the four names, and the exception
                                    // lands in the catch below with step still at 100.
                                    short pirMotionSentivity = (short) (dipArray[6] + (dipArray[5] * 2));
                                    lbBit[6].Text = PIR130_MotionSensitivity[pirMotionSentivity] + " Sensitivity";
                                    // Three switches form a 3-bit index with switch 7 as the high
                                    // bit. For example, 7=1, 8=0 and 9=1 give 4+0+1 = 5, shown as
                                    // "ON Time 262 Sec" from the eight-entry table above. Entries
                                    // above 1 run past the table, as with the sensitivity index.
                                    short onDelay = (short) ((dipArray[9] + (dipArray[8] * 2)) + (dipArray[7] * 4));
                                    lbBit[9].Text = "ON Time " + PIR130_MotionOnDelayT[onDelay].ToString() + " Sec";
                                }
                            }
                            step = 5;
                        }
                    }
                    // This refresh runs on every pass that reaches it, whether or not the switches
                    // were read.
                    if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                    {
                        pir.UpdateIOStatus(gIO);
                    }
                    else if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                    {
                        // For example, one LC101 pass online with firmware 0xA100 and hasWDT runs
                        // DI, latch, a 2 ms pause, counter, DO, another 2 ms pause, AI, WDT, and
                        // then the 20 ms sleep at the end, 24 ms of sleep in all.
                        lcAlm.UpdateDI();
                        lcAlm.UpdateDILatch();
                        // These short pauses sit between consecutive module reads. Like every
                        // Sleep here, they block the UI thread for their length.
                        Thread.Sleep(2);
                        lcAlm.UpdateCnt();
                        lcAlm.UpdateDO();
                        if (uiCtrl.Firmware >= 0xa100)
                        {
                            Thread.Sleep(2);
                            lcAlm.UpdateLCAI();
                        }
                        if (hasWDT)
                        {
                            wdt.UpdateWDT();
                            // The extra pause after the WDT read happens only offline: 5 ms in
                            // this branch and 10 ms in the other.
                            if (gIO.isOffline)
                            {
                                Thread.Sleep(5);
                            }
                        }
                    }
                    else
                    {
                        if (uiCtrl.ID == "LC131")
                        {
                            // Alarm state is read before DO and handed to doCtl first. That way
                            // the DO refresh later in this same pass already sees the lock bits.
                            lockBit = diAlm.UpdateAlarmStatus();
                            doCtl.EnableAlarmLock(lockBit);
                        }
                        // Each refresh in this branch is skipped when its channel count is zero.
                        // Only LC131 reads alarm state first.
                        if (gIO.module.aiCh > 0)
                        {
                            ai.UpdateAI();
                        }
                        if (hasWDT)
                        {
                            wdt.UpdateWDT();
                            if (gIO.isOffline)
                            {
                                Thread.Sleep(10);
                            }
                        }
                        if (gIO.module.diCh > 0)
                        {
                            step = 6;
                            di.UpdateDI();
                            // Counter and latch are refreshed only where both controls exist. In
                            // ConfigID only the LC131 branch creates them.
                            if (((((diCnt != null) && (diLatch != null)) && ((uiCtrl.ID != "LC104") && (uiCtrl.ID != "SC4104"))) && ((uiCtrl.ID != "LC103") && (uiCtrl.ID != "SC6104"))) && (uiCtrl.ID.IndexOf("PIR130") < 0))
                            {
                                step = 7;
                                diCnt.UpdateCnt();
                                step = 8;
                                diLatch.UpdateDILatch();
                            }
                        }
                        if (gIO.module.doCh > 0)
                        {
                            step = 7;
                            doCtl.UpdateDO();
                        }
                    }
                    // This runs on the UI thread from tmrRefresh and frm_LC_Activated. The 20 ms
                    // sleep blocks the form on every pass and is counted in oneLoopTime.
                    Thread.Sleep(20);
                }
                catch (Exception exception)
                {
                    // For example, a failure in di.UpdateDI shows "RunMonitor Exception at step  6
                    // " followed by the exception text. The pass still records its time below.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exception.Message;
                }
                // oneLoopTime includes every sleep in the pass, and tmrRefresh_Tick builds the
                // next interval from it.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                // Even when no work runs, the flag is raised so that a pending teardown in
                // timer1_Tick or Closing can proceed.
                gIO.updateFinished = true;
            }
            // This is set on every call, including calls that skip the work. frm_LC_Closing is the
            // only place in this class that clears it.
            gIO.hasFinishFirstUpdate = true;
            // When runFlag is false, startLoopTime is not refreshed, so the result is measured
            // from the start of the last pass that ran.
            return (uint) (gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// This does the same work as RunMonitor but repeats until runFlag clears.
        /// Application.DoEvents on each pass lets Exit and Closing clear runFlag. An exception is
        /// shown in the status bar and the loop goes on.
        /// </summary>
        private void RunModel()
        {
            // Unlike RunMonitor, this loop never changes gIO.updateFinished, startLoopTime,
            // oneLoopTime or hasFinishFirstUpdate, so the Closing teardown does not wait for its
            // passes.
            int doCh = uiCtrl.DOCh;
            short step = 0;
            string[] tAlarmLabel = new string[10];
            string[] tSoftForceLabel = new string[10];
            tAlarmLabel[0] = "DCON";
            tAlarmLabel[1] = "Software Configuration";
            tAlarmLabel[2] = "AA = Base + 16";
            tAlarmLabel[3] = "INIT True";
            tAlarmLabel[4] = "Dust";
            tAlarmLabel[5] = "Sensitivity";
            tAlarmLabel[6] = "Sensitivity";
            tAlarmLabel[7] = "ON Time Control";
            tAlarmLabel[8] = "ON Time Control";
            tAlarmLabel[9] = "ON Time Control";
            tSoftForceLabel[0] = "Modbus RTU";
            tSoftForceLabel[1] = "Hardware Configuration";
            tSoftForceLabel[2] = "AA = Base";
            tSoftForceLabel[3] = "INIT False";
            tSoftForceLabel[4] = "Dawn";
            tSoftForceLabel[5] = "MSB";
            tSoftForceLabel[6] = "LSB";
            tSoftForceLabel[7] = "MSB";
            tSoftForceLabel[8] = "-";
            tSoftForceLabel[9] = "LSB";
            bool HardwareConfigPre = false;
            // runFlag is tested only at the top, so a pass already under way runs to its end
            // before the loop exits.
            while (runFlag)
            {
                try
                {
                    // The switch section below repeats RunMonitor's tests and label mapping, so a
                    // change to one copy has to be made in the other as well.
                    bool flag2 = gIO.isRemote && gIO.isOffline;
                    if (!flag2)
                    {
                        flag2 = hasDipSW && (gIO.useProtocol == 0);
                        if (flag2 || ((((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104")) || (((uiCtrl.ID == "SC6104") || (uiCtrl.ID.IndexOf("PIR130") >= 0)))) || (uiCtrl.ID.IndexOf("PIR130") >= 0)))
                        {
                            if (gIO.useProtocol != 2)
                            {
                                step = 0;
                                // dipArray and the four hardware fields are shared with
                                // RunMonitor, so whichever method ran last leaves its values in
                                // them.
                                dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref HardwareConfigPre);
                                step = 1;
                                ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                                btnSetting.Enabled = !hardwareConfig;
                                step = 100;
                                if (uiCtrl.ID.IndexOf("LC101") >= 0)
                                {
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                if (uiCtrl.ID.IndexOf("LC102") >= 0)
                                {
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID == "LC103")
                                {
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if ((uiCtrl.ID == "LC104") || (uiCtrl.ID == "SC4104") || (uiCtrl.ID == "SC6104"))
                                {
                                    step = 0x65;
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID == "LC131")
                                {
                                    if (dipSW.GetDipStatus(0) == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[3];
                                    }
                                    if (dipSW.GetDipStatus(1) == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[2];
                                    }
                                    if (dipSW.GetDipStatus(2) == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[1];
                                    }
                                    if (dipSW.GetDipStatus(3) == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[0];
                                    }
                                }
                                else if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                                {
                                    short[] PIR130_MotionOnDelayT = new short[8];
                                    PIR130_MotionOnDelayT[0] = 6;
                                    PIR130_MotionOnDelayT[1] = 0x10;
                                    PIR130_MotionOnDelayT[2] = 0x21;
                                    PIR130_MotionOnDelayT[3] = 0x42;
                                    PIR130_MotionOnDelayT[4] = 0x83;
                                    PIR130_MotionOnDelayT[5] = 0x106;
                                    PIR130_MotionOnDelayT[6] = 0x20c;
                                    PIR130_MotionOnDelayT[7] = 0x419;
                                    string[] PIR130_MotionSensitivity = new string[4];
                                    PIR130_MotionSensitivity[0] = "Maximum";
                                    PIR130_MotionSensitivity[1] = "High";
                                    PIR130_MotionSensitivity[2] = "Low";
                                    PIR130_MotionSensitivity[3] = "Minimum";
                                    lbBit[5].Visible = false;
                                    lbBit[7].Visible = false;
                                    lbBit[8].Visible = false;
                                    if (dipArray[0] == 1)
                                    {
                                        lbBit[0].Text = tAlarmLabel[0];
                                    }
                                    else
                                    {
                                        lbBit[0].Text = tSoftForceLabel[0];
                                    }
                                    if (dipArray[1] == 1)
                                    {
                                        lbBit[1].Text = tAlarmLabel[1];
                                    }
                                    else
                                    {
                                        lbBit[1].Text = tSoftForceLabel[1];
                                    }
                                    if (dipArray[2] == 1)
                                    {
                                        lbBit[2].Text = tAlarmLabel[2];
                                    }
                                    else
                                    {
                                        lbBit[2].Text = tSoftForceLabel[2];
                                    }
                                    if (dipArray[3] == 1)
                                    {
                                        lbBit[3].Text = tAlarmLabel[3];
                                    }
                                    else
                                    {
                                        lbBit[3].Text = tSoftForceLabel[3];
                                    }
                                    if (dipArray[4] == 1)
                                    {
                                        lbBit[4].Text = tAlarmLabel[4];
                                    }
                                    else
                                    {
                                        lbBit[4].Text = tSoftForceLabel[4];
                                    }
                                    // This is the same 2-bit index as in RunMonitor: switch 5 is
                                    // the high bit and switch 6 the low bit, for a range of 0 to
                                    // 3.
                                    short pirMotionSentivity = (short) (dipArray[6] + (dipArray[5] * 2));
                                    lbBit[6].Text = PIR130_MotionSensitivity[pirMotionSentivity] + " Sensitivity";
                                    // This is the same 3-bit index as in RunMonitor: switches 7, 8
                                    // and 9 weigh 4, 2 and 1, for a range of 0 to 7.
                                    short onDelay = (short) ((dipArray[9] + (dipArray[8] * 2)) + (dipArray[7] * 4));
                                    lbBit[9].Text = "ON Time " + PIR130_MotionOnDelayT[onDelay].ToString() + " Sec";
                                }
                            }
                            step = 5;
                        }
                    }
                    // The refresh order matches RunMonitor's, including the 2 ms pauses and the
                    // offline pauses after the WDT read.
                    if (uiCtrl.ID.IndexOf("PIR130") >= 0)
                    {
                        pir.UpdateIOStatus(gIO);
                    }
                    else if ((uiCtrl.ID.IndexOf("LC101") >= 0) || (uiCtrl.ID.IndexOf("LC102") >= 0))
                    {
                        lcAlm.UpdateDI();
                        lcAlm.UpdateDILatch();
                        Thread.Sleep(2);
                        lcAlm.UpdateCnt();
                        lcAlm.UpdateDO();
                        if (uiCtrl.Firmware >= 0xa100)
                        {
                            Thread.Sleep(2);
                            lcAlm.UpdateLCAI();
                        }
                        if (hasWDT)
                        {
                            wdt.UpdateWDT();
                            if (gIO.isOffline)
                            {
                                Thread.Sleep(5);
                            }
                        }
                    }
                    else
                    {
                        if (uiCtrl.ID == "LC131")
                        {
                            lockBit = diAlm.UpdateAlarmStatus();
                            doCtl.EnableAlarmLock(lockBit);
                        }
                        if (gIO.module.aiCh > 0)
                        {
                            ai.UpdateAI();
                        }
                        if (hasWDT)
                        {
                            wdt.UpdateWDT();
                            if (gIO.isOffline)
                            {
                                Thread.Sleep(10);
                            }
                        }
                        if (gIO.module.diCh > 0)
                        {
                            step = 6;
                            di.UpdateDI();
                            if (((((diCnt != null) && (diLatch != null)) && ((uiCtrl.ID != "LC104") && (uiCtrl.ID != "SC4104"))) && ((uiCtrl.ID != "LC103") && (uiCtrl.ID != "SC6104"))) && (uiCtrl.ID.IndexOf("PIR130") < 0))
                            {
                                step = 7;
                                diCnt.UpdateCnt();
                                step = 8;
                                diLatch.UpdateDILatch();
                            }
                        }
                        if (gIO.module.doCh > 0)
                        {
                            step = 7;
                            doCtl.UpdateDO();
                        }
                    }
                    // Each iteration sleeps 5 ms, not RunMonitor's 20, and then pumps messages so
                    // that Exit, Closing and clicks are handled between passes. A tmrRefresh tick
                    // handled here runs RunMonitor nested inside this loop.
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception exception)
                {
                    // The exception is reported with the same RunMonitor text and step marker, and
                    // the loop continues with its next pass while runFlag holds.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exception.Message;
                }
            }
        }

        /// <summary>
        /// This overwrites an ini file named from Utility.ToIOParameter(gIO) in
        /// Document.searchResultPath. It runs on protocol 0 only.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string filePath = Document.searchResultPath;
                string search = Utility.ToIOParameter(gIO) + ".ini";
                Log myLog = new Log(filePath, search);
                // The file is opened for overwrite with the [SYSTEM] header, and then the
                // [COMMENTS] section, TOTAL line and command lines are written in one Overwrite
                // call.
                myLog.OpenOverwrite("[SYSTEM]");
                List<string> sList = new List<string>();
                sList.Add("[COMMENTS]");
                // The comment lines come from the static OffLineIO.INIComment and are copied as
                // they are, in order.
                foreach (string s in OffLineIO.INIComment)
                {
                    sList.Add(s);
                }
                // The count is written in hex: 26 commands give "TOTAL=1A". An empty list gives
                // "TOTAL=0" and no entries.
                sList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int cnt = 0;
                // Titles are paired by position. offlineTitleList must be at least as long as
                // offlineCmdList, or the indexer throws ArgumentOutOfRangeException.
                foreach (string s in gIO.offlineCmdList)
                {
                    // Each line is written as title=command. For example, the third title and
                    // third command form the third entry after TOTAL.
                    sList.Add(string.Format("{0}={1}", gIO.offlineTitleList[cnt], s));
                    cnt++;
                }
                myLog.Overwrite(sList);
            }
        }

        /// <summary>
        /// btnSetting_Click passes "C" or "F" from the radio state. No read-back happens here;
        /// LoadConfig reads the format.
        /// </summary>
        public short SetDisplayFormat(string format)
        {
            short rt = 0;
            CmdDebug cmdFrm = new CmdDebug("SetDisplayFormat");
            // btnSetting_Click ignores this result, so a failed format write does not stop the ON
            // delay and configuration writes that follow.
            rt = AIProtocol.SetDisplayFormat(gIO, ref cmdFrm, format);
            return rt;
        }

        /// <summary>
        /// After a successful write, GetONDelay shows the value the module reports.
        /// </summary>
        private short SetONDelay(short dly)
        {
            short rt = 0;
            CmdDebug cmdFrm = new CmdDebug("SetONDelayTime");
            // The value sent is converted from txtOnDelay.Text at this point. Text that cannot be
            // parsed throws out of this method into btnSetting_Click's catch. As with
            // SetDisplayFormat, btnSetting_Click does not check the result.
            rt = DIOProtocol.SetONDelayTime(gIO, ref cmdFrm, Convert.ToInt16(txtOnDelay.Text.ToString()));
            if (rt == 0)
            {
                GetONDelay();
            }
            return rt;
        }

        /// <summary>
        /// This is wired to the tab control in InitializeComponent. Its body is empty, so changing
        /// pages triggers no reads.
        /// </summary>
        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tbConfiguration_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After Closing on OSPlatform 0, this ticks every 10 ms until the current pass reports
        /// finished. It then tears down once and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // This counts the ticks spent waiting. No limit is applied, so the timer keeps ticking
            // every 10 ms until a pass reports finished.
            waitTicks++;
            if (gIO.updateFinished)
            {
                // quit is set on the shared CIO only once the pass has ended, together with the
                // form-level flags that let shutdown go ahead.
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;
                // ProtocolChangedEvent is removed without the needShow check the constructor used.
                // The other two removals mirror its doModel check.
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
                }
                // The timer stops itself, so the teardown above runs once even though the tick
                // interval is short.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// This restores and focuses the form. gotFocus is set from the fifth call on, once the
        /// mouse has moved over the form, or when Var.ui_activated is set, which is consumed here.
        /// </summary>
        public void UI_Activated()
        {
            // Show and the Normal window state bring back a minimized or maximized form before it
            // is activated and given focus.
            if (base.WindowState != FormWindowState.Normal)
            {
                Show();
                base.WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();
            updateCount++;
            if ((updateCount >= 5) || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// This reloads everything from the module and is called from frm_LC_Load. wdt and diCnt
        /// exist only for some models, hence the null checks.
        /// </summary>
        public void UIRefresh()
        {
            // Remote modules get their title here as well as in Load, in the same format with the
            // firmware as four hex digits.
            if (gIO.isRemote)
            {
                Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            // GetConfig runs here on every protocol, and LoadConfig calls it again unless the
            // protocol is 2.
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            LoadConfig();
            if (wdt != null)
            {
                wdt.GetWDTConfig();
            }
            if ((gIO.module.diCh > 0) && (diCnt != null))
            {
                diCnt.CheckDICntBytes(0);
            }
            summary.UpdateSummarize();
        }

        /// <summary>
        /// This runs on the first activation only. It lets events through, sets runFlag and runs
        /// one pass at once. Later passes come from tmrRefresh, which is enabled only with doModel.
        /// </summary>
        private void frm_LC_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                // OnActivateUIEvent is raised before activated is set, so OnConfigEvent and
                // OnExceptionMessage drop any event raised during that call.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                // The first pass runs here on the UI thread, so the form does not respond for its
                // length, the 20 ms sleep included.
                RunMonitor();
            }
        }

        private void frm_LC_Closing(object sender, CancelEventArgs e)
        {
            // Clearing runFlag first means any RunMonitor call from here on skips its work.
            runFlag = false;
            // tmrRefresh is stopped so that no new RunMonitor pass starts from the timer while
            // teardown waits.
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // On other platforms there is one check after 200 ms. If the pass is still running
            // then, timer1 does the teardown once it ends. e.Cancel is never set, so the form
            // closes either way.
            if (Utility.OSPlatform == 0)
            {
                // On OSPlatform 0 the teardown always happens in timer1_Tick and never inside this
                // handler.
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                // The 200 ms sleep blocks the UI thread before gIO.updateFinished is checked once.
                Thread.Sleep(200);
                waitTicks++;
                if (gIO.updateFinished)
                {
                    // Unlike timer1_Tick, this branch does not set runFlag, because the top of the
                    // handler has already cleared it.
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

        private void frm_LC_Load(object sender, EventArgs e)
        {
            // The About page is taken out of the tab control before anything else.
            tabAI.Controls.Remove(tbAbout);
            try
            {
                // For example, at the designer sizes Set is 215 by 28 and the page is 865 wide, so
                // the local placement puts Set's left edge at 865 - 215 - 30 = 620.
                if (!gIO.module.ru87K)
                {
                    if (gIO.isRemote)
                    {
                        // Remote modules without ru87K move Set off the Configuration page onto
                        // the form, 10 pixels right of Exit, with iniComment beside it.
                        tbConfiguration.Controls.Remove(btnSetting);
                        Controls.Add(btnSetting);
                        btnSetting.Location = new Point(btnExit.Left + (btnExit.Width + 10), btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";
                        iniCtrl = new iniComment(gIO);
                        Controls.Add(iniCtrl);
                        iniCtrl.Location = new Point(btnSetting.Left + (btnSetting.Width + 10), btnSetting.Top);
                        iniCtrl.Height = btnSetting.Height + 10;
                        // AdjustUI is handed Set after both controls are placed. iniCtrl is 10
                        // pixels taller than Set and starts 10 pixels to its right.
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
                // Set takes Exit's height in every case, so the remote layout keeps the two
                // buttons level on the same top.
                btnSetting.Height = btnExit.Height;
                // The form fits around Exit and the status bar with 35 pixels to spare. Its width
                // is the page's right edge plus 25.
                Height = (btnExit.Top + btnExit.Height) + statusBar.Height + 0x23;
                Width = (tbConfiguration.Left + tbConfiguration.Width) + 0x19;
                // GetUIText runs before the language save below and before LoadUIText replaces the
                // texts.
                uiCtrl.GetUIText();
                // The first time per CIO, the English texts from GetUIText are saved before
                // LoadUIText applies the selected language.
                if (!gIO.LangSaved)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                // UIRefresh sits inside the same try, so a failed module read is reported as an
                // exception at form load, and the title and polling setup below still run.
                UIRefresh();
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "Exception at Form Load");
            }
            string titlePrefix = string.Empty;
            if (gIO.useProtocol == 2)
            {
                // On protocol 2 the title starts with the module's IP address, then the TCP port
                // in brackets, then a space.
                titlePrefix = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }
            if (gIO.isRemote)
            {
                // Firmware is shown as four hex digits: 0xA100 gives "Firmware[A100]".
                Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else if (gIO.isOffline && !gIO.isRemote)
            {
                Text = uiCtrl.ID + " [Offline Configuration]";
            }
            else
            {
                // For example, LC104 with firmware 0x0203 on protocol 0 gets the title "LC104
                // Firmware[0203]".
                Text = titlePrefix + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }
            tabAI.SelectedIndex = 0;
            if (gIO.doModel)
            {
                // Polling starts at 2000 ms. After the first pass, tmrRefresh_Tick replaces this
                // with the measured loop time plus 100.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 0x7d0;
            }
        }

        private void frm_LC_MouseMove(object sender, MouseEventArgs e)
        {
            // The handler is attached to the form, so WinForms raises it only while the pointer is
            // over the form's own client area, not over child controls such as the tab control.
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // btnSetting_Click raises Var.waitFlag for the length of a write. Skipping the tick
            // here keeps monitoring commands from interleaving with that write.
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared on every tick that waitFlag does not block, whether or
                // not a pass then runs.
                Var.canUpdate = false;
                // While gIO.stopUpdate is set, ticks keep arriving at the last interval but run no
                // pass.
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100.0;
                    // The interval follows the last measured pass. A pass of 150 sets the next
                    // tick 250 ms later, so the gap between polls grows with the module's response
                    // time.
                    tmrRefresh.Interval = (int) Var.maxLooptime;
                }
            }
        }
    }
}
