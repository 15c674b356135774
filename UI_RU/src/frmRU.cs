/*
 * Pushes an offline slot configuration (module ID, firmware value and command list) to each slot
 * of a remote unit through RU87Protocol, and prepares or reloads the per-slot data that feeds it.
 * WriteConfig stops monitoring, walks every slot, writes ID and firmware when the offline ID
 * differs from the slot's stored ID, then sends the slot's command list between a start flag (1)
 * and a stop flag (0). ForceToEmpty is the shared fallback that blanks a slot. InitialOffIO resets
 * an offIO entry, and updateOffIOByCmdCnt picks a module variant from a saved command count. All
 * of these share gIO, offIO and the slot-indexed arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
    public partial class frmRU : Form
    {
        #region private function

        #region FRU Config Function

        private void WriteConfig()
        {
            String configResult = String.Empty;
            String errSet = String.Empty;
            bool put_flag = false;
            bool setFailed = false;
            short retVal = 0;
            short cmdFlag = 0;
            Int16 savedTimeout;
            DialogResult result = DialogResult.Yes;

            // Monitoring is paused for the whole write: runFlag and timer1 stay off until every
            // slot is done and are switched back on at the end.
            runFlag = false;
            timer1.Enabled = false;
            if (gIO.ifDebug) lstConfigData.Items.Clear();
            lstConfigResult.Items.Clear();

            for (Int16 slot = 0; slot < slotCount; slot++)
            {
                try
                {
                    result = DialogResult.Yes;
                    setFailed = false;
                    pbConfig.Value = 0;
                    errSet = "";
                    configResult = "Slot " + slot + "  .......";

                    // More retries and a longer, baud-rate-based timeout apply only while this
                    // slot is written. The saved timeout is put back after the slot, and retry is
                    // then set to 1, not to its earlier value.
                    gIO.retry = 5;
                    savedTimeout = gIO.useTimeout;
                    gIO.useTimeout = extraTimeout[gIO.useBaudrate];

                    #region Write Ex-Module ID & Firmware to EEP

                    string offlineID = offIO[slot].module.ID;
                    // Nothing is asked or written here when the offline ID already matches the
                    // stored slot ID. result then stays Yes, so only the command list is sent.
                    if (offIO[slot].module.ID != configEEPSlotID[slot])
                    {
                        string slotID = configEEPSlotID[slot];
                        if (offlineID == " ") offlineID = "Empty";
                        if (configEEPSlotID[slot] == " ") slotID = "Empty";
                        string message = string.Format("Slot {0} try to replace {1} to {2} ?", slot, offlineID, slotID);
                        // Answering No leaves result as No. The command-writing block below is
                        // then skipped for this slot, but the slot is still listed as OK when
                        // errSet is empty.
                        result = MessageBox.Show(message, "Waring at slot " + slot, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            // A blank offline ID was turned into "Empty" above. This branch clears
                            // the slot with the same four commands ForceToEmpty sends, and their
                            // return codes are not checked.
                            if (offlineID == "Empty" )
                            {
                                CmdDebug prog = new CmdDebug("WriteSlotEEPID_" + slot);
                                retVal = RU87Protocol.WriteSlotEEPID(gIO, ref prog, slot, " ");
                                prog = new CmdDebug("SetHotSwapSlotCmdCnt_" + slot);
                                cmdFlag = RU87Protocol.SetHotSwapSlotCmdCnt(gIO, ref prog, slot, 0);
                                prog = new CmdDebug("SetHotSwapSlotCmdFlag_1_Start" + slot);
                                retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 1);
                                prog = new CmdDebug("SetHotSwapSlotCmdFlag_0_End" + slot);
                                retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 0);
                            }
                            else
                            {
                                CmdDebug prog = new CmdDebug("WriteSlotEEPID_" + slot);
                                // offlineID is the offline configuration's ID, and that is what
                                // gets written. configEEPSlotID is what the slot currently
                                // holds.
                                retVal = RU87Protocol.WriteSlotEEPID(gIO, ref prog, slot, offlineID);
                                if (retVal != 0)
                                {
                                    errSet += "Write module ID to CPU failed at slot " + slot + "\n";
                                    setFailed = true;
                                }

                                prog = new CmdDebug("WriteSlotFirmware_" + slot);
                                // The firmware value written is the module's hVersion cast to
                                // uint, not the Firmware string.
                                retVal = RU87Protocol.SetEEPSlotFirm(gIO, ref prog, slot, (uint)offIO[slot].module.hVersion);
                                if (retVal != 0)
                                {
                                    errSet += "Write module Firmware to CPU failed at slot " + slot + "\n";
                                    setFailed = true;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("No");
                        }
                    }

                    #endregion

                    if (result == DialogResult.Yes)
                    {
                        // offlineID holds the offline ID, or "Empty" (5 characters) when a blank ID
                        // was replaced after a Yes. A blank ID that matches the slot is only 1
                        // character, so that slot sends no commands.
                        if (setFailed == false && offlineID.Length >= 5)
                        {
                            #region Write Command

                            if (offIO[slot].offlineCmdList.Count > 0)
                            {
                                int sendCnt = 0;
                                pbConfig.Maximum = offIO[slot].offlineCmdList.Count;
                                CmdDebug prog;
                                prog = new CmdDebug("SetHotSwapSlotCmdCnt_" + slot);
                                // An 87082 with TT 81 gets a declared command count of 4 whatever
                                // the list holds, and the send loop below stops after 4 commands
                                // to match. For example, a 6-entry list gives a count of 4 and
                                // sends entries 0 to 3.
                                if (offIO[slot].module.ID == "87082" && offIO[slot].TT == 81)
                                {
                                    cmdFlag = RU87Protocol.SetHotSwapSlotCmdCnt(gIO, ref prog, slot, 4);
                                }
                                else
                                {
                                    cmdFlag = RU87Protocol.SetHotSwapSlotCmdCnt(gIO, ref prog, slot, (ushort)offIO[slot].offlineCmdList.Count);
                                }
                                // A failed count write still sends a start flag and then a stop
                                // flag, so the slot is not left inside an open command sequence.
                                if (cmdFlag != 0)
                                {
                                    errSet += "Write command count failed at slot " + slot + "\n";
                                    prog = new CmdDebug("SetHotSwapSlotCmdStartFlag_" + slot);
                                    retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 1);
                                    prog = new CmdDebug("SetHotSwapSlotCmdStopFlag_" + slot);
                                    retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 0);
                                    // This skips the rest of this slot's command writing. The
                                    // slot's result is still listed and later slots still run.
                                    goto cmdDone;
                                }

                                prog = new CmdDebug("SetHotSwapSlotCmdStartFlag_" + slot);
                                retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 1);

                                // A failed start flag is recorded, but the commands are still
                                // sent.
                                if (retVal != 0) errSet += "Start command flag failed at slot " + slot + "\n";

                                foreach (string sendCmd in offIO[slot].offlineCmdList)
                                {
                                    int sendAckFail = 0;
                                    int attempt;
                                    // Each command gets up to 3 tries and moves on after the first
                                    // success. sendAckFail reaches 3 only when all three tries
                                    // fail.
                                    for (attempt = 0; attempt < 3; ++attempt)
                                    {
                                        prog = new CmdDebug("SetHotSwapSlotCmd_" + slot + "_" + sendCnt + "_send_" + attempt);
                                        cmdFlag = RU87Protocol.SetHotSwapSlotCmd(gIO, ref prog, slot, 0, sendCmd);
                                        if (cmdFlag != 0) ++sendAckFail;
                                        else break;
                                    }

                                    // After three failed tries the slot is blanked through
                                    // ForceToEmpty and no later commands are sent. The stop flag
                                    // below is still sent.
                                    if (sendAckFail == 3) { errSet += "Write command failed at slot " + slot + "\n"; ForceToEmpty(slot); break; }

                                    ++sendCnt;
                                    pbConfig.Value = sendCnt;
                                    if ((offIO[slot].module.ID == "87082" && offIO[slot].TT == 81) && sendCnt == 4) break;
                                }

                                prog = new CmdDebug("SetHotSwapSlotCmdStopFlag_" + slot);
                                retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 0);

                                if (retVal != 0) errSet += "Stop command flag failed at slot " + slot + "\n";
                            }
                        cmdDone: ;

                            #endregion
                        }
                    }

                    // errSet is printed before the "Failed" line so its error lines appear above
                    // the slot's result.
                    if (errSet == String.Empty) { configResult += "OK \n"; lstConfigResult.Items.Add(configResult); }
                    else { configResult += "Failed \n"; lstConfigResult.Items.Add(errSet); lstConfigResult.Items.Add(configResult); }
                    lstConfigResult.Items.Add("*****************************************************\n");
                    // The thread waits 2 s before LoadSlotEEPData reads the slot back.
                    // Application.DoEvents then lets the form handle pending messages between
                    // slots.
                    Thread.Sleep(2000);

                    LoadSlotEEPData(slot);
                    gIO.retry = 1;
                    gIO.useTimeout = savedTimeout;
                    Application.DoEvents();
                }
                catch (Exception)
                {
                    // Any exception during a slot blanks that slot and moves on to the next one.
                    // The retry and timeout lines after LoadSlotEEPData do not run on this path.
                    ForceToEmpty(slot);
                }
            }

            // A plugin is refreshed when its IO matches an ru entry on port, serial settings,
            // protocol, checksum, network address and module ID.
            foreach (var ru in gIO.ruList)
            {
                foreach (var plugin in Utility.objList)
                {
                    CIO io = plugin.GetIO();
                    if (io.usePort == ru.usePort && io.useBaudrate == ru.useBaudrate && io.module.ID == ru.module.ID &&
                        io.useProtocol == ru.useProtocol && io.netAddress == ru.netAddress && io.useChecksum == ru.useChecksum &&
                        io.useParity == ru.useParity && io.useDataBit == ru.useDataBit && io.useStopBit == ru.useStopBit)
                    {
                        plugin.DoRefresh();
                    }
                }
            }
            pbConfig.Value = 0;
            runFlag = true;
            // RunMonitor is called before timer1 is re-enabled.
            RunMonitor();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Clears a slot: writes a blank (" ") ID, sets the command count to 0, then raises and
        /// drops the command flag. Return codes are read but not acted on, so this gives no result
        /// to its callers.
        /// </summary>
        private void ForceToEmpty(short slot)
        { 
            CmdDebug prog = new CmdDebug("");
            short retVal = 0;
            short cmdFlag = 0;

            prog = new CmdDebug("WriteSlotEEPID_" + slot);
            retVal = RU87Protocol.WriteSlotEEPID(gIO, ref prog, slot, " ");
            prog = new CmdDebug("SetHotSwapSlotCmdCnt_" + slot);
            cmdFlag = RU87Protocol.SetHotSwapSlotCmdCnt(gIO, ref prog, slot, 0);
            prog = new CmdDebug("SetHotSwapSlotCmdFlag_1_Start" + slot);
            retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 1);
            prog = new CmdDebug("SetHotSwapSlotCmdFlag_0_End" + slot);
            retVal = RU87Protocol.SetHotSwapSlotCmdFlag(gIO, ref prog, slot, 0);

        }

        #endregion

        #region File Function
        /// <summary>
        /// Reads every slot's EEP data in order. While finished is false, RunMonitor runs after
        /// each slot. finished is set to true at the end, so later calls only reload the data.
        /// </summary>
        private void LoadData()
        {
            Var.usingRU = true;
            for (Int16 slot = 0; slot < slotCount; slot++)
            {
                LoadSlotEEPData(slot);
                if (!finished) RunMonitor();
            }
            pbConfig.Value = 0;
            finished = true;
        }
        #endregion

        #region ComboBox Function
        /// <summary>
        /// Returns true and selects the first item in the slot's combo box whose text equals name
        /// exactly. Otherwise it shows a "not supported" message and returns false, leaving the
        /// selection as it was.
        /// </summary>
        private bool FindSupportConfigIO(Int16 slot, string name)
        {
            bool retVal = false;
            for (int itemIndex = 0; itemIndex < cboConfigID[slot].Items.Count; ++itemIndex)
            {
                if ((string)cboConfigID[slot].Items[itemIndex] == name)
                {
                    // activated is false while SelectedIndex changes, so code that reads it during
                    // the selection change sees false.
                    activated = false;
                    cboConfigID[slot].SelectedIndex = itemIndex;
                    activated = true;
                    retVal = true;
                    break;
                }
            }
            if (!retVal) MessageBox.Show(name + " is not supported", "Not support error");
            return retVal;
        }
        #endregion

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from LoadHotSwapConfig still propagates, but activated is set back
                // to true first.
                LoadHotSwapConfig();
            }
            finally
            {
                activated = true;
            }
        }

        #endregion
        #region Offline
        /// <summary>
        /// Resets offIO[slot] to an empty offline entry. The ID is the single blank that
        /// WriteConfig treats as "Empty", the command and title lists are new and empty, and the
        /// serial and protocol settings are copied from gIO.
        /// </summary>
        private void InitialOffIO(int slot, bool addMode)
        {
            offIO[slot].slotLocate = (short)slot;
            offIO[slot].isOffline = true;
            offIO[slot].module.moduleType = -1;
            offIO[slot].module.ru87K = true;
            // With addressMode on, the slot's address is gIO.netAddress + slot - 128, so a base of
            // 130 at slot 2 gives 4. Otherwise it is gIO.netAddress + slot + 1, so a base of 1 at
            // slot 0 gives 2. The result is cast to short.
            if (addressMode)
            {
                offIO[slot].netAddress = (short)(gIO.netAddress + slot - 128);
            }
            else
            {
                offIO[slot].netAddress = (short)(gIO.netAddress + slot + 1);
            }
            offIO[slot].module.ID = " ";
            offIO[slot].module.ru87K = true;
            offIO[slot].offlineTitleList = new List<string>();
            offIO[slot].offlineCmdList = new List<string>();
            offIO[slot].cmdDescList = new List<string>();
            offIO[slot].useBaudrate = gIO.useBaudrate;
            offIO[slot].useParity = gIO.useParity;
            offIO[slot].useDataBit = gIO.useDataBit;
            offIO[slot].useStopBit = gIO.useStopBit;
            offIO[slot].useProtocol = gIO.useProtocol;
            offIO[slot].useChecksum = gIO.useChecksum;
            offIO[slot].module.Firmware = "0";
            offIO[slot].hasOfflineCmdList = false;
        }
        /// <summary>
        /// Loads the module INI for the slot's current ID into offIO[slot] first. The switch then
        /// overrides one setting chosen by cmdCnt, and only for the three IDs listed. Other IDs
        /// keep what the INI load set.
        /// </summary>
        private void updateOffIOByCmdCnt(int slot, int cmdCnt)
        {
            Document.LoadModuleINI(offIO[slot].module.ID, ref offIO[slot]);
            bool needChange = false;
            switch (offIO[slot].module.ID)
            {
                case "87082":
                    needChange = true;
                    // Fewer than 6 commands selects TT 81, so a 4-command 87082 gets TT 81 and is
                    // capped at 4 commands in WriteConfig. Six or more selects TT 80.
                    if (cmdCnt < 6) offIO[slot].TT = 81;
                    else offIO[slot].TT = 80;
                    break;
                case "87017Z":
                    needChange = true;
                    // 87017Z: 21 commands gives 10 AI channels, 22 or more gives 20. For 87017D
                    // the limit is 18, giving 8 or 16 channels.
                    if (cmdCnt < 22) offIO[slot].module.aiCh = 10;
                    else offIO[slot].module.aiCh = 20;
                    break;
                case "87017D":
                    needChange = true;
                    if (cmdCnt < 18) offIO[slot].module.aiCh = 8;
                    else offIO[slot].module.aiCh = 16;
                    break;
            }

            if (needChange == true)
            {
                // hasOfflineCmdList is cleared before CheckProtocolSupport runs again with false
                // on the changed module settings.
                offIO[slot].hasOfflineCmdList = false;
                offIO[slot].CheckProtocolSupport(ref offIO[slot], false);
            }
        }

        #endregion
    }
}
