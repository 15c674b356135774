/*
 * Shows a side-by-side summary of configuration entries: the left list holds values from the
 * module or from offline data, and the right list holds values from a configuration file. The
 * constructor sizes the control and lays it out, then builds a ComponentUICtrl and loads its
 * interface text, saving English text first when gIO.LangSaved is false. UpdateSummarize reads the
 * title and description lists kept in the shared CIO object. Depending on operateMode, useProtocol
 * and isOffline, it either lists module entries alone or pairs module and file entries by title,
 * marking rows that differ with ">> ". The button passes saving of the summary to
 * gIO.SaveIOSummary.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANNOTRA {
    /// <summary>
    /// User control with two list boxes placed side by side. The left one, lstIO, holds the module
    /// side and the right one, lstFile, holds the file side, with a label above each and a save
    /// button below.
    /// </summary>
    public class SummaryCtrl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Shared state passed in by the host. UpdateSummarize reads every list, flag and firmware
        /// string from it, the button calls SaveIOSummary on it, and the same object is handed to
        /// ComponentUICtrl.
        /// </summary>
        private CIO gIO;                    // Member Variable
        /// <summary>
        /// Created in the constructor from gIO and this control, and used there to gather, save and
        /// reload the interface text.
        /// </summary>
        private ComponentUICtrl uiCtrl;     // UI Control
        #region --- Component Items ---
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bottom-left button. The constructor moves it to 5 pixels above the bottom edge, and
        /// clicking it calls gIO.SaveIOSummary.
        /// </summary>
        private System.Windows.Forms.Button btnCmdConfig;
        /// <summary>
        /// Caption over the right-hand file list. The constructor keeps its Left in line with
        /// lstFile.
        /// </summary>
        private System.Windows.Forms.Label lbFromFile;
        /// <summary>
        /// Caption over the left list. UpdateSummarize replaces its text with the connected or
        /// offline message, and its height also enters the list-height calculation.
        /// </summary>
        private System.Windows.Forms.Label lbLSTIO;
        /// <summary>
        /// Right-hand list of file-side entries. It is filled only when operateMode is 1.
        /// </summary>
        private System.Windows.Forms.ListBox lstFile;
        /// <summary>
        /// Left-hand list of module-side entries. It is filled in both operateMode 0 and
        /// operateMode 1.
        /// </summary>
        private System.Windows.Forms.ListBox lstIO;
        #endregion
        /********************* Class Functions *********************/
        public SummaryCtrl(CIO io, int width, int height) {
            // copy global variable
            gIO = io;
            // initial object and component
            InitializeComponent();
            // adjust object size and to fit the host control

            this.Size = new Size(width, height);
            // This layout must come after InitializeComponent, or the designer positions would
            // replace it. For 839 x 481: the button top is 481 - 27 - 5 = 449, halfWidth = 419, lstIO
            // spans 2..419 (width 417), lstFile starts at 421 with the same width, and the list
            // height is 449 - 22 - 10 = 417.
            btnCmdConfig.Top = height - btnCmdConfig.Height - 5;
            int halfWidth = (this.Width / 2);
            lstIO.Left = 2;
            lstFile.Left = halfWidth + 2;
            // Keeps the right caption in the same column as the right list after that list has
            // moved.
            lbFromFile.Left = lstFile.Left;
            lstIO.Width = halfWidth - 2;
            // Both lists share one width and one height so their rows line up across the two
            // columns.
            lstFile.Width = lstIO.Width;
            lstIO.Height = btnCmdConfig.Top - lbLSTIO.Height - 10;
            lstFile.Height = lstIO.Height;

            // Component UI Control ---
            uiCtrl = new ComponentUICtrl(this.gIO, this);
            // Gathers the control's current texts into gIO.uiName and gIO.uiValue. It must run
            // before the save below, which writes those lists.
            uiCtrl.GetUIText();                 // write ctrl language to file
            // The English text is saved only while gIO.LangSaved is false. After that, LoadUIText
            // just reads the saved text back.
            if (!gIO.LangSaved) {
                Document.SaveUILanguage(gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
            }
            // Runs last, so the texts it reads replace the designer defaults set in
            // InitializeComponent.
            uiCtrl.LoadUIText();                // read text string from file
        }

        // [ Start ] Update Summarize Column .......................................
        public void UpdateSummarize() 
        {
            // One running index into the parallel description lists. Each title at position i is
            // paired with the description at position i, so a description list must be at least as
            // long as the title list being walked.
            int i = 0;
            // Version line for the module column, taken from the module's Firmware.
            string tempIOData = "VERSION = " + this.gIO.module.Firmware;
            // Version line for the file column, taken from configFirmware. In mode 1 it heads
            // lstFile, and it also heads lstIO when offline.
            string tempFileData = "VERSION = " + this.gIO.module.configFirmware;

            // Mode 0 fills only the left list and leaves lstFile unchanged. Mode 1 rebuilds both
            // columns. Any other value leaves both lists as they are.
            if (gIO.operateMode == 0)
            {
                /***** Load Configurations to Module *****/
                if (gIO.isOffline == false)
                {   // Load cmdDesc from the module 
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                } else {                            // Load cmdDesc from the offline data
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                }

                lstIO.Items.Clear();
                // A useProtocol below 1 pairs cmdDescList with offlineTitleList. Otherwise it is
                // paired with modGETTitleList. The same split is repeated in mode 1.
                if (gIO.useProtocol < 1) {
                    if (gIO.offlineTitleList.Count > 0) {
                        foreach (string title in gIO.offlineTitleList) {
                            // Titles with an empty description are skipped, but i still advances
                            // so that later titles stay matched to their own descriptions.
                            if (gIO.cmdDescList[i].Length > 0) {
                                string str = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                lstIO.Items.Add(str);
                            }
                            i++;
                        }
                    }
                } else {
                    if (gIO.modGETTitleList.Count > 0) {
                        foreach (string title in gIO.modGETTitleList) {
                            // Same filtering as the branch above, applied to the modGETTitleList
                            // titles.
                            if (gIO.cmdDescList[i] != "") {
                                string str = string.Format("{0} = {1}", title, gIO.cmdDescList[i]);
                                lstIO.Items.Add(str);
                            }
                            i++;
                        }
                    }
                }

            } else if (gIO.operateMode == 1) {
                /***** Update Summarize Column *****/
                i = 0;
                // Both lists are cleared first and each starts with a "VERSION = ..." line, so any
                // row added below follows the version line.
                lstFile.Items.Clear();
                lstFile.Items.Add(tempFileData);

                lstIO.Items.Clear();
                // Connected: the left column starts with the module firmware. Offline: both
                // columns start with the configuration firmware, since there is no live module to
                // read.
                if (gIO.isOffline == false) {   // Load cmdDesc from the module 
                    lbLSTIO.Text = Var.msg_LoadConnectIO;
                    lstIO.Items.Add(tempIOData);
                } else {                        // Load cmdDesc from the offline data
                    lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    lstIO.Items.Add(tempFileData);
                }

                if (gIO.useProtocol < 1) {
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0) {
                        // Offline with useProtocol below 1: only the file column gets entries. The
                        // left column keeps just its version line.
                        if (gIO.isOffline) {   // Load cmdDesc from  the offline data (universal)
                            i = 0;
                            /*** load data from allInOne configuration file ***/
                            foreach (string title in gIO.tempTitleList) {
                                string str = string.Format("{0} = {1}", title, gIO.tempDescList[i]);
                                if (gIO.tempDescList[i] != "") {
                                    // The first entry is taken as the model name and split into
                                    // four display lines, at the first "TT", the first "CC" and
                                    // the first "FF" in the full "title = value" string.
                                    if (i == 0) {   // Model Name
                                        if (str.Length > 0) {
                                            string emptyStr = string.Empty;
                                            // Indent of two spaces per title character. Title
                                            // "Model" gives 10 spaces, plus the single space added
                                            // below, so the three continuation lines sit under the
                                            // value.
                                            for (int j = 0; j < title.Length; j++) {
                                                emptyStr += "  ";
                                            }

                                            //INCP_8148-T (Database2 - Ver3.00_9647_2645)
                                            //TT0001001a D12     Short Die-Casting Aluminium (equivalent to 43000)
                                            //   VV0           V/I mode     : INPUT/VOLTAGE
                                            //   CC0           INPUT Type   : +/-50mV
                                            //   FF1           Data Format  : Engineering mode(-32768 ~ 32767, double-wide)
                                            int pMID, pPID, pFW;
                                            string model, mid, pid, fw;
                                            pMID = str.IndexOf("TT");
                                            pPID = str.IndexOf("CC");
                                            pFW = str.IndexOf("FF");
                                            // Each cut ends one character before the next marker,
                                            // so the separator before it is dropped. For "Model =
                                            // ABC TT01 CC0 FF1": TT is at 12, CC at 17 and FF at
                                            // 21, giving "Model = ABC", "TT01" (length 17-12-1=4),
                                            // "CC0" (length 3) and "FF1".
                                            model = str.Substring(0, pMID - 1).Trim();
                                            mid = str.Substring(pMID, pPID - pMID - 1).Trim();
                                            pid = str.Substring(pPID, pFW - pPID - 1).Trim();
                                            fw = str.Substring(pFW).Trim();

                                            lstFile.Items.Add(model);
                                            lstFile.Items.Add(emptyStr + " " + mid);
                                            lstFile.Items.Add(emptyStr + " " + pid);
                                            lstFile.Items.Add(emptyStr + " " + fw);
                                        } else {
                                            lstFile.Items.Add(str);
                                        }
                                    } else {
                                        lstFile.Items.Add(str);
                                    }
                                }
                                // i advances for every title, including skipped empty ones, to
                                // keep title and description aligned.
                                i++;
                            } // For
                        } else {                // Load cmdDesc from the module
                            string s = string.Empty;
                            string sIO = string.Empty;
                            /*** load data from allInOne configuration file ***/
                            if (gIO.tempTitleList.Count >= gIO.offlineTitleList.Count) {
                                int k = 0, x = 0;
                                /*** load data from configure file ***/
                                foreach (string title in gIO.tempTitleList) {
                                    s = gIO.tempDescList[k];
                                    // An empty value becomes "NONE" before comparison, so an entry
                                    // that is empty on both sides still counts as equal, and one
                                    // that is empty on only one side shows as a difference.
                                    if (s == string.Empty) s = "NONE";

                                    string symStr = string.Empty;
                                    string str = string.Format("{0} = {1}", title, s);
                                    bool ckExist = false;
                                    /*** load data from module ***/
                                    x = 0;
                                    foreach (string moduleTitle in gIO.offlineTitleList) {
                                        if (title == moduleTitle) {
                                            ckExist = true;
                                            sIO = gIO.cmdDescList[x];
                                            if (sIO == string.Empty) sIO = "NONE";
                                            symStr = string.Format("{0} = {1}", moduleTitle, sIO);
                                            break;
                                        }
                                        x++;
                                    } // For  Module

                                    // A matched title gives one row per column, or four for the
                                    // model name. An unmatched title shows its file value against
                                    // ">> NONE".
                                    if (ckExist) {
                                        if (k == 0) {   // Model Name
                                            // Checks the raw values before the "NONE"
                                            // substitution. If either side is empty, nothing at
                                            // all is added for the model row.
                                            if (gIO.tempDescList[k].Length > 0 && gIO.cmdDescList[x].Length > 0) {
                                                string emptyStr = string.Empty;
                                                for (int j = 0; j < title.Length; j++) {
                                                    emptyStr += "  ";
                                                }

                                                //INCP_8148-T (Database2 - Ver3.00_9647_2645)
                                                //TT0001001a D12     Short Die-Casting Aluminium (equivalent to 43000)
                                                //   VV0           V/I mode     : INPUT/VOLTAGE
                                                //   CC0           INPUT Type   : +/-50mV
                                                //   FF1           Data Format  : Engineering mode(-32768 ~ 32767, double-wide)
                                                int pMID, pPID, pFW;
                                                string model, mid, pid, fw;
                                                pMID = str.IndexOf("TT");
                                                pPID = str.IndexOf("CC");
                                                pFW = str.IndexOf("FF");
                                                model = str.Substring(0, pMID - 1).Trim();
                                                mid = str.Substring(pMID, pPID - pMID - 1).Trim();
                                                pid = str.Substring(pPID, pFW - pPID - 1).Trim();
                                                fw = str.Substring(pFW).Trim();

                                                int tempMID, tempPID, tempFW;
                                                string tempModel, tempMid, tempPid, tempFw;
                                                // The module-side model string is split the same
                                                // way, so the four parts can be compared with the
                                                // file-side parts one by one.
                                                tempMID = symStr.IndexOf("TT");
                                                tempPID = symStr.IndexOf("CC");
                                                tempFW = symStr.IndexOf("FF");
                                                tempModel = symStr.Substring(0, tempMID - 1).Trim();
                                                tempMid = symStr.Substring(tempMID, tempPID - tempMID - 1).Trim();
                                                tempPid = symStr.Substring(tempPID, tempFW - tempPID - 1).Trim();
                                                tempFw = symStr.Substring(tempFW).Trim();

                                                // Both strings start with the same "title = "
                                                // prefix, so this compares only the model values.
                                                // Each of the four parts is marked with ">> " on
                                                // both sides independently when it differs.
                                                if (model == tempModel) {
                                                    lstIO.Items.Add(tempModel);
                                                    lstFile.Items.Add(model);
                                                } else {
                                                    lstIO.Items.Add(">> " + title + " = " + tempModel);
                                                    lstFile.Items.Add(">> " + title + " = " + model);
                                                }
                                                if (mid == tempMid) {
                                                    lstIO.Items.Add(emptyStr + " " + tempMid);
                                                    lstFile.Items.Add(emptyStr + " " + mid);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempMid);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + mid);
                                                }
                                                if (pid == tempPid) {
                                                    lstIO.Items.Add(emptyStr + " " + tempPid);
                                                    lstFile.Items.Add(emptyStr + " " + pid);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempPid);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + pid);
                                                }
                                                if (fw == tempFw) {
                                                    lstIO.Items.Add(emptyStr + " " + tempFw);
                                                    lstFile.Items.Add(emptyStr + " " + fw);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempFw);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + fw);
                                                }
                                            }
                                        } else {
                                            // For the other rows the full "title = value" strings
                                            // are compared. The titles are equal, so only the
                                            // values decide whether both sides get the ">> "
                                            // prefix.
                                            if (symStr != str) {
                                                lstIO.Items.Add(">> " + symStr);
                                                lstFile.Items.Add(">> " + str);
                                            } else {
                                                lstIO.Items.Add(symStr);
                                                lstFile.Items.Add(str);
                                            }
                                        }
                                    } else {
                                        // The title exists in the file but not in the module list,
                                        // so the left column shows a placeholder row that keeps
                                        // the two columns aligned.
                                        lstIO.Items.Add(">> NONE");
                                        lstFile.Items.Add(">> " + str);
                                    }

                                    k++;
                                } // For  file
                            } else {
                                // The module list is longer, so the roles swap: module titles
                                // drive the loop and each one is looked up in tempTitleList.
                                int k = 0, x = 0;
                                /*** load data from module ***/
                                foreach (string title in gIO.offlineTitleList) {
                                    sIO = gIO.cmdDescList[x];
                                    if (sIO == string.Empty) sIO = "NONE";

                                    string symStr = string.Format("{0} = {1}", title, sIO);
                                    string str = string.Empty;
                                    bool ckExist = false;
                                    /*** load data from configure file ***/
                                    k = 0;
                                    foreach (string fileTitle in gIO.tempTitleList) {
                                        if (title == fileTitle) {
                                            ckExist = true;
                                            s = gIO.tempDescList[k];
                                            if (s == string.Empty) s = "NONE";
                                            str = string.Format("{0} = {1}", fileTitle, s);
                                            break;
                                        }
                                        k++;
                                    } // For    file 

                                    if (ckExist) {
                                        // Here the model name is the first module entry (x == 0),
                                        // and k points to where that title sits in the file list.
                                        if (x == 0) {   // Model Name
                                            if (gIO.tempDescList[k].Length > 0 && gIO.cmdDescList[x].Length > 0) {
                                                string emptyStr = string.Empty;
                                                for (int j = 0; j < title.Length; j++) {
                                                    emptyStr += "  ";
                                                }

                                                //INCP_8148-T (Database2 - Ver3.00_9647_2645)
                                                //TT0001001a D12     Short Die-Casting Aluminium (equivalent to 43000)
                                                //   VV0           V/I mode     : INPUT/VOLTAGE
                                                //   CC0           INPUT Type   : +/-50mV
                                                //   FF1           Data Format  : Engineering mode(-32768 ~ 32767, double-wide)
                                                int pMID, pPID, pFW;
                                                string model, mid, pid, fw;
                                                pMID = str.IndexOf("TT");
                                                pPID = str.IndexOf("CC");
                                                pFW = str.IndexOf("FF");
                                                model = str.Substring(0, pMID - 1).Trim();
                                                mid = str.Substring(pMID, pPID - pMID - 1).Trim();
                                                pid = str.Substring(pPID, pFW - pPID - 1).Trim();
                                                fw = str.Substring(pFW).Trim();

                                                int tempMID, tempPID, tempFW;
                                                string tempModel, tempMid, tempPid, tempFw;
                                                tempMID = symStr.IndexOf("TT");
                                                tempPID = symStr.IndexOf("CC");
                                                tempFW = symStr.IndexOf("FF");
                                                tempModel = symStr.Substring(0, tempMID - 1).Trim();
                                                tempMid = symStr.Substring(tempMID, tempPID - tempMID - 1).Trim();
                                                tempPid = symStr.Substring(tempPID, tempFW - tempPID - 1).Trim();
                                                tempFw = symStr.Substring(tempFW).Trim();

                                                if (model == tempModel) {
                                                    lstIO.Items.Add(tempModel);
                                                    lstFile.Items.Add(model);
                                                } else {
                                                    lstIO.Items.Add(">> " + title + " = " + tempModel);
                                                    lstFile.Items.Add(">> " + title + " = " + model);
                                                }
                                                if (mid == tempMid) {
                                                    lstIO.Items.Add(emptyStr + " " + tempMid);
                                                    lstFile.Items.Add(emptyStr + " " + mid);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempMid);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + mid);
                                                }
                                                if (pid == tempPid) {
                                                    lstIO.Items.Add(emptyStr + " " + tempPid);
                                                    lstFile.Items.Add(emptyStr + " " + pid);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempPid);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + pid);
                                                }
                                                if (fw == tempFw) {
                                                    lstIO.Items.Add(emptyStr + " " + tempFw);
                                                    lstFile.Items.Add(emptyStr + " " + fw);
                                                } else {
                                                    lstIO.Items.Add(">> " + emptyStr + " " + tempFw);
                                                    lstFile.Items.Add(">> " + emptyStr + " " + fw);
                                                }
                                            }
                                        } else {
                                            if (symStr != str) {
                                                lstIO.Items.Add(">> " + symStr);
                                                lstFile.Items.Add(">> " + str);
                                            } else {
                                                lstIO.Items.Add(symStr);
                                                lstFile.Items.Add(str);
                                            }
                                        }
                                    } else {
                                        // The title is on the module side only, so the right
                                        // column shows ">> NONE" to keep the rows paired.
                                        lstIO.Items.Add(">> " + symStr);
                                        lstFile.Items.Add(">> NONE");
                                    }

                                    x++;
                                } // For  module
                            }
                        }
                    }
                } else {
                    // With a protocol in use, the offline path lists only the non-empty file
                    // entries, with no model-name split and nothing added to the left column.
                    if (gIO.isOffline) {
                        if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0) {
                            i = 0;
                            foreach (string title in gIO.tempTitleList) {
                                string str = string.Format("{0} = {1}", title, gIO.tempDescList[i]);
                                if (gIO.tempDescList[i] != "") {    // ModbusRTU
                                    lstFile.Items.Add(str);
                                }
                                i++;
                            }
                        }
                    } else {
                        string s = string.Empty;
                        string sIO = string.Empty;
                        // Same length-based choice of which list drives as in the branch above,
                        // but the module titles come from modGETTitleList, and no entry gets the
                        // four-line model split.
                        if (gIO.tempTitleList.Count >= gIO.modGETTitleList.Count) {
                            /*** load data from allInOne configuration file ***/
                            int k = 0, x = 0;
                            foreach (string title in gIO.tempTitleList) {
                                s = gIO.tempDescList[k];
                                if (s == string.Empty) s = "NONE";

                                string symStr = string.Empty;
                                string str = string.Format("{0} = {1}", title, s);
                                bool ckExist = false;
                                /*** load data from module ***/
                                x = 0;
                                // Linear search by exact title. The first match wins, and x then
                                // indexes cmdDescList for that title.
                                foreach (string moduleTitle in gIO.modGETTitleList) {
                                    if (title == moduleTitle) {
                                        ckExist = true;
                                        sIO = gIO.cmdDescList[x];
                                        if (sIO == string.Empty) sIO = "NONE";
                                        symStr = string.Format("{0} = {1}", moduleTitle, sIO);
                                        break;
                                    }
                                    x++;
                                } // For  modGETTitleList

                                if (ckExist) {
                                    // A matched title whose value differs gets ">> " in both
                                    // columns. Identical pairs are shown plain.
                                    if (symStr != str) {
                                        lstIO.Items.Add(">> " + symStr);
                                        lstFile.Items.Add(">> " + str);
                                    } else {
                                        lstIO.Items.Add(symStr);
                                        lstFile.Items.Add(str);
                                    }
                                } else {
                                    // A file-only title produces a placeholder on the left so the
                                    // two lists keep the same row count.
                                    lstIO.Items.Add(">> NONE");
                                    lstFile.Items.Add(">> " + str);
                                }

                                k++;
                            } // For  tempTitleList
                        } else {
                            /*** load data from module ***/
                            int k = 0, x = 0;
                            // The module list is longer here, so each modGETTitleList title is
                            // looked up in the file titles.
                            foreach (string title in gIO.modGETTitleList) {
                                sIO = gIO.cmdDescList[x];
                                if (sIO == string.Empty) sIO = "NONE";

                                string symStr = string.Format("{0} = {1}", title, sIO);
                                string str = string.Empty;
                                bool ckExist = false;
                                /*** load data from configure file ***/
                                k = 0;
                                foreach (string fileTitle in gIO.tempTitleList) {
                                    if (title == fileTitle) {
                                        ckExist = true;
                                        s = gIO.tempDescList[k];
                                        if (s == string.Empty) s = "NONE";
                                        str = string.Format("{0} = {1}", fileTitle, s);
                                        break;
                                    }
                                    k++;
                                } // For    file 

                                if (ckExist) {
                                    if (symStr != str) {
                                        lstIO.Items.Add(">> " + symStr);
                                        lstFile.Items.Add(">> " + str);
                                    } else {
                                        lstIO.Items.Add(symStr);
                                        lstFile.Items.Add(str);
                                    }
                                } else {
                                    // A module-only title produces ">> NONE" in the file column.
                                    lstIO.Items.Add(">> " + symStr);
                                    lstFile.Items.Add(">> NONE");
                                }

                                x++;
                            } // For  module
                        }
                    }
                }
            }
        }
        // [ End ] Update Summarize Column .......................................
        #region --- Control Event ---
        private void btnCmdConfig_Click(object sender, EventArgs e) {
            // Saving is left entirely to the shared CIO object. This control adds no arguments and
            // does no checks of its own.
            gIO.SaveIOSummary();
        }
        #endregion

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the 839 x 481 design size. The constructor overwrites the list
        /// positions, the list sizes and the button top after this runs, so the values here are
        /// only the starting layout.
        /// </summary>
        private void InitializeComponent() {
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
