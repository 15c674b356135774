/*
 * Shows and sets the 8 counter or frequency channels of one module. The constructor lays out the
 * header controls, builds one row per channel, reads each channel's mode into curMode and the
 * combo boxes, and loads the low-pass filter width. ReadVal then reads each channel according to
 * curMode, either as a frequency or as a raw count. It also keeps a running max and min per
 * channel. Setting modes, resetting or clearing a channel raises its resetFlag, and the next
 * ReadVal starts max and min again from that reading.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using pac;

namespace LANNOTRA
{
	/// <summary>
	/// The rest of frmI8084W (8 counter/frequency channels of the I-8084W in slot slotIndex): the
	/// controls, the constructor and the handlers that the other piece and I8084W call.
	/// </summary>
	public partial class frmI8084W
	{
		private const int chCount = 8;
		/// <summary>
		/// This is the index of "Frequency" in modes, matched against the mode number the module
		/// reports.
		/// </summary>
		private const int freqMode = 2;
		public CIO gIO = null;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		private StatusBar sbar;
		private Label lbCh, lbModeT, lbVal, lbAcc, lbMax, lbMin, lbLPF;
		private Button btnSetMode, btnReset, btnClear, btnLPF;
		private TextBox txtLPF;
		/// <summary>
		/// Holds the mode the module reported, not the combo selection; ReadVal branches on it.
		/// </summary>
		private int[] curMode = new int[chCount];
		private Label[] lbMode = new Label[chCount];
		private ComboBox[] cboMode = new ComboBox[chCount];
		private TextBox[] txtVal = new TextBox[chCount];
		private TextBox[] txtAcc = new TextBox[chCount];
		private TextBox[] txtMax = new TextBox[chCount];
		private TextBox[] txtMin = new TextBox[chCount];
		private static readonly string[] modes = { "Pulse/Dir", "Up/Down", "Frequency", "Up Counter" };

		/// <summary>
		/// ShowMode needs the rows from InitCh, and LoadLPF needs txtLPF from InitializeComponent,
		/// so this order must stay.
		/// </summary>
		public frmI8084W(CIO io)
		{
			gIO = io;
			slotIndex = io.slotLocate;
			InitializeComponent();
			InitCh();
			ShowMode();
			LoadLPF();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private Label NewLabel(string name, string text, int x, int y, int w)
		{
			return new Label { Name = name, Text = text, Location = new Point(x, y), Size = new Size(w, 20) };
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.sbar = new StatusBar { Name = "sbar", Text = "" };
			this.lbCh = NewLabel("lbCh", "Channel", 12, 12, 60);
			this.lbModeT = NewLabel("lbModeT", "Mode", 75, 12, 200);
			this.lbVal = NewLabel("lbVal", "Value", 280, 12, 90);
			this.lbAcc = NewLabel("lbAcc", "Frequency (accurate)", 375, 12, 130);
			this.lbMax = NewLabel("lbMax", "Max", 510, 12, 130);
			this.lbMin = NewLabel("lbMin", "Min", 645, 12, 130);
			this.lbLPF = NewLabel("lbLPF", "Low pass filter (us)", 12, 290, 140);
			this.txtLPF = new TextBox { Name = "txtLPF", Location = new Point(155, 288), Size = new Size(80, 20) };
			this.btnLPF = new Button { Name = "btnLPF", Text = "Set Filter", Location = new Point(245, 286), Size = new Size(100, 25) };
			this.btnSetMode = new Button { Name = "btnSetMode", Text = "Set Mode", Location = new Point(75, 255), Size = new Size(100, 25) };
			this.btnReset = new Button { Name = "btnReset", Text = "Reset Max/Min", Location = new Point(510, 255), Size = new Size(130, 25) };
			this.btnClear = new Button { Name = "btnClear", Text = "Clear Counter", Location = new Point(280, 255), Size = new Size(120, 25) };
			this.SuspendLayout();
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.btnLPF.Click += new System.EventHandler(this.btnLPF_Click);
			this.btnSetMode.Click += new System.EventHandler(this.btnSetMode_Click);
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.ClientSize = new Size(790, 345);
			this.Controls.AddRange(new Control[] { lbCh, lbModeT, lbVal, lbAcc, lbMax, lbMin, lbLPF, txtLPF, btnLPF, btnSetMode, btnReset, btnClear, sbar });
			this.Font = new Font("Tahoma", 9F);
			this.Name = "frmI8084W";
			this.Text = "frmI8084W";
			this.Load += new System.EventHandler(this.frmI8084W_Load);
			this.Closing += new CancelEventHandler(this.frmI8084W_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>One row a channel: its mode as read, the mode to set, the value, max and min.</summary>
		private void InitCh()
		{
			// Rows are 26 pixels apart from y 38, so channel 7 sits at 220, above the buttons at
			// 255.
			for (int i = 0; i < chCount; i++)
			{
				int top = 38 + i * 26;
				lbMode[i] = NewLabel("lbMode" + i, "", 75, top, 80);
				cboMode[i] = new ComboBox { Name = "cboMode" + i, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, top), Size = new Size(110, 20) };
				cboMode[i].Items.AddRange(modes);
				txtVal[i] = new TextBox { Name = "txtVal" + i, ReadOnly = true, Location = new Point(280, top), Size = new Size(90, 20) };
				txtAcc[i] = new TextBox { Name = "txtAcc" + i, ReadOnly = true, Location = new Point(375, top), Size = new Size(130, 20) };
				txtMax[i] = new TextBox { Name = "txtMax" + i, ReadOnly = true, Location = new Point(510, top), Size = new Size(130, 20) };
				txtMin[i] = new TextBox { Name = "txtMin" + i, ReadOnly = true, Location = new Point(645, top), Size = new Size(130, 20) };
				this.Controls.AddRange(new Control[] { NewLabel("lbCh" + i, "CH" + i, 12, top, 60), lbMode[i], cboMode[i], txtVal[i], txtAcc[i], txtMax[i], txtMin[i] });
			}
		}

		/// <summary>The mode of every channel as the module holds it.</summary>
		private void ShowMode()
		{
			for (int i = 0; i < chCount; i++)
			{
				int mode = 0;
				pac8084W.ReadChannelMode(slotIndex, i, ref mode);
				curMode[i] = mode;
				// A mode outside the list is still stored in curMode but leaves the combo and
				// label as they were; ReadVal then reads that channel as a counter.
				if (mode >= 0 && mode < modes.Length)
				{
					cboMode[i].SelectedIndex = mode;
					lbMode[i].Text = modes[mode];
				}
			}
		}

		private void LoadLPF()
		{
			int us = 0;
			pac8084W.GetLowPassFilter(slotIndex, ref us);
			txtLPF.Text = us.ToString();
		}

		/// <summary>
		/// Reads every channel: a frequency channel its frequency (whole and accurate), a counter
		/// channel its count; max and min run from the last reset of the channel.
		/// </summary>
		private void ReadVal()
		{
			for (int ch = 0; ch < chCount; ch++)
			{
				// Channels with no selected mode are skipped; this happens when the module never
				// reported a mode in the list.
				if (cboMode[ch].SelectedIndex < 0) continue;
				if (curMode[ch] == freqMode)
				{
					float f = 0, fa = 0;
					pac8084W.ReadFreq(slotIndex, ch, ref f);
					pac8084W.ReadFreqAccuracy(slotIndex, ch, ref fa);
					// After a reset, max and min both start from this reading, so values from
					// before the reset or from another mode are dropped.
					if (resetFlag[ch])
					{
						maxFreq[ch] = minFreq[ch] = f;
						maxFreqAccuracy[ch] = minFreqAccuracy[ch] = fa;
						resetFlag[ch] = false;
					}
					maxFreq[ch] = Math.Max(maxFreq[ch], f);
					minFreq[ch] = Math.Min(minFreq[ch], f);
					maxFreqAccuracy[ch] = Math.Max(maxFreqAccuracy[ch], fa);
					minFreqAccuracy[ch] = Math.Min(minFreqAccuracy[ch], fa);
					txtVal[ch].Text = f.ToString("0");
					txtAcc[ch].Text = fa.ToString("0.000");
					// The max and min columns show the whole frequency with the accurate one in
					// brackets, for example "1000 (999.874)".
					txtMax[ch].Text = maxFreq[ch].ToString("0") + " (" + maxFreqAccuracy[ch].ToString("0.000") + ")";
					txtMin[ch].Text = minFreq[ch].ToString("0") + " (" + minFreqAccuracy[ch].ToString("0.000") + ")";
				}
				else
				{
					// In every mode except frequency the channel is read as an unsigned raw count.
					uint raw = 0;
					pac8084W.ReadCounter(slotIndex, ch, ref raw);
					if (resetFlag[ch])
					{
						maxRaw[ch] = minRaw[ch] = raw;
						resetFlag[ch] = false;
					}
					maxRaw[ch] = Math.Max(maxRaw[ch], raw);
					minRaw[ch] = Math.Min(minRaw[ch], raw);
					txtVal[ch].Text = raw.ToString();
					// The accurate column is only meaningful in frequency mode, so it is blanked
					// here.
					txtAcc[ch].Text = "";
					txtMax[ch].Text = maxRaw[ch].ToString();
					txtMin[ch].Text = minRaw[ch].ToString();
				}
			}
		}

		private void btnSetMode_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < chCount; i++)
			{
				// A channel with no selection keeps its mode in the module.
				if (cboMode[i].SelectedIndex < 0) continue;
				pac8084W.SetChannelMode(slotIndex, i, cboMode[i].SelectedIndex);
				// The old max and min measured another quantity, so they restart on the next read.
				resetFlag[i] = true;
			}
			// Reads the modes back into curMode, so ReadVal follows what the module actually took.
			ShowMode();
			sbar.Text = "Mode set";
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			// Only raises the flags; the values restart at the next ReadVal.
			for (int i = 0; i < chCount; i++) resetFlag[i] = true;
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < chCount; i++)
			{
				// Zeroes the module's counter and restarts max and min, so the stale extremes are
				// dropped.
				pac8084W.ClearCounter(slotIndex, i);
				resetFlag[i] = true;
			}
		}

		/// <summary>The low-pass filter width, 1 ~ 32767 us; other text is refused with a message.</summary>
		private void btnLPF_Click(object sender, EventArgs e)
		{
			int us;
			// Text that does not parse is refused just like a number outside 1 to 32767.
			if (!int.TryParse(txtLPF.Text.Trim(), out us) || us < 1 || us > 32767)
			{
				MessageBox.Show("Low pass filter must be 1 ~ 32767 us", "Low Pass Filter");
				return;
			}
			pac8084W.SetLowPassFilter(slotIndex, us);
			// Reads the width back, so the box shows the value the module holds.
			LoadLPF();
		}

		private void frmI8084W_Load(object sender, EventArgs e)
		{
			Text = "I-8084W at Slot " + slotIndex + "  Firmware version :" + pac8084W.GetFirmwareVersion(slotIndex);
			// Reads every 100 ms, on the timer.
			timer1.Interval = 100;
			timer1.Enabled = true;
			RunMonitor();
			GetUIText();
			if (!gIO.LangSaved)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			LoadUIText();
		}

		public void UI_Activated()
		{
			// Any state other than Normal, maximized included, is restored before activation.
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			// The flag turns true on the third activation.
			if (updateCount >= 3) gotFocus = true;
		}
	}
}
