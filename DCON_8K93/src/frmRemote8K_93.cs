/*
 * Shows and configures three counter channels of one I/O module reached through gIO. The
 * constructor builds the event log and summary pages. Load reads each channel's mode and XOR into
 * the chMode/chXor cache and the controls. The first Activated sets activated and runFlag and runs
 * one RunMonitor pass, and tmrRefresh repeats passes when gIO.doModel is set. User writes raise
 * Var.waitFlag around Var.waitReady so polling skips them. Closing starts timer1, which tears down
 * only once gIO.updateFinished is true and then sets canShutdown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace LANNOTRA
{
	public class frmRemote8K_93 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tab84;
		private System.Windows.Forms.TabPage tbEncoder;
		private System.Windows.Forms.Label lbOvflw;
		private System.Windows.Forms.TextBox txtOv2;
		private System.Windows.Forms.TextBox txtOv1;
		private System.Windows.Forms.TextBox txtOv0;
		private System.Windows.Forms.Label lbEnCodeVal;
		private System.Windows.Forms.TextBox txtCnt2;
		private System.Windows.Forms.TextBox txtCnt1;
		private System.Windows.Forms.TextBox txtCnt0;
		private System.Windows.Forms.Button btnClr2;
		private System.Windows.Forms.Button btnClr1;
		private System.Windows.Forms.Button btnClr0;
		private System.Windows.Forms.ComboBox cboMode2;
		private System.Windows.Forms.ComboBox cboMode1;
		private System.Windows.Forms.ComboBox cboMode0;
		private System.Windows.Forms.Label lbEncodeMode;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckBox ckXor2;
		private System.Windows.Forms.CheckBox ckXor1;
		private System.Windows.Forms.Label lbXor;
		private System.Windows.Forms.CheckBox ckXor0;
		private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Timer tmrRefresh;

		/// <summary>
		/// The form's own flag, separate from gIO.updateFinished; the only shown write sets it to
		/// true during teardown in timer1_Tick.
		/// </summary>
		public	   bool updateFinished=true;
		double       startLoopTime;
		public bool canShutdown;
		bool         OfflineFlag;
		public bool  gotFocus;
		private bool frmActivated;
		private bool activated=false;
		private bool runFlag;
		private LANNOTRA.FormUICtrl uiCtrl;
		private LANNOTRA.eventLog evLog;
        private LANNOTRA.SummaryCtrl summary;
		public  LANNOTRA.CIO gIO;	
		private int updateCount;
		public  string assemName=String.Empty;
		public  string assemVer=String.Empty;
		private static int waitTicks=0;
		/// <summary>
		/// Per-channel cache, index 0 to 2, filled by GetChannelMode; each write sends the cached
		/// value of the setting it does not change.
		/// </summary>
		private short[] chMode=new short[3];
		private short[] chXor=new short[3];
        
		public frmRemote8K_93(CIO io,bool ifOffline)
		{
			//
			// Required for Windows Form Designer support
			//
			this.gIO=io;
			OfflineFlag=ifOffline;
			// uiCtrl is created before InitializeComponent, so it must not touch controls in its
			// constructor; its text methods run later in Load.
			uiCtrl=new FormUICtrl(gIO,this);
			// The executing assembly's name and version are kept in the public fields; LoadVer
			// lists them on the About page.
			System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName assemName=assem.GetName();
			this.assemName = assemName.Name;
			this.assemVer  = assemName.Version.ToString();
			InitializeComponent();
			if(gIO.doModel)
			{
				EventCenter.doConfigEvent+=new EventCenter.ConfigEventHandler(OnConfigEvent);	
				EventCenter.ExceptionEvent+=new EventCenter.ExceptionHandler(OnExceptionMessage);
			}
			ConfigID();
			// This must follow InitializeComponent, because the log and summary controls take
			// their size from tab pages created there.
			evLog=new eventLog(gIO,this.tbEvent.Width,this.tbEvent.Height);
			tbEvent.Controls.Add(evLog);
			summary=new SummaryCtrl(gIO,this.tbSummary.Width,this.tbSummary.Height);
			this.tbSummary.Controls.Add(summary);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; evLog and summary are released as
			// child controls of their tab pages.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote8K_93));
            this.tab84 = new System.Windows.Forms.TabControl();
            this.tbEncoder = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.ckXor2 = new System.Windows.Forms.CheckBox();
            this.ckXor1 = new System.Windows.Forms.CheckBox();
            this.lbXor = new System.Windows.Forms.Label();
            this.ckXor0 = new System.Windows.Forms.CheckBox();
            this.lbOvflw = new System.Windows.Forms.Label();
            this.txtOv2 = new System.Windows.Forms.TextBox();
            this.txtOv1 = new System.Windows.Forms.TextBox();
            this.txtOv0 = new System.Windows.Forms.TextBox();
            this.lbEnCodeVal = new System.Windows.Forms.Label();
            this.txtCnt2 = new System.Windows.Forms.TextBox();
            this.txtCnt1 = new System.Windows.Forms.TextBox();
            this.txtCnt0 = new System.Windows.Forms.TextBox();
            this.btnClr2 = new System.Windows.Forms.Button();
            this.btnClr1 = new System.Windows.Forms.Button();
            this.btnClr0 = new System.Windows.Forms.Button();
            this.cboMode2 = new System.Windows.Forms.ComboBox();
            this.cboMode1 = new System.Windows.Forms.ComboBox();
            this.cboMode0 = new System.Windows.Forms.ComboBox();
            this.lbEncodeMode = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tab84.SuspendLayout();
            this.tbEncoder.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab84
            // 
            this.tab84.Controls.Add(this.tbEncoder);
            this.tab84.Controls.Add(this.tbEvent);
            this.tab84.Controls.Add(this.tbSummary);
            this.tab84.Controls.Add(this.tbAbout);
            this.tab84.Location = new System.Drawing.Point(3, 8);
            this.tab84.Name = "tab84";
            this.tab84.SelectedIndex = 0;
            this.tab84.Size = new System.Drawing.Size(694, 409);
            this.tab84.TabIndex = 62;
            // 
            // tbEncoder
            // 
            this.tbEncoder.Controls.Add(this.label13);
            this.tbEncoder.Controls.Add(this.label14);
            this.tbEncoder.Controls.Add(this.label15);
            this.tbEncoder.Controls.Add(this.ckXor2);
            this.tbEncoder.Controls.Add(this.ckXor1);
            this.tbEncoder.Controls.Add(this.lbXor);
            this.tbEncoder.Controls.Add(this.ckXor0);
            this.tbEncoder.Controls.Add(this.lbOvflw);
            this.tbEncoder.Controls.Add(this.txtOv2);
            this.tbEncoder.Controls.Add(this.txtOv1);
            this.tbEncoder.Controls.Add(this.txtOv0);
            this.tbEncoder.Controls.Add(this.lbEnCodeVal);
            this.tbEncoder.Controls.Add(this.txtCnt2);
            this.tbEncoder.Controls.Add(this.txtCnt1);
            this.tbEncoder.Controls.Add(this.txtCnt0);
            this.tbEncoder.Controls.Add(this.btnClr2);
            this.tbEncoder.Controls.Add(this.btnClr1);
            this.tbEncoder.Controls.Add(this.btnClr0);
            this.tbEncoder.Controls.Add(this.cboMode2);
            this.tbEncoder.Controls.Add(this.cboMode1);
            this.tbEncoder.Controls.Add(this.cboMode0);
            this.tbEncoder.Controls.Add(this.lbEncodeMode);
            this.tbEncoder.Location = new System.Drawing.Point(4, 25);
            this.tbEncoder.Name = "tbEncoder";
            this.tbEncoder.Size = new System.Drawing.Size(686, 380);
            this.tbEncoder.Text = "Encoder Value";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(16, 94);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 18);
            this.label13.Text = "CH:2";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(16, 69);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(35, 18);
            this.label14.Text = "CH:1";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(16, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 18);
            this.label15.Text = "CH:0";
            // 
            // ckXor2
            // 
            this.ckXor2.Location = new System.Drawing.Point(177, 99);
            this.ckXor2.Name = "ckXor2";
            this.ckXor2.Size = new System.Drawing.Size(24, 22);
            this.ckXor2.TabIndex = 842;
            this.ckXor2.Tag = "2";
            this.ckXor2.Click += new System.EventHandler(this.SetXOR);
            // 
            // ckXor1
            // 
            this.ckXor1.Location = new System.Drawing.Point(177, 76);
            this.ckXor1.Name = "ckXor1";
            this.ckXor1.Size = new System.Drawing.Size(24, 22);
            this.ckXor1.TabIndex = 841;
            this.ckXor1.Tag = "1";
            this.ckXor1.Click += new System.EventHandler(this.SetXOR);
            // 
            // lbXor
            // 
            this.lbXor.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbXor.Location = new System.Drawing.Point(177, 26);
            this.lbXor.Name = "lbXor";
            this.lbXor.Size = new System.Drawing.Size(34, 14);
            this.lbXor.Text = "XOR";
            // 
            // ckXor0
            // 
            this.ckXor0.Location = new System.Drawing.Point(177, 48);
            this.ckXor0.Name = "ckXor0";
            this.ckXor0.Size = new System.Drawing.Size(24, 22);
            this.ckXor0.TabIndex = 840;
            this.ckXor0.Tag = "0";
            this.ckXor0.Click += new System.EventHandler(this.SetXOR);
            // 
            // lbOvflw
            // 
            this.lbOvflw.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbOvflw.Location = new System.Drawing.Point(454, 25);
            this.lbOvflw.Name = "lbOvflw";
            this.lbOvflw.Size = new System.Drawing.Size(89, 16);
            this.lbOvflw.Text = "Z Index Status";
            // 
            // txtOv2
            // 
            this.txtOv2.Location = new System.Drawing.Point(467, 92);
            this.txtOv2.Name = "txtOv2";
            this.txtOv2.Size = new System.Drawing.Size(62, 23);
            this.txtOv2.TabIndex = 829;
            // 
            // txtOv1
            // 
            this.txtOv1.Location = new System.Drawing.Point(467, 67);
            this.txtOv1.Name = "txtOv1";
            this.txtOv1.Size = new System.Drawing.Size(62, 23);
            this.txtOv1.TabIndex = 828;
            // 
            // txtOv0
            // 
            this.txtOv0.Location = new System.Drawing.Point(467, 42);
            this.txtOv0.Name = "txtOv0";
            this.txtOv0.Size = new System.Drawing.Size(62, 23);
            this.txtOv0.TabIndex = 827;
            this.txtOv0.Tag = "0";
            // 
            // lbEnCodeVal
            // 
            this.lbEnCodeVal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbEnCodeVal.Location = new System.Drawing.Point(252, 24);
            this.lbEnCodeVal.Name = "lbEnCodeVal";
            this.lbEnCodeVal.Size = new System.Drawing.Size(78, 16);
            this.lbEnCodeVal.Text = "Encoder Value";
            // 
            // txtCnt2
            // 
            this.txtCnt2.Location = new System.Drawing.Point(247, 93);
            this.txtCnt2.Name = "txtCnt2";
            this.txtCnt2.Size = new System.Drawing.Size(104, 23);
            this.txtCnt2.TabIndex = 749;
            // 
            // txtCnt1
            // 
            this.txtCnt1.Location = new System.Drawing.Point(247, 68);
            this.txtCnt1.Name = "txtCnt1";
            this.txtCnt1.Size = new System.Drawing.Size(104, 23);
            this.txtCnt1.TabIndex = 748;
            // 
            // txtCnt0
            // 
            this.txtCnt0.Location = new System.Drawing.Point(247, 43);
            this.txtCnt0.Name = "txtCnt0";
            this.txtCnt0.Size = new System.Drawing.Size(104, 23);
            this.txtCnt0.TabIndex = 747;
            this.txtCnt0.Tag = "0";
            // 
            // btnClr2
            // 
            this.btnClr2.Location = new System.Drawing.Point(373, 97);
            this.btnClr2.Name = "btnClr2";
            this.btnClr2.Size = new System.Drawing.Size(50, 20);
            this.btnClr2.TabIndex = 741;
            this.btnClr2.Tag = "2";
            this.btnClr2.Text = "Clear ";
            this.btnClr2.Click += new System.EventHandler(this.Clear_Counter);
            // 
            // btnClr1
            // 
            this.btnClr1.Location = new System.Drawing.Point(373, 73);
            this.btnClr1.Name = "btnClr1";
            this.btnClr1.Size = new System.Drawing.Size(50, 20);
            this.btnClr1.TabIndex = 740;
            this.btnClr1.Tag = "1";
            this.btnClr1.Text = "Clear ";
            this.btnClr1.Click += new System.EventHandler(this.Clear_Counter);
            // 
            // btnClr0
            // 
            this.btnClr0.Location = new System.Drawing.Point(373, 47);
            this.btnClr0.Name = "btnClr0";
            this.btnClr0.Size = new System.Drawing.Size(50, 20);
            this.btnClr0.TabIndex = 739;
            this.btnClr0.Tag = "0";
            this.btnClr0.Text = "Clear ";
            this.btnClr0.Click += new System.EventHandler(this.Clear_Counter);
            // 
            // cboMode2
            // 
            this.cboMode2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode2.Items.Add("Stop");
            this.cboMode2.Items.Add("CW/CCW");
            this.cboMode2.Items.Add("Pulse/Dir");
            this.cboMode2.Items.Add("A/B Phase");
            this.cboMode2.Location = new System.Drawing.Point(66, 95);
            this.cboMode2.Name = "cboMode2";
            this.cboMode2.Size = new System.Drawing.Size(80, 19);
            this.cboMode2.TabIndex = 716;
            this.cboMode2.Tag = "2";
            this.cboMode2.SelectedIndexChanged += new System.EventHandler(this.SetChannelMode);
            // 
            // cboMode1
            // 
            this.cboMode1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode1.Items.Add("Stop");
            this.cboMode1.Items.Add("CW/CCW");
            this.cboMode1.Items.Add("Pulse/Dir");
            this.cboMode1.Items.Add("A/B Phase");
            this.cboMode1.Location = new System.Drawing.Point(66, 71);
            this.cboMode1.Name = "cboMode1";
            this.cboMode1.Size = new System.Drawing.Size(80, 19);
            this.cboMode1.TabIndex = 715;
            this.cboMode1.Tag = "1";
            this.cboMode1.SelectedIndexChanged += new System.EventHandler(this.SetChannelMode);
            // 
            // cboMode0
            // 
            this.cboMode0.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode0.Items.Add("Stop");
            this.cboMode0.Items.Add("CW/CCW");
            this.cboMode0.Items.Add("Pulse/Dir");
            this.cboMode0.Items.Add("A/B Phase");
            this.cboMode0.Location = new System.Drawing.Point(66, 45);
            this.cboMode0.Name = "cboMode0";
            this.cboMode0.Size = new System.Drawing.Size(80, 19);
            this.cboMode0.TabIndex = 714;
            this.cboMode0.Tag = "0";
            this.cboMode0.SelectedIndexChanged += new System.EventHandler(this.SetChannelMode);
            // 
            // lbEncodeMode
            // 
            this.lbEncodeMode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbEncodeMode.Location = new System.Drawing.Point(66, 26);
            this.lbEncodeMode.Name = "lbEncodeMode";
            this.lbEncodeMode.Size = new System.Drawing.Size(80, 15);
            this.lbEncodeMode.Text = "Encoderl Mode";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(686, 380);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(686, 380);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(686, 380);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(535, 178);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 453);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(700, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 423);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 64;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmRemote8K_93
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(700, 477);
            this.Controls.Add(this.tab84);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote8K_93";
            this.Text = "frmRemote8K_93";
            this.Load += new System.EventHandler(this.frmRemote8K_93_Load);
            this.Activated += new System.EventHandler(this.frmRemote8K_93_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote8K_93_Closing);
            this.tab84.ResumeLayout(false);
            this.tbEncoder.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		
		private void Clear_Counter(object sender, System.EventArgs e)
		{
			// The flag is raised before waitReady and always cleared afterwards, even when the
			// device is not ready, so polling is never left blocked.
			Var.waitFlag=true;
			if(Var.waitReady())
			{
				// The button's Tag holds the channel index "0" to "2". A Tag that is not numeric
				// throws here.
				short ch=Int16.Parse(((Button)sender).Tag.ToString());
				CmdDebug cmd=new CmdDebug("Clear_Counter_CF_"+ch.ToString());
				CFProtocol.ClearCounter_CF(gIO,ref cmd,ch);
			}
			Var.waitFlag=false;
		}

		private void SetChannelMode(object sender, System.EventArgs e)
		{
			// Indexed by the channel number parsed from the sender's Tag, so Tag "1" reads
			// cboMode1.
			ComboBox[] cbo={cboMode0,cboMode1,cboMode2};
			// This guard makes the mode writes ignore SelectedIndex changes made by LoadConfig
			// during Load, before the first activation.
			if(activated)
			{
				Var.waitFlag=true;
				if(Var.waitReady())
				{
					short ch=Int16.Parse(((ComboBox)sender).Tag.ToString());
					short mode=(short)cbo[ch].SelectedIndex;
					// The cached XOR value is sent along, so changing the mode keeps the channel's
					// inversion.
					UpdateChConfig(ch,mode,chXor[ch]);
				}	
				Var.waitFlag=false;
			}
		}

		/// <summary>
		/// Set8KConfig returns 0 on success; any other status skips the read-back.
		/// </summary>
		private void UpdateChConfig(int ch,short m,short x)
		{
			short status=-1;
			CmdDebug cmd=new CmdDebug("Set8KConfig_"+ch.ToString());
			status=i8KProtocol.Set8KConfig(gIO,ref cmd,(short)ch,m,x);
			if(status==0)
			{
				// After a successful write the channel is read back, so the cache and controls
				// show what the device holds. A failed write leaves both untouched.
				GetChannelMode(ch);
			}		
		}
		private void SetXOR(object sender, System.EventArgs e)
		{
			CheckBox[] ck={ckXor0,ckXor1,ckXor2};
			if(activated)
			{
				Var.waitFlag=true;
				if(Var.waitReady())
				{
					short ch=Int16.Parse(((CheckBox)sender).Tag.ToString());
					// Checked already holds the new state when Click fires, so a checked box
					// writes XOR 1 and a cleared one writes 0.
					if(ck[ch].Checked==true)
					{
						// The cached mode is sent along, so toggling XOR leaves the counting mode
						// unchanged.
						UpdateChConfig(ch,chMode[ch],1);
					}
					else 
					{
						UpdateChConfig(ch,chMode[ch],0);
					}
				}
				Var.waitFlag=false;
			}
		}

		private void frmRemote8K_93_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form gains focus; this flag limits the startup work
			// to the first time.
			if(activated==false)
			{
				frmActivated=true;
				activated=true;
				runFlag=true;
				this.RunMonitor();
			}
		}

		/// <summary>
		/// Rereads all three channels from the device. Setting a combo's SelectedIndex can fire
		/// SetChannelMode once activated, but that writes back the mode and XOR just cached.
		/// </summary>
		public void UIRefresh()
		{
			LoadConfig(gIO);
			summary.UpdateSummarize();
		}

		public void UI_Activated()
		{
			// A minimized or maximized window is first shown and restored to normal size, then
			// brought forward.
			if(WindowState!=FormWindowState.Normal)
			{
				Show();
				WindowState=FormWindowState.Normal;
			}
			Activate();
			base.Focus();
			updateCount++;
			// gotFocus becomes true only from the third call onward.
			if(updateCount>=3)gotFocus=true;
		}

		private void frmRemote8K_93_Load(object sender, System.EventArgs e)
		{
			try
			{
				LoadConfig(gIO);
                // The Summary and About pages are detached from the tab control, but summary is
                // still updated below.
                this.tab84.Controls.Remove(tbSummary);
                this.tab84.Controls.Remove(tbAbout);
			}
			catch(Exception er){EventCenter.Raise(er.Message,"Exception at FormLoad");}	
			// isRemote takes precedence, so a remote module always shows firmware together with
			// the offline label.
			if(gIO.isRemote)
			{
				Text = ID+" Firmware["+string.Format("{0:X4}",this.Firmware)+"] [Offline Configuration]" ;
			}
			else if(gIO.isOffline && !gIO.isRemote)
			{
				Text = ID+" [Offline Configuration]";
			}
			else
			{
				Text = ID+" Firmware["+string.Format("{0:X4}",this.Firmware)+"]";
			}
			tab84.SelectedIndex=0;
			uiCtrl.GetUIText();
			// The UI language is saved only once per gIO.
			if(!gIO.LangSaved)
			{
				gIO.LangSaved=true;	
				Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
			}
			uiCtrl.LoadUIText();
			#region
			summary.UpdateSummarize();
			
			#endregion
			// Periodic polling only starts when gIO.doModel is set, the same condition used for
			// the event subscriptions.
			if(gIO.doModel)
			{
				tmrRefresh.Enabled=true;
				tmrRefresh.Interval=2000;
			}
		}

		private void LoadConfig(CIO io)
		{
			// gIO is replaced before the reads, so every later poll and write uses the CIO passed
			// here.
			gIO=io;
			for(int ch=0;ch<3;ch++)
			{
				GetChannelMode(ch);	
			}		
		}
		private void GetChannelMode(int ch)
		{
			short status=-1;
			short mode=0;
			short xor=0;
			ComboBox[] cbo={cboMode0,cboMode1,cboMode2};
			CheckBox[] ck={ckXor0,ckXor1,ckXor2};
			CmdDebug cmd=new CmdDebug("Get8KConfig");
			// One device read returns both values for the channel through the ref arguments.
			status=i8KProtocol.Get8KConfig(gIO,ref cmd,(short)ch,ref mode,ref  xor);
			// A failed read leaves the cache and the controls with their previous values.
			if(status==0)
			{
				// Only the low two bits select the mode, so the index always falls in 0..3 and
				// matches the four combo items. For example, mode=5 gives 1 (CW/CCW).
				chMode[ch]=(short)(mode&0x3);
				chXor[ch]=xor;
				cbo[ch].SelectedIndex=mode&0x3;
				// Any positive value checks the box. Zero or a negative value clears it, while
				// chXor keeps the raw value.
				if(xor>0)
				{
					ck[ch].Checked=true;
				}
				else
				{
					// Setting Checked in code does not raise Click, so this update does not call
					// SetXOR.
					ck[ch].Checked=false;
				}
			}
		}

		private void frmRemote8K_93_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing does not cancel the close; it starts timer1 at 1 ms so teardown waits for
			// any monitor pass still in progress.
			this.timer1.Interval=1;
			timer1.Enabled=true;
		}
		/// <summary>
		/// Repeats the same per-channel reads as RunMonitor until runFlag is false.
		/// Application.DoEvents lets the form handle messages between passes.
		/// </summary>
		private void RunModel()
		{
			int step=0;
			short status;
			TextBox[] t={txtCnt0,txtCnt1,txtCnt2};
			TextBox[] o={txtOv0,txtOv1,txtOv2};
			CmdDebug cmd;
			int Freqv=0;
			short overFlow=0;
			short ch;

			while(runFlag)
			{
				try
				{
					for(ch=0;ch<3;ch++)
					{
						cmd=new CmdDebug("GetCounter_Freq_CF_"+ch.ToString());
						status=CFProtocol.GetCounter_Freq_CF(gIO,ref cmd,ch,2,ref Freqv);
						if(status==0)
						{			
							t[ch].Text=Freqv.ToString("D10");
							System.Threading.Thread.Sleep(2);
							cmd=new CmdDebug("Get93ZIndex_"+ch.ToString());
							CFProtocol.Get93ZIndex(gIO,ref cmd,ch,ref overFlow);
							o[ch].Text=overFlow.ToString();
							if(overFlow==1)
							{
								o[ch].BackColor=System.Drawing.Color.Red;
								o[ch].ForeColor=System.Drawing.Color.White;
							}
							else
							{
								o[ch].BackColor=System.Drawing.Color.White;
								o[ch].ForeColor=System.Drawing.Color.Black;
							}
						}
						// The 5 ms pause follows every channel, whether its read succeeded or not.
						System.Threading.Thread.Sleep(5);	
					}
					Application.DoEvents();
				}
				catch(Exception er)
				{
					statusBar.Text="RunMonitor Exception at step  "+step.ToString()+"  "+er.Message;
				}
			}
		}
		// To Updating the screen
		public uint RunMonitor()
		{
			int step=0;
			short status;
			TextBox[] t={txtCnt0,txtCnt1,txtCnt2};
			TextBox[] o={txtOv0,txtOv1,txtOv2};
			CmdDebug cmd;
			int Freqv=0;
			short overFlow=0;
			short ch;
			startLoopTime=gIO.GetTicks();
			// updateFinished stays false for the whole pass; the close timer relies on this.
			gIO.updateFinished=false;
			if(runFlag)
			{
				try
				{
					for(ch=0;ch<3;ch++)
					{
						cmd=new CmdDebug("GetCounter_Freq_CF_"+ch.ToString());
						// The argument 2 is passed through unchanged for every channel; the count
						// comes back in Freqv.
						status=CFProtocol.GetCounter_Freq_CF(gIO,ref cmd,ch,2,ref Freqv);
						// On a failed counter read the Z index is not read, and both boxes keep
						// their old text.
						if(status==0)
						{			
							// The count is padded to ten digits, so 42 shows as "0000000042".
							t[ch].Text=Freqv.ToString("D10");
							// A short pause separates the counter read from the Z index read on
							// the same channel.
							System.Threading.Thread.Sleep(2);
							cmd=new CmdDebug("Get93ZIndex_"+ch.ToString());
							CFProtocol.Get93ZIndex(gIO,ref cmd,ch,ref overFlow);
							o[ch].Text=overFlow.ToString();
							// Only a value of exactly 1 is highlighted in red.
							if(overFlow==1)
							{
								o[ch].BackColor=System.Drawing.Color.Red;
								o[ch].ForeColor=System.Drawing.Color.White;
							}
							else
							{
								o[ch].BackColor=System.Drawing.Color.White;
								o[ch].ForeColor=System.Drawing.Color.Black;
							}
						}
						System.Threading.Thread.Sleep(5);	
					}
				}
				catch(Exception er)
				{
					statusBar.Text="RunMonitor Exception at step  "+step.ToString()+"  "+er.Message;
				}
			}
			// tmrRefresh uses this stored duration to set its next interval.
			gIO.oneLoopTime=(gIO.GetTicks()-startLoopTime);
			gIO.updateFinished=true;
			// The return value reads the ticks again, so it can be slightly larger than
			// oneLoopTime.
			return (uint)(gIO.GetTicks()-startLoopTime);
		}

		private void ConfigID()
		{
			
		}

		public void OnExceptionMessage(string exceptionSource,string msg)
		{
			if(activated)
			{
				// MessageBox.Show takes text before caption, so exceptionSource is the message
				// body and msg the title.
				MessageBox.Show(exceptionSource,msg);
			}
		}
		public void OnConfigEvent(int grade,string title,string message)	
		{
			if(activated)
			{
				switch(grade)
				{
						// Any grade outside 0 to 7 is ignored.
						default:
							break;
						case 0:
						case 4:
							// Grades 0 and 4 are logged except for the three listed titles, and
							// they always reach the status bar.
							if(title.IndexOf("Analog Input Under Range")<0 && title.IndexOf("Analog Input Exceed Range")<0 && 
								title.IndexOf("Host WDT Timeout")<0)
							{
								evLog.OnMessage(title,message);
							}
							statusBar.Text=title+"==>"+message;
							break;
						case 1:
							// Show blocks, so the log entry is written only after the user closes
							// the box.
							MessageBox.Show(message,title);
							evLog.OnMessage(title,message);
							break;
						case 2:
							evLog.OnMessage(title,message);
							MessageBox.Show(Var.msg_CommunicationConfigInfo,message);
							// Grade 2 stops polling and closes the form.
							runFlag=false;
							this.Close();
							break;
						case 3:	
							evLog.OnMessage(title,message);
							MessageBox.Show(Var.msg_CommunicationConfigError,message);
							break;
						case 5:	
							MessageBox.Show(Var.msg_ModbusConfigInfo,title);
							evLog.OnMessage(title,message);
							break;
						case 6:	
							MessageBox.Show(Var.msg_ZTConfigInfo,title);
							evLog.OnMessage(title,message);
							break;
						case 7:	
							MessageBox.Show(Var.msg_DetectInitInfo,title);
							evLog.OnMessage(title,message);
							break;
				}

			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag=false;
			// Close raises Closing, which starts the timer1 teardown instead of stopping at once.
			this.Close();
		}

		public string ID
		{
			// ID and the channel counts read gIO.module on every access, so they follow any later
			// change to gIO.
			get{return gIO.module.ID;}
		}

		public short DOCh
		{
			get{return gIO.module.doCh;}
		}
		public short DICh
		{
			get{return gIO.module.diCh;}
		}
		public short AICh
		{
			get{return gIO.module.aiCh;}
		}
		public int Firmware
		{
			// Utility.ToFirmware converts the module value. Load shows the result as four hex
			// digits, so 258 appears as "0102".
			get{return Utility.ToFirmware(gIO.module.Firmware);}
		}

		private void LoadVer()
		{
			lstAbout.Items.Add(this.assemName+".dll Version :"+this.assemVer);
			lstAbout.Items.Add(IOModule.assemName+".dll Version :"+IOModule.assemVer);
			lstAbout.Items.Add(Utility.assemName+".dll Version :"+Utility.assemVer);
		}

		public short CFCh
		{
			get{return gIO.module.cfCh;}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// waitTicks is static, so the count is shared by every instance of this form.
			waitTicks++;
			// Teardown only runs once gIO.updateFinished is true, meaning no RunMonitor pass is in
			// progress. Otherwise the timer keeps ticking and checks again.
			if(gIO.updateFinished)
			{
				// gIO.quit and runFlag are cleared together, so RunMonitor does no more device
				// reads after teardown.
				gIO.quit=true;
				runFlag=false;
				// With Utility.Debug set, a useProtocol of 1 or more saves the Modbus pool and a
				// value below 1 saves the DCON pool.
				if(Utility.Debug)
				{
					if(gIO.useProtocol>=1)
					{
						if(!gIO.hasModbusTable)
						{
							gIO.SaveModbusPool(true,false);
						}
						else
						{
							gIO.SaveModbusPool(true,false);
						}
					}
					if(gIO.useProtocol<1)
					{
						gIO.SaveDCONPool(true,false);
					}
				}
				// Clearing activated makes the event handlers and the mode and XOR handlers ignore
				// anything that arrives after teardown.
				activated=false;
				updateFinished=true;
				
				// canShutdown is public and becomes true only here, after a finished pass.
				canShutdown=true;
				// Disabling the timer makes the teardown run once.
				timer1.Enabled=false;	
			}
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// Recomputes the summary page from gIO.
			summary.UpdateSummarize();
		}

		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{
			gIO.SaveIOSummary();
		}

		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			// Polling is skipped while a user command holds Var.waitFlag, so the monitor never
			// runs in the middle of a device write.
			if(!Var.waitFlag)
			{
				// Var.canUpdate is cleared before the pass and is not set back here.
				Var.canUpdate=false;
				// While gIO.stopUpdate is set, the tick does nothing and the interval stays as it
				// was.
				if(!gIO.stopUpdate)
				{
					RunMonitor();
					// The next poll interval adapts to the last pass plus 100. For example, a pass
					// of 350 gives an interval of 450.
					Var.maxLooptime=gIO.oneLoopTime+100;
					tmrRefresh.Interval=(int)Var.maxLooptime;
				}	
			}
		}
	}
}
