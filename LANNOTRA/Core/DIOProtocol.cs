/*
 * Builds and sends digital-output commands for one I/O module, either as ASCII text commands or as
 * Modbus, chosen by io.useProtocol. Each method labels and fills the CmdDebug record p with the
 * command sent, the reply text and the response time, and returns a short status where 0 means
 * success. On the Modbus side, ModbusTable.GetModbus supplies a function code and address; when it
 * has no entry the methods build a raw frame and send it through io.doModbusCmd, otherwise they
 * call ModFun helpers. With an offline command list, replies come from or go to entries read by
 * io.GetCmd and written by io.SetCmd. GetDOPowerON stores what it reads into io.module.doPattern
 * and, on the first update pass, feeds it back through SetDOPowerON.
 */
using System;

namespace LANNOTRA
{
	public static partial class DIOProtocol
	{
        /// <summary>
        /// Sends the whole output word doValue in one command. Returns 0 on success, 12 when an
        /// ASCII reply does not start with the expected acknowledge character, or the code from the
        /// transport or ModFun call. When io.isOffline is set, the ASCII path and the table-based
        /// Modbus path return 0 without sending anything.
        /// </summary>
        public static short WriteDO(CIO io, ref CmdDebug p, uint doValue)
        {
            short responseBytes = 0;
            // resT receives the response time from the transport call; it is copied into
            // p.responseTime only after a send.
            short resT = 0;
            // noBytes comes from toByte applied to the DO channel count. It sets how many bytes of
            // doValue are packed for Modbus coil writes and fills the byte-count field of the raw
            // 0x0F frame.
            short noBytes = toByte(io.module.doCh);
            short ret = 0;

            // cmdType and cmdName label the debug record. GetModbus receives p, and the "not
            // supported" log prints cmdName.
            p.cmdType = DIO_CMD.CMD_DO;
            p.cmdName = "DO";

            // useProtocol values below 1 take the ASCII command path; any other value takes the
            // Modbus branch further down.
            if ((int)io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == mdlType.ESeriesModule)
                {
                    if (io.module.ID == "WDT03")
                    {
                        // For this ID the value is always two hex digits, whatever doCh is.
                        // Address 0x01 and doValue 0x3 give "#010003".
                        cmd = string.Format("#{0:X2}00{1:X2}", io.netAddress, doValue);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        cmd = string.Format("@{0:X2}DO{1:X2}", io.netAddress, doValue);
                    }
                    else
                    {
                        // The digit count grows with the channel count: up to 4 channels use 1
                        // digit, up to 8 use 2, up to 16 use 4, up to 24 use 6, and anything
                        // larger uses 8. Address 0x02, doCh 12 and doValue 0xA5 give "@0200A5".
                        if (io.module.doCh <= 4)
                        {
                            cmd = string.Format("@{0:X2}{1:X1}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 4 && io.module.doCh <= 8)
                        {
                            cmd = string.Format("@{0:X2}{1:X2}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            cmd = string.Format("@{0:X2}{1:X4}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 16 && io.module.doCh <= 24)
                        {
                            cmd = string.Format("@{0:X2}{1:X6}", io.netAddress, doValue);

                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}{1:X8}", io.netAddress, doValue);
                        }
                    }
                }
                else
                {
                    // Slot-based modules include S and the slot number. Up to 8 channels use the #
                    // form with a fixed "00" pad and only the low byte, up to 16 use four digits
                    // of the low word, and more use all eight digits. Address 0x01, slot 2, doCh 8
                    // and doValue 0x1FF give "#01S200FF" after masking.
                    if (io.module.doCh <= 8)
                    {
                        cmd = string.Format("#{0:X2}S{1}00{2:X2}", io.netAddress, io.slotLocate, doValue & 0xFF);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        cmd = string.Format("@{0:X2}S{1}{2:X4}", io.netAddress, io.slotLocate, doValue & 0xFFFF);
                    }
                    else
                    {
                        cmd = string.Format("@{0:X2}S{1}{2:X8}", io.netAddress, io.slotLocate, doValue);
                    }
                }
                // The command is stored in p before any send, so the debug record holds it even
                // when the method returns early while offline.
                p.cmd = cmd;
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref responseBytes, cmd, ref rec, ref resT);
                }
                else
                {
                    // Offline: nothing is sent and ret is still 0, so the caller sees success.
                    return ret;
                }
                // The reply text is checked only when the transport returned 0; a transport error
                // code is returned unchanged.
                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    // The three IDs tested here acknowledge with '!'. Every other module must
                    // answer with '>'. Any other first character makes the result 12.
                    if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        if (rec[0] == '!')
                        {
                            ret = 0;
                        }
                        else
                        {
                            // The host watchdog event is raised only when io.wdtTimeout is set and
                            // io.quit is not. ret becomes 12 either way.
                            if (!io.quit && io.wdtTimeout)
                            {
                                EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            ret = 12;
                        }
                    }
                    else
                    {
                        // Default acknowledge character for all other modules on the ASCII write
                        // path.
                        if (rec[0] == '>')
                        {
                            ret = 0;
                        }
                        else
                        {
                            if (!io.quit && io.wdtTimeout)
                            {
                                EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            ret = 12;
                        }
                    }
                }

                return ret;
            }
            else
            {
                // Modbus path: GetModbus fills fun and addr for this command. A false result means
                // the table has no entry, and a raw frame is built instead.
                ushort fun = 0;
                ushort addr = 0;
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    string tmp = string.Empty;
                    // Packs doValue lowest byte first into noBytes space-prefixed hex pairs;
                    // doValue 0x1234 with noBytes 2 gives " 34 12". doValue is a by-value
                    // parameter, so dividing it here does not change the caller's value.
                    for (int i = 0; i < noBytes; i++)
                    {
                        tmp += string.Format(" {0:X2}", (doValue % 256) & 0xff);

                        doValue /= 256;
                    }
                    // Raw Modbus function 0x0F (write multiple coils) frame: unit address,
                    // function, start address 00 00, quantity as "00" plus doCh in one byte, then
                    // the byte count and the packed bytes. Address 1, doCh 16, noBytes 2 and
                    // doValue 0x1234 give "01 0F 00 00 00 10 02 34 12".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F " + "00" + " 00" + " 00" + " " + string.Format("{0:X2} {1:X2}" + tmp, io.module.doCh, noBytes);
                    byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                    // The receive buffer is passed to ModbusByteToStr together with responseBytes
                    // to build the reply text in p.rec.
                    byte[] receive = new byte[1024];
                    ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                    if (ret == 0)
                    {
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        // In this raw-frame path, success depends only on the transport code, not
                        // on the reply content. The watchdog event is checked on both success and
                        // failure.
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }

                        ret = 0;
                    }
                    else
                    {
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                    }
                }
                else
                {
                    // Eight-byte buffer filled lowest byte first. Only the first noBytes entries
                    // are set; the rest stay zero.
                    byte[] doValueByte = new byte[8];
                    for (int i = 0; i < noBytes; i++)
                    {
                        doValueByte[i] = (byte)((doValue % 256) & 0xFF);
                        doValue /= 256;
                    }

                    // The coil quantity passed to modWriteCoils is the full DO channel count,
                    // starting at the looked-up addr.
                    short WriteReg = io.module.doCh;
                    if (!io.isOffline)
                    {
                        ret = ModFun.modWriteCoils(io, ref p, addr, WriteReg, noBytes, doValueByte);
                    }
                    else
                    {
                        // Offline returns 0 without writing, the same as the ASCII branch.
                        return ret;
                    }
                    if (ret == 0)
                    {
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        // A failure code from modWriteCoils is returned as is. In this branch the
                        // watchdog event is checked only after a successful write.
                        ret = 0;
                    }
                }

                return ret;
            }
        }
        /// <summary>
        /// Sets one output channel, chIndex, from bitValue; any non-zero bitValue means on in the
        /// Modbus branches. p.cmdName is the channel string from Var.CHStr followed by "DO_BIT",
        /// set before the Modbus lookup that receives p.
        /// </summary>
        public static short WriteDOBit(CIO io, ref CmdDebug p, int chIndex, int bitValue)
        {
            short responseBytes = 0;
            short resT = 0;
            short noBytes = toByte(io.module.doCh);
            short ret = 0;
            p.cmdType = DIO_CMD.CMD_DO;
            p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
            if ((int)io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == mdlType.ESeriesModule)
                {
                    // On E-series modules, channels below 32 fall into banks of eight named A to
                    // D, each with a zero-based index inside its bank. Channel 10 with bitValue 1
                    // at address 0x03 gives "#03B201". Channel 32 and up use the SC form with a
                    // three-hex-digit absolute channel number.
                    if (chIndex < 8)
                    {
                        cmd = string.Format("#{0:X2}A{1:X1}{2:X2}", io.netAddress, chIndex, bitValue);
                    }
                    else if (chIndex >= 8 && chIndex < 16)
                    {
                        cmd = string.Format("#{0:X2}B{1:X1}{2:X2}", io.netAddress, chIndex - 8, bitValue);
                    }
                    else if (chIndex >= 16 && chIndex < 24)
                    {
                        cmd = string.Format("#{0:X2}C{1:X1}{2:X2}", io.netAddress, chIndex - 16, bitValue);
                    }
                    else if (chIndex >= 24 && chIndex < 32)
                    {
                        cmd = string.Format("#{0:X2}D{1:X1}{2:X2}", io.netAddress, chIndex - 24, bitValue);
                    }
                    else if (chIndex >= 32)
                    {
                        cmd = string.Format("#{0:X2}SC{1:X3}{2:X1}", io.netAddress, chIndex, bitValue);
                    }
                }
                else
                {
                    // Slot modules choose the form by the total of DI and DO channels: 16 or fewer
                    // use the # form, and up to 32 use the @ form with SC. Address 1, slot 0,
                    // channel 5 and value 1 give "#01S01501".
                    if (io.module.diCh + io.module.doCh <= 16)
                    {
                        cmd = string.Format("#{0:X2}S{1:X1}1{2:X1}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                    else if (io.module.diCh + io.module.doCh > 16 && io.module.diCh + io.module.doCh <= 32)
                    {
                        cmd = string.Format("@{0:X2}S{1:X1}SC{2:X2}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                }
                p.cmd = cmd;
                ret = io.doDCONCmd(p, ref responseBytes, cmd, ref rec, ref resT);
                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    // Here every ASCII reply must start with '>'; there is no '!' case for
                    // particular module IDs as there is in WriteDO.
                    if (rec[0] == '>')
                    {
                        ret = 0;
                    }
                    else
                    {
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort addr = 0;
                ushort fun = 0;
                p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Raw Modbus function 0x05 (write single coil) frame: the coil address is "00"
                    // plus chIndex in one byte, and the value field is FF 00 for on or 00 00 for
                    // off. Channel 3 on at address 1 gives "01 05 00 03 FF 00".
                    if (bitValue == 0)
                    {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 " + "00 " + string.Format("{0:X2}", chIndex) + " 00 00";
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 " + "00 " + string.Format("{0:X2}", chIndex) + " FF 00";
                    }

                    byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                    byte[] receive = new byte[1024];
                    ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                    if (ret == 0)
                    {
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        // Returns at once on success. The failure branch falls through to the
                        // final return with the transport code.
                        return 0;
                    }
                    else
                    {
                        if (!io.quit && io.wdtTimeout)
                        {
                            EventCenter.OnIOConfigEvent(io, DIOEvent.EVT_HOST_TIMEOUT, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                    }
                }
                else
                {
                    // With a table entry, addr is the coil returned by the lookup. Any non-zero
                    // bitValue switches it on.
                    if (bitValue == 0)
                    {
                        ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                    }
                    else
                    {
                        ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                    }
                }
            }
            return ret;

        }
        /// <summary>
        /// Uses the same single-coil write as the table branch of WriteDOBit, under a
        /// "PULSE_DO_BIT" name. It never reads useProtocol or isOffline and has no raw-frame
        /// fallback. When GetModbus finds no entry it only logs and returns 0.
        /// </summary>
        public static short Write_PulseDOBit(CIO io, ref CmdDebug p, int chIndex, int bitValue)
        {
            short noBytes = toByte(io.module.doCh);
            short ret = 0;
            p.cmdType = DIO_CMD.CMD_DO;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_DO_BIT";
            ushort addr = 0;
            ushort fun = 0;

            if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                if (bitValue == 0)
                {
                    ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                }
                else
                {
                    ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                }
            }
            return ret;

        }
        /// <summary>
        /// Reads the current output word into doValue and lets Protocol.toBinary fill doBitArr from
        /// it. doValue is reset to 0 at entry because the Modbus branches add bytes onto it.
        /// </summary>
        public static short ReadDO(CIO io, ref CmdDebug p, ref uint doValue, byte[] doBitArr)
        {
            short responseBytes = 0;
            short resT = 0;
            short noBytes = toByte(io.module.doCh);
            // At least one byte is parsed for modules with fewer than eight channels.
            if (io.module.doCh < 8)
            {
                noBytes = 1;
            }
            short ret = 0;
            int index = -1;
            string para = string.Empty;
            p.cmdType = DIO_CMD.CMD_NONE;
            p.cmdName = "DO";

            doValue = 0;
            if ((int)io.useProtocol < 1)
            {

                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == mdlType.ESeriesModule)
                {
                    if (io.module.ID == "WDT03")
                    {
                        // The first ID tested uses a '$' query ending in 6 and answers with '!'.
                        // Other E-series modules are read with a bare '@' plus the address and
                        // answer with '>'.
                        cmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        cmd = string.Format("@{0:X2}", io.netAddress);
                    }

                }
                else
                {
                    // Slot modules are read with the '$' form, the slot number and suffix 6; they
                    // answer with '!' and the address.
                    cmd = string.Format("${0:X2}S{1}6", io.netAddress, io.slotLocate);
                }

                p.cmd = cmd;

                // With an offline command list, the reply is built from the stored
                // DO_POWER_ON_VALUE entry. The two hex digits just before the last character
                // become the reply's first character, and the text from index 2 up to those digits
                // becomes the payload. For example, "aa123421z" gives '!' and "1234". When the
                // module is online, the send below replaces both ret and rec.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    para = io.GetCmd("DO_POWER_ON_VALUE", ref index);
                    if (para == string.Empty || index < 0)
                    {
                        // A missing entry sets 15. If the module is online, the send below
                        // replaces that code.
                        ret = 15;
                    }
                    else
                    {
                        string startChar = Convert.ToChar(Convert.ToByte(para.Substring(para.Length - 3, 2), 16)).ToString();
                        string buff1 = para.Substring(2, para.Length - 5);

                        rec = String.Format("{0}{1:X2}{2}", startChar, io.netAddress, buff1);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref responseBytes, p.cmd, ref rec, ref resT);
                }

                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    if (io.module.moduleType == mdlType.ESeriesModule)
                    {
                        if (io.module.ID == "WDT03")
                        {
                            if (rec.Length > 0 && rec[0] == '!')
                            {
                                // The value is the noBytes*2 hex digits right after the
                                // acknowledge character at index 0.
                                doValue = Convert.ToUInt32(rec.Substring(1, noBytes * 2), 16);
                                ret = 0;
                            }
                            else
                            {
                                return 12;
                            }
                        }
                        else
                        {
                            if (rec.Length > 0 && rec[0] == '>')
                            {
                                // A '>' reply shorter than the prompt plus noBytes*2 digits sets
                                // ret to 12 without returning. doValue then stays 0, and toBinary
                                // below still runs with it.
                                if (rec.Length < 1 + noBytes * 2)
                                {
                                    ret = 12;
                                }
                                else
                                {
                                    doValue = Convert.ToUInt32(rec.Substring(1, noBytes * 2), 16);
                                }

                            }
                            else
                            {
                                return 12;
                            }
                        }

                    }
                    else
                    {
                        if (rec.Length > 0 && rec[0] == '!')
                        {
                            // Slot-module replies carry '!' and two address digits, so the value
                            // starts at index 3. "!01A5" with noBytes 1 gives 0xA5.
                            doValue = Convert.ToUInt32(rec.Substring(3, noBytes * 2), 16);
                            ret = 0;
                        }
                        else
                        {
                            return 12;
                        }
                    }

                    // Protocol.toBinary fills doBitArr from doValue and the DO channel count.
                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                }
            }
            else
            {
                ushort fun = 0;
                ushort addr = 0;
                // In the Modbus path, an offline module reports all outputs off and returns
                // success without any lookup.
                if (io.isOffline)
                {
                    doValue = 0;

                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                    return 0;
                }
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Raw Modbus function 0x01 (read coils) frame starting at coil 0, with doCh as
                    // the one-byte quantity. Address 1 and doCh 8 give "01 01 00 00 00 08".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 " + "00 " + "00" + " 00" + " " + string.Format("{0:X2}", io.module.doCh);

                    byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                    byte[] receive = new byte[1024];

                    ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                    if (ret == 0)
                    {
                        // Coil data starts at receive[3], after the unit, function and byte-count
                        // bytes, lowest byte first. Bytes 0x34 then 0x12 give 0x1234.
                        for (short i = 0; i < noBytes; i++)
                        {
                            doValue += (uint)(receive[3 + i] << (i * 8));
                        }
                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                    }
                }
                else
                {
                    // databuf holds exactly noBytes bytes for modReadCoils. They are combined
                    // lowest byte first in the same way.
                    byte[] databuf = new byte[noBytes];
                    short WriteReg = io.module.doCh;
                    ret = ModFun.modReadCoils(io, ref p, fun, addr, WriteReg, noBytes, databuf);
                    if (ret == 0)
                    {
                        for (int i = 0; i < noBytes; i++)
                        {
                            doValue += (uint)(databuf[i] << (i * 8));
                        }

                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                    }
                }
            }
            return ret;


        }
        /// <summary>
        /// Sets the value the outputs take at power-on. On the ASCII path with an offline command
        /// list, the value is written into the list and a '!' reply is built. The command is then
        /// sent only when the module is online and p.needUpdateSetCmd is false, which lets
        /// GetDOPowerON refresh the list without sending. The Modbus path copies the bits into
        /// io.rtuDO from index 160 and then writes them to the module.
        /// </summary>
        public static short SetDOPowerON(CIO io, ref CmdDebug p, uint poweron)
        {
            short responseBytes = 0;
            short resT = 0;
            short noBytes = toByte(io.module.doCh);
            short ret = 0;
            p.cmdType = DIO_CMD.CMD_SETUP;
            p.cmdName = "DO_POWER_ON";
            if ((int)io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == mdlType.ESeriesModule)
                {
                    // The ASCII command itself carries no value. The value goes only into the
                    // offline-list entries set below.
                    cmd = string.Format("~{0:X2}5P", io.netAddress);
                }
                else
                {
                    cmd = string.Format("~{0:X2}S{1}5P", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region offline...
                    int index = -1;
                    string newA = string.Empty;
                    string newB = string.Empty;
                    // newA is the width-sized value used for DO_POWER_ON_VALUE and the EEP entry.
                    // newB is the form used for COMPARE_DO_POWER, which gets a "00" suffix for up
                    // to eight channels. poweron 0x5 at doCh 4 gives newA "5" and newB "0500"; for
                    // the two IDs tested first, newB equals newA.
                    if (io.module.doCh <= 4)
                    {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            newA = string.Format("{0:X1}", poweron);
                            newB = newA;
                        }
                        else
                        {
                            newA = string.Format("{0:X1}", poweron);
                            newB = string.Format("{0:X2}00", poweron);
                        }
                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8)
                    {
                        newA = string.Format("{0:X2}", poweron);
                        newB = string.Format("{0:X2}00", poweron);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // For these three IDs, the compare form swaps the two bytes. poweron
                        // 0x1234 gives newB "3412" while newA stays "1234".
                        if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                        {
                            newB = string.Format("{0:X2}{1:X2}", (poweron) & 0xff, (poweron >> 8) & 0xff);
                        }
                        else
                        {
                            newB = string.Format("{0:X4}", poweron);
                        }
                        newA = string.Format("{0:X4}", poweron);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24)
                    {
                        newB = string.Format("{0:X6}", poweron);
                        newA = newB;
                    }
                    else if (io.module.doCh > 24)
                    {
                        newB = string.Format("{0:X8}", poweron);
                        newA = newB;
                    }
                    // IDs starting with "87" get two more entries: the compare value and an EEP
                    // setter prefixed with "6P". The start character goes to SetCmd as two hex
                    // digits ("40" for '@', "7E" for '~'), the form that ReadDO and GetDOPowerON
                    // decode with Convert.ToByte(..., 16).
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('@')), "COMPARE_DO_POWER", newB, ref rec);
                    }

                    io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('@')), "DO_POWER_ON_VALUE", newA, ref rec);
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('~')), "SET_DO_POWER_ON_VALUE_EEP", "6P" + newA, ref rec);
                    }

                    // index is passed through every SetCmd call and checked after the last one; a
                    // negative value gives 15. Otherwise the reply is set to '!' plus the address,
                    // so the check below passes.
                    if (index < 0)
                    {

                        ret = 15;
                    }
                    else
                    {
                        ret = 0;
                        rec = "!" + io.netAddress.ToString("X2");
                    }

                    #endregion
                }
                // needUpdateSetCmd blocks the send, so ret and rec come from the offline-list
                // block above.
                if (!io.isOffline && !p.needUpdateSetCmd)
                {
                    ret = io.doDCONCmd(p, ref responseBytes, p.cmd, ref rec, ref resT);
                }

                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }

                return ret;
            }
            else
            {
                ushort fun = 0;
                ushort addr = 0;
                // Expands poweron into a doCh-length array and copies it into io.rtuDO from index
                // 160. The local copy is updated before the module write and stays changed even if
                // that write fails.
                byte[] tmp = new byte[io.module.doCh];
                Protocol.toBinary(poweron, io.module.doCh, tmp);
                for (int i = 0; i < io.module.doCh; i++)
                {
                    io.rtuDO[160 + i] = tmp[i];
                }
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Fallback for IDs containing "LC" or "SC" and the other IDs listed: write
                    // coils at the fixed address 160, the address GetDOPowerON reads back in its
                    // matching fallback.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        addr = 160;
                        byte[] datBuf = new byte[noBytes];
                        for (int i = 0; i < noBytes; i++)
                        {
                            // Bytes are packed lowest first: poweron 0x0102 with noBytes 2 gives
                            // {0x02, 0x01}.
                            datBuf[i] = (byte)((poweron >> (8 * i)) & 0xFF);
                        }
                        // On failure, the code from modWriteCoils is returned, while rtuDO already
                        // holds the new value.
                        ret = ModFun.modWriteCoils(io, ref p, addr, io.module.doCh, noBytes, datBuf);
                        if (ret == 0)
                        {
                            ret = 0;
                        }
                    }
                    else
                    {
                        // Other modules get a frame with function byte 0x46 and sub-byte 0x27,
                        // followed by the value bytes lowest first, separated by spaces with none
                        // after the last. Address 2, poweron 0x1234 and noBytes 2 give "02 46 27
                        // 34 12".
                        string tmp1 = string.Empty;
                        for (int i = 0; i < noBytes; i++)
                        {
                            if (i == noBytes - 1)
                            {
                                tmp1 += string.Format("{0:X2}", (poweron >> (8 * i)) & 0xff);
                            }
                            else
                            {
                                tmp1 += string.Format("{0:X2} ", (poweron >> (8 * i)) & 0xff);
                            }
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + tmp1;
                        byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                        byte[] receive = new byte[1024];
                        ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);

                        if (ret == 0)
                        {
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        }
                    }
                }
                else if (fun == 0x46)
                {
                    string tmp1 = string.Empty;
                    // The ID tested here sends the low two bytes high byte first instead: poweron
                    // 0x1234 becomes "12 34".
                    if (io.module.ID == "7045")
                    {
                        tmp1 = string.Format("{0:X2} ", (poweron >> 8) & 0xff) + string.Format("{0:X2}", (poweron) & 0xff);
                    }
                    else
                    {
                        for (int i = 0; i < noBytes; i++)
                        {
                            if (i == noBytes - 1)
                            {
                                tmp1 += string.Format("{0:X2}", (poweron >> (8 * i)) & 0xff);
                            }
                            else
                            {
                                tmp1 += string.Format("{0:X2} ", (poweron >> (8 * i)) & 0xff);
                            }
                        }
                    }
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + tmp1;

                    byte[] strArr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] receive = new byte[1024];
                    ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                    if (ret == 0)
                    {
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = resT;
                        p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                    }

                }
                else
                {
                    // Any other looked-up function writes the value as coils at the looked-up
                    // addr, using the full DO channel count.
                    byte[] datBuf = new byte[noBytes];
                    for (int i = 0; i < noBytes; i++)
                    {
                        datBuf[i] = (byte)((poweron >> (8 * i)) & 0xFF);
                    }

                    ret = ModFun.modWriteCoils(io, ref p, addr, io.module.doCh, noBytes, datBuf);
                }
            }
            return ret;

        }
        /// <summary>
        /// Reads the power-on output value into poweron and bitArr. It records the value in
        /// io.module.doPattern.PowerOnValue and as a hex description with an "h" suffix, and on the
        /// first update pass writes it back through SetDOPowerON. ASCII replies without '!' give
        /// 12.
        /// </summary>
        public static short GetDOPowerON(CIO io, ref CmdDebug p,ref uint poweron, byte[] bitArr)
        {
            short responseBytes = 0;
            short resT = 0;
            short noBytes = toByte(io.module.doCh);
            if (io.module.doCh < 8)
            {
                noBytes = 1;
            }
            short ret = 0;
            int index = -1;
            string para = string.Empty;
            string valueHex = string.Empty;
            string firmware = string.Empty;
            short switch_c = 0;
            poweron = 0;
            p.cmdType = DIO_CMD.CMD_POWERON;
            p.cmdName = "DO_POWER_ON";
            if ((int)io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == mdlType.ESeriesModule)
                {
                    // Query counterpart of SetDOPowerON's 5P command, built the same way for
                    // E-series and slot modules.
                    cmd = string.Format("~{0:X2}4P", io.netAddress);
                }
                else
                {
                    cmd = string.Format("~{0:X2}S{1}4P", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                #region offline
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    para = io.GetCmd("DO_POWER_ON_VALUE", ref index);
                    if (para == string.Empty || index < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        string startChar = Convert.ToChar(Convert.ToByte(para.Substring(para.Length - 3, 2), 16)).ToString();
                        string buff1 = para.Substring(2, para.Length - 5);
                        // The offline payload is reformatted to the width a live reply would have,
                        // including a "00" pad for up to eight channels, so the parsing below
                        // treats both sources alike. Stored "A5" with doCh 8 and address 1 gives
                        // "!01A500".
                        if (io.module.doCh <= 8)
                        {
                            rec = String.Format("{0}{1:X2}{2:X2}00", "!", io.netAddress, Convert.ToUInt32(buff1, 16));
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            rec = String.Format("{0}{1:X2}{2:X4}", "!", io.netAddress, Convert.ToUInt32(buff1, 16));
                        }
                        else
                        {
                            rec = String.Format("{0}{1:X2}{2:X8}", "!", io.netAddress, Convert.ToUInt32(buff1, 16));
                        }
                        ret = 0;
                    }
                }
                #endregion
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref responseBytes, p.cmd, ref rec, ref resT);
                }
                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            // These two IDs report a single hex digit right after '!' and the two
                            // address digits.
                            poweron = Convert.ToUInt32(rec.Substring(3, 1), 16);
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                            {


                                // Offline, fw stays 0, which is below 0xA200, so the swapped order
                                // below is used. A version with two dot-separated parts becomes
                                // the first part as high byte and the second as low byte, both
                                // read as hex, so "0A.10" gives 0x0A10. A
                                // single part is parsed as decimal.
                                uint fw = 0;
                                if(io.isOffline)
                                {
                                    fw = 0;
                                }
                               else 
                               {
                                   Protocol.GetFirmware(io, ref firmware);
                                string Firmware_Version = firmware;
                                string[] sarray = Firmware_Version.Split('.');
                                fw = 0;
                                if (sarray.Length == 2)
                                {
                                    fw = (Convert.ToUInt32(sarray[0], 16) << 8) + Convert.ToUInt32(sarray[1], 16);
                                }
                                else if (sarray.Length == 1)
                                {
                                    fw = Convert.ToUInt32(Firmware_Version);
                                }
                                 
                               }
                                
                                // From this firmware level on, bit 2 (value 4) of the flag read by
                                // GetDIReverseFlag selects the swapped byte order. The reply
                                // "!013412" gives 0x1234 when the bit is set and 0x3412 when it is
                                // clear.
                                if (fw >= 0xA200)
                                {
                                    // A separate CmdDebug is used so the flag read does not
                                    // overwrite the command and reply stored in p.
                                    CmdDebug c = new CmdDebug("GetDIReverseFlag");
                                    GetDIReverseFlag(io, ref c, ref switch_c);
                                    if ((switch_c & 4) == 4)
                                    {
                                        poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                    }
                                    else
                                    {
                                        poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                    }
                                }
                                else
                                {
                                    poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                }


                            }
                            else
                            {
                                poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                            }
                        }
                        else
                        {
                            // General case: noBytes*2 hex digits after '!' and the two address
                            // digits.
                            poweron = Convert.ToUInt32(rec.Substring(3, noBytes * 2), 16);
                        }

                        // The description width follows noBytes. poweron 0xA5 with noBytes 1 gives
                        // "A5h"; a noBytes outside 1 to 4 leaves valueHex empty.
                        switch (noBytes)
                        {
                            case 1:
                                valueHex = poweron.ToString("X2") + "h";
                                break;
                            case 2:
                                valueHex = poweron.ToString("X4") + "h";
                                break;
                            case 3:
                                valueHex = poweron.ToString("X6") + "h";
                                break;
                            case 4:
                                valueHex = poweron.ToString("X8") + "h";
                                break;
                        }

                        io.UpdateDescr(ref io, "DO_POWER_ON_VALUE", valueHex);

                        io.module.doPattern.PowerOnValue = poweron;


                        Protocol.toBinary(poweron, io.module.doCh, bitArr);
                        // On the first update pass, the value just read is written back with
                        // needUpdateSetCmd set, so SetDOPowerON refreshes the offline list without
                        // sending. hasFinishFirstUpdate is not changed here.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug c = new CmdDebug("SET");
                            c.needUpdateSetCmd = true;
                            SetDOPowerON(io, ref c, poweron);
                            c.needUpdateSetCmd = false;
                        }
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }

                return ret;
            }
            else
            {
                // fun and addr start as 1 and 160 and are overwritten when GetModbus finds an
                // entry.
                ushort fun = 1;
                ushort addr = 160;
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Fallback for IDs containing "LC" or "SC" and two more IDs: read coils from
                    // 160, the address SetDOPowerON writes and copies into rtuDO.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD")
                    {
                        fun = 0x01;
                        addr = 160;
                        byte[] buf = new byte[4];
                        ret = ModFun.modReadCoils(io, ref p, fun, addr, io.module.doCh, noBytes, buf);
                        if (ret == 0)
                        {
                            for (int i = 0; i < noBytes; i++)
                            {
                                poweron += (uint)(buf[i] << (i * 8));
                            }

                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            ret = 0;
                        }
                    }
                    else
                    {
                        // Read counterpart of SetDOPowerON's 0x46/0x27 frame, using sub-byte 0x28.
                        // Value bytes are taken from receive[3] onward, lowest first.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                        byte[] receive = new byte[1024];
                        ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                        if (ret == 0)
                        {
                            for (short i = 0; i < noBytes; i++)
                            {
                                poweron += (uint)(receive[3 + i] << (i * 8));
                            }

                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        }
                    }
                    // Runs whatever ret is. After a failed read, poweron is still 0 from the reset
                    // at entry, and that 0 is stored.
                    switch (noBytes)
                    {
                        case 1:
                            valueHex = poweron.ToString("X2") + "h";
                            break;
                        case 2:
                            valueHex = poweron.ToString("X4") + "h";
                            break;
                        case 3:
                            valueHex = poweron.ToString("X6") + "h";
                            break;
                        case 4:
                            valueHex = poweron.ToString("X8") + "h";
                            break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, valueHex);

                }
                else
                {
                    if (fun == 0x46)
                    {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] strArr = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receive = new byte[1024];
                        ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                        if (ret == 0)
                        {
                            // The same ID as in SetDOPowerON's 0x46 branch reads two bytes high
                            // byte first: receive[3] = 0x12 and receive[4] = 0x34 give 0x1234.
                            if (io.module.ID == "7045")
                            {
                                poweron = (uint)((receive[3] << 8) + receive[4]);
                            }
                            else
                            {
                                for (short i = 0; i < noBytes; i++)
                                {
                                    poweron += (uint)(receive[3 + i] << (i * 8));
                                }
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = resT;
                            p.rec = Protocol.ModbusByteToStr(receive, responseBytes);
                        }
                    }
                    else
                    {
                        byte[] databuf = new byte[4];
                        ret = ModFun.modReadCoils(io, ref p, fun, addr, io.module.doCh, noBytes, databuf);
                        if (ret == 0)
                        {
                            for (int i = 0; i < noBytes; i++)
                            {
                                poweron += (uint)(databuf[i] << (i * 8));
                            }

                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            ret = 0;
                        }
                    }
                    // In this branch one-byte values use format X1, so 0x05 becomes "5h" while
                    // 0xA5 stays "A5h".
                    switch (noBytes)
                    {
                        case 1:
                            valueHex = poweron.ToString("X1") + "h";
                            break;
                        case 2:
                            valueHex = poweron.ToString("X4") + "h";
                            break;
                        case 3:
                            valueHex = poweron.ToString("X6") + "h";
                            break;
                        case 4:
                            valueHex = poweron.ToString("X8") + "h";
                            break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;

                    io.UpdateDescr(ref io, p.cmdName, valueHex);
                }

                // The Modbus branch of SetDOPowerON does not look at needUpdateSetCmd, so this
                // call writes the value back to the module and mirrors it into rtuDO. It runs
                // only when the read above succeeded.
                if (ret == 0 && !io.hasFinishFirstUpdate)
                {
                    CmdDebug cmd = new CmdDebug("SET");

                    cmd.needUpdateSetCmd = true;
                    SetDOPowerON(io, ref cmd, poweron);
                    cmd.needUpdateSetCmd = false;
                }
            }
            return ret;
        }
	}
}
