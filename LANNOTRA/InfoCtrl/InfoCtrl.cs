/*
 * Shows a module's wiring and pin images. InfoCtrl is built around a CIO, and only when a
 * pin-assignment PNG for the module exists does it lay out a column of buttons: pin, internal
 * structure, and one for each channel kind the module has. While building them it writes each
 * image path into the shared CIO object. Each button's Tag selects which of those stored paths
 * ShowImage opens. ShowImage then opens a new frmPic window that loads the file and sizes itself
 * to the image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// 模組資訊圖
    /// </summary>
    public class frmPic : Form
    {
        IContainer components = null;
        private PictureBox picBox;

        #region Windows Form Designer generated code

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
            this.picBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.Location = new System.Drawing.Point(3, 3);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(635, 436);

            // 
            // frmPic
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new System.Drawing.Size(638, 455);
            base.Controls.Add(this.picBox);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.Name = "frmPic";
            this.Text = "frmPic";
            base.Load += new System.EventHandler(this.frmPic_Load);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Set by the constructor before InitializeComponent and read only in the Load handler, so
        /// it must hold a usable file path by the time the form is shown.
        /// </summary>
        string bitmapFile = string.Empty;
        public frmPic(string file)
        {
            bitmapFile = file;
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form first loads, so a missing or unreadable file throws here, on Show,
        /// not at construction.
        /// </summary>
        private void frmPic_Load(object sender, EventArgs e)
        {
            //設定Path
            FileStream fs = new FileStream(this.bitmapFile, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // Create image.
            Image loadedImage;
            // A Bitmap made straight from a stream needs that stream to stay open for its
            // lifetime. Copying into a second Bitmap lets the stream be closed at the end of this
            // method while the picture box keeps a working image.
            using (Image srcImage = new Bitmap(fs))
            {
                // Copy the pixels so the image no longer depends on the stream.
                loadedImage = new Bitmap(srcImage);
            }
            // The picture box takes the image's natural pixel size, so nothing is scaled.
            // AutoScroll on the form handles anything larger than the visible area.
            int width = loadedImage.Width;
            int height = loadedImage.Height;
            // Set size picture box
            this.picBox.Size = new System.Drawing.Size(width, height);
            // Put image on picturebox control
            this.picBox.Image = loadedImage;
            // set form
            this.Width = width + 10;
            // The extra 10 and 40 pixels leave room for the border and title bar around the image.
            // A 400x300 image gives a 410x340 form.
            this.Height = height + 40;
            // Safe to close only because loadedImage is an independent copy. The source bitmap
            // that used the stream was already disposed by the using block.
            fs.Close();
        }

    }
    /// <summary>
    /// 模組訊息
    /// </summary>
    public class InfoCtrl : UserControl
    {
        IContainer components = null;

        /// <summary>
        /// Shared module state. InitUI writes the image paths into it, and ShowImage reads them
        /// back.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Becomes true only when the pin image was found and the buttons were built. Otherwise it
        /// stays false and the control is left empty.
        /// </summary>
        public Boolean hasFile = false;

        private Button aiBtn;
        private Button aoBtn;
        private Button diBtn;
        private Button doBtn;
        private Button cfBtn;
        private Button pwmBtn;
        private Button pinBtn;
        private Button internBtn;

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
            this.SuspendLayout();
            // 
            // InfoCtrl
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Font = new Font("Tahoma", 10.0f, FontStyle.Regular);
            base.Name = "InfoCtrl";
            base.Size = new System.Drawing.Size(530, 285);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this is already set when the
        /// constructor calls InitUI. File names are formed by plain concatenation, so the value
        /// must end with a directory separator.
        /// </summary>
        string path = Document.wirePath;

        /// <summary>
        /// 模組訊息
        /// </summary>
        public InfoCtrl(CIO io)
        {
            this.gIO = io;

            // Layout and font are set first, so the buttons InitUI adds inherit the Tahoma 10
            // font.
            this.InitializeComponent();
            this.InitUI();
        }


        /// <summary>
        /// 畫出模組影像內容
        /// </summary>
        private void InitUI()
        {
            // The pin image gates the whole panel: without module ID + "_pin.png" in the wire
            // folder, no button is created at all, even for channels the module has.
            if (FileUtil.IsFileExist(this.path + this.gIO.module.ID + "_pin.png"))
            {
                this.hasFile = true;

                // Buttons stack in one column at X 25. The first top edge is 20 and each added
                // button moves the next one down 35. With pin, intern, DI and DO present, the DO
                // button sits at top 125.
                int BtnWide = 180;    //按鈕寬度
                int BtnHeight = 30;   //按鈕高度
                int BtnX = 25;
                int BtnY = 35;
                int BtnTop = 20;
                // The stored path is what ShowImage later checks and opens. The Tag "pin" is the
                // key that links this button to that field.
                this.gIO.pinFile = this.path + this.gIO.module.ID + "_pin.png";
                if (this.gIO.pinFile != string.Empty)
                {
                    this.pinBtn = new Button();
                    this.pinBtn.Text = "Pin Assignment";
                    this.pinBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.pinBtn);
                    this.pinBtn.Location = new Point(BtnX, BtnTop);
                    this.pinBtn.Tag = "pin";
                    this.pinBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                // Only the path is stored here. Whether the internal-structure file really exists
                // is checked later, when the button is clicked.
                this.gIO.internFile = this.path + this.gIO.module.ID + "_intern.png";
                if (this.gIO.internFile != string.Empty)
                {
                    this.internBtn = new Button();
                    this.internBtn.Text = "Internal Structure";
                    this.internBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.internBtn);
                    this.internBtn.Location = new Point(BtnX, BtnTop);
                    this.internBtn.Tag = "intern";
                    this.internBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                // The DI, DO, AI, AO, CF and PWM buttons appear only for a channel count above
                // zero. A module without DI channels leaves diFile untouched and gets no DI
                // button.
                if (this.gIO.module.diCh > 0)
                {
                    this.gIO.diFile = this.path + this.gIO.module.ID + "_di.png";
                    this.diBtn = new Button();
                    this.diBtn.Text = "DI Wiring";
                    this.diBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.diBtn);
                    this.diBtn.Location = new Point(BtnX, BtnTop);
                    this.diBtn.Tag = "di";
                    this.diBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                if (this.gIO.module.doCh > 0)
                {
                    this.gIO.doFile = this.path + this.gIO.module.ID + "_do.png";
                    this.doBtn = new Button();
                    this.doBtn.Text = "DO Wiring";
                    this.doBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.doBtn);
                    this.doBtn.Location = new Point(BtnX, BtnTop);
                    this.doBtn.Tag = "do";
                    this.doBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                if (this.gIO.module.aiCh > 0)
                {
                    this.gIO.aiFile = this.path + this.gIO.module.ID + "_ai.png";
                    this.aiBtn = new Button();
                    this.aiBtn.Text = "AI Wiring";
                    this.aiBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.aiBtn);
                    this.aiBtn.Location = new Point(BtnX, BtnTop);
                    this.aiBtn.Tag = "ai";
                    this.aiBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                if (this.gIO.module.aoCh > 0)
                {
                    this.gIO.aoFile = this.path + this.gIO.module.ID + "_ao.png";
                    this.aoBtn = new Button();
                    this.aoBtn.Text = "AO Wiring";
                    this.aoBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.aoBtn);
                    this.aoBtn.Location = new Point(BtnX, BtnTop);
                    this.aoBtn.Tag = "ao";
                    this.aoBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }

                if (this.gIO.module.cfCh > 0)
                {
                    this.gIO.cfFile = this.path + this.gIO.module.ID + "_cf.png";
                    this.cfBtn = new Button();
                    this.cfBtn.Text = "Counter/Frequency Wiring";
                    this.cfBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.cfBtn);
                    this.cfBtn.Location = new Point(BtnX, BtnTop);
                    this.cfBtn.Tag = "cf";
                    this.cfBtn.Click += new EventHandler(ShowImage);
                    BtnTop += BtnY;
                }
                // Each block assigns its button a Tag string that must match a case label in
                // ShowImage exactly, or clicking it does nothing.
                if (this.gIO.module.pwmCh > 0)
                {
                    this.gIO.pwmFile = this.path + this.gIO.module.ID + "_pwm.png";
                    this.pwmBtn = new Button();
                    this.pwmBtn.Text = "PWM Assignment";
                    this.pwmBtn.Size = new Size(BtnWide, BtnHeight);
                    this.Controls.Add(this.pwmBtn);
                    this.pwmBtn.Location = new Point(BtnX, BtnTop);
                    this.pwmBtn.Tag = "pwm";
                    this.pwmBtn.Click += new EventHandler(ShowImage);

                    BtnTop += BtnY;
                }
            }
        }

        /// <summary>
        /// 開啟模組資料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowImage(Object sender, EventArgs e)
        {
            // Stays empty unless the matching file exists, and an empty value below means no
            // window opens.
            string strpath = string.Empty;
            // Works only for the Buttons wired up in InitUI. Each of them has a non-null string
            // Tag.
            string type = ((Button)sender).Tag.ToString();

            // Maps the Tag to the CIO path field written by InitUI. An unknown Tag matches no case
            // and leaves strpath empty.
            switch (type)
            {
                case "pin":
                    {
                        // The file is checked again at click time, so a file removed after the
                        // panel was built is skipped quietly instead of failing inside frmPic.
                        if (FileUtil.IsFileExist(this.gIO.pinFile))
                        {
                            strpath = this.gIO.pinFile;
                        }
                    }
                    break;

                case "intern":
                    {
                        if (FileUtil.IsFileExist(this.gIO.internFile))
                        {
                            strpath = this.gIO.internFile;
                        }
                    }
                    break;

                case "di":
                    {
                        if (FileUtil.IsFileExist(this.gIO.diFile))
                        {
                            strpath = this.gIO.diFile;
                        }
                    }
                    break;
                case "do":
                    {
                        if (FileUtil.IsFileExist(this.gIO.doFile))
                        {
                            strpath = this.gIO.doFile;
                        }
                    }
                    break;
                case "ai":
                    {
                        if (FileUtil.IsFileExist(this.gIO.aiFile))
                        {
                            strpath = this.gIO.aiFile;
                        }
                    }
                    break;
                case "ao":
                    {
                        if (FileUtil.IsFileExist(this.gIO.aoFile))
                        {
                            strpath = this.gIO.aoFile;
                        }
                    }
                    break;
                case "cf":
                    {
                        if (FileUtil.IsFileExist(this.gIO.cfFile))
                        {
                            strpath = this.gIO.cfFile;
                        }
                    }
                    break;
                case "pwm":
                    {
                        if (FileUtil.IsFileExist(this.gIO.pwmFile))
                        {
                            strpath = this.gIO.pwmFile;
                        }
                    }
                    break;
            }

            // A missing file or unknown Tag ends the click here with no message.
            if (strpath != string.Empty)
            {
                // Show is modeless and creates a new form on every click, so repeated clicks open
                // several separate image windows.
                frmPic frm = new frmPic(strpath);
                frm.Show();
            }
        }
    }
}
