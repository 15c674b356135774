/*
 * Drives a per-device PWM dialog. The constructor builds the configuration control, event log and
 * summary and subscribes to EventCenter events. The Load handler lays out the form and fills each
 * channel row from the module, and the first Activated event turns on monitoring. While the dialog
 * is open, tmrRefresh polls the module's on/off status through RunMonitor and ReadPWM_DIStatus,
 * and it sizes its next interval from the measured loop time. The button and checkbox handlers
 * send settings through DIOProtocol and raise the shared Var.waitFlag around each command sequence
 * so the poll stays out of the way. Closing stops polling and, once no poll is in progress, marks
 * the device as quit and removes the event handlers, or hands that work to timer1.
 */
namespace LANNOTRA
{
  using System;
  using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using System.Reflection;

	/// <summary>
	/// Dialog for one IoDevice. It sends per-channel PWM settings and shows the output status the
	/// module reports. The control arrays built in its methods list the fields in channel order 0
	/// to 15, so index i is always channel i.
	/// </summary>
	public class PwmControlForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The device whose settings and status the dialog shows. It is passed by ref to
		/// ConfigCtrl.GetConfig and UpdateModuleConfig, so those calls can replace the object this
		/// form talks to.
		/// </summary>
		public CIO Device;
    
    		/// <summary>
    		/// Set together with canShutdown by the shutdown paths. The poll itself tracks progress
    		/// in Device.updateFinished, not in this field.
    		/// </summary>
    		public bool updateFinished = true;
    		private System.Windows.Forms.TabControl tabPWM;
    		private System.Windows.Forms.TabPage tbConfiguration;
          private System.Windows.Forms.Button btnSetting;
          private System.Windows.Forms.TabPage tbPWM;
          private System.Windows.Forms.Button btnSavePWM;
          private System.Windows.Forms.Button btnStopSyncPWM;
          private System.Windows.Forms.Button btnStartSyncPWM;
          private System.Windows.Forms.Button btnPWM7;
          private System.Windows.Forms.Button btnPWM6;
          private System.Windows.Forms.Button btnPWM5;
          private System.Windows.Forms.Button btnPWM4;
          private System.Windows.Forms.Button btnPWM3;
          private System.Windows.Forms.Button btnPWM2;
          private System.Windows.Forms.Button btnPWM1;
          private System.Windows.Forms.Button btnPWM0;
          private System.Windows.Forms.CheckBox ckEnPWM7;
          private System.Windows.Forms.CheckBox ckEnPWM6;
          private System.Windows.Forms.CheckBox ckEnPWM5;
          private System.Windows.Forms.CheckBox ckEnPWM4;
          private System.Windows.Forms.CheckBox ckEnPWM3;
          private System.Windows.Forms.CheckBox ckEnPWM2;
          private System.Windows.Forms.CheckBox ckEnPWM1;
          private System.Windows.Forms.CheckBox ckEnPWM0;
          private System.Windows.Forms.TextBox txtCnt7;
          private System.Windows.Forms.TextBox txtCnt6;
          private System.Windows.Forms.TextBox txtCnt5;
          private System.Windows.Forms.TextBox txtCnt4;
          private System.Windows.Forms.TextBox txtCnt3;
          private System.Windows.Forms.TextBox txtCnt2;
          private System.Windows.Forms.TextBox txtCnt1;
          private System.Windows.Forms.TextBox txtCnt0;
          private System.Windows.Forms.Label label19;
          private System.Windows.Forms.CheckBox ckSync7;
          private System.Windows.Forms.CheckBox ckSync6;
          private System.Windows.Forms.CheckBox ckSync5;
          private System.Windows.Forms.CheckBox ckSync4;
          private System.Windows.Forms.CheckBox ckSync3;
          private System.Windows.Forms.CheckBox ckSync2;
          private System.Windows.Forms.CheckBox ckSync1;
          private System.Windows.Forms.Label label27;
          private System.Windows.Forms.CheckBox ckSync0;
          private System.Windows.Forms.Label label8;
          private System.Windows.Forms.ComboBox cboMode7;
          private System.Windows.Forms.ComboBox cboMode6;
          private System.Windows.Forms.ComboBox cboMode5;
          private System.Windows.Forms.ComboBox cboMode4;
          private System.Windows.Forms.ComboBox cboMode3;
          private System.Windows.Forms.ComboBox cboMode2;
          private System.Windows.Forms.ComboBox cboMode1;
          private System.Windows.Forms.Label label7;
          private System.Windows.Forms.Label label5;
          private System.Windows.Forms.TextBox txtDuty7;
          private System.Windows.Forms.TextBox txtDuty6;
          private System.Windows.Forms.TextBox txtDuty5;
          private System.Windows.Forms.TextBox txtDuty4;
          private System.Windows.Forms.TextBox txtDuty3;
          private System.Windows.Forms.TextBox txtDuty2;
          private System.Windows.Forms.TextBox txtDuty1;
          private System.Windows.Forms.TextBox txtDuty0;
          private System.Windows.Forms.ComboBox cboMode0;
          private System.Windows.Forms.TextBox txtHz7;
          private System.Windows.Forms.Label lbPCh7;
          private System.Windows.Forms.TextBox txtHz6;
          private System.Windows.Forms.Label lbPCh6;
          private System.Windows.Forms.TextBox txtHz5;
          private System.Windows.Forms.Label lbPCh5;
          private System.Windows.Forms.TextBox txtHz4;
          private System.Windows.Forms.Label lbPCh4;
          private System.Windows.Forms.TextBox txtHz3;
          private System.Windows.Forms.Label lbPCh3;
          private System.Windows.Forms.TextBox txtHz2;
          private System.Windows.Forms.Label lbPCh2;
          private System.Windows.Forms.TextBox txtHz1;
          private System.Windows.Forms.Label lbPCh1;
          private System.Windows.Forms.TextBox txtHz0;
          private System.Windows.Forms.Label label3;
          private System.Windows.Forms.Label lbPCh0;
          private System.Windows.Forms.TabPage tbEvent;
          private System.Windows.Forms.TabPage tbAbout;
          private System.Windows.Forms.ListBox lstAbout;
          
    		/// <summary>
    		/// Tick count taken at the start of the latest RunMonitor poll. RunMonitor and RunModel
    		/// subtract it from the current ticks to get the loop time.
    		/// </summary>
    		double startLoopTime = 0;
    		/// <summary>
    		/// Becomes true only when shutdown work has run, either in the Closing handler or in
    		/// timer1_Tick after a running poll ends.
    		/// </summary>
    		public bool canShutdown = false;
    		
    		/// <summary>
    		/// Set by UI_Activated once its activation conditions are met. Nothing in this class
    		/// clears it again.
    		/// </summary>
    		public bool gotFocus = false;
    		private System.Windows.Forms.Label pwm15;
          private System.Windows.Forms.Label pwm9;
          private System.Windows.Forms.Label pwm14;
          private System.Windows.Forms.Label pwm7;
          private System.Windows.Forms.Label pwm13;
          private System.Windows.Forms.Label pwm1;
          private System.Windows.Forms.Label pwm12;
          private System.Windows.Forms.Label pwm6;
          private System.Windows.Forms.Label pwm11;
          private System.Windows.Forms.Label pwm10;
          private System.Windows.Forms.Label pwm5;
          private System.Windows.Forms.Label pwm4;
          private System.Windows.Forms.Label pwm8;
          private System.Windows.Forms.Label pwm3;
          private System.Windows.Forms.Label pwm2;
          private System.Windows.Forms.Label label20;
          private System.Windows.Forms.Label pwm0;
          private System.Windows.Forms.StatusBar statusBar;
          private Button btnExit;
          /// <summary>
          /// Enabled only by the Closing handler when it finds a poll in progress. Its tick
          /// finishes the shutdown and then disables the timer.
          /// </summary>
          private System.Windows.Forms.Timer timer1;
    		
    		public string assemName = string.Empty;
    		public string assemVer = string.Empty;
    		/// <summary>
    		/// Polling timer. The Load handler enables it for doModel devices, and the Closing
    		/// handler disables it.
    		/// </summary>
    		private System.Windows.Forms.Timer tmrRefresh;
    		
    		/// <summary>
    		/// Both values are filled through ref by ioConfig.GetConfig, first in ConfigID and
    		/// again in UIRefresh.
    		/// </summary>
    		private byte useTT = 0;
    		private byte useFF = 0;
    		
    		/// <summary>
    		/// Set on the first Activated event and never cleared. Until then OnConfigEvent drops
    		/// every event, and afterwards later activations do nothing.
    		/// </summary>
    		bool frmActivated = false;
    		/// <summary>
    		/// Gates the user handlers ConfigPWMSettings, EnablePWM and btnAsCh0_Click, and the
    		/// exception message box. It is first set on activation, briefly cleared inside
    		/// ReadPWM_DIStatus, and cleared again on Exit or shutdown.
    		/// </summary>
    		bool activated = false;
    		
    		/// <summary>
    		/// RunMonitor reads the module only while this is true. It is set on first activation
    		/// and cleared by Exit, Closing, a grade-2 configuration event and a failed
    		/// configuration write.
    		/// </summary>
    		bool runFlag = false;
    		/// <summary>
    		/// Copied from the constructor argument before ConfigID runs, because ConfigCtrl
    		/// receives it there.
    		/// </summary>
    		bool OfflineFlag = false;
    		short useDataFormat = 0;
    		
    		/// <summary>
    		/// Only entry 0 is read, as the type code handed to UpdateModuleConfig. Nothing in this
    		/// class writes the array, so it keeps its default contents.
    		/// </summary>
    		byte[] useChannelTypeCode = new byte[256];
    		
    		bool hasWDT = false;
    		/// <summary>
    		/// ConfigID overwrites these support flags before passing them to the ConfigCtrl
    		/// constructor.
    		/// </summary>
    		bool supportParity = false;
    		bool supportDelay = false;
    		bool supportModbusEngineer = false;
    		bool supportModuleTypeCode = false;
    		
    		/// <summary>
    		/// Created by the Load handler only for remote devices whose module is not ru87K, so it
    		/// stays null in every other case.
    		/// </summary>
    		iniComment iniCtl = null;
    		
    		/// <summary>
    		/// Created in ConfigID. If ConfigID throws before that point, it stays null, and
    		/// LoadVer and UIRefresh then fail when they use it.
    		/// </summary>
    		ConfigCtrl ioConfig = null;
    		
    		/// <summary>
    		/// Supplies the ID, firmware, channel counts PWMCh and DICh, and the UI text. It is
    		/// created before InitializeComponent because ConfigID reads its ID.
    		/// </summary>
    		FormUICtrl uiCtrl = null;
          /// <summary>
          /// Created in the constructor after ConfigID, sized to the Commands Log page.
          /// OnConfigEvent writes to it for most grades.
          /// </summary>
          eventLog evLog = null;
          SummaryCtrl summary = null;
    		
    		/// <summary>
    		/// One entry per channel, each 0 or 1. It starts all zero, so until the first
    		/// successful status read, EnablePWM sends only the clicked channel's bit as set.
    		/// </summary>
    		byte[] pwmStartBit = new byte[16];
    
    		private System.Windows.Forms.Button btnPWM15;
          private System.Windows.Forms.Button btnPWM14;
          private System.Windows.Forms.Button btnPWM13;
          private System.Windows.Forms.Button btnPWM12;
          private System.Windows.Forms.Button btnPWM11;
          private System.Windows.Forms.Button btnPWM10;
          private System.Windows.Forms.Button btnPWM9;
          private System.Windows.Forms.Button btnPWM8;
          private System.Windows.Forms.CheckBox ckEnPWM15;
          private System.Windows.Forms.CheckBox ckEnPWM14;
          private System.Windows.Forms.CheckBox ckEnPWM13;
          private System.Windows.Forms.CheckBox ckEnPWM12;
          private System.Windows.Forms.CheckBox ckEnPWM11;
          private System.Windows.Forms.CheckBox ckEnPWM10;
          private System.Windows.Forms.CheckBox ckEnPWM9;
          private System.Windows.Forms.CheckBox ckEnPWM8;
          private System.Windows.Forms.TextBox txtCnt15;
          private System.Windows.Forms.TextBox txtCnt14;
          private System.Windows.Forms.TextBox txtCnt13;
          private System.Windows.Forms.TextBox txtCnt12;
          private System.Windows.Forms.TextBox txtCnt11;
          private System.Windows.Forms.TextBox txtCnt10;
          private System.Windows.Forms.TextBox txtCnt9;
          private System.Windows.Forms.TextBox txtCnt8;
          private System.Windows.Forms.CheckBox ckSync15;
          private System.Windows.Forms.CheckBox ckSync14;
          private System.Windows.Forms.CheckBox ckSync13;
          private System.Windows.Forms.CheckBox ckSync12;
          private System.Windows.Forms.CheckBox ckSync11;
          private System.Windows.Forms.CheckBox ckSync10;
          private System.Windows.Forms.CheckBox ckSync9;
          private System.Windows.Forms.CheckBox ckSync8;
          private System.Windows.Forms.ComboBox cboMode15;
          private System.Windows.Forms.ComboBox cboMode14;
          private System.Windows.Forms.ComboBox cboMode13;
          private System.Windows.Forms.ComboBox cboMode12;
          private System.Windows.Forms.ComboBox cboMode11;
          private System.Windows.Forms.ComboBox cboMode10;
          private System.Windows.Forms.ComboBox cboMode9;
          private System.Windows.Forms.TextBox txtDuty15;
          private System.Windows.Forms.TextBox txtDuty14;
          private System.Windows.Forms.TextBox txtDuty13;
          private System.Windows.Forms.TextBox txtDuty12;
          private System.Windows.Forms.TextBox txtDuty11;
          private System.Windows.Forms.TextBox txtDuty10;
          private System.Windows.Forms.TextBox txtDuty9;
          private System.Windows.Forms.TextBox txtDuty8;
          private System.Windows.Forms.ComboBox cboMode8;
          private System.Windows.Forms.TextBox txtHz15;
          private System.Windows.Forms.Label label1;
          private System.Windows.Forms.TextBox txtHz14;
          private System.Windows.Forms.Label label2;
          private System.Windows.Forms.TextBox txtHz13;
          private System.Windows.Forms.Label label4;
          private System.Windows.Forms.TextBox txtHz12;
          private System.Windows.Forms.Label label9;
          private System.Windows.Forms.TextBox txtHz11;
          private System.Windows.Forms.Label label10;
          private System.Windows.Forms.TextBox txtHz10;
          private System.Windows.Forms.Label label11;
          private System.Windows.Forms.TextBox txtHz9;
          private System.Windows.Forms.Label label12;
          private System.Windows.Forms.TextBox txtHz8;
          private System.Windows.Forms.Label label13;
          private System.Windows.Forms.CheckBox stopSyn15;
          private System.Windows.Forms.CheckBox stopSyn14;
          private System.Windows.Forms.CheckBox stopSyn13;
          private System.Windows.Forms.CheckBox stopSyn12;
          private System.Windows.Forms.CheckBox stopSyn11;
          private System.Windows.Forms.CheckBox stopSyn10;
          private System.Windows.Forms.CheckBox stopSyn9;
          private System.Windows.Forms.CheckBox stopSyn8;
          private System.Windows.Forms.CheckBox stopSyn7;
          private System.Windows.Forms.CheckBox stopSyn6;
          private System.Windows.Forms.CheckBox stopSyn5;
          private System.Windows.Forms.CheckBox stopSyn4;
          private System.Windows.Forms.CheckBox stopSyn3;
          private System.Windows.Forms.CheckBox stopSyn2;
          private System.Windows.Forms.CheckBox stopSyn1;
          private System.Windows.Forms.Label label6;
          private System.Windows.Forms.CheckBox stopSyn0;
          
          private TabPage tbSummary;
          private Button btnAsCh0;
          
          /// <summary>
          /// InitializeComponent does not assign this container, so Dispose disposes it only if
          /// something else sets it.
          /// </summary>
          private System.ComponentModel.IContainer components = null;
    		
         /// <summary>
         /// The field is static, so this count is shared by every open PwmControlForm.
         /// </summary>
         static int waitTicks = 0;
    	 /// <summary>
    	 /// Set by any mouse move over the form surface. It lets UI_Activated set gotFocus before
    	 /// five activations have been counted.
    	 /// </summary>
    	 bool keyPressed = false;
    	 
    		/// <summary>
    		/// Counts UI_Activated calls. When it reaches 5, gotFocus is set even without mouse or
    		/// tab activity.
    		/// </summary>
    		int updateCount = 0;
    		/// <summary>
    		/// Reads this assembly's name and version for the About list, then builds the UI
    		/// helper, the designer controls and the event subscriptions. Inside a try it then
    		/// creates the configuration control, the event log and the summary. A failure in that
    		/// try is raised through EventCenter, and construction still completes.
    		/// </summary>
    		public PwmControlForm(CIO io, bool ifOffline)
         {
    		    
             Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
             AssemblyName asmName = executingAssembly.GetName();
             assemName = asmName.Name;
             assemVer = asmName.Version.ToString();
    
    			Device = io;
    			
             // Must precede ConfigID, which reads uiCtrl.ID.
             uiCtrl = new FormUICtrl(Device, this);
             
    			canShutdown = false;
    			activated = false;
    			frmActivated = false;
    			
    			// The controls exist only after this call. The event subscriptions' handlers and
    			// the tab-page sizes used below depend on them.
    			InitializeComponent();
    			
    			// The protocol event is subscribed only when needShow is set, but it is always
    			// removed on closing.
    			if (Device.needShow)
    			{
    		        EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
    			}
    			// Configuration and exception events are wired only for doModel devices. Closing
    			// removes them under the same test.
    			if (Device.doModel)
    			{
    			    EventCenter.doConfigEvent +=new EventCenter.ConfigEventHandler(OnConfigEvent);
    			    EventCenter.ExceptionEvent +=new EventCenter.ExceptionHandler(OnExceptionMessage);
    			}
    			
    			try
    			{
    				OfflineFlag = ifOffline;
                    
                   
                    ConfigID();
                    
                    // The log and summary are sized to their tab pages. If ConfigID or the log
                    // throws, the later pieces are not created, and summary stays null.
                    evLog = new eventLog(Device, tbEvent.Width, tbEvent.Height);
                    tbEvent.Controls.Add(evLog);

                    summary = new SummaryCtrl(Device, tbSummary.Width, tbSummary.Height);
                    tbSummary.Controls.Add(summary);
    			}
    			catch(Exception ex)
    			{
    			    // Errors are reported through EventCenter and not rethrown, so the form is
    			    // still returned to the caller, possibly with summary or evLog null.
    			    EventCenter.Raise(ex.Message, "Init UI failed ");
    			}

    		}
    		
    		

    		/// <summary>
    		/// Does one poll like RunMonitor, but it neither resets startLoopTime nor clears
    		/// Device.updateFinished. The stored loop time is therefore measured from the last
    		/// RunMonitor start. It also pumps pending window messages.
    		/// </summary>
    		void RunModel()
    		{
    		    int step = 0;
    			if( runFlag)
    			{
    				try
    				{
                        step = 0;
    					ReadPWM_DIStatus();
    				    
    					Device.oneLoopTime = Device.GetTicks() - startLoopTime;
    					Device.updateFinished = true;
                        System.Threading.Thread.Sleep(1);
                        // Lets queued UI messages run, so click handlers can execute inside this
                        // call.
                        Application.DoEvents();
                    }
                    catch (System.Exception ex)
                    {
                        statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                    }
				}
    
    		}
    		
    		
    		/// <summary>
    		/// Runs one status poll when runFlag is set and records its duration in
    		/// Device.oneLoopTime. It is called on the first activation, from UIRefresh and from
    		/// every tmrRefresh tick that is not skipped.
    		/// </summary>
    		public uint RunMonitor()
    		{
    		    int step = 0;
    			
    				
    			try
    			{
    				if( runFlag)
    				{
    					// Clearing updateFinished marks a poll in progress. Closing and
    					// timer1_Tick wait on this flag.
    					startLoopTime = Device.GetTicks();
    					Device.updateFinished = false;
                        step = 0;
    					ReadPWM_DIStatus();
                        
    				    
    					// Example: a poll starting at tick 1000 and ending at 1250 stores 250,
    					// which tmrRefresh_Tick turns into a 350 ms interval.
    					Device.oneLoopTime = Device.GetTicks() - startLoopTime;
    					Device.updateFinished = true;
                        // The 1 ms pause happens before the final tick reading, so the returned
                        // elapsed time includes it.
                        System.Threading.Thread.Sleep(1);
                        
    				}
    				else
    				{
    					Device.updateFinished = true;
    				}
                }
                catch (System.Exception ex)
                {
                    // A failed read is reported in the status bar and not rethrown, so the timer
                    // keeps polling.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                    Device.updateFinished = true;
                }

    			// This is set even when runFlag is false or the read threw.
    			Device.hasFinishFirstUpdate = true;
    			// Returns the ticks since startLoopTime. When runFlag is false, startLoopTime
    			// still holds the previous poll's start.
    			return (uint)(Device.GetTicks() - startLoopTime);
    		}
    		
    		/// <summary>
    		/// Reads every output and input state in one DIOProtocol call. pwmValues is sized to
    		/// PWMCh and diValues to DICh, and only pwmValues drives the display. Each channel's
    		/// label, enable box and cached start bit follow the reported value.
    		/// </summary>
    		private void ReadPWM_DIStatus()
    		{
    		    Label[] pwmName =  {pwm0,pwm1,pwm2,pwm3,pwm4,pwm5,pwm6,
    		                                pwm7,pwm8,pwm9,pwm10,pwm11,pwm12,
    		                                pwm13,pwm14,pwm15};
    		    CheckBox[] isPWMEnable = {ckEnPWM0,ckEnPWM1,ckEnPWM2,ckEnPWM3,ckEnPWM4,ckEnPWM5,ckEnPWM6,
    		                                            ckEnPWM7,ckEnPWM8,ckEnPWM9,ckEnPWM10,ckEnPWM11,ckEnPWM12,
    		                                            ckEnPWM13,ckEnPWM14, ckEnPWM15 };
    			UInt32 value = 0;
    			UInt32 value1 = 0;
    			
    				byte[] pwmValues = new byte[(int)uiCtrl.PWMCh];
    				byte[] diValues = new byte[(int)uiCtrl.DICh];
    				short ret = DIOProtocol.ERR_NoError;
    				
    				CmdDebug cmdDbg = new CmdDebug("GetPWMDIOStatus");
    				ret = DIOProtocol.GetPWMDIOStatus(Device, ref cmdDbg, pwmValues, diValues);
    				// On a failed read, the labels, checkboxes and pwmStartBit keep their previous
    				// values.
    				if (ret == DIOProtocol.ERR_NoError)
    				{
    					// Every control array here has 16 entries, so uiCtrl.PWMCh must not exceed
    					// 16. A larger count throws IndexOutOfRangeException.
    					for (int i=0; i<uiCtrl.PWMCh; ++i)
    					{
    						// Only the value 1 counts as ON. 0 or any other byte gives OFF with a
    						// gray label.
    						if (pwmValues[i] == 1)
    						{
    							pwmStartBit[i] = (byte)1;
    							
    							pwmName[i].Text = "ON";
    							pwmName[i].BackColor = System.Drawing.Color.Red;
    							
    							// activated is cleared while the box is set from module state, so
    							// handlers that test activated do nothing for this change. It is
    							// true again after each channel.
    							activated = false;
    							isPWMEnable[i].Checked = true;
    							activated = true;
    						}
    						else
    						{
    							pwmStartBit[i] = (byte)0;
    							
    							pwmName[i].Text = "OFF";
    							pwmName[i].BackColor = System.Drawing.Color.Gray;
    							
    							activated = false;
    							isPWMEnable[i].Checked = false;
    							activated = true;
    						}
    					}
    					
    				}
    		}
    
    		void OnProtocolChanged(int protocol)
    		{
    			if (Device.isRemote)
    			{
    			}
    
    		}
    #region drawUI
    		
    		/// <summary>
    		/// Creates the ConfigCtrl with fixed support flags, lets it load the device
    		/// configuration into useTT and useFF, and adds it to TabPages[0]. At construction that
    		/// page is tbConfiguration, since the designer adds it first and About has not yet been
    		/// removed.
    		/// </summary>
    		void ConfigID()
    		{
    		    int step = 10;
    			try
    			{
    				string id = uiCtrl.ID;
    				supportParity = true;
    				supportDelay = true;
    				supportModbusEngineer = false;
    				supportModuleTypeCode = true;
    					
    				ioConfig = new ConfigCtrl(Device, OfflineFlag, supportParity, 
    				                                    supportDelay, supportModbusEngineer, supportModuleTypeCode);
    				// Device goes in by ref, so GetConfig may replace the device object this form
    				// uses from here on.
    				ioConfig.GetConfig(ref Device, ref useTT, ref useFF);
    				tabPWM.TabPages[0].Controls.Add(ioConfig);
    				
    				// With auto configuration on a live module, both the configuration button and
    				// the save button are disabled.
    				if (Device.module.autoConfig && ! Device.isOffline)
    				{
    					btnSetting.Enabled = false;
    					
    					btnSavePWM.Enabled = false;
    				}
    			}
    			catch(Exception ex)
    			{
    				EventCenter.Raise(ex.Message, "ConfigID failed ");
    			}
    		}
            /// <summary>
            /// Handler for EventCenter.ExceptionEvent, wired only for doModel devices.
            /// MessageBox.Show takes text then caption, so exceptionSource becomes the body and msg
            /// the title.
            /// </summary>
            public void OnExceptionMessage(string exceptionSource, string msg)
    		{
    		  // Exception messages are shown only while the dialog is active.
    		  if( activated)
              {
                  System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
              }

    		}
    
    		/// <summary>
    		/// Handler for EventCenter.doConfigEvent. grade chooses the reaction: a status-bar
    		/// update, a message box, a log entry, or closing the dialog. It uses evLog and
    		/// summary, so it depends on the constructor having created them.
    		/// </summary>
    		public void OnConfigEvent(int grade, string title, string message)
    		{
    
    			// Events that arrive before the first activation are dropped.
    			if( frmActivated)
    			{
    			    
    				
    				switch(grade)
    				{
    					case 0:
    				    case 4:
    				    {
    				        // Grades 0 and 4 always update the status bar, but they keep range and
    				        // host watchdog alerts out of the event log.
    				        if( title.IndexOf("Analog Input Under Range")<0 && title.IndexOf("Analog Input Exceed Range")<0
    				            && title.IndexOf("Host WDT Timeout")<0
    				            )
    				        {
    					        evLog.OnMessage(title, message);
    				        }
    					     
    					    // Only grade 0 refreshes the summary.
    					    if(grade == 0)
                                summary.UpdateSummarize();
    					    // Example: title "Read" and message "OK" show "Read==>OK".
    					    statusBar.Text = title + "==>" + message;
                            // Repaints the status bar at once instead of waiting for the handler
                            // to return.
                            Application.DoEvents();
                            break;
    				    }

    					case 1:
    					    // Grade 1 shows the event's own message with its title as caption,
    					    // then logs it.
    					    System.Windows.Forms.MessageBox.Show(message, title);
                            evLog.OnMessage(title, message);
                            break;
    					case 2:
                            evLog.OnMessage(title, message);
                            // Logs first, so the entry exists even though the dialog closes below.
                            System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
    						// Grade 2 stops monitoring and closes the dialog after the message is
    						// dismissed.
    						runFlag = false;
    						this.Close();
    						break;
    					case 3:
                            evLog.OnMessage(title, message);
                            System.Windows.Forms.MessageBox.Show(Var.msg_CommunicationConfigError, message);
    						break;
    					case 5:
    						// Grades 5, 7 and 8 show a fixed Var text with the event's title as
    						// caption. Their message text goes only to the log.
    						System.Windows.Forms.MessageBox.Show(Var.msg_ModbusConfigInfo, title);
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
    						// Grade 20 behaves like grade 1: the event's message is shown, then
    						// logged.
    						System.Windows.Forms.MessageBox.Show(message, title);
    						evLog.OnMessage(title, message);
    						break;
    						
    					// Grade 6, and any grade not listed, is ignored.
    					case 6:
    						break;
    				}
    			}
    		}
    
    		
    
    		/// <summary>
    		/// Read-only passthrough of the device's interface and port settings. Nothing is cached
    		/// here.
    		/// </summary>
    		public short CommunicationInterface
    		{
    			get { return Device.useInterface; }
    		}
    
    		public short Comport
    		{
    			get { return Device.usePort; }
    		}
    #endregion    
    		/// <summary>
    		/// Fills the About list with this assembly's name and version and those of the helper
    		/// libraries. ioConfig must exist. The Load handler removes the About page before
    		/// calling this, so the list is filled even though its page is not shown.
    		/// </summary>
    		void LoadVer()
    		{
    			lstAbout.Items.Add(assemName+".dll Version :" + assemVer);
    			lstAbout.Items.Add(IOModule.assemName+".dll Version :" +IOModule.assemVer);
    			lstAbout.Items.Add(Utility.assemName+".dll Version :" +Utility.assemVer);
    			lstAbout.Items.Add(Protocol.assemName+".dll Version :" +Protocol.assemVer);
    			lstAbout.Items.Add(ioConfig.assemName+".dll Version :" +ioConfig.assemVer);
    			// iniCtl is created only in remote mode, hence the guard.
    			if( Device.isRemote)
    				lstAbout.Items.Add(iniCtl.assemName+".dll Version :" +iniCtl.assemName);
    		}
    		
    
    		/// <summary>
    		/// Writes the module configuration. Remote devices push through iniCtl.ToRemote, and
    		/// the others through ioConfig.UpdateModuleConfig followed by LoadConfig. When
    		/// waitReady returns false, nothing is sent and only the flag is cleared.
    		/// </summary>
    		void btnSetting_Click(object sender, System.EventArgs e)
    		{
    			// The flag is raised before waitReady so polling stays out of the configuration
    			// write. It is lowered on every path.
    			Var.waitFlag = true;
    			
    			if(Var.waitReady())
    			{
    				try
    				{
    					byte rv = 0;
    					short ret = DIOProtocol.ERR_NoError;
    					
    					
    					// iniCtl exists only in remote mode, because the load handler creates it
    					// there.
    					if (Device.isRemote)
    						iniCtl.ToRemote();
    					else
    					{
    						 // Device goes in by ref, and only the first type-code entry is sent.
    						 ret = ioConfig.UpdateModuleConfig(ref Device, useChannelTypeCode[0]);
    						
    						// A failed configuration write stops monitoring and closes the dialog.
    						// waitFlag is cleared first so it is not left set.
    						if (ret != DIOProtocol.ERR_NoError)
    						{
    						    Var.waitFlag = false;
    							runFlag = false;
    						    this.Close();
    							return;
    						}
    						
    						LoadConfig(Device);
    
    					}
    				}
    				catch (Exception ex)
    				{
    				    Var.waitFlag = false;
    					EventCenter.Raise(ex.Message, "Show type code error");
    				}
    			}
    			
    			// Also runs after the catch and when waitReady returned false, so every path ends
    			// with the flag clear.
    			Var.waitFlag = false;
    		}
    		
    		/// <summary>
    		/// Reloads the configuration, every channel's settings and the output status, then the
    		/// summary.
    		/// </summary>
    		public void UIRefresh()
    		{
    						byte value=0;
    					byte value1=0;
    					
    					
    				// Only remote devices get their title rebuilt here. Other modes keep the title
    				// set in Load.
    				if(Device.isRemote)
    					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) +"] [Offline Configuration]";
    
                        // Reloads the configuration through the same ref path ConfigID uses.
                        ioConfig.GetConfig(ref Device, ref useTT, ref useFF);
                        LoadConfig(Device);
                        // GetPWMConfig indexes 16-entry control arrays, so a PWMCh above 16 throws
                        // here.
                        for(int i=0; i< uiCtrl.PWMCh; i++)
    						GetPWMConfig((short)i);
    					// RunMonitor reads status only if runFlag is set. Before the first
    					// activation, this call only stamps hasFinishFirstUpdate.
    					RunMonitor();
                        
                        summary.UpdateSummarize();
    		}
    
    		/// <summary>
    		/// Writes the device's offline command list to an ini file in
    		/// Document.searchResultPath, named from Utility.ToIOParameter. The file holds a
    		/// [COMMENTS] block, a hexadecimal TOTAL line and one title=command line per entry.
    		/// </summary>
    		public void SaveOffCmd()
    		{
    			// The file is written only when useProtocol is below 1; otherwise nothing happens.
    			if (Device.useProtocol < 1)
    			{
    				string localPath = Document.searchResultPath;
    				string fileName = Utility.ToIOParameter(Device) + ".ini";
    
    				Log iniLog = new Log(localPath, fileName);
    						
    				// The file is opened with the section header, and the collected lines then
    				// overwrite what follows it.
    				iniLog.OpenOverwrite("[SYSTEM]");
    
    				List<string> existed = new List<string>();
                    existed.Add("[COMMENTS]");
    				// The shared comment lines are copied in their stored order right after the
    				// [COMMENTS] header.
    				foreach(string item in OffLineIO.INIComment)
    				{
    					existed.Add(item);
    				}
    				
    				// The count is written in hexadecimal, so 26 commands give "TOTAL=1A".
    				existed.Add("TOTAL=" + string.Format("{0:X}", Device.offlineCmdList.Count));
    
    				int i = 0;
    				string cmd;
    				
    				
    				
    				// offlineTitleList is read in step with offlineCmdList and must have at least
    				// as many entries.
    				foreach(string temp in Device.offlineCmdList)
    				{
    					cmd = temp;
    					// Example: title "A" and command "B" give the line "A=B".
    					existed.Add(Device.offlineTitleList[i] + "=" + cmd);
    					++i;
    				}
    				
    				iniLog.Overwrite(existed);
    			}
    		}
    		/// <summary>
    		/// Replaces the whole status text. Like any WinForms control access, it must run on the
    		/// UI thread.
    		/// </summary>
    		public void OnUpdateMessage(string msg)
    		{
              statusBar.Text = msg;
    		}
    
    		/// <summary>
    		/// Lays out the form for the device mode, loads UI text and each channel's settings,
    		/// sets the title, then selects the PWM page and starts polling. Most steps share one
    		/// try, so a failure skips the remaining ones, but the tab selection and polling setup
    		/// after the catch still run.
    		/// </summary>
    		private void PwmControlForm_Load(object sender, System.EventArgs e)
    		{
    			// The About tab is removed first. The remaining pages are Configuration 0, PWM 1,
    			// Commands Log 2 and Summary 3.
    			tabPWM.TabPages.Remove(tbAbout);
    			string debug = "Enter Load";
    			
    			
    			try
    			{
    				
    				// Starts on Configuration. The end of this handler switches to the PWM page.
    				tabPWM.SelectedIndex = 0;
    				
    				// ru87K modules always keep the configuration button on the Configuration
    				// page, as non-remote devices do.
    				if (!Device.module.ru87K)
    				{
    					if(Device.isRemote)
    					{
    						// In remote mode, the button moves from the Configuration page onto
    						// the form beside Exit, and the ini control is placed to its right.
    						tbConfiguration.Controls.Remove(btnSetting);
                            this.Controls.Add(btnSetting);
    						// Places the button 10 pixels right of Exit, aligned with its top
    						// edge.
    						btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
    						btnSetting.Text = "Write Configurations to I/O Module";
    						
    						iniCtl = new iniComment(Device);
    						this.Controls.Add(iniCtl);
    						iniCtl.Location = new Point(btnSetting.Left+btnSetting.Width+ 10, btnSetting.Top);
    						iniCtl.Height = btnSetting.Height + 10;
    						iniCtl.AdjustUI(btnSetting);
    					}
    					else
    						btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
    				}
    				else
    					btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
    
    
    				// Matching Exit's height keeps the moved button and the ini control, sized
    				// from it, in line with Exit.
    				btnSetting.Height = btnExit.Height;
    				// The form height is taken from the Exit button. With the designer values this
    				// is 579 + 24 + 24 + 40 = 667.
    				this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 40;
    				// With the designer values this is 4 + 762 + 25 = 791.
    				this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;
    				
    				// The same test as in ConfigID, repeated here for the configuration button
    				// only.
    				if( Device.module.autoConfig && !(Device.isOffline))
    				{
    					btnSetting.Enabled = false;
    				}
    				// Keeps the row and enable handlers idle while controls are filled. The first
    				// Activated event sets it true.
    				activated = false;
    				
    				
    				// Text is collected before the one-time language save and applied after it.
    				uiCtrl.GetUIText();
    				
    				// The UI language is saved only once per device. LangSaved prevents repeats.
    				if(!Device.LangSaved)
    				{
    					Device.LangSaved = true;
    					Document.SaveUILanguage(Device, "English", Device.uiName, Device.uiValue, false);
    				}
    				
    				uiCtrl.LoadUIText();                
                    LoadConfig(Device);
                    
                    for(int i=0; i< uiCtrl.PWMCh; i++)
    						GetPWMConfig((short)i);

    				
    				// {0:X4} pads to four hex digits, so a firmware value of 18 shows as
    				// "Firmware[0012]".
    				if(Device.isRemote)
    					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) +"] [Offline Configuration]";
    				else if(Device.isOffline && !(Device.isRemote))
    					this.Text = uiCtrl.ID + " [Offline Configuration]";
    				else
    					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) +"]";
    
    				// Needs ioConfig, so a failed ConfigID makes this throw into the catch below.
    				LoadVer();
    
    
    			}
    			catch(Exception ex)
    			{
    				EventCenter.Raise("Form Load Stage " + ex.Message, "Exception at FormLoad");
    			}
    			// This runs even if loading threw. Index 1 selects the PWM page now that About is
    			// gone, and summary must have been created by the constructor.
    			tabPWM.SelectedIndex = 1;
    			summary.UpdateSummarize();
    			
    			// Polling every 2000 ms starts only for doModel devices. tmrRefresh_Tick then
    			// adjusts the interval to the measured loop time.
    			if (Device.doModel)
    			{
    			    // The first poll comes about 2000 ms after this point. Each tick then resets
    			    // the interval.
    			    tmrRefresh.Enabled = true;
    			    tmrRefresh.Interval = 2000;
    			}
    		}
    		
    		
    		/// <summary>
    		/// Copies channel 0's row to every channel, one channel at a time. Unlike the other
    		/// command handlers, waitFlag is lowered in a finally, so a parse error still lets
    		/// polling resume.
    		/// </summary>
    		private void btnAsCh0_Click(object sender, EventArgs e)
            {
    		    if(!activated)
                    return;
                
                Var.waitFlag = true;
                try
                {
                if(Var.waitReady())
                {
                    short index = 0;
                    short ret = 0;
                    CmdDebug cmdDbg;
                    short enSync, enStopSync;
                    index = 0;
                    
                    // Channel 0's row is applied to every channel, channel 0 included. The text is
                    // parsed again on each pass, so bad input throws on the first pass before any
                    // write.
                    while(index < uiCtrl.PWMCh)
                    {
                       ret = 0;             
                       
                        cmdDbg = new CmdDebug("SetPWMFrequency_" + index.ToString());
                        // A failed frequency write skips that channel's other settings and its
                        // read-back, but the loop moves on to the next channel.
                        ret = DIOProtocol.SetPWMFrequency(Device, ref cmdDbg, index, Convert.ToUInt32(txtHz0.Text) );
                        
                        if( ret == DIOProtocol.ERR_NoError)
    	                {
                            cmdDbg = new CmdDebug("SetPWMDuty_" + index.ToString());
    	                    ret = DIOProtocol.SetPWMDuty(Device, ref cmdDbg, index, Utility.Str2Float(txtDuty0.Text) );
    						
                            cmdDbg = new CmdDebug("SetPWMPulseCount_" + index.ToString());
    	                    ret = DIOProtocol.SetPWMPulseCount(Device, ref cmdDbg, index, Convert.ToInt32(txtCnt0.Text) );
    	
                            cmdDbg = new CmdDebug("SetPWMContinueMode_" + index.ToString());
    	                    ret = DIOProtocol.SetPWMContinueMode(Device, ref cmdDbg, index, (short)cboMode0.SelectedIndex);
    	
    
    						enSync= 0;
    						if( ckSync0.Checked)
    							enSync = 1;
    						else
    							enSync = 0;
    
    						enStopSync= 0;
    						if( stopSyn0.Checked)
    							enStopSync = 1;
    						else
    							enStopSync = 0;
    
    						cmdDbg = new CmdDebug("SetPWMSynChannel_" + index.ToString());
    						ret = DIOProtocol.SetPWMSynChannel(Device, ref cmdDbg, index, enSync, enStopSync);	
    
    	                    // Each channel is read back right after its own writes.
    	                    GetPWMConfig(index);
    	                }
                
                        ++index;
                    }
                }
                }
                finally
                {
                    Var.waitFlag = false;
                }
            }
            
    		/// <summary>
    		/// Click handler for the sixteen Apply PWM buttons. It sends one channel's frequency,
    		/// duty, burst count, mode and sync flags from that row, then reads the channel back.
    		/// The arrays below are rebuilt on each click, and their index equals the channel.
    		/// </summary>
    		private void ConfigPWMSettings(object sender, System.EventArgs e)
    		{
    		    TextBox[] txtHzCtrl = {txtHz0,txtHz1, txtHz2,txtHz3,
                    txtHz4, txtHz5,txtHz6,txtHz7,
                    txtHz8,txtHz9, txtHz10,txtHz11,
                    txtHz12,txtHz13,txtHz14,txtHz15};
                TextBox[] txtDutyCtrl = {txtDuty0,txtDuty1,txtDuty2,txtDuty3,
                    txtDuty4,txtDuty5,txtDuty6,txtDuty7,
                    txtDuty8,txtDuty9,txtDuty10,txtDuty11,
                    txtDuty12,txtDuty13,txtDuty14,txtDuty15};
                ComboBox[] cboModeCtrl = {cboMode0,cboMode1,cboMode2,cboMode3,
                cboMode4,cboMode5,cboMode6,cboMode7,
                cboMode8,cboMode9,cboMode10,cboMode11,
                cboMode12,cboMode13,cboMode14,cboMode15};
                
                TextBox[] txtCntCtrl = {txtCnt0,txtCnt1,txtCnt2,txtCnt3,
                    txtCnt4,txtCnt5,txtCnt6,txtCnt7,
                    txtCnt8,txtCnt9,txtCnt10,txtCnt11,
                    txtCnt12,txtCnt13,txtCnt14,txtCnt15};
                CheckBox[] ckSynCtrl = {ckSync0,ckSync1,ckSync2,ckSync3,
                                                        ckSync4,ckSync5,ckSync6,ckSync7,
                                                        ckSync8,ckSync9,ckSync10,ckSync11,
                                                        ckSync12,ckSync13,ckSync14,ckSync15};
                CheckBox[] stopSynCtrl = {stopSyn0,stopSyn1,stopSyn2,stopSyn3,
                                                        stopSyn4,stopSyn5,stopSyn6,stopSyn7,
                                                        stopSyn8,stopSyn9,stopSyn10,stopSyn11,
                                                        stopSyn12,stopSyn13,stopSyn14,stopSyn15};  
                if(!activated)
                    return;
                    
                // waitFlag is raised before waitReady so that tmrRefresh_Tick skips its poll while
                // this command sequence runs. It is lowered again at the end.
                Var.waitFlag = true;
                try
                {
    			if(Var.waitReady())
    			{
    				short chIndex;
    				short ret = 0;
    				CmdDebug cmdDbg;
    				short enSync, enStopSync;
    				
    				chIndex = 0;
    				
    				// The channel comes from the button's Tag, "0" to "15". Only this Tag is read,
    				// not the Tags on the row's text and combo boxes.
    				chIndex = short.Parse(((Button)sender).Tag.ToString());
    
    					ret = 0;
                        
                        cmdDbg = new CmdDebug("SetPWMFrequency_" + chIndex.ToString());
    					// The text must parse as an unsigned integer. Convert throws on empty or
    					// non-numeric text, before anything is sent.
    					ret = DIOProtocol.SetPWMFrequency(Device, ref cmdDbg, chIndex, Convert.ToUInt32(txtHzCtrl[chIndex].Text) );
    					
    					// The duty, count, mode and sync settings are sent only when the frequency
    					// write succeeded.
    					if( ret == DIOProtocol.ERR_NoError)
    					{
                            cmdDbg = new CmdDebug("SetPWMDuty_" + chIndex.ToString());
                            // Only the frequency result gates the rest. Later return codes
                            // overwrite ret and do not stop the sequence.
                            ret = DIOProtocol.SetPWMDuty(Device, ref cmdDbg, chIndex, Utility.Str2Float(txtDutyCtrl[chIndex].Text) );
    						
                            cmdDbg = new CmdDebug("SetPWMPulseCount_" + chIndex.ToString());
                            // Convert.ToInt32 throws on bad input after the frequency and duty
                            // were already sent. The finally still clears waitFlag.
                            ret = DIOProtocol.SetPWMPulseCount(Device, ref cmdDbg, chIndex, Convert.ToInt32(txtCntCtrl[chIndex].Text) );
    
                            cmdDbg = new CmdDebug("SetPWMContinueMode_" + chIndex.ToString());
                            // Index 0 is "Burst Count" and 1 is "Continuos". With nothing
                            // selected, SelectedIndex is -1, and that value is sent.
                            ret = DIOProtocol.SetPWMContinueMode(Device, ref cmdDbg, chIndex, (short)cboModeCtrl[chIndex].SelectedIndex);
    
    
    						// The checkbox maps to 1 or 0, and both sync flags go out in one
    						// command.
    						enSync= 0;
    						if( ckSynCtrl[chIndex].Checked)
    							enSync = 1;
    						else
    							enSync = 0;
    
    						enStopSync= 0;
    						if( stopSynCtrl[chIndex].Checked)
    							enStopSync = 1;
    						else
    							enStopSync = 0;
    
    						cmdDbg = new CmdDebug("SetPWMSynChannel_" + chIndex.ToString());
    						ret = DIOProtocol.SetPWMSynChannel(Device, ref cmdDbg, chIndex, enSync, enStopSync);	
    
    						// The channel is read back so the row shows what the module now holds
    						// rather than what was typed.
    						GetPWMConfig( chIndex);
    					}
    			}
                }
                finally
                {
                    Var.waitFlag = false;
                }
                
    		}
    
    		/// <summary>
    		/// Fills one channel's row from the module. chIndex must be 0 to 15 to index the
    		/// control arrays.
    		/// </summary>
    		private void GetPWMConfig(short chIndex)
    		{   
    		  TextBox[] txtHzCtrl = {txtHz0,txtHz1, txtHz2,txtHz3,
    		                                            txtHz4, txtHz5,txtHz6,txtHz7,
    		                                            txtHz8,txtHz9, txtHz10,txtHz11,
    		                                            txtHz12,txtHz13,txtHz14,txtHz15};
                TextBox[] txtDutyCtrl = {txtDuty0,txtDuty1,txtDuty2,txtDuty3,
                                                            txtDuty4,txtDuty5,txtDuty6,txtDuty7,
                                                            txtDuty8,txtDuty9,txtDuty10,txtDuty11,
                                                            txtDuty12,txtDuty13,txtDuty14,txtDuty15};
                ComboBox[] cboModeCtrl = {cboMode0,cboMode1,cboMode2,cboMode3,
                                                          cboMode4,cboMode5,cboMode6,cboMode7,
                                                         cboMode8,cboMode9,cboMode10,cboMode11,
                                                       cboMode12,cboMode13,cboMode14,cboMode15};
                
                TextBox[] txtCntCtrl = {txtCnt0,txtCnt1,txtCnt2,txtCnt3,
                                                          txtCnt4,txtCnt5,txtCnt6,txtCnt7,
                                                         txtCnt8,txtCnt9,txtCnt10,txtCnt11,
                                                         txtCnt12,txtCnt13,txtCnt14,txtCnt15};
                CheckBox[] ckSynCtrl = {ckSync0,ckSync1,ckSync2,ckSync3,
                                                      ckSync4,ckSync5,ckSync6,ckSync7,
                                                      ckSync8,ckSync9,ckSync10,ckSync11,
                                                      ckSync12,ckSync13,ckSync14,ckSync15};
                CheckBox[] stopSynCtrl = {stopSyn0,stopSyn1,stopSyn2,stopSyn3,
                                                      stopSyn4,stopSyn5,stopSyn6,stopSyn7,
                                                      stopSyn8,stopSyn9,stopSyn10,stopSyn11,
                                                      stopSyn12,stopSyn13,stopSyn14,stopSyn15};                                                                                      
    			UInt32 value = 0;
    			short ret = DIOProtocol.ERR_NoError;
    			
    			float floatV = 0;
                CmdDebug cmdDbg;
    			short ch;
    			int count;
    			short enSync, enStopSync;
    				
                    // Each read has its own CmdDebug label carrying the channel number, for
                    // example "GetPWMFrequency_3".
                    cmdDbg = new CmdDebug("GetPWMFrequency_" + chIndex.ToString());
    				ret = DIOProtocol.GetPWMFrequency(Device, ref cmdDbg, chIndex, ref value );
    				
    				// If the frequency read fails, the row is left unchanged. The later reads are
    				// not gated on each other.
    				if( ret == DIOProtocol.ERR_NoError)
    				{
    					txtHzCtrl[chIndex].Text = value.ToString();
    					
                        floatV = 0;
                        cmdDbg = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
                        ret = DIOProtocol.GetPWMDuty(Device, ref cmdDbg, chIndex, ref floatV );
    					txtDutyCtrl[chIndex].Text = Utility.Float2Str(floatV, 2, 1);
    					
                        count = 0;
                        cmdDbg = new CmdDebug("GetPWMPulseCount_" + chIndex.ToString());
                        // The count is shown as a plain decimal integer, for example 10000 as
                        // "10000".
                        ret = DIOProtocol.GetPWMPulseCount(Device, ref cmdDbg, chIndex, ref count );
    					txtCntCtrl[chIndex].Text = count.ToString();
    					
                        ch = 0;
    					cmdDbg = new CmdDebug("GetPWMContinueMode_" + chIndex.ToString());
    					ret = DIOProtocol.GetPWMContinueMode(Device, ref cmdDbg, chIndex, ref ch );
    					// The mode box holds two items, so a value outside -1 to 1 throws
    					// ArgumentOutOfRangeException.
    					cboModeCtrl[chIndex].SelectedIndex = ch;
    					
                        enSync = 0;
                        enStopSync = 0;
                        cmdDbg = new CmdDebug("GetPWMSynChannel_" + chIndex.ToString());
                        ret = DIOProtocol.GetPWMSynChannel(Device, ref cmdDbg, chIndex, ref enSync, ref enStopSync );
    					
    					// Only 1 checks the box. Any other value, including an untouched 0 after a
    					// failed read, clears it.
    					if( enSync == 1)
    						ckSynCtrl[chIndex].Checked = true;
    					else
    						ckSynCtrl[chIndex].Checked = false;	
    					
    					if( enStopSync == 1)
    						stopSynCtrl[chIndex].Checked = true;
    					else
    						stopSynCtrl[chIndex].Checked = false;					
    				}
    		}
    		
          /// <summary>
          /// Starts synchronized output on the module. Unlike the row handlers, it does not test
          /// activated, so it works before the first activation.
          /// </summary>
          private void btnStartSyncPWM_Click(object sender, EventArgs e)
    		{
    			short ret = 0;
    			Var.waitFlag = true;
    			
    			if(Var.waitReady())
    			{
                    CmdDebug cmdDbg = new CmdDebug("Start_Synchorinzed_PWM");
                    // Argument 1 starts synchronized output.
                    ret = DIOProtocol.SyncPWMStart(Device, ref cmdDbg, 1);

    			}
    			
    			Var.waitFlag = false;
    		}
    
            /// <summary>
            /// Uses the same SyncPWMStart command as the start button, differing only in its
            /// argument.
            /// </summary>
            private void btnStopSyncPWM_Click(object sender, EventArgs e)
    		{
    			short ret = 0;
    			Var.waitFlag = true;
    			
    			if(Var.waitReady())
    			{
                    CmdDebug cmdDbg = new CmdDebug("Start_Synchorinzed_PWM");
                    // Argument 0 stops synchronized output.
                    ret = DIOProtocol.SyncPWMStart(Device, ref cmdDbg, 0);

    			}
    			
    			Var.waitFlag = false;
    		}
    
            /// <summary>
            /// ConfigID disables this button when auto configuration is on for a live module.
            /// </summary>
            private void btnSavePWM_Click(object sender, EventArgs e)
    		{
    			short ret = 0;
    			Var.waitFlag = true;
    			
    			if(Var.waitReady())
    			{
                    CmdDebug cmdDbg = new CmdDebug("Save_PWM_Configurations");
                    // Asks the module to save the PWM settings it currently holds, not the values
                    // typed in the rows.
                    ret = DIOProtocol.SavePWMConfig(Device, ref cmdDbg);

    			}
    			
    			Var.waitFlag = false;
    		}
    
    		/// <summary>
    		/// Click handler shared by the sixteen enable boxes. Each box's Tag gives its channel.
    		/// </summary>
    		private void EnablePWM(object sender, System.EventArgs e)
    		{
    		    CheckBox[] isPWMEnable = {ckEnPWM0,ckEnPWM1,ckEnPWM2,ckEnPWM3,ckEnPWM4,ckEnPWM5,ckEnPWM6,
    		                                            ckEnPWM7,ckEnPWM8,ckEnPWM9,ckEnPWM10,ckEnPWM11,ckEnPWM12,
    		                                            ckEnPWM13,ckEnPWM14, ckEnPWM15 };    
                
                if(!activated)
                    return;
                
                Var.waitFlag = true;
    			
    			if(Var.waitReady())
    			{
    				short chIndex;
    				short ret = 0;
    				System.Windows.Forms.CheckBox check;
    				UInt16 pwmValue;
                    CmdDebug cmdDbg;
    				int i;
    				chIndex = 0;
    				// The channel comes from the clicked box's Tag, "0" to "15". A Tag that does
    				// not parse throws with waitFlag still raised.
    				chIndex = short.Parse(((System.Windows.Forms.CheckBox)sender).Tag.ToString());
    				
    					ret = 0;
    					check = (System.Windows.Forms.CheckBox)sender;
    					pwmValue = 0;
    					
    					// The box is read by index rather than through sender. By the time Click
    					// fires, Checked already holds the new state.
    					if(isPWMEnable[chIndex].Checked)
    					{
    						// pwmStartBit holds the on/off state the module last reported through
    						// ReadPWM_DIStatus. Only this channel's entry changes here; the others
    						// are resent as cached.
    						pwmStartBit[chIndex] = 1;
                            cmdDbg = new CmdDebug("Start_PWM_" + chIndex.ToString());
    					}
    					else
    					{
    						pwmStartBit[chIndex] = 0;
                             cmdDbg = new CmdDebug("Stop_PWM_" + chIndex.ToString());
    					}
    					
    					// Only channels below PWMCh contribute. Higher bits stay zero even if
    					// their cached entry is set.
    					for(i=0; i<uiCtrl.PWMCh; ++i)
    					{
    						
    						// The whole start mask is rebuilt from every channel's cached bit, so
    						// toggling one box resends all sixteen. Bit i is channel i. With
    						// channels 0 and 3 on, the mask is 1 + 8 = 9 (0x0009). Channel 15
    						// alone gives 0x8000, which still fits in a UInt16.
    						pwmValue += (UInt16)(pwmStartBit[i] << i);
    					}
    					// One command carries every channel's on/off state. The display catches up
    					// on the next status poll.
    					ret = DIOProtocol.SetPWMStart(Device, ref cmdDbg, pwmValue );
    			}
    			
                Var.waitFlag = false;
    		}
    		
    		
    		void LoadConfig(CIO io)
    		{
    		
    		}
    
    
    		/// <summary>
    		/// Closes through the normal Closing path after stopping monitoring.
    		/// </summary>
    		private void btnExit_Click(object sender, System.EventArgs e)
    		{
    			// Monitoring and the handlers stop before Close, so the closing logic sees no new
    			// poll.
    			runFlag = false;
    			activated = false;
    			this.Close();
    		}
    
    		/// <summary>
    		/// Deferred shutdown. It ticks repeatedly after Closing found a poll in progress and
    		/// does the quit, debug pool saves and flag updates once Device.updateFinished is true.
    		/// It does not remove the EventCenter handlers.
    		/// </summary>
    		private void timer1_Tick(object sender, System.EventArgs e)
    		{
    			++waitTicks;
    			
    			if( Device.updateFinished)
    			{
    				Device.quit = true;
    				runFlag = false;
    				
    				// Debug builds save the device's pool: the Modbus pool when useProtocol is 1
    				// or more, the DCON pool otherwise.
    				if (Utility.Debug)
    				{
    					if (Device.useProtocol >= 1)
    						if (!Device.hasModbusTable)
    							Device.SaveModbusPool(true, false);
    						else
    							Device.SaveModbusPool(true, false);
    				
    					if (Device.useProtocol < 1)
    						Device.SaveDCONPool(true, false);
    				}			
    				
    				activated = false;
    				updateFinished = true;
    				
    				canShutdown = true;
    				
                    
                    // The timer stops on the first tick that finds no poll running.
                    timer1.Enabled = false;
    			}
    		}
    
            /// <summary>
            /// Stops polling, waits 100 ms for a running poll to finish, then shuts down if
            /// Device.updateFinished is set. The close is never cancelled; e.Cancel is left as is.
            /// </summary>
            private void PwmControlForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    		{
    			runFlag = false;
    			tmrRefresh.Enabled = false;
        		// Cleared so the next open waits for a fresh first update.
        		Device.hasFinishFirstUpdate = false;
        		// Blocks the UI thread for 100 ms, giving an in-flight poll time to set
        		// Device.updateFinished.
        		System.Threading.Thread.Sleep(100);
        		++waitTicks;
    			
    			// Shutdown work runs only when no poll is in progress. Otherwise timer1 finishes it
    			// once the poll ends, and the handlers stay attached.
    			if( Device.updateFinished)
    			{
    				Device.quit = true;
    				runFlag = false;
    				
    				if (Utility.Debug)
    				{
    					if (Device.useProtocol >= 1)
    						if (!Device.hasModbusTable)
    							Device.SaveModbusPool(true, false);
    						else
    							Device.SaveModbusPool(true, false);
    				
    					if (Device.useProtocol < 1)
    						Device.SaveDCONPool(true, false);
    				}			
    				
    				if( Device.updateFinished)
    				{
    					activated = false;
    					updateFinished = true;
    					
    					canShutdown = true;
    					
                        // Removing a newly created delegate works because delegate equality
                        // compares target and method. The events are static on EventCenter, so a
                        // handler left attached keeps the form reachable and still called.
                        // Removing a handler that was never added does nothing.
                        EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
    					if(Device.doModel)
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
    		/// Restores a minimized or maximized window to Normal, brings it forward and focuses
    		/// it. Each call counts toward setting gotFocus.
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
                 
              ++updateCount;
              // gotFocus is set after five activations, or sooner once the mouse has moved over
              // the form or a tab has changed.
              if(updateCount>=5 || keyPressed || Var.ui_activated)
              {
                // Consumes the shared flag, so a later tab change is needed to set it again.
                Var.ui_activated = false;
                gotFocus = true;
              }
    		}
    		/// <summary>
    		/// Activated fires each time the window gains focus. The frmActivated test makes only
    		/// the first occurrence count.
    		/// </summary>
    		private void PwmControlForm_Activated(object sender, System.EventArgs e)
    		{
    			// Only the first activation starts monitoring. frmActivated makes later
    			// activations do nothing.
    			if (!frmActivated)
    			{
    				// Listeners are told before the flags are set and the first poll runs.
    				EventCenter.OnActivateUIEvent(Device);
    				frmActivated = true;
    				
    				activated = true;
    				
    				runFlag = true;
                    // The first poll runs immediately rather than waiting for tmrRefresh's first
                    // tick.
                    RunMonitor();
    			}
    		}
    
    		/// <summary>
    		/// Rebuilds the summary tab's content on demand.
    		/// </summary>
    		private void btnRefresh_Click(object sender, System.EventArgs e)
    		{
    			summary.UpdateSummarize();
    		}
    
    		private void btnCmdConfig_Click(object sender, System.EventArgs e)
    		{
    			Device.SaveIOSummary();
    		}
    
    		/// <summary>
    		/// Fires only over the form's own surface. Child controls such as the tab pages receive
    		/// their own mouse events.
    		/// </summary>
    		private void PwmControlForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			 keyPressed = true;
    		}
    
    		/// <summary>
    		/// Sets the shared flag that lets UI_Activated grant gotFocus early.
    		/// </summary>
    		private void tabPWM_SelectedIndexChanged(object sender, System.EventArgs e)
    		{
              Var.ui_activated = true;
    		}
    
    		/// <summary>
    		/// Polls status on each tick unless a command holds waitFlag or the device's stopUpdate
    		/// is set, then sets the next interval from the measured loop time.
    		/// </summary>
    		private void tmrRefresh_Tick(object sender, System.EventArgs e)
    		{
    			// The poll is skipped while a handler holds Var.waitFlag, so status reads never
    			// interleave with a command sequence.
    			if (Var.waitFlag)
    				return;
    			// Cleared on every tick that gets past the waitFlag test, even when stopUpdate
    			// then skips the poll.
    			Var.canUpdate = false;
    			if(!Device.stopUpdate)
    			{
    				RunMonitor();
    				// The next interval is the last poll time plus 100 of slack. For example, a
    				// loop of 250 gives an interval of 350 ms. Timer.Interval throws if the result
    				// is zero or less.
    				Var.maxLooptime = Device.oneLoopTime + 100;	
    				tmrRefresh.Interval = (int)Var.maxLooptime;			
    			}

    		}

    		/// <summary>
    		/// Disposes the designer container, if set, before the base form cleanup.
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
    		/// Designer layout: a 770 by 570 tab control with Configuration, PWM, Commands Log,
    		/// Summary and About pages, with Exit and the status bar below. Each PWM row places
    		/// frequency, duty, pulse mode, burst count, sync start, sync stop, Apply button,
    		/// enable box and status label from left to right. Row tops start at about 22 for
    		/// channel 0 and step roughly 27 pixels. The Apply buttons and enable boxes carry their
    		/// channel number in Tag and share the ConfigPWMSettings and EnablePWM handlers.
    		/// </summary>
    		private void InitializeComponent()
    		{
    			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PwmControlForm));
    			tabPWM = new System.Windows.Forms.TabControl();
    			tbConfiguration = new System.Windows.Forms.TabPage();
    			btnSetting = new System.Windows.Forms.Button();
    			tbPWM = new System.Windows.Forms.TabPage();
    			btnAsCh0 = new System.Windows.Forms.Button();
    			stopSyn15 = new System.Windows.Forms.CheckBox();
    			stopSyn14 = new System.Windows.Forms.CheckBox();
    			stopSyn13 = new System.Windows.Forms.CheckBox();
    			stopSyn12 = new System.Windows.Forms.CheckBox();
    			stopSyn11 = new System.Windows.Forms.CheckBox();
    			stopSyn10 = new System.Windows.Forms.CheckBox();
    			stopSyn9 = new System.Windows.Forms.CheckBox();
    			stopSyn8 = new System.Windows.Forms.CheckBox();
    			stopSyn7 = new System.Windows.Forms.CheckBox();
    			stopSyn6 = new System.Windows.Forms.CheckBox();
    			stopSyn5 = new System.Windows.Forms.CheckBox();
    			stopSyn4 = new System.Windows.Forms.CheckBox();
    			stopSyn3 = new System.Windows.Forms.CheckBox();
    			stopSyn2 = new System.Windows.Forms.CheckBox();
    			stopSyn1 = new System.Windows.Forms.CheckBox();
    			label6 = new System.Windows.Forms.Label();
    			stopSyn0 = new System.Windows.Forms.CheckBox();
    			btnPWM15 = new System.Windows.Forms.Button();
    			btnPWM14 = new System.Windows.Forms.Button();
    			btnPWM13 = new System.Windows.Forms.Button();
    			btnPWM12 = new System.Windows.Forms.Button();
    			btnPWM11 = new System.Windows.Forms.Button();
    			btnPWM10 = new System.Windows.Forms.Button();
    			btnPWM9 = new System.Windows.Forms.Button();
    			btnPWM8 = new System.Windows.Forms.Button();
    			ckEnPWM15 = new System.Windows.Forms.CheckBox();
    			ckEnPWM14 = new System.Windows.Forms.CheckBox();
    			ckEnPWM13 = new System.Windows.Forms.CheckBox();
    			ckEnPWM12 = new System.Windows.Forms.CheckBox();
    			ckEnPWM11 = new System.Windows.Forms.CheckBox();
    			ckEnPWM10 = new System.Windows.Forms.CheckBox();
    			ckEnPWM9 = new System.Windows.Forms.CheckBox();
    			ckEnPWM8 = new System.Windows.Forms.CheckBox();
    			txtCnt15 = new System.Windows.Forms.TextBox();
    			txtCnt14 = new System.Windows.Forms.TextBox();
    			txtCnt13 = new System.Windows.Forms.TextBox();
    			txtCnt12 = new System.Windows.Forms.TextBox();
    			txtCnt11 = new System.Windows.Forms.TextBox();
    			txtCnt10 = new System.Windows.Forms.TextBox();
    			txtCnt9 = new System.Windows.Forms.TextBox();
    			txtCnt8 = new System.Windows.Forms.TextBox();
    			ckSync15 = new System.Windows.Forms.CheckBox();
    			ckSync14 = new System.Windows.Forms.CheckBox();
    			ckSync13 = new System.Windows.Forms.CheckBox();
    			ckSync12 = new System.Windows.Forms.CheckBox();
    			ckSync11 = new System.Windows.Forms.CheckBox();
    			ckSync10 = new System.Windows.Forms.CheckBox();
    			ckSync9 = new System.Windows.Forms.CheckBox();
    			ckSync8 = new System.Windows.Forms.CheckBox();
    			cboMode15 = new System.Windows.Forms.ComboBox();
    			cboMode14 = new System.Windows.Forms.ComboBox();
    			cboMode13 = new System.Windows.Forms.ComboBox();
    			cboMode12 = new System.Windows.Forms.ComboBox();
    			cboMode11 = new System.Windows.Forms.ComboBox();
    			cboMode10 = new System.Windows.Forms.ComboBox();
    			cboMode9 = new System.Windows.Forms.ComboBox();
    			txtDuty15 = new System.Windows.Forms.TextBox();
    			txtDuty14 = new System.Windows.Forms.TextBox();
    			txtDuty13 = new System.Windows.Forms.TextBox();
    			txtDuty12 = new System.Windows.Forms.TextBox();
    			txtDuty11 = new System.Windows.Forms.TextBox();
    			txtDuty10 = new System.Windows.Forms.TextBox();
    			txtDuty9 = new System.Windows.Forms.TextBox();
    			txtDuty8 = new System.Windows.Forms.TextBox();
    			cboMode8 = new System.Windows.Forms.ComboBox();
    			txtHz15 = new System.Windows.Forms.TextBox();
    			label1 = new System.Windows.Forms.Label();
    			txtHz14 = new System.Windows.Forms.TextBox();
    			label2 = new System.Windows.Forms.Label();
    			txtHz13 = new System.Windows.Forms.TextBox();
    			label4 = new System.Windows.Forms.Label();
    			txtHz12 = new System.Windows.Forms.TextBox();
    			label9 = new System.Windows.Forms.Label();
    			txtHz11 = new System.Windows.Forms.TextBox();
    			label10 = new System.Windows.Forms.Label();
    			txtHz10 = new System.Windows.Forms.TextBox();
    			label11 = new System.Windows.Forms.Label();
    			txtHz9 = new System.Windows.Forms.TextBox();
    			label12 = new System.Windows.Forms.Label();
    			txtHz8 = new System.Windows.Forms.TextBox();
    			label13 = new System.Windows.Forms.Label();
    			btnSavePWM = new System.Windows.Forms.Button();
    			btnStopSyncPWM = new System.Windows.Forms.Button();
    			pwm15 = new System.Windows.Forms.Label();
    			btnStartSyncPWM = new System.Windows.Forms.Button();
    			btnPWM7 = new System.Windows.Forms.Button();
    			pwm9 = new System.Windows.Forms.Label();
    			pwm14 = new System.Windows.Forms.Label();
    			btnPWM6 = new System.Windows.Forms.Button();
    			btnPWM5 = new System.Windows.Forms.Button();
    			btnPWM4 = new System.Windows.Forms.Button();
    			pwm13 = new System.Windows.Forms.Label();
    			btnPWM3 = new System.Windows.Forms.Button();
    			pwm7 = new System.Windows.Forms.Label();
    			btnPWM2 = new System.Windows.Forms.Button();
    			pwm12 = new System.Windows.Forms.Label();
    			btnPWM1 = new System.Windows.Forms.Button();
    			btnPWM0 = new System.Windows.Forms.Button();
    			pwm11 = new System.Windows.Forms.Label();
    			ckEnPWM7 = new System.Windows.Forms.CheckBox();
    			pwm10 = new System.Windows.Forms.Label();
    			pwm1 = new System.Windows.Forms.Label();
    			ckEnPWM6 = new System.Windows.Forms.CheckBox();
    			ckEnPWM5 = new System.Windows.Forms.CheckBox();
    			pwm8 = new System.Windows.Forms.Label();
    			pwm6 = new System.Windows.Forms.Label();
    			ckEnPWM4 = new System.Windows.Forms.CheckBox();
    			ckEnPWM3 = new System.Windows.Forms.CheckBox();
    			ckEnPWM2 = new System.Windows.Forms.CheckBox();
    			pwm5 = new System.Windows.Forms.Label();
    			ckEnPWM1 = new System.Windows.Forms.CheckBox();
    			pwm4 = new System.Windows.Forms.Label();
    			ckEnPWM0 = new System.Windows.Forms.CheckBox();
    			txtCnt7 = new System.Windows.Forms.TextBox();
    			pwm3 = new System.Windows.Forms.Label();
    			txtCnt6 = new System.Windows.Forms.TextBox();
    			pwm2 = new System.Windows.Forms.Label();
    			txtCnt5 = new System.Windows.Forms.TextBox();
    			txtCnt4 = new System.Windows.Forms.TextBox();
    			txtCnt3 = new System.Windows.Forms.TextBox();
    			pwm0 = new System.Windows.Forms.Label();
    			label20 = new System.Windows.Forms.Label();
    			txtCnt2 = new System.Windows.Forms.TextBox();
    			txtCnt1 = new System.Windows.Forms.TextBox();
    			txtCnt0 = new System.Windows.Forms.TextBox();
    			label19 = new System.Windows.Forms.Label();
    			ckSync7 = new System.Windows.Forms.CheckBox();
    			ckSync6 = new System.Windows.Forms.CheckBox();
    			ckSync5 = new System.Windows.Forms.CheckBox();
    			ckSync4 = new System.Windows.Forms.CheckBox();
    			ckSync3 = new System.Windows.Forms.CheckBox();
    			ckSync2 = new System.Windows.Forms.CheckBox();
    			ckSync1 = new System.Windows.Forms.CheckBox();
    			label27 = new System.Windows.Forms.Label();
    			ckSync0 = new System.Windows.Forms.CheckBox();
    			label8 = new System.Windows.Forms.Label();
    			cboMode7 = new System.Windows.Forms.ComboBox();
    			cboMode6 = new System.Windows.Forms.ComboBox();
    			cboMode5 = new System.Windows.Forms.ComboBox();
    			cboMode4 = new System.Windows.Forms.ComboBox();
    			cboMode3 = new System.Windows.Forms.ComboBox();
    			cboMode2 = new System.Windows.Forms.ComboBox();
    			cboMode1 = new System.Windows.Forms.ComboBox();
    			label7 = new System.Windows.Forms.Label();
    			label5 = new System.Windows.Forms.Label();
    			txtDuty7 = new System.Windows.Forms.TextBox();
    			txtDuty6 = new System.Windows.Forms.TextBox();
    			txtDuty5 = new System.Windows.Forms.TextBox();
    			txtDuty4 = new System.Windows.Forms.TextBox();
    			txtDuty3 = new System.Windows.Forms.TextBox();
    			txtDuty2 = new System.Windows.Forms.TextBox();
    			txtDuty1 = new System.Windows.Forms.TextBox();
    			txtDuty0 = new System.Windows.Forms.TextBox();
    			cboMode0 = new System.Windows.Forms.ComboBox();
    			txtHz7 = new System.Windows.Forms.TextBox();
    			lbPCh7 = new System.Windows.Forms.Label();
    			txtHz6 = new System.Windows.Forms.TextBox();
    			lbPCh6 = new System.Windows.Forms.Label();
    			txtHz5 = new System.Windows.Forms.TextBox();
    			lbPCh5 = new System.Windows.Forms.Label();
    			txtHz4 = new System.Windows.Forms.TextBox();
    			lbPCh4 = new System.Windows.Forms.Label();
    			txtHz3 = new System.Windows.Forms.TextBox();
    			lbPCh3 = new System.Windows.Forms.Label();
    			txtHz2 = new System.Windows.Forms.TextBox();
    			lbPCh2 = new System.Windows.Forms.Label();
    			txtHz1 = new System.Windows.Forms.TextBox();
    			lbPCh1 = new System.Windows.Forms.Label();
    			txtHz0 = new System.Windows.Forms.TextBox();
    			label3 = new System.Windows.Forms.Label();
    			lbPCh0 = new System.Windows.Forms.Label();
    			tbEvent = new System.Windows.Forms.TabPage();
    			tbSummary = new System.Windows.Forms.TabPage();
    			tbAbout = new System.Windows.Forms.TabPage();
    			lstAbout = new System.Windows.Forms.ListBox();
    			statusBar = new System.Windows.Forms.StatusBar();
    			btnExit = new System.Windows.Forms.Button();
    			timer1 = new System.Windows.Forms.Timer();
    			tmrRefresh = new System.Windows.Forms.Timer();
    			tabPWM.SuspendLayout();
    			tbConfiguration.SuspendLayout();
    			tbPWM.SuspendLayout();
    			tbAbout.SuspendLayout();
    			this.SuspendLayout();
    			// 
    			// tabPWM
    			// 
    			tabPWM.Controls.Add(tbConfiguration);
    			tabPWM.Controls.Add(tbPWM);
    			tabPWM.Controls.Add(tbEvent);
    			tabPWM.Controls.Add(tbSummary);
    			tabPWM.Controls.Add(tbAbout);
    			tabPWM.Location = new System.Drawing.Point(11, 3);
    			tabPWM.Name = "tabPWM";
    			tabPWM.SelectedIndex = 0;
    			tabPWM.Size = new System.Drawing.Size(770, 570);
    			tabPWM.TabIndex = 158;
    			tabPWM.SelectedIndexChanged += new System.EventHandler(tabPWM_SelectedIndexChanged);
    			// 
    			// tbConfiguration
    			// 
    			tbConfiguration.Controls.Add(btnSetting);
    			tbConfiguration.Location = new System.Drawing.Point(4, 25);
    			tbConfiguration.Name = "tbConfiguration";
    			tbConfiguration.Size = new System.Drawing.Size(762, 541);
    			tbConfiguration.Text = "Configuration";
    			// 
    			// btnSetting
    			// 
    			btnSetting.Location = new System.Drawing.Point(278, 410);
    			btnSetting.Name = "btnSetting";
    			btnSetting.Size = new System.Drawing.Size(262, 30);
    			btnSetting.TabIndex = 1;
    			btnSetting.Text = "Set Module Configurations";
    			btnSetting.Click += new System.EventHandler(btnSetting_Click);
    			// 
    			// tbPWM
    			// 
    			tbPWM.Controls.AddRange(new System.Windows.Forms.Control[] {
    				btnAsCh0, stopSyn15, stopSyn14, stopSyn13, stopSyn12, stopSyn11, stopSyn10, stopSyn9, stopSyn8,
    				stopSyn7, stopSyn6, stopSyn5, stopSyn4, stopSyn3, stopSyn2, stopSyn1, label6, stopSyn0,
    				btnPWM15, btnPWM14, btnPWM13, btnPWM12, btnPWM11, btnPWM10, btnPWM9, btnPWM8,
    				ckEnPWM15, ckEnPWM14, ckEnPWM13, ckEnPWM12, ckEnPWM11, ckEnPWM10, ckEnPWM9, ckEnPWM8,
    				txtCnt15, txtCnt14, txtCnt13, txtCnt12, txtCnt11, txtCnt10, txtCnt9, txtCnt8,
    				ckSync15, ckSync14, ckSync13, ckSync12, ckSync11, ckSync10, ckSync9, ckSync8,
    				cboMode15, cboMode14, cboMode13, cboMode12, cboMode11, cboMode10, cboMode9,
    				txtDuty15, txtDuty14, txtDuty13, txtDuty12, txtDuty11, txtDuty10, txtDuty9, txtDuty8,
    				cboMode8, txtHz15, label1, txtHz14, label2, txtHz13, label4, txtHz12, label9,
    				txtHz11, label10, txtHz10, label11, txtHz9, label12, txtHz8, label13,
    				btnSavePWM, btnStopSyncPWM, pwm15, btnStartSyncPWM, btnPWM7, pwm9, pwm14,
    				btnPWM6, btnPWM5, btnPWM4, pwm13, btnPWM3, pwm7, btnPWM2, pwm12, btnPWM1, btnPWM0,
    				pwm11, ckEnPWM7, pwm10, pwm1, ckEnPWM6, ckEnPWM5, pwm8, pwm6, ckEnPWM4, ckEnPWM3,
    				ckEnPWM2, pwm5, ckEnPWM1, pwm4, ckEnPWM0, txtCnt7, pwm3, txtCnt6, pwm2, txtCnt5,
    				txtCnt4, txtCnt3, pwm0, label20, txtCnt2, txtCnt1, txtCnt0, label19,
    				ckSync7, ckSync6, ckSync5, ckSync4, ckSync3, ckSync2, ckSync1, label27, ckSync0, label8,
    				cboMode7, cboMode6, cboMode5, cboMode4, cboMode3, cboMode2, cboMode1, label7, label5,
    				txtDuty7, txtDuty6, txtDuty5, txtDuty4, txtDuty3, txtDuty2, txtDuty1, txtDuty0, cboMode0,
    				txtHz7, lbPCh7, txtHz6, lbPCh6, txtHz5, lbPCh5, txtHz4, lbPCh4, txtHz3, lbPCh3,
    				txtHz2, lbPCh2, txtHz1, lbPCh1, txtHz0, label3, lbPCh0});
    			tbPWM.Location = new System.Drawing.Point(4, 25);
    			tbPWM.Name = "tbPWM";
    			tbPWM.Size = new System.Drawing.Size(762, 541);
    			tbPWM.Text = "PWM";
    			// 
    			// btnAsCh0
    			// 
    			btnAsCh0.Location = new System.Drawing.Point(7, 477);
    			btnAsCh0.Name = "btnAsCh0";
    			btnAsCh0.Size = new System.Drawing.Size(166, 28);
    			btnAsCh0.TabIndex = 1167;
    			btnAsCh0.Text = "Set all channels as CH0";
    			btnAsCh0.Click += new System.EventHandler(btnAsCh0_Click);
    			// 
    			// stopSyn15
    			// 
    			stopSyn15.Location = new System.Drawing.Point(406, 430);
    			stopSyn15.Name = "stopSyn15";
    			stopSyn15.Size = new System.Drawing.Size(24, 22);
    			stopSyn15.TabIndex = 788;
    			stopSyn15.Tag = "15";
    			// 
    			// stopSyn14
    			// 
    			stopSyn14.Location = new System.Drawing.Point(406, 402);
    			stopSyn14.Name = "stopSyn14";
    			stopSyn14.Size = new System.Drawing.Size(24, 22);
    			stopSyn14.TabIndex = 787;
    			stopSyn14.Tag = "14";
    			// 
    			// stopSyn13
    			// 
    			stopSyn13.Location = new System.Drawing.Point(406, 375);
    			stopSyn13.Name = "stopSyn13";
    			stopSyn13.Size = new System.Drawing.Size(24, 22);
    			stopSyn13.TabIndex = 786;
    			stopSyn13.Tag = "13";
    			// 
    			// stopSyn12
    			// 
    			stopSyn12.Location = new System.Drawing.Point(406, 347);
    			stopSyn12.Name = "stopSyn12";
    			stopSyn12.Size = new System.Drawing.Size(24, 22);
    			stopSyn12.TabIndex = 785;
    			stopSyn12.Tag = "12";
    			// 
    			// stopSyn11
    			// 
    			stopSyn11.Location = new System.Drawing.Point(406, 320);
    			stopSyn11.Name = "stopSyn11";
    			stopSyn11.Size = new System.Drawing.Size(24, 22);
    			stopSyn11.TabIndex = 784;
    			stopSyn11.Tag = "11";
    			// 
    			// stopSyn10
    			// 
    			stopSyn10.Location = new System.Drawing.Point(406, 293);
    			stopSyn10.Name = "stopSyn10";
    			stopSyn10.Size = new System.Drawing.Size(24, 22);
    			stopSyn10.TabIndex = 783;
    			stopSyn10.Tag = "10";
    			// 
    			// stopSyn9
    			// 
    			stopSyn9.Location = new System.Drawing.Point(406, 265);
    			stopSyn9.Name = "stopSyn9";
    			stopSyn9.Size = new System.Drawing.Size(24, 22);
    			stopSyn9.TabIndex = 782;
    			stopSyn9.Tag = "9";
    			// 
    			// stopSyn8
    			// 
    			stopSyn8.Location = new System.Drawing.Point(406, 239);
    			stopSyn8.Name = "stopSyn8";
    			stopSyn8.Size = new System.Drawing.Size(24, 22);
    			stopSyn8.TabIndex = 781;
    			stopSyn8.Tag = "8";
    			// 
    			// stopSyn7
    			// 
    			stopSyn7.Location = new System.Drawing.Point(406, 213);
    			stopSyn7.Name = "stopSyn7";
    			stopSyn7.Size = new System.Drawing.Size(24, 22);
    			stopSyn7.TabIndex = 780;
    			stopSyn7.Tag = "7";
    			// 
    			// stopSyn6
    			// 
    			stopSyn6.Location = new System.Drawing.Point(406, 185);
    			stopSyn6.Name = "stopSyn6";
    			stopSyn6.Size = new System.Drawing.Size(24, 22);
    			stopSyn6.TabIndex = 779;
    			stopSyn6.Tag = "6";
    			// 
    			// stopSyn5
    			// 
    			stopSyn5.Location = new System.Drawing.Point(406, 158);
    			stopSyn5.Name = "stopSyn5";
    			stopSyn5.Size = new System.Drawing.Size(24, 22);
    			stopSyn5.TabIndex = 778;
    			stopSyn5.Tag = "5";
    			// 
    			// stopSyn4
    			// 
    			stopSyn4.Location = new System.Drawing.Point(406, 130);
    			stopSyn4.Name = "stopSyn4";
    			stopSyn4.Size = new System.Drawing.Size(24, 22);
    			stopSyn4.TabIndex = 777;
    			stopSyn4.Tag = "4";
    			// 
    			// stopSyn3
    			// 
    			stopSyn3.Location = new System.Drawing.Point(406, 103);
    			stopSyn3.Name = "stopSyn3";
    			stopSyn3.Size = new System.Drawing.Size(24, 22);
    			stopSyn3.TabIndex = 776;
    			stopSyn3.Tag = "3";
    			// 
    			// stopSyn2
    			// 
    			stopSyn2.Location = new System.Drawing.Point(406, 76);
    			stopSyn2.Name = "stopSyn2";
    			stopSyn2.Size = new System.Drawing.Size(24, 22);
    			stopSyn2.TabIndex = 775;
    			stopSyn2.Tag = "2";
    			// 
    			// stopSyn1
    			// 
    			stopSyn1.Location = new System.Drawing.Point(406, 48);
    			stopSyn1.Name = "stopSyn1";
    			stopSyn1.Size = new System.Drawing.Size(24, 22);
    			stopSyn1.TabIndex = 774;
    			stopSyn1.Tag = "1";
    			// 
    			// label6
    			// 
    			label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label6.Location = new System.Drawing.Point(395, 4);
    			label6.Name = "label6";
    			label6.Size = new System.Drawing.Size(73, 20);
    			label6.Text = "Sync. Stop";
    			// 
    			// stopSyn0
    			// 
    			stopSyn0.Location = new System.Drawing.Point(406, 22);
    			stopSyn0.Name = "stopSyn0";
    			stopSyn0.Size = new System.Drawing.Size(24, 22);
    			stopSyn0.TabIndex = 773;
    			stopSyn0.Tag = "0";
    			// 
    			// btnPWM15
    			// 
    			btnPWM15.Location = new System.Drawing.Point(462, 430);
    			btnPWM15.Name = "btnPWM15";
    			btnPWM15.Size = new System.Drawing.Size(110, 22);
    			btnPWM15.TabIndex = 732;
    			btnPWM15.Tag = "15";
    			btnPWM15.Text = "Apply PWM";
    			btnPWM15.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM14
    			// 
    			btnPWM14.Location = new System.Drawing.Point(463, 402);
    			btnPWM14.Name = "btnPWM14";
    			btnPWM14.Size = new System.Drawing.Size(110, 22);
    			btnPWM14.TabIndex = 731;
    			btnPWM14.Tag = "14";
    			btnPWM14.Text = "Apply PWM";
    			btnPWM14.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM13
    			// 
    			btnPWM13.Location = new System.Drawing.Point(463, 375);
    			btnPWM13.Name = "btnPWM13";
    			btnPWM13.Size = new System.Drawing.Size(110, 22);
    			btnPWM13.TabIndex = 730;
    			btnPWM13.Tag = "13";
    			btnPWM13.Text = "Apply PWM";
    			btnPWM13.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM12
    			// 
    			btnPWM12.Location = new System.Drawing.Point(463, 347);
    			btnPWM12.Name = "btnPWM12";
    			btnPWM12.Size = new System.Drawing.Size(110, 22);
    			btnPWM12.TabIndex = 729;
    			btnPWM12.Tag = "12";
    			btnPWM12.Text = "Apply PWM";
    			btnPWM12.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM11
    			// 
    			btnPWM11.Location = new System.Drawing.Point(463, 320);
    			btnPWM11.Name = "btnPWM11";
    			btnPWM11.Size = new System.Drawing.Size(110, 22);
    			btnPWM11.TabIndex = 728;
    			btnPWM11.Tag = "11";
    			btnPWM11.Text = "Apply PWM";
    			btnPWM11.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM10
    			// 
    			btnPWM10.Location = new System.Drawing.Point(463, 293);
    			btnPWM10.Name = "btnPWM10";
    			btnPWM10.Size = new System.Drawing.Size(110, 22);
    			btnPWM10.TabIndex = 727;
    			btnPWM10.Tag = "10";
    			btnPWM10.Text = "Apply PWM";
    			btnPWM10.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM9
    			// 
    			btnPWM9.Location = new System.Drawing.Point(463, 265);
    			btnPWM9.Name = "btnPWM9";
    			btnPWM9.Size = new System.Drawing.Size(110, 22);
    			btnPWM9.TabIndex = 726;
    			btnPWM9.Tag = "9";
    			btnPWM9.Text = "Apply PWM";
    			btnPWM9.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM8
    			// 
    			btnPWM8.Location = new System.Drawing.Point(463, 239);
    			btnPWM8.Name = "btnPWM8";
    			btnPWM8.Size = new System.Drawing.Size(110, 22);
    			btnPWM8.TabIndex = 725;
    			btnPWM8.Tag = "8";
    			btnPWM8.Text = "Apply PWM";
    			btnPWM8.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// ckEnPWM15
    			// 
    			ckEnPWM15.Location = new System.Drawing.Point(590, 430);
    			ckEnPWM15.Name = "ckEnPWM15";
    			ckEnPWM15.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM15.TabIndex = 724;
    			ckEnPWM15.Tag = "15";
    			ckEnPWM15.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM14
    			// 
    			ckEnPWM14.Location = new System.Drawing.Point(590, 402);
    			ckEnPWM14.Name = "ckEnPWM14";
    			ckEnPWM14.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM14.TabIndex = 723;
    			ckEnPWM14.Tag = "14";
    			ckEnPWM14.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM13
    			// 
    			ckEnPWM13.Location = new System.Drawing.Point(590, 375);
    			ckEnPWM13.Name = "ckEnPWM13";
    			ckEnPWM13.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM13.TabIndex = 722;
    			ckEnPWM13.Tag = "13";
    			ckEnPWM13.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM12
    			// 
    			ckEnPWM12.Location = new System.Drawing.Point(590, 347);
    			ckEnPWM12.Name = "ckEnPWM12";
    			ckEnPWM12.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM12.TabIndex = 721;
    			ckEnPWM12.Tag = "12";
    			ckEnPWM12.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM11
    			// 
    			ckEnPWM11.Location = new System.Drawing.Point(590, 320);
    			ckEnPWM11.Name = "ckEnPWM11";
    			ckEnPWM11.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM11.TabIndex = 720;
    			ckEnPWM11.Tag = "11";
    			ckEnPWM11.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM10
    			// 
    			ckEnPWM10.Location = new System.Drawing.Point(590, 293);
    			ckEnPWM10.Name = "ckEnPWM10";
    			ckEnPWM10.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM10.TabIndex = 719;
    			ckEnPWM10.Tag = "10";
    			ckEnPWM10.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM9
    			// 
    			ckEnPWM9.Location = new System.Drawing.Point(590, 265);
    			ckEnPWM9.Name = "ckEnPWM9";
    			ckEnPWM9.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM9.TabIndex = 718;
    			ckEnPWM9.Tag = "9";
    			ckEnPWM9.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM8
    			// 
    			ckEnPWM8.Location = new System.Drawing.Point(590, 239);
    			ckEnPWM8.Name = "ckEnPWM8";
    			ckEnPWM8.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM8.TabIndex = 717;
    			ckEnPWM8.Tag = "8";
    			ckEnPWM8.Click += new System.EventHandler(EnablePWM);
    			// 
    			// txtCnt15
    			// 
    			txtCnt15.Location = new System.Drawing.Point(258, 432);
    			txtCnt15.Name = "txtCnt15";
    			txtCnt15.Size = new System.Drawing.Size(56, 23);
    			txtCnt15.TabIndex = 716;
    			txtCnt15.Tag = "7";
    			txtCnt15.Text = "10000";
    			// 
    			// txtCnt14
    			// 
    			txtCnt14.Location = new System.Drawing.Point(258, 404);
    			txtCnt14.Name = "txtCnt14";
    			txtCnt14.Size = new System.Drawing.Size(56, 23);
    			txtCnt14.TabIndex = 715;
    			txtCnt14.Tag = "6";
    			txtCnt14.Text = "10000";
    			// 
    			// txtCnt13
    			// 
    			txtCnt13.Location = new System.Drawing.Point(258, 377);
    			txtCnt13.Name = "txtCnt13";
    			txtCnt13.Size = new System.Drawing.Size(56, 23);
    			txtCnt13.TabIndex = 714;
    			txtCnt13.Tag = "5";
    			txtCnt13.Text = "10000";
    			// 
    			// txtCnt12
    			// 
    			txtCnt12.Location = new System.Drawing.Point(258, 349);
    			txtCnt12.Name = "txtCnt12";
    			txtCnt12.Size = new System.Drawing.Size(56, 23);
    			txtCnt12.TabIndex = 713;
    			txtCnt12.Tag = "4";
    			txtCnt12.Text = "10000";
    			// 
    			// txtCnt11
    			// 
    			txtCnt11.Location = new System.Drawing.Point(258, 322);
    			txtCnt11.Name = "txtCnt11";
    			txtCnt11.Size = new System.Drawing.Size(56, 23);
    			txtCnt11.TabIndex = 712;
    			txtCnt11.Tag = "3";
    			txtCnt11.Text = "10000";
    			// 
    			// txtCnt10
    			// 
    			txtCnt10.Location = new System.Drawing.Point(258, 295);
    			txtCnt10.Name = "txtCnt10";
    			txtCnt10.Size = new System.Drawing.Size(56, 23);
    			txtCnt10.TabIndex = 711;
    			txtCnt10.Tag = "2";
    			txtCnt10.Text = "10000";
    			// 
    			// txtCnt9
    			// 
    			txtCnt9.Location = new System.Drawing.Point(258, 267);
    			txtCnt9.Name = "txtCnt9";
    			txtCnt9.Size = new System.Drawing.Size(56, 23);
    			txtCnt9.TabIndex = 710;
    			txtCnt9.Tag = "1";
    			txtCnt9.Text = "10000";
    			// 
    			// txtCnt8
    			// 
    			txtCnt8.Location = new System.Drawing.Point(258, 241);
    			txtCnt8.Name = "txtCnt8";
    			txtCnt8.Size = new System.Drawing.Size(56, 23);
    			txtCnt8.TabIndex = 709;
    			txtCnt8.Tag = "0";
    			txtCnt8.Text = "10000";
    			// 
    			// ckSync15
    			// 
    			ckSync15.Location = new System.Drawing.Point(338, 431);
    			ckSync15.Name = "ckSync15";
    			ckSync15.Size = new System.Drawing.Size(24, 22);
    			ckSync15.TabIndex = 708;
    			ckSync15.Tag = "15";
    			// 
    			// ckSync14
    			// 
    			ckSync14.Location = new System.Drawing.Point(338, 403);
    			ckSync14.Name = "ckSync14";
    			ckSync14.Size = new System.Drawing.Size(24, 22);
    			ckSync14.TabIndex = 707;
    			ckSync14.Tag = "14";
    			// 
    			// ckSync13
    			// 
    			ckSync13.Location = new System.Drawing.Point(338, 376);
    			ckSync13.Name = "ckSync13";
    			ckSync13.Size = new System.Drawing.Size(24, 22);
    			ckSync13.TabIndex = 706;
    			ckSync13.Tag = "13";
    			// 
    			// ckSync12
    			// 
    			ckSync12.Location = new System.Drawing.Point(338, 348);
    			ckSync12.Name = "ckSync12";
    			ckSync12.Size = new System.Drawing.Size(24, 22);
    			ckSync12.TabIndex = 705;
    			ckSync12.Tag = "12";
    			// 
    			// ckSync11
    			// 
    			ckSync11.Location = new System.Drawing.Point(338, 321);
    			ckSync11.Name = "ckSync11";
    			ckSync11.Size = new System.Drawing.Size(24, 22);
    			ckSync11.TabIndex = 704;
    			ckSync11.Tag = "11";
    			// 
    			// ckSync10
    			// 
    			ckSync10.Location = new System.Drawing.Point(338, 294);
    			ckSync10.Name = "ckSync10";
    			ckSync10.Size = new System.Drawing.Size(24, 22);
    			ckSync10.TabIndex = 703;
    			ckSync10.Tag = "10";
    			// 
    			// ckSync9
    			// 
    			ckSync9.Location = new System.Drawing.Point(338, 266);
    			ckSync9.Name = "ckSync9";
    			ckSync9.Size = new System.Drawing.Size(24, 22);
    			ckSync9.TabIndex = 702;
    			ckSync9.Tag = "9";
    			// 
    			// ckSync8
    			// 
    			ckSync8.Location = new System.Drawing.Point(338, 240);
    			ckSync8.Name = "ckSync8";
    			ckSync8.Size = new System.Drawing.Size(24, 22);
    			ckSync8.TabIndex = 701;
    			ckSync8.Tag = "8";
    			// 
    			// cboMode15
    			// 
    			cboMode15.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode15.Location = new System.Drawing.Point(164, 430);
    			cboMode15.Name = "cboMode15";
    			cboMode15.Size = new System.Drawing.Size(80, 23);
    			cboMode15.TabIndex = 700;
    			cboMode15.Tag = "7";
    			// 
    			// cboMode14
    			// 
    			cboMode14.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode14.Location = new System.Drawing.Point(164, 402);
    			cboMode14.Name = "cboMode14";
    			cboMode14.Size = new System.Drawing.Size(80, 23);
    			cboMode14.TabIndex = 699;
    			cboMode14.Tag = "6";
    			// 
    			// cboMode13
    			// 
    			cboMode13.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode13.Location = new System.Drawing.Point(164, 374);
    			cboMode13.Name = "cboMode13";
    			cboMode13.Size = new System.Drawing.Size(80, 23);
    			cboMode13.TabIndex = 698;
    			cboMode13.Tag = "5";
    			// 
    			// cboMode12
    			// 
    			cboMode12.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode12.Location = new System.Drawing.Point(164, 347);
    			cboMode12.Name = "cboMode12";
    			cboMode12.Size = new System.Drawing.Size(80, 23);
    			cboMode12.TabIndex = 697;
    			cboMode12.Tag = "4";
    			// 
    			// cboMode11
    			// 
    			cboMode11.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode11.Location = new System.Drawing.Point(164, 319);
    			cboMode11.Name = "cboMode11";
    			cboMode11.Size = new System.Drawing.Size(80, 23);
    			cboMode11.TabIndex = 696;
    			cboMode11.Tag = "3";
    			// 
    			// cboMode10
    			// 
    			cboMode10.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode10.Location = new System.Drawing.Point(164, 291);
    			cboMode10.Name = "cboMode10";
    			cboMode10.Size = new System.Drawing.Size(80, 23);
    			cboMode10.TabIndex = 695;
    			cboMode10.Tag = "2";
    			// 
    			// cboMode9
    			// 
    			cboMode9.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode9.Location = new System.Drawing.Point(164, 265);
    			cboMode9.Name = "cboMode9";
    			cboMode9.Size = new System.Drawing.Size(80, 23);
    			cboMode9.TabIndex = 694;
    			cboMode9.Tag = "1";
    			// 
    			// txtDuty15
    			// 
    			txtDuty15.Location = new System.Drawing.Point(123, 430);
    			txtDuty15.Name = "txtDuty15";
    			txtDuty15.Size = new System.Drawing.Size(39, 23);
    			txtDuty15.TabIndex = 693;
    			txtDuty15.Tag = "7";
    			txtDuty15.Text = "50";
    			// 
    			// txtDuty14
    			// 
    			txtDuty14.Location = new System.Drawing.Point(123, 402);
    			txtDuty14.Name = "txtDuty14";
    			txtDuty14.Size = new System.Drawing.Size(39, 23);
    			txtDuty14.TabIndex = 692;
    			txtDuty14.Tag = "6";
    			txtDuty14.Text = "50";
    			// 
    			// txtDuty13
    			// 
    			txtDuty13.Location = new System.Drawing.Point(123, 375);
    			txtDuty13.Name = "txtDuty13";
    			txtDuty13.Size = new System.Drawing.Size(39, 23);
    			txtDuty13.TabIndex = 691;
    			txtDuty13.Tag = "5";
    			txtDuty13.Text = "50";
    			// 
    			// txtDuty12
    			// 
    			txtDuty12.Location = new System.Drawing.Point(123, 347);
    			txtDuty12.Name = "txtDuty12";
    			txtDuty12.Size = new System.Drawing.Size(39, 23);
    			txtDuty12.TabIndex = 690;
    			txtDuty12.Tag = "4";
    			txtDuty12.Text = "50";
    			// 
    			// txtDuty11
    			// 
    			txtDuty11.Location = new System.Drawing.Point(123, 320);
    			txtDuty11.Name = "txtDuty11";
    			txtDuty11.Size = new System.Drawing.Size(39, 23);
    			txtDuty11.TabIndex = 689;
    			txtDuty11.Tag = "3";
    			txtDuty11.Text = "50";
    			// 
    			// txtDuty10
    			// 
    			txtDuty10.Location = new System.Drawing.Point(123, 293);
    			txtDuty10.Name = "txtDuty10";
    			txtDuty10.Size = new System.Drawing.Size(39, 23);
    			txtDuty10.TabIndex = 688;
    			txtDuty10.Tag = "2";
    			txtDuty10.Text = "50";
    			// 
    			// txtDuty9
    			// 
    			txtDuty9.Location = new System.Drawing.Point(123, 265);
    			txtDuty9.Name = "txtDuty9";
    			txtDuty9.Size = new System.Drawing.Size(39, 23);
    			txtDuty9.TabIndex = 687;
    			txtDuty9.Tag = "1";
    			txtDuty9.Text = "50";
    			// 
    			// txtDuty8
    			// 
    			txtDuty8.Location = new System.Drawing.Point(123, 239);
    			txtDuty8.Name = "txtDuty8";
    			txtDuty8.Size = new System.Drawing.Size(39, 23);
    			txtDuty8.TabIndex = 686;
    			txtDuty8.Tag = "0";
    			txtDuty8.Text = "50";
    			// 
    			// cboMode8
    			// 
    			cboMode8.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode8.Location = new System.Drawing.Point(164, 239);
    			cboMode8.Name = "cboMode8";
    			cboMode8.Size = new System.Drawing.Size(80, 23);
    			cboMode8.TabIndex = 685;
    			cboMode8.Tag = "0";
    			// 
    			// txtHz15
    			// 
    			txtHz15.Location = new System.Drawing.Point(54, 430);
    			txtHz15.Name = "txtHz15";
    			txtHz15.Size = new System.Drawing.Size(55, 23);
    			txtHz15.TabIndex = 684;
    			txtHz15.Tag = "7";
    			txtHz15.Text = "1000";
    			// 
    			// label1
    			// 
    			label1.Location = new System.Drawing.Point(10, 430);
    			label1.Name = "label1";
    			label1.Size = new System.Drawing.Size(42, 18);
    			label1.Text = "CH:15";
    			// 
    			// txtHz14
    			// 
    			txtHz14.Location = new System.Drawing.Point(54, 402);
    			txtHz14.Name = "txtHz14";
    			txtHz14.Size = new System.Drawing.Size(55, 23);
    			txtHz14.TabIndex = 683;
    			txtHz14.Tag = "6";
    			txtHz14.Text = "1000";
    			// 
    			// label2
    			// 
    			label2.Location = new System.Drawing.Point(10, 402);
    			label2.Name = "label2";
    			label2.Size = new System.Drawing.Size(42, 20);
    			label2.Text = "CH:14";
    			// 
    			// txtHz13
    			// 
    			txtHz13.Location = new System.Drawing.Point(54, 375);
    			txtHz13.Name = "txtHz13";
    			txtHz13.Size = new System.Drawing.Size(55, 23);
    			txtHz13.TabIndex = 682;
    			txtHz13.Tag = "5";
    			txtHz13.Text = "1000";
    			// 
    			// label4
    			// 
    			label4.Location = new System.Drawing.Point(10, 375);
    			label4.Name = "label4";
    			label4.Size = new System.Drawing.Size(42, 20);
    			label4.Text = "CH:13";
    			// 
    			// txtHz12
    			// 
    			txtHz12.Location = new System.Drawing.Point(54, 347);
    			txtHz12.Name = "txtHz12";
    			txtHz12.Size = new System.Drawing.Size(55, 23);
    			txtHz12.TabIndex = 681;
    			txtHz12.Tag = "4";
    			txtHz12.Text = "1000";
    			// 
    			// label9
    			// 
    			label9.Location = new System.Drawing.Point(10, 347);
    			label9.Name = "label9";
    			label9.Size = new System.Drawing.Size(42, 20);
    			label9.Text = "CH:12";
    			// 
    			// txtHz11
    			// 
    			txtHz11.Location = new System.Drawing.Point(54, 320);
    			txtHz11.Name = "txtHz11";
    			txtHz11.Size = new System.Drawing.Size(55, 23);
    			txtHz11.TabIndex = 680;
    			txtHz11.Tag = "3";
    			txtHz11.Text = "1000";
    			// 
    			// label10
    			// 
    			label10.Location = new System.Drawing.Point(10, 320);
    			label10.Name = "label10";
    			label10.Size = new System.Drawing.Size(42, 20);
    			label10.Text = "CH:11";
    			// 
    			// txtHz10
    			// 
    			txtHz10.Location = new System.Drawing.Point(54, 293);
    			txtHz10.Name = "txtHz10";
    			txtHz10.Size = new System.Drawing.Size(55, 23);
    			txtHz10.TabIndex = 679;
    			txtHz10.Tag = "2";
    			txtHz10.Text = "1000";
    			// 
    			// label11
    			// 
    			label11.Location = new System.Drawing.Point(10, 293);
    			label11.Name = "label11";
    			label11.Size = new System.Drawing.Size(42, 20);
    			label11.Text = "CH:10";
    			// 
    			// txtHz9
    			// 
    			txtHz9.Location = new System.Drawing.Point(54, 265);
    			txtHz9.Name = "txtHz9";
    			txtHz9.Size = new System.Drawing.Size(55, 23);
    			txtHz9.TabIndex = 678;
    			txtHz9.Tag = "1";
    			txtHz9.Text = "1000";
    			// 
    			// label12
    			// 
    			label12.Location = new System.Drawing.Point(10, 265);
    			label12.Name = "label12";
    			label12.Size = new System.Drawing.Size(42, 20);
    			label12.Text = "CH:09";
    			// 
    			// txtHz8
    			// 
    			txtHz8.Location = new System.Drawing.Point(54, 239);
    			txtHz8.Name = "txtHz8";
    			txtHz8.Size = new System.Drawing.Size(55, 23);
    			txtHz8.TabIndex = 677;
    			txtHz8.Tag = "0";
    			txtHz8.Text = "1000";
    			// 
    			// label13
    			// 
    			label13.Location = new System.Drawing.Point(10, 239);
    			label13.Name = "label13";
    			label13.Size = new System.Drawing.Size(42, 20);
    			label13.Text = "CH:08";
    			// 
    			// btnSavePWM
    			// 
    			btnSavePWM.Location = new System.Drawing.Point(365, 511);
    			btnSavePWM.Name = "btnSavePWM";
    			btnSavePWM.Size = new System.Drawing.Size(207, 28);
    			btnSavePWM.TabIndex = 653;
    			btnSavePWM.Tag = "0";
    			btnSavePWM.Text = "Save All PWM Configurations";
    			btnSavePWM.Click += new System.EventHandler(btnSavePWM_Click);
    			// 
    			// btnStopSyncPWM
    			// 
    			btnStopSyncPWM.Location = new System.Drawing.Point(179, 511);
    			btnStopSyncPWM.Name = "btnStopSyncPWM";
    			btnStopSyncPWM.Size = new System.Drawing.Size(160, 28);
    			btnStopSyncPWM.TabIndex = 652;
    			btnStopSyncPWM.Tag = "0";
    			btnStopSyncPWM.Text = "Stop Synchronized PWM";
    			btnStopSyncPWM.Click += new System.EventHandler(btnStopSyncPWM_Click);
    			// 
    			// pwm15
    			// 
    			pwm15.BackColor = System.Drawing.Color.Silver;
    			pwm15.Location = new System.Drawing.Point(659, 432);
    			pwm15.Name = "pwm15";
    			pwm15.Size = new System.Drawing.Size(33, 15);
    			pwm15.Tag = "15";
    			pwm15.Text = "OFF";
    			// 
    			// btnStartSyncPWM
    			// 
    			btnStartSyncPWM.Location = new System.Drawing.Point(7, 510);
    			btnStartSyncPWM.Name = "btnStartSyncPWM";
    			btnStartSyncPWM.Size = new System.Drawing.Size(166, 28);
    			btnStartSyncPWM.TabIndex = 651;
    			btnStartSyncPWM.Tag = "0";
    			btnStartSyncPWM.Text = "Start Synchronized PWM";
    			btnStartSyncPWM.Click += new System.EventHandler(btnStartSyncPWM_Click);
    			// 
    			// btnPWM7
    			// 
    			btnPWM7.Location = new System.Drawing.Point(462, 213);
    			btnPWM7.Name = "btnPWM7";
    			btnPWM7.Size = new System.Drawing.Size(110, 22);
    			btnPWM7.TabIndex = 635;
    			btnPWM7.Tag = "7";
    			btnPWM7.Text = "Apply PWM";
    			btnPWM7.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// pwm9
    			// 
    			pwm9.Location = new System.Drawing.Point(659, 268);
    			pwm9.Name = "pwm9";
    			pwm9.Size = new System.Drawing.Size(33, 15);
    			pwm9.Tag = "9";
    			pwm9.Text = "OFF";
    			// 
    			// pwm14
    			// 
    			pwm14.Location = new System.Drawing.Point(659, 405);
    			pwm14.Name = "pwm14";
    			pwm14.Size = new System.Drawing.Size(33, 15);
    			pwm14.Tag = "14";
    			pwm14.Text = "OFF";
    			// 
    			// btnPWM6
    			// 
    			btnPWM6.Location = new System.Drawing.Point(463, 185);
    			btnPWM6.Name = "btnPWM6";
    			btnPWM6.Size = new System.Drawing.Size(110, 22);
    			btnPWM6.TabIndex = 634;
    			btnPWM6.Tag = "6";
    			btnPWM6.Text = "Apply PWM";
    			btnPWM6.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM5
    			// 
    			btnPWM5.Location = new System.Drawing.Point(463, 158);
    			btnPWM5.Name = "btnPWM5";
    			btnPWM5.Size = new System.Drawing.Size(110, 22);
    			btnPWM5.TabIndex = 633;
    			btnPWM5.Tag = "5";
    			btnPWM5.Text = "Apply PWM";
    			btnPWM5.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM4
    			// 
    			btnPWM4.Location = new System.Drawing.Point(463, 130);
    			btnPWM4.Name = "btnPWM4";
    			btnPWM4.Size = new System.Drawing.Size(110, 22);
    			btnPWM4.TabIndex = 632;
    			btnPWM4.Tag = "4";
    			btnPWM4.Text = "Apply PWM";
    			btnPWM4.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// pwm13
    			// 
    			pwm13.Location = new System.Drawing.Point(659, 378);
    			pwm13.Name = "pwm13";
    			pwm13.Size = new System.Drawing.Size(33, 15);
    			pwm13.Tag = "13";
    			pwm13.Text = "OFF";
    			// 
    			// btnPWM3
    			// 
    			btnPWM3.Location = new System.Drawing.Point(463, 103);
    			btnPWM3.Name = "btnPWM3";
    			btnPWM3.Size = new System.Drawing.Size(110, 22);
    			btnPWM3.TabIndex = 631;
    			btnPWM3.Tag = "3";
    			btnPWM3.Text = "Apply PWM";
    			btnPWM3.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// pwm7
    			// 
    			pwm7.Location = new System.Drawing.Point(659, 219);
    			pwm7.Name = "pwm7";
    			pwm7.Size = new System.Drawing.Size(33, 15);
    			pwm7.Tag = "7";
    			pwm7.Text = "OFF";
    			// 
    			// btnPWM2
    			// 
    			btnPWM2.Location = new System.Drawing.Point(463, 76);
    			btnPWM2.Name = "btnPWM2";
    			btnPWM2.Size = new System.Drawing.Size(110, 22);
    			btnPWM2.TabIndex = 630;
    			btnPWM2.Tag = "2";
    			btnPWM2.Text = "Apply PWM";
    			btnPWM2.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// pwm12
    			// 
    			pwm12.Location = new System.Drawing.Point(659, 350);
    			pwm12.Name = "pwm12";
    			pwm12.Size = new System.Drawing.Size(33, 15);
    			pwm12.Tag = "12";
    			pwm12.Text = "OFF";
    			// 
    			// btnPWM1
    			// 
    			btnPWM1.Location = new System.Drawing.Point(463, 48);
    			btnPWM1.Name = "btnPWM1";
    			btnPWM1.Size = new System.Drawing.Size(110, 22);
    			btnPWM1.TabIndex = 629;
    			btnPWM1.Tag = "1";
    			btnPWM1.Text = "Apply PWM";
    			btnPWM1.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// btnPWM0
    			// 
    			btnPWM0.Location = new System.Drawing.Point(463, 22);
    			btnPWM0.Name = "btnPWM0";
    			btnPWM0.Size = new System.Drawing.Size(110, 22);
    			btnPWM0.TabIndex = 628;
    			btnPWM0.Tag = "0";
    			btnPWM0.Text = "Apply PWM";
    			btnPWM0.Click += new System.EventHandler(ConfigPWMSettings);
    			// 
    			// pwm11
    			// 
    			pwm11.Location = new System.Drawing.Point(659, 323);
    			pwm11.Name = "pwm11";
    			pwm11.Size = new System.Drawing.Size(33, 15);
    			pwm11.Tag = "11";
    			pwm11.Text = "OFF";
    			// 
    			// ckEnPWM7
    			// 
    			ckEnPWM7.Location = new System.Drawing.Point(590, 216);
    			ckEnPWM7.Name = "ckEnPWM7";
    			ckEnPWM7.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM7.TabIndex = 627;
    			ckEnPWM7.Tag = "7";
    			ckEnPWM7.Click += new System.EventHandler(EnablePWM);
    			// 
    			// pwm10
    			// 
    			pwm10.Location = new System.Drawing.Point(659, 296);
    			pwm10.Name = "pwm10";
    			pwm10.Size = new System.Drawing.Size(33, 15);
    			pwm10.Tag = "10";
    			pwm10.Text = "OFF";
    			// 
    			// pwm1
    			// 
    			pwm1.Location = new System.Drawing.Point(659, 55);
    			pwm1.Name = "pwm1";
    			pwm1.Size = new System.Drawing.Size(33, 15);
    			pwm1.Tag = "1";
    			pwm1.Text = "OFF";
    			// 
    			// ckEnPWM6
    			// 
    			ckEnPWM6.Location = new System.Drawing.Point(590, 189);
    			ckEnPWM6.Name = "ckEnPWM6";
    			ckEnPWM6.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM6.TabIndex = 626;
    			ckEnPWM6.Tag = "6";
    			ckEnPWM6.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM5
    			// 
    			ckEnPWM5.Location = new System.Drawing.Point(590, 162);
    			ckEnPWM5.Name = "ckEnPWM5";
    			ckEnPWM5.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM5.TabIndex = 625;
    			ckEnPWM5.Tag = "5";
    			ckEnPWM5.Click += new System.EventHandler(EnablePWM);
    			// 
    			// pwm8
    			// 
    			pwm8.Location = new System.Drawing.Point(659, 242);
    			pwm8.Name = "pwm8";
    			pwm8.Size = new System.Drawing.Size(33, 15);
    			pwm8.Tag = "8";
    			pwm8.Text = "OFF";
    			// 
    			// pwm6
    			// 
    			pwm6.Location = new System.Drawing.Point(659, 192);
    			pwm6.Name = "pwm6";
    			pwm6.Size = new System.Drawing.Size(33, 15);
    			pwm6.Tag = "6";
    			pwm6.Text = "OFF";
    			// 
    			// ckEnPWM4
    			// 
    			ckEnPWM4.Location = new System.Drawing.Point(590, 134);
    			ckEnPWM4.Name = "ckEnPWM4";
    			ckEnPWM4.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM4.TabIndex = 624;
    			ckEnPWM4.Tag = "4";
    			ckEnPWM4.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM3
    			// 
    			ckEnPWM3.Location = new System.Drawing.Point(590, 107);
    			ckEnPWM3.Name = "ckEnPWM3";
    			ckEnPWM3.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM3.TabIndex = 623;
    			ckEnPWM3.Tag = "3";
    			ckEnPWM3.Click += new System.EventHandler(EnablePWM);
    			// 
    			// ckEnPWM2
    			// 
    			ckEnPWM2.Location = new System.Drawing.Point(590, 77);
    			ckEnPWM2.Name = "ckEnPWM2";
    			ckEnPWM2.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM2.TabIndex = 622;
    			ckEnPWM2.Tag = "2";
    			ckEnPWM2.Click += new System.EventHandler(EnablePWM);
    			// 
    			// pwm5
    			// 
    			pwm5.Location = new System.Drawing.Point(659, 165);
    			pwm5.Name = "pwm5";
    			pwm5.Size = new System.Drawing.Size(33, 15);
    			pwm5.Tag = "5";
    			pwm5.Text = "OFF";
    			// 
    			// ckEnPWM1
    			// 
    			ckEnPWM1.Location = new System.Drawing.Point(590, 52);
    			ckEnPWM1.Name = "ckEnPWM1";
    			ckEnPWM1.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM1.TabIndex = 621;
    			ckEnPWM1.Tag = "1";
    			ckEnPWM1.Click += new System.EventHandler(EnablePWM);
    			// 
    			// pwm4
    			// 
    			pwm4.Location = new System.Drawing.Point(659, 137);
    			pwm4.Name = "pwm4";
    			pwm4.Size = new System.Drawing.Size(33, 15);
    			pwm4.Tag = "4";
    			pwm4.Text = "OFF";
    			// 
    			// ckEnPWM0
    			// 
    			ckEnPWM0.Location = new System.Drawing.Point(590, 26);
    			ckEnPWM0.Name = "ckEnPWM0";
    			ckEnPWM0.Size = new System.Drawing.Size(24, 22);
    			ckEnPWM0.TabIndex = 620;
    			ckEnPWM0.Tag = "0";
    			ckEnPWM0.Click += new System.EventHandler(EnablePWM);
    			// 
    			// txtCnt7
    			// 
    			txtCnt7.Location = new System.Drawing.Point(258, 215);
    			txtCnt7.Name = "txtCnt7";
    			txtCnt7.Size = new System.Drawing.Size(56, 23);
    			txtCnt7.TabIndex = 588;
    			txtCnt7.Tag = "7";
    			txtCnt7.Text = "10000";
    			// 
    			// pwm3
    			// 
    			pwm3.Location = new System.Drawing.Point(659, 110);
    			pwm3.Name = "pwm3";
    			pwm3.Size = new System.Drawing.Size(33, 15);
    			pwm3.Tag = "3";
    			pwm3.Text = "OFF";
    			// 
    			// txtCnt6
    			// 
    			txtCnt6.Location = new System.Drawing.Point(258, 187);
    			txtCnt6.Name = "txtCnt6";
    			txtCnt6.Size = new System.Drawing.Size(56, 23);
    			txtCnt6.TabIndex = 587;
    			txtCnt6.Tag = "6";
    			txtCnt6.Text = "10000";
    			// 
    			// pwm2
    			// 
    			pwm2.Location = new System.Drawing.Point(659, 80);
    			pwm2.Name = "pwm2";
    			pwm2.Size = new System.Drawing.Size(33, 15);
    			pwm2.Tag = "2";
    			pwm2.Text = "OFF";
    			// 
    			// txtCnt5
    			// 
    			txtCnt5.Location = new System.Drawing.Point(258, 160);
    			txtCnt5.Name = "txtCnt5";
    			txtCnt5.Size = new System.Drawing.Size(56, 23);
    			txtCnt5.TabIndex = 586;
    			txtCnt5.Tag = "5";
    			txtCnt5.Text = "10000";
    			// 
    			// txtCnt4
    			// 
    			txtCnt4.Location = new System.Drawing.Point(258, 132);
    			txtCnt4.Name = "txtCnt4";
    			txtCnt4.Size = new System.Drawing.Size(56, 23);
    			txtCnt4.TabIndex = 585;
    			txtCnt4.Tag = "4";
    			txtCnt4.Text = "10000";
    			// 
    			// txtCnt3
    			// 
    			txtCnt3.Location = new System.Drawing.Point(258, 105);
    			txtCnt3.Name = "txtCnt3";
    			txtCnt3.Size = new System.Drawing.Size(56, 23);
    			txtCnt3.TabIndex = 584;
    			txtCnt3.Tag = "3";
    			txtCnt3.Text = "10000";
    			// 
    			// pwm0
    			// 
    			pwm0.Location = new System.Drawing.Point(659, 29);
    			pwm0.Name = "pwm0";
    			pwm0.Size = new System.Drawing.Size(33, 15);
    			pwm0.Tag = "0";
    			pwm0.Text = "OFF";
    			// 
    			// label20
    			// 
    			label20.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label20.Location = new System.Drawing.Point(649, 7);
    			label20.Name = "label20";
    			label20.Size = new System.Drawing.Size(80, 18);
    			label20.Text = "PWM Status";
    			// 
    			// txtCnt2
    			// 
    			txtCnt2.Location = new System.Drawing.Point(258, 78);
    			txtCnt2.Name = "txtCnt2";
    			txtCnt2.Size = new System.Drawing.Size(56, 23);
    			txtCnt2.TabIndex = 583;
    			txtCnt2.Tag = "2";
    			txtCnt2.Text = "10000";
    			// 
    			// txtCnt1
    			// 
    			txtCnt1.Location = new System.Drawing.Point(258, 50);
    			txtCnt1.Name = "txtCnt1";
    			txtCnt1.Size = new System.Drawing.Size(56, 23);
    			txtCnt1.TabIndex = 582;
    			txtCnt1.Tag = "1";
    			txtCnt1.Text = "10000";
    			// 
    			// txtCnt0
    			// 
    			txtCnt0.Location = new System.Drawing.Point(258, 24);
    			txtCnt0.Name = "txtCnt0";
    			txtCnt0.Size = new System.Drawing.Size(56, 23);
    			txtCnt0.TabIndex = 581;
    			txtCnt0.Tag = "0";
    			txtCnt0.Text = "10000";
    			// 
    			// label19
    			// 
    			label19.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label19.Location = new System.Drawing.Point(246, 5);
    			label19.Name = "label19";
    			label19.Size = new System.Drawing.Size(75, 15);
    			label19.Text = "Burst Count";
    			// 
    			// ckSync7
    			// 
    			ckSync7.Location = new System.Drawing.Point(338, 214);
    			ckSync7.Name = "ckSync7";
    			ckSync7.Size = new System.Drawing.Size(24, 22);
    			ckSync7.TabIndex = 564;
    			ckSync7.Tag = "7";
    			// 
    			// ckSync6
    			// 
    			ckSync6.Location = new System.Drawing.Point(338, 186);
    			ckSync6.Name = "ckSync6";
    			ckSync6.Size = new System.Drawing.Size(24, 22);
    			ckSync6.TabIndex = 563;
    			ckSync6.Tag = "6";
    			// 
    			// ckSync5
    			// 
    			ckSync5.Location = new System.Drawing.Point(338, 159);
    			ckSync5.Name = "ckSync5";
    			ckSync5.Size = new System.Drawing.Size(24, 22);
    			ckSync5.TabIndex = 562;
    			ckSync5.Tag = "5";
    			// 
    			// ckSync4
    			// 
    			ckSync4.Location = new System.Drawing.Point(338, 131);
    			ckSync4.Name = "ckSync4";
    			ckSync4.Size = new System.Drawing.Size(24, 22);
    			ckSync4.TabIndex = 561;
    			ckSync4.Tag = "4";
    			// 
    			// ckSync3
    			// 
    			ckSync3.Location = new System.Drawing.Point(338, 104);
    			ckSync3.Name = "ckSync3";
    			ckSync3.Size = new System.Drawing.Size(24, 22);
    			ckSync3.TabIndex = 560;
    			ckSync3.Tag = "3";
    			// 
    			// ckSync2
    			// 
    			ckSync2.Location = new System.Drawing.Point(338, 77);
    			ckSync2.Name = "ckSync2";
    			ckSync2.Size = new System.Drawing.Size(24, 22);
    			ckSync2.TabIndex = 559;
    			ckSync2.Tag = "2";
    			// 
    			// ckSync1
    			// 
    			ckSync1.Location = new System.Drawing.Point(338, 49);
    			ckSync1.Name = "ckSync1";
    			ckSync1.Size = new System.Drawing.Size(24, 22);
    			ckSync1.TabIndex = 558;
    			ckSync1.Tag = "1";
    			// 
    			// label27
    			// 
    			label27.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label27.Location = new System.Drawing.Point(320, 5);
    			label27.Name = "label27";
    			label27.Size = new System.Drawing.Size(70, 20);
    			label27.Text = "Sync. Start";
    			// 
    			// ckSync0
    			// 
    			ckSync0.Location = new System.Drawing.Point(338, 23);
    			ckSync0.Name = "ckSync0";
    			ckSync0.Size = new System.Drawing.Size(24, 22);
    			ckSync0.TabIndex = 557;
    			ckSync0.Tag = "0";
    			// 
    			// label8
    			// 
    			label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label8.Location = new System.Drawing.Point(571, 7);
    			label8.Name = "label8";
    			label8.Size = new System.Drawing.Size(67, 16);
    			label8.Text = "Start PWM";
    			// 
    			// cboMode7
    			// 
    			cboMode7.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode7.Location = new System.Drawing.Point(164, 213);
    			cboMode7.Name = "cboMode7";
    			cboMode7.Size = new System.Drawing.Size(80, 23);
    			cboMode7.TabIndex = 556;
    			cboMode7.Tag = "7";
    			// 
    			// cboMode6
    			// 
    			cboMode6.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode6.Location = new System.Drawing.Point(164, 185);
    			cboMode6.Name = "cboMode6";
    			cboMode6.Size = new System.Drawing.Size(80, 23);
    			cboMode6.TabIndex = 555;
    			cboMode6.Tag = "6";
    			// 
    			// cboMode5
    			// 
    			cboMode5.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode5.Location = new System.Drawing.Point(164, 157);
    			cboMode5.Name = "cboMode5";
    			cboMode5.Size = new System.Drawing.Size(80, 23);
    			cboMode5.TabIndex = 554;
    			cboMode5.Tag = "5";
    			// 
    			// cboMode4
    			// 
    			cboMode4.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode4.Location = new System.Drawing.Point(164, 130);
    			cboMode4.Name = "cboMode4";
    			cboMode4.Size = new System.Drawing.Size(80, 23);
    			cboMode4.TabIndex = 553;
    			cboMode4.Tag = "4";
    			// 
    			// cboMode3
    			// 
    			cboMode3.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode3.Location = new System.Drawing.Point(164, 102);
    			cboMode3.Name = "cboMode3";
    			cboMode3.Size = new System.Drawing.Size(80, 23);
    			cboMode3.TabIndex = 552;
    			cboMode3.Tag = "3";
    			// 
    			// cboMode2
    			// 
    			cboMode2.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode2.Location = new System.Drawing.Point(164, 74);
    			cboMode2.Name = "cboMode2";
    			cboMode2.Size = new System.Drawing.Size(80, 23);
    			cboMode2.TabIndex = 551;
    			cboMode2.Tag = "2";
    			// 
    			// cboMode1
    			// 
    			cboMode1.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode1.Location = new System.Drawing.Point(164, 48);
    			cboMode1.Name = "cboMode1";
    			cboMode1.Size = new System.Drawing.Size(80, 23);
    			cboMode1.TabIndex = 550;
    			cboMode1.Tag = "1";
    			// 
    			// label7
    			// 
    			label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label7.Location = new System.Drawing.Point(123, 2);
    			label7.Name = "label7";
    			label7.Size = new System.Drawing.Size(36, 16);
    			label7.Text = "Duty";
    			// 
    			// label5
    			// 
    			label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label5.Location = new System.Drawing.Point(30, 2);
    			label5.Name = "label5";
    			label5.Size = new System.Drawing.Size(90, 17);
    			label5.Text = "Frequency (Hz)";
    			// 
    			// txtDuty7
    			// 
    			txtDuty7.Location = new System.Drawing.Point(123, 213);
    			txtDuty7.Name = "txtDuty7";
    			txtDuty7.Size = new System.Drawing.Size(39, 23);
    			txtDuty7.TabIndex = 549;
    			txtDuty7.Tag = "7";
    			txtDuty7.Text = "50";
    			// 
    			// txtDuty6
    			// 
    			txtDuty6.Location = new System.Drawing.Point(123, 185);
    			txtDuty6.Name = "txtDuty6";
    			txtDuty6.Size = new System.Drawing.Size(39, 23);
    			txtDuty6.TabIndex = 548;
    			txtDuty6.Tag = "6";
    			txtDuty6.Text = "50";
    			// 
    			// txtDuty5
    			// 
    			txtDuty5.Location = new System.Drawing.Point(123, 158);
    			txtDuty5.Name = "txtDuty5";
    			txtDuty5.Size = new System.Drawing.Size(39, 23);
    			txtDuty5.TabIndex = 547;
    			txtDuty5.Tag = "5";
    			txtDuty5.Text = "50";
    			// 
    			// txtDuty4
    			// 
    			txtDuty4.Location = new System.Drawing.Point(123, 130);
    			txtDuty4.Name = "txtDuty4";
    			txtDuty4.Size = new System.Drawing.Size(39, 23);
    			txtDuty4.TabIndex = 546;
    			txtDuty4.Tag = "4";
    			txtDuty4.Text = "50";
    			// 
    			// txtDuty3
    			// 
    			txtDuty3.Location = new System.Drawing.Point(123, 103);
    			txtDuty3.Name = "txtDuty3";
    			txtDuty3.Size = new System.Drawing.Size(39, 23);
    			txtDuty3.TabIndex = 545;
    			txtDuty3.Tag = "3";
    			txtDuty3.Text = "50";
    			// 
    			// txtDuty2
    			// 
    			txtDuty2.Location = new System.Drawing.Point(123, 76);
    			txtDuty2.Name = "txtDuty2";
    			txtDuty2.Size = new System.Drawing.Size(39, 23);
    			txtDuty2.TabIndex = 544;
    			txtDuty2.Tag = "2";
    			txtDuty2.Text = "50";
    			// 
    			// txtDuty1
    			// 
    			txtDuty1.Location = new System.Drawing.Point(123, 48);
    			txtDuty1.Name = "txtDuty1";
    			txtDuty1.Size = new System.Drawing.Size(39, 23);
    			txtDuty1.TabIndex = 543;
    			txtDuty1.Tag = "1";
    			txtDuty1.Text = "50";
    			// 
    			// txtDuty0
    			// 
    			txtDuty0.Location = new System.Drawing.Point(123, 22);
    			txtDuty0.Name = "txtDuty0";
    			txtDuty0.Size = new System.Drawing.Size(39, 23);
    			txtDuty0.TabIndex = 542;
    			txtDuty0.Tag = "0";
    			txtDuty0.Text = "50";
    			// 
    			// cboMode0
    			// 
    			cboMode0.Items.AddRange(new object[] {"Burst Count", "Continuos"});
    			cboMode0.Location = new System.Drawing.Point(164, 22);
    			cboMode0.Name = "cboMode0";
    			cboMode0.Size = new System.Drawing.Size(80, 23);
    			cboMode0.TabIndex = 541;
    			cboMode0.Tag = "0";
    			// 
    			// txtHz7
    			// 
    			txtHz7.Location = new System.Drawing.Point(54, 213);
    			txtHz7.Name = "txtHz7";
    			txtHz7.Size = new System.Drawing.Size(55, 23);
    			txtHz7.TabIndex = 540;
    			txtHz7.Tag = "7";
    			txtHz7.Text = "1000";
    			// 
    			// lbPCh7
    			// 
    			lbPCh7.Location = new System.Drawing.Point(10, 213);
    			lbPCh7.Name = "lbPCh7";
    			lbPCh7.Size = new System.Drawing.Size(42, 18);
    			lbPCh7.Text = "CH:07";
    			// 
    			// txtHz6
    			// 
    			txtHz6.Location = new System.Drawing.Point(54, 185);
    			txtHz6.Name = "txtHz6";
    			txtHz6.Size = new System.Drawing.Size(55, 23);
    			txtHz6.TabIndex = 539;
    			txtHz6.Tag = "6";
    			txtHz6.Text = "1000";
    			// 
    			// lbPCh6
    			// 
    			lbPCh6.Location = new System.Drawing.Point(10, 185);
    			lbPCh6.Name = "lbPCh6";
    			lbPCh6.Size = new System.Drawing.Size(42, 20);
    			lbPCh6.Text = "CH:06";
    			// 
    			// txtHz5
    			// 
    			txtHz5.Location = new System.Drawing.Point(54, 158);
    			txtHz5.Name = "txtHz5";
    			txtHz5.Size = new System.Drawing.Size(55, 23);
    			txtHz5.TabIndex = 538;
    			txtHz5.Tag = "5";
    			txtHz5.Text = "1000";
    			// 
    			// lbPCh5
    			// 
    			lbPCh5.Location = new System.Drawing.Point(10, 158);
    			lbPCh5.Name = "lbPCh5";
    			lbPCh5.Size = new System.Drawing.Size(42, 20);
    			lbPCh5.Text = "CH:05";
    			// 
    			// txtHz4
    			// 
    			txtHz4.Location = new System.Drawing.Point(54, 130);
    			txtHz4.Name = "txtHz4";
    			txtHz4.Size = new System.Drawing.Size(55, 23);
    			txtHz4.TabIndex = 537;
    			txtHz4.Tag = "4";
    			txtHz4.Text = "1000";
    			// 
    			// lbPCh4
    			// 
    			lbPCh4.Location = new System.Drawing.Point(10, 130);
    			lbPCh4.Name = "lbPCh4";
    			lbPCh4.Size = new System.Drawing.Size(42, 20);
    			lbPCh4.Text = "CH:04";
    			// 
    			// txtHz3
    			// 
    			txtHz3.Location = new System.Drawing.Point(54, 103);
    			txtHz3.Name = "txtHz3";
    			txtHz3.Size = new System.Drawing.Size(55, 23);
    			txtHz3.TabIndex = 536;
    			txtHz3.Tag = "3";
    			txtHz3.Text = "1000";
    			// 
    			// lbPCh3
    			// 
    			lbPCh3.Location = new System.Drawing.Point(10, 103);
    			lbPCh3.Name = "lbPCh3";
    			lbPCh3.Size = new System.Drawing.Size(42, 20);
    			lbPCh3.Text = "CH:03";
    			// 
    			// txtHz2
    			// 
    			txtHz2.Location = new System.Drawing.Point(54, 76);
    			txtHz2.Name = "txtHz2";
    			txtHz2.Size = new System.Drawing.Size(55, 23);
    			txtHz2.TabIndex = 535;
    			txtHz2.Tag = "2";
    			txtHz2.Text = "1000";
    			// 
    			// lbPCh2
    			// 
    			lbPCh2.Location = new System.Drawing.Point(10, 76);
    			lbPCh2.Name = "lbPCh2";
    			lbPCh2.Size = new System.Drawing.Size(42, 20);
    			lbPCh2.Text = "CH:02";
    			// 
    			// txtHz1
    			// 
    			txtHz1.Location = new System.Drawing.Point(54, 48);
    			txtHz1.Name = "txtHz1";
    			txtHz1.Size = new System.Drawing.Size(55, 23);
    			txtHz1.TabIndex = 534;
    			txtHz1.Tag = "1";
    			txtHz1.Text = "1000";
    			// 
    			// lbPCh1
    			// 
    			lbPCh1.Location = new System.Drawing.Point(10, 48);
    			lbPCh1.Name = "lbPCh1";
    			lbPCh1.Size = new System.Drawing.Size(42, 20);
    			lbPCh1.Text = "CH:01";
    			// 
    			// txtHz0
    			// 
    			txtHz0.Location = new System.Drawing.Point(54, 22);
    			txtHz0.Name = "txtHz0";
    			txtHz0.Size = new System.Drawing.Size(55, 23);
    			txtHz0.TabIndex = 533;
    			txtHz0.Tag = "0";
    			txtHz0.Text = "1000";
    			// 
    			// label3
    			// 
    			label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
    			label3.Location = new System.Drawing.Point(165, 3);
    			label3.Name = "label3";
    			label3.Size = new System.Drawing.Size(79, 18);
    			label3.Text = "Pulse Mode";
    			// 
    			// lbPCh0
    			// 
    			lbPCh0.Location = new System.Drawing.Point(10, 22);
    			lbPCh0.Name = "lbPCh0";
    			lbPCh0.Size = new System.Drawing.Size(42, 20);
    			lbPCh0.Text = "CH:00";
    			// 
    			// tbEvent
    			// 
    			tbEvent.Location = new System.Drawing.Point(4, 25);
    			tbEvent.Name = "tbEvent";
    			tbEvent.Size = new System.Drawing.Size(762, 541);
    			tbEvent.Text = "Commands Log";
    			// 
    			// tbSummary
    			// 
    			tbSummary.Location = new System.Drawing.Point(4, 25);
    			tbSummary.Name = "tbSummary";
    			tbSummary.Size = new System.Drawing.Size(762, 541);
    			tbSummary.Text = "Summary";
    			// 
    			// tbAbout
    			// 
    			tbAbout.Controls.Add(lstAbout);
    			tbAbout.Location = new System.Drawing.Point(4, 25);
    			tbAbout.Name = "tbAbout";
    			tbAbout.Size = new System.Drawing.Size(762, 541);
    			tbAbout.Text = "About";
    			// 
    			// lstAbout
    			// 
    			lstAbout.Location = new System.Drawing.Point(0, 0);
    			lstAbout.Name = "lstAbout";
    			lstAbout.Size = new System.Drawing.Size(708, 498);
    			lstAbout.TabIndex = 1;
    			// 
    			// statusBar
    			// 
    			statusBar.Location = new System.Drawing.Point(0, 609);
    			statusBar.Name = "statusBar";
    			statusBar.Size = new System.Drawing.Size(789, 24);
    			// 
    			// btnExit
    			// 
    			btnExit.Location = new System.Drawing.Point(7, 579);
    			btnExit.Name = "btnExit";
    			btnExit.Size = new System.Drawing.Size(73, 24);
    			btnExit.TabIndex = 160;
    			btnExit.Text = "Exit";
    			btnExit.Click += new System.EventHandler(btnExit_Click);
    			// 
    			// timer1
    			// 
    			timer1.Tick += new System.EventHandler(timer1_Tick);
    			// 
    			// tmrRefresh
    			// 
    			tmrRefresh.Tick += new System.EventHandler(tmrRefresh_Tick);
    			// 
    			// PwmControlForm
    			// 
    			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    			this.AutoScroll = true;
    			this.ClientSize = new System.Drawing.Size(789, 633);
    			this.Controls.Add(tabPWM);
    			this.Controls.Add(statusBar);
    			this.Controls.Add(btnExit);
    			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
    			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    			this.MaximizeBox = false;
    			this.MinimizeBox = false;
    			this.Name = "PwmControlForm";
    			this.Text = "PwmControlForm";
    			this.Load += new System.EventHandler(PwmControlForm_Load);
    			this.Activated += new System.EventHandler(PwmControlForm_Activated);
    			this.Closing += new System.ComponentModel.CancelEventHandler(PwmControlForm_Closing);
    			this.MouseMove += new System.Windows.Forms.MouseEventHandler(PwmControlForm_MouseMove);
    			tabPWM.ResumeLayout(false);
    			tbConfiguration.ResumeLayout(false);
    			tbPWM.ResumeLayout(false);
    			tbAbout.ResumeLayout(false);
    			this.ResumeLayout(false);
    		}
	}


}
