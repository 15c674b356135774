/*
 * Drives an I-8014W analog input card in a local slot through the pac8014W library, with a range
 * combo box and a value label per channel. Ranges are read when the form is created and again
 * after Set Range. A 200 ms timer reads every channel while the form is open. RunMonitor does no
 * I/O of its own; it only times a short sleep and reports the pass as finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using pac_i8014WNet;

namespace LANNOTRA
{
	/// <summary>
	/// Window of the I-8014W analog input module in slot slotIndex of the controller: each
	/// channel's input range, and its value read on every timer tick.
	/// </summary>
	public class frmI8014W : System.Windows.Forms.Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		private byte slotIndex = 0;
		private FormUICtrl uiCtrl;
		/// <summary>
		/// The list position is the gain code sent to and read from the library: index 0 is +/-10 V
		/// and index 4 is +/-20 mA.
		/// </summary>
		private string[] ranges = { "+/-10 V", "+/-5 V", "+/-2.5 V", "+/-1.25 V", "+/-20 mA" };

		private System.Windows.Forms.Label[] lbCh;
		private System.Windows.Forms.Label[] lbAI;
		private System.Windows.Forms.ComboBox[] cboRange;
		private System.Windows.Forms.Button btnSetRange;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Timer timer1;

		public frmI8014W(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			// The slot is taken from slotLocate, cut to a byte, and used for every library call.
			slotIndex = (byte)io.slotLocate;
			InitializeComponent();
			// This must come after InitializeComponent, because it fills the combo boxes created
			// there.
			GetRange();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer1.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			int n = gIO.module.aiCh;
			lbCh = new Label[n];
			lbAI = new Label[n];
			cboRange = new ComboBox[n];
			this.timer1 = new System.Windows.Forms.Timer();
			this.btnSetRange = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(60, 8);
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.Name = "label1";
			this.label1.Text = "Input Range";
			this.label2.Location = new System.Drawing.Point(190, 8);
			this.label2.Size = new System.Drawing.Size(90, 20);
			this.label2.Name = "label2";
			this.label2.Text = "Value";
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			for (int i = 0; i < n; i++)
			{
				lbCh[i] = new Label();
				lbCh[i].Location = new Point(10, 32 + i * 26);
				lbCh[i].Size = new Size(48, 20);
				lbCh[i].Name = "lbCh" + i;
				lbCh[i].Text = "CH" + i;
				cboRange[i] = new ComboBox();
				cboRange[i].DropDownStyle = ComboBoxStyle.DropDownList;
				cboRange[i].Items.AddRange(ranges);
				cboRange[i].Location = new Point(60, 30 + i * 26);
				cboRange[i].Size = new Size(120, 21);
				cboRange[i].Name = "cboRange" + i;
				lbAI[i] = new Label();
				lbAI[i].BorderStyle = BorderStyle.Fixed3D;
				lbAI[i].TextAlign = ContentAlignment.MiddleRight;
				lbAI[i].Location = new Point(190, 32 + i * 26);
				lbAI[i].Size = new Size(90, 20);
				lbAI[i].Name = "lbAI" + i;
				this.Controls.Add(lbCh[i]);
				this.Controls.Add(cboRange[i]);
				this.Controls.Add(lbAI[i]);
			}
			this.btnSetRange.Location = new System.Drawing.Point(60, 40 + n * 26);
			this.btnSetRange.Size = new System.Drawing.Size(120, 26);
			this.btnSetRange.Name = "btnSetRange";
			this.btnSetRange.Text = "Set Range";
			this.btnSetRange.Click += new System.EventHandler(this.btnSetRange_Click);
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(300, 80 + n * 26);
			this.Controls.Add(this.btnSetRange);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmI8014W";
			this.Text = "frmI8014W";
			this.Load += new System.EventHandler(this.frmI8014W_Load);
			this.Activated += new System.EventHandler(this.frmI8014W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmI8014W_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>Shows each channel's range as the module holds it; an unknown code leaves the box empty.</summary>
		private void GetRange()
		{
			for (int i = 0; i < cboRange.Length; i++)
			{
				short gain = pac8014W.GetGain(slotIndex, i);
				cboRange[i].SelectedIndex = (gain >= 0 && gain < ranges.Length) ? gain : -1;
			}
		}

		private void btnSetRange_Click(object sender, System.EventArgs e)
		{
			// Every channel is checked before any write, so one missing selection leaves all the
			// ranges unchanged.
			for (int i = 0; i < cboRange.Length; i++)
			{
				if (cboRange[i].SelectedIndex < 0)
				{
					MessageBox.Show("Select the input range of CH" + i, gIO.module.ID);
					return;
				}
			}
			for (int i = 0; i < cboRange.Length; i++)
				pac8014W.SetGain(slotIndex, i, (short)cboRange[i].SelectedIndex);
			// This shows what the card actually holds after the writes.
			GetRange();
			ReadAI();
		}

		private void ReadAI()
		{
			for (int i = 0; i < lbAI.Length; i++)
			{
				float v = pac8014W.ReadAI(slotIndex, i);
				// The value is shown with four decimals in the invariant culture, so 2.5 shows as
				// 2.5000 with a dot on any locale.
				lbAI[i].Text = v.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		private void frmI8014W_Load(object sender, System.EventArgs e)
		{
			this.Text = "I-8014W at Slot " + slotIndex + "  Firmware version :" + pac8014W.GetFirmwareVersion(slotIndex);
			ReadAI();
			// The timer starts after the first read, and each Tick reads all channels again on the
			// UI thread.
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
			ReadAI();
		}

		private void frmI8014W_Activated(object sender, System.EventArgs e)
		{
			UI_Activated();
		}

		private void frmI8014W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer stops first, so no reads run once closing has begun.
			timer1.Enabled = false;
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
		}

		public void UI_Activated()
		{
			// Only a minimized window is restored; a maximized one stays as it is.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			if (updateCount >= 3) gotFocus = true;
		}

		public uint RunMonitor()
		{
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			// The pass is just a 5 ms sleep; the module reads run on timer1 instead.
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
