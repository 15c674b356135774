// CFProtocol: the members that only CFProtocol.cs, CFProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class CFProtocol
    {
        /// <summary>
        /// Reads one channel's counter or frequency value into CFVal and returns a status code, 0
        /// on success. A useProtocol value below 1 takes the ASCII text path, which returns from
        /// inside its own block. Any other value takes the Modbus path, which asks ModbusTable for
        /// a function code and address and builds a fixed two-register read when it has no entry.
        /// Either way p receives the name, request, reply and response time, and the channel's
        /// piPattern entry records how the value should be shown.
        /// </summary>
        public static short GetCounter_Freq_CF(CIO io, ref CmdDebug p, short chIndex, short fmt, ref int CFVal)
        {
            short returnedLength = 0;
            short ret = 0;
            short responseTime = 0;
            // cmdType is -1 here, unlike the CT_GET and CT_SET values the configuration methods
            // use. The name is built before any branch so both protocols record the exchange under
            // it, and GetModbus later receives p with this name already set.
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "COUNTER_FREQ";
            // The switch-based methods in this class list -1 and 0 as the ASCII values, so this
            // test sends both to the text commands. Every value of 1 or more falls through to the
            // Modbus code after this block.
            if (io.useProtocol < 1)
            {
                string str = string.Empty;
                string rec = string.Empty;
                // XN modules take the channel digit straight after the two-digit address. Any
                // other moduleType adds S and the slot number, then C and the channel. Address
                // 0x01, slot 3 and channel 2 give "#012" on XN and "#01S3C2" otherwise.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    str = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                else
                {
                    str = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", new object[] { io.netAddress, io.slotLocate, chIndex });
                }
                p.cmd = str;
                // Offline, nothing is sent and the value reads as 0. p.cmd is still filled for
                // display.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    // doDCONCmd sends str and fills rec, returnedLength and responseTime. A
                    // non-zero result is returned at once, so CFVal keeps its incoming value and
                    // p.rec and p.responseTime keep whatever they held before the call.
                    ret = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Data reads answer with '>'. Any other first character returns 12 without
                    // parsing.
                    if (rec[0] != '>')
                    {
                        ret = 12;
                        return ret;
                    }
                    // A 12-character reply is '>' followed by 11 decimal digits; any other length
                    // is read as '>' followed by 8 hex digits. UseHexFormat and HexBytes record
                    // which form arrived so the value is shown the same way.
                    if (rec.Length == 12)
                    {
                        // Convert.ToInt64 parses the eleven decimal digits, and the unchecked cast
                        // keeps the low 32 bits, so readings above int.MaxValue wrap to negative
                        // numbers instead of throwing. The reply ">00000001234" gives 1234.
                        CFVal = unchecked((int)Convert.ToInt64(rec.Substring(1, 11)));
                        io.module.piPattern[chIndex].UseHexFormat = false;
                    }
                    else
                    {
                        // The radix-16 overload of Convert.ToInt32 reads the eight digits as a
                        // 32-bit two's-complement value, so ">000004D2" gives 1234 and ">FFFFFFFF"
                        // gives -1.
                        CFVal = Convert.ToInt32(rec.Substring(1, 8), 0x10);
                        io.module.piPattern[chIndex].UseHexFormat = true;
                        io.module.piPattern[chIndex].HexBytes = 4;
                    }
                    ret = 0;
                }
                return ret;
            }
            // Modbus path. funCode and modbusValue start at 0 and are filled by GetModbus when
            // ModbusTable has an entry for p.cmdName.
            ushort funCode = 0;
            ushort modbusValue = 0;
            // Modbus values are shown as 4-byte hex, whichever path below supplies them.
            io.module.piPattern[chIndex].UseHexFormat = true;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                // The lookup failure is only logged under the module ID and command name; the
                // request is then built by hand and still sent.
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // Used when ModbusTable has no entry. Function 3 reads two holding registers
                // starting at chIndex * 2, since each channel's value takes two registers; channel
                // 3 starts at register 06. The start address high byte is always written as 00.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, chIndex * 2);
                // ModbusStrToByte turns the space-separated hex text into request bytes. tempRec
                // is a 1024-byte buffer that doModbusCmd fills, with returnedLength telling how
                // many bytes arrived. Data starts at index 3, after the address, function code and
                // byte count of a standard Modbus read reply.
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                // On failure CFVal is left unchanged, the raw reply is still copied into p.rec
                // below, and control reaches the format settings at the end before ret is
                // returned.
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // Each 32-bit value spans two 16-bit registers, low word first. Data bytes 3-4
                    // are the low word and bytes 5-6 the high word, each with its high byte first.
                    // Bytes 12 34 56 78 give 0x56781234.
                    CFVal = (((tempRec[3] << 8) + tempRec[4]) + (tempRec[5] << 0x18)) + (tempRec[6] << 0x10);
                    p.responseTime = responseTime;
                    // ModbusByteToStr renders only the first returnedLength bytes of tempRec, so
                    // p.rec shows the reply as it arrived rather than the whole buffer.
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    return 0;
                }
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
            }
            else
            {
                // With a table entry, modReadLong performs the read with the table's function code
                // and address and returns 32 bits in modbusInt. The cast to int keeps the bit
                // pattern, so 0xFFFFFFFF becomes -1.
                uint modbusInt = 0;
                ret = ModFun.modReadLong(io, ref p, funCode, modbusValue, ref modbusInt, false);
                CFVal = (int) modbusInt;
            }
            // Reached after a failed fallback read or after the table read, whatever its result.
            // The successful fallback returns earlier, with UseHexFormat already set at the top of
            // this path and HexBytes left as it was.
            io.module.piPattern[chIndex].UseHexFormat = true;
            io.module.piPattern[chIndex].HexBytes = 4;
            return ret;
        }


        /// <summary>
        /// Reads one channel's encoder value into CFVal. It has the same two-path shape as
        /// GetCounter_Freq_CF, but the ASCII request is built only for XN modules and the reply is
        /// always eight hex digits after '&gt;'.
        /// </summary>
        public static short GetSynEncoderData_CF(CIO io, ref CmdDebug p, short chIndex, ref int CFVal)
        {
            short returnedLength = 0;
            short ret = 0;
            short responseTime = 0;
            p.cmdType = -1;
            // The encoder read shares cmdType -1 with the counter reads, and the channel prefix
            // comes from Var.CHStr.
            p.cmdName = Var.CHStr(chIndex) + "SYNC_ENCODER";
            // Values below 1 use the text command; 1 and above fall through to the Modbus code
            // below.
            if (io.useProtocol < 1)
            {
                string str = string.Empty;
                string rec = string.Empty;
                // XN request: "$", the address, "Z", then the channel, so address 0x02 and channel
                // 1 give "$02Z1".
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    str = "$" + string.Format("{0:X2}Z", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                p.cmd = str;
                // Offline, CFVal is set to 0 and nothing is sent; p.rec and p.responseTime are
                // left untouched and the display format is not changed.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Any first character other than '>' gives 12, and CFVal keeps its incoming
                    // value.
                    if (rec[0] != '>')
                    {
                        ret = 12;
                    }
                    else
                    {
                        // The eight hex digits after '>' are parsed as a signed 32-bit value, so
                        // ">00000010" gives 16. Only this successful branch switches the display
                        // to four hex bytes.
                        CFVal = Convert.ToInt32(rec.Substring(1, 8), 0x10);
                        ret = 0;
                        io.module.piPattern[chIndex].UseHexFormat = true;
                        io.module.piPattern[chIndex].HexBytes = 4;
                    }
                }
                return ret;
            }
            // There is no offline test on this Modbus path; it goes straight to the table lookup
            // and a bus request.
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // The fallback reads the same register pair per channel as GetCounter_Freq_CF, two
                // holding registers from chIndex * 2, so channel 1 starts at register 02 and
                // channel 2 at 04.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, chIndex * 2);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // Low word in bytes 3-4 and high word in bytes 5-6, each high byte first, so
                    // data bytes 00 10 00 01 give 0x00010010. The fallback leaves the display
                    // format as it was.
                    CFVal = (((tempRec[3] << 8) + tempRec[4]) + (tempRec[5] << 0x18)) + (tempRec[6] << 0x10);
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    return 0;
                }
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
            }
            else
            {
                // The table read returns an unsigned 32-bit value; its bits are kept by the cast
                // to int, and only this path sets the display to four hex bytes.
                uint modbusInt = 0;
                ret = ModFun.modReadLong(io, ref p, funCode, modbusValue, ref modbusInt, false);
                io.module.piPattern[chIndex].UseHexFormat = true;
                io.module.piPattern[chIndex].HexBytes = 4;
                CFVal = (int) modbusInt;
            }
            return ret;
        }


        /// <summary>
        /// Reads one channel's frequency as a float into CFVal. The ASCII path parses decimal text
        /// after '&gt;', while both Modbus paths read 32 bits and reinterpret them as an IEEE
        /// single. Offline, both paths return 0 with a value of 0 and nothing is sent.
        /// </summary>
        public static short FloatFreq_CF(CIO io, ref CmdDebug p, short chIndex, ref float CFVal)
        {
            short returnedLength = 0;
            short ret = 0;
            short responseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "FLOAT_FREQ";
            if (io.useProtocol < 1)
            {
                string str = string.Empty;
                string rec = string.Empty;
                // Same request shape as GetCounter_Freq_CF: address 0x0A and channel 1 give "#0A1"
                // on XN and "#0AS2C1" on slot 2 otherwise.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    str = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                else
                {
                    str = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", new object[] { io.netAddress, io.slotLocate, chIndex });
                }
                p.cmd = str;
                // Offline, CFVal becomes 0 and the display format keeps its previous setting.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0f;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only '>' is accepted; any other lead gives 12 and CFVal keeps its incoming
                    // value.
                    if (rec[0] != '>')
                    {
                        ret = 12;
                    }
                    else
                    {
                        // The reply is decimal text, so hex display is switched off; HexBytes is
                        // not changed on this path.
                        io.module.piPattern[chIndex].UseHexFormat = false;
                        // The text after '>' is parsed as a decimal number using Var.provider, so
                        // the reply's decimal separator must match that provider.
                        CFVal = Convert.ToSingle(rec.Substring(1), Var.provider);
                        ret = 0;
                    }
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            // The offline test comes before the table lookup, so GetModbus is not called and p.cmd
            // is not set on this path when offline.
            if (io.isOffline)
            {
                CFVal = 0f;
                return 0;
            }
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // Same fallback as the integer reads: two holding registers from chIndex * 2, so
                // channel 3 starts at 06.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, chIndex * 2);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                // singleVal and longVal are one-element arrays because Buffer.BlockCopy works on
                // arrays of primitive types; each holds exactly the four bytes being moved.
                float[] singleVal = new float[1];
                uint[] longVal = new uint[1];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // Same word order as the integer reads: the low word is in bytes 3-4 and the
                    // high word in bytes 5-6. The 32 bits are then taken as an IEEE single, so
                    // bytes 00 00 3F 80 give 0x3F800000, which is 1.0.
                    longVal[0] = (((uint) tempRec[3] << 8) + tempRec[4]) + ((uint) tempRec[5] << 0x18) + ((uint) tempRec[6] << 0x10);
                    // Copying the uint's bytes into a float array keeps the bit pattern rather
                    // than converting the numeric value.
                    Buffer.BlockCopy(longVal, 0, singleVal, 0, 4);
                    // The fallback's success path does not change UseHexFormat or HexBytes, so
                    // they keep the values an earlier call left.
                    CFVal = singleVal[0];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    return 0;
                }
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
            }
            else
            {
                // The table path reads the raw 32-bit word into floatBits; the display is set to
                // decimal with four bytes before the conversion.
                uint floatBits = 0;
                ret = ModFun.modReadLong(io, ref p, funCode, modbusValue, ref floatBits, false);
                io.module.piPattern[chIndex].HexBytes = 4;
                io.module.piPattern[chIndex].UseHexFormat = false;
                // Hex2Float receives the raw 32-bit register word, whereas the ASCII branch parses
                // decimal text.
                CFVal = Utility.Hex2Float(floatBits);
            }
            return ret;
        }


        /// <summary>
        /// Reads a counter overflow flag into OVal. chIndex -1 names the module-wide request. On
        /// ASCII the reply must start with '!' and how many digits are read depends on the module
        /// ID, fmt and channel count. On Modbus one coil is read, either by hand or from the table
        /// entry. Offline gives 0 and an OVal of 0 on both paths.
        /// </summary>
        public static short Get_CF_Overflow(CIO io, ref CmdDebug p, short chIndex, short fmt, ref short OVal)
        {
            short returnedLength = 0;
            short ret = 0;
            short responseTime = 0;
            p.cmdType = -1;
            // -1 selects the module-wide name with no channel prefix; any other index is prefixed
            // through Var.CHStr.
            if (chIndex == -1)
            {
                p.cmdName = "COUNTER_OVERFLOW";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "COUNTER_OVERFLOW";
            }
            // The module ID is kept in iD because both the request choice and the reply parsing
            // below search it for substrings.
            string iD = io.module.ID;
            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Modules that are not 8-channel, and 8-channel modules whose ID contains
                    // "7088", are asked per channel. Other 8-channel modules are asked once
                    // without a channel digit.
                    if (io.module.cfCh != 8)
                    {
                        // Per-channel request: "$", the address, "7", then the channel, so address
                        // 0x01 and channel 2 give "$0172".
                        cmdStr = string.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
                    }
                    else if (iD.IndexOf("7088") >= 0)
                    {
                        cmdStr = string.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        // One request for the whole module, "$017" for address 0x01.
                        cmdStr = string.Format("${0:X2}7", io.netAddress);
                    }
                }
                else
                {
                    // Slot modules always send the channel: address 0x01, slot 2 and channel 3
                    // give "$01S2C37".
                    cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}7", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;
                // Offline, OVal becomes 0 and nothing is sent or recorded in p.
                if (io.isOffline)
                {
                    ret = 0;
                    OVal = 0;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref returnedLength, cmdStr, ref rec, ref responseTime);
                    if (ret != 0)
                    {
                        return ret;
                    }
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Overflow replies start with '!', not the '>' of data reads; any other lead
                    // gives 12 and leaves OVal unchanged.
                    if (rec[0] != '!')
                    {
                        ret = 12;
                    }
                    else
                    {
                        // An ID containing "84" replies with two hex digits. Otherwise fmt 0 means
                        // six decimal digits, 2-channel modules answer with one hex digit, and the
                        // rest with two. The value always starts after the lead character and
                        // address.
                        if (iD.IndexOf("84") >= 0)
                        {
                            // Two hex digits after the lead and address, so "!0103" gives 3.
                            OVal = Convert.ToInt16(rec.Substring(3, 2), 0x10);
                        }
                        else if (fmt == 0)
                        {
                            // With fmt 0 the six digits are parsed as decimal, so "!01000003"
                            // gives 3. Values above 32767 do not fit a short and make
                            // Convert.ToInt16 throw.
                            OVal = Convert.ToInt16(rec.Substring(3, 6));
                        }
                        else if (io.module.cfCh == 2)
                        {
                            // A single hex digit, so "!01A" gives 10.
                            OVal = Convert.ToInt16(rec.Substring(3, 1), 0x10);
                        }
                        else
                        {
                            OVal = Convert.ToInt16(rec.Substring(3, 2), 0x10);
                        }
                        ret = 0;
                    }
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            // The Modbus offline test runs before the table lookup and returns 0 with OVal 0.
            if (io.isOffline)
            {
                OVal = 0;
                return 0;
            }
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 1;
                // Function 1 reads one coil at 0x40 + chIndex. The flag is in data byte 3.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, 0x40 + chIndex);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // OVal takes the whole first data byte. With one coil requested only bit 0
                    // carries the flag, so a reply with the spare bits cleared gives 0 or 1.
                    OVal = tempRec[3];
                    ret = 0;
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    return ret;
                }
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                return ret;
            }
            // With a table entry, modReadCoils reads cntInput (one) coil from the table address
            // into outBit, and OVal is set only when that call returns 0.
            byte[] outBit = new byte[1];
            short cntInput = 1;
            ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBit);
            if (ret == 0)
            {
                OVal = outBit[0];
            }
            return ret;
        }


        /// <summary>
        /// Writes a channel's preset counter value. The ASCII path first records the command in the
        /// offline list when one is kept for this module, then sends it unless offline. The Modbus
        /// path writes two registers, by hand or through modWriteLong when ModbusTable has an
        /// entry. useProtocol values outside -1 to 3 return 13 without sending.
        /// </summary>
        public static short SetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, uint preset)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = string.Format("CH{0}_PRESET_COUNTER", chIndex);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // preset goes out as eight hex digits: address 0x01, channel 0 and preset
                        // 1000 give "@01P0000003E8". Slot modules put S, the slot, C and the
                        // channel before P.
                        str = string.Format("@{0:X2}P{1:X1}{2:X8}", io.netAddress, chIndex, preset);
                    }
                    else
                    {
                        str = string.Format("@{0:X2}S{1:X1}C{2:X1}P{3:X8}", new object[] { io.netAddress, io.slotLocate, chIndex, preset });
                    }
                    p.cmd = str;
                    // The offline list is written before anything is sent. SetCmd receives the
                    // two-digit hex form of the lead character, the entry name, and the command
                    // text after the lead character and address. A negative index back means no
                    // entry and gives 15.
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        // For "@01P0000003E8" the stored text is "P0000003E8" and the lead code
                        // passed beside it is "40". GetPresetCounterValue_CF later reads such
                        // entries under the same CHn_PRESET_COUNTER name.
                        string cmd = str.Substring(3);
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), p.cmdName, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    // When online, the live result replaces the offline-list status, so 15 is
                    // returned only while offline.
                    if (!io.isOffline)
                    {
                        // doDCONCmd sends p.cmd, which equals str, and fills rec with the module's
                        // answer, replacing anything SetCmd put there.
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // A set is acknowledged with '!'. Offline, rec holds whatever SetCmd left
                        // in it.
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 0x10;
                            // word holds one 16-bit half at a time, and each of the four bytes is
                            // reduced to 0-255 by the division or remainder by 0x100 and the mask.
                            ushort word = 0;
                            byte lowWordHigh = 0;
                            byte lowWordLow = 0;
                            byte highWordHigh = 0;
                            byte highWordLow = 0;
                            // Splits the value into four bytes, low word first and high byte first
                            // within each word, matching the read order. 0x12345678 is sent as 56
                            // 78 12 34.
                            word = (ushort)(preset % 0x10000L);
                            lowWordHigh = (byte)((word / 0x100) & 0xff);
                            lowWordLow = (byte)((word % 0x100) & 0xff);
                            // Dividing by 0x10000 keeps the top 16 bits, so 0x12345678 leaves
                            // 0x1234 here and gives the bytes 12 and 34.
                            word = (ushort)(preset / 0x10000L);
                            highWordHigh = (byte)((word / 0x100) & 0xff);
                            highWordLow = (byte)((word % 0x100) & 0xff);
                            // Function 0x10 writes two registers (byte count 04) starting at 0x60
                            // + chIndex * 2, so channel 1 starts at 0x62. GetPresetCounterValue_CF
                            // reads the same address.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", new object[] { io.netAddress, funCode, 0x60 + (chIndex * 2), lowWordHigh, lowWordLow, highWordHigh, highWordLow });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // The write reply is not inspected beyond doModbusCmd's result:
                            // success returns 0, failure returns that result, and p.rec is filled
                            // either way.
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        // With a table entry, modWriteLong writes the full 32-bit preset to the
                        // table's address; the function code the table returned is not passed on.
                        return ModFun.modWriteLong(io, ref p, modbusValue, preset, false);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads a channel's preset value into preset. On ASCII, the offline list can supply a
        /// reply when the module is offline, and a good live reply is written back to the list and
        /// its description. On Modbus the value is read, described, and during the first update
        /// pass handed back to SetPresetCounterValue_CF.
        /// </summary>
        public static short GetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, ref uint preset)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            string mStrIn = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = string.Format("CH{0}_PRESET_COUNTER", chIndex);
            string cmdName = p.cmdName;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Request "@", the address, "G", then the channel: address 0x01 and channel 3
                    // give "@01G3". The slot form puts the channel before G, as in "@01S2C3G".
                    mStrIn = string.Format("@{0:X2}G{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    mStrIn = string.Format("@{0:X2}S{1:X1}C{2:X1}G", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd(cmdName, ref idx);
                    // Either an empty entry or a negative index means the list has nothing usable,
                    // giving 15; when online that status is then replaced by the live result.
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        // An offline reply is built from the stored entry. The entry's last three
                        // characters begin with the reply's lead character as two hex digits, and
                        // those two digits are turned back into that character. The built reply is
                        // that character, the address as two hex digits, then the value. It
                        // therefore parses like a live reply, with the value starting at index 3.
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // Entries have the form rebuilt below: "40P", the channel digit, eight hex
                        // digits, then "21F". The value therefore starts at index 4, after the
                        // two-digit lead code, the command letter and the channel digit.
                        string entryValue = entry.Substring(4, 8);
                        // With address 0x01 the built reply is "!01000003E8", the same shape as a
                        // live reply, so the parsing below needs no offline case.
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                // When online, the live reply overwrites the one built from the offline list, and
                // its status replaces 15.
                if (!io.isOffline)
                {
                    // Online, the request is sent even when the list supplied a reply, and the
                    // module's answer replaces rec.
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only '!' is accepted; any other lead returns 12 without touching preset or
                    // the list.
                    if (rec[0] == '!')
                    {
                        // Eight hex digits follow the lead character and two-digit address.
                        preset = Convert.ToUInt32(rec.Substring(3, 8), 0x10);
                        // The list and description are refreshed only after the value parsed, so a
                        // bad reply never reaches the stored entry.
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            entry = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            // The entry is rebuilt as "40" (the two-digit hex form of the '@' lead
                            // that the setter hands to SetCmd), then P, the channel digit, the
                            // reply text after the address, and "21F". GetCmd is called here only
                            // to find idx for UpdateCmd; its returned text is replaced.
                            entry = "40P" + chIndex.ToString() + replyData + "21F";
                            // UpdateCmd stores the rebuilt entry at the index GetCmd just found,
                            // and UpdateDescr shows the value as eight hex digits with an h
                            // suffix, so 1000 appears as 000003E8h.
                            io.UpdateCmd(ref idx, cmdName, entry);
                            io.UpdateDescr(ref io, cmdName, preset.ToString("X8") + "h");
                        }
                        ret = 0;
                        return ret;
                    }
                    return 12;
                }
                // Reached only with a non-zero ret: 15 from the list while offline, or a failed
                // send.
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            short modbusRet = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // Reads the pair the preset write uses, 0x60 + chIndex * 2, so channel 2 reads "01
                // 03 00 64 00 02" on address 0x01.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, 0x60 + (chIndex * 2));
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                modbusRet = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (modbusRet == 0)
                {
                    // Same low-word-first order as the counter reads. The unsigned multipliers
                    // keep a top byte of 0x80 or more from turning the sum negative.
                    preset = (((tempRec[3] * 0x100u) + tempRec[4]) + (tempRec[5] * 0x1000000u)) + (tempRec[6] * 0x10000u);
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    modbusRet = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                // The table read fills preset directly through its ref parameter.
                modbusRet = ModFun.modReadLong(io, ref p, funCode, modbusValue, ref preset, false);
            }
            // The description shows the value as eight hex digits with an h suffix, for example
            // 0000FFFFh.
            io.UpdateDescr(ref io, p.cmdName, preset.ToString("X8") + "h");
            // Until the first update pass is done, the value just read is passed back through the
            // setter on a separate CmdDebug flagged needUpdateSetCmd, so p keeps this read's
            // request and reply. Only the Modbus path reaches this point, because the ASCII branch
            // returns above.
            if (!io.hasFinishFirstUpdate)
            {
                // The setter is called with the value held after the read whether or not the read
                // succeeded, and needUpdateSetCmd is cleared again once it returns.
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPresetCounterValue_CF(io, ref debug, chIndex, preset);
                debug.needUpdateSetCmd = false;
            }
            // The read status is returned; the write-back's result is discarded.
            return modbusRet;
        }


        /// <summary>
        /// Writes a channel's maximum counter value. It follows SetPresetCounterValue_CF step for
        /// step, with the '$' lead and command 3 on ASCII, the CHn_MAX_COUNTER name, and registers
        /// from 0x40 on Modbus.
        /// </summary>
        public static short SetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, uint max)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = string.Format("CH{0}_MAX_COUNTER", chIndex);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "$", the address, "3", the channel, then eight hex digits: address 0x01,
                        // channel 1 and max 0xFFFFFFFF give "$0131FFFFFFFF".
                        str = string.Format("${0:X2}3{1:X1}{2:X8}", io.netAddress, chIndex, max);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}C{2:X1}3{3:X8}", new object[] { io.netAddress, io.slotLocate, chIndex, max });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        // The lead '$' goes to SetCmd as "24", and "$0131FFFFFFFF" is stored as
                        // "31FFFFFFFF".
                        string cmd = str.Substring(3);
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), p.cmdName, cmd, ref rec);
                        // A negative index from SetCmd gives 15, which is kept only when offline
                        // because the live send below replaces it.
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // A reply without '!' gives 12, while p.rec still shows what arrived.
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 0x10;
                            ushort word = 0;
                            byte lowWordHigh = 0;
                            byte lowWordLow = 0;
                            byte highWordHigh = 0;
                            byte highWordLow = 0;
                            // max 0x00010002 splits into low word 0x0002 and high word 0x0001,
                            // sent as 00 02 00 01.
                            word = (ushort)(max % 0x10000L);
                            lowWordHigh = (byte)((word / 0x100) & 0xff);
                            lowWordLow = (byte)((word % 0x100) & 0xff);
                            word = (ushort)(max / 0x10000L);
                            highWordHigh = (byte)((word / 0x100) & 0xff);
                            highWordLow = (byte)((word % 0x100) & 0xff);
                            // Same four-byte layout as the preset write, at 0x40 + chIndex * 2.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", new object[] { io.netAddress, funCode, 0x40 + (chIndex * 2), lowWordHigh, lowWordLow, highWordHigh, highWordLow });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        // Table path: modWriteLong receives the table address and the full 32-bit
                        // value.
                        return ModFun.modWriteLong(io, ref p, modbusValue, max, false);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads a channel's maximum counter value into max. It mirrors GetPresetCounterValue_CF:
        /// the offline list can stand in for the module, a good reply refreshes the list, and the
        /// Modbus path ends with the description and the first-update write-back.
        /// </summary>
        public static short GetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, ref uint max)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            string mStrIn = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = string.Format("CH{0}_MAX_COUNTER", chIndex);
            string cmdName = string.Format("CH{0}_MAX_COUNTER", chIndex);
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "$", the address, "3", the channel: "$0131" for address 0x01 and channel 1.
                    // The setter sends the same text followed by the eight-digit value.
                    mStrIn = string.Format("${0:X2}3{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}C{2:X1}3", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd(cmdName, ref idx);
                    // 15 when the list has no usable entry; when online the live result replaces
                    // it.
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        // For the entry "2431FFFFFFFF21F" the suffix gives '!' and the value at
                        // index 4 is "FFFFFFFF", so with address 0x01 the built reply is
                        // "!01FFFFFFFF".
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        string entryValue = entry.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Parsed unsigned, so "FFFFFFFF" gives 4294967295 without overflow.
                        max = Convert.ToUInt32(rec.Substring(3, 8), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            entry = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            // The entry is rebuilt as "24" (the hex form of the '$' lead), command
                            // 3, the channel digit and the value. This matches the Substring(4, 8)
                            // read above.
                            entry = "243" + chIndex.ToString() + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, entry);
                            io.UpdateDescr(ref io, cmdName, max.ToString("X8") + "h");
                        }
                        ret = 0;
                        return ret;
                    }
                    // 12 for a reply that does not start with '!'.
                    return 12;
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            short modbusRet = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // Reads the two registers that SetMaxCounter_CF writes at 0x40 + chIndex * 2.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, 0x40 + (chIndex * 2));
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                modbusRet = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (modbusRet == 0)
                {
                    // Bytes FF FF 00 00 give low word 0xFFFF and high word 0x0000, so max is
                    // 0x0000FFFF, 65535.
                    max = (((tempRec[3] * 0x100u) + tempRec[4]) + (tempRec[5] * 0x1000000u)) + (tempRec[6] * 0x10000u);
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    modbusRet = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                // The table read fills max through its ref parameter.
                modbusRet = ModFun.modReadLong(io, ref p, funCode, modbusValue, ref max, false);
            }
            // The description is written whatever the read result, so after a failure it shows the
            // value max already held.
            io.UpdateDescr(ref io, p.cmdName, max.ToString("X8") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                // During the first update pass the value read is written back through
                // SetMaxCounter_CF on a separate CmdDebug.
                SetMaxCounter_CF(io, ref debug, chIndex, max);
                debug.needUpdateSetCmd = false;
            }
            return modbusRet;
        }


        /// <summary>
        /// Reads the module's alarm mode into mode. The ASCII path uses the '~' command and the
        /// CF_ALARM_MODE offline entry; the Modbus path reads coil 0x8B directly, without asking
        /// ModbusTable. SetModuleMode_CF writes the same entry and coil.
        /// </summary>
        public static short GetModuleMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            string mStrIn = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "CF_ALARM_MODE";
            string cmdName = "CF_ALARM_MODE";
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "~", the address, "A": "~01A" for address 0x01. Slot modules add S and the
                    // slot before A, as in "~01S2A".
                    mStrIn = string.Format("~{0:X2}A", io.netAddress);
                }
                else
                {
                    mStrIn = string.Format("~{0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd(cmdName, ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        // 15 when no entry exists; replaced by the live result when online.
                        ret = 15;
                    }
                    else
                    {
                        // For the entry "7EA121F" the suffix gives '!' and the digit is "1", so
                        // with address 0x01 the built reply is "!011".
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // Entries are "7EA" plus one digit, so the mode is at index 3.
                        string entryValue = entry.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // One hex digit after the address, so "!011" gives 1.
                        mode = Convert.ToInt16(rec.Substring(3, 1), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            entry = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            // Stored back as "7EA", the reply digit and "21F", which the offline
                            // reader above parses again.
                            entry = "7EA" + replyData + "21F";
                            io.UpdateCmd(ref idx, p.cmdName, entry);
                            // The description is the mode as hex without padding, so 1 shows as
                            // "1".
                            io.UpdateDescr(ref io, cmdName, mode.ToString("X"));
                        }
                        ret = 0;
                        return ret;
                    }
                    return 12;
                }
                return ret;
            }
            // Function 1 reads the single coil at 0x8B. Its bit arrives in data byte 3.
            ushort outputBits = 1;
            // Address 0x01 gives the request "01 01 00 8B 00 01".
            p.cmd = string.Format("{0:X2} {1:X2} 00 8B 00 01", io.netAddress, outputBits);
            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
            byte[] tempRec = new byte[0x400];
            short modbusRet = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
            if (modbusRet == 0)
            {
                // A single coil arrives in bit 0 of the first data byte, so mode is 0 or 1 when
                // the spare bits are clear.
                mode = tempRec[3];
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                modbusRet = 0;
            }
            else
            {
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
            }
            // The description and the first-update write-back run whatever modbusRet is.
            io.UpdateDescr(ref io, p.cmdName, mode.ToString("X"));
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                // SetModuleMode_CF writes coil 0x8B with FF 00 for any non-zero mode, so feeding
                // the value back writes the state just read.
                SetModuleMode_CF(io, ref debug, mode);
                debug.needUpdateSetCmd = false;
            }
            return modbusRet;
        }


        public static short ClearAlarmLatch_CF(CIO io, ref CmdDebug p)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = 20;
            p.cmdName = "COUNTER_ALARM_LATCH";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Address 0x01 gives "@01CA"; with slot 3 the text is "@01S3CA".
                        str = string.Format("@{0:X2}CA", io.netAddress);
                    }
                    else
                    {
                        str = string.Format("@{0:X2}S{1:X1}CA", io.netAddress, io.slotLocate);
                    }
                    p.cmd = str;
                    // Offline, nothing is sent and rec is set to "!01"; p.rec and p.responseTime
                    // are left as they were.
                    if (io.isOffline)
                    {
                        num = 0;
                        rec = "!01";
                    }
                    else
                    {
                        // A non-zero send result is returned unchanged, and a reply without '!'
                        // gives 12.
                        num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!')
                            {
                                num = 12;
                            }
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        short fnCode = 5;
                        // Function 5 writes the coil at 0x8C on.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 8C FF 00", io.netAddress, fnCode);
                        byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                        byte[] tempRec = new byte[0x400];
                        // The coil-write reply is not parsed; only doModbusCmd's result decides
                        // what is returned.
                        num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return 0;
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        return num;
                    }
            }
            // useProtocol values outside -1 to 3 give 13 without sending.
            return 13;
        }


        /// <summary>
        /// Sends the clear command for one channel's counter, named CHn_COUNTER. The ASCII command
        /// is recorded in the offline list, then sent when online; the Modbus path writes one coil
        /// whose address depends on the module ID, with no ModbusTable lookup.
        /// </summary>
        public static short ClearCounter_CF(CIO io, ref CmdDebug p, short chIndex)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = 20;
            p.cmdName = string.Format("CH{0}_COUNTER", chIndex);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "$", the address, "6", then the channel: "$0162" on address 0x01 and
                        // channel 2.
                        str = string.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}C{2:X1}6", new object[] { io.netAddress, io.slotLocate, chIndex });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        // "$0162" is stored under CHn_COUNTER as "62" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), p.cmdName, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // '!' acknowledges the clear; any other lead gives 12.
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        // The coil address depends on the module ID: 0x40 + channel for IDs
                        // containing "7088", 0x0200 + channel for an exact "7084", and 0x84 +
                        // channel otherwise. Writing FF 00 sets the coil.
                        short fnCode = 5;
                        if (io.module.ID.IndexOf("7088") >= 0)
                        {
                            // For channel 3 this branch writes coil 0x43, the last branch writes
                            // 0x87, and the exact-ID branch puts 02 in the high address byte and
                            // the channel in the low byte, giving 0x0203.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, fnCode, 0x40 + (byte) chIndex);
                        }
                        else if (io.module.ID == "7084")
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fnCode, (int) (byte) chIndex);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, fnCode, 0x84 + (byte) chIndex);
                        }
                        byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                        byte[] tempRec = new byte[0x400];
                        // Only doModbusCmd's result decides success; p.rec receives the raw reply
                        // either way.
                        num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return 0;
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        return num;
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads a channel's alarm limit into limit. Channel 0 uses the RP request and every other
        /// channel RA, and the offline entry CHn_CF_ALARM_VALUE is shared with SetAlarmHiLimit_CF.
        /// The Modbus path reads two registers at a fixed address without asking ModbusTable.
        /// </summary>
        public static short GetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, ref uint limit)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            string mStrIn = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = string.Format("CH{0}_CF_ALARM_VALUE", chIndex);
            string cmdName = p.cmdName;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // chIndex 0 selects "@01RP" for address 0x01; every other value, not only 1,
                    // selects "@01RA".
                    if (chIndex == 0)
                    {
                        mStrIn = string.Format("@{0:X2}RP", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("@{0:X2}RA", io.netAddress);
                    }
                }
                else if (chIndex == 0)
                {
                    mStrIn = string.Format("@{0:X2}S{1:X1}RP", io.netAddress, io.slotLocate);
                }
                else
                {
                    mStrIn = string.Format("@{0:X2}S{1:X1}RA", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd(cmdName, ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        // 15 when the entry is missing; replaced when online.
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // For the entry "40PA0000012C21F" the value at index 4 is "0000012C" and
                        // the suffix gives '!', so address 0x01 yields "!010000012C".
                        string entryValue = entry.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Eight hex digits parsed unsigned: "!010000012C" gives 300.
                        limit = Convert.ToUInt32(rec.Substring(3, 8), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            entry = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            if (chIndex == 0)
                            {
                                // Entries mirror the set forms: "40PA" or "40SA" plus eight hex
                                // digits, so the value starts at index 4.
                                entry = "40PA" + replyData + "21F";
                            }
                            else
                            {
                                entry = "40SA" + replyData + "21F";
                            }
                            // The description shows the limit as eight hex digits with an h
                            // suffix, such as 0000012Ch.
                            io.UpdateCmd(ref idx, cmdName, entry);
                            io.UpdateDescr(ref io, cmdName, limit.ToString("X8") + "h");
                        }
                        ret = 0;
                        return ret;
                    }
                    return 12;
                }
                return ret;
            }
            // outputBits holds the function code here, 3, not a bit count.
            ushort outputBits = 3;
            // Reads the same two registers the setter writes, at 0x80 + chIndex * 2.
            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, outputBits, (byte) (0x80 + (chIndex * 2)));
            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
            byte[] tempRec = new byte[0x400];
            short modbusRet = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
            if (modbusRet == 0)
            {
                // For channel 1 the read starts at 0x82; data bytes 01 2C 00 00 give 0x0000012C,
                // which is 300.
                limit = (((tempRec[3] * 0x100u) + tempRec[4]) + (tempRec[5] * 0x1000000u)) + (tempRec[6] * 0x10000u);
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                modbusRet = 0;
            }
            else
            {
                p.responseTime = responseTime;
                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
            }
            // The description and write-back run even after a failed read, using the value limit
            // already held.
            io.UpdateDescr(ref io, p.cmdName, limit.ToString("X8") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                // SetAlarmHiLimit_CF writes the value back with its own CmdDebug during the first
                // update pass.
                SetAlarmHiLimit_CF(io, ref debug, chIndex, limit);
                debug.needUpdateSetCmd = false;
            }
            return modbusRet;
        }


        /// <summary>
        /// Sets the module's digital outputs from the bits of DOut; cmdType is 2. The ASCII path
        /// sends the DO command and records it as CF_DO in the offline list. The Modbus path writes
        /// doCh coils from address 0, or from the ModbusTable address when there is an entry.
        /// </summary>
        public static short SetDOOutput_CF(CIO io, ref CmdDebug p, short DOut)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            p.cmdType = 2;
            p.cmdName = "CF_DO";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // DOut goes out as two hex digits, so DOut 5 on address 0x01 gives
                        // "@01DO05".
                        str = string.Format("@{0:X2}DO{1:X2}", io.netAddress, DOut);
                    }
                    else
                    {
                        str = string.Format("@{0:X2}S{1:X1}DO{2:X2}", new object[] { io.netAddress, io.slotLocate, DOut });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        string cmd = str.Substring(3);
                        // "@01DO05" is stored under CF_DO as "DO05" with lead "40".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), p.cmdName, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // A reply without '!' gives 12.
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 15;
                        ushort startAddrt = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Function 15 writes io.module.doCh coils from address 0 with one data
                            // byte, so only the low 8 bits of DOut are sent. The coil count's high
                            // byte is always 00.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} 01 {3:X2}", new object[] { io.netAddress, funCode, io.module.doCh, (byte) (DOut & 0xff) });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        // Only the low byte goes out, so DOut 0x103 writes 0x03.
                        outBits[0] = (byte) (DOut & 0xff);
                        short cntOutput = io.module.doCh;
                        // modWriteCoils gets the table address, doCh coils and the one-byte
                        // buffer; the table's function code is not passed.
                        return ModFun.modWriteCoils(io, ref p, startAddrt, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Sets the alarm enable state. mode chooses how status is read: in mode 0 each channel
        /// gets its own command from bits 0 and 1, in other modes one command covers both. ASCII
        /// commands go to the offline list and then to the module; Modbus writes two coils at 0x88
        /// or at the table address. p.cmdName is set per command, not once at the top.
        /// </summary>
        public static short SetAlarmStatus_CF(CIO io, ref CmdDebug p, byte mode, byte status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    // idstr receives the reply to the first command and idstr2 the reply to the
                    // second.
                    string idstr = string.Empty, mStrIn2 = string.Empty, idstr2 = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // In mode 0, bit 0 of status enables channel 0 and bit 1 enables channel
                        // 1. Each channel gets its own EA or DA command, so status 2 sends DA0
                        // then EA1. status must be 0 to 3 for both commands to be built.
                        if (mode == 0)
                        {
                            switch (status)
                            {
                                case 0:
                                    mStrIn = String.Format("@{0:X2}DA0", io.netAddress);
                                    mStrIn2 = String.Format("@{0:X2}DA1", io.netAddress);
                                    break;

                                case 1:
                                    mStrIn = String.Format("@{0:X2}EA0", io.netAddress);
                                    mStrIn2 = String.Format("@{0:X2}DA1", io.netAddress);
                                    break;

                                case 2:
                                    mStrIn = String.Format("@{0:X2}DA0", io.netAddress);
                                    mStrIn2 = String.Format("@{0:X2}EA1", io.netAddress);
                                    break;

                                case 3:
                                    mStrIn = String.Format("@{0:X2}EA0", io.netAddress);
                                    mStrIn2 = String.Format("@{0:X2}EA1", io.netAddress);
                                    break;
                                default:
                                    break;
                            }
                            // p.cmd, cmdType and cmdName are set for each command so each offline
                            // entry and each reply is recorded under its own channel name.
                            p.cmd = mStrIn;
                            p.cmdType = CmdDebug.CT_SET;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && (!io.module.remote8K))
                            {
                                idx = -1;
                                String cmd = mStrIn.Substring(3);
                                // The first command is stored under CH0_CF_ALARM_STATUS; for
                                // "@01DA0" the text is "DA0" and the lead "40".
                                io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn[0])), p.cmdName, cmd, ref idstr);
                                num = (short) ((idx < 0) ? 15 : 0);
                            }
                            if (!io.isOffline)
                            {
                                // Sends the CH0 command and puts its reply in idstr.
                                num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                            }
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = idstr;
                                if (idstr[0] != '!')
                                {
                                    num = 12;
                                }
                            }
                            // Waits 10 ms before the second command. num from the first command is
                            // overwritten by the second, so only the CH1 result is returned.
                            System.Threading.Thread.Sleep(10);
                            // p is reused for the second command, so after return it describes
                            // only the CH1 exchange.
                            p.cmd = mStrIn2;
                            p.cmdType = CmdDebug.CT_SET;
                            p.cmdName = "CH1_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && (!io.module.remote8K))
                            {
                                idx = -1;
                                String cmd2 = mStrIn2.Substring(3);
                                // Stored under CH1_CF_ALARM_STATUS; the lead code comes from
                                // mStrIn, whose first character is the same '@' that mStrIn2
                                // starts with.
                                io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn[0])), "CH1_CF_ALARM_STATUS", cmd2, ref idstr2);
                                num = (short) ((idx < 0) ? 15 : 0);
                            }
                            if (!io.isOffline)
                            {
                                // mStrIn2 is passed directly and equals p.cmd here.
                                num = io.doDCONCmd(p, ref returnedLength, mStrIn2, ref idstr2, ref responseTime);
                            }
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = idstr2;
                                if (idstr2[0] != '!')
                                {
                                    num = 12;
                                }
                            }
                        }
                        else
                        {
                            // Modes other than 0 use one command for both channels: status 0
                            // disables, 0x4d selects EAM, and every other value selects EAL.
                            if (status == 0)
                            {
                                // On address 0x01, status 0 gives "@01DA", 0x4d gives "@01EAM",
                                // and 0x4c or any other value gives "@01EAL".
                                mStrIn = String.Format("@{0:X2}DA", io.netAddress);
                            }
                            else if (status == 0x4d)
                            {
                                mStrIn = String.Format("@{0:X2}EAM", io.netAddress);
                            }
                            else
                            {
                                mStrIn = String.Format("@{0:X2}EAL", io.netAddress);
                            }
                            p.cmd = mStrIn;
                            p.cmdType = CmdDebug.CT_SET;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && (!io.module.remote8K))
                            {
                                idx = -1;
                                String cmd = mStrIn.Substring(3);
                                // Only the CH0 entry is written in these modes.
                                io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn[0])), "CH0_CF_ALARM_STATUS", cmd, ref idstr);
                                num = (short) ((idx < 0) ? 15 : 0);
                            }
                            if (!io.isOffline)
                            {
                                num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                            }
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = idstr;
                                if (idstr[0] != '!')
                                {
                                    num = 12;
                                }
                            }
                        }
                    }
                    else if (mode == 0)
                    {
                        // Slot modules use the same per-channel scheme with S and the slot number
                        // after the address: status 1 with slot 2 gives "@01S2EA0" then
                        // "@01S2DA1".
                        switch (status)
                        {
                            case 0:
                                mStrIn = String.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
                                mStrIn2 = String.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
                                break;

                            case 1:
                                mStrIn = String.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
                                mStrIn2 = String.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
                                break;

                            case 2:
                                mStrIn = String.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
                                mStrIn2 = String.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
                                break;

                            case 3:
                                mStrIn = String.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
                                mStrIn2 = String.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
                                break;
                            default:
                                break;
                        }
                        p.cmd = mStrIn;
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "CH0_CF_ALARM_STATUS";
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            String cmd = mStrIn.Substring(3);
                            // The entry name here is CH0_CF_ALARM_STATUS, the same one the XN
                            // branch uses.
                            io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn[0])), p.cmdName, cmd, ref idstr);
                            num = (short) ((idx < 0) ? 15 : 0);
                        }
                        if (!io.isOffline)
                        {
                            num = io.doDCONCmd(p, ref returnedLength, mStrIn, ref idstr, ref responseTime);
                        }
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = idstr;
                            if (idstr[0] != '!')
                            {
                                num = 12;
                            }
                        }
                        // The same 10 ms pause separates the CH0 and CH1 commands for slot
                        // modules.
                        System.Threading.Thread.Sleep(10);
                        p.cmd = mStrIn2;
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "CH1_CF_ALARM_STATUS";
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            String cmd = mStrIn2.Substring(3);
                            // Here the lead code comes from mStrIn2 itself.
                            io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn2[0])), p.cmdName, cmd, ref idstr2);
                            num = (short) ((idx < 0) ? 15 : 0);
                        }
                        if (!io.isOffline)
                        {
                            num = io.doDCONCmd(p, ref returnedLength, mStrIn2, ref idstr2, ref responseTime);
                        }
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = idstr2;
                            if (idstr2[0] != '!')
                            {
                                num = 12;
                            }
                        }
                    }
                    else
                    {
                        if (status == 0)
                        {
                            // Slot form of the single-command modes: "@01S2DA", "@01S2EAM" or
                            // "@01S2EAL".
                            mStrIn = String.Format("@{0:X2}S{1:X1}DA", io.netAddress, io.slotLocate);
                        }
                        else if (status == 0x4d)
                        {
                            mStrIn = String.Format("@{0:X2}S{1:X1}EAM", io.netAddress, io.slotLocate);
                        }
                        else
                        {
                            mStrIn = String.Format("@{0:X2}S{1:X1}EAL", io.netAddress, io.slotLocate);
                        }
                        p.cmd = mStrIn;
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "CH0_CF_ALARM_STATUS";
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            String cmd = mStrIn.Substring(3);
                            io.SetCmd(ref idx, String.Format("{0:X2}", System.Convert.ToByte(mStrIn[0])), p.cmdName, cmd, ref idstr);
                            num = (short) ((idx < 0) ? 15 : 0);
                        }
                        if (!io.isOffline)
                        {
                            num = io.doDCONCmd(p, ref returnedLength, mStrIn, ref idstr, ref responseTime);
                        }
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = idstr;
                            if (idstr[0] != '!')
                            {
                                num = 12;
                            }
                        }
                    }
                    // num holds the result of the last command sent.
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort startAddrt = 0;
                        p.cmdType = CmdDebug.CT_SET;
                        // The Modbus path records both channels under one name,
                        // CF_ALARM_MODE_STATUS, which GetOutputAlarmState_CF also uses for its
                        // second read.
                        p.cmdName = "CF_ALARM_MODE_STATUS";
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 15;
                            // Address 0x01, mode 0 and status 2 give "01 0F 00 88 00 02 01 02".
                            if (mode == 0)
                            {
                                // Function 15 writes two coils from 0x88 with one data byte. In
                                // mode 0, status goes out unchanged as the per-channel bit pair.
                                p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 {2:X2}", io.netAddress, funCode, status);
                            }
                            else
                            {
                                // In modes other than 0, status 0 writes 00, 0x4d writes 01 and
                                // any other status (0x4c) writes 03, as in the DCON branch.
                                // GetOutputAlarmState_CF reads 01 back as 1 and 03 as 2.
                                if (status == 0)
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 00", io.netAddress, funCode);
                                }
                                else if (status == 0x4d)
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 01", io.netAddress, funCode);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 03", io.netAddress, funCode);
                                }
                            }
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        // Two coils in one data byte, written from the table address; the values
                        // below match the fallback bytes.
                        short coilCount = 2;
                        short outBitsNum = 1;
                        byte[] outBits = new byte[1];
                        p.cmdType = CmdDebug.CT_SET;
                        if (mode == 0)
                        {
                            // In mode 0 status is passed through unchanged, so its low two bits
                            // land on the two coils.
                            outBits[0] = status;
                        }
                        else if (status == 0)
                        {
                            outBits[0] = 0;
                        }
                        else if (status == 0x4d)
                        {
                            outBits[0] = 1;
                        }
                        else
                        {
                            outBits[0] = 3;
                        }
                        // Writes two coils, the same pair read back at 0x88 by
                        // GetOutputAlarmState_CF.
                        return ModFun.modWriteCoils(io, ref p, startAddrt, coilCount, outBitsNum, outBits);
                    }
            }
            // Other protocol values give 13 without sending.
            return 13;
        }


        /// <summary>
        /// Reads the alarm state and the digital output bits: status receives the alarm value and
        /// DOBitArr receives doCh output bits. The ASCII path sends one DI request and parses both
        /// from its reply. The Modbus path makes two reads in turn, the DO coils and then the coil
        /// pair at 0x88, with mode deciding how the second is decoded. Only the Modbus path reaches
        /// the first-update write-back at the end.
        /// </summary>
        public static short GetOutputAlarmState_CF(CIO io, ref CmdDebug p, short mode, ref short status, byte[] DOBitArr)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            p.cmdType = -1;
            p.cmdName = "CF_ALARM_DO_STATUS";
            if (io.useProtocol < 1)
            {
                string mStrIn = string.Empty;
                string idstr = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "@01DI" for address 0x01, or "@01S2DI" for slot 2.
                    mStrIn = string.Format("@{0:X2}DI", io.netAddress);
                }
                else
                {
                    mStrIn = string.Format("@{0:X2}S{1:X1}DI", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                string doDigits = string.Empty;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    // The offline reply comes from the CF_ALARM_MODE entry, not a DI entry. Its
                    // digit at index 3 becomes the status, and io.module.doPattern.DOValue becomes
                    // the DO bits.
                    rec = io.GetCmd("CF_ALARM_MODE", ref idx);
                    if ((rec == string.Empty) || (idx < 0))
                    {
                        // 15 when the CF_ALARM_MODE entry is missing; replaced when online.
                        num = 15;
                    }
                    else
                    {
                        // For the entry "7EA121F" the suffix gives '!' and the mode digit is "1".
                        string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                        string modeDigit = rec.Substring(3, 1);
                        // X1 gives one hex digit for DOValue values up to 0xF.
                        doDigits = io.module.doPattern.DOValue.ToString("X1");
                        // The built value is the alarm-mode digit, "0", the DO digit, then "00".
                        // Mode 1 with DOValue 5 gives "10500", which parses below as status 1 and
                        // DO byte 0x05.
                        string entryValue = modeDigit + "0" + doDigits + "00";
                        // With address 0x01 the example of mode 1 and DOValue 5 becomes
                        // "!0110500".
                        idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        num = 0;
                    }
                }
                if (!io.isOffline)
                {
                    num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                }
                if (num == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = idstr;
                    if (idstr[0] == '!')
                    {
                        // One hex digit of status follows the address, then two hex digits of DO
                        // bits. These are spread over io.module.doCh entries of DOBitArr.
                        status = Convert.ToInt16(idstr.Substring(3, 1), 0x10);
                        short doBits = Convert.ToInt16(idstr.Substring(4, 2), 0x10);
                        Protocol.toBinary((uint) doBits, io.module.doCh, DOBitArr);
                        // The offline list is refreshed here only when io.TT is not 0x51.
                        if (((io.TT != 0x51) && io.hasOfflineCmdList) && (!io.module.remote8K))
                        {
                            entry = string.Empty;
                            string idstr1 = string.Empty;
                            idx = -1;
                            // The alarm-mode digit stored under CF_ALARM_MODE decides which
                            // command forms the two channel entries are rewritten with.
                            idstr1 = io.GetCmd("CF_ALARM_MODE", ref idx);
                            if (idx >= 0)
                            {
                                // An alarm-mode digit of 0 means status holds per-channel enable
                                // bits: 0 to 3, bit 0 for CH0 and bit 1 for CH1. Any other digit
                                // means status 0, 1 and 2 stand for the DA, EAM and EAL forms
                                // shared by both channels.
                                if ((idstr1.Substring(3, 1)) == "0")
                                {
                                    switch (status)
                                    {
                                        case 0:
                                            // GetCmd only locates idx; each entry is overwritten
                                            // with a fixed command text matching what
                                            // SetAlarmStatus_CF would send.
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            // Status 0 rewrites CH0 with "40DA021F" and CH1 with
                                            // "40DA121F", the stored forms of the "DA0" and "DA1"
                                            // commands with lead "40".
                                            entry = "40DA021F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40DA121F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                            break;

                                        case 1:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            entry = "40EA021F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40DA121F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                            break;

                                        case 2:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            entry = "40DA021F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40EA121F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
                                            break;

                                        case 3:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            entry = "40EA021F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40EA121F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (status)
                                    {
                                        case 0:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            // Both entries get the same module-wide text here,
                                            // since SetAlarmStatus_CF sends one command in these
                                            // modes.
                                            entry = "40DA21F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40DA21F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                            break;

                                        case 1:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            entry = "40EAM21F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Momentray");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40EAM21F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Momentray");
                                            break;

                                        case 2:
                                            entry = io.GetCmd("CH0_CF_ALARM_STATUS", ref idx);
                                            entry = "40EAL21F";
                                            io.UpdateCmd(ref idx, "CH0_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Latch");
                                            entry = io.GetCmd("CH1_CF_ALARM_STATUS", ref idx);
                                            entry = "40EAL21F";
                                            io.UpdateCmd(ref idx, "CH1_CF_ALARM_STATUS", entry);
                                            io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Latch");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            // entry holds the last text written in the switch, or stays empty when
                            // status matched no case.
                            if ((entry == string.Empty) || (idx < 0))
                            {
                                num = 15;
                            }
                            else
                            {
                                // idstr is rebuilt from the last entry written: its lead, the
                                // address, "0" and the two characters at index 4.
                                string entryLead = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                                doDigits = entry.Substring(4, 2);
                                string entryData = "0" + doDigits;
                                idstr = string.Format("{0}{1:X2}{2}", entryLead, io.netAddress, entryData);
                                num = 0;
                            }
                        }
                        // Once the reply has parsed, num is set to 0, replacing whatever the list
                        // update set.
                        num = 0;
                    }
                    else
                    {
                        num = 12;
                    }
                }
                return num;
            }
            // Modbus path. cmdType and cmdName are set again before the first table lookup.
            p.cmdType = -1;
            p.cmdName = "CF_ALARM_DO_STATUS";
            ushort ctrlAddr = 0;
            ushort startAddrt = 0;
            // On Modbus two reads follow in turn: the DO coils first, then the alarm-mode coils.
            // Offline, both report 0.
            if (io.isOffline)
            {
                // Offline, DOBitArr is filled from 0 so every output bit reads 0, and no request
                // is sent.
                Protocol.toBinary(0u, io.module.doCh, DOBitArr);
                num = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref ctrlAddr, ref startAddrt))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    ctrlAddr = 1;
                    // Function 1 reads two coils from address 0.
                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 02", io.netAddress, ctrlAddr);
                    byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] tempRec = new byte[0x400];
                    num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                    if (num == 0)
                    {
                        // The first data byte holds the coil bits; with doCh 2, bits 0 and 1
                        // become the two DOBitArr entries.
                        Protocol.toBinary(tempRec[3], io.module.doCh, DOBitArr);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        num = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    }
                }
                else
                {
                    byte[] buffer4 = new byte[1];
                    short cntOutput = io.module.doCh;
                    // The table path reads doCh coils from startAddrt, with the table's function
                    // code in ctrlAddr.
                    num = ModFun.modReadCoils(io, ref p, ctrlAddr, startAddrt, cntOutput, 1, buffer4);
                    if (num == 0)
                    {
                        Protocol.toBinary(buffer4[0], io.module.doCh, DOBitArr);
                    }
                }
                // A 10 ms pause separates the two Modbus reads.
                System.Threading.Thread.Sleep(10);
            }
            p.cmdType = -1;
            // cmdName is switched before the second GetModbus call, which receives p, so that
            // lookup gets its own name.
            p.cmdName = "CF_ALARM_MODE_STATUS";
            // The second read's offline branch gives status 0 without sending.
            if (io.isOffline)
            {
                status = 0;
                num = 0;
            }
            else if (!ModbusTable.GetModbus(io, ref p, ref ctrlAddr, ref startAddrt))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                ctrlAddr = 1;
                // Reads the two coils at 0x88 that SetAlarmStatus_CF writes.
                p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02", io.netAddress, ctrlAddr);
                byte[] buffer8 = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                num = io.doModbusCmd(p, (short) buffer8.Length, buffer8, ref returnedLength, tempRec, ref responseTime);
                if (num == 0)
                {
                    // In mode 1 the coil pair is decoded back: 01 gives status 1 and 11 gives
                    // status 2. Anything else gives 0. This is the inverse of the mapping
                    // SetAlarmStatus_CF writes.
                    if (mode == 1)
                    {
                        if (tempRec[3] == 1)
                        {
                            status = 1;
                            io.UpdateDescr(ref io, p.cmdName, "Momentray");
                        }
                        else if (tempRec[3] == 3)
                        {
                            status = 2;
                            io.UpdateDescr(ref io, p.cmdName, "Latch");
                        }
                        else
                        {
                            status = 0;
                            io.UpdateDescr(ref io, p.cmdName, "Disable");
                        }
                    }
                    else
                    {
                        // Outside mode 1 the byte is used as is and indexes Var.checksumStr for
                        // the description, so it must fall inside that array.
                        status = tempRec[3];
                        io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[status]);
                    }
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    num = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 2;
                // cntInput is 2, so both alarm coils come back together in outBits[0].
                num = ModFun.modReadCoils(io, ref p, ctrlAddr, startAddrt, cntInput, 1, outBits);
                if (num == 0)
                {
                    if (mode == 1)
                    {
                        if (outBits[0] == 1)
                        {
                            status = 1;
                            io.UpdateDescr(ref io, p.cmdName, "Momentray");
                        }
                        else if (outBits[0] == 3)
                        {
                            status = 2;
                            io.UpdateDescr(ref io, p.cmdName, "Latch");
                        }
                        else
                        {
                            status = 0;
                            io.UpdateDescr(ref io, p.cmdName, "Disable");
                        }
                    }
                    else
                    {
                        // Outside mode 1 bit 0 is CH0 and bit 1 is CH1, as the descriptions show:
                        // 2 means CH0 disabled and CH1 enabled.
                        status = outBits[0];
                        switch (status)
                        {
                            case 0:
                                io.UpdateDescr(ref io, p.cmdName, "CH0:Disable CH1:Disable");
                                break;

                            case 1:
                                io.UpdateDescr(ref io, p.cmdName, "CH0:Enable CH1:Disable");
                                break;

                            case 2:
                                io.UpdateDescr(ref io, p.cmdName, "CH0:Disable CH1:Enable");
                                break;

                            case 3:
                                io.UpdateDescr(ref io, p.cmdName, "CH0:Enable CH1:Enable");
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            // Only the Modbus path reaches this point; mode and status are narrowed to byte for
            // the setter.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                byte setStatus = (byte) status;
                if (mode == 1)
                    setStatus = (byte) ((status == 1) ? 0x4d : ((status == 2) ? 0x4c : 0));
                SetAlarmStatus_CF(io, ref debug, (byte) mode, setStatus);
                debug.needUpdateSetCmd = false;
            }
            // num holds the second read's result, and that is what is returned.
            return num;
        }


        /// <summary>
        /// Enables or disables counting. chIndex -1 names the module-wide setting. The ASCII path
        /// sends a mask on 8-channel XN modules and a channel digit plus status elsewhere; the
        /// Modbus path writes a register for one module ID and a per-channel coil for the rest. The
        /// offline entry names differ from p.cmdName so that GetCounterStatus_CF finds them.
        /// </summary>
        public static short SetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex, short status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            if (chIndex == -1)
            {
                p.cmdName = "COUNTER_ENABLE_STATUS";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";
            }
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // 8-channel modules take one two-digit hex mask covering every channel, so
                        // chIndex is not sent. Other modules take the channel and the status as
                        // single hex digits.
                        if (io.module.cfCh == 8)
                        {
                            // status 0x0F on address 0x01 gives "$0150F".
                            str = string.Format("${0:X2}5{1:X2}", io.netAddress, status);
                        }
                        else
                        {
                            // Channel 1 with status 1 on address 0x01 gives "$01511".
                            str = string.Format("${0:X2}5{1:X1}{2:X1}", io.netAddress, chIndex, status);
                        }
                    }
                    else
                    {
                        // Slot form: slot 2, channel 1 and status 1 give "$01S2C151".
                        str = string.Format("${0:X2}S{1:X1}C{2:X1}5{3:X1}", new object[] { io.netAddress, io.slotLocate, chIndex, status });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        // The offline entry name differs from p.cmdName: ENABLE_COUNTSTATUS for
                        // the whole-module form and CHn_COUNT_STATUS per channel.
                        // GetCounterStatus_CF looks up the same names.
                        if (chIndex == -1)
                        {
                            idstr = "ENABLE_COUNTSTATUS";
                        }
                        else
                        {
                            idstr = string.Format("CH{0}_COUNT_STATUS", chIndex);
                        }
                        // "$0150F" is stored as "50F" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            // A reply without '!' gives 12.
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 5;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The listed ID keeps the enables in holding register 0x1E9, written
                            // with function 6. Other modules use a coil at 0x86 + chIndex.
                            if (io.module.ID == "7084")
                            {
                                funCode = 6;
                                modbusValue = 0x1e9;
                                // Register address and value are each split high byte first, so
                                // 0x1E9 goes out as 01 E9.
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (status / 0x100) & 0xff, (byte) (status % 0x100) & 0xff });
                            }
                            else
                            {
                                funCode = 5;
                                if (status == 0)
                                {
                                    // status 0 writes 00 00 and any other value FF 00 to coil 0x86
                                    // + chIndex, so channel 1 uses coil 0x87.
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, funCode, (byte) (0x86 + chIndex));
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, funCode, (byte) (0x86 + chIndex));
                                }
                            }
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        if (io.module.ID == "7084")
                        {
                            // For that ID the table path writes status as one register to the
                            // table address.
                            return ModFun.modWriteInt(io, ref p, modbusValue, status);
                        }
                        if (status == 0)
                        {
                            return ModFun.modWriteSingleCoil(io, ref p, modbusValue, false);
                        }
                        // Any non-zero status turns the coil on.
                        return ModFun.modWriteSingleCoil(io, ref p, modbusValue, true);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the counter enable state into status and copies it into each channel's piPattern
        /// ChEnable. On 8-channel modules status is a mask over every channel; otherwise only
        /// chIndex's entry changes. The ASCII path keeps the offline list in step, and the Modbus
        /// path ends with the description and the first-update write-back.
        /// </summary>
        public static short GetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex, ref short status)
        {
            short ret = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            string mStrIn = "";
            p.cmdType = CmdDebug.CT_GET;
            if (chIndex == -1)
            {
                p.cmdName = "COUNTER_ENABLE_STATUS";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";
            }
            // cmdName is assigned only inside the offline-list blocks.
            string cmdName;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For 8-channel modules every channel's state is read at once and parsed as a
                    // two-digit mask below.
                    if (io.module.cfCh == 8)
                    {
                        // "$016" for address 0x01; the per-channel form is "$0151" for channel 1.
                        mStrIn = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("${0:X2}5{1:X1}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}C{2:X1}5", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    cmdName = "";
                    if (chIndex == -1)
                    {
                        cmdName = "ENABLE_COUNTSTATUS";
                    }
                    else
                    {
                        cmdName = string.Format("CH{0}_COUNT_STATUS", chIndex);
                    }
                    entry = io.GetCmd(cmdName, ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        string entryValue = string.Empty;
                        // Entries are "245" plus the value for the whole module, or "245" plus the
                        // channel digit plus the value. The value therefore starts at index 3 (two
                        // digits) or index 4 (one digit).
                        if (chIndex == -1)
                        {
                            // For the module entry "2450F21F" the value is "0F"; for the channel-1
                            // entry "2451121F" it is "1".
                            entryValue = entry.Substring(3, 2);
                        }
                        else
                        {
                            entryValue = entry.Substring(4, 1);
                        }
                        // With address 0x01 these become "!010F" and "!011".
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        ret = 12;
                        return ret;
                    }
                    // Two hex digits form a mask whose bits set ChEnable for every channel.
                    // Otherwise one hex digit sets only chIndex's channel, and only the value 1
                    // enables it.
                    if ((io.module.cfCh == 8) && (!io.module.remote8K))
                    {
                        // For "!010F" status is 15.
                        status = Convert.ToInt16(rec.Substring(3, 2), 0x10);
                        Byte[] toBits = new byte[io.module.cfCh];
                        // toBinary fills cfCh entries from the mask; an entry equal to 1 enables
                        // the matching channel and every other value disables it.
                        Utility.toBinary((uint) status, io.module.cfCh, toBits);
                        for (int i = 0; i < io.module.cfCh; i++)
                        {
                            if (toBits[i] == 1)
                            {
                                io.module.piPattern[i].ChEnable = true;
                            }
                            else
                            {
                                io.module.piPattern[i].ChEnable = false;
                            }
                        }
                    }
                    else
                    {
                        // Only the value 1 enables, so "!012" reads status 2 and disables the
                        // channel.
                        status = Convert.ToInt16(rec.Substring(3, 1), 0x10);
                        if (status == 1)
                        {
                            io.module.piPattern[chIndex].ChEnable = true;
                        }
                        else
                        {
                            io.module.piPattern[chIndex].ChEnable = false;
                        }
                    }
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = "";
                        string replyData = rec.Substring(3);
                        entry = "";
                        if (chIndex == -1)
                        {
                            cmdName = "ENABLE_COUNTSTATUS";
                            entry = io.GetCmd(cmdName, ref idx);
                            // Stored back as "245", the reply digits and "21F", the form the
                            // offline reader above parses.
                            entry = "245" + replyData + "21F";
                        }
                        else
                        {
                            cmdName = string.Format("CH{0}_COUNT_STATUS", chIndex);
                            entry = io.GetCmd(cmdName, ref idx);
                            entry = "245" + chIndex.ToString() + replyData + "21F";
                        }
                        io.UpdateCmd(ref idx, cmdName, entry);
                        // The description shows status as two hex digits, so 15 appears as "0Fh".
                        io.UpdateDescr(ref io, cmdName, status.ToString("X2") + "h");
                    }
                    return 0;
                }
                return ret;
            }
            ushort funCode = 1;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                if (io.module.ID == "7084")
                {
                    funCode = 3;
                    modbusValue = 0x1e9;
                    ushort cntInput = 1;
                    // Function 3 reads one register at 0x1E9: "01 03 01 E9 00 01" for address
                    // 0x01.
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                }
                else
                {
                    funCode = 1;
                    // Other modules read coil 0x86 + chIndex, the coil the setter writes.
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, (byte) (0x86 + chIndex));
                }
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // Function 3 replies carry a 16-bit register in bytes 3-4, high byte first.
                    // Coil replies carry the bits in byte 3.
                    if (funCode == 3)
                    {
                        // Register bytes 00 0F give status 15.
                        status = (short) ((tempRec[3] * 0x100) + tempRec[4]);
                    }
                    else
                    {
                        status = tempRec[3];
                    }
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    ret = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else if ((io.module.ID == "7084") || (io.module.ID == "XV484"))
            {
                ushort modbusValue1 = 0;
                // modReadInt returns the register value, which is cast to short for status.
                ret = ModFun.modReadInt(io, ref p, funCode, modbusValue, ref modbusValue1);
                if (ret == 0)
                {
                    status = (short) modbusValue1;
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 1;
                // One coil is read, and status takes the whole data byte.
                ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                if (ret == 0)
                {
                    status = outBits[0];
                    ret = 0;
                }
            }
            // For 8-channel modules, status is treated as a mask over all channels whichever path
            // supplied it.
            if (io.module.cfCh == 8)
            {
                Byte[] toBits = new byte[io.module.cfCh];
                Utility.toBinary((uint) status, io.module.cfCh, toBits);
                for (int i = 0; i < io.module.cfCh; i++)
                {
                    if (toBits[i] == 1)
                    {
                        io.module.piPattern[i].ChEnable = true;
                    }
                    else
                    {
                        io.module.piPattern[i].ChEnable = false;
                    }
                }
            }
            else if (status == 1)
            {
                io.module.piPattern[chIndex].ChEnable = true;
            }
            else
            {
                io.module.piPattern[chIndex].ChEnable = false;
            }
            // The description and the write-back run regardless of ret.
            io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetCounterStatus_CF(io, ref debug, chIndex, status);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }


        /// <summary>
        /// Sets the input signal mode. The ASCII path sends "$AAB" with one digit and records it as
        /// INPUT_MODE; the Modbus path writes two coils at 0x80 using a remapped value, or the same
        /// remapping at the table address.
        /// </summary>
        public static short SetInputSignalMode_CF(CIO io, ref CmdDebug p, short isolate)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "INPUT_SIGNAL";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // isolate 2 on address 0x01 gives "$01B2".
                        str = string.Format("${0:X2}B{1:X1}", io.netAddress, isolate);
                    }
                    else
                    {
                        // Slot modules use the BB form followed by one hex digit.
                        str = string.Format("${0:X2}S{1:X1}BB{2:X1}", io.netAddress, io.slotLocate, isolate);
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        // "$01B2" is stored under INPUT_MODE as "B2" with lead "24"; the slot form
                        // "$01S2BB2" stores "S2BB2".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "INPUT_MODE", cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 15;
                        ushort startAddrt = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The coil pair at 0x80 does not use the ASCII digit directly: 0
                            // writes 00, 1 writes 11, 2 writes 10 and 3 writes 01. Read against
                            // the labels in GetInputSignalMode_CF, bit 0 follows CH0, bit 1
                            // follows CH1, and a set bit means isolated.
                            switch (isolate)
                            {
                                case 0:
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 00", io.netAddress, funCode, 0x80);
                                    break;

                                case 1:
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 03", io.netAddress, funCode, 0x80);
                                    break;

                                case 2:
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 02", io.netAddress, funCode, 0x80);
                                    break;

                                case 3:
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 01", io.netAddress, funCode, 0x80);
                                    break;
                                default:
                                    break;
                            }
                            // isolate values above 3 match no case, so p.cmd is not set in the
                            // switch.
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        short cntOutput = 2;
                        // The table path uses the same remapping into outBits[0]; values above 3
                        // send 0.
                        switch (isolate)
                        {
                            case 0:
                                outBits[0] = 0;
                                break;

                            case 1:
                                outBits[0] = 3;
                                break;

                            case 2:
                                outBits[0] = 2;
                                break;

                            case 3:
                                outBits[0] = 1;
                                break;
                            default:
                                break;
                        }
                        // Two coils from the table address.
                        return ModFun.modWriteCoils(io, ref p, startAddrt, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the input signal mode into signal and writes a two-channel description. The ASCII
        /// path reads one hex digit; the Modbus path reads two items and maps them back to the same
        /// digit scale, then hands the value to SetInputSignalMode_CF during the first update pass.
        /// </summary>
        public static short GetInputSignalMode_CF(CIO io, ref CmdDebug p, ref short signal)
        {
            short ret = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "INPUT_SIGNAL";
            string mStrIn;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "$01B" for address 0x01, or "$01S2BB" for slot 2.
                    mStrIn = string.Format("${0:X2}B", io.netAddress);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}BB", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd("INPUT_MODE", ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // For the entry "24B221F" the value at index 3 is "2" and the suffix gives
                        // '!'.
                        string entryValue = entry.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // One hex digit: "!012" gives 2, described as CH:0 Non-Isolated, CH:1
                        // Isolated.
                        signal = Convert.ToInt16(rec.Substring(3, 1), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            entry = io.GetCmd("INPUT_MODE", ref idx);
                            string replyData = rec.Substring(3);
                            // Stored back as "24B", the reply digit and "21F".
                            entry = "24B" + replyData + "21F";
                            io.UpdateCmd(ref idx, "INPUT_MODE", entry);
                            switch (signal)
                            {
                                case 0:
                                    io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Non-Isolated, CH:1 Non-Isolated");
                                    break;

                                case 1:
                                    io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Isolated, CH:1 Isolated");
                                    break;

                                case 2:
                                    io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Non-Isolated, CH:1 Isolated");
                                    break;

                                case 3:
                                    io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Isolated, CH:1 Non-Isolated");
                                    break;
                                default:
                                    break;
                            }
                        }
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort funCode = 2;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 2;
                // Function 2 on two items from 0x80: "01 02 00 80 00 02" for address 0x01.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, 0x80);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // This is the inverse of the setter's mapping: coil value 1 (only CH0
                    // isolated) becomes signal 3, and coil value 3 becomes signal 1. Values above
                    // 3 leave signal unchanged.
                    switch (tempRec[3])
                    {
                        case 0:
                            signal = 0;
                            break;

                        case 1:
                            signal = 3;
                            break;

                        case 2:
                            signal = 2;
                            break;

                        case 3:
                            signal = 1;
                            break;
                        default:
                            break;
                    }
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    ret = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 2;
                // Both items come back in outBits[0] and go through the same mapping as the
                // fallback.
                ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                if (ret == 0)
                {
                    switch (outBits[0])
                    {
                        case 0:
                            signal = 0;
                            break;

                        case 1:
                            signal = 3;
                            break;

                        case 2:
                            signal = 2;
                            break;

                        case 3:
                            signal = 1;
                            break;
                        default:
                            break;
                    }
                    ret = 0;
                }
            }
            // This runs on every Modbus path, so after a failed read the description follows the
            // value signal already held; values above 3 leave it unchanged.
            switch (signal)
            {
                case 0:
                    io.UpdateDescr(ref io, p.cmdName, "CH:0 Non-Isolated, CH:1 Non-Isolated");
                    break;

                case 1:
                    io.UpdateDescr(ref io, p.cmdName, "CH:0 Isolated, CH:1 Isolated");
                    break;

                case 2:
                    io.UpdateDescr(ref io, p.cmdName, "CH:0 Non-Isolated, CH:1 Isolated");
                    break;

                case 3:
                    io.UpdateDescr(ref io, p.cmdName, "CH:0 Isolated, CH:1 Non-Isolated");
                    break;
            }
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetInputSignalMode_CF(io, ref debug, signal);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }


        /// <summary>
        /// Sets the low (hilo 0) or high (other hilo) trigger level in volts. The level is
        /// range-checked and scaled to tenths before any branch. The ASCII path sends two decimal
        /// digits and records LOW_TRIGGER_LEVEL or HIGH_TRIGGER_LEVEL; the Modbus path writes one
        /// register at 0xA2 + hilo.
        /// </summary>
        public static short SetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, float trigger)
        {
            short ret = 0;
            short returnedLength = 0;
            short responseTime = 0;
            short tenths = 0;
            p.cmdType = CmdDebug.CT_SET;
            // Var.HiLoStr[hilo] prefixes the name, so hilo must be a valid index into that array.
            p.cmdName = Var.HiLoStr[hilo] + "TRIGGER_LEVEL_VOLTAGE";
            // The level is sent in tenths of a volt and truncated, so 2.35 becomes 23 and is
            // written as the two decimal digits "23". A level above 5.0 V returns 20 and a
            // negative one returns 0x13. The upper check runs first.
            float scaled = trigger * 10f;
            if (scaled > 50f)
            {
                return 20;
            }
            if (trigger < 0f)
            {
                return 0x13;
            }
            // A level of exactly 5.0 gives 50, which passes the upper check.
            tenths = (short) scaled;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (hilo == 0)
                        {
                            // hilo 0 and 2.35 V on address 0x01 give "$011L23"; hilo 1 gives
                            // "$011H23".
                            str = string.Format("${0:X2}1L{1:D2}", io.netAddress, tenths);
                        }
                        else
                        {
                            str = string.Format("${0:X2}1H{1:D2}", io.netAddress, tenths);
                        }
                    }
                    else if (hilo == 0)
                    {
                        str = string.Format("${0:X2}S{1:X1}1L{2:D2}", new object[] { io.netAddress, io.slotLocate, tenths });
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}1H{2:D2}", new object[] { io.netAddress, io.slotLocate, tenths });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        if (hilo == 0)
                        {
                            // "$011L23" is stored under LOW_TRIGGER_LEVEL as "1L23" with lead
                            // "24".
                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "LOW_TRIGGER_LEVEL", cmd, ref rec);
                        }
                        else
                        {
                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "HIGH_TRIGGER_LEVEL", cmd, ref rec);
                        }
                        ret = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    return ret;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 6;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 6;
                            // Function 6 writes one register: 0xA2 for hilo 0 and 0xA3 for hilo 1.
                            // The value goes out high byte first.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", new object[] { io.netAddress, funCode, (byte) (0xa2 + hilo), (byte) (tenths / 0x100) & 0xff, (byte) (tenths % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // 2.35 V on hilo 0 and address 0x01 gives "01 06 00 A2 00 17".
                            ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (ret == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return ret;
                        }
                        // The table path writes tenths as one register.
                        return ModFun.modWriteInt(io, ref p, modbusValue, tenths);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads a trigger level in volts into trigger, from two decimal digits on ASCII or a
        /// register of tenths on Modbus, with the same offline-list handling as the other ASCII
        /// reads.
        /// </summary>
        public static short GetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, ref float trigger)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.HiLoStr[hilo] + "TRIGGER_LEVEL_VOLTAGE";
            string mStrIn;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (hilo == 0)
                    {
                        // "$011L" or "$011H" for address 0x01; slot modules put S and the slot
                        // first.
                        mStrIn = string.Format("${0:X2}1L", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("${0:X2}1H", io.netAddress);
                    }
                }
                else if (hilo == 0)
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}1L", io.netAddress, io.slotLocate);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}1H", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    string cmdName = "";
                    if (hilo == 0)
                    {
                        cmdName = "LOW_TRIGGER_LEVEL";
                    }
                    else
                    {
                        cmdName = "HIGH_TRIGGER_LEVEL";
                    }
                    entry = io.GetCmd(cmdName, ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        num = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // For the entry "241L2321F" the value at index 4 is "23" and the suffix
                        // gives '!'.
                        string entryValue = entry.Substring(4, 2);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        num = 0;
                    }
                }
                if (!io.isOffline)
                {
                    num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (num == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        num = 12;
                        return num;
                    }
                    // Two decimal digits in tenths of a volt, so "23" reads back as 2.3.
                    trigger = Convert.ToSingle(rec.Substring(3, 2), Var.provider) / 10f;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        entry = string.Empty;
                        string idstr2 = string.Empty;
                        string replyData = rec.Substring(3);
                        if (hilo == 0)
                        {
                            idstr2 = "LOW_TRIGGER_LEVEL";
                            entry = io.GetCmd(idstr2, ref idx);
                            // Stored back as "241L" or "241H", the reply digits and "21F".
                            entry = "241L" + replyData + "21F";
                            io.UpdateCmd(ref idx, idstr2, entry);
                        }
                        else
                        {
                            idstr2 = "HIGH_TRIGGER_LEVEL";
                            entry = io.GetCmd(idstr2, ref idx);
                            entry = "241H" + replyData + "21F";
                            io.UpdateCmd(ref idx, idstr2, entry);
                        }
                        // trigger.ToString() uses the current culture, so the decimal separator in
                        // "2.3V" follows the system setting.
                        io.UpdateDescr(ref io, idstr2, trigger.ToString() + "V");
                    }
                    num = 0;
                }
                return num;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // One register at 0xA2 + hilo: "01 03 00 A3 00 01" for hilo 1 on address 0x01.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, (byte) (0xa2 + hilo));
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (num == 0)
                {
                    // The register holds tenths of a volt as a 16-bit value, high byte first.
                    ushort tenths = (ushort) ((tempRec[3] * 0x100) + tempRec[4]);
                    trigger = tenths / 10f;
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    num = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                ushort cntInput = 0;
                num = ModFun.modReadInt(io, ref p, funCode, modbusValue, ref cntInput);
                if (num == 0)
                {
                    // The table value is tenths, so 23 gives 2.3.
                    trigger = cntInput / 10f;
                }
            }
            io.UpdateDescr(ref io, p.cmdName, trigger.ToString() + "V");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                // The write-back passes volts, which the setter scales to tenths again.
                SetTriggerLevelVolt_CF(io, ref debug, hilo, trigger);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets the minimum signal width for the low (hilo 0) or high level. The ASCII path sends
        /// five decimal digits; the Modbus path writes register 160 + hilo.
        /// </summary>
        public static short SetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, uint width)
        {
            short ret = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.HiLoStr[hilo] + "SIGNAL_WIDTH";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (hilo == 0)
                        {
                            // Width goes out as five decimal digits, so 150 is sent as 00150. The
                            // offline entry for hilo 1 is named HIGH_LEVEL_MAX_WIDTH.
                            str = string.Format("${0:X2}0L{1:D5}", io.netAddress, width);
                        }
                        else
                        {
                            str = string.Format("${0:X2}0H{1:D5}", io.netAddress, width);
                        }
                    }
                    else if (hilo == 0)
                    {
                        // Slot form: slot 2 and width 150 give "$01S20L00150".
                        str = string.Format("${0:X2}S{1:X1}0L{2:D5}", new object[] { io.netAddress, io.slotLocate, width });
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}0H{2:D5}", new object[] { io.netAddress, io.slotLocate, width });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        if (hilo == 0)
                        {
                            // "$010L00150" is stored under LOW_LEVEL_MIN_WIDTH as "0L00150".
                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "LOW_LEVEL_MIN_WIDTH", cmd, ref rec);
                        }
                        else
                        {
                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "HIGH_LEVEL_MAX_WIDTH", cmd, ref rec);
                        }
                        ret = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    return ret;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 6;
                            // Function 6 writes register 160 + hilo (0xA0 or 0xA1), high byte
                            // first. Only the low 16 bits of width fit.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", new object[] { io.netAddress, funCode, (byte) (160 + hilo), (byte) (width / 0x100) & 0xff, (byte) (width % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // Width 150 on hilo 0 and address 0x01 gives "01 06 00 A0 00 96".
                            ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (ret == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return ret;
                        }
                        // The cast to short keeps only the low 16 bits of width.
                        return ModFun.modWriteInt(io, ref p, modbusValue, (short) width);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads a signal width into width: five decimal digits on ASCII or one register on Modbus,
        /// with the usual offline list and first-update handling.
        /// </summary>
        public static short GetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, ref uint width)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string entry = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.HiLoStr[hilo] + "SIGNAL_WIDTH";
            string mStrIn;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (hilo == 0)
                    {
                        // "$010L" or "$010H" for address 0x01.
                        mStrIn = string.Format("${0:X2}0L", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("${0:X2}0H", io.netAddress);
                    }
                }
                else if (hilo == 0)
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}0L", io.netAddress, io.slotLocate);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}0H", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    string cmdName = "";
                    if (hilo == 0)
                    {
                        cmdName = "LOW_LEVEL_MIN_WIDTH";
                    }
                    else
                    {
                        cmdName = "HIGH_LEVEL_MAX_WIDTH";
                    }
                    entry = io.GetCmd(cmdName, ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        num = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // Entries are "240L" or "240H" plus five digits, so the value starts at
                        // index 4.
                        string entryValue = entry.Substring(4, 5);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        num = 0;
                    }
                }
                if (!io.isOffline)
                {
                    num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (num == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        num = 12;
                        return num;
                    }
                    // Five decimal digits: "!0100150" gives 150.
                    width = Convert.ToUInt32(rec.Substring(3, 5));
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        entry = string.Empty;
                        String idstr2 = string.Empty;
                        string replyData = rec.Substring(3);
                        if (hilo == 0)
                        {
                            idstr2 = "LOW_LEVEL_MIN_WIDTH";
                            entry = io.GetCmd(idstr2, ref idx);
                            // Stored back as "240L", the reply digits and "21F".
                            entry = "240L" + replyData + "21F";
                            io.UpdateCmd(ref idx, idstr2, entry);
                        }
                        else
                        {
                            idstr2 = "HIGH_LEVEL_MAX_WIDTH";
                            entry = io.GetCmd(idstr2, ref idx);
                            entry = "240H" + replyData + "21F";
                            io.UpdateCmd(ref idx, idstr2, entry);
                        }
                        // The description is the width with a ms suffix, such as "150ms".
                        io.UpdateDescr(ref io, idstr2, width.ToString() + "ms");
                    }
                    num = 0;
                }
                return num;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 3;
                // One register at 160 + hilo: "01 03 00 A0 00 01" for hilo 0.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, (byte) (160 + hilo));
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                num = io.doModbusCmd(p, (short)buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (num == 0)
                {
                    // Bytes 00 96 give 150.
                    width = (tempRec[3] * 0x100u) + tempRec[4];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    num = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                ushort cntInput = 0;
                num = ModFun.modReadInt(io, ref p, funCode, modbusValue, ref cntInput);
                if (num == 0)
                {
                    width = cntInput;
                }
            }
            io.UpdateDescr(ref io, p.cmdName, width.ToString() + "ms");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetMinSignalWidth_CF(io, ref debug, hilo, width);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets the gate mode. The ASCII path sends "$AAA" with one hex digit and records it as
        /// GATE_MODE; the Modbus path writes two coils at 0x82 with mode as the data byte.
        /// </summary>
        public static short SetGateMode_CF(CIO io, ref CmdDebug p, short mode)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "GATE_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // mode 1 on address 0x01 gives "$01A1".
                        str = string.Format("${0:X2}A{1:X1}", io.netAddress, mode);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}A{2:X1}", new object[] { io.netAddress, io.slotLocate, mode });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = "GATE_MODE";
                        // "$01A1" is stored under GATE_MODE as "A1" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 15;
                        ushort startAddrt = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 15;
                            // Function 15 writes two coils at 0x82, with the low byte of mode as
                            // data.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 {3:X2}", io.netAddress, funCode, 0x82, (byte) (mode & 0xff));
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // mode 2 on address 0x01 gives "01 0F 00 82 00 02 01 02".
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        outBits[0] = (byte) mode;
                        short cntOutput = 2;
                        // Two coils from the table address with mode as the data byte.
                        return ModFun.modWriteCoils(io, ref p, startAddrt, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the gate mode into mode and describes it with modeNames.
        /// </summary>
        public static short GetGateMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            // mode indexes these three labels, so it must be 0, 1 or 2.
            string[] modeNames = new string[] { "Low Active", "High Active", "None" };
            string cmdName = "";
            string idstr = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "GATE_MODE";
            string mStrIn;
            string rec;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    mStrIn = string.Format("${0:X2}A", io.netAddress);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    cmdName = string.Empty;
                    cmdName = "GATE_MODE";
                    idstr = io.GetCmd(cmdName, ref idx);
                    if ((idstr == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(idstr.Substring(idstr.Length - 3, 2), 0x10)).ToString();
                        // For the entry "24A121F" the value at index 3 is "1" and the suffix gives
                        // '!'.
                        string entryValue = idstr.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // One decimal digit: "!011" gives 1, "High Active".
                        mode = Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "GATE_MODE";
                            idstr = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            idstr = "24A" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, idstr);
                            io.UpdateDescr(ref io, cmdName, modeNames[mode]);
                        }
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 1;
                // Function 1 on two coils from 0x82: "01 01 00 82 00 02" for address 0x01.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funCode, 0x82);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // mode is the whole data byte for both coils, so 2 means only the second coil
                    // is set, "None".
                    mode = tempRec[3];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    ret = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 2;
                ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                if (ret == 0)
                {
                    mode = outBits[0];
                }
            }
            // The description runs after either Modbus path, so mode must be 0, 1 or 2 here.
            io.UpdateDescr(ref io, p.cmdName, modeNames[mode]);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetGateMode_CF(io, ref debug, mode);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }


        /// <summary>
        /// Sets the low-pass filter enable status. The ASCII path sends a mask on 8-channel XN
        /// modules and one digit otherwise; the Modbus path writes cfCh coils at 0x380 for one
        /// module ID and the single coil 0x8A for others.
        /// </summary>
        public static short SetFilterStatus_CF(CIO io, ref CmdDebug p, short status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // 8-channel modules take a two-digit hex mask; other modules take one
                        // digit.
                        if (io.module.cfCh == 8)
                        {
                            // status 0x0F on address 0x01 gives "$0140F"; the one-digit form is
                            // "$0141".
                            str = string.Format("${0:X2}4{1:X2}", io.netAddress, status);
                        }
                        else
                        {
                            str = string.Format("${0:X2}4{1:X1}", io.netAddress, status);
                        }
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}4{2:X1}", new object[] { io.netAddress, io.slotLocate, status });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "FILTER_STATUS";
                        // "$0140F" is stored under FILTER_STATUS as "40F" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            short cntInput;
                            byte byteCount;
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 0;
                            // The listed ID writes cfCh coils from 0x380 with function 15 and one
                            // data byte, so status is a per-channel mask there. Other modules
                            // write the single coil at 0x8A.
                            if (io.module.ID == "7084")
                            {
                                funCode = 15;
                                modbusValue = 0x380;
                                cntInput = io.module.cfCh;
                                byteCount = 1;
                                // With cfCh 8, address 0x01 and status 0x0F: "01 0F 03 80 00 08 01
                                // 0F".
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff, byteCount, status });
                            }
                            else
                            {
                                funCode = 5;
                                if (status == 0)
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, funCode, 0x8a);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, funCode, 0x8a);
                                }
                            }
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        if (io.module.ID == "7084")
                        {
                            byte[] outBits = new byte[1];
                            outBits[0] = (byte) status;
                            short cntOutput = io.module.cfCh;
                            // For that ID the table path writes cfCh coils from the table address.
                            return ModFun.modWriteCoils(io, ref p, modbusValue, cntOutput, 1, outBits);
                        }
                        if (status == 0)
                        {
                            return ModFun.modWriteSingleCoil(io, ref p, modbusValue, false);
                        }
                        // Any non-zero status turns the coil on.
                        return ModFun.modWriteSingleCoil(io, ref p, modbusValue, true);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the filter enable status into status, in the same two-digit or one-digit form the
        /// setter sends.
        /// </summary>
        public static short GetFilterStatus_CF(CIO io, ref CmdDebug p, ref short status)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string cmdName = "";
            string idstr = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";
            string mStrIn;
            string rec;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "$014" for address 0x01, or "$01S24" for slot 2.
                    mStrIn = string.Format("${0:X2}4", io.netAddress);
                }
                else
                {
                    mStrIn = string.Format("${0:X2}S{1:X1}4", io.netAddress, io.slotLocate);
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    cmdName = string.Empty;
                    cmdName = "FILTER_STATUS";
                    idstr = io.GetCmd(cmdName, ref idx);
                    if ((idstr == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(idstr.Substring(idstr.Length - 3, 2), 0x10)).ToString();
                        string entryValue = string.Empty;
                        // Entries hold two digits for 8-channel modules and one otherwise,
                        // matching what the setter sends.
                        if (io.module.cfCh == 8)
                        {
                            // "2440F21F" gives "0F"; the one-digit entry "244121F" gives "1".
                            entryValue = idstr.Substring(3, 2);
                        }
                        else
                        {
                            entryValue = idstr.Substring(3, 1);
                        }
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        if (io.module.cfCh == 8)
                        {
                            // Two hex digits: "!010F" gives 15.
                            status = Convert.ToInt16(rec.Substring(3, 2), 0x10);
                        }
                        else
                        {
                            // Modules other than 8-channel ones reply with one decimal digit.
                            status = Convert.ToInt16(rec.Substring(3, 1));
                        }
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "FILTER_STATUS";
                            idstr = io.GetCmd(cmdName, ref idx);
                            string replyData = rec.Substring(3);
                            // Stored back as "244", the reply digits and "21F".
                            idstr = "244" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, idstr);
                            io.UpdateDescr(ref io, cmdName, status.ToString("X2") + "h");
                        }
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                if (io.module.ID == "7084")
                {
                    funCode = 1;
                    modbusValue = 0x380;
                    short cntInput = io.module.cfCh;
                    // With cfCh 8 that ID's request is "01 01 03 80 00 08".
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                }
                else
                {
                    funCode = 1;
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, 0x8a);
                }
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    // status is the first data byte, holding all coils read.
                    status = tempRec[3];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    ret = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 1;
                // For that ID the table read covers cfCh coils, otherwise one.
                if (io.module.ID == "7084")
                {
                    cntInput = io.module.cfCh;
                }
                else
                {
                    cntInput = 1;
                }
                ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                if (ret == 0)
                {
                    status = outBits[0];
                }
            }
            // The description shows two hex digits, so 15 appears as "0Fh".
            io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetFilterStatus_CF(io, ref debug, status);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }


        /// <summary>
        /// Sets the frequency gate time type. Only Modbus handles it, writing coil 0x8D by hand or
        /// through the table entry.
        /// </summary>
        public static short SetFreqGateTime_CF(CIO io, ref CmdDebug p, short gateTimeType)
        {
            short num;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "FREQ_GATE_TIME";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // The ASCII protocol has no gate-time command here.
                    return 13;

                case 1:
                case 2:
                case 3:
                    ushort funCode = 0;
                    ushort modbusValue = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        funCode = 5;
                        // Function 5 writes coil 0x8D: 00 00 for gate type 0, and FF 00 for any
                        // other value.
                        if (gateTimeType == 0)
                        {
                            // Gate type 0 on address 0x01 gives "01 05 00 8D 00 00".
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, funCode, 0x8d);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, funCode, 0x8d);
                        }
                        byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                        byte[] tempRec = new byte[0x400];
                        num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                        if (num == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return 0;
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        return num;
                    }
                    if (gateTimeType == 0)
                    {
                        // Gate type 0 turns the coil off and any other value on.
                        return ModFun.modWriteSingleCoil(io, ref p, modbusValue, false);
                    }
                    return ModFun.modWriteSingleCoil(io, ref p, modbusValue, true);

                default:
                    return 13;
            }
        }


        /// <summary>
        /// Reads the frequency gate time type into gateTimeType; only Modbus is handled.
        /// </summary>
        public static short GetFreqGateTime_CF(CIO io, ref CmdDebug p, ref short gateTimeType)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "FREQ_GATE_TIME";
            // Any useProtocol of 1 or more is handled here, whereas the switch-based setters
            // accept only 1 to 3.
            if (io.useProtocol >= 1)
            {
                ushort funCode = 0;
                ushort modbusValue = 0;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    funCode = 1;
                    // "01 01 00 8D 00 01" for address 0x01.
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, 0x8d);
                    byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] tempRec = new byte[0x400];
                    num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                    if (num == 0)
                    {
                        gateTimeType = tempRec[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        num = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    }
                }
                else
                {
                    byte[] outBits = new byte[1];
                    short cntInput = 1;
                    num = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                    if (num == 0)
                    {
                        gateTimeType = outBits[0];
                    }
                }
                // The description is the decimal value, such as "1".
                io.UpdateDescr(ref io, p.cmdName, gateTimeType.ToString());
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug debug = new CmdDebug("SET");
                    debug.needUpdateSetCmd = true;
                    SetFreqGateTime_CF(io, ref debug, gateTimeType);
                    debug.needUpdateSetCmd = false;
                }
                return num;
            }
            // ASCII protocol values return 13 without sending.
            return 13;
        }


        /// <summary>
        /// Sets the LED mode. The ASCII path exists only for XN modules and records SET_LED_MODE;
        /// the Modbus path writes coil 0x8E.
        /// </summary>
        public static short SetLEDMode_CF(CIO io, ref CmdDebug p, short mode)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LED_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // mode 2 on address 0x01 gives "$0182".
                        str = string.Format("${0:X2}8{1:X1}", io.netAddress, mode);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        // "$0182" is stored under SET_LED_MODE as "82" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), "SET_LED_MODE", cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 5;
                            if (mode == 0)
                            {
                                // Mode 0 writes 00 00 to coil 0x8E and any other mode FF 00.
                                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, funCode, 0x8e);
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, funCode, 0x8e);
                            }
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        if (mode == 0)
                        {
                            return ModFun.modWriteSingleCoil(io, ref p, modbusValue, false);
                        }
                        return ModFun.modWriteSingleCoil(io, ref p, modbusValue, true);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the LED mode into mode. The ASCII path returns straight after parsing, with no
        /// list update or description; the Modbus path ends with the description and the
        /// write-back.
        /// </summary>
        public static short GetLEDMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int idx = -1;
            string entry = "";
            // mode indexes these three labels, so it must be 0, 1 or 2.
            string[] modeNames = new string[] { "Show CH:0", "Show CH:1", "Host Control" };
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LED_MODE";
            string mStrIn;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    mStrIn = string.Format("${0:X2}8", io.netAddress);
                }
                else
                {
                    return 13;
                }
                p.cmd = mStrIn;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    idx = -1;
                    entry = io.GetCmd("SET_LED_MODE", ref idx);
                    if ((entry == string.Empty) || (idx < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        string entryValue = string.Empty;
                        // The digit at index 3 is taken, as for the other single-digit '$'
                        // entries.
                        entryValue = entry.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, mStrIn, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        ret = 12;
                        return ret;
                    }
                    // One decimal digit after the address.
                    mode = Convert.ToInt16(rec.Substring(3, 1));
                    return 0;
                }
                return ret;
            }
            ushort funCode = 0;
            ushort modbusValue = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = 1;
                // "01 01 00 8E 00 01" for address 0x01.
                p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funCode, 0x8e);
                byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                byte[] tempRec = new byte[0x400];
                ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                if (ret == 0)
                {
                    mode = tempRec[3];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    ret = 0;
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                }
            }
            else
            {
                byte[] outBits = new byte[1];
                short cntInput = 1;
                ret = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntInput, 1, outBits);
                if (ret == 0)
                {
                    mode = outBits[0];
                }
            }
            // modeNames has three names, so mode must be 0, 1 or 2 here.
            io.UpdateDescr(ref io, p.cmdName, modeNames[mode]);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetLEDMode_CF(io, ref debug, mode);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }


        /// <summary>
        /// Sends LED display data on XN modules over ASCII only; slot modules and Modbus get 13.
        /// </summary>
        public static short SetLEDData_CF(CIO io, ref CmdDebug p, string data)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LED_DATA";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // data is inserted as given. Nothing goes to the offline list, and the
                        // command is sent even when io.isOffline is set.
                        str = string.Format("${0:X2}9{1}", io.netAddress, data);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = str;
                    // The reply must start with '!', or 12 is returned.
                    num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            // useProtocol values outside -1 to 3 return 0 here, because num is never changed.
            return num;
        }


        /// <summary>
        /// Sets the frequency mode. XN modules use the '@' lead and slot modules '$'; the Modbus
        /// path writes cfCh coils from 0x340.
        /// </summary>
        public static short SetFreqMode_CF(CIO io, ref CmdDebug p, short freqMode)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "FREQ_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // freqMode 3 on address 0x01 gives "@01FH03"; slot 2 gives "$01S2FH03".
                        str = string.Format("@{0:X2}FH{1:X2}", io.netAddress, freqMode);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}FH{2:X2}", new object[] { io.netAddress, io.slotLocate, freqMode });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "MODULE_FREQMODE";
                        // "@01FH03" is stored under MODULE_FREQMODE as "FH03" with lead "40"; the
                        // slot form's lead is "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 15;
                            modbusValue = 0x340;
                            short cntInput = io.module.cfCh;
                            byte byteCount = 1;
                            // Function 15 writes cfCh coils from 0x340 with one data byte.
                            // freqMode is a per-channel bit mask, and the single byte covers at
                            // most eight channels.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff, byteCount, freqMode });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // cfCh 4 and freqMode 3 give "01 0F 03 40 00 04 01 03".
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        outBits[0] = (byte) freqMode;
                        short cntOutput = io.module.cfCh;
                        // cfCh coils from the table address.
                        return ModFun.modWriteCoils(io, ref p, modbusValue, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the frequency mode into freqMode. The Modbus cases break out of the switch so the
        /// shared description and write-back after it run; the ASCII cases return inside the
        /// switch.
        /// </summary>
        public static short GetFreqMode_CF(CIO io, ref CmdDebug p, ref short freqMode)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short num = 0;
            int idx = -1;
            string cmdName = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "FREQ_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    string idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "@01FH" on XN; the slot request is "@01S2H".
                        mStrIn = string.Format("@{0:X2}FH", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("@{0:X2}S{1:X1}H", io.netAddress, io.slotLocate);
                    }
                    p.cmd = mStrIn;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Empty;
                        cmdName = "MODULE_FREQMODE";
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "40FH0321F" the value at index 4 is "03".
                            string entryValue = rec.Substring(4, 2);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // Two hex digits: "!0103" gives 3.
                        freqMode = Convert.ToInt16(idstr.Substring(3, 2), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "MODULE_FREQMODE";
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            // The entry form "40FH" plus two digits matches the Substring(4, 2)
                            // read above.
                            rec = "40FH" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            io.UpdateDescr(ref io, cmdName, freqMode.ToString("X2") + "h");
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 1;
                            modbusValue = 0x340;
                            short cntInput = io.module.cfCh;
                            // "01 01 03 40 00 04" for cfCh 4.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                freqMode = tempRec[3];
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                num = 0;
                                break;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            break;
                        }
                        byte[] outBits = new byte[1];
                        short cntOutput = io.module.cfCh;
                        num = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntOutput, 1, outBits);
                        if (num == 0)
                        {
                            freqMode = outBits[0];
                        }
                        break;
                    }
                default:
                    return 13;
            }
            // The description shows two hex digits, such as "03h".
            io.UpdateDescr(ref io, p.cmdName, freqMode.ToString("X2") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetFreqMode_CF(io, ref debug, freqMode);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets the frequency timeout. The ASCII path sends two hex digits; the Modbus path writes
        /// holding register 160.
        /// </summary>
        public static short SetFreqTimeout_CF(CIO io, ref CmdDebug p, short freqTimeout)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "FREQ_TIMEOUT";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // freqTimeout 10 on address 0x01 gives "@01FT0A"; slot 2 gives
                        // "$01S2FT0A".
                        str = string.Format("@{0:X2}FT{1:X2}", io.netAddress, freqTimeout);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}FT{2:X2}", new object[] { io.netAddress, io.slotLocate, freqTimeout });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "MODULE_FREQTIMEOUT";
                        // Stored under MODULE_FREQTIMEOUT as "FT0A" with lead "40".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 6;
                            modbusValue = 160;
                            // Function 6 writes holding register 160 (0xA0), with the value high
                            // byte first.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (freqTimeout / 0x100) & 0xff, (byte) (freqTimeout % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            // freqTimeout 10 gives "01 06 00 A0 00 0A".
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        // The table path writes the value as one register.
                        return ModFun.modWriteInt(io, ref p, modbusValue, freqTimeout);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the frequency timeout into freqTimeout; Modbus cases break to the shared
        /// description and write-back.
        /// </summary>
        public static short GetFreqTimeout_CF(CIO io, ref CmdDebug p, ref short freqTimeout)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short num = 0;
            int idx = -1;
            string cmdName = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "FREQ_TIMEOUT";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    string idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        mStrIn = string.Format("@{0:X2}FT", io.netAddress);
                    }
                    else
                    {
                        // "@01FT" on XN, or "@01S2FT" for slot 2.
                        mStrIn = string.Format("@{0:X2}S{1:X1}FT", io.netAddress, io.slotLocate);
                    }
                    p.cmd = mStrIn;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Empty;
                        cmdName = "MODULE_FREQTIMEOUT";
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "40FT0A21F" the value at index 4 is "0A".
                            string entryValue = rec.Substring(4, 2);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // Two hex digits: "!010A" gives 10.
                        freqTimeout = Convert.ToInt16(idstr.Substring(3, 2), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "MODULE_FREQTIMEOUT";
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            rec = "40FT" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            io.UpdateDescr(ref io, cmdName, freqTimeout.ToString());
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 3;
                            modbusValue = 160;
                            ushort cntInput = 1;
                            // "01 03 00 A0 00 01" for address 0x01.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                // Register bytes 00 0A give 10.
                                freqTimeout = (short)((tempRec[3] * 0x100) + tempRec[4]);
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                num = 0;
                                break;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            break;
                        }
                        ushort regValue = 0;
                        num = ModFun.modReadInt(io, ref p, funCode, modbusValue, ref regValue);
                        if (num == 0)
                        {
                            freqTimeout = (short) regValue;
                        }
                        break;
                    }
                default:
                    return 13;
            }
            // The description is decimal, so 10 appears as "10".
            io.UpdateDescr(ref io, p.cmdName, freqTimeout.ToString());
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetFreqTimeout_CF(io, ref debug, freqTimeout);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets the XOR mask. The ASCII path sends two hex digits; the Modbus path writes cfCh
        /// coils from 0x3A0.
        /// </summary>
        public static short SetXOR_CF(CIO io, ref CmdDebug p, short xor)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CF_XOR";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // xor 0x0F on address 0x01 gives "$01X0F".
                        str = string.Format("${0:X2}X{1:X2}", io.netAddress, xor);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}X{2:X2}", new object[] { io.netAddress, io.slotLocate, xor });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "MODULE_XOR";
                        // Stored under MODULE_XOR as "X0F" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 15;
                            modbusValue = 0x3a0;
                            short cntInput = io.module.cfCh;
                            byte byteCount = 1;
                            // Same coil-mask write as the frequency mode, starting at 0x3A0.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff, byteCount, xor });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        outBits[0] = (byte) xor;
                        short cntOutput = io.module.cfCh;
                        // cfCh coils from the table address with xor as the data byte.
                        return ModFun.modWriteCoils(io, ref p, modbusValue, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the XOR mask into xor.
        /// </summary>
        public static short GetXOR_CF(CIO io, ref CmdDebug p, ref short xor)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short num = 0;
            int idx = -1;
            string cmdName = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "CF_XOR";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    string idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        mStrIn = string.Format("${0:X2}X", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("${0:X2}S{1:X1}X", io.netAddress, io.slotLocate);
                    }
                    p.cmd = mStrIn;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Empty;
                        cmdName = "MODULE_XOR";
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "24X0F21F" the value at index 3 is "0F".
                            string entryValue = rec.Substring(3, 2);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // "!010F" gives 15.
                        xor = Convert.ToInt16(idstr.Substring(3, 2), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "MODULE_XOR";
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            rec = "24X" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            io.UpdateDescr(ref io, cmdName, xor.ToString("X2") + "h");
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 1;
                            modbusValue = 0x3a0;
                            short cntInput = io.module.cfCh;
                            // "01 01 03 A0 00 08" for cfCh 8.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                xor = tempRec[3];
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                num = 0;
                                break;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            break;
                        }
                        byte[] outBits = new byte[1];
                        short cntOutput = io.module.cfCh;
                        num = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntOutput, 1, outBits);
                        if (num == 0)
                        {
                            xor = outBits[0];
                        }
                        break;
                    }
                default:
                    return 13;
            }
            // The description shows two hex digits, such as "0Fh".
            io.UpdateDescr(ref io, p.cmdName, xor.ToString("X2") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetXOR_CF(io, ref debug, xor);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets the stop-on-overflow mask. XN modules use the '@' lead and slot modules '$'; the
        /// Modbus path writes cfCh coils from 0x360.
        /// </summary>
        public static short SetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, short ovf)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "STOP_ON_OVERFLOW";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // ovf 1 on address 0x01 gives "@01SC01"; slot 2 gives "$01S2SC01".
                        str = string.Format("@{0:X2}SC{1:X2}", io.netAddress, ovf);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}SC{2:X2}", new object[] { io.netAddress, io.slotLocate, ovf });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "MODULE_STOPONOVERFLOW";
                        // Stored under MODULE_STOPONOVERFLOW as "SC01" with lead "40".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 15;
                            modbusValue = 0x360;
                            short cntInput = io.module.cfCh;
                            byte byteCount = 1;
                            // Same coil-mask write as the frequency mode, starting at 0x360.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff, byteCount, ovf });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return num;
                        }
                        byte[] outBits = new byte[1];
                        outBits[0] = (byte) ovf;
                        short cntOutput = io.module.cfCh;
                        // cfCh coils from the table address with ovf as the data byte.
                        return ModFun.modWriteCoils(io, ref p, modbusValue, cntOutput, 1, outBits);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the stop-on-overflow mask into ovf.
        /// </summary>
        public static short GetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, ref short ovf)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short num = 0;
            int idx = -1;
            string cmdName = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "STOP_ON_OVERFLOW";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    string idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "@01SC" on XN, or "@01S2SC" for slot 2.
                        mStrIn = string.Format("@{0:X2}SC", io.netAddress);
                    }
                    else
                    {
                        mStrIn = string.Format("@{0:X2}S{1:X1}SC", io.netAddress, io.slotLocate);
                    }
                    p.cmd = mStrIn;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Empty;
                        cmdName = "MODULE_STOPONOVERFLOW";
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "40SC0121F" the value at index 4 is "01".
                            string entryValue = rec.Substring(4, 2);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // "!0101" gives 1.
                        ovf = Convert.ToInt16(idstr.Substring(3, 2), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "MODULE_STOPONOVERFLOW";
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            rec = "40SC" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            io.UpdateDescr(ref io, cmdName, ovf.ToString("X2") + "h");
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 1;
                            modbusValue = 0x360;
                            short cntInput = io.module.cfCh;
                            // "01 01 03 60 00 08" for cfCh 8.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                ovf = tempRec[3];
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                num = 0;
                                break;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            break;
                        }
                        byte[] outBits = new byte[1];
                        short cntOutput = io.module.cfCh;
                        num = ModFun.modReadCoils(io, ref p, funCode, modbusValue, cntOutput, 1, outBits);
                        if (num == 0)
                        {
                            ovf = outBits[0];
                        }
                        break;
                    }
                default:
                    return 13;
            }
            // The description shows two hex digits, such as "01h".
            io.UpdateDescr(ref io, p.cmdName, ovf.ToString("X2") + "h");
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetStopCntOnOvflow_CF(io, ref debug, ovf);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sets one channel's low-pass filter value. The ASCII path sends five decimal digits and
        /// records CHn_LOWPASS_FILTERTIME; the Modbus path writes one register that several
        /// channels share.
        /// </summary>
        public static short SetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, int filter)
        {
            short ret = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CH" + chIndex.ToString() + "_LOW_PASS_FILTER";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Channel 1 and filter 500 on address 0x01 give "$010100500".
                        str = string.Format("${0:X2}0{1:X1}{2:D5}", io.netAddress, chIndex, filter);
                    }
                    else
                    {
                        str = string.Format("${0:X2}S{1:X1}C{2:X1}0{3:D5}", new object[] { io.netAddress, io.slotLocate, chIndex, filter });
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
                        // Stored under CH1_LOWPASS_FILTERTIME as "0100500" with lead "24".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        ret = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    return ret;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 6;
                            modbusValue = 0xa1;
                            // Channels share registers: 0-1 use 0xA1, 2-3 use 0xA2, and 4-7 use
                            // 0xA3. Any other index keeps 0xA1.
                            switch (chIndex)
                            {
                                case 0:
                                case 1:
                                    modbusValue = 0xa1;
                                    break;

                                case 2:
                                case 3:
                                    modbusValue = 0xa2;
                                    break;

                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    modbusValue = 0xa3;
                                    break;
                            }
                            // Channel 1 and filter 500 give "01 06 00 A1 01 F4".
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (filter / 0x100) & 0xff, (byte) (filter % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (ret == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                return 0;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            return ret;
                        }
                        // The cast to short keeps only the low 16 bits of filter.
                        return ModFun.modWriteInt(io, ref p, modbusValue, (short) filter);
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads one channel's low-pass filter value into filter; Modbus cases break to the shared
        /// description and write-back.
        /// </summary>
        public static short GetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, ref int filter)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short num = 0;
            int idx = -1;
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "LOW_PASS_FILTER";
            string cmdName = Var.CHStr(chIndex) + "LOW_PASS_FILTER";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string mStrIn = string.Empty;
                    string idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "$0101" for channel 1 on address 0x01.
                        mStrIn = string.Format("${0:X2}0{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        mStrIn = string.Format("${0:X2}S{1:X1}C{2:X1}0", io.netAddress, io.slotLocate, chIndex);
                    }
                    p.cmd = mStrIn;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "24010050021F" the value at index 4 is "00500".
                            string entryValue = rec.Substring(4, 5);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // Five decimal digits after the address.
                        filter = Convert.ToUInt16(idstr.Substring(3, 5));
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            // Stored back as "240", the channel, the reply digits and "21F".
                            rec = "240" + chIndex.ToString() + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            io.UpdateDescr(ref io, cmdName, filter.ToString());
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 0;
                        ushort modbusValue = 0;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref modbusValue))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 3;
                            modbusValue = 0xa1;
                            switch (chIndex)
                            {
                                case 0:
                                case 1:
                                    modbusValue = 0xa1;
                                    break;

                                case 2:
                                case 3:
                                    modbusValue = 0xa2;
                                    break;

                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    modbusValue = 0xa3;
                                    break;
                            }
                            ushort cntInput = 1;
                            // Channels 2 and 3 give "01 03 00 A2 00 01".
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", new object[] { io.netAddress, funCode, modbusValue / 0x100, modbusValue % 0x100, (byte) (cntInput / 0x100) & 0xff, (byte) (cntInput % 0x100) & 0xff });
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] tempRec = new byte[0x400];
                            num = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                            if (num == 0)
                            {
                                // The cast through short makes register values from 0x8000 upward
                                // negative, so 0x8000 reads as -32768.
                                filter = (short)((tempRec[3] * 0x100) + tempRec[4]);
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                                num = 0;
                                break;
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                            break;
                        }
                        ushort regValue = 0;
                        num = ModFun.modReadInt(io, ref p, funCode, modbusValue, ref regValue);
                        if (num == 0)
                        {
                            filter = (short)regValue;
                        }
                        break;
                    }
                default:
                    return 13;
            }
            // The description is decimal, such as "500".
            io.UpdateDescr(ref io, p.cmdName, filter.ToString());
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetLowPassFilter_CF(io, ref debug, chIndex, filter);
                debug.needUpdateSetCmd = false;
            }
            return num;
        }


        /// <summary>
        /// Sends "#**" on XN modules over ASCII and returns the send result; slot modules and
        /// Modbus get 13.
        /// </summary>
        public static short SetSync(CIO io, ref CmdDebug p)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            // cmdType is 0xff and cmdName is left as the caller set it.
            p.cmdType = 0xff;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Sent without a module address. io.delayTime stays at 20 after the call.
                        str = "#**";
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = str;
                    io.delayTime = 20;
                    // The reply is not inspected; doDCONCmd's result is returned as is.
                    num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        /// <summary>
        /// Reads a one-digit Z status for a slot module's channel into status; XN modules and
        /// Modbus get 13. cmdName is not set.
        /// </summary>
        public static short Get93ZIndex(CIO io, ref CmdDebug p, short chIndex, ref short status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        return 13;
                    }
                    // Address 0x01, slot 2 and channel 1 give "$01S2C1Z".
                    str = string.Format("${0:X2}S{1:X1}C{2:X1}Z", io.netAddress, io.slotLocate, chIndex);
                    p.cmd = str;
                    if (io.isOffline)
                    {
                        // Offline, the fixed reply parses as status 0.
                        rec = "!000";
                        num = 0;
                    }
                    else
                    {
                        num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                        else
                        {
                            // One decimal digit after the address.
                            status = Convert.ToInt16(rec.Substring(3, 1));
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        /// <summary>
        /// Reads the XOR and low-pass flag masks into diXOR and diLPF and expands each into cfCh
        /// entries of its bit array. The ASCII path reads both from one DI reply; the Modbus path
        /// makes two coil reads, and the result reflects the first failure.
        /// </summary>
        public static short ReadDI_XOR_LPF(CIO io, ref CmdDebug p, ref uint diXOR, ref uint diLPF, byte[] diXORBit, byte[] diLPFBit)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            p.cmdType = -1;
            p.cmdName = "DI_XOR_LOW_PASS_FILTER";
            string mStrIn;
            if (io.useProtocol < 1)
            {
                mStrIn = string.Empty;
                String idstr = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // "@01DI" for address 0x01; other module types leave the request empty.
                    mStrIn = string.Format("@{0:X2}DI", io.netAddress);
                }
                p.cmd = mStrIn;
                if (io.isOffline)
                {
                    // Offline, the fixed reply parses as XOR 0 and low-pass 0; it is used only
                    // when the offline list applies.
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        ret = 0;
                        idstr = "!010000";
                    }
                }
                else
                {
                    // The reply goes to idstr.
                    ret = io.doDCONCmd(p, ref returnedLength, mStrIn, ref idstr, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = idstr;
                    // Slot modules' replies are not parsed. diXOR and diLPF keep the values passed
                    // in, and only their bit arrays are rebuilt.
                    if (io.module.moduleType == (short)Var.ModuleType.XN && idstr.Length > 0)
                    {
                        if (idstr[0] != '!')
                        {
                            return 12;
                        }
                        // Two hex digits of XOR flags, then two hex digits of low-pass flags.
                        diXOR = Convert.ToUInt32(idstr.Substring(3, 2), 0x10);
                        diLPF = Convert.ToUInt32(idstr.Substring(5, 2), 0x10);
                        ret = 0;
                    }
                    // toBinary expands each value into cfCh flags for its array.
                    Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                    Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                }
                return ret;
            }
            // cmdName is set before each GetModbus call so each lookup gets its own name.
            p.cmdName = "CF_DI_XOR";
            p.cmdType = -1;
            ushort funCode = 1;
            // XOR flags are cfCh coils from 0x20, and low-pass flags are cfCh coils from 40
            // (0x28). Each is read as one data byte.
            ushort startAddrt = 0x20;
            ushort outputBits = 1;
            if (io.isOffline)
            {
                diXOR = 0;
                ret = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    funCode = 1;
                    startAddrt = 0x20;
                    // The fallback reads outputBits (1) coil from 0x20: "01 01 00 20 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funCode, startAddrt / 0x100, startAddrt % 0x100, (ushort) ((outputBits / 0x100) & 0xff), (ushort) ((outputBits % 0x100) & 0xff));
                    byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] tempRec = new byte[0x400];
                    ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                    if (ret == 0)
                    {
                        diXOR = tempRec[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    }
                }
                else
                {
                    byte[] outBits = new byte[1];
                    // The table path reads cfCh coils.
                    ret = ModFun.modReadCoils(io, ref p, funCode, startAddrt, io.module.cfCh, 1, outBits);
                    if (ret == 0)
                    {
                        diXOR = outBits[0];
                        ret = 0;
                    }
                }
            }
            // xorRet keeps the first read's status before ret is reused for the second.
            short xorRet = ret;
            funCode = 1;
            startAddrt = 40;
            outputBits = 1;
            p.cmdName = "CF_DI_LOW_PASS_FILTER";
            p.cmdType = -1;
            if (io.isOffline)
            {
                diLPF = 0;
                // Offline, both bit arrays are built from zeros.
                Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                ret = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddrt))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    funCode = 1;
                    startAddrt = 40;
                    // "01 01 00 28 00 01" for the low-pass read.
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, funCode, startAddrt / 0x100, startAddrt % 0x100, (ushort) ((outputBits / 0x100) & 0xff), (ushort) ((outputBits % 0x100) & 0xff));
                    byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] tempRec = new byte[0x400];
                    ret = io.doModbusCmd(p, (short) buffer.Length, buffer, ref returnedLength, tempRec, ref responseTime);
                    if (ret == 0)
                    {
                        diLPF = tempRec[3];
                        // The bit arrays are filled only after the second read succeeds, using the
                        // XOR value from the first.
                        Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                        Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(tempRec, returnedLength);
                    }
                }
                else
                {
                    byte[] outBits = new byte[1];
                    ret = ModFun.modReadCoils(io, ref p, funCode, startAddrt, io.module.cfCh, 1, outBits);
                    if (ret == 0)
                    {
                        diLPF = outBits[0];
                        Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                        Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                        ret = 0;
                    }
                }
            }
            // A failed first read takes priority; otherwise the second read's status is returned.
            return xorRet != 0 ? xorRet : ret;
        }


        /// <summary>
        /// Sets the battery backup status. The ASCII path sends two hex digits on XN modules; the
        /// Modbus path writes coils at the table address or 0x300.
        /// </summary>
        public static short EnableBatteryBackup_CF(CIO io, ref CmdDebug p, short status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BATTERY_BACKUP_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // status 1 on address 0x01 gives "@01BB01".
                        str = string.Format("@{0:X2}BB{1:X2}", io.netAddress, status);
                    }
                    p.cmd = str;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        int idx = -1;
                        string cmd = str.Substring(3);
                        string idstr = string.Empty;
                        idstr = "BATTERY_BACKUP_STATUS";
                        // Stored under BATTERY_BACKUP_STATUS as "BB01" with lead "40".
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(str[0])), idstr, cmd, ref rec);
                        num = (short) ((idx < 0) ? 15 : 0);
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 15;
                        ushort outputAddr = 0x300;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref outputAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Without a table entry the defaults 15 and 0x300 are used, and the
                            // write still goes ahead.
                            funCode = 15;
                            outputAddr = 0x300;
                        }
                        byte[] outBits = new byte[1];
                        outBits[0] = (byte) status;
                        // The coil count follows aoCh when the module has analog outputs, and cfCh
                        // otherwise.
                        if (io.module.aoCh > 0)
                        {
                            // The table's function code is not passed; only the address and coil
                            // count matter here.
                            num = ModFun.modWriteCoils(io, ref p, outputAddr, io.module.aoCh, 1, outBits);
                        }
                        else
                        {
                            num = ModFun.modWriteCoils(io, ref p, outputAddr, io.module.cfCh, 1, outBits);
                        }
                        if (num == 0)
                        {
                            return 0;
                        }
                        return num;
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads the battery backup status into status; the Modbus path ends with the description
        /// and write-back inside its case.
        /// </summary>
        public static short GetBatteryBackup_CF(CIO io, ref CmdDebug p, ref int status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            int idx = -1;
            string cmdName = "";
            string rec = "";
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BATTERY_BACKUP_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    String idstr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        cmdStr = string.Format("@{0:X2}BB", io.netAddress);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        idx = -1;
                        cmdName = string.Empty;
                        cmdName = "BATTERY_BACKUP_STATUS";
                        rec = io.GetCmd(cmdName, ref idx);
                        if ((rec == string.Empty) || (idx < 0))
                        {
                            num = 15;
                        }
                        else
                        {
                            string leadChar = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 0x10)).ToString();
                            // For the entry "40BB0121F" the value at index 4 is "01".
                            string entryValue = rec.Substring(4, 2);
                            idstr = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            num = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref idstr, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = idstr;
                        if (idstr[0] != '!')
                        {
                            num = 12;
                            return num;
                        }
                        // "!0101" gives 1.
                        status = Convert.ToInt16(idstr.Substring(3, 2), 0x10);
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            idx = -1;
                            cmdName = string.Empty;
                            cmdName = "BATTERY_BACKUP_STATUS";
                            rec = io.GetCmd(cmdName, ref idx);
                            string replyData = idstr.Substring(3);
                            // Stored back as "40BB", the reply digits and "21F".
                            rec = "40BB" + replyData + "21F";
                            io.UpdateCmd(ref idx, cmdName, rec);
                            string descr = status.ToString("X2") + "h";
                            io.UpdateDescr(ref io, cmdName, descr);
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    {
                        ushort funCode = 1;
                        ushort outputAddr = 0x300;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref outputAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            funCode = 1;
                            outputAddr = 0x300;
                        }
                        byte[] outBits = new byte[1];
                        if (io.module.aoCh > 0)
                        {
                            // aoCh coils are read when the module has analog outputs, cfCh
                            // otherwise.
                            num = ModFun.modReadCoils(io, ref p, funCode, outputAddr, io.module.aoCh, 1, outBits);
                        }
                        else
                        {
                            num = ModFun.modReadCoils(io, ref p, funCode, outputAddr, io.module.cfCh, 1, outBits);
                        }
                        if (num == 0)
                        {
                            status = outBits[0];
                            num = 0;
                        }
                        // The description shows two hex digits, such as "01h".
                        string descr = status.ToString("X2") + "h";
                        io.UpdateDescr(ref io, p.cmdName, descr);
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debug = new CmdDebug("SET");
                            debug.needUpdateSetCmd = true;
                            // The write-back casts status to short.
                            EnableBatteryBackup_CF(io, ref debug, (short)status);
                            debug.needUpdateSetCmd = false;
                        }
                        return num;
                    }
            }
            return 13;
        }


        /// <summary>
        /// Reads one channel's encoder value into EncoderVal on XN modules over ASCII.
        /// </summary>
        public static short GetSync_Encode(CIO io, ref CmdDebug p, short chIndex, ref int EncoderVal)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // "$01Z1" for channel 1 on address 0x01.
                        cmdStr = string.Format("${0:X2}Z{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmdStr;
                    if (io.isOffline)
                    {
                        // Offline, the fixed reply parses as an encoder value of 0.
                        rec = ">00000000";
                        num = 0;
                    }
                    else
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '>')
                        {
                            num = 12;
                        }
                        else
                        {
                            // Eight hex digits after '>', parsed signed.
                            EncoderVal = Convert.ToInt32(rec.Substring(1, 8), 0x10);
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        /// <summary>
        /// Sends "#**" on XN modules over ASCII with fixed timing values on io.
        /// </summary>
        public static short SetSyncData(CIO io, ref CmdDebug p)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = 0xff;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        str = "#**";
                    }
                    // These timing fields stay changed on io after return. IDs starting with "87"
                    // skip the send, and the method returns 0 either way.
                    io.delayTime = 20;
                    io.retry = 1;
                    io.useTimeout = 50;
                    p.cmd = str;
                    if (io.module.ID.Substring(0, 2) != "87")
                    {
                        // The send result is kept in num but 0 is returned.
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    return 0;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }

        /// <summary>
        /// Turns float frequency reporting on or off. Only bit 0 of en is sent.
        /// </summary>
        public static short Set_FloatFreq(CIO io, ref CmdDebug p, short en) //7093,8093
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // p is replaced with a new CmdDebug, so the caller's reference points to it after
            // return.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = String.Format("En_Float_Freq");

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    // Directly attached modules have no command here, so an empty command is sent.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                    }
                    else
                    {
                        // en 1 on address 0x01 and slot 2 gives "~01S2F1"; en 2 gives "~01S2F0".
                        cmdStr = String.Format("~{0:X2}S{1:X1}F{2:X1}", io.netAddress, io.slotLocate, en&1);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    // Protocol values other than -1 and 0 leave ret at 0.
                    break;
            }

            return ret;
        }


        /// <summary>
        /// Reads the float frequency setting from the single digit after "!AA".
        /// </summary>
        public static short Get_FloatFreq(CIO io, ref CmdDebug p, ref short en) //7093,8093
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // p is replaced with a new CmdDebug.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = String.Format("En_Float_Freq");

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                    }
                    else
                    {
                        // "~01S2F" for address 0x01 and slot 2.
                        cmdStr = String.Format("~{0:X2}S{1:X1}F", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                            ret = 12;
                        else
                            en = Convert.ToInt16(recStr.Substring(3, 1));

                    }
                    break;
            }

            return ret;
        }



        /*77和87的Alarm mode*/
        public static short SetModuleMode_CF(CIO io, ref CmdDebug p, short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CF_ALARM_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        // mode 1 on address 0x01 gives "~01A1".
                        cmdStr = String.Format("~{0:X2}A{1:X1}", io.netAddress, mode);
                    }
                    else
                    {
                        cmdStr = String.Format("~{0:X2}S{1:X1}A{2:X1}", io.netAddress, io.slotLocate, mode);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // Stored under CF_ALARM_MODE as "A1" with lead "7E", the entry
                        // GetModuleMode_CF reads.
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)15; // IP NOT found
                        }
                        else
                            ret = 0;
                    }

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Daddr holds function code 5.
                    short Daddr = 0x05;
                    // Coil 0x8B with FF00 turns the mode on and 0000 turns it off. Any non-zero
                    // mode writes FF00.
                    if (mode == 0)
                        p.cmd = String.Format("{0:X2} {1:X2} 00 8B 00 00", io.netAddress, Daddr);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 00 8B FF 00", io.netAddress, Daddr);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }



        //11
        public static short SetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, uint limit) // counter value
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // p is replaced with a new CmdDebug.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = String.Format("CH{0}_CF_ALARM_VALUE", chIndex);

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        if (chIndex == 0)
                        {
                            // Channel 0 and limit 300 on address 0x01 give "@01PA0000012C"; other
                            // channels use SA.
                            cmdStr = String.Format("@{0:X2}PA{1:X8}", io.netAddress, limit);
                        }
                        else
                        {
                            cmdStr = String.Format("@{0:X2}SA{1:X8}", io.netAddress, limit);
                        }
                    }
                    else
                    {
                        if (chIndex == 0)
                        {
                            cmdStr = String.Format("@{0:X2}S{1:X1}PA{2:X8}", io.netAddress, io.slotLocate, limit);
                        }
                        else
                        {
                            cmdStr = String.Format("@{0:X2}S{1:X1}SA{2:X8}", io.netAddress, io.slotLocate, limit);
                        }
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // Stored under CHn_CF_ALARM_VALUE, the entry GetAlarmHiLimit_CF reads.
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)15; // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    short funcAddr = 0x10; //write long

                    ushort addr = 0, addr_H = 0;
                    byte x1 = 0, x2 = 0, x3 = 0, x4 = 0;
                    // Split into words low word first, as in the preset write.
                    addr = (ushort)(limit % 65536);
                    x1 = (byte)((addr / 0x100) & 0xFF);
                    x2 = (byte)((addr % 0x100) & 0xFF);
                    addr_H = (ushort)(limit / 65536);
                    x3 = (byte)((addr_H / 0x100) & 0xFF);
                    x4 = (byte)((addr_H % 0x100) & 0xFF);
                    // Channel 1 and limit 300 give "01 10 00 82 00 02 04 01 2C 00 00".
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}"  //last 4 byte is data
                        , io.netAddress, funcAddr, (128 + chIndex*2), x1, x2, x3,x4);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }




        public static short GetLEDData_CF(CIO io, ref CmdDebug p, ref short ledData)  // modbus don't support
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        // "$019" for address 0x01.
                        cmdStr = String.Format("${0:X2}9", io.netAddress);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // Two hex digits of LED data follow "!AA".
                            ledData = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Restores defaults. This exists only for slot modules over DCON.
        /// </summary>
        public static short RecoverDefault_CF(CIO io, ref CmdDebug p)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        return 13; // not supported
                    }
                    else
                    {
                        // "$01S2XR" for address 0x01 and slot 2.
                        cmdStr = String.Format("${0:X2}S{1:X1}XR", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /*77和87的encode mode setting*/
        public static short SetEncoderMode_CF(CIO io, ref CmdDebug p, short chIndex, byte mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "ENCODER_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        // Channel 1 and mode 2 give "$01D12".
                        cmdStr = String.Format("${0:X2}D{1:X1}{2:X1}", io.netAddress, chIndex, mode);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        string cmdBuff2 = String.Format("{0:X2}", Convert.ToByte(cmdStr[0]));
                        string chX = "CH" + chIndex.ToString() + "_ENCODER_MODE";
                        // Stored under CH1_ENCODER_MODE as "D12" with lead "24".
                        io.SetCmd(ref index, cmdBuff2, chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)15; // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    }
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Reads a slot module's write counter, 5 decimal digits after "!AA".
        /// </summary>
        public static short GetWriteCnt(CIO io, ref CmdDebug p, ref ushort cnt)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        return 13;
                    }
                    else
                    {
                        // "$01S2W" for address 0x01 and slot 2.
                        cmdStr = String.Format("${0:X2}S{1:X1}W", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // Five decimal digits: "!0100123" gives 123.
                            cnt = Convert.ToUInt16(recStr.Substring(3, 5));
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }





        /// <summary>
        /// Reads the encoder mode and status nibbles and expands each into 4 bit flags.
        /// </summary>
        public static short GetEncoderMode_CF(CIO io, ref CmdDebug p, short chIndex, byte[] mode, byte[] status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string[] encMode = { "Stop", "CW/CCW", "Pulse/Dir", "A/B Phase" };
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;
            string recStr2 = string.Empty;
            uint encoderM=0; uint encoderStatus=0;


            p.cmdType = -1;
            p.cmdName = "ENCODER_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)  // directly RS-485
                    {
                        // On XN, "$", the address, "S" and the channel give "$01S1".
                        cmdStr = String.Format("${0:X2}S{1:X1}", io.netAddress,chIndex);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        recStr2 = "CH"+chIndex.ToString()+"_ENCODER_MODE";
                        // Only channels below 3 have offline entries. Higher channels get a fixed
                        // zero reply.
                        if (chIndex < 3)
                        {
                            recStr = io.GetCmd(recStr2, ref index);
                            if (recStr == string.Empty || index < 0)
                            {
                                ret = 15; // IP NOT found
                            }
                            else
                            {
                                last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                                // For the entry "24D1221F" the mode digit at index 4 is "2".
                                recBuff = recStr.Substring(4, 1);
                                // A trailing "0" stands in for the status nibble, which the list
                                // does not store.
                                trecStr = String.Format("{0}{1:X2}{2}0", last, io.netAddress, recBuff);
                                ret = 0;

                            }
                        }
                        else
                        {
                            // Higher channels get "!0100", read as mode 0 and status 0.
                            trecStr = "!0100";
                            ret = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, cmdStr, ref trecStr, ref respTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = trecStr;
                        if (trecStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // "!0120" gives mode 2 and status 0, each expanded into four entries.
                            encoderM = Convert.ToUInt32(trecStr.Substring(3, 1),16);
                            Protocol.toBinary(encoderM, 4,mode);
                            encoderStatus = Convert.ToUInt32(trecStr.Substring(4, 1),16);
                            Protocol.toBinary(encoderStatus, 4, status);
                            if (chIndex < 3)
                            {
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    recStr2 = "CH" + chIndex.ToString() + "_ENCODER_MODE";
                                    recStr = io.GetCmd(recStr2, ref index);
                                    recBuff = trecStr.Substring(3, 1);
                                    // Stored back as "24D", the channel, the mode digit and "21F".
                                    recStr = "24D"+chIndex.ToString() + recBuff + "21F";
                                    string did = io.UpdateCmd(ref index, recStr2, recStr);
                                    // The description reads "Mode 2h,Status 0h" for the example
                                    // above.
                                    recStr = "Mode " + encoderM.ToString("X") + "h,Status " + encoderStatus.ToString("X") + "h";
                                    io.UpdateDescr(ref io, recStr2, recStr);
                                    io.module.piPattern[chIndex].UseHexFormat = true;
                                    // TypeCode takes the mode value.
                                    io.module.piPattern[chIndex].TypeCode = (short)encoderM;
                                    // encMode has four names, so modes above 3 have no
                                    // description.
                                    io.module.piPattern[chIndex].TypeDesc = encMode[encoderM];
                                }
                            }
                            ret = 0;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

    }
}
