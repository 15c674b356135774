/*
 * Reads and writes a device's three user-defined type code values (A, B, C) for a given type code,
 * and its buzzer interval. Each operation goes one of two ways, chosen by io.useProtocol. NET and
 * COM send ASCII command strings through doDCONCmd and can also record or replay values in the
 * port's offline command list. ETN8, USB8 and COM8 use Modbus, either through the mapping from
 * ModbusTool.GetModbusCmd and the ModFun helpers, or through a hand-built frame sent with
 * doModbusCmd. Results come back in the ref parameters, in the CmdDebug record p and in a short
 * error code.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Writes the three user-defined type code values (A, B, C) for type code tt, in order A,
        /// B, C. On the ASCII path the error code of the first failing step is returned. On the
        /// Modbus path only the error code of the last step, C, is returned, so a failure on A or
        /// B is overwritten by a later success.
        /// </summary>
        public static short SetUserDefineTypeCode(CIO io, ref CmdDebug p,
            byte tt, string hexA, string hexB, string hexC)
        {
            // timeout and resptime are filled in by the transport calls through ref. errcode is
            // reused by all three steps, so each step's result replaces the previous one unless it
            // is saved first.
            short errcode = 0, timeout = 0, resptime = 0;

            // The command type is set before the switch. The Modbus branch later replaces p, so
            // there this setting only lasts until the branch starts.
            p.cmdType = (int)CmdType.WRITE;

            // The Modbus group (ETN8/USB8/COM8) builds binary register writes. Any other protocol
            // value does nothing and returns CANT_APPLY_NOW.
            switch (io.useProtocol)
            {
                case (int)Document.ProtocolType.NET:
                case (int)Document.ProtocolType.COM:
                    // cmdstr stays empty unless the module is DCON. res is shared by steps A, B
                    // and C and is not cleared between them.
                    string cmdstr = string.Empty, res = string.Empty;
                    p.cmdName = "USER_DEFINE_TYPE_A";
                    // Example: netAddress 0x01, tt 0x72, hexA "0000ABCD" gives
                    // "@01SAT72C0000ABCD". hexA is inserted as given, with no length check or
                    // padding.
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}SAT{1:X2}C{2}", io.netAddress, tt, hexA);
                    else
                    {/* Not implemented in this version. */}
                    // p.cmd is the text doDCONCmd sends, and it is also what the caller sees in
                    // the debug record.
                    p.cmd = cmdstr;
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIdx = -1;
                        // Substring(3) drops the '@' and the two address digits. In the example
                        // above, cmdValue becomes "SAT72C0000ABCD", which is what goes into the
                        // offline list.
                        string cmdValue = cmdstr.Substring(3);
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                        // The first character's code is passed as two hex digits, which is "40"
                        // for '@'. The description key ties the entry to this type code and slot,
                        // for example "T72_USER_DEFINE_VALUE_A".
                        io.SetCmd(ref cmdIdx, string.Format("{0:X2}", Convert.ToByte(cmdstr[0])),
                            descr, cmdValue, ref res);
                        // SetCmd reports through cmdIdx whether an entry was stored. A negative
                        // index means the list had no place for this command.
                        if (cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                    }
                    // When the port is online, the live reply replaces whatever result the offline
                    // list gave. When offline, the list result and the res that SetCmd returned
                    // stand.
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    // Only a transport success is checked further. The device acknowledges with a
                    // reply that starts with '!', and any other first character counts as an error
                    // response.
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                    }

                    // A's outcome is saved here because the B and C steps reuse errcode.
                    short errA = errcode;
                    // Step B repeats step A with the "SBT" command and the _B description.
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}SBT{1:X2}C{2}", io.netAddress, tt, hexB);
                    else
                    {/* Not implemented in this version. */}
                    // p.cmdName is set after p.cmd here, unlike step A. Both are set before
                    // anything is sent, so the order has no effect.
                    p.cmd = cmdstr;
                    p.cmdName = "USER_DEFINE_TYPE_B";
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIdx = -1;
                        string cmdValue = cmdstr.Substring(3);
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                        io.SetCmd(ref cmdIdx, string.Format("{0:X2}", Convert.ToByte(cmdstr[0])),
                            descr, cmdValue, ref res);
                        if (cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                    }
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                    }

                    // B's outcome is saved for the final priority check.
                    short errB = errcode;
                    p.cmdName = "USER_DEFINE_TYPE_C";
                    // Step C follows the same pattern with "SCT" and the _C description. Its
                    // result is left in errcode.
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}SCT{1:X2}C{2}", io.netAddress, tt, hexC);
                    else
                    {/* Not implemented in this version. */}
                    p.cmd = cmdstr;
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIdx = -1;
                        string cmdValue = cmdstr.Substring(3);
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                        io.SetCmd(ref cmdIdx, string.Format("{0:X2}", Convert.ToByte(cmdstr[0])),
                            descr, cmdValue, ref res);
                        if (cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                    }
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                    }
                    // The final code is the first non-success in the order A, B, C. If all three
                    // succeed, NO_ERROR from C is returned.
                    if (errA != (short)Document.ErrorCode.NO_ERROR)
                        errcode = errA;
                    else if (errB != (short)Document.ErrorCode.NO_ERROR)
                        errcode = errB;
                    break;
                case (int)Document.ProtocolType.ETN8:
                case (int)Document.ProtocolType.USB8:
                case (int)Document.ProtocolType.COM8:
                    // val holds the 32-bit value. lowhalf and finishhalf are its lower and upper
                    // 16 bits, and the four byte variables are those halves split into high and
                    // low bytes.
                    uint val = 0;
                    ushort lowhalf = 0, finishhalf = 0;
                    byte lowloc, lowhi, finishloc, finishhi;
                    byte[] cmdcontent;
                    byte[] responsestr = new byte[1024];
                    ushort func = 0;
                    ushort start = 0;

                    // A fresh CmdDebug is created for each step. Because p is passed by ref, the
                    // caller ends up with the record of step C only.
                    p = new CmdDebug(string.Empty);
                    p.cmdType = (int)CmdType.WRITE;
                    
                    /* ADA */
                    p.cmdName = "USER_DEFINED_TYPE_A";
                    // Convert.ToUInt32 with base 16 accepts the "0x" prefix. Example: hexA
                    // "12345678" gives val 0x12345678.
                    val = Convert.ToUInt32("0x" + hexA, 16);
                    lowhalf = (ushort)(val % 65536);
                    lowloc = (byte)((lowhalf / 256) & 0xFF);
                    lowhi = (byte)((lowhalf % 256) & 0xFF);
                    finishhalf = (ushort)(val / 65536);
                    finishloc = (byte)((finishhalf / 256) & 0xFF);
                    finishhi = (byte)((finishhalf % 256) & 0xFF);
                    // GetModbusCmd is asked for a mapping for index tt-0x70 covering 2 registers.
                    // When it returns true, it supplies func and start for the ModFun call. When
                    // it returns false, a raw frame is built here instead.
                    if(!ModbusTool.GetModbusCmd(io, ref p,
                        (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        // The missing mapping is logged under the module ID before the fallback
                        // frame is built.
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        // The fallback frame is a write-multiple-registers request: address,
                        // function, a start register with high byte 03, a register count of 2, a
                        // byte count of 4, then four data bytes.
                        func = (ushort)ModbusFunc.WRITE_MULTIPLE_REG;

                        // Example with tt 0x72: the register low byte is (0x72-0x70)*2 = 0x04, so
                        // the start register is 0x0304. tTH8 receives the low word first ("56 78
                        // 12 34"), while other modules receive the high word first ("12 34 56
                        // 78").
                        if (io.module.ID == "tTH8")
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2,
                                lowloc, lowhi, finishloc, finishhi);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2,
                                finishloc, finishhi, lowloc, lowhi);
                        // The spaced hex text in p.cmd is turned into the bytes that are sent, and
                        // its length is passed to doModbusCmd.
                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        // doModbusCmd fills responsestr. The timeout value it returns is then used
                        // as the length argument when the reply is rendered as text.
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        // Both the success and the failure branch store the response time and
                        // reply text, so the debug record shows a failed exchange as well.
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        // The register is start + (tt-0x70)*2. The final flag passed to
                        // modWriteLong is true only for module "7005".
                        if (io.module.ID == "7005")
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, true);
                        else
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, false);
                    }

                    /* ADB */
                    p = new CmdDebug(string.Empty);
                    // Step B converts hexB in the same way as step A.
                    p.cmdType = (int)CmdType.WRITE;
                    p.cmdName = "USER_DEFINED_TYPE_B";
                    val = Convert.ToUInt32("0x" + hexB, 16);
                    lowhalf = (ushort)(val % 65536);
                    lowloc = (byte)((lowhalf / 256) & 0xFF);
                    lowhi = (byte)((lowhalf % 256) & 0xFF);
                    finishhalf = (ushort)(val / 65536);
                    finishloc = (byte)((finishhalf / 256) & 0xFF);
                    finishhi = (byte)((finishhalf % 256) & 0xFF);
                    if (!ModbusTool.GetModbusCmd(io, ref p,
                    (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        // The B fallback uses the same layout as A, with 0x20 added to the
                        // register low byte. For tt 0x72 that is 0x24, or register 0x0324.
                        if (io.module.ID == "tTH8")
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2 + 0x20,
                                lowloc, lowhi, finishloc, finishhi);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2 + 0x20,
                                finishloc, finishhi, lowloc, lowhi);
                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "7005")
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, true);
                        else
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, false);
                    }

                    /* ADC */
                    p = new CmdDebug(string.Empty);
                    p.cmdType = (int)CmdType.WRITE;
                    p.cmdName = "USER_DEFINED_TYPE_C";
                    // Step C converts hexC in the same way.
                    val = Convert.ToUInt32("0x" + hexC, 16);
                    lowhalf = (ushort)(val % 65536);
                    lowloc = (byte)((lowhalf / 256) & 0xFF);
                    lowhi = (byte)((lowhalf % 256) & 0xFF);
                    finishhalf = (ushort)(val / 65536);
                    finishloc = (byte)((finishhalf / 256) & 0xFF);
                    finishhi = (byte)((finishhalf % 256) & 0xFF);
                    if (!ModbusTool.GetModbusCmd(io, ref p,
                    (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        // The C fallback adds 0x40 to the register low byte. For tt 0x72 that is
                        // 0x44, or register 0x0344.
                        if (io.module.ID == "tTH8")
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2 + 0x40,
                                lowloc, lowhi, finishloc, finishhi);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress, func, (tt - 0x70) * 2 + 0x40,
                                finishloc, finishhi, lowloc, lowhi);
                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "7005")
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, true);
                        else
                            errcode = ModFun.modWriteLong(io, ref p,
                                (ushort)(start + ((tt - 0x70) * 2)), val, false);
                    }

                    // In the Modbus branch the return value is the error code of step C only.
                    break;
                default:
                    // The protocol has no user-defined type code support, so nothing is sent.
                    errcode = (short)Document.ErrorCode.CANT_APPLY_NOW;
                    break;
            }
            // errcode holds whichever result the selected branch left.
            return errcode;
        }

        /// <summary>
        /// Get the USER_DEFINE_TYPE_A,B, & C value
        /// </summary>
        /// <param name="io">Port I/O</param>
        /// <param name="p">Command process</param>
        /// <param name="tt">the command type</param>
        /// <param name="hexA">HEX string A</param>
        /// <param name="hexB">HEX string B</param>
        /// <param name="hexC">HEX string C</param>
        public static short GetUserDefineTypeCode(CIO io, ref CmdDebug p, byte tt, ref string hexA, ref string hexB, ref string hexC)
        {
            // These are shared by all steps. cmdIdx and cmdValue carry offline-list lookups, and
            // res carries each reply or synthesized reply.
            short timeout = 0, resptime = 0, errcode = 0;
            int cmdIdx = -1;
            string cmdValue = string.Empty;
            string res = string.Empty;

            // As in the setter, p's fields are set before the protocol dispatch, and the Modbus
            // branch replaces p.
            p.cmdType = (int)CmdType.READ;
            switch (io.useProtocol)
            {
                case (int)Document.ProtocolType.NET:
                case (int)Document.ProtocolType.COM:
                    string cmdstr = string.Empty, addr = string.Empty, value = string.Empty;
                    p.cmdName = "USER_DEFINE_TYPE_A";
                    // Example: netAddress 0x01, tt 0x72 gives the query "@01GAT72".
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}GAT{1:X2}", io.netAddress, tt);
                    else
                    {/* Not implemented in this version. */}
                    p.cmd = cmdstr;
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        // Offline list lookup: if a stored entry exists for this key, a reply is
                        // synthesized from it so that the parsing below works the same as for a
                        // live reply.
                        cmdIdx = -1;
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                        cmdValue = io.GetCmd(descr, ref cmdIdx);
                        if (cmdValue == string.Empty || cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                        {
                            // The two hex digits just before the entry's last character are
                            // converted to a character. That character becomes the first character
                            // of the synthesized reply, so it is what the '!' check below
                            // examines.
                            addr = Convert.ToChar(Convert.ToByte(cmdValue.Substring(cmdValue.Length - 3, 2), 16)).ToString();
                            // The 8 value digits start at index 8 of the stored entry. For
                            // "40SAT72C0000ABCD" followed by three trailing characters, they are
                            // "0000ABCD".
                            value = cmdValue.Substring(0x8, 8);
                            // This builds a reply shaped like a live one: one status character,
                            // two address digits, then the 8 value digits.
                            res = string.Format("{0}{1:X2}{2}", addr, io.netAddress, value);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                    }
                    // Online, the device reply replaces the synthesized one.
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                        else
                        {
                            // Characters 3 to 10 of the reply are the value. hexA is assigned only
                            // on a '!' reply, so on any failure the caller's hexA is left as it
                            // was.
                            hexA = res.Substring(0x3, 8);
                            // Add for the Off-Line function
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIdx = -1;
                                string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                                cmdValue = io.GetCmd(descr, ref cmdIdx);
                                // sValue1 is the reply without the status character and address,
                                // which is the 8 value digits.
                                string sValue1 = res.Substring(3);
                                string sValue2 = "40SAT" + string.Format("{0:X2}", tt) + "C" + sValue1 + "21F";
                                string sResult = io.UpdateCmd(ref cmdIdx, descr, sValue2);
                                // The description becomes something like "[72h]0000ABCDh" for tt
                                // 0x72.
                                io.UpdateDescr(ref io, descr, string.Concat("[", tt.ToString("X2"),
                                    "h]", hexA, "h"));
                            }
                        }
                    }

                    // Step B repeats the query with "GBT", the _B offline key and hexB.
                    p.cmdName = "USER_DEFINE_TYPE_B";
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}GBT{1:X2}", io.netAddress, tt);
                    else
                    {/* Not implemented in this version. */}
                    p.cmd = cmdstr;
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIdx = -1;
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                        cmdValue = io.GetCmd(descr, ref cmdIdx);
                        if (cmdValue == string.Empty || cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                        {
                            addr = Convert.ToChar(Convert.ToByte(cmdValue.Substring(cmdValue.Length - 3, 2), 16)).ToString();
                            value = cmdValue.Substring(0x8, 8);
                            res = string.Format("{0}{1:X2}{2}", addr, io.netAddress, value);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                    }
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                        else
                        {
                            hexB = res.Substring(0x3, 8);
                            // Add for the Off-Line function
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIdx = -1;
                                string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                                cmdValue = io.GetCmd(descr, ref cmdIdx);
                                string sValue1 = res.Substring(3);
                                string sValue2 = "40SBT" + string.Format("{0:X2}", tt) + "C" + sValue1 + "21F";
                                string sResult = io.UpdateCmd(ref cmdIdx, descr, sValue2);
                                io.UpdateDescr(ref io, descr, string.Concat("[", tt.ToString("X2"),
                                    "h]", hexB, "h"));
                            }
                        }
                    }

                    // Step C repeats it with "GCT", the _C key and hexC.
                    p.cmdName = "USER_DEFINE_TYPE_C";
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                        cmdstr = string.Format("@{0:X2}GCT{1:X2}", io.netAddress, tt);
                    else
                    {/* Not implemented in this version. */}
                    p.cmd = cmdstr;
                    // Add for the Off-Line function
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIdx = -1;
                        string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                        cmdValue = io.GetCmd(descr, ref cmdIdx);
                        if (cmdValue == string.Empty || cmdIdx < 0)
                            errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                        else
                        {
                            addr = Convert.ToChar(Convert.ToByte(cmdValue.Substring(cmdValue.Length - 3, 2), 16)).ToString();
                            value = cmdValue.Substring(0x8, 8);
                            res = string.Format("{0}{1:X2}{2}", addr, io.netAddress, value);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                    }
                    if (!io.isOffline)
                    {
                        errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                    }
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        p.responseTime = resptime;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                        }
                        else
                        {
                            hexC = res.Substring(0x3, 8);
                            // Add for the Off-Line function
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIdx = -1;
                                string descr = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                                cmdValue = io.GetCmd(descr, ref cmdIdx);
                                string sValue1 = res.Substring(3);
                                string sValue2 = "40SCT" + string.Format("{0:X2}", tt) + "C" + sValue1 + "21F";
                                string sResult = io.UpdateCmd(ref cmdIdx, descr, sValue2);
                                io.UpdateDescr(ref io, descr, string.Concat("[", tt.ToString("X2"),
                                    "h]", hexC, "h"));
                            }
                        }
                    }
                    // Only step C's error code reaches the caller on this path. A and B show their
                    // outcome only through whether hexA and hexB were updated.
                    break;
                case (int)Document.ProtocolType.ETN8:
                case (int)Document.ProtocolType.USB8:
                case (int)Document.ProtocolType.COM8:
                    byte[] cmdcontent;
                    byte[] responsestr = new byte[1024];
                    ushort func = 0;
                    ushort start = 0;
                    uint valA = 0, valB = 0, valC = 0;

                    // A new record replaces the caller's p, so the caller keeps the record of step
                    // C.
                    p = new CmdDebug(string.Empty);
                    p.cmdType = (int)CmdType.READ;

                    /* ADA */
                    p.cmdName = "USER_DEFINED_TYPE_A";
                    // func and start are given defaults first, and GetModbusCmd may then replace
                    // them by ref.
                    func = (ushort)ModbusFunc.READ_MULTIPLE_REG;
                    start = (ushort)((tt - 0x70) * 2);
                    // On false, a raw read frame is built. On true, modReadLong reads at the
                    // mapped start plus (tt-0x70)*2.
                    if (!ModbusTool.GetModbusCmd(io, ref p,
                        (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        func = (ushort)ModbusFunc.READ_MULTIPLE_REG;
                        // Example: netAddress 0x01, tt 0x72 gives "01 <func> 03 04 00 02", which
                        // reads 2 registers starting at 0x0304.
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                            io.netAddress, func, (tt - 0x70) * 2);
                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            // In a read reply, bytes 0 to 2 are the address, function and byte
                            // count, so the four data bytes are at 3 to 6. tTH8 sends the low word
                            // first, so its two words are swapped back here to form the high-first
                            // hex string.
                            if (io.module.ID == "tTH8")
                                hexA = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x5], responsestr[0x6], responsestr[0x3], responsestr[0x4]);
                            else
                                hexA = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x3], responsestr[0x4], responsestr[0x5], responsestr[0x6]);
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        // The final flag passed to modReadLong is false for tTH8 and true for all
                        // other modules, which matches the word order used in the fallback.
                        if (io.module.ID == "tTH8")
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valA, false);
                        else
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valA, true);
                        // The value is zero-padded to 8 hex digits. For example, 0xABCD becomes
                        // "0000ABCD".
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                            hexA = string.Format("{0:X8}", valA);
                    }
                    // The description is updated whatever the outcome. If the read failed, it
                    // shows the hexA the caller passed in.
                    io.UpdateDescr(ref io, p.cmdName, string.Concat("[", tt.ToString("X2"),
                        "h]", hexA, "h"));

                    /* ADB */
                    p = new CmdDebug(string.Empty);
                    p.cmdType = (int)CmdType.READ;
                    p.cmdName = "USER_DEFINED_TYPE_B";
                    // Step B reads the same way as A, with 0x20 added in the fallback frame.
                    func = (ushort)ModbusFunc.READ_MULTIPLE_REG;
                    if (!ModbusTool.GetModbusCmd(io, ref p,
                        (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        // For tt 0x72 the register low byte is 0x24.
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                            io.netAddress, func, (tt - 0x70) * 2 + 0x20);
                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            if (io.module.ID == "tTH8")
                                hexB = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x5], responsestr[0x6], responsestr[0x3], responsestr[0x4]);
                            else
                                hexB = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x3], responsestr[0x4], responsestr[0x5], responsestr[0x6]);
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "tTH8")
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valB, false);
                        else
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valB, true);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                            hexB = string.Format("{0:X8}", valB);
                    }
                    // As with A, this runs whether or not the read succeeded.
                    io.UpdateDescr(ref io, p.cmdName, string.Concat("[", tt.ToString("X2"),
                        "h]", hexB, "h"));

                    /* ADC */
                    p = new CmdDebug(string.Empty);
                    p.cmdType = (int)CmdType.READ;
                    p.cmdName = "USER_DEFINED_TYPE_C";
                    func = (ushort)ModbusFunc.READ_MULTIPLE_REG;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                        io.netAddress, func, (tt - 0x70) * 2 + 0x40);
                    if (!ModbusTool.GetModbusCmd(io, ref p,
                        (short)(tt - 0x70), 2, ref func, ref start))
                    {
                        Document.TLog(io.module.ID, string.Concat(p.cmdName, " not supported"));

                        cmdcontent = Protocol.ModbusStrToByte(p.cmd);
                        responsestr = new byte[1024];
                        errcode = io.doModbusCmd(p, (short)cmdcontent.Length, cmdcontent,
                            ref timeout, responsestr, ref resptime);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            if (io.module.ID == "tTH8")
                                hexC = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x5], responsestr[0x6], responsestr[0x3], responsestr[0x4]);
                            else
                                hexC = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    responsestr[0x3], responsestr[0x4], responsestr[0x5], responsestr[0x6]);
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                            errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = resptime;
                            p.rec = Protocol.ModbusByteToStr(responsestr, timeout);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "tTH8")
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valC, false);
                        else
                            errcode = ModFun.modReadLong(io, ref p, func,
                                (ushort)(((tt - 0x70) * 2) + start), ref valC, true);
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                            hexC = string.Format("{0:X8}", valC);
                    }
                    // The description is updated even on failure, as for A and B.
                    io.UpdateDescr(ref io, p.cmdName, string.Concat("[", tt.ToString("X2"),
                        "h]", hexC, "h"));                    
                    // The return value is the error code of step C only.
                    break;
                default:
                    // Unsupported protocol: nothing is read and the ref values are left unchanged.
                    errcode = (short)Document.ErrorCode.CANT_APPLY_NOW;
                    break;
            }
            return errcode;
        }

        //==========  for DL-302 ==========
        public static short SetDL30xBuzzer(CIO io, ref CmdDebug p, short Interval)
        {
            // errcode is returned as is if no branch below changes it.
            short timeout = 0, resptime = 0, errcode = 0;
            
            p.cmdType = (int)CmdType.WRITE;

            // The same name serves as the debug label and as the offline-list key below.
            p.cmdName = "BUZZER_INTERVAL";

            // ASCII protocols work only for DCON modules. On Modbus protocols the value is written
            // to a fixed register.
            switch (io.useProtocol)
            {
                case (int)Document.ProtocolType.NET:
                case (int)Document.ProtocolType.COM:
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                    {
                        string cmdstr = string.Empty, res = string.Empty;
                        if (io.module.moduleType == (int)ICPModuleType.DCON)
                            cmdstr = string.Format("@{0:X2}BA{1:X2}", io.netAddress, Interval);
                        p.cmd = cmdstr;
                        // Add for the Off-Line function
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIdx = -1;
                            string cmdValue = string.Empty;
                            // The '@' and the address are dropped, so the offline list stores
                            // "BA64" for the example above.
                            cmdValue = cmdstr.Substring(0x3);
                            string descr = "BUZZER_INTERVAL";
                            // The first character's code ("40" for '@') is passed separately,
                            // under the fixed key "BUZZER_INTERVAL".
                            io.SetCmd(ref cmdIdx, string.Format("{0:X2}", Convert.ToByte(cmdstr[0])),
                                descr, cmdValue, ref res);
                            if (cmdIdx < 0)
                                errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                            else
                                errcode = (short)Document.ErrorCode.NO_ERROR;
                        }
                        // Online, the device reply decides the result. Offline, the SetCmd outcome
                        // stands.
                        if (!io.isOffline)
                        {
                            errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                        }
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            p.responseTime = resptime;
                            p.rec = res;
                            // The device accepts the command only if its reply starts with '!'.
                            if (res[0] != '!')
                            {
                                errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                            }
                        }
                    }
                    break;
                case (int)Document.ProtocolType.ETN8:
                case (int)Document.ProtocolType.USB8:
                case (int)Document.ProtocolType.COM8:
                    // The buzzer interval is held in register 0x1F0.
                    ushort start = 0x1F0;

                    start = 0x1F0;
                    // A single register write of Interval. Its error code is returned unchanged.
                    errcode = ModFun.modWriteInt(io, ref p, start, Interval);
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        errcode = (short)Document.ErrorCode.NO_ERROR;
                    }
                    break;
                default:
                    // Unsupported protocol: nothing is written.
                    errcode = (short)Document.ErrorCode.CANT_APPLY_NOW;
                    break;
            }
            return errcode;
        }
        
        /// <summary>
        /// Get the buzzer interval
        /// </summary>
        /// <param name="Interval">Buzzer Interval</param>
        public static short GetDL30xBuzzer(CIO io, ref CmdDebug p, ref short Interval)
        {
            // res is shared by the offline synthesis and the live reply.
            short timeout = 0, resptime = 0, errcode = 0;
            int cmdIdx = -1;
            string cmdValue = string.Empty, res = string.Empty;

            p.cmdType = (int)CmdType.READ;

            p.cmdName = "BUZZER_INTERVAL";

            switch (io.useProtocol)
            {
                case (int)Document.ProtocolType.NET:
                case (int)Document.ProtocolType.COM:
                    if (io.module.moduleType == (int)ICPModuleType.DCON)
                    {
                        string cmdstr = string.Empty, addr = string.Empty, value = string.Empty;
                        if (io.module.moduleType == (int)ICPModuleType.DCON)
                            cmdstr = string.Format("@{0:X2}BA", io.netAddress);

                        p.cmd = cmdstr;
                        cmdIdx = -1;

                        // Add for the Off-Line function
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            string descr = "BUZZER_INTERVAL";
                            // The entry looked up is the one stored under the fixed buzzer key.
                            cmdValue = io.GetCmd(descr, ref cmdIdx);
                            if (cmdValue == string.Empty || cmdIdx < 0)
                                errcode = (short)Document.ErrorCode.COMMAND_NOT_SUPPORTED;
                            else
                            {
                                // As in GetUserDefineTypeCode, the hex pair just before the last
                                // character becomes the synthesized reply's status character.
                                addr = Convert.ToChar(Convert.ToByte(cmdValue.Substring(cmdValue.Length - 3, 2), 16)).ToString();

                                // For a stored entry "40BA64" followed by three trailing
                                // characters, characters 4 and 5 are "64".
                                value = cmdValue.Substring(0x4, 2);
                                // The synthesized reply has the status character, two address
                                // digits, then the 2 interval digits, so it parses the same way as
                                // a live reply.
                                res = string.Format("{0}{1:X2}{2}", addr, io.netAddress, value);
                                errcode = (short)Document.ErrorCode.NO_ERROR;
                            }
                        }
                        if (!io.isOffline)
                        {
                            errcode = io.doDCONCmd(p, ref timeout, p.cmd, ref res, ref resptime);
                        }
                        if (errcode == (short)Document.ErrorCode.NO_ERROR)
                        {
                            p.responseTime = resptime;
                            p.rec = res;
                            if (res[0] != '!')
                            {
                                errcode = (short)Document.ErrorCode.ERROR_RESPONSE;
                            }
                            else
                            {
                                // Characters 3 and 4 are the interval in hex. For example, "64"
                                // gives 100.
                                Interval = Convert.ToInt16(res.Substring(3, 2), 16);

                                // Add for the Off-Line function
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    cmdIdx = -1;
                                    string descr = "BUZZER_INTERVAL";
                                    cmdValue = io.GetCmd(descr, ref cmdIdx);
                                    // value is the reply without its status character and address.
                                    value = res.Substring(3);
                                    cmdValue = "40" + "BA" + value + "21F";
                                    string sResult = io.UpdateCmd(ref cmdIdx, descr, cmdValue);
                                    // The description shows the interval in milliseconds, for
                                    // example "100ms".
                                    res = string.Concat(Interval.ToString(), "ms");
                                    io.UpdateDescr(ref io, descr, res);
                                }
                            }
                        }
                    }
                    break;
                case (int)Document.ProtocolType.ETN8:
                case (int)Document.ProtocolType.USB8:
                case (int)Document.ProtocolType.COM8:
                    ushort start = 0x1F0;
                    // id_DL30 is passed to modReadInt along with the register.
                    ushort id_DL30 = 0x03;
                    ushort ps = 0;

                    start = 0x1F0;
                    // Reads register 0x1F0 into ps as an unsigned 16-bit value.
                    errcode = ModFun.modReadInt(io, ref p, id_DL30, start, ref ps);
                    if (errcode == (short)Document.ErrorCode.NO_ERROR)
                    {
                        // The cast to short changes values above 32767 into negative numbers. The
                        // description is only updated after a successful read.
                        Interval = (short)ps;
                        res = string.Concat(Interval.ToString(), "ms");
                        io.UpdateDescr(ref io, p.cmdName, res);
                    }
                    break;
                default:
                    // Unsupported protocol: Interval is left unchanged.
                    errcode = (short)Document.ErrorCode.CANT_APPLY_NOW;
                    break;
            }
            return errcode;
        }
    }
}
