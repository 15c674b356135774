namespace LANNOTRA
{
    partial class frmRemoteTCP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cboRemoteCOM = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboPAC = new System.Windows.Forms.ComboBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cboRemoteCOM
            // 
            this.cboRemoteCOM.Location = new System.Drawing.Point(197, 41);
            this.cboRemoteCOM.Name = "cboRemoteCOM";
            this.cboRemoteCOM.Size = new System.Drawing.Size(151, 23);
            this.cboRemoteCOM.TabIndex = 129;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(20, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 17);
            this.label6.Text = "PAC Model";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(18, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 17);
            this.label5.Text = "Connect Remote Port";
            // 
            // cboPAC
            // 
            this.cboPAC.Location = new System.Drawing.Point(197, 10);
            this.cboPAC.Name = "cboPAC";
            this.cboPAC.Size = new System.Drawing.Size(151, 23);
            this.cboPAC.TabIndex = 127;
            this.cboPAC.SelectedIndexChanged += new System.EventHandler(this.cboPAC_SelectedIndexChanged);
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(197, 72);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(151, 23);
            this.txtIP.TabIndex = 128;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(20, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 17);
            this.label4.Text = "IP Address";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.btnOK.Location = new System.Drawing.Point(369, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(141, 33);
            this.btnOK.TabIndex = 133;
            this.btnOK.Text = "Connect";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmRemoteTCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(526, 139);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboRemoteCOM);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboPAC);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.label4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemoteTCP";
            this.Text = "frmRemoteTCP";
            this.Load += new System.EventHandler(this.frmRemoteTCP_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboRemoteCOM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboPAC;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnOK;
    }
}
