/*
 * Configures and reads the three encoder channels of one module. The constructor builds the
 * controls and then opens the module in its slot. Only when that succeeds does slotIndex take the
 * slot number and each channel's mode, preset and XOR get shown; otherwise slotIndex stays -1 for
 * every later call. A 50 ms timer, started in the Load handler, reads the three counts. Each
 * Config button writes its channel's settings and reads them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Window of the I-8093W 3-channel encoder module in slot slotIndex of the controller: each
	/// channel's mode, preset and XOR, and its count read on every timer tick.
	/// </summary>
	public class frmI8093W : System.Windows.Forms.Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		/// <summary>
		/// Stays -1 until the module opens successfully in its slot.
		/// </summary>
		short slotIndex = -1;
		private FormUICtrl uiCtrl;
		/// <summary>
		/// The position in this array is the mode number the module uses; ShowConfig indexes it
		/// with the mode it reads.
		/// </summary>
		private string[] mode = { "Stop", "CW/CCW", "Dir/Pulse", "A/B Phase" };

		private System.Windows.Forms.Label[] lbMode = new Label[3];
		private System.Windows.Forms.ComboBox[] cboMode = new ComboBox[3];
		private System.Windows.Forms.TextBox[] txtPreset = new TextBox[3];
		private System.Windows.Forms.CheckBox[] ckXOR = new CheckBox[3];
		private System.Windows.Forms.Button[] btnConfig = new Button[3];
		private System.Windows.Forms.TextBox[] txtCH = new TextBox[3];
		private System.Windows.Forms.Label[] lbHead = new Label[5];
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.Timer timer1;

		public frmI8093W(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			InitializeComponent();
			Initfrm93W(gIO.slotLocate);
		}

		protected override void Dispose(bool disposing)
		{
			// Only the timer needs disposing, since this form keeps no components container.
			if (disposing) timer1.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			string[] head = { "Mode", "Set Mode", "Preset", "XOR", "Count" };
			int[] left = { 50, 140, 260, 350, 480 };
			this.timer1 = new System.Windows.Forms.Timer();
			this.btnReset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			for (int i = 0; i < 5; i++)
			{
				lbHead[i] = new Label();
				lbHead[i].Name = "label" + i;
				lbHead[i].Text = head[i];
				lbHead[i].Location = new Point(left[i], 8);
				lbHead[i].Size = new Size(85, 20);
				this.Controls.Add(lbHead[i]);
			}
			for (int ch = 0; ch < 3; ch++)
			{
				int top = 32 + ch * 30;
				Label lbCh = new Label();
				lbCh.Name = "lbCh" + ch;
				lbCh.Text = "CH" + ch;
				lbCh.Location = new Point(10, top + 2);
				lbCh.Size = new Size(38, 20);
				lbMode[ch] = new Label();
				lbMode[ch].Name = "lbMode" + ch;
				lbMode[ch].BorderStyle = BorderStyle.Fixed3D;
				lbMode[ch].Location = new Point(50, top + 2);
				lbMode[ch].Size = new Size(85, 20);
				cboMode[ch] = new ComboBox();
				cboMode[ch].Name = "cboMode" + ch;
				cboMode[ch].DropDownStyle = ComboBoxStyle.DropDownList;
				cboMode[ch].Items.AddRange(mode);
				cboMode[ch].Location = new Point(140, top);
				cboMode[ch].Size = new Size(110, 21);
				txtPreset[ch] = new TextBox();
				txtPreset[ch].Name = "txtPreset" + ch;
				txtPreset[ch].Location = new Point(260, top);
				txtPreset[ch].Size = new Size(85, 21);
				ckXOR[ch] = new CheckBox();
				ckXOR[ch].Name = "ckXOR" + ch;
				ckXOR[ch].Location = new Point(355, top);
				ckXOR[ch].Size = new Size(30, 21);
				btnConfig[ch] = new Button();
				btnConfig[ch].Name = "Config" + ch;
				btnConfig[ch].Text = "Config";
				btnConfig[ch].Tag = ch.ToString();
				btnConfig[ch].Location = new Point(395, top - 2);
				btnConfig[ch].Size = new Size(75, 25);
				btnConfig[ch].Click += new System.EventHandler(this.SetChConfig);
				txtCH[ch] = new TextBox();
				txtCH[ch].Name = "txtCH0" + ch;
				txtCH[ch].ReadOnly = true;
				txtCH[ch].TextAlign = HorizontalAlignment.Right;
				txtCH[ch].Location = new Point(480, top);
				txtCH[ch].Size = new Size(100, 21);
				this.Controls.AddRange(new Control[] { lbCh, lbMode[ch], cboMode[ch], txtPreset[ch], ckXOR[ch], btnConfig[ch], txtCH[ch] });
			}
			this.btnReset.Location = new System.Drawing.Point(480, 124);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(100, 25);
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.timer1.Interval = 50;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(600, 164);
			this.Controls.Add(this.btnReset);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmI8093W";
			this.Text = "frmI8093W";
			this.Load += new System.EventHandler(this.frmI8093W_Load);
			this.Activated += new System.EventHandler(this.frmI8093W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmI8093W_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>Opens the module in the slot and shows each channel's configuration.</summary>
		private void Initfrm93W(short slot)
		{
			int ret = LANNOTRA.pac8093WNet.pac8093W.Init(slot);
			// A return value of 0 means the module opened; any other value is shown in the message
			// below.
			if (ret == 0)
			{
				slotIndex = slot;
				this.Text = gIO.module.ID + "  firmware [" + LANNOTRA.pac8093WNet.pac8093W.FirmwareVersion(slot) + "] at slot  " + slotIndex;
				for (short i = 0; i < 3; i++)
					ShowConfig(i);
			}
			else
			{
				MessageBox.Show("Slot Error " + slot.ToString() + "Ret= " + ret.ToString());
			}
		}

		private void SetChConfig(object sender, System.EventArgs e)
		{
			// Each Config button carries its channel number in Tag as text.
			short ch = short.Parse(((Button)sender).Tag.ToString());
			int preset;
			// The preset is checked before any write, so a bad entry leaves the channel unchanged
			// in the module.
			if (!int.TryParse(txtPreset[ch].Text, out preset))
			{
				MessageBox.Show("CH" + ch + ": the preset must be a whole number", gIO.module.ID);
				return;
			}
			LANNOTRA.pac8093WNet.pac8093W.SetChannelMode(slotIndex, ch, cboMode[ch].SelectedIndex);
			LANNOTRA.pac8093WNet.pac8093W.SetPreset(slotIndex, ch, preset);
			// XOR is sent as 1 when the box is ticked and 0 otherwise.
			LANNOTRA.pac8093WNet.pac8093W.SetXor(slotIndex, ch, (byte)(ckXOR[ch].Checked ? 1 : 0));
			// Reads the channel back, so the mode label shows what the module took.
			ShowConfig(ch);
		}

		private void ShowConfig(short ch)
		{
			int cmode = 0, preset = 0, xor = 0;
			LANNOTRA.pac8093WNet.pac8093W.ReadChannelMode(slotIndex, ch, ref cmode);
			// The mode number read from the module selects both the combo entry and the label
			// text.
			cboMode[ch].SelectedIndex = cmode;
			lbMode[ch].Text = mode[cmode];
			LANNOTRA.pac8093WNet.pac8093W.GetPreset(slotIndex, ch, ref preset);
			txtPreset[ch].Text = preset.ToString();
			LANNOTRA.pac8093WNet.pac8093W.ReadXor(slotIndex, ch, ref xor);
			ckXOR[ch].Checked = xor != 0;
		}

		public void ReadVal()
		{
			// A single variable is reused for all three reads, and each count is shown right after
			// it is read.
			int enc = 0;
			for (short ch = 0; ch < 3; ch++)
			{
				LANNOTRA.pac8093WNet.pac8093W.ReadEncoder(slotIndex, ch, ref enc);
				txtCH[ch].Text = enc.ToString();
			}
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			// Resets all three encoders at once; the counts show the result on the next timer
			// tick.
			for (short ch = 0; ch < 3; ch++)
				LANNOTRA.pac8093WNet.pac8093W.ResetEncoder(slotIndex, ch);
		}

		private void frmI8093W_Load(object sender, System.EventArgs e)
		{
			// The 50 ms interval is set in InitializeComponent.
			timer1.Enabled = true;
			RunMonitor();
			uiCtrl.GetUIText();
			if (!gIO.LangSaved)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			ReadVal();
		}

		private void frmI8093W_Activated(object sender, System.EventArgs e)
		{
		}

		private void frmI8093W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stopping the timer first prevents another encoder read during close.
			timer1.Enabled = false;
			gIO.quit = true;
			this.updateFinished = true;
			canShutdown = true;
		}

		public void UI_Activated()
		{
			// Any state other than Normal is restored before activation.
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			if (updateCount >= 3)
				gotFocus = true;
		}

		/// <summary>
		/// Times a fixed 5 ms sleep with gIO.GetTicks and holds gIO.updateFinished false during it;
		/// the elapsed ticks go to gIO.oneLoopTime and are returned cut to uint.
		/// </summary>
		public UInt32 RunMonitor()
		{
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			System.Threading.Thread.Sleep(5);
			gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
			gIO.updateFinished = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
		}

		public void OnConfigEvent(int grade, string title, string message)
		{
		}

		public void OnUpdateMessage(string msg)
		{
		}
	}
}
