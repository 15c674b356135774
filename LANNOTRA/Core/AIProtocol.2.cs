/*
 * Sends commands that set and query a module's CJC enable flag, CJC offsets, CJC temperature and
 * per-channel temperature offsets. Each call chooses between text commands sent with io.doDCONCmd
 * (io.useProtocol -1 or 0) and Modbus frames, which are either hex strings sent with
 * io.doModbusCmd or ModFun helpers driven by ModbusTable entries. Each method fills the shared
 * CmdDebug p with a command name, command text, reply and response time, and returns a short
 * status that equals ECode.ERR_NoError on success. When io keeps an offline command list, setters
 * store their command text there and getters build a reply from the stored line, so an offline
 * module still answers. In Modbus mode, every getter except GetCJCTemp sends its result back
 * through the matching setter while io.hasFinishFirstUpdate is false, and passes readable text to
 * io.UpdateDescr.
 */
namespace LANNOTRA
{
    using System;

    public static partial class AIProtocol
    {
        /// <summary>
        /// Writes CJCStatus to the module and returns a status. Text mode returns 12 when the reply
        /// does not start with '!', and a protocol outside -1..3 returns 13 without sending
        /// anything.
        /// </summary>
        public static short SetCJCStatus(CIO io, ref CmdDebug p, short CJCStatus)
        {
            short statusCode;
            short responseTime;
            short rspNum;
            statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            p.cmdType = 0xb;
            p.cmdName = "CJC_ENABLE_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string s;
                    string _rec;
                    s = string.Empty;
                    _rec = string.Empty;
                    // moduleType -1 gives the plain form, such as "~01C1" for netAddress 1 and
                    // CJCStatus 1. Any other type inserts 'S' and io.slotLocate after the address,
                    // such as "~01S3C1" for slot 3. The slot is formatted without a width.
                    if (io.module.moduleType == -1)
                    {
                        s = string.Format("~{0:X2}C{1:X1}", io.netAddress, CJCStatus);
                    }
                    else
                    {
                        s = string.Format("~{0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, CJCStatus);
                    }
                    p.cmd = s;
                    // In this method the offline list is written only while the module is offline.
                    // SetCmd receives the hex code of the leading character ("7E" for '~') and the
                    // text after the first three characters, such as "C1" from "~01C1".
                    if (io.hasOfflineCmdList && io.isOffline)
                    {
                        int findIndex;
                        string cmdThis;
                        findIndex = -1;
                        cmdThis = s.Substring(3);
                        io.SetCmd(ref findIndex, string.Format("{0:X2}", Convert.ToByte(s[0])), "CJC_ENABLE_STATUS", cmdThis, ref _rec);
                        // A negative findIndex after SetCmd means no list entry was written, and
                        // the method then returns 15.
                        if (findIndex < 0)
                        {
                            rspNum = 15;
                        }
                        else
                        {
                            rspNum = (short)ECode.ERR_NoError;
                        }
                    }
                    // When the module is online, the device exchange replaces both the reply and
                    // the status left by the offline list.
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        // Success needs a reply whose first character is '!'. Because the first
                        // character is read directly, the reply must be non-empty whenever rspNum
                        // is zero.
                        if (_rec[0] != '!')
                        {
                            rspNum = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        ushort offset;
                        ushort parm;
                        // 70 serves as a sentinel. If ModbusTable.GetModbus leaves offset at 70,
                        // the raw frame below is built. Otherwise the table's parm is used as a
                        // coil address through ModFun. A false return is only logged, and
                        // execution continues with whatever offset then holds.
                        offset = 70;
                        parm = 0;
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        if (offset == 70)
                        {
                            // Example: netAddress 1 and CJCStatus 1 give "01 46 2E 00 01", because
                            // 70 prints as hex 46.
                            p.cmd = string.Format("{0:X2} {1:X2} 2E 00 {2:X2}", io.netAddress, offset, CJCStatus);
                            byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rspByte = new byte[1024];
                            // The value is copied into io.rtuDO at index 267 before the frame is
                            // sent, whether or not the exchange later succeeds.
                            io.rtuDO[267] = (byte)CJCStatus;
                            rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                            // p.responseTime and p.rec are filled on both outcomes. Only the
                            // status tells the caller whether the write succeeded.
                            if (rspNum == (short)ECode.ERR_NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                                rspNum = (short)ECode.ERR_NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                            }
                        }
                        else if (CJCStatus == 0)
                        {
                            // Table path: a CJCStatus of zero clears the coil at parm, and any
                            // nonzero value sets it.
                            rspNum = ModFun.modWriteSingleCoil(io, ref p, parm, false);
                        }
                        else
                        {
                            rspNum = ModFun.modWriteSingleCoil(io, ref p, parm, true);
                        }
                        break;
                    }
                default:
                    // An io.useProtocol outside -1..3 sends nothing and returns 13.
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Reads the enable flag into CJCStatus. Any io.useProtocol below 1 takes the text branch
        /// and anything else takes the Modbus branch, so this getter has no unsupported-protocol
        /// result.
        /// </summary>
        public static short GetCJCStatus(CIO io, ref CmdDebug p, ref short CJCStatus)
        {
            short statusCode;
            short responseTime;
            short rspNum;
            int findIndex;
            string cmdThis;
            string tempTxt;
            string cmdLine;
            statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            findIndex = -1;
            cmdThis = string.Empty;
            tempTxt = string.Empty;
            cmdLine = string.Empty;
            p.cmdType = 10;
            p.cmdName = "CJC_ENABLE_STATUS";
            if (io.useProtocol < 1)
            {
                var s = string.Empty;
                var _rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The query is the setter's command without the value: "~01C" for netAddress
                    // 1, or "~01S3C" for slot 3. Here the slot is formatted as hex.
                    s = string.Format("~{0:X2}C", io.netAddress);
                }
                else
                {
                    s = string.Format("~{0:X2}S{1:X1}C", io.netAddress, io.slotLocate);
                }
                p.cmd = s;
                // The offline lookup runs whenever a list exists and the module is not remote8K,
                // even while online. In that case doDCONCmd then overwrites the reply built here.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    findIndex = -1;
                    cmdLine = io.GetCmd("CJC_ENABLE_STATUS", ref findIndex);
                    if ((cmdLine == string.Empty) || (findIndex < 0))
                    {
                        // An empty line or a negative index from GetCmd gives 15. If the module is
                        // also offline, that status is returned.
                        rspNum = 15;
                    }
                    else
                    {
                        // Stored lines look like "7EC121F" (see the rebuild below). The two
                        // characters before the last one, "21", parse as hex 0x21, which is '!'.
                        // Substring(3,1) takes the stored digit "1", so _rec becomes "!011" for
                        // netAddress 1.
                        tempTxt = Convert.ToChar(Convert.ToByte(cmdLine.Substring(cmdLine.Length - 3, 2), 16)).ToString();
                        cmdThis = cmdLine.Substring(3, 1);
                        _rec = string.Format("{0}{1:X2}{2}", tempTxt, io.netAddress, cmdThis);
                        rspNum = 0;
                    }
                }
                if (false == io.isOffline)
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                }
                if (rspNum == (short)ECode.ERR_NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = _rec;
                    if (_rec[0] == '!')
                    {
                        // The fourth reply character is parsed as a decimal number, so "!011"
                        // gives 1. A non-digit makes Convert.ToInt16 throw FormatException.
                        CJCStatus = (short)Convert.ToInt16(_rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                        {
                            findIndex = -1;
                            cmdLine = io.GetCmd("CJC_ENABLE_STATUS", ref findIndex);
                            var cmd = _rec.Substring(3);

                            // The stored line is rebuilt from the hex of '~', the 'C' command
                            // letter, the reply text after the address, and a trailing "21F" that
                            // the lookup above turns back into '!'. For example, reply "!011"
                            // gives "7EC121F".
                            cmdLine = string.Format("7EC{0}21F", cmd);
                            io.UpdateCmd(ref findIndex, "CJC_ENABLE_STATUS", cmdLine);

                            // The status value indexes Var.checksumStr to get the description
                            // text. It must therefore lie within that array's bounds.
                            string s1 = Var.checksumStr[CJCStatus];
                            io.UpdateDescr(ref io, "CJC_ENABLE_STATUS", s1);
                        }
                        rspNum = 0;
                    }
                    else
                    {
                        rspNum = 12;
                    }
                }
            }
            else                                                                    /* for RTU mode */
            {
                ushort offset;
                ushort parm;
                offset = 70;
                parm = 0;
                tempTxt = string.Empty;
                if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                if (offset == 70)
                {
                    // The read frame follows the same sentinel rule as SetCJCStatus, for example
                    // "01 46 2D 00" for netAddress 1. The flag is then taken from byte 3 of the
                    // response.
                    p.cmd = string.Format("{0:X2} {1:X2} 2D 00", io.netAddress, offset);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rspByte = new byte[1024];
                    rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        CJCStatus = (short)rspByte[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                        rspNum = (short)ECode.ERR_NoError;
                        // The description is looked up in Var.checksumStr by the byte just read,
                        // so any byte outside that array's range would throw here.
                        string s2 = Var.checksumStr[CJCStatus];
                        io.UpdateDescr(ref io, p.cmdName, s2);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                    }
                }
                else
                {
                    byte[] ary = new byte[1];
                    // Table path: one coil is read through ModFun.modReadCoils into a one-byte
                    // buffer, and that byte becomes the status.
                    rspNum = ModFun.modReadCoils(io, ref p, offset, parm, 1, 1, ary);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        CJCStatus = (short)ary[0];
                        string s3 = Var.checksumStr[CJCStatus];
                        io.UpdateDescr(ref io, p.cmdName, s3);
                    }
                }

                /* 
                 * Update CJC_ENABLE_STATUS SET CMD, after update finish.
                 * In development of UDP.NET dll, defined CMD list, has no CJC_ENABLE_STATUS SET CMD.
                 * For some X68 of API, CJC_ENABLE_STATUS dialog no work.                
                 */
                if (false == io.hasFinishFirstUpdate)
                {
                    // While io.hasFinishFirstUpdate is false, the value just read is passed back
                    // through SetCJCStatus with a fresh "SET" CmdDebug. p.needUpdateSetCmd is
                    // raised only for that call. This runs even after a failed read, using
                    // CJCStatus as it then stands, and the setter's status is discarded.
                    p.needUpdateSetCmd = true;
                    CmdDebug pt = new CmdDebug("SET");
                    AIProtocol.SetCJCStatus(io, ref pt, CJCStatus);
                    p.needUpdateSetCmd = false;
                }
            }
            return rspNum;
        }

        /// <summary>
        /// Writes a CJC offset for the whole module (chIndex -1) or for one channel, and returns a
        /// status. Text commands carry an explicit sign followed by four hex digits of the
        /// magnitude.
        /// </summary>
        public static short SetCJCOffset(CIO io, ref CmdDebug p, short chIndex, short CJCOffset)
        {
            short statusCode;
            short responseTime;
            short rspNum;
            int findIndex;
            statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            findIndex = -1;
            p.cmdType = 11;
            // p.cmdName comes from Var.CHStr for channels, while the offline-list name further
            // down is built separately as "CH{n}_CJC_OFFSET" with n in decimal.
            if (chIndex == -1)
            {
                p.cmdName = "MODULE_CJC_OFFSET";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";
            }
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string s;
                    string _rec;
                    s = string.Empty;
                    _rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        if (chIndex == -1)
                        {
                            // Plain form examples for netAddress 1: an offset of 300 gives
                            // "$019+012C", and -25 gives "$019-0019". Per channel the channel
                            // suffix follows, so -25 on channel 2 is "$019-0019C2". Math.Abs
                            // throws OverflowException for -32768.
                            if (CJCOffset >= 0)
                            {
                                s = string.Format("${0:X2}9+{1:X4}", io.netAddress, CJCOffset & 0xffff);
                            }
                            else
                            {
                                s = string.Format("${0:X2}9-{1:X4}", io.netAddress, Math.Abs(CJCOffset) & 0xffff);       /* 负数运算特殊处理 */
                            }
                        }
                        else
                        {
                            if (CJCOffset >= 0)
                            {
                                s = string.Format("${0:X2}9+{1:X4}C{2:X1}", io.netAddress, CJCOffset & 0xffff, chIndex);
                            }
                            else
                            {
                                s = string.Format("${0:X2}9-{1:X4}C{2:X1}", io.netAddress, Math.Abs(CJCOffset) & 0xffff, chIndex);       /* 负数运算特殊处理 */
                            }
                        }
                    }
                    else
                    {
                        // In the slot form the channel comes before the '9' rather than after the
                        // value. For example, slot 3, channel 2 and offset -25 give
                        // "$01S3C29-0019".
                        if (chIndex == -1)
                        {
                            if (CJCOffset >= 0)
                            {
                                s = string.Format("${0:X2}S{1:X1}9+{2:X4}", io.netAddress, io.slotLocate, CJCOffset & 0xffff);
                            }
                            else
                            {
                                s = string.Format("${0:X2}S{1:X1}9-{2:X4}", io.netAddress, io.slotLocate, Math.Abs(CJCOffset) & 0xffff);       /* 负数运算特殊处理 */
                            }
                        }
                        else
                        {
                            if (CJCOffset >= 0)
                            {
                                s = string.Format("${0:X2}S{1:X1}C{2:X1}9+{3:X4}", io.netAddress, io.slotLocate, chIndex, CJCOffset & 0xffff);
                            }
                            else
                            {
                                s = string.Format("${0:X2}S{1:X1}C{2:X1}9-{3:X4}", io.netAddress, io.slotLocate, chIndex, Math.Abs(CJCOffset) & 0xffff);       /* 负数运算特殊处理 */
                            }
                        }
                    }
                    p.cmd = s;
                    // SetCmd receives "24" (the hex of '$'), the list name, and the text after the
                    // first three characters, such as "9-0019". A negative findIndex afterwards
                    // gives 15.
                    if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                    {
                        findIndex = -1;
                        string cmdThis = s.Substring(3);
                        string sTemp = string.Empty;
                        if (chIndex == -1)
                        {
                            sTemp = "MODULE_CJC_OFFSET";
                        }
                        else
                        {
                            sTemp = string.Format("CH{0}_CJC_OFFSET", chIndex);
                        }
                        io.SetCmd(ref findIndex, string.Format("{0:X2}", Convert.ToByte(s[0])), sTemp, cmdThis, ref _rec);
                        if (findIndex < 0)
                        {
                            rspNum = 15;
                        }
                        else
                        {
                            rspNum = (short)ECode.ERR_NoError;
                        }
                    }
                    // When online, the device exchange overrides the offline status. A reply must
                    // start with '!' or the result is 12.
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        if (_rec[0] != '!')
                        {
                            rspNum = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        short setData;
                        ushort offset;
                        ushort parm;
                        setData = 0;
                        offset = 70;
                        parm = 0;
                        // The sentinel and logging rules match SetCJCStatus. A false return from
                        // GetModbus does not stop the write.
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        setData = CJCOffset;
                        if (offset == 70)
                        {
                            if (chIndex == -1)
                            {
                                // Module-wide values are copied into io.rtuAO at index 490 and
                                // sent in both bytes, so -25 becomes "01 46 2C 00 FF E7".
                                io.rtuAO[490] = setData;
                                p.cmd = string.Format("{0:X2} {1:X2} 2C 00 {2:X2} {3:X2}", io.netAddress, offset, (setData >> 8) & 0xff, setData & 0xff);
                            }
                            else
                            {
                                // Channel values are copied into io.rtuAO at 352 + chIndex. The
                                // frame uses chIndex + 128 as its channel byte, so channel 0
                                // becomes 80.
                                io.rtuAO[352 + chIndex] = setData;
                                // IDs containing "7019" send both bytes of a channel value. Other
                                // IDs send 00 and the low byte only, so -25 goes out as "00 E7".
                                if (io.module.ID.IndexOf("7019") >= 0)
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 2C {2:X2} {3:X2} {4:X2}", io.netAddress, offset, chIndex + 128, (setData >> 8) & 0xff, setData & 0xff);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 2C {2:X2} 00 {3:X2}", io.netAddress, offset, chIndex + 128, setData & 0xff);
                                }
                            }
                            byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rspByte = new byte[1024];
                            rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                            if (rspNum == (short)ECode.ERR_NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                                rspNum = (short)ECode.ERR_NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                            }
                        }
                        else
                        {
                            // Table path: negative values are sign-extended from their low byte,
                            // so -25 becomes 0xFFE7, which is -25 again. A non-negative value
                            // keeps only its low byte, so 300 is written as 44.
                            if (setData < 0)
                            {
                                rspNum = ModFun.modWriteInt(io, ref p, parm, (short)((0xff00) | (setData & 0xff)));
                            }
                            else
                            {
                                rspNum = ModFun.modWriteInt(io, ref p, parm, (short)(setData & 0xff));
                            }
                        }
                        break;
                    }
                default:
                    // An io.useProtocol outside -1..3 sends nothing and returns 13.
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Reads a module or channel CJC offset into a float. The raw integer is scaled to tenths
        /// or hundredths depending on the protocol path, io.slotComportNumber and the module ID.
        /// </summary>
        public static short GetCJCOffset(CIO io, ref CmdDebug p, short chIndex, ref float CJCOffset)
        {
            short responseTime;
            short rspNum;
            int findIndex;
            var tempTxt = string.Empty;
            string cmdThis = string.Empty;
            string cmdLine = string.Empty;
            short statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            findIndex = -1;
            tempTxt = string.Empty;
            p.cmdType = 10;
            if (chIndex == -1)
            {
                p.cmdName = "MODULE_CJC_OFFSET";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";
            }
            if (io.useProtocol < 1)
            {
                var s = string.Empty;
                var _rec = string.Empty;
                // Query forms for netAddress 1: "$019" module-wide and "$019C2" for channel 2. The
                // slot forms are "$01S39" and "$01S3C29".
                if (io.module.moduleType == -1)
                {
                    if (chIndex == -1)
                    {
                        s = string.Format("${0:X2}9", io.netAddress);
                    }
                    else
                    {
                        s = string.Format("${0:X2}9C{1:X1}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (chIndex == -1)
                    {
                        s = string.Format("${0:X2}S{1:X1}9", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        s = string.Format("${0:X2}S{1:X1}C{2:X1}9", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = s;
                // The offline lookup runs whenever a list exists and the module is not remote8K,
                // and an online exchange then replaces its result. A missing line or negative
                // index gives 15.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    findIndex = -1;
                    string s1 = string.Empty;
                    if (chIndex == -1)
                    {
                        s1 = "MODULE_CJC_OFFSET";
                    }
                    else
                    {
                        s1 = string.Format("CH{0}_CJC_OFFSET", chIndex);
                    }
                    cmdLine = io.GetCmd(s1, ref findIndex);                                //英文名字检索
                    if ((cmdLine == string.Empty) || (findIndex < 0))
                    {
                        rspNum = 15;
                    }
                    else
                    {
                        // From a stored line such as "249+001921F", hex "21" gives '!' and
                        // Substring(3,5) takes "+0019". _rec therefore becomes "!01+0019" for
                        // netAddress 1.
                        tempTxt = Convert.ToChar(Convert.ToByte(cmdLine.Substring(cmdLine.Length - 3, 2), 16)).ToString();    /* get this command checksum */
                        cmdThis = cmdLine.Substring(3, 5);
                        _rec = string.Format("{0}{1:X2}{2}", tempTxt, io.netAddress, cmdThis);
                        rspNum = 0;
                    }
                }
                if (false == io.isOffline)
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                }
                if (rspNum == (short)ECode.ERR_NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = _rec;
                    if (_rec[0] == '!')
                    {
                        // The four hex digits after the sign give the magnitude, so "!01+0019"
                        // yields 25. That becomes 0.25 in hundredths or 2.5 in tenths, and '-'
                        // negates it. Any other sign character leaves CJCOffset unchanged while
                        // still returning success.
                        var sCJC = Convert.ToUInt16(_rec.Substring(4, 4), 16);

                        if (_rec.Substring(3, 1) == "+")
                        {
                            if (chIndex == -1)
                            {
                                // For a module-level offset, a positive slotComportNumber selects
                                // tenths and anything else selects hundredths, for either sign.
                                if (io.slotComportNumber > 0)   
                                {
                                    CJCOffset = (float)sCJC / 10F;
                                }
                                else
                                {
                                    CJCOffset = (float)sCJC / 100F;  //cjc offset
                                }
                            }
                            else if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                            {
                                CJCOffset = (float)sCJC / 100F;
                            }
                            else
                            {
                                CJCOffset = (float)sCJC / 10F;
                            }
                        }
                        else if (_rec.Substring(3, 1) == "-")
                        {
                            if (chIndex == -1)
                            {
                                if (io.slotComportNumber > 0)
                                {
                                    CJCOffset = (float)(sCJC * -1) / 10F;
                                }
                                else
                                {
                                    CJCOffset = (float)(sCJC * -1) / 100F;  //cjc offset
                                }
                            }
                            else if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                            {
                                CJCOffset = (float)(sCJC * -1) / 100F;
                            }
                            else
                            {
                                CJCOffset = (float)(sCJC * -1) / 10F;
                            }
                        }

                        if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                        {
                            findIndex = -1;
                            string sTemp = string.Empty;
                            if (chIndex == -1)
                            {
                                sTemp = "MODULE_CJC_OFFSET";
                            }
                            else
                            {
                                sTemp = string.Format("CH{0}_CJC_OFFSET", chIndex);
                            }
                            cmdLine = io.GetCmd(sTemp, ref findIndex);

                            var cmd = _rec.Substring(3);

                            // The stored line is rebuilt from the reply text after the address.
                            // Text "+0019" gives "249+001921F" module-wide, or "249+0019C221F" for
                            // channel 2, with the channel written in hex.
                            if (chIndex == -1)
                                cmdLine = string.Format("249{0}21F", cmd);
                            else
                                cmdLine = string.Format("249{0}C{1}21F", cmd, chIndex.ToString("X"));
                            io.UpdateCmd(ref findIndex, sTemp, cmdLine);

                            // The description stores the scaled float as formatted by the current
                            // culture.
                            string s1 = CJCOffset.ToString();
                            io.UpdateDescr(ref io, sTemp, s1);
                        }
                        rspNum = 0;
                    }
                    else
                    {
                        rspNum = 12;
                    }
                }
            }
            else                       /* for RTU mode */
            {
                ushort offset;
                ushort parm;
                short sCJC;
                offset = 70;
                // parm starts at 128 here, unlike the setter's 0. offset 70 is again the sentinel
                // that selects the raw frame.
                parm = 128;
                sCJC = 0;
                if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                if (offset == 70)
                {
                    if (chIndex == -1)
                    {
                        // The raw read frame is "01 46 2B 00" module-wide. For a channel, the last
                        // byte is chIndex + 128.
                        p.cmd = string.Format("{0:X2} {1:X2} 2B 00", io.netAddress, offset);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 2B {2:X2}", io.netAddress, offset, chIndex + 128);
                    }
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rspByte = new byte[1024];
                    rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        if (chIndex == -1)
                        {
                            // Bytes 3 and 4 form a big-endian signed 16-bit value, so FF E7 gives
                            // -25. Module-wide offsets are in hundredths, so this gives -0.25.
                            sCJC = (short)((rspByte[3] * 256) + rspByte[4]);            /* 2-bytes */
                            CJCOffset = (float)sCJC / 100F;
                        }
                        else if (io.module.ID.IndexOf("8018") >= 0)
                        {
                            sCJC = (short)((rspByte[3] * 256) + rspByte[4]);            /* 2-bytes */
                            // For IDs containing 8018, the divisor is the Var.gMEnginSize entry
                            // indexed by the channel's io.useAITypeCode. This check comes before
                            // the 7019/8019 check.
                            CJCOffset = (float)sCJC / (float)Var.gMEnginSize[(int)io.useAITypeCode[chIndex]];
                        }
                        else if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                        {
                            sCJC = (short)((rspByte[3] * 256) + rspByte[4]);            /* 2-bytes */
                            CJCOffset = (float)sCJC / (float)100;
                        }
                        else
                        {
                            // Other IDs read only byte 4, as a signed byte in tenths, so E7 gives
                            // -2.5.
                            sCJC = (short)rspByte[4];            /* 1-byte */
                            CJCOffset = (float)(sbyte)sCJC / (float)10;
                        }
                        string s3 = CJCOffset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, s3);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                        rspNum = (short)ECode.ERR_NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                    }
                }
                else
                {
                    // Table path: one register is read through ModFun.modReadInt. Only its low
                    // byte counts, taken as signed and scaled to tenths, so 0x00E7 gives -2.5.
                    sCJC = 0;
                    ushort ary;
                    ary = 0;
                    rspNum = ModFun.modReadInt(io, ref p, offset, parm, ref ary);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        sCJC = (short)ary;
                        CJCOffset = (float)(sbyte)sCJC / (float)10;
                        string s2 = CJCOffset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, s2);
                    }
                }

                /* 
                 * Update CJC like above, after update finish. 
                 * In development of UDP.NET dll, defined CMD list, has no CJC SET CMD.
                 * For some X68 of API, CJC offset or RTD source dialog no work.
                 * for 7019,Unit=0.01 degree C
                 */
                if (false == io.hasFinishFirstUpdate)
                {
                    // The replay passes sCJC, which is the raw integer read rather than the scaled
                    // float. sCJC stays 0 when the read failed, and the setter's status is
                    // ignored.
                    p.needUpdateSetCmd = true;
                    CmdDebug pt = new CmdDebug("SET");
                    AIProtocol.SetCJCOffset(io, ref pt, chIndex, sCJC);
                    p.needUpdateSetCmd = false;
                }
            }
            return rspNum;
        }

        /// <summary>
        /// Reads every channel's CJC offset in one register block through the Modbus table,
        /// whatever io.useProtocol is. CJCOffset must hold at least io.module.aiCh elements, and
        /// with aiCh zero the loop does nothing.
        /// </summary>
        public static short GetAllCJCOffset(CIO io, ref CmdDebug p, float[] CJCOffset)
        {
            int i;
            short rspNum;
            var tempTxt = string.Empty;
            i = 0;
            rspNum = 0;
            tempTxt = string.Empty;
            p.cmdType = 10;
            p.cmdName = "ALL_CJC_OFFSET";
            ushort offset;
            ushort parm;
            offset = 70;
            parm = 128;
            tempTxt = string.Empty;
            // A false return from GetModbus is only logged. The read still uses offset 70 and parm
            // 128 unless the table changed them.
            if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            short sCJC;
            ushort[] ary = new ushort[io.module.aiCh];
            rspNum = ModFun.modReadRegisters(io, ref p, offset, parm, io.module.aiCh, ary);
            if (rspNum == (short)ECode.ERR_NoError)
            {
                for (i = 0; i < io.module.aiCh; i++)
                {
                    sCJC = (short)ary[i];                                                   /* int16_t */
                    // Only the signed low byte of each register counts, in tenths. 0xFFE7 gives
                    // -2.5, and 0x012C gives 4.4.
                    CJCOffset[(int)i] = (float)(sbyte)sCJC / (float)10;
                    var sValue = CJCOffset[(int)i].ToString();

                    // p.cmdName is overwritten on each pass, so after the loop it names the last
                    // channel rather than "ALL_CJC_OFFSET".
                    p.cmdName = "GET_" + Var.CHStr(i) + "CJC_OFFSET";
                    io.UpdateDescr(ref io, p.cmdName, sValue);

                    /*
                     * Update CJC like above, after update finish. 
                     * In development of UDP.NET dll, defined CMD list, has no CJC SET CMD.
                     * For some X68 of API, CJC offset or RTD source dialog no work.
                     */
                    if (false == io.hasFinishFirstUpdate)
                    {
                        // While the first update is unfinished, each channel's raw register value
                        // is passed to SetCJCOffset with its index. The setter's status is
                        // ignored.
                        p.needUpdateSetCmd = true;
                        CmdDebug pt = new CmdDebug("SET");
                        AIProtocol.SetCJCOffset(io, ref pt, (short)i, sCJC);
                        p.needUpdateSetCmd = false;
                    }
                }
            }
            return rspNum;
        }

        /// <summary>
        /// Reads the CJC temperature into CJCTemp[0]. In Modbus mode, IDs containing USB-2018H or
        /// USB-4018H get one value per channel, so CJCTemp must then hold io.module.aiCh elements.
        /// Offline modules get 0 in CJCTemp[0] and a success status, with no command sent.
        /// </summary>
        public static short GetCJCTemp(CIO io, ref CmdDebug p, float[] CJCTemp)
        {
            int i;
            short statusCode;
            short responseTime;
            short rspNum;
            var tempTxt = string.Empty;
            i = 0;
            statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            tempTxt = string.Empty;
            p.cmdType = -1;
            p.cmdName = "CJC_TEMPERATURE";
            if (io.useProtocol < 1)
            {
                string s;
                var _rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The query is "$013" for netAddress 1, or "$01S33" in slot 3.
                    s = string.Format("${0:X2}3", io.netAddress);
                }
                else
                {
                    s = string.Format("${0:X2}S{1:X1}3", io.netAddress, io.slotLocate);
                }
                p.cmd = s;
                if (io.isOffline)
                {
                    CJCTemp[0] = 0F;
                    rspNum = 0;
                }
                else
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, s, ref _rec, ref responseTime);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        // A valid reply starts with '>', and the next seven characters are parsed
                        // with Var.provider. For example, ">+025.30" gives 25.3. Any other first
                        // character gives 12.
                        if (_rec[0] == '>')
                        {
                            CJCTemp[0] = Convert.ToSingle(_rec.Substring(1, 7), Var.provider);
                            rspNum = 0;
                        }
                        else
                        {
                            rspNum = 12;
                        }
                    }
                }
            }
            else                       /* for RTU mode */
            {
                ushort offset;
                ushort parm;
                short value;
                // Register offset 4 and parm 128 are used when the table supplies nothing else. A
                // false return from GetModbus is only logged.
                offset = 4;
                parm = 128;
                if (io.isOffline)
                {
                    CJCTemp[0] = 0F;
                    rspNum = 0;
                }
                else
                {
                    tempTxt = string.Empty;
                    if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    ushort[] ary;
                    // The two USB IDs read aiCh registers in one call, and all other IDs read a
                    // single register.
                    if ((io.module.ID.IndexOf("USB-2018H") >= 0) ||
                        (io.module.ID.IndexOf("USB-4018H") >= 0))
                    {
                        ary = new ushort[io.module.aiCh];
                        rspNum = ModFun.modReadRegisters(io, ref p, offset, parm, io.module.aiCh, ary);
                    }
                    else
                    {
                        ary = new ushort[1];
                        rspNum = ModFun.modReadRegisters(io, ref p, offset, parm, 1, ary);
                    }
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        // Each register is read as a signed 16-bit value. The USB IDs and IDs
                        // containing 8018 scale by tenths, so 0xFF9C (-100) gives -10.0. Others
                        // scale by hundredths, so 2530 gives 25.3. No description update or replay
                        // happens here.
                        if ((io.module.ID.IndexOf("USB-2018H") >= 0) ||
                            (io.module.ID.IndexOf("USB-4018H") >= 0))
                        {
                            for (i = 0; i < io.module.aiCh; i++)
                            {
                                value = (short)ary[i];                                                   /* int16_t */
                                CJCTemp[i] = (float)value / (float)10;
                            }
                        }
                        else if (io.module.ID.IndexOf("8018") >= 0)
                        {
                            value = (short)ary[0];                                                   /* int16_t */
                            CJCTemp[0] = (float)value / (float)10;
                        }
                        else
                        {
                            value = (short)ary[0];                                                   /* int16_t */
                            CJCTemp[0] = (float)value / (float)100;
                        }
                    }
                }
            }
            return rspNum;
        }

        /// <summary>
        /// Writes one channel's temperature offset and returns a status. Only the low byte of
        /// Offset goes into the text command.
        /// </summary>
        public static short SetTemperatureOffset(CIO io, ref CmdDebug p, short chIndex, short Offset)
        {
            short responseTime;
            short rspNum;
            int findIndex;
            short statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            findIndex = -1;
            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    var s = string.Empty;
                    var _rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Examples for netAddress 1, channel 0 and Offset -5: "@01A2C0TFB", or
                        // "@01S3C0A2TFB" in slot 3.
                        s = string.Format("@{0:X2}A2C{1:X1}T{2:X2}", io.netAddress, chIndex, (Offset & 0xff));
                    }
                    else
                    {
                        s = string.Format("@{0:X2}S{1:X1}C{2:X1}A2T{3:X2}", io.netAddress, io.slotLocate, chIndex, (Offset & 0xff));
                    }
                    p.cmd = s;
                    // SetCmd receives "40" (the hex of '@') and the text after the address, such
                    // as "A2C0TFB". A negative findIndex gives 15 unless an online exchange
                    // follows.
                    if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                    {
                        findIndex = -1;
                        var cmd1Main = s.Substring(3);
                        string sTemp = string.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);
                        io.SetCmd(ref findIndex, string.Format("{0:X2}", Convert.ToByte(s[0])), sTemp, cmd1Main, ref _rec);
                        if (findIndex < 0)
                        {
                            rspNum = 15;
                        }
                        else
                        {
                            rspNum = (short)ECode.ERR_NoError;
                        }
                    }
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        // When online, the device reply replaces the offline status, and any first
                        // character other than '!' gives 12.
                        if (_rec[0] != '!')
                        {
                            rspNum = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        ushort offset;
                        ushort parm;
                        // offset 6 is used only by the fallback frame. Unlike the CJC setters, the
                        // fallback here is chosen when GetModbus returns false, not by a sentinel
                        // value.
                        offset = 6;
                        parm = 0;
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            /* 尝试使用另一种通讯方式 */
                            if (io.module.ID == "tTH8")
                            {
                                // The fallback channel base is 192 for the ID "tTH8" and 32 for
                                // every other ID. chIndex is added to it.
                                parm = 192;
                            }
                            else
                            {
                                parm = 32;
                            }
                            // Negative values go out as FF followed by the low byte, so -5 becomes
                            // "FF FB". Non-negative values go out as 00 followed by the value, so
                            // 5 becomes "00 05".
                            if (Offset < 0)
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF {3:X2}", io.netAddress, offset, parm + chIndex, Offset & 0xff);
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 {3:X2}", io.netAddress, offset, parm + chIndex, Offset);
                            }
                            byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rspByte = new byte[1024];
                            rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                            if (rspNum == (short)ECode.ERR_NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                                rspNum = (short)ECode.ERR_NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                            }
                        }
                        else
                        {
                            // Table path: the low byte is sign-extended in the same way as in
                            // SetCJCOffset, so -5 is written as 0xFFFB and 300 as 44.
                            if (Offset < 0)
                            {
                                rspNum = ModFun.modWriteInt(io, ref p, parm, (short)((0xff00) | (Offset & 0xff)));
                            }
                            else
                            {
                                rspNum = ModFun.modWriteInt(io, ref p, parm, (short)(Offset & 0xff));
                            }
                        }
                        break;
                    }
                default:
                    // An io.useProtocol outside -1..3 sends nothing and returns 13.
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Reads one channel's temperature offset into a float. The raw value is a signed byte
        /// scaled to tenths, or to hundredths for some IDs on the table path.
        /// </summary>
        public static short GetTemperatureOffset(CIO io, ref CmdDebug p, short chIndex, ref float Offset)
        {
            short responseTime;
            short rspNum;
            int findIndex;
            var tempTxt = string.Empty;
            string cmdThis = string.Empty;
            string cmdLine = string.Empty;
            short statusCode = 0;
            responseTime = 0;
            rspNum = 0;
            findIndex = -1;
            tempTxt = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";
            if (io.useProtocol < 1)
            {
                var s = string.Empty;
                var _rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The query is "@01A3C0" for netAddress 1 and channel 0, or "@01S3C0A3" in
                    // slot 3.
                    s = string.Format("@{0:X2}A3C{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    s = string.Format("@{0:X2}S{1:X1}C{2:X1}A3", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = s;
                if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                {
                    findIndex = -1;
                    string sTemp = string.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);
                    cmdLine = io.GetCmd(sTemp, ref findIndex);
                    if ((cmdLine == string.Empty) || (findIndex < 0))
                    {
                        rspNum = 15;
                    }
                    else
                    {
                        // From the stored line "40A2C0T3F21F", "21" gives '!' and Substring(7,2)
                        // takes "3F", so _rec becomes "!013F". Position 7 matches only lines whose
                        // channel is a single decimal digit.
                        tempTxt = Convert.ToChar(Convert.ToByte(cmdLine.Substring(cmdLine.Length - 3, 2), 16)).ToString();    /* get this command checksum */
                        cmdThis = cmdLine.Substring(7, 2);
                        _rec = string.Format("{0}{1:X2}{2}", tempTxt, io.netAddress, cmdThis);
                        rspNum = 0;
                    }
                }
                if (false == io.isOffline)
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                }
                if (rspNum == (short)ECode.ERR_NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = _rec;
                    if (_rec[0] == '!')
                    {
                        // The two hex digits after the address are parsed as a signed byte in
                        // tenths. "3F" gives 6.3, and "FB" gives -0.5.
                        Offset = Convert.ToSByte(_rec.Substring(3, 2), 16) / 10F;
                        if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                        {
                            findIndex = -1;
                            string sTemp = string.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);
                            cmdLine = io.GetCmd(sTemp, ref findIndex);

                            var cmd = _rec.Substring(3);

                            /* 40A2C0T3F21F */
                            cmdLine = string.Format("40A2C{0}T{1}21F", chIndex, cmd);
                            io.UpdateCmd(ref findIndex, sTemp, cmdLine);

                            string s1 = Offset.ToString();
                            io.UpdateDescr(ref io, sTemp, s1);
                        }
                        rspNum = 0;
                    }
                    else
                    {
                        rspNum = 12;
                    }
                }
            }
            else                       /* for RTU mode */
            {
                ushort value;
                ushort offset;
                ushort parm;
                value = 0;
                // offset 3 and parm 32 are the defaults passed to the table lookup. Only a false
                // return from GetModbus switches to the fallback frame.
                offset = 3;
                parm = 32;
                tempTxt = string.Empty;
                if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    /* 尝试使用另一种通讯方式 */
                    if (io.module.ID == "tTH8")
                    {
                        // The fallback reads at 192 + chIndex for "tTH8" and at 32 + chIndex
                        // otherwise. Reply byte 4 is taken as a signed byte in tenths.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 01", io.netAddress, offset, 192 + chIndex);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 01", io.netAddress, offset, 32 + chIndex);
                    }
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rspByte = new byte[1024];
                    rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        value = rspByte[4];            /* 1-byte */
                        Offset = (float)(sbyte)rspByte[4] / (float)10;
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                        rspNum = (short)ECode.ERR_NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                    }
                }
                else
                {
                    // Table path: one register is read with ModFun.modReadInt, and only its signed
                    // low byte is kept.
                    rspNum = ModFun.modReadInt(io, ref p, offset, parm, ref value);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        /* fix 87018 series under 逐路取样 by data / 100 */
                        if ((io.module.ID.IndexOf("8015") >= 0) || ((io.module.ID.IndexOf("8018") >= 0) && (io.useAITypeCode[chIndex] != 0x18)))
                        {
                            // IDs containing 8015, or containing 8018 with a channel type code
                            // other than 0x18, scale by hundredths. All others scale by tenths. A
                            // low byte of 0xFB is -5, giving -0.05 or -0.5.
                            Offset = (float)(sbyte)(value & 0xff) / 100F;
                        }
                        else
                        {
                            Offset = (float)(sbyte)(value & 0xff) / 10F;
                        }
                        rspNum = (short)ECode.ERR_NoError;
                    }
                }

                /* 
                 * Update like above 
                 */
                if (false == io.hasFinishFirstUpdate)
                {
                    // The replay passes the raw unsigned value, for example 251 for FB on the
                    // fallback path, and 0 after a failed read. The setter's status is discarded.
                    p.needUpdateSetCmd = true;
                    CmdDebug pt = new CmdDebug("SET");
                    AIProtocol.SetTemperatureOffset(io, ref pt, chIndex, (short)value);
                    p.needUpdateSetCmd = false;
                }
                // The description is updated even after a failed read. In that case Offset still
                // holds the value the caller passed in.
                io.UpdateDescr(ref io, p.cmdName, Offset.ToString());
            }
            return rspNum;
        }
    }
}
