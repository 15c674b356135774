/*
 * Hosts the thermistor module window: tabs for configuration, analog input, event log and summary,
 * plus a data-format selector and a Setting button. The constructor subscribes to EventCenter and
 * builds the child controls, Load runs UIRefresh to push the module configuration into them, and
 * the first Activated event starts monitoring with one RunMonitor pass. The shared CIO object
 * carries the flags that tie the window to the outer loop: updateFinished, quit and
 * hasFinishFirstUpdate. Closing finishes at once when no pass is running; otherwise timer1 polls
 * updateFinished and only then marks the window as ready to unload.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// The thermistor input window (plug-in class Thermistor): module configuration, the channel
	/// readings with one type code per channel, the event log and the summary, laid out as UI_RTD.
	/// </summary>
	public class UI_Thermistor : System.Windows.Forms.Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private ConfigCtrl ioConfig;
		private AICtrl ai;
		private eventLog evLog;
		private SummaryCtrl summary;
		private FormUICtrl uiCtrl;
		private bool OfflineFlag = false;
		private bool activated = false;
		private bool runFlag = false;
		private bool keyPressed = false;
		private int updateCount = 0;
		private double startLoopTime = 0;
		private TabControl tabUI = new TabControl();
		private TabPage tbConfiguration = new TabPage("Configuration");
		private TabPage tbAI = new TabPage("Analog Input");
		private TabPage tbEvent = new TabPage("Event Log");
		private TabPage tbSummary = new TabPage("Summary");
		private Label lbDataFormat = new Label();
		private ComboBox cboDataFormat = new ComboBox();
		private Button btnSetting = new Button();
		private Button btnExit = new Button();
		private StatusBar statusBar = new StatusBar();
		private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();

		public UI_Thermistor(CIO io, bool ifOffline)
		{
			gIO = io;
			OfflineFlag = ifOffline;
			uiCtrl = new FormUICtrl(gIO, this);
			// Protocol changes reach the window only when io.needShow is set.
			if (io.needShow)
				EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
			InitializeComponent();
			// Config and exception events are attached only under doModel, and Closing detaches
			// them under the same test.
			if (gIO.doModel)
			{
				EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
				EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
			}
			try
			{
				// Under Modbus the list holds 2's complement then engineering, as in UI_RTD.
				if (gIO.useProtocol < 1)
				{
					// Non-Modbus lists the first three format strings in order, so the list index
					// equals the FF format bits.
					for (int i = 0; i < 3; i++) cboDataFormat.Items.Add(Var.formatString[i]);
				}
				else
				{
					cboDataFormat.Items.Add(Var.formatString[2]);
					cboDataFormat.Items.Add(Var.formatString[0]);
				}
				ioConfig = new ConfigCtrl(gIO, OfflineFlag, gIO.hasParity, gIO.hasDelayTime, gIO.hasModbusEngineer, false);
				tbConfiguration.Controls.Add(ioConfig);
				ai = new AICtrl(gIO, OfflineFlag, true);
				tbAI.Controls.Add(ai);
				// Built after InitializeComponent, so the sizes set there for tbEvent and
				// tbSummary are the ones passed to eventLog and SummaryCtrl.
				evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
				tbEvent.Controls.Add(evLog);
				summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
				tbSummary.Controls.Add(summary);
			}
			catch (Exception e)
			{
				EventCenter.Raise(e.Message, "Init UI failed ");
			}
		}

		private void InitializeComponent()
		{
			tabUI.SetBounds(8, 8, 720, 440);
			tabUI.TabPages.AddRange(new TabPage[] { tbConfiguration, tbAI, tbEvent, tbSummary });
			tbEvent.Size = tbSummary.Size = new System.Drawing.Size(712, 411);
			lbDataFormat.SetBounds(440, 20, 100, 20);
			lbDataFormat.Text = "Data Format";
			cboDataFormat.SetBounds(440, 44, 230, 21);
			cboDataFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			btnSetting.SetBounds(540, 360, 140, 30);
			btnSetting.Text = "Setting";
			btnSetting.Click += new EventHandler(btnSetting_Click);
			tbConfiguration.Controls.AddRange(new Control[] { lbDataFormat, cboDataFormat, btnSetting });
			btnExit.SetBounds(8, 456, 100, 30);
			btnExit.Text = "Exit";
			btnExit.Click += new EventHandler(btnExit_Click);
			timer1.Interval = 100;
			timer1.Tick += new EventHandler(timer1_Tick);
			Controls.AddRange(new Control[] { tabUI, btnExit, statusBar });
			ClientSize = new System.Drawing.Size(736, 516);
			Text = "UI_Thermistor";
			Load += new EventHandler(UI_Thermistor_Load);
			Activated += new EventHandler(UI_Thermistor_Activated);
			Closing += new System.ComponentModel.CancelEventHandler(UI_Thermistor_Closing);
			MouseMove += new MouseEventHandler(UI_Thermistor_MouseMove);
		}

		private void UI_Thermistor_Load(object sender, EventArgs e)
		{
			try
			{
				// With autoConfig on a live module, the Setting button is disabled.
				if (gIO.module.autoConfig && !gIO.isOffline) btnSetting.Enabled = false;
				uiCtrl.GetUIText();
				uiCtrl.LoadUIText();
				UIRefresh();
				if (gIO.isOffline)
					Text = uiCtrl.ID + " [Offline Configuration]";
				else
					Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at FormLoad");
			}
		}

		/// <summary>One monitoring pass: the channel readings. Returns the ticks it took.</summary>
		public uint RunMonitor()
		{
			try
			{
				if (runFlag)
				{
					// oneLoopTime covers UpdateAI plus the 5 ms pause.
					startLoopTime = gIO.GetTicks();
					gIO.updateFinished = false;
					ai.UpdateAI();
					Thread.Sleep(5);
					gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
				}
				// Set true even when runFlag is off, so that Closing and timer1 can go ahead.
				gIO.updateFinished = true;
			}
			catch (Exception ex)
			{
				statusBar.Text = "RunMonitor Exception " + ex.Message;
			}
			gIO.hasFinishFirstUpdate = true;
			// Uses the last startLoopTime, so a pass with runFlag off returns the time since the
			// previous pass began.
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

		public void UIRefresh()
		{
			byte tt = 0, ff = 0;
			// tt and ff are scratch values; GetConfig updates gIO by ref, and LoadConfig then
			// reads gIO.FF.
			ioConfig.GetConfig(ref gIO, ref tt, ref ff);
			LoadConfig();
			ai.updateRefresh();
			summary.UpdateSummarize();
		}

		/// <summary>Selects the data format of FF bits 0 and 1 (the Modbus list is reversed).</summary>
		private void LoadConfig()
		{
			// Example: FF 0x06 gives format 2. Non-Modbus selects index 2; under Modbus, 2 selects
			// index 0 (formatString[2]), and only 0 selects index 1.
			int format = gIO.FF & 0x03;
			if (gIO.useProtocol < 1)
				cboDataFormat.SelectedIndex = format < cboDataFormat.Items.Count ? format : -1;
			else
				cboDataFormat.SelectedIndex = format == 0 ? 1 : 0;
		}

		private void btnSetting_Click(object sender, EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				int format = cboDataFormat.SelectedIndex;
				// Reverses the Modbus list order: index 0 becomes format 2, index 1 becomes format
				// 0.
				if (gIO.useProtocol >= 1) format = format == 0 ? 2 : 0;
				// Splits the format into FF bits 0 and 1; for example, 2 writes bit 0 = 0 and bit
				// 1 = 1.
				ioConfig.SetFFBit(0, (byte)(format & 1));
				ioConfig.SetFFBit(1, (byte)(format >> 1));
				// A nonzero result stops monitoring and closes the window; zero reloads the
				// selector from the new FF.
				if (ioConfig.UpdateModuleConfig(ref gIO, (byte)gIO.TT) != 0)
				{
					Var.waitFlag = false;
					runFlag = false;
					Close();
				}
				else
					LoadConfig();
			}
			Var.waitFlag = false;
		}

		public void SaveOffCmd()
		{
			// The offline .ini command file is written only when useProtocol is below 1.
			if (gIO.useProtocol >= 1)
				return;
			Log offFile = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
			offFile.OpenOverwrite("[SYSTEM]");
			List<string> st = new List<string>();
			st.Add("[COMMENTS]");
			foreach (string s in OffLineIO.INIComment) st.Add(s);
			// TOTAL is the count in hex, followed by one title=command line per entry; titles and
			// commands are paired by index.
			st.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
			for (int i = 0; i < gIO.offlineCmdList.Count; i++)
				st.Add(gIO.offlineTitleList[i] + "=" + gIO.offlineCmdList[i]);
			offFile.Overwrite(st);
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			if (activated) MessageBox.Show(exceptionSource, msg);
		}

		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}

		/// <summary>The configuration page's protocol box changed; the window has nothing to redo for it.</summary>
		private void OnProtocolChanged(int protocol)
		{
		}

		public void OnConfigEvent(int grade, string title, string message)
		{
			// Events arriving before the first activation are dropped.
			if (!activated) return;
			switch (grade)
			{
				case 0:
				case 4:
					// Range messages are kept out of the log but still reach the status bar.
					if (title.IndexOf("Analog Input Under Range") < 0 && title.IndexOf("Analog Input Exceed Range") < 0)
						evLog.OnMessage(title, message);
					if (grade == 0) summary.UpdateSummarize();
					statusBar.Text = title + "==>" + message;
					break;
				// Grade 2 stops monitoring and closes the window after the message.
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
				case 6:
					break;
				default:
					MessageBox.Show(message, title);
					evLog.OnMessage(title, message);
					break;
			}
		}

		public void UI_Activated()
		{
			if (WindowState != FormWindowState.Normal)
			{
				Show();
				WindowState = FormWindowState.Normal;
			}
			Activate();
			Focus();
			updateCount++;
			// gotFocus is set on the fifth call, after any mouse move, or when Var.ui_activated is
			// set; updateCount never resets, so every later call sets it too.
			if (updateCount >= 5 || keyPressed || Var.ui_activated)
			{
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		private void UI_Thermistor_Activated(object sender, EventArgs e)
		{
			// Runs once: the first activation announces the window, starts monitoring and runs one
			// pass.
			if (!activated)
			{
				EventCenter.OnActivateUIEvent(gIO);
				activated = true;
				runFlag = true;
				RunMonitor();
			}
		}

		private void UI_Thermistor_MouseMove(object sender, MouseEventArgs e)
		{
			// Any mouse move over the form counts as keyPressed for UI_Activated.
			keyPressed = true;
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			runFlag = false;
			Close();
		}

		/// <summary>Waits for a running pass to end before the window may be unloaded.</summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			// Once the running pass has ended, the window is marked ready to unload, and the timer
			// stops itself.
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				activated = false;
				canShutdown = true;
				timer1.Enabled = false;
			}
		}

		private void UI_Thermistor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag = false;
			// Cleared here; only RunMonitor sets it again.
			gIO.hasFinishFirstUpdate = false;
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				activated = false;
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
	}
}
