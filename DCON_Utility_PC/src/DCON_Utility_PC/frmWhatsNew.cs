/*
 * Shows a "What's New" dialog with two tabs, each holding a list box filled line by line from a
 * text file in the application's system folder. On load the form first records the designer
 * captions of its controls into gIO, saves them once under English if gIO.LangSaved is false, and
 * then loads the stored UI text and applies the configured font and translated captions. Both
 * walks over the controls follow the same nesting, and the same control types are skipped in each.
 * Closing the form with the check box ticked calls Document.DisableWhatsNew.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LANNOTRA;
using System.IO;

namespace DCON_Utility_PC
{
    /// <summary>
    /// Summary description for frmWhatsNew.
    /// </summary>
    public class frmWhatsNew : System.Windows.Forms.Form
    {
        private LANNOTRA.ClientPort client = new LANNOTRA.ClientPort(1);
        /// <summary>
        /// Created in the constructor around client. It carries the module ID, the LangSaved flag,
        /// and the uiName/uiValue lists that GetUIText fills and LoadUIText reads.
        /// </summary>
        private LANNOTRA.CIO gIO;
        private System.Windows.Forms.ToolTip toolTip1;

        private System.Windows.Forms.CheckBox ckWhatsnew;
        private System.Windows.Forms.TabControl tabFolder;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListBox lstItem_tc;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListBox lstItem_en;
        private string folderPath = string.Empty;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// gIO is built and its INI settings are loaded before InitializeComponent runs. path is
        /// kept in folderPath.
        /// </summary>
        public frmWhatsNew(string path)
        {
            gIO = new CIO(client);
            gIO.module.ID = "WhatNew";
            Document.LoadToolINI(ref gIO);

            folderPath = path;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        private void frmWhatsNew_Load(object sender, EventArgs e)
        {
            this.lstItem_en.Items.Clear();
            this.lstItem_tc.Items.Clear();

            // The list boxes were cleared just above, so reopening the files does not stack
            // duplicate lines.
            OpenNews("WhatsNew_en.TXT", 0);
            OpenNews("WhatsNew_tc.TXT", 1);
            // GetUIText must run before LoadUIText, so that the captions it records are the
            // designer defaults and not text that has already been translated.
            GetUIText();

            // The flag is set before SaveUILanguage is called, so the gIO handed to the save
            // already carries it as true.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                // set Language 
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            // Translation and font changes come last, after the default captions have been
            // collected and possibly saved.
            LoadUIText();
        }

        /// <summary>
        /// Builds the full path from Platform.GetAppPath plus the system subfolder, and reads it
        /// with the system default ANSI code page. A type of 0 fills the English list, and any
        /// other value fills the Chinese list. A missing file makes the StreamReader constructor
        /// throw, and this method does not catch it.
        /// </summary>
        private void OpenNews(string filePath, int type)
        {
            string path = Platform.GetAppPath() + @"\system\" + filePath;
            StreamReader myStream = new StreamReader(path, Encoding.Default);

            string tmp_str = string.Empty;
            string str = string.Empty;


            // Each line, including an empty one, becomes one list item, in file order.
            while (myStream.EndOfStream == false)
            {
                if (type == 0)
                {
                    str = myStream.ReadLine();
                    this.lstItem_en.Items.Add(str);
                }
                else
                {
                    tmp_str = myStream.ReadLine();
                    this.lstItem_tc.Items.Add(tmp_str);
                }
            }
        }

        /// <summary>
        /// Loads system parameters and the stored UI text into gIO, then gives each top-level
        /// control a font taken from Var. Nested controls that set no font of their own follow
        /// their parent's font, while lstItem_tc sets its own in the designer and keeps it.
        /// Captions are translated down to the controls on the pages of a TabControl inside a
        /// top-level TabControl. Anything nested deeper has only its own Text checked, not its
        /// pages.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();

            FontStyle fontStyle = FontStyle.Regular;
            float fontSize = 10;
            int cnt = 0;

            Document.LoadUIText(ref gIO);

            try
            {
                foreach (Control ctrl in this.Controls)
                {
                    // A fontStype of 0 gives Regular and any other value gives Bold. A fontType of
                    // 0 gives Arial and any other value gives Tahoma. The size comes straight from
                    // Var.fontSize.
                    if (Var.fontStype == 0)
                        fontStyle = FontStyle.Regular;
                    else
                        fontStyle = FontStyle.Bold;

                    fontSize = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        ctrl.Font = new Font("Arial", fontSize, fontStyle);
                    }
                    else
                    {
                        ctrl.Font = new Font("Tahoma", fontSize, fontStyle);
                    }

                    // Combo boxes, text boxes, rich text boxes, list boxes and, on tab pages,
                    // numeric up-downs keep their text as it is. At the top level they still
                    // receive the font set above.
                    if (ctrl is ComboBox)
                    {

                    }
                    else if (ctrl is TextBox)
                    {

                    }
                    else if (ctrl is RichTextBox)
                    {

                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tabctl = (TabControl)ctrl;
                        for (int i = 0; i < tabctl.TabPages.Count; i++)
                        {
                            cnt = 0;
                            // The trimmed caption is compared with each uiName entry in order. On
                            // the first match it is replaced by the uiValue at the same position,
                            // which cnt tracks, so the two lists must stay parallel. For example,
                            // if uiName[2] is "English", tabPage1's caption becomes uiValue[2].
                            // With no match, the caption is left unchanged.
                            foreach (string name in gIO.uiName)
                            {
                                if (tabctl.TabPages[i].Text.Trim() == name)
                                {
                                    tabctl.TabPages[i].Text = gIO.uiValue[cnt];
                                    break;
                                }
                                cnt++;
                            }

                            // Controls on each tab page get the same skip rules and the same
                            // caption lookup as top-level controls.
                            foreach (Control subCtrl in tabctl.TabPages[i].Controls)
                            {
                                if (subCtrl is ComboBox)
                                {

                                }
                                else if (subCtrl is TextBox)
                                {

                                }
                                else if (subCtrl is NumericUpDown)
                                {

                                }
                                else if (subCtrl is ListBox)
                                {

                                }
                                else if (subCtrl is RichTextBox)
                                {

                                }
                                else if (subCtrl is TabControl)
                                {
                                    TabControl subTab = (TabControl)subCtrl;
                                    // A TabControl placed on a tab page is walked one more level:
                                    // its page captions are translated, and then the controls on
                                    // each page.
                                    for (int j = 0; j < subTab.TabPages.Count; j++)
                                    {
                                        cnt = 0;
                                        foreach (string name in gIO.uiName)
                                        {
                                            if (subTab.TabPages[j].Text.Trim() == name)
                                            {
                                                subTab.TabPages[j].Text = gIO.uiValue[cnt];
                                                break;
                                            }
                                            cnt++;
                                        }

                                        foreach (Control subSubCtrl in subTab.TabPages[j].Controls)
                                        {
                                            if (subSubCtrl is ComboBox)
                                            {
                                            }
                                            else if (subSubCtrl is TextBox)
                                            {
                                            }
                                            else if (subSubCtrl is NumericUpDown)
                                            {
                                            }
                                            else if (subSubCtrl is ListBox)
                                            {
                                            }
                                            else if (subSubCtrl is RichTextBox)
                                            {
                                            }
                                            else
                                            {
                                                cnt = 0;
                                                foreach (string name in gIO.uiName)
                                                {
                                                    if (subSubCtrl.Text.Trim() == name)
                                                    {
                                                        subSubCtrl.Text = gIO.uiValue[cnt];
                                                        break;
                                                    }
                                                    cnt++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    cnt = 0;
                                    foreach (string name in gIO.uiName)
                                    {
                                        if (subCtrl.Text.Trim() == name)
                                        {
                                            subCtrl.Text = gIO.uiValue[cnt];
                                            break;
                                        }
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                    else if (ctrl is ListBox)
                    {
                    }
                    else
                    {
                        // Top-level controls that are not skipped, such as the check box, are
                        // translated by the same name lookup.
                        cnt = 0;
                        foreach (string name in gIO.uiName)
                        {
                            if (ctrl.Text.Trim() == name)
                            {
                                ctrl.Text = gIO.uiValue[cnt];
                                break;
                            }
                            cnt++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the walk at the control where it was thrown. Controls already
                // handled keep their new font and text, and the message is passed to
                // EventCenter.Raise.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Walks the controls in the same nesting as LoadUIText and passes each control's trimmed
        /// Name and Text to Document.AddUITextToIO. The same control types are skipped as in
        /// LoadUIText.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string text = string.Empty;
            string gb2text = string.Empty;

            try
            {
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is ComboBox)
                    {
                    }
                    else if (ctrl is TextBox)
                    {
                    }
                    else if (ctrl is RichTextBox)
                    {
                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tabctl = (TabControl)ctrl;

                        for (int i = 0; i < tabctl.TabPages.Count; i++)
                        {
                            name = tabctl.TabPages[i].Name.Trim();
                            text = tabctl.TabPages[i].Text.Trim();

                            // Tab page captions are always recorded, even when empty, whereas
                            // other controls are recorded only when their trimmed Text is
                            // non-empty.
                            Document.AddUITextToIO(name, text, gIO);

                            foreach (Control subCtrl in tabctl.TabPages[i].Controls)
                            {
                                if (subCtrl is ComboBox)
                                {
                                }
                                else if (subCtrl is TextBox)
                                {
                                }
                                else if (subCtrl is NumericUpDown)
                                {
                                }
                                else if (subCtrl is ListBox)
                                {
                                }
                                else if (subCtrl is RichTextBox)
                                {
                                }
                                else if (subCtrl is TabControl)
                                {
                                    TabControl subTab = (TabControl)subCtrl;
                                    for (int j = 0; j < subTab.TabPages.Count; j++)
                                    {
                                        name = subTab.TabPages[j].Name.Trim();
                                        text = subTab.TabPages[j].Text.Trim();

                                        Document.AddUITextToIO(name, text, gIO);

                                        foreach (Control subSubCtrl in subTab.TabPages[j].Controls)
                                        {
                                            if (subSubCtrl is ComboBox)
                                            {
                                            }
                                            else if (subSubCtrl is TextBox)
                                            {
                                            }
                                            else if (subSubCtrl is NumericUpDown)
                                            {
                                            }
                                            else if (subSubCtrl is ListBox)
                                            {
                                            }
                                            else if (subSubCtrl is RichTextBox)
                                            {
                                            }
                                            else
                                            {
                                                name = subSubCtrl.Name.Trim();
                                                text = subSubCtrl.Text.Trim();

                                                // A control with blank text is left out, so no entry
                                                // with an empty caption is recorded for it.
                                                if (text != "" && text != null)
                                                {
                                                    Document.AddUITextToIO(name, text, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    name = subCtrl.Name.Trim();
                                    text = subCtrl.Text.Trim();

                                    if (text != "" && text != null)
                                    {
                                        Document.AddUITextToIO(name, text, gIO);
                                    }
                                }
                            }

                        }
                    }
                    else if (ctrl is ListBox)
                    {
                    }
                    else
                    {
                        name = ctrl.Name.Trim();
                        text = ctrl.Text.Trim();

                        if (text != "" && text != null)
                        {
                            Document.AddUITextToIO(name, text, gIO);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through EventCenter.Raise and stop the collection at that
                // point. The caller then goes on to save and translate with whatever was gathered.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }



        /// <summary>
        /// Runs however the form is closed, so a ticked check box is honoured whether the user
        /// closes the window or code closes it.
        /// </summary>
        private void frmWhatsNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(ckWhatsnew.Checked)
            {
                Document.DisableWhatsNew();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckWhatsnew = new System.Windows.Forms.CheckBox();
            this.tabFolder = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstItem_en = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstItem_tc = new System.Windows.Forms.ListBox();
            this.tabFolder.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckWhatsnew
            // 
            this.ckWhatsnew.AutoSize = true;
            this.ckWhatsnew.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckWhatsnew.Location = new System.Drawing.Point(3, 585);
            this.ckWhatsnew.Name = "ckWhatsnew";
            this.ckWhatsnew.Size = new System.Drawing.Size(226, 20);
            this.ckWhatsnew.TabIndex = 1;
            this.ckWhatsnew.Text = "Don\'t show this message next time";
            this.ckWhatsnew.UseVisualStyleBackColor = true;
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.tabPage1);
            this.tabFolder.Controls.Add(this.tabPage2);
            this.tabFolder.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tabFolder.Location = new System.Drawing.Point(3, 7);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.SelectedIndex = 0;
            this.tabFolder.Size = new System.Drawing.Size(910, 572);
            this.tabFolder.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lstItem_en);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(902, 543);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "English";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lstItem_en
            // 
            this.lstItem_en.FormattingEnabled = true;
            this.lstItem_en.HorizontalScrollbar = true;
            this.lstItem_en.ItemHeight = 15;
            this.lstItem_en.Location = new System.Drawing.Point(5, 2);
            this.lstItem_en.Name = "lstItem_en";
            this.lstItem_en.ScrollAlwaysVisible = true;
            this.lstItem_en.Size = new System.Drawing.Size(891, 529);
            this.lstItem_en.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lstItem_tc);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(902, 543);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Chinese";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lstItem_tc
            // 
            this.lstItem_tc.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lstItem_tc.FormattingEnabled = true;
            this.lstItem_tc.HorizontalScrollbar = true;
            this.lstItem_tc.ItemHeight = 15;
            this.lstItem_tc.Location = new System.Drawing.Point(5, 6);
            this.lstItem_tc.Name = "lstItem_tc";
            this.lstItem_tc.ScrollAlwaysVisible = true;
            this.lstItem_tc.Size = new System.Drawing.Size(894, 529);
            this.lstItem_tc.TabIndex = 4;
            // 
            // frmWhatsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 606);
            this.Controls.Add(this.tabFolder);
            this.Controls.Add(this.ckWhatsnew);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWhatsNew";
            this.Text = "What\'s New";
            this.Load += new System.EventHandler(this.frmWhatsNew_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWhatsNew_FormClosing);
            this.tabFolder.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
