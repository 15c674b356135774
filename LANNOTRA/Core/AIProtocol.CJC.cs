// AIProtocol: the CJC members (status, offset, temperature) that mCJCCtrl uses, built from
// their copy in AIProtocol.2.cs (left out of the build).
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        /// <summary>
        /// Reads the CJC enable status into CJCStatus and returns an error code, where NoError
        /// means success. It also fills p with the command name, the sent command, the reply and
        /// the response time. When useProtocol is below 1 it sends a text command through
        /// doDCONCmd; otherwise it uses Modbus, either a raw frame or a coil read.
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
            rspNum = (short)Var.ErrorCode.NoError;
            findIndex = -1;
            cmdThis = string.Empty;
            tempTxt = string.Empty;
            cmdLine = string.Empty;
            // p gets its type and name before any branch, so p carries them even when the exchange
            // fails or is skipped.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "CJC_ENABLE_STATUS";
            if (io.useProtocol < 1)
            {
                var s = string.Empty;
                var _rec = string.Empty;
                // The text command is the address as two hex digits, with the slot added for
                // non-XN modules. For example, address 1 gives "~01C" on an XN module, and
                // "~01S2C" when the slot is 2.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    s = string.Format("~{0:X2}C", io.netAddress);
                }
                else
                {
                    s = string.Format("~{0:X2}S{1:X1}C", io.netAddress, io.slotLocate);
                }
                p.cmd = s;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    findIndex = -1;
                    cmdLine = io.GetCmd("CJC_ENABLE_STATUS", ref findIndex);
                    if ((cmdLine == string.Empty) || (findIndex < 0))
                    {
                        rspNum = 15;
                    }
                    else
                    {
                        tempTxt = Convert.ToChar(Convert.ToByte(cmdLine.Substring(cmdLine.Length - 3, 2), 16)).ToString();
                        // The status character sits at index 3 of the stored line, so "7EC121F"
                        // gives "1". The rebuilt reply becomes "!011" for address 1, which passes
                        // the '!' check below.
                        cmdThis = cmdLine.Substring(3, 1);
                        _rec = string.Format("{0}{1:X2}{2}", tempTxt, io.netAddress, cmdThis);
                        rspNum = (short)Var.ErrorCode.NoError;
                    }
                }
                // When online, the device reply from doDCONCmd replaces both the offline-built
                // _rec and rspNum. When offline with no command list, _rec stays empty, so the
                // check below turns NoError into StringError.
                if (false == io.isOffline)
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                }
                if (rspNum == (short)Var.ErrorCode.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = _rec;
                    // A good reply starts with '!' followed by two address digits, and the status
                    // digit is at index 3. For example, "!011" yields 1.
                    if (_rec.Length > 0 && _rec[0] == '!')
                    {
                        CJCStatus = Convert.ToInt16(_rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                        {
                            findIndex = -1;
                            cmdLine = io.GetCmd("CJC_ENABLE_STATUS", ref findIndex);
                            var cmd = _rec.Substring(3);

                            cmdLine = string.Format("7EC{0}21F", cmd);
                            io.UpdateCmd(ref findIndex, "CJC_ENABLE_STATUS", cmdLine);

                            // CJCStatus is used as an index into Var.checksumStr, so the status
                            // read from the device must lie within that array's range.
                            io.UpdateDescr(ref io, "CJC_ENABLE_STATUS", Var.checksumStr[CJCStatus]);
                        }
                        rspNum = (short)Var.ErrorCode.NoError;
                    }
                    else
                    {
                        rspNum = (short)Var.ErrorCode.StringError;
                    }
                }
            }
            else                                                                    /* for RTU mode */
            {
                ushort offset;
                ushort parm;
                // Offset 70 and parm 0 are defaults that GetModbus may replace. A false return
                // from GetModbus is only logged, and the code goes on with whatever values remain.
                offset = 70;
                parm = 0;
                tempTxt = string.Empty;
                if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                // While offset is still 70, a raw frame is built from hex text. Address 1 gives
                // "01 46 2D 00", because 70 is 0x46.
                if (offset == 70)
                {
                    p.cmd = string.Format("{0:X2} {1:X2} 2D 00", io.netAddress, offset);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rspByte = new byte[1024];
                    rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                    if (rspNum == (short)Var.ErrorCode.NoError)
                    {
                        // The status is taken from byte index 3 of the reply buffer.
                        CJCStatus = (short)rspByte[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                        rspNum = (short)Var.ErrorCode.NoError;
                        io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[CJCStatus]);
                    }
                    else
                    {
                        // The reply and the response time are stored on failure too, so p shows
                        // the failed exchange.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                    }
                }
                else
                {
                    // When GetModbus supplied a different offset, one coil is read at offset and
                    // parm. That coil's byte becomes the status.
                    byte[] ary = new byte[1];
                    rspNum = ModFun.modReadCoils(io, ref p, offset, parm, 1, 1, ary);
                    if (rspNum == (short)Var.ErrorCode.NoError)
                    {
                        CJCStatus = (short)ary[0];
                        io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[CJCStatus]);
                    }
                }

                /* 
                 * Update CJC_ENABLE_STATUS SET CMD, after update finish.
                 * In development of UDP.NET dll, defined CMD list, has no CJC_ENABLE_STATUS SET CMD.
                 * For some X68 of API, CJC_ENABLE_STATUS dialog no work.                
                 */
                if (false == io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug pt = new CmdDebug("SET");
                    AIProtocol.SetCJCStatus(io, ref pt, CJCStatus);
                    p.needUpdateSetCmd = false;
                }
            }
            return rspNum;
        }

        /// <summary>
        /// Writes the CJC enable status. useProtocol -1 and 0 use a text command; 1 to 3 use
        /// Modbus. Any other value returns 13 without sending anything.
        /// </summary>
        public static short SetCJCStatus(CIO io, ref CmdDebug p, short CJCStatus)
        {
            short statusCode;
            short responseTime;
            short rspNum;
            statusCode = 0;
            responseTime = 0;
            rspNum = (short)Var.ErrorCode.NoError;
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
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Address 1 and status 1 give "~01C1" on an XN module, and "~01S2C1" for
                        // slot 2 on other modules.
                        s = string.Format("~{0:X2}C{1:X1}", io.netAddress, CJCStatus);
                    }
                    else
                    {
                        s = string.Format("~{0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, CJCStatus);
                    }
                    p.cmd = s;
                    // When offline with a command list, the text after the first three characters
                    // (for example "C1" from "~01C1") is stored through SetCmd. It is keyed by the
                    // hex code of the first character, so '~' gives "7E". SetCmd may fill _rec,
                    // and a negative findIndex yields 15.
                    if (io.hasOfflineCmdList && io.isOffline)
                    {
                        int findIndex;
                        string cmdThis;
                        findIndex = -1;
                        cmdThis = s.Substring(3);
                        io.SetCmd(ref findIndex, string.Format("{0:X2}", Convert.ToByte(s[0])), "CJC_ENABLE_STATUS", cmdThis, ref _rec);
                        if (findIndex < 0)
                        {
                            rspNum = 15;
                        }
                        else
                        {
                            rspNum = (short)Var.ErrorCode.NoError;
                        }
                    }
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    // The reply is checked only when online, or when the offline store produced a
                    // reply. When offline with an empty _rec, rspNum is returned as it stands and
                    // p.rec is left untouched.
                    if (rspNum == (short)Var.ErrorCode.NoError && (!io.isOffline || _rec.Length > 0))
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        if (_rec[0] != '!')
                        {
                            rspNum = (short)Var.ErrorCode.StringError;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        ushort offset;
                        ushort parm;
                        offset = 70;
                        parm = 0;
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        if (offset == 70)
                        {
                            // Address 1 and status 1 give "01 46 2E 00 01".
                            p.cmd = string.Format("{0:X2} {1:X2} 2E 00 {2:X2}", io.netAddress, offset, CJCStatus);
                            byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rspByte = new byte[1024];
                            // The local copy in rtuDO[267] is updated before sending, so it holds
                            // the new status even if the write fails.
                            io.rtuDO[267] = (byte)CJCStatus;
                            rspNum = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref statusCode, rspByte, ref responseTime);
                            if (rspNum == (short)Var.ErrorCode.NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                                rspNum = (short)Var.ErrorCode.NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                            }
                        }
                        else if (CJCStatus == 0)
                        {
                            rspNum = ModFun.modWriteSingleCoil(io, ref p, parm, false);
                        }
                        else
                        {
                            rspNum = ModFun.modWriteSingleCoil(io, ref p, parm, true);
                        }
                        break;
                    }
                default:
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Writes a CJC offset. A chIndex of -1 targets the whole module; any other value targets
        /// that channel. It returns 13 for an unsupported useProtocol, and 15 when the offline
        /// store finds no entry.
        /// </summary>
        public static short SetCJCOffset(CIO io, ref CmdDebug p, short chIndex, short CJCOffset)
        {
            short statusCode;
            short responseTime;
            short rspNum;
            int findIndex;
            statusCode = 0;
            responseTime = 0;
            rspNum = (short)Var.ErrorCode.NoError;
            findIndex = -1;
            p.cmdType = CmdDebug.CT_SET;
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
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // The text command carries a sign and then the magnitude as four hex
                        // digits. On XN with address 1, a module-wide offset of -5 gives
                        // "$019-0005", and channel 3 with +300 gives "$019+012CC3". Math.Abs
                        // throws OverflowException for short.MinValue.
                        if (chIndex == -1)
                        {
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
                        // Non-XN modules add the slot after the address and put the channel before
                        // the "9". For example, slot 2, channel 3 and +300 give "$01S2C39+012C".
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
                    // This store runs online as well. When online, doDCONCmd then replaces rspNum
                    // and _rec. The key is "24" for '$', and the entry name is built here as
                    // "CH{n}_CJC_OFFSET" rather than through Var.CHStr.
                    if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                    {
                        findIndex = -1;
                        // The stored text drops the first three characters, so "$019-0005" is kept
                        // as "9-0005".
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
                            rspNum = (short)Var.ErrorCode.NoError;
                        }
                    }
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    // As in SetCJCStatus, an offline call that gives no reply returns rspNum
                    // unchanged and leaves p.rec alone.
                    if (rspNum == (short)Var.ErrorCode.NoError && (!io.isOffline || _rec.Length > 0))
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        if (_rec[0] != '!')
                        {
                            rspNum = (short)Var.ErrorCode.StringError;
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
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // setData keeps the signed offset. Its two's-complement bytes are what get
                        // sent below.
                        setData = CJCOffset;
                        if (offset == 70)
                        {
                            // The module-wide value is stored in rtuAO[490] and sent with a "00"
                            // channel byte, high byte first. Address 1 and -5 give "01 46 2C 00 FF
                            // FB".
                            if (chIndex == -1)
                            {
                                io.rtuAO[490] = setData;
                                p.cmd = string.Format("{0:X2} {1:X2} 2C 00 {2:X2} {3:X2}", io.netAddress, offset, (setData >> 8) & 0xff, setData & 0xff);
                            }
                            else
                            {
                                // Channel offsets are kept from rtuAO[352] upward, so channel 3
                                // lands at index 355.
                                io.rtuAO[352 + chIndex] = setData;
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                {
                                    // 7019 and 8019 modules take all 16 bits. Other modules get a
                                    // zero high byte and only the low byte, so on them the value has to fit
                                    // in one byte. The channel byte is chIndex + 128, so channel 2
                                    // sends "82".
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
                            if (rspNum == (short)Var.ErrorCode.NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                                rspNum = (short)Var.ErrorCode.NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rspByte, statusCode);
                            }
                        }
                        else
                        {
                            // Without the raw path, one register at parm gets the low byte of the
                            // offset. Negatives get 0xFF as the high byte, so -5 is sent as
                            // 0xFFFB. Values from -256 to 255 arrive unchanged, while 300 becomes
                            // 0x002C.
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
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Reads the CJC temperature into CJCTemp, which the caller must size. One element is
        /// enough for most modules, but USB-2018H and USB-4018H fill aiCh elements. When offline,
        /// only element 0 is set, to 0, and NoError is returned.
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
            rspNum = (short)Var.ErrorCode.NoError;
            tempTxt = string.Empty;
            p.cmdType = -1;
            p.cmdName = "CJC_TEMPERATURE";
            if (io.useProtocol < 1)
            {
                string s;
                var _rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Address 1 gives "$013", or "$01S23" for slot 2.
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
                    rspNum = (short)Var.ErrorCode.NoError;
                }
                else
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, s, ref _rec, ref responseTime);
                    if (rspNum == (short)Var.ErrorCode.NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = _rec;
                        // A good reply starts with '>', followed by seven characters parsed with
                        // Var.provider. For example, ">+025.30" gives 25.3.
                        if (_rec[0] == '>')
                        {
                            CJCTemp[0] = Convert.ToSingle(_rec.Substring(1, 7), Var.provider);
                            rspNum = (short)Var.ErrorCode.NoError;
                        }
                        else
                        {
                            rspNum = (short)Var.ErrorCode.StringError;
                        }
                    }
                }
            }
            else                       /* for RTU mode */
            {
                ushort offset;
                ushort parm;
                short value;
                // Offset 4 and parm 128 are defaults that GetModbus may replace. A false return is
                // only logged.
                offset = 4;
                parm = 128;
                if (io.isOffline)
                {
                    CJCTemp[0] = 0F;
                    rspNum = (short)Var.ErrorCode.NoError;
                }
                else
                {
                    tempTxt = string.Empty;
                    if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    ushort[] ary;
                    // USB-2018H and USB-4018H read one register per channel. All other modules
                    // read a single register.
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
                    if (rspNum == (short)Var.ErrorCode.NoError)
                    {
                        if ((io.module.ID.IndexOf("USB-2018H") >= 0) ||
                            (io.module.ID.IndexOf("USB-4018H") >= 0))
                        {
                            // Each register is reinterpreted as a signed 16-bit value and then
                            // scaled. A raw 0xFF38 becomes -200, and then -20.0 after dividing by
                            // 10.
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
                            // All other modules divide by 100, so a raw 2534 gives 25.34.
                            value = (short)ary[0];                                                   /* int16_t */
                            CJCTemp[0] = (float)value / (float)100;
                        }
                    }
                }
            }
            return rspNum;
        }
    }
}
