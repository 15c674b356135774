namespace LANNOTRA {
    partial class mCJCCtrl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lbModuleCJC = new System.Windows.Forms.Label();
            this.ckCJCEnable = new System.Windows.Forms.CheckBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.mtxtCJC = new System.Windows.Forms.TextBox();
            this.lbTemper = new System.Windows.Forms.Label();
            this.txtCJCTemper = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbModuleCJC
            // 
            this.lbModuleCJC.Location = new System.Drawing.Point(145, 8);
            this.lbModuleCJC.Name = "lbModuleCJC";
            this.lbModuleCJC.Size = new System.Drawing.Size(118, 20);
            this.lbModuleCJC.Text = "Module CJC Offset";
            // 
            // ckCJCEnable
            // 
            this.ckCJCEnable.Location = new System.Drawing.Point(3, 4);
            this.ckCJCEnable.Name = "ckCJCEnable";
            this.ckCJCEnable.Size = new System.Drawing.Size(146, 24);
            this.ckCJCEnable.TabIndex = 93;
            this.ckCJCEnable.Text = "Enable/Disable CJC";
            this.ckCJCEnable.CheckStateChanged += new System.EventHandler(this.ckCJCEnable_CheckStateChanged);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(314, 6);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(20, 20);
            this.btnUp.TabIndex = 94;
            this.btnUp.Text = "+";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(335, 6);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(20, 20);
            this.btnDown.TabIndex = 95;
            this.btnDown.Text = "-";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // mtxtCJC
            // 
            this.mtxtCJC.Location = new System.Drawing.Point(262, 5);
            this.mtxtCJC.Name = "mtxtCJC";
            this.mtxtCJC.Size = new System.Drawing.Size(46, 23);
            this.mtxtCJC.TabIndex = 96;
            // 
            // lbTemper
            // 
            this.lbTemper.Location = new System.Drawing.Point(357, 7);
            this.lbTemper.Name = "lbTemper";
            this.lbTemper.Size = new System.Drawing.Size(83, 21);
            this.lbTemper.Text = "Temperature";
            // 
            // txtCJCTemper
            // 
            this.txtCJCTemper.Location = new System.Drawing.Point(443, 4);
            this.txtCJCTemper.Name = "txtCJCTemper";
            this.txtCJCTemper.Size = new System.Drawing.Size(63, 23);
            this.txtCJCTemper.TabIndex = 98;
            // 
            // mCJCCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtCJCTemper);
            this.Controls.Add(this.lbTemper);
            this.Controls.Add(this.mtxtCJC);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lbModuleCJC);
            this.Controls.Add(this.ckCJCEnable);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "mCJCCtrl";
            this.Size = new System.Drawing.Size(507, 31);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbModuleCJC;
        private System.Windows.Forms.CheckBox ckCJCEnable;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.TextBox mtxtCJC;
        private System.Windows.Forms.Label lbTemper;
        private System.Windows.Forms.TextBox txtCJCTemper;
    }
}
