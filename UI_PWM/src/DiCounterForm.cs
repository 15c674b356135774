/*
 * A Windows Forms window for a digital-input counter module with up to 32 channels. It shows each
 * channel's input state, count, duty, pulse period, high and low level times and latches, and it
 * edits the counter edge, inverse flag, filter time and period timeout. The constructor gathers
 * the channel controls into arrays, subscribes to EventCenter events and builds the configuration,
 * log and summary controls. Load reads UI text, edge and DI settings and, when doModel is set,
 * starts tmrRefresh; the first activation runs one RunMonitor pass, and each later tick runs
 * another that alternates channel halves through the static loopChIndex. Button handlers hold
 * Var.waitFlag while they send commands so the tick skips polling, and Closing finishes shutdown
 * at once or hands it to timer1 while a pass is still marked in progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Every module read and write goes through IoHandle and the static Protocol and DIOProtocol
    /// calls. The form also writes several flags on IoHandle (updateFinished, quit, oneLoopTime,
    /// hasFinishFirstUpdate), and the shutdown code tests them.
    /// </summary>
    public class DiCounterForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The handle is passed by ref to ioConfig.GetConfig and UpdateModuleConfig, so those calls
        /// can replace the reference itself, not only change its fields.
        /// </summary>
        public CIO IoHandle;
        /// <summary>
        /// True only while btnAsCh0_Click runs; that handler resets it on its way out.
        /// </summary>
        public bool setAsCh0 = false;
        /// <summary>
        /// The form's own completion flag, set by RunModel after each pass and by the shutdown
        /// paths. RunMonitor, Closing and timer1_Tick test IoHandle.updateFinished instead.
        /// </summary>
        public bool updateFinished = true;
      

        /// <summary>
        /// Created in ConfigID and added to the Configuration tab. UIRefresh, btnSetting_Click and
        /// LoadVer call into it, so they rely on ConfigID having completed.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// LoadVer and btnSetting_Click test the same isRemote and ru87K condition as Load before
        /// they touch this control.
        /// </summary>
        private iniComment iniCtrl;
        double startLoopTime=0;
        /// <summary>
        /// Set true by Closing or timer1_Tick once IoHandle reports that no refresh pass is in
        /// progress.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Supplies DICh, ID, Firmware and the UI text. DICh sizes every per-pass buffer and bounds
        /// every per-channel loop except InitUI's fixed 0..31.
        /// </summary>
        private FormUICtrl uiCtrl;
        /// <summary>
        /// Created in the constructor at the size of tbEvent. OnConfigEvent writes most graded
        /// events here.
        /// </summary>
        private eventLog evLog;
        /// <summary>
        /// Filled through UpdateSummarize from Load, UIRefresh, grade 0 events and
        /// btnRefresh_Click.
        /// </summary>
        private SummaryCtrl summary;

        /// <summary>
        /// This is shared by all instances and selects which 16-channel half the next refresh
        /// reads.
        /// </summary>
        static short loopChIndex;
        /// <summary>
        /// Set by UI_Activated once its activity test passes.
        /// </summary>
        public bool gotFocus = false;
        /// <summary>
        /// Filled by reference from ioConfig.GetConfig in ConfigID and UIRefresh.
        /// </summary>
        private byte useTT = 0, useFF = 0;
        /// <summary>
        /// Both strings come from the executing assembly in the constructor, and LoadVer lists them
        /// first.
        /// </summary>
        public string assemName=string.Empty;
        public string assemVer=string.Empty;
        /// <summary>
        /// Set once by the first Activated event. It gates the initial RunMonitor call and every
        /// OnConfigEvent.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates edge writes in the combo and btnAsCh0 handlers and the exception pop-up.
        /// GetCntEdge clears it while it sets combo selections, so the SelectedIndexChanged events
        /// that it causes do not write back to the module.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// RunMonitor reads the module only while this is true. It is set by the first activation
        /// and cleared by Exit, Closing, a grade 2 config event and a failed configuration write.
        /// </summary>
        private bool runFlag = false;
        /// <summary>
        /// Comes from the constructor argument and must be stored before ConfigID passes it to
        /// ConfigCtrl.
        /// </summary>
        private bool OfflineFlag = false;
        /// <summary>
        /// ConfigID sets all four support flags again before it hands them to ConfigCtrl, so these
        /// initial values are replaced.
        /// </summary>
        private bool supportParity = true;
        private bool supportDelay = true;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        /// <summary>
        /// Static, so the count is shared by every instance. Closing and every timer1 tick add one.
        /// </summary>
        static int waitTicks = 0;
        /// <summary>
        /// This holds the last edge setting read from the module, one byte per channel (0 or 1).
        /// </summary>
        private byte[] diCntEdgeBits = new byte[32];

        private System.Windows.Forms.TabControl tabPWM;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbPWM;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnClearCnt15;
        private System.Windows.Forms.Button btnClearCnt14;
        private System.Windows.Forms.Button btnClearCnt13;
        private System.Windows.Forms.Button btnClearCnt12;
        private System.Windows.Forms.Button btnClearCnt11;
        private System.Windows.Forms.Button btnClearCnt10;
        private System.Windows.Forms.Button btnClearCnt9;
        private System.Windows.Forms.Button btnClearCnt8;
        private System.Windows.Forms.Label lbPCh15;
        private System.Windows.Forms.Label lbPCh14;
        private System.Windows.Forms.Label lbPCh13;
        private System.Windows.Forms.Label lbPCh12;
        private System.Windows.Forms.Label lbPCh11;
        private System.Windows.Forms.Label lbPCh10;
        private System.Windows.Forms.Label lbPCh9;
        private System.Windows.Forms.Label lbPCh8;
        private System.Windows.Forms.Button btnClearCnt7;
        private System.Windows.Forms.Button btnClearCnt6;
        private System.Windows.Forms.Button btnClearCnt5;
        private System.Windows.Forms.Button btnClearCnt4;
        private System.Windows.Forms.Button btnClearCnt3;
        private System.Windows.Forms.Button btnClearCnt2;
        private System.Windows.Forms.Button btnClearCnt1;
        private System.Windows.Forms.Button btnClearCnt0;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbPCh7;
        private System.Windows.Forms.Label lbPCh6;
        private System.Windows.Forms.Label lbPCh5;
        private System.Windows.Forms.Label lbPCh4;
        private System.Windows.Forms.Label lbPCh3;
        private System.Windows.Forms.Label lbPCh2;
        private System.Windows.Forms.Label lbPCh1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbPCh0;
        private System.Windows.Forms.TabPage tbPWM1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button btnClearCnt31;
        private System.Windows.Forms.Button btnClearCnt30;
        private System.Windows.Forms.Button btnClearCnt29;
        private System.Windows.Forms.Button btnClearCnt28;
        private System.Windows.Forms.Button btnClearCnt27;
        private System.Windows.Forms.Button btnClearCnt26;
        private System.Windows.Forms.Button btnClearCnt25;
        private System.Windows.Forms.Button btnClearCnt24;
        private System.Windows.Forms.Label lbPCh31;
        private System.Windows.Forms.Label lbPCh30;
        private System.Windows.Forms.Label lbPCh29;
        private System.Windows.Forms.Label lbPCh28;
        private System.Windows.Forms.Label lbPCh27;
        private System.Windows.Forms.Label lbPCh26;
        private System.Windows.Forms.Label lbPCh25;
        private System.Windows.Forms.Label lbPCh24;
        private System.Windows.Forms.Button btnClearCnt23;
        private System.Windows.Forms.Button btnClearCnt22;
        private System.Windows.Forms.Button btnClearCnt21;
        private System.Windows.Forms.Button btnClearCnt20;
        private System.Windows.Forms.Button btnClearCnt19;
        private System.Windows.Forms.Button btnClearCnt18;
        private System.Windows.Forms.Button btnClearCnt17;
        private System.Windows.Forms.Button btnClearCnt16;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label lbPCh23;
        private System.Windows.Forms.Label lbPCh22;
        private System.Windows.Forms.Label lbPCh21;
        private System.Windows.Forms.Label lbPCh20;
        private System.Windows.Forms.Label lbPCh19;
        private System.Windows.Forms.Label lbPCh18;
        private System.Windows.Forms.Label lbPCh17;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label lbPCh16;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// The designer leaves it disabled with the default 100 ms interval of a Windows Forms
        /// timer. Closing enables it when a pass is still marked in progress, and each tick retries
        /// the shutdown.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnClearDILatch;
        private System.Windows.Forms.Button btnPeriodTimeout;
        /// <summary>
        /// The designer gives it "No Inverse" and "Inverse"; ConfigID adds "3" to "255" when the
        /// module has a DI filter. Its SelectedIndex is what gets read and written as the reverse
        /// flag.
        /// </summary>
        private System.Windows.Forms.ComboBox cboInverse;
        /// <summary>
        /// Stays null because InitializeComponent adds nothing to it, so Dispose skips
        /// components.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbfilter;
        private System.Windows.Forms.Label lbptimeout;
        private System.Windows.Forms.Label lbReverseState;
        private System.Windows.Forms.TextBox txtPeriodTimeout;
        private System.Windows.Forms.Label lbpms;
        private System.Windows.Forms.TextBox txtDIFilter;
        private System.Windows.Forms.Label lbfilterms;

        /// <summary>
        /// All per-channel arrays hold 32 entries, so DICh must not exceed 32.
        /// </summary>
        private Label[] lbCh=new Label[32];
        private Button[] btnClearCnt=new Button[32];
        private Label[] lbDICnt = new Label[32];
        private Label[] lbDIDuty = new Label[32];
        private Label[] lbDIPeriod = new Label[32];
        private Label[] lbDIHLevel = new Label[32];
        private Label[] lbDILLevel = new Label[32];
        /// <summary>
        /// These boxes hold no image. SetDICorlor paints a filled circle onto them on each pass.
        /// </summary>
        private PictureBox[] lbDI = new PictureBox[32];
        private PictureBox[] lbDIHLatch = new PictureBox[32];
        private PictureBox[] lbDILLatch = new PictureBox[32];
        /// <summary>
        /// Each combo's Tag holds its channel as a boxed int, and item index 0 or 1 is the edge
        /// value.
        /// </summary>
        private ComboBox[] cboDICntEdge = new ComboBox[32];
        /// <summary>
        /// Counts UI_Activated calls; the fifth and every later call sets gotFocus.
        /// </summary>
        private int updateCount = 0;
        private Label label1;
        private Label label2;
        private Button btnAsCh0;
        private CheckBox ckAsCh0;
        private Button btnClearAll;
        /// <summary>
        /// Enabled in Load only when doModel is set. Its interval is then replaced after each pass.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;
        /// <summary>
        /// Once MouseMove sets it, it stays true, so every later UI_Activated call sets gotFocus.
        /// MouseMove fires only over the form's own client area, not over child controls such as
        /// the tab control.
        /// </summary>
        private bool keyPressed = false;

        /// <summary>
        /// The order matters. uiCtrl is built before InitializeComponent, the control arrays after
        /// it, and OfflineFlag before ConfigID; InitUI runs last because it uses the arrays and the
        /// tab pages.
        /// </summary>
        public DiCounterForm(CIO io,bool ifOffline)
        {
            #region show the dll version
			// AssemblyName.Version.ToString gives the four-part "major.minor.build.revision" form
			// that LoadVer shows.
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly() ;
			System.Reflection.AssemblyName an=asm.GetName();
			assemName=an.Name;
			assemVer=an.Version.ToString();
            #endregion

            IoHandle = io;
            // uiCtrl is given this form as well as the handle.
            uiCtrl = new FormUICtrl(IoHandle, this);

            canShutdown = false;
            activated = false;
            frmActivated = false;

            InitializeComponent();
            // This must run after InitializeComponent, which creates the labels and buttons
            // collected here.
            lbCh=new Label[32]{lbPCh0,lbPCh1,lbPCh2,lbPCh3,lbPCh4,lbPCh5,lbPCh6,lbPCh7,lbPCh8,lbPCh9,lbPCh10,lbPCh11,lbPCh12,lbPCh13,lbPCh14,lbPCh15,
                               lbPCh16,lbPCh17,lbPCh18,lbPCh19,lbPCh20,lbPCh21,lbPCh22,lbPCh23,lbPCh24,lbPCh25,lbPCh26,lbPCh27,lbPCh28,lbPCh29,lbPCh30,lbPCh31};
            btnClearCnt = new Button[32] { btnClearCnt0, btnClearCnt1, btnClearCnt2, btnClearCnt3, btnClearCnt4, btnClearCnt5, btnClearCnt6, btnClearCnt7, btnClearCnt8, btnClearCnt9, 
                                            btnClearCnt10,btnClearCnt11,btnClearCnt12,btnClearCnt13,btnClearCnt14,btnClearCnt15,btnClearCnt16,btnClearCnt17,btnClearCnt18,btnClearCnt19,
                                            btnClearCnt20,btnClearCnt21,btnClearCnt22,btnClearCnt23,btnClearCnt24,btnClearCnt25,btnClearCnt26,btnClearCnt27,btnClearCnt28,btnClearCnt29,
                                            btnClearCnt30,btnClearCnt31};
            // A failure here is reported and construction continues, so later steps in this block
            // may not have run.
            try
            {
                // Closing removes this handler without checking needShow; removing a handler that
                // was never added has no effect.
                if (io.needShow==true)
                {
                    EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                }

                if (IoHandle.doModel==true)
                {
                    // These are subscribed only when doModel is set; Closing removes them under
                    // the same condition.
                    EventCenter.doConfigEvent+=new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent+=new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
               
                // ConfigID passes this flag to the ConfigCtrl it creates, so it has to be stored
                // first.
                OfflineFlag = ifOffline;
                                
                // ConfigID adds the configuration control to tab 0 and, when the module has a DI
                // filter, fills cboInverse.
                ConfigID();

                // Sized from tbEvent, which the designer sets to 1005 x 508.
                evLog = new eventLog(IoHandle, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);

                // Sized from tbSummary in the same way as the event log. Load and later handlers
                // call UpdateSummarize on it.
                summary = new SummaryCtrl(IoHandle, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);

                InitUI();
            }
            catch (System.Exception exp)
            {
                EventCenter.Raise(exp.Message, "Init UI failed "); 
            }
        }

        private void OnProtocolChanged(int protocol)
        { 
            // No action is taken for any protocol change.
            if(IoHandle.isRemote)
            {
            }
        }

        #region UI
        /// <summary>
        /// Builds one row per channel at runtime. The x positions 65, 135, 330, 430, 500, 590, 700,
        /// 820 and 900 line up under the designer's header labels for status, count, edge, duty,
        /// period, high level, low level and the two latches. Both loops have fixed bounds, so all
        /// 32 rows exist whatever DICh is.
        /// </summary>
        private void InitUI()
        {
            //New Layout
            int spY = 28;

            // Channels 0..15 go on tbPWM, the first DI page.
            for (int i = 0; i < 16; i++)
            {
                // This overrides the designer positions. Row i sits at y = 30 + 28 * i, so channel
                // 15 lands at 450.
                lbCh[i].Location = new Point(20, 30 + (i) * spY);

                // 18 x 18 lamp for the input state; SetDICorlor fills its whole area.
                lbDI[i] = new PictureBox();
                lbDI[i].Location = new Point(65, 30 + (i) * spY);
                lbDI[i].Size = new Size(18, 18);
                tbPWM.Controls.Add(lbDI[i]);

                // Count labels show "0" until a ReadDICnt for that channel succeeds.
                lbDICnt[i] = new Label();
                lbDICnt[i].Location = new Point(135, 30 + (i) * spY);
                lbDICnt[i].Size = new Size(70, 20);
                lbDICnt[i].BackColor = Color.White;
                lbDICnt[i].Text = "0";
                tbPWM.Controls.Add(lbDICnt[i]);

                // The designer created these buttons and wired them to Clear_DICnt. Here they are
                // only moved to x 225 on the row's y.
                btnClearCnt[i].Location = new Point(225, 30 + (i) * spY);

                cboDICntEdge[i] = new ComboBox();
                // Item order defines the edge value: index 0 is falling and index 1 is rising,
                // matching the bit values read and written.
                cboDICntEdge[i].Items.Add("Falling Edge");
                cboDICntEdge[i].Items.Add("Rising Edge");
                cboDICntEdge[i].Location = new Point(330, 30 + (i) * spY);
                cboDICntEdge[i].Size = new Size(90,20);
                // Tag holds the channel number; OnCHEdgeChanged parses it to find which bit to
                // change.
                cboDICntEdge[i].Tag = i;
                tbPWM.Controls.Add(cboDICntEdge[i]);
                // The handler is attached before any item is selected, so InitUI raises no edge
                // change. The first selections come from GetCntEdge while activated is false.
                cboDICntEdge[i].SelectedIndexChanged += new EventHandler(OnCHEdgeChanged);
                
                lbDIDuty[i] = new Label();
                lbDIDuty[i].Location = new Point(430, 30 + (i) * spY);
                lbDIDuty[i].Size = new System.Drawing.Size(50, 20);
                lbDIDuty[i].BackColor = Color.White;
                lbDIDuty[i].Text = "0";
                tbPWM.Controls.Add(lbDIDuty[i]);

                lbDIPeriod[i] = new Label();
                lbDIPeriod[i].Location = new Point(500, 30 + (i) * spY);
                lbDIPeriod[i].Size = new System.Drawing.Size(70, 20);
                lbDIPeriod[i].BackColor = Color.White;
                lbDIPeriod[i].Text = "0";
                tbPWM.Controls.Add(lbDIPeriod[i]);

                lbDIHLevel[i] = new Label();
                lbDIHLevel[i].Location = new Point(590, 30 + (i) * spY);
                lbDIHLevel[i].Size = new System.Drawing.Size(70, 20);
                lbDIHLevel[i].BackColor = Color.White;
                lbDIHLevel[i].Text = "0";
                tbPWM.Controls.Add(lbDIHLevel[i]);

                lbDILLevel[i] = new Label();
                lbDILLevel[i].Location = new Point(700, 30 + (i) * spY);
                lbDILLevel[i].Size = new System.Drawing.Size(70, 20);
                lbDILLevel[i].BackColor = Color.White;
                lbDILLevel[i].Text = "0";
                tbPWM.Controls.Add(lbDILLevel[i]);

                lbDIHLatch[i] = new PictureBox();
                lbDIHLatch[i].Location = new Point(820, 30 + (i) * spY);
                lbDIHLatch[i].Size = new Size(18, 18);
                tbPWM.Controls.Add(lbDIHLatch[i]);

                lbDILLatch[i] = new PictureBox();
                lbDILLatch[i].Location = new Point(900, 30 + (i) * spY);
                lbDILLatch[i].Size = new Size(18, 18);
                tbPWM.Controls.Add(lbDILLatch[i]);


            }

            // Same layout as the first loop, but every control is added to tbPWM1.
            for (int i = 16; i < 32; i++)
            {
                // Channels 16..31 go on the second DI page, reusing rows 0..15.
                lbCh[i].Location = new Point(20, 30 + (i-16) * spY);

                lbDI[i] = new PictureBox();
                lbDI[i].Location = new Point(65, 30 + (i-16) * spY);
                lbDI[i].Size = new Size(18, 18);
                tbPWM1.Controls.Add(lbDI[i]);

                lbDICnt[i] = new Label();
                lbDICnt[i].Location = new Point(135, 30 + (i-16) * spY);
                lbDICnt[i].Size = new Size(70, 20);
                lbDICnt[i].BackColor = Color.White;
                lbDICnt[i].Text = "0";
                tbPWM1.Controls.Add(lbDICnt[i]);

                btnClearCnt[i].Location = new Point(225, 30 + (i-16) * spY);

                cboDICntEdge[i] = new ComboBox();
                cboDICntEdge[i].Items.Add("Falling Edge");
                cboDICntEdge[i].Items.Add("Rising Edge");
                cboDICntEdge[i].Location = new Point(330, 30 + (i-16) * spY);
                cboDICntEdge[i].Size = new Size(90,20);
                cboDICntEdge[i].Tag = i;
                tbPWM1.Controls.Add(cboDICntEdge[i]);
                cboDICntEdge[i].SelectedIndexChanged += new EventHandler(OnCHEdgeChanged); 

                lbDIDuty[i] = new Label();
                lbDIDuty[i].Location = new Point(430, 30 + (i-16) * spY);
                lbDIDuty[i].Size = new System.Drawing.Size(50, 20);
                lbDIDuty[i].BackColor = Color.White;
                // Duty labels on this page start with the text "50". RunMonitor replaces it once a
                // duty read for that channel succeeds.
                lbDIDuty[i].Text = "50";
                tbPWM1.Controls.Add(lbDIDuty[i]);

                lbDIPeriod[i] = new Label();
                lbDIPeriod[i].Location = new Point(500, 30 + (i-16) * spY);
                lbDIPeriod[i].Size = new System.Drawing.Size(70, 20);
                lbDIPeriod[i].BackColor = Color.White;
                lbDIPeriod[i].Text = "0";
                tbPWM1.Controls.Add(lbDIPeriod[i]);

                lbDIHLevel[i] = new Label();
                lbDIHLevel[i].Location = new Point(590, 30 + (i-16) * spY);
                lbDIHLevel[i].Size = new System.Drawing.Size(70, 20);
                lbDIHLevel[i].BackColor = Color.White;
                lbDIHLevel[i].Text = "0";
                tbPWM1.Controls.Add(lbDIHLevel[i]);

                lbDILLevel[i] = new Label();
                lbDILLevel[i].Location = new Point(700, 30 + (i-16) * spY);
                lbDILLevel[i].Size = new System.Drawing.Size(70, 20);
                lbDILLevel[i].BackColor = Color.White;
                lbDILLevel[i].Text = "0";
                tbPWM1.Controls.Add(lbDILLevel[i]);

                lbDIHLatch[i] = new PictureBox();
                lbDIHLatch[i].Location = new Point(820, 30 + (i-16) * spY);
                lbDIHLatch[i].Size = new Size(18, 18);
                tbPWM1.Controls.Add(lbDIHLatch[i]);

                lbDILLatch[i] = new PictureBox();
                lbDILLatch[i].Location = new Point(900, 30 + (i-16) * spY);
                lbDILLatch[i].Size = new Size(18, 18);
                tbPWM1.Controls.Add(lbDILLatch[i]);
            }
        }

        #endregion

        #region OnCntEdge

        /// <summary>
        /// Writes a counter edge. With useProtocol below 1, edge 0 means falling and any other
        /// value means rising, and the setting goes out through SetModuleConfig. Otherwise edge is
        /// passed on unchanged to Set_DICnt_Edge.
        /// </summary>
        private void UpdateCntEdgeUI(uint edge)
        {
            byte tt = 0;
            byte net = 0;
            byte cc = 0;

            CmdDebug cmdDebug = new CmdDebug("SetCountEdge");
            cmdDebug.cmdType = CmdDebug.CT_SET;

            if (IoHandle.useProtocol < 1)
            {
                // With this protocol the edge is one bit (0x80) of the FF byte, so it applies to
                // all channels at once. The other seven bits of FF are kept. Example: FF = 0x05
                // becomes 0x85 for a rising edge and 0x05 for a falling edge.
                if (edge == 0)
                    cc = (byte)(IoHandle.FF & 0x7f);
                else
                    cc = (byte)(IoHandle.FF | 0x80);

                // TT and CC are sent back unchanged; only the edge bit differs from what
                // GetCntEdge last read into IoHandle.
                Int16 retval = Protocol.SetModuleConfig(IoHandle, ref cmdDebug, (byte)IoHandle.netAddress, (byte)IoHandle.TT, (byte)IoHandle.CC, cc);
            }
            else
            {
                // In this branch edge is sent as the whole value, without any masking.
                DIOProtocol.Set_DICnt_Edge(IoHandle, ref cmdDebug,edge);
            }
        }

        /// <summary>
        /// Copies channel 0's edge to every channel in one write, then reads the edges back so the
        /// combos match the module.
        /// </summary>
        private void btnAsCh0_Click(object sender, EventArgs e)
        {
            // This return comes before Var.waitFlag is set, so the flag is left as it was.
            if (activated == false)
                return;

            Int16 ret = 0;

            // setAsCh0 is raised here and cleared at the end of the handler.
            setAsCh0 = true;
            // Var.waitFlag must be set before waitReady and cleared on every exit path. Otherwise
            // tmrRefresh stops polling for good.
            Var.waitFlag = true;

            uint val = 0;
            // The buffer holds one byte per channel.
            byte[] tmp = new byte[(int)uiCtrl.DICh];

            // If waitReady returns false, no command is sent, but the flags below are still
            // cleared.
            if (Var.waitReady() == true)
            {
                CmdDebug cmdDebug = new CmdDebug("");

                try
                {
                    #region get tmp array
                    // With DICh 4 and channel 0 set to rising, tmp becomes {1,1,1,1}.
                    for (int i = 0; i < uiCtrl.DICh; i++)
                    {
                        // Every channel copies channel 0's selection (0 = falling, 1 = rising).
                        tmp[i] = (byte)cboDICntEdge[0].SelectedIndex;
                    }
                    #endregion

                    // With this protocol only one edge exists for the whole module, so the first
                    // entry is enough. The button is hidden in that mode anyway.
                    if (IoHandle.useProtocol < 1)
                        UpdateCntEdgeUI(tmp[0]);
                    else
                    {
                        #region set dicntEdge
                        // With every entry equal, bit order does not matter: for DICh 4, all
                        // rising packs to 0xF and all falling to 0.
                        val = Utility.BitToLong(tmp, (int)uiCtrl.DICh);
                        cmdDebug = new CmdDebug("SetDICntEdge");
                        // The return code is not checked here; GetCntEdge below shows what the
                        // module actually holds.
                        ret = DIOProtocol.Set_DICnt_Edge(IoHandle, ref cmdDebug, val);
                        #endregion
                    }
                    //update UI
                    GetCntEdge();
                }
                catch (Exception)
                {
                }
            }

            // An exception in the try block is swallowed, so this line also runs after a failed
            // write.
            Var.waitFlag = false;
            setAsCh0 = false;
        }

        /// <summary>
        /// Raised by each edge combo, including when GetCntEdge sets SelectedIndex. It writes a
        /// single changed channel and then reads the edges back.
        /// </summary>
        private void OnCHEdgeChanged(object sender, System.EventArgs e)
        {
            CmdDebug cmdDebug = new CmdDebug("");

            // While GetCntEdge fills the combos, this returns before any write and releases
            // waitFlag.
            if (activated == false)
            {
                Var.waitFlag = false;
                return;
            }

            // The mask is built for DICh channels only, so diCntEdgeBits entries beyond DICh are
            // not sent.
            uint val = 0;
            byte[] tmp = new byte[(int)uiCtrl.DICh];

            #region get tmp array
            for (int i = 0; i < uiCtrl.DICh; i++)
            {
                // Start from the edge bits last read from the module, not from the other combos.
                // Only the changed channel is overridden, so the mask sent has one bit different
                // from the module's current state.
                tmp[i] = diCntEdgeBits[i];
            }
            #endregion

            Var.waitFlag = true;

            // The write goes ahead only when waitReady succeeds; in every case the handler ends by
            // clearing Var.waitFlag.
            if (Var.waitReady() == true)
            {
                // The sender's Tag is the channel number set in InitUI.
                short x = Int16.Parse(((ComboBox)sender).Tag.ToString());
                Int16 ret = 0;

                try
                {
                    // Example: bits read as {0,1,0,0}; choosing Rising on channel 2 gives
                    // {0,1,1,0}.
                    tmp[x] = (byte)cboDICntEdge[x].SelectedIndex;

                    // With this protocol one edge covers the whole module, so only the changed
                    // channel's value is sent.
                    if (IoHandle.useProtocol < 1)
                        UpdateCntEdgeUI(tmp[x]);
                    else
                    {
                        #region set dicntEdge
                        // Packs one byte per channel (0 = falling, 1 = rising) into a bit mask of
                        // DICh bits before sending.
                        val = Utility.BitToLong(tmp, (int)uiCtrl.DICh);
                        cmdDebug = new CmdDebug("SetDICntEdge");
                        ret = DIOProtocol.Set_DICnt_Edge(IoHandle, ref cmdDebug, val);
                        #endregion
                    }
                    //update UI
                    GetCntEdge();
                }
                catch (Exception)
                {
                }
            }

            Var.waitFlag = false;

        }


        /// <summary>
        /// Reads the counter edge from the module into diCntEdgeBits and the combos. On both normal
        /// returns it leaves activated true, whatever its value was on entry.
        /// </summary>
        private void GetCntEdge()
        {
            // Cleared first so the combo events raised below do nothing.
            activated = false;

            uint val = 0;

            CmdDebug cmdDebug = new CmdDebug("GetDICntEdge");
            Int16 ret = 0;

            byte tt = 0, cc = 0, wwdt = 0;


            // With useProtocol below 1, the edge comes from the module config read; otherwise it
            // comes from a dedicated per-channel edge mask.
            if (IoHandle.useProtocol < 1)
            {
                cmdDebug = new CmdDebug("GetModuleConfig");
                // On a failed read the stored values and the combos are left as they were.
                if (Protocol.GetModuleConfig(IoHandle, ref cmdDebug, ref tt, ref cc, ref wwdt) != 0)
                {
                    activated = true;
                    return;
                }

                // UpdateCntEdgeUI builds its next write from these stored values, so an edge write
                // for this protocol depends on a successful read here.
                IoHandle.FF = wwdt;
                IoHandle.TT = tt;
                IoHandle.CC = cc;

                // With this protocol only bit 7 of the FF byte carries the edge, so every channel
                // shows the same setting.
                if ((wwdt & 0x80) == 0)
                {
                    // Example: an FF byte of 0x05 has bit 7 clear, so every channel shows Falling
                    // Edge; 0x85 has it set, so every channel shows Rising Edge.
                    for (int i = 0; i < uiCtrl.DICh; i++)
                    {
                        diCntEdgeBits[i] = 0;
                        cboDICntEdge[i].SelectedIndex = 0;
                    }
                }
                else
                {
                    for (int i = 0; i < uiCtrl.DICh; i++)
                    {
                        diCntEdgeBits[i] = 1;
                        cboDICntEdge[i].SelectedIndex = 1;
                    }
                }
            }
            else
            {
                // One byte per channel, filled from the packed mask by Utility.toBinary.
                byte[] uinvsBit = new byte[(int)uiCtrl.DICh];

                // val receives the packed edge mask for all channels.
                ret = DIOProtocol.Get_DICnt_Edge(IoHandle, ref cmdDebug, ref val);

                // On a failed read, diCntEdgeBits and the combos keep their previous values.
                if (ret == 0)
                {
                    // Each entry becomes a combo index, and the combo has two items, so the values
                    // used are 0 and 1.
                    Utility.toBinary(val, uiCtrl.DICh, uinvsBit);

                    for (int i = 0; i < uiCtrl.DICh; i++)
                    {
                        diCntEdgeBits[i] = uinvsBit[i];
                        // ComboBox raises SelectedIndexChanged only when the index actually
                        // changes, so channels whose edge is unchanged raise no event.
                        cboDICntEdge[i].SelectedIndex = uinvsBit[i];
                    }
                }

            }
            // Reached after either branch, including the failed read in the second branch.
            activated = true;
        }

        #endregion

        /// <summary>
        /// Runs from the constructor. It builds the configuration control with fixed support flags,
        /// reads the module configuration through it, sets the pulse pattern display format and,
        /// when the module has a DI filter, extends the inverse combo. Any exception is raised
        /// through EventCenter and stops the remaining steps.
        /// </summary>
        private void ConfigID()
        {
            // Unused beyond this method.
            int snLevel = 10;
            try
            {
                string id = uiCtrl.ID;
                supportParity = true;
                supportDelay = true;
                supportModbusEngineer = false;
                supportModuleTypeCode = true;

                // The flags above are passed in as set just before, together with OfflineFlag from
                // the constructor.
                ioConfig = new ConfigCtrl(IoHandle, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                // GetConfig may replace IoHandle through ref and fills useTT and useFF.
                ioConfig.GetConfig(ref IoHandle, ref useTT, ref useFF);

                // Tab 0 is the Configuration page.
                tabPWM.TabPages[0].Controls.Add(ioConfig);

                // Bounded by IoHandle.module.diCh, not uiCtrl.DICh, so piPattern must have at
                // least diCh entries.
                for (int i = 0; i < IoHandle.module.diCh; i++)
                {
                    // Pulse patterns are shown as 4-byte hex.
                    IoHandle.module.piPattern[i].UseHexFormat = true;
                    IoHandle.module.piPattern[i].HexBytes = 4;
                }

                #region DI Inverse,FilterTime,PeriodTimeOut
                // Both controls become visible here, but ChangeTBUI sets their Visible again on
                // each tab change.
                if (IoHandle.module.hasDIFilter == true)
                {
                    lbfilter.Visible = true;
                    cboInverse.Visible = true;

                    // These items follow "No Inverse" and "Inverse", so item text and index
                    // differ. The module is sent the index: selecting "3" sends 2 and selecting
                    // "255" sends 254.
                    for (int i = 3; i <= 255; i++)
                    {
                        // After the loop the combo holds 255 items, indices 0 to 254.
                        cboInverse.Items.Add(i.ToString());
                    }
                }
                #endregion
            }
            catch (Exception exp)
            {
                EventCenter.Raise(exp.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Public entry that puts msg on the status bar.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>
        /// The order is layout, language text, edge read, DI settings read, DI page selection,
        /// title, version list, then the timer. Exceptions inside the try are reported and the
        /// steps after the try still run.
        /// </summary>
        private void DiCounterForm_Load(object sender, System.EventArgs e)
        {
            // Removing the About tab shifts later tabs down by one. ChangeTBUI relies on the
            // resulting order: 0 Configuration, 1 and 2 the DI pages, 3 Events, 4 Summary.
            tabPWM.TabPages.Remove(tbAbout);

            // strMsg is assigned but not passed on anywhere in this method.
            string strMsg = "Enter Load";
            try
            {           
                // Selecting tab 0 first means that moving to tab 1 later is a real change and
                // raises SelectedIndexChanged.
                tabPWM.SelectedIndex = 0;

                #region Should add btnSetting in outside or not
                // For a remote module, the write button and the ini control move out of the tab
                // onto the form, below the tabs.
                if (IoHandle.module.ru87K == false)
                {
                    // A remote module that is not ru87K moves the write button and the ini control
                    // out of the Configuration tab.
                    if (IoHandle.isRemote == true)
                    {
                        tbConfiguration.Controls.Remove(btnSetting);
                        this.Controls.Add(btnSetting);
                        // With the designer sizes, Exit sits at x 14 with width 67, so the button
                        // lands at x 91 on Exit's row.
                        btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                        btnSetting.Text = "Write Configurations to I/O Module";

                        iniCtrl = new iniComment(IoHandle);
                        this.Controls.Add(iniCtrl);
                        // With the designer button width of 262, the ini control starts at 91 +
                        // 262 + 10 = 363.
                        iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                        // The height is taken before btnSetting.Height is changed below, so it
                        // uses the designer height of 30.
                        iniCtrl.Height = btnSetting.Height + 10;
                        iniCtrl.AdjustUI(btnSetting);
                    }
                    else
                    {
                        // Bottom-right of the Configuration tab: with the designer sizes, x is
                        // 1005 - 262 - 30 = 713.
                        btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                    }
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
                // This is set after the placements above, so they used the designer height of 30
                // rather than Exit's 28.
                btnSetting.Height = btnExit.Height;

                // The height is derived from the Exit button so the status bar fits under it.
                this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
                #endregion
                // The width follows the Configuration tab's right edge plus a 25 pixel margin.
                this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

                #region should disabled btnSetting or not
                // With auto configuration on a live module, writing the configuration is disabled.
                if (IoHandle.module.autoConfig == true && IoHandle.isOffline == false)
                {
                    // The button is disabled only in this case and nothing in the form enables it
                    // again.
                    btnSetting.Enabled = false;
                }
                #endregion

                //Language----------Start
                activated = false;
                // GetUIText comes before the save and LoadUIText after it, so the saved language
                // data reflects the text just read.
                uiCtrl.GetUIText();

                // The UI language is saved once per device handle.
                if (IoHandle.LangSaved == false)
                {
                    // Setting the flag before the save means a failed save is not retried on the
                    // next Load with the same handle.
                    IoHandle.LangSaved = true;
                    Document.SaveUILanguage(IoHandle, "English", IoHandle.uiName, IoHandle.uiValue, false);
                }
                // The text is applied while activated is false, so no edge writes or exception
                // pop-ups can run during it.
                uiCtrl.LoadUIText();
                //Language------------------End

                GetCntEdge();
                // Fills the inverse combo and both text boxes from the module; each field keeps
                // its text if its read fails.
                LoadDIConfig();

                //goto DI page
                tabPWM.SelectedIndex = 1;

                #region Update title
                // Remote modules are titled as offline configuration with the firmware; other
                // modules are titled by their offline state.
                if (IoHandle.isRemote == true)
                {
                    // The firmware shows as four hex digits: 0x1A2 becomes "01A2".
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
                }
                else
                {
                    if (IoHandle.isOffline == true && IoHandle.isRemote == false)
                        this.Text = uiCtrl.ID + " [Offline Configuration]";
                    else
                        this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                }
                #endregion

                LoadVer();

                // With this protocol the edge is a single module-wide setting, so copying channel
                // 0 to all channels would change nothing.
                if (IoHandle.useProtocol < 1)
                    btnAsCh0.Visible = false;
            }
            catch (Exception exp)
            {
                // The failing stage is not recorded, so any step after the one that threw in this
                // try is skipped.
                EventCenter.Raise("Form Load Stage " + exp.Message, "Exception at FormLoad");
            }

            // Marks the reverse setting as taking effect at init for the protocol below 1.
            if (IoHandle.useProtocol < 1)
                lbReverseState.Text = lbReverseState.Text + "(INIT*)";

            // This runs outside the try, so an exception here is not caught by Load.
            summary.UpdateSummarize();

            // Polling starts only for doModel; otherwise only the first activation runs a
            // RunMonitor pass.
            if (IoHandle.doModel == true)
            {
                // 2000 is only the first interval; tmrRefresh_Tick replaces it after each pass.
                tmrRefresh.Enabled = true;
                // The timer is enabled before the interval is set. Both happen on the UI thread,
                // so no tick can run between them.
                tmrRefresh.Interval = 2000;
            }
        }

        #region DI reverse,DI filter time ,DI Period timeout
        /// <summary>
        /// show DI Inverse, DI Filter time,DI Period timeout
        /// </summary>
        private void LoadDIConfig()
        {
            // The three settings are read one after another, each with its own CmdDebug and return
            // check.
            Int16 ret = 0;
            CmdDebug cmdDebug = new CmdDebug("GetDIInverse");

            Int16 diInverse = 0;
            // diInverse is read as a 16-bit value and used directly as a combo index.
            ret = DIOProtocol.GetDIReverseFlag(IoHandle, ref cmdDebug, ref diInverse);

            // The reverse flag maps directly to a combo index. A value past the last item makes
            // SelectedIndex throw.
            if (ret == 0)
                cboInverse.SelectedIndex = (int)diInverse;

            UInt16 filterTime = 0;
            cmdDebug = new CmdDebug("GetDIFilter");
            // The filter time is shown as a plain unsigned number next to an "ms" label.
            ret = DIOProtocol.GetDIFIlterTime(IoHandle, ref cmdDebug, ref filterTime);

            // Each field is updated only when its read returns 0; on failure it keeps the previous
            // text.
            if (ret == 0)
                txtDIFilter.Text = filterTime.ToString();

            // Read the same way as the filter time; a failure keeps the previous text.
            UInt16 periodTimeout = 0;
            cmdDebug = new CmdDebug("GetDIPeriodTimeout");
            ret = DIOProtocol.GetDIPeriodTimeout(IoHandle, ref cmdDebug, ref periodTimeout);

            if (ret == 0)
                txtPeriodTimeout.Text = periodTimeout.ToString();
        }

        /// <summary>
        /// Validates both text boxes, then writes the inverse flag, the filter time and the period
        /// timeout, and reads all three back.
        /// </summary>
        private void btnPeriodTimeout_Click(object sender, System.EventArgs e)
        {
            // The three settings are written in a fixed order: inverse, filter, then timeout.
            CmdDebug cmdDebug;

            UInt16 parsedValue;
            // Both texts must parse as UInt16, so "", "-1" and "70000" all stop the handler before
            // any write; parsedValue itself is not used.
            if (!UInt16.TryParse(txtDIFilter.Text, out parsedValue) || !UInt16.TryParse(txtPeriodTimeout.Text, out parsedValue))
            {
                statusBar.Text = "DI filter and period timeout must be numbers from 0 to 65535";
                return;
            }

            #region SetDIInverse
            Int16 ret = 0;
            cmdDebug = new CmdDebug("SetDIInverse");

            Int16 diInverse = 0;
            // If no item is selected, SelectedIndex is -1 and that value is sent.
            diInverse = (Int16)cboInverse.SelectedIndex;
            // This write goes out even if the later writes fail, because no return code is
            // checked.
            ret = DIOProtocol.SetDIReverseFlag(IoHandle, ref cmdDebug, diInverse);
            #endregion

            #region SetDIFilterTimeout
            // Both texts were checked before any write, so Convert.ToUInt16 does not throw here.
            UInt16 filterTime = Convert.ToUInt16(txtDIFilter.Text);
            // A new CmdDebug is made for each command so each one is logged under its own name.
            cmdDebug = new CmdDebug("SetDIFilter");
            ret = DIOProtocol.SetDIFIlterTime(IoHandle, ref cmdDebug, filterTime);
            #endregion

            #region SetDIPeriodTimeout
            UInt16 periodTimeout = Convert.ToUInt16(txtPeriodTimeout.Text);
            cmdDebug = new CmdDebug("SetDIPeriodTimeout");
            ret = DIOProtocol.SetDIPeriodTimeout(IoHandle, ref cmdDebug, periodTimeout);
            #endregion

            // Reads all three settings back so the controls show what the module actually holds,
            // not what was typed. Return codes of the writes are not checked.
            LoadDIConfig();
        }
        #endregion
        
        #region show color of DI,DILowLatch,DIHighLatch
        /// <summary>
        /// change DI,DILowLatch,DIHighLatch's color .
        /// </summary>
        /// <param name="pBox">state every DI channel ,DILowLatch,DIHighLatch</param>
        /// <param name="on">if set 1,change showing color</param>
        private void SetDICorlor(PictureBox pBox, byte on)
        {
            // Both branches create and dispose their own brush and Graphics object on every call.
            SolidBrush solidBrush;
            Graphics g;

            // Only 0 and 1 redraw; any other value leaves the box as it was. Drawing through
            // CreateGraphics is not kept, so a repaint clears the lamp until the next pass.
            if (on == 1)
            {
                // The color is rebuilt from the red, green and blue parts of Var.diOnColor, so a
                // change to those values shows on the next pass.
                solidBrush = new SolidBrush(System.Drawing.Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B));
                g = pBox.CreateGraphics();
                // The circle fills the whole box, 18 x 18 for the lamps made in InitUI.
                g.FillEllipse(solidBrush, new System.Drawing.Rectangle(0, 0, pBox.Width, pBox.Height));
                g.Dispose();
                solidBrush.Dispose();
            }
            else
            {
                if (on == 0)
                {
                    solidBrush = new SolidBrush(System.Drawing.Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B));
                    g = pBox.CreateGraphics();
                    g.FillEllipse(solidBrush, new System.Drawing.Rectangle(0, 0, pBox.Width, pBox.Height));
                    g.Dispose();
                    solidBrush.Dispose();
                }
            }
        }
        #endregion

        #region refresh main form 
        // show details,diCnt...
        private void RunModel()
        {
            // Loops on the calling thread until runFlag is cleared, doing the same reads as
            // RunMonitor in each pass. It pumps messages between passes so a click that clears
            // runFlag can end the loop. It updates only the form's updateFinished, not IoHandle's
            // flags or timing.
            uint uintValue = 0;
            // Buffers are sized by DICh and filled by the protocol calls.
            byte[] diBit = new byte[(int)uiCtrl.DICh];
            uint dicnt = 0;
            uint period = 0;
            uint level = 0;
            uint dpCnt = 0;
            // Locals mirror those in RunMonitor.
            uint diHiLatch = 0, diLoLatch = 0;
            byte[] hiLatch = new byte[(int)uiCtrl.DICh];
            byte[] lowLatch = new byte[(int)uiCtrl.DICh];
            Int16 ret = 0;
            // Each pass covers DICh / 2 channels; with DICh 32 that is 16.
            short dividingCnt = 2;

            CmdDebug cmdDebug = new CmdDebug("ReadDI");
            int step = 0;

            // runFlag is checked only between passes, so a pass that has started always runs to
            // its end.
            while (runFlag)
            {
                try
                {
                    //read di
                    ret = DIOProtocol.ReadDI(IoHandle, ref cmdDebug, ref uintValue, diBit);

                    if (ret == 0)
                    {
                        #region latch --start
                        cmdDebug = new CmdDebug("ReadHiLatch");
                        DIOProtocol.ReadDILatch(IoHandle, ref cmdDebug, 1, ref diHiLatch, hiLatch);

                        cmdDebug = new CmdDebug("ReadLoLatch");
                        DIOProtocol.ReadDILatch(IoHandle, ref cmdDebug, 0, ref diLoLatch, lowLatch);

                        for (Int16 i = 0; i < uiCtrl.DICh; i++)
                        {
                            if (diBit[i] == 1)
                            {
                                SetDICorlor(this.lbDI[i], 1);
                            }
                            else
                            {
                                SetDICorlor(this.lbDI[i], 0);
                            }

                            if (hiLatch[i] == 1)
                            {
                                SetDICorlor(lbDIHLatch[i], 1);
                            }
                            else
                            {
                                SetDICorlor(lbDIHLatch[i], 0);
                            }

                            if (lowLatch[i] == 1)
                            {
                                SetDICorlor(lbDILLatch[i], 1);
                            }
                            else
                            {
                                SetDICorlor(lbDILLatch[i], 0);
                            }
                        }
                        #endregion--end
                    }

                    for (Int16 i = 0; i < (uiCtrl.DICh / dividingCnt); i++)
                    {
                        int x = (loopChIndex * 16 + i);

                        //Get DI Counter
                        cmdDebug = new CmdDebug("ReadDICnt");
                        ret = DIOProtocol.ReadDICnt(IoHandle, ref cmdDebug, x, ref dicnt);
                        if (ret == 0)
                        {
                            lbDICnt[x].Text = dicnt.ToString();
                        }

                        //Get Duty
                        cmdDebug = new CmdDebug("ReadDIDuty");
                        float f = 0f;
                        ret = DIOProtocol.Read_DI_Pulse_Duty(IoHandle, ref cmdDebug, (Int16)x, ref f);

                        if (ret == 0)
                            lbDIDuty[x].Text = Utility.Float2Str(f, EnumFormat.Dot_2, EnumCommas.Dot);

                        //Get Pulse Period
                        cmdDebug = new CmdDebug("ReadDIPeriodTime");
                        ret = DIOProtocol.ReadDIPulsePeriod(IoHandle, ref cmdDebug, x, ref period);

                        if (ret == 0)
                            lbDIPeriod[x].Text = period.ToString();

                        //Get High Level(ms)
                        cmdDebug = new CmdDebug("ReadDIHiPeriodLevel");
                        ret = DIOProtocol.ReadDIPulseLevelPeriod(IoHandle, ref cmdDebug, x, 1, ref level);

                        if (ret == 0)
                            lbDIHLevel[x].Text = level.ToString();

                        //Get Low Level(ms)
                        cmdDebug = new CmdDebug("ReadDILoPeriodLevel");
                        ret = DIOProtocol.ReadDIPulseLevelPeriod(IoHandle, ref cmdDebug, x, 0, ref level);

                        if (ret == 0)
                            lbDILLevel[x].Text = level.ToString();
                    }

                    step = 1;
                    step = 2;

                    // loopChIndex is static and toggles between 0 and 1, so consecutive passes
                    // alternate between channel halves. This state is shared by every instance of
                    // this form.
                    loopChIndex++;
                    if (loopChIndex > 1)
                        loopChIndex = 0;

                    // The 1 ms sleep followed by DoEvents is the only point in the loop where
                    // queued UI messages are handled.
                    Thread.Sleep(1);
                    // DoEvents can run other handlers, including Exit and Closing, before the next
                    // check of runFlag.
                    Application.DoEvents();
                    updateFinished = true;
                }
                catch (Exception exp)
                {
                    // step is declared outside the loop, so after the first full pass it stays 2
                    // for every later exception.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exp.Message;
                    Thread.Sleep(1);
                    Application.DoEvents();
                }
            }

            return;
        }

        /// <summary>
        /// Runs one refresh pass on the calling thread and returns its duration in GetTicks units.
        /// Activated calls it once and tmrRefresh_Tick calls it on every tick; Closing waits on the
        /// IoHandle.updateFinished it sets.
        /// </summary>
        public UInt32 RunMonitor()
        {
            // These buffers and values are local, so nothing carries over between passes except
            // loopChIndex and the label texts.
            uint uintValue = 0;
            byte[] diBit = new byte[(int)uiCtrl.DICh];
            uint dicnt = 0;
            uint period = 0;
            uint level = 0;
            uint dpCnt = 0;
            uint diHiLatch = 0, diLoLatch = 0;
            byte[] hiLatch = new byte[(int)uiCtrl.DICh];
            byte[] lowLatch = new byte[(int)uiCtrl.DICh];
            Int16 ret = 0;
            short dividingCnt = 2;

            CmdDebug cmdDebug = new CmdDebug("ReadDI");
            int step = 0;

            try
            {
                // With runFlag false the else branch only marks the form idle; no module command
                // is sent.
                if (runFlag == true)
                {
                    // startLoopTime is a field, so the elapsed time can be computed after the
                    // pass.
                    startLoopTime = IoHandle.GetTicks();
                    // Closing and timer1_Tick only complete shutdown once this flag is true again,
                    // which the end of the pass or its catch sets.
                    IoHandle.updateFinished = false;
                    //read di
                    ret = DIOProtocol.ReadDI(IoHandle, ref cmdDebug, ref uintValue, diBit);

                    // Status and latch lamps are redrawn only when the DI read succeeds. The
                    // per-channel values below are read either way.
                    if (ret == 0)
                    {
                        #region latch --start
                        // The third argument picks the latch: 1 for high and 0 for low, matching
                        // the command names.
                        cmdDebug = new CmdDebug("ReadHiLatch");
                        DIOProtocol.ReadDILatch(IoHandle, ref cmdDebug, 1, ref diHiLatch, hiLatch);

                        cmdDebug = new CmdDebug("ReadLoLatch");
                        DIOProtocol.ReadDILatch(IoHandle, ref cmdDebug, 0, ref diLoLatch, lowLatch);

                        // Lamps are drawn for channels 0..DICh-1 on both pages in every successful
                        // pass, not only for the current half.
                        for (Int16 i = 0; i < uiCtrl.DICh; i++)
                        {
                            // Any value other than 1 draws the off color.
                            if (diBit[i] == 1)
                            {
                                SetDICorlor(this.lbDI[i], 1);
                            }
                            else
                            {
                                SetDICorlor(this.lbDI[i], 0);
                            }

                            if (hiLatch[i] == 1)
                            {
                                SetDICorlor(lbDIHLatch[i], 1);
                            }
                            else
                            {
                                SetDICorlor(lbDIHLatch[i], 0);
                            }

                            if (lowLatch[i] == 1)
                            {
                                SetDICorlor(lbDILLatch[i], 1);
                            }
                            else
                            {
                                SetDICorlor(lbDILLatch[i], 0);
                            }
                        }
                        #endregion--end
                    }

                    // x is used directly as an index into the 32-entry label arrays.
                    for (Int16 i = 0; i < (uiCtrl.DICh / dividingCnt); i++)
                    {
                        // The half offset is a fixed 16, not DICh / 2. With DICh = 32, pass 0
                        // reads channels 0..15 and pass 1 reads channels 16..31, so each channel's
                        // values refresh every other pass.
                        int x = (loopChIndex * 16 + i);

                        //Get DI Counter
                        cmdDebug = new CmdDebug("ReadDICnt");
                        // If a read fails, that channel's label keeps its last value and the loop
                        // goes on to the next read.
                        ret = DIOProtocol.ReadDICnt(IoHandle, ref cmdDebug, x, ref dicnt);
                        if (ret == 0)
                        {
                            lbDICnt[x].Text = dicnt.ToString();
                        }

                        //Get Duty
                        cmdDebug = new CmdDebug("ReadDIDuty");
                        float f = 0f;
                        // The duty is read as a float and shown through Utility.Float2Str.
                        ret = DIOProtocol.Read_DI_Pulse_Duty(IoHandle, ref cmdDebug, (Int16)x, ref f);

                        if (ret == 0)
                            lbDIDuty[x].Text = Utility.Float2Str(f, EnumFormat.Dot_2, EnumCommas.Dot);

                        //Get Pulse Period
                        cmdDebug = new CmdDebug("ReadDIPeriodTime");
                        ret = DIOProtocol.ReadDIPulsePeriod(IoHandle, ref cmdDebug, x, ref period);

                        if (ret == 0)
                            lbDIPeriod[x].Text = period.ToString();

                        //Get High Level(ms)
                        cmdDebug = new CmdDebug("ReadDIHiPeriodLevel");
                        // The fourth argument picks the level: 1 for high and 0 for low, for the
                        // two level columns.
                        ret = DIOProtocol.ReadDIPulseLevelPeriod(IoHandle, ref cmdDebug, x, 1, ref level);

                        if (ret == 0)
                            lbDIHLevel[x].Text = level.ToString();

                        //Get Low Level(ms)
                        cmdDebug = new CmdDebug("ReadDILoPeriodLevel");
                        // level is shared by the high and low reads, so the low read overwrites
                        // the high value once the label has been updated.
                        ret = DIOProtocol.ReadDIPulseLevelPeriod(IoHandle, ref cmdDebug, x, 0, ref level);

                        if (ret == 0)
                            lbDILLevel[x].Text = level.ToString();
                    }

                    step = 1;
                    step = 2;

                    loopChIndex++;
                    if (loopChIndex > 1)
                        loopChIndex = 0;

                    // This stores the pass time that tmrRefresh_Tick uses for the next interval.
                    IoHandle.oneLoopTime = IoHandle.GetTicks() - startLoopTime;
                    // It is reset before the sleep so shutdown can proceed as soon as the pass
                    // ends.
                    IoHandle.updateFinished = true;
                    // oneLoopTime was taken before this sleep, so the stored pass time does not
                    // include it.
                    Thread.Sleep(1);
                }
                else
                {
                    // With runFlag cleared, this only marks the form as idle for shutdown.
                    IoHandle.updateFinished = true;
                }
            }
            catch (Exception exp)
            {
                // step changes only after every read has finished, so an exception from any
                // protocol call reports step 0.
                statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + exp.Message;
                IoHandle.updateFinished = true;
            }


            // This flag is set after every call, including when runFlag is false or the pass
            // threw.
            IoHandle.hasFinishFirstUpdate = true;

            // Returns the ticks since startLoopTime. When runFlag is false, startLoopTime still
            // holds the start of the last real pass, so the value is measured from then.
            return (UInt32)(IoHandle.GetTicks() - startLoopTime);
        }

        #endregion

        /// <summary>
        /// Public re-read of configuration, counter edge, DI settings and summary. It needs
        /// ioConfig from ConfigID, and GetCntEdge leaves activated true afterwards.
        /// </summary>
        public void UIRefresh()
        {
            byte tmpTT = 0, tmpFF = 0;

            
            // Remote modules are always titled as offline configuration.
            if (IoHandle.isRemote == true)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

            // This re-reads everything from the module, in the same order as Load.
            ioConfig.GetConfig(ref IoHandle, ref useTT, ref useFF);
            GetCntEdge();
            LoadDIConfig();
            summary.UpdateSummarize();
            
        }

        /// <summary>
        /// Writes the offline command list for useProtocol below 1 as an .ini file under
        /// Document.searchResultPath, named from the device parameters.
        /// </summary>
        public void SaveOffCmd()
        {
            // Offline command files are written only for the protocol below 1.
            if (IoHandle.useProtocol >= 1)
                return;

            // The directory comes from a static path in Document, so every form writes into the
            // same folder.
            string fPath = Document.searchResultPath;
            // Example: a parameter string P gives the file name "P.ini".
            string fileName = Utility.ToIOParameter(IoHandle)+".ini";
            // The file name is derived from the device parameters plus ".ini".
            Log logger = new Log(fPath, fileName);

            // OpenOverwrite truncates the file, so the result holds only this call's content.
            logger.OpenOverwrite("[SYSTEM]");

            // Lines are collected and written in a single overwrite.
            List<string> strSequeue = new List<string>();
            // The section order is [SYSTEM], then [COMMENTS], the shared comment lines, the TOTAL
            // line, and one line per command.
            strSequeue.Add("[COMMENTS]");

            // OffLineIO.INIComment is static, so every file gets the same comment lines.
            foreach (string s in OffLineIO.INIComment)
                strSequeue.Add(s);

            // The count is written in hex: 26 commands give "TOTAL=1A".
            strSequeue.Add("TOTAL=" + string.Format("{0:X}", IoHandle.offlineCmdList.Count));

            // i walks offlineTitleList in step with the foreach over offlineCmdList.
            int i = 0;
            // offlineTitleList is indexed in step with offlineCmdList, so it must be at least as
            // long.
            foreach (string s in IoHandle.offlineCmdList)
            {
                // Each line is "title=command"; a title T and a command C give "T=C".
                strSequeue.Add(string.Format("{0}={1}", IoHandle.offlineTitleList[i], s));
                i++;
            }

            // All lines collected above go out in this one call.
            logger.Overwrite(strSequeue);
        }

        /// <summary>
        /// Read-only view of the handle's interface setting.
        /// </summary>
        public Int16 CommunicationInterface
        {
            get { return IoHandle.useInterface; }
        }

        /// <summary>
        /// Read-only view of the handle's port setting.
        /// </summary>
        public Int16 Comport
        {
            get { return IoHandle.usePort; }
        }

        /// <summary>
        /// Subscribed only when doModel is set. Pop-ups are suppressed while activated is false,
        /// which includes edge reads and closing.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
            {
                // The first argument is the message text and the second is the caption, so
                // exceptionSource is shown as the body.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Sorts events by grade. Grades 0 and 4 reach the status bar, 1, 5, 7, 8 and 20 show a
        /// modal box and are logged, 2 and 3 are logged and show a box, 2 also closes the form, and
        /// 6 and any other grade are ignored.
        /// </summary>
        public void OnConfigEvent(int grade,string title, string message)
        {
            // Events are ignored until the form's first activation.
            if (frmActivated)
            {
                // The grades are matched as plain integers; none of these cases throws for an
                // unknown grade.
                switch (grade)
                {
                    // Titles are filtered with String.IndexOf, which is case-sensitive and matches
                    // anywhere in the title.
                    case 0://information
                    case 4://text
                        // These three titles still reach the status bar but are kept out of the
                        // event log.
                        if (title.IndexOf("Analog Input Under Range") >=0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                        {
                        }
                        else
                            evLog.OnMessage(title, message);

                        // Only grade 0 refreshes the summary; grade 4 updates the log and status
                        // bar alone.
                        if (grade == 0)
                            summary.UpdateSummarize();

                        // The status bar always shows the last information or text event, logged
                        // or not.
                        statusBar.Text = title + "==>" + message;
                        // DoEvents lets the status bar repaint before the handler returns to the
                        // code that raised the event.
                        Application.DoEvents();
                        break;
                    // The box is modal, so the warning reaches the event log only after the user
                    // dismisses it.
                    case 1://warning
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // A communication property change ends monitoring and closes the form.
                    case 2://property changed
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before Close so the Closing handler and any later
                        // tick see monitoring as stopped.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3://error
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    // Grades 5, 7 and 8 show a fixed text from Var with the event title as
                    // caption, then log the event.
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title,message);
                        break;
                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 20 behaves like a warning: the box shows the message under the title,
                    // then the event is logged.
                    case 20:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 6 is matched explicitly and nothing is done for it.
                    case 6://Update
                        break;
                }               
            }
        }

        /// <summary>
        /// Lists the assembly names and versions of this form and the libraries it uses.
        /// </summary>
        private void LoadVer()
        {
			// These lines fill lstAbout even though the About tab was removed in Load.
			lstAbout.Items.Add(assemName + ".dll Version :"+assemVer);
			// IOModule, Utility and Protocol expose static assemName and assemVer fields, read
			// without any instance.
			lstAbout.Items.Add(IOModule.assemName + ".dll Version :"+IOModule.assemVer);
			lstAbout.Items.Add(Utility.assemName + ".dll Version :"+Utility.assemVer);
			lstAbout.Items.Add(Protocol.assemName + ".dll Version :"+Protocol.assemVer);
			// ioConfig must exist here, so this line depends on ConfigID having completed.
			lstAbout.Items.Add(ioConfig.assemName + ".dll Version :"+ioConfig.assemVer);

            // The iniCtrl line is added only for remote modules other than ru87K, where Load created it.
            if (IoHandle.isRemote == true && IoHandle.module.ru87K == false)
                lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :"+iniCtrl.assemName);
        }

        #region UI control
        /// <summary>
        /// Called from tabPWM_SelectedIndexChanged with the new index.
        /// </summary>
        private void ChangeTBUI(int index)
        {
            bool bShow = false;

            // Indexes 1 and 2 are the two DI pages (channels 0..15 and 16..31). The DI settings
            // and latch buttons sit on the form itself, so they are hidden here for the other
            // tabs.
            if (index == 1 || index == 2)
            {
                bShow = true;
            }
            else
            {
                bShow = false;
            }

            // All ten controls get the same value, so they show and hide together.
            lbReverseState.Visible = bShow;
            cboInverse.Visible = bShow;
            lbptimeout.Visible = bShow;
            txtPeriodTimeout.Visible = bShow;
            lbpms.Visible = bShow;
            lbfilter.Visible = bShow;
            txtDIFilter.Visible = bShow;
            lbfilterms.Visible = bShow;
            btnClearDILatch.Visible = bShow;
            btnPeriodTimeout.Visible = bShow;
        }
        #endregion

        /// <summary>
        /// Wired by the designer. It also fires when Load selects tab 1, which shows the DI
        /// settings controls.
        /// </summary>
        private void tabPWM_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any tab change counts as user activity for UI_Activated.
            Var.ui_activated = true;

            // The index is read after the change has been applied.

            ChangeTBUI(tabPWM.SelectedIndex);
        }

        /// <summary>
        /// Sent without Var.waitFlag, so it does not wait for waitReady.
        /// </summary>
        private void btnClearDILatch_Click(object sender, System.EventArgs e)
        {
            CmdDebug cmdDebug = new CmdDebug("ClearDILatch");
            Int16 ret = 0;

            // One command clears the latches of all channels; the return code is not checked.
            ret = DIOProtocol.ClearDILatch(IoHandle, ref cmdDebug);
        }


        #region form controllers events
        /// <summary>
        /// e.Cancel is left unchanged, so the window closes in both branches. When a pass is still
        /// marked in progress, the remaining shutdown steps move to timer1, whose default interval
        /// is 100 ms.
        /// </summary>
        private void DiCounterForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing runFlag first makes any further RunMonitor call skip the module reads.
            runFlag = false;
            tmrRefresh.Enabled = false;
            // Resetting this lets a reopened form wait for its own first pass.
            IoHandle.hasFinishFirstUpdate = false;
            // The UI thread blocks here, so no tick of either timer can run during these 100 ms.
            Thread.Sleep(100);

            // waitTicks is static, so closes on every instance add to the same count.
            waitTicks++;

            // Shutdown and unsubscribing happen only if no refresh pass is marked as in progress.
            // Otherwise timer1 finishes the shutdown once the pass ends.
            if (IoHandle.updateFinished == true)
            {
                // quit is set on the shared handle before the form's own flags are changed.
                IoHandle.quit = true;
                // runFlag is set false again in case a pass restored state during the sleep.
                runFlag = false;

                #region FW usage
                // Only in debug mode: the pool matching the protocol is saved, Modbus for
                // useProtocol 1 or above and DCON below 1.
                if (Utility.Debug == true)
                {
                    if (IoHandle.useProtocol >= 1)
                    {
                        if (!IoHandle.hasModbusTable)
                        {
                            IoHandle.SaveModbusPool(true, false);
                        }
                        else
                            IoHandle.SaveModbusPool(true, false);
                    }

                    // The protocol tests are separate ifs and do not overlap, so each close saves
                    // exactly one pool.
                    if (IoHandle.useProtocol < 1)
                    {
                        IoHandle.SaveDCONPool(true, false);
                    }
                }
                #endregion

                // The same condition as the outer check, so this block runs whenever the outer one
                // does.
                if (IoHandle.updateFinished == true)
                {
                    activated = false;
                    updateFinished = true;
                    // canShutdown becomes true only after activated is cleared, so pop-ups stop
                    // before shutdown is reported.
                    canShutdown = true;

                    // Handlers on EventCenter's static events keep this form reachable until they
                    // are removed. Removing with a new delegate works because delegates compare by
                    // target and method. Removing one that was never added does nothing.
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

                    if (IoHandle.doModel == true)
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
        /// Runs every 100 ms after Closing enables it, until IoHandle reports no pass in progress.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Each tick counts, including ticks that find a pass still running.
            waitTicks++;

            // This repeats the shutdown steps of Closing and disables the timer once no refresh
            // pass is in progress.
            if (IoHandle.updateFinished == true)
            {
                // The same steps as the Closing path, ending with the timer disabling itself.
                IoHandle.quit = true;
                // quit is set before the flags so the device stops first.
                runFlag = false;

                #region FW usage
                // Debug mode saves one pool per completed shutdown, chosen by protocol.
                if (Utility.Debug == true)
                {
                    // This is the same debug dump as in Closing.
                    if (IoHandle.useProtocol >= 1)
                    {
                        if (!IoHandle.hasModbusTable)
                        {
                            IoHandle.SaveModbusPool(true, false);
                        }
                        else
                            IoHandle.SaveModbusPool(true, false);
                    }
                    if (IoHandle.useProtocol < 1)
                    {
                        IoHandle.SaveDCONPool(true, false);
                    }
                }
                #endregion

                // activated is cleared before canShutdown is set, as in Closing.
                activated = false;
                // updateFinished is the form's own flag, separate from IoHandle's.
                updateFinished = true;
                canShutdown = true;
                // Disabling the timer here means this block runs only once per shutdown.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Public entry that brings the form to the front and decides when to mark it as focused.
        /// </summary>
        public void UI_Activated()
        {
            // Any state other than Normal is restored; the form has no maximize box, so this
            // covers a minimized window.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }

            // Activate raises the Activated event, whose handler does nothing after the first
            // activation.
            this.Activate();
            this.Focus();

            // Example: with no mouse move and no tab change, the fifth call is the first to set
            // gotFocus.
            updateCount++;

            // gotFocus is set on the fifth call, or earlier after a mouse move or a tab change.
            // updateCount is never reset here, so every later call also sets it.
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Wired to Activated. After the first call frmActivated is true and later activations do
        /// nothing.
        /// </summary>
        private void DiCounterForm_Activated(object sender, System.EventArgs e)
        {
            // Runs only on the first activation: it starts monitoring with one synchronous pass.
            // Later passes come from tmrRefresh.
            if (frmActivated == false)
            {
                // The activation event is raised before any local flag is set.
                EventCenter.OnActivateUIEvent(IoHandle);
                frmActivated = true;
                // activated is set before RunMonitor so the pass runs with edge writes and pop-ups
                // enabled.
                activated = true;

                // runFlag must be true before RunMonitor, or the pass only marks the handle idle.
                runFlag = true;
                // This first pass runs on the UI thread before Activated returns, and it sets
                // IoHandle.hasFinishFirstUpdate.
                RunMonitor();
            }

        }

        #endregion

        #region Button events

        /// <summary>
        /// Shared by all 32 Clear Counter buttons; the channel comes from the clicked button's Tag.
        /// </summary>
        private void Clear_DICnt(object sender, System.EventArgs e)
        {           
            // The same waitFlag bracket as in the other button handlers.
            Int16 ret = 0;

            Var.waitFlag = true;

            // If waitReady returns false, no clear is sent and the flag is still cleared below.
            if (Var.waitReady() == true)
            {
                // The designer sets each button's Tag to its channel number as a string.
                short x = Int16.Parse(((Button)sender).Tag.ToString());

                CmdDebug cmdDebug = new CmdDebug("ClearCnt");
                // The return code is not checked; the count label changes only when a later pass
                // reads it.
                ret = DIOProtocol.ClearDICnt(IoHandle, ref cmdDebug, (int)x);
            }

            Var.waitFlag = false;

        }

        /// <summary>
        /// Clears both flags before Close so Closing and any pending tick see monitoring as
        /// stopped.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            // Clearing activated first blocks edge writes and exception pop-ups during closing.
            activated = false;
            this.Close();
        }

        /// <summary>
        /// Refreshes the summary control only; no module read happens in this form.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes the configuration, to the remote ini control or to the module through ioConfig,
        /// between waitFlag set and clear.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;

            // waitReady returning false skips the write but still clears waitFlag below.
            if (Var.waitReady() == true)
            {
                try
                {
                    // tmp7C and ret are local to the try; ret is checked only in the module
                    // branch.
                    byte tmp7C = 0;
                    Int16 ret = 0;

                    // iniCtrl exists only when Load took the remote branch (not for ru87K).
                    if (IoHandle.isRemote == true && IoHandle.module.ru87K == false)
                        iniCtrl.ToRemote();
                    else
                    {
                        // The page argument is Var.ENUM_PAGE.G_PAGE cast to a byte.
                        ret = ioConfig.UpdateModuleConfig(ref IoHandle, (byte)Var.ENUM_PAGE.G_PAGE);
                        // A failed write closes the form. waitFlag is cleared first because the
                        // normal clear below is skipped by the return.
                        if (ret != 0)
                        {
                            Var.waitFlag = false;
                            // Stopping runFlag before Close keeps a pending tick from reading.
                            runFlag = false;
                            // Close runs inside this handler, so Closing runs before the return
                            // below.
                            this.Close();
                            return;
                        }
                        byte tt = 0, ff = 0;
                        // Re-reading updates IoHandle through ref; tt and ff themselves are not
                        // used.
                        ioConfig.GetConfig(ref IoHandle, ref tt, ref ff);
                    }
                }
                catch (System.Exception exp)
                {
                    // The flag is also cleared after the try, so it ends up false on both paths.
                    Var.waitFlag = false;
                    EventCenter.Raise(exp.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Clears every counter, one command per channel, under one waitFlag hold.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            Int16 ret = 0;

            // Holding waitFlag keeps polling out until all clears are sent.
            Var.waitFlag = true;

            // If waitReady returns false, no counter is cleared.
            if (Var.waitReady() == true)
            {
                // One clear command per channel, 0..DICh-1. Return codes are not checked, so one
                // failure does not stop the rest.
                for (Int16 x = 0; x < uiCtrl.DICh; x++)
                {
                    // Example: with DICh 32 this sends 32 ClearCnt commands, channels 0 to 31 in
                    // order.
                    CmdDebug cmdDebug = new CmdDebug("ClearCnt");
                    ret = DIOProtocol.ClearDICnt(IoHandle, ref cmdDebug, (int)x);
                }
            }
            Var.waitFlag = false;
        }
        #endregion
        
        /// <summary>
        /// Saves the IO summary through the handle; the form changes no state of its own.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            this.IoHandle.SaveIOSummary();
        }

        /// <summary>
        /// Wired by the designer; it only sets keyPressed, which UI_Activated reads.
        /// </summary>
        private void DiCounterForm_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// Skips the tick entirely while any button handler holds Var.waitFlag, and the interval
        /// stays unchanged.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Skips polling while a button handler holds Var.waitFlag, so reads never interleave
            // with a command that is being sent.
            if (Var.waitFlag == false)
            {
                // Var.canUpdate is set false on each tick that passes the waitFlag test.
                Var.canUpdate = false;
                // With stopUpdate set, no pass runs and the interval keeps its last value.
                if (IoHandle.stopUpdate == false)
                {
                    RunMonitor();
                    // The polling interval adapts to the last measured pass: a loop time of 350
                    // sets the next interval to 450. The 100 margin keeps ticks from arriving
                    // before a pass has finished.
                    Var.maxLooptime = IoHandle.oneLoopTime + 100;
                    // oneLoopTime is not negative, so the interval is at least 100; a pass of 0
                    // gives 100.
                    tmrRefresh.Interval =(int) Var.maxLooptime;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Controls added at runtime are owned by their parent's Controls collection and are
            // disposed with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates six tab pages, the 32 channel-name labels and the 32 Clear Counter buttons, with
        /// Tags "0" to "31" wired to Clear_DICnt. It also creates the DI settings controls on the
        /// form itself and wires Load, Activated, Closing and MouseMove. InitUI later moves the
        /// channel labels and buttons and adds the remaining per-channel controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiCounterForm));
            this.tabPWM = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbPWM = new System.Windows.Forms.TabPage();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnAsCh0 = new System.Windows.Forms.Button();
            this.ckAsCh0 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnClearCnt15 = new System.Windows.Forms.Button();
            this.btnClearCnt14 = new System.Windows.Forms.Button();
            this.btnClearCnt13 = new System.Windows.Forms.Button();
            this.btnClearCnt12 = new System.Windows.Forms.Button();
            this.btnClearCnt11 = new System.Windows.Forms.Button();
            this.btnClearCnt10 = new System.Windows.Forms.Button();
            this.btnClearCnt9 = new System.Windows.Forms.Button();
            this.btnClearCnt8 = new System.Windows.Forms.Button();
            this.lbPCh15 = new System.Windows.Forms.Label();
            this.lbPCh14 = new System.Windows.Forms.Label();
            this.lbPCh13 = new System.Windows.Forms.Label();
            this.lbPCh12 = new System.Windows.Forms.Label();
            this.lbPCh11 = new System.Windows.Forms.Label();
            this.lbPCh10 = new System.Windows.Forms.Label();
            this.lbPCh9 = new System.Windows.Forms.Label();
            this.lbPCh8 = new System.Windows.Forms.Label();
            this.btnClearCnt7 = new System.Windows.Forms.Button();
            this.btnClearCnt6 = new System.Windows.Forms.Button();
            this.btnClearCnt5 = new System.Windows.Forms.Button();
            this.btnClearCnt4 = new System.Windows.Forms.Button();
            this.btnClearCnt3 = new System.Windows.Forms.Button();
            this.btnClearCnt2 = new System.Windows.Forms.Button();
            this.btnClearCnt1 = new System.Windows.Forms.Button();
            this.btnClearCnt0 = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbPCh7 = new System.Windows.Forms.Label();
            this.lbPCh6 = new System.Windows.Forms.Label();
            this.lbPCh5 = new System.Windows.Forms.Label();
            this.lbPCh4 = new System.Windows.Forms.Label();
            this.lbPCh3 = new System.Windows.Forms.Label();
            this.lbPCh2 = new System.Windows.Forms.Label();
            this.lbPCh1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbPCh0 = new System.Windows.Forms.Label();
            this.tbPWM1 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.btnClearCnt31 = new System.Windows.Forms.Button();
            this.btnClearCnt30 = new System.Windows.Forms.Button();
            this.btnClearCnt29 = new System.Windows.Forms.Button();
            this.btnClearCnt28 = new System.Windows.Forms.Button();
            this.btnClearCnt27 = new System.Windows.Forms.Button();
            this.btnClearCnt26 = new System.Windows.Forms.Button();
            this.btnClearCnt25 = new System.Windows.Forms.Button();
            this.btnClearCnt24 = new System.Windows.Forms.Button();
            this.lbPCh31 = new System.Windows.Forms.Label();
            this.lbPCh30 = new System.Windows.Forms.Label();
            this.lbPCh29 = new System.Windows.Forms.Label();
            this.lbPCh28 = new System.Windows.Forms.Label();
            this.lbPCh27 = new System.Windows.Forms.Label();
            this.lbPCh26 = new System.Windows.Forms.Label();
            this.lbPCh25 = new System.Windows.Forms.Label();
            this.lbPCh24 = new System.Windows.Forms.Label();
            this.btnClearCnt23 = new System.Windows.Forms.Button();
            this.btnClearCnt22 = new System.Windows.Forms.Button();
            this.btnClearCnt21 = new System.Windows.Forms.Button();
            this.btnClearCnt20 = new System.Windows.Forms.Button();
            this.btnClearCnt19 = new System.Windows.Forms.Button();
            this.btnClearCnt18 = new System.Windows.Forms.Button();
            this.btnClearCnt17 = new System.Windows.Forms.Button();
            this.btnClearCnt16 = new System.Windows.Forms.Button();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.lbPCh23 = new System.Windows.Forms.Label();
            this.lbPCh22 = new System.Windows.Forms.Label();
            this.lbPCh21 = new System.Windows.Forms.Label();
            this.lbPCh20 = new System.Windows.Forms.Label();
            this.lbPCh19 = new System.Windows.Forms.Label();
            this.lbPCh18 = new System.Windows.Forms.Label();
            this.lbPCh17 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.lbPCh16 = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnClearDILatch = new System.Windows.Forms.Button();
            this.btnPeriodTimeout = new System.Windows.Forms.Button();
            this.cboInverse = new System.Windows.Forms.ComboBox();
            this.lbfilter = new System.Windows.Forms.Label();
            this.lbptimeout = new System.Windows.Forms.Label();
            this.lbReverseState = new System.Windows.Forms.Label();
            this.txtPeriodTimeout = new System.Windows.Forms.TextBox();
            this.lbpms = new System.Windows.Forms.Label();
            this.txtDIFilter = new System.Windows.Forms.TextBox();
            this.lbfilterms = new System.Windows.Forms.Label();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabPWM.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbPWM.SuspendLayout();
            this.tbPWM1.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPWM
            // 
            this.tabPWM.Controls.Add(this.tbConfiguration);
            this.tabPWM.Controls.Add(this.tbPWM);
            this.tabPWM.Controls.Add(this.tbPWM1);
            this.tabPWM.Controls.Add(this.tbEvent);
            this.tabPWM.Controls.Add(this.tbSummary);
            this.tabPWM.Controls.Add(this.tbAbout);
            this.tabPWM.Location = new System.Drawing.Point(7, 1);
            this.tabPWM.Name = "tabPWM";
            this.tabPWM.SelectedIndex = 0;
            this.tabPWM.Size = new System.Drawing.Size(1013, 537);
            this.tabPWM.TabIndex = 658;
            this.tabPWM.SelectedIndexChanged += new System.EventHandler(this.tabPWM_SelectedIndexChanged);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(1005, 508);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(342, 452);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(262, 30);
            this.btnSetting.TabIndex = 1;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbPWM
            // 
            this.tbPWM.Controls.Add(this.btnClearAll);
            this.tbPWM.Controls.Add(this.btnAsCh0);
            this.tbPWM.Controls.Add(this.ckAsCh0);
            this.tbPWM.Controls.Add(this.label1);
            this.tbPWM.Controls.Add(this.label21);
            this.tbPWM.Controls.Add(this.label20);
            this.tbPWM.Controls.Add(this.label6);
            this.tbPWM.Controls.Add(this.btnClearCnt15);
            this.tbPWM.Controls.Add(this.btnClearCnt14);
            this.tbPWM.Controls.Add(this.btnClearCnt13);
            this.tbPWM.Controls.Add(this.btnClearCnt12);
            this.tbPWM.Controls.Add(this.btnClearCnt11);
            this.tbPWM.Controls.Add(this.btnClearCnt10);
            this.tbPWM.Controls.Add(this.btnClearCnt9);
            this.tbPWM.Controls.Add(this.btnClearCnt8);
            this.tbPWM.Controls.Add(this.lbPCh15);
            this.tbPWM.Controls.Add(this.lbPCh14);
            this.tbPWM.Controls.Add(this.lbPCh13);
            this.tbPWM.Controls.Add(this.lbPCh12);
            this.tbPWM.Controls.Add(this.lbPCh11);
            this.tbPWM.Controls.Add(this.lbPCh10);
            this.tbPWM.Controls.Add(this.lbPCh9);
            this.tbPWM.Controls.Add(this.lbPCh8);
            this.tbPWM.Controls.Add(this.btnClearCnt7);
            this.tbPWM.Controls.Add(this.btnClearCnt6);
            this.tbPWM.Controls.Add(this.btnClearCnt5);
            this.tbPWM.Controls.Add(this.btnClearCnt4);
            this.tbPWM.Controls.Add(this.btnClearCnt3);
            this.tbPWM.Controls.Add(this.btnClearCnt2);
            this.tbPWM.Controls.Add(this.btnClearCnt1);
            this.tbPWM.Controls.Add(this.btnClearCnt0);
            this.tbPWM.Controls.Add(this.label19);
            this.tbPWM.Controls.Add(this.label27);
            this.tbPWM.Controls.Add(this.label7);
            this.tbPWM.Controls.Add(this.label5);
            this.tbPWM.Controls.Add(this.lbPCh7);
            this.tbPWM.Controls.Add(this.lbPCh6);
            this.tbPWM.Controls.Add(this.lbPCh5);
            this.tbPWM.Controls.Add(this.lbPCh4);
            this.tbPWM.Controls.Add(this.lbPCh3);
            this.tbPWM.Controls.Add(this.lbPCh2);
            this.tbPWM.Controls.Add(this.lbPCh1);
            this.tbPWM.Controls.Add(this.label3);
            this.tbPWM.Controls.Add(this.lbPCh0);
            this.tbPWM.Location = new System.Drawing.Point(4, 25);
            this.tbPWM.Name = "tbPWM";
            this.tbPWM.Size = new System.Drawing.Size(1005, 508);
            this.tbPWM.Text = "DI (CH:0 ~15)";
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(210, 481);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(117, 22);
            this.btnClearAll.TabIndex = 781;
            this.btnClearAll.Tag = "15";
            this.btnClearAll.Text = "Clear All Counter";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnAsCh0
            // 
            this.btnAsCh0.Location = new System.Drawing.Point(356, 481);
            this.btnAsCh0.Name = "btnAsCh0";
            this.btnAsCh0.Size = new System.Drawing.Size(176, 22);
            this.btnAsCh0.TabIndex = 755;
            this.btnAsCh0.Text = "Set all channels as CH0";
            this.btnAsCh0.Click += new System.EventHandler(this.btnAsCh0_Click);
            // 
            // ckAsCh0
            // 
            this.ckAsCh0.Location = new System.Drawing.Point(590, 483);
            this.ckAsCh0.Name = "ckAsCh0";
            this.ckAsCh0.Size = new System.Drawing.Size(186, 20);
            this.ckAsCh0.TabIndex = 754;
            this.ckAsCh0.Text = "Set all channels as CH0";
            this.ckAsCh0.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(320, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 18);
            this.label1.Text = "Counter Edge";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(135, 10);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 13);
            this.label21.Text = "DI Count";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(60, 10);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(69, 18);
            this.label20.Text = "DI Status";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(900, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 20);
            this.label6.Text = "Low Latch";
            // 
            // btnClearCnt15
            // 
            this.btnClearCnt15.Location = new System.Drawing.Point(212, 408);
            this.btnClearCnt15.Name = "btnClearCnt15";
            this.btnClearCnt15.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt15.TabIndex = 732;
            this.btnClearCnt15.Tag = "15";
            this.btnClearCnt15.Text = "Clear Counter";
            this.btnClearCnt15.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt14
            // 
            this.btnClearCnt14.Location = new System.Drawing.Point(212, 383);
            this.btnClearCnt14.Name = "btnClearCnt14";
            this.btnClearCnt14.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt14.TabIndex = 731;
            this.btnClearCnt14.Tag = "14";
            this.btnClearCnt14.Text = "Clear Counter";
            this.btnClearCnt14.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt13
            // 
            this.btnClearCnt13.Location = new System.Drawing.Point(212, 358);
            this.btnClearCnt13.Name = "btnClearCnt13";
            this.btnClearCnt13.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt13.TabIndex = 730;
            this.btnClearCnt13.Tag = "13";
            this.btnClearCnt13.Text = "Clear Counter";
            this.btnClearCnt13.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt12
            // 
            this.btnClearCnt12.Location = new System.Drawing.Point(212, 333);
            this.btnClearCnt12.Name = "btnClearCnt12";
            this.btnClearCnt12.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt12.TabIndex = 729;
            this.btnClearCnt12.Tag = "12";
            this.btnClearCnt12.Text = "Clear Counter";
            this.btnClearCnt12.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt11
            // 
            this.btnClearCnt11.Location = new System.Drawing.Point(212, 308);
            this.btnClearCnt11.Name = "btnClearCnt11";
            this.btnClearCnt11.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt11.TabIndex = 728;
            this.btnClearCnt11.Tag = "11";
            this.btnClearCnt11.Text = "Clear Counter";
            this.btnClearCnt11.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt10
            // 
            this.btnClearCnt10.Location = new System.Drawing.Point(212, 283);
            this.btnClearCnt10.Name = "btnClearCnt10";
            this.btnClearCnt10.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt10.TabIndex = 727;
            this.btnClearCnt10.Tag = "10";
            this.btnClearCnt10.Text = "Clear Counter";
            this.btnClearCnt10.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt9
            // 
            this.btnClearCnt9.Location = new System.Drawing.Point(212, 258);
            this.btnClearCnt9.Name = "btnClearCnt9";
            this.btnClearCnt9.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt9.TabIndex = 726;
            this.btnClearCnt9.Tag = "9";
            this.btnClearCnt9.Text = "Clear Counter";
            this.btnClearCnt9.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt8
            // 
            this.btnClearCnt8.Location = new System.Drawing.Point(212, 233);
            this.btnClearCnt8.Name = "btnClearCnt8";
            this.btnClearCnt8.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt8.TabIndex = 725;
            this.btnClearCnt8.Tag = "8";
            this.btnClearCnt8.Text = "Clear Counter";
            this.btnClearCnt8.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // lbPCh15
            // 
            this.lbPCh15.Location = new System.Drawing.Point(9, 408);
            this.lbPCh15.Name = "lbPCh15";
            this.lbPCh15.Size = new System.Drawing.Size(48, 19);
            this.lbPCh15.Text = "CH:15";
            // 
            // lbPCh14
            // 
            this.lbPCh14.Location = new System.Drawing.Point(10, 383);
            this.lbPCh14.Name = "lbPCh14";
            this.lbPCh14.Size = new System.Drawing.Size(48, 19);
            this.lbPCh14.Text = "CH:14";
            // 
            // lbPCh13
            // 
            this.lbPCh13.Location = new System.Drawing.Point(10, 358);
            this.lbPCh13.Name = "lbPCh13";
            this.lbPCh13.Size = new System.Drawing.Size(48, 19);
            this.lbPCh13.Text = "CH:13";
            // 
            // lbPCh12
            // 
            this.lbPCh12.Location = new System.Drawing.Point(10, 333);
            this.lbPCh12.Name = "lbPCh12";
            this.lbPCh12.Size = new System.Drawing.Size(48, 19);
            this.lbPCh12.Text = "CH:12";
            // 
            // lbPCh11
            // 
            this.lbPCh11.Location = new System.Drawing.Point(10, 308);
            this.lbPCh11.Name = "lbPCh11";
            this.lbPCh11.Size = new System.Drawing.Size(48, 19);
            this.lbPCh11.Text = "CH:11";
            // 
            // lbPCh10
            // 
            this.lbPCh10.Location = new System.Drawing.Point(10, 283);
            this.lbPCh10.Name = "lbPCh10";
            this.lbPCh10.Size = new System.Drawing.Size(48, 19);
            this.lbPCh10.Text = "CH:10";
            // 
            // lbPCh9
            // 
            this.lbPCh9.Location = new System.Drawing.Point(10, 258);
            this.lbPCh9.Name = "lbPCh9";
            this.lbPCh9.Size = new System.Drawing.Size(48, 19);
            this.lbPCh9.Text = "CH:09";
            // 
            // lbPCh8
            // 
            this.lbPCh8.Location = new System.Drawing.Point(10, 233);
            this.lbPCh8.Name = "lbPCh8";
            this.lbPCh8.Size = new System.Drawing.Size(48, 19);
            this.lbPCh8.Text = "CH:08";
            // 
            // btnClearCnt7
            // 
            this.btnClearCnt7.Location = new System.Drawing.Point(211, 208);
            this.btnClearCnt7.Name = "btnClearCnt7";
            this.btnClearCnt7.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt7.TabIndex = 635;
            this.btnClearCnt7.Tag = "7";
            this.btnClearCnt7.Text = "Clear Counter";
            this.btnClearCnt7.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt6
            // 
            this.btnClearCnt6.Location = new System.Drawing.Point(212, 183);
            this.btnClearCnt6.Name = "btnClearCnt6";
            this.btnClearCnt6.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt6.TabIndex = 634;
            this.btnClearCnt6.Tag = "6";
            this.btnClearCnt6.Text = "Clear Counter";
            this.btnClearCnt6.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt5
            // 
            this.btnClearCnt5.Location = new System.Drawing.Point(212, 158);
            this.btnClearCnt5.Name = "btnClearCnt5";
            this.btnClearCnt5.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt5.TabIndex = 633;
            this.btnClearCnt5.Tag = "5";
            this.btnClearCnt5.Text = "Clear Counter";
            this.btnClearCnt5.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt4
            // 
            this.btnClearCnt4.Location = new System.Drawing.Point(212, 133);
            this.btnClearCnt4.Name = "btnClearCnt4";
            this.btnClearCnt4.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt4.TabIndex = 632;
            this.btnClearCnt4.Tag = "4";
            this.btnClearCnt4.Text = "Clear Counter";
            this.btnClearCnt4.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt3
            // 
            this.btnClearCnt3.Location = new System.Drawing.Point(212, 108);
            this.btnClearCnt3.Name = "btnClearCnt3";
            this.btnClearCnt3.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt3.TabIndex = 631;
            this.btnClearCnt3.Tag = "3";
            this.btnClearCnt3.Text = "Clear Counter";
            this.btnClearCnt3.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt2
            // 
            this.btnClearCnt2.Location = new System.Drawing.Point(212, 83);
            this.btnClearCnt2.Name = "btnClearCnt2";
            this.btnClearCnt2.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt2.TabIndex = 630;
            this.btnClearCnt2.Tag = "2";
            this.btnClearCnt2.Text = "Clear Counter";
            this.btnClearCnt2.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt1
            // 
            this.btnClearCnt1.Location = new System.Drawing.Point(212, 58);
            this.btnClearCnt1.Name = "btnClearCnt1";
            this.btnClearCnt1.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt1.TabIndex = 629;
            this.btnClearCnt1.Tag = "1";
            this.btnClearCnt1.Text = "Clear Counter";
            this.btnClearCnt1.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt0
            // 
            this.btnClearCnt0.Location = new System.Drawing.Point(212, 33);
            this.btnClearCnt0.Name = "btnClearCnt0";
            this.btnClearCnt0.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt0.TabIndex = 628;
            this.btnClearCnt0.Tag = "0";
            this.btnClearCnt0.Text = "Clear Counter";
            this.btnClearCnt0.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(590, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(106, 15);
            this.label19.Text = "High Level(ms)";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(820, 10);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(76, 20);
            this.label27.Text = "High Latch";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(422, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 16);
            this.label7.Text = "Duty";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(700, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 17);
            this.label5.Text = "Low Level(ms)";
            // 
            // lbPCh7
            // 
            this.lbPCh7.Location = new System.Drawing.Point(10, 208);
            this.lbPCh7.Name = "lbPCh7";
            this.lbPCh7.Size = new System.Drawing.Size(48, 19);
            this.lbPCh7.Text = "CH:07";
            // 
            // lbPCh6
            // 
            this.lbPCh6.Location = new System.Drawing.Point(10, 183);
            this.lbPCh6.Name = "lbPCh6";
            this.lbPCh6.Size = new System.Drawing.Size(48, 19);
            this.lbPCh6.Text = "CH:06";
            // 
            // lbPCh5
            // 
            this.lbPCh5.Location = new System.Drawing.Point(10, 158);
            this.lbPCh5.Name = "lbPCh5";
            this.lbPCh5.Size = new System.Drawing.Size(48, 19);
            this.lbPCh5.Text = "CH:05";
            // 
            // lbPCh4
            // 
            this.lbPCh4.Location = new System.Drawing.Point(10, 133);
            this.lbPCh4.Name = "lbPCh4";
            this.lbPCh4.Size = new System.Drawing.Size(48, 19);
            this.lbPCh4.Text = "CH:04";
            // 
            // lbPCh3
            // 
            this.lbPCh3.Location = new System.Drawing.Point(10, 108);
            this.lbPCh3.Name = "lbPCh3";
            this.lbPCh3.Size = new System.Drawing.Size(48, 19);
            this.lbPCh3.Text = "CH:03";
            // 
            // lbPCh2
            // 
            this.lbPCh2.Location = new System.Drawing.Point(10, 83);
            this.lbPCh2.Name = "lbPCh2";
            this.lbPCh2.Size = new System.Drawing.Size(48, 19);
            this.lbPCh2.Text = "CH:02";
            // 
            // lbPCh1
            // 
            this.lbPCh1.Location = new System.Drawing.Point(10, 58);
            this.lbPCh1.Name = "lbPCh1";
            this.lbPCh1.Size = new System.Drawing.Size(48, 19);
            this.lbPCh1.Text = "CH:01";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(480, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 18);
            this.label3.Text = "Pulse Period(ms)";
            // 
            // lbPCh0
            // 
            this.lbPCh0.Location = new System.Drawing.Point(10, 33);
            this.lbPCh0.Name = "lbPCh0";
            this.lbPCh0.Size = new System.Drawing.Size(48, 19);
            this.lbPCh0.Text = "CH:00";
            // 
            // tbPWM1
            // 
            this.tbPWM1.Controls.Add(this.label2);
            this.tbPWM1.Controls.Add(this.label22);
            this.tbPWM1.Controls.Add(this.label17);
            this.tbPWM1.Controls.Add(this.label31);
            this.tbPWM1.Controls.Add(this.btnClearCnt31);
            this.tbPWM1.Controls.Add(this.btnClearCnt30);
            this.tbPWM1.Controls.Add(this.btnClearCnt29);
            this.tbPWM1.Controls.Add(this.btnClearCnt28);
            this.tbPWM1.Controls.Add(this.btnClearCnt27);
            this.tbPWM1.Controls.Add(this.btnClearCnt26);
            this.tbPWM1.Controls.Add(this.btnClearCnt25);
            this.tbPWM1.Controls.Add(this.btnClearCnt24);
            this.tbPWM1.Controls.Add(this.lbPCh31);
            this.tbPWM1.Controls.Add(this.lbPCh30);
            this.tbPWM1.Controls.Add(this.lbPCh29);
            this.tbPWM1.Controls.Add(this.lbPCh28);
            this.tbPWM1.Controls.Add(this.lbPCh27);
            this.tbPWM1.Controls.Add(this.lbPCh26);
            this.tbPWM1.Controls.Add(this.lbPCh25);
            this.tbPWM1.Controls.Add(this.lbPCh24);
            this.tbPWM1.Controls.Add(this.btnClearCnt23);
            this.tbPWM1.Controls.Add(this.btnClearCnt22);
            this.tbPWM1.Controls.Add(this.btnClearCnt21);
            this.tbPWM1.Controls.Add(this.btnClearCnt20);
            this.tbPWM1.Controls.Add(this.btnClearCnt19);
            this.tbPWM1.Controls.Add(this.btnClearCnt18);
            this.tbPWM1.Controls.Add(this.btnClearCnt17);
            this.tbPWM1.Controls.Add(this.btnClearCnt16);
            this.tbPWM1.Controls.Add(this.label45);
            this.tbPWM1.Controls.Add(this.label46);
            this.tbPWM1.Controls.Add(this.label48);
            this.tbPWM1.Controls.Add(this.label49);
            this.tbPWM1.Controls.Add(this.lbPCh23);
            this.tbPWM1.Controls.Add(this.lbPCh22);
            this.tbPWM1.Controls.Add(this.lbPCh21);
            this.tbPWM1.Controls.Add(this.lbPCh20);
            this.tbPWM1.Controls.Add(this.lbPCh19);
            this.tbPWM1.Controls.Add(this.lbPCh18);
            this.tbPWM1.Controls.Add(this.lbPCh17);
            this.tbPWM1.Controls.Add(this.label57);
            this.tbPWM1.Controls.Add(this.lbPCh16);
            this.tbPWM1.Location = new System.Drawing.Point(4, 25);
            this.tbPWM1.Name = "tbPWM1";
            this.tbPWM1.Size = new System.Drawing.Size(1005, 508);
            this.tbPWM1.Text = "DI (CH:16 ~32)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(320, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 18);
            this.label2.Text = "Counter Edge";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(135, 10);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(70, 13);
            this.label22.Text = "DI Count";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(60, 10);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 18);
            this.label17.Text = "DI Status";
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(900, 10);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(81, 20);
            this.label31.Text = "Low Latch";
            // 
            // btnClearCnt31
            // 
            this.btnClearCnt31.Location = new System.Drawing.Point(211, 424);
            this.btnClearCnt31.Name = "btnClearCnt31";
            this.btnClearCnt31.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt31.TabIndex = 940;
            this.btnClearCnt31.Tag = "31";
            this.btnClearCnt31.Text = "Clear Counter";
            this.btnClearCnt31.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt30
            // 
            this.btnClearCnt30.Location = new System.Drawing.Point(212, 396);
            this.btnClearCnt30.Name = "btnClearCnt30";
            this.btnClearCnt30.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt30.TabIndex = 939;
            this.btnClearCnt30.Tag = "30";
            this.btnClearCnt30.Text = "Clear Counter";
            this.btnClearCnt30.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt29
            // 
            this.btnClearCnt29.Location = new System.Drawing.Point(212, 369);
            this.btnClearCnt29.Name = "btnClearCnt29";
            this.btnClearCnt29.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt29.TabIndex = 938;
            this.btnClearCnt29.Tag = "29";
            this.btnClearCnt29.Text = "Clear Counter";
            this.btnClearCnt29.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt28
            // 
            this.btnClearCnt28.Location = new System.Drawing.Point(212, 341);
            this.btnClearCnt28.Name = "btnClearCnt28";
            this.btnClearCnt28.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt28.TabIndex = 937;
            this.btnClearCnt28.Tag = "28";
            this.btnClearCnt28.Text = "Clear Counter";
            this.btnClearCnt28.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt27
            // 
            this.btnClearCnt27.Location = new System.Drawing.Point(212, 314);
            this.btnClearCnt27.Name = "btnClearCnt27";
            this.btnClearCnt27.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt27.TabIndex = 936;
            this.btnClearCnt27.Tag = "27";
            this.btnClearCnt27.Text = "Clear Counter";
            this.btnClearCnt27.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt26
            // 
            this.btnClearCnt26.Location = new System.Drawing.Point(212, 287);
            this.btnClearCnt26.Name = "btnClearCnt26";
            this.btnClearCnt26.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt26.TabIndex = 935;
            this.btnClearCnt26.Tag = "26";
            this.btnClearCnt26.Text = "Clear Counter";
            this.btnClearCnt26.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt25
            // 
            this.btnClearCnt25.Location = new System.Drawing.Point(212, 259);
            this.btnClearCnt25.Name = "btnClearCnt25";
            this.btnClearCnt25.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt25.TabIndex = 934;
            this.btnClearCnt25.Tag = "25";
            this.btnClearCnt25.Text = "Clear Counter";
            this.btnClearCnt25.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt24
            // 
            this.btnClearCnt24.Location = new System.Drawing.Point(212, 233);
            this.btnClearCnt24.Name = "btnClearCnt24";
            this.btnClearCnt24.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt24.TabIndex = 933;
            this.btnClearCnt24.Tag = "24";
            this.btnClearCnt24.Text = "Clear Counter";
            this.btnClearCnt24.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // lbPCh31
            // 
            this.lbPCh31.Location = new System.Drawing.Point(11, 424);
            this.lbPCh31.Name = "lbPCh31";
            this.lbPCh31.Size = new System.Drawing.Size(48, 19);
            this.lbPCh31.Text = "CH:31";
            // 
            // lbPCh30
            // 
            this.lbPCh30.Location = new System.Drawing.Point(11, 396);
            this.lbPCh30.Name = "lbPCh30";
            this.lbPCh30.Size = new System.Drawing.Size(48, 19);
            this.lbPCh30.Text = "CH:30";
            // 
            // lbPCh29
            // 
            this.lbPCh29.Location = new System.Drawing.Point(11, 369);
            this.lbPCh29.Name = "lbPCh29";
            this.lbPCh29.Size = new System.Drawing.Size(48, 19);
            this.lbPCh29.Text = "CH:29";
            // 
            // lbPCh28
            // 
            this.lbPCh28.Location = new System.Drawing.Point(11, 341);
            this.lbPCh28.Name = "lbPCh28";
            this.lbPCh28.Size = new System.Drawing.Size(48, 19);
            this.lbPCh28.Text = "CH:28";
            // 
            // lbPCh27
            // 
            this.lbPCh27.Location = new System.Drawing.Point(11, 314);
            this.lbPCh27.Name = "lbPCh27";
            this.lbPCh27.Size = new System.Drawing.Size(48, 19);
            this.lbPCh27.Text = "CH:27";
            // 
            // lbPCh26
            // 
            this.lbPCh26.Location = new System.Drawing.Point(11, 287);
            this.lbPCh26.Name = "lbPCh26";
            this.lbPCh26.Size = new System.Drawing.Size(48, 19);
            this.lbPCh26.Text = "CH:26";
            // 
            // lbPCh25
            // 
            this.lbPCh25.Location = new System.Drawing.Point(11, 259);
            this.lbPCh25.Name = "lbPCh25";
            this.lbPCh25.Size = new System.Drawing.Size(48, 19);
            this.lbPCh25.Text = "CH:25";
            // 
            // lbPCh24
            // 
            this.lbPCh24.Location = new System.Drawing.Point(11, 233);
            this.lbPCh24.Name = "lbPCh24";
            this.lbPCh24.Size = new System.Drawing.Size(48, 19);
            this.lbPCh24.Text = "CH:24";
            // 
            // btnClearCnt23
            // 
            this.btnClearCnt23.Location = new System.Drawing.Point(211, 208);
            this.btnClearCnt23.Name = "btnClearCnt23";
            this.btnClearCnt23.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt23.TabIndex = 884;
            this.btnClearCnt23.Tag = "23";
            this.btnClearCnt23.Text = "Clear Counter";
            this.btnClearCnt23.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt22
            // 
            this.btnClearCnt22.Location = new System.Drawing.Point(212, 183);
            this.btnClearCnt22.Name = "btnClearCnt22";
            this.btnClearCnt22.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt22.TabIndex = 883;
            this.btnClearCnt22.Tag = "22";
            this.btnClearCnt22.Text = "Clear Counter";
            this.btnClearCnt22.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt21
            // 
            this.btnClearCnt21.Location = new System.Drawing.Point(212, 158);
            this.btnClearCnt21.Name = "btnClearCnt21";
            this.btnClearCnt21.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt21.TabIndex = 882;
            this.btnClearCnt21.Tag = "21";
            this.btnClearCnt21.Text = "Clear Counter";
            this.btnClearCnt21.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt20
            // 
            this.btnClearCnt20.Location = new System.Drawing.Point(212, 133);
            this.btnClearCnt20.Name = "btnClearCnt20";
            this.btnClearCnt20.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt20.TabIndex = 881;
            this.btnClearCnt20.Tag = "20";
            this.btnClearCnt20.Text = "Clear Counter";
            this.btnClearCnt20.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt19
            // 
            this.btnClearCnt19.Location = new System.Drawing.Point(212, 108);
            this.btnClearCnt19.Name = "btnClearCnt19";
            this.btnClearCnt19.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt19.TabIndex = 880;
            this.btnClearCnt19.Tag = "19";
            this.btnClearCnt19.Text = "Clear Counter";
            this.btnClearCnt19.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt18
            // 
            this.btnClearCnt18.Location = new System.Drawing.Point(212, 83);
            this.btnClearCnt18.Name = "btnClearCnt18";
            this.btnClearCnt18.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt18.TabIndex = 879;
            this.btnClearCnt18.Tag = "18";
            this.btnClearCnt18.Text = "Clear Counter";
            this.btnClearCnt18.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt17
            // 
            this.btnClearCnt17.Location = new System.Drawing.Point(212, 58);
            this.btnClearCnt17.Name = "btnClearCnt17";
            this.btnClearCnt17.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt17.TabIndex = 878;
            this.btnClearCnt17.Tag = "17";
            this.btnClearCnt17.Text = "Clear Counter";
            this.btnClearCnt17.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // btnClearCnt16
            // 
            this.btnClearCnt16.Location = new System.Drawing.Point(212, 33);
            this.btnClearCnt16.Name = "btnClearCnt16";
            this.btnClearCnt16.Size = new System.Drawing.Size(90, 22);
            this.btnClearCnt16.TabIndex = 877;
            this.btnClearCnt16.Tag = "16";
            this.btnClearCnt16.Text = "Clear Counter";
            this.btnClearCnt16.Click += new System.EventHandler(this.Clear_DICnt);
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(590, 10);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(102, 15);
            this.label45.Text = "High Level(ms)";
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(820, 10);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(76, 20);
            this.label46.Text = "High Latch";
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(422, 10);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(36, 16);
            this.label48.Text = "Duty";
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(700, 10);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(98, 17);
            this.label49.Text = "Low Level(ms)";
            // 
            // lbPCh23
            // 
            this.lbPCh23.Location = new System.Drawing.Point(11, 208);
            this.lbPCh23.Name = "lbPCh23";
            this.lbPCh23.Size = new System.Drawing.Size(48, 19);
            this.lbPCh23.Text = "CH:23";
            // 
            // lbPCh22
            // 
            this.lbPCh22.Location = new System.Drawing.Point(11, 183);
            this.lbPCh22.Name = "lbPCh22";
            this.lbPCh22.Size = new System.Drawing.Size(48, 19);
            this.lbPCh22.Text = "CH:22";
            // 
            // lbPCh21
            // 
            this.lbPCh21.Location = new System.Drawing.Point(11, 158);
            this.lbPCh21.Name = "lbPCh21";
            this.lbPCh21.Size = new System.Drawing.Size(48, 19);
            this.lbPCh21.Text = "CH:21";
            // 
            // lbPCh20
            // 
            this.lbPCh20.Location = new System.Drawing.Point(11, 133);
            this.lbPCh20.Name = "lbPCh20";
            this.lbPCh20.Size = new System.Drawing.Size(48, 19);
            this.lbPCh20.Text = "CH:20";
            // 
            // lbPCh19
            // 
            this.lbPCh19.Location = new System.Drawing.Point(11, 108);
            this.lbPCh19.Name = "lbPCh19";
            this.lbPCh19.Size = new System.Drawing.Size(48, 19);
            this.lbPCh19.Text = "CH:19";
            // 
            // lbPCh18
            // 
            this.lbPCh18.Location = new System.Drawing.Point(11, 83);
            this.lbPCh18.Name = "lbPCh18";
            this.lbPCh18.Size = new System.Drawing.Size(48, 19);
            this.lbPCh18.Text = "CH:18";
            // 
            // lbPCh17
            // 
            this.lbPCh17.Location = new System.Drawing.Point(11, 58);
            this.lbPCh17.Name = "lbPCh17";
            this.lbPCh17.Size = new System.Drawing.Size(48, 19);
            this.lbPCh17.Text = "CH:17";
            // 
            // label57
            // 
            this.label57.Location = new System.Drawing.Point(480, 10);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(112, 18);
            this.label57.Text = "Pulse Period(ms)";
            // 
            // lbPCh16
            // 
            this.lbPCh16.Location = new System.Drawing.Point(11, 33);
            this.lbPCh16.Name = "lbPCh16";
            this.lbPCh16.Size = new System.Drawing.Size(48, 19);
            this.lbPCh16.Text = "CH:16";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(1005, 508);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(1005, 508);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(1005, 508);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 0);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(628, 498);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 625);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1028, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(14, 576);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(67, 28);
            this.btnExit.TabIndex = 659;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnClearDILatch
            // 
            this.btnClearDILatch.Location = new System.Drawing.Point(829, 575);
            this.btnClearDILatch.Name = "btnClearDILatch";
            this.btnClearDILatch.Size = new System.Drawing.Size(111, 25);
            this.btnClearDILatch.TabIndex = 662;
            this.btnClearDILatch.Tag = "0";
            this.btnClearDILatch.Text = "Clear DI Latch";
            this.btnClearDILatch.Click += new System.EventHandler(this.btnClearDILatch_Click);
            // 
            // btnPeriodTimeout
            // 
            this.btnPeriodTimeout.Location = new System.Drawing.Point(563, 575);
            this.btnPeriodTimeout.Name = "btnPeriodTimeout";
            this.btnPeriodTimeout.Size = new System.Drawing.Size(181, 25);
            this.btnPeriodTimeout.TabIndex = 663;
            this.btnPeriodTimeout.Tag = "0";
            this.btnPeriodTimeout.Text = "Set DI Configurations";
            this.btnPeriodTimeout.Click += new System.EventHandler(this.btnPeriodTimeout_Click);
            // 
            // cboInverse
            // 
            this.cboInverse.Items.Add("No Inverse");
            this.cboInverse.Items.Add("Inverse");
            this.cboInverse.Location = new System.Drawing.Point(110, 578);
            this.cboInverse.Name = "cboInverse";
            this.cboInverse.Size = new System.Drawing.Size(79, 23);
            this.cboInverse.TabIndex = 669;
            // 
            // lbfilter
            // 
            this.lbfilter.Location = new System.Drawing.Point(235, 556);
            this.lbfilter.Name = "lbfilter";
            this.lbfilter.Size = new System.Drawing.Size(64, 20);
            this.lbfilter.Text = "DI Filter";
            // 
            // lbptimeout
            // 
            this.lbptimeout.Location = new System.Drawing.Point(440, 556);
            this.lbptimeout.Name = "lbptimeout";
            this.lbptimeout.Size = new System.Drawing.Size(117, 20);
            this.lbptimeout.Text = "DI Period Timeout";
            // 
            // lbReverseState
            // 
            this.lbReverseState.Location = new System.Drawing.Point(110, 555);
            this.lbReverseState.Name = "lbReverseState";
            this.lbReverseState.Size = new System.Drawing.Size(119, 20);
            this.lbReverseState.Text = "DI State";
            // 
            // txtPeriodTimeout
            // 
            this.txtPeriodTimeout.Location = new System.Drawing.Point(440, 579);
            this.txtPeriodTimeout.Name = "txtPeriodTimeout";
            this.txtPeriodTimeout.Size = new System.Drawing.Size(78, 23);
            this.txtPeriodTimeout.TabIndex = 676;
            // 
            // lbpms
            // 
            this.lbpms.Location = new System.Drawing.Point(534, 581);
            this.lbpms.Name = "lbpms";
            this.lbpms.Size = new System.Drawing.Size(23, 20);
            this.lbpms.Text = "ms";
            // 
            // txtDIFilter
            // 
            this.txtDIFilter.Location = new System.Drawing.Point(235, 578);
            this.txtDIFilter.Name = "txtDIFilter";
            this.txtDIFilter.Size = new System.Drawing.Size(78, 23);
            this.txtDIFilter.TabIndex = 676;
            // 
            // lbfilterms
            // 
            this.lbfilterms.Location = new System.Drawing.Point(319, 578);
            this.lbfilterms.Name = "lbfilterms";
            this.lbfilterms.Size = new System.Drawing.Size(23, 20);
            this.lbfilterms.Text = "ms";
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // DiCounterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1028, 649);
            this.Controls.Add(this.lbfilterms);
            this.Controls.Add(this.txtDIFilter);
            this.Controls.Add(this.lbpms);
            this.Controls.Add(this.txtPeriodTimeout);
            this.Controls.Add(this.lbReverseState);
            this.Controls.Add(this.lbptimeout);
            this.Controls.Add(this.cboInverse);
            this.Controls.Add(this.lbfilter);
            this.Controls.Add(this.tabPWM);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnClearDILatch);
            this.Controls.Add(this.btnPeriodTimeout);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiCounterForm";
            this.Text = "DiCounterForm";
            this.Load += new System.EventHandler(this.DiCounterForm_Load);
            this.Activated += new System.EventHandler(this.DiCounterForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DiCounterForm_Closing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DiCounterForm_MouseMove);
            this.tabPWM.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbPWM.ResumeLayout(false);
            this.tbPWM1.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
