/*
 * Builds, sends and parses configuration commands for pulse inputs and a distance sensor, choosing
 * on each call between an ASCII command/reply exchange and Modbus register access according to
 * io.useProtocol. Each Set method formats a command from its value, may record it in the offline
 * command list through io.SetCmd, sends it through io.doDCONCmd when the device is online, and
 * checks the lead character of the reply against Var.cmdOKChar. Each Get method either sends a
 * query or assembles a reply from the stored offline-list entry, parses fixed character positions,
 * and then writes the stored entry back with io.UpdateCmd and the display text with
 * io.UpdateDescr. On the Modbus path the register comes from ModbusTable.GetModbus. Several Modbus
 * Get methods also pass the value they read to the matching Set method while
 * io.hasFinishFirstUpdate is false. Every method returns a short code in which 0 means success and
 * other values come from RetNetErrCode or from the transport calls.
 */
using System;

namespace LANNOTRA
{
    //DG_Sensor
    public static partial class DIOProtocol
    {
        //DG-702
        //MG-210
        //MG-211
        //MG-212
        //MG-214
        #region Set DI Period Timeout
        public static short SetDIPeriodTimeout(CIO io, ref CmdDebug p, UInt16 timeout)
        {
            // Sends the DI period timeout. retNetCode starts at 0, so a path that neither checks
            // the offline list nor talks to the device reports success. elapseTime is filled by
            // doDCONCmd and is copied to p only when the reply is accepted.
            short retNetCode = 0;
            short elapseTime = 0;
            // cmdType and cmdName are set before any branch, so both the ASCII path and the Modbus
            // path see them. The Modbus path needs this because ModbusTable.GetModbus receives p.
            p.cmdType = 11;
            p.cmdName = "DI_PERIOD_TIMEOUT";
            // A useProtocol of -1 or 0 selects the ASCII exchange and 1 to 3 selects Modbus. Any
            // other value returns Not_Support.
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                // A command string is built only for moduleType -1. For any other type p.cmd stays
                // empty.
                if (io.module.moduleType == -1)
                {
                    // The address and the timeout are written as fixed-width upper-case hex. For
                    // example, netAddress 1 and timeout 500 give "~01PT01F4". The timeout always
                    // takes four digits because a UInt16 cannot exceed FFFF.
                    p.cmd = string.Format("~{0:X2}PT{1:X4}", io.netAddress, timeout);
                }
                // When an offline command list is kept and the module is not remote8K, the command
                // is also recorded in that list, so the value exists there even without a device.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // Substring(3) drops the lead character and the two address digits, which
                    // leaves "PT01F4" in the example above. The lead character is passed
                    // separately as the two hex digits of its byte value.
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = "DI_PERIOD_TIMEOUT";
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName,
                              fortestCmdHexStr, ref cmdReceive);
                    // SetCmd reports a negative index when the list has no DI_PERIOD_TIMEOUT
                    // entry, and this becomes Offline_cmd_not_exist. The code only stands when
                    // offline, because an online send overwrites retNetCode.
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                // When online, the send replaces any code set from the offline list and refills
                // cmdReceive and elapseTime.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    // A reply is accepted only when its first character equals Var.cmdOKChar. Only
                    // then are the response time and reply text stored in p; otherwise
                    // Error_Response_Format is returned.
                    if (cmdReceive[0] == Var.cmdOKChar)
                    {
                        p.responseTime = elapseTime;
                        p.rec = cmdReceive;
                    }
                    else
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                // Register 498 is the fallback. When GetModbus returns false, the command has no
                // table entry, the failure is logged, and address is set back to 498 before the
                // write.
                ushort funCode = 0, address = 498;
                string errStr = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    address = 498;
                }
                // The write takes a signed short, so a timeout above 32767 goes out with the same
                // 16 bits as a negative value. funCode is not passed to the write.
                retNetCode = ModFun.modWriteInt(io, ref p, address, (short)timeout);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get DI Period Timeout
        /// <summary>
        /// Reads the DI period timeout into timeout, which is changed only after a reply with the
        /// OK lead character. On the ASCII path the reply comes from the device when online, and
        /// from a reply assembled out of the stored offline entry otherwise.
        /// </summary>
        public static short GetDIPeriodTimeout(CIO io, ref CmdDebug p, ref UInt16 timeout)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            string readStr = string.Empty;
            // The query uses cmdType 10 while the Set uses 11, under the same cmdName.
            p.cmdType = 10;
            p.cmdName = "DI_PERIOD_TIMEOUT";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                // source 1
                string getTimeout = string.Empty, readTimeout = string.Empty;
                if (io.module.moduleType == -1)
                    getTimeout = string.Format("~{0:X2}PT", io.netAddress);
                p.cmd = getTimeout;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "DI_PERIOD_TIMEOUT";
                    // GetCmd finds the stored entry by name and returns its position through
                    // index. An empty string or a negative index both mean there is no entry.
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        // The two hex digits that start three characters before the end of the
                        // stored entry are converted to a byte and then to a character. That
                        // character becomes the lead of the assembled reply.
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // The stored entry has the layout written back further down: two hex
                        // digits, the letters PT, then the data. Characters 4 to 7 are therefore
                        // the four timeout digits.
                        string cmdData = cmd.Substring(4, 4);
                        // The assembled reply mirrors a device reply, with the lead character, two
                        // address digits and then the data. This lets the parse below read both
                        // sources from index 3; for example, address 1 and stored data "01F4" give
                        // the lead followed by "0101F4".
                        readTimeout = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                // When online, doDCONCmd overwrites readTimeout, so the assembled reply is used
                // only offline.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getTimeout, ref readTimeout, ref elapseTime);
                if (retNetCode == 0)
                {
                    if (readTimeout[0] == Var.cmdOKChar)
                    {
                        p.responseTime = elapseTime;
                        p.rec = readTimeout;
                        // The four hex digits after the lead and the address are the timeout, for
                        // example "01F4" gives 500.
                        timeout = Convert.ToUInt16(readTimeout.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = "DI_PERIOD_TIMEOUT";
                            cmd = io.GetCmd(descr, ref index);
                            // Substring(3) keeps everything after the lead and the address,
                            // including any characters that follow the four data digits.
                            string cmdType = readTimeout.Substring(3);
                            // The entry is rebuilt as "7E", "PT", the reply data and a fixed
                            // three-character tail. This is the same layout the offline branch
                            // above reads with Substring(4, 4) and with the two digits three
                            // characters from the end.
                            cmd = "7E" + "PT" + cmdType + "21F"; // endStr;
                            // UpdateCmd receives the rebuilt entry together with the index that
                            // GetCmd just returned, so the stored command follows the value read
                            // from the device.
                            io.UpdateCmd(ref index, "DI_PERIOD_TIMEOUT", cmd);
                            #endregion
                        }
                        // The display text is the decimal value followed by "ms", for example 500
                        // gives "500ms". It is stored under p.cmdName.
                        readStr = string.Format("{0}ms", timeout);
                        io.UpdateDescr(ref io, p.cmdName, readStr);
                    }
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                // Function code 3 and register 498 are the defaults. If the table has no entry,
                // both are set back to these values before the read.
                ushort funCode = 3, address = 498;
                string errStr = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    funCode = 3; address = 498;
                }
                ushort data = 0;
                // modReadInt returns the 16-bit register in data. timeout and the description
                // change only when it returns zero.
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                if (retNetCode == 0)
                {
                    timeout = data;
                    readStr = string.Format("{0}ms", timeout);
                    io.UpdateDescr(ref io, p.cmdName, readStr);
                    // Until io.hasFinishFirstUpdate is set, a successful read is passed to
                    // SetDIPeriodTimeout using a new CmdDebug whose needUpdateSetCmd is true. The
                    // caller's p is not used for that call, so it still describes the read, and
                    // the return code of the Set call is not checked.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        SetDIPeriodTimeout(io, ref p1, timeout);
                        p1.needUpdateSetCmd = false;
                    }
                }
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region DI Pulse Period
        /// <summary>
        /// Reads the pulse period of one channel. periodTime is zeroed first, so an offline call
        /// returns 0 with a zero period and sends nothing.
        /// </summary>
        public static short ReadDIPulsePeriod(CIO io, ref CmdDebug p, int chIndex, ref UInt32 periodTime)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            p.cmdType = -1;
            // Var.CHStr(chIndex) prefixes the name, so each channel has its own cmdName.
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_PERIOD";
            periodTime = 0;
            // Unlike the DI period timeout methods, every useProtocol of 1 or more goes to the
            // Modbus branch, and there is no Not_Support case.
            if (io.useProtocol < 1)
            {
                // source 1
                string getCounter = string.Empty, readCounter = string.Empty;
                if (io.module.moduleType == -1)
                    getCounter = string.Format("#{0:X2}P{1:X2}", io.netAddress, chIndex);
                p.cmd = getCounter;
                #region C# traffice interaction
                // The offline test comes after p.cmd is set, so the command text is still in p
                // even though nothing is sent.
                if (io.isOffline == true)
                {
                    periodTime = 0;
                    retNetCode = 0;    //離線時不報錯
                    return retNetCode;
                }
                #endregion
                // This test is always true at this point, because the offline case has already
                // returned.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getCounter, ref readCounter, ref elapseTime);
                if (retNetCode == 0)
                {
                    // The response time and raw reply are stored before the lead character is
                    // checked, so p holds the reply even when Error_Response_Format is returned.
                    p.responseTime = elapseTime;
                    p.rec = readCounter;
                    if (readCounter[0] == Var.cmdOKChar)
                    {
                        // The eight hex digits after the lead and the address form the period, for
                        // example "0000C350" gives 50000.
                        periodTime = Convert.ToUInt32(readCounter.Substring(3, 8), 16);
                        retNetCode = 0;
                    }
                    else
                    {
                        return (short)RetNetErrCode.Error_Response_Format;
                    }
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    periodTime = 0;
                    retNetCode = 0;    //離線時不報錯
                    return retNetCode;
                }
                #endregion
                // The boolean result of GetModbus is not checked here, unlike in the DI period
                // timeout methods.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                UInt32 data = 0;
                // periodTime is set from data whatever retNetCode holds, so callers must check the
                // return code before using the value.
                retNetCode = ModFun.modReadLong(io, ref p, funCode, address, ref data, false);
                periodTime = data;
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region DI Pulse High/Low Level Period
        /// <summary>
        /// Reads the high-level or low-level duration of one channel's pulses. In the ASCII
        /// command, hilo 1 selects high and any other value selects low. The name indexes
        /// Var.HiLoStr with hilo, so hilo must be a valid index into that array.
        /// </summary>
        public static short ReadDIPulseLevelPeriod(CIO io, ref CmdDebug p, int chIndex, int hilo, ref UInt32 levelTime)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            p.cmdType = -1;
            // The name is the channel string, then "DI_PULSE_", then the Var.HiLoStr entry, then
            // "LEVEL_PERIOD", which gives each channel and level its own name.
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_" + Var.HiLoStr[hilo] + "LEVEL_PERIOD";
            levelTime = 0;
            if (io.useProtocol < 1)
            {
                // source 1
                string getCounter = string.Empty, readCounter = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // For address 1 and channel 0, high gives "#01H00" and low gives "#01L00".
                    if (hilo == 1) //High Level
                        getCounter = string.Format("#{0:X2}H{1:X2}", io.netAddress, chIndex);
                    else //Low Level
                        getCounter = string.Format("#{0:X2}L{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = getCounter;
                #region C# traffice interaction
                // When offline, the method returns 0 with levelTime 0 and sends nothing, just as
                // the pulse period read does.
                if (io.isOffline == true)
                {
                    levelTime = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getCounter, ref readCounter, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readCounter;
                    if (readCounter[0] == Var.cmdOKChar)
                    {
                        // The reply layout matches the pulse period reply: eight hex digits
                        // starting at index 3.
                        levelTime = Convert.ToUInt32(readCounter.Substring(3, 8), 16);
                        retNetCode = 0;
                    }
                    else
                    {
                        return (short)RetNetErrCode.Error_Response_Format;
                    }
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    levelTime = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                // As in ReadDIPulsePeriod, the register comes from the table lookup through p, and
                // levelTime takes the read data whatever the return code.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                UInt32 data = 0;
                retNetCode = ModFun.modReadLong(io, ref p, funCode, address, ref data, false);
                levelTime = data;
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region Read_DI_Pulse_Duty
        /// <summary>
        /// Reads the duty cycle of one channel as a float. Unlike the other reads, duty is not
        /// reset at the start, so a failed exchange leaves the caller's value in place.
        /// </summary>
        public static short Read_DI_Pulse_Duty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string cmd = string.Empty, rec = string.Empty, errStr = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_DUTY";
            if (io.useProtocol < 1)
            {
                // source 1
                string getDutycycle = string.Empty, readDutycycle = string.Empty;
                if (io.module.moduleType == -1)
                    getDutycycle = string.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                p.cmd = getDutycycle;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    duty = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readDutycycle, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readDutycycle;
                    if (readDutycycle[0] == Var.cmdOKChar)
                    {
                        // The four characters after the lead and the address are parsed as decimal
                        // text with Var.provider, not as hex, for example "50.5" gives 50.5.
                        duty = Convert.ToSingle(readDutycycle.Substring(3, 4), Var.provider);
                        retNetCode = 0;
                    }
                    else return (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    duty = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                // The register is read as signed tenths, so 505 gives 50.5 and 0xFFFF becomes -1,
                // which gives -0.1. duty changes only on a zero return.
                if (retNetCode == 0) duty = (short)data / 10.0f;
            }
            #endregion
            return retNetCode;
        }
        #endregion

        //MG-213
        #region Set Distance Mode
        public static short SetDistanceMode(CIO io, ref CmdDebug p, ushort mode)
        {
            // Sets the distance mode. The value is written in plain decimal, for example address 1
            // and mode 2 give "@01DSM2"; a mode of 10 or more adds digits.
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = 11;
            p.cmdName = "DISTANCE_MODE";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == -1)
                {
                    p.cmd = string.Format("@{0:X2}DSM{1}", io.netAddress, mode);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // As in the other setters, dropping the lead and the address leaves "DSM2" for
                    // the offline list.
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("DISTANCE_MODE");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr, ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    // Unlike SetDIPeriodTimeout, the response time and reply are stored before the
                    // lead check, so p carries a rejected reply too.
                    if (cmdReceive[0] != Var.cmdOKChar)
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                // Casting the ushort to short keeps the same 16 bits for the register write.
                short data = (short)mode;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get Distance Mode
        public static short GetDistanceMode(CIO io, ref CmdDebug p, ref ushort mode)
        {
            // Reads the distance mode, which indexes modeStr: 1 is Short, 2 is Medium and 3 is
            // Long, while 0 maps to an empty string. A mode outside 0 to 3 makes the text lookup
            // throw.
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            string[] modeStr = new string[] { "", "Short", "Medium", "Long" };
            p.cmdType = 10;
            p.cmdName = "DISTANCE_MODE";
            if (io.useProtocol < 1)
            {
                // source 1
                string getMode = string.Empty, readMode = string.Empty;
                if (io.module.moduleType == -1)
                    getMode = string.Format("@{0:X2}DSM", io.netAddress);
                p.cmd = getMode;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "DISTANCE_MODE";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // The stored entry is "40", "DSM" and then one digit, so the digit sits at
                        // index 5.
                        string cmdData = cmd.Substring(5, 1);
                        readMode = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readMode, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readMode;
                    if (readMode[0] == Var.cmdOKChar)
                    {
                        // A single decimal digit at index 3 is read, so mode can be 0 to 9 here.
                        mode = Convert.ToUInt16(readMode.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("DISTANCE_MODE");
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readMode.Substring(3);
                            // The rebuilt entry uses the same "40" + "DSM" layout that the offline
                            // branch reads back with Substring(5, 1).
                            cmd = "40" + "DSM" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        readStr = modeStr[mode];
                        // descr holds "DISTANCE_MODE" only when the offline-list step set it; the
                        // Modbus branch always uses p.cmdName.
                        io.UpdateDescr(ref io, descr, readStr);
                        retNetCode = 0;
                    }
                    else retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                // A failed read returns at once, which skips the description and the first-update
                // write.
                if (retNetCode != 0) return retNetCode;
                mode = data;
                // mode and its text are set only when the read succeeded.
                readStr = modeStr[mode];
                io.UpdateDescr(ref io, p.cmdName, readStr);
                // As with the DI period timeout, the first successful read before
                // io.hasFinishFirstUpdate is handed to SetDistanceMode with a fresh CmdDebug.
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetDistanceMode(io, ref p1, mode);
                    p1.needUpdateSetCmd = false;
                }
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region Set Distance Offset
        public static short SetDistanceOffset(CIO io, ref CmdDebug p, double offset)
        {
            // Sets the distance offset. The sign character is chosen from offset, "+" for zero and
            // above and "-" for negatives, and the text from Utility.Double2Str(offset, 5, 0) is
            // appended unchanged after it.
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = 11;
            p.cmdName = "DISTANCE_OFFSET";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == -1)
                {
                    if (offset >= 0.0)
                        p.cmd = string.Format("@{0:X2}RO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                    else
                        p.cmd = string.Format("@{0:X2}RO-{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // The offline entry receives everything after the lead and the address,
                    // starting with "RO" and the sign.
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("DISTANCE_OFFSET");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr,
                              ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    if (cmdReceive[0] != Var.cmdOKChar)
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                // The cast to short truncates toward zero, so 12.7 becomes 12 and -3.9 becomes -3.
                // Only values within the range of short can be carried.
                short data = (short)offset;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get Distance Offset
        public static short GetDistanceOffset(CIO io, ref CmdDebug p, ref double offset)
        {
            // Reads the distance offset, from the device or from the stored entry, then refreshes
            // that entry and the description.
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "DISTANCE_OFFSET";
            if (io.useProtocol < 1)
            {
                // source 1
                string getOffset = string.Empty, readOffset = string.Empty;
                if (io.module.moduleType == -1)
                    getOffset = string.Format("@{0:X2}RO", io.netAddress);
                p.cmd = getOffset;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "DISTANCE_OFFSET";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // IndexOf finds the first "RO" in the entry. With the "40RO" prefix
                        // written back below, that "RO" is at index 2, so the data starts at index
                        // 4.
                        string cmdData = cmd.Substring(cmd.IndexOf("RO") + 2, 7);
                        // Seven characters after "RO" in the stored entry become the reply data.
                        readOffset = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readOffset, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readOffset;
                    if (readOffset[0] == Var.cmdOKChar)
                    {
                        // Seven characters from index 3 are parsed as a decimal number using the
                        // current culture, for example "+000012" gives 12.
                        offset = Convert.ToDouble(readOffset.Substring(3, 7));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("DISTANCE_OFFSET");
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readOffset.Substring(3);
                            // The rebuilt entry is "40", "RO", the reply data and the fixed tail,
                            // which matches the IndexOf lookup above.
                            cmd = "40" + "RO" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        // offset.ToString() also follows the current culture, so the decimal
                        // separator in the description can vary by machine.
                        readStr = offset.ToString();
                        io.UpdateDescr(ref io, descr, readStr);
                        retNetCode = 0;
                    }
                    else retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                if (retNetCode != 0) return retNetCode;
                // Casting through short makes the register signed, so 0xFFF6 gives -10.
                offset = (short)data;
                readStr = offset.ToString();
                io.UpdateDescr(ref io, p.cmdName, readStr);
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    // The read offset is passed back to SetDistanceOffset, whose Modbus branch
                    // casts it to short again, so the value round-trips unchanged.
                    SetDistanceOffset(io, ref p1, offset);
                    p1.needUpdateSetCmd = false;
                }
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region Set Measure Period
        public static short SetMeasurePeriod(CIO io, ref CmdDebug p, ushort period)
        {
            // Sets the measure period. The "0000" format writes zero-padded decimal, for example
            // 250 gives "@01DSP0250"; a value above 9999 gives five digits.
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = 11;
            p.cmdName = "MEASURE_PERIOD";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == -1)
                {
                    p.cmd = string.Format("@{0:X2}DSP{1:0000}", io.netAddress, period);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("MEASURE_PERIOD");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName,
                              fortestCmdHexStr, ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    if (cmdReceive[0] != Var.cmdOKChar)
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                short data = (short)period;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get Measure Period
        public static short GetMeasurePeriod(CIO io, ref CmdDebug p, ref ushort period)
        {
            // Reads the measure period in decimal and shows it with "ms". The offline entry and
            // the first-update write follow the same pattern as the distance mode read.
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "MEASURE_PERIOD";
            if (io.useProtocol < 1)
            {
                // source 1
                string getPeriod = string.Empty, readPeriod = string.Empty;
                if (io.module.moduleType == -1)
                    getPeriod = string.Format("@{0:X2}DSP", io.netAddress);
                p.cmd = getPeriod;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "MEASURE_PERIOD";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // The stored entry is "40", "DSP" and then four digits, so the data is at
                        // index 5.
                        string cmdData = cmd.Substring(5, 4);
                        readPeriod = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readPeriod, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readPeriod;
                    if (readPeriod[0] == Var.cmdOKChar)
                    {
                        // The four digits are parsed as decimal, not as hex, for example "0250"
                        // gives 250.
                        period = Convert.ToUInt16(readPeriod.Substring(3, 4));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("MEASURE_PERIOD");
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readPeriod.Substring(3);
                            cmd = "40" + "DSP" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        // For example, a period of 250 becomes the description "250ms".
                        readStr = period.ToString() + "ms";
                        io.UpdateDescr(ref io, descr, readStr);
                        retNetCode = 0;
                    }
                    else retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                if (retNetCode != 0) return retNetCode;
                period = data;
                readStr = period.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, readStr);
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetMeasurePeriod(io, ref p1, period);
                    p1.needUpdateSetCmd = false;
                }
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region Set Time Budget
        public static short SetTimeBudget(CIO io, ref CmdDebug p, ushort time)
        {
            // Sets the time budget. It uses the same zero-padded four-digit decimal format as the
            // measure period, with "DSB", for example 33 gives "@01DSB0033".
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = 11;
            p.cmdName = "TIME_BUDGET";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == -1)
                {
                    p.cmd = string.Format("@{0:X2}DSB{1:0000}", io.netAddress, time);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("TIME_BUDGET");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr,
                              ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    if (cmdReceive[0] != Var.cmdOKChar)
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                short data = (short)time;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get Time Budget
        public static short GetTimeBudget(CIO io, ref CmdDebug p, ref ushort time)
        {
            // Reads the time budget, using the same parse, offline-entry layout and first-update
            // step as GetMeasurePeriod, with "DSB".
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "TIME_BUDGET";
            if (io.useProtocol < 1)
            {
                // source 1
                string getTime = string.Empty, readTime = string.Empty;
                if (io.module.moduleType == -1)
                    getTime = string.Format("@{0:X2}DSB", io.netAddress);
                p.cmd = getTime;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "TIME_BUDGET";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // The stored entry is "40", "DSB" and then four digits, so the data is at
                        // index 5.
                        string cmdData = cmd.Substring(5, 4);
                        readTime = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readTime, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readTime;
                    if (readTime[0] == Var.cmdOKChar)
                    {
                        // For example, "0033" at index 3 gives 33, and the description becomes
                        // "33ms".
                        time = Convert.ToUInt16(readTime.Substring(3, 4));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("TIME_BUDGET");
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readTime.Substring(3);
                            cmd = "40" + "DSB" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        readStr = time.ToString() + "ms";
                        io.UpdateDescr(ref io, descr, readStr);
                        retNetCode = 0;
                    }
                    else retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                if (retNetCode != 0) return retNetCode;
                time = data;
                readStr = time.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, readStr);
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetTimeBudget(io, ref p1, time);
                    p1.needUpdateSetCmd = false;
                }
            }
            #endregion
            return retNetCode;
        }
        #endregion
        #region Set ROI
        public static short SetROI(CIO io, ref CmdDebug p, ushort top, ushort left, ushort bottom, ushort right)
        {
            // Sets the region of interest from four values.
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = 11;
            p.cmdName = "ROI";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Each value is written as a single hex digit, for example 0, 0, 15 and 15
                    // give "@01DSR00FF". A value of 16 or more takes two digits and shifts the
                    // ones after it.
                    p.cmd = string.Format("@{0:X2}DSR{1:X1}{2:X1}{3:X1}{4:X1}", io.netAddress, top, left, bottom, right);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("ROI");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr,
                              ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    if (cmdReceive[0] != Var.cmdOKChar)
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                int data = 0, Top = 0;
                int Bottom = 0;
                // The four values are packed a nibble each. For example, top 1, left 2, bottom 13
                // and right 14 give Top 0x12 and Bottom 0xDE, so data is 0x12DE, which is 4830.
                Top = top * 0x10 + left;
                Bottom = bottom * 0x10 + right;
                data = Top * 0x100 + Bottom;
                // In an unchecked context the cast keeps the low 16 bits, so a top of 8 or more
                // yields a negative short with the same bit pattern.
                retNetCode = ModFun.modWriteInt(io, ref p, address, (short)data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }
        #endregion
        #region Get Orientation
        public static short GetOrientation(CIO io, ref CmdDebug p, ref ushort dir)
        {
            // Reads the orientation. There is no offline-list step here, so when offline nothing
            // is sent, 0 is returned and dir is left as it was.
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            string descr = string.Empty, cmd = string.Empty;
            string[] modeStr = new string[] { "Horizontal", "Vertical" };
            p.cmdType = 10;
            p.cmdName = "ORIENTATION";
            if (io.useProtocol < 1)
            {
                // source 1
                string getMode = string.Empty, readMode = string.Empty;
                if (io.module.moduleType == -1)
                    getMode = string.Format("@{0:X2}DM", io.netAddress);
                p.cmd = getMode;
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readMode, ref elapseTime);
                // Testing isOffline again keeps the parse from reading the empty readMode when
                // nothing was sent.
                if (retNetCode == 0 && io.isOffline == false)
                {
                    p.responseTime = elapseTime;
                    p.rec = readMode;
                    if (readMode[0] == Var.cmdOKChar)
                    {
                        // One hex digit at index 3 becomes dir. modeStr has two entries, so only 0
                        // (Horizontal) and 1 (Vertical) map to text.
                        dir = Convert.ToUInt16(readMode.Substring(3, 1), 16);
                        readStr = modeStr[dir];
                        io.UpdateDescr(ref io, descr, readStr);
                        retNetCode = 0;
                    }
                    else retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                descr = "ORIENTATION";
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                // The register value is used directly as the index into modeStr, so it must be 0
                // or 1.
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                dir = data;
                readStr = modeStr[dir];
                io.UpdateDescr(ref io, p.cmdName, readStr);
            }
            #endregion
            return retNetCode;
        }
        #endregion
    }
}
