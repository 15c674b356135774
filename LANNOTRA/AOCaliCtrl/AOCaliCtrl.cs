/*
 * A WinForms user control that guides an operator through calibrating one analog output channel at
 * a time on the module held by a CIO object. InitUI reads the module ID, firmware version and
 * supported type codes to build per-type zero and span tables and the type list. Each later type
 * or channel change writes the module configuration and updates the zero buttons and the picture.
 * The buttons then send output, trim, zero and span commands through AOProtocol. The activated
 * flag lets InitUI select the first items without writing anything to the module.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class AOCaliCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox txtMsg;
		private System.Windows.Forms.Label lbSrcMsg;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtZero;
		private System.Windows.Forms.ComboBox cboCaliCh;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboCaliType;
		private System.Windows.Forms.Button btnSpan;
		private System.Windows.Forms.Button btnZero;
		private System.Windows.Forms.Label lbInputSrc;
		private System.Windows.Forms.Label lbCaliType;
		private System.Windows.Forms.TextBox txtSpan;
		private System.Windows.Forms.Button btnSpanUp;
		private System.Windows.Forms.Button btnSpanDown;
		private System.Windows.Forms.Button btnZeroUp;
		private System.Windows.Forms.Button btnZeroDown;
		private System.Windows.Forms.Button btnZeroOutput;
		private System.Windows.Forms.Button btnSpanOutput;
        /// <summary>
        /// The checked radio button sets the step size of the trim buttons: 10 when rdo10th is
        /// checked, which it is at start, otherwise 1.
        /// </summary>
        private RadioButton rdo1th;
        private RadioButton rdo10th;
        /// <summary>
        /// Shows one of the two images in imgList, chosen by UpdateCalibtateChType from the module
        /// family and the selected type.
        /// </summary>
        private PictureBox pBox;
        private ImageList imgList;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Module connection and state given to the constructor; the code reads its ID, hVersion,
        /// type-code lists, TT, netAddress, CC and FF.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// These four arrays are indexed by cboCaliType.SelectedIndex, so each needs at least as
        /// many entries as the type list has items; InitUI sizes them together with the list.
        /// </summary>
        private string[] zeroInstruction;
        private string[] spanInstruction;
        private float[] zeroOutput;
        private float[] spanOutput;                
 
        /// <summary>
        /// Copied from cboCaliCh only while activated is true; every zero, span, output and trim
        /// command targets this channel.
        /// </summary>
        int selectedCh = 0;
        int zeroCh = -1;
        int spanCh = -1;
        /// <summary>
        /// Type code parsed from the selected item text, or 0xFF until a type is first selected;
        /// the 7022 path of UpdateCalibtateChType sends it as the channel type.
        /// </summary>
        byte calibrateType = 0xFF;
        byte selectedType = 0xFF;

        /// <summary>
        /// Rebuilt from empty on every ShowCaliSteps call and copied into txtMsg.
        /// </summary>
        string CaliMsg = string.Empty;
        /// <summary>
        /// Stays false during InitUI. Selection events then only update the instruction label and
        /// write nothing to the module.
        /// </summary>
        bool activated = false;

        #region AOCaliCtrl
		/// <summary>
		/// InitializeComponent must run before InitUI, because InitUI fills and selects the combo
		/// boxes it creates; gIO is set first so the events fired inside InitUI can read it.
		/// </summary>
		public AOCaliCtrl(CIO io)
		{
            gIO = io;
			InitializeComponent();
			
            InitUI();
		}
        #endregion 

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AOCaliCtrl));
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.lbSrcMsg = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtZero = new System.Windows.Forms.TextBox();
			this.cboCaliCh = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cboCaliType = new System.Windows.Forms.ComboBox();
			this.btnSpan = new System.Windows.Forms.Button();
			this.btnZero = new System.Windows.Forms.Button();
			this.lbInputSrc = new System.Windows.Forms.Label();
			this.lbCaliType = new System.Windows.Forms.Label();
			this.txtSpan = new System.Windows.Forms.TextBox();
			this.btnSpanUp = new System.Windows.Forms.Button();
			this.btnSpanDown = new System.Windows.Forms.Button();
			this.btnZeroUp = new System.Windows.Forms.Button();
			this.btnZeroDown = new System.Windows.Forms.Button();
			this.btnZeroOutput = new System.Windows.Forms.Button();
			this.btnSpanOutput = new System.Windows.Forms.Button();
			this.rdo1th = new System.Windows.Forms.RadioButton();
			this.rdo10th = new System.Windows.Forms.RadioButton();
			this.pBox = new System.Windows.Forms.PictureBox();
			this.imgList = new System.Windows.Forms.ImageList();
			this.SuspendLayout();
			// 
			// txtMsg
			// 
			this.txtMsg.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txtMsg.Location = new System.Drawing.Point(3, 145);
			this.txtMsg.Multiline = true;
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.Size = new System.Drawing.Size(928, 396);
			this.txtMsg.TabIndex = 29;
			// 
			// lbSrcMsg
			// 
			this.lbSrcMsg.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this.lbSrcMsg.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSrcMsg.Location = new System.Drawing.Point(283, 26);
			this.lbSrcMsg.Name = "lbSrcMsg";
			this.lbSrcMsg.Size = new System.Drawing.Size(138, 22);
			this.lbSrcMsg.Text = "label3";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(588, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(293, 21);
			this.label2.Text = "Trim Output and Check the Meter Value";
			// 
			// txtZero
			// 
			this.txtZero.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txtZero.Location = new System.Drawing.Point(644, 33);
			this.txtZero.Name = "txtZero";
			this.txtZero.Size = new System.Drawing.Size(38, 24);
			this.txtZero.TabIndex = 28;
			this.txtZero.Text = "0";
			// 
			// cboCaliCh
			// 
			this.cboCaliCh.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.cboCaliCh.Location = new System.Drawing.Point(197, 25);
			this.cboCaliCh.Name = "cboCaliCh";
			this.cboCaliCh.Size = new System.Drawing.Size(69, 24);
			this.cboCaliCh.TabIndex = 27;
			this.cboCaliCh.SelectedIndexChanged += new System.EventHandler(this.cboCaliCh_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(197, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 22);
			this.label1.Text = "Select CH";
			// 
			// cboCaliType
			// 
			this.cboCaliType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.cboCaliType.Location = new System.Drawing.Point(16, 25);
			this.cboCaliType.Name = "cboCaliType";
			this.cboCaliType.Size = new System.Drawing.Size(175, 24);
			this.cboCaliType.TabIndex = 26;
			this.cboCaliType.SelectedIndexChanged += new System.EventHandler(this.cboCaliType_SelectedIndexChanged);
			// 
			// btnSpan
			// 
			this.btnSpan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnSpan.Location = new System.Drawing.Point(687, 63);
			this.btnSpan.Name = "btnSpan";
			this.btnSpan.Size = new System.Drawing.Size(194, 23);
			this.btnSpan.TabIndex = 25;
			this.btnSpan.Text = "Set Output as Span Point";
			this.btnSpan.Click += new System.EventHandler(this.btnSpan_Click);
			// 
			// btnZero
			// 
			this.btnZero.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnZero.Location = new System.Drawing.Point(687, 33);
			this.btnZero.Name = "btnZero";
			this.btnZero.Size = new System.Drawing.Size(194, 24);
			this.btnZero.TabIndex = 24;
			this.btnZero.Text = "Set Output as Zero Point";
			this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
			// 
			// lbInputSrc
			// 
			this.lbInputSrc.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbInputSrc.Location = new System.Drawing.Point(283, 3);
			this.lbInputSrc.Name = "lbInputSrc";
			this.lbInputSrc.Size = new System.Drawing.Size(138, 22);
			this.lbInputSrc.Text = "Output instruction";
			// 
			// lbCaliType
			// 
			this.lbCaliType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbCaliType.Location = new System.Drawing.Point(16, 4);
			this.lbCaliType.Name = "lbCaliType";
			this.lbCaliType.Size = new System.Drawing.Size(133, 22);
			this.lbCaliType.Text = "Select Type Code";
			// 
			// txtSpan
			// 
			this.txtSpan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txtSpan.Location = new System.Drawing.Point(644, 63);
			this.txtSpan.Name = "txtSpan";
			this.txtSpan.Size = new System.Drawing.Size(38, 24);
			this.txtSpan.TabIndex = 36;
			this.txtSpan.Text = "0";
			// 
			// btnSpanUp
			// 
			this.btnSpanUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnSpanUp.Location = new System.Drawing.Point(601, 63);
			this.btnSpanUp.Name = "btnSpanUp";
			this.btnSpanUp.Size = new System.Drawing.Size(21, 23);
			this.btnSpanUp.TabIndex = 38;
			this.btnSpanUp.Text = "+";
			this.btnSpanUp.Click += new System.EventHandler(this.btnSpanUp_Click);
			// 
			// btnSpanDown
			// 
			this.btnSpanDown.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnSpanDown.Location = new System.Drawing.Point(622, 63);
			this.btnSpanDown.Name = "btnSpanDown";
			this.btnSpanDown.Size = new System.Drawing.Size(21, 23);
			this.btnSpanDown.TabIndex = 39;
			this.btnSpanDown.Text = "-";
			this.btnSpanDown.Click += new System.EventHandler(this.btnSpanDown_Click);
			// 
			// btnZeroUp
			// 
			this.btnZeroUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnZeroUp.Location = new System.Drawing.Point(601, 33);
			this.btnZeroUp.Name = "btnZeroUp";
			this.btnZeroUp.Size = new System.Drawing.Size(21, 23);
			this.btnZeroUp.TabIndex = 40;
			this.btnZeroUp.Text = "+";
			this.btnZeroUp.Click += new System.EventHandler(this.btnZeroUp_Click);
			// 
			// btnZeroDown
			// 
			this.btnZeroDown.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnZeroDown.Location = new System.Drawing.Point(622, 33);
			this.btnZeroDown.Name = "btnZeroDown";
			this.btnZeroDown.Size = new System.Drawing.Size(21, 23);
			this.btnZeroDown.TabIndex = 41;
			this.btnZeroDown.Text = "-";
			this.btnZeroDown.Click += new System.EventHandler(this.btnZeroDown_Click);
			// 
			// btnZeroOutput
			// 
			this.btnZeroOutput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnZeroOutput.Location = new System.Drawing.Point(444, 33);
			this.btnZeroOutput.Name = "btnZeroOutput";
			this.btnZeroOutput.Size = new System.Drawing.Size(151, 25);
			this.btnZeroOutput.TabIndex = 42;
			this.btnZeroOutput.Text = "Set Zero Output";
			this.btnZeroOutput.Click += new System.EventHandler(this.btnZeroOutput_Click);
			// 
			// btnSpanOutput
			// 
			this.btnSpanOutput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.btnSpanOutput.Location = new System.Drawing.Point(444, 63);
			this.btnSpanOutput.Name = "btnSpanOutput";
			this.btnSpanOutput.Size = new System.Drawing.Size(151, 24);
			this.btnSpanOutput.TabIndex = 43;
			this.btnSpanOutput.Text = "Set Span Output";
			this.btnSpanOutput.Click += new System.EventHandler(this.btnSpanOutput_Click);
			// 
			// rdo1th
			// 
			this.rdo1th.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.rdo1th.Location = new System.Drawing.Point(644, 93);
			this.rdo1th.Name = "rdo1th";
			this.rdo1th.Size = new System.Drawing.Size(48, 19);
			this.rdo1th.TabIndex = 293;
			this.rdo1th.TabStop = false;
			this.rdo1th.Text = "1";
			// 
			// rdo10th
			// 
			this.rdo10th.Checked = true;
			this.rdo10th.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.rdo10th.Location = new System.Drawing.Point(594, 93);
			this.rdo10th.Name = "rdo10th";
			this.rdo10th.Size = new System.Drawing.Size(44, 19);
			this.rdo10th.TabIndex = 292;
			this.rdo10th.Text = "10";
			// 
			// pBox
			// 
			this.pBox.Location = new System.Drawing.Point(3, 51);
			this.pBox.Name = "pBox";
			this.pBox.Size = new System.Drawing.Size(424, 88);
			this.pBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// imgList
			// 
			this.imgList.Images.Clear();
			this.imgList.Images.Add((System.Drawing.Image)resources.GetObject("resource"));
			this.imgList.Images.Add((System.Drawing.Image)resources.GetObject("resource1"));
			// 
			// AOCaliCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pBox);
			this.Controls.Add(this.rdo1th);
			this.Controls.Add(this.rdo10th);
			this.Controls.Add(this.btnSpanOutput);
			this.Controls.Add(this.btnZeroOutput);
			this.Controls.Add(this.btnSpanUp);
			this.Controls.Add(this.btnSpanDown);
			this.Controls.Add(this.btnZeroUp);
			this.Controls.Add(this.btnZeroDown);
			this.Controls.Add(this.txtSpan);
			this.Controls.Add(this.txtMsg);
			this.Controls.Add(this.lbSrcMsg);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtZero);
			this.Controls.Add(this.cboCaliCh);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboCaliType);
			this.Controls.Add(this.btnSpan);
			this.Controls.Add(this.btnZero);
			this.Controls.Add(this.lbInputSrc);
			this.Controls.Add(this.lbCaliType);
			this.Name = "AOCaliCtrl";
			this.Size = new System.Drawing.Size(939, 544);
			this.ResumeLayout(false);
		}
		#endregion

        #region InitUI
        /// <summary>
        /// Chooses the tables and type items by module family, fills the channel list and then
        /// selects the type that matches the module's current configuration. Every selection made
        /// here fires its event handler, but with activated still false those handlers only change
        /// labels and text.
        /// </summary>
        private void InitUI()
        {
            int i, j;
            byte tc;
            bool found;
            string tempStr;

            #region: 7021, 7022
            // IndexOf matches the ID as a substring, so any ID containing 7021 takes this branch.
            // It is tested before the 7022 check.
            if (gIO.module.ID.IndexOf("7021") >= 0) {
                zeroInstruction = new string[] { "4 mA", "0 V" };
                spanInstruction = new string[] {"20 mA", "10 V" };
                zeroOutput = new float[] { 4.0f, 0.0f };
                spanOutput = new float[] { 20.0f, 10.0f };

                // Each item reads "[" + code + "] " + range name. Later code parses the code back
                // from Substring(1, 2) as hex, so it has to sit as two hex digits right after the
                // bracket.
                cboCaliType.Items.Add("[" + Utility.Hex(0x30, 2) + "] " + Var.gsRangeCode[0x30]);
                cboCaliType.Items.Add("[" + Utility.Hex(0x32, 2) + "] " + Var.gsRangeCode[0x32]);
            } else if (gIO.module.ID.IndexOf("7022") >= 0 || gIO.module.ID == "87026") {
                zeroInstruction = new string[] { "4 mA", "0 V" };
                spanInstruction = new string[] {"20 mA", "10 V" };
                zeroOutput = new float[] { 4.0f, 0.0f };
                spanOutput = new float[] { 20.0f, 10.0f };

                // These items carry codes 0x00 and 0x02 but take their names from entries 0x30 and
                // 0x32, so the label matches the 7021 ranges while the parsed code differs.
                cboCaliType.Items.Add("[" + Utility.Hex(0x00, 2) + "] " + Var.gsRangeCode[0x30]);
                cboCaliType.Items.Add("[" + Utility.Hex(0x02, 2) + "] " + Var.gsRangeCode[0x32]);
            }
            #endregion
            #region: 7024, 7028(F/W >=1A00h), 24L, 24U
            else if (gIO.module.ID.IndexOf("7024") >= 0 || gIO.module.ID.IndexOf("7028") >= 0) {
                // Any ID containing 7028 always takes the six-entry branch, since the 7028 test is
                // repeated inside the condition. A 7024 takes it when hVersion is at least 0xa300
                // or the ID contains L or U.
                if ((gIO.module.hVersion >= 0xa300) || (gIO.module.ID.IndexOf("L") >= 0) || (gIO.module.ID.IndexOf("U") >= 0) ||
                    (gIO.module.ID.IndexOf("7028") >= 0))
                {
                    //24L,24U, 7028, 7024(F/W >=1A00h)
                    zeroInstruction = new string[] {  "0 mA", "4 mA", "0 V", "-10 V", "0 V", "-5 V" };
                    spanInstruction = new string[] { "20 mA", "20 mA", "10 V", "10 V", "5 V", "5 V" };
                    zeroOutput = new float[] { 0.0f, 4.0f, 0.0f, -10.0f, 0.0f, -5.0f };
                    spanOutput = new float[] { 20.0f, 20.0f, 10.0f, 10.0f, 5.0f, 5.0f };

                    // Lists only the codes the module reports, in the order of supportAOTypeCode,
                    // so the list position may differ from the table index.
                    for (byte ind = 0; ind < gIO.totalSupportAOTypeCode; ind++) {
                        // Codes below 48 (0x30) are named from entry code + 48. Code 0x02, for
                        // example, shows "[02]" with the name stored at 0x32.
                        if (gIO.supportAOTypeCode[ind] < 48)
                            cboCaliType.Items.Add("[" + Utility.Hex((int)gIO.supportAOTypeCode[ind], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[ind] + 48]);
                        else
                            cboCaliType.Items.Add("[" + Utility.Hex((int)gIO.supportAOTypeCode[ind], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[ind]]);
                    }
                }
                else
                { //24
                    // The two entries line up with the items 0x30 and 0x33 added below, so the
                    // second item uses -10 V and 10 V as zero and span.
                    zeroInstruction = new string[] { "0 mA", "-10 V" };
                    spanInstruction = new string[] { "20 mA", "10 V" };
                    zeroOutput = new float[] { 0.0f, -10.0f };
                    spanOutput = new float[] { 20.0f, 10.0f };

                    cboCaliType.Items.Add("[" + Utility.Hex(0x30, 2) + "] " + Var.gsRangeCode[0x30]);
                    cboCaliType.Items.Add("[" + Utility.Hex(0x33, 2) + "] " + Var.gsRangeCode[0x33]);
                }                
            }
            #endregion
            #region: default
            else {
                //7026, 24, 24(F/W ver <=1499h)
                zeroInstruction = new string[] {"0 mA", "4 mA", "0 V", "-10 V", "0 V", "-5 V" };
                spanInstruction = new string[] {"20 mA","20 mA","10 V","10 V", "5 V", "5 V" };
                zeroOutput = new float[] { 0.0f, 4.0f, 0.0f, -10.0f, 0.0f, -5.0f };
                spanOutput = new float[] { 20.0f, 20.0f, 10.0f, 10.0f, 5.0f, 5.0f };

                for(byte ind=0; ind<gIO.totalSupportAOTypeCode; ind++)
                {
                    if (gIO.supportAOTypeCode[ind] < 48)
                        cboCaliType.Items.Add("[" + Utility.Hex((int)gIO.supportAOTypeCode[ind], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[ind] + 48]);
                    else
                        cboCaliType.Items.Add("[" + Utility.Hex((int)gIO.supportAOTypeCode[ind], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[ind]]);
                }
            }
            #endregion
            
            // Adds one item "CH:n" for each of the module's aoCh channels, numbered from 0, so the
            // item index equals the channel number.
            for (i = 0; i < gIO.module.aoCh; i++)
                cboCaliCh.Items.Add("CH:" + i.ToString());
            // Fires cboCaliCh_SelectedIndexChanged while activated is false, so only the
            // instruction label is set from the current configuration.
            cboCaliCh.SelectedIndex = 0;

            //Select Type Code combobox
            tc = 0xFF;
            // The type to preselect is the first used type code on multi-type modules, otherwise
            // the single type TT.
            if (gIO.multiTypeCode) { //if multi-type code
               tc = gIO.useAOTypeCode[0];               
            }
            else
            { //if only support one type code
               tc = (byte)gIO.TT;
            }

            found = false;
            for (i = 0; i < this.cboCaliType.Items.Count; i++)
            {
                tempStr = cboCaliType.Items[i].ToString();
                // Compares the two hex digits after "[" with tc. With tc = 0x32, the item "[32]
                // ..." matches, while "[30] ..." is parsed as 0x30 and skipped.
                if (System.Convert.ToByte(tempStr.Substring(1, 2), 16) == tc)
                {
                    // Fires cboCaliType_SelectedIndexChanged, which sets calibrateType and fills
                    // the step text; the label update inside it still writes nothing.
                    cboCaliType.SelectedIndex = i;
                    found = true;
                    break;
                }
            }

            // When no item matches, no type stays selected and the step text is never filled.
            if (!found)
                MessageBox.Show(gIO.module.ID + "has not channel type " + string.Format("{0:X2}h", tc), "Error");      

            // From here on, each type or channel change writes the configuration to the module
            // through UpdateCalibtateChType.
            activated = true;
        }
        #endregion

        #region cboCaliType_SelectedIndexChanged
        /// <summary>
        /// Parses the code from the item text, e.g. "[02] ..." gives 2. It must run before
        /// UpdateCalibtateChType, because the 7022 path sends calibrateType as the channel type.
        /// </summary>
        private void cboCaliType_SelectedIndexChanged(object sender, System.EventArgs e)
        {            
            calibrateType = System.Convert.ToByte(cboCaliType.Text.Substring(1, 2), 16);
            ShowCaliSteps(calibrateType);
            UpdateCalibtateChType();
        }
        #endregion

        #region btnZero_Click
        /// <summary>
        /// Asks the module to store the present output as the zero point; the returned status is
        /// not shown.
        /// </summary>
        private void btnZero_Click(object sender, System.EventArgs e)
        {
            short result = -1;
            CmdDebug cmd = new CmdDebug("");

            // Modules whose ID contains 7021 are sent channel -1 instead of the selected channel.
            if (gIO.module.ID.IndexOf("7021") >= 0) {                             
                result = AOProtocol.SetAOZeroCalibration(gIO, ref cmd, (short)-1);
            }
            else {
                result = AOProtocol.SetAOZeroCalibration(gIO, ref cmd, (short)selectedCh);
            }
           
        }
        #endregion

        #region btnSpan_Click
        /// <summary>
        /// Asks the module to store the present output as the span point. The last argument is 0
        /// for the first type item and 1 for any other on 7021, 7022 and 87026 modules, and 0 on
        /// all others.
        /// </summary>
        private void btnSpan_Click(object sender, System.EventArgs e)
        {
            short result = -1;
            CmdDebug cmd = new CmdDebug("");

            if (gIO.module.ID.IndexOf("7021") >= 0) //7021
            {
                if (cboCaliType.SelectedIndex == 0) //mA
                    result = AOProtocol.SetAOSpanCalibration(gIO, ref cmd, (short)-1, (short)0);
                else //V
                    result = AOProtocol.SetAOSpanCalibration(gIO, ref cmd, (short)-1, (short)1);
            }
            else { //7022, 7024, 24U
                // 87026 is matched exactly here, so an ID such as 87026P falls to the last branch.
                if (gIO.module.ID.IndexOf("7022") >= 0 || gIO.module.ID == "87026") //7022, 7024
                {
                    if (cboCaliType.SelectedIndex == 0) //mA
                        result = AOProtocol.SetAOSpanCalibration(gIO, ref cmd, (short)selectedCh, (short)0);
                    else //V
                        result = AOProtocol.SetAOSpanCalibration(gIO, ref cmd, (short)selectedCh, (short)1);
                }
                else {//7026, 24(+/-10v), 7024, 24U
                    result = AOProtocol.SetAOSpanCalibration(gIO, ref cmd, (short)selectedCh, (short)0);
                }
            }
        }
        #endregion
        
        #region btnZeroOutput_Click
        private void btnZeroOutput_Click(object sender, System.EventArgs e)
        {
            short result = -1;
            CmdDebug cmd=new CmdDebug("");

            // Drives the channel to the zero value of the selected type, with the low two bits of
            // FF as format. In the six-entry table, item 3 sends -10.0.
            result = AOProtocol.Write_AO(gIO, ref cmd, (short)selectedCh, (short)(byte)(gIO.FF & 0x03), zeroOutput[cboCaliType.SelectedIndex], (short)0x00);
        }
        #endregion
        
        #region btnSpanOutput_Click
        private void btnSpanOutput_Click(object sender, System.EventArgs e)
        {
            short result = -1;
            CmdDebug cmd=new CmdDebug("");

            // Same as the zero output but with the span value; in the six-entry table, item 4
            // sends 5.0.
            result = AOProtocol.Write_AO(gIO, ref cmd, (short)selectedCh, (short)(byte)(gIO.FF & 0x03), spanOutput[cboCaliType.SelectedIndex], (short)0x00);
        }
        #endregion

        /// <summary>
        /// Sends a trim value to the selected channel. Zero and span trims use the same call, so
        /// the point adjusted is whichever output was last written.
        /// </summary>
        private void SetTrim(short val)
        {
            short result=-1;
            CmdDebug cmd=new CmdDebug("");

            result = AOProtocol.TrimAO(gIO, ref cmd, (short)selectedCh, val);
        }

        #region btnZeroUp_Click
        private void btnZeroUp_Click(object sender, System.EventArgs e)
        {
            // Adds the chosen step to the zero trim counter kept in txtZero, limits it to 127,
            // shows it and sends it. For example, 120 plus 10 gives 130, which is stored and sent
            // as 127.
            short step=1;
            
            if(rdo10th.Checked)
                step=10;
            else
                step=1;
            
            // Convert.ToInt16 throws a FormatException if the box holds text that is not a number.
            short val = System.Convert.ToInt16(txtZero.Text);

            val+=step;
            if(val>127)
                val=127;
            txtZero.Text=val.ToString();

            SetTrim(val);
        }
        #endregion

        #region btnZeroDown_Click
        /// <summary>
        /// Subtracts the step from the zero trim counter and limits it to -128; for example, -125
        /// minus 10 is sent as -128.
        /// </summary>
        private void btnZeroDown_Click(object sender, System.EventArgs e)
        {
            short step=1;
            
            if(rdo10th.Checked)
                step=10;
            else
                step=1;
            
            short val = System.Convert.ToInt16(txtZero.Text);

            val-=step;
            if(val<-128)
                val=-128;
            txtZero.Text=val.ToString();

            SetTrim(val);
        }
        #endregion
        
        #region btnSpanUp_Click
        /// <summary>
        /// Same as the zero up button but works on the separate span counter in txtSpan; the upper
        /// limit is 127.
        /// </summary>
        private void btnSpanUp_Click(object sender, System.EventArgs e)
        {
            short step=1;
            
            if(rdo10th.Checked)
                step=10;
            else
                step=1;
            
            short val = System.Convert.ToInt16(txtSpan.Text);

            val+=step;
            if(val>127)
                val=127;
            txtSpan.Text=val.ToString();

            SetTrim(val);
        }
        #endregion

        #region btnSpanDown_Click
        /// <summary>
        /// Lowers the span counter by the step with a lower limit of -128, then sends it through
        /// the same trim call as zero.
        /// </summary>
        private void btnSpanDown_Click(object sender, System.EventArgs e)
        {
            short step=1;
            
            if(rdo10th.Checked)
                step=10;
            else
                step=1;
            
            short val = System.Convert.ToInt16(txtSpan.Text);

            val-=step;
            if(val<-128)
                val=-128;
            txtSpan.Text=val.ToString();

            SetTrim(val);
        }
        #endregion

        #region cboCaliCh_SelectedIndexChanged
        /// <summary>
        /// Writes the type for the newly chosen channel, because each channel is set separately on
        /// some modules.
        /// </summary>
        private void cboCaliCh_SelectedIndexChanged(object sender, System.EventArgs e)
        {           
            UpdateCalibtateChType();
        }
        #endregion

        #region UpdateCalibtateChType
        /// <summary>
        /// When activated, it sets the module type for the selected channel and type and enables or
        /// disables the zero controls. Before activation it only picks the label text from the type
        /// already configured in gIO.
        /// </summary>
        private void UpdateCalibtateChType()
        {
            if (activated)
            {
                selectedCh = cboCaliCh.SelectedIndex;

                short result = -1;
                CmdDebug cmd = new CmdDebug("");

                // Shows the zero instruction of the selected type; the branches below may replace
                // it with "-".
                lbSrcMsg.Text = zeroInstruction[cboCaliType.SelectedIndex];

                // In the 7021 branch, only the second type writes a configuration (type 0x32 with
                // the low two bits of FF cleared); the first type only changes the image and
                // controls.
                if (gIO.module.ID.IndexOf("7021") >= 0)  {//7021
                    if (cboCaliType.SelectedIndex > 0) {
                        pBox.Image = imgList.Images[1];
                        result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                            (byte)(0x32), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                        // Firmware at or above 0xb301 allows zero calibration of the voltage type.
                        // Below that, the four zero controls are disabled and the label shows "-".
                        if (gIO.module.hVersion >= 0xb301) {
                            btnZero.Enabled = true;
                            btnZeroUp.Enabled = true;
                            btnZeroDown.Enabled = true;
                            btnZeroOutput.Enabled = true;
                        } else {
                            lbSrcMsg.Text = "-";
                            btnZero.Enabled = false;
                            btnZeroUp.Enabled = false;
                            btnZeroDown.Enabled = false;
                            btnZeroOutput.Enabled = false;
                        }
                    } else {
                        pBox.Image = imgList.Images[0];
                        btnZero.Enabled = true;
                        btnZeroUp.Enabled = true;
                        btnZeroDown.Enabled = true;
                        btnZeroOutput.Enabled = true;
                    }
                } else if (gIO.module.ID.IndexOf("7022") >= 0 || gIO.module.ID=="87026") { //7022
                    // The configuration is written with 0x3F before the per-channel type is set
                    // to the code of the selected item (0x00 or 0x02).
                    result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                            (byte)(0x3F), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));

                    // Sets the channel type to the parsed code of the item, 0x00 or 0x02, right
                    // after the configuration write.
                    result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, (short)selectedCh, calibrateType, (byte)0);
                    if (cboCaliType.SelectedIndex > 0) {
                        pBox.Image = imgList.Images[1];
                        // The 7022 family uses version 0xb200 as its limit and shows image 1 for
                        // both types.
                        if (gIO.module.hVersion >= 0xb200) {
                            btnZero.Enabled = true;
                            btnZeroUp.Enabled = true;
                            btnZeroDown.Enabled = true;
                            btnZeroOutput.Enabled = true;
                        } else {
                            lbSrcMsg.Text = "-";
                            btnZero.Enabled = false;
                            btnZeroUp.Enabled = false;
                            btnZeroDown.Enabled = false;
                            btnZeroOutput.Enabled = false;
                        }
                    } else {
                        pBox.Image = imgList.Images[1];
                        btnZero.Enabled = true;
                        btnZeroUp.Enabled = true;
                        btnZeroDown.Enabled = true;
                        btnZeroOutput.Enabled = true;
                    }
                } else if (gIO.module.ID.IndexOf("7024") >= 0 || gIO.module.ID.IndexOf("7028") >= 0) { ////7024
                    // Multi-type modules get configuration code 0x00 and then a per-channel type
                    // equal to the item position, not the parsed code; item 3 sends type 3.
                    if (gIO.multiTypeCode) {
                        result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                            (byte)(0x00), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                        result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, (short)selectedCh, (byte)cboCaliType.SelectedIndex, (byte)0);
                    } else {
                        // Single-type modules get 0x30 plus the item position as configuration;
                        // for example, item 2 writes 0x32.
                        if ((gIO.module.hVersion >= 0xa300) || (gIO.module.ID.IndexOf("L") >= 0)) {
                            //24L, 7024
                            result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                                (byte)(0x30 + cboCaliType.SelectedIndex), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                        } else {
                            //24
                            if (cboCaliType.SelectedIndex > 0) {
                                // Older 24 firmware has only two items, written as 0x30 for the
                                // first and 0x33 for the second.
                                result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                                    (byte)(0x33), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                            } else {
                                result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                                    (byte)(0x30), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                            }                            
                        }                        
                    }                    
                } else { //default, 7026 and 24(fw.1.2.2.3.7->1499 and fw.1.2.2.3.9->1499)
                    // Same two-step write as the multi-type 7024 path: configuration 0x00, then
                    // the item position as channel type.
                    result = Protocol.SetModuleConfig(gIO, ref cmd, (byte)gIO.netAddress,
                            (byte)(0x00), (byte)gIO.CC, (byte)(gIO.FF & 0xfc));
                    result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, (short)selectedCh, (byte)cboCaliType.SelectedIndex, (byte)0);
                }

                // Raised after every activated update, whichever branch ran.
                EventCenter.OnUpdateCalibrate(); 
            }
            else
            {
                // The checks below read only gIO; nothing is sent to the module in this branch.
                if (gIO.module.ID.IndexOf("7021") >= 0) { //7021
                    if (gIO.TT == 0x30 || gIO.TT == 0x31)
                        lbSrcMsg.Text = zeroInstruction[0];
                    else
                        lbSrcMsg.Text = zeroInstruction[1];
                }
                else if (gIO.module.ID=="87026P") { //7026
                    // The exact ID 87026P is tested before the 7022 branch, which would not match
                    // it anyway because 87026 is compared exactly there.
                    if (gIO.useAOTypeCode[0] == 0x30 || gIO.useAOTypeCode[0] == 0x31)
                        lbSrcMsg.Text = zeroInstruction[0];
                    else
                        lbSrcMsg.Text = zeroInstruction[1];
                }

                else if (gIO.module.ID.IndexOf("7022") >= 0 || gIO.module.ID == "87026") {//7022
                    if (gIO.useAOTypeCode[0] == 0x00 || gIO.useAOTypeCode[0] == 0x01)
                        lbSrcMsg.Text = zeroInstruction[0];
                    else
                        lbSrcMsg.Text = zeroInstruction[1];
                }
                else if (gIO.module.ID.IndexOf("7024") >= 0 || gIO.module.ID.IndexOf("7028") >= 0) { //7024
                   // use multi type code                    
                    if (gIO.multiTypeCode) {
                        // The used type code serves directly as the table index; code 3, for
                        // example, shows "-10 V" from the six-entry table.
                        lbSrcMsg.Text = zeroInstruction[(int)gIO.useAOTypeCode[0]];
                    }
                    else {
                        if ((gIO.module.hVersion >= 0xa300) || (gIO.module.ID.IndexOf("L") >= 0)) { //24L, 7024
                            // TT minus 0x30 gives the index, so TT = 0x32 shows entry 2, "0 V".
                            lbSrcMsg.Text = zeroInstruction[gIO.TT - 0x30];
                        }
                        else 
                        {
                            //24
                            if (gIO.TT == 0x30 || gIO.TT == 0x31)
                                lbSrcMsg.Text = zeroInstruction[0];
                            else
                                lbSrcMsg.Text = zeroInstruction[1];
                        }
                    }                    
                }else {
                    //7026, 24
                    lbSrcMsg.Text = zeroInstruction[(int)gIO.useAOTypeCode[0]];
                }
            }
        }
        #endregion

        #region ShowCaliSteps
        /// <summary>
        /// Puts the step list for the module family into txtMsg. The first test catches exact 7026
        /// and 87026P, any ID with 24U or 28, and 24 IDs at version 0xa301 or above. Only the 7021,
        /// 7022 and older 24 branches depend on typeCode.
        /// </summary>
        private void ShowCaliSteps(byte typeCode)
        {
            CaliMsg = string.Empty;

            // This is checked before 7021, so an ID containing both 28 and 7021 gets the general
            // text. 7028 IDs land here through the "28" test.
            if (gIO.module.ID == "7026" || gIO.module.ID.IndexOf("24U") >= 0 || gIO.module.ID == "87026P" || gIO.module.ID.IndexOf("28") >= 0 ||
                (gIO.module.ID.IndexOf("24") >= 0 && gIO.module.hVersion >= 0xa301))
            {
                CaliMsg += "1. Warm up the module for at least 30 minutes." + "\r\n";
                CaliMsg += "2. If you want to calibrate for current type, then connect a current meter to the current output channel 0 terminal of the module." + "\r\n";
                CaliMsg += "If you want to calibrate for voltage type, then connect a voltage meter to the voltage output channel 0 terminal of the module." + "\r\n";
                CaliMsg += "3. Set the type code to the type you want to calibrate. Refer to Section 2.24 for details." + "\r\n";
                CaliMsg += "4. Send command to output zero calibration current/voltage." + "\r\n";
                CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to zero calibration current/voltage." + "\r\n";
                CaliMsg += "6. Send the zero calibration command." + "\r\n";
                CaliMsg += "7. Send command to output span calibration current/voltage." + "\r\n";
                CaliMsg += "8. Repeat to send the trim command and check the meter until the meter's reading is nearest to span calibration current/voltage." + "\r\n";
                CaliMsg += "9. Send the span calibration command." + "\r\n";
                CaliMsg += "10. Repeat steps 1 to 9 for channel 1, 2 and 3 and so on." + "\r\n";
            }
            else if (gIO.module.ID.IndexOf("7021") >= 0)
            {
                // Codes 0x30 and 0x31 get the current steps; any other code gets the voltage
                // steps.
                if (typeCode == 0x30 || typeCode == 0x31)
                {
                    CaliMsg = "Current(I) Calibration" + "\r\n";
                    CaliMsg += "1. Set the jumper JP1 to select internal power and connect a current meter to the current output terminal of the module." + "\r\n";
                    CaliMsg += "If there is no current meter then you can use a voltage meter with a shunt resistor of 250 ohm and 0.1%. " + "\r\n";
                    CaliMsg += "The current (I) can be calculated using the equation, I = V (voltage) / 250." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 30, 0 ~ 20 mA." + "\r\n";
                    CaliMsg += "4. Send command to output 4 mA." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to 4 mA." + "\r\n";
                    CaliMsg += "6. Send the 4 mA calibration command." + "\r\n";
                    CaliMsg += "7. Send command to output 20 mA." + "\r\n";
                    CaliMsg += "8. Repeat to send the trim command and check the meter until the meter's reading is nearest to 20 mA." + "\r\n";
                    CaliMsg += "9. Send the 20 mA calibration command." + "\r\n";
                }
                else
                {
                    CaliMsg = "Voltage(V) Calibration" + "\r\n";
                    CaliMsg += "1. Connect a voltage meter to the voltage output terminal of the module." + "\r\n";
                    CaliMsg += "Short the current output terminal for the read-back requirement." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 32, 0 ~ 10 V." + "\r\n";
                    CaliMsg += "4. Send command to output 10 V." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to 10 V." + "\r\n";
                    CaliMsg += "6. Send the 10 V calibration command." + "\r\n";                    
                }
            }
            else if (gIO.module.ID.IndexOf("7022") >= 0 || gIO.module.ID == "87026") {
                // The 7022 family uses codes 0x00 and 0x01 for current, matching the parsed codes
                // of its list.
                if (typeCode == 0x00 || typeCode == 0x01) {
                    CaliMsg = "Current(I) Calibration" + "\r\n";
                    CaliMsg += "1. Set the jumper JP1 to select internal power and connect a current meter to the current output channel 0 terminal of the module." + "\r\n";
                    CaliMsg += "If there is no current meter then you can use a voltage meter with a shunt resistor of 250 ohm and 0.1%." + "\r\n";
                    CaliMsg += "The current (I) can be calculated using the equation, I = V (voltage) / 250." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 0, 0 ~ 20 mA." + "\r\n";
                    CaliMsg += "4. Send command to output 4 mA." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to 4 mA." + "\r\n";
                    CaliMsg += "6. Send the 4 mA calibration command." + "\r\n";
                    CaliMsg += "7. Send command to output 20 mA." + "\r\n";
                    CaliMsg += "8. Repeat to send the trim command and check the meter until the meter's reading is nearest to 20 mA." + "\r\n";
                    CaliMsg += "9. Send the 20 mA calibration command." + "\r\n";
                    CaliMsg += "10. Repeat steps 1 to 9 for channel 1." + "\r\n";
                }
                else {
                    CaliMsg = "Voltage(V) Calibration" + "\r\n";
                    CaliMsg += "1. Connect a voltage meter to the voltage output channel 0 terminal of the module." + "\r\n";
                    CaliMsg += "Short the current output terminal for the read-back requirement." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 2, 0 ~ 10 V." + "\r\n";
                    CaliMsg += "4. Send command to output 10 V." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to 10 V." + "\r\n";
                    CaliMsg += "6. Send the 10 V calibration command." + "\r\n";
                    CaliMsg += "7. Repeat steps 1 to 9 for channel 1." + "\r\n";
                }
            }
            else if (gIO.module.ID.IndexOf("24") >= 0 && gIO.module.hVersion < 0xa301)
            { //24, fw 1.2.1.00 ~ 1.2.3.14
                // Codes 0x30 and 0x31 get the current steps; 0x33, the other listed code, gets the
                // voltage steps.
                if (typeCode < 0x32) //current
                {
                    CaliMsg = "Current(I) Calibration" + "\r\n";
                    CaliMsg += "1. Connect a current meter and an external power source to the current output channel 0 terminal of the module." + "\r\n";
                    CaliMsg += "If there is no current meter then you can use a voltage meter with a shunt resistor of 250 ohm and 0.1%." + "\r\n";
                    CaliMsg += "The current (I) can be calculated using the equation, I = V (voltage) / 250." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 30, 0 ~ 20 mA." + "\r\n";
                    CaliMsg += "4. Send command to output 0 mA." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter‟s reading is nearest to 0 mA." + "\r\n";
                    CaliMsg += "6. Send the 0 mA calibration command." + "\r\n";
                    CaliMsg += "7. Send command to output 20 mA." + "\r\n";
                    CaliMsg += "8. Repeat to send the trim command and check the meter until the meter's reading is nearest to 20 mA." + "\r\n";
                    CaliMsg += "9. Send the 20 mA calibration command." + "\r\n";
                    CaliMsg += "10. Repeat steps 1 to 9 for channel 1, 2 and 3." + "\r\n";
                }
                else //voltage
                {
                    CaliMsg = "Voltage(V) Calibration" + "\r\n";
                    CaliMsg += "1. Connect a voltage meter to the voltage output channel 0 terminal of the module." + "\r\n";
                    CaliMsg += "2. Warm up the module for at least 30 minutes." + "\r\n";
                    CaliMsg += "3. Set the type code to 33, -10 V ~ +10 V." + "\r\n";
                    CaliMsg += "4. Send command to output -10 V." + "\r\n";
                    CaliMsg += "5. Repeat to send the trim command and check the meter until the meter's reading is nearest to –10 V." + "\r\n";
                    CaliMsg += "6. Send the –10 V calibration command." + "\r\n";
                    CaliMsg += "7. Send command to output +10 V." + "\r\n";
                    CaliMsg += "8. Repeat to send the trim command and check the meter until the meter's reading is nearest to +10 V." + "\r\n";
                    CaliMsg += "9. Send the 10 V calibration command." + "\r\n";
                    CaliMsg += "10. Repeat steps 1 to 9 for channel 1, 2 and 3." + "\r\n";
                }
            }

            // When no branch matches, CaliMsg stays empty and the step box is cleared.
            txtMsg.Text = CaliMsg;
        }
        #endregion
	}//end of class
}
