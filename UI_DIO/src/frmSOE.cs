/*
 * Polls a sequence-of-events input module once a second and shows, for each channel, its input
 * state, its event flag and the time of its last event, beside the module clock. The first
 * activation turns on runFlag and runs one pass. After that tmrRefresh calls RunMonitor, which
 * skips the device whenever runFlag is off or the window is an offline configuration. Buttons read
 * or write the clock and the per-channel event edges, and each write holds Var.waitFlag so the
 * timer skips polling meanwhile. Closing stops the timer. When gIO reports that its last pass has
 * finished, Closing also marks the window ready to shut down and detaches the EventCenter
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The window of the sequence-of-events (SOE) digital input modules that the SOE plug-in class
    /// opens. It has the members that class calls, laid out like the digital I/O window (UI_DIO):
    /// one row per DI channel with its state, its event flag, the edge that records an event and
    /// the time of the last event, plus the module clock and its power/date-time reset status,
    /// all through SOEProtocol. A checked row means edge bit 1 for that channel.
    /// </summary>
    public class frmSOE : Form
    {
        /// <summary>
        /// The module's I/O context, shared with the caller. RunMonitor and Closing write its
        /// update and quit flags.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Nothing in this class sets it false. Closing sets it true again.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Becomes true only in Closing, and only if gIO.updateFinished was true at that moment.
        /// </summary>
        public bool canShutdown = false;
        public bool gotFocus = false;

        /// <summary>
        /// When true, RunMonitor and ReadEdges never touch the device, and the title gains an
        /// offline tag.
        /// </summary>
        private bool OfflineFlag;
        /// <summary>
        /// Gates the device reads in RunMonitor. It is set on first activation and cleared by a
        /// grade-2 config event and by Closing.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Set on first activation and cleared in Closing. EventCenter messages are ignored while
        /// it is false.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Makes the start-up work in frmSOE_Activated run once, since Activated fires every time
        /// focus returns.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Set by any mouse movement over the form and never cleared. It lets UI_Activated set
        /// gotFocus before five calls have passed.
        /// </summary>
        private bool keyPressed = false;
        private int updateCount = 0;
        /// <summary>
        /// Number of channel rows, from 0 to 16. Every loop over lvDI.Items and over the 16-entry
        /// bit arrays stops at this count.
        /// </summary>
        private int diCh;
        private double startLoopTime;

        private ListView lvDI;
        private GroupBox grpClock;
        private Label lblModuleTime;
        private Label lblResetStatus;
        private Button btnReadTime;
        private Button btnSyncTime;
        private Button btnGetEdge;
        private Button btnSetEdge;
        private ListBox lstLog;
        private StatusBar statusBar;
        private Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        public frmSOE(CIO io, bool ifOffline)
        {
            canShutdown = false;
            InitializeComponent();
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                // The protocol packs 16 channels into one register.
                diCh = Math.Max(0, Math.Min(16, (int)gIO.module.diCh));
                // EventCenter handlers are attached only for doModel modules, and Closing detaches
                // them under the same test.
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                for (int i = 0; i < diCh; i++)
                {
                    // Columns 1 to 3 (DI, Event, Last event time) start blank and are filled by
                    // RunMonitor.
                    ListViewItem item = new ListViewItem("DI" + i.ToString());
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    lvDI.Items.Add(item);
                }
                // The title shows the module ID and the network address as two hex digits; for
                // example, address 10 gives [0A].
                this.Text = gIO.module.ID + " [" + string.Format("{0:X2}", gIO.netAddress) + "]"
                    + (OfflineFlag ? " [Offline Configuration]" : "");
            }
            catch (Exception ex)
            {
                Document.TLog("frmSOE", ex.Message);
            }
        }

        /// <summary>
        /// Builds the controls in code. The list columns added here fix the SubItems indices 1 to 3
        /// that RunMonitor writes, and CheckBoxes holds each channel's edge bit.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lvDI = new ListView();
            grpClock = new GroupBox();
            lblModuleTime = new Label();
            lblResetStatus = new Label();
            btnReadTime = new Button();
            btnSyncTime = new Button();
            btnGetEdge = new Button();
            btnSetEdge = new Button();
            lstLog = new ListBox();
            statusBar = new StatusBar();
            tmrRefresh = new Timer(components);

            lvDI.View = View.Details;
            lvDI.CheckBoxes = true;
            lvDI.FullRowSelect = true;
            lvDI.GridLines = true;
            lvDI.Location = new Point(8, 8);
            lvDI.Size = new Size(420, 360);
            lvDI.Columns.Add("Channel", 70);
            lvDI.Columns.Add("DI", 50);
            lvDI.Columns.Add("Event", 60);
            lvDI.Columns.Add("Last event time", 230);

            grpClock.Text = "Module clock";
            grpClock.Location = new Point(440, 8);
            grpClock.Size = new Size(260, 150);
            lblModuleTime.Location = new Point(10, 24);
            lblModuleTime.Size = new Size(240, 20);
            lblResetStatus.Location = new Point(10, 48);
            lblResetStatus.Size = new Size(240, 36);
            btnReadTime.Text = "Read";
            btnReadTime.Location = new Point(10, 110);
            btnReadTime.Size = new Size(110, 28);
            btnReadTime.Click += new EventHandler(btnReadTime_Click);
            btnSyncTime.Text = "Set to PC time";
            btnSyncTime.Location = new Point(130, 110);
            btnSyncTime.Size = new Size(120, 28);
            btnSyncTime.Click += new EventHandler(btnSyncTime_Click);
            grpClock.Controls.Add(lblModuleTime);
            grpClock.Controls.Add(lblResetStatus);
            grpClock.Controls.Add(btnReadTime);
            grpClock.Controls.Add(btnSyncTime);

            btnGetEdge.Text = "Read event edges";
            btnGetEdge.Location = new Point(440, 170);
            btnGetEdge.Size = new Size(125, 28);
            btnGetEdge.Click += new EventHandler(btnGetEdge_Click);
            btnSetEdge.Text = "Set event edges";
            btnSetEdge.Location = new Point(575, 170);
            btnSetEdge.Size = new Size(125, 28);
            btnSetEdge.Click += new EventHandler(btnSetEdge_Click);

            lstLog.Location = new Point(440, 208);
            lstLog.Size = new Size(260, 160);

            statusBar.Text = "";

            tmrRefresh.Interval = 1000;
            tmrRefresh.Tick += new EventHandler(tmrRefresh_Tick);

            this.ClientSize = new Size(710, 400);
            this.Controls.Add(lvDI);
            this.Controls.Add(grpClock);
            this.Controls.Add(btnGetEdge);
            this.Controls.Add(btnSetEdge);
            this.Controls.Add(lstLog);
            this.Controls.Add(statusBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Load += new EventHandler(frmSOE_Load);
            this.Activated += new EventHandler(frmSOE_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmSOE_Closing);
            this.MouseMove += new MouseEventHandler(frmSOE_MouseMove);
        }

        /// <summary>
        /// Fills the edges and clock before enabling the timer. A failure only reaches the status
        /// bar, and the timer starts either way. Ticks before first activation do no device I/O,
        /// because runFlag is still false.
        /// </summary>
        private void frmSOE_Load(object sender, EventArgs e)
        {
            try
            {
                UIRefresh();
            }
            catch (Exception ex)
            {
                statusBar.Text = ex.Message;
            }
            tmrRefresh.Enabled = true;
        }

        /// <summary>Reads the event edges and the module clock into the window.</summary>
        public void UIRefresh()
        {
            ReadEdges();
            ReadClock();
        }

        /// <summary>
        /// One polling pass: DI state, event flags and, for each channel with an event, the event
        /// time. Returns the elapsed ticks; gIO.updateFinished is false during the pass.
        /// </summary>
        public uint RunMonitor()
        {
            // updateFinished stays false from here to the end of the pass, and frmSOE_Closing
            // checks it before allowing shutdown.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            if (runFlag == true && !OfflineFlag)
            {
                try
                {
                    CmdDebug p = new CmdDebug("");
                    byte[] diBits = new byte[16];
                    byte[] evBits = new byte[16];
                    short ret = SOEProtocol.Read_SOE_DI_Status(gIO, ref p, diBits);
                    // Event flags are read only after the DI read succeeds. Either failure leaves
                    // every row unchanged and reports the first nonzero code.
                    if (ret == 0)
                        ret = SOEProtocol.Read_SOE_DIEvent_Status(gIO, ref p, evBits);
                    if (ret == 0)
                    {
                        for (int i = 0; i < diCh; i++)
                        {
                            ListViewItem item = lvDI.Items[i];
                            item.SubItems[1].Text = diBits[i] == 1 ? "ON" : "OFF";
                            item.SubItems[2].Text = evBits[i] == 1 ? "Yes" : "";
                            // Each flagged channel costs one extra request. The last event time
                            // stays on screen after the flag clears.
                            if (evBits[i] == 1)
                            {
                                item.SubItems[3].Text = ReadEventTime((short)i);
                            }
                        }
                        statusBar.Text = "";
                    }
                    else
                    {
                        statusBar.Text = "SOE status read failed, error " + ret.ToString();
                    }
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
                // oneLoopTime is updated only for passes that touched the device, while the return
                // value also covers skipped passes.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        private string ReadEventTime(short ch)
        {
            CmdDebug p = new CmdDebug("");
            ushort year = 0, month = 0, day = 0, hour = 0, minute = 0, sec = 0, ms = 0;
            short ret = SOEProtocol.Get_SOE_DIEvent_DateTime(gIO, ref p, ch, ref year, ref month, ref day,
                ref hour, ref minute, ref sec, ref ms);
            if (ret != 0)
                return "error " + ret.ToString();
            return FormatTime(year, month, day, hour, minute, sec, ms);
        }

        /// <summary>
        /// The year is printed as two digits after a literal 20. For example, year 24, month 3, day
        /// 7, 9:05:02 and 45 ms give 2024/03/07 09:05:02.045.
        /// </summary>
        private static string FormatTime(ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort sec, ushort ms)
        {
            return string.Format("20{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3}", year, month, day, hour, minute, sec, ms);
        }

        /// <summary>
        /// Two requests share one CmdDebug. If either fails, its error code replaces that label's
        /// text, and the reset flags are shown as raw numbers.
        /// </summary>
        private void ReadClock()
        {
            CmdDebug p = new CmdDebug("");
            ushort year = 0, month = 0, day = 0, hour = 0, minute = 0, sec = 0, ms = 0;
            short ret = SOEProtocol.Get_SOE_DateTime(gIO, ref p, ref year, ref month, ref day, ref hour, ref minute, ref sec, ref ms);
            lblModuleTime.Text = ret == 0 ? FormatTime(year, month, day, hour, minute, sec, ms) : "Read error " + ret.ToString();
            ushort pwer = 0, date = 0;
            ret = SOEProtocol.Read_SOE_Power_DateTime_Reset_Status(gIO, ref p, ref pwer, ref date);
            lblResetStatus.Text = ret == 0
                ? "Power reset: " + pwer.ToString() + "   Date/time reset: " + date.ToString()
                : "Reset status error " + ret.ToString();
        }

        /// <summary>
        /// Checks each row whose edge bit is 1 and unchecks the rest. When offline it returns at
        /// once and leaves the checkboxes as they are.
        /// </summary>
        private void ReadEdges()
        {
            if (OfflineFlag)
                return;
            CmdDebug p = new CmdDebug("");
            byte[] bits = new byte[16];
            short ret = SOEProtocol.Get_SOE_DIEvent_EdgeType(gIO, ref p, bits);
            if (ret == 0)
            {
                for (int i = 0; i < diCh; i++)
                    lvDI.Items[i].Checked = bits[i] == 1;
            }
            else
            {
                statusBar.Text = "Event edge read failed, error " + ret.ToString();
            }
        }

        private void btnReadTime_Click(object sender, EventArgs e)
        {
            ReadClock();
        }

        /// <summary>
        /// Sends the PC's local time, taken once before the call. Var.waitFlag is held during the
        /// write so tmrRefresh_Tick skips polling, and the clock is read back afterwards.
        /// </summary>
        private void btnSyncTime_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            CmdDebug p = new CmdDebug("");
            Var.waitFlag = true;
            short ret = SOEProtocol.Set_SOE_DateTime(gIO, ref p, (ushort)now.Year, (ushort)now.Month, (ushort)now.Day,
                (ushort)now.Hour, (ushort)now.Minute, (ushort)now.Second, (ushort)now.Millisecond);
            Var.waitFlag = false;
            lstLog.Items.Add("Set clock: " + (ret == 0 ? "OK" : "error " + ret.ToString()));
            ReadClock();
        }

        private void btnGetEdge_Click(object sender, EventArgs e)
        {
            ReadEdges();
        }

        private void btnSetEdge_Click(object sender, EventArgs e)
        {
            // Bits past diCh stay 0, so channels without a row are always written with edge bit 0.
            byte[] bits = new byte[16];
            for (int i = 0; i < diCh; i++)
                bits[i] = (byte)(lvDI.Items[i].Checked ? 1 : 0);
            CmdDebug p = new CmdDebug("");
            Var.waitFlag = true;
            short ret = SOEProtocol.Set_SOE_DIEvent_EdgeType(gIO, ref p, bits);
            Var.waitFlag = false;
            lstLog.Items.Add("Set event edges: " + (ret == 0 ? "OK" : "error " + ret.ToString()));
        }

        /// <summary>
        /// Writes the offline command file only for useProtocol below 1, as UI_DIO does.
        /// offlineTitleList is indexed in step with offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {
            // Writes a [SYSTEM] header, the [COMMENTS] lines from OffLineIO.INIComment, a TOTAL
            // count in hex and one title=command line per offline command. For example, 26
            // commands give TOTAL=1A.
            if (gIO.useProtocol < 1)
            {
                Log INILogFile = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                INILogFile.OpenOverwrite("[SYSTEM]");
                List<string> Cont = new List<string>();
                Cont.Add("[COMMENTS]");
                foreach (string ss in OffLineIO.INIComment)
                {
                    Cont.Add(ss);
                }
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

        /// <summary>
        /// Shown only while the window is active. exceptionSource becomes the message text and msg
        /// the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>Grade 2 closes the window; grades 1 and 3 show a message; all go to the log.</summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Messages that arrive before first activation or after Closing are dropped, and they
            // are not logged either.
            if (activated != true)
                return;
            lstLog.Items.Add(title + "==>" + message);
            switch (grade)
            {
                case 1:
                    MessageBox.Show(message, title);
                    break;
                case 2:
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // runFlag is cleared before Close, so no later pass reads the device while the
                    // window shuts.
                    runFlag = false;
                    this.Close();
                    break;
                case 3:
                    MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                // Any other grade goes only to the status bar.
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
            // Restores a minimized or maximized window before activating it.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            // updateCount is never reset, so every call after the fifth sets gotFocus. A pending
            // Var.ui_activated is consumed here.
            updateCount++;
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        private void frmSOE_Activated(object sender, EventArgs e)
        {
            if (frmActivated == false)
            {
                // Runs once: it notifies EventCenter, opens the gates for event messages and
                // polling, then does one pass at once instead of waiting for the first tick.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        private void frmSOE_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Polling pauses while a button's write holds Var.waitFlag or while gIO.stopUpdate is
            // set.
            if (Var.waitFlag == false && gIO.stopUpdate == false)
            {
                this.RunMonitor();
            }
        }

        private void frmSOE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Polling and message handling stop first, and hasFinishFirstUpdate is cleared.
            activated = false;
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // Only when no pass is in progress are quit and canShutdown set and the handlers
            // detached. Otherwise canShutdown stays false and the EventCenter subscriptions
            // remain.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                updateFinished = true;
                canShutdown = true;
                if (gIO.doModel == true)
                {
                    // Removing a new delegate works because delegates compare equal when they
                    // target the same method on the same object.
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
            }
        }

        /// <summary>
        /// components owns tmrRefresh, so disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
