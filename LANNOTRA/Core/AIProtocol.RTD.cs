// AIProtocol: the RTD members (resistance, ohm and temperature offsets, sample mode) that only
// the files left out of the build held; taken from AIProtocol.cs and AIProtocol.2.cs.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads one channel's resistance over Modbus and returns it in fVal in hundredths, so a
        /// register value of 12345 gives 123.45. With useProtocol below 1 nothing is sent, the
        /// result is 0 and fVal keeps its incoming value. When offline, fVal is set to 0 without a
        /// read.
        /// </summary>
        public static short ReadOhm(CIO io, ref CmdDebug p, short chIndex, ref float fVal)
        {
            short iRet = 0;
            p.cmdType = -1;

            p.cmdName = Var.CHStr(chIndex) + "OHM";
            if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun4;
                // Default function code and register (the AI base address plus 864). Both are
                // passed by reference to GetModbus below, which can replace them before the read.
                ushort addr = (ushort)(Protocol.AIAddr + 800 + 64);
                string recMsg = string.Empty;
                ushort value = 0;

                if (io.isOffline)
                {
                    fVal = 0;
                    iRet = (short)ErrorCode.NoError;
                }
                else
                {
                    ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);
                    iRet = ModFun.modReadInt(io, ref p, funCode, addr, ref value);
                    // fVal is written only on success, so a failed read leaves the caller's value
                    // in place.
                    if (iRet == (short)ErrorCode.NoError)
                    {
                        fVal = value / 100f;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Reads a channel's ohm offset register and returns it in hundredths; for example, a
        /// register value of 150 gives 1.5. On success the value is also recorded in the module's
        /// description under the command name.
        /// </summary>
        public static short GetOhmOffset(CIO io, ref CmdDebug p, short chIndex, ref float ohmOffset)
        {
            short iRet = 0;

            string cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";
            string rec = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = cmdName;
            if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun3;
                ushort addr = 0;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);

                float tmpOverOhmOffset = 0;
                ushort value = 0;
                iRet = ModFun.modReadInt(io, ref p, funCode, addr, ref value);
                if (iRet == (short)ErrorCode.NoError)
                {
                    // The raw register is first reinterpreted as a signed 16-bit value before it
                    // is scaled.
                    tmpOverOhmOffset = (short)(value);

                    ohmOffset = (byte)tmpOverOhmOffset / 100f;

                    io.UpdateDescr(ref io, p.cmdName, ohmOffset.ToString());
                }
                // Until the first full update has finished, the value just read is pushed back
                // through SetOhmOffset with a separate CmdDebug. needUpdateSetCmd is raised on p
                // only for the length of that call. If the read failed, the value passed is 0, the
                // initial value of tmpOverOhmOffset.
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug pSet = new CmdDebug("Set");
                    SetOhmOffset(io, ref pSet, chIndex, (short)tmpOverOhmOffset);
                    p.needUpdateSetCmd = false;
                }

            }
            return iRet;
        }

        /**
        * <summary>設定取樣模式</summary>
        * <returns>error code</returns>
        */
        public static short SetSampleMode(CIO io, ref CmdDebug p, short mode)
        {
            // With useProtocol -1 or 0 nothing is sent and 0 is returned; any value outside -1 to
            // 3 returns 13.
            short iRet = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "SAMPLE_MODE";
            switch (io.useProtocol)
            {
                case -1:
                    {
                        string cmd = string.Empty;
                        break;
                    }
                case 0:
                    {
                        string cmd = string.Empty;
                        break;
                    }
                // Cases 1, 2 and 3 do the same thing. Coil 270, or whatever the table lookup
                // substitutes, is switched on for any mode above 0 and off for 0 or a negative
                // mode. The function code from the lookup is not passed to the write call.
                case 1:
                    {
                        ushort modFun = Protocol.ModFun5;
                        ushort addr = 270;
                        ModbusTable.GetModbus(io, ref p, ref modFun, ref addr);
                        if (mode > 0)
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        }
                        else
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        break;
                    }
                case 2:
                    {
                        ushort modFun = Protocol.ModFun5;
                        ushort addr = 270;
                        ModbusTable.GetModbus(io, ref p, ref modFun, ref addr);
                        if (mode > 0)
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        }
                        else
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        break;
                    }
                case 3:
                    {
                        ushort modFun = Protocol.ModFun5;
                        ushort addr = 270;
                        ModbusTable.GetModbus(io, ref p, ref modFun, ref addr);
                        if (mode > 0)
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        }
                        else
                        {
                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        break;
                    }
                default:
                    iRet = 13;
                    break;
            }

            return iRet;
        }

        /**
        * <summary>讀取取樣模式</summary>
        * <returns>error code</returns>
        */
        public static short GetSampleMode(CIO io, ref CmdDebug p, ref short mode)
        {
            // Display names indexed by the coil state read below: 0 selects the first entry and 1
            // the second.
            string[] value = { "Normal Mode", "Fast Mode" };

            short iRet = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "SAMPLE_MODE";
            if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun1;
                ushort addr = 270;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);
                short bt = 1;
                short nBits = 1;
                byte[] rBuffer = new byte[1];
                iRet = ModFun.modReadCoils(io, ref p, funCode, addr, bt, nBits, rBuffer);
                if (iRet == (short)ErrorCode.NoError)
                {
                    // mode takes the raw first byte of the one-coil reply, and the same byte
                    // indexes the display names written to the description.
                    mode = rBuffer[0];

                    io.UpdateDescr(ref io, p.cmdName, value[mode]);
                }
                // As in GetOhmOffset, the mode is written back through SetSampleMode until the
                // first update is done. If the read failed, the caller's incoming mode is what
                // gets written.
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug pSet = new CmdDebug("Set");
                    SetSampleMode(io, ref pSet, mode);
                    p.needUpdateSetCmd = false;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Writes a channel's temperature offset as one signed byte, so only the low 8 bits of
        /// Offset are sent and -5 goes out as FB. useProtocol -1 or 0 use a text command, 1 to 3
        /// use Modbus, and any other value returns 13.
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
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    var s = string.Empty;
                    var _rec = string.Empty;
                    // Example with netAddress 0x01, channel 3 and offset -5: an XN module sends
                    // "@01A2C3TFB", while other module types add the slot, so slot 2 gives
                    // "@01S2C3A2TFB".
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        s = string.Format("@{0:X2}A2C{1:X1}T{2:X2}", io.netAddress, chIndex, (Offset & 0xff));
                    }
                    else
                    {
                        s = string.Format("@{0:X2}S{1:X1}C{2:X1}A2T{3:X2}", io.netAddress, io.slotLocate, chIndex, (Offset & 0xff));
                    }
                    p.cmd = s;
                    // With an offline command list, SetCmd receives the '@' as two hex digits (40)
                    // and the text after '@' and the two-digit address, stored under
                    // CHn_TEMPERATURE_OFFSET. If SetCmd reports no index, the result is 15.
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
                    // When online, the device result replaces the list result, so rspNum from the
                    // list step only matters offline.
                    if (false == io.isOffline)
                    {
                        rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                    }
                    // A success must still carry a reply starting with '!'; any other reply gives
                    // 12.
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
                        ushort offset;
                        ushort parm;
                        offset = 6;
                        parm = 0;
                        // When the lookup returns false, a raw write frame is built by hand from
                        // the address, the function code in offset (6 by default), register high
                        // byte 01 with low byte parm plus channel, and the value. parm is 192 for
                        // one listed module ID and 32 for all others.
                        if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            /* 尝试使用另一种通讯方式 */
                            if (io.module.ID == "tTH8")
                            {
                                parm = 192;
                            }
                            else
                            {
                                parm = 32;
                            }
                            // Negative offsets are sent as FF followed by the low byte; for
                            // example, -5 on channel 2 with parm 32 gives register low byte 22 and
                            // value "FF FB". Non-negative offsets are sent as 00 followed by the
                            // value.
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
                            // Both outcomes record the response time and the reply text in p; only
                            // the result code differs.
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
                            // With a table entry, parm is the register and the offset is
                            // sign-extended from its low byte into 16 bits, so -5 becomes 0xFFFB
                            // and 5 becomes 0x0005.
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
                    rspNum = 13;
                    break;
            }
            return rspNum;
        }

        /// <summary>
        /// Reads a channel's temperature offset, which the device holds as one signed byte, in
        /// tenths (or in hundredths on some Modbus modules), so FB reads as -0.5. Text-protocol
        /// reads keep the offline command list in step with the value. Modbus reads write the value
        /// back during the first update and always refresh the description.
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
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";
            if (io.useProtocol < 1)
            {
                var s = string.Empty;
                var _rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Read command, for example "@01A3C3" for an XN module at address 0x01 on
                    // channel 3, or "@01S2C3A3" for another module type in slot 2.
                    s = string.Format("@{0:X2}A3C{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    s = string.Format("@{0:X2}S{1:X1}C{2:X1}A3", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = s;
                // Offline, the reply is rebuilt from the stored line as three parts: the character
                // whose code is the two hex digits just before the line's last character, then the
                // address, then the two stored offset digits. With the layout below and address
                // 0x01, this gives that character plus "013F". A missing line gives 15.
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
                        tempTxt = Convert.ToChar(Convert.ToByte(cmdLine.Substring(cmdLine.Length - 3, 2), 16)).ToString();    /* get this command checksum */
                        // This relies on the stored line having the layout written below,
                        // "40A2C0T3F21F", where indexes 7 and 8 hold "3F". The channel is written
                        // as one hex digit, as in the live command.
                        cmdThis = cmdLine.Substring(7, 2);
                        _rec = string.Format("{0}{1:X2}{2}", tempTxt, io.netAddress, cmdThis);
                        rspNum = 0;
                    }
                }
                if (false == io.isOffline)
                {
                    rspNum = io.doDCONCmd(p, ref statusCode, p.cmd, ref _rec, ref responseTime);
                }
                // The offset is the two hex digits after '!' and the address, read as a signed
                // byte in tenths: "!01FB" gives -0.5 and "!013F" gives 6.3.
                if (rspNum == (short)ECode.ERR_NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = _rec;
                    if (_rec[0] == '!')
                    {
                        Offset = Convert.ToSByte(_rec.Substring(3, 2), 16) / 10F;
                        // After a good read, the stored line is rewritten in the same layout with
                        // the new offset digits, so the next offline read returns this value. On
                        // the text path, the description is updated only here.
                        if (io.hasOfflineCmdList && !io.module.remote8K)             /* 是否有硬体模拟地图 */
                        {
                            findIndex = -1;
                            string sTemp = string.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);
                            cmdLine = io.GetCmd(sTemp, ref findIndex);

                            var cmd = _rec.Substring(3);

                            /* 40A2C0T3F21F */
                            cmdLine = string.Format("40A2C{0:X}T{1}21F", chIndex, cmd);
                            io.UpdateCmd(ref findIndex, sTemp, cmdLine);

                            io.UpdateDescr(ref io, sTemp, Offset.ToString());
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
                offset = 3;
                parm = 32;
                tempTxt = string.Empty;
                // When the lookup returns false, a raw frame reads one register. Its function code
                // comes from offset (3 by default) and its register is 01 with low byte 192 plus
                // the channel for one listed module ID, or 32 plus the channel otherwise. The
                // offset is reply byte 4 read as a signed byte in tenths.
                if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    /* 尝试使用另一种通讯方式 */
                    if (io.module.ID == "tTH8")
                    {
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
                    rspNum = ModFun.modReadInt(io, ref p, offset, parm, ref value);
                    if (rspNum == (short)ECode.ERR_NoError)
                    {
                        /* fix 87018 series under 逐路取样 by data / 100 */
                        if ((io.module.ID.IndexOf("8015") >= 0) || ((io.module.ID.IndexOf("8018") >= 0) && (io.useAITypeCode[chIndex] != 0x18)))
                        {
                            // Only the low byte is used, as a signed byte, so 0x00FB gives -0.05
                            // here and -0.5 in the tenths branch below. Hundredths apply to IDs
                            // containing the first listed string, and to IDs containing the second
                            // unless that channel's type code is 0x18.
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
                    // Until the first update is done, the raw register value, not the scaled
                    // offset, is written back through SetTemperatureOffset, which sends only its
                    // low byte.
                    p.needUpdateSetCmd = true;
                    CmdDebug pt = new CmdDebug("SET");
                    AIProtocol.SetTemperatureOffset(io, ref pt, chIndex, (short)value);
                    p.needUpdateSetCmd = false;
                }
                // This runs whether or not the read succeeded; on failure it records Offset as the
                // caller passed it in.
                io.UpdateDescr(ref io, p.cmdName, Offset.ToString());
            }
            return rspNum;
        }
    }

    /// <summary>Modbus functions 01 (read coils), 03 (read holding registers), 05 (write one coil).</summary>
    public static partial class Protocol
    {
        public const ushort ModFun1 = 1;
        public const ushort ModFun3 = 3;
        public const ushort ModFun5 = 5;
    }

    /// <summary>The result codes of AIProtocol.2.cs; 0 is success.</summary>
    public enum ECode
    {
        ERR_NoError = 0,
    }
}
