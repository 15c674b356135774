// DIOProtocol: the members that only DIOProtocol.12.cs, DIOProtocol.2.2.cs, DIOProtocol.2.cs, DIOProtocol.3.cs, DIOProtocol.5.cs, DIOProtocol.7.2.cs, DIOProtocol.8.2.cs, DIOProtocol.cs, DIOProtocol.5.cs, DIOProtocol.6.cs, DioProtocol.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Threading;
using System.IO.Ports;
using System.Net.Sockets;
using System.Linq;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {

        /// <summary>
        /// Sends the ASCII command that sets the DI channel enable mask, and only XN modules get
        /// it. A '!' reply returns 0 and any other reply returns 12. A failing doDCONCmd passes its
        /// own code through. Protocols 1 to 3 and any other value return 13. A non-XN module under
        /// protocol -1 or 0 leaves the switch through the inner break and returns 0 without sending
        /// anything.
        /// </summary>
        public static short EnableDICh(CIO io, ref CmdDebug p, uint ChStatus)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    if (io.module.moduleType != (short)Var.ModuleType.XN)
                    {
                        break;
                    }
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // ChStatus is written with the X2 format, which pads to two hex digits but
                        // does not cut wider values. For example, address 1 with mask 0x0F gives
                        // "$01D0F", and a mask of 0x1FF would give three digits.
                        cmd = string.Format("${0:X2}D{1:X2}", io.netAddress, ChStatus);
                    }
                    p.cmd = cmd;
                    // doDCONCmd fills returnedLength and responseTime by reference. Only
                    // responseTime is copied into p, and only after a successful call.
                    ret = io.doDCONCmd(p, ref returnedLength, cmd, ref rec, ref responseTime);
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // rec[0] is indexed with no length check, so a call that returns 0 is
                        // expected to leave at least one character in rec.
                        if (rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    return ret;
                }
                case 1:
                case 2:
                case 3:
                    ret = 13;
                    break;

                default:
                    ret = 13;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Reads the DI enable mask into ChStatus and ChBitArr. Outside ASCII mode it returns 13.
        /// </summary>
        public static short GetEnableDICh(CIO io, ref CmdDebug p, ref uint ChStatus, byte[] ChBitArr)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            // cmdType is set before the protocol test, so p is marked as a get even on the path
            // that returns 13.
            p.cmdType = CmdDebug.CT_GET;
            // A value below 1 covers both -1 and 0. The switch-based methods in this class treat
            // these two values as the ASCII protocols, and 1 to 3 as Modbus.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only XN modules get a command here. For any other module type, cmd stays empty
                // when it is stored in p and passed to doDCONCmd.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("${0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                ret = io.doDCONCmd(p, ref returnedLength, cmd, ref rec, ref responseTime);
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The mask is the two hex digits after '!' and the two-character address.
                        // For example, "!010F" gives ChStatus 0x0F, and toBinary then spreads it
                        // over diCh entries of ChBitArr.
                        ChStatus = Convert.ToUInt32(rec.Substring(3, 2), 0x10);
                        Protocol.toBinary(ChStatus, io.module.diCh, ChBitArr);
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
                return ret;
            }
            return 13;
        }

        /// <summary>
        /// Reads the digital output state into doValue, and through Protocol.toBinary into one
        /// entry per DO channel in doBitArr. In ASCII mode the reply comes from the module, or
        /// offline from a reply rebuilt out of the stored command list. In Modbus mode it reads
        /// coils through the table entry, or through a fixed fallback frame when the table has
        /// none. Offline Modbus reports every output as off.
        /// </summary>
        public static short ReadDO(CIO io, ref CmdDebug p, ref uint doValue, byte[] doBitArr)
        {
            short responseBytes = 0;
            short resT = 0;
            // noBytes is the number of bytes that hold doCh bits, and it sets how many hex pairs
            // or received bytes are parsed. For example, 12 outputs give 2 bytes, so 4 hex digits
            // are read from an ASCII reply.
            short noBytes = toByte(io.module.doCh);
            // toByte already returns 1 for 1 to 7 channels. This branch also makes a count of 0,
            // for which toByte gives 0, and negative counts parse one byte.
            if (io.module.doCh < 8)
            {
                noBytes = 1;
            }
            short ret = 0;
            int index = -1;
            string para = string.Empty;
            p.cmdType = -1;
            p.cmdName = "DO";

            // doValue is cleared first because both Modbus paths build it with +=, and the ASCII
            // paths leave it at 0 when they fail.
            doValue = 0;
            if ((int)io.useProtocol < 1)
            {

                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Three request forms each have their own reply form, and the parse step below
                    // follows the same three cases. WDT03 sends "$AA6" and expects '!' followed
                    // directly by data. Other XN modules send "@AA" and expect '>'. Slot modules
                    // send "$AAS<slot>6" and expect '!' plus the address.
                    if (io.module.ID == "WDT03")
                    {
                        cmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        cmd = string.Format("@{0:X2}", io.netAddress);
                    }

                }
                else
                {
                    cmd = string.Format("${0:X2}S{1}6", io.netAddress, io.slotLocate);
                }

                p.cmd = cmd;

                // When a stored command list exists and the module is not remote8K, a reply is
                // built from the stored DO_POWER_ON_VALUE entry instead of asking the module. If
                // the entry is missing or its slot is negative, ret becomes 15.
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
                        // The stored entry is sliced by position: the text from index 2 up to
                        // five from the end is the body. It becomes the data of a reply in the
                        // form the module itself would send.
                        string buff1 = para.Substring(2, para.Length - 5);
                        // The body is parsed as hex and padded back to noBytes*2 digits, so body
                        // "3" with 2 bytes becomes "0003". A body that is not valid hex makes
                        // Convert.ToUInt32 throw a FormatException.
                        string sData = Convert.ToUInt32(buff1, 16).ToString("X" + (noBytes * 2));

                        // rec is shaped to match what the parse step expects for each module kind,
                        // so stored and live replies go through the same parsing.
                        if (io.module.moduleType != (short)Var.ModuleType.XN)
                            rec = String.Format("!{0:X2}{1}", io.netAddress, sData);
                        else if (io.module.ID == "WDT03")
                            rec = "!" + sData;
                        else
                            rec = ">" + sData;
                        ret = 0;
                    }
                }
                // When online, the live command overwrites both ret and rec, so the stored reply
                // only counts offline. Offline with no stored list, ret stays 0 and rec stays
                // empty, and each branch below then returns 12 because of its length check.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref responseBytes, p.cmd, ref rec, ref resT);
                }

                if (ret == 0)
                {
                    p.responseTime = resT;
                    p.rec = rec;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (io.module.ID == "WDT03")
                        {
                            if (rec.Length > 0 && rec[0] == '!')
                            {
                                // A WDT03 reply carries no address, so the DO hex starts right
                                // after the '!'. For example, "!0F" with one byte gives 0x0F.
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
                                // A '>' reply that is too short sets ret to 12 without returning.
                                // toBinary below then still runs with doValue 0.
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
                            // Slot-module replies carry the address after '!', so the data starts
                            // at index 3. For example, "!0100FF" with 2 bytes gives 0x00FF.
                            doValue = Convert.ToUInt32(rec.Substring(3, noBytes * 2), 16);
                            ret = 0;
                        }
                        else
                        {
                            return 12;
                        }
                    }

                    // This runs whenever ret was 0 after the call, including the short-reply case
                    // that just set ret to 12. The early returns on a bad lead character leave
                    // doBitArr untouched.
                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                }
            }
            else
            {
                ushort fun = 0;
                ushort addr = 0;
                if (io.isOffline)
                {
                    doValue = 0;

                    Protocol.toBinary(doValue, io.module.doCh, doBitArr);
                    return 0;
                }
                // GetModbus receives p with cmdName "DO" and fills fun and addr. A false result
                // sends the fixed fallback frame and logs the command as not supported.
                if (!ModbusTable.GetModbus(io, ref p, ref fun, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback frame is written as hex text: slave address, function 01 (read
                    // coils), start 00 00, then a count of 00 and doCh as one byte. For example,
                    // address 1 with 8 outputs gives "01 01 00 00 00 08".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 " + "00 " + "00" + " 00" + " " + string.Format("{0:X2}", io.module.doCh);

                    byte[] strArr = Protocol.ModbusStrToByte(p.cmd);

                    byte[] receive = new byte[1024];

                    ret = io.doModbusCmd(p, (short)strArr.Length, strArr, ref responseBytes, receive, ref resT);
                    if (ret == 0)
                    {
                        // Coil data starts at receive[3], after the address, function and
                        // byte-count bytes, with the lowest byte first. For example, data bytes
                        // 0x05 and 0x01 give doValue 0x0105.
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
                    byte[] databuf = new byte[noBytes];
                    short WriteReg = io.module.doCh;
                    // doCh is passed as the count and noBytes as the buffer size. databuf is
                    // combined lowest byte first, in the same way as the fallback path.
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


        //For both the GDINPUT and the MODBUS protocol.
        public static short SetPIR_BuzzerMode(CIO io, ref CmdDebug p, Int16 mode)
        {
            // Writes the buzzer and sensor-output mode of a PIR module. In ASCII mode it sends an
            // EEPROM write, or offline records it in the stored command list. In Modbus mode, IDs
            // containing PIR130 get one coil and other IDs get two coils taken from the low byte
            // of mode. Protocols outside -1 to 3 return 13.
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    string rec_EEPROM_63K = String.Empty;
                    // Only moduleType -1 gets a command. For any other type the command stays
                    // empty, and the Substring(3) in the storage step below would throw on it.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // mode fills the last two hex digits. For example, address 2 and mode 3
                        // give "$02LC9C003".
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LC9C0{1:X2}",
                         io.netAddress, mode);
                    }

                    p.cmd = cmd_EEPROM_63K;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // The entry is stored as two pieces: the command without its first three
                        // characters (lead character and address), and the lead character's code
                        // as two hex digits, filed under PIR_BUZZER_MODE. For example, '$' is
                        // stored as "24".
                        string cmd = cmd_EEPROM_63K.Substring(3);
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM_63K[0]));
                        string descr = "PIR_BUZZER_MODE";
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM_63K);

                        // SetCmd reports the slot it used through pos. A negative pos means
                        // nothing was stored, and the result is 15.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }

                    // When online, the live reply replaces whatever SetCmd left in rec_EEPROM_63K,
                    // and the live result code replaces code.
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }

                    // Success needs code 0 and a reply starting with '!'. A code of 0 with an
                    // empty reply or a different lead character becomes 12, and a nonzero code
                    // passes through unchanged. Offline, the outcome depends on what SetCmd wrote
                    // into the reply string.
                    if (code == (Int16)0x0 && rec_EEPROM_63K.Length > 0 && rec_EEPROM_63K[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM_63K;

                        if (rec_EEPROM_63K[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }
                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    ushort func_16 = 276;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 5;
                    string descrip = String.Empty;
                    byte[] coil_value = new byte[1];
                    // Only the low byte of mode goes into the coil buffer, so for example mode
                    // 0x103 is sent as 0x03.
                    coil_value[0] = (byte)(mode & 0xFF);
                    short coil_count = 0;

                    // IndexOf matches "PIR130" anywhere in the ID, not only as the whole ID.
                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_16 = 273;
                        // Any nonzero mode switches the single coil on, and only 0 switches it
                        // off.
                        if (mode == 0) code = ModFun.modWriteSingleCoil(io, ref p, func_16, false);
                        else code = ModFun.modWriteSingleCoil(io, ref p, func_16, true);
                    }
                    else //for PIR-5015/5011/5001
                    {
                        func_16 = 276;
                        coil_count = 2;
                        // Two coils starting at 276 are written from a one-byte buffer holding the
                        // low byte of mode. This address and count match what GetPIR_BuzzerMode
                        // reads back for these models.
                        code = ModFun.modWriteCoils(io, ref p, func_16, coil_count, 1, coil_value);
                    }

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }


        /// <summary>
        /// Reads the PIR buzzer and sensor-output mode into mode and stores readable text for it
        /// with UpdateDescr. ASCII mode reads by EEPROM command, or offline rebuilds a reply from
        /// the stored list, then rewrites the stored entry from the reply. Modbus mode reads one or
        /// two coils. Before the first full update has finished, it writes the value back through
        /// SetPIR_BuzzerMode with needUpdateSetCmd set.
        /// </summary>
        public static short GetPIR_BuzzerMode(CIO io, ref CmdDebug p, ref Int16 mode)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    string rec_EEPROM_63K = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For example, address 2 gives "$02LCAC0". Module types other than -1
                        // leave the command empty.
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LCAC0",
                         io.netAddress);
                    }

                    p.cmd = cmd_EEPROM_63K;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_BUZZER_MODE";
                        // GetCmd looks up the stored entry by its description text and returns its
                        // slot through pos. An empty entry or a negative pos gives 15.
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The entry is in the form written back below: "24LC9C0" + data +
                            // "21F". In "24LC9C00321F" the two hex digits before the last
                            // character are "21", which gives '!', and index 7 gives "03". With
                            // address 2 the rebuilt reply is "!0203".
                            string first_char = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM_63K = String.Format("{0}{1:X2}{2}", first_char, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }

                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }

                    if (code == (Int16)0x0 && rec_EEPROM_63K.Length > 0 && rec_EEPROM_63K[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM_63K;

                        // mode is the two hex digits after the lead character and address, so
                        // "!0203" gives 3.
                        mode = Convert.ToInt16(rec_EEPROM_63K.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_BUZZER_MODE";
                            old_descr = io.GetCmd(old_value, ref pos);

                            // The stored entry is rebuilt from everything after the address. For
                            // example, "!0203" becomes "24LC9C00321F". UpdateCmd then replaces the
                            // slot that GetCmd found.
                            string data_section = rec_EEPROM_63K.Substring(3);
                            old_descr = "24LC9C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // PIR130 takes its text from Var.checksumStr indexed by mode, so mode
                            // must be a valid index into that table.
                            if (io.module.ID.IndexOf("PIR130") != -1)
                            {
                                hex = Var.checksumStr[mode];
                            }
                            else
                            {
                                // The meaning of modes 1 and 2 depends on useProtocol. Above 0, 1
                                // means sensor output only and 2 means buzzer only. Otherwise the
                                // two are swapped. Any mode outside 0 to 3 leaves the text empty.
                                switch (mode)
                                {
                                    case 0:
                                        hex = "Buzzer Disable, Sensor Output Disable";
                                        break;
                                    case 1:
                                        if (io.useProtocol > 0) hex = "Buzzer Disable, Sensor Output Enable";
                                        else hex = "Buzzer Enable, Sensor Output Disable";
                                        break;
                                    case 2:
                                        if (io.useProtocol > 0) hex = "Buzzer Enable, Sensor Output Disable";
                                        else hex = "Buzzer Disable, Sensor Output Enable";
                                        break;
                                    case 3:
                                        hex = "Buzzer Enable, Sensor Output Enable";
                                        break;
                                }
                            }
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM_63K[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }


                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    ushort func_01 = 0x01;
                    ushort func_01_address = 273;
                    string descrip_2 = String.Empty;
                    short length = 0x1;
                    byte[] value_2 = new byte[4];

                    // IDs containing PIR130 read one coil at 273, and other IDs read two coils at
                    // 276. These are the same places SetPIR_BuzzerMode writes.
                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_01_address = 273;
                        length = 0x1;
                    }
                    else //for PIR-5015/5011/5001
                    {
                        func_01_address = 276;
                        length = 0x2;
                    }
                    // value_2[0] holds the coil bits, so with two coils mode can come out as 0 to
                    // 3.
                    code = ModFun.modReadCoils(io, ref p, func_01, func_01_address, length, (short)0x1, value_2);

                    if (code == (short)0x0)
                    {
                        mode = (Int16)value_2[0];
                        if (io.module.ID.IndexOf("PIR130") != -1)
                        {
                            hex = Var.checksumStr[mode];
                        }
                        else
                        {
                            switch (mode)
                            {
                                case 0:
                                    hex = "Buzzer Disable, Sensor Output Disable";
                                    break;
                                case 1:
                                    if (io.useProtocol > 0) hex = "Buzzer Disable, Sensor Output Enable";
                                    else hex = "Buzzer Enable, Sensor Output Disable";
                                    break;
                                case 2:
                                    if (io.useProtocol > 0) hex = "Buzzer Enable, Sensor Output Disable";
                                    else hex = "Buzzer Disable, Sensor Output Enable";
                                    break;
                                case 3:
                                    hex = "Buzzer Enable, Sensor Output Enable";
                                    break;
                            }
                        }
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // Before the first full update, the value read is written back through
                        // SetPIR_BuzzerMode with a new CmdDebug flagged needUpdateSetCmd. The flag
                        // is cleared once the call returns.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_BuzzerMode(io, ref p_set, mode);
                            p_set.needUpdateSetCmd = false;
                        }
                    }


                    break;
                default:
                    code = 13;
                    break;

            }

            return code;
        }


        /// <summary>
        /// Sends a universal I/O configuration word to a slot module in ASCII form. Module type -1
        /// returns 13 at once. Every other module is sent "#AAS&lt;slot&gt;U&lt;word&gt;" whatever
        /// useProtocol is. A reply starting with '&gt;' returns 0, and any other reply returns 12.
        /// </summary>
        public static short SetUIOConfig(CIO io, ref CmdDebug p, ushort UConfig)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = CmdDebug.CT_SET;

            if (io.module.moduleType == (short)-0x1)
            {
                return 13;
            }
            else //io.module.moduleType == 0x0 || == 0x2
            {
                // The word is always four hex digits. For example, address 1, slot 2 and UConfig
                // 0x00FF give "#01S2U00FF".
                cmd = String.Format("#{0:X2}S{1:X1}U{2:X4}",
                    io.netAddress, io.slotLocate, UConfig);
            }
            
            p.cmd = cmd;
            // Neither value that doDCONCmd returns by reference is copied into p in this method.
            code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);

            if (code == (short)0x0)
            {
                // rec[0] is indexed directly, so a successful call must leave a non-empty reply.
                if (rec[0] == '>') code = (Int16)0x0; //ACK
                else code = 12; //NACK
            }

            return code;

        }


        public static short GetUIOConfig(CIO io, ref CmdDebug p, ref ushort UConfig, Byte[] UBitArr)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            short length;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = CmdDebug.CT_GET;
            length = toByte(io.module.doCh);

            if (io.module.moduleType == (short)-0x1)
            {
                return 13;
            }
            else //io.module.moduleType == 0x0 || == 0x2
            {
                // For example, address 1 and slot 2 give "$01S2U2".
                cmd = String.Format("${0:X2}S{1:X1}U2",
                    io.netAddress, io.slotLocate);
            }
            p.cmd = cmd;
            code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);

            if (code == (short)0x0)
            {
                if (rec[0] != '!') return 12; //NACK
                // Everything after the lead character and address is parsed as hex. For example,
                // "!0100FF" gives 0x00FF. More than four significant digits overflow UInt16 and
                // throw an OverflowException.
                UConfig = Convert.ToUInt16(rec.Substring(3), 16);
                // UBitArr must have room for 16 entries whatever the module's channel count.
                Protocol.toBinary(UConfig, 16, UBitArr);
                code = (Int16)0x0; //ACK
            }


            return code;
        }


        /// <summary>
        /// Reads a one-digit power-on status from a slot module with "~AAS&lt;slot&gt;4PS". Only
        /// protocols -1 and 0 are handled. Under any other protocol nothing is sent and the initial
        /// -1 is returned. Module type -1 returns 13.
        /// </summary>
        public static short GetPowerONStatus(CIO io, ref CmdDebug p, ref short S)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    if (io.module.moduleType == (short)-0x1)
                    {
                        return 13;
                    }
                    else //io.module.moduleType == 0x0 || == 0x2
                    {
                        cmd = String.Format("~{0:X2}S{1:X1}4PS",
                            io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmd;
                    code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);
                    if (code == (short)0x0)
                    {
                        if (rec[0] == '!')
                        {
                            // S is the single decimal digit after the lead character and address.
                            // For example, "!013" gives 3. A non-digit there makes ToInt16 throw.
                            S = System.Convert.ToInt16(rec.Substring(3, 1));
                            code = (Int16)0x0; //ACK
                        }
                        else code = 12; //NACK
                    }
                    break;
            }

            return code;
        }

        /// <summary>
        /// Sets one channel's PWM period. In ASCII mode only XN modules get a command: the period
        /// is sent as text and, when a stored list exists, also filed as CH&lt;n&gt;_PWM_PERIOD. In
        /// Modbus mode the period is multiplied by 100 and written as one integer to the address
        /// from the table. Other protocols return 13.
        /// </summary>
        public static short SetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, float period)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = CmdDebug.CT_SET;
            // The channel prefix comes from Var.CHStr. The stored-list description below uses a
            // different form, "CH<n>_PWM_PERIOD", so the two names are not interchangeable.
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Utility.Float2Str(period, 3, 2) produces the value text. For example,
                        // address 1 and channel 1 give a command beginning "$01C01W".
                        cmd = string.Format("${0:X2}C{1:X2}W{2}", io.netAddress, chIndex, Utility.Float2Str(period, 3, 2));
                    }
                    p.cmd = cmd;
                    // The Length > 3 test guards the Substring(3) below, so a non-XN module with
                    // an empty command skips storage instead of throwing.
                    if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        // The stored form drops the lead character and the two address characters.
                        // The lead character is kept separately as two hex digits, for example
                        // "24" for '$'.
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    // When online, the live result overwrites the storage result, so a storage
                    // failure (15) only shows offline.
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        // A reply counts as success only if it starts with '!'. Anything else,
                        // an empty reply too, returns 12.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr);
                // The period is scaled by 100 and truncated, so for example 2.5 becomes 250. The
                // ushort value is then cast to short for modWriteInt, so results above 32767 go
                // out as negative numbers.
                ushort cnt = (ushort)(period * 100.0f);
                // Only the table address is used. The function value that GetModbus returns is not
                // passed on, and the result of GetModbus is not checked.
                ret = ModFun.modWriteInt(io, ref p, mAddr, (short)(cnt));
                break;
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }

        /// <summary>
        /// Reads one channel's PWM period in milliseconds. ASCII mode parses six characters from
        /// the reply, or from a reply rebuilt out of the stored list. It then rewrites the stored
        /// entry and its description. Modbus mode divides the register by 100 and, before the first
        /// full update, writes the value back through SetPWMPeriod.
        /// </summary>
        public static short GetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, ref float period)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            string offlineCmd = string.Empty;
            int offlineCmdIndex = -1;
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("${0:X2}C{1:X2}W", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                offlineCmdIndex = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // The stored layout, as written below, is "24C" + channel in two hex
                        // digits + "W" + body + "21F". The two hex digits three from the end give
                        // the lead character, and the six characters from index 6 are the value.
                        // For example, "24C01W01.50021F" with address 1 rebuilds "!0101.500".
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string body = offlineCmd.Substring(6, 6);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Six characters after the lead character and address, parsed with
                        // Var.provider, like the duty.
                        period = Convert.ToSingle(rec.Substring(3, 6), Var.provider);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            // body is everything after the address, so any characters after the
                            // six parsed ones are stored before "21F" as well.
                            string body = rec.Substring(3);
                            offlineCmd = "24C" + chIndex.ToString("X2") + "W" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                        }
                        // The text is the float's default ToString plus "ms", for example "1.5ms".
                        // It is written even without a stored list, in which case the description
                        // name is still the empty string it started as.
                        offlineRec = period.ToString() + "ms";
                        io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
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
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                // The result of GetModbus is ignored here, so the read goes to whatever fun and
                // addr hold afterwards.
                ModbusTable.GetModbus(io, ref p, ref fun, ref addr);
                ushort readData = (ushort)0x00;
                ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                if (ret != 0)
                    return (ret);
                // The register holds hundredths, so for example 250 gives 2.5 and "2.5ms".
                period = readData / 100.0f;
                offlineRec = period.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                // Before the first full update, the value read is written back with
                // needUpdateSetCmd set on a new CmdDebug, and the flag is cleared after the call.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMPeriod(io, ref setPara, chIndex, period);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }

        /// <summary>
        /// Sets a channel's PWM mode. GetPWMContinueMode names 0 "Pulse" and 1 "Continuous". ASCII
        /// mode sends "$AAC&lt;ch&gt;M&lt;mode&gt;", or a slot form that includes the slot, and
        /// stores it as CH&lt;n&gt;_PWM_PULSEMODE. Modbus mode writes one coil from the table, or
        /// uses a fallback single-coil frame. Other protocols return 13.
        /// </summary>
        public static short SetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, short mode)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        cmd = string.Format("${0:X2}C{1:X1}M{2}", io.netAddress, chIndex, mode);
                    else
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}M{3}", io.netAddress, io.slotLocate, chIndex, mode);
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Empty;
                        // The stored description is spelled "PULSEMODE", while p.cmdName uses
                        // "PULSE_MODE". Lookups in GetPWMContinueMode use the stored spelling.
                        offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);

                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 05 to write one coil whose address is 03 (high
                    // byte) and 0x60 + chIndex (low byte). The value is ff 00 for on and 00 00 for
                    // off, the two values a Modbus single-coil write accepts. For example, address
                    // 1, channel 2 and mode 1 give "01 05 03 62 ff 00".
                    mFun = 0x05;
                    if (mode == 0x01)
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00",
                            io.netAddress, mFun, 0x60 + chIndex);
                    else
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00",
                            io.netAddress, mFun, 0x60 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    // Only mode 1 turns the coil on. Any other value, including 2 or -1, turns it
                    // off.
                    if (mode == 0x01)
                        ret = ModFun.modWriteSingleCoil(io, ref p, mAddr, true);
                    else
                        ret = ModFun.modWriteSingleCoil(io, ref p, mAddr, false);
                }
                break;
                }
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }

        /// <summary>
        /// Reads a channel's PWM mode into mode and describes it as "Pulse" for 0 or "Continuous"
        /// for 1. ASCII mode parses one digit from the reply, or from a reply rebuilt out of the
        /// stored list, and then rewrites the stored entry. Modbus mode reads one coil from the
        /// table, or uses the fallback coil that SetPWMContinueMode writes. Before the first full
        /// update, it writes the value back.
        /// </summary>
        public static short GetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, ref short mode)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmd = string.Empty;
            string[] arMode = { "Pulse", "Continuous" };
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("${0:X2}C{1:X1}M", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}M", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // The stored layout is "24C" + channel as one hex digit + "M" + digit +
                        // "21F". The character at index 5 is the mode. For example, "24C2M121F"
                        // with address 1 rebuilds "!011".
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string body = offlineCmd.Substring(5, 1);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // mode is one decimal digit at index 3, so "!011" gives 1.
                        mode = Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            // The channel is formatted with "X" and no padding, which keeps the
                            // mode at index 5 only while the channel fits in one hex digit.
                            offlineCmd = "24C" + chIndex.ToString("X") + "M" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            // arMode has only two entries, so a mode other than 0 or 1 throws an
                            // IndexOutOfRangeException here.
                            offlineRec = arMode[mode];
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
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
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 01 to read one coil at 03 and 0x60 + chIndex, the
                    // same coil the set fallback writes. rec[3] is the first data byte after the
                    // address, function and byte-count bytes.
                    fun = 0x01;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, fun, 0x60 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        mode = rec[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    byte[] coils = new byte[1];
                    short length_ = 0x01;
                    ret = ModFun.modReadCoils(io, ref p, fun, addr, length_, 1, coils);
                    if (ret == 0)
                        mode = coils[0];
                }
                // This runs even after a failed Modbus read, using mode as it was passed in. A
                // value outside 0 or 1 throws on the arMode index.
                offlineRec = arMode[mode];
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMContinueMode(io, ref setPara, chIndex, mode);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }

        /// <summary>
        /// Writes a channel's PWM pulse count. ASCII mode sends four hex digits, with a two-digit
        /// channel when the module has more than 16 PWM channels, and stores the command as
        /// CH&lt;n&gt;_PWM_PULSECNT. Modbus mode writes one integer from the table, or uses a
        /// fallback register write. Other protocols return 13.
        /// </summary>
        public static short SetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, int cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // For example, address 1, channel 3 and count 100 give "$01C3P0064", or
                        // "$01C03P0064" when pwmCh is above 16. X4 pads but does not cut, so
                        // counts above 0xFFFF widen the field.
                        if (io.module.pwmCh > 16)
                            cmd = string.Format("${0:X2}C{1:X2}P{2:X4}", io.netAddress, chIndex, cnt);
                        else
                            cmd = string.Format("${0:X2}C{1:X1}P{2:X4}", io.netAddress, chIndex, cnt);
                    }
                    else
                    {
                        // Slot modules add the slot. For example, slot 2 gives "$01S2C3P0064".
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}P{3:X4}",
                            io.netAddress, io.slotLocate, chIndex, cnt);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Empty;
                        offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);

                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 06 to write one register at 03 and 0x20 +
                    // chIndex. The count goes in as a high byte and a low byte, so for example 300
                    // gives "01 2C".
                    mFun = 0x06;
                    ushort cntH = (ushort)(cnt / 256);
                    ushort cntL = (ushort)(cnt % 256);
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} {3:X2} {4:X2}",
                        io.netAddress, mFun, 0x20 + chIndex, (ushort)(cnt / 256), (ushort)cnt % 256);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    // cnt is cast to short, so counts above 32767 reach modWriteInt as negative
                    // values.
                    ret = ModFun.modWriteInt(io, ref p, mAddr, (short)cnt);
                }
                break;
                }
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }

        /// <summary>
        /// Reads a channel's PWM pulse count into cnt. ASCII mode parses four hex digits from the
        /// reply, or from a reply rebuilt out of the stored list, and then rewrites the stored
        /// entry and description. Modbus mode reads one register from the table, or from the
        /// fallback register. Before the first full update, it writes the value back through
        /// SetPWMPulseCount.
        /// </summary>
        public static short GetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, ref int cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmd = string.Empty;
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}P", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}P", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}P", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // The stored layout is "24C" + channel + "P" + four hex digits + "21F".
                        // The channel takes two digits when pwmCh is above 16, so the count starts
                        // at index 6, and otherwise at 5. For example, "24C3P006421F" with address
                        // 1 rebuilds "!010064", which gives 100.
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string body = string.Empty;
                        if (io.module.pwmCh > 16)
                            body = offlineCmd.Substring(6, 4);
                        else
                            body = offlineCmd.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The count is the four hex digits after the lead character and address,
                        // so at most 0xFFFF.
                        cnt = Convert.ToInt32(rec.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            if (io.module.pwmCh > 16)
                                offlineCmd = "24C" + chIndex.ToString("X2") + "P" + body + "21F";
                            else
                                offlineCmd = "24C" + chIndex.ToString("X") + "P" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            offlineRec = cnt.ToString();
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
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
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 03 to read one register at 03 and 0x20 + chIndex,
                    // the register the set fallback writes. The value is read high byte first, so
                    // for example 0x01 0x2C gives 300.
                    fun = 0x03;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, fun, 0x20 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        cnt = rec[3] * 256 + rec[4];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    ushort readData = (ushort)0x00;
                    ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                    if (ret == 0)
                        cnt = (short)readData;
                }
                // This runs even after a failed read, describing and writing back cnt as it was
                // passed in.
                offlineRec = cnt.ToString();
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMPulseCount(io, ref setPara, chIndex, cnt);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }

        /// <summary>
        /// Reads a channel's remaining count into cnt. ASCII mode sends "$AAC&lt;ch&gt;B", which
        /// only XN modules get. Offline it substitutes the reply "!000000", which parses to 0.
        /// Modbus mode reads one integer from the table address and ignores GetModbus's result.
        /// </summary>
        public static short ReadPWMRemainedCount(CIO io, ref CmdDebug p, short chIndex, ref uint cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            string tmp = string.Empty;
            string offlineCmd = string.Empty;
            string offlineCmdDescription = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "REMAINED_COUNT";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("${0:X2}C{1:X2}B", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                else
                {
                    ret = 0;
                    // The substituted reply puts "0000" at index 3, so offline always reports 0
                    // without touching the stored list.
                    rec = "!000000";
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The count is four hex digits after the lead character and address. For
                        // example, "!01012C" gives 300.
                        cnt = Convert.ToUInt32(rec.Substring(3, 4), 16);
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
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref fun, ref addr);
                ushort readData = (ushort)0x00;
                ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                if (ret == 0)
                    cnt = readData;
            }
            return (ret);
        }


        /// <summary>
        /// Reads one DI channel's counter into diCnt. It records in piPattern[chIndex] whether the
        /// value is hex and how many bytes it spans. ASCII picks the command from module type, DI
        /// count, AI channels and ID. A cmdJob of 0 only builds the command, 1 parses the reply
        /// already in p.rec, and any other value sends it. Modbus reads through the table, or
        /// through a fallback frame chosen by ID.
        /// </summary>
        public static short ReadDICnt(CIO io, ref CmdDebug p, int chIndex, ref UInt32 diCnt)
        {
            short rl = 0;    /* 回覆接收長度 */
            short tlr = 0;    /* 指令回應時間 */
            short rc = 0;    /* 回覆代碼 */

            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";

            diCnt = 0;
            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For XN modules with up to 16 DI, modules with AI channels choose by ID
                    // between "@AAREC<ch>", "#AA<ch>" and "@AARE". Modules without AI channels use
                    // "#AA<ch>". More than 16 DI uses a two-digit channel.
                    if (io.module.diCh <= 16)
                    {
                        if (io.module.aiCh > 0)
                        {
                            if (
                                io.module.ID == "87016" ||
                                io.module.ID == "87026P" ||
                                io.module.ID.IndexOf("026") >= 0 ||
                                io.module.ID.IndexOf("002") >= 0 ||
                                io.module.ID == "tAD4P2C2"
                                )
                                cmdStr = string.Format("@{0:X2}REC{1:X1}", io.netAddress, chIndex);
                            else if (io.module.ID.IndexOf("LC101") >= 0 ||
                                    io.module.ID.IndexOf("LC102") >= 0)
                            {
                                cmdStr = string.Format("#{0:X2}{1:X1}", io.netAddress, chIndex);
                            }
                            else
                                cmdStr = string.Format("@{0:X2}RE", io.netAddress);
                        }
                        else
                            cmdStr = string.Format("#{0:X2}{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        cmdStr = string.Format("#{0:X2}{1:X2}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (io.module.diCh <= 16)
                    {
                        cmdStr = string.Format("#{0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        cmdStr = string.Format("#{0:X2}S{1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = cmdStr;
                // cmdJob 0 returns 0 once p.cmd is set. It sends nothing, diCnt stays 0 and
                // piPattern is untouched.
                if (p.cmdJob == 0)
                    return 0;

                // Offline returns 0 with diCnt 0, and piPattern is not changed.
                if (io.isOffline)
                {
                    diCnt = 0;
                    rc = 0;
                }
                if (!io.isOffline)
                {
                    // cmdJob 1 parses a reply already held in p.rec without contacting the module,
                    // and copies tlr (still 0) into p.responseTime.
                    if (p.cmdJob == 1)
                    {
                        rc = 0;
                        res = p.rec;
                    }
                    else
                        rc = io.doDCONCmd(p, ref rl, cmdStr, ref res, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = res;
                        if (res[0] == '!')
                        {
                            // An 11-character reply is '!', the address and eight hex digits. For
                            // example, "!01000003E8" gives 1000. Any other length is read as five
                            // decimal digits from index 3, so "!0100123" gives 123.
                            if (res.Length == 11)
                            {
                                diCnt = Convert.ToUInt32(res.Substring(3, 8), 16);
                                // piPattern must already hold an entry for chIndex. The flags set
                                // here record how the value was read: hex with 4 bytes, or decimal
                                // with 2.
                                io.module.piPattern[chIndex].UseHexFormat = true;
                                io.module.piPattern[chIndex].HexBytes = 4;
                            }
                            else
                            {
                                diCnt = Convert.ToUInt32(res.Substring(3, 5));
                                io.module.piPattern[chIndex].UseHexFormat = false;
                                io.module.piPattern[chIndex].HexBytes = 2;
                            }
                            rc = 0;
                        }
                        else
                            return 12;
                    }
                }
                return rc;
            }
            else
            {
                ushort adr2 = 0;    /* 起始位址 */
                ushort fct2 = 0;    /* 模組暫存器功能碼 */
                string cmdStr = string.Empty;    // DCON 指令字串
                if (!ModbusTable.GetModbus(io, ref p, ref fct2, ref adr2))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    fct2 = 3;
                    adr2 = 0;
                    // Modules with AI channels and no "26" in the ID use function 03 at an address
                    // chosen by ID: 7002 uses 0x60 + ch, tAD4P2C2 uses 0x80 + ch, and XV308/XV310
                    // use 0x80 + 2*ch with two registers. All others use 0x60. For example, XV308
                    // at address 1, channel 1 gives "01 03 00 82 00 02".
                    if (io.module.aiCh > 0 && io.module.ID.IndexOf("26") < 0)
                    {
                        fct2 = 3;
                        if (io.module.ID == "7002")
                            adr2 = (ushort)(0x60 + chIndex);
                        else if (io.module.ID == "tAD4P2C2")
                            adr2 = (ushort)(0x80 + chIndex);
                        else if (io.module.ID == "XV308" || io.module.ID == "XV310")
                            adr2 = (ushort)(0x80 + chIndex * 2);
                        else
                            adr2 = 0x60;

                        if (io.module.ID == "XV308" || io.module.ID == "XV310")
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
                            io.netAddress,
                            fct2,
                            adr2 / 0x100,
                            adr2 % 0x100
                            );
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                            io.netAddress,
                            fct2,
                            adr2 / 0x100,
                            adr2 % 0x100
                            );
                    }
                    else if (io.module.ID == "Z2026" ||
                        io.module.ID == "7024R" ||
                        io.module.ID == "ZT-2026" ||
                        io.module.ID == "7026" ||
                        io.module.ID == "7024U" ||
                        io.module.ID == "7024UD")
                    {
                        // IDs containing "2026" use two register addresses per channel, and the
                        // others one. Both read two registers. For example, Z2026 channel 1 reads
                        // from 0x82 and 7024R channel 1 from 0x81.
                        fct2 = 3;
                        if (io.module.ID.IndexOf("2026") >= 0)
                            adr2 = (ushort)(chIndex * 2 + 0x80);
                        else
                            adr2 = (ushort)(chIndex + 0x80);

                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
                        io.netAddress,
                        fct2,
                        adr2 / 0x100,
                        adr2 % 0x100
                        );
                    }
                    else
                    {
                        // LC101 uses function 03 and all other IDs use 04. XV IDs read two
                        // registers at 2*ch, and the rest read one at ch. ID.Substring(0, 2)
                        // throws for IDs shorter than two characters.
                        if (io.module.ID == "LC101")
                            fct2 = 3;
                        else
                            fct2 = 4;

                        if (io.module.ID.Substring(0, 2) == "XV")
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, fct2, chIndex * 2);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, fct2, chIndex);
                    }
                    byte[] cmd2 = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry2 = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd2.Length, cmd2, ref rl, resAry2, ref tlr);
                    if (rc == 0)
                    {
                        // For XV IDs, the first register in bytes 3 and 4 is the low word and the
                        // second in bytes 5 and 6 is the high word, each high byte first. For
                        // example, bytes 00 05 00 01 give 0x00010005, which is 65541.
                        if (io.module.ID.Substring(0, 2) == "XV")
                        {
                            diCnt = ((UInt32)resAry2[3] * 0x100) + resAry2[4] + ((UInt32)resAry2[5] << 24) + ((UInt32)resAry2[6] << 16);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                        else
                        {
                            // Other IDs take only the first register, high byte first, even where
                            // two were requested. For example, 01 2C gives 300.
                            diCnt = resAry2[4] + ((UInt32)resAry2[3] * 0x100);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 2;
                        }

                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry2, rl);
                        rc = 0;
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry2, rl);
                    }

                }
                else
                {
                    UInt32 lVal = 0;
                    UInt16 sVal = 0;
                    if (ModbusTable.GetModbus(io, ref p, ref fct2, ref adr2))
                    {
                        // A 32-bit read is used for XV IDs, IDs containing 2026, 6085 or 6026, or
                        // when dioConfig[2] is 1. Every other module gets a 16-bit read. piPattern
                        // records 4 or 2 bytes to match.
                        if (io.module.ID.Substring(0, 2) == "XV" ||
                            io.module.ID.IndexOf("2026") >= 0 ||
                            io.module.ID.IndexOf("6085") >= 0 ||
                            io.module.ID.IndexOf("6026") >= 0 ||
                            io.module.dioConfig[2] == 1
                            )
                        {
                            rc = ModFun.modReadLong(io, ref p, fct2, adr2, ref lVal, false);
                            diCnt = lVal;
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                        else
                        {
                            rc = ModFun.modReadInt(io, ref p, fct2, adr2, ref sVal);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 2;
                            diCnt = sVal;
                        }
                    }
                }
                return rc;
            }
        }


        public static short ClearDICnt(CIO io, ref CmdDebug p, int chIndex)
        {
            short rc = 0;    /* 回覆代碼 */
            short rl = 0;    /* 回覆接收長度 */
            short tlr = 0;    /* 指令回應時間 */

            p.cmdType = 20;
            p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (io.module.diCh <= 16)
                    {
                        if (io.module.aiCh > 0)
                        {
                            if (io.module.ID == "87026P" ||
                                io.module.ID == "87016" ||
                                io.module.ID.IndexOf("026") >= 0 ||
                                io.module.ID.IndexOf("002") >= 0 ||
                                io.module.ID == "tAD4P2C2")
                            {
                                cmdStr = string.Format("@{0:X2}CEC{1:X1}", io.netAddress, chIndex);
                            }
                            else if (io.module.ID.IndexOf("LC101") >= 0 ||
                                io.module.ID.IndexOf("LC102") >= 0)
                            {
                                cmdStr = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                            }
                            else
                                cmdStr = string.Format("@{0:X2}CE", io.netAddress);
                        }
                        else
                            cmdStr = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}C{1:X2}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (io.module.diCh <= 16)
                    {
                        cmdStr = string.Format("${0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}S{1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = cmdStr;

                // Offline skips the send entirely, so the counter is only cleared online.
                if (io.isOffline)
                    rc = 0;
                if (!io.isOffline)
                {
                    rc = io.doDCONCmd(p, ref rl, cmdStr, ref res, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = res;
                        // res[0] is indexed directly, so a successful call must leave a non-empty
                        // reply.
                        if (res[0] == '!')
                            rc = 0;
                        else
                        {
                            rc = 12;
                        }
                    }
                }
                return rc;
            }
            else
            {
                ushort adr = 0;    /* 起始位址 */
                ushort fct = 0;    /* 模組暫存器功能碼 */
                string cmdStr = string.Empty;    // DCON 指令字串
                if (!ModbusTable.GetModbus(io, ref p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The fallback uses function 05 with FF 00, the Modbus value for on. The
                    // coil's high byte is 01, 02 or 03 depending on the ID, and its low byte is
                    // chIndex. AI modules outside the listed IDs instead use the fixed coil 01 09.
                    // For example, 7026 channel 3 at address 1 gives "01 05 02 03 FF 00".
                    fct = 5;
                    if (io.module.aiCh > 0 && io.module.ID.IndexOf("026") < 0)
                    {
                        if (io.module.ID == "7002" ||
                            io.module.ID == "tAD4P2C2" ||
                            io.module.ID == "XV308" ||
                            io.module.ID == "XV310"
                            )
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 09 FF 00", io.netAddress, fct);
                        }
                    }
                    else if (io.module.ID.IndexOf("7026") >= 0 ||
                        io.module.ID == "LC101" ||
                        io.module.ID == "LC131" ||
                        io.module.ID == "7024U"
                        || io.module.ID == "7024R"
                        || io.module.ID == "7024UD"
                        )
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    else if (io.module.ID.IndexOf("2026") >= 0)
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    }
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {

                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }

                }
                else
                {
                    // The table coil is switched on. The shown code has no path that switches it
                    // off again.
                    rc = ModFun.modWriteSingleCoil(io, ref p, adr, true);
                }
                return rc;
            }
        }

        /// <summary>
        /// Writes doValue to the digital outputs. ASCII chooses the command by ID and output count.
        /// It accepts '!' from 7024U, 7024UD and LC223 and '&gt;' from the rest, and raises a host
        /// watchdog event on a rejected reply when io.wdtTimeout is set and io.quit is not. Modbus
        /// writes multiple coils from the table or a fixed 0F frame and checks the same event after
        /// the write. Offline returns 0 without sending.
        /// </summary>
        public static short WriteDO(CIO io, ref CmdDebug p, UInt32 doValue)
        {
            // Despite its name, responseLength carries the result code that this method returns,
            // not a length.
            short responseLength = 0;
            short responseTime = 0;
            short doSize = 0;
            short recLength = 0;

            // doSize is the number of bytes the Modbus paths take from doValue, lowest byte first.
            doSize = toByte(io.module.doCh);
            p.cmdType = 2;
            p.cmdName = "DO";
            if (io.useProtocol < 1)
            {
                String cmd_asc = string.Empty;
                String rec = string.Empty;
                //create command
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (io.module.ID == "WDT03")
                    {
                        // For example, WDT03 at address 1 with value 0x05 gives "#010005".
                        cmd_asc = string.Format("#{0:X2}00{1:X2}", io.netAddress, doValue);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        cmd_asc = string.Format("@{0:X2}DO{1:X2}", io.netAddress, doValue);
                    }
                    else
                    {
                        // The number of digits grows with the output count: up to 4 outputs one
                        // digit, up to 8 two, up to 16 four, up to 24 six, and beyond that eight.
                        // For example, address 1 with 12 outputs and 0xA5 gives "@0100A5". X
                        // formats pad but never cut a larger value.
                        if (io.module.doCh <= 4)
                        {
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
                            cmd_asc = string.Format("@{0:X2}{1:X8}", io.netAddress, doValue); 
                        }
                        
                    }
                }
                else
                {
                    // Slot modules mask the value to the field width. Up to 8 outputs gives
                    // "#AAS<slot>00" plus one byte, up to 16 gives "@AAS<slot>" plus four digits,
                    // and otherwise eight digits. For example, slot 2 with 8 outputs and 0x1FF
                    // gives "#01S200FF".
                    if (io.module.doCh <= 8)
                    {
                        cmd_asc = string.Format("#{0:X2}S{1}00{2:X2}", io.netAddress,io.slotLocate, doValue & 0xff);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        cmd_asc = string.Format("@{0:X2}S{1}{2:X4}", io.netAddress, io.slotLocate, doValue & 0xffff);
                    }
                    else
                    {
                        cmd_asc = string.Format("@{0:X2}S{1}{2:X8}", io.netAddress,io.slotLocate, doValue);
                    }
                }
                p.cmd = cmd_asc;
                if (!io.isOffline)
                {
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                else
                {
                    // Offline returns 0 at once because responseLength is still at its initial
                    // value. No command is stored in a list here.
                    return responseLength;
                }
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        // rec[0] is indexed directly, so a successful call must leave a non-empty
                        // reply.
                        if (rec[0] == '!')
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
                            responseLength = 12;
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
                            responseLength = 12;
                        }
                    }
                }

                return responseLength;
            }
            else
            {
                ushort dataAddress = 0;
                ushort funCode = 0;
                string cmdValue = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    string valueStr = string.Empty;
                    // Each byte is appended as " XX", lowest first. For example, 0x0102 with two
                    // bytes gives " 02 01", and 16 outputs at address 1 give "01 0F 00 00 00 10 02
                    // 02 01". That frame is function 0F (write multiple coils) from start 0,
                    // followed by the coil count, the byte count and the data.
                    for (int i = 0; i < doSize; i++)
                    {
                        valueStr += string.Format(" {0:X2}", doValue % 256 & 0xff);
                        doValue = doValue >> 8;
                    }
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 00 00 00 " + string.Format("{0:X2} {1:X2}" + valueStr, io.module.doCh, doSize); ;
                    byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                    if (responseLength == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        // In the fallback path the watchdog event check runs after both success
                        // and failure.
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
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);
                    }
                }
                else
                {

                    // valueByte is filled lowest byte first. A uint fills at most four bytes, so
                    // any entries beyond that stay 0.
                    byte[] valueByte = new byte[8];
                    for (int i = 0; i < doSize; i++)
                    {
                        valueByte[i] = (byte)(doValue % 256 & 0xff);
                        doValue = doValue >> 8;
                    }
                    short coilAddress = io.module.doCh;
                    if (!io.isOffline)
                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, coilAddress, doSize, valueByte);
                    else
                        return responseLength;
                    if (responseLength == 0)
                    {
                        // In the table path the watchdog event check runs only after a successful
                        // write.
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

        //--------------------------------------------------------- for DCON and Modbus     -------------- CH05.5              
        public static short ReadDILatch(
            CIO io, 
            ref CmdDebug p,
            int HiLo, 
            ref uint latchValue, 
            byte[] latchBitArr)
        {
            // Reads the DI latch chosen by HiLo into latchValue and latchBitArr. ASCII follows the
            // same cmdJob rules as ReadDICnt and takes the DI hex that follows the DO hex in the
            // reply. Modbus is offline-safe and reads coils through the table, or through a
            // fallback frame whose start depends on HiLo. retryCount receives the reply length
            // from the transport and is used as that length.
            short retryCount = 0;
            short responseTime = 0;
            short doChByte = 0;
            short diChByte = 0;
            short errCode = 0;

            p.cmdType = -1;
            // Var.HiLoStr must hold an entry at HiLo, otherwise building the name throws.
            p.cmdName = "DI_" + Var.HiLoStr[HiLo] + "LATCH";

            doChByte = toByte(io.module.doCh);
            diChByte = toByte(io.module.diCh);
            latchValue = 0;

            if (io.useProtocol < 1)
            {
                // dcon
                string recStr, cmdStr;

                recStr = String.Empty;
                cmdStr = String.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // case NORMAL_MODULE:                     
                    cmdStr = String.Format("${0:X2}L{1}", io.netAddress, HiLo);
                }
                else
                {
                    // case EB8_7BA:                           
                    cmdStr = String.Format("${0:X2}S{1}L{2}", io.netAddress, io.slotLocate, HiLo);
                }
                p.cmd = cmdStr;

                // cmdJob 0 returns after building the command, before toBinary, so latchBitArr is
                // left untouched.
                if (p.cmdJob == 0)
                {
                    return 0;
                }

                if (io.isOffline)
                {
                    errCode = 0;
                    latchValue = 0;
                }

                if (!io.isOffline)
                {
                    // fill in each protocol
                    if (p.cmdJob == 1)
                    {
                        errCode = 0;
                        recStr = p.rec;  // using saved rec                        
                    }
                    else
                    {
                        errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                    }

                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = recStr;

                        if (recStr[0] == '!')
                        {
                            // response OK									                        
                            latchValue = Convert.ToUInt32(recStr.Substring(1 + (int)doChByte * 2, diChByte * 2), 16);
                            errCode = 0;
                        }
                        else
                        {
                            return 12;
                        }
                    }
                }
                // toBinary runs after offline, after success and after a failed transport call,
                // using 0 in both the offline and failed cases.
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                return errCode;
            }
            // modbus
            ushort protocolAddr = 0, modbusFunction = 0;            

            if (io.isOffline)
            {
                latchValue = 0;
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                errCode = 0;
                return errCode;
            }
            // online     
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))  // latch di value
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // The fallback uses function 01 to read diCh coils, starting at 0x0060 when HiLo
                // is 0 and at 0x0040 for any other value. For example, address 1, 8 DI and HiLo 1
                // give "01 01 00 40 00 08".
                if (HiLo == 0)
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 00 60 00 " + String.Format("{0:X2}", io.module.diCh);
                }
                else
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 00 40 00 " + String.Format("{0:X2}", io.module.diCh);
                }
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                

                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                
                if (errCode == 0)
                {
                    // Bytes are combined from recBuf[3] onward, lowest byte first, as in ReadDO.
                    for (short i = 0; i < diChByte; i++)
                    {
                        latchValue += (uint)(recBuf[3 + i] << (i * 8));
                    }
                    Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                // hex
                byte[] bTemp = new byte[diChByte];
                // diCh is passed as the coil count and diChByte as the size of bTemp.
                short slaveAddr = io.module.diCh;
                errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, slaveAddr, diChByte, bTemp);
                if (errCode == 0)
                {
                    for (short j = 0; j < diChByte; j++)
                    {
                        latchValue += (uint)(bTemp[j] << (j * 8));
                    }
                    Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                }
            }
            return errCode;
        }


        //--------------------------------------------------------- for DCON and Modbus
        public static short ClearDILatch(
            CIO io,
            ref CmdDebug p)
        {
            // Clears the DI latches. ASCII sends "$AAC", or "$AAS<slot>C" for slot modules, and
            // returns 0 offline without sending. Modbus returns 0 offline, otherwise switches the
            // table coil on, or falls back to a function-05 write.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            p.cmdType = 20;
            p.cmdName = "DI_LATCH";
            
            if (io.useProtocol < 1)
            {
                // dcon
                string cmdStr, respStr;

                cmdStr = String.Empty;
                respStr = String.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    //NORMAL_MODULE:                  
                    cmdStr = String.Format("${0:X2}C", io.netAddress);
                }
                else
                {
                    //EB8/7BA:
                    cmdStr = String.Format("${0:X2}S{1}C", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;

                if (io.isOffline)
                {
                    errCode = 0;
                }

                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref respStr, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = respStr;

                        if (respStr[0] != '!')
                        {
                            errCode = 12;
                        }
                    }
                }
                return errCode;
            }
            // modbus
            ushort protocolAddr = 0, modbusFunction = 0;
            
            if (io.isOffline)
            {
                errCode = 0;
            }
            else if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // The fallback writes coil 0x0107 for XV IDs, 7065, IDs containing LC or SC, and
                // modules with AI or AO channels, and coil 0x0100 for the rest. ID.Substring(0, 2)
                // throws for IDs shorter than two characters.
                if (io.module.ID.Substring(0, 2) == "XV" || io.module.ID == "7065" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.aiCh > 0 || io.module.aoCh > 0)
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 07 FF 00";
                }
                else
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 00 FF 00";
                }
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                
                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
            }
            return errCode;
        }


        //------------------------------------------------------------ WDT03100        
        public static short GetWDT03Data(
            CIO io, 
            ref CmdDebug p, 
            ref float[] fArray)
        {
            // Reads 14 values from a WDT03 with "~AA8" into fArray[0] to fArray[13]. These are
            // five scaled values, three raw values, three quotients of 67550 by a raw value (0
            // when the raw value is 0xFF), and three more raw values. Offline fills all 14 with 0
            // without sending. fArray must hold at least 14 entries.
            short responseTime = 0;
            short retryCount = 0, errCode = 0;
            float fval;
            string cmdStr, recStr;

            p.cmdType = -1;

            cmdStr = String.Format("~{0:X2}8", io.netAddress);
            p.cmd = cmdStr;
            if (io.isOffline)
            {
                // test
                for (int i = 0; i < 14; i++)
                {
                    fArray[i] = 0;
                }
                errCode = 0;
            }
            else
            {
                recStr = string.Empty;
                errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    // recStr[0] is indexed directly, so a successful call must leave a non-empty
                    // reply.
                    if (recStr[0] == '!')
                    {
                        // response OK
                        // C1~C5
                        fval = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        fArray[0] = (float)(fval * 0.0161);
                        fval = Convert.ToInt16(recStr.Substring(6, 2), 16);
                        fArray[1] = (float)(fval * 0.0268);
                        fval = Convert.ToInt16(recStr.Substring(9, 2), 16);
                        fArray[2] = (float)(fval * 0.072);
                        fval = Convert.ToInt16(recStr.Substring(12, 2), 16);
                        // This field is scaled and then offset. For example, "C8" (200) gives 200
                        // * 0.1199 - 23.266, which is about 0.714.
                        fArray[3] = (float)(fval * 0.1199 - 23.266);
                        fval = Convert.ToInt16(recStr.Substring(15, 2), 16);
                        fArray[4] = (float)(fval * 0.0466 - 6.853);

                        // V1~V3
                        fval = Convert.ToInt16(recStr.Substring(18, 2), 16);
                        fArray[5] = fval;
                        fval = Convert.ToInt16(recStr.Substring(21, 2), 16);
                        fArray[6] = fval;
                        fval = Convert.ToInt16(recStr.Substring(24, 2), 16);
                        fArray[7] = fval;

                        // C1Hz~C3Hz (Watt)
                        fval = Convert.ToInt16(recStr.Substring(27, 2), 16);
                        // A raw 0xFF yields 0 instead of a quotient. The division is in float
                        // because fval is a float, so "64" (100) gives 675.5, and a raw 0 gives
                        // infinity rather than an exception.
                        if (fval == 0xFF)
                        {
                            fArray[8] = 0;
                        }
                        else
                        {
                            fArray[8] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(30, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[9] = 0;
                        }
                        else
                        {
                            fArray[9] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(33, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[10] = 0;
                        }
                        else
                        {
                            fArray[10] = (float)(67550 / fval);
                        }


                        // Feqreency 1~3
                        fval = Convert.ToInt16(recStr.Substring(36, 2), 16);
                        fArray[11] = fval;
                        fval = Convert.ToInt16(recStr.Substring(39, 2), 16);
                        fArray[12] = fval;
                        fval = Convert.ToInt16(recStr.Substring(42, 2), 16);
                        fArray[13] = fval;
                        errCode = 0;
                    }
                    else
                    {
                        //CHECKSUM_FAIL
                        return 12;

                    }
                }
            }
            return errCode;
        }


        public static short SetWDT03PWMCycle(
            CIO io, 
            ref CmdDebug p, 
            short chIndex, 
            short cycle)
        {
            // Sends a PWM cycle value to one WDT03 channel. The channel goes out one-based as a
            // hex digit and the cycle as its low byte in two hex digits. For example, address 1,
            // chIndex 0 and cycle 0x1234 give "~01P134". A '!' reply returns 0, and any other
            // reply returns 12.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            cmdStr = String.Format("~{0:X2}P{1:X1}{2:X2}", io.netAddress, (chIndex + 1), (cycle & 0xff));
            p.cmd = cmdStr;
            errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }


        public static short SetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr, 
            short data)
        {
            // Writes one byte to WDT03 EEPROM. The address is reduced modulo 32 and the data to
            // its low byte. For example, address 1, addr 33 and data 0x1FF give "~01E101FF". A '!'
            // reply returns 0, and any other reply returns 12.
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;
            
            p.cmdType = CmdDebug.CT_SET;
            // only 0~31 can write
            cmdStr = String.Format("~{0:X2}E1{1:X2}{2:X2}", io.netAddress, (addr % 32), (data & 0xff));
            p.cmd = cmdStr;

            errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        public static short EnableWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            bool status)
        {
            // Sends "~AAE2" when status is true and "~AAE3" when it is false, and checks only for
            // a '!' lead. p.cmdType is not set here, so it keeps whatever the caller left in it.
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            if (status == true)
            {
                cmdStr = String.Format("~{0:X2}E2", io.netAddress);
            }
            else
            {
                cmdStr = String.Format("~{0:X2}E3", io.netAddress);
            }
            p.cmd = cmdStr;

            errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        public static short GetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr,
            ref short data)
        {
            // Reads one WDT03 EEPROM byte at addr modulo 32. For example, addr 5 at address 1
            // gives "~01E005". The byte is the two hex digits right after '!', with no address, so
            // "!3F" gives 63.
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            // only 0~31 can be read
            cmdStr = String.Format("~{0:X2}E0{1:X2}", io.netAddress, (addr % 32));
            p.cmd = cmdStr;
            errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    data = Convert.ToInt16(recStr.Substring(1, 2), 16);
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }


        //------------------------------------------------------------ end of WDT03100

        //------------- WDT 7188x /7186xC /87x4/suitable for 87K5 -------------        
        public static short SetWDTTimer(CIO io, ref CmdDebug p, short wdtTime, short wdtEnable)
        {
            // Sets the watchdog time and enable flag. ASCII sends both in one "~AA3" command, and
            // when a stored list exists also files it as SET_WDT_STATUS_TIMER. Protocol 2 writes
            // only the time, at 557. Other Modbus values write the time and then the enable coil,
            // each through the table or a fallback frame.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            int k;
            //--- Set WDT Timer            
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon                
                p.cmdName = "WDT_TIMER_ENABLE";
                string cmdStr1, recStr1, cmdStr2;

                cmdStr1 = String.Empty;
                recStr1 = String.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    //-- case NORMAL_MODULE:                     
                    if (io.module.ID == "WDT03")
                    {
                        // The time's width depends on the module: four hex digits for WDT03, three
                        // for dconMCU modules, and two otherwise. The enable flag is one decimal
                        // digit. For example, address 1, enable 1 and time 100 give "~01310064",
                        // "~0131064" or "~013164".
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X4}", io.netAddress, wdtEnable, wdtTime);
                    }
                    else if (io.module.dconMCU == true)
                    {
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X3}", io.netAddress, wdtEnable, wdtTime);
                    }
                    else
                    {
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X2}", io.netAddress, wdtEnable, wdtTime);
                    }
                }
                p.cmd = cmdStr1;

                // Non-XN modules leave the command empty, and the Length > 3 test then skips
                // storage instead of throwing on Substring(3).
                if (io.hasOfflineCmdList && cmdStr1.Length > 3 && !io.module.remote8K)
                {
                    k = -1;
                    cmdStr2 = cmdStr1.Substring(3);
                    io.SetCmd(ref k, String.Format("{0:X2}", (byte)cmdStr1[0]), "SET_WDT_STATUS_TIMER", cmdStr2, ref recStr1);
                    if (k < 0)
                    {
                        errCode = 15;
                    }
                    else
                    {
                        errCode = 0;
                    }
                }

                // When online, the live result replaces the storage result. Offline with a stored
                // list, success depends on the reply text SetCmd leaves in recStr1.
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr1, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr1;

                    // An empty reply (offline with no stored list) is a failure too.
                    if (recStr1.Length == 0 || recStr1[0] != '!')
                    {
                        //CHECKSUM_FAIL
                        errCode = 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WDT_TIMER";
            ushort protocolAddr = 0, modbusFunction = 0;            

            // The protocol-2 path ends after this one write, so wdtEnable is never sent under
            // protocol 2.
            if (io.useProtocol == 2)
            {
                modbusFunction = 557;
                errCode = ModFun.modWriteInt(io, ref p, modbusFunction, wdtTime);
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 06 to write holding register 0x01E8. The value
                    // field is wdtTime as a high byte and a low byte in hex.
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 06 01 E8 " + String.Format("{0:X2} {1:X2}", (wdtTime >> 8) & 0xFF, wdtTime & 0xFF);
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    errCode = ModFun.modWriteInt(io, ref p, modbusFunction, wdtTime);                        
                }
                // The enable step starts with p.cmdName set to WDT_ENABLE. Its result overwrites
                // the time step's code, except when the enable fallback fails, which returns that
                // failure at once.
                p.cmdType = CmdDebug.CT_SET;
                p.cmdName = "WDT_ENABLE";
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    // case GCL:  
                    Document.TLog(io.module.ID, p.cmdName + " not supported");                        
                    if (wdtEnable > 0)
                    {
                        // The fallback uses function 0F to write one coil at 0x0103 with one data
                        // byte: 01 when wdtEnable is positive, 00 otherwise.
                        p.cmd = String.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 01";
                    }
                    else
                    {
                        p.cmd = String.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 00";
                    }
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                        return errCode;
                    }
                }
                else
                {
                    if (wdtEnable > 0)
                    {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
                    }
                    else
                    {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, false);
                    }
                }
            }
            return errCode;
        }


        public static short GetWDTTimer(
            CIO io, 
            ref CmdDebug p, 
            ref short wdtTime, 
            ref short wdtEnable)
        {
            // Reads the watchdog time and enable flag. ASCII sends "~AA2", or offline rebuilds a
            // reply from the stored SET_WDT_STATUS_TIMER entry. It parses the enable digit and
            // then the hex time, using the widths SetWDTTimer writes, and refreshes the stored
            // entry and description. Protocol 2 reads only the time at 557 and reports wdtEnable
            // 0. Other Modbus values read both and, before the first full update, write them back
            // through SetWDTTimer.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            int k = -1;
            string descrStr;
            string stmp = string.Empty;
            string strLines = string.Empty;
            string stmp1, stmp2;
            //--- Get WDT Timer            
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WDT_TIMER_ENABLE";
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr2;
                
                cmdStr = String.Empty;
                recStr2 = String.Empty;

                cmdStr = String.Format("~{0:X2}2", io.netAddress);
                p.cmd = cmdStr;

                k = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    strLines = "SET_WDT_STATUS_TIMER";
                    stmp = io.GetCmd(strLines, ref k);
                    if (stmp == String.Empty || k < 0)
                    {
                        errCode = 15;
                    }
                    else
                    {
                        // The stored entry is "7E3" + data + "21F". The two hex digits three from
                        // the end give the lead character, and the data is three characters from
                        // index 3, or four for dconMCU modules. For example, "7E316421F" with
                        // address 1 rebuilds "!01164".
                        stmp1 = Convert.ToChar(Convert.ToByte(stmp.Substring(stmp.Length - 3, 2), 16)).ToString();
                        stmp2 = stmp.Substring(3, 3);

                        if (io.module.dconMCU == true)
                        {
                            // stmp2=3E074E
                            stmp2 = stmp.Substring(3, 4);
                        }

                        recStr2 = String.Format("{0}{1:X2}{2}", stmp1, io.netAddress, stmp2);
                        errCode = 0;
                    }
                }
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr2, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr2;

                    if (recStr2.Length > 0 && recStr2[0] == '!')
                    {
                        //-------- for wdt enable/disable status
                        wdtEnable = Convert.ToInt16(recStr2.Substring(3, 1));
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (io.module.ID == "WDT03")
                            {
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 4), 16);
                            }
                            else if (io.module.dconMCU == true)
                            {
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 3), 16);
                                // This branch checks only hasOfflineCmdList, not remote8K. It
                                // describes the time as whole seconds, so for example "!011064"
                                // gives "Timer 100sec".
                                if (io.hasOfflineCmdList == true)
                                {
                                    k = -1;
                                    strLines = "SET_WDT_STATUS_TIMER";                                    
                                    stmp = io.GetCmd(strLines, ref k);
                                    
                                    string tmpStr1 = String.Empty;
                                    tmpStr1 = recStr2.Substring(3);
                                    stmp = "7E3" + tmpStr1 + "21F";
                                    io.UpdateCmd(ref k, strLines, stmp);
                                    // Var.checksumStr is indexed by the enable digit, so the digit
                                    // must be a valid index into that table.
                                    descrStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + wdtTime + "sec";
                                    io.UpdateDescr(ref io, strLines, descrStr);
                                }
                            }
                            else
                            {
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 2), 16);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    k = -1;
                                    strLines = "SET_WDT_STATUS_TIMER";                                    
                                    stmp = io.GetCmd(strLines, ref k);
                                    
                                    string tmpStr2 = String.Empty;
                                    tmpStr2 = recStr2.Substring(3);
                                    stmp = "7E3" + tmpStr2 + "21F";
                                    io.UpdateCmd(ref k, strLines, stmp);
                                    // The time is divided by 10 using integer division, so for
                                    // example 100 gives "Timer 10sec" and 105 also gives "10sec".
                                    descrStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + (wdtTime / 10).ToString() + "sec";
                                    io.UpdateDescr(ref io, strLines, descrStr);
                                }

                            }
                        }
                        errCode = 0;
                    }
                    else
                    {
                        //-- CHECKSUM_FAIL
                        return 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WDT_TIMER";
            // protocolAddr starts at 3. Under protocol 2 it fills the first ModFun position, where
            // ReadDO passes the table's function value, and 557 fills the address position.
            ushort protocolAddr = 3, modbusFunction = 0;

            if (io.useProtocol == 2)
            {
                ushort uTemp = 0;
                modbusFunction = 557;                    
                errCode = ModFun.modReadInt(io, ref p, protocolAddr, modbusFunction, ref uTemp);                    
                if (errCode == 0)
                {
                    wdtTime = (short)uTemp;
                }
                // The protocol-2 description divides by 10, so for example 600 gives "60sec". It
                // is written even after a failed read, using wdtTime as it was passed in.
                descrStr = (wdtTime / 10) + "sec";
                io.UpdateDescr(ref io, p.cmdName, descrStr);
                wdtEnable = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    // case GCL:  
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 03 01 E8 00 01";
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        wdtTime = (short)((recBuf[3] << 8) + recBuf[4]);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    ushort uiTemp1 = 0;
                    errCode = ModFun.modReadInt(io, ref p, protocolAddr, modbusFunction, ref uiTemp1);                        
                    if (errCode == 0)
                    {
                        wdtTime = (short)uiTemp1;
                    }
                    descrStr = (wdtTime / 10) + "sec";
                    io.UpdateDescr(ref io, p.cmdName, descrStr);
                }
                p.cmdType = CmdDebug.CT_GET;
                p.cmdName = "WDT_ENABLE";
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 01 to read one coil at 0x0104. recBuf[3] is the
                    // data byte, so wdtEnable comes out as 0 or 1.
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 01 04 00 01";
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        wdtEnable = recBuf[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    byte[] btemp = new byte[1];
                    short stemp = 1;
                    errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, stemp, 1, btemp);
                    if (errCode == 0)
                    {
                        wdtEnable = btemp[0];
                    }
                }
                // This runs even after a failed read. Var.checksumStr must have an entry at
                // wdtEnable.
                descrStr = Var.checksumStr[wdtEnable];
                io.UpdateDescr(ref io, p.cmdName, descrStr);

                // Before the first full update, both values are written back through SetWDTTimer
                // with needUpdateSetCmd set on a new CmdDebug.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug pCmd = new CmdDebug("SET");
                    pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd
                    SetWDTTimer(io, ref pCmd, wdtTime, wdtEnable);
                    pCmd.needUpdateSetCmd = false;
                }
            }
            return errCode;
        }


        public static short GetWDTCount(CIO io, ref CmdDebug p, ref ushort timeoutCount)
        {
            // Reads the watchdog timeout count, but only under protocol 2, where it reads from 558
            // with 3 in the first ModFun position. Every other protocol returns 0 and leaves
            // timeoutCount unchanged. The second cmdType assignment overrides the first, so p ends
            // up with -1.
            short errCode = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdType = -1;// no print                      
            p.cmdName = "WDT_COUNT";
            ushort protAddr = 3, modbusFun = 558;

            switch (io.useProtocol)
            {
                case 2:
                    ushort uTemp = 0;
                    modbusFun = 558;                    
                    errCode = ModFun.modReadInt(io, ref p, protAddr, modbusFun, ref uTemp);
                    if (errCode == 0)
                    {
                        timeoutCount = uTemp;
                    }
                    break;                
            }
            return errCode;
        }


        public static short SetWDTOverWrite(CIO io, ref CmdDebug p, short wdtOverwrite)
        {
            // Writes the watchdog overwrite flag as one coil. ASCII protocols return 13. A missing
            // table entry is logged and also returns 13, since there is no fallback frame.
            short errCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                errCode = 13;
                return errCode;
            }
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WDT_OVERWRITE";
            ushort protocolAddr = 0, modbusFunction = 0;            

            byte[] data = new byte[1];
            // Any positive value writes 1, and zero or negative writes 0.
            if (wdtOverwrite > 0)
            {
                data[0] = 0x01;
            }
            else
            {
                data[0] = 0x00;
            }

            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                // Without a table entry there is no coil to write.
                Document.TLog(io.module.ID, p.cmdName + " not supported");                
                return 13;
            }
            // One coil is written from a one-byte buffer at the position GetModbus returned in
            // modbusFunction.
            errCode = ModFun.modWriteCoils(io, ref p, modbusFunction, 1, 1, data);

            return errCode;
        }

        public static short GetWDTOverwrite(CIO io, ref CmdDebug p, ref short wdtOverwrite)
        {
            // Reads the watchdog overwrite flag as one coil, and only under Modbus protocols,
            // since ASCII returns 13. Unlike the setter, it still calls modReadCoils after a
            // missing table entry, using protocolAddr and modbusFunction as GetModbus left them.
            // Before the first full update, it writes the value back through SetWDTOverWrite.
            short errCode = 0;
            p.cmdType = CmdDebug.CT_GET;
            string strLines = string.Empty;
            // only modbus protocol support this cmd
            if (io.useProtocol < 1)
            {
                return 13;
            }
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WDT_OVERWRITE";
            ushort protocolAddr = 0, modbusFunction = 0;
            byte[] recBuf = new byte[1];
            short len = 1;
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, len, 1, recBuf);
            if (errCode == 0)
            {
                wdtOverwrite = recBuf[0];
            }
            // This runs even after a failed read, indexing Var.checksumStr with wdtOverwrite as it
            // was passed in.
            strLines = Var.checksumStr[wdtOverwrite];
            io.UpdateDescr(ref io, p.cmdName, strLines);

            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug pCmd = new CmdDebug("SET");
                pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd
                SetWDTOverWrite(io, ref pCmd, wdtOverwrite);
                pCmd.needUpdateSetCmd = false;
            }
            return errCode;
        }


        public static short GetWDTStatus(
            CIO io, 
            ref CmdDebug p, 
            ref bool wdtStatus)
        {
            // Reports whether the watchdog status bit is set. ASCII sends "~AA0" and tests bit
            // 0x04 of the two hex digits after the address. Offline substitutes "!0100", which
            // gives false. Modbus offline also gives false. Online Modbus reads a coil through the
            // table or the fallback frame.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            p.cmdType = -1;
            p.cmdName = "WDT_STATUS";
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr;            
                
                cmdStr = String.Empty;
                recStr = String.Empty;

                cmdStr = String.Format("~{0:X2}0", io.netAddress);
                p.cmd = cmdStr;                

                if (io.isOffline)
                {
                    errCode = 0;
                    recStr = "!0100";
                }
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    if (recStr[0] == '!')
                    {
                        //-------- for wdt status
                        if ((Convert.ToInt16(recStr.Substring(3, 2), 16) & 0x04) == 0x04)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                        errCode = 0;
                    }
                    else
                    {
                        //-- CHECKSUM_FAIL
                        return 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            ushort protocolAddr = 1, modbusFunction = 0;            

            if (io.isOffline)
            {
                wdtStatus = false;
                errCode = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = String.Format("{0:X2} {1:X2} 01 0D 00 01"
                            , io.netAddress, protocolAddr);
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        // Any nonzero data byte counts as set.
                        if (recBuf[3] > 0)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    byte[] btemp = new byte[1];
                    short stemp = 1;
                    errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, stemp, 1, btemp);
                    if (errCode == 0)
                    {
                        if (btemp[0] > 0)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                    }
                }
            }
            return errCode;
        }


        public static short ResetWDT(
            CIO io, 
            ref CmdDebug p)
        {
            // Resets the watchdog alarm named WDT_ALARM. ASCII sends "~AA1" and checks for '!',
            // and offline substitutes "!01", which succeeds. Modbus writes a coil: the fallback
            // writes FF 00 to 0x010D, the coil GetWDTStatus's fallback reads, and the table path
            // writes the table coil.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            p.cmdType = 20;
            p.cmdName = "WDT_ALARM";

            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr;
                
                cmdStr = String.Empty;
                recStr = String.Empty;

                cmdStr = String.Format("~{0:X2}1", io.netAddress);
                p.cmd = cmdStr;
                if (io.isOffline)
                {
                    errCode = 0;
                    recStr = "!01";
                }
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    if (recStr[0] != '!')
                    {
                        //-- CHECKSUM_FAIL
                        errCode = 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            ushort protocolAddr = 5, modbusFunction = 270;            

            // The fallback frame is sent whether or not io.isOffline is set. Only the table path
            // looks at it.
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                // case GCL:  
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 0D FF 00";
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                
                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                // With a table entry, offline writes the coil off and online writes it on.
                if (io.isOffline)
                {
                    errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, false);
                }
                else
                {
                    errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
                }
            }
            return errCode;
        }


        /// <summary>
        /// Reads the digital inputs into diValue and diBitArr. ASCII picks the command by ID and
        /// module type and follows the same cmdJob rules as ReadDICnt. Replies put the DO hex
        /// before the DI hex. Modbus offline reports all inputs off, and online reads inputs
        /// through the table, or with a function-02 fallback frame.
        /// </summary>
        public static short ReadDI(CIO io, ref CmdDebug p, ref uint diValue, byte[] diBitArr)
        {
            short status=0;
			short bytes=0; 
			short respLen=0; 
			short result=0;
            p.cmdType = -1;
            p.cmdName = "DI";
			// bytes is the DO byte count, used only to skip the DO hex in ASCII replies. byteDI is
			// the DI byte count that gets parsed. Both are forced to 1 for 1 to 7 channels.
			bytes = toByte(io.module.doCh);
			if((io.module.doCh<8)&(io.module.doCh>0))
            {
				bytes =1;
			}
			short byteDI= toByte(io.module.diCh);
			if((io.module.diCh<8)&(io.module.diCh>0))
            {
				byteDI =1;
			}
            diValue=0;
            if (io.useProtocol <= 0)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (io.module.ID == "WDT03")
                    {
                        cmd = string.Format("${0:X2}6",io.netAddress);
                    }
                    else
                    {
                        // These IDs get "@AADI", and their replies start with '!'. Every other XN
                        // module except WDT03 gets "@AA" and replies with '>'.
                        if (io.module.ID =="87026P" || io.module.ID.IndexOf("026") >= 0 || io.module.ID == "LC104" || io.module.ID =="SC4104" || io.module.ID =="SC6104" || io.module.ID =="PIR130" || io.module.ID =="PIR230" || io.module.ID =="PIR231")
                        {
                            cmd = string.Format("@{0:X2}DI",io.netAddress);
                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}",io.netAddress);

                        }
                    }
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1}6",io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                if(p.cmdJob == 0)
                {
                    return 0;
                }
                else
                {
                    // Offline skips both the send and toBinary, so in ASCII mode diBitArr is left
                    // untouched, while diValue is 0 and the result is 0.
                    if (io.isOffline)
                    {
						status = 0;
                    diValue = 0;
                    }
                    if (!io.isOffline)
                    {
                        if (p.cmdJob == 1)
                        {
							status = 0;
                        rec = p.rec;
                        }
                        else
                        {
						// The transport's result goes into result. status receives the reply
						// length and respLen the response time, which is copied into
						// p.responseTime.
						result = io.doDCONCmd(p ,ref status, cmd, ref rec , ref respLen);
						
                        }
                        if(result ==0)
                        {
                            p.responseTime = respLen;
                            p.rec = rec;

                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                if (io.module.ID == "WDT03")
                                {
                                    if (rec[0] == '!')
                                    {
                                        // A WDT03 reply has no address, so the DI hex starts after
                                        // '!' and the DO hex.
                                        diValue = Convert.ToUInt32(rec.Substring(1 + (bytes * 2), byteDI * 2), 16);
                                        result = 0;

                                    }
                                    else
                                    {
                                        return 12;
                                    }
                                }
                                else if (io.module.ID == "87026P")
                                {
                                    if (rec[0] == '!')
                                    {
                                        // 87026P takes a fixed two hex digits at index 5, whatever
                                        // its channel counts.
                                        diValue = Convert.ToUInt32(rec.Substring(5, 2), 16);
                                        result = 0;
                                    }
                                    else
                                    {
                                        return 12;
                                    }
                                }
                                else
                                {
                                    if (rec[0] == (cmd.EndsWith("DI") ? '!' : '>'))
                                    {
                                        // A '>' reply has no address, and DI hex follows the DO
                                        // hex. bytes comes from the DO channel count for this
                                        // reason. A '!' reply to "@AADI" puts the address and the
                                        // alarm status digit first, so its DO hex starts at 4.
                                        diValue = Convert.ToUInt32(rec.Substring((rec[0] == '!' ? 4 : 1) + (bytes * 2), byteDI * 2), 16);
                                        result = 0;

                                    }
                                    else
                                        return 12;
                                }

                            }
                            else
                            {
                                if (rec[0] == '!')
                                {
                                    // Slot-module replies carry the address, so the DI hex starts
                                    // at 3 plus the DO hex. For example, 8 DO and 8 DI give
                                    // "!010F33", which yields 0x33.
                                    diValue = Convert.ToUInt32(rec.Substring(3 + (bytes * 2), byteDI * 2), 16);
                                    result = 0;
                                }
                                else
                                {
                                    return 12;
                                }
                            }
                        }
                        // This is reached only online after the send or reparse. It also runs when
                        // the transport failed, leaving diValue at 0.
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                    }

					return result;
				}	
            }
            else
            {
				ushort offset = 0;
				ushort totalReg = 0;
                string str = string.Empty;
                if (io.isOffline)
                {
                    diValue = 0;
                    Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                    result = 0;
                }
                else if (!ModbusTable.GetModbus(io, ref p, ref offset, ref totalReg))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The fallback reads diCh inputs with function 02. It starts at 0x0020 for IDs
                    // containing "t", "LC", "SC", "26" or "7002", or one of the 7024 IDs, and at
                    // 0x0000 otherwise. IndexOf("t") matches a lower-case t anywhere in the ID.
                    if (io.module.ID.IndexOf("t") >= 0 || io.module.ID == "7024R" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID.IndexOf("26") >= 0 || io.module.ID.IndexOf("7002") >= 0)
                    {
                        p.cmd = string.Format("{0:X2}",io.netAddress) + " 02 00 20 00 " + string.Format("{0:X2}",io.module.diCh);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2}",io.netAddress) + " 02 00 00 00 " + string.Format("{0:X2}",io.module.diCh);
                    }
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    if (result == 0)
                    {
                        for (short i = 0; i < byteDI; i++)
                        {
                            // Bytes are combined from resultBytes[3] onward, lowest byte first,
                            // and the count comes from the input byte count.
                            diValue += (uint)(resultBytes[3 + i] << (i * 8));
                        }
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status); ;
                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                }
                else
                {
                    // diBytes has four entries, enough for up to 32 inputs. A byteDI above 4 would
                    // index past it in the loop below.
                    byte[] diBytes = new byte[4];
                    result = ModFun.modReadCoils(io, ref p, offset, totalReg,io.module.diCh, byteDI, diBytes);
                    if (result == 0)
                    {
                        for (int i = 0; i < byteDI; i++)
                        {
                            diValue += (uint)(diBytes[i] << (i * 8));

                        }
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                        result = 0;
                    }
                }
				return result;
            }
        }

        /// <summary>
        /// Sets the counting edge of each DI channel from the bits of edge, and does so under any
        /// protocol. The bits are first copied into io.rtuDO from index 192. Unless
        /// needUpdateSetCmd is set, they are then written as diCh coils starting at 192 through
        /// modWriteCoils.
        /// </summary>
        public static short Set_DICnt_Edge(CIO io,ref CmdDebug p,uint edge)
        {
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CNT_EDGE";
            ushort offset = 192; 
			
			short bytes = toByte(io.module.diCh);

            byte[] forSetting = new byte[io.module.diCh];
            Protocol.toBinary(edge, io.module.diCh, forSetting);
            for (int i = 0; i < io.module.diCh; i++)
            {
                // io.rtuDO must hold at least 192 + diCh entries. The copy happens even when the
                // coil write below is skipped or fails.
                io.rtuDO[192 + i] = forSetting[i];
            }

            // The first read's write-back (needUpdateSetCmd) only mirrors the image.
            if (p.needUpdateSetCmd)
            {
                return 0;
            }
            byte[] tempBytes = new byte[bytes];
            // edge is split lowest byte first. For example, 0x0103 over two bytes gives 0x03 and
            // 0x01.
            for (int i = 0; i < bytes; i++)
            {
                tempBytes[i] = (byte)((edge % 256) & 255);
                edge /= 256;
            }
            short no_di = io.module.diCh;
            short result = ModFun.modWriteCoils(io, ref p, offset, no_di, bytes, tempBytes);
            if (result == 0)
            {
                //result reduce to 0 for write DI edge
                result = 0;
            }
            return result;
            
		}


        
            /// <summary>
        /// Convert hex to ascii
        /// </summary>
        private static byte hex2ascii(int hex) {
       
                // Returns the character code of one hex digit. Values 0 to 9 give 48 to 57, which
                // are '0' to '9', and 10 to 15 give 65 to 70, which are 'A' to 'F'. Values above
                // 15 run past 'F', so 16 gives 'G'. Negative values take the first branch and give
                // codes below '0'.
                byte returnByte = 0;
                
                if(hex < 10) return (byte) (48 + hex);
    
                returnByte = (byte) (hex - 10);
                returnByte = (byte) (returnByte + 65);  //'A'
            return returnByte;
        }


        public static Int16 DisablePowerOnValue(CIO io, ref CmdDebug p)
        {
            // Sends "~AAS<slot>5PC" to a slot module under protocol -1 or 0. For example, address
            // 1 and slot 2 give "~01S25PC". XN modules return 0x0D, the same 13 the other methods
            // return. Any other protocol returns -1 without sending. A '!' reply returns 0, and
            // any other reply returns 12.
            Int16 S = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        return 0x0D;
                    cmd = string.Format("~{0:X2}S{1:X1}5PC", io.netAddress, io.slotLocate);
                    p.cmd = cmd;
                    ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
                    if (ret == 0)
                    {
                        if (rec[0] == '!')
                            ret = 0;
                        else
                            ret = 12;
                    }

                    break;

            }
            return ret;
        }




        /// <summary>
        /// Calculate the length of bit.
        /// </summary>
        /// <param name="bitCnt">Number of bits to be calculated.</param> 
        /// <returns>Calculation result.</returns>
        public static short toByte(short bitCnt)
        {
            // Returns the number of bytes needed for bitCnt bits, rounded up. Counts from 1 to 6
            // return 1 directly, and every other count goes through the division. For example, 7
            // gives 1, 8 gives 1, 12 gives 2 and 17 gives 3. Zero gives 0. Negative counts follow
            // C# truncating division, so -3 gives 1 and -8 gives -1.
            if (bitCnt < 7 && bitCnt > 0) return 1;
            else
            {
                if (bitCnt % 8 != 0)
                {
                    return (short)((bitCnt / 8) + 1);
                }
                else
                {
                    return (short)(bitCnt / 8);
                }
            }
        }

    }
}
