/*
 * Drives one I-8K digital module through PAC_IO, using a handle opened at Load and closed at
 * Closing. The constructor builds the fixed layout, then one label per DI channel and one check
 * box per DO channel, sized from gIO.module. A 100 ms timer calls ReadDIO, which reads DO and DI
 * back, refreshes the hex labels and bit controls, and resets the doBit cache from the DO word.
 * The check-box handler and the hex write both write the full DO word and then call ReadDIO.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PACNET;

namespace LANNOTRA
{
	/// <summary>
	/// Panel for one I-8K digital I/O module in slot slotIndex of the controller; a timer polls DI
	/// and DO. An output is toggled by its check box, or all outputs are written as a hex word.
	/// </summary>
	public class frm8KDIO : Form
	{
		public frm8KDIO(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = io.slotLocate;
			InitializeComponent();
			// InitializeComponent must run first: InitDI and InitDO place their controls below
			// lbDIHex and lbDOHex.
			if (gIO.module.diCh > 0) InitDI(gIO.module.diCh);
			// A zero count leaves lbDI, or btnDO and doBit, null. ReadDIO checks the same counts
			// before it touches them.
			if (gIO.module.doCh > 0) InitDO(gIO.module.doCh);
		}

		private System.Windows.Forms.Timer timer1;
		private StatusBar sbar;
		private Label label8;
		private TextBox txtSlot;
		private Label lbReadDI;
		private Label lbDIHex;
		private Label lbDOBit;
		private Label lbDOHex;
		private TextBox txtDO;
		private Button btnWriteDO;
		private CheckBox[] btnDO;
		private Label[] lbDI;
		private byte[] doBit;
		private int updateCount = 0;
		public CIO gIO = null;
		public bool updateFinished = true;
		private double startLoopTime = 0;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private short slotIndex = 0;
		/// <summary>
		/// Opened in Load, passed to every PAC_IO call, and closed in Closing.
		/// </summary>
		private IntPtr hPort;
		private FormUICtrl uiCtrl = null;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm8KDIO));
			this.timer1 = new System.Windows.Forms.Timer();
			this.sbar = new System.Windows.Forms.StatusBar();
			this.label8 = new System.Windows.Forms.Label();
			this.txtSlot = new System.Windows.Forms.TextBox();
			this.lbReadDI = new System.Windows.Forms.Label();
			this.lbDIHex = new System.Windows.Forms.Label();
			this.lbDOBit = new System.Windows.Forms.Label();
			this.lbDOHex = new System.Windows.Forms.Label();
			this.txtDO = new System.Windows.Forms.TextBox();
			this.btnWriteDO = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.sbar.Location = new System.Drawing.Point(0, 276);
			this.sbar.Name = "sbar";
			this.sbar.Size = new System.Drawing.Size(520, 24);
			this.sbar.Text = "";
			this.label8.Location = new System.Drawing.Point(7, 8);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(45, 18);
			this.label8.Text = "Slot";
			this.txtSlot.Location = new System.Drawing.Point(58, 5);
			this.txtSlot.Name = "txtSlot";
			this.txtSlot.ReadOnly = true;
			this.txtSlot.Size = new System.Drawing.Size(50, 23);
			this.lbReadDI.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbReadDI.Location = new System.Drawing.Point(7, 45);
			this.lbReadDI.Name = "lbReadDI";
			this.lbReadDI.Size = new System.Drawing.Size(113, 23);
			this.lbReadDI.Text = "DI Status";
			this.lbDIHex.BackColor = System.Drawing.Color.DimGray;
			this.lbDIHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbDIHex.ForeColor = System.Drawing.Color.White;
			this.lbDIHex.Location = new System.Drawing.Point(130, 45);
			this.lbDIHex.Name = "lbDIHex";
			this.lbDIHex.Size = new System.Drawing.Size(129, 21);
			this.lbDIHex.Text = "0x0";
			this.lbDIHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbDOBit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbDOBit.Location = new System.Drawing.Point(7, 200);
			this.lbDOBit.Name = "lbDOBit";
			this.lbDOBit.Size = new System.Drawing.Size(113, 23);
			this.lbDOBit.Text = "DO Bit Status";
			this.lbDOHex.BackColor = System.Drawing.Color.DimGray;
			this.lbDOHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lbDOHex.ForeColor = System.Drawing.Color.White;
			this.lbDOHex.Location = new System.Drawing.Point(130, 200);
			this.lbDOHex.Name = "lbDOHex";
			this.lbDOHex.Size = new System.Drawing.Size(129, 21);
			this.lbDOHex.Text = "0x0";
			this.lbDOHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.txtDO.Location = new System.Drawing.Point(280, 199);
			this.txtDO.Name = "txtDO";
			this.txtDO.Size = new System.Drawing.Size(89, 23);
			this.btnWriteDO.Location = new System.Drawing.Point(380, 198);
			this.btnWriteDO.Name = "btnWriteDO";
			this.btnWriteDO.Size = new System.Drawing.Size(110, 25);
			this.btnWriteDO.Text = "Write DO (hex)";
			this.btnWriteDO.Click += new System.EventHandler(this.btnWriteDO_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(520, 300);
			this.Controls.Add(this.sbar);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtSlot);
			this.Controls.Add(this.lbReadDI);
			this.Controls.Add(this.lbDIHex);
			this.Controls.Add(this.lbDOBit);
			this.Controls.Add(this.lbDOHex);
			this.Controls.Add(this.txtDO);
			this.Controls.Add(this.btnWriteDO);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm8KDIO";
			this.Text = "frm8KDIO";
			this.Load += new System.EventHandler(this.frm8KDIO_Load);
			this.Activated += new System.EventHandler(this.frm8KDIO_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm8KDIO_Closing);
			this.ResumeLayout(false);
		}

		private void InitDI(int diCh)
		{
			lbDI = new Label[diCh];
			for (int i = 0; i < diCh; i++)
			{
				lbDI[i] = new Label();
				lbDI[i].Size = new Size(40, 18);
				lbDI[i].Name = "DI" + i.ToString();
				lbDI[i].Text = "CH:" + i.ToString();
				lbDI[i].ForeColor = Color.White;
				lbDI[i].BackColor = Color.DarkGreen;
				// Eight labels per row.
				lbDI[i].Location = new Point(20 + (i % 8) * 55, lbDIHex.Bottom + 10 + (i / 8) * 25);
				this.Controls.Add(lbDI[i]);
			}
			// The DO rows follow the last DI row.
			int shift = lbDI[diCh - 1].Bottom + 30 - lbDOBit.Top;
			// InitDO reads lbDOBit.Bottom, so moving the DO controls here puts the check boxes
			// under the DI grid. With lbDIHex at top 45 and height 21, ten channels make a last
			// label spanning 101-119, so shift is 119 + 30 - 200 = -51 and the DO block moves up.
			foreach (Control c in new Control[] { lbDOBit, lbDOHex, txtDO, btnWriteDO }) c.Top += shift;
		}

		private void InitDO(int doCh)
		{
			// Holds one byte per channel, each 0 or 1. ReadDIO replaces it from the read-back
			// word, so when a write is built only the clicked bit differs from the hardware.
			doBit = new byte[doCh];
			btnDO = new CheckBox[doCh];
			for (int i = 0; i < doCh; i++)
			{
				btnDO[i] = new CheckBox();
				btnDO[i].Size = new Size(45, 22);
				btnDO[i].Name = "DO" + i.ToString();
				btnDO[i].Text = i.ToString();
				btnDO[i].Location = new Point(20 + (i % 8) * 60, lbDOBit.Bottom + 10 + (i / 8) * 28);
				btnDO[i].Click += new EventHandler(this.DOButtonHandler);
				this.Controls.Add(btnDO[i]);
			}
		}

		private void DOButtonHandler(object sender, EventArgs e)
		{
			// The channel index is parsed from the control name "DO<n>" set in InitDO; only the
			// clicked bit flips, the others keep the values last read back.
			short ch = System.Convert.ToInt16(((CheckBox)sender).Name.Substring(2));
			doBit[ch] = (byte)(1 - doBit[ch]);
			// The whole DO word packed from doBit is written, not a single channel.
			PAC_IO.WriteDO(hPort, slotIndex, gIO.module.doCh, Var.BitToLong(doBit, gIO.module.doCh));
			ReadDIO();
		}

		private void btnWriteDO_Click(object sender, EventArgs e)
		{
			uint val = 0;
			// All ones for doCh bits: 8 channels give FF and 16 give FFFF. The ulong shift keeps
			// 32 channels from wrapping to zero.
			ulong max = (1UL << gIO.module.doCh) - 1;
			try
			{
				// Base-16 conversion throws on a bad digit or on a value above FFFFFFFF, and that
				// error goes to EventCenter.Raise rather than a message box.
				if (txtDO.Text.Trim() != "") val = Convert.ToUInt32(txtDO.Text.Trim(), 16);
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Write DO error");
				return;
			}
			// Blank text skips conversion and leaves val at 0, so it is refused here instead of
			// clearing every output.
			if (txtDO.Text.Trim() == "" || val > max)
			{
				MessageBox.Show("0 ~ " + max.ToString("X") + "h", "Out of range");
				return;
			}
			PAC_IO.WriteDO(hPort, slotIndex, gIO.module.doCh, val);
			ReadDIO();
		}

		private void frm8KDIO_Load(object sender, System.EventArgs e)
		{
			txtSlot.Text = slotIndex.ToString();
			this.Text = gIO.module.ID;
			// The handle is opened before the timer starts because every ReadDIO tick passes it.
			hPort = UART.Open("");
			if (gIO.module.diCh == 0)
			{
				lbReadDI.Visible = false;
				lbDIHex.Visible = false;
			}
			if (gIO.module.doCh == 0)
			{
				foreach (Control c in new Control[] { lbDOBit, lbDOHex, txtDO, btnWriteDO }) c.Visible = false;
			}
			timer1.Interval = 100;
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

		private static string HexText(uint val, int ch)
		{
			// Hex width grows with channel count: two digits up to 8 channels, four up to 16.
			return ch <= 8 ? string.Format("{0:X2}h", val) : ch <= 16 ? string.Format("{0:X4}h", val) : string.Format("{0:X8}h", val);
		}

		private void ReadDIO()
		{
			uint doVal = 0, diVal = 0;
			if (gIO.module.doCh > 0)
			{
				PAC_IO.ReadDO(hPort, slotIndex, gIO.module.doCh, ref doVal);
				// The toggle cache follows the read-back, so a click toggles the actual output.
				doBit = Utility.ToBitArray(doVal, gIO.module.doCh);
				lbDOHex.Text = HexText(doVal, gIO.module.doCh);
				// The boxes mirror the read-back, so a box whose click did not change the output
				// returns to the hardware state on the next tick.
				for (int i = 0; i < gIO.module.doCh; i++) btnDO[i].Checked = doBit[i] == 1;
			}
			if (gIO.module.diCh > 0)
			{
				PAC_IO.ReadDI(hPort, slotIndex, gIO.module.diCh, ref diVal);
				byte[] diBytes = Utility.ToBitArray(diVal, gIO.module.diCh);
				lbDIHex.Text = HexText(diVal, gIO.module.diCh);
				for (int i = 0; i < gIO.module.diCh; i++)
				{
					lbDI[i].ForeColor = diBytes[i] == 1 ? Color.Black : Color.White;
					lbDI[i].BackColor = diBytes[i] == 1 ? Color.FromArgb(128, 255, 128) : Color.Black;
				}
			}
		}

		public CIO GetIO()
		{
			return gIO;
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

		public uint RunMonitor()
		{
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			// No I/O runs here, since the timer does the polling. The reported loop time is
			// roughly this 5 ms sleep.
			System.Threading.Thread.Sleep(5);
			gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
			gIO.updateFinished = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

		public void UI_Activated()
		{
			frm8KDIO_Activated(this, EventArgs.Empty);
		}

		private void frm8KDIO_Activated(object sender, System.EventArgs e)
		{
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.Show();
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			if (updateCount >= 3) gotFocus = true;
		}

		private void frm8KDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer stops before the port closes so no tick reads through a closed handle.
			timer1.Enabled = false;
			UART.Close(hPort);
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			ReadDIO();
		}
	}
}
