/*
 * Reads analog input values and a few input settings from I/O modules. Each call picks one of two
 * routes: an ASCII command and reply through io.doDCONCmd when io.useProtocol is below 1, or
 * Modbus register and coil access through ModFun and ModbusTable otherwise. Every method fills the
 * caller's CmdDebug with a command name and type, and where it builds one, the sent text and
 * reply, then returns a short status code. Raw readings become floats via Protocol.ScaleHexToFloat
 * or fixed divisors, and readings at the limits raise EventCenter.OnIOConfigEvent unless io.quit
 * is set. While io.hasFinishFirstUpdate is false, the Modbus getters write the value they read
 * back through their matching setter, and Get17ZSingleEnded also changes io.module.aiCh before
 * reloading the module's basic info.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.IO.Ports;

namespace LANNOTRA
{
    /// <summary>
    /// A static class with no fields. All state it reads or changes lives in the CIO and CmdDebug
    /// objects passed to each method, such as io.AIFloat, io.module.aiPattern, io.module.aiCh and
    /// the offline command list.
    /// </summary>
    public static class AIProtocol
    {
        /// <summary>
        /// Reads one analog channel into fValue (scaled) and hValue (raw 16-bit, filled on the hex
        /// and Modbus paths). A chIndex below 0 selects the whole-module ASCII request and the name
        /// "CH0_AI". On the ASCII path, format 2 with io.enableLinear off selects hex parsing and
        /// any other format selects decimal parsing. Codes 19 and 20 come back with the under-range
        /// and exceed-range cases, 12 comes back for a reply not starting with '&gt;', and 4 comes
        /// back for a hex reply of unexpected length.
        /// </summary>
        public static short ReadAI(CIO io, ref CmdDebug p, short chIndex, short format, short typeCode, ref float fValue, ref short hValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            // Plain reads in this class set cmdType to -1, setters use 11 and getters use 10.
            p.cmdType = -1;
            if (chIndex < 0)
            {
                p.cmdName = "CH0_AI";
            }
            else
            {
                // Var.CHStr supplies the channel prefix, so channel 3 gets the name CHStr(3)
                // followed by "AI".
                p.cmdName = Var.CHStr(chIndex) + "AI";
            }
            // ASCII route: the command is built from the net address in two hex digits, plus the
            // channel and, for slotted modules, the slot.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // A moduleType of -1 gives "#AA" plus the channel in hex. The channel width
                // follows aiCh: one digit for 3 to 16 channels, two digits above 16. Example:
                // netAddress 0x01, chIndex 3 on an 8-channel module gives "#013". chIndex 12 on a
                // 20-channel module gives "#010C".
                if (io.module.moduleType == -1)
                {
                    if (io.module.aiCh > 2 && io.module.aiCh <= 16)
                    {
                        cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                    }
                    else if (io.module.aiCh > 16)
                    {
                        cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X2}", chIndex);
                    }
                    else
                    {
                        // This branch and the next build the same strings: "#AA" alone when
                        // chIndex is -1, or "#AA" plus one hex digit otherwise. The -1 form asks
                        // the module for all channels at once.
                        if (io.module.ID == "7016" || io.module.ID == "7016P" || io.module.ID == "7016D" || io.module.ID == "7016PD")
                        {
                            if (chIndex == -1)
                            {
                                cmd = "#" + string.Format("{0:X2}", io.netAddress);
                            }
                            else
                            {
                                cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                            }
                        }
                        else if (chIndex == -1)
                        {
                            cmd = "#" + string.Format("{0:X2}", io.netAddress);
                        }
                        else
                        {
                            cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                        }
                    }
                }
                else
                {
                    // Slotted modules add the slot and channel. Example: netAddress 1, slotLocate
                    // 2, chIndex 12 gives "#01S2C0C" above 16 channels and "#01S2CC" otherwise.
                    if (io.module.aiCh > 16)
                    {
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                }

                // p.cmd is stored before the offline check, so the debug record shows the command
                // even when nothing is sent.
                p.cmd = cmd;
                // The clamp runs after the command is built, so a -1 request still goes out as
                // "#AA" but its result lands in slot 0 of io.AIFloat and io.module.aiPattern.
                if (chIndex <= 0)
                {
                    chIndex = 0;
                }
                // Offline modules return zeros and success without any transfer.
                if (io.isOffline)
                {
                    fValue = 0;
                    hValue = 0;
                    return ErrorCode.Succeed;
                }
                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                // A transport failure is returned as is, before p.rec and p.responseTime are
                // filled.
                if (iRet != ErrorCode.Succeed)
                {
                    return iRet;
                }
                if (iRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply that does not start with '>' sets 12. It then falls through to the
                    // final return, leaving fValue and hValue unchanged.
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // Hex route: the reply carries four hex digits, and aiPattern records a
                        // 2-byte hex width for the channel.
                        if (format == 2 && io.enableLinear == false)
                        {
                            io.module.aiPattern[chIndex].HexBytes = 2;
                            // A signed reply is six characters ('>', sign, four digits). Parsing
                            // starts after the sign, so ">-1A2B" yields 0x1A2B = 6699 and the sign
                            // is not applied. An unsigned reply is five characters, and ">8000"
                            // yields -32768 because base-16 Convert.ToInt16 reads the digits as
                            // two's complement. Any other length returns 4 before fValue is set.
                            if (rec.IndexOf('-') >= 0 || rec.IndexOf('+') >= 0)
                            {
                                if (rec.Length == 6)
                                    hValue = Convert.ToInt16(rec.Substring(2), 16);
                                else
                                {
                                    return 4;
                                }
                            }
                            else if (rec.Length == 5)
                                hValue = Convert.ToInt16(rec.Substring(1), 16);
                            else
                            {
                                return 4;
                            }
                            // The raw value is scaled per typeCode and cached in io.AIFloat for
                            // the channel.
                            fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                            io.AIFloat[chIndex] = fValue;
                            // For the listed type codes, fixed reply markers set the status:
                            // ">-0000" or ">8000" give 19, and ">+9999", ">9999" or ">7FFF" give
                            // 20. This route raises no event. Any other reply keeps the successful
                            // status from the transfer.
                            if ((typeCode >= 14 && typeCode <= 25) || (typeCode >= 32 && typeCode <= 47) || (typeCode >= 96 && typeCode <= 108) || (typeCode >= 112 && typeCode <= 119) || (typeCode >= 128 && typeCode <= 135) || typeCode == 26 || typeCode == 7)
                            {
                                if (rec.IndexOf(">-0000") >= 0)
                                {
                                    iRet = 19;
                                }
                                else if (rec.IndexOf(">8000") >= 0)
                                {
                                    iRet = 19;
                                }
                                else if (rec.IndexOf(">+9999") >= 0)
                                {
                                    iRet = 20;
                                }
                                else if (rec.IndexOf(">9999") >= 0)
                                {
                                    iRet = 20;
                                }
                                else if (rec.IndexOf(">7FFF") >= 0)
                                {
                                    iRet = 20;
                                }
                            }
                            else
                            {
                                iRet = ErrorCode.Succeed;
                            }
                        }
                        else
                        {
                            // Decimal route: the text after '>' is parsed with Var.provider
                            // whatever its length. For example ">+012.34" becomes 12.34.
                            if (rec.Length == 8)
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            else
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            io.AIFloat[chIndex] = fValue;
                            if ((typeCode >= 14 && typeCode <= 25) || (typeCode >= 32 && typeCode <= 47) || (typeCode >= 96 && typeCode <= 108) || (typeCode >= 112 && typeCode <= 119) || (typeCode >= 128 && typeCode <= 135) || typeCode == 26 || typeCode == 7)
                            {
                                // Only exact whole-reply matches count here, for example
                                // ">-9999.9" or ">-999.99" for code 19. A reading such as
                                // ">-0012.5" is treated as a normal value.
                                if ((rec == ">-0000" && rec.Length != 8) || rec == ">-9999.9" || rec == ">-999.99")
                                {

                                    iRet = 19;
                                    // io.quit only suppresses the event. The status code is still
                                    // set and returned.
                                    if (!io.quit)
                                    {
                                        EventCenter.OnIOConfigEvent(io, 4, "Analog Input Under Range", "Please connect to input source or check the input connector");
                                    }
                                }

                                else if (rec == ">+9999" || rec == ">+9999.9" || rec == ">+999.99" || rec == ">+999999" || rec == ">+888888")
                                {
                                    iRet = 20;
                                    if (!io.quit)
                                    {
                                        EventCenter.OnIOConfigEvent(io, 4, "Analog Input Exceed Range", "Please connect to input source or check the input connector");
                                    }
                                }
                            }
                            else
                            {
                                iRet = ErrorCode.Succeed;
                            }

                        }
                        // The ASCII route returns here. The Modbus route below continues to the
                        // shared final return.
                        return iRet;
                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                // Default Modbus target: the AI base register and function 4.
                // ModbusTable.GetModbus receives both by ref, and the read uses whatever values it
                // leaves there.
                ushort addr = (ushort)Protocol.AIAddr;
                ushort modFun = (ushort)Protocol.ModFun4;
                string recMsg = string.Empty;
                // Channel -1 (whole module) maps to index 0, as on the ASCII route.
                if (chIndex <= 0)
                {
                    chIndex = 0;
                }
                if (io.isOffline)
                {
                    fValue = 0;
                    hValue = 0;
                    iRet = ErrorCode.Succeed;
                }
                else
                {
                    // When the table has no entry, the method logs it and builds a raw function-4
                    // request for one register at offset chIndex. Example: netAddress 1, chIndex 3
                    // gives "01 04 00 03 00 01".
                    if (!ModbusTable.GetModbus(io, ref p, ref modFun, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        p.cmd = string.Format("{0:X2} 04 00 {1:X2} 00 01", io.netAddress, chIndex);
                        byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rBuff = new byte[1024];
                        iRet = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref internalRet, rBuff, ref responseTime);
                        if (iRet == ErrorCode.Succeed)
                        {
                            // In a function-4 reply, bytes 3 and 4 hold the register, high byte
                            // first. 0x01 0x2C gives 300, and 0xFF 0xFF becomes -1 after the short
                            // cast.
                            hValue = (short)((rBuff[3] << 8) + rBuff[4]);
                            // This type-code list leaves out the 7 and 26 used on the ASCII route.
                            // A value of 32767 gives 20 and -32768 gives 19, each with an event
                            // unless io.quit is set.
                            if ((typeCode >= 14 && typeCode <= 25) || (typeCode >= 32 && typeCode <= 47) || (typeCode >= 96 && typeCode <= 108) || (typeCode >= 112 && typeCode <= 119) || (typeCode >= 128 && typeCode <= 135))
                            {
                                if (hValue == 32767)
                                {
                                    iRet = 20;
                                    if (!io.quit)
                                    {
                                        EventCenter.OnIOConfigEvent(io, 4, "Analog Input Over Range", "Please connect to input source or check the input connector");
                                    }
                                }
                                if (hValue == -32768)
                                {
                                    iRet = 19;
                                    if (!io.quit)
                                    {
                                        EventCenter.OnIOConfigEvent(io, 4, "Analog Input Under Range", "Please connect to input source or check the input connector");
                                    }
                                }

                            }
                            // The status is overwritten and ErrorCode.Succeed is returned after
                            // any successful transfer, so on this route a limit reading is
                            // reported only through the event. Format 0 returns the raw count and
                            // other formats are scaled.
                            if (format == 0)
                            {
                                fValue = hValue;
                                iRet = ErrorCode.Succeed;
                            }
                            else
                            {
                                fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                iRet = ErrorCode.Succeed;
                            }
                            p.responseTime = responseTime;
                            // p.rec receives the reply bytes rendered as text, both on success and
                            // on failure.
                            p.rec = Protocol.ModbusByteToStr(rBuff, internalRet);
                            return ErrorCode.Succeed;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rBuff, internalRet);
                            return iRet;
                        }
                    }
                    // Table route: one register is read through ModFun.modReadInt at the address
                    // the table supplied.
                    ushort value = 0;

                    iRet = ModFun.modReadInt(io, ref p, modFun, addr, out value);
                    if (iRet == ErrorCode.Succeed)
                    {
                        hValue = (short)value;
                        io.module.aiPattern[chIndex].HexBytes = 2;
                        // This list adds 0xF0 and leaves out 7 and 26. At 32767 or -32768 the
                        // status becomes 20 or 19. fValue is assigned only when io.quit is false,
                        // together with a log line and an event naming the channel, so with quit
                        // set the caller's fValue is left as it was.
                        if ((typeCode >= 14 && typeCode <= 25) || (typeCode >= 32 && typeCode <= 47) || (typeCode >= 96 && typeCode <= 108) || (typeCode >= 112 && typeCode <= 119) || (typeCode >= 128 && typeCode <= 135) || typeCode == 0xF0)
                        {
                            if (hValue == 32767)
                            {
                                iRet = 20;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue = hValue;
                                    }
                                    else
                                    {
                                        fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    }
                                    Document.TLog("Exception", "ExceedInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Exceed Range", "Please check CH:" + chIndex.ToString() + " input connector");
                                }
                            }
                            else if (hValue == -32768)
                            {
                                iRet = 19;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue = hValue;
                                    }
                                    else
                                    {
                                        fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    }
                                    Document.TLog("Exception", "UnderInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Under Range", "Please  check CH:" + chIndex.ToString() + " input connector");
                                }
                            }
                            else
                            {
                                // For format 0, p.unsignedData picks how the register is read.
                                // 0xFFFF gives 65535 when unsigned and -1 when signed. Other
                                // formats always scale the signed value.
                                if (format == 0)
                                {
                                    if (p.unsignedData == true)
                                    {
                                        fValue = (ushort)hValue;
                                    }
                                    else
                                    {
                                        fValue = hValue;
                                    }
                                    iRet = ErrorCode.Succeed;
                                }
                                else
                                {
                                    fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    iRet = ErrorCode.Succeed;
                                }
                            }
                        }
                        else
                        {
                            // Type codes outside the list skip the limit checks and are converted
                            // the same way.
                            if (format == 0)
                            {
                                if (p.unsignedData == true)
                                {
                                    fValue = (ushort)hValue;
                                }
                                else
                                {
                                    fValue = hValue;
                                }
                                iRet = ErrorCode.Succeed;
                            }
                            else
                            {
                                fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                iRet = ErrorCode.Succeed;
                            }
                        }
                    }
                }
            }
            // Offline, a failed modReadInt, or a rejected ASCII reply all end here with the
            // current status.
            return iRet;
        }

        /**
        * <summary>讀取類比輸入</summary>
        * <returns>error code</returns>
        */
        public static short[] ReadAI_All(CIO io, ref CmdDebug p, short format, byte[] typeCode, float[] fValue, short[] hValue)
        {
            short[] errInd = new short[io.module.aiCh];
            short iRet = 0;
            p.cmdType = -1;
            p.cmdName = "AI";
            ushort addr = (ushort)Protocol.AIAddr;
            ushort modFun = (ushort)Protocol.ModFun4;
            string recMsg = string.Empty;

            // Offline: every channel gets zero values and no transfer happens.
            if (io.isOffline)
            {
                for (int i = 0; i < io.module.aiCh; i++)
                {
                    fValue[i] = 0;
                    hValue[i] = 0;
                }
                iRet = ErrorCode.Succeed;
            }
            else if (!ModbusTable.GetModbus(io, ref p, ref modFun, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                ushort[] value = new ushort[io.module.aiCh];
                // A single modReadRegisters call fetches aiCh consecutive registers starting at
                // addr.
                iRet = ModFun.modReadRegisters(io, ref p, modFun, addr, io.module.aiCh, value);

                if (iRet == ErrorCode.Succeed)
                {
                    for (short i = 0; i < io.module.aiCh; i++)
                    {
                        // Each register is cast to short, so 0xFFFF becomes -1, and the channel's
                        // aiPattern records a 2-byte width.
                        hValue[i] = (short)value[i];
                        io.module.aiPattern[i].HexBytes = 2;
                        if ((typeCode[i] >= 14 && typeCode[i] <= 25) || (typeCode[i] >= 32 && typeCode[i] <= 47) || (typeCode[i] >= 96 && typeCode[i] <= 108) || (typeCode[i] >= 112 && typeCode[i] <= 119) || (typeCode[i] >= 128 && typeCode[i] <= 135) || typeCode[i] == 0xF0)
                        {
                            // A value of 32767 marks the channel with 20. Unless io.quit is set,
                            // the channel's fValue is filled, a log line and an event are raised,
                            // and the method pauses 1 ms before the next channel.
                            if (hValue[i] == 32767)
                            {
                                errInd[i] = 20;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue[i] = hValue[i];
                                    }
                                    else
                                    {
                                        fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    }
                                    Document.TLog("Exception", "ExceedInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Exceed Range", "Please check CH:" + i.ToString() + " input connector");
                                    Thread.Sleep(1);
                                }
                            }
                            else if (hValue[i] == -32768 || fValue[i] == -32768)
                            {
                                // This branch marks the channel with 19. Its fValue, log line and
                                // event follow the same rule as the exceed case.
                                errInd[i] = 19;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue[i] = hValue[i];
                                    }
                                    else
                                    {
                                        fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    }
                                    Document.TLog("Exception", "UnderInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Under Range", "Please  check CH:" + i.ToString() + " input connector");
                                }
                            }
                            else
                            {
                                if (format == 0)
                                {
                                    fValue[i] = hValue[i];
                                    iRet = ErrorCode.Succeed;
                                }
                                else
                                {
                                    fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    errInd[i] = ErrorCode.Succeed;
                                }
                            }
                        }
                        else
                        {
                            if (format == 0)
                            {
                                fValue[i] = hValue[i];
                                errInd[i] = ErrorCode.Succeed;
                            }
                            else
                            {
                                fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                errInd[i] = ErrorCode.Succeed;
                            }
                        }
                    }
                }
                else
                {
                    // A failed block read copies its status into every channel entry. fValue and
                    // hValue are left unchanged.
                    for (int i = 0; i < io.module.aiCh; i++)
                    {
                        errInd[i] = iRet;
                    }
                }
            }
            return errInd;
        }

        /**
        * <summary>讀取類比輸入</summary>
        * <returns>error code</returns>
        */
        public static short ReadLCAI(CIO io, ref CmdDebug p, short aiCh, float[] fArr)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            if (aiCh == 1)
            {
                p.cmdName = "LC101_AI";
            }
            else
            {
                p.cmdName = "LC102_AI";
            }
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // The command is built only for moduleType -1. Other modules keep an empty
                // command, which is still passed to doDCONCmd.
                if (io.module.moduleType == -1)
                {
                    cmd = "#" + string.Format("{0:X2}", io.netAddress);

                }

                p.cmd = cmd;
                // Offline: the first aiCh entries are zeroed and nothing is sent.
                if (io.isOffline)
                {
                    for (int i = 0; i < aiCh; i++)
                        fArr[i] = 0;
                    return ErrorCode.Succeed;
                }

                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != ErrorCode.Succeed)
                {
                    return iRet;
                }
                if (iRet == ErrorCode.Succeed)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply not starting with '>' sets 12. It then falls through to the final
                    // return, leaving fArr unchanged.
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // One value is read from everything after '>'. Two values are read as
                        // 7-character fields at offsets 1 and 8. For example ">+01.234+05.678"
                        // yields 1.234 and 5.678.
                        if (aiCh == 1)
                        {
                            fArr[0] = Convert.ToSingle(rec.Substring(1), Var.provider);
                            iRet = ErrorCode.Succeed;
                        }
                        else
                        {
                            fArr[0] = Convert.ToSingle(rec.Substring(1, 7), Var.provider);
                            fArr[1] = Convert.ToSingle(rec.Substring(8, 7), Var.provider);
                            iRet = ErrorCode.Succeed;
                        }
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                // Modbus route: registers start 0x20 above the AI base, one per channel, with no
                // table lookup and no offline check.
                ushort funCode = (ushort)Protocol.ModFun4;
                ushort addr = (ushort)(Protocol.AIAddr + 0x20);
                short chIndex = 0;
                string recMsg = string.Empty;
                // Each pass renames p.cmdName for its channel and overwrites iRet, so the return
                // value is the last channel's status. A failed channel keeps its old fArr entry.
                while (chIndex < aiCh)
                {
                    p.cmdName = Var.CHStr(chIndex) + "AI";
                    ushort value = 0;

                    iRet = ModFun.modReadInt(io, ref p, funCode, (ushort)(addr + chIndex), out value);
                    if (iRet == ErrorCode.Succeed)
                    {
                        // The register is unsigned thousandths, so 12345 becomes 12.345.
                        fArr[chIndex] = ((ushort)value) / 1000f;
                        io.module.aiPattern[chIndex].HexBytes = 2;

                    }
                    chIndex++;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Reads a resistance value over Modbus only. Other protocols return 0 without touching
        /// fVal. chIndex affects only the command name.
        /// </summary>
        public static short ReadOhm(CIO io, ref CmdDebug p, short chIndex, ref float fVal)
        {
            short iRet = 0;
            p.cmdType = -1;

            p.cmdName = Var.CHStr(chIndex) + "OHM";
            if (io.useProtocol >= 1)
            {
                ushort funCode = (ushort)Protocol.ModFun4;
                // The default register is 864 above the AI base. The result of GetModbus is
                // ignored, so the read uses whatever funCode and addr it leaves in place.
                ushort addr = (ushort)(Protocol.AIAddr + 800 + 64);
                string recMsg = string.Empty;
                ushort value = 0;

                if (io.isOffline)
                {
                    fVal = 0;
                    iRet = ErrorCode.Succeed;
                }
                else
                {
                    ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);
                    iRet = ModFun.modReadInt(io, ref p, funCode, addr, out value);
                    if (iRet == ErrorCode.Succeed)
                    {
                        // The register is unsigned hundredths, so 1234 becomes 12.34.
                        fVal = ((ushort)value) / 100f;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Writes a resistance offset register over Modbus (protocols 1 to 3, all handled the same
        /// way). Protocols -1 and 0 send nothing and return 0, and any other value returns 13.
        /// </summary>
        public static short SetOhmOffset(CIO io, ref CmdDebug p, short chIndex, short OhmOffset)
        {
            short iRet = 0;
            short Val = 0;
            string cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";

            p.cmdType = 11;

            p.cmdName = cmdName;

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
                case 1:
                    {
                        Val = (short)OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        // GetModbus receives 70 in its function-code slot and 0 in its address
                        // slot, and the write goes to the address it leaves in modAddress.
                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        // Only the low byte is written: 300 becomes 44 and -1 becomes 255.
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                case 2:
                    {
                        Val = (short)OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                case 3:
                    {
                        Val = (short)OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                default:
                    iRet = 13;
                    break;
            }

            return iRet;
        }
        /// <summary>
        /// Reads the offset written by SetOhmOffset over function 3, with the address coming from
        /// the table lookup. The result is stored in hundredths, and the text form is stored as the
        /// command's description.
        /// </summary>
        public static short GetOhmOffset(CIO io, ref CmdDebug p, short chIndex, ref float ohmOffset)
        {
            short iRet = 0;

            string cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";
            string rec = string.Empty;

            p.cmdType = 10;
            p.cmdName = cmdName;
            if (io.useProtocol >= 1)
            {
                ushort funCode = (ushort)Protocol.ModFun3;
                ushort addr = 0;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);

                float tmpOverOhmOffset = 0;
                ushort value = 0;
                iRet = ModFun.modReadInt(io, ref p, funCode, addr, out value);
                if (iRet == ErrorCode.Succeed)
                {
                    // The register becomes a signed short, then a float. The byte cast applies
                    // before dividing, so a register of 25 gives 0.25.
                    tmpOverOhmOffset = (short)(value);

                    ohmOffset = (byte)tmpOverOhmOffset / 100f;

                    string cUnit = ohmOffset.ToString();
                    io.UpdateDescr(ref io, p.cmdName, cUnit);
                }
                // While the first update is unfinished, the raw value is written back through
                // SetOhmOffset using a new CmdDebug. p.needUpdateSetCmd is raised only around that
                // call. If the read failed, tmpOverOhmOffset is still 0 and 0 is written.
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
            short iRet = 0;

            p.cmdType = 11;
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
                case 1:
                    {
                        ushort modFun = (ushort)Protocol.ModFun5;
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
                        ushort modFun = (ushort)Protocol.ModFun5;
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
                        ushort modFun = (ushort)Protocol.ModFun5;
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
            string[] value = { "Normal Mode", "Fast Mode" };

            short iRet = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SAMPLE_MODE";
            if (io.useProtocol >= 1)
            {
                ushort funCode = (ushort)Protocol.ModFun1;
                ushort addr = 270;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref addr);
                short bt = 1;
                short nBits = 1;
                byte[] rBuffer = new byte[1];
                iRet = ModFun.modReadCoils(io, ref p, funCode, addr, bt, nBits, rBuffer);
                if (iRet == ErrorCode.Succeed)
                {
                    mode = rBuffer[0];

                    string sMode = value[mode];
                    io.UpdateDescr(ref io, p.cmdName, sMode);
                }
                // While the first update is unfinished, the mode is written back through
                // SetSampleMode. After a failed read, that write uses the mode the caller passed
                // in.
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
        /// Reads a 32-bit integer reading into hValue and records a 4-byte hex width for the
        /// channel. The ASCII request is "#AA" plus one hex channel digit.
        /// </summary>
        public static short ReadAmbientLight(CIO io, ref CmdDebug p, short chIndex, ref int hValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "AI";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);

                }

                p.cmd = cmd;
                if (io.isOffline)
                {
                    hValue = 0;
                    return ErrorCode.Succeed;
                }

                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != ErrorCode.Succeed)
                {
                    return iRet;
                }
                if (iRet == ErrorCode.Succeed)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // Only an 8-character reply is parsed, as a decimal integer: ">0012345"
                        // gives 12345. Other lengths still return success with hValue unchanged.
                        if (rec.Length == 8)
                            hValue = Convert.ToInt32(rec.Substring(1));

                        io.module.aiPattern[chIndex].HexBytes = 4;
                        iRet = ErrorCode.Succeed;
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                // Modbus route: the default register is the channel number itself. A missing table
                // entry is only logged, and the 32-bit read still goes to the default address.
                ushort funCode = (ushort)Protocol.ModFun4;
                ushort addr = (ushort)(chIndex);
                if (io.isOffline)
                {
                    hValue = 0;
                    iRet = ErrorCode.Succeed;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    uint value = 0;
                    iRet = ModFun.modReadLong(io, ref p, funCode, addr, out value, false);
                    // The 4-byte width is recorded even when the read fails.
                    io.module.aiPattern[chIndex].HexBytes = 4;
                    if (iRet == ErrorCode.Succeed)
                    {

                        // The unsigned 32-bit value is reinterpreted as int, so values above
                        // int.MaxValue come out negative.
                        hValue = (int)(value);

                        iRet = ErrorCode.Succeed;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Same flow as ReadAmbientLight, but it yields a double.
        /// </summary>
        public static short ReadAltitude(CIO io, ref CmdDebug p, short chIndex, ref double fValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "AI";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);

                }

                p.cmd = cmd;
                if (io.isOffline)
                {
                    fValue = 0;
                    return ErrorCode.Succeed;
                }

                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != ErrorCode.Succeed)
                {
                    return iRet;
                }
                if (iRet == ErrorCode.Succeed)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // Parsed with Var.provider, as in ReadAI, so the decimal separator does
                        // not follow the machine's locale.
                        if (rec.Length == 8)
                            fValue = Convert.ToDouble(rec.Substring(1), Var.provider);

                        io.module.aiPattern[chIndex].HexBytes = 4;
                        iRet = ErrorCode.Succeed;
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                ushort funCode = (ushort)Protocol.ModFun4;
                ushort addr = (ushort)(chIndex);
                if (io.isOffline)
                {
                    fValue = 0;
                    iRet = ErrorCode.Succeed;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    uint value = 0;
                    // The 32-bit read goes ahead even after the "not supported" log, using the
                    // default register.
                    iRet = ModFun.modReadLong(io, ref p, funCode, addr, out value, false);
                    io.module.aiPattern[chIndex].HexBytes = 4;
                    if (iRet == ErrorCode.Succeed)
                    {

                        // Modbus altitude is in tenths: a register pair holding 12345 gives
                        // 1234.5.
                        fValue = (double)(value) / 10;

                        iRet = ErrorCode.Succeed;
                    }
                }
            }

            return iRet;
        }

        public static short Set17ZSingleEnded(CIO io, ref CmdDebug p, byte ifSingleEnded)
        {
            string cmdName = string.Empty;
            string rec = "";
            short internalRet = 0;
            short iRet = 0;
            int cmdType = -1;
            string pcocmd = string.Empty;


            string cmd = string.Empty;

            short responseTime = 0;
            p.cmdType = 11;
            p.cmdName = "17Z_SINGLE_ENDED";
            switch (io.useProtocol)
            {
                case -1:
                    {
                        cmdName = string.Empty;
                        rec = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            if (io.module.moduleType == -1)
                            {
                                cmd = string.Format("@{0:X2}S{1:X1}", io.netAddress, ifSingleEnded);
                            }
                            else
                            {
                                cmd = string.Format("@{0:X2}S{1}S{2:X1}", io.netAddress, io.slotLocate, ifSingleEnded);
                            }
                            p.cmd = cmd;
                            // With an offline command list, the command is also stored under
                            // "SINGLEENDED_DIFFERENTIAL". The first character's code goes in as
                            // two hex digits ('@' gives "40"), and the text after the address goes
                            // in as the rest ("S1"). A negative cmdType from SetCmd gives 15.
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdType = -1;
                                string cmdStr = cmd.Substring(3);
                                pcocmd = string.Format("SINGLEENDED_DIFFERENTIAL");
                                io.SetCmd(ref cmdType, string.Format("{0:X2}", Convert.ToByte(cmd[0])), pcocmd, cmdStr, ref rec);
                                if (cmdType < 0)
                                {
                                    iRet = 15;
                                }
                                else
                                {
                                    iRet = ErrorCode.Succeed;
                                }
                            }

                            // Online, the transfer status replaces the list status. Offline, the
                            // list status stands.
                            if (io.isOffline == false)
                            {
                                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime);
                            }
                            if (iRet == ErrorCode.Succeed)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                // A reply must start with '!'. An empty reply is accepted only
                                // offline.
                                if ((rec.Length == 0 && io.isOffline == false) || (rec.Length > 0 && rec[0] != '!'))
                                {
                                    iRet = 12;
                                }
                            }
                            else
                            {
                                // A failed attempt pauses 300 ms before returning.
                                Thread.Sleep(300);
                            }
                        }
                        break;
                    }
                // Same steps as the -1 case.
                case 0:
                    {
                        cmdName = string.Empty;
                        rec = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            if (io.module.moduleType == -1)
                            {
                                cmd = string.Format("@{0:X2}S{1:X1}", io.netAddress, ifSingleEnded);
                            }
                            else
                            {
                                cmd = string.Format("@{0:X2}S{1}S{2:X1}", io.netAddress, io.slotLocate, ifSingleEnded);
                            }
                            p.cmd = cmd;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdType = -1;
                                string cmdStr = cmd.Substring(3);
                                pcocmd = string.Format("SINGLEENDED_DIFFERENTIAL");
                                io.SetCmd(ref cmdType, string.Format("{0:X2}", Convert.ToByte(cmd[0])), pcocmd, cmdStr, ref rec);
                                if (cmdType < 0)
                                {
                                    iRet = 15;
                                }
                                else
                                {
                                    iRet = ErrorCode.Succeed;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime);
                            }
                            if (iRet == ErrorCode.Succeed)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                if ((rec.Length == 0 && io.isOffline == false) || (rec.Length > 0 && rec[0] != '!'))
                                {
                                    iRet = 12;
                                }
                            }
                            else
                            {
                                Thread.Sleep(300);
                            }
                        }
                        break;
                    }
                case 1:
                    {
                        // Modbus: a flag of exactly 1 turns the coil on and any other value turns
                        // it off. A missing table entry is only logged, and the write goes to the
                        // default coil.
                        ushort funCode = (ushort)Protocol.ModFun5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        }
                        else
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        if (iRet == ErrorCode.Succeed)
                        {
                            iRet = ErrorCode.Succeed;
                        }
                        break;
                    }
                case 2:
                    {
                        ushort funCode = (ushort)Protocol.ModFun5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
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
                        ushort funCode = (ushort)Protocol.ModFun5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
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

        /// <summary>
        /// Reads the single-ended or differential mode into ifSingleEnded. It then sets
        /// io.module.aiCh (10 or 20 for IDs containing "17Z", 8 or 16 otherwise) and
        /// io.isSingleEnded, reloads basic info and updates the description. On the ASCII route,
        /// these follow-on steps run only after a reply starting with '!'.
        /// </summary>
        public static short Get17ZSingleEnded(CIO io, ref CmdDebug p, ref byte ifSingleEnded)
        {
            short internalRet = 0;
            short iRet = 0;
            string cmdName = string.Empty;
            int cmdIndex = -1;
            string pcocmd = string.Empty;
            string[] value = { "Differential", "Single-Ended" };

            short responseTime = 0;
            p.cmdType = 10;
            p.cmdName = "17Z_SINGLE_ENDED";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Modules with moduleType -1 get "@AAS". Slotted modules get "$AAS", then the
                    // slot, then "J".
                    cmd = string.Format("@{0:X2}S", io.netAddress);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}J", io.netAddress, io.slotLocate);
                }

                p.cmd = cmd;
                // The reply is rebuilt from the stored list command, which UpdateCmd below writes
                // as "40S" + flag + "21F". For "40S121F", the two hex digits before the final
                // character ("21") give '!', the flag is "1", and address 1 yields "!011".
                if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                {
                    cmdIndex = -1;
                    pcocmd = io.GetCmd("SINGLEENDED_DIFFERENTIAL", ref cmdIndex);
                    if (pcocmd == string.Empty || cmdIndex < 0)
                    {
                        iRet = 15;
                    }
                    else
                    {
                        string modCode = Convert.ToChar(Convert.ToByte(pcocmd.Substring(pcocmd.Length - 3, 2), 16)).ToString();
                        string sinEnded = pcocmd.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", modCode, io.netAddress, sinEnded);
                        iRet = ErrorCode.Succeed;
                    }
                }

                // Offline, the listed IDs get a fixed reply chosen by how many commands the
                // offline list holds. The threshold is 16 for 87017D and 20 for the others. Below
                // the threshold the flag is 0, otherwise 1.
                if (io.isOffline == true)
                {
                    iRet = ErrorCode.Succeed;
                    if (io.module.ID.IndexOf("87017Z") >= 0 || io.module.ID.IndexOf("87017D") >= 0 || io.module.ID.IndexOf("97017Z") >= 0)
                    {
                        if (io.module.ID.IndexOf("87017D") >= 0)
                        {
                            if (io.offlineCmdList.Count < 16)
                            {
                                rec = "!010";
                            }
                            else
                            {
                                rec = "!011";
                            }
                        }
                        else
                        {
                            if (io.offlineCmdList.Count < 20)
                            {
                                rec = "!010";
                            }
                            else
                            {
                                rec = "!011";
                            }
                        }
                    }
                }
                else
                {
                    iRet = io.doDCONCmd(p, ref internalRet, p.cmd, ref rec, ref responseTime);
                }
                if (iRet == ErrorCode.Succeed)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The flag is the hex digit at index 3. For "!011" it is 1, which gives 20
                        // channels for a "17Z" ID.
                        ifSingleEnded = Convert.ToByte(rec.Substring(3, 1), 16);
                        if (ifSingleEnded == 0)
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                            {
                                io.module.aiCh = 10;
                            }
                            else
                            {
                                io.module.aiCh = 8;
                            }
                            io.isSingleEnded = false;
                        }
                        else
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                            {
                                io.module.aiCh = 20;
                            }
                            else
                            {
                                io.module.aiCh = 16;
                            }
                            io.isSingleEnded = true;
                        }

                        // This runs after aiCh and isSingleEnded are updated, so the reload sees
                        // the new channel count.
                        Utility.LoadIOBasicInfo(ref io);
                        cmdIndex = -1;
                        string sinEnded = rec.Substring(3);
                        // The flag is saved back into the command list in the same
                        // "40S"+flag+"21F" shape that the offline rebuild above reads.
                        pcocmd = "40S" + sinEnded + "21F";
                        io.UpdateCmd(ref cmdIndex, "SINGLEENDED_DIFFERENTIAL", pcocmd);
                        string sModuleMode = value[ifSingleEnded];
                        io.UpdateDescr(ref io, "SINGLEENDED_DIFFERENTIAL", sModuleMode);
                        iRet = ErrorCode.Succeed;
                    }
                    else
                    {
                        // A reply without '!' gives 12. The channel count and mode are left as
                        // they were.
                        iRet = 12;
                    }
                }
            }
            else
            {
                // Modbus route: the default target is coil 32 with function 1, and GetModbus may
                // remap it.
                ushort funCode = (ushort)Protocol.ModFun1;
                ushort addr = 32;
                string recMsg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Without a table entry, a raw single-coil request at 0x0114 is sent. That is
                    // 276, the setter's default coil. Byte 3 of the reply is the first status
                    // byte.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 14 00 01", io.netAddress, funCode);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rBuffer = new byte[1024];
                    iRet = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref internalRet, rBuffer, ref responseTime);
                    if (iRet == ErrorCode.Succeed)
                    {
                        ifSingleEnded = rBuffer[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rBuffer, internalRet);
                        iRet = ErrorCode.Succeed;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rBuffer, internalRet);
                    }
                }
                else
                {
                    byte[] rByte = new byte[1];
                    iRet = ModFun.modReadCoils(io, ref p, funCode, addr, 1, 1, rByte);

                    if (iRet == ErrorCode.Succeed)
                    {
                        ifSingleEnded = rByte[0];

                        iRet = ErrorCode.Succeed;
                    }
                }
                // While the first update is unfinished, the value read is written back through
                // Set17ZSingleEnded. The flag is set on that call's own CmdDebug before the call.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setcmd = new CmdDebug("SET");
                    setcmd.needUpdateSetCmd = true;
                    Set17ZSingleEnded(io, ref setcmd, ifSingleEnded);
                    setcmd.needUpdateSetCmd = false;
                }

                // On this route the channel count and mode are updated even after a failed read,
                // using whatever ifSingleEnded holds at that point.
                if (ifSingleEnded == 0)
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                    {
                        io.module.aiCh = 10;
                    }
                    else
                    {
                        io.module.aiCh = 8;
                    }
                    io.isSingleEnded = false;
                }
                else
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                    {
                        io.module.aiCh = 20;
                    }
                    else
                    {
                        io.module.aiCh = 16;
                    }
                    io.isSingleEnded = true;
                }
                Utility.LoadIOBasicInfo(ref io);
                // Index 0 gives "Differential" and 1 gives "Single-Ended". The label is stored
                // under this call's command name.
                string sModuleMode = value[ifSingleEnded];
                io.UpdateDescr(ref io, p.cmdName, sModuleMode);
            }
            return iRet;
        }

    }
}
