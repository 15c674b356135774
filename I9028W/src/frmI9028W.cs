/*
 * Writes and reads back the analog outputs of an I-9028 module through PAC_IO, with one row per
 * channel sized from gIO.module.aoCh. Load opens the UART handle, fills the entry boxes, and
 * starts a 200 ms timer that refreshes the read-back labels. Each Set button carries its channel
 * in Tag. The value is range-checked before WriteAO and read back right after.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PACNET;

namespace LANNOTRA
{
	/// <summary>
	/// Window of the I-9028 analog output module in slot slotIndex of the controller: a value to
	/// write on each channel, and the outputs read back on every timer tick.
	/// </summary>
	public class frmI9028W : System.Windows.Forms.Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		private short slotIndex = 0;
		private IntPtr hPort;
		private FormUICtrl uiCtrl;

		private System.Windows.Forms.Label[] lbCh;
		private System.Windows.Forms.TextBox[] txtAO;
		private System.Windows.Forms.Button[] btnAO;
		private System.Windows.Forms.Label[] lbAO;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Timer timer1;

		public frmI9028W(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = io.slotLocate;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// timer1 is not held in a components container, so it is disposed here directly.
			if (disposing) timer1.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			int n = gIO.module.aoCh;
			lbCh = new Label[n];
			txtAO = new TextBox[n];
			btnAO = new Button[n];
			lbAO = new Label[n];
			this.timer1 = new System.Windows.Forms.Timer();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(60, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 20);
			this.label1.Text = "Output (-10 to +10 V)";
			this.label2.Location = new System.Drawing.Point(250, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 20);
			this.label2.Text = "Read Back";
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			for (int i = 0; i < n; i++)
			{
				lbCh[i] = new Label();
				lbCh[i].Name = "lbCh" + i;
				lbCh[i].Text = "CH" + i;
				lbCh[i].Location = new Point(10, 34 + i * 28);
				lbCh[i].Size = new Size(45, 20);
				txtAO[i] = new TextBox();
				txtAO[i].Name = "txtAO" + i;
				txtAO[i].Location = new Point(60, 32 + i * 28);
				txtAO[i].Size = new Size(100, 21);
				btnAO[i] = new Button();
				btnAO[i].Name = "btnAO" + i;
				btnAO[i].Text = "Set";
				btnAO[i].Tag = i;
				btnAO[i].Location = new Point(170, 30 + i * 28);
				btnAO[i].Size = new Size(60, 25);
				btnAO[i].Click += new System.EventHandler(this.btnAO_Click);
				lbAO[i] = new Label();
				lbAO[i].Name = "lbAO" + i;
				lbAO[i].BorderStyle = BorderStyle.Fixed3D;
				lbAO[i].TextAlign = ContentAlignment.MiddleRight;
				lbAO[i].Location = new Point(250, 34 + i * 28);
				lbAO[i].Size = new Size(90, 20);
				this.Controls.AddRange(new Control[] { lbCh[i], txtAO[i], btnAO[i], lbAO[i] });
			}
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(360, 44 + n * 28);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmI9028W";
			this.Text = "frmI9028W";
			this.Load += new System.EventHandler(this.frmI9028W_Load);
			this.Activated += new System.EventHandler(this.frmI9028W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmI9028W_Closing);
			this.ResumeLayout(false);
		}

		private void btnAO_Click(object sender, System.EventArgs e)
		{
			// Tag holds the channel index, boxed as an int when the row is built, so this unboxing
			// cast matches.
			int ch = (int)((Button)sender).Tag;
			float val;
			// Invariant culture makes "." the decimal separator whatever the system locale. Values
			// below -10 or above 10 are refused before any write.
			if (!float.TryParse(txtAO[ch].Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val) || val < -10f || val > 10f)
			{
				MessageBox.Show("CH" + ch + ": the output must be -10 to +10 V", gIO.module.ID);
				return;
			}
			PAC_IO.WriteAO(hPort, slotIndex, ch, gIO.module.aoCh, val);
			ReadAO();
		}

		private void ReadAO()
		{
			float val = 0;
			for (int i = 0; i < lbAO.Length; i++)
			{
				PAC_IO.ReadAO(hPort, slotIndex, i, gIO.module.aoCh, ref val);
				lbAO[i].Text = val.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		private void frmI9028W_Load(object sender, System.EventArgs e)
		{
			this.Text = gIO.module.ID + " at slot " + slotIndex;
			// Opened before the first ReadAO because every PAC_IO call here passes hPort.
			hPort = UART.Open("");
			float val = 0;
			for (int i = 0; i < txtAO.Length; i++)
			{
				// The entry boxes start at the current outputs, so pressing Set without editing
				// rewrites the same value.
				PAC_IO.ReadAO(hPort, slotIndex, i, gIO.module.aoCh, ref val);
				txtAO[i].Text = val.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
			}
			ReadAO();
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
			ReadAO();
		}

		private void frmI9028W_Activated(object sender, System.EventArgs e)
		{
			UI_Activated();
		}

		private void frmI9028W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			timer1.Enabled = false;
			// The timer stops before the handle closes so no tick reads through a closed port.
			UART.Close(hPort);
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
