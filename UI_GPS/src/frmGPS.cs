/*
 * Windows Forms dialog for a GPS I/O module. The constructor and ConfigID build the tab pages and
 * embed the configuration, DO, WDT, event log and summary controls, and Load reads the module's
 * settings through UIRefresh. Each poll runs in RunMonitor in a fixed order: WDT, then GPS, then
 * DO. The first poll runs from the Activated handler, and later polls come from tmrRefresh.
 * ReadGPS turns the NMEA degree-minute values into signed decimal degrees for a map URL. The flags
 * runFlag, activated and Var.waitFlag decide when polling, event handling and device commands may
 * run, and Closing or timer1 finish shutdown once gIO.updateFinished shows that no poll is in
 * progress.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace LANNOTRA
{
	/// <summary>
	/// frmGPS 的摘要描述。
	/// </summary>
	public class frmGPS : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabGPS;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.TabPage tbGPS;
		private System.Windows.Forms.TabPage tbDO;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.TabPage tbWDT;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TextBox txtPosition;
		private System.Windows.Forms.Label lbPosition;
		private System.Windows.Forms.TextBox txtLongitude;
		private System.Windows.Forms.Label lbLongitude;
		private System.Windows.Forms.TextBox txtLatitude;
		private System.Windows.Forms.Label lbLatitude;
		private System.Windows.Forms.TextBox txtUTC;
		private System.Windows.Forms.Label lbUTC;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.Button btnUpdateDate;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.Label lbDate;
		private System.Windows.Forms.TextBox txtGLongitude;
		private System.Windows.Forms.TextBox txtGLatitude;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox5;
		/// <summary>
		/// Shared module connection given to the constructor; every protocol call and child control
		/// built here receives it.
		/// </summary>
		public CIO gIO;
		private System.Windows.Forms.TextBox txtSettiles;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnSetMode;
		private System.Windows.Forms.RadioButton rdoGPS;
		private System.Windows.Forms.RadioButton rdoComm;
		private System.Windows.Forms.ListBox lstInfo;
		private System.Windows.Forms.Timer timer1;


		/// <summary>
		/// Child controls created in ConfigID and Load, and added to the Configuration, DO and WDT
		/// tab pages.
		/// </summary>
		private WDTCtrl wdt;
		private ConfigCtrl ioConfig;
		private DOCtrl doCtl;		
		private iniComment iniCtrl;
		private FormUICtrl uiCtrl;
		///Google Map的Signal陣列(放置Signal 圖示)
		private System.Windows.Forms.Label[] lbSignal = new System.Windows.Forms.Label[20];

		private eventLog evLog;
		private SummaryCtrl summary;
		private System.Windows.Forms.TabPage tbGoogle;
		private System.Windows.Forms.Panel pSignal;
		private System.Windows.Forms.TextBox txtURL;
		private System.Windows.Forms.TabPage tbSummary;
		private System.Windows.Forms.Timer tmrRefresh;
		private System.Windows.Forms.RadioButton rdo485;
		private System.Windows.Forms.Label lbGNSS;
		private System.Windows.Forms.ComboBox cboGNSS;

		#region Attribute
			private string assemName = string.Empty;
			private string assemVer = string.Empty;

			/// <summary>
			/// Set to true by the shutdown code in Closing and timer1 together with canShutdown.
			/// </summary>
			public bool updateFinished = true;	//UI update/save/upload finish flag
			private double startLoopTime = 0;		//Record Start loop time
			private static string title = string.Empty;
			
			public bool canShutdown =false;		
			/// <summary>
			/// Set once by the first Activated event; OnConfigEvent ignores all events until then.
			/// </summary>
			private bool frmActivated = false;
			private bool NavFlag = false;
			/// <summary>
			/// Gates OnExceptionMessage and the GNSS combo handler; GetGNSS clears it while it sets
			/// the combo programmatically and sets it back to true afterwards.
			/// </summary>
			private bool activated = false;
			public bool gotFocus=false;
			/// <summary>
			/// RunMonitor polls only while this is true; the Activated handler sets it, and exit,
			/// close, config grade 2 and a failed settings write clear it.
			/// </summary>
			private bool runFlag =false;		//To keep UI Active state
			private bool OfflineFlag = false;	//To record if in Offline mode
			//===================================================================
			
						
			private uint T = 0;
								
			//Google跟 OffLineMonitor的GPS Offset
			private string fltd = string.Empty;
			/// <summary>
			/// Filled by Protocol.Get_GPS_Data with the raw NMEA numbers (fltd for latitude, flng
			/// for longitude), which convStr then turns into decimal degrees.
			/// </summary>
			private string flng = string.Empty;

			private bool supportParity = false;
			private bool supportDelay = false;
			private bool supportModbusEngineer = false;
			private bool supportModuleTypeCode = false;
			/// <summary>
			/// Filled by ioConfig.GetConfig in UIRefresh.
			/// </summary>
			private byte useTT = 0;
			private byte useFF = 0;

			private bool reflash = false;
			/// <summary>
			/// Map URL; ReadGPS replaces it after every successful read.
			/// </summary>
			private string icpUrl = string.Empty;
			/// <summary>
			/// Counted up by timer1 and by Closing on each shutdown attempt.
			/// </summary>
			private static int waitTicks = 0;	//Used Close form and stop updataing
			private long gpsUpdateTime = 0;
			/// <summary>
			/// Counted by UI_Activated; the fifth call sets gotFocus.
			/// </summary>
			private int updateCount = 0;
			private bool keyPressed = false;
		#endregion



		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters: uiCtrl exists before InitializeComponent, and ConfigID runs after it
		/// because it changes designer controls. A failure inside the try is reported through
		/// EventCenter rather than thrown, so the form still constructs, though some child controls
		/// may stay null.
		/// </summary>
		public frmGPS(CIO io,bool ifOffline)
		{
			Document.TLog ("Search", "000");

			System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();

			System.Reflection.AssemblyName aName = assem.GetName();
			assemName = aName.Name;
			assemVer = aName.Version.ToString();


			gIO = io;	// initialize UI var.
			Document.TLog ("Search", "001");
			uiCtrl =new FormUICtrl(gIO,this);
			canShutdown = false;
			activated = false;
			
				
			//Windows.Forms Designer supportr required method
			InitializeComponent();
			Document.TLog ("Search", "002");
			// These subscriptions are removed in Closing only when shutdown completes there.
			if(gIO.doModel)
			{
				EventCenter.doConfigEvent+=new EventCenter.ConfigEventHandler(OnConfigEvent);
				EventCenter.ExceptionEvent+=new EventCenter.ExceptionHandler(OnExceptionMessage);
			}
			if(io.needShow) EventCenter.ProtocolChangedEvent+=new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
			
			try
			{									
				OfflineFlag = ifOffline;
				// NavFlag is simply the inverse of the offline flag.
				if(!OfflineFlag) NavFlag = true;
				else  NavFlag =false;

				Document.TLog ("Search", "003");
				ConfigID();
				Document.TLog ("Search", "004");

				// The log and summary controls take their size from the tab pages laid out by
				// InitializeComponent.
				evLog = new eventLog(gIO,tbEvent.Width,tbEvent.Height);				
				tbEvent.Controls.Add(evLog);
				summary = new SummaryCtrl(gIO,tbSummary.Width,tbSummary.Height);				
				tbSummary.Controls.Add(summary);

				Document.TLog ("Search", "005");
				// Initial map URL built from fixed coordinates; ReadGPS overwrites it on the first
				// successful read.
				icpUrl = "http://maps.google.com/maps?f=q&hl=zh-TW&geocode=&time=&date=&ttype=&q=" + 
					(24.862031).ToString() + "%2C" + (121.016100).ToString();
				
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"Init UI failed ");
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout with eight tab pages, the GPS fields and two timers. The three mode
		/// radio buttons share the GPSMode handler, and rdo485 is also wired to Click. Their Tag
		/// values 0, 1 and 2 match the mode numbers, but the handlers test Checked, not Tag.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGPS));
			this.tabGPS = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbGPS = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdo485 = new System.Windows.Forms.RadioButton();
			this.lstInfo = new System.Windows.Forms.ListBox();
			this.btnSetMode = new System.Windows.Forms.Button();
			this.rdoGPS = new System.Windows.Forms.RadioButton();
			this.rdoComm = new System.Windows.Forms.RadioButton();
			this.txtSettiles = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtGLongitude = new System.Windows.Forms.TextBox();
			this.txtGLatitude = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.lbDate = new System.Windows.Forms.Label();
			this.btnUpdateDate = new System.Windows.Forms.Button();
			this.txtPosition = new System.Windows.Forms.TextBox();
			this.lbPosition = new System.Windows.Forms.Label();
			this.txtLongitude = new System.Windows.Forms.TextBox();
			this.lbLongitude = new System.Windows.Forms.Label();
			this.txtLatitude = new System.Windows.Forms.TextBox();
			this.lbLatitude = new System.Windows.Forms.Label();
			this.txtUTC = new System.Windows.Forms.TextBox();
			this.lbUTC = new System.Windows.Forms.Label();
			this.tbGoogle = new System.Windows.Forms.TabPage();
			this.pSignal = new System.Windows.Forms.Panel();
			this.txtURL = new System.Windows.Forms.TextBox();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.tbSummary = new System.Windows.Forms.TabPage();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnExit = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tmrRefresh = new System.Windows.Forms.Timer();
			this.lbGNSS = new System.Windows.Forms.Label();
			this.cboGNSS = new System.Windows.Forms.ComboBox();
			this.tabGPS.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tbGPS.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tbGoogle.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabGPS
			// 
			this.tabGPS.Controls.Add(this.tbConfiguration);
			this.tabGPS.Controls.Add(this.tbGPS);
			this.tabGPS.Controls.Add(this.tbGoogle);
			this.tabGPS.Controls.Add(this.tbDO);
			this.tabGPS.Controls.Add(this.tbWDT);
			this.tabGPS.Controls.Add(this.tbEvent);
			this.tabGPS.Controls.Add(this.tbSummary);
			this.tabGPS.Controls.Add(this.tbAbout);
			this.tabGPS.Location = new System.Drawing.Point(9, 5);
			this.tabGPS.Name = "tabGPS";
			this.tabGPS.SelectedIndex = 0;
			this.tabGPS.Size = new System.Drawing.Size(883, 484);
			this.tabGPS.TabIndex = 0;
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(875, 455);
			this.tbConfiguration.Text = "Configuration";
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(592, 395);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(230, 27);
			this.btnSetting.TabIndex = 119;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// tbGPS
			// 
			this.tbGPS.Controls.Add(this.cboGNSS);
			this.tbGPS.Controls.Add(this.lbGNSS);
			this.tbGPS.Controls.Add(this.panel1);
			this.tbGPS.Controls.Add(this.txtSettiles);
			this.tbGPS.Controls.Add(this.label3);
			this.tbGPS.Controls.Add(this.txtGLongitude);
			this.tbGPS.Controls.Add(this.txtGLatitude);
			this.tbGPS.Controls.Add(this.label2);
			this.tbGPS.Controls.Add(this.label1);
			this.tbGPS.Controls.Add(this.txtDate);
			this.tbGPS.Controls.Add(this.lbDate);
			this.tbGPS.Controls.Add(this.btnUpdateDate);
			this.tbGPS.Controls.Add(this.txtPosition);
			this.tbGPS.Controls.Add(this.lbPosition);
			this.tbGPS.Controls.Add(this.txtLongitude);
			this.tbGPS.Controls.Add(this.lbLongitude);
			this.tbGPS.Controls.Add(this.txtLatitude);
			this.tbGPS.Controls.Add(this.lbLatitude);
			this.tbGPS.Controls.Add(this.txtUTC);
			this.tbGPS.Controls.Add(this.lbUTC);
			this.tbGPS.Location = new System.Drawing.Point(4, 25);
			this.tbGPS.Name = "tbGPS";
			this.tbGPS.Size = new System.Drawing.Size(875, 455);
			this.tbGPS.Text = "GPS";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rdo485);
			this.panel1.Controls.Add(this.lstInfo);
			this.panel1.Controls.Add(this.btnSetMode);
			this.panel1.Controls.Add(this.rdoGPS);
			this.panel1.Controls.Add(this.rdoComm);
			this.panel1.Location = new System.Drawing.Point(8, 210);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(843, 242);
			// 
			// rdo485
			// 
			this.rdo485.Location = new System.Drawing.Point(467, 13);
			this.rdo485.Name = "rdo485";
			this.rdo485.Size = new System.Drawing.Size(256, 26);
			this.rdo485.TabIndex = 60;
			this.rdo485.Tag = "2";
			this.rdo485.Text = "GPS Mode (RS-232 and RS-485)";
			this.rdo485.Click += new System.EventHandler(this.GPSMode);
			this.rdo485.CheckedChanged += new System.EventHandler(this.GPSMode);
			// 
			// lstInfo
			// 
			this.lstInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lstInfo.Items.Add("1. Protocol Mode, it can communicate with DCON/MRTU protocol.");
			this.lstInfo.Items.Add("2. GPS Mode, GPS transmits data via RS-232 Port continuously.");
			this.lstInfo.Items.Add("3. When change the transmission mode, INIT* switch must be at 'Init' side.");
			this.lstInfo.Items.Add("4. Change the INIT* switch to 'Normal' side and  restarted to make new transmission mode effective. ");
			this.lstInfo.Location = new System.Drawing.Point(9, 39);
			this.lstInfo.Name = "lstInfo";
			this.lstInfo.Size = new System.Drawing.Size(826, 154);
			this.lstInfo.TabIndex = 59;
			// 
			// btnSetMode
			// 
			this.btnSetMode.Location = new System.Drawing.Point(14, 201);
			this.btnSetMode.Name = "btnSetMode";
			this.btnSetMode.Size = new System.Drawing.Size(244, 29);
			this.btnSetMode.TabIndex = 58;
			this.btnSetMode.Text = "(INIT*) Change Transmission Mode";
			this.btnSetMode.Click += new System.EventHandler(this.btnSetMode_Click);
			// 
			// rdoGPS
			// 
			this.rdoGPS.Location = new System.Drawing.Point(233, 13);
			this.rdoGPS.Name = "rdoGPS";
			this.rdoGPS.Size = new System.Drawing.Size(213, 26);
			this.rdoGPS.TabIndex = 57;
			this.rdoGPS.Tag = "1";
			this.rdoGPS.Text = "GPS Mode (RS-232 only)";
			this.rdoGPS.CheckedChanged += new System.EventHandler(this.GPSMode);
			// 
			// rdoComm
			// 
			this.rdoComm.Location = new System.Drawing.Point(7, 13);
			this.rdoComm.Name = "rdoComm";
			this.rdoComm.Size = new System.Drawing.Size(188, 26);
			this.rdoComm.TabIndex = 57;
			this.rdoComm.Tag = "0";
			this.rdoComm.Text = "Protocol Mode";
			this.rdoComm.CheckedChanged += new System.EventHandler(this.GPSMode);
			// 
			// txtSettiles
			// 
			this.txtSettiles.Location = new System.Drawing.Point(171, 14);
			this.txtSettiles.Name = "txtSettiles";
			this.txtSettiles.Size = new System.Drawing.Size(175, 23);
			this.txtSettiles.TabIndex = 47;
			this.txtSettiles.Text = "0";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(154, 22);
			this.label3.Text = "Detected Settiles Count";
			// 
			// txtGLongitude
			// 
			this.txtGLongitude.Location = new System.Drawing.Point(229, 124);
			this.txtGLongitude.Name = "txtGLongitude";
			this.txtGLongitude.Size = new System.Drawing.Size(94, 23);
			this.txtGLongitude.TabIndex = 45;
			// 
			// txtGLatitude
			// 
			this.txtGLatitude.Location = new System.Drawing.Point(229, 97);
			this.txtGLatitude.Name = "txtGLatitude";
			this.txtGLatitude.Size = new System.Drawing.Size(94, 23);
			this.txtGLatitude.TabIndex = 44;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(229, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(127, 22);
			this.label2.Text = "For Google Map";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(100, 76);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 22);
			this.label1.Text = "NMEA Format";
			// 
			// txtDate
			// 
			this.txtDate.Location = new System.Drawing.Point(229, 181);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(94, 23);
			this.txtDate.TabIndex = 32;
			this.txtDate.Text = "0";
			this.txtDate.Visible = false;
			// 
			// lbDate
			// 
			this.lbDate.Location = new System.Drawing.Point(11, 181);
			this.lbDate.Name = "lbDate";
			this.lbDate.Size = new System.Drawing.Size(76, 23);
			this.lbDate.Text = "GPS Date";
			this.lbDate.Visible = false;
			// 
			// btnUpdateDate
			// 
			this.btnUpdateDate.Location = new System.Drawing.Point(348, 182);
			this.btnUpdateDate.Name = "btnUpdateDate";
			this.btnUpdateDate.Size = new System.Drawing.Size(106, 22);
			this.btnUpdateDate.TabIndex = 30;
			this.btnUpdateDate.Text = "Update Date";
			this.btnUpdateDate.Visible = false;
			this.btnUpdateDate.Click += new System.EventHandler(this.btnUpdateDate_Click);
			// 
			// txtPosition
			// 
			this.txtPosition.Location = new System.Drawing.Point(171, 39);
			this.txtPosition.Name = "txtPosition";
			this.txtPosition.Size = new System.Drawing.Size(175, 23);
			this.txtPosition.TabIndex = 9;
			this.txtPosition.Text = "0";
			// 
			// lbPosition
			// 
			this.lbPosition.Location = new System.Drawing.Point(11, 40);
			this.lbPosition.Name = "lbPosition";
			this.lbPosition.Size = new System.Drawing.Size(139, 22);
			this.lbPosition.Text = "Position Fix Indicator";
			// 
			// txtLongitude
			// 
			this.txtLongitude.Location = new System.Drawing.Point(100, 125);
			this.txtLongitude.Name = "txtLongitude";
			this.txtLongitude.Size = new System.Drawing.Size(94, 23);
			this.txtLongitude.TabIndex = 6;
			// 
			// lbLongitude
			// 
			this.lbLongitude.Location = new System.Drawing.Point(14, 126);
			this.lbLongitude.Name = "lbLongitude";
			this.lbLongitude.Size = new System.Drawing.Size(73, 22);
			this.lbLongitude.Text = "Longitude";
			// 
			// txtLatitude
			// 
			this.txtLatitude.Location = new System.Drawing.Point(100, 98);
			this.txtLatitude.Name = "txtLatitude";
			this.txtLatitude.Size = new System.Drawing.Size(94, 23);
			this.txtLatitude.TabIndex = 3;
			// 
			// lbLatitude
			// 
			this.lbLatitude.Location = new System.Drawing.Point(14, 101);
			this.lbLatitude.Name = "lbLatitude";
			this.lbLatitude.Size = new System.Drawing.Size(55, 22);
			this.lbLatitude.Text = "Latitude";
			// 
			// txtUTC
			// 
			this.txtUTC.Location = new System.Drawing.Point(229, 154);
			this.txtUTC.Name = "txtUTC";
			this.txtUTC.Size = new System.Drawing.Size(94, 23);
			this.txtUTC.TabIndex = 1;
			// 
			// lbUTC
			// 
			this.lbUTC.Location = new System.Drawing.Point(11, 157);
			this.lbUTC.Name = "lbUTC";
			this.lbUTC.Size = new System.Drawing.Size(73, 22);
			this.lbUTC.Text = "UTC Time";
			// 
			// tbGoogle
			// 
			this.tbGoogle.Controls.Add(this.pSignal);
			this.tbGoogle.Controls.Add(this.txtURL);
			this.tbGoogle.Location = new System.Drawing.Point(4, 25);
			this.tbGoogle.Name = "tbGoogle";
			this.tbGoogle.Size = new System.Drawing.Size(875, 455);
			this.tbGoogle.Text = "Google Map";
			// 
			// pSignal
			// 
			this.pSignal.Location = new System.Drawing.Point(0, 1);
			this.pSignal.Name = "pSignal";
			this.pSignal.Size = new System.Drawing.Size(109, 28);
			// 
			// txtURL
			// 
			this.txtURL.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.txtURL.Location = new System.Drawing.Point(115, 3);
			this.txtURL.Name = "txtURL";
			this.txtURL.Size = new System.Drawing.Size(757, 26);
			this.txtURL.TabIndex = 1;
			this.txtURL.TextChanged += new System.EventHandler(this.txtURL_TextChanged);
			this.txtURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtURL_KeyDown);
			// 
			// tbDO
			// 
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(875, 455);
			this.tbDO.Text = "DO";
			// 
			// tbWDT
			// 
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(875, 455);
			this.tbWDT.Text = "WDT";
			// 
			// tbEvent
			// 
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(875, 455);
			this.tbEvent.Text = "Commands Log";
			// 
			// tbSummary
			// 
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(875, 455);
			this.tbSummary.Text = "Summary";
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(875, 455);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(0, 0);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(872, 450);
			this.lstAbout.TabIndex = 1;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 535);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(903, 24);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(3, 493);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(84, 24);
			this.btnExit.TabIndex = 129;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(0, 2);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(595, 26);
			this.textBox1.TabIndex = 1;
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBox2.Location = new System.Drawing.Point(0, 2);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(595, 26);
			this.textBox2.TabIndex = 1;
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBox3.Location = new System.Drawing.Point(0, 2);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(595, 26);
			this.textBox3.TabIndex = 1;
			// 
			// textBox4
			// 
			this.textBox4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBox4.Location = new System.Drawing.Point(0, 2);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(595, 26);
			this.textBox4.TabIndex = 1;
			// 
			// textBox5
			// 
			this.textBox5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.textBox5.Location = new System.Drawing.Point(0, 2);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(595, 26);
			this.textBox5.TabIndex = 1;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// lbGNSS
			// 
			this.lbGNSS.Location = new System.Drawing.Point(407, 15);
			this.lbGNSS.Name = "lbGNSS";
			this.lbGNSS.Size = new System.Drawing.Size(236, 23);
			this.lbGNSS.Text = "Global Navigation Satellite System";
			// 
			// cboGNSS
			// 
			this.cboGNSS.Items.Add("GPS");
			this.cboGNSS.Items.Add("GLONASS");
			this.cboGNSS.Location = new System.Drawing.Point(649, 14);
			this.cboGNSS.Name = "cboGNSS";
			this.cboGNSS.Size = new System.Drawing.Size(154, 23);
			this.cboGNSS.TabIndex = 62;
			this.cboGNSS.SelectedIndexChanged += new System.EventHandler(this.cboGNSS_SelectedIndexChanged);
			// 
			// frmGPS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(903, 559);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.tabGPS);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGPS";
			this.Text = "GPS Module";
			this.Load += new System.EventHandler(this.frmGPS_Load);
			this.Activated += new System.EventHandler(this.frmGPS_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGPS_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmGPS_MouseMove);
			this.tabGPS.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbGPS.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tbGoogle.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles EventCenter.ProtocolChangedEvent; the constructor subscribes it only when
		/// gIO.needShow, and the remote branch contains no statements.
		/// </summary>
		private void OnProtocolChanged(int protocol)
		{
			if (gIO.isRemote) 
			{
			
			}
		}

		
		/// <summary>
		/// Enables features by firmware value, treating offline mode as full-featured, and then
		/// builds the child controls. The support flags must be set before ConfigCtrl is created
		/// because they are passed to its constructor. The Google Map tab is removed last, so the
		/// fixed indexes 0, 3 and 4 used for the configuration, DO and WDT controls still match the
		/// designer order.
		/// </summary>
		private void ConfigID()
		{			
			try
			{
				string ID = uiCtrl.ID;
				int ver = uiCtrl.Firmware;
				if(ver >=512 || gIO.isOffline)
				{
					supportDelay=true;
					supportParity = true;
					btnUpdateDate.Visible = true;
					txtDate.Visible = true;
					lbDate.Visible = true;
					// Adds the "(Need INIT*)" prefix to the GNSS label when gIO.useProtocol is
					// below 1.
					string	title = lbGNSS.Text;
					if(gIO.useProtocol < 1) lbGNSS.Text = "(Need INIT*)" + title;
					else lbGNSS.Text = title;
				}
				// The GNSS label and selector are shown only for a firmware value of at least 640,
				// or when offline.
				if(ver>=640 || gIO.isOffline)
				{
					lbGNSS.Visible = true;
					cboGNSS.Visible = true;
				}
				else
				{
					lbGNSS.Visible = false;
					cboGNSS.Visible = false;
				}


				// supportModbusEngineer and supportModuleTypeCode are not set anywhere in this
				// class, so they reach ConfigCtrl as false.
				ioConfig = new ConfigCtrl(gIO,OfflineFlag,supportParity,supportDelay,
					supportModbusEngineer,supportModuleTypeCode);
				tabGPS.TabPages[0].Controls.Add(ioConfig);
				// Bar i is 5 px wide and 2+i px high, placed at left i*7 and top 22-i, so every
				// bar ends at y=24; for example, i=0 spans 22 to 24 and i=19 spans 3 to 24. All
				// bars start hidden until ReadGPS shows one per satellite.
				for(int i=0;i<20;i++) 
				{//放置Google Map的Signal陣列(放置Signal 圖示)
					lbSignal[i] = new System.Windows.Forms.Label();
					lbSignal[i].Size = new System.Drawing.Size (5, 2+i);
					lbSignal[i].Left = i*7;
					lbSignal[i].Top = 22 - i;
					lbSignal[i].BackColor = System.Drawing.Color.Green;
					pSignal.Controls.Add(lbSignal[i]);
					lbSignal[i].Visible = false;
				}


				
				doCtl= new DOCtrl(gIO,OfflineFlag);
				tabGPS.TabPages[3].Controls.Add(doCtl);//(DO): TAB(3)
				doCtl.Width = doCtl.Width+250;//TAB_DO(Tab):Width(250)


				

				wdt = new WDTCtrl(gIO,OfflineFlag);				
				tabGPS.TabPages[4].Controls.Add(wdt);


				// If no page is named tbGoogle, pageIndex ends equal to the page count, RemoveAt
				// throws, and the catch reports it.
				int pageIndex = 0;
				foreach(TabPage tp in tabGPS.TabPages)
				{
					if(tp.Name =="tbGoogle") break;
					pageIndex++;
				}
				tabGPS.TabPages.RemoveAt(pageIndex);
				// The RS-485 mode option is offered only for hardware version 624 or later, or
				// when gIO.hasGPS485 is set.
				if(gIO.module.hVersion >= 624 || gIO.hasGPS485) rdo485.Visible = true;
				else rdo485.Visible = false;
				if(gIO.module.autoConfig && !gIO.isOffline) 
				{
					btnSetting.Enabled= false;
				}

			}
			catch(Exception e)
			{
				EventCenter.Raise (e.Message,"ConfigID failed ");
			}

		}

		/// <summary>
		/// Runs before the first Activated event, so runFlag is still false and the RunMonitor call
		/// here only marks the update as finished. Load removes the About tab and places the
		/// settings button. It sizes the form from the Exit button, sets the title, and loads the
		/// module's settings through UIRefresh.
		/// </summary>
		private void frmGPS_Load(object sender, System.EventArgs e)
		{
			tabGPS.Controls.Remove(tbAbout);
				
			Document.TLog ("Search", "006");
			try
			{
				//Control Setting button-Editable 
				if(!gIO.module.ru87K) 
				{
					if(gIO.isRemote)
					{
						// place setting button and iniCtrl to remote mode
						tbConfiguration.Controls.Remove(btnSetting);					
						// In remote mode the settings button moves out of the tab to the bottom
						// row next to Exit, and an iniComment control is placed to its right.
						this.Controls.Add(btnSetting);
						btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10,btnExit.Top);
						btnSetting.Text = "Write Configurations to I/O Module";
		
						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10,btnSetting.Top);
						iniCtrl.Height = btnSetting.Height + 2;
						iniCtrl.AdjustUI(btnSetting);
					}
					else btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width-30,tbConfiguration.Bottom-btnSetting.Height-30);
				}
				else btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width-30,tbConfiguration.Bottom-btnSetting.Height-30);
							
				
				if(gIO.module.autoConfig && !gIO.isOffline) 
				{
					btnSetting.Enabled= false;
				}
				

				btnSetting.Height = btnExit.Height;
				//layer
				this.Height = btnExit.Top + btnExit.Height + statusBar.Height+35;
				this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;
			
				Document.TLog ("Search", "007");
				activated = false;

				if(gIO.isRemote) 
				{
					// Firmware appears as four hex digits; for example, 640 is shown as "0280".
					this.Text =  uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
				}
				else
				{
					if(gIO.isOffline && !gIO.isRemote)this.Text =uiCtrl.ID + " [Offline Configuration]" ;
					else this.Text =  uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "]" ;
				}
				Document.TLog ("Search", "008");
				uiCtrl.GetUIText();
				// UI language text is saved only once per gIO, guarded by LangSaved.
				if(!gIO.LangSaved)
				{
					gIO.LangSaved = true;
					Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
				}
				uiCtrl.LoadUIText();
				Document.TLog ("Search", "009");
				//UI refresh..
				UIRefresh();			
				System.Threading.Thread.Sleep(100);//Incase cpu off hostwatchdog	
				tabGPS.SelectedIndex = 0;
				T=  Utility.Ticks();
				Document.TLog ("Search", "010");
				RunMonitor();
				if(gIO.doModel)
				{
					// tmrRefresh takes over periodic polling only in doModel; it starts at 2000 ms
					// and then adapts in tmrRefresh_Tick.
					tmrRefresh.Enabled = true;
					tmrRefresh.Interval = 2000;
				}
				summary.UpdateSummarize();				
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"Exception at FormLoad");
			}
		}

		/// <summary>
		/// Shows a message box only while activated is true; exceptionSource is the box text and
		/// msg its caption.
		/// </summary>
		public void OnExceptionMessage(string exceptionSource,string msg)
		{
			if(activated) 
			{				
				MessageBox.Show(exceptionSource,msg);	//"Error: Connection Failed"
			}
		}
		/// <summary>
		/// Dispatches module events by grade, but only after the first activation. Grades 0 and 4
		/// log the message, except for three range and timeout titles, and then update the status
		/// bar. Grade 0 also refreshes the summary. Grade 2 stops polling and closes the form.
		/// Grade 6 and unknown grades are ignored.
		/// </summary>
		public void OnConfigEvent(int grade,string title,string message)
		{
			if(frmActivated)
			{
				switch(grade)
				{
					case 0://Normal message
					case 4://Refresh
						if((title.IndexOf("Analog Input Under Range")>=0)||
							(title.IndexOf("Analog Input Exceed Range")>=0)||
							(title.IndexOf("Host WDT Timeout")>=0))
						{
						}
						else
						{										
							
							evLog.OnMessage(title,message);						
						}
						if(grade == 0) summary.UpdateSummarize();

						statusBar.Text = title +"==>" + message;
						System.Windows.Forms.Application.DoEvents();
						break;
					case 1://Normal message ,show window
						MessageBox.Show(message,title);
						evLog.OnMessage(title,message);
						break;
					case 2:	//Connect OK , show window and close form
						evLog.OnMessage(title,message);
						MessageBox.Show(Var.msg_CommunicationConfigInfo,message);							
						runFlag =false;
						this.Close();
						break;
					case 3://DCON Settings Error , Can not connect
						evLog.OnMessage(title,message);
						MessageBox.Show(Var.msg_CommunicationConfigError,message);							
						break;
					case 5:	//Modbus Settings Info
						MessageBox.Show(Var.msg_ModbusConfigInfo,title);							
						evLog.OnMessage(title,message);
						break;
					case 7:	//Dectect Init* Mode
						MessageBox.Show(Var.msg_DetectInitInfo,title);							
						evLog.OnMessage(title,message);
						break;
					case 8:	//Dectect Protocol Mode
						MessageBox.Show(Var.msg_DetectHardwareConfig,title);							
						evLog.OnMessage(title,message);
						break;
					case 20:	//Normal message ,show window,Use For AO,AI over and under range
						MessageBox.Show(message,title);
						evLog.OnMessage(title,message);
						break;
						
					case 6:
					default:
						break;
				}
			}
		}


		#region Function
		/// <summary>
		/// Fills the About list with assembly names and versions; ioConfig, wdt and doCtl must
		/// already exist, and iniCtrl must exist in remote mode, since only Load's remote branch
		/// creates it.
		/// </summary>
		private void LoadVer()
		{			
			lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
			lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
			lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
			lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
			lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
			lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
			lstAbout.Items.Add(doCtl.assemName + ".dll Version :" + doCtl.assemVer);
			if(gIO.isRemote) lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName );
		}
		/// <summary>
		/// Clears both flags before Close so that Closing and any later poll see that the form is
		/// stopping.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag =false;
			activated = false;
			this.Close();						
		}

		/// <summary>
		/// When offline, no command is sent; cnt is left unchanged and 0 is returned.
		/// </summary>
		private short ReadCnt(ref uint cnt,short chIndex)
		{
			short dioState=0;
			CmdDebug cmd = new CmdDebug("ReadDICnt_" + chIndex.ToString());
			if(!OfflineFlag)
			{
				dioState = DIOProtocol.ReadDICnt(gIO,ref cmd,(int)chIndex,ref cnt); 
			}
			return dioState;

		}
		/// <summary>
		/// Setting Var.waitFlag pauses tmrRefresh polling while the command runs. The clear command
		/// is sent only if Var.waitReady() succeeds and the form is online, and the flag is cleared
		/// on every path.
		/// </summary>
		private short ClearDICnt(short chIndex)
		{
			short dioState = 0;
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				CmdDebug cmd = new CmdDebug("ClearDICnt_" + chIndex.ToString());
				if(!OfflineFlag)
				{
					dioState= DIOProtocol.ClearDICnt(gIO,ref cmd,(int)chIndex); 
				}
			}
			Var.waitFlag = false;
			return dioState;
		}

		/// <summary>
		/// Blocking loop that repeats the WDT, GPS and DO steps while runFlag is true, pumping
		/// messages with DoEvents. An exception only writes the failing step to the status bar, and
		/// the loop continues.
		/// </summary>
		private void RunModel()
		{
			int step = 0;

			while(runFlag)
			{
				try
				{
					step = 0;
					wdt.UpdateWDT();
					step = 1;
					ReadGPS();
					step = 2;
					doCtl.UpdateDO();

					gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
					gIO.updateFinished = true;
					//Sleep at last for condition D			
					System.Threading.Thread.Sleep(5);//Incase cpu off hostwatchdog	

					Application.DoEvents();
										
				}
				catch(Exception e)
				{					
					statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
				}
			}				
		}
		/// <summary>
		/// One polling pass, run only while runFlag is true. gIO.updateFinished is false during the
		/// pass and is set back to true on every exit path, including exceptions; Closing depends
		/// on this flag. The return value is the elapsed time in gIO.GetTicks units.
		/// </summary>
		public  uint RunMonitor()
		{
			
			int step = 0;

			try
			{				
				if (runFlag)  //if no closing
				{
					startLoopTime = gIO.GetTicks();		//To calculate to loop time
					gIO.updateFinished = false;
				
					step = 0;
					wdt.UpdateWDT();
					// A 2 ms pause between the WDT update and the GPS read.
					System.Threading.Thread.Sleep(2);//Incase cpu off hostwatchdog	
					step = 1;
					ReadGPS();
					step = 2;
					doCtl.UpdateDO();
					//--------------------------------				
					gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
					gIO.updateFinished = true;
										
					

				}
				else 
				{	
					gIO.updateFinished = true;

				}
				
			}
			catch(Exception e)
			{					
				statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + e.Message;
				gIO.updateFinished = true;
			}
			gIO.hasFinishFirstUpdate = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}
		

		/// <summary>
		/// Does nothing when offline. Get_GPS_Data returns the hemisphere letters in Latitude and
		/// Longitude and the raw numbers in fltd and flng. South and west become negative decimal
		/// degrees in the map fields. A Fix outside 0 to 6, or one that is not numeric, throws, and
		/// RunMonitor reports it as step 1.
		/// </summary>
		private void ReadGPS()
		{			
			#region Variables
			string UTC=string.Empty;
			string Latitude = string.Empty;			
			string Longitude = string.Empty;
			string Fix = string.Empty;
			string url =  string.Empty;
			short Stat=0;
			string Date = string.Empty;
			short dioState =0;
			#endregion
			#region Local var
			CmdDebug cmd = new CmdDebug("ReadGPS");//Record Command

			string[] PostionFix =new string[7]{"No fix invalid",
												  "GPS SPS Mode ,fix valid",
	                                              "Differential GPS,SPS Mode, fix valid",
												  "Not defined",
												  "Not defined",
												  "Not defined",
											      "Estimated(DR) fix"};
			#endregion
			
			if (!OfflineFlag)//Not Offline
			{
				
				cmd = new CmdDebug("ReadGPS");//Record Command
				dioState = Protocol.Get_GPS_Data(gIO,ref cmd,ref UTC,ref Latitude,ref fltd,ref Longitude,ref flng,ref Fix,ref Stat); 
				if(!(dioState != 0))
				{					
					txtUTC.Text = UTC;
					txtLatitude.Text = "[" + Latitude + "]" + fltd;
					txtLongitude.Text = "[" + Longitude + "]" + flng;	
					if(Latitude == "N")
					{
						txtGLatitude.Text = convStr(fltd);
					}
					else txtGLatitude.Text = "-" + convStr(fltd);
					if(Longitude == "E") txtGLongitude.Text =	convStr(flng);
					else txtGLongitude.Text =	"-" + convStr(flng);

					url = "http://maps.google.com/maps?f=q&hl=zh-TW&geocode=&time=&date=&ttype=&q=" + txtGLatitude.Text + "%2C" + txtGLongitude.Text;
					txtPosition.Text = PostionFix[Convert.ToInt16(Fix)];
					
					// One bar per satellite; for example, Stat=5 shows bars 0 to 4 and hides the
					// rest.
					for(int i=0;i<20;i++) //Google Map的Signal陣列(放置Signal 圖示)
					{
						if (i < Stat) lbSignal[i].Visible = true;
						else lbSignal[i].Visible = false; 

					}
					txtSettiles.Text = Stat.ToString();

					//Google Map

					icpUrl = url	;
					
					if(Utility.Ticks() - T >= 20000) 
					{
						T= Utility.Ticks();
					}
					
				}

				// The date is read whenever the firmware value is at least 512, whether or not the
				// position read succeeded.
				if(uiCtrl.Firmware >=512 )//only > V512 have DATE
				{

					cmd = new CmdDebug("ReadGPS_Date");//Record Command
					dioState = Protocol.Get_GPS_Date(gIO,ref cmd,ref Date); 
					if(!(dioState != 0))
					{
						txtDate.Text = Date;
					}
				}
			}
		}

		private void LoadGPSMode()
		{
			short dioState = -1;
			short mode = 0;

			CmdDebug cmd = new CmdDebug("");//Record Command
			dioState = Protocol.Get_GPS_Mode(gIO,ref cmd,ref mode); 
			// The mode is applied only when the read succeeds. 0 checks rdoComm, 2 checks rdo485
			// and any other value checks rdoGPS.
			if(dioState != 0) return;
			// Setting Checked raises CheckedChanged, so GPSMode rewrites lstInfo for the loaded
			// mode.
			if(mode == 0) rdoComm.Checked =true;
			else if(mode == 2) rdo485.Checked = true;
			else  rdoGPS.Checked=true;

		}


		#endregion

		/// <summary>
		/// Converts NMEA ddmm.mmmm text to decimal degrees, taking the two digits before the
		/// separator ('.' or ',') as the start of the minutes. For example, "2451.5" splits into
		/// "24" and "51.5", which gives 24 + 51.5/60 = 24.858. Likewise "12030.0" splits into "120"
		/// and "30.0", which gives 120.5. Both parts are parsed with Utility.Str2Float.
		/// </summary>
		private string convStr(string gps)
		{
			float degrees;
			int intPt=0;
			int i=0;
			string value = string.Empty;
			string cutStr = string.Empty;
			string tempStr = string.Empty;
			float tempFloat =0;
			for(	i=0;i<gps.Length;i++)
			{
				if((gps.Substring(i,1)=="."  ||gps.Substring(i,1)==",") )
				{
					intPt=i+1;
					break;
				}
			}
			value = gps.Substring(0,intPt-3);
			tempStr = gps.Substring(value.Length);

			tempFloat = Utility.Str2Float(tempStr)/60;
			degrees = Utility.Str2Float(value) + tempFloat;

			return (degrees.ToString());
		}

		/// <summary>
		/// Reads the module configuration, then the transmission mode, then the GNSS type when the
		/// hardware version is at least 640 or the form is offline. GetGNSS sets activated to true
		/// as a side effect, even before the first Activated event.
		/// </summary>
		public void UIRefresh()
		{

			if(gIO.isRemote) 
			{
				this.Text =  uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
			}

			ioConfig.GetConfig(ref gIO,ref useTT,ref useFF);
			LoadGPSMode();
			if(gIO.module.hVersion >= 640 || gIO.isOffline) GetGNSS();
			summary.UpdateSummarize();

		}


		/// <summary>
		/// Only for gIO.useProtocol below 1. Writes an ini file named from Utility.ToIOParameter
		/// into Document.searchResultPath. The file holds a [SYSTEM] header, the comment lines, a
		/// hex TOTAL count (26 commands give TOTAL=1A), and one title=command line per entry.
		/// offlineTitleList must hold at least as many entries as offlineCmdList.
		/// </summary>
		public void SaveOffCmd()
		{
			if(gIO.useProtocol<1)    //Only support DCON
			{				
				string SearchPath = Document.searchResultPath;
				string Filename = Utility.ToIOParameter(gIO) + ".ini";				
				Log dl = new Log(SearchPath,Filename);				
				dl.OpenOverwrite("[SYSTEM]");
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				list.Add("[COMMENTS]");
				foreach(string value in OffLineIO.INIComment) list.Add(value);
				list.Add("TOTAL=" + String.Format("{0:X}",gIO.offlineCmdList.Count));
				int i=0;
				foreach(string value in gIO.offlineCmdList)
				{
					//不支援“等號	效驗碼”
					list.Add(String.Format("{0}={1}",gIO.offlineTitleList[i],value));
					i++;
				}
				dl.Overwrite(list);
			}

		}

		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}

		
		/// <summary>
		/// In remote mode the settings go to iniCtrl.ToRemote; otherwise ioConfig writes them to
		/// the module. A nonzero error code stops polling and closes the form. Var.waitFlag is
		/// cleared at the end on every path.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				try
				{
				byte active = 0x40;//D0 = 0x40  ,i_87061,
				
				short errorCode =0;
				if(gIO.isRemote) iniCtrl.ToRemote();
				else
				{
					errorCode = ioConfig.UpdateModuleConfig(ref gIO,active);
					if(errorCode !=0)
					{
						Var.waitFlag = false;
						runFlag = false;
						this.Close();						
					}
				}
				}
				catch(Exception ex)
				{
					Var.waitFlag = false;
					EventCenter.Raise(ex.Message,"Show type code error");
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Sends the update-date command through Protocol.UpdateGPSDate on the shared connection.
		/// </summary>
		private void btnUpdateDate_Click(object sender, System.EventArgs e)
		{
			short state = 0;
			CmdDebug cmd = new CmdDebug("Update GPS Date");
			state =Protocol.UpdateGPSDate(gIO,ref cmd);
		}

		private void Navigate(string address)
		{
		}

		private void txtURL_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void txtURL_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// Runs only while activated is true, so the programmatic selection in GetGNSS does not
		/// write back to the device. The index follows the item order, 0 for GPS and 1 for GLONASS.
		/// GetGNSS then re-reads the device, so the combo shows the stored value even when the
		/// write failed.
		/// </summary>
		private void cboGNSS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(activated)
			{
				Var.waitFlag = true;
				if(Var.waitReady())
				{
					short GPSType=(short)cboGNSS.SelectedIndex;
					short dioState = 0;

					CmdDebug cmd = new CmdDebug("");//Record Command
					dioState = Protocol.Set_GPS_System(gIO,ref cmd,GPSType); 
					if(!(dioState != 0))
					{
						string msg = "Global Navigation Satellite System has changed to Protocol Mode" + "\n\n";
						msg += "Please change the INIT* switch to 'Normal' side and reset the power";
						MessageBox.Show(msg, "Change Global Navigation Satellite System OK");
					}
					GetGNSS();
				}
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// If the read fails, the combo keeps its current selection; activated ends as true either
		/// way.
		/// </summary>
		private void GetGNSS()
		{
			activated= false;
			short dioState =0;
			short GPSType=0;
			CmdDebug cmd = new CmdDebug("");//Record Command
			dioState = Protocol.Get_GPS_System(gIO,ref cmd,ref GPSType); 
			if(!(dioState != 0))
			{
				cboGNSS.SelectedIndex = (int)GPSType;
			}
			activated = true;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Navigate(txtURL.Text);
		}
		
		/// <summary>
		/// Set to the current second when the form is first activated.
		/// </summary>
		private static int ticks = 0;
		/// <summary>
		/// Started by Closing when a poll was still running, and it finishes shutdown on the first
		/// tick that finds gIO.updateFinished true. It saves the Modbus pool when gIO.useProtocol
		/// is 1 or more, and the DCON pool otherwise, but only when Utility.Debug is set. It then
		/// sets canShutdown and stops itself.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			waitTicks++;
			if(gIO.updateFinished)
			{	
				gIO.quit = true;
				runFlag=false;
				//DCON model save
				if(Utility.Debug )
				{
					if(gIO.useProtocol >= 1)
					{
						if(gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true,false);							
						}
						else
						{
							gIO.SaveModbusPool(true,false);
						}
					}

					if( gIO.useProtocol < 1 )
					{
						gIO.SaveDCONPool(true,false);
					}
				}				
				activated= false;
				updateFinished = true;
				canShutdown = true;
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Stops polling and waits 100 ms so a running pass can finish. If gIO.updateFinished is
		/// true, shutdown completes here: it saves in debug mode and unsubscribes the EventCenter
		/// handlers. Removing a newly created delegate works because delegates compare equal by
		/// target and method. Otherwise timer1 is started to finish the shutdown later.
		/// </summary>
		private void frmGPS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag =false;
			gIO.hasFinishFirstUpdate = false;
			System.Threading.Thread.Sleep(100);//Incase cpu off hostwatchdog	
			waitTicks++;
			if(gIO.updateFinished)
			{	
				gIO.quit = true;
				runFlag=false;
				//DCON model save
				if(Utility.Debug )
				{
					if(gIO.useProtocol >= 1)
					{
						if(gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true,false);							
						}
						else
						{
							gIO.SaveModbusPool(true,false);							
						}
					}					

					if( gIO.useProtocol <1)
					{
						gIO.SaveDCONPool(true,false);
					}
				}


				if(gIO.updateFinished)
				{
					activated= false;
					updateFinished = true;
					canShutdown = true;
					EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
				
					if(gIO.doModel) 
					{
						EventCenter.doConfigEvent-=new EventCenter.ConfigEventHandler(OnConfigEvent);
						EventCenter.ExceptionEvent-=new EventCenter.ExceptionHandler(OnExceptionMessage);
					
					}

				}
			}
			else
				timer1.Enabled = true;
		}

		/// <summary>
		/// Restores and focuses the form. gotFocus becomes true on the fifth call, after any mouse
		/// movement over the form, or when Var.ui_activated is set, which this method resets. For
		/// example, four calls with no mouse movement leave gotFocus false.
		/// </summary>
		public void UI_Activated()
		{
			if(this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();		
			this.Focus();
			updateCount++;
			if(updateCount >= 5 || keyPressed || Var.ui_activated) 
			{
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		/// <summary>
		/// Only the first activation counts. It notifies EventCenter, sets the flags that let
		/// events and polling run, and performs the first real polling pass.
		/// </summary>
		private void frmGPS_Activated(object sender, System.EventArgs e)
		{
			if(!frmActivated)
			{
				EventCenter.OnActivateUIEvent(gIO);
				frmActivated = true;
				activated = true;
				runFlag = true;

				
				RunMonitor();
			
				ticks =  System.DateTime.Now.Second;
			}
		}

		/// <summary>
		/// Rewrites lstInfo for the checked mode, replacing the designer help text. Checked buttons
		/// are tested in the order Protocol, RS-232, RS-485, and if none is checked mode stays 0.
		/// The handler may run twice for one change of rdo485 because of Click, but it clears the
		/// list first.
		/// </summary>
		private void GPSMode(object sender, System.EventArgs e)
		{
			short mode = 0;
			
			lstInfo.Items.Clear();
			if(rdoComm.Checked) mode =0;
			else if(rdoGPS.Checked) mode =1;
			else if(rdo485.Checked) mode =2;

			if(mode == 0) 
			{
				lstInfo.Items.Add("Transmission Mode has changed to Protocol Mode");
			}
			else if(mode == 1) 
			{
				lstInfo.Items.Add("Transmission Mode has changed to GPS Mode ( RS-232 Port)");
				lstInfo.Items.Add("GPS data will trnsmit from RS-232 Port");
			}
			else if(mode == 2) 
			{
				lstInfo.Items.Add("Transmission Mode has changed to GPS Mode ( RS-232 and RS-485 Port)");
				lstInfo.Items.Add("GPS data will trnsmit from RS-232 and RS-485 Port");
				lstInfo.Items.Add("Only one GPS-721 series module can be installed on an RS-485 network.");
				lstInfo.Items.Add("Under RS-485 communication, only one module be allowed to transmit data at a time.");
			}
		}

		/// <summary>
		/// Writes the selected mode to the module while Var.waitFlag blocks polling. When online,
		/// success shows a message for the mode and then reads the mode back. When offline, success
		/// only reads it back. Failure asks the user to set the INIT* switch and try again. The
		/// flag is cleared at the end on every path.
		/// </summary>
		private void btnSetMode_Click(object sender, System.EventArgs e)
		{
			short state = -1;
			short mode = 0;
			CmdDebug cmd = new CmdDebug("");
			string msg = string.Empty;
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				if(rdoComm.Checked) mode =0;
				else if(rdoGPS.Checked) mode =1;
				else if(rdo485.Checked) mode = 2;
				state =Protocol.Set_GPS_Mode(gIO,ref cmd,mode); 
				if(!(state != 0))
				{

					if(!OfflineFlag)
					{
						if(mode == 0) 
						{							
							msg = "Transmission Mode has changed to Protocol Mode" + "\n\n";
							msg += "Please change the INIT* switch to 'Normal' side and reset the power";
							MessageBox.Show(msg, "Change Transmission Mode OK");
						}
						else if(mode == 1) 
						{
							msg = "Transmission Mode has changed to GPS Mode"  + "\n";
							msg += "GPS data will trnsmit from RS-232 Port " + "\n\n";
							msg += "Please change the INIT* switch to 'Normal' side and reset the power";
							MessageBox.Show(msg, "Change Transmission Mode OK");
							Var.waitFlag = false;
						}
						else if(mode == 2) 
						{
							msg = "Transmission Mode has changed to GPS Mode"  + "\n";
							msg += "GPS data will trnsmit from RS-232 Port and RS-485 Port " + 	"\n";
							msg += "Only one GPS-721 series module can be installed on an RS-485 network." + "\n";
							msg += "Under RS-485 communication, only one module be allowed to transmit data at a time." + "\n\n";
							msg += "Please change the INIT* switch to 'Normal' side and reset the power";
							MessageBox.Show(msg, "Change Transmission Mode OK");	
							Var.waitFlag = false;
						}
						LoadGPSMode();
					}
					else LoadGPSMode();
				}
				else
				{
					msg = "Failed to change the Transmission Mode" + "\n";
					msg += "Please check the INIT* switch at 'Init' side and set again" ;
					MessageBox.Show(msg, "Change Transmission Mode Failed");
				}
			}
			Var.waitFlag = false;

		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			summary.UpdateSummarize();
		}

		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{
			gIO.SaveIOSummary();
		}

		/// <summary>
		/// Any mouse movement over the form sets keyPressed, which allows UI_Activated to set
		/// gotFocus.
		/// </summary>
		private void frmGPS_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			keyPressed = true;
		}

		/// <summary>
		/// Skips the tick while a device command holds Var.waitFlag or while gIO.stopUpdate is set.
		/// Otherwise it polls once and sets the next interval to the last pass time plus 100; for
		/// example, a pass of 350 gives an interval of 450 ms.
		/// </summary>
		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			if(!Var.waitFlag)
			{
				Var.canUpdate=false;
				if(!gIO.stopUpdate) 
				{
					RunMonitor();
					Var.maxLooptime = gIO.oneLoopTime + 100;
					tmrRefresh.Interval = (int)Var.maxLooptime;
				}
			}
		}

	}
}
