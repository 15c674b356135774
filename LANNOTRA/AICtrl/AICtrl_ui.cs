/*
 * Creates AICtrl's designer controls: the header labels, the shared cboSampleRate combo, the
 * copy-to-all button and the Enable All checkbox, and hooks up their SelectedIndexChanged, Click
 * and CheckStateChanged handlers. The constructor calls InitializeComponent before InitAI, and
 * InitAI then moves, relabels or hides these controls and adds the per-channel ones, so the
 * locations set here are only starting points.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace LANNOTRA
{
    public partial class AICtrl : System.Windows.Forms.UserControl
    {
        #region Windows component design code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbSampleRate;
        /// <summary>
        /// Reused for three jobs: the 87016 sampling rate, the 7016/7016D channel-select mode, and
        /// the 7018R thermocouple open-detection switch. InitAI clears the 2Hz/10Hz items added
        /// here for the last two.
        /// </summary>
        private System.Windows.Forms.ComboBox cboSampleRate;
        private System.Windows.Forms.CheckBox ckAsCh0;
        private System.Windows.Forms.Button btnAsCh0;
        private System.Windows.Forms.Label lbCHType;
        private System.Windows.Forms.Label lbAIValues;
        private System.Windows.Forms.Label lbChType1;
        private System.Windows.Forms.Label lbAIValues1;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Label lbTypeCode;
        private System.Windows.Forms.Label lbWire0;
        private System.Windows.Forms.Label lbWire1;
        private System.Windows.Forms.CheckBox ckEnAll;

        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; child controls in Controls are
            // disposed by the base call.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Windows component needed design function - Do not to modify design function by using the program code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AICtrl ) );
            this.lbSampleRate = new System.Windows.Forms.Label();
            this.cboSampleRate = new System.Windows.Forms.ComboBox();
            this.ckAsCh0 = new System.Windows.Forms.CheckBox();
            this.btnAsCh0 = new System.Windows.Forms.Button();
            this.lbCHType = new System.Windows.Forms.Label();
            this.lbAIValues = new System.Windows.Forms.Label();
            this.lbChType1 = new System.Windows.Forms.Label();
            this.lbAIValues1 = new System.Windows.Forms.Label();
            this.imgList = new System.Windows.Forms.ImageList();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.lbWire0 = new System.Windows.Forms.Label();
            this.lbWire1 = new System.Windows.Forms.Label();
            this.ckEnAll = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbSampleRate
            //
            this.lbSampleRate.Location = new System.Drawing.Point( 3, 2 );
            this.lbSampleRate.Name = "lbSampleRate";
            this.lbSampleRate.Size = new System.Drawing.Size( 214, 20 );
            this.lbSampleRate.Text = "Sample Rate";
            this.lbSampleRate.Visible = false;
            // 
            // cboSampleRate
            // 
            this.cboSampleRate.Items.Add( "2Hz" );
            this.cboSampleRate.Items.Add( "10Hz" );
            this.cboSampleRate.Location = new System.Drawing.Point( 223, 0 );
            this.cboSampleRate.Name = "cboSampleRate";
            this.cboSampleRate.Size = new System.Drawing.Size( 160, 23 );
            this.cboSampleRate.TabIndex = 95;
            this.cboSampleRate.Visible = false;
            this.cboSampleRate.SelectedIndexChanged += new System.EventHandler( this.cboSampleRate_SelectedIndexChanged );
            // 
            // ckAsCh0
            // 
            this.ckAsCh0.Location = new System.Drawing.Point( 399, 298 );
            this.ckAsCh0.Name = "ckAsCh0";
            this.ckAsCh0.Size = new System.Drawing.Size( 186, 25 );
            this.ckAsCh0.TabIndex = 96;
            this.ckAsCh0.Text = "Set all channels as CH0";
            this.ckAsCh0.Visible = false;
            // 
            // btnAsCh0
            //
            this.btnAsCh0.Location = new System.Drawing.Point( 204, 296 );
            this.btnAsCh0.Name = "btnAsCh0";
            this.btnAsCh0.Size = new System.Drawing.Size( 185, 26 );
            this.btnAsCh0.TabIndex = 98;
            this.btnAsCh0.Text = "Set all channels as AI:00";
            this.btnAsCh0.Click += new System.EventHandler( this.btnAsCh0_Click );
            // 
            // lbCHType
            // 
            this.lbCHType.Location = new System.Drawing.Point( 56, 38 );
            this.lbCHType.Name = "lbCHType";
            this.lbCHType.Size = new System.Drawing.Size( 80, 20 );
            this.lbCHType.Text = "Type Code";
            // 
            // lbAIValues
            //
            this.lbAIValues.Location = new System.Drawing.Point( 160, 38 );
            this.lbAIValues.Name = "lbAIValues";
            this.lbAIValues.Size = new System.Drawing.Size( 109, 20 );
            this.lbAIValues.Text = "AI Value";
            // 
            // lbChType1
            // 
            this.lbChType1.Location = new System.Drawing.Point( 433, 38 );
            this.lbChType1.Name = "lbChType1";
            this.lbChType1.Size = new System.Drawing.Size( 80, 20 );
            this.lbChType1.Text = "Type Code";
            this.lbChType1.Visible = false;
            // 
            // lbAIValues1
            // 
            this.lbAIValues1.Location = new System.Drawing.Point( 537, 38 );
            this.lbAIValues1.Name = "lbAIValues1";
            this.lbAIValues1.Size = new System.Drawing.Size( 109, 20 );
            this.lbAIValues1.Text = "AI Value";
            this.lbAIValues1.Visible = false;
            // 
            // imgList
            // 
            this.imgList.Images.Clear();
            // The control's .resx is lost and the library embeds none: three blank placeholder images.
            this.imgList.Images.Add( new System.Drawing.Bitmap( 16, 16 ) );
            this.imgList.Images.Add( new System.Drawing.Bitmap( 16, 16 ) );
            this.imgList.Images.Add( new System.Drawing.Bitmap( 16, 16 ) );
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point( 399, 5 );
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size( 267, 22 );
            this.lbTypeCode.Visible = false;
            // 
            // lbwire0
            // 
            this.lbWire0.Location = new System.Drawing.Point( 291, 38 );
            this.lbWire0.Name = "lbWire0";
            this.lbWire0.Size = new System.Drawing.Size( 98, 20 );
            this.lbWire0.Text = "Wiring Status";
            // 
            // lbwire1
            // 
            this.lbWire1.Location = new System.Drawing.Point( 670, 38 );
            this.lbWire1.Name = "lbWire1";
            this.lbWire1.Size = new System.Drawing.Size( 98, 20 );
            this.lbWire1.Text = "Wiring Status";
            // 
            // ckEnAll
            // 
            this.ckEnAll.Location = new System.Drawing.Point( 3, 298 );
            this.ckEnAll.Name = "ckEnAll";
            this.ckEnAll.Size = new System.Drawing.Size( 133, 25 );
            this.ckEnAll.TabIndex = 100;
            this.ckEnAll.Text = "Enable All";
            this.ckEnAll.CheckStateChanged += new System.EventHandler( this.ckEnAll_CheckStateChanged );
            // 
            // AICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.ckEnAll );
            this.Controls.Add( this.lbWire1 );
            this.Controls.Add( this.lbWire0 );
            this.Controls.Add( this.lbTypeCode );
            this.Controls.Add( this.lbChType1 );
            this.Controls.Add( this.lbAIValues1 );
            this.Controls.Add( this.lbCHType );
            this.Controls.Add( this.lbAIValues );
            this.Controls.Add( this.btnAsCh0 );
            this.Controls.Add( this.ckAsCh0 );
            this.Controls.Add( this.lbSampleRate );
            this.Controls.Add( this.cboSampleRate );
            this.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Regular );
            this.Name = "AICtrl";
            this.Size = new System.Drawing.Size( 773, 347 );
            this.ResumeLayout( false );

        }

        #endregion
        /// <summary>
        /// Point just right of btnAsCh0, where a caller can place an extra control. InitAI sets it
        /// only when type-code combo boxes exist; otherwise it stays at (0, 0).
        /// </summary>
        public System.Drawing.Point AsCh0 = new Point( 0, 0 );
        /// <summary>
        /// The constructor fills these from the executing assembly's name and version.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;

        /// <summary>
        /// Headers for the two CJC offset columns. InitAI adds them to Controls only when it
        /// creates CJC text boxes, and adds lbCHcjc1 only when a second column starts at delCh.
        /// </summary>
        Label lbCHcjc = new Label();
        Label lbCHcjc1 = new Label();
    }
}
