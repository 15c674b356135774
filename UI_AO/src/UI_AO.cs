/*
 * Builds and runs a window that configures and monitors one I/O module, described by the CIO
 * object passed in. The constructor calls ConfigID, which uses uiCtrl.ID and the firmware to
 * decide which tab pages stay, which child panels are created and which analog formats the data
 * format combo lists. frmAO_Load then places the buttons, loads the UI text and calls LoadConfig
 * to copy the module's FF and TT values into the combos. The first Activated event runs one
 * RunMonitor pass, and when gIO.doModel is set tmrRefresh repeats it; the combo handlers raise
 * Var.waitFlag to hold polling off while they change FF bits through ioConfig or send dimming
 * commands. Closing clears runFlag and unhooks the EventCenter handlers once gIO reports that the
 * current pass has finished.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// The form keeps one CIO in gIO and passes it to each child panel it creates. uiCtrl supplies
	/// the module ID and firmware that ConfigID, RunMonitor and OnProtocolChanged branch on.
	/// </summary>
	public class UI_AO : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.TabPage tbWDT;
		private System.Windows.Forms.TabPage tbAO;
		private System.Windows.Forms.TabPage tbConfiguration;

		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.TabControl tabAO;

		internal System.Windows.Forms.Label lbDataFormat;
		internal System.Windows.Forms.ComboBox cboDataFormat;
		internal System.Windows.Forms.Label lbSlewRate;
		internal System.Windows.Forms.ComboBox cboSlewRate;
		internal System.Windows.Forms.Label lbTypeCode;
		internal System.Windows.Forms.ComboBox cboTypeCode;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.TabPage tbAlarm;
		private System.Windows.Forms.TabPage tbDO;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.TabPage tbDI;

		/// <summary>
		/// Set in the constructor and again by LoadConfig. The FF byte on it packs the settings the
		/// Configuration combos edit: bits 0-1 hold the data format, bits 2-5 the slew rate, bit 5
		/// fast mode and bit 7 the input filter, as LoadConfig reads them back.
		/// </summary>
		public CIO gIO;
		internal System.Windows.Forms.Label lbFastMode;
		internal System.Windows.Forms.ComboBox cboFastMode;
		private InfoCtrl info;
		private AOCtrl ao;
		private DICntCtrl diCnt;
		private DICtrl di;
		private DILatchCtrl diLatch;
		private AICtrl ai;
		private DOCtrl dout;
		private ConfigCtrl ioConfig;
		private WDTCtrl wdt;
		private MultiAIAlarmCtrl aiAlarm;
		private MultiDOAlarmCtrl alarmDO;
		private aiAlarmCtrl simpleAIAlrm;
		private DOAlarmCtrl simpleDOAlrm;
		private iniComment iniCtrl;
		private dipSwCtrl dipSW;

		byte[] channelTypeCode;
		private FormUICtrl uiCtrl;
		private eventLog evLog;
		internal System.Windows.Forms.Label lbDimCtrl;
		internal System.Windows.Forms.ComboBox cboDimCtrl;
		private SummaryCtrl summary;
		internal System.Windows.Forms.Label lbDI1Rise;
		internal System.Windows.Forms.Label lbDI1Fall;
		internal System.Windows.Forms.ComboBox cboDI1Fall;
		internal System.Windows.Forms.Label lbDI2Rise;
		internal System.Windows.Forms.Label lbDI2Fall;
		internal System.Windows.Forms.Label lbDimBright;
		internal System.Windows.Forms.ComboBox cboToggleTime;
		internal System.Windows.Forms.Label lbToggleOffTime;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TabPage tbSummary;
		private System.Windows.Forms.Timer tmrRefresh;
		private System.Windows.Forms.TabPage tbAOCalibrate;
		internal System.Windows.Forms.Label lbOfftimeunit;
		internal System.Windows.Forms.Label lbVoltage;
		internal System.Windows.Forms.Label lbMinVoltage;
		internal System.Windows.Forms.ComboBox cboVoltage;
		private System.Windows.Forms.TabPage tbAICalibrate;
		private TextBox txtDSub;
		private Label lbDSub;
		private System.Windows.Forms.Label lbBase;
		internal System.Windows.Forms.Label lbFilter;
		internal System.Windows.Forms.ComboBox cboInputFilter;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set true when closing finishes. RunMonitor tracks its own progress in gIO.updateFinished
		/// instead.
		/// </summary>
		public bool updateFinished = true;
		/// <summary>
		/// Tick count at the start of the latest RunMonitor pass. Both gIO.oneLoopTime and
		/// RunMonitor's return value are measured from it.
		/// </summary>
		double startLoopTime = 0;
		public bool canShutdown = false;
		public bool gotFocus = false;

		/// <summary>
		/// Filled by reference by ioConfig.GetConfig in each ConfigID branch. UIRefresh and
		/// RunMonitor pass local variables to the same call instead.
		/// </summary>
		byte useTT = 0;
		byte useFF = 0;
		bool hasDILatch = false;  //  Add 2008/12/04
		bool hasWDT = false;  // Add 2008/12/04
		bool hasCnt = false;  // Add 2008/12/04
		bool hasAI = false;
		bool hasDI = false;
		bool hasDO = false;
		bool hasFastMode = false;
		/// <summary>
		/// False when the module has one AO type code picked from cboTypeCode (7021, 7021P, 7021A
		/// and the 24 models that are not 2024). In that case btnSetting_Click and LoadConfig parse
		/// the code out of the combo text. True when the type combo is hidden and btnSetting_Click
		/// sends a fixed code instead.
		/// </summary>
		bool multiTypeCode = false;
		/// <summary>
		/// The low two bits of FF. LoadConfig refreshes it, and so does RunMonitor when a dip
		/// switch is present.
		/// </summary>
		short useDataFormat = 0;
		public string assemName = string.Empty;
		public string assemVer = string.Empty;

		/// <summary>
		/// Set once, by the first Activated event. Together with activated it gates the FF-editing
		/// combo handlers, so selections made while ConfigID and LoadConfig fill the combos send
		/// nothing.
		/// </summary>
		bool frmActivated = false;
		/// <summary>
		/// The Load* dimming helpers also drop this to false around their SelectedIndex writes, so
		/// the change events those writes trigger do not send the value back to the module.
		/// </summary>
		bool activated = false;
		/// <summary>
		/// Once this is false, RunMonitor does nothing and RunModel stops looping. The first
		/// activation sets it; Exit, closing, a failed module write and a communication error clear
		/// it.
		/// </summary>
		bool runFlag = false;
		public bool OfflineFlag = false;
		bool supportParity = false;
		bool supportDelay = false;
		bool supportModbusEngineer = false;
		bool supportSafeValue = false;
		bool supportModuleTypeCode = false;
		byte useSlewRate = 0;
		bool hasDSub = false;
		/// <summary>
		/// True only when ConfigID created dipSW; RunMonitor reads the switch only then.
		/// </summary>
		bool hasDipSW = false;
		/// <summary>
		/// Filled by dipSW.UpdateDipSwich. RunMonitor reads the first four entries for the LC
		/// labels, where a value of 1 selects the strHard text.
		/// </summary>
		byte[] dipArray = new byte[16];
		int hardwareAddress = 0;
		/// <summary>
		/// Output of UpdateDipSwich. While it is true, RunMonitor disables the format combo, and
		/// for 2024 models it copies hardwareFormat into FF.
		/// </summary>
		bool hardwareConfig = false;
		int hardwareFormat = 0;
		int hardwareTypeCode = 0;
		bool enableSoftwareConfig = false;
		bool preSoftwareFlag = false;
		string savePath = string.Empty;
		/// <summary>
		/// Lowest bottom edge among the panels placed by the LC221/tDA1P1R1 branch; only that
		/// branch updates it.
		/// </summary>
		int maxHiUI = 0;
		/// <summary>
		/// Four labels beside the four-position dip switch in the LC branches. RunMonitor rewrites
		/// their text from dipArray; for every other model they are never created.
		/// </summary>
		System.Windows.Forms.Label[] lbBit = new System.Windows.Forms.Label[4];

		#region  Form code
		/// <summary>
		/// InitializeComponent must run before ConfigID, which moves, fills and removes the
		/// designer's controls. tbEvent and tbSummary must also have their final size before evLog
		/// and summary are sized from them. Any exception is reported through EventCenter and not
		/// rethrown, so the form still opens.
		/// </summary>
		public UI_AO(CIO io, bool ifOffline)
		{
			System.Reflection.Assembly ols2 = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName verNumber = ols2.GetName();
			this.assemName = verNumber.Name;
			assemVer = verNumber.Version.ToString();
			canShutdown = false;
			//
			// This call is required by the Windows Form Designer.
			//
			InitializeComponent();

			if (io.needShow)
			{
				// Only hooked when io.needShow is set. The teardown removes it in every case, and
				// removing a delegate that was never added leaves the event unchanged.
				EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
			}
			try
			{
				gIO = io;

				uiCtrl = new FormUICtrl(gIO, this);
				channelTypeCode = new byte[gIO.module.aiCh];
				// Config and exception events are taken only when doModel is set, and the teardown
				// unhooks them under the same test.
				if (gIO.doModel)
				{
					EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
					EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
				}
				OfflineFlag = ifOffline;
				gIO.ui.Clear();
				ConfigID();
				evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
				tbEvent.Controls.Add(evLog);

				summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
				tbSummary.Controls.Add(summary);
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Init UI failed ");
			}

		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_AO));
			this.btnExit = new System.Windows.Forms.Button();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.tbAO = new System.Windows.Forms.TabPage();
			this.txtDSub = new System.Windows.Forms.TextBox();
			this.lbDSub = new System.Windows.Forms.Label();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.lbFilter = new System.Windows.Forms.Label();
			this.cboInputFilter = new System.Windows.Forms.ComboBox();
			this.lbBase = new System.Windows.Forms.Label();
			this.lbFastMode = new System.Windows.Forms.Label();
			this.cboFastMode = new System.Windows.Forms.ComboBox();
			this.lbDataFormat = new System.Windows.Forms.Label();
			this.cboDataFormat = new System.Windows.Forms.ComboBox();
			this.lbSlewRate = new System.Windows.Forms.Label();
			this.cboSlewRate = new System.Windows.Forms.ComboBox();
			this.lbTypeCode = new System.Windows.Forms.Label();
			this.cboTypeCode = new System.Windows.Forms.ComboBox();
			this.btnSetting = new System.Windows.Forms.Button();
			this.lbAddress = new System.Windows.Forms.Label();
			this.tabAO = new System.Windows.Forms.TabControl();
			this.tbAI = new System.Windows.Forms.TabPage();
			this.tbAlarm = new System.Windows.Forms.TabPage();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.tbDI = new System.Windows.Forms.TabPage();
			this.lbVoltage = new System.Windows.Forms.Label();
			this.lbMinVoltage = new System.Windows.Forms.Label();
			this.cboVoltage = new System.Windows.Forms.ComboBox();
			this.lbOfftimeunit = new System.Windows.Forms.Label();
			this.lbToggleOffTime = new System.Windows.Forms.Label();
			this.cboToggleTime = new System.Windows.Forms.ComboBox();
			this.lbDimBright = new System.Windows.Forms.Label();
			this.lbDI2Rise = new System.Windows.Forms.Label();
			this.lbDI2Fall = new System.Windows.Forms.Label();
			this.lbDI1Rise = new System.Windows.Forms.Label();
			this.lbDI1Fall = new System.Windows.Forms.Label();
			this.cboDI1Fall = new System.Windows.Forms.ComboBox();
			this.lbDimCtrl = new System.Windows.Forms.Label();
			this.cboDimCtrl = new System.Windows.Forms.ComboBox();
			this.tbSummary = new System.Windows.Forms.TabPage();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.tbAOCalibrate = new System.Windows.Forms.TabPage();
			this.tbAICalibrate = new System.Windows.Forms.TabPage();
			this.imgList = new System.Windows.Forms.ImageList();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tmrRefresh = new System.Windows.Forms.Timer();
			this.tbAO.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tabAO.SuspendLayout();
			this.tbDI.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(6, 407);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(74, 24);
			this.btnExit.TabIndex = 50;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// tbEvent
			// 
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(925, 368);
			this.tbEvent.Text = "Commands Log";
			// 
			// tbWDT
			// 
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(925, 368);
			this.tbWDT.Text = "Host WDT";
			// 
			// tbAO
			// 
			this.tbAO.Controls.Add(this.txtDSub);
			this.tbAO.Controls.Add(this.lbDSub);
			this.tbAO.Location = new System.Drawing.Point(4, 25);
			this.tbAO.Name = "tbAO";
			this.tbAO.Size = new System.Drawing.Size(925, 368);
			this.tbAO.Text = "AO";
			// 
			// txtDSub
			// 
			this.txtDSub.Location = new System.Drawing.Point(518, 363);
			this.txtDSub.Name = "txtDSub";
			this.txtDSub.Size = new System.Drawing.Size(94, 23);
			this.txtDSub.TabIndex = 116;
			this.txtDSub.Text = "0";
			this.txtDSub.Visible = false;
			// 
			// lbDSub
			// 
			this.lbDSub.Location = new System.Drawing.Point(391, 363);
			this.lbDSub.Name = "lbDSub";
			this.lbDSub.Size = new System.Drawing.Size(109, 23);
			this.lbDSub.Text = "DSub Connector";
			this.lbDSub.Visible = false;
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.lbFilter);
			this.tbConfiguration.Controls.Add(this.cboInputFilter);
			this.tbConfiguration.Controls.Add(this.lbBase);
			this.tbConfiguration.Controls.Add(this.lbFastMode);
			this.tbConfiguration.Controls.Add(this.cboFastMode);
			this.tbConfiguration.Controls.Add(this.lbDataFormat);
			this.tbConfiguration.Controls.Add(this.cboDataFormat);
			this.tbConfiguration.Controls.Add(this.lbSlewRate);
			this.tbConfiguration.Controls.Add(this.cboSlewRate);
			this.tbConfiguration.Controls.Add(this.lbTypeCode);
			this.tbConfiguration.Controls.Add(this.cboTypeCode);
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(925, 368);
			this.tbConfiguration.Text = "Configuration";
			// 
			// lbBase
			// 
			this.lbBase.BackColor = System.Drawing.Color.White;
			this.lbBase.Location = new System.Drawing.Point(473, 205);
			this.lbBase.Name = "lbBase";
			this.lbBase.Size = new System.Drawing.Size(120, 22);
			this.lbBase.Visible = false;
			// 
			// lbFastMode
			// 
			this.lbFastMode.Location = new System.Drawing.Point(10, 232);
			this.lbFastMode.Name = "lbFastMode";
			this.lbFastMode.Size = new System.Drawing.Size(110, 16);
			this.lbFastMode.Text = "Fast Mode";
			// 
			// cboFastMode
			// 
			this.cboFastMode.Items.Add("Normal Mode");
			this.cboFastMode.Items.Add("Fast Mode");
			this.cboFastMode.Location = new System.Drawing.Point(145, 227);
			this.cboFastMode.Name = "cboFastMode";
			this.cboFastMode.Size = new System.Drawing.Size(124, 23);
			this.cboFastMode.TabIndex = 99;
			this.cboFastMode.SelectedIndexChanged += new System.EventHandler(this.cboFastMode_SelectedIndexChanged);
			// 
			// lbDataFormat
			// 
			this.lbDataFormat.Location = new System.Drawing.Point(10, 144);
			this.lbDataFormat.Name = "lbDataFormat";
			this.lbDataFormat.Size = new System.Drawing.Size(116, 22);
			this.lbDataFormat.Text = "Analog Format";
			// 
			// cboDataFormat
			// 
			this.cboDataFormat.Location = new System.Drawing.Point(145, 140);
			this.cboDataFormat.Name = "cboDataFormat";
			this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
			this.cboDataFormat.TabIndex = 84;
			this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
			// 
			// lbSlewRate
			// 
			this.lbSlewRate.Location = new System.Drawing.Point(10, 174);
			this.lbSlewRate.Name = "lbSlewRate";
			this.lbSlewRate.Size = new System.Drawing.Size(76, 16);
			this.lbSlewRate.Text = "Slew Rate";
			// 
			// cboSlewRate
			// 
			this.cboSlewRate.Location = new System.Drawing.Point(145, 169);
			this.cboSlewRate.Name = "cboSlewRate";
			this.cboSlewRate.Size = new System.Drawing.Size(124, 23);
			this.cboSlewRate.TabIndex = 83;
			this.cboSlewRate.SelectedIndexChanged += new System.EventHandler(this.cboSlewRate_SelectedIndexChanged);
			// 
			// lbTypeCode
			// 
			this.lbTypeCode.Location = new System.Drawing.Point(10, 203);
			this.lbTypeCode.Name = "lbTypeCode";
			this.lbTypeCode.Size = new System.Drawing.Size(76, 16);
			this.lbTypeCode.Text = "Type Code";
			// 
			// cboTypeCode
			// 
			this.cboTypeCode.Location = new System.Drawing.Point(145, 198);
			this.cboTypeCode.Name = "cboTypeCode";
			this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
			this.cboTypeCode.TabIndex = 82;
			this.cboTypeCode.SelectedIndexChanged += new System.EventHandler(this.cboTypeCode_SelectedIndexChanged);
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(453, 311);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(250, 27);
			this.btnSetting.TabIndex = 60;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// lbAddress
			// 
			this.lbAddress.Location = new System.Drawing.Point(8, 43);
			this.lbAddress.Name = "lbAddress";
			this.lbAddress.Size = new System.Drawing.Size(65, 17);
			this.lbAddress.Text = "Address";
			// 
			// tabAO
			// 
			this.tabAO.Controls.Add(this.tbConfiguration);
			this.tabAO.Controls.Add(this.tbAO);
			this.tabAO.Controls.Add(this.tbAI);
			this.tabAO.Controls.Add(this.tbAlarm);
			this.tabAO.Controls.Add(this.tbDO);
			this.tabAO.Controls.Add(this.tbDI);
			this.tabAO.Controls.Add(this.tbWDT);
			this.tabAO.Controls.Add(this.tbEvent);
			this.tabAO.Controls.Add(this.tbSummary);
			this.tabAO.Controls.Add(this.tbAbout);
			this.tabAO.Controls.Add(this.tbAOCalibrate);
			this.tabAO.Controls.Add(this.tbAICalibrate);
			this.tabAO.Location = new System.Drawing.Point(5, 4);
			this.tabAO.Name = "tabAO";
			this.tabAO.SelectedIndex = 0;
			this.tabAO.Size = new System.Drawing.Size(933, 397);
			this.tabAO.TabIndex = 51;
			this.tabAO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabAO_KeyPress);
			this.tabAO.SelectedIndexChanged += new System.EventHandler(this.tabAO_SelectedIndexChanged);
			// 
			// tbAI
			// 
			this.tbAI.Location = new System.Drawing.Point(4, 25);
			this.tbAI.Name = "tbAI";
			this.tbAI.Size = new System.Drawing.Size(925, 368);
			this.tbAI.Text = "AI";
			// 
			// tbAlarm
			// 
			this.tbAlarm.Location = new System.Drawing.Point(4, 25);
			this.tbAlarm.Name = "tbAlarm";
			this.tbAlarm.Size = new System.Drawing.Size(925, 368);
			this.tbAlarm.Text = "AI Alarm";
			// 
			// tbDO
			// 
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(925, 368);
			this.tbDO.Text = "DO/Alarm Status";
			// 
			// tbDI
			// 
			this.tbDI.Controls.Add(this.lbVoltage);
			this.tbDI.Controls.Add(this.lbMinVoltage);
			this.tbDI.Controls.Add(this.cboVoltage);
			this.tbDI.Controls.Add(this.lbOfftimeunit);
			this.tbDI.Controls.Add(this.lbToggleOffTime);
			this.tbDI.Controls.Add(this.cboToggleTime);
			this.tbDI.Controls.Add(this.lbDimBright);
			this.tbDI.Controls.Add(this.lbDI2Rise);
			this.tbDI.Controls.Add(this.lbDI2Fall);
			this.tbDI.Controls.Add(this.lbDI1Rise);
			this.tbDI.Controls.Add(this.lbDI1Fall);
			this.tbDI.Controls.Add(this.cboDI1Fall);
			this.tbDI.Controls.Add(this.lbDimCtrl);
			this.tbDI.Controls.Add(this.cboDimCtrl);
			this.tbDI.Location = new System.Drawing.Point(4, 25);
			this.tbDI.Name = "tbDI";
			this.tbDI.Size = new System.Drawing.Size(925, 368);
			this.tbDI.Text = "DI";
			// 
			// lbVoltage
			// 
			this.lbVoltage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbVoltage.Location = new System.Drawing.Point(582, 212);
			this.lbVoltage.Name = "lbVoltage";
			this.lbVoltage.Size = new System.Drawing.Size(138, 16);
			this.lbVoltage.Text = "V";
			this.lbVoltage.Visible = false;
			// 
			// lbMinVoltage
			// 
			this.lbMinVoltage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbMinVoltage.Location = new System.Drawing.Point(426, 184);
			this.lbMinVoltage.Name = "lbMinVoltage";
			this.lbMinVoltage.Size = new System.Drawing.Size(253, 24);
			this.lbMinVoltage.Text = "Minimal voltage for dimming control";
			this.lbMinVoltage.Visible = false;
			// 
			// cboVoltage
			// 
			this.cboVoltage.Items.Add("1");
			this.cboVoltage.Items.Add("2");
			this.cboVoltage.Items.Add("3");
			this.cboVoltage.Items.Add("4");
			this.cboVoltage.Items.Add("5");
			this.cboVoltage.Items.Add("6");
			this.cboVoltage.Items.Add("7");
			this.cboVoltage.Items.Add("8");
			this.cboVoltage.Items.Add("9");
			this.cboVoltage.Location = new System.Drawing.Point(427, 211);
			this.cboVoltage.Name = "cboVoltage";
			this.cboVoltage.Size = new System.Drawing.Size(149, 23);
			this.cboVoltage.TabIndex = 108;
			this.cboVoltage.Visible = false;
			this.cboVoltage.SelectedIndexChanged += new System.EventHandler(this.cboVoltage_SelectedIndexChanged);
			// 
			// lbOfftimeunit
			// 
			this.lbOfftimeunit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbOfftimeunit.Location = new System.Drawing.Point(582, 138);
			this.lbOfftimeunit.Name = "lbOfftimeunit";
			this.lbOfftimeunit.Size = new System.Drawing.Size(138, 16);
			this.lbOfftimeunit.Text = "ms";
			this.lbOfftimeunit.Visible = false;
			// 
			// lbToggleOffTime
			// 
			this.lbToggleOffTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbToggleOffTime.Location = new System.Drawing.Point(426, 110);
			this.lbToggleOffTime.Name = "lbToggleOffTime";
			this.lbToggleOffTime.Size = new System.Drawing.Size(253, 24);
			this.lbToggleOffTime.Text = "Toggle off time to turn off the lamp";
			this.lbToggleOffTime.Visible = false;
			// 
			// cboToggleTime
			// 
			this.cboToggleTime.Location = new System.Drawing.Point(427, 137);
			this.cboToggleTime.Name = "cboToggleTime";
			this.cboToggleTime.Size = new System.Drawing.Size(149, 23);
			this.cboToggleTime.TabIndex = 101;
			this.cboToggleTime.Visible = false;
			this.cboToggleTime.SelectedIndexChanged += new System.EventHandler(this.cboToggleTime_SelectedIndexChanged);
			// 
			// lbDimBright
			// 
			this.lbDimBright.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDimBright.Location = new System.Drawing.Point(426, 102);
			this.lbDimBright.Name = "lbDimBright";
			this.lbDimBright.Size = new System.Drawing.Size(308, 24);
			this.lbDimBright.Text = "Specific Dimming Brightness for DI 1/DI 2";
			this.lbDimBright.Visible = false;
			// 
			// lbDI2Rise
			// 
			this.lbDI2Rise.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDI2Rise.Location = new System.Drawing.Point(582, 211);
			this.lbDI2Rise.Name = "lbDI2Rise";
			this.lbDI2Rise.Size = new System.Drawing.Size(138, 16);
			this.lbDI2Rise.Text = "DI 2 Rising Edge";
			this.lbDI2Rise.Visible = false;
			// 
			// lbDI2Fall
			// 
			this.lbDI2Fall.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDI2Fall.Location = new System.Drawing.Point(426, 211);
			this.lbDI2Fall.Name = "lbDI2Fall";
			this.lbDI2Fall.Size = new System.Drawing.Size(131, 16);
			this.lbDI2Fall.Text = "DI 2 Falling Edge";
			this.lbDI2Fall.Visible = false;
			// 
			// lbDI1Rise
			// 
			this.lbDI1Rise.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDI1Rise.Location = new System.Drawing.Point(582, 139);
			this.lbDI1Rise.Name = "lbDI1Rise";
			this.lbDI1Rise.Size = new System.Drawing.Size(138, 16);
			this.lbDI1Rise.Text = "DI 1 Rising Edge";
			this.lbDI1Rise.Visible = false;
			// 
			// lbDI1Fall
			// 
			this.lbDI1Fall.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDI1Fall.Location = new System.Drawing.Point(426, 139);
			this.lbDI1Fall.Name = "lbDI1Fall";
			this.lbDI1Fall.Size = new System.Drawing.Size(131, 16);
			this.lbDI1Fall.Text = "DI 1 Falling Edge";
			this.lbDI1Fall.Visible = false;
			// 
			// cboDI1Fall
			// 
			this.cboDI1Fall.Items.Add("OFF");
			this.cboDI1Fall.Items.Add("10 %");
			this.cboDI1Fall.Items.Add("20 %");
			this.cboDI1Fall.Items.Add("30 %");
			this.cboDI1Fall.Items.Add("40 %");
			this.cboDI1Fall.Items.Add("50 %");
			this.cboDI1Fall.Items.Add("60 %");
			this.cboDI1Fall.Items.Add("70 %");
			this.cboDI1Fall.Items.Add("80 %");
			this.cboDI1Fall.Items.Add("90 %");
			this.cboDI1Fall.Items.Add("100 %");
			this.cboDI1Fall.Items.Add("No Action");
			this.cboDI1Fall.Location = new System.Drawing.Point(426, 167);
			this.cboDI1Fall.Name = "cboDI1Fall";
			this.cboDI1Fall.Size = new System.Drawing.Size(102, 23);
			this.cboDI1Fall.TabIndex = 88;
			this.cboDI1Fall.Tag = "0";
			this.cboDI1Fall.Visible = false;
			this.cboDI1Fall.SelectedIndexChanged += new System.EventHandler(this.SetDimmingRange);
			// 
			// lbDimCtrl
			// 
			this.lbDimCtrl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDimCtrl.Location = new System.Drawing.Point(426, 20);
			this.lbDimCtrl.Name = "lbDimCtrl";
			this.lbDimCtrl.Size = new System.Drawing.Size(221, 23);
			this.lbDimCtrl.Text = "Dimming control for DI 0/DI 1";
			this.lbDimCtrl.Visible = false;
			// 
			// cboDimCtrl
			// 
			this.cboDimCtrl.Items.Add("DI 0 Push Button");
			this.cboDimCtrl.Items.Add("DI 0 Toggle");
			this.cboDimCtrl.Items.Add("DI 1 Push Button");
			this.cboDimCtrl.Items.Add("DI 1 Toggle");
			this.cboDimCtrl.Location = new System.Drawing.Point(426, 53);
			this.cboDimCtrl.Name = "cboDimCtrl";
			this.cboDimCtrl.Size = new System.Drawing.Size(187, 23);
			this.cboDimCtrl.TabIndex = 86;
			this.cboDimCtrl.Visible = false;
			this.cboDimCtrl.SelectedIndexChanged += new System.EventHandler(this.cboDimCtrl_SelectedIndexChanged);
			// 
			// tbSummary
			// 
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(925, 368);
			this.tbSummary.Text = "Summary";
			// 
			// tbAbout
			// 
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(925, 368);
			this.tbAbout.Text = "Wiring";
			// 
			// tbAOCalibrate
			// 
			this.tbAOCalibrate.Location = new System.Drawing.Point(4, 25);
			this.tbAOCalibrate.Name = "tbAOCalibrate";
			this.tbAOCalibrate.Size = new System.Drawing.Size(925, 368);
			this.tbAOCalibrate.Text = "AO Calibratation";
			// 
			// tbAICalibrate
			// 
			this.tbAICalibrate.Location = new System.Drawing.Point(4, 25);
			this.tbAICalibrate.Name = "tbAICalibrate";
			this.tbAICalibrate.Size = new System.Drawing.Size(925, 368);
			this.tbAICalibrate.Text = "AI Calibratation";
			// 
			// imgList
			// 
			this.imgList.Images.Clear();
			this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 437);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(941, 24);
			this.statusBar.ParentChanged += new System.EventHandler(this.statusBar_ParentChanged);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// lbFilter
			// 
			this.lbFilter.Location = new System.Drawing.Point(10, 261);
			this.lbFilter.Name = "lbFilter";
			this.lbFilter.Size = new System.Drawing.Size(110, 16);
			this.lbFilter.Text = "60/50 Hz";
			this.lbFilter.Visible = false;
			// 
			// cboInputFilter
			// 
			this.cboInputFilter.Items.Add("60 Hz");
			this.cboInputFilter.Items.Add("50 Hz");
			this.cboInputFilter.Location = new System.Drawing.Point(145, 256);
			this.cboInputFilter.Name = "cboInputFilter";
			this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
			this.cboInputFilter.TabIndex = 104;
			this.cboInputFilter.Visible = false;
			this.cboInputFilter.SelectedIndexChanged += new System.EventHandler(this.cboInputFilter_SelectedIndexChanged_1);
			// 
			// UI_AO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(941, 461);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.tabAO);
			this.Controls.Add(this.btnExit);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UI_AO";
			this.Text = "frmAO";
			this.Load += new System.EventHandler(this.frmAO_Load);
			this.Activated += new System.EventHandler(this.frmAO_Activated);
			this.GotFocus += new System.EventHandler(this.UI_AO_GotFocus);
			this.Click += new System.EventHandler(this.UI_AO_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAO_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_AO_MouseMove);
			this.tbAO.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tabAO.ResumeLayout(false);
			this.tbDI.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Runs only from protocolModbusASCII up. Writes gIO's offline command list to an .ini file
		/// in Document.searchResultPath, named from Utility.ToIOParameter. The file holds a
		/// [SYSTEM] header, a [COMMENTS] section from OffLineIO.INIComment, a TOTAL line with the
		/// count in hex (26 commands give TOTAL=1A), and one title=command line per entry.
		/// </summary>
		public void SaveOffCmd()
		{
			if (gIO.useProtocol >= Var.protocolModbusASCII)
			{

				string path = Document.searchResultPath;
				string filename = Utility.ToIOParameter(gIO) + ".ini";
				Log clog = new Log(path, filename);
				clog.OpenOverwrite("[SYSTEM]");
				List<string> logfiles = new List<string>();
				logfiles.Add("[COMMENTS]");
				foreach (string s in OffLineIO.INIComment)
				{
					logfiles.Add(s);
				}
				logfiles.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
				int c = 0;
				// offlineTitleList is indexed in step with offlineCmdList, so it needs at least as
				// many entries.
				foreach (string s in gIO.offlineCmdList)
				{
					logfiles.Add(string.Format("{0}={1}", gIO.offlineTitleList[c], s));
					c++;
				}
				clog.Overwrite(logfiles);
			}

		}
		#endregion
		#region panel update  function
		/// <summary>
		/// Recomputes the summary tab on demand. The same call also ends frmAO_Load, UIRefresh and
		/// each grade-0 config event.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			summary.UpdateSummarize();
		}

		/// <summary>
		/// UI update
		/// </summary>
		/// <param name="msg"></param>
		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}
		#endregion
		#region  Form event
		/// <summary>
		/// Runs after the constructor, so ConfigID has already chosen the tabs and panels. Here
		/// btnSetting is placed, the form sized, the UI text loaded, module settings copied into
		/// the combos and the title set.
		/// </summary>
		private void frmAO_Load(object sender, System.EventArgs e)
		{
			// Removed by reference, so the Wiring page goes at whatever index ConfigID's removals
			// left it.
			tabAO.Controls.Remove(tbAbout);
			try
			{
				if (gIO.module.ru87K == false)
				{
					// For a remote module the button leaves the Configuration tab and sits on the
					// form next to Exit, relabelled, with an iniComment control beside it.
					// btnSetting_Click then sends through iniCtrl.ToRemote instead of writing to
					// the module.
					if (gIO.isRemote)
					{
						tbConfiguration.Controls.Remove(btnSetting);
						this.Controls.Add(btnSetting);
						btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
						btnSetting.Text = "Write Configurations to I/O Module";
						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
						iniCtrl.Height = btnSetting.Height + 10;
						iniCtrl.AdjustUI(btnSetting);
					}
					else
					{
						// With a dip switch the button sits to its left with a 30-pixel gap;
						// otherwise it sits 30 pixels in from the tab's right edge.
						if (hasDipSW)
						{
							btnSetting.Location = new System.Drawing.Point(dipSW.Left - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
						}
						else
						{
							btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
						}
					}
				}
				else
				{
					btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				}
				// An online auto-configured module cannot be written from here. ConfigID disables
				// the format and type combos under the same test.
				if (gIO.module.autoConfig && gIO.isOffline == false)
				{
					btnSetting.Enabled = false;
				}
				btnSetting.Height = btnExit.Height;

				// Height is the Exit button's bottom plus the status bar plus a 35-pixel margin:
				// Exit at top 407 with height 24 and a 24-pixel status bar gives 490.
				this.Height = (btnExit.Top + btnExit.Height) + statusBar.Height + 35;
				this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

				evLog.Width = tbConfiguration.Width;
				summary.Width = tbConfiguration.Width;

				// The English text collected by GetUIText is saved once per CIO, with LangSaved
				// preventing repeats, before LoadUIText applies the text.
				uiCtrl.GetUIText();   // Get language
				if (gIO.LangSaved == false)
				{
					gIO.LangSaved = true;
					Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
				}
				uiCtrl.LoadUIText();

				// LoadConfig runs before the form is activated, so the SelectedIndex changes it
				// makes do not reach the module: the FF handlers need frmActivated.
				LoadConfig(gIO);

				if (gIO.isRemote)
				{
					// Firmware is shown as four hex digits, so 0xA107 shows as A107.
					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";

				}
				else
				{
					if (gIO.isOffline == true && gIO.isRemote == false)
						this.Text = uiCtrl.ID + " [Offline Configuration]";
					else
						this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
				}
				LoadVer();
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at FormLoad");
			}
			// Runs outside the try, after any load error has already been reported.
			tabAO.SelectedIndex = 0;
			summary.UpdateSummarize();

			if (gIO.doModel)
			{
				// Two seconds is only the first interval; tmrRefresh_Tick resets it from the
				// measured pass time.
				tmrRefresh.Enabled = true;
				tmrRefresh.Interval = 2000;
			}
		}


		/// <summary>
		/// Reloads everything from gIO after its configuration changed outside the form.
		/// ioConfig.GetConfig refreshes gIO and the tt and ff outputs are discarded; LoadConfig
		/// then resyncs the combos, and each existing panel reloads its own view. Optional panels
		/// are null-checked, but di, diCnt, ao and ai are called on the module's channel counts
		/// alone, so those counts must agree with what ConfigID created.
		/// </summary>
		public void UIRefresh()
		{
			byte tt = 0;
			byte ff = 0;
			if (gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			}
			ioConfig.GetConfig(ref gIO, ref tt, ref ff);
			LoadConfig(gIO);
			if (gIO.module.diCh > 0)
			{
				di.updateRefresh();
				diCnt.LoadCntEdgeUI();
			}
			if (gIO.module.aoCh > 0)
				ao.updateRefresh();
			if (gIO.module.aiCh > 0)
				ai.updateRefresh();
			if (aiAlarm != null)
				aiAlarm.ShowAlarmConfig();
			if (simpleDOAlrm != null)
				simpleDOAlrm.GetPowerOnSafeConfig();
			if (dout != null)
			{
				dout.LoadPO();
				dout.LoadSafe();
			}
			if (alarmDO != null)
				alarmDO.ReadPowerON();
			if (wdt != null)
				wdt.GetWDTConfig();
			if (uiCtrl.DICh > 0)
				diCnt.CheckDICntBytes(0);
			summary.UpdateSummarize();
		}

		/// <summary>
		/// Config tabPage
		/// </summary>
		private void ConfigID()
		{
			// Chooses the model branch from uiCtrl.ID. Branch order matters because most tests are
			// substring matches: 7024U contains 24 but reaches the last branch only because the 24
			// branch excludes 24U, and 87026 is taken by the 022 branch before the 26 branch. Each
			// branch removes unused pages by index, creates panels, sets the support flags given
			// to ConfigCtrl and fills cboDataFormat. Before removals the pages are 0
			// Configuration, 1 AO, 2 AI, 3 AI Alarm, 4 DO, 5 DI, 6 Host WDT, then Log, Summary,
			// Wiring and two calibration pages.
			bool ifSoft = false;
			cboDataFormat.Items.Clear();
			try
			{
				// Default placement; the dip-switch layouts below are measured from this position.
				btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				if ((uiCtrl.ID == "LC221") || (uiCtrl.ID == "tDA1P1R1"))
				{

					// The four-position dip switch is used only by the LC221, and only under
					// protocols below protocolModbusASCII.
					if ((uiCtrl.ID == "LC221") && (gIO.useProtocol < Var.protocolModbusASCII))
					{

						hasDipSW = true;


						lbBase.Text = "Base =  64 (0x40)";
						gIO.hardwareBaseAA = 64;
						lbBase.Visible = true;
						dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, 4, Color.Black, false);
						tbConfiguration.Controls.Add(dipSW);
						dipSW.Left = btnSetting.Left + btnSetting.Width - dipSW.Width;

						lbBase.Location = new System.Drawing.Point(dipSW.Left - lbBase.Width - 5, dipSW.Height - dipSW.Top - lbBase.Height);
						// One label per switch, aligned with dipSW.SwitchLocation(i); RunMonitor
						// fills in their text on each pass.
						for (int i = 0; i < 4; i++)
						{
							lbBit[i] = new Label();
							lbBit[i].Size = lbBase.Size;
							tbConfiguration.Controls.Add(lbBit[i]);
							lbBit[i].Location = new System.Drawing.Point(lbBase.Left, dipSW.SwitchLocation(i));
						}
					}
					else
					{
						lbBase.Visible = false;
						hasDipSW = false;
					}

					// Removing index 2 twice drops AI and AI Alarm, so DO moves to 2, DI to 3 and
					// Host WDT to 4, the indices used below.
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					supportModuleTypeCode = false;
					supportModbusEngineer = true;
					hasFastMode = false;
					multiTypeCode = true;
					supportDelay = true;
					supportParity = true;
					hasDO = true;
					dout = new DOCtrl(gIO, this.OfflineFlag);

					tabAO.TabPages[2].Controls.Add(dout);
					dout.Location = new System.Drawing.Point(20, 0);
					tabAO.TabPages[2].Text = "DO";

					gIO.module.hasDIActive = true;
					hasDI = true;
					di = new DICtrl(gIO, OfflineFlag);
					tabAO.TabPages[3].Controls.Add(di);
					di.Location = new System.Drawing.Point(20, 0);

					hasDILatch = true;
					diLatch = new DILatchCtrl(gIO, OfflineFlag);
					tabAO.TabPages[3].Controls.Add(diLatch);
					diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 20);

					hasCnt = true;
					diCnt = new DICntCtrl(gIO, OfflineFlag, false);
					tabAO.TabPages[3].Controls.Add(diCnt);
					diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height + 20);
					// maxHiUI keeps the lowest bottom edge seen so far among these panels.
					if ((diCnt.Top + diCnt.Height) > maxHiUI) maxHiUI = diCnt.Top + diCnt.Height;

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAO.TabPages[4].Controls.Add(wdt);
					if ((wdt.Top + wdt.Height) > maxHiUI) maxHiUI = wdt.Top + wdt.Height;

					gIO.module.hasDIActive = true;
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
					if ((ioConfig.Top + ioConfig.Height) > maxHiUI) maxHiUI = ioConfig.Top + ioConfig.Height;
					// From protocolModbusASCII up the list is formatString[2] then [0], so index 0
					// means format 2 and index 1 means format 0. Below that the three entries
					// follow FF order. LoadConfig, RunMonitor and
					// cboDataFormat_SelectedIndexChanged all rely on this order.
					if (gIO.useProtocol >= Var.protocolModbusASCII)
					{
						supportModbusEngineer = true;

						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
						// Dimming controls appear from firmware A107. The dimming combo is cut to
						// two entries, and the toggle list holds 300 to 5000 in steps of 100 (48
						// items), so an item's index is its value / 100 - 3.
						if (Utility.ToFirmware(gIO.module.Firmware) >= 0xA107)
						{
							lbDimCtrl.Visible = true;
							cboDimCtrl.Visible = true;
							lbToggleOffTime.Visible = true;
							cboToggleTime.Visible = true;
							lbOfftimeunit.Visible = true;
							lbVoltage.Visible = true;
							lbMinVoltage.Visible = true;
							cboVoltage.Visible = true;
							lbDimCtrl.Text = "Dimming Switch Type";
							cboDimCtrl.Items.Clear();
							cboDimCtrl.Items.Add("DI 0 Push Button");
							cboDimCtrl.Items.Add("DI 0 Toggle");
							for (int i = 3; i <= 50; i++)
							{
								cboToggleTime.Items.Add((i * 100).ToString());
							}
						}
					}
					else
					{
						supportModbusEngineer = false;

						cboDataFormat.Items.Add(Var.formatString[0]);
						cboDataFormat.Items.Add(Var.formatString[1]);
						cboDataFormat.Items.Add(Var.formatString[2]);
					}

					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);

					tabAO.TabPages[1].Controls.Add(ao);
					if ((ao.Top + ao.Height) > maxHiUI) maxHiUI = ao.Top + ao.Height;
				}
				else if (uiCtrl.ID == "LC223")
				{
					// LC223 gets the same page layout as the LC221 branch. Its dimming combos show
					// only when no dip switch is used, that is from protocolModbusASCII up.
					lbBase.Text = "Base =  64 (0x40)";
					gIO.hardwareBaseAA = 64;
					if (gIO.useProtocol >= Var.protocolModbusASCII) lbBase.Visible = false;

					if ((uiCtrl.ID == "LC223") && (gIO.useProtocol < Var.protocolModbusASCII))
					{

						hasDipSW = true;

						dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, 4, Color.Black, false);
						tbConfiguration.Controls.Add(dipSW);
						dipSW.Left = btnSetting.Left + btnSetting.Width - dipSW.Width;

						lbBase.Location = new System.Drawing.Point(dipSW.Left - lbBase.Width - 5, dipSW.Height - dipSW.Top - lbBase.Height);
						for (int i = 0; i < 4; i++)
						{
							lbBit[i] = new Label();
							lbBit[i].Size = lbBase.Size;
							tbConfiguration.Controls.Add(lbBit[i]);
							lbBit[i].Location = new System.Drawing.Point(lbBase.Left, dipSW.SwitchLocation(i));
						}
					}
					else
					{
						hasDipSW = false;
						lbDI1Fall.Visible = true;
						cboDI1Fall.Visible = true;
						cboDimCtrl.Visible = true;
						lbDimBright.Visible = true;
						lbDimCtrl.Visible = true;

					}
					// Remove Unuse TabPage

					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					supportModuleTypeCode = false;

					supportModbusEngineer = true;
					hasFastMode = false;
					multiTypeCode = true;
					supportDelay = true;
					supportParity = true;
					hasDO = true;
					dout = new DOCtrl(gIO, OfflineFlag);
					tabAO.TabPages[2].Controls.Add(dout);
					dout.Location = new System.Drawing.Point(20, 10);
					dout.Width = tabAO.Width;
					tabAO.TabPages[2].Text = "DO";

					gIO.module.hasDIActive = true;
					hasDI = true;
					di = new DICtrl(gIO, OfflineFlag);
					tabAO.TabPages[3].Controls.Add(di);
					di.Location = new System.Drawing.Point(20, 10);

					hasDILatch = true;
					diLatch = new DILatchCtrl(gIO, OfflineFlag);
					tabAO.TabPages[3].Controls.Add(diLatch);
					diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 20);

					hasCnt = true;
					diCnt = new DICntCtrl(gIO, OfflineFlag, false);
					tabAO.TabPages[3].Controls.Add(diCnt);
					diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height + 20);

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAO.TabPages[4].Controls.Add(wdt);

					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

					if (gIO.useProtocol >= Var.protocolModbusASCII)
					{
						supportModbusEngineer = true;

						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
					}
					else
					{
						supportModbusEngineer = false;

						cboDataFormat.Items.Add(Var.formatString[0]);
						cboDataFormat.Items.Add(Var.formatString[1]);
						cboDataFormat.Items.Add(Var.formatString[2]);
					}

					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);
				}
				else if ((uiCtrl.ID == "7021") || (uiCtrl.ID == "7021P"))
				{
					// Four removals at index 2 drop AI, AI Alarm, DO and DI, leaving Host WDT at
					// 2.
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);


					supportModuleTypeCode = true;
					hasFastMode = false;
					multiTypeCode = false;
					supportDelay = false;
					supportParity = false;
					supportModbusEngineer = false;
					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAO.TabPages[2].Controls.Add(wdt);
					for (int i = 0; i < gIO.totalSupportAOTypeCode; i++)
					{
						// Each item reads "[TT] " followed by the Var.gsRangeCode text, with TT as
						// two hex digits. btnSetting_Click and LoadConfig parse characters 1-2
						// back to a byte, so "[32] ..." gives 0x32.
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAOTypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[i]]);
					}
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);

					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
					cboDataFormat.Items.Add(Var.formatString[0]);
					cboDataFormat.Items.Add(Var.formatString[1]);
					cboDataFormat.Items.Add(Var.formatString[2]);
					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);
				}
				else if (uiCtrl.ID == "7021A")
				{
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					supportModuleTypeCode = true;
					hasFastMode = false;
					multiTypeCode = false;
					supportDelay = true;
					supportParity = true;
					supportModbusEngineer = true;

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAO.TabPages[2].Controls.Add(wdt);
					for (int i = 0; i < gIO.totalSupportAOTypeCode; i++)
					{
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAOTypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[i]]);
					}
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);

					if (gIO.useProtocol >= Var.protocolModbusASCII)
					{
						supportModbusEngineer = true;

						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
					}
					else
					{
						supportModbusEngineer = false;

						cboDataFormat.Items.Add(Var.formatString[0]);
						cboDataFormat.Items.Add(Var.formatString[1]);
						cboDataFormat.Items.Add(Var.formatString[2]);
					}
				}
				else if ((uiCtrl.ID.IndexOf("022") >= 0) || (uiCtrl.ID == "87026"))
				{
					hasFastMode = false;
					supportModuleTypeCode = false;
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);

					multiTypeCode = true;

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAO.TabPages[2].Controls.Add(wdt);
					// The 7022 gets delay and parity from firmware B102, or when configuring
					// offline; the 7022A always has them; other IDs in this branch never do.
					if ((uiCtrl.ID == "7022") && (uiCtrl.Firmware >= 0xb102 || gIO.isOffline == true))
					{
						this.supportDelay = true;
						this.supportParity = true;
					}
					else if ((uiCtrl.ID == "7022A"))
					{
						this.supportDelay = true;
						this.supportParity = true;
					}
					else
					{
						this.supportDelay = false;
						this.supportParity = false;
					}

					if (gIO.useProtocol >= Var.protocolModbusASCII)
					{
						// From protocolModbusASCII up, firmware below B102 offers only
						// formatString[2].
						if (uiCtrl.Firmware >= 0xb102)
						{
							supportModbusEngineer = true;

							cboDataFormat.Items.Add(Var.formatString[2]);
							cboDataFormat.Items.Add(Var.formatString[0]);
						}
						else
						{
							supportModbusEngineer = false;

							cboDataFormat.Items.Add(Var.formatString[2]);
						}

					}
					else
					{
						supportModbusEngineer = false;

						cboDataFormat.Items.Add(Var.formatString[0]);
						cboDataFormat.Items.Add(Var.formatString[1]);
						cboDataFormat.Items.Add(Var.formatString[2]);
					}
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);

				}

				else if (((uiCtrl.ID.IndexOf("24") >= 0) && (uiCtrl.ID != "97024") && (uiCtrl.ID.IndexOf("24C") < 0)) && (uiCtrl.ID.IndexOf("24U") < 0))
				{
					// hasDSub makes the DSub status box visible and adds the GetDSubStatus call to
					// each pass.
					if (uiCtrl.ID.IndexOf("87024D") >= 0)
						hasDSub = true;

					hasFastMode = false;
					// Three removals drop AI, AI Alarm and DO, leaving DI at 2 and Host WDT at 3.
					// Models other than 7024R drop DI as well further down, leaving Host WDT at 2.
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					if (uiCtrl.ID.IndexOf("2024") >= 0)
					{
						// Z2024 and ZT-2024 read the 12-position dip switch once here, before the
						// format list, which follows its hardware config.
						if ((uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
						{
							dipSW = new dipSwCtrl(gIO, OfflineFlag, tbConfiguration.Height, 12, Color.Red);

							tbConfiguration.Controls.Add(dipSW);
							dipSW.Left = tbConfiguration.Width - dipSW.Width;
							hasDipSW = true;
							dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ifSoft);
						}
						if (gIO.useProtocol < Var.protocolModbusASCII)
						{
							supportModbusEngineer = false;
							// When the hardware switch sets the format, the list is [0] then [2].
							// This matches RunMonitor, which selects index 0 for FF 0 and index 1
							// otherwise.
							if (hardwareConfig == true)
							{
								cboDataFormat.Items.Add(Var.formatString[0]);
								cboDataFormat.Items.Add(Var.formatString[2]);
							}
							else
							{
								cboDataFormat.Items.Add(Var.formatString[0]);
								cboDataFormat.Items.Add(Var.formatString[1]);
								cboDataFormat.Items.Add(Var.formatString[2]);
							}
						}
						else
						{
							supportModbusEngineer = true;
							if (hardwareConfig == true)
							{
								cboDataFormat.Items.Add(Var.formatString[0]);
								cboDataFormat.Items.Add(Var.formatString[2]);
							}
							else
							{
								cboDataFormat.Items.Add(Var.formatString[2]);
								cboDataFormat.Items.Add(Var.formatString[0]);
							}
						}
					}
					else
					{
						// The other 24 models offer one format below protocolModbusASCII. From
						// protocolModbusASCII up they offer two only from firmware A108.
						if (gIO.useProtocol < Var.protocolModbusASCII)
						{
							supportModbusEngineer = false;
							cboDataFormat.Items.Add(Var.formatString[0]);
						}
						else
						{
							if (uiCtrl.Firmware >= 0xA108)
							{
								supportModbusEngineer = true;

								cboDataFormat.Items.Add(Var.formatString[2]);
								cboDataFormat.Items.Add(Var.formatString[0]);
							}
							else
							{
								supportModbusEngineer = false;
								cboDataFormat.Items.Add(Var.formatString[2]);
							}

						}

					}

					if (uiCtrl.ID == "7024R")
					{
						hasDI = true;
						di = new DICtrl(gIO, OfflineFlag);
						tbDI.Controls.Add(di);
						di.Location = new System.Drawing.Point(20, 0);

						hasDILatch = true;
						diLatch = new DILatchCtrl(gIO, OfflineFlag);
						tbDI.Controls.Add(diLatch);
						diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 5);

						hasCnt = true;
						diCnt = new DICntCtrl(gIO, OfflineFlag, false);
						tbDI.Controls.Add(diCnt);
						diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height + 5);

						hasWDT = true;
						wdt = new WDTCtrl(gIO, OfflineFlag);
						tabAO.TabPages[3].Controls.Add(wdt);
					}
					else
					{
						tabAO.TabPages.RemoveAt(2);
						if (gIO.useProtocol < Var.protocolModbusASCII)
						{
							hasWDT = true;
						}
						else
						{
							// Only the 7024 from protocolModbusASCII up with firmware below A108
							// goes without the watchdog page.
							if ((uiCtrl.ID == "7024") && (uiCtrl.Firmware < 0xA108))
								hasWDT = false;
							else
							{
								hasWDT = true;
							}
						}
						if (hasWDT == true)
						{
							wdt = new WDTCtrl(gIO, OfflineFlag);
							tabAO.TabPages[2].Controls.Add(wdt);
						}
					}
					if (uiCtrl.ID.IndexOf("2024") >= 0)
					{
						supportModuleTypeCode = false;
						supportDelay = false;
						supportParity = false;
						multiTypeCode = true;
					}
					else
					{
						supportModuleTypeCode = true;
						multiTypeCode = false;
						// Below protocolModbusASCII, delay starts at firmware A200, parity at
						// A108, and safe values are always supported. From protocolModbusASCII up,
						// delay is always on and both parity and safe values need A108.
						if (gIO.useProtocol < Var.protocolModbusASCII)
						{
							if (uiCtrl.Firmware >= 0xa200)
								supportDelay = true;
							if (uiCtrl.Firmware >= 0xA108)
								supportParity = true;
							else supportParity = false;
							supportSafeValue = true;
						}
						else
						{
							this.supportDelay = true;
							if (uiCtrl.Firmware >= 0xA108)
							{
								supportParity = true;
								supportSafeValue = true;
							}
							else
							{
								supportParity = false;
								supportSafeValue = false;
							}
						}
					}

					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

					// For Z2024 and ZT-2024, in the hardware config read above, the format switch
					// maps to FF: 1 gives 2, anything else gives 0.
					if ((uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
					{
						if (hardwareConfig == true)
						{
							if (hardwareFormat == 1)
								gIO.FF = 2;
							else gIO.FF = 0;
						}
					}
					else
					{
						for (int i = 0; i < gIO.totalSupportAOTypeCode; i++)
						{
							cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAOTypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[i]]);
						}
					}

					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);
				}
				else if (uiCtrl.ID.IndexOf("26") >= 0 && (uiCtrl.ID != "87026"))
				{
					// 26 models have AI and fast mode. Fast mode takes the slew-rate slot, which
					// is free because supportModuleTypeCode is false here, and the 60/50 Hz filter
					// goes just below it.
					multiTypeCode = true;
					hasAI = true;
					lbFilter.Visible = true;
					cboInputFilter.Visible = true;
					hasFastMode = true;
					lbFastMode.Location = lbSlewRate.Location;
					cboFastMode.Location = cboSlewRate.Location;

					lbFilter.Location = new System.Drawing.Point(lbFastMode.Left, lbFastMode.Top + lbFastMode.Height + 10);
					cboInputFilter.Location = new System.Drawing.Point(cboFastMode.Left, lbFilter.Top);

					supportModuleTypeCode = false;
					if (gIO.useProtocol < Var.protocolModbusASCII)
					{
						for (int i = 0; i < 3; i++)
							cboDataFormat.Items.Add(Var.formatString[i]);
					}
					else
					{
						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
					}
					multiTypeCode = true;
					if ((uiCtrl.ID == "Z2026") || (uiCtrl.ID == "ZT-2026"))
					{
						supportDelay = false;
						hasFastMode = false;
						lbFastMode.Visible = false;
						cboFastMode.Visible = false;
					}
					else
						supportDelay = true;
					supportParity = true;
					supportModbusEngineer = true;
					gIO.module.hasDIActive = true;
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

					// Z2026 and ZT-2026 read their 12-position switch after GetConfig, so a
					// hardware-set format overrides FF: format 1 gives FF 2 and anything else
					// gives 0.
					if ((uiCtrl.ID == "Z2026") || (uiCtrl.ID == "ZT-2026"))
					{
						dipSW = new dipSwCtrl(gIO, OfflineFlag, tbConfiguration.Height, 12, Color.Red);

						tbConfiguration.Controls.Add(dipSW);
						dipSW.Left = tbConfiguration.Width - dipSW.Width;
						hasDipSW = true;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ifSoft);
						if (hardwareConfig == true)
						{
							if (hardwareFormat == 1)
								gIO.FF = 2;
							else gIO.FF = 0;
						}
					}

					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);
					ao.Top = 0;
					ai = new AICtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[2].Controls.Add(ai);
					ai.Top = 10;
					// These three models put AI alarms on page 3 and DO alarms on page 4. The rest
					// place simple alarm panels beside the AI panel and rename that page AI/DO
					// Alarm.
					if ((uiCtrl.ID == "Z2026") || (uiCtrl.ID == "ZT-2026") || (uiCtrl.ID == "87026P"))
					{
						alarmDO = new MultiDOAlarmCtrl(gIO, OfflineFlag);
						tabAO.TabPages[4].Controls.Add(alarmDO);
						ai.UpdateAI();
						aiAlarm = new MultiAIAlarmCtrl(gIO, OfflineFlag);
						tabAO.TabPages[3].Controls.Add(aiAlarm);
						aiAlarm.UpdateAlarmTypeCode(gIO.useAITypeCode);
						aiAlarm.ShowAlarmConfig();
					}
					else
					{
						ai.UpdateAI();
						simpleAIAlrm = new aiAlarmCtrl(gIO);
						tabAO.TabPages[2].Controls.Add(simpleAIAlrm);
						simpleAIAlrm.Location = new System.Drawing.Point(ai.Left + ai.Width + 40, ai.Top - 5);

						simpleDOAlrm = new DOAlarmCtrl(gIO, this.OfflineFlag, gIO.module.doCh);
						tabAO.TabPages[2].Controls.Add(simpleDOAlrm);
						tbAI.Text = "AI/DO Alarm";
						simpleDOAlrm.Location = new System.Drawing.Point(simpleAIAlrm.Left, simpleAIAlrm.Top + simpleAIAlrm.Height + 5);
					}
					hasDI = true;
					di = new DICtrl(gIO, OfflineFlag);
					tbDI.Controls.Add(di);

					hasDILatch = true;
					diLatch = new DILatchCtrl(gIO, OfflineFlag);
					tbDI.Controls.Add(diLatch);
					diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 5);

					hasCnt = true;
					diCnt = new DICntCtrl(gIO, OfflineFlag, false);
					tbDI.Controls.Add(diCnt);
					diCnt.Location = new System.Drawing.Point(di.Left, diLatch.Top + diLatch.Height + 5);

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					// No pages were removed in this branch, so Host WDT is still at index 6.
					tabAO.TabPages[6].Controls.Add(wdt);
					wdt.Top = 0;

					// For the 7026 the AI Alarm and DO pages are dropped now, since its alarm
					// panels already sit on the AI page.
					if (uiCtrl.ID == "7026")
					{
						tabAO.TabPages.RemoveAt(3);
						tabAO.TabPages.RemoveAt(3);
					}
				}
				else if ((uiCtrl.ID.IndexOf("28") >= 0) || (uiCtrl.ID.IndexOf("24C") >= 0) || (uiCtrl.ID.IndexOf("24U") >= 0) || (uiCtrl.ID == "97024"))
				{
					if (uiCtrl.ID.IndexOf("87028CD") >= 0)
						hasDSub = true;
					// Two removals drop AI and AI Alarm, leaving DO at 2, DI at 3 and Host WDT at
					// 4 for 7024U and 7024UD. Other models also drop DO and DI, leaving Host WDT
					// at 2.
					tabAO.TabPages.RemoveAt(2);
					tabAO.TabPages.RemoveAt(2);
					if ((uiCtrl.ID == "7024U") || (uiCtrl.ID == "7024UD"))
					{
						hasDI = true;
						hasDO = true;
						gIO.module.hasDIActive = true;

						tabAO.TabPages[2].Text = "DO";
						dout = new DOCtrl(gIO, OfflineFlag);
						tabAO.TabPages[2].Controls.Add(dout);

						di = new DICtrl(gIO, OfflineFlag);
						di.Top = 0;
						tabAO.TabPages[3].Controls.Add(di);

						diLatch = new DILatchCtrl(gIO, OfflineFlag);
						tabAO.TabPages[3].Controls.Add(diLatch);
						diLatch.Location = new System.Drawing.Point(di.Left, di.Top + di.Height + 5);

						diCnt = new DICntCtrl(gIO, OfflineFlag, false);
						tabAO.TabPages[3].Controls.Add(diCnt);
						diCnt.Location = new System.Drawing.Point(diLatch.Left, diLatch.Top + diLatch.Height + 5);
					}
					else
					{
						tabAO.TabPages.RemoveAt(2);
						tabAO.TabPages.RemoveAt(2);
					}

					hasWDT = true;
					wdt = new WDTCtrl(gIO, OfflineFlag);
					if ((uiCtrl.ID == "7024U") || (uiCtrl.ID == "7024UD"))
					{
						supportModbusEngineer = true;

						tabAO.TabPages[4].Controls.Add(wdt);
					}
					else if ((uiCtrl.ID == "7028"))
					{
						supportModbusEngineer = true;
						tabAO.TabPages[2].Controls.Add(wdt);
					}
					else
					{
						if (uiCtrl.ID.IndexOf("M2228CI") >= 0 || uiCtrl.ID.IndexOf("M2224CI") >= 0)
						{
							supportModbusEngineer = true;

							tabAO.TabPages[2].Controls.Add(wdt);
						}
						else
						{
							supportModbusEngineer = false;

							tabAO.TabPages[2].Controls.Add(wdt);
						}
					}
					multiTypeCode = true;
					// Delay and parity come from gIO's own flags instead of firmware tests.
					supportDelay = gIO.hasDelayTime;
					supportParity = gIO.hasParity;
					supportModuleTypeCode = false;

					if (gIO.useProtocol < Var.protocolModbusASCII)
					{
						for (int i = 0; i < 3; i++)
							cboDataFormat.Items.Add(Var.formatString[i]);
					}
					else
					{
						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
					}
					ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
					tabAO.TabPages[0].Controls.Add(ioConfig);
					ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);

					ao = new AOCtrl(gIO, OfflineFlag, multiTypeCode);
					tabAO.TabPages[1].Controls.Add(ao);
					// IDs containing CIS shrink the tab control and the form to the AO panel's
					// width.
					if (uiCtrl.ID.IndexOf("CIS") >= 0)
					{
						tabAO.Width = ao.Width + 3;
						this.Width = tabAO.Width;
					}

				}

				// Type code and slew rate share supportModuleTypeCode, so they show and hide
				// together; fast mode follows hasFastMode.
				cboFastMode.Visible = hasFastMode;
				cboTypeCode.Visible = supportModuleTypeCode;
				lbFastMode.Visible = hasFastMode;
				lbTypeCode.Visible = supportModuleTypeCode;
				lbSlewRate.Visible = supportModuleTypeCode;
				cboSlewRate.Visible = supportModuleTypeCode;
				removeTab(tbAICalibrate);
				removeTab(tbAOCalibrate);



				// Same test as in frmAO_Load: an online auto-configured module gets read-only
				// combos.
				if (gIO.module.autoConfig && gIO.isOffline == false)
				{
					cboFastMode.Enabled = false;
					cboDataFormat.Enabled = false;
					cboTypeCode.Enabled = false;
					cboDataFormat.Enabled = false;
					btnSetting.Enabled = false;
					cboSlewRate.Enabled = false;
				}
				lbDSub.Visible = hasDSub;
				txtDSub.Visible = hasDSub;
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "ConfigID failed ");
			}
		}


		/// <summary>
		/// Finds the page by Name rather than by reference and removes it by index. If no page has
		/// that name, the index equals the page count and RemoveAt throws; ConfigID's catch reports
		/// it.
		/// </summary>
		void removeTab(System.Windows.Forms.TabPage tb)
		{
			int cnt = 0;
			foreach (System.Windows.Forms.TabPage tab in tabAO.TabPages)
			{
				if (tab.Name == tb.Name)
					break;
				cnt++;
			}
			tabAO.TabPages.RemoveAt(cnt);
		}

		/// <summary>
		/// Same polling steps as RunMonitor, but in a loop that lasts while runFlag is true. Each
		/// pass sleeps 5 ms and pumps messages with DoEvents so the window keeps responding on the
		/// UI thread. It sets neither gIO.updateFinished nor the loop timing.
		/// </summary>
		private void RunModel()
		{


			// Label text per switch: entry i is used when the matching dipArray entry is 1
			// (strHard) or not (strSoft).
			string[] strHard = new string[4];
			string[] strSoft = new string[4];
			strHard[3] = "DCON";
			strHard[2] = "Software Configure";
			strHard[1] = "AA = 64 + Rotoary + 16";
			strHard[0] = "INIT True(AA=0)";
			strSoft[3] = "Modbus RTU";
			strSoft[2] = "Hardware Configure";
			strSoft[1] = "AA =64 + Rotoary";
			strSoft[0] = "INIT False";
			int step = 0;
			bool ifSoft = false;
			byte tt = 0;
			byte useff = 0;
			short[] aoValue = new short[gIO.module.doCh];
			// Default alarm type buffer of 256 zero bytes, replaced by ai.UpdateAI's result when
			// the module has AI.
			byte[] type = new byte[256];
			while (runFlag)
			{
				try
				{
					if (hasDipSW)
					{
						step = 0;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ifSoft);
						step = 1;
						if ((uiCtrl.ID.Substring(0, 1) == "Z") || ((uiCtrl.ID.Substring(0, 2) == "LC")))
						{
							step = 4;
							if (uiCtrl.ID != "LC221")
							{
								ioConfig.UpdateHardwareConfigUI(hardwareConfig);
							}
							if (uiCtrl.ID.IndexOf("LC") >= 0)
							{
								if (dipArray[0] == 1)
									lbBit[0].Text = strHard[0];
								else lbBit[0].Text = strSoft[0];

								if (dipArray[1] == 1)
									lbBit[2].Text = strHard[2];
								else lbBit[2].Text = strSoft[2];


								if (dipArray[2] == 1)
									lbBit[3].Text = strHard[3];
								else lbBit[3].Text = strSoft[3];

								if (dipArray[3] == 1)
									lbBit[1].Text = strHard[1];
								else lbBit[1].Text = strSoft[1];
							}
						}

						if (hardwareConfig == true)
						{
							if (gIO.useProtocol < Var.protocolModbusASCII)
							{
								if (uiCtrl.ID.IndexOf("2024") >= 0)
								{
									gIO.FF = (byte)hardwareFormat;
									if (hardwareConfig == true)
									{
										if (gIO.FF == 0)
											cboDataFormat.SelectedIndex = 0;
										else
											cboDataFormat.SelectedIndex = 1;
									}
									else
									{
										cboDataFormat.SelectedIndex = gIO.FF & 0x03;
									}
								}
							}
							else
							{
								if (uiCtrl.ID.IndexOf("2024") >= 0)
								{
									gIO.FF = (byte)hardwareFormat;
									if (hardwareConfig == true)
									{
										if (gIO.FF == 0)
											cboDataFormat.SelectedIndex = 0;
										else
											cboDataFormat.SelectedIndex = 1;
									}
									else
									{
										if ((gIO.FF & 0x03) == 0)
											cboDataFormat.SelectedIndex = 1;
										else
											cboDataFormat.SelectedIndex = 0;
									}
								}
							}
						}
						else
						{
							if (ifSoft == true)
							{
								step = 2;
								ioConfig.GetConfig(ref gIO, ref tt, ref useff);
								step = 3;
								if (gIO.useProtocol < Var.protocolModbusASCII)
								{
									cboDataFormat.SelectedIndex = gIO.FF & 0x03;
								}
								else
								{
									if ((gIO.FF & 0x03) == 0)
										cboDataFormat.SelectedIndex = 1;
									else
										cboDataFormat.SelectedIndex = 0;
								}
								ifSoft = false;
							}
						}

						if (uiCtrl.AICh > 0 || (uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
						{
							useDataFormat = (short)(gIO.FF & 0x03);
							step = 4;
							if (hardwareConfig == true)
								cboDataFormat.Enabled = false;
							else
								cboDataFormat.Enabled = true;
							if ((uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
								ao.UpdateZTDipswitchConfig(true, hardwareAddress, hardwareConfig, hardwareTypeCode, ifSoft);
							else
								ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, ifSoft);
							step = 5;
						}
					}
					step = 6;
					if (hasAI)
						type = ai.UpdateAI();

					step = 7;
					if (hasWDT)
					{
						wdt.UpdateWDT();
						step = 8;
						if ((uiCtrl.ID == "87026P") || (uiCtrl.ID == "Z2026") || (uiCtrl.ID == "ZT-2026"))
						{
							step = 9;
							alarmDO.UpdateMultiDOAlarmStatus(type);

							step = 10;
							aiAlarm.UpdateAlarmTypeCode(type);


							step = 11;
						}
						else if ((uiCtrl.ID == "7026"))
						{
							step = 9;
							if (uiCtrl.DOCh > 0)
							{
								simpleDOAlrm.UpdateAlarmDO();

							}
						}
					}

					if (hasDI)
					{
						step = 12;
						di.UpdateDI();
						System.Threading.Thread.Sleep(2);

						step = 13;

						diLatch.UpdateDILatch();
						step = 14;

						diCnt.UpdateCnt();
						step = 15;
					}
					if (hasDO)
						dout.UpdateDO();


					step = 16;
					ao.UpdateAO();
					step = 17;
					if (hasDSub)
						GetDSubStatus();

					System.Threading.Thread.Sleep(5);
					System.Windows.Forms.Application.DoEvents();
				}
				catch (Exception ex)
				{
					// The step number shows which update threw; the loop keeps running after an
					// exception.
					statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + ex.Message;
				}
			} // while run  
		}  // RunModel



		/// <summary>
		/// Static, so every open instance of this form shares it; closing and each timer1 tick
		/// increment it.
		/// </summary>
		private static int waitTicks = 0;


		/// <summary>
		/// Monitor ui to refresh by the parameter
		/// </summary>
		/// <returns></returns>
		public uint RunMonitor()
		{
			// One polling pass, called from the first activation and from tmrRefresh_Tick.
			// gIO.updateFinished is false for the length of the pass, and closing waits on it
			// before unhooking events. The return value and gIO.oneLoopTime are the pass length in
			// GetTicks units. When runFlag is false nothing runs, and the return is measured from
			// the previous pass's start, or from 0.
			string[] strHard = new string[4];
			string[] strSoft = new string[4];
			strHard[3] = "DCON";
			strHard[2] = "Software Configure";
			strHard[1] = "AA = 64 + Rotoary + 16";
			strHard[0] = "INIT True(AA=0)";
			strSoft[3] = "Modbus RTU";
			strSoft[2] = "Hardware Configure";
			strSoft[1] = "AA =64 + Rotoary";
			strSoft[0] = "INIT False";
			int step = 0;
			bool ifSoft = false;
			byte tt = 0;
			byte useff = 0;
			short[] aoValue = new short[gIO.module.doCh];
			byte[] type = new byte[256];

			if (runFlag)
			{
				startLoopTime = gIO.GetTicks();
				gIO.updateFinished = false;
				try
				{
					if (hasDipSW)
					{
						step = 0;
						// The switch is read first on each pass, so the format and config
						// refreshes that follow use current hardware values.
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ifSoft);
						step = 1;
						// Only IDs starting with Z or LC update the config panel and labels, and
						// the LC221 skips UpdateHardwareConfigUI.
						if ((uiCtrl.ID.Substring(0, 1) == "Z") || ((uiCtrl.ID.Substring(0, 2) == "LC")))
						{
							step = 4;
							if (uiCtrl.ID != "LC221")
							{
								ioConfig.UpdateHardwareConfigUI(hardwareConfig);
							}
							// Switch i does not label row i: switch 0 sets lbBit[0], switch 1 sets
							// lbBit[2], switch 2 sets lbBit[3] and switch 3 sets lbBit[1].
							if (uiCtrl.ID.IndexOf("LC") >= 0)
							{
								if (dipArray[0] == 1)
									lbBit[0].Text = strHard[0];
								else lbBit[0].Text = strSoft[0];

								if (dipArray[1] == 1)
									lbBit[2].Text = strHard[2];
								else lbBit[2].Text = strSoft[2];


								if (dipArray[2] == 1)
									lbBit[3].Text = strHard[3];
								else lbBit[3].Text = strSoft[3];

								if (dipArray[3] == 1)
									lbBit[1].Text = strHard[1];
								else lbBit[1].Text = strSoft[1];
							}
						}

						// Under hardware config only 2024 models copy the switch format into FF.
						// The combo then shows index 0 for FF 0 and 1 otherwise, matching the [0],
						// [2] list that ConfigID builds for that case.
						if (hardwareConfig == true)
						{
							if (gIO.useProtocol < Var.protocolModbusASCII)
							{
								if (uiCtrl.ID.IndexOf("2024") >= 0)
								{
									gIO.FF = (byte)hardwareFormat;
									if (hardwareConfig == true)
									{
										if (gIO.FF == 0)
											cboDataFormat.SelectedIndex = 0;
										else
											cboDataFormat.SelectedIndex = 1;
									}
									else
									{
										cboDataFormat.SelectedIndex = gIO.FF & 0x03;
									}
								}
							}
							else
							{
								if (uiCtrl.ID.IndexOf("2024") >= 0)
								{
									gIO.FF = (byte)hardwareFormat;
									if (hardwareConfig == true)
									{
										if (gIO.FF == 0)
											cboDataFormat.SelectedIndex = 0;
										else
											cboDataFormat.SelectedIndex = 1;
									}
									else
									{
										if ((gIO.FF & 0x03) == 0)
											cboDataFormat.SelectedIndex = 1;
										else
											cboDataFormat.SelectedIndex = 0;
									}
								}
							}
						}
						else
						{
							// ifSoft comes back from UpdateDipSwich. When it is set, the
							// configuration is read from the module again and the combo is
							// resynced with the same mapping LoadConfig uses.
							if (ifSoft == true)
							{
								step = 2;
								ioConfig.GetConfig(ref gIO, ref tt, ref useff);
								step = 3;
								if (gIO.useProtocol < Var.protocolModbusASCII)
								{
									cboDataFormat.SelectedIndex = gIO.FF & 0x03;
								}
								else
								{
									if ((gIO.FF & 0x03) == 0)
										cboDataFormat.SelectedIndex = 1;
									else
										cboDataFormat.SelectedIndex = 0;
								}
								ifSoft = false;
							}
						}

						// For modules with AI and for the 2024 switch models, the combo is locked
						// while the switch sets the format. The switch values go to ao for the
						// 2024 models and to ai otherwise.
						if (uiCtrl.AICh > 0 || (uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
						{
							useDataFormat = (short)(gIO.FF & 0x03);
							step = 4;
							if (hardwareConfig == true)
								cboDataFormat.Enabled = false;
							else
								cboDataFormat.Enabled = true;
							if ((uiCtrl.ID == "Z2024") || (uiCtrl.ID == "ZT-2024"))
								ao.UpdateZTDipswitchConfig(true, hardwareAddress, hardwareConfig, hardwareTypeCode, ifSoft);
							else
								ai.UpdateZTDipswitchConfig(false, hardwareAddress, hardwareConfig, hardwareTypeCode, ifSoft);
							step = 5;
						}
					}
					step = 6;
					// The type array from the AI read feeds both alarm panels below; it stays all
					// zeros when hasAI is false.
					if (hasAI)
						type = ai.UpdateAI();

					step = 7;
					if (hasWDT)
					{
						wdt.UpdateWDT();
						step = 8;
						// The alarm updates sit inside the watchdog test, so they run only when
						// hasWDT is set, which the 26 branch always sets.
						if ((uiCtrl.ID == "87026P") || (uiCtrl.ID == "Z2026") || (uiCtrl.ID == "ZT-2026"))
						{
							step = 9;
							alarmDO.UpdateMultiDOAlarmStatus(type);

							step = 10;
							aiAlarm.UpdateAlarmTypeCode(type);


							step = 11;
						}
						else if ((uiCtrl.ID == "7026"))
						{
							step = 9;
							if (uiCtrl.DOCh > 0)
							{
								simpleDOAlrm.UpdateAlarmDO();

							}
						}
					}

					// DI, latch and counter are read in that order, with 2 ms pauses between them.
					if (hasDI)
					{
						step = 12;
						di.UpdateDI();
						System.Threading.Thread.Sleep(2);

						step = 13;

						diLatch.UpdateDILatch();
						step = 14;

						diCnt.UpdateCnt();
						step = 15;
						System.Threading.Thread.Sleep(2);
					}
					if (hasDO)
						dout.UpdateDO();


					step = 16;
					// ao is updated on every pass; every ConfigID branch creates it.
					ao.UpdateAO();
					System.Threading.Thread.Sleep(2);
					step = 17;
					if (hasDSub)
						GetDSubStatus();
				}
				catch (Exception ex)
				{
					statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + ex.Message;
				}
				// Measured even when an exception cut the pass short.
				gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
				gIO.updateFinished = true;

			}
			else
			{
				gIO.updateFinished = true;
			}
			// Set after every call, whether or not a pass ran; closing clears it.
			gIO.hasFinishFirstUpdate = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

		private void LoadVer()
		{

		}
		#endregion

		#region User's code

		private void cboDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			byte ff;
			// Turns the chosen index into a format code and writes it to FF bits 0 and 1 through
			// ioConfig.SetFFBit. While it waits in Var.waitReady, Var.waitFlag is set, so
			// tmrRefresh skips polling. For a remote module the protocol to be set decides the
			// mapping, and gIO.FF is also assigned directly.
			if (frmActivated && activated)
			{
				ff = 0;
				Var.waitFlag = true;
				if (Var.waitReady() == true)
				{
					if (gIO.isRemote)
					{
						if (gIO.wantSetProtocol >= Var.protocolModbusASCII)
						{
							// The list from protocolModbusASCII up is formatString[2], [0], so
							// index 0 gives code 2 and index 1 gives code 0; any other index
							// leaves ff at 0.
							switch (cboDataFormat.SelectedIndex)
							{
								case 0:
									ff = 2;
									break;
								case 1:
									ff = 0;
									break;
							}
							gIO.FF = ff;
						}
						else
						{
							ff = (byte)cboDataFormat.SelectedIndex;
							gIO.FF = ff;
						}
						// Code to bits: 0 and 1 set bit 0 to the code and clear bit 1; 2 sets only
						// bit 1; 3 sets both. So code 2 leaves the low FF bits as binary 10.
						switch (ff)
						{
							case 0:
							case 1:
								ioConfig.SetFFBit(0, ff);
								ioConfig.SetFFBit(1, 0);
								break;
							case 2:
								ioConfig.SetFFBit(0, 0);
								ioConfig.SetFFBit(1, 1);
								break;
							case 3:
								ioConfig.SetFFBit(0, 1);
								ioConfig.SetFFBit(1, 1);
								break;

						}
					}
					else
					{
						if (gIO.useProtocol >= Var.protocolModbusASCII)
						{
							switch (cboDataFormat.SelectedIndex)
							{
								case 0:
									ff = 2;
									break;
								case 1:
									ff = 0;
									break;
							}
						}
						else
							ff = (byte)cboDataFormat.SelectedIndex;
						// Codes here run from 0 to 2, since the lists hold at most three entries.
						switch (ff)
						{
							case 0:
							case 1:
								ioConfig.SetFFBit(0, ff);
								ioConfig.SetFFBit(1, 0);
								break;
							case 2:
								ioConfig.SetFFBit(0, 0);
								ioConfig.SetFFBit(1, 1);
								break;

						}
					}
					// Remote modules refresh their offline AO output after any format change.
					if (gIO.isRemote)
					{
						ao.UpdateOfflineOutput();
					}
				}
				Var.waitFlag = false;

			}
		}

		private void cboFastMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (frmActivated && activated)
			{
				// Fast mode is FF bit 5: index 0 is Normal, 1 is Fast.
				byte ff = (byte)cboFastMode.SelectedIndex;
				ioConfig.SetFFBit(5, ff);
			}


		}

		private void cboSlewRate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (frmActivated && activated)
			{

				// Slew rate fills FF bits 2 to 5 with the four bits Protocol.toBinary makes from
				// the index. LoadConfig reads it back as (FF & 0x3C) >> 2, so FF 0x14 gives index
				// 5; the 16 entries fill the 4-bit field.
				byte[] bits = new byte[4];
				Protocol.toBinary((uint)cboSlewRate.SelectedIndex, 4, bits);
				for (int i = 0; i < 4; i++)
				{
					ioConfig.SetFFBit(i + 2, bits[i]);
				}
			}
		}

		/// <summary>
		/// Write value to module by command
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			// Holds polling off with Var.waitFlag while it writes. Remote modules go through
			// iniCtrl. Otherwise the type code comes from the combo for single-code modules or is
			// fixed for multi-code ones, and ioConfig.UpdateModuleConfig writes gIO to the module.
			// waitFlag is cleared on every path, including the exception path.
			Var.waitFlag = true;
			if (Var.waitReady() == true)
			{
				try
				{
					byte tt = 0;
					short reValue = 0;
					if (gIO.isRemote)
					{
						iniCtrl.ToRemote();


					}
					else
					{
						if (multiTypeCode == false)
						{
							// Characters 1-2 of "[TT] ..." are the hex code, so "[33] ..." gives
							// 0x33. With nothing selected, index -1 throws and the catch reports
							// it through EventCenter.
							string strGetItem = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
							tt = System.Convert.ToByte(strGetItem.Substring(1, 2), 16);
							gIO.useAOTypeCode[0] = tt;
						}
						else
						{
							// Multi-code modules send 0x3F for IDs containing 28, 22 or 24C (which
							// includes LC221 and LC223) and for 87026, and 0x00 for the rest.
							if (uiCtrl.ID.IndexOf("28") >= 0 || (uiCtrl.ID.IndexOf("22") >= 0) || (uiCtrl.ID == "87026") || uiCtrl.ID.IndexOf("24C") >= 0)
							{
								tt = 0x3F;
							}
							else
							{
								tt = 0x00;
							}
						}

						reValue = ioConfig.UpdateModuleConfig(ref gIO, tt);
						// A nonzero result stops polling and closes the form.
						if (reValue != 0)
						{
							Var.waitFlag = false;
							runFlag = false;
							this.Close();
						}
						else
						{
							// After a successful write the combos are reloaded from gIO, and below
							// protocolModbusASCII the AO panel's offline output is refreshed as
							// well.
							LoadConfig(gIO);
							if (gIO.useProtocol < Var.protocolModbusASCII)
								ao.UpdateOfflineOutput();
						}


					}
				}
				catch (Exception ex)
				{
					Var.waitFlag = false;
					EventCenter.Raise(ex.Message, "Show type code error");
				}
			}
			Var.waitFlag = false;
		}
		#region  DSub Action
		public short GetDSubStatus()
		{
			// Status 1 shows Disconnected and anything else shows Connected. After a failed read
			// (nonzero return) the box keeps its last text.
			byte status = 0;
			short ret = 0;
			CmdDebug debug = new CmdDebug("GetDSubStatus");
			ret = Protocol.GetDSubConnector(gIO, ref debug, ref status);
			if (ret == 0)
			{
				if (status == 1)
					txtDSub.Text = "Disconnected";
				else txtDSub.Text = "Connected";
			}
			return ret;
		}
		#endregion

		private void LoadConfig(CIO io)
		{
			// Copies FF and TT from io into the combos. The protocol is wantSetProtocol in remote
			// mode and useProtocol otherwise. Below protocolModbusASCII the index is FF & 3;
			// otherwise format 0 maps to index 1 and anything else to index 0, so FF 0x02 gives
			// index 0.
			bool ifHasTT = false;
			gIO = io;
			int dataformat = 0;
			if (gIO.isRemote)
				dataformat = gIO.wantSetProtocol;
			else dataformat = gIO.useProtocol;
			if (dataformat < Var.protocolModbusASCII)
			{
				cboDataFormat.SelectedIndex = gIO.FF & 0x03;
			}
			else
			{
				if ((gIO.FF & 0x03) == 0)
					cboDataFormat.SelectedIndex = 1;
				else
					cboDataFormat.SelectedIndex = 0;

			}
			useDataFormat = (short)(gIO.FF & 0x03);
			//Type Code

			if (hasFastMode)
				cboFastMode.SelectedIndex = (gIO.FF & 0x20) >> 5;



			// The filter bit is read back only for the 7026, although the 26 branch shows the
			// filter combo for all its models.
			if (uiCtrl.ID == "7026")
			{
				cboInputFilter.SelectedIndex = (gIO.FF & 0x80) >> 7;

			}


			// TT
			if (multiTypeCode == false)
			{
				// Searches the type list for gIO.TT. On a match, the slew list is rebuilt from the
				// current or the voltage table, chosen by TT % 48 < 2 (so 0x00, 0x01, 0x30 and
				// 0x31 pick current), and the slew index is read from FF bits 2-5. A TT that is
				// not in the list shows an error box.
				for (int i = 0; i < cboTypeCode.Items.Count; i++)
				{
					string strGetItem = (string)cboTypeCode.Items[i];
					if (System.Convert.ToByte(strGetItem.Substring(1, 2), 16) == gIO.TT)
					{
						gIO.useAOTypeCode[0] = (byte)gIO.TT;


						// Real TT setting

						cboTypeCode.SelectedIndex = i;
						ifHasTT = true;
						cboSlewRate.Items.Clear();
						if ((byte)gIO.TT % 48 < 2)
						{
							for (int j = 0; j <= 15; j++)
							{
								cboSlewRate.Items.Add(Var.gsSlewRate_Current[j]);
							}
						}
						else
						{
							for (int j = 0; j <= 15; j++)
							{
								cboSlewRate.Items.Add(Var.gsSlewRate_Voltage[j]);
							}
						}

						cboSlewRate.SelectedIndex = (gIO.FF & 0x3C) >> 2;


					} // Type
				} // for
				if (ifHasTT == false)
					MessageBox.Show(uiCtrl.ID + "has not type " + string.Format("{0:X2}h", gIO.TT), "Error");
			}
			// Dimming settings are read under Modbus for the LC223 and for the LC221 from firmware
			// A107, the same models for which ConfigID shows them.
			if (uiCtrl.ID == "LC223")
			{
				if (gIO.useProtocol >= Var.protocolModbusASCII)
				{
					LoadDimmConfig();
					LoadDimmBrighten(1, 0);
					LoadDimmBrighten(1, 1);
					LoadDimmBrighten(2, 0);
					LoadDimmBrighten(2, 1);
				}

			}
			else if ((uiCtrl.ID == "LC221") && (uiCtrl.Firmware >= 0xA107) && (gIO.useProtocol >= Var.protocolModbusASCII))
			{
				LoadDimmConfig();
				LoadToggleOffTime();
				LoadMiniVoltage();

			}
		}

		private void LoadDimmConfig()
		{
			// activated is cleared while SelectedIndex is set, so cboDimCtrl_SelectedIndexChanged
			// does not send the value straight back; afterwards it is true whatever it was on
			// entry. For the LC223 the index is status + dimType * 2, read only if the status
			// query succeeds. For the LC221 status stays 0, so the index is dimType, matching its
			// two-entry list.
			short ret = 0;
			short typeRet = 0;
			short dimType = 0;
			short status = 0;
			CmdDebug dbg = new CmdDebug("");
			activated = false;
			if (uiCtrl.ID == "LC223")
			{
				ret = DIOProtocol.Get_DI_Dimming(gIO, ref dbg, ref status);
				if (ret == 0)
				{
					typeRet = DIOProtocol.Get_DI_Dimming_type(gIO, ref dbg, ref dimType);
					cboDimCtrl.SelectedIndex = status + dimType * 2;
				}
			}
			else if (uiCtrl.ID == "LC221")
			{
				typeRet = DIOProtocol.Get_DI_Dimming_type(gIO, ref dbg, ref dimType);
				cboDimCtrl.SelectedIndex = status + dimType;
			}

			activated = true;

		}

		private void LoadDimmBrighten(short dimCh, short edge)
		{
			// Reads the range for one channel and edge. Only channel 1 edge 0 has a combo: values
			// 0-10 select OFF through 100 %, and anything above 10, such as 255, selects No
			// Action. Other pairs are queried but not shown. A failed read leaves range at 0,
			// which selects OFF.
			short ret = 0;
			short range = 0;
			CmdDebug dbg = new CmdDebug("");
			activated = false;
			ret = DIOProtocol.Get_DI_Dimming_Range(gIO, ref dbg, dimCh, edge, ref range);
			if (dimCh == 1)
			{
				if (edge == 0)
				{

					if (range > 10)
						cboDI1Fall.SelectedIndex = 11;
					else
						cboDI1Fall.SelectedIndex = range;
				}
			}
			activated = true;
		}
		# region Event UI

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			// Exception messages are shown only while activated is true.
			if (activated)
			{
				MessageBox.Show(exceptionSource, msg);
			}
		}

		/// <summary>
		/// Config Ui by event from UI_Main
		/// </summary>
		/// <param name="grade"></param>
		/// <param name="title"></param>
		/// <param name="message"></param>
		public void OnConfigEvent(int grade, string title, string message)
		{

			// Ignored until the first activation. Grades 0 and 4 log and update the status bar; 1
			// shows and logs an error; 2 logs, stops polling and closes the form; 3 and 5-8 show a
			// fixed Var message and log; 20 shows and logs the given text. Any other grade is
			// dropped.
			if (frmActivated)
			{
				switch (grade)
				{
					case 0:
					case 4:

						// Titles about AI range and watchdog timeouts are kept out of the command
						// log but still reach the status bar.
						if (title.IndexOf("Analog Input Under Range") >= 0 ||
						title.IndexOf("Analog Input Exceed Range") >= 0 ||
						title.IndexOf("Host WDT Timeout") >= 0)
						{

						}
						else
						{
							evLog.OnMessage(title, message);
						}
						if (grade == 0)
						{
							// Reads of the data format or the module config refresh the AO panel's
							// format handling; offline, the module's format is passed in first.
							if (title.IndexOf("GET_MODBUS_DATAFORMAT") >= 0 ||
								title.IndexOf("GET_MODULE_CONFIG") >= 0)
							{
								if (gIO.isOffline)
									ao.UpdateOfflineDataFormat(gIO.module.useDataFormat);

								ao.UpdateAOPowerSaveFormat();
							}
							summary.UpdateSummarize();

							if (gIO.isOffline)
							{
								if (title.IndexOf("GET") >= 0 && title.IndexOf("INPUT_RANGE") >= 0)
								{

									// The channel is the number after the part that starts with
									// CH, so GET_INPUT_RANGE_CH3 gives 3. It stays -1 when no part
									// matches, and a non-numeric tail makes Convert.ToInt32 throw.
									int ch = -1;
									string[] strAI = title.Split(new char[] { '_' });
									if (strAI.Length > 0)
									{
										foreach (string s in strAI)
										{
											if (s.IndexOf("CH") == 0)
												ch = Convert.ToInt32(s.Substring(2));
										}

									}
									// Offline, the listed models reset that channel's default
									// alarm settings; online, the other branch reloads its type
									// code instead.
									if ((uiCtrl.ID == "7026") || (uiCtrl.ID == "87002") || (uiCtrl.ID == "tAD4P2C2") || (uiCtrl.ID == "XV308") || (uiCtrl.ID == "XV310"))
									{
										simpleAIAlrm.SetDefaultAlarmConfig((short)ch);
									}
								}
							}
							else
							{

								if (title.IndexOf("GET") >= 0 && title.IndexOf("INPUT_RANGE") >= 0)
								{
									int ch = -1;
									string[] strAI = title.Split(new char[] { '_' });
									if (strAI.Length > 0)
									{
										foreach (string s in strAI)
										{
											if (s.IndexOf("CH") == 0)
												ch = Convert.ToInt32(s.Substring(2));
										}

									}
									if (uiCtrl.ID == "7002" || uiCtrl.ID == "2002" || uiCtrl.ID == "7003" || uiCtrl.ID == "7026" || uiCtrl.ID == "87002" ||
										(uiCtrl.ID == "tAD4P2C2") || (uiCtrl.ID == "XV308") || (uiCtrl.ID == "XV310"))
									{
										Document.TLog("TYPE", string.Format("frmAO CH {0}, ", ch));
										simpleAIAlrm.UpdateUseTypeCode((short)ch);
									}
								}
							}
						}
						// DoEvents lets the status text repaint before the handler returns.
						this.statusBar.Text = title + "==>" + message;
						System.Windows.Forms.Application.DoEvents();
						break;
					case 1:  // Error
						System.Windows.Forms.MessageBox.Show(message, title);
						// Write log
						evLog.OnMessage(title, message);
						break;
					case 2:  // communcation error
						evLog.OnMessage(title, message);
						// runFlag is cleared before the message box, so any pass started while the
						// box is open does nothing.
						runFlag = false;
						System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
						this.Close();
						break;

					case 3:
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigError, message);
						break;

					case 5:
						MessageBox.Show(Var.msg_ModbusConfigInfo, title);
						evLog.OnMessage(title, message);
						break;
					case 6:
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
		#endregion
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Clearing runFlag first makes any further RunMonitor call a no-op before Closing
			// runs.
			runFlag = false;
			this.Close();
		}


		private void statusBar_ParentChanged(object sender, System.EventArgs e)
		{

		}


		private void cboTypeCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Acts only for remote modules, replacing the type code inside the stored
			// MODULE_CONFIG command. Characters 2-9 of that command are taken and their characters
			// 2-3 are replaced by TT, so 01400600 with TT 0x32 becomes 01320600. The result is
			// stored back with code 25. It does not check activated.
			int resultLine = -1;
			string getResult = string.Empty;
			string offlineResult = string.Empty;
			if (gIO.isRemote)
			{
				byte tt = 0;
				string strGetItem = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
				tt = System.Convert.ToByte(strGetItem.Substring(1, 2), 16);
				getResult = gIO.GetCmd("MODULE_CONFIG", ref resultLine);
				if (resultLine != -1)
				{
					string set = getResult.Substring(2, 8);
					set = set.Substring(0, 2) + tt.ToString("X2") + set.Substring(4, 4);
					gIO.SetCmd(ref resultLine, "25", "MODULE_CONFIG", set, ref offlineResult);
				}
			}
		}


		private void cboDimCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index to settings: 0 is status 0 type 0, 1 is status 0 type 1, 2 is status 1 type 0,
			// 3 is status 1 type 1. Both values are sent, and the combo is reloaded from the
			// module only if both succeed.
			short ret = 0;
			short typeRet = 0;
			short status = 0;
			short dimType = 0;
			CmdDebug dbg = new CmdDebug("");
			if (activated)
			{
				Var.waitFlag = true;
				if (Var.waitReady() == true)
				{
					switch (cboDimCtrl.SelectedIndex)
					{
						case 0:
							status = 0;
							dimType = 0;
							break;
						case 1:
							status = 0;
							dimType = 1;
							break;
						case 2:
							status = 1;
							dimType = 0;
							break;
						case 3:
							status = 1;
							dimType = 1;
							break;


					}

					ret = DIOProtocol.Set_DI_Dimming(gIO, ref dbg, status);

					typeRet = DIOProtocol.Set_DI_Dimming_Type(gIO, ref dbg, dimType);




					if ((ret == 0) && (typeRet == 0))
					{
						LoadDimmConfig();
					}
				}
				Var.waitFlag = false;
			}



		}


		private void SetDimmingRange(object sender, System.EventArgs e)
		{
			// The range combos give their channel and edge through Tag: 0 is channel 1 edge 0, 1
			// is channel 1 edge 1, 2 is channel 2 edge 0, 3 is channel 2 edge 1. Only cboDI1Fall
			// is wired, with Tag 0.
			short ctrl = System.Convert.ToInt16(((ComboBox)sender).Tag);
			System.Windows.Forms.ComboBox cboDim = (System.Windows.Forms.ComboBox)sender;
			short dimCh = 0;
			short edge = 0;
			short range = 0;
			short ret;
			CmdDebug dbg;
			if (activated)
			{
				Var.waitFlag = true;
				if (Var.waitReady() == true)
				{
					switch (ctrl)
					{
						case 0:
							dimCh = 1;
							edge = 0;
							break;
						case 1:
							dimCh = 1;
							edge = 1;
							break;
						case 2:
							dimCh = 2;
							edge = 0;
							break;
						case 3:
							dimCh = 2;
							edge = 1;
							break;
					}
					ret = 0;
					dbg = new CmdDebug("");
					// Index 11 (No Action) is sent as 255 and indices 0-10 as they are; the combo
					// is then reread from the module.
					if (cboDim.SelectedIndex > 10)
						range = 255;
					else
						range = (short)cboDim.SelectedIndex;
					ret = DIOProtocol.Set_DI_Dimming_Range(gIO, ref dbg, dimCh, edge, range);
					if (ret == 0)
					{
						LoadDimmBrighten(dimCh, edge);
					}
				}

				Var.waitFlag = false;
			}
		}

		private void cboToggleTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			short ret = 0;
			short range = 0;
			CmdDebug dbg = new CmdDebug("");
			if (activated)
			{
				Var.waitFlag = true;
				if (Var.waitReady() == true)
				{
					// Index i sends i + 3 to match the list starting at 300, so index 2 (500)
					// sends 5; LoadToggleOffTime subtracts 3 again.
					range = (short)(cboToggleTime.SelectedIndex + 3);
					ret = DIOProtocol.Set_DI_Toggle_offtime_turnoff(gIO, ref dbg, range);
					if (ret == 0)
					{
						LoadToggleOffTime();
					}
				}
				Var.waitFlag = false;
			}
		}

		private void LoadToggleOffTime()
		{
			short ret = 0;
			short range = 0;
			CmdDebug dbg = new CmdDebug("");
			// activated is cleared around the SelectedIndex write, so
			// cboToggleTime_SelectedIndexChanged does not send the value again.
			activated = false;
			ret = DIOProtocol.Get_DI_Toggle_offtime_turnoff(gIO, ref dbg, ref range);
			if (ret == 0)
				cboToggleTime.SelectedIndex = range - 3;
			activated = true;
		}

		private void cboVoltage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			short ret = 0;
			short range = 0;
			CmdDebug dbg = new CmdDebug("");
			if (activated)
			{
				Var.waitFlag = true;
				if (Var.waitReady() == true)
				{
					// Index i sends i + 1, so items 1 to 9 are sent as their own values;
					// LoadMiniVoltage subtracts 1 again.
					range = (short)(cboVoltage.SelectedIndex + 1);
					ret = DIOProtocol.Set_Dimming_MiniVoltage(gIO, ref dbg, range);
					if (ret == 0)
					{
						LoadMiniVoltage();
					}
				}
				Var.waitFlag = false;
			}
		}

		private void LoadMiniVoltage()
		{
			short ret = 0;
			short range = 0;
			CmdDebug dbg = new CmdDebug("");
			activated = false;
			ret = DIOProtocol.Get_Dimming_MiniVoltage(gIO, ref dbg, ref range);
			if (ret == 0)
				cboVoltage.SelectedIndex = range - 1;
			activated = true;
		}


		#region UI_Padding
		public void UI_Activated()
		{

			// Restores and focuses the window. gotFocus is set once this has been called five
			// times, or after a mouse move or focus event on the form, or after a tab change; the
			// tab-change flag Var.ui_activated is cleared here.
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();

			updateCount++;
			if ((updateCount >= 5) || keyPressed || Var.ui_activated)
			{
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		#endregion

		#region  System Monitor

		/// <summary>
		/// Used only by UI_Activated. keyPressed is set by mouse moves and by focus, not by keys.
		/// </summary>
		int updateCount = 0;
		bool keyPressed = false;


		private void frmAO_Activated(object sender, System.EventArgs e)
		{
			// Only the first activation does anything: it announces the UI through EventCenter,
			// opens the handler gates, sets runFlag and runs the first pass at once instead of
			// waiting for tmrRefresh.
			if (frmActivated == false)
			{
				EventCenter.OnActivateUIEvent(gIO);
				frmActivated = true;
				activated = true;
				runFlag = true;
				RunMonitor();
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Enabled by frmAO_Closing when a pass was still running. Each tick checks
			// gIO.updateFinished; once the pass is done it performs the teardown that Closing
			// skipped and turns itself off. In debug mode it first saves the pool: SaveModbusPool
			// from protocolModbusASCII up, SaveDCONPool below it.
			waitTicks++;

			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;

				if (Utility.Debug)
				{
					if (gIO.useProtocol >= Var.protocolModbusASCII)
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
					if (gIO.useProtocol < Var.protocolModbusASCII)
					{
						gIO.SaveDCONPool(true, false);
					}


				}
				activated = false;
				updateFinished = true;
				canShutdown = true;
				EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
				if (gIO.doModel)
				{
					EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
					EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
				}
				timer1.Enabled = false;
			}

		}

		/// <summary>
		/// Stops new passes and waits 100 ms for one in progress. Handlers are removed here only if
		/// that pass has finished, else by timer1_Tick once it has. Removing with a new delegate
		/// works because delegates to the same method and target compare equal.
		/// </summary>
		private void frmAO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag = false;
			gIO.hasFinishFirstUpdate = false;
			System.Threading.Thread.Sleep(100);
			waitTicks++;
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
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
			else
				timer1.Enabled = true;
		}
		#endregion



		# region  OffLine CMD View
		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{
			gIO.SaveIOSummary();
		}
		#endregion

		private void UI_AO_GotFocus(object sender, System.EventArgs e)
		{
			keyPressed = true;
		}


		private void UI_AO_Click(object sender, System.EventArgs e)
		{

		}






		private void tabAO_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{


		}

		private void UI_AO_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			keyPressed = true;
		}

		private void tabAO_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// Tab changes set the shared Var.ui_activated flag, which UI_Activated clears when it
			// sets gotFocus.
			Var.ui_activated = true;
		}



		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			// Skips the pass while a handler holds Var.waitFlag or while gIO.stopUpdate is set.
			// After a pass the interval becomes the last pass time plus 100, so a pass of 350
			// gives 450 ms and passes are spaced by their own length.
			if (Var.waitFlag == false)
			{
				Var.canUpdate = false;
				if (gIO.stopUpdate == false)
				{

					RunMonitor();
					Var.maxLooptime = gIO.oneLoopTime + 100;

					tmrRefresh.Interval = (int)Var.maxLooptime;
				}
			}

		}


		private void OnProtocolChanged(int protocol)
		{
			// Rebuilds cboDataFormat for a newly chosen protocol, using the same branch order and
			// lists as ConfigID so the index mappings in LoadConfig and the format handler still
			// hold. Clearing Items leaves SelectedIndex at -1 until something selects again. Only
			// supportModbusEngineer changes here, and the 7021 and 7021P always get the
			// three-entry list.
			cboDataFormat.Items.Clear();
			if (uiCtrl.ID == "LC221" || (uiCtrl.ID == "tDA1P1R1") || (uiCtrl.ID == "LC223"))
			{
				if (protocol < Var.protocolModbusASCII)
				{
					this.supportModbusEngineer = false;

					cboDataFormat.Items.Add(Var.formatString[0]);
					cboDataFormat.Items.Add(Var.formatString[1]);
					cboDataFormat.Items.Add(Var.formatString[2]);
				}
				else
				{
					supportModbusEngineer = true;

					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}

			}
			else if ((uiCtrl.ID == "7021") || (uiCtrl.ID == "7021P"))
			{
				this.supportModbusEngineer = false;

				cboDataFormat.Items.Add(Var.formatString[0]);
				cboDataFormat.Items.Add(Var.formatString[1]);
				cboDataFormat.Items.Add(Var.formatString[2]);
			}
			else if ((uiCtrl.ID == "7021A"))
			{
				if (protocol < Var.protocolModbusASCII)
				{
					supportModbusEngineer = false;

					cboDataFormat.Items.Add(Var.formatString[0]);
					cboDataFormat.Items.Add(Var.formatString[1]);
					cboDataFormat.Items.Add(Var.formatString[2]);
				}
				else
				{
					supportModbusEngineer = true;

					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}
			}
			else if ((uiCtrl.ID.IndexOf("022") >= 0) || (uiCtrl.ID == "87026"))
			{
				if (protocol < Var.protocolModbusASCII)
				{
					supportModbusEngineer = false;

					cboDataFormat.Items.Add(Var.formatString[0]);
					cboDataFormat.Items.Add(Var.formatString[1]);
					cboDataFormat.Items.Add(Var.formatString[2]);
				}
				else
				{
					if (uiCtrl.Firmware >= 0xb102)
					{
						supportModbusEngineer = true;

						cboDataFormat.Items.Add(Var.formatString[2]);
						cboDataFormat.Items.Add(Var.formatString[0]);
					}
					else
					{
						supportModbusEngineer = false;

						cboDataFormat.Items.Add(Var.formatString[2]);
					}
				}
			}

			else if (((uiCtrl.ID.IndexOf("24") >= 0) && (uiCtrl.ID != "97024") && (uiCtrl.ID.IndexOf("24C") < 0)) && (uiCtrl.ID.IndexOf("24U") < 0))
			{
				if (uiCtrl.ID.IndexOf("2024") >= 0)
				{
					if (protocol < Var.protocolModbusASCII)
					{
						supportModbusEngineer = false;
						if (hardwareConfig == true)
						{
							cboDataFormat.Items.Add(Var.formatString[0]);
							cboDataFormat.Items.Add(Var.formatString[2]);
						}
						else
						{
							cboDataFormat.Items.Add(Var.formatString[0]);
							cboDataFormat.Items.Add(Var.formatString[1]);
							cboDataFormat.Items.Add(Var.formatString[2]);
						}
					}
					else
					{
						supportModbusEngineer = true;
						if (hardwareConfig == true)
						{
							cboDataFormat.Items.Add(Var.formatString[0]);
							cboDataFormat.Items.Add(Var.formatString[2]);
						}
						else
						{
							cboDataFormat.Items.Add(Var.formatString[2]);
							cboDataFormat.Items.Add(Var.formatString[0]);
						}
					}
				}
				else if (protocol < Var.protocolModbusASCII)
				{
					supportModbusEngineer = false;

					cboDataFormat.Items.Add(Var.formatString[0]);
				}
				else if (uiCtrl.Firmware >= 0xA108)
				{
					supportModbusEngineer = true;

					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}
				else
				{
					supportModbusEngineer = false;

					cboDataFormat.Items.Add(Var.formatString[2]);
				}
			}
			else if ((uiCtrl.ID.IndexOf("26") >= 0) && (uiCtrl.ID != "87026"))
			{
				if (protocol < Var.protocolModbusASCII)
				{
					for (int i = 0; i < 3; i++)
						cboDataFormat.Items.Add(Var.formatString[i]);
				}
				else
				{
					supportModbusEngineer = true;

					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}
			}
			else if (((uiCtrl.ID.IndexOf("28") >= 0) || (uiCtrl.ID.IndexOf("24C") >= 0) || (uiCtrl.ID.IndexOf("24U") >= 0) || (uiCtrl.ID == "97024")))
			{
				if (protocol < Var.protocolModbusASCII)
				{
					for (int i = 0; i < 3; i++)
						cboDataFormat.Items.Add(Var.formatString[i]);
				}
				else
				{
					supportModbusEngineer = true;

					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}
			}
		}

		private void cboInputFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}



		private void cboInputFilter_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			// The filter is FF bit 7: index 0 is 60 Hz, 1 is 50 Hz. LoadConfig reads it back only
			// for the 7026.
			if (frmActivated && activated)
			{
				ioConfig.SetFFBit(7, (byte)cboInputFilter.SelectedIndex);
			}


		}
	}
}
#endregion
