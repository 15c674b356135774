/*
 * Lists the available language names with the current one preselected. OK applies the selected
 * name through Document.ChangeLanguage and closes the dialog through its DialogResult.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Picks the UI language among the files in the language folder (Document.langList) and
    /// makes it the one in use with Document.ChangeLanguage. Used by 066 and 082 frmMain.
    /// </summary>
    public class frmLanguage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lstLang;
        private System.Windows.Forms.Button btnOK;

        public frmLanguage()
        {
            this.lstLang = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.lstLang.Location = new System.Drawing.Point(0, 0);
            this.lstLang.Size = new System.Drawing.Size(240, 160);
            this.lstLang.Items.AddRange(Document.langList.ToArray());
            // If usingLang is not in the list, nothing is preselected.
            this.lstLang.SelectedItem = Document.usingLang;
            // A modal dialog closes after btnOK_Click has returned, so the language is applied
            // before the dialog goes away.
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(80, 166);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(btnOK_Click);
            this.ClientSize = new System.Drawing.Size(240, 196);
            this.Controls.Add(this.lstLang);
            this.Controls.Add(this.btnOK);
            this.Text = "Language";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no selection, OK still closes the dialog and keeps the current language.
            if (lstLang.SelectedItem != null)
                Document.ChangeLanguage(lstLang.SelectedItem.ToString());
        }
    }
}
