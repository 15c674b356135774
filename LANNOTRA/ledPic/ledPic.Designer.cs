namespace LANNOTRA
{
    partial class ledPic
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
            this.pBox = new System.Windows.Forms.PictureBox();
            this.lbCH = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pBox
            // 
            this.pBox.Location = new System.Drawing.Point(47, 1);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(22, 16);
            // 
            // lbCH
            // 
            this.lbCH.Location = new System.Drawing.Point(0, 0);
            this.lbCH.Name = "lbCH";
            this.lbCH.Size = new System.Drawing.Size(44, 20);
            this.lbCH.Text = "lbCH";
            // 
            // ledPic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbCH);
            this.Controls.Add(this.pBox);
            this.Name = "ledPic";
            this.Size = new System.Drawing.Size(70, 20);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pBox;
        private System.Windows.Forms.Label lbCH;
    }
}
