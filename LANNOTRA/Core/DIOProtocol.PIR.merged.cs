// DIOProtocol: the PIR, ON-delay, inactive-output-time and DI-connection members that only DIOProtocol.8.2.cs and
// DIOProtocol.7.2.cs held (part 058 calls them); those files stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the power-on delay time. DCON modules use an EEPROM command or the stored offline
        /// profile, and Modbus protocols use a holding-register read. Returns 0 on success, 15 if
        /// the profile has no entry, 12 for a reply not starting with '!', and 13 for an unknown
        /// protocol.
        /// </summary>
        public static short GetONDelayTime(CIO io, ref CmdDebug p, ref Int16 delayTime)
        {
            // code carries the result out of the method. Each protocol branch sets it, and
            // whatever value it holds when the switch ends is returned, so 0 means the delay was
            // read and delayTime was written.
            short code = 0x0;
            // response_time is filled only by an online doDCONCmd call. When the module is offline
            // it stays 0, and that 0 is what gets copied into p.responseTime.
            short response_time = 0x0;
            short code_debug = 0x0;
            // pos is the profile entry index that GetCmd and UpdateCmd take by reference. After
            // GetCmd, a negative value is treated as a missing entry, the same as an empty string.
            int pos = -1;
            // hex is reused twice: first for the rebuilt lead character of an offline reply, then
            // for the millisecond description text.
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            // The command type and name are set before the switch. GetModbus receives p and the
            // Modbus branch reads p.cmdName for its description, so both must already hold this
            // command.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "POWERON_DELAY_TIME";

            // useProtocol picks the path: 0 and -1 use DCON ASCII commands with the stored
            // profile, 1 to 3 use a Modbus register read, and any other value returns 13 without
            // touching delayTime.
            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // A read command is built only for moduleType -1. For every other type
                    // cmd_EEPROM stays empty, and that is what lands in p.cmd and is passed to
                    // doDCONCmd.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // The read command is '$', the address as two hex digits, then "LC3".
                        // Address 1 gives "$01LC3".
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC3",
                         io.netAddress);
                    }
                    #endregion

                    // p.cmd records the command even on the offline path, where no frame is sent
                    // and the reply is rebuilt from the profile.
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // The stored profile is used only when the module has an offline command list
                    // and is not a remote 8K module. Online, this rebuilt reply is replaced by the
                    // device answer a few steps later.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "POWERON_DELAY_TIME";
                        // GetCmd returns the stored entry text for the key and sets pos to its
                        // index.
                        old_descr = io.GetCmd(old_value, ref pos);
                        // A missing entry sets 15. The checks further down only turn a code of 0
                        // into 12, so an offline 15 reaches the caller unchanged.
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The offline reply's first character comes from the two hex digits
                            // just before the stored entry's final character. The profile writer
                            // below stores every entry ending in "21F", so this pair is "21", and
                            // the rebuilt reply passes the '!' check further down.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // Worked example: the stored entry "24LC201F421F" has length 12, so
                            // the pair at index 9 is "21", giving '!'. The data at index 5 is
                            // "01F4". At address 1 the rebuilt reply is "!0101F4".
                            string data = String.Empty;
                            // PIR130 entries carry the same "24LC2" prefix as other modules (its
                            // list and the profile writer below), so the four data digits start at 5.
                            if (io.module.ID == "PIR130") data = old_descr.Substring(5, 4);
                            else data = old_descr.Substring(5, 4);
                            // This rebuilds a reply in the same shape the device sends: one lead
                            // character, two hex address digits, then the data. The parsing below
                            // then works the same whether the module is online or offline.
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            // Code 0 lets the rebuilt reply through the same '!' check and parsing
                            // that an online reply goes through.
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
                        // Online, doDCONCmd replaces both code and rec_EEPROM, and writes
                        // response_time. Any value rebuilt from the profile above is discarded.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile 
                    // Parsing needs code 0, a non-empty reply and a leading '!'. The Length test
                    // comes first so that rec_EEPROM[0] is never read on an empty reply.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        // The reply and its time are copied into the debug record only after the
                        // reply has passed the checks above.
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;
                        
                        // The data starts after the lead character and the two address digits. It
                        // is four hex digits, for example "!0101F4" gives 0x01F4 = 500 ms.
                        delayTime = Convert.ToInt16(rec_EEPROM.Substring(3, 4), 16);

                        // After a good read, the stored entry is rewritten from the reply, so a
                        // later offline read returns the value last read from the device.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "POWERON_DELAY_TIME";
                            // The entry is looked up again so that pos holds its current index
                            // when it is passed to UpdateCmd.
                            old_descr = io.GetCmd(old_value, ref pos);

                            // data_section is everything after "!AA". For "!0101F4" that is
                            // "01F4", which is stored whole even though only four digits were
                            // parsed.
                            string data_section = rec_EEPROM.Substring(3);
                            // The stored entry is rewritten as the set command for this setting,
                            // prefixed by the hex code of '$' ("24") and ending in "21F". The get
                            // path above relies on that ending to rebuild '!' offline.
                            old_descr = "24LC2" + data_section + "21F";
                            // UpdateCmd takes the index found above, the key and the rebuilt entry
                            // "24LC2"+data+"21F".
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);
                            
                            // The profile description shows the value in milliseconds.
                            hex = delayTime.ToString()+"ms";
                            // With the example reply, the description becomes "500ms" under the
                            // key "POWERON_DELAY_TIME".
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    else if (code == (Int16)0x0)
                    {
                        // A code of 0 with an empty reply, or one not starting with '!', becomes
                        // 12, so a malformed reply is never reported as success.
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    // GetModbus fills these two by reference. The first, func_03_length (default
                    // 3), goes to modReadInt ahead of the register address, in the same position
                    // GetDOReverseFlag gives its function code.
                    ushort func_03_length = 0x3;
                    ushort func_03 = 515;
                    string descrip = String.Empty;

                    // When the Modbus table has no entry for this command, the read falls back to
                    // register 515 with length 3, and the gap is logged.
                    if (!ModbusTable.GetModbus(io, p, ref func_03_length, ref func_03))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_03_length = 0x3;
                        func_03 = 515;
                    }

                    ushort temp_value = 0;
                    // temp_value is used only when modReadInt returns 0. Otherwise the nonzero
                    // code is returned and delayTime keeps the caller's value.
                    code = ModFun.modReadInt(io, ref p, func_03_length, func_03, ref temp_value);

                    if (code == (short)0x0)
                    {
                        // The cast to Int16 makes register values above 32767 negative. For
                        // example 0xFFFF becomes -1, and the description then shows "-1ms".
                        delayTime = (Int16)temp_value;
                        hex = delayTime.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // During the first update pass, the value read is also pushed through the
                        // set method with needUpdateSetCmd raised. This keeps the stored set
                        // command in step with the device.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // A separate CmdDebug is used so that the caller's p keeps this get
                            // command's name, type and reply after the write-back.
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            // SetONDelayTime clamps to 3000 before writing, so a larger value read
                            // here is passed on as 3000.
                            DIOProtocol.SetONDelayTime(io, ref p_set, delayTime);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    // Any protocol other than -1 to 3 gets 13, and delayTime is left as the caller
                    // passed it.
                    code = 13; 
                    break;
            }

            return code;
        }

        /// <summary>
        /// Writes the power-on delay, capped at 0xBB8 (3000). It is sent as 4 hex digits in ASCII
        /// mode or as one register over Modbus.
        /// </summary>
        public static short SetONDelayTime(CIO io, ref CmdDebug p, short delayTime)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            byte[] cmdBuf = new byte[13];
            byte nibble0 = 0;
            byte nibble1 = 0;
            byte nibble2 = 0;
            byte nibble3 = 0;
            // The set type and name are fixed first, because GetModbus in the Modbus branch
            // receives p.
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "POWERON_DELAY_TIME";
            // Values above the cap are clamped and not rejected. Negative values pass through
            // unchanged.
            if (delayTime >= 0xbb8)
            {
                delayTime = 0xbb8;
            }
            // These are the four nibbles of the delay. For example, 3000 = 0x0BB8 gives 8, B, B,
            // 0.
            nibble0 = (byte) (delayTime & 15);
            nibble1 = (byte) ((delayTime >> 4) & 15);
            nibble2 = (byte) ((delayTime >> 8) & 15);
            nibble3 = (byte) ((delayTime >> 12) & 15);
            // -1 and 0 build a DCON command and may store it in the profile. 1 to 3 write one
            // Modbus register. Anything else returns 13.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // Only the XN module type gets a command. For any other type cmd stays empty,
                    // and the empty check below ends the branch with 13 before anything is stored
                    // or sent.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // On PIR130, the command is built only when the firmware value is above
                        // 0x131. Otherwise cmd stays empty.
                        if (io.module.ID == "PIR130")
                        {
                            // Utility.ToFirmware turns the firmware text into a number for the
                            // comparison with 0x131.
                            if ((io.module.ID != "PIR130") || (Utility.ToFirmware(io.module.Firmware) > 0x131))
                            {
                                // "{1:X4}" writes the delay as four hex digits. A delay of 500 at
                                // address 1 gives "$01LC201F4".
                                cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                            }
                        }
                        else
                        {
                            cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                        }
                    }
                    p.cmd = cmd;
                    // An empty command means no command was built for this module, so the method
                    // stops with 13 and neither the profile nor the device is touched.
                    if (cmd == string.Empty)
                    {
                        ret = 13;
                        break;
                    }
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int ind = -1;
                        // strCmd is the command without '$' and the two address digits.
                        // "$01LC201F4" gives "LC201F4".
                        string strCmd = cmd.Substring(3);
                        // prompt is the leading character as two hex digits. '$' is 0x24, so it
                        // becomes "24".
                        string prompt = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string cmdName = "POWERON_DELAY_TIME";
                        // SetCmd receives the prompt, the key, the command body and rec, and
                        // reports the entry index through ind.
                        io.SetCmd(ref ind, prompt, cmdName, strCmd, ref rec);
                        if (ind >= 0)
                        {
                            ret = 0;
                        }
                        else
                        {
                            // A negative index gives 15. If the module is online, doDCONCmd below
                            // overwrites that code.
                            ret = 15;
                        }
                    }
                    if (!io.isOffline)
                    {
                        // Online, the device reply and its code replace the offline result, and
                        // responseTime is filled.
                        ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    // As in SetDIConnection, a reply that does not start with '!' sets error 12.
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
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
                    ushort modAddr = 0;
                    // 0x203 is 515, the same default register that GetONDelayTime reads, so both
                    // directions use one address when the table has no entry.
                    ushort modStartAddr = 0x203;
                    ushort[] data = new ushort[14];
                    string emsg = string.Empty;
                    // GetModbus fills both modAddr and modStartAddr. Only modStartAddr is used for
                    // the write.
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modStartAddr = 0x203;
                    }
                    // The clamped delay is written to one register. Its default address is 0x203
                    // when the table has no entry.
                    ret = ModFun.modWriteInt(io, ref p, modStartAddr, delayTime);
                    break;
                }
                default:
                {
                    // Protocols outside -1 to 3 return 13 and nothing is sent.
                    ret = 13;
                    break;
                }
            }
            return ret;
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

            // The name "PIR_ON_DELAY_TIME" is what the Modbus branch uses for its description. The
            // profile key below is a different string.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_ON_DELAY_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 gets the read command. At address 1 it is "$01LC8C0".
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC8C0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // The profile is read under the key "PIR_ON_DELAY", which SetPIR_ONDelayTime
                    // also writes. This is not the command name set above.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_ON_DELAY";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The lead character comes from the hex pair just before the entry's
                            // final character. Entries written by this method end in "21F", so the
                            // pair is "21" and the lead character is '!'.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // The two data digits sit at offset 7, right after "24LC7C0". For
                            // example "24LC7C03221F" gives "32".
                            string data = old_descr.Substring(7, 2);
                            // With address 1 and data "32", the rebuilt reply is "!0132", the same
                            // shape the device sends.
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the device reply replaces the rebuilt one, together with its
                        // code and response time.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    // The Length test keeps an empty reply from being indexed. Only a code of 0
                    // with a leading '!' goes on to parsing.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        // Only two hex digits are parsed here, unlike the four-digit power-on
                        // delay. For example "!0132" gives 50.
                        delayTime = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        // The entry is refreshed only under the same profile conditions as the
                        // read above.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_ON_DELAY";
                            old_descr = io.GetCmd(old_value, ref pos);

                            // data_section is the full tail after "!AA". For "!0132" that is "32".
                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix "24LC7C0" matches the set command "$AALC7C0.." from
                            // SetPIR_ONDelayTime, not the read command "LC8C0", so the data offset
                            // 7 holds for entries from both methods.
                            old_descr = "24LC7C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description under "PIR_ON_DELAY" becomes, for example, "50ms".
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
                        // Code 0 without a '!' reply is turned into 12.
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 512 is the read address when the Modbus table has no entry, and the
                    // same default SetPIR_ONDelayTime writes.
                    ushort func_03 = 512;
                    string descrip = String.Empty;

                    // On a failed lookup, both the first value and the address are reset, because
                    // GetModbus may have changed them through the references.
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
                        // The register value is cast to Int16, so values above 32767 turn
                        // negative.
                        delayTime = (Int16)temp_value;
                        hex = delayTime.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // During the first update pass, the value read is sent through
                        // SetPIR_ONDelayTime on a separate CmdDebug with needUpdateSetCmd raised,
                        // keeping the stored set command in step.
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
                    // Unknown protocols give 13 and leave delayTime unchanged.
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

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PIR_ON_DELAY_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 builds a command. Otherwise cmd_EEPROM stays empty, and
                    // the Substring(3) below is then taken on the empty string.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // "{1:X2}" writes at least two hex digits, so 50 at address 1 gives
                        // "$01LC7C032". A value above 255 gives three digits, for example 300
                        // gives "12C".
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
                        // The stored body is the command without "$AA". "$01LC7C032" gives
                        // "LC7C032".
                        string cmd = cmd_EEPROM.Substring(3);
                        // The first character '$' is stored as its hex code "24".
                        // GetPIR_ONDelayTime later reads the entry with the data at offset 7.
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        // The getter looks up this same key, so both must stay identical.
                        string descr = "PIR_ON_DELAY";
                        // SetCmd reports the index of the entry through pos.
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM);

                        // Offline, a failed store is the final result (15). Online, doDCONCmd
                        // below overwrites the code.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the device reply is what the '!' check below tests.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // The reply and response time go into p only for code 0 with a leading '!'. A
                    // zero code with any other reply becomes 12.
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
                    // Register 512 is the default write address, the same one GetPIR_ONDelayTime
                    // reads.
                    ushort func_16 = 512;
                    ushort[] funValue = new ushort[14];
                    // A default length of 6 is passed to the table lookup. Only the register
                    // address from the lookup is used for the write.
                    ushort def_length = 6;
                    string descrip = String.Empty;

                    // GetModbus may replace both def_length and func_16. After a failed lookup
                    // only the address is reset, because only the address is used.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 512;
                    }

                    // modWriteInt writes delayTime as given. This method applies no range cap,
                    // unlike the power-on delay.
                    code = ModFun.modWriteInt(io, ref p, func_16, delayTime);
                    #endregion

                    break;
                default:
                    // Unknown protocols return 13 without sending anything.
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

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_SENSITIVITY";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 gets the read command "$AALCCC0". For other types it
                    // stays empty.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM = String.Format(
                         "${0:X2}LCCC0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // Here the profile key and the command name are the same string,
                    // "PIR_SENSITIVITY".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_SENSITIVITY";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // As in the other PIR getters, the lead character is rebuilt from the
                            // two hex digits before the last character of the entry. That pair is
                            // "21" for entries written below.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // Two data digits follow "24LCBC0". "24LCBC00521F" gives "05", and
                            // address 1 gives the reply "!0105".
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the device answer and its code replace the profile-based result.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    // Parsing requires code 0, a non-empty reply and a leading '!'.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;

                        // For example "!0105" gives a sensitivity of 5.
                        value = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        // After a good read, the profile entry is brought up to date with the
                        // value from the reply.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_SENSITIVITY";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix "24LCBC0" mirrors the set command "$AALCBC0.." from
                            // Set_PIR_Sensitivity, so the data stays at offset 7.
                            old_descr = "24LCBC0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description is the plain decimal number with no unit, for
                            // example "5".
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
                        // Code 0 with an unusable reply becomes 12.
                        code = 12;
                    }

                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:
                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 497 is the default read address. GetPIR_Luminance uses the same
                    // default.
                    ushort func_03 = 497;
                    string descrip = String.Empty;

                    // A failed lookup resets both the first value and the address, since GetModbus
                    // takes both by reference.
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
                        // As in the other getters, the Int16 cast turns register values above
                        // 32767 negative.
                        value = (Int16)temp_value;
                        hex = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // On the first update pass, the value read is written back through
                        // Set_PIR_Sensitivity with needUpdateSetCmd raised, on a CmdDebug separate
                        // from p.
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
                    // Protocols outside -1 to 3 give 13.
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Writes the sensitivity as two hex digits. The Modbus fallback register 497 is the same
        /// one used for the light threshold.
        /// </summary>
        public static short Set_PIR_Sensitivity(CIO io, ref CmdDebug p, Int16 value)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PIR_SENSITIVITY";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 gets the command. Other types leave it empty.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // The value is written in hex with at least two digits. 5 at address 1
                        // gives "$01LCBC005".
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
                        // The stored body drops "$AA". "$01LCBC005" gives "LCBC005".
                        string cmd = cmd_EEPROM.Substring(3);
                        // value_ is the hex code of '$', "24". The name value_ keeps it apart from
                        // the value parameter.
                        string value_ = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_SENSITIVITY";
                        // The key "PIR_SENSITIVITY" is the same one Get_PIR_Sensitivity looks up.
                        io.SetCmd(ref pos, value_, descr, cmd, ref rec_EEPROM);

                        // A negative index gives 15. An online send below replaces it.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the reply from the device decides the result.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // A reply is accepted only with code 0 and a leading '!'. Code 0 with anything
                    // else becomes 12.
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
                    // 497 is the write address used when the table has no entry for
                    // "PIR_SENSITIVITY".
                    ushort func_16 = 497;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    // def_length starts at 0 and is only passed to GetModbus. The write uses the
                    // address alone.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 497;
                    }


                    // The value is written unclamped as one register.
                    code = ModFun.modWriteInt(io, ref p, func_16, value);
                    #endregion
                    break;
                default:
                    // Unknown protocols return 13.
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

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_LUMINANCE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 gets the read command "$AALC6C0".
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM = String.Format(
                         "${0:X2}LC6C0",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // The profile key is "PIR_LUMINANCE", the same as the command name and the key
                    // SetPIR_Luminance stores.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_LUMINANCE";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The lead character is rebuilt from the hex pair before the entry's
                            // last character, "21" for entries written below, giving '!'.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // For example "24LC5C08021F" gives "80", and at address 1 the rebuilt
                            // reply is "!0180".
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, doDCONCmd supplies the reply, code and response time, replacing
                        // the offline values.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    // The Length check guards the index into an empty reply. Only code 0 with a
                    // leading '!' is parsed.
                    if (code == (Int16)0x0 && rec_EEPROM.Length > 0 && rec_EEPROM[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM;
                        
                        // Two hex digits follow the lead character and the address. For example
                        // "!0180" gives 128.
                        value = Convert.ToInt16(rec_EEPROM.Substring(3, 2), 16);

                        // The stored entry is rewritten only when an offline command list exists
                        // and the module is not a remote 8K module.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_LUMINANCE";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM.Substring(3);
                            // The prefix mirrors the set command "$AALC5C0..", so that a later
                            // offline get finds the data at offset 7.
                            old_descr = "24LC5C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description is the decimal value without a unit, for example
                            // "128".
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
                        // A zero code with a missing or wrong reply becomes 12.
                        code = 12;
                    }
                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    ushort func_03 = 497;	// PIR_LUMINANCE's Address
                    string descrip = String.Empty;

                    // After a failed lookup, both the first value (3) and the address (497) are
                    // set back to their defaults.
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
                        // The register value becomes Int16, so values above 32767 turn negative.
                        value = (Int16)temp_value;
                        hex = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // On the first update pass, SetPIR_Luminance is called with the value read
                        // and needUpdateSetCmd raised, using its own CmdDebug.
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
                    // Protocols outside -1 to 3 return 13.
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

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PIR_LUMINANCE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // The command is built only for moduleType -1. Otherwise cmd_EEPROM stays
                    // empty.
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // With value 128 at address 1, the command is "$01LC5C080".
                        // GetPIR_Luminance finds "80" at offset 7 of the stored entry.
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
                        // The body stored in the profile is the command after "$AA", for example
                        // "LC5C080".
                        string cmd = cmd_EEPROM.Substring(3);
                        // value_str is "24", the hex code of '$'.
                        string value_str = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_LUMINANCE";
                        io.SetCmd(ref pos, value_str, descr, cmd, ref rec_EEPROM);

                        // A negative index gives 15 offline. Online, the send below decides the
                        // code.
                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the device answer is what gets tested for '!'.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // Only a reply with code 0 and a leading '!' is copied into p. Code 0 with
                    // anything else becomes 12.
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
                    // def_length is only passed to GetModbus. Only the register address is used
                    // for the write.
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 497;	// PIR_LUMINANCE's Address
                    }

                    // The value is written as given, with no clamping.
                    code = ModFun.modWriteInt(io, ref p, func_16, value);
                    #endregion

                    break;
                default:
                    // Unknown protocols give 13.
                    code = 13;
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the DI connection flag. In ASCII mode, the offline entry "24LC0"+value+"21F" is
        /// kept in step after a good read.
        /// </summary>
        public static short GetDIConnection(CIO io, ref CmdDebug p, ref short enableFlag)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int ind = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string strCmd = string.Empty;
            // The type and name are set first, because GetModbus and the description update in the
            // Modbus branch read p.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    rec = string.Empty;
                    // Only the XN module type gets the read command "$AALC1". For other types cmd
                    // stays empty.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        cmd = string.Format("${0:X2}LC1", io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        ind = -1;
                        // The profile key is "ENABLE_DI_CONNECTION", which differs from the
                        // command name "DI_CONNECTION".
                        parN = "ENABLE_DI_CONNECTION";
                        strCmd = io.GetCmd(parN, ref ind);
                        if ((strCmd == string.Empty) || (ind < 0))
                        {
                            // Offline, a missing entry gives 15. The '!' test below is skipped
                            // because ret is not 0.
                            ret = 15;
                        }
                        else
                        {
                            // The lead character is rebuilt from the hex pair before the entry's
                            // final character. Entries written below end in "21F", giving '!'.
                            string leadChar = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 0x10)).ToString();
                            // The flag sits at offset 5 of the stored entry, after "24LC0".
                            string entryValue = strCmd.Substring(5, strCmd.Length - 8);
                            // For the stored entry "24LC0121F", the data is "1". With the length-8
                            // cut (5 prefix characters and 3 trailing characters), the rebuilt
                            // reply at address 1 is "!011".
                            rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                            ret = 0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        // Online, the device answer replaces the rebuilt reply, and responseTime
                        // is filled.
                        ret = io.doDCONCmd(p, ref returnedLength, cmd, ref rec, ref responseTime);
                    }
                    // The flag is parsed only when ret is 0 and the reply starts with '!'.
                    if ((ret == 0) && (rec[0] == '!'))
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // Everything after "!AA" is parsed as hex. Any extra characters in the
                        // reply would make the conversion fail.
                        enableFlag = Convert.ToInt16(rec.Substring(3), 0x10);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ind = -1;
                            parN = "ENABLE_DI_CONNECTION";
                            strCmd = io.GetCmd(parN, ref ind);
                            string replyData = rec.Substring(3);
                            // The entry is rewritten as "24LC0", the reply data and "21F". This
                            // matches the body "LC0.." that SetDIConnection stores, so the offline
                            // get finds the data at offset 5.
                            strCmd = "24LC0" + replyData + "21F";
                            string parV = io.UpdateCmd(ref ind, parN, strCmd);
                            // The description is hex with a trailing "h". A flag of 10 is shown as
                            // "Ah".
                            string descr = enableFlag.ToString("X") + "h";
                            io.UpdateDescr(ref io, parN, descr);
                        }
                        if (rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    else if (ret == 0)
                    {
                        // A zero code with a reply not starting with '!' becomes 12.
                        ret = 12;
                    }
                    // The DCON branch returns here directly, so the final 13 is reached only by
                    // other protocols.
                    return ret;
                }
                case 1:
                case 2:
                case 3:
                {
                    // modAddr starts at 3 and modStartAddr at 0x111 (273). GetModbus may replace
                    // both, and a failed lookup restores them.
                    ushort modAddr = 3;
                    ushort modStartAddr = 0x111;
                    ushort regValue = 0;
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
                    // LC104, SC4104 and SC6104 keep the flag in one register, read with
                    // modReadInt. All other modules read it as coils.
                    if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                    {
                        ret = ModFun.modReadInt(io, ref p, modAddr, modStartAddr, ref regValue);
                    }
                    else
                    {
                        // Coil reads use function code 1, which overrides the default of 3 that
                        // the register read uses.
                        modAddr = 1;
                        // modReadCoils gets function code 1, the start address, io.module.diCh, a
                        // count of 1 and a one-byte buffer that receives the coil bits.
                        ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.diCh, count, modData);
                    }
                    if (ret == 0)
                    {
                        if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                        {
                            // For the three register modules, the flag is the register value cast
                            // to short.
                            enableFlag = (short) regValue;
                        }
                        else
                        {
                            // For coil modules, the flag is the first byte received. For example
                            // 0x05 gives 5, shown as "5h".
                            enableFlag = (short) modData[0];
                        }
                    }
                    // The description is updated and the first-update write-back is done even when
                    // the read failed. In that case enableFlag keeps whatever value the caller
                    // passed in.
                    parN = enableFlag.ToString("X") + "h";
                    // The description is updated under p.cmdName here, not under the DCON profile
                    // key "ENABLE_DI_CONNECTION".
                    io.UpdateDescr(ref io, p.cmdName, parN);
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug debug = new CmdDebug("SET");
                        debug.needUpdateSetCmd = true;
                        // The write-back goes through SetDIConnection with a separate CmdDebug, so
                        // p keeps this read's details.
                        SetDIConnection(io, ref debug, enableFlag);
                        debug.needUpdateSetCmd = false;
                    }
                    return ret;
                }
            }
            // Protocols other than -1 to 3 fall out of the switch and return 13.
            return 13;
        }

        /// <summary>
        /// Writes the DI connection enable flag. LC104, SC4104 and SC6104 take it as a register.
        /// Other modules take it as one coil byte that covers diCh coils.
        /// </summary>
        public static short SetDIConnection(CIO io, ref CmdDebug p, short enableFlag)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // Only the XN module type builds a command. For other types cmd stays empty.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // The flag is written as one hex digit after "LC0", so only values 0 to 15
                        // fit in a single character.
                        cmd = string.Format("${0:X2}LC0{1:X1}", io.netAddress, enableFlag);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int ind = -1;
                        // The stored body drops "$AA". With flag 5 at address 1, "$01LC05" gives
                        // "LC05".
                        string strCmd = cmd.Substring(3);
                        // prompt is the hex code of '$', "24".
                        string prompt = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string cmdName = "ENABLE_DI_CONNECTION";
                        // The key "ENABLE_DI_CONNECTION" is the one GetDIConnection looks up.
                        io.SetCmd(ref ind, prompt, cmdName, strCmd, ref rec);
                        if (ind >= 0)
                        {
                            ret = 0;
                        }
                        else
                        {
                            // A negative index gives 15 offline. An online send below replaces it.
                            ret = 15;
                        }
                    }
                    if (!io.isOffline)
                    {
                        // Online, the reply and its code come from the device.
                        ret = io.doDCONCmd(p, ref returnedLength, cmd, ref rec, ref responseTime);
                    }
                    // A reply that does not start with '!' sets error 12.
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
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
                {
                    // close is the one-byte coil buffer that the flag is copied into for the coil
                    // write.
                    byte[] close = new byte[1];
                    ushort modAddr = 0;
                    // 0x111 is the default address, used when the table has no entry.
                    ushort modStartAddr = 0x111;
                    ushort[] data = new ushort[14];
                    string emsg = string.Empty;
                    // GetModbus fills modAddr and modStartAddr. Only the address is used in both
                    // write paths below.
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modStartAddr = 0x111;
                    }
                    // The same three module IDs as in GetDIConnection take the flag as a register
                    // write.
                    if ((((io.module.ID == "LC104") || (io.module.ID == "SC4104")) || (io.module.ID == "SC6104")))
                    {
                        ret = ModFun.modWriteInt(io, ref p, modStartAddr, enableFlag);
                        return ret;
                    }
                    // The cast keeps the low 8 bits in the default unchecked context. For example
                    // 0x105 becomes 0x05.
                    close[0] = (byte) enableFlag;
                    // modWriteCoils gets the start address, io.module.diCh, a count of 1 and the
                    // byte holding the coil bits.
                    ret = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.diCh, 1, close);
                    return ret;
                }
            }
            // Unknown protocols return 13.
            return 13;
        }

        /// <summary>
        /// Writes the inactive output time, capped at 30 before it is sent. Return codes follow the
        /// same scheme as the get methods.
        /// </summary>
        public static short SetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, short inactiveTime)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            byte[] to_do_set = new byte[13];
            byte to_do_set_1 = 0x0;
            byte to_do_set_2 = 0x0;
            byte to_do_set_3 = 0x0;
            byte to_do_set_4 = 0x0;

            // The name set here is the one used for the Modbus table lookup and for the profile
            // key below.
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";

            // Values above 30 are cut to 30. A value of 45 is therefore written as 30 (hex "1E").
            if(inactiveTime >= 30) 
                inactiveTime = 30;

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        // This command is only built for moduleType -1. For other module types it
                        // stays empty.
                        cmd_EEPROM = String.Format("${0:X2}LCD{1:X2}",
                         io.netAddress, inactiveTime);
                    }

                    #endregion
                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        // Everything after "$", the address and the first letter is stored as the
                        // command body. The key is the hex code of the leading '$'.
                        string cmd = cmd_EEPROM.Substring(3);
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM[0]));
                        string descr = "PIR_POWERON_INACTIVE_TIME";
                        // The key "PIR_POWERON_INACTIVE_TIME" is the one GetPIR_InactiveOutputTime
                        // reads. It finds the two digits at offset 5, after "24LCD".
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
                        // p.cmd was set to cmd_EEPROM above, so the same command is sent.
                        code = io.doDCONCmd(p, ref code_debug, p.cmd, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    // Only code 0 with a reply starting with '!' is copied into p. A zero code
                    // with any other reply becomes 12.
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
                    // 515 is only the starting address handed to GetModbus. After a failed lookup
                    // it is replaced by 517.
                    ushort func_16 = 515;
                    ushort[] funValue = new ushort[14];
                    // def_length is passed to GetModbus only. The write uses the register address
                    // alone.
                    ushort def_length = 0;
                    string descrip = String.Empty;

                    // When the Modbus table has no entry for this command, the write falls back to
                    // register 517, the same register the getter reads.
                    if (!ModbusTable.GetModbus(io, p, ref def_length, ref func_16))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        func_16 = 517;
                    }

                    // The value written is the one already capped at 30 above.
                    code = ModFun.modWriteInt(io, ref p, func_16, inactiveTime);
                    #endregion

                    break;
                default:
                    code = 13;
                    // Protocols outside -1 to 3 give 13.
                    break;
            }

            return code;
        }

        /// <summary>
        /// Reads the inactive output time, in seconds, as two hex data digits.
        /// </summary>
        public static short GetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, ref Int16 inactiveTime)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            // The type and name are set before the switch, so GetModbus and the description update
            // see this command.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM = String.Empty;

                    #region Build the EEPROM command
                    string rec_EEPROM = String.Empty;
                    // Only moduleType -1 gets the read command. At address 1 it is "$01LCE".
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM = String.Format("${0:X2}LCE",
                         io.netAddress);
                    }
                    #endregion

                    p.cmd = cmd_EEPROM;

                    #region Get Cmd from memory
                    // The profile entry is read only when an offline command list exists and the
                    // module is not a remote 8K module.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_POWERON_INACTIVE_TIME";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            // The lead character is rebuilt from the two hex digits before the
                            // last character of the entry. For "24LCD1E21F" that is "21", giving
                            // '!'.
                            hex = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            // Inactive-time entries keep their two data digits at offset 5,
                            // directly after "24LCD".
                            string data = old_descr.Substring(5, 2);
                            // With data "1E" at address 1, the rebuilt reply is "!011E".
                            rec_EEPROM = String.Format("{0}{1:X2}{2}", hex, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }
                    #endregion

                    #region Do EEPROM Setting
                    if (!io.isOffline)
                    {
                        // Online, the device answer replaces the offline reply, its code and the
                        // response time.
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM, ref rec_EEPROM, ref response_time);
                    }
                    #endregion

                    #region Update the profile
                    // The Length test guards the index into an empty reply. Only code 0 with a
                    // leading '!' is parsed.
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

                            // data_section is the whole tail after "!AA", for example "1E".
                            string data_section = rec_EEPROM.Substring(3);
                            // The "24LCD" prefix matches the set command format "$AALCD.." stored
                            // by SetPIR_InactiveOutputTime.
                            old_descr = "24LCD" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            // The description carries a "sec" suffix, for example "30sec".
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
                        // A zero code with an unusable reply becomes 12.
                        code = 12;
                    }

                    #endregion

                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    #region For M-7000 ASCII protocol and Modbus RTU , Modbus ASCII
                    ushort func_03_length = 0x3;
                    // Register 517 is both the starting address and the address used after a
                    // failed lookup.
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
                        // The register value becomes Int16, so values above 32767 turn negative.
                        inactiveTime = (Int16)temp_value;
                        hex = inactiveTime.ToString() + "sec";
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            // The write-back goes through SetPIR_InactiveOutputTime, which caps at
                            // 30. A value of 45 read here is therefore passed on as 30.
                            DIOProtocol.SetPIR_InactiveOutputTime(io, ref p_set, inactiveTime);
                            p_set.needUpdateSetCmd = false;
                        }
                    }
                    #endregion

                    break;
                default:
                    // Unknown protocols return 13, and inactiveTime is left unchanged.
                    code = 13;
                    break;
            }

            return code;
        }
    }
}
