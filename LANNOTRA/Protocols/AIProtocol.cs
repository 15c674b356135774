/*
 * Reads analog input values and reads or writes the single-ended/differential mode, the CJC enable
 * state and the CJC offset of a module described by a CIO. Each method picks one of two paths from
 * io.useProtocol. Protocol codes below MODBUS_RTU send ASCII command text through io.doDCONCmd,
 * and the Modbus codes build frames through ModbusTool, ModFun and io.doModbusCmd. Every method
 * records its command name, sent text, reply and response time in the CmdDebug p and returns a
 * short code from Err. When io.isOffline is set, reads return zeros or replies rebuilt from io's
 * offline command list, and setters store their command in that list through io.SetCmd. The
 * methods also update state on io that other code shares: io.module.aiPattern widths, the io.rtuDO
 * and io.rtuAO mirrors, and descriptions set through io.UpdateDescr.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
	/// <summary>
	/// All members are static and keep no state of their own. Everything they read or change lives
	/// on the CIO passed in, so calls for the same io share its module pattern, register mirrors
	/// and offline command list.
	/// </summary>
	public static class AIProtocol
	{
        /// <summary>
        /// 讀取單一AI通道資料
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="chIndex"> -1:模組AI, >0:Channel AI</param>
        /// <param name="format"> 0:hex code, >0:程式設定</param>
        /// <param name="typeCode"></param>
        /// <param name="fValue"></param>
        /// <param name="hValue"></param>
        /// <returns></returns>
        public static short ReadAI(CIO io, ref CmdDebug p, short chIndex, short format, short typeCode, ref float fValue, ref short hValue)
        {
            // The result comes back two ways: the returned Err code, and the reading in fValue
            // (scaled or raw float) and hValue (raw 16-bit integer). The ASCII path sends one
            // "#..." query and parses the text reply. The Modbus path reads one input register. An
            // out-of-range input is reported by the returned code, sometimes with a warning event,
            // and the output values may already be filled, so callers must check the code first.
            short len = 0;
            short handle = 0;
            short responseTime = 0;

            // p is replaced with a new CmdDebug, so any object the caller passed in is dropped and
            // the caller gets a record of this call only.
            p = new CmdDebug("");
            p.cmdType = Var.CMD_AI;
            // A negative chIndex means a module-level read, and it is labelled as channel 0 in the
            // debug name.
            if (chIndex < 0) 
                p.cmdName = "CH0_AI"; 
            else
                p.cmdName = Var.CHStr(chIndex) + "AI";

            // Protocol codes numerically below MODBUS_RTU take the ASCII command path. MODBUS_RTU
            // and every code above it take the Modbus path in the else branch.
            if (io.useProtocol < (short)Define.MODBUS_RTU)
            {
                //index={module address}{[-1]channel}
                string index = string.Empty;
                string rec = string.Empty;

                // On EMN-type modules the width of the channel field depends on the channel count.
                // Above 16 channels the channel takes two hex digits, and from 3 to 16 channels it
                // takes one. Example: netAddress 1 and chIndex 3 give "#013" on an 8-channel
                // module and "#0103" on a 24-channel module.
                if (io.module.moduleType == Define.EMN)
                {
                    if (io.module.aiCh > 2 && io.module.aiCh <= 16)
                        index = "#" + string.Format("{0:X2}", io.netAddress)
                                + string.Format("{0:X1}", chIndex);
                    else if (io.module.aiCh > 16)
                        index = "#" + string.Format("{0:X2}", io.netAddress)
                                  + string.Format("{0:X2}", chIndex);
                    else
                    {
                        // For modules with two channels or fewer, chIndex -1 sends only the
                        // address as a module-wide read, e.g. "#01". Any other index appends one
                        // hex channel digit, e.g. "#011".
                        if (    io.module.ID == "7016"
                             || io.module.ID == "7016P"
                             || io.module.ID == "7016D"
                             || io.module.ID == "7016PD")
                        {
                            if (chIndex == -1)
                                index = "#" + string.Format("{0:X2}", io.netAddress);
                            else
                                index = "#" + string.Format("{0:X2}", io.netAddress) 
                                        + string.Format("{0:X1}", chIndex);
                        }
                        else
                        {
                            if (chIndex == -1)
                                index = "#" + string.Format("{0:X2}", io.netAddress);
                            else
                                index = "#" + string.Format("{0:X2}", io.netAddress)
                                        + string.Format("{0:X1}", chIndex);
                        }
                    }
                    
                }
                else
                {
                    // Modules that are not EMN type are addressed through a slot: the address, "S"
                    // with the slot digit, then "C" with the channel. Example: netAddress 0x02,
                    // slot 1 and channel 5 give "#02S1C5" on an 8-channel module, and "#02S1C05"
                    // above 16 channels.
                    if (io.module.aiCh > 16)
                        index = "#" + string.Format("{0:X2}S{1:X1}C{2:X2}", io.netAddress
                                                                          , io.slotLocate
                                                                          , chIndex
                                                                          );
                    else
                        index = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress
                                                                          , io.slotLocate
                                                                          , chIndex
                                                                          );
                }


                // The command text is stored before the offline check, so the debug record shows
                // what would have been sent even when nothing goes out.
                p.cmd = index;

                //prevent chIndex=-1 when io.module.aiCh = 2
                if(chIndex < 0)
                    chIndex = 0;

                // When offline, no command is sent, both outputs are zeroed and NoError is
                // returned. The return code therefore does not separate an offline read from a
                // real zero reading.
                if (io.isOffline)
                {
                    fValue = 0.0f;
                    hValue = 0;
                    return Err.NoError;
                }

                // doDCONCmd sends the text, fills rec with the reply and fills responseTime. A
                // failure code is passed straight back, and p.rec is left unset.
                handle = io.doDCONCmd(p, ref len, index, ref rec, ref responseTime);
                if (handle != Err.NoError)
                    return handle;

                if (handle == Err.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A valid reply to this query starts with '>'. Anything else becomes
                    // ReceiveDenied, which is returned at the end of the block without parsing the
                    // reply.
                    if (rec[0] != '>')
                    {
                        handle = Err.ReceiveDenied;
                    }
                    else
                    {
                        if ((format == Define.HEX) && (io.enableLinear == false))  //Need to support "enableLinear" for downwards compatible
                        {
                            // The channel's pattern records a two-byte hex width. chIndex was
                            // clamped to 0 above, so a module-level read writes the first entry
                            // instead of indexing with -1.
                            io.module.aiPattern[chIndex].HexBytes = 2;
                            // Two reply shapes are accepted. With a sign after '>' the reply has 6
                            // characters, e.g. ">+1A2B", and the digits start at index 2. Without
                            // a sign it has 5 characters, e.g. ">1A2B", and the digits start at
                            // index 1. Any other length returns ReceiveFormatWrong.
                            // Convert.ToInt16 with base 16 reads the digits as a two's-complement
                            // value, so "1A2B" gives 6699 and "8000" gives -32768.
                            if (rec.IndexOf('-') >= 0 || (rec.IndexOf('+') >= 0))
                                if (rec.Length == 6)
                                    hValue = Convert.ToInt16(rec.Substring(2), 16);
                                else
                                    return Err.ReceiveFormatWrong;
                            else
                                if (rec.Length == 5)
                                    hValue = Convert.ToInt16(rec.Substring(1), 16);
                                else
                                    return Err.ReceiveFormatWrong;
                            // The raw value is scaled with the Modbus RTU scaling for typeCode,
                            // the same routine the Modbus path below uses.
                            fValue = Protocol.ScaleHexToFloat(io, Define.MODBUS_RTU, typeCode, hValue);

                            // Only type codes inside these ranges, plus TC_mV and TC_mA, get the
                            // out-of-range checks. Any other code returns NoError at once, with
                            // fValue and hValue already set.
                            if (   (typeCode >= Define.TC_J && typeCode <= Define.TC_LAST)
                                || (typeCode >= Define.TC_J_C && typeCode <= Define.TC_L_CC)
                                || (typeCode >= Define.TC_RTD_PT && typeCode <= Define.TC_Ni120_RTD_II)
                                || (typeCode >= Define.TC_RTD_CU100 && typeCode <= Define.TC_RTD_BALCO500)
                                || (typeCode >= Define.TC_3_5_Type && typeCode <= Define.TC_0_20_Type)
                                || (typeCode == Define.TC_mV)
                                || (typeCode == Define.TC_mA))
                            {
                                // The markers ">-0000" and ">8000" map to ValueExceedLowRange, and
                                // ">+9999", ">9999" and ">7FFF" map to ValueExceedUpRange. These
                                // are substring searches on the reply. If no marker matches,
                                // control falls through to the final return of this block with
                                // handle still NoError.
                                if (rec.IndexOf(">-0000") >= 0)
                                {
                                    return Err.ValueExceedLowRange;
                                }
                                else if (rec.IndexOf(">8000") >= 0)
                                {
                                    return Err.ValueExceedLowRange;
                                }
                                else if (rec.IndexOf(">+9999") >= 0)
                                {
                                    return Err.ValueExceedUpRange;
                                }
                                else if (rec.IndexOf(">9999") >= 0)
                                {
                                    return Err.ValueExceedUpRange;
                                }
                                else if (rec.IndexOf(">7FFF") >= 0)
                                {
                                    return Err.ValueExceedUpRange;
                                }
                            }
                            else
                            {
                                return Err.NoError;
                            }

                        }
                        else
                        {
                            // This path runs for a non-hex format or when linear mode is enabled.
                            // The text after '>' is parsed as a float using Var.provider's number
                            // format, e.g. ">+025.50" gives 25.5. hValue is not written here. Text
                            // that is not a number makes Convert.ToSingle throw instead of
                            // returning a code.
                            if (rec.Length == 8)
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);
                            else
                                fValue = Convert.ToSingle(rec.Substring(1), Var.provider);


                            // This uses the same type-code set as the hex path, but here the whole
                            // reply must equal one of the listed strings exactly. A match also
                            // raises a warning event unless io.quit is set. fValue keeps the
                            // parsed value and the range code is returned with it.
                            if (    (typeCode >= Define.TC_J && typeCode <= Define.TC_LAST)
                                 || (typeCode >= Define.TC_J_C && typeCode <= Define.TC_L_CC)
                                 || (typeCode >= Define.TC_RTD_PT && typeCode <= Define.TC_Ni120_RTD_II)
                                 || (typeCode >= Define.TC_RTD_CU100 && typeCode <= Define.TC_RTD_BALCO500)
                                 || (typeCode >= Define.TC_3_5_Type && typeCode <= Define.TC_0_20_Type)
                                 || (typeCode == Define.TC_mV)
                                 || (typeCode == Define.TC_mA))
                            { 
                                if (      (rec == ">-0000" && rec.Length != 8)
                                       || (rec == ">-9999.9" ) 
                                       || (rec == ">-999.99") )
                                { 
                                    handle = Err.ValueExceedLowRange;
                                    if (!io.quit) EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Under Range",
                                                                            "Please connect to input source or check the input connector");
                                }
                                else if (   rec == ">+9999" || rec == ">+9999.9" 
                                         || rec == ">+999.99" || rec == ">+999999"
                                         || rec == ">+888888")
                                { 
                                    // Five exact reply strings count as over range. Any other text
                                    // for a checked type code leaves handle at NoError.
                                    handle = Err.ValueExceedUpRange;
                                    if (!io.quit) EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Exceed Range",
                                                                            "Please connect to input source or check the input connector");
                                }
                            }
                            else
                                handle = Err.NoError;
                        }
                    }

                    // handle here is NoError, ReceiveDenied, or a range code from the float path.
                    return handle;
                }
            }
            else
            {
                // The Modbus path starts from the standard read-input-register function, register
                // 0 and a count of one word. GetModbusCmd may replace the function code and
                // register for modules it knows.
                ushort funCode = ModbusTool.READ_INPUT_REGISTER;
                ushort regAddr = 0;
                ushort wLen = (ushort)1;
                string rec1 = string.Empty;

                // The Modbus path has no module-level channel, so a negative index reads channel
                // 0.
                if (chIndex < 0)
                    chIndex = 0;

                //Check the module support this command or not
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, (ushort)1, ref funCode, ref regAddr))
                {
                    // When GetModbusCmd reports the command as unsupported, the miss is logged and
                    // a raw function-04 frame is built instead: slave address, 04, register high
                    // byte 00, register = chIndex, count 00 01. Example: netAddress 1 and chIndex
                    // 3 give "01 04 00 03 00 01".
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    //Use the other command
                    p.cmd = string.Format("{0:X2} 04 00 {1:X2} 00 01", io.netAddress, chIndex);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] inBuff = new byte[Define.RESPONSE_BUFFER_SIZE];

                    handle = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref len, inBuff, ref responseTime);

                    if (handle == Err.NoError)
                    {
                        // A read reply starts with the slave address, function and byte count, so
                        // the register value is byte 3 (high) and byte 4 (low). Example: 0x80 0x00
                        // gives -32768, and 0x03 0xE8 gives 1000.
                        hValue = (short)((short)(inBuff[3] << 8) + inBuff[4]);
                        // In this raw-frame path TC_mV and TC_mA are not checked. 32767 marks over
                        // range and -32768 marks under range, each with a warning unless io.quit
                        // is set. The value is still converted below and returned together with
                        // the range code.
                        if (    (typeCode >= Define.TC_J && typeCode <= Define.TC_LAST)
                             || (typeCode >= Define.TC_J_C && typeCode <= Define.TC_L_CC)
                             || (typeCode >= Define.TC_RTD_PT && typeCode <= Define.TC_Ni120_RTD_II)
                             || (typeCode >= Define.TC_RTD_CU100 && typeCode <= Define.TC_RTD_BALCO500)
                             || (typeCode >= Define.TC_3_5_Type && typeCode <= Define.TC_0_20_Type))
                        {
                            if (hValue == 32767)
                            {
                                handle = Err.ValueExceedUpRange;
                                if (!io.quit) EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Exceed Range",
                                                                        "Please connect to input source or check the input connector");
                            }

                            if (hValue == -32768)
                            {
                                handle = Err.ValueExceedLowRange;
                                if (!io.quit) EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Under Range",
                                                                        "Please connect to input source or check the input connector");
                            }
                        }

                        // Format 0 returns the raw register value as the float. Any other format
                        // scales it through ScaleHexToFloat.
                        if (format == 0) //Define.PHY = 0(Physical value), 1 (percentage value)
                        {
                            fValue = hValue;
                        }
                        else
                        {

                            fValue = Protocol.ScaleHexToFloat(io, Define.MODBUS_RTU, typeCode, hValue);
                        }

                        // p.rec is built from the first len bytes of the buffer, so the debug
                        // record holds the reply text for failing exchanges as well.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                        return handle;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                        return handle;
                    }
                        
                }

                //Use Modbus TCP or RTU for Basic model-II module
                ushort data = 0;
                // In the normal Modbus path, modReadInt reads one 16-bit word with the function
                // code and register chosen by GetModbusCmd.
                handle = ModFun.modReadInt(io, ref p, funCode, regAddr, ref data);

                if (handle == Err.NoError)
                {
                    // The unsigned word is reinterpreted as signed, so 0xFFFF becomes -1 and
                    // 0x8000 becomes -32768. These signed values are what the range checks compare
                    // against.
                    hValue = (short)data;
                    //For 8K Modules
                    io.module.aiPattern[chIndex].HexBytes = Define.EIGHT_K_AI_HEX_BYTES;

                    // Here TC_PT100_OHM joins the checked ranges, and TC_mV and TC_mA are left
                    // out. On 32767 fValue is not written at all. On -32768 fValue is written only
                    // when io.quit is false. Otherwise fValue gets the raw or scaled value and the
                    // code is NoError.
                    if ((typeCode >= Define.TC_J && typeCode <= Define.TC_LAST)
                         || (typeCode >= Define.TC_J_C && typeCode <= Define.TC_L_CC)
                         || (typeCode >= Define.TC_RTD_PT && typeCode <= Define.TC_Ni120_RTD_II)
                         || (typeCode >= Define.TC_RTD_CU100 && typeCode <= Define.TC_RTD_BALCO500)
                         || (typeCode >= Define.TC_3_5_Type && typeCode <= Define.TC_0_20_Type)
                         || (typeCode == Define.TC_PT100_OHM))
                    {
                        if (hValue == 32767)
                        {
                            handle = Err.ValueExceedUpRange;
                            if (!io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Exceed Range",
                                                                            "Please check CH:" + chIndex + " input connector");
                            }
                        }
                        else if (hValue == -32768)
                        {
                            handle = Err.ValueExceedLowRange;
                            if (!io.quit)
                            {
                                if (format == 0) //Define.PHY = 0(Physical value), 1 (percentage value)
                                {
                                    fValue = hValue;
                                }
                                else
                                {
                                    fValue = Protocol.ScaleHexToFloat(io, Define.MODBUS_RTU, typeCode, hValue);
                                }
                                EventCenter.OnIOConfigEvent(io, (byte)Define.WARNING, "Analog Input Under Range",
                                                                    "Please  check CH:" + chIndex + " input connector");
                            }
                        }
                        else
                        {
                            if (format == 0) //Define.PHY = 0(Physical value), 1 (percentage value)
                            {
                                fValue = hValue;
                                handle = Err.NoError;
                            }
                            else
                            {

                                fValue = Protocol.ScaleHexToFloat(io, Define.MODBUS_RTU, typeCode, hValue);
                                handle = Err.NoError;
                            }
                        }
                    }
                    else
                    {
                        // Type codes outside the checked set never produce a range code. The value
                        // is only converted according to format.
                        if (format == 0) //Define.PHY = 0(Physical value), 1 (percentage value)
                        {
                            fValue = hValue;
                            handle = Err.NoError;
                        }
                        else
                        {

                            fValue = Protocol.ScaleHexToFloat(io, Define.MODBUS_RTU, typeCode, hValue);
                            handle = Err.NoError;
                        }
                    }
                }
            }

			// Only the Modbus path reaches this line, because the ASCII path returns inside its
			// block. handle carries modReadInt's failure code or the code set above.
			return handle;
		}
        /// <summary>
        /// LC AI;
        /// 光度AI模組風壓差AI  "#AA"
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="aiCh"></param>
        /// <param name="fArr"></param>
        /// <returns></returns>
        public static short ReadLCAI(CIO io, ref CmdDebug p, short aiCh, float[] fArr)
        {
            // Reads one or two float values in one call. On the ASCII path an aiCh of 1 fills
            // fArr[0] only, and any other value fills two entries. The Modbus path loops aiCh
            // times. fArr is filled in place and must hold at least that many entries.
            short len = 0;
            short handle = 0;
            short responseTime = 0;

            p = new CmdDebug("");
            p.cmdType = Var.CMD_AI;
            // aiCh also picks the debug name: 1 gives LC101_AI and any other value gives LC102_AI.
            if (aiCh == 1)
                p.cmdName = "LC101_AI";
            else
                p.cmdName = "LC102_AI";

            if (io.useProtocol < (short)Define.MODBUS_RTU)
            {
                //index="#AA"

                string index = string.Empty;
                string rec = string.Empty;

                // The query is "#" plus the two-digit hex address, e.g. "#01". Only EMN-type
                // modules get command text here.
                if(io.module.moduleType == Define.EMN)
                {
                    index = "#" + string.Format("{0:X2}", io.netAddress);
                }

                p.cmd = index;

                if (io.isOffline)
                {
                    // When offline, the first aiCh entries are zeroed and NoError is returned
                    // without sending.
                    for(short i = 0; i<aiCh; i++)
                        fArr[i] = 0;
                    return Err.NoError;
                }

                handle = io.doDCONCmd(p, ref len, index, ref rec, ref responseTime);
                if (handle != Err.NoError)
                    return handle;

                if (handle == Err.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        handle = Err.ReceiveDenied;
                    }
                    else
                    {
                        // For one channel, the whole text after '>' is parsed as a float. For two
                        // channels, fixed 7-character fields at indexes 1–7 and 8–14 are parsed.
                        // Example: ">+01.234+05.678" gives 1.234 and 5.678. A reply shorter than
                        // 15 characters makes Substring throw.
                        if(aiCh == 1)
                        {
                            fArr[0] = (float)Convert.ToSingle(rec.Substring(1), Var.provider);
                            handle = Err.NoError;
                        }
                        else
                        {
                            fArr[0] = (float)Convert.ToSingle(rec.Substring(1,7), Var.provider);
                            fArr[1] = (float)Convert.ToSingle(rec.Substring(8,7), Var.provider);
                            handle = Err.NoError;
                        }
                        return handle;
                    }
                }
            }
            else
            {
                // In Modbus mode, channel n is read one word at a time from input register 32 + n.
                // p.cmdName is relabelled for each channel, so the record describes the last read.
                ushort funCode = ModbusTool.READ_INPUT_REGISTER;                
                ushort regAddr = 32;
                ushort wLen = (ushort)1;
                string rec1 = string.Empty;

                for(short iChannel = 0; iChannel < aiCh; iChannel++)
                {
                    p.cmdName = Var.CHStr(iChannel) + "AI";
                    ushort data = 0;
                    handle = ModFun.modReadInt(io, ref p, funCode, (ushort)(regAddr + iChannel), ref data);

                    if (handle == Err.NoError)
                    {
                        // The register value is divided by 1000, e.g. 12345 gives 12.345. A
                        // channel whose read fails keeps its previous fArr value. The returned
                        // code is that of the last channel only.
                        fArr[iChannel] = (float)data / 1000.0f;
                        //For 8K Modules
                        io.module.aiPattern[iChannel].HexBytes = Define.EIGHT_K_AI_HEX_BYTES;
                    }

                }
                
            }

            return handle;
        }
        /// <summary>
        /// 光度AI模組ID=7080 环境光量强度 AI
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="chIndex"></param>
        /// <param name="hValue"></param>
        /// <returns></returns>
        public static short ReadAmbientLight(CIO io, ref CmdDebug p, short chIndex, ref int hValue)
        {
            // Reads one integer value per call. hValue is an int because the Modbus path reads a
            // 32-bit value.
            short len = 0;
            short handle = 0;
            short responseTime = 0;

            p = new CmdDebug("");
            p.cmdType = Var.CMD_AI;
            p.cmdName = Var.CHStr(chIndex) + "AI";

            if (io.useProtocol < (short)Define.MODBUS_RTU)
            {
                //index="#AA[C]"

                string index = string.Empty;
                string rec = string.Empty;

                // The query is "#", the address and one hex channel digit, e.g. "#012" for address
                // 1 and channel 2.
                if (io.module.moduleType == Define.EMN)
                {
                    index = "#" + string.Format("{0:X2}", io.netAddress)
                            + string.Format("{0:X1}", chIndex);
                }

                p.cmd = index;

                // When offline, the value is zeroed and NoError is returned without sending.
                if (io.isOffline)
                {
                    hValue = 0;
                    return Err.NoError;
                }

                handle = io.doDCONCmd(p, ref len, index, ref rec, ref responseTime);
                if (handle != Err.NoError)
                    return handle;

                if (handle == Err.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        handle = Err.ReceiveDenied;
                    }
                    else
                    {
                        // Only an 8-character reply is parsed: the seven characters after '>' are
                        // read as a decimal integer, e.g. ">0012345" gives 12345. Other lengths
                        // leave hValue unchanged and still return NoError.
                        if (rec.Length == 8)
                            hValue = Convert.ToInt32(rec.Substring(1));
                        
                        // A four-byte width is recorded for the channel once the reply has passed
                        // the '>' check.
                        io.module.aiPattern[chIndex].HexBytes = 4;

                        handle = Err.NoError;                        

                        return handle;
                    }
                }
            }
            else
            {
                // The register address is the channel index itself. modReadLong reads a 32-bit
                // value into data, and HexBytes is set before the result is checked, so it changes
                // even when the read fails.
                ushort funCode = ModbusTool.READ_INPUT_REGISTER;
                ushort regAddr = (ushort)chIndex;
                ushort wLen = (ushort)1;
                UInt32 data = 0;

                handle = ModFun.modReadLong(io, ref p, funCode, regAddr, ref data, false);
                //For 8K Modules
                io.module.aiPattern[chIndex].HexBytes = Define.FOUR_BYTE;
                if (handle == Err.NoError)
                {
                    hValue = (int)data;
                    handle = Err.NoError;
                }

            }

            return handle;
        }
        #region 17Z series only

        /// <summary>
        /// 17z series only
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="ifSingleEnded"> 1:single ended, 0:deferential </param>
        /// <returns></returns>
        public static short Set17ZSingleEnded(CIO io, ref CmdDebug p, byte ifSingleEnded)
        {
            // Writes the input mode: ifSingleEnded 1 selects single-ended and 0 differential. p is
            // not reassigned here, so the caller must pass an existing CmdDebug. The ASCII path
            // sends "@" + address + "S" + digit, and the Modbus path writes one coil.
            short length = 0;
            short err = 0;
            short responseTime = 0;

            p.cmdType = Var.CMD_SET;
            int cmdIndex = -1;
            string offlineCmd = string.Empty;

            string cmdStr = string.Empty; 
            
            p.cmdType = Var.CMD_SET;
            p.cmdName = "17Z_SINGLE_ENDED";

            // Only DCON and DEFAULT take the ASCII path. The three Modbus codes write a coil, and
            // any other protocol returns InvalidProtocol.
            switch (io.useProtocol)
            {
                case (short)Define.DCON: 
                case (short)Define.DEFAULT: 

                    // On modules that are not EMN type, the ASCII case sends nothing and returns
                    // err's initial value of 0.
                    if (io.module.moduleType == Define.EMN)
                    {
                        string index = string.Empty;
                        string rec = string.Empty;

                        //index = "@AADBB"

                        if (io.module.moduleType == Define.EMN)
                        {
                            // Example: address 1 and ifSingleEnded 1 give "@01S1".
                            index = "@" + string.Format("{0:X2}", io.netAddress) + "S" + string.Format("{0:X1}", ifSingleEnded);
                        }
                        else
                        {
                            index = "@" + string.Format("{0:X2}", io.netAddress)
                                    + "S" + io.slotLocate
                                    + "S" + string.Format("{0:X1}", ifSingleEnded);
                        }

                        p.cmd = index;

                        // With an offline command list on a module that is not remote8K, the
                        // setting is also stored there. The command's first character is passed as
                        // two hex digits of its character code ('@' becomes "40"), and the text
                        // from index 3 on ("S1" in the example) is passed as the value. A failed
                        // store sets OfflineCmdListError, which a later online send overwrites.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIndex = -1;
                            string chkSumStr = index.Substring(3);
                            offlineCmd = string.Format("SINGLEENDED_DIFFERENTIAL");
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(index[0])), offlineCmd, chkSumStr, ref rec);
                            if (cmdIndex < 0)
                                err = Err.OfflineCmdListError;
                            else
                                err = Err.NoError;
                        }

                        // The command is sent only when online. When offline, err stays at
                        // whatever the list step set.
                        if (!io.isOffline)
                        {
                            err = io.doDCONCmd(p, ref length, index, ref rec, ref responseTime);
                        }

                        // The reply is checked only when online or when SetCmd put text into rec,
                        // and a positive reply starts with '!'. After any failure the thread
                        // sleeps 300 ms before returning.
                        if (err == Err.NoError && (!io.isOffline || rec.Length > 0))
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!')
                            {
                                err = Err.ReceiveDenied;
                            }
                        }
                        else if (err != Err.NoError)
                            System.Threading.Thread.Sleep(300);
                    }

                    break;

                case (short)Define.MODBUS_RTU: //modbus RTU
                case (short)Define.MODBUS_ASCII: //modbus RTU ASCII
                case (short)Define.MODBUS_TCP: //modbus TCP
                    // Function 5 is the Modbus write-single-coil function. The coil address
                    // defaults to SINGLE_ENDED_INDIC, and GetModbusCmd may replace it. An
                    // unsupported command is only logged, and the write still goes to the default
                    // coil.
                    ushort funCode = 5;
                    ushort regAddr = ModbusTool.SINGLE_ENDED_INDIC;
                    ushort[] data = new ushort[14];                    

                    string rec1 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (ushort)1, ref funCode, ref regAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // A value of 1 turns the coil on, and any other value turns it off.
                    if (ifSingleEnded == 1)
                        err = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                    else
                        err = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);

                    if (err == Err.NoError)
                    {
                        err = Err.NoError;
                    }

                    break;

                default:
                    err = Err.InvalidProtocol;
                    break;
            }

            return err;
        }
        /// <summary>
        /// //17z series only
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="ifSingleEnded"></param>
        /// <returns></returns>
        public static short Get17ZSingleEnded(CIO io, ref CmdDebug p, ref byte ifSingleEnded)
        {
            // Reads the mode into ifSingleEnded, where the value indexes indic (0 Differential, 1
            // Single-Ended), and stores the matching text through io.UpdateDescr. p is not
            // reassigned, so the caller must pass an existing CmdDebug.
            short len = 0;
            short err = 0;
            short responseTime = 0;

            int cmdIndex = -1;
            string offlineCmd = string.Empty;
            string cmdStr = string.Empty;  
            
            string[] indic = new string[] { "Differential", "Single-Ended"};

            p.cmdType = Var.CMD_GET;

            p.cmdName = "17Z_SINGLE_ENDED";

            if (io.useProtocol < (short)Define.MODBUS_RTU)
            {
                string index = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == Define.EMN)
                {
                    // EMN-type modules get "@" + address + "S", e.g. "@01S". Slot-addressed
                    // modules get "$" + address + "S" + slot + "J", e.g. "$01S2J".
                    index = "@" + string.Format("{0:X2}", io.netAddress) + "S";
                }
                else
                {
                    index = "$" + string.Format("{0:X2}", io.netAddress)
                            + "S" + string.Format("{0:X1}", io.slotLocate)
                            + "J";
                }

                p.cmd = index;

                // From the offline list, a reply text is rebuilt from the stored command. The two
                // hex digits ending three characters from its end give the leading character, the
                // character at index 3 gives the value, and the address goes between them.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    cmdStr = io.GetCmd("SINGLEENDED_DIFFERENTIAL", ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = Err.OfflineCmdListError;
                    else
                    {
                        string start = Convert.ToChar(Convert.ToByte(cmdStr.Substring((cmdStr.Length - 3), 2), 16)).ToString();
                        string checkSum = cmdStr.Substring(3, 1);
                        rec = start + string.Format("{0:X2}", io.netAddress) + checkSum;
                        err = Err.NoError;
                    }
                }

                // When offline, err is forced to NoError. For module IDs containing 87017Z, 87017D
                // or 97017Z, the reply is fixed to "!010" or "!011". That depends on whether the
                // offline list has fewer entries than FIGURE_16 (for 87017D) or FIGURE_20 (for the
                // others). Other modules keep the rebuilt text, or an empty reply.
                if (io.isOffline)
                {
                    err = Err.NoError;
                    if (    io.module.ID.IndexOf("87017Z") >= 0
                         || io.module.ID.IndexOf("87017D") >= 0
                         || io.module.ID.IndexOf("97017Z") >= 0
                       )
                    {
                        if (io.module.ID.IndexOf("87017D") >= 0)
                        {
                            if (io.offlineCmdList.Count < Define.FIGURE_16)
                                rec = "!010";
                            else
                                rec = "!011";
                        }
                        else
                        {
                            if (io.offlineCmdList.Count < Define.FIGURE_20)
                                rec = "!010";
                            else
                                rec = "!011";
                        }
                    }
                }
                else
                {
                    // When online, the module's reply replaces any text built from the offline
                    // list.
                    err = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref responseTime);
                }

                if (err == Err.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // The mode is the hex digit at index 3, so "!011" gives 1 and "Single-Ended".
                    // The offline entry is refreshed with "40S", the reply from index 3 on, and
                    // "21F". "40" is the character code of '@', matching how the setter stores the
                    // entry.
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        //update io.module.status and io.[cmdList, offlineCmdList   
                        ifSingleEnded = Convert.ToByte(rec.Substring(3, 1), 16);                        
                        cmdIndex = -1;
                        string chkSumStr = rec.Substring(3);
                        cmdStr = "40S" + chkSumStr +"21F";
                        string checksum = io.UpdateCmd(ref cmdIndex, "SINGLEENDED_DIFFERENTIAL", cmdStr);

                        //update io.module.checksum and io.module.descr
                        string descr = indic[ifSingleEnded];
                        io.UpdateDescr(ref io, "SINGLEENDED_DIFFERENTIAL", descr);

                        err = Err.NoError;
                    }
                    else
                        err = Err.ReceiveDenied;
                }
                
            }
            else
            {
                // The Modbus path starts from the read-output-coil function and register 32, and
                // GetModbusCmd may change both.
                ushort funCode = ModbusTool.READ_OUTPUT_COIL;
                ushort regAddr = 32;

                string rec1 = string.Empty;

                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (ushort)1, ref funCode, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The raw frame is the address and function code as two hex digits each,
                    // followed by the fixed bytes 01 14 00 01. Byte 3 of the reply, the first data
                    // byte after address, function and byte count, is taken as the mode.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 14 00 01", io.netAddress, funCode);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] inBuff = new byte[Define.RESPONSE_BUFFER_SIZE];

                    err = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref len, inBuff, ref responseTime);
                    if (err == Err.NoError)
                    {
                        ifSingleEnded = inBuff[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                        err = Err.NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                    }
                }
                else
                {
                    // modReadCoils fills one byte, and bits[0] is taken as the mode.
                    byte[] bits = new byte[1];
                    err = ModFun.modReadCoils(io, ref p, funCode, regAddr, 1, 1, bits);
                    if (err == Err.NoError)
                    {
                        ifSingleEnded = bits[0];
                        err = Err.NoError;
                    }
                }

                // The description is updated whether or not the read succeeded. On failure
                // ifSingleEnded still holds the caller's value, and that value picks the text.
                string descr = indic[ifSingleEnded];
                io.UpdateDescr(ref io, p.cmdName, descr);
            }

            return err;
        }
        /// <summary>
        /// 17Z only
        /// CJC enable/disable
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="CJCStatus"> 1:enable, 0: disable </param>
        /// <returns></returns>
        public static short SetCJCStatus(CIO io, ref CmdDebug p, short CJCStatus)
        {
            // Writes the CJC enable state, where 1 enables and 0 disables. p is not reassigned, so
            // the caller must pass an existing CmdDebug.
            short len = 0;
            short err = 0;
            short responseTime = 0;
            p.cmdType = Var.CMD_SET;
            p.cmdName = "CJC_ENABLE_STATUS";            

            switch (io.useProtocol)
            {
                case (short)Define.DCON: 
                case (short)Define.DEFAULT:
                    string index = string.Empty;
                    string rec = string.Empty;

                    //index = "~AADD"
                    if (io.module.moduleType == Define.EMN)
                    {
                        // Example: address 1 and status 1 give "~01C1". A slot-addressed module in
                        // slot 2 gets "~01S2C1".
                        index = "~" + string.Format("{0:X2}", io.netAddress) + "C" + string.Format("{0:X1}", CJCStatus);

                    }
                    else
                    {
                        index = "~" + string.Format("{0:X2}", io.netAddress)
                                + "S" + io.slotLocate
                                + "C" + string.Format("{0:X1}", CJCStatus);
                    }

                    p.cmd = index;

                    // Unlike the other setters here, the offline list is written only while
                    // offline, and '~' is stored as "7E". When online, the list is left untouched.
                    if (io.hasOfflineCmdList && io.isOffline)
                    {
                        int cmdIndex = -1;
                        string chkSumStr = index.Substring(3);
                        io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(index[0])), "CJC_ENABLE_STATUS", chkSumStr, ref rec);
                        if (cmdIndex < 0)
                            err = Err.OfflineCmdListError;
                        else
                            err = Err.NoError;
                    }

                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref responseTime);
                    }

                    // The reply is checked only when online or when the list step filled rec, and
                    // a positive reply starts with '!'.
                    if (err == Err.NoError && (!io.isOffline || rec.Length > 0))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err = Err.ReceiveDenied;
                        }
                    }

                    break;

                case (short)Define.MODBUS_RTU: //modbus RTU
                case (short)Define.MODBUS_ASCII: //modbus RTU ASCII
                case (short)Define.MODBUS_TCP: //modbus TCP
                    // The Modbus frame is built directly without GetModbusCmd: the address, 70 as
                    // two hex digits ("46"), the fixed bytes 2E 00, then the status. Example:
                    // address 1 and status 1 give "01 46 2E 00 01".
                    short regAddr = 70;
                    p.cmd = string.Format("{0:X2} {1:X2} 2E 00 {2:X2}", io.netAddress, regAddr, CJCStatus);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] inBuff = new byte[Define.RESPONSE_BUFFER_SIZE];
                    // The rtuDO mirror is updated before sending, so it holds the requested state
                    // even if the write fails.
                    io.rtuDO[Define.OFFSET_CJC_ENABLE_DISABLE_DO] = (byte)CJCStatus;

                    err = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref len, inBuff, ref responseTime);
                    if (err == Err.NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                        err = Err.NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                    }

                    break;

                default:
                    err = Err.InvalidProtocol;
                    break;
            }
            return err;
        }
        /// <summary>
        /// 17Z only
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="CJCStatus"></param>
        /// <returns></returns>
        public static short GetCJCStatus(CIO io, ref CmdDebug p, ref short CJCStatus)
        {
            // Reads the CJC enable state into CJCStatus. The debug record is typed CMD_EVENT, and
            // p is not reassigned, so the caller must pass an existing CmdDebug.
            short len = 0;
            short err = 0;
            short responseTime = 0;
            int cmdIndex = -1;
            string offlineCmd = string.Empty;
            string cmdStr = string.Empty;
             

            p.cmdType = Var.CMD_EVENT;
            p.cmdName = "CJC_ENABLE_STATUS";

            if (io.useProtocol < (short)Define.MODBUS_RTU)
            {
                string index = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == Define.EMN)
                {
                    // EMN-type modules get "~" + address + "C", e.g. "~01C". Slot-addressed
                    // modules insert "S" and the slot, e.g. "~01S2C".
                    index = "~" + string.Format("{0:X2}", io.netAddress) + "C";
                }
                else
                {
                    index = "~" + string.Format("{0:X2}", io.netAddress)
                            + "S" + string.Format("{0:X1}", io.slotLocate)
                            + "C";
                }

                p.cmd = index;

                // A reply text is rebuilt from the stored entry in the same way as in
                // Get17ZSingleEnded. It is used as is when offline and replaced by the real reply
                // when online.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {                    
                    cmdIndex = -1;
                    cmdStr = io.GetCmd("CJC_ENABLE_STATUS", ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = Err.OfflineCmdListError;
                    else
                    {
                        string start = Convert.ToChar(Convert.ToByte(cmdStr.Substring((cmdStr.Length - 3), 2), 16)).ToString();
                        string checkSum = cmdStr.Substring(3, 1);
                        rec = start + string.Format("{0:X2}", io.netAddress) + checkSum;
                        err = Err.NoError;
                    }                    
                }

                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref responseTime);
                }
                if (err == Err.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // The state is the character at index 3 read as a decimal digit, so "!011"
                    // gives 1. The offline entry is refreshed with "7EC", the reply from index 3
                    // on, and "21F", where "7E" is the character code of '~'. The description
                    // comes from Var.checksumStr indexed by the state.
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        //update io.module.status and io.[cmdList, offlineCmdList
                        CJCStatus = Convert.ToInt16(rec.Substring(3, 1));                        
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {                            
                            cmdIndex = -1;
                            cmdStr = io.GetCmd("CJC_ENABLE_STATUS", ref cmdIndex);
                            string chkSumStr = rec.Substring(3);
                            cmdStr = "7EC" + chkSumStr + "21F";
                            string checksum = io.UpdateCmd(ref cmdIndex, "CJC_ENABLE_STATUS", cmdStr);

                            //update io.module.checksum and io.module.descr
                            string descr = Var.checksumStr[CJCStatus];
                            io.UpdateDescr(ref io, "CJC_ENABLE_STATUS", descr);
                        }
                        err = Err.NoError;
                    }
                    else
                        err = Err.ReceiveDenied;
                }               
            }
            else
            {
                // The function code defaults to 70 and GetModbusCmd may change it, but an
                // unsupported command is only logged. The frame is the address, the function as
                // two hex digits, then 2D 00, e.g. "01 46 2D 00". The state is read from reply
                // byte 3.
                ushort funCode = 70;
                ushort regAddr = 0;
                string rec = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (ushort)1, ref funCode, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                p.cmd = string.Format("{0:X2} {1:X2} 2D 00", io.netAddress, funCode);

                byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] inBuff = new byte[Define.RESPONSE_BUFFER_SIZE];

                err = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref len, inBuff, ref responseTime);
                if (err == Err.NoError)
                {
                    CJCStatus = (byte)inBuff[3];
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(inBuff, len);
                    err = Err.NoError;

                    // The description is updated only after a successful exchange.
                    string descr = Var.checksumStr[CJCStatus];
                    io.UpdateDescr(ref io, p.cmdName, descr);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(inBuff, len);
                }

            }
            return err;
        }
        /// <summary>
        /// 17Z only
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="chIndex"> -1:module offset, >0:channel offset</param>
        /// <param name="CJCOffset"></param>
        /// <returns></returns>
        public static short SetCJCOffset(CIO io, ref CmdDebug p, short chIndex, short CJCOffset)
        {
            // Writes a signed CJC offset, either module-wide (chIndex -1) or for one channel. p is
            // replaced with a new CmdDebug.
            short len = 0;
            short responseTime = 0;
            short err = 0;
            int cmdIndex = -1;
            
            p = new CmdDebug("");
            p.cmdType = Var.CMD_SET;
            if (chIndex == -1)
                p.cmdName = "MODULE_CJC_OFFSET";
            else
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";
            switch (io.useProtocol)
            {
                case (short)Define.DCON: 
                case (short)Define.DEFAULT:

                    string index = string.Empty;
                    string rec = string.Empty;

                    //index = "$AA9+-div+CC"
                    if (io.module.moduleType == Define.EMN)
                    {

                        // The text is "$", the address, "9", a sign character, then the offset's
                        // magnitude as four hex digits. Example: address 1 and -25 give
                        // "$019-0019" module-wide, and "$019-0019C2" for channel 2. An offset of
                        // -32768 makes Math.Abs throw.
                        if (chIndex == -1)
                        {
                            if (CJCOffset >= 0)
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "9+" + string.Format("{0:X4}", CJCOffset & 0xffff);
                            }
                            else
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "9-" + string.Format("{0:X4}", Math.Abs(CJCOffset) & 0xffff);
                            }
                        }
                        else
                        {
                            if (CJCOffset >= 0)
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "9+" + string.Format("{0:X4}", CJCOffset & 0xffff) + "C" + string.Format("{0:X1}", chIndex);
                            }
                            else
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "9-" + string.Format("{0:X4}", Math.Abs(CJCOffset) & 0xffff) + "C" + string.Format("{0:X1}", chIndex);
                            }
                        }
                    }
                    else
                    {
                        // Slot-addressed modules put the slot, and the channel if one is given,
                        // before the "9". Example: slot 3, channel 2 and +25 give "$01S3C29+0019".
                        if (chIndex == -1)
                        {
                            if (CJCOffset >= 0)
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "S" + string.Format("{0:X1}", io.slotLocate) + "9+" + string.Format("{0:X4}", CJCOffset & 0xffff);
                            }
                            else
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "S" + string.Format("{0:X1}", io.slotLocate) + "9-" + string.Format("{0:X4}", Math.Abs(CJCOffset) & 0xffff);
                            }
                        }
                        else
                        {
                            if (CJCOffset >= 0)
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "S" + string.Format("{0:X1}", io.slotLocate) + "C" + string.Format("{0:X1}", chIndex) + "9+" + string.Format("{0:X4}", CJCOffset & 0xffff);
                            }
                            else
                            {
                                index = "$" + string.Format("{0:X2}", io.netAddress) + "S" + string.Format("{0:X1}", io.slotLocate) + "C" + string.Format("{0:X1}", chIndex) + "9-" + string.Format("{0:X4}", Math.Abs(CJCOffset) & 0xffff);
                            }
                        }
                    }

                    p.cmd = index;

                    // The offline entry name is "MODULE_CJC_OFFSET" or "CH" + channel +
                    // "_CJC_OFFSET", e.g. "CH2_CJC_OFFSET", and '$' is stored as "24".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIndex = -1;
                        string chkSumStr = index.Substring(3);
                        string name = "";
                        if (chIndex == -1)
                            name = "MODULE_CJC_OFFSET";
                        else
                            name = "CH" + chIndex + "_CJC_OFFSET";
                        io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(index[0])), name, chkSumStr, ref rec);
                        if (cmdIndex < 0)
                            err = Err.OfflineCmdListError;
                        else
                            err = Err.NoError;
                    }

                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref responseTime);
                    }

                    if (err == Err.NoError && (!io.isOffline || rec.Length > 0))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err = Err.ReceiveDenied;
                        }
                    }

                    break;

                case (short)Define.MODBUS_RTU: //modbus RTU
                case (short)Define.MODBUS_ASCII: //modbus ASCII
                case (short)Define.MODBUS_TCP: //modbus TCP

                    // The function code defaults to 70 and GetModbusCmd may change it, but an
                    // unsupported command is only logged. The offset is mirrored into rtuAO before
                    // the frame is sent.
                    short dataH = 0;
                    ushort funCode = 70;
                    ushort regAddr = 0;
                    string rec1 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, (ushort)1, ref funCode, ref regAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    dataH = CJCOffset;
                    // For a module-wide write, the offset is sent high byte first after 2C 00.
                    // Example: -25 is 0xFFE7, so with function 70 and address 1 the frame is "01
                    // 46 2C 00 FF E7".
                    if (chIndex == -1)
                    {
                        io.rtuAO[Define.MODULE_CJC_OFFSET_AO] = dataH;
                        p.cmd = string.Format("{0:X2} {1:X2} 2C 00 {2:X2} {3:X2}", io.netAddress, funCode, (Int16)((dataH >> 8) & 0xff), (Int16)(dataH & 0xff));
                    }
                    else
                    {
                        // For a channel write, the index byte is 128 + chIndex, so channel 2 gives
                        // 0x82. IDs containing 7019 send both offset bytes. Other modules send 00
                        // and then only the low byte, so only the low 8 bits reach the module,
                        // e.g. 300 (0x012C) goes out as "00 2C".
                        io.rtuAO[Define.MODULE_CHANNEL_CJC_OFFSET_AO + chIndex] = dataH;
                        if (io.module.ID.IndexOf("7019") >= 0)
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 2C {2:X2} {3:X2} {4:X2}", io.netAddress, funCode,
                                                    (128 + chIndex), (Int16)((dataH >> 8) & 0xff), (Int16)(dataH & 0xff));
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 2C {2:X2} 00 {3:X2}", io.netAddress, funCode,
                                                    (128 + chIndex), (Int16)(dataH & 0xff));
                        }
                    }

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] inBuff = new byte[Define.RESPONSE_BUFFER_SIZE];

                    // p.rec holds the reply text whether or not the exchange succeeded.
                    err = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref len, inBuff, ref responseTime);
                    if (err == Err.NoError)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                        err = Err.NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(inBuff, len);
                    }

                    break;

                default:
                    err = Err.InvalidProtocol;
                    break;
            }

            return err;
        }
#endregion
    }
}
