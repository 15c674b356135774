/*
 * Reads analog-input and related sensor values from I/O modules, and reads or sets a few AI
 * configuration options, over either an ASCII command protocol (protocol numbers below MODBUS_RTU)
 * or Modbus. Every method sets the command type and name on the caller's CmdDebug record, and most
 * also record the sent command, the reply and the response time there for display. Modbus paths
 * ask ModbusTable.GetModbus for a module-specific slave and register address; where it has no
 * entry, a default address or a hand-built frame is used instead. Reads also update shared state
 * on the CIO object, such as aiPattern HexBytes, AIFloat, the channel count and the single-ended
 * flag. Range problems are raised through EventCenter unless io.quit is set.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Holds no state of its own; everything a call reads or changes lives in the CIO and CmdDebug
    /// objects passed in, so concurrent calls on the same CIO share that state.
    /// </summary>
    public static class AIProtocol
    {
        /// <summary>
        /// Reads one AI channel, returning the engineering value in fValue and, on the hex and
        /// Modbus paths, the raw 16-bit reading in hValue. Returns 0 on success, 12 when an ASCII
        /// reply does not start with '&gt;', 4 when a hex reply has the wrong length, 19 or 20 for
        /// under- or over-range sentinels, or the transport's own nonzero code.
        /// </summary>
        public static short ReadAI(CIO io, ref CmdDebug p, short chIndex, short format, short typeCode, ref float fValue, ref short hValue)
        {
            // rCnt carries the status from the transport call through the range checks to the
            // single exit at the bottom.
            short rCnt = 0;
            short wCnt = 0;
            // delayMs is filled by the transport call and copied into p.responseTime once a reply
            // arrives.
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;

            // A negative index addresses the module without a channel field and is logged under
            // the fixed name CH0_AI.
            if (chIndex < 0)
                p.cmdName = "CH0_AI";
            else
                p.cmdName = Var.CHStr(chIndex) + "AI";

            // Protocol numbers below MODBUS_RTU take the ASCII branch, which builds '#'-prefixed
            // command strings; everything else goes through Modbus registers.
            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                // moduleType -1 uses the short '#AA[channel]' form; any other module type adds
                // slot and channel fields taken from io.slotLocate.
                if (io.module.moduleType == -1)
                {
                    // The channel field width follows the channel count: up to 16 channels fit one
                    // hex digit (0–F), more need two. For example, netAddress 1 and channel 10
                    // give "#01A" on a 16-channel module and "#010A" on a 20-channel one.
                    if (io.module.aiCh > 2 && io.module.aiCh <= 16)
                        cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                    else if (io.module.aiCh > 16)
                        cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X2}", chIndex);
                    else
                    {
                        // Modules with two or fewer channels land here, including the 7016 family.
                        // Both inner branches send "#AA" alone when chIndex is -1 and "#AA" plus
                        // one hex channel digit otherwise.
                        if (io.module.ID == "7016" || io.module.ID == "7016P" ||
                            io.module.ID == "7016D" || io.module.ID == "7016PD")
                        {
                            if (chIndex == -1)
                                cmd = "#" + string.Format("{0:X2}", io.netAddress);
                            else
                                cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                        }
                        else
                        {
                            if (chIndex == -1)
                                cmd = "#" + string.Format("{0:X2}", io.netAddress);
                            else
                                cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                        }
                    }
                }
                else
                {
                    // Slot form, for example netAddress 0x02, slot 3 and channel 5 give "#02S3C5",
                    // or "#02S3C05" when the module has more than 16 channels.
                    if (io.module.aiCh > 16)
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    else
                        cmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;
                // The clamp comes after the command is built so the wire format keeps the
                // no-channel form, while the index stays usable for aiPattern and AIFloat below.
                if (chIndex < 0)
                    chIndex = 0;

                // Offline devices report zeros and success without any command being sent.
                if (io.isOffline)
                {
                    fValue = (float)0.0;
                    hValue = 0;
                    return 0;
                }

                // doDCONCmd sends the command and fills rec, wCnt and delayMs; a nonzero status
                // returns at once, before p.rec or p.responseTime are updated.
                rCnt = io.doDCONCmd(p, ref wCnt, cmd, ref rec, ref delayMs);

                if (rCnt != 0)
                    return rCnt;

                if (rCnt == 0)
                {
                    p.responseTime = delayMs;
                    p.rec = rec;
                    // A data reply must start with '>'; anything else sets status 12, which falls
                    // through to the final return.
                    if (rec[0] != '>')
                    {
                        rCnt = 12;
                    }
                    else
                    {

                        // The hex path runs only for HEX format with linearization off; every
                        // other case parses the reply as a decimal engineering value.
                        if (format == (short)Structure.AIFORMAT.HEX && !io.enableLinear)
                        {
                            io.module.aiPattern[chIndex].HexBytes = 2;

                            // A signed hex reply such as ">+1A2B" has 6 characters and the digits
                            // start after the sign; an unsigned one such as ">1A2B" has 5. Any
                            // other length returns 4. Base-16 Convert.ToInt16 reads the four
                            // digits as two's complement, so "8000" gives -32768 and "FFFF" gives
                            // -1.
                            if (rec.IndexOf('-') >= 0 || rec.IndexOf('+') >= 0)
                            {
                                if (rec.Length == 6)
                                    hValue = Convert.ToInt16(rec.Substring(2), 16);
                                else
                                    return 4;
                            }
                            else
                            {
                                if (rec.Length == 5)
                                    hValue = Convert.ToInt16(rec.Substring(1), 16);
                                else
                                    return 4;
                            }

                            // The raw count is scaled before any sentinel check, so fValue and
                            // io.AIFloat hold a number even when the reply is flagged as out of
                            // range.
                            fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                            io.AIFloat[chIndex] = fValue;

                            // Only type codes in these INPUTRANGE groups, plus V055_2_8 and
                            // V5_5_RANGE, get sentinel checks; any other type keeps status 0.
                            if ((typeCode >= (short)Structure.INPUTRANGE.V150_mV && typeCode <= (short)Structure.INPUTRANGE.mA_20_4) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V001_150V && typeCode <= (short)Structure.INPUTRANGE.mV01_150_50) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V1_4096 && typeCode <= (short)Structure.INPUTRANGE.V1_8192) ||
                                (typeCode >= (short)Structure.INPUTRANGE.NOT_USE_V1 && typeCode <= (short)Structure.INPUTRANGE.NOT_USE_V8) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V5_100 && typeCode <= (short)Structure.INPUTRANGE.V30_1000_mV) ||
                                typeCode == (short)Structure.INPUTRANGE.V055_2_8 ||
                                typeCode == (short)Structure.INPUTRANGE.V5_5_RANGE)
                            {
                                // These tests use IndexOf, so they match the pattern anywhere in
                                // the reply: ">-0000" and ">8000" give 19, and ">+9999", ">9999"
                                // and ">7FFF" give 20. Unlike the decimal path, the hex path
                                // raises no EventCenter event.
                                if (rec.IndexOf(">-0000") >= 0)
                                {
                                    rCnt = 19;
                                }
                                else if (rec.IndexOf(">8000") >= 0)
                                {
                                    rCnt = 19;
                                }
                                else if (rec.IndexOf(">+9999") >= 0)
                                {
                                    rCnt = 20;
                                }
                                else if (rec.IndexOf(">9999") >= 0)
                                {
                                    rCnt = 20;
                                }
                                else if (rec.IndexOf(">7FFF") >= 0)
                                {
                                    rCnt = 20;
                                }
                            }
                            else
                            {
                                rCnt = 0;
                            }
                        }
                        else
                        {
                            // The text after '>' is parsed with Var.provider as the format
                            // provider, so a reply such as ">+012.34" yields 12.34.
                            if (rec.Length == 8)
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            else
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);

                            io.AIFloat[chIndex] = fValue;


                            if ((typeCode >= (short)Structure.INPUTRANGE.V150_mV && typeCode <= (short)Structure.INPUTRANGE.mA_20_4) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V001_150V && typeCode <= (short)Structure.INPUTRANGE.mV01_150_50) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V1_4096 && typeCode <= (short)Structure.INPUTRANGE.V1_8192) ||
                                (typeCode >= (short)Structure.INPUTRANGE.NOT_USE_V1 && typeCode <= (short)Structure.INPUTRANGE.NOT_USE_V8) ||
                                (typeCode >= (short)Structure.INPUTRANGE.V5_100 && typeCode <= (short)Structure.INPUTRANGE.V30_1000_mV) ||
                                typeCode == (short)Structure.INPUTRANGE.V055_2_8 ||
                                typeCode == (short)Structure.INPUTRANGE.V5_5_RANGE)
                            {
                                // These are exact string comparisons against fixed sentinel
                                // replies. A match sets 19 or 20 and, unless io.quit is set,
                                // raises ANALOG_INPUT_EXCEED_RANGE with an under- or over-range
                                // message; fValue keeps the parsed sentinel number.
                                if (rec == ">-0000" && rec.Length != 8 || rec == ">-9999.9" || rec == ">-999.99")
                                {
                                    rCnt = 19;
                                    if (!io.quit)
                                        EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Under Range", "Please connect to input source or check the input connector");
                                }
                                else if (rec == ">+9999" || rec == ">+9999.9" || rec == ">+999.99" || rec == ">+999999" || rec == ">+888888")
                                {
                                    rCnt = 20;
                                    if (!io.quit)
                                        EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Exceed Range", "Please connect to input source or check the input connector");
                                }
                            }
                            else
                                rCnt = 0;

                        }

                        // Both parsing paths return here; only the status-12 case reaches the
                        // bottom of the method.
                        return rCnt;
                    }
                }
            }
            else
            {
                // These are defaults for the Modbus path; GetModbus receives p and may overwrite
                // both the slave address and the starting register.
                ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
                ushort startRegisterAddr = (ushort)Protocol.TABLEADR.ANALOG_INPUT_BASE;

                ushort registerLen = (ushort)Protocol.TABLELEN.ANALOG_INPUT_LEN;
                string modbusCmd = string.Empty;

                // The index is clamped before the lookup so it can be used as a register offset
                // and as an aiPattern index.
                if (chIndex < 0)
                    chIndex = 0;

                // With no table entry, a raw function 04 (Read Input Registers) frame for one
                // register at address chIndex is sent. For example, netAddress 1 and channel 3
                // give "01 04 00 03 00 01".
                if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    p.cmd = string.Format("{0:X2} 04 00 {1:X2} 00 01", io.netAddress, chIndex);
                    byte[] sendBuffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resBuffer = new byte[1024];
                    rCnt = io.doModbusCmd(p, (short)sendBuffer.Length, sendBuffer, ref wCnt, resBuffer, ref delayMs);

                    if (rCnt == 0)
                    {
                        // In the reply, bytes 0–2 hold the address, function code and byte count,
                        // and bytes 3–4 hold the register value high byte first. Casting to short
                        // reinterprets 0xFFFF as -1 and 0x8000 as -32768.
                        hValue = (short)((resBuffer[3] << 8) + resBuffer[4]);	// raw data

                        if ((typeCode >= (short)Structure.INPUTRANGE.V150_mV && typeCode <= (short)Structure.INPUTRANGE.mA_20_4) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V001_150V && typeCode <= (short)Structure.INPUTRANGE.mV01_150_50) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V1_4096 && typeCode <= (short)Structure.INPUTRANGE.V1_8192) ||
                            (typeCode >= (short)Structure.INPUTRANGE.NOT_USE_V1 && typeCode <= (short)Structure.INPUTRANGE.NOT_USE_V8) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V5_100 && typeCode <= (short)Structure.INPUTRANGE.V30_1000_mV))
                        {
                            // The short extremes 32767 and -32768 are the over- and under-range
                            // markers; each raises an event unless io.quit is set.
                            if (hValue == 32767)
                            {
                                rCnt = 20;
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Over Range", "Please connect to input source or check the input connector");
                            }

                            if (hValue == -32768)
                            {
                                rCnt = 19;
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Under Range", "Please connect to input source or check the input connector");
                            }
                        }

                        // RAW_DATA format returns the raw count as a float; any other format goes
                        // through ScaleHexToFloat.
                        if (format == (short)Structure.AIFORMAT.RAW_DATA)
                        {
                            fValue = hValue;
                            rCnt = 0;
                        }
                        else
                        {
                            fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                            rCnt = 0;
                        }

                        // The response time and the hex dump of the reply are recorded for display
                        // on the success path, and on the failure path just below as well.
                        p.responseTime = delayMs;
                        p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                        return 0;
                    }

                    p.responseTime = delayMs;
                    p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                    return rCnt;
                }

                else
                {
                    // In the table-driven path, modReadInt reads one 16-bit register from the
                    // resolved slave address and register into slaveData.
                    ushort slaveData = 0;
                    rCnt = ModFun.modReadInt(io, ref p, slaveAdr, startRegisterAddr, ref slaveData);

                    if (rCnt == 0)
                    {
                        // Reinterpreting the unsigned register as signed turns 0x7FFF into 32767
                        // and 0x8000 into -32768, which are the sentinel values tested below.
                        hValue = (short)slaveData;	// raw data						
                        // HexBytes is set to 2 for this single-register read; the 32-bit reads
                        // further down set 4.
                        io.module.aiPattern[chIndex].HexBytes = 2;

                        // This path uses the same range groups plus type code 0xF0, and the 19 or
                        // 20 status it sets is what the method returns.
                        if ((typeCode >= (short)Structure.INPUTRANGE.V150_mV && typeCode <= (short)Structure.INPUTRANGE.mA_20_4) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V001_150V && typeCode <= (short)Structure.INPUTRANGE.mV01_150_50) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V1_4096 && typeCode <= (short)Structure.INPUTRANGE.V1_8192) ||
                            (typeCode >= (short)Structure.INPUTRANGE.NOT_USE_V1 && typeCode <= (short)Structure.INPUTRANGE.NOT_USE_V8) ||
                            (typeCode >= (short)Structure.INPUTRANGE.V5_100 && typeCode <= (short)Structure.INPUTRANGE.V30_1000_mV) ||
                            typeCode == 0xF0)
                        {
                            // When io.quit is set, a sentinel reading still returns its status but
                            // leaves fValue as it was.
                            if (hValue == 32767)
                            {
                                rCnt = 20;
                                if (!io.quit)
                                {
                                    if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                    {
                                        fValue = hValue;
                                    }
                                    else
                                    {
                                        fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    }
                                    // Each range event is also written to the TLog under
                                    // "Exception", and the event message names the channel.
                                    Document.TLog("Exception", "ExceedInputRange");
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Exceed Range", "Please check CH:" + chIndex.ToString() + " input connector");
                                }
                            }
                            else if (hValue == -32768)
                            {
                                rCnt = 19;
                                if (!io.quit)
                                {
                                    if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                    {
                                        fValue = hValue;
                                    }
                                    else
                                    {
                                        fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    }
                                    Document.TLog("Exception", "UnderInputRange");
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Under Range", "Please  check CH:" + chIndex.ToString() + " input connector");
                                }
                            }
                            else
                            {
                                if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                {
                                    fValue = hValue;
                                    rCnt = 0;
                                }
                                else
                                {
                                    fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                    rCnt = 0;
                                }
                            }
                        }
                        else
                        {
                            // Type codes outside the checked groups are converted without any
                            // sentinel handling, so 32767 or -32768 pass through as ordinary
                            // readings.
                            if (format == (short)Structure.AIFORMAT.RAW_DATA)
                            {
                                fValue = hValue;
                                rCnt = 0;
                            }
                            else
                            {
                                fValue = Protocol.ScaleHexToFloat(io, 1, typeCode, hValue);
                                rCnt = 0;
                            }
                        }

                    }
                }
            }
            // This is the common exit for paths that did not return earlier; it carries status 12,
            // a transport code, or the Modbus range status.
            return rCnt;
        }

        /// <summary>
        /// Reads all io.module.aiCh channels with one Modbus block read and returns a status per
        /// channel. typeCode, fValue and hValue must each hold at least aiCh elements. There is no
        /// ASCII branch: when GetModbus has no entry the method only logs, leaves the outputs
        /// untouched, and returns all zeros.
        /// </summary>
        public static short[] ReadAI_All(CIO io, ref CmdDebug p, short format, byte[] typeCode,
                                         float[] fValue, short[] hValue)
        {
            short wCnt = 0;
            // The array is sized from aiCh at entry, and its default zeros mean success for any
            // channel not set otherwise.
            short[] rCntArr = new short[io.module.aiCh];
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;
            p.cmdName = "AI";

            ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
            ushort startRegisterAddr = (ushort)Protocol.TABLEADR.ANALOG_INPUT_BASE; ;
            ushort registerLen = (ushort)Protocol.TABLELEN.ANALOG_INPUT_LEN;
            string modbusCmd = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                ushort[] slaveData = new ushort[io.module.aiCh];

                // modReadRegisters reads aiCh consecutive registers starting at startRegisterAddr,
                // so slaveData[i] is channel i. For example, 8 channels from register S cover
                // registers S through S+7.
                rCnt = ModFun.modReadRegisters(io, ref p, slaveAdr, startRegisterAddr, io.module.aiCh, slaveData);

                if (rCnt == 0)
                {
                    for (short ch = 0; ch < io.module.aiCh; ch++)
                    {
                        hValue[ch] = (short)slaveData[ch];	// raw data						
                        io.module.aiPattern[ch].HexBytes = 2;

                        if ((typeCode[ch] >= (short)Structure.INPUTRANGE.V150_mV && typeCode[ch] <= (short)Structure.INPUTRANGE.mA_20_4) ||
                            (typeCode[ch] >= (short)Structure.INPUTRANGE.V001_150V && typeCode[ch] <= (short)Structure.INPUTRANGE.mV01_150_50) ||
                            (typeCode[ch] >= (short)Structure.INPUTRANGE.V1_4096 && typeCode[ch] <= (short)Structure.INPUTRANGE.V1_8192) ||
                            (typeCode[ch] >= (short)Structure.INPUTRANGE.NOT_USE_V1 && typeCode[ch] <= (short)Structure.INPUTRANGE.NOT_USE_V8) ||
                            (typeCode[ch] >= (short)Structure.INPUTRANGE.V5_100 && typeCode[ch] <= (short)Structure.INPUTRANGE.V30_1000_mV) ||
                            typeCode[ch] == 0xF0)
                        {
                            // Each channel is checked on its own, so a block can mix normal
                            // readings with 19 or 20 entries in rCntArr.
                            if (hValue[ch] == 32767)
                            {
                                rCntArr[ch] = 20;
                                if (!io.quit)
                                {
                                    if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                    {
                                        fValue[ch] = hValue[ch];
                                    }
                                    else
                                    {
                                        fValue[ch] = Protocol.ScaleHexToFloat(io, 1, typeCode[ch], hValue[ch]);
                                    }
                                    Document.TLog("Exception", "ExceedInputRange");
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Exceed Range", "Please check CH:" + ch.ToString() + " input connector");
                                    // A 1 ms pause follows each over-range event before the loop
                                    // moves to the next channel.
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                            else if (hValue[ch] == -32768 || fValue[ch] == (float)-32768.0)
                            {
                                rCntArr[ch] = 19;
                                if (!io.quit)
                                {
                                    if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                    {
                                        fValue[ch] = hValue[ch];
                                    }
                                    else
                                    {
                                        fValue[ch] = Protocol.ScaleHexToFloat(io, 1, typeCode[ch], hValue[ch]);
                                    }
                                    Document.TLog("Exception", "UnderInputRange");
                                    EventCenter.OnIOConfigEvent(io, (short)Structure.IOEvent.ANALOG_INPUT_EXCEED_RANGE, "Analog Input Under Range", "Please  check CH:" + ch.ToString() + " input connector");
                                }
                            }
                            else
                            {
                                if (format == (short)Structure.AIFORMAT.RAW_DATA)
                                {
                                    fValue[ch] = hValue[ch];
                                    rCnt = 0;
                                }
                                else
                                {
                                    fValue[ch] = Protocol.ScaleHexToFloat(io, 1, typeCode[ch], hValue[ch]);
                                    rCntArr[ch] = 0;
                                }
                            }
                        }
                        else
                        {
                            if (format == (short)Structure.AIFORMAT.RAW_DATA)
                            {
                                fValue[ch] = hValue[ch];
                                rCntArr[ch] = 0;
                            }
                            else
                            {
                                fValue[ch] = Protocol.ScaleHexToFloat(io, 1, typeCode[ch], hValue[ch]);
                                rCntArr[ch] = 0;
                            }
                        }

                    }//for (short ch = 0; ch < io.module.aiCh; ch++)

                }//if (rCnt == 0)
                else
                {
                    // A failed block read gives every channel the same transport status, and the
                    // output arrays are left untouched.
                    for (int ch = 0; ch < io.module.aiCh; ch++) rCntArr[ch] = rCnt;
                }
            }
            return rCntArr;
        }

        /// <summary>
        /// Reads one or two load-cell values into fArr, which must hold at least aiCh elements.
        /// aiCh 1 names the command LC101_AI and any other value names it LC102_AI.
        /// </summary>
        public static short ReadLCAI(CIO io, ref CmdDebug p, short aiCh, float[] fArr)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;

            if (aiCh == 1)
                p.cmdName = "LC101_AI";
            else
                p.cmdName = "LC102_AI";

            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // One "#AA" request without a channel field returns every channel in a single
                    // reply.
                    cmd = "#" + string.Format("{0:X2}", io.netAddress);
                }
                p.cmd = cmd;

                if (io.isOffline)
                {
                    // Offline devices get zeros for each requested channel and a success status,
                    // without any command being sent.
                    for (int ch = 0; ch < aiCh; ch++) fArr[ch] = (float)0.0;
                    return 0;
                }

                rCnt = io.doDCONCmd(p, ref wCnt, cmd, ref rec, ref delayMs);
                if (rCnt != 0)
                    return rCnt;
                if (rCnt == 0)
                {
                    p.responseTime = delayMs;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        rCnt = 12;
                    }
                    else
                    {
                        // A single channel parses everything after '>'. Two channels are read as
                        // two fixed 7-character fields at positions 1–7 and 8–14, so
                        // ">+01.234-00.500" yields 1.234 and -0.5.
                        if (aiCh == 1)
                        {
                            fArr[0] = Convert.ToSingle(rec.Substring(1), Var.provider);
                            rCnt = 0;
                        }
                        else
                        {
                            fArr[0] = Convert.ToSingle(rec.Substring(1, 7), Var.provider);
                            fArr[1] = Convert.ToSingle(rec.Substring(8, 7), Var.provider);
                            rCnt = 0;
                        }
                        return rCnt;
                    }
                }
            }
            else //Modbus cmd
            {
                ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
                ushort startRegisterAddr = (ushort)Protocol.TABLEADR.LOAD_CELL_BASE;
                ushort registerLen = (ushort)Protocol.TABLELEN.LOAD_CELL_LEN;
                string modbusCmd = string.Empty;

                // The Modbus path reads one register per channel at LOAD_CELL_BASE + ch without a
                // GetModbus lookup, renaming p for each channel. The returned status is the one
                // from the last channel read.
                for (short ch = 0; ch < aiCh; ch++)
                {
                    p.cmdName = Var.CHStr(ch) + "AI";
                    ushort slaveData = 0;
                    rCnt = ModFun.modReadInt(io, ref p, slaveAdr, (ushort)(startRegisterAddr + ch), ref slaveData);

                    if (rCnt == 0)
                    {
                        // The unsigned register holds thousandths, so 12345 becomes 12.345;
                        // negative values cannot be represented here.
                        fArr[ch] = (float)slaveData / 1000.0f;
                        io.module.aiPattern[ch].HexBytes = 2;
                    }
                }
            }
            return rCnt;
        }

        /// <summary>
        /// Reads a resistance value over Modbus into fVal; the register holds tenths.
        /// </summary>
        public static short ReadOhm(CIO io, ref CmdDebug p, short chIndex, ref float fVal)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;
            p.cmdName = Var.CHStr(chIndex) + "OHM";

            // On the ASCII protocols the method returns 0 and leaves fVal unchanged.
            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {
                return 0;
            }
            else //modbus cmd
            {
                ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
                ushort startRegisterAddr = (ushort)Protocol.TABLEADR.OHM_BASE;
                string modbusCmd = string.Empty;
                ushort slaveData = 0;

                // The GetModbus result is not checked, so the default OHM_BASE stays in use when
                // there is no entry, and the channel is added as a register offset.
                ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr);
                rCnt = ModFun.modReadInt(io, ref p, slaveAdr, (ushort)(startRegisterAddr + chIndex), ref slaveData);

                if (rCnt == 0)
                {
                    // The register holds tenths, so 1234 becomes 123.4.
                    fVal = slaveData / 10.0f;
                }
            }
            return rCnt;
        }


        /// <summary>
        /// Writes a per-channel resistance offset as a factory value. Only the three Modbus
        /// protocols send anything, and unknown protocols return 13.
        /// </summary>
        public static short SetOhmOffset(CIO io, ref CmdDebug p, short chIndex, short OhmOffset)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;
            int idx = -1;

            p.cmdType = (short)CmdDebug.CmdType.SET_FACTORY_VALUE;
            p.cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";

            switch (io.useProtocol)
            {
                case (short)Protocol.PROTOCOL.DCON_VW:
                case (short)Protocol.PROTOCOL.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                    }
                    break;
                case (short)Protocol.PROTOCOL.MODBUS_RTU:
                case (short)Protocol.PROTOCOL.MODBUS_ASCII:
                case (short)Protocol.PROTOCOL.MODBUS_TCPIP:
                    short os = OhmOffset;
                    ushort slaveAdr = (ushort)Protocol.SLAVEADR.OHM_OFFSET;
                    ushort startRegisterAddr = (ushort)Protocol.TABLEADR.OHM_OFFSET_BASE;
                    string modbusCmd = string.Empty;

                    // The address GetModbus resolves is used for the write, and slaveAdr is not
                    // passed to modWriteInt.
                    ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr);
                    // Only the low byte of the offset is written, so -5 (0xFFFB) goes out as 0xFB,
                    // which is 251.
                    rCnt = ModFun.modWriteInt(io, ref p, startRegisterAddr, (short)(os & 0xFF));
                    break;
                default:
                    // Status 13 is returned for any protocol value not listed in the switch.
                    rCnt = 13;
                    break;
            }
            return rCnt;
        }

        /// <summary>
        /// Reads the resistance offset as a factory value, in tenths, and stores its text as the
        /// command's description. Only the Modbus branch does anything; other protocols return 0
        /// with ohmOffset unchanged.
        /// </summary>
        public static short GetOhmOffset(CIO io, ref CmdDebug p, short chIndex, ref float ohmOffset)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;
            int idx = -1;
            string cmdHeader = string.Empty;
            string cmd = string.Empty;

            p.cmdType = (short)CmdDebug.CmdType.GET_FACTORY_VALUE;
            p.cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";

            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {

            }
            else
            {
                // The default slave address 3 applies only when GetModbus leaves it unchanged.
                ushort slaveAdr = 3;
                ushort startRegisterAddr = (ushort)Protocol.TABLEADR.OHM_OFFSET_BASE;
                ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr);
                float tmp = 0;
                ushort os = 0;
                rCnt = ModFun.modReadInt(io, ref p, slaveAdr, startRegisterAddr, ref os);
                if (rCnt == 0)
                {
                    // The register value goes through short, float and then byte before dividing
                    // by ten, so a register value of 25 gives 2.5 and 251 gives 25.1.
                    tmp = (short)os;
                    ohmOffset = (byte)tmp / 10.0f;
                    string cmdOhmOffset = ohmOffset.ToString();
                    // The formatted offset is stored as the description text under this command's
                    // name.
                    io.UpdateDescr(ref io, p.cmdName, cmdOhmOffset);
                }
            }
            return rCnt;
        }

        /// <summary>
        /// Reads a 32-bit integer sensor value for the given channel into hValue and marks the
        /// channel's pattern as 4 bytes wide.
        /// </summary>
        public static short ReadAmbientLight(CIO io, ref CmdDebug p, short chIndex, ref int hValue)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;
            p.cmdName = Var.CHStr(chIndex) + "AI";

            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // The ASCII command is "#AA" followed by one hex channel digit, and it is
                    // built only when moduleType is -1.
                    cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                p.cmd = cmd;

                if (io.isOffline)
                {
                    hValue = 0;
                    return 0;
                }

                rCnt = io.doDCONCmd(p, ref wCnt, cmd, ref rec, ref delayMs);
                if (rCnt != 0)
                    return rCnt;
                if (rCnt == 0)
                {
                    p.responseTime = delayMs;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        rCnt = 12;
                    }
                    else
                    {
                        // Only an 8-character reply (">" plus 7 digits) is parsed; any other
                        // length still returns 0 and leaves hValue unchanged.
                        if (rec.Length == 8)
                            hValue = Convert.ToInt32(rec.Substring(1));
                        io.module.aiPattern[chIndex].HexBytes = 4;
                        rCnt = 0;

                        return rCnt;
                    }
                }
            }
            else//Modbus cmd
            {
                ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
                // The channel index serves as the default register address, which GetModbus may
                // replace.
                ushort startRegisterAddr = (ushort)chIndex;
                ushort registerLen = (ushort)Protocol.TABLELEN.AMBIENT_LIGHT_LEN;

                // With no table entry, the miss is only logged and the read still goes ahead using
                // the default addresses.
                if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))

                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                uint fullData = 0;

                // modReadLong fills a 32-bit unsigned value in fullData from the resolved slave
                // address and register.
                rCnt = ModFun.modReadLong(io, ref p, slaveAdr, startRegisterAddr, ref fullData, false);
                // HexBytes is set to 4 before the status is checked, so a failed read also marks
                // the channel as 4 bytes wide.
                io.module.aiPattern[chIndex].HexBytes = 4;

                if (rCnt == 0)
                {
                    // The unsigned value is cast to int, so readings above int.MaxValue wrap to
                    // negative numbers.
                    hValue = (int)fullData;	// raw data						
                    rCnt = 0;
                }
            }
            return rCnt;
        }

        /// <summary>
        /// Reads an altitude value as a double: on the ASCII path it is parsed from an 8-character
        /// reply, and on the Modbus path it comes from a 32-bit register pair in tenths.
        /// </summary>
        public static short ReadAltitude(CIO io, ref CmdDebug p, short chIndex, ref double fValue)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.BASIC;
            p.cmdName = Var.CHStr(chIndex) + "AI";

            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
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
                    return 0;
                }

                rCnt = io.doDCONCmd(p, ref wCnt, cmd, ref rec, ref delayMs);
                if (rCnt != 0)
                    return rCnt;
                if (rCnt == 0)
                {
                    p.responseTime = delayMs;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        rCnt = 12;
                    }
                    else
                    {
                        // Only an 8-character reply is parsed, using Var.provider; any other
                        // length leaves fValue unchanged and still returns 0.
                        if (rec.Length == 8)
                            fValue = Convert.ToDouble(rec.Substring(1), Var.provider);
                        io.module.aiPattern[chIndex].HexBytes = 4;
                        rCnt = 0;

                        return rCnt;
                    }
                }
            }
            else//Modbus cmd
            {
                ushort slaveAdr = (ushort)Protocol.SLAVEADR.PROTOCOLBASE;
                ushort startRegisterAddr = (ushort)chIndex;
                ushort registerLen = (ushort)Protocol.TABLELEN.ALTITUDE_LEN;

                // As in ReadAmbientLight, a missing table entry is logged and the read proceeds at
                // the register given by chIndex.
                if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))

                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                uint fullData = 0;

                rCnt = ModFun.modReadLong(io, ref p, slaveAdr, startRegisterAddr, ref fullData, false);
                io.module.aiPattern[chIndex].HexBytes = 4;

                if (rCnt == 0)
                {
                    // The 32-bit value is in tenths, so 12345 becomes 1234.5.
                    fValue = fullData / 10.0;
                    rCnt = 0;
                }
            }
            return rCnt;
        }

        #region 17Z AI
        /// <summary>
        /// /Set index of AI -- Differential AI or Single-ended AI
        /// </summary>
        public static short Set17ZSingleEnded(CIO io, ref CmdDebug p, byte ifSingleEnded)
        {
            // This sets the mode on the device and, where an offline command list is kept, records
            // it there as well; the mode is 1 for single-ended and 0 for differential.
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;
            int idx = -1;
            string cmdHeader = string.Empty;
            string cmd = string.Empty;

            p.cmdType = (short)CmdDebug.CmdType.SET_FACTORY_VALUE;
            p.cmdName = "17Z_SINGLE_ENDED";

            switch (io.useProtocol)
            {
                case (short)Protocol.PROTOCOL.DCON_VW:
                case (short)Protocol.PROTOCOL.DCON:
                    if (io.module.moduleType == -1)
                    {
                        cmd = string.Empty;
                        string rec = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // For example, netAddress 1 with ifSingleEnded 1 gives "@01S1".
                            cmd = string.Format("@{0:X2}S{1:X1}", io.netAddress, ifSingleEnded);
                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}S{1}S{2:X1}", io.netAddress, io.slotLocate, ifSingleEnded);
                        }
                        p.cmd = cmd;

                        // SetCmd stores the command under the SINGLEENDED_DIFFERENTIAL header,
                        // passing the hex code of its first character ("40" for '@') and the text
                        // after "@AA" as data; "@01S1" stores "S1". An index below 0 gives status
                        // 15.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            idx = -1;
                            string tmpBaseAdr = cmd.Substring(3);
                            cmdHeader = string.Format("SINGLEENDED_DIFFERENTIAL");
                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdHeader, tmpBaseAdr, ref rec);
                            if (idx < 0)
                                rCnt = 15;
                            else
                                rCnt = 0;
                        }

                        // Offline, the status from SetCmd stands; online, the device reply
                        // replaces it.
                        if (!io.isOffline)
                        {
                            rCnt = io.doDCONCmd(p, ref wCnt, cmd, ref rec, ref delayMs);
                        }
                        if (rCnt == 0)
                        {
                            p.responseTime = delayMs;
                            p.rec = rec;
                            // Set commands are acknowledged with '!', and any other first
                            // character gives status 12.
                            if (rec[0] != '!')
                            {
                                rCnt = 12;
                            }
                        }
                        else
                            Thread.Sleep(300);
                    }
                    break;
                case (short)Protocol.PROTOCOL.MODBUS_RTU:
                case (short)Protocol.PROTOCOL.MODBUS_ASCII:
                case (short)Protocol.PROTOCOL.MODBUS_TCPIP:
                    // On Modbus the mode is a single coil: it is written true for ifSingleEnded 1
                    // and false for any other value. A missing table entry is only logged, and the
                    // default coil address is written.
                    ushort slaveAdr = (ushort)Protocol.SLAVEADR._17Z_AI_DIFF_SINGLE;
                    ushort startRegisterAddr = (ushort)Protocol.TABLEADR._17Z_AI_DIFF_SINGLE;

                    ushort[] slaveData = new ushort[14];
                    if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    if (ifSingleEnded == 1)
                        rCnt = ModFun.modWriteSingleCoil(io, ref p, startRegisterAddr, true);
                    else
                        rCnt = ModFun.modWriteSingleCoil(io, ref p, startRegisterAddr, false);
                    if (rCnt == 0)
                    {
                        rCnt = 0;
                    }
                    break;
                default:
                    // Status 13 is returned for any protocol value not listed in the switch.
                    rCnt = 13;
                    break;
            }
            return rCnt;

        }//public static short Set17ZSingleEnded

        /// <summary>
        /// /Get index of AI -- Differential AI or Single-ended AI
        /// </summary>
        public static short Get17ZSingleEnded(CIO io, ref CmdDebug p, ref byte ifSingleEnded)
        {
            // Besides returning the mode, this resizes io.module.aiCh, sets io.isSingleEnded,
            // reloads the basic IO info and updates the stored description, so channel-indexed
            // code should run after it.
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;
            int idx = -1;
            string cmdHeader = string.Empty;
            string cmd = string.Empty;
            // The mode value indexes this array (0 Differential, 1 Single-Ended), so it must be 0
            // or 1 wherever it is used as an index.
            string[] cmdModuleAiType = { "Differential", "Single-Ended" };

            p.cmdType = (short)CmdDebug.CmdType.GET_FACTORY_VALUE;
            p.cmdName = "17Z_SINGLE_ENDED";

            if (io.useProtocol < (short)Protocol.PROTOCOL.MODBUS_RTU)
            {
                cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // moduleType -1 sends "@AAS"; slot modules send "$AAS<slot>J".
                    cmd = string.Format("@{0:X2}S", io.netAddress);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}J", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;

                // From an offline list, a reply is rebuilt from the stored command. For the form
                // written below, "40S121F", the two characters before the last one are "21", which
                // is 0x21, or '!'. Character 3 gives the mode, so rec becomes "!" + AA + "1", for
                // example "!011".
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    idx = -1;
                    cmd = io.GetCmd("SINGLEENDED_DIFFERENTIAL", ref idx);

                    if (cmd == string.Empty || idx < 0)
                        rCnt = 15;//error happened
                    else
                    {
                        string strRtuAddrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        cmdHeader = cmd.Substring(3, 1);

                        rec = string.Format("{0}{1:X2}{2}", strRtuAddrHex, io.netAddress, cmdHeader);
                        rCnt = 0;
                    }
                }

                // Offline 87017Z, 87017D and 97017Z modules get a reply made up from the offline
                // list size: fewer than 16 entries (87017D) or 20 (the others) gives "!010", and
                // any larger list gives "!011".
                if (io.isOffline)
                {
                    rCnt = 0;
                    if (io.module.ID.IndexOf("87017Z") >= 0 ||
                        io.module.ID.IndexOf("87017D") >= 0 ||
                        io.module.ID.IndexOf("97017Z") >= 0)
                    {
                        if (io.module.ID.IndexOf("87017D") >= 0)
                        {
                            if (io.offlineCmdList.Count < 16)
                                rec = "!010";
                            else
                                rec = "!011";
                        }
                        else
                        {
                            if (io.offlineCmdList.Count < 20)
                                rec = "!010";
                            else
                                rec = "!011";
                        }
                    }
                }
                else
                {
                    rCnt = io.doDCONCmd(p, ref wCnt, p.cmd, ref rec, ref delayMs);
                }

                if (rCnt == 0)
                {
                    p.responseTime = delayMs;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // In a reply of the form "!AAn", the mode is the hex digit at index 3.
                        ifSingleEnded = Convert.ToByte(rec.Substring(3, 1), 16);

                        // IDs containing "17Z" get 10 differential or 20 single-ended channels,
                        // and other modules get 8 or 16; LoadIOBasicInfo runs after the count
                        // changes.
                        if (ifSingleEnded == 0)
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                                io.module.aiCh = 10;
                            else
                                io.module.aiCh = 8;
                            io.isSingleEnded = false;
                        }
                        else
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                                io.module.aiCh = 20;
                            else
                                io.module.aiCh = 16;
                            io.isSingleEnded = true;
                        }
                        Utility.LoadIOBasicInfo(ref io);

                        idx = -1;
                        string tmpBaseAdr = rec.Substring(3);
                        // The stored command is rebuilt in the "40S<mode>21F" form that the
                        // offline branch above decodes.
                        cmd = "40S" + tmpBaseAdr + "21F";

                        string preVal = io.UpdateCmd(ref idx, "SINGLEENDED_DIFFERENTIAL", cmd);
                        string cmdVal = cmdModuleAiType[(int)ifSingleEnded];
                        io.UpdateDescr(ref io, "SINGLEENDED_DIFFERENTIAL", cmdVal);
                        rCnt = 0;
                    }
                    else
                        rCnt = 12;
                }
            }
            else
            {
                // The Modbus defaults, slave address 1 and coil address 32, apply unless GetModbus
                // replaces them.
                ushort slaveAdr = 1;
                ushort startRegisterAddr = 32;
                string modbusCmd = string.Empty;

                if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // In this fallback frame slaveAdr fills the function-code byte. With the
                    // default of 1 it is a Read Coils request for one coil at 0x0114, and
                    // resBuffer[3] is the first data byte.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 14 00 01", io.netAddress, slaveAdr);
                    byte[] sendBuffer = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resBuffer = new byte[1024];
                    rCnt = io.doModbusCmd(p, (short)sendBuffer.Length, sendBuffer, ref wCnt, resBuffer, ref delayMs);

                    if (rCnt == 0)
                    {
                        ifSingleEnded = resBuffer[3];
                        p.responseTime = delayMs;
                        p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                        rCnt = 0;
                    }
                    else
                    {
                        p.responseTime = delayMs;
                        p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                    }
                }
                else
                {
                    byte[] data = new byte[1];
                    // modReadCoils reads one coil, and its bit value lands in data[0].
                    rCnt = ModFun.modReadCoils(io, ref p, slaveAdr, startRegisterAddr, 1, 1, data);

                    if (rCnt == 0)
                    {
                        ifSingleEnded = data[0];
                        rCnt = 0;
                    }
                }

                // On failure the method returns before touching the channel count, the mode flag
                // or the description.
                if (rCnt != 0) return rCnt;

                // Until the first full update has finished, the mode just read is written back
                // through Set17ZSingleEnded, using a separate CmdDebug whose needUpdateSetCmd is
                // true only for that call.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug _p = new CmdDebug("SET");
                    _p.needUpdateSetCmd = true;

                    Set17ZSingleEnded(io, ref _p, ifSingleEnded);
                    _p.needUpdateSetCmd = false;
                }


                // The channel count and mode flag follow the mode that was read.
                if (ifSingleEnded == 0)
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                        io.module.aiCh = 10;
                    else
                        io.module.aiCh = 8;
                    io.isSingleEnded = false;
                }
                else
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                        io.module.aiCh = 20;
                    else
                        io.module.aiCh = 16;
                    io.isSingleEnded = true;
                }
                Utility.LoadIOBasicInfo(ref io);
                // The description lookup uses the value read straight from the device, so it must
                // be 0 or 1 to index the array.
                string cmdVal = cmdModuleAiType[(int)ifSingleEnded];
                io.UpdateDescr(ref io, p.cmdName, cmdVal);
            }
            return rCnt;
        }
        #endregion

        /// <summary>
        /// Sets the CJC enable status on the device and, on the Modbus path, mirrors it into the
        /// local io.rtuDO table. Unknown protocols return 13.
        /// </summary>
        public static short SetCJCStatus(CIO io, ref CmdDebug p, short CJCStatus)
        {
            short wCnt = 0;
            short rCnt = 0;
            short delayMs = 0;

            p.cmdType = (short)CmdDebug.CmdType.SET_FACTORY_VALUE;
            p.cmdName = "CJC_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case (short)Protocol.PROTOCOL.DCON_VW:
                case (short)Protocol.PROTOCOL.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == -1)
                    {
                        // For example, netAddress 1 with status 1 gives "~01C1", and the slot form
                        // with slot 3 gives "~01S3C1".
                        cmd = string.Format("~{0:X2}C{1:X1}", io.netAddress, CJCStatus);
                    }
                    else
                    {
                        cmd = string.Format("~{0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, CJCStatus);
                    }
                    p.cmd = cmd;

                    // The offline list is updated only while offline, with the hex code of the
                    // first character as the command code and the text after "~AA" as data; an
                    // index below 0 gives status 15.
                    if (io.hasOfflineCmdList && io.isOffline)
                    {
                        int idx = -1;
                        string tmpBaseAdr = cmd.Substring(3);
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "CJC_ENABLE_STATUS", tmpBaseAdr, ref rec);
                        if (idx < 0)
                            rCnt = 15;
                        else
                            rCnt = 0;
                    }

                    // Online, the device reply replaces the status, and an acknowledgement must
                    // start with '!' or the status becomes 12.
                    if (!io.isOffline)
                    {
                        rCnt = io.doDCONCmd(p, ref wCnt, p.cmd, ref rec, ref delayMs);
                    }
                    if (rCnt == 0)
                    {
                        p.responseTime = delayMs;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            rCnt = 12;
                        }
                    }
                    break;
                case (short)Protocol.PROTOCOL.MODBUS_RTU:
                case (short)Protocol.PROTOCOL.MODBUS_ASCII:
                case (short)Protocol.PROTOCOL.MODBUS_TCPIP:
                    ushort slaveAdr = (ushort)Protocol.SLAVEADR.STANDARD_TEMPERATURE;
                    ushort startRegisterAddr = (ushort)Protocol.TABLEADR.COLD_JUNCTION_STATUS;

                    if (!ModbusTable.GetModbus(io, p, ref slaveAdr, ref startRegisterAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // When the table leaves the default slave address, a raw frame with the status
                    // as its last byte is sent. io.rtuDO[CJC_ENABLE] is updated before sending, so
                    // it changes even when the send fails. Otherwise a coil is written: false for
                    // 0, true for any other value.
                    if (slaveAdr == (ushort)Protocol.SLAVEADR.STANDARD_TEMPERATURE)
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 2E 00 {2:X2}",
                                            io.netAddress, slaveAdr, CJCStatus);
                        byte[] sendBuffer = Protocol.ModbusStrToByte(p.cmd);
                        byte[] resBuffer = new byte[1024];
                        io.rtuDO[(int)Protocol.COILADR.CJC_ENABLE] = (byte)CJCStatus;
                        rCnt = io.doModbusCmd(p, (short)sendBuffer.Length, sendBuffer, ref wCnt, resBuffer, ref delayMs);

                        if (rCnt == 0)
                        {
                            p.responseTime = delayMs;
                            p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                            rCnt = 0;
                        }
                        else
                        {
                            p.responseTime = delayMs;
                            p.rec = Protocol.ModbusByteToStr(resBuffer, wCnt);
                        }
                    }
                    else
                    {
                        if (CJCStatus == 0)
                            rCnt = ModFun.modWriteSingleCoil(io, ref p, startRegisterAddr, false);
                        else
                            rCnt = ModFun.modWriteSingleCoil(io, ref p, startRegisterAddr, true);
                    }
                    break;
                default:
                    // Status 13 is returned for any protocol value not listed in the switch.
                    rCnt = 13;
                    break;
            }
            return rCnt;
        }

    }//end public static class AIProtocol

}//end namespace
