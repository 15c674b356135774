/*
 * Provides the configuration and monitoring window for a counter/frequency module reached through
 * a CIO object, plus the plugin wrapper the host uses to drive it. LoadConfig reads the type code
 * (TT) and format byte (FF) with i8KProtocol.Get8KConfig and mirrors them into two combo boxes;
 * btnSetting_Click writes them back with Set8KConfig and then reads them again. The i7080Ctrl and
 * i7080Alarm child controls are polled by RunMonitor, either from tmrRefresh when gIO.doModel is
 * set or from the host through DCON_8KCF.Update. Closing starts timer1, which waits for
 * gIO.updateFinished before raising canShutdown, so the host must poll CanShutDown before calling
 * Shutdown.
 */
namespace LANNOTRA
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Diagnostics;
    using System.Collections.Generic;


public class frmRemote_8KCF:Form
{
	public CIO gIO;
	public bool updateFinished = true;
	/// <summary>
	/// Tick count from gIO.GetTicks taken at the start of each RunMonitor pass; used to compute
	/// gIO.oneLoopTime.
	/// </summary>
	private double startLoopTime;
	public bool canShutdown;
	/// <summary>
	/// Becomes true on the third UI_Activated call and is reported to the host by
	/// DCON_8KCF.GetFocus.
	/// </summary>
	public bool gotFocus;
	private i7080Ctrl i7080;
	private i7080Alarm alarmConfig;
    /// <summary>
    /// Gates OnConfigEvent; set on first activation and cleared in Closing, so events arriving
    /// after close are ignored.
    /// </summary>
    private bool frmActivated ;
    /// <summary>
    /// Guards the Activated handler so RunMonitor is started only on the first activation; it also
    /// gates OnExceptionMessage.
    /// </summary>
    private bool activated;
	private bool runFlag;
	private bool OfflineFlag;
	private bool supportParity;
	private bool supportDelay;
	private bool supportModbusEngineer;
	private FormUICtrl uiCtrl;
	private eventLog evLog;
	private SummaryCtrl summary;
    public string assemName = string.Empty;// this project's assembly name
    public string assemVer = string.Empty;

	private byte useTT;
	private byte useFF;
	private int updateCount;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabPage tbCF;
    private System.Windows.Forms.TabPage tabDO;
    private System.Windows.Forms.TabControl tabCF;
    private System.Windows.Forms.TabPage tbConfiguration;
    private System.Windows.Forms.Button btnSetting;
    private System.Windows.Forms.Label lbFreqDisable;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cboGateTime;
    private System.Windows.Forms.Label lbCntMode;
    private System.Windows.Forms.ComboBox cboTypeCode;
    private System.Windows.Forms.TabPage tbEvent;
    private System.Windows.Forms.TabPage tbAbout;
    private System.Windows.Forms.ListBox lstAbout;
    private System.Windows.Forms.TabPage tbHelp;
    private System.Windows.Forms.PictureBox picFreq;
    private System.Windows.Forms.Button btnExit;
    private System.Windows.Forms.StatusBar statusBar;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.TabPage tbSummary;
    private System.Windows.Forms.Timer tmrRefresh;


	public  frmRemote_8KCF(CIO io, bool ifOffline)
	{
        Assembly a = Assembly.GetExecutingAssembly();
        AssemblyName name = a.GetName();
        assemName = name.Name;
        assemVer = name.Version.ToString();
		gIO=io;
	
		uiCtrl = new FormUICtrl(gIO, this);
		activated = false;
        frmActivated = false;
		InitializeComponent();

        // The form subscribes to EventCenter itself only when gIO.doModel is set; otherwise the
        // host forwards the events through DCON_8KCF.OnConfigEvent and OnExceptionMessage.
        if (gIO.doModel)
        {
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
        }

		try	{
			
			OfflineFlag = ifOffline;
			ConfigID();
			// The log and summary controls take the current tab page size, so they must be created
			// after InitializeComponent has sized tbEvent and tbSummary.
			evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
			tbEvent.Controls.Add(evLog);
			summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
			tbSummary.Controls.Add(summary);
		}
		catch( Exception ex  )
		{
			EventCenter.Raise(ex.Message, "Init UI failed ");
		}
	}
	
	private  void ConfigID()
	{
		try	{
            string id = gIO.module.ID;
			cboGateTime.Items.Add("0.1 Second");
			cboGateTime.Items.Add("1.0 Second");
		
			// Item text starts with "[", then the hex code, then "] "; LoadConfig and
			// btnSetting_Click parse the two characters after the bracket back into the type code,
			// and frmRemote_8KCF_Load assumes 0x50 is index 0 and 0x51 is index 1.
			cboTypeCode.Items.Add("[" + Utility.Hex(0x50, 2) + "] " + Var.gsRangeCode[0x50]);
			cboTypeCode.Items.Add("[" + Utility.Hex(0x51, 2) + "] " + Var.gsRangeCode[0x51]);

			i7080  = new i7080Ctrl(gIO, OfflineFlag);
			// TabPages[1] is the Counter/Frequency page and TabPages[2] is the DO/Alarm/LED page,
			// following the order in which InitializeComponent adds the pages.
			tabCF.TabPages[1].Controls.Add(i7080);
			i7080.Location = new Point(10, 0);
            
			alarmConfig  = new i7080Alarm(gIO, OfflineFlag);
			tabCF.TabPages[2].Controls.Add(alarmConfig);

			// Outside debug mode, the Commands Log page is located by name and removed. It sits
			// after the two pages used above, so their indexes are unaffected. If no page matched,
			// iEvent would equal the page count and RemoveAt would throw into the catch below.
			if( !gIO.ifDebug )
			{  
				int iEvent = 0; 
				foreach( TabPage tbp in tabCF.TabPages)
				{
					if( tbp.Name=="tbEvent")
						break; 
					iEvent ++ ; 
				}
				tabCF.TabPages.RemoveAt( iEvent );
			}

            // When the module is auto-configured, the type code, gate time and Set button are
            // disabled, so the configuration can only be viewed.
            if (gIO.module.ru87K && gIO.module.autoConfig)
            {
                cboTypeCode.Enabled = false;
                cboGateTime.Enabled = false;
                btnSetting.Enabled = false;
            }
		}
		catch( Exception ex  )
		{
			EventCenter.Raise(ex.Message, "ConfigID failed ");
		}
	}

	private void LoadConfig(CIO io)
	{
		gIO=io;      //  設定全域的DCON_IO參考
		short TT=0, FF=0;
        bool Tf = false;
		CmdDebug cmd = new CmdDebug("Get8KConfig");

		// Passing -1 here and in Set8KConfig is the same argument used for both calls. The TT and
		// FF that come back are stored on gIO, where the child controls and btnSetting_Click read
		// them.
		i8KProtocol.Get8KConfig(gIO,  ref cmd, (short) -1 , ref TT, ref FF);

		gIO.FF= FF; gIO.TT = TT;

		// Bit 2 of FF selects the gate time: FF=0x06 gives (6&4)>>2 = 1, which is "1.0 Second";
		// FF=0x02 gives 0, which is "0.1 Second".
		cboGateTime.SelectedIndex = (gIO.FF & 4) >> 2;
        // Searches the list for the module's type code; if no item matches, the selection is left
        // unchanged and Tf stays false, which triggers the error box at the end.
        for (int k = 0; k < cboTypeCode.Items.Count; k++)
        {
            string typeCode = (string)cboTypeCode.Items[k];
            if (Convert.ToByte(typeCode.Substring(1, 2), 16) == gIO.TT)
            {
                cboTypeCode.SelectedIndex = k;
                Tf = true;
            }
        }

        i7080.UpdateTT((byte)gIO.TT);
        alarmConfig.UpdateTT((byte)gIO.TT);

        // The frequency-mode notice and picture are shown only for type code 0x51; any other code
        // hides them.
        if (gIO.TT == 0x51)
        {
            if (gIO.slotLocate == 0)
            {
                lbFreqDisable.Visible = true;
                picFreq.Visible = true;
            }
            else
            {
                lbFreqDisable.Visible = true;
                picFreq.Visible = true;
            }
        }
        else
        {
            lbFreqDisable.Visible = false;
            picFreq.Visible = false;
        }

        if (!Tf)
            MessageBox.Show(gIO.module.ID + "has not type " + string.Format("{0:X2}h", gIO.TT), "Error");      
    }

    public void OnExceptionMessage(string exceptionSource, string msg)
    {
        // Called as MessageBox.Show(text, caption), so exceptionSource becomes the body and msg
        // the title; nothing is shown until the form has been activated.
        if (activated)
            MessageBox.Show(exceptionSource, msg);
    }

    public void OnConfigEvent(int grade, string title, string message)
    {
        if (frmActivated)
        {
            switch (grade)
            {
                case (int)EventCenter.EventLevel.INFO:
                case (int)EventCenter.EventLevel.HAPPEN:
                    // Under-range, exceed-range and host watchdog events are kept out of the log
                    // but still reach the status bar.
                    if ((title.IndexOf("Analog Input Under Range") < 0) &&
                        (title.IndexOf("Analog Input Exceed Range") < 0) && ( title.IndexOf("Host WDT Timeout") < 0))
                        evLog.OnMessage(title, message);
                    statusBar.Text = title + "==>" + message;
                    break;
                case (int)EventCenter.EventLevel.ERROR:
                    MessageBox.Show(message, title);
                    evLog.OnMessage(title, message);
                    break;
                case (int)EventCenter.EventLevel.COMM_CONFIG_INFO:
                    evLog.OnMessage(title, message);
                    MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                    // A communication-configuration info event stops polling and closes the form,
                    // which runs the Closing shutdown sequence.
                    this.runFlag = false;
                    this.Close();
                    break;
                case (int)EventCenter.EventLevel.COMM_CONFIG_ERROR:
                    evLog.OnMessage(title, message);
                    MessageBox.Show(Var.msg_CommunicationConfigError, message);
                    break;
                case (int)EventCenter.EventLevel.MODBUS_CONFIG_INFO:
                    MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                    evLog.OnMessage(title, message);
                    break;                    
                case (int)EventCenter.EventLevel.Z7_CONFIG_INFO:
                    MessageBox.Show(Var.msg_ZTConfigInfo, title);
                    evLog.OnMessage(title, message);
                    break;
                case (int)EventCenter.EventLevel.DETECT_INFO:
                    MessageBox.Show(Var.msg_DetectInitInfo, title);
                    evLog.OnMessage(title, message);
                    break;
            }
        }
    }

    private void cboGateTime_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    public int Firmware
    {
        get { return Utility.ToFirmware(gIO.module.Firmware); }
    }
    public string ID
    {
        get { return gIO.module.ID ; }
    }
    public short DOCh
    {
        get { return gIO.module.doCh; }
    }
    public short CFCh
    {
        get { return gIO.module.cfCh; }
    }
    private void btnExit_Click(object sender, EventArgs e)
    {
        runFlag = false;
        activated = false;

        this.Close();
    }

    public void UIRefresh()
    {
        this.LoadConfig(gIO);
        i7080.LoadCntConfig();
        i7080.UpdateTT((byte)gIO.TT);
        alarmConfig.UpdateTT((byte)gIO.TT);
        summary.UpdateSummarize();
    }

    /// <summary>
    /// Restores the window if it is minimized or maximized, then brings it to the front; gotFocus
    /// is set only once this has run at least three times.
    /// </summary>
    public void UI_Activated()
    {
        if (WindowState != FormWindowState.Normal)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }
        this.Activate();
        this.Focus();
        updateCount++;
        if (updateCount >= 3)
            this.gotFocus = true;
    }

    private void frmRemote_8KCF_Load(object sender, EventArgs e)
    {
        try
        {
            activated = false;
            this.LoadConfig(gIO);
            i7080.LoadCntConfig();
            cboGateTime.SelectedIndex = (gIO.FF & 4) >> 2;
            // Reselects the type code by offset from 0x50, so TT=0x51 selects index 1; a TT
            // outside the listed codes throws here and is reported through the catch below.
            cboTypeCode.SelectedIndex = gIO.TT - 0x50;
            i7080.UpdateTT((byte)gIO.TT);
            alarmConfig.UpdateTT((byte)gIO.TT);

            // The Summary and About pages are taken off the tab control, although the summary
            // control still exists and is refreshed below.
            tabCF.Controls.Remove(tbSummary);
            tabCF.Controls.Remove(tbAbout);
            System.Threading.Thread.Sleep(10);
        }
        catch (Exception ex)
        {
            EventCenter.Raise(ex.Message, "Exception at FormLoad");
        }
        this.Text = this.ID + " Firmware[" + string.Format("{0:X4}", this.Firmware) + "]";
        tabCF.SelectedIndex = 0;

        // The UI text is captured first, saved once as the English set when gIO.LangSaved is
        // false, and only then loaded back.
        uiCtrl.GetUIText();
        if (!gIO.LangSaved)
        {
            gIO.LangSaved = true;
            Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
        }
        uiCtrl.LoadUIText();

        summary.UpdateSummarize();

        if (gIO.doModel)
        {
            // Polling starts at a 2000 interval; tmrRefresh_Tick then resizes the interval from
            // the measured loop time.
            tmrRefresh.Enabled = true; 
            tmrRefresh.Interval = 2000;
        }
    }

	
	
	private void LoadVer()
	{
		lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
		lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
		lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
        lstAbout.Items.Add(i7080.assemName + ".dll Version :" + i7080.assemVer);
        lstAbout.Items.Add(alarmConfig.assemName + ".dll Version :" + alarmConfig.assemVer);
	}

    private List<string> originalConfigCmd = new List<string>();

    private bool supportModuleTypeCode = true;

	private  void frmRemote_8KCF_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Closing releases the child controls and hands the rest of the shutdown to timer1, which
		// waits for any RunMonitor pass still in progress.
		i7080.Release();
		alarmConfig.Release();
        frmActivated = false;

		timer1.Interval = 1; 
		timer1.Enabled = true;
	}

	private void frmRemote_8KCF_Activated(object sender, System.EventArgs e)
	{
		if( !activated )
		{   
            frmActivated = true;
            activated = true;
			runFlag = true;
			RunMonitor();
		}   
	}

    private void RunModel()
    {
        int step = 0;
        if (runFlag)
        {
            try
            {
                i7080.ReadCnt();
                System.Threading.Thread.Sleep(2);
                alarmConfig.GetAlarmStatus();
                System.Threading.Thread.Sleep(3);
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception ex)
            {
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
            }
        }
    }

    /// <summary>
    /// One polling pass reads the counters, then the alarm status, with short sleeps between them.
    /// gIO.updateFinished is false for the duration of the pass. The elapsed ticks are stored in
    /// gIO.oneLoopTime and also returned, so the host's Update call sees the same duration.
    /// Exceptions are only shown on the status bar.
    /// </summary>
    public uint RunMonitor()
    {
        startLoopTime = gIO.GetTicks();

        int step = 0;
        gIO.updateFinished = false;
        try
        {
            if (runFlag)
            {
                i7080.ReadCnt();
                System.Threading.Thread.Sleep(2);
                alarmConfig.GetAlarmStatus();
                System.Threading.Thread.Sleep(3);
            }
        }
        catch (System.Exception ex)
        {
            statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
        }
        gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
        gIO.updateFinished = true;
        return (uint)(gIO.GetTicks() - startLoopTime);
    }
 
	private void btnSetting_Click(object sender, System.EventArgs e)
	{
		Int16 ATT=0, AFF=0;
        // Var.waitFlag makes tmrRefresh_Tick skip polling while the write is in progress; the
        // finally block always clears it.
        Var.waitFlag = true;
        try
        {
        if (Var.waitReady())
		{
            string typeCode = (string)cboTypeCode.Items[cboTypeCode.SelectedIndex];
            ATT = Convert.ToByte(typeCode.Substring(1, 2), 16);
    		// Gate time 0.1 s keeps only bits 0 and 1 of FF (0x06 becomes 0x02); 1.0 s ORs 4 into
    		// FF (0x02 becomes 0x06).
    		if( cboGateTime.SelectedIndex == 0 ) //0.1 Second
			    AFF = (byte)(  gIO.FF & 3 );  
		    else 
			    AFF = (byte)( cboGateTime.SelectedIndex*4 | gIO.FF );

            CmdDebug cmd = new CmdDebug("Set8KConfig");
            i8KProtocol.Set8KConfig(gIO, ref cmd, -1, ATT, AFF);
            // Reading back after the write makes the combo boxes and child controls show what the
            // module actually holds.
            this.LoadConfig(gIO);
        }
        }
        catch (Exception ex)
        {
            EventCenter.Raise(ex.Message, "Set configuration failed ");
        }
        finally
        {
            Var.waitFlag = false;
        }
    }


    private static int waitTicks = 0;
    private void timer1_Tick(object sender, System.EventArgs e)
    {
        waitTicks++;
        // Shutdown waits until no RunMonitor pass is in progress; before that, each tick does
        // nothing else.
        if (gIO.updateFinished)
        {
            gIO.quit = true;
            runFlag = false;

            // In debug mode the command pool is saved: the Modbus pool when useProtocol is 1 or
            // more, otherwise the DCON pool.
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
            // canShutdown is what DCON_8KCF.CanShutDown reports to the host; the timer is stopped
            // so this runs once.
            canShutdown = true;
            timer1.Enabled = false;
        }
        return;
    }

    private void btnRefresh_Click(object sender, System.EventArgs e)
    {
        summary.UpdateSummarize();
    }

    private void btnCmdConfig_Click(object sender, EventArgs e)
    {
        gIO.SaveIOSummary();
    }

    private void tmrRefresh_Tick(object sender, EventArgs e)
    {
        // Polling is skipped while a configuration write holds Var.waitFlag, and also when
        // gIO.stopUpdate is set.
        if (!Var.waitFlag)
        {
            Var.canUpdate = false;
            if (!gIO.stopUpdate)
            {
                this.RunMonitor();
                // The next interval is the last loop time plus 100; a loop that took 40 ticks
                // gives an interval of 140.
                Var.maxLooptime = gIO.oneLoopTime + 100;
                tmrRefresh.Interval = (int)(Var.maxLooptime);
            }
        }
     } 

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The order in which pages are added to tabCF fixes the indexes that ConfigID uses for the
    /// child controls.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote_8KCF));
        this.tbCF = new System.Windows.Forms.TabPage();
        this.tabDO = new System.Windows.Forms.TabPage();
        this.tabCF = new System.Windows.Forms.TabControl();
        this.tbConfiguration = new System.Windows.Forms.TabPage();
        this.btnSetting = new System.Windows.Forms.Button();
        this.lbFreqDisable = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.cboGateTime = new System.Windows.Forms.ComboBox();
        this.lbCntMode = new System.Windows.Forms.Label();
        this.cboTypeCode = new System.Windows.Forms.ComboBox();
        this.tbEvent = new System.Windows.Forms.TabPage();
        this.tbSummary = new System.Windows.Forms.TabPage();
        this.tbAbout = new System.Windows.Forms.TabPage();
        this.lstAbout = new System.Windows.Forms.ListBox();
        this.tbHelp = new System.Windows.Forms.TabPage();
        this.picFreq = new System.Windows.Forms.PictureBox();
        this.btnExit = new System.Windows.Forms.Button();
        this.statusBar = new System.Windows.Forms.StatusBar();
        this.timer1 = new System.Windows.Forms.Timer();
        this.tmrRefresh = new System.Windows.Forms.Timer();
        this.tabCF.SuspendLayout();
        this.tbConfiguration.SuspendLayout();
        this.tbAbout.SuspendLayout();
        this.tbHelp.SuspendLayout();
        this.SuspendLayout();
        // 
        // tbCF
        // 
        this.tbCF.Location = new System.Drawing.Point(4, 25);
        this.tbCF.Name = "tbCF";
        this.tbCF.Size = new System.Drawing.Size(804, 341);
        this.tbCF.Text = "Counter/Frequency";
        // 
        // tabDO
        // 
        this.tabDO.Location = new System.Drawing.Point(4, 25);
        this.tabDO.Name = "tabDO";
        this.tabDO.Size = new System.Drawing.Size(804, 341);
        this.tabDO.Text = "DO/Alarm/LED";
        // 
        // tabCF
        // 
        this.tabCF.Controls.Add(this.tbConfiguration);
        this.tabCF.Controls.Add(this.tbCF);
        this.tabCF.Controls.Add(this.tabDO);
        this.tabCF.Controls.Add(this.tbEvent);
        this.tabCF.Controls.Add(this.tbSummary);
        this.tabCF.Controls.Add(this.tbAbout);
        this.tabCF.Controls.Add(this.tbHelp);
        this.tabCF.Location = new System.Drawing.Point(3, 3);
        this.tabCF.Name = "tabCF";
        this.tabCF.SelectedIndex = 0;
        this.tabCF.Size = new System.Drawing.Size(812, 370);
        this.tabCF.TabIndex = 129;
        // 
        // tbConfiguration
        // 
        this.tbConfiguration.Controls.Add(this.btnSetting);
        this.tbConfiguration.Controls.Add(this.lbFreqDisable);
        this.tbConfiguration.Controls.Add(this.label1);
        this.tbConfiguration.Controls.Add(this.cboGateTime);
        this.tbConfiguration.Controls.Add(this.lbCntMode);
        this.tbConfiguration.Controls.Add(this.cboTypeCode);
        this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
        this.tbConfiguration.Name = "tbConfiguration";
        this.tbConfiguration.Size = new System.Drawing.Size(804, 341);
        this.tbConfiguration.Text = "Configuration";
        // 
        // btnSetting
        // 
        this.btnSetting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
        this.btnSetting.Location = new System.Drawing.Point(44, 98);
        this.btnSetting.Name = "btnSetting";
        this.btnSetting.Size = new System.Drawing.Size(215, 28);
        this.btnSetting.TabIndex = 118;
        this.btnSetting.Text = "Set Module Configurations";
        this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
        // 
        // lbFreqDisable
        // 
        this.lbFreqDisable.Location = new System.Drawing.Point(276, 11);
        this.lbFreqDisable.Name = "lbFreqDisable";
        this.lbFreqDisable.Size = new System.Drawing.Size(361, 16);
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(18, 51);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(104, 16);
        this.label1.Text = "Freq. GateTime";
        // 
        // cboGateTime
        // 
        this.cboGateTime.Location = new System.Drawing.Point(135, 42);
        this.cboGateTime.Name = "cboGateTime";
        this.cboGateTime.Size = new System.Drawing.Size(124, 23);
        this.cboGateTime.TabIndex = 116;
        // 
        // lbCntMode
        // 
        this.lbCntMode.Location = new System.Drawing.Point(18, 26);
        this.lbCntMode.Name = "lbCntMode";
        this.lbCntMode.Size = new System.Drawing.Size(90, 16);
        this.lbCntMode.Text = "Mode Select";
        // 
        // cboTypeCode
        // 
        this.cboTypeCode.Location = new System.Drawing.Point(135, 17);
        this.cboTypeCode.Name = "cboTypeCode";
        this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
        this.cboTypeCode.TabIndex = 78;
        // 
        // tbEvent
        // 
        this.tbEvent.Location = new System.Drawing.Point(4, 25);
        this.tbEvent.Name = "tbEvent";
        this.tbEvent.Size = new System.Drawing.Size(804, 341);
        this.tbEvent.Text = "Commands Log";
        // 
        // tbSummary
        // 
        this.tbSummary.Location = new System.Drawing.Point(4, 25);
        this.tbSummary.Name = "tbSummary";
        this.tbSummary.Size = new System.Drawing.Size(804, 341);
        this.tbSummary.Text = "Summary";
        // 
        // tbAbout
        // 
        this.tbAbout.Controls.Add(this.lstAbout);
        this.tbAbout.Location = new System.Drawing.Point(4, 25);
        this.tbAbout.Name = "tbAbout";
        this.tbAbout.Size = new System.Drawing.Size(804, 341);
        this.tbAbout.Text = "About";
        // 
        // lstAbout
        // 
        this.lstAbout.Location = new System.Drawing.Point(3, 8);
        this.lstAbout.Name = "lstAbout";
        this.lstAbout.Size = new System.Drawing.Size(798, 322);
        this.lstAbout.TabIndex = 0;
        // 
        // tbHelp
        // 
        this.tbHelp.Controls.Add(this.picFreq);
        this.tbHelp.Location = new System.Drawing.Point(4, 25);
        this.tbHelp.Name = "tbHelp";
        this.tbHelp.Size = new System.Drawing.Size(804, 341);
        this.tbHelp.Text = "Disabled Options under Frequency Mode";
        // 
        // picFreq
        // 
        this.picFreq.Image = ((System.Drawing.Image)(resources.GetObject("picFreq.Image")));
        this.picFreq.Location = new System.Drawing.Point(3, 3);
        this.picFreq.Name = "picFreq";
        this.picFreq.Size = new System.Drawing.Size(657, 293);
        this.picFreq.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        // 
        // btnExit
        // 
        this.btnExit.Location = new System.Drawing.Point(3, 379);
        this.btnExit.Name = "btnExit";
        this.btnExit.Size = new System.Drawing.Size(126, 24);
        this.btnExit.TabIndex = 130;
        this.btnExit.Text = "Exit";
        this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
        // 
        // statusBar
        // 
        this.statusBar.Location = new System.Drawing.Point(0, 409);
        this.statusBar.Name = "statusBar";
        this.statusBar.Size = new System.Drawing.Size(817, 24);
        // 
        // timer1
        // 
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // tmrRefresh
        // 
        this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
        // 
        // frmRemote_8KCF
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(817, 433);
        this.Controls.Add(this.tabCF);
        this.Controls.Add(this.btnExit);
        this.Controls.Add(this.statusBar);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmRemote_8KCF";
        this.Text = "frmRemote_8KCF";
        this.Load += new System.EventHandler(this.frmRemote_8KCF_Load);
        this.Activated += new System.EventHandler(this.frmRemote_8KCF_Activated);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote_8KCF_Closing);
        this.tabCF.ResumeLayout(false);
        this.tbConfiguration.ResumeLayout(false);
        this.tbAbout.ResumeLayout(false);
        this.tbHelp.ResumeLayout(false);
        this.ResumeLayout(false);
    }
} 


/// <summary>
/// Plugin entry point that creates one frmRemote_8KCF and forwards the host's calls to it. Every
/// member except Execute dereferences fio, so Execute must run first and must succeed.
/// </summary>
public class DCON_8KCF:IPlugin
{
	private frmRemote_8KCF fio;

	public  void Execute(CIO io, bool ifOffline, bool show)
	{
		try 
		{
			fio = new frmRemote_8KCF(io, ifOffline);
			// With show false the form is loaded without being displayed; when doModel is set the
			// form is shown modally and runs its own timer, otherwise it is shown modelessly and
			// the host polls it through Update.
			if( !show )
				DoRefresh();
			else if(io.doModel)
				fio.ShowDialog();
			else
				fio.Show();
		}
		catch( System.Exception ex )
		{
			EventCenter.Raise(io.module.ID+"Load Form Failed", ex.Message);
		}
	}
	
	public void ExecuteClientP(ClientPort clientP, bool show)
	{
	}
	
	public void SaveOffline()
	{
	}

	public  void DoRefresh()
	{
		fio.UIRefresh();
		return;
	}	

	public uint Update()
	{
		return fio.RunMonitor();
	}	

	public bool CanShutDown()
	{
		return fio.canShutdown;
	}

	public void Shutdown()
	{
		fio.Dispose();
		return;
	}

    public void OnExceptionMessage(string exceptionSource, string msg)
    {
        fio.OnExceptionMessage(exceptionSource, msg);
    }

    public void OnConfigEvent(int grade, string title, string message)
    {
        fio.OnConfigEvent(grade, title, message);
    }

    public void OnUpdateMessage(string msg)
    {
        
    }

    public CIO GetIO()
    {
        return fio.gIO;
    }

    public bool CanUpdate()
    {
        // Returns the form's own updateFinished field, not the gIO.updateFinished flag that
        // RunMonitor toggles.
        return fio.updateFinished;
    }

    public void DoActivate()
    {
        fio.UI_Activated();
    }

    public bool GetFocus()
    {
        return fio.gotFocus;
    }

}
}
