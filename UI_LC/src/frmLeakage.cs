/*
 * Builds a tabbed window for a leakage-detection module, with a configuration page, a per-channel
 * page of alarm-mode combos and status lamps, and an event log page. The constructor creates the
 * controls, Load reads the configuration and calls UIRefresh for the channel settings, and the
 * first Activated starts RunMonitor, which tmrRefresh then repeats every 2 seconds for modal
 * windows. Button handlers raise Var.waitFlag around each command so the timer skips polling while
 * a command runs, and they read the settings back afterwards. Closing stops polling and removes
 * the EventCenter handlers only when no pass is in progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The window of the leakage modules (LC291, iSN101) that LC_Leakage opens, with the members
    /// that class calls, laid out like frmPIR231: the module configuration (ConfigCtrl), the
    /// leakage and wire-break alarm mode of each channel (@AARACn, @AADACn/EAMCn/EALCn), their
    /// alarm status (@AARAO), the latch clear (@AACA) and the leakage index (@AALT).
    /// </summary>
    public class frmLeakage : Form
    {
        public CIO gIO;
        public bool updateFinished = true;
        public bool canShutdown = false;
        public bool gotFocus = false;

        /// <summary>
        /// The combo item order is the mode number the module reports. The first letter of each
        /// name (D, M or L) is what gets sent when a mode is set.
        /// </summary>
        private static readonly string[] AlarmModes = { "Disable", "Momentary", "Latch" };
        private bool OfflineFlag;
        private bool runFlag = false;
        private bool activated = false;
        private bool frmActivated = false;
        private bool keyPressed = false;
        private int updateCount = 0;
        private int chCount;
        private double startLoopTime;
        /// <summary>
        /// useTT and useFF are filled by ConfigCtrl.GetConfig on each reload and passed back to it
        /// on the next one.
        /// </summary>
        private byte useTT = 0;
        private byte useFF = 0;

        private ConfigCtrl ioConfig;
        private eventLog evLog;
        private TabControl tabAI;
        private TabPage tbConfiguration, tbLeakage, tbEvent;
        private ComboBox[] cboLeakMode, cboWireMode;
        private PictureBox[] picLeak, picWire;
        private TextBox txtLeakIndex, txtLeakValue;
        private Button btnSetting, btnSetAlarm, btnClearLatch, btnSetIndex;
        private StatusBar statusBar;
        private Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        public frmLeakage(CIO io, bool ifOffline)
        {
            canShutdown = false;
            gIO = io;
            gIO.isOffline = ifOffline;
            OfflineFlag = ifOffline;
            // chCount is clamped to 1..4 whatever module.aiCh reports, so aiCh 8 gives 4 rows and
            // aiCh 0 gives 1. It must be set before InitializeComponent, which sizes the
            // per-channel arrays and rows from it.
            chCount = Math.Max(1, Math.Min(4, (int)gIO.module.aiCh));
            InitializeComponent();
            // These subscriptions are undone in frmLeakage_Closing.
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            if (gIO.doModel == true)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            try
            {
                // Built after InitializeComponent because it goes onto tbConfiguration. btnSetting
                // is then placed 10 pixels to its right, with the button's bottom edge aligned to
                // the control's bottom edge.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, true, false);
                tbConfiguration.Controls.Add(ioConfig);
                btnSetting.Location = new Point(ioConfig.Right + 10, ioConfig.Bottom - btnSetting.Height);
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
            }
            catch (Exception ex)
            {
                // The error is reported and construction continues, so the window still opens.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
            this.Text = gIO.module.ID + " Firmware[" + gIO.module.Firmware + "]" + (OfflineFlag ? " [Offline Configuration]" : "");
        }

        /// <summary>
        /// Builds the controls in code. Each channel row sits 30 pixels below the last, starting at
        /// 35. With 4 channels the rows sit at 35, 65, 95 and 125, the two buttons at y = 165, and
        /// the index and present-value rows below them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabAI = new TabControl();
            tbConfiguration = new TabPage("Configuration");
            tbLeakage = new TabPage("Leakage");
            tbEvent = new TabPage("Event");
            statusBar = new StatusBar();
            tmrRefresh = new Timer(components);
            btnSetting = NewButton(tbConfiguration, "Set", 0, 0, new EventHandler(btnSetting_Click));

            cboLeakMode = new ComboBox[chCount];
            cboWireMode = new ComboBox[chCount];
            picLeak = new PictureBox[chCount];
            picWire = new PictureBox[chCount];
            NewLabel("Leakage Alarm", 90, 10);
            NewLabel("Wire Break Alarm", 250, 10);
            for (int i = 0; i < chCount; i++)
            {
                int top = 35 + i * 30;
                NewLabel("CH" + i, 10, top);
                cboLeakMode[i] = NewCombo(60, top);
                picLeak[i] = NewLed(190, top);
                cboWireMode[i] = NewCombo(220, top);
                picWire[i] = NewLed(350, top);
            }
            int y = 45 + chCount * 30;
            btnSetAlarm = NewButton(tbLeakage, "Set Alarm Mode", 60, y, new EventHandler(btnSetAlarm_Click));
            btnClearLatch = NewButton(tbLeakage, "Clear Latch", 220, y, new EventHandler(btnClearLatch_Click));
            NewLabel("Leakage Index", 10, y + 45);
            txtLeakIndex = new TextBox();
            txtLeakIndex.SetBounds(110, y + 42, 60, 20);
            btnSetIndex = NewButton(tbLeakage, "Set", 180, y + 40, new EventHandler(btnSetIndex_Click));
            NewLabel("Present Value", 10, y + 80);
            txtLeakValue = new TextBox();
            txtLeakValue.SetBounds(110, y + 77, 60, 20);
            txtLeakValue.ReadOnly = true;
            tbLeakage.Controls.Add(txtLeakIndex);
            tbLeakage.Controls.Add(txtLeakValue);

            tabAI.Controls.Add(tbConfiguration);
            tabAI.Controls.Add(tbLeakage);
            tabAI.Controls.Add(tbEvent);
            tabAI.SetBounds(8, 8, 640, 420);
            tmrRefresh.Interval = 2000;
            tmrRefresh.Tick += new EventHandler(tmrRefresh_Tick);

            this.ClientSize = new Size(656, 460);
            this.Controls.Add(tabAI);
            this.Controls.Add(statusBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Load += new EventHandler(frmLeakage_Load);
            this.Activated += new EventHandler(frmLeakage_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmLeakage_Closing);
            this.MouseMove += new MouseEventHandler(frmLeakage_MouseMove);
        }

        /// <summary>
        /// All labels go onto tbLeakage, 3 pixels lower than the given y, so they line up with the
        /// combos and buttons placed at the same y.
        /// </summary>
        private void NewLabel(string text, int x, int y)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.Location = new Point(x, y + 3);
            lb.AutoSize = true;
            tbLeakage.Controls.Add(lb);
        }

        /// <summary>
        /// DropDownList allows only the three AlarmModes entries to be chosen, so SelectedIndex is
        /// either -1 (nothing chosen) or 0..2.
        /// </summary>
        private ComboBox NewCombo(int x, int y)
        {
            ComboBox cbo = new ComboBox();
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo.Items.AddRange(AlarmModes);
            cbo.SetBounds(x, y, 120, 20);
            tbLeakage.Controls.Add(cbo);
            return cbo;
        }

        /// <summary>
        /// Gray is the off state. RunMonitor turns a lamp red while its alarm bit is set.
        /// </summary>
        private PictureBox NewLed(int x, int y)
        {
            PictureBox pic = new PictureBox();
            pic.SetBounds(x, y, 20, 20);
            pic.BackColor = Color.Gray;
            tbLeakage.Controls.Add(pic);
            return pic;
        }

        /// <summary>
        /// Unlike the other helpers, this one takes the target page, because btnSetting goes onto
        /// the configuration page and not tbLeakage.
        /// </summary>
        private Button NewButton(TabPage page, string text, int x, int y, EventHandler click)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.SetBounds(x, y, 120, 28);
            btn.Click += click;
            page.Controls.Add(btn);
            return btn;
        }

        private void frmLeakage_Load(object sender, EventArgs e)
        {
            try
            {
                // GetConfig fills gIO and the two type-code bytes before UIRefresh reads the
                // channel settings.
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
                UIRefresh();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at Form Load");
            }
            // Only modal windows poll on their own timer. Otherwise RunMonitor runs only when it
            // is called from outside this class.
            if (gIO.doModel == true)
                tmrRefresh.Enabled = true;
        }

        /// <summary>Reads the alarm mode of each channel and the leakage index setting.</summary>
        public void UIRefresh()
        {
            // mode is reused for every read. The group argument 0 fills the leakage combo and 1
            // fills the wire-break combo. A failed read leaves that combo unchanged.
            short mode = 0, index = 0;
            for (short i = 0; i < chCount; i++)
            {
                CmdDebug cmd = new CmdDebug("Get");
                // The returned mode is used directly as SelectedIndex, so the module must report a
                // value from 0 to 2.
                if (AIProtocol.Get_LeakageAlarmMode(gIO, ref cmd, 0, i, ref mode) == 0)
                    cboLeakMode[i].SelectedIndex = mode;
                cmd = new CmdDebug("Get");
                if (AIProtocol.Get_LeakageAlarmMode(gIO, ref cmd, 1, i, ref mode) == 0)
                    cboWireMode[i].SelectedIndex = mode;
            }
            CmdDebug dbg = new CmdDebug("Get");
            // The argument 1 reads the stored index setting. RunMonitor passes 0 instead, to read
            // the present value into txtLeakValue.
            if (AIProtocol.GetLeakIndex(gIO, ref dbg, 1, ref index) == 0)
                txtLeakIndex.Text = index.ToString();
        }

        /// <summary>
        /// One polling pass: the alarm status of each channel and the present leakage value.
        /// Returns the elapsed ticks; gIO.updateFinished is false during the pass.
        /// </summary>
        public uint RunMonitor()
        {
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            // While offline, or before the first activation sets runFlag, no commands are sent and
            // oneLoopTime keeps its old value, but both finished flags are still set below.
            if (runFlag == true && !OfflineFlag)
            {
                try
                {
                    uint leak = 0, wire = 0;
                    // The status bits are unpacked into 32-entry arrays, and only the first
                    // chCount entries (at most 4) are shown.
                    byte[] leakBit = new byte[32], wireBit = new byte[32];
                    short index = 0;
                    CmdDebug cmd = new CmdDebug("Read");
                    if (AIProtocol.Get_Leakage_AlarmStatus(gIO, ref cmd, ref leak, ref wire, leakBit, wireBit) == 0)
                    {
                        for (int i = 0; i < chCount; i++)
                        {
                            // A cleared bit turns the lamp back to gray, so a momentary alarm goes
                            // dark on the first pass after it ends.
                            picLeak[i].BackColor = leakBit[i] != 0 ? Color.Red : Color.Gray;
                            picWire[i].BackColor = wireBit[i] != 0 ? Color.Red : Color.Gray;
                        }
                    }
                    cmd = new CmdDebug("Read");
                    if (AIProtocol.GetLeakIndex(gIO, ref cmd, 0, ref index) == 0)
                        txtLeakValue.Text = index.ToString();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            // This is set on every path, including after a caught exception, because Closing tears
            // down only while updateFinished is true.
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            // The result is measured from the start of this call. When no commands ran, it is only
            // the cost of the flag updates.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // While waitFlag is set, tmrRefresh_Tick skips RunMonitor, so no poll interleaves with
            // the command below.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                try
                {
                    // 0xFF is passed as the port argument. A nonzero result closes the window, and
                    // waitFlag and runFlag are cleared first so no pass starts during the close.
                    if (ioConfig.UpdateModuleConfig(ref gIO, 0xFF) != 0)
                    {
                        Var.waitFlag = false;
                        runFlag = false;
                        this.Close();
                        return;
                    }
                    // The configuration is read again only after a successful update.
                    ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                short err = 0;
                CmdDebug dbg = new CmdDebug("Set");
                // The loop stops at the first failing command, and later channels are not sent. An
                // unselected combo (-1) is clamped to 0 and sent as "D". For example, Latch sends
                // "L".
                for (short i = 0; i < chCount && err == 0; i++)
                {
                    err = AIProtocol.Set_Leakage_ChAlarmMode(gIO, ref dbg, 0, i, AlarmModes[Math.Max(0, cboLeakMode[i].SelectedIndex)].Substring(0, 1));
                    if (err == 0)
                        err = AIProtocol.Set_Leakage_ChAlarmMode(gIO, ref dbg, 1, i, AlarmModes[Math.Max(0, cboWireMode[i].SelectedIndex)].Substring(0, 1));
                }
                // Only the failing command is reported, from the details dbg holds. The error code
                // indexes Var.ErrorCodeStr, so it must fall within that table.
                if (err != 0)
                    EventCenter.OnIOConfigEvent(gIO, 8, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
                // The read-back runs even after a failure, so the combos show what the module
                // actually holds.
                UIRefresh();
            }
            Var.waitFlag = false;
        }

        private void btnClearLatch_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cmd = new CmdDebug("Clear_Leakage_Latch");
                // The arguments 0 and -1 are passed and the result is not checked. The lamps
                // change only on the next poll.
                AIProtocol.ClearLeakage_AlarmLatch(gIO, ref cmd, 0, -1);
            }
            Var.waitFlag = false;
        }

        private void btnSetIndex_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                try
                {
                    CmdDebug dbg = new CmdDebug("Set");
                    // Text that is not a number from 0 to 255 throws before any command is sent.
                    short err = AIProtocol.SetLeakIndex(gIO, ref dbg, Convert.ToByte(txtLeakIndex.Text));
                    // As with the alarm-mode button, a nonzero code is reported with the command
                    // and reply text.
                    if (err != 0)
                        EventCenter.OnIOConfigEvent(gIO, 8, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
                    UIRefresh();
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Set leakage index failed");
                }
            }
            Var.waitFlag = false;
        }

        private void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>As frmPIR231: only DCON writes the offline command file.</summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                Log saveCmd = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                // The file is named from the module parameters. After the [SYSTEM] header come a
                // [COMMENTS] section, a hex TOTAL count and one title=command line per entry, so
                // 10 commands give TOTAL=A.
                saveCmd.OpenOverwrite("[SYSTEM]");
                System.Collections.Generic.List<string> strList = new System.Collections.Generic.List<string>();
                strList.Add("[COMMENTS]");
                foreach (string com in OffLineIO.INIComment)
                    strList.Add(com);
                strList.Add(string.Format("TOTAL={0:X}", gIO.offlineCmdList.Count));
                for (int i = 0; i < gIO.offlineCmdList.Count; i++)
                    strList.Add(String.Format("{0}={1}", gIO.offlineTitleList[i], gIO.offlineCmdList[i]));
                saveCmd.Overwrite(strList);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Exceptions that arrive before the first activation, or after closing has begun, are
            // dropped.
            if (activated == true)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>As frmPIR231: grade 2 closes the window; grades 1, 3, 8 and 20 show a message; all go to the event log.</summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Nothing is logged or shown while activated is false, which is before the first
            // activation and after closing has begun.
            if (activated != true)
                return;
            evLog.OnMessage(title, message);
            switch (grade)
            {
                case 1:
                case 20:
                    MessageBox.Show(message, title);
                    break;
                case 2:
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    runFlag = false;
                    this.Close();
                    break;
                case 3:
                    MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                case 8:
                    MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                    break;
                // Other grades appear only in the status bar, as title==>message.
                default:
                    statusBar.Text = title + "==>" + message;
                    break;
            }
        }

        /// <summary>As frmPIR231: gotFocus is set after five calls, or sooner after user activity.</summary>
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

        private void frmLeakage_Activated(object sender, EventArgs e)
        {
            // frmActivated stays true for the window's whole life, so later activations do
            // nothing. RunMonitor runs once right away, so the lamps fill before the first timer
            // tick.
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        private void frmLeakage_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse move over the form counts as user activity for UI_Activated.
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // A tick is skipped while a button handler holds waitFlag or while gIO.stopUpdate is
            // set. The interval stays at its fixed 2 seconds.
            if (Var.waitFlag == false && gIO.stopUpdate == false)
                this.RunMonitor();
        }

        private void frmLeakage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            activated = false;
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // Only when no pass is running are quit and canShutdown set and the EventCenter
            // handlers removed. The unsubscriptions use the same needShow and doModel checks as
            // the constructor.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                updateFinished = true;
                canShutdown = true;
                if (gIO.needShow)
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
