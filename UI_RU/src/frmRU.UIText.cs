/*
 * Gathers the form's visible caption text and passes each control's trimmed name and text to
 * Document.AddUITextToIO together with gIO. It also drives a one-time data load from a refresh
 * timer and runs UpdateOfflineIO on a second timer. GetUIText walks the control tree by hand, at
 * most two tab levels deep. Within that walk, panels are read one level down, and input controls
 * such as combo boxes and text boxes are skipped so that their user-entered values are not
 * collected as UI text.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmRU : Form
    {

        /// <summary>
        /// Walks only fixed nesting shapes, not the tree recursively. These are top-level controls,
        /// panels and their children, tab pages, and inside a tab page either panels or one more
        /// tab control whose pages may hold panels. Deeper controls are never visited.
        /// </summary>
        private void GetUIText()
        {
            string strName = "";
            string strText = "";
            try
            {
                // Input controls are skipped by type before any text is read. Their Text holds
                // data rather than labels.
                foreach (Control ctl1 in Controls)
                {
                    if (ctl1 is ComboBox)
                        continue;
                    if (ctl1 is TextBox)
                        continue;
                    if (ctl1 is Panel)
                    {
                        // A panel's children are recorded without type filtering, so a text box
                        // placed directly in a top-level panel is collected if it has text.
                        foreach (Control ctl2 in ctl1.Controls)
                        {
                            strName = ctl2.Name.Trim();
                            strText = ctl2.Text.Trim();
                            if (strText != "" && strText != null)
                            {
                                Document.AddUITextToIO(strName, strText, gIO);
                            }

                        }
                        continue;
                    }
                    if (ctl1 is TabControl)
                    {
                        TabControl tabControl1 = (TabControl)ctl1;
                        for (int i = 0; i < tabControl1.TabPages.Count; i++)
                        {
                            // Each tab page's own title is recorded before its children, and
                            // unlike the other controls it is passed on even when its trimmed text
                            // is empty.
                            strName = tabControl1.TabPages[i].Name.Trim();
                            strText = tabControl1.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(strName, strText, gIO);
                            foreach (Control ctl2 in tabControl1.TabPages[i].Controls)
                            {
                                if (ctl2 is ComboBox)
                                    continue;
                                if (ctl2 is TextBox)
                                    continue;
                                if (ctl2 is NumericUpDown)
                                    continue;
                                if (ctl2 is ListBox)
                                    continue;
                                // A panel inside a tab page is read one level down, as for
                                // top-level panels.
                                if (ctl2 is Panel)
                                {
                                    foreach (Control ctl3 in ctl2.Controls)
                                    {
                                        strName = ctl3.Name.Trim();
                                        strText = ctl3.Text.Trim();
                                        if (strText != "" && strText != null)
                                        {
                                            Document.AddUITextToIO(strName, strText, gIO);
                                        }

                                    }
                                    continue;
                                }
                                // This is a second tab control nested inside a page, the deepest
                                // level whose pages are walked.
                                if (ctl2 is TabControl)
                                {
                                    TabControl tabControl2 = (TabControl)ctl2;
                                    for (int j = 0; j < tabControl2.TabPages.Count; j++)
                                    {
                                        strName = tabControl2.TabPages[j].Name.Trim();
                                        strText = tabControl2.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(strName, strText, gIO);
                                        foreach (Control ctl3 in tabControl2.TabPages[j].Controls)
                                        {
                                            if (ctl3 is ComboBox)
                                                continue;
                                            if (ctl3 is TextBox)
                                                continue;
                                            if (ctl3 is NumericUpDown)
                                                continue;
                                            if (ctl3 is ListBox)
                                                continue;
                                            // Panels on inner tab pages are read one level down.
                                            // Their children are not filtered by type.
                                            if (ctl3 is Panel)
                                            {
                                                foreach (Control ctl4 in ctl3.Controls)
                                                {
                                                    strName = ctl4.Name.Trim();
                                                    strText = ctl4.Text.Trim();
                                                    if (strText != "" && strText != null)
                                                    {
                                                        Document.AddUITextToIO(strName, strText, gIO);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                strName = ctl3.Name.Trim();
                                                strText = ctl3.Text.Trim();
                                                if (strText != "" && strText != null)
                                                {
                                                    Document.AddUITextToIO(strName, strText, gIO);
                                                }
                                            }
                                        }
                                    }
                                    continue;
                                }
                                // This is any remaining control on a tab page, such as a label or
                                // button, with non-empty text.
                                strName = ctl2.Name.Trim();
                                strText = ctl2.Text.Trim();
                                if (strText != "" && strText != null)
                                {
                                    Document.AddUITextToIO(strName, strText, gIO);
                                }
                            }
                        }
                        continue;
                    }
                    // At the top level only combo boxes, text boxes and list boxes are filtered
                    // out. A top-level NumericUpDown reaches the generic branch below.
                    if (ctl1 is ListBox)
                        continue;
                    strName = ctl1.Name.Trim();
                    strText = ctl1.Text.Trim();
                    if (strText != "" && strText != null)
                    {
                        Document.AddUITextToIO(strName, strText, gIO);
                    }

                }

            }
            catch (Exception e)
            {
                // Any exception stops the rest of the walk. Calls made before it are not undone
                // here.
                EventCenter.Raise(e.Message, "Exception at SaveUILanguage");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Clears every entry shown in lstConfigData.
            lstConfigData.Items.Clear();
        }

        private void tmrRefresh_Tick_1(object sender, EventArgs e)
        {

        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {

            // Var.usingRU is set on every tick while loading runs, and it is cleared only once
            // finished is true.
            Var.usingRU = true;
            // The beginLoad flag makes LoadData start only on the first tick, even though the
            // timer keeps firing.
            if (!beginLoad)
            {
                
                beginLoad = true;
                LoadData();
            }
            if (finished)
            {
                // Stopping the timer ends the ticks, so Var.usingRU stays false afterwards.
                tmrRefresh.Enabled = false;
                Var.usingRU = false ;
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // UpdateOfflineIO runs once per timer2 interval for as long as that timer is enabled.
            UpdateOfflineIO();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose. The base Form cleanup
            // runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
