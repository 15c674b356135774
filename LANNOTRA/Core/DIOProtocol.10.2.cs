using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region "DI_COUNTER_SET_PERIOD"
        /// <summary>
        /// Sets the DI period timeout. The text path sends "~" followed by the address as two hex
        /// digits, "PT", and the timeout as four hex digits. Modbus writes the timeout to one
        /// register. The return value is a common.RET_* code.
        /// </summary>
        public static short SetDIPeriodTimeout(CIO io, ref CmdDebug p, ushort timeout)
        {
            // ret starts as success, so an offline run with no offline command list returns
            // success without sending anything, and the empty rec skips the reply check below.
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;

            // The CmdDebug fields set here travel with p into doDCONCmd and the ModFun calls.
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "DI_PERIOD_TIMEOUT";

            switch (io.useProtocol)
            {
                // The text protocol and AUTO share one path; any protocol not listed falls to the
                // default case and gets RET_INVALID_USED_PROTOCOL.
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // Example: address 1 and timeout 500 give "~01PT01F4". For other
                            // module types cmd stays empty.
                            cmd = string.Format("~{0:X2}PT{1:X4}", io.netAddress, timeout);
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            // The stored value is the command after its first three characters, so
                            // "~01PT01F4" is stored as "PT01F4". The prefix character's code goes
                            // separately as two hex digits, "7E" for "~", the same prefix that
                            // GetDIPeriodTimeout writes back into the record.
                            int index = -1;
                            string value = string.Empty;
                            value = cmd.Substring(3);
                            string name = "DI_PERIOD_TIMEOUT";
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            // SetCmd reports a missing module entry through a negative index,
                            // which maps to RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB.
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        // When the module is online, the device result replaces whatever the
                        // offline-list step put in ret, so a lookup miss only counts when
                        // io.isOffline is true.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                            cmd, ref rec, ref response_time);
                        }
                        // rec is only indexed after a success code and when it holds a reply.
                        if (ret == common.RET_SUCCESS && !string.IsNullOrEmpty(rec))
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    // 0x01F2 is the fallback register, used when the Modbus table has no entry for
                    // this command.
                    ushort cmdAddress = 0x01F2;
                    ushort[] cmdCode = new ushort[14];
                    ushort cmdID = 0;
                    string str = string.Empty;
                    // GetModbus may fill cmdID and cmdAddress from the table. On failure the miss
                    // is logged and the address is set back to 0x01F2, so the write still goes
                    // out.
                    if (!ModbusTable.GetModbus(io, p, ref cmdID, ref cmdAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        cmdAddress = 0x01F2;
                    }
                    // The ushort timeout is cast to short without a range check, which keeps the
                    // 16 bits. For example, 40000 becomes -25536 with the same bit pattern 0x9C40.
                    ret = ModFun.modWriteInt(io, ref p, cmdAddress, (short)timeout);
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the DI period timeout into the ref timeout. It leaves timeout unchanged when no
        /// good reply or register value is obtained.
        /// </summary>
        public static short GetDIPeriodTimeout(CIO io, ref CmdDebug p,
            ref ushort timeout)
        {
            // The locals index, cmdName and value are shared by the offline read before the send
            // and the offline rewrite after it.
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            int index = -1;
            string str = string.Empty;
            string cmdName = string.Empty;
            string value = string.Empty;
            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "DI_PERIOD_TIMEOUT";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // Example: address 1 gives "~01PT", the set command without its
                            // four-digit argument.
                            cmd = string.Format("~{0:X2}PT", io.netAddress);
                        }
                        p.cmd = cmd;
                        // Offline?
                        index = -1;
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            cmdName = "DI_PERIOD_TIMEOUT";
                            value = io.GetCmd(cmdName, ref index);
                            if (value == string.Empty || index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_IN_OFFLINE_DB;
                            else
                            {
                                str = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                                // In a record such as "7EPT01F421F", characters 4 to 7 are the
                                // four hex timeout digits "01F4". So rec becomes that character +
                                // "01" + "01F4", and it parses the same way as a device reply.
                                string parameters = value.Substring(4, 4);
                                rec = string.Format("{0}{1:X2}{2}", str, io.netAddress, parameters);
                                ret = common.RET_SUCCESS;
                            }
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        cmd, ref rec, ref response_time);
                        }
                        // A reply is accepted only when ret is success and its first character is
                        // the success marker; otherwise timeout keeps the caller's value.
                        if (ret == common.RET_SUCCESS && rec[0] == common.RESPONSE_STRING_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            // The reply's three-character header is skipped and the next four
                            // characters are read as hex. For example, "01F4" gives 500.
                            timeout = Convert.ToUInt16(rec.Substring(3, 4), 16);
                            // Update Offline DB
                            if (io.hasOfflineCmdList && (!io.module.remote8K))
                            {
                                index = -1;
                                cmdName = "DI_PERIOD_TIMEOUT";
                                // GetCmd is called here only to locate the record's index, because
                                // its returned text is replaced on the next lines.
                                value = io.GetCmd(cmdName, ref index);
                                string parameters = rec.Substring(3);
                                // The rebuilt record has the same layout that the offline branch
                                // above parses: "7EPT", then the reply after its header, then
                                // "21F".
                                value = "7E" + "PT" + parameters + "21F";
                                string msg1 = io.UpdateCmd(ref index, "DI_PERIOD_TIMEOUT", value);
                            }
                            // update user interface
                            str = timeout.ToString() + "ms";
                            // The display text is the decimal timeout with "ms" added, for example
                            // "500ms".
                            io.UpdateDescr(ref io, p.cmdName, str);
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    // These are the fallback values used when the table lookup fails: 0x03 for hi
                    // and register 0x01F2, the same register the setter writes.
                    ushort hi = 0x03, lo = 0x01F2;
                    // search first
                    string str1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        hi = 0x03;
                        lo = 0x01F2;
                    }
                    ushort cmdValue = 0;
                    ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                    // Only a zero return from modReadInt updates timeout, the display and the
                    // first-update write-back.
                    if (ret == 0)
                    {
                        timeout = cmdValue;
                        // update user interface
                        str = timeout.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, str);
                        // Before the first update has finished, the value just read is passed to
                        // the setter on a separate CmdDebug. needUpdateSetCmd is true for that
                        // call and false afterwards, and p itself is not touched.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug dbug = new CmdDebug("SET");
                            dbug.needUpdateSetCmd = true;
                            DIOProtocol.SetDIPeriodTimeout(io, ref dbug, timeout);
                            dbug.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Reads one channel's measured pulse period into periodTime. periodTime is set to 0 first,
        /// so every failing path leaves 0 there.
        /// </summary>
        public static short ReadDIPulsePeriod(CIO io, ref CmdDebug p,
            int chIndex, ref uint periodTime)
        {
            short ret = 0;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.READ_CMD;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_PERIOD";
            periodTime = 0;
            // Any protocol value numerically below MODBUS_TCP_PROTOCOL takes the text path, so
            // this depends on the enum's numeric order.
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    // Example: address 2 and channel 3 give "#02P03". The channel index is sent as
                    // two hex digits.
                    cmd = string.Format("#{0:X2}P{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                // Offline there is nothing to read, so the period is 0 with a success code. This
                // routine does not use the offline command list.
                if (io.isOffline)
                {
                    periodTime = 0;
                    ret = common.RET_SUCCESS;
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                       cmd, ref rec, ref response_time);
                    if (ret == common.RET_SUCCESS)
                    {
                        p.responseTime = response_time;
                        p.rec = rec;

                        if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                        {
                            // Eight hex digits after the three-character header form the period.
                            // For example, "0000C350" gives 50000.
                            periodTime = Convert.ToUInt32(rec.Substring(3, 8), 16);
                            ret = common.RET_SUCCESS;
                        }
                        else
                            return common.RET_INVALID_RESPONSE;
                    }
                }
                return ret;
            }
            else
            {
                // hi and lo start at 0. The lookup result is not checked, so when the table has no
                // entry the read uses 0 and 0.
                ushort hi = 0, lo = 0;
                string str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                uint cmdValue = 0;
                ret = ModFun.modReadLong(io, ref p, hi, lo, ref cmdValue, false);
                // periodTime receives cmdValue whatever modReadLong returned, so the caller has to
                // check ret before trusting the value.
                periodTime = cmdValue;
                return ret;
            }

        }
        /// <summary>
        /// Reads a channel's high-level or low-level pulse time into levelTime, chosen by hilo.
        /// Apart from the command letter, it follows ReadDIPulsePeriod step for step.
        /// </summary>
        public static short ReadDIPulseLevelPeriod(CIO io, ref CmdDebug p,
            int chIndex, int hilo, ref uint levelTime)
        {
            short ret = 0;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.READ_CMD;
            // hilo indexes Var.HiLoStr to build the command name, so it must be a valid index into
            // that array.
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_" + Var.HiLoStr[hilo] + "LEVEL_PERIOD";
            levelTime = 0;
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    // Only INPUT_PULSE_HIGH_LEVEL_TIME sends "H". Every other hilo value sends
                    // "L". Example: address 2, channel 3, high level gives "#02H03".
                    if (hilo == common.INPUT_PULSE_HIGH_LEVEL_TIME)
                        cmd = string.Format("#{0:X2}H{1:X2}", io.netAddress, chIndex);
                    else
                        cmd = string.Format("#{0:X2}L{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                if (io.isOffline)
                {
                    levelTime = 0;
                    ret = common.RET_SUCCESS;
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                       cmd, ref rec, ref response_time);
                    if (ret == common.RET_SUCCESS)
                    {
                        p.responseTime = response_time;
                        p.rec = rec;

                        if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                        {
                            // The level time is read the same way as the period: eight hex digits
                            // starting at character 3.
                            levelTime = Convert.ToUInt32(rec.Substring(3, 8), 16);
                            ret = common.RET_SUCCESS;
                        }
                        else
                            return common.RET_INVALID_RESPONSE;
                    }
                }
                return ret;
            }
            else
            {
                ushort hi = 0, lo = 0;
                string str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                uint cmdValue = 0;
                ret = ModFun.modReadLong(io, ref p, hi, lo, ref cmdValue, false);
                // As in ReadDIPulsePeriod, levelTime takes cmdValue whatever ret is.
                levelTime = cmdValue;
                return ret;
            }
        }
        #region "DI_PULSE_DUTY"
        /// <summary>
        /// Reads a channel's pulse duty into duty as a float. Unlike the two pulse-time readers,
        /// duty is not cleared first, so on failure it keeps the caller's value.
        /// </summary>
        public static short Read_DI_Pulse_Duty(CIO io, ref CmdDebug p,
            short chIndex, ref float duty)
        {
            short ret = 0;
            short dio_state = 0;
            short response_time = 0;
            int index = -1;
            string str = string.Empty;
            string cmdName = string.Empty;
            string value = string.Empty;
            p.cmdType = (short)EnCmdType.READ_CMD;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_DUTY";

            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    // Example: address 1 and channel 3 give "$01C03D".
                    cmd = string.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                // Offline, duty is zero and ret is success, and no reply is parsed.
                if (io.isOffline)
                {
                    duty = 0;
                    ret = common.RET_SUCCESS;
                }
                if (!io.isOffline)
                {
                    // The send uses p.cmd, which was set to cmd just above, so both hold the same
                    // text.
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS && !io.isOffline)
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        // Four characters after the header are read as a decimal number using
                        // Var.provider for number formatting. For example, "45.5" gives 45.5.
                        duty = Convert.ToSingle(rec.Substring(3, 4), Var.provider);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                if (ret == 0)
                {
                    // The register holds signed tenths. 455 gives 45.5, and a raw 65535 is cast to
                    // -1 and gives -0.1.
                    duty = (short)cmdValue / 10f;
                }
            }
            return ret;
        }
        #endregion

        #region "DI_DISTANCE_MODE"
        /// <summary>
        /// Sets the distance mode. The text path sends the mode as a decimal number after "DSM",
        /// and Modbus writes it to one register.
        /// </summary>
        public static short SetDistanceMode(CIO io, ref CmdDebug p, ushort mode)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "DISTANCE_MODE";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // The mode has no width format, so mode 2 at address 1 gives
                            // "@01DSM2", and a mode of 10 or more would add digits.
                            cmd = string.Format("@{0:X2}DSM{1}",
                                               io.netAddress, mode);
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            int index = -1;
                            string value = string.Empty;
                            // As in the other setters, the record value drops the prefix and
                            // address. "@01DSM2" is stored as "DSM2", and the prefix "@" goes as
                            // its code "40".
                            value = cmd.Substring(3);
                            string name = string.Format("DISTANCE_MODE");
                            //set this value in the collection
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                        }
                        if (ret == common.RET_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    {
                        // Only lo is passed to modWriteInt. If the lookup finds nothing, lo stays
                        // 0 and the write still goes out.
                        ushort hi = 0, lo = 0;
                        string str = string.Empty;
                        // search first
                        if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                        {
                        }
                        int cmdValue = mode;
                        ret = ModFun.modWriteInt(io, ref p, lo, (short)cmdValue);
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the distance mode into mode and shows its name. Index 0 of modeStr is empty, and 1
        /// to 3 are the mode names.
        /// </summary>
        public static short GetDistanceMode(CIO io, ref CmdDebug p, ref ushort mode)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            string str = string.Empty;
            int index = -1;
            string cmdName = string.Empty;
            string value = string.Empty;
            string[] modeStr = new string[] { "", "Short", "Medium", "Long" };
            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "DISTANCE_MODE";
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // construct the command
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    cmd = string.Format("@{0:X2}DSM",
                                       io.netAddress);
                }
                p.cmd = cmd;

                index = -1;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    cmdName = "DISTANCE_MODE";
                    value = io.GetCmd(cmdName, ref index);
                    if (value == string.Empty || index < 0)
                        ret = common.RET_NOT_FOUND_MODULE_IN_OFFLINE_DB;
                    else
                    {
                        str = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // The record layout is "40DSM", then one mode digit, then "21F". For
                        // "40DSM221F", character 5 is "2".
                        string parameters = value.Substring(5, 1);
                        rec = string.Format("{0}{1:X2}{2}", str, io.netAddress, parameters);
                        ret = common.RET_SUCCESS;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS )
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        // The single character after the header is read as a decimal digit, so "2"
                        // gives mode 2 and the name modeStr[2].
                        mode = Convert.ToUInt16(rec.Substring(3,1));
                        // Update Offline DB
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            index = -1;
                            cmdName = string.Format("DISTANCE_MODE");
                            value = io.GetCmd(cmdName, ref index);
                            string parameters = rec.Substring(3);
                            // The record is rebuilt as "40DSM" + reply body + "21F", so the next
                            // offline read finds the mode digit at character 5 again.
                            value = "40" + "DSM" + parameters + "21F";
                            string msg = io.UpdateCmd(ref index, cmdName, value);
                        }
                        str = modeStr[mode];
                        io.UpdateDescr(ref io, cmdName, str);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                // mode takes cmdValue whatever ret is, and the display and first-update write-back
                // follow without a ret check.
                mode = cmdValue;
                // update user interface
                str = modeStr[mode];
                io.UpdateDescr(ref io, p.cmdName, str);
                // As in the other getters, on a first update the value just read goes through
                // SetDistanceMode on a separate CmdDebug flagged needUpdateSetCmd.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug dbug = new CmdDebug("SET");
                    dbug.needUpdateSetCmd = true;
                    DIOProtocol.SetDistanceMode(io, ref dbug, mode);
                    dbug.needUpdateSetCmd = false;
                }
            }
            return ret;
        }        
        #endregion

        #region "DI_DISTANCE_OFFSET"
        /// <summary>
        /// Sets the distance offset as a signed value. The text path puts an explicit sign before
        /// the digits, and Modbus writes one 16-bit register.
        /// </summary>
        public static short SetDistanceOffset(CIO io, ref CmdDebug p, double offset)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "DISTANCE_OFFSET";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // A zero or positive offset gets "+" and a negative one gets "-". The
                            // digits come from Utility.Double2Str called with 5 and 0.
                            if (offset >= 0)
                                cmd = string.Format("@{0:X2}RO+{1}",
                                   io.netAddress, Utility.Double2Str(offset, 5, 0));
                            else
                                cmd = string.Format("@{0:X2}RO-{1}",
                                   io.netAddress, Utility.Double2Str(offset, 5, 0));
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            int index = -1;
                            string value = string.Empty;
                            value = cmd.Substring(3);
                            string name = string.Format("DISTANCE_OFFSET");
                            //set this value in the collection
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                        }
                        if (ret == common.RET_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    {
                        ushort hi = 0, lo = 0;
                        string str = string.Empty;
                        // search first
                        if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                        {
                        }
                        // The cast to int truncates toward zero, so 12.9 becomes 12 and -2.7
                        // becomes -2. The cast to short then keeps the low 16 bits.
                        int cmdValue = (int)offset;
                        ret = ModFun.modWriteInt(io, ref p, lo, (short)cmdValue);
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the distance offset into offset and shows it. The text path reads a
        /// seven-character signed field, and Modbus reads a signed 16-bit register.
        /// </summary>
        public static short GetDistanceOffset(CIO io, ref CmdDebug p, ref double offset)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            string str = string.Empty;
            int index = -1;
            string cmdName = string.Empty;
            string value = string.Empty;
            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "DISTANCE_OFFSET";
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // construct the command
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    cmd = string.Format("@{0:X2}RO",
                                       io.netAddress);
                }
                p.cmd = cmd;

                index = -1;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    cmdName = "DISTANCE_OFFSET";
                    value = io.GetCmd(cmdName, ref index);
                    if (value == string.Empty || index < 0)
                        ret = common.RET_NOT_FOUND_MODULE_IN_OFFLINE_DB;
                    else
                    {
                        str = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // The record is "40RO" + sign + digits + "21F" ("40DRO" in the default
                        // list). Seven characters are taken starting right after "RO".
                        string parameters = value.Substring(value.IndexOf("RO") + 2, 7);
                        rec = string.Format("{0}{1:X2}{2}", str, io.netAddress, parameters);
                        ret = common.RET_SUCCESS;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS )
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        offset = Convert.ToDouble(rec.Substring(3, 7));
                        // Update Offline DB
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            index = -1;
                            cmdName = string.Format("DISTANCE_OFFSET");
                            value = io.GetCmd(cmdName, ref index);
                            string parameters = rec.Substring(3);
                            // The record is written as "40RO" + reply body + "21F", which is the
                            // layout the offline branch finds by searching for "RO".
                            value = "40" + "RO" + parameters + "21F";
                            string msg = io.UpdateCmd(ref index, cmdName, value);
                        }
                        // The display uses the default double formatting, with no unit added.
                        str = offset.ToString();
                        io.UpdateDescr(ref io, cmdName, str);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                // The register holds a signed 16-bit value in two's complement, so a raw 65531
                // reads as -5.
                offset = (short)cmdValue;
                str = offset.ToString();
                io.UpdateDescr(ref io, p.cmdName, str);
                // On the first update, the signed value read from the register is written back
                // through SetDistanceOffset, where the casts keep it as the same 16-bit value.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug dbug = new CmdDebug("SET");
                    dbug.needUpdateSetCmd = true;
                    DIOProtocol.SetDistanceOffset(io, ref dbug, offset);
                    dbug.needUpdateSetCmd = false;
                }
            }
            return ret;
        }        
        #endregion

        #region "DI_MEASURE_PERIOD"
        /// <summary>
        /// Sets the measure period. In the text path the value is sent in decimal, not hex as with
        /// the DI period timeout.
        /// </summary>
        public static short SetMeasurePeriod(CIO io, ref CmdDebug p, ushort period)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "MEASURE_PERIOD";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // The "0000" format pads to four decimal digits, so address 1 and
                            // period 33 give "@01DSP0033". Values above 9999 print more digits.
                            cmd = string.Format("@{0:X2}DSP{1:0000}",
                                               io.netAddress, period);
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            int index = -1;
                            string value = string.Empty;
                            value = cmd.Substring(3);
                            string name = string.Format("MEASURE_PERIOD");
                            //set this value in the collection
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                        }
                        if (ret == common.RET_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    {
                        ushort hi = 0, lo = 0;
                        string str = string.Empty;
                        // search first
                        if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                        {
                        }
                        // The period is widened to int and then cast to short. Values above 32767
                        // keep their bits and become negative.
                        int cmdValue = period;
                        ret = ModFun.modWriteInt(io, ref p, lo, (short)cmdValue);
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the measure period into period and shows it in milliseconds.
        /// </summary>
        public static short GetMeasurePeriod(CIO io, ref CmdDebug p, ref ushort period)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            string str = string.Empty;
            int index = -1;
            string cmdName = string.Empty;
            string value = string.Empty;
            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "MEASURE_PERIOD";
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // construct the command
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    cmd = string.Format("@{0:X2}DSP",
                                       io.netAddress);
                }
                p.cmd = cmd;

                index = -1;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    cmdName = "MEASURE_PERIOD";
                    value = io.GetCmd(cmdName, ref index);
                    if (value == string.Empty || index < 0)
                        ret = common.RET_NOT_FOUND_MODULE_IN_OFFLINE_DB;
                    else
                    {
                        str = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // In a record such as "40DSP003321F", characters 5 to 8 are the four
                        // period digits "0033".
                        string parameters = value.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", str, io.netAddress, parameters);
                        ret = common.RET_SUCCESS;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS )
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        // The four characters after the header are read as decimal, so "0033"
                        // gives 33, shown as "33ms".
                        period = Convert.ToUInt16(rec.Substring(3,4));
                        // Update Offline DB
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            index = -1;
                            cmdName = string.Format("MEASURE_PERIOD");
                            value = io.GetCmd(cmdName, ref index);
                            string parameters = rec.Substring(3);
                            // The record is rebuilt as "40DSP" + reply body + "21F", so the
                            // offline branch finds the digits at character 5 again.
                            value = "40" + "DSP" + parameters + "21F";
                            string msg = io.UpdateCmd(ref index, cmdName, value);
                        }
                        str = period.ToString() + "ms";
                        io.UpdateDescr(ref io, cmdName, str);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                // period takes cmdValue even when the read failed, and the display is updated
                // either way.
                period = cmdValue;
                str = period.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, str);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug dbug = new CmdDebug("SET");
                    dbug.needUpdateSetCmd = true;
                    DIOProtocol.SetMeasurePeriod(io, ref dbug, period);
                    dbug.needUpdateSetCmd = false;
                }
            }
            return ret;
        }        
        #endregion

        #region "DI_TIME_BUDGET"
        /// <summary>
        /// Sets the time budget. The command layout is the same as SetMeasurePeriod but with "DSB".
        /// </summary>
        public static short SetTimeBudget(CIO io, ref CmdDebug p, ushort time)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "TIME_BUDGET";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // Example: address 1 and time 200 give "@01DSB0200".
                            cmd = string.Format("@{0:X2}DSB{1:0000}",
                                               io.netAddress, time);
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            int index = -1;
                            string value = string.Empty;
                            value = cmd.Substring(3);
                            string name = string.Format("TIME_BUDGET");
                            //set this value in the collection
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                        }
                        if (ret == common.RET_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    {
                        ushort hi = 0, lo = 0;
                        string str = string.Empty;
                        // search first
                        if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                        {
                        }
                        int cmdValue = time;
                        ret = ModFun.modWriteInt(io, ref p, lo, (short)cmdValue);
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the time budget into time. Parsing, the offline record and the first-update
        /// write-back follow GetMeasurePeriod.
        /// </summary>
        public static short GetTimeBudget(CIO io, ref CmdDebug p, ref ushort time)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            string str = string.Empty;
            int index = -1;
            string cmdName = string.Empty;
            string value = string.Empty;
            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "TIME_BUDGET";
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // construct the command
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    cmd = string.Format("@{0:X2}DSB",
                                       io.netAddress);
                }
                p.cmd = cmd;

                index = -1;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    cmdName = "TIME_BUDGET";
                    value = io.GetCmd(cmdName, ref index);
                    if (value == string.Empty || index < 0)
                        ret = common.RET_NOT_FOUND_MODULE_IN_OFFLINE_DB;
                    else
                    {
                        str = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // In a record such as "40DSB020021F", characters 5 to 8 are the four
                        // decimal digits "0200".
                        string parameters = value.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", str, io.netAddress, parameters);
                        ret = common.RET_SUCCESS;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS )
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        // The four characters after the header are read as decimal, so "0200"
                        // gives 200, shown as "200ms".
                        time = Convert.ToUInt16(rec.Substring(3,4));
                        // Update Offline DB
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            index = -1;
                            cmdName = string.Format("TIME_BUDGET");
                            value = io.GetCmd(cmdName, ref index);
                            string parameters = rec.Substring(3);
                            value = "40" + "DSB" + parameters + "21F";
                            string msg = io.UpdateCmd(ref index, cmdName, value);
                        }
                        str = time.ToString() + "ms";
                        io.UpdateDescr(ref io, cmdName, str);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                // time takes cmdValue whatever ret is, and the write-back through SetTimeBudget
                // uses that value.
                time = cmdValue;
                str = time.ToString()+"ms";
                io.UpdateDescr(ref io, p.cmdName, str);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug dbug = new CmdDebug("SET");
                    dbug.needUpdateSetCmd = true;
                    DIOProtocol.SetTimeBudget(io, ref dbug, time);
                    dbug.needUpdateSetCmd = false;
                }
            }
            return ret;
        }        
        #endregion

        #region "DI_ROI"
        /// <summary>
        /// Sets the region of interest from four values: top, left, bottom and right. The text path
        /// sends one hex digit for each, and Modbus packs all four into one register.
        /// </summary>
        public static short SetROI(CIO io, ref CmdDebug p, ushort top, ushort left, ushort bottom, ushort right)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            p.cmdType = (short)EnCmdType.SET_CMD;
            p.cmdName = "ROI";

            switch (io.useProtocol)
            {
                case (short)EN_CP_PROTOCOL.ASCII_PROTOCOL:
                case (short)EN_CP_PROTOCOL.AUTO:
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // construct the command
                        if (io.module.moduleType == common.MODULE_TYPE_ICP)
                        {
                            // Each value is formatted as at least one hex digit. For example, top
                            // 0, left 0, bottom 15 and right 15 at address 1 give "@01DSR00FF". A
                            // value above 15 takes more digits and moves the fields that follow.
                            cmd = string.Format("@{0:X2}DSR{1:X1}{2:X1}{3:X1}{4:X1}",
                                               io.netAddress, top, left, bottom, right);
                        }
                        p.cmd = cmd;
                        // Offline?
                        if (io.hasOfflineCmdList && (!io.module.remote8K))
                        {
                            int index = -1;
                            string value = string.Empty;
                            value = cmd.Substring(3);
                            string name = string.Format("ROI");
                            //set this value in the collection
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), name, value, ref rec);
                            if (index < 0)
                                ret = common.RET_NOT_FOUND_MODULE_ID_IN_OFFLINE_DB;
                            else
                                ret = common.RET_SUCCESS;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                        }
                        if (ret == common.RET_SUCCESS)
                        {
                            p.responseTime = response_time;
                            p.rec = rec;
                            if (rec[0] != common.RESPONSE_STRING_SUCCESS)
                            {
                                ret = common.RET_INVALID_RESPONSE;
                            }
                        }
                    }
                    break;
                case (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_RTU_PROTOCOL:
                case (short)EN_CP_PROTOCOL.MODBUS_ASCII_PROTOCOL:
                    {
                        ushort hi = 0, lo = 0;
                        string str = string.Empty;
                        // search first
                        if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                        {
                        }
                        // The four values are packed as nibbles, top highest. For example, 1, 2,
                        // 3, 4 gives temp 18, temp2 52, and cmdValue 18*256+52 = 4660 (0x1234).
                        int cmdValue = 0;
                        int temp = top*16 + left;
                        int temp2 = bottom*16 + right;
                        cmdValue = temp*256 + temp2;
                        // A top of 8 or more pushes cmdValue past 32767, and the short cast keeps
                        // the bits: 0x8000 becomes -32768.
                        ret = ModFun.modWriteInt(io, ref p, lo, (short)cmdValue);
                    }
                    break;
                default:
                    ret = common.RET_INVALID_USED_PROTOCOL;
                    break;
            }
            return ret;
        }
        #endregion

        #region "DI_ORIENTATION"
        /// <summary>
        /// Reads the mounting orientation into dir and shows its name. modeStr[0] is "Horizontal"
        /// and modeStr[1] is "Vertical". This getter has no setter in this class and does not use
        /// the offline command list.
        /// </summary>
        public static short GetOrientation(CIO io, ref CmdDebug p, ref ushort dir)
        {
            short ret = common.RET_SUCCESS;
            short dio_state = 0;
            short response_time = 0;
            string str = string.Empty;
            int index = -1;
            string cmdName = string.Empty;
            string value = string.Empty;
            string[] modeStr = new string[] { "Horizontal", "Vertical" };

            p.cmdType = (short)EnCmdType.GET_CMD;
            p.cmdName = "ORIENTATION";
            if (io.useProtocol < (short)EN_CP_PROTOCOL.MODBUS_TCP_PROTOCOL)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // construct the command
                if (io.module.moduleType == common.MODULE_TYPE_ICP)
                {
                    // Example: address 1 gives "@01DM".
                    cmd = string.Format("@{0:X2}DM",
                                       io.netAddress);
                }
                p.cmd = cmd;

                // Offline, ret stays success and no reply is parsed.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dio_state,
                                        p.cmd, ref rec, ref response_time);
                }
                if (ret == common.RET_SUCCESS && !io.isOffline)
                {
                    p.responseTime = response_time;
                    p.rec = rec;
                    if (rec[0] == common.RESPONSE_STRING_SUCCESS)
                    {
                        // The single character after the header is read as hex and used as the
                        // index into modeStr, so "1" shows "Vertical".
                        dir = Convert.ToUInt16(rec.Substring(3, 1), 16);
                        str = modeStr[dir];
                        io.UpdateDescr(ref io, cmdName, str);
                        ret = common.RET_SUCCESS;
                    }
                    else
                        ret = common.RET_INVALID_RESPONSE;
                }
            }
            else
            {
                ushort hi = 0, lo = 0;
                str = string.Empty;
                cmdName = "ORIENTATION";
                // search first
                if (!ModbusTable.GetModbus(io, p, ref hi, ref lo))
                {
                }
                ushort cmdValue = 0;
                ret = ModFun.modReadInt(io, ref p, hi, lo, ref cmdValue);
                // dir takes the raw register value and indexes modeStr at once. There is no
                // first-update write-back here, unlike the other Modbus getters.
                dir = cmdValue;
                str = modeStr[dir];
                io.UpdateDescr(ref io, p.cmdName, str);
            }
            return ret;
        }
        #endregion
    }
}
