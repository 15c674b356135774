/*
 * Runs an analog-input module through a zero/span calibration session from a WinForms user
 * control. The constructor keeps the shared CIO and fills the type and channel combos. Choosing a
 * type maps it through the Var tables to a calibration code and to the channel values used by Zero
 * and Span. The Enable, Zero and Span buttons enable one another in that order, and each protocol
 * call is wrapped in Var.waitFlag and Var.waitReady. While the control is active, a timer shows
 * the selected channel's reading from gIO.AIFloat.
 */
namespace LANNOTRA
{
	using System;
	using System.Timers;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class AICaliCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lbCaliType;
		private System.Windows.Forms.Label lbInputSrc;
		private System.Windows.Forms.Button btnLoadDefault;
		private System.Windows.Forms.Button btnEnCalibrate;
		private System.Windows.Forms.Button btnZero;
		private System.Windows.Forms.Button btnSpan;
		private System.Windows.Forms.ComboBox cboCaliType;
		private System.Windows.Forms.ComboBox cboCaliCh;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtAI;
		private System.Windows.Forms.Label lbUpdateCh;
		private System.Windows.Forms.Label lbSrcMsg;
		private System.Windows.Forms.TextBox txtMsg;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbCalibrateType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnSetType;
	
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// While false, cboCaliType_SelectedIndexChanged does nothing, so that InitUI and
		/// UpdateTypeCode can set the combo without remapping calibrateType or resetting the
		/// channel values.
		/// </summary>
		private bool    activated = false;
		private int     selectedCh = 0;
		/// <summary>
		/// A value of -1 keeps this field from following the channel combo, because
		/// cboCaliCh_SelectedIndexChanged only overwrites values that are not -1. Zero and Span
		/// pass the value on as the channel argument.
		/// </summary>
		private int     zeroCh = -1;
		private int     spanCh = -1;
		/// <summary>
		/// Stays 0xFF until a type is picked by the user. It is used as an index into the Var
		/// prompt and name tables and is compared in timer1_Tick.
		/// </summary>
		private byte	calibrateType = 0xFF;
		private byte	selectedType = 0xFF;
		private bool	needCaliByCh = false;
		private string	zeroInput = string.Empty;
		private string	spanInput = string.Empty;
		private float	fVal = 0.0f;
		private short	lVal = 0;
		private	string	CaliMsg = string.Empty;

		private CIO gIO;

		/// <summary>
		/// gIO must be assigned before InitializeComponent and InitUI, because InitUI reads
		/// gIO.module and the type-code lists.
		/// </summary>
		public AICaliCtrl(CIO io)
		{
			// This call is required by the Windows.Forms Designer.
			gIO = io;
			InitializeComponent();
			InitUI();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbCaliType = new System.Windows.Forms.Label();
			this.lbInputSrc = new System.Windows.Forms.Label();
			this.btnLoadDefault = new System.Windows.Forms.Button();
			this.btnEnCalibrate = new System.Windows.Forms.Button();
			this.btnZero = new System.Windows.Forms.Button();
			this.btnSpan = new System.Windows.Forms.Button();
			this.cboCaliType = new System.Windows.Forms.ComboBox();
			this.cboCaliCh = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAI = new System.Windows.Forms.TextBox();
			this.lbUpdateCh = new System.Windows.Forms.Label();
			this.lbSrcMsg = new System.Windows.Forms.Label();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.lbCalibrateType = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnSetType = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbCaliType
			// 
			this.lbCaliType.Location = new System.Drawing.Point(3, 6);
			this.lbCaliType.Name = "lbCaliType";
			this.lbCaliType.Size = new System.Drawing.Size(89, 22);
			this.lbCaliType.Text = "Select Type";
			// 
			// lbInputSrc
			// 
			this.lbInputSrc.Location = new System.Drawing.Point(3, 39);
			this.lbInputSrc.Name = "lbInputSrc";
			this.lbInputSrc.Size = new System.Drawing.Size(101, 22);
			this.lbInputSrc.Text = "Input Source";
			// 
			// btnLoadDefault
			// 
			this.btnLoadDefault.Location = new System.Drawing.Point(3, 375);
			this.btnLoadDefault.Name = "btnLoadDefault";
			this.btnLoadDefault.Size = new System.Drawing.Size(291, 33);
			this.btnLoadDefault.TabIndex = 3;
			this.btnLoadDefault.Text = "Reload The Default Calibration Parameters";
			this.btnLoadDefault.Click += new System.EventHandler(this.btnLoadDefault_Click);
			// 
			// btnEnCalibrate
			// 
			this.btnEnCalibrate.Location = new System.Drawing.Point(252, 37);
			this.btnEnCalibrate.Name = "btnEnCalibrate";
			this.btnEnCalibrate.Size = new System.Drawing.Size(70, 26);
			this.btnEnCalibrate.TabIndex = 7;
			this.btnEnCalibrate.Text = "Enable";
			this.btnEnCalibrate.Click += new System.EventHandler(this.btnEnCalibrate_Click);
			// 
			// btnZero
			// 
			this.btnZero.Location = new System.Drawing.Point(327, 37);
			this.btnZero.Name = "btnZero";
			this.btnZero.Size = new System.Drawing.Size(70, 26);
			this.btnZero.TabIndex = 8;
			this.btnZero.Text = "Zero";
			this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
			// 
			// btnSpan
			// 
			this.btnSpan.Location = new System.Drawing.Point(405, 37);
			this.btnSpan.Name = "btnSpan";
			this.btnSpan.Size = new System.Drawing.Size(70, 26);
			this.btnSpan.TabIndex = 9;
			this.btnSpan.Text = "Span";
			this.btnSpan.Click += new System.EventHandler(this.btnSpan_Click);
			// 
			// cboCaliType
			// 
			this.cboCaliType.Location = new System.Drawing.Point(98, 3);
			this.cboCaliType.Name = "cboCaliType";
			this.cboCaliType.Size = new System.Drawing.Size(144, 23);
			this.cboCaliType.TabIndex = 10;
			this.cboCaliType.SelectedIndexChanged += new System.EventHandler(this.cboCaliType_SelectedIndexChanged);
			// 
			// cboCaliCh
			// 
			this.cboCaliCh.Location = new System.Drawing.Point(573, 3);
			this.cboCaliCh.Name = "cboCaliCh";
			this.cboCaliCh.Size = new System.Drawing.Size(69, 23);
			this.cboCaliCh.TabIndex = 12;
			this.cboCaliCh.SelectedIndexChanged += new System.EventHandler(this.cboCaliCh_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(502, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(79, 22);
			this.label1.Text = "Select CH";
			// 
			// txtAI
			// 
			this.txtAI.Location = new System.Drawing.Point(573, 40);
			this.txtAI.Name = "txtAI";
			this.txtAI.Size = new System.Drawing.Size(107, 23);
			this.txtAI.TabIndex = 14;
			// 
			// lbUpdateCh
			// 
			this.lbUpdateCh.Location = new System.Drawing.Point(502, 42);
			this.lbUpdateCh.Name = "lbUpdateCh";
			this.lbUpdateCh.Size = new System.Drawing.Size(50, 21);
			this.lbUpdateCh.Text = "Value";
			// 
			// lbSrcMsg
			// 
			this.lbSrcMsg.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.lbSrcMsg.Location = new System.Drawing.Point(110, 39);
			this.lbSrcMsg.Name = "lbSrcMsg";
			this.lbSrcMsg.Size = new System.Drawing.Size(132, 22);
			this.lbSrcMsg.Text = "-";
			this.lbSrcMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtMsg
			// 
			this.txtMsg.Location = new System.Drawing.Point(3, 75);
			this.txtMsg.Multiline = true;
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.Size = new System.Drawing.Size(693, 294);
			this.txtMsg.TabIndex = 18;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lbCalibrateType
			// 
			this.lbCalibrateType.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.lbCalibrateType.Location = new System.Drawing.Point(373, 3);
			this.lbCalibrateType.Name = "lbCalibrateType";
			this.lbCalibrateType.Size = new System.Drawing.Size(123, 22);
			this.lbCalibrateType.Text = "label3";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 22);
			this.label3.Text = "Calibrate Type";
			// 
			// btnSetType
			// 
			this.btnSetType.Location = new System.Drawing.Point(648, 3);
			this.btnSetType.Name = "btnSetType";
			this.btnSetType.Size = new System.Drawing.Size(48, 25);
			this.btnSetType.TabIndex = 28;
			this.btnSetType.Text = "Set";
			this.btnSetType.Click += new System.EventHandler(this.btnSetType_Click);
			// 
			// AICaliCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.btnSetType);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lbCalibrateType);
			this.Controls.Add(this.txtMsg);
			this.Controls.Add(this.lbSrcMsg);
			this.Controls.Add(this.lbUpdateCh);
			this.Controls.Add(this.txtAI);
			this.Controls.Add(this.cboCaliCh);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboCaliType);
			this.Controls.Add(this.btnSpan);
			this.Controls.Add(this.btnZero);
			this.Controls.Add(this.btnEnCalibrate);
			this.Controls.Add(this.btnLoadDefault);
			this.Controls.Add(this.lbInputSrc);
			this.Controls.Add(this.lbCaliType);
			this.Name = "AICaliCtrl";
			this.Size = new System.Drawing.Size(699, 425);
			this.ResumeLayout(false);
		}
		#endregion

		#region Init and Activate / Leave  UI
		private void InitUI()
		{
			// Init Message***************
			CaliMsg += "Warning: It is not recommended that calibration be performed "
				+"until the process is fully understood.\r\n";
			CaliMsg += "The calibration procedure is as follows:\r\n";
			CaliMsg += "1. Warm up the module for 30 minutes.\r\n";
			CaliMsg += "2. Set the type code to the type you want to calibrate.\r\n";
			CaliMsg += "3. Enable calibration.\r\n";
			CaliMsg += "4. Apply the zero calibration voltage/current.\r\n";
			CaliMsg += "5. Perform zero calibration.\r\n";
			CaliMsg += "6. Apply the span calibration voltage/current.\r\n";
			CaliMsg += "7. Perform span calibration. \r\n";
			CaliMsg += "8. Repeat steps 3 to 7 three times.\r\n";
			CaliMsg += "Notes:\r\n";
			CaliMsg += "1. For the I-7017, I-7018 and i-7018Z series, connect the calibration voltage/current to channel 0.\r\n";
            CaliMsg += "2. When calibrating type 06 for the I-7018 series and type 0D for the I-7017 series, a resistor of 125 ohms, 0.1% should be connected. \r\n";
            CaliMsg += "3. When calibrating current type (mA), the jumper of the corresponding channel should be short.\r\n";
            CaliMsg += "4. The M-7000 series modules must be switched to the DCON protocol mode before calibrating. \r\n";
			txtMsg.Text = CaliMsg;

			// Init ComboBox 
			for (int i=0; i<gIO.totalSupportAITypeCode; i++)
			{
                // The selection code below parses the two hex characters at positions 1 and 2 of
                // each label, so the "[xx] " prefix carries the type code. For example, "[0D] ..."
                // gives 0x0D.
                if (gIO.module.ID == "tAD8" || gIO.module.ID == "tAD8C" || gIO.module.ID == "tAD2")
                    cboCaliType.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsUniRangeCode[gIO.supportAITypeCode[i]]);
                else
                {
                    if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
                    {
                        cboCaliType.Items.Add(Var.gsFixRangeCode[gIO.supportAITypeCode[i]]);
                    }
                    else
                        cboCaliType.Items.Add("[" + Utility.Hex(gIO.supportAITypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[i]]);
                }
			}
			for (int i=0; i<gIO.module.aiCh; i++)
				cboCaliCh.Items.Add("CH:" + i);
			cboCaliCh.SelectedIndex = 0;

			// Setup TypeCode
			byte pTypeCode = 0xFF;
			// Chooses the code to preselect: channel 0's code for per-channel modules, otherwise
			// the module-wide TT.
			if (gIO.multiTypeCode)
				pTypeCode = gIO.useAITypeCode[0];
			else
				pTypeCode = (byte)gIO.TT;
			bool Found = false;
			for (int i=0; i<cboCaliType.Items.Count; i++)
			{
				string strType = (string)cboCaliType.Items[i];
				if (System.Convert.ToByte(strType.Substring(1,2), 16) == pTypeCode)
				{
					// This fires cboCaliType_SelectedIndexChanged, but activated is still false,
					// so calibrateType remains 0xFF until the user changes the selection.
					cboCaliType.SelectedIndex = i;
					Found = true;
					break;
				}
			}
			if (!Found)
				MessageBox.Show( gIO.module.ID +"has not channel type " + string.Format("{0:X2}h", pTypeCode), "Error" );

			// Uncal Button
			btnZero.Enabled = false;
			btnSpan.Enabled = false;
			activated = true;
		}

		/// <summary>
		/// Starts the 500 ms refresh of txtAI. LeaveUI stops it again.
		/// </summary>
		public void ActivateUI()
		{
			timer1.Enabled = true;
			timer1.Interval = 500;
		}

		public void LeaveUI()
		{
			timer1.Enabled = false;
		}
		#endregion

		#region Action Event

		private void cboCaliCh_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selectedCh = cboCaliCh.SelectedIndex;

			if (zeroCh != -1)
				zeroCh = selectedCh;
			if (spanCh != -1)
				spanCh = selectedCh;
		}

		/// <summary>
		/// Step one of the sequence. Sending status 1 succeeds when rc is 0, which disables Enable
		/// and unlocks Zero.
		/// </summary>
		private void btnEnCalibrate_Click(object sender, System.EventArgs e)
		{
			short rc = 0;
			uint  Result = 0;
			CmdDebug cmd = new CmdDebug("");

			// The flag is raised before waitReady and cleared afterwards whether or not waitReady
			// succeeded. Each handler here uses the same bracket.
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				lbSrcMsg.Text = zeroInput;
				rc = AIProtocol.SetCalibrationStatus(gIO, ref cmd, 1);
				if (rc == 0)
				{
					btnEnCalibrate.Enabled = false;
					btnZero.Enabled = true;
					// Older 7019 firmware (hVersion below 0xB207) is the case that Zero and Span
					// give a 17000 ms timeout.
					if (gIO.module.ID.IndexOf("7019") >= 0 && gIO.module.hVersion < 0xB207)
					{
						MessageBox.Show("Zero/Span Calibration will need at least 16 Seconds. Please wait for the Response Message ! ","Message");
					}
				}
				else
				{
					MessageBox.Show( "Enable Channel Calibration Failed!", "Calibrate Failed" );
				}
			}
			Var.waitFlag = false;
		}

		private void SetTypeCode()
		{
			short rc = 0;
			uint  Result = 0;
			CmdDebug cmd = new CmdDebug("");

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				// Per-channel modules get the type for selectedCh only. Other modules have their
				// whole configuration rewritten, keeping the current CC and FF.
				if (gIO.multiTypeCode)
                    rc = Protocol.SetChTypeCode(gIO, ref cmd, (short)selectedCh, calibrateType);
				else
                    rc = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress, calibrateType, (byte)gIO.CC, (byte)gIO.FF);
				
				if (rc != 0)
				{
					MessageBox.Show( "Set Type Code Failed!", "Calibrate Failed" );
				}
			}
			Var.waitFlag = false;
		}

		private void cboCaliType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (activated)
			{
                selectedType = System.Convert.ToByte(cboCaliType.Text.Substring(1, 2), 16);
                if (gIO.module.ID.IndexOf("7019") >= 0)
                {
                    // 7019 fw < 2.07
                    if (gIO.module.hVersion < 0xB207)
                    {
                        // Type codes of 0x0E and above use firmware-specific tables. For example,
                        // with hVersion 0xA200 and selectedType 0x10, the value is read from
                        // gCaliTypeCode_19_1[0x10].
                        if (selectedType >= 14)
                        {
                            if (gIO.module.hVersion < 0xA108)
                            {
                                calibrateType = (byte)Var.gCaliTypeCode_19_0[selectedType];
                            }
                            else
                            {
                                calibrateType = (byte)Var.gCaliTypeCode_19_1[selectedType];
                            }
                        }
                        else
                            calibrateType = (byte)Var.gCaliTypeCode[selectedType];
                    }
                    else
                        calibrateType = (byte)Var.gCaliTypeCode[selectedType];
                }
                else
                    calibrateType = (byte)Var.gCaliTypeCode[selectedType];
				
				// The prompts are indexed by the mapped calibration code, not by the selected
				// range code.
				zeroInput = Var.gCaliZero[calibrateType];
				spanInput = Var.gCaliSpan[calibrateType];

				lbCalibrateType.Text = "[" + calibrateType.ToString("X2") + "h]" + Var.gsRangeCode[calibrateType];
				lbSrcMsg.Text = zeroInput;

				if (selectedType == 0x06 || selectedType == 0x07 || selectedType == 0x0D
					|| selectedType == 0x1A || selectedType == 0x1D)
				{
					MessageBox.Show( " (A resistor of 125 ohms, 0.1% should be connected)", "Current Calibration");
					// Enables per-channel calibration when the module ID contains 7019, is tAD2,
					// tAD5C, tAD8C, tAD4P2C2 or 7017mC16, or contains 7017 with hVersion at or
					// above 0xE000.
					if (!(gIO.module.ID.IndexOf("7019") < 0  && gIO.module.ID != "tAD2" && gIO.module.ID != "tAD5C" && gIO.module.ID != "tAD8C" 
						&& gIO.module.ID != "tAD4P2C2" && gIO.module.ID != "7017mC16" && (gIO.module.ID.IndexOf("7017") < 0 || gIO.module.hVersion < 0xE000)))
					{
						cboCaliCh.Enabled = true;
						cboCaliCh.SelectedIndex = 0;
						// 7019 and tAD2 calibrate zero and span per channel. The other modules in
						// this group calibrate only span per channel and keep zero at -1.
						if (!(gIO.module.ID.IndexOf("7019") < 0 && gIO.module.ID != "tAD2"))
						{
							zeroCh = 0;
							spanCh = 0;
						}
						else
						{
							zeroCh = -1;
							spanCh = 0;
						}
					}
					else
					{
						cboCaliCh.Enabled = false;
						cboCaliCh.SelectedIndex = 0;
						zeroCh = -1;
						spanCh = -1;
					}
				}
				else
				{
					// For non-current types, only tAD2 and IDs containing 7019, 7005 or 7015
					// calibrate per channel.
					if (!(gIO.module.ID != "tAD2" && gIO.module.ID.IndexOf("7019") < 0 && gIO.module.ID.IndexOf("7005") < 0 && gIO.module.ID.IndexOf("7015") < 0))
					{
						cboCaliCh.Enabled = true;
						cboCaliCh.SelectedIndex = 0;
						zeroCh = 0;
						spanCh = 0;
					}
					else
					{
						cboCaliCh.SelectedIndex = 0;
						cboCaliCh.Enabled = false;
						zeroCh = -1;
						spanCh = -1;
					}
				}
			}
		}

		private void btnLoadDefault_Click(object sender, System.EventArgs e)
		{
			short rc = -1;
			CmdDebug cmd = new CmdDebug("");

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				// Reloading gets a 5000 ms timeout, which is set back to 300 afterwards.
				gIO.useTimeout = 5000;
				rc= AIProtocol.ReloadCalibration(gIO, ref cmd);
				if (rc != 0)
					MessageBox.Show("Reload Calibration Parameters Failed!", "Error");
				else
					MessageBox.Show("Reload Calibration Parameters OK!", "Information");
				gIO.useTimeout = 300;
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Step two. On success it unlocks Span and shows the span prompt. On failure it returns
		/// the user to Enable.
		/// </summary>
		private void btnZero_Click(object sender, System.EventArgs e)
		{
			short rc = -1;
			CmdDebug cmd = new CmdDebug("");

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				if (gIO.module.ID.IndexOf("7019") >= 0 && gIO.module.hVersion < 0xB207)
				{
					gIO.useTimeout = 17000;
				}
				else
				{
					gIO.useTimeout = 3000;
				}
				
				// Passes -1 or a channel number, as set by the type and channel handlers.
				rc =  AIProtocol.SetAIZeroCalibration(gIO, ref cmd, (short)zeroCh);
				if (rc == 0)
				{
					btnZero.Enabled = false;
					btnSpan.Enabled = true;
					lbSrcMsg.Text = spanInput;
				}
				else
				{
					MessageBox.Show("Zero Calibration Failed!", "Error");
					btnZero.Enabled = false;
					btnEnCalibrate.Enabled = true;
				}
				gIO.useTimeout = 300;
			}
			Var.waitFlag = false;
		}

		public void UpdateAI()
		{
		}

		/// <summary>
		/// Reselects the type combo to match the stored code of the channel currently selected in
		/// cboCaliCh. For example, if useAITypeCode[selectedCh] is 0x08 and the items start
		/// "[07]…", "[08]…", the index becomes 1.
		/// </summary>
		public void UpdateTypeCode(short ch, byte typeCode)
		{
			// Clearing the flag keeps the reselection from remapping calibrateType or resetting
			// zeroCh and spanCh.
			activated = false;
			byte Type = gIO.useAITypeCode[selectedCh];
			int index = 0;
			foreach (string item in cboCaliType.Items)
			{
				byte tmpType = System.Convert.ToByte(item.Substring(1, 2), 16);
				if (tmpType == Type)
				{
					break;
				}
				index++;
			}
			// If no item matches, index ends equal to Items.Count and nothing is selected, as in
			// InitUI.
			cboCaliType.SelectedIndex = index < cboCaliType.Items.Count ? index : -1;
			activated = true;
		}

		/// <summary>
		/// Step three. It passes zeroCh as the channel. Either outcome re-enables Enable, so the
		/// cycle can be repeated.
		/// </summary>
		private void btnSpan_Click(object sender, EventArgs e)
		{
			short rc = -1;
			CmdDebug cmd = new CmdDebug("");

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				if (gIO.module.ID.IndexOf("7019") >= 0 && gIO.module.hVersion < 0xB207)
				{
					gIO.useTimeout = 17000;
				}
				else
				{
					gIO.useTimeout = 3000;
				}

				rc =  AIProtocol.SetAISpanCalibration(gIO, ref cmd, (short)zeroCh);
				if (rc == 0)
				{
					btnSpan.Enabled = false;
					btnEnCalibrate.Enabled = true;
				}
				else
				{
					MessageBox.Show("Span Calibration Failed!", "Error");
					btnSpan.Enabled = false;
					btnEnCalibrate.Enabled = true;
				}
				// Sends status 0, the counterpart of the 1 sent by Enable, whatever the span
				// result was.
				rc = AIProtocol.SetCalibrationStatus(gIO, ref cmd, 0);
				gIO.useTimeout = 300;
			}
			Var.waitFlag = false;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			lbUpdateCh.Text = "CH:" + selectedCh + " Value";
			// The four calibration codes 0x04, 0x05, 0x09 and 0x0A are formatted with Float2Str
			// arguments 2 and 4. All others use 3 and 3.
			if (calibrateType != 0x04 && calibrateType != 0x05 && calibrateType != 0x09 && calibrateType != 0x0A)
				txtAI.Text = string.Format("{0}", Utility.Float2Str(gIO.AIFloat[selectedCh], 3, 3));
			else
				txtAI.Text = string.Format("{0}", Utility.Float2Str(gIO.AIFloat[selectedCh], 2, 4));
		}

		#endregion

        private void btnSetType_Click(object sender, EventArgs e)
        {
            // Raises the event with the mapped calibration code, not the selected range code, and
            // passes zeros for the last two arguments. The module write itself happens outside
            // this handler.
            EventCenter.OnChTypeCodeChanged((short)selectedCh, (short)calibrateType,0,0);
        }
	}
}
