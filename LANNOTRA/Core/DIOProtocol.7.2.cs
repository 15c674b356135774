/*
 * Reads and writes PWM and digital-input settings on an I/O module, using either an ASCII command
 * string or Modbus depending on io.useProtocol (below 1 selects the ASCII path). Every method
 * records what it sent and received in the CmdDebug p and returns 0 on success, 12 when an ASCII
 * reply does not start with '!', 13 when the protocol or model is not handled, and 15 when the
 * offline command list has no entry. With an offline command list, Set methods store their command
 * in it and Get methods rebuild a reply from the stored entry, so a live device reply, when
 * present, replaces it. Get methods also refresh the parameter description via io.UpdateDescr and,
 * before io.hasFinishFirstUpdate, replay the value read through the matching Set method.
 */
namespace LANNOTRA
{
    using System;
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Fills pwmBitArr with the PWM output states and, for the 7088 models, diBitArr with the
        /// input states. p.cmdType -1 marks this as a status poll rather than a get (10) or set
        /// (11).
        /// </summary>
        public static short GetPWMDIOStatus(CIO io, ref CmdDebug p, byte[] pwmBitArr, byte[] diBitArr)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            p.cmdType = -1;
            p.cmdName = "PWM_DIO_STATUS";
            // ASCII path: one command returns both PWM and DI states for the 7088 models, whereas
            // the Modbus path further down needs a separate read for each.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // moduleType -1 addresses the module directly; otherwise the slot number is
                // inserted, e.g. address 0x02 in slot 3 gives "@02S3DI".
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("@{0:X2}DI", io.netAddress);
                }
                else
                {
                    cmd = string.Format("@{0:X2}S{1}DI", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                // Offline there is no device, so a reply of all zero states is made up, wide
                // enough for the parsing below: 8 hex digits when there are more than 16 channels,
                // otherwise 4.
                if (io.isOffline)
                {
                    if (io.module.pwmCh > 0x10)
                    {
                        rec = "!0100000000";
                    }
                    else
                    {
                        rec = "!010000";
                    }
                    // The made-up reply counts as a successful exchange, so offline polls always
                    // reach the parsing step.
                    num3 = 0;
                }
                else
                {
                    num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                }
                if (num3 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    uint num4 = 0;
                    // The data starts at index 3, after '!' and the two address characters.
                    if (rec[0] == '!')
                    {
                        // In the 7088 models the 4 data digits hold two bytes: the first is the
                        // PWM state and the second is the DI state. For example "!01" + "0301"
                        // gives PWM 0x03 and DI 0x01.
                        if ((((io.module.ID == "7088") || (io.module.ID == "7088D")) || (io.module.ID == "7088B")) || (io.module.ID == "7088BD"))
                        {
                            num4 = Convert.ToUInt16(rec.Substring(3, 2), 0x10);
                            Protocol.toBinary(num4, io.module.pwmCh, pwmBitArr);
                            num4 = Convert.ToUInt16(rec.Substring(5, 2), 0x10);
                            Protocol.toBinary(num4, io.module.diCh, diBitArr);
                        }
                        else
                        {
                            // Other models return only PWM states, as 8 hex digits when there are
                            // more than 16 channels and 4 otherwise. For example "!01" + "8001"
                            // gives 0x8001.
                            if (io.module.pwmCh > 0x10)
                            {
                                num4 = Convert.ToUInt32(rec.Substring(3, 8), 0x10);
                            }
                            else
                            {
                                num4 = Convert.ToUInt16(rec.Substring(3, 4), 0x10);
                            }
                            Protocol.toBinary(num4, io.module.pwmCh, pwmBitArr);
                        }
                        num3 = 0;
                    }
                    else
                    {
                        num3 = 12;
                    }
                }
            }
            else
            {
                p.cmdType = -1;
                // The Modbus path looks up its address under the name "PWM_ON_STATUS", so
                // p.cmdName is changed before the ModbusTable.GetModbus call.
                p.cmdName = "PWM_ON_STATUS";
                ushort modAddr = 0;
                ushort modStartAddr = 0;
                string emsg = string.Empty;
                // When the table has no entry for this model, a raw frame is built by hand after
                // the event is logged.
                if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    modAddr = 1;
                    // Frame layout: net address, modAddr in the Modbus function-code byte (1 here,
                    // read coils), start address 0x0000 and coil count pwmCh. For net address 1
                    // and 8 channels it reads "01 01 00 00 00 08".
                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, modAddr, io.module.pwmCh);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[0x400];
                    num3 = io.doModbusCmd(p, (short) cmd.Length, cmd, ref num, rec, ref responseTime);
                    if (num3 == 0)
                    {
                        // In a Modbus read-coils response, byte 3 is the first data byte, after
                        // the address, function code and byte count. Only that byte is passed on,
                        // which covers the first 8 channels.
                        Protocol.toBinary(rec[3], io.module.pwmCh, pwmBitArr);
                        p.responseTime = responseTime;
                        // The reply is recorded whether or not the exchange succeeded, so p shows
                        // what came back even on failure.
                        p.rec = Protocol.ModbusByteToStr(rec, num);
                        num3 = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, num);
                    }
                }
                else
                {
                    byte count = 0;
                    // toByte gives the number of data bytes for pwmCh coils; the same value sizes
                    // the buffer and is passed as the byte count.
                    count = (byte) toByte(io.module.pwmCh);
                    byte[] modData = new byte[count];
                    short modNum = io.module.pwmCh;
                    num3 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, modNum, count, modData);
                    uint num8 = 0;
                    // The bytes are combined little-endian, with byte i shifted by 8*i; {0x05,
                    // 0x01} gives 0x0105. The sum is built even after a failed read, but it is
                    // only used when num3 is 0.
                    for (int i = 0; i < count; i++)
                    {
                        num8 += (uint) modData[i] << (8 * i);
                    }
                    if (num3 == 0)
                    {
                        Protocol.toBinary(num8, io.module.pwmCh, pwmBitArr);
                    }
                }
                // The 7088 models need a second read for the input states. Its result replaces
                // num3, so for these models the value returned is the DI read's result.
                if ((((io.module.ID == "7088") || (io.module.ID == "7088D")) || (io.module.ID == "7088B")) || (io.module.ID == "7088BD"))
                {
                    p.cmdType = -1;
                    p.cmdName = "PWM_DI_STATUS";
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modAddr = 1;
                        // Same hand-built read-coils frame as for PWM, but starting at coil 0x0020
                        // (32) and counting diCh coils.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, modAddr, io.module.diCh);
                        byte[] buffer2 = Protocol.ModbusStrToByte(p.cmd);
                        byte[] buffer3 = new byte[0x400];
                        num3 = io.doModbusCmd(p, (short) buffer2.Length, buffer2, ref num, buffer3, ref responseTime);
                        if (num3 == 0)
                        {
                            Protocol.toBinary(buffer3[3], io.module.diCh, diBitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(buffer3, num);
                            num3 = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(buffer3, num);
                        }
                    }
                    else
                    {
                        byte[] buffer4 = new byte[1];
                        short num10 = io.module.diCh;
                        // A single data byte is read, so diBitArr receives at most 8 input states.
                        num3 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, num10, 1, buffer4);
                        if (num3 == 0)
                        {
                            Protocol.toBinary(buffer4[0], io.module.diCh, diBitArr);
                        }
                    }
                }
            }
            return num3;
        }

        /// <summary>
        /// Writes the value each PWM output takes at power-on. Bit i of poweron belongs to channel
        /// i.
        /// </summary>
        public static short SetPWMPowerOnValue(CIO io, ref CmdDebug p, uint poweron)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            short num4 = 0;
            // num3 is the number of bytes needed for pwmCh bits. The Modbus path uses it as the
            // byte count for the coil write.
            num3 = toByte(io.module.pwmCh);
            p.cmdType = 11;
            p.cmdName = "PWM_POWERON_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only moduleType -1 gets an ASCII command. For other module types cmd stays
                // empty, and the Substring and cmd[0] below rely on it being non-empty.
                if (io.module.moduleType == -1)
                {
                    // The value is always sent as 8 hex digits, e.g. address 1 and 0x0305 give
                    // "~016P00000305".
                    cmd = string.Format("~{0:X2}6P{1:X8}", io.netAddress, poweron);
                }
                p.cmd = cmd;
                // The command goes into the offline list without its first three characters ("~"
                // and the address), under the prompt "7E", which is the hex code of '~'. The Get
                // method reads the entry back in that layout.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = string.Empty;
                    strCmd = cmd.Substring(3);
                    string str4 = "PWM_POWERON_STATUS";
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), str4, strCmd, ref rec);
                    if (ind >= 0)
                    {
                        num4 = 0;
                    }
                    else
                    {
                        num4 = 15;
                    }
                }
                // A live exchange replaces the offline-list status, so when the device is online a
                // missing list entry does not cause 15.
                if (!io.isOffline)
                {
                    num4 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num4 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    return 12;
                }
                return num4;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            // The result of the lookup is not checked. Whatever modStartAddr holds after the call
            // is used for the write.
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[num3];
            // Splits poweron into num3 bytes, low byte first. For example 0x00000305 with num3 = 2
            // gives {0x05, 0x03}.
            for (int i = 0; i < num3; i++)
            {
                modData[i] = (byte) ((poweron >> (8 * i)) & 0xff);
            }
            num4 = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.pwmCh, num3, modData);
            return num4;
        }

        /// <summary>
        /// Reads the power-on PWM values into poweron and bitArr. poweron is zeroed first, so a
        /// failed read leaves 0.
        /// </summary>
        public static short GetPWMPowerOnValue(CIO io, ref CmdDebug p, ref uint poweron, byte[] bitArr)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            short num4 = 0;
            int index = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string str4 = string.Empty;
            string strCmd = string.Empty;
            short num5 = 0;
            num3 = toByte(io.module.pwmCh);
            poweron = 0;
            p.cmdType = 10;
            p.cmdName = "PWM_POWERON_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("~{0:X2}4P", io.netAddress);
                }
                p.cmd = cmd;
                index = -1;
                // Offline-list entries are kept as "7E6P" + 8 data digits + "21F", which is the
                // layout written back further down.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    parN = "PWM_POWERON_STATUS";
                    str4 = io.GetCmd(parN, ref index);
                    if ((str4 == string.Empty) || (index < 0))
                    {
                        num4 = 15;
                    }
                    else
                    {
                        // The two hex digits before the final character ("21") are turned back
                        // into a character ('!'). Together with the address and the 8 digits after
                        // the "7E6P" prefix, they rebuild a reply shaped like a live one.
                        string str6 = Convert.ToChar(Convert.ToByte(str4.Substring(str4.Length - 3, 2), 0x10)).ToString();
                        string str8 = str4.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", str6, io.netAddress, str8);
                        num4 = 0;
                    }
                }
                // Online, the device reply replaces the reply rebuilt from the offline list.
                if (!io.isOffline)
                {
                    num4 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num4 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        // The device reply is stored back into the offline list, so that a later
                        // offline read returns the latest value.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            parN = "PWM_POWERON_STATUS";
                            str4 = io.GetCmd(parN, ref index);
                            string str7 = rec.Substring(3);
                            str4 = "7E6P" + str7 + "21F";
                            string parV = io.UpdateCmd(ref index, parN, str4);
                        }
                        // Only num3*2 hex digits are parsed, two per byte. With num3 = 2 and reply
                        // "!01" + "0305…", poweron is 0x0305.
                        poweron = Convert.ToUInt32(rec.Substring(3, num3 * 2), 0x10);
                        // The description is the value as 8 hex digits plus "h", e.g. "00000305h".
                        parN = poweron.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_POWERON_STATUS", parN);
                        Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    return 12;
                }
                return num4;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // The buffer is fixed at 4 bytes, the most a 32-bit poweron can hold; num3 bytes of it
            // are filled.
            byte[] modData = new byte[4];
            num4 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.pwmCh, num3, modData);
            if (num4 == 0)
            {
                // Little-endian assembly as in GetPWMDIOStatus: byte i is added after a shift of
                // 8*i.
                for (int i = 0; i < num3; i++)
                {
                    poweron += (uint) modData[i] << (i * 8);
                }
                Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                num4 = 0;
            }
            // The description is refreshed even when the read failed, and then shows 00000000h.
            parN = poweron.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, parN);
            // Until the first update has finished, the value just read is written back through
            // SetPWMPowerOnValue. A separate CmdDebug with needUpdateSetCmd set is used, so p
            // keeps the record of this read.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMPowerOnValue(io, ref debug, poweron);
                debug.needUpdateSetCmd = false;
            }
            return num4;
        }

        /// <summary>
        /// Works like SetPWMPowerOnValue, for the safe values: command letter 'S' and name
        /// "PWM_SAFE_STATUS".
        /// </summary>
        public static short SetPWMSafeValue(CIO io, ref CmdDebug p, uint safe)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            short num4 = 0;
            num3 = toByte(io.module.pwmCh);
            p.cmdType = 11;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // For example address 1 and safe value 0xFF gives "~016S000000FF".
                    cmd = string.Format("~{0:X2}6S{1:X8}", io.netAddress, safe);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = string.Empty;
                    strCmd = cmd.Substring(3);
                    string str4 = "PWM_SAFE_STATUS";
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), str4, strCmd, ref rec);
                    if (ind >= 0)
                    {
                        num4 = 0;
                    }
                    else
                    {
                        num4 = 15;
                    }
                }
                if (!io.isOffline)
                {
                    num4 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num4 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    return 12;
                }
                return num4;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // Low byte first, e.g. 0x0102 with num3 = 2 gives {0x02, 0x01}.
            byte[] modData = new byte[num3];
            for (int i = 0; i < num3; i++)
            {
                modData[i] = (byte) ((safe >> (8 * i)) & 0xff);
            }
            num4 = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.pwmCh, num3, modData);
            return num4;
        }

        /// <summary>
        /// Works like GetPWMPowerOnValue, for the safe values. safeValue is zeroed first, so it
        /// stays 0 when nothing is parsed.
        /// </summary>
        public static short GetPWMSafeValue(CIO io, ref CmdDebug p, ref uint safeValue, byte[] bitArr)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            short num4 = 0;
            int index = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string str4 = string.Empty;
            string strCmd = string.Empty;
            short num5 = 0;
            num3 = toByte(io.module.pwmCh);
            safeValue = 0;
            p.cmdType = 10;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("~{0:X2}4S", io.netAddress);
                }
                p.cmd = cmd;
                index = -1;
                // The offline entry layout is "7E6S" + 8 data digits + "21F", as written back
                // below. Substring(4, 8) therefore picks out the data digits.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    parN = "PWM_SAFE_STATUS";
                    str4 = io.GetCmd(parN, ref index);
                    if ((str4 == string.Empty) || (index < 0))
                    {
                        num4 = 15;
                    }
                    else
                    {
                        string str6 = Convert.ToChar(Convert.ToByte(str4.Substring(str4.Length - 3, 2), 0x10)).ToString();
                        string str8 = str4.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", str6, io.netAddress, str8);
                        num4 = 0;
                    }
                }
                if (!io.isOffline)
                {
                    num4 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num4 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            parN = "PWM_SAFE_STATUS";
                            str4 = io.GetCmd(parN, ref index);
                            string str7 = rec.Substring(3);
                            // The stored entry uses the Set command letter '6S', so the offline
                            // list holds the command that would restore this value.
                            str4 = "7E6S" + str7 + "21F";
                            string parV = io.UpdateCmd(ref index, parN, str4);
                        }
                        // As with power-on, num3*2 digits are read starting after the '!' and the
                        // address.
                        safeValue = Convert.ToUInt32(rec.Substring(3, num3 * 2), 0x10);
                        parN = safeValue.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_SAFE_STATUS", parN);
                        Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    return 12;
                }
                return num4;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[4];
            num4 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.pwmCh, num3, modData);
            if (num4 == 0)
            {
                for (int i = 0; i < num3; i++)
                {
                    // Byte i lands at bits 8*i to 8*i+7, low byte first.
                    safeValue += (uint) (modData[i] << (i * 8));
                }
                Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                num4 = 0;
            }
            parN = safeValue.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, parN);
            // Writes the value back through SetPWMSafeValue before the first update finishes, as
            // GetPWMPowerOnValue does.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMSafeValue(io, ref debug, safeValue);
                debug.needUpdateSetCmd = false;
            }
            return num4;
        }

        /// <summary>
        /// Sets the PWM inversion of output level and of sequence. The ASCII and Modbus paths place
        /// the two flags at different bit positions.
        /// </summary>
        public static short SetPWMReverseOption(CIO io, ref CmdDebug p, byte hilo_level, byte hilo_squence)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            short num4 = 0;
            p.cmdType = 11;
            p.cmdName = "PWM_INVERSE_OPTION";
            string cmd = string.Empty;
            string rec = string.Empty;
            // The flags are stored in dioConfig entries 1 and 2 before any path is chosen, so the
            // module's cached configuration changes even if the send fails.
            io.module.dioConfig[1] = hilo_level;
            io.module.dioConfig[2] = hilo_squence;
            // Entry i of dioConfig becomes bit i, assuming each entry is 0 or 1. Level 1 and
            // sequence 1 with the other entries 0 give 0x06, sent as "~01D06" for address 1.
            for (int i = 0; i < 8; i++)
            {
                num4 = (short) (num4 + ((short) (io.module.dioConfig[i] << i)));
            }
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, num4);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = cmd.Substring(3);
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "PWM_INVERSE_OPTION", strCmd, ref rec);
                    if (ind >= 0)
                    {
                        num3 = 0;
                    }
                    else
                    {
                        num3 = 15;
                    }
                }
                if (!io.isOffline)
                {
                    num3 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num3 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        num3 = 12;
                    }
                }
                return num3;
            }
            p.cmdType = 11;
            p.cmdName = "PWM_INVERSE_OPTION";
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            byte[] modData = new byte[1];
            // In Modbus, bit 0 is the level and bit 1 is the sequence. Level 1 and sequence 0 give
            // 0x01.
            modData[0] = (byte) ((hilo_squence * 2) + hilo_level);
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // Two coils are written from a single byte, at the start address given by the lookup.
            num3 = ModFun.modWriteCoils(io, ref p, modStartAddr, 2, 1, modData);
            return num3;
        }

        /// <summary>
        /// Reads the two inversion flags. Each is expected to be 0 or 1, because it indexes the
        /// two-entry text array used for the description.
        /// </summary>
        public static short GetPWMReverseOption(CIO io, ref CmdDebug p, ref byte hilo_level, ref byte hilo_squence)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            int ind = -1;
            string parN = string.Empty;
            string[] strArray = new string[] { "No Inversesd", "Inversesd" };
            string rec = string.Empty;
            string strCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "PWM_INVERSE_OPTION";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                // Entries are stored as "7ED" + 2 data digits + "21F", so Substring(3, 2) gives
                // the stored configuration byte.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    ind = -1;
                    strCmd = io.GetCmd("PWM_INVERSE_OPTION", ref ind);
                    if ((strCmd == string.Empty) || (ind < 0))
                    {
                        num3 = 15;
                    }
                    else
                    {
                        string str5 = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 0x10)).ToString();
                        string str7 = strCmd.Substring(3, 2);
                        rec = string.Format("{0}{1:X2}{2}", str5, io.netAddress, str7);
                        num3 = 0;
                    }
                }
                if (!io.isOffline)
                {
                    num3 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                }
                if (num3 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The configuration byte is unpacked back into dioConfig, matching the
                        // packing in SetPWMReverseOption. Bit 1 is the level and bit 2 is the
                        // sequence, e.g. 0x04 gives level 0 and sequence 1.
                        ushort num4 = Convert.ToUInt16(rec.Substring(3, 2), 0x10);
                        Protocol.toBinary(num4, 8, io.module.dioConfig);
                        hilo_level = io.module.dioConfig[1];
                        hilo_squence = io.module.dioConfig[2];
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ind = -1;
                            strCmd = io.GetCmd("PWM_INVERSE_OPTION", ref ind);
                            string str6 = rec.Substring(3);
                            strCmd = "7ED" + str6 + "21F";
                            string parV = io.UpdateCmd(ref ind, "PWM_INVERSE_OPTION", strCmd);
                            // On the ASCII path the description is only refreshed when an offline
                            // list is in use. For 0x06 it reads "Level Inversesd Sequence
                            // Inversesd".
                            parN = "Level " + strArray[hilo_level] + " Sequence " + strArray[hilo_squence];
                            io.UpdateDescr(ref io, "PWM_INVERSE_OPTION", parN);
                        }
                        num3 = 0;
                    }
                    else
                    {
                        num3 = 12;
                    }
                }
                return num3;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[1];
            // Two coils: bit 0 of the returned byte is the level and bit 1 is the sequence. This
            // is the same layout SetPWMReverseOption writes.
            num3 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, 2, 1, modData);
            if (num3 == 0)
            {
                hilo_level = (byte) (modData[0] & 1);
                hilo_squence = (byte) ((modData[0] >> 1) & 1);
                num3 = 0;
            }
            // If the read failed, the flags keep whatever the caller passed in, and both the
            // description and the write-back below use those values.
            parN = "Level " + strArray[hilo_level] + " Sequence " + strArray[hilo_squence];
            io.UpdateDescr(ref io, p.cmdName, parN);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMReverseOption(io, ref debug, hilo_level, hilo_squence);
                debug.needUpdateSetCmd = false;
            }
            return num3;
        }

        /// <summary>
        /// Sets the DI channel enable mask, one bit per channel. p.cmdType and p.cmdName are not
        /// set here.
        /// </summary>
        public static short EnableDICh(CIO io, ref CmdDebug p, uint ChStatus)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    // When moduleType is not -1 this breaks out of the switch with num3 still 0,
                    // so the method returns 0 without sending anything.
                    if (io.module.moduleType != -1)
                    {
                        break;
                    }
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The mask is sent as at least two hex digits, e.g. address 1 and mask
                        // 0x0F give "$01D0F".
                        cmd = string.Format("${0:X2}D{1:X2}", io.netAddress, ChStatus);
                    }
                    p.cmd = cmd;
                    num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                    if (num3 == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num3 = 12;
                        }
                    }
                    return num3;
                }
                // Modbus has no command for this, so every non-ASCII protocol value returns 13.
                case 1:
                case 2:
                case 3:
                    num3 = 13;
                    break;

                default:
                    num3 = 13;
                    break;
            }
            return num3;
        }

        /// <summary>
        /// Reads the DI enable mask into ChStatus and ChBitArr. Outside ASCII mode it returns 13.
        /// </summary>
        public static short GetEnableDICh(CIO io, ref CmdDebug p, ref uint ChStatus, byte[] ChBitArr)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            p.cmdType = 10;
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("${0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                // There is no offline handling here; the command always goes to the device.
                num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                if (num3 == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Two hex digits after '!' and the address make up the mask, e.g. "!01" +
                        // "3F" gives 0x3F, which sets channels 0 to 5.
                        ChStatus = Convert.ToUInt32(rec.Substring(3, 2), 0x10);
                        Protocol.toBinary(ChStatus, io.module.diCh, ChBitArr);
                        num3 = 0;
                    }
                    else
                    {
                        num3 = 12;
                    }
                }
                return num3;
            }
            return 13;
        }

        /// <summary>
        /// Writes the DI connection enable flag. The ASCII path sends it as a single hex digit,
        /// which fits values 0 to 15.
        /// </summary>
        public static short SetDIConnection(CIO io, ref CmdDebug p, short enableFlag)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            p.cmdType = 11;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // For example address 1 and flag 1 give "$01LC01".
                        cmd = string.Format("${0:X2}LC0{1:X1}", io.netAddress, enableFlag);
                    }
                    p.cmd = cmd;
                    // The offline entry is stored under "ENABLE_DI_CONNECTION" with prompt "24",
                    // the hex code of '$'. The part after "$AA" is stored, e.g. "LC01".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int ind = -1;
                        string strCmd = cmd.Substring(3);
                        string prompt = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string str4 = "ENABLE_DI_CONNECTION";
                        io.SetCmd(ref ind, prompt, str4, strCmd, ref rec);
                        if (ind >= 0)
                        {
                            num3 = 0;
                        }
                        else
                        {
                            num3 = 15;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                    }
                    // The reply fields are stored only when the reply starts with '!'; any other
                    // reply is error 12.
                    if ((num3 == 0) && (rec[0] == '!'))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num3 = 12;
                        }
                    }
                    else if (num3 == 0)
                    {
                        num3 = 12;
                    }
                    return num3;
                }
                case 1:
                case 2:
                case 3:
                {
                    byte[] close = new byte[1];
                    ushort modAddr = 0;
                    // 0x111 (273) is the fallback start address. It is put back when the table has
                    // no entry, since the failed lookup may have changed it.
                    ushort modStartAddr = 0x111;
                    ushort[] data = new ushort[14];
                    string emsg = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modStartAddr = 0x111;
                    }
                    // These three models hold the flag as an integer written with modWriteInt.
                    // Other models hold it as coils.
                    if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                    {
                        num3 = ModFun.modWriteInt(io, ref p, modStartAddr, enableFlag);
                        return num3;
                    }
                    close[0] = (byte) enableFlag;
                    // The flag is sent as one data byte for diCh coils.
                    num3 = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.diCh, 1, close);
                    return num3;
                }
            }
            return 13;
        }

        /// <summary>
        /// Reads the DI connection enable flag. Modbus reads go through a different path for LC104,
        /// SC4104 and SC6104.
        /// </summary>
        public static short GetDIConnection(CIO io, ref CmdDebug p, ref short enableFlag)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            int ind = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string strCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        cmd = string.Format("${0:X2}LC1", io.netAddress);
                    }
                    p.cmd = cmd;
                    // Stored entries look like "24LC0" + data + "21F". The rebuilt reply uses the
                    // data between the 5-character prefix and the 3-character suffix.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        ind = -1;
                        parN = "ENABLE_DI_CONNECTION";
                        strCmd = io.GetCmd(parN, ref ind);
                        if ((strCmd == string.Empty) || (ind < 0))
                        {
                            num3 = 15;
                        }
                        else
                        {
                            string str5 = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 0x10)).ToString();
                            // For example, the entry "24LC0121F" has length 9, so Substring(5, 1)
                            // gives "1" and the rebuilt reply for address 1 is "!011".
                            string str7 = strCmd.Substring(5, strCmd.Length - 8);
                            rec = string.Format("{0}{1:X2}{2}", str5, io.netAddress, str7);
                            num3 = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                    }
                    if ((num3 == 0) && (rec[0] == '!'))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // Everything after index 3 is parsed as hex, so a reply "!011" gives 1.
                        enableFlag = Convert.ToInt16(rec.Substring(3), 0x10);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ind = -1;
                            parN = "ENABLE_DI_CONNECTION";
                            strCmd = io.GetCmd(parN, ref ind);
                            string str6 = rec.Substring(3);
                            // The value is written back in the same shape as the Set entry, i.e.
                            // "LC0" plus the data under prompt "24". A later offline read then
                            // finds it.
                            strCmd = "24LC0" + str6 + "21F";
                            string parV = io.UpdateCmd(ref ind, parN, strCmd);
                            string descr = enableFlag.ToString("X") + "h";
                            io.UpdateDescr(ref io, parN, descr);
                        }
                        if (rec[0] != '!')
                        {
                            num3 = 12;
                        }
                    }
                    else if (num3 == 0)
                    {
                        num3 = 12;
                    }
                    return num3;
                }
                case 1:
                case 2:
                case 3:
                {
                    // The defaults are modAddr 3 and start 0x111. Both are restored when the table
                    // lookup fails.
                    ushort modAddr = 3;
                    ushort modStartAddr = 0x111;
                    ushort num7 = 0;
                    short modNum = 1;
                    short count = 1;
                    byte[] modData = new byte[1];
                    string emsg = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modAddr = 3;
                        modStartAddr = 0x111;
                    }
                    if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                    {
                        // The integer model reads a register value into num7.
                        num3 = ModFun.modReadInt(io, ref p, modAddr, modStartAddr, ref num7);
                    }
                    else
                    {
                        // For coil models modAddr is forced to 1, the same value the hand-built
                        // read-coils frames use, whatever the table returned.
                        modAddr = 1;
                        num3 = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.diCh, count, modData);
                    }
                    if (num3 == 0)
                    {
                        if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                        {
                            enableFlag = (short) num7;
                        }
                        else
                        {
                            enableFlag = (short) modData[0];
                        }
                    }
                    // On failure enableFlag keeps the caller's value, and the description and
                    // write-back use it.
                    parN = enableFlag.ToString("X") + "h";
                    io.UpdateDescr(ref io, p.cmdName, parN);
                    // Before the first update finishes, the value read is written back through
                    // SetDIConnection on its own CmdDebug.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug debug = new CmdDebug("SET");
                        debug.needUpdateSetCmd = true;
                        SetDIConnection(io, ref debug, enableFlag);
                        debug.needUpdateSetCmd = false;
                    }
                    return num3;
                }
            }
            return 13;
        }
        
        /// <summary>
        /// Turns a value from 0 to 15 into its uppercase hex digit's ASCII code. For example 7
        /// gives 0x37 ('7') and 11 gives 0x42 ('B'). Inputs above 15 continue past 'F'.
        /// </summary>
        private static byte hex2ascii(int hex)
        {
            byte num = 0;
            if (hex < 10)
            {
                return (byte) (0x30 + hex);
            }
            num = (byte) (hex - 10);
            return (byte) (num + 0x41);
        }
        /// <summary>
        /// Writes the power-on delay. Values above 3000 (0xBB8) are clamped to 3000, while negative
        /// values are not changed.
        /// </summary>
        public static short SetONDelayTime(CIO io, ref CmdDebug p, short delayTime)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            byte[] cmdBuf = new byte[13];
            byte num4 = 0;
            byte num5 = 0;
            byte num6 = 0;
            byte num7 = 0;
            p.cmdType = 11;
            p.cmdName = "POWERON_DELAY_TIME";
            if (delayTime >= 0xbb8)
            {
                delayTime = 0xbb8;
            }
            num4 = (byte) (delayTime & 15);
            num5 = (byte) ((delayTime >> 4) & 15);
            num6 = (byte) ((delayTime >> 8) & 15);
            num7 = (byte) ((delayTime >> 12) & 15);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // PIR130 gets the command only when its firmware, as converted by
                        // Utility.ToFirmware, is above 0x131. Otherwise cmd stays empty and the
                        // method returns 13.
                        if (io.module.ID == "PIR130")
                        {
                            if ((io.module.ID != "PIR130") || (Utility.ToFirmware(io.module.Firmware) > 0x131))
                            {
                                // The delay is sent as four hex digits. For example, 5000 is first
                                // clamped to 3000, giving "$01LC20BB8" for address 1.
                                cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                            }
                        }
                        else
                        {
                            cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                        }
                    }
                    p.cmd = cmd;
                    // The empty-command check comes before the offline list and the send, both of
                    // which index into cmd.
                    if (cmd == string.Empty)
                    {
                        num3 = 13;
                        break;
                    }
                    // The offline entry uses prompt "24" and name "POWERON_DELAY_TIME", with the
                    // part after "$AA" such as "LC20BB8".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int ind = -1;
                        string strCmd = cmd.Substring(3);
                        string prompt = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string str4 = "POWERON_DELAY_TIME";
                        io.SetCmd(ref ind, prompt, str4, strCmd, ref rec);
                        if (ind >= 0)
                        {
                            num3 = 0;
                        }
                        else
                        {
                            num3 = 15;
                        }
                    }
                    if (!io.isOffline)
                    {
                        num3 = io.doDCONCmd(p, ref num, p.cmd, ref rec, ref responseTime);
                    }
                    // As in SetDIConnection, the reply is stored only when the reply starts with
                    // '!'; any other reply is error 12.
                    if ((num3 == 0) && (rec[0] == '!'))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num3 = 12;
                        }
                    }
                    else if (num3 == 0)
                    {
                        num3 = 12;
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                    ushort modAddr = 0;
                    // The fallback register address is 0x203. It is put back when ModbusTable has
                    // no entry for this model.
                    ushort modStartAddr = 0x203;
                    ushort[] data = new ushort[14];
                    string emsg = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modStartAddr = 0x203;
                    }
                    // The clamped delay is written as one integer value at modStartAddr.
                    num3 = ModFun.modWriteInt(io, ref p, modStartAddr, delayTime);
                    break;
                }
                default:
                {
                    num3 = 13;
                    break;
                }
            }
            return num3;
        }
    }
}
