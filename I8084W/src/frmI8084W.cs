/*
 * Localises the text of a form's controls and handles its close, timer and monitor timing.
 * LoadUIText calls Document.LoadUIText on gIO and sets every top-level control's font to Tahoma.
 * It then walks the controls down to tab pages of a TabControl nested in another TabControl, and
 * replaces each visible text that equals an entry of gIO.uiName with the gIO.uiValue entry at the
 * same position. GetUIText walks the same tree and passes name and text pairs to
 * Document.AddUITextToIO. The closing handler stops timer1 and sets the shutdown flags, and each
 * timer tick calls ReadVal.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pac;

namespace LANNOTRA
{
    public partial class frmI8084W : Form
    {
        /// <summary>
        /// slotIndex is this form's own. The fields after it are static, so every open instance of
        /// this form shares them. Each array holds eight entries, one per input channel, indexed 0 to 7.
        /// </summary>
        short slotIndex = (-1);
        /// <summary>
        /// Every channel starts with its flag set to true. The other arrays start at zero, the
        /// default for float and UInt32.
        /// </summary>
        static bool[] resetFlag = {true,true,true,true,true,true,true,true};
        static float[] maxFreq = new float [8];
        static float[] maxFreqAccuracy = new float [8];
        static float[] minFreq = new float [8];
        static float[] minFreqAccuracy = new float [8];
        static UInt32[] maxRaw = new UInt32 [8];
        static UInt32[] minRaw = new UInt32[8];

        private void LoadUIText()
        {
            // A FontStyle of 0 is Regular. The loop overwrites it with each control's own style
            // before it is used.
            System.Drawing.FontStyle fontType = 0;
            float fontSize = 12;
            int i = 0;

            // gIO is passed by reference. The matching below reads gIO.uiName and gIO.uiValue
            // after this call returns.
            Document.LoadUIText(ref gIO);

            try
            {
                // Only the form's direct children are visited here. Tab pages and their controls
                // are reached through the TabControl branches, down to tab pages of a TabControl
                // nested inside one tab page. Other containers only have their own text matched,
                // not their children's.
                foreach (Control c in this.Controls)
                {
                    fontType = c.Font.Style;
                    fontSize = c.Font.Size;

                    // The font is replaced before the type checks. So ComboBox, TextBox and
                    // ListBox controls still get Tahoma in the same size and style, even though
                    // their text is never translated. Controls inside tab pages are not given a
                    // new font by this loop.
                    c.Font = new Font("Tahoma", fontSize, fontType);

                    if (c is ComboBox)
                        continue;
                    else if (c is TextBox)
                        continue;
                    else if (c is ListView)
                    {
                        ListView m_lsvTemp;

                        m_lsvTemp = (ListView)c;

                        for (int j = 0; j < m_lsvTemp.Columns.Count; j++)
                        {
                            // i counts the position in gIO.uiName so the matching gIO.uiValue
                            // entry can be read. It must start at zero for each column. Example: a
                            // header " Freq " trims to "Freq". If that equals uiName[3], the
                            // header becomes uiValue[3]. If nothing matches, the header keeps its
                            // text.
                            i = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (m_lsvTemp.Columns[j].Text.Trim() == s)
                                {
                                    m_lsvTemp.Columns[j].Text = gIO.uiValue[i];
                                    // Only the first matching name is used. A duplicate name later
                                    // in uiName is never reached.
                                    break;
                                }
                                i++;
                            }
                        }

                    }
                    else if (c is TabControl)
                    {
                        TabControl m_tc;

                        m_tc = (TabControl)c;

                        for (int j = 0; j < m_tc.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (m_tc.TabPages[j].Text.Trim() == s)
                                {
                                    m_tc.TabPages[j].Text = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }


                            // In tab pages, NumericUpDown controls are skipped as well, along with
                            // ComboBox, TextBox and ListBox. Their values are data, not labels.
                            foreach (Control contrl in m_tc.TabPages[j].Controls)
                            {
                                if (contrl is ComboBox)
                                    continue;
                                else if (contrl is TextBox)
                                    continue;
                                else if (contrl is NumericUpDown)
                                    continue;
                                else if (contrl is ListBox)
                                    continue;
                                else if (contrl is ListView)
                                {
                                    ListView m_lsv;

                                    m_lsv = (ListView)contrl;

                                    for (int m = 0; m < m_lsv.Columns.Count; m++)
                                    {
                                        i = 0;
                                        foreach (string s in gIO.uiName)
                                        {
                                            if (m_lsv.Columns[m].Text.Trim() == s)
                                            {
                                                m_lsv.Columns[m].Text = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                    }
                                }
                                else if (contrl is TabControl)
                                {
                                    // This is the deepest level searched. A TabControl inside this
                                    // nested one only gets its own Text matched in the else
                                    // branch, and its pages are left alone.
                                    TabControl m_tttc;

                                    m_tttc = (TabControl)contrl;

                                    for (int m = 0; m < m_tttc.TabPages.Count; m++)
                                    {
                                        i = 0;
                                        foreach (string s in gIO.uiName)
                                        {
                                            if (m_tttc.TabPages[m].Text.Trim() == s)
                                            {
                                                m_tttc.TabPages[m].Text = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }

                                        foreach (Control cc in m_tttc.TabPages[m].Controls)
                                        {
                                            if (cc is ComboBox)
                                                continue;
                                            else if (cc is TextBox)
                                                continue;
                                            else if (cc is NumericUpDown)
                                                continue;
                                            else if (cc is ListBox)
                                                continue;
                                            else if (cc is ListView)
                                            {
                                                ListView m_lsv;

                                                m_lsv = (ListView)cc;

                                                for (int k = 0; k < m_lsv.Columns.Count; k++)
                                                {
                                                    i = 0;
                                                    foreach (string s in gIO.uiName)
                                                    {
                                                        if (m_lsv.Columns[k].Text.Trim() == s)
                                                        {
                                                            m_lsv.Columns[k].Text = gIO.uiValue[i];
                                                            break;
                                                        }
                                                        i++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // i is reset before each control's search, as in the
                                                // column loops. If uiValue is shorter than uiName, a
                                                // match past its end throws. The catch below then
                                                // abandons every control not yet processed.
                                                i = 0;
                                                foreach (string s in gIO.uiName)
                                                {
                                                    if (cc.Text.Trim() == s)
                                                    {
                                                        cc.Text = gIO.uiValue[i];
                                                        break;
                                                    }
                                                    i++;
                                                }
                                            }
                                        }
                                    }


                                }
                                else
                                {
                                    i = 0;
                                    foreach (string s in gIO.uiName)
                                    {
                                        if (contrl.Text.Trim() == s)
                                        {
                                            contrl.Text = gIO.uiValue[i];
                                            break;
                                        }
                                        i++;
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // A top-level ListBox has already had its font replaced at this point.
                        // Only its text is skipped.
                        if (c is ListBox)
                            continue;

                        i = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (c.Text.Trim() == s)
                            {
                                c.Text = gIO.uiValue[i];
                                break;
                            }
                            i++;
                        }

                    }
                }

            }
            catch (Exception error)
            {
                // Any exception ends the whole pass. The controls handled so far keep their new
                // text and font, and the rest stay unchanged.
                EventCenter.Raise(error.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Collects text in the same tree order and with the same skipped types as LoadUIText.
        /// Fonts are not changed.
        /// </summary>
        private void GetUIText()
        {
            String name = String.Empty;
            String value = String.Empty;
            String t = String.Empty;

            try
            {
                foreach (Control c in this.Controls)
                {
                    if (c is ComboBox)
                        continue;
                    else if (c is TextBox)
                        continue;
                    else if (c is ListView)
                    {
                        ListView m_lsvTemp;

                        m_lsvTemp = (ListView)c;

                        for (int i = 0; i < m_lsvTemp.Columns.Count; i++)
                        {
                            t = m_lsvTemp.Columns[i].Text.Trim();
                            // A column has no Name to use, so the trimmed header text serves as
                            // both key and value.
                            name = t;
                            value = t.Trim();
                            Document.AddUITextToIO(name, value, gIO);
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl m_tc;

                        m_tc = (TabControl)c;

                        for (int i = 0; i < m_tc.TabPages.Count; i++)
                        {
                            // A tab page is keyed by its Name and recorded even when its text is
                            // empty. Other controls are recorded only when their trimmed text is
                            // non-empty.
                            name = m_tc.TabPages[i].Name.Trim();
                            value = m_tc.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(name, value, gIO);

                            foreach (Control contrl in m_tc.TabPages[i].Controls)
                            {
                                if (contrl is ComboBox)
                                    continue;
                                else if (contrl is TextBox)
                                    continue;
                                else if (contrl is NumericUpDown)
                                    continue;
                                else if (contrl is ListBox)
                                    continue;
                                else if (contrl is ListView)
                                {
                                    ListView m_lsv;

                                    m_lsv = (ListView)contrl;

                                    for (int j = 0; j < m_lsv.Columns.Count; j++)
                                    {
                                        t = m_lsv.Columns[j].Text.Trim();
                                        name = t;
                                        value = t.Trim();
                                        Document.AddUITextToIO(name, value, gIO);
                                    }
                                }
                                else if (contrl is TabControl)
                                {
                                    TabControl m_tttc;

                                    m_tttc = (TabControl)contrl;

                                    for (int n = 0; n < m_tttc.TabPages.Count; n++)
                                    {
                                        name = m_tttc.TabPages[n].Name.Trim();
                                        value = m_tttc.TabPages[n].Text.Trim();
                                        Document.AddUITextToIO(name, value, gIO);

                                        foreach (Control cc in m_tttc.TabPages[n].Controls)
                                        {
                                            if (cc is ComboBox)
                                                continue;
                                            else if (cc is TextBox)
                                                continue;
                                            else if (cc is NumericUpDown)
                                                continue;
                                            else if (cc is ListBox)
                                                continue;
                                            else if (cc is ListView)
                                            {
                                                ListView m_lsv;

                                                m_lsv = (ListView)cc;

                                                for (int j = 0; j < m_lsv.Columns.Count; j++)
                                                {
                                                    t = m_lsv.Columns[j].Text.Trim();
                                                    name = t;
                                                    value = t.Trim();
                                                    Document.AddUITextToIO(name, value, gIO);
                                                }
                                            }
                                            else
                                            {
                                                name = cc.Name.Trim();
                                                value = cc.Text.Trim();
                                                // Controls with blank text, such as unlabeled
                                                // panels, add nothing to gIO.
                                                if ((value != "")
                                                    && (value != null))
                                                {

                                                    Document.AddUITextToIO(name, value, gIO);
                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Here the key is the control's Name, while LoadUIText matches
                                    // a control's current Text against uiName. A control is
                                    // matched there only if its text equals one of the names
                                    // stored in gIO.
                                    name = contrl.Name.Trim();
                                    value = contrl.Text.Trim();
                                    if ((value != "")
                                        && (value != null))
                                    {

                                        Document.AddUITextToIO(name, value, gIO);
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // ListBox items are data, so a top-level ListBox is skipped and nothing of
                        // it is recorded.
                        if (c is ListBox)
                        {
                            continue;
                        }
                        name = c.Name.Trim();
                        value = c.Text.Trim();
                        if ((value != "")
                            && (value != null))
                        {

                            Document.AddUITextToIO(name, value, gIO);
                        }
                    }
                }

            }
            catch (Exception error)
            {
                // Any exception stops collection. Pairs already passed to AddUITextToIO stay in
                // gIO.
                EventCenter.Raise(error.Message, "Exception at SaveUILanguage");
            }
        }

        private void frmI8084W_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // The timer is stopped first, so no further tick can call ReadVal while the flags
                // below are being set.
                this.timer1.Enabled = false;

                updateFinished = true;
                // Both the form's own updateFinished and gIO.quit are set, so code polling either
                // one can see the shutdown.
                gIO.quit = true;

                updateFinished = true;

                // canShutdown is set last, after the timer is off and the quit flags are raised.
                canShutdown = true;
            }
            catch(Exception error)
            {
                // The error is only written to the console. e.Cancel is never set, so the form
                // still closes.
                Console.WriteLine("closing " + error.Message);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // ReadVal runs once per tick at timer1's interval. It stops once the closing handler
            // disables the timer.
            ReadVal();
        }

        /// <summary>
        /// The three handlers below accept their notifications and do nothing with them, so
        /// exceptions, config events and update messages sent to this form are dropped.
        /// </summary>
        public void OnExceptionMessage(String exceptionSource, String msg)
        {
        }

        public void OnConfigEvent(Int32 grade, String title, String message)
        {
        }

        public void OnUpdateMessage(String msg)
        {
        }

        public UInt32 RunMonitor()
        {
            // startLoopTime is a field, so calling this from more than one thread at a time would
            // overwrite one call's start value with another's.
            startLoopTime = gIO.GetTicks();
            // gIO.updateFinished is false only for the span measured here, and is set back to true
            // before the method returns.
            gIO.updateFinished = false;
            // Thread.Sleep blocks the calling thread for at least about 5 milliseconds. If this
            // runs on the form's thread, the form stops responding for that time.
            System.Threading.Thread.Sleep(5);
            // Example: if GetTicks returns 1000 before the sleep and 1006 after it, oneLoopTime
            // becomes 6.
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;

            // The elapsed count is read again after the flag is set, so the return value can be
            // equal to or slightly above gIO.oneLoopTime. With the values above, it might be 6 or
            // 7.
            return (UInt32)(gIO.GetTicks() - startLoopTime);
        }
    }
}
