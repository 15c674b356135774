/*
 * A Windows Forms window that configures and monitors one sensor module through the shared CIO
 * object. It reads the ambient channel (lux, or an NH3 or H2S gas value), humidity, temperature
 * and dew point, and sets sensor offsets, alarm modes and limits, buzzer settings, digital outputs
 * and their power-on and safe values. The constructor calls ConfigID, which picks channel numbers,
 * tabs and child controls from the module ID held by FormUICtrl; the Load handler then reads
 * offsets and alarm settings from the module. Polling runs in RunMonitor, started once by the
 * Activated handler and, when gIO.doModel is set, driven by tmrRefresh. Button handlers raise
 * Var.waitFlag so tmrRefresh skips its passes while they talk to the module. Closing stops the
 * polling and finishes shutdown either at once or later from timer1, once gIO.updateFinished is
 * true.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
	public partial class frmDL110 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared I/O context: every protocol call goes through it, and its useProtocol, isOffline
		/// and isRemote flags steer most branches in this form.
		/// </summary>
		public CIO gIO;
        /// <summary>
        /// These child controls stay null until ConfigID (or, for iniCtrl, the Load handler)
        /// creates them for a matching module ID or protocol.
        /// </summary>
        private dipSwCtrl dipSW = null;
        private ConfigCtrl ioConfig = null;
        private WDTCtrl wdt = null;
        private logCtrl log = null;
        private iniComment iniCtrl = null;
        private wifiConfig wifiCtrl = null;
        private bleCtrl ble = null;

        /// <summary>
        /// Holds the module ID string, the AI and DO channel counts and the firmware value that the
        /// substring tests throughout this form read.
        /// </summary>
        private FormUICtrl uiCtrl = null;
        /// <summary>
        /// Both are created in the constructor and hosted on the Commands Log and Summary tabs;
        /// OnConfigEvent feeds evLog and refreshes summary.
        /// </summary>
        private eventLog evLog = null;
        private SummaryCtrl summary = null;


        /// <summary>
        /// Four captions that ConfigID places beside the DIP switches and RunMonitor fills with
        /// cfgStr or staticStr text; they stay null when no switch control is built.
        /// </summary>
        Label[] lbBit = new Label[4];
		/// <summary>
		/// Tells RunMonitor whether to poll the switches; ConfigID sets it false only for IDs that
		/// contain "DL" but not "CL".
		/// </summary>
		bool hasDipSW = true;
		/// <summary>
		/// Filled by dipSW.UpdateDipSwich; the monitor compares slots 0 to 5 with 1 to choose each
		/// caption.
		/// </summary>
		byte[] dipArray = new byte[16];
		/// <summary>
		/// The four hardware values are written by reference on each switch read; only
		/// hardwareConfig is used here, passed on to ioConfig.UpdateHardwareConfigUI.
		/// </summary>
		Int32 hardwareAddress = 0;
		bool hardwareConfig = false;
		int hardwareFormat = 0;
		int hardwareTypeCode = 0;

		/// <summary>
		/// Receive the module's TT and FF values when UIRefresh calls ioConfig.GetConfig.
		/// </summary>
		byte useTT=0, useFF=0;

		bool hasWDT = false;
		private System.Windows.Forms.Button btnLux_Up_Offset;
        private System.Windows.Forms.Button btnLux_Down_Offset;
		bool multiTypeCode = false;
		/// <summary>
		/// Set by LoadConfig to the low two bits of gIO.FF.
		/// </summary>
		Int16 useDataFormat = 0;
		/// <summary>
		/// Name and version of the executing assembly, filled by the constructor.
		/// </summary>
		public string assemName = string.Empty;
		public string assemVer = string.Empty;

        /// <summary>
        /// Set true by the shutdown paths together with canShutdown.
        /// </summary>
        public bool updateFinished = true;
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Timer tmrRefresh;

        /// <summary>
        /// Tick value at the start of the latest RunMonitor pass; used for gIO.oneLoopTime and for
        /// the method's return value.
        /// </summary>
        double startLoopTime = 0.0;

        /// <summary>
        /// Becomes true once shutdown has finished, either in the Closing handler or later in
        /// timer1_Tick.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated once enough activations or a user action have been seen.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// Makes the Activated handler's start-up work run only on the first activation.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates OnConfigEvent, OnExceptionMessage and WriteDOBit. The DO and alarm reads clear it
        /// while they run, so check boxes they tick do not write outputs back to the module.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Keeps RunMonitor passes and the RunModel loop running; Exit, Close and a grade 2 config
        /// event clear it.
        /// </summary>
        private bool runFlag = false;
        private bool OfflineFlag = false;

        /// <summary>
        /// Passed unchanged to the ConfigCtrl constructor in ConfigID.
        /// </summary>
        bool supportParity = true;
        bool supportDelay = true;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = true;

        bool editable = false;

		/// <summary>
		/// Last DO mask written while offline; GetAlarmDIOStatus shows it instead of reading the
		/// module.
		/// </summary>
		uint OffLineDO = 0;

        /// <summary>
        /// One byte per DO channel, 0 or 1, with index i matching output i.
        /// </summary>
        byte[] doBit = new byte[4];
        /// <summary>
        /// Power-on and safe DO masks from the last read, or from a successful write.
        /// </summary>
        ushort powerONValue = 0;
        ushort safeValue = 0;

		/// <summary>
		/// Per-channel bits of the power-on and safe masks, unpacked from the values read and
		/// packed again by SetPowerOnSafeValue.
		/// </summary>
		public byte[] powerOnBit = new byte[4];
		public byte[] safeBit = new byte[4];
        /// <summary>
        /// Module channel numbers for each quantity. The defaults put humidity on 0 and lux on 5;
        /// ConfigID moves the ambient channel to 0 for the gas IDs and for DL120.
        /// </summary>
        short ChHumid = 0;
        short ChTempC = 1;
        short ChTempF = 2;
        short ChDewC = 3;
        short ChDewF = 4;
        short ChLux = 5;
        bool useDegreeF = false;
        private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.TextBox txtLuxOffset;
        private System.Windows.Forms.Label lbAmbient;

		/// <summary>
		/// Counts UI_Activated calls; the fifth call sets gotFocus.
		/// </summary>
		int updateCount = 0;
		/// <summary>
		/// Set by any mouse move over the form; UI_Activated then sets gotFocus at once.
		/// </summary>
		bool keyPressed = false;
        private System.Windows.Forms.TextBox txtAIAmbient;
        private System.Windows.Forms.TabPage tbLogger;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoLux1;
        private System.Windows.Forms.RadioButton rdoLux10;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.Panel panelLatch;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.CheckBox cKDO0;
        private System.Windows.Forms.Label lbDO0;
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.TextBox txtBuzzer;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.CheckBox ckHAmb;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbAlmLux;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.TextBox txtAmbL;
        private System.Windows.Forms.ComboBox cboAmbient;
        private System.Windows.Forms.TextBox txtAmbH;
        private System.Windows.Forms.Label lbLowAlarm;
        private System.Windows.Forms.Label lbHighAlarm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.Button btnLClearTempC;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Button btnHClearTempC;
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboDewF;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtHumL;
        private System.Windows.Forms.ComboBox cboDewC;
        private System.Windows.Forms.ComboBox cboHumid;
        private System.Windows.Forms.TextBox txtHumH;
        private System.Windows.Forms.ComboBox cboTempC;
        private System.Windows.Forms.PictureBox lbHAlarmDewF;
        private System.Windows.Forms.PictureBox lbHAlarmDewC;
        private System.Windows.Forms.PictureBox lbHAlarmTempF;
        private System.Windows.Forms.PictureBox lbHAlarmTempC;
        private System.Windows.Forms.PictureBox lbHAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmTempF;
        private System.Windows.Forms.PictureBox lbLAlarmDewF;
        private System.Windows.Forms.PictureBox lbLAlarmTempC;
        private System.Windows.Forms.PictureBox lbLAlarmDewC;
        private System.Windows.Forms.PictureBox lbLAlarmLux;
        private System.Windows.Forms.PictureBox lbHAlarmLux;
        private System.Windows.Forms.CheckBox cKDO3;
        private System.Windows.Forms.Label lbDO3;
        private System.Windows.Forms.CheckBox cKDO2;
        private System.Windows.Forms.Label lbDO2;
        private System.Windows.Forms.CheckBox cKDO1;
        private System.Windows.Forms.Label lbDO1;
        private System.Windows.Forms.Panel pnlTempLatch;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Panel panelTemp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnLClearHumid;
        private System.Windows.Forms.TextBox txtAIDewF;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtAITempF;
        private System.Windows.Forms.Button btnHClearHumid;
        private System.Windows.Forms.Button btnLClearDewC;
        private System.Windows.Forms.Button btnLClearDewF;
        private System.Windows.Forms.Button btnHClearDewF;
        private System.Windows.Forms.Button btnHClearDewC;
        private System.Windows.Forms.Button btnLClearTempF;
        private System.Windows.Forms.Button btnHClearTempF;
        private System.Windows.Forms.Label label11;


		public frmDL110(CIO io, bool ifOffline)
		{
			// Designer controls must exist before the ID-driven layout code below moves, hides or
			// removes them.
			InitializeComponent();
			// Name and version come from the running assembly, not from the module.
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName an = asm.GetName();
			assemName = an.Name;
			assemVer = an.Version.ToString();
            canShutdown = false;
			gIO = io;
            // Stored on the shared context so protocol calls and GetAlarmDIOStatus see the offline
            // state.
            gIO.isOffline = ifOffline;
            // Must be created before ConfigID, which reads uiCtrl.ID throughout.
            uiCtrl = new FormUICtrl(gIO, this);

            // The Closing handler removes this subscription only once the last pass has finished.
            if (io.needShow)
            {
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }

            activated = false;
			// With doModel set, config and exception events from EventCenter reach this form; the
			// same flag also enables tmrRefresh in the Load handler.
			if (gIO.doModel) 
			{
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
				EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
			// Any failure while building the ID-specific layout is raised through EventCenter, and
			// the form carries on with whatever was built up to that point.
			try
			{
				OfflineFlag = ifOffline;
                ConfigID();
                // The event log and summary controls take the size of their tab pages.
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

		void OnProtocolChanged(int protocol)
		{
			if (gIO.isRemote)
			{
			}
		}

		/// <summary>
		/// Builds the layout for the module by substring tests on uiCtrl.ID, so one ID can match
		/// several branches: the DIP switch panel and base address, the extra DO boxes, the
		/// configuration page for the protocol, the channel order, which tabs are removed, and the
		/// watchdog and logger controls.
		/// </summary>
		void ConfigID()
		{
            int baseValue = 0;
			supportModuleTypeCode = false;

            hasDipSW = true;
            // Any ID containing "CL" gets base 128; every other ID gets 96. The label shows the
            // same number that is stored in gIO.hardwareBaseAA.
            if (uiCtrl.ID.IndexOf("CL") >= 0)
            {
                lbBase.Text = "Base = 128";
                gIO.hardwareBaseAA = 128;
            }
            else
            {
                lbBase.Text = "Base =  96 (0x60)";
                gIO.hardwareBaseAA = 96;
            }

            // An ID with neither "CL" nor "DL" (e.g. iSN201) has the switches too.
            if (uiCtrl.ID.IndexOf("CL") >= 0 || uiCtrl.ID.IndexOf("DL") < 0)
            {
                hasDipSW = true;
                // The switch control sits just below lbBase and is right-aligned on the
                // configuration tab.
                dipSW = new dipSwCtrl(gIO, OfflineFlag, lbBase.Top + lbBase.Height, 4, Color.Red, true);
                tbConfiguration.Controls.Add(dipSW);
                dipSW.Left = tbConfiguration.Width - dipSW.Width;

                // One caption per switch: left-aligned with lbBase, at the height SwitchLocation
                // reports for switch i.
                for (int i = 0; i < 4; i++)
                {
                    lbBit[i] = new Label();
                    lbBit[i].Size = lbBase.Size;
                    tbConfiguration.Controls.Add(lbBit[i]);
                    lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
                }
            }
            else if (uiCtrl.ID.IndexOf("DL") >= 0)
            {
                // DL IDs show no base address, since they have no switches here.
                lbBase.Visible = false;
                hasDipSW = false;
            }
            else
            {
                hasDipSW = true;
            }

            // The designer shows only DO 0; IP65 and IP43 IDs also show DO 1 to 3.
            if ((uiCtrl.ID.IndexOf("IP65") != -1) || (uiCtrl.ID.IndexOf("IP43") != -1))
            {
                lbDO1.Visible = true;
                lbDO2.Visible = true;
                lbDO3.Visible = true;
                cKDO1.Visible = true;
                cKDO2.Visible = true;
                cKDO3.Visible = true;
            }

            supportModuleTypeCode = false;
            // Protocol 2 gets a Wi-Fi page, a BLE page or no configuration page; any other
            // protocol gets the ConfigCtrl page. Removing tab 0 shifts every later tab index down
            // by one, which is why the tab lookups below go by name.
            if (gIO.useProtocol == 2)
            {
                if (uiCtrl.ID.IndexOf("WF") >= 0)
                {
                    wifiCtrl = new wifiConfig(gIO, OfflineFlag);
                    tabAI.TabPages[0].Controls.Add(wifiCtrl);
                    // Fills the Wi-Fi page from the module as soon as it is added.
                    wifiCtrl.LoadConfig();
                }
                else if (uiCtrl.ID.IndexOf("BLE") >= 0)
                {
                    ble = new bleCtrl(gIO, OfflineFlag);
                    tabAI.TabPages[0].Controls.Add(ble);
                    // btnSetting_Click has no write path for BLE, so the button is hidden.
                    btnSetting.Visible = false;
                }
                else
                {
                    tabAI.TabPages.RemoveAt(0);
                }
            }
            else
            {           
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tabAI.TabPages[0].Controls.Add(ioConfig);
            }
			tabAI.TabPages[0].Controls.Add(ioConfig);

            // Gas IDs read the gas value on channel 0 and shift humidity through dew point F up by
            // one, so humidity moves from 0 to 1 and dew F from 4 to 5. The low-alarm light, the
            // low-latch clear button, the 10-step offset choice and the low limit box are hidden
            // for them.
            if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
            {
                ChLux = 0;
                ChHumid = 1;
                ChTempC = 2;
                ChTempF = 3;
                ChDewC = 4;
                ChDewF = 5;
                rdoLux10.Visible = false;
                lbLAlarmLux.Visible = false;
                btnHClearCO2.Visible = false;
                txtAmbL.Visible = false;
                // The gas named in both labels depends on the ID: NH3 for CL205 and DL305, H2S for
                // CL206 and DL306.
                if (uiCtrl.ID.IndexOf("CL205") >=0 || uiCtrl.ID.IndexOf("DL305")>= 0)
                {
                    lbAmbient.Text = "NH3 (ppm)";
                    lbAlmLux.Text = "NH3 (ppm)";
                }
                if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
                {
                    lbAmbient.Text = "H2S (ppm)";
                    lbAlmLux.Text = "H2S (ppm)";
                }
            }
            else if (uiCtrl.ID.IndexOf("iSN201") >=0)
            {
                // iSN201 keeps the default order, with humidity on 0 and lux on 5.
                ChHumid = 0;
                ChTempC = 1;
                ChTempF = 2;
                ChDewC = 3;
                ChDewF = 4;
                ChLux = 5;
            }
            // DL-120
            if (uiCtrl.ID.IndexOf("DL120") >= 0 || uiCtrl.ID.IndexOf("DL110") >= 0)
            {
                pnlTempLatch.Visible = false;
                panelLatch.Visible = false;
                if (uiCtrl.ID.IndexOf("DL120") >= 0)
                {
                    panelTemp.Visible = false;
                }
                else
                {
                    panelTemp.Visible = true;
                }
                // Tabs are found by Name because the earlier removal may have shifted their
                // indexes. If a name is missing, pageIndex ends at Count and RemoveAt throws.
                int pageIndex = 0;
                foreach (System.Windows.Forms.TabPage tb in tabAI.TabPages)
                {
                    if (tb.Name == "tbWDT")
                        break;
                    pageIndex += 1;
                }
                tabAI.TabPages.RemoveAt(pageIndex);

                pageIndex = 0;
                foreach (System.Windows.Forms.TabPage tb in tabAI.TabPages)
                {
                    if (tb.Name == "tbAlarm")
                        break;
                    pageIndex += 1;
                }
                tabAI.TabPages.RemoveAt(pageIndex);
                pageIndex = 0;
                foreach (System.Windows.Forms.TabPage tb in tabAI.TabPages)
                {
                    if (tb.Name == "tbDO")
                        break;
                    pageIndex += 1;
                }
                tabAI.TabPages.RemoveAt(pageIndex);
            }
            else
            {
                // Every other ID hosts the watchdog control at the top of the tab named tbWDT.
                wdt = new WDTCtrl(gIO, OfflineFlag);
                int pageIndex = 0;
                foreach (System.Windows.Forms.TabPage tb in tabAI.TabPages)
                {
                    if (tb.Name == "tbWDT")
                        break;
                    pageIndex += 1;
                }
                tabAI.TabPages[pageIndex].Controls.Add(wdt);
                wdt.Top = 0;
            }

            // Only these two exact IDs move the ambient channel to 0; humidity and the other
            // channels keep their defaults, which ReadAI and UpdateAlarmConfig skip for any ID
            // containing DL120.
            if (uiCtrl.ID == "DL120" || uiCtrl.ID == "DL120E")
            {
                ChLux = 0;
                panelTemp.Visible = false;
            }

			// Every ID gets the logger control; RunMonitor calls its UpdateLogStatus on each pass.
			log = new logCtrl(gIO, OfflineFlag);
			tbLogger.Controls.Add(log);
		}


		/// <summary>
		/// Picks the wanted protocol for remote (offline file) configuration and the active
		/// protocol otherwise, and keeps the low two bits of gIO.FF as useDataFormat. For example,
		/// FF 0x0D gives 1.
		/// </summary>
		void LoadConfig(CIO io)
		{
			gIO = io;
            int protocol = 0;
			if (gIO.isRemote)
				protocol = gIO.wantSetProtocol;
			else 
				protocol = gIO.useProtocol;
			useDataFormat = (short)(gIO.FF & 0x0003);
		}

		/// <summary>
		/// A blocking form of the RunMonitor pass. It repeats while runFlag is true, sleeping 5 ms
		/// and pumping window messages with DoEvents after each pass so the window keeps
		/// responding. Clearing runFlag (Exit, Close or a grade 2 config event) ends the loop after
		/// the current pass.
		/// </summary>
		void RunModel()
		{
            bool switchChanged = false;
			// Caption i comes from cfgStr when its switch slot reads 1 and from staticStr
			// otherwise.
			String[] cfgStr = new String[]{"DCON",
											"Software Configuration",
											"AA = Base + 16",
											"INIT True"};

			String[] staticStr = new String[]{"Modbus RTU",
												"Hardware Configuration",
												"AA = Base",
												"INIT False"};

			int steps = 0;
			while (runFlag == true)
			{
				try
				{
					// Under protocol 2 there is no ioConfig, so the switches are not read (as in frmCL204).
					if (hasDipSW && gIO.useProtocol != 2)
					{
                        // steps records the stage reached so the catch can report where a pass
                        // failed: 0 is the switch read, 1 the configuration UI update and 101 the
                        // CL caption update.
                        steps = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref switchChanged);
                        
                        steps = 1;
                        ioConfig.UpdateHardwareConfigUI(hardwareConfig);						
						
                        // iSN201 maps switch slots 2 to 5 onto captions in reverse order: slot 2
                        // goes to lbBit[3] and slot 5 to lbBit[0]. Slot 4 also enables btnSetting
                        // only when it selects software configuration.
                        if (uiCtrl.ID.IndexOf("iSN201") >= 0)
                        {
                            if (dipArray[2] == 1)
                                lbBit[3].Text = cfgStr[3];
                            else
                                lbBit[3].Text = staticStr[3];
                            if (dipArray[3] == 1)
                            {
                                lbBit[2].Text = cfgStr[2];
                            }
                            else
                            {
                                lbBit[2].Text = staticStr[2];
                            }
                            if (dipArray[4] == 1)
                            {
                                lbBit[1].Text = cfgStr[1];
                                btnSetting.Enabled = true;
                            }
                            else
                            {
                                lbBit[1].Text = staticStr[1];
                                btnSetting.Enabled = false;
                            }
                            if (dipArray[5] == 1)
                                lbBit[0].Text = cfgStr[0];
                            else
                                lbBit[0].Text = staticStr[0];
                        }
                        else if (uiCtrl.ID.IndexOf("CL") >= 0)
                        {
                            if (gIO.useProtocol != 2)
                            {
                                steps = 0;
                                dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref switchChanged);

                                steps = 1;
                                ioConfig.UpdateHardwareConfigUI(hardwareConfig);
								steps = 101;
                                if (dipArray[3] == 1)
                                    lbBit[3].Text = cfgStr[3];
                                else
                                    lbBit[3].Text = staticStr[3];

                                if (dipArray[2] == 1)
                                    lbBit[2].Text = cfgStr[2];
                                else
                                    lbBit[2].Text = staticStr[2];

                                if (dipArray[1] == 1)
                                    lbBit[1].Text = cfgStr[1];
                                else
                                    lbBit[1].Text = staticStr[1];

                                if (dipArray[0] == 1)
                                    lbBit[0].Text = cfgStr[0];
                                else
                                    lbBit[0].Text = staticStr[0];

                            }
                        }
					}

					// Analog values are read on every pass, whether or not switches exist.
					ReadAI();
					steps = 0;

                    // The DO state, the alarm lights and the watchdog are refreshed only for
                    // modules that report at least one DO channel.
                    if (uiCtrl.DOCh > 0)
                    {
                        UpdateAlarmDO();
                        getDOAlarmON();
                        wdt.UpdateWDT();

                        
                    }
                    log.UpdateLogStatus();
                    Thread.Sleep(5);
                    Application.DoEvents();
				}
                catch (Exception ex)
                {
                    // A failure is shown in the status bar with its stage, and the next pass runs
                    // normally.
                    statusBar.Text = "RunMonitor Exception at step  " + steps.ToString() + "  " + ex.Message;
                }

            } // while loop
		}
		/// <summary>
		/// read DIP switch
		/// </summary>
        public UInt32 RunMonitor()
		{
			bool switchChanged = false;
			// Captions for a switch that reads 1 (cfgStr) or 0 (staticStr), indexed by caption
			// row.
			String[] cfgStr = new String[]{"DCON",
											"Software Configuration",
											"AA = Base + 16",
											"INIT True"};

			String[] staticStr = new String[]{"Modbus RTU",
												"Hardware Configuration",
												"AA = Base",
												"INIT False"};
			int steps = 0;
            if (runFlag == true)
			{
                // The start time is taken before the flag is cleared so that oneLoopTime covers
                // the whole pass.
                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
				try
				{
					// Under protocol 2 there is no ioConfig, so the switches are not read (as in frmCL204).
					if (hasDipSW && gIO.useProtocol != 2)
					{
						steps = 0;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref switchChanged);
						steps = 1;
						ioConfig.UpdateHardwareConfigUI(hardwareConfig);						
						
						// Same switch-to-caption mapping as RunModel: iSN201 reads slots 2 to 5 in
						// reverse and also enables btnSetting from slot 4.
						if (uiCtrl.ID.IndexOf("iSN201") >= 0)
                        {
                            if (dipArray[2] == 1)
                                lbBit[3].Text = cfgStr[3];
                            else
                                lbBit[3].Text = staticStr[3];
                            if (dipArray[3] == 1)
                            {
                                lbBit[2].Text = cfgStr[2];
                            }
                            else
                            {
                                lbBit[2].Text = staticStr[2];
                            }
                            if (dipArray[4] == 1)
                            {
                                lbBit[1].Text = cfgStr[1];
                                btnSetting.Enabled = true;
                            }
                            else
                            {
                                lbBit[1].Text = staticStr[1];
                                btnSetting.Enabled = false;
                            }
                            if (dipArray[5] == 1)
                                lbBit[0].Text = cfgStr[0];
                            else
                                lbBit[0].Text = staticStr[0];
                        }
						else if (uiCtrl.ID.IndexOf("CL") >= 0)
						{
							if (gIO.useProtocol != 2)
							{
								steps = 0;
								dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref switchChanged);
								steps = 1;
								ioConfig.UpdateHardwareConfigUI(hardwareConfig);
								
								steps = 101;
								if (dipArray[3] == 1)
									lbBit[3].Text = cfgStr[3];
								else
									lbBit[3].Text = staticStr[3];

								if (dipArray[2] == 1)
									lbBit[2].Text = cfgStr[2];
								else
									lbBit[2].Text = staticStr[2];

								if (dipArray[1] == 1)
									lbBit[1].Text = cfgStr[1];
								else
									lbBit[1].Text = staticStr[1];

								if (dipArray[0] == 1)
									lbBit[0].Text = cfgStr[0];
								else
									lbBit[0].Text = staticStr[0];
							}
						}
					}

					// steps is reset to 0 after the analog read, so a later failure in the DO or
					// log update is reported as step 0.
					ReadAI();
					steps = 0;
                    // In offline mode each pass waits an extra 10 ms.
                    if (gIO.isOffline)
                        System.Threading.Thread.Sleep(10);
                    if (uiCtrl.DOCh > 0)
                    {
                        UpdateAlarmDO();
                        getDOAlarmON();
                        wdt.UpdateWDT();


                    }
                    log.UpdateLogStatus();
				}
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + steps.ToString() + "  " + ex.Message;
                }

                // tmrRefresh uses this duration to space out the next pass.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            // Set on both paths; the Closing handler clears it again.
            gIO.hasFinishFirstUpdate = true;
            return (UInt32)(gIO.GetTicks() - startLoopTime);
		}

		/// <summary>
		/// read ambient, humidity, temperature and dew point values
		/// </summary>
		void ReadAI()
		{
			short status = -1;
			short format = 0;
			float value = 0;
			short rawValue = 0;
			int lux = 0;
			// One command object is reused for every read, so unsignedData is reset before each
			// one; the gas read leaves it true.
			CmdDebug cmd = new CmdDebug("ReadAI");
			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				cmd.unsignedData = true;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChLux, (short)0, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
					txtAIAmbient.Text = value.ToString();
				else
					txtAIAmbient.Text = "Error";
			}
			else
			{
				status = AIProtocol.ReadAmbientLight(gIO, ref cmd, ChLux, ref lux);
				if (status == (int)Var.Status.ok)
					txtAIAmbient.Text = lux.ToString();
				else
					txtAIAmbient.Text = "Error";
			}

			if (uiCtrl.ID.IndexOf("DL120") < 0)
			{
				// format stays 0 for every channel read below.
				cmd.unsignedData = false;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChHumid, format, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
				{
					if (gIO.useProtocol > 0)
						txtAIHumid.Text = Utility.Float2Str(value / 100f, 3, 2);
					else
						txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
				}
				else
					txtAIHumid.Text = "Error";

				cmd.unsignedData = false;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChTempC, format, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
				{
					if (gIO.useProtocol > 0)
						txtAITempC.Text = Utility.Float2Str(value / 100f, 3, 2);
					else
						txtAITempC.Text = Utility.Float2Str(value, 3, 2);
				}
				else
					txtAITempC.Text = "Error";

				cmd.unsignedData = false;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChDewC, format, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
				{
					if (gIO.useProtocol > 0)
						txtAIDewC.Text = Utility.Float2Str(value / 100f, 3, 2);
					else
						txtAIDewC.Text = Utility.Float2Str(value, 3, 2);
				}
				else
					txtAIDewC.Text = "Error";

				cmd.unsignedData = false;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChTempF, format, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
				{
					if (gIO.useProtocol > 0)
						txtAITempF.Text = Utility.Float2Str(value / 100f, 3, 2);
					else
						txtAITempF.Text = Utility.Float2Str(value, 3, 2);
				}
				else
					txtAITempF.Text = "Error";

				cmd.unsignedData = false;
				status = AIProtocol.ReadAI(gIO, ref cmd, ChDewF, format, (short)14, ref value, ref rawValue);
				if (status == (int)Var.Status.ok)
				{
					if (gIO.useProtocol > 0)
						txtAIDewF.Text = Utility.Float2Str(value / 100f, 3, 2);
					else
						txtAIDewF.Text = Utility.Float2Str(value, 3, 2);
				}
				else
					txtAIDewF.Text = "Error";
			}
		}

		/// <summary>
		/// MessageBox.Show takes text then caption, so exceptionSource is the body and msg the
		/// title. Nothing is shown until the first activation, or while a DO or alarm read has
		/// cleared activated.
		/// </summary>
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			if (activated)
			{
				System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
			}
		}

        /// <summary>
        /// for display configuration message
        /// </summary>
        /// <param name="grade">dangerous grade:
        /// -1: initial value; 0:Diagnostic message; 1:warning message; 2:error message need to terminate application
        /// 3:error message no need to terminate; 4: IO connection state; 5: exec SetModbusData state; 6: detect baudrate state
        /// 7: detect timeout value; 8: detect hardware configuration; 9: write module configuration success; 10: write configuration failure
        /// 11: read module configuration success; 12: read module configuration fail;13: read channel enable success; 14: read channel enable fail
        /// 15: set channel enable success; 16: set channel enable failure</param>
        /// <param name="title">event title</param>
        /// <param name="message">event detail information</param>
        public void OnConfigEvent(int grade, string title, string message)
		{
            if (activated)
            {
			switch (grade)
			{
				// Grades 0 and 4 always update the status bar, but range and host watchdog
				// messages are kept out of the event log so the frequent ones do not flood it.
				case 0:		// update event monitor
				case 4:		// IO connection state
                        if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 ||
                            title.IndexOf("Host WDT Timeout") >= 0)
                        { }
                    else
                        evLog.OnMessage(title, message);
                    // Only diagnostic events (grade 0) refresh the summary tab.
                    if (grade == 0)
                        summary.UpdateSummarize();
                    statusBar.Text = title + "==>" + message;
                    
					// Lets the status bar repaint even when the event arrives during a long pass.
					Application.DoEvents();
					break;
				case 1:		// dangerous	need to terminate application
					System.Windows.Forms.MessageBox.Show(message, title);
                    evLog.OnMessage(title, message);
					break;
				case 2:		// error message need to terminated
					evLog.OnMessage(title, message);
					// Stops polling and closes the form; the Closing handler then decides whether
					// shutdown can finish now or must wait for timer1.
					System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
					runFlag = false;
					this.Close();
					break;
				case 3:		// error message no need to terminate
					evLog.OnMessage(title, message);
					System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
					break;
				case 5:		// exec SetModbusData state
					System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    evLog.OnMessage(title, message);
					break;
                case 7:		// detect timeout value
					System.Windows.Forms.MessageBox.Show(Var.msg_DetectInitInfo, title);
                    evLog.OnMessage(title, message);
					break;
				case 8:		// detect hardware configuration
					System.Windows.Forms.MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                    evLog.OnMessage(title, message);
					break;
				case 20:
                    System.Windows.Forms.MessageBox.Show(message, title);
                    evLog.OnMessage(title, message);
                    break;
				// Baud-rate detection events, and any grade not listed here, are ignored.
				case 6:		// detect baudrate state
					break;
			}
            } 
		}

        
        /// <summary>
        /// update connection, io configuration
        /// </summary>
        void btnSetting_Click(object sender, System.EventArgs e)
		{
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    byte state = 0;
                    Int16 status = 0;
                    // With protocol 2 there is no ioConfig: a Wi-Fi ID ("WF") writes its Wi-Fi
                    // page, any other ID nothing.
                    if (gIO.useProtocol == 2)
                    {
                        // For a protocol 2 ID without WF, status stays 0 and nothing is written.
                        if (uiCtrl.ID.IndexOf("WF") >= 0)
                            status = wifiCtrl.UpdateWiFiConfig();
                    }
                    else
                    {
                        // gIO is passed by reference, so UpdateModuleConfig may replace the shared
                        // context before LoadConfig reads it.
                        status = ioConfig.UpdateModuleConfig(ref gIO, state);
                        if (status != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            LoadConfig(gIO);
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

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Clearing runFlag before Close stops the RunModel loop and makes any later RunMonitor
			// call skip its pass.
			runFlag = false;
			this.Close();
		}


		/// <summary>
		/// For any protocol other than Modbus RTU, writes an INI file in Document.searchResultPath
		/// named after Utility.ToIOParameter(gIO). The file holds a [SYSTEM] header, a [COMMENTS]
		/// section with the OffLineIO.INIComment lines, TOTAL= the command count in hex (26
		/// commands give TOTAL=1A) and one title=command line per offline command.
		/// </summary>
		public void SaveOffCmd()
		{
			
            if (gIO.useProtocol != (byte)IO.P_MODBUS_RTU)
			{
				string path = Document.searchResultPath;
				string fileName = Utility.ToIOParameter(gIO) + ".ini";
	            
				Log log = new Log(path, fileName);
				log.OpenOverwrite("[SYSTEM]");
				List<string> slist = new List<string>();
                slist.Add("[COMMENTS]");
				foreach (string comment in OffLineIO.INIComment)
					slist.Add(comment);
				slist.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
				// Titles are taken by position, so offlineTitleList needs at least as many entries
				// as offlineCmdList.
				foreach (string command in gIO.offlineCmdList)
				{
					slist.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], command));
					i += 1;
				}
				log.Overwrite(slist);
			}
		}

        public void OnUpdateMessage(string msg)
        {
            this.statusBar.Text = msg;
        }

		/// <summary>
		/// Removes the About tab, places btnSetting, sizes the form from the Exit button and status
		/// bar, and loads the UI text. It then reads the module's current settings and builds the
		/// window title. For remote configuration on a module without ru87K, btnSetting moves to
		/// the bottom of the form beside Exit, with the INI comment control next to it.
		/// </summary>
		private void frmDL110_Load(object sender, System.EventArgs e)
		{
			tabAI.Controls.Remove(tbAbout);
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    // AdjustUI is given the moved button so the comment control can line itself up
                    // with it.
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            btnSetting.Height = btnExit.Height;
            // The form ends 55 pixels below the status bar's height added to Exit's bottom edge.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 55;
			this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

            // The language file is saved once per session (gIO.LangSaved) before the text is
            // loaded back onto the controls.
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

			// The offsets are read for every ID; the alarm and power-on reads are skipped for
			// DL110 and DL120, whose Alarm and DO tabs ConfigID removed.
			LoadConfig(gIO);
            GetSpecialOffset();
            GetTemperatureOffset();
            GetHumidityOffset();
            if (uiCtrl.ID.IndexOf("DL120") >= 0 || uiCtrl.ID.IndexOf("DL110") >= 0)
            { 

            }
            else
            {
                GetPowerOnSafeConfig();
                GetAlarmConfig();
            }
            string titlePrefix = string.Empty;
			if (gIO.useProtocol == 2)
				titlePrefix = gIO.IP + "[" + gIO.tcpPort + "] ";

			// Firmware is shown as four hex digits, so a firmware value of 258 appears as [0102].
			if (gIO.isRemote)
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",uiCtrl.Firmware) + "] " + "[Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
				this.Text = titlePrefix + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",uiCtrl.Firmware) + "]";
            // The offset step for humidity and temperature starts at 1.
            rdo1.Checked = true;
			summary.UpdateSummarize();

            // The first timed pass comes after 2000 ms; tmrRefresh_Tick then adapts the interval
            // to the measured loop time.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
		}

		/// <summary>
		/// Re-reads everything the Load handler reads, plus the ioConfig values (when protocol is
		/// not 2) and, for IDs other than DL110 and DL120, the watchdog configuration; the summary
		/// is then rebuilt.
		/// </summary>
		public void UIRefresh()
		{
			if (gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
			}

			if (gIO.useProtocol != 2)
			{
				ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
			}

			LoadConfig(gIO);
            GetSpecialOffset();
            GetTemperatureOffset();
            GetHumidityOffset();
            if (uiCtrl.ID.IndexOf("DL120") >= 0 || uiCtrl.ID.IndexOf("DL110") >= 0)
            {

            }
            else
            {
                GetPowerOnSafeConfig();
                wdt.GetWDTConfig();
                GetAlarmConfig();
            }
			summary.UpdateSummarize();
		}
        

        /// <summary>
        /// All three readers write txtLuxOffset, because the one ambient offset box serves lux and
        /// both gases.
        /// </summary>
        private void GetSpecialOffset()
        {
            if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0)
            {
                GetNH3Offset();
            }
            else if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
            {
                GetH2SOffset();
            }
            else
            {
                GetLuxOffset();
            }
        }

		/// <summary>
		/// Restores and focuses the window. gotFocus becomes true on the fifth call, or earlier
		/// once the mouse has moved over the form or a tab was changed (Var.ui_activated), which is
		/// then cleared.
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
			updateCount += 1;
			if (updateCount >= 5 || keyPressed || Var.ui_activated)
			{
				Var.ui_activated = false;
				gotFocus = true;
			}

		}

        /// <summary>
        /// Runs only on the first activation: it announces the UI, enables event handling and
        /// polling, and runs one pass at once. Later passes come from tmrRefresh.
        /// </summary>
        private void frmDL110_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                this.RunMonitor();
            }
        }

        /// <summary>
        /// Enabled by the Closing handler when a pass was still running. It polls
        /// gIO.updateFinished on each tick and, once it is true, tells the I/O layer to quit, saves
        /// the command pools in debug mode, marks shutdown complete and turns itself off.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks += 1;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    // may be detect commands failed
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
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
                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }
        }



        /// <summary>
        /// Stops polling, then waits 100 ms so a running pass has a chance to finish before
        /// updateFinished is checked.
        /// </summary>
        private void frmDL110_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks += 1;
            // If a pass is still running, timer1 finishes the shutdown when it ends and the event
            // handlers stay subscribed.
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    // may be detect commands failed
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable)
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
                if (gIO.updateFinished)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    // A new delegate for the same method and target compares equal, so this
                    // removes the subscription made in the constructor.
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
        /// Adds the chosen step (1, or 0.1 when rdo01th is checked) to the shown humidity offset,
        /// writes it, and on an ok status reads it back so the box shows the value the module
        /// holds. For example, 1.50 with step 0.1 sends 1.6.
        /// </summary>
        private void btnHumidityUp_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {

			double offset = Convert.ToDouble(txtHumidityOffset.Text);
			if (rdo1.Checked)
				offset += 1;
			else
				offset += 0.1;
				Int16 status = 0;
				CmdDebug cmd = new CmdDebug("SetHumidityOffset");

				status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.Humidity);
				if (status == (int)Var.Status.ok)
				{
					GetHumidityOffset();
				}
			}
			Var.waitFlag = false;
		}
        /// <summary>
        /// On a failed read the box keeps its previous text.
        /// </summary>
        private void GetHumidityOffset()
        {
			Int16 status = 0;
			double offset = 0;
			CmdDebug cmd = new CmdDebug("");
			status = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Humidity);
            if (status == (int)Var.Status.ok)
            {
                    txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
			}
		}
        /// <summary>
        /// Subtracts the chosen step from the humidity offset, so -0.20 with step 1 sends -1.2,
        /// then reads the value back on an ok status.
        /// </summary>
        private void btnHumidityDown_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
			double offset = Convert.ToDouble(txtHumidityOffset.Text);
			if (rdo1.Checked)
				offset -= 1;
			else
				offset -= 0.1;
			Int16 status = 0;
				CmdDebug cmd = new CmdDebug("SetHumidityOffset");

				status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.Humidity);
				if (status == (int)Var.Status.ok)
				{
					GetHumidityOffset();
            }
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Shares the rdo1 and rdo01th step choice with the humidity buttons and writes the
		/// temperature offset the same way.
		/// </summary>
		private void btnTemperatureUp_Click(object sender, EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);
				if (rdo1.Checked)
					offset += 1;
				else
					offset += 0.1;
				Int16 status = 0;
				CmdDebug cmd = new CmdDebug("SetHumidityOffset");

				AIProtocol.SetSensorOffset(gIO, ref cmd, offset,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
		}
		/// <summary>
		/// Fills txtTemperatureOffset only when the read is ok.
		/// </summary>
		private void GetTemperatureOffset()
		{
			Int16 status = 0;
			double offset = 0;
			CmdDebug cmd = new CmdDebug("GetTemperatureOffset");
			status = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset,SensorType.Temperature);
			if (status == (int)Var.Status.ok)
			{
				   txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
			}
        }
		/// <summary>
		/// Lowers the temperature offset by the chosen step and then reads it back.
		/// </summary>
		private void btnTemperatureDown_Click(object sender, EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);
				if (rdo1.Checked)
					offset -= 1;
				else
					offset -= 0.1;
				Int16 status = 0;
				CmdDebug cmd = new CmdDebug("SetHumidityOffset");

				AIProtocol.SetSensorOffset(gIO, ref cmd, offset,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
		}

        /// <summary>
        /// The step is 1 with rdoLux1 and 10 otherwise; ConfigID hides rdoLux10 for gas IDs, so
        /// they always step by 1. The sensor type written (NH3, H2S or lux) follows the same ID
        /// tests as GetSpecialOffset, so the read-back fills the same box.
        /// </summary>
        private void btnLux_Up_Offset_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
            if (Var.waitReady())
            {
                    double offset = Convert.ToDouble(txtLuxOffset.Text);
                    if (rdoLux1.Checked)
                        offset += 1;
                    else
                        offset += 10;
					Int16 status = 0;
					CmdDebug cmd = new CmdDebug("SetLuxOffset");
					if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0)
					{
						status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.NH3);
						if (status == (int)Var.Status.ok)
						{
							GetNH3Offset();
						}
					}
					else if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
					{
						status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.H2S);
						if (status == (int)Var.Status.ok)
						{
							GetH2SOffset();
						}
					}
					else 
					{
						status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.Lux);
						if (status == (int)Var.Status.ok)
						{
							GetLuxOffset();
						}
					}
                }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirrors the up button: for example, an offset of 5 with step 10 sends -5 for the sensor
        /// type that matches the ID.
        /// </summary>
        private void btnLux_Down_Offset_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtLuxOffset.Text);
                if (rdoLux1.Checked)
                    offset -= 1;
                else
                    offset -= 10;
				Int16 status = 0;
				CmdDebug cmd = new CmdDebug("SetLuxOffset");
				if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0)
				{
					status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.NH3);
					if (status == (int)Var.Status.ok)
					{
						GetNH3Offset();
					}
				}
				else if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
				{
					status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.H2S);
					if (status == (int)Var.Status.ok)
					{
						GetH2SOffset();
					}
				}
				else
				{
					status = AIProtocol.SetSensorOffset(gIO, ref cmd, offset, SensorType.Lux);
					if (status == (int)Var.Status.ok)
					{
						GetLuxOffset();
					}
				}
			}
            Var.waitFlag = false;
        }

		/// <summary>
		/// The lux, NH3 and H2S readers differ only in sensor type; each leaves the box unchanged
		/// on failure.
		/// </summary>
		private void GetLuxOffset()
		{
			Int16 status = 0;
			double offset = 0;
			CmdDebug cmd = new CmdDebug("GetLuxOffset");
			status = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Lux);
			if (status == (int)Var.Status.ok)
			{
				   txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
			}
        }

		private void GetNH3Offset()
		{
			Int16 status = 0;
			double offset = 0;
			CmdDebug cmd = new CmdDebug("GetNH3Offset");
			status = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.NH3);
			if (status == (int)Var.Status.ok)
			{
				   txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
			}
		}
		private void GetH2SOffset()
		{
			Int16 status = 0;
			double offset = 0;
			CmdDebug cmd = new CmdDebug("GetH2SOffset");
			status = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.H2S);
			if (status == (int)Var.Status.ok)
			{
				   txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
			}
		}


        #region PowerOn/Safe

        /// <summary>
        /// Copies the first DOCh check boxes into powerOnBit and writes it together with the
        /// last-read safeBit, so the safe mask is sent unchanged.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            // Index i must match the box's Tag, which WriteDOBit uses as the channel number.
            CheckBox[] DOCheck = { cKDO0, cKDO1, cKDO2, cKDO3 };
			Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < (int)uiCtrl.DOCh; i++)
                {
                    if (DOCheck[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    powerOnBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
			Var.waitFlag = false;
        }

        /// <summary>
        /// Copies the check boxes into safeBit; the power-on mask is sent as last read.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] DOCheck = { cKDO0, cKDO1, cKDO2, cKDO3 };
			Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < (int)uiCtrl.DOCh; i++)
                {
                    if (DOCheck[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
			Var.waitFlag = false;
        }

        /// <summary>
        /// set powerOn & safe value
        /// </summary>
        short SetPowerOnSafeValue()
        {
            short status = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
			ushort powerOnValue = 0;
			ushort safeValue = 0;
			int i=0;

			for (i = 0; i < uiCtrl.DOCh; i++)
				powerOnValue += (ushort)(powerOnBit[i] << i);
			for (i = 0; i < uiCtrl.DOCh; i++)
				safeValue += (ushort)(safeBit[i] << i);
			status = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, powerOnValue, safeValue);
			if (status == (int)Var.Status.ok)
			{
				powerONValue = powerOnValue;
				this.safeValue = safeValue;
            }
            GetPowerOnSafeConfig();
            return status;
        }
        /// <summary>
        /// Reads both masks, stores them whatever the status, and unpacks gIO.module.doCh bits of
        /// each. The boxes show the power-on or safe set according to the checked radio, and are
        /// left alone in Read DO mode. Ticking them here does not write outputs, because WriteDOBit
        /// writes only in Read DO mode.
        /// </summary>
        short GetPowerOnSafeConfig()
        {

            CheckBox[] DOCheck = { cKDO0, cKDO1, cKDO2, cKDO3 };
			short status = 0;
			ushort powerOnValue = 0;
			ushort safeValue = 0;

            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
			status = AIProtocol.GetPower_Safe_AI(gIO, ref cmd,ref powerOnValue,ref safeValue);
			powerONValue = powerOnValue;
			this.safeValue = safeValue;  
			
			Protocol.toBinary((uint)powerOnValue, gIO.module.doCh, powerOnBit);
			Protocol.toBinary((uint)safeValue, gIO.module.doCh, safeBit);

			for (int i = 0; i < uiCtrl.DOCh; i++)
			{
				if (rdo_PO.Checked)
				{
					if (powerOnBit[i] == 1)
						DOCheck[i].Checked = true;
					else
						DOCheck[i].Checked = false;
				}
				else if (rdo_SA.Checked)
				{
					if (safeBit[i] == 1)
						DOCheck[i].Checked = true;
					else
						DOCheck[i].Checked = false;
				}
			}

			return status;
		}

        /// <summary>
        /// Called on every pass when DO channels exist. In Read DO mode the set buttons are enabled
        /// and the boxes track the live outputs; in either read-value mode the buttons are disabled
        /// and the boxes show the stored mask.
        /// </summary>
        public void UpdateAlarmDO()
		{
			if (rdo_DO.Checked)
			{
				btnPowerOn.Enabled = true;
				btnSafeValue.Enabled = true;
				GetAlarmDIOStatus();
            }
			else if (rdo_PO.Checked || rdo_SA.Checked)
			{
				btnPowerOn.Enabled = false;
				btnSafeValue.Enabled = false;
				GetPowerOnSafeConfig();
            }
            else
            {
                GetAlarmDIOStatus();
            }
        }

		/// <summary>
		/// Get DIO Status,for uDIO or other
		/// </summary>
		public Int16 GetAlarmDIOStatus()
		{
			CheckBox[] DOCheck = { cKDO0, cKDO1, cKDO2, cKDO3 };
			Int16 status = 0;
			short val = 0;
			short diVal = 0;
			short mapDO = 0;

			CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");
			this.activated = false;
			if (gIO.isOffline)
			{
				mapDO = (short)OffLineDO;
				status = 0;
			}
			else
	            status = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref val, ref mapDO, ref diVal);
			if (status == (int)Var.Status.ok)
			{
				// The cast through ushort keeps 16 bits, so a mask read as -1 becomes 0xFFFF
				// rather than a sign-extended 32-bit value.
				Protocol.toBinary((uint)(ushort)mapDO, gIO.module.doCh, doBit);
				for (int i = 0; i < gIO.module.doCh; i++)
				{
					if (doBit[i] >0)
					{
						DOCheck[i].Checked = true;
					}
					else
					{
						DOCheck[i].Checked = false;
					}
				}
			}
			this.activated = true;
			return status;
		}
		#endregion

		/// <summary>
		/// Paints a filled circle over the picture box in Var's on or off colour. Painting goes
		/// straight to the control surface, so a repaint of the box wipes it until the next pass
		/// draws it again.
		/// </summary>
		private void SetAlarmColor(PictureBox pBox, bool onStatus)
		{
			SolidBrush brush;
			System.Drawing.Graphics gp;
			if (onStatus)
			{
				brush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
				gp = pBox.CreateGraphics();
                gp.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
			}
			else
			{
                brush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
				gp = pBox.CreateGraphics();
				gp.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
			}  
		}

		/// <summary>
		/// Reads the high and low alarm flags of every channel (channel -1) into arrays of AICh
		/// bytes and sets each light. Each channel number minus gIO.hiAlmStartCh or lowAlmStartCh
		/// must fall within 0 to AICh-1; with ChTempC 2 and a start of 0, for example, slot 2
		/// drives the temperature light.
		/// </summary>
		private void getDOAlarmON()
		{
            short status = 0;
            UInt32 highStatus = 0, lowStatus = 0;
			byte[] highByte = new byte[uiCtrl.AICh];
			byte[] lowByte = new byte[uiCtrl.AICh];
            
			CmdDebug cmd = new CmdDebug("GetAIAlarmON_HiLo");
            this.activated = false;
			status = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd,(short)-1,ref highStatus,ref lowStatus,highByte, lowByte);
			if (status == (int)Var.Status.ok)
			{
				if (highByte[this.ChLux - gIO.hiAlmStartCh]>0)
            {
					SetAlarmColor(lbHAlarmLux, true);
            }
				else
				{
					SetAlarmColor(lbHAlarmLux, false);
				}

				if (lowByte[this.ChLux - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmLux, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmLux, false);
				}

				if (highByte[this.ChHumid - gIO.hiAlmStartCh] >0)
				{
					SetAlarmColor(lbHAlarmHumid, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmHumid, false);
				}

				if (lowByte[this.ChHumid - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmHumid, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmHumid, false);
				}

                if (highByte[this.ChTempC - gIO.hiAlmStartCh] >0)
				{
					SetAlarmColor(lbHAlarmTempC, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmTempC, false);
				}

				if (lowByte[this.ChTempC - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmTempC, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmTempC, false);
				}

                if (highByte[this.ChTempF - gIO.hiAlmStartCh] >0)
				{
					SetAlarmColor(lbHAlarmTempF, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmTempF, false);
				}

				if (lowByte[this.ChTempF - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmTempF, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmTempF, false);
				}

				if (highByte[this.ChDewC - gIO.hiAlmStartCh] >0)
				{
					SetAlarmColor(lbHAlarmDewC, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmDewC, false);
				}

				if (lowByte[this.ChDewC - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmDewC, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmDewC, false);
				}

				if (highByte[this.ChDewF - gIO.hiAlmStartCh] >0)
				{
					SetAlarmColor(lbHAlarmDewF, true);
				}
				else
				{
					SetAlarmColor(lbHAlarmDewF, false);
				}

				if (lowByte[this.ChDewF - gIO.lowAlmStartCh] >0)
				{
					SetAlarmColor(lbLAlarmDewF, true);
				}
				else
				{
					SetAlarmColor(lbLAlarmDewF, false);
				}
			}
			this.activated = true;
		}

		/// <summary>
		/// Raised by CheckStateChanged on any DO box. It writes only after activation, while
		/// panelDO is enabled (GetAlarmConfig disables it whenever a channel alarm is active) and
		/// in Read DO mode. The box Tag gives the channel number.
		/// </summary>
		private void WriteDOBit(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				CheckBox[] DOCheck = { cKDO0,cKDO1,cKDO2,cKDO3 };
				short doCh, status;
				CmdDebug cmd;
				Int16 doValue;
				if (activated)
				{
					if (panelDO.Enabled)
					{
						if (rdo_DO.Checked)
						{
							doCh = System.Convert.ToInt16(((System.Windows.Forms.CheckBox)(sender)).Tag.ToString());
							status = 0;
							cmd = new CmdDebug("");
							cmd = new CmdDebug("AI_DOOutput");
							doValue = 0;

							if (DOCheck[doCh].Checked)
								doBit[doCh] = 1;
							else
								doBit[doCh] = 0;
							// The full mask is rebuilt from every channel's bit, so boxes 0 and 1
							// ticked on four channels give 3.
							for (int i = 0; i < (int)uiCtrl.DOCh; i++)
								doValue += (short)(doBit[i] << i);

							// Modbus protocols write the single changed channel; DCON writes the
							// whole mask.
							if (gIO.useProtocol > 0)
								status = AIProtocol.SetAI_DOOutput(gIO, ref cmd, doCh, (short)doBit[doCh]);
							else
							{
                                // In DCON format, doCh MUST be -1, in order to write all DO value
								status = AIProtocol.SetAI_DOOutput(gIO, ref cmd, (short)-1, doValue);
							}
						
							// Offline there is no module to read back, so the mask is kept for
							// GetAlarmDIOStatus to display.
							if (gIO.isOffline)
								OffLineDO = (UInt32)doValue;
						}
					}
				}
			}
			Var.waitFlag = false;
		}

        #region Latch

        /// <summary>
        /// The button's Tag, set in the designer, picks the channel to clear; a Tag that matches no
        /// case sends nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, System.EventArgs e)
        {
            string tag = ((System.Windows.Forms.Button)(sender)).Tag.ToString();
            short status = 0;
			CmdDebug cmd = new CmdDebug("");
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				switch (tag)
				{
					case "LUX":
						cmd = new CmdDebug("Clear_PM_Low_Latch");
						// The middle argument picks the latch: 0 is low, and Clear_High_Latch
						// passes 1 for high.
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChLux);
						break;
					case "Humidity":
						cmd = new CmdDebug("Clear_Humidity_Low_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChHumid);
						break;
					case "TemperatureC":
						cmd = new CmdDebug("Clear_Temperature_Low_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChTempC);
						break;
					case "TemperatureF":
						cmd = new CmdDebug("Clear_Temperature_Low_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChTempF);
						break;
					case "DewC":
						cmd = new CmdDebug("Clear_Dew_Low_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChDewC);
						break;
					case "DewF":
						cmd = new CmdDebug("Clear_Dew_Low_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, ChDewF);
						break;
				}
			}
			Var.waitFlag = false;
        }

        /// <summary>
        /// Same Tag dispatch as Clear_Low_Latch, but passes 1 to clear the high latch.
        /// </summary>
        private void Clear_High_Latch(object sender, System.EventArgs e)
        {
            string tag = ((System.Windows.Forms.Button)(sender)).Tag.ToString();
            short status = 0;
			CmdDebug cmd = new CmdDebug("");
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				switch (tag)
				{
					case "LUX":
						cmd = new CmdDebug("Clear_PM_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd,(short)1, ChLux);
						break;
					case "Humidity":
						cmd = new CmdDebug("Clear_Humidity_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChHumid);
						break;
					case "TemperatureC":
						cmd = new CmdDebug("Clear_Temperature_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd,(short)1, ChTempC);
						break;
					case "TemperatureF":
						cmd = new CmdDebug("Clear_Temperature_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChTempF);
						break;
					case "DewC":
						cmd = new CmdDebug("Clear_Dew_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChDewC);
						break;
					case "DewF":
						cmd = new CmdDebug("Clear_Dew_High_Latch");
						status = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, (short)1, ChDewF);
						break;
				}
			}
			Var.waitFlag = false;
        }
        #endregion

        #region Alarm

        /// <summary>
        /// Uses the same wait handshake as the other writers, so no monitor pass runs during the
        /// alarm write.
        /// </summary>
        private void btnSetAlarm_Click(object sender, System.EventArgs e)
        {
			Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
			Var.waitFlag = false;
		}

		#region DynamicTempConvert

		/// <summary>
		/// Each pair of Celsius and Fahrenheit mode boxes mirrors its selection. The echo stops
		/// after one round because SelectedIndexChanged fires only when the index actually changes.
		/// </summary>
		private void cboTempC_SelectedIndexChanged(object sender, EventArgs e)
		{
			cboTempF.SelectedIndex = cboTempC.SelectedIndex;
		}

		private void cboTempF_SelectedIndexChanged(object sender, EventArgs e)
		{
			cboTempC.SelectedIndex = cboTempF.SelectedIndex;
		}

		private void cboDewC_SelectedIndexChanged(object sender, EventArgs e)
		{
			cboDewF.SelectedIndex = cboDewC.SelectedIndex;
		}

		private void cboDewF_SelectedIndexChanged(object sender, EventArgs e)
		{
			cboDewC.SelectedIndex = cboDewF.SelectedIndex;
		}

		/// <summary>
		/// Each change in a Celsius limit box rewrites its Fahrenheit pair, chosen by the sender's
		/// Tag, in "000.00" format, so 77 shows as 077.00. Empty or non-numeric text leaves the
		/// pair unchanged.
		/// </summary>
		private void TempCToF(object sender, EventArgs e)
		{
			float tempF = 0;
			TextBox loTxt = (TextBox)sender;
			if (loTxt.Text != "" && Var.IsNumeric(loTxt.Text) && Document.IsNumber(loTxt.Text))
			{
				tempF = Utility.CToF(Convert.ToSingle(loTxt.Text));
				string index = loTxt.Tag.ToString();
				switch (index)
				{
					case "LoTC":
						txtLLimitTempF.Text = tempF.ToString("000.00");
						break;
					case "HiTC":
						txtHLimitTempF.Text = tempF.ToString("000.00");
						break;
					case "LoDC":
						txtLLimitDewF.Text = tempF.ToString("000.00");
						break;
					case "HiDC":
						txtHLimitDewF.Text = tempF.ToString("000.00");
						break;
				}
			}
		}

		/// <summary>
		/// The reverse of TempCToF: a Fahrenheit limit box, identified by its Tag, rewrites its
		/// Celsius pair.
		/// </summary>
		private void TempFToC(object sender, EventArgs e)
		{
			float tempC = 0;
			TextBox txt = (TextBox)sender;
			if (txt.Text != ""  &&  Var.IsNumeric(txt.Text) && Document.IsNumber(txt.Text))
			{
				tempC = Utility.FToC(Convert.ToSingle(txt.Text));
				string index = txt.Tag.ToString();
				switch (index)
				{
					case "LoTF":
						txtLLimitTempC.Text = tempC.ToString("000.00");
						break;
					case "HiTF":
						txtHLimitTempC.Text = tempC.ToString("000.00");
						break;
					case "LoDF":
						txtLLimitDewC.Text = tempC.ToString("000.00");
						break;
					case "HiDF":
						txtHLimitDewC.Text = tempC.ToString("000.00");
						break;
				}
			}
		}
		#endregion


        /// <summary>
        /// Writes each channel's alarm mode and limits, then the buzzer time and enable mask, and
        /// finally re-reads everything through GetAlarmConfig so the tab shows what the module
        /// kept. Mode index 0 disables a channel's alarm; indexes 1 and 2 enable it with "M" or
        /// "L". When useProtocol is above 0, limits are multiplied by 100, so 30.5 becomes 3050.
        /// Each status is overwritten by the next call.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            ComboBox[] cbo = new ComboBox[] { cboHumid, cboTempC, cboTempF, cboDewC, cboDewF, cboAmbient};
            TextBox[] hiLimit ={txtHumH,txtHLimitTempC,txtHLimitTempF,txtHLimitDewC,txtHLimitDewF, txtAmbH};
            TextBox[] lowLimit ={txtHumL,txtLLimitTempC,txtLLimitTempF,txtLLimitDewC,txtLLimitDewF, txtAmbL};
			float hi = 0;
            float lo = 0;
            short cboI;
			string[] alarmMode = new string[] { "D", "M", "L" };// "D=Disable, M=Momentary,L=Latch
			CheckBox[] hAlarm = { ckHHum,ckHTemC,ckHTemF,ckHDewC,ckHDewF ,ckHAmb};

			short status = -1;
			CmdDebug cmd=new CmdDebug("");
			// The order of the control arrays follows the channel order ConfigID chose, so gas IDs
			// put the ambient controls first.
			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				cbo = new ComboBox[] { cboAmbient,cboHumid, cboTempC, cboTempF, cboDewC, cboDewF };
				hiLimit =new TextBox[] { txtAmbH,txtHumH, txtHLimitTempC, txtHLimitTempF, txtHLimitDewC, txtHLimitDewF };
				lowLimit =new TextBox[] { txtAmbL,txtHumL, txtLLimitTempC, txtLLimitTempF, txtLLimitDewC, txtLLimitDewF };
				hAlarm = new CheckBox[] { ckHAmb,ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF  };
			}
			else
			{
				cbo = new ComboBox[] { cboHumid, cboTempC, cboTempF, cboDewC, cboDewF, cboAmbient };
				hiLimit = new TextBox[] { txtHumH, txtHLimitTempC, txtHLimitTempF, txtHLimitDewC, txtHLimitDewF, txtAmbH };
				lowLimit = new TextBox[] { txtHumL, txtLLimitTempC, txtLLimitTempF, txtLLimitDewC, txtLLimitDewF, txtAmbL };
				hAlarm = new CheckBox[] { ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF ,ckHAmb};

			}


			// Only one ambient branch is meant to match an ID; an ID that matches none of the
			// three, such as a CL ID other than 205 or 206, writes no ambient alarm.
			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0)
			{
				cboI = (short)cboAmbient.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm_" + ChLux.ToString());
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChLux);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode_" + ChLux.ToString());
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChLux, alarmMode[cboI]);
				}

				cmd = new CmdDebug("Set_High_AlarmLimit_" + ChLux.ToString());
				if (gIO.useProtocol > 0)
					hi = Utility.Str2Float(txtAmbH.Text) * 100;
				else
					hi = Utility.Str2Float(txtAmbH.Text);
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 1, hi, SensorType.NH3);

				cmd = new CmdDebug("Set_Low_AlarmLimit_" + ChLux.ToString());
				if (gIO.useProtocol > 0)
					lo = Utility.Str2Float(txtAmbL.Text) * 100;
				else
					lo = Utility.Str2Float(txtAmbL.Text);
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 0, lo, SensorType.NH3);
			}
			if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				cboI = (short)cboAmbient.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm_" + ChLux.ToString());
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChLux);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode_" + ChLux.ToString());
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChLux, alarmMode[cboI]);
				}

				cmd = new CmdDebug("Set_High_AlarmLimit_" + ChLux.ToString());
				if (gIO.useProtocol > 0)
					hi = Utility.Str2Float(txtAmbH.Text) * 100;
				else
					hi = Utility.Str2Float(txtAmbH.Text);
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 1, hi, SensorType.H2S);

				cmd = new CmdDebug("Set_Low_AlarmLimit_" + ChLux.ToString());
				if (gIO.useProtocol > 0)
					lo = Utility.Str2Float(txtAmbL.Text) * 100;
				else
					lo = Utility.Str2Float(txtAmbL.Text);
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 0, lo, SensorType.H2S);
			}
            if (uiCtrl.ID.IndexOf("DL110") >= 0 || uiCtrl.ID.IndexOf("DL120") >= 0 || uiCtrl.ID.IndexOf("iSN201") >=0)
            {
                cboI = (short)cboAmbient.SelectedIndex;
                if (cboI == 0)
                {
                    cmd = new CmdDebug("DisableAI_ChAlarm_" + ChLux.ToString());
                    status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChLux);
                }
                else
                {
                    cmd = new CmdDebug("EnableAI_ChAlarmMode_" + ChLux.ToString());
                    status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChLux, alarmMode[cboI]);
                }

                cmd = new CmdDebug("Set_High_AlarmLimit_" + ChLux.ToString());
                if (gIO.useProtocol > 0)
                    hi = Utility.Str2Float(txtAmbH.Text) * 100;
                else
                    hi = Utility.Str2Float(txtAmbH.Text);
                status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 1, hi, SensorType.Lux);

                cmd = new CmdDebug("Set_Low_AlarmLimit_" + ChLux.ToString());
                if (gIO.useProtocol > 0)
                    lo = Utility.Str2Float(txtAmbL.Text) * 100;
                else
                    lo = Utility.Str2Float(txtAmbL.Text);
                status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChLux, 0, lo, SensorType.Lux);
            }

			// IDs without DL120 also write humidity, temperature C and F, and dew point C and F,
			// each as mode, then high limit (1), then low limit (0).
			if (uiCtrl.ID.IndexOf("DL120") < 0)
			{
				cboI = (short)cboHumid.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChHumid);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChHumid, alarmMode[cboI]);
				}
				//
				hi = Utility.Str2Float(txtHumH.Text);
				if (gIO.useProtocol > 0)
					hi *= 100;
				cmd = new CmdDebug("Set_High_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, 1, hi, SensorType.Humidity);
				//
                lo = Utility.Str2Float(txtHumL.Text);
				if (gIO.useProtocol > 0)
					lo *= 100;
				cmd = new CmdDebug("Set_Low_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, 0, lo, SensorType.Humidity);

				cboI = (short)cboTempC.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempC);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempC, alarmMode[cboI]);
				}
				//
				hi = Utility.Str2Float(txtHLimitTempC.Text);
				if (gIO.useProtocol > 0)
					hi *= 100;
				cmd = new CmdDebug("Set_High_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, 1, hi, SensorType.Temperature);
				//
				lo = Utility.Str2Float(txtLLimitTempC.Text);
				if (gIO.useProtocol > 0)
					lo *= 100;
				cmd = new CmdDebug("Set_Low_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, 0, lo, SensorType.Temperature);

				cboI = (short)cboTempF.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempF);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempF, alarmMode[cboI]);
				}
				//
				hi = Utility.Str2Float(txtHLimitTempF.Text);
				if (gIO.useProtocol > 0)
					hi *= 100;
				cmd = new CmdDebug("Set_High_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, 1, hi, SensorType.Temperature);
				//
				lo = Utility.Str2Float(txtLLimitTempF.Text);
				if (gIO.useProtocol > 0)
					lo *= 100;
				cmd = new CmdDebug("Set_Low_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, 0, lo, SensorType.Temperature);

				cboI = (short)cboDewC.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewC);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewC, alarmMode[cboI]);
				}
				//
				hi = Utility.Str2Float(txtHLimitDewC.Text);
				if (gIO.useProtocol > 0)
					hi *= 100;
				cmd = new CmdDebug("Set_High_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, 1, hi, SensorType.Temperature);
				//
				lo = Utility.Str2Float(txtLLimitDewC.Text);
				if (gIO.useProtocol > 0)
					lo *= 100;
				cmd = new CmdDebug("Set_Low_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, 0, lo, SensorType.Temperature);

				cboI = (short)cboDewF.SelectedIndex;
				if (cboI == 0)
				{
					cmd = new CmdDebug("DisableAI_ChAlarm");
					status = AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewF);
				}
				else
				{
					cmd = new CmdDebug("EnableAI_ChAlarmMode");
					status = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewF, alarmMode[cboI]);
				}
				//
				hi = Utility.Str2Float(txtHLimitDewF.Text);
				if (gIO.useProtocol > 0)
					hi *= 100;
				cmd = new CmdDebug("Set_High_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, 1, hi, SensorType.Temperature);
				//
				lo = Utility.Str2Float(txtLLimitDewF.Text);
				if (gIO.useProtocol > 0)
					lo *= 100;
				cmd = new CmdDebug("Set_Low_AlarmLimit");
				status = AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, 0, lo, SensorType.Temperature);
			}

			cmd = new CmdDebug("SetBuzzerInterval");
			// Index 0 sends the seconds typed into the box. Index 1 ("Continuously") sends 251,
			// one past the 0..250 range, and GetAlarmConfig reads any value above 250 back as that
			// mode. Text that is not a 16-bit integer sends nothing.
			if (cboBuzzer.SelectedIndex == 0)
			{
				Int16 buzzerTime;
				if (Int16.TryParse(txtBuzzer.Text, out buzzerTime))
					status = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, buzzerTime);
			}
			else
				status = AIProtocol.SetDL30xBuzzer(gIO, ref cmd, 251);

			// Bit i is set when hAlarm[i] is ticked. Because the order of hAlarm follows the ID,
			// bit 0 is the ambient box for gas IDs and humidity otherwise; a gas ID with ambient
			// and temperature C ticked sends 5. The loop runs AICh times, so AICh may not exceed
			// the six boxes.
			UInt32 enable = 0;
			for (int i = 0; i < uiCtrl.AICh; i++)
				if (hAlarm[i].Checked)
				{
					// enable buzzer's hi-alarm,
					enable = (enable | (UInt32)(1 << i));
				}
			cmd = new CmdDebug("EnableBuzzer");
			status = AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmd, enable);
			GetAlarmConfig();
		}

		/// <summary>
		/// Fills the Alarm tab from the module: mode and limits for each channel, then buzzer time
		/// and enable bits, and it returns the status of the last call, the enable read. If any
		/// channel's mode is not Disable, panelDO is disabled so that manual DO writes are blocked.
		/// </summary>
		public Int16 GetAlarmConfig()
        {
			UInt32 hi = 0;
			byte[] hihi = (new byte[6]);
			ComboBox[] cbo;

			TextBox[] hiLimit ;
			TextBox[] lowLimit;
			Int16 status=0;
            float l = 0;
            float hi_f = 0;
			Int16 ChMode = 0;
			CmdDebug cmd1;
			bool alm = false;

			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				// The control arrays are built in channel order but only hAlarm is used below; the
				// reads name each control directly.
				cbo = new ComboBox[] { cboAmbient, cboHumid, cboTempC, cboTempF, cboDewC, cboDewF };
				hiLimit = new TextBox[] { txtAmbH, txtHumH, txtHLimitTempC, txtHLimitTempF, txtHLimitDewC, txtHLimitDewF };
				lowLimit = new TextBox[] { txtAmbL, txtHumL, txtLLimitTempC, txtLLimitTempF, txtLLimitDewC, txtLLimitDewF };
			}
			else
			{
				cbo = new ComboBox[] { cboHumid, cboTempC, cboTempF, cboDewC, cboDewF, cboAmbient };
				hiLimit = new TextBox[] { txtHumH, txtHLimitTempC, txtHLimitTempF, txtHLimitDewC, txtHLimitDewF, txtAmbH };
				lowLimit = new TextBox[] { txtHumL, txtLLimitTempC, txtLLimitTempF, txtLLimitDewC, txtLLimitDewF, txtAmbL };
			}
			CheckBox[] hAlarm;
			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				hAlarm = new CheckBox[] { ckHAmb,ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF  };
			}
			else
			{
				hAlarm = new CheckBox[] { ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF ,ckHAmb};
			}

			if (uiCtrl.ID.IndexOf("CL205") >= 0 || uiCtrl.ID.IndexOf("DL305") >= 0)
			{
				cmd1 = new CmdDebug("GetAI_ChAlarmMode_" + ChLux.ToString());
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChLux, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					// The mode value is used directly as the combo index, matching the Disable,
					// Momentary, Latch item order.
					cboAmbient.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}

				cmd1 = new CmdDebug("Get_High_AlarmLimit_" + ChLux.ToString());
				status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 1, ref hi_f,SensorType.NH3);
                // Ambient limits are written to the boxes whatever the status; the other channels
                // update only on an ok read.
                txtAmbH.Text = Utility.ToSensorStr((double)hi_f, SensorType.NH3);


				cmd1 = new CmdDebug("Get_Low_AlarmLimit_" + ChLux.ToString());
				status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 0, ref l,SensorType.NH3);
                txtAmbL.Text = Utility.ToSensorStr((double)l, SensorType.NH3);

			}

			if (uiCtrl.ID.IndexOf("CL206") >= 0 || uiCtrl.ID.IndexOf("DL306") >= 0)
			{
				cmd1 = new CmdDebug("GetAI_ChAlarmMode_" + ChLux.ToString());
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChLux, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					cboAmbient.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}

				cmd1 = new CmdDebug("Get_High_AlarmLimit_" + ChLux.ToString());
				status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 1, ref hi_f,SensorType.H2S);
                txtAmbH.Text = Utility.ToSensorStr((double)hi_f, SensorType.H2S);


				cmd1 = new CmdDebug("Get_Low_AlarmLimit_" + ChLux.ToString());
				status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 0, ref l,SensorType.H2S);
                txtAmbL.Text = Utility.ToSensorStr((double)l, SensorType.H2S);
			}

            if (uiCtrl.ID.IndexOf("DL110") >= 0 || uiCtrl.ID.IndexOf("DL120") >= 0  || uiCtrl.ID.IndexOf("iSN201") >= 0)
            {
                cmd1 = new CmdDebug("GetAI_ChAlarmMode_" + ChLux.ToString());
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChLux, ref ChMode);
                if (status == (int)Var.Status.ok)
                {
                    cboAmbient.SelectedIndex = ChMode;
                    if (ChMode != (short)AlarmMode.Disable)
                        alm = true;
                }

                cmd1 = new CmdDebug("Get_High_AlarmLimit_" + ChLux.ToString());
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 1, ref hi_f, SensorType.Lux);
                txtAmbH.Text = Utility.ToSensorStr((double)hi_f, SensorType.Lux);


                cmd1 = new CmdDebug("Get_Low_AlarmLimit_" + ChLux.ToString());
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChLux, 0, ref l, SensorType.Lux);
                txtAmbL.Text = Utility.ToSensorStr((double)l, SensorType.Lux);
            }

			// IDs without DL120 read humidity, temperature C and F, and dew point C and F, each as
			// high limit, low limit and then mode.
			if (uiCtrl.ID.IndexOf("DL120") < 0)
			{
				cmd1 = new CmdDebug("Get_Humidity_High_AlarmLimit");
				status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChHumid, 1, ref hi_f,SensorType.Humidity);
				if (status == (int)Var.Status.ok)
				{
					txtHumH.Text = Utility.ToSensorStr((double)hi_f, SensorType.Humidity);
				}

                cmd1 = new CmdDebug("Get_Humidity_Low_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChHumid, 0, ref l,SensorType.Humidity);
				if (status == (int)Var.Status.ok)
				{
                    txtHumL.Text = Utility.ToSensorStr((double)l, SensorType.Humidity);
				}

                cmd1 = new CmdDebug("Get_Humidity_ChAlarmMode");
                status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChHumid, ref ChMode);
                if (status == (int)Var.Status.ok)
                {
                    cboHumid.SelectedIndex = ChMode;
                    if (ChMode != (short)AlarmMode.Disable)
                        alm = true;
                }

				//
                cmd1 = new CmdDebug("Get_Temperature_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChTempC, 1, ref hi_f,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtHLimitTempC.Text = Utility.ToSensorStr((double)hi_f, SensorType.Temperature);
				}

                cmd1 = new CmdDebug("Get_Temperature_Low_AlarmLimit") ;
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChTempC, 0, ref l,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtLLimitTempC.Text = Utility.ToSensorStr((double)l, SensorType.Temperature);
				}
                cmd1 = new CmdDebug("Get_Temperature_ChAlarmMode");
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChTempC, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					cboTempC.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChTempF, 1, ref hi_f,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtHLimitTempF.Text = Utility.ToSensorStr((double)hi_f, SensorType.Temperature);
				}

                cmd1 = new CmdDebug("Get_Temperature_Low_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChTempF, 0, ref l,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtLLimitTempF.Text = Utility.ToSensorStr((double)l, SensorType.Temperature);
				}
                cmd1 = new CmdDebug("Get_Temperature_ChAlarmMode");
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChTempF, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					cboTempF.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}
				//

                cmd1 = new CmdDebug("Get_Dew_High_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChDewC, 1, ref hi_f,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtHLimitDewC.Text = Utility.ToSensorStr((double)hi_f, SensorType.Temperature);
				}

                cmd1 = new CmdDebug("Get_Temperature_Low_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChDewC, 0, ref l,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtLLimitDewC.Text = Utility.ToSensorStr((double)l, SensorType.Temperature);
				}
                cmd1 = new CmdDebug("Get_Temperature_ChAlarmMode");
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChDewC, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					cboDewC.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChDewF, 1, ref hi_f,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtHLimitDewF.Text = Utility.ToSensorStr((double)hi_f, SensorType.Temperature);
				}

                cmd1 = new CmdDebug("Get_Dew_Low_AlarmLimit");
                status = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd1, ChDewF, 0, ref l,SensorType.Temperature);
				if (status == (int)Var.Status.ok)
				{
                    txtLLimitDewF.Text = Utility.ToSensorStr((double)l, SensorType.Temperature);
				}
                cmd1 = new CmdDebug("Get_Dew_ChAlarmMode");
				status = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd1, ChDewF, ref ChMode);
				if (status == (int)Var.Status.ok)
				{
					cboDewF.SelectedIndex = ChMode;
					if (ChMode != (short)AlarmMode.Disable)
						alm = true;
				}
			}
			if (alm)
			  panelDO.Enabled = false;
			else
			   panelDO.Enabled = true;

			cmd1 = new CmdDebug("GetBuzzerInterval");
			short buzzer = 0;
			// A value above 250 means continuous sounding (see UpdateAlarmConfig); the raw number
			// still goes into txtBuzzer.
			status = AIProtocol.GetDL30xBuzzer(gIO, ref cmd1, ref buzzer);
			txtBuzzer.Text = buzzer.ToString();
			if (buzzer > 250)
			{
				cboBuzzer.SelectedIndex = 1;
			}
			else
			{
				cboBuzzer.SelectedIndex = 0;
			}
			cmd1 = new CmdDebug("GetBuzzerEnStatus");
			// One byte per AI channel; a byte of exactly 1 ticks the matching buzzer box, and any
			// other value clears it.
			hihi = new byte[(int)uiCtrl.AICh];
			cmd1 = new CmdDebug("GetBuzzerEnStatus");
			status = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cmd1, ref hi, hihi);
			// for hi of AI-channels
			for (int i = 0; i < uiCtrl.AICh; i++)
			{
				if (hihi[i] == 1)
					hAlarm[i].Checked = true;
				else
					hAlarm[i].Checked = false;
			}
			 
			return status;
		}

        #endregion
        /// <summary>
        /// refresh summary
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the summary tab on demand.
            summary.UpdateSummarize();
        }
        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            // Asks the shared context to save its I/O summary.
            gIO.SaveIOSummary();
        }

        private void frmDL110_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			// Any mouse movement counts as user activity for UI_Activated.
			keyPressed = true;
        }

		private void tabAI_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A tab change lets the next UI_Activated call set gotFocus.
			Var.ui_activated = true;
		}

		/// <summary>
		/// Skips a pass while a button handler holds Var.waitFlag or the I/O layer has stopped
		/// updates. After a pass the interval becomes the measured loop time plus 100, so a
		/// 350-tick pass gives a 450 ms interval.
		/// </summary>
		private void tmrRefresh_Tick(object sender, EventArgs e)
		{
			if (!Var.waitFlag)
			{
				Var.canUpdate = false;
				if (!gIO.stopUpdate)
				{
					RunMonitor();
					Var.maxLooptime = gIO.oneLoopTime + 100;
					tmrRefresh.Interval = (int)Var.maxLooptime;
				}
			}
		}

        private void txtHumL_TextChanged(object sender, EventArgs e)
        {

        }





    }
}
