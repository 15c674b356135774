/*
 * Shows and drives one analog output module with channels of -10 to +10 V. The constructor builds
 * one row per channel, and Load opens the UART port, reads the outputs and the power-on values and
 * starts a 200 ms timer that keeps re-reading the outputs. A Set button writes one channel, and
 * the power-on button stores every read-back value as that channel's power-on value. The port
 * handle hPort is shared by every read and write, and the closing handler releases it after
 * stopping the timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PACNET;

namespace LANNOTRA
{
	/// <summary>
	/// Panel for the analog output module in slot slotIndex of the controller (I-8024W, -10 ~ +10 V):
	/// writes a channel's output, polls the outputs read back and sets the power-on values.
	/// </summary>
	public class frmI8024W : Form
	{
		/// <summary>
		/// gIO must be set before FormUICtrl is built, and slotIndex must be set before Load,
		/// because every PAC_IO call addresses the module by slotIndex.
		/// </summary>
		public frmI8024W(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = io.slotLocate;
			InitializeComponent();
			// InitializeComponent must run first: InitAO places the channel rows below lbOutput.
			if (gIO.module.aoCh > 0) InitAO(gIO.module.aoCh);
		}

		private System.Windows.Forms.Timer timer1;
		private StatusBar sbar;
		private Label label8;
		private TextBox txtSlot;
		private Label lbOutput;
		private Label lbReadBack;
		private Label lbPowerOn;
		private Button btnPowerOn;
		/// <summary>
		/// These arrays stay null when the module has no analog channels; every loop over them runs
		/// to gIO.module.aoCh, so they are then never indexed.
		/// </summary>
		private TextBox[] txtAO;
		private Button[] btnAO;
		private Label[] lbAO;
		private Label[] lbPO;
		/// <summary>
		/// Counts activations; gotFocus turns true on the third one.
		/// </summary>
		private int updateCount = 0;
		public CIO gIO = null;
		public bool updateFinished = true;
		private double startLoopTime = 0;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private short slotIndex = 0;
		/// <summary>
		/// Opened in the Load handler and closed in the Closing handler; every read and write goes
		/// through it.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmI8024W));
			this.timer1 = new System.Windows.Forms.Timer();
			this.sbar = new System.Windows.Forms.StatusBar();
			this.label8 = new System.Windows.Forms.Label();
			this.txtSlot = new System.Windows.Forms.TextBox();
			this.lbOutput = new System.Windows.Forms.Label();
			this.lbReadBack = new System.Windows.Forms.Label();
			this.lbPowerOn = new System.Windows.Forms.Label();
			this.btnPowerOn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.sbar.Location = new System.Drawing.Point(0, 268);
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
			this.lbOutput.Location = new System.Drawing.Point(80, 40);
			this.lbOutput.Name = "lbOutput";
			this.lbOutput.Size = new System.Drawing.Size(150, 20);
			this.lbOutput.Text = "Output  -10 ~ +10 V";
			this.lbReadBack.Location = new System.Drawing.Point(280, 40);
			this.lbReadBack.Name = "lbReadBack";
			this.lbReadBack.Size = new System.Drawing.Size(100, 20);
			this.lbReadBack.Text = "Read Back";
			this.lbPowerOn.Location = new System.Drawing.Point(390, 40);
			this.lbPowerOn.Name = "lbPowerOn";
			this.lbPowerOn.Size = new System.Drawing.Size(100, 20);
			this.lbPowerOn.Text = "Power On";
			this.btnPowerOn.Location = new System.Drawing.Point(280, 210);
			this.btnPowerOn.Name = "btnPowerOn";
			this.btnPowerOn.Size = new System.Drawing.Size(210, 25);
			this.btnPowerOn.Text = "Read Back as Power On Value";
			this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(520, 292);
			this.Controls.Add(this.sbar);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtSlot);
			this.Controls.Add(this.lbOutput);
			this.Controls.Add(this.lbReadBack);
			this.Controls.Add(this.lbPowerOn);
			this.Controls.Add(this.btnPowerOn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmI8024W";
			this.Text = "frmI8024W";
			this.Load += new System.EventHandler(this.frmI8024W_Load);
			this.Activated += new System.EventHandler(this.frmI8024W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmI8024W_Closing);
			this.ResumeLayout(false);
		}

		private void InitAO(int aoCh)
		{
			txtAO = new TextBox[aoCh];
			btnAO = new Button[aoCh];
			lbAO = new Label[aoCh];
			lbPO = new Label[aoCh];
			for (int i = 0; i < aoCh; i++)
			{
				// lbOutput ends at 40 + 20 = 60, so channel 0 starts at 70, channel 1 at 105 and
				// channel 3 at 175.
				int top = lbOutput.Bottom + 10 + i * 35;
				Label lbCh = new Label();
				lbCh.Text = "CH:" + i.ToString();
				// The extra 3 pixels line the label's text up with the text box beside it.
				lbCh.Location = new Point(10, top + 3);
				lbCh.Width = 60;
				txtAO[i] = new TextBox();
				txtAO[i].Name = "txtAO" + i.ToString();
				txtAO[i].Location = new Point(80, top);
				txtAO[i].Width = 90;
				// The channel is taken from the name "AO<n>".
				btnAO[i] = new Button();
				btnAO[i].Name = "AO" + i.ToString();
				btnAO[i].Text = "Set";
				btnAO[i].Location = new Point(180, top);
				btnAO[i].Width = 60;
				btnAO[i].Click += new EventHandler(this.AOButtonHandler);
				lbAO[i] = new Label();
				lbAO[i].Name = "lbAO" + i.ToString();
				lbPO[i] = new Label();
				lbPO[i].Name = "lbPO" + i.ToString();
				// The read-back and power-on labels share one style, so the two columns line up.
				foreach (Label lb in new Label[] { lbAO[i], lbPO[i] })
				{
					lb.BackColor = Color.DimGray;
					lb.ForeColor = Color.White;
					lb.Font = new Font("Arial", 12F, FontStyle.Bold);
					lb.TextAlign = ContentAlignment.TopCenter;
					lb.Size = new Size(100, 21);
				}
				lbAO[i].Location = new Point(280, top);
				lbPO[i].Location = new Point(390, top);
				this.Controls.AddRange(new Control[] { lbCh, txtAO[i], btnAO[i], lbAO[i], lbPO[i] });
			}
			// With 4 channels the last read-back label spans 175 to 196, so the button moves to
			// 216.
			btnPowerOn.Top = lbAO[aoCh - 1].Bottom + 20;
		}

		private void AOButtonHandler(object sender, EventArgs e)
		{
			short ch = Convert.ToInt16(((Button)sender).Name.Substring(2));
			float val = 0;
			try
			{
				// If the text cannot be converted, the error is raised through EventCenter and
				// nothing is written.
				val = Utility.Str2Float(txtAO[ch].Text);
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Write Analog output error");
				return;
			}
			// An empty field would be sent as 0 V, a value beyond the range is not written.
			if (txtAO[ch].Text.Trim() == "" || val < -10 || val > 10)
			{
				MessageBox.Show("CH:" + ch.ToString() + "  -10 ~ +10 V", "Out of range");
				return;
			}
			// The range test is inclusive, so exactly -10 and +10 are written.
			PAC_IO.WriteAO(hPort, slotIndex, ch, gIO.module.aoCh, val);
			// Reads back at once so the label shows what the module now outputs.
			ReadAO();
		}

		private void frmI8024W_Load(object sender, System.EventArgs e)
		{
			txtSlot.Text = slotIndex.ToString();
			this.Text = gIO.module.ID;
			// The handle is kept in hPort until the form closes.
			hPort = UART.Open("");
			// Runs before the copy below so that the entry fields start at the outputs the module
			// already holds.
			ReadAO();
			for (int i = 0; i < gIO.module.aoCh; i++) txtAO[i].Text = lbAO[i].Text;
			LoadPO();
			timer1.Interval = 200;
			timer1.Enabled = true;
			// Saves the English UI text only the first time per CIO, because LangSaved stays set
			// on that object.
			RunMonitor();
			uiCtrl.GetUIText();
			if (!gIO.LangSaved)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
		}

		/// <summary>
		/// A channel that fails keeps its old label text and names itself in the status bar; a
		/// later successful read does not clear that message.
		/// </summary>
		private void ReadAO()
		{
			float val = 0;
			for (int i = 0; i < gIO.module.aoCh; i++)
			{
				if (PAC_IO.ReadAO(hPort, slotIndex, i, gIO.module.aoCh, ref val))
					lbAO[i].Text = val.ToString("0.000");
				else
					sbar.Text = "Read AO failed at CH:" + i.ToString();
			}
		}

		/// <summary>
		/// Fills the power-on column from the values stored in the module.
		/// </summary>
		private void LoadPO()
		{
			float val = 0;
			for (int i = 0; i < gIO.module.aoCh; i++)
			{
				PAC_IO.ReadModulePowerOnValueAO(hPort, slotIndex, i, gIO.module.aoCh, ref val);
				lbPO[i].Text = val.ToString("0.000");
			}
		}

		private void btnPowerOn_Click(object sender, EventArgs e)
		{
			// The outputs as last read back become the power-on values.
			for (int i = 0; i < gIO.module.aoCh; i++)
				PAC_IO.WriteModulePowerOnValueAO(hPort, slotIndex, i, gIO.module.aoCh, Utility.Str2Float(lbAO[i].Text));
			// Reads the stored values back, so the column shows what the module kept rather than
			// what was sent.
			LoadPO();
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

		/// <summary>
		/// Lets other code bring the form forward through the same steps as the Activated event.
		/// </summary>
		public void UI_Activated()
		{
			frmI8024W_Activated(this, EventArgs.Empty);
		}

		private void frmI8024W_Activated(object sender, System.EventArgs e)
		{
			// A minimized form is shown and restored before it is activated.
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

		private void frmI8024W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer stops before the port closes, so no tick reads through a closed handle.
			timer1.Enabled = false;
			UART.Close(hPort);
			// These flags tell the code that owns gIO and this form that the form is done.
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			ReadAO();
		}
	}
}
