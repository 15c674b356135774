/*
 * Shows a borderless splash window with no caption buttons, whose picture box is docked to fill
 * the client area and stretches its designer-embedded image to the form's size. Once loaded, the
 * window dismisses itself after two seconds through a UI timer, or sooner if it loses activation
 * to another window, whichever happens first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DCON_Utility_PC
{
    public class frmBMP : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pBox;
        private Image theImage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBMP));
            this.pBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pBox
            // 
            this.pBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBox.Image = ((System.Drawing.Image)(resources.GetObject("pBox.Image")));
            this.pBox.Location = new System.Drawing.Point(0, 0);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(632, 451);
            this.pBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // frmBMP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(632, 451);
            this.ControlBox = false;
            this.Controls.Add(this.pBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBMP";
            this.Text = "Form2";
            this.Deactivate += new System.EventHandler(this.Startup_Deactivate);
            this.Load += new System.EventHandler(this.frmBMP_Load);
            this.ResumeLayout(false);
        }
        #endregion
        private System.ComponentModel.IContainer components = null;

        public frmBMP()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void frmBMP_Load(object sender, EventArgs e)
        {
            // Closes after 2000 ms without blocking the UI thread, so the form keeps handling
            // messages meanwhile.
            System.Windows.Forms.Timer closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Interval = 2000;
            // The handler stops and disposes its own timer before closing, so the tick fires only
            // once and the timer does not outlive the form.
            closeTimer.Tick += (s, args) => { closeTimer.Stop(); closeTimer.Dispose(); Close(); };
            closeTimer.Start();
        }

        /// <summary>
        /// Activating any other window closes the splash at once, without waiting for the timer.
        /// </summary>
        private void Startup_Deactivate(object sender, EventArgs e)
        {
                Close();
        }
    }
}
