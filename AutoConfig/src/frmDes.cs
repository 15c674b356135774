/*
 * Shows a text dialog for writing or viewing a file's descriptions and returns the result through
 * static fields. The constructor stores its arguments in those statics and clears Description. On
 * Load the form records its control names and texts into its CIO object and saves them once as the
 * English set. It then loads the current language, applying the configured font and translated
 * captions. The box is then filled either with the passed lines or with a date-time and
 * Description template, and OK copies its text into Description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Modbus;
using PlatformService;
using MessageService;
using TextFileService;
using EthernetPortService;
using COMPortService;
using LANNOTRA.Utility;



namespace LANNOTRA
{
    public class frmDes : Form
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtDes;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so every instance shares it and each new dialog overwrites it; it is only read
        /// to build the window title in load mode.
        /// </summary>
        public static string filePath = string.Empty;
        /// <summary>
        /// Chooses the Load path: true lists loadDesc in the box, false seeds a date-time and
        /// Description template.
        /// </summary>
        public static bool loadMode = false;
        /// <summary>
        /// Holds the textbox contents after OK and an empty string after Cancel. It is cleared
        /// when a new dialog is created, so closing the window any other way also leaves it
        /// empty.
        /// </summary>
        public static string Description = string.Empty;

        /// <summary>
        /// The constructor assigns the caller's list reference here, so this is the caller's own
        /// list; in load mode each item becomes one line of the box.
        /// </summary>
        public static List<string> loadDesc = new List<string>();
        /// <summary>
        /// Carries the caption table for this form: GetUIText adds control names and texts to it,
        /// and Document.LoadUIText receives it by ref before captions are swapped.
        /// </summary>
        private CIO gIO = new CIO();        

        public frmDes(List<string> descList,bool mode,string fpath)
        {            
            // All four statics are written here, before the form is shown, so the Load handler and
            // the caller see the values for this dialog rather than a previous one.
            filePath = fpath;
            Description = string.Empty;
            loadDesc = descList;
            loadMode = mode;
            // Set before Load hands gIO to the Document calls, so those calls see this module ID.
            gIO.module.ID = "AutoConfig_Des";

            InitializeComponent();
        }
        private PictureBox picbox = new PictureBox();

        private void frmDes_Load(object sender, EventArgs e)
        {
            // Order matters: captions are gathered while the controls still show their designer
            // texts, and the box is filled only after LoadUIText, so the description text is not
            // run through the caption lookup.
            GetUIText();
            //初始化存储运行语言
            if (gIO.LangSaved == false)
            {
                // Runs only while gIO reports no saved language; the flag is raised first, then
                // the just-gathered names and texts are stored as the English set.
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }  
            LoadUIText();
           
            if (loadMode == true)
            {
                this.Text = "Descriptions loaded  from " + filePath;              
                // Each item is appended with CRLF, so the box ends with a line break; items "a"
                // and "b" give "a\r\nb\r\n", and an empty list leaves the box empty.
                foreach (string  item in loadDesc)
                {
                    txtDes.Text += item + "\r\n";
                }
            }
            else
            {
                this.Text = "Add descriptions to file";
                // DateTime.ToString() without a format uses the current culture, so the stamp's
                // layout follows the machine's settings; the template ends with "Description=" and
                // nothing after it.
                string sCommand = "Date Time=" + System.DateTime.Now.ToString() + "\r\n";
                sCommand += "Description=";
                txtDes.Text = sCommand;
            }
        }

        private void LoadUIText()
        {
            // System parameters are loaded before the language table and before the Var font
            // settings below are read.
            Document.LoadSystemPara();//加载系统设置
            FontStyle  fStype=new FontStyle ();
            float fsize = 10;
            int intLanguageNo = 0;

            //加载当前语言
            Document.LoadUIText(ref gIO);
            //设置字型
            try
            { 
                // Each top-level control gets the configured font before any type check: fontStype
                // 0 means Regular and anything else Bold, fontType 0 means Arial and anything else
                // Tahoma, with Var.fontSize as the size. Only top-level controls have their font
                // set here.
                foreach (Control ct in this.Controls)
                {
                    if (Var.fontStype == 0) fStype = FontStyle.Regular;
                    else fStype = FontStyle.Bold;
                    fsize = Var.fontSize;
                    if (Var.fontType == 0)
                    { ct.Font = new Font("Arial", fsize, fStype); }
                    else { ct.Font = new Font("Tahoma", fsize, fStype); }

                    // ComboBoxes keep their text untranslated but still receive the font, because
                    // the font is set above this skip.
                    if (ct is ComboBox) continue;
                    
                   

                    // A top-level panel is walked one level deep: each child that is not an input
                    // or list control has its trimmed text looked up, and panels inside it are not
                    // entered.
                    if (ct is Panel)//若為Panel
                    {
                        Panel pl = (Panel)ct;
                        foreach (Control c in ((Panel)pl).Controls)
                        {
                            if (c is ComboBox) continue;
                            if (c is TextBox) continue;
                            if (c is NumericUpDown) continue;
                            if (c is ListBox) continue;
                            // uiName and uiValue are used as parallel lists: the position of the
                            // first equal name picks the replacement. For example, uiName
                            // ["OK","Cancel"] with uiValue ["Aceptar","Cancelar"] turns a "Cancel"
                            // button into "Cancelar". If uiValue is shorter than that position the
                            // index throws, the catch below reports it, and every later control
                            // keeps its text.
                            intLanguageNo = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (c.Text.Trim() == s)//找到對應名稱
                                {
                                    c.Text = gIO.uiValue[intLanguageNo];
                                    //調整大小
                                    if (c is Label) c.Height = 20;
                                    else if (c is Button) c.Height = 26;
                                    else if (c is CheckBox) c.Height = 25;
                                    // The first match wins, so a name listed twice only ever uses
                                    // its first value; a new caption also resets the height to 20
                                    // for labels, 26 for buttons and 25 for check boxes.
                                    break;
                                }
                                intLanguageNo += 1;
                            }
                            
                        }
                    }
                    else if (ct is TabControl)//若為控制項
                    {
                        // Each page is handled in two steps: its title is translated, then its
                        // controls are walked. Panels inside a page are followed two levels, and a
                        // nested TabControl's pages get their titles, controls and one panel level
                        // translated; anything deeper keeps its text.
                        TabControl tabp = (TabControl)ct;
                        for (int k = 0; k < tabp.TabPages.Count; k++)
                        {
                            intLanguageNo = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (tabp.TabPages[k].Text.Trim() == s)//找到對應名稱
                                {
                                    tabp.TabPages[k].Text = gIO.uiValue[intLanguageNo];
                                    break;
                                }
                                intLanguageNo += 1;
                            }
                                
                            foreach (Control c in ((System.Windows.Forms.TabPage)tabp.TabPages[k]).Controls)
                            {
                                if (c is ComboBox) continue;
                                if (c is TextBox) continue;
                                if (c is NumericUpDown) continue;
                                if (c is ListBox) continue;
                                if (c is Panel)//若為Panel
                                {
                                    Panel pl = (Panel)c;
                                    foreach (Control cc in ((Panel)pl).Controls)
                                    {
                                        if (cc is ComboBox) continue;
                                        if (cc is TextBox) continue;
                                        if (cc is NumericUpDown) continue;
                                        if (cc is ListBox) continue;
                                        if (cc is Panel)//若為Panel
                                        {
                                            Panel pll = (Panel)cc;
                                            foreach (Control ccc in ((Panel)pll).Controls)
                                            {
                                                if (ccc is ComboBox) continue;
                                                if (ccc is TextBox) continue;
                                                if (ccc is NumericUpDown) continue;
                                                if (ccc is ListBox) continue;
                                                intLanguageNo = 0;
                                                foreach (string s in gIO.uiName)
                                                {
                                                    if (ccc.Text.Trim() == s)//找到對應名稱
                                                    {
                                                        ccc.Text = gIO.uiValue[intLanguageNo];
                                                        //調整大小
                                                        if (ccc is Label) ccc.Height = 20;
                                                        else if (ccc is Button) ccc.Height = 26;
                                                        else if (ccc is CheckBox) ccc.Height = 25;
                                                        break;
                                                    }
                                                    intLanguageNo += 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            intLanguageNo = 0;
                                            foreach (string s in gIO.uiName)
                                            {
                                                if (cc.Text.Trim() == s)//找到對應名稱
                                                {
                                                    cc.Text = gIO.uiValue[intLanguageNo];
                                                    //調整大小
                                                    if (cc is Label) cc.Height = 20;
                                                    else if (cc is Button) cc.Height = 26;
                                                    else if (cc is CheckBox) cc.Height = 25;
                                                    break;
                                                }
                                                intLanguageNo += 1;
                                            }
                                        }
                                        
                                    }
                                }
                                else if (c is TabControl)//若為控制項
                                {
                                    TabControl tabp2 = (TabControl)c;
                                    for (int k2 = 0; k2 < tabp2.TabPages.Count; k2++)
                                    {
                                        intLanguageNo = 0;
                                        foreach (string s in gIO.uiName)
                                        {
                                            if (tabp2.TabPages[k2].Text.Trim() == s)//找到對應名稱
                                            {
                                                tabp2.TabPages[k2].Text = gIO.uiValue[intLanguageNo];
                                                break;
                                            }
                                            intLanguageNo += 1;
                                        }

                                        foreach (Control cc in ((System.Windows.Forms.TabPage)tabp2.TabPages[k2]).Controls)
                                        {
                                            if (cc is ComboBox) continue;
                                            if (cc is TextBox) continue;
                                            if (cc is NumericUpDown) continue;
                                            if (cc is ListBox) continue;
                                            if (cc is Panel)//若為Panel
                                            {
                                                Panel pl = (Panel)cc;
                                                foreach (Control ccc in ((Panel)pl).Controls)
                                                {
                                                    if (ccc is ComboBox) continue;
                                                    if (ccc is TextBox) continue;
                                                    if (ccc is NumericUpDown) continue;
                                                    if (ccc is ListBox) continue;
                                                    intLanguageNo = 0;
                                                    foreach (string s in gIO.uiName)
                                                    {
                                                        if (ccc.Text.Trim() == s)//找到對應名稱
                                                        {
                                                            ccc.Text = gIO.uiValue[intLanguageNo];
                                                            //調整大小
                                                            if (ccc is Label) ccc.Height = 20;
                                                            else if (ccc is Button) ccc.Height = 26;
                                                            else if (ccc is CheckBox) ccc.Height = 26;

                                                            break;
                                                        }
                                                        intLanguageNo += 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                intLanguageNo = 0;
                                                foreach (string s in gIO.uiName)
                                                {
                                                    if (cc.Text.Trim() == s)//找到對應名稱
                                                    {
                                                        cc.Text = gIO.uiValue[intLanguageNo];
                                                        //調整大小
                                                        if (cc is Label) cc.Height = 20;
                                                        else if (cc is Button) cc.Height = 26;
                                                        else if (cc is CheckBox) cc.Height = 25;
                                                        break;
                                                    }
                                                    intLanguageNo += 1;
                                                }
                                            }
                                        }
                                    }
                                }




                                else
                                {
                                    intLanguageNo = 0;
                                    foreach (string s in gIO.uiName)
                                    {
                                        if (c.Text.Trim() == s)//找到對應名稱
                                        {
                                            c.Text = gIO.uiValue[intLanguageNo];
                                            //調整大小
                                            if (c is Label) c.Height = 20;
                                            else if (c is Button) c.Height = 26;
                                            else if (c is CheckBox) c.Height = 25;
                                            break;
                                        }
                                        intLanguageNo += 1;
                                    }
                                }
                            }
                        }
                        
                    }
                    else if (ct is ListBox)
                    {
                        // ListBoxes keep their text and items, though they already received the
                        // font above.
                        continue;
                    }
                    else
                    {
                        // Every other top-level control, TextBox included, has its text looked up;
                        // in this form that covers both buttons and the still-empty description
                        // box.
                        intLanguageNo = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (ct.Text.Trim() == s)//找到對應名稱
                            {
                                ct.Text = gIO.uiValue[intLanguageNo];
                                //調整大小
                                if (ct is Label) ct.Height = 20;
                                else if (ct is Button) ct.Height = 26;
                                else if (ct is CheckBox) ct.Height = 25;
                                break;
                            }
                            intLanguageNo += 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass: it is handed to EventCenter with this title,
                // and the remaining controls keep their current text and font.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        private void GetUIText()
        {
            // Collects name and trimmed-text pairs into gIO through Document.AddUITextToIO; it
            // must run before LoadUIText replaces any captions, or the translated texts would be
            // recorded instead.
            string sControlName = string.Empty;
            string sControlText = string.Empty;
            string  sControlContent = string.Empty;
            try
            {
                foreach (Control ct in this.Controls)
                {
                    // Top-level combo and text boxes are not recorded, so the description box
                    // never enters the caption table.
                    if (ct is ComboBox) continue;
                    if (ct is TextBox) continue;

                    if (ct is TabControl)//若為控制項
                    {
                        TabControl tb = (TabControl)ct;
                        for (int k = 0; k < tb.TabPages.Count; k++)
                        {
                            // Page titles are recorded even when empty; the empty-text check below
                            // applies only to controls.
                            sControlName = ((System.Windows.Forms.TabPage)tb.TabPages[k]).Name.Trim();
                            sControlText = ((System.Windows.Forms.TabPage)tb.TabPages[k]).Text.Trim();
                            Document.AddUITextToIO(sControlName, sControlText, gIO);

                            foreach (Control c in ((System.Windows.Forms.TabPage)tb.TabPages[k]).Controls)
                            {
                                if (c is ComboBox) continue;
                                if (c is TextBox) continue;
                                if (c is NumericUpDown) continue;
                                if (c is ListBox) continue;
                                //若為控制項
                                if (c is TabControl)
                                {
                                    TabControl tp = (TabControl)c;
                                    // A TabControl nested in a page has its page titles and their
                                    // direct controls recorded; nothing deeper is visited.
                                    for (int kp = 0; kp < tp.TabPages.Count; kp++)
                                    {
                                        sControlName = ((System.Windows.Forms.TabPage)tp.TabPages[kp]).Name.Trim();
                                        sControlText = ((System.Windows.Forms.TabPage)tp.TabPages[kp]).Text.Trim();
                                        Document.AddUITextToIO(sControlName, sControlText, gIO);
                                        
                                        foreach (Control cp in ((System.Windows.Forms.TabPage)tp.TabPages[kp]).Controls)
                                        {
                                            if (cp is ComboBox) continue;
                                            if (cp is TextBox) continue;
                                            if (cp is NumericUpDown) continue;
                                            if (cp is ListBox) continue;

                                            sControlName = cp.Name.Trim();
                                            sControlText = cp.Text.Trim();
                                            // Controls with no text are skipped, so blank entries
                                            // are not added.
                                            if ((sControlText != "") && (sControlText != null))
                                            {
                                                Document.AddUITextToIO(sControlName, sControlText, gIO);
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    sControlName = c.Name.Trim();
                                    sControlText = c.Text.Trim();
                                    if ((sControlText != "") && (sControlText != null))
                                    {
                                        Document.AddUITextToIO(sControlName, sControlText, gIO);
                                    }
                                }
                            }
                        }
                        // Skips the TabControl itself, so only its pages and their controls are
                        // recorded.
                        continue;
                    }
                    if (ct is ListBox)
                    {
                        continue;
                    }


                    // Unlike LoadUIText, this pass does not descend into top-level panels: a panel
                    // is recorded as one control by its own name and text.
                    sControlName = ct.Name.Trim();
                    sControlText = ct.Text.Trim();
                    if ((sControlText != "") && (sControlText != null))
                    {
                        Document.AddUITextToIO(sControlName, sControlText, gIO);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops collection midway; entries already added stay in gIO, and Load
                // still goes on to LoadUIText.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }

        private void txtDes_GotFocus(object sender, EventArgs e)
        {
            
        }  
        private void frmDes_Closing(object sender, CancelEventArgs e)
        {
            // Stopping the timer on close keeps its Tick from clearing the box once closing has
            // begun.
            timer1.Enabled = false;
            
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is stored before Close so the caller can read it after the dialog returns;
            // the DialogResult of OK set on this button in InitializeComponent is what a modal
            // ShowDialog returns.
            Description = txtDes.Text;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stops the timer and forces an empty result; a modal form closed by Close() reports
            // DialogResult.Cancel.
            timer1.Enabled = false;
            Description = "";
            this.Close();
        }

        private void txtDes_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void txtDes_KeyDown(object sender, KeyEventArgs e)
        {
                    
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Clears the box and disables itself, so each enabling of the timer yields a single
            // clear.
            txtDes.Text = "";
            timer1.Enabled = false;
        }       

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the Dispose() path, not from a finalizer;
            // base.Dispose then releases the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two buttons, the multiline box and the timer, wires their events, and sets a
        /// 563 by 270 client area with DPI scaling. Layout is suspended during setup and resumed
        /// without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDes = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(131, 234);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(116, 33);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(275, 234);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 33);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtDes
            // 
            this.txtDes.Location = new System.Drawing.Point(0, 0);
            this.txtDes.Multiline = true;
            this.txtDes.Name = "txtDes";
            this.txtDes.Size = new System.Drawing.Size(562, 228);
            this.txtDes.TabIndex = 0;
            this.txtDes.GotFocus += new System.EventHandler(this.txtDes_GotFocus);
            this.txtDes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDes_KeyDown);
            this.txtDes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDes_KeyPress);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmDes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(563, 270);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtDes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDes";
            this.Text = "frmDes";
            this.Load += new System.EventHandler(this.frmDes_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDes_Closing);
            this.ResumeLayout(false);
        }
    }
}
