/*
 * Reads a hot-swap auto-configuration INI file into per-slot offline state, and runs the
 * remote-unit form's startup, exit and polling loop. LoadHotSwapConfig scans the file once with a
 * set of section flags. It writes slot IDs and offline command lists into offIO and gathers
 * comment, configuration and offline lines. After the description dialog is confirmed, it pushes
 * the slot IDs into the cboConfigID combo boxes and fills lstConfigResult. frmRU_Load prepares the
 * UI text, error-code list, LEDs, title and the firmware-gated reset time. RunModel polls every
 * slot while runFlag stays true, and btnExit_Click clears that flag.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace LANNOTRA
{
    public partial class frmRU : System.Windows.Forms.Form
	{
        /// <summary>
        /// Converts the module's raw firmware field through Utility.ToFirmware on every read.
        /// frmRU_Load compares the result with 41730 and prints it as four hex digits in the title.
        /// </summary>
        public int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }
        /// <summary>
        /// Reads the module ID live from gIO.module. Its first two characters pick the LED colour
        /// scheme, and the part after the first '-' must match the UNIT entry of a loaded INI file.
        /// </summary>
        public string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }

		#region Remote Unit Related

        /// <summary>
        /// Returns true only when a file is picked, its UNIT matches this module, and the
        /// description dialog is confirmed. Cancelling either dialog or a UNIT mismatch returns
        /// false. Slot changes already written to offIO before a false return are kept.
        /// </summary>
        private bool LoadHotSwapConfig()
        {
            // Cleared on entry; nothing in this method sets it back to true.
            activated = false;
  
            //Load the configurations
            List<string> lstDesc = new List<string>();
            // lstDesc collects lines after [COMMENTS]; lstError collects lines inside the [SlotN
            // Configurations] sections.
            List<string> lstError = new List<string>();
            // Collects every line after the first [SlotN] header; it is appended to
            // lstConfigResult after the configuration lines.
            List<string> lstOfflineCmd = new List<string>();

            openFDlg = new OpenFileDialog();
            openFDlg.InitialDirectory = Document.autoConfigPath;
            // offlineCmdTotalCnt is overwritten by each slot's TOTAL line, so it holds only the
            // latest one.
            int i = 0, offlineCmdTotalCnt = 0;
            openFDlg.Filter = "INI files (*.ini)|*.INI";
            if (openFDlg.ShowDialog() == DialogResult.OK)
            {
                string iniPathFile = openFDlg.FileName;

                // Each section flag is switched on by a header line and read by the following
                // lines. The header checks run at the end of each iteration, so a header is not
                // treated as data of the section it opens.
                bool bParseSystemData = false;
                bool bParseConfigData = false;
                bool bParseOfflineData = false;
                bool bParseCommentsData = false;
                // One flag per slot 0 to 7. Opening [SlotN] clears only the lower slots' flags, so
                // with headers in ascending order exactly one flag is set. Once set, a slot flag
                // stays on to the end of the file.
                bool[] bParseSlotData = { false, false, false, false, false, false, false, false };

                // Splits on backslash to separate the file name from its directory. For example,
                // C:\cfg\a.ini gives fileName a.ini and path C:\cfg\, with the trailing separator
                // kept.
                string[] ss = iniPathFile.Split('\\');
                string fileName = ss[ss.Length - 1];
                //Get path which not include file name
                string path = iniPathFile.Substring(0, iniPathFile.Length - fileName.Length);
                Log myLog = new Log(path, fileName);
                // Each entry of lstALL is handled as one line, in order, by the single pass below.
                List<string> lstALL = myLog.ReadAll(-1, ',', 0, false);

                // Analysis the information data
                foreach (string datLine in lstALL)
                {
                    // Within [SYSTEM], only a line containing UNIT is acted on, and that line ends
                    // the system section whatever the comparison result.
                    if (bParseSystemData)
                    {
                        #region Load SystemData

                        if (datLine.IndexOf("UNIT") >= 0)
                        {
                            bParseSystemData = false;
                            //Check if ini file for this module
                            string[] str = datLine.Split('=');
                            // Example: module ID AB-CD gives arrID[1] = CD. The line UNIT = CD
                            // then passes, since both sides are trimmed, while UNIT = EF aborts
                            // the whole load.
                            string[] arrID = gIO.module.ID.Split('-');
                            if (str[1].Trim() != arrID[1].TrimStart(' '))
                            {
                                MessageBox.Show("Invalid auto configuration ini file", "File format error");
                                return false;
                            }
                        }

                        #endregion
                    }

                    //Load Slot0~7
                    int slot = 0;
                    // Each of the eight slot blocks applies the same rules to its own index. A
                    // line reaches several blocks when several slot flags are set.
                    if (bParseSlotData[0])
                    {
                        #region Load Slot0
                        // ID and TOTAL are matched after trimming the key, but the C test uses the
                        // untrimmed key, so a key with a leading space such as " C1" matches none
                        // of the branches.
                        string[] strArray = datLine.Split('=');
                        slot = 0;
                        if (strArray[0].Trim() == "ID")
                        {
                            // Only leading spaces are removed, so trailing spaces stay part of the
                            // ID used in the later exact comparisons against combo items.
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            // InitSelectedIO runs only when the file's ID differs from
                            // currentSlotID, so a slot whose module is unchanged keeps its
                            // existing setup.
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            // TOTAL is parsed as hexadecimal: TOTAL=1A gives 26. A non-hex value
                            // throws FormatException out of this method, since the parsing loop
                            // has no handler.
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);
                            
                            // The count is passed on before the four lists are recreated. A
                            // repeated TOTAL line for the same slot discards the commands gathered
                            // so far.
                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            // Each C line appends one command plus an empty description, an empty
                            // record and status -1. This keeps the four lists index-aligned, so
                            // entry k of each list belongs to command k.
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    if (bParseSlotData[1])
                    {
                        #region Load Slot1
                        string[] strArray = datLine.Split('=');
                        // slot is fixed before the branches, so offIO, currentSlotID and
                        // cboConfigID are all indexed by 1 in this block.
                        slot = 1;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }
                        #endregion
                    }
                    if (bParseSlotData[2])
                    {
                        #region Load Slot2
                        string[] strArray = datLine.Split('=');
                        slot = 2;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    if (bParseSlotData[3])
                    {
                        #region Load Slot3
                        string[] strArray = datLine.Split('=');
                        slot = 3;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    if (bParseSlotData[4])
                    {
                        #region Load Slot4
                        string[] strArray = datLine.Split('=');
                        slot = 4;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    if (bParseSlotData[5])
                    {
                        #region Load Slot5
                        string[] strArray = datLine.Split('=');
                        slot = 5;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    if (bParseSlotData[6])
                    {
                        #region Load Slot6
                        string[] strArray = datLine.Split('=');
                        slot = 6;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }
                    // Slot 7 is the highest flag and nothing clears it, so every line after
                    // [Slot7] is read here, including the lines of any later sections.
                    if (bParseSlotData[7])
                    {
                        #region Load Slot7
                        string[] strArray = datLine.Split('=');
                        slot = 7;
                        if (strArray[0].Trim() == "ID")
                        {
                            offIO[slot].module.ID = strArray[1].TrimStart(' ');
                            if (offIO[slot].module.ID != currentSlotID[slot])
                            {
                                InitSelectedIO((short)slot, offIO[slot].module.ID);
                                foreach (string item in cboConfigID[slot].Items)
                                {
                                    if (item == offIO[slot].module.ID)
                                    {
                                        i = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (strArray[0].Trim() == "TOTAL")
                        {
                            offlineCmdTotalCnt = Convert.ToInt32(strArray[1], 16);

                            updateOffIOByCmdCnt(slot, offlineCmdTotalCnt);

                            // offline command init
                            offIO[slot].offlineCmdList = new List<string>();
                            offIO[slot].cmdDescList = new List<string>();
                            offIO[slot].offlineRecList = new List<string>();
                            offIO[slot].offlineCmdStatus = new List<int>();
                        }
                        else if (strArray[0].StartsWith("C", StringComparison.Ordinal))
                        {
                            offIO[slot].offlineCmdList.Add(strArray[1].TrimStart(' '));
                            offIO[slot].cmdDescList.Add("");
                            offIO[slot].offlineRecList.Add("");
                            offIO[slot].offlineCmdStatus.Add(-1);
                        }

                        #endregion
                    }

                    // Set by the first [SlotN] header and never cleared. Every later line,
                    // including later slot headers, is copied. The first header itself is not
                    // copied, because this test runs before the header is seen.
                    if (bParseOfflineData)
                    {
                        #region Load offline data

                        lstOfflineCmd.Add(datLine);

                        #endregion
                    }

                    // A slot header ends configuration collection. Doing this before the
                    // bParseConfigData test keeps the header out of lstError.
                    if ((datLine == "[Slot0]") || (datLine == "[Slot1]") || (datLine == "[Slot2]") || (datLine == "[Slot3]") ||
                        (datLine == "[Slot4]") || (datLine == "[Slot5]") || (datLine == "[Slot6]") || (datLine == "[Slot7]"))
                    {
                        bParseConfigData = false;
                        bParseOfflineData = true;
                    }

                    if (bParseConfigData)
                    {
                        #region Load configuration data
                        lstError.Add(datLine);
                        #endregion
                    }

                    // A configuration header ends comment collection before the comment test
                    // below, so it is not added to lstDesc. The first such header also misses
                    // lstError, because that test ran above; later configuration headers are added
                    // to lstError.
                    if ((datLine == "[Slot0 Configurations]") || (datLine == "[Slot1 Configurations]") || (datLine == "[Slot2 Configurations]") || (datLine == "[Slot3 Configurations]") ||
                        (datLine == "[Slot4 Configurations]") || (datLine == "[Slot5 Configurations]") || (datLine == "[Slot6 Configurations]") || (datLine == "[Slot7 Configurations]"))
                    {
                        bParseCommentsData = false;
                        bParseConfigData = true;
                    }

                    if (bParseCommentsData)
                    {
                        // These comment lines become the text shown by frmDes.
                        lstDesc.Add(datLine);
                    }

                    // Example: [COMMENTS] sets its flag here, so the next line is the first one
                    // added to lstDesc.
                    if (datLine == "[SYSTEM]")
                    {
                        bParseSystemData = true;
                    }
                    else if (datLine == "[COMMENTS]")
                    {
                        bParseCommentsData = true;
                    }
                    else if (datLine == "[Slot0]")
                    {
                        bParseSlotData[0] = true;
                    }
                    else if (datLine == "[Slot1]")
                    {
                        // Only lower flags are cleared. If [Slot1] followed [Slot3], flag 3 would
                        // stay set and later lines would feed both slots.
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = true;
                    }
                    else if (datLine == "[Slot2]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = true;
                    }
                    else if (datLine == "[Slot3]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = false;
                        bParseSlotData[3] = true;
                    }
                    else if (datLine == "[Slot4]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = false;
                        bParseSlotData[3] = false;
                        bParseSlotData[4] = true;
                    }
                    else if (datLine == "[Slot5]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = false;
                        bParseSlotData[3] = false;
                        bParseSlotData[4] = false;
                        bParseSlotData[5] = true;
                    }
                    else if (datLine == "[Slot6]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = false;
                        bParseSlotData[3] = false;
                        bParseSlotData[4] = false;
                        bParseSlotData[5] = false;
                        bParseSlotData[6] = true;
                    }
                    else if (datLine == "[Slot7]")
                    {
                        bParseSlotData[0] = false;
                        bParseSlotData[1] = false;
                        bParseSlotData[2] = false;
                        bParseSlotData[3] = false;
                        bParseSlotData[4] = false;
                        bParseSlotData[5] = false;
                        bParseSlotData[6] = false;
                        bParseSlotData[7] = true;
                    }
                }
            }
            else //Cancel 
            {
                // Cancelling the file dialog returns before any slot state or list is touched.
                return false;
            }

            // Modify user defined tab
            frmDes fDes = new frmDes(this.clientP, lstDesc, true, openFDlg.FileName);
            // The description dialog receives the comment lines and the file name, and its result
            // decides whether slot IDs and result lines are applied. The finally block disposes it
            // on both the true and the false return.
            try
            {
            if (fDes.ShowDialog() == DialogResult.OK)
            {
                // Only the first slotCount slots are pushed to the UI, though the file can
                // describe up to eight.
                for (int i_Slot = 0; i_Slot < slotCount; i_Slot++)
                {
                    // An ID of a single space selects the first combo entry directly instead of
                    // being searched for.
                    if (offIO[i_Slot].module.ID == " ")
                    {
                        this.cboConfigID[i_Slot].SelectedIndex = 0;
                    }
                    else
                    {
                        // find index of item
                        bool bFindIndex = false;
                        // j counts items so the matching position becomes SelectedIndex. For
                        // example, an ID equal to the third item gives index 2.
                        int j = 0;
                        foreach (string item in this.cboConfigID[i_Slot].Items)
                        {
                            if (item == offIO[i_Slot].module.ID)
                            {
                                bFindIndex = true;
                                this.cboConfigID[i_Slot].SelectedIndex = j;
                                break;
                            }

                            j++;
                        }

                        // An ID absent from the combo box is reported and the slot falls back to
                        // index 0; the loop then continues with the next slot.
                        if (!bFindIndex)
                        {
                            MessageBox.Show("Invalid Module ID " + offIO[i_Slot].module.ID, "Slot 0 ID Error");
                            this.cboConfigID[i_Slot].SelectedIndex = 0;
                        }
                        
                    }
                }

                // Load error code data
                lstConfigResult.Items.Clear();
                // lstConfigResult is rebuilt as all configuration lines followed by all offline
                // lines, each group in file order.
                foreach (string item in lstError)
                {
                    lstConfigResult.Items.Add(item);
                }

                foreach (string item in lstOfflineCmd)
                {
                    lstConfigResult.Items.Add(item);
                }
            }
            else
            {
                return false;
            }
            }
            finally
            {
            fDes.Dispose();
            }
            // Reached only after the description dialog was confirmed.
            return true;
        }

		private void LoadVer()
		{
		}

		#endregion

		/// <summary>
		/// Clearing runFlag lets RunModel's while loop end at its next check. activated is reset
		/// before the form closes.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag = false;
			activated = false;
			this.Close();
		}

		/// <summary>
		/// Replaces the status bar text; RunModel writes the same control when it catches an
		/// exception.
		/// </summary>
		public void OnUpdateMessage(string msg)
		{
			statusBar.Text = msg;
		}

		/// <summary>
		/// Runs on form load. It handles language setup, the error-code list, LED colours, the
		/// title and a firmware-gated reset-time check, then starts the refresh timer for online
		/// units.
		/// </summary>
		private void frmRU_Load(object sender, System.EventArgs e)
		{
            // Stays true for an online unit; it is set back to false below for an offline one.
            Var.usingRU = true;
            short readResult = 0;
			activated = false;

            #region UI Language

            // GetUIText runs before the first-time save and LoadUIText after it, so the English
            // default is written between reading and applying the text.
            GetUIText();

            // LangSaved is set before the save, so the English default is written at most once for
            // this gIO.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            
            LoadUIText();
            #endregion

            //Assign Error Index Value
            for (int i = 0; i < 13; i++)
            {
                // X2 gives two hex digits, so 0 to 12 produce [00]H through [0C]H. The three fixed
                // entries that follow bring the list to 16 items, with index 13 being [80H].
                cboError.Items.Add(string.Format("[{0:X2}]H", i));
            }
            cboError.Items.Add("[80H]");
            cboError.Items.Add("[81H]");
            cboError.Items.Add("[82H]");

            //PW LED ON/OFF
            if (ID.Substring(0, 2) == "ET")
            {
                // IDs starting with ET show the power LED lime online or dark slate gray offline,
                // with the config LED red. All other modules use red or maroon power and a lime
                // config LED.
                if (gIO.isOffline)
                    DrawButton(ledPWD, Color.Black, Color.DarkSlateGray);
                else
                    DrawButton(ledPWD, Color.Black, Color.Lime);

                //Config LED ON/OFF
                DrawButton(ledConfig, Color.Black, Color.Red);
            }
            else
            {
                if (gIO.isOffline)
                    DrawButton(ledPWD, Color.Black, Color.Maroon);
                else
                    DrawButton(ledPWD, Color.Black, Color.Red);

                DrawButton(ledConfig, Color.Black, Color.Lime);
            }


            try
            {
                // The online title shows Firmware as four hex digits; for example, 41730 prints as
                // A302.
                if (offlineFlag)
                {
                    this.Text = ID + " [Offline]";
                }
                else
                {
                    this.Text = ID + "Firmware[" + String.Format("{0:X4}", Firmware) + "]";
                }

                // waitFlag is raised around the reset-time exchange and gated by waitReady. If
                // waitReady returns false, nothing is sent and the flag is lowered again.
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (!gIO.isOffline)
                    {
                        // Only units with firmware at or above 41730 (A302 in hex) are queried for
                        // the hot-swap IO reset time.
                        if (Firmware >= 41730)
                        {
                            //Check RU ResetTime=0?
                            CmdDebug cmdObj = new CmdDebug("GetHotSwapIOResetTime");
                            // A return of 0 means the read succeeded and the form field resetTime
                            // now holds the unit's value.
                            readResult = RU87Protocol.GetHotSwapIOResetTime(gIO, ref cmdObj, ref resetTime);
                            if (readResult != 0)
                                MessageBox.Show("Get HotSwap IOResetTime failed", "Error");
                            else
                            {
                                // A nonzero reset time is written back as 0; a zero value needs no
                                // write.
                                if (resetTime != 0)
                                {
                                    cmdObj = new CmdDebug("SetHotSwapIOResetTime");
                                    RU87Protocol.SetHotSwapIOResetTime(gIO, ref cmdObj, 0);
                                }
                            }
                        }
                    }
                }
                Var.waitFlag = false;

                // The auto-config tab returns to its first page on every load.
                tabAutoConfig.SelectedIndex = 0;

                // Online units get a refresh timer ticking every 1000 ms. Offline units get no
                // timer and clear Var.usingRU instead.
                if (!gIO.isOffline)
                {
                    //Turn on Timer
                    tmrRefresh.Enabled = true;
                    tmrRefresh.Interval = 1000;
                }
                else
                {
                    Var.usingRU = false;
                }
            }
            catch(Exception e1)
            {
                // An exception in the title, wait or reset-time steps goes to EventCenter.Raise
                // and loading continues, so the tbRU selection below still runs.
                EventCenter.Raise(e1.Message, "Exception at FormLoad");
            }

            tbRU.SelectedIndex = 1;
		}

        /// <summary>
        /// Polls until runFlag is cleared. Each pass reads every slot, recomputes the RDY LED,
        /// sleeps 5 ms and pumps window messages.
        /// </summary>
        void RunModel()
		{
			// i records the slot being polled so the exception message can name it. It is not
			// reset between passes, so a failure after the slot loop reports the last slot.
			int i = 0;
			short readStatus = 0;
			bool allOK = true;
			byte subCMD=0;
			int slot=0;
			float readVal=0;
			short val=0;
			long lVal=0;
			uint uintVal=0;
			ushort pos0=0,pos1=0;
			while (runFlag)
			{
				try 
				{
					// An offline unit skips all reads and LED updates but still sleeps and pumps
					// messages on each pass.
					if(!gIO.isOffline)
					{
						if (ID.Substring(0, 2) == "ET")
						{
                            // flashTime, which is not changed in this loop, alternates the ET
                            // config LED between red and maroon.
                            if (!flashTime)
                            {
                                DrawButton(ledConfig, Color.Black, Color.Red);
                            }
                            else
                            {
                                DrawButton(ledConfig, Color.Black, Color.Maroon);
                            }
						}

                        for (short iSlot = 0; iSlot < slotCount; iSlot++)
                        {
                            i = iSlot;
                            // Slot data is read first, then after a 2 ms pause the configuration
                            // status. The readiness check below reads slotConfigStatus.
                            GetSlotData(iSlot);
                            Thread.Sleep(2);
                            GetConfigStatus(iSlot);
                        }

                        #region Check All Slots Value for RDY LED ON or OFF

                        allOK = true;

                        for (short iSlot = 0; iSlot < slotCount; iSlot++)
                        {
                            // Statuses 0x00 to 0x02, 0x80 and 0x81 count as good; 0x03 to 0x7F and
                            // anything above 0x81 mark the unit not ready. For example, 0x02 and
                            // 0x81 pass, while 0x05 and 0x82 fail.
                            if ((slotConfigStatus[iSlot] >= 0x3 && slotConfigStatus[iSlot] < 0x80) ||
                                (slotConfigStatus[iSlot] > 0x81))
                                allOK = false;
                        }

                        // All good gives a steady lime RDY LED. Otherwise the LED blinks between
                        // lime and dark slate gray in step with flashTime.
                        if (allOK)
                        {
                            DrawButton(ledRdy, Color.Black, Color.Lime);
                        }
                        else
                        {
                            if (!flashTime)
                            {
                                DrawButton(ledRdy, Color.Black, Color.Lime);
                            }
                            else
                            {
                                DrawButton(ledRdy, Color.Black, Color.DarkSlateGray);
                            }
                        }

                        #endregion
					}
					Thread.Sleep(5);
					// DoEvents processes window messages queued for the calling thread. This lets
					// UI events such as the Exit click be handled while this loop runs on that
					// thread.
					System.Windows.Forms.Application.DoEvents();
				}
				catch(Exception e)
				{
					// Exceptions are shown on the status bar and the loop keeps running; only
					// clearing runFlag ends it.
					statusBar.Text = "RunMonitor Exception at step  " + i.ToString() + "  " + e.Message;
				}
			}
		}
	}
}
