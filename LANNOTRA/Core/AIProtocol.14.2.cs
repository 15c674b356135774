/*
 * Builds and sends alarm, leakage and sensor-port commands for analog input modules. Each call
 * chooses one of two paths from io.useProtocol. Values -1 and 0 take the ASCII path: it formats an
 * '@' or '#' command with the net address as two hex digits. Where the module keeps an offline
 * command list, it mirrors that command through SetCmd, GetCmd or UpdateCmd, and it sends it with
 * doDCONCmd only when io.isOffline is false. The other path looks up a function code and address
 * with ModbusTable.GetModbus, often falling back to fixed addresses, and then calls the ModFun
 * coil and register helpers. Most methods record cmdType, cmdName, the command, the response time
 * and the raw reply in the CmdDebug passed by ref, and 0 is treated as success throughout.
 */
using System;

namespace LANNOTRA {
    /// <summary>
    /// Holds no state of its own: every method works only on the CIO and CmdDebug passed in, so
    /// calls for different modules share nothing here.
    /// </summary>
    public static class AIProtocol {
        #region "Wiring and Leakage"
        #region "[3017D/ 3017]Set Leakage / wiring Alarm Mode"
        /// <summary>
        /// Sets the alarm mode of one channel. type 0 selects the leakage alarm and any other value
        /// the wiring alarm, which the ASCII path addresses as channel chIndex + 4. alarmType "D"
        /// has its own command and on the register path only clears the enable coil. Any other
        /// letter is placed into the command text and sets the enable coil, then a mode coil that
        /// is true only for "L". Returns 0 or an error code; unknown useProtocol values fall
        /// through and return 0.
        /// </summary>
        public static short Set_Leakage_ChAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, string alarmType) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            // 0x0B is the cmdType the setters in this class use, while the readers use 0x0A or -1
            // and the latch clear uses 0x14.
            p.cmdType = 0x0B;
            if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE"; else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
            switch (io.useProtocol) {
                case -1:
                case 0:
                    // Only moduleType -1 builds and sends anything; for any other type this case
                    // does nothing and returns 0.
                    if (io.module.moduleType == -1) {
                        string command = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == -1) {
                            if (alarmType == "D") {
                                // With netAddress 0x01 and chIndex 2, type 0 gives "@01DAC2" and
                                // type 1 gives "@01DAC6"; X1 prints the channel as one hex digit.
                                if (type == 0) command = String.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex); else command = String.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex + 4);
                            }
                            else {
                                // For alarmType "L" on channel 2 at address 01 this gives
                                // "@01EALC2", or "@01EALC6" for the wiring alarm.
                                if (type == 0) command = String.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex); else command = String.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex + 4);
                            }
                        }
                        p.cmd = command;
                        // The offline list gets a copy only when the module keeps one and is not
                        // remote8K. The stored text drops the '@' and two address digits, so
                        // "@01DAC2" is stored as "DAC2". The first character is stored separately
                        // as its two-digit hex code, "40" for '@'.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int cmdIndex = -1;
                            string cmdText = command.Substring(3);
                            if (type == 0) io.SetCmd(ref cmdIndex, String.Format("{0:X2}", Convert.ToByte(command[0])), "CH" + chIndex.ToString() + "LEAK_ALARM_MODE", cmdText, ref rec); else io.SetCmd(ref cmdIndex, String.Format("{0:X2}", Convert.ToByte(command[0])), "CH" + chIndex.ToString() + "WIRE_ALARM_MODE", cmdText, ref rec);
                            // A failed SetCmd gives 15, but an online send below overwrites
                            // errCode, so this value only survives while offline.
                            if (cmdIndex < 0)errCode = 15; else errCode = 0;
                        }
                        // Online, the device reply replaces whatever SetCmd left in rec. Offline,
                        // rec keeps SetCmd's output, and that output decides the '!' check below.
                        if (!io.isOffline) {
                            errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                        }
                        if (errCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            // A reply starting with '!' is accepted and anything else becomes
                            // CMD_REC_ERR; indexing rec[0] requires a non-empty reply whenever
                            // errCode is 0.
                            if (rec[0] != '!') {
                                errCode = (short)ERR_CODE.CMD_REC_ERR;
                            }
                        }
                    }
                    break;
                case (short)PROTOCOL.ASCII_232:
                case (short)PROTOCOL.ASCII_422:
                case (short)PROTOCOL.TCP:
                    ushort lv = 0;
                    // The fallback enable coil is 0x140 + chIndex, e.g. 0x142 for channel 2.
                    // GetModbus may replace lv and address from the module's table entry named by
                    // p.cmdName, so the ENABLE_ name has to be set before the lookup.
                    ushort address = (ushort)(0x140 + chIndex);
                    string rec2 = string.Empty;
                    p.cmdType = 0x0B;
                    if (type == 0) p.cmdName = Var.CHStr(chIndex) + "ENABLE_LEAK_ALARM"; else p.cmdName = Var.CHStr(chIndex) + "ENABLE_WIRE_ALARM";
                    if (!ModbusTable.GetModbus(io, p, ref lv, ref address)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // When the table has no entry, address is put back to the fixed enable
                        // coil so the write still goes somewhere known.
                        address = (ushort)(0x140 + chIndex);
                    }
                    // "D" clears the enable coil and writes nothing else, leaving the mode coil as
                    // it was.
                    if (alarmType == "D") {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, address, false);
                    }
                    else {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, address, true);
                        // p is renamed before the second lookup so the table is searched for the
                        // MODE entry instead of the ENABLE entry. The address from the first write
                        // is passed in, and it becomes 0x150 + chIndex only if this lookup fails.
                        p.cmdType = 0x0B; if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE"; else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        if (!ModbusTable.GetModbus(io, p, ref lv, ref address)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = (ushort)(0x150 + chIndex);
                        }
                        // The mode coil is true only for "L". The enable write's errCode is
                        // overwritten here, so the method returns only the mode write's result.
                        if (alarmType=="L") errCode = ModFun.modWriteSingleCoil(io, ref p, address, true); else errCode = ModFun.modWriteSingleCoil(io, ref p, address, false);
                    }
                    break;
            }
            return errCode;
        }
        
        #endregion
        #region "[3017D/ 3017]Clear Leakage Latch Signal"
        /// <summary>
        /// Clears the latched leakage or wiring alarm of one channel, or, on the ASCII path with
        /// chIndex -1, clears all of them with the "CA" command. type picks leakage (0) or wiring
        /// (any other value), and wiring again uses chIndex + 4. Unknown useProtocol values return
        /// CMD_NOT_MATCH_PROTOCOL.
        /// </summary>
        public static short ClearLeakage_AlarmLatch(CIO io, ref CmdDebug p, short type, short chIndex) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            p.cmdType = 0x14;
            if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_LATCH"; else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_LATCH";
            switch (io.useProtocol) {
                case -1:
                case 0:
                    if (io.module.moduleType == -1) {
                        string command = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == -1) {
                            if (chIndex==-1) {
                                // Module-wide clear: for address 0x01 this is "@01CA", with no
                                // channel field.
                                command = String.Format("@{0:X2}CA", io.netAddress);
                            }
                            else {
                                if (type == 0) {
                                    command = String.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
                                }
                                else {
                                    command = String.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex + 4);
                                }
                            }
                        } else {
                        }
                        p.cmd = command;
                        // No offline-list bookkeeping here. While offline the reply is set to
                        // "!01", so callers see success without the device being contacted.
                        if (io.isOffline) {
                            rec = "!01";
                            errCode = (short)ERR_CODE.OK;
                        } else {
                            errCode = io.doDCONCmd(p, ref raiseError, command, ref rec, ref responseTime);
                            if (errCode == 0) {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                if (rec[0] != '!') {
                                    errCode = (short)ERR_CODE.CMD_REC_ERR;
                                }
                            }
                        }
                    }
                    break;
                case (short)PROTOCOL.ASCII_232:
                case (short)PROTOCOL.ASCII_422:
                case (short)PROTOCOL.TCP:
                    // lv starts at 5, the Modbus write-single-coil function code. GetModbus can
                    // replace lv and address from the table entry named by the LATCH name set
                    // above.
                    ushort lv = 5;
                    ushort address = 0;
                    string rec2 = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref lv, ref address)) {
                        // A failed lookup only writes a log line; address stays 0 and the coil
                        // write below still runs.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // Writing true to the latch coil performs the clear; this path has no
                    // per-channel fallback address.
                    errCode = ModFun.modWriteSingleCoil(io, ref p, address, true);
                    break;
                default:
                    errCode = (short)ERR_CODE.CMD_NOT_MATCH_PROTOCOL;
                    break;
            }
            return errCode;
        }
        #endregion
        #region "[3017D/3017]Get LeakageWire Signal"
        /// <summary>
        /// Reads which channels have a leakage alarm and which have a wiring alarm. Each result is
        /// returned as a bit mask in LeakCh and WireCh, and Protocol.toBinary also spreads it over
        /// io.module.aiCh entries of the matching caller-supplied array. The outputs are written
        /// only on success, so callers should preset them.
        /// </summary>
        public static short Get_Leakage_AlarmStatus(CIO io, ref CmdDebug p, ref uint LeakCh, ref uint WireCh, byte[] LeakBitArr, byte[] WireBitArr) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec_TB = string.Empty;

            p.cmdType = -1;
            p.cmdName = "LEAKAGE_ALARM_STATUS";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    string command = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1) {
                        command = String.Format("@{0:X2}RAO", io.netAddress);
                    } else {
                    }
                    p.cmd = command;
                    if (io.isOffline) {
                        // The offline reply is the fixed "!010000", which parses to zero for both
                        // masks on iSN104 modules.
                        rec = "!010000";
                        errCode = (short)ERR_CODE.OK;
                    } else {
                        errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                    }
                    if (errCode == 0) {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] == '!') {
                            // Only module IDs containing "iSN104" are parsed; other modules get OK
                            // while the outputs stay untouched. The reply carries one hex digit
                            // per mask. For example, "!01003A" gives WireCh 3 from index 5 and
                            // LeakCh 10 from index 6.
                            if (io.module.ID.IndexOf("iSN104") >= 0) {
                                LeakCh = Convert.ToUInt16(rec.Substring(6, 1), 16);
                                WireCh = Convert.ToUInt16(rec.Substring(5, 1), 16);
                                Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
                                Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
                            } else {
                            
                            }
                            errCode = (short)ERR_CODE.OK;
                        } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                    }
                    break;
                case (short)PROTOCOL.ASCII_232:
                case (short)PROTOCOL.ASCII_422:
                case (short)PROTOCOL.TCP:
                    // fc 1 is the Modbus read-coils code and 0x120 is the default leak status
                    // address; a table entry for LEAK_ALARM_STATUS can change both.
                    ushort fc = 1;
                    ushort address = 0x120;
                    string rec2 = string.Empty;
                    // The register path looks up LEAK_ALARM_STATUS, not the LEAKAGE_ALARM_STATUS
                    // name used for the ASCII command, so the table entries must use this
                    // spelling.
                    p.cmdType = -1;
                    p.cmdName = "LEAK_ALARM_STATUS";
                    if (!ModbusTable.GetModbus(io, p, ref fc, ref address)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // The coil bits land in one byte, so the mask holds at most eight channels;
                    // count asks for aiCh coils.
                    byte[] bytes = new byte[1];
                    short count = io.module.aiCh;
                    errCode = ModFun.modReadCoils(io, ref p, fc, address, count, 1, bytes);
                    if (errCode == 0) {
                        // The byte becomes the mask directly, with channel 0 in bit 0 following
                        // Modbus coil packing.
                        LeakCh = bytes[0];
                        Protocol.toBinary(LeakCh, io.module.aiCh,LeakBitArr);
                    }
                    p.cmdType = -1;
                    p.cmdName = "WIRE_ALARM_STATUS";
                    // The wire lookup starts from the fc and address left by the leak lookup. If
                    // the table has no WIRE_ALARM_STATUS entry the wire read is skipped: WireCh
                    // keeps its value and the leak read's errCode is returned.
                    if (!ModbusTable.GetModbus(io, p, ref fc, ref address)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    } else {
                        // A fresh buffer keeps the leak bits out of the wire result, and errCode
                        // from here on reflects only the wire read.
                        bytes = new byte[1];
                        errCode = ModFun.modReadCoils(io, ref p, fc, address, count, 1, bytes);
                        if (errCode == 0) {
                            WireCh = bytes[0];
                            Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
                        }
                    }
                    break;
            }
            return errCode;
        }
        #endregion
        #endregion
        #region "[33013D/33013] Set (HI / Lo) Alarm Limit"
        /// <summary>
        /// Writes one high (HiLo 1) or low (HiLo 0) alarm limit for a channel. On the ASCII path
        /// the limit is formatted as text whose digit layout depends on the sensor group. On the
        /// register path it is written as an integer, 32-bit for Lux and Altitude and 16-bit
        /// otherwise. Unknown useProtocol values return CMD_NOT_MATCH_PROTOCOL.
        /// </summary>
        public static short SetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit, SensorType sensor) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            short ai_db = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string cmdText2 = string.Empty;
            p.cmdType = 0x0B;
            p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT"; //1=Hi , 0=Lo
            
            switch (io.useProtocol) {
                case -1:
                case 0:
                    if (io.module.moduleType == -1) {
                        string command = string.Empty;
                        string rec = string.Empty;
                        string str = "0";

                        // The channel is one hex digit on modules with up to 16 channels and two
                        // digits above that, so channel 9 is "9" or "09".
                        if (io.module.aiCh > 16) str = chIndex.ToString("X2");else str=chIndex.ToString("X1"); //CH09

                        switch (sensor) {
                            case SensorType.Humidity://%RH 
                            case SensorType.Temperature://temp
                            case SensorType.WinSpeed://m/sec
                            case SensorType.RainInsensity://mm/Hr
                                // The sensor groups differ only in the two digit arguments passed
                                // to Utility.Float2Str. Non-negative limits get a '+' prepended,
                                // while negative limits are used as Float2Str returns them.
                                if (limit >= 0) cmdText2 = String.Format("+{0}", Utility.Float2Str(limit, 3, 2)); else cmdText2 = String.Format("{0}", Utility.Float2Str(limit, 3, 2));
                                break;
                            case SensorType.ATM://Kpa
                            case SensorType.Altitude://meter
                            case SensorType.RainAmount://mm
                                if (limit >= 0) cmdText2 = String.Format("+{0}", Utility.Float2Str(limit, 4, 1)); else cmdText2 = String.Format("{0}", Utility.Float2Str(limit, 4, 1));
                                break;
                            case SensorType.CO://ppm
                            case SensorType.CO2://ppm
                            case SensorType.NH3://ppm
                            case SensorType.H2S://ppm
                            case SensorType.HCHO://ppb,  iSN 21,23
                            case SensorType.TVOC://ppb,  iSN
                            case SensorType.PM25://"µg/m3", //iSN
                            case SensorType.PM1://"µg/m3", //iSN 
                            case SensorType.PM10://"µg/m3", //iSN
                            case SensorType.WinDirect://"°",  //iSN
                            case SensorType.ParticleCnt://"#/0.1L", iSN
                                if (limit >= 0) cmdText2 = String.Format("+{0}", Utility.Float2Str(limit, 5, 0)); else cmdText2 = String.Format("{0}", Utility.Float2Str(limit, 5, 0));
                                break;
                            case SensorType.Lux://lx,  iSN 20
                                if (limit >= 0) cmdText2 = String.Format("+{0}", Utility.Float2Str(limit, 6, -1)); else cmdText2 = String.Format("{0}", Utility.Float2Str(limit, 6, -1));
                                break;
                            // Sensor types not listed leave cmdText2 empty, so the command is sent
                            // without a value.
                            default:
                                break;
                        }
                        // If cmdText2 were "+025.50", the high limit for channel 3 at address 01
                        // would read "@01HI+025.50C3"; the low limit uses "LO" in the same place.
                        if (HiLo == 1)  command = String.Format("@{0:X2}HI{1}C{2}", io.netAddress, cmdText2, str);
                        else command = String.Format("@{0:X2}LO{1}C{2}", io.netAddress, cmdText2, str);

                        p.cmd = command;
                        // The offline copy is stored under CHn_LOW_ALARM_LIMIT or
                        // CHn_HIGH_ALARM_LIMIT, the names GetSensorAlarmLimit reads back and
                        // rewrites. A failed store gives CMD_NOT_FOUND, which an online send then
                        // overwrites.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            cmdIndex = -1;
                            string cmdBody = command.Substring(3);
                            string cmdName = string.Empty;
                            if (HiLo==0) cmdName=String.Format("CH{0}_LOW_ALARM_LIMIT",chIndex); else cmdName = String.Format("CH{0}_HIGH_ALARM_LIMIT",chIndex);
                            io.SetCmd(ref cmdIndex, String.Format("{0:X2}", Convert.ToByte(command[0])), cmdName, cmdBody, ref rec);
                            if (cmdIndex < 0) errCode = (short)ERR_CODE.CMD_NOT_FOUND; else errCode = (short)ERR_CODE.OK;
                        }
                        if (!io.isOffline) {
                            errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                        }
                        if (errCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!') {
                                errCode = (short)ERR_CODE.CMD_REC_ERR;
                            }
                        }
                    }
                    break;
                case (short)PROTOCOL.ASCII_232:
                case (short)PROTOCOL.ASCII_422:
                case (short)PROTOCOL.TCP:
                    ushort reg_num = 0;
                    ushort address = 0;
                    string rec2 = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref address, ref reg_num)) {
                        // With chIndex -1, the fixed registers are the module-wide limits 0xE0
                        // (low) and 0xE1 (high). Per channel, high is 0xE0 + chIndex and low is
                        // 0xE8 + chIndex, so channel 3 uses 0xE3 and 0xEB.
                        if (chIndex == -1) {
                            if (HiLo == 0) reg_num = 0xE0; else reg_num = 0xE1;// 224,225
                        } else {
                            if (HiLo == 0) reg_num = (ushort)(0xE8 + chIndex); else reg_num = (ushort)(0xE0 + chIndex);
                        }
                    }
                    // Lux and Altitude go out as a 32-bit value through modWriteLong. Every other
                    // type is cast to short, which drops the fraction toward zero, so 25.7 becomes
                    // 25 and -3.9 becomes -3.
                    if (sensor == SensorType.Lux || sensor == SensorType.Altitude) {
                        errCode = ModFun.modWriteLong(io, ref p, reg_num, (uint)limit, false);
                    } else {
                        errCode = ModFun.modWriteInt(io, ref p, reg_num, (short)limit);
                    }
                    break;
                default:
                    errCode = (short)ERR_CODE.CMD_NOT_MATCH_PROTOCOL;
                    break;
            }
            return errCode;
        }
        #endregion
        #region "[33013D/33013] Get (HI / Lo) Alarm Limit by Sensor Type"
        /// <summary>
        /// Reads a high or low alarm limit into limit, for the whole module when chIndex is -1 or
        /// for one channel otherwise. The ASCII path also records how many decimals the reply had
        /// in io.module.alarmDotPoint, then rewrites the matching offline list entry and its
        /// description. The register path reads a raw integer and scales it by sensor group.
        /// </summary>
        public static short GetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit, SensorType sensor) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string descr = string.Empty;
            string rec = string.Empty;

            p.cmdType = 0x0A;
            // chIndex -1 leaves out the channel prefix and names the module-wide limit.
            if (chIndex == -1) p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT"; else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            // useProtocol below 1 takes the ASCII path; every other value is treated as the
            // register path, and this method has no CMD_NOT_MATCH_PROTOCOL case.
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec2 = string.Empty;
                if (io.module.moduleType == -1) {
                    if (chIndex == -1) {
                        if (HiLo == 0) {
                            // Module-wide reads are "@01RL" or "@01RH" for address 0x01; channel
                            // reads append C and the channel number, as in "@01RHC3".
                            command = String.Format("@{0:X2}RL", io.netAddress);
                        }
                        else {
                            command = String.Format("@{0:X2}RH", io.netAddress);
                        }
                    }
                    else {
                        string str = chIndex.ToString();
                        // Channel 10 is sent as "A" on a module with up to 16 channels and as "0A"
                        // on a larger one.
                        if (io.module.aiCh > 16) str = chIndex.ToString("X2"); else str = chIndex.ToString("X");
                        if (HiLo == 0) {
                            command = String.Format("@{0:X2}RLC{1}", io.netAddress, str);
                        }
                        else {
                            command = String.Format("@{0:X2}RHC{1}", io.netAddress, str);
                        }
                    }
                } else {
                }
                p.cmd = command;
                // Offline, a reply is rebuilt from the stored set command. The two hex digits just
                // before its last character become the reply's first character, which must be '!'
                // for the parse below to succeed. The net address follows as two hex digits. Seven
                // characters from index 4 supply the value, which is the text after the
                // four-character "40LO" or "40HI" prefix this method writes back further down. An
                // empty result or a missing entry gives CMD_NOT_FOUND.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    cmdIndex = -1;
                    string ADDR_;
                    string VAL_;
                    cmdText = string.Empty;
                    if (chIndex == -1) {
                        if (HiLo == 0) cmdText = "SET_LOW_ALARM_LIMIT"; else cmdText = "SET_HIGH_ALARM_LIMIT";
                    } else {
                        if (HiLo == 0) cmdText = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT"; else cmdText = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                    }
                    rec2 = io.GetCmd(cmdText, ref cmdIndex);
                    if (rec2 == string.Empty || cmdIndex < 0) errCode = (short)ERR_CODE.CMD_NOT_FOUND; else {
                        ADDR_ = Convert.ToChar(Convert.ToByte(rec2.Substring(rec2.Length - 3, 2), 16)).ToString();
                        VAL_ = rec2.Substring(4, 7);
                        rec = String.Format("{0}{1:X2}{2}", ADDR_, io.netAddress, VAL_);
                        errCode = 0;
                    }
                }
                // Online, the device reply replaces the rebuilt one.
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        // The value is everything after '!' and the two address digits, parsed
                        // with Var.provider as the format provider.
                        limit = Convert.ToSingle(rec.Substring(3), Var.provider);

                        // Counts the digits after the separator for alarmDotPoint. For
                        // "!01+025.50" the '.' is at index 7, so pos is 8 and wPoint is 10 - 8 =
                        // 2. With neither '.' nor ',' in the reply, pos becomes -1 and wPoint is
                        // -1.
                        int pos = 2;
                        if ((rec.IndexOf(".") >= 0)) {   // . or ,
                            pos = rec.IndexOf(".") + 1;
                        } else if (rec.IndexOf(",") >= 0) {
                            pos = rec.IndexOf(",") + 1;
                        } else if (rec.IndexOf(".") < 0) {
                            pos = -1;
                        } else if (rec.IndexOf(",") < 0) {
                            pos = -1;
                        }

                        // Module-wide limits share slot 0 with channel 0; the slot object is
                        // created the first time it is needed.
                        int idx = 0;
                        if (chIndex == -1) idx = 0; else idx = chIndex;
                        if (io.module.alarmDotPoint[idx]==null) {
                            io.module.alarmDotPoint[idx] = new alarmWPoint();
                        }
                        if (pos == -1) io.module.alarmDotPoint[idx].wPoint = -1; else io.module.alarmDotPoint[idx].wPoint = (short)(rec.Length - pos);

                        // After a successful read the offline entry is rewritten so the stored set
                        // command carries the value just read. For example, value "+025.50" for
                        // channel 3 high becomes "40HI+025.50C321F" under CH3_HIGH_ALARM_LIMIT.
                        // GetCmd is called only to find cmdIndex for UpdateCmd.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            cmdIndex = -1;
                            cmdText = string.Empty;
                            rec2 = string.Empty;
                            string ADDR_ = string.Empty;
                            string VAL_ = string.Empty;

                            if (chIndex == -1) {
                                if (HiLo == 0) {
                                    cmdText = "SET_LOW_ALARM_LIMIT";
                                    rec2 = io.GetCmd(cmdText, ref cmdIndex);
                                    VAL_ = rec.Substring(3);
                                    rec2 = "40LO" + VAL_ + "21F";
                                    ADDR_ = io.UpdateCmd(ref cmdIndex, cmdText, rec2);
                                } else {
                                    cmdText = "SET_HIGH_ALARM_LIMIT";
                                    rec2 = io.GetCmd(cmdText, ref cmdIndex);
                                    VAL_ = rec.Substring(3);
                                    rec2 = "40HI" + VAL_ + "21F";
                                    ADDR_ = io.UpdateCmd(ref cmdIndex, cmdText, rec2);
                                }

                            } else {
                                if (HiLo == 0) {
                                    cmdText = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT";
                                    rec2 = io.GetCmd(cmdText, ref cmdIndex);
                                    VAL_ = rec.Substring(3);
                                    rec2 = "40LO" + VAL_ + "C" + chIndex.ToString() + "21F";
                                    ADDR_ = io.UpdateCmd(ref cmdIndex, cmdText, rec2);
                                } else {
                                    cmdText = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                                    rec2 = io.GetCmd(cmdText, ref cmdIndex);
                                    VAL_ = rec.Substring(3);
                                    rec2 = "40HI" + VAL_ + "C" + chIndex.ToString() + "21F";
                                    ADDR_ = io.UpdateCmd(ref cmdIndex, cmdText, rec2);
                                }
                            }
                            // The entry's description shows the parsed float, stored under the
                            // same command name as the rewritten set command.
                            descr = limit.ToString();
                            io.UpdateDescr(ref io, cmdText, descr);
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                p.cmdType = 0x0A; 
                int iv = 0;
                if (chIndex == -1) p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT"; else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                ushort addr = 0;
                // fc starts at 0x03, the Modbus read-holding-registers code. The fixed fallback
                // registers below are the same ones SetSensorAlarmLimit writes.
                ushort fc = 0x03;
                string rec3 = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref fc, ref addr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (chIndex == -1) {
                        if (HiLo == 0) addr = 0xE0; else addr = 0xE1;// 224,225
                    }
                    else {
                        if (HiLo == 0) addr = (ushort)(0xE8 + chIndex); else addr = (ushort)(0xE0 + chIndex);
                    }
                }

                // Lux and Altitude are read as 32-bit values. The other types are read as one
                // 16-bit register and cast to short, so negative limits survive: 0xFFF6 becomes
                // -10, which for ATM scales to -1.0.
                if (sensor == SensorType.Altitude || sensor == SensorType.Lux) {
                    uint val = 0;
                    errCode = ModFun.modReadLong(io, ref p, fc, addr, ref val, false);
                    if (errCode == 0) {
                        iv = (int)val;
                        errCode = (short)ERR_CODE.OK;
                    }
                }
                else {
                    ushort val = 0;
                    errCode = ModFun.modReadInt(io, ref p, fc, addr, ref val);
                    if (errCode == 0) {
                        iv = (short)val;
                        errCode = (short)ERR_CODE.OK;
                    }
                }

                // After a failed read iv is still 0, so the listed types set limit to 0 while
                // errCode keeps the failure code. Types not listed leave limit unchanged.
                switch (sensor) {
                    case SensorType.Humidity://%RH 
                    case SensorType.Temperature://temp
                    case SensorType.WinSpeed://m/sec
                    case SensorType.RainInsensity://mm/Hr
                        // iv / 100f is float division, so 2550
                        // gives 25.5.
                        limit = iv / 100f;
                        break;
                    case SensorType.ATM://Kpa
                    case SensorType.Altitude://meter
                    case SensorType.RainAmount://mm
                        // This is also float division: 1013 gives 101.3.
                        limit = iv / 10f;
                        break;
                    case SensorType.CO://ppm
                    case SensorType.CO2://ppm
                    case SensorType.NH3://ppm
                    case SensorType.H2S://ppm
                    case SensorType.HCHO://ppb,  iSN 21,23
                    case SensorType.TVOC://ppb,  iSN
                    case SensorType.PM25://"µg/m3", //iSN
                    case SensorType.PM1://"µg/m3", //iSN 
                    case SensorType.PM10://"µg/m3", //iSN
                    case SensorType.WinDirect://"°",  //iSN
                    case SensorType.ParticleCnt://"#/0.1L", iSN
                        // Gas, particle and wind-direction limits are whole units and are used as
                        // read, without scaling.
                        limit = iv;
                        break;
                    case SensorType.Lux://lx,  iSN 20
                        limit = iv;
                        break;
                }
                
                descr = limit.ToString();
                // The description is updated here whether or not the read succeeded.
                io.UpdateDescr(ref io, p.cmdName, descr);

                if (!io.hasFinishFirstUpdate) {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    p1.needUpdateSetCmd = false;
                }
            }
           return errCode;
        }
        #endregion
        #region 33013D
        #region "[3001D]Set (HI / Lo) Alarm Limit"
        /// <summary>
        /// Writes a high or low alarm limit for one gas channel. It has one value format for all
        /// channels, and on the register path it writes fixed registers without a table lookup.
        /// Unknown useProtocol values return CMD_NOT_MATCH_PROTOCOL.
        /// </summary>
        public static short SetGASAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            short ai_db = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            p.cmdType = 0x0B;
            p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT"; //1=Hi , 0=Lo

            switch (io.useProtocol) {
                case -1:
                case 0:
                    if (io.module.moduleType == -1) {
                        string command = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == -1) {
                            // The value uses the same Float2Str digit arguments as the gas group
                            // in SetSensorAlarmLimit. The channel is masked to its low four bits,
                            // so channel 18 is sent as C2.
                            cmdText = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));
                            if (HiLo == 1) command = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, cmdText, chIndex & 0x0F);
                            else command = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, cmdText, chIndex & 0x0F);
                        }
                        p.cmd = command;
                        // The offline copy uses the same CHn_LOW_ALARM_LIMIT and
                        // CHn_HIGH_ALARM_LIMIT names as SetSensorAlarmLimit, so both setters share
                        // entries for a given channel.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            cmdIndex = -1;
                            string cmdBody = command.Substring(3);
                            string cmdName = string.Empty;
                            if (HiLo == 0) cmdName = String.Format("CH{0}_LOW_ALARM_LIMIT", chIndex); else cmdName = String.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);
                            io.SetCmd(ref cmdIndex, String.Format("{0:X2}", Convert.ToByte(command[0])), cmdName, cmdBody, ref rec);
                            if (cmdIndex < 0) errCode = (short)ERR_CODE.CMD_NOT_FOUND; else errCode = (short)ERR_CODE.OK;
                        }
                        if (!io.isOffline) {
                            errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                        }
                        if (errCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!') {
                                errCode = (short)ERR_CODE.CMD_REC_ERR;
                            }
                        }
                    }
                    break;
                case (short)PROTOCOL.ASCII_232:
                case (short)PROTOCOL.ASCII_422:
                case (short)PROTOCOL.TCP:
                    ushort reg_num = 0;
                    ushort address = 0;
                    string rec2 = string.Empty;
                    // Fixed registers: high is 0xE0 + chIndex and low is 0xE8 + chIndex, so
                    // channel 2 low is 0xEA. The limit is cast to short, dropping any fraction.
                    if (HiLo == 0) reg_num = (ushort)(0xE8 +chIndex);  else reg_num = (ushort)(0xE0+ chIndex);
                    errCode = ModFun.modWriteInt(io, ref p, reg_num, (short)limit);
                    break;
                default:
                    errCode = (short)ERR_CODE.CMD_NOT_MATCH_PROTOCOL;
                    break;
            }
            return errCode;
        }

        #endregion
        #endregion
        #region "[33013D] Get CH_Port Defined Sensor Number"
        /// <summary>
        /// Reads how many sensors are defined on one port. The ASCII reply holds the count as two
        /// hex digits after the address, so "!010C" gives 12. The register path reads input
        /// register 0x50 + port with fc 0x04, the read-input-registers code, and also stores the
        /// count as the entry's description.
        /// </summary>
        public static short GetCH_DefinedSensorCnt(CIO io, ref CmdDebug p, int port, ref ushort sensorCnt) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = 0x0A;
            p.cmdName = "PORT_" + port.ToString() + "_SENSOR_COUNT";
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    command = String.Format("@{0:X2}NS{1:X}", io.netAddress, port);
                } else {
                }
                p.cmd = command;
                // With an offline list present errCode is set to OK. While offline rec stays
                // empty, so the length check below turns this into CMD_REC_ERR.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    errCode = (short)ERR_CODE.OK;
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!') {
                        sensorCnt = Convert.ToUInt16(rec.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                ushort iv = 0;
                
                ushort fc = 0x04;
                ushort addr = (ushort)(0x0050 + port);
                errCode = ModFun.modReadInt(io, ref p, fc, addr, ref iv);
                if (errCode == 0) {
                    sensorCnt = iv;
                    io.UpdateDescr(ref io, p.cmdName, sensorCnt.ToString());
                }
            }
            return errCode;
        }
        #endregion
        #region "[33013D] Rescan CH_Port Sensor"
        /// <summary>
        /// Asks the module to rescan one port for sensors. The ASCII path sends "RS" plus the port
        /// in hex and accepts any reply starting with '!'. The register path writes true to the
        /// coil whose address equals the port number, so port 2 is coil 2. Only the register path
        /// sets p.cmdName; the ASCII path keeps whatever name p already had.
        /// </summary>
        public static short ReScanCH_Sensor(CIO io, ref CmdDebug p, int port) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            p.cmdType = 0x0B;
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    command = String.Format("@{0:X2}RS{1:X}", io.netAddress, port);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // The length test stops an empty reply from being indexed, so an empty reply
                    // is reported as CMD_REC_ERR.
                    if (rec.Length > 0 && rec[0] == '!') {
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                p.cmdName = "RE_SCAN_SENSOR_PORT_" + port.ToString(); ;
                ushort addr = (ushort)port;
                errCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
            }
            return errCode;
        }
        #endregion
        #region "[33013D] Get CH_Port Defined Sensor Serial Number"
        public static short GetCH_DefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = 0x0A;
            p.cmdName = "PORT_" + port.ToString() + "SENSORINDEX_" + sensorIndex.ToString() + "_SERIALNUMBER";
            if (io.useProtocol < 1) {

                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    command = String.Format("@{0:X2}SN{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!') {
                        // Skips '!' and the two address digits, then takes exactly 16 characters,
                        // which needs a reply of at least 19 characters.
                        serialNo = rec.Substring(3,16);
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                ushort[] val = new ushort[4];
                ushort fc = 0x04;
                ushort addr = (ushort)(port * 80 + sensorIndex *4 +160);
                errCode = ModFun.modReadRegisters(io, ref p, fc, addr, 4, val);
                if (errCode == 0) {
                    // Registers are printed highest index first, four hex digits each. val[0..3] =
                    // 0x1234, 0x5678, 0x9ABC, 0xDEF0 gives "DEF09ABC56781234", which is 16
                    // characters like the ASCII reply.
                    serialNo =  string.Format("{0:X4}{1:X4}{2:X4}{3:X4}",val[3],val[2],val[1],val[0]);
                    io.UpdateDescr(ref io, p.cmdName, serialNo);
                }
            }
            return errCode;
        }
        #endregion
        #region "[33013D] Get CH_Port Sensor AI"
        /// <summary>
        /// Reads one sensor's current value. The ASCII path sends a '#' read and expects a reply
        /// starting with '&gt;' followed by the value; offline it returns 0.0 without a reply. The
        /// register path reads input register port * 20 + sensorIndex and divides by 100. That
        /// register is unsigned, so results range from 0 to 655.35.
        /// </summary>
        public static short GetCH_SensorAI(CIO io, ref CmdDebug p, int port, int sensorIndex, ref float ai) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(sensorIndex) + "SENSOR_AI";
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    // Port 2, sensor 5 at address 01 gives "#01205": one hex digit for the port
                    // and two for the sensor.
                    command = String.Format("#{0:X2}{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    errCode = (short)ERR_CODE.OK;
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (io.isOffline) {
                        ai = 0.0f; errCode = (short)ERR_CODE.OK;
                    }
                    else {
                        if (rec[0] == '>') {
                            // Everything after '>' is parsed as the value with Var.provider; there
                            // is no address in this reply.
                            ai = Convert.ToSingle(rec.Substring(1), Var.provider);
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                            }
                            errCode = (short)ERR_CODE.OK;
                        } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                    }
                }
            } else {
                ushort iv = 0;
                ushort fc = 0x04;
                // Each port has a block of 20 registers, so port 2, sensor 5 reads register 45;
                // the value 2345 becomes 23.45.
                ushort addr = (ushort)(port*20 +sensorIndex);
                errCode = ModFun.modReadInt(io, ref p, fc, addr, ref iv);
                if (errCode == 0) {
                    ai = iv / 100f;
                }
            }
            return errCode;
        }
        #endregion
        #region "[33013D] Get CH_Port Undefined Sensor Number"
        /// <summary>
        /// Counts sensors found on a port but not yet defined. It mirrors GetCH_DefinedSensorCnt,
        /// using the "NSN" command and input register 0x60 + port instead.
        /// </summary>
        public static short GetCH_UndefinedSensorCount(CIO io, ref CmdDebug p, int port, ref ushort cnt) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = 0x0A;
            p.cmdName = "PORT_" + port.ToString() + "_NEWSENSOR_COUNT";
            if (io.useProtocol < 1) {

                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    command = String.Format("@{0:X2}NSN{1:X1}", io.netAddress, port);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        // The count is parsed as in GetCH_DefinedSensorCnt, from two hex digits
                        // after '!' and the address, so "!0103" gives 3.
                        cnt = Convert.ToUInt16(rec.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                ushort iv = 0;
                ushort fc = 0x04;
                ushort addr = (ushort)(0x0060 + port);
                errCode = ModFun.modReadInt(io, ref p, fc, addr, ref iv);
                if (errCode == 0) {
                    cnt = iv;
                    io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
                }
            }
            return errCode;
        }
        #endregion
        #region "[33013D] Get CH_Port UnDefined Sensor Serial Number"
        /// <summary>
        /// Reads the serial number of an undefined sensor. It uses the same layout as
        /// GetCH_DefinedSensorSerialNo, with the "SNN" command and a register base of 752 instead
        /// of 160, so port 0, index 1 reads registers 756 to 759. Unlike the defined version, it
        /// does not update the description.
        /// </summary>
        public static short GetCH_UndefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = 0x0A;
            p.cmdName = "PORT_" + port.ToString()+"_NEW_SENSORINDEX_" + sensorIndex.ToString() + "_SERIALNUMBER";
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1) {
                    command = String.Format("@{0:X2}SNN{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        serialNo = rec.Substring(3, 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = (short)ERR_CODE.OK;
                    } else errCode = (short)ERR_CODE.CMD_REC_ERR;
                }
            } else {
                ushort[] val = new ushort[4];
                ushort fc = 0x04;
                ushort addr = (ushort)(port * 80 + sensorIndex*4+752);
                errCode = ModFun.modReadRegisters(io, ref p, fc, addr, 4, val);
                if (errCode == 0) {
                    // The digits are assembled highest register first, giving the same
                    // 16-character layout as the ASCII reply's serial field.
                    serialNo = string.Format("{0:X4}{1:X4}{2:X4}{3:X4}", val[3], val[2], val[1], val[0]);
                }
            }
            return errCode;
        }
        #endregion
    }
}
