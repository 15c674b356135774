/*
 * Shows a module's wiring pictures in a tab control, with one picture box per tab. The constructor
 * first looks for "<module ID>_pin.png" under the wire path. Only if that file exists does it
 * record file paths on the CIO object, load each PNG that is present into its picture box, and
 * remove the tabs for channel types the module lacks. It then sizes the tab control and calls
 * AdjustUI once. AdjustUI sets all seven boxes' size mode from the mode field and then advances
 * that field. LoadImage turns each file into a Bitmap through a shared read-only FileStream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Tab panel of module diagrams, filled only when the module's "_pin.png" exists under
    /// Document.wirePath.
    /// </summary>
    public class pinwirCtrl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl tbPage;
        private TabPage tbPin;
        private TabPage tbDIO;
        private TabPage tbAI;
        private TabPage tbAO;
        private TabPage tbCF;
        private TabPage tbPWM;
        private PictureBox picPin;
        private TabPage tbIntern;
        private PictureBox picIntern;
        private PictureBox picDIO;
        private PictureBox picAI;
        private PictureBox picAO;
        private PictureBox picCF;
        private PictureBox picPWM;
        /// <summary>
        /// Supplies the module (ID and channel counts) and receives the picture paths the
        /// constructor works out.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Becomes true only when the pin picture is found; the constructor then uses it to decide
        /// whether AdjustUI runs.
        /// </summary>
        public bool hasFile = false;
        private Bitmap lastImage;
        /// <summary>
        /// Read once when the instance is created, so a later change to Document.wirePath does not
        /// affect a control that already exists.
        /// </summary>
        private string path = Document.wirePath;
        // mode[0]: 原始大小,mode[1]: 縮小至視窗寬度,mode[2]: 隨圖比例
        private int mode = 1; //預設為1,最佳畫面
        private string lastImagePath = "";


        #region Windows Form Designer generated code


        /// Clean up any resources being used.

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Lets the UserControl base release its own window resources after the designer
            // container.
            base.Dispose(disposing);
        }



        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.

        private void InitializeComponent()
        {
            this.tbPage = new System.Windows.Forms.TabControl();
            this.tbPin = new System.Windows.Forms.TabPage();
            this.picPin = new System.Windows.Forms.PictureBox();
            this.tbIntern = new System.Windows.Forms.TabPage();
            this.picIntern = new System.Windows.Forms.PictureBox();
            this.tbDIO = new System.Windows.Forms.TabPage();
            this.picDIO = new System.Windows.Forms.PictureBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.picAI = new System.Windows.Forms.PictureBox();
            this.tbAO = new System.Windows.Forms.TabPage();
            this.picAO = new System.Windows.Forms.PictureBox();
            this.tbCF = new System.Windows.Forms.TabPage();
            this.picCF = new System.Windows.Forms.PictureBox();
            this.tbPWM = new System.Windows.Forms.TabPage();
            this.picPWM = new System.Windows.Forms.PictureBox();
            this.tbPage.SuspendLayout();
            this.tbPin.SuspendLayout();
            this.tbIntern.SuspendLayout();
            this.tbDIO.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tbAO.SuspendLayout();
            this.tbCF.SuspendLayout();
            this.tbPWM.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbPage
            // 
            this.tbPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPage.Controls.Add(this.tbPin);
            this.tbPage.Controls.Add(this.tbIntern);
            this.tbPage.Controls.Add(this.tbDIO);
            this.tbPage.Controls.Add(this.tbAI);
            this.tbPage.Controls.Add(this.tbAO);
            this.tbPage.Controls.Add(this.tbCF);
            this.tbPage.Controls.Add(this.tbPWM);
            this.tbPage.Location = new System.Drawing.Point(2, 3);
            this.tbPage.Name = "tbPage";
            this.tbPage.SelectedIndex = 0;
            this.tbPage.Size = new System.Drawing.Size(800, 352);
            this.tbPage.TabIndex = 0;
            // 
            // tbPin
            // 
            this.tbPin.Controls.Add(this.picPin);
            this.tbPin.Location = new System.Drawing.Point(4, 25);
            this.tbPin.Name = "tbPin";
            this.tbPin.Size = new System.Drawing.Size(792, 323);
            this.tbPin.Text = "Pin";
            // 
            // picPin
            // 
            this.picPin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picPin.Location = new System.Drawing.Point(3, 3);
            this.picPin.Name = "picPin";
            this.picPin.Size = new System.Drawing.Size(786, 317);
            this.picPin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // tbIntern
            // 
            this.tbIntern.Controls.Add(this.picIntern);
            this.tbIntern.Location = new System.Drawing.Point(4, 25);
            this.tbIntern.Name = "tbIntern";
            this.tbIntern.Size = new System.Drawing.Size(790, 323);
            this.tbIntern.Text = "Internal";
            // 
            // picIntern
            // 
            this.picIntern.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picIntern.Location = new System.Drawing.Point(3, 3);
            this.picIntern.Name = "picIntern";
            this.picIntern.Size = new System.Drawing.Size(784, 317);
            this.picIntern.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // tbDIO
            // 
            this.tbDIO.Controls.Add(this.picDIO);
            this.tbDIO.Location = new System.Drawing.Point(4, 25);
            this.tbDIO.Name = "tbDIO";
            this.tbDIO.Size = new System.Drawing.Size(790, 323);
            this.tbDIO.Text = "DI/DO ";
            // 
            // picDIO
            // 
            this.picDIO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picDIO.Location = new System.Drawing.Point(3, 3);
            this.picDIO.Name = "picDIO";
            this.picDIO.Size = new System.Drawing.Size(784, 317);
            this.picDIO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.picAI);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(835, 323);
            this.tbAI.Text = "AI ";
            // 
            // picAI
            // 
            this.picAI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picAI.Location = new System.Drawing.Point(3, 3);
            this.picAI.Name = "picAI";
            this.picAI.Size = new System.Drawing.Size(829, 317);
            this.picAI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tbAO
            // 
            this.tbAO.Controls.Add(this.picAO);
            this.tbAO.Location = new System.Drawing.Point(4, 25);
            this.tbAO.Name = "tbAO";
            this.tbAO.Size = new System.Drawing.Size(790, 323);
            this.tbAO.Text = "AO";
            // 
            // picAO
            // 
            this.picAO.Location = new System.Drawing.Point(3, 3);
            this.picAO.Name = "picAO";
            this.picAO.Size = new System.Drawing.Size(784, 295);
            this.picAO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tbCF
            // 
            this.tbCF.Controls.Add(this.picCF);
            this.tbCF.Location = new System.Drawing.Point(4, 25);
            this.tbCF.Name = "tbCF";
            this.tbCF.Size = new System.Drawing.Size(790, 323);
            this.tbCF.Text = "Counter/Frequency";
            // 
            // picCF
            // 
            this.picCF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picCF.Location = new System.Drawing.Point(3, 3);
            this.picCF.Name = "picCF";
            this.picCF.Size = new System.Drawing.Size(784, 317);
            this.picCF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tbPWM
            // 
            this.tbPWM.Controls.Add(this.picPWM);
            this.tbPWM.Location = new System.Drawing.Point(4, 25);
            this.tbPWM.Name = "tbPWM";
            this.tbPWM.Size = new System.Drawing.Size(790, 323);
            this.tbPWM.Text = "PWM";
            // 
            // picPWM
            // 
            this.picPWM.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picPWM.Location = new System.Drawing.Point(3, 3);
            this.picPWM.Name = "picPWM";
            this.picPWM.Size = new System.Drawing.Size(784, 317);
            this.picPWM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // pinwirCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbPage);
            this.Name = "pinwirCtrl";
            this.Size = new System.Drawing.Size(802, 356);
            this.tbPage.ResumeLayout(false);
            this.tbPin.ResumeLayout(false);
            this.tbIntern.ResumeLayout(false);
            this.tbDIO.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbAO.ResumeLayout(false);
            this.tbCF.ResumeLayout(false);
            this.tbPWM.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

       

        /// <summary>
        /// clientSize serves twice: as the tab control's size and as the width given to every
        /// picture box.
        /// </summary>
        public pinwirCtrl(CIO io, Size clientSize)
        {
            this.gIO = io;
            // Must run before anything below, because the tabs and picture boxes it creates are
            // what the file checks fill or remove.
            InitializeComponent();
            // File names are path + module ID + suffix with no separator added, so
            // Document.wirePath has to end with a directory separator.
            if (FileUtil.IsFileExist(path + gIO.module.ID + "_pin.png"))
            {
                hasFile = true;
                // Stores the path on the CIO so it holds the exact file shown here.
                gIO.pinFile = path + gIO.module.ID + "_pin.png";
                if (gIO.pinFile != String.Empty)
                {
                    LoadImage(gIO.pinFile, picPin);
                }

                // Recorded even when the file is missing, unlike the channel paths below, which
                // are recorded only for channel types the module has.
                gIO.internFile = path + gIO.module.ID + "_intern.png";
                if (FileUtil.IsFileExist(gIO.internFile))
                {
                    LoadImage(gIO.internFile, picIntern);
                }

                // The DI/DO tab stays if the module has either digital inputs or digital outputs.
                if (gIO.module.diCh == 0 && gIO.module.doCh == 0)
                {
                    // Removing a tab from Controls hides it but keeps the object. For example,
                    // diCh = 0 and doCh = 4 keeps DI/DO, while aiCh = 0 removes AI.
                    tbPage.Controls.Remove(tbDIO);
                }
                if (gIO.module.aiCh == 0)
                {
                    tbPage.Controls.Remove(tbAI);
                }
                if (gIO.module.aoCh == 0)
                {
                    tbPage.Controls.Remove(tbAO);
                }
                if (gIO.module.cfCh == 0)
                {
                    tbPage.Controls.Remove(tbCF);
                }
                if (gIO.module.pwmCh == 0)
                {
                    tbPage.Controls.Remove(tbPWM);
                }

                // File fields are assigned only for channel types the module has. Removed tabs
                // still exist as objects, so loading into their picture boxes is harmless.
                if (gIO.module.diCh > 0 || gIO.module.doCh > 0) gIO.dioFile = path + gIO.module.ID + "_dio.png";
                // Paths are built by plain concatenation, so module ID "X" gives wirePath +
                // "X_ai.png".
                if (gIO.module.aiCh > 0) gIO.aiFile = path + gIO.module.ID + "_ai.png";
                if (gIO.module.aoCh > 0) gIO.aoFile = path + gIO.module.ID + "_ao.png";
                if (gIO.module.cfCh > 0) gIO.cfFile = path + gIO.module.ID + "_cf.png";
                if (gIO.module.pwmCh > 0) gIO.pwmFile = path + gIO.module.ID + "_pwm.png";

                // A path still empty for this module skips the disk check. A path that is set but
                // points to a missing file is skipped too, which leaves that box blank.
                if (gIO.dioFile != String.Empty && FileUtil.IsFileExist(gIO.dioFile))
                {
                    LoadImage(gIO.dioFile, picDIO);
                }
                if (gIO.aiFile != String.Empty && FileUtil.IsFileExist(gIO.aiFile))
                {
                    LoadImage(gIO.aiFile, picAI);
                }
                if (gIO.aoFile != String.Empty && FileUtil.IsFileExist(gIO.aoFile))
                {
                    LoadImage(gIO.aoFile, picAO);
                }
                if (gIO.cfFile != String.Empty && FileUtil.IsFileExist(gIO.cfFile))
                {
                    LoadImage(gIO.cfFile, picCF);
                }
                if (gIO.pwmFile != String.Empty && FileUtil.IsFileExist(gIO.pwmFile))
                {
                    LoadImage(gIO.pwmFile, picPWM);
                }

                // Set before AdjustUI so the tabs start at the window's client size.
                tbPage.Size = clientSize; //讓 tabpage drag 後能回復原大小
            }
            // Only true when the pin picture was found. Otherwise the tabs keep their designer
            // sizes and the picture boxes stay empty.
            if (hasFile)
            {
                // mode is 1 here, so all boxes stretch. With clientSize 1000×600, each box becomes
                // 1000 wide, while heights stay at the designer values (317, and 295 for AO).
                AdjustUI(clientSize); //調整圖片為用戶瀏覽最佳大小
                LoadWiring();
            }
        }

        /// <summary>
        /// Applies the current mode to every picture box, then advances it: 1 (stretch) → 2
        /// (center) → 0 (normal) → 1. The constructor's single call uses 1 and leaves mode at 2.
        /// </summary>
        private void AdjustUI(Size clientSize)
        {
            // 0 draws at original size from the top-left corner, 1 stretches the image to fill the
            // box, and 2 centers the image without scaling.
            if (mode == 0)
            {
                picPin.SizeMode = PictureBoxSizeMode.Normal;
                picIntern.SizeMode = PictureBoxSizeMode.Normal;
                picDIO.SizeMode = PictureBoxSizeMode.Normal;
                picAI.SizeMode = PictureBoxSizeMode.Normal;
                picAO.SizeMode = PictureBoxSizeMode.Normal;
                picCF.SizeMode = PictureBoxSizeMode.Normal;
                picPWM.SizeMode = PictureBoxSizeMode.Normal;
            }
            else if (mode == 1)
            {
                picPin.SizeMode = PictureBoxSizeMode.StretchImage;
                picIntern.SizeMode = PictureBoxSizeMode.StretchImage;
                picDIO.SizeMode = PictureBoxSizeMode.StretchImage;
                picAI.SizeMode = PictureBoxSizeMode.StretchImage;
                picAO.SizeMode = PictureBoxSizeMode.StretchImage;
                picCF.SizeMode = PictureBoxSizeMode.StretchImage;
                picPWM.SizeMode = PictureBoxSizeMode.StretchImage;
            }
            else if (mode == 2)
            {
                picPin.SizeMode = PictureBoxSizeMode.CenterImage;
                picIntern.SizeMode = PictureBoxSizeMode.CenterImage;
                picDIO.SizeMode = PictureBoxSizeMode.CenterImage;
                picAI.SizeMode = PictureBoxSizeMode.CenterImage;
                picAO.SizeMode = PictureBoxSizeMode.CenterImage;
                picCF.SizeMode = PictureBoxSizeMode.CenterImage;
                picPWM.SizeMode = PictureBoxSizeMode.CenterImage;
            }

            // Only the width follows the window. Heights keep their designer values.
            picPin.Width = clientSize.Width;
            picIntern.Width = clientSize.Width;
            picDIO.Width = clientSize.Width;
            picAI.Width = clientSize.Width;
            picAO.Width = clientSize.Width;
            picCF.Width = clientSize.Width;
            picPWM.Width = clientSize.Width;

            // Wraps after mode 2, so a later call picks the next display style.
            mode++;
            // Counting from the constructor's call: 1 → 2, then later calls go 2 → 0 and 0 → 1, so
            // three calls cover all three styles.
            if (mode >= 3) mode = 0;

        }

        private void LoadWiring()
        {

        }

        // 加入圖片
        private void LoadImage(String path, PictureBox pbox)
        {
            // FileMode.Open needs the file to exist. FileShare.ReadWrite lets other processes keep
            // it open. A Bitmap built from a stream needs that stream open for the image's
            // lifetime, so fs is not closed here.
            FileStream fs=new FileStream(path,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
            // A file that is not a valid image makes this throw, and the exception leaves the
            // constructor because nothing here catches it.
            Image img = new Bitmap(fs);
            // Assigning the image makes the box repaint using its current SizeMode, so whichever
            // of AdjustUI's styles is set also applies to pictures loaded later.
            pbox.Image = img;
        }

        
    }
}
