// AIProtocol: reading one AI channel (AICtrl); brought in from AIProtocol.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads one AI channel and returns both the raw 16-bit value (hValue) and a float
        /// (fValue). Text-protocol modules are queried with a "#" command and answer with '&gt;'
        /// plus either hex digits or a number in engineering units. Modbus modules are read one
        /// register at a time. For range-checked type codes, limit readings return 20 or 19, and
        /// some paths also raise an over-range or under-range event unless io.quit is set.
        /// </summary>
        public static short ReadAI(CIO io, ref CmdDebug p, short chIndex, short format, short typeCode, ref float fValue, ref short hValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            // A negative channel is named CH0_AI. On modules with 2 or fewer channels it drops the
            // channel digit from the command. It is clamped to 0 after the command is built, so
            // the stored float and pattern use index 0.
            if (chIndex < 0)
            {
                p.cmdName = "CH0_AI";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AI";
            }
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // The channel's digit width follows the channel count: one hex digit for 3 to
                    // 16 channels and two above 16. For example, address 0x05 and channel 10 give
                    // "#05A" on an 8-channel module and "#050A" on a 24-channel one.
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
                    // Slot-based modules add the slot, for example "#05S2C3" for slot 2, channel
                    // 3, or "#05S2C03" above 16 channels.
                    if (io.module.aiCh > 16)
                    {
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                }

                p.cmd = cmd;
                if (chIndex <= 0)
                {
                    chIndex = 0;
                }
                // Offline, zeros are returned with result 0 before anything is sent.
                if (io.isOffline)
                {
                    fValue = 0;
                    hValue = 0;
                    return 0;
                }
                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != 0)
                {
                    return iRet;
                }
                if (iRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A good reply starts with '>'. Any other reply gives 12, which reaches the
                    // final return with fValue and hValue untouched.
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // Hex replies are parsed when format is 2 and linear scaling is off.
                        // ">1A2B" (5 characters) gives 0x1A2B = 6699, and a signed form such as
                        // ">+1A2B" (6 characters) is parsed from index 2. Any other length returns
                        // 4 before the value or AIFloat is touched.
                        if (format == 2 && io.enableLinear == false)
                        {
                            io.module.aiPattern[chIndex].HexBytes = 2;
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
                            fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                            io.AIFloat[chIndex] = fValue;
                            // For range-checked type codes, the raw reply is matched against fixed
                            // markers: "-0000" or "8000" give 19, while "+9999", "9999" or "7FFF"
                            // give 20. This branch raises no event, and fValue keeps the scaled
                            // value.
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
                                iRet = 0;
                            }
                        }
                        else
                        {
                            // Engineering-unit replies are parsed after the '>' with Var.provider,
                            // so ">+012.34" gives 12.34. A reply that is not a number makes
                            // Convert.ToSingle throw before any range check runs.
                            if (rec.Length == 8)
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            else
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            io.AIFloat[chIndex] = fValue;
                            if ((typeCode >= 14 && typeCode <= 25) || (typeCode >= 32 && typeCode <= 47) || (typeCode >= 96 && typeCode <= 108) || (typeCode >= 112 && typeCode <= 119) || (typeCode >= 128 && typeCode <= 135) || typeCode == 26 || typeCode == 7)
                            {
                                // Only the exact reply strings listed count as out of range here.
                                // The under-range forms give 19 and the over-range forms give 20,
                                // and each raises the matching event unless the I/O object is
                                // quitting.
                                if ((rec == ">-0000" && rec.Length != 8) || rec == ">-9999.9" || rec == ">-999.99")
                                {

                                    iRet = 19;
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
                                iRet = 0;
                            }

                        }
                        return iRet;
                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                // Modbus reads default to function 4 at the AI base address. GetModbus can replace
                // both through its ref parameters; a false result is logged as not supported and
                // handled with a hand-built frame.
                ushort addr = Protocol.AIAddr;
                ushort modFun = Protocol.ModFun4;
                string recMsg = string.Empty;
                if (chIndex <= 0)
                {
                    chIndex = 0;
                }
                if (io.isOffline)
                {
                    fValue = 0;
                    hValue = 0;
                    iRet = 0;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref modFun, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // The fallback frame reads one register numbered by the channel, for
                        // example "01 04 00 03 00 01" for address 1, channel 3. The value is
                        // big-endian in reply bytes 3 and 4, so 0xFF and 0x38 give -200.
                        p.cmd = string.Format("{0:X2} 04 00 {1:X2} 00 01", io.netAddress, chIndex);
                        byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rBuff = new byte[1024];
                        iRet = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref internalRet, rBuff, ref responseTime);
                        if (iRet == 0)
                        {
                            hValue = (short)((rBuff[3] << 8) + rBuff[4]);
                            // 32767 marks over range (20) and -32768 under range (19), each with
                            // an event unless quitting. Either way, fValue is still computed
                            // below.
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
                            // Format 0 returns the raw count as the float; other formats go
                            // through ScaleHexToFloat. This fallback path neither stores AIFloat
                            // nor sets HexBytes.
                            if (format == 0)
                            {
                                fValue = hValue;
                            }
                            else
                            {
                                fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rBuff, internalRet);
                            return iRet;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rBuff, internalRet);
                            return iRet;
                        }
                    }
                    ushort value = 0;

                    iRet = ModFun.modReadInt(io, ref p, modFun, addr, ref value);
                    if (iRet == 0)
                    {
                        // The register is reinterpreted as signed, so 0xFFFF becomes -1.
                        hValue = (short)value;
                        io.module.aiPattern[chIndex].HexBytes = 2;
                        // For range-checked type codes (0xF0 is included here), the two limit
                        // values set 20 or 19, log an exception and raise an event naming the
                        // channel. fValue is assigned only when io.quit is false, so while
                        // quitting it keeps its incoming value.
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
                                if (format == 0)
                                {
                                    // With unsignedData set, format 0 returns the register as
                                    // unsigned, so 0xFFFF gives 65535 instead of -1.
                                    if (p.unsignedData == true)
                                    {
                                        fValue = (ushort)hValue;
                                    }
                                    else
                                    {
                                        fValue = hValue;
                                    }
                                    iRet = 0;
                                }
                                else
                                {
                                    fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    iRet = 0;
                                }
                            }
                        }
                        else
                        {
                            // Other type codes skip the limit checks and convert in the same way.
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
                                iRet = 0;
                            }
                            else
                            {
                                fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                iRet = 0;
                            }
                        }
                    }
                }
            }
            // Reached after the Modbus table read, after an offline Modbus call, or after a text
            // reply that did not start with '>'.
            return iRet;
        }
    }
}
