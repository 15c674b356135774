/*
 * Shows configuration entries side by side, with module values in the left list and file values in
 * the right list, and has a button that saves the summary. The constructor lays out both lists
 * from the size it is given and loads the UI text. UpdateSummarize rebuilds the lists from the
 * title and value lists held on the shared CIO object, and picks its path from the operate mode,
 * the protocol setting and the offline flag. In the comparison paths, a row whose value differs,
 * or that exists on only one side, is prefixed with ">> ", and the first entry can be split into
 * its TT, CC and FF parts.
 */
using System;
using ClientPort;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LANNOTRA
{
    /// <summary>
    /// Every value this control displays is read from the CIO passed to the constructor. The lists
    /// change only when UpdateSummarize runs, so it has to be called again after that object's
    /// lists change.
    /// </summary>
    public class SummaryCtrl : UserControl
    {
        /// <summary>
        /// Shared state read by every display path (mode, offline flag, protocol setting, title
        /// lists with their parallel value lists, firmware strings) and by the save button.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Created in the constructor only after InitializeComponent has built the controls whose
        /// text it handles.
        /// </summary>
        private ComponentUICtrl uiCtrl;
        private System.Windows.Forms.Button btnCmdConfig;
        private System.Windows.Forms.Label lbFromFile;
        private System.Windows.Forms.Label lbLSTIO;
        /// <summary>
        /// Right-hand list, filled from the file side: tempTitleList paired by position with
        /// tempDescList.
        /// </summary>
        private System.Windows.Forms.ListBox lstFile;
        /// <summary>
        /// Left-hand list, filled from the module side: offlineTitleList or modGETTitleList, each
        /// paired by position with cmdDescList. Its heading lbLSTIO switches between the connected
        /// and offline messages.
        /// </summary>
        private System.Windows.Forms.ListBox lstIO;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lays the two lists out as equal halves above the button. With the designer size 839 x
        /// 481, the button top is 481 - 27 - 5 = 449 and the list height is 449 - 22 - 10 = 417, so
        /// lists that start at the designer top of 29 end at 446, just above the button.
        /// </summary>
        public SummaryCtrl(CIO io, int width, int height)
        {
            gIO = io;
            // Has to run first: it creates the controls that the lines below move, and it sets the
            // designer size that the next line replaces.
            InitializeComponent();
            this.Size = new Size(width, height);

            btnCmdConfig.Top = height - btnCmdConfig.Height - 5;

            // Integer division: a width of 839 gives middle 419. lstIO then starts at 2 and
            // lstFile at 421, both 417 wide.
            int middle = this.Width / 2;
            this.lstIO.Left = 2;
            this.lstFile.Left = middle + 2;
            this.lbFromFile.Left = this.lstFile.Left;

            this.lstIO.Width = middle - 2;
            this.lstFile.Width = this.lstIO.Width;
            
            // Derived from the button top set above, so the button must be placed before the list
            // heights are computed.
            this.lstIO.Height = btnCmdConfig.Top - lbLSTIO.Height - 10;
            this.lstFile.Height = this.lstIO.Height;
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();
            // The save runs between GetUIText and LoadUIText and passes the uiName and uiValue
            // held on gIO at that moment. When LangSaved is already true, the text is loaded
            // without a save.
            if (!gIO.LangSaved)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
        }


        /// <summary>
        /// In READ mode only lstIO is cleared and refilled, and lstFile keeps its previous rows. In
        /// FILE mode both lists are cleared and start with a version line. The file entries are
        /// then listed alone when connected, or compared with the module entries when offline. Any
        /// other mode leaves both lists unchanged.
        /// </summary>
        public void UpdateSummarize()
        {
            int i = 0;
            // Module-reported and configured firmware strings; only FILE mode uses them.
            string verGet = "VERSION = " + gIO.module.Firmware;
            string verSet = "VERSION = " + gIO.module.configFirmware;

            // Each title is paired with cmdDescList at the same position, so cmdDescList must be
            // at least as long as the title list or the indexer throws. Entries with an empty
            // value are skipped, but i still advances so the pairing holds.
            if (gIO.operateMode == DataModeType.READ)
            {
                if (!gIO.isOffline)
                    this.lbLSTIO.Text = Var.msg_LoadConnectIO;
                else
                    this.lbLSTIO.Text = Var.msg_LoadOfflineIO;
                lstIO.Items.Clear();
                // A useProtocol value below 1 takes titles from offlineTitleList; otherwise they
                // come from modGETTitleList. Both paths read values from cmdDescList.
                if (gIO.useProtocol < 1)
                {
                    if (gIO.offlineTitleList.Count > 0)
                    {
                        foreach (string title in gIO.offlineTitleList)
                        {
                            string item = gIO.cmdDescList[i];
                            if (item.Length > 0)
                            {
                                string line = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                lstIO.Items.Add(line);
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    if (gIO.modGETTitleList.Count > 0)
                    {
                        foreach (string title in gIO.modGETTitleList)
                        {
                            if (gIO.cmdDescList[i]!= "")
                            {
                                string line = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                lstIO.Items.Add(line);
                            }
                            i++;
                        }
                    }
                }
            }
            else if (gIO.operateMode == DataModeType.FILE)
            {
                // Version rows come first. lstFile always shows configFirmware. lstIO shows the
                // module Firmware when connected and configFirmware when offline. This keeps both
                // lists one row in step before any entries are added.
                i = 0;
                lstFile.Items.Clear();
                lstFile.Items.Add(verSet);

                lstIO.Items.Clear();
                if (!gIO.isOffline)
                {
                    this.lbLSTIO.Text = Var.msg_LoadConnectIO;
                    lstIO.Items.Add(verGet);
                }
                else
                {
                    this.lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    lstIO.Items.Add(verSet);
                }
                if (gIO.useProtocol < 1)
                {
                    int j = 0;
                    // When either the file titles or the file values are empty, nothing beyond the
                    // version rows is shown.
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        // Connected: only lstFile gets entries, and empty values are skipped.
                        // lstIO keeps just its version row in this path.
                        if (!gIO.isOffline)
                        {
                            i = 0;

                            foreach (string titleL in gIO.tempTitleList)
                            {
                                string line = string.Format("{0} = {1}", titleL, gIO.tempDescList[i]);
                                if (gIO.tempDescList[i] != "")
                                {
                                    // The formatted line must contain the first occurrences of
                                    // "TT", "CC" and "FF" in that order, each after at least one
                                    // character, or Substring throws.
                                    if (i == 0)//firmware version
                                    {
                                        if (line.Length > 0)
                                        {
                                            string headSpace = string.Empty;
                                            string TT, CC, FF;
                                            // The indent is two spaces per title character, and
                                            // one more space is added when each row is written. A
                                            // 2-character title therefore indents the TT, CC and
                                            // FF rows by 5 spaces.
                                            for (int k = 0; k < titleL.Length; k++)
                                            {
                                                headSpace += "  ";
                                            }
                                            // Example: title "FW" with value "X TT1 CC2 FF3" gives
                                            // the line "FW = X TT1 CC2 FF3", with idxTT 7, idxCC
                                            // 11 and idxFF 15. The rows become "FW = X", "TT1",
                                            // "CC2" and "FF3". Each -1 drops the separator
                                            // character before the next marker.
                                            int idxTT = line.IndexOf("TT");
                                            int idxCC = line.IndexOf("CC");
                                            int idxFF = line.IndexOf("FF");
                                            string fName = line.Substring(0, idxTT - 1).Trim();
                                            TT = line.Substring(idxTT, idxCC - idxTT - 1).Trim();
                                            CC = line.Substring(idxCC, idxFF - idxCC - 1).Trim();
                                            FF = line.Substring(idxFF).Trim();

                                            lstFile.Items.Add(fName);
                                            lstFile.Items.Add(headSpace + " " + TT);
                                            lstFile.Items.Add(headSpace + " " + CC);
                                            lstFile.Items.Add(headSpace + " " + FF);

                                        }
                                    }
                                    else
                                        lstFile.Items.Add(line);
                                }
                                i++;
                            }
                        }
                        else
                        {
                            // Offline: the file entries are compared with the module entries. The
                            // longer list drives the loop (the file list on a tie), and each of
                            // its titles is found by a linear scan of the other list. A title that
                            // exists only in the shorter list produces no row.
                            string newStr = string.Empty;
                            string oldStr = string.Empty;
                            if (gIO.tempTitleList.Count >= gIO.offlineTitleList.Count)
                            {
                                i = 0;
                                int k = 0;
                                foreach (string titleL in gIO.tempTitleList)
                                {
                                    newStr = gIO.tempDescList[i];
                                    // Empty values become NONE on both sides. Two empty values
                                    // still compare equal, while an empty value against a set
                                    // value is marked.
                                    if (newStr == string.Empty) newStr = "NONE";
                                    oldStr = string.Empty;
                                    string line = string.Format("{0} = {1}", titleL, newStr);
                                    bool bContains = false;
                                    k = 0;
                                    // k stops at the first matching module title, which pairs that
                                    // title with cmdDescList. With duplicate titles only the first
                                    // match is used. When nothing matches, k ends equal to the
                                    // list count and is not read.
                                    foreach (string titleR in gIO.offlineTitleList)
                                    {
                                        if (titleL == titleR)
                                        {
                                            bContains = true;

                                            oldStr = gIO.cmdDescList[k];
                                            if (oldStr == string.Empty) oldStr = "NONE";
                                            oldStr = string.Format("{0} = {1}", titleR, oldStr);
                                            break;
                                        }
                                        k++;
                                    }
                                    // Each branch below adds the same number of rows to both
                                    // lists: one each, or four each for the split version entry.
                                    // This keeps row n of lstIO level with row n of lstFile.
                                    if (bContains)
                                    {
                                        // i is the position in the file list, so the split is
                                        // applied when the first file entry is also present on the
                                        // module side and both values are set.
                                        if (i == 0 && newStr != "NONE" && gIO.cmdDescList[k] != string.Empty)//firmware version
                                        {
                                            if (newStr.Length > 0 && oldStr.Length > 0)
                                            {
                                                string headSpace = string.Empty;
                                                string TT, CC, FF;
                                                for (int l = 0; l < titleL.Length; l++)
                                                {
                                                    headSpace += "  ";
                                                }
                                                // The file line and the module line are split by the
                                                // same rules, and each of the four parts is compared
                                                // on its own, so only the parts that differ get ">>
                                                // ". A differing name part is written as ">> " plus
                                                // the title, " = " and the name part.
                                                int idxTT = line.IndexOf("TT");
                                                int idxCC = line.IndexOf("CC");
                                                int idxFF = line.IndexOf("FF");
                                                string fName = line.Substring(0, idxTT - 1).Trim();
                                                TT = line.Substring(idxTT, idxCC - idxTT - 1).Trim();
                                                CC = line.Substring(idxCC, idxFF - idxCC - 1).Trim();
                                                FF = line.Substring(idxFF).Trim();

                                                // The G-suffixed parts come from the module line and
                                                // go to lstIO. The unsuffixed parts come from the
                                                // file line and go to lstFile.
                                                int idxTTG = oldStr.IndexOf("TT");
                                                int idxCCG = oldStr.IndexOf("CC");
                                                int idxFFG = oldStr.IndexOf("FF");
                                                string fNameG = oldStr.Substring(0, idxTTG - 1).Trim();
                                                string TTG = oldStr.Substring(idxTTG, idxCCG - idxTTG - 1).Trim();
                                                string CCG = oldStr.Substring(idxCCG, idxFFG - idxCCG - 1).Trim();
                                                string FFG = oldStr.Substring(idxFFG).Trim();

                                                if (fName == fNameG) lstIO.Items.Add(fNameG);
                                                else
                                                    lstIO.Items.Add(">> " + titleL + " = " + fNameG);

                                                if (TT == TTG) lstIO.Items.Add(headSpace + " " + TTG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + TTG);

                                                if (CC == CCG) lstIO.Items.Add(headSpace + " " + CCG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + CCG);
                                                
                                                if (FF == FFG) lstIO.Items.Add(headSpace + " " + FFG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + FFG);

                                                if (fName == fNameG) lstFile.Items.Add(fName);
                                                else
                                                    lstFile.Items.Add(">> " + titleL + " = " + fName);

                                                if (TT == TTG) lstFile.Items.Add(headSpace + " " + TT);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + TT);

                                                if (CC == CCG) lstFile.Items.Add(headSpace + " " + CC);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + CC);

                                                if (FF == FFG) lstFile.Items.Add(headSpace + " " + FF);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + FF);
                                            }
                                        }
                                        else
                                        {
                                            // Whole "title = value" lines are compared, so the
                                            // same title with a different value, including NONE on
                                            // one side, is marked in both lists.
                                            if (line != oldStr)
                                            {
                                                lstIO.Items.Add(">> " + oldStr);
                                                lstFile.Items.Add(">> " + line);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(oldStr);
                                                lstFile.Items.Add(line);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The title exists only in the file list, so the module
                                        // side shows ">> NONE" to keep the rows aligned.
                                        lstIO.Items.Add(">> " + "NONE");
                                        lstFile.Items.Add(">> " + line);
                                    }
                                    i++;
                                }

                            }
                            else
                            {
                                // Mirrors the branch above, with the module list driving the loop.
                                // Here line is the module entry and newStr the file entry. i is
                                // reset for each module title so that after the scan it points at
                                // the matching file value.
                                i = 0;
                                int k = 0;
                                foreach (string titleR in gIO.offlineTitleList)
                                {
                                    oldStr = gIO.cmdDescList[k];
                                    if (oldStr == string.Empty) oldStr = "NONE";
                                    string line = string.Format("{0} = {1}", titleR, oldStr);
                                    newStr = string.Empty;
                                    bool bContains = false;
                                    i = 0;
                                    foreach (string titleL in gIO.tempTitleList)
                                    {
                                        if (titleR == titleL)
                                        {
                                            bContains = true;

                                            newStr = gIO.tempDescList[i];
                                            if (newStr == string.Empty) newStr = "NONE";
                                            newStr = string.Format("{0} = {1}", titleL, newStr);
                                            break;
                                        }
                                        i++;
                                    }
                                    if (bContains)
                                    {
                                        // Here the split applies to the first module entry (k is
                                        // 0) when it has a value and its matched file value is not
                                        // empty.
                                        if (k == 0 && oldStr != "NONE" && gIO.tempDescList[i] != string.Empty)//firmware version
                                        {
                                            if (newStr.Length > 0 && oldStr.Length > 0)
                                            {
                                                string headSpace = string.Empty;
                                                string TT, CC, FF;
                                                for (int l = 0; l < titleR.Length; l++)
                                                {
                                                    headSpace += "  ";
                                                }
                                                // As above, the unsuffixed parts come from the file
                                                // entry and go to lstFile, and the G-suffixed parts
                                                // come from the module entry and go to lstIO.
                                                int idxTT = newStr.IndexOf("TT");
                                                int idxCC = newStr.IndexOf("CC");
                                                int idxFF = newStr.IndexOf("FF");
                                                string fName = newStr.Substring(0, idxTT - 1).Trim();
                                                TT = newStr.Substring(idxTT, idxCC - idxTT - 1).Trim();
                                                CC = newStr.Substring(idxCC, idxFF - idxCC - 1).Trim();
                                                FF = newStr.Substring(idxFF).Trim();

                                                int idxTTG = line.IndexOf("TT");
                                                int idxCCG = line.IndexOf("CC");
                                                int idxFFG = line.IndexOf("FF");
                                                string fNameG = line.Substring(0, idxTTG - 1).Trim();
                                                string TTG = line.Substring(idxTTG, idxCCG - idxTTG - 1).Trim();
                                                string CCG = line.Substring(idxCCG, idxFFG - idxCCG - 1).Trim();
                                                string FFG = line.Substring(idxFFG).Trim();

                                                if (fName == fNameG) lstIO.Items.Add(fNameG);
                                                else
                                                    lstIO.Items.Add(">> " + titleR + " = " + fNameG);

                                                if (TT == TTG) lstIO.Items.Add(headSpace + " " + TTG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + TTG);

                                                if (CC == CCG) lstIO.Items.Add(headSpace + " " + CCG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + CCG);

                                                if (FF == FFG) lstIO.Items.Add(headSpace + " " + FFG);
                                                else
                                                    lstIO.Items.Add(">> " + headSpace + " " + FFG);

                                                if (fName == fNameG) lstFile.Items.Add(fName);
                                                else
                                                    lstFile.Items.Add(">> " + titleR + " = " + fName);

                                                if (TT == TTG) lstFile.Items.Add(headSpace + " " + TT);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + TT);

                                                if (CC == CCG) lstFile.Items.Add(headSpace + " " + CC);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + CC);

                                                if (FF == FFG) lstFile.Items.Add(headSpace + " " + FF);
                                                else
                                                    lstFile.Items.Add(">> " + headSpace + " " + FF);
                                            }
                                        }
                                        else
                                        {
                                            if (newStr != line)
                                            {
                                                lstIO.Items.Add(">> " + line);
                                                lstFile.Items.Add(">> " + newStr);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(line);
                                                lstFile.Items.Add(newStr);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The title exists only in the module list, so the file
                                        // side shows ">> NONE".
                                        lstIO.Items.Add(">> " + line);
                                        lstFile.Items.Add(">> " + "NONE");
                                    }
                                    k++;
                                }
                            }
                        }
                    }
                }

                else
                {
                    // A useProtocol value of 1 or more follows the same paths, but the module side
                    // is modGETTitleList and no firmware entry is split.
                    if (!gIO.isOffline)
                    {
                        // Connected: non-empty file entries go to lstFile. i is still 0 from the
                        // start of FILE mode.
                        if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                        {
                            foreach (string title in gIO.tempTitleList)
                            {
                                string line = string.Format("{0} = {1}", title, gIO.tempDescList[i]);
                                if (gIO.tempDescList[i] != "")
                                    lstFile.Items.Add(line);
                                i++;
                            }
                        }
                    }
                    else
                    {
                        string newStr = string.Empty;
                        string oldStr = string.Empty;
                        // Offline comparison against modGETTitleList, driven by the longer list as
                        // above. Every row is one line per side, compared as whole "title = value"
                        // strings.
                        if (gIO.tempTitleList.Count >= gIO.modGETTitleList.Count)
                        {
                            i = 0;
                            int k = 0;
                            foreach (string titleL in gIO.tempTitleList)
                            {
                                newStr = gIO.tempDescList[i];
                                if (newStr == string.Empty) newStr = "NONE";
                                oldStr = string.Empty;
                                string line = string.Format("{0} = {1}", titleL, newStr);
                                bool bContains = false;
                                k = 0;
                                foreach (string titleR in gIO.modGETTitleList)
                                {
                                    if (titleL == titleR)
                                    {
                                        bContains = true;

                                        oldStr = gIO.cmdDescList[k];
                                        if (oldStr == string.Empty) oldStr = "NONE";
                                        oldStr = string.Format("{0} = {1}", titleR, oldStr);
                                        break;
                                    }
                                    k++;
                                }
                                if (bContains)
                                {
                                    if (line != oldStr)
                                    {
                                        lstIO.Items.Add(">> " + oldStr);
                                        lstFile.Items.Add(">> " + line);
                                    }
                                    else
                                    {
                                        lstIO.Items.Add(oldStr);
                                        lstFile.Items.Add(line);
                                    }
                                }
                                else
                                {
                                    lstIO.Items.Add(">> " + "NONE");
                                    lstFile.Items.Add(">> " + line);
                                }
                                i++;
                            }

                        }
                        else
                        {
                            // The module list is longer: each module title is looked up among the
                            // file titles. An unmatched module title shows ">> NONE" on the file
                            // side.
                            i = 0;
                            int k = 0;
                            foreach (string titleR in gIO.modGETTitleList)
                            {
                                oldStr = gIO.cmdDescList[k];
                                if (oldStr == string.Empty) oldStr = "NONE";
                                string line = string.Format("{0} = {1}", titleR, oldStr);
                                newStr = string.Empty;
                                bool bContains = false;
                                i = 0;
                                foreach (string titleL in gIO.tempTitleList)
                                {
                                    if (titleR == titleL)
                                    {
                                        bContains = true;

                                        newStr = gIO.tempDescList[i];
                                        if (newStr == string.Empty) newStr = "NONE";
                                        newStr = string.Format("{0} = {1}", titleL, newStr);
                                        break;
                                    }
                                    i++;
                                }
                                if (bContains)
                                {
                                    if (newStr != line)
                                    {
                                        lstIO.Items.Add(">> " + line);
                                        lstFile.Items.Add(">> " + newStr);
                                    }
                                    else
                                    {
                                        lstIO.Items.Add(line);
                                        lstFile.Items.Add(newStr);
                                    }
                                }
                                else
                                {
                                    lstIO.Items.Add(">> " + line);
                                    lstFile.Items.Add(">> " + "NONE");
                                }
                                k++;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// All saving is handled by gIO.SaveIOSummary. The handler passes nothing from the lists.
        /// </summary>
        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose (disposing true). The
        /// base call then handles the control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for 839 x 481. The constructor afterwards replaces the button top, the
        /// left edges, widths and heights of both lists, and the left edge of lbFromFile. The list
        /// tops, the label sizes and the button size still come from here, and lbLSTIO's height
        /// feeds the list height. AutoScaleMode Dpi with a 96 dpi base scales the layout on
        /// displays with a different DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCmdConfig = new System.Windows.Forms.Button();
            this.lbFromFile = new System.Windows.Forms.Label();
            this.lbLSTIO = new System.Windows.Forms.Label();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.lstIO = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnCmdConfig
            // 
            this.btnCmdConfig.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCmdConfig.Location = new System.Drawing.Point(5, 451);
            this.btnCmdConfig.Name = "btnCmdConfig";
            this.btnCmdConfig.Size = new System.Drawing.Size(237, 27);
            this.btnCmdConfig.TabIndex = 151;
            this.btnCmdConfig.Text = "save to ..\\cmd_config\\";
            this.btnCmdConfig.Click += new System.EventHandler(this.btnCmdConfig_Click);
            // 
            // lbFromFile
            // 
            this.lbFromFile.Location = new System.Drawing.Point(395, 5);
            this.lbFromFile.Name = "lbFromFile";
            this.lbFromFile.Size = new System.Drawing.Size(224, 22);
            this.lbFromFile.Text = "Configurations loaded from file";
            // 
            // lbLSTIO
            // 
            this.lbLSTIO.Location = new System.Drawing.Point(5, 6);
            this.lbLSTIO.Name = "lbLSTIO";
            this.lbLSTIO.Size = new System.Drawing.Size(341, 22);
            this.lbLSTIO.Text = "Configurations loaded from module";
            // 
            // lstFile
            // 
            this.lstFile.Location = new System.Drawing.Point(395, 29);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(432, 402);
            this.lstFile.TabIndex = 150;
            // 
            // lstIO
            // 
            this.lstIO.Location = new System.Drawing.Point(2, 29);
            this.lstIO.Name = "lstIO";
            this.lstIO.Size = new System.Drawing.Size(386, 402);
            this.lstIO.TabIndex = 149;
            // 
            // SummaryCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnCmdConfig);
            this.Controls.Add(this.lbFromFile);
            this.Controls.Add(this.lbLSTIO);
            this.Controls.Add(this.lstFile);
            this.Controls.Add(this.lstIO);
            this.Name = "SummaryCtrl";
            this.Size = new System.Drawing.Size(839, 481);
            this.ResumeLayout(false);
        }
    }
}
