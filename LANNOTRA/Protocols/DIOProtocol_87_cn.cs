/*
 * Reads and writes a module's digital outputs and its power-on output pattern. Each method chooses
 * an ASCII command path when io.useProtocol is below 1 and a Modbus path otherwise. The ASCII path
 * builds a command from the address, slot and channel count, sends it through io.doDCONCmd and
 * judges the reply by its first character. The Modbus path asks ModbusTool.GetModbusCmd for a
 * command and address; when that returns false it logs and sends a raw hex frame through
 * io.doModbusCmd, otherwise it calls the ModFun coil helpers. With a stored offline command list,
 * SetDOPowerON writes the value through io.SetCmd, and ReadDO and GetDOPowerON rebuild a
 * device-style reply from it, which a live exchange replaces unless io.isOffline is set.
 */
using System;

namespace LANNOTRA {
    public static partial class DIOProtocol {

        /// <summary>
        /// Writes the whole output pattern doValue in one command. Returns 0 on success,
        /// IOConfigResult.OUT_RESPONSE when the reply has the wrong leading character, or the
        /// transport's error code.
        /// </summary>
        public static short WriteDO(CIO io, ref CmdDebug p, UInt32 doValue) {
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short rec_number = 0;

            // byte_number is the count of data bytes the Modbus frames carry, derived from the
            // output channel count by toByte.
            byte_number = toByte(io.module.doCh);
            p.cmdType = (short)CmdType._DIO_WRITE + (short)SubType._DO;
            p.cmdName = "DO";

            // useProtocol below 1 selects the ASCII command path; any other value goes to Modbus.
            if (io.useProtocol < 1) {
                String cmd = String.Empty;
                String rec = String.Empty;
                if (io.module.moduleType == -1) { //不是扩展柜
                    if (io.module.ID == "WDT03") {
                        // WDT03 takes "00" and then a two-digit value, so address 0x01 with value
                        // 0x5A gives "#01005A".
                        cmd = string.Format("#{0:X2}00{1:X2}", io.netAddress, doValue);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223") {
                        // These three models use a "DO" keyword with a two-digit value, so address
                        // 1 with value 3 gives "@01DO03".
                        cmd = string.Format("@{0:X2}DO{1:X2}", io.netAddress, doValue);
                    }
                    else {
                        // The hex width follows the channel count at one digit per four channels,
                        // so 8 channels, address 2 and value 0xA5 give "@02A5". The X formats only
                        // set a minimum width, so a value wider than that still prints all its
                        // digits.
                        if (io.module.doCh <= 4)
                            cmd = String.Format("@{0:X2}{1:X1}", io.netAddress, doValue);
                        else if (io.module.doCh > 4 && io.module.doCh <= 8)
                            cmd = String.Format("@{0:X2}{1:X2}", io.netAddress, doValue);
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                            cmd = String.Format("@{0:X2}{1:X4}", io.netAddress, doValue);
                        else if (io.module.doCh > 16 && io.module.doCh <= 24)
                            cmd = String.Format("@{0:X2}{1:X6}", io.netAddress, doValue);
                        else
                            cmd = String.Format("@{0:X2}{1:X8}", io.netAddress, doValue);
                    }
                }
                else { //扩展槽模块  比较特别
                    // Slot modules put the slot number after "S". Up to 8 channels only the low
                    // byte is sent, up to 16 the low 16 bits, and wider modules send all 32 bits.
                    // Address 1, slot 2 and value 0x1F3 on 8 channels give "#01S200F3".
                    if (io.module.doCh <= 8)
                        cmd = string.Format("#{0:X2}S{1}00{2:X2}", io.netAddress, io.slotLocate, doValue & 0xff);
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        cmd = string.Format("@{0:X2}S{1}{2:X4}", io.netAddress, io.slotLocate, doValue & 0xffff);
                    else
                        cmd = string.Format("@{0:X2}S{1}{2:X8}", io.netAddress, io.slotLocate, doValue);
                }
                // The command is stored in p before sending, so the debug record shows it whatever
                // the exchange returns.
                p.cmd = cmd;
                // doDCONCmd fills rec, rec_number and responseTime; a non-zero result is returned
                // unchanged.
                ret = io.doDCONCmd(p, ref rec_number, cmd, ref rec, ref responseTime);
                if (ret == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // The 7024U, 7024UD and LC223 acknowledge with '!', every other module with
                    // '>'. Any other first character counts as a rejected write.
                    if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223") {
                        if (rec[0] == '!')
                            ret = 0;
                        else {
                            // A rejected write raises the host watchdog event only while
                            // io.wdtTimeout is set and io.quit is clear; the result is
                            // OUT_RESPONSE either way.
                            if (io.wdtTimeout) {
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            ret = (int)IOConfigResult.OUT_RESPONSE;
                        }
                    }
                    else {
                        if (rec[0] == '>')
                            ret = 0;
                        else {
                            if (io.wdtTimeout) {
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            ret = (int)IOConfigResult.OUT_RESPONSE;
                        }
                    }
                }
                return ret;
            }
            else {
                //协议1 Modbus
                ushort HbyModus = 0;
                ushort Commd = 0;
                String cmd = String.Empty;

                // When GetModbusCmd returns false, the code logs the command as not supported and
                // falls back to a standard function 0x0F (write multiple coils) frame starting at
                // coil 0.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref HbyModus, ref Commd)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    String str = String.Empty;

                    // Data bytes are emitted least significant first, 8 bits of doValue per pass;
                    // the division consumes doValue, which is not read again.
                    for (int i = 0; i < byte_number; i++) {
                        str += string.Format(" {0:X2}", doValue % 256 & 0xff);
                        doValue /= 256;
                    }
                    // The frame is address, 0F, start 00 00, coil count and byte count, then the
                    // data. Address 1, 16 channels, byte_number 2 and value 0x1234 give "01 0F 00
                    // 00 00 10 02 34 12".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 00 00 00 " + string.Format("{0:X2} {1:X2}" + str, io.module.doCh, byte_number);
                    // Protocol.ModbusStrToByte turns the spaced hex text into raw bytes; the reply
                    // lands in a 1024-byte buffer.
                    byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                    byte[] RecvBuf = new byte[1024];

                    ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                    if (ret == 0) {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        // In this fallback the watchdog event is raised whenever io.wdtTimeout is
                        // set and io.quit is clear, on success and on failure alike. Success
                        // returns 0 without the reply being examined.
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        ret = 0;
                    }
                    else {
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                    }
                }
                else {
                    // When GetModbusCmd succeeds, the value is packed low byte first into an
                    // eight-byte buffer and doCh coils are written starting at the returned Commd
                    // address.
                    byte[] Sentbytes = new byte[8];
                    for (int i = 0; i < byte_number; i++) {
                        Sentbytes[i] = (byte)(((doValue % 256) & 0xff));
                        doValue /= 256;
                    }
                    short writeNumber = (short)io.module.doCh;
                    ret = ModFun.modWriteCoils(io, ref p, (ushort)Commd, writeNumber, byte_number, Sentbytes);

                    if (ret == 0) {
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        ret = 0;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Switches one channel, chIndex, on or off. The ASCII path sends bitValue as given, while
        /// both Modbus routes treat any non-zero bitValue as on.
        /// </summary>
        public static short WriteDOBit(CIO io, ref CmdDebug p, int chIndex, int bitValue) {
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short rec_number = 0;

            byte_number = toByte(io.module.doCh);
            p.cmdType = (short)CmdType._DIO_WRITE + (short)SubType._DO_BIT;
            p.cmdName = Var.CHStr(chIndex) + "DO_BIT";

            if (io.useProtocol < 1) {
                String cmd = String.Empty;
                String rec = String.Empty;

                if (io.module.moduleType == -1) {
                    // Channels are grouped eight per letter: 0-7 use A, 8-15 B, 16-23 C and 24-31
                    // D, each followed by the index within its group. Channel 10 set to 1 at
                    // address 2 gives "#02B201". From channel 32 up an "SC" form carries the full
                    // three-digit index.
                    if (chIndex < 8)//0-7 
                        cmd = string.Format("#{0:X2}A{1:X1}{2:X2}", io.netAddress, chIndex, bitValue);
                    else if (chIndex >= 8 && chIndex < 16)
                        cmd = string.Format("#{0:X2}B{1:X1}{2:X2}", io.netAddress, chIndex - 8, bitValue);
                    else if (chIndex >= 16 && chIndex < 24)
                        cmd = string.Format("#{0:X2}C{1:X1}{2:X2}", io.netAddress, chIndex - 16, bitValue);
                    else if (chIndex >= 24 && chIndex < 32)
                        cmd = string.Format("#{0:X2}D{1:X1}{2:X2}", io.netAddress, chIndex - 24, bitValue);
                    else if (chIndex >= 32)
                        cmd = string.Format("#{0:X2}SC{1:X3}{2:X1}", io.netAddress, chIndex, bitValue);
                }
                else {
                    // #81S01000(S1 bit0~7),#81S10100(bit8~15),#81S20200(16~23),#81S30300(24~31),@01SC0101 
                    if (io.module.diCh + io.module.doCh <= 16)
                        cmd = string.Format("#{0:X2}S{1:X1}1{2:X1}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    else if (io.module.diCh + io.module.doCh > 16 && io.module.diCh + io.module.doCh <= 32)
                        cmd = string.Format("@{0:X2}S{1:X1}SC{2:X2}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                }
                p.cmd = cmd;
                ret = io.doDCONCmd(p, ref rec_number, cmd, ref rec, ref responseTime);
                if (ret == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only '>' is accepted here for every model, unlike WriteDO, which expects '!'
                    // from the 7024U, 7024UD and LC223.
                    if (rec[0] == '>')
                        ret = 0;
                    else {
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        ret = (int)IOConfigResult.OUT_RESPONSE;
                    }
                }
            }
            else {
                ushort HbyModus = 0;
                ushort Commd = 0;
                String cmd = String.Empty;
                p.cmdName = Var.CHStr(chIndex) + "DO_BIT";

                // The whole-port calls pass -1 to this lookup, while this one passes the channel
                // index.
                if (!ModbusTool.GetModbusCmd(io, ref p, (short)chIndex, 1, ref HbyModus, ref Commd)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback is a standard function 05 (write single coil) frame with the
                    // channel as the coil address, FF 00 for on and 00 00 for off. Channel 3 on at
                    // address 1 gives "01 05 00 03 FF 00".
                    if (bitValue == 0) {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " 00 00";
                    }
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " FF 00";
                    byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                    byte[] RecvBuf = new byte[1024];

                    ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);

                    // Success returns 0 at once. A failure keeps the transport's error code and
                    // leaves through the shared return at the end.
                    if (ret == 0) {
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        return 0;
                    }
                    else {
                        if (!io.quit) {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                    }
                }
                else {
                    // Any non-zero bitValue turns the coil on.
                    if (bitValue == 0)
                        ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)Commd, false);
                    else
                        ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)Commd, true);
                }
            }
            return ret;

        }
        /// <summary>
        /// Pulses one channel through the Modbus lookup only; the protocol setting is not
        /// consulted. When GetModbusCmd returns false the method logs and returns 0 without sending
        /// anything. Otherwise it writes a single coil at Commd, on for any non-zero bitValue.
        /// </summary>
        public static short Write_PulseDOBit(CIO io, ref CmdDebug p, int chIndex, int bitValue) {
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short strType = 0;

            byte_number = toByte(io.module.doCh);
            p.cmdType = 2;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_DO_BIT";

            ushort HbyModus = 0;
            ushort Commd = 0;
            String cmd = String.Empty;

            if (!ModbusTool.GetModbusCmd(io, ref p, (short)chIndex, 1, ref HbyModus, ref Commd)) {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else {
                if (bitValue == 0)
                    ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)Commd, false);
                else
                    ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)Commd, true);
            }
            return ret;
        }
        //=====================================================================
        #region ReadDO
        public static short ReadDO(CIO io, ref CmdDebug p, ref UInt32 doValue, byte[] doBitArr) {
            // Reads the current output pattern into doValue and, through Protocol.toBinary, into
            // doBitArr. doValue is cleared before any exchange, so a failed read leaves it 0.
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short rec_number = 0;
            int CmdFlag = -1;
            String cmd = String.Empty;
            String descr = String.Empty;

            // Modules with fewer than 8 output channels are still read as one whole byte, so
            // byte_number is at least 1 here.
            byte_number = toByte(io.module.doCh);
            if (io.module.doCh < 8)
                byte_number = 1;

            p.cmdType = (short)CmdType._DIO_READ + (short)SubType._DO;
            p.cmdName = "DO";
            doValue = 0;

            if (io.useProtocol < 1) {
                String cmd_read = String.Empty;
                String rec = String.Empty;
                // WDT03 is read with "$AA6", other standalone modules with "@AA", and slot modules
                // with "$AASs6" carrying the slot number.
                if (io.module.moduleType == -1) {
                    if (io.module.ID == "WDT03")
                        cmd_read = String.Format("${0:X2}6", io.netAddress);
                    else
                        cmd_read = String.Format("@{0:X2}", io.netAddress);
                }
                else {
                    cmd_read = String.Format("${0:X2}S{1}6", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd_read;

                // With a stored offline list (and not remote8K), the reply is built from the
                // DO_POWER_ON_VALUE entry, the one SetDOPowerON writes. An offline read therefore
                // reports the stored power-on value as the output state. A missing entry or a
                // negative CmdFlag gives 15.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    CmdFlag = -1;
                    descr = io.GetCmd("DO_POWER_ON_VALUE", ref CmdFlag);
                    if (descr == String.Empty || CmdFlag < 0)
                        ret = 15;
                    else {
                        // The stored entry ends with a two-digit hex character code and one more
                        // character. Its first two characters are a prefix. The middle part
                        // becomes the data of a reply in the form the module itself would send.
                        string sGetType = Convert.ToChar(Convert.ToByte(descr.Substring(descr.Length - 3, 2), 16)).ToString();
                        string DI_Value = descr.Substring(2, descr.Length - 5);
                        // The value is padded to two hex digits per byte, so 0x5 with byte_number
                        // 1 becomes "05".
                        string sData = Convert.ToUInt32(DI_Value, 16).ToString("X" + (byte_number * 2));

                        // The synthesized reply copies the prefix each model sends: "!" plus
                        // address for slot modules, "!" for WDT03 and ">" otherwise. The parsing
                        // below then treats stored and live replies alike.
                        if (io.module.moduleType != -1)
                            rec = String.Format("!{0:X2}{1}", io.netAddress, sData);
                        else if (io.module.ID == "WDT03")
                            rec = "!" + sData;
                        else
                            rec = ">" + sData;
                        ret = 0;
                    }
                }

                // An online module gets the live exchange even after a reply was synthesized, and
                // its result and reply replace the stored ones. If io.isOffline is set without a
                // stored list, ret stays 0 and rec stays empty, which the checks below turn into
                // OUT_RESPONSE.
                if (!io.isOffline) {
                    ret = io.doDCONCmd(p, ref rec_number, p.cmd, ref rec, ref responseTime);
                }

                if (ret == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (io.module.moduleType == -1) {
                        if (io.module.ID == "WDT03") {
                            if (rec.Length > 0 && rec[0] == '!') {
                                // WDT03 data follows the '!' directly, so "!A5" with byte_number 1
                                // gives 0xA5.
                                doValue = Convert.ToUInt32(rec.Substring(1, byte_number * 2), 16);
                                ret = 0;
                            }
                            else
                                return (int)IOConfigResult.OUT_RESPONSE;
                        }
                        else {
                            if (rec.Length > 0 && rec[0] == '>') {
                                // A '>' reply shorter than the prefix plus two digits per byte
                                // sets OUT_RESPONSE but does not return, so doValue stays 0 and
                                // doBitArr is still filled from 0.
                                if (rec.Length < 1 + byte_number * 2) {
                                    ret = (int)IOConfigResult.OUT_RESPONSE; //データなし
                                }
                                else {
                                    doValue = Convert.ToUInt32(rec.Substring(1, byte_number * 2), 16);
                                }
                            }
                            else
                                return (int)IOConfigResult.OUT_RESPONSE;
                        }
                    }
                    else {
                        if (rec.Length > 0 && rec[0] == '!') {
                            // Slot replies carry '!' and the two-digit address before the data, so
                            // the data starts at index 3 and "!01A5" gives 0xA5.
                            doValue = Convert.ToUInt32(rec.Substring(3, byte_number * 2), 16);
                            ret = 0;
                        }
                        else
                            return (int)IOConfigResult.OUT_RESPONSE;
                    }
                    // Protocol.toBinary receives the value and the channel count and fills
                    // doBitArr.
                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                }
            }
            else {
                //协议1 Modbus
                ushort HbyModus = 0;
                ushort Commd = 0;

                // The fallback is a standard function 01 (read coils) frame for doCh coils from
                // address 0, so address 1 with 16 channels gives "01 01 00 00 00 10".
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref HbyModus, ref Commd)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 00 00 " + string.Format("{0:X2}", io.module.doCh);
                    byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                    byte[] RecvBuf = new byte[1024];
                    ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                    if (ret == 0) {
                        // Reply data starts at RecvBuf[3], after the address, function and byte
                        // count. It is assembled low byte first, so 0x34 then 0x12 give 0x1234.
                        for (short i = 0; i < byte_number; i++)
                            doValue = doValue + (((uint)RecvBuf[3 + i]) << (i * 8));
                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                    }
                    else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                    }
                }
                else {
                    // When GetModbusCmd succeeds, doCh coils are read with the returned HbyModus
                    // and Commd into byte_number bytes, then assembled low byte first.
                    byte[] Recvbytes = new byte[byte_number];
                    short readNumber = io.module.doCh;
                    ret = ModFun.modReadCoils(io, ref p, (ushort)HbyModus, (ushort)Commd, readNumber, byte_number, Recvbytes);

                    if (ret == 0) {
                        for (short i = 0; i < byte_number; i++) {
                            doValue = doValue + (((uint)Recvbytes[i]) << (i * 8));
                        }
                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                    }
                }
            }
            return ret;
        }
        #endregion

        #region SetDOPowerON
        /// <summary>
        /// Sets the output pattern a module applies at power-on. On the ASCII path the live command
        /// "~AA5P" ("~AASs5P" for slot modules) carries no value; poweron is used only for the
        /// stored offline entries. On Modbus the bits are first copied into io.rtuDO, then sent by
        /// one of three routes.
        /// </summary>
        public static short SetDOPowerON(CIO io, ref CmdDebug p, UInt32 poweron) {
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short rec_number = 0;

            byte_number = toByte(io.module.doCh);
            p.cmdType = (short)CmdType._DIO_WRITE + (short)SubType._DO_POWER_ON;
            p.cmdName = "DO_POWER_ON";

            if (io.useProtocol < 1) {
                String cmd = String.Empty;
                String rec = String.Empty;

                if (io.module.moduleType == -1) {
                    cmd = string.Format("~{0:X2}5P", io.netAddress);
                }
                else {
                    cmd = string.Format("~{0:X2}S{1}5P", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int CmdFlag = -1;
                    string temp = String.Empty;
                    string rec2 = String.Empty;

                    // temp is the text stored under DO_POWER_ON_VALUE; rec2 is stored under
                    // COMPARE_DO_POWER for IDs starting with "87". Up to 8 channels rec2 appends
                    // "00" to two digits, except on 87211 and GPS721, which keep one digit.
                    if (io.module.doCh <= 4) {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721") {
                            temp = string.Format("{0:X1}", poweron);
                            rec2 = temp;
                        }
                        else {
                            temp = string.Format("{0:X1}", poweron);
                            rec2 = string.Format("{0:X2}00", poweron);
                        }
                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8) {
                        temp = string.Format("{0:X2}", poweron);
                        rec2 = string.Format("{0:X2}00", poweron);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16) {

                        // These three models store the compare form low byte first, so poweron
                        // 0x1234 gives rec2 "3412" while temp stays "1234". GetDOPowerON rebuilds
                        // its offline reply in the same swapped order.
                        if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                            rec2 = string.Format("{0:X2}{1:X2}", poweron & 0xff, (poweron >> 8) & 0xff);
                        else
                            rec2 = string.Format("{0:X4}", poweron);

                        temp = string.Format("{0:X4}", poweron);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24) {
                        rec2 = string.Format("{0:X6}", poweron);
                        temp = rec2;
                    }
                    else if (io.module.doCh > 24) {
                        rec2 = string.Format("{0:X8}", poweron);
                        temp = rec2;
                    }

                    if (io.module.ID.Substring(0, 2) == "87") {
                        // The command prefix is stored as the two-digit hex code of its leading
                        // character. ReadDO and GetDOPowerON build their replies from the stored
                        // value, not from that code.
                        io.SetCmd(ref CmdFlag, String.Format("{0:X2}", Convert.ToByte('@')), "COMPARE_DO_POWER", rec2, ref rec);
                    }

                    // DO_POWER_ON_VALUE is written for every model; ReadDO and GetDOPowerON both
                    // read it back.
                    io.SetCmd(ref CmdFlag, String.Format("{0:X2}", Convert.ToByte('@')), "DO_POWER_ON_VALUE", temp, ref rec);

                    if (io.module.ID.Substring(0, 2) == "87") {
                        // IDs starting with "87" also get an entry holding "6P" followed by the
                        // value text.
                        io.SetCmd(ref CmdFlag, String.Format("{0:X2}", Convert.ToByte('~')), "SET_DO_POWER_ON_VALUE_EEP", "6P" + temp, ref rec);
                    }



                    // CmdFlag is whatever the last SetCmd call left. A negative value gives 15;
                    // otherwise a "!AA" acknowledgement is synthesized so the check below succeeds
                    // without a device.
                    if (CmdFlag < 0)
                        ret = 15;
                    else {
                        ret = 0;
                        rec = '!' + io.netAddress.ToString("X2");
                    }
                }


                // An online module still receives the live command, and its reply and result
                // replace the synthesized ones.
                if (!io.isOffline) {
                    ret = io.doDCONCmd(p, ref rec_number, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only the first character is checked: '!' means success and anything else
                    // gives OUT_RESPONSE.
                    if (rec.Substring(0, 1) == "!") {
                        return 0;
                    }
                    else
                        return (int)IOConfigResult.OUT_RESPONSE;
                }
                else
                    return ret;
            }
            else {
                //协议1 Modbus

                ushort Hbymodus = 0;
                ushort Commd = 0;
                String cmd = String.Empty;

                // Before any Modbus exchange, the bits of poweron are copied into io.rtuDO from
                // index 160, one entry per channel, whatever the write below returns.
                byte[] velueBit = new byte[io.module.doCh];
                Protocol.toBinary(poweron, io.module.doCh, velueBit);
                for (int i = 0; i < io.module.doCh; i++)
                    io.rtuDO[160 + i] = velueBit[i];

                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref Hbymodus, ref Commd)) {//兼容旧版程序
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // In the fallback, models whose ID contains LC or SC, plus the 7024U and
                    // 7024UD, take the value as doCh coils starting at 160. Other models get a raw
                    // frame of address, 46, 27 and the value bytes.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223") {
                        Commd = 160;
                        byte[] Sentbytes = new byte[byte_number];
                        for (int i = 0; i < byte_number; i++) {
                            Sentbytes[i] = (byte)(poweron >> (8 * i) & 0xff);
                        }
                        ret = ModFun.modWriteCoils(io, ref p, (ushort)Commd, io.module.doCh, byte_number, Sentbytes);
                        if (ret == 0) {
                            ret = 0;
                        }
                    }
                    else {
                        // Value bytes are joined low byte first with single spaces and no trailing
                        // space, so byte_number 2 and 0x1234 at address 1 give "01 46 27 34 12".
                        String str = String.Empty;
                        for (int i = 0; i < byte_number; i++) {
                            if (i == byte_number - 1)
                                str += string.Format("{0:X2}", (poweron >> (8 * i)) & 0xff);
                            else
                                str += string.Format("{0:X2} ", (poweron >> (8 * i)) & 0xff);
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + str;

                        byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                        byte[] RecvBuf = new byte[1024];

                        ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                        if (ret == 0) {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                            ret = 0;
                        }
                        else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        }
                    }
                }
                else {
                    // Hbymodus 70, which is 0x46, selects the same raw frame as the fallback
                    // instead of a coil write.
                    if (Hbymodus == 70) {
                        string str = String.Empty;

                        // The 7045 sends exactly two bytes, high byte first, whatever byte_number
                        // is: 0x1234 becomes "12 34".
                        if (io.module.ID == "7045") {
                            str = String.Format("{0:X2} ", (poweron >> 8) & 0xff) + String.Format("{0:X2}", poweron & 0xff);
                        }
                        else {
                            for (int i = 0; i < byte_number; i++) {
                                if (i == byte_number - 1)
                                    str += string.Format("{0:X2}", (poweron >> (8 * i)) & 0xff);
                                else
                                    str += string.Format("{0:X2} ", (poweron >> (8 * i)) & 0xff);
                            }
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + str;

                        byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                        byte[] RecvBuf = new byte[1024];

                        ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                        if (ret == 0) {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                            ret = 0;
                        }
                        else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        }
                    }
                    else {
                        // Any other lookup result writes doCh coils at Commd, low byte first.
                        byte[] Sentbytes = new byte[byte_number];

                        for (int i = 0; i < byte_number; i++) {
                            Sentbytes[i] = (byte)(poweron >> (8 * i) & 0xff);
                        }
                        ret = ModFun.modWriteCoils(io, ref p, (ushort)Commd, io.module.doCh, byte_number, Sentbytes);

                    }
                }
                return ret;
            }
        }
        #endregion

        #region GetDOPowerON
        /// <summary>
        /// Reads the power-on pattern into poweron and bitArr. It also stores the pattern in
        /// io.module.doPattern.PowerOnValue and, as hex text ending in "h", through io.UpdateDescr.
        /// The ASCII path does this only after a '!' reply; the Modbus routes do it whatever ret
        /// is.
        /// </summary>
        public static short GetDOPowerON(CIO io, ref CmdDebug p, ref UInt32 poweron, byte[] bitArr) {
            short ret = 0;
            short responseTime = 0;
            short byte_number = 0;
            short rec_number = 0;
            int CmdFlag = -1;
            String cmd = String.Empty;
            String descr = String.Empty;
            String rec = String.Empty;
            string in_firmware = string.Empty;
            // IndelSlocate receives the flags from GetDIReverseFlag on the ASCII path and serves
            // as a loop counter on the Modbus path.
            short IndelSlocate = 0;
            // As in ReadDO, byte_number is raised to at least 1 for modules with fewer than 8
            // channels.
            byte_number = toByte(io.module.doCh);
            if (io.module.doCh < 8)
                byte_number = 1;

            poweron = 0;
            p.cmdType = (short)CmdType._DIO_READ + (short)SubType._DO_POWER_ON;
            p.cmdName = "DO_POWER_ON";

            if (io.useProtocol < 1) {
                String cmd_read = String.Empty;
                String rec_read = String.Empty;

                if (io.module.moduleType == -1) {
                    // Standalone modules are read with "~AA4P", slot modules with "~AASs4P".
                    cmd_read = string.Format("~{0:X2}4P", io.netAddress);
                }
                else {
                    cmd_read = string.Format("~{0:X2}S{1}4P", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd_read;

                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    CmdFlag = -1;
                    // For an offline module the stored value is rewritten into a "!AA" reply,
                    // padded to the width a device would send. For 8 or fewer channels it is two
                    // digits plus "00", except on 87211 and GPS721, which get one digit.
                    rec = io.GetCmd("DO_POWER_ON_VALUE", ref CmdFlag);
                    if (rec == String.Empty || CmdFlag < 0)
                        ret = 15;
                    else {
                        string sGetType = Convert.ToChar(Convert.ToByte(rec.Substring(rec.Length - 3, 2), 16)).ToString();
                        string mydescreption = rec.Substring(2, rec.Length - 5);

                        // ID 87057 with 16 channels and stored "1234" at address 1 becomes
                        // "!013412", low byte first; an 8-channel module storing "5A" becomes
                        // "!015A00". Above 16 channels eight digits are used.
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                            rec_read = '!' + String.Format("{0:X2}{1:X1}", io.netAddress, Convert.ToUInt32(mydescreption, 16));
                        else if (io.module.doCh <= 8)
                            rec_read = '!' + String.Format("{0:X2}{1:X2}00", io.netAddress, Convert.ToUInt32(mydescreption, 16));
                        else if (io.module.doCh > 8 && io.module.doCh <= 16 && (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037"))
                            rec_read = '!' + String.Format("{0:X2}{1:X2}{2:X2}", io.netAddress, Convert.ToUInt32(mydescreption, 16) & 0xff, (Convert.ToUInt32(mydescreption, 16) >> 8) & 0xff);
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                            rec_read = '!' + String.Format("{0:X2}{1:X4}", io.netAddress, Convert.ToUInt32(mydescreption, 16));
                        else
                            rec_read = '!' + String.Format("{0:X2}{1:X8}", io.netAddress, Convert.ToUInt32(mydescreption, 16));
                        ret = 0;
                    }
                }



                // An online module replaces the synthesized reply and result with the live ones.
                if (!io.isOffline) {
                    ret = io.doDCONCmd(p, ref rec_number, p.cmd, ref rec_read, ref responseTime);
                }
                if (ret == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec_read;
                    // Data begins at index 3, after '!' and the two-digit address; 87211 and
                    // GPS721 carry a single digit there.
                    if (rec_read.Substring(0, 1) == "!") {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721") {
                            poweron = Convert.ToUInt32(rec_read.Substring(3, 1), 16);//每个通道1位
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16) {
                            // For these three models the byte order depends on a firmware value.
                            // Offline that value is 0, which selects the low-byte-first reading
                            // matching the synthesized reply.
                            if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037") {
                                uint uiFirmwareValue = 0;
                                if (io.isOffline) {
                                    uiFirmwareValue = 0;
                                }
                                else {
                                    // A firmware text with one dot has both parts parsed as hex
                                    // and added together. Text without a dot is parsed as a
                                    // decimal number, and any other shape leaves 0.
                                    Protocol.GetFirmware(io, ref in_firmware);
                                    string[] temp_version = in_firmware.Split('.');
                                    uiFirmwareValue = 0;
                                    if (temp_version.Length == 2)
                                        uiFirmwareValue = Convert.ToUInt32(temp_version[0], 16) + Convert.ToUInt32(temp_version[1], 16);
                                    else if (temp_version.Length == 1)
                                     uiFirmwareValue =   Convert.ToUInt32(in_firmware);
                                }

                                // From 0xA200 up, the order comes from bit value 4 of the flags
                                // GetDIReverseFlag returns: when set the two bytes are swapped,
                                // and when clear the four digits are read as written.
                                if (uiFirmwareValue >= 0xA200) {
                                    //判断是否反向
                                    CmdDebug PrivateDebug = new CmdDebug("GetDIReverseFlag");
                                    GetDIReverseFlag(io, ref PrivateDebug, ref IndelSlocate);
                                    if ((IndelSlocate & 4) == 4) {//反向
                                        poweron = Convert.ToUInt32(rec_read.Substring(5, 2) + rec_read.Substring(3, 2), 16);
                                    }
                                    else {//正向
                                        poweron = Convert.ToUInt32(rec_read.Substring(3, 4), 16);
                                    }
                                }
                                else {
                                    // Below 0xA200 the two bytes are always swapped, so "!013412"
                                    // gives 0x1234.
                                    poweron = Convert.ToUInt32(rec_read.Substring(5, 2) + rec_read.Substring(3, 2), 16);
                                }

                            }
                            else {
                                poweron = Convert.ToUInt32(rec_read.Substring(3, 4), 16);
                            }
                        }
                        else
                            poweron = Convert.ToUInt32(rec_read.Substring(3, byte_number * 2), 16);

                        // The description pads to two hex digits per byte; a byte_number outside 1
                        // to 4 leaves descr empty.
                        switch (byte_number) {
                            case 1: descr = poweron.ToString("X2") + "h"; break;
                            case 2: descr = poweron.ToString("X4") + "h"; break;
                            case 3: descr = poweron.ToString("X6") + "h"; break;
                            case 4: descr = poweron.ToString("X8") + "h"; break;
                        }


                        // The ASCII path stores the description under DO_POWER_ON_VALUE, the key
                        // ReadDO reads offline, while the Modbus routes below store it under
                        // p.cmdName.
                        io.UpdateDescr(ref io, "DO_POWER_ON_VALUE", descr);
                        io.module.doPattern.PowerOnValue = poweron;
                        Protocol.toBinary(poweron, io.module.doCh, bitArr);
                        return 0;
                    }
                    else {
                        return (int)IOConfigResult.OUT_RESPONSE;
                    }
                }
                else
                    return ret;
            }
            else {
                //协议1 Modbus
                ushort Hbymodus = 1;
                // Hbymodus 1 and Commd 160 are preset before the lookup, and the fallback below
                // sets them again.
                ushort Commd = 160;

                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref Hbymodus, ref Commd)) {//兼容旧版程序
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // In the fallback, models whose ID contains LC or SC, plus the 7024U and
                    // 7024UD, read doCh coils from 160, the address SetDOPowerON writes. The rest
                    // send the raw frame "AA 46 28".
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD") {
                        Hbymodus = 1;
                        Commd = 160;
                        byte[] Recvbytes = new byte[4];
                        ret = ModFun.modReadCoils(io, ref p, (ushort)Hbymodus, (ushort)Commd, io.module.doCh, byte_number, Recvbytes);

                        if (ret == 0) {
                            for (int i = 0; i < byte_number; i++) {
                                poweron = poweron + (((uint)Recvbytes[i]) << (i * 8));
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            ret = 0;
                        }
                    }
                    else {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                        byte[] RecvBuf = new byte[1024];

                        ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                        if (ret == 0) {
                            // Reply data starts at RecvBuf[3] and is assembled low byte first,
                            // with IndelSlocate as the loop counter.
                            for (IndelSlocate = 0; IndelSlocate < byte_number; IndelSlocate++)
                                poweron = poweron + (((uint)RecvBuf[3 + IndelSlocate]) << (IndelSlocate * 8));
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                            ret = 0;
                        }
                        else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        }
                        //rec串减3为数据位置
                    }
                    // These results are recorded whatever ret is, so a failed read stores 0 as the
                    // power-on value.
                    switch (byte_number) {
                        case 1: descr = poweron.ToString("X2") + "h"; break;
                        case 2: descr = poweron.ToString("X4") + "h"; break;
                        case 3: descr = poweron.ToString("X6") + "h"; break;
                        case 4: descr = poweron.ToString("X8") + "h"; break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, descr);
                }
                else {
                    // Hbymodus 70 (0x46) selects the raw "46 28" frame. The 7045 answers high byte
                    // first, so RecvBuf[3]=0x12 and RecvBuf[4]=0x34 give 0x1234.
                    if (Hbymodus == 70) {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] sSentData = Protocol.ModbusStrToByte(p.cmd);
                        byte[] RecvBuf = new byte[1024];

                        ret = io.doModbusCmd(p, (short)sSentData.Length, sSentData, ref rec_number, RecvBuf, ref responseTime);
                        if (ret == 0) {
                            if (io.module.ID == "7045")
                                poweron = ((uint)RecvBuf[3] << 8) + RecvBuf[4];
                            else {
                                for (IndelSlocate = 0; IndelSlocate < byte_number; IndelSlocate++)
                                    poweron = poweron + (((uint)RecvBuf[3 + IndelSlocate]) << (IndelSlocate * 8));
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                            ret = 0;
                        }
                        else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(RecvBuf, rec_number);
                        }
                    }
                    else {

                        // Otherwise doCh coils are read with the looked-up Hbymodus and Commd into
                        // a four-byte buffer and assembled low byte first.
                        byte[] Recvbytes = new byte[4];
                        ret = ModFun.modReadCoils(io, ref p, (ushort)Hbymodus, (ushort)Commd, io.module.doCh, byte_number, Recvbytes);

                        if (ret == 0) {
                            for (int i = 0; i < byte_number; i++) {
                                poweron = poweron + (((uint)Recvbytes[i]) << (i * 8));
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            ret = 0;
                        }
                    }

                    // As in the fallback, the value and description are recorded even after a
                    // failed read.
                    switch (byte_number) {
                        case 1: descr = poweron.ToString("X1") + "h"; break;
                        case 2: descr = poweron.ToString("X4") + "h"; break;
                        case 3: descr = poweron.ToString("X6") + "h"; break;
                        case 4: descr = poweron.ToString("X8") + "h"; break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, descr);
                }
                return ret;
            }

        }
        #endregion
    }
}
