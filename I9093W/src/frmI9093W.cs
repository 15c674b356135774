/*
 * Shows and sets three encoder channels on a card through the static pac8093W driver wrapper,
 * using the slot and module ID held by the shared CIO object. The constructor builds the controls,
 * then Initfrm93W opens the driver for gIO.slotLocate. When that succeeds, it reads the latch,
 * compare-trigger and per-channel settings back into the controls. Load starts a 50 ms timer whose
 * ticks call ReadVal, which polls counts, index data, latched values and the next trigger position
 * for all three channels. Each Set button writes settings to the card and then reads them back, so
 * the controls show what the card reports. Every driver call passes slotIndex, which stays -1
 * unless Init succeeds.
 */
namespace LANNOTRA
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using LANNOTRA;
	/// <summary>
	/// Summary description for frmI9093W.
	/// </summary>
	public class frmI9093W : System.Windows.Forms.Form
	{
		/// <summary>
		/// Controls created in InitializeComponent. The handlers group the members numbered 0, 1
		/// and 2 into local arrays, so a channel number indexes the matching control directly.
		/// </summary>
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtZ1;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TextBox txtCH02;
		private System.Windows.Forms.TextBox txtCH01;
		private System.Windows.Forms.TextBox txtCH00;
		private System.Windows.Forms.TextBox txtZ2;
		private System.Windows.Forms.TextBox txtZ0;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.TextBox z_Pos2;
		private System.Windows.Forms.TextBox z_Pos1;
		private System.Windows.Forms.TextBox z_Pos0;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btnClrZ;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button Config2;
		private System.Windows.Forms.Button Config1;
		private System.Windows.Forms.ComboBox cboFilter2;
		private System.Windows.Forms.ComboBox cboFilter1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox ckXOR0;
		private System.Windows.Forms.ComboBox cboFilter0;
		private System.Windows.Forms.CheckBox ckXOR1;
		private System.Windows.Forms.CheckBox ckXOR2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtPreset0;
		private System.Windows.Forms.Button Config0;
		private System.Windows.Forms.TextBox txtPreset1;
		private System.Windows.Forms.TextBox txtPreset2;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ComboBox cboEdge;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox cboExLatchMode2;
		private System.Windows.Forms.ComboBox cboExLatchMode0;
		private System.Windows.Forms.ComboBox cboExLatchMode1;
		private System.Windows.Forms.TextBox txtLatched2;
		private System.Windows.Forms.TextBox txtLatched0;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtLatched1;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.CheckBox ckEnCompare0;
		private System.Windows.Forms.CheckBox ckEnCompare1;
		private System.Windows.Forms.CheckBox ckEnCompare2;
		private System.Windows.Forms.Button btnSetCompareTrigger;
		private System.Windows.Forms.TextBox txtDistance0;
		private System.Windows.Forms.TextBox txtDistance1;
		private System.Windows.Forms.TextBox txtDistance2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtFirstPos0;
		private System.Windows.Forms.TextBox txtFirstPos1;
		private System.Windows.Forms.TextBox txtFirstPos2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btnResetNextPos;
		private System.Windows.Forms.TextBox txtNextPos0;
		private System.Windows.Forms.TextBox txtNextPos1;
		private System.Windows.Forms.TextBox txtNextPos2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboMode2;
		private System.Windows.Forms.ComboBox cboMode1;
		private System.Windows.Forms.ComboBox cboMode0;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label lbMode0;
		private System.Windows.Forms.Label lbMode1;
		private System.Windows.Forms.Label lbMode2;
		private System.Windows.Forms.Button btnExternalLatch;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Shared IO object. It supplies the slot, the module ID and the language data, and this
		/// form sets its quit, updateFinished and oneLoopTime values.
		/// </summary>
		public CIO gIO;
		/// <summary>
		/// Set true by the closing handler; RunMonitor toggles gIO.updateFinished, which is a
		/// different field.
		/// </summary>
		public bool updateFinished = true;
		/// <summary>
		/// Tick count taken at the start of RunMonitor's measurement.
		/// </summary>
		private double startLoopTime = 0;
		/// <summary>
		/// Set true only in the closing handler.
		/// </summary>
		public bool canShutdown = false;
		/// <summary>
		/// Becomes true on the third call to UI_Activated and is never cleared here.
		/// </summary>
		public bool gotFocus = false;

		/// <summary>
		/// Built in the constructor before the controls exist; Load calls GetUIText and then
		/// LoadUIText on it.
		/// </summary>
		private FormUICtrl uiCtrl;
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Counts UI_Activated calls for the gotFocus threshold; never reset.
		/// </summary>
		private int updateCount = 0;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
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
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.txtZ1 = new System.Windows.Forms.TextBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.txtCH02 = new System.Windows.Forms.TextBox();
			this.txtCH01 = new System.Windows.Forms.TextBox();
			this.txtCH00 = new System.Windows.Forms.TextBox();
			this.txtZ2 = new System.Windows.Forms.TextBox();
			this.txtZ0 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.z_Pos2 = new System.Windows.Forms.TextBox();
			this.z_Pos1 = new System.Windows.Forms.TextBox();
			this.z_Pos0 = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.btnClrZ = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label20 = new System.Windows.Forms.Label();
			this.cboMode2 = new System.Windows.Forms.ComboBox();
			this.cboMode1 = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.cboMode0 = new System.Windows.Forms.ComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.Config2 = new System.Windows.Forms.Button();
			this.Config1 = new System.Windows.Forms.Button();
			this.cboFilter2 = new System.Windows.Forms.ComboBox();
			this.cboFilter1 = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.ckXOR0 = new System.Windows.Forms.CheckBox();
			this.cboFilter0 = new System.Windows.Forms.ComboBox();
			this.ckXOR1 = new System.Windows.Forms.CheckBox();
			this.ckXOR2 = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtPreset0 = new System.Windows.Forms.TextBox();
			this.Config0 = new System.Windows.Forms.Button();
			this.txtPreset1 = new System.Windows.Forms.TextBox();
			this.txtPreset2 = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.btnExternalLatch = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.cboEdge = new System.Windows.Forms.ComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.cboExLatchMode2 = new System.Windows.Forms.ComboBox();
			this.cboExLatchMode0 = new System.Windows.Forms.ComboBox();
			this.cboExLatchMode1 = new System.Windows.Forms.ComboBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label18 = new System.Windows.Forms.Label();
			this.ckEnCompare0 = new System.Windows.Forms.CheckBox();
			this.ckEnCompare1 = new System.Windows.Forms.CheckBox();
			this.ckEnCompare2 = new System.Windows.Forms.CheckBox();
			this.btnSetCompareTrigger = new System.Windows.Forms.Button();
			this.txtDistance0 = new System.Windows.Forms.TextBox();
			this.txtDistance1 = new System.Windows.Forms.TextBox();
			this.txtDistance2 = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtFirstPos0 = new System.Windows.Forms.TextBox();
			this.txtFirstPos1 = new System.Windows.Forms.TextBox();
			this.txtFirstPos2 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtLatched2 = new System.Windows.Forms.TextBox();
			this.txtLatched0 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtLatched1 = new System.Windows.Forms.TextBox();
			this.btnResetNextPos = new System.Windows.Forms.Button();
			this.txtNextPos0 = new System.Windows.Forms.TextBox();
			this.txtNextPos1 = new System.Windows.Forms.TextBox();
			this.txtNextPos2 = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lbMode0 = new System.Windows.Forms.Label();
			this.lbMode1 = new System.Windows.Forms.Label();
			this.lbMode2 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(5, 68);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(42, 28);
			this.label16.Text = "CH:01";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(5, 39);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(42, 28);
			this.label17.Text = "CH:00";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(5, 97);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(42, 28);
			this.label15.Text = "CH:02";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(298, 11);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(59, 24);
			this.label9.Text = "Z_Index";
			// 
			// txtZ1
			// 
			this.txtZ1.Location = new System.Drawing.Point(311, 66);
			this.txtZ1.Name = "txtZ1";
			this.txtZ1.Size = new System.Drawing.Size(27, 23);
			this.txtZ1.TabIndex = 268;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(5, 350);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 31);
			this.btnExit.TabIndex = 261;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// txtCH02
			// 
			this.txtCH02.Location = new System.Drawing.Point(181, 95);
			this.txtCH02.Name = "txtCH02";
			this.txtCH02.Size = new System.Drawing.Size(121, 23);
			this.txtCH02.TabIndex = 260;
			// 
			// txtCH01
			// 
			this.txtCH01.Location = new System.Drawing.Point(181, 66);
			this.txtCH01.Name = "txtCH01";
			this.txtCH01.Size = new System.Drawing.Size(121, 23);
			this.txtCH01.TabIndex = 259;
			// 
			// txtCH00
			// 
			this.txtCH00.Location = new System.Drawing.Point(181, 37);
			this.txtCH00.Name = "txtCH00";
			this.txtCH00.Size = new System.Drawing.Size(121, 23);
			this.txtCH00.TabIndex = 258;
			// 
			// txtZ2
			// 
			this.txtZ2.Location = new System.Drawing.Point(311, 95);
			this.txtZ2.Name = "txtZ2";
			this.txtZ2.Size = new System.Drawing.Size(27, 23);
			this.txtZ2.TabIndex = 269;
			// 
			// txtZ0
			// 
			this.txtZ0.Location = new System.Drawing.Point(311, 37);
			this.txtZ0.Name = "txtZ0";
			this.txtZ0.Size = new System.Drawing.Size(27, 23);
			this.txtZ0.TabIndex = 267;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(202, 13);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 24);
			this.label5.Text = "Encoder Value";
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(181, 124);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(108, 28);
			this.btnReset.TabIndex = 266;
			this.btnReset.Text = "Reset Encoder";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// z_Pos2
			// 
			this.z_Pos2.Location = new System.Drawing.Point(519, 95);
			this.z_Pos2.Name = "z_Pos2";
			this.z_Pos2.Size = new System.Drawing.Size(127, 23);
			this.z_Pos2.TabIndex = 292;
			// 
			// z_Pos1
			// 
			this.z_Pos1.Location = new System.Drawing.Point(519, 66);
			this.z_Pos1.Name = "z_Pos1";
			this.z_Pos1.Size = new System.Drawing.Size(127, 23);
			this.z_Pos1.TabIndex = 291;
			// 
			// z_Pos0
			// 
			this.z_Pos0.Location = new System.Drawing.Point(519, 37);
			this.z_Pos0.Name = "z_Pos0";
			this.z_Pos0.Size = new System.Drawing.Size(127, 23);
			this.z_Pos0.TabIndex = 290;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(532, 11);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(114, 24);
			this.label12.Text = "Z Index Position";
			// 
			// btnClrZ
			// 
			this.btnClrZ.Location = new System.Drawing.Point(513, 124);
			this.btnClrZ.Name = "btnClrZ";
			this.btnClrZ.Size = new System.Drawing.Size(133, 28);
			this.btnClrZ.TabIndex = 294;
			this.btnClrZ.Text = "Clear Index Position";
			this.btnClrZ.Click += new System.EventHandler(this.btnClrZ_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(5, 169);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(789, 175);
			this.tabControl1.TabIndex = 351;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label20);
			this.tabPage1.Controls.Add(this.cboMode2);
			this.tabPage1.Controls.Add(this.cboMode1);
			this.tabPage1.Controls.Add(this.label23);
			this.tabPage1.Controls.Add(this.cboMode0);
			this.tabPage1.Controls.Add(this.label24);
			this.tabPage1.Controls.Add(this.Config2);
			this.tabPage1.Controls.Add(this.Config1);
			this.tabPage1.Controls.Add(this.cboFilter2);
			this.tabPage1.Controls.Add(this.cboFilter1);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.ckXOR0);
			this.tabPage1.Controls.Add(this.cboFilter0);
			this.tabPage1.Controls.Add(this.ckXOR1);
			this.tabPage1.Controls.Add(this.ckXOR2);
			this.tabPage1.Controls.Add(this.label13);
			this.tabPage1.Controls.Add(this.txtPreset0);
			this.tabPage1.Controls.Add(this.Config0);
			this.tabPage1.Controls.Add(this.txtPreset1);
			this.tabPage1.Controls.Add(this.txtPreset2);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(781, 146);
			this.tabPage1.Text = "Basic Config";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(6, 65);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(42, 18);
			this.label20.Text = "CH:01";
			// 
			// cboMode2
			// 
			this.cboMode2.Items.Add("Stop");
			this.cboMode2.Items.Add("CW/CCW");
			this.cboMode2.Items.Add("Dir/Pulse");
			this.cboMode2.Items.Add("A/B Phase");
			this.cboMode2.Location = new System.Drawing.Point(57, 86);
			this.cboMode2.Name = "cboMode2";
			this.cboMode2.Size = new System.Drawing.Size(105, 23);
			this.cboMode2.TabIndex = 355;
			this.cboMode2.Tag = "2";
			// 
			// cboMode1
			// 
			this.cboMode1.Items.Add("Stop");
			this.cboMode1.Items.Add("CW/CCW");
			this.cboMode1.Items.Add("Dir/Pulse");
			this.cboMode1.Items.Add("A/B Phase");
			this.cboMode1.Location = new System.Drawing.Point(57, 57);
			this.cboMode1.Name = "cboMode1";
			this.cboMode1.Size = new System.Drawing.Size(105, 23);
			this.cboMode1.TabIndex = 354;
			this.cboMode1.Tag = "1";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(6, 34);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(42, 24);
			this.label23.Text = "CH:00";
			// 
			// cboMode0
			// 
			this.cboMode0.Items.Add("Stop");
			this.cboMode0.Items.Add("CW/CCW");
			this.cboMode0.Items.Add("Dir/Pulse");
			this.cboMode0.Items.Add("A/B Phase");
			this.cboMode0.Location = new System.Drawing.Point(57, 31);
			this.cboMode0.Name = "cboMode0";
			this.cboMode0.Size = new System.Drawing.Size(105, 23);
			this.cboMode0.TabIndex = 353;
			this.cboMode0.Tag = "0";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(6, 94);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(42, 15);
			this.label24.Text = "CH:02";
			// 
			// Config2
			// 
			this.Config2.Location = new System.Drawing.Point(599, 85);
			this.Config2.Name = "Config2";
			this.Config2.Size = new System.Drawing.Size(84, 24);
			this.Config2.TabIndex = 251;
			this.Config2.Tag = "2";
			this.Config2.Text = "Set Config";
			this.Config2.Click += new System.EventHandler(this.SetChConfig);
			// 
			// Config1
			// 
			this.Config1.Location = new System.Drawing.Point(599, 55);
			this.Config1.Name = "Config1";
			this.Config1.Size = new System.Drawing.Size(84, 24);
			this.Config1.TabIndex = 250;
			this.Config1.Tag = "1";
			this.Config1.Text = "Set Config";
			this.Config1.Click += new System.EventHandler(this.SetChConfig);
			// 
			// cboFilter2
			// 
			this.cboFilter2.Items.Add("4MHz (No low pass filter)");
			this.cboFilter2.Items.Add("4MHz");
			this.cboFilter2.Items.Add("2MHz");
			this.cboFilter2.Items.Add("1MHz");
			this.cboFilter2.Items.Add("640KHz");
			this.cboFilter2.Items.Add("320KHz");
			this.cboFilter2.Items.Add("160KHz");
			this.cboFilter2.Items.Add("80KHz");
			this.cboFilter2.Items.Add("40KHz");
			this.cboFilter2.Location = new System.Drawing.Point(392, 86);
			this.cboFilter2.Name = "cboFilter2";
			this.cboFilter2.Size = new System.Drawing.Size(190, 23);
			this.cboFilter2.TabIndex = 244;
			this.cboFilter2.Tag = "2";
			// 
			// cboFilter1
			// 
			this.cboFilter1.Items.Add("4MHz (No low pass filter)");
			this.cboFilter1.Items.Add("4MHz");
			this.cboFilter1.Items.Add("2MHz");
			this.cboFilter1.Items.Add("1MHz");
			this.cboFilter1.Items.Add("640KHz");
			this.cboFilter1.Items.Add("320KHz");
			this.cboFilter1.Items.Add("160KHz");
			this.cboFilter1.Items.Add("80KHz");
			this.cboFilter1.Items.Add("40KHz");
			this.cboFilter1.Location = new System.Drawing.Point(392, 56);
			this.cboFilter1.Name = "cboFilter1";
			this.cboFilter1.Size = new System.Drawing.Size(190, 23);
			this.cboFilter1.TabIndex = 243;
			this.cboFilter1.Tag = "1";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(402, 6);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 18);
			this.label7.Text = "Low Pass Filter";
			// 
			// ckXOR0
			// 
			this.ckXOR0.Location = new System.Drawing.Point(303, 28);
			this.ckXOR0.Name = "ckXOR0";
			this.ckXOR0.Size = new System.Drawing.Size(83, 24);
			this.ckXOR0.TabIndex = 235;
			this.ckXOR0.Tag = "0";
			this.ckXOR0.Text = "XOR Bit";
			// 
			// cboFilter0
			// 
			this.cboFilter0.Items.Add("4MHz (No low pass filter)");
			this.cboFilter0.Items.Add("4MHz");
			this.cboFilter0.Items.Add("2MHz");
			this.cboFilter0.Items.Add("1MHz");
			this.cboFilter0.Items.Add("640KHz");
			this.cboFilter0.Items.Add("320KHz");
			this.cboFilter0.Items.Add("160KHz");
			this.cboFilter0.Items.Add("80KHz");
			this.cboFilter0.Items.Add("40KHz");
			this.cboFilter0.Location = new System.Drawing.Point(392, 27);
			this.cboFilter0.Name = "cboFilter0";
			this.cboFilter0.Size = new System.Drawing.Size(190, 23);
			this.cboFilter0.TabIndex = 242;
			this.cboFilter0.Tag = "0";
			// 
			// ckXOR1
			// 
			this.ckXOR1.Location = new System.Drawing.Point(303, 56);
			this.ckXOR1.Name = "ckXOR1";
			this.ckXOR1.Size = new System.Drawing.Size(83, 24);
			this.ckXOR1.TabIndex = 236;
			this.ckXOR1.Tag = "1";
			this.ckXOR1.Text = "XOR Bit";
			// 
			// ckXOR2
			// 
			this.ckXOR2.Location = new System.Drawing.Point(303, 85);
			this.ckXOR2.Name = "ckXOR2";
			this.ckXOR2.Size = new System.Drawing.Size(83, 24);
			this.ckXOR2.TabIndex = 237;
			this.ckXOR2.Tag = "2";
			this.ckXOR2.Text = "XOR Bit";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(185, 6);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(90, 18);
			this.label13.Text = "Preset Value ";
			// 
			// txtPreset0
			// 
			this.txtPreset0.Location = new System.Drawing.Point(185, 30);
			this.txtPreset0.Name = "txtPreset0";
			this.txtPreset0.Size = new System.Drawing.Size(108, 23);
			this.txtPreset0.TabIndex = 238;
			this.txtPreset0.Text = "0";
			// 
			// Config0
			// 
			this.Config0.Location = new System.Drawing.Point(599, 23);
			this.Config0.Name = "Config0";
			this.Config0.Size = new System.Drawing.Size(84, 24);
			this.Config0.TabIndex = 241;
			this.Config0.Tag = "0";
			this.Config0.Text = "Set Config";
			this.Config0.Click += new System.EventHandler(this.SetChConfig);
			// 
			// txtPreset1
			// 
			this.txtPreset1.Location = new System.Drawing.Point(185, 57);
			this.txtPreset1.Name = "txtPreset1";
			this.txtPreset1.Size = new System.Drawing.Size(108, 23);
			this.txtPreset1.TabIndex = 239;
			this.txtPreset1.Text = "0";
			// 
			// txtPreset2
			// 
			this.txtPreset2.Location = new System.Drawing.Point(185, 86);
			this.txtPreset2.Name = "txtPreset2";
			this.txtPreset2.Size = new System.Drawing.Size(108, 23);
			this.txtPreset2.TabIndex = 240;
			this.txtPreset2.Text = "0";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.btnExternalLatch);
			this.tabPage2.Controls.Add(this.label1);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.label19);
			this.tabPage2.Controls.Add(this.cboEdge);
			this.tabPage2.Controls.Add(this.label22);
			this.tabPage2.Controls.Add(this.label21);
			this.tabPage2.Controls.Add(this.cboExLatchMode2);
			this.tabPage2.Controls.Add(this.cboExLatchMode0);
			this.tabPage2.Controls.Add(this.cboExLatchMode1);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(781, 146);
			this.tabPage2.Text = "Encoder Latch";
			// 
			// btnExternalLatch
			// 
			this.btnExternalLatch.Location = new System.Drawing.Point(391, 82);
			this.btnExternalLatch.Name = "btnExternalLatch";
			this.btnExternalLatch.Size = new System.Drawing.Size(167, 28);
			this.btnExternalLatch.TabIndex = 374;
			this.btnExternalLatch.Text = "Set External Latch";
			this.btnExternalLatch.Click += new System.EventHandler(this.btnExternalLatch_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(1, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 20);
			this.label1.Text = "CH:01";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(1, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 20);
			this.label2.Text = "CH:00";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(1, 82);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(42, 20);
			this.label19.Text = "CH:02";
			// 
			// cboEdge
			// 
			this.cboEdge.Items.Add("Falling Edge");
			this.cboEdge.Items.Add("Rising Edge");
			this.cboEdge.Location = new System.Drawing.Point(219, 27);
			this.cboEdge.Name = "cboEdge";
			this.cboEdge.Size = new System.Drawing.Size(110, 23);
			this.cboEdge.TabIndex = 267;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(219, 4);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(138, 19);
			this.label22.Text = "External Latch Signal";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(54, 6);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(131, 17);
			this.label21.Text = "External Latch Mode";
			// 
			// cboExLatchMode2
			// 
			this.cboExLatchMode2.Items.Add("External Disable ");
			this.cboExLatchMode2.Items.Add("External Reset");
			this.cboExLatchMode2.Items.Add("External Latch");
			this.cboExLatchMode2.Location = new System.Drawing.Point(49, 82);
			this.cboExLatchMode2.Name = "cboExLatchMode2";
			this.cboExLatchMode2.Size = new System.Drawing.Size(138, 23);
			this.cboExLatchMode2.TabIndex = 263;
			this.cboExLatchMode2.Tag = "2";
			// 
			// cboExLatchMode0
			// 
			this.cboExLatchMode0.Items.Add("External Disable ");
			this.cboExLatchMode0.Items.Add("External Reset");
			this.cboExLatchMode0.Items.Add("External Latch");
			this.cboExLatchMode0.Location = new System.Drawing.Point(49, 27);
			this.cboExLatchMode0.Name = "cboExLatchMode0";
			this.cboExLatchMode0.Size = new System.Drawing.Size(138, 23);
			this.cboExLatchMode0.TabIndex = 261;
			this.cboExLatchMode0.Tag = "0";
			// 
			// cboExLatchMode1
			// 
			this.cboExLatchMode1.Items.Add("External Disable ");
			this.cboExLatchMode1.Items.Add("External Reset");
			this.cboExLatchMode1.Items.Add("External Latch");
			this.cboExLatchMode1.Location = new System.Drawing.Point(49, 53);
			this.cboExLatchMode1.Name = "cboExLatchMode1";
			this.cboExLatchMode1.Size = new System.Drawing.Size(138, 23);
			this.cboExLatchMode1.TabIndex = 262;
			this.cboExLatchMode1.Tag = "1";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.label18);
			this.tabPage3.Controls.Add(this.ckEnCompare0);
			this.tabPage3.Controls.Add(this.ckEnCompare1);
			this.tabPage3.Controls.Add(this.ckEnCompare2);
			this.tabPage3.Controls.Add(this.btnSetCompareTrigger);
			this.tabPage3.Controls.Add(this.txtDistance0);
			this.tabPage3.Controls.Add(this.txtDistance1);
			this.tabPage3.Controls.Add(this.txtDistance2);
			this.tabPage3.Controls.Add(this.label11);
			this.tabPage3.Controls.Add(this.txtFirstPos0);
			this.tabPage3.Controls.Add(this.txtFirstPos1);
			this.tabPage3.Controls.Add(this.txtFirstPos2);
			this.tabPage3.Controls.Add(this.label10);
			this.tabPage3.Location = new System.Drawing.Point(4, 25);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(781, 146);
			this.tabPage3.Text = "Compared Trigger Out";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(9, 9);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(54, 22);
			this.label18.Text = "Enable";
			// 
			// ckEnCompare0
			// 
			this.ckEnCompare0.Location = new System.Drawing.Point(21, 35);
			this.ckEnCompare0.Name = "ckEnCompare0";
			this.ckEnCompare0.Size = new System.Drawing.Size(29, 24);
			this.ckEnCompare0.TabIndex = 277;
			this.ckEnCompare0.Tag = "0";
			// 
			// ckEnCompare1
			// 
			this.ckEnCompare1.Location = new System.Drawing.Point(21, 63);
			this.ckEnCompare1.Name = "ckEnCompare1";
			this.ckEnCompare1.Size = new System.Drawing.Size(29, 24);
			this.ckEnCompare1.TabIndex = 278;
			this.ckEnCompare1.Tag = "1";
			// 
			// ckEnCompare2
			// 
			this.ckEnCompare2.Location = new System.Drawing.Point(21, 92);
			this.ckEnCompare2.Name = "ckEnCompare2";
			this.ckEnCompare2.Size = new System.Drawing.Size(29, 24);
			this.ckEnCompare2.TabIndex = 279;
			this.ckEnCompare2.Tag = "2";
			// 
			// btnSetCompareTrigger
			// 
			this.btnSetCompareTrigger.Location = new System.Drawing.Point(331, 88);
			this.btnSetCompareTrigger.Name = "btnSetCompareTrigger";
			this.btnSetCompareTrigger.Size = new System.Drawing.Size(78, 28);
			this.btnSetCompareTrigger.TabIndex = 270;
			this.btnSetCompareTrigger.Text = "Set ";
			this.btnSetCompareTrigger.Click += new System.EventHandler(this.btnSetCompareTrigger_Click);
			// 
			// txtDistance0
			// 
			this.txtDistance0.Location = new System.Drawing.Point(195, 35);
			this.txtDistance0.Name = "txtDistance0";
			this.txtDistance0.Size = new System.Drawing.Size(117, 23);
			this.txtDistance0.TabIndex = 266;
			// 
			// txtDistance1
			// 
			this.txtDistance1.Location = new System.Drawing.Point(195, 64);
			this.txtDistance1.Name = "txtDistance1";
			this.txtDistance1.Size = new System.Drawing.Size(117, 23);
			this.txtDistance1.TabIndex = 267;
			// 
			// txtDistance2
			// 
			this.txtDistance2.Location = new System.Drawing.Point(195, 93);
			this.txtDistance2.Name = "txtDistance2";
			this.txtDistance2.Size = new System.Drawing.Size(117, 23);
			this.txtDistance2.TabIndex = 268;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(195, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(107, 24);
			this.label11.Text = "Trigger Distance";
			// 
			// txtFirstPos0
			// 
			this.txtFirstPos0.Location = new System.Drawing.Point(68, 35);
			this.txtFirstPos0.Name = "txtFirstPos0";
			this.txtFirstPos0.Size = new System.Drawing.Size(121, 23);
			this.txtFirstPos0.TabIndex = 261;
			// 
			// txtFirstPos1
			// 
			this.txtFirstPos1.Location = new System.Drawing.Point(68, 64);
			this.txtFirstPos1.Name = "txtFirstPos1";
			this.txtFirstPos1.Size = new System.Drawing.Size(121, 23);
			this.txtFirstPos1.TabIndex = 262;
			// 
			// txtFirstPos2
			// 
			this.txtFirstPos2.Location = new System.Drawing.Point(68, 93);
			this.txtFirstPos2.Name = "txtFirstPos2";
			this.txtFirstPos2.Size = new System.Drawing.Size(121, 23);
			this.txtFirstPos2.TabIndex = 263;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(61, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(133, 24);
			this.label10.Text = "First Trigger Position";
			// 
			// txtLatched2
			// 
			this.txtLatched2.Location = new System.Drawing.Point(354, 95);
			this.txtLatched2.Name = "txtLatched2";
			this.txtLatched2.Size = new System.Drawing.Size(159, 23);
			this.txtLatched2.TabIndex = 252;
			// 
			// txtLatched0
			// 
			this.txtLatched0.Location = new System.Drawing.Point(354, 35);
			this.txtLatched0.Name = "txtLatched0";
			this.txtLatched0.Size = new System.Drawing.Size(159, 23);
			this.txtLatched0.TabIndex = 250;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(359, 12);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(159, 24);
			this.label8.Text = "External Latched Encoder";
			// 
			// txtLatched1
			// 
			this.txtLatched1.Location = new System.Drawing.Point(354, 66);
			this.txtLatched1.Name = "txtLatched1";
			this.txtLatched1.Size = new System.Drawing.Size(159, 23);
			this.txtLatched1.TabIndex = 251;
			// 
			// btnResetNextPos
			// 
			this.btnResetNextPos.Location = new System.Drawing.Point(652, 124);
			this.btnResetNextPos.Name = "btnResetNextPos";
			this.btnResetNextPos.Size = new System.Drawing.Size(133, 28);
			this.btnResetNextPos.TabIndex = 259;
			this.btnResetNextPos.Text = "Reset Next Position";
			this.btnResetNextPos.Click += new System.EventHandler(this.btnResetNextPos_Click);
			// 
			// txtNextPos0
			// 
			this.txtNextPos0.Location = new System.Drawing.Point(652, 37);
			this.txtNextPos0.Name = "txtNextPos0";
			this.txtNextPos0.Size = new System.Drawing.Size(133, 23);
			this.txtNextPos0.TabIndex = 255;
			// 
			// txtNextPos1
			// 
			this.txtNextPos1.Location = new System.Drawing.Point(652, 66);
			this.txtNextPos1.Name = "txtNextPos1";
			this.txtNextPos1.Size = new System.Drawing.Size(133, 23);
			this.txtNextPos1.TabIndex = 256;
			// 
			// txtNextPos2
			// 
			this.txtNextPos2.Location = new System.Drawing.Point(652, 95);
			this.txtNextPos2.Name = "txtNextPos2";
			this.txtNextPos2.Size = new System.Drawing.Size(133, 23);
			this.txtNextPos2.TabIndex = 257;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(652, 10);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(133, 24);
			this.label14.Text = "Next Trigger Position";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(66, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 22);
			this.label3.Text = "Channel Mode";
			// 
			// lbMode0
			// 
			this.lbMode0.BackColor = System.Drawing.Color.White;
			this.lbMode0.Location = new System.Drawing.Point(66, 39);
			this.lbMode0.Name = "lbMode0";
			this.lbMode0.Size = new System.Drawing.Size(96, 22);
			this.lbMode0.Text = "Channel Mode";
			// 
			// lbMode1
			// 
			this.lbMode1.BackColor = System.Drawing.Color.White;
			this.lbMode1.Location = new System.Drawing.Point(66, 68);
			this.lbMode1.Name = "lbMode1";
			this.lbMode1.Size = new System.Drawing.Size(96, 22);
			this.lbMode1.Text = "Channel Mode";
			// 
			// lbMode2
			// 
			this.lbMode2.BackColor = System.Drawing.Color.White;
			this.lbMode2.Location = new System.Drawing.Point(66, 97);
			this.lbMode2.Name = "lbMode2";
			this.lbMode2.Size = new System.Drawing.Size(96, 22);
			this.lbMode2.Text = "Channel Mode";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmI9093W
			//			
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(859, 398);
			this.Controls.Add(this.lbMode2);
			this.Controls.Add(this.lbMode1);
			this.Controls.Add(this.lbMode0);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnClrZ);
			this.Controls.Add(this.z_Pos2);
			this.Controls.Add(this.z_Pos1);
			this.Controls.Add(this.z_Pos0);
			this.Controls.Add(this.txtLatched2);
			this.Controls.Add(this.txtLatched0);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.txtLatched1);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.btnResetNextPos);
			this.Controls.Add(this.txtNextPos0);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.txtNextPos1);
			this.Controls.Add(this.txtZ1);
			this.Controls.Add(this.txtNextPos2);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.txtCH02);
			this.Controls.Add(this.txtCH01);
			this.Controls.Add(this.txtCH00);
			this.Controls.Add(this.txtZ2);
			this.Controls.Add(this.txtZ0);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnReset);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmI9093W";
			this.Text = "frmI9093W";
			this.Load += new System.EventHandler(this.frmI9093W_Load);
			this.Activated += new System.EventHandler(this.frmI9093W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmI9093W_Closing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);
		}	
			 
		/// <summary>
		/// Order matters: the controls must exist before Initfrm93W writes card values into them.
		/// </summary>
		public frmI9093W(CIO io)
		{
			gIO = io;
			// The helper receives this form before InitializeComponent has run; it is used only
			// later, in Load.
			uiCtrl = new FormUICtrl(gIO, this);
			/* Init Forms Components. */
			InitializeComponent();
			/* Init Form. */

			Initfrm93W(gIO.slotLocate);	//initialize pac8093W driver
		}

		/// <summary>
		/// Init 9093W form Value
		/// </summary>			
		short slotIndex=-1;	
		/// <summary>
		/// Init 9093W Connection Setting and Device config
		/// </summary>
		/// <param name="slot">8093W Slot Number</param>  
		/// <remarks>
		/// Until exist an 8093W Dll fail on this function, err message Exception Occurred.
		/// </remarks>		
		private void Initfrm93W(short slot)
		{

			int ret=-1;
			short version = 0;	
			// A return of 0 means the slot opened. Any other value shows a message and leaves
			// slotIndex at -1.
			ret=LANNOTRA.pac8093WNet.pac8093W.Init(slot);
			if(ret==0)
			{				
				try 
				{
					// Only a successful Init assigns slotIndex, and all later driver calls use
					// whatever value it holds.
					slotIndex = slot;
					version = LANNOTRA.pac8093WNet.pac8093W.FirmwareVersion(slotIndex);
					// The title shows the module ID, the firmware version and the slot.
					this.Text = gIO.module.ID+"  firmware ["+LANNOTRA.pac8093WNet.pac8093W.FirmwareVersion(slot)+"] at slot  "+ slotIndex;
					// Latch and compare-trigger settings are loaded once here; after that, only
					// their Set buttons reload them.
					LoadLatchConfig();
					LoadCompareTriggConfig();
					// ShowConfig also calls ShowChannelMode, so each channel's mode is read twice
					// during start-up.
					for(short i=0; i<3; i++)	
					{
						ShowChannelMode(i);
						ShowConfig(i);
					}
				}
				catch(System.Exception e) 
				{
					// Any exception, such as an out-of-range SelectedIndex from a reported value,
					// goes to the console and stops loading the remaining channels.
					Console.WriteLine("Exception " + e.Message);
				}

			}
			else
			{
				// Shows the slot and the driver's return code.
				MessageBox.Show("Slot Error "+slot.ToString()+"Ret= "+ret.ToString());	
				
			}
		}	
		/// <summary>
		/// Button Function for 8093 Set Channel Config
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void SetChConfig(object sender, System.EventArgs e)
		{
			ComboBox[] cboMode={cboMode0,cboMode1,cboMode2};
			TextBox[] txtPreset={txtPreset0,txtPreset1,txtPreset2};
			CheckBox[] ckXOR={ckXOR0,ckXOR1,ckXOR2};
			ComboBox[] cboFilter={cboFilter0,cboFilter1,cboFilter2};
			short ch;
			byte mode;			

			// The button Tag ("0", "1" or "2") selects the channel, so one handler serves all
			// three Set Config buttons.
			ch =(short.Parse(((Button)sender).Tag.ToString()));
			mode=(byte)cboMode[ch].SelectedIndex;
			// Empty, non-numeric or out-of-range preset text is reported before anything is
			// written to the card.
			int preset;
			if (!int.TryParse(txtPreset[ch].Text, out preset))
			{
				MessageBox.Show("CH" + ch + ": the preset must be a whole number", gIO.module.ID);
				return;
			}
			// The mode index follows the list order: 0 Stop, 1 CW/CCW, 2 Dir/Pulse, 3 A/B Phase.
			// Mode, preset, XOR and filter are then written in that order.
			LANNOTRA.pac8093WNet.pac8093W.SetChannelMode(slotIndex ,ch , cboMode[ch].SelectedIndex) ;	
			LANNOTRA.pac8093WNet.pac8093W.SetPreset(slotIndex ,ch , preset) ;
			// A checked box sends XOR value 1 and an unchecked box sends 0.
			if(ckXOR[ch].Checked) 
				LANNOTRA.pac8093WNet.pac8093W.SetXor(slotIndex ,ch ,  (byte)1) ;
			else 
				LANNOTRA.pac8093WNet.pac8093W.SetXor(slotIndex ,ch , (byte)0) ;
			// The filter index follows the nine-item list, from 0 for no low pass filter to 8 for
			// 40KHz.
			LANNOTRA.pac8093WNet.pac8093W.SetLowPassFilter(slotIndex ,ch ,cboFilter[ch].SelectedIndex) ;
			// Reads the channel back so the controls show the card's values rather than the typed
			// ones.
			ShowConfig(ch);
		}

		/// <summary>
		/// Button Function for UI Exit Function
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The timer is stopped before the window closes so no tick touches disposed controls.
			timer1.Enabled=false;
			this.Close();
		}
		/// <summary>
		/// Init Config Display
		/// </summary>
		/// <param name="ch">The Show Channel</param>
		private void ShowConfig(int ch)
		{
			TextBox[] txtPreset={txtPreset0,txtPreset1,txtPreset2};
			CheckBox[] ckXOR={ckXOR0,ckXOR1,ckXOR2};	
			ComboBox[] cboFilter={cboFilter0,cboFilter1,cboFilter2};
			ComboBox[] cboExLatchMode={cboExLatchMode0,cboExLatchMode1,cboExLatchMode2};
			// These start at 0 because C# requires ref arguments to be assigned first.
			int preset,xor,filter;
			preset=0;
			xor=0;
			filter=0;
			// The mode box and label are refreshed before the other settings.
			ShowChannelMode(ch);	
			LANNOTRA.pac8093WNet.pac8093W.GetPreset(slotIndex ,(short)ch , ref preset);
			txtPreset[ch].Text =preset.ToString();
			LANNOTRA.pac8093WNet.pac8093W.ReadXor(slotIndex,(short)ch ,ref xor);
			// Any nonzero XOR value checks the box.
			if(xor==0)ckXOR[ch].Checked=false;
			else ckXOR[ch].Checked=true;
			LANNOTRA.pac8093WNet.pac8093W.GetLowPassFilter(slotIndex ,ch ,ref filter) ;
			// A reported filter outside 0..8 makes this assignment throw
			// ArgumentOutOfRangeException.
			cboFilter[ch].SelectedIndex=filter;
		}
		/// <summary>
		/// Current Encoder Mode Display
		/// </summary>
		/// <param name="ch">The Show Channel</param>
		private void ShowChannelMode(int ch)
		{
			int cmode=0;
			// Indexed by the reported mode. A value outside 0..3 throws at the SelectedIndex
			// assignment before the label changes.
			string []  mode={"Stop","CW/CCW","Dir/Pulse","A/B Phase"};
			Label[] lbMode={lbMode0,lbMode1,lbMode2};
			ComboBox[] cboMode={cboMode0,cboMode1,cboMode2};
			LANNOTRA.pac8093WNet.pac8093W.ReadChannelMode(slotIndex ,ch , ref cmode) ;	
			cboMode[ch].SelectedIndex =cmode;
			lbMode[ch].Text=mode[cmode];
		}

		/// <summary>
		/// Get Encoder Channel Status and Display
		/// </summary>
		public void ReadVal()
		{
			// Each return code is stored in ret and then overwritten by the next read.
			int ret,idx=0;
			TextBox[] txtEV={txtCH00,txtCH01,txtCH02};
			TextBox[] txtEVL={txtLatched0,txtLatched1,txtLatched2};
			TextBox[] txtnextEV={txtNextPos0,txtNextPos1,txtNextPos2};
			TextBox[] txtIdx={txtZ0,txtZ1,txtZ2};
			TextBox[] txtIdxEV={z_Pos0,z_Pos1,z_Pos2};
			uint	NextPos=0;
			// enc is reused for three reads per channel: count, index-latched position and
			// external-latched position. Each value is written to its box before the next read
			// replaces it.
			int enc=0;
			short ch;
			for(ch=0;ch<3;ch++)
			{
				ret=LANNOTRA.pac8093WNet.pac8093W.ReadEncoder(slotIndex,ch , ref enc) ;

				txtEV[ch].Text=	enc.ToString();
				
				//---------------------------------------
				ret=LANNOTRA.pac8093WNet.pac8093W.ReadIndex(slotIndex,ch , ref  idx ) ;
				txtIdx[ch].Text=	idx.ToString();
				//---------------------------------------
				ret=LANNOTRA.pac8093WNet.pac8093W.ReadIndexLatchedPosition(slotIndex,ch  , ref enc);
				
				txtIdxEV[ch].Text=	enc.ToString();
				//------------------------------------------
				ret=LANNOTRA.pac8093WNet.pac8093W.ReadExTrigLatchedPosition(slotIndex,ch , ref enc );
				txtEVL[ch].Text=	enc.ToString();
				//---------------------------
				ret=LANNOTRA.pac8093WNet.pac8093W.ReadNextPosition(slotIndex,ch ,ref NextPos);
				txtnextEV[ch].Text = NextPos.ToString() ;	
				//-----------------------------------------------
				

			}		// read for  encoder						
			// Lets pending window messages run after each poll; this is called from the UI-thread
			// timer.
			Application.DoEvents();
		}

		/// <summary>
		/// Button Function for Reset Encoder Count
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			// Resets all three channels at once.
			for(short ch=0;ch<3;ch++)
				LANNOTRA.pac8093WNet.pac8093W.ResetEncoder(slotIndex, ch ) ;
		}

		/// <summary>
		/// Button Function for Clear Encoder Z index.
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void btnClrZ_Click(object sender, System.EventArgs e)
		{
			// Clears the latched Z index data of all three channels.
			for(short ch=0;ch<3;ch++)
				LANNOTRA.pac8093WNet.pac8093W.ClearLatchedIndex(slotIndex, ch ) ;
		}
		/// <summary>
		/// Button Function for Encoder Set Compared Trigger Position
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		
		private void btnSetCompareTrigger_Click(object sender, System.EventArgs e)
		{
			CheckBox[] ckEnCompare={ckEnCompare0,ckEnCompare1,ckEnCompare2};	
			TextBox[] txtFirstPosArr={txtFirstPos0,txtFirstPos1,txtFirstPos2};
			TextBox[] txtDistanceArr={txtDistance0,txtDistance1,txtDistance2};
			// All three channels are written on every click. A channel whose text is not a
			// UInt32, such as empty or negative text, is reported and skipped.
			for(int ch=0;ch<3;ch++)
			{
				uint firstPos, distance;
				// uint.TryParse rejects empty or negative text and anything above 4294967295. For
				// example, "-5" makes this channel show a message and be skipped while the others
				// are still written.
				if (!uint.TryParse(txtFirstPosArr[ch].Text, out firstPos) || !uint.TryParse(txtDistanceArr[ch].Text, out distance))
				{
					MessageBox.Show("CH" + ch + ": the first position and the distance must be whole numbers of 0 or more", gIO.module.ID);
					continue;
				}
				byte config=0 ;
				// The Enable box maps to 1 or 0.
				if(ckEnCompare[ch].Checked)config=1;
				else config=0;
				// For each channel, the enable flag, the first position and the distance are
				// written in that order.
				LANNOTRA.pac8093WNet.pac8093W.ConfigTriggerOut(slotIndex, (short)ch, config);
				LANNOTRA.pac8093WNet.pac8093W.SetFirstTrigPosition(slotIndex,(short)ch,firstPos);
				LANNOTRA.pac8093WNet.pac8093W.SetTrigDistance(slotIndex,(short)ch , distance); 
			}
			// Reloads all three channels. A skipped channel's rejected text is replaced by the
			// values the card reports.
			LoadCompareTriggConfig();			
		}

		/// <summary>
		/// Display Encoder first trigger position and the Distance for compared position
		/// </summary>
		private void LoadCompareTriggConfig()
		{
			// Shared by all three loop passes; each value is displayed right after it is read.
			uint first_et_Pos=0, triDistance=0;
			byte trigout=0;
			CheckBox[] ckEnCompare={ckEnCompare0,ckEnCompare1,ckEnCompare2};	
			TextBox[] txtFirstPosArr={txtFirstPos0,txtFirstPos1,txtFirstPos2};
			TextBox[] txtDistanceArr={txtDistance0,txtDistance1,txtDistance2};
			for(int ch=0;ch<3;ch++)
			{
				LANNOTRA.pac8093WNet.pac8093W.GetTriggerOutConfig(slotIndex,(short)ch , ref trigout);
				// Only a value of exactly 1 checks the box.
				if(trigout==1)ckEnCompare[ch].Checked=true;
				else ckEnCompare[ch].Checked=false;
				LANNOTRA.pac8093WNet.pac8093W.GetFirstTrigPosition(slotIndex,(short)ch , ref first_et_Pos);
				txtFirstPosArr[ch].Text=first_et_Pos.ToString();
				LANNOTRA.pac8093WNet.pac8093W.GetTrigDistance (slotIndex, (short)ch ,  ref triDistance);
				txtDistanceArr[ch].Text = triDistance.ToString();

			}
		}

		/// <summary>
		/// Button Function for Reset Encoder Next Trigger Position Count
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void btnResetNextPos_Click(object sender, System.EventArgs e)
		{
			// Clears the next trigger position on all three channels.
			for(short ch=0;ch<3;ch++)
			LANNOTRA.pac8093WNet.pac8093W.ClearNextPosition(slotIndex, ch ) ;
		}


		/// <summary>
		/// Active UI Function
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void frmI9093W_Activated(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Button Function for Encoder External Latch Mode Set
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void btnExternalLatch_Click(object sender, System.EventArgs e)
		{
			ComboBox[] cboExLatchMode={cboExLatchMode0,cboExLatchMode1,cboExLatchMode2};	
			// Writes all three latch modes. The index follows the list order: 0 External Disable,
			// 1 External Reset, 2 External Latch.
			for(int ch=0;ch<3;ch++)
			{
				byte mode=(byte)cboExLatchMode[ch].SelectedIndex;
				LANNOTRA.pac8093WNet.pac8093W.SetExTrigMode(slotIndex,(short)ch , mode);
			}
			// A single edge setting covers the whole slot: 0 is Falling Edge and 1 is Rising Edge,
			// following the list order.
			LANNOTRA.pac8093WNet.pac8093W.SetExSignal(slotIndex , (byte)cboEdge.SelectedIndex );
			// Reads back so the boxes reflect what the card stored.
			LoadLatchConfig();
		}

		/// <summary>
		/// Display Ecoder External Latch Mode and External Signal Selection
		/// </summary>
		private void LoadLatchConfig()
		{
			ComboBox[] cboExLatchMode={cboExLatchMode0,cboExLatchMode1,cboExLatchMode2};
			byte exSig=0 , mode=0;
			int ch=0;
			
			LANNOTRA.pac8093WNet.pac8093W.GetExSignal(slotIndex , ref exSig);
			// A reported value above 1 makes this assignment throw ArgumentOutOfRangeException.
			cboEdge.SelectedIndex = exSig;
			for(ch=0;ch<3;ch++)
			{
				LANNOTRA.pac8093WNet.pac8093W.GetExTrigMode(slotIndex,(short)ch , ref mode);
				// A reported mode above 2 throws in the same way.
				cboExLatchMode[ch].SelectedIndex =mode;
			}
		}

		/// <summary>
		/// UI Function for exit frmI9093W easy and Shut Down the connection
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void frmI9093W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs for every close, including the Exit button. It stops polling and sets gIO.quit
			// along with this form's completion flags.
			timer1.Enabled=false;
			gIO.quit = true;
			this.updateFinished =true;
			canShutdown= true;
		}

		/// <summary>
		/// Active UI Function 
		/// </summary>
		public void UI_Activated()
		{
			// A minimized or maximized window is shown and restored to normal size before it is
			// activated.
			if(this.WindowState != FormWindowState.Normal) 
			{ 
				this.Show(); 
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();	
			updateCount ++;
			// For example, on calls one and two gotFocus is unchanged; on call three it becomes
			// true.
			if(updateCount >= 3)
				gotFocus = true;
	
		}

		/// <summary>
		/// UI Function for Loading 
		/// </summary>
		/// <param name="sender">The sender param is Function Button</param>
		/// <param name="e">The e param is Function Button Parameter</param>
		private void frmI9093W_Load(object sender, System.EventArgs e)
		{
			// Polls every 50 ms. The Forms timer ticks on the UI thread, so ReadVal can write to
			// the controls directly.
			timer1.Interval=50;
			timer1.Enabled=true;		  
			/// CPU Loading
			RunMonitor(); 
			///  UI Text Function
			uiCtrl.GetUIText();
			// The English UI text is saved only once per gIO, guarded by LangSaved.
			if(!gIO.LangSaved){
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();


		}


		/// <summary>
		/// UI Comment Function
		/// </summary>
		//cpu loading, calculate the cpu period and estimate the cpu loading 
		public UInt32 RunMonitor()
		{
			// Measures the ticks across a 5 ms sleep and stores the result in gIO.oneLoopTime.
			// gIO.updateFinished is false during the sleep.
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			System.Threading.Thread.Sleep(5);
			gIO.oneLoopTime = gIO.GetTicks()-startLoopTime;
			gIO.updateFinished = true;
			// Reads the ticks again, so the returned value can be a little larger than
			// oneLoopTime.
			return (uint)(gIO.GetTicks()-startLoopTime);
		}
		/// <summary>
		/// Timer Event 
		/// </summary>	
		private void timer1_Tick(object sender, System.EventArgs e)
		{		
			// Each tick refreshes all the polled values for the three channels.
			ReadVal();
		}
		/// UI Comment Function
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
		}
		/// UI Comment Function
		public void OnConfigEvent(int grade, string title, string message)
		{

		}
		/// UI Comment Function
		public void OnUpdateMessage(string msg)
		{
		}

	}

}
