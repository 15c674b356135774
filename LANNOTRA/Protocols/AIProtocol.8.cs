/*
 * Builds and sends analog-input configuration commands for a module handle (CIO): per-channel
 * high/low alarm setup, the temperature display unit, and the sample rate. Each method picks a
 * path from io.useProtocol. One is an ASCII command string sent with doDCONCmd. The other is
 * Modbus: requests are either located through ModbusTool.GetModbusCmd and sent via ModFun, or
 * hand-built as spaced hex byte strings when that lookup fails. When the handle keeps an offline
 * command list, the ASCII paths record the command with SetCmd, and the getters rebuild a reply
 * from the stored entry. The device itself is queried only when io.isOffline is false, and results
 * come back as short error codes with request, reply and timing copied into the ref CmdDebug.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region  Set Analog Input Module
        /// <summary>
        /// Sets one AI channel's low alarm (HiLo 0) or high alarm (any other HiLo): the limit, the
        /// mode string and the DO channel it drives. Returns 0 on success or an error code. On the
        /// Modbus path p is replaced by a fresh CmdDebug at each step, so the caller's p ends up
        /// describing only the last request sent.
        /// </summary>
        public static short SetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, short HiLo,
                                                           float limit, short AIChIndex, string ModeStr,
                                                           short DOChIndex, short typeCode)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;
            string cmd, rec;
            short protocolType;

            returnCode = 0;
            p.cmdType = 11;
            // The debug name is built from the channel and Var.HiLoStr[HiLo], so HiLo must be a
            // valid index into that array.
            p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";

            #region Check Limit
            // The limit is clamped to the input type's range before any command is built. A low
            // limit below Var.gTypeMin[typeCode] is raised to it, and a high limit above
            // Var.gTypeMax[typeCode] is lowered to it. A low limit above the maximum, or a high
            // limit below the minimum, passes unchanged.
            if (HiLo == 0)//Low Limit
            {
                if (limit < Var.gTypeMin[typeCode])
                    limit = Var.gTypeMin[typeCode];
            }
            else//High limit
            {
                if (limit > Var.gTypeMax[typeCode])
                    limit = Var.gTypeMax[typeCode];
            }
            #endregion

            #region DCON
            // Protocol -1 and 0 take the ASCII command path, 1 to 3 the Modbus path, and any other
            // value returns ERR_CMD_NOT_EXISTS.
            protocolType = io.useProtocol;
            switch (protocolType)
            {
                case -1:
                case 0:
                    // Only modules with moduleType -1 build a command here; for any other type
                    // this case does nothing and the method returns 0 with nothing sent.
                    if (io.module.moduleType == -1)
                    {
                        string strLimit = string.Empty;
                        cmd = string.Empty;
                        rec = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // For these three module IDs the text format of the limit depends on
                            // typeCode. A typeCode missing from the switch (for example 5) leaves
                            // cmd empty, which the check after this block turns into
                            // ERR_CMD_NOT_EXISTS.
                            if (io.module.ID == "87026P" || io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                            {
                                #region 87026P,Z2026,ZT-2026                              
                                if (HiLo == 0)
                                {
                                    switch (typeCode)
                                    {
                                        case 7: //mv/v
                                        case 8: //mv/v
                                        case 13:
                                        case 26:
                                            // Non-negative limits get an explicit '+' so the field
                                            // always carries a sign; negative ones keep the '-'
                                            // that Float2Str produces. The arguments 2 and 3 here
                                            // differ from the 1,4 and 3,2 used for the other type
                                            // groups.
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 2, 3));

                                            // Layout: '@', the address as two hex digits, LO, the
                                            // signed limit, C with the channel as one hex digit,
                                            // the mode string, then O with the DO channel as one
                                            // hex digit. With address 1, channel 2, mode "M" and
                                            // DO channel 0 it reads @01LO<limit>C2MO0.
                                            cmd = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case 9:  //μA
                                        case 10:
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 1, 4));

                                            cmd = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case 11:  //mA 
                                        case 12:
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                            cmd = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }
                                }
                                else//High limit
                                {
                                    switch (typeCode)
                                    {
                                        case 7: //mv/v
                                        case 8: //mv/v
                                        case 13:
                                        case 26:
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 2, 3));

                                            // Same layout as the low-limit command, with HI in
                                            // place of LO.
                                            cmd = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case 9:  //μA
                                        case 10:
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 1, 4));

                                            cmd = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case 11:  //mA 
                                        case 12:
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                            cmd = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}",
                                                                io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }

                                }
                                #endregion
                            }
                            else
                            {
                                #region LOW - 87026P,Z2026,ZT-2026

                                // All other modules format every limit with Float2Str arguments 3
                                // and 2, whatever typeCode is. Their low and high commands differ
                                // only in the LO/HI keyword.
                                if (limit >= 0)
                                    strLimit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                else
                                    strLimit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                if (HiLo == 0)//Low Limit
                                {
                                    cmd = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}",
                                                        io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                }
                                else//High limit
                                {
                                    cmd = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}",
                                                        io.netAddress, strLimit, AIChIndex, ModeStr, DOChIndex);
                                }

                                #endregion
                            }
                        }
                        else
                        { }

                        p.cmd = cmd;
                        // p.cmd is assigned before this check, so the debug record shows the empty
                        // command that produced the error.
                        if (cmd == string.Empty) return (short)SysLib.eTYPE_ERRCODE.ERR_CMD_NOT_EXISTS;

                        #region Log offline command
                        // With an offline command list on a module that is not remote8K, the
                        // command is stored under CH<n>_LOW_ALARM or CH<n>_HIGH_ALARM. That name
                        // also replaces p.cmdName.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;
                            string offlineCmdName = string.Empty;

                            // The command is split for storage. Substring(3) drops '@' and the two
                            // address digits, and the first character is stored as the hex of its
                            // character code, so '@' becomes "40". For "@01LO..." the stored body
                            // starts at LO.
                            string tmpCmd = cmd.Substring(3);
                            if (HiLo == 0)//Low limit
                            {
                                offlineCmdName = string.Format("CH{0}_LOW_ALARM", AIChIndex);
                            }
                            else//High limit
                            {
                                offlineCmdName = string.Format("CH{0}_HIGH_ALARM", AIChIndex);
                            }
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineCmdName, tmpCmd, ref rec);

                            p.cmdName = offlineCmdName;

                            // A negative index from SetCmd means the entry was not recorded and
                            // gives code 15. That code is the result only when the device is
                            // offline, because the online send below overwrites returnCode.
                            if (cmdIndex < 0)
                                returnCode = 15;
                            else
                                returnCode = 0;
                        }
                        #endregion

                        // Offline, nothing is sent, and rec holds whatever SetCmd returned through
                        // its ref parameter, so the '!' check below runs on that text.
                        if (!io.isOffline)
                        {// Real device on line

                            returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = rec;

                            // A reply is accepted only when its first character is '!'. Any other
                            // first character gives ERR_RECSTR_ERR, while p.rec still holds the
                            // reply for display.
                            if (rec[0] != '!')
                            {
                                returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                            }
                        }
                    }
                    break;

                // The Modbus path sends four requests in order: alarm enable coil, alarm mode
                // coil, limit register, DO-channel register. Each step first asks
                // ModbusTool.GetModbusCmd for the address in frame_id. If that fails, it logs "not
                // supported" and sends a hand-built hex frame through doModbusCmd instead.
                case 1:
                case 2:
                case 3:
                    //ModbusTCP
                    ushort offset;
                    ushort frame_id;
                    // firstErr keeps the first non-zero code from the four steps, so a failing
                    // early step is not hidden by later successes.
                    short firstErr = 0;

                    // offset starts as 0x05, the Modbus write-single-coil function code, and is
                    // placed in the function byte of each fallback frame.
                    offset = 0x05;
                    frame_id = 0;
                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_ENABLE_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM";
                    string tmpStr = string.Empty;

                    // With a looked-up address, the enable coil is always written ON (true).
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Fallback frames use function 05 with FF 00 meaning ON. For this module
                        // ID with address 1 and channel 2, the low-alarm frame is 01 05 01 4A FF
                        // 00 (0x48 + 2). The high alarm uses base 0x40 instead, giving 01 05 01 42
                        // FF 00.
                        if (io.module.ID == "7005")
                        {
                            if (HiLo == 0)//Low Limit
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00",
                                                    io.netAddress, offset, 0x48 + (byte)AIChIndex);
                            }
                            else//High Limit
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00",
                                                    io.netAddress, offset, 0x40 + (byte)AIChIndex);
                            }
                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == 0)//Low Limit
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",
                                                    io.netAddress, offset, 0x60 + (byte)AIChIndex);
                            }
                            else//High Limit
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",
                                                    io.netAddress, offset, 0x40 + (byte)AIChIndex);
                            }
                        }
                        else
                        {
                            // Any other module writes the fixed coil 0x0105, whatever the channel
                            // or HiLo.
                            p.cmd = string.Format("{0:X2} {1:X2} 01 05 FF 00",
                                                 io.netAddress, offset);
                        }

                        // The spaced hex text is converted to bytes for sending. The reply is
                        // stored in p.rec on failure as well as success, so the debug view shows
                        // what came back.
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] cmdAns = new byte[1024];

                        returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                     ref TimeOut_ms, cmdAns, ref responseTime_ms);

                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);

                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        byte[] cmdAns = new byte[1];

                        returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);

                        if (returnCode == 0)
                        {
                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                    }
                    // firstErr is still 0 at this point, so it takes the enable step's code as it
                    // is.
                    if (firstErr == 0) firstErr = returnCode;

                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_MODE";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // In the mode-coil fallback the coil address is frame_id's high byte, then
                        // its low byte plus the channel. ModeStr "M" writes 00 00 (OFF) and any
                        // other string writes FF 00 (ON). For channel 3 with base 0x02A0 the
                        // address bytes are 02 A3.
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            // For these two IDs offset is set back to 05, write single coil,
                            // before the frame is built.
                            offset = 0x05;
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x02A0;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                            }
                            else
                            {
                                frame_id = 0x0280;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                            }
                        }
                        else
                        {
                            // Other modules use base 0x0158 for the low alarm and 0x0150 for the
                            // high alarm; channel 5 low gives address bytes 01 5D.
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x0158;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                            }
                            else
                            {
                                frame_id = 0x0150;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset,
                                                                                            frame_id / 0x100,
                                                                                            (frame_id % 0x100) + (byte)AIChIndex);
                            }
                        }

                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] cmdAns = new byte[1024];

                        returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                     ref TimeOut_ms, cmdAns, ref responseTime_ms);

                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);

                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        // With a looked-up address the coil value follows the same rule: "M"
                        // writes false, any other string true.
                        byte[] cmdAns = new byte[1];
                        if (ModeStr == "M")
                        {
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, false);
                        }
                        else
                        {
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);
                        }

                        if (returnCode == 0)
                        {
                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                    }
                    // Keeps the mode step's code only if the enable step succeeded.
                    if (firstErr == 0) firstErr = returnCode;

                    #region Low Limit / High Limit
                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The limit fallback uses function 06, write single register. The float
                        // limit is cast to ushort first, which drops the fraction, then split into
                        // high and low bytes: a limit of 300.7 becomes 300 and is sent as 01 2C.
                        offset = 0x06;

                        // For these two IDs the register bases are 0x260 (low) and 0x240 (high),
                        // with the channel added to the low byte.
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x260;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)limit / 0x100, (ushort)limit % 0x100);
                            }
                            else
                            {
                                frame_id = 0x240;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)limit / 0x100, (ushort)limit % 0x100);
                            }
                        }
                        else
                        {
                            // Other modules use 0x0E8 for the low alarm and 0x0E0 for the high;
                            // channel 2 low gives address bytes 00 EA.
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x0E8;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)limit / 0x100, (ushort)limit % 0x100);
                            }
                            else
                            {
                                frame_id = 0x00E0;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)limit / 0x100, (ushort)limit % 0x100);
                            }
                        }

                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] cmdAns = new byte[1024];

                        returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                     ref TimeOut_ms, cmdAns, ref responseTime_ms);

                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);

                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        // The looked-up path writes the limit cast to short, so the fraction is
                        // dropped here too.
                        returnCode = ModFun.modWriteInt(io, ref p, frame_id, (short)limit);

                        if (returnCode == 0)
                        {
                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                    }
                    if (firstErr == 0) firstErr = returnCode;
                    #endregion

                    #region Low Limit / High Limit Alarm DO Channel

                    // The DO-channel register is written with function 06. The value is 00
                    // followed by the DO channel byte, and the address is 0x0148 + channel for the
                    // low alarm or 0x0140 + channel for the high. These bases are the same for
                    // every module ID.
                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_DOCH";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 0x06;
                        if (HiLo == 0)//Low Limit
                        {
                            frame_id = 0x0148;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, offset,
                                                                                         frame_id / 0x100,
                                                                                         (frame_id % 0x100) + (byte)AIChIndex,
                                                                                         (byte)DOChIndex);
                        }
                        else
                        {
                            frame_id = 0x0140;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, offset,
                                                                                         frame_id / 0x100,
                                                                                         (frame_id % 0x100) + (byte)AIChIndex,
                                                                                         (byte)DOChIndex);
                        }

                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] cmdAns = new byte[1024];

                        returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                     ref TimeOut_ms, cmdAns, ref responseTime_ms);

                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);

                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        // The looked-up path writes DOChIndex unchanged as the register value.
                        returnCode = ModFun.modWriteInt(io, ref p, frame_id, DOChIndex);

                        if (returnCode == 0)
                        {
                            returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                        }
                    }
                    // The first non-zero code from the earlier steps wins; if those all succeeded,
                    // this last step's own code is returned. Step codes 0, 7, 0, 0 return 7, and
                    // 0, 0, 0, 9 return 9.
                    if (firstErr != 0) returnCode = firstErr;
                    #endregion
                    break;

                default:
                    returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_CMD_NOT_EXISTS;
                    break;
            }

            #endregion
            return returnCode;
        }

        #endregion

        #region  Set NET-AIO50 DisplayFormat
        /// <summary>
        /// Sets the temperature display unit from CF. The Modbus path only compares CF with "F", so
        /// any other string counts as the non-F case; the ASCII path places CF into the command
        /// exactly as given.
        /// </summary>
        public static short SetDisplayFormat(CIO io, ref CmdDebug p, string CF)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;
            string cmd, rec;
            short Protocol;

            returnCode = 0;
            p.cmdType = 11;
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";

            Protocol = io.useProtocol;
            switch (Protocol)
            {
                case -1:
                case 0:
                    #region DCON
                    if (io.module.moduleType == -1)
                    {
                        cmd = string.Empty;
                        rec = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // The unit text is appended directly, so address 1 with CF "C" gives
                            // ~01DC.
                            cmd = string.Format("~{0:X2}D{1}", io.netAddress, CF);
                        }
                        else
                        { }

                        p.cmd = cmd;

                        #region Log offline command
                        // The body is stored as TEMPERATURE_FORMAT with '~' recorded as 7E. This
                        // is the entry GetDisplayFormat reads back when offline.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;
                            string tmpCmd = cmd.Substring(3);
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "TEMPERATURE_FORMAT", tmpCmd, ref rec);

                            if (cmdIndex < 0)
                                returnCode = 15;
                            else
                                returnCode = 0;
                        }
                        #endregion

                        // Offline, rec holds what SetCmd returned, and the '!' check below applies
                        // to it.
                        if (!io.isOffline)
                        {// Real device on line

                            returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = rec;

                            if (rec[0] != '!')
                            {
                                returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                            }
                        }
                    }
                    #endregion
                    break;

                case 1:
                case 2:
                case 3:
                    #region ModbusTCP
                    // Coil 266 (0x010A) and function 05 are the starting values. The write is sent
                    // whether or not GetModbusCmd succeeds; a failed lookup is only logged, and
                    // frame_id is used as it stands afterwards.
                    ushort frame_id = 266;
                    byte[] cmdAns = new byte[1];
                    ushort offset;
                    string tmpStr = string.Empty;

                    offset = 0x05;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // The coil sense is inverted for modules whose moduleDLL contains
                    // "UI_Thermistor": there "F" writes false and anything else true. For every
                    // other module "F" writes true.
                    if (io.module.moduleDLL.IndexOf("UI_Thermistor") >= 0)
                    {
                        if (CF == "F")
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, false);
                        else
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);
                    }
                    else
                    {
                        if (CF == "F")
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);
                        else
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, false);
                    }
                    
                    if (returnCode == 0)
                    {
                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    #endregion
                    break;

                default:
                    returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_CMD_NOT_EXISTS;
                    break;
            }
            return returnCode;
        }
        #endregion
        #region  Get NET-AIO50 DisplayFormat
        /// <summary>
        /// Reads the display unit into CF. Protocol values below 1 take the ASCII path and every
        /// other value goes to Modbus, so no unsupported-protocol code is returned here.
        /// </summary>
        public static short GetDisplayFormat(CIO io, ref CmdDebug p, ref short CF)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;
            string cmd, rec;
            short protocolType;

            int cmdIndex = -1;
            string originalCmd = string.Empty;
            string updatedCmd = string.Empty;

            returnCode = 0;
            p.cmdType = 10;
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";

            protocolType = io.useProtocol;
            if (protocolType < 1)
            {
                #region DCON
                cmd = string.Empty;
                rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // The query is ~<address>D; other module types leave it empty.
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                else
                { }

                //存入OP Box的Command
                p.cmd = cmd;

                #region Log offline command
                // The offline lookup rebuilds a reply from the stored command. For "7EDC21F", the
                // two characters before the last ("21") parse as hex 0x21, giving '!'. The
                // character at index 3 is "C", so the suffix is 0. With address 1 the rebuilt
                // reply is !010.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    originalCmd = io.GetCmd("TEMPERATURE_FORMAT", ref cmdIndex);
                    if (originalCmd == string.Empty || cmdIndex < 0)
                        returnCode = 15;
                    else
                    {//轉Hex碼
                        string preStr = Convert.ToChar(Convert.ToByte(originalCmd.Substring(originalCmd.Length - 3, 2), 16)).ToString();
                        string suffix = string.Empty;

                        if (originalCmd.Substring(3, 1) == "C")
                            suffix = "0";
                        else
                            suffix = "1";

                        rec = string.Format("{0}{1:X2}{2}", preStr, io.netAddress, suffix);
                        returnCode = 0;
                    }
                }
                #endregion                                
                // Online, the device reply replaces the rebuilt one, and the send's code replaces
                // any code 15 from the lookup.
                if (!io.isOffline)//Connect to real device
                {
                    returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                }

                if (returnCode == 0)
                {
                    p.responseTime = responseTime_ms;
                    p.rec = rec;

                    // The digit after '!' and the two address characters is parsed as hex into CF,
                    // so reply !011 gives 1.
                    if (rec[0] == '!')
                    {
                        CF = (short)Convert.ToInt16(rec.Substring(3, 1), 16);

                        #region Update command descript for CH0~CH1
                        // After a successful read, the stored entry is rewritten to a fixed form:
                        // "7EDC21F" when the reply body is exactly "0", otherwise "7EDF21F". Its
                        // description becomes Celsius or Fahrenheit. These are the forms the
                        // offline lookup above decodes.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIndex = -1;
                            originalCmd = io.GetCmd("TEMPERATURE_FORMAT", ref cmdIndex);

                            string tmpStr = rec.Substring(3);
                            if (tmpStr == "0")
                            {
                                originalCmd = "7EDC21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Celsius");
                            }
                            else
                            {
                                originalCmd = "7EDF21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Fahrenheit");
                            }
                            updatedCmd = io.UpdateCmd(ref cmdIndex, "TEMPERATURE_FORMAT", originalCmd);
                        }
                        #endregion

                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    else
                        returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                }

                #endregion
            }
            else
            {
                #region ModbusTCP
                // Reads one coil at 266 (0x010A). tmpFrame_id starts at 1 and sits where the write
                // methods pass offset. The fallback frame uses it as the function byte, so for
                // address 1 an unchanged value gives 01 01 01 0A 00 01.
                byte[] cmdAns = new byte[1];
                ushort frame_id = 266;
                ushort tmpFrame_id = 1;
                string tmpStr = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref tmpFrame_id, ref frame_id))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = string.Format("{0:X2} {1:X2} 01 0A 00 01", io.netAddress, tmpFrame_id);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] cmdAns1 = new byte[1024];
                    returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                 ref TimeOut_ms, cmdAns1, ref responseTime_ms);
                    if (returnCode == 0)
                    {
                        // CF is read from index 3 of the reply buffer. In a read-coils reply
                        // framed as address, function, byte count, data, that is the first data
                        // byte.
                        CF = cmdAns1[3];
                        p.responseTime = responseTime_ms;
                        p.rec = Protocol.ModbusByteToStr(cmdAns1, TimeOut_ms);
                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    else
                    {
                        p.responseTime = responseTime_ms;
                        p.rec = Protocol.ModbusByteToStr(cmdAns1, TimeOut_ms);
                    }

                }
                else
                {
                    // The looked-up path reads one coil into cmdAns[0]; CF is left unchanged if
                    // the read fails.
                    returnCode = ModFun.modReadCoils(io, ref p, tmpFrame_id, frame_id, 1, 1, cmdAns);
                    if (returnCode == 0)
                        CF = cmdAns[0];
                }
                // This module ID uses the opposite coil sense: for it 0 means Fahrenheit. For all
                // other modules 1 means Fahrenheit and any other value Celsius. The description is
                // updated whatever returnCode is.
                if (io.module.ID == "tTH8")
                {//20160905時控送進來的格式不用Reverse
                    if (CF == 0)
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    else
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
                else
                {
                    if (CF == 1)
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    else
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
                #endregion
            }
            return returnCode;
        }
        #endregion

        #region  Get NET-AIO50 Sample Rate Setting
        /// <summary>
        /// Reads the sample-rate setting into hz: 1 when the two hex digits after '!' and the
        /// address equal 0x10, and 0 for any other value. Unlike the display-format methods, it
        /// always sends the ASCII query ~&lt;address&gt;D and checks neither protocol nor module
        /// type.
        /// </summary>
        public static short GetSampleConfig_AI(CIO io, ref CmdDebug p, ref byte hz)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;

            int cmdIndex = -1;
            string originalCmd = string.Empty;
            string updatedCmd = string.Empty;
            string cmd, rec;

            returnCode = 0;
            p.cmdType = 10;
            p.cmdName = "AI_SAMPLE_RATE";

            cmd = string.Empty;
            rec = string.Empty;
            cmd = string.Format("~{0:X2}D", io.netAddress);
            p.cmd = cmd;

            #region Log offline command
            // The offline rebuild takes '!' from the two characters before the last of the stored
            // command and copies the two characters from index 3 as the value. Stored "7ED1021F"
            // yields "10", giving !0110 for address 1 and hz 1.
            if (io.hasOfflineCmdList && !io.module.remote8K)
            {
                cmdIndex = -1;
                originalCmd = io.GetCmd("MODULE_SAMPLERATE", ref cmdIndex);
                if (originalCmd == string.Empty || cmdIndex < 0)
                    returnCode = 15;
                else
                {//轉Hex碼
                    string preStr = Convert.ToChar(Convert.ToByte(originalCmd.Substring(originalCmd.Length - 3, 2), 16)).ToString();
                    string suffix = originalCmd.Substring(3, 2);
                    rec = string.Format("{0}{1:X2}{2}", preStr, io.netAddress, suffix);
                    returnCode = 0;
                }
            }
            #endregion
            // As in the other getters, when the device is on line the live reply and its code
            // replace the offline ones.
            if (!io.isOffline)//Connect to real device
            {
                returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
            }

            if (returnCode == 0)
            {
                p.responseTime = responseTime_ms;
                p.rec = rec;

                if (rec.Substring(0, 1) == "!")
                {
                    // rec.Substring(3, 2) must be two hex digits. Reply !0110 gives 0x10 and hz 1;
                    // !0100 gives hz 0.
                    if (Convert.ToByte(rec.Substring(3, 2), 16) == 0x10)//60Hz
                        hz = 1;
                    else
                        hz = 0;
                    #region Update command descript for 11
                    // The stored entry becomes "7ED" plus everything after the address plus "21F",
                    // so reply !0110 stores 7ED1021F, the form the offline rebuild above reads.
                    // The description becomes "<hz>Hz", for example "1Hz".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIndex = -1;
                        originalCmd = io.GetCmd("MODULE_SAMPLERATE", ref cmdIndex);
                        string tmpStr = rec.Substring(3);
                        originalCmd = string.Format("7ED{0}21F", tmpStr);
                        updatedCmd = io.UpdateCmd(ref cmdIndex, "MODULE_SAMPLERATE", originalCmd);
                        tmpStr = string.Format("{0}Hz", hz);
                        io.UpdateDescr(ref io, "MODULE_SAMPLERATE", tmpStr);
                    }
                    #endregion
                    // Valid and malformed replies both return inside this block; only a failed
                    // send or a failed offline lookup reaches the final else with its own code.
                    return (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                }
                else
                {
                    return (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                }
            }
            else
                return returnCode;
        }

        #endregion

        #region  Set NET-AIO50 Sample Rate Setting
        /// <summary>
        /// Writes the sample-rate setting. hz 1 sends value 0x10 and any other hz sends 0x00, so
        /// address 1 gives ~01D10 or ~01D00. The reply must start with '!'.
        /// </summary>
        public static short SetSampleConfig_AI(CIO io, ref CmdDebug p, byte hz)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;

            string cmd = string.Empty, rec = string.Empty;

            returnCode = 0;
            p.cmdType = 11;
            p.cmdName = "AI_SAMPLE_RATE";

            // On modules whose moduleType is not -1, cmd stays empty; it is not logged, yet it is
            // still sent below.
            if (io.module.moduleType == -1)
            {
                if (hz == 1)
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x10);//轉成Hex碼
                else
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x00);
            }
            p.cmd = cmd;

            #region Log offline command
            // The Length > 3 test keeps Substring(3) from running on the empty command. For hz 1
            // and address 1, the body stored under MODULE_SAMPLERATE is D10, with '~' recorded as
            // 7E.
            if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
            {
                int cmdIndex = -1;
                string tmpCmd = cmd.Substring(3);
                io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "MODULE_SAMPLERATE", tmpCmd, ref rec);

                if (cmdIndex < 0)
                    returnCode = 15;
                else
                    returnCode = 0;
            }
            #endregion
            
            if (!io.isOffline)
            {// Real device on line
                returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
            }            
            if (returnCode == 0)
            {
                p.responseTime = responseTime_ms;
                p.rec = rec;

                // The length test comes first, so an empty reply gives ERR_RECSTR_ERR rather than
                // reaching Substring.
                if (rec.Length == 0 || rec.Substring(0, 1) != "!")
                {
                    returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                }
            }
            return returnCode;
        }
        #endregion
    }
}
