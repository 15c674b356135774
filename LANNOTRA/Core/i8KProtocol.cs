/*
 * Builds the ASCII command strings for one device and its slot modules, sends each through
 * io.doDCONCmd, and turns the reply into a short result code plus any values parsed from it. Each
 * method follows the same path: it formats the command from io.netAddress (two hex digits) and,
 * for slot commands, io.slotLocate, records it in p.cmd (most methods also set p.cmdType), calls
 * doDCONCmd, then checks the first reply character. A non-success code from doDCONCmd is returned
 * unchanged, a reply that does not start with the expected marker becomes Data.RET_ICP_PACK, and
 * otherwise values are read from fixed character positions of the reply. The class keeps no state
 * of its own; GetSlotIO reads SlotIO.type, which GetSlotType fills, so GetSlotType has to run on
 * the same SlotIO first.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Including i8000/8k protocol's function 
    ///
    /// </summary>
    static public class i8KProtocol
    {
        /// <summary>
        /// Sends tt and ff to the addressed slot, either for the whole module or for one channel.
        /// The result is RET_SUCCESS only when doDCONCmd succeeds and the reply starts with '!'.
        /// </summary>
        static public short Set8KConfig(CIO io, ref CmdDebug p, short chIndex, short tt, short ff)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;

            // A chIndex of -1 selects the form without the "C" channel field. tt and ff are masked
            // to their low byte so that each always gives exactly two hex digits. For example,
            // netAddress 1, slotLocate 3, chIndex 2, tt 0x1F and ff 0x0106 give "$01S3C2A1F06".
            if (chIndex == -1)
                cmdStr = string.Format("${0:X2}S{1:X1}A{2:X2}{3:X2}", io.netAddress, io.slotLocate, ((((int)tt) & 0xFF)), ((int)ff) & 0xFF);
            else
                cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}A{3:X2}{4:X2}", io.netAddress, io.slotLocate, chIndex, ((int)tt) & 0xFF, ((int)ff) & 0xFF);
            p.cmd = cmdStr;
            // doDCONCmd returns the reply text in responseStr; cmdlen and len are passed by ref
            // but are not read afterwards.
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                // Only the first reply character is checked here; the rest of the acknowledgement
                // is ignored.
                if (responseStr[0] == '!') 
                    rt = Data.RET_SUCCESS;
                else  rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Reads back the pair that Set8KConfig writes, using the same module-wide or per-channel
        /// addressing, and returns it through the ref parameters tt and ff.
        /// </summary>
        static public short Get8KConfig(CIO io, ref CmdDebug p, short chIndex, ref short tt, ref short ff)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;

            // As in Set8KConfig, chIndex -1 leaves out the channel field and queries the module as
            // a whole.
            if (chIndex == -1)
                cmdStr = string.Format("${0:X2}S{1:X1}B", io.netAddress, io.slotLocate);
            else
                cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}B", io.netAddress, io.slotLocate, chIndex);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] != '!') rt = Data.RET_ICP_PACK;
                else
                {
                    // The reply is expected as '!' plus two characters, then two hex digits for tt
                    // and two for ff. For example, "!011F06" gives tt = 31 and ff = 6. A shorter
                    // reply makes Substring throw.
                    tt = (Int16)Convert.ToInt16((responseStr.Substring(3, 2)), 16);
                    ff = (Int16)Convert.ToInt16((responseStr.Substring(5, 2)), 16);
                    rt = Data.RET_SUCCESS;
                }
            }
            return rt;
        }

        /// <summary>
        /// Writes one byte to address add with the "E1" command. Both values are cut to their low
        /// byte before formatting.
        /// </summary>
        static public short WriteWDTEEP(CIO io, ref CmdDebug p, short add, short data)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            // The casts and masks keep every field at two hex digits. For example, add 0x1FF and
            // data 0x20 on address 1 give "~01E1FF20".
            cmdStr = string.Format("~{0:X2}E1{1:X2}{2:X2}", (byte)io.netAddress, ((int)add) & 0xFF, ((int)data) & 0xFF);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Reads one byte from address add with the "E0" command and returns it in data.
        /// </summary>
        static public short ReadWDTEEP(CIO io, ref CmdDebug p, short add, ref short data)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            // p.cmdType is not assigned here, so it keeps whatever value the caller's CmdDebug
            // already holds.
            cmdStr = string.Format("~{0:X2}E0{1:X2}", (byte)io.netAddress, ((int)add) & 0xFF);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // Unlike most replies in this class, the value starts right after the '!' at
                    // index 1, not at index 3. For example, "!3C" gives data = 60.
                    data = Convert.ToInt16(responseStr.Substring(1, 2), 16);
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        //watch dog		
        static public short SetWDTEEP_Enstatus(CIO io, ref CmdDebug p, short status)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            // A status of 0 sends "E3"; any other value, including negatives, sends "E2".
            if (status == 0)
                cmdStr = string.Format("~{0:X2}E3", (byte)io.netAddress);
            else
                cmdStr = string.Format("~{0:X2}E2", (byte)io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        //    //if system status set to "SYS_FAIL", you can execute "TerminateWinPac" function.
        static public short TerminateWinPac(CIO io, ref CmdDebug p)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            // The address is fixed at "01" and does not use io.netAddress.
            cmdStr = "$01EX1";
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            // The 200 ms pause runs whether or not the command succeeded, and it happens before
            // the result is checked.
            Thread.Sleep(200);
            if (rt != Data.RET_SUCCESS) return rt;
            if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
            else rt = Data.RET_ICP_PACK;
            return rt;
        }

        //	//enable timer
        //	//NetAddr  Enable Date Enable Date  Checksum 
        //	// 01       ET      T1                          next
        //	// 01       ET      T0         AD               Restore Disable
        static public short Enable30Count(CIO io, ref CmdDebug p, int status)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            // Only a positive status sends "T1"; zero and negative values both send "T0". As in
            // TerminateWinPac, the address is fixed at "01" and a 200 ms pause follows the call.
            if (status > 0)
                cmdStr = "$01ETT1";
            else
                cmdStr = "$01ETT0";
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            Thread.Sleep(200);
            if (rt != Data.RET_SUCCESS) return rt;
            if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
            else rt = Data.RET_ICP_PACK;
            return rt;
        }

        /// <summary>
        /// Sends the "Z" command with io.slotLocate as one hex digit. The reply is checked only for
        /// a leading '!'.
        /// </summary>
        static public short WINChangeToSlot(CIO io, ref CmdDebug p)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            cmdStr = string.Format("${0:X2}Z{1:X1}", io.netAddress, io.slotLocate);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt != Data.RET_SUCCESS) return rt;
            if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
            else rt = Data.RET_ICP_PACK;
            return rt;
        }

        //    // Key switch is in (Normal, Run or OFF) and LED status
        static public short Get8KSystemKey(CIO io, ref CmdDebug p, short[] skey)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            p.cmdType = Protocol.CMD_LOW;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            // This command carries only the device address and no slot field.
            cmdStr = string.Format("~{0:X2}K", io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                // skey must have room for at least four elements. Each element is one decimal
                // digit taken from reply positions 3 to 6, and a non-digit character makes
                // Convert.ToInt16 throw.
                if (responseStr[0] == '!')
                {
                    skey[0] = (Int16)Convert.ToInt16((responseStr.Substring(3, 1)));// Write Protect Key->Normal, Run, Off
                    skey[1] = (Int16)Convert.ToInt16((responseStr.Substring(4, 1)));//LED Status ? on: off
                    skey[2] = (Int16)Convert.ToInt16((responseStr.Substring(5, 1)));//remote reset Status
                    skey[3] = (Int16)Convert.ToInt16((responseStr.Substring(6, 1)));//power on reset status
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends skey as the hex field after "KC".
        /// </summary>
        static public short Set8KSystemKey(CIO io, ref CmdDebug p, short skey)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            string responseStr = string.Empty;
            // X1 sets a minimum width, not a maximum, so values of 0 to 15 give one digit and
            // larger values give more.
            cmdStr = string.Format("~{0:X2}KC{1:X1}", io.netAddress, skey);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Reads three digits from the reply and stores them in led[0] to led[2]; led must
        /// therefore hold at least three elements.
        /// </summary>
        static public short Get8KLED(CIO io, ref CmdDebug p, short[] led)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            cmdStr = string.Format("~{0:X2}LR", io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // Each digit is parsed as a decimal number at reply positions 3, 4 and 5.
                    led[0] = (Int16)Convert.ToInt16((responseStr.Substring(3, 1)));
                    led[1] = (Int16)Convert.ToInt16((responseStr.Substring(4, 1)));
                    led[2] = (Int16)Convert.ToInt16((responseStr.Substring(5, 1)));
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Builds "~" + address + "L" + index + onoff, with index and onoff each written as at
        /// least one hex digit. For example, address 1, index 2 and onoff 1 give "~01L21".
        /// </summary>
        static public short Set8KLED(CIO io, ref CmdDebug p, short index, short onoff)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            // Neither value is range-checked, so an index or onoff above 15 adds extra digits to
            // the command.
            cmdStr = string.Format("~{0:X2}L{1:X1}{2:X1}", io.netAddress, index, onoff);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        // 7098 & 8K5P
        static public short Get8K5LED(CIO io, ref CmdDebug p, string[] led5)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;

            p.cmdType = Protocol.CMD_GET;
            cmdStr = string.Format("~{0:X2}DR", io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // Everything after the first three reply characters is split into display
                    // cells.
                    string res_str5 = responseStr.Substring(3);
                    int i5 = 0;
                    for (int i = 0; i < res_str5.Length; i++)
                    {
                        // A character followed by '.' becomes one cell with the dot attached, and
                        // the loop skips past the dot. For example, "1.2345" gives led5 = {"1.",
                        // "2", "3", "4", "5"}. led5 must have room for every cell the reply
                        // produces, or the assignment throws.
                        if (((i + 1) < res_str5.Length) && (res_str5.Substring(i + 1, 1) == "."))
                        {
                            led5[i5] = res_str5.Substring(i, 1) + ".";
                            i = i + 1;
                        }
                        else led5[i5] = res_str5.Substring(i, 1);
                        i5 = i5 + 1;
                    }
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        // 7098 & 8K5P
        static public short Set8K5LED(CIO io, ref CmdDebug p, string led5)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            // led5 is inserted into the command exactly as given, with no check on its length or
            // content.
            cmdStr = string.Format("~{0:X2}DV{1}", io.netAddress, led5);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Returns in dateStr every reply character after the third, without any parsing.
        /// </summary>
        static public short GetBuidDate(CIO io, ref CmdDebug p, ref string dateStr)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            cmdStr = string.Format("${0:X2}B", io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // The text is returned exactly as received, so the caller has to interpret its
                    // format.
                    dateStr = responseStr.Substring(3);
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Works the same way as GetBuidDate, but uses the "O" command.
        /// </summary>
        static public short GetOSDate(CIO io, ref CmdDebug p, ref string dateStr)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            cmdStr = string.Format("${0:X2}O", io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    dateStr = responseStr.Substring(3);
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends comportIndex and status as at least one hex digit each after "V". For example,
        /// address 1, port 2 and status 1 give "$01V21".
        /// </summary>
        static public short SetVxCommStatus(CIO io, ref CmdDebug p, short comportIndex, short status)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            cmdStr = string.Format("${0:X2}V{1:X1}{2:X1}", (byte)io.netAddress, comportIndex, status);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends the same "V" command as SetVxCommStatus but without the status digit, then reads
        /// the status back.
        /// </summary>
        static public short GetVxCommStatus(CIO io, ref CmdDebug p, short comportIndex, ref short status)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            cmdStr = string.Format("${0:X2}V{1:X1}", (byte)io.netAddress, comportIndex);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // The status is one decimal digit at reply position 3.
                    status = (Int16)Convert.ToInt16((responseStr.Substring(3, 1)));
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends the "EV" command to the device address, without a slot or channel field, and
        /// checks the reply only for '!'.
        /// </summary>
        static public short EnableVxCommom(CIO io, ref CmdDebug p)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            cmdStr = string.Format("${0:X2}EV", (byte)io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Only mode 0 sends "DMS"; every other value sends "DMU".
        /// </summary>
        static public short Set8K5LEDMode(CIO io, ref CmdDebug p, short mode)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            if (mode == 0)
                cmdStr = string.Format("~{0:X2}DMS", (byte)io.netAddress);
            else
                cmdStr = string.Format("~{0:X2}DMU", (byte)io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Fills s.type with one entry per slot, up to io.module.slotCount. GetSlotIO depends on
        /// these values.
        /// </summary>
        static public short GetSlotType(CIO io, ref CmdDebug p, SlotIO s)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            short i;
            string responseStr = string.Empty;
            string cmdStr = string.Empty;
            p.cmdType = Protocol.CMD_SPEC;
            cmdStr = string.Format("${0:X2}T2", (byte)io.netAddress);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt != Data.RET_SUCCESS)
                return rt;

            // This command's reply is accepted only when it starts with '>', not '!' as in the
            // other methods.
            if (responseStr[0] != '>')
                rt = Data.RET_ICP_PACK;
            else
            {
                // Each slot takes one hex digit, starting right after the '>'. For example, ">1A3"
                // gives type[0] = 1, type[1] = 10 and type[2] = 3 when slotCount is 3. The reply
                // must hold at least slotCount digits.
                for (i = 0; i < io.module.slotCount; i++)
                    s.type[i] = (Int16)Convert.ToInt16(responseStr.Substring(i + 1, 1), 16);
                rt = Data.RET_SUCCESS;
            }
            return rt;
        }

        /// <summary>
        /// uType selects which block of slots is queried: slots 0–3, slots 4–7, or a three-digit
        /// code for every slot. An unrecognised uType sends nothing and returns RET_GENERAL_ERROR.
        /// </summary>
        static public short GetSlotIO(CIO io, ref CmdDebug p, SlotIO s, short uType)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string recvData = string.Empty;
            string responseStr = string.Empty;
            string cmdStr = string.Empty;
            short i;
            p.cmdType = Protocol.CMD_SPEC;

            // Because of how rt is handled below, the SLOT_00_03 case returns a transport failure
            // straight away, while the other two cases pass it on through the break.
            switch (uType)
            {
                case Protocol.SLOT_00_03:
                    cmdStr = string.Format("${0:X2}T", (byte)io.netAddress);
                    p.cmd = cmdStr;
                    rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
                    if (rt != Data.RET_SUCCESS) return rt;
                    if (responseStr[0] != '!')
                        rt = Data.RET_ICP_PACK;
                    else
                    {
                        for (i = 0; i < 4; i++)
                        {
                            // Slots whose type is DT_DI_NONE are set to 0 instead of being parsed,
                            // so s.type has to be filled by GetSlotType first.
                            if (s.type[i] != Protocol.DT_DI_NONE)
                            {
                                // Each slot takes two reply characters from index 3 onward, so
                                // slot i starts at 3 + 2i. For example, slot 2 reads positions 7
                                // and 8.
                                recvData = responseStr.Substring(3 + i * 2, 2);
                                // "7H", "5T" and "FF" map to the matching Protocol constants; any
                                // other pair is parsed as hex, and a pair that is not hex makes it
                                // throw.
                                if (recvData == "7H")
                                    s.id[i] = Protocol.ID_7H;
                                else if (recvData == "5T")
                                    s.id[i] = Protocol.ID_5T;
                                else if (recvData == "FF")
                                    s.id[i] = Protocol.ID_FF;
                                else
                                    s.id[i] = (Int16)Convert.ToInt16(recvData, 16);
                            }
                            else s.id[i] = 0;
                        }
                        rt = Data.RET_SUCCESS;
                    }
                    break;
                case Protocol.SLOT_04_07:
                    cmdStr = string.Format("${0:X2}T1", (byte)io.netAddress);
                    p.cmd = cmdStr;
                    rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
                    if (rt == Data.RET_SUCCESS)
                    {
                        if (responseStr[0] != '!')
                            rt = Data.RET_ICP_PACK;
                        else
                        {
                            for (i = 4; i < 8; i++)
                            {
                                if (s.type[i] != Protocol.DT_DI_NONE)
                                {
                                    // The offset uses i − 4, so slot 4 reads positions 3 and 4 of
                                    // this second reply, just as slot 0 does in the first.
                                    recvData = responseStr.Substring(3 + (i - 4) * 2, 2);
                                    if (recvData == "7H")
                                        s.id[i] = Protocol.ID_7H;
                                    else if (recvData == "5T")
                                        s.id[i] = Protocol.ID_5T;
                                    else if (recvData == "FF")
                                        s.id[i] = Protocol.ID_FF;
                                    else
                                        s.id[i] = (Int16)Convert.ToInt16(recvData, 16);
                                }
                                else s.id[i] = 0;
                            }
                            rt = Data.RET_SUCCESS;
                        }
                    }
                    break;
                // Here each slot takes three characters, and every slot up to slotCount is read,
                // whatever its type.
                case Protocol.SLOT_HI_BYTE:
                    cmdStr = string.Format("${0:X2}T3", (byte)io.netAddress);
                    p.cmd = cmdStr;
                    rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
                    if (rt == Data.RET_SUCCESS)
                    {
                        if (responseStr[0] != '!')
                            rt = Data.RET_ICP_PACK;
                        else
                        {
                            for (i = 0; i < io.module.slotCount; i++)
                            {
                                // Slot i starts at 3 + 3i. For example, slot 1 reads positions 6
                                // to 8.
                                recvData = responseStr.Substring(3 + i * 3, 3);
                                // "FFF" changes nothing when a block query has already given the
                                // slot a non-zero id; it sets ID_FF only when id is still 0. Any
                                // other triple overwrites the id with its hex value.
                                if (recvData == "FFF")
                                {
                                    if (s.id[i] == 0)
                                        s.id[i] = Protocol.ID_FF;
                                }
                                else
                                    s.id[i] = (Int16)Convert.ToInt16(recvData, 16);
                            }
                            rt = Data.RET_SUCCESS;
                        }
                    }
                    break;
            }
            // rt still holds RET_GENERAL_ERROR when uType matched no case.
            return rt;
        }

        /// <summary>
        /// Returns in slotid the reply text after its first three characters, as received, from the
        /// "N" command for io.slotLocate.
        /// </summary>
        static public short GetMCURealSlotID(CIO io, ref CmdDebug p, ref string slotid)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            cmdStr = string.Format("${0:X2}S{1:X1}N", (byte)io.netAddress, io.slotLocate);
            p.cmd = cmdStr;
            p.cmdType = Protocol.CMD_SPEC;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    slotid = responseStr.Substring(3);
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// mode is used as an index into m, so only 0, 1 and 2 are valid; any other value throws
        /// IndexOutOfRangeException before anything is sent.
        /// </summary>
        static public short Set_8K_AlarmMode(CIO io, ref CmdDebug p, short chIndex, short hilo, short mode)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string responseStr = string.Empty;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            string[] m = new string[] { "D", "M", "L" }; //"D"-Latch Disable, {"M"-Manual, "L"-latch}
            p.cmdType = Protocol.CMD_SET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            // hilo 1 selects "H" and every other value selects "L". The slot is formatted with {1}
            // instead of {1:X1}, which gives the same text for slot numbers 0–9.
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}{4}", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo, m[mode]);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Reads back the letter that Set_8K_AlarmMode writes and maps it to the same 0, 1 or 2
        /// index.
        /// </summary>
        static public short Get_8K_AlarmMode(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short mode)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // If the letter at position 3 is not D, M or L, mode keeps its incoming value
                    // and the method still returns RET_SUCCESS.
                    if (responseStr.Substring(3, 1) == "D")
                        mode = 0;
                    else if (responseStr.Substring(3, 1) == "M")
                        mode = 1;
                    else if (responseStr.Substring(3, 1) == "L")
                        mode = 2;
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends either the disable or the enable alarm suffix from Protocol for the chosen high or
        /// low alarm of a channel.
        /// </summary>
        static public short Set_8K_AlarmEnStatus(CIO io, ref CmdDebug p, short chIndex, short hilo, short enStatus)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string responseStr = string.Empty;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            p.cmdType = Protocol.CMD_SET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            // Only 0 and 1 are handled. For any other enStatus, cmdStr stays empty and that empty
            // string is what gets sent.
            switch (enStatus)
            {
                case 0:
                    cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}" + Protocol.ATOM_DISABLE_ALARM, (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
                    break;
                case 1:
                    cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}" + Protocol.ATOM_ENABLE_ALARM, (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
                    break;
            }
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Uses the same addressing as Set_8K_AlarmEnStatus, ending in "E", and reads one letter
        /// from the reply.
        /// </summary>
        static public short Get_8K_AlarmEnStatus(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short enstatus)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}E", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // "D" gives 0 and "E" gives 1; any other letter leaves enstatus unchanged
                    // while the method still reports success.
                    if (responseStr.Substring(3, 1) == "D")
                        enstatus = 0;
                    else if (responseStr.Substring(3, 1) == "E")
                        enstatus = 1;
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Sends the "C" command for the high alarm (hilo 1) or the low alarm (any other value) of
        /// channel chIndex.
        /// </summary>
        static public short Clear_8K_AlarmLatch(CIO io, ref CmdDebug p, short chIndex, short hilo)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            // In this command the second "C" is followed by H or L. For example, address 1, slot
            // 2, channel 3 and hilo 1 give "$01S2C3CH".
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}C{3}", (byte)io.netAddress, io.slotLocate, chIndex, (hilo == 1) ? "H" : "L");
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Links the channel's high or low alarm to output channel DOCh on slot DOSlot, or clears
        /// the link.
        /// </summary>
        static public short Set_8K_AlarmConnection(CIO io, ref CmdDebug p, short chIndex, short hilo, short DOSlot, short DOCh)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string responseStr = string.Empty;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            
            p.cmdType = Protocol.CMD_SET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            // If either DOSlot or DOCh is negative, the "*" form is sent instead of numbers. For
            // example, DOSlot 4 and DOCh -1 give "...CS*C*" instead of "...CS4C...".
            if (((DOSlot >= 0) && (DOCh >= 0)))
                cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}CS{4:X1}C{5:X1}", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo, DOSlot, DOCh);
            else                    
                cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}CS*C*", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Reads the link that Set_8K_AlarmConnection writes. The slot digit is at reply position 4
        /// and the channel digit at position 6.
        /// </summary>
        static public short Get_8K_AlarmConnection(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short doslt, ref short doch)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string cmdHiLo = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}R{3}C", (byte)io.netAddress, io.slotLocate, chIndex, cmdHiLo);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {  
                    // A "*" in either position comes back as -1, which matches the negative values
                    // that select the "*" form when setting. Other characters are parsed as one
                    // decimal digit.
                    if (responseStr.Substring(4, 1) == "*")
                        doslt = -1;
                    else  doslt = Convert.ToInt16(responseStr.Substring(4, 1));
                    if (responseStr.Substring(6, 1) == "*")
                        doch = -1;
                    else doch = Convert.ToInt16(responseStr.Substring(6, 1));
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Returns the channel's high or low alarm limit, read as seven characters from reply
        /// position 3.
        /// </summary>
        static public short Get_8K_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short hilo, ref float limit)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string cmdHiLo = string.Empty, responseStr = string.Empty;
            p.cmdType = Protocol.CMD_GET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}R{3}U", io.netAddress, io.slotLocate, chIndex, cmdHiLo);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // The number is parsed with Var.provider, so the decimal separator follows
                    // that format provider. For example, "!01+012.50" gives 12.5.
                    limit = Convert.ToSingle(responseStr.Substring(3, 7), Var.provider);
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        static public short Get_8K_AlarmStatus(CIO io, ref CmdDebug p, short chIndex, ref short hialarm, ref short loalarm)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_LOW;
            // The final "S" selects the status query for channel chIndex. Two digits are read from
            // the reply.
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}S", io.netAddress, io.slotLocate, chIndex);  
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    hialarm = Convert.ToInt16(responseStr.Substring(3, 1));//0 or 1 high active
                    loalarm = Convert.ToInt16(responseStr.Substring(4, 1));//0 or 1 low active
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Returns one decimal digit, from reply position 3, of the "J" command sent to the current
        /// slot.
        /// </summary>
        static public short Get_8017H_Jump(CIO io, ref CmdDebug p, ref short jmp)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty;
            string responseStr = string.Empty;
            p.cmdType = Protocol.CMD_SPEC;
            cmdStr = string.Format("${0:X2}S{1:X1}J", io.netAddress, io.slotLocate);  
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!')
                {
                    // The digit is parsed as decimal; a character that is not a digit makes
                    // Convert.ToInt16 throw.
                    jmp = Convert.ToInt16(responseStr.Substring(3, 1));
                    rt = Data.RET_SUCCESS;
                }
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }

        /// <summary>
        /// Clamps limit to the bounds for rangeCode, formats it as a signed fixed-width number with
        /// that range's count of decimals, and sends it as the high or low alarm limit.
        /// </summary>
        static public short Set_8K_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short rangeCode, short hilo, float limit)
        {
            short rt = Data.RET_GENERAL_ERROR;
            short cmdlen = 0, len = 0;
            string cmdStr = string.Empty, cmdHiLo = string.Empty;
            string responseStr = string.Empty;
            string strValue = string.Empty;
            int reSetSlot = 0, reSetCount = 0;
            bool reSetStatus = false;
            Int16 reSetSlotType = 0;
            int modulesInSlot = 0;
            Int16 dsl = 0;
            float mark = 0, reSetRangeMark = 0;
            p.cmdType = Protocol.CMD_SET;
            if (hilo == 1)
                cmdHiLo = "H";
            else
                cmdHiLo = "L";
            // Of the values GetRangeLimit fills in, only mark, reSetRangeMark and dsl are used
            // below; the other ref results are ignored.
            Protocol.GetRangeLimit(io, 1, rangeCode, ref mark, ref reSetRangeMark, ref dsl, ref reSetStatus,
                                    ref modulesInSlot, ref reSetSlotType, ref reSetSlot, ref reSetCount);
            // mark acts as the upper bound and reSetRangeMark as the lower bound. For example,
            // with mark 10 a limit of 12.3 is sent as 10.
            if (limit > mark) limit = mark;
            if (limit < reSetRangeMark) limit = reSetRangeMark;
            // dsl sets how many decimals appear, and the total width stays at six digits plus a
            // point. For example, dsl 2 and limit -3.5 give "-003.50". A dsl outside 1–4 leaves
            // strValue empty, so the command ends right after "U".
            switch (dsl)
            {
                case 1:
                    if (limit >= 0)
                        strValue = string.Format("+{0:0000.0}", Math.Abs(limit));
                    else
                        strValue = string.Format("-{0:0000.0}", Math.Abs(limit));
                    break;
                case 2:
                    if (limit >= 0)
                        strValue = string.Format("+{0:000.00}", Math.Abs(limit));
                    else
                        strValue = string.Format("-{0:000.00}", Math.Abs(limit));
                    break;
                case 3:
                    if (limit >= 0)
                        strValue = string.Format("+{0:00.000}", Math.Abs(limit));
                    else
                        strValue = string.Format("-{0:00.000}", Math.Abs(limit));
                    break;
                case 4:
                    if (limit >= 0)
                        strValue = string.Format("+{0:0.0000}", Math.Abs(limit));
                    else
                        strValue = string.Format("-{0:0.0000}", Math.Abs(limit));
                    break;
            }
            // The value text follows "U", mirroring the "R...U" query in Get_8K_AlarmLimit.
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}A{3}U{4}", io.netAddress, io.slotLocate, chIndex, cmdHiLo, strValue);
            p.cmd = cmdStr;
            rt = io.doDCONCmd(p, ref cmdlen, cmdStr, ref responseStr, ref len);
            if (rt == Data.RET_SUCCESS)
            {
                if (responseStr[0] == '!') rt = Data.RET_SUCCESS;
                else rt = Data.RET_ICP_PACK;
            }
            return rt;
        }
    }
}
