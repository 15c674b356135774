/*
 * Reads an I-9017's analog inputs and manages per-range calibration through the pac_i8017HW calls
 * in pac9017cal.LANNOTRA. The range combo's index is the gain code passed to every call and picks
 * the fullScale entry used for scaling. Setting that index in the constructor fires the change
 * handler, which loads the range's gain, offset and user date. After Load, a 50 ms timer rescales
 * every channel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Panel for an I-9017 analog input module in slot slotIndex: a 50 ms timer reads every channel
	/// at the chosen range through pac_i8017HW; the range's gain/offset calibration is set here.
	/// </summary>
	public class frm9017 : Form
	{
		public CIO gIO;
		public bool updateFinished = true;
		public bool canShutdown = false;
		public bool gotFocus = false;
		private double startLoopTime = 0;
		private int updateCount = 0;
		private short slotIndex = 0;
		private FormUICtrl uiCtrl;
		/// <summary>
		/// Index i of ranges is also the gain code sent to the driver and the index into fullScale,
		/// so the two arrays must stay in the same order.
		/// </summary>
		private static readonly string[] ranges = { "+/-10V", "+/-5V", "+/-2.5V", "+/-1.25V", "+/-20mA" };
		private static readonly double[] fullScale = { 10, 5, 2.5, 1.25, 20 };
		private Label[] lbAI;
		private Label lbRange;
		private ComboBox cboGain;
		private Label lbGainValue;
		private TextBox txtGainValue;
		private Label lbOffsetValue;
		private TextBox txtOffsetValue;
		private Button btnSetGainOffset;
		private Label lbUserDate;
		private Timer timer1;

		public frm9017(CIO io)
		{
			gIO = io;
			uiCtrl = new FormUICtrl(gIO, this);
			slotIndex = io.slotLocate;
			// Runs after gIO is set because the AI rows are built from gIO.module.aiCh.
			InitializeComponent();
			// Setting the index fires cboGain_SelectedIndexChanged, so the first range's
			// calibration is loaded here. It also keeps ReadVal from indexing fullScale with -1.
			cboGain.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			lbAI = new Label[gIO.module.aiCh];
			for (int i = 0; i < lbAI.Length; i++)
			{
				Label name = new Label();
				name.Text = "AI" + i;
				name.SetBounds(12, 44 + i * 26, 50, 20);
				lbAI[i] = new Label();
				lbAI[i].Name = "lbAI" + i;
				lbAI[i].BackColor = Color.Black;
				lbAI[i].ForeColor = Color.FromArgb(128, 255, 128);
				lbAI[i].TextAlign = ContentAlignment.MiddleRight;
				lbAI[i].SetBounds(70, 44 + i * 26, 110, 20);
				Controls.Add(name);
				Controls.Add(lbAI[i]);
			}
			lbRange = new Label();
			lbRange.Name = "lbRange";
			lbRange.Text = "Range";
			lbRange.SetBounds(12, 12, 55, 20);
			cboGain = new ComboBox();
			cboGain.DropDownStyle = ComboBoxStyle.DropDownList;
			cboGain.Items.AddRange(ranges);
			cboGain.SetBounds(70, 10, 110, 22);
			cboGain.SelectedIndexChanged += new EventHandler(cboGain_SelectedIndexChanged);
			lbGainValue = new Label();
			lbGainValue.Name = "lbGainValue";
			lbGainValue.Text = "Gain Value";
			lbGainValue.SetBounds(210, 44, 100, 20);
			txtGainValue = new TextBox();
			txtGainValue.SetBounds(310, 42, 90, 22);
			lbOffsetValue = new Label();
			lbOffsetValue.Name = "lbOffsetValue";
			lbOffsetValue.Text = "Offset Value";
			lbOffsetValue.SetBounds(210, 72, 100, 20);
			txtOffsetValue = new TextBox();
			txtOffsetValue.SetBounds(310, 70, 90, 22);
			btnSetGainOffset = new Button();
			btnSetGainOffset.Name = "btnSetGainOffset";
			btnSetGainOffset.Text = "Set Gain/Offset";
			btnSetGainOffset.SetBounds(210, 100, 190, 25);
			btnSetGainOffset.Click += new EventHandler(btnSetGainOffset_Click);
			lbUserDate = new Label();
			lbUserDate.SetBounds(210, 132, 190, 20);
			timer1 = new Timer();
			timer1.Tick += new EventHandler(timer1_Tick);
			Controls.AddRange(new Control[] { lbRange, cboGain, lbGainValue, txtGainValue, lbOffsetValue, txtOffsetValue, btnSetGainOffset, lbUserDate });
			ClientSize = new Size(420, Math.Max(170, 54 + lbAI.Length * 26));
			MaximizeBox = false;
			Name = "frm9017";
			Load += new EventHandler(frm9017_Load);
			Closing += new System.ComponentModel.CancelEventHandler(frm9017_Closing);
		}

		private void frm9017_Load(object sender, EventArgs e)
		{
			Text = gIO.module.ID + " at slot " + slotIndex;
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

		/// <summary>Reads each channel's 14-bit value at the chosen range and shows it in volts (mA).</summary>
		private void ReadVal()
		{
			short gain = (short)cboGain.SelectedIndex;
			for (int ch = 0; ch < lbAI.Length; ch++)
			{
				short raw = 0;
				pac9017cal.LANNOTRA.pac_i8017HW_ReadAI14(slotIndex, ch, gain, ref raw);
				// 8192 counts are taken as full scale: a raw 4096 shows 2.5000 on +/-5V and
				// 10.0000 on +/-20mA.
				lbAI[ch].Text = (raw * fullScale[gain] / 8192.0).ToString("0.0000");
			}
		}

		/// <summary>Shows the calibration of the chosen range and the date it was last set.</summary>
		private void LoadGainOffset()
		{
			ushort gainValue = 0;
			short offsetValue = 0, year = 0, month = 0, day = 0;
			pac9017cal.LANNOTRA.pac_i8017HW_ReadGainOffset_Info(slotIndex, (short)cboGain.SelectedIndex, ref gainValue, ref offsetValue);
			txtGainValue.Text = gainValue.ToString();
			txtOffsetValue.Text = offsetValue.ToString();
			// The user date is read without a range, so the same date shows for every range.
			pac9017cal.LANNOTRA.pac_i8017HW_LoadUserDate(slotIndex, ref year, ref month, ref day);
			lbUserDate.Text = string.Format("User calibration {0}/{1:D2}/{2:D2}", year, month, day);
		}

		private void cboGain_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadGainOffset();
		}

		private void btnSetGainOffset_Click(object sender, EventArgs e)
		{
			try
			{
				// Empty, non-numeric or out-of-range text throws before anything is written, so a
				// failed entry changes no calibration and saves no date.
				ushort gainValue = Convert.ToUInt16(txtGainValue.Text);
				short offsetValue = Convert.ToInt16(txtOffsetValue.Text);
				pac9017cal.LANNOTRA.pac_i8017HW_SetGainOffset_Info(slotIndex, (short)cboGain.SelectedIndex, gainValue, offsetValue);
				pac9017cal.LANNOTRA.pac_i8017HW_SaveUserDate(slotIndex, (short)DateTime.Now.Year, (short)DateTime.Now.Month, (short)DateTime.Now.Day);
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, "Set Gain/Offset");
			}
			// Reloading after a failure puts the stored values back in the boxes.
			LoadGainOffset();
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

		private void timer1_Tick(object sender, EventArgs e)
		{
			ReadVal();
		}

		public void UI_Activated()
		{
			if (WindowState != FormWindowState.Normal)
			{
				Show();
				WindowState = FormWindowState.Normal;
			}
			Activate();
			Focus();
			updateCount++;
			if (updateCount >= 3) gotFocus = true;
		}

		private void frm9017_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			timer1.Enabled = false;
			gIO.quit = true;
			updateFinished = true;
			canShutdown = true;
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
