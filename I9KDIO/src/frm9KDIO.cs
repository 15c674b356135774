/*
 * Shows and drives one digital I/O module, reading and writing it through the PACNET calls, PACSDK
 * power-on entry points and a port handle opened on Load. The constructor builds the designer
 * layout, then adds one label per input and one checkbox per output. Each timer tick runs ReadVal,
 * which reads outputs and inputs into the labels, checkboxes and the doBit cache, then shows
 * output source and WDT state. Checkbox clicks toggle doBit and write the whole output word. The
 * power-on and safe buttons store the output word from the last poll and re-read it. Closing
 * releases the handle and raises the shutdown flags.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.InteropServices;

using PACNET;

namespace LANNOTRA
{
	/// <summary>
	/// Panel for one digital I/O module in slot slotIndex; a 50 ms timer polls DI/DO, output source
	/// and WDT status, and refreshes the module watchdog while "Refresh WDT" is checked.
	/// </summary>
	public class frm9KDIO : Form
	{
		/// <summary>
		/// uiCtrl is created before any control exists; its GetUIText and LoadUIText calls wait
		/// until Load, when the controls are built.
		/// </summary>
		public frm9KDIO(CIO io)
		{
			gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
			// Copied once, so a later change to io.slotLocate reaches the calls that use
			// gIO.slotLocate but not those that use slotIndex.
			slotIndex=io.slotLocate;
			InitializeComponent();
			// InitializeComponent must run first: InitDI and InitDO place their generated controls
			// relative to lbDIHex and lbDOBit.
			if(gIO.module.diCh > 0)InitDI(gIO.module.diCh);
			if(gIO.module.doCh > 0)InitDO(gIO.module.doCh);
		}

		private System.Windows.Forms.Timer timer1;
		private StatusBar sbar;
		private Button btnConfigWDT;
		private CheckBox ckOverWrite;
		private Label lbDOBit;
		private Button btnResetWDT;
		private CheckBox ckHostOK;
		private TextBox txtWDTTimeout;
		private Label label6;
		private Label lbSafeDeci;
		private Label lbSafeHex;
		private Button btnPowerOnType;
		private ComboBox cboPowerOn;
		private Label lbPowerDeci;
		private Label label8;
		private Label lbPowerHex;
		private CheckBox ckEnWDT;
		private TextBox txtSlot;
		private Label lbSafe;
		private Label lbPowerOn;
		private Label lbDODeci;
		private TabPage tbWDT;
		private Label lbDIDeci;
		private Button btnLpf;
		private Button btnPowerOn;
		private TextBox txtLpf;
		private Label lbDILpf;

		private Label lbReadDI;
		private TabPage tbDI;
		private Label lbDIHex;
		private TabControl tb;
		private TabPage tbDO;
		private Label lbDOHex;
		private Label lbDOStatus;
		private Button btnSafeValue;
		private RadioButton rdoSafe;
		private RadioButton rdoPWR;
		private RadioButton rdoDA;
		private Label label2;
		private bool runFlag = false;
		private bool hasLPF = false;
		/// <summary>
		/// Counts activations from both frm9KDIO_Activated and UI_Activated; gotFocus turns true
		/// once it reaches 3.
		/// </summary>
		private int updateCount = 0;
		public CIO gIO = null;
		/// <summary>
		/// Separate from gIO.updateFinished, which RunMonitor toggles; here it is only set true at
		/// declaration and in Closing.
		/// </summary>
		public bool updateFinished = true;
		private double startLoopTime=0;
		/// <summary>
		/// Set true in Closing, after the port is closed and the timer is disabled.
		/// </summary>
		public bool canShutdown = false;
		/// <summary>
		/// Index equals output channel; each checkbox is named "DO&lt;n&gt;" so DOButtonHandler can
		/// recover n.
		/// </summary>
		private CheckBox[] btnDO;
		private Label[] lbDI;
		/// <summary>
		/// One byte per output channel holding 0 or 1; each poll replaces it with the read-back and
		/// clicks flip single entries.
		/// </summary>
		private byte[]  doBit;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This form's own slot, set in the constructor; the DllImport calls and DI filter calls use
		/// it, while some writes use gIO.slotLocate instead.
		/// </summary>
		private short slotIndex=0;
		/// <summary>
		/// Opened in Load and closed in Closing; every PAC_IO read and write on this form passes
		/// it.
		/// </summary>
		private IntPtr hPort;
		/// <summary>
		/// Both entry points take the slot as int and an enable status whose values 0 to 2 match
		/// the cboPowerOn item order.
		/// </summary>
		[DllImport("PACSDK.dll")]
		public static extern bool pac_SetModulePowerOnEnStatus(int slot, short enStatus);
		[DllImport("PACSDK.dll")]
		public static extern bool pac_GetModulePowerOnEnStatus(int slot , ref short enStatus );
		public bool gotFocus=false;
        private FormUICtrl uiCtrl = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// cboPowerOn items are added in a fixed order and their indices carry meaning: 0 disables
		/// the power-on value, 1 uses it, 2 is retentive; GetPowerONEn and btnPowerOnType_Click
		/// rely on this order.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm9KDIO));
			this.timer1 = new System.Windows.Forms.Timer();
			this.sbar = new System.Windows.Forms.StatusBar();
			this.btnConfigWDT = new System.Windows.Forms.Button();
			this.ckOverWrite = new System.Windows.Forms.CheckBox();
			this.lbDOBit = new System.Windows.Forms.Label();
			this.btnResetWDT = new System.Windows.Forms.Button();
			this.ckHostOK = new System.Windows.Forms.CheckBox();
			this.txtWDTTimeout = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lbSafeDeci = new System.Windows.Forms.Label();
			this.lbSafeHex = new System.Windows.Forms.Label();
			this.btnPowerOnType = new System.Windows.Forms.Button();
			this.cboPowerOn = new System.Windows.Forms.ComboBox();
			this.lbPowerDeci = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lbPowerHex = new System.Windows.Forms.Label();
			this.ckEnWDT = new System.Windows.Forms.CheckBox();
			this.txtSlot = new System.Windows.Forms.TextBox();
			this.lbSafe = new System.Windows.Forms.Label();
			this.lbPowerOn = new System.Windows.Forms.Label();
			this.lbDODeci = new System.Windows.Forms.Label();
			this.tbWDT = new System.Windows.Forms.TabPage();
			this.lbDIDeci = new System.Windows.Forms.Label();
			this.btnLpf = new System.Windows.Forms.Button();
			this.btnPowerOn = new System.Windows.Forms.Button();
			this.txtLpf = new System.Windows.Forms.TextBox();
			this.lbDILpf = new System.Windows.Forms.Label();
			this.lbReadDI = new System.Windows.Forms.Label();
			this.tbDI = new System.Windows.Forms.TabPage();
			this.lbDIHex = new System.Windows.Forms.Label();
			this.tb = new System.Windows.Forms.TabControl();
			this.tbDO = new System.Windows.Forms.TabPage();
			this.lbDOHex = new System.Windows.Forms.Label();
			this.lbDOStatus = new System.Windows.Forms.Label();
			this.btnSafeValue = new System.Windows.Forms.Button();
			this.rdoSafe = new System.Windows.Forms.RadioButton();
			this.rdoPWR = new System.Windows.Forms.RadioButton();
			this.rdoDA = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.tbWDT.SuspendLayout();
			this.tbDI.SuspendLayout();
			this.tb.SuspendLayout();
			this.tbDO.SuspendLayout();
			this.SuspendLayout();
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.sbar.Location = new System.Drawing.Point(0, 428);
			this.sbar.Name = "sbar";
			this.sbar.Size = new System.Drawing.Size(654, 24);
			this.sbar.Text = "statusBar1";
			this.btnConfigWDT.Location = new System.Drawing.Point(339, 70);
			this.btnConfigWDT.Name = "btnConfigWDT";
			this.btnConfigWDT.Size = new System.Drawing.Size(158, 25);
			this.btnConfigWDT.TabIndex = 243;
			this.btnConfigWDT.Text = "Set WDT Configurations";
			this.btnConfigWDT.Click += new System.EventHandler(this.btnConfigWDT_Click);
			this.ckOverWrite.Location = new System.Drawing.Point(18, 76);
			this.ckOverWrite.Name = "ckOverWrite";
			this.ckOverWrite.Size = new System.Drawing.Size(315, 19);
			this.ckOverWrite.TabIndex = 242;
			this.ckOverWrite.Text = "Can OverWrite Output When  WDT Timeout";
			this.lbDOBit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDOBit.Location = new System.Drawing.Point(1, 97);
			this.lbDOBit.Name = "lbDOBit";
			this.lbDOBit.Size = new System.Drawing.Size(113, 23);
			this.lbDOBit.Text = "DO Bit Status";
			this.btnResetWDT.Location = new System.Drawing.Point(149, 158);
			this.btnResetWDT.Name = "btnResetWDT";
			this.btnResetWDT.Size = new System.Drawing.Size(158, 25);
			this.btnResetWDT.TabIndex = 247;
			this.btnResetWDT.Text = "Reset WDT Status";
			this.btnResetWDT.Click += new System.EventHandler(this.btnResetWDT_Click);
			this.ckHostOK.Checked = true;
			this.ckHostOK.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckHostOK.Location = new System.Drawing.Point(18, 161);
			this.ckHostOK.Name = "ckHostOK";
			this.ckHostOK.Size = new System.Drawing.Size(114, 19);
			this.ckHostOK.TabIndex = 245;
			this.ckHostOK.Text = "Refresh WDT";
			this.txtWDTTimeout.Location = new System.Drawing.Point(335, 18);
			this.txtWDTTimeout.Name = "txtWDTTimeout";
			this.txtWDTTimeout.Size = new System.Drawing.Size(89, 23);
			this.txtWDTTimeout.TabIndex = 241;
			this.txtWDTTimeout.Text = "8";
			this.label6.Location = new System.Drawing.Point(149, 23);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(192, 18);
			this.label6.Text = "WDT Timeout  0 ~ 16.7 sec";
			this.lbSafeDeci.BackColor = System.Drawing.Color.DimGray;
			this.lbSafeDeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbSafeDeci.ForeColor = System.Drawing.Color.White;
			this.lbSafeDeci.Location = new System.Drawing.Point(295, 37);
			this.lbSafeDeci.Name = "lbSafeDeci";
			this.lbSafeDeci.Size = new System.Drawing.Size(126, 21);
			this.lbSafeDeci.Text = "0";
			this.lbSafeDeci.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbSafeHex.BackColor = System.Drawing.Color.DimGray;
			this.lbSafeHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbSafeHex.ForeColor = System.Drawing.Color.White;
			this.lbSafeHex.Location = new System.Drawing.Point(147, 37);
			this.lbSafeHex.Name = "lbSafeHex";
			this.lbSafeHex.Size = new System.Drawing.Size(129, 21);
			this.lbSafeHex.Text = "0x0";
			this.lbSafeHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnPowerOnType.Location = new System.Drawing.Point(562, 4);
			this.btnPowerOnType.Name = "btnPowerOnType";
			this.btnPowerOnType.Size = new System.Drawing.Size(67, 26);
			this.btnPowerOnType.TabIndex = 289;
			this.btnPowerOnType.Text = "Set";
			this.btnPowerOnType.Click += new System.EventHandler(this.btnPowerOnType_Click);
			this.cboPowerOn.Items.Add("Disable Power ON Value");
			this.cboPowerOn.Items.Add("Power ON as Power ON Value");
			this.cboPowerOn.Items.Add("Retentive ( Last Output )");
			this.cboPowerOn.Location = new System.Drawing.Point(312, 5);
			this.cboPowerOn.Name = "cboPowerOn";
			this.cboPowerOn.Size = new System.Drawing.Size(244, 23);
			this.cboPowerOn.TabIndex = 288;
			this.lbPowerDeci.BackColor = System.Drawing.Color.DimGray;
			this.lbPowerDeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbPowerDeci.ForeColor = System.Drawing.Color.White;
			this.lbPowerDeci.Location = new System.Drawing.Point(295, 10);
			this.lbPowerDeci.Name = "lbPowerDeci";
			this.lbPowerDeci.Size = new System.Drawing.Size(126, 21);
			this.lbPowerDeci.Text = "0";
			this.lbPowerDeci.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.label8.Location = new System.Drawing.Point(7, 5);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(45, 18);
			this.label8.Text = "Slot";
			this.lbPowerHex.BackColor = System.Drawing.Color.DimGray;
			this.lbPowerHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbPowerHex.ForeColor = System.Drawing.Color.White;
			this.lbPowerHex.Location = new System.Drawing.Point(147, 10);
			this.lbPowerHex.Name = "lbPowerHex";
			this.lbPowerHex.Size = new System.Drawing.Size(129, 21);
			this.lbPowerHex.Text = "0x0";
			this.lbPowerHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ckEnWDT.Location = new System.Drawing.Point(18, 22);
			this.ckEnWDT.Name = "ckEnWDT";
			this.ckEnWDT.Size = new System.Drawing.Size(114, 19);
			this.ckEnWDT.TabIndex = 240;
			this.ckEnWDT.Text = "Enable WDT";
			this.txtSlot.Location = new System.Drawing.Point(58, 4);
			this.txtSlot.Name = "txtSlot";
			this.txtSlot.Size = new System.Drawing.Size(74, 23);
			this.txtSlot.TabIndex = 290;
			this.lbSafe.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSafe.Location = new System.Drawing.Point(3, 39);
			this.lbSafe.Name = "lbSafe";
			this.lbSafe.Size = new System.Drawing.Size(113, 20);
			this.lbSafe.Text = "Safe Value";
			this.lbPowerOn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbPowerOn.Location = new System.Drawing.Point(3, 12);
			this.lbPowerOn.Name = "lbPowerOn";
			this.lbPowerOn.Size = new System.Drawing.Size(127, 18);
			this.lbPowerOn.Text = "Power On Value";
			this.lbDODeci.BackColor = System.Drawing.Color.DimGray;
			this.lbDODeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbDODeci.ForeColor = System.Drawing.Color.White;
			this.lbDODeci.Location = new System.Drawing.Point(295, 72);
			this.lbDODeci.Name = "lbDODeci";
			this.lbDODeci.Size = new System.Drawing.Size(126, 21);
			this.lbDODeci.Text = "0";
			this.lbDODeci.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tbWDT.Controls.Add(this.btnResetWDT);
			this.tbWDT.Controls.Add(this.ckHostOK);
			this.tbWDT.Controls.Add(this.btnConfigWDT);
			this.tbWDT.Controls.Add(this.ckOverWrite);
			this.tbWDT.Controls.Add(this.txtWDTTimeout);
			this.tbWDT.Controls.Add(this.label6);
			this.tbWDT.Controls.Add(this.ckEnWDT);
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(638, 357);
			this.tbWDT.Text = "Watchdog Dog Timeout Setting";
			this.lbDIDeci.BackColor = System.Drawing.Color.DimGray;
			this.lbDIDeci.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbDIDeci.ForeColor = System.Drawing.Color.White;
			this.lbDIDeci.Location = new System.Drawing.Point(250, 45);
			this.lbDIDeci.Name = "lbDIDeci";
			this.lbDIDeci.Size = new System.Drawing.Size(111, 20);
			this.lbDIDeci.Text = "0";
			this.lbDIDeci.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnLpf.Location = new System.Drawing.Point(250, 14);
			this.btnLpf.Name = "btnLpf";
			this.btnLpf.Size = new System.Drawing.Size(63, 21);
			this.btnLpf.TabIndex = 12;
			this.btnLpf.Text = "Set";
			this.btnLpf.Click += new System.EventHandler(this.btnLpf_Click);
			this.btnPowerOn.Location = new System.Drawing.Point(15, 270);
			this.btnPowerOn.Name = "btnPowerOn";
			this.btnPowerOn.Size = new System.Drawing.Size(195, 25);
			this.btnPowerOn.TabIndex = 357;
			this.btnPowerOn.Tag = "0";
			this.btnPowerOn.Text = "Set DO As Power On Value";
			this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
			this.txtLpf.Location = new System.Drawing.Point(119, 13);
			this.txtLpf.Name = "txtLpf";
			this.txtLpf.Size = new System.Drawing.Size(111, 23);
			this.txtLpf.TabIndex = 11;
			this.lbDILpf.Location = new System.Drawing.Point(3, 16);
			this.lbDILpf.Name = "lbDILpf";
			this.lbDILpf.Size = new System.Drawing.Size(110, 20);
			this.lbDILpf.Text = "Low Pass Filter";
			this.lbReadDI.Location = new System.Drawing.Point(3, 45);
			this.lbReadDI.Name = "lbReadDI";
			this.lbReadDI.Size = new System.Drawing.Size(90, 20);
			this.lbReadDI.Text = "DI Value";
			this.tbDI.Controls.Add(this.lbDIDeci);
			this.tbDI.Controls.Add(this.btnLpf);
			this.tbDI.Controls.Add(this.txtLpf);
			this.tbDI.Controls.Add(this.lbDILpf);
			this.tbDI.Controls.Add(this.lbReadDI);
			this.tbDI.Controls.Add(this.lbDIHex);
			this.tbDI.Location = new System.Drawing.Point(4, 25);
			this.tbDI.Name = "tbDI";
			this.tbDI.Size = new System.Drawing.Size(638, 357);
			this.tbDI.Text = "DI";
			this.lbDIHex.BackColor = System.Drawing.Color.DimGray;
			this.lbDIHex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbDIHex.ForeColor = System.Drawing.Color.White;
			this.lbDIHex.Location = new System.Drawing.Point(119, 45);
			this.lbDIHex.Name = "lbDIHex";
			this.lbDIHex.Size = new System.Drawing.Size(111, 20);
			this.lbDIHex.Text = "0";
			this.lbDIHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tb.Controls.Add(this.tbDI);
			this.tb.Controls.Add(this.tbDO);
			this.tb.Controls.Add(this.tbWDT);
			this.tb.Location = new System.Drawing.Point(3, 38);
			this.tb.Name = "tb";
			this.tb.SelectedIndex = 0;
			this.tb.Size = new System.Drawing.Size(646, 386);
			this.tb.TabIndex = 292;
			this.tbDO.Controls.Add(this.lbDOBit);
			this.tbDO.Controls.Add(this.lbSafeDeci);
			this.tbDO.Controls.Add(this.lbPowerDeci);
			this.tbDO.Controls.Add(this.lbSafeHex);
			this.tbDO.Controls.Add(this.lbPowerHex);
			this.tbDO.Controls.Add(this.lbSafe);
			this.tbDO.Controls.Add(this.lbPowerOn);
			this.tbDO.Controls.Add(this.lbDODeci);
			this.tbDO.Controls.Add(this.lbDOHex);
			this.tbDO.Controls.Add(this.lbDOStatus);
			this.tbDO.Controls.Add(this.btnSafeValue);
			this.tbDO.Controls.Add(this.btnPowerOn);
			this.tbDO.Controls.Add(this.rdoSafe);
			this.tbDO.Controls.Add(this.rdoPWR);
			this.tbDO.Controls.Add(this.rdoDA);
			this.tbDO.Location = new System.Drawing.Point(4, 25);
			this.tbDO.Name = "tbDO";
			this.tbDO.Size = new System.Drawing.Size(638, 357);
			this.tbDO.Text = "DO ";
			this.lbDOHex.BackColor = System.Drawing.Color.DimGray;
			this.lbDOHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbDOHex.ForeColor = System.Drawing.Color.White;
			this.lbDOHex.Location = new System.Drawing.Point(147, 72);
			this.lbDOHex.Name = "lbDOHex";
			this.lbDOHex.Size = new System.Drawing.Size(129, 21);
			this.lbDOHex.Text = "0x0";
			this.lbDOHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbDOStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDOStatus.Location = new System.Drawing.Point(3, 72);
			this.lbDOStatus.Name = "lbDOStatus";
			this.lbDOStatus.Size = new System.Drawing.Size(113, 23);
			this.lbDOStatus.Text = "DO Value";
			this.btnSafeValue.Location = new System.Drawing.Point(15, 308);
			this.btnSafeValue.Name = "btnSafeValue";
			this.btnSafeValue.Size = new System.Drawing.Size(195, 25);
			this.btnSafeValue.TabIndex = 358;
			this.btnSafeValue.Tag = "1";
			this.btnSafeValue.Text = "Set DO As Safe Value";
			this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
			this.rdoSafe.Location = new System.Drawing.Point(477, 334);
			this.rdoSafe.Name = "rdoSafe";
			this.rdoSafe.Size = new System.Drawing.Size(168, 20);
			this.rdoSafe.TabIndex = 356;
			this.rdoSafe.TabStop = false;
			this.rdoSafe.Text = "Read Safe Value";
			this.rdoSafe.Visible = false;
			this.rdoPWR.Location = new System.Drawing.Point(477, 308);
			this.rdoPWR.Name = "rdoPWR";
			this.rdoPWR.Size = new System.Drawing.Size(168, 20);
			this.rdoPWR.TabIndex = 355;
			this.rdoPWR.TabStop = false;
			this.rdoPWR.Text = "Read Power On Value";
			this.rdoPWR.Visible = false;
			this.rdoDA.Checked = true;
			this.rdoDA.Location = new System.Drawing.Point(477, 282);
			this.rdoDA.Name = "rdoDA";
			this.rdoDA.Size = new System.Drawing.Size(145, 20);
			this.rdoDA.TabIndex = 354;
			this.rdoDA.Text = "DO Read Back ";
			this.rdoDA.Visible = false;
			this.label2.Location = new System.Drawing.Point(171, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(126, 19);
			this.label2.Text = "Power On Setting";
			this.label2.Visible = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(654, 452);
			this.Controls.Add(this.sbar);
			this.Controls.Add(this.btnPowerOnType);
			this.Controls.Add(this.cboPowerOn);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtSlot);
			this.Controls.Add(this.tb);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm9KDIO";
			this.Text = "frm9KDIO";
			this.Load += new System.EventHandler(this.frm9KDIO_Load);
			this.Activated += new System.EventHandler(this.frm9KDIO_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm9KDIO_Closing);
			this.tbWDT.ResumeLayout(false);
			this.tbDI.ResumeLayout(false);
			this.tb.ResumeLayout(false);
			this.tbDO.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Labels are 40 px wide with 15 px gaps and rows 25 px apart, starting 10 px below
		/// lbDIHex.
		/// </summary>
		private void InitDI(int diCh)
		{
			Int16 lpf=0;
			try
			{
				int	iniLeft=40,stepLeft=15,stepTop=18,lTop=25,offset=50;
				lbDI = new Label[diCh];
				if(diCh==0)
				{
					lbReadDI.Visible = false;
					lbDIHex.Visible = false;
					lbDILpf.Visible = false;
					txtLpf.Visible = false;
					btnLpf.Visible = false;
				}
				else
				{
					if(Platform.Has_DI_LPF(slotIndex)>0)
					{
						hasLPF = true;
						txtLpf.Visible = true;
						btnLpf.Visible = true;
						lbDILpf.Visible = true;
						// lpf is cleared after the switch read so the text box shows only the
						// filter value read next.
						Platform.Read_DI_LPF_Switch( slotIndex,ref lpf);
						lpf = 0;
						Platform.Read_DI_LPF( slotIndex,ref lpf);
						txtLpf.Text = lpf.ToString();
					}
					else
					{
						lbDILpf.Visible = false;
						txtLpf.Visible = false;
						btnLpf.Visible = false;
					}
					for(int i=0;i<diCh;i++)
					{
						lbDI[i] = new Label();
						lbDI[i].Width = iniLeft;
						lbDI[i].Height = stepTop;
						lbDI[i].Name = "DI" + i.ToString();
						lbDI[i].Text = "CH:" + i.ToString();
						lbDI[i].ForeColor = Color.White;
						lbDI[i].BackColor = Color.DarkGreen;
						tbDI.Controls.Add(lbDI[i]);
						// Eight labels per row; channel 9 lands in column 1 of row 1, i.e. x = 20
						// + 1*(40+15) = 75, one lTop (25 px) below row 0.
						lbDI[i].Location = new Point(20 + (i % 8) * (lbDI[i].Width + stepLeft) , lbDIHex.Top+lbDIHex.Height+10+(i/8)*lTop);	 // Set the position of DI label
					}            
				}
			}
			catch(Exception ex)
			{
				// Errors are reported and swallowed, so the form still opens with whatever labels
				// were made.
				EventCenter.Raise(ex.Message,"InitDI failed ");
                
			}
		}
		/// <summary>
		/// Checkboxes are 45 px wide with 15 px gaps and 28 px rows; channel 10 lands in column 2,
		/// row 1, at x = 20 + 2*60 = 140 and y = 97 + 23 + 10 + 28 = 158.
		/// </summary>
		private void InitDO(int doCh)
		{
			try
			{
				int	iniLeft=45,stepLeft=15,stepTop=22,lTop=28;
				doBit = new byte[doCh];
				btnDO = new CheckBox[doCh];
				if(doCh==0)
				{
					lbDOHex.Visible = false;
				}
				else
				{
					for(int i=0 ; i<doCh ; i++)
					{
						btnDO[i] = new CheckBox();
						btnDO[i].Width = iniLeft;
						btnDO[i].Height = stepTop;
						btnDO[i].Name = "DO" + i.ToString();
						btnDO[i].Text = i.ToString();
						btnDO[i].ForeColor = System.Drawing.Color.Black;
						btnDO[i].Location = new Point(20+(i%8)*(btnDO[i].Width + stepLeft) , lbDOBit.Top+lbDOBit.Height+ 10+ (i/8)*lTop);
						btnDO[i].Click += new EventHandler(this.DOButtonHandler);
						tbDO.Controls.Add(btnDO[i]);
					}
					// Buttons are moved below the last output row so they follow the channel
					// count; this needs doCh > 0, which the else branch ensures.
					btnPowerOn.Top = btnDO[gIO.module.doCh-1].Top+btnDO[gIO.module.doCh-1].Height + 40;
					btnSafeValue.Top = btnPowerOn.Top+ btnPowerOn.Height + 20;
				}
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"InitDO failed ");
			}
		}

		private void DOButtonHandler(object sender, EventArgs e)
		{
			Int16 heads=0,bodys=0,tails=0;
			// The channel index is parsed from the control name "DO<n>" set in InitDO; renaming
			// those controls breaks this.
			bodys = System.Convert.ToInt16(((CheckBox)sender).Name.Substring(2));
			// Flips only the clicked bit in the cached image and writes the whole output word, so
			// the other channels keep the values last read back.
			doBit[bodys] = (byte)(1 - doBit[bodys]);

			// Example: doBit {1,0,1,0,0,0,0,0} with 8 channels gives a word of 5, assuming bit i
			// maps to channel i.
			uint val = Var.BitToLong(doBit, gIO.module.doCh);
			// The write uses slotIndex; the next poll reads the outputs back and replaces doBit.
			PAC_IO.WriteDO(hPort,slotIndex,gIO.module.doCh, val);
		}
		/// <summary>
		/// Runs once after construction: sets title and slot box, opens the port, trims tabs, loads
		/// power-on and safe values, starts polling, then applies UI text.
		/// </summary>
		private void frm9KDIO_Load(object sender, System.EventArgs e)
		{
			txtSlot.Text = slotIndex.ToString();
			this.Text = gIO.module.ID;
			hPort=UART.Open("");
			if(gIO.module.doCh == 0)
			{
				// With no outputs both DO and WDT pages go; after the first RemoveAt the WDT page
				// shifts to index 1, hence the repeated index.
				tb.TabPages.RemoveAt(1);
				tb.TabPages.RemoveAt(1);
				cboPowerOn.Visible= false;
				btnPowerOnType.Visible = false;
			}
			else
			{
				if(gIO.module.diCh == 0)
				{
					// With outputs but no inputs, only the DI page goes and the DO page becomes
					// first.
					tb.TabPages.RemoveAt(0);
				}
				GetPowerONEn();
				LoadPO();
				LoadSafe();
			}
			// Polling starts after hPort is opened above; every PAC_IO call in the tick uses that
			// handle.
			timer1.Enabled = true;
			timer1.Interval = 50;
			RunMonitor();
            uiCtrl.GetUIText();
            // LangSaved on the shared CIO makes SaveUILanguage run only on the first load for that
            // module; LoadUIText then applies the text either way.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
            }
            uiCtrl.LoadUIText();
		}
		/// <summary>
		/// Called on every tick when outputs exist, so the window title set to the module ID in
		/// Load is replaced by the output-source text from the first poll on.
		/// </summary>
		private void GetLastOutputStatus()
		{
			Int16 sts = 0;
			sts = PAC_IO.GetModuleLastOutputSource(hPort, slotIndex); 
			switch(sts)
			{
				case 0:
					this.Text = "Power Up as Power On Disable ";
					break;
				case 1:
					this.Text = "Power Up as Power On Value ";
					break;
				case 2:
					this.Text = "Power Up as Safe Value  ";
					break;
				case 3:
					this.Text = "Power Up as Noraml DO";
					break;
				case 4:
					this.Text = "Power Up as Retentive Output";
					break;
				default:
					this.Text = "UnKnown Output Status " + sts.ToString("X");
					break;
			}
			if(PAC_IO.GetModuleWDTStatus(hPort, slotIndex)==false)
				sbar.Text = "";
			else
				sbar.Text = "WDT Timeout";
		}
		/// <summary>
		/// Arrays are sized by channel count, so a module with no inputs or outputs gets empty
		/// arrays and skips that block.
		/// </summary>
		private void ReadDIO()
		{
			UInt32 doVal = 0, diVal = 0;
			byte[] doBytes = new byte[gIO.module.doCh];
			byte[] diBytes = new byte[gIO.module.diCh];
			if (gIO.module.doCh > 0)
			{
				PAC_IO.ReadDO(hPort, slotIndex, gIO.module.doCh, ref doVal);
				Document.TLog("9KIO",string.Format("doVal {0:X}\r",doVal));
				doBytes = Utility.ToBitArray(doVal, gIO.module.doCh);
				// Replaces the toggle cache with the hardware read-back, so a click after a
				// refresh toggles against actual outputs rather than stale UI state.
				doBit = doBytes;
				// Hex width grows with channel count: 8 channels print two digits, 16 print four,
				// anything larger eight.
				if(gIO.module.doCh <= 8)
					lbDOHex.Text = string.Format("{0:X2}h",doVal);
				else if(gIO.module.doCh > 8 &&	gIO.module.doCh <= 16)
					lbDOHex.Text = string.Format("{0:X4}h",doVal );
				else
					lbDOHex.Text = string.Format("{0:X8}h",doVal );
				lbDODeci.Text = string.Format("{0}",doVal );
				for (int i=0 ;i<gIO.module.doCh; i++) 
				{
					if(doBytes[i] == 1)
						btnDO[i].Checked = true;
					else
						btnDO[i].Checked = false;
				}
				// In retentive mode the stored power-on value follows the outputs, so it is
				// re-read on every poll.
				if(cboPowerOn.SelectedIndex==2)
					LoadPO();
			}

			// An active input turns its label light green with black text, an inactive one black
			// with white text, replacing the dark green set in InitDI.
			if (gIO.module.diCh > 0)
			{
				PAC_IO.ReadDI(hPort, slotIndex, gIO.module.diCh, ref diVal);
				diBytes = Utility.ToBitArray(diVal, gIO.module.diCh);
				if(gIO.module.diCh <= 8)
					lbDIHex.Text = string.Format("{0:X2}h",diVal);
				else if(gIO.module.diCh > 8 &&	gIO.module.diCh <= 16)
					lbDIHex.Text = string.Format("{0:X4}h",diVal );
				else
					lbDIHex.Text = string.Format("{0:X8}h",diVal );
				// Decimal DI is zero-padded to ten digits, enough for any 32-bit value.
				lbDIDeci.Text =string.Format("{0:D10}",diVal);
				for (int i=0 ;i<gIO.module.diCh; i++) 
				{
					if(diBytes[i] == 1)
					{
						lbDI[i].ForeColor = Color.Black;
						lbDI[i].BackColor = Color.FromArgb(128, 255, 128);
					}
					else
					{
						lbDI[i].ForeColor = Color.White;
						lbDI[i].BackColor = Color.Black;
					}
				}            
			}
		}
		/// <summary>
		/// Reads via gIO.slotLocate and always prints eight hex digits, unlike the DO label, whose
		/// width follows the channel count.
		/// </summary>
		private void LoadPO()
		{
			uint val=0,hVal=0;
			PACNET.PAC_IO.ReadModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh, ref val);
			lbPowerDeci.Text = val.ToString();
			lbPowerHex.Text = val.ToString("X8") + "h";
		}
		private void LoadSafe()
		{
			uint val=0,hVal=0;
			PACNET.PAC_IO.ReadModuleSafeValueDO(hPort, gIO.slotLocate, gIO.module.doCh, ref val);
			lbSafeDeci.Text = val.ToString();
			lbSafeHex.Text =val.ToString("X8") + "h" ;
		}
		/// <summary>
		/// If the native read reports failure, the combo selection and btnPowerOn state stay as
		/// they were.
		/// </summary>
		private void GetPowerONEn()
		{
			bool status=false;
			short val = 0 ;
			status = pac_GetModulePowerOnEnStatus( slotIndex , ref val );
			if(status)
			{
				// Values above 2 have no combo entry; they are rewritten as 0 on the module so
				// SelectedIndex stays in range.
				if(val > 2)
				{
					val = 0;
					pac_SetModulePowerOnEnStatus( slotIndex , val );                    
				}
				cboPowerOn.SelectedIndex = val;
				// Retentive mode keeps the last output, so an explicit power-on value cannot be
				// set.
				if(val==2)
					btnPowerOn.Enabled = false;
				else
					btnPowerOn.Enabled = true;
			}
			else
			{
			}
		}
		public CIO GetIO()
		{
			return gIO;
		}

		#region IPAC9121Event Members

		/// <summary>
		/// These handlers accept the events and do nothing.
		/// </summary>
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			
		}

		public void OnConfigEvent(int grade, string title, string message)
		{
			
		}

		public void OnUpdateMessage(string msg)
		{
		}

		#endregion
		#region IIOPanelEvent Members
		/// <summary>
		/// Only times a fixed 5 ms sleep and toggles updateFinished; it performs no I/O.
		/// </summary>
		public uint RunMonitor()
		{
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			System.Threading.Thread.Sleep(5);
			gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
			gIO.updateFinished = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}
		/// <summary>
		/// Inputs and outputs are read first; output-source, WDT status and refresh only run for
		/// modules with outputs.
		/// </summary>
		private void ReadVal()
		{
			ReadDIO();
			if(gIO.module.doCh > 0)
			{
				GetLastOutputStatus();
				if(ckHostOK.Checked == true)
				{
					// Refreshing on each 50 ms tick keeps the watchdog from expiring while the
					// panel is open; unchecking lets it time out.
					PAC_IO.RefreshModuleWDT(hPort,slotIndex);
				}
			}
		}
		/// <summary>
		/// Same steps as frm9KDIO_Activated, exposed publicly so other code can bring the panel
		/// forward and count the activation.
		/// </summary>
		public void UI_Activated()
		{
			if(this.WindowState == FormWindowState.Minimized)
			{
				this.Show();
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}				
			this.Activate();
			this.Focus();
			updateCount++;
			// gotFocus is set only from the third activation on.
			if(updateCount >= 3)gotFocus = true;
				
		}

		#endregion
		/// <summary>
		/// gIO.quit is raised on the shared module object so code holding that CIO can see the
		/// panel has closed.
		/// </summary>
		private void frm9KDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The port is closed before the timer stops, so a tick already queued may still call
			// PAC_IO with the closed handle.
			UART.Close(hPort);
			timer1.Enabled = false;
			gIO.quit =true;
			updateFinished = true;
			canShutdown = true;
		}

		#region Utility

		private void frm9KDIO_Activated(object sender, System.EventArgs e)
		{
			if(this.WindowState == FormWindowState.Minimized)
			{
				this.Show();
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}				
			this.Activate();
			this.Focus();
			updateCount++;
			if(updateCount >= 3)gotFocus = true;
		}
		#endregion

		/// <summary>
		/// Every poll runs on the UI thread, since a Forms timer raises Tick there.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			ReadVal();
			// Pumps messages inside the tick so clicks stay responsive between polls.
			Application.DoEvents();
		}

		private void btnPowerOnType_Click(object sender, EventArgs e)
		{
			// Index 0 disables the power-on value, so no value is written; both other modes store
			// the current output word first.
			if(cboPowerOn.SelectedIndex>0)
			{
				// The value comes from the decimal label text, i.e. the output word from the last
				// poll, not from the checkboxes.
				PACNET.PAC_IO.WriteModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh ,  Convert.ToUInt32(lbDODeci.Text));
				LoadPO();
			}
			// The enable status is written for every selection, then GetPowerONEn reads it back to
			// resync the combo and btnPowerOn.
			pac_SetModulePowerOnEnStatus( slotIndex ,(short) cboPowerOn.SelectedIndex);   
			GetPowerONEn();
		}

		private void btnLpf_Click(object sender, EventArgs e)
		{
			Int16 lpf=0;
			// Non-numeric or out-of-range text is reported and nothing is set.
			try
			{
				lpf = System.Convert.ToInt16(txtLpf.Text);
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"LPF failed ");
				return;
			}
			// The Int16 is cast to ushort, so a typed -1 reaches the module as 65535.
			Platform.Set_DI_LPF( slotIndex, (ushort)lpf);
			// Cleared before the read-back so the box shows what the module reports, not what was
			// typed.
			lpf = 0;
			Platform.Read_DI_LPF( slotIndex,ref lpf);
			txtLpf.Text = lpf.ToString();
		}

		private void btnConfigWDT_Click(object sender, EventArgs e)
		{
			int val = 0;
			int bVal = 0;
			Int16 wdtEn = 0;
			if(ckEnWDT.Checked == true)
				wdtEn = 1;
			else
				wdtEn = 0;
			if(ckOverWrite.Checked == true)
				val = 1;
			else
				val = 0;
			// The timeout text is parsed as a whole number and passed unchanged; other text is
			// reported and nothing is sent.
			try
			{
				// Values outside the Int16 range, such as 40000, throw OverflowException and land
				// in the catch below.
				bVal = Int16.Parse(txtWDTTimeout.Text);
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"WDT timeout failed ");
				return;
			}
			PAC_IO.SetModuleWDTConfig(hPort, gIO.slotLocate, wdtEn, bVal, val);
		}

		private void btnResetWDT_Click(object sender, EventArgs e)
		{
			// Uses gIO.slotLocate; the displayed status bar text changes only when the next poll
			// reads WDT status.
			PAC_IO.ResetModuleWDT(hPort, gIO.slotLocate);
		}

		private void btnPowerOn_Click(object sender, EventArgs e)
		{
			// Before the first poll lbDODeci still holds its designer text "0", so 0 is stored.
			PAC_IO.WriteModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh ,  Convert.ToUInt32(lbDODeci.Text));
			LoadPO();
		}

		private void btnSafeValue_Click(object sender, EventArgs e)
		{
			// LoadSafe then reads the stored value back so both safe labels show what the module
			// holds.
			PAC_IO.WriteModuleSafeValueDO(hPort, gIO.slotLocate, gIO.module.doCh ,  Convert.ToUInt32(lbDODeci.Text));
			LoadSafe();
		}
	}
}
