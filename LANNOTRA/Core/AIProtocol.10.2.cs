/*
 * Builds and sends configuration commands for analog-input modules over either an ASCII command
 * protocol or Modbus. It covers per-channel high/low alarm setup, the temperature display format
 * and the AI sample rate. Each method fills the caller's CmdDebug record p with the command type,
 * name, outgoing command and reply, and returns an Int16 code from Var.Error. On the ASCII path a
 * command string is built and may be stored in the CIO's offline command list through SetCmd,
 * GetCmd and UpdateCmd. It is sent with doDCONCmd only when the CIO is not offline, and a reply
 * counts only when it starts with "!". On Modbus the function and address come from
 * ModbusTable.GetModbus, with a hand-built frame sent through doModbusCmd when that lookup fails.
 */
using System;
namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Configures one alarm on analog channel AIChIndex: HiLo equal to Var.TorF.False selects
        /// the low alarm, and any other value the high one. The limit is first clamped to the range
        /// for typeCode and then sent either as one ASCII command or as a series of Modbus writes.
        /// ModeStr is copied into the ASCII command as it stands, and on Modbus it decides the
        /// enable and mode coil values. DOChIndex is the linked output channel. On return p holds
        /// the last command sent and its reply.
        /// </summary>
        public static Int16 SetMultiAI_ChAlarmSetting_HiLo(CIO io,ref CmdDebug p, Int16 HiLo, float limit,Int16 AIChIndex,string ModeStr,Int16 DOChIndex, Int16 typeCode)
        {
            Int16 rl = 0;
            Int16 e = (Int16)Var.Error.Success;
            string cmdLink;
            string tmp;
            string rec;
            string Limit;
            Int32 restartIndex;
            Int16 length = 0;
            Int16 bX = 0;
            string SpareStr = string.Empty;
            UInt16 funID, address;
            // Holds the first non-success code among the Modbus steps, so a later successful step
            // cannot overwrite an earlier failure.
            Int16 firstErr = (Int16)Var.Error.Success;

            p.cmdType = ((Int16)Var.Cmd.SET);
            // The name is replaced later on the offline-list branch and again at each Modbus step,
            // so it only survives on the plain online ASCII path.
            p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";
            #region check limit range
            // A low limit is only raised to the type minimum and a high limit only lowered to the
            // type maximum. Values inside the range pass unchanged. Above Act_8k_Ascii both bounds
            // are multiplied by gMEnginSize[typeCode]. For example, with a minimum of -10 and a
            // factor of 100, a low limit of -2000 becomes -1000 on Modbus, but -10 on the ASCII
            // protocol.
            if (HiLo == (Int16)Var.TorF.False)
            {
                if (io.useProtocol <= (Int16)Var.Protocol.Act_8k_Ascii)
                    if (limit < Var.gTypeMin[typeCode]) limit = Var.gTypeMin[typeCode];
                if (io.useProtocol > (Int16)Var.Protocol.Act_8k_Ascii)
                    if (limit < Var.gTypeMin[typeCode] * Var.gMEnginSize[typeCode]) limit = Var.gTypeMin[typeCode] * Var.gMEnginSize[typeCode];
            }
            else
            {
                if (io.useProtocol <= (Int16)Var.Protocol.Act_8k_Ascii)
                    if (limit > Var.gTypeMax[typeCode]) limit = Var.gTypeMax[typeCode];
                if (io.useProtocol > (Int16)Var.Protocol.Act_8k_Ascii)
                    if (limit > Var.gTypeMax[typeCode] * Var.gMEnginSize[typeCode]) limit = Var.gTypeMax[typeCode] * Var.gMEnginSize[typeCode];
            }
            #endregion 

            // A protocol value of -1 takes the same ASCII path as Act_8k_Ascii. Any protocol not
            // listed here returns CmdNotSupport without sending anything.
            switch (io.useProtocol)
            {
                case -1:
                case (Int16)Var.Protocol.Act_8k_Ascii:

                    if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
                    {
                        #region
                        cmdLink = string.Empty;
                        tmp = string.Empty;
                        rec = string.Empty;
                        Limit = string.Empty;
                        if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
                        {
                            // For these three module IDs the number formatting depends on
                            // typeCode. A typeCode not listed in the inner switches leaves cmdLink
                            // empty, which makes the method return CmdNotSupport below.
                            if ((io.module.ID == "87026P") || (io.module.ID == "Z2026") || (io.module.ID == "ZT-2026"))
                            {
                                if (HiLo == (Int16)Var.TorF.False)//low limit
                                    switch (typeCode)
                                    {
                                        case 7:
                                        case 8:
                                        case 13:
                                        case 26:
                                            // Non-negative limits get an explicit leading plus
                                            // sign, and negative ones are used as Float2Str
                                            // returns them. The same rule is repeated in every
                                            // branch below.
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 2, 3));
                                            // The command is "@", the two-digit hex address, LO,
                                            // the limit, "C" with the channel as one or more hex
                                            // digits, ModeStr, then "O" with the output channel.
                                            // With address 1, channel 2, ModeStr "M" and output 0
                                            // it reads "@01LO<limit>C2MO0".
                                            cmdLink = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                        case 9:
                                        case 10:
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 1, 4));
                                            cmdLink = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                        case 11:
                                        case 12:
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                                            cmdLink = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }
                                else//high limit
                                    switch (typeCode)
                                    {
                                        case 7:
                                        case 8:
                                        case 13:
                                        case 26:
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 2, 3));
                                            cmdLink = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                        case 9:
                                        case 10:
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 1, 4));
                                            cmdLink = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                        case 11:
                                        case 12:
                                            if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                            else Limit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                                            cmdLink = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }
                            }
                            else
                            {
                                // Every other AIO module formats the limit with the same argument
                                // pair whatever the typeCode, and only the LO or HI keyword
                                // follows HiLo.
                                if (limit >= 0) Limit = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                else Limit = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                                if(HiLo == (Int16)Var.TorF.False)
                                    cmdLink = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                                else
                                    cmdLink = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, Limit, AIChIndex, ModeStr, DOChIndex);
                            }
                        }
                        p.cmd = cmdLink;
                        // p.cmd is set first, so even an unsupported request leaves the empty
                        // command visible to the caller.
                        if (cmdLink == string.Empty) return (Int16)Var.Error.CmdNotSupport;
                        // When the CIO keeps an offline command list and is not a remote 8K
                        // module, the command is recorded there as well as, or instead of, being
                        // sent.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            restartIndex = -1;
                            SpareStr = string.Empty;

                            // Substring(3) drops the lead character and two-digit address. The
                            // lead character is stored separately as the two-digit hex of its
                            // code, so '@' becomes "40".
                            tmp = cmdLink.Substring(3);
                            if (HiLo == (Int16)Var.TorF.False)
                            {
                                SpareStr = string.Format("CH{0}_LOW_ALARM", AIChIndex);
                            }
                            else
                            {
                                SpareStr = string.Format("CH{0}_HIGH_ALARM", AIChIndex);
                            }
                            // SetCmd leaves restartIndex negative when the entry could not be
                            // stored, which is reported as ClientPortNoFind.
                            io.SetCmd(ref restartIndex,string.Format("{0:X2}",Convert.ToByte(cmdLink[0])),SpareStr,tmp,ref rec);
                            p.cmdName = SpareStr;
                            if (restartIndex < 0) e = (Int16)Var.Error.ClientPortNoFind;
                            else e = (Int16)Var.Error.Success;
                        }
                        // When the CIO is offline, e keeps the result of the offline-list store.
                        // Otherwise the device exchange overwrites it.
                        if (io.isOffline == false)
                        {
                            e = io.doDCONCmd(p, ref bX, p.cmd, ref rec, ref rl);
                        }
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = rec;
                            // A reply not starting with "!" is treated as a rejection even though
                            // the exchange itself succeeded.
                            if (rec.Substring(0, 1) != "!")
                            {
                                e = (Int16)Var.Error.ParseFail;
                            }
                        }
                        #endregion
                    }
                    break;
                // The Modbus path is made of four writes in a fixed order: alarm enable, alarm
                // mode, limit value, and linked output channel. The returned code is that of the
                // first write that failed, or Success when all four succeed.
                case (Int16)Var.Protocol.AyWin_Modbus_TCP:
                case (Int16)Var.Protocol.Act_Modbus_TCP:
                case (Int16)Var.Protocol.Act_Modbus_RTU:
                    // 0x05 is the Modbus write-single-coil function. GetModbus may replace both
                    // funID and address from its table, keyed on p.cmdName.
                    funID = 0x05;//lo/hi alarm config mode
                    address = 0;
                    p.cmdType = ((Int16)Var.Cmd.SET);
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_ENABLE_STATUS";
                    // When the table has no entry for this name, the step logs it and sends a
                    // hand-built frame instead of going through ModFun.
                    if (!ModbusTable.GetModbus(io, p, ref funID, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The enable fallback frames put the channel into the low address byte.
                        // For a low alarm on channel 2 this gives 72 + 2 = 74, sent as "01 4A FF
                        // 00", where FF 00 turns the coil on.
                        if (io.module.ID == "7005")
                        {
                            if (HiLo == (Int16)Var.TorF.False)
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00", io.netAddress, funID, 72 + (byte)AIChIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00", io.netAddress, funID, 64 + (byte)AIChIndex);
                        }
                        else if ((io.module.ID == "Z2026") || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == (Int16)Var.TorF.False)
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, funID, 96 + (byte)AIChIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, funID, 64 + (byte)AIChIndex);
                        }
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 01 05 FF 00", io.netAddress, funID);

                        // The frame text is turned into bytes and sent. The reply is copied into
                        // p.rec whether or not the exchange succeeded, so failures can still be
                        // inspected.
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] reBuf = new byte[1024];
                        e = io.doModbusCmd(p, (Int16)send.Length, send, ref length, reBuf, ref rl);
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                            e = (Int16)Var.Error.Success;
                        }
                        else
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                        }
                    }
                    else
                    {
                        // With ModeStr "D" the enable write is skipped. e then keeps whatever
                        // value it already had, and that value is what the step records.
                        if (ModeStr != "D")
                        {
                            e = ModFun.modWriteSingleCoil(io, ref p, address, true);
                            if (e == (Int16)Var.Error.Success)
                            {
                                e = (Int16)Var.Error.Success;
                            }
                        }
                    }
                    // Each Modbus step ends with this same capture, so firstErr stays at the
                    // earliest failing step.
                    if (firstErr == (Int16)Var.Error.Success) firstErr = e;

                    p.cmdType = ((Int16)Var.Cmd.SET);
                    // The second step writes the alarm mode coil. funID is reused from the
                    // previous step unless the fallback sets it.
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                    if (!ModbusTable.GetModbus(io, p,  ref funID, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // For these two module IDs the fallback forces function 0x05. The channel
                        // is added to the low byte of the base address. For a low alarm on channel
                        // 3, 0x2A0 gives high byte 2 and low byte 0xA0 + 3 = 0xA3, so the frame
                        // carries "02 A3".
                        if ((io.module.ID == "Z2026") || (io.module.ID == "ZT-2026"))
                        {
                            funID = 0x05;
                            if (HiLo == (Int16)Var.TorF.False)
                            {
                                address = 0x2A0;
                                // In the fallback only ModeStr "M" writes 00 00 (coil off), and
                                // every other ModeStr writes FF 00 (coil on).
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, funID, address / 0x100,address % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                            }
                            else
                            {
                                address = 0x280;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                            }
                        }
                        else
                        {
                            // Other modules use base 0x158 for low and 0x150 for high. Channel 3
                            // on a low alarm gives high byte 1 and low byte 0x58 + 3 = 0x5B.
                            if (HiLo == (Int16)Var.TorF.False)
                            {
                                address = 0x158;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                            }
                            else
                            {
                                address = 0x150;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, funID, address / 0x100, address % 0x100 + (byte)AIChIndex);
                            }
                        }
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] reBuf = new byte[1024];
                        e = io.doModbusCmd(p, (Int16)send.Length, send, ref length, reBuf, ref rl);
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                            e = (Int16)Var.Error.Success;
                        }
                        else
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                        }
                    }
                    else
                    {
                        // On the table path the mode coil is written false for "M" or "D" and true
                        // for any other ModeStr.
                        if ((ModeStr == "M") || (ModeStr == "D"))
                        {
                            e = ModFun.modWriteSingleCoil(io, ref p, address, false);
                        }
                        else
                        {
                            e = ModFun.modWriteSingleCoil(io, ref p, address, true);
                        }
                        if (e == (Int16)Var.Error.Success)
                        {
                            e = (Int16)Var.Error.Success;
                        }
                    }
                    if (firstErr == (Int16)Var.Error.Success) firstErr = e;

                    p.cmdType = ((Int16)Var.Cmd.SET);
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    // The third step writes the clamped limit as one register.
                    if (!ModbusTable.GetModbus(io, p, ref funID, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // 0x06 is the Modbus write-single-register function. The limit is cast to
                        // UInt16 and split into high and low bytes, so 1234 (0x04D2) is sent as
                        // "04 D2".
                        funID = 0x06;
                        if ((io.module.ID == "Z2026") || (io.module.ID == "ZT-2026"))
                        {
                            if (HiLo == (Int16)Var.TorF.False)
                            {
                                address = 0x260;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funID, address / 0x100, address % 0x100+ (byte)AIChIndex, (UInt16)limit/0x100, (UInt16)limit%0x100);
                            }
                            else
                            {
                                address = 0x240;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funID, address / 0x100, address % 0x100+ (byte)AIChIndex, (UInt16)limit / 0x100, (UInt16)limit % 0x100);
                            }
                        }
                        else
                        {
                            if (HiLo == (Int16)Var.TorF.False)
                            {
                                address = 0xE8;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funID, address / 0x100, address % 0x100+ (byte)AIChIndex, (UInt16)limit / 0x100, (UInt16)limit % 0x100);
                            }
                            else
                            {
                                address = 0xE0;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funID, address / 0x100, address % 0x100+ (byte)AIChIndex, (UInt16)limit / 0x100, (UInt16)limit % 0x100);
                            }
                        }
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] reBuf = new byte[1024];
                        e = io.doModbusCmd(p, (Int16)send.Length, send, ref length, reBuf, ref rl);
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                            e = (Int16)Var.Error.Success;
                        }
                        else
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                        }
                    }
                    else
                    {
                        // The cast to short drops the fraction toward zero, so a limit of 12.7 is
                        // written as 12.
                        e = ModFun.modWriteInt(io, ref p, address, (short)limit);
                        if (e == (Int16)Var.Error.Success)
                        {
                            e = (Int16)Var.Error.Success;
                        }
                    }
                    if (firstErr == (Int16)Var.Error.Success) firstErr = e;

                    p.cmdType = ((Int16)Var.Cmd.SET);
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_DOCH";
                    // The fourth step links the alarm to an output channel. Its fallback uses the
                    // same base addresses for every module ID.
                    if (!ModbusTable.GetModbus(io, p, ref funID, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        funID = 0x06;
                        if (HiLo == (Int16)Var.TorF.False)
                        {
                            address = 0x148;
                            // The register value is the output channel in the low byte with a zero
                            // high byte. Output 1 on low-alarm channel 0 gives "01 48 00 01".
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, funID, address / 0x100, address % 0x100+(byte)AIChIndex, (byte)DOChIndex);
                        }
                        else
                        {
                            address = 0x140;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, funID, address / 0x100, address % 0x100+ (byte)AIChIndex, (byte)DOChIndex);
                        }
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] reBuf = new byte[1024];
                        e = io.doModbusCmd(p, (Int16)send.Length, send, ref length, reBuf, ref rl);
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                            e = (Int16)Var.Error.Success;
                        }
                        else
                        {
                            p.responseTime = rl;
                            p.rec = Protocol.ModbusByteToStr(reBuf, length);
                        }
                    }
                    else
                    {
                        e = ModFun.modWriteInt(io, ref p, address, (short)DOChIndex);
                        if (e == (Int16)Var.Error.Success)
                        {
                            e = (Int16)Var.Error.Success;
                        }
                    }
                    // e holds the last step's code. When any earlier step failed, the first
                    // failure replaces it.
                    if (firstErr != (Int16)Var.Error.Success) e = firstErr;
                    break;
                default:
                    e = (Int16)Var.Error.CmdNotSupport;
                    break;
            }
            return e;
        }

        /// <summary>
        /// Sets the temperature display format from CF, which is either "C" or "F" as used by the
        /// Modbus branch and by GetDisplayFormat. On the ASCII path CF is appended to the command
        /// text. On Modbus it becomes a single coil value.
        /// </summary>
        public static Int16 SetDisplayFormat(CIO io,ref CmdDebug p,string CF)
        {
            Int16 rl = 0;
            Int16 e = (Int16)Var.Error.Success;
            p.cmdType = ((Int16)Var.Cmd.SET);
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";
            switch (io.useProtocol)
            {
                case -1:
                case (Int16)Var.Protocol.Act_8k_Ascii:
                    if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
                    {
                        #region
                        string cmdLink = string.Empty;
                        string rec = string.Empty;
                        string tmTag;
                        Int32 restartIndex = 0;
                        Int16 bX = 0;

                        if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
                        {
                            // With address 3 and CF "C", the command is "~03DC".
                            cmdLink = string.Format("~{0:X2}D{1}", io.netAddress, CF);
                        }
                        p.cmd = cmdLink;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            restartIndex = -1;
                            // Only the text after the lead character and address is stored, under
                            // the fixed label TEMPERATURE_FORMAT that GetDisplayFormat reads back.
                            tmTag = cmdLink.Substring(3);
                            io.SetCmd(ref restartIndex, string.Format("{0:X2}", Convert.ToByte(cmdLink[0])), "TEMPERATURE_FORMAT", tmTag, ref rec);
                            if (restartIndex < 0) e = (Int16)Var.Error.ClientPortNoFind;
                            else e = (Int16)Var.Error.Success;
                        }
                        if (io.isOffline == false)
                        {
                            e = io.doDCONCmd(p, ref bX, p.cmd, ref rec, ref rl);
                        }
                        if (e == (Int16)Var.Error.Success)
                        {
                            p.responseTime = rl;
                            p.rec = rec;
                            if (rec.Substring(0, 1) != "!")
                            {
                                e = (Int16)Var.Error.ParseFail;
                            }
                        }
                        #endregion
                    }
                    break;
                case (Int16)Var.Protocol.AyWin_Modbus_TCP:
                case (Int16)Var.Protocol.Act_Modbus_TCP:
                case (Int16)Var.Protocol.Act_Modbus_RTU:
                    // 0x10A with function 0x05 are the defaults. A failed table lookup only logs,
                    // and the coil write below still goes out with these defaults.
                    UInt16 address = 0x10A;
                    UInt16 funID = 0x05;
                    if (!ModbusTable.GetModbus(io, p, ref funID, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // For this one module ID the coil sense is reversed: "F" writes false. For all
                    // other modules "F" writes true. GetDisplayFormat applies the same mapping
                    // when it reads the coil back.
                    if (io.module.ID == "tTH8")
                    {
                        if (CF == "F")
                            e = ModFun.modWriteSingleCoil(io, ref p, address, false);
                        else
                            e = ModFun.modWriteSingleCoil(io, ref p, address, true);
                    }
                    else
                    {
                        if (CF == "F")
                            e = ModFun.modWriteSingleCoil(io, ref p, address, true);
                        else
                            e = ModFun.modWriteSingleCoil(io, ref p, address, false);
                    }
                    if (e == (Int16)Var.Error.Success)
                    {
                        e = (Int16)Var.Error.Success;
                    }
                    break;
                default:
                    e = (Int16)Var.Error.CmdNotSupport;
                    break;
            }
            return e;
        }

        /// <summary>
        /// Reads the temperature display format into CF. On the ASCII path CF is the hex digit at
        /// index 3 of the reply. On Modbus it is the coil value. Both paths update the description
        /// stored for the format, and the Modbus path also re-issues the matching set command
        /// during the CIO's first update.
        /// </summary>
        public static Int16 GetDisplayFormat(CIO io, ref CmdDebug p,ref Int16 CF)
        {
            Int16 s = 0;
            Int16 rl = 0;
            Int16 e = (Int16)Var.Error.Success;
            Int32 restartIndex = -1;
            string name = string.Empty;
            string tmpString = string.Empty;
            string SpareStr = string.Empty;
            p.cmdType = ((Int16)Var.Cmd.GET);
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";
            // Every protocol value below AyWin_Modbus_TCP, -1 included, takes the ASCII path. All
            // others take the Modbus path.
            if (io.useProtocol < (Int16)Var.Protocol.AyWin_Modbus_TCP)
            {
                string cmdLink = string.Empty;
                string rStr = string.Empty;
                if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
                {
                    cmdLink = string.Format("~{0:X2}D", io.netAddress);
                }
                p.cmd = cmdLink;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    restartIndex = -1;
                    // With an offline list, a reply is rebuilt from the stored set entry instead
                    // of read from the device. An empty or missing entry gives ClientPortNoFind.
                    SpareStr = io.GetCmd("TEMPERATURE_FORMAT", ref restartIndex);
                    if ((SpareStr == string.Empty) || (restartIndex < 0)) e = (Int16)Var.Error.ClientPortNoFind;
                    else
                    {
                        // The reply's first character is taken from the two hex digits just before
                        // the stored entry's last character. It is followed by the two-digit
                        // address and "0" when the stored entry has "C" at index 3, or "1"
                        // otherwise.
                        name = Convert.ToChar(Convert.ToByte(SpareStr.Substring(SpareStr.Length - 3, 2), 16)).ToString();
                        tmpString = string.Empty;
                        if (SpareStr.Substring(3, 1) == "C") tmpString = "0"; else tmpString = "1";
                        rStr = string.Format("{0}{1:X2}{2}", name, io.netAddress, tmpString);
                        e = (Int16)Var.Error.Success;
                    }
                }
                // When online, the device reply replaces the rebuilt one.
                if (io.isOffline == false)
                {
                    e = io.doDCONCmd(p, ref s, p.cmd, ref rStr, ref rl);
                }
                if (e == (Int16)Var.Error.Success)
                {
                    p.responseTime = rl;
                    p.rec = rStr;
                    if (rStr.Substring(0, 1) == "!")
                    {
                        // Index 3 follows the lead character and two-digit address. A reply "!051"
                        // yields CF = 1.
                        CF = Convert.ToInt16(rStr.Substring(3, 1), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            restartIndex = -1;
                            SpareStr = io.GetCmd("TEMPERATURE_FORMAT", ref restartIndex);
                            // Everything after the address is compared with "0". A match stores
                            // the fixed Celsius entry, and anything else stores the Fahrenheit
                            // one, keeping the list and its description in step with the device.
                            tmpString = rStr.Substring(3);
                            if (tmpString == "0")
                            {
                                SpareStr = "7EDC21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Celsius");
                            }
                            else
                            {
                                SpareStr = "7EDF21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Fahrenheit");
                            }
                            tmpString = io.UpdateCmd(ref restartIndex, "TEMPERATURE_FORMAT", SpareStr);
                        }
                        e = (Int16)Var.Error.Success;
                    }
                    else e = (Int16)Var.Error.ParseFail;
                }
            }
            else
            {
                byte[] cmdValue = new byte[1];
                UInt16 address = 0x10A;
                UInt16 funID = 0x01;
                if (!ModbusTable.GetModbus(io, p, ref funID, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback reads one coil at address 0x010A. CF is then taken from the
                    // byte at index 3 of the reply buffer.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 0A 00 01", io.netAddress, funID);
                    byte[] send = Protocol.ModbusStrToByte(p.cmd);
                    byte[] reBuf = new byte[1024];
                    e = io.doModbusCmd(p, (Int16)send.Length, send, ref s, reBuf, ref rl);
                    if (e == (Int16)Var.Error.Success)
                    {
                        CF = reBuf[3];
                        p.responseTime = rl;
                        p.rec = Protocol.ModbusByteToStr(reBuf, s);
                        e = (Int16)Var.Error.Success;
                    }
                    else
                    {
                        p.responseTime = rl;
                        p.rec = Protocol.ModbusByteToStr(reBuf, s);
                    }
                }
                else
                {
                    // The table path reads a single coil into cmdValue. CF is changed only when
                    // the read succeeds and otherwise keeps its incoming value.
                    e = ModFun.modReadCoils(io, ref p, funID, address, 1, 1, cmdValue);
                    if (e == (Int16)Var.Error.Success) CF = cmdValue[0];
                }
                string CFStr = string.Empty;
                // Maps the coil back to "C" or "F" with the same per-module sense that
                // SetDisplayFormat writes, and records the matching description.
                if (io.module.ID == "tTH8")
                {
                    if (CF == 0)
                    {
                        CFStr = "F";
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    }
                    else
                    {
                        CFStr = "C";
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                    }
                }
                else
                {
                    if (CF == 1)
                    {
                        CFStr = "F";
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    }
                    else
                    {
                        CFStr = "C";
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                    }
                }
                // Until the CIO has finished its first update, the value just read is written back
                // through SetDisplayFormat with a fresh record. p.needUpdateSetCmd is raised only
                // for the length of that call.
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug xyp = new CmdDebug("SET");
                    SetDisplayFormat(io, ref xyp, CFStr);
                    p.needUpdateSetCmd = false;
                }
            }
            return e;
        }

        /// <summary>
        /// Reads the AI sample setting with an ASCII command whatever the CIO's protocol. Two hex
        /// digits of the reply are mapped to hz as 1 or 0. Without an offline list, a failed
        /// exchange returns its code, and a good exchange with an unexpected reply returns
        /// ParseFail.
        /// </summary>
        public static Int16 GetSampleConfig_AI(CIO io,ref CmdDebug p,ref byte hz)
        {
            Int16 s = 0;
            Int16 rl = 0;
            Int16 e = (Int16)Var.Error.Success;
            Int32 restartIndex = -1;
            string name = string.Empty;
            string tmpString = string.Empty;
            string rec = string.Empty;
            string SpareStr = string.Empty;
            string rStr = string.Empty;
            string Speed = string.Empty;
            p.cmdType = ((Int16)Var.Cmd.GET);
            p.cmdName = "AI_SAMPLE_RATE";
            rStr = string.Format("~{0:X2}D", io.netAddress);
            p.cmd = rStr;
            if (io.hasOfflineCmdList && !io.module.remote8K)
            {
                restartIndex = -1;
                SpareStr = io.GetCmd("MODULE_SAMPLERATE", ref restartIndex);
                if ((SpareStr == string.Empty) || (restartIndex < 0)) e = (Int16)Var.Error.ClientPortNoFind;
                else
                {
                    // The offline reply is rebuilt from the stored entry: a character from the two
                    // hex digits before its last character, the address, and the two characters at
                    // index 3.
                    name = Convert.ToChar(Convert.ToByte(SpareStr.Substring(SpareStr.Length - 3, 2), 16)).ToString();
                    Speed = SpareStr.Substring(3, 2);
                    rec = string.Format("{0}{1:X2}{2}", name, io.netAddress, Speed);
                    e = (Int16)Var.Error.Success;
                }
            }
            if (io.isOffline == false)
            {
                e = io.doDCONCmd(p, ref s, p.cmd, ref rec, ref rl);
            }
            if (e == (Int16)Var.Error.Success)
            {
                p.responseTime = rl;
                p.rec = rec;
                if (rec.Substring(0, 1) == "!")
                {                    
                    // The two hex digits after the address decide the result: "!0210" gives 0x10
                    // and hz = 1, while any other value such as "!0200" gives hz = 0.
                    if (Convert.ToByte(rec.Substring(3, 2), 16) == 0x10) hz = 1;
                    else hz = 0;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        restartIndex = -1;
                        SpareStr = io.GetCmd("MODULE_SAMPLERATE", ref restartIndex);
                        tmpString = rec.Substring(3);
                        // The stored entry is rebuilt by wrapping the reply text from index 3
                        // between fixed prefix and suffix strings, so later offline reads return
                        // the value just read.
                        SpareStr = "7ED" + tmpString + "21F";
                        tmpString = io.UpdateCmd(ref restartIndex, "MODULE_SAMPLERATE", SpareStr);

                        // The description becomes the hz value followed by "Hz", for example
                        // "1Hz".
                        tmpString = hz.ToString()+"Hz";
                        io.UpdateDescr(ref io, "MODULE_SAMPLERATE", tmpString);
                    }
                    // During the CIO's first update the value just read is written back through
                    // SetSampleConfig_AI, which keeps the offline set entry in step with the
                    // device.
                    if (!io.hasFinishFirstUpdate)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug xyp = new CmdDebug("SET");
                        SetSampleConfig_AI(io,ref xyp, hz);
                        p.needUpdateSetCmd = false;
                    }
                    return (Int16)Var.Error.Success;
                }
                else
                    return (Int16)Var.Error.ParseFail;
            }
            else return e;
        }

        /// <summary>
        /// Writes the sample setting with an ASCII command: hz of 1 sends 0x10, and any other hz
        /// sends 0x00. GetSampleConfig_AI reads it back with the opposite mapping.
        /// </summary>
        public static Int16 SetSampleConfig_AI(CIO io,ref CmdDebug p,byte hz)
        {
            Int16 s = 0;
            Int16 rl = 0;
            Int16 e = (Int16)Var.Error.Success;
            string cmdLink = string.Empty;
            string rec = string.Empty;
            p.cmdType = ((Int16)Var.Cmd.SET);
            p.cmdName = "AI_SAMPLE_RATE";
            if (io.module.moduleType == (Int16)Var.ModuleType.AIO)
            {
                // With address 2 and hz 1 the command is "~02D10". With hz 0 it is "~02D00".
                if (hz == 0x01) cmdLink = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x10); else cmdLink = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x00);
            }
            p.cmd = cmdLink;
            // The length check keeps Substring(3) from running on an empty command, which is the
            // case when the module is not AIO.
            if (io.hasOfflineCmdList && cmdLink.Length > 3 && !io.module.remote8K)
            {
                int restartIndex = -1;
                string tmp = cmdLink.Substring(3);
                io.SetCmd(ref restartIndex, string.Format("{0:X2}", Convert.ToByte(cmdLink[0])), "MODULE_SAMPLERATE", tmp, ref rec);
                if (restartIndex < 0) e = (Int16)Var.Error.ClientPortNoFind;
                else e = (Int16)Var.Error.Success;
            }
            if (io.isOffline == false)
            {
                e = io.doDCONCmd(p, ref s, p.cmd, ref rec, ref rl);
            }
            if (e == (Int16)Var.Error.Success)
            {
                p.responseTime = rl;
                p.rec = rec;
                // An empty reply is caught before the first character is read, and both cases are
                // reported as ParseFail.
                if (rec.Length == 0 || rec.Substring(0, 1) != "!")
                {
                    e = (Int16)Var.Error.ParseFail;
                }
            }
            return e;
        }


    }
}
