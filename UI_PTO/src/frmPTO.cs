/*
 * Builds the 7080 counter/frequency window in code and keeps it in step with the module through
 * CFProtocol calls on the shared CIO. Load fetches the UI text and calls UIRefresh, which reads
 * the configuration, the input mode and each channel's preset, maximum and status into the list
 * rows. The one-second timer then calls RunMonitor, which polls every channel's value, but only
 * after the first activation sets runFlag and never offline. Writes go through Write, which raises
 * Var.waitFlag so the timer skips polling, then reads the channel back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The window of the counter/frequency modules (7080) that the IPTO plug-in class opens, with
    /// the members that class calls, laid out like the digital I/O window (UI_DIO): one row per
    /// channel with its counter or frequency value, preset, maximum and counting status; the
    /// settings of one channel and the input mode written through CFProtocol; the module
    /// configuration (ConfigCtrl) with the counter/frequency mode as its type code (50h/51h).
    /// </summary>
    public class frmPTO : Form
    {
        public CIO gIO;
        public bool updateFinished = true;
        /// <summary>
        /// Becomes true only when Closing finds gIO.updateFinished true, that is, when no polling
        /// pass is marked unfinished.
        /// </summary>
        public bool canShutdown = false;
        public bool gotFocus = false;

        private ConfigCtrl ioConfig;
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        /// <summary>
        /// The constructor's offline argument: it stops RunMonitor from polling and tags the title,
        /// while Load and the Setting button check gIO.isOffline instead.
        /// </summary>
        private bool OfflineFlag;
        /// <summary>
        /// Set on the first activation and cleared on exit, on a failed configuration and on grade
        /// 2 events; RunMonitor polls only while it is true.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Lets OnConfigEvent and OnExceptionMessage act only between the first activation and
        /// closing, so no message box opens before the window is shown.
        /// </summary>
        private bool activated = false;
        private bool frmActivated = false;
        /// <summary>
        /// Set by mouse movement over the form, not by keys; it lets UI_Activated set gotFocus
        /// before the fifth call.
        /// </summary>
        private bool keyPressed = false;
        private int updateCount = 0;
        private int cfCh;
        private double startLoopTime;

        private TabControl tabPTO;
        private TabPage tbCounter, tbConfiguration, tbEvent;
        private ListView lvCF;
        private GroupBox grpChannel;
        private ComboBox cboCh, cboStatus, cboInput, cboMode;
        private TextBox txtPreset, txtMax;
        private Button btnPreset, btnMax, btnStatus, btnClear, btnInput, btnSetting, btnExit;
        private Label lblCh, lblPreset, lblMax, lblStatus, lblInput, lblMode;
        private StatusBar statusBar;
        private Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        public frmPTO(CIO io, bool ifOffline)
        {
            canShutdown = false;
            InitializeComponent();
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                uiCtrl = new FormUICtrl(gIO, this);
                if (io.needShow)
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                // Rows are capped by the pattern table as well as the channel count: cfCh 3 with a
                // two-entry piPattern gives 2 rows, and a null piPattern gives none, so no channel
                // is selected and the channel buttons do nothing.
                cfCh = Math.Min((int)gIO.module.cfCh, gIO.module.piPattern == null ? 0 : gIO.module.piPattern.Length);
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                for (int i = 0; i < cfCh; i++)
                {
                    ListViewItem item = new ListViewItem("CH" + i.ToString());
                    // Four empty cells give columns 1 to 4 (value, preset, maximum, status), which
                    // ReadChannel and RunMonitor overwrite by index.
                    for (int j = 0; j < 4; j++) item.SubItems.Add("");
                    lvCF.Items.Add(item);
                    cboCh.Items.Add("CH" + i.ToString());
                }
                // Selecting raises SelectedIndexChanged, so ShowChannel runs at once on the still
                // empty row and sets the counting box to Stop.
                if (cfCh > 0) cboCh.SelectedIndex = 0;
                // Type code 51h selects Frequency (index 1); any other value shows Counter, which
                // btnSetting_Click turns back into 50h.
                cboMode.SelectedIndex = gIO.TT == 0x51 ? 1 : 0;
                ioConfig = new ConfigCtrl(io, ifOffline, false, false, false, false);
                tbConfiguration.Controls.Add(ioConfig);
                if (gIO.module.autoConfig == true && gIO.isOffline == false)
                    btnSetting.Enabled = false;
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                this.Text = gIO.module.ID + " [" + string.Format("{0:X2}", gIO.netAddress) + "]"
                    + (OfflineFlag ? " [Offline Configuration]" : "");
            }
            catch (Exception ex)
            {
                Document.TLog("", "frmPTO Exception " + ex.Message);
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private Button NewButton(Control parent, string text, int x, int y, int w, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(w, 26);
            b.Click += click;
            parent.Controls.Add(b);
            return b;
        }

        private Label NewLabel(Control parent, string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            l.Location = new Point(x, y + 4);
            l.Size = new Size(120, 20);
            parent.Controls.Add(l);
            return l;
        }

        private ComboBox NewCombo(Control parent, int x, int y, int w, params string[] items)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Location = new Point(x, y);
            c.Size = new Size(w, 24);
            c.Items.AddRange(items);
            parent.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Builds every control in code; the Input Mode items are in the order of the signal value
        /// read and written by index, the Module Mode items map index 0 and 1 to 50h and 51h, and
        /// the one-second timer stays off until Load enables it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabPTO = new TabControl();
            tbCounter = new TabPage("Counter/Frequency");
            tbConfiguration = new TabPage("Configuration");
            tbEvent = new TabPage("Event Log");
            tbCounter.Name = "tbCounter";
            tbConfiguration.Name = "tbConfiguration";
            tbEvent.Name = "tbEvent";
            tabPTO.Location = new Point(8, 8);
            tabPTO.Size = new Size(720, 420);
            tabPTO.TabPages.Add(tbCounter);
            tabPTO.TabPages.Add(tbConfiguration);
            tabPTO.TabPages.Add(tbEvent);

            lvCF = new ListView();
            lvCF.View = View.Details;
            lvCF.FullRowSelect = true;
            lvCF.GridLines = true;
            lvCF.Location = new Point(8, 8);
            lvCF.Size = new Size(420, 370);
            lvCF.Columns.Add("Channel", 70);
            lvCF.Columns.Add("Counter/Frequency", 120);
            lvCF.Columns.Add("Preset", 80);
            lvCF.Columns.Add("Max. Counter", 80);
            lvCF.Columns.Add("Status", 60);
            tbCounter.Controls.Add(lvCF);

            grpChannel = new GroupBox();
            grpChannel.Text = "Channel Setting";
            grpChannel.Location = new Point(440, 8);
            grpChannel.Size = new Size(265, 260);
            tbCounter.Controls.Add(grpChannel);
            lblCh = NewLabel(grpChannel, "Channel", 10, 24);
            cboCh = NewCombo(grpChannel, 130, 24, 70);
            lblPreset = NewLabel(grpChannel, "Preset (hex)", 10, 60);
            txtPreset = new TextBox();
            txtPreset.Location = new Point(130, 60);
            txtPreset.Size = new Size(80, 24);
            grpChannel.Controls.Add(txtPreset);
            btnPreset = NewButton(grpChannel, "Set", 215, 59, 42, new EventHandler(btnPreset_Click));
            lblMax = NewLabel(grpChannel, "Max. Counter (hex)", 10, 96);
            txtMax = new TextBox();
            txtMax.Location = new Point(130, 96);
            txtMax.Size = new Size(80, 24);
            grpChannel.Controls.Add(txtMax);
            btnMax = NewButton(grpChannel, "Set", 215, 95, 42, new EventHandler(btnMax_Click));
            lblStatus = NewLabel(grpChannel, "Counting", 10, 132);
            cboStatus = NewCombo(grpChannel, 130, 132, 80, "Stop", "Start");
            btnStatus = NewButton(grpChannel, "Set", 215, 131, 42, new EventHandler(btnStatus_Click));
            btnClear = NewButton(grpChannel, "Clear Counter", 10, 176, 120, new EventHandler(btnClear_Click));
            cboCh.SelectedIndexChanged += new EventHandler(cboCh_SelectedIndexChanged);

            lblInput = NewLabel(tbCounter, "Input Mode", 440, 284);
            cboInput = NewCombo(tbCounter, 440, 310, 265, "CH:0 Non-Isolated, CH:1 Non-Isolated",
                "CH:0 Isolated, CH:1 Isolated", "CH:0 Non-Isolated, CH:1 Isolated", "CH:0 Isolated, CH:1 Non-Isolated");
            btnInput = NewButton(tbCounter, "Set", 663, 340, 42, new EventHandler(btnInput_Click));

            lblMode = NewLabel(tbConfiguration, "Module Mode", 440, 300);
            cboMode = NewCombo(tbConfiguration, 440, 326, 150, "Counter (50h)", "Frequency (51h)");
            btnSetting = NewButton(tbConfiguration, "Setting", 600, 325, 100, new EventHandler(btnSetting_Click));

            statusBar = new StatusBar();
            btnExit = NewButton(this, "Exit", 628, 436, 100, new EventHandler(btnExit_Click));

            tmrRefresh = new Timer(components);
            tmrRefresh.Interval = 1000;
            tmrRefresh.Tick += new EventHandler(tmrRefresh_Tick);

            this.ClientSize = new Size(736, 492);
            this.Controls.Add(tabPTO);
            this.Controls.Add(statusBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Load += new EventHandler(frmPTO_Load);
            this.Activated += new EventHandler(frmPTO_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmPTO_Closing);
            this.MouseMove += new MouseEventHandler(frmPTO_MouseMove);
        }

        /// <summary>
        /// UIRefresh and the timer sit after the catch, so the first read and polling start even
        /// when loading the UI text failed.
        /// </summary>
        private void frmPTO_Load(object sender, EventArgs e)
        {
            try
            {
                uiCtrl.GetUIText();
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                if (gIO.isOffline == true)
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at Form Load");
            }
            UIRefresh();
            tmrRefresh.Enabled = true;
        }

        /// <summary>Reads the module configuration, the input mode and every channel's settings.</summary>
        public void UIRefresh()
        {
            byte tt = 0, ff = 0;
            ioConfig.GetConfig(ref gIO, ref tt, ref ff);
            CmdDebug p = new CmdDebug("");
            short signal = 0;
            // The mode is shown only when the read returns 0 and the value is a valid combo index;
            // otherwise the previous selection stays.
            if (CFProtocol.GetInputSignalMode_CF(gIO, ref p, ref signal) == 0 && signal >= 0 && signal < cboInput.Items.Count)
                cboInput.SelectedIndex = signal;
            for (short ch = 0; ch < cfCh; ch++)
                ReadChannel(ch);
            ShowChannel();
        }

        /// <summary>
        /// Each of the three reads fills its own column, so a failed read shows "error n" in that
        /// cell alone; a status of 1 shows Start and any other value Stop. ch must be below cfCh.
        /// </summary>
        private void ReadChannel(short ch)
        {
            CmdDebug p = new CmdDebug("");
            uint preset = 0, max = 0;
            short status = 0;
            ListViewItem item = lvCF.Items[ch];
            short ret = CFProtocol.GetPresetCounterValue_CF(gIO, ref p, ch, ref preset);
            item.SubItems[2].Text = ret == 0 ? preset.ToString("X8") : "error " + ret.ToString();
            ret = CFProtocol.GetMaxCounter_CF(gIO, ref p, ch, ref max);
            item.SubItems[3].Text = ret == 0 ? max.ToString("X8") : "error " + ret.ToString();
            ret = CFProtocol.GetCounterStatus_CF(gIO, ref p, ch, ref status);
            item.SubItems[4].Text = ret == 0 ? (status == 1 ? "Start" : "Stop") : "error " + ret.ToString();
        }

        /// <summary>Fills the channel setting boxes from the selected channel's row.</summary>
        private void ShowChannel()
        {
            // Cell text is copied as it is, error text included; status "Start" selects index 1
            // and anything else, errors too, selects Stop.
            int ch = cboCh.SelectedIndex;
            if (ch < 0) return;
            ListViewItem item = lvCF.Items[ch];
            txtPreset.Text = item.SubItems[2].Text;
            txtMax.Text = item.SubItems[3].Text;
            cboStatus.SelectedIndex = item.SubItems[4].Text == "Start" ? 1 : 0;
        }

        /// <summary>
        /// One polling pass: every channel's counter or frequency value. Returns the elapsed
        /// ticks; gIO.updateFinished is false during the pass.
        /// </summary>
        public uint RunMonitor()
        {
            startLoopTime = gIO.GetTicks();
            // gIO.updateFinished stays false from here until the end, which is what frmPTO_Closing
            // checks before releasing the CIO.
            gIO.updateFinished = false;
            // When not running or offline nothing is polled and oneLoopTime is left unchanged, but
            // the finish flags are still set and the elapsed ticks returned.
            if (runFlag == true && !OfflineFlag)
            {
                try
                {
                    for (short ch = 0; ch < cfCh; ch++)
                    {
                        CmdDebug p = new CmdDebug("");
                        int val = 0;
                        short ret = CFProtocol.GetCounter_Freq_CF(gIO, ref p, ch, 0, ref val);
                        // The value is cast to uint before display, so a read of -1 shows as
                        // 4294967295.
                        lvCF.Items[ch].SubItems[1].Text = ret == 0 ? ((uint)val).ToString() : "error " + ret.ToString();
                    }
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>Runs one write with other traffic held off, logs it and reads the channel back.</summary>
        private void Write(string title, Func<CmdDebug, short> write)
        {
            short ch = (short)cboCh.SelectedIndex;
            // Raising Var.waitFlag makes tmrRefresh_Tick skip polling during the write; if
            // waitReady returns false nothing is written and the flag is just cleared.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug p = new CmdDebug(title);
                short ret = write(p);
                evLog.OnMessage(title, ret == 0 ? "OK" : "error " + ret.ToString());
                statusBar.Text = title + (ret == 0 ? " OK" : " error " + ret.ToString());
                // Only the selected channel is read back, and ShowChannel then refills the boxes
                // from that read, so they show the module's value rather than the typed one.
                if (ch >= 0) ReadChannel(ch);
                ShowChannel();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Parses hexadecimal with Convert.ToUInt32 base 16: "1F" gives 31 and a "0x" prefix is
        /// allowed; empty text, bad digits and more than eight digits throw, which shows the
        /// message and leaves val unchanged.
        /// </summary>
        private bool ParseHex(TextBox t, ref uint val)
        {
            try
            {
                val = Convert.ToUInt32(t.Text.Trim(), 16);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Please enter 1 to 8 hexadecimal digits.", t.Text);
                return false;
            }
        }

        private void btnPreset_Click(object sender, EventArgs e)
        {
            uint v = 0;
            short ch = (short)cboCh.SelectedIndex;
            // SelectedIndex is -1 when there are no channels; that check comes first, so no
            // message box appears then.
            if (ch >= 0 && ParseHex(txtPreset, ref v))
                Write("CH" + ch + " Preset", p => CFProtocol.SetPresetCounterValue_CF(gIO, ref p, ch, v));
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            uint v = 0;
            short ch = (short)cboCh.SelectedIndex;
            if (ch >= 0 && ParseHex(txtMax, ref v))
                Write("CH" + ch + " Max. Counter", p => CFProtocol.SetMaxCounter_CF(gIO, ref p, ch, v));
        }

        private void btnStatus_Click(object sender, EventArgs e)
        {
            short ch = (short)cboCh.SelectedIndex;
            short status = (short)cboStatus.SelectedIndex;
            if (ch >= 0 && status >= 0)
                Write("CH" + ch + " Counting", p => CFProtocol.SetCounterStatus_CF(gIO, ref p, ch, status));
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            short ch = (short)cboCh.SelectedIndex;
            if (ch >= 0)
            {
                Write("CH" + ch + " Clear Counter", p => CFProtocol.ClearCounter_CF(gIO, ref p, ch));
                // Polls at once so column 1 shows the cleared value before the next tick;
                // RunMonitor does nothing until runFlag is set.
                RunMonitor();
            }
        }

        private void btnInput_Click(object sender, EventArgs e)
        {
            short mode = (short)cboInput.SelectedIndex;
            if (mode < 0) return;
            Write("Input Mode", p => CFProtocol.SetInputSignalMode_CF(gIO, ref p, mode));
            // Read back separately because Write refreshes only the selected channel's row, not
            // the input mode.
            CmdDebug d = new CmdDebug("");
            short signal = 0;
            if (CFProtocol.GetInputSignalMode_CF(gIO, ref d, ref signal) == 0 && signal >= 0 && signal < cboInput.Items.Count)
                cboInput.SelectedIndex = signal;
        }

        private void cboCh_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowChannel();
        }

        /// <summary>As in UI_DIO, with the mode (50h counter, 51h frequency) as the type code.</summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // Index 1 (Frequency) writes type code 51h, any other index 50h; a nonzero result
                // stops polling and closes the window.
                short result = ioConfig.UpdateModuleConfig(ref gIO, (byte)(cboMode.SelectedIndex == 1 ? 0x51 : 0x50));
                if (result != 0)
                {
                    Var.waitFlag = false;
                    runFlag = false;
                    this.Close();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>As in UI_DIO: writes the offline command list to the search result folder.</summary>
        public void SaveOffCmd()
        {
            // Only when gIO.useProtocol is below 1: writes [SYSTEM], then [COMMENTS] with
            // OffLineIO.INIComment, TOTAL as the command count in hex (12 commands give TOTAL=C),
            // then one title=command line per entry, pairing offlineTitleList and offlineCmdList
            // by position, so the title list must be at least as long.
            if (gIO.useProtocol < 1)
            {
                Log INILogFile = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                INILogFile.OpenOverwrite("[SYSTEM]");
                List<string> Cont = new List<string>();
                Cont.Add("[COMMENTS]");
                foreach (string ss in OffLineIO.INIComment)
                    Cont.Add(ss);
                Cont.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                foreach (string ss in gIO.offlineCmdList)
                {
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

        /// <summary>Grade 2 closes the window; grades 1 and 3 show a message; all go to the log.</summary>
        /// <summary>The configuration page's protocol box changed; the window has nothing to redo for it.</summary>
        private void OnProtocolChanged(int protocol)
        {
        }

        /// <summary>
        /// Ignored unless activated; every event is logged first. Grades 1 and 20 show the message,
        /// 2 shows the communication info, stops polling and closes, 3 shows the communication
        /// error, 5 the Modbus info, and any other grade goes to the status bar.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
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
                case 5:
                    MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    break;
                default:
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
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            // Without any mouse movement the fifth call sets gotFocus; Var.ui_activated is cleared
            // once it has been used.
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        private void frmPTO_Activated(object sender, EventArgs e)
        {
            // Runs only on the first activation: announces the window, enables messages and
            // polling, and runs one pass at once instead of waiting for the timer.
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        private void frmPTO_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Skips a tick while a write holds Var.waitFlag or while gIO.stopUpdate is set.
            if (Var.waitFlag == false && gIO.stopUpdate == false)
                this.RunMonitor();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        private void frmPTO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is never set, so the window always closes; the CIO quit flag, canShutdown and
            // the EventCenter handlers are handled only when no polling pass is marked unfinished.
            activated = false;
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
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
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
