/*
 * Drives a settings and status panel for an eight-channel PWM output and digital-input module
 * through DIOProtocol calls on one CIO. Each setting handler takes the channel from the sender's
 * Tag, raises Var.waitFlag, waits on Var.waitReady, sends one set command and, on status 0, reads
 * the value back into the control. Load reads every channel's settings. The first Activated then
 * opens the handlers to writes and runs one status pass, after which tmrRefresh repeats RunMonitor
 * at an interval fitted to the last pass. EventCenter messages are routed by grade, and timer1
 * ends shutdown by setting canShutdown between passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Panel for an eight-channel pulse-output and digital-input module. Every per-channel control
    /// carries its channel number in Tag.
    /// </summary>
    public class frmRemote_8K_88 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The module connection that every command and readback goes through. It is also the
        /// source of the ID, the firmware, the model flag and the update flags used below.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Tick count from gIO.GetTicks taken at the start of the current pass; the pass time is
        /// measured against it.
        /// </summary>
        private double startLoopTime = 0;

        /// <summary>
        /// Raised only by timer1_Tick once no pass is running and the pools are saved; nothing in
        /// this class lowers it again.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Set by UI_Activated on its third and later calls and never cleared in this class.
        /// </summary>
        public bool gotFocus = false;
        #region File Info
        /// <summary>
        /// Form-level flag raised on Closing and by timer1_Tick. RunMonitor instead lowers and
        /// raises the separate gIO.updateFinished.
        /// </summary>
        public bool updateFinished = true;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        #endregion File Info
        /// <summary>
        /// Stored from the constructor argument. The window title is chosen from gIO.isRemote and
        /// gIO.isOffline, not from this value.
        /// </summary>
        private bool OfflineFlag = false;

        private bool frmActivated = false;
        /// <summary>
        /// False until the first Activated and again after Closing or timer1's shutdown. While it
        /// is false, the trigger, sync and mode handlers send nothing and the EventCenter handlers
        /// neither show nor log anything.
        /// </summary>
        private bool activated = false;

        /// <summary>
        /// Gates RunMonitor and the RunModel loop. It is set on the first activation and cleared by
        /// Exit, a grade 2 event or timer1_Tick.
        /// </summary>
        private bool runFlag;

        /// <summary>
        /// One byte per channel, 0 or 1, holding the last requested enable state. PWMStart packs it
        /// into the start mask.
        /// </summary>
        private byte[] pwmEnBit = new byte[8];
        private byte[] pwmsynBit = new byte[8];
        /// <summary>
        /// Given the form before its controls exist. Its text methods run only later, in Load,
        /// around the one-time language save.
        /// </summary>
        private FormUICtrl uiCtrl;
        // Manager Event Monitoring
        private eventLog evLog;
        /// <summary>
        /// Summary control hosted on tbSummary. Load, UIRefresh and btnRefresh_Click refresh it
        /// even after its tab has been removed.
        /// </summary>
        private SummaryCtrl summary;
        private System.Windows.Forms.TabControl tabPWM;
        private System.Windows.Forms.TabPage tbPWM;
        private System.Windows.Forms.Button btnStart7;
        private System.Windows.Forms.Button btnStart6;
        private System.Windows.Forms.Button btnStart5;
        private System.Windows.Forms.Button btnStart4;
        private System.Windows.Forms.Button btnStart3;
        private System.Windows.Forms.Button btnStart2;
        private System.Windows.Forms.Button btnStart1;
        private System.Windows.Forms.Button btnStart0;
        /// <summary>
        /// button9 to button16 are the Set Count buttons for channels 7 down to 0, as their Tag
        /// values show.
        /// </summary>
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.TextBox txtCnt7;
        private System.Windows.Forms.TextBox txtCnt6;
        private System.Windows.Forms.TextBox txtCnt5;
        private System.Windows.Forms.TextBox txtCnt4;
        private System.Windows.Forms.TextBox txtCnt3;
        private System.Windows.Forms.TextBox txtCnt2;
        private System.Windows.Forms.TextBox txtCnt1;
        private System.Windows.Forms.TextBox txtCnt0;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// button8 to button1 are the SetHzDuty buttons for channels 7 down to 0.
        /// </summary>
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox cboTrigState7;
        private System.Windows.Forms.ComboBox cboTrigState6;
        private System.Windows.Forms.ComboBox cboTrigState5;
        private System.Windows.Forms.ComboBox cboTrigState4;
        private System.Windows.Forms.ComboBox cboTrigState3;
        private System.Windows.Forms.ComboBox cboTrigState2;
        private System.Windows.Forms.ComboBox cboTrigState1;
        private System.Windows.Forms.ComboBox cboTrigState0;
        private System.Windows.Forms.CheckBox ckSync7;
        private System.Windows.Forms.CheckBox ckSync6;
        private System.Windows.Forms.CheckBox ckSync5;
        private System.Windows.Forms.CheckBox ckSync4;
        private System.Windows.Forms.CheckBox ckSync3;
        private System.Windows.Forms.CheckBox ckSync2;
        private System.Windows.Forms.CheckBox ckSync1;
        private System.Windows.Forms.Label lbSync;
        private System.Windows.Forms.CheckBox ckSync0;
        private System.Windows.Forms.Label lbTrigger;
        private System.Windows.Forms.Label lbEnPWM;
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
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtHz6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtHz5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtHz4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtHz3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtHz2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtHz1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtHz0;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// pwm0 to pwm7 show each channel's output state from the status pass, and lbDI0 to lbDI7
        /// show its digital input.
        /// </summary>
        private System.Windows.Forms.Label pwm1;
        private System.Windows.Forms.Label lbDI4;
        private System.Windows.Forms.Label lbDI5;
        private System.Windows.Forms.Label lbDI7;
        private System.Windows.Forms.Label lbDI1;
        private System.Windows.Forms.Label pwm7;
        private System.Windows.Forms.Label lbDI6;
        private System.Windows.Forms.Label pwm6;
        private System.Windows.Forms.Label lbDI3;
        private System.Windows.Forms.Label lbDI2;
        private System.Windows.Forms.Label pwm5;
        private System.Windows.Forms.Label pwm4;
        private System.Windows.Forms.Label lbDI0;
        private System.Windows.Forms.Label pwm3;
        private System.Windows.Forms.Label pwm2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label pwm0;
        private System.Windows.Forms.Button btnSyncStop;
        private System.Windows.Forms.Button btnSyncStart;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ListBox lstAbout;
        /// <summary>
        /// The Stop buttons start hidden and have no Click handler. Each Start button both starts
        /// and stops its channel.
        /// </summary>
        private System.Windows.Forms.Button btnStop7;
        private System.Windows.Forms.Button btnStop6;
        private System.Windows.Forms.Button btnStop5;
        private System.Windows.Forms.Button btnStop4;
        private System.Windows.Forms.Button btnStop3;
        private System.Windows.Forms.Button btnStop2;
        private System.Windows.Forms.Button btnStop1;
        private System.Windows.Forms.Button btnStop0;
        /// <summary>
        /// Shutdown handshake timer; see timer1_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Counts timer1 ticks. It is static, so all instances of this form share it.
        /// </summary>
        private static int waitTicks = 0;
        private TabPage tbSummary;
        /// <summary>
        /// Counts UI_Activated calls toward the gotFocus threshold. It only grows and is never
        /// reset here.
        /// </summary>
        private int updateCount = 0;
        /// <summary>
        /// Status polling timer. It is enabled during Load only when gIO.doModel is true.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;


        //---------------------------------------------------------------------
        /* Initialization function.Construct base class first,then initial class
         * member*/
        public frmRemote_8K_88(CIO io, bool ifOffline)
        {
            // Stored before anything else, because the UI controller, the event handlers and the
            // managers all read it.
            gIO = io;
            OfflineFlag = ifOffline;

            // Built before InitializeComponent, so it receives the form while its controls are
            // still null.
            uiCtrl = new FormUICtrl(gIO, this);

            // The executing assembly's name and version feed the About list in LoadVer.
            System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemName = currentAssembly.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            // The controls must exist before the event log and summary are built, because these
            // take their sizes from tbEvent and tbSummary.
            InitializeComponent();

            // Config and exception events reach this form only under this condition. Both handlers
            // also check activated.
            if (gIO.doModel)//if offline or remote
            {
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }

            ConfigID();
            //initial manager

            evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
            // The log and summary controls are added at runtime rather than in
            // InitializeComponent. They are sized from their tab pages as laid out there, 872 by
            // 342.
            this.tbEvent.Controls.Add(evLog);
            summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
            this.tbSummary.Controls.Add(summary);
        }

        /// <summary>
        /// components is disposed only when it is non-null; base.Dispose releases the form's child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the PWM tab with one row per channel and hooks every row to the same handlers,
        /// which tell rows apart only by Tag. The mode and trigger combos use SelectedIndexChanged,
        /// so any later code that sets their SelectedIndex also runs those handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote_8K_88));
            this.tabPWM = new System.Windows.Forms.TabControl();
            this.tbPWM = new System.Windows.Forms.TabPage();
            this.btnStop7 = new System.Windows.Forms.Button();
            this.btnStop6 = new System.Windows.Forms.Button();
            this.pwm1 = new System.Windows.Forms.Label();
            this.btnStop5 = new System.Windows.Forms.Button();
            this.lbDI4 = new System.Windows.Forms.Label();
            this.btnStop4 = new System.Windows.Forms.Button();
            this.lbDI1 = new System.Windows.Forms.Label();
            this.btnStop3 = new System.Windows.Forms.Button();
            this.lbDI5 = new System.Windows.Forms.Label();
            this.btnStop2 = new System.Windows.Forms.Button();
            this.lbDI0 = new System.Windows.Forms.Label();
            this.btnStop1 = new System.Windows.Forms.Button();
            this.lbDI7 = new System.Windows.Forms.Label();
            this.btnStop0 = new System.Windows.Forms.Button();
            this.lbDI2 = new System.Windows.Forms.Label();
            this.lbDI3 = new System.Windows.Forms.Label();
            this.btnStart7 = new System.Windows.Forms.Button();
            this.lbDI6 = new System.Windows.Forms.Label();
            this.btnStart6 = new System.Windows.Forms.Button();
            this.btnStart5 = new System.Windows.Forms.Button();
            this.pwm7 = new System.Windows.Forms.Label();
            this.btnStart4 = new System.Windows.Forms.Button();
            this.btnStart3 = new System.Windows.Forms.Button();
            this.btnStart2 = new System.Windows.Forms.Button();
            this.btnStart1 = new System.Windows.Forms.Button();
            this.pwm6 = new System.Windows.Forms.Label();
            this.btnStart0 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.pwm5 = new System.Windows.Forms.Label();
            this.button11 = new System.Windows.Forms.Button();
            this.pwm4 = new System.Windows.Forms.Label();
            this.button12 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.pwm3 = new System.Windows.Forms.Label();
            this.button14 = new System.Windows.Forms.Button();
            this.pwm2 = new System.Windows.Forms.Label();
            this.button15 = new System.Windows.Forms.Button();
            this.pwm0 = new System.Windows.Forms.Label();
            this.button16 = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.txtCnt7 = new System.Windows.Forms.TextBox();
            this.txtCnt6 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtCnt5 = new System.Windows.Forms.TextBox();
            this.txtCnt4 = new System.Windows.Forms.TextBox();
            this.txtCnt3 = new System.Windows.Forms.TextBox();
            this.txtCnt2 = new System.Windows.Forms.TextBox();
            this.txtCnt1 = new System.Windows.Forms.TextBox();
            this.txtCnt0 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.cboTrigState7 = new System.Windows.Forms.ComboBox();
            this.cboTrigState6 = new System.Windows.Forms.ComboBox();
            this.cboTrigState5 = new System.Windows.Forms.ComboBox();
            this.cboTrigState4 = new System.Windows.Forms.ComboBox();
            this.cboTrigState3 = new System.Windows.Forms.ComboBox();
            this.cboTrigState2 = new System.Windows.Forms.ComboBox();
            this.cboTrigState1 = new System.Windows.Forms.ComboBox();
            this.cboTrigState0 = new System.Windows.Forms.ComboBox();
            this.ckSync7 = new System.Windows.Forms.CheckBox();
            this.ckSync6 = new System.Windows.Forms.CheckBox();
            this.ckSync5 = new System.Windows.Forms.CheckBox();
            this.ckSync4 = new System.Windows.Forms.CheckBox();
            this.ckSync3 = new System.Windows.Forms.CheckBox();
            this.ckSync2 = new System.Windows.Forms.CheckBox();
            this.ckSync1 = new System.Windows.Forms.CheckBox();
            this.lbSync = new System.Windows.Forms.Label();
            this.ckSync0 = new System.Windows.Forms.CheckBox();
            this.lbTrigger = new System.Windows.Forms.Label();
            this.lbEnPWM = new System.Windows.Forms.Label();
            this.cboMode7 = new System.Windows.Forms.ComboBox();
            this.cboMode6 = new System.Windows.Forms.ComboBox();
            this.cboMode5 = new System.Windows.Forms.ComboBox();
            this.cboMode4 = new System.Windows.Forms.ComboBox();
            this.cboMode3 = new System.Windows.Forms.ComboBox();
            this.cboMode2 = new System.Windows.Forms.ComboBox();
            this.cboMode1 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDuty7 = new System.Windows.Forms.TextBox();
            this.txtDuty6 = new System.Windows.Forms.TextBox();
            this.txtDuty5 = new System.Windows.Forms.TextBox();
            this.txtDuty4 = new System.Windows.Forms.TextBox();
            this.txtDuty3 = new System.Windows.Forms.TextBox();
            this.txtDuty2 = new System.Windows.Forms.TextBox();
            this.txtDuty1 = new System.Windows.Forms.TextBox();
            this.txtDuty0 = new System.Windows.Forms.TextBox();
            this.cboMode0 = new System.Windows.Forms.ComboBox();
            this.txtHz7 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtHz6 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtHz5 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtHz4 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtHz3 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtHz2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtHz1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtHz0 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnSyncStop = new System.Windows.Forms.Button();
            this.btnSyncStart = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabPWM.SuspendLayout();
            this.tbPWM.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPWM
            // 
            this.tabPWM.Controls.Add(this.tbPWM);
            this.tabPWM.Controls.Add(this.tbEvent);
            this.tabPWM.Controls.Add(this.tbSummary);
            this.tabPWM.Controls.Add(this.tbAbout);
            this.tabPWM.Location = new System.Drawing.Point(3, 3);
            this.tabPWM.Name = "tabPWM";
            this.tabPWM.SelectedIndex = 0;
            this.tabPWM.Size = new System.Drawing.Size(880, 371);
            this.tabPWM.TabIndex = 481;
            // 
            // tbPWM
            // 
            this.tbPWM.Controls.Add(this.btnStop7);
            this.tbPWM.Controls.Add(this.btnStop6);
            this.tbPWM.Controls.Add(this.pwm1);
            this.tbPWM.Controls.Add(this.btnStop5);
            this.tbPWM.Controls.Add(this.lbDI4);
            this.tbPWM.Controls.Add(this.btnStop4);
            this.tbPWM.Controls.Add(this.lbDI1);
            this.tbPWM.Controls.Add(this.btnStop3);
            this.tbPWM.Controls.Add(this.lbDI5);
            this.tbPWM.Controls.Add(this.btnStop2);
            this.tbPWM.Controls.Add(this.lbDI0);
            this.tbPWM.Controls.Add(this.btnStop1);
            this.tbPWM.Controls.Add(this.lbDI7);
            this.tbPWM.Controls.Add(this.btnStop0);
            this.tbPWM.Controls.Add(this.lbDI2);
            this.tbPWM.Controls.Add(this.lbDI3);
            this.tbPWM.Controls.Add(this.btnStart7);
            this.tbPWM.Controls.Add(this.lbDI6);
            this.tbPWM.Controls.Add(this.btnStart6);
            this.tbPWM.Controls.Add(this.btnStart5);
            this.tbPWM.Controls.Add(this.pwm7);
            this.tbPWM.Controls.Add(this.btnStart4);
            this.tbPWM.Controls.Add(this.btnStart3);
            this.tbPWM.Controls.Add(this.btnStart2);
            this.tbPWM.Controls.Add(this.btnStart1);
            this.tbPWM.Controls.Add(this.pwm6);
            this.tbPWM.Controls.Add(this.btnStart0);
            this.tbPWM.Controls.Add(this.button9);
            this.tbPWM.Controls.Add(this.button10);
            this.tbPWM.Controls.Add(this.pwm5);
            this.tbPWM.Controls.Add(this.button11);
            this.tbPWM.Controls.Add(this.pwm4);
            this.tbPWM.Controls.Add(this.button12);
            this.tbPWM.Controls.Add(this.button13);
            this.tbPWM.Controls.Add(this.pwm3);
            this.tbPWM.Controls.Add(this.button14);
            this.tbPWM.Controls.Add(this.pwm2);
            this.tbPWM.Controls.Add(this.button15);
            this.tbPWM.Controls.Add(this.pwm0);
            this.tbPWM.Controls.Add(this.button16);
            this.tbPWM.Controls.Add(this.label20);
            this.tbPWM.Controls.Add(this.txtCnt7);
            this.tbPWM.Controls.Add(this.txtCnt6);
            this.tbPWM.Controls.Add(this.label18);
            this.tbPWM.Controls.Add(this.txtCnt5);
            this.tbPWM.Controls.Add(this.txtCnt4);
            this.tbPWM.Controls.Add(this.txtCnt3);
            this.tbPWM.Controls.Add(this.txtCnt2);
            this.tbPWM.Controls.Add(this.txtCnt1);
            this.tbPWM.Controls.Add(this.txtCnt0);
            this.tbPWM.Controls.Add(this.label19);
            this.tbPWM.Controls.Add(this.button8);
            this.tbPWM.Controls.Add(this.button7);
            this.tbPWM.Controls.Add(this.button6);
            this.tbPWM.Controls.Add(this.button5);
            this.tbPWM.Controls.Add(this.button4);
            this.tbPWM.Controls.Add(this.button3);
            this.tbPWM.Controls.Add(this.button2);
            this.tbPWM.Controls.Add(this.button1);
            this.tbPWM.Controls.Add(this.cboTrigState7);
            this.tbPWM.Controls.Add(this.cboTrigState6);
            this.tbPWM.Controls.Add(this.cboTrigState5);
            this.tbPWM.Controls.Add(this.cboTrigState4);
            this.tbPWM.Controls.Add(this.cboTrigState3);
            this.tbPWM.Controls.Add(this.cboTrigState2);
            this.tbPWM.Controls.Add(this.cboTrigState1);
            this.tbPWM.Controls.Add(this.cboTrigState0);
            this.tbPWM.Controls.Add(this.ckSync7);
            this.tbPWM.Controls.Add(this.ckSync6);
            this.tbPWM.Controls.Add(this.ckSync5);
            this.tbPWM.Controls.Add(this.ckSync4);
            this.tbPWM.Controls.Add(this.ckSync3);
            this.tbPWM.Controls.Add(this.ckSync2);
            this.tbPWM.Controls.Add(this.ckSync1);
            this.tbPWM.Controls.Add(this.lbSync);
            this.tbPWM.Controls.Add(this.ckSync0);
            this.tbPWM.Controls.Add(this.lbTrigger);
            this.tbPWM.Controls.Add(this.lbEnPWM);
            this.tbPWM.Controls.Add(this.cboMode7);
            this.tbPWM.Controls.Add(this.cboMode6);
            this.tbPWM.Controls.Add(this.cboMode5);
            this.tbPWM.Controls.Add(this.cboMode4);
            this.tbPWM.Controls.Add(this.cboMode3);
            this.tbPWM.Controls.Add(this.cboMode2);
            this.tbPWM.Controls.Add(this.cboMode1);
            this.tbPWM.Controls.Add(this.label7);
            this.tbPWM.Controls.Add(this.label5);
            this.tbPWM.Controls.Add(this.txtDuty7);
            this.tbPWM.Controls.Add(this.txtDuty6);
            this.tbPWM.Controls.Add(this.txtDuty5);
            this.tbPWM.Controls.Add(this.txtDuty4);
            this.tbPWM.Controls.Add(this.txtDuty3);
            this.tbPWM.Controls.Add(this.txtDuty2);
            this.tbPWM.Controls.Add(this.txtDuty1);
            this.tbPWM.Controls.Add(this.txtDuty0);
            this.tbPWM.Controls.Add(this.cboMode0);
            this.tbPWM.Controls.Add(this.txtHz7);
            this.tbPWM.Controls.Add(this.label17);
            this.tbPWM.Controls.Add(this.txtHz6);
            this.tbPWM.Controls.Add(this.label16);
            this.tbPWM.Controls.Add(this.txtHz5);
            this.tbPWM.Controls.Add(this.label15);
            this.tbPWM.Controls.Add(this.txtHz4);
            this.tbPWM.Controls.Add(this.label14);
            this.tbPWM.Controls.Add(this.txtHz3);
            this.tbPWM.Controls.Add(this.label13);
            this.tbPWM.Controls.Add(this.txtHz2);
            this.tbPWM.Controls.Add(this.label12);
            this.tbPWM.Controls.Add(this.txtHz1);
            this.tbPWM.Controls.Add(this.label11);
            this.tbPWM.Controls.Add(this.txtHz0);
            this.tbPWM.Controls.Add(this.label3);
            this.tbPWM.Controls.Add(this.label10);
            this.tbPWM.Location = new System.Drawing.Point(4, 25);
            this.tbPWM.Name = "tbPWM";
            this.tbPWM.Size = new System.Drawing.Size(872, 342);
            this.tbPWM.Text = "PWM";
            // 
            // btnStop7
            // 
            this.btnStop7.Location = new System.Drawing.Point(794, 222);
            this.btnStop7.Name = "btnStop7";
            this.btnStop7.Size = new System.Drawing.Size(43, 19);
            this.btnStop7.TabIndex = 525;
            this.btnStop7.Tag = "7";
            this.btnStop7.Text = "Stop";
            this.btnStop7.Visible = false;
            // 
            // btnStop6
            // 
            this.btnStop6.Location = new System.Drawing.Point(794, 194);
            this.btnStop6.Name = "btnStop6";
            this.btnStop6.Size = new System.Drawing.Size(43, 19);
            this.btnStop6.TabIndex = 524;
            this.btnStop6.Tag = "6";
            this.btnStop6.Text = "Stop";
            this.btnStop6.Visible = false;
            // 
            // pwm1
            // 
            this.pwm1.Location = new System.Drawing.Point(661, 49);
            this.pwm1.Name = "pwm1";
            this.pwm1.Size = new System.Drawing.Size(30, 15);
            this.pwm1.Tag = "1";
            this.pwm1.Text = "OFF";
            // 
            // btnStop5
            // 
            this.btnStop5.Location = new System.Drawing.Point(794, 164);
            this.btnStop5.Name = "btnStop5";
            this.btnStop5.Size = new System.Drawing.Size(43, 19);
            this.btnStop5.TabIndex = 523;
            this.btnStop5.Tag = "5";
            this.btnStop5.Text = "Stop";
            this.btnStop5.Visible = false;
            // 
            // lbDI4
            // 
            this.lbDI4.Location = new System.Drawing.Point(731, 132);
            this.lbDI4.Name = "lbDI4";
            this.lbDI4.Size = new System.Drawing.Size(30, 15);
            this.lbDI4.Tag = "4";
            this.lbDI4.Text = "OFF";
            // 
            // btnStop4
            // 
            this.btnStop4.Location = new System.Drawing.Point(794, 136);
            this.btnStop4.Name = "btnStop4";
            this.btnStop4.Size = new System.Drawing.Size(43, 19);
            this.btnStop4.TabIndex = 522;
            this.btnStop4.Tag = "4";
            this.btnStop4.Text = "Stop";
            this.btnStop4.Visible = false;
            // 
            // lbDI1
            // 
            this.lbDI1.Location = new System.Drawing.Point(731, 50);
            this.lbDI1.Name = "lbDI1";
            this.lbDI1.Size = new System.Drawing.Size(30, 15);
            this.lbDI1.Tag = "1";
            this.lbDI1.Text = "OFF";
            // 
            // btnStop3
            // 
            this.btnStop3.Location = new System.Drawing.Point(794, 109);
            this.btnStop3.Name = "btnStop3";
            this.btnStop3.Size = new System.Drawing.Size(43, 19);
            this.btnStop3.TabIndex = 521;
            this.btnStop3.Tag = "3";
            this.btnStop3.Text = "Stop";
            this.btnStop3.Visible = false;
            // 
            // lbDI5
            // 
            this.lbDI5.Location = new System.Drawing.Point(731, 164);
            this.lbDI5.Name = "lbDI5";
            this.lbDI5.Size = new System.Drawing.Size(30, 15);
            this.lbDI5.Tag = "5";
            this.lbDI5.Text = "OFF";
            // 
            // btnStop2
            // 
            this.btnStop2.Location = new System.Drawing.Point(793, 82);
            this.btnStop2.Name = "btnStop2";
            this.btnStop2.Size = new System.Drawing.Size(43, 19);
            this.btnStop2.TabIndex = 520;
            this.btnStop2.Tag = "2";
            this.btnStop2.Text = "Stop";
            this.btnStop2.Visible = false;
            // 
            // lbDI0
            // 
            this.lbDI0.Location = new System.Drawing.Point(731, 28);
            this.lbDI0.Name = "lbDI0";
            this.lbDI0.Size = new System.Drawing.Size(30, 15);
            this.lbDI0.Tag = "0";
            this.lbDI0.Text = "OFF";
            // 
            // btnStop1
            // 
            this.btnStop1.Location = new System.Drawing.Point(794, 54);
            this.btnStop1.Name = "btnStop1";
            this.btnStop1.Size = new System.Drawing.Size(43, 19);
            this.btnStop1.TabIndex = 519;
            this.btnStop1.Tag = "1";
            this.btnStop1.Text = "Stop";
            this.btnStop1.Visible = false;
            // 
            // lbDI7
            // 
            this.lbDI7.Location = new System.Drawing.Point(731, 222);
            this.lbDI7.Name = "lbDI7";
            this.lbDI7.Size = new System.Drawing.Size(30, 15);
            this.lbDI7.Tag = "7";
            this.lbDI7.Text = "OFF";
            // 
            // btnStop0
            // 
            this.btnStop0.Location = new System.Drawing.Point(793, 28);
            this.btnStop0.Name = "btnStop0";
            this.btnStop0.Size = new System.Drawing.Size(43, 19);
            this.btnStop0.TabIndex = 518;
            this.btnStop0.Tag = "0";
            this.btnStop0.Text = "Stop";
            this.btnStop0.Visible = false;
            // 
            // lbDI2
            // 
            this.lbDI2.Location = new System.Drawing.Point(731, 77);
            this.lbDI2.Name = "lbDI2";
            this.lbDI2.Size = new System.Drawing.Size(30, 15);
            this.lbDI2.Tag = "2";
            this.lbDI2.Text = "OFF";
            // 
            // lbDI3
            // 
            this.lbDI3.Location = new System.Drawing.Point(731, 104);
            this.lbDI3.Name = "lbDI3";
            this.lbDI3.Size = new System.Drawing.Size(30, 15);
            this.lbDI3.Tag = "3";
            this.lbDI3.Text = "OFF";
            // 
            // btnStart7
            // 
            this.btnStart7.Location = new System.Drawing.Point(443, 217);
            this.btnStart7.Name = "btnStart7";
            this.btnStart7.Size = new System.Drawing.Size(43, 19);
            this.btnStart7.TabIndex = 509;
            this.btnStart7.Tag = "7";
            this.btnStart7.Text = "Start";
            this.btnStart7.Click += new System.EventHandler(this.PWMStart);
            // 
            // lbDI6
            // 
            this.lbDI6.Location = new System.Drawing.Point(731, 190);
            this.lbDI6.Name = "lbDI6";
            this.lbDI6.Size = new System.Drawing.Size(30, 15);
            this.lbDI6.Tag = "6";
            this.lbDI6.Text = "OFF";
            // 
            // btnStart6
            // 
            this.btnStart6.Location = new System.Drawing.Point(443, 189);
            this.btnStart6.Name = "btnStart6";
            this.btnStart6.Size = new System.Drawing.Size(43, 19);
            this.btnStart6.TabIndex = 508;
            this.btnStart6.Tag = "6";
            this.btnStart6.Text = "Start";
            this.btnStart6.Click += new System.EventHandler(this.PWMStart);
            // 
            // btnStart5
            // 
            this.btnStart5.Location = new System.Drawing.Point(443, 159);
            this.btnStart5.Name = "btnStart5";
            this.btnStart5.Size = new System.Drawing.Size(43, 19);
            this.btnStart5.TabIndex = 507;
            this.btnStart5.Tag = "5";
            this.btnStart5.Text = "Start";
            this.btnStart5.Click += new System.EventHandler(this.PWMStart);
            // 
            // pwm7
            // 
            this.pwm7.Location = new System.Drawing.Point(661, 221);
            this.pwm7.Name = "pwm7";
            this.pwm7.Size = new System.Drawing.Size(30, 15);
            this.pwm7.Tag = "7";
            this.pwm7.Text = "OFF";
            // 
            // btnStart4
            // 
            this.btnStart4.Location = new System.Drawing.Point(443, 131);
            this.btnStart4.Name = "btnStart4";
            this.btnStart4.Size = new System.Drawing.Size(43, 19);
            this.btnStart4.TabIndex = 506;
            this.btnStart4.Tag = "4";
            this.btnStart4.Text = "Start";
            this.btnStart4.Click += new System.EventHandler(this.PWMStart);
            // 
            // btnStart3
            // 
            this.btnStart3.Location = new System.Drawing.Point(443, 104);
            this.btnStart3.Name = "btnStart3";
            this.btnStart3.Size = new System.Drawing.Size(43, 19);
            this.btnStart3.TabIndex = 505;
            this.btnStart3.Tag = "3";
            this.btnStart3.Text = "Start";
            this.btnStart3.Click += new System.EventHandler(this.PWMStart);
            // 
            // btnStart2
            // 
            this.btnStart2.Location = new System.Drawing.Point(443, 77);
            this.btnStart2.Name = "btnStart2";
            this.btnStart2.Size = new System.Drawing.Size(43, 19);
            this.btnStart2.TabIndex = 504;
            this.btnStart2.Tag = "2";
            this.btnStart2.Text = "Start";
            this.btnStart2.Click += new System.EventHandler(this.PWMStart);
            // 
            // btnStart1
            // 
            this.btnStart1.Location = new System.Drawing.Point(443, 49);
            this.btnStart1.Name = "btnStart1";
            this.btnStart1.Size = new System.Drawing.Size(43, 19);
            this.btnStart1.TabIndex = 503;
            this.btnStart1.Tag = "1";
            this.btnStart1.Text = "Start";
            this.btnStart1.Click += new System.EventHandler(this.PWMStart);
            // 
            // pwm6
            // 
            this.pwm6.Location = new System.Drawing.Point(661, 190);
            this.pwm6.Name = "pwm6";
            this.pwm6.Size = new System.Drawing.Size(30, 15);
            this.pwm6.Tag = "6";
            this.pwm6.Text = "OFF";
            // 
            // btnStart0
            // 
            this.btnStart0.Location = new System.Drawing.Point(443, 23);
            this.btnStart0.Name = "btnStart0";
            this.btnStart0.Size = new System.Drawing.Size(43, 19);
            this.btnStart0.TabIndex = 502;
            this.btnStart0.Tag = "0";
            this.btnStart0.Text = "Start";
            this.btnStart0.Click += new System.EventHandler(this.PWMStart);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(342, 218);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(73, 19);
            this.button9.TabIndex = 501;
            this.button9.Tag = "7";
            this.button9.Text = "Set Count";
            this.button9.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(342, 190);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(73, 19);
            this.button10.TabIndex = 500;
            this.button10.Tag = "6";
            this.button10.Text = "Set Count";
            this.button10.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // pwm5
            // 
            this.pwm5.Location = new System.Drawing.Point(661, 163);
            this.pwm5.Name = "pwm5";
            this.pwm5.Size = new System.Drawing.Size(30, 15);
            this.pwm5.Tag = "5";
            this.pwm5.Text = "OFF";
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(342, 160);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(73, 19);
            this.button11.TabIndex = 499;
            this.button11.Tag = "5";
            this.button11.Text = "Set Count";
            this.button11.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // pwm4
            // 
            this.pwm4.Location = new System.Drawing.Point(661, 132);
            this.pwm4.Name = "pwm4";
            this.pwm4.Size = new System.Drawing.Size(30, 15);
            this.pwm4.Tag = "4";
            this.pwm4.Text = "OFF";
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(342, 132);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(73, 19);
            this.button12.TabIndex = 498;
            this.button12.Tag = "4";
            this.button12.Text = "Set Count";
            this.button12.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(342, 105);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(73, 19);
            this.button13.TabIndex = 497;
            this.button13.Tag = "3";
            this.button13.Text = "Set Count";
            this.button13.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // pwm3
            // 
            this.pwm3.Location = new System.Drawing.Point(661, 105);
            this.pwm3.Name = "pwm3";
            this.pwm3.Size = new System.Drawing.Size(30, 15);
            this.pwm3.Tag = "3";
            this.pwm3.Text = "OFF";
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(341, 78);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(73, 19);
            this.button14.TabIndex = 496;
            this.button14.Tag = "2";
            this.button14.Text = "Set Count";
            this.button14.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // pwm2
            // 
            this.pwm2.Location = new System.Drawing.Point(661, 77);
            this.pwm2.Name = "pwm2";
            this.pwm2.Size = new System.Drawing.Size(30, 15);
            this.pwm2.Tag = "2";
            this.pwm2.Text = "OFF";
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(342, 50);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(73, 19);
            this.button15.TabIndex = 495;
            this.button15.Tag = "1";
            this.button15.Text = "Set Count";
            this.button15.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // pwm0
            // 
            this.pwm0.Location = new System.Drawing.Point(661, 27);
            this.pwm0.Name = "pwm0";
            this.pwm0.Size = new System.Drawing.Size(30, 15);
            this.pwm0.Tag = "0";
            this.pwm0.Text = "OFF";
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(341, 24);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(73, 19);
            this.button16.TabIndex = 494;
            this.button16.Tag = "0";
            this.button16.Text = "Set Count";
            this.button16.Click += new System.EventHandler(this.SetBurstCount);
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label20.Location = new System.Drawing.Point(661, 5);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(64, 18);
            this.label20.Text = "PWM Status";
            // 
            // txtCnt7
            // 
            this.txtCnt7.Location = new System.Drawing.Point(295, 218);
            this.txtCnt7.Name = "txtCnt7";
            this.txtCnt7.Size = new System.Drawing.Size(44, 23);
            this.txtCnt7.TabIndex = 493;
            this.txtCnt7.Tag = "7";
            this.txtCnt7.Text = "10000";
            // 
            // txtCnt6
            // 
            this.txtCnt6.Location = new System.Drawing.Point(295, 190);
            this.txtCnt6.Name = "txtCnt6";
            this.txtCnt6.Size = new System.Drawing.Size(44, 23);
            this.txtCnt6.TabIndex = 492;
            this.txtCnt6.Tag = "6";
            this.txtCnt6.Text = "10000";
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label18.Location = new System.Drawing.Point(731, 6);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(54, 14);
            this.label18.Text = "DI Status";
            // 
            // txtCnt5
            // 
            this.txtCnt5.Location = new System.Drawing.Point(295, 160);
            this.txtCnt5.Name = "txtCnt5";
            this.txtCnt5.Size = new System.Drawing.Size(44, 23);
            this.txtCnt5.TabIndex = 491;
            this.txtCnt5.Tag = "5";
            this.txtCnt5.Text = "10000";
            // 
            // txtCnt4
            // 
            this.txtCnt4.Location = new System.Drawing.Point(295, 132);
            this.txtCnt4.Name = "txtCnt4";
            this.txtCnt4.Size = new System.Drawing.Size(44, 23);
            this.txtCnt4.TabIndex = 490;
            this.txtCnt4.Tag = "4";
            this.txtCnt4.Text = "10000";
            // 
            // txtCnt3
            // 
            this.txtCnt3.Location = new System.Drawing.Point(295, 105);
            this.txtCnt3.Name = "txtCnt3";
            this.txtCnt3.Size = new System.Drawing.Size(44, 23);
            this.txtCnt3.TabIndex = 489;
            this.txtCnt3.Tag = "3";
            this.txtCnt3.Text = "10000";
            // 
            // txtCnt2
            // 
            this.txtCnt2.Location = new System.Drawing.Point(295, 78);
            this.txtCnt2.Name = "txtCnt2";
            this.txtCnt2.Size = new System.Drawing.Size(44, 23);
            this.txtCnt2.TabIndex = 488;
            this.txtCnt2.Tag = "2";
            this.txtCnt2.Text = "10000";
            // 
            // txtCnt1
            // 
            this.txtCnt1.Location = new System.Drawing.Point(295, 50);
            this.txtCnt1.Name = "txtCnt1";
            this.txtCnt1.Size = new System.Drawing.Size(44, 23);
            this.txtCnt1.TabIndex = 487;
            this.txtCnt1.Tag = "1";
            this.txtCnt1.Text = "10000";
            // 
            // txtCnt0
            // 
            this.txtCnt0.Location = new System.Drawing.Point(295, 24);
            this.txtCnt0.Name = "txtCnt0";
            this.txtCnt0.Size = new System.Drawing.Size(44, 23);
            this.txtCnt0.TabIndex = 486;
            this.txtCnt0.Tag = "0";
            this.txtCnt0.Text = "10000";
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label19.Location = new System.Drawing.Point(295, 5);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(120, 23);
            this.label19.Text = "Burst Count (0~65535)";
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(129, 218);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(77, 19);
            this.button8.TabIndex = 485;
            this.button8.Tag = "7";
            this.button8.Text = "SetHzDuty";
            this.button8.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(130, 190);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(76, 19);
            this.button7.TabIndex = 484;
            this.button7.Tag = "6";
            this.button7.Text = "SetHzDuty";
            this.button7.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(130, 160);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(76, 19);
            this.button6.TabIndex = 483;
            this.button6.Tag = "5";
            this.button6.Text = "SetHzDuty";
            this.button6.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(129, 132);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(77, 19);
            this.button5.TabIndex = 482;
            this.button5.Tag = "4";
            this.button5.Text = "SetHzDuty";
            this.button5.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(130, 105);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(76, 19);
            this.button4.TabIndex = 481;
            this.button4.Tag = "3";
            this.button4.Text = "SetHzDuty";
            this.button4.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(129, 78);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(77, 19);
            this.button3.TabIndex = 480;
            this.button3.Tag = "2";
            this.button3.Text = "SetHzDuty";
            this.button3.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(130, 50);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(76, 19);
            this.button2.TabIndex = 479;
            this.button2.Tag = "1";
            this.button2.Text = "SetHzDuty";
            this.button2.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(129, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 19);
            this.button1.TabIndex = 478;
            this.button1.Tag = "0";
            this.button1.Text = "SetHzDuty";
            this.button1.Click += new System.EventHandler(this.SetPWMDuty);
            // 
            // cboTrigState7
            // 
            this.cboTrigState7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState7.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState7.Location = new System.Drawing.Point(516, 217);
            this.cboTrigState7.Name = "cboTrigState7";
            this.cboTrigState7.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState7.TabIndex = 477;
            this.cboTrigState7.Tag = "7";
            this.cboTrigState7.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState6
            // 
            this.cboTrigState6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState6.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState6.Location = new System.Drawing.Point(516, 189);
            this.cboTrigState6.Name = "cboTrigState6";
            this.cboTrigState6.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState6.TabIndex = 476;
            this.cboTrigState6.Tag = "6";
            this.cboTrigState6.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState5
            // 
            this.cboTrigState5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState5.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState5.Location = new System.Drawing.Point(516, 159);
            this.cboTrigState5.Name = "cboTrigState5";
            this.cboTrigState5.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState5.TabIndex = 475;
            this.cboTrigState5.Tag = "5";
            this.cboTrigState5.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState4
            // 
            this.cboTrigState4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState4.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState4.Location = new System.Drawing.Point(516, 131);
            this.cboTrigState4.Name = "cboTrigState4";
            this.cboTrigState4.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState4.TabIndex = 474;
            this.cboTrigState4.Tag = "4";
            this.cboTrigState4.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState3
            // 
            this.cboTrigState3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState3.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState3.Location = new System.Drawing.Point(516, 104);
            this.cboTrigState3.Name = "cboTrigState3";
            this.cboTrigState3.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState3.TabIndex = 473;
            this.cboTrigState3.Tag = "3";
            this.cboTrigState3.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState2
            // 
            this.cboTrigState2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState2.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState2.Location = new System.Drawing.Point(516, 77);
            this.cboTrigState2.Name = "cboTrigState2";
            this.cboTrigState2.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState2.TabIndex = 472;
            this.cboTrigState2.Tag = "2";
            this.cboTrigState2.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState1
            // 
            this.cboTrigState1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState1.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState1.Location = new System.Drawing.Point(516, 49);
            this.cboTrigState1.Name = "cboTrigState1";
            this.cboTrigState1.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState1.TabIndex = 471;
            this.cboTrigState1.Tag = "1";
            this.cboTrigState1.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // cboTrigState0
            // 
            this.cboTrigState0.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboTrigState0.Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
            this.cboTrigState0.Location = new System.Drawing.Point(516, 23);
            this.cboTrigState0.Name = "cboTrigState0";
            this.cboTrigState0.Size = new System.Drawing.Size(95, 19);
            this.cboTrigState0.TabIndex = 470;
            this.cboTrigState0.Tag = "0";
            this.cboTrigState0.SelectedIndexChanged += new System.EventHandler(this.UpdateHardwareTriggerState);
            // 
            // ckSync7
            // 
            this.ckSync7.Location = new System.Drawing.Point(617, 217);
            this.ckSync7.Name = "ckSync7";
            this.ckSync7.Size = new System.Drawing.Size(24, 22);
            this.ckSync7.TabIndex = 469;
            this.ckSync7.Tag = "7";
            this.ckSync7.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync6
            // 
            this.ckSync6.Location = new System.Drawing.Point(617, 189);
            this.ckSync6.Name = "ckSync6";
            this.ckSync6.Size = new System.Drawing.Size(24, 22);
            this.ckSync6.TabIndex = 468;
            this.ckSync6.Tag = "6";
            this.ckSync6.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync5
            // 
            this.ckSync5.Location = new System.Drawing.Point(617, 159);
            this.ckSync5.Name = "ckSync5";
            this.ckSync5.Size = new System.Drawing.Size(24, 22);
            this.ckSync5.TabIndex = 467;
            this.ckSync5.Tag = "5";
            this.ckSync5.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync4
            // 
            this.ckSync4.Location = new System.Drawing.Point(617, 131);
            this.ckSync4.Name = "ckSync4";
            this.ckSync4.Size = new System.Drawing.Size(24, 22);
            this.ckSync4.TabIndex = 466;
            this.ckSync4.Tag = "4";
            this.ckSync4.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync3
            // 
            this.ckSync3.Location = new System.Drawing.Point(617, 104);
            this.ckSync3.Name = "ckSync3";
            this.ckSync3.Size = new System.Drawing.Size(24, 22);
            this.ckSync3.TabIndex = 465;
            this.ckSync3.Tag = "3";
            this.ckSync3.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync2
            // 
            this.ckSync2.Location = new System.Drawing.Point(617, 77);
            this.ckSync2.Name = "ckSync2";
            this.ckSync2.Size = new System.Drawing.Size(24, 22);
            this.ckSync2.TabIndex = 464;
            this.ckSync2.Tag = "2";
            this.ckSync2.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // ckSync1
            // 
            this.ckSync1.Location = new System.Drawing.Point(617, 49);
            this.ckSync1.Name = "ckSync1";
            this.ckSync1.Size = new System.Drawing.Size(24, 22);
            this.ckSync1.TabIndex = 463;
            this.ckSync1.Tag = "1";
            this.ckSync1.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // lbSync
            // 
            this.lbSync.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbSync.Location = new System.Drawing.Point(607, 5);
            this.lbSync.Name = "lbSync";
            this.lbSync.Size = new System.Drawing.Size(48, 20);
            this.lbSync.Text = "Sync. Ch";
            // 
            // ckSync0
            // 
            this.ckSync0.Location = new System.Drawing.Point(617, 23);
            this.ckSync0.Name = "ckSync0";
            this.ckSync0.Size = new System.Drawing.Size(24, 22);
            this.ckSync0.TabIndex = 462;
            this.ckSync0.Tag = "0";
            this.ckSync0.Click += new System.EventHandler(this.SetSyncStatus);
            // 
            // lbTrigger
            // 
            this.lbTrigger.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbTrigger.Location = new System.Drawing.Point(509, 5);
            this.lbTrigger.Name = "lbTrigger";
            this.lbTrigger.Size = new System.Drawing.Size(100, 16);
            this.lbTrigger.Text = "Hardware Trigger";
            // 
            // lbEnPWM
            // 
            this.lbEnPWM.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbEnPWM.Location = new System.Drawing.Point(423, 4);
            this.lbEnPWM.Name = "lbEnPWM";
            this.lbEnPWM.Size = new System.Drawing.Size(89, 16);
            this.lbEnPWM.Text = "Start/Stop PWM";
            // 
            // cboMode7
            // 
            this.cboMode7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode7.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode7.Location = new System.Drawing.Point(210, 218);
            this.cboMode7.Name = "cboMode7";
            this.cboMode7.Size = new System.Drawing.Size(80, 19);
            this.cboMode7.TabIndex = 461;
            this.cboMode7.Tag = "7";
            this.cboMode7.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode6
            // 
            this.cboMode6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode6.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode6.Location = new System.Drawing.Point(210, 190);
            this.cboMode6.Name = "cboMode6";
            this.cboMode6.Size = new System.Drawing.Size(80, 19);
            this.cboMode6.TabIndex = 460;
            this.cboMode6.Tag = "6";
            this.cboMode6.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode5
            // 
            this.cboMode5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode5.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode5.Location = new System.Drawing.Point(210, 160);
            this.cboMode5.Name = "cboMode5";
            this.cboMode5.Size = new System.Drawing.Size(80, 19);
            this.cboMode5.TabIndex = 459;
            this.cboMode5.Tag = "5";
            this.cboMode5.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode4
            // 
            this.cboMode4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode4.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode4.Location = new System.Drawing.Point(210, 132);
            this.cboMode4.Name = "cboMode4";
            this.cboMode4.Size = new System.Drawing.Size(80, 19);
            this.cboMode4.TabIndex = 458;
            this.cboMode4.Tag = "4";
            this.cboMode4.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode3
            // 
            this.cboMode3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode3.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode3.Location = new System.Drawing.Point(210, 105);
            this.cboMode3.Name = "cboMode3";
            this.cboMode3.Size = new System.Drawing.Size(80, 19);
            this.cboMode3.TabIndex = 457;
            this.cboMode3.Tag = "3";
            this.cboMode3.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode2
            // 
            this.cboMode2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode2.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode2.Location = new System.Drawing.Point(210, 78);
            this.cboMode2.Name = "cboMode2";
            this.cboMode2.Size = new System.Drawing.Size(80, 19);
            this.cboMode2.TabIndex = 456;
            this.cboMode2.Tag = "2";
            this.cboMode2.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // cboMode1
            // 
            this.cboMode1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode1.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode1.Location = new System.Drawing.Point(210, 50);
            this.cboMode1.Name = "cboMode1";
            this.cboMode1.Size = new System.Drawing.Size(80, 19);
            this.cboMode1.TabIndex = 455;
            this.cboMode1.Tag = "1";
            this.cboMode1.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(102, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 16);
            this.label7.Text = "Duty";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(23, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 17);
            this.label5.Text = "Frequency (Hz)";
            // 
            // txtDuty7
            // 
            this.txtDuty7.Location = new System.Drawing.Point(98, 218);
            this.txtDuty7.Name = "txtDuty7";
            this.txtDuty7.Size = new System.Drawing.Size(29, 23);
            this.txtDuty7.TabIndex = 454;
            this.txtDuty7.Tag = "7";
            this.txtDuty7.Text = "50";
            // 
            // txtDuty6
            // 
            this.txtDuty6.Location = new System.Drawing.Point(98, 190);
            this.txtDuty6.Name = "txtDuty6";
            this.txtDuty6.Size = new System.Drawing.Size(29, 23);
            this.txtDuty6.TabIndex = 453;
            this.txtDuty6.Tag = "6";
            this.txtDuty6.Text = "50";
            // 
            // txtDuty5
            // 
            this.txtDuty5.Location = new System.Drawing.Point(98, 160);
            this.txtDuty5.Name = "txtDuty5";
            this.txtDuty5.Size = new System.Drawing.Size(29, 23);
            this.txtDuty5.TabIndex = 452;
            this.txtDuty5.Tag = "5";
            this.txtDuty5.Text = "50";
            // 
            // txtDuty4
            // 
            this.txtDuty4.Location = new System.Drawing.Point(98, 132);
            this.txtDuty4.Name = "txtDuty4";
            this.txtDuty4.Size = new System.Drawing.Size(29, 23);
            this.txtDuty4.TabIndex = 451;
            this.txtDuty4.Tag = "4";
            this.txtDuty4.Text = "50";
            // 
            // txtDuty3
            // 
            this.txtDuty3.Location = new System.Drawing.Point(98, 105);
            this.txtDuty3.Name = "txtDuty3";
            this.txtDuty3.Size = new System.Drawing.Size(29, 23);
            this.txtDuty3.TabIndex = 450;
            this.txtDuty3.Tag = "3";
            this.txtDuty3.Text = "50";
            // 
            // txtDuty2
            // 
            this.txtDuty2.Location = new System.Drawing.Point(98, 78);
            this.txtDuty2.Name = "txtDuty2";
            this.txtDuty2.Size = new System.Drawing.Size(29, 23);
            this.txtDuty2.TabIndex = 449;
            this.txtDuty2.Tag = "2";
            this.txtDuty2.Text = "50";
            // 
            // txtDuty1
            // 
            this.txtDuty1.Location = new System.Drawing.Point(98, 50);
            this.txtDuty1.Name = "txtDuty1";
            this.txtDuty1.Size = new System.Drawing.Size(29, 23);
            this.txtDuty1.TabIndex = 448;
            this.txtDuty1.Tag = "1";
            this.txtDuty1.Text = "50";
            // 
            // txtDuty0
            // 
            this.txtDuty0.Location = new System.Drawing.Point(98, 24);
            this.txtDuty0.Name = "txtDuty0";
            this.txtDuty0.Size = new System.Drawing.Size(29, 23);
            this.txtDuty0.TabIndex = 447;
            this.txtDuty0.Tag = "0";
            this.txtDuty0.Text = "50";
            // 
            // cboMode0
            // 
            this.cboMode0.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cboMode0.Items.AddRange(new object[] { "Burst Count", "Continuos" });
            this.cboMode0.Location = new System.Drawing.Point(210, 24);
            this.cboMode0.Name = "cboMode0";
            this.cboMode0.Size = new System.Drawing.Size(80, 19);
            this.cboMode0.TabIndex = 446;
            this.cboMode0.Tag = "0";
            this.cboMode0.SelectedIndexChanged += new System.EventHandler(this.SetCoutMode);
            // 
            // txtHz7
            // 
            this.txtHz7.Location = new System.Drawing.Point(39, 218);
            this.txtHz7.Name = "txtHz7";
            this.txtHz7.Size = new System.Drawing.Size(55, 23);
            this.txtHz7.TabIndex = 445;
            this.txtHz7.Tag = "7";
            this.txtHz7.Text = "1000";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(1, 218);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(42, 18);
            this.label17.Text = "CH:07";
            // 
            // txtHz6
            // 
            this.txtHz6.Location = new System.Drawing.Point(39, 190);
            this.txtHz6.Name = "txtHz6";
            this.txtHz6.Size = new System.Drawing.Size(55, 23);
            this.txtHz6.TabIndex = 444;
            this.txtHz6.Tag = "6";
            this.txtHz6.Text = "1000";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(1, 190);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(42, 20);
            this.label16.Text = "CH:06";
            // 
            // txtHz5
            // 
            this.txtHz5.Location = new System.Drawing.Point(39, 160);
            this.txtHz5.Name = "txtHz5";
            this.txtHz5.Size = new System.Drawing.Size(55, 23);
            this.txtHz5.TabIndex = 443;
            this.txtHz5.Tag = "5";
            this.txtHz5.Text = "1000";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(1, 160);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(42, 20);
            this.label15.Text = "CH:05";
            // 
            // txtHz4
            // 
            this.txtHz4.Location = new System.Drawing.Point(39, 132);
            this.txtHz4.Name = "txtHz4";
            this.txtHz4.Size = new System.Drawing.Size(55, 23);
            this.txtHz4.TabIndex = 442;
            this.txtHz4.Tag = "4";
            this.txtHz4.Text = "1000";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(1, 132);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(42, 20);
            this.label14.Text = "CH:04";
            // 
            // txtHz3
            // 
            this.txtHz3.Location = new System.Drawing.Point(39, 105);
            this.txtHz3.Name = "txtHz3";
            this.txtHz3.Size = new System.Drawing.Size(55, 23);
            this.txtHz3.TabIndex = 441;
            this.txtHz3.Tag = "3";
            this.txtHz3.Text = "1000";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(1, 105);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(42, 20);
            this.label13.Text = "CH:03";
            // 
            // txtHz2
            // 
            this.txtHz2.Location = new System.Drawing.Point(39, 78);
            this.txtHz2.Name = "txtHz2";
            this.txtHz2.Size = new System.Drawing.Size(55, 23);
            this.txtHz2.TabIndex = 440;
            this.txtHz2.Tag = "2";
            this.txtHz2.Text = "1000";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(1, 78);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 20);
            this.label12.Text = "CH:02";
            // 
            // txtHz1
            // 
            this.txtHz1.Location = new System.Drawing.Point(39, 50);
            this.txtHz1.Name = "txtHz1";
            this.txtHz1.Size = new System.Drawing.Size(55, 23);
            this.txtHz1.TabIndex = 439;
            this.txtHz1.Tag = "1";
            this.txtHz1.Text = "1000";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(1, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 20);
            this.label11.Text = "CH:01";
            // 
            // txtHz0
            // 
            this.txtHz0.Location = new System.Drawing.Point(39, 24);
            this.txtHz0.Name = "txtHz0";
            this.txtHz0.Size = new System.Drawing.Size(55, 23);
            this.txtHz0.TabIndex = 438;
            this.txtHz0.Tag = "0";
            this.txtHz0.Text = "1000";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(188, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 15);
            this.label3.Text = " PWM Counter Mode";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(1, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 20);
            this.label10.Text = "CH:00";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(872, 342);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(872, 342);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(872, 342);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(785, 178);
            this.lstAbout.TabIndex = 2;
            // 
            // btnSyncStop
            // 
            this.btnSyncStop.Location = new System.Drawing.Point(355, 380);
            this.btnSyncStop.Name = "btnSyncStop";
            this.btnSyncStop.Size = new System.Drawing.Size(187, 24);
            this.btnSyncStop.TabIndex = 480;
            this.btnSyncStop.Text = "Stop Synchronize PWM";
            this.btnSyncStop.Click += new System.EventHandler(this.btnSyncStop_Click);
            // 
            // btnSyncStart
            // 
            this.btnSyncStart.Location = new System.Drawing.Point(162, 380);
            this.btnSyncStart.Name = "btnSyncStart";
            this.btnSyncStart.Size = new System.Drawing.Size(187, 24);
            this.btnSyncStart.TabIndex = 479;
            this.btnSyncStart.Text = "Start Synchronize PWM";
            this.btnSyncStart.Click += new System.EventHandler(this.btnSyncStart_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 410);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(886, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 380);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 483;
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
            // frmRemote_8K_88
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(886, 434);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tabPWM);
            this.Controls.Add(this.btnSyncStop);
            this.Controls.Add(this.btnSyncStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote_8K_88";
            this.Text = "frmRemote_8K_88";
            this.Load += new System.EventHandler(this.frmRemote_8K_88_Load);
            this.Activated += new System.EventHandler(this.frmRemote_8K_88_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote_8K_88_Closing);
            this.tabPWM.ResumeLayout(false);
            this.tbPWM.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Sends the burst count typed for one channel, then reads it back. The label gives the
        /// range as 0 to 65535.
        /// </summary>
        private void SetBurstCount(object sender, System.EventArgs e)
        {
            // The control arrays are rebuilt in each handler, and a control's position in its
            // array is its channel number.
            System.Windows.Forms.TextBox[] txtCnt = { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7 };
            // The flag is raised before waitReady and lowered after the command. This holds off
            // tmrRefresh polling for the whole set-and-readback sequence. It is lowered even when
            // waitReady declines.
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                // Tag holds the channel number 0 to 7 as text. It indexes the arrays above, so
                // each control's Tag must match its position in those arrays.
                short index = short.Parse((((System.Windows.Forms.Button)sender).Tag).ToString());
                // Each command gets a CmdDebug labelled with the command name and channel, for
                // example SetPWMPulseCount_3, passed by ref into the protocol call.
                CmdDebug cmd = new CmdDebug("SetPWMPulseCount_" + index.ToString());
                short status = -1;
                // The text is converted with no range check here. Text such as abc raises
                // FormatException, the catch shows it in the status bar, and nothing is sent.
                int cnt = Convert.ToInt32(txtCnt[index].Text);
                status = DIOProtocol.SetPWMPulseCount(gIO, ref cmd, index, cnt);
                // The count is read back only on success, so the box shows what the module holds
                // rather than what was typed. On failure the typed text stays.
                if (status == 0) GetPulseCnt(index);
            }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or from the protocol call end up here, and the finally
                // still clears waitFlag.
                statusBar.Text = ex.Message;
            }
            finally
            {
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Shows the module's burst count for one channel. On failure the box is left as it is.
        /// </summary>
        private void GetPulseCnt(short ch)
        {
            // Called after a successful set and from LoadConfig. It neither raises waitFlag nor
            // calls waitReady, and relies on its caller for both.
            System.Windows.Forms.TextBox[] txtCnt = { txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7 };
            CmdDebug cmd = new CmdDebug("GetPWMPulseCount_" + ch.ToString());
            short status = -1;
            int cnt = 0;
            status = DIOProtocol.GetPWMPulseCount(gIO, ref cmd, ch, ref cnt);
            if (status == 0)
            {
                // The box is written only on status 0, so whatever the call leaves in cnt on
                // failure is ignored.
                txtCnt[ch].Text = cnt.ToString();
            }
        }

        /// <summary>
        /// Sends one channel's duty and frequency as two commands under a single waitFlag hold,
        /// each followed by its own readback.
        /// </summary>
        private void SetPWMDuty(object sender, System.EventArgs e)
        {

            System.Windows.Forms.TextBox[] txtDuty = { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7 };
            System.Windows.Forms.TextBox[] txtHz = { txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7 };
            short index = short.Parse((((System.Windows.Forms.Button)sender).Tag).ToString());
            CmdDebug cmd = new CmdDebug("SetPWMDuty_" + index.ToString());
            short status = -1;
            Var.waitFlag = true;
            try
            {
            if (Var.waitReady())
            {
                // Duty is set before frequency, and each is read back on its own. The frequency is
                // still sent when the duty write fails. The text is parsed with the current
                // culture's decimal separator, which matches the readback's ToString.
                status = DIOProtocol.SetPWMDuty(gIO, ref cmd, index, Convert.ToSingle(txtDuty[index].Text));
                // Duty is converted with Convert.ToSingle, so 50 and 12.5 are both accepted. If
                // that conversion throws, control jumps to the catch and the frequency command is
                // never reached.
                if (status == 0) GetPWMDuty(index);
                // A fresh CmdDebug is made for the second command, so each command appears under
                // its own label.
                cmd = new CmdDebug("SetPWMFrequencyy_" + index.ToString());
                // The frequency must convert to an unsigned 32-bit integer. 1000 passes, while -5
                // throws OverflowException and 12.5 throws FormatException, and both are caught
                // below.
                status = DIOProtocol.SetPWMFrequency(gIO, ref cmd, index, Convert.ToUInt32(txtHz[index].Text));
                if (status == 0) GetPWMFreq(index);
            }
            }
            catch (Exception ex)
            {
                statusBar.Text = ex.Message;
            }
            finally
            {
                Var.waitFlag = false;
            }

        }

        /// <summary>
        /// Reads one channel's duty as a float and shows it with the current culture's ToString,
        /// for example 50 or 12.5.
        /// </summary>
        private void GetPWMDuty(short chIndex)
        {
            System.Windows.Forms.TextBox[] txtDuty = { txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7 };
            CmdDebug cmd = new CmdDebug("GetPWMDuty_" + chIndex.ToString());
            short status = -1;
            float duty = 0;
            status = DIOProtocol.GetPWMDuty(gIO, ref cmd, chIndex, ref duty);
            if (status == 0)
            {
                txtDuty[chIndex].Text = duty.ToString();
            }
        }

        /// <summary>
        /// Reads one channel's frequency as an unsigned integer; on failure the box keeps its text.
        /// </summary>
        private void GetPWMFreq(short chIndex)
        {
            System.Windows.Forms.TextBox[] txtHz = { txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7 };
            CmdDebug cmd = new CmdDebug("GetPWMFrequency_" + chIndex.ToString());
            short status = -1;
            UInt32 freq = 0;
            status = DIOProtocol.GetPWMFrequency(gIO, ref cmd, chIndex, ref freq);
            if (status == 0)
            {
                txtHz[chIndex].Text = freq.ToString();
            }
        }

        /// <summary>
        /// Writes one channel's selected trigger mode and shows what the module then reports.
        /// </summary>
        private void UpdateHardwareTriggerState(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox[] cboTrig = { cboTrigState0, cboTrigState1, cboTrigState2, cboTrigState3, cboTrigState4, cboTrigState5, cboTrigState6, cboTrigState7 };
            short index = short.Parse((((System.Windows.Forms.ComboBox)sender).Tag).ToString());
            CmdDebug cmd = new CmdDebug("SetPWMDITriggerConfig_" + index.ToString());
            short status = -1;
            // The designer fires SelectedIndexChanged when LoadConfig sets SelectedIndex during
            // Load, which runs before the first Activated event. While activated is false,
            // readback values are shown but not written back to the module. After Closing they are
            // also not written.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    // The combo's index goes out as the trigger code. GetPWMTrig then sets
                    // SelectedIndex. If the module reports a different value, this handler runs
                    // again and sends that value; an equal value raises no further event.
                    status = DIOProtocol.SetPWMDITriggerConfig(gIO, ref cmd, index, (short)cboTrig[index].SelectedIndex);
                    if (status == 0) GetPWMTrig(index);
                }
                // waitFlag is lowered whether or not waitReady agreed. The set status only decides
                // whether the readback runs.
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads one channel's trigger code into its combo. LoadConfig uses it for all channels,
        /// and UpdateHardwareTriggerState uses it after each write.
        /// </summary>
        private void GetPWMTrig(short chIndex)
        {
            System.Windows.Forms.ComboBox[] cboTrig = { cboTrigState0, cboTrigState1, cboTrigState2, cboTrigState3, cboTrigState4, cboTrigState5, cboTrigState6, cboTrigState7 };
            CmdDebug cmd = new CmdDebug("GetPWMDITriggerConfig_" + chIndex.ToString());
            short status = -1, val = 0;
            status = DIOProtocol.GetPWMDITriggerConfig(gIO, ref cmd, chIndex, ref val);
            if (status == 0)
            {
                // The combo holds three entries, so val maps to 0 Disable Trigger, 1 Trigger Start
                // and 2 Trigger Stop. This is the same index that UpdateHardwareTriggerState
                // sends.
                cboTrig[chIndex].SelectedIndex = val;
            }
        }

        /// <summary>
        /// Adds the channel to or removes it from the sync group, then shows the membership the
        /// module reports.
        /// </summary>
        private void SetSyncStatus(object sender, System.EventArgs e)
        {
            // CheckBox raises Click after it has toggled, so Checked already holds the user's new
            // choice when this runs.
            System.Windows.Forms.CheckBox[] ckSync = { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7 };
            short index = short.Parse((((System.Windows.Forms.CheckBox)sender).Tag).ToString());
            CmdDebug cmd = new CmdDebug("SetPWMSynChannel_" + index.ToString());
            short status = -1;
            // Writes happen only between the first activation and Closing.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (ckSync[index].Checked)
                    {
                        // The second argument is membership in the sync group, 1 or 0. The third
                        // is always 0 here.
                        status = DIOProtocol.SetPWMSynChannel(gIO, ref cmd, index, 1, 0);
                    }
                    else
                    {
                        status = DIOProtocol.SetPWMSynChannel(gIO, ref cmd, index, 0, 0);
                    }
                    // The readback sets Checked directly. That does not raise Click, so it cannot
                    // loop back into this handler.
                    if (status == 0) GetPWMChSync(index);
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads one channel's sync membership. It is used by LoadConfig and after a successful
        /// SetSyncStatus.
        /// </summary>
        private void GetPWMChSync(short chIndex)
        {
            System.Windows.Forms.CheckBox[] ckSync = { ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7 };
            CmdDebug cmd = new CmdDebug("Clear_Counter_CF_" + chIndex.ToString());
            short status = -1;
            short enable, type;
            enable = 0;
            type = 0;
            status = DIOProtocol.GetPWMSynChannel(gIO, ref cmd, chIndex, ref type, ref enable);
            if (status == 0)
            {
                // The checkbox follows type only. The enable value is read but does not affect the
                // display.
                if (type == 1)
                {
                    ckSync[chIndex].Checked = true;
                }
                else
                {
                    ckSync[chIndex].Checked = false;
                }
            }

        }

        /// <summary>
        /// Sends burst or continuous mode for one channel and shows the mode the module then
        /// reports.
        /// </summary>
        private void SetCoutMode(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox[] cboMode = { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7 };
            short index = short.Parse((((System.Windows.Forms.ComboBox)sender).Tag).ToString());
            CmdDebug cmd = new CmdDebug("SetPWMContinueMode_" + index.ToString());
            short status = -1;
            // Same guard as for the trigger combo: indexes set by GetPWMPulseMode during Load send
            // nothing.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    status = DIOProtocol.SetPWMContinueMode(gIO, ref cmd, index, (short)cboMode[index].SelectedIndex); //0: burst mode 1: continuous mode
                    // GetPWMPulseMode sets SelectedIndex. That raises this handler again only when
                    // the module reports a different mode, and the second call then sends the
                    // reported mode.
                    if (status == 0) GetPWMPulseMode(index);
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads 0 or 1 into the mode combo. During Load this runs while activated is false, so the
        /// SetCoutMode it triggers sends nothing.
        /// </summary>
        private void GetPWMPulseMode(short chIndex)
        {
            System.Windows.Forms.ComboBox[] cboMode = { cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7 };
            CmdDebug cmd = new CmdDebug("GetPWMContinueMode_" + chIndex.ToString());
            short status = -1, mode = 0;

            status = DIOProtocol.GetPWMContinueMode(gIO, ref cmd, chIndex, ref mode);
            if (status == 0)
            {
                cboMode[chIndex].SelectedIndex = mode; //0: burst mode 1: continuous mode
            }
        }

        /// <summary>
        /// Stops the sync group with one command. No readback follows, so the status labels change
        /// only on the next pass.
        /// </summary>
        private void btnSyncStop_Click(object sender, System.EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("SyncPWMStart");
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // 0 is sent by the stop button and 1 by the start button. Both use the same
                // command label, so the log tells them apart only by the argument.
                DIOProtocol.SyncPWMStart(gIO, ref cmd, 0);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Starts the sync group with one command. The result code is not checked, and the labels
        /// update on the next status pass.
        /// </summary>
        private void btnSyncStart_Click(object sender, System.EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("SyncPWMStart");
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                DIOProtocol.SyncPWMStart(gIO, ref cmd, 1);
            }
            Var.waitFlag = false;
        }

        //---------------------------------------------------------------------
        public void UIRefresh()
        {
            // Rereads all settings. After activation, a mode or trigger combo whose shown index
            // differs from the module's fires its handler, which writes that same value back and
            // reads it once more.
            LoadConfig(gIO);
            summary.UpdateSummarize();
        }

        //---------------------------------------------------------------------
        public void UI_Activated()
        {
            // A minimized window is restored first, because activating it alone would leave it
            // minimized.
            if (WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }

            Activate();
            Focus();

            updateCount++;
            // gotFocus becomes true only from the third call onward.
            if (updateCount >= 3)
            {
                gotFocus = true;
            }

        }

        private void frmRemote_8K_88_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Runs before the first Activated, so activated is still false and the combo
                // handlers fired by these reads stay silent.
                LoadConfig(gIO);
                // Summary and About are taken off the tab control after loading. Only PWM and
                // Commands Log stay visible, although the summary control is still created and
                // refreshed.
                tabPWM.Controls.Remove(tbSummary);
                tabPWM.Controls.Remove(tbAbout);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }
            // A remote module shows its firmware plus the offline tag. A local offline module
            // shows only the tag. Firmware is shown as four hex digits, so 261 appears as 0105.
            if (gIO.isRemote)
            {
                // gIO.isRemote is tested first, so a remote module gets both the firmware and the
                // offline tag whatever isOffline holds.
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }
            else if (gIO.isOffline && gIO.isRemote == false)
            {
                this.Text = ID + " [Offline Configuration]";
            }
            else
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            }

            // Selects the PWM tab, now that Summary and About are gone.
            tabPWM.SelectedIndex = 0;

            // GetUIText runs before the one-time language save and LoadUIText after it. The save
            // passes gIO.uiName and gIO.uiValue under the name English.
            uiCtrl.GetUIText();
            if (gIO.LangSaved == false)
            {
                // The flag is set before saving, so the language strings are saved at most once
                // per CIO even when the save fails.
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English",
                gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            // Fills the summary after the settings have been read.
            summary.UpdateSummarize();

            // Periodic polling runs only under the same condition that subscribes to EventCenter
            // in the constructor.
            if (gIO.doModel)
            {
                // The first tick comes after 2000. From then on tmrRefresh_Tick replaces the
                // interval with the measured pass time plus 100.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }

		
        }

        /// <summary>
        /// Per channel the order is duty, frequency, mode, sync, count and trigger, for channels 0
        /// to 7. No waitFlag is raised here.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            // Six reads per channel make 48 requests in all. Any read that fails leaves that
            // control's current value.
            for (short ch = 0; ch < 8; ch++)
            {
                GetPWMDuty(ch);
                GetPWMFreq(ch);
                GetPWMPulseMode(ch);
                GetPWMChSync(ch);
                GetPulseCnt(ch);
                GetPWMTrig(ch);
            }
        }

        //---------------------------------------------------------------------
        private void frmRemote_8K_88_Activated(object sender, System.EventArgs e)
        {
            // Activated fires every time the form regains focus. This flag limits the setup and
            // the first status pass to the first activation.
            if (!activated)
            {
                frmActivated = true;
                activated = true;
                // runFlag must be true before RunMonitor is called, or the pass reads nothing.
                runFlag = true;

                // This call makes a single pass. Later passes come from tmrRefresh.
                RunMonitor();
            }
        }
        //---------------------------------------------------------------------
        private void frmRemote_8K_88_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Clearing activated stops the event handlers from showing dialogs and stops the
            // setting controls from writing.
            updateFinished = true;
            // Drops the plug-in entry for gIO through Utility.RemovePlugIn before activated is
            // cleared.
            Utility.RemovePlugIn(gIO);
            activated = false;
        }

        private void PWMStart(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Button[] btnStart = { btnStart0, btnStart1, btnStart2, btnStart3, btnStart4, btnStart5, btnStart6, btnStart7 };
            short index = short.Parse((((System.Windows.Forms.Button)sender).Tag).ToString());
            CmdDebug cmd = new CmdDebug("SetPWMStart_" + index.ToString());
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Each click flips this channel's requested state between 0 and 1. The flip
                // happens before the command is sent, so the button caption shows the requested
                // state, not the one the module reports.
                pwmEnBit[index] = (byte)(1 - pwmEnBit[index]);
                // For example, if channel 3's entry is 0, a click makes it 1 and the caption reads
                // Stop; a second click makes it 0 and Start.
                if (pwmEnBit[index] == 1)
                {
                    btnStart[index].Text = "Stop";
                }
                else
                {
                    btnStart[index].Text = "Start";
                }
                // All eight entries are packed into one enable mask. A click on one channel
                // therefore also resends the current enable state of the other seven.
                UInt32 pwmEn = Utility.BitToLong(pwmEnBit, 8);
                // The packed mask is sent as a 16-bit value and the call's result is not checked.
                // A failed send leaves the caption showing the request until the next status pass
                // sets it from the module.
                DIOProtocol.SetPWMStart(gIO, ref cmd, (UInt16)pwmEn);
            }
            Var.waitFlag = false;
        }

        //---------------------------------------------------------------------
        private void RunModel()
        {
            // Repeats the same per-channel status handling as RunMonitor until runFlag is cleared,
            // sleeping 5 ms between rounds and pumping messages with DoEvents. Unlike RunMonitor,
            // an ON report here does not set pwmEnBit to 1.
            int step = 0;
            System.Windows.Forms.Button[] btnStart = { btnStart0, btnStart1, btnStart2, btnStart3, btnStart4, btnStart5, btnStart6, btnStart7 };
            System.Windows.Forms.Label[] pwm = { pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7 };
            System.Windows.Forms.Label[] lbDI = { lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7 };
            byte[] pwmSt = new byte[8];
            byte[] diSt = new byte[8];
            short stat = -1;
            CmdDebug cmd;
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            while (runFlag)
            {
                try
                {
                    for (short i = 0; i < 8; i++)
                    {
                        cmd = new CmdDebug("GetCounter_Freq_CF_" + i.ToString());
                        stat = DIOProtocol.GetPWMDIOStatus(gIO, ref cmd, pwmSt, diSt);
                        if (stat == 0)
                        {
                            if (pwmSt[i] == 1)
                            {
                                pwm[i].Text = "ON";
                                pwm[i].BackColor = System.Drawing.Color.Red;
                                pwm[i].ForeColor = System.Drawing.Color.White;
                                btnStart[i].Text = "Stop";
                            }
                            else
                            {
                                pwm[i].Text = "OFF";

                                pwm[i].BackColor = System.Drawing.Color.White;
                                pwm[i].ForeColor = System.Drawing.Color.Black;
                                pwmEnBit[i] = 0;
                                btnStart[i].Text = "Start";
                            }

                            if (diSt[i] == 1)
                            {
                                lbDI[i].Text = "ON";
                                lbDI[i].BackColor = System.Drawing.Color.Red;
                                lbDI[i].ForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                lbDI[i].Text = "OFF";
                                lbDI[i].BackColor = System.Drawing.Color.White;
                                lbDI[i].ForeColor = System.Drawing.Color.Black;
                            }
                        }
                    }
                    // Sleep and DoEvents run only when a round completes without an exception.
                    System.Threading.Thread.Sleep(5);
                    // DoEvents lets clicks, including Exit clearing runFlag, be handled while this
                    // loop holds the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // An exception ends only the current round; the while loop goes on as long as
                    // runFlag is true.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            }
        }

        /// <summary>
        /// One status pass over all eight channels. It updates the ON/OFF labels and button
        /// captions and returns the elapsed ticks.
        /// </summary>
        public uint RunMonitor()
        {
            int step = 0;
            System.Windows.Forms.Button[] btnStart = { btnStart0, btnStart1, btnStart2, btnStart3, btnStart4, btnStart5, btnStart6, btnStart7 };
            System.Windows.Forms.Label[] pwm = { pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7 };
            System.Windows.Forms.Label[] lbDI = { lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7 };
            byte[] pwmSt = new byte[8];
            byte[] diSt = new byte[8];
            short stat = -1;
            CmdDebug cmd;
            startLoopTime = gIO.GetTicks();
            // Lowered for the duration of a pass. timer1_Tick waits for it to be true before it
            // shuts down.
            gIO.updateFinished = false;
            // Once runFlag is cleared by Exit or a grade 2 event, no status is read. Loop time is
            // still recorded and updateFinished is still raised.
            if (runFlag)
            {
                try
                {
                    for (short i = 0; i < 8; i++)
                    {
                        cmd = new CmdDebug("GetCounter_Freq_CF_" + i.ToString());
                        // Each call returns the output and input states of all eight channels, but
                        // this pass applies only channel i from it. One pass therefore makes eight
                        // status requests.
                        stat = DIOProtocol.GetPWMDIOStatus(gIO, ref cmd, pwmSt, diSt);
                        if (stat == 0)
                        {
                            if (pwmSt[i] == 1)
                            {
                                pwm[i].Text = "ON";
                                pwm[i].BackColor = System.Drawing.Color.Red;
                                pwm[i].ForeColor = System.Drawing.Color.White;
                                // With the entry at 1 after an ON report, the next click on this
                                // channel sends 0 and stops it, even if the sync buttons or a
                                // hardware trigger started it.
                                pwmEnBit[i] = 1;
                                btnStart[i].Text = "Stop";
                            }
                            else
                            {
                                pwm[i].Text = "OFF";

                                pwm[i].BackColor = System.Drawing.Color.White;
                                pwm[i].ForeColor = System.Drawing.Color.Black;
                                // Clearing the entry when the module reports the output off keeps
                                // the toggle in PWMStart in step with the hardware. A burst that
                                // ended by itself shows Start again, and the next click sends 1
                                // for that channel.
                                pwmEnBit[i] = 0;
                                btnStart[i].Text = "Start";
                            }

                            if (diSt[i] == 1)
                            {
                                lbDI[i].Text = "ON";
                                lbDI[i].BackColor = System.Drawing.Color.Red;
                                lbDI[i].ForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                lbDI[i].Text = "OFF";
                                lbDI[i].BackColor = System.Drawing.Color.White;
                                lbDI[i].ForeColor = System.Drawing.Color.Black;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the channel loop at that point, so the channels after it
                    // keep their previous display.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
            }
            // oneLoopTime is what tmrRefresh_Tick uses to size its next interval.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;
            // The clock is read a second time, so the returned value can be slightly larger than
            // oneLoopTime.
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// Has no body; the constructor's call to it has no effect.
        /// </summary>
        private void ConfigID()
        {
        }

        //---------------------------------------------------------------------
        // For handling exception event.
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                // The source is shown as the dialog text and msg as its caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }
        //---------------------------------------------------------------------
        // For handling modbus error, communication error.
        public void OnConfigEvent(int grade, string title, string message)
        {
           
            if (activated)
            {

                switch (grade)
                {
                    // Grades 0 and 4 go to the status bar. 1 shows a dialog. 2 closes the form. 3,
                    // 5, 6 and 7 show fixed messages. Any other grade is ignored.
                    case 0:
                    case 4:
                        {
                            // Events with these titles still reach the status bar but are kept out
                            // of the log.
                            if (((title.IndexOf("Analog Input Under Range") )< 0) &
                                (title.IndexOf("Analog Input Exceed Range") < 0) &
                                (title.IndexOf("Host WDT Timeout") < 0))
                            {
                                // IndexOf with a string argument is case-sensitive, so only titles
                                // containing these exact spellings are kept out of the log.
                                evLog.OnMessage(title, message);
                            }
                            statusBar.Text = title + "==>" + message;
                        }
                        break;
                    case 1:

                        // The dialog is modal, so this event is logged only after the user closes
                        // it, whereas grade 2 logs first.
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);

                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        // The fixed communication message is the dialog text and the event's
                        // message becomes its caption; the form closes after the dialog is
                        // dismissed.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);


                        // runFlag is cleared before Close, so a RunMonitor call still pending from
                        // the timer reads nothing.
                        runFlag = false;
                        // Close raises Closing, which removes the plug-in and clears activated, so
                        // later events are ignored.
                        this.Close();
                        break;
                    case 3:

                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        // Grades 5 to 7 each show a fixed Var message with the event title as the
                        // caption, then log the event.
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
                }
            }
        }

        //----------------------------------------------------------------------------
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // runFlag is cleared before Close, so any status pass started afterwards reads
            // nothing.
            runFlag = false;
            this.Close();
        }

        public string ID
        {
            get
            {
                // This and the channel-count properties below read through to gIO.module on every
                // access.
                return gIO.module.ID;
            }
        }

        public short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        public short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }

        public int Firmware
        {
            get
            {
                // Utility.ToFirmware turns the module's firmware value into the integer that Load
                // formats as four hex digits.
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        // For showing assembly version
        private void LoadVer()
        {

            // Each line has the form name.dll Version :x, for this assembly, IOModule and Utility
            // in that order.
            lstAbout.Items.Add(assemName + ".dll" + " Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll" + " Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll" + " Version :" + Utility.assemVer);
        }

        public short CFCh
        {
            get
            {
                return gIO.module.cfCh;
            }
        }

        // For stop updating
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Shutdown handshake: it acts only between passes. It sets quit, stops the loop, saves
            // the Modbus or DCON pool in debug mode, and then sets canShutdown and stops itself.
            waitTicks++;
            if (gIO.updateFinished)
            {
                // quit is set before the pools are saved and before canShutdown is raised.
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    // useProtocol 1 and above selects the Modbus pool. Below 1 selects the DCON
                    // pool.
                    if (gIO.useProtocol >= 1)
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
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                // activated is cleared so the handlers stop writing. canShutdown is raised last
                // and the timer is disabled, so the handshake completes only once.
                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refreshes only the summary display; no module commands are sent.
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Leaves saving the I/O summary to gIO.
            gIO.SaveIOSummary();
        }


        /// <summary>
        /// Runs one status pass per tick unless a command is in progress or gIO.stopUpdate is set.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
                // Polling is skipped while a user command holds Var.waitFlag, so status reads and
                // setting writes do not interleave on the link.
                if ((!Var.waitFlag))
                {
                    // canUpdate is lowered on every tick that finds no command in progress, even
                    // when stopUpdate then skips the pass.
                    Var.canUpdate = false;
                    // With stopUpdate set, neither the pass nor the interval change happens, so
                    // the timer keeps its last interval.
                    if (!gIO.stopUpdate)
                    {
                        RunMonitor();
                        // The poll interval follows the last pass time plus a 100 margin. For
                        // example, a pass of 350 gives an interval of 450, so the next tick does
                        // not arrive while the module is still answering the previous pass.
                        Var.maxLooptime = gIO.oneLoopTime + 100;
                        tmrRefresh.Interval = (int)(Var.maxLooptime);
                    }
                }
        }

    }

}
