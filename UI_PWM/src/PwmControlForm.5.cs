/*
 * Localizes the PWM control form's captions and fonts and handles its buttons. LoadUIText applies
 * the font settings from Var to the form's top-level controls. It then walks panels, tab pages and
 * nested tab controls, replacing each caption that appears in Board.uiName with the entry at the
 * same position in Board.uiValue. GetUIText walks a similar tree the other way and passes each
 * control's Name and trimmed Text to Document.AddUITextToIO. The device buttons share one pattern:
 * Var.waitFlag is set, the command runs only if Var.waitReady() returns true, and the flag is
 * cleared afterwards. Exceptions go to EventCenter.Raise with a short label instead of
 * propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LANNOTRA
{
    public partial class PwmControlForm : Form
    {
        /// <summary>
        /// Applies fonts and translated captions in one pass over the control tree. Editable or
        /// list-style controls are passed over so that their contents are never overwritten.
        /// Controls deeper than the nesting levels handled below keep their text.
        /// </summary>
        private void LoadUIText()
        {
            // These two loads come before the loop so that whatever they provide is in place
            // before the loop reads the Var font fields and Board.uiName/uiValue.
            Document.LoadSystemPara();
            // Default style and size, overwritten for every control inside the loop.
            FontStyle fsStyle = FontStyle.Regular;
            float fsSize = 10;
            // Position counter shared by every lookup below; each lookup resets it to 0 before
            // scanning Board.uiName.
            int j = 0;
            Document.LoadUIText(ref Board);

            try
            {
                // The font is set only on direct children of the form. Nested controls that do not
                // set their own Font pick it up through the WinForms ambient Font property.
                foreach (Control ctrl in this.Controls)
                {
                    // A fontStype of 0 gives Regular; any other value gives Bold.
                    if (Var.fontStype == 0) fsStyle = FontStyle.Regular;
                    else fsStyle = FontStyle.Bold;
                    fsSize = Var.fontSize;
                    // A fontType of 0 selects Arial and any other value selects Tahoma, at the
                    // size from Var.fontSize.
                    if (Var.fontType == 0)
                    {
                        ctrl.Font = new Font("Arial", fsSize, fsStyle);
                    }
                    else
                    {
                        ctrl.Font = new Font("Tahoma", fsSize, fsStyle);
                    }

                    // A top-level ComboBox gets the font but keeps its text.
                    if (ctrl is ComboBox)
                    {
                    }
                    else if (ctrl is Panel)
                    {
                        Panel p = (Panel)ctrl;

                        // Only the panel's direct children are visited. A panel nested inside this
                        // panel falls into the final branch and has its own caption looked up, but
                        // its children are not visited.
                        foreach (Control cp in p.Controls)
                        {
                            // ComboBox, TextBox, NumericUpDown and ListBox children are skipped,
                            // so their values are not treated as captions.
                            if (cp is ComboBox)
                            {
                            }
                            else if (cp is TextBox)
                            {
                            }
                            else if (cp is NumericUpDown)
                            {
                            }
                            else if (cp is ListBox)
                            {
                            }
                            else
                            {
                                // Restart the index so that j matches the position of strTemp in
                                // Board.uiName for this control.
                                j = 0;

                                // Linear search of the name list. Example: if uiName is
                                // {"Start","Stop"} and a button's Text is " Stop ", then Trim
                                // gives "Stop", which matches when j is 1, so the button shows
                                // uiValue[1] and its height becomes 26.
                                foreach (string strTemp in Board.uiName)
                                {

                                    // The match is an exact, case-sensitive comparison against the
                                    // trimmed caption. After replacement the control holds the
                                    // translated value, so a second run matches only if that value
                                    // is itself listed in uiName.
                                    if (cp.Text.Trim() == strTemp)
                                    {
                                        // uiName and uiValue are read as parallel lists, so the
                                        // value is taken from the same position as the matching
                                        // name.
                                        cp.Text = Board.uiValue[j];

                                        // Each translated Label, Button or CheckBox gets a fixed
                                        // height. Other control types keep their height.
                                        if (cp is Label)
                                        {
                                            cp.Height = 20;
                                        }
                                        else if (cp is Button)
                                        {
                                            cp.Height = 26;
                                        }
                                        else if (cp is CheckBox)
                                        {
                                            cp.Height = 25;
                                        }
                                        // The first matching name wins. Later duplicates in uiName
                                        // are never reached for this control.
                                        break;
                                    }
                                    j++;
                                }
                            }

                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        // Each tab page's own caption is translated first, then the controls on
                        // that page.
                        TabControl tabCtrl = (TabControl)ctrl;
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            // Page captions use the same position lookup as the other controls but
                            // do not change any height.
                            j = 0;

                            foreach (string strTemp in Board.uiName)
                            {
                                if (tabCtrl.TabPages[i].Text.Trim() == strTemp)
                                {
                                    tabCtrl.TabPages[i].Text = Board.uiValue[j];
                                    break;
                                }
                                j++;
                            }

                            // Page children are filtered the same way as panel children. Panels
                            // and tab controls found here are descended into one more level.
                            foreach (Control cp in tabCtrl.TabPages[i].Controls)
                            {
                                if (cp is ComboBox)
                                {
                                }
                                else if (cp is TextBox)
                                {
                                }
                                else if (cp is NumericUpDown)
                                {
                                }
                                else if (cp is ListBox)
                                {

                                }
                                else if (cp is Panel)
                                {
                                    // A panel on a tab page: its children are translated, and a
                                    // panel inside it is descended into once more.
                                    Panel p = (Panel)cp;

                                    foreach (Control cpp in p.Controls)
                                    {
                                        if (cpp is ComboBox)
                                        {
                                        }
                                        else if (cpp is TextBox)
                                        {
                                        }
                                        else if (cpp is NumericUpDown)
                                        {
                                        }
                                        else if (cpp is ListBox)
                                        {

                                        }
                                        else if (cpp is Panel)
                                        {
                                            // This is the deepest panel level visited on a
                                            // top-level tab page. Its containers' children are not
                                            // scanned.
                                            Panel p2 = (Panel)cpp;
                                            foreach (Control cp2 in p2.Controls)
                                            {
                                                if (cp2 is ComboBox)
                                                {
                                                }
                                                else if (cp2 is TextBox)
                                                {
                                                }
                                                else if (cp2 is NumericUpDown)
                                                {
                                                }
                                                else if (cp2 is ListBox)
                                                {

                                                }
                                                else
                                                {
                                                    // Same lookup as above, for controls two panels deep
                                                    // inside a tab page.
                                                    j = 0;
                                                    foreach (string strTemp in Board.uiName)
                                                    {
                                                        if (cp2.Text.Trim() == strTemp)
                                                        {
                                                            cp2.Text = Board.uiValue[j];

                                                            if (cp2 is Label)
                                                            {
                                                                cp2.Height = 20;
                                                            }
                                                            else if (cp2 is Button)
                                                            {
                                                                cp2.Height = 26;
                                                            }
                                                            else if (cp2 is CheckBox)
                                                            {
                                                                cp2.Height = 25;
                                                            }
                                                            break;
                                                        }
                                                        j++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other child of the page's panel, including a
                                            // nested TabControl, only has its own Text looked up
                                            // here.
                                            j = 0;
                                            foreach (string strTemp in Board.uiName)
                                            {
                                                if (cpp.Text.Trim() == strTemp)
                                                {
                                                    cpp.Text = Board.uiValue[j];

                                                    if (cpp is Label)
                                                    {
                                                        cpp.Height = 20;
                                                    }
                                                    else if (cpp is Button)
                                                    {
                                                        cpp.Height = 26;
                                                    }
                                                    else if (cpp is CheckBox)
                                                    {
                                                        cpp.Height = 25;
                                                    }
                                                    break;
                                                }
                                                j++;
                                            }
                                        }
                                    }
                                }
                                else if (cp is TabControl)
                                {
                                    // A tab control on a tab page: its pages and their controls
                                    // are translated, with one panel level below them.
                                    TabControl tabCtrl2 = (TabControl)cp;
                                    for (int t = 0; t < tabCtrl2.TabPages.Count; t++)
                                    {
                                        // Page caption lookup for the inner tab control.
                                        j = 0;
                                        foreach (string strTemp in Board.uiName)
                                        {
                                            if (tabCtrl2.TabPages[t].Text.Trim() == strTemp)
                                            {
                                                tabCtrl2.TabPages[t].Text = Board.uiValue[j];
                                                break;
                                            }
                                            j++;
                                        }
                                        // Controls on an inner tab page. Panels here are opened
                                        // one level; anything else has only its own text looked
                                        // up.
                                        foreach (Control cp2 in tabCtrl2.TabPages[t].Controls)
                                        {
                                            if (cp2 is ComboBox)
                                            {
                                            }
                                            else if (cp2 is TextBox)
                                            {
                                            }
                                            else if (cp2 is NumericUpDown)
                                            {
                                            }
                                            else if (cp2 is ListBox)
                                            {

                                            }
                                            else if (cp2 is Panel)
                                            {
                                                // Children of a panel on an inner tab page; nothing
                                                // below this level is visited.
                                                Panel p2 = (Panel)cp2;
                                                foreach (Control cp3 in p2.Controls)
                                                {
                                                    if (cp3 is ComboBox)
                                                    {
                                                    }
                                                    else if (cp3 is TextBox)
                                                    {
                                                    }
                                                    else if (cp3 is NumericUpDown)
                                                    {
                                                    }
                                                    else if (cp3 is ListBox)
                                                    {

                                                    }
                                                    else
                                                    {
                                                        // Translation lookup for controls in a panel on an
                                                        // inner tab page. CheckBoxes at this level are set
                                                        // to 26 rather than 25.
                                                        j = 0;
                                                        foreach (string strTemp in Board.uiName)
                                                        {
                                                            if (cp3.Text.Trim() == strTemp)
                                                            {
                                                                cp3.Text = Board.uiValue[j];

                                                                if (cp3 is Label)
                                                                {
                                                                    cp3.Height = 20;
                                                                }
                                                                else if (cp3 is Button)
                                                                {
                                                                    cp3.Height = 26;
                                                                }
                                                                else if (cp3 is CheckBox)
                                                                {
                                                                    cp3.Height = 26;
                                                                }
                                                                break;
                                                            }
                                                            j++;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Non-container children of an inner tab page.
                                                j = 0;
                                                foreach (string strTemp in Board.uiName)
                                                {
                                                    if (cp2.Text.Trim() == strTemp)
                                                    {
                                                        cp2.Text = Board.uiValue[j];

                                                        if (cp2 is Label)
                                                        {
                                                            cp2.Height = 20;
                                                        }
                                                        else if (cp2 is Button)
                                                        {
                                                            cp2.Height = 26;
                                                        }
                                                        else if (cp2 is CheckBox)
                                                        {
                                                            cp2.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    j++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other direct child of a top-level tab page, looked up by
                                    // its trimmed Text.
                                    j = 0;
                                    foreach (string strTemp in Board.uiName)
                                    {
                                        if (cp.Text.Trim() == strTemp)
                                        {
                                            cp.Text = Board.uiValue[j];

                                            if (cp is Label)
                                            {
                                                cp.Height = 20;
                                            }
                                            else if (cp is Button)
                                            {
                                                cp.Height = 26;
                                            }
                                            else if (cp is CheckBox)
                                            {
                                                cp.Height = 25;
                                            }
                                            break;
                                        }
                                        j++;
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
                        // Top-level controls that are not containers or list controls, a top-level
                        // TextBox or NumericUpDown included, are looked up here.
                        j = 0;
                        foreach (string strTemp in Board.uiName)
                        {
                            if (ctrl.Text.Trim() == strTemp)
                            {
                                ctrl.Text = Board.uiValue[j];

                                if (ctrl is Label)
                                {
                                    ctrl.Height = 20;
                                }
                                else if (ctrl is Button)
                                {
                                    ctrl.Height = 26;
                                }
                                else if (ctrl is CheckBox)
                                {
                                    ctrl.Height = 25;
                                }
                                break;
                            }
                            j++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception ends the whole pass. Controls not yet reached keep their current
                // text, while those already handled stay translated.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }

        }

        /// <summary>
        /// Collects the form's current captions by passing each control's trimmed Name and Text to
        /// Document.AddUITextToIO. The key is the Name, while LoadUIText matches on Text. The
        /// nesting covered differs from LoadUIText: panels inside tab pages are read only one level
        /// deep, and children of top-level panels are not filtered by type.
        /// </summary>
        private void GetUIText()
        {
            // Reused for every control; each branch overwrites all three before use.
            string strName = string.Empty;
            string strValue = string.Empty;
            string strText = string.Empty;
            try
            {
                // Walks only the form's direct children, with the same container descent pattern
                // as LoadUIText.
                foreach (Control ctrlForm in this.Controls)
                {
                    // At the top level only ComboBox and TextBox are skipped. A top-level
                    // NumericUpDown reaches the final branch.
                    if (ctrlForm is ComboBox)
                    {
                    }
                    else if (ctrlForm is TextBox)
                    {
                    }
                    else if (ctrlForm is Panel)
                    {
                        Panel p = (Panel)ctrlForm;

                        // Every child of a top-level panel is sent, whatever its type, as long as
                        // its trimmed text is not empty.
                        foreach (Control ctrl in p.Controls)
                        {
                            strName = ctrl.Name.Trim();
                            strValue = ctrl.Text.Trim();

                            // Controls whose trimmed text is empty are not sent, so blank captions
                            // never reach Document.
                            if ((strValue != string.Empty) && (strValue != null))
                            {
                                Document.AddUITextToIO(strName, strValue, Board);
                            }
                        }
                    }
                    else if (ctrlForm is TabControl)
                    {
                        TabControl tabCtrl = (TabControl)ctrlForm;
                        // Tab page captions are sent without the empty-text check, so a page with
                        // a blank caption is still passed on.
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            strName = tabCtrl.TabPages[i].Name.Trim();
                            strValue = tabCtrl.TabPages[i].Text.Trim();

                            // Sends the page's name and caption before its children, so page
                            // entries reach Document ahead of the controls on the page.
                            Document.AddUITextToIO(strName, strValue, Board);

                            foreach (Control ctrl in tabCtrl.TabPages[i].Controls)
                            {
                                // Editable and list controls on a page are skipped here, unlike
                                // the children of top-level panels.
                                if (ctrl is ComboBox)
                                {
                                }
                                else if (ctrl is TextBox)
                                {
                                }
                                else if (ctrl is NumericUpDown)
                                {
                                }
                                else if (ctrl is ListBox)
                                {

                                }
                                else if (ctrl is Panel)
                                {
                                    Panel p = (Panel)ctrl;
                                    // Children of a panel on a tab page are all sent if non-empty.
                                    // A panel nested inside is sent as a single entry and not
                                    // opened.
                                    foreach (Control cp in p.Controls)
                                    {
                                        strName = cp.Name.Trim();
                                        strValue = cp.Text.Trim();

                                        if ((strValue != string.Empty) && (strValue != null))
                                        {
                                            Document.AddUITextToIO(strName, strValue, Board);
                                        }
                                    }
                                }
                                else if (ctrl is TabControl)
                                {
                                    TabControl tabCtrl2 = (TabControl)ctrl;
                                    // Inner tab control: each page caption is sent
                                    // unconditionally, then its children.
                                    for (int j = 0; j < tabCtrl2.TabPages.Count; j++)
                                    {
                                        strName = tabCtrl2.TabPages[j].Name.Trim();
                                        strValue = tabCtrl2.TabPages[j].Text.Trim();

                                        Document.AddUITextToIO(strName, strValue, Board);

                                        // Children of an inner tab page follow the same filter as
                                        // the outer page's children.
                                        foreach (Control ctrl2 in tabCtrl2.TabPages[j].Controls)
                                        {
                                            if (ctrl2 is ComboBox)
                                            {
                                            }
                                            else if (ctrl2 is TextBox)
                                            {
                                            }
                                            else if (ctrl2 is NumericUpDown)
                                            {
                                            }
                                            else if (ctrl2 is ListBox)
                                            {

                                            }
                                            else if (ctrl2 is Panel)
                                            {
                                                // Only the direct children of this panel are read.
                                                Panel p = (Panel)ctrl2;

                                                foreach (Control cp in p.Controls)
                                                {
                                                    strName = cp.Name.Trim();
                                                    strValue = cp.Text.Trim();

                                                    if ((strValue != string.Empty) && (strValue != null))
                                                    {
                                                        Document.AddUITextToIO(strName, strValue, Board);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A non-container child of an inner tab page, sent
                                                // when its trimmed text is non-empty.
                                                strName = ctrl2.Name.Trim();
                                                strValue = ctrl2.Text.Trim();

                                                if ((strValue != string.Empty) && (strValue != null))
                                                {
                                                    Document.AddUITextToIO(strName, strValue, Board);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other direct child of a top-level tab page.
                                    strName = ctrl.Name.Trim();
                                    strValue = ctrl.Text.Trim();

                                    if ((strValue != string.Empty) && (strValue != null))
                                    {
                                        Document.AddUITextToIO(strName, strValue, Board);
                                    }
                                }
                            }
                        }
                    }
                    else if (ctrlForm is ListBox)
                    {
                    }
                    else
                    {
                        // Remaining top-level controls, including a top-level NumericUpDown, are
                        // sent by name and text.
                        strName = ctrlForm.Name.Trim();
                        strValue = ctrlForm.Text.Trim();

                        if ((strValue != string.Empty) && (strValue != null))
                        {
                            Document.AddUITextToIO(strName, strValue, Board);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops collection at the failing control. Entries already sent to
                // Document stay sent.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }

        #region Button Events
        /// <summary>
        /// Starts synchronized PWM output by calling DIOProtocol.SyncPWMStart with a mode argument
        /// of 1.
        /// </summary>
        private void btnStartSyncPWM_Click(object sender, EventArgs e)
        {
            short lStatus = 0;

            // waitFlag is raised before asking Var.waitReady, and the command is sent only when
            // that call returns true.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cdbg = new CmdDebug("Start_Synchorinzed_PWM");
                // The mode argument 1 is the only difference from the stop handler, which passes 0
                // to the same call.
                lStatus = (short)DIOProtocol.SyncPWMStart(Board, ref cdbg, 1);
            }
            // Cleared whether or not the command was sent.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Stops synchronized PWM by sending SyncPWMStart with a mode argument of 0, under the same
        /// wait-flag guard as the start button.
        /// </summary>
        private void btnStopSyncPWM_Click(object sender, EventArgs e)
        {
            short lStatus = 0;

            // Same guard pattern: set waitFlag, check waitReady, clear the flag on both paths.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cdbg = new CmdDebug("Start_Synchorinzed_PWM");
                lStatus = (short)DIOProtocol.SyncPWMStart(Board, ref cdbg, 0);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Sends DIOProtocol.SavePWMConfig for the board, under the wait-flag guard.
        /// </summary>
        private void btnSavePWM_Click(object sender, EventArgs e)
        {
            short lStatus = 0;
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cdbg = new CmdDebug("Save_PWM_Configurations");
                lStatus = (short)DIOProtocol.SavePWMConfig(Board, ref cdbg);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Writes every line in lstEvent to Board.LogProtocol, in list order.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                // If a call throws partway through, the remaining items are not logged and the
                // exception is reported instead.
                for (int j = 0; j < lstEvent.Items.Count; j++)
                {
                    // Items are logged by their ToString text.
                    Board.LogProtocol(lstEvent.Items[j].ToString());
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        /// <summary>
        /// Refills lstEvent with the board's command table, taking the DCON or Modbus table
        /// depending on Board.useProtocol.
        /// </summary>
        private void btnShowCmd_Click(object sender, EventArgs e)
        {
            // The list is cleared first, so earlier event messages are discarded even if the table
            // turns out to be empty.
            lstEvent.Items.Clear();
            // A useProtocol below 1 selects the DCON table; 1 or more selects the Modbus table.
            if (Board.useProtocol < 1)
            {
                // Each DCONReg contributes its name, command, reply and status text.
                List<DCONReg> commandTable = Board.ShowDCONTable();
                if (commandTable.Count > 0)
                {
                    foreach (var reg in commandTable)
                    {
                        // Four list lines per register, so a table of 3 entries adds 12 lines:
                        // name, "cmd = ...", "rec = ..." and "err = ..." for each.
                        lstEvent.Items.Add(reg.cmdName);
                        lstEvent.Items.Add("cmd = " + reg.cmd);
                        lstEvent.Items.Add("rec = " + reg.rec);
                        lstEvent.Items.Add("err = " + reg.recStatus);
                    }
                }
            }
            else
            {
                // Each ModbusReg is listed in the same four-line layout as the DCON branch.
                List<ModbusReg> commandTable = Board.ShowModbusTable();
                if (commandTable.Count > 0)
                {
                    foreach (var reg in commandTable)
                    {
                        lstEvent.Items.Add(reg.cmdName);
                        lstEvent.Items.Add("cmd = " + reg.cmd);
                        lstEvent.Items.Add("rec = " + reg.rec);
                        lstEvent.Items.Add("err = " + reg.recStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Empties the event list without logging it; btnSaveEvent must run first if the messages
        /// should be kept.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        /// <summary>
        /// Rebuilds the summary display through UpdateSummarize.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            UpdateSummarize();
        }

        /// <summary>
        /// Closes the form after clearing runFlag and activated, so anything polling those flags
        /// sees the form as stopped.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Both flags are cleared before Close, so they are already false when the close
            // sequence starts.
            runFlag = false;
            activated = false;
            this.Close();
        }

        /// <summary>
        /// Refreshes the module configuration. For a remote board it calls IniHandler.ToRemote;
        /// otherwise it updates the local module config and reads it back, all under the wait-flag
        /// guard.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Set before the variables and the readiness check, and cleared at the end even when
            // waitReady returns false.
            Var.waitFlag = true;
            byte bModuleType = 0;
            short lStatus = 0;
            byte bSlot = 0, bSeqNo = 0;

            if (Var.waitReady() == true)
            {

                try
                {
                    bModuleType = 0;
                    lStatus = 0;

                    // A remote board skips UpdateModuleConfig and GetConfig entirely.
                    if (Board.isRemote == true) IniHandler.ToRemote();
                    else
                    {
                        // Any non-zero status from UpdateModuleConfig closes the form and clears
                        // runFlag instead of reading the configuration.
                        lStatus = ioConfig.UpdateModuleConfig(ref Board, 0);
                        // Zero is taken as success; every other status value, positive or
                        // negative, takes the closing path.
                        if (lStatus != 0)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            // Slot and sequence numbers start at 0 before GetConfig receives them
                            // by reference.
                            bSlot = 0; bSeqNo = 0;
                            ioConfig.GetConfig(ref Board, ref bSlot, ref bSeqNo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The flag is cleared here as well as after the try, so an exception still
                    // leaves waitFlag false.
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Show type code error");
                }
            }

            // Final clear covering the success, remote and not-ready paths.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Delegates to Board.SaveIOSummary; the form itself does nothing more here.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            Board.SaveIOSummary();
        }

        /// <summary>
        /// Any mouse movement over the form sets keyPressed, so moving the mouse counts as user
        /// activity just as a key press does.
        /// </summary>
        private void frm608832_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// Changing the selected PWM tab sets the shared Var.ui_activated flag.
        /// </summary>
        private void tabPWM_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }
        
        #endregion

        /// <summary>
        /// Designer-style disposal: the components container is disposed only on an explicit
        /// Dispose, and the base Form is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // During finalization (disposing false), components is left alone and only
            // base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
