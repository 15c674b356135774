/*
 * Monitors and configures an air-quality sensor module (HCHO, TVOC, humidity, temperature and dew
 * point in °C and °F) through the shared CIO object gIO and static AIProtocol calls. The
 * constructor builds the tabs. ConfigID renumbers the channels and hides or moves controls
 * according to whether uiCtrl.ID contains CL204, CL207 or CL208, and it adds the configuration,
 * WDT and logger child controls. On first activation, and afterwards on every tmrRefresh tick when
 * gIO.doModel is set, RunMonitor makes one pass over the DIP switches, analog values, DO panel,
 * alarm lamps, logger and WDT, and stores its duration in gIO. Most button handlers raise
 * Var.waitFlag, wait for Var.waitReady, send their commands and read the result back onto the
 * form. Closing checks gIO.updateFinished and leaves the rest of the shutdown to timer1 while a
 * pass is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

namespace LANNOTRA
{
   /// <summary>
   /// Three flags steer the form. frmActivated makes the first-activation start run only once, and
   /// runFlag lets monitor passes run. activated gates the exception pop-ups, the config event
   /// handler and manual DO writes; it is set to false during the DO and alarm-status reads, so a
   /// cKDO change made by a read is not sent back to the module as a command.
   /// </summary>
   public  class frmCL204 :   System.Windows.Forms.Form
   {
      private System.Windows.Forms.TabPage tbDO;
      private System.Windows.Forms.TabControl tabAI;
      private System.Windows.Forms.TabPage tbConfiguration;
      private System.Windows.Forms.Button btnSetting;
      private System.Windows.Forms.TabPage tbWDT;
      private System.Windows.Forms.TabPage tbEvent;
      private System.Windows.Forms.TabPage tbAbout;
      private System.Windows.Forms.ListBox lstAbout;
      private System.Windows.Forms.Button btnExit;
      private System.Windows.Forms.StatusBar statusBar;

      private System.Windows.Forms.RadioButton rdo_SA;
      private System.Windows.Forms.RadioButton rdo_PO;
      private System.Windows.Forms.RadioButton rdo_DO;
      private System.Windows.Forms.Button btnSafeValue;
      private System.Windows.Forms.Button btnPowerOn;
      private System.Windows.Forms.Panel panelDO;
      private System.Windows.Forms.CheckBox cKDO;
      private System.Windows.Forms.Label lbDO;
      private System.Windows.Forms.TabPage tbAlarm;
      private System.Windows.Forms.TabPage tbAI;
      
      private System.Windows.Forms.Button btnHClearHCHO;
      private System.Windows.Forms.Label lbHAlm;
      private Label lbTVOC;
      private TextBox txtAIHCHO;
      private System.Windows.Forms.Label lbHCHOppb;
      private System.Windows.Forms.ComboBox cboModeHCHO;
      private System.Windows.Forms.TextBox txtHLimitHCHO;
      private System.Windows.Forms.Button btnSetAlarm;
      private System.Windows.Forms.Label lbLowLimit;
      private System.Windows.Forms.Label lbAlarmMode;
      private System.Windows.Forms.Label lbHighLimit;
      private System.Windows.Forms.Label lbLAlm;
      private Button btnHCHO_Up_Offset;
      private Button btnHCHO_Down_Offset;
      private TextBox txtHCHOOffset;
      private Label label3;
      private CheckBox ckHHCHO;
      private TabPage tbLogger;
      private Button btnTVOC_Up_Offset;
      private Button btnTVOC_Down_Offset;
      private TextBox txtTVOCOffset;
      private Button btnHClearTVOC;
      private Label lbHCHO;
      private TextBox txtAITVOC;
      private CheckBox ckHTVOC;
      private Label lbTVOCppb;
      private ComboBox cboModeTVOC;
      private TextBox txtHLimitTVOC;
      private System.Windows.Forms.ComboBox cboBuzzer;
      private System.Windows.Forms.Label lbSec;
      private System.Windows.Forms.TextBox txtBuzzer;
      private System.Windows.Forms.Label lbAlmBuzzer;
      private System.Windows.Forms.Timer timer1;
      private TabPage tbSummary;
      private Label lbBase;
      private Panel panel2;
      private Label label8;
      private RadioButton rdo1;
      private RadioButton rdo10;
      private Panel panel1;
      private Label label4;
      private Button btnLClearHumid;
      private TextBox txtAIDewF;
      private Label label7;
      private TextBox txtAITempF;
      private Button btnHClearHumid;
      private Button btnLClearDewC;
      private Button btnLClearDewF;
      private Button btnHClearDewF;
      private Button btnHClearDewC;
      private Button btnLClearTempF;
      private Button btnHClearTempF;
      private Label label11;
      private Panel panel3;
      private Label label5;
      private RadioButton rdo01th;
      private RadioButton rdo1th;
      private Button btnHumidityUp;
      private Button btnHumidityDown;
      private TextBox txtHumidityOffset;
      private Button btnTemperatureUp;
      private Button btnTemperatureDown;
      private TextBox txtTemperatureOffset;
      private Label lbHumidity;
      private PictureBox picDT;
      private PictureBox picDTF;
      private Button btnLClearTempC;
      private PictureBox picT;
      private Label lbDew;
      private TextBox txtAIDewC;
      private PictureBox picTF;
      private TextBox txtAIHumid;
      private TextBox txtAITempC;
      private Button btnHClearTempC;
      private TextBox txtHLimitDewF;
      private TextBox txtLLimitDewF;
      private TextBox txtLLimitTempF;
      private TextBox txtHLimitTempF;
      private TextBox txtHLimitDewC;
      private TextBox txtLLimitDewC;
      private TextBox txtLLimitTempC;
      private TextBox txtHLimitTempC;
      private CheckBox ckHTemF;
      private Label label10;
      private ComboBox cboModeTempF;
      private CheckBox ckHDewF;
      private Label label9;
      private ComboBox cboModeDewF;
      private CheckBox ckHDewC;
      private CheckBox ckHTemC;
      private CheckBox ckHHum;
      private Label label13;
      private Label label14;
      private Label label15;
      private TextBox txtLLimitHumid;
      private ComboBox cboModeDewC;
      private ComboBox cboModeHumid;
      private TextBox txtHLimitHumid;
      private ComboBox cboModeTempC;
      private PictureBox lbHAlarmDewF;
      private PictureBox lbHAlarmDewC;
      private PictureBox lbHAlarmTempF;
      private PictureBox lbHAlarmTempC;
      private PictureBox lbHAlarmHumid;
      private PictureBox lbLAlarmHumid;
      private PictureBox lbLAlarmTempF;
      private PictureBox lbLAlarmDewF;
      private PictureBox lbLAlarmTempC;
      private PictureBox lbLAlarmDewC;
      private PictureBox lbHAlarmTVOC;
      private PictureBox lbHAlarmHCHO;
      private System.Windows.Forms.Timer tmrRefresh;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// A form-level copy that the shutdown paths set to true; the monitor pass itself reports
      /// through gIO.updateFinished instead.
      /// </summary>
      public  bool updateFinished = true;
      /// <summary>
      /// The tick count taken at the start of each RunMonitor pass. Both the duration stored in
      /// gIO.oneLoopTime and the method's return value are measured from it.
      /// </summary>
      double  startLoopTime = 0 ;

      /// <summary>
      /// Becomes true only after a shutdown path finds gIO.updateFinished set, that is, when no
      /// monitor pass is half done.
      /// </summary>
      public bool canShutdown = false;
      /// <summary>
      /// Set by UI_Activated once the window has been activated five times, or earlier after a
      /// mouse movement or a tab change.
      /// </summary>
      public bool gotFocus = false;
      public  CIO gIO;
      /// <summary>
      /// Filled by ioConfig.GetConfig in UIRefresh. With protocol 2 there is no ioConfig, so both
      /// keep their previous values.
      /// </summary>
      private byte useTT = 0;
      private byte useFF = 0;
      private bool hasWDT = false;
      private bool multiTypeCode = false;
      /// <summary>
      /// The low two bits of gIO.FF, recomputed by LoadConfig.
      /// </summary>
      private short useDataFormat = 0;
      private ConfigCtrl ioConfig;
      private WDTCtrl wdt;
      private iniComment iniCtrl;
      private logCtrl log;

      private wifiConfig wifiCtrl;
      private bleCtrl ble;
      private dipSwCtrl dipSW;
      public string assemName = string.Empty;
      public string assemVer = string.Empty;
      private FormUICtrl uiCtrl;

      /// <summary>
      /// Guards frmCL204_Activated so that the first-activation start-up, including the first
      /// monitor pass, happens once per form.
      /// </summary>
      private bool frmActivated = false;
      private eventLog evLog;
      private SummaryCtrl summary;

      //------------------------------------------------------------------------------
      // Function Code
      //------------------------------------------------------------------------------
      private  bool activated = false;
      /// <summary>
      /// While true, RunMonitor performs a pass. It is set on first activation and cleared by Exit,
      /// by closing, by a grade-2 config event or by a failed module configuration write.
      /// </summary>
      private bool runFlag = false;
      private bool OfflineFlag = false;
      /// <summary>
      /// These four flags are passed to ConfigCtrl; ConfigID sets supportModuleTypeCode to false
      /// before it builds that control.
      /// </summary>
      private bool supportParity = true;
      private bool supportDelay = true;
      private bool supportModbusEngineer = false;
      private bool supportModuleTypeCode = true;
      private bool editable = false;
      /// <summary>
      /// The channel numbers default to the CL204 layout, HCHO 0 through DewF 6. ConfigID renumbers
      /// them for CL207 and CL208 IDs, and every read, limit and latch command uses these fields
      /// rather than fixed numbers.
      /// </summary>
      private short ChHCHO = 0;
      private short ChTVOC = 1;
      private short ChHumid = 2;
      private short ChTempC = 3;
      private short ChTempF = 4;
      private short ChDewC = 5;
      private short ChDewF = 6;
      /// <summary>
      /// Used as the DO state by GetAlarmDIOStatus when gIO.isOffline is set, in place of a module
      /// query.
      /// </summary>
      private UInt32 OffLineDO = 0;
      /// <summary>
      /// Holds one 0/1 entry per DO channel. The power-on and safe-value handlers replace it with
      /// an array of uiCtrl.DOCh entries, and cKDO_CheckStateChanged builds its output mask from
      /// it.
      /// </summary>
      private byte[] doBit = new byte[4];
      /// <summary>
      /// The masks last written by SetPowerOnSafeValue or last read by GetPowerOnSafeConfig.
      /// </summary>
      private UInt16 powerONValue = 0;
      private UInt16 safeValue = 0;
      /// <summary>
      /// Per-channel 0/1 bits that SetPowerOnSafeValue packs into masks, with bit i for channel i;
      /// GetPowerOnSafeConfig refills them from the masks the module reports.
      /// </summary>
      public byte[] powerOnBit = new byte[4];
      public byte[] safeBit = new byte[4];
      private bool useDegreeF = false;
      /// <summary>
      /// Has ten slots, but ConfigID creates only the first four, one for each DIP switch shown.
      /// </summary>
      private Label[] lbBit = new Label[10];
      private bool hasDipSW = true;
      /// <summary>
      /// Filled by dipSW.UpdateDipSwich on each pass; entries 0 to 3 choose the text of the four
      /// lbBit labels.
      /// </summary>
      private byte[] dipArray = new byte[16];
      /// <summary>
      /// Hardware settings decoded from the DIP switches by dipSW.UpdateDipSwich. hardwareConfig is
      /// passed on to ioConfig so that its UI follows the switch.
      /// </summary>
      private int hardwareAddress = 0;
      private bool hardwareConfig = false;
      private int hardwareFormat = 0;
      private int hardwareTypeCode = 0;
      private bool enableSoftwareConfig = false;
      private bool preSoftwareFlag = false;
      /// <summary>
      /// Counts calls to UI_Activated; the fifth call sets gotFocus even if there has been no user
      /// input.
      /// </summary>
      private int updateCount = 0;
      /// <summary>
      /// Set by any mouse movement over the form and checked by UI_Activated.
      /// </summary>
      private bool keyPressed = false;
      /// <summary>
      /// Static, so every instance shares the count; timer1_Tick and each close attempt increment
      /// it.
      /// </summary>
      private static int waitTicks = 0;

      /// <summary>
      /// The order matters here. InitializeComponent must run before ConfigID and the tab controls,
      /// because they size and place themselves from designer controls such as lbBase, tbEvent and
      /// tbSummary.
      /// </summary>
      public frmCL204( CIO io, bool ifOffline )
      {
         InitializeComponent();
         Assembly asmbly = Assembly.GetExecutingAssembly();
         AssemblyName aa = asmbly.GetName();
         this.assemName = aa.Name;
         this.assemVer = aa.Version.ToString();
         this.gIO = io;
         // gIO.isOffline is set before FormUICtrl is created from gIO.
         gIO.isOffline = ifOffline;
         uiCtrl = new FormUICtrl(this.gIO, this);
         canShutdown = false;
         // Protocol changes are followed only when io.needShow is set; closing removes this
         // subscription in either case.
         if (io.needShow)
         {
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
         }

         this.activated = false;
         // The config and exception events are wired only for doModel, and frmCL204_Closing
         // removes them under the same condition.
         if (gIO.doModel)
         {
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
         }
         // An exception while building the tabs is passed to EventCenter instead of failing
         // construction. The form can then still open, holding whichever tab controls were created
         // before the exception.
         try
         {
            OfflineFlag = ifOffline;
            // ConfigID runs first so that the channel numbers and the child tab controls exist
            // before the log and summary controls are added.
            ConfigID();
            this.evLog = new eventLog(gIO, this.tbEvent.Width, this.tbEvent.Height);
            this.tbEvent.Controls.Add(evLog);
            //-----------------------------------------------------------------------------
            this.summary = new SummaryCtrl(this.gIO, this.tbSummary.Width, this.tbSummary.Height);
            this.tbSummary.Controls.Add(summary);
         }
         catch (Exception excp)
         {
            EventCenter.Raise(excp.Message,"Init UI failed ");
         }
      }
      
      private void OnProtocolChanged( int protocol )
      {
	      if ( gIO.isRemote ) {
	      }
      }
       
      /// <summary>
      /// Builds the contents of the Configuration, WDT and Logger tabs and adapts the AI and Alarm
      /// tabs to the module variant in uiCtrl.ID. Matching is by substring. An ID containing CL204
      /// takes the first branch even if it also contains CL207, and an ID matching none of the
      /// three keeps the CL204 defaults with all controls visible.
      /// </summary>
      private void ConfigID()
      {
          lbBase.Text = "Base = 128";
          
          // The base address is fixed at 128, both on the label and in gIO.hardwareBaseAA.
          gIO.hardwareBaseAA = 128;
          //---------for create DIP UI tab------------
          dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true );
          tbConfiguration.Controls.Add(dipSW);
          
          // Right-aligns the DIP switch control inside the Configuration tab.
          dipSW.Left = tbConfiguration.Width - dipSW.Width;
          
          //---------for create info. tab------------
          for ( int i = 0 ; i < 4; i ++ ){
              // Each label takes lbBase's size and left edge and the vertical position dipSW
              // reports for switch i, so the text lines up beside its switch; the monitor pass
              // fills in the text.
              lbBit[i] = new Label();
              lbBit[i].Size = lbBase.Size;
              tbConfiguration.Controls.Add( lbBit[i] );
              lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
          }
          
          if (uiCtrl.ID.IndexOf("CL204") >= 0)
          {
              // The CL204 layout uses all seven channels, in the same order as the ckHAlarm arrays
              // in the alarm methods.
              this.ChHCHO = 0;
              this.ChTVOC = 1;
              this.ChHumid = 2;
              this.ChTempC = 3;
              this.ChTempF = 4;
              this.ChDewC = 5;
              this.ChDewF = 6;
          }
          else if (uiCtrl.ID.IndexOf("CL207") >= 0)
          {//--------CL207-------
              //--modify AI in/output----
              this.ChHCHO = 0;
              this.ChHumid = 1;
              this.ChTempC = 2;
              this.ChTempF = 3;
              this.ChDewC = 4;
              this.ChDewF = 5;
              //--modify View----
              lbTVOC.Visible = false;
              txtAITVOC.Visible = false;
              this.btnTVOC_Down_Offset.Visible = false;
              this.btnTVOC_Up_Offset.Visible = false;
              this.txtTVOCOffset.Visible = false;
              //--modify Alarm----
              this.lbHAlarmTVOC.Visible = false;
              this.btnHClearTVOC.Visible = false;
              this.lbTVOCppb.Visible = false;
              this.cboModeTVOC.Visible = false;
              this.txtHLimitTVOC.Visible = false;
              this.ckHTVOC.Visible = false;
          }
          else if (uiCtrl.ID.IndexOf("CL208") >= 0)
          {//--------CL208-------
              //--modify AI in/output----
              this.ChTVOC = 0 ;
              this.ChHumid = 1;
              this.ChTempC = 2;
              this.ChTempF = 3;
              this.ChDewC = 4;
              this.ChDewF = 5;

              //--modify View----
              lbTVOC.Location = lbHCHO.Location;
              lbHCHO.Visible = false;

              txtAITVOC.Location = txtAIHCHO.Location;
              txtAIHCHO.Visible = false;

              this.btnTVOC_Down_Offset.Location = btnHCHO_Down_Offset.Location;
              this.btnHCHO_Down_Offset.Visible = false;

              this.btnTVOC_Up_Offset.Location = btnHCHO_Up_Offset.Location;
              this.btnHCHO_Up_Offset.Visible = false;

              this.txtTVOCOffset.Location = txtHCHOOffset.Location;
              this.txtHCHOOffset.Visible = false;
              //--modify Alarm----
              this.lbHAlarmTVOC.Location = lbHAlarmHCHO.Location;
              this.lbHAlarmHCHO.Visible = false;

              this.btnHClearTVOC.Location = btnHClearHCHO.Location;
              this.btnHClearHCHO.Visible = false;

              this.lbTVOCppb.Location = lbHCHOppb.Location;
              this.lbHCHOppb.Visible = false;

              this.cboModeTVOC.Location = cboModeHCHO.Location;
              this.cboModeHCHO.Visible = false;

              this.txtHLimitTVOC.Location = txtHLimitHCHO.Location;
              this.txtHLimitHCHO.Visible = false;

              this.ckHTVOC.Location = ckHHCHO.Location;
              this.ckHHCHO.Visible = false;
          }
          
          //--------Config Tab-------
          this.supportModuleTypeCode = false;
          // Protocol 2 gets no ConfigCtrl. A WF ID gets a Wi-Fi page, and a BLE ID gets a BLE page
          // without the Set button. Any other ID loses the Configuration tab, which is TabPages[0]
          // in designer order, together with its DIP switch control and labels.
          if(gIO.useProtocol == 2)
          {
              if(uiCtrl.ID.IndexOf("WF") >= 0)
              {
                  wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                  this.tabAI.TabPages[0].Controls.Add(wifiCtrl);
                  // Reads the current Wi-Fi settings into the page right after it is added.
                  wifiCtrl.LoadConfig();
              }else if(uiCtrl.ID.IndexOf("BLE") >= 0)
              {
                  ble = new bleCtrl(gIO, OfflineFlag);
                  this.tabAI.TabPages[0].Controls.Add(ble);
                  btnSetting.Visible = false;
              }
              else
                  this.tabAI.TabPages.RemoveAt(0);
          }
          else
          {
              // Every other protocol uses ConfigCtrl, so ioConfig is non-null whenever useProtocol
              // is not 2; RunMonitor, btnSetting_Click and UIRefresh depend on that.
              ioConfig = new ConfigCtrl( gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode); 
              this.tabAI.TabPages[0].Controls.Add(ioConfig);
          }
          //--------WDT Tab-------
          wdt = new WDTCtrl(gIO, OfflineFlag);
          // The WDT page is found by name rather than by a fixed index, because the Configuration
          // tab may have been removed above, which shifts every later page down by one. If tbWDT
          // were absent, the search would stop at the page count and the indexing below would
          // throw.
          int pageIndex = 0;
          foreach (TabPage ctrlTab in this.tabAI.TabPages)
          {
              if (ctrlTab.Name == "tbWDT")
                  break;
              pageIndex++;
          }
          this.tabAI.TabPages[pageIndex].Controls.Add(wdt);
          wdt.Top = 0;
          
          //--------Logger Tab-------
          log = new logCtrl(gIO, OfflineFlag);
          // The logger control is added to tbLogger by reference, so removing a tab does not
          // affect it.
          this.tbLogger.Controls.Add(log);
      }

      /// <summary>
      /// A continuous form of the monitor pass. It repeats the same DIP, AI, alarm, DO, logger and
      /// WDT steps until runFlag is cleared and pumps window messages between passes, but it
      /// records no loop time and does not touch gIO.updateFinished.
      /// </summary>
      private void RunModel()
      {
          // step records the stage reached, so an exception message in the status bar shows where
          // the pass stopped. Values 0 and 1 are used both for the DIP stage and for the alarm
          // stage, so they can point to either.
          int step = 0;

          // DIP0 holds the label text for a switch read as 1 and DIP1 the text for 0; entry i
          // belongs to switch i.
          string[] DIP0 = { "DCON", "Software Configuration", "AA = Base + 16", "INIT True" };//dip=1
          string[] DIP1 = { "Modbus RTU", "Hardware Configuration", "AA = Base", "INIT False" };//dip=0

          bool ignoreWDT = false;

          while (runFlag)
          {
              try
              {
                  //---------Dip-Sw-------------------------
                  if (gIO.useProtocol != 2)
                  {
                      // The DIP stage needs ioConfig, which exists only when the protocol is not
                      // 2.
                      step = 0;
                      // Fills dipArray and the hardware address, configuration, format and type
                      // code from the switches. ioConfig is updated only after this call, so it
                      // reflects the switch state just read.
                      this.dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ignoreWDT);
                      
                      step = 1;
                      ioConfig.UpdateHardwareConfigUI(hardwareConfig);//Update UI after dipSW Check
                      
                      step = 101;
                      
                      // For example, dipArray[3] = 1 shows INIT True and 0 shows INIT False;
                      // switches 2, 1 and 0 follow the same rule with their own texts.
                      if (dipArray[3] == 1)
                          lbBit[3].Text = DIP0[3];
                      else
                          lbBit[3].Text = DIP1[3];
                      if (dipArray[2] == 1)
                          lbBit[2].Text = DIP0[2];
                      else
                          lbBit[2].Text = DIP1[2];
                      if (dipArray[1] == 1)
                          lbBit[1].Text = DIP0[1];
                      else
                          lbBit[1].Text = DIP1[1];
                      if (dipArray[0] == 1)
                          lbBit[0].Text = DIP0[0];
                      else
                          lbBit[0].Text = DIP1[0];

                  }

                  ReadAI();
                  step = 0;
                  // UpdateAlarmDO refreshes the DO panel according to the selected radio button,
                  // and getDOAlarmON then repaints the high and low alarm lamps.
                  UpdateAlarmDO();
                  getDOAlarmON();
                  step = 1;
                  System.Threading.Thread.Sleep(2);

                  log.UpdateLogStatus();
                  step = 2;
                  step = 3;
                  wdt.UpdateWDT();
                  step = 4;
                  System.Threading.Thread.Sleep(5);
                  // DoEvents processes the window messages queued on the calling thread, so clicks
                  // and repaints are handled between passes of this loop.
                  System.Windows.Forms.Application.DoEvents();
              }
              catch (Exception excp)
              {
                  // A failing step is reported in the status bar, and the loop goes on with the
                  // next pass.
                  this.statusBar.Text = "RunMonitor Exception at step  " + step + "  " + excp.Message;
                  System.Threading.Thread.Sleep(5);
                  System.Windows.Forms.Application.DoEvents();
              }
          }
      }

      
      /// <summary>
      /// Runs one monitor pass and returns the ticks it took. It is called on first activation and
      /// from tmrRefresh_Tick. gIO.updateFinished is false only while a pass is running, and the
      /// closing logic checks that flag.
      /// </summary>
      public UInt32  RunMonitor()
      {
         int step=0;

         string[]  DIP0 = new string[]{"DCON","Software Configuration","AA = Base + 16","INIT True" };
         string[]  DIP1 = new string[]{"Modbus RTU","Hardware Configuration","AA = Base","INIT False" };
         bool ignoreWDT =false;
         
         // When runFlag is false, no pass runs and startLoopTime keeps the value from the last
         // pass, so the return value counts from that earlier start, or from 0 if no pass has run
         // yet.
         if ( runFlag ) 
         {
             this.startLoopTime = gIO.GetTicks();
            // Cleared before any module traffic, so that frmCL204_Closing and timer1_Tick put off
            // the shutdown until the pass completes.
            gIO.updateFinished = false;
            
            try
            {
               //---------Dip-Sw-------------------------
               if ( gIO.useProtocol != 2 ) {             
                     // The same DIP stage as in RunModel; it is skipped for protocol 2, which has
                     // no ioConfig.
                     step = 0;
                     this.dipSW.UpdateDipSwich( dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref ignoreWDT );
                     
                     step = 1;
                     ioConfig.UpdateHardwareConfigUI( hardwareConfig );//Update UI after dipSW Check

                     step = 101;

                     if ( dipArray[3] == 1)
                        lbBit[3].Text = DIP0[3];
                     else
                        lbBit[3].Text = DIP1[3];
                     if ( dipArray[2] == 1)
                        lbBit[2].Text = DIP0[2];
                     else
                        lbBit[2].Text = DIP1[2];
                     if ( dipArray[1] == 1)
                        lbBit[1].Text = DIP0[1];
                     else 
                        lbBit[1].Text = DIP1[1];
                     if ( dipArray[0] == 1)
                        lbBit[0].Text = DIP0[0];
                     else
                        lbBit[0].Text = DIP1[0];                
               }

                  // ReadAI and the alarm and DO calls run for every protocol.
                  ReadAI();

                  step = 0;
                  UpdateAlarmDO();
                  getDOAlarmON();

                  step = 1;
                  System.Threading.Thread.Sleep(2);
                  log.UpdateLogStatus();

                  step = 2;

                  step = 3;
                  wdt.UpdateWDT();

                  step = 4;
                  // An offline pass sleeps 20 ms, which adds to the measured loop time and so to
                  // the next refresh interval.
                  if (gIO.isOffline) System.Threading.Thread.Sleep(20);

            }
            catch (Exception excp)
            {
               // An exception ends the pass early but still falls through to the timing code
               // below, so gIO.updateFinished is restored to true.
               this.statusBar.Text = "RunMonitor Exception at step  " + step + "  " + excp.Message ;
            }
            // tmrRefresh_Tick uses this value to space the passes: the next interval becomes
            // oneLoopTime plus 100.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
             gIO.updateFinished = true;
          }
          else
          {
              gIO.updateFinished = true;
          }
          // Set after every call, whether or not a pass ran; frmCL204_Closing resets it to false.
          gIO.hasFinishFirstUpdate = true;
          // For example, a pass that starts at tick 1000 and ends at tick 1350 stores and returns
          // 350.
          return (UInt32)(gIO.GetTicks() - startLoopTime);
      }
      /// <summary>
      /// Shows exceptionSource as the message text and msg as the caption, but only while activated
      /// is true. Events that arrive during the DO and alarm-status reads, when activated is
      /// briefly false, are dropped.
      /// </summary>
      public void OnExceptionMessage( String exceptionSource, String msg)
      {
         if ( this.activated)
            MessageBox.Show(exceptionSource, msg);
      }
      /// <summary>
      /// Handles config events by grade while activated is true. Grades 0 and 4 are logged and
      /// shown in the status bar; 1, 3, 5, 7, 8 and 20 show a message box and are logged. Grade 2
      /// is logged and closes the form, and grade 6 or any unlisted grade does nothing.
      /// </summary>
      public void OnConfigEvent( Int32 grade, String title, String message )
      {
         if ( this.activated)
         {
            switch ( grade ) {
            case 0:
            case 4:
               // Range warnings and host WDT timeouts are kept out of the command log but still
               // appear in the status bar.
               if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
               {
               }
               else
               {
                   evLog.OnMessage(title, message);
               }
               // Only grade 0 refreshes the summary tab.
               if (grade == 0)
                   summary.UpdateSummarize();
               this.statusBar.Text = title + "==>" + message ;
               // DoEvents lets the status bar repaint at once.
               System.Windows.Forms.Application.DoEvents();
               break;
            // Grades 1 and 20 show the event's own message. Grades 3, 5, 7 and 8 show a fixed Var
            // text with the event's message or title as the caption.
            case 1:
               MessageBox.Show( message, title);

               evLog.OnMessage(title, message);
               break;
            case 2:
               evLog.OnMessage( title, message );

               MessageBox.Show( Var.msg_CommunicationConfigInfo, message);
               // runFlag is cleared before Close, so refresh ticks that arrive while the form
               // shuts down run no further passes.
               runFlag = false;
               this.Close();
               break;
            case 3:

               evLog.OnMessage( title, message );

               MessageBox.Show( Var.msg_CommunicationConfigError, message);
               break;
            case 5:

               MessageBox.Show( Var.msg_ModbusConfigInfo, title);

               evLog.OnMessage( title, message );
               break;

            case 7:
               MessageBox.Show( Var.msg_DetectInitInfo, title);
               evLog.OnMessage( title, message );
               break;

            case 8:
               MessageBox.Show( Var.msg_DetectHardwareConfig, title);
               evLog.OnMessage(title, message);
               break;
            case 20:
               MessageBox.Show(message, title);
               evLog.OnMessage(title, message);
               break;
            case 6:
               break;
            }
         } 
      }
      
      /// <summary>
      /// Writes the Configuration tab to the module. Var.waitFlag stays true while the write runs,
      /// which makes tmrRefresh_Tick skip passes, and it is cleared at the end on every path.
      /// </summary>
      private void btnSetting_Click(object sender, System.EventArgs e)
      {
          Var.waitFlag = true;
          if (Var.waitReady())
          {
              try
              {
                  byte typicalCheck = (byte)0;
                  short ret = (short)0;

                  // With protocol 2 there is no ioConfig: a Wi-Fi ID ("WF") writes its Wi-Fi page,
                  // any other ID nothing.
                  if (gIO.useProtocol == 2)
                  {
                      if (uiCtrl.ID.IndexOf("WF") >= 0)
                          ret = this.wifiCtrl.UpdateWiFiConfig();
                  }
                  else
                  {
                      // gIO is passed by ref, so UpdateModuleConfig can replace it; LoadConfig
                      // then works with whatever gIO holds afterwards.
                      ret = this.ioConfig.UpdateModuleConfig(ref gIO, typicalCheck);
                      // A non-zero result stops monitoring and closes the form; zero reloads the
                      // data format and the alarm settings.
                      if (ret != 0)
                      {
                          Var.waitFlag = false;
                          this.runFlag = false;
                          this.Close();
                      }
                      else
                      {
                          LoadConfig(gIO);
                      }
                  }
              }
              catch (Exception excp)
              {
                  // The error is reported through EventCenter, and the form stays open.
                  Var.waitFlag = false;
                  EventCenter.Raise(excp.Message, "Show type code error");
              }
          }
          Var.waitFlag = false;
      }
      
      
      /// <summary>
      /// Takes io as the current gIO, derives useDataFormat and refreshes the Alarm tab. For
      /// example, FF = 0x86 gives useDataFormat 2.
      /// </summary>
      private void LoadConfig( CIO io)
      {
         this.gIO = io;
          int useProtocol = 0;
         if ( gIO.isRemote )
            useProtocol = gIO.wantSetProtocol;
         else
            useProtocol = gIO.useProtocol;
         
         useDataFormat = (short)( gIO.FF & 3 );
         this.GetAlarmConfig();
      }
      /// <summary>
      /// runFlag is cleared before Close so that no further pass starts while frmCL204_Closing
      /// runs.
      /// </summary>
      private void btnExit_Click(object sender, System.EventArgs e)
      {
         runFlag =false;
         this.Close();
      }
      
      /// <summary>
      /// Reads each channel the variant has, with slot 0 and code 14, and writes either the value
      /// or "Error" to its box; one CmdDebug serves all the reads. HCHO and TVOC are read as
      /// unsigned and shown unscaled, and the rest are read as signed.
      /// </summary>
      private void ReadAI()
      {
          short ret = -1;
          short slot = 0;
          float value = 0 ;
          short stat = 0;
          CmdDebug cmdD = new CmdDebug("ReadAI");

          //------HCHO----------
          if (uiCtrl.ID.IndexOf("CL208") < 0)
          {
              // HCHO is skipped for CL208, which has no HCHO channel.
              cmdD.unsignedData = true;
              ret = AIProtocol.ReadAI(gIO, ref cmdD, ChHCHO, slot, (short)14, ref value, ref stat);
              if (ret == 0)
                  this.txtAIHCHO.Text = value.ToString();
              else
                  this.txtAIHCHO.Text = "Error";
          }
          //------TVOC----------
          if (uiCtrl.ID.IndexOf("CL207") < 0)
          {
              // TVOC is skipped for CL207, which has no TVOC channel.
              cmdD.unsignedData = true;
              ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChTVOC, slot, (short)14, ref value, ref stat);
              if (ret == 0)
                  this.txtAITVOC.Text = value.ToString();
              else
                  this.txtAITVOC.Text = "Error";
          }

          //------Humid----------
          cmdD.unsignedData = false;
          // Humidity and the temperature channels arrive in hundredths when useProtocol > 0, so a
          // raw 2534 is formatted from 25.34; protocol 0 values are used as read.
          ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChHumid, slot, (short)14, ref value, ref stat);
          if (ret == 0)
          {
              if (gIO.useProtocol > 0)
                  this.txtAIHumid.Text = Utility.Float2Str(value / 100, 3, 2);
              else
                  this.txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
          }
          else
          {
              // A failed read shows "Error" instead of the previous value, so no stale number
              // stays on screen.
              this.txtAIHumid.Text = "Error";
          }

          //------tempC----------
          cmdD.unsignedData = false;
          ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChTempC, slot, (short)14, ref value, ref stat);
          if (ret == 0)
          {
              if (gIO.useProtocol > 0)
                  this.txtAITempC.Text = Utility.Float2Str(value / 100, 3, 2);
              else
                  this.txtAITempC.Text = Utility.Float2Str(value, 3, 2);
          }
          else
          {
              this.txtAITempC.Text = "Error";
          }

          //------Dew Point Temp----------
          cmdD.unsignedData = false;
          ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChDewC, slot, (short)14, ref value, ref stat);
          if (ret == 0)
          {
              if (gIO.useProtocol > 0)
                  this.txtAIDewC.Text = Utility.Float2Str(value / 100, 3, 2);
              else
                  this.txtAIDewC.Text = Utility.Float2Str(value, 3, 2);
          }
          else
          {
              this.txtAIDewC.Text = "Error";
          }

          //------tempF----------
          cmdD.unsignedData = false;
          ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChTempF, slot, (short)14, ref value, ref stat);
          if (ret == 0)
          {
              if (gIO.useProtocol > 0)
                  this.txtAITempF.Text = Utility.Float2Str(value / 100, 3, 2);
              else
                  this.txtAITempF.Text = Utility.Float2Str(value, 3, 2);
          }
          else
          {
              this.txtAITempF.Text = "Error";
          }

          //------Dew Point Temp----------
          cmdD.unsignedData = false;
          ret = AIProtocol.ReadAI(gIO, ref cmdD, this.ChDewF, slot, (short)14, ref value, ref stat);
          if (ret == 0)
          {
              if (gIO.useProtocol > 0)
                  this.txtAIDewF.Text = Utility.Float2Str(value / 100, 3, 2);
              else
                  this.txtAIDewF.Text = Utility.Float2Str(value, 3, 2);
          }
          else
          {
              this.txtAIDewF.Text = "Error";
          }
      }

      /// <summary>
      /// The try/finally clears Var.waitFlag even if UpdateAlarmConfig throws, for example on a
      /// buzzer time that is not a number.
      /// </summary>
      private void btnSetAlarm_Click(object sender, System.EventArgs e)
      {
          Var.waitFlag = true;
          try
          {
              if (Var.waitReady()){
                  UpdateAlarmConfig();
              }
          }
          finally
          {
              Var.waitFlag = false;
          }
      }
        
      /// <summary>
      /// The Celsius and Fahrenheit combos of one quantity share an alarm mode. Changing either one
      /// copies its index to the other, and the copy back assigns an index the first box already
      /// has.
      /// </summary>
      private void cboModeTempC_SelectedIndexChanged(object sender, EventArgs e)
      {
          this.cboModeTempF.SelectedIndex = this.cboModeTempC.SelectedIndex;
      }

      private void cboModeTempF_SelectedIndexChanged(object sender, EventArgs e)
      {
          this.cboModeTempC.SelectedIndex = this.cboModeTempF.SelectedIndex;
      }

      /// <summary>
      /// The same pairing applies to the two dew point combos.
      /// </summary>
      private void cboModeDewC_SelectedIndexChanged(object sender, EventArgs e)
      {
          this.cboModeDewF.SelectedIndex = this.cboModeDewC.SelectedIndex;
      }

      private void cboModeDewF_SelectedIndexChanged(object sender, EventArgs e)
      {
          this.cboModeDewC.SelectedIndex = this.cboModeDewF.SelectedIndex;
      }

      /// <summary>
      /// Keeps the Fahrenheit limit box in step with the Celsius box that raised TextChanged; the
      /// sender's Tag chooses the target. If the text is empty or rejected by either numeric check,
      /// the target is left as it is.
      /// </summary>
      private void TempCToF(object sender, EventArgs e)
      {
          float tempF = 0;
          TextBox txtSource = (TextBox)sender;
          if (txtSource.Text != "" && Var.IsNumeric(txtSource.Text) && Document.IsNumber(txtSource.Text))
          {
              float tempC = Utility.CToF(Convert.ToSingle(txtSource.Text));
              // Results use the format 000.00, so 77 becomes "077.00". Writing the target raises
              // TempFToC, which can in turn rewrite this box in the same format.
              switch (txtSource.Tag.ToString())
              {
                  case "LoTC":
                      this.txtLLimitTempF.Text = tempC.ToString("000.00");
                      break;
                  case "HiTC":
                      this.txtHLimitTempF.Text = tempC.ToString("000.00");
                      break;
                  case "LoDC":
                      this.txtLLimitDewF.Text = tempC.ToString("000.00");
                      break;
                  case "HiDC":
                      this.txtHLimitDewF.Text = tempC.ToString("000.00");
                      break;
              }
          }
      }

      /// <summary>
      /// The mirror of TempCToF: a Fahrenheit limit box updates its Celsius partner through
      /// Utility.FToC, chosen by the LoTF, HiTF, LoDF or HiDF tag.
      /// </summary>
      private void TempFToC(object sender, EventArgs e)
      {
          float tempF = 0;
          TextBox txtSource = (TextBox)sender;
          if (txtSource.Text != "" && Var.IsNumeric(txtSource.Text) && Document.IsNumber(txtSource.Text))
          {
              float tempC = Utility.FToC(Convert.ToSingle(txtSource.Text));
              switch (txtSource.Tag.ToString())
              {
                  case "LoTF":
                      this.txtLLimitTempC.Text = tempC.ToString("000.00");
                      break;
                  case "HiTF":
                      this.txtHLimitTempC.Text = tempC.ToString("000.00");
                      break;
                  case "LoDF":
                      this.txtLLimitDewC.Text = tempC.ToString("000.00");
                      break;
                  case "HiDF":
                      this.txtHLimitDewC.Text = tempC.ToString("000.00");
                      break;
              }
          }
      }
      /// <summary>
      /// Writes the mode, limits and buzzer settings of every channel the variant has, then reads
      /// everything back through GetAlarmConfig. Each call's ret overwrites the previous one and is
      /// not checked, so a rejected write shows up only as the value read back.
      /// </summary>
      private void UpdateAlarmConfig()
      {
          float value;
          float lowLimit;
          short modeSet;
          // Indexed by the combo's SelectedIndex: 1 sends M and 2 sends L. Index 0 takes the
          // disable command instead, so D is not sent. A combo with no selection gives -1, which
          // lies outside this array.
          String[] modestr = { "D", "M", "L" };
          short ret = -1;
          CmdDebug cmdD = new CmdDebug("");

          // The buzzer checkboxes in CL204 channel order. The buzzer loops index this array by
          // position from 0 to uiCtrl.AICh - 1, not through the Ch fields.
          CheckBox[] ckHAlarm = { this.ckHHCHO,this.ckHTVOC,this.ckHHum, this.ckHTemC, this.ckHTemF, this.ckHDewC, this.ckHDewF  };
          
          //--------HCHO-----------
          if (uiCtrl.ID.IndexOf("CL208") < 0)
          {
              // HCHO (skipped for CL208) and TVOC (skipped for CL207) have only a high limit,
              // which is sent unscaled with limit selector 1.
              modeSet = (short)this.cboModeHCHO.SelectedIndex;
              if (modeSet == 0)
              {
                  cmdD = new CmdDebug("DisableAI_ChAlarm");
                  ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChHCHO);
              }
              else
              {
                  cmdD = new CmdDebug("EnableAI_ChAlarmMode");
                  ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChHCHO, modestr[modeSet]);
              }
              value = Utility.Str2Float(this.txtHLimitHCHO.Text);
              cmdD = new CmdDebug("Set_High_AlarmLimit");
              ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChHCHO, (short)1, value, SensorType.HCHO);
          }
          //--------TVOC-----------
          if (uiCtrl.ID.IndexOf("CL207") < 0)
          {
              modeSet = (short)this.cboModeTVOC.SelectedIndex;
              if (modeSet == 0)
              {
                  cmdD = new CmdDebug("DisableAI_ChAlarm");
                  ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, (short)ChTVOC);
              }
              else
              {
                  cmdD = new CmdDebug("EnableAI_ChAlarmMode");
                  ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChTVOC, modestr[modeSet]);
              }
              value = Utility.Str2Float(this.txtHLimitTVOC.Text);
              cmdD = new CmdDebug("Set_High_AlarmLimit");
              ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChTVOC, (short)1, value, SensorType.TVOC);
          }
          //--------Humidity-----------
          modeSet = (short)this.cboModeHumid.SelectedIndex;
          if (modeSet == 0)
          {
              cmdD = new CmdDebug("DisableAI_ChAlarm");
              ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChHumid);
          }
          else
          {
              cmdD = new CmdDebug("EnableAI_ChAlarmMode");
              ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChHumid, modestr[modeSet]);
          }

          // Humidity and temperature limits are multiplied by 100 for protocol > 0, matching the
          // division in ReadAI, so 30.5 is sent as 3050. Selector 1 is the high limit and 0 the
          // low limit.
          value = Utility.Str2Float(this.txtHLimitHumid.Text);
          if (gIO.useProtocol > 0)
              value = value * 100;
          cmdD = new CmdDebug("Set_High_AlarmLimit");
          ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChHumid, (short)1, value, SensorType.Humidity);

          lowLimit = Utility.Str2Float(this.txtLLimitHumid.Text);
          if (gIO.useProtocol > 0)
              lowLimit = lowLimit * 100;
          cmdD = new CmdDebug("Set_Low_AlarmLimit");
          ret = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChHumid, (short)0, lowLimit, SensorType.Humidity);

          //--------TemperatureC-----------
          modeSet = (short)this.cboModeTempC.SelectedIndex;
          if (modeSet == 0)
          {
              cmdD = new CmdDebug("DisableAI_ChAlarm");
              ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChTempC);
          }
          else
          {
              cmdD = new CmdDebug("EnableAI_ChAlarmMode");
              ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChTempC, modestr[modeSet]);
          }

          value = Utility.Str2Float(this.txtHLimitTempC.Text);
          if (gIO.useProtocol > 0)
              value = value * 100;
          cmdD = new CmdDebug("Set_High_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChTempC, (short)1, value, SensorType.Temperature);

          lowLimit = Utility.Str2Float(this.txtLLimitTempC.Text);
          if (gIO.useProtocol > 0)
              lowLimit = lowLimit * 100;
          cmdD = new CmdDebug("Set_Low_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChTempC, (short)0, lowLimit, SensorType.Temperature);


          //--------TemperatureF-----------
          modeSet = (short)this.cboModeTempF.SelectedIndex;
          // The Fahrenheit channels get their own mode and limit commands, even though the combo
          // pairing keeps their mode equal to the Celsius one.
          if (modeSet == 0)
          {
              cmdD = new CmdDebug("DisableAI_ChAlarm");
              ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChTempF);
          }
          else
          {
              cmdD = new CmdDebug("EnableAI_ChAlarmMode");
              ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChTempF, modestr[modeSet]);
          }

          value = Utility.Str2Float(this.txtHLimitTempF.Text);
          if (gIO.useProtocol > 0)
              value = value * 100;
          cmdD = new CmdDebug("Set_High_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChTempF, (short)1, value, SensorType.Temperature);

          lowLimit = Utility.Str2Float(this.txtLLimitTempF.Text);
          if (gIO.useProtocol > 0)
              lowLimit = lowLimit * 100;
          cmdD = new CmdDebug("Set_Low_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChTempF, (short)0, lowLimit, SensorType.Temperature);

          //--------DewPointC-----------
          modeSet = (short)this.cboModeDewC.SelectedIndex;
          if (modeSet == 0)
          {
              cmdD = new CmdDebug("DisableAI_ChAlarm");
              ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChDewC);
          }
          else
          {
              cmdD = new CmdDebug("EnableAI_ChAlarmMode");
              ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChDewC, modestr[modeSet]);
          }

          value = Utility.Str2Float(this.txtHLimitDewC.Text);
          if (gIO.useProtocol > 0)
              value = value * 100;
          cmdD = new CmdDebug("Set_High_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChDewC, (short)1, value, SensorType.Temperature);

          lowLimit = Utility.Str2Float(this.txtLLimitDewC.Text);
          if (gIO.useProtocol > 0)
              lowLimit = lowLimit * 100;
          cmdD = new CmdDebug("Set_Low_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChDewC, (short)0, lowLimit, SensorType.Temperature);


          //--------DewPointF-----------
          modeSet = (short)this.cboModeDewF.SelectedIndex;
          if (modeSet == 0)
          {
              cmdD = new CmdDebug("DisableAI_ChAlarm");
              ret = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdD, ChDewF);
          }
          else
          {
              cmdD = new CmdDebug("EnableAI_ChAlarmMode");
              ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdD, ChDewF, modestr[modeSet]);
          }

          value = Utility.Str2Float(this.txtHLimitDewF.Text);
          if (gIO.useProtocol > 0)
              value = value * 100;
          cmdD = new CmdDebug("Set_High_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChDewF, (short)1, value, SensorType.Temperature);

          lowLimit = Utility.Str2Float(this.txtLLimitDewF.Text);
          if (gIO.useProtocol > 0)
              lowLimit = lowLimit * 100;
          cmdD = new CmdDebug("Set_Low_AlarmLimit");
          AIProtocol.SetSensorAlarmLimit(gIO, ref cmdD, ChDewF, (short)0, lowLimit, SensorType.Temperature);
          //--------Buzzer-----------
          UInt32 chAlarm = 0;
          // Builds the buzzer enable mask, with bit ich for checkbox ich; for example, boxes 0 and
          // 2 checked give 1 + 4 = 5. Adding is the same as OR here, because each bit is added at
          // most once.
          for (short ich = (short)0; ich < uiCtrl.AICh; ich++)
          {
              if (ckHAlarm[ich].Checked) { chAlarm = (chAlarm + (1u << ich)); }
          }

          cmdD = new CmdDebug("EnableBuzzer");
          ret = AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmdD, chAlarm);

          cmdD = new CmdDebug("SetBuzzerInterval");
          // Index 0 sends the seconds typed in txtBuzzer, parsed as a short. "Continuously" sends
          // 251, which GetAlarmConfig reads back as a value above 250.
          if (cboBuzzer.SelectedIndex == 0)
              ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmdD, Convert.ToInt16(this.txtBuzzer.Text));
          else
              ret = AIProtocol.SetDL30xBuzzer(gIO, ref cmdD, (short)251);

          // Reading back replaces the typed values with what the module accepted.
          this.GetAlarmConfig();
      }

      /// <summary>
      /// Loads the limits, alarm modes, buzzer enables and buzzer interval into the Alarm tab; a
      /// failed read leaves its control unchanged. Returns the result of the last call, the buzzer
      /// interval read.
      /// </summary>
      public short GetAlarmConfig()
      {
          short ret = (short)0;

          UInt32 chAlarm = 0;
          // Replaced by an array of uiCtrl.AICh entries before the buzzer read.
          byte[] chAlarmST = new byte[7];
          
          float value = 0 ;
          float lowLimit = 0;

          short modeGet = 0;

          CmdDebug cmdD = new CmdDebug("");
          // Becomes true if the alarm mode of any channel read is not Disable; it then locks the
          // DO panel.
          bool dFlag = false;
          
          // The same positional order as in UpdateAlarmConfig.
          CheckBox[] ckHAlarm = { this.ckHHCHO,this.ckHTVOC,this.ckHHum, this.ckHTemC, this.ckHTemF, this.ckHDewC, this.ckHDewF  };

          //---------High Limit-HCHO------------
          if (uiCtrl.ID.IndexOf("CL208") < 0)
          {
              cmdD = new CmdDebug("Get_HCHO_High_AlarmLimit");
              ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChHCHO, (short)1, ref value, SensorType.HCHO);
              if (ret == 0)
              {
                  this.txtHLimitHCHO.Text = Utility.ToSensorStr(value, SensorType.HCHO);
              }

              cmdD = new CmdDebug("Get_HCHO_ChAlarmMode");
              ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChHCHO, ref modeGet);
              if (ret == 0)
              {
                  // The module's mode number is used directly as the combo index: 0 Disable, 1
                  // Momentary, 2 Latch.
                  this.cboModeHCHO.SelectedIndex = modeGet;
                  if (modeGet != 0)
                      dFlag = true;
              }
          }
          //---------High Limit-TVOC------------
          if (uiCtrl.ID.IndexOf("CL207") < 0)
          {
              cmdD = new CmdDebug("Get_TVOC_High_AlarmLimit");
              ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChTVOC, (short)1, ref value, SensorType.TVOC);
              if (ret == 0)
              {
                  this.txtHLimitTVOC.Text = Utility.ToSensorStr(value, SensorType.TVOC);
              }

              cmdD = new CmdDebug("Get_TVOC_ChAlarmMode");
              ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChTVOC, ref modeGet);
              if (ret == 0)
              {
                  this.cboModeTVOC.SelectedIndex = modeGet;
                  if (modeGet != 0)
                      dFlag = true;
              }
          }          

          //---------High Limit-Humidity------------
          cmdD = new CmdDebug("Get_Humidity_High_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChHumid, (short)1, ref value, SensorType.Humidity);
          if (ret == 0)
          {
              this.txtHLimitHumid.Text = Utility.ToSensorStr(value, SensorType.Humidity);
          }

          cmdD = new CmdDebug("Get_Humidity_Low_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChHumid, (short)0, ref lowLimit, SensorType.Humidity);
          if (ret == 0)
          {
              this.txtLLimitHumid.Text = Utility.ToSensorStr(lowLimit, SensorType.Humidity);
          }

          cmdD = new CmdDebug("Get_Humidity_ChAlarmMode");
          ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChHumid, ref modeGet);
          if (ret == 0)
          {
              this.cboModeHumid.SelectedIndex = modeGet;
              if (modeGet != 0)
                  dFlag = true;
          }


          //---------High Limit-TemperatureC------------
          cmdD = new CmdDebug("Get_Temperature_High_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChTempC, (short)1, ref value, SensorType.Temperature);
          if (ret == 0)
          {
              // Setting this box raises TempCToF, which writes a converted value into the
              // Fahrenheit partner. Because the Fahrenheit limits are read after the Celsius ones,
              // the module's own Fahrenheit values end up overwriting those conversions.
              this.txtHLimitTempC.Text = Utility.ToSensorStr(value, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_Low_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChTempC, (short)0, ref lowLimit, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtLLimitTempC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_ChAlarmMode");
          ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChTempC, ref modeGet);
          if (ret == 0)
          {
              // Setting a mode index raises the combo's handler. For the temperature and dew point
              // pairs this copies the mode to the partner combo, which then gets its own mode from
              // the module a few calls later.
              this.cboModeTempC.SelectedIndex = modeGet;
              if (modeGet != 0)
                  dFlag = true;
          }

          //---------High Limit-TemperatureF------------
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChTempF, (short)1, ref value, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtHLimitTempF.Text = Utility.ToSensorStr(value, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_Low_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChTempF, (short)0, ref lowLimit, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtLLimitTempF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_ChAlarmMode");
          ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChTempF, ref modeGet);
          if (ret == 0)
          {
              this.cboModeTempF.SelectedIndex = modeGet;
              if (modeGet != 0)
                  dFlag = true;
          }

          //---------High Limit-Dew------------
          cmdD = new CmdDebug("Get_Dew_High_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChDewC, (short)1, ref value, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtHLimitDewC.Text = Utility.ToSensorStr(value, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_Low_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChDewC, (short)0, ref lowLimit, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtLLimitDewC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Temperature_ChAlarmMode");
          ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChDewC, ref modeGet);
          if (ret == 0)
          {
              this.cboModeDewC.SelectedIndex = modeGet;
              if (modeGet != 0)
                  dFlag = true;
          }

          //---------High Limit-Dew------------

          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChDewF, (short)1, ref value, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtHLimitDewF.Text = Utility.ToSensorStr(value, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Dew_Low_AlarmLimit");
          ret = AIProtocol.GetSensorAlarmLimit(this.gIO, ref cmdD, ChDewF, (short)0, ref lowLimit, SensorType.Temperature);
          if (ret == 0)
          {
              this.txtLLimitDewF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
          }

          cmdD = new CmdDebug("Get_Dew_ChAlarmMode");
          ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdD, ChDewF, ref modeGet);
          if (ret == 0)
          {
              this.cboModeDewF.SelectedIndex = modeGet;
              if (modeGet != 0)
                  dFlag = true;
          }

          //---------alarm buzzer------------
          chAlarmST = new byte[uiCtrl.AICh];
          // The loop below reads uiCtrl.AICh entries of chAlarmST. An entry of exactly 1 checks
          // its box, and any other value clears it.
          cmdD = new CmdDebug("GetBuzzerEnStatus");
          ret = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cmdD, ref chAlarm, chAlarmST);
          for (short ich = (short)0; ich < uiCtrl.AICh; ich++)
          {
              if (chAlarmST[ich] == (byte)1)
                  ckHAlarm[ich].Checked = true;
              else
                  ckHAlarm[ich].Checked = false;
          }

          short buzzer = 0;
          cmdD = new CmdDebug("GetBuzzerInterval");
          ret = AIProtocol.GetDL30xBuzzer(gIO, ref cmdD, ref buzzer);

          // A value above 250 means "Continuously", and the seconds box and its label are hidden.
          // Otherwise the value is shown as seconds; for example, 30 selects "0~250 Sec" and shows
          // 30.
          if (buzzer > (short)250)
          {
              txtBuzzer.Visible = false;
              lbSec.Visible = false;
              cboBuzzer.SelectedIndex = (short)1;
          }
          else
          {
              txtBuzzer.Visible = true;
              lbSec.Visible = true;
              cboBuzzer.SelectedIndex = (short)0;
              txtBuzzer.Text = buzzer.ToString();
          }


          // Manual DO control is available only while every alarm mode read is Disable;
          // cKDO_CheckStateChanged also checks panelDO.Enabled before writing.
          if (dFlag)
              this.panelDO.Enabled = false;
          else
              this.panelDO.Enabled = true;


          return ret;
      }
        //------------------GetAlarmDIOStatus-------------------------------
        public short GetAlarmDIOStatus()
        {
            // Reads the live DO state into cKDO. activated is false while the box is set, so
            // cKDO_CheckStateChanged does not send the displayed state back to the module; it is
            // set to true again before returning.
            short ret = 0;
            short diMask = 0;
            short doMask = 0;
            short doValue = 0;
            CmdDebug cmdD = new CmdDebug("GetAlarmStatus_DIO");
            activated = false;
            // When offline, OffLineDO is used as the DO value and the read counts as successful.
            if (gIO.isOffline)
            {
                doValue = (short)OffLineDO;
                ret = (short)0;
            }
            else
                ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmdD, ref diMask, ref doValue, ref doMask);

            if (ret == 0)
            {
                // Any nonzero DO value checks the single box; the DI and DO masks returned by the
                // read are not used here.
                if (doValue > 0)
                {
                    this.cKDO.Checked = true;
                }
                else
                {
                    this.cKDO.Checked = false;
                }
            }
            activated = true;
            return ret;
        }
        /// <summary>
        /// Paints a filled circle in the on or off colour from Var onto the PictureBox surface.
        /// Drawing through CreateGraphics is not retained when the control repaints, so each
        /// monitor pass paints the lamp again.
        /// </summary>
        private void SetAlarmColor(System.Windows.Forms.PictureBox pBox, bool onStatus)
        {
            SolidBrush mySolidBrush;
            Graphics g;
            if (onStatus)
            {
                mySolidBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                g = pBox.CreateGraphics();
                g.FillEllipse(mySolidBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                mySolidBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                g = pBox.CreateGraphics();
                g.FillEllipse(mySolidBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            mySolidBrush.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// Reads the high and low alarm states of all channels, with channel -1, and paints the
        /// lamps of each channel the variant has; HCHO and TVOC have only a high lamp. activated is
        /// false during the read, so config events, exception pop-ups and DO writes are ignored
        /// until it finishes.
        /// </summary>
        private void getDOAlarmON()
        {
            Int16 ret = (Int16)0;
            UInt16 modeHi = (UInt16)0;
            UInt16 modeLo = (UInt16)0;
            UInt32 AIAlarmHi = (UInt32)0;
            UInt32 AIAlarmLo = (UInt32)0;
            // Sized to uiCtrl.AICh, so every index used below must fall inside that range.
            byte[] stHi = new byte[uiCtrl.AICh];
            byte[] stLo = new byte[uiCtrl.AICh];
            Int16 i;
            CmdDebug cmdD = new CmdDebug("GetAIAlarmON_HiLo");
            activated = false;
            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdD, (Int16)(-1), ref AIAlarmHi, ref AIAlarmLo, stHi, stLo);
            if (ret == 0)
            {
                if (uiCtrl.ID.IndexOf("CL208") < 0)
                {
                    // The HCHO and TVOC entries are looked up at the channel number minus
                    // gIO.hiAlmStartCh, while the humidity and temperature entries below use the
                    // channel number directly.
                    if (stHi[ChHCHO - gIO.hiAlmStartCh] > (byte)0)
                    {
                        this.SetAlarmColor(this.lbHAlarmHCHO, true);
                    }
                    else
                    {
                        this.SetAlarmColor(this.lbHAlarmHCHO, false);
                    }
                }
                if (uiCtrl.ID.IndexOf("CL207") < 0)
                {
                    if (stHi[ChTVOC - gIO.hiAlmStartCh] > (byte)0)
                    {
                        this.SetAlarmColor(this.lbHAlarmTVOC, true);
                    }
                    else
                    {
                        this.SetAlarmColor(this.lbHAlarmTVOC, false);
                    }
                }

                // Any nonzero entry lights the lamp, and zero paints it in the off colour.
                if (stHi[ChHumid] > (byte)0)
                {
                    this.SetAlarmColor(this.lbHAlarmHumid, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmHumid, false);
                }
                if (stLo[ChHumid] > (byte)0)
                {
                    this.SetAlarmColor(this.lbLAlarmHumid, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbLAlarmHumid, false);
                }

                if (stHi[ChTempC] > (byte)0)
                {
                    this.SetAlarmColor(this.lbHAlarmTempC, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmTempC, false);
                }
                if (stLo[ChTempC] > (byte)0)
                {
                    this.SetAlarmColor(this.lbLAlarmTempC, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbLAlarmTempC, false);
                }

                if (stHi[ChTempF] > (byte)0)
                {
                    this.SetAlarmColor(this.lbHAlarmTempF, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmTempF, false);
                }
                if (stLo[ChTempF] > (byte)0)
                {
                    this.SetAlarmColor(this.lbLAlarmTempF, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbLAlarmTempF, false);
                }

                if (stHi[ChDewC] > (byte)0)
                {
                    this.SetAlarmColor(this.lbHAlarmDewC, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmDewC, false);
                }
                if (stLo[ChDewC] > (byte)0)
                {
                    this.SetAlarmColor(this.lbLAlarmDewC, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbLAlarmDewC, false);
                }

                if (stHi[ChDewF] > (byte)0)
                {
                    this.SetAlarmColor(this.lbHAlarmDewF, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbHAlarmDewF, false);
                }
                if (stLo[ChDewF] > (byte)0)
                {
                    this.SetAlarmColor(this.lbLAlarmDewF, true);
                }
                else
                {
                    this.SetAlarmColor(this.lbLAlarmDewF, false);
                }
            }

            activated = true;
        }

        
        /// <summary>
        /// Stores the current cKDO state as the power-on value and writes both masks; the safe
        /// value is sent from safeBit as last read. ctlCheck holds one box, so the loop relies on
        /// uiCtrl.DOCh being at most 1.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] ctlCheck = { this.cKDO };
            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady()) {
                for (i = 0; i < uiCtrl.DOCh; i++) {
                    if (ctlCheck[i].Checked) {
                        doBit[i] = (byte)1;
                    } else {
                        doBit[i] = (byte)0;
                    }
                    this.powerOnBit[i] = (byte)doBit[i];
                }
                // SetPowerOnSafeValue packs powerOnBit and safeBit into masks, writes them and
                // reads them back.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The same as btnPowerOn_Click, but the box state goes into safeBit and the power-on bits
        /// are resent unchanged.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] ctlCheck = { this.cKDO };
            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady()) {
                for (i = 0; i < uiCtrl.DOCh; i++) {
                    if (ctlCheck[i].Checked) {
                        doBit[i] = (byte)1;
                    } else {
                        doBit[i] = (byte)0;
                    }
                    this.safeBit[i] = (byte)doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Packs bit i of each array as 1 &lt;&lt; i and writes both masks in one command; on
        /// success the masks are kept and then read back. For a single DO with power-on 1 and safe
        /// 0, the masks are 1 and 0.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = (short)0;
            CmdDebug cmdD = new CmdDebug("SetPower_Safe_AI");
            UInt16 powerOnMask = (UInt16)0; 
            UInt16 safeMask = (UInt16)0;

            for (int i = 0; i < uiCtrl.DOCh; i++) powerOnMask += (UInt16)(this.powerOnBit[i] << i);
            for (int i = 0; i < uiCtrl.DOCh; i++) safeMask += (UInt16)(this.safeBit[i] << i);

            ret = AIProtocol.SetPower_Safe_AI(this.gIO, ref cmdD, powerOnMask, safeMask);
            if (ret == (short)0)
            {
                this.powerONValue = powerOnMask;
                this.safeValue = safeMask;

                GetPowerOnSafeConfig();
            }

            return ret;
        }

        /// <summary>
        /// Reads both masks and unpacks them into powerOnBit and safeBit with gIO.module.doCh
        /// entries. When "Read Power On Value" or "Read Safe Value" is selected, it shows the
        /// matching bit in cKDO. A failed read returns at once and changes nothing.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short ret = (short)0;
            UInt16 powerOnMask = (UInt16)0;
            UInt16 safeMask = (UInt16)0;
            CmdDebug cmdD = new CmdDebug("GetPower_Safe_AI");

            ret = AIProtocol.GetPower_Safe_AI(this.gIO, ref cmdD, ref powerOnMask, ref safeMask);
            if (ret != (short)0)
                return ret;
            this.powerONValue = powerOnMask;
            this.safeValue = safeMask;

            Protocol.toBinary((UInt32)powerOnMask, this.gIO.module.doCh, this.powerOnBit);
            Protocol.toBinary((UInt32)safeMask, this.gIO.module.doCh, this.safeBit);

            // Changing cKDO here does not drive the output. cKDO_CheckStateChanged writes only
            // when "Read DO" is selected, and that is exactly when neither branch below runs.
            for (short i = 0; i < uiCtrl.DOCh; i++)
            {
                if (this.rdo_PO.Checked) {
                  if (this.powerOnBit[i] == (byte)1) this.cKDO.Checked = true;
                  else cKDO.Checked = false;
                }else if (this.rdo_SA.Checked) {
                    if (this.safeBit[i] == (byte)1) this.cKDO.Checked = true;
                    else this.cKDO.Checked = false;
                }
            }

            return ret;

        }



        /// <summary>
        /// Writes the manual DO state only when every gate holds: activated is true (not during a
        /// status read), waitReady succeeds, the DO panel is enabled (no alarm mode active) and
        /// "Read DO" is selected. Var.waitFlag is cleared afterwards whenever activated was true.
        /// </summary>
        private void cKDO_CheckStateChanged(object sender, System.EventArgs e)
        {
            if( this.activated )
            {
                Var.waitFlag = true;
                if (Var.waitReady() )
                {
                    if ( this.panelDO.Enabled )
                    {
                        if (this.rdo_DO.Checked) {
                            short ch = (short)0;
                            short doMask = 0;
                            CmdDebug cmdD = new CmdDebug("");
                            cmdD = new CmdDebug("AI_DOOutput");
                            short ret = 0;
                            if (cKDO.Checked) doBit[ch] = 1;
                            else doBit[ch] = 0;
                            // With protocol > 0, channel 0 is written alone. Otherwise a mask over
                            // all DOCh channels is sent with channel -1; for example, doBit {1}
                            // gives mask 1.
                            if (gIO.useProtocol > 0)
                                ret = AIProtocol.SetAI_DOOutput(this.gIO, ref cmdD, ch, (short)doBit[ch]);
                            else {
                                for (int i = 0; i < uiCtrl.DOCh; i++) doMask = (short)(doMask + (doBit[i] << i));
                                ret = AIProtocol.SetAI_DOOutput(this.gIO, ref cmdD, (Int16)(-1), doMask);
                            }
                        }
                    }
                }
                Var.waitFlag = false;
            } 

        }

        /// <summary>
        /// Called on every monitor pass. With "Read DO", the set buttons are usable and cKDO shows
        /// the live output. With "Read Power On Value" or "Read Safe Value", the buttons are
        /// disabled and cKDO shows the stored value. With no radio selected, it falls back to the
        /// live output.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (this.rdo_DO.Checked)
            {
                this.btnPowerOn.Enabled = true;
                this.btnSafeValue.Enabled = true;
                this.GetAlarmDIOStatus();
            }
            else if (this.rdo_PO.Checked || this.rdo_SA.Checked)
            {
                this.btnPowerOn.Enabled = false;
                this.btnSafeValue.Enabled = false;
                this.GetPowerOnSafeConfig();
            }
            else
            {
                this.GetAlarmDIOStatus();
            }

        }

        /// <summary>
        /// Parses the current offset text before raising Var.waitFlag, adds 1 or 0.1 depending on
        /// rdo1th, writes the new humidity offset and reads it back. For example, 1.50 with the 0.1
        /// step sends 1.6.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            double value = System.Convert.ToDouble(txtHumidityOffset.Text);
            Var.waitFlag = true;
            if(Var.waitReady()) {
                if (this.rdo1th.Checked)
                    value = value + 1.0;
                else
                    value = value + 0.1;

                short ret = (short)0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");
                // The offset is read back only on a zero result; otherwise the box keeps its old
                // text.
                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.Humidity);
                if (ret == (short)0) GetHumidityOffset();
            }            
             Var.waitFlag = false;
        }

        /// <summary>
        /// Shows the module's humidity offset; after a failed read the box keeps its text.
        /// </summary>
        private void GetHumidityOffset()
        {
            short ret = (short)0;
            double value = (double)0;
            CmdDebug cmdD = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref value,SensorType.Humidity);
            if (ret == (short)0)
            {
                this.txtHumidityOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Subtracts the step instead. Here the text is parsed inside the try/finally, so an offset
        /// that is not a number still clears Var.waitFlag.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double value = System.Convert.ToDouble(txtHumidityOffset.Text);
                if (this.rdo1th.Checked)
                    value = value - 1.0;
                else
                    value = value - 0.1;

                short ret = (short)0;
                CmdDebug cmdD = new CmdDebug("SetHumidityOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.Humidity);
                if (ret == (short)0) GetHumidityOffset();
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// The temperature counterpart of btnHumidityUp_Click. The result of the write is not
        /// stored in ret, so the offset is read back whether or not the write succeeded.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
         Var.waitFlag = true;
         try
         {
         if ( Var.waitReady() )
         {
            double value = System.Convert.ToDouble(txtTemperatureOffset.Text);
            if ( this.rdo1th.Checked)
                value = value + 1.0;
            else
                value = value + 0.1;

            short ret = (short)0;
            CmdDebug cmdD = new CmdDebug("SetHumidityOffset");
            AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.Temperature);
            if (ret == (short)0) GetTemperatureOffset();
         }
         }
         finally
         {
             Var.waitFlag = false;
         }
        }
        /// <summary>
        /// Reads the temperature offset, formatted in the same way as the humidity offset.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short ret = (short)0;
            double value = (double)0;
            CmdDebug cmdD = new CmdDebug("GetTemperatureOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref value, SensorType.Temperature);
            if (ret == (short)0)
            {
                this.txtTemperatureOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// The decrement counterpart of btnTemperatureUp_Click, with the same step rule and
        /// read-back.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
         Var.waitFlag = true;
         try
         {
         if ( Var.waitReady() )
         {
            double value = System.Convert.ToDouble(txtTemperatureOffset.Text);
            if ( this.rdo1th.Checked)
                value = value - 1.0;
            else
                value = value - 0.1;

            short ret = (short)0;
            CmdDebug cmdD = new CmdDebug("SetHumidityOffset");
            AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.Temperature);
            if (ret == (short)0) this.GetTemperatureOffset();
         }
         }
         finally
         {
             Var.waitFlag = false;
         }
        }
      
       /// <summary>
       /// Clears the latched high alarm of the channel named by the clicked button's Tag, using
       /// limit selector 1; a Tag that matches no case sends nothing. Var.waitFlag is cleared
       /// afterwards on both paths.
       /// </summary>
       private void Clear_High_Latch( object sender, EventArgs e )
       {
         Var.waitFlag = true;
         if ( Var.waitReady() )
         {
            String tag = ((Button)sender).Tag.ToString();
            short ret = 0;
            CmdDebug cmdD = new CmdDebug("");

            //-----HCHO高警報-----
            switch (tag)
            {
                case "HCHO":
                    cmdD = new CmdDebug("Clear_HCHO_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChHCHO);
                    break;
                case "TVOC":
                    cmdD = new CmdDebug("Clear_TVOC_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChTVOC);
                    break;
                //-----Humidity-----
                case "Humidity":
                    cmdD = new CmdDebug("Clear_Humidity_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChHumid);
                    break;
                case "TemperatureC":
                    cmdD = new CmdDebug("Clear_Temperature_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChTempC);
                    break;
                case "TemperatureF":
                    cmdD = new CmdDebug("Clear_Temperature_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChTempF);
                    break;
                case "DewC":  
                    cmdD = new CmdDebug("Clear_Dew_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChDewC);
                    break;
                case "DewF":
                    cmdD = new CmdDebug("Clear_Dew_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)1, ChDewF);
                    break;
            }
         }
       Var.waitFlag = false;
      }

      /// <summary>
      /// Low-alarm counterpart of Clear_High_Latch. It uses the same Tag names and sends 0 as the
      /// limit selector.
      /// </summary>
      private void Clear_Low_Latch(object sender, System.EventArgs e)
      {        
        Var.waitFlag = true;
        if ( Var.waitReady() )
        {
            String tag = ((Button)sender).Tag.ToString();
            short ret = 0;
            CmdDebug cmdD = new CmdDebug("");

            // Each case uses the channel field, so the CL207 and CL208 renumbering from ConfigID
            // carries over without change.
            switch (tag)
            {
                case "HCHO":
                    //-----HCHO低警報-----
                    cmdD = new CmdDebug("Clear_HCHO_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChHCHO);
                    break;
                case "TVOC":
                    cmdD = new CmdDebug("Clear_ChTVOC_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChTVOC);
                    break;
                //-----Humidity-----
                case "Humidity":
                    cmdD = new CmdDebug("Clear_Humidity_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChHumid);
                    break;
                case "TemperatureC":
                    cmdD = new CmdDebug("Clear_Temperature_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChTempC);
                    break;
                case "TemperatureF":
                    cmdD = new CmdDebug("Clear_Temperature_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChTempF);
                    break;
                case "DewC":
                    cmdD = new CmdDebug("Clear_Dew_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChDewC);
                    break;
                case "DewF":
                    cmdD = new CmdDebug("Clear_Dew_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdD, (short)0, ChDewF);
                    break;
            }
        }
        Var.waitFlag = false;
    }

      /// <summary>
      /// Index 1 ("Continuously") hides the seconds box and its label, and index 0 shows them,
      /// matching what GetAlarmConfig does after a read.
      /// </summary>
      private void cboBuzzer_SelectedIndexChanged(object sender, EventArgs e)
      {
          if (cboBuzzer.SelectedIndex == 1)
          {
              txtBuzzer.Visible = false;
              lbSec.Visible = false;
          }
          else
          {
              txtBuzzer.Visible = true;
              lbSec.Visible = true;
          }
      }
      
      /// <summary>
      /// Tag "0" marks the + button and any other tag the - button; rdo10 selects a step of 10,
      /// otherwise 1. For example, 20 with the - button and step 10 sends 10, and the module value
      /// is then read back.
      /// </summary>
      private void SetTVOCOffset(object sender, EventArgs e)
      {
          Var.waitFlag = true;
          try
          {
          if (Var.waitReady())
          {
              double value = System.Convert.ToDouble(txtTVOCOffset.Text);
              String tag = ((Button)sender).Tag.ToString();
              if (tag == "0")
              {
                  if (this.rdo10.Checked)
                      value = value + 10.0;
                  else
                      value = value + 1.0;
              }
              else
              {
                  if (this.rdo10.Checked)
                      value = value - 10.0;
                  else
                      value = value - 1.0;
              }

              short ret = (short)0;
              CmdDebug cmdD = new CmdDebug("SetTVOCOffset");
              ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.TVOC);
              if (ret == (short)0) this.GetTVOCOffset();
          }
          }
          finally
          {
              Var.waitFlag = false;
          }
      }
      /// <summary>
      /// Reads the TVOC offset into its box; a failed read leaves the box unchanged.
      /// </summary>
      private void GetTVOCOffset()
      {
          short ret = (short)0;
          double value = (double)0;
          CmdDebug cmdD = new CmdDebug("");
          ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref value, SensorType.TVOC);
          if (ret == (short)0)
          {
              this.txtTVOCOffset.Text = Utility.Double2Str(value,3,0);
          }
      }
      
      /// <summary>
      /// Reloads every setting shown on the form from gIO and the module: configuration, offsets,
      /// power-on and safe values, WDT, alarms and summary.
      /// </summary>
      public void UIRefresh()
      {
          byte typicalCheck = (byte)0;
          byte useWDT = (byte)0;
          
          if (gIO.isRemote)
          {
              // The firmware number is formatted as four hex digits, so 258 appears as
              // Firmware[0102].
              this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
          }

          if (gIO.useProtocol != 2)
          {
            // Runs before LoadConfig, which derives useDataFormat from gIO.FF.
            ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
          }

         this.LoadConfig( gIO );
         this.GetTemperatureOffset();
          this.GetHumidityOffset();
          this.GetHCHOOffset();
          this.GetTVOCOffset();
          this.GetPowerOnSafeConfig();
          this.wdt.GetWDTConfig();
          this.GetAlarmConfig();
          this.summary.UpdateSummarize();
      }

      //----------- CMD.ini---------------
      
      public void SaveOffCmd()
      {

          // Only for protocol values below 1. Writes the offline command list to an ini file in
          // Document.searchResultPath, named from Utility.ToIOParameter(gIO). The file holds
          // [SYSTEM], then [COMMENTS] with the OffLineIO.INIComment lines, then TOTAL and one
          // title=command line per entry.
          if (gIO.useProtocol < 1)
          {
              String tmpPath = Document.searchResultPath;
              String fileName  = Utility.ToIOParameter(this.gIO) + ".ini";
              Log INItmp = new Log(tmpPath, fileName);

              INItmp.OpenOverwrite("[SYSTEM]");

              List<string> INICMD = new List<string>();
              INICMD.Add("[COMMENTS]");
              foreach (string comment in OffLineIO.INIComment)
                  INICMD.Add(comment);

              // TOTAL is written in hex without padding, so 26 commands give TOTAL=1A.
              INICMD.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));

              int c = 0;
              foreach (string command in gIO.offlineCmdList)
              {
                  // offlineTitleList is read at the same index as offlineCmdList, so it must hold
                  // at least as many entries.
                  INICMD.Add(string.Format("{0}={1}",gIO.offlineTitleList[c], command));
                  c++;
              }
              INItmp.Overwrite(INICMD);
          }
      }
        
        public void OnUpdateMessage(String msg)
        {
            this.statusBar.Text = msg;
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCL204));
            this.tbDO = new System.Windows.Forms.TabPage();
            this.panelDO = new System.Windows.Forms.Panel();
            this.cKDO = new System.Windows.Forms.CheckBox();
            this.lbDO = new System.Windows.Forms.Label();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.lbHAlarmTVOC = new System.Windows.Forms.PictureBox();
            this.lbHAlarmHCHO = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbHAlarmDewF = new System.Windows.Forms.PictureBox();
            this.lbHAlarmDewC = new System.Windows.Forms.PictureBox();
            this.lbHAlarmTempF = new System.Windows.Forms.PictureBox();
            this.lbHAlarmTempC = new System.Windows.Forms.PictureBox();
            this.lbHAlarmHumid = new System.Windows.Forms.PictureBox();
            this.lbLAlarmHumid = new System.Windows.Forms.PictureBox();
            this.lbLAlarmTempF = new System.Windows.Forms.PictureBox();
            this.lbLAlarmDewF = new System.Windows.Forms.PictureBox();
            this.lbLAlarmTempC = new System.Windows.Forms.PictureBox();
            this.lbLAlarmDewC = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnLClearHumid = new System.Windows.Forms.Button();
            this.txtAIDewF = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAITempF = new System.Windows.Forms.TextBox();
            this.btnHClearHumid = new System.Windows.Forms.Button();
            this.btnLClearDewC = new System.Windows.Forms.Button();
            this.btnLClearDewF = new System.Windows.Forms.Button();
            this.btnHClearDewF = new System.Windows.Forms.Button();
            this.btnHClearDewC = new System.Windows.Forms.Button();
            this.btnLClearTempF = new System.Windows.Forms.Button();
            this.btnHClearTempF = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.rdo01th = new System.Windows.Forms.RadioButton();
            this.rdo1th = new System.Windows.Forms.RadioButton();
            this.btnHumidityUp = new System.Windows.Forms.Button();
            this.btnHumidityDown = new System.Windows.Forms.Button();
            this.txtHumidityOffset = new System.Windows.Forms.TextBox();
            this.btnTemperatureUp = new System.Windows.Forms.Button();
            this.btnTemperatureDown = new System.Windows.Forms.Button();
            this.txtTemperatureOffset = new System.Windows.Forms.TextBox();
            this.lbHumidity = new System.Windows.Forms.Label();
            this.picDT = new System.Windows.Forms.PictureBox();
            this.picDTF = new System.Windows.Forms.PictureBox();
            this.btnLClearTempC = new System.Windows.Forms.Button();
            this.picT = new System.Windows.Forms.PictureBox();
            this.lbDew = new System.Windows.Forms.Label();
            this.txtAIDewC = new System.Windows.Forms.TextBox();
            this.picTF = new System.Windows.Forms.PictureBox();
            this.txtAIHumid = new System.Windows.Forms.TextBox();
            this.txtAITempC = new System.Windows.Forms.TextBox();
            this.btnHClearTempC = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.rdo1 = new System.Windows.Forms.RadioButton();
            this.rdo10 = new System.Windows.Forms.RadioButton();
            this.btnTVOC_Up_Offset = new System.Windows.Forms.Button();
            this.btnHCHO_Up_Offset = new System.Windows.Forms.Button();
            this.btnTVOC_Down_Offset = new System.Windows.Forms.Button();
            this.btnHCHO_Down_Offset = new System.Windows.Forms.Button();
            this.txtTVOCOffset = new System.Windows.Forms.TextBox();
            this.txtHCHOOffset = new System.Windows.Forms.TextBox();
            this.lbLAlm = new System.Windows.Forms.Label();
            this.btnHClearTVOC = new System.Windows.Forms.Button();
            this.btnHClearHCHO = new System.Windows.Forms.Button();
            this.lbHCHO = new System.Windows.Forms.Label();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.txtAITVOC = new System.Windows.Forms.TextBox();
            this.lbTVOC = new System.Windows.Forms.Label();
            this.txtAIHCHO = new System.Windows.Forms.TextBox();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.txtHLimitDewF = new System.Windows.Forms.TextBox();
            this.txtLLimitDewF = new System.Windows.Forms.TextBox();
            this.txtLLimitTempF = new System.Windows.Forms.TextBox();
            this.txtHLimitTempF = new System.Windows.Forms.TextBox();
            this.txtHLimitDewC = new System.Windows.Forms.TextBox();
            this.txtLLimitDewC = new System.Windows.Forms.TextBox();
            this.txtLLimitTempC = new System.Windows.Forms.TextBox();
            this.txtHLimitTempC = new System.Windows.Forms.TextBox();
            this.ckHTemF = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboModeTempF = new System.Windows.Forms.ComboBox();
            this.ckHDewF = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cboModeDewF = new System.Windows.Forms.ComboBox();
            this.ckHDewC = new System.Windows.Forms.CheckBox();
            this.ckHTemC = new System.Windows.Forms.CheckBox();
            this.ckHHum = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtLLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeDewC = new System.Windows.Forms.ComboBox();
            this.cboModeHumid = new System.Windows.Forms.ComboBox();
            this.txtHLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeTempC = new System.Windows.Forms.ComboBox();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.lbSec = new System.Windows.Forms.Label();
            this.txtBuzzer = new System.Windows.Forms.TextBox();
            this.lbAlmBuzzer = new System.Windows.Forms.Label();
            this.ckHTVOC = new System.Windows.Forms.CheckBox();
            this.lbTVOCppb = new System.Windows.Forms.Label();
            this.cboModeTVOC = new System.Windows.Forms.ComboBox();
            this.txtHLimitTVOC = new System.Windows.Forms.TextBox();
            this.ckHHCHO = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbHCHOppb = new System.Windows.Forms.Label();
            this.cboModeHCHO = new System.Windows.Forms.ComboBox();
            this.txtHLimitHCHO = new System.Windows.Forms.TextBox();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.lbLowLimit = new System.Windows.Forms.Label();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(818, 447);
            this.tbDO.Text = "DO";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.cKDO);
            this.panelDO.Controls.Add(this.lbDO);
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Location = new System.Drawing.Point(18, 12);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new System.Drawing.Size(498, 250);
            // 
            // cKDO
            // 
            this.cKDO.Location = new System.Drawing.Point(75, 16);
            this.cKDO.Name = "cKDO";
            this.cKDO.Size = new System.Drawing.Size(26, 22);
            this.cKDO.TabIndex = 83;
            this.cKDO.CheckStateChanged += new System.EventHandler(this.cKDO_CheckStateChanged);
            // 
            // lbDO
            // 
            this.lbDO.Location = new System.Drawing.Point(19, 16);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(37, 22);
            this.lbDO.Text = "DO";
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(293, 205);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 79;
            this.rdo_SA.Text = "Read Safe Value";
            this.rdo_SA.CheckedChanged += new System.EventHandler(this.rdo_SA_CheckedChanged);
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(295, 187);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 78;
            this.rdo_PO.Text = "Read Power On Value";
            this.rdo_PO.CheckedChanged += new System.EventHandler(this.rdo_PO_CheckedChanged);
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(295, 166);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(84, 20);
            this.rdo_DO.TabIndex = 77;
            this.rdo_DO.Text = "Read DO";
            this.rdo_DO.CheckedChanged += new System.EventHandler(this.rdo_DO_CheckedChanged);
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(19, 202);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(162, 26);
            this.btnSafeValue.TabIndex = 76;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(19, 166);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(162, 26);
            this.btnPowerOn.TabIndex = 75;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tbAlarm);
            this.tabAI.Controls.Add(this.tbDO);
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbLogger);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(9, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(826, 476);
            this.tabAI.TabIndex = 132;
            this.tabAI.SelectedIndexChanged += new System.EventHandler(this.tabAI_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(818, 447);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbBase
            // 
            this.lbBase.BackColor = System.Drawing.Color.White;
            this.lbBase.Location = new System.Drawing.Point(604, 280);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(120, 22);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(552, 324);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(224, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.lbHAlarmTVOC);
            this.tbAI.Controls.Add(this.lbHAlarmHCHO);
            this.tbAI.Controls.Add(this.panel1);
            this.tbAI.Controls.Add(this.panel2);
            this.tbAI.Controls.Add(this.lbLAlm);
            this.tbAI.Controls.Add(this.btnHClearTVOC);
            this.tbAI.Controls.Add(this.btnHClearHCHO);
            this.tbAI.Controls.Add(this.lbHCHO);
            this.tbAI.Controls.Add(this.lbHAlm);
            this.tbAI.Controls.Add(this.txtAITVOC);
            this.tbAI.Controls.Add(this.lbTVOC);
            this.tbAI.Controls.Add(this.txtAIHCHO);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(818, 447);
            this.tbAI.Text = "AI";
            // 
            // lbHAlarmTVOC
            // 
            this.lbHAlarmTVOC.Location = new System.Drawing.Point(593, 84);
            this.lbHAlarmTVOC.Name = "lbHAlarmTVOC";
            this.lbHAlarmTVOC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmHCHO
            // 
            this.lbHAlarmHCHO.Location = new System.Drawing.Point(592, 58);
            this.lbHAlarmHCHO.Name = "lbHAlarmHCHO";
            this.lbHAlarmHCHO.Size = new System.Drawing.Size(17, 17);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbHAlarmDewF);
            this.panel1.Controls.Add(this.lbHAlarmDewC);
            this.panel1.Controls.Add(this.lbHAlarmTempF);
            this.panel1.Controls.Add(this.lbHAlarmTempC);
            this.panel1.Controls.Add(this.lbHAlarmHumid);
            this.panel1.Controls.Add(this.lbLAlarmHumid);
            this.panel1.Controls.Add(this.lbLAlarmTempF);
            this.panel1.Controls.Add(this.lbLAlarmDewF);
            this.panel1.Controls.Add(this.lbLAlarmTempC);
            this.panel1.Controls.Add(this.lbLAlarmDewC);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btnLClearHumid);
            this.panel1.Controls.Add(this.txtAIDewF);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.txtAITempF);
            this.panel1.Controls.Add(this.btnHClearHumid);
            this.panel1.Controls.Add(this.btnLClearDewC);
            this.panel1.Controls.Add(this.btnLClearDewF);
            this.panel1.Controls.Add(this.btnHClearDewF);
            this.panel1.Controls.Add(this.btnHClearDewC);
            this.panel1.Controls.Add(this.btnLClearTempF);
            this.panel1.Controls.Add(this.btnHClearTempF);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.lbHumidity);
            this.panel1.Controls.Add(this.picDT);
            this.panel1.Controls.Add(this.picDTF);
            this.panel1.Controls.Add(this.btnLClearTempC);
            this.panel1.Controls.Add(this.picT);
            this.panel1.Controls.Add(this.lbDew);
            this.panel1.Controls.Add(this.txtAIDewC);
            this.panel1.Controls.Add(this.picTF);
            this.panel1.Controls.Add(this.txtAIHumid);
            this.panel1.Controls.Add(this.txtAITempC);
            this.panel1.Controls.Add(this.btnHClearTempC);
            this.panel1.Location = new System.Drawing.Point(0, 119);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(799, 175);
            // 
            // lbHAlarmDewF
            // 
            this.lbHAlarmDewF.Location = new System.Drawing.Point(593, 147);
            this.lbHAlarmDewF.Name = "lbHAlarmDewF";
            this.lbHAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmDewC
            // 
            this.lbHAlarmDewC.Location = new System.Drawing.Point(593, 122);
            this.lbHAlarmDewC.Name = "lbHAlarmDewC";
            this.lbHAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempF
            // 
            this.lbHAlarmTempF.Location = new System.Drawing.Point(593, 98);
            this.lbHAlarmTempF.Name = "lbHAlarmTempF";
            this.lbHAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmTempC
            // 
            this.lbHAlarmTempC.Location = new System.Drawing.Point(593, 72);
            this.lbHAlarmTempC.Name = "lbHAlarmTempC";
            this.lbHAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbHAlarmHumid
            // 
            this.lbHAlarmHumid.Location = new System.Drawing.Point(593, 46);
            this.lbHAlarmHumid.Name = "lbHAlarmHumid";
            this.lbHAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmHumid
            // 
            this.lbLAlarmHumid.Location = new System.Drawing.Point(447, 46);
            this.lbLAlarmHumid.Name = "lbLAlarmHumid";
            this.lbLAlarmHumid.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempF
            // 
            this.lbLAlarmTempF.Location = new System.Drawing.Point(447, 98);
            this.lbLAlarmTempF.Name = "lbLAlarmTempF";
            this.lbLAlarmTempF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewF
            // 
            this.lbLAlarmDewF.Location = new System.Drawing.Point(447, 147);
            this.lbLAlarmDewF.Name = "lbLAlarmDewF";
            this.lbLAlarmDewF.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmTempC
            // 
            this.lbLAlarmTempC.Location = new System.Drawing.Point(447, 72);
            this.lbLAlarmTempC.Name = "lbLAlarmTempC";
            this.lbLAlarmTempC.Size = new System.Drawing.Size(17, 17);
            // 
            // lbLAlarmDewC
            // 
            this.lbLAlarmDewC.Location = new System.Drawing.Point(447, 122);
            this.lbLAlarmDewC.Name = "lbLAlarmDewC";
            this.lbLAlarmDewC.Size = new System.Drawing.Size(17, 17);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(170, 19);
            this.label4.Text = "Dew Point Temperature";
            // 
            // btnLClearHumid
            // 
            this.btnLClearHumid.Location = new System.Drawing.Point(470, 45);
            this.btnLClearHumid.Name = "btnLClearHumid";
            this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnLClearHumid.TabIndex = 182;
            this.btnLClearHumid.Tag = "Humidity";
            this.btnLClearHumid.Text = "Clear Latch";
            this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // txtAIDewF
            // 
            this.txtAIDewF.Location = new System.Drawing.Point(208, 145);
            this.txtAIDewF.Name = "txtAIDewF";
            this.txtAIDewF.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewF.TabIndex = 288;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 19);
            this.label7.Text = "Temperature";
            // 
            // txtAITempF
            // 
            this.txtAITempF.Location = new System.Drawing.Point(208, 95);
            this.txtAITempF.Name = "txtAITempF";
            this.txtAITempF.Size = new System.Drawing.Size(99, 23);
            this.txtAITempF.TabIndex = 285;
            // 
            // btnHClearHumid
            // 
            this.btnHClearHumid.Location = new System.Drawing.Point(616, 45);
            this.btnHClearHumid.Name = "btnHClearHumid";
            this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHumid.TabIndex = 154;
            this.btnHClearHumid.Tag = "Humidity";
            this.btnHClearHumid.Text = "Clear Latch";
            this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearDewC
            // 
            this.btnLClearDewC.Location = new System.Drawing.Point(470, 120);
            this.btnLClearDewC.Name = "btnLClearDewC";
            this.btnLClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewC.TabIndex = 183;
            this.btnLClearDewC.Tag = "DewC";
            this.btnLClearDewC.Text = "Clear Latch";
            this.btnLClearDewC.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnLClearDewF
            // 
            this.btnLClearDewF.Location = new System.Drawing.Point(470, 145);
            this.btnLClearDewF.Name = "btnLClearDewF";
            this.btnLClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDewF.TabIndex = 281;
            this.btnLClearDewF.Tag = "DewF";
            this.btnLClearDewF.Text = "Clear Latch";
            this.btnLClearDewF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearDewF
            // 
            this.btnHClearDewF.Location = new System.Drawing.Point(616, 145);
            this.btnHClearDewF.Name = "btnHClearDewF";
            this.btnHClearDewF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewF.TabIndex = 280;
            this.btnHClearDewF.Tag = "DewF";
            this.btnHClearDewF.Text = "Clear Latch";
            this.btnHClearDewF.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearDewC
            // 
            this.btnHClearDewC.Location = new System.Drawing.Point(616, 120);
            this.btnHClearDewC.Name = "btnHClearDewC";
            this.btnHClearDewC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDewC.TabIndex = 155;
            this.btnHClearDewC.Tag = "DewC";
            this.btnHClearDewC.Text = "Clear Latch";
            this.btnHClearDewC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnLClearTempF
            // 
            this.btnLClearTempF.Location = new System.Drawing.Point(470, 95);
            this.btnLClearTempF.Name = "btnLClearTempF";
            this.btnLClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempF.TabIndex = 275;
            this.btnLClearTempF.Tag = "TemperatureF";
            this.btnLClearTempF.Text = "Clear Latch";
            this.btnLClearTempF.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // btnHClearTempF
            // 
            this.btnHClearTempF.Location = new System.Drawing.Point(616, 95);
            this.btnHClearTempF.Name = "btnHClearTempF";
            this.btnHClearTempF.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempF.TabIndex = 274;
            this.btnHClearTempF.Tag = "TemperatureF";
            this.btnHClearTempF.Text = "Clear Latch";
            this.btnHClearTempF.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 70);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 19);
            this.label11.Text = "Temperature";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.rdo01th);
            this.panel3.Controls.Add(this.rdo1th);
            this.panel3.Controls.Add(this.btnHumidityUp);
            this.panel3.Controls.Add(this.btnHumidityDown);
            this.panel3.Controls.Add(this.txtHumidityOffset);
            this.panel3.Controls.Add(this.btnTemperatureUp);
            this.panel3.Controls.Add(this.btnTemperatureDown);
            this.panel3.Controls.Add(this.txtTemperatureOffset);
            this.panel3.Location = new System.Drawing.Point(314, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(120, 153);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 19);
            this.label5.Text = "Degree of offset";
            // 
            // rdo01th
            // 
            this.rdo01th.Location = new System.Drawing.Point(58, 23);
            this.rdo01th.Name = "rdo01th";
            this.rdo01th.Size = new System.Drawing.Size(48, 19);
            this.rdo01th.TabIndex = 291;
            this.rdo01th.TabStop = false;
            this.rdo01th.Text = "0.1";
            // 
            // rdo1th
            // 
            this.rdo1th.Checked = true;
            this.rdo1th.Location = new System.Drawing.Point(8, 23);
            this.rdo1th.Name = "rdo1th";
            this.rdo1th.Size = new System.Drawing.Size(44, 19);
            this.rdo1th.TabIndex = 290;
            this.rdo1th.Text = "1";
            // 
            // btnHumidityUp
            // 
            this.btnHumidityUp.Location = new System.Drawing.Point(10, 45);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click += new System.EventHandler(this.btnHumidityUp_Click);
            // 
            // btnHumidityDown
            // 
            this.btnHumidityDown.Location = new System.Drawing.Point(31, 45);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click += new System.EventHandler(this.btnHumidityDown_Click);
            // 
            // txtHumidityOffset
            // 
            this.txtHumidityOffset.Location = new System.Drawing.Point(51, 45);
            this.txtHumidityOffset.Name = "txtHumidityOffset";
            this.txtHumidityOffset.Size = new System.Drawing.Size(59, 23);
            this.txtHumidityOffset.TabIndex = 12;
            // 
            // btnTemperatureUp
            // 
            this.btnTemperatureUp.Location = new System.Drawing.Point(10, 70);
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Location = new System.Drawing.Point(31, 70);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
            // 
            // txtTemperatureOffset
            // 
            this.txtTemperatureOffset.Location = new System.Drawing.Point(51, 70);
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTemperatureOffset.TabIndex = 15;
            // 
            // lbHumidity
            // 
            this.lbHumidity.Location = new System.Drawing.Point(10, 45);
            this.lbHumidity.Name = "lbHumidity";
            this.lbHumidity.Size = new System.Drawing.Size(116, 19);
            this.lbHumidity.Text = "Humidity (%)";
            // 
            // picDT
            // 
            this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
            this.picDT.Location = new System.Drawing.Point(184, 122);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 20);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(184, 145);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnLClearTempC
            // 
            this.btnLClearTempC.Location = new System.Drawing.Point(470, 70);
            this.btnLClearTempC.Name = "btnLClearTempC";
            this.btnLClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTempC.TabIndex = 181;
            this.btnLClearTempC.Tag = "TemperatureC";
            this.btnLClearTempC.Text = "Clear Latch";
            this.btnLClearTempC.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(184, 70);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(10, 120);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(170, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // txtAIDewC
            // 
            this.txtAIDewC.Location = new System.Drawing.Point(208, 120);
            this.txtAIDewC.Name = "txtAIDewC";
            this.txtAIDewC.Size = new System.Drawing.Size(99, 23);
            this.txtAIDewC.TabIndex = 8;
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(184, 95);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(208, 45);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // txtAITempC
            // 
            this.txtAITempC.Location = new System.Drawing.Point(208, 70);
            this.txtAITempC.Name = "txtAITempC";
            this.txtAITempC.Size = new System.Drawing.Size(99, 23);
            this.txtAITempC.TabIndex = 227;
            // 
            // btnHClearTempC
            // 
            this.btnHClearTempC.Location = new System.Drawing.Point(616, 70);
            this.btnHClearTempC.Name = "btnHClearTempC";
            this.btnHClearTempC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTempC.TabIndex = 153;
            this.btnHClearTempC.Tag = "TemperatureC";
            this.btnHClearTempC.Text = "Clear Latch";
            this.btnHClearTempC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.rdo1);
            this.panel2.Controls.Add(this.rdo10);
            this.panel2.Controls.Add(this.btnTVOC_Up_Offset);
            this.panel2.Controls.Add(this.btnHCHO_Up_Offset);
            this.panel2.Controls.Add(this.btnTVOC_Down_Offset);
            this.panel2.Controls.Add(this.btnHCHO_Down_Offset);
            this.panel2.Controls.Add(this.txtTVOCOffset);
            this.panel2.Controls.Add(this.txtHCHOOffset);
            this.panel2.Location = new System.Drawing.Point(316, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(118, 111);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(108, 19);
            this.label8.Text = "Degree of offset";
            // 
            // rdo1
            // 
            this.rdo1.Location = new System.Drawing.Point(60, 33);
            this.rdo1.Name = "rdo1";
            this.rdo1.Size = new System.Drawing.Size(48, 19);
            this.rdo1.TabIndex = 211;
            this.rdo1.TabStop = false;
            this.rdo1.Text = "1";
            // 
            // rdo10
            // 
            this.rdo10.Checked = true;
            this.rdo10.Location = new System.Drawing.Point(10, 33);
            this.rdo10.Name = "rdo10";
            this.rdo10.Size = new System.Drawing.Size(44, 19);
            this.rdo10.TabIndex = 210;
            this.rdo10.Text = "10";
            // 
            // btnTVOC_Up_Offset
            // 
            this.btnTVOC_Up_Offset.Location = new System.Drawing.Point(10, 81);
            this.btnTVOC_Up_Offset.Name = "btnTVOC_Up_Offset";
            this.btnTVOC_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnTVOC_Up_Offset.TabIndex = 206;
            this.btnTVOC_Up_Offset.Tag = "0";
            this.btnTVOC_Up_Offset.Text = "+";
            this.btnTVOC_Up_Offset.Click += new System.EventHandler(this.SetTVOCOffset);
            // 
            // btnHCHO_Up_Offset
            // 
            this.btnHCHO_Up_Offset.Location = new System.Drawing.Point(10, 56);
            this.btnHCHO_Up_Offset.Name = "btnHCHO_Up_Offset";
            this.btnHCHO_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnHCHO_Up_Offset.TabIndex = 206;
            this.btnHCHO_Up_Offset.Tag = "0";
            this.btnHCHO_Up_Offset.Text = "+";
            this.btnHCHO_Up_Offset.Click += new System.EventHandler(this.SetHCHOOffset);
            // 
            // btnTVOC_Down_Offset
            // 
            this.btnTVOC_Down_Offset.Location = new System.Drawing.Point(31, 81);
            this.btnTVOC_Down_Offset.Name = "btnTVOC_Down_Offset";
            this.btnTVOC_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnTVOC_Down_Offset.TabIndex = 207;
            this.btnTVOC_Down_Offset.Tag = "1";
            this.btnTVOC_Down_Offset.Text = "-";
            this.btnTVOC_Down_Offset.Click += new System.EventHandler(this.SetTVOCOffset);
            // 
            // btnHCHO_Down_Offset
            // 
            this.btnHCHO_Down_Offset.Location = new System.Drawing.Point(31, 56);
            this.btnHCHO_Down_Offset.Name = "btnHCHO_Down_Offset";
            this.btnHCHO_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnHCHO_Down_Offset.TabIndex = 207;
            this.btnHCHO_Down_Offset.Tag = "1";
            this.btnHCHO_Down_Offset.Text = "-";
            this.btnHCHO_Down_Offset.Click += new System.EventHandler(this.SetHCHOOffset);
            // 
            // txtTVOCOffset
            // 
            this.txtTVOCOffset.Location = new System.Drawing.Point(52, 81);
            this.txtTVOCOffset.Name = "txtTVOCOffset";
            this.txtTVOCOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTVOCOffset.TabIndex = 208;
            // 
            // txtHCHOOffset
            // 
            this.txtHCHOOffset.Location = new System.Drawing.Point(52, 56);
            this.txtHCHOOffset.Name = "txtHCHOOffset";
            this.txtHCHOOffset.Size = new System.Drawing.Size(59, 23);
            this.txtHCHOOffset.TabIndex = 208;
            // 
            // lbLAlm
            // 
            this.lbLAlm.Location = new System.Drawing.Point(442, 14);
            this.lbLAlm.Name = "lbLAlm";
            this.lbLAlm.Size = new System.Drawing.Size(87, 19);
            this.lbLAlm.Text = "Low Alarm ";
            // 
            // btnHClearTVOC
            // 
            this.btnHClearTVOC.Location = new System.Drawing.Point(616, 81);
            this.btnHClearTVOC.Name = "btnHClearTVOC";
            this.btnHClearTVOC.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTVOC.TabIndex = 156;
            this.btnHClearTVOC.Tag = "TVOC";
            this.btnHClearTVOC.Text = "Clear Latch";
            this.btnHClearTVOC.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearHCHO
            // 
            this.btnHClearHCHO.Location = new System.Drawing.Point(616, 56);
            this.btnHClearHCHO.Name = "btnHClearHCHO";
            this.btnHClearHCHO.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHCHO.TabIndex = 156;
            this.btnHClearHCHO.Tag = "HCHO";
            this.btnHClearHCHO.Text = "Clear Latch";
            this.btnHClearHCHO.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHCHO
            // 
            this.lbHCHO.Location = new System.Drawing.Point(10, 56);
            this.lbHCHO.Name = "lbHCHO";
            this.lbHCHO.Size = new System.Drawing.Size(94, 19);
            this.lbHCHO.Text = "HCHO (ppb)";
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(594, 14);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(91, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // txtAITVOC
            // 
            this.txtAITVOC.Location = new System.Drawing.Point(208, 81);
            this.txtAITVOC.Name = "txtAITVOC";
            this.txtAITVOC.Size = new System.Drawing.Size(99, 23);
            this.txtAITVOC.TabIndex = 119;
            // 
            // lbTVOC
            // 
            this.lbTVOC.Location = new System.Drawing.Point(10, 81);
            this.lbTVOC.Name = "lbTVOC";
            this.lbTVOC.Size = new System.Drawing.Size(94, 19);
            this.lbTVOC.Text = "TVOC (ppb)";
            // 
            // txtAIHCHO
            // 
            this.txtAIHCHO.Location = new System.Drawing.Point(208, 56);
            this.txtAIHCHO.Name = "txtAIHCHO";
            this.txtAIHCHO.Size = new System.Drawing.Size(99, 23);
            this.txtAIHCHO.TabIndex = 119;
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.txtHLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitDewF);
            this.tbAlarm.Controls.Add(this.txtLLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitTempF);
            this.tbAlarm.Controls.Add(this.txtHLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitDewC);
            this.tbAlarm.Controls.Add(this.txtLLimitTempC);
            this.tbAlarm.Controls.Add(this.txtHLimitTempC);
            this.tbAlarm.Controls.Add(this.ckHTemF);
            this.tbAlarm.Controls.Add(this.label10);
            this.tbAlarm.Controls.Add(this.cboModeTempF);
            this.tbAlarm.Controls.Add(this.ckHDewF);
            this.tbAlarm.Controls.Add(this.label9);
            this.tbAlarm.Controls.Add(this.cboModeDewF);
            this.tbAlarm.Controls.Add(this.ckHDewC);
            this.tbAlarm.Controls.Add(this.ckHTemC);
            this.tbAlarm.Controls.Add(this.ckHHum);
            this.tbAlarm.Controls.Add(this.label13);
            this.tbAlarm.Controls.Add(this.label14);
            this.tbAlarm.Controls.Add(this.label15);
            this.tbAlarm.Controls.Add(this.txtLLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeDewC);
            this.tbAlarm.Controls.Add(this.cboModeHumid);
            this.tbAlarm.Controls.Add(this.txtHLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeTempC);
            this.tbAlarm.Controls.Add(this.cboBuzzer);
            this.tbAlarm.Controls.Add(this.lbSec);
            this.tbAlarm.Controls.Add(this.txtBuzzer);
            this.tbAlarm.Controls.Add(this.lbAlmBuzzer);
            this.tbAlarm.Controls.Add(this.ckHTVOC);
            this.tbAlarm.Controls.Add(this.lbTVOCppb);
            this.tbAlarm.Controls.Add(this.cboModeTVOC);
            this.tbAlarm.Controls.Add(this.txtHLimitTVOC);
            this.tbAlarm.Controls.Add(this.ckHHCHO);
            this.tbAlarm.Controls.Add(this.label3);
            this.tbAlarm.Controls.Add(this.lbHCHOppb);
            this.tbAlarm.Controls.Add(this.cboModeHCHO);
            this.tbAlarm.Controls.Add(this.txtHLimitHCHO);
            this.tbAlarm.Controls.Add(this.btnSetAlarm);
            this.tbAlarm.Controls.Add(this.lbLowLimit);
            this.tbAlarm.Controls.Add(this.lbAlarmMode);
            this.tbAlarm.Controls.Add(this.lbHighLimit);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(818, 447);
            this.tbAlarm.Text = "Alarm";
            // 
            // txtHLimitDewF
            // 
            this.txtHLimitDewF.Location = new System.Drawing.Point(399, 205);
            this.txtHLimitDewF.Name = "txtHLimitDewF";
            this.txtHLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewF.TabIndex = 519;
            this.txtHLimitDewF.Tag = "HiDF";
            this.txtHLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitDewF
            // 
            this.txtLLimitDewF.Location = new System.Drawing.Point(311, 205);
            this.txtLLimitDewF.Name = "txtLLimitDewF";
            this.txtLLimitDewF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewF.TabIndex = 518;
            this.txtLLimitDewF.Tag = "LoDF";
            this.txtLLimitDewF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtLLimitTempF
            // 
            this.txtLLimitTempF.Location = new System.Drawing.Point(311, 153);
            this.txtLLimitTempF.Name = "txtLLimitTempF";
            this.txtLLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempF.TabIndex = 517;
            this.txtLLimitTempF.Tag = "LoTF";
            this.txtLLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitTempF
            // 
            this.txtHLimitTempF.Location = new System.Drawing.Point(399, 153);
            this.txtHLimitTempF.Name = "txtHLimitTempF";
            this.txtHLimitTempF.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempF.TabIndex = 516;
            this.txtHLimitTempF.Tag = "HiTF";
            this.txtHLimitTempF.TextChanged += new System.EventHandler(this.TempFToC);
            // 
            // txtHLimitDewC
            // 
            this.txtHLimitDewC.Location = new System.Drawing.Point(399, 179);
            this.txtHLimitDewC.Name = "txtHLimitDewC";
            this.txtHLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDewC.TabIndex = 515;
            this.txtHLimitDewC.Tag = "HiDC";
            this.txtHLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitDewC
            // 
            this.txtLLimitDewC.Location = new System.Drawing.Point(311, 179);
            this.txtLLimitDewC.Name = "txtLLimitDewC";
            this.txtLLimitDewC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDewC.TabIndex = 514;
            this.txtLLimitDewC.Tag = "LoDC";
            this.txtLLimitDewC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtLLimitTempC
            // 
            this.txtLLimitTempC.Location = new System.Drawing.Point(311, 127);
            this.txtLLimitTempC.Name = "txtLLimitTempC";
            this.txtLLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTempC.TabIndex = 513;
            this.txtLLimitTempC.Tag = "LoTC";
            this.txtLLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // txtHLimitTempC
            // 
            this.txtHLimitTempC.Location = new System.Drawing.Point(399, 127);
            this.txtHLimitTempC.Name = "txtHLimitTempC";
            this.txtHLimitTempC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTempC.TabIndex = 512;
            this.txtHLimitTempC.Tag = "HiTC";
            this.txtHLimitTempC.TextChanged += new System.EventHandler(this.TempCToF);
            // 
            // ckHTemF
            // 
            this.ckHTemF.Location = new System.Drawing.Point(508, 153);
            this.ckHTemF.Name = "ckHTemF";
            this.ckHTemF.Size = new System.Drawing.Size(25, 17);
            this.ckHTemF.TabIndex = 511;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 153);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 19);
            this.label10.Text = "Temperature (F)";
            // 
            // cboModeTempF
            // 
            this.cboModeTempF.Items.Add("Disable");
            this.cboModeTempF.Items.Add("Momentary");
            this.cboModeTempF.Items.Add("Latch");
            this.cboModeTempF.Location = new System.Drawing.Point(216, 153);
            this.cboModeTempF.Name = "cboModeTempF";
            this.cboModeTempF.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempF.TabIndex = 510;
            this.cboModeTempF.SelectedIndexChanged += new System.EventHandler(this.cboModeTempF_SelectedIndexChanged);
            // 
            // ckHDewF
            // 
            this.ckHDewF.Location = new System.Drawing.Point(508, 205);
            this.ckHDewF.Name = "ckHDewF";
            this.ckHDewF.Size = new System.Drawing.Size(25, 17);
            this.ckHDewF.TabIndex = 509;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 205);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(186, 19);
            this.label9.Text = "Dew Point Temperature (F)";
            // 
            // cboModeDewF
            // 
            this.cboModeDewF.Items.Add("Disable");
            this.cboModeDewF.Items.Add("Momentary");
            this.cboModeDewF.Items.Add("Latch");
            this.cboModeDewF.Location = new System.Drawing.Point(216, 205);
            this.cboModeDewF.Name = "cboModeDewF";
            this.cboModeDewF.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewF.TabIndex = 508;
            this.cboModeDewF.SelectedIndexChanged += new System.EventHandler(this.cboModeDewF_SelectedIndexChanged);
            // 
            // ckHDewC
            // 
            this.ckHDewC.Location = new System.Drawing.Point(508, 179);
            this.ckHDewC.Name = "ckHDewC";
            this.ckHDewC.Size = new System.Drawing.Size(25, 17);
            this.ckHDewC.TabIndex = 507;
            // 
            // ckHTemC
            // 
            this.ckHTemC.Location = new System.Drawing.Point(508, 127);
            this.ckHTemC.Name = "ckHTemC";
            this.ckHTemC.Size = new System.Drawing.Size(25, 17);
            this.ckHTemC.TabIndex = 506;
            // 
            // ckHHum
            // 
            this.ckHHum.Location = new System.Drawing.Point(508, 101);
            this.ckHHum.Name = "ckHHum";
            this.ckHHum.Size = new System.Drawing.Size(25, 17);
            this.ckHHum.TabIndex = 505;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 101);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(114, 19);
            this.label13.Text = "Humidity (%)";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(12, 179);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(186, 19);
            this.label14.Text = "Dew Point Temperature (C)";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 127);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(136, 19);
            this.label15.Text = "Temperature (C)";
            // 
            // txtLLimitHumid
            // 
            this.txtLLimitHumid.Location = new System.Drawing.Point(311, 101);
            this.txtLLimitHumid.Name = "txtLLimitHumid";
            this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitHumid.TabIndex = 504;
            // 
            // cboModeDewC
            // 
            this.cboModeDewC.Items.Add("Disable");
            this.cboModeDewC.Items.Add("Momentary");
            this.cboModeDewC.Items.Add("Latch");
            this.cboModeDewC.Location = new System.Drawing.Point(216, 179);
            this.cboModeDewC.Name = "cboModeDewC";
            this.cboModeDewC.Size = new System.Drawing.Size(91, 23);
            this.cboModeDewC.TabIndex = 503;
            this.cboModeDewC.SelectedIndexChanged += new System.EventHandler(this.cboModeDewC_SelectedIndexChanged);
            // 
            // cboModeHumid
            // 
            this.cboModeHumid.Items.Add("Disable");
            this.cboModeHumid.Items.Add("Momentary");
            this.cboModeHumid.Items.Add("Latch");
            this.cboModeHumid.Location = new System.Drawing.Point(216, 101);
            this.cboModeHumid.Name = "cboModeHumid";
            this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
            this.cboModeHumid.TabIndex = 502;
            // 
            // txtHLimitHumid
            // 
            this.txtHLimitHumid.Location = new System.Drawing.Point(399, 101);
            this.txtHLimitHumid.Name = "txtHLimitHumid";
            this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHumid.TabIndex = 501;
            // 
            // cboModeTempC
            // 
            this.cboModeTempC.Items.Add("Disable");
            this.cboModeTempC.Items.Add("Momentary");
            this.cboModeTempC.Items.Add("Latch");
            this.cboModeTempC.Location = new System.Drawing.Point(216, 127);
            this.cboModeTempC.Name = "cboModeTempC";
            this.cboModeTempC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTempC.TabIndex = 500;
            this.cboModeTempC.SelectedIndexChanged += new System.EventHandler(this.cboModeTempC_SelectedIndexChanged);
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.Add("0~250 Sec");
            this.cboBuzzer.Items.Add("Continuously");
            this.cboBuzzer.Location = new System.Drawing.Point(216, 267);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(91, 23);
            this.cboBuzzer.TabIndex = 260;
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(403, 267);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(90, 19);
            this.lbSec.Text = "0 ~ 250 sec";
            // 
            // txtBuzzer
            // 
            this.txtBuzzer.Location = new System.Drawing.Point(314, 267);
            this.txtBuzzer.Name = "txtBuzzer";
            this.txtBuzzer.Size = new System.Drawing.Size(82, 23);
            this.txtBuzzer.TabIndex = 259;
            // 
            // lbAlmBuzzer
            // 
            this.lbAlmBuzzer.Location = new System.Drawing.Point(12, 267);
            this.lbAlmBuzzer.Name = "lbAlmBuzzer";
            this.lbAlmBuzzer.Size = new System.Drawing.Size(171, 19);
            this.lbAlmBuzzer.Text = " Buzzer On Alarm Time";
            // 
            // ckHTVOC
            // 
            this.ckHTVOC.Location = new System.Drawing.Point(508, 66);
            this.ckHTVOC.Name = "ckHTVOC";
            this.ckHTVOC.Size = new System.Drawing.Size(25, 17);
            this.ckHTVOC.TabIndex = 225;
            // 
            // lbTVOCppb
            // 
            this.lbTVOCppb.Location = new System.Drawing.Point(12, 64);
            this.lbTVOCppb.Name = "lbTVOCppb";
            this.lbTVOCppb.Size = new System.Drawing.Size(94, 19);
            this.lbTVOCppb.Text = "TVOC (ppb)";
            // 
            // cboModeTVOC
            // 
            this.cboModeTVOC.Items.Add("Disable");
            this.cboModeTVOC.Items.Add("Momentary");
            this.cboModeTVOC.Items.Add("Latch");
            this.cboModeTVOC.Location = new System.Drawing.Point(216, 64);
            this.cboModeTVOC.Name = "cboModeTVOC";
            this.cboModeTVOC.Size = new System.Drawing.Size(91, 23);
            this.cboModeTVOC.TabIndex = 224;
            // 
            // txtHLimitTVOC
            // 
            this.txtHLimitTVOC.Location = new System.Drawing.Point(399, 63);
            this.txtHLimitTVOC.Name = "txtHLimitTVOC";
            this.txtHLimitTVOC.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTVOC.TabIndex = 223;
            // 
            // ckHHCHO
            // 
            this.ckHHCHO.Location = new System.Drawing.Point(508, 40);
            this.ckHHCHO.Name = "ckHHCHO";
            this.ckHHCHO.Size = new System.Drawing.Size(25, 17);
            this.ckHHCHO.TabIndex = 205;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(499, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 20);
            this.label3.Text = "Alarm Buzzer On";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHCHOppb
            // 
            this.lbHCHOppb.Location = new System.Drawing.Point(12, 38);
            this.lbHCHOppb.Name = "lbHCHOppb";
            this.lbHCHOppb.Size = new System.Drawing.Size(94, 19);
            this.lbHCHOppb.Text = "HCHO (ppb)";
            // 
            // cboModeHCHO
            // 
            this.cboModeHCHO.Items.Add("Disable");
            this.cboModeHCHO.Items.Add("Momentary");
            this.cboModeHCHO.Items.Add("Latch");
            this.cboModeHCHO.Location = new System.Drawing.Point(216, 38);
            this.cboModeHCHO.Name = "cboModeHCHO";
            this.cboModeHCHO.Size = new System.Drawing.Size(91, 23);
            this.cboModeHCHO.TabIndex = 140;
            // 
            // txtHLimitHCHO
            // 
            this.txtHLimitHCHO.Location = new System.Drawing.Point(399, 37);
            this.txtHLimitHCHO.Name = "txtHLimitHCHO";
            this.txtHLimitHCHO.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHCHO.TabIndex = 139;
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(499, 259);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
            this.btnSetAlarm.TabIndex = 126;
            this.btnSetAlarm.Text = "Set Alarm Configurations";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // lbLowLimit
            // 
            this.lbLowLimit.Location = new System.Drawing.Point(314, 9);
            this.lbLowLimit.Name = "lbLowLimit";
            this.lbLowLimit.Size = new System.Drawing.Size(77, 20);
            this.lbLowLimit.Text = "Low Limit";
            this.lbLowLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(217, 9);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(83, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(400, 9);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            this.lbHighLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(818, 447);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(818, 447);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(818, 447);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(818, 447);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(818, 447);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(755, 322);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(13, 485);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 133;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 519);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(844, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmCL204
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(844, 543);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCL204";
            this.Text = "frmLC204";
            this.Load += new System.EventHandler(this.frmCL204_Load);
            this.Activated += new System.EventHandler(this.frmCL204_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmCL204_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmCL204_MouseMove);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Removes the About tab, places the Set button, sizes the window, loads the UI text and
        /// reads all current settings before starting the refresh timer.
        /// </summary>
        private void frmCL204_Load(object sender, System.EventArgs e)
        {
            this.tabAI.Controls.Remove(this.tbAbout);
            // For a remote module with gIO.module.ru87K false, the Set button leaves the
            // Configuration tab and sits beside Exit as "Write Configurations to I/O Module", with
            // an iniComment control to its right. Otherwise it goes to the tab's bottom-right
            // corner, 30 pixels in.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    this.tbConfiguration.Controls.Remove(this.btnSetting);
                    this.Controls.Add(this.btnSetting);
                    this.btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    this.btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    this.btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                this.btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            this.btnSetting.Height = btnExit.Height;
            // The window fits the Exit button plus the status bar; at the designer sizes of 485,
            // 28 and 24 the height is 572.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

            uiCtrl.GetUIText();
            // The English UI text is saved once per gIO, and LangSaved stops later loads from
            // saving it again.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            this.LoadConfig(gIO);
            this.GetTemperatureOffset();
            this.GetHumidityOffset();
            this.GetHCHOOffset();
            this.GetTVOCOffset();
            this.GetAlarmConfig();
            this.GetPowerOnSafeConfig();

            string ipInfo = string.Empty;
            if (gIO.useProtocol == 2)
                ipInfo = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";

            // A remote module's title shows the ID, the firmware and "Offline Configuration"; an
            // offline module's title shows the ID and "Offline Configuration". An online title
            // adds the IP and port in front when the protocol is 2.
            if (gIO.isRemote)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = ipInfo + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";

            this.rdo1th.Checked = true;
            this.summary.UpdateSummarize();
            // The first interval is 2000; each tmrRefresh_Tick then resets it from the duration of
            // the last pass.
            if (gIO.doModel)
            {
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Restores and focuses the window. gotFocus is set on the fifth call, or earlier after a
        /// mouse movement or a tab change, and Var.ui_activated is cleared when that happens.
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
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Starts monitoring on the first activation only. It raises the activate event, enables
        /// events and DO writes, sets runFlag and runs one pass at once, even when tmrRefresh is
        /// not enabled.
        /// </summary>
        private void frmCL204_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Polls after a close attempt found a pass still running. Once gIO.updateFinished is true,
        /// it sets gIO.quit, saves the Modbus or DCON pool in debug mode, marks the form as ready
        /// to shut down and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                            gIO.SaveModbusPool(true, false);
                        else
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < 1)
                        gIO.SaveDCONPool(true, false);
                }
                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops monitoring and waits 100 ms. If no pass is running, it finishes the shutdown and
        /// removes the event handlers; otherwise timer1 completes the shutdown later. The close
        /// itself is not cancelled here.
        /// </summary>
        private void frmCL204_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
                            gIO.SaveModbusPool(true, false);
                        else
                            gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < 1)
                        gIO.SaveDCONPool(true, false);
                }
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    // Removing with a new delegate works because delegates compare equal when they
                    // share the same target and method.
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

        /// <summary>
        /// Reads the HCHO offset, formatted in the same way as the TVOC offset.
        /// </summary>
        private void GetHCHOOffset()
        {
            short ret = (short)0;
            double value = (double)0;
            CmdDebug cmdD = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmdD, ref value, SensorType.HCHO);
            if (ret == (short)0)
            {
                this.txtHCHOOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        /// <summary>
        /// The HCHO counterpart of SetTVOCOffset: Tag "0" adds and other tags subtract, by 10 or 1
        /// depending on rdo10, and the module value is then read back.
        /// </summary>
        private void SetHCHOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                double value = System.Convert.ToDouble(txtHCHOOffset.Text);
                String tag = ((Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (this.rdo10.Checked)
                        value = value + 10.0;
                    else
                        value = value + 1.0;
                }
                else
                {
                    if (this.rdo10.Checked)
                        value = value - 10.0;
                    else
                        value = value - 1.0;
                }

                short ret = (short)0;
                CmdDebug cmdD = new CmdDebug("SetHCHOOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmdD, value, SensorType.HCHO);
                if (ret == (short)0) this.GetHCHOOffset();
            }
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Rebuilds the summary tab from the module.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.summary.UpdateSummarize();
        }

        /// <summary>
        /// Radio changes need no work here, because UpdateAlarmDO reads the radio state on every
        /// monitor pass.
        /// </summary>
        private void rdo_PO_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rdo_DO_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rdo_SA_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the I/O summary through gIO.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse movement counts as user input for UI_Activated.
        /// </summary>
        private void frmCL204_MouseMove(object sender, MouseEventArgs e)
        {
            this.keyPressed = true;
        }

        /// <summary>
        /// A tab change lets the next UI_Activated call set gotFocus.
        /// </summary>
        private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }
        /// <summary>
        /// Skips the pass while a button handler holds Var.waitFlag or while gIO.stopUpdate is set.
        /// Otherwise it runs one pass and adapts the interval; for example, a 350-tick pass gives
        /// an Interval of 450.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                // Var.canUpdate is cleared on every tick where no wait is pending, whether or not
                // a pass then runs.
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    this.RunMonitor();
                    Var.maxLooptime = this.gIO.oneLoopTime + 100;
                    this.tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        private void cboModeTempC_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private void cboModeTempF_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private void cboModeDewC_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private void cboModeDewF_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }
    }
}
