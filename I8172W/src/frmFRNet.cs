/*
 * Shows and sets the FRnet groups of an I-8172W module through pac8172W, addressing every read and
 * write by slotIndex and the port picked in cboPort. Load fills the sender boxes from groups 0-7
 * and runs RunMonitor once, which reads receiver groups 8-15 into the RA labels. Changing the port
 * rereads both sides. Write checks all eight hex boxes before it sends any group, then reads the
 * senders back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
// user defined
using pac_i8172WNet;

namespace LANNOTRA
{
	/// <summary>
	/// Panel of the I-8172W FRnet module in slot slotIndex: the receiver groups (RA8-RA15) of the
	/// selected FRnet port are read by RunMonitor, the sender groups (SA0-SA7) are written as hex words.
	/// </summary>
	public class frmFRNet : System.Windows.Forms.Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0.0;
		private int updateCount = 0;
		private byte slotIndex = 0;
		private FormUICtrl uiCtrl;

		private Label lbPort;
		private ComboBox cboPort;
		private Label lbRecv;
		private Label lbSend;
		private Button btnWrite;
		private Label[] lbRA = new Label[8];
		private TextBox[] txtSA = new TextBox[8];

		public frmFRNet(CIO io)
		{
			InitializeComponent();
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = (byte)io.slotLocate;
		}

		private void InitializeComponent()
		{
			this.lbPort = new Label();
			this.cboPort = new ComboBox();
			this.lbRecv = new Label();
			this.lbSend = new Label();
			this.btnWrite = new Button();
			this.SuspendLayout();
			this.lbPort.Location = new Point(12, 12);
			this.lbPort.Name = "lbPort";
			this.lbPort.Size = new Size(90, 20);
			this.lbPort.Text = "FRnet Port";
			this.cboPort.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboPort.Items.AddRange(new object[] { "Port 0", "Port 1" });
			this.cboPort.Location = new Point(108, 10);
			this.cboPort.Name = "cboPort";
			this.cboPort.Size = new Size(90, 21);
			this.cboPort.SelectedIndex = 0;
			this.cboPort.SelectedIndexChanged += new EventHandler(this.cboPort_SelectedIndexChanged);
			this.lbRecv.Location = new Point(12, 44);
			this.lbRecv.Name = "lbRecv";
			this.lbRecv.Size = new Size(150, 20);
			this.lbRecv.Text = "Receiver (DI)";
			this.lbSend.Location = new Point(200, 44);
			this.lbSend.Name = "lbSend";
			this.lbSend.Size = new Size(150, 20);
			this.lbSend.Text = "Sender (DO)";
			for (int i = 0; i < 8; i++)
			{
				lbRA[i] = new Label();
				lbRA[i].Name = "lbRA" + (i + 8);
				lbRA[i].Location = new Point(12, 70 + i * 26);
				lbRA[i].Size = new Size(150, 20);
				lbRA[i].BackColor = Color.DimGray;
				lbRA[i].ForeColor = Color.White;
				txtSA[i] = new TextBox();
				txtSA[i].Name = "txtSA" + i;
				txtSA[i].Location = new Point(250, 68 + i * 26);
				txtSA[i].Size = new Size(70, 21);
				Label l = new Label();
				l.Location = new Point(200, 70 + i * 26);
				l.Size = new Size(45, 20);
				l.Text = "SA" + i;
				this.Controls.Add(lbRA[i]);
				this.Controls.Add(txtSA[i]);
				this.Controls.Add(l);
			}
			this.btnWrite.Location = new Point(250, 284);
			this.btnWrite.Name = "btnWrite";
			this.btnWrite.Size = new Size(70, 25);
			this.btnWrite.Text = "Write";
			this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(360, 320);
			this.Controls.Add(this.lbPort);
			this.Controls.Add(this.cboPort);
			this.Controls.Add(this.lbRecv);
			this.Controls.Add(this.lbSend);
			this.Controls.Add(this.btnWrite);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFRNet";
			this.Text = "frmFRNet";
			this.Load += new EventHandler(this.frmFRNet_Load);
			this.Closing += new CancelEventHandler(this.frmFRNet_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The list holds Port 0 and Port 1 in that order and is set to index 0 when built, so the
		/// index is the port number.
		/// </summary>
		private byte Port { get { return (byte)cboPort.SelectedIndex; } }

		private void ReadRecv()
		{
			// Group g lands in lbRA[g - 8] as four hex digits, so a group 8 value of 165 reads
			// "RA8: 00A5h".
			for (byte g = 8; g < 16; g++)
				lbRA[g - 8].Text = "RA" + g + ": " + pac8172W.FRNET_ReadGroup(slotIndex, Port, g).ToString("X4") + "h";
		}

		private void ReadSend()
		{
			// Replaces whatever was typed in the SA boxes with the module's current sender values.
			for (byte g = 0; g < 8; g++)
				txtSA[g].Text = pac8172W.FRNET_ReadGroup(slotIndex, Port, g).ToString("X4");
		}

		private void btnWrite_Click(object sender, EventArgs e)
		{
			ushort[] val = new ushort[8];
			for (int g = 0; g < 8; g++)
			{
				// HexNumber accepts 0 to FFFF with no 0x prefix. Blank or oversized text fails
				// here, and the early return means no group is written.
				if (!UInt16.TryParse(txtSA[g].Text.Trim(), System.Globalization.NumberStyles.HexNumber, null, out val[g]))
				{
					MessageBox.Show("SA" + g + ": 0000 ~ FFFF (hex)", "Invalid value");
					return;
				}
			}
			for (byte g = 0; g < 8; g++)
				pac8172W.FRNET_WriteGroup(slotIndex, Port, g, val[g]);
			ReadSend();
		}

		private void cboPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			ReadRecv();
			ReadSend();
		}

		private void frmFRNet_Load(object sender, EventArgs e)
		{
			Text = "I-8172W at Slot " + slotIndex + "  Firmware version :" + pac8172W.GetFirmwareVersion(slotIndex);
			ReadSend();
			RunMonitor();
			uiCtrl.GetUIText();
			// LangSaved limits this save to the first load that uses this CIO.
			if (gIO.LangSaved == false)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
		}

		private void frmFRNet_Closing(object sender, CancelEventArgs e)
		{
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
		}

		/// <summary>Reads the receiver groups and returns the elapsed ticks.</summary>
		public uint RunMonitor()
		{
			// Only ReadRecv falls inside the timed span, so oneLoopTime is the receiver read time.
			// gIO.updateFinished stays false while it runs.
			startLoopTime = gIO.GetTicks();
			gIO.updateFinished = false;
			ReadRecv();
			gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
			gIO.updateFinished = true;
			return (uint)(gIO.GetTicks() - startLoopTime);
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

		public void OnExceptionMessage(string exceptionSource, string msg) { }

		public void OnConfigEvent(int grade, string title, string message) { }

		public void OnUpdateMessage(string msg) { }
	}
}
