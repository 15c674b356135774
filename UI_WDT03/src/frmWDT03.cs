/*
 * Polls the WDT03's outputs and watchdog about once a second and reports configuration events and
 * exceptions in a log list, message boxes and a status bar. The constructor subscribes the two
 * handlers to EventCenter when gIO.doModel is set, and InitializeComponent builds the controls
 * from gIO and OfflineFlag. Load reads the watchdog settings and starts the timer. The first
 * Activated event turns polling on and runs one pass at once; after that each timer tick runs
 * RunMonitor. Closing stops polling and reports that shutdown may proceed only when gIO shows no
 * pass in progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The window of the WDT03 watchdog module that the WDT03 plug-in class opens, with the members
    /// that class calls, laid out like the digital I/O window (UI_DIO): its outputs (DOCtrl, read
    /// with $AA6 and written with #AA00DD by DIOProtocol) and its host watchdog (WDTCtrl, the
    /// timeout as a count of 30 ms steps).
    /// </summary>
    public class frmWDT03 : Form
    {
        /// <summary>
        /// Shared with doCtrl and wdt; RunMonitor writes the pass state (updateFinished,
        /// oneLoopTime, hasFinishFirstUpdate) into it for the owner to read.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Set here only in Closing; the running state of a pass is kept in gIO.updateFinished.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Becomes true only when Closing runs while gIO.updateFinished is true.
        /// </summary>
        public bool canShutdown = false;
        public bool gotFocus = false;

        /// <summary>
        /// When true, RunMonitor reads nothing from the device and the title gets an offline
        /// suffix; it is also passed to both controls.
        /// </summary>
        private bool OfflineFlag;
        /// <summary>
        /// Polling runs only while this is true; the first activation sets it, and a grade 2 config
        /// event or Closing clears it.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Gates both event handlers, so nothing is shown before the first activation or after
        /// closing starts.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Lets the start-up work in frmWDT03_Activated run once, although Activated fires on every
        /// activation.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Set by mouse movement over the form; it lets UI_Activated set gotFocus before the fifth
        /// call.
        /// </summary>
        private bool keyPressed = false;
        /// <summary>
        /// Counts calls to UI_Activated; at 5, gotFocus is set.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Ticks at the start of the current pass; they are used for both oneLoopTime and the
        /// return value.
        /// </summary>
        private double startLoopTime;

        private DOCtrl doCtrl;
        private WDTCtrl wdt;
        private ListBox lstLog;
        private StatusBar statusBar;
        private Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        public frmWDT03(CIO io, bool ifOffline)
        {
            canShutdown = false;
            gIO = io;
            OfflineFlag = ifOffline;
            // Runs after gIO and OfflineFlag are assigned because DOCtrl and WDTCtrl are
            // constructed with them.
            InitializeComponent();
            // Closing removes these handlers under the same doModel condition.
            if (gIO.doModel == true)
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            // The address is printed as two upper-case hex digits, so an address of 31 gives
            // "[1F]".
            this.Text = gIO.module.ID + " [" + string.Format("{0:X2}", gIO.netAddress) + "]"
                + (OfflineFlag ? " [Offline Configuration]" : "");
        }

        /// <summary>
        /// Each control is placed below the Bottom of the one above, with 8 px gaps. The log is as
        /// wide as the wider of doCtrl and wdt, and 30 px below it are left for the status bar. The
        /// 1000 ms timer stays off until Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            doCtrl = new DOCtrl(gIO, OfflineFlag);
            wdt = new WDTCtrl(gIO, OfflineFlag);
            lstLog = new ListBox();
            statusBar = new StatusBar();
            tmrRefresh = new Timer(components);

            doCtrl.Location = new Point(8, 8);
            wdt.Location = new Point(8, doCtrl.Bottom + 8);
            lstLog.Location = new Point(8, wdt.Bottom + 8);
            lstLog.Size = new Size(Math.Max(doCtrl.Width, wdt.Width), 80);
            tmrRefresh.Interval = 1000;
            tmrRefresh.Tick += new EventHandler(tmrRefresh_Tick);

            this.ClientSize = new Size(lstLog.Right + 8, lstLog.Bottom + 30);
            this.Controls.Add(doCtrl);
            this.Controls.Add(wdt);
            this.Controls.Add(lstLog);
            this.Controls.Add(statusBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Load += new EventHandler(frmWDT03_Load);
            this.Activated += new EventHandler(frmWDT03_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmWDT03_Closing);
            this.MouseMove += new MouseEventHandler(frmWDT03_MouseMove);
        }

        private void frmWDT03_Load(object sender, EventArgs e)
        {
            // A failed first read only shows its message in the status bar; the timer is started
            // either way.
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

        /// <summary>Reads the watchdog settings into the window.</summary>
        public void UIRefresh()
        {
            // Only the watchdog settings are read here; the outputs are read by each pass.
            wdt.GetWDTConfig();
        }

        /// <summary>
        /// One polling pass: the outputs and the watchdog status. Returns the elapsed ticks;
        /// gIO.updateFinished is false during the pass.
        /// </summary>
        public uint RunMonitor()
        {
            startLoopTime = gIO.GetTicks();
            // Closing checks this flag to decide whether the window may report that it can shut
            // down.
            gIO.updateFinished = false;
            // Before the first activation, after closing, or offline, the pass does nothing, but
            // it still marks itself finished and the first update done; oneLoopTime is updated
            // only for a real pass.
            if (runFlag == true && !OfflineFlag)
            {
                // An exception from UpdateDO skips UpdateWDT for this pass; the next tick tries
                // both again.
                try
                {
                    doCtrl.UpdateDO();
                    wdt.UpdateWDT();
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            // The elapsed ticks are cast to uint, so a pass that starts at 1000 and ends at 1045.6
            // returns 45.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Writes the offline command file only for useProtocol below 1, as UI_DIO does.
        /// offlineTitleList is indexed in step with offlineCmdList.
        /// </summary>
        public void SaveOffCmd()
        {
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
                // The count is in hex with no padding, so 12 commands give "TOTAL=C".
                Cont.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                // i indexes offlineTitleList in step with the commands, so the title list must
                // hold at least as many entries as offlineCmdList.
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
            {
                // exceptionSource is passed as the box's text and msg as its caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>Grade 2 closes the window; grades 1 and 3 show a message; all go to the log.</summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events before the first activation or after closing starts are dropped, not even
            // logged.
            if (activated != true)
                return;
            // Every accepted event is logged, whatever its grade.
            lstLog.Items.Add(title + "==>" + message);
            switch (grade)
            {
                case 1:
                    MessageBox.Show(message, title);
                    break;
                case 2:
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // Polling is stopped before Close so that no further pass runs while the
                    // window closes.
                    runFlag = false;
                    this.Close();
                    break;
                case 3:
                    MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                default:
                    // Grades other than 1, 2 and 3 are shown only in the status bar.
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
            // Brings back a minimized or maximized window before it is activated.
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
                // The shared flag is reset so that it is used only once.
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        private void frmWDT03_Activated(object sender, EventArgs e)
        {
            if (frmActivated == false)
            {
                // First activation only: it announces the window, enables the handlers and
                // polling, and runs one pass at once instead of waiting a second for the timer.
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        private void frmWDT03_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Ticks are skipped while the global Var.waitFlag or gIO.stopUpdate is set.
            if (Var.waitFlag == false && gIO.stopUpdate == false)
            {
                this.RunMonitor();
            }
        }

        private void frmWDT03_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Polling and the handlers are turned off first, so no new pass starts after this
            // point.
            activated = false;
            runFlag = false;
            tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            // The window reports that it can shut down, sets gIO.quit and unsubscribes only when
            // no pass is marked as running.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                updateFinished = true;
                canShutdown = true;
                if (gIO.doModel == true)
                {
                    // A new delegate instance removes the earlier subscription because delegates
                    // compare equal by target and method.
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the timer (it was created with Timer(components)), so the timer
            // is disposed with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
