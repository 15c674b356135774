/*
 * Hosts the configuration and monitoring window for a family of analog-input modules, picked by
 * the ID and firmware that FormUICtrl reports. The constructor runs ConfigID, which builds only
 * the child controls, combo items and tabs that ID supports. UI_RTD_Load then lays out the
 * buttons, loads the UI text and calls UIRefresh, which pulls the current configuration into the
 * combos and child controls. Each form activation, and in the doModel case each tmrRefresh tick,
 * runs one RunMonitor pass. That pass polls the DIP switches, AI, WDT, alarms and DI in a fixed
 * order and stores its timing on the shared CIO object. Closing stops the polling and unhooks the
 * EventCenter handlers once gIO.updateFinished shows no pass is in flight; otherwise timer1
 * finishes that shutdown later.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;


namespace LANNOTRA
{
	public class UI_RTD : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared state object passed to every child control created in ConfigID; LoadConfig
		/// reassigns it to whatever instance it is given.
		/// </summary>
		public  CIO gIO;
		private ConfigCtrl ioConfig;
		private AICtrl ai;
		private TemperOffsetCtrl temper;
		private LEDCtrl led;
		private iniComment iniCtrl;
		private WDTCtrl wdt;
		private DICtrl di;
		private DICntCtrl diCnt;
		private aiAlarmCtrl aiAlarm;
		private DOAlarmCtrl doAlarm;
		private dipSwCtrl dipSW;
		private FormUICtrl uiCtrl;
		private eventLog evLog;
		private SummaryCtrl summary;
		private static int waitTicks = 0;
		/// <summary>
		/// Form-level flag set only on the shutdown paths; the check that gates shutdown reads
		/// gIO.updateFinished, not this field.
		/// </summary>
		public bool updateFinished = true;
		/// <summary>
		/// Becomes true only after the shutdown path has unhooked the EventCenter handlers, in
		/// timer1_Tick or frmRTD_Closing.
		/// </summary>
		public bool canShutdown = false;
		private double startLoopTime = 0;
		private bool timerActived = false;
		public string assemName = string.Empty;
        public string assemVer = string.Empty;
		public bool gotFocus = false;
		/// <summary>
		/// ConfigID sets these from the module ID, and RunMonitor uses them to pick which child
		/// controls to poll; hasWDT also requires doAlarm and aiAlarm, because the WDT block calls
		/// all three.
		/// </summary>
		private bool hasDI = false;
        private bool hasWDT = false;
        private bool hasCnt = false;
        /// <summary>
        /// Filled by ioConfig.GetConfig in UIRefresh; RunMonitor and RunModel declare locals with
        /// the same names, which hide these fields.
        /// </summary>
        private byte useTT = 0x00;
        private byte useFF = 0x00;
        /// <summary>
        /// True only for IDs containing "15"; while it is false, LoadConfig and btnSetting_Click
        /// read a single type code back from cboTypeCode.
        /// </summary>
        private bool multiTypeCode = false;
        private Int16 useDataFormat = 0;
        /// <summary>
        /// frmActivated and activated stay false until frmRTD_Activated runs, so combo handlers do
        /// not write bits while Load sets SelectedIndex, and config and exception events are
        /// ignored.
        /// </summary>
        private bool frmActivated = false;
        private bool activated = false;
        /// <summary>
        /// Gates each RunMonitor pass and the RunModel loop; btnExit_Click, Closing, timer1_Tick
        /// and grade-2 config events clear it.
        /// </summary>
        private bool runFlag = false;
		private bool OfflineFlag = false; 
        //v5.6.7, Add support Parity
        private bool supportParity = false;
        /// <summary>
        /// These support flags are passed to the ConfigCtrl constructor at the end of ConfigID.
        /// </summary>
        private bool supportDelay = false;
		private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        private bool hasDipSW = false;
		/// <summary>
		/// Sixteen-byte buffer that dipSW.UpdateDipSwich fills and ioConfig.UpdateZTSoftwareConfig
		/// reads on every pass with a DIP switch.
		/// </summary>
		private byte[] dipArray = new byte[16]{00, 00, 00, 00, 00, 00, 00, 00,		  
				                   00, 00, 00, 00, 00, 00, 00, 00};
		/// <summary>
		/// Outputs of UpdateDipSwich, passed by ref; hardwareConfig decides whether the data format
		/// comes from the switches or from software.
		/// </summary>
		private int hardwareAddress = 0;
		private bool hardwareConfig = false;
		private int hardwareFormat = 0;
		private int hardwareTypeCode = 0;
		private bool enableSoftwareConfig = false;
		/// <summary>
		/// Holds the previous software-config state, so a change between passes forces a reload of
		/// the type code and format.
		/// </summary>
		private bool preSoftwareFlag = false;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Label lbDataFormat;
		private System.Windows.Forms.ComboBox cboDataFormat;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.ComboBox cboInputFilter;
		private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.Label lbTypeCode;
		private System.Windows.Forms.TabControl tabAIRTD;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.ComboBox cboTypeCode;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.ComboBox cboSample;
		private System.Windows.Forms.Label lbSample;
		private TabPage tbWDT;
		private System.Windows.Forms.Timer timer1;
		private TabPage tbSummary;
		private System.Windows.Forms.Timer tmrRefresh;
		private TabPage tbAiCalibrate;
		/// <summary>
		/// UI_Activated counts its calls here; keyPressed is set by any mouse move over the form.
		/// </summary>
		private int updateCount = 0;
		private bool keyPressed = false;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// uiCtrl must exist before ConfigID, which reads ID and Firmware from it, and ConfigID
		/// must run after InitializeComponent because it fills and moves designer controls.
		/// </summary>
		public UI_RTD(CIO io, bool ifOffline)
		{
			System.Reflection.Assembly ThisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName AssemblyInfo = ThisAssembly.GetName();
			assemName = AssemblyInfo.Name;
			assemVer = AssemblyInfo.Version.ToString();
			//
			// Windows Form 설계 지원에 필요합니다.
			//
			gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
			canShutdown = false;
			InitializeComponent();		
			// These two handlers are added only for doModel, which matches the doModel check on
			// the removal paths in timer1_Tick and frmRTD_Closing.
			if (gIO.doModel)
			{
				EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
				EventCenter.ExceptionEvent+=new EventCenter.ExceptionHandler(OnExceptionMessage);

			}
			try
			{
				OfflineFlag = ifOffline;
                if (io.needShow)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                }
                ConfigID();
				// The event log and summary are sized to their tab pages; the log is added even
				// when ConfigID has already dropped the Event tab from tabAIRTD.
				evLog = new eventLog(gIO , tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
			}
			catch (Exception e)
			{
				// Failures are reported through EventCenter.Raise and not rethrown, so the form
				// still constructs with whatever controls were created before the throw.
				EventCenter.Raise(e.Message, "Init UI failed ");
			}						
		}

        /// <summary>
        /// Rebuilds the data-format list after a protocol switch. Below 1, the list holds all four
        /// format strings. Otherwise index 0 is formatString[2], and formatString[0] is added as
        /// index 1 only where Modbus engineering units are allowed.
        /// cboDataFormat_SelectedIndexChanged relies on this order.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            int i = 0;

            cboDataFormat.Items.Clear();
            if (protocol < 1)
            {
                for (i = 0; i < 4; i++)
                {
                    cboDataFormat.Items.Add(Var.formatString[i]);
                }
            }
            else
            {
                //v5.6.21
                //Bug 113.0799 - Analog Input module always output hex data by modbus protocol. Originally, check firmware version >= 4557x, it can output engineering and %.
                if (gIO.module.ID == "7013" || gIO.module.ID.IndexOf("7033") > 0)
                {
                    supportModbusEngineer = false;
                    cboDataFormat.Items.Add(Var.formatString[2]);
                }
                else if ((uiCtrl.Firmware >= 45570) && (gIO.module.ID.IndexOf("7033") < 0))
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
		/// <summary>
		/// MessageBox.Show takes the text first and the caption second, so exceptionSource is shown
		/// as the body and msg as the title; nothing is shown before activation.
		/// </summary>
		public void OnExceptionMessage(string exceptionSource,string msg)
		{
			if(activated)
			{
				MessageBox.Show(exceptionSource,msg);
			}
		}
		/// <summary>
		/// Branches on the module ID. The "15" test comes first, so any ID containing "15" takes
		/// that path, and the "7033" test comes last. Each branch sets the feature flags, fills
		/// cboDataFormat for the current protocol, lists gIO.supportAITypeCode in cboTypeCode and
		/// adds an AICtrl to tab page 1. After the branches it settles the WDT tab, the filter
		/// items, ConfigCtrl and the optional tabs.
		/// </summary>
		private void ConfigID()
		{
			bool foundDI = false;

			try
			{
				string id = uiCtrl.ID;
				int firmware = uiCtrl.Firmware;

				if(uiCtrl.ID.IndexOf("15") >=0)
				{
					hasWDT = false;
					hasDI = false;
					hasCnt = false;
					supportModuleTypeCode = false;
					multiTypeCode = true;
					// The DIP switch is read once here, before the format list is built, because
					// hardwareConfig changes which formats are offered.
					if((uiCtrl.ID == "Z2015") || (uiCtrl.ID == "ZT-2015"))
					{
						supportDelay = false;
						supportParity = false;

                        dipSW = new dipSwCtrl(gIO, OfflineFlag , tbConfiguration.Height, 12, System.Drawing.Color.Red);
						tbConfiguration.Controls.Add(dipSW);
						dipSW.Left = tbConfiguration.Width - dipSW.Width;
						hasDipSW = true;						
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig
											, ref hardwareFormat, ref hardwareTypeCode, ref foundDI);
						if(hardwareConfig)
						{
							// With hardware config, a switch format of 1 sets FF to 2 and any
							// other value sets it to 0.
							if(hardwareFormat == 1)
								gIO.FF = 2;
							else 
								gIO.FF = 0;
						}
						if(gIO.useProtocol < 1)
						{
                            supportModbusEngineer = false;
							// Under hardware config, both protocols list formatString[0] then [2];
							// Modbus without hardware config lists [2] then [0].
							if(hardwareConfig)
							{
								cboDataFormat.Items.Add(Var.formatString[0]);
								cboDataFormat.Items.Add(Var.formatString[2]);
							}
							else
							{
								for(int i = 0; i < 4; i++)
								{
									cboDataFormat.Items.Add(Var.formatString[i]);
								}
							}
						}
						else
						{
                            supportModbusEngineer = true;
							if(hardwareConfig)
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
						if(uiCtrl.Firmware >= 45574) supportDelay = true;	//Support Module response delay siunce firmware 7014-3.3.1 43528
						if(firmware >= 45570) supportParity = true;	//v5.6.7, 7014-3.3.3 0x452A
				
						// Protocols below 1 get all four format strings; Modbus gets the shorter
						// list chosen by firmware just below.
						if(gIO.useProtocol < 1)
						{
							for(int i = 0; i < 4; i++)
							{
								cboDataFormat.Items.Add(Var.formatString[i]);
							}
						}
						else
						{
                            //v5.6.21
                            if (uiCtrl.Firmware >= 45570)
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

					// Modules in the "15" branch hide the type-code row, but the list is still
					// filled.
					cboTypeCode.Visible = false;
					lbTypeCode.Visible = false;
					for(int i = 0; i < gIO.totalSupportAITypeCode; i++)
					{
						// The item text is "[" + two hex digits + "] " + range name. LoadConfig,
						// btnSetting_Click and cboTypeCode_SelectedIndexChanged parse characters
						// 1-2 back as hex, so "[0A] ..." yields 10.
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i],2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
					}
					// Only this branch passes true as the third AICtrl argument, and only this
					// branch adds the temperature offset control, placed 3 pixels right of the AI
					// control.
					ai = new AICtrl( gIO , OfflineFlag , true);
					tabAIRTD.TabPages[1].Controls.Add(ai);
					ai.Top = 10;
					
					temper = new TemperOffsetCtrl(gIO, OfflineFlag);
					tabAIRTD.TabPages[1].Controls.Add(temper);
					temper.Location = new System.Drawing.Point(ai.Left + ai.Width + 3, 15);

					// Moves the filter row into the data-format slot and the data-format row into
					// the hidden type-code slot. The filter must move first, while cboDataFormat
					// still has its old location.
					cboInputFilter.Location = cboDataFormat.Location;
					lbFilter.Location = lbDataFormat.Location;
					cboDataFormat.Location = cboTypeCode.Location;
					lbDataFormat.Location = lbTypeCode.Location;
				}
				else if(uiCtrl.ID == "87013")
				{
					hasWDT = false;
					hasDI = false;
					hasCnt = false;
					supportModuleTypeCode = true;
					if(firmware >= 45568) supportDelay = true;	//Support Module response delay siunce firmware 7014-3.3.1 43528
					if(firmware >= 45319) supportParity = true;	//v5.6.7, 7014-3.3.3 0x452A
				
					for(int i = 0; i < 4; i++)
					{
						cboDataFormat.Items.Add(Var.formatString[i]);
					}
					supportModbusEngineer = false;
					for(int i = 0; i < gIO.totalSupportAITypeCode; i++)
					{
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i],2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
					}
					ai = new AICtrl( gIO , OfflineFlag , false);
					tabAIRTD.TabPages[1].Controls.Add(ai);
				}
				else if((uiCtrl.ID == "7013") || ( uiCtrl.ID == "7013D"))
				{
					hasWDT = false;
					hasDI = false;
					hasCnt = false;
					supportModuleTypeCode = true;
					if( uiCtrl.Firmware >= 45319 ) supportParity = true;	//v5.6.7, 7014-3.3.3 0x452A
					if( uiCtrl.Firmware >= 45568 ) supportDelay = true;	//Support Module response delay siunce firmware 7014-3.3.1 43528
					if(gIO.useProtocol < 1)
					{
						for(int i = 0; i < 4; i++)
						{
							cboDataFormat.Items.Add(Var.formatString[i]);
						}
					}
					else
					{
						cboDataFormat.Items.Add(Var.formatString[2]);
					}
					supportModbusEngineer = false;
					// The sample-rate row appears offline or from firmware 45321, and
					// gIO.hasAISampleRate makes UIRefresh enable it and read the rate.
					if((gIO.isOffline) || (uiCtrl.Firmware >= 45321))
					{
						lbSample.Visible = true;
						cboSample.Visible = true;
						gIO.hasAISampleRate = true;
					}
					for(int i = 0; i < gIO.totalSupportAITypeCode; i++)
					{
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i],2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
					}
					ai = new AICtrl( gIO , OfflineFlag , false);
					tabAIRTD.TabPages[1].Controls.Add(ai);
					// Only the "D" variant gets an LEDCtrl, stacked 10 pixels below the AI
					// control.
					if( id == "7013D")
					{
						led = new LEDCtrl(gIO , OfflineFlag);
						tabAIRTD.TabPages[1].Controls.Add(led);
						led.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height + 10 );
					}
				}
				else if((uiCtrl.ID == "7013P") || (uiCtrl.ID == "7013PD"))
				{
					hasWDT = true;
					hasDI = true;
					hasCnt = true;
					supportModuleTypeCode = true;
					multiTypeCode = false;
					// The single type code is seeded from TT before any user choice.
					gIO.useAITypeCode[0] = (byte)gIO.TT;
					supportParity = true;
					supportDelay = true;
					if(gIO.useProtocol < 1)
					{
						for(int i = 0; i < 4; i++)
						{
							cboDataFormat.Items.Add(Var.formatString[i]);
						}
					}
					else
					{
                        supportModbusEngineer = true;
                        cboDataFormat.Items.Add(Var.formatString[2]);
                        cboDataFormat.Items.Add(Var.formatString[0]);
					}

					lbSample.Visible = true;
					cboSample.Visible = true;
					for(int i = 0; i < gIO.totalSupportAITypeCode; i++)
					{
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i],2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
					}
					ai = new AICtrl( gIO , OfflineFlag , false);
					tabAIRTD.TabPages[1].Controls.Add(ai);

					aiAlarm = new aiAlarmCtrl(gIO);
					aiAlarm.Location = new System.Drawing.Point(ai.Left + ai.Width, 0);
					tabAIRTD.TabPages[1].Controls.Add(aiAlarm);

					doAlarm = new DOAlarmCtrl(gIO, OfflineFlag, (short)1);
					doAlarm.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height);
					tabAIRTD.TabPages[1].Controls.Add(doAlarm);

					hasDI = true;
					di = new DICtrl(gIO, OfflineFlag);
					di.Location = new Point(ai.Left, doAlarm.Height + doAlarm.Top);
					tabAIRTD.TabPages[1].Controls.Add(di);
					// Under any protocol other than 0, the sample-rate combo is shown but
					// disabled.
					if (gIO.useProtocol != 0) cboSample.Enabled = false;
					hasCnt = true;
					diCnt = new DICntCtrl(gIO, OfflineFlag, false);
					tabAIRTD.TabPages[1].Controls.Add(diCnt);
					diCnt.Location = new Point(di.Left + di.Width + 10 , di.Top);
					if( id == "7013PD")
					{
						led = new LEDCtrl(gIO , OfflineFlag);
						tabAIRTD.TabPages[1].Controls.Add(led);
						led.Location = new System.Drawing.Point(ai.Left, di.Top + di.Height);
					}

				}
				else if(uiCtrl.ID.IndexOf("7033") >= 0)
				{
					hasWDT = false;
					hasDI = false;
					hasCnt = false;
					supportModuleTypeCode = true;
					if(firmware >= 45319) supportParity = true;	//v5.6.7, 7014-3.3.3 0x452A
					if(firmware >= 45568) supportDelay = true;	//Support Module response delay siunce firmware 7014-3.3.1 43528
					if(gIO.useProtocol < 1)
					{
						for(int i = 0; i < 4; i++)
						{
							cboDataFormat.Items.Add(Var.formatString[i]);
						}
					}
					else
					{
						cboDataFormat.Items.Add(Var.formatString[2]);
					}
					supportModbusEngineer = false;
					for(int i = 0; i < gIO.totalSupportAITypeCode; i++)
					{
						cboTypeCode.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i],2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
					}
					ai = new AICtrl( gIO , OfflineFlag , false);
					tabAIRTD.TabPages[1].Controls.Add(ai);
					if( id == "7033D")
					{
						led = new LEDCtrl(gIO , OfflineFlag);
						tabAIRTD.TabPages[1].Controls.Add(led);
						led.Location = new System.Drawing.Point(ai.Left, ai.Top + ai.Height + 10);
					}
				}
				// Index 2 is the WDT page in the designer order, and nothing has been removed
				// before this point.
				if(!hasWDT) 
				{
					tabAIRTD.TabPages.RemoveAt(2);
				}
				else
				{
					wdt = new WDTCtrl(gIO, OfflineFlag);
					tabAIRTD.TabPages[2].Controls.Add(wdt);
				}

				cboInputFilter.Items.Add("60Hz");
				cboInputFilter.Items.Add("50Hz");
				ioConfig = new ConfigCtrl(gIO , OfflineFlag , supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
				tabAIRTD.TabPages[0].Controls.Add(ioConfig);
				// Outside debug, the Event tab is found by name, because removing the WDT tab has
				// already shifted the indexes.
				if(!gIO.ifDebug)
				{
					int i = 0;
					foreach(System.Windows.Forms.TabPage tabPage in tabAIRTD.TabPages)
					{
						if(tabPage.Name == "tbEvent") break;
						i++;
					}
					tabAIRTD.TabPages.RemoveAt(i);
				}

				removeTab(tbAiCalibrate);

				// Online auto-config modules lock the format, type-code and setting controls.
				if( (gIO.module.autoConfig) && (!gIO.isOffline) )
				{
					cboDataFormat.Enabled = false;
					cboTypeCode.Enabled = false;
					cboDataFormat.Enabled = false;
					btnSetting.Enabled = false;
				}

			}
			catch (Exception e)
			{
				EventCenter.Raise(e.Message, "ConfigID failed ");
			}			
		}
		/// <summary>
		/// Removes a page by matching Name. The page must be in the collection: with no match, i
		/// ends at Count and RemoveAt throws ArgumentOutOfRangeException.
		/// </summary>
		private void removeTab( TabPage tb )
		{
			int i = 0;
			foreach(System.Windows.Forms.TabPage tabPage in tabAIRTD.TabPages)
			{
				if(tabPage.Name == tb.Name) break;
				i++;
			}
			tabAIRTD.TabPages.RemoveAt(i);

		}
		/// <summary>
		/// Runs the same polling steps as RunMonitor in a loop until runFlag is cleared, calling
		/// Application.DoEvents each pass so UI events can still clear the flag. An exception puts
		/// the step marker in the status bar, and the loop continues.
		/// </summary>
		private void RunModel()
		{ 
			Int16[] useAlarmLimit = new Int16[uiCtrl.DOCh];
			bool ifOn = false ;
			int tt = 0;
			byte useTT = 0, useFF = 0;

			while( runFlag )
			{
				try
				{
					if(hasDipSW)
					{
						tt = 0;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig
										, ref hardwareFormat, ref hardwareTypeCode, ref ifOn);
						tt = 1;
						if((uiCtrl.ID.Substring(0 , 1) == "Z")||(uiCtrl.ID.Substring(0,2)=="LC")) //Z modules
						{
							tt = 4;
							enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
							if(enableSoftwareConfig != preSoftwareFlag)
							{
								ifOn = true;
								preSoftwareFlag = enableSoftwareConfig;
							}
							hardwareConfig = !enableSoftwareConfig;
						}
						if(hardwareConfig)
						{
							gIO.FF = (byte)hardwareFormat ;
							if(gIO.useProtocol < 1)
							{
								cboDataFormat.SelectedIndex = gIO.FF & 0x03;
							}
							else
							{
								if((gIO.FF & 0x03) == 0) cboDataFormat.SelectedIndex = 1;
								else cboDataFormat.SelectedIndex = 0;
							}
						}
						else
						{
							if(ifOn)
							{
								tt = 2;
								ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
								tt = 3;
								gIO.TT = useTT;
								gIO.FF = useFF;
								if(gIO.useProtocol < 1)
								{
									cboDataFormat.SelectedIndex = gIO.FF & 0x03;
								}
								else
								{
									if((gIO.FF & 0x03) == 0) cboDataFormat.SelectedIndex = 1;
									else cboDataFormat.SelectedIndex = 0;
								}
							}
						}
						if(uiCtrl.AICh > 0)
						{
							useDataFormat = (Int16)(gIO.FF & 0x03);

							tt = 4;
							if(hardwareConfig) cboDataFormat.Enabled = false;
							else cboDataFormat.Enabled = true;
							ai.UpdateZTDipswitchConfig(false , hardwareAddress, hardwareConfig,
								hardwareTypeCode, ifOn);
							tt = 5;
						}
					}
					tt = 3;
					ai.UpdateAI();

					if(hasWDT)
					{
						wdt.UpdateWDT();
						doAlarm.UpdateAlarmDO();
						for(int i = 0 ; i < gIO.module.aiCh ; i ++)
						{
							aiAlarm.UpdateUseTypeCode((short)i);
						}
					}
					if(hasDI)
					{
						Int16 diVal = 0;
						Int16 fromMask = 0, toMask = 0;
						di.UpdateAlarmDIO(ref diVal, ref fromMask, ref toMask);
						if(hasCnt)
						{
							diCnt.UpdateCnt();
						}
					}
					Thread.Sleep(5);
					Application.DoEvents();
				}
				catch(Exception e)
				{
					statusBar.Text = "RunMonitor Exception at step  " + tt.ToString() + "  " + e.Message;
				}
			}
		}
		/// <summary>
		/// Runs one polling pass and returns its elapsed ticks. tt marks the current step so an
		/// exception message in the status bar shows where the pass failed. The catch also sets
		/// gIO.updateFinished, so a failed pass never blocks shutdown.
		/// </summary>
		public uint RunMonitor()
		{
			Int16[] useAlarmLimit = new Int16[uiCtrl.DOCh];
			bool ifOn = false ;
			int tt = 0;
			byte useTT = 0 , useFF = 0;

			try
			{
				// With runFlag false, no hardware is touched and the pass is only marked finished.
				if( runFlag )
				{
					startLoopTime = gIO.GetTicks();
					// Stays false for the length of the pass. timer1_Tick and frmRTD_Closing shut
					// down only when it is true. The catch sets it too when the pass throws.
					gIO.updateFinished = false;
					if(hasDipSW)
					{
						tt = 0;
						dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig
										, ref hardwareFormat, ref hardwareTypeCode, ref ifOn);
						tt = 1;
						// For IDs starting with "Z" or "LC", ConfigCtrl decides whether software
						// config is enabled. A change from the last pass forces ifOn, so the type
						// code and format are reloaded, and hardwareConfig becomes its inverse.
						if((uiCtrl.ID.Substring(0 , 1) == "Z")||(uiCtrl.ID.Substring(0,2)=="LC")) //Z modules
						{
							tt = 4;
							enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
							if(enableSoftwareConfig != preSoftwareFlag)
							{
								ifOn = true;
								preSoftwareFlag = enableSoftwareConfig;
							}
							hardwareConfig = !enableSoftwareConfig;
						}
						// The combo index follows FF's low two bits. Below protocol 1, low bits 01
						// select index 1. Under Modbus, low bits 00 select index 1 and any other
						// value selects index 0, the reverse of the mapping in
						// cboDataFormat_SelectedIndexChanged.
						if(hardwareConfig)
						{
							gIO.FF = (byte)hardwareFormat ;
							if(gIO.useProtocol < 1)
							{
								cboDataFormat.SelectedIndex = gIO.FF & 0x03;
							}
							else
							{
								if((gIO.FF & 0x03) == 0) cboDataFormat.SelectedIndex = 1;
								else cboDataFormat.SelectedIndex = 0;
							}
						}
						else
						{
							// In software mode, TT and FF are read back from ConfigCtrl only when
							// the switch read or a config toggle reported a change.
							if(ifOn)
							{
								tt = 2;
								ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
								tt = 3;
								gIO.TT = useTT;
								gIO.FF = useFF;
								if(gIO.useProtocol < 1)
								{
									cboDataFormat.SelectedIndex = gIO.FF & 0x03;
								}
								else
								{
									if((gIO.FF & 0x03) == 0) cboDataFormat.SelectedIndex = 1;
									else cboDataFormat.SelectedIndex = 0;
								}
							}
						}
						// The format combo can be edited only in software mode, and the AI control
						// gets the switch address, mode and type code on each pass.
						if(uiCtrl.AICh > 0)
						{
							useDataFormat = (Int16)(gIO.FF & 0x03);

							tt = 4;
							if(hardwareConfig) cboDataFormat.Enabled = false;
							else cboDataFormat.Enabled = true;
							ai.UpdateZTDipswitchConfig(false , hardwareAddress, hardwareConfig,
								hardwareTypeCode, ifOn);
							tt = 5;
						}
					}
					tt = 3;
					ai.UpdateAI();

					// WDT-capable modules also refresh the DO alarm and each AI channel's alarm
					// type code, from 0 to module.aiCh - 1.
					if(hasWDT)
					{
						wdt.UpdateWDT();
						doAlarm.UpdateAlarmDO();

						for(int i = 0 ; i < gIO.module.aiCh ; i ++)
						{
							aiAlarm.UpdateUseTypeCode((short)i);
						}
					}
					if(hasDI)
					{
						Int16 diVal = 0, fromMask = 0, toMask = 0;
						di.UpdateAlarmDIO(ref diVal, ref fromMask, ref toMask);
						if(hasCnt)
						{
							diCnt.UpdateCnt();
						}
					}
					// The 5 ms sleep is counted in oneLoopTime, which tmrRefresh_Tick turns into
					// its next interval.
					Thread.Sleep(5);
					gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
					gIO.updateFinished = true;
				}
                else
                {
                    gIO.updateFinished = true;
                }
			}
			catch(Exception ex)
			{
				statusBar.Text = "RunMonitor Exception at step  " + tt.ToString() + "  " + ex.Message;
				gIO.updateFinished = true;
			}
            // Set after every call, even a failed or idle one; frmRTD_Closing resets it to false.
            gIO.hasFinishFirstUpdate = true;
			// When runFlag is false, startLoopTime keeps the value from the last pass, which is 0
			// before any pass has run.
			return (uint)(gIO.GetTicks() - startLoopTime);
		}
		/// <summary>
		/// Pushes the configuration into the combos. Remote sessions take the protocol from
		/// wantSetProtocol, and local ones from useProtocol. Setting SelectedIndex raises the combo
		/// handlers, which write nothing until activation. Bit 7 picks the filter item, so 0x80
		/// selects "50Hz" and 0 selects "60Hz".
		/// </summary>
		private void LoadConfig(CIO io)
		{
			bool found = false;

			gIO = io;
            int protocol= 0 ;
			if (gIO.isRemote)
				protocol = gIO.wantSetProtocol ;
			else  
				protocol = gIO.useProtocol ;

			if (protocol < 1)
			{
				cboDataFormat.SelectedIndex = gIO.FF & 0x03;
			}
			else
			{
				if((gIO.FF & 0x03) == 0) cboDataFormat.SelectedIndex = 1;
				else cboDataFormat.SelectedIndex = 0;
			}
			useDataFormat = (Int16)(gIO.FF & 0x03);
			cboInputFilter.SelectedIndex = (gIO.FF & 0x80) >> 7;

			// The search checks every item without stopping. If no item's hex code equals TT, a
			// message box reports the missing type.
			if(multiTypeCode == false) //just have one type code
			{
				for(int i = 0;i <cboTypeCode.Items.Count;i++ )
				{
					string item = (string)cboTypeCode.Items[i];
					if(Convert.ToByte(item.Substring(1,2),16) == gIO.TT)
					{
						gIO.useAITypeCode[0] = (byte)gIO.TT;
						cboTypeCode.SelectedIndex = i;
						found = true;
					}
				}
				if(!found) MessageBox.Show(uiCtrl.ID + "has not type " + String.Format("{0:X2}h",gIO.TT) , "Error");
			}
		}
		/// <summary>
		/// Routes EventCenter config events by grade, only while activated. Grades 0 and 4 log
		/// everything except range and host-WDT titles, and grade 0 also refreshes the summary.
		/// Grade 2 stops polling and closes the form, grade 6 is ignored, and unlisted grades do
		/// nothing.
		/// </summary>
		public void OnConfigEvent(int grade, string title, string message)
		{
			if(activated)
			{
				switch(grade)
				{
					case 0:
					case 4:
						if ( !( (title.IndexOf ("Analog Input Under Range") >=0 ) ||
							(title.IndexOf ("Analog Input Exceed Range") >=0 ) ||
							(title.IndexOf ("Host WDT Timeout") >=0 ) ) )
							evLog.OnMessage(title, message);
						if(grade == 0) summary.UpdateSummarize();
						statusBar.Text = title + "==>" + message ;
						Application.DoEvents();
						break;
					case 1:
						MessageBox.Show(message, title);
						evLog.OnMessage(title, message);
						break;
					case 2:
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
						runFlag = false;
						Close();						
						break;
					case 3:
						evLog.OnMessage(title, message);
						MessageBox.Show(Var.msg_CommunicationConfigError, message);
						break;
					case 5:
						MessageBox.Show(Var.msg_ModbusConfigInfo, title);					
						evLog.OnMessage(title, message);
						break;
					case 7:
						MessageBox.Show(Var.msg_DetectInitInfo, title);					
						evLog.OnMessage(title, message);
						break;
					case 8 : 
						MessageBox.Show(Var.msg_DetectHardwareConfig, title);
						evLog.OnMessage(title, message);
						break;
					case 20:
						MessageBox.Show(message, title);
						evLog.OnMessage(title, message);
						break;
					case 6://detect module param changes
						break;
				}
			}
		}
		/// <summary>
		/// Var.waitFlag stays set for the whole handler, so tmrRefresh_Tick skips its passes, and
		/// the finally block clears it even after an exception. Nothing is sent unless
		/// Var.waitReady() returns true.
		/// </summary>
		private void btnSetting_Click(object sender, EventArgs e)
		{
			byte tt = 0 ;
			Int16 res = 0;

			Var.waitFlag = true;
			try
			{
			if (Var.waitReady())
			{
				if (gIO.isRemote)
					iniCtrl.ToRemote();
				else
				{
					// For IDs starting "7013" from firmware 45321 under protocol 0, the sample
					// rate is written and then read back, so the combo shows what the module
					// accepted.
					if (uiCtrl.ID.Substring(0,4) == "7013" && uiCtrl.Firmware >= 45321 )
					{
						if (gIO.useProtocol == 0)
						{
							SetSampleConfig((byte)cboSample.SelectedIndex) ;
							GetSampleConfig() ;
						}
					}
					if(!multiTypeCode)
					{
						string item = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
						tt = Convert.ToByte(item.Substring(1,2), 16);
						gIO.useAITypeCode[0] = tt;
					}
					// A nonzero result stops polling and closes the form; zero reloads the combos
					// from the updated configuration.
					res = ioConfig.UpdateModuleConfig(ref gIO, tt);
					if (res != 0)
					{
						Var.waitFlag = false;
						runFlag = false;
						Close();
					}
					else
						LoadConfig(gIO);
				}
			}
			}
			finally
			{
			Var.waitFlag = false;
			}
		}

		/// <summary>
		/// On result 0, sampleRate becomes the combo index, so 0 shows "10Hz" and 1 shows "1Hz"; on
		/// any other result the combo is left unchanged. Callers get the protocol result code.
		/// </summary>
		public Int16 GetSampleConfig()
		{
			Int16 res = 0 ;
			byte sampleRate = 0 ;
			
			CmdDebug debug = new CmdDebug("GetSampleConfig");
			res = AIProtocol.GetSampleConfig_AI(gIO , ref debug , ref sampleRate );
			if (res == 0) 
				cboSample.SelectedIndex = (int)sampleRate ;
			return res;
		}
		/// <summary>
		/// Only sends the rate; callers read it back with GetSampleConfig to update the combo.
		/// </summary>
		public Int16 SetSampleConfig(byte sampleIndex)
		{
			Int16 res = 0 ;
			CmdDebug debug = new CmdDebug("SetSampleConfig");
			res =  AIProtocol.SetSampleConfig_AI(gIO , ref debug , sampleIndex );
			return res;
		}
		/// <summary>
		/// Fills the About list with assembly versions. It needs led to exist whenever the ID
		/// contains "D", and iniCtrl from UI_RTD_Load in the remote case.
		/// </summary>
		private void LoadVer()
		{
			lstAbout.Items.Add( assemName + ".dll Version :" + assemVer );
			lstAbout.Items.Add( IOModule.assemName + ".dll Version :" + IOModule.assemVer );
			lstAbout.Items.Add( Utility.assemName + ".dll Version :" + Utility.assemVer );
			lstAbout.Items.Add( Protocol.assemName + ".dll Version :" + Protocol.assemVer );
			lstAbout.Items.Add( ioConfig.assemName + ".dll Version :" + ioConfig.assemVer );
			lstAbout.Items.Add( ai.assemName + ".dll Version :" + ai.assemVer );
			if(uiCtrl.ID.IndexOf("D") >= 0)
				lstAbout.Items.Add( led.assemName + ".dll Version :" + led.assemVer );
			if (gIO.isRemote)
				lstAbout.Items.Add( iniCtrl.assemName + ".dll Version :" + iniCtrl.assemVer );
		}
		/// <summary>
		/// Rereads the configuration and updates every part of the window. Optional child controls
		/// are null-checked, and diCnt is refreshed only when uiCtrl reports DI channels.
		/// </summary>
		public void UIRefresh()
		{

			if (gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
			}
			ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);	
			LoadConfig(gIO);
            ai.updateRefresh();
			if (temper != null) temper.updateRefresh();
			if (aiAlarm != null) aiAlarm.GetAlarmConfig();
			if (doAlarm != null) doAlarm.GetPowerOnSafeConfig();
			if (wdt != null) wdt.GetWDTConfig();
			if (uiCtrl.DICh >  0) 
				diCnt.CheckDICntBytes(0);
			if (gIO.hasAISampleRate)
			{
				cboSample.Enabled = true ;
				lbSample.Enabled = true ;
				GetSampleConfig() ;
			}
			else
			{
				cboSample.Enabled = false ;
				lbSample.Enabled = false ;
			}
			summary.UpdateSummarize();

		}
		/// <summary>
		/// Writes offline commands to an ini file, only below protocol 1. The file starts with
		/// "[SYSTEM]", then "[COMMENTS]" and the comment lines. TOTAL holds the command count in
		/// hex, so 26 commands give "TOTAL=1A", followed by title=command pairs. offlineTitleList
		/// is indexed in step with offlineCmdList.
		/// </summary>
		public void SaveOffCmd()
		{
			if (gIO.useProtocol < 1)
			{
				string dir = Document.searchResultPath;
				string strIOPara = Utility.ToIOParameter(gIO) + ".ini";
				int i = 0;
				LANNOTRA.Log OffIniLog = new Log (dir , strIOPara );
				OffIniLog.OpenOverwrite("[SYSTEM]");
				List<string> saveOffIniLog = new List<string>();
				saveOffIniLog.Add("[COMMENTS]");
				foreach(string s in OffLineIO.INIComment)
				{
					saveOffIniLog.Add(s);
				}
				saveOffIniLog.Add("TOTAL=" + String.Format("{0:X}",gIO.offlineCmdList.Count));
				i = 0;
				foreach(string s in gIO.offlineCmdList)
				{
					saveOffIniLog.Add(gIO.offlineTitleList[i] + "=" + s);
					i++;
				}
				OffIniLog.Overwrite(saveOffIniLog);
			}
		}
		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}

		/// <summary>
		/// In remote sessions of non-ru87K modules, the setting button moves from the Configuration
		/// tab onto the form beside Exit, and an iniComment control is added after it. Otherwise
		/// the button sits 30 pixels in from the tab's bottom-right corner.
		/// </summary>
		private void UI_RTD_Load(object sender, System.EventArgs e)
		{			
			tabAIRTD.Controls.Remove(tbAbout);
			try
			{
				tabAIRTD.SelectedIndex = 0;
				if(!gIO.module.ru87K)
				{
					if(gIO.isRemote)
					{
						tbConfiguration.Controls.Remove(btnSetting);
						Controls.Add(btnSetting);
						btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
						btnSetting.Text = "Write Configurations to I/O Module";

						iniCtrl = new iniComment(gIO) ;
						Controls.Add(iniCtrl) ;
						iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10 ,  btnSetting.Top);
						iniCtrl.Height = btnSetting.Height + 10;
						iniCtrl.AdjustUI(btnSetting) ;
					}
					else
					{
						btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
					}
				}
				else
				{
					btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				}
				if((gIO.module.autoConfig) && (!gIO.isOffline ))
				{
					btnSetting.Enabled = false;
				}

				// Fix Bug , 7017 height not enough for btnExit
				btnSetting.Height = btnExit.Height;

				// The form size is derived from the Exit button, status bar and Configuration tab
				// rather than fixed.
				Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
				Width = tbConfiguration.Left + tbConfiguration.Width + 25;
				uiCtrl.GetUIText();
				// The English UI text is saved once per CIO instance; LangSaved stops later forms
				// from saving it again.
				if (!gIO.LangSaved)
				{
					gIO.LangSaved = true;
					Document.SaveUILanguage(gIO, "English",
						gIO.uiName, gIO.uiValue, false);
				}
				uiCtrl.LoadUIText();
				UIRefresh();
				if (gIO.isRemote)
				{
					this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "] [Offline Configuration]";
				}
				else if ( (gIO.isOffline) && (!gIO.isRemote))
					this.Text = uiCtrl.ID + " [Offline Configuration]";
				else
					this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}",uiCtrl.Firmware) + "]";
				LoadVer();
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message , "Exception at FormLoad");
			}
			// The summary refresh and timer start run outside the try, so they happen even when
			// the load steps failed.
			summary.UpdateSummarize();
			if(gIO.doModel)
			{
                // tmrRefresh starts at 2000 ms; after the first tick it is retuned to the measured
                // loop time.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
			}
		}

		/// <summary>
		/// Maps the selected item to a format value from 0 to 3 and writes it as FF bits 0 and 1.
		/// Below protocol 1, the index is the format. Under Modbus, index 0 gives format 2 and
		/// index 1 gives format 0. Format 2 clears bit 0 and sets bit 1, giving low bits 10, and
		/// RunMonitor maps that back to index 0.
		/// </summary>
		private void cboDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			byte format = 0;
			if (frmActivated && activated)
			{
				if (!gIO.isRemote)//local connect to module
				{
    				if (gIO.useProtocol <= 0)
						format = (byte)cboDataFormat.SelectedIndex;
					else
					{
						switch(cboDataFormat.SelectedIndex) 
						{
							case 0: format = 2;//engineer
								break ;
							case 1: format = 0;//hex
								break ;
						}
					}
					switch(format)
					{
						case 0://hex
						case 1: //engineer
							ioConfig.SetFFBit(0, format);
							ioConfig.SetFFBit(1, 0);
							break;
						case 2: //%
							ioConfig.SetFFBit(0, 0);
							ioConfig.SetFFBit(1, 1);
							break;
						case 3: //mA
							ioConfig.SetFFBit(0, 1);
							ioConfig.SetFFBit(1, 1);
							break;
					}
				}
				else
				{
					// Remote sessions use the protocol that will be set, not the one in use.
					if (gIO.wantSetProtocol <= 0)
						format = (byte)cboDataFormat.SelectedIndex;
					else
					{
						switch(cboDataFormat.SelectedIndex) 
						{
							case 0: format = 2;//engineer
								break ;
							case 1: format = 0;//hex
								break ;
						}
					}
					switch(format)
					{
						case 0://hex
						case 1: //engineer
							ioConfig.SetFFBit(0, format);
							ioConfig.SetFFBit(1, 0);
							break;
						case 2: //%
							ioConfig.SetFFBit(0, 0);
							ioConfig.SetFFBit(1, 1);
							break;
						case 3: //mA
							ioConfig.SetFFBit(0, 1);
							ioConfig.SetFFBit(1, 1);
							break;
					}
				}
			}
		}

		/// <summary>
		/// The filter index goes straight into FF bit 7, so "50Hz" at index 1 sets the bit.
		/// </summary>
		private void cboInputFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (frmActivated && activated)
			{
				byte inputFilter = (byte)cboInputFilter.SelectedIndex;
				ioConfig.SetFFBit(7, inputFilter);
			}
		}

		/// <summary>
		/// Acts only in remote sessions: it rewrites the stored MODULE_CONFIG command rather than
		/// the module. It keeps the first two and last four characters of the eight-character term
		/// and puts the new code in between, so code 0x0A sets characters 2-3 to "0A".
		/// </summary>
		private void cboTypeCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int item = -1;

			string itemString = string.Empty;
			string value = string.Empty;

			if(gIO.isRemote)
			{
				string selected = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
				byte tt = Convert.ToByte(selected.Substring(1,2), 16);
				itemString = gIO.GetCmd("MODULE_CONFIG" , ref item);
				if(item != -1)
				{
					string term = itemString.Substring(2,8);
					term = term.Substring(0,2) + tt.ToString("X2") + term.Substring(4,4);
					gIO.SetCmd(ref item,  "25" ,"MODULE_CONFIG",term, ref  value);
				}
			}
		}

		/// <summary>
		/// Remote only: for IDs containing "7013" from firmware 45321 under protocol 0, the new
		/// rate is written and then read back. Local changes are sent through btnSetting_Click
		/// instead.
		/// </summary>
		private void cboSample_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(gIO.isRemote)
			{
				if (uiCtrl.ID.IndexOf("7013") < 0 || uiCtrl.Firmware < 45321) return;
				if (gIO.useProtocol == 0)
				{
					SetSampleConfig((byte)cboSample.SelectedIndex) ;
					GetSampleConfig() ;
				}
			}
		}

		/// <summary>
		/// Restores and focuses the window. gotFocus becomes true on the fifth call or later, after
		/// a mouse move, or after a tab change has set Var.ui_activated. updateCount is never
		/// reset.
		/// </summary>
		public void UI_Activated()
		{
            if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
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
		/// While timerActived is false, each activation raises OnActivateUIEvent, enables the
		/// handlers and polling, and runs one pass straight away.
		/// </summary>
		private void frmRTD_Activated(object sender, System.EventArgs e)
		{
			if(!timerActived)
			{
                EventCenter.OnActivateUIEvent(gIO);
				frmActivated = true;
				activated = true;
				runFlag = true;
				RunMonitor();
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag = false;
			Close();
		}

		/// <summary>
		/// Retries the shutdown on each tick until no pass is in flight. It then sets quit, saves
		/// the protocol pool in debug builds, unhooks the handlers and disables itself.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			waitTicks++;
			if(gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if(Utility.Debug)
				{
					if(gIO.useProtocol >= 1)
					{
						if(!gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true, false);
						}
						else
						{
							gIO.SaveModbusPool(true, false);
						}
					}
					if(gIO.useProtocol < 1) 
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
					EventCenter.ExceptionEvent-=new EventCenter.ExceptionHandler(OnExceptionMessage);
				}
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Stops polling before checking for a pass in flight. If a pass is still marked
		/// unfinished, the close goes ahead and timer1 finishes the unhooking later.
		/// </summary>
		private void frmRTD_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag = false;
			tmrRefresh.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
			Thread.Sleep(100);
			waitTicks++;
			if(gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if(Utility.Debug)
				{
					if(gIO.useProtocol >= 1)
					{
						if(!gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true, false);
						}
						else
						{
							gIO.SaveModbusPool(true, false);
						}
					}
					if(gIO.useProtocol < 1) 
					{
						gIO.SaveDCONPool(true, false);
					}
				}
				if(gIO.updateFinished)
				{
					activated = false;
					updateFinished = true;
					canShutdown = true;
					// A new delegate for the same instance and method removes the one added in the
					// constructor. These removals run only when no pass is in flight; otherwise
					// timer1_Tick makes them when the pass ends.
					EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
					if (gIO.doModel)
					{
						EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
						EventCenter.ExceptionEvent-=new EventCenter.ExceptionHandler(OnExceptionMessage);
					}
				}
			}
			else
				timer1.Enabled = true;
		}

		/// <summary>
		/// Refreshes only the summary page.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			summary.UpdateSummarize();
		}

		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{
			gIO.SaveIOSummary();
		}

		private void UI_RTD_MouseMove(object sender, MouseEventArgs e)
		{
            // Any mouse move counts as user input for UI_Activated.
            keyPressed = true;
		}

        private void tabAIRTD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tells the next UI_Activated call to set gotFocus.
            Var.ui_activated = true;
        }

        /// <summary>
        /// Skips the pass while btnSetting_Click holds Var.waitFlag or gIO.stopUpdate is set. After
        /// a pass, the next interval is the measured loop time plus 100, so a 40 ms pass gives 140
        /// ms. A failed or idle pass leaves oneLoopTime unchanged.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (Var.waitFlag)
                return;
            Var.canUpdate = false;
            if (!gIO.stopUpdate)
            {
                RunMonitor();
                Var.maxLooptime = gIO.oneLoopTime + 100;
                tmrRefresh.Interval = (int)(Var.maxLooptime);
            }
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Windows Form 설계기 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UI_RTD));
            this.btnExit = new System.Windows.Forms.Button();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.lbFilter = new System.Windows.Forms.Label();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.tabAIRTD = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.cboSample = new System.Windows.Forms.ComboBox();
            this.lbSample = new System.Windows.Forms.Label();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAiCalibrate = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAIRTD.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(2, 382);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 55;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(10, 165);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(114, 16);
            this.lbDataFormat.Text = "Analog Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(145, 160);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            this.cboDataFormat.SelectedIndexChanged += new System.EventHandler(this.cboDataFormat_SelectedIndexChanged);
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(769, 344);
            this.tbEvent.Text = "Commands Log";
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Location = new System.Drawing.Point(145, 185);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 72;
            this.cboInputFilter.SelectedIndexChanged += new System.EventHandler(this.cboInputFilter_SelectedIndexChanged);
            // 
            // tbAI
            // 
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(769, 344);
            this.tbAI.Text = "AI";
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(10, 190);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(91, 16);
            this.lbFilter.Text = "60/50 Hz";
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(10, 141);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(114, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // tabAIRTD
            // 
            this.tabAIRTD.Controls.Add(this.tbConfiguration);
            this.tabAIRTD.Controls.Add(this.tbAI);
            this.tabAIRTD.Controls.Add(this.tbWDT);
            this.tabAIRTD.Controls.Add(this.tbEvent);
            this.tabAIRTD.Controls.Add(this.tbSummary);
            this.tabAIRTD.Controls.Add(this.tbAiCalibrate);
            this.tabAIRTD.Controls.Add(this.tbAbout);
            this.tabAIRTD.Location = new System.Drawing.Point(7, 3);
            this.tabAIRTD.Name = "tabAIRTD";
            this.tabAIRTD.SelectedIndex = 0;
            this.tabAIRTD.Size = new System.Drawing.Size(835, 373);
            this.tabAIRTD.TabIndex = 56;
            this.tabAIRTD.SelectedIndexChanged += new System.EventHandler(this.tabAIRTD_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.cboSample);
            this.tbConfiguration.Controls.Add(this.lbSample);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(827, 344);
            this.tbConfiguration.Text = "Configuration";
            // 
            // cboSample
            // 
            this.cboSample.Items.Add("10Hz");
            this.cboSample.Items.Add("1Hz");
            this.cboSample.Location = new System.Drawing.Point(145, 211);
            this.cboSample.Name = "cboSample";
            this.cboSample.Size = new System.Drawing.Size(124, 23);
            this.cboSample.TabIndex = 103;
            this.cboSample.Visible = false;
            this.cboSample.SelectedIndexChanged += new System.EventHandler(this.cboSample_SelectedIndexChanged);
            // 
            // lbSample
            // 
            this.lbSample.Location = new System.Drawing.Point(10, 214);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new System.Drawing.Size(112, 16);
            this.lbSample.Text = "Sample Rate";
            this.lbSample.Visible = false;
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(145, 136);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 69;
            this.cboTypeCode.SelectedIndexChanged += new System.EventHandler(this.cboTypeCode_SelectedIndexChanged);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(455, 295);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(267, 27);
            this.btnSetting.TabIndex = 60;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(769, 344);
            this.tbWDT.Text = "WDT";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(769, 344);
            this.tbSummary.Text = "Summary";
            // 
            // tbAiCalibrate
            // 
            this.tbAiCalibrate.Location = new System.Drawing.Point(4, 25);
            this.tbAiCalibrate.Name = "tbAiCalibrate";
            this.tbAiCalibrate.Size = new System.Drawing.Size(769, 344);
            this.tbAiCalibrate.Text = "AI Calibratation";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(769, 344);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(655, 322);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 412);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(845, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // UI_RTD
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(845, 436);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabAIRTD);
            this.Controls.Add(this.statusBar);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_RTD";
            this.Text = "frmRTD";
            this.Load += new System.EventHandler(this.UI_RTD_Load);
            this.Activated += new System.EventHandler(this.frmRTD_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRTD_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UI_RTD_MouseMove);
            this.tabAIRTD.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
