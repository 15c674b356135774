// AIProtocol: the multi-channel AI alarm members (alarm limit/mode/DO channel per channel, the
// DO channels and DO-on masks that the AI alarms drive, the alarm DO status, disabling an alarm)
// that MultiAIAlarmCtrl, MultiDOAlarmCtrl and DOAlarmCtrl use. Built from their copies in
// AIProtocol.8.cs and AIProtocol.6.cs (070), AIProtocol.9.cs and AIProtocol.7.2.cs (left out of
// the build).
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Configures one AI channel's high or low alarm: the limit, the mode letter ModeStr ("M",
        /// "L", or "D" to disable) and the DO channel the alarm drives. The text path (XN modules)
        /// sends one command holding all three. The Modbus path runs four writes in a fixed order:
        /// enable coil, mode coil, limit register and DO-channel register. It returns 0, 12, 15 or
        /// Var.ErrorCode.NotSupport; on the Modbus path it returns the first failing step's code.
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
            p.cmdType = CmdDebug.CT_SET;
            // HiLo indexes Var.HiLoStr here and again in each Modbus step's name, so it must be a
            // valid index of that array.
            p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";

            #region Check Limit
            // Only one side is clamped. A low limit below Var.gTypeMin[typeCode] is raised to it,
            // and a high limit above Var.gTypeMax[typeCode] is lowered to it. If that maximum were
            // 10, a high limit of 12 would be sent as 10. typeCode must be a valid index of both
            // tables.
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
            protocolType = io.useProtocol;
            switch (protocolType)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string strLimit = string.Empty;
                        cmd = string.Empty;
                        rec = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // For these three IDs the limit format follows typeCode. 7, 8, 13 and
                            // 26 pass (2, 3) to Float2Str, 9 and 10 pass (1, 4), and 11 and 12
                            // pass (3, 2). Any other typeCode leaves cmd empty, and the method
                            // returns NotSupport unless ModeStr is "D". Other XN modules always
                            // use (3, 2).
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
                                            if (limit >= 0)
                                                strLimit = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                            else
                                                strLimit = string.Format("{0}", Utility.Float2Str(limit, 2, 3));

                                            // Command layout: '@', the address as two hex digits,
                                            // LO or HI, the signed limit text, 'C', the AI channel
                                            // as one hex digit, the mode letter, 'O' and the DO
                                            // channel as one hex digit. With address 1, channel 2
                                            // low, mode M and DO 1 this reads "@01LO<limit>C2MO1".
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

                                // All other XN modules share one limit format for both sides; only
                                // the LO or HI keyword differs between the two commands.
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
                        // Mode "D" sends the channel's disable command, as DisableAI_Alarm does.
                        if (ModeStr == "D")
                        {
                            // The disable command replaces anything built above and carries only
                            // the channel, for example "@01DLC2"; the limit and DO channel are not
                            // sent. It is built even when the typeCode matched no format.
                            if (HiLo == 0)
                                cmd = string.Format("@{0:X2}DLC{1:X1}", io.netAddress, AIChIndex);
                            else
                                cmd = string.Format("@{0:X2}DHC{1:X1}", io.netAddress, AIChIndex);
                        }

                        p.cmd = cmd;
                        // cmd is empty only for the three IDs above with an unlisted typeCode and
                        // a mode other than "D". In that case nothing is stored or sent, though
                        // p.cmd has already been set.
                        if (cmd == string.Empty) return (short)Var.ErrorCode.NotSupport;

                        #region Log offline command
                        // The entry is stored under CH<n>_LOW_ALARM or CH<n>_HIGH_ALARM, with n
                        // written in decimal. GetMultiAI_ChAlarmSetting_HiLo and DisableAI_Alarm
                        // read and write these same names, and p.cmdName switches to that name.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;
                            string offlineCmdName = string.Empty;

                            // Substring(3) removes '@' and the two address digits. The first
                            // character's code goes in separately as two hex digits, "40" for '@'.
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

                            if (cmdIndex < 0)
                                returnCode = 15;
                            else
                                returnCode = 0;
                        }
                        #endregion

                        if (!io.isOffline)
                        {// Real device on line

                            // Online, the exchange result replaces the offline store's code, so a
                            // failed store still lets the device be configured.
                            returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = rec;

                            // The reply must begin with '!' or the result is 12. Offline, rec is
                            // the text SetCmd returned through its ref parameter.
                            if (rec[0] != '!')
                            {
                                returnCode = 12;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    //ModbusTCP
                    ushort offset;
                    ushort frame_id;
                    short firstErr = 0;

                    // Throughout the Modbus branch, offset travels in the function-code position
                    // of GetModbus and of each frame (5 writes a coil, 6 writes a register), and
                    // frame_id is the address. GetModbus may replace both.
                    offset = 0x05;
                    frame_id = 0;
                    // p is replaced with a new CmdDebug before each of the four steps. Because p
                    // is passed by ref, the caller ends up with the record of the last step
                    // (ALARM_DOCH), not the object it passed in.
                    p = new CmdDebug("");
                    p.cmdType = CmdDebug.CT_SET;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_ENABLE_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM";
                    string tmpStr = string.Empty;

                    // When GetModbus finds the command, it fills in offset and frame_id and the
                    // ModFun helpers are used. Otherwise a raw frame is built from the
                    // module-specific defaults below. Both values are passed by ref and carry over
                    // into later steps unless they are reassigned.
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Default enable coils: module "7005" uses 0x0148 + channel for low and
                        // 0x0140 + channel for high. Z2026 and ZT-2026 use 0x0260 and 0x0240 +
                        // channel. Any other module uses coil 0x0105 whatever the channel or side.
                        // For address 1, module 7005, low side, channel 2, the frame is "01 05 01
                        // 4A FF 00", and for mode "D" it is "01 05 01 4A 00 00".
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
                            p.cmd = string.Format("{0:X2} {1:X2} 01 05 FF 00",
                                                 io.netAddress, offset);
                        }
                        // Mode "D" writes the enable coil off (00 00).
                        if (ModeStr == "D")
                            p.cmd = p.cmd.Substring(0, p.cmd.Length - 5) + "00 00";

                        // The frame text is converted to bytes, and the answer buffer holds up to
                        // 1024 bytes. TimeOut_ms sits where other calls pass the count of bytes
                        // read, and that count sets how much of cmdAns goes into p.rec, whether or
                        // not the exchange succeeded.
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] cmdAns = new byte[1024];

                        returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                     ref TimeOut_ms, cmdAns, ref responseTime_ms);

                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);

                            returnCode = 0;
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

                        // With a table entry, the enable coil is written on for any mode except
                        // "D", which writes it off.
                        returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, ModeStr != "D");

                        if (returnCode == 0)
                        {
                            returnCode = 0;
                        }
                    }
                    // firstErr keeps the first nonzero code. The later steps still run after a
                    // failure, so the device may end up partly configured.
                    if (firstErr == 0) firstErr = returnCode;

                    // Step two sets the mode coil. Z2026 and ZT-2026 reset the function byte to 5
                    // and use 0x02A0 (low) or 0x0280 (high) plus the channel. Other modules use
                    // 0x0158 or 0x0150 plus the channel and keep the function byte left from step
                    // one. The coil is written off for "M" and on for any other letter; the getter
                    // reads off as mode 1 and on as mode 2.
                    p = new CmdDebug("");
                    p.cmdType = CmdDebug.CT_SET;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_MODE";

                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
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
                            if (HiLo == 0)//Low Limit
                            {
                                // The channel is added to the low address byte only, so 0x0158
                                // with channel 3 gives the address bytes 01 5B.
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

                            returnCode = 0;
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
                        // With a table entry, the same rule holds: "M" writes the mode coil off
                        // and every other letter writes it on.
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
                            returnCode = 0;
                        }
                    }
                    if (firstErr == 0) firstErr = returnCode;

                    #region Low Limit / High Limit
                    // Step three writes the limit register with function 6. Z2026 and ZT-2026 use
                    // 0x260 (low) or 0x240 (high) plus the channel, and other modules use 0xE8 or
                    // 0xE0 plus the channel. The value is the limit already clamped at the top of
                    // the method.
                    p = new CmdDebug("");
                    p.cmdType = CmdDebug.CT_SET;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 0x06;

                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x260;
                                // The limit is truncated to a 16-bit integer (two's complement when
                                // negative) and split into high and low bytes. For example, 1000.7
                                // becomes 1000, sent as "03 E8". Any fractional part is lost.
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)(short)limit / 0x100, (ushort)(short)limit % 0x100);
                            }
                            else
                            {
                                frame_id = 0x240;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)(short)limit / 0x100, (ushort)(short)limit % 0x100);
                            }
                        }
                        else
                        {
                            if (HiLo == 0)//Low Limit
                            {
                                frame_id = 0x0E8;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)(short)limit / 0x100, (ushort)(short)limit % 0x100);
                            }
                            else
                            {
                                frame_id = 0x00E0;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset,
                                                                                             frame_id / 0x100,
                                                                                             (frame_id % 0x100) + (byte)AIChIndex,
                                                                                             (ushort)(short)limit / 0x100, (ushort)(short)limit % 0x100);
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

                            returnCode = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        // The ModFun path writes the limit as a truncated short, as the raw
                        // frame path above does.
                        returnCode = ModFun.modWriteInt(io, ref p, frame_id, (short)limit);

                        if (returnCode == 0)
                        {
                            returnCode = 0;
                        }
                    }
                    if (firstErr == 0) firstErr = returnCode;
                    #endregion

                    #region Low Limit / High Limit Alarm DO Channel

                    // Step four writes the DO channel with function 6 as a register whose high
                    // byte is 0. The address is 0x0148 (low) or 0x0140 (high) plus the AI channel,
                    // for every module. For address 1, low side, channel 2 and DO 1, the frame is
                    // "01 06 01 4A 00 01".
                    p = new CmdDebug("");
                    p.cmdType = CmdDebug.CT_SET;
                    p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_DOCH";

                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref frame_id))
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

                            returnCode = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = Protocol.ModbusByteToStr(cmdAns, TimeOut_ms);
                        }
                    }
                    else
                    {
                        // DOChIndex is written as the whole 16-bit register; the raw frame above
                        // keeps only its low byte.
                        returnCode = ModFun.modWriteInt(io, ref p, frame_id, DOChIndex);

                        if (returnCode == 0)
                        {
                            returnCode = 0;
                        }
                    }
                    // The result is step four's code unless an earlier step failed, in which case
                    // the first failure is returned.
                    if (firstErr != 0) returnCode = firstErr;
                    #endregion
                    break;

                default:
                    returnCode = (short)Var.ErrorCode.NotSupport;
                    break;
            }

            #endregion
            return returnCode;
        }

    
        /// <summary>
        /// Reads one channel's high or low alarm settings into limit, alarmMode and alarmDOCh. The
        /// text path sends an RLC or RHC command, or when offline rebuilds a reply from the offline
        /// command list, then rewrites that list entry from the reply. The Modbus path reads enable
        /// status, mode, limit and DO channel one after another. Before the first update finishes,
        /// it feeds the values through SetMultiAI_ChAlarmSetting_HiLo. An io.useProtocol outside -1
        /// to 3 returns 0 with the outputs unchanged.
        /// </summary>
        public static short GetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, short HiLo, short chIndex, ref float limit, ref short alarmMode, ref short alarmDOCh) {
            short err = 0;
            short resLen = 0;
            short rtn = 0;
            int cmdIndex = -1;
            string descr = "";
            string str1 = "", reply = "", bckCmd = "";
            // alarmMode indexes this array for descriptions: 0 is Disable, 1 is Momentary, 2 is
            // Latch. Any other mode value would be out of range wherever it is used as an index.
            string[] modeStr = { "Disable", "Momentary", "Latch" };

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "CH" + chIndex.ToString() + "_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";
            switch (io.useProtocol) {
                case -1:
                case 0:
                    str1 = reply = "";
                    if (io.module.moduleType == (short)Var.ModuleType.XN) {
                        // The command is '@', the address as two hex digits, RLC or RHC, and the
                        // channel as one hex digit, for example "@01RLC2".
                        if (HiLo == 0)
                            str1 = string.Format("@{0:X2}RLC{1:X1}", io.netAddress, chIndex);
                        else
                            str1 = string.Format("@{0:X2}RHC{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = str1;
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        cmdIndex = -1;
                        descr = "";
                        if (HiLo == 0)
                            descr = string.Format("CH{0}_LOW_ALARM", chIndex);
                        else
                            descr = string.Format("CH{0}_HIGH_ALARM", chIndex);

                        // The lookup uses the same CH<n>_LOW_ALARM or CH<n>_HIGH_ALARM names the
                        // setter and DisableAI_Alarm store under. An empty result or a negative
                        // index gives 15.
                        bckCmd = io.GetCmd(descr, ref cmdIndex);
                        if (bckCmd == "" || cmdIndex < 0)
                            err = 15; //CmdNotSupport
                        else {
                            // The reply's first character comes from the two hex digits just
                            // before the entry's last character, and the address from
                            // io.netAddress. The remainder is rebuilt so that the parse below
                            // finds the limit at positions 3 to 9, the mode digit at 10 and the DO
                            // channel at 12.
                            string str = System.Convert.ToChar(System.Convert.ToByte(bckCmd.Substring(bckCmd.Length - 3, 2), 16)).ToString();
                            string cmd = "";
                            // A stored disable entry (DL or DH) yields a fixed text with mode 0
                            // and DO channel 0. For DL, "-010.000O0" parses as limit -10, mode 0
                            // and DO channel 0.
                            if (bckCmd.Substring(2, 2) == "DL" || bckCmd.Substring(2, 2) == "DH") {
                                if (bckCmd.Substring(2, 2) == "DL")
                                    cmd = "-010.000O0";
                                else
                                    cmd = "+010.000O0";
                            }
                            else if (bckCmd.Substring(2, 2) == "LO" || bckCmd.Substring(2, 2) == "HI") {
                                // Stored LO/HI entries follow the layout written by the setter
                                // after its prefix: "LO"/"HI" at 2, a 7-character limit at 4..10,
                                // 'C' at 11, a one-character channel at 12, the mode letter at 13,
                                // 'O' at 14 and the DO channel at 15. M becomes mode 1 and L
                                // becomes mode 2. Any other letter becomes mode 0.
                                if (bckCmd.Substring(13, 1) == "M")
                                    cmd = bckCmd.Substring(4, 7) + "1O" + bckCmd.Substring(15, 1);
                                else if (bckCmd.Substring(13, 1) == "L")
                                    cmd = bckCmd.Substring(4, 7) + "2O" + bckCmd.Substring(15, 1);
                                else
                                    cmd = bckCmd.Substring(4, 7) + "0O" + bckCmd.Substring(15, 1);
                            }
                            reply = string.Format("{0}{1:X2}{2}", str, io.netAddress, cmd);
                            err = 0;
                        }
                    }
                    // Online, the device reply and the exchange result replace the offline values.
                    // Offline with no list entry, err stays 15. Offline without an offline list,
                    // reply stays empty, and the check below turns that into 12.
                    if (!io.isOffline)
                        err = io.doDCONCmd(p, ref resLen, p.cmd, ref reply, ref rtn);
                    if (err == 0) {
                        p.responseTime = rtn;
                        p.rec = reply;
                        if (reply.Length > 0 && reply[0] == '!') {
                            // The parse uses fixed widths. For "!01+012.501O2", positions 3 to 9
                            // give limit 12.5 through Var.provider, position 10 gives mode 1 and
                            // position 12 gives DO channel 2.
                            limit = System.Convert.ToSingle(reply.Substring(3, 7), Var.provider);
                            alarmMode = System.Convert.ToInt16(reply.Substring(10, 1));
                            alarmDOCh = System.Convert.ToInt16(reply.Substring(12, 1));

                            // The list entry is rewritten from the reply so later offline reads
                            // return what the device reported. Mode 0 becomes a "40DLC" or "40DHC"
                            // disable entry, mode 1 an LO or HI entry with letter M, and any other
                            // mode one with letter L, all ending "21F". The channel is written in
                            // decimal here.
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                cmdIndex = -1;
                                descr = "";
                                bckCmd = "";
                                string strCmd = "";
                                if (HiLo == 0) {
                                    descr = string.Format("CH{0}_LOW_ALARM", chIndex);
                                    if (alarmMode == 0) {
                                        bckCmd = "40DLC" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == 1) {
                                        bckCmd = "40LO" + reply.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + reply.Substring(12, 1) + "21F";
                                    }
                                    else {
                                        bckCmd = "40LO" + reply.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + reply.Substring(12, 1) + "21F";
                                    }
                                    io.UpdateCmd(ref cmdIndex, descr, bckCmd);
                                }
                                else {
                                    descr = string.Format("CH{0}_HIGH_ALARM", chIndex);
                                    if (alarmMode == 0) {
                                        bckCmd = "40DHC" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == 1) {
                                        bckCmd = "40HI" + reply.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + reply.Substring(12, 1) + "21F";
                                    }
                                    else {
                                        bckCmd = "40HI" + reply.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + reply.Substring(12, 1) + "21F";
                                    }
                                    io.UpdateCmd(ref cmdIndex, descr, bckCmd);
                                }

                                // The description reads, for example, "Alarm limit 12.5, Alarm
                                // Mode Momentary, DO Ch 2", stored under the same CH<n>_..._ALARM
                                // name.
                                strCmd = string.Format("Alarm limit {0}, Alarm Mode {1}, DO Ch {2}", limit, modeStr[alarmMode], alarmDOCh);
                                io.UpdateDescr(ref io, descr, strCmd);
                            }
                            err = 0;
                        }
                        else
                            err = 12;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // offset travels in the function-code position (1 reads coils, 3 reads holding
                    // registers) and startAddr is the address. Each GetModbus call may fill both
                    // from the table, otherwise the fixed defaults below apply. firstErr records
                    // the first failing read.
                    short enableStatus = 0;
                    UInt16 startAddr = 0;
                    UInt16 offset = 1;
                    UInt16 reg = 0;
                    short firstErr = 0;

                    p.cmdType = CmdDebug.CT_GET;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_ENABLE_STATUS";
                    str1 = "";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 1;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == 0) { startAddr = 0x260; }
                            else { startAddr = 0x240; }
                        }
                        else {
                            if (HiLo == 0) { startAddr = 0x148; }
                            else { startAddr = 0x140; }
                        }
                        // The default enable-status read takes one coil with function 1 at 0x260
                        // or 0x240 + channel on Z2026 and ZT-2026, and 0x148 or 0x140 + channel
                        // elsewhere. Byte 3 of the answer, the first data byte after address,
                        // function and byte count, is taken as the status.
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)chIndex);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            enableStatus = inputRegA[3];
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        byte[] value = new byte[1];
                        err = ModFun.modReadCoils(io, ref p, offset, startAddr, 1, 1, value);
                        if (err == 0) {
                            enableStatus = (short)(value[0]);
                            err = 0;
                        }
                    }
                    if (firstErr == 0) firstErr = err;
                    // The enable status indexes Var.checksumStr directly to pick the description
                    // text.
                    str1 = string.Format("{0}", Var.checksumStr[enableStatus]);
                    io.UpdateDescr(ref io, p.cmdName, str1);

                    p.cmdType = CmdDebug.CT_GET;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 1;
                        // A disabled alarm skips the mode read and reports mode 0. Otherwise the
                        // mode coil is read at 0x2A0 or 0x280 + channel on Z2026 and ZT-2026, and
                        // 0x158 or 0x150 + channel elsewhere. The mode is the coil value + 1, so
                        // off gives 1 (M) and on gives 2 (L), matching what the setter writes.
                        if (enableStatus == 0) { alarmMode = 0; }
                        else {
                            if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                                if (HiLo == 0) { startAddr = (UInt16)(0x2A0 + chIndex); }
                                else { startAddr = (UInt16)(0x280 + chIndex); }
                            }
                            else {
                                if (HiLo == 0) { startAddr = (UInt16)(0x158 + chIndex); }
                                else { startAddr = (UInt16)(0x150 + chIndex); }
                            }
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                            byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                            byte[] inputRegA = new byte[1024];
                            err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                            if (err == 0) {
                                alarmMode = (short)(inputRegA[3] + 1);

                                p.responseTime = rtn;
                                p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                                err = 0;
                            }
                            else {
                                p.responseTime = rtn;
                                p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            }
                        }
                    }
                    else {
                        if (enableStatus == 0) { alarmMode = 0; }
                        else {
                            byte[] value = new byte[1];
                            err = ModFun.modReadCoils(io, ref p, offset, startAddr, 1, 1, value);
                            if (err == 0) {
                                alarmMode = (short)(value[0] + 1);
                                err = 0;
                            }
                        }
                    }
                    if (firstErr == 0) firstErr = err;
                    // For a disabled alarm the description goes under a "GET_"-prefixed name with
                    // the text NONE.
                    if (enableStatus == 0) {
                        p.cmdName = "GET_" + Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                        str1 = string.Format("{0}", "NONE");
                    }
                    else {
                        str1 = string.Format("{0}", modeStr[alarmMode]);
                    }
                    io.UpdateDescr(ref io, p.cmdName, str1);

                    p.cmdType = CmdDebug.CT_GET;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    // The default limit read takes one holding register with function 3 at 0x260
                    // or 0x240 + channel on Z2026 and ZT-2026, and 0xE8 or 0xE0 + channel
                    // elsewhere. Bytes 3 and 4 are joined high byte first and cast to short, so
                    // 0xFF 0x38 gives -200.
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 3;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == 0) { startAddr = (UInt16)(0x260 + chIndex); }
                            else { startAddr = (UInt16)(0x240 + chIndex); }
                        }
                        else {
                            if (HiLo == 0) { startAddr = (UInt16)(0xE8 + chIndex); }
                            else { startAddr = (UInt16)(0xE0 + chIndex); }
                        }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            limit = (short)(inputRegA[3] * 0x100 + inputRegA[4]);
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        reg = 0;
                        err = ModFun.modReadInt(io, ref p, offset, startAddr, ref reg);
                        if (err == 0) {
                            limit = (short)reg;
                        }
                    }
                    if (firstErr == 0) firstErr = err;
                    // Only the description is scaled, by Var.gMEnginSize for this channel's type
                    // code. limit itself stays the raw register value, the same truncated integer
                    // the setter writes.
                    str1 = string.Format("{0}", (limit / Var.gMEnginSize[io.useAITypeCode[chIndex]]));
                    io.UpdateDescr(ref io, p.cmdName, str1);

                    p.cmdType = CmdDebug.CT_GET;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_DOCH";
                    // The default DO-channel read takes holding register 0x148 or 0x140 + channel
                    // with function 3 for every module and keeps only the low data byte at index
                    // 4.
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 3;
                        if (HiLo == 0) { startAddr = (UInt16)(0x148 + chIndex); }
                        else { startAddr = (UInt16)(0x140 + chIndex); }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            alarmDOCh = inputRegA[4];
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        reg = 0;
                        err = ModFun.modReadInt(io, ref p, offset, startAddr, ref reg);
                        if (err == 0) {
                            alarmDOCh = (short)reg;
                        }
                    }
                    if (firstErr != 0) err = firstErr;
                    str1 = string.Format("{0}", alarmDOCh);
                    io.UpdateDescr(ref io, p.cmdName, str1);

                    // The values read are sent back through SetMultiAI_ChAlarmSetting_HiLo with
                    // needUpdateSetCmd set on a separate CmdDebug. The mode letter is D when the
                    // enable status read 0, M for mode 1 and L otherwise. The setter's limit clamp
                    // applies, and on the Modbus path its four writes run.
                    if (!io.hasFinishFirstUpdate) {
                        str1 = "";

                        //for alarm SET
                        CmdDebug m_p = new CmdDebug("SET");
                        m_p.needUpdateSetCmd = true;
                        //checksum 沒有加入 setting, 以 checksum == Disable 表達
                        if (enableStatus == 0) { str1 = "D"; }
                        else if (alarmMode == 1) { str1 = "M"; }
                        else { str1 = "L"; }

                        SetMultiAI_ChAlarmSetting_HiLo(io, ref m_p, HiLo, limit, chIndex, str1, alarmDOCh, io.useAITypeCode[chIndex]);
                        m_p.needUpdateSetCmd = false;
                    }
                    break;
            }
            // In the Modbus branch the return value is the first failure among the steps, or 0
            // when all succeed.
            return err;
        }

    

        /// <summary>
        /// Turns off a channel's high or low alarm, or on the text path every alarm when chIndex is
        /// -1. hilo 0 chooses the low alarm and any other value the high one; -1 only changes the
        /// name. It returns 0, 0x0c (12) when the reply does not start with '!', 0x0d (13) for an
        /// unknown protocol, or 0x0f (15) when the offline store fails.
        /// </summary>
        public static short DisableAI_Alarm(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;

            p.cmdType = CmdDebug.CT_SET;

            // cmdName leaves out the channel for chIndex -1 and the side for hilo -1; any other
            // hilo must be a valid index of Var.HiLoStr.
            if (hilo == -1)
            {
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + "DISABLE_AI_ALARM";
                else
                    p.cmdName = "DISABLE_AI_ALARM";
            }
            else
            {
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
                else
                    p.cmdName = Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
            }
            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:
                    #region alarm mode
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmd = String.Empty;
                        string res = String.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (chIndex == -1)
                            {
                                // The all-channel command is '@', the address and "DA", for
                                // example "@01DA".
                                cmd = String.Format("@{0:X2}DA", io.netAddress);
                            }
                            else
                            {
                                // Per-channel commands are "DLC" or "DHC" plus the channel as one
                                // hex digit. These are the same commands
                                // SetMultiAI_ChAlarmSetting_HiLo sends for mode "D".
                                if (hilo == 0)
                                {
                                    cmd = String.Format("@{0:X2}DLC{1:X1}", io.netAddress, chIndex);
                                }
                                else
                                {
                                    cmd = String.Format("@{0:X2}DHC{1:X1}", io.netAddress, chIndex);
                                }
                            }

                        }

                        p.cmd = cmd;

                        // Per-channel entries go under CH<n>_LOW_ALARM or CH<n>_HIGH_ALARM, which
                        // GetMultiAI_ChAlarmSetting_HiLo reads back as mode 0. The all-channel
                        // entry goes under SET_ALARM_STATUS. p.cmdName takes the stored name.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmd1 = cmd.Substring(3);//dataFormat
                            if (chIndex == -1)
                            {
                                io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_ALARM_STATUS", cmd1, ref res);
                                p.cmdName = "ALARM_STATUS";
                            }
                            else
                            {
                                string offlineCfgCode = "";
                                if (hilo == 0)
                                {
                                    offlineCfgCode = "CH" + chIndex + "_LOW_ALARM";
                                }
                                else
                                {
                                    offlineCfgCode = "CH" + chIndex + "_HIGH_ALARM";
                                }
                                io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineCfgCode, cmd1, ref res);
                                p.cmdName = offlineCfgCode;
                            }
                            if (idx < 0)
                                ec = 0x0f;//command index error
                            else
                                ec = 0;
                        }

                        // Online, the exchange result replaces the offline store's code.
                        if (!io.isOffline)
                        {
                            ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);

                        }

                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = res;
                            // 0x21 is '!' in ASCII, the same first-character check the other text
                            // commands use; anything else gives 0x0c.
                            if (res[0] == 0x21)
                            {
                                ec = 0;
                            }
                            else
                                ec = 0x0c;
                        }
                    }

                    #endregion

                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:

                    // hi holds the function byte, 5 (write single coil), and lo the coil address;
                    // GetModbus may replace both. Default coils are 0x0148 or 0x0140 + channel for
                    // module "7005", 0x0260 or 0x0240 + channel for Z2026 and ZT-2026, and 0x0105
                    // otherwise. These are the enable coils that step one of
                    // SetMultiAI_ChAlarmSetting_HiLo turns on.
                    UInt16 hi = (UInt16)(0x0005);
                    UInt16 lo = 0x0000;
                    string res1 = String.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                       
                        if (io.module.ID == "7005")
                        {

                            if (hilo == 0) lo = (UInt16)(0x0148 + chIndex);
                            else lo = (UInt16)(0x0140 + chIndex);

                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (hilo == 0) lo = (UInt16)(0x0260 + chIndex);
                            else lo = (UInt16)(0x0240 + chIndex);

                        }
                        else
                        {
                            lo = (UInt16)(0x0105);

                        }

                        #region Disable alarm coil
                        // The value bytes 00 00 turn the coil off. For module 7005 at address 1,
                        // high side, channel 0, the frame is "01 05 01 40 00 00".
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, hi, lo / 256, lo % 256);
                        byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                        byte[] res = new byte[1024];
                        short readCount = 0;
                        ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref readCount, res, ref sTime);
                        #endregion 

                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(res, readCount);
                            ec = 0;
                        }
                        else
                        {
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(res, readCount);
                        }
                    }
                    else
                    {
                        // With a table entry, the coil at the looked-up address is written off
                        // through ModFun.
                        ec = ModFun.modWriteSingleCoil(io, ref p, lo, false);
                        if (ec == 0)
                        {
                            ec = 0;
                        }
                    }

                    break;
                #endregion
                default:
                    ec = 0x0d;
                    break;
            }

            return ec;

        }

        /// <summary>
        /// Reports which AI channels' high and low alarms drive alarm output chIndex, as masks HiCh
        /// and LoCh and as per-channel flags in HiBitArr and LoBitArr. The caller must size both
        /// arrays for aiCh. The text path sends '@', the address, "ROO" and the channel as one hex
        /// digit. The Modbus path reads one register and splits it. No branch handles an unknown
        /// protocol beyond returning 13.
        /// </summary>
        public static short GetAIAlarmDOCh_HiLo(CIO io, ref CmdDebug p, short chIndex, ref short HiCh, ref short LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short readCount = 0;
            short responseTime = 0;
            short returnCode = 0;
            int index = -1;
            string cmd = string.Empty;
            string reply = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_CHANNELS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string command = string.Empty;
                        string storedCmd = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            command = string.Format("@{0:X2}ROO{1:X1}", io.netAddress, chIndex);
                        }
                        // With an offline command list, the masks are first built from each
                        // channel's low and high settings through GetMultiAI_ChAlarmSetting_HiLo.
                        // Online, each inner call also queries the device, two per AI channel,
                        // before the ROO command. The inner calls reuse p, so offline it keeps
                        // their last command and name.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            float val = 0f;
                            // Rows are alarm output channels and columns are analog input
                            // channels, so alarmDOCh from GetMultiAI_ChAlarmSetting_HiLo must stay
                            // below doCh or the index throws.
                            byte[,] alarmMap = new byte[io.module.doCh, io.module.aiCh];
                            short alarmMode = 0;
                            short alarmDOCh = 0;
                            LoCh = 0;
                            // An enabled alarm marks row alarmDOCh, column i. Column i is written
                            // only in iteration i, so LoBitArr[i] ends up 1 exactly when channel
                            // i's low alarm is enabled. The limit returned in val is not used.
                            for (short i = 0; i < io.module.aiCh; i = (short) (i + 1))
                            {
                                GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 0, i, ref val, ref alarmMode, ref alarmDOCh);
                                if (alarmMode != 0)
                                {
                                    alarmMap[alarmDOCh, i] = 1;
                                }
                                // This sums bits from row chIndex of the matrix, but the row that
                                // was set is alarmDOCh, so LoCh only counts channels whose alarm
                                // output is chIndex. Row chIndex must be below doCh or the array
                                // access throws.
                                LoCh = (short) (LoCh + (alarmMap[chIndex, i] << i));
                                LoBitArr[i] = alarmMap[alarmDOCh, i];
                            }
                            // A fresh matrix is used for the high alarms, which are processed the
                            // same way into HiCh and HiBitArr.
                            alarmMap = new byte[io.module.doCh, io.module.aiCh];
                            HiCh = 0;
                            for (short j = 0; j < io.module.aiCh; j = (short) (j + 1))
                            {
                                GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 1, j, ref val, ref alarmMode, ref alarmDOCh);
                                if (alarmMode != 0)
                                {
                                    alarmMap[alarmDOCh, j] = 1;
                                }
                                HiCh = (short) (HiCh + (alarmMap[chIndex, j] << j));
                                HiBitArr[j] = alarmMap[alarmDOCh, j];
                                // The reply is '!', the address, then HiCh and LoCh as two hex
                                // digits each. Address 1 with HiCh 5 and LoCh 2 gives "!010502",
                                // which the parse below reads back. It is rebuilt on each pass,
                                // and the last pass counts.
                                reply = string.Format("!{0:X2}{1:X2}{2:X2}", io.netAddress, HiCh, LoCh);
                            }
                            returnCode = 0;
                        }
                        // Going online overwrites the offline reply with the module's
                        // answer. Offline, reply stays what the loops built, or empty when there is
                        // no offline command list.
                        if (!io.isOffline)
                        {
                            // p.cmd gets the ROO command only here; offline it keeps whatever the
                            // inner calls left.
                            p.cmd = command;
                            returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref reply, ref responseTime);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;
                            // An empty reply (offline and no offline command list) is reported as
                            // 12.
                            if (reply.Length > 0 && reply[0] == '!')
                            {
                                // Positions 3 and 4 give HiCh and positions 5 and 6 give LoCh,
                                // both in hex. toBinary then expands each over aiCh bits,
                                // overwriting the flags the loops set.
                                HiCh = Convert.ToInt16(reply.Substring(3, 2), 0x10);
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = Convert.ToInt16(reply.Substring(5, 2), 0x10);
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                returnCode = 0;
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    cmd = string.Empty;
                                    // Both lookups overwrite storedCmd and their results are not used.
                                    // index keeps the position from the second lookup.
                                    cmd = "CH" + chIndex.ToString() + "_LOW_ALARM";
                                    // storedCmd is not used afterwards.
                                    storedCmd = io.GetCmd(cmd, ref index);
                                    cmd = "CH" + chIndex.ToString() + "_HIGH_ALARM";
                                    storedCmd = io.GetCmd(cmd, ref index);
                                    returnCode = 0;
                                }
                            }
                            else
                            {
                                returnCode = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 3;
                        ushort refAddr = 0;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref refAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The default read uses function 3, starting at register 0x02E0 +
                            // chIndex, one register long. Byte 3 (high) becomes HiCh and byte 4
                            // (low) becomes LoCh, so the value 0x0305 gives HiCh 3 and LoCh 5.
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, funCode, 0xe0 + chIndex);
                            byte[] request = Protocol.ModbusStrToByte(p.cmd);
                            byte[] response = new byte[0x400];
                            returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                            if (returnCode == 0)
                            {
                                HiCh = response[3];
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = response[4];
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, readCount);
                                returnCode = 0;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, readCount);
                            }
                        }
                        else
                        {
                            ushort registerValue = 0;
                            returnCode = ModFun.modReadInt(io, ref p, funCode, refAddr, ref registerValue);
                            if (returnCode == 0)
                            {
                                // With a table entry the same split is taken from the 16-bit
                                // value: the high byte is HiCh and the low byte is LoCh.
                                HiCh = (short) (registerValue >> 8);
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = (short) (registerValue & 0xff);
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                returnCode = 0;
                            }
                        }
                        break;
                    }
                default:
                    returnCode = 13;
                    break;
            }
            return returnCode;
        }

        /// <summary>
        /// Reads which high and low alarm outputs are on, as masks HiCh and LoCh and as bit arrays;
        /// chIndex -1 asks for all channels. The text path sends '@', the address and "RAO", plus
        /// the channel digit when one is given. The Modbus path reads one register on module "7005"
        /// and coils elsewhere. With no default case, an unknown protocol returns 0 with the
        /// outputs unchanged.
        /// </summary>
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug p, short chIndex, ref uint HiCh, ref uint LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short readCount = 0;
            short responseTime = 0;
            short returnCode = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            p.cmdType = -1;
            if (chIndex >= 0)
            {
                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
            }
            else
            {
                p.cmdName = "ALARM_DO_ON";
            }
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string command = string.Empty;
                        string reply = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (chIndex == -1)
                            {
                                command = string.Format("@{0:X2}RAO", io.netAddress);
                            }
                            else
                            {
                                command = string.Format("@{0:X2}RAO{1:X1}", io.netAddress, chIndex);
                            }
                        }
                        p.cmd = command;
                        // The offline reply has no device data behind it, so both masks read as 0
                        // and every flag is cleared.
                        if (io.isOffline)
                        {
                            // Offline, a reply with all alarm output masks cleared is used, so
                            // both masks read as 0. It is wide enough for 32 channels.
                            reply = "!01" + new string('0', 16);
                            returnCode = 0;
                        }
                        else
                        {
                            returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref reply, ref responseTime);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;
                            if (reply[0] == '!')
                            {
                                // These module IDs carry two hex digits per mask, the high mask at
                                // 3 and 4 and the low mask at 5 and 6, expanded over doCh bits.
                                if (((io.module.ID == "7026") || (io.module.ID == "tAD4P2C2")) || ((io.module.ID == "7003") || (io.module.ID == "7002")) || (io.module.ID == "87002"))
                                {
                                    HiCh = Convert.ToUInt32(reply.Substring(3, 2), 0x10);
                                    Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                    LoCh = Convert.ToUInt32(reply.Substring(5, 2), 0x10);
                                    Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                }
                                else
                                {
                                    // For other modules the field width follows aiCh: two hex
                                    // digits per mask up to 8 channels, four up to 16, six up to
                                    // 24 and eight up to 32, with the low mask right after the
                                    // high one. With 12 channels, "!01" + "0003" + "0010" gives
                                    // HiCh 3 and LoCh 0x10. Above 32 channels the masks keep their
                                    // incoming values.
                                    if (io.module.aiCh <= 8)
                                    {
                                        HiCh = Convert.ToUInt32(reply.Substring(3, 2), 0x10);
                                        LoCh = Convert.ToUInt32(reply.Substring(5, 2), 0x10);
                                    }
                                    else if ((io.module.aiCh > 8) && (io.module.aiCh <= 0x10))
                                    {
                                        HiCh = Convert.ToUInt32(reply.Substring(3, 4), 0x10);
                                        LoCh = Convert.ToUInt32(reply.Substring(7, 4), 0x10);
                                    }
                                    else if ((io.module.aiCh > 0x10) && (io.module.aiCh <= 0x18))
                                    {
                                        HiCh = Convert.ToUInt32(reply.Substring(3, 6), 0x10);
                                        LoCh = Convert.ToUInt32(reply.Substring(9, 6), 0x10);
                                    }
                                    else if ((io.module.aiCh > 0x10) && (io.module.aiCh <= 0x20))
                                    {
                                        HiCh = Convert.ToUInt32(reply.Substring(3, 8), 0x10);
                                        LoCh = Convert.ToUInt32(reply.Substring(11, 8), 0x10);
                                    }
                                    // Modules whose ID contains iSN104 expand one bit fewer than
                                    // aiCh.
                                    if (io.module.ID.IndexOf("iSN104") >= 0)
                                    {
                                        Protocol.toBinary(HiCh, (short) (io.module.aiCh - 1), HiBitArr);
                                        Protocol.toBinary(LoCh, (short) (io.module.aiCh - 1), LoBitArr);
                                    }
                                    else
                                    {
                                        Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                        Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    }
                                }
                                returnCode = 0;
                            }
                            else
                            {
                                returnCode = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 1;
                        ushort refAddr = 0x120;
                        string descr = string.Empty;
                        // For module "7005", function 1 and address 0x120 are only the starting
                        // values for the lookup. Without a table entry it reads holding register
                        // 0x02C0 + chIndex with function 3 and takes byte 3 as HiCh and byte 4 as
                        // LoCh.
                        if (io.module.ID == "7005")
                        {
                            p.cmdType = -1;
                            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                            if (!ModbusTable.GetModbus(io, p, ref funCode, ref refAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                funCode = 3;
                                p.cmdType = -1;
                                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, funCode, 0xc0 + chIndex);
                                byte[] request = Protocol.ModbusStrToByte(p.cmd);
                                byte[] response = new byte[0x400];
                                returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                                if (returnCode == 0)
                                {
                                    HiCh = response[3];
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    LoCh = response[4];
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                    returnCode = 0;
                                }
                                else
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                }
                            }
                            else
                            {
                                p.cmdType = -1;
                                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                                ushort registerValue = 0;
                                // HiCh and LoCh are split even when the read fails, so on failure
                                // they come from whatever registerValue holds.
                                returnCode = ModFun.modReadInt(io, ref p, funCode, refAddr, ref registerValue);
                                HiCh = (uint) (registerValue >> 8);
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                LoCh = registerValue & 0xffu;
                                Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                            }
                        }
                        else
                        {
                            byte[] modData;
                            short byteCount;
                            // IDs containing PIR234 or PIR-234 skip the low read, leaving LoCh and
                            // LoBitArr as passed in. The default low read uses coils (function 1),
                            // starting at 0x0120. Coil counts are doCh for IDs containing "002" or
                            // "7026" and for tAD4P2C2, XV308 and XV310, and aiCh for DL30 and
                            // CL203. CL21 reads aiCh coils from 0x0122, and any other module doCh
                            // coils from 0x02E0.
                            if ((io.module.ID.IndexOf("PIR234") < 0) && (io.module.ID.IndexOf("PIR-234") < 0))
                            {
                                p.cmdType = -1;
                                if (chIndex == -1)
                                {
                                    p.cmdName = "LOW_ALARM_DO_ON";
                                }
                                else
                                {
                                    p.cmdName = Var.CHStr(chIndex) + "LOW_ALARM_DO_ON";
                                }
                                if (!ModbusTable.GetModbus(io, p, ref funCode, ref refAddr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    funCode = 1;
                                    if (((io.module.ID.IndexOf("002") >= 0) || (io.module.ID.IndexOf("7026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                    }
                                    else if ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, funCode, io.module.aiCh);
                                    }
                                    else if (io.module.ID.IndexOf("CL21") >= 0)
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 22 00 {2:X2}", io.netAddress, funCode, io.module.aiCh);
                                    }
                                    else
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 02 E0 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                    }
                                    byte[] request = Protocol.ModbusStrToByte(p.cmd);
                                    byte[] response = new byte[0x400];
                                    returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                                    if (returnCode == 0)
                                    {
                                        // Only the first data byte is kept, so at most eight
                                        // outputs are reported. The bits are expanded over aiCh
                                        // for DL30, CL21, CL203 and iSN201 and over doCh for every
                                        // other module.
                                        if (((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0)) || ((io.module.ID.IndexOf("CL203") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0)))
                                        {
                                            LoCh = response[3];
                                            Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                        }
                                        else
                                        {
                                            LoCh = response[3];
                                            Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                        }
                                        p.responseTime = responseTime;
                                        p.rec = Protocol.ModbusByteToStr(response, readCount);
                                        returnCode = 0;
                                    }
                                    else
                                    {
                                        p.responseTime = responseTime;
                                        p.rec = Protocol.ModbusByteToStr(response, readCount);
                                    }
                                }
                                else
                                {
                                    modData = new byte[1];
                                    // For these IDs the read covers aiCh coils in Var.toByte(aiCh)
                                    // bytes. Two bytes are joined with the first as the low byte,
                                    // so {0x05, 0x01} gives 0x0105, and a third byte is ignored.
                                    // Other modules read doCh coils into one byte. LoCh is set
                                    // from modData whatever the read returned.
                                    if ((((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0)) || ((io.module.ID.IndexOf("CL22") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))) || ((io.module.ID.IndexOf("iSN201") >= 0) || (io.module.ID.IndexOf("iSN101") >= 0) || (io.module.ID.IndexOf("iSN301") >= 0)))
                                    {
                                        byteCount = Var.toByte(io.module.aiCh);
                                        modData = new byte[byteCount];
                                        returnCode = ModFun.modReadCoils(io, ref p, funCode, refAddr, io.module.aiCh, byteCount, modData);
                                        if (byteCount == 1)
                                        {
                                            LoCh = modData[0];
                                        }
                                        else
                                        {
                                            LoCh = (uint) ((modData[1] * 0x100) + modData[0]);
                                        }
                                        Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    }
                                    else
                                    {
                                        returnCode = ModFun.modReadCoils(io, ref p, funCode, refAddr, io.module.doCh, 1, modData);
                                        LoCh = modData[0];
                                        Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                    }
                                }
                            }
                            // The high read runs for every module except "7005", including the PIR
                            // IDs.
                            p.cmdType = -1;
                            if (chIndex == -1)
                            {
                                p.cmdName = "HIGH_ALARM_DO_ON";
                            }
                            else
                            {
                                p.cmdName = Var.CHStr(chIndex) + "HIGH_ALARM_DO_ON";
                            }
                            // funCode and refAddr may still hold the values the low alarm lookup set.
                            // GetModbus can replace them; the fallback resets funCode to 1.
                            if (!ModbusTable.GetModbus(io, p, ref funCode, ref refAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                funCode = 1;
                                // The default high read uses coils from 0x0130: doCh of them for
                                // the "002", 7026, tAD4P2C2, XV308 and XV310 group, and aiCh of
                                // them for DL30, CL21 and CL203. Any other module reads doCh coils
                                // from 0x02C0. The bits are expanded over aiCh for any ID
                                // containing DL, CL, iSN201 or iSN301, and over doCh otherwise.
                                if (((io.module.ID.IndexOf("002") >= 0) || (io.module.ID.IndexOf("7026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                }
                                else if ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, funCode, io.module.aiCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 02 C0 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                }
                                byte[] request = Protocol.ModbusStrToByte(p.cmd);
                                byte[] response = new byte[0x400];
                                returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                                if (returnCode == 0)
                                {
                                    HiCh = response[3];
                                    if ((((io.module.ID.IndexOf("DL") >= 0) || (io.module.ID.IndexOf("CL") >= 0)) || ((io.module.ID.IndexOf("DLW") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0))) || (io.module.ID.IndexOf("iSN301") >= 0))
                                    {
                                        Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    }
                                    else
                                    {
                                        Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                    }
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                    returnCode = 0;
                                }
                                else
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                }
                            }
                            else
                            {
                                modData = new byte[1];
                                // With a table entry, the high mask is built as the low mask was:
                                // aiCh coils joined low byte first for the DL, CL and iSN groups,
                                // one byte of doCh coils otherwise.
                                if ((((io.module.ID.IndexOf("DL") >= 0) || (io.module.ID.IndexOf("CL") >= 0)) || ((io.module.ID.IndexOf("DLW") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0))) || (io.module.ID.IndexOf("iSN301") >= 0))
                                {
                                    byteCount = Var.toByte(io.module.aiCh);
                                    modData = new byte[byteCount];
                                    returnCode = ModFun.modReadCoils(io, ref p, funCode, refAddr, io.module.aiCh, byteCount, modData);
                                    if (byteCount == 1)
                                    {
                                        HiCh = modData[0];
                                    }
                                    else
                                    {
                                        HiCh = (uint) ((modData[1] * 0x100) + modData[0]);
                                    }
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                }
                                else
                                {
                                    returnCode = ModFun.modReadCoils(io, ref p, funCode, refAddr, io.module.doCh, 1, modData);
                                    HiCh = modData[0];
                                    Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                }
                            }
                        }
                        break;
                    }
            }
            return returnCode;
        }

        /// <summary>
        /// Reads the current DO output states into dOVal and bitArr, expanded over doCh bits. The
        /// text path sends '@', the address and "DI" and always talks to the device, with no
        /// offline branch. The Modbus path reads doCh coils. With no default case, an unknown
        /// protocol returns 0 with the outputs unchanged.
        /// </summary>
        public static short GetMulti_AI_DOStatus(CIO io, ref CmdDebug p, ref short dOVal, byte[] bitArr)
        {
            short readCount = 0;
            short responseTime = 0;
            short returnCode = 0;
            short byteCount = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            p.cmdType = -1;
            p.cmdName = "MULTI_AI_DIO_STATUS";
            // byteCount is the number of bytes needed for doCh bits, as returned by
            // DIOProtocol.toByte. The Modbus loops read that many bytes.
            byteCount = DIOProtocol.toByte(io.module.doCh);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string command = string.Empty;
                        string reply = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            command = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = command;
                        returnCode = io.doDCONCmd(p, ref readCount, command, ref reply, ref responseTime);
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;
                            if (reply[0] == '!')
                            {
                                // Only positions 3 and 4 are read, so at most eight outputs come
                                // from the text reply.
                                dOVal = Convert.ToInt16(reply.Substring(3, 2), 0x10);
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                                returnCode = 0;
                            }
                            else
                            {
                                returnCode = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 1;
                        ushort modbusMappingAddr = 0x20;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref modbusMappingAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The default read asks for doCh items starting at address 0, with
                            // funCode as left by the lookup (1, read coils, as set above).
                            p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                            byte[] request = Protocol.ModbusStrToByte(p.cmd);
                            byte[] response = new byte[0x400];
                            returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                            if (returnCode == 0)
                            {
                                dOVal = 0;
                                // Bytes are joined low byte first: byte i is shifted left by 8*i,
                                // so {0x0F, 0x01} gives 0x010F. The & 0x1f keeps the shift count
                                // within 0 to 31, and the short cast keeps only 16 bits.
                                for (int i = 0; i < byteCount; i++)
                                {
                                    dOVal = (short) (dOVal + (response[3 + i] << ((i * 8) & 0x1f)));
                                }
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, readCount);
                                returnCode = 0;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, readCount);
                            }
                        }
                        else
                        {
                            // Math.Max gives the buffer at least one byte even when byteCount is
                            // 0.
                            byte[] modData = new byte[Math.Max((int) byteCount, 1)];
                            returnCode = ModFun.modReadCoils(io, ref p, funCode, modbusMappingAddr, io.module.doCh, byteCount, modData);
                            if (returnCode == 0)
                            {
                                dOVal = 0;
                                for (int j = 0; j < byteCount; j++)
                                {
                                    dOVal = (short) (dOVal + (modData[j] << ((j * 8) & 0x1f)));
                                }
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                            }
                        }
                        break;
                    }
            }
            return returnCode;
        }
    
    }
}
