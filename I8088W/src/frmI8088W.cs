/*
 * Drives the 8 PWM outputs and shows the 8 digital inputs of one module. The constructor builds
 * one row per channel and fills the frequency and duty fields from the module. A 50 ms timer then
 * reads the input byte and the running-channel bitmask into the row labels and start boxes.
 * Clicking a start box sends the whole start mask at once. The set button checks and writes every
 * channel's frequency and duty, then reads them all back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using pac_i8088WNet;

namespace LANNOTRA
{
	/// <summary>
	/// Window of the I-8088W (8 PWM outputs, 8 DI) in slot slotIndex of the controller: a 50 ms
	/// timer reads the inputs and the running channels; frequency and duty are set per channel.
	/// </summary>
	public class frmI8088W : Form
	{
		private const int chCount = 8;
		public CIO gIO = null;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		/// <summary>
		/// The pac8088W calls take the slot as a byte, so slotLocate is narrowed here.
		/// </summary>
		private byte slotIndex = 0;
		private FormUICtrl uiCtrl = null;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		private StatusBar sbar;
		private Label lbCh, lbFreq, lbDuty, lbRun, lbDIHex;
		private Button btnSet;
		private TextBox[] txtFreq = new TextBox[chCount];
		private TextBox[] txtDuty = new TextBox[chCount];
		private CheckBox[] ckRun = new CheckBox[chCount];
		private Label[] lbDI = new Label[chCount];

		public frmI8088W(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = (byte)io.slotLocate;
			InitializeComponent();
			InitCh();
			// Fills the fields from the module, so the form opens showing the settings the module
			// already holds.
			LoadPWM();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.sbar = new StatusBar();
			this.lbCh = new Label();
			this.lbFreq = new Label();
			this.lbDuty = new Label();
			this.lbRun = new Label();
			this.lbDIHex = new Label();
			this.btnSet = new Button();
			this.SuspendLayout();
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.lbCh.Location = new Point(12, 12);
			this.lbCh.Name = "lbCh";
			this.lbCh.Size = new Size(70, 20);
			this.lbCh.Text = "Channel";
			this.lbFreq.Location = new Point(90, 12);
			this.lbFreq.Name = "lbFreq";
			this.lbFreq.Size = new Size(110, 20);
			this.lbFreq.Text = "Frequency (Hz)";
			this.lbDuty.Location = new Point(210, 12);
			this.lbDuty.Name = "lbDuty";
			this.lbDuty.Size = new Size(90, 20);
			this.lbDuty.Text = "Duty (%)";
			this.lbRun.Location = new Point(310, 12);
			this.lbRun.Name = "lbRun";
			this.lbRun.Size = new Size(60, 20);
			this.lbRun.Text = "Start";
			this.lbDIHex.BackColor = Color.DimGray;
			this.lbDIHex.ForeColor = Color.White;
			this.lbDIHex.Location = new Point(390, 12);
			this.lbDIHex.Name = "lbDIHex";
			this.lbDIHex.Size = new Size(70, 20);
			this.btnSet.Location = new Point(90, 270);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new Size(210, 25);
			this.btnSet.Text = "Set Frequency and Duty";
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			this.sbar.Name = "sbar";
			this.sbar.Text = "";
			this.ClientSize = new Size(480, 330);
			this.Controls.AddRange(new Control[] { this.lbCh, this.lbFreq, this.lbDuty, this.lbRun, this.lbDIHex, this.btnSet, this.sbar });
			this.Font = new Font("Tahoma", 9F);
			this.Name = "frmI8088W";
			this.Text = "frmI8088W";
			this.Load += new System.EventHandler(this.frmI8088W_Load);
			this.Activated += new System.EventHandler(this.frmI8088W_Activated);
			this.Closing += new CancelEventHandler(this.frmI8088W_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>One row a channel: its frequency, duty, start box and DI label.</summary>
		private void InitCh()
		{
			for (int i = 0; i < chCount; i++)
			{
				// Rows are 28 pixels apart from y 40, so channel 7 sits at 236, above the button
				// at 270.
				int top = 40 + i * 28;
				Label lb = new Label { Text = "PWM " + i, Location = new Point(12, top), Size = new Size(70, 20) };
				txtFreq[i] = new TextBox { Name = "txtFreq" + i, Location = new Point(90, top), Size = new Size(110, 20) };
				txtDuty[i] = new TextBox { Name = "txtDuty" + i, Location = new Point(210, top), Size = new Size(90, 20) };
				ckRun[i] = new CheckBox { Name = "ckRun" + i, Tag = i, Location = new Point(310, top), Size = new Size(60, 20) };
				ckRun[i].Click += new EventHandler(this.ckRun_Click);
				lbDI[i] = new Label { Text = "DI" + i, Location = new Point(390, top), Size = new Size(70, 20), TextAlign = ContentAlignment.MiddleCenter };
				this.Controls.AddRange(new Control[] { lb, txtFreq[i], txtDuty[i], ckRun[i], lbDI[i] });
			}
		}

		/// <summary>Frequency and duty of every channel, as the module holds them.</summary>
		private void LoadPWM()
		{
			for (int i = 0; i < chCount; i++)
			{
				txtFreq[i].Text = pac8088W.GetPWMFrequency(slotIndex, i).ToString();
				// Duty is shown with one decimal, matching the 0.1 % step that btnSet_Click
				// accepts.
				txtDuty[i].Text = pac8088W.GetPWMDuty(slotIndex, i).ToString("0.0");
			}
		}

		private void ReadVal()
		{
			byte di = pac8088W.ReadDI(slotIndex);
			uint run = pac8088W.GetPWMStatus(slotIndex);
			// Shows the input byte as two hex digits: 0x05 gives "05h" and lights DI0 and DI2.
			lbDIHex.Text = string.Format("{0:X2}h", di);
			for (int i = 0; i < chCount; i++)
			{
				// Bit i of the byte is input i; a set bit turns the label light green with black
				// text.
				bool on = ((di >> i) & 1) == 1;
				lbDI[i].BackColor = on ? Color.FromArgb(128, 255, 128) : Color.Black;
				lbDI[i].ForeColor = on ? Color.Black : Color.White;
				// Each tick overwrites the start boxes with the module's state, so they always
				// mirror the outputs that are running.
				ckRun[i].Checked = ((run >> i) & 1) == 1;
			}
		}

		/// <summary>Starts the checked channels and stops the others.</summary>
		private void ckRun_Click(object sender, EventArgs e)
		{
			// Builds the mask from all eight boxes, not just the clicked one: with channels 0 and
			// 3 checked it is 0x09.
			uint en = 0;
			for (int i = 0; i < chCount; i++)
				if (ckRun[i].Checked) en |= (uint)1 << i;
			pac8088W.SetPWMStart(slotIndex, en);
		}

		/// <summary>
		/// Writes frequency (1 ~ 500000 Hz) and duty (0.1 ~ 99.9 %) of every channel; a field out
		/// of range stops before that channel is written, with a message naming it.
		/// </summary>
		private void btnSet_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < chCount; i++)
			{
				uint freq;
				float duty;
				// Both limits are inclusive; text that does not parse is refused like an
				// out-of-range value.
				if (!uint.TryParse(txtFreq[i].Text.Trim(), out freq) || freq < 1 || freq > 500000)
				{
					MessageBox.Show("Frequency must be 1 ~ 500000 Hz", "PWM " + i);
					return;
				}
				// float.TryParse uses the current culture, so the decimal separator follows the
				// system settings.
				if (!float.TryParse(txtDuty[i].Text.Trim(), out duty) || duty < 0.1f || duty > 99.9f)
				{
					MessageBox.Show("Duty must be 0.1 ~ 99.9 %", "PWM " + i);
					return;
				}
				// Channels before a refused one are already written and keep their new values; the
				// read-back below then does not run.
				pac8088W.SetPWMFrequency(slotIndex, i, freq);
				pac8088W.SetPWMDuty(slotIndex, i, duty);
			}
			// Reads back every channel, so the fields show what the module accepted.
			LoadPWM();
			sbar.Text = "Frequency and duty set";
		}

		private void frmI8088W_Load(object sender, EventArgs e)
		{
			Text = "I-8088W at Slot " + slotIndex + "  Firmware version :" + pac8088W.GetFirmwareVersion(slotIndex);
			timer1.Interval = 50;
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

		private void timer1_Tick(object sender, EventArgs e)
		{
			ReadVal();
		}

		private void frmI8088W_Activated(object sender, EventArgs e)
		{
		}

		private void frmI8088W_Closing(object sender, CancelEventArgs e)
		{
			// Stopping the timer first prevents another read after the form starts closing.
			timer1.Enabled = false;
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
		}

		public void UI_Activated()
		{
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			if (updateCount >= 3) gotFocus = true;
		}

		/// <summary>
		/// Times a fixed 5 ms sleep with gIO.GetTicks and holds gIO.updateFinished false during it;
		/// the elapsed ticks go to gIO.oneLoopTime and are returned cut to uint.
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
