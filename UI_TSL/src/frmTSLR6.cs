/*
 * Configures and monitors a stack-light I/O module through the shared CIO object. The constructor
 * builds the controls and attaches a Wi-Fi or general settings control. It then generates nine
 * editable pattern rows and reads page 0 of the 81 combinatorial codes into a local cache, which
 * Load draws. When gIO.doModel is true, Load also starts tmrRefresh. After the first activation
 * sets activated and runFlag, each tick calls RunMonitor to read eight stack-light channels and
 * the digital output, unless a user command holds Var.waitFlag. Combo edits change only the cache;
 * an Update button or a row check box writes to the module, reads the code back and redraws the
 * page. Closing either finishes at once when gIO.updateFinished is true or hands the wrap-up to
 * timer1, which sets canShutdown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;

namespace LANNOTRA
{
    public class frmTSLR6 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set in the constructor from the executing assembly's name and version. LoadVer writes
        /// them into lstAbout as the first entry.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        //for remote or off-line model
        private bool OfflineFlag = false;

        /// <summary>
        /// These four flags are read only by ConfigID, which passes them unchanged to the
        /// ConfigCtrl constructor. Nothing in this class changes them after initialisation.
        /// </summary>
        private bool supportParity = true;
        private bool supportDelay = true;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;

        #region designer controls

        /// <summary>
        /// The nine items are pages 0 to 8 by index. Every handler computes an entry number as
        /// SelectedIndex * 9 + row, so page index 3 covers entries 27 to 35.
        /// </summary>
        private System.Windows.Forms.ListBox lstPage;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbDI5;
        private System.Windows.Forms.Label L5;
        private System.Windows.Forms.Label lbInput5;
        private System.Windows.Forms.Label lbDI4;
        private System.Windows.Forms.Label L4;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.Label lbPreCombStatus;
        private System.Windows.Forms.Label lbPreComb;
        private System.Windows.Forms.Label lbCurSec;
        private System.Windows.Forms.Label lbCurCombTime;
        private System.Windows.Forms.Label lbCurCombT;
        private System.Windows.Forms.Label lbPreSec;
        private System.Windows.Forms.Label lbPreCombT;
        private System.Windows.Forms.Label lbCurCombStatus;
        private System.Windows.Forms.Label lbPreCombTime;
        private System.Windows.Forms.Label lbCurComb;
        private System.Windows.Forms.Label lbDI3;
        private System.Windows.Forms.Label L3;
        private System.Windows.Forms.TabControl tabDIO;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Label lbDI2;
        private System.Windows.Forms.Label L2;
        private System.Windows.Forms.Label lbDI1;
        private System.Windows.Forms.Label L1;
        private System.Windows.Forms.Label lbDI0;
        private System.Windows.Forms.Label L0;
        private System.Windows.Forms.Label lbDSub;
        /// <summary>
        /// Mirrors bit 0 of the digital output. RunMonitor sets it from the module while activated
        /// is cleared. A user click while activated is set writes the bit.
        /// </summary>
        private System.Windows.Forms.CheckBox ckDO;
        private System.Windows.Forms.TabPage tbDICode;
        private System.Windows.Forms.Label lbInput4;
        private System.Windows.Forms.Label lbInput3;
        private System.Windows.Forms.Label lbInput2;
        private System.Windows.Forms.Label lbCombinatorCode;
        private System.Windows.Forms.Label lbInput1;
        private System.Windows.Forms.Label lbInput0;
        private System.Windows.Forms.Label lbItemIndex;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// Enabled only by the Closing handler, when a polling pass is still running. timer1_Tick
        /// then disables it once gIO.updateFinished becomes true.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        /// <summary>
        /// Drives the periodic RunMonitor pass. Load enables it only when gIO.doModel is true, and
        /// the Closing handler disables it.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region components

        /// <summary>
        /// The module connection passed to every child control and protocol call in this form. It
        /// is public so a caller holding the form reaches the same object.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Created in Load only for a remote module that is not ru87K; otherwise it stays null.
        /// </summary>
        private iniComment iniCtrl;

        private ConfigCtrl ioConfig;

        private wifiConfig wifiCtrl;

        /// <summary>
        /// Supplies DICh, which decides whether each row gets the DI4 and DI5 combos. It also
        /// supplies the firmware, ID and UI text used for the title and captions, so it must exist
        /// before InitCombinatior runs.
        /// </summary>
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;

        #endregion 
        #region UI stuff

        /// <summary>
        /// Per-row controls indexed by row 0 to 8 on the visible page, not by entry number. Paging
        /// reuses the same nine rows for every page and only changes their contents.
        /// </summary>
        private System.Windows.Forms.CheckBox[] ckItem = new CheckBox[9];
        private System.Windows.Forms.Label[] lbCode = new Label[9];

        /// <summary>
        /// cboDI_n[row] edits the two-bit field of DI n. Its SelectedIndex is the field value
        /// itself, so no lookup table sits between a combo and the code.
        /// </summary>
        private System.Windows.Forms.ComboBox[] cboDI_0 = new ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_1 = new ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_2 = new ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_3 = new ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_4 = new ComboBox[9];
        private System.Windows.Forms.ComboBox[] cboDI_5 = new ComboBox[9];
        /// <summary>
        /// Each row's Update button sends that row's combos to the module through
        /// UpdateCombinatorialCode. LoadPageCode enables or disables it.
        /// </summary>
        private System.Windows.Forms.Button[] btnEn = new Button[9];
        #endregion
        /// <summary>
        /// Order matters here. The controls must exist before ConfigID adds its settings control to
        /// tbConfiguration, and LoadVer reads the wifiCtrl or ioConfig that ConfigID created.
        /// An exception during setup is shown on the status bar.
        /// </summary>
        public frmTSLR6(CIO io, bool ifOffline)
        {
            // GetExecutingAssembly returns the assembly that holds this form, so the About entry
            // reports this UI library rather than the host program.
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName n = asm.GetName();
            this.assemName = n.Name;
            this.assemVer = n.Version.ToString();
	    // canShutdown stays false until timer1_Tick or the Closing handler sees a finished polling
	    // pass.
	    canShutdown = false;

            // This call sits outside the try, so a failure while the designer controls are created
            // reaches the caller instead of the status bar.
            InitializeComponent();
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                this.activated = false;

                // The protocol-change subscription depends on needShow, while the Closing handler
                // removes it without that test. Removing a handler that was never added changes
                // nothing.
                if (io.needShow == true)
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

                // Config and exception events are wired only when gIO.doModel is true. The Closing
                // handler removes them under the same test.
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
		    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                // uiCtrl is created before InitCombinatior because that method reads uiCtrl.DICh
                // to decide whether the DI4 and DI5 combos exist.
                uiCtrl = new FormUICtrl(gIO, this);
                // The log and summary controls take their tab page's designer size, so each fills
                // its tab.
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
                ConfigID(gIO, OfflineFlag);
                InitCombinatior();
                LoadVer();
                // Only page 0 is read here, and it is not drawn until LoadPageCode(0) runs in
                // Load. Other pages are read when the lstPage selection changes after activation.
                LoadCombinatorialCode(0);
            }
            catch (Exception e)
            {
                // Steps after the one that threw are skipped, so later members such as summary,
                // the row controls or the version list may still be unset when the form is shown.
                this.statusBar.Text = "Setup Exception  " + e.Message;
            }
        }

        /// <summary>
        /// Disposes the designer component container. The base Form disposes the child controls
        /// through its Controls collection.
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
        /// Designer layout. The tab pages are added in the order Configuration, DI/DO,
        /// Combinatorial Code, Commands Log, Summary, About, and Load removes About again.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTSLR6));
            this.lstPage = new System.Windows.Forms.ListBox();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.lbDI5 = new System.Windows.Forms.Label();
            this.L5 = new System.Windows.Forms.Label();
            this.lbInput5 = new System.Windows.Forms.Label();
            this.lbDI4 = new System.Windows.Forms.Label();
            this.L4 = new System.Windows.Forms.Label();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lbPreCombStatus = new System.Windows.Forms.Label();
            this.lbPreComb = new System.Windows.Forms.Label();
            this.lbCurSec = new System.Windows.Forms.Label();
            this.lbCurCombTime = new System.Windows.Forms.Label();
            this.lbCurCombT = new System.Windows.Forms.Label();
            this.lbPreSec = new System.Windows.Forms.Label();
            this.lbPreCombT = new System.Windows.Forms.Label();
            this.lbCurCombStatus = new System.Windows.Forms.Label();
            this.lbPreCombTime = new System.Windows.Forms.Label();
            this.lbCurComb = new System.Windows.Forms.Label();
            this.lbDI3 = new System.Windows.Forms.Label();
            this.L3 = new System.Windows.Forms.Label();
            this.tabDIO = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.lbDI2 = new System.Windows.Forms.Label();
            this.L2 = new System.Windows.Forms.Label();
            this.lbDI1 = new System.Windows.Forms.Label();
            this.L1 = new System.Windows.Forms.Label();
            this.lbDI0 = new System.Windows.Forms.Label();
            this.L0 = new System.Windows.Forms.Label();
            this.lbDSub = new System.Windows.Forms.Label();
            this.ckDO = new System.Windows.Forms.CheckBox();
            this.tbDICode = new System.Windows.Forms.TabPage();
            this.lbInput4 = new System.Windows.Forms.Label();
            this.lbInput3 = new System.Windows.Forms.Label();
            this.lbInput2 = new System.Windows.Forms.Label();
            this.lbCombinatorCode = new System.Windows.Forms.Label();
            this.lbInput1 = new System.Windows.Forms.Label();
            this.lbInput0 = new System.Windows.Forms.Label();
            this.lbItemIndex = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbAbout.SuspendLayout();
            this.tabDIO.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.tbDICode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstPage
            // 
            this.lstPage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lstPage.Items.Add("Page 1");
            this.lstPage.Items.Add("Page 2");
            this.lstPage.Items.Add("Page 3");
            this.lstPage.Items.Add("Page 4");
            this.lstPage.Items.Add("Page 5");
            this.lstPage.Items.Add("Page 6");
            this.lstPage.Items.Add("Page 7");
            this.lstPage.Items.Add("Page 8");
            this.lstPage.Items.Add("Page 9");
            this.lstPage.Location = new System.Drawing.Point(726, 31);
            this.lstPage.Name = "lstPage";
            this.lstPage.Size = new System.Drawing.Size(72, 192);
            this.lstPage.TabIndex = 173;
            this.lstPage.SelectedIndexChanged += new System.EventHandler(this.lstPage_SelectedIndexChanged);
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(15, 11);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(783, 242);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 352);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 122;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 388);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(828, 24);
            // 
            // lbDI5
            // 
            this.lbDI5.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI5.Location = new System.Drawing.Point(692, 129);
            this.lbDI5.Name = "lbDI5";
            this.lbDI5.Size = new System.Drawing.Size(95, 19);
            this.lbDI5.Text = "DI: 0";
            // 
            // L5
            // 
            this.L5.Location = new System.Drawing.Point(692, 101);
            this.L5.Name = "L5";
            this.L5.Size = new System.Drawing.Size(95, 19);
            this.L5.Text = "L: 5";
            // 
            // lbInput5
            // 
            this.lbInput5.Location = new System.Drawing.Point(47, 6);
            this.lbInput5.Name = "lbInput5";
            this.lbInput5.Size = new System.Drawing.Size(76, 16);
            this.lbInput5.Text = "DI:5 Status";
            // 
            // lbDI4
            // 
            this.lbDI4.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI4.Location = new System.Drawing.Point(560, 129);
            this.lbDI4.Name = "lbDI4";
            this.lbDI4.Size = new System.Drawing.Size(95, 19);
            this.lbDI4.Text = "DI: 0";
            // 
            // L4
            // 
            this.L4.Location = new System.Drawing.Point(560, 101);
            this.L4.Name = "L4";
            this.L4.Size = new System.Drawing.Size(95, 19);
            this.L4.Text = "L: 4";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(801, 316);
            this.tbAbout.Text = "About";
            // 
            // lbPreCombStatus
            // 
            this.lbPreCombStatus.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbPreCombStatus.Location = new System.Drawing.Point(379, 204);
            this.lbPreCombStatus.Name = "lbPreCombStatus";
            this.lbPreCombStatus.Size = new System.Drawing.Size(95, 19);
            this.lbPreCombStatus.Text = "DI: 0";
            // 
            // lbPreComb
            // 
            this.lbPreComb.Location = new System.Drawing.Point(378, 173);
            this.lbPreComb.Name = "lbPreComb";
            this.lbPreComb.Size = new System.Drawing.Size(227, 19);
            this.lbPreComb.Text = "Previous Combinatorial Status";
            // 
            // lbCurSec
            // 
            this.lbCurSec.Location = new System.Drawing.Point(217, 286);
            this.lbCurSec.Name = "lbCurSec";
            this.lbCurSec.Size = new System.Drawing.Size(52, 19);
            this.lbCurSec.Text = "Second";
            // 
            // lbCurCombTime
            // 
            this.lbCurCombTime.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbCurCombTime.Location = new System.Drawing.Point(33, 286);
            this.lbCurCombTime.Name = "lbCurCombTime";
            this.lbCurCombTime.Size = new System.Drawing.Size(151, 19);
            this.lbCurCombTime.Text = "DI: 0";
            // 
            // lbCurCombT
            // 
            this.lbCurCombT.Location = new System.Drawing.Point(32, 257);
            this.lbCurCombT.Name = "lbCurCombT";
            this.lbCurCombT.Size = new System.Drawing.Size(277, 19);
            this.lbCurCombT.Text = "Time of the current combinatorial status";
            // 
            // lbPreSec
            // 
            this.lbPreSec.Location = new System.Drawing.Point(572, 286);
            this.lbPreSec.Name = "lbPreSec";
            this.lbPreSec.Size = new System.Drawing.Size(52, 19);
            this.lbPreSec.Text = "Second";
            // 
            // lbPreCombT
            // 
            this.lbPreCombT.Location = new System.Drawing.Point(379, 257);
            this.lbPreCombT.Name = "lbPreCombT";
            this.lbPreCombT.Size = new System.Drawing.Size(277, 19);
            this.lbPreCombT.Text = "Time of the previous combinatorial status";
            // 
            // lbCurCombStatus
            // 
            this.lbCurCombStatus.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbCurCombStatus.Location = new System.Drawing.Point(33, 204);
            this.lbCurCombStatus.Name = "lbCurCombStatus";
            this.lbCurCombStatus.Size = new System.Drawing.Size(95, 19);
            this.lbCurCombStatus.Text = "DI: 0";
            // 
            // lbPreCombTime
            // 
            this.lbPreCombTime.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbPreCombTime.Location = new System.Drawing.Point(380, 286);
            this.lbPreCombTime.Name = "lbPreCombTime";
            this.lbPreCombTime.Size = new System.Drawing.Size(147, 19);
            this.lbPreCombTime.Text = "DI: 0";
            // 
            // lbCurComb
            // 
            this.lbCurComb.Location = new System.Drawing.Point(32, 173);
            this.lbCurComb.Name = "lbCurComb";
            this.lbCurComb.Size = new System.Drawing.Size(227, 19);
            this.lbCurComb.Text = "Current Combinatorial Status";
            // 
            // lbDI3
            // 
            this.lbDI3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI3.Location = new System.Drawing.Point(432, 129);
            this.lbDI3.Name = "lbDI3";
            this.lbDI3.Size = new System.Drawing.Size(95, 19);
            this.lbDI3.Text = "DI: 0";
            // 
            // L3
            // 
            this.L3.Location = new System.Drawing.Point(432, 101);
            this.L3.Name = "L3";
            this.L3.Size = new System.Drawing.Size(95, 19);
            this.L3.Text = "L: 3";
            // 
            // tabDIO
            // 
            this.tabDIO.Controls.Add(this.tbConfiguration);
            this.tabDIO.Controls.Add(this.tbDO);
            this.tabDIO.Controls.Add(this.tbDICode);
            this.tabDIO.Controls.Add(this.tbEvent);
            this.tabDIO.Controls.Add(this.tbSummary);
            this.tabDIO.Controls.Add(this.tbAbout);
            this.tabDIO.Location = new System.Drawing.Point(9, 1);
            this.tabDIO.Name = "tabDIO";
            this.tabDIO.SelectedIndex = 0;
            this.tabDIO.Size = new System.Drawing.Size(809, 345);
            this.tabDIO.TabIndex = 123;
            this.tabDIO.SelectedIndexChanged += new System.EventHandler(this.tabDIO_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(801, 316);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(542, 268);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(228, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.lbDI5);
            this.tbDO.Controls.Add(this.L5);
            this.tbDO.Controls.Add(this.lbDI4);
            this.tbDO.Controls.Add(this.L4);
            this.tbDO.Controls.Add(this.lbPreCombStatus);
            this.tbDO.Controls.Add(this.lbPreComb);
            this.tbDO.Controls.Add(this.lbCurSec);
            this.tbDO.Controls.Add(this.lbCurCombTime);
            this.tbDO.Controls.Add(this.lbCurCombT);
            this.tbDO.Controls.Add(this.lbPreSec);
            this.tbDO.Controls.Add(this.lbPreCombTime);
            this.tbDO.Controls.Add(this.lbPreCombT);
            this.tbDO.Controls.Add(this.lbCurCombStatus);
            this.tbDO.Controls.Add(this.lbCurComb);
            this.tbDO.Controls.Add(this.lbDI3);
            this.tbDO.Controls.Add(this.L3);
            this.tbDO.Controls.Add(this.lbDI2);
            this.tbDO.Controls.Add(this.L2);
            this.tbDO.Controls.Add(this.lbDI1);
            this.tbDO.Controls.Add(this.L1);
            this.tbDO.Controls.Add(this.lbDI0);
            this.tbDO.Controls.Add(this.L0);
            this.tbDO.Controls.Add(this.lbDSub);
            this.tbDO.Controls.Add(this.ckDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(801, 316);
            this.tbDO.Text = "DI/DO";
            // 
            // lbDI2
            // 
            this.lbDI2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI2.Location = new System.Drawing.Point(300, 129);
            this.lbDI2.Name = "lbDI2";
            this.lbDI2.Size = new System.Drawing.Size(95, 19);
            this.lbDI2.Text = "DI: 0";
            // 
            // L2
            // 
            this.L2.Location = new System.Drawing.Point(300, 101);
            this.L2.Name = "L2";
            this.L2.Size = new System.Drawing.Size(95, 19);
            this.L2.Text = "L: 2";
            // 
            // lbDI1
            // 
            this.lbDI1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI1.Location = new System.Drawing.Point(164, 129);
            this.lbDI1.Name = "lbDI1";
            this.lbDI1.Size = new System.Drawing.Size(95, 19);
            this.lbDI1.Text = "DI: 0";
            // 
            // L1
            // 
            this.L1.Location = new System.Drawing.Point(164, 101);
            this.L1.Name = "L1";
            this.L1.Size = new System.Drawing.Size(95, 19);
            this.L1.Text = "L: 1";
            // 
            // lbDI0
            // 
            this.lbDI0.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lbDI0.Location = new System.Drawing.Point(33, 129);
            this.lbDI0.Name = "lbDI0";
            this.lbDI0.Size = new System.Drawing.Size(95, 19);
            this.lbDI0.Text = "DI: 0";
            // 
            // L0
            // 
            this.L0.Location = new System.Drawing.Point(33, 101);
            this.L0.Name = "L0";
            this.L0.Size = new System.Drawing.Size(95, 19);
            this.L0.Text = "L: 0";
            // 
            // lbDSub
            // 
            this.lbDSub.Location = new System.Drawing.Point(33, 72);
            this.lbDSub.Name = "lbDSub";
            this.lbDSub.Size = new System.Drawing.Size(131, 19);
            this.lbDSub.Text = "Stack Light Status";
            // 
            // ckDO
            // 
            this.ckDO.Location = new System.Drawing.Point(32, 13);
            this.ckDO.Name = "ckDO";
            this.ckDO.Size = new System.Drawing.Size(90, 22);
            this.ckDO.TabIndex = 114;
            this.ckDO.Text = "DO: 0";
            this.ckDO.CheckStateChanged += new System.EventHandler(this.ckDO_CheckStateChanged);
            // 
            // tbDICode
            // 
            this.tbDICode.Controls.Add(this.lbInput5);
            this.tbDICode.Controls.Add(this.lbInput4);
            this.tbDICode.Controls.Add(this.lbInput3);
            this.tbDICode.Controls.Add(this.lbInput2);
            this.tbDICode.Controls.Add(this.lbCombinatorCode);
            this.tbDICode.Controls.Add(this.lbInput1);
            this.tbDICode.Controls.Add(this.lbInput0);
            this.tbDICode.Controls.Add(this.lbItemIndex);
            this.tbDICode.Controls.Add(this.lstPage);
            this.tbDICode.Location = new System.Drawing.Point(4, 25);
            this.tbDICode.Name = "tbDICode";
            this.tbDICode.Size = new System.Drawing.Size(801, 316);
            this.tbDICode.Text = "Combinatorial Code";
            // 
            // lbInput4
            // 
            this.lbInput4.Location = new System.Drawing.Point(125, 6);
            this.lbInput4.Name = "lbInput4";
            this.lbInput4.Size = new System.Drawing.Size(75, 16);
            this.lbInput4.Text = "DI:4 Status";
            // 
            // lbInput3
            // 
            this.lbInput3.Location = new System.Drawing.Point(203, 6);
            this.lbInput3.Name = "lbInput3";
            this.lbInput3.Size = new System.Drawing.Size(76, 16);
            this.lbInput3.Text = "DI:3 Status";
            // 
            // lbInput2
            // 
            this.lbInput2.Location = new System.Drawing.Point(281, 6);
            this.lbInput2.Name = "lbInput2";
            this.lbInput2.Size = new System.Drawing.Size(75, 16);
            this.lbInput2.Text = "DI:2 Status";
            // 
            // lbCombinatorCode
            // 
            this.lbCombinatorCode.Location = new System.Drawing.Point(525, 6);
            this.lbCombinatorCode.Name = "lbCombinatorCode";
            this.lbCombinatorCode.Size = new System.Drawing.Size(128, 16);
            this.lbCombinatorCode.Text = "Combinatorial Code";
            // 
            // lbInput1
            // 
            this.lbInput1.Location = new System.Drawing.Point(362, 6);
            this.lbInput1.Name = "lbInput1";
            this.lbInput1.Size = new System.Drawing.Size(76, 16);
            this.lbInput1.Text = "DI:1 Status";
            // 
            // lbInput0
            // 
            this.lbInput0.Location = new System.Drawing.Point(444, 6);
            this.lbInput0.Name = "lbInput0";
            this.lbInput0.Size = new System.Drawing.Size(75, 16);
            this.lbInput0.Text = "DI:0 Status";
            // 
            // lbItemIndex
            // 
            this.lbItemIndex.Location = new System.Drawing.Point(8, 6);
            this.lbItemIndex.Name = "lbItemIndex";
            this.lbItemIndex.Size = new System.Drawing.Size(35, 16);
            this.lbItemIndex.Text = "Item";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(801, 316);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(801, 316);
            this.tbSummary.Text = "Summary";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmTSLR6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(828, 412);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.tabDIO);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTSLR6";
            this.Text = "frmTSLR6";
            this.Load += new System.EventHandler(this.frmTSLR6_Load);
            this.Activated += new System.EventHandler(this.frmTSLR6_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTSLR6_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmTSLR6_MouseMove);
            this.tbAbout.ResumeLayout(false);
            this.tabDIO.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.tbDICode.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void OnProtocolChanged(int protocol)
        {
	   
	    if (gIO.isRemote)
            {
               
            }
        }
        /// <summary>
        /// Builds the nine editable rows on the Combinatorial Code tab. Each row gets a check box,
        /// a code label, four or six DI combos and an Update button, all sharing the row's Top.
        /// Every control carries the row index as a string Tag, which the handlers parse back.
        /// </summary>
        void InitCombinatior()
        {
            // Top of the first row, just below the header captions, which sit at Top 6 with height
            // 16.
            int y = 30;

            for (int i = 0; i < 9; i++)
            {
                //CheckBox
                ckItem[i] = new CheckBox();
                this.tbDICode.Controls.Add(this.ckItem[i]);
                // The caption starts as the row index. lstPage_SelectedIndexChanged later rewrites
                // it as the absolute entry number.
                ckItem[i].Text = i.ToString();
                ckItem[i].Width = lbItemIndex.Width + 8;
                ckItem[i].Left = this.lbItemIndex.Left;
                ckItem[i].Top = y;
                ckItem[i].Tag = i.ToString();
                // Check changes made by LoadPageCode arrive while activated is false, so this
                // handler's gate ignores them.
                ckItem[i].CheckStateChanged += new EventHandler(UpdateCombinatorialStatus);

                //Label
                lbCode[i] = new System.Windows.Forms.Label();
                this.tbDICode.Controls.Add(this.lbCode[i]);
                // Placeholder text until LoadPageCode writes the cached value.
                lbCode[i].Text = "0xFFFF";

                lbCode[i].Size = lbInput0.Size;
                lbCode[i].Width = lbInput0.Width - 20;
                // At designer sizes this is 525 + 8 + 128 / 4 = 565, a quarter of the caption's
                // width inside the Combinatorial Code column.
                lbCode[i].Left = this.lbCombinatorCode.Left + 8 + (lbCombinatorCode.Width / 4);
                lbCode[i].Top = ckItem[i].Top;

                //DI0
                cboDI_0[i] = new System.Windows.Forms.ComboBox();
                this.tbDICode.Controls.Add(this.cboDI_0[i]);
                cboDI_0[i].Size = lbInput0.Size;
                // Each combo column lines up under its DI caption. The header runs from DI5 on the
                // left to DI0 on the right, so the rightmost combo edits the lowest bits.
                cboDI_0[i].Left = this.lbInput0.Left;
                cboDI_0[i].Top = ckItem[i].Top;
                cboDI_0[i].Tag = i.ToString();
                // The item order must stay OFF, ON, Blinking. The handlers shift SelectedIndex
                // straight into the code, so reordering the items would change the encoded values.
                cboDI_0[i].Items.Add("[0] OFF");
                cboDI_0[i].Items.Add("[1] ON");
                cboDI_0[i].Items.Add("[2] Blinking");
                cboDI_0[i].SelectedIndexChanged += new EventHandler(this.DI_0_CodeChanged);
                //DI1
                cboDI_1[i] = new System.Windows.Forms.ComboBox();
                this.tbDICode.Controls.Add(this.cboDI_1[i]);
                cboDI_1[i].Size = lbInput0.Size;
                cboDI_1[i].Left = this.lbInput1.Left;
                cboDI_1[i].Top = ckItem[i].Top;
                cboDI_1[i].Tag = i.ToString();
                cboDI_1[i].Items.Add("[0] OFF");
                cboDI_1[i].Items.Add("[1] ON");
                cboDI_1[i].Items.Add("[2] Blinking");
                cboDI_1[i].SelectedIndexChanged += new EventHandler(this.DI_1_CodeChanged);
                //DI2
                cboDI_2[i] = new System.Windows.Forms.ComboBox();
                this.tbDICode.Controls.Add(this.cboDI_2[i]);
                cboDI_2[i].Size = lbInput0.Size;
                cboDI_2[i].Left = this.lbInput2.Left;
                cboDI_2[i].Top = ckItem[i].Top;
                cboDI_2[i].Tag = i.ToString();
                cboDI_2[i].Items.Add("[0] OFF");
                cboDI_2[i].Items.Add("[1] ON");
                cboDI_2[i].Items.Add("[2] Blinking");
                cboDI_2[i].SelectedIndexChanged += new EventHandler(this.DI_2_CodeChanged);
                //DI3
                cboDI_3[i] = new System.Windows.Forms.ComboBox();
                this.tbDICode.Controls.Add(this.cboDI_3[i]);
                cboDI_3[i].Size = lbInput0.Size;
                cboDI_3[i].Left = this.lbInput3.Left;
                cboDI_3[i].Top = ckItem[i].Top;
                cboDI_3[i].Tag = i.ToString();
                cboDI_3[i].Items.Add("[0] OFF");
                cboDI_3[i].Items.Add("[1] ON");
                cboDI_3[i].Items.Add("[2] Blinking");
                cboDI_3[i].SelectedIndexChanged += new EventHandler(this.DI_3_CodeChanged);
                //DI4
		if (uiCtrl.DICh == 6) //for R6
                {
                    // When DICh is not 6, the cboDI_4 and cboDI_5 slots for every row stay null.
                    cboDI_4[i] = new System.Windows.Forms.ComboBox();
                    this.tbDICode.Controls.Add(this.cboDI_4[i]);
                    cboDI_4[i].Size = lbInput0.Size;
                    cboDI_4[i].Left = this.lbInput4.Left;
                    cboDI_4[i].Top = ckItem[i].Top;
                    cboDI_4[i].Tag = i.ToString();
                    cboDI_4[i].Items.Add("[0] OFF");
                    cboDI_4[i].Items.Add("[1] ON");
                    cboDI_4[i].Items.Add("[2] Blinking");
                    cboDI_4[i].SelectedIndexChanged += new EventHandler(this.DI_4_CodeChanged);
                    //DI5
                    cboDI_5[i] = new System.Windows.Forms.ComboBox();
                    this.tbDICode.Controls.Add(this.cboDI_5[i]);
                    cboDI_5[i].Size = lbInput0.Size;
                    cboDI_5[i].Left = this.lbInput5.Left;
                    cboDI_5[i].Top = ckItem[i].Top;
                    cboDI_5[i].Tag = i.ToString();
                    cboDI_5[i].Items.Add("[0] OFF");
                    cboDI_5[i].Items.Add("[1] ON");
                    cboDI_5[i].Items.Add("[2] Blinking");
                    cboDI_5[i].SelectedIndexChanged += new EventHandler(this.DI_5_CodeChanged);
                }
                //force update
                btnEn[i] = new System.Windows.Forms.Button();
                this.tbDICode.Controls.Add(this.btnEn[i]);
                btnEn[i].Size = lbInput0.Size;
                // At designer sizes this is 525 + 128 - 20 = 633, near the right edge of the
                // Combinatorial Code column.
                btnEn[i].Left = this.lbCombinatorCode.Left + this.lbCombinatorCode.Width-20;
                btnEn[i].Top = ckItem[i].Top;
                btnEn[i].Tag = i.ToString();
                // Three pixels taller than the header captions, so 19 at designer size.
                btnEn[i].Height = lbInput0.Height+3;
                btnEn[i].Text = "Update";
                // All nine buttons share one handler, which finds its row through the Tag.
                btnEn[i].Click += new EventHandler(this.UpdateCombinatorialCode);       


                // Each row sits 5 pixels below the previous check box, and every control in a row
                // takes that check box's Top.
                y = y + ckItem[i].Height + 5;

            }
            // The page list sits just right of the first row's Update button.
            lstPage.Top = btnEn[0].Top;
            // With the button at 633 and 75 wide at designer sizes, the list starts at 718.
            lstPage.Left=btnEn[0].Left+btnEn[0].Width+10;
            // Below firmware 0x150, as returned by Utility.ToFirmware, the previous-pattern fields
            // are hidden. The current-time caption then takes the previous-time caption's text.
            if (Utility.ToFirmware(gIO.module.Firmware) < 0x150)
            {
                lbPreComb.Visible = false;
                lbPreCombStatus.Visible = false;
                lbPreCombT.Visible = false;
                lbPreCombTime.Visible = false;
                lbPreSec.Visible = false;
                lbCurCombT.Text = lbPreCombT.Text;
            }
        }
        /// <summary>
        /// The DI0..DI5 handlers act only while activated is true, so selections made by
        /// LoadPageCode do not rewrite the cache.
        /// </summary>
        void DI_0_CodeChanged(object sender,EventArgs e)
        {
            if (activated)
            {
                int j = 0xfffc;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                // The row comes from the Tag string set in InitCombinatior and the page from
                // lstPage. Together they select the cache entry.
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                // id = page*9 + row spans 0..80 over the nine pages, matching the 81 cached codes.
                short id = (short)(page * 9 + i);
                // Each DI owns a two-bit field, with DI n at bits 2n and 2n+1. The mask clears
                // this DI's field before the new selection is OR-ed in. Example: code 0x0000 with
                // DI0 set to Blinking gives 0x0002.
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex));
                // X4 always gives four upper-case hex digits, so a code of 2 shows as 0x0002.
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        void DI_1_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                int j = 0xfff3;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                short id = (short)(page * 9 + i);
                // Mask 0xfff3 clears bits 2-3 for DI1. Example: 0x0002 with DI1 ON gives 0x0006.
                // Only the local cache and label change; nothing is sent until the row's Update
                // button is pressed.
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex << (2*1)));
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        void DI_2_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                // 0xffcf clears bits 4-5. Example: 0x0006 with DI2 set to Blinking gives (0x0006 &
                // 0xffcf) | (2 << 4) = 0x0026.
                int j = 0xffcf;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                short id = (short)(page * 9 + i);
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex << (2 * 2)));
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        void DI_3_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                // 0xff3f clears bits 6-7. Example: 0x0000 with DI3 set to ON gives 1 << 6 =
                // 0x0040.
                int j = 0xff3f;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                short id = (short)(page * 9 + i);
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex << (2 * 3)));
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        void DI_4_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                // 0xfcff clears bits 8-9. Setting DI4 to Blinking adds 2 << 8 = 0x0200.
                int j = 0xfcff;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                short id = (short)(page * 9 + i);
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex << (2 * 4)));
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        void DI_5_CodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                // 0xf3ff clears bits 10-11. Setting DI5 to Blinking adds 2 << 10 = 0x0800. Every
                // DI mask keeps bits 12-15 as they were.
                int j = 0xf3ff;
                ComboBox cb = (ComboBox)sender;
                short page = (short)lstPage.SelectedIndex;
                short i = short.Parse(((ComboBox)sender).Tag.ToString());
                short id = (short)(page * 9 + i);
                CombinatorialCode[id] = (ushort)((CombinatorialCode[id] & j) | (cb.SelectedIndex << (2 * 5)));
                lbCode[i].Text = "0x" + CombinatorialCode[id].ToString("X4");
            }
        }
        /// <summary>
        /// Checking a row writes 0x0000 (all lights OFF) to that entry. Unchecking writes 0xFFFF,
        /// which LoadPageCode treats as unused. The code is then read back and the page redrawn, so
        /// the row shows the module's stored value.
        /// </summary>
        void UpdateCombinatorialStatus(object sender,EventArgs e)
        {
            // The sender's Tag and the selected page give the entry. Example: row 4 on page index
            // 2 writes entry 22.
            short i = short.Parse(((CheckBox)sender).Tag.ToString());
            short page = (short)lstPage.SelectedIndex;
            CheckBox ck = (CheckBox)sender;
            short id = (short)(page * 9 + i);
            short ret = -1;
            ushort value;
            CmdDebug debug;
            if (activated)
            {
                value = 0;
                debug = new CmdDebug("SetCombinatorialCode_"+id.ToString());
                if (ck.Checked==false)
                {
                    value = 0xffff;
                }
                else
                {
                    value = 0x0;
                }
                    
                // If the write returns nonzero, nothing is reloaded and the check box keeps the
                // state the user gave it.
                ret = tSLProtocol.SetStackLight_CombinatorialCode(gIO, ref debug, id, value);
                // A zero result means the write was accepted. Only then is the stored value read
                // back and the cache touched.
                if (ret == 0)
                {
                    debug = new CmdDebug("GetCombinatorialCode_"+id.ToString());
                    value = 0;
                    ret = tSLProtocol.GetStackLight_CombinatorialCode(gIO, ref debug, id, ref value);
                    if (ret == 0)
                    {
                        CombinatorialCode[id] = value;
                        // The redraw sets the row from the stored code, enabling or disabling its
                        // combos and Update button, and leaves activated true.
                        LoadPageCode(page);
                    }
                }                
            }
        }
        /// <summary>
        /// Sends one row's combo settings as the code for that entry on the selected page, then
        /// reads the code back and redraws the page. The code is built from the combos, not from
        /// the cache.
        /// </summary>
        void UpdateCombinatorialCode(object sender, EventArgs e)
        {
            short page = (short)lstPage.SelectedIndex;
            short i = short.Parse(((Button)sender).Tag.ToString());
            short id = (short)(page * 9 + i);
            short ret = -1;
            ushort value;
            CmdDebug debug;
            if (activated)
            {
                // waitFlag makes tmrRefresh_Tick skip its poll while this command runs. It is
                // cleared again once the block ends.
                Var.waitFlag = true;
                // The command runs only when Var.waitReady() returns true. Otherwise nothing is
                // sent and the flag is cleared below.
                if (Var.waitReady())
                {
                    value = 0;
                    debug = new CmdDebug("SetCombinatorialCode_" + id.ToString());
                    
                    // The code is built from all six combos, DI5 at bits 10-11 down to DI0 at bits
                    // 0-1, not from the cache. Example: DI0 ON and DI2 Blinking, the rest OFF,
                    // gives 0x0021.
                    value = (ushort)((cboDI_5[i].SelectedIndex << 10) |
                        (cboDI_4[i].SelectedIndex << 8) |
                        (cboDI_3[i].SelectedIndex << 6) |
                        (cboDI_2[i].SelectedIndex << 4) |
                        (cboDI_1[i].SelectedIndex << 2) |
                        (cboDI_0[i].SelectedIndex));
                    ret= tSLProtocol.SetStackLight_CombinatorialCode(gIO, ref debug, id, value);
                    // If the write fails, nothing is reloaded, so the cache keeps whatever edits
                    // the combos made earlier.
                    if (ret == 0)
                    {
                        debug = new CmdDebug("GetCombinatorialCode_"+id.ToString());
                        // The code is read back into value so the cache holds what the module
                        // stored, not what was sent.
                        ret = tSLProtocol.GetStackLight_CombinatorialCode(gIO, ref debug, id, ref value);
                        if (ret == 0)
                        {
                            CombinatorialCode[id] = value;
                            LoadPageCode(page);
                        }
                    }
                }
                // Cleared whatever the outcome, so a failed or skipped command does not hold off
                // polling.
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Protocol 2 gets the Wi-Fi settings control and every other protocol gets ConfigCtrl.
        /// Exactly one of wifiCtrl and ioConfig is created, and LoadVer and btnSetting_Click make
        /// the same test.
        /// </summary>
        void ConfigID(CIO io,bool ifOffline)
        {
            if (io.useProtocol == 2)
            {
                wifiCtrl = new wifiConfig(io, ifOffline);
                this.tbConfiguration.Controls.Add(this.wifiCtrl);
                // Only the Wi-Fi control reads its settings here. ConfigCtrl is only constructed
                // and added to the tab.
                wifiCtrl.LoadConfig();
            }
            else
            {
                ioConfig = new ConfigCtrl(io,ifOffline,supportParity,supportDelay,
                    supportModbusEngineer, supportModuleTypeCode);
                this.tbConfiguration.Controls.Add(this.ioConfig);
            }
            // Both gates start false. frmTSLR6_Activated sets them on the first activation.
            activated = false;
	        frmActivated = false;

        // With auto configuration on a live module, the write button is disabled.
        if (gIO.module.autoConfig && !gIO.isOffline)
            {
                this.btnSetting.Enabled = false;
            }

        }

        /// <summary>
        /// Subscribed only when gIO.doModel is true. MessageBox.Show takes the text first and the
        /// caption second, so exceptionSource is the body and msg the title bar.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource,string msg)
        {
            if (this.activated)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Nothing happens before the form is activated. grade picks the reaction. Grades 0 and 4
        /// log and update the status bar. Grades 1, 5-8 and 20 show a box and log. Grade 2 logs and
        /// closes the window, and grade 3 logs a communication error. Other grades are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            // Events that arrive before the first activation are dropped without being logged or
            // shown.
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        // Events with these three titles update the status bar but are not logged.
                        if (title.IndexOf("Analog Input Under Range") < 0
                            && title.IndexOf("Analog Input Exceed Range") < 0
                            && title.IndexOf("Host WDT Timeout") < 0)
                        {
                            evLog.OnMessage(title, message);
                        }
                        // Only grade 0 recomputes the summary tab. Grade 4 takes the same path
                        // without it.
                        if (grade == 0) summary.UpdateSummarize();
                        this.statusBar.Text = title + "==>" + message;
                        // Lets the status bar repaint while the caller holds the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                        break;
                    case 1:
                        // Grades 1 and 20 show the event's own message. Grades 5 to 8 show a fixed
                        // text from Var with the title as caption.
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2://config
                        evLog.OnMessage(title, message);
                        // Here the event message becomes the caption, and the body is the fixed
                        // configuration text from Var.
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close so no further polling pass runs.
                        runFlag = false; Close();
                        break;
                    case 3://config
                        evLog.OnMessage(title, message);
                        System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5://modbus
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
                    case 20:
                        System.Windows.Forms.MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds four version lines: this assembly, IOModule, Utility and whichever settings control
        /// ConfigID created. It must run after ConfigID, because the fourth line reads that
        /// control.
        /// </summary>
        void LoadVer()
        {
            this.lstAbout.Items.Add(assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            this.lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            if (gIO.useProtocol == 2)
                this.lstAbout.Items.Add(wifiCtrl.assemName + ".dll Version :" + wifiCtrl.assemVer);
            else
                this.lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
        }

        /// <summary>
        /// A nonzero result from the settings write closes the window. waitFlag is cleared first so
        /// polling is not left blocked.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            // ret stays 0 when waitReady fails, so the window stays open and nothing is written.
            short ret = 0;

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (gIO.useProtocol == 2)
                    ret = wifiCtrl.UpdateWiFiConfig();
                else
                    ret = ioConfig.UpdateModuleConfig(ref gIO, (byte)0x40);
                // A nonzero return from either update closes the form, which runs the Closing
                // handler.
                if (ret != 0)
                {
                    Var.waitFlag = false;
                    runFlag = false;
                    this.Close();
                }
                
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// runFlag is cleared first, so RunMonitor skips its reads if a tick arrives before the
        /// Closing handler runs.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Selections made before activation, such as those in Load, only move the selection. They
        /// leave the row captions and codes unchanged.
        /// </summary>
        void lstPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    int page = lstPage.SelectedIndex;
                    for (int i = 0; i < 9; i++)
                    {
                        // Rows are numbered by absolute entry index. Example: page index 2, row 4
                        // shows 22.
                        ckItem[i].Text = (i + page*9).ToString();
                    }
                    // The new page's entries are read from the module before they are drawn.
                    LoadCombinatorialCode(page);
                    LoadPageCode(page);
                } 
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads one page's nine codes into the cache without drawing them. A failed read leaves
        /// that entry's previous cached value.
        /// </summary>
        void LoadCombinatorialCode(int page)
        {
            short ret = -1;
            // group is reused across the nine reads, but its value is stored only when the read
            // for that entry returned 0.
            ushort group = 0;
            for (int i = 0; i < 9; i++)
            {
                // Entry numbers here are 9 * page + i. Example: page index 8 and i = 8 give entry
                // 80, the last slot of the 81-entry cache.
                CmdDebug debug = new CmdDebug("GetCombinatorialCode_"+(9*page+i).ToString());
                ret = tSLProtocol.GetStackLight_CombinatorialCode(gIO, ref debug, (short)(9 * page + i), ref group);
                if (ret == 0)
                {
                    // group is a ushort, so the mask keeps its value unchanged while widening it
                    // to int.
                    CombinatorialCode[9 * page + i] = (group & 0xffff);
                }
            }
        }
        /// <summary>
        /// Copies one page of cached codes into the nine rows. activated is held false while the
        /// combo and check boxes are set, so their handlers neither talk to the module nor alter
        /// the cache. It is left true on return whatever it was before.
        /// </summary>
        void LoadPageCode(int page)
        {
            int value = 0;
            int i=0;
            activated = false;
            for (i = 0; i < 9;i++)
            {
                // Every row label shows its cached code, including 0xFFFF for unused entries.
                lbCode[i].Text = "0x" + CombinatorialCode[page*9+i].ToString("X4");
                // 0xFFFF marks an unused entry. The row is unchecked, its combos are reset to OFF
                // and disabled, and Update is disabled.
                if (CombinatorialCode[page * 9 + i] == 0xffff)
                {
                    ckItem[i].Checked = false;
                    btnEn[i].Enabled = false;

                    cboDI_0[i].SelectedIndex = 0;
                    cboDI_1[i].SelectedIndex = 0;
                    cboDI_2[i].SelectedIndex = 0;
                    cboDI_3[i].SelectedIndex = 0;
                    cboDI_4[i].SelectedIndex = 0;
                    cboDI_5[i].SelectedIndex = 0;
                    cboDI_0[i].Enabled = false;
                    cboDI_1[i].Enabled = false;
                    cboDI_2[i].Enabled = false;
                    cboDI_3[i].Enabled = false;
                    cboDI_4[i].Enabled = false;
                    cboDI_5[i].Enabled = false;
                }
                else
                {
                    // For a used entry, the row is checked and its Update button and six combos
                    // are enabled before the fields are decoded.
                    btnEn[i].Enabled = true;
                    ckItem[i].Checked = true;
                    cboDI_0[i].Enabled = true;
                    cboDI_1[i].Enabled = true;
                    cboDI_2[i].Enabled = true;
                    cboDI_3[i].Enabled = true;
                    cboDI_4[i].Enabled = true;
                    cboDI_5[i].Enabled = true;
                    value= CombinatorialCode[page*9+i];
                    // Sixteen slots, one for each bit of the 16-bit code.
                    byte[] b = new byte[16];
                    // As the trailing shift comments show, b[k] is bit k, so b[2n] + 2*b[2n+1] is
                    // the DI n field. Example: 0x0026 gives DI0=2, DI1=1, DI2=2.
                    Utility.toBinary((uint)(ushort)value, 16, b);
                    // The combo items cover field values 0 to 2 only.
                    cboDI_0[i].SelectedIndex = b[0] + b[1] * 2;//(value >> 0) & 0x3;
                    cboDI_1[i].SelectedIndex = b[2] + b[3] * 2;//(value >> 2) & 0x3;
                    cboDI_2[i].SelectedIndex = b[4] + b[5] * 2;//(value >> 4) & 0x3;
                    cboDI_3[i].SelectedIndex = b[6] + b[7] * 2;//(value >> 6) & 0x3;
                    cboDI_4[i].SelectedIndex = b[8] + b[9] * 2;//(value >> 8) & 0x3;
                    cboDI_5[i].SelectedIndex = b[10] + b[11] * 2;//(value >> 10) & 0x3;
                }
            }
            activated = true;
        }
        
        /// <summary>
        /// Does the same polling as RunMonitor but without timing. It leaves gIO.updateFinished
        /// false and pumps messages at the end.
        /// </summary>
        void RunModel()
        {
            // The array order maps each channel to its label: channels 0-5 to lbDI0-lbDI5, 6 to
            // the current pattern and 7 to the previous pattern.
            Label[] lbVal = {lbDI0,lbDI1,lbDI2,lbDI3,lbDI4,lbDI5,
                                lbCurCombStatus,lbPreCombStatus};
            string[] strStatus = { "OFF", "ON", "Blinking" };
            {
                CmdDebug debug;
                int step = 0;
                short ret = -1;
                float AIValue = 0.0f;
                short Status = 0;
                uint value = 0;



                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
                if (runFlag)
                {
                    try
                    {
                        for (short i = 0; i < 8; i++)
                        {
                            step = i;
                            debug = new CmdDebug("StackLight_" + i.ToString());
                            ret = AIProtocol.ReadAI(gIO, ref debug, i, 2, 0, ref AIValue, ref Status);
                            if (ret == 0)
                            {
                                switch (i)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                        lbVal[i].Text = strStatus[Status];
                                        break;
                                    case 6:
                                    case 7:
                                        ushort tmp = (ushort)(Status & 0xffff);
                                        lbVal[i].Text = "0x" + tmp.ToString("X4");
                                        break;
                                }
                            }
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debug, 0, ref value);
                            lbCurCombTime.Text = value.ToString();
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debug, 1, ref value);
                            lbPreCombTime.Text = value.ToString();
                        }

                        debug = new CmdDebug("ReadDO");
                        uint[] doVal = new uint[1];
                        byte[] doValBuf = new byte[1];
                        step = 21;
                        ret = DIOProtocol.ReadDO(gIO, ref debug, ref doVal[0], doValBuf);
                        if (ret == 0)
                        {
                            activated = false;
                            if (doVal[0] == 0)
                            {
                                ckDO.Checked = false;
                                
                            }
                            else
                            {
                                ckDO.Checked = true;
                            }
                            activated = true;
                        }

                        System.Threading.Thread.Sleep(5);
                        // DoEvents runs queued window messages after the pass, so the updated
                        // labels repaint.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        // The text names RunMonitor. step holds the channel 0-7, or 21 for the
                        // digital output read.
                        this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                    }
                }
            }
        }
        /// <summary>
        /// Polls the eight stack-light channels and the digital output once, and returns the ticks
        /// the pass took. gIO.updateFinished is false during the pass and true after it, and also
        /// true when runFlag is off. timer1_Tick and the Closing handler wait on it. After an
        /// exception it stays false.
        /// </summary>
        public uint RunMonitor()
        {
            // Same channel-to-label order as in RunModel, so channel 6 shows on lbCurCombStatus
            // and channel 7 on lbPreCombStatus.
            Label[] lbVal = {lbDI0,lbDI1,lbDI2,lbDI3,lbDI4,lbDI5,
                                lbCurCombStatus,lbPreCombStatus};
            // Indexed by Status for channels 0-5. A Status outside 0 to 2 throws, and the catch
            // below reports it with its step.
            string[] strStatus = { "OFF", "ON", "Blinking" };
            {
                CmdDebug debug;
                int step = 0;
                short ret = -1;
                float AIValue = 0.0f;
                short Status = 0;
                uint value = 0;



                // Start time in GetTicks units. It feeds both oneLoopTime and the return value.
                startLoopTime = gIO.GetTicks();
                // Cleared before any read, so timer1_Tick and the Closing handler see that a pass
                // is in progress.
                gIO.updateFinished = false;
                try
                {
                    if (runFlag)
                    {
                        // The eight channels are read in order. A failed read leaves that label's
                        // previous text.
                        for (short i = 0; i < 8; i++)
                        {
                            
                            step = i;
                            debug = new CmdDebug("StackLight_" + i.ToString());
                            // Channels 0-5 return a light state (0 OFF, 1 ON, 2 Blinking) that
                            // indexes strStatus. Channels 6 and 7 return the current and previous
                            // pattern codes.
                            ret = AIProtocol.ReadAI(gIO, ref debug, i, 2, 0, ref AIValue, ref Status);
                            if (ret == 0)
                            {
                                switch (i)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                        lbVal[i].Text = strStatus[Status];
                                        break;
                                    case 6:
                                    case 7:
                                        // Masking to 16 bits shows the short as four hex digits.
                                        // Example: a Status of -1 shows 0xFFFF.
                                        ushort tmp = (ushort)(Status & 0xffff);
                                        lbVal[i].Text = "0x" + tmp.ToString("X4");
                                        break;

                                }
                            }
                            // Time 0 belongs to the current pattern and time 1 to the previous
                            // one. Both are read on each of the eight passes, and the last read is
                            // shown.
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debug, 0, ref value);
                            lbCurCombTime.Text = value.ToString();
                            tSLProtocol.GetStackLight_CombinatorialTime(gIO, ref debug, 1, ref value);
                            lbPreCombTime.Text = value.ToString();
                        }

                        debug = new CmdDebug("ReadDO");
                        uint[] doVal = new uint[1];
                        byte[] doValBuf = new byte[1];
                        // step 21 marks the digital output read in an exception message, apart
                        // from channel steps 0 to 7.
                        step = 21;
                        // doVal[0] holds the output word. Any nonzero value checks ckDO, not only
                        // bit 0.
                        ret = DIOProtocol.ReadDO(gIO, ref debug, ref doVal[0], doValBuf);
                        if (ret == 0)
                        {
                            // activated is cleared while ckDO is set from the module, so
                            // ckDO_CheckStateChanged does not write the value just read back to
                            // the output.
                            activated = false;
                            if (doVal[0] == 0)
                            {
                                ckDO.Checked = false;
                                
                            }
                            else
                            {
                                ckDO.Checked = true;
                            }
                            activated = true;
                        }

                        // A 5 ms pause ends every full pass and is counted in oneLoopTime.
                        System.Threading.Thread.Sleep(5);



                        // oneLoopTime feeds the adaptive interval in tmrRefresh_Tick.
                        gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                        gIO.updateFinished = true;
                    }
                    else
                    {
                        // With runFlag off, no reads occur, but the flag is still set so a pending
                        // close can complete.
                        gIO.updateFinished = true;
                    }
                }
                catch (Exception e)
                {
                    // Reads after the failing step are skipped for this pass, and oneLoopTime is
                    // not updated.
                    this.statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
                }
            }
            // This is set after every call, whether or not the pass ran.
            gIO.hasFinishFirstUpdate = true;
            // The elapsed time is returned even when runFlag was off. It then covers only the time
            // spent in this method.
            return (uint)(gIO.GetTicks()- startLoopTime);
        }
        /// <summary>
        /// Uses the same waitFlag handshake as the other commands, so tmrRefresh_Tick does not poll
        /// during the write.
        /// </summary>
        void ckDO_CheckStateChanged(object sender, EventArgs e)
        {
            CmdDebug debug;

            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    debug = new CmdDebug("WriteDOBit");
                    // Drives bit 0 of the digital output to match the check box.
                    if (ckDO.Checked)
                        DIOProtocol.WriteDOBit(gIO, ref debug, 0, 1);
                    else
                        DIOProtocol.WriteDOBit(gIO, ref debug, 0, 0);
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Reads settings through ioConfig, which exists only when useProtocol is not 2.
        /// </summary>
        public void UIRefresh()
        {
	        byte slot = 0;//only record first value
            byte bAIHwType = 0;
            // For a remote module the title shows uiCtrl.ID and the firmware as four hex digits.
            // Example: firmware 0x150 shows as Firmware[0150].
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            if (ioConfig != null)
                ioConfig.GetConfig(ref gIO,ref slot,ref bAIHwType);
            // The summary is recomputed whatever protocol is in use.
            summary.UpdateSummarize();
        }

	    /// <summary>
	    /// Runs only for protocols below 1. It writes the offline commands to "&lt;IO
	    /// parameter&gt;.ini" in the search result folder, replacing the file. The file holds
	    /// [SYSTEM], [COMMENTS] with the comment lines, TOTAL as a hex count, then title=command
	    /// pairs.
	    /// </summary>
	    public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string searchResultPath = Document.searchResultPath;
                string filename = Utility.ToIOParameter(gIO) + ".ini";
                // Log gets the folder and file name, and the writes below go to that file.
                Log fileOperation = new Log(searchResultPath, filename);

                // OpenOverwrite starts the file with the [SYSTEM] line. Overwrite then writes all
                // collected lines in one call.
                fileOperation.OpenOverwrite("[SYSTEM]");
                List<string> humanMessageMap = new List<string>();
                humanMessageMap.Add("[COMMENTS]");

                // Comment lines are copied in the order OffLineIO.INIComment enumerates them.
                foreach (var item in OffLineIO.INIComment)
                {
                    humanMessageMap.Add(item);
                }

                // The count is written in hex. Example: 26 commands give TOTAL=1A.
                humanMessageMap.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));


                // i indexes offlineTitleList in step with the foreach over offlineCmdList.
                int i = 0;
                foreach (var item in gIO.offlineCmdList)
                {
                    // offlineTitleList must run parallel to offlineCmdList and be at least as
                    // long.
                    humanMessageMap.Add(String.Format("{0}={1}", gIO.offlineTitleList[i], item));
                    i++;
                }
                fileOperation.Overwrite(humanMessageMap);
            }
        }

        /// <summary>
        /// Replaces the status bar text with msg and logs nothing.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }
       
        /// <summary>
        /// Runs while activated is still false, so setting lstPage.SelectedIndex does not query the
        /// module. LoadPageCode(0) then draws the page read in the constructor and turns activated
        /// on.
        /// </summary>
        private void frmTSLR6_Load(object sender, System.EventArgs e)
        {
            // The About tab is taken out of view, but LoadVer still fills lstAbout.
            this.tabDIO.Controls.Remove(tbAbout);
            lstPage.SelectedIndex = 0;
            // The ru87K branch and the local branch place the button the same way, inside the
            // Configuration tab near its lower right corner.
            if (!gIO.module.ru87K)
            {
                // For a remote module, the settings button moves out of the tab to sit beside
                // Exit. It takes the write caption and gets an iniComment control next to it.
                if (gIO.isRemote)
                {
                    this.tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(this.btnSetting);
                    // At designer sizes the button's Left is 7 + 74 + 10 = 91, level with Exit.
                    this.btnSetting.Location = new System.Drawing.Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                    this.btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(this.iniCtrl);
                    // iniCtrl sits 10 pixels right of the button and is made 10 pixels taller than
                    // it.
                    this.iniCtrl.Location = new System.Drawing.Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                    this.iniCtrl.Height = this.btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // At designer sizes this is 801 - 228 - 30 = 543 from the left and 341 - 27 -
                    // 30 = 284 from the top. The tab's Bottom is 25 + 316 = 341.
                    this.btnSetting.Location = new System.Drawing.Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
                }
            }
            else
            {
                    this.btnSetting.Location = new System.Drawing.Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
            }
            // The button takes Exit's height, 24 at designer size, after the placement above has
            // used its old height.
            this.btnSetting.Height = this.btnExit.Height;
            // At designer sizes 352 + 24 + 24 + 35 = 435.
            this.Height = this.btnExit.Top + this.btnExit.Height + this.statusBar.Height + 35;
            // At designer sizes 4 + 801 + 25 = 830.
            this.Width = this.tbConfiguration.Left + this.tbConfiguration.Width + 25;

            // Three title forms. A remote module shows alias, firmware and the offline tag; a
            // local offline module shows alias and the offline tag; a live module shows alias and
            // firmware.
            if(gIO.isRemote)
                this.Text = gIO.module.Aliases + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else if(gIO.isOffline && !gIO.isRemote)
                this.Text = gIO.module.Aliases + " [Offline Configuration]";
            else
                this.Text = gIO.module.Aliases + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";

            
            
            // GetUIText runs before the language save and LoadUIText after it.
            uiCtrl.GetUIText();
            //save current language to INI file
            if (!gIO.LangSaved)
            {
                // LangSaved is set before the save, so the save below runs at most once per gIO
                // object.
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
            // The index is set again after the UI text load. activated is still false, so the
            // handler does not read the module.
            lstPage.SelectedIndex = 0;
            // LoadPageCode ends by setting activated to true, before the Activated handler sets it
            // again.
            LoadPageCode(0);
            summary.UpdateSummarize();
            // Polling starts at 2 s and then follows the measured pass time in tmrRefresh_Tick.
            if (gIO.doModel == true)
            {

                this.tmrRefresh.Enabled = true;
                // The first poll waits for this 2000 ms interval. After that, tmrRefresh_Tick
                // resets the interval from each pass.
                this.tmrRefresh.Interval = 2000;
            }

        }

        /// <summary>
        /// Brings the window forward, restoring it to Normal when it is minimized or maximized, and
        /// counts calls toward setting gotFocus.
        /// </summary>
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
	        // gotFocus is set after five activations, a mouse move over the form, or a tab change.
	        if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                // Var.ui_activated is consumed here, so one tab change counts once.
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        private void frmTSLR6_Activated(object sender, System.EventArgs e)
        {
            // Runs once per window. The first activation raises the activation event, enables the
            // handlers and does one polling pass.
            if (!frmActivated)
            {
                // The activation event is raised before activated and runFlag are set.
                EventCenter.OnActivateUIEvent(gIO);

                frmActivated = true;
		        this.activated = true;
                this.runFlag = true;
                // This pass runs synchronously on the UI thread. Later passes come from
                // tmrRefresh, which Load starts only when gIO.doModel is true.
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Waits for the current polling pass to finish before telling gIO to quit. In debug mode
        /// it saves the Modbus pool for protocol 1 and above and the DCON pool below 1. The timer
        /// then stops itself and sets canShutdown.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                // Setting gIO.quit and clearing runFlag here happens only after the pass in
                // progress has ended.
                gIO.quit = true;
                runFlag = false;

                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable)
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
                        gIO.SaveDCONPool(true,false);
                    }
                }
                
                this.activated = false;
                updateFinished = true;
                canShutdown = true;
                // Disabling the timer here makes the wrap-up run once.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// runFlag is cleared first so no new pass starts. The EventCenter handlers are removed
        /// only when gIO.updateFinished is true; otherwise they stay attached and canShutdown is
        /// not set here.
        /// </summary>
        private void frmTSLR6_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.runFlag = false;
            this.tmrRefresh.Enabled = false;
            // hasFinishFirstUpdate is reset here, and the next RunMonitor call sets it again.
            gIO.hasFinishFirstUpdate = false;
            // Blocks the UI thread for 100 ms before gIO.updateFinished is checked.
            Thread.Sleep(100);
            waitTicks+=1;

            // e.Cancel is never set, so the form closes in both branches. When the pass is
            // unfinished, timer1 is started to do the wrap-up afterwards.
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable)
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

                if (gIO.updateFinished == true)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;

                    // Removing a new delegate for the same method and target detaches the earlier
                    // subscription. Removing one that was never added has no effect.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

                    if (gIO.doModel == true)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }                
            }
            else
                timer1.Enabled = true;
        }

        /// <summary>
        /// Recomputes the summary tab contents.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Passes the summary save to gIO.
        /// </summary>
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        //---------------------------------------------------------------------------
        private void frmTSLR6_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any mouse movement over the form sets keyPressed, which UI_Activated counts toward
            // gotFocus.
            keyPressed = true;
        }

        /// <summary>
        /// Static, so it is shared by every instance of this form.
        /// </summary>
        private static int waitTicks=0;
        /// <summary>
        /// Form-level flag, set true by the shutdown paths. It is separate from gIO.updateFinished,
        /// which RunMonitor manages.
        /// </summary>
        public bool updateFinished = true;
        private double startLoopTime = 0;
        /// <summary>
        /// Public so a caller can tell when the shutdown work is done. It is set only by
        /// timer1_Tick or the Closing handler.
        /// </summary>
        public bool canShutdown = false;
        private bool timerActived = false;
        /// <summary>
        /// Set by UI_Activated and not cleared in this class.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// Makes frmTSLR6_Activated do its first-activation work once. ConfigID clears it during
        /// construction.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gate for the control handlers. While it is false, UI changes are not sent to the module
        /// and config events are not shown.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Polling switch. The Activated handler sets it; Exit, Closing, grade 2 config events and
        /// a failed settings write clear it.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Incremented by each UI_Activated call. Reaching 5 sets gotFocus.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// One cached code per entry, 9 pages of 9 rows, indexed by page*9 + row. Entries not yet
        /// read hold 0.
        /// </summary>
        int[] CombinatorialCode = new int[81];
        private bool keyPressed = false;

        /// <summary>
        /// Any tab change sets Var.ui_activated, which UI_Activated consumes.
        /// </summary>
        private void tabDIO_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Var.ui_activated = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Polling is skipped while a user command holds Var.waitFlag, so requests to the
            // module do not interleave.
            if (!Var.waitFlag)
            {
                // canUpdate is cleared before each pass and is not set back anywhere in this
                // class.
                Var.canUpdate = false;
                // When gIO.stopUpdate is set, the pass is skipped and the interval stays as it
                // was.
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    // The next interval is the last pass time plus 100. Example: an oneLoopTime of
                    // 350 sets a 450 ms interval.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    // Timer.Interval takes an int, so the computed loop time is cast before use.
                    tmrRefresh.Interval = (int)(Var.maxLooptime);
                }
            }
        }
    }
}
