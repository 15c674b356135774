/*
 * Builds an eight-channel counter window in code and reads counter, frequency and setting values
 * from the module through CFProtocol. InitializeComponent creates every control through Add, which
 * also stores a control by reflection in the field of the same name, so the per-channel fields are
 * filled without manual assignment. Load starts the one-second timer, and each tick runs
 * RunMonitor only while runFlag is set, no write holds Var.waitFlag and gIO.stopUpdate is off.
 * Closing stops the timer and, when no monitor pass is running, marks gIO to quit and removes the
 * EventCenter handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The rest of the 8-channel counter window (7084) that CounterConfigForm.cs handles: its
    /// fields and controls, the members the plug-in classes I84W and ModuleMonitorPlugin call, and
    /// the reads that file names (preset/max, counting mask, XOR, stop on overflow), laid out like
    /// the digital I/O window (UI_DIO). One row per channel; a control's Tag is its channel.
    /// </summary>
    public partial class CounterConfigForm
    {
        public CIO gIO;
        public bool updateFinished = true;
        public bool canShutdown = false;
        public bool gotFocus = false;

        /// <summary>
        /// Sizes the per-channel arrays and the layout loop. The freqLst array in ReArrangeUI is
        /// sized 8 on its own.
        /// </summary>
        private const int ChannelCount = 8;
        private byte[] HiFreqBit = new byte[ChannelCount];
        private byte[] LPFBit = new byte[ChannelCount];
        private byte[] BatteryBackup = new byte[ChannelCount];
        private byte[] useChTypeCode = new byte[ChannelCount];
        private int useDataFormat = 0;
        private byte useTT = 0, useFF = 0;
        private bool activated = false, frmActivated = false, runFlag = false, OfflineFlag = false;
        private bool keyPressed = false;
        private int updateCount = 0;
        private double startLoopTime = 0;

        private ConfigCtrl ioConfig;
        private iniComment iniCtrl;
        private FormUICtrl uiCtrl;

        private TabControl tab84;
        private TabPage tbCounter, tbConfiguration, tbSummary, tbAbout;
        private ComboBox cboChMode0, cboChMode1, cboChMode2, cboChMode3, cboChMode4, cboChMode5, cboChMode6, cboChMode7;
        private ComboBox cboFreqMode0, cboFreqMode1, cboFreqMode2, cboFreqMode3, cboFreqMode4, cboFreqMode5, cboFreqMode6, cboFreqMode7;
        private CheckBox ckLPF0, ckLPF1, ckLPF2, ckLPF3, ckLPF4, ckLPF5, ckLPF6, ckLPF7;
        private TextBox txtLPF0, txtLPF1, txtLPF2, txtLPF3, txtLPF4, txtLPF5, txtLPF6, txtLPF7;
        private Label lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7;
        private Label lbDILPF0, lbDILPF1, lbDILPF2, lbDILPF3, lbDILPF4, lbDILPF5, lbDILPF6, lbDILPF7;
        private CheckBox ckEnBBackup0, ckEnBBackup1, ckEnBBackup2, ckEnBBackup3, ckEnBBackup4, ckEnBBackup5, ckEnBBackup6, ckEnBBackup7;
        private Label[] lbValue = new Label[ChannelCount], lbPreset = new Label[ChannelCount], lbMax = new Label[ChannelCount];
        private Button[] btnClear = new Button[ChannelCount];
        private TextBox txtFreqTimeout;
        private Label lbCntEnable, lbXOR, lbOverflow, lbLSTIO;
        private ComboBox cboDataFormat;
        private ListBox lstIO, lstFile, lstAbout;
        private Button btnSetting, btnExit, btnRefresh, btnCmdConfig;
        private StatusBar statusBar;
        private Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        public CounterConfigForm(CIO io, bool ifOffline)
        {
            canShutdown = false;
            InitializeComponent();
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                uiCtrl = new FormUICtrl(gIO, this);
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                if (io.needShow == true)
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                // Created after InitializeComponent so that tbConfiguration already exists to hold
                // it.
                ioConfig = new ConfigCtrl(io, ifOffline, false, false, false, false);
                tbConfiguration.Controls.Add(ioConfig);
            }
            catch (Exception ex)
            {
                // The exception is logged and raised as an event, so construction completes with
                // whatever was set before it.
                Document.TLog("", "CounterConfigForm Exception " + ex.Message);
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        /// <summary>A new control of type T at (x, y), stored in the field name + channel when there is one.</summary>
        private T Add<T>(Control parent, string name, int ch, int x, int y, int w, string text) where T : Control, new()
        {
            T c = new T();
            // The name is the prefix plus the channel; e.g. "cboChMode" and 3 give "cboChMode3".
            // The Tag keeps the channel as an int for the handlers.
            c.Name = name + ch.ToString();
            c.Tag = ch;
            c.Text = text;
            c.Location = new Point(x, y);
            // The height is always 22, and callers that need another height change it afterwards.
            c.Size = new Size(w, 22);
            parent.Controls.Add(c);
            // Reflection looks for a private instance field with exactly that name. When one
            // exists, such as cboChMode3 or lbDI0, it is assigned. Otherwise, as for lbHead0,
            // btnLPF2 or lbValue0, the control is held only by Controls or by the caller. Single
            // controls get the name plus "0", so the caller assigns fields such as cboDataFormat.
            FieldInfo fi = typeof(CounterConfigForm).GetField(c.Name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fi != null) fi.SetValue(this, c);
            return c;
        }

        /// <summary>
        /// Each header's width is the gap to the next header's x; e.g. "Value" at 165 is 95 wide,
        /// and the last header gets 75. Channel rows start at y 32 and are 30 pixels apart, so
        /// channel 7 sits at 242. The mode combo is filled but disabled. ReArrangeUI enables the
        /// frequency choice and the Clear button per channel. The two Load handlers run in the
        /// order they are attached: frm84_Load, then StartTimer.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tab84 = new TabControl();
            tbCounter = new TabPage("Counter");
            tbConfiguration = new TabPage("Configuration");
            tbSummary = new TabPage("Summary");
            tbAbout = new TabPage("About");
            tab84.Location = new Point(8, 8);
            tab84.Size = new Size(790, 420);
            tab84.TabPages.AddRange(new TabPage[] { tbCounter, tbConfiguration, tbSummary, tbAbout });

            string[] head = { "Mode", "Value", "Preset", "Max.", "High Speed", "LPF", "LPF Time", "DI", "LPF", "Battery" };
            int[] hx = { 40, 165, 260, 340, 420, 505, 530, 630, 655, 680 };
            for (int i = 0; i < head.Length; i++)
                Add<Label>(tbCounter, "lbHead", i, hx[i], 8, i + 1 < hx.Length ? hx[i + 1] - hx[i] : 75, head[i]);
            for (int i = 0; i < ChannelCount; i++)
            {
                int y = 32 + i * 30;
                Add<Label>(tbCounter, "lbCh", i, 4, y + 3, 36, "CH" + i.ToString());
                ComboBox mode = Add<ComboBox>(tbCounter, "cboChMode", i, 40, y, 120, "");
                mode.Items.AddRange(new object[] { "Up Counter", "Frequency", "Up/Down Counter", "Dir/Pulse Counter", "A/B Phase Counter" });
                mode.Enabled = false;
                lbValue[i] = Add<Label>(tbCounter, "lbValue", i, 165, y + 3, 90, "");
                lbPreset[i] = Add<Label>(tbCounter, "lbPreset", i, 260, y + 3, 75, "");
                lbMax[i] = Add<Label>(tbCounter, "lbMax", i, 340, y + 3, 75, "");
                ComboBox freq = Add<ComboBox>(tbCounter, "cboFreqMode", i, 420, y, 80, "");
                freq.DropDownStyle = mode.DropDownStyle = ComboBoxStyle.DropDownList;
                freq.Items.AddRange(new object[] { "Normal", "High Speed" });
                freq.SelectedIndexChanged += new EventHandler(EnableHiFreq);
                Add<CheckBox>(tbCounter, "ckLPF", i, 508, y, 20, "").CheckedChanged += new EventHandler(EnableLowPassFilter);
                Add<TextBox>(tbCounter, "txtLPF", i, 530, y, 55, "");
                Add<Button>(tbCounter, "btnLPF", i, 588, y - 1, 36, "Set").Click += new EventHandler(SetFilterTime);
                Add<Label>(tbCounter, "lbDI", i, 634, y + 3, 18, "");
                Add<Label>(tbCounter, "lbDILPF", i, 658, y + 3, 18, "");
                Add<CheckBox>(tbCounter, "ckEnBBackup", i, 686, y, 20, "").CheckedChanged += new EventHandler(EnableBatteryBackup);
                btnClear[i] = Add<Button>(tbCounter, "btnClear", i, 712, y - 1, 60, "Clear");
                btnClear[i].Click += new EventHandler(ClearCnt);
            }
            Add<Label>(tbCounter, "lbFreqTimeout", 0, 4, 285, 150, "Frequency Timeout");
            txtFreqTimeout = Add<TextBox>(tbCounter, "txtFreqTimeout", 0, 160, 282, 60, "");
            Add<Button>(tbCounter, "btnFreqTimeout", 0, 225, 281, 40, "Set").Click += new EventHandler(SetFreqTimeout);
            lbCntEnable = Add<Label>(tbCounter, "lbCntEnable", 0, 4, 320, 250, "");
            lbXOR = Add<Label>(tbCounter, "lbXOR", 0, 260, 320, 150, "");
            lbOverflow = Add<Label>(tbCounter, "lbOverflow", 0, 420, 320, 250, "");

            Add<Label>(tbConfiguration, "lbDataFormat", 0, 440, 250, 120, "Data Format");
            cboDataFormat = Add<ComboBox>(tbConfiguration, "cboDataFormat", 0, 570, 247, 150, "");
            cboDataFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDataFormat.Items.AddRange(new object[] { "Signed Integer", "Hexadecimal" });
            cboDataFormat.Enabled = false;
            btnSetting = Add<Button>(tbConfiguration, "btnSetting", 0, 600, 340, 150, "Setting");
            btnSetting.Click += new EventHandler(btnSetting_Click);

            lbLSTIO = Add<Label>(tbSummary, "lbLSTIO", 0, 4, 4, 380, "");
            lstIO = Add<ListBox>(tbSummary, "lstIO", 0, 4, 28, 380, "");
            lstFile = Add<ListBox>(tbSummary, "lstFile", 0, 392, 28, 380, "");
            lstIO.Height = lstFile.Height = 350;
            lstAbout = Add<ListBox>(tbAbout, "lstAbout", 0, 4, 4, 760, "");
            lstAbout.Height = 350;

            btnExit = Add<Button>(this, "btnExit", 0, 690, 436, 100, "Exit");
            btnExit.Height = 26;
            btnExit.Click += new EventHandler(btnExit_Click);
            btnRefresh = Add<Button>(this, "btnRefresh", 0, 580, 436, 100, "Refresh");
            btnCmdConfig = Add<Button>(this, "btnCmdConfig", 0, 470, 436, 100, "Refresh");
            btnRefresh.Height = btnCmdConfig.Height = 26;
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            btnCmdConfig.Click += new EventHandler(btnRefresh_Click);
            statusBar = new StatusBar();
            statusBar.ParentChanged += new EventHandler(statusBar_ParentChanged);

            tmrRefresh = new Timer(components);
            tmrRefresh.Interval = 1000;
            tmrRefresh.Tick += new EventHandler(tmrRefresh_Tick);

            this.ClientSize = new Size(806, 490);
            this.Controls.Add(tab84);
            this.Controls.Add(statusBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Load += new EventHandler(frm84_Load);
            this.Load += new EventHandler(StartTimer);
            this.Activated += new EventHandler(frm84_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frm84_Closing);
            this.MouseMove += new MouseEventHandler(frm84_MouseMove);
        }

        private string ID
        {
            get { return uiCtrl.ID; }
        }

        private int Firmware
        {
            get { return uiCtrl.Firmware; }
        }

        private void GetUIText()
        {
            uiCtrl.GetUIText();
        }

        private void LoadUIText()
        {
            uiCtrl.LoadUIText();
        }

        /// <summary>
        /// Lists the versions of this assembly and of the IOModule and Utility assemblies on the
        /// About page. Items are appended, so each call adds three lines.
        /// </summary>
        private void LoadVer()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            lstAbout.Items.Add(asm.GetName().Name + ".dll Version :" + asm.GetName().Version.ToString());
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
        }

        /// <summary>Reads each channel's counter or frequency value and the inputs; returns the elapsed ticks.</summary>
        public uint RunMonitor()
        {
            // The start time and gIO.updateFinished bracket the pass. frm84_Closing checks
            // updateFinished to tell whether a pass is still running.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            // When offline or shutting down, no command is sent, but the flags below are still
            // set.
            if (!OfflineFlag && !canShutdown)
            {
                try
                {
                    for (short ch = 0; ch < ChannelCount; ch++)
                    {
                        CmdDebug p = new CmdDebug("");
                        int val = 0;
                        // A nonzero result shows "error" and the code for that channel, and the
                        // remaining channels are still read.
                        short ret = CFProtocol.GetCounter_Freq_CF(gIO, ref p, ch, 0, ref val);
                        if (ret != 0)
                            lbValue[ch].Text = "error " + ret.ToString();
                        else
                            lbValue[ch].Text = gIO.module.piPattern[ch].UseHexFormat ? val.ToString("X8") : val.ToString();
                    }
                    ReadDI();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
                // oneLoopTime is updated only for passes that talk to the module. The return value
                // always covers the whole call.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        private void GetChPresetMax(short chIndex)
        {
            CmdDebug p = new CmdDebug("GetChPresetMax");
            uint val = 0;
            // Both values show as eight hex digits, and each label changes only when its own read
            // succeeds. The same CmdDebug serves both reads.
            if (CFProtocol.GetPresetCounterValue_CF(gIO, ref p, chIndex, ref val) == 0)
                lbPreset[chIndex].Text = val.ToString("X8");
            if (CFProtocol.GetMaxCounter_CF(gIO, ref p, chIndex, ref val) == 0)
                lbMax[chIndex].Text = val.ToString("X8");
        }

        private void GetCntEnableStatus()
        {
            CmdDebug p = new CmdDebug("GetCntEnableStatus");
            short status = 0;
            // Shown as two hex digits with an h suffix; e.g. 15 gives 0Fh.
            if (CFProtocol.GetCounterStatus_CF(gIO, ref p, -1, ref status) == 0)
                lbCntEnable.Text = "Counting enabled: " + status.ToString("X2") + "h";
        }

        private void GetXOR()
        {
            CmdDebug p = new CmdDebug("GetXOR");
            short xor = 0;
            if (CFProtocol.GetXOR_CF(gIO, ref p, ref xor) == 0)
                lbXOR.Text = "XOR: " + xor.ToString("X2") + "h";
        }

        private void GetStopOnOverflow()
        {
            CmdDebug p = new CmdDebug("GetStopOnOverflow");
            short ovf = 0;
            if (CFProtocol.GetStopCntOnOvflow_CF(gIO, ref p, ref ovf) == 0)
                lbOverflow.Text = "Stop on overflow: " + ovf.ToString("X2") + "h";
        }

        /// <summary>A frequency channel (type Q) has the high-speed choice; a counter channel can be cleared.</summary>
        private void ReArrangeUI(short chIndex)
        {
            ComboBox[] freqLst = new ComboBox[8]{ cboFreqMode0, cboFreqMode1, cboFreqMode2, cboFreqMode3,
                cboFreqMode4, cboFreqMode5, cboFreqMode6, cboFreqMode7 };
            // Type code 'Q' enables the frequency-mode choice and disables Clear. Any other code
            // does the reverse.
            bool freq = useChTypeCode[chIndex] == 'Q';
            freqLst[chIndex].Enabled = freq;
            btnClear[chIndex].Enabled = !freq;
        }

        /// <summary>As in UI_DIO: writes the offline command list to the search result folder.</summary>
        public void SaveOffCmd()
        {
            // Written only when gIO.useProtocol is below 1.
            if (gIO.useProtocol < 1)
            {
                Log INILogFile = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                INILogFile.OpenOverwrite("[SYSTEM]");
                List<string> Cont = new List<string>();
                Cont.Add("[COMMENTS]");
                foreach (string ss in OffLineIO.INIComment)
                    Cont.Add(ss);
                // TOTAL is written in hex; e.g. 26 commands give TOTAL=1A.
                Cont.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                foreach (string ss in gIO.offlineCmdList)
                {
                    // Titles and commands are paired by position, so offlineTitleList needs an
                    // entry for every command.
                    Cont.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], ss));
                    i++;
                }
                INILogFile.Overwrite(Cont);
            }
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>As in UI_DIO: grade 2 closes the window; grades 1, 3 and 5 show a message.</summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events that arrive before the first activation are dropped.
            if (frmActivated != true)
                return;
            switch (grade)
            {
                case 1:
                case 20:
                    MessageBox.Show(message, title);
                    break;
                case 2:
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    runFlag = false;
                    // runFlag is cleared before Close so that timer ticks stop starting monitor
                    // passes.
                    this.Close();
                    break;
                case 3:
                    MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                case 5:
                    MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    break;
                default:
                    // Grade 0 also refreshes the summary. Every other unlisted grade only shows
                    // its title and message in the status bar.
                    if (grade == 0)
                        UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    break;
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>As in UI_DIO: gotFocus is set after five calls, or sooner after user activity.</summary>
        public void UI_Activated()
        {
            // A minimized or maximized window is first shown at normal size.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            // e.g. after any mouse move keyPressed is true, so the first call already sets
            // gotFocus. Without user activity the fifth call sets it.
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        private void StartTimer(object sender, EventArgs e)
        {
            tmrRefresh.Enabled = true;
        }

        private void frm84_Activated(object sender, EventArgs e)
        {
            // Only the first activation announces the window through EventCenter and enables
            // monitoring through runFlag.
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                runFlag = true;
            }
        }

        private void frm84_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement counts as user activity for UI_Activated.
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // A tick that falls during a write, or while gIO.stopUpdate is set, is skipped rather
            // than queued.
            if (runFlag && Var.waitFlag == false && gIO.stopUpdate == false)
                this.RunMonitor();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            UIRefresh();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        private void frm84_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            activated = false;
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // While a monitor pass is still running, the handlers stay subscribed and gIO.quit is
            // not set. The timer is already off, so no new pass starts.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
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

        protected override void Dispose(bool disposing)
        {
            // components owns tmrRefresh, so disposing components also disposes the timer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
