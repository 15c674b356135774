/*
 * A WinForms window shows one I/O module's digital output, input, latch and counter pages, a
 * command log, a summary of settings and an About list, and it drives polling of those pages. The
 * constructor removes pages according to the module's channel counts, module type and debug
 * setting, and builds the page controls, all sharing gIO. Load sets the title, runs one pass,
 * captures and translates label texts, and fills the summary. Outside callers then use RunMonitor,
 * UIRefresh, OnConfigEvent and OnExceptionMessage, which do work only while runFlag or activated
 * is set by the first Activated event. Closing starts a 1 ms timer that waits for
 * gIO.updateFinished, saves command tables in debug mode and then sets canShutdown.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;


namespace LANNOTRA
{
    /// <summary>
    /// Settings and monitoring window for one module held in gIO. Pages are removed at construction
    /// according to the module's channel counts, module type and debug setting, so later code must
    /// not assume a page or its control exists.
    /// </summary>
    public class frmRemote8KDIO : System.Windows.Forms.Form
    {
        #region Initial
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.TabControl tabDIO;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.TabPage tbDI;
        private System.Windows.Forms.TabPage tbDILatch;
        private System.Windows.Forms.TabPage tbDICnt;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Button btnCmdConfig;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.ListBox lstIO;
        private System.Windows.Forms.Button btnShowCmd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Shared state for the whole window. Each page control receives it in its constructor, and
        /// RunMonitor, the close timer and the summary read and write the same object.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Tick reading taken at the start of each RunMonitor pass. Both oneLoopTime and the
        /// returned value are measured from it.
        /// </summary>
        private double startLoopTime;
        /// <summary>
        /// Returned by the adapter's CanUpdate. RunMonitor never changes this field, only gIO's
        /// flag of the same name, so here it starts true and is only ever set to true again.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Read by the adapter's CanShutDown. Only timer1_Tick sets it, after the close-time save.
        /// </summary>
        public bool canShutdown;
        /// <summary>
        /// Set by UI_Activated and returned by the adapter's GetFocus. Nothing in this class clears
        /// it.
        /// </summary>
        public bool gotFocus;

        /// <summary>
        /// Page controls. Each stays null unless InitDO or InitDI built it, and diLatch and diCnt
        /// also stay null for moduleType 2.
        /// </summary>
        DOCtrl doCtrl;
        DICtrl di;
        DILatchCtrl diLatch;
        DICntCtrl diCnt;

        /// <summary>
        /// hasDO and hasDI are set at the start of InitDO and InitDI, before the control is
        /// created. RunMonitor tests these flags rather than testing the controls for null.
        /// </summary>
        private bool hasDO;
        private bool hasDI;
        private bool hasDILatch;
        private bool hasWDT;
        private bool hasCnt;
        /// <summary>
        /// Passed unchanged to every page control's constructor.
        /// </summary>
        private bool OfflineFlag;
        private bool frmActivated;
        /// <summary>
        /// Gates OnConfigEvent and OnExceptionMessage. It is set by the first Activated event and
        /// cleared by timer1_Tick when the window closes.
        /// </summary>
        private bool activated;
        /// <summary>
        /// Cleared by the Exit button, by a grade 2 event and by the close timer. Only the first
        /// Activated event sets it.
        /// </summary>
        private bool runFlag;

        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version. LoadVer lists
        /// them first on the About page.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private int updateCount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// All seven pages are added in the order DO, DI, DI Latch, DI Counter, Commands Log,
        /// Summary and About. The constructor then removes some of them, so positions in TabPages
        /// shift and must not be hard-coded. The Load, Activated and Closing handlers are attached
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote8KDIO));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabDIO = new System.Windows.Forms.TabControl();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.tbDI = new System.Windows.Forms.TabPage();
            this.tbDILatch = new System.Windows.Forms.TabPage();
            this.tbDICnt = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.btnShowCmd = new System.Windows.Forms.Button();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.btnCmdConfig = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.lstIO = new System.Windows.Forms.ListBox();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tabDIO.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbSummary.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 398);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(797, 24);
            // 
            // tabDIO
            // 
            this.tabDIO.Controls.Add(this.tbDO);
            this.tabDIO.Controls.Add(this.tbDI);
            this.tabDIO.Controls.Add(this.tbDILatch);
            this.tabDIO.Controls.Add(this.tbDICnt);
            this.tabDIO.Controls.Add(this.tbEvent);
            this.tabDIO.Controls.Add(this.tbSummary);
            this.tabDIO.Controls.Add(this.tbAbout);
            this.tabDIO.Location = new System.Drawing.Point(3, 3);
            this.tabDIO.Name = "tabDIO";
            this.tabDIO.SelectedIndex = 0;
            this.tabDIO.Size = new System.Drawing.Size(791, 359);
            this.tabDIO.TabIndex = 51;
            // 
            // tbDO
            // 
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(783, 330);
            this.tbDO.Text = "DO";
            // 
            // tbDI
            // 
            this.tbDI.Location = new System.Drawing.Point(4, 25);
            this.tbDI.Name = "tbDI";
            this.tbDI.Size = new System.Drawing.Size(783, 330);
            this.tbDI.Text = "DI";
            // 
            // tbDILatch
            // 
            this.tbDILatch.Location = new System.Drawing.Point(4, 25);
            this.tbDILatch.Name = "tbDILatch";
            this.tbDILatch.Size = new System.Drawing.Size(783, 330);
            this.tbDILatch.Text = "DI Latch";
            // 
            // tbDICnt
            // 
            this.tbDICnt.Location = new System.Drawing.Point(4, 25);
            this.tbDICnt.Name = "tbDICnt";
            this.tbDICnt.Size = new System.Drawing.Size(783, 330);
            this.tbDICnt.Text = "DI Counter";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.btnShowCmd);
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(783, 330);
            this.tbEvent.Text = "Commands Log";
            // 
            // btnShowCmd
            // 
            this.btnShowCmd.Location = new System.Drawing.Point(456, 304);
            this.btnShowCmd.Name = "btnShowCmd";
            this.btnShowCmd.Size = new System.Drawing.Size(229, 22);
            this.btnShowCmd.TabIndex = 116;
            this.btnShowCmd.Text = "Export Commands";
            this.btnShowCmd.Click += new System.EventHandler(this.btnShowCmd_Click);
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(303, 304);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 23);
            this.ckLogOption.TabIndex = 112;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(777, 290);
            this.lstEvent.TabIndex = 109;
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 304);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
            this.btnSaveEvent.TabIndex = 111;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(186, 304);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 107;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbSummary
            // 
            this.tbSummary.Controls.Add(this.label5);
            this.tbSummary.Controls.Add(this.label4);
            this.tbSummary.Controls.Add(this.btnCmdConfig);
            this.tbSummary.Controls.Add(this.btnRefresh);
            this.tbSummary.Controls.Add(this.lstFile);
            this.tbSummary.Controls.Add(this.lstIO);
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(783, 330);
            this.tbSummary.Text = "Summary";
            // 
            // btnCmdConfig
            // 
            this.btnCmdConfig.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.btnCmdConfig.Location = new System.Drawing.Point(100, 301);
            this.btnCmdConfig.Name = "btnCmdConfig";
            this.btnCmdConfig.Size = new System.Drawing.Size(225, 27);
            this.btnCmdConfig.TabIndex = 165;
            this.btnCmdConfig.Text = "save to path\\cmd_config\\";
            this.btnCmdConfig.Click += new System.EventHandler(this.btnCmdConfig_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.btnRefresh.Location = new System.Drawing.Point(3, 302);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(91, 28);
            this.btnRefresh.TabIndex = 164;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lstFile
            // 
            this.lstFile.Location = new System.Drawing.Point(390, 21);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(390, 274);
            this.lstFile.TabIndex = 163;
            // 
            // lstIO
            // 
            this.lstIO.Location = new System.Drawing.Point(3, 21);
            this.lstIO.Name = "lstIO";
            this.lstIO.Size = new System.Drawing.Size(381, 274);
            this.lstIO.TabIndex = 162;
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(783, 330);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(15, 11);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(615, 242);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 368);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 50;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(390, -4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(218, 22);
            this.label5.Text = "Configurations load from file";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 22);
            this.label4.Text = "Configurations load from module";
            // 
            // frmRemote8KDIO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(797, 422);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.tabDIO);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote8KDIO";
            this.Text = "frmRemote8KDIO";
            this.Load += new System.EventHandler(this.frmRemote8KDIO_Load);
            this.Activated += new System.EventHandler(this.frmRemote8KDIO_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote8KDIO_Closing);
            this.tabDIO.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbSummary.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The version strings are read before InitializeComponent. All later steps run inside one
        /// try, so an exception leaves the remaining page setup undone and is reported through
        /// EventCenter rather than thrown to the caller.
        /// </summary>
        public frmRemote8KDIO(CIO io, bool ifOffline)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            AssemblyName theName = a.GetName();
            assemName = theName.Name;
            assemVer = theName.Version.ToString();

            this.InitializeComponent();
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                activated = false;
                frmActivated = false;

                // Page removal depends on channel counts read from gIO.module, so gIO must be
                // assigned first.
                if (this.DOCh == 0)
                {
                    // Removing a page only detaches it from tabDIO. The field still refers to the
                    // page.
                    this.tabDIO.Controls.Remove(tbDO);
                }
                // With no DI channels all three input pages go. For example, DOCh 4 and DICh 0
                // leaves DO, Commands Log, Summary and About.
                if (this.DICh == 0)
                {
                    this.tabDIO.Controls.Remove(tbDI);
                    this.tabDIO.Controls.Remove(tbDILatch);
                    this.tabDIO.Controls.Remove(tbDICnt);
                }
                if (this.DOCh > 0)
                {
                    // The watchdog flag is set only for DCON modules, where useProtocol is below
                    // 1, and only when they have DO channels.
                    if ((gIO.useProtocol < 1))
                    {
                        hasWDT = true;
                    }
                    InitDO(this.DOCh);
                }
                if (this.DICh > 0)
                {
                    // InitDI may remove the latch and counter pages as well, so it must run before
                    // the log-page search below.
                    InitDI(this.DICh);
                }

                // Finds the log page by Name rather than by a fixed index, because the DO and DI
                // pages above may already be gone. tbEvent is added by InitializeComponent and not
                // removed before this, so the search finds it.
                if (gIO.ifDebug == false)
                {
                    int i=0;
                    foreach (TabPage tb in tabDIO.TabPages)
                    {
                        if (tb.Name == "tbEvent")
                        {
                            break;
                        }
                        i++; 
                    }
                    // The counted index depends on earlier removals. With DOCh 0 and moduleType 2,
                    // only the DI page comes before the log page, so i is 1.
                    tabDIO.TabPages.RemoveAt(i);
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Init UI failed ");
            }
        }
        /// <summary>
        /// Brings the window back to the normal state and to the front. gotFocus becomes true from
        /// the third call onward, and updateCount is never reset.
        /// </summary>
        public void UI_Activated()
        {
            // Show is called first so a hidden window appears before its state is set back to
            // Normal.
            if (WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            
            // These steps run on every call, whatever the window state was.
            Activate();
            Focus();
            updateCount++;
            if (updateCount >= 3)
            {
                gotFocus = true;
            }
        }
        /// <summary>
        /// Order matters. GetUIText must capture the design-time texts before LoadUIText replaces
        /// them, and the English table is saved only once per gIO, guarded by LangSaved.
        /// </summary>
        private void frmRemote8KDIO_Load(object sender, EventArgs e)
        {
            try
            {
                // LoadVer reads doCtrl, di, diCnt and diLatch. If their creation failed, the
                // exception is caught here and the rest of Load still runs.
                LoadVer();

            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }

            // isRemote is tested first, so a remote module shows its firmware even when isOffline
            // is also set. The firmware is shown as four uppercase hex digits, for example 0x1A3
            // becomes "01A3".
            if (gIO.isRemote)
            {
                // A remote module is labelled as an offline configuration even though its firmware
                // is shown.
                this.Text = (this.ID + " Firmware[" + String.Format("{0:X4}", this.Firmware) + "] [Offline Configuration]");
            }
            else if (gIO.isOffline && !gIO.isRemote)
            {
                this.Text = (this.ID + " [Offline Configuration]");
            }
            else
            {
                this.Text = (this.ID + " Firmware[" + String.Format("{0:X4}", this.Firmware) + "]");
            }
            // Selects the first remaining page. This is not DO when that page was removed.
            tabDIO.SelectedIndex = 0;
            // If Activated has not fired yet, runFlag is still false, so this pass only records
            // timing and sets gIO.updateFinished back to true.
            RunMonitor();
            GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
            }
            LoadUIText();
            // The summary is filled last, after translation, so its list rows are never passed
            // through the text lookup.
            UpdateSummarize();
        }

        /// <summary>
        /// Replaces each label's text with the uiValue entry at the same index as the first uiName
        /// entry equal to its trimmed text, so uiName and uiValue must be parallel and in the same
        /// order. Only two levels of nested TabControl are visited.
        /// </summary>
        private void LoadUIText()
        {
            FontStyle fs = FontStyle.Regular;
            float fz = 12f;
            int j = 0;
 
            // Runs before the walk, so the matching below uses whatever uiName and uiValue hold
            // after this call.
            Document.LoadUIText(ref gIO); 
            try
            {

                // Here the top level holds statusBar, tabDIO and btnExit. In practice the
                // TabControl branch handles every page, and the final branch handles the status
                // bar and the Exit button.
                foreach (Control ctrl in this.Controls)
                {
                    // Only top-level controls get Tahoma here, keeping their previous size and
                    // style. This happens before the ComboBox and TextBox skip, so those are
                    // changed too.
                    fs = ctrl.Font.Style;
                    fz = ctrl.Font.Size;
                    ctrl.Font = new Font("Tahoma", fz, fs);
                    if ((ctrl is ComboBox) || (ctrl is TextBox))
                    {
                        continue;
                    }
                    if (ctrl is ListView)
                    {
                        ListView lsv = (ListView)ctrl;
                        for (int k = 0; k < lsv.Columns.Count; k++)
                        {
                            // j counts the position in uiName, and the first match selects the
                            // uiValue entry at the same position. For example, with uiName
                            // ["Exit","Clear"] and uiValue ["Quit","Erase"], "Clear" matches at
                            // j=1 and becomes "Erase". A text with no match is left unchanged.
                            j = 0;
                            foreach (string strName in this.gIO.uiName)
                            {
                                if (lsv.Columns[k].Text.Trim() == strName)
                                {
                                    lsv.Columns[k].Text = this.gIO.uiValue[j];
                                    break;
                                }
                                j++;
                            }
                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tab = (TabControl)ctrl;
                        // Each page title is matched first and then the page's controls. A page
                        // that holds its own TabControl is walked one level deeper.
                        for (int i = 0; i < tab.TabPages.Count; i++)
                        {
                            j = 0;
                            foreach (string strName in this.gIO.uiName)
                            {
                                if (tab.TabPages[i].Text.Trim() == strName)
                                {
                                    tab.TabPages[i].Text = this.gIO.uiValue[j];
                                    break;
                                }
                                j++;
                            }

                            // The skip list here is wider than at the top level: NumericUpDown and
                            // ListBox are also left alone.
                            foreach (Control ctrl1 in tab.TabPages[i].Controls)
                            {
                                // Input controls and list boxes keep their text, since that is
                                // data rather than a label.
                                if ((ctrl1 is ComboBox) || (ctrl1 is TextBox) || ctrl1 is NumericUpDown || ctrl1 is ListBox)
                                {
                                    continue;
                                }
                                if (ctrl1 is ListView)
                                {
                                    ListView lsv = (ListView)ctrl1;
                                    for (int k = 0; k < lsv.Columns.Count; k++)
                                    {
                                        j = 0;
                                        foreach (string strName in this.gIO.uiName)
                                        {
                                            if (lsv.Columns[k].Text.Trim() == strName)
                                            {
                                                lsv.Columns[k].Text = this.gIO.uiValue[j];
                                                break;
                                            }
                                            j++;
                                        }
                                    }
                                }
                                else if (ctrl1 is TabControl)
                                {
                                    TabControl tab1 = (TabControl)ctrl1;
                                    for (int l = 0; l < tab1.TabPages.Count; l++)
                                    {
                                        j = 0;
                                        foreach (string strName in this.gIO.uiName)
                                        {
                                            if (tab1.TabPages[l].Text.Trim() == strName)
                                            {
                                                tab1.TabPages[l].Text = this.gIO.uiValue[j];
                                                break;
                                            }
                                            j++;
                                        }

                                        foreach (Control ctrl2 in tab1.TabPages[l].Controls)
                                        {
                                            if ((ctrl2 is ComboBox) || (ctrl2 is TextBox) || ctrl2 is NumericUpDown || ctrl2 is ListBox)
                                            {
                                                continue;
                                            }
                                            if (ctrl2 is ListView)
                                            {
                                                ListView lsv = (ListView)ctrl2;
                                                for (int k = 0; k < lsv.Columns.Count; k++)
                                                {
                                                    j = 0;
                                                    foreach (string strName in this.gIO.uiName)
                                                    {
                                                        if (lsv.Columns[k].Text.Trim() == strName)
                                                        {
                                                            lsv.Columns[k].Text = this.gIO.uiValue[j];
                                                            break;
                                                        }
                                                        j++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Buttons, labels and checkboxes inside a nested
                                                // page are matched by their whole trimmed text, the
                                                // same way as the level above.
                                                j = 0;
                                                foreach (string strName in this.gIO.uiName)
                                                {
                                                    if (ctrl2.Text.Trim() == strName)
                                                    {
                                                        ctrl2.Text = this.gIO.uiValue[j];
                                                        break;
                                                    }
                                                    j++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Covers the buttons, labels and checkbox placed directly on a
                                    // page, such as Clear, Refresh and Log All Commands.
                                    j = 0;
                                    foreach (string strName in this.gIO.uiName)
                                    {
                                        if (ctrl1.Text.Trim() == strName)
                                        {
                                            ctrl1.Text = this.gIO.uiValue[j];
                                            break;
                                        }
                                        j++;
                                    }
                                }
                            }
                        }
                    }
                    else if (!(ctrl is ListBox))
                    {
                        j = 0;
                        foreach (string strName in this.gIO.uiName)
                        {
                            if (ctrl.Text.Trim() == strName)
                            {
                                ctrl.Text = this.gIO.uiValue[j];
                                break;
                            }
                            j++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the walk at that control, so controls visited later keep their
                // design-time text.
                EventCenter.Raise(e.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Collects the current label texts into gIO before translation. Tab pages are recorded by
        /// Name with their Text, ListView columns use the column text as both key and value, and
        /// controls with empty text are skipped.
        /// </summary>
        private void GetUIText()
        {
            // name and text are reused for every entry and overwritten before each AddUITextToIO
            // call.
            string name = string.Empty;
            string text = string.Empty;
            string desStr = string.Empty;

            try
            {
                foreach (Control ctrl in this.Controls)
                {

                    // At the top level only ComboBox and TextBox are skipped, matching the checks
                    // in LoadUIText.
                    if ((ctrl is ComboBox) || (ctrl is TextBox))
                    {
                        continue;
                    }
                    if (ctrl is ListView)
                    {
                        ListView lsv = (ListView)ctrl;
                        for (int k = 0; k < lsv.Columns.Count; k++)
                        {
                            desStr = lsv.Columns[k].Text.Trim();
                            name = desStr;
                            text = desStr.Trim();
                            Document.AddUITextToIO(name, text, this.gIO);
                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tab = (TabControl)ctrl;
                        for (int i = 0; i < tab.TabPages.Count; i++)
                        {
                            // Page titles are recorded even when empty, unlike the control entries
                            // below, which need non-empty text.
                            name = tab.TabPages[i].Name.Trim();
                            text = tab.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(name, text, this.gIO);
                            foreach (Control ctrl1 in tab.TabPages[i].Controls)
                            {
                                if ((ctrl1 is ComboBox) || (ctrl1 is TextBox) || ctrl1 is NumericUpDown || ctrl1 is ListBox)
                                {
                                    continue;
                                }
                                if (ctrl1 is ListView)
                                {
                                    ListView lsv = (ListView)ctrl1;
                                    for (int k = 0; k < lsv.Columns.Count; k++)
                                    {
                                        desStr = lsv.Columns[k].Text.Trim();
                                        name = desStr;
                                        text = desStr.Trim();
                                        Document.AddUITextToIO(name, text, this.gIO);
                                    }
                                }
                                else if (ctrl1 is TabControl)
                                {
                                    TabControl tab1 = (TabControl)ctrl1;
                                    for (int l = 0; l < tab1.TabPages.Count; l++)
                                    {
                                        name = tab1.TabPages[l].Name.Trim();
                                        text = tab1.TabPages[l].Text.Trim();
                                        Document.AddUITextToIO(name, text, this.gIO);

                                        foreach (Control ctrl2 in tab1.TabPages[l].Controls)
                                        {
                                            if ((ctrl2 is ComboBox) || (ctrl2 is TextBox) || ctrl2 is NumericUpDown || ctrl2 is ListBox)
                                            {
                                                continue;
                                            }
                                            if (ctrl2 is ListView)
                                            {
                                                ListView lsv = (ListView)ctrl2;
                                                for (int k = 0; k < lsv.Columns.Count; k++)
                                                {
                                                    desStr = lsv.Columns[k].Text.Trim();
                                                    name = desStr;
                                                    text = desStr.Trim();
                                                    Document.AddUITextToIO(name, text, this.gIO);
                                                }
                                            }
                                            else
                                            {
                                                name = ctrl2.Name.Trim();
                                                text = ctrl2.Text.Trim();
                                                // Only non-empty trimmed text is added. For example,
                                                // a label holding only spaces is skipped.
                                                if (text != "" && text != null)
                                                {
                                                    Document.AddUITextToIO(name, text, this.gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    name = ctrl1.Name.Trim();
                                    text = ctrl1.Text.Trim();
                                    if (text != "" && text != null)
                                    {
                                        Document.AddUITextToIO(name, text, this.gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (!(ctrl is ListBox))
                    {
                        // At the top level this records statusBar and btnExit by Name. A blank
                        // status bar is skipped.
                        name = ctrl.Name.Trim();
                        text = ctrl.Text.Trim();

                        if (text != "" && text != null)
                        {
                            Document.AddUITextToIO(name, text, this.gIO);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Exception at SaveUILanguage");
            }
        }

        /// <summary>
        /// Messages arriving before the first activation or after close are dropped.
        /// exceptionSource becomes the box text and msg becomes its caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        /// <summary>
        /// Always adds the plain DI control, and adds the latch and counter controls only for
        /// module types other than 2. A failure partway leaves the later controls null and is
        /// reported, not thrown.
        /// </summary>
        private void InitDI(int diCh)
        {
            try
            {
                hasDI = true;
                di = new DICtrl(this.gIO, this.OfflineFlag);
                this.tbDI.Controls.Add(di);
                // Each control takes its page's Left and Width so it fills the page horizontally.
                di.Left = this.tbDI.Left;
                di.Width = this.tbDI.Width;
                // moduleType 2 keeps only the plain DI page. The latch and counter pages are
                // removed and their controls stay null.
                if (gIO.module.moduleType == 2)
                {
                    this.tabDIO.Controls.Remove(tbDILatch);
                    this.tabDIO.Controls.Remove(tbDICnt);
                }
                else
                {
                    diLatch = new DILatchCtrl(this.gIO, this.OfflineFlag);
                    this.tbDILatch.Controls.Add(diLatch);
                    diLatch.Left = this.tbDILatch.Left;
                    diLatch.Width = this.tbDILatch.Width;
                    diCnt = new DICntCtrl(this.gIO, this.OfflineFlag, false);
                    this.tbDICnt.Controls.Add(diCnt);
                    diCnt.Left = this.tbDICnt.Left;
                    diCnt.Width = this.tbDICnt.Width;
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "InitDI failed ");
            }
        }

        /// <summary>
        /// The DO control is sized to the page width before it is added to the page.
        /// </summary>
        private void InitDO(int doCh)
        {
            try
            {
                hasDO = true;
                doCtrl = new DOCtrl(this.gIO, this.OfflineFlag);
                doCtrl.Width = this.tbDO.Width ;
                this.tbDO.Controls.Add(doCtrl);
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "InitDO failed ");
            }
        }
        #endregion

        #region Handler for DCON event

        /// <summary>
        /// Routes module events by grade. Nothing is shown or logged until the form has been
        /// activated, and unlisted grades are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Even with Log All Commands checked, range and host watchdog messages go
                        // only to the status bar, never to the log.
                        if (ckLogOption.Checked && title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0 && title.IndexOf("Host WDT Timeout") < 0)
                        {
                            this.lstEvent.Items.Add(title + "==>" + message);
                        }
                        this.statusBar.Text = title + "==>" + message;
                        break;
                    // The message box is modal, so the log line is added only after the user
                    // closes it.
                    case 1:
                        MessageBox.Show(message, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                    // Grade 2 stops polling and closes the window after the message box is
                    // dismissed.
                    case 2:
                        if (ckLogOption.Checked)
                        {
                            this.lstEvent.Items.Add(title + "==>" + message);
                        }
                        // The box body is a fixed Var text and its caption is the event message.
                        // title reaches only the optional log line.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        // Close raises Closing, which starts the shutdown timer. The window is not
                        // destroyed at once.
                        this.Close();
                        break;
                    // Grades 1, 3, 5, 6 and 7 are always logged, whatever the checkbox says.
                    case 3:
                        // Logged before the box appears, so the entry is already in the list while
                        // the box is open.
                        this.lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        // Grades 5, 6 and 7 show a fixed Var text with title as the caption.
                        // message appears only in the log line.
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 6:
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds only the summary lists and does not poll. The adapter reaches it through
        /// DoRefresh, including once for a window that is never shown.
        /// </summary>
        public void UIRefresh()
        {
            UpdateSummarize();
        }
        #endregion

        #region RunMonitor
        /// <summary>
        /// One polling pass over the DI, latch, counter and DO pages. gIO.updateFinished is false
        /// for the whole pass, and timer1_Tick waits for it before shutting down, so it must be set
        /// back to true on every path. The catch block keeps exceptions from skipping that step.
        /// </summary>
        public uint RunMonitor()
        {
            int i = 0;
            // The tick reading is taken even when runFlag is false, so oneLoopTime is always
            // refreshed.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;

            // runFlag is set only by the first Activated event and cleared on exit or close, so
            // outside that window the call only records timing.
            if (runFlag)
            {
                try
                {
                    // hasDI is also true for moduleType 2, so the inner type test decides whether
                    // latch and counter run.
                    if (hasDI)
                    {
                        di.UpdateDI();
                        // Each 2 ms pause is counted in the loop time. A full DI pass therefore
                        // adds about 6 ms to oneLoopTime.
                        System.Threading.Thread.Sleep(2);
                        // diLatch and diCnt are never created for moduleType 2, so every use of
                        // them needs this same test.
                        if (gIO.module.moduleType != 2)
                        {
                            diLatch.UpdateDILatch();
                            System.Threading.Thread.Sleep(2);
                            diCnt.UpdateCnt();
                            System.Threading.Thread.Sleep(2);
                        }
                    }
                    // DO is updated last and without a pause after it.
                    if (hasDO)
                    {
                        doCtrl.UpdateDO();
                    }
                }
                catch (Exception e)
                {
                     // The error goes only to the status bar. The pass stops at the failing
                     // update, so the pages after it are skipped this time and tried again on the
                     // next call.
                     statusBar.Text = ("RunMonitor Exception at step  " + i.ToString() + "  " + e.Message);
                }
            }
            // For example, ticks 1000 at the start and 1008 here give an oneLoopTime of 8, in the
            // units of GetTicks.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;
            // This reads the ticks again, so the returned value can be slightly larger than
            // oneLoopTime.
            return (uint)(gIO.GetTicks() - startLoopTime);

        }
        #endregion

        #region Display Info
        private void frmRemote8KDIO_Activated(object sender, System.EventArgs e)
        {
            // Only the first activation starts polling. Later activations change nothing until
            // shutdown clears activated.
            if (!activated)
            {
                this.runFlag = true;
                this.frmActivated = true;
                this.activated = true;
            }
        }

        /// <summary>
        /// Writes one log entry per list line under this module's ID, in list order.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                // Lines are written in list order. An exception stops at that line, and the OK
                // text is then not shown.
                for (int i = 0; i < this.lstEvent.Items.Count; i++)
                {
                    Document.TLog(this.ID, this.lstEvent.Items[i].ToString());
                }

                statusBar.Text = ("Save Event Log OK");
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }

        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears only the on-screen list.
            this.lstEvent.Items.Clear();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // runFlag is cleared before Close, so no pass polls the module while the close timer
            // waits.
            this.runFlag = false;
            this.Close();
        }

        public int Firmware
        {
            get
            {
                // Load formats this converted value as four hex digits in the title.
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        private void LoadVer()
        {
            // The first three rows come from this assembly and from the static name and version
            // fields of IOModule and Utility.
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            // These tests must match the constructor's tests, since doCtrl and di exist only when
            // the channel count is above 0.
            if (gIO.module.doCh > 0)
            {
                this.lstAbout.Items.Add(this.doCtrl.assemName + ".dll Version :" + this.doCtrl.assemVer);
            }
            if (gIO.module.diCh > 0)
            {
                this.lstAbout.Items.Add(this.di.assemName + ".dll Version :" + this.di.assemVer);
                // The counter row is listed before the latch row, the opposite of the page order.
                if (gIO.module.moduleType != 2)
                {

                    this.lstAbout.Items.Add(this.diCnt.assemName + ".dll Version :" + this.diCnt.assemVer);
                    this.lstAbout.Items.Add(this.diLatch.assemName + ".dll Version :" + this.diLatch.assemVer);
                }
            }
        }

        public string ID
        {
            get
            {
                // Used in the title bar and as the log key in btnSaveEvent.
                return gIO.module.ID;
            }
        }

        public short DOCh
        {
            get
            {
                // The channel counts are read from gIO.module on every access. Nothing is cached
                // in the form.
                return gIO.module.doCh;
            }
        }

        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        /// <summary>
        /// The close is not cancelled. The 1 ms timer only polls until a running RunMonitor pass
        /// finishes, then saves and signals canShutdown.
        /// </summary>
        private void frmRemote8KDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.timer1.Interval = 1;
            this.timer1.Enabled = true;

        }
        private static int waitTicks;
        /// <summary>
        /// Each 1 ms tick checks once. While a pass is running the tick does nothing, and the next
        /// tick tries again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            // This checks gIO.updateFinished, which RunMonitor maintains, and not this form's own
            // updateFinished field.
            if (this.gIO.updateFinished)
            {
                // quit and runFlag are set before the pools are saved, so no new polling pass
                // starts while the tables are written.
                this.gIO.quit = true;
                this.runFlag = false;
                // The command tables are written only in debug mode. The DCON table is saved for
                // useProtocol below 1, the Modbus table otherwise.
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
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
                        // The DCON table is saved with the same two arguments as the Modbus table.
                        gIO.SaveDCONPool(true, false);
                    }
                }
                
                // Clearing activated also silences OnConfigEvent and OnExceptionMessage, and lets
                // a later Activated event set runFlag again.
                this.activated = false;
                this.updateFinished = true;
                // canShutdown becomes true only after the save above. The timer stops itself on
                // the same tick.
                canShutdown = true;
                this.timer1.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the log list with four lines per DCON command. For Modbus modules the list is
        /// only cleared.
        /// </summary>
        private void btnShowCmd_Click(object sender, EventArgs e)
        {
            this.lstEvent.Items.Clear();
            if (gIO.useProtocol < (short)1)
            {
                List<DCONReg> dconReg = this.gIO.ShowDCONTable();
                // An empty table leaves the list blank. For example, one command gives four rows:
                // its name, then its cmd, rec and err lines.
                if (dconReg.Count > 0)
                {
                    foreach (DCONReg dcon in dconReg)
                    {
                        this.lstEvent.Items.Add(dcon.cmdName);
                        this.lstEvent.Items.Add("cmd = " + dcon.cmd);
                        this.lstEvent.Items.Add("rec = " + dcon.rec);
                        this.lstEvent.Items.Add("err = " + dcon.recStatus);
                    }
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
             UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Saving is done entirely by gIO.SaveIOSummary. The on-screen summary lists are not
            // passed to it.
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Fills the summary lists. With operateMode 0 only the module list is filled. With
        /// operateMode 1 the module and file settings are compared side by side. Any other mode
        /// leaves both lists as they are.
        /// </summary>
        public void UpdateSummarize()
        {
            int k = 0;
            string tmpVerStr = string.Empty;
            if (gIO.operateMode == 0)
            {
                lstIO.Items.Clear();
                // Only the DCON path adds rows. For a Modbus module lstIO is cleared and stays
                // empty.
                if (gIO.useProtocol < (short)1 && gIO.offlineTitleList.Count > 0)
                {
                    foreach (string dataStr in gIO.offlineTitleList)
                    {
                        // cmdDescList is read at the same index as offlineTitleList, so it must
                        // hold at least as many entries. Titles with an empty description are
                        // skipped, but k still advances so the two lists stay paired.
                        if (gIO.cmdDescList[k].Length > 0)
                        {
                            // For example, title "A" with description "5" adds the row "A = 5".
                            lstIO.Items.Add(string.Format("{0} = {1}", dataStr, gIO.cmdDescList[k]));
                        }
                        k++;
                    }
                }
            }
            else if (gIO.operateMode == 1)
            {
                k = 0;
                lstFile.Items.Clear();
                tmpVerStr = "VERSION = " + gIO.module.configFirmware;
                // lstFile always starts with the file's configFirmware, and lstIO starts with the
                // module's Firmware when online.
                lstFile.Items.Add(tmpVerStr);
                lstIO.Items.Clear();
                tmpVerStr = "VERSION = " + gIO.module.Firmware;
                // Offline, lstIO gets no version row and stays empty, while lstFile always starts
                // with the file's version.
                if(!gIO.isOffline)
                    lstIO.Items.Add(tmpVerStr);

                if (gIO.useProtocol < (short)1)
                {
                    int j = 0;
                    string tempStr;
                    // offlineTitleList must be non-empty here even though only tempTitleList and
                    // cmdDescList are read, so a module with no offline titles shows only the
                    // version rows.
                    if (gIO.tempTitleList.Count > 0 && gIO.offlineTitleList.Count > 0)
                    {
                        foreach (string dataStr in gIO.tempTitleList)
                        {
                            // GetCmd leaves k at -1 for a title it does not know. That title is
                            // then left out, but j still advances so tempDescList stays paired
                            // with tempTitleList.
                            k = -1;
                            gIO.GetCmd(dataStr, ref k);
                            if (k != -1)
                            {
                                // tempDescList is read at j, so it must hold at least as many
                                // entries as tempTitleList.
                                tempStr = string.Format("{0} = {1}", dataStr, gIO.tempDescList[j]);

                                if (gIO.isOffline)
                                {
                                    lstFile.Items.Add(tempStr);
                                }
                                else
                                {
                                    // The module value is the cmdDescList entry at the index
                                    // GetCmd returned, so the two sides are compared by title
                                    // rather than by position.
                                    string s = string.Format("{0} = {1}", dataStr, gIO.cmdDescList[k]);
                                    // A differing pair is marked in both lists so the rows line
                                    // up. For example, title X with file value 1 and module value
                                    // 2 gives ">> X = 2" on the left and ">> X = 1" on the right.
                                    if (s != tempStr)
                                    {
                                        lstIO.Items.Add(">> " + s);
                                        lstFile.Items.Add(">> " + tempStr);
                                    }
                                    else
                                    {
                                        lstIO.Items.Add(s);
                                        lstFile.Items.Add(tempStr);
                                    }
                                }
                            }
                            j++;
                        }
                    }
                    // Offline there is no module side to compare, so Refresh is disabled. This
                    // happens only on the DCON path.
                    if (gIO.isOffline)
                    {
                        // Nothing in this class re-enables Refresh once it has been disabled here.
                        btnRefresh.Enabled = false;
                    }
                }
            }
        }
    }
}
