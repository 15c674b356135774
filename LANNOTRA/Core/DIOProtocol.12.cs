/*
 * Implements the digital-output commands for one I/O module described by a CIO: writing all
 * outputs or one bit, pulsing a bit, reading the outputs back, and setting or reading the power-on
 * output value. Each public method fills the CmdDebug record p with a command name, the command
 * text, the reply and the response time, then picks a path by io.useProtocol: below 1 it builds an
 * ASCII command for io.doDCONCmd, otherwise it asks ModbusTable.GetModbus for a function code and
 * address. When the table has no entry it builds a raw Modbus frame itself, and when it has one it
 * goes through the ModFun helpers. In ASCII mode with an offline command table, SetDOPowerON
 * writes the DO_POWER_ON_VALUE entry that ReadDO and GetDOPowerON later read to build a reply
 * locally. The Modbus branch of GetDOPowerON calls SetDOPowerON with the value it read until
 * io.hasFinishFirstUpdate is set.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Writes all digital outputs at once from doValue, with bit 0 as channel 0. The ASCII
        /// protocol is used when useProtocol is below 1, otherwise Modbus. The result is 0 on
        /// success or an ERROR_STATUS code.
        /// </summary>
        public static short WriteDO(CIO io, ref CmdDebug p, UInt32 doValue)
        {
            // responseLength carries the status the method returns, where 0 means success. It
            // starts at 0, so the early offline returns below report success.
            short responseLength = 0;
            short responseTime = 0;
            short doSize = 0;
            short recLength = 0;

            // doSize is the byte count toByte gives for doCh channels. It sizes the packed coil
            // bytes on the Modbus paths.
            doSize = toByte(io.module.doCh);
            // p is the caller's debug record. cmdType and cmdName are set here, and cmd, rec and
            // responseTime are filled as the exchange goes on. p is also what
            // ModbusTable.GetModbus receives below.
            p.cmdType = 2;
            p.cmdName = "DO";
            // Any useProtocol value below 1, including a negative one, takes the ASCII branch. All
            // other values take the Modbus branch.
            if (io.useProtocol < 1)
            {
                String cmd_asc = string.Empty;
                String rec = string.Empty;
                //create command
                if (io.module.moduleType == M8K.SUB_MODULE)
                {
                    // WDT03 uses the "#AA00" form with the value in at least two hex digits. For
                    // example, address 1 and doValue 0x3C give "#01003C". There is no mask, so a
                    // value above 0xFF prints more digits.
                    if (io.module.ID == "WDT03")
                    {
                        cmd_asc = string.Format("#{0:X2}00{1:X2}", io.netAddress, doValue);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        // These three IDs use "@AADO" followed by the value. For example, address
                        // 0x0A and doValue 0x05 give "@0ADO05".
                        cmd_asc = string.Format("@{0:X2}DO{1:X2}", io.netAddress, doValue);
                    }
                    else
                    {
                        // The number of hex digits follows the channel count, one digit per 4
                        // channels. For example, 12 channels, address 1 and doValue 0xA5 give
                        // "@0100A5".
                        if (io.module.doCh <= 4)
                        {
                            // Up to 4 channels the value takes one hex digit. For example, address
                            // 2 and doValue 0x9 give "@029".
                            cmd_asc = string.Format("@{0:X2}{1:X1}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 4 && io.module.doCh <= 8)
                        {
                            cmd_asc = string.Format("@{0:X2}{1:X2}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            cmd_asc = string.Format("@{0:X2}{1:X4}", io.netAddress, doValue);
                        }
                        else if (io.module.doCh > 16 && io.module.doCh <= 24)
                        {
                            cmd_asc = string.Format("@{0:X2}{1:X6}", io.netAddress, doValue); 
                        }
                        else
                        {
                            // Above 24 channels, eight digits cover the full width of a UInt32.
                            cmd_asc = string.Format("@{0:X2}{1:X8}", io.netAddress, doValue); 
                        }
                        
                    }
                }
                else
                {
                    // Every moduleType other than SUB_MODULE puts the slot number after 'S'. For
                    // example, address 2, slot 3 and doValue 0x81 give "#02S30081".
                    if (io.module.doCh <= 8)
                    {
                        // The value is masked to the low byte so X2 prints exactly two digits and
                        // the command keeps a fixed length.
                        cmd_asc = string.Format("#{0:X2}S{1}00{2:X2}", io.netAddress,io.slotLocate, doValue & 0xff);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // From 9 to 16 channels the '@' form with four digits is used. For
                        // example, address 1, slot 0 and doValue 0x1234 give "@01S01234".
                        cmd_asc = string.Format("@{0:X2}S{1}{2:X4}", io.netAddress, io.slotLocate, doValue & 0xffff);
                    }
                    else
                    {
                        // Above 16 channels all 32 bits are printed, unmasked, in eight digits.
                        cmd_asc = string.Format("@{0:X2}S{1}{2:X8}", io.netAddress,io.slotLocate, doValue);
                    }
                }
                // p.cmd is set before the send, so the debug record shows the command even when
                // offline or when the exchange fails.
                p.cmd = cmd_asc;
                if (!io.isOffline)
                {
                    // doDCONCmd fills rec and responseTime through ref. A non-zero status is
                    // returned to the caller unchanged, and p.rec and p.responseTime are then not
                    // updated.
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                else
                {
                    // When offline, p.cmd is still set for display, but nothing is sent and 0 is
                    // returned.
                    return responseLength;
                }
                // The reply text is checked only after the transport reports success.
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        // These three IDs acknowledge with '!', and the others use '>'. rec must
                        // be non-empty when doDCONCmd returns 0, because rec[0] is read.
                        if (rec[0] == '!')
                        {
                            responseLength = 0;
                        }
                        else
                        {
                            // The watchdog warning is raised only for a rejected reply, and only
                            // while io.quit is false.
                            if (io.wdtTimeout)
                            {
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            // FORMAT_ERROR means a reply arrived but did not start with the
                            // expected acknowledgement character.
                            responseLength = ERROR_STATUS.FORMAT_ERROR;
                        }
                    }
                    else
                    {
                        if (rec[0] == '>')
                        {
                            responseLength = 0;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (!io.quit)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            responseLength = ERROR_STATUS.FORMAT_ERROR;
                        }
                    }
                }

                return responseLength;
            }
            else
            {
                // dataAddress and funCode are filled by ModbusTable.GetModbus when it finds an
                // entry for this module and p.
                ushort dataAddress = 0;
                ushort funCode = 0;
                string cmdValue = string.Empty;
                // A false return means no table entry, so the method logs that and builds a raw
                // frame of its own.
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    // The log entry does not stop the write, and the raw frame is still sent.
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    string valueStr = string.Empty;
                    // Coil bytes go least significant first, and doValue is used up by the shifts.
                    // For example, 0x1234 with doSize 2 gives " 34 12".
                    for (int i = 0; i < doSize; i++)
                    {
                        valueStr += string.Format(" {0:X2}", doValue % 256 & 0xff);
                        doValue = doValue >> 8;
                    }
                    // This is Modbus function 0F (write multiple coils) from address 0. The
                    // quantity is doCh and the byte count is doSize. For example, 16 channels at
                    // address 1 gives "01 0F 00 00 00 10 02 34 12".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 00 00 00 " + string.Format("{0:X2} {1:X2}" + valueStr, io.module.doCh, doSize); ;
                    // ModbusStrToByte turns the hex text into bytes, so the bytes sent are exactly
                    // what p.cmd shows.
                    byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                    // The reply buffer is 1024 bytes, and doModbusCmd reports how many of them
                    // were used in recLength.
                    byte[] rec = new byte[1024];
                    // The raw frame is sent whatever io.isOffline holds.
                    responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                    if (responseLength == 0)
                    {
                        p.responseTime = responseTime;
                        // The reply bytes are turned back into hex text for the debug record.
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        // On this fallback path the watchdog warning is checked both on success
                        // and on failure.
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        responseLength = 0;
                    }
                    else
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        // On failure the reply and time are still recorded, so a failed exchange
                        // can be inspected through p.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                    }
                }
                else
                {

                    // The buffer holds 8 bytes, so doSize must not exceed 8.
                    byte[] valueByte = new byte[8];
                    // The packing is the same as on the raw path: lowest byte first, and doValue
                    // is used up by the shifts.
                    for (int i = 0; i < doSize; i++)
                    {
                        valueByte[i] = (byte)(doValue % 256 & 0xff);
                        doValue = doValue >> 8;
                    }
                    // Despite its name, coilAddress carries the coil count doCh.
                    short coilAddress = io.module.doCh;
                    // Offline, nothing is sent and 0 is returned, as on the ASCII path.
                    if (!io.isOffline)
                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, coilAddress, doSize, valueByte);
                    else
                        return responseLength;
                    // On this table path the watchdog warning is checked only after a successful
                    // write. A failure status is returned as it is.
                    if (responseLength == 0)
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        responseLength = 0;
                    }
                }
                return responseLength;
            }
        }
        /// <summary>
        /// Sets one output channel chIndex to bitValue and returns 0 or an ERROR_STATUS code. On
        /// the Modbus paths any non-zero bitValue turns the coil on. On the ASCII paths bitValue is
        /// printed as hex, as it stands.
        /// </summary>
        public static short WriteDOBit(CIO io, ref CmdDebug p, Int32 chIndex, Int32 bitValue)
        {
            short responseLength = 0;
            short responseTime = 0;
            short doSize = 0;
            short recLength = 0;

            doSize = toByte(io.module.doCh);
            p.cmdType = 2;
            // Var.CHStr(chIndex) prefixes the name, so each channel's command gets its own name in
            // p.
            p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;
                //create command
                if (io.module.moduleType == M8K.SUB_MODULE)
                {
                    // Sub modules address one channel as a group letter A–D (8 channels each) plus
                    // an offset within the group. For example, chIndex 10 with value 1 at address
                    // 1 gives "#01B201". From channel 32 on, the SC form carries the full index in
                    // three hex digits.
                    if (chIndex < 8)
                        cmd_asc = string.Format("#{0:X2}A{1:X1}{2:X2}", io.netAddress, chIndex, bitValue);
                    else if (chIndex >= 8 && chIndex < 16)
                        cmd_asc = string.Format("#{0:X2}B{1:X1}{2:X2}", io.netAddress, chIndex - 8, bitValue);
                    else if (chIndex >= 16 && chIndex < 24)
                        cmd_asc = string.Format("#{0:X2}C{1:X1}{2:X2}", io.netAddress, chIndex - 16, bitValue);
                    else if (chIndex >= 24 && chIndex < 32)
                        cmd_asc = string.Format("#{0:X2}D{1:X1}{2:X2}", io.netAddress, chIndex - 24, bitValue);
                    else if (chIndex >= 32)
                        cmd_asc = string.Format("#{0:X2}SC{1:X3}{2:X1}", io.netAddress, chIndex, bitValue);

                }
                else
                {
                    // Slot modules choose the form by the total DI+DO count. Up to 16 channels the
                    // short form with a one-digit channel is used. From 17 to 32 the SC form uses
                    // two digits.
                    if ((io.module.diCh + io.module.doCh) <= 16)
                    {
                        // Short form example: address 1, slot 2, channel 5 and value 1 give
                        // "#01S21501".
                        cmd_asc = string.Format("#{0:X2}S{1:X1}1{2:X1}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                    else if ((io.module.diCh + io.module.doCh) > 16 && (io.module.diCh + io.module.doCh) <= 32)
                    {
                        // SC form example: address 1, slot 2, channel 20 and value 0 give
                        // "@01S2SC1400". A total above 32 channels matches neither form and leaves
                        // cmd_asc empty.
                        cmd_asc = string.Format("@{0:X2}S{1:X1}SC{2:X2}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                }
                // p.cmd is recorded before sending, as in WriteDO.
                p.cmd = cmd_asc;
                // This path has no offline check, so the command is always sent.
                responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only '>' counts as an acknowledgement here, for every module ID. Any other
                    // first character gives FORMAT_ERROR after the watchdog check.
                    if (rec[0] == '>')
                    { 
                        responseLength = 0;
                    }
                    else
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        responseLength = ERROR_STATUS.FORMAT_ERROR;
                    }
                }
                return responseLength;
            }
            else
            {
                ushort dataAddress = 0;
                ushort funCode = 0;
                string cmdValue = string.Empty;
                p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
                // The table is asked for the channel-named command. Without an entry a raw
                // function 05 frame is built.
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // This is Modbus function 05: FF 00 turns the coil on and 00 00 turns it off.
                    // Only one byte of chIndex is printed as the low address byte, so the index
                    // must stay below 256.
                    if (bitValue == 0)
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " 00 00";
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " FF 00";
                    
                    // For example, address 1, channel 3 and value 1 give "01 05 00 03 FF 00",
                    // which is converted to six bytes.
                    byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    // This raw frame is sent whatever io.isOffline holds.
                    responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                    if (responseLength == 0)
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);                        
                        // Success returns 0 directly after the debug record is filled.
                        return 0;
                    }
                    else
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        
                        // On failure the status from doModbusCmd is left in responseLength and
                        // returned at the end.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);

                    }
                }
                else
                {

                    // On the table path, modWriteSingleCoil gets true for any non-zero bitValue.
                    // This path has no watchdog check.
                    if (bitValue == 0)
                        responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, false);
                    else
                        responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, true);
                }
                return responseLength;
            }
        }
        /// <summary>
        /// Pulses one output bit through the Modbus table only. When the table has no entry,
        /// nothing is sent and 0 is returned after the log entry.
        /// </summary>
        public static short Write_PulseDOBit(CIO io, ref CmdDebug p, Int32 chIndex, Int32 bitValue)
        {
            // responseLength stays 0 when the table has no entry, which is why that case reports
            // 0.
            short responseLength = 0;
            short responseTime = 0;
            short doSize = 0;
            short recLength = 0;

            doSize = toByte(io.module.doCh);
            p.cmdType = 2;
            // Apart from this command name, the write is the same modWriteSingleCoil call as
            // WriteDOBit's table path.
            p.cmdName = Var.CHStr(chIndex) + "PULSE_DO_BIT";

            ushort dataAddress = 0;
            ushort funCode = 0;
            string cmdValue = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                // Any non-zero bitValue writes true, and the helper's status is returned.
                if (bitValue == 0)
                    responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, false);
                else
                    responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, true);
            }
            return responseLength;
        }
        /// <summary>
        /// Reads the current outputs into doValue and spreads them into doBitArr, one byte per
        /// channel. doValue is reset to 0 first.
        /// </summary>
        public static short ReadDO(CIO io, ref CmdDebug p, ref UInt32 doValue, byte[] doBitArr)
        {
            short responseLength = 0;
            short responseTime = 0;//response time
            short doSize = 0;
            short recLength = 0;
            int pstart = -1;
            string dioOut = string.Empty;
            string _cmdName = string.Empty;
            doSize = toByte(io.module.doCh);
            // Fewer than 8 channels still take one full byte in the reply.
            if (io.module.doCh < 8)
                doSize = 1;
            p.cmdType = -1;
            p.cmdName = "DO";
            // doValue is cleared so the byte sums below start from zero. On any failure the caller
            // gets 0.
            doValue = 0;
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == M8K.SUB_MODULE)
                {
                    // WDT03 sends "$AA6" and other sub modules send a bare "@AA". For example,
                    // address 1 gives "$016" or "@01".
                    if (io.module.ID == "WDT03")
                        cmd_asc = string.Format("${0:X2}6", io.netAddress);
                    else
                        cmd_asc = string.Format("@{0:X2}", io.netAddress);
                }
                else
                {
                    // Slot modules send "$AAS" plus the slot and "6". For example, address 2 and
                    // slot 3 give "$02S36".
                    cmd_asc = string.Format("${0:X2}S{1}6", io.netAddress,io.slotLocate);
                }
                p.cmd = cmd_asc;
                // remote8K modules skip the offline table even when one is present.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    pstart = -1;
                    //check cmd in the CMD table
                    dioOut = io.GetCmd("DO_POWER_ON_VALUE", ref pstart);
                    if (dioOut == string.Empty || pstart < 0)
                        responseLength = ERROR_STATUS.CMD_NOT_FOUND;
                    else
                    {
                        // The offline answer is built from the DO_POWER_ON_VALUE table entry. The
                        // two hex digits just before the last character give the reply's leading
                        // character, and the characters from index 2 up to that point are the
                        // data. The module address is put between them. dioOut must be at least 5
                        // characters long.
                        string preFix = Convert.ToChar(Convert.ToByte(dioOut.Substring(dioOut.Length - 3, 2), 16)).ToString();
                        string postFix = dioOut.Substring(2, dioOut.Length - 5);
                        // The built reply is the prefix character, the address in two hex digits,
                        // then the stored data.
                        rec = string.Format("{0}{1:X2}{2}", preFix, io.netAddress, postFix);
                        responseLength = ERROR_STATUS.NO_ERROR;
                    }
                }
                // When online, the real reply replaces any answer built from the table.
                if (!io.isOffline)
                {
                    // doDCONCmd overwrites rec and responseLength, so a CMD_NOT_FOUND from the
                    // table step does not survive when online.
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                // Offline without a table, responseLength stays 0 and rec stays empty, so the
                // rec.Length checks below return FORMAT_ERROR.
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;

                    if (io.module.moduleType == M8K.SUB_MODULE)
                    {
                        if (io.module.ID == "WDT03")
                        {
                            if (rec.Length > 0 && rec[0] == '!')
                            {
                                // Data position depends on the reply form. WDT03 sends '!' then
                                // data, other sub modules send '>' then data, and slot modules
                                // send '!' and two address characters before the data, so there
                                // the data starts at index 3.
                                doValue = Convert.ToUInt32(rec.Substring(1, doSize * 2), 16);
                                responseLength = 0;
                            }
                            else
                                return ERROR_STATUS.FORMAT_ERROR;
                        }
                        else
                        {
                            if (rec.Length > 0 && rec[0] == '>')
                            {
                                // The length check applies only to this reply form, so the other
                                // forms rely on the reply being long enough.
                                if (rec.Length < 1 + doSize * 2)
                                {
                                    // doValue stays 0 here, and toBinary below still runs with it.
                                    responseLength = ERROR_STATUS.FORMAT_ERROR;
                                }
                                else
                                {
                                    // For example, doSize 2 and rec ">1234" give doValue 0x1234.
                                    doValue = Convert.ToUInt32(rec.Substring(1, doSize * 2), 16);
                                }
                            }
                            else
                                return ERROR_STATUS.FORMAT_ERROR;
                        }
                    }
                    else
                    {
                        if (rec.Length > 0 && rec[0] == '!')
                        {
                            // For example, doSize 1 and rec "!01A5" give doValue 0xA5, read from
                            // index 3.
                            doValue = Convert.ToUInt32(rec.Substring(3, doSize * 2), 16);
                            responseLength = 0;
                        }
                        else
                            return ERROR_STATUS.FORMAT_ERROR;
                    }
                    // toBinary spreads the doCh low bits of doValue into doBitArr, which must hold
                    // at least doCh entries.
                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                }
                return responseLength;
            }
            else
            {
                ushort dataAddress=0;
                ushort funCode=0;
                string cmdValue=string.Empty;
                if (!ModbusTable.GetModbus(io,p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // This is Modbus function 01 (read coils) from address 0, with the quantity
                    // doCh in one byte. For example, address 1 and 16 channels give "01 01 00 00
                    // 00 10".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 00 00 " + string.Format("{0:X2}", io.module.doCh);
                    
                    byte[] sendCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    responseLength = io.doModbusCmd(p, (short)sendCmd.Length, sendCmd, ref recLength, rec, ref responseTime);
                    if (responseLength == 0)
                    {
                        // Read-coil reply data starts at index 3, after address, function and byte
                        // count. Each byte holds 8 channels, lowest byte first.
                        for (int i = 0; i < doSize; i++)
                            doValue += (UInt32)rec[3 + i] << i*8;
                        // For example, rec[3] = 0x34 and rec[4] = 0x12 give doValue 0x1234 before
                        // it is spread into bits.
                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                    }
                    else
                    {                        
                        // On failure doValue stays 0 and doBitArr is not touched, but the reply is
                        // recorded.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                    }
                }
                else
                {
                    // The buffer is doSize bytes long, and its bytes are combined lowest first.
                    byte[] valueByte = new byte[doSize];
                    // coilAddress holds the channel count and is passed as the coil quantity.
                    short coilAddress = io.module.doCh;
                    // Unlike the write methods, the table's funCode is passed through to
                    // modReadCoils.
                    responseLength = ModFun.modReadCoils(io, ref p, funCode, dataAddress, coilAddress, doSize, valueByte);
                    if (responseLength == 0)
                    {
                        for (int i = 0; i < doSize; i++)
                            doValue += (UInt32)valueByte[i] << i * 8;
                        Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                    }
                }
                return responseLength;
            }
        }
        /// <summary>
        /// Sets the value the outputs take at power-on. When offline with a command table, it
        /// writes table entries instead.
        /// </summary>
        public static short SetDOPowerON(CIO io, ref CmdDebug p, UInt32 poweron)
        {
            short responseLength = 0;
            short responseTime = 0;//response time
            short doSize = 0;
            short recLength = 0;

            doSize = toByte(io.module.doCh);
            // cmdName "DO_POWER_ON" is shared with GetDOPowerON, and the two are told apart only
            // by cmdType.
            p.cmdType = 11;
            p.cmdName = "DO_POWER_ON";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == M8K.SUB_MODULE)
                {
                    // The sub-module command is "~AA5P", so address 1 gives "~015P". The slot form
                    // below gives "~01S35P" for slot 3.
                    cmd_asc = string.Format("~{0:X2}5P", io.netAddress);
                }
                else
                {
                    cmd_asc = string.Format("~{0:X2}S{1}5P", io.netAddress,io.slotLocate);
                }
                p.cmd = cmd_asc;
                // With an offline command table the new value is written into the table entries
                // instead of the module, and the reply "!" plus the address is made up locally. A
                // flag still below 0 after the SetCmd calls means no entry took the value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    // SetCmd updates flag through ref. Its final value after the up to three
                    // SetCmd calls decides the result.
                    int flag = -1;
                    string cmd_asc1 = string.Empty;
                    string d1 = string.Empty;
                    // cmd_asc1 is the text stored as DO_POWER_ON_VALUE, and d1 is the text stored
                    // as COMPARE_DO_POWER. Up to 4 channels, 87211 and GPS721 store one digit in
                    // both. Other IDs pad d1, so 0x5 gives cmd_asc1 "5" and d1 "0500".
                    if (io.module.doCh <= 4)
                    {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            cmd_asc1 = string.Format("{0:X1}", poweron);
                            d1 = cmd_asc1;
                        }
                        else
                        {
                            cmd_asc1 = string.Format("{0:X1}", poweron);
                            d1=string.Format("{0:X2}00", poweron);
                        }

                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8)
                    {
                        // From 5 to 8 channels, for example, 0xA5 gives cmd_asc1 "A5" and d1
                        // "A500".
                        cmd_asc1 = string.Format("{0:X2}", poweron);
                        d1 = string.Format("{0:X2}00", poweron);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // For these three IDs the compare entry stores the low byte first. For
                        // example, 0x1234 is stored as "3412", while cmd_asc1 keeps "1234".
                        if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                            d1 = string.Format("{0:X2}{1:X2}", (poweron & 0xFF),(poweron>>8 &0xff));//高低位相反
                        else
                            d1 = string.Format("{0:X4}", poweron);
                        cmd_asc1 = string.Format("{0:X4}", poweron);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24)
                    {
                        // From 17 to 24 channels both texts are the same six digits, for example
                        // "00ABCD" for 0xABCD.
                        d1 = string.Format("{0:X6}", poweron);
                        cmd_asc1 = d1;
                    }
                    else if (io.module.doCh > 24)
                    {
                        d1 = string.Format("{0:X8}", poweron);
                        cmd_asc1 = d1;
                    }
                    // Only IDs starting with "87" get the compare entry and the EEP entry. ID must
                    // be at least two characters long, or Substring throws.
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        // The first argument is "40", the hex code of '@', formatted with X2.
                        io.SetCmd(ref flag, string.Format("{0:X2}", Convert.ToByte('@')), "COMPARE_DO_POWER", d1, ref rec);
                    }
                    
                    // The DO_POWER_ON_VALUE entry is written for every module, and it is also the
                    // entry GetDOPowerON and ReadDO read back.
                    io.SetCmd(ref flag, string.Format("{0:X2}", Convert.ToByte('@')), "DO_POWER_ON_VALUE", cmd_asc1, ref rec);
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        // The EEP entry gets "7E", the hex code of '~', and its value is "6P"
                        // followed by cmd_asc1, for example "6PA5".
                        io.SetCmd(ref flag, string.Format("{0:X2}", Convert.ToByte('~')), "SET_DO_POWER_ON_VALUE_EEP", "6P"+cmd_asc1, ref rec);
                    }
                    if (flag < 0)
                        responseLength = ERROR_STATUS.CMD_NOT_FOUND;
                    else
                    {
                        responseLength = ERROR_STATUS.NO_ERROR;
                        // The local reply is '!' plus the address, for example "!01" for address
                        // 1. The check below then accepts it when offline.
                        rec = '!' + io.netAddress.ToString("X2");
                    }
                }
                // Online, the module's reply and status replace anything made up from the table.
                if (!io.isOffline)
                {
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // rec must hold at least one character here, or Substring throws.
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }

                    else
                    {
                        return ERROR_STATUS.FORMAT_ERROR;
                    }
                }
                else
                {
                    return responseLength;
                }
            }
            else
            {
                ushort dataAddress=0;
                ushort funCode=0;
                string cmdValue=string.Empty;
                // The power-on bits are copied into io.rtuDO at the DO_POWER_ON offset before
                // anything is sent. The local image is therefore updated even if the write then
                // fails.
                byte[] valueBit = new byte[io.module.doCh];
                Protocol.toBinary(poweron, io.module.doCh,valueBit);
                for (int i = 0; i < io.module.doCh; i++)
                    io.rtuDO[M8K.DO_POWER_ON+i] = valueBit[i];

                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // IndexOf matches "LC" or "SC" anywhere in the ID, not only at the start.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        // Without a table entry these IDs write coils at M8K.DO_POWER_ON, the same
                        // offset used for rtuDO above.
                        dataAddress = M8K.DO_POWER_ON;
                        byte[] valueByte = new byte[doSize];
                        for (int i = 0; i < doSize; i++)
                        {
                            // Bytes go lowest first: 0x1234 gives 34, 12.
                            valueByte[i] = (byte)((poweron>>8*i) & 0xff);
                        }
                        // The coil count is doCh and the payload is doSize bytes, and the helper's
                        // status is returned.
                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            responseLength = 0;
                        }
                    }
                    else
                    {
                        // The bytes are joined with single spaces and no trailing space. For
                        // example, doSize 2 and 0x1234 give "34 12".
                        string valueStr = string.Empty;
                        for (int i = 0; i < doSize; i++)
                        {
                            if (i == doSize - 1)
                                valueStr += string.Format("{0:X2}", (poweron>>8*i) & 0xff);
                            else
                                valueStr += string.Format("{0:X2} ", (poweron>>8*i) & 0xff);
                        }
                        // The value bytes follow "46 27", lowest byte first and separated by
                        // spaces.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + valueStr;
                        // For example, address 1 and that value give "01 46 27 34 12". This frame
                        // is sent whatever io.isOffline holds.
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                }
                else
                {

                    // A table funCode of 0x46 selects the "46 27" frame. Any other code writes
                    // coils at the table's dataAddress.
                    if (funCode == 0x46)
                    {
                        string valueStr = string.Empty;
                        // 7045 sends the high byte first, while every other module sends the low
                        // byte first.
                        if (io.module.ID == "7045")
                        {
                            // This form always sends exactly two bytes, whatever doSize is. For
                            // example, 0x1234 gives "12 34".
                            valueStr = string.Format("{0:X2} ", (poweron >> 8) & 0xff) + string.Format("{0:X2}", (poweron) & 0xff);
                        }
                        else
                        {
                            for (int i = 0; i < doSize; i++)
                            {
                                if (i == doSize - 1)
                                    valueStr += string.Format("{0:X2}", (poweron >> 8 * i) & 0xff);
                                else
                                    valueStr += string.Format("{0:X2} ", (poweron >> 8 * i) & 0xff);
                            }
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + valueStr;
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    else
                    {
                        byte[] valueByte = new byte[doSize];
                        for (int i = 0; i < doSize; i++)
                        {
                            valueByte[i] = (byte)((poweron >> 8 * i) & 0xff);
                        }

                        // The coil write uses the table address with doCh coils and doSize bytes,
                        // lowest first.
                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, io.module.doCh, doSize, valueByte);
                    }
                }
                return responseLength;
            }
        }
        //////读取DO电源启动值 0<= chIndex <=15
        public static short GetDOPowerON(CIO io,ref CmdDebug p, ref UInt32 poweron,byte[] bitArr)
        {
            short responseLength = 0;
            short responseTime = 0;//response time
            short doSize = 0;
            short recLength = 0;
            int pstart = -1;
            string dioOut = string.Empty;
            string descOut = string.Empty;
            string desc = string.Empty;
            string value = string.Empty;
            short dir = 0;
            doSize = toByte(io.module.doCh);
            if (io.module.doCh < 8)
                doSize = 1;
            // poweron is cleared so the byte sums start at zero. A failed read leaves it 0.
            poweron = 0;
            p.cmdType = 10;
            p.cmdName = "DO_POWER_ON";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == M8K.SUB_MODULE)
                {
                    // The sub-module request is "~AA4P", so address 1 gives "~014P".
                    cmd_asc = string.Format("~{0:X2}4P", io.netAddress);
                }
                else
                {
                    cmd_asc = string.Format("~{0:X2}S{1}4P", io.netAddress,io.slotLocate);
                }
                p.cmd = cmd_asc;
                // As in ReadDO, remote8K modules skip the offline table, and an online reply
                // overwrites the result built here.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    pstart = -1;
                    dioOut = io.GetCmd("DO_POWER_ON_VALUE", ref pstart);
                    if (dioOut == string.Empty || pstart < 0)
                        responseLength = ERROR_STATUS.CMD_NOT_FOUND;
                    else
                    {
                        string preFix=Convert.ToChar(Convert.ToByte(dioOut.Substring(dioOut.Length-3,2),16)).ToString();
                        string postFix=dioOut.Substring(2,dioOut.Length-5);
                        //因为DO的关系，这里是直接解析的值
                        if(io.module.doCh<=8)
                            rec = string.Format("{0}{1:X2}{2:X2}00", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        else if (io.module.doCh > 8&&io.module.doCh<=16)
                            rec = string.Format("{0}{1:X2}{2:X4}", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        else
                            rec = string.Format("{0}{1:X2}{2:X8}", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        responseLength = ERROR_STATUS.NO_ERROR;
                    }
                }
                if (!io.isOffline)
                {
                    // doDCONCmd replaces rec and the status built from the table.
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // rec must be non-empty here, or Substring throws.
                    if (rec.Substring(0, 1) == "!")
                    {
                        // These two IDs answer with a single hex digit at index 3.
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                            poweron = Convert.ToUInt32(rec.Substring(3, 1), 16);
                        else
                        {
                            if (io.module.doCh > 8 && io.module.doCh <= 16)
                            {
                                // For these three IDs the byte order of the reply depends on
                                // firmware. Below 0xa200 the two data bytes come swapped. At or
                                // above it, bit 0x4 of the GetDIReverseFlag result decides. For
                                // example, rec "!013412" read swapped gives 0x1234, and read
                                // straight gives 0x3412. When offline, firmware stays 0, so the
                                // swapped form is used.
                                if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                                {
                                    //通过FIRMWARE的版本号决定数据如何解析
                                    UInt32 firmware = 0;
                                    if (io.isOffline)
                                    {
                                        firmware = 0;
                                    }
                                    else
                                    {
                                        // GetFirmware fills value with the version text, which is
                                        // split on '.' below.
                                        Protocol.GetFirmware(io, ref value);
                                        string[] valueList = value.Split('.');
                                        firmware = 0;
                                        // A version string "a.b" becomes a as the high byte and b
                                        // as the low byte, both read as hex, and a single part is
                                        // read as decimal. Any other number of parts leaves
                                        // firmware at 0.
                                        if (valueList.Length == 2)
                                            firmware = (Convert.ToUInt32(valueList[0], 16) << 8) + Convert.ToUInt32(valueList[1], 16);
                                        else if (valueList.Length == 1)
                                            firmware = Convert.ToUInt32(value);
                                    }
                                    //老版本 高低位相反
                                    if (firmware<0xa200 )
                                    {
                                        // For example, version "A1.05" gives firmware 0xA105,
                                        // which is below 0xA200, so the swapped read is used.
                                        poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                    }
                                    else
                                    {
                                        // A separate CmdDebug is used so the flag query does not
                                        // overwrite the caller's record in p.
                                        CmdDebug cmd = new CmdDebug("GetDIReverseFlag");

                                        
                                        GetDIReverseFlag(io, ref cmd, ref dir);
                                        if ((dir & 0x4) == 0x4)
                                        {
                                            poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                        }
                                        else
                                        {
                                            poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                        }

                                    }
                                }
                                else
                                {
                                    // Other 9-to-16-channel modules read four digits in order. For
                                    // example, "!011234" gives 0x1234.
                                    poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                }
                            }
                            else
                            {
                                // Other widths read doSize*2 digits from index 3. For example,
                                // doSize 1 and "!01A500" give 0xA5.
                                poweron = Convert.ToUInt32(rec.Substring(3, doSize * 2), 16);
                            }
                        }
                        // A description is made only for doSize 1 to 4, otherwise it stays empty.
                        switch (doSize)
                        {
                            case 1:
                                desc = poweron.ToString("X2") + 'h';
                                break;
                            case 2:
                                desc = poweron.ToString("X4") + 'h';
                                break;
                            case 3:
                                desc = poweron.ToString("X6") + 'h';
                                break;
                            case 4:
                                desc = poweron.ToString("X8") + 'h';
                                break;
                        }
                        // UpdateDescr stores desc under DO_POWER_ON_VALUE, and io is passed by
                        // ref.
                        io.UpdateDescr(ref io,"DO_POWER_ON_VALUE", desc);
                        io.module.doPattern.PowerOnValue = poweron;
                        // bitArr gets one entry per channel from poweron, after PowerOnValue is
                        // stored.
                        Protocol.toBinary(poweron, io.module.doCh, bitArr);
                        return 0;
                    }
                    else
                        return ERROR_STATUS.FORMAT_ERROR;
                }
                else
                {
                    return responseLength;
                }
            }
            else
            {
                // These are the defaults used before the table lookup, which may overwrite them.
                ushort dataAddress = M8K.DO_POWER_ON;
                ushort funCode = 0x1;
                string cmdValue = string.Empty;
                // On a table hit, funCode and dataAddress are replaced by the table's values.
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Without a table entry, IDs containing "LC" or "SC" and the two 7024 IDs read
                    // coils at M8K.DO_POWER_ON with function 01. All others use the "46 28"
                    // request.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID=="7024U" || io.module.ID=="7024UD")
                    {
                        funCode = 0x1;
                        dataAddress = M8K.DO_POWER_ON;
                        // Four bytes are enough only while doSize is 4 or less.
                        byte[] valueByte = new byte[4];
                        // modReadCoils fills valueByte, which is combined lowest byte first. For
                        // example, 0x34 and 0x12 give 0x1234.
                        responseLength = ModFun.modReadCoils(io, ref p, funCode, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += (UInt32)valueByte[i] << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            responseLength = 0;
                        }
                    }
                    else
                    {
                        // The request is the address followed by "46 28", for example "01 46 28".
                        // Its data bytes are read from rec[3] on, lowest first.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        // This raw request is sent whatever io.isOffline holds.
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += Convert.ToUInt32(rec[3+i]) << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);                           
                            responseLength = 0;
                        }
                        else
                        {                           
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    // The description and PowerOnValue are updated even after a failed read, when
                    // poweron is still 0.
                    switch (doSize)
                    {
                        case 1:
                            desc = poweron.ToString("X2") + 'h';
                            break;
                        case 2:
                            desc = poweron.ToString("X4") + 'h';
                            break;
                        case 3:
                            desc = poweron.ToString("X6") + 'h';
                            break;
                        case 4:
                            desc = poweron.ToString("X8") + 'h';
                            break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, desc);
                }
                else
                {
                    if (funCode == 0x46)
                    {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        // The reply data starts at rec[3], as on the raw path above.
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            // 7045 returns the high byte first, mirroring the write in
                            // SetDOPowerON.
                            if (io.module.ID == "7045")
                                poweron = (((UInt32)(rec[3])) << 8) + rec[4];
                            else
                            {
                                for (int i = 0; i < doSize; i++)
                                    poweron += Convert.ToUInt32(rec[3 + i]) << i * 8;
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    else
                    {
                        // Four bytes are enough only while doSize is 4 or less.
                        byte[] valueByte = new byte[4];
                        responseLength = ModFun.modReadCoils(io, ref p, funCode, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += (UInt32)valueByte[i] << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            responseLength = 0;
                        }
                    }
                    switch (doSize)
                    {
                        case 1:
                            // This switch prints doSize 1 with X1, so 0x5 gives "5h" while 0xA5
                            // still gives "A5h".
                            desc = poweron.ToString("X1") + 'h';
                            break;
                        case 2:
                            desc = poweron.ToString("X4") + 'h';
                            break;
                        case 3:
                            desc = poweron.ToString("X6") + 'h';
                            break;
                        case 4:
                            desc = poweron.ToString("X8") + 'h';
                            break;
                    }
                    // As on the raw path, PowerOnValue is set whether the read succeeded or not.
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, desc);
                }
                /////在解析的时候设置DO Power ON
                if (!io.hasFinishFirstUpdate)
                {
                    // Until io.hasFinishFirstUpdate is set, the value just read is written back
                    // through SetDOPowerON. That also copies it into io.rtuDO and sends a write,
                    // even when the read failed and poweron is 0. Only the Modbus branch reaches
                    // this, because the ASCII branch returns earlier.
                    CmdDebug cmdTmp1 = new CmdDebug("SET");
                    cmdTmp1.needUpdateSetCmd = true;
                    SetDOPowerON(io, ref cmdTmp1, poweron);
                    // needUpdateSetCmd is true only for the duration of that SetDOPowerON call.
                    cmdTmp1.needUpdateSetCmd = false;
                }
                return responseLength;
            }
        }
    }
}
