/*
 * Runs a Windows Forms window for a multi-port temperature-sensor module. It shows a configuration
 * tab, a temperature tab, a command log and a summary, and keeps a cache of defined and undefined
 * sensors for each of ports 0–3. The constructor wires events and builds the child controls, and
 * Load arranges layout and the title. The first activation starts a RunMonitor pass, and
 * tmrRefresh then repeats passes that read 20 channels of the selected port and colour each
 * reading from the cached defined flags. Scan, set-all, remove-all and tree-selection actions
 * change sensor assignments through AIProtocol, then call UpdateSensorData to rebuild the caches
 * and both trees. Var.waitFlag holds off polling while a device command runs. Closing and timer1
 * use gIO.updateFinished to finish shutdown only after a pass ends.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace LANNOTRA
{
	/// <summary>
	/// Top-level form whose state is shared by all its handlers: selectedNode picks the port,
	/// p0Sensor to p3Sensor cache that port's sensor slots, runFlag allows polling, and activated
	/// lets tree clicks and config events act.
	/// </summary>
	public class UI_Thermometer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabUI;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.ProgressBar pBar;
		private System.Windows.Forms.TreeView tViewUndefine;
		private System.Windows.Forms.Label lbChIndex;
		private System.Windows.Forms.Label lbUpdateSensor;
		private System.Windows.Forms.ComboBox cboSensorPort;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TabPage tbSummary;
		private System.Windows.Forms.Button btnRemoveAll;
		private System.Windows.Forms.TreeView tViewDefine;
		private System.Windows.Forms.Button btnSetAll;
		private System.Windows.Forms.Button btnScan;
		private System.Windows.Forms.Timer tmrRefresh;
		/// <summary>
		/// I/O context passed to every AIProtocol call and to each child control; it also carries
		/// the updateFinished, quit and oneLoopTime values used to coordinate polling and shutdown.
		/// </summary>
		public CIO gIO;
		private ConfigCtrl ioConfig;
		/// <summary>
		/// Created only in Load, and only when the module is not ru87K and gIO.isRemote is set;
		/// btnSetting_Click uses it only under the same remote test.
		/// </summary>
		private iniComment iniCtrl;
		/// <summary>
		/// lbAI, lbCH and txtLocation are parallel arrays built by InitAI, one entry per channel
		/// row; RunMonitor writes readings into lbAI and can blank txtLocation.
		/// </summary>
		private System.Windows.Forms.Label[] lbAI;
		private System.Windows.Forms.Label[] lbCH;
		private System.Windows.Forms.TextBox[] txtLocation;
		/// <summary>
		/// Sized from the module's channel count in the constructor and indexed by port number in
		/// ScanUndefineSensor, which stores the latest undefined-sensor count there.
		/// </summary>
		private int[] chSensorCnt;
		private FormUICtrl uiCtrl;
		private eventLog evLog;
		private SummaryCtrl summary;

		# region Windows Form Designer generated code
		
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// 此為設計工具所需的方法
		/// 請勿使用程式碼編輯器修改這個方法的內容。
		/// </summary>
        /// 
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(UI_Thermometer));
            this.tabUI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnSetAll = new System.Windows.Forms.Button();
            this.tViewDefine = new System.Windows.Forms.TreeView();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lbUpdateSensor = new System.Windows.Forms.Label();
            this.cboSensorPort = new System.Windows.Forms.ComboBox();
            this.lbChIndex = new System.Windows.Forms.Label();
            this.tViewUndefine = new System.Windows.Forms.TreeView();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabUI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
           
            //
            // tabUI
            //
            this.tabUI.Controls.Add(this.tbConfiguration);
            this.tabUI.Controls.Add(this.tbAI);
            this.tabUI.Controls.Add(this.tbEvent);
            this.tabUI.Controls.Add(this.tbSummary);
            this.tabUI.Controls.Add(this.tbAbout);
            this.tabUI.Location = new System.Drawing.Point(9, 3);
            this.tabUI.Name = "tabUI";
            this.tabUI.SelectedIndex = 0;
            this.tabUI.Size = new System.Drawing.Size(1198, 630);
            this.tabUI.TabIndex = 64;
            this.tabUI.SelectedIndexChanged += new System.EventHandler(this.tabUI_SelectedIndexChanged);
            //
            // tbConfiguration
            //
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(1190, 601);
            this.tbConfiguration.Text = "Configuration";
            //btnSetting
           
            this.btnSetting.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.btnSetting.Location = new System.Drawing.Point(802, 450);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(305, 27);
            this.btnSetting.TabIndex = 106;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // tbAI
            this.tbAI.Controls.Add(this.btnScan);
            this.tbAI.Controls.Add(this.btnSetAll);
            this.tbAI.Controls.Add(this.tViewDefine);
            this.tbAI.Controls.Add(this.btnRemoveAll);
            this.tbAI.Controls.Add(this.btnExport);
            this.tbAI.Controls.Add(this.lbUpdateSensor);
            this.tbAI.Controls.Add(this.cboSensorPort);
            this.tbAI.Controls.Add(this.lbChIndex);
            this.tbAI.Controls.Add(this.tViewUndefine);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(1190, 601);
            this.tbAI.Text = "Temperature";
            this.tbAI.Click += new System.EventHandler(this.tbAI_Click);
            //
            // btnScan
            //
            this.btnScan.Location = new System.Drawing.Point(177, 3);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(76, 26);
            this.btnScan.TabIndex = 101;
            this.btnScan.Text = "Refresh";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click_1);
            //
            // btnSetAll
            //
            this.btnSetAll.Location = new System.Drawing.Point(259, 4);
            this.btnSetAll.Name = "btnSetAll";
            this.btnSetAll.Size = new System.Drawing.Size(131, 25);
            this.btnSetAll.TabIndex = 98;
            this.btnSetAll.Text = "Set All As Defined ";
            this.btnSetAll.Click += new System.EventHandler(this.btnSetAll_Click);
            //
            // tViewDefine
            //
            this.tViewDefine.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.tViewDefine.Location = new System.Drawing.Point(325, 35);
            this.tViewDefine.Name = "tViewDefine";
            this.tViewDefine.Size = new System.Drawing.Size(326, 563);
            this.tViewDefine.TabIndex = 97;
            this.tViewDefine.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tViewDefine_AfterSelect);
            //
            // btnRemoveAll
            //
            this.btnRemoveAll.Location = new System.Drawing.Point(396, 3);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(148, 25);
            this.btnRemoveAll.TabIndex = 92;
            this.btnRemoveAll.Text = "Remove All Defined ";
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            //
            // btnExport
            //
            this.btnExport.Location = new System.Drawing.Point(648, 570);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(261, 28);
            this.btnExport.TabIndex = 73;
            this.btnExport.Text = "Save Configurations Of Port  Sensor";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            //
            // lbUpdateSensor
            //
            this.lbUpdateSensor.Location = new System.Drawing.Point(4, 10);
            this.lbUpdateSensor.Name = "lbUpdateSensor";
            this.lbUpdateSensor.Size = new System.Drawing.Size(79, 16);
            this.lbUpdateSensor.Text = "Select Port";
            //
            // cboSensorPort
            //
            this.cboSensorPort.Items.Add("Port 0");
            this.cboSensorPort.Items.Add("Port 1");
            this.cboSensorPort.Items.Add("Port 2");
            this.cboSensorPort.Items.Add("Port 3");
            this.cboSensorPort.Location = new System.Drawing.Point(89, 5);
            this.cboSensorPort.Name = "cboSensorPort";
            this.cboSensorPort.Size = new System.Drawing.Size(82, 23);
            this.cboSensorPort.TabIndex = 71;
            this.cboSensorPort.SelectedIndexChanged += new System.EventHandler(this.cboSensor_SelectedIndexChanged);
            //
            // lbChIndex
            //
            this.lbChIndex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbChIndex.Location = new System.Drawing.Point(550, 8);
            this.lbChIndex.Name = "lbChIndex";
            this.lbChIndex.Size = new System.Drawing.Size(91, 20);
            this.lbChIndex.Text = "Select CH:0";
            //
            // tViewUndefine
            //
            this.tViewUndefine.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.tViewUndefine.Location = new System.Drawing.Point(3, 35);
            this.tViewUndefine.Name = "tViewUndefine";
            this.tViewUndefine.Size = new System.Drawing.Size(316, 563);
            this.tViewUndefine.TabIndex = 10;
            this.tViewUndefine.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tView_AfterSelect);
            this.tViewUndefine.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tView_AfterExpand);
            //
            // tbEvent
            //
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(1190, 601);
            this.tbEvent.Text = "Commands Log";
            //
            // tbSummary
            //
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(1190, 601);
            this.tbSummary.Text = "Summary";
            //
            // tbAbout
            //
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(1190, 601);
            this.tbAbout.Text = "About";
            //
            // lstAbout
            //
            this.lstAbout.Location = new System.Drawing.Point(8, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(945, 386);
            this.lstAbout.TabIndex = 0;
            //
            // statusBar
            //
            this.statusBar.Location = new System.Drawing.Point(0, 689);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1210, 24);
            //
            // btnExit
            //
            this.btnExit.Location = new System.Drawing.Point(11, 655);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(88, 28);
            this.btnExit.TabIndex = 63;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            //
            // pBar
            //
            this.pBar.Location = new System.Drawing.Point(4, 639);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(1152, 10);
            //
            // timer1
            //
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            //
            // tmrRefresh
            //
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            //
            // UI_Thermometer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1210, 713);
            this.Controls.Add(this.tabUI);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.pBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_Thermometer";
            this.Text = "UI_Thermometer";
            this.Load += new System.EventHandler(this.UI_Thermometer_Load);
            this.Activated += new System.EventHandler(this.UI_Thermometer_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UI_Thermometer_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_Thermometer_MouseMove);
            this.tabUI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
		#region Private Members
		private IContainer components = null;
		/// <summary>
		/// Form-level flag set true by timer1_Tick and Closing; it is separate from
		/// gIO.updateFinished, which RunMonitor clears and sets around each pass.
		/// </summary>
		public bool updateFinished = true;
		/// <summary>
		/// Tick value taken at the start of the last polling pass; RunMonitor measures both
		/// oneLoopTime and its return value from it.
		/// </summary>
		private double startLoopTime =0;
		/// <summary>
		/// Becomes true only after the close path sees gIO.updateFinished, in either Closing or
		/// timer1_Tick.
		/// </summary>
		public bool canShutdown = false;
		/// <summary>
		/// Set by UI_Activated once enough activations, a mouse move or a tab change has been seen.
		/// </summary>
		public bool gotFocus = false;

		/// <summary>
		/// One-shot guard so that UI_Thermometer_Activated starts monitoring only on the first
		/// activation; ConfigID resets it.
		/// </summary>
		private bool frmActivated = false;
		/// <summary>
		/// Gates both tree AfterSelect handlers and both EventCenter message handlers. The scan
		/// methods set it false while they rebuild a tree and true again afterwards.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// Allows polling; it is set true on first activation and set false by Exit, Closing,
		/// timer1 and a grade-2 config event.
		/// </summary>
		private bool runFlag = false;
		/// <summary>
		/// Copy of the constructor's offline argument; the two scan methods skip all device access
		/// when it is true, while other handlers test gIO.isOffline instead.
		/// </summary>
		private bool OfflineFlag = false;
		/// <summary>
		/// These four support flags are passed to ConfigCtrl in ConfigID with their false initial
		/// values.
		/// </summary>
		private bool supportParity = false;
		private bool supportDelay = false;
		private bool supportModbusEngineer = false;
		private bool supportModuleTypeCode = false;
		/// <summary>
		/// Filled in the constructor from the executing assembly and listed in the About box by
		/// LoadVer.
		/// </summary>
		public string assemName = string.Empty;
		public string assemVer = string.Empty;
		/// <summary>
		/// Port index 0–3 taken from cboSensorPort; it selects both the SensorPort cache and the
		/// device port that every AIProtocol call addresses.
		/// </summary>
		private int selectedNode = 0;
        private int selectedNodeDefinedCnt = 0;
        private int selectedNodeUndefinedCnt = 0;
        /// <summary>
        /// Caption placed by InitAI just above the first memo text box.
        /// </summary>
        private System.Windows.Forms.Label lbMemo = new Label();

        /// <summary>
        /// One cache per port. The code indexes definedSensor, undefinedSensor and availIndex with
        /// slots 0 to 19.
        /// </summary>
        public SensorPort p0Sensor = new SensorPort();
        public SensorPort p1Sensor = new SensorPort();
        public SensorPort p2Sensor = new SensorPort();
        public SensorPort p3Sensor = new SensorPort();

		/// <summary>
		/// Counts calls to UI_Activated and is never reset, so from the fifth call on every call
		/// sets gotFocus.
		/// </summary>
		private int updateCount = 0;
		/// <summary>
		/// Set by any mouse movement over the form, not by keyboard input.
		/// </summary>
		private bool keyPressed = false;
		/// <summary>
		/// Static, so one counter is shared by every instance; timer1_Tick and Closing increment
		/// it.
		/// </summary>
		private static int waitTicks = 0;
		#endregion
		#region Constructor,Destructor

		public UI_Thermometer(CIO io, bool ifOffline)
		{
			// Version data is read before InitializeComponent so assemName and assemVer are ready
			// for LoadVer.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			AssemblyName assemName = assembly.GetName();
			this.assemName = assemName.Name;
			this.assemVer = assemName.Version.ToString();

			canShutdown = false;
			// Must run before anything below, which adds child controls to tbConfiguration,
			// tbEvent, tbSummary and tbAI.
			InitializeComponent();

			// Closing removes this handler without checking needShow; removing a delegate that was
			// never added leaves a C# event unchanged.
			if (io.needShow)
			{
				EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
			}

			// Any exception in this block is caught and discarded, so fields assigned after the
			// failing step stay null.
			try
			{
				gIO = io;
				uiCtrl = new FormUICtrl(gIO, this);

				activated = false;

				// The same doModel test guards the matching unsubscription in Closing.
				if (gIO.doModel)
				{
					EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
					EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
				}

				OfflineFlag = ifOffline;

				// create config
				ConfigID(gIO,OfflineFlag);
				
				// The log control is given the event tab's size so it fills the tab.
				evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
				tbEvent.Controls.Add(evLog);

				summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
				tbSummary.Controls.Add(summary);

                // Always builds 20 rows, matching the 20 channels that RunMonitor reads on every
                // pass.
                InitAI(20);
                LoadVer();

                // chSensorCnt length follows the module's channel count, not the number of ports.
                chSensorCnt = new int[gIO.module.aiCh];
			}
			catch (System.Exception)
			{
			}
		}

        /// <summary>
        /// Builds the configuration control, adds it to its tab and clears both activation flags so
        /// the next Activated event starts monitoring again.
        /// </summary>
        private void ConfigID(CIO io, bool ifOffline)
        {
            ioConfig = new ConfigCtrl(io,ifOffline,supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
            tbConfiguration.Controls.Add(ioConfig);
            activated = false;
            frmActivated = false;

            // An online module that configures itself gets its write button disabled; Load repeats
            // the same rule after moving the button.
            if(gIO.module.autoConfig && gIO.isOffline != true)
            {
                btnSetting.Enabled = false;
            }
        }

		/// <summary>
		/// Builds one row per channel to the right of tViewDefine: a "Sensor:NN" label, a reading
		/// label and a memo text box, added to tbAI.
		/// </summary>
		private void InitAI(int aiCh)
		{
            int topp = 30;
            int height = 35;
            int wi = aiCh / 2;
            int lef = 20;
            if (aiCh > 10) wi = aiCh / 2;
            else wi = aiCh;

            // Row pitch is 27 pixels for 10 or 20 channels and 30 otherwise; with 20 channels, row
            // 19 sits at 30 + 19 × 27 = 543.
            if (aiCh == 10 || aiCh == 20) height = 27;
            else height = 30;

            lbCH = new System.Windows.Forms.Label[aiCh];
			lbAI = new System.Windows.Forms.Label[aiCh];
            txtLocation = new System.Windows.Forms.TextBox[aiCh];
            for (int i = 0; i < aiCh; i++)
            {
                lbCH[i] = new System.Windows.Forms.Label();
                lbAI[i] = new System.Windows.Forms.Label();
                txtLocation[i] = new System.Windows.Forms.TextBox();
            }

            for (int i = 0; i < aiCh; i++)
            {
                // Each row restarts at the tree's right edge: with designer sizes 325 + 326 + 10 =
                // 661, so the reading label lands at 661 + 75 + 5 = 741 and the memo box at 741 +
                // 90 + 5 = 836.
                lef = tViewDefine.Left+tViewDefine.Width+10;

                lbCH[i].Width = 75;
                lbCH[i].Height = 22;
                lbCH[i].Name = "AI_CH" + i;
                // D2 pads the index to two digits, so channel 5 shows "Sensor:05".
                lbCH[i].Text = string.Format("Sensor:{0:D2}", i);
                lbCH[i].Location = new System.Drawing.Point(lef, topp + i * height);
                tbAI.Controls.Add(lbCH[i]);
                lef = lef + lbCH[i].Width + 5;

                lbAI[i].Width = 90;
                lbAI[i].Height = 22;
                lbAI[i].Name = "AI" + i;
                // Placeholder text; RunMonitor replaces it with the reading or "Error".
                lbAI[i].Text = "CH:" + i;
                lbAI[i].ForeColor = System.Drawing.Color.Black;
                lbAI[i].BackColor = System.Drawing.Color.White;
                lbAI[i].Location = new System.Drawing.Point(lef, topp + i * height);
                tbAI.Controls.Add(lbAI[i]);
                lef = lef + lbAI[i].Width + 5;

                txtLocation[i].Width = 220;
                txtLocation[i].Height = 22;
                txtLocation[i].Name = "Location AI" + i;
                txtLocation[i].Text = "";
                txtLocation[i].ForeColor = System.Drawing.Color.Black;
                txtLocation[i].BackColor = System.Drawing.Color.White;
                txtLocation[i].Location = new System.Drawing.Point(lef, topp + i * height);
                tbAI.Controls.Add(txtLocation[i]);
            }

            // Needs at least one row, since it reads txtLocation[0]; the caption sits 25 pixels
            // above it, at 30 − 25 = 5.
            lbMemo.Location = new Point(txtLocation[0].Left, txtLocation[0].Top - 25);
            lbMemo.Text = "Memo";
            lbMemo.Width = txtLocation[0].Width;
            lbMemo.Height = 22;
            tbAI.Controls.Add(lbMemo);
		}

		private void UI_Thermometer_Load(object sender, System.EventArgs e)
		{
			// The About tab is taken off the tab control, but lstAbout is still filled by LoadVer.
			tabUI.Controls.Remove(tbAbout);

			try
			{
				if (!gIO.module.ru87K)
				{
					// For a remote module the write button moves from the configuration tab to the
					// form's bottom row beside Exit; with designer sizes its left edge is 11 + 88
					// + 10 = 109. The ini-comment control is placed to its right.
					if (gIO.isRemote)
					{
						tbConfiguration.Controls.Remove(btnSetting);
						this.Controls.Add(btnSetting);
						btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
				
						btnSetting.Text = "Write Configurations to I/O Module";

						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						iniCtrl.Location = new System.Drawing.Point(btnSetting.Left+btnSetting.Width+10,btnSetting.Top);
						iniCtrl.Height = btnSetting.Height + 10;
						iniCtrl.AdjustUI(btnSetting);
					}
					else
					{
						// Pins the button near the tab's lower-right corner; with designer sizes x
						// = 1190 − 305 − 30 = 855.
						btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height-30);
					}
				}
				else
				{
					btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height-30);
				}

				if (gIO.module.autoConfig && gIO.isOffline != true)
				{
					btnSetting.Enabled = false;
				}
				
                // Runs after the positions above were computed with the designer height, so only
                // the height changes.
                btnSetting.Height = btnExit.Height;

				
				// Fits the form around the Exit row; with designer sizes the height is 655 + 28 +
				// 24 + 35 = 742.
				this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
				this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

				// Reads the UI text, saves the English language file once per gIO (LangSaved then
				// stays true) and only then loads text into the controls, so the saved file comes
				// before the load.
				uiCtrl.GetUIText();
				if (gIO.LangSaved == false)
				{
					gIO.LangSaved = true;
					Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
				}
				uiCtrl.LoadUIText();

				// The firmware number is printed as four hex digits, so a Firmware value of 4148
				// shows as "[1034]". A remote module also gets the offline tag.
				if (gIO.isRemote)
				{
					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
				}
				else
				{
					if (gIO.isOffline && !gIO.isRemote)
						this.Text = uiCtrl.ID + " [Offline Configuration]";
					else
						this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
				}

				LoadVer();

                // Selecting index 0 raises cboSensor_SelectedIndexChanged, which, when online,
                // rescans port 0 and fills both trees before the form is shown.
                cboSensorPort.SelectedIndex = 0;
			}
			catch (System.Exception ex)
			{
				// Reports the failure through EventCenter instead of stopping the load, so the
				// summary refresh and timer start below still run.
				EventCenter.Raise(ex.Message, "Exception at FormLoad");
			}

			summary.UpdateSummarize();              

			// The 2000 ms is only the first interval; each tmrRefresh_Tick replaces it with a
			// value derived from the last pass time.
			if (gIO.doModel)
			{
				tmrRefresh.Enabled = true;
				tmrRefresh.Interval = 2000;
			}
		}

		/// <summary>
        /// run model
		/// </summary>
        private void RunModel()
		{
			int step = 0;
			short result = 0;
			int ch = 0;
            float sensor = 0;
            bool sensorExist = false;
            CmdDebug cmdD = new CmdDebug("Get Sensor Data");

			// Keeps polling for as long as runFlag is true; DoEvents after each channel lets UI
			// handlers run, including those that clear runFlag.
			while (runFlag)
			{
				try
				{
                    for (ch = 0; ch < 20; ch++)
					{
						step = ch;

						// Reads channel ch of the port in selectedNode into sensor; a result of 0
						// is treated as success.
						result = AIProtocol.GetCH_SensorAI(gIO, ref cmdD, selectedNode, ch, ref sensor);

                        if (result == 0)
                        {
                            // Only ports 0–3 are handled; for any other value sensorExist keeps
                            // the value from the previous channel.
                            switch (selectedNode)
                            {
                                case 0:
                                    sensorExist = p0Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 1:
                                    sensorExist = p1Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 2:
                                    sensorExist = p2Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 3:
                                    sensorExist = p3Sensor.definedSensor[ch].hasSensor;
                                    break;
                            }

                            // A channel with no defined sensor is greyed and its memo cleared, but
                            // its value is still printed below.
                            if (!sensorExist)
                            {
                                lbAI[ch].BackColor = System.Drawing.Color.Gray;
                                txtLocation[ch].Text = "";
                            }
                            else
                            {
                                lbAI[ch].BackColor = System.Drawing.Color.White;
                            }

                            // "000.00" pads to three integer digits and two decimals, so 23.5
                            // shows as "023.50" and −5.2 as "-005.20".
                            lbAI[ch].Text = string.Format("{0:000.00}", sensor);
                        }
                        else
                        {
                            lbAI[ch].BackColor = System.Drawing.Color.Red;
                            lbAI[ch].Text = "Error";
                        }
						Thread.Sleep(5);
						Application.DoEvents();
					}
				}
				catch (System.Exception ex)
				{
					// The message names the channel reached; the while loop then starts a new
					// 20-channel sweep.
					statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
				}
			}
		}

        /// <summary>
        /// 執行更新資料的動作
        /// </summary>
        /// <returns></returns>
        public uint RunMonitor()
        {
            int step = 0;
            short result = 0;
            int ch = 0;
            float sensor = 0;
            bool sensorExist = false;
            CmdDebug cmdD = new CmdDebug("Get Sensor Data");

            // When polling is off, the pass is only marked finished, so a pending close is not
            // held up.
            if (runFlag)
            {
                try
                {
                    startLoopTime = gIO.GetTicks();
                    // gIO.updateFinished stays false for the whole pass; Closing and timer1_Tick
                    // wait on it before they complete shutdown.
                    gIO.updateFinished = false;

                    // The 20 reads run back to back with no DoEvents, so the UI does not respond
                    // until the pass returns.
                    for (ch = 0; ch < 20; ch++)
                    {
                        step = ch;

                        // Same read, colour and format rules as in RunModel: gray for no defined
                        // sensor, white for a defined one, red with "Error" on a failed read.
                        result = AIProtocol.GetCH_SensorAI(gIO, ref cmdD, selectedNode, ch, ref sensor);
                        if (result == 0)
                        {
                            switch (selectedNode)
                            {
                                case 0:
                                    sensorExist = p0Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 1:
                                    sensorExist = p1Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 2:
                                    sensorExist = p2Sensor.definedSensor[ch].hasSensor;
                                    break;

                                case 3:
                                    sensorExist = p3Sensor.definedSensor[ch].hasSensor;
                                    break;
                            }

                            if (!sensorExist)
                            {
                                lbAI[ch].BackColor = System.Drawing.Color.Gray;
                                txtLocation[ch].Text = "";
                            }
                            else
                            {
                                lbAI[ch].BackColor = System.Drawing.Color.White;
                            }

                            lbAI[ch].Text = string.Format("{0:000.00}", sensor);
                        }
                        else
                        {
                            lbAI[ch].BackColor = System.Drawing.Color.Red;
                            lbAI[ch].Text = "Error";
                        }
                    }

                    Thread.Sleep(5);

                    // tmrRefresh_Tick adds 100 to this value to set its next interval.
                    gIO.oneLoopTime = (gIO.GetTicks() - startLoopTime);
                    gIO.updateFinished = true;
                }
                catch (System.Exception ex)
                {
                    // An exception skips the reset above, so gIO.updateFinished stays false until
                    // a later pass completes.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            }
            else
            {
                gIO.updateFinished = true;
            }

            // Set after every call, including calls made while polling is off.
            gIO.hasFinishFirstUpdate = true;
            // Elapsed ticks since startLoopTime, cast to uint; when polling is off, startLoopTime
            // still holds the last pass's start (0 before any pass), so the value covers more than
            // this call.
            return ((uint)(gIO.GetTicks() - startLoopTime));
        }

		/// <summary>
		/// Rescan RTD sensor installed on port ? (firmware 0x1034 up)
		/// </summary>
		private void RescanPort(int port)
		{
			// Raising waitFlag makes tmrRefresh_Tick skip polling while the rescan command is on
			// the line.
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				CmdDebug cmdD = new CmdDebug("Scan Sensor " + port);
				AIProtocol.ReScanCH_Sensor(gIO, ref cmdD, port);
				// Waits 200 ms after the rescan before callers query counts or serial numbers.
				Thread.Sleep(200);
			}
			// Cleared here regardless of the caller, so a caller that set waitFlag before calling
			// this method sees it false afterwards.
			Var.waitFlag = false;
		}

        private void cboUpdateOperation_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
         
		private void cboSensor_SelectedIndexChanged(object sender, EventArgs e)
		{
            // SelectedIndex is −1 when nothing is selected; the port switches in the scan methods
            // handle only 0–3.
            selectedNode = cboSensorPort.SelectedIndex;
            lbChIndex.Text = "Select " + selectedNode.ToString();
            btnExport.Text = "Save Configurations Of Port " + selectedNode.ToString() + " Sensors";

            if (!gIO.isOffline)
            {
                // Rescans here, and UpdateSensorData's two scans each rescan again, so one
                // selection sends three rescans.
                RescanPort(selectedNode);
                UpdateSensorData();
            }
		}

		private void btnScan_Click(object sender, EventArgs e)
		{
		}


		private void btnUpdateNew_Click(object sender, EventArgs e)
		{
			ScanUndefineSensor();
		}

        private void ScanUndefineSensor()
        {
            short result = 0;
            ushort sensorMaxCnt = 0;

            // Kept false while the tree is rebuilt, then set true at the end.
            activated = false;          

            // Offline, neither the tree nor the cache changes, but activated is still set true and
            // the tree expanded.
            if (!OfflineFlag)
            {
                tViewUndefine.Nodes.Clear();

                RescanPort(selectedNode);

                CmdDebug cmdD = new CmdDebug("Get Undefined Sensor Cnt");
                result = AIProtocol.GetCH_UndefinedSensorCount(gIO, ref cmdD, selectedNode, ref sensorMaxCnt);

                if (result == 0)
                {
                    // The root node reports the count, for example "Port_ 2 ==> Undefined Sensor
                    // Count = 3"; serial numbers become its children.
                    selectedNodeUndefinedCnt = sensorMaxCnt;
                    tViewUndefine.Nodes.Add("Port_ " + selectedNode + " ==> Undefined Sensor Count = " + sensorMaxCnt);

                    // A count of zero resets all 20 undefined slots of this port: TempIndex −1,
                    // empty serial, no sensor.
                    if (sensorMaxCnt == 0)
                    {
                        for (short i = 0; i < 20; i++)
                        {
                            switch (selectedNode)
                            {
                                case 0:
                                    p0Sensor.undefinedSensor[i].TempIndex = -1;
                                    p0Sensor.undefinedSensor[i].SerialNo = "";
                                    p0Sensor.undefinedSensor[i].hasSensor = false;
                                    break;

                                case 1:
                                    p1Sensor.undefinedSensor[i].TempIndex = -1;
                                    p1Sensor.undefinedSensor[i].SerialNo = "";
                                    p1Sensor.undefinedSensor[i].hasSensor = false;
                                    break;

                                case 2:
                                    p2Sensor.undefinedSensor[i].TempIndex = -1;
                                    p2Sensor.undefinedSensor[i].SerialNo = "";
                                    p2Sensor.undefinedSensor[i].hasSensor = false;
                                    break;

                                case 3:
                                    p3Sensor.undefinedSensor[i].TempIndex = -1;
                                    p3Sensor.undefinedSensor[i].SerialNo = "";
                                    p3Sensor.undefinedSensor[i].hasSensor = false;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        string serialNo = string.Empty;
                        // The count is stored only in the nonzero branch, so after a zero count
                        // the entry keeps its previous value.
                        chSensorCnt[selectedNode] = sensorMaxCnt;                       
                        
                        // Slots at or above the reported count are cleared, as in the zero-count
                        // branch. Slots below it are rewritten by the loop after this one.
                        for (int j = sensorMaxCnt; j < 20; j++)
                        {
                            // Chooses the cache for the current port; any port outside 0–3 yields
                            // null and ends the loop.
                            SensorPort sp = selectedNode == 0 ? p0Sensor : selectedNode == 1 ? p1Sensor : selectedNode == 2 ? p2Sensor : selectedNode == 3 ? p3Sensor : null;
                            if (sp == null) break;
                            sp.undefinedSensor[j].TempIndex = -1;
                            sp.undefinedSensor[j].SerialNo = "";
                            sp.undefinedSensor[j].hasSensor = false;
                        }

                        // Positions 0 to count−1 are read one by one.
                        for (short i = 0; i < sensorMaxCnt; i++)
                        {
                            cmdD = new CmdDebug("Get Undefined Sensor SerialNo");
                            result = AIProtocol.GetCH_UndefinedSensorSerialNo(gIO, ref cmdD, selectedNode, i, ref serialNo);

                            if (result == 0)
                            {
                                // A serial of sixteen F characters adds no tree node and leaves
                                // slot i unchanged.
                                if (serialNo != "FFFFFFFFFFFFFFFF")
                                {
                                    switch (selectedNode)
                                    {
                                        case 0:
                                            // TempIndex records the position queried.
                                            // tView_AfterSelect passes a node's position among the
                                            // children, which equals i only when no earlier
                                            // position was skipped.
                                            p0Sensor.undefinedSensor[i].TempIndex = i;
                                            p0Sensor.undefinedSensor[i].SerialNo = serialNo;
                                            p0Sensor.undefinedSensor[i].hasSensor = true;
                                            break;

                                        case 1:
                                            p1Sensor.undefinedSensor[i].TempIndex = i;
                                            p1Sensor.undefinedSensor[i].SerialNo = serialNo;
                                            p1Sensor.undefinedSensor[i].hasSensor = true;
                                            break;

                                        case 2:
                                            p2Sensor.undefinedSensor[i].TempIndex = i;
                                            p2Sensor.undefinedSensor[i].SerialNo = serialNo;
                                            p2Sensor.undefinedSensor[i].hasSensor = true;
                                            break;

                                        case 3:
                                            p3Sensor.undefinedSensor[i].TempIndex = i;
                                            p3Sensor.undefinedSensor[i].SerialNo = serialNo;
                                            p3Sensor.undefinedSensor[i].hasSensor = true;
                                            break;
                                    }

                                    tViewUndefine.Nodes[0].Nodes.Add("Undefined_Sensor_" + serialNo);
                                }
                            }
                            else
                            {
                                // A failed serial read clears slot i the same way the zero-count
                                // branch does.
                                switch (selectedNode)
                                {
                                    case 0:
                                        p0Sensor.undefinedSensor[i].TempIndex = -1;
                                        p0Sensor.undefinedSensor[i].SerialNo = "";
                                        p0Sensor.undefinedSensor[i].hasSensor = false;
                                        break;

                                    case 1:
                                        p1Sensor.undefinedSensor[i].TempIndex = -1;
                                        p1Sensor.undefinedSensor[i].SerialNo = "";
                                        p1Sensor.undefinedSensor[i].hasSensor = false;
                                        break;

                                    case 2:
                                        p2Sensor.undefinedSensor[i].TempIndex = -1;
                                        p2Sensor.undefinedSensor[i].SerialNo = "";
                                        p2Sensor.undefinedSensor[i].hasSensor = false;
                                        break;

                                    case 3:
                                        p3Sensor.undefinedSensor[i].TempIndex = -1;
                                        p3Sensor.undefinedSensor[i].SerialNo = "";
                                        p3Sensor.undefinedSensor[i].hasSensor = false;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            activated = true;
            tViewUndefine.ExpandAll();
        }

		private void btnUpdateAssigned_Click(object sender, EventArgs e)
		{
			ScanDefinedSensor();
		}

        /// <summary>
        /// Rebuilds tViewDefine and this port's defined-sensor cache from the device, after a
        /// rescan.
        /// </summary>
        private void ScanDefinedSensor()
        {
            short result = 0;
            ushort sensorMaxCnt = 0;

            activated = false;
          
            if (!OfflineFlag)
            {
                tViewDefine.Nodes.Clear();
                RescanPort(selectedNode);

                CmdDebug cmdD = new CmdDebug("Get Defined Sensor Cnt");
                result = AIProtocol.GetCH_DefinedSensorCnt(gIO, ref cmdD, selectedNode, ref sensorMaxCnt);

                if (result == 0)
                {
                    selectedNodeDefinedCnt = sensorMaxCnt;
                    // The root shows the count minus one as the last index; the ushort is promoted
                    // to int, so a count of 0 prints −1.
                    tViewDefine.Nodes.Add("Port_ " + selectedNode + " ==> The Last Defined Index = " + (sensorMaxCnt - 1));

                    // A count of zero marks all 20 indexes free (availIndex 1) with no sensor.
                    if (sensorMaxCnt == 0)
                    {
                        for (short i = 0; i < 20; i++)
                        {
                            switch (selectedNode)
                            {
                                case 0:
                                    p0Sensor.definedSensor[i].SerialNo = "";
                                    p0Sensor.availIndex[i] = 1;
                                    p0Sensor.definedSensor[i].hasSensor = false;
                                    break;

                                case 1:
                                    p1Sensor.definedSensor[i].SerialNo = "";
                                    p1Sensor.availIndex[i] = 1;
                                    p1Sensor.definedSensor[i].hasSensor = false;
                                    break;

                                case 2:
                                    p2Sensor.definedSensor[i].SerialNo = "";
                                    p2Sensor.availIndex[i] = 1;
                                    p2Sensor.definedSensor[i].hasSensor = false;
                                    break;

                                case 3:
                                    p3Sensor.definedSensor[i].SerialNo = "";
                                    p3Sensor.availIndex[i] = 1;
                                    p3Sensor.definedSensor[i].hasSensor = false;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        string serialNo = string.Empty;

                        // Reads all 20 index positions whatever the count; the count only chooses
                        // between this branch and the reset above.
                        for (short i = 0; i < 20; i++)
                        {
                            cmdD = new CmdDebug("Get Defined Sensor SerialNo");
                            result = AIProtocol.GetCH_DefinedSensorSerialNo(gIO, ref cmdD, selectedNode, i, ref serialNo);

                            // A failed read leaves slot i as it was in the cache.
                            if (result == 0)
                            {
                                if (serialNo != "FFFFFFFFFFFFFFFF")
                                {
                                    // tViewDefine_AfterSelect splits this text on '_' and reads
                                    // token 2, so "Defined_Sensor_7_<serial>" gives index 7.
                                    tViewDefine.Nodes[0].Nodes.Add("Defined_Sensor_" + i + "_" + serialNo);
                                    switch (selectedNode)
                                    {
                                        case 0:
                                            p0Sensor.definedSensor[i].SerialNo = serialNo;
                                            p0Sensor.definedSensor[i].hasSensor = true;
                                            // availIndex 0 marks an index as taken and 1 as free.
                                            p0Sensor.availIndex[i] = 0;
                                            break;

                                        case 1:
                                            p1Sensor.definedSensor[i].SerialNo = serialNo;
                                            p1Sensor.definedSensor[i].hasSensor = true;
                                            p1Sensor.availIndex[i] = 0;
                                            break;

                                        case 2:
                                            p2Sensor.definedSensor[i].SerialNo = serialNo;
                                            p2Sensor.definedSensor[i].hasSensor = true;
                                            p2Sensor.availIndex[i] = 0;
                                            break;

                                        case 3:
                                            p3Sensor.definedSensor[i].SerialNo = serialNo;
                                            p3Sensor.definedSensor[i].hasSensor = true;
                                            p3Sensor.availIndex[i] = 0;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (selectedNode)
                                    {
                                        case 0:
                                            p0Sensor.definedSensor[i].SerialNo = "";
                                            p0Sensor.availIndex[i] = 1;
                                            p0Sensor.definedSensor[i].hasSensor = false;
                                            break;

                                        case 1:
                                            p1Sensor.definedSensor[i].SerialNo = "";
                                            p1Sensor.availIndex[i] = 1;
                                            p1Sensor.definedSensor[i].hasSensor = false;
                                            break;

                                        case 2:
                                            p2Sensor.definedSensor[i].SerialNo = "";
                                            p2Sensor.availIndex[i] = 1;
                                            p2Sensor.definedSensor[i].hasSensor = false;
                                            break;

                                        case 3:
                                            p3Sensor.definedSensor[i].SerialNo = "";
                                            p3Sensor.availIndex[i] = 1;
                                            p3Sensor.definedSensor[i].hasSensor = false;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            activated = true;
            tViewDefine.ExpandAll();
        }

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
		    if (gIO.isOffline)
			{
				return;
			}

		    RemoveAllSensor();
		}

        /// <summary>
        /// Removes each defined sensor below the device's current count, using the cached hasSensor
        /// flags to skip empty indexes.
        /// </summary>
        private void RemoveAllSensor()
        {
            short result = 0;
            ushort sensorMaxCnt = 0;

            CmdDebug cmdD = new CmdDebug("Remove All Defined Sensor Cnt");

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                cmdD = new CmdDebug("Get Defined Sensor Cnt");
                // The count comes fresh from the device, but the hasSensor flags tested below come
                // from the last ScanDefinedSensor.
                result = AIProtocol.GetCH_DefinedSensorCnt(gIO, ref cmdD, selectedNode, ref sensorMaxCnt);

                if (result == 0)
                {
                    selectedNodeDefinedCnt = sensorMaxCnt;

                    // Only indexes below the count are visited: a count of 3 checks indexes 0, 1
                    // and 2.
                    for (int i = 0; i < selectedNodeDefinedCnt; i++)
                    {
                        switch (selectedNode)
                        {
                            case 0:
                                if (p0Sensor.definedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.RemoveCH_SensorIndex(gIO, ref cmdD, selectedNode, i);
                                }
                                break;

                            case 1:
                                if (p1Sensor.definedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.RemoveCH_SensorIndex(gIO, ref cmdD, selectedNode, i);
                                }
                                break;

                            case 2:
                                if (p2Sensor.definedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.RemoveCH_SensorIndex(gIO, ref cmdD, selectedNode, i);
                                }
                                break;

                            case 3:
                                if (p3Sensor.definedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.RemoveCH_SensorIndex(gIO, ref cmdD, selectedNode, i);
                                }
                                break;
                        }
                    }

                    // Rebuilds caches and trees; its RescanPort calls clear waitFlag before the
                    // reset below is reached.
                    UpdateSensorData();
                }
            }
            Var.waitFlag = false;
        }

		private void btnScanRemoved_Click(object sender, EventArgs e)
		{
		}

        private void btnSetAll_Click(object sender, EventArgs e)
        {
            short result = 0;
            ushort sensorMaxCnt = 0;
            CmdDebug cmdD = new CmdDebug("");

            Var.waitFlag = true;

            // Offline, no device command is sent.
            if (gIO.isOffline)
            {
                return;
            }

            if (Var.waitReady())
            {
                // Clears the existing assignments first, then rescans so the undefined count
                // reflects every sensor now free.
                RemoveAllSensor();

                RescanPort(selectedNode);

                cmdD = new CmdDebug("Get Undefined Sensor Cnt");
                result = AIProtocol.GetCH_UndefinedSensorCount(gIO, ref cmdD, selectedNode, ref sensorMaxCnt);

                if (result == 0)
                {
                    selectedNodeUndefinedCnt = sensorMaxCnt;

                    // Walks the undefined cache filled by the last ScanUndefineSensor, up to the
                    // fresh count: with 3 undefined sensors, positions 0, 1 and 2 are assigned.
                    for (short i = 0; i < selectedNodeUndefinedCnt; i++)
                    {
                        switch (selectedNode)
                        {
                            case 0:
                                if (p0Sensor.undefinedSensor[i].hasSensor)
                                {
                                    // i is passed for both of the last two arguments in every port
                                    // case.
                                    result = AIProtocol.AssignedCH_SensorIndex(gIO, ref cmdD, selectedNode,i, i);
                                }
                                break;

                            case 1:
                                if (p1Sensor.undefinedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.AssignedCH_SensorIndex(gIO, ref cmdD, selectedNode,i, i);
                                }
                                break;

                            case 2:
                                if (p2Sensor.undefinedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.AssignedCH_SensorIndex(gIO, ref cmdD, selectedNode, i, i);
                                }
                                break;

                            case 3:
                                if (p3Sensor.undefinedSensor[i].hasSensor)
                                {
                                    result = AIProtocol.AssignedCH_SensorIndex(gIO, ref cmdD, selectedNode, i, i);
                                }
                                break;
                        }
                    }

                    // Rebuilds both trees so the new assignments show.
                    UpdateSensorData();                    
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Defined sensors are scanned before undefined ones; each scan clears and refills its own
        /// tree and sends its own rescan.
        /// </summary>
        private void UpdateSensorData()
        {
            ScanDefinedSensor();
            ScanUndefineSensor();
        }

		private void tView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			activated = false;

            // The text has no separator, so port 2 shows "Select Port2".
            lbChIndex.Text = "Select Port" + selectedNode;
			activated = true;
		}

        private void tViewDefine_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int i = 0;
            string[] tokens;
            frmSensor frm;

            // Clicks during a scan are ignored because the scan keeps activated false until it
            // finishes.
            if (activated)
            {
                i = 0;
                // The root node's text contains "Port", so only sensor child nodes open the
                // dialog.
                if (e.Node.Text.IndexOf("Port") < 0)
                {
                    tokens = e.Node.Text.Split('_');
                    i = Convert.ToInt16(tokens[2]);

                    switch (selectedNode)
                    {
                        case 0:
                            // frmSensor opens in "Remove" mode on this port's cache at index i; an
                            // OK result triggers a full rescan of both trees.
                            frm = new frmSensor(gIO, p0Sensor, i, "Remove");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {                                
                                UpdateSensorData();
                            }
                            break;

                        case 1:
                            frm = new frmSensor(gIO, p1Sensor, i, "Remove");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;

                        case 2:
                            frm = new frmSensor(gIO, p2Sensor, i, "Remove");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;

                        case 3:
                            frm = new frmSensor(gIO, p3Sensor, i, "Remove");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;
                    }                    
                }
            }
        }

        private void tView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            int i = 0;
            string[] tokens;
            frmSensor frm;

            if (activated)
            {
                i = 0;
                if (e.Node.Text.IndexOf("Port") < 0)
                {
                    tokens = e.Node.Text.Split('_');
                    
                    // i is the node's position among the root's children (0 for the first listed
                    // undefined sensor), not a number parsed from its text.
                    i = e.Node.Index;
                    switch (selectedNode)
                    {
                        case 0:
                            // Same dialog in "Add" mode; OK again triggers a full rescan.
                            frm = new frmSensor(gIO, p0Sensor, i, "Add");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;

                        case 1:
                            frm = new frmSensor(gIO, p1Sensor, i, "Add");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;

                        case 2:
                            frm = new frmSensor(gIO, p2Sensor, i, "Add");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;

                        case 3:
                            frm = new frmSensor(gIO, p3Sensor, i, "Add");
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                UpdateSensorData();
                            }
                            break;
                    }                    
                }
            }
        }

        /// <summary>
        /// The Refresh button rescans both trees unless the module is offline.
        /// </summary>
        private void btnScan_Click_1(object sender, EventArgs e)
        {
            if (gIO.isOffline)
            {
                return;
            }

            UpdateSensorData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            List<string> l = new List<string>();
            // CSV header; defined rows are written first, then undefined ones, for the selected
            // port only.
            l.Add("Port, Index,Serial Number, Sensor Status, Memo");

            // The dialog opens in the Cmd_Config folder under the application path.
            string currentPath = FileUtil.GetAppPath() + "Cmd_Config\\";
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "CSV files (*.csv)|*.CSV";
            save.InitialDirectory = currentPath;

            switch (selectedNode)
            {
                case 0:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p0Sensor.definedSensor[i].hasSensor)
                        {
                            // A defined row reads "Port_0,Assigned[3], <serial>,Defined,<memo>",
                            // where the memo comes from channel row 3's text box.
                            l.Add("Port_" + selectedNode + ",Assigned[" + i + "], " + p0Sensor.definedSensor[i].SerialNo + ",Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 1:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p1Sensor.definedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Assigned[" + i + "], " + p1Sensor.definedSensor[i].SerialNo + ",Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 2:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p2Sensor.definedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Assigned[" + i + "], " + p2Sensor.definedSensor[i].SerialNo + ",Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 3:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p3Sensor.definedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Assigned[" + i + "], " + p3Sensor.definedSensor[i].SerialNo + ",Defined," + txtLocation[i].Text);
                        }
                    }
                    break;
            }

            switch (selectedNode)
            {
                case 0:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p0Sensor.undefinedSensor[i].hasSensor)
                        {
                            // Undefined rows carry no index, and their memo is txtLocation[i], the
                            // memo box of channel row i.
                            l.Add("Port_" + selectedNode + ",Scanned, " + p0Sensor.undefinedSensor[i].SerialNo + ",Un-Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 1:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p1Sensor.undefinedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Scanned, " + p1Sensor.undefinedSensor[i].SerialNo + ",Un-Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 2:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p2Sensor.undefinedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Scanned, " + p2Sensor.undefinedSensor[i].SerialNo + ",Un-Defined," + txtLocation[i].Text);
                        }
                    }
                    break;

                case 3:
                    for (int i = 0; i < 20; i++)
                    {
                        if (p3Sensor.undefinedSensor[i].hasSensor)
                        {
                            l.Add("Port_" + selectedNode + ",Scanned, " + p3Sensor.undefinedSensor[i].SerialNo + ",Un-Defined," + txtLocation[i].Text);
                        }
                    }
                    break;
            }
        
            // The default name includes the module's network address in hex, so an address of 31
            // gives "_AA_1F_".
            save.FileName = uiCtrl.ID + "_AA_" + gIO.netAddress.ToString("X") + "_Port_" + selectedNode + "_Thermometer_Sensor.csv";


            if (save.ShowDialog() == DialogResult.OK)
            {
                // Splits the chosen path into a folder, keeping its trailing backslash, and a file
                // name, as Log takes them apart: "D:\out\x.csv" gives "D:\out\" and "x.csv".
                string[] sPathOneFile = save.FileName.Split('\\');
                string newFileName = sPathOneFile[sPathOneFile.Length - 1];
                string newCurrentPath = save.FileName.Substring(0, save.FileName.Length - newFileName.Length);

                Log log = new Log(newCurrentPath, newFileName);
                // Opens the file for overwrite with an empty header line, then writes the
                // collected rows.
                log.OpenOverwrite("");
                log.Overwrite(l);
            }
        }
        #endregion
        /// <summary>
        /// Restores a minimised or maximised window, brings it forward and counts the call;
        /// gotFocus is set once the fifth call, a mouse move or a tab change has been seen.
        /// </summary>
        public void UI_Activated()
		{
			if (WindowState != FormWindowState.Normal)
			{
				base.Show();
				WindowState = FormWindowState.Normal;
			}
			base.Activate();
			base.Focus();
			updateCount++;
			if (updateCount >= 5 || keyPressed || Var.ui_activated)
			{
				// Var.ui_activated is consumed here; tabUI_SelectedIndexChanged sets it again.
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		private void UI_Thermometer_Activated(object sender, System.EventArgs e)
		{
			// Only the first activation, or the first after ConfigID, starts monitoring; later
			// activations do nothing here.
			if (!frmActivated)
			{
                EventCenter.OnActivateUIEvent(gIO);
				frmActivated = true;
				activated = true;
                runFlag = true;
                // One immediate pass so readings appear without waiting for tmrRefresh.
                RunMonitor();
            }
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			// Polling stops before Close so the Closing handler finds runFlag already false.
			runFlag = false;
			Close();
		}

		/// <summary>
		/// Enabled only by Closing when a pass was still marked running; each tick checks again and
		/// completes the shutdown work once the pass ends.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			waitTicks++;
			
			if (gIO.updateFinished)
			{
				// Flags gIO to quit, and in debug mode saves the command pool that matches the
				// protocol family: Modbus at or above MODBUS_RTU, DCON below it.
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					if (gIO.useProtocol >= (int)USEPROTOCOLTYPE.MODBUS_RTU)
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

					if (gIO.useProtocol < (int)USEPROTOCOLTYPE.MODBUS_RTU)
					{
						gIO.SaveDCONPool (true, false);
					}
				}
				activated = false;
				updateFinished = true;
				canShutdown = true;
				// Disables itself so the shutdown work runs once.
				timer1.Enabled = false;
			}
		}

        private void UI_Thermometer_Closing(object sender, CancelEventArgs e)
		{
			runFlag = false;
			// Cleared so the next first pass is recorded again.
			gIO.hasFinishFirstUpdate = false;
			// Waits 100 ms before checking whether a polling pass is still marked running.
			Thread.Sleep(100);
			waitTicks++;

			// If a pass is still marked unfinished, the close goes ahead, the handlers stay
			// subscribed and timer1 sets canShutdown once the pass ends.
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					if (gIO.useProtocol >= (int)USEPROTOCOLTYPE.MODBUS_RTU)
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

					if (gIO.useProtocol < (int)USEPROTOCOLTYPE.MODBUS_RTU)
					{
						gIO.SaveDCONPool (true, false);
					}
				}
				if (gIO.updateFinished)
				{
					activated = false;
					updateFinished = true;
					canShutdown = true;
					// Removing the protocol handler is harmless even if the constructor never
					// added it, since C# event removal ignores absent delegates.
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

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			summary.UpdateSummarize();
		}

		private void btnCmdConfig_Click(object sender, EventArgs e)
		{
            gIO.SaveIOSummary ();
		}

		/// <summary>
		/// Refreshes the remote title, pulls the configuration from ioConfig into gIO by reference
		/// and updates the summary; the two byte outputs are not used afterwards.
		/// </summary>
		public void UIRefresh()
		{
			byte comboIntValue = 0;
			byte checkValue = 0;

			if (gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
			}

            ioConfig.GetConfig(ref gIO, ref comboIntValue, ref checkValue);
            summary.UpdateSummarize ();		
		}

		private void tbAI_Click(object sender, EventArgs e)
		{
		}

		#region Eventlogger

		/// <summary>
		/// Show Exception Message on focused window.
		/// </summary>
		/// <param name="exceptionSource">Exception from where?</param>
		/// <param name="msg">Exception message</param>
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			// MessageBox.Show takes text then caption, so exceptionSource becomes the body and msg
			// the title.
			if (activated)
			{
				MessageBox.Show(exceptionSource, msg);
			}
		}

		/// <summary>
		/// show events when configuration changed
		/// </summary>
		/// <param name="grade">message type</param>
		/// <param name="title">Message title</param>
		/// <param name="message">Message value</param>
		public void OnConfigEvent(int grade, string title, string message)
		{
			// Events that arrive while activated is false, such as during a scan, are dropped.
			if (activated)
			{
				switch (grade)
				{
					// Grades 0 and 4 are success messages: they are logged unless the title names
					// an input range or host watchdog event, and only grade 0 refreshes the
					// summary.
					case 0:
					case 4:
						// get values ok
						if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
						{
						}
						else
						{
							evLog.OnMessage(title, message);
						}

						if (grade == 0) summary.UpdateSummarize();
						statusBar.Text = title + "==>" + message;
						Application.DoEvents();
						break;

					// Grade 1 shows the message first, then logs it.
					case 1:
						// false
						MessageBox.Show(message, title);
						evLog.OnMessage(title, message);
						break;

					// Grade 2 logs, warns, stops polling and closes the form.
					case 2:
						// Fatal Error Module I/O Stop. User Define
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
						runFlag = false;
						Close();
						break;

					// Grades 3, 5, 6, 7 and 8 show a fixed message from Var; grade 20 shows the
					// event's own text. Grades not listed are ignored.
					case 3:
						// Communication Stop / parity error need revise
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigError, message);
						break;

					case 5:
						// Modbus Configuration
						MessageBox.Show(Var.msg_ModbusConfigInfo, title);
						evLog.OnMessage(title, message);
						break;

					case 6:
						// Zigbee Configuration
						MessageBox.Show(Var.msg_ZTConfigInfo, title);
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

		private void OnProtocolChanged(int protocol)
		{
			if (gIO.isRemote)
			{
			}
		}

		#endregion

		/// <summary>
		/// Adds four version lines; it reads ioConfig, so ConfigID must have run first.
		/// </summary>
		private void LoadVer()
		{
			lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
			lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
			lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
			lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
		}

		/// <summary>
		/// Writes the configuration from ioConfig to the module while waitFlag holds off polling,
		/// and for a remote module then hands it on through iniCtrl.
		/// </summary>
		private void btnSetting_Click(object sender, EventArgs e)
		{
			short result = 0;

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				// A nonzero result closes the form and skips the remote step below.
				result = ioConfig.UpdateModuleConfig(ref gIO, (byte)UpdateConfigType.UPDATE_HOST);
				if (result != 0)
				{
					Var.waitFlag = false;
					runFlag = false;
					Close();
					return;
				}

				if (gIO.isRemote)
					iniCtrl.ToRemote();
			}

			Var.waitFlag = false;

		}

		/// <summary>
		/// Convert Module firmware version to integer
		/// </summary>
		public int Firmware
		{
			// Converts gIO.module.Firmware with Utility.ToFirmware; the title prints the result in
			// hex.
			get
			{
				return Utility.ToFirmware(gIO.module.Firmware);
			}
		}

		/// <summary>
		/// save command string for offline editor
		/// </summary>
		public void SaveOffCmd()
		{
			// Only protocols below MODBUS_RTU are saved; the ini file name comes from
			// Utility.ToIOParameter.
			if (gIO.useProtocol < (int)USEPROTOCOLTYPE.MODBUS_RTU)
			{
				string fPath = Document.searchResultPath;
				string fName = Utility.ToIOParameter(gIO) + ".ini";

				Log log = new Log(fPath, fName);
				// The file begins with "[SYSTEM]", then a "[COMMENTS]" block taken from
				// OffLineIO.INIComment.
				log.OpenOverwrite("[SYSTEM]");

				List<string> l = new List<string>();
				l.Add("[COMMENTS]");
				foreach (string s in OffLineIO.INIComment)
				{
					l.Add(s);
				}
				// The count is written in hex, so 26 commands give "TOTAL=1A".
				l.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
				int i = 0;
				foreach (string s in gIO.offlineCmdList)
				{
					// Pairs each command with the title at the same position, so offlineTitleList
					// must be at least as long as offlineCmdList.
					l.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], s));
					i++;
				}
				log.Overwrite(l);
			}
		}

		public void OnUpdateMessage(string msg)
		{
            statusBar.Text = msg;
		}

        private void UI_Thermometer_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        private void tabUI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The next UI_Activated call sees this and sets gotFocus.
            Var.ui_activated = true;
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Skips the pass while a device command holds waitFlag.
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;

                if (!gIO.stopUpdate)
                {  
                    RunMonitor();
                    // The next interval is the last pass time plus 100: a pass of 350 sets the
                    // interval to 450.
                    Var.maxLooptime = gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)(Var.maxLooptime);
                }
            }
        }
     
	}
}
