/*
 * Reads and writes PIR sensor module settings, plus slot-level universal I/O and power-on
 * settings, using either DCON ASCII commands or Modbus registers and coils, chosen per call by
 * io.useProtocol. On the DCON path, getters build a read command and can rebuild a reply from the
 * stored offline profile entry. When the module is online, the device reply replaces that rebuilt
 * reply. The hex digits after the lead character and address are then parsed, and the profile
 * entry and its description are rewritten. DCON setters store their command with SetCmd before
 * sending it. Modbus getters read a looked-up or fallback register and, before the first update
 * pass ends, feed the value back through the matching setter.
 */
using System;
using System.Linq;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region GDINPUT Protocol

        /// <summary>
        /// Reads the power-on delay time. DCON modules use an EEPROM command or the stored offline
        /// profile, and Modbus protocols use a holding-register read. Returns 0 on success, 15 if
        /// the profile has no entry, 12 for a reply not starting with '!', and 13 for an unknown
        /// protocol.
        /// </summary>
        public static short GetONDelayTime(CIO io, ref CmdDebug p, ref Int16 delayTime)
        {
            // code is the method's result. The offline lookup and the device send each overwrite
            // it, and the reply check below can turn a 0 into 12. If the module is offline and
            // keeps no profile, nothing sets it, so it reaches that check as 0.
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            // Getters here mark the request with cmdType 10 and setters with 11. The same p,
            // carrying this name, goes to ModbusTable.GetModbus on the Modbus path, and the name
            // is the description key there.
            p.cmdType = 10;
            p.cmdName = "POWERON_DELAY_TIME";

            // useProtocol 0 and -1 take the DCON ASCII path and 1 to 3 the Modbus path. Any other
            // value returns 13 without any I/O and leaves delayTime unchanged.
            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // For moduleType -1 and address 1 the command is "$01LC3". Other module types
                    // leave it empty. The empty text is still recorded in p.cmd and still sent
                    // when the module is online.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC3",
                         io.netAddress);
                    }
                    #endregion

                    // p.cmd is set before the profile lookup, so p carries the command whether or
                    // not a device is contacted.
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // The profile is read before the online test, so an offline module still has a
                    // reply to parse. remote8K modules skip the profile in both the lookup and the
                    // rewrite below.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "POWERON_DELAY_TIME";
                        // GetCmd finds the entry by key and returns its index through pos. Either
                        // an empty text or a negative index means there is no entry.
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The offline reply's first character comes from the two hex digits
                            // just before the stored entry's final character. The profile writer
                            // below stores every entry ending in "21F", so this pair is "21", and
                            // the rebuilt reply passes the '!' check further down.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // For the stored entry "24LC201F421F" (length 12), the pair starting
                            // three from the end is "21" and the data at index 5 is "01F4". With
                            // address 1 the rebuilt reply is "!0101F4", which parses to 500.
                            string data = String.Empty;
                            // PIR130 entries carry the same "24LC2" prefix as other modules (its
                            // list and the profile writer below), so the four data digits start at 5.
                            if (io.module.ID == "PIR130") data = old_descr.Substring(5, 4);
                            else data = old_descr.Substring(5, 4);
                            // This rebuilds a reply in the same shape the device sends: one lead
                            // character, two hex address digits, then the data. The parsing below
                            // then works the same whether the module is online or offline.
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    // When the module is offline, the reply and code rebuilt from the stored
                    // profile stand in for the device answer. When online, the device answer
                    // overwrites both.
                    if (!io.isOffline)
                    {
                        // doDCONCmd gets rec_EEPROM by reference, already holding the rebuilt
                        // reply if one was made. Its return value becomes code, so a profile miss
                        // (15) is replaced by the device result.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile 
                    // Three conditions must hold together: code 0, a non-empty reply and a leading
                    // '!'. The length test comes first, so an empty reply is never indexed. Only
                    // on this path are the response time and reply copied into p.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;
                        
                        // The data starts after the lead character and the two address digits. It
                        // is four hex digits, for example "!0101F4" gives 0x01F4 = 500 ms.
                        delayTime = Convert.ToInt16(rec_EEPROM.Substring(3, 4), 16);

                        // The entry is looked up again to get a fresh pos for UpdateCmd, because
                        // the lookup above is skipped whenever its own condition fails. It is
                        // rewritten from the reply now in hand, so after an online read the stored
                        // command matches the device.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "POWERON_DELAY_TIME";
                            old_descr = io.GetCmd(old_value, ref pos);

                            // With reply "!0101F4" the data section is "01F4" and the rewritten
                            // entry is "24LC201F421F". Any characters after the four data digits
                            // are kept in the entry as well, in front of "21F".
                            string data_section = rec_EEPROM.Substring(3);
                            // The stored entry is rewritten as the set command for this setting,
                            // prefixed by the hex code of '$' ("24") and ending in "21F". The get
                            // path above relies on that ending to rebuild '!' offline.
                            old_descr = "24LC2" + data_section + "21F";
                            // The returned command text is not used here. Only the update in the
                            // profile matters.
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);
                            
                            // The profile description shows the value in milliseconds.
                            hex = delayTime.ToString()+"ms";
                            // The description is stored under the same key as the profile entry.
                            // For 500 the text is "500ms".
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        // Code 0 with an empty reply or one without '!' counts as a negative
                        // acknowledgement. Non-zero codes from the lookup or the send pass through
                        // unchanged.
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // Length 3 at register 515 are the starting values. GetModbus gets both by
                    // reference and can replace them with the table's entry for this command.
                    ushort func_03_length = 0x3;
                    ushort func_03 = 515;
                    string descrip = String.Empty;

                    // When the Modbus table has no entry for this command, the read falls back to
                    // register 515 with length 3, and the gap is logged.
                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // After a failed lookup both values are reset, so nothing GetModbus left
                        // in its ref arguments is used.
                        func_03_length = 0x3;
                        func_03 = 515;
                    }

                    ushort temp_value = 0;
                    // temp_value is read only when modReadInt returns 0. On any other code,
                    // delayTime and the description stay as they were.
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        // The unsigned register value is cast to Int16. Under C#'s default
                        // unchecked arithmetic, a register value of 40000 becomes -25536.
                        delayTime = (Int16)temp_value;
                        hex = delayTime.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // During the first update pass, the value read is also pushed through the
                        // set method with needUpdateSetCmd raised. This keeps the stored set
                        // command in step with the device.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // p_set is a new request object, so the write-back leaves p untouched.
                            // Its return code is ignored, so a failed write-back still leaves this
                            // getter's result at 0.
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetONDelayTime(io, ref p_set, delayTime);
                            // Clearing the flag touches only the local p_set, which is discarded
                            // after this block.
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    // Unknown protocols get 13 with no I/O, and the output value is left as passed
                    // in.
                    code = 13; 
                    break;
            }

            return code;
        }

        /// <summary>
        /// Writes the inactive output time, capped at 30 before it is sent. Return codes follow the
        /// same scheme as the get methods.
        /// </summary>
        public static short SetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, short inactiveTime)
        {
            // As in the getters, code stays 0 when the module is offline with no profile. The
            // empty rec_EEPROM then makes the reply check return 12.
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            byte[] to_do_set = new byte[13];
            byte to_do_set_1 = 0x0;
            byte to_do_set_2 = 0x0;
            byte to_do_set_3 = 0x0;
            byte to_do_set_4 = 0x0;

            p.cmdType = 11;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";

            // Values above 30 are cut to 30. A value of 45 is therefore written as 30 (hex "1E").
            if(inactiveTime >= 30) 
                inactiveTime = 30;

            // The clamped value is used on both protocol paths. A request for 45 writes 30 through
            // either DCON or Modbus.
            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // For address 1 and a time of 30 the command is "$01LCD1E".
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // This command is only built for moduleType -1. For other module types it
                        // stays empty.
                        cmd_EEPROM = String.Format("${0:X2}LCD{1:X2}",
                         io.netAddress, inactiveTime);
                    }

                    #endregion
                    // p.cmd and the text sent below are the same string, built from the clamped
                    // value.
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // Everything after "$", the address and the first letter is stored as the
                        // command body. The key is the hex code of the leading '$'.
                        string cmd = cmd_EEPROM.Substring(3);
                        // Convert.ToByte of the leading '$' gives 36, formatted as "24". For
                        // "$01LCD1E" the body taken from index 3 is "LCD1E", and SetCmd gets value
                        // "24", the key and that body.
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_POWERON_INACTIVE_TIME";
                        // SetCmd returns the entry's index through pos and gets rec_EEPROM by
                        // reference. When offline, whatever text it leaves there is what the '!'
                        // check below judges.
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM);

                        // A negative position means the profile could not hold the entry. That
                        // gives code 15, unless an online send below replaces the code.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // When online, the device's code replaces the profile result, so a failed
                        // profile store (15) no longer shows once the device answers.
                        code = io.doDCONCmd(p, ref code_debug, p.cmd, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // Setters parse nothing from the reply. Code 0 with a leading '!' is success
                    // and copies the reply and response time into p, while code 0 with any other
                    // or empty reply becomes 12.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        if (rec_EEPROM[0] != '!')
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

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // 515 is only the value GetModbus starts from. After a failed lookup the write
                    // goes to 517. def_length is filled by the lookup, but the single-register
                    // write does not use it.
                    ushort func_16 = 515;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    // When the Modbus table has no entry for this command, the write falls back to
                    // register 517, the same register the getter reads.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 517;
                    }

                    // The clamped value is written to one register, and modWriteInt's return code
                    // is the method's result.
                    code = ModFun.modWriteInt(io, ref p, func_16, inactiveTime);
                    #endregion

                    break;
                default:
                    // Unknown protocols return 13 without writing anything.
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the inactive output time, in seconds, as two hex data digits.
        /// </summary>
        public static short GetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, ref Int16 inactiveTime)
        {
            // Same flow as the power-on delay getter, but with two data digits instead of four and
            // a "sec" unit in the description.
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = 10;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 the read command is "$01LCE".
                        cmd_EEPROM = String.Format("${0:X2}LCE",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_POWERON_INACTIVE_TIME";
                        old_descr = io.GetCmd(old_value, ref pos);
                        // A missing entry gives 15. When the module is online, the device send
                        // below overwrites that code.
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // For the stored entry "24LCD1E21F" (length 10), the pair at index 7
                            // is "21" and the data at index 5 is "1E". With address 1 the rebuilt
                            // reply is "!011E".
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // Inactive-time entries keep their two data digits at offset 5,
                            // directly after "24LCD".
                            string data = old_descr.Substring(5, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    // The reply check is the same as in the power-on delay getter. The value is
                    // parsed, and the profile rewritten, only on this success path.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        // Two hex digits after the lead character and address. For example "!011E"
                        // gives 30 seconds.
                        inactiveTime = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_POWERON_INACTIVE_TIME";
                            old_descr = io.GetCmd(old_value, ref pos);

                            // With reply "!011E" the data section is "1E" and the entry becomes
                            // "24LCD1E21F". This is the layout the offline branch above reads
                            // back.
                            string data_section = rec_EEPROM.Substring(3);
                            // The "24LCD" prefix matches the set command format "$AALCD.." stored
                            // by SetPIR_InactiveOutputTime.
                            old_descr = "24LCD" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // For 30 the description reads "30sec".
                            hex = inactiveTime.ToString() + "sec"; 
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }

                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 517 with length 3 is used when the table has no entry. Both are
                    // reset after a failed lookup.
                    ushort func_03 = 517;
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_03_length = 0x3;
                        func_03 = 517;
                    }

                    ushort temp_value = 0;
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        inactiveTime = (Int16)temp_value;
                        hex = inactiveTime.ToString() + "sec";
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // The write-back goes through SetPIR_InactiveOutputTime, which clamps its
                        // input. A read value of 45 is therefore stored back as 30, while
                        // inactiveTime still reports 45.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_InactiveOutputTime(io, ref p_set, inactiveTime);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Writes the light threshold value. In the DCON command it is sent as two hex digits.
        /// </summary>
        public static short SetPIR_Luminance(CIO io, ref CmdDebug p, Int16 value)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = 11;
            // The name also serves as the profile key in SetCmd below, so the getter must look up
            // the same text.
            p.cmdName = "PIR_LUMINANCE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 and value 128 the command is "$01LC5C080". X2 pads to at
                        // least two hex digits.
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC5C0{1:X2}",
                         io.netAddress, value);
                    }

                    #endregion
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // For "$01LC5C080" the stored body is "LC5C080", and the value passed with
                        // it is "24" from the leading '$'.
                        string cmd = cmd_EEPROM.Substring(3);
                        string value_str = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_LUMINANCE";
                        io.SetCmd(ref pos, value_str, descr, cmd, ref rec_EEPROM);

                        // A negative pos gives 15, which the online send below replaces.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // When online, the device result replaces both the reply SetCmd left and
                        // its code.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // Success needs code 0 and a reply starting with '!'. An empty reply with code
                    // 0 becomes 12.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        if (rec_EEPROM[0] != '!')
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

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // Register 497 is the fallback address when the Modbus table has no entry.
                    ushort func_16 = 497;	// PIR_LUMINANCE's Address
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    // Only the register address from the lookup is used. def_length, filled by the
                    // same call, does not reach the write.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 497;	// PIR_LUMINANCE's Address
                    }

                    // value is written as a single register, and modWriteInt's code is the
                    // method's result.
                    code = ModFun.modWriteInt(io, ref p, func_16, value);
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the light threshold value. The offline data digits sit at offset 7, after
        /// "24LC5C0".
        /// </summary>
        public static short GetPIR_Luminance(CIO io, ref CmdDebug p, ref Int16 value)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = 10;
            p.cmdName = "PIR_LUMINANCE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 the read command is "$01LC6C0".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC6C0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_LUMINANCE";
                        old_descr = io.GetCmd(old_value, ref pos);
                        // A missing entry or a negative index gives 15 here, unless an online send
                        // follows.
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // For the stored entry "24LC5C08021F", the pair three from the end is
                            // "21" and the data at index 7 is "80". With address 1 the rebuilt
                            // reply is "!0180".
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;
                        
                        // Two hex digits follow the lead character and the address. For example
                        // "!0180" gives 128.
                        value = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_LUMINANCE";
                            old_descr = io.GetCmd(old_value, ref pos);

                            // With reply "!0180" the entry becomes "24LC5C08021F". The next
                            // offline get reads "80" at offset 7.
                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix mirrors the set command "$AALC5C0..", so that a later
                            // offline get finds the data at offset 7.
                            old_descr = "24LC5C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description is the bare number, with no unit.
                            hex = value.ToString();
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 497 with length 3 is the fallback when the table has no entry for
                    // this name.
                    ushort func_03 = 497;	// PIR_LUMINANCE's Address
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_03_length = 0x3;
                        func_03 = 497;	// PIR_LUMINANCE's Address
                    }

                    ushort temp_value = 0;
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        value = (Int16)temp_value;
                        hex = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // On the first update pass the value read is written back through
                        // SetPIR_Luminance with needUpdateSetCmd raised. Its result is ignored.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_Luminance(io, ref p_set, value);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Writes the PIR on-delay time. Note that the profile key is "PIR_ON_DELAY", not the
        /// command name.
        /// </summary>
        public static short SetPIR_ONDelayTime(CIO io, ref CmdDebug p, Int16 delayTime)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = 11;
            p.cmdName = "PIR_ON_DELAY_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 and 50 the command is "$01LC7C032".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC7C0{1:X2}",
                         io.netAddress, delayTime);
                    }

                    #endregion
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        string cmd = cmd_EEPROM.Substring(3);
                        // The key value is "24", from Convert.ToByte of the leading '$'. The body
                        // stored for "$01LC7C032" is "LC7C032".
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        // The getter looks up this same key, so both must stay identical.
                        string descr = "PIR_ON_DELAY";
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM);

                        // A negative pos gives 15. When the module is online, the device code
                        // replaces it.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        if (rec_EEPROM[0] != '!')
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

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // Register 512 is the fallback address. It is the same register
                    // GetPIR_ONDelayTime reads.
                    ushort func_16 = 512;
                    ushort[] funValue = new ushort[14];
                    // A default length of 6 is passed to the table lookup. Only the register
                    // address from the lookup is used for the write.
                    ushort def_length = 6;
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 512;
                    }

                    // delayTime is written as one register value, and modWriteInt's code is the
                    // method's result.
                    code = ModFun.modWriteInt(io, ref p, func_16, delayTime);
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the PIR on-delay time as two hex digits. The value is shown in milliseconds.
        /// </summary>
        public static short GetPIR_ONDelayTime(CIO io, ref CmdDebug p, ref Int16 delayTime)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = 10;
            p.cmdName = "PIR_ON_DELAY_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 the read command is "$01LC8C0".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC8C0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_ON_DELAY";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // For the stored entry "24LC7C03221F", the pair three from the end is
                            // "21" and the data at index 7 is "32". With address 1 the rebuilt
                            // reply is "!0132".
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        // Only two hex digits are parsed here, unlike the four-digit power-on
                        // delay. For example "!0132" gives 50.
                        delayTime = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_ON_DELAY";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix is the set command's body, "LC7C0" behind "24", not the
                            // read command "LC8C0". The stored entry stays a set command, and a
                            // later offline get finds the data at offset 7.
                            old_descr = "24LC7C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // For 50 the description reads "50ms".
                            hex = delayTime.ToString()+"ms";
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 512 with length 3 is used when the table lookup fails. Both values
                    // are reset first.
                    ushort func_03 = 512;
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_03_length = 0x3;
                        func_03 = 512;
                    }

                    ushort temp_value = 0;
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        delayTime = (Int16)temp_value;
                        hex = delayTime.ToString() + "ms";
                        // The Modbus path stores the description under p.cmdName
                        // "PIR_ON_DELAY_TIME", while the DCON path uses the key "PIR_ON_DELAY".
                        // The two paths therefore update descriptions under different names.
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_ONDelayTime(io, ref p_set, delayTime);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }
        #endregion

        #region Get/Set function for the DO Buzzer Mode.
        //For both the GDINPUT and the MODBUS protocol.
        public static short SetPIR_BuzzerMode(CIO io, ref CmdDebug p, Int16 mode)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = 11;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM_63K = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 and mode 3 the command is "$01LC9C003".
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LC9C0{1:X2}",
                         io.netAddress, mode);
                    }

                    #endregion
                    p.cmd = cmd_EEPROM_63K;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // For "$01LC9C003" the stored body is "LC9C003" under the key
                        // "PIR_BUZZER_MODE". The getter rewrites this entry with the prefix
                        // "24LC9C0".
                        string cmd = cmd_EEPROM_63K.Substring(3);
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM_63K[0]));
                        string descr = "PIR_BUZZER_MODE";
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM_63K);

                        // A negative pos gives 15. When the module is online, the device code
                        // replaces it.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }
                    #endregion

                    // Code 0 with a '!' reply is success. Code 0 with any other reply, including
                    // an empty one, becomes 12.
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

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // Both branches below assign func_16, so this initial value is never used.
                    // ModbusTable is not consulted for this setting, and def_length is unused.
                    ushort func_16 = 276;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 5;
                    string descrip = String.Empty;
                    byte[] coil_value = new byte[1];
                    // Only the low byte is kept. Its two lowest bits become the two coils starting
                    // at 276.
                    coil_value[0] = (byte)(mode & 0xFF);
                    short coil_count = 0;

                    // PIR130 is found by substring, so any module ID containing it takes the
                    // single-coil path. There, mode 0 turns coil 273 off and any other value,
                    // negative ones included, turns it on.
                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_16 = 273;
                        if (mode == 0) code = ModFun.modWriteSingleCoil(io, ref p, func_16, false);
                        else code = ModFun.modWriteSingleCoil(io, ref p, func_16, true);
                    }
                    else //for PIR-5015/5011/5001
                    {
                        // For mode 2 the coil byte is 0x02, so coil 276 is off and coil 277 is on.
                        // Mode 3 turns both on.
                        func_16 = 276;
                        // Two coils, one byte of coil data.
                        coil_count = 2;
                        // modWriteCoils' return code is the method's result. No reply text is
                        // checked on this path.
                        code = ModFun.modWriteCoils(io, ref p, func_16, coil_count, 1, coil_value);
                    }
                    #endregion

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the buzzer mode. The text for modes 1 and 2 swaps between DCON and Modbus, because
        /// the two bits come in opposite order on the two paths.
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

            p.cmdType = 10;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM_63K = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 the read command is "$01LCAC0".
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LCAC0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM_63K;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_BUZZER_MODE";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // For the stored entry "24LC9C00221F", the pair three from the end is
                            // "21" and the data at index 7 is "02". With address 1 the rebuilt
                            // reply is "!0102", giving mode 2.
                            string first_char = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM_63K = String.Format("{0}{1:X2}{2}", first_char, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    if (code == (Int16)0x0 && rec_EEPROM_63K.Length > 0 && rec_EEPROM_63K[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM_63K;

                        // Two hex digits after the lead character and address. "!0103" gives mode
                        // 3.
                        mode = Convert.ToInt16(rec_EEPROM_63K.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_BUZZER_MODE";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM_63K.Substring(3);
                            // The set-command prefix "24LC9C0" keeps the data at offset 7 for the
                            // offline branch above.
                            old_descr = "24LC9C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // PIR130 gets its text from the shared Var.checksumStr table, indexed
                            // by mode. Other modules use the fixed texts below.
                            if (io.module.ID.IndexOf("PIR130") != -1)
                            {
                                // On PIR130, mode is used directly as an index into
                                // Var.checksumStr, so it must be within that table's range.
                                hex = Var.checksumStr[mode];
                            }
                            else
                            {
                                // In this DCON branch useProtocol is 0 or -1, so modes 1 and 2
                                // always take the second text. A mode outside 0 to 3 leaves hex
                                // empty, and the description is set to an empty string.
                                switch (mode)
                                {
                                    case 0:
                                        hex = "Buzzer Disable, Sensor Output Disable";
                                        break;
                                    case 1:
                                        // With Modbus the value comes from coil bits, where bit 0
                                        // is sensor output. In the DCON reply, bit 0 is the
                                        // buzzer.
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

                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // Function code 1 is the Modbus Read Coils function. PIR130 reads one coil at
                    // 273, and other modules read two coils starting at 276.
                    ushort func_01 = 0x01;
                    ushort func_01_address = 273;
                    string descrip_2 = String.Empty;
                    short length = 0x1;
                    byte[] value_2 = new byte[4];

                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_01_address = 273;
                        length = 0x1;
                    }
                    else //for PIR-5015/5011/5001
                    {
                        // Non-PIR130 modules keep the mode in two coils starting at 276. PIR130
                        // keeps it in one coil at 273.
                        func_01_address = 276;
                        length = 0x2;
                    }
                    // Read Coils packs the states into bytes with the first coil in bit 0 and
                    // unused bits zero. value_2[0] is therefore 0 or 1 for PIR130 and 0 to 3
                    // otherwise.
                    code = ModFun.modReadCoils(io, ref p, func_01, func_01_address, length, (short)0x1, value_2);

                    if (code == (short)0x0)
                    {
                        // The first byte holds the coil bits, bit 0 being the first coil. For
                        // example, coils 276 on and 277 off give mode 1.
                        mode = (Int16)value_2[0];
                        if (io.module.ID.IndexOf("PIR130") != -1)
                        {
                            hex = Var.checksumStr[mode];
                        }
                        else
                        {
                            // In this Modbus branch useProtocol is 1 to 3, so modes 1 and 2 always
                            // take the first text. Mode 2, coil 277 on, reads "Buzzer Enable,
                            // Sensor Output Disable".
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
                        // On this path the description key is p.cmdName, which here is the same
                        // text as the DCON profile key.
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // As in the other getters, the first update pass copies the read mode into
                        // the stored set command.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // The write-back uses the same ID test as the read. A PIR130 mode of 1
                            // turns coil 273 on again, and a two-coil mode is written back bit for
                            // bit.
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_BuzzerMode(io, ref p_set, mode);
                            p_set.needUpdateSetCmd = false;
                        }
                    }

                    #endregion

                    break;
                default:
                    code = 13;
                    break;

            }

            return code;
        }
        #endregion

        #region Get/Set UIO Configure functions.
        /// <summary>
        /// Sets the universal I/O configuration of one slot, sent as four hex digits. moduleType -1
        /// is not supported and returns 13. A reply starting with '&gt;' counts as acknowledgement,
        /// and anything else gives 12.
        /// </summary>
        public static short SetUIOConfig(CIO io, ref CmdDebug p, ushort UConfig)
        {
            // The -1 start is always replaced: moduleType -1 returns 13 before any send, and every
            // other case sends and takes doDCONCmd's code.
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            // cmdName is not set here, so p keeps whatever name the caller gave it.
            p.cmdType = 11;

            if (io.module.moduleType == (short)-0x1)
            {
                return 13;
            }
            else //io.module.moduleType == 0x0 || == 0x2
            {
                // The slot number is written as a single hex digit, so only slots 0 to 15 can be
                // addressed.
                cmd = String.Format("#{0:X2}S{1:X1}U{2:X4}",
                    io.netAddress, io.slotLocate, UConfig);
            }
            
            // For address 1, slot 2 and configuration 0x00FF the command is "#01S2U00FF".
            p.cmd = cmd;
            code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);

            if (code == (short)0x0)
            {
                // A non-zero send code passes through unchanged. After a send code of 0, only the
                // first reply character decides between 0 and 12.
                if (rec[0] == '>') code = (Int16)0x0; //ACK
                else code = 12; //NACK
            }

            return code;

        }

        /// <summary>
        /// Reads the universal I/O configuration. UBitArr receives 16 bit values, so it must hold
        /// at least 16 entries.
        /// </summary>
        public static short GetUIOConfig(CIO io, ref CmdDebug p, ref ushort UConfig, Byte[] UBitArr)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            short length;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = 10;
            // length is computed from the module's DO channel count but is not used later in this
            // method.
            length = toByte(io.module.doCh);

            if (io.module.moduleType == (short)-0x1)
            {
                return 13;
            }
            else //io.module.moduleType == 0x0 || == 0x2
            {
                // For address 1 and slot 2 the command is "$01S2U2".
                cmd = String.Format("${0:X2}S{1:X1}U2",
                    io.netAddress, io.slotLocate);
            }
            p.cmd = cmd;
            code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);

            if (code == (short)0x0)
            {
                // A reply without '!' returns 12 at once, leaving UConfig and UBitArr as they
                // were.
                if (rec[0] != '!') return 12; //NACK
                // Everything after the lead character and the two address digits is read as a hex
                // value that must fit in 16 bits. For example "!01F00F" gives 0xF00F.
                UConfig = Convert.ToUInt16(rec.Substring(3), 16);
                // UBitArr is filled only after UConfig is parsed. If the reply's data is not valid
                // hex, Convert.ToUInt16 throws before the array is touched.
                Protocol.toBinary(UConfig, 16, UBitArr);
                code = (Int16)0x0; //ACK
            }


            return code;
        }
        #endregion

        #region For PIR-5011
        /// <summary>
        /// Writes the sensitivity as two hex digits. The Modbus fallback register 497 is the same
        /// one used for the light threshold.
        /// </summary>
        public static short Set_PIR_Sensitivity(CIO io, ref CmdDebug p, Int16 value)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = 11;
            // The name also serves as the profile key for SetCmd and as the key the getter reads
            // back.
            p.cmdName = "PIR_SENSITIVITY";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 and sensitivity 5 the command is "$01LCBC005".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LCBC0{1:X2}",
                         io.netAddress, value);
                    }

                    #endregion
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // For "$01LCBC005" the stored body is "LCBC005", with key value "24" from
                        // the leading '$'.
                        string cmd = cmd_EEPROM.Substring(3);
                        string value_ = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_SENSITIVITY";
                        io.SetCmd(ref pos, value_, descr, cmd, ref rec_EEPROM);

                        // A negative pos gives 15. When the module is online, the device code
                        // replaces it.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // The setter parses nothing from the reply. Code 0 with a '!' reply is
                    // success, and code 0 with any other reply becomes 12.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        if (rec_EEPROM[0] != '!')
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
                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_16 = 497;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    // The lookup runs under p.cmdName "PIR_SENSITIVITY", so a table entry can
                    // point this setting at its own register. 497 applies only when the lookup
                    // fails.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 497;
                    }


                    // value is written as one register, and modWriteInt's code is the method's
                    // result.
                    code = ModFun.modWriteInt(io, ref p, func_16, value);
                    #endregion
                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the sensitivity. The offline data sits at offset 7 after "24LCBC0".
        /// </summary>
        public static short Get_PIR_Sensitivity(CIO io, ref CmdDebug p, ref Int16 value)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = 10;
            p.cmdName = "PIR_SENSITIVITY";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // For address 1 the read command is "$01LCCC0".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LCCC0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_SENSITIVITY";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // For the stored entry "24LCBC00521F", the pair three from the end is
                            // "21" and the data at index 7 is "05". With address 1 the rebuilt
                            // reply is "!0105".
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        // For example "!0105" gives a sensitivity of 5.
                        value = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_SENSITIVITY";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix is the set command's body, so the data stays at offset 7
                            // for a later offline read.
                            old_descr = "24LCBC0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description is the bare number, with no unit.
                            hex = value.ToString();
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        code = 12;
                    }

                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:
                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 497 with length 3 is the fallback. Both are reset after a failed
                    // lookup.
                    ushort func_03 = 497;
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_03_length = 0x3;
                        func_03 = 497;
                    }

                    ushort temp_value = 0;
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        value = (Int16)temp_value;
                        hex = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // On the first update pass the value read is pushed back through
                        // Set_PIR_Sensitivity. Its return code is ignored.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.Set_PIR_Sensitivity(io, ref p_set, value);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion
                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }
        #endregion

        #region For I-7000
        /// <summary>
        /// Disables the power-on value for one slot. Only DCON protocols are handled. Any other
        /// protocol returns -1 without sending anything.
        /// </summary>
        public static short DisablePowerOnValue(CIO io, ref CmdDebug p)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            // Neither p.cmdType nor p.cmdName is set here, so both keep what the caller gave.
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
                        // For address 1 and slot 3 the command is "~01S35PC". The slot digit runs
                        // straight into the "5PC" suffix.
                        cmd = String.Format("~{0:X2}S{1:X1}5PC",
                            io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmd;
                    code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);
                    if (code == (short)0x0)
                    {
                        // A non-zero send code passes through unchanged. After code 0, a '!' reply
                        // gives 0 and anything else 12.
                        if (rec[0] == '!') code = (Int16)0x0; //ACK
                        else code = 12; //NACK
                    }
                    break;
            }
            return code;
        }

        /// <summary>
        /// Reads the power-on status of one slot. Protocols other than DCON return -1. S is taken
        /// from the single character after the lead character and the address.
        /// </summary>
        public static short GetPowerONStatus(CIO io, ref CmdDebug p, ref short S)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = 10;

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
                        // For address 1 and slot 3 the command is "~01S34PS".
                        cmd = String.Format("~{0:X2}S{1:X1}4PS",
                            io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmd;
                    code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);
                    if (code == (short)0x0)
                    {
                        // S is set only on a '!' reply. On a NACK or a failed send it keeps the
                        // caller's value.
                        if (rec[0] == '!')
                        {
                            // The character is parsed as a decimal number, so only a digit from 0
                            // to 9 is accepted. For example "!011" gives 1.
                            S = System.Convert.ToInt16(rec.Substring(3, 1));
                            code = (Int16)0x0; //ACK
                        }
                        else code = 12; //NACK
                    }
                    break;
            }

            return code;
        }
        #endregion
    }
}
