/*
 * Builds counter/frequency module commands, sends them and parses the replies into ref outputs. On
 * each call io.useProtocol picks between ASCII DCON strings and Modbus frames. Methods fill a
 * CmdDebug with the command name, its type, the text sent, the reply and the response time. They
 * send through io.doDCONCmd or io.doModbusCmd, or hand off to the ModFun helpers when
 * ModbusTool.GetModbusCmd returns an address mapping. When io keeps an offline command list, many
 * getters rebuild a reply from the stored entry, let a live reply replace it when online, and then
 * rewrite the entry as the matching set command so the list can be replayed. Setters store their
 * command body in the same list before sending. Read results also update shared per-channel state
 * in io.module.piPattern and text descriptions through io.UpdateDescr.
 */
using System;


namespace LANNOTRA
{
    /// <summary>
    /// Counter/frequency (CF) commands. Every method builds either an ASCII DCON command or a
    /// Modbus frame, depending on io.useProtocol. Values below 1 select DCON, and 1 to 3 select
    /// Modbus. Each method returns 0 on success, 12 when the reply does not start with the expected
    /// prefix, 13 when the path is not available and 15 when an offline list entry is missing.
    /// </summary>
    public static class CFProtocol
    {

        /// <summary>
        /// Reads one channel's counter or frequency as a 32-bit integer. The DCON reply format
        /// decides whether the channel is later shown in hex or decimal.
        /// </summary>
        public static short GetCounter_Freq_CF(CIO io, ref CmdDebug p, short chIndex, short fmt, ref int CFVal)
        {
            // The transport call fills size with the number of reply bytes. On the Modbus paths
            // that count is passed to ModbusByteToStr, so only the bytes actually received are
            // logged.
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // A fresh CmdDebug is created on every call, so the caller's instance is replaced
            // rather than reused.
            p = new CmdDebug("");
            // Live value reads in this file use cmdType -1. Setting reads use 10, writes use 11,
            // clears use 20 and the broadcasts use 255.
            p.cmdType = -1;
            // The name is only a label for the debug record here. This method never looks up or
            // writes the offline command list, so the exact text is not a list key.
            p.cmdName = Var.CHStr(chIndex) + "COUNTER_FREQ";

            // Values of -1 and 0 both select the DCON branch.
            if (io.useProtocol < 1)
            {
                
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                // A module type of -1 means the module sits directly on the bus. Any other type is
                // a slot module, addressed as address, S slot, C channel.
                if (io.module.moduleType == -1)
                {
                    // For a direct module at address 0x01 and channel 2 this gives "#012". X1
                    // writes a single hex digit, so channels 10 to 15 are sent as A to F.
                    cmdStr = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                else
                {
                    // For address 0x01, slot 3 and channel 2 this gives "#01S3C2". The netAddress,
                    // slotLocate and chIndex values each pass through hex formatting.
                    cmdStr = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                }

                // p.cmd is set before the offline check, so the debug record shows the intended
                // command even when nothing goes out.
                p.cmd = cmdStr;
                // When offline, nothing is sent and the value reads as 0 with success.
                if (io.isOffline == true)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    // doDCONCmd fills recStr with the reply text and respTime with the measured
                    // time. A nonzero status returns at once, so CFVal, p.rec and the channel's
                    // format flags stay as they were.
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret != 0) return ret;
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // The first character decides everything. Only '>' carries a value, and
                        // any other prefix yields 12 with CFVal untouched.
                        if (recStr[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // A 12-character reply is '>' followed by 11 decimal digits. Any other
                            // length is read as '>' plus 8 hex digits, for example ">0000012C"
                            // gives 300.
                            if (recStr.Length == 12)
                            {
                                // Eleven decimal digits can exceed the int range, so the text is
                                // parsed as 64-bit and the unchecked cast keeps the low 32 bits.
                                // For example 4294967296 wraps to 0 and 2147483648 becomes
                                // -2147483648.
                                CFVal = unchecked((int)Convert.ToInt64(recStr.Substring(1, 11)));
                                // The detected reply format is recorded per channel so that later
                                // display matches what the module sent.
                                io.module.piPattern[chIndex].UseHexFormat = false;
                            }
                            else
                            {
                                // The base-16 parse of 8 digits treats them as a 32-bit
                                // two's-complement pattern, so "FFFFFFFF" gives -1 and "0000012C"
                                // gives 300. A reply shorter than 9 characters makes Substring
                                // throw.
                                CFVal = Convert.ToInt32(recStr.Substring(1, 8), 16);
                                io.module.piPattern[chIndex].UseHexFormat = true;
                                // HexBytes records a width of 4 bytes, which matches the 8 hex
                                // digits just parsed.
                                io.module.piPattern[chIndex].HexBytes = 4;
                            }
                            ret = 0;
                        }
                    }
                }
                // The offline, error-prefix and successful DCON cases all leave through this
                // single return.
                return ret;


            }
            else
            {
                // funcAddr and xtype start at 0. When GetModbusCmd finds a mapping it supplies the
                // function code and the start address in them.
                ushort funcAddr=0, xtype=0; string xpara=string.Empty;
                // Modbus values are always displayed as 4-byte hex.
                io.module.piPattern[chIndex].UseHexFormat = true;
                 // The channel and the value 2 go to GetModbusCmd. A true result sends the mapped
                 // values to modReadLong. A false result falls through to the built-in default
                 // frame below.
                 if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype)) 
                 {// not supported
                     // The fallback is logged against the module ID before the default frame is
                     // built, so each unsupported lookup leaves a trace.
                     Document.TLog(io.module.ID, p.cmdName + " not supported");

                     // use default
                     funcAddr = (ushort)(0x03);
                     // Each channel uses two holding registers, so the start register is chIndex*2
                     // (channel 3 reads registers 6 and 7).
                     p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, (chIndex*2));
                     // ModbusStrToByte turns the space-separated hex text in p.cmd into the bytes
                     // that are sent. The readable text stays in p.cmd for the debug record.
                     byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                     // A fixed 1024-byte buffer takes the reply, and only bytes 3 to 6 are decoded
                     // from it.
                     byte[] respData = new byte[1024];
                     // The frame length is passed as a short. size comes back with the count of
                     // reply bytes, which limits what ModbusByteToStr renders.
                     ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                     if (ret == 0)
                     {
                         // The module sends the low word first. Bytes 3-4 are the low 16 bits and
                         // bytes 5-6 the high 16 bits, so 00 01 00 02 decodes to 0x00020001
                         // (131073).
                         CFVal = respData[3] << 8 | respData[4]
                             | respData[5] << 24 | respData[6] << 16;
                         ret = 0; // succeed
                         p.responseTime = respTime;
                         // ModbusByteToStr renders the first size reply bytes as text for the
                         // debug record.
                         p.rec = Protocol.ModbusByteToStr(respData, size);
                         return 0;
                     }
                     else
                     {
                         // On a failed exchange the timing and any bytes that arrived are still
                         // logged. ret carries the transport error out, and CFVal keeps its
                         // previous value.
                         p.responseTime = respTime;
                         p.rec = Protocol.ModbusByteToStr(respData, size);
                     }

                 }
                 else
                 {
                     // The mapped read goes into an unsigned temporary because modReadLong returns
                     // the 32-bit value as a uint. The false argument is passed through as given.
                     uint temVal=0;
                     // A configured Modbus mapping overrides the built-in default address.
                     ret = ModFun.modReadLong(io, ref p, funcAddr, xtype, ref temVal,false);
                     // The cast reinterprets the bit pattern, so 0xFFFFFFFF becomes -1. CFVal is
                     // assigned whatever status modReadLong returned, so a failed read that left
                     // temVal untouched yields 0.
                     CFVal = (int)temVal;                
                 }
                 // Both Modbus branches end with the channel marked as 4-byte hex, even after the
                 // default read failed.
                 io.module.piPattern[chIndex].UseHexFormat = true;
                 io.module.piPattern[chIndex].HexBytes = 4;
                return ret;
            }
            
        }


        /// <summary>
        /// Reads a channel's synchronized encoder value, which the module returns as '&gt;' plus 8
        /// hex digits.
        /// </summary>
        public static short GetSynEncoderData_CF(CIO io, ref CmdDebug p, short chIndex, ref int CFVal)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // p is replaced with a new record, so fields the caller set on its own instance are
            // not kept. The caller's reference then points to this new record.
            p = new CmdDebug("");
            p.cmdType = -1;
            // The name uses the same Var.CHStr prefix as the counter read and only labels the
            // debug record.
            p.cmdName = Var.CHStr(chIndex) + "SYNC_ENCODER";

            if (io.useProtocol < 1)
            {

                string cmdStr = string.Empty;
                string recStr = string.Empty;
                // Only directly attached modules get a command here. For slot modules cmdStr stays
                // empty.
                if (io.module.moduleType == -1)
                {
                    // The sync command uses the '$' prefix and a Z before the channel. For
                    // example, address 0x01 and channel 2 give "$01Z2".
                    cmdStr = "$" + string.Format("{0:X2}Z", io.netAddress) + string.Format("{0:X1}", chIndex);
                }

                // For a slot module this stores the empty command text. doDCONCmd is still called
                // with it below unless the module is offline.
                p.cmd = cmdStr;
                if (io.isOffline == true)
                {
                    ret = 0;
                    CFVal = 0;
                }
                 else
                {
                    // A nonzero transport status returns before any flags are touched.
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret != 0) return ret;
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // Like the counter read, a successful encoder reply starts with '>'. Other
                        // prefixes give 12 and leave CFVal unchanged.
                        if (recStr[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // The value is always hex, so the channel is marked for 4-byte hex
                            // display.
                            CFVal = Convert.ToInt32(recStr.Substring(1, 8), 16);
                            // ret is set to 0 explicitly after parsing, so a parsed reply always
                            // reports success.
                            ret = 0;
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                    }
                }
                return ret;               
            }
            else
            {
                ushort funcAddr = 0, xtype = 0; string xpara = string.Empty;
                // The lookup uses the same argument 2 as the counter read, so the same kind of
                // mapping applies.
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = (ushort)(0x03);
                    // The default matches the counter read, function 3 over two registers starting
                    // at chIndex*2. Channel 1 reads registers 2 and 3.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, (chIndex * 2));
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Same low-word-first layout as the counter read: bytes 3-4 are the low
                        // word and bytes 5-6 the high word.
                        CFVal = respData[3] << 8 | respData[4]
                            | respData[5] << 24 | respData[6] << 16;
                        ret = 0; // succeed
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        return 0;
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    // confirmed Function 3 modbus X type  Data type LONG
                    uint temVal = 0;
                    // On the mapped path the hex flags are set before the read, so they change
                    // even if the read fails.
                    io.module.piPattern[chIndex].UseHexFormat = true;
                    io.module.piPattern[chIndex].HexBytes = 4;
                    ret = ModFun.modReadLong(io, ref p, funcAddr, xtype, ref temVal,false);
                    // The unsigned result is reinterpreted as signed. CFVal is assigned even after
                    // a failed read.
                    CFVal = (int)temVal;
                }

                // The default path returns from inside on success. A failed default exchange and
                // the mapped path both reach this return with their status.
                return ret;
            }
            
        }


        /// <summary>
        /// Reads a channel's frequency as a float. DCON returns it as text and Modbus returns
        /// IEEE-754 bits.
        /// </summary>
        public static short FloatFreq_CF(CIO io, ref CmdDebug p, short chIndex, ref float CFVal)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "FLOAT_FREQ";

            if (io.useProtocol < 1)
            {

                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The command text is identical to the integer counter read. The two methods
                    // differ only in how the reply is parsed.
                    cmdStr = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                else
                {
                    cmdStr = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmdStr;
                if (io.isOffline == true)
                {
                    ret = 0;
                    CFVal = 0;
                }
                 else
                {
                    // As elsewhere, a transport failure returns at once and leaves CFVal and the
                    // channel flags unchanged.
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret != 0) return ret;
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // The float reply must also start with '>'. Any other prefix gives 12.
                        if (recStr[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // The channel is marked decimal because the reply is a text number,
                            // not a hex pattern.
                            io.module.piPattern[chIndex].UseHexFormat = false;
                            // Var.provider fixes the number format, so the decimal point parses
                            // the same on every system locale.
                            CFVal = Convert.ToSingle(recStr.Substring(1), Var.provider);
                            // Substring(1) passes everything after '>' to the parser, so trailing
                            // characters in the reply would make Convert.ToSingle throw.
                            ret = 0;
                        }
                    }
                }
                return ret;


            }
            else
            {
                // The Modbus branch reads the same two registers as the integer counter. Only the
                // interpretation of the 32 bits differs.
                ushort funcAddr = 0, xtype = 0; string xpara = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = (ushort)(0x03);
                    // The default read is function 3 on two registers at chIndex*2. Channel 0
                    // reads registers 0 and 1, for example "01 03 00 00 00 02" at address 0x01.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, (chIndex * 2));
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    // One-element arrays are needed because Buffer.BlockCopy only copies between
                    // primitive arrays.
                    float[] temFloat = new float[1];
                    uint[] temLong = new uint[1];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // The two registers are reassembled low word first into the raw 32-bit
                        // pattern before it is reinterpreted.
                        temLong[0] = (uint)respData[3] << 8 | respData[4]
                            | (uint)respData[5] << 24 | (uint)respData[6] << 16;


                        // BlockCopy copies the 4 bytes unchanged, so the uint bit pattern becomes
                        // the float (0x42C80000 gives 100.0f).
                        System.Buffer.BlockCopy(temLong, 0, temFloat, 0, 4);
                        
                        // A reply of 00 00 42 C8 rebuilds to 0x42C80000, which becomes 100.0f.
                        CFVal = temFloat[0];
                        ret = 0; // succeed
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        return 0;
                    }
                    else
                    {
                        // On failure CFVal is not assigned, and the channel's format flags are
                        // left as they were.
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    uint retVal=0;
                    // The mapped path gets the raw 32 bits as a uint. Utility.Hex2Float then
                    // converts them instead of a BlockCopy.
                    ret = ModFun.modReadLong(io, ref p, funcAddr, xtype,ref retVal, false);
                    // Only the mapped path marks the channel as decimal here. The default Modbus
                    // path leaves the format flags untouched.
                    io.module.piPattern[chIndex].HexBytes = 4;
                    io.module.piPattern[chIndex].UseHexFormat = false;
                    // The mapped path converts the same raw 32-bit pattern with Hex2Float.
                    CFVal = Utility.Hex2Float(retVal);
                }

                // On the default path a successful read has already returned 0, so this return
                // carries either a failed default exchange or the mapped read's status.
                return ret;
            }

        }

        /// <summary>
        /// Reads the counter overflow flag or flags. A chIndex of -1 names the module-wide query.
        /// </summary>
        public static short Get_CF_Overflow(CIO io, ref CmdDebug p, short chIndex, short fmt, ref short OVal)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = -1;
            // chIndex -1 gives a module-wide name. Any other channel is prefixed with Var.CHStr.
            if (chIndex == -1)
                p.cmdName = "COUNTER_OVERFLOW";
            else
            p.cmdName = Var.CHStr(chIndex) + "COUNTER_OVERFLOW";

            // The ID is kept in a local because it is tested twice by substring. IDs containing
            // "7088" and IDs containing "84" take separate paths below.
            string ID = io.module.ID;
            if (io.useProtocol < 1)
            {

                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // On 8-channel modules only the 7088 takes a per-channel query. The others
                    // answer for all channels with a single command.
                    if (io.module.cfCh == 8)
                    {
                        // On 8-channel modules a 7088 at address 0x01 asks for channel 3 with
                        // "$0173". Any other 8-channel ID sends "$017" and gets all channels at
                        // once.
                        if (ID.IndexOf("7088") >= 0)
                            cmdStr = String.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
                        else
                            cmdStr = String.Format("${0:X2}7", io.netAddress);
                    }
                    else
                        cmdStr = String.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
                }
                else // remote mudule
                {
                    // Slot modules always use the per-channel form. For example, address 0x01,
                    // slot 3 and channel 2 give "$01S3C27".
                    cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}7", io.netAddress, io.slotLocate, chIndex);
                }

                // The command is recorded before the offline check, as in the value reads.
                p.cmd = cmdStr;
                if (io.isOffline == true)
                {
                    ret = 0;
                    OVal = 0;
                }
                 else
                {
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret != 0) return ret;
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // Overflow replies start with '!', not the '>' of value reads. Any other
                        // first character gives 12.
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // XW7xx
                            if (ID.IndexOf("84") >= 0)
                            {
                                // IDs containing "84" always take two hex digits after "!AA",
                                // whatever fmt is. For example "!010A" gives 10.
                                OVal = Convert.ToInt16(recStr.Substring(3, 2), 16);

                            }
                            else
                            {
                                // Format 0 returns decimal text. Other formats return hex: one
                                // digit for 2-channel modules and two digits otherwise, a bit per
                                // channel.
                                if (fmt == 0)
                                {
                                    // Six decimal digits are parsed, so Convert.ToInt16 throws if
                                    // they exceed 32767 and Substring throws on a shorter reply.
                                    OVal = Convert.ToInt16(recStr.Substring(3, 6));

                                }
                                else
                                {
                                    if (io.module.cfCh == 2)
                                    {
                                        // A 2-channel module replies with one hex digit, so "!013"
                                        // gives 3, both channel bits set.
                                        OVal = Convert.ToInt16(recStr.Substring(3, 1), 16);
                                    }
                                    else
                                    {
                                        // Other modules reply with two hex digits, so "!01FF"
                                        // gives 255, which covers eight channel bits.
                                        OVal = Convert.ToInt16(recStr.Substring(3, 2), 16);
                                    }
                                }
                            }
                            ret = 0;
                        }
                    }
                }
                return ret;


            }
            else
            {
                ushort funcAddr = 0, xtype = 0; string xpara = string.Empty;
                // This lookup passes 1 where the register reads pass 2. The mapped branch below
                // reads coils.
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = (ushort)(0x01);
                    // Overflow coils start at 64, one per channel, and are read with function 1.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, funcAddr, 64+chIndex);
                    // The default frame reads one coil at 64 + chIndex with function 1. Channel 2
                    // at address 0x01 gives "01 01 00 42 00 01".
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Byte 3 is the first data byte after address, function and byte count.
                        OVal = respData[3];
                        ret = 0; // succeed
                        p.responseTime = respTime;
                        // A failed default read leaves OVal unchanged but still logs the timing
                        // and the received bytes.
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    // confirmed Function 1 modbus 0 type  Data type BYTE
                    byte[] retB = new Byte[1];
                    // One coil goes into a one-byte buffer, and retB[0] becomes OVal only when the
                    // read succeeds.
                    short pCount = 1;
                    ret = ModFun.modReadCoils(io, ref p, funcAddr, xtype, pCount, 1, retB);
                    if (ret == 0)
                    {
                        OVal = retB[0];
                    }
                }

                // Unlike the DCON branch, the Modbus branch does not check io.isOffline before
                // sending.
                return ret;
            }

        }

        //77 DCON & Modbus
        public static short SetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, uint preset)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // Setters that build a new CmdDebug drop the caller's record. Fields such as cmd and
            // rec come only from this call.
            p = new CmdDebug("");
            p.cmdType = 11;
            // This name doubles as the offline list key. GetPresetCounterValue_CF looks the entry
            // up by the same "CH{n}_PRESET_COUNTER" text.
            p.cmdName = String.Format("CH{0}_PRESET_COUNTER", chIndex);

            // Values -1 and 0 select DCON and 1 to 3 select Modbus. Any other value falls to the
            // default case.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // X8 writes the preset as 8 hex digits. A preset of 300 on channel 1 at
                        // address 0x01 gives "@01P10000012C".
                        cmdStr = String.Format("@{0:X2}P{1:X1}{2:X8}", io.netAddress, chIndex, preset);
                    }
                    else
                    {
                        // For slot modules the channel goes after C. For example slot 3 and
                        // channel 1 give "@01S3C1P0000012C".
                        cmdStr = String.Format("@{0:X2}S{1:X1}C{2:X1}P{3:X8}", io.netAddress, io.slotLocate, chIndex, preset);
                    }
                    p.cmd = cmdStr;
                    // When an offline command list is kept, the command is stored there first. A
                    // live send, if online, then replaces ret with its own result.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        // SetCmd reports through index where it stored the entry. A negative index
                        // after the call means nothing was stored.
                        int index = -1;
                        // Substring(3) drops the prefix character and the two-digit address, so
                        // only the command body is stored.
                        string cmdBuff = cmdStr.Substring(3);
                        // The prefix character is stored as its two-digit ASCII hex code, for
                        // example '@' as "40" and '$' as "24".
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        // The list result only stands when offline. Online, the live send below
                        // replaces ret.
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    // When offline, ret keeps the result of the list update and recStr comes from
                    // SetCmd.
                    if (!io.isOffline)
                    {
                        // When online, a successful send hides a failed list update, because ret
                        // is reassigned here.
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    // The '!' test applies equally to a live reply and to the text SetCmd left in
                    // recStr offline.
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
                    // funcAddr and xtype are filled by the lookup. On the mapped path only xtype
                    // is used, as the write address.
                    ushort funcAddr = 0; ushort xtype = 0; string xpara = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        funcAddr = 0x10;
                        // addr and addr_H hold the low and high 16-bit halves of the preset before
                        // they are split into bytes.
                        ushort addr = 0, addr_H = 0;
                        byte x1 = 0, x2 = 0, x3 = 0, x4 = 0;
                        // The 32-bit value is split into 16-bit words, low word first, each sent
                        // high byte first. For 0x12345678 this gives x1..x4 = 56 78 12 34.
                        addr = (ushort)(preset % 65536);
                        x1 = (byte)((addr / 0x100) & 0xFF);
                        x2 = (byte)((addr % 0x100) & 0xFF);
                        addr_H = (ushort)(preset / 65536);
                        x3 = (byte)((addr_H / 0x100) & 0xFF);
                        x4 = (byte)((addr_H % 0x100) & 0xFF);
                        // Function 0x10 writes 2 registers (4 bytes) starting at 96 + chIndex*2. A
                        // preset 0x12345678 on channel 1 gives "01 10 00 62 00 02 04 56 78 12 34".
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}"  //last 4 byte is data
                            , io.netAddress, funcAddr, 96+(chIndex*2), x1, x2, x3,x4);
                        // The readable frame stays in p.cmd, and the byte form is what doModbusCmd
                        // sends.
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

                    }
                    else
                    {
                         // The mapped write passes no channel; the address comes from xtype.
                         ret = ModFun.modWriteLong(io, ref p, xtype, preset,false);
                    }
                    break;
                default:
                    // Protocol values outside -1 to 3 are rejected without any send or list
                    // update.
                    ret = 13; // CF functions 未正確執行
                    break;
            }

            // The status comes from whichever step ran last: the list update, the DCON send, the
            // reply check or the Modbus write.
            return ret;
        }
        /// <summary>
        /// Turns float frequency reporting on or off. Only bit 0 of en is sent.
        /// </summary>
        public static short Set_FloatFreq(CIO io, ref CmdDebug p, short en) //7093,8093
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            p.cmdName = String.Format("En_Float_Freq");

            // Only -1 and 0 have a case. For any Modbus value the switch does nothing, ret stays 0
            // and no command goes out.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    // Directly attached modules have no command here, so an empty command is sent.
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                    }
                    else
                    {
                        // For address 0x01, slot 3 and en 1 this gives "~01S3F1". An en of 2 sends
                        // F0 because only bit 0 survives the mask.
                        cmdStr = String.Format("~{0:X2}S{1:X1}F{2:X1}", io.netAddress, io.slotLocate, en&1);
                    }
                    p.cmd = cmdStr;
                    // There is no offline test here, so doDCONCmd is called whatever io.isOffline
                    // holds, and nothing goes to the offline list.
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // A reply not starting with '!' gives 12. Nothing else is parsed from a
                        // set reply.
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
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

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = String.Format("En_Float_Freq");

            // As in the setter, Modbus values match no case, so ret stays 0 and en is left
            // unchanged.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                    }
                    else
                    {
                        // For address 0x01 and slot 3 this gives "~01S3F". The reply carries the
                        // setting as one digit after "!AA".
                        cmdStr = String.Format("~{0:X2}S{1:X1}F", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    // The offline flag is not consulted here either, and there is no offline list
                    // lookup.
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // The digit is parsed as decimal, so "!011" sets en to 1. A non-digit at
                        // that position makes Convert.ToInt16 throw.
                        if (recStr[0] != '!')
                            ret = 12;
                        else
                            en = Convert.ToInt16(recStr.Substring(3, 1));

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads a channel's preset value and keeps the offline list entry in step with it.
        /// </summary>
        public static short GetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, ref uint preset)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            // index starts at -1 and receives the list position from GetCmd, which UpdateCmd later
            // reuses.
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string presetStr = string.Empty;

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = String.Format("CH{0}_PRESET_COUNTER", chIndex);
            // presetStr holds the same text as p.cmdName and serves as the offline list key in
            // both lookups below.
            presetStr = String.Format("CH{0}_PRESET_COUNTER", chIndex);

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 and channel 1 this gives "@01G1". The slot form puts G
                    // after the channel, as in "@01S3C1G".
                    cmdStr = String.Format("@{0:X2}G{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    cmdStr = String.Format("@{0:X2}S{1:X1}C{2:X1}G", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;
                // Remote 8K modules bypass the list even when io has one, as in every list step in
                // this file.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    // Offline list entries store the reply character as two hex digits three
                    // characters from the end, followed by "F". "21" is '!'.
                    recStr = io.GetCmd(presetStr, ref index);
                    // An empty entry or a negative index both mean the list has nothing usable for
                    // this key, and the result is 15.
                    if (recStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        // Rebuilds a reply of the form prefix, address, 8 data digits so the
                        // parsing below works the same offline and online.
                        last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                        // Characters 4 to 11 of the stored entry are the 8 preset digits. For
                        // "40P10000012C21F" they are "0000012C".
                        recBuff = recStr.Substring(4, 8);
                        // For address 0x01 the rebuilt reply is "!010000012C", the same layout a
                        // live reply has, so the parse below handles both.
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                // Online, the live reply replaces the list-derived one, and ret follows the live
                // send.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }

                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    // Only a '!' reply yields a value and refreshes the list. Any other prefix
                    // yields 12.
                    if (recStr[0] == '!')
                    {
                        // 8 hex digits after "!AA" form the full unsigned 32-bit preset.
                        preset = Convert.ToUInt32(recStr.Substring(3, 8), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            // GetCmd is called again so that index holds the entry's position when
                            // UpdateCmd runs. Its returned text is replaced on the next line.
                            recBuff = io.GetCmd(presetStr, ref index);
                            // last now holds everything after "!AA", the preset digits and
                            // whatever follows them in the reply.
                            last = recStr.Substring(3);
                            // The stored entry is the set-command body plus "21F", so replaying it
                            // reproduces this value. For example, channel 0 with 0000012C becomes
                            // "40P00000012C21F".
                            recBuff = "40P" + chIndex.ToString() + last + "21F";
                            // UpdateCmd rewrites the entry at index under presetStr, so the stored
                            // set command now carries the value just read.
                            string did = io.UpdateCmd(ref index, presetStr, recBuff);
                            // The description shows the preset as 8 hex digits with an h suffix.
                            // For example 300 is shown as "0000012Ch".
                            io.UpdateDescr(ref io, presetStr, preset.ToString("X8") + "h");


                        }


                        ret = 0;
                    }
                    else
                    {
                        // A reply that does not start with '!' gives 12 and leaves preset, the
                        // list entry and the description unchanged.
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort funcAddr = 0, xtype = 0; string xpara = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = 0x03;
                    // The default read is function 3 over two registers from 96 + chIndex*2, the
                    // same registers the default preset write uses.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, 96+chIndex*2);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Low word first: bytes 3-4 are the low 16 bits and bytes 5-6 the high 16
                        // bits.
                        preset = ((uint)respData[3] * 256 + (uint)respData[4]) +((uint) respData[5] * 0x1000000 + (uint)respData[6] * 0x10000);
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    // confirmed Function 3 modbus X type  Data type LONG
                    ret = ModFun.modReadLong(io, ref p, funcAddr, xtype, ref preset,false);
                }
                // The description is updated even when the read failed, using whatever value
                // preset holds.
                io.UpdateDescr(ref io, p.cmdName,preset.ToString("X8")+"h");
            }
            // The DCON branch returns 15, 12, the transport status or 0. The Modbus branch returns
            // the exchange or modReadLong status.
            return ret;
        }



        //11 DCON & Modbus
        public static short SetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, uint max)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            // "CH{n}_MAX_COUNTER" is both the debug name and the offline list key that
            // GetMaxCounter_CF reads back.
            p.cmdName = String.Format("CH{0}_MAX_COUNTER", chIndex);

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // The maximum uses '$' command 3. Address 0x01, channel 0 and a maximum of
                        // 65535 give "$01300000FFFF".
                        cmdStr = String.Format("${0:X2}3{1:X1}{2:X8}", io.netAddress, chIndex, max);
                    }
                    else
                    {
                        // The slot form puts 3 after the channel, as in "$01S3C03" followed by the
                        // 8 hex digits.
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}3{3:X8}", io.netAddress, io.slotLocate, chIndex, max);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        // Dropping the first three characters leaves "3", the channel and the
                        // value as the stored body.
                        string cmdBuff = cmdStr.Substring(3);
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // As in the preset write, a live send replaces any status from the list
                        // update.
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        // A reply not starting with '!' gives 12.
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort funcAddr = 0; ushort xtype = 0; string xpara = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype)) 
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        funcAddr = 0x10;
                        ushort addr = 0, addr_H = 0;
                        byte x1 = 0, x2 = 0, x3 = 0, x4 = 0;
                        // The value is split into words low word first, as in the preset write.
                        // 65535 gives x1..x4 = FF FF 00 00.
                        addr = (ushort)(max % 65536);
                        x1 = (byte)((addr / 0x100) & 0xFF);
                        x2 = (byte)((addr % 0x100) & 0xFF);
                        addr_H = (ushort)(max / 65536);
                        x3 = (byte)((addr_H / 0x100) & 0xFF);
                        x4 = (byte)((addr_H % 0x100) & 0xFF);
                        // The default maximum registers start at 64 + chIndex*2. Channel 2 writes
                        // registers 68 and 69 (0x44).
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}"  //last 4 byte is data
                            , io.netAddress, funcAddr, 64+chIndex*2, x1, x2, x3,x4);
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

                    }
                    else
                    {
                        // The mapped write passes only xtype as the address, so the channel must
                        // already be reflected in the mapping.
                        ret = ModFun.modWriteLong(io, ref p, xtype, max,false);
                    }
                    break;
                

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // The default case returns 13 for protocol values outside -1 to 3.
            return ret;
        }


        /*77和87的補償偏移值(Max)*/
        public static short GetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, ref uint max)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string maxCntStr = string.Empty;

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = String.Format("CH{0}_MAX_COUNTER", chIndex);
            maxCntStr = String.Format("CH{0}_MAX_COUNTER", chIndex);

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 and channel 0 this gives "$0130". The reply carries 8 hex
                    // digits after "!AA".
                    cmdStr = String.Format("${0:X2}3{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}3", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {                  
                    index = -1;
                    // The maximum entry is looked up under maxCntStr, the key the setter stores
                    // under.
                    recStr = io.GetCmd(maxCntStr, ref index);
                    if (recStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                        // The stored entry "2430" + 8 digits + "21F" keeps the value at characters
                        // 4 to 11.
                        recBuff = recStr.Substring(4, 8);
                        // The result has the live reply's layout, for example "!010000FFFF" at
                        // address 0x01.
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }

                if (!io.isOffline)
                {
                    // A live reply, when online, replaces the rebuilt one, and ret follows the
                    // send.
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // 8 hex digits after "!AA" give the 32-bit maximum, for example 0000FFFF
                        // gives 65535.
                        max = Convert.ToUInt32(recStr.Substring(3, 8), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            // This call sets index to the entry's position for UpdateCmd, and the
                            // returned text is then replaced.
                            recBuff = io.GetCmd(maxCntStr, ref index);
                            last = recStr.Substring(3);
                            // Rebuilt as the '$' set command, "24" then "3", channel and value, so
                            // the list replays the read value.
                            recBuff = "243" + chIndex.ToString() + last + "21F";
                            // The entry is rewritten with the value from the reply, keeping the
                            // list in step with the module.
                            string did = io.UpdateCmd(ref index, maxCntStr, recBuff);
                            // The description shows the maximum as 8 hex digits with an h suffix,
                            // for example "0000FFFFh".
                            io.UpdateDescr(ref io, maxCntStr, max.ToString("X8") + "h");
                        }

                    ret = 0;

                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort funcAddr = 0, xtype = 0; string xpara = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 2, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = 0x03;
                    // The default read uses function 3 from 64 + chIndex*2, which matches the
                    // default write address.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, 64+chIndex*2);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Same low-word-first decoding as the preset read.
                        max = ((uint)respData[3] * 256 + (uint)respData[4]) +((uint) respData[5] * 0x1000000 + (uint)respData[6] * 0x10000);
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    // confirmed Function 3 modbus X type  Data type LONG
                    ret = ModFun.modReadLong(io, ref p, funcAddr, xtype, ref max,false);
                }
                // The description is refreshed whether or not the read succeeded, using whatever
                // max then holds.
                io.UpdateDescr(ref io, p.cmdName,max.ToString("X8")+"h");
            }
            return ret;
        }


        /*77和87的Alarm mode*/
        public static short SetModuleMode_CF(CIO io, ref CmdDebug p, short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // p is not replaced here, so the caller's record is reused. Only its type and name are
            // set before the send fills the rest.
            p.cmdType = 11;
            p.cmdName = "CF_ALARM_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 and mode 1 this gives "~01A1". X1 means modes above 15
                        // would produce more than one digit.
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
                        // For "~01A1" the stored body is "A1" and the prefix code is "7E", the
                        // ASCII code of '~'. GetModuleMode_CF rebuilds the same form.
                        string cmdBuff = cmdStr.Substring(3);
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }

                    if (!io.isOffline)
                    {
                        // A live send replaces any list status.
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
                    // Daddr holds function code 5, a single-coil write, and appears in the frame's
                    // function position.
                    short Daddr = 0x05;
                    // Coil 0x8B with FF00 turns the mode on and 0000 turns it off. Any non-zero
                    // mode writes FF00.
                    if (mode == 0)
                        p.cmd = String.Format("{0:X2} {1:X2} 00 8B 00 00", io.netAddress, Daddr);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 00 8B FF 00", io.netAddress, Daddr);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    // There is no GetModbusCmd lookup for this setting. The fixed coil frame is
                    // always used.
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
            // The status is 0, 12, 13, 15 or the transport error, depending on which step ran
            // last.
            return ret;
        }

        /// <summary>
        /// Reads the alarm mode, one hex digit after "!AA".
        /// </summary>
        public static short GetModuleMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string alarmModeStr = string.Empty;

            // The caller's CmdDebug is reused, as in the setter.
            p.cmdType = 10;
            p.cmdName = "CF_ALARM_MODE";
            // alarmModeStr is the list key. It holds the same text as p.cmdName, and
            // GetOutputAlarmState_CF also reads the entry by this key.
            alarmModeStr = "CF_ALARM_MODE";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 this gives "~01A". The slot form is "~01S3A" for slot 3.
                    cmdStr = String.Format("~{0:X2}A", io.netAddress);
                }
                else
                {
                    cmdStr = String.Format("~{0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    // The stored entry is the setter's body with the '~' code, for example
                    // "7EA121F".
                    recStr = io.GetCmd(alarmModeStr, ref index);
                    if (recStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        // The two hex digits before the final character are the stored reply
                        // prefix code. For "7EA121F" they are "21", which is '!'.
                        last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                        // The mode is one character, stored right after the prefix and address.
                        recBuff = recStr.Substring(3, 1);
                        // For "7EA121F" at address 0x01 this gives "!011", the form a live reply
                        // takes.
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }

                if (!io.isOffline)
                {
                    // Online, the live reply replaces the rebuilt one.
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // The mode is parsed as one hex digit, so 'A' would give 10.
                        mode = Convert.ToInt16(recStr.Substring(3, 1),16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            recBuff = io.GetCmd(alarmModeStr, ref index);
                            last = recStr.Substring(3);
                            // The entry is rebuilt as "7EA" plus the mode and "21F". A reply
                            // "!011" stores "7EA121F", the body of the '~' set command.
                            recBuff = "7EA" + last + "21F";
                            // This UpdateCmd call uses p.cmdName, which holds the same text as
                            // alarmModeStr.
                            string did = io.UpdateCmd(ref index, p.cmdName, recBuff);
                            // The description here is the bare hex digit with no h suffix.
                            io.UpdateDescr(ref io, alarmModeStr, mode.ToString("X"));
                        }


                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                // Daddr is function code 1, read coils.
                short Daddr = 0x01;
                // Reads the single coil 0x8B. Byte 3 holds it in bit 0.
                p.cmd = String.Format("{0:X2} {1:X2} 00 8B 00 01", io.netAddress, Daddr);
                byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] respData = new byte[1024];
                ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                if (ret == 0)
                {
                    // The whole status byte is taken. For a single coil, Modbus pads the unused
                    // bits with zero, so only bit 0 can be set.
                    mode = respData[3];
                    p.responseTime = respTime;
                    p.rec = Protocol.ModbusByteToStr(respData, size);
                    ret = 0; // succeed
                }
                else
                {
                    p.responseTime = respTime;
                    p.rec = Protocol.ModbusByteToStr(respData, size);
                }
                // The description is updated even after a failed read, from whatever mode holds.
                io.UpdateDescr(ref io, p.cmdName,mode.ToString("X"));
            }
            return ret;
        }
 


        //77和87的Clear Alarm Latch
        public static short ClearAlarmLatch_CF(CIO io, ref CmdDebug p)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // cmdType 20 is the value the clear operations in this file use.
            p.cmdType = 20;
            p.cmdName = "COUNTER_ALARM_LATCH";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "@01CA". The slot form is "@01S3CA" for slot
                        // 3.
                        cmdStr = String.Format("@{0:X2}CA", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}CA", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    // Offline, nothing is stored in the list or sent. ret stays 0 and recStr is
                    // set to "!01", which is not copied into p.rec.
                    if (io.isOffline == true)
                    {
                        ret = 0;
                        recStr = "!01";
                    }
                     else
                    {
                        // Online, the reply must start with '!' or the result is 12.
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
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // The value 5 sits in the function-code position of the frame, so the request
                    // is a single-coil write.
                    short CAaddr = 0x05; // Coil Address
                    // Coil 0x8C is written to ON to trigger the clear.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 8C FF 00", io.netAddress, CAaddr);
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



            // Protocol values outside -1 to 3 give 13.
            return ret;
        }



        /// <summary>
        /// Clears a channel's counter. DCON uses '$' command 6 and Modbus writes a clear coil.
        /// </summary>
        public static short ClearCounter_CF(CIO io, ref CmdDebug p, short chIndex)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 20;
            // "CH{n}_COUNTER" is also the list key under which the clear command body is stored.
            p.cmdName = String.Format("CH{0}_COUNTER", chIndex);

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 and channel 2 this gives "$0162". The slot form is
                        // "$01S3C26".
                        cmdStr = String.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        // The stored body is "6" plus the channel, for example "62".
                        string cmdBuff = cmdStr.Substring(3);
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // A live send replaces any list status, as in the other setters.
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
                    // The coil address depends on the module: 64+ch for 7088, 0x02xx for 7084, and
                    // 132+ch otherwise.
                    if (io.module.ID.IndexOf("7088") >= 0)
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, 0x05, 64+(byte)chIndex);
                    else if (io.module.ID == "7084")
                        p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, 0x05, (byte)chIndex);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, 0x05, ((byte)chIndex + 132));
                    // Each of the three frames is a single-coil FF00 write. A 7088 clears channel
                    // 3 at coil 67 (0x43), a 7084 at 0x0203, and any other module at 135 (0x87).
                    // The 7088 test matches any ID containing the text, while the 7084 test needs
                    // an exact ID.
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
            // The Modbus clear has no lookup or offline list step. Its status comes straight from
            // doModbusCmd.
            return ret;
        }


        //11
        public static short SetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, uint limit) // counter value
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            // "CH{n}_CF_ALARM_VALUE" serves as the debug name and as the list key for
            // GetAlarmHiLimit_CF.
            p.cmdName = String.Format("CH{0}_CF_ALARM_VALUE", chIndex);

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        if (chIndex == 0)
                        {
                            // Channel 0 uses PA and every other channel uses SA, so only two
                            // limits can be addressed. A limit of 1000 at address 0x01 on channel
                            // 0 gives "@01PA000003E8".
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
                        // The stored body is "PA" or "SA" followed by the 8 hex digits, for
                        // example "PA000003E8".
                        string cmdBuff = cmdStr.Substring(3);
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // Online, the send's status replaces the list status.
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
                    // Function 0x10 writes two registers from 128 + chIndex*2, so channel 1 uses
                    // 130 and 131. This setting has no GetModbusCmd lookup.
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
                    // A limit of 1000 on channel 0 gives "01 10 00 80 00 02 04 03 E8 00 00".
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

        /// <summary>
        /// Reads the alarm limit: RP for channel 0 and RA otherwise, matching PA and SA on the
        /// write side.
        /// </summary>
        public static short GetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, ref uint limit)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string alarmStr = string.Empty;

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = String.Format("CH{0}_CF_ALARM_VALUE", chIndex);
            alarmStr = String.Format("CH{0}_CF_ALARM_VALUE", chIndex);

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    if (chIndex == 0)
                    {
                        // For address 0x01 and channel 0 this gives "@01RP". Every other channel
                        // gives "@01RA".
                        cmdStr = String.Format("@{0:X2}RP", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}RA", io.netAddress);
                    }

                }
                else
                {
                    if (chIndex == 0)
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}RP", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}RA", io.netAddress, io.slotLocate);
                    }
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    // The lookup uses alarmStr, the same key the setter stores under.
                    recStr = io.GetCmd(alarmStr, ref index);
                    if (recStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                        // The stored "40PA"/"40SA" entry has four leading characters, so
                        // characters 4 to 11 are the limit digits.
                        recBuff = recStr.Substring(4, 8);
                        // For "40PA000003E821F" at address 0x01 the rebuilt reply is
                        // "!01000003E8".
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // DATA
                        limit = Convert.ToUInt32(recStr.Substring(3, 8), 16);
                        // The list is refreshed only after a '!' reply has been parsed into limit.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            recBuff = io.GetCmd(alarmStr, ref index);
                            last = recStr.Substring(3);
                            // The stored entry must use the same PA/SA body as the write so that
                            // replaying it restores the limit.
                            if (chIndex == 0)
                                recBuff = "40PA"+last+"21F";
                            else
                                recBuff = "40SA"+last+"21F";
                            // The channel choice between PA and SA is the same test as on the
                            // write side, so the rewritten entry always matches the command the
                            // setter would store.
                            string did = io.UpdateCmd(ref index, alarmStr, recBuff);
                            // The description shows the limit as 8 hex digits with an h suffix,
                            // for example "000003E8h".
                            io.UpdateDescr(ref io, alarmStr, limit.ToString("X8") + "h");
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                // Modbus reads always use this fixed frame, two registers from 128 + chIndex*2
                // cast to a byte. There is no lookup.
                short funcAddr = 0x03; //rd long
                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, funcAddr, (byte)(128 + chIndex * 2));
                byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] respData = new byte[1024];
                ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                if (ret == 0)
                {

                    // The decoding is low word first, so bytes 03 E8 00 00 give 1000.
                    limit = ((uint)respData[3] * 256 + (uint)respData[4]) +((uint) respData[5] * 0x1000000 + (uint)respData[6] * 0x10000);
                    p.responseTime = respTime;
                    p.rec = Protocol.ModbusByteToStr(respData, size);
                    ret = 0; // succeed
                }
                else
                {
                    p.responseTime = respTime;
                    p.rec = Protocol.ModbusByteToStr(respData, size);
                }
                // The description is updated even after a failed read.
                io.UpdateDescr(ref io, p.cmdName,limit.ToString("X8")+"h");
            }

            return ret;
        }

        /*77和87的DO Output*/
        public static short SetDOOutput_CF(CIO io, ref CmdDebug p, short DOut)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recStr =string.Empty;
            

            // The caller's CmdDebug is reused and relabelled for the output write.
            p.cmdType = 11;
            p.cmdName = "CF_DO_OUTPUT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string xrecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // DOut goes out as two hex digits. Outputs 0x03 at address 0x01 give
                        // "@01DO03".
                        cmdStr = String.Format("@{0:X2}DO{1:X2}", io.netAddress, DOut);  // XW7x2
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}DO{2:X2}", io.netAddress, io.slotLocate, DOut);  // XW7x4
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The entry is stored under CF_DO_OUTPUT with body "DO03" for that
                        // example.
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref xrecStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // The reply goes into xrecStr. recStr, declared at the top, is not
                        // involved here.
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = xrecStr;
                        if (xrecStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:

                    // addr starts as function 15, a multiple-coil write. GetModbusCmd may replace
                    // it and supplies the start coil in xtype.
                    ushort addr = 0x0F, xtype = 0;
                    string xpara = string.Empty;

                    // -1 is passed as the channel because all outputs are written as one group.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        p.cmd = String.Format("{0:X2} {1:X2} 00 00 00 {2:X2} 01 {3:X2}", io.netAddress, addr, io.module.doCh,(byte)(DOut & 0xFF));
                        // The default writes doCh coils from 0 with one data byte, the low 8 bits
                        // of DOut. With doCh 2 and DOut 3 at address 0x01 the frame is "01 0F 00
                        // 00 00 02 01 03".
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
                        
                    }
                    else
                    {
                        // The mapped path writes the same low byte as doCh coils starting at
                        // xtype.
                        byte[] Dout = new Byte[1];
                        Dout[0] = (byte)(DOut & 0xFF);
                        short ch = io.module.doCh;
                        ret = ModFun.modWriteCoils(io, ref p, xtype, ch, 1, Dout);
                    }

                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // Protocol values outside -1 to 3 give 13.
            return ret;
        }

        /// <summary>
        /// Sets the alarm enable state. In mode 0, status is a per-channel bitmask (bit 0 = CH0,
        /// bit 1 = CH1). In other modes, status 0 disables, 77 selects momentary and any other
        /// value selects latch.
        /// </summary>
        public static short SetAlarmStatus_CF(CIO io, ref CmdDebug p, byte mode,byte status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recStr = string.Empty;
            // Nothing sets cmdType or cmdName here before a branch. Each DCON command gets its own
            // new CmdDebug, and the Modbus branch relabels the caller's record.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string xrecStr = string.Empty;
                    string cmdStr2 = string.Empty;
                    string xrecStr2 = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // Bit mode needs one command per channel, sent in two separate
                        // transactions.
                        if (mode == 0) //bit
                        {
                            // A status outside 0 to 3 matches no case, so both command strings
                            // stay empty and are still sent.
                            switch (status)
                            {
                                case 0:
                                    // Status 0 disables both channels, sending "@01DA0" then
                                    // "@01DA1" at address 0x01.
                                    cmdStr = String.Format("@{0:X2}DA0", io.netAddress);
                                    cmdStr2 = String.Format("@{0:X2}DA1", io.netAddress);
                                    break;
                                case 1: //ch0
                                    cmdStr = String.Format("@{0:X2}EA0", io.netAddress);
                                    cmdStr2 = String.Format("@{0:X2}DA1", io.netAddress);
                                    break;
                                case 2:
                                    cmdStr = String.Format("@{0:X2}DA0", io.netAddress);
                                    cmdStr2 = String.Format("@{0:X2}EA1", io.netAddress);
                                    break;
                                case 3:
                                    cmdStr = String.Format("@{0:X2}EA0", io.netAddress);
                                    cmdStr2 = String.Format("@{0:X2}EA1", io.netAddress);
                                    break;
                            }
                            // Each of the two commands gets its own record, so only the second
                            // stays in p after the method returns.
                            p = new CmdDebug("");
                            p.cmd = cmdStr;
                            p.cmdType = 11;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                // For "@01EA0" the stored body is "EA0" under the CH0 key.
                                string cmdBuff = cmdStr.Substring(3);
                                io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), p.cmdName, cmdBuff, ref xrecStr);
                                if (index < 0)
                                {
                                    ret = (short)((short)15); // IP NOT found
                                }
                                else
                                    ret = 0;
                            }
                            if (!io.isOffline)
                            {
                                // ret from this first send is overwritten by the second command
                                // below, so only the second command's outcome reaches the caller.
                                ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                            }
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr;
                                if (xrecStr[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                            // A short pause separates the two commands so the module is not
                            // addressed back to back.
                            System.Threading.Thread.Sleep(10);
                            // The second record replaces p, so the first command's debug data is
                            // not returned to the caller.
                            p = new CmdDebug("");
                            p.cmd = cmdStr2;
                            p.cmdType = 11;
                            p.cmdName = "CH1_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string cmdBuff = cmdStr2.Substring(3);
                                // The second entry is keyed CH1, but its prefix code is taken from
                                // the first command. Both strings start with '@'.
                                io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "CH1_CF_ALARM_STATUS", cmdBuff, ref xrecStr);
                                if (index < 0)
                                {
                                    ret = (short)((short)15); // IP NOT found
                                }
                                else
                                    ret = 0;
                            }
                            if (!io.isOffline)
                            {
                                // The second reply goes into its own string, xrecStr2, and is
                                // checked separately.
                                ret = io.doDCONCmd(p, ref size, cmdStr2, ref xrecStr2, ref respTime);
                            }
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr2;
                                if (xrecStr2[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                        else //dual
                        {
                            // Dual mode sends one command that covers both channels.
                            if (status == 0)
                            {
                                cmdStr = String.Format("@{0:X2}DA", io.netAddress);
                            }
                            else
                            {
                                // 77 is the ASCII code of 'M', matching the EAM command.
                                if (status == 77)
                                {
                                    cmdStr = String.Format("@{0:X2}EAM", io.netAddress);
                                }
                                else
                                {
                                    // Any non-zero status other than 77 gives "@01EAL".
                                    cmdStr = String.Format("@{0:X2}EAL", io.netAddress);
                                }
                            }
                            p = new CmdDebug("");
                            p.cmd = cmdStr;
                            p.cmdType = 11;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string cmdBuff = cmdStr.Substring(3);
                                // Dual mode stores only the CH0 entry in the offline list.
                                io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "CH0_CF_ALARM_STATUS", cmdBuff, ref xrecStr);
                                if (index < 0)
                                {
                                    ret = (short)((short)15); // IP NOT found
                                }
                                else
                                    ret = 0;
                            }
                            if (!io.isOffline)
                            {
                                ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                            }
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr;
                                if (xrecStr[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (mode == 0)
                        {
                            // Slot modules use the same status-to-command table, with the slot
                            // digit after the address, for example "@01S3EA0".
                            switch (status)
                            {
                                case 0:
                                    cmdStr = String.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
                                    cmdStr2 = String.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
                                    break;
                                case 1: //ch0
                                    cmdStr = String.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
                                    cmdStr2 = String.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
                                    break;
                                case 2:
                                    cmdStr = String.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
                                    cmdStr2 = String.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
                                    break;
                                case 3:
                                    cmdStr = String.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
                                    cmdStr2 = String.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
                                    break;
                            }
                            p = new CmdDebug("");
                            p.cmd = cmdStr;
                            p.cmdType = 11;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            // The slot branches skip both the offline list and the isOffline test,
                            // so they always call doDCONCmd.
                            ret = io.doDCONCmd(p, ref size, cmdStr, ref xrecStr, ref respTime);
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr;
                                if (xrecStr[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                            // The same 10 ms gap separates the two slot commands.
                            System.Threading.Thread.Sleep(10);
                            p = new CmdDebug("");
                            p.cmd = cmdStr2;
                            p.cmdType = 11;
                            p.cmdName = "CH1_CF_ALARM_STATUS";
                            ret = io.doDCONCmd(p, ref size, cmdStr2, ref xrecStr2, ref respTime);
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr2;
                                if (xrecStr2[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                        else
                        {
                            // The slot dual form gives "@01S3DA", "@01S3EAM" or "@01S3EAL".
                            if (status == 0)
                            {
                                cmdStr = String.Format("@{0:X2}S{1:X1}DA", io.netAddress, io.slotLocate);
                            }
                            else
                            {
                                if (status == 77)
                                {
                                    cmdStr = String.Format("@{0:X2}S{1:X1}EAM", io.netAddress, io.slotLocate);
                                }
                                else
                                {
                                    cmdStr = String.Format("@{0:X2}S{1:X1}EAL", io.netAddress, io.slotLocate);
                                }
                            }
                            p = new CmdDebug("");
                            p.cmd = cmdStr;
                            p.cmdType = 11;
                            p.cmdName = "CH0_CF_ALARM_STATUS";
                            ret = io.doDCONCmd(p, ref size, cmdStr, ref xrecStr, ref respTime);
                            if (ret == 0)
                            {
                                p.responseTime = respTime;
                                p.rec = xrecStr;
                                if (xrecStr[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:

                    // addr and xtype start at 0 and are filled only when GetModbusCmd finds a
                    // mapping.
                    ushort addr = 0, xtype = 0;
                    string xpara = string.Empty;
                    // The Modbus path relabels the caller's record, because one frame covers both
                    // channels.
                    p.cmdType = 11;
                    p.cmdName = "CF_ALARM_MODE_STATUS";
                    // The lookup is module-wide, channel -1, with the coil-style argument 1.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref xtype))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Function 15 writes two coils from 0x88 with one data byte.
                        addr = 0x0F;
                        if (mode == 0)
                        {
                            // Coils 0x88-0x89 take the bitmask directly in one data byte.
                            p.cmd = String.Format("{0:X2} {1:X2} 00 88 00 02 01 {2:X2}", io.netAddress, addr, status);
                        }
                        else
                        {
                            // Momentary maps to bit pattern 01, latch to 11 and disable to 00.
                            // Any status other than 0 and 77 selects latch, as in the DCON branch.
                            if (status == 0)
                                p.cmd = String.Format("{0:X2} {1:X2} 00 88 00 02 01 00", io.netAddress, addr);
                            else if (status == 77)
                                p.cmd = String.Format("{0:X2} {1:X2} 00 88 00 02 01 01", io.netAddress, addr);
                            else
                                p.cmd = String.Format("{0:X2} {1:X2} 00 88 00 02 01 03", io.netAddress, addr);
                        }

                        // The frame text chosen above is converted to bytes and sent as a single
                        // exchange.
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
                    }
                    else
                    {
                        // coilMode and Start sit where other calls pass the coil count and the
                        // byte count, so two coils and one data byte are written from xtype.
                        short coilMode = 2;
                        short Start = 1; 
                        byte[] DATA = new byte[1];
                        p.cmdType = 11;
                        if (mode == 0)
                        {
                            DATA[0] = status;
                        }
                        else
                        {
                            if (status == 0)
                            {
                                DATA[0] = 0;
                            }
                            else
                            {
                                if (status == 77)
                                    DATA[0] = 1;
                                else
                                    DATA[0] = 3;
                            }
                        }
                        // The same status-to-bit mapping as the default frame applies: 0 gives 00,
                        // 77 gives 01 and any other value gives 11.
                        ret = ModFun.modWriteCoils(io, ref p, xtype, coilMode, Start, DATA);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // The result reflects the last command sent. In bit mode an error on the first command
            // is not reported if the second succeeds.
            return ret;
        }


        /*77和87的alarm status(dual)*/
        /*Status: ch1 [CH0] ch0 [CH0]
          00: DIS/DIS 
          01:ENA/DIS
          10:DIS/ENA
          11:ENA/ENA 
        */

        /*77和87的DO alarm status*/              
        /*
        Status: ch1 [CH0] ch0 [CH0]
          00: Stat N/A/N/A Occurred N/A/N/A  No occurred
          01: Stat Alarm/N/A Occurred Alarm/N/A   No occurred
          10: 1 Stat N/A/Alarm Occurred N/A/Alarm No occurred
          11: Stat Alarm/Alarm Occurred Alarm/Alarm  No occurred
        */  //mode 1,momentray 2 latch
        public static short GetOutputAlarmState_CF(CIO io, ref CmdDebug p, short mode,ref short status, byte[] DOBitArr)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr=string.Empty;
            string alarmStrMODE = string.Empty;

            // The caller's record is reused on the DCON path and given cmdType -1, as for a live
            // value read.
            p.cmdType = -1;
            p.cmdName = "CF_ALARM_DO_STATUS";
            // alarmStrMODE first holds a key name. The sync below reuses it to hold the stored
            // alarm-mode entry.
            alarmStrMODE = "CF_ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string xrecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "@01DI". The slot form is "@01S3DI".
                        cmdStr = String.Format("@{0:X2}DI", io.netAddress);  // XW7x2
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}DI", io.netAddress, io.slotLocate);  // XW7x4
                    }
                    p.cmd = cmdStr;
                    // The reply strings are cleared so that the list branch or the live send alone
                    // supplies the text parsed below.
                    xrecStr=string.Empty;
                    recBuff=string.Empty;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                        {                                              
                            index = -1;
                            // The entry is read under p.cmdName, CF_ALARM_DO_STATUS.
                            xrecStr = io.GetCmd(p.cmdName, ref index);
                            if (xrecStr == string.Empty || index < 0)
                            {
                                ret = (short)((short)15); // IP NOT found
                            }
                            else
                            {
                                last = Convert.ToChar(Convert.ToByte(xrecStr.Substring(xrecStr.Length - 3, 2), 16)).ToString();
                                // The offline entry holds two data digits, and a leading "0"
                                // stands in for the status digit so the reply has the online
                                // layout.
                                recBuff = xrecStr.Substring(4, 2);
                                recBuff = "0"+recBuff;
                                // An entry whose data is "03" gives "!01003" at address 0x01,
                                // which means status 0 and outputs 0x03.
                                xrecStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                                ret = 0;
                            }
                        }

                    if (!io.isOffline)
                    {
                        // Online, the live reply replaces the rebuilt one.
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = xrecStr;
                        if (xrecStr[0] == '!')
                        {
                            // The character at position 3 is the alarm status and positions 4-5
                            // are the output bitmask.
                            status = Convert.ToInt16(xrecStr.Substring(3, 1), 16);
                            // The outputs are two hex digits, so "!01103" gives status 1 and
                            // outputs 0x03.
                            short doMode = Convert.ToInt16(xrecStr.Substring(4, 2), 16);
                            // toBinary receives the output mask, doCh as the width and the
                            // caller's array.
                            Protocol.toBinary((uint)doMode, io.module.doCh, DOBitArr);
                            // This sync of the offline alarm-status entries is skipped when io.TT
                            // is 81.
                            if (io.TT != 81)
                            {
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    xrecStr = string.Empty;
                                    alarmStrMODE = string.Empty;
                                    recBuff = string.Empty;
                                    index = -1;
                                    // The stored CF_ALARM_MODE entry is read to learn which mode
                                    // the module is in, for example "7EA021F" for mode 0.
                                    alarmStrMODE = io.GetCmd("CF_ALARM_MODE", ref index);
                                    if (index >= 0)
                                    {
                                        // The stored alarm mode picks the interpretation. Mode "0"
                                        // treats status as a CH0/CH1 enable bitmask. Other modes
                                        // treat status as 0 disable, 1 momentary, 2 latch.
                                        if (alarmStrMODE.Substring(3, 1) == "0")
                                        {
                                            // In bit mode, status 1 enables CH0 only, 2 CH1 only
                                            // and 3 both. Each case rewrites both channel entries
                                            // as "40EA0"/"40DA0" and "40EA1"/"40DA1" bodies
                                            // followed by "21F".
                                            switch (status)
                                            {
                                                case 0:
                                                    // The GetCmd result is replaced at once. The call
                                                    // serves to put the entry's position in index before
                                                    // UpdateCmd.
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40DA021F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40DA121F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                                    break;
                                                case 1: //ch0
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EA021F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40DA121F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                                    break;
                                                case 2:
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40DA021F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EA121F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
                                                    break;
                                                case 3:
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EA021F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EA121F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
                                                    break;

                                            }
                                        }
                                        else
                                        {
                                            // In the other modes, status 1 stores EAM (momentary),
                                            // 2 stores EAL (latch) and 0 stores DA. Status 3
                                            // matches no case here.
                                            switch (status)
                                            {
                                                case 0:
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    // The dual entries carry no channel digit, so both
                                                    // keys get the same text, for example "40DA21F".
                                                    xrecStr = "40DA21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40DA21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
                                                    break;
                                                case 1: //ch0
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EAM21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Momentray");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EAM21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Momentray");
                                                    break;
                                                case 2:
                                                    xrecStr = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EAL21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Latch");
                                                    xrecStr = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
                                                    xrecStr = "40EAL21F";
                                                    recBuff = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", xrecStr);
                                                    io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Latch");
                                                    break;

                                            }
                                        }
                                    }


                                    // xrecStr now holds the last entry written by the sync. With
                                    // no case matched it is empty and ret becomes 15 for the
                                    // moment.
                                    if (xrecStr == string.Empty || index < 0)
                                    {
                                        ret = (short)((short)15); // IP NOT found
                                    }
                                    else
                                    {
                                        last = Convert.ToChar(Convert.ToByte(xrecStr.Substring(xrecStr.Length - 3, 2), 16)).ToString();
                                        // For "40EAL21F" characters 4 and 5 are "AL", so the
                                        // rebuilt text is "!010AL" at address 0x01.
                                        recBuff = xrecStr.Substring(4, 2);
                                        recBuff = "0" + recBuff;
                                        xrecStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                                        ret = 0;
                                    }
                                }
                            }
                            // ret is forced to 0 once the reply prefix was accepted, whatever the
                            // offline sync above produced.
                            ret = 0;
                        }
                        else
                        {
                            // A reply not starting with '!' gives 12, and neither status nor
                            // DOBitArr is changed.
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // The Modbus path starts a fresh record, unlike the DCON path, which reuses
                    // the caller's p.
                    p = new CmdDebug("");
                    p.cmdType = -1;
                    p.cmdName = "CF_ALARM_DO_STATUS";

                    ushort addr = 0, xtype = 0;
                    string xpara = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        addr = 0x01;
                        // Output coils start at 0, and two are read.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 00 00 02", io.netAddress, addr);

                        // The default reads two output coils from 0 with function 1. respData[3]
                        // is the first data byte and holds both bits.
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            // The output bits are spread into DOBitArr only when the default read
                            // succeeded.
                            Protocol.toBinary(respData[3], io.module.doCh, DOBitArr);
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        byte[] retB = new Byte[1];
                        short ch = io.module.doCh;
                        // The mapped path reads doCh coils into one byte.
                        ret = ModFun.modReadCoils(io, ref p, addr, xtype, ch, 1, retB);
                        if (ret == 0)
                        {
                            Protocol.toBinary(retB[0], io.module.doCh, DOBitArr);
                        }
                    }
                    // The module needs a gap before the second request of this pair.
                    System.Threading.Thread.Sleep(10); // need delay

                    // The second request gets its own record, so only the mode read's debug data
                    // stays in p.
                    p = new CmdDebug("");
                    p.cmdType = -1;
                    p.cmdName = "CF_ALARM_MODE_STATUS";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        addr = 0x01;
                        // Coils 0x88-0x89 hold the alarm mode bits.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 88 00 02", io.netAddress, addr);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            // In mode 1, the raw bit pattern 01 means momentary, 11 means latch
                            // and anything else disable, for example 3 becomes status 2.
                            if (mode == 1)
                            {
                                if (respData[3] == 1)
                                {
                                    status = 1;
                                    io.UpdateDescr(ref io, p.cmdName, "Momentray");
                                }
                                else if (respData[3] == 3)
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
                                // Outside mode 1 the raw byte is the status, 0 to 3 for two coils.
                                // Var.checksumStr[status] supplies the description.
                                status = respData[3];
                                io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[status]);
                            }
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        byte[] retB = new Byte[1];
                        // The mapped mode read takes two coils, like the default frame.
                        short ch = 2;
                        ret = ModFun.modReadCoils(io, ref p, addr, xtype, ch, 1, retB);
                        if (ret == 0)
                        {
                            if (mode == 1)
                            {
                                if (retB[0] == 1)
                                {
                                    status = 1;
                                    io.UpdateDescr(ref io, p.cmdName, "Momentray");
                                }
                                else if (retB[0] == 3)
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
                                status = retB[0];
                                // The bit-mode description names each channel: 1 means CH0 enabled
                                // and 2 means CH1 enabled. Values above 3 get no description.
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
                                }
                            }
                        }
                    }
                    break;
            }
            // On the Modbus path the returned status is that of the mode read, so a failed output
            // read is not reported when the second read succeeds.
            return ret;
        }


        /*77和87的enable counter and frequency functions(single ch)*/
        public static short SetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex, short status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            // chIndex -1 addresses the whole module. Otherwise the name carries the channel
            // prefix.
            if (chIndex == -1)
                p.cmdName = "COUNTER_ENABLE_STATUS";
            else
                p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        if (io.module.cfCh == 8)
                        {
                            // 8-channel modules take the whole mask as two hex digits and chIndex
                            // is not sent. A status of 0x05 at address 0x01 gives "$01505".
                            cmdStr = String.Format("${0:X2}5{1:X2}", io.netAddress, status);
                        }
                        else
                        {
                            // Other direct modules take a channel digit and a one-digit status.
                            // Channel 1 enabled gives "$01511".
                            cmdStr = String.Format("${0:X2}5{1:X1}{2:X1}", io.netAddress, chIndex, status);
                        }


                    }
                    else
                    {
                        // Slot modules put 5 after the channel, as in "$01S3C151".
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}5{3:X1}", io.netAddress, io.slotLocate, chIndex, status);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        // Offline entries use the keys ENABLE_COUNTSTATUS or CHn_COUNT_STATUS, not
                        // p.cmdName.
                        string cmdBuff = cmdStr.Substring(3);
                        string chX = string.Empty;
                        if (chIndex == -1)
                            chX = "ENABLE_COUNTSTATUS";
                        else
                            chX = String.Format("CH{0}_COUNT_STATUS", chIndex);

                        // The entry is stored under the alternate key. For "$01511" the body is
                        // "511" and the prefix code is "24".
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // A live send, when online, replaces any list status.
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
                    ushort CAaddr = 0x05; // Coil Address
                    ushort start = 0;
                    // start receives the mapped address and stays 0 when no mapping is found.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref CAaddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        if (io.module.ID == "7084")
                        {
                            // The 7084 default switches to function 6, a single-register write.
                            CAaddr = 0x06;
                            // The 7084 holds the enable mask in register 489 and is written with
                            // function 6, high byte first.
                            start = 489;
                            // A status of 0x00FF gives "01 06 01 E9 00 FF", since 489 is 0x01E9.
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                                , io.netAddress, CAaddr, start/256, start%256, (byte)(status/256) & 0xFF, (byte)(status%256) & 0xFF);

                        }
                        else
                        {
                            // Other modules use function 5 on a per-channel coil at 134 + chIndex,
                            // FF00 for on and 0000 for off. Channel 1 uses 0x87.
                            CAaddr = 0x05;
                            if (status == 0)
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, CAaddr, (byte)(134 + chIndex));
                            else
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, CAaddr, (byte)(134 + chIndex));
                        }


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

                    }
                    else
                    {
                        if (io.module.ID == "7084")
                        {
                            // The 7084 check here is an exact ID match. Its mapped write puts the
                            // whole status into the one register at start.
                            ret = ModFun.modWriteInt(io, ref p, start, status);
                        }
                        else
                        {
                            // Other modules on the mapped path write one coil at start, on for any
                            // non-zero status.
                            if (status == 0)
                                ret = ModFun.modWriteSingleCoil(io, ref p, start, false);
                            else
                                ret = ModFun.modWriteSingleCoil(io, ref p, start, true);
                        }
                    }
                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }


            // Protocol values outside -1 to 3 give 13.
            return ret;
        }

        /// <summary>
        /// Reads the counting enable state and updates ChEnable on the affected channels.
        /// </summary>
        public static short GetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex,ref short status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p = new CmdDebug("");
            p.cmdType = 10;
            if (chIndex == -1)
                p.cmdName = "COUNTER_ENABLE_STATUS";
            else
                p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";


            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string rrecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    if (io.module.cfCh == 8)
                    {
                        // The 8-channel read uses "$AA6", not "$AA5".
                        cmdStr = String.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        // Other direct modules ask per channel. Address 0x01 and channel 1 give
                        // "$0151".
                        cmdStr = String.Format("${0:X2}5{1:X1}", io.netAddress,chIndex);
                    }

                }
                else
                {
                    // Slot modules ask per channel with 5 after the channel, as in "$01S3C15".
                    cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}5",
                        io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    string chX = string.Empty;
                    if (chIndex == -1)
                        chX = "ENABLE_COUNTSTATUS";
                    else
                        chX = String.Format("CH{0}_COUNT_STATUS", chIndex);

                    // The list keys match those SetCounterStatus_CF stores under.
                    rrecStr = io.GetCmd(chX, ref index);
                    if (rrecStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(rrecStr.Substring(rrecStr.Length - 3, 2), 16)).ToString();
                        // A module-wide entry keeps two digits and a single channel keeps one.
                        if (chIndex == -1)
                            recBuff = rrecStr.Substring(3, 2);
                        else
                            recBuff = rrecStr.Substring(4, 1);
                        // A module-wide entry "245FF21F" gives "!01FF", and a channel entry
                        // "245121F" gives "!011", at address 0x01.
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }


                }
                if (!io.isOffline)
                {
                    // Online, the live reply replaces the rebuilt one.
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // The mask branch depends only on cfCh being 8 and the module not being
                        // remote 8K, so it also runs when chIndex names a single channel.
                        if (io.module.cfCh == 8 && !io.module.remote8K)
                        {
                            // Two hex digits give the mask, so "!0105" gives status 5.
                            status = Convert.ToInt16(recStr.Substring(3, 2), 16);
                            byte[] ch = new byte[io.module.cfCh];
                            // The mask is expanded to one byte per channel, and each byte sets
                            // that channel's ChEnable.
                            Utility.toBinary((uint)status, io.module.cfCh, ch);
                            for (int k = 0; k < io.module.cfCh; k++)
                            {
                                if (ch[k] == 1)
                                    io.module.piPattern[k].ChEnable = true;
                                else
                                    io.module.piPattern[k].ChEnable = false;
                            }
                        }
                        else
                        {

                            // Only a value of exactly 1 counts as enabled. Any other digit marks
                            // the channel disabled.
                            status = Convert.ToInt16(recStr.Substring(3, 1), 16);
                            if (status == 1)
                                io.module.piPattern[chIndex].ChEnable = true;
                            else
                                io.module.piPattern[chIndex].ChEnable = false;
                        }

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string chX = string.Empty;
                            // cbuf is the reply after "!AA". It is stored behind "245" so that
                            // replaying sends '$' command 5 with the same data.
                            string cbuf = recStr.Substring(3);
                            string recSt=string.Empty;
                            string recSt2 = string.Empty;
                            if (chIndex == -1)
                            {
                                chX = "ENABLE_COUNTSTATUS";
                                recSt2 = io.GetCmd(chX, ref index);
                                // For chIndex -1 and reply "!01FF" the stored entry becomes
                                // "245FF21F".
                                recSt2 = "245" + cbuf + "21F";
                            }
                            else
                            {
                                chX = String.Format("CH{0}_COUNT_STATUS", chIndex);
                                recSt = io.GetCmd(chX, ref index);
                                recSt2 = "245" + chIndex.ToString() + cbuf + "21F";
                            }
                            recSt = io.UpdateCmd(ref index, chX, recSt2);
                            // The description shows status as two hex digits with an h suffix,
                            // under the list key.
                            io.UpdateDescr(ref io, chX, status.ToString("X2") + "h");

                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort CAaddr = 0x01; // Full count mode Coil Address
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref CAaddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    if (io.module.ID == "7084")
                    {
                        // The 7084 default reads one holding register, 489, with function 3.
                        CAaddr = 0x03;
                        start = 489;
                        ushort Cntr = 1;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, CAaddr, start / 256, start % 256, Cntr / 256, Cntr % 256);
                    }
                    else
                    {
                        CAaddr = 0x01;
                        // Other modules read one coil at 134 + chIndex with function 1.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, CAaddr, (byte)(134 + chIndex));
                    }


                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Function 3 returns a 16-bit register; coil reads return a bit byte.
                        if (CAaddr == 3)  // XV484 XV7b4
                            status = (short)(respData[3] * 256 + respData[4]);
                        else
                            status = respData[3];

                        // Timing and reply bytes are logged before status is returned.
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                }
                else
                {
                    // The mapped path also treats "XV484" as a register module, unlike the default
                    // path, which checks only "7084".
                    if (io.module.ID == "7084"|| io.module.ID == "XV484")
                    {
                        ushort uiStatus = 0;
                        ret = ModFun.modReadInt(io, ref p, CAaddr, start, ref uiStatus);
                        if (ret == 0) 
                        {
                            status = (short)uiStatus;
                        }
                    }
                    else
                    {
                        byte[] temB = new byte[1];
                        short ch = 1;
                        // Other modules on the mapped path read a single coil at start.
                        ret = ModFun.modReadCoils(io, ref p, CAaddr, start, ch, 1, temB);
                        if (ret == 0)
                        {
                            status = temB[0];
                            ret = 0;
                        }
                    }
                }
                // Modbus results are spread the same way, as a mask over 8 channels or as one
                // channel's flag.
                if (io.module.cfCh == 8)
                {
                    // The spreading runs even after a failed read, using whatever status then
                    // holds.
                    byte[] ch = new byte[io.module.cfCh];
                    Utility.toBinary((uint)status, io.module.cfCh, ch);
                    for (int k = 0; k < io.module.cfCh; k++)
                    {
                        if (ch[k] == 1)
                            io.module.piPattern[k].ChEnable = true;
                        else
                            io.module.piPattern[k].ChEnable = false;
                    }
                }
                else
                {
                    if (status == 1)
                        io.module.piPattern[chIndex].ChEnable = true;
                    else
                        io.module.piPattern[chIndex].ChEnable = false;
                }
                // The description is written under p.cmdName here, not under the list key the DCON
                // branch uses.
                io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");
            }
            return ret;
        }

        //11
        /*77和87的DIFF-SINGLE mode,依通道設定*/
        public static short SetInputSignalMode_CF(CIO io, ref CmdDebug p, short chIndex, short isolate)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            // The caller's record is reused and only its type and name are set.
            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "INPUT_SIGNAL";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // chIndex is not part of the command, because one setting covers both
                        // channels. isolate 1 at address 0x01 gives "$01B1".
                        cmdStr = String.Format("${0:X2}B{1:X1}", io.netAddress, isolate);
                    }
                    else
                    {
                        // The slot form uses "BB", as in "$01S3BB1".
                        cmdStr = String.Format("${0:X2}S{1:X1}BB{2:X1}", io.netAddress, io.slotLocate, isolate);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // Stored under INPUT_MODE, the key that the read side also uses.
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "INPUT_MODE", cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // A live send replaces any list status.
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
                    // 0x0F is function 15, which writes multiple coils.
                    ushort daddr = 0x0F; //write coil
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        switch (isolate)
                        {
                            // The default frame writes two coils from 128 with one data byte.
                            // isolate 0 sends 00, 1 sends 03, 2 sends 02 and 3 sends 01.
                            case 0:
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 00", io.netAddress, daddr, (byte)(128));
                                break;
                            case 1:
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 03", io.netAddress, daddr, (byte)(128));
                                break;
                            case 2:
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 02", io.netAddress, daddr, (byte)(128));
                                break;
                            case 3:
                                p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 01", io.netAddress, daddr, (byte)(128));
                                break;
                        }
                        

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
                    }
                    else
                    {
                        // The mapped path writes the same bit patterns as two coils at start.
                        byte[] Dout = new Byte[1];
                        short ch = 2;
                        switch (isolate)
                        {
                            case 0:
                                Dout[0] = 0x00;
                                break;
                            case 1:
                                Dout[0] = 0x03;
                                break;
                            case 2:
                                Dout[0] = 0x02;
                                break;
                            case 3:
                                Dout[0] = 0x01;
                                break;
                        }
                        ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }


            // Protocol values outside -1 to 3 give 13.
            return ret;
        }

        /// <summary>
        /// Reads the input mode. Values 0-3 describe both channels, as the descriptions below spell
        /// out.
        /// </summary>
        public static short GetInputSignalMode_CF(CIO io, ref CmdDebug p, short chIndex, ref short signal) // 87
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string[] InputModeE = { "Non_Isolate", "Isolate" };
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            // The caller's record is reused. The name carries the channel prefix even though the
            // reply covers both channels.
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "INPUT_SIGNAL";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string xrecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 this gives "$01B". The slot form is "$01S3BB".
                    cmdStr = String.Format("${0:X2}B", io.netAddress);
                }
                else
                {
                    cmdStr = String.Format("${0:X2}S{1:X1}BB", io.netAddress, io.slotLocate);
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    // The entry is read under INPUT_MODE, the key the setter stores under.
                    recStr = io.GetCmd("INPUT_MODE", ref index);
                    if (recStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(recStr.Substring(recStr.Length - 3, 2), 16)).ToString();
                        // For "24B121F" the mode character is at position 3, which gives "!011" at
                        // address 0x01.
                        recBuff = recStr.Substring(3, 1);
                        xrecStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = xrecStr;
                    if (xrecStr[0] == '!')
                    {
                        // The mode is parsed as one hex digit.
                        signal = Convert.ToInt16(xrecStr.Substring(3, 1), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            recStr = io.GetCmd("INPUT_MODE", ref index);
                            recBuff = xrecStr.Substring(3);
                            // The entry is rebuilt as "24B" plus the reply data and "21F", for
                            // example "24B121F".
                            recStr = "24B" + recBuff + "21F";
                            string did = io.UpdateCmd(ref index, "INPUT_MODE", recStr);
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
                            }
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                // daddr 2 is function 2, which reads discrete inputs.
                ushort daddr = 0x02;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x02; //read input
                    // The default reads two inputs from 128.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, daddr, (byte)(128));

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // This is the inverse of the write mapping. The later assignment resets
                        // ret to 0 even for an unknown pattern.
                        switch (respData[3])
                        {
                            case 0:
                                signal = 0;
                                break;
                            case 3:
                                signal = 1;
                                break;
                            case 2:
                                signal = 2;
                                break;
                            case 1:
                                signal = 3;
                                break;
                            default:
                                ret = 13;
                                break;

                        }
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed

                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                }
                else
                {
                    byte[] retB = new Byte[1];
                    short len = 2;
                    // The mapped path reads two bits with the function code supplied in daddr.
                    ret = ModFun.modReadCoils(io, ref p, daddr, start, len, 1, retB);
                    if (ret == 0)
                    {
                        switch (retB[0])
                        {
                            case 0:
                                signal = 0;
                                break;
                            case 3:
                                signal = 1;
                                break;
                            case 2:
                                signal = 2;
                                break;
                            case 1:
                                signal = 3;
                                break;
                            default:
                                ret = 13;
                                break;
                        }
                        ret = 0;
                    }
                }
                // The description is written under p.cmdName rather than INPUT_MODE, and even
                // after a failed read. Values above 3 get none.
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
            }
            // The Modbus status is 0 or the transport or ModFun error. An unknown bit pattern does
            // not survive as 13.
            return ret;
        }

        /// <summary>
        /// Sets a trigger level in volts. It is sent as tenths in two decimal digits, so 3.5 V is
        /// sent as "35".
        /// </summary>
        public static short SetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, float trigger)  // hilo: 0 low, 1 high
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            short trigger2 = 0;
            p.cmdType = 11;
            // hilo indexes Var.HiLoStr to build the name prefix.
            p.cmdName = Var.HiLoStr[hilo] + "TRIGGER_LEVEL_VOLTAGE";

            // The level is scaled to tenths before the range test, so 3.5 V becomes 35 and 5.0 V
            // is the largest value accepted.
            float trigger2B = trigger * 10;
            // Levels above 5.0 V return 20 and negative levels return 19, before anything is sent.
            if (trigger2B > 50)
                return (short)20;
            else if (trigger < 0)
                return (short)19;
            // The cast truncates, so 2.47 V becomes 24 (2.4 V).
            trigger2 = (short)trigger2B;

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        if (hilo == 0)
                        {
                            // At address 0x01 a low level of 3.5 V gives "$011L35". D2 pads
                            // one-digit values, so 0.5 V sends "05".
                            cmdStr = String.Format("${0:X2}1L{1:D2}", io.netAddress, trigger2);
                        }
                        else
                        {
                            cmdStr = String.Format("${0:X2}1H{1:D2}", io.netAddress, trigger2);
                        }


                    }
                    else
                    {
                        if (hilo == 0)
                        {
                            // The slot form puts the slot before "1L"/"1H", as in "$01S31H35".
                            cmdStr = String.Format("${0:X2}S{1:X1}1L{2:D2}", io.netAddress, io.slotLocate, trigger2);
                        }
                        else
                        {
                            cmdStr = String.Format("${0:X2}S{1:X1}1H{2:D2}", io.netAddress, io.slotLocate, trigger2);
                        }
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The low and high levels are stored under separate keys, which the getter
                        // reads back.
                        if(hilo == 0)
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "LOW_TRIGGER_LEVEL", cmdBuff, ref recStr);
                        else
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "HIGH_TRIGGER_LEVEL", cmdBuff, ref recStr);

                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    ushort daddr = 0x06;
                    ushort start = 0;
                    // The lookup passes channel -1 because the trigger level applies to the whole
                    // module.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x06; //write register
                        // Function 6 writes one register at 162 + hilo. A high level of 3.5 V
                        // gives "01 06 00 A3 00 23".
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}"
                            , io.netAddress, daddr,(byte)(162+hilo),(byte)((trigger2/256)&0xFF),(byte)((trigger2%256)&0xFF));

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
                    }
                    else
                    {
                        // The mapped write sends the scaled tenths value to start.
                        ret = ModFun.modWriteInt(io, ref p, start, trigger2);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads a trigger level and returns it in volts. hilo 0 is the low level and 1 the high
        /// level.
        /// </summary>
        public static short GetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, ref float trigger)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.HiLoStr[hilo] + "TRIGGER_LEVEL_VOLTAGE";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string trecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    if (hilo == 0)
                    {
                        // For address 0x01 this gives "$011L" or "$011H".
                        cmdStr = String.Format("${0:X2}1L", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}1H", io.netAddress);
                    }

                }
                else
                {
                    if (hilo == 0)
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}1L", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}1H", io.netAddress, io.slotLocate);
                    }
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    string chX = string.Empty;
                    if (hilo == 0)
                        chX = "LOW_TRIGGER_LEVEL";
                    else
                        chX = "HIGH_TRIGGER_LEVEL";

                    // The key matches the one the setter stores under for the same hilo.
                    trecStr = io.GetCmd(chX, ref index);
                    if (trecStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                        // For "241L3521F" characters 4 and 5 are "35", which rebuilds as "!0135".
                        recBuff = trecStr.Substring(4, 2);
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // Two decimal digits in tenths, so "35" reads back as 3.5.
                        trigger = Convert.ToSingle(recStr.Substring(3, 2), Var.provider) / 10;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string chX = string.Empty;
                            trecStr = string.Empty;
                            last = string.Empty;
                            // recBuff3 is the reply after "!AA".
                            string recBuff3 = recStr.Substring(3);
                            if (hilo == 0)
                            {
                                chX = "LOW_TRIGGER_LEVEL";
                                trecStr = io.GetCmd(chX, ref index);
                                // The low entry becomes "241L" + data + "21F", for example
                                // "241L3521F".
                                trecStr = "241L" + recBuff3 + "21F";
                                last = io.UpdateCmd(ref index, chX, trecStr);
                            }
                            else
                            {
                                chX = "HIGH_TRIGGER_LEVEL";
                                trecStr = io.GetCmd(chX, ref index);
                                trecStr = "241H" + recBuff3 + "21F";
                                last = io.UpdateCmd(ref index, chX, trecStr);
                            }

                            // The description uses trigger.ToString, which follows the current
                            // culture, unlike the parse above.
                            io.UpdateDescr(ref io, chX, trigger.ToString() + "V");
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                // daddr starts at 0. The default path sets function 3 itself.
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x03; //read register
                    // The default reads one register at 162 + hilo.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, daddr, (byte)(162 + hilo));

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {

                        // The register holds tenths, so 0x0023 gives 3.5.
                        ushort xy = (ushort)(respData[3] * 256 + respData[4]);
                        trigger = xy / 10f;
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    ushort Trigger = 0;
                    ret = ModFun.modReadInt(io, ref p, daddr, start, ref Trigger);
                    if (ret == 0)
                    {
                        trigger = Trigger / 10f;

                    }
                }
                // The description is updated even after a failed read.
                io.UpdateDescr(ref io, p.cmdName, trigger.ToString() + "V");
            }
            return ret;
        }

        /// <summary>
        /// Sets the signal width, sent as a 5-digit decimal. hilo 0 is low and 1 is high.
        /// </summary>
        public static short SetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, uint width) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p.cmdType = 11;
            // The name prefix comes from Var.HiLoStr, as for the trigger level.
            p.cmdName = Var.HiLoStr[hilo] + "SIGNAL_WIDTH";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        if (hilo == 0)
                        {
                            // The width goes out as 5 zero-padded decimal digits. 500 at address
                            // 0x01 gives "$010L00500", and widths above 99999 produce more digits.
                            cmdStr = String.Format("${0:X2}0L{1:D5}", io.netAddress, width);
                        }
                        else
                        {
                            cmdStr = String.Format("${0:X2}0H{1:D5}", io.netAddress, width);
                        }


                    }
                    else
                    {
                        if (hilo == 0)
                        {
                            cmdStr = String.Format("${0:X2}S{1:X1}0L{2:D5}", io.netAddress, io.slotLocate, width);
                        }
                        else
                        {
                            cmdStr = String.Format("${0:X2}S{1:X1}0H{2:D5}", io.netAddress, io.slotLocate, width);
                        }
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The low width is stored under LOW_LEVEL_MIN_WIDTH and the high under
                        // HIGH_LEVEL_MAX_WIDTH.
                        if (hilo == 0)
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "LOW_LEVEL_MIN_WIDTH", cmdBuff, ref recStr);
                        else
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "HIGH_LEVEL_MAX_WIDTH", cmdBuff, ref recStr);


                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // A live send replaces any list status.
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
                   //DIFFERENT ADDRESS
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x06; //write register
                        // Function 6 writes one register at 160 + hilo. A width of 500 gives data
                        // bytes 01 F4.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}"
                            , io.netAddress, daddr, (byte)(160 + hilo), (byte)((width / 256) & 0xFF), (byte)((width % 256) & 0xFF));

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
                    }
                    else
                    {
                        // The cast to short keeps only the low 16 bits, so the usable range is up
                        // to 65535.
                        ret = ModFun.modWriteInt(io, ref p, start, (short)width);
                    }

                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // Protocol values outside -1 to 3 give 13.
            return ret;
        }

        /// <summary>
        /// Reads the signal width as 5 decimal digits.
        /// </summary>
        public static short GetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, ref uint width)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.HiLoStr[hilo] + "SIGNAL_WIDTH";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string trecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    if (hilo == 0)
                    {
                        // For address 0x01 this gives "$010L" or "$010H".
                        cmdStr = String.Format("${0:X2}0L", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}0H", io.netAddress);
                    }

                }
                else
                {
                    if (hilo == 0)
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}0L", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}0H", io.netAddress, io.slotLocate);
                    }
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    string chX = string.Empty;
                    if (hilo == 0)
                        chX = "LOW_LEVEL_MIN_WIDTH";
                    else
                        chX = "HIGH_LEVEL_MAX_WIDTH";
                    // The key matches the one the setter used for the same hilo.
                    trecStr = io.GetCmd(chX, ref index);
                    if (trecStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                        // For "240L0050021F" characters 4 to 8 are "00500".
                        recBuff = trecStr.Substring(4, 5);
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }

                if (ret == 0)
                {

                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // Five decimal digits give the width, so "!0100500" gives 500.
                        width = Convert.ToUInt32(recStr.Substring(3, 5));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string chX = string.Empty;
                            trecStr = string.Empty;
                            last = string.Empty;
                            string recBuff3 = recStr.Substring(3);
                            if (hilo == 0)
                            {
                                chX = "LOW_LEVEL_MIN_WIDTH";
                                trecStr = io.GetCmd(chX, ref index);
                                // The stored body "0L"/"0H" matches the set command, so replaying
                                // this list entry restores the width.
                                trecStr = "240L" + recBuff3 + "21F";
                                last = io.UpdateCmd(ref index, chX, trecStr);
                            }
                            else
                            {
                                chX = "HIGH_LEVEL_MAX_WIDTH";
                                trecStr = io.GetCmd(chX, ref index);
                                trecStr = "240H" + recBuff3 + "21F";
                                last = io.UpdateCmd(ref index, chX, trecStr);
                            }
                            // The description adds an "ms" suffix to the decimal width.
                            io.UpdateDescr(ref io, chX, width.ToString() + "ms");
                        }

                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x03; //read register
                    // The default reads one register at 160 + hilo.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, daddr, (byte)(160 + hilo));

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {

                        // The register is big-endian, so 01 F4 gives 500.
                        width = (uint)respData[3] * 256 + respData[4];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    ushort Trigger = 0;
                    ret = ModFun.modReadInt(io, ref p, daddr, start, ref Trigger);
                    if (ret == 0)
                    {
                        width = (uint)Trigger;

                    }
                }
                // The description is updated even after a failed read.
                io.UpdateDescr(ref io, p.cmdName, width.ToString() + "ms");
            }
            return ret;
        }

        /*77和87的GATE-MODE*/
        /*Value: 0:Low active 1: High active 2: None*/
        public static short SetGateMode_CF(CIO io, ref CmdDebug p, short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p.cmdType = 11;
            // The caller's record is reused.
            p.cmdName = "GATE_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 and mode 1 this gives "$01A1". The slot form is
                        // "$01S3A1".
                        cmdStr = String.Format("${0:X2}A{1:X1}", io.netAddress, mode);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}A{2:X1}", io.netAddress, io.slotLocate, mode);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The mode is stored under GATE_MODE with body "A1" for that example.
                        string chX = "GATE_MODE";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    // 0x0F is function 15, which writes coils.
                    ushort daddr = 0x0F;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x0F; //write coil
                        // Coils 0x82-0x83 take the mode as a two-bit value.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 82 00 02 01 {2:X2}", io.netAddress, daddr, (byte)(mode & 0xFF));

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
                    }
                    else
                    {
                        // The mapped path writes the mode byte as two coils at start.
                        byte[] Dout = new Byte[1];
                        Dout[0] = (byte)mode;
                        short ch = 2;
                        ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the gate mode and uses it as the index into gateMode for the description.
        /// </summary>
        public static short GetGateMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string[] gateMode = { "Low Active", "High Active", "None" };
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;


            p.cmdType = 10;
            p.cmdName = "GATE_MODE";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string trecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    cmdStr = String.Format("${0:X2}A", io.netAddress);
                }
                else
                {
                    cmdStr = String.Format("${0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    string chX = "GATE_MODE";

                    trecStr = io.GetCmd(chX, ref index);
                    if (trecStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                        // For "24A121F" the character at position 3 is the mode, which rebuilds as
                        // "!011".
                        recBuff = trecStr.Substring(3, 1);
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // The mode is parsed as one decimal digit.
                        mode = Convert.ToInt16(recStr.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string chX = "GATE_MODE";
                            trecStr = io.GetCmd(chX, ref index);
                            recBuff = recStr.Substring(3);
                            // The entry is rebuilt as "24A" plus the reply data and "21F".
                            string recStr2 = "24A" + recBuff + "21F";
                            string did = io.UpdateCmd(ref index, chX, recStr2);
                            // gateMode has three names, so only modes 0-2 have a description.
                            io.UpdateDescr(ref io, chX, gateMode[mode]);
                        }
                        ret = 0;


                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x01; //read coil
                    // The default reads two coils from 0x82, the same coils the setter writes.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 82 00 02", io.netAddress, daddr);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        mode = respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    byte[] retB = new Byte[1];
                    short len = 2;
                    ret = ModFun.modReadCoils(io, ref p, daddr, start, len, 1, retB);
                    if (ret == 0)
                    {
                        mode = retB[0];
                    }

                }
                // The description indexes gateMode with mode as it stands, which after a failed
                // read is the caller's value.
                io.UpdateDescr(ref io, p.cmdName, gateMode[mode]);
            }
            return ret;
        }
        /*77或87的低通(LPF)濾波*/
        public static short SetFilterStatus_CF(CIO io, ref CmdDebug p, short status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            // The caller's record is reused.
            p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        if (io.module.cfCh == 8)
                        {
                            // 8-channel modules take a two-digit mask. 0x0F at address 0x01 gives
                            // "$0140F".
                            cmdStr = String.Format("${0:X2}4{1:X2}", io.netAddress, status);
                        }
                        else
                        {
                            // Other direct modules take one digit, as in "$0141".
                            cmdStr = String.Format("${0:X2}4{1:X1}", io.netAddress, status);
                        }

                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}4{2:X1}", io.netAddress, io.slotLocate, status);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The state is stored under FILTER_STATUS, the key the getter reads.
                        string chX = "FILTER_STATUS";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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

                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x00;
                        if (io.module.ID == "7084")
                        {
                            daddr = 0x0F;  //W C
                            start = 896;
                            // cntr is cfCh as a byte. For 8 channels and mask 0x0F the frame is
                            // "01 0F 03 80 00 08 01 0F".
                            byte cntr = (byte)io.module.cfCh;
                            byte status1 = 1;

                            // The 7084 writes cfCh coils from 896 with one data byte, the mask.
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}"
                                , io.netAddress, daddr, start / 256, start % 256, cntr / 256, cntr % 256, status1,status);
                        }
                        else
                        {
                            // Other modules switch the single coil 0x8A, FF00 for on and 0000 for
                            // off.
                            daddr = 0x05; //w s
                            if (status == 0)
                                p.cmd = String.Format("{0:X2} {1:X2} 00 8A 00 00", io.netAddress, daddr);
                            else
                                p.cmd = String.Format("{0:X2} {1:X2} 00 8A FF 00", io.netAddress, daddr);
                        }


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
                    }
                    else
                    {
                        // The mapped 7084 path writes cfCh coils from start with the mask byte.
                        if (io.module.ID == "7084")
                        {
                            byte[] Dout = new Byte[1];
                            Dout[0] = (byte)status;
                            short ch = (short)io.module.cfCh;
                            ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                        }
                        else
                        {        
                            // Other modules on the mapped path write one coil at start.
                            daddr = 0x05;
                            if (status == 0)
                                ret = ModFun.modWriteSingleCoil(io, ref p, start, false);
                            else
                                ret = ModFun.modWriteSingleCoil(io, ref p, start, true);
                        }
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // Protocol values outside -1 to 3 give 13.
            return ret;
        }

        /// <summary>
        /// Reads the filter enable state, two hex digits on 8-channel modules and otherwise one
        /// decimal digit.
        /// </summary>
        public static short GetFilterStatus_CF(CIO io, ref CmdDebug p, ref short status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string trecStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 this gives "$014". The slot form is "$01S34".
                    cmdStr = String.Format("${0:X2}4", io.netAddress);
                }
                else
                {
                    cmdStr = String.Format("${0:X2}S{1:X1}4", io.netAddress, io.slotLocate);
                }

                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    string chX = "FILTER_STATUS";
                    trecStr = io.GetCmd(chX, ref index);
                    if (trecStr == string.Empty || index < 0)
                    {
                        ret = (short)((short)15); // IP NOT found
                    }
                    else
                    {
                        last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();

                        // The stored entry is "244" + data + "21F", with two data digits on
                        // 8-channel modules and one otherwise.
                        if (io.module.cfCh == 8)
                            recBuff = trecStr.Substring(3, 2);
                        else
                            recBuff = trecStr.Substring(3, 1);
                        recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                }
                if (ret == 0)
                {

                    p.responseTime = respTime;
                    p.rec = recStr;
                    if (recStr[0] == '!')
                    {
                        // "!010F" gives 15 on an 8-channel module. Other modules parse one decimal
                        // digit.
                        if (io.module.cfCh == 8)
                            status = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        else
                            status = Convert.ToInt16(recStr.Substring(3, 1));

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string chX = "FILTER_STATUS";
                            trecStr = io.GetCmd(chX, ref index);
                            recBuff = recStr.Substring(3);
                            // The entry is rebuilt as "244" plus the reply data and "21F".
                            recStr = "244" + recBuff + "21F";
                            string did = io.UpdateCmd(ref index, chX, recStr);
                            io.UpdateDescr(ref io, chX, status.ToString("X2") + "h");
                        }

                        ret = 0;


                    }
                    else
                    {
                        ret = 12;
                    }
                }

            }
            else
            {
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    if (io.module.ID == "7084")
                    {
                        // The 7084 default reads cfCh coils from 896 (0x380) with function 1.
                        daddr = 0x01;  
                        start = 896;
                        
                        Int16 Len = io.module.cfCh;

                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, Len / 256, Len % 256);
                    }
                    else
                    {
                        daddr = 0x01; //R C
                        // Other modules read the one coil at 0x8A.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 8A 00 01", io.netAddress, daddr);
                    }


                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        // Only the first data byte is kept, which holds up to 8 coils.
                        status = respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }
                }
                else
                {
                    byte[] retB = new Byte[1];
                    short len = 1;
                    // The 7084 reads cfCh coils and other modules read one.
                    if (io.module.ID == "7084")
                    {
                        len = (short)io.module.cfCh;
                    }
                    else
                        len = 1;
                    ret = ModFun.modReadCoils(io, ref p, daddr, start, len, 1, retB);
                    if (ret == 0)
                    {
                        status = retB[0];
                    }

                }
                // The description is updated even after a failed read.
                io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");
            }
            return ret;
        }
        /// <summary>
        /// Sets the frequency gate time. This exists on the Modbus path only, as coil 0x8D.
        /// </summary>
        public static short SetFreqGateTime_CF(CIO io, ref CmdDebug p, short gateTimeType)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            // The caller's record is reused.
            p.cmdName = "FREQ_GATE_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // DCON has no command for this setting, so 13 is returned without sending.
                    ret = 13; // CF functions 未正確執行
                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x05; //write coil
                        // A gateTimeType of 0 turns coil 0x8D off and any other value turns it on.
                        if(gateTimeType == 0)
                            p.cmd = String.Format("{0:X2} {1:X2} 00 8D 00 00", io.netAddress, daddr);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 00 8D FF 00", io.netAddress, daddr);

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
                    }
                    else
                    {
                        // The mapped path writes the single coil at start the same way.
                        if(gateTimeType == 0)
                            ret = ModFun.modWriteSingleCoil(io, ref p, start, false);
                        else
                            ret = ModFun.modWriteSingleCoil(io, ref p, start, true);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the gate-time coil. DCON returns 13.
        /// </summary>
        public static short GetFreqGateTime_CF(CIO io, ref CmdDebug p, ref short gateTimeType)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            

            p.cmdType = 10;
            p.cmdName = "FREQ_GATE_TIME";

            if (io.useProtocol < 1)
            {
                // DCON gets 13 and the output is left unchanged.
                ret = 13; // CF functions 未正確執行
            }
            else
            {
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x01; //read coil
                    // The default reads the one coil at 0x8D.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 8D 00 01", io.netAddress, daddr);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        gateTimeType = respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    byte[] retB = new Byte[1];
                    short len = 1;
                    ret = ModFun.modReadCoils(io, ref p, daddr, start, len, 1, retB);
                    if (ret == 0)
                    {
                        gateTimeType = retB[0];
                    }

                }
                // The description is the raw number, updated even after a failed read.
                io.UpdateDescr(ref io, p.cmdName,gateTimeType.ToString());
            }
            return ret;
        }


        /// <summary>
        /// Sets the LED mode. Only directly attached modules accept the DCON form.
        /// </summary>
        public static short SetLEDMode_CF(CIO io, ref CmdDebug p, short mode) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "LED_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 and mode 1 this gives "$0181".
                        cmdStr = String.Format("${0:X2}8{1:X1}", io.netAddress, mode);
                    }
                    else
                    {
                        // Slot modules return 13 before p.cmd is set.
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
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x05; //write coil
                        // Coil 0x8E is off for mode 0 and on otherwise. The DCON form sends the
                        // mode digit as given.
                        if (mode == 0)
                            p.cmd = String.Format("{0:X2} {1:X2} 00 8E 00 00", io.netAddress, daddr);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 00 8E FF 00", io.netAddress, daddr);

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
                    }
                    else
                    {
                        if (mode == 0)
                            ret = ModFun.modWriteSingleCoil(io, ref p, start, false);
                        else
                            ret = ModFun.modWriteSingleCoil(io, ref p, start, true);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            // The DCON path has no offline list step and always sends.
            return ret;
        }

        /// <summary>
        /// Reads the LED mode as one decimal digit over DCON or as coil 0x8E over Modbus. No
        /// description is updated.
        /// </summary>
        public static short GetLEDMode_CF(CIO io, ref CmdDebug p, ref short mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            


            p.cmdType = 10;
            p.cmdName = "LED_MODE";
            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 this gives "$018".
                    cmdStr = String.Format("${0:X2}8", io.netAddress);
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
                    if (recStr[0] == '!')
                    {
                        // The mode is parsed as one decimal digit after "!AA".
                        mode = Convert.ToInt16(recStr.Substring(3, 1));
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else
            {
                ushort daddr = 0x00;
                ushort start = 0;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    daddr = 0x01; //read coil
                    // The default reads the one coil at 0x8E.
                    p.cmd = String.Format("{0:X2} {1:X2} 00 8E 00 01", io.netAddress, daddr);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        mode = respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret = 0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    byte[] retB = new Byte[1];
                    short len = 1;
                    ret = ModFun.modReadCoils(io, ref p, daddr, start, len, 1, retB);
                    if (ret == 0)
                    {
                        mode = retB[0];
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// Sends LED display data as given, with no length or format check here.
        /// </summary>
        public static short SetLEDData_CF(CIO io, ref CmdDebug p, string data) // modbus don't support
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // data follows the "9" unchanged, so "1234" at address 0x01 gives
                        // "$0191234".
                        cmdStr = String.Format("${0:X2}9{1}", io.netAddress, data);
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
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Modbus values give 13. Other unknown values match no case, so ret stays 0.
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }



        /// <summary>
        /// Reads the LED data from a directly attached module. Modbus gets 13.
        /// </summary>
        public static short GetLEDData_CF(CIO io, ref CmdDebug p, ref short ledData)  // modbus don't support
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            
            p.cmdType = 10;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "$019".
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
        /// Sets the frequency mode as two hex digits, one bit per channel on the Modbus side.
        /// </summary>
        public static short SetFreqMode_CF(CIO io, ref CmdDebug p, short freqMode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "FREQ_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // The direct form uses the '@' prefix and FH. Mode 0x03 at address 0x01
                        // gives "@01FH03".
                        cmdStr = String.Format("@{0:X2}FH{1:X2}", io.netAddress, freqMode);
                    }
                    else
                    {
                        // The slot form starts with '$', as in "$01S3FH03".
                        cmdStr = String.Format("${0:X2}S{1:X1}FH{2:X2}", io.netAddress,io.slotLocate, freqMode);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The mode is stored under MODULE_FREQMODE.
                        string chX = "MODULE_FREQMODE";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x0F; //write coils
                        // Frequency mode coils start at 832, one per channel, written with
                        // function 15.
                        start = 832;
                        short ch = io.module.cfCh;
                        byte status1 = 1;
                        // For 8 channels and mode 0x03 the frame is "01 0F 03 40 00 08 01 03",
                        // since 832 is 0x340.
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256, status1, freqMode);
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
                    }
                    else
                    {
                        // The mapped path writes the mode byte as cfCh coils from start.
                        byte[] Dout = new Byte[1];
                        Dout[0] = (byte)freqMode;
                        short ch = io.module.cfCh;
                        ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the frequency mode mask. The descriptions show it as two hex digits with an h
        /// suffix.
        /// </summary>
        public static short GetFreqMode_CF(CIO io, ref CmdDebug p, ref short freqMode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            // Index 0 is Normal and index 1 High Speed.
            string[] freqModeStr = { "Normal", "High Speed" };
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;


            p.cmdType = 10;
            p.cmdName = "FREQ_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:

                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "@01FH".
                        cmdStr = String.Format("@{0:X2}FH", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}H", io.netAddress,io.slotLocate);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        string chX = "MODULE_FREQMODE";
                        trecStr = io.GetCmd(chX, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "40FH0321F" characters 4 and 5 are "03", which rebuilds as
                            // "!0103".
                            recBuff = trecStr.Substring(4, 2);
                            recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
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
                        else
                        {
                            // Two hex digits give the mask.
                            freqMode = Convert.ToInt16(recStr.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string chX = "MODULE_FREQMODE";
                                trecStr = io.GetCmd(chX, ref index);
                                recBuff = recStr.Substring(3);
                                // The entry is rebuilt as "40FH" plus the reply data and "21F".
                                recStr = "40FH" + recBuff + "21F";
                                string did = io.UpdateCmd(ref index, chX, recStr);
                                io.UpdateDescr(ref io, chX, freqMode.ToString("X2")+"h");
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x01; //read coil
                        // The default reads cfCh coils from 832, the coils the setter writes.
                        start = 832;
                        short ch = (short)io.module.cfCh;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            freqMode = respData[3];
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        byte[] retB = new Byte[1];
                        short ch = (short)io.module.cfCh;
                        ret = ModFun.modReadCoils(io, ref p, daddr, start, ch, 1, retB);
                        if (ret == 0)
                        {
                            freqMode = retB[0];
                        }
                    }
                    // The description is updated even after a failed read.
                    io.UpdateDescr(ref io, p.cmdName, freqMode.ToString("X2")+"h");
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Sets the frequency timeout as two hex digits (DCON) or register 160 (Modbus).
        /// </summary>
        public static short SetFreqTimeout_CF(CIO io, ref CmdDebug p, short freqTimeout)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "FREQ_TIMEOUT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // A timeout of 10 at address 0x01 gives "@01FT0A".
                        cmdStr = String.Format("@{0:X2}FT{1:X2}", io.netAddress, freqTimeout);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}FT{2:X2}", io.netAddress,io.slotLocate, freqTimeout);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The timeout is stored under MODULE_FREQTIMEOUT.
                        string chX = "MODULE_FREQTIMEOUT";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x06; //write register
                        ushort freqTO = 160;
                        // Function 6 writes register 160 (0xA0). A timeout of 10 gives "01 06 00
                        // A0 00 0A".
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, freqTO / 256, freqTO % 256, freqTimeout / 256, freqTimeout % 256);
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
                    }
                    else
                    {
                        // The mapped path writes the value as one register at start.
                        ret = ModFun.modWriteInt(io, ref p, start, freqTimeout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the frequency timeout as two hex digits over DCON or as one register over Modbus.
        /// </summary>
        public static short GetFreqTimeout_CF(CIO io, ref CmdDebug p, ref short freqTimeout)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;


            p.cmdType = 10;
            p.cmdName = "FREQ_TIMEOUT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:

                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "@01FT".
                        cmdStr = String.Format("@{0:X2}FT", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}FT", io.netAddress,io.slotLocate);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        string chX = "MODULE_FREQTIMEOUT";
                        trecStr = io.GetCmd(chX, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "40FT0A21F" characters 4 and 5 are "0A", which gives 10.
                            recBuff = trecStr.Substring(4, 2);
                            recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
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
                        else
                        {
                            // The reply carries two hex digits.
                            freqTimeout = Convert.ToInt16(recStr.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string chX = "MODULE_FREQTIMEOUT";
                                trecStr = io.GetCmd(chX, ref index);
                                recBuff = recStr.Substring(3);
                                // The entry is rebuilt as "40FT" plus the reply data and "21F".
                                recStr = "40FT" + recBuff + "21F";
                                string did = io.UpdateCmd(ref index, chX, recStr);
                                io.UpdateDescr(ref io, chX,freqTimeout.ToString());
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x03; //read register
                        // The default reads register 0xA0 with function 3.
                        start = 0xA0;
                        ushort ch = 1;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            // The register is big-endian. Values above 32767 turn negative through
                            // the short cast.
                            freqTimeout = (short)(respData[3] * 256 + respData[4]);
                            
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        ushort Fto = 0;
                        ret = ModFun.modReadInt(io, ref p, daddr, start, ref Fto);
                        if (ret == 0)
                        {
                            freqTimeout = (short)Fto;
                        }
                    }
                    // The description is the decimal value, updated even after a failed read.
                    io.UpdateDescr(ref io, p.cmdName, freqTimeout.ToString());
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Sets the input inversion mask, one bit per channel.
        /// </summary>
        public static short SetXOR_CF(CIO io, ref CmdDebug p, short xor) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "CF_XOR";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // A mask of 0x05 at address 0x01 gives "$01X05".
                        cmdStr = String.Format("${0:X2}X{1:X2}", io.netAddress, xor);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}X{2:X2}", io.netAddress, io.slotLocate, xor);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The mask is stored under MODULE_XOR.
                        string chX = "MODULE_XOR";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x0F; //write coils
                        // XOR coils start at 928, one per channel.
                        start = 928;
                        // For 8 channels and mask 0x05 the frame is "01 0F 03 A0 00 08 01 05",
                        // since 928 is 0x3A0.
                        short ch = io.module.cfCh; byte sA = 1;byte idx=(byte)xor;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256, sA , idx);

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
                    }
                    else
                    {
                        // The mapped path writes the mask byte as cfCh coils from start.
                        byte[] Dout = new Byte[1];
                        Dout[0] = (byte)xor;
                        short ch = io.module.cfCh;
                        ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Reads the input inversion mask, two hex digits over DCON or cfCh coils over Modbus.
        /// </summary>
        public static short GetXOR_CF(CIO io, ref CmdDebug p, ref short xor)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = "CF_XOR";

            switch (io.useProtocol)
            {
                case -1:
                case 0:

                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "$01X".
                        cmdStr = String.Format("${0:X2}X", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}X", io.netAddress, io.slotLocate);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        string chX = "MODULE_XOR";
                        trecStr = io.GetCmd(chX, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "24X0521F" characters 3 and 4 are "05".
                            recBuff = trecStr.Substring(3, 2);
                            recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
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
                        else
                        {
                            // Two hex digits give the mask.
                            xor = Convert.ToInt16(recStr.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string chX = "MODULE_XOR";
                                trecStr = io.GetCmd(chX, ref index);
                                recBuff = recStr.Substring(3);
                                // The entry is rebuilt as "24X" plus the reply data and "21F".
                                recStr = "24X" + recBuff + "21F";
                                string did = io.UpdateCmd(ref index, chX, recStr);
                                io.UpdateDescr(ref io, chX, xor.ToString("X2")+"h");
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x01; //read coil
                        // The default reads cfCh coils from 928.
                        start = 928;
                        short ch = io.module.cfCh;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            xor = respData[3];
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        byte[] retB = new Byte[1];
                        short ch = io.module.cfCh;
                        ret = ModFun.modReadCoils(io, ref p, daddr, start, ch, 1, retB);
                        if (ret == 0)
                        {
                            xor = retB[0];
                        }
                    }
                    // The description is updated even after a failed read.
                    io.UpdateDescr(ref io, p.cmdName, xor.ToString("X2")+"h");
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }



        /// <summary>
        /// Sets whether counting stops on overflow, one bit per channel.
        /// </summary>
        public static short SetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, short ovf) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "STOP_ON_OVERFLOW";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // A mask of 0xFF at address 0x01 gives "@01SCFF".
                        cmdStr = String.Format("@{0:X2}SC{1:X2}", io.netAddress, ovf);
                    }
                    else
                    {
                        // The slot form starts with '$', as in "$01S3SCFF".
                        cmdStr = String.Format("${0:X2}S{1:X1}SC{2:X2}", io.netAddress, io.slotLocate, ovf);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The mask is stored under MODULE_STOPONOVERFLOW.
                        string chX = "MODULE_STOPONOVERFLOW";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x0F; //write coils
                        // Stop-on-overflow coils start at 864, one per channel.
                        start = 864;
                        short ch = io.module.cfCh; byte sA = 1; byte idx = (byte)ovf;
                        // For 8 channels and mask 0xFF the frame is "01 0F 03 60 00 08 01 FF",
                        // since 864 is 0x360.
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256, sA, idx);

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
                    }
                    else
                    {
                        // The mapped path writes the mask byte as cfCh coils from start.
                        byte[] Dout = new Byte[1];
                        Dout[0] = (byte)ovf;
                        short ch = io.module.cfCh;
                        ret = ModFun.modWriteCoils(io, ref p, start, ch, 1, Dout);
                    }
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the stop-on-overflow mask, two hex digits over DCON or cfCh coils over Modbus.
        /// </summary>
        public static short GetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, ref short ovf)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = "STOP_ON_OVERFLOW";

            switch (io.useProtocol)
            {
                case -1:
                case 0:

                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For address 0x01 this gives "@01SC".
                        cmdStr = String.Format("@{0:X2}SC", io.netAddress);
                    }
                    else
                    {
                        cmdStr = String.Format("@{0:X2}S{1:X1}SC", io.netAddress, io.slotLocate);
                    }

                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        string chX = "MODULE_STOPONOVERFLOW";
                        trecStr = io.GetCmd(chX, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "40SCFF21F" characters 4 and 5 are "FF".
                            recBuff = trecStr.Substring(4, 2);
                            recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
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
                        else
                        {
                            // Two hex digits give the mask.
                            ovf = Convert.ToInt16(recStr.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string chX = "MODULE_STOPONOVERFLOW";
                                trecStr = io.GetCmd(chX, ref index);
                                recBuff = recStr.Substring(3);
                                // The entry is rebuilt as "40SC" plus the reply data and "21F".
                                recStr = "40SC" + recBuff + "21F";
                                string did = io.UpdateCmd(ref index, chX, recStr);
                                io.UpdateDescr(ref io, chX, ovf.ToString("X2")+"h");
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x01; //read coil
                        // The default reads cfCh coils from 864.
                        start = 864;
                        short ch = io.module.cfCh;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, ch / 256, ch % 256);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            ovf = respData[3];
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        byte[] retB = new Byte[1];
                        short ch = io.module.cfCh;
                        ret = ModFun.modReadCoils(io, ref p, daddr, start, ch, 1, retB);
                        if (ret == 0)
                        {
                            ovf = retB[0];
                        }
                    }

                    // The description is updated even after a failed read.
                    io.UpdateDescr(ref io, p.cmdName, ovf.ToString("X2")+"h");
                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /*77或87的低通(LPF)濾波ms*/
        public static short SetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, int filter)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            // The debug name is "CH{n}_LOW_PASS_FILTER", while the list key below is
            // "CH{n}_LOWPASS_FILTERTIME".
            p.cmdName = "CH" + chIndex.ToString() + "_LOW_PASS_FILTER";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // Channel 1 and filter 100 at address 0x01 give "$010100100". D5 pads the
                        // filter to five digits.
                        cmdStr = String.Format("${0:X2}0{1:X1}{2:D5}", io.netAddress, chIndex, filter);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}0{3:D5}", io.netAddress, io.slotLocate, chIndex, filter);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        string chX = string.Empty;
                        // The key matches the one GetLowPassFilter_CF reads back.
                        chX = "CH" + chIndex.ToString() + "_LOWPASS_FILTERTIME";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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
                    //DIFFERENT ADDRESS
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x06; //write register
                        start = 0xA1;
                        // Channels share filter registers in pairs: 0-1 use 0xA1, 2-3 use 0xA2 and
                        // 4-7 use 0xA3. Writing one channel also changes its partner.
                        switch (chIndex)
                        {
                            case 0:
                            case 1:
                                start = 0xA1;
                                break;
                            case 2:
                            case 3:
                                start = 0xA2;
                                break;
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                start = 0xA3;
                                break;
                        }
                        // A chIndex outside 0 to 7 keeps register 0xA1. Channel 3 with filter 100
                        // gives "01 06 00 A2 00 64".
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, filter / 256, filter % 256);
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
                    }
                    else
                    {
                        // The mapped write keeps only the low 16 bits of filter.
                        ret = ModFun.modWriteInt(io, ref p, start, (short)filter);
                    }

                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads a channel's filter time, 5 decimal digits over DCON or one register over Modbus.
        /// </summary>
        public static short GetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, ref int filter) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex)+"LOW_PASS_FILTER";
            // recStr first holds the name, and is later reused for the list key and then the
            // reply.
            recStr = Var.CHStr(chIndex) + "LOW_PASS_FILTER";

            

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        cmdStr = String.Format("${0:X2}0{1:X1}", io.netAddress,chIndex);
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}0", io.netAddress, io.slotLocate, chIndex);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        
                        // The key is "CH{n}_LOWPASS_FILTERTIME", matching the setter.
                        recStr = String.Format("CH{0}_LOWPASS_FILTERTIME",chIndex);
                        trecStr = io.GetCmd(recStr, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "2401" + "00100" + "21F" characters 4 to 8 are "00100".
                            recBuff = trecStr.Substring(4, 5);
                            recStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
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
                        else
                        {
                            // Parsed as ushort, so a value above 65535 in the 5 digits throws.
                            filter = Convert.ToUInt16(recStr.Substring(3, 5));
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                string chX = String.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
                                trecStr = io.GetCmd(chX, ref index);
                                recBuff = recStr.Substring(3);
                                // The entry is rebuilt as "240" + channel + reply data + "21F".
                                trecStr = "240"+chIndex.ToString()+recBuff + "21F";
                                string did = io.UpdateCmd(ref index, chX, trecStr);
                                io.UpdateDescr(ref io, chX, filter.ToString());
                            }
                            ret = 0;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort daddr = 0x00;
                    ushort start = 0;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref daddr, ref start))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        daddr = 0x03; //read register
                        // The default uses the same shared register pairs as the write.
                        start = 0xA1;
                        switch (chIndex)
                        {
                            case 0:
                            case 1:
                                start = 0xA1;
                                break;
                            case 2:
                            case 3:
                                start = 0xA2;
                                break;
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                start = 0xA3;
                                break;
                        }
                        ushort count = 1;
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, daddr, start / 256, start % 256, count / 256, count % 256);

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] respData = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                        if (ret == 0)
                        {
                            // The value passes through a short, so 0xFFFF is stored as -1.
                            filter = (short)(respData[3] * 256 + respData[4]);
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                            ret = 0; // succeed
                        }
                        else
                        {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(respData, size);
                        }
                    }
                    else
                    {
                        ushort Filter = 0;
                        ret = ModFun.modReadInt(io, ref p, daddr, start, ref Filter);
                        if (ret == 0)
                        {
                            // The mapped value goes through the same short cast.
                            filter = (short)Filter;

                        }
                    }
                    // The description is updated even after a failed read.
                    io.UpdateDescr(ref io, p.cmdName, filter.ToString());
                    break;
                default:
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
            // p's type and name are left as the caller set them.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        return 13; // not supported
                    }
                    else
                    {
                        // For address 0x01 and slot 3 this gives "$01S3XR".
                        cmdStr = String.Format("${0:X2}S{1:X1}XR", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    // There is no offline check or list step, so the command is always sent.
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


            p.cmdType = 11;
            // The name carries the Var.CHStr prefix, and the list key below uses
            // "CH{n}_ENCODER_MODE".
            p.cmdName = Var.CHStr(chIndex) + "ENCODER_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // Channel 1 and mode 2 at address 0x01 give "$01D12".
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
                        // cmdBuff2 is the prefix code, "24" for '$'.
                        string cmdBuff2 = String.Format("{0:X2}", Convert.ToByte(cmdStr[0]));
                        string chX = "CH" + chIndex.ToString() + "_ENCODER_MODE";
                        io.SetCmd(ref index, cmdBuff2, chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // A live send replaces any list status.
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
        /// Sends the broadcast "#**". The 20 ms delay is set on io before the send.
        /// </summary>
        public static short SetSync(CIO io, ref CmdDebug p)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            // cmdType 255 marks the broadcast.
            p.cmdType = 255;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        cmdStr = String.Format("#**");
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = cmdStr;
                    // delayTime stays set to 20 on io after this method returns.
                    io.delayTime = 20;
                    // The reply is not examined, so ret is only the transport status.
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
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
            p.cmdType = 10;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        return 13;
                    }
                    else
                    {
                        // For address 0x01 and slot 3 this gives "$01S3W".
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
                            // Five decimal digits are parsed, and values above 65535 make
                            // Convert.ToUInt16 throw.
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
        /// Reads a slot channel's Z index state, one decimal digit.
        /// </summary>
        public static short Get93ZIndex(CIO io, ref CmdDebug p, short chIndex, ref short status) 
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            p.cmdType = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        return 13;
                    }
                    else
                    {
                        // For address 0x01, slot 3 and channel 2 this gives "$01S3C2Z".
                        cmdStr = String.Format("${0:X2}S{1:X1}C{2:X1}Z", io.netAddress, io.slotLocate, chIndex);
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
                            // The state is parsed as one decimal digit after "!AA".
                            status = Convert.ToInt16(recStr.Substring(3, 1));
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
            // encMode names modes 0 to 3.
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
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // The direct form is "$AAS" plus the channel, for example "$01S1". For
                        // slot modules the command stays empty.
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
                                // For "24D1" + mode + "21F" the character at position 4 is the
                                // mode.
                                recBuff = recStr.Substring(4, 1);
                                // A trailing "0" stands in for the status nibble, which the list
                                // does not store.
                                trecStr = String.Format("{0}{1:X2}{2}0", last, io.netAddress, recBuff);
                                ret = 0;

                            }
                        }
                        else
                        {
                            // Channels 3 and above get "!0100", which parses as mode 0 and status
                            // 0.
                            trecStr = "!0100";
                            ret = 0;
                        }
                        if (ret != 15) ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        // Online, the live reply replaces the list-derived text.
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
                            // Mode and status are one hex digit each, so "!0131" gives mode 3 and
                            // status 1.
                            encoderM = Convert.ToUInt32(trecStr.Substring(3, 1),16);
                            // Each nibble goes to toBinary with a width of 4 and the caller's
                            // array.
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
                                    // The entry is rebuilt as "24D" + channel + mode + "21F".
                                    recStr = "24D"+chIndex.ToString() + recBuff + "21F";
                                    string did = io.UpdateCmd(ref index, recStr2, recStr);
                                    // The description reads, for example, "Mode 3h,Status 1h".
                                    recStr = "Mode " + encoderM.ToString("X") + "h,Status " + encoderStatus.ToString("X") + "h";
                                    io.UpdateDescr(ref io, recStr2, recStr);
                                    io.module.piPattern[chIndex].UseHexFormat = true;
                                    // TypeCode and TypeDesc change only when the list update runs
                                    // for channels below 3.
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


        /// <summary>
        /// Reads the input inversion mask and filter mask together. DCON returns both in one reply;
        /// Modbus needs two reads.
        /// </summary>
        public static short ReadDI_XOR_LPF(CIO io, ref CmdDebug p,ref uint diXOR,ref uint diLPF, byte[] diXORBit,byte[] diLPFBit)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p.cmdType = -1;
            // The caller's record is reused on the DCON path.
            p.cmdName = "DI_XOR_LOW_PASS_FILTER";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)  // directly RS-485
                {
                    // For address 0x01 this gives "@01DI". For slot modules the command stays
                    // empty.
                    cmdStr = String.Format("@{0:X2}DI", io.netAddress);
                }
                p.cmd = cmdStr;
                if (io.isOffline == true)
                {
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        ret = 0;
                        // An offline list gives an all-zero reply. Without one, the same
                        // all-zero reply is used.
                        recStr = "!010000";
                    }
                    else
                    {
                        recStr = "!010000";
                    }
                }
                else
                {
                    // Online, ret is the transport status.
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                }
                if (ret == 0)
                {
                    p.responseTime = respTime;
                    p.rec = recStr;
                    // Slot modules skip parsing, so diXOR and diLPF keep their incoming values
                    // before being spread into bits.
                    if (io.module.moduleType == -1)
                    {
                        if (recStr[0] == '!')
                        {
                            // "!010F03" gives an inversion mask of 0x0F and a filter mask of 0x03.
                            diXOR = Convert.ToUInt32(recStr.Substring(3, 2), 16);
                            diLPF = Convert.ToUInt32(recStr.Substring(5, 2), 16);
                            ret = 0;
                        }
                        else
                            return 12; // MODULE DID NOT response let it return later
                    }
                    // Both masks are spread over cfCh entries.
                    Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                    Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                }
                return ret;
            }
            else
            {
                // Each of the two Modbus reads gets its own record, so only the second stays in p.
                p = new CmdDebug("");
                p.cmdName = "CF_DI_XOR";
                p.cmdType = -1;
                // funcAddr 1 and xtype 32 are the values passed into GetModbusCmd.
                ushort funcAddr=1,xtype=32;string xpara=string.Empty;
                ushort count = 1;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = 0x01;
                    // The default inversion coils start at 32 and the filter coils below at 40.
                    xtype = 32; // default ,for 7084
                    // The default reads one coil from 32, giving "01 01 00 20 00 01" at address
                    // 0x01.
                    p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, funcAddr, xtype / 256, xtype% 256, count / 256, count % 256);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        diXOR =respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret =0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    byte[] retB = new Byte[1];
                    // The mapped path reads cfCh coils into one byte.
                    ret = ModFun.modReadCoils(io, ref p, funcAddr, xtype, io.module.cfCh, 1, retB);
                    if (ret == 0)
                    {
                        diXOR = retB[0];
                        ret = 0;
                    }
                }



                // ICF_DI_LOW_PASS_FILTER 
                short xorRet = ret;
                // funcAddr is reset too, so the second read does not inherit the first mapping.
                funcAddr = 0x01;
                // Reset before the second lookup so the first read's mapping does not carry over.
                xtype=40; // default ,for 7084
                count = 1;

                // The filter read is logged under its own name.
                p = new CmdDebug("");
                p.cmdName = "CF_DI_LOW_PASS_FILTER";
                p.cmdType = -1;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funcAddr, ref xtype))
                {// not supported
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // use default
                    funcAddr = 0x01;
                    xtype = 40; // default ,for 7084
                    // The default reads one coil from 40 (0x28).
                    p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}"
                            , io.netAddress, funcAddr, xtype / 256, xtype % 256, count / 256, count % 256);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] respData = new byte[1024];
                    ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref size, respData, ref respTime);
                    if (ret == 0)
                    {
                        diLPF = respData[3];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                        ret =0; // succeed
                    }
                    else
                    {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(respData, size);
                    }

                }
                else
                {
                    byte [] retB = new Byte[1];
                    ret = ModFun.modReadCoils(io, ref p, funcAddr, xtype, io.module.cfCh, 1, retB);
                    if (ret == 0)
                    {
                        diLPF = retB[0];
                        ret = 0;
                    }
                }
                // Both masks are spread even after a failed read.
                Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
                Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
                // An error from the inversion read takes precedence. Otherwise the filter read's
                // status is returned.
                return xorRet != 0 ? xorRet : ret;
            }
        }

        /// <summary>
        /// Enables battery backup. Over Modbus the coil count is aoCh when the module has analog
        /// outputs, otherwise cfCh.
        /// </summary>
        public static short EnableBatteryBackup_CF(CIO io, ref CmdDebug p, short status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = "BATTERY_BACKUP_STATUS";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // Status 0x01 at address 0x01 gives "@01BB01". For slot modules the
                        // command stays empty.
                        cmdStr = String.Format("@{0:X2}BB{1:X2}", io.netAddress, status);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        // The state is stored under BATTERY_BACKUP_STATUS.
                        string chX = "BATTERY_BACKUP_STATUS";
                        io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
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

                    // Function 15 writes coils from 768.
                    ushort funcAddr = 0x0F; 
                    ushort xtype = 768; 
                    string xpara = string.Empty;

                    // A failed lookup only restores the defaults, and the write below goes through
                    // modWriteCoils either way.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funcAddr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default                
                        funcAddr = 0x0F;
                        xtype = 768; 
                    }
                    short ch = io.module.cfCh;
                    byte[] Dout = new Byte[1];
                    Dout[0] = (byte)status;
                    // The coil count follows aoCh when it is positive.
                    if (io.module.aoCh > 0)
                        ret = ModFun.modWriteCoils(io, ref p, xtype, io.module.aoCh, 1, Dout);
                    else
                        ret = ModFun.modWriteCoils(io, ref p, xtype, io.module.cfCh, 1, Dout);
                    if (ret == 0)
                    {
                        ret = 0;
                    }
   
                    break;

                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the battery backup state, two hex digits after "!AA".
        /// </summary>
        public static short GetBatteryBackup_CF(CIO io, ref CmdDebug p, ref int status)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            int index = -1;
            string last = string.Empty;
            string recBuff = string.Empty;
            string recStr = string.Empty;
            string xrecStr = string.Empty;

            p.cmdType = 10;
            p.cmdName = "BATTERY_BACKUP_STATUS";

            switch (io.useProtocol)
            {
                case -1:
                case 0:

                    string cmdStr = string.Empty;
                    string trecStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        cmdStr = String.Format("@{0:X2}BB", io.netAddress);
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        index = -1;
                        recStr = string.Empty;
                        // The key is BATTERY_BACKUP_STATUS.
                        recStr = "BATTERY_BACKUP_STATUS";
                        trecStr = io.GetCmd(recStr, ref index);
                        if (trecStr == string.Empty || index < 0)
                        {
                            ret = 15; // IP NOT found
                        }
                        else
                        {
                            last = Convert.ToChar(Convert.ToByte(trecStr.Substring(trecStr.Length - 3, 2), 16)).ToString();
                            // For "40BB0121F" characters 4 and 5 are "01".
                            recBuff = trecStr.Substring(4, 2);
                            // The rebuilt reply goes into xrecStr, the string passed to doDCONCmd
                            // and parsed below.
                            xrecStr = String.Format("{0}{1:X2}{2}", last, io.netAddress, recBuff);
                            ret = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref xrecStr, ref respTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = xrecStr;
                        if (xrecStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {                           
                            // The ToInt16 result is widened into the int status.
                            status = Convert.ToInt16(xrecStr.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                recStr = string.Empty;
                                recStr = "BATTERY_BACKUP_STATUS";
                                trecStr = io.GetCmd(recStr, ref index);
                                last = xrecStr.Substring(3);
                                // The entry is rebuilt as "40BB" plus the reply data and "21F".
                                trecStr = "40BB" + last + "21F";
                                string cid = io.UpdateCmd(ref index, recStr, trecStr);
                                
                                io.UpdateDescr(ref io, recStr, status.ToString("X2")+"h");
                            }
                            ret = 0;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort funcAddr = 0x01;
                    ushort xtype = 768;
                    string xpara = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funcAddr, ref xtype))
                    {// not supported
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // use default
                        funcAddr = 0x01;
                        xtype = 768; 
                    }
                    byte[] retB = new Byte[1];
                    // The coil count follows aoCh when it is positive, as in the setter.
                    if (io.module.aoCh > 0)
                        ret = ModFun.modReadCoils(io, ref p, funcAddr, xtype, io.module.aoCh, 1, retB);
                    else
                        ret = ModFun.modReadCoils(io, ref p, funcAddr, xtype, io.module.cfCh, 1, retB);
                    if (ret == 0)
                    {
                        status = retB[0];
                        ret = 0;
                    }

                    // The description is updated even after a failed read.
                    recStr = status.ToString("X2")+"h";
                    io.UpdateDescr(ref io, p.cmdName, recStr);
                    break;
                default:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads a synchronized encoder value. Modules whose ID starts with "87" are not queried
        /// and get 13.
        /// </summary>
        public static short GetSync_Encode(CIO io, ref CmdDebug p, short chIndex, ref int EncoderVal)  
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            p.cmdType = -1;

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // Channel 2 at address 0x01 gives "$01Z2". For slot modules the command
                        // stays empty.
                        cmdStr = String.Format("${0:X2}Z{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmdStr;
                    // A module ID shorter than two characters makes Substring throw.
                    if (io.module.ID.Substring(0, 2) != "87")  // not for 87
                    {
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    else
                        ret = 13;
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '>')
                            ret = 12;
                        else
                        {
                            // Eight hex digits are read as a 32-bit pattern, so "FFFFFFFF" gives
                            // -1.
                            EncoderVal = Convert.ToInt32(recStr.Substring(1, 8), 16);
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
        /// Broadcasts "#**" with one retry and a 50 timeout to keep it short. It always reports 0
        /// on the DCON path.
        /// </summary>
        public static short SetSyncData(CIO io, ref CmdDebug p)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p.cmdType = 255;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        // For slot modules the command stays empty, and the io settings below are
                        // still changed.
                        cmdStr = String.Format("#**");
                    }
                    // These io settings stay changed after the call.
                    io.delayTime = 20;
                    io.retry = 1;//修改重試次數，減少執行時間
                    io.useTimeout = 50;
                    p.cmd = cmdStr;
                    string recStr = string.Empty;
                    if (io.module.ID.Substring(0, 2) != "87")  // not for 87
                    {
                        // The send's own status is replaced by the next assignment.
                        ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    }
                    ret = 0;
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
