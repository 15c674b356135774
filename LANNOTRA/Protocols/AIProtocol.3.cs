/*
 * Builds, sends and checks configuration and read commands for analog input modules, each method
 * first setting the command type (and sometimes the name) on the CmdDebug record p and then
 * branching on io.useProtocol. On the ASCII paths a command string is built around the module's
 * network address as two hex digits. When the module has an offline command list and is not
 * remote8K, the command is first recorded or looked up through io.SetCmd/GetCmd. Only when
 * io.isOffline is false is it then sent with io.doDCONCmd, whose result replaces the offline one,
 * and a reply is accepted when it starts with '!'. The Modbus paths ask ModbusTool.GetModbusCmd
 * for a register address and value and write through ModFun or a raw frame. Protocols without a
 * case return PROTOCOL_DONT_SUPPORT.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Analog Input Protocol CLASS
    /// </summary>
    public static partial class AIProtocol
    {
        /// <summary>
        /// Analog Input - 7016_DUAL_CHANNEL - Configures the channel selection of 7016 module
        /// </summary>
        public static short Set7016DualChannel(CIO io, ref CmdDebug p)
        {
            // Selects the dual channel mode with the fixed ASCII command "$AA332" on Generic7000
            // modules. Other module types on the ASCII protocols skip the whole branch and return
            // the initial zero without setting p.cmd.
            short dlyTime = 0, tOut = 0, ret = 0;

            p.cmdType = (short)CommandType.CMD_SET;
            p.cmdName = "7016_DUAL_CHANNEL";
            switch (io.useProtocol)
            {
                case (short)COMPORT_PROTOCOL.ASCII_7BIT:
                case (short)COMPORT_PROTOCOL.FORCE:  // Force ASCII_7BIT no matter value of useHexCmd
                    if (io.module.moduleType == (short)ModuleType.Generic7000)
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;

                        if (io.module.moduleType == (short)ModuleType.Generic7000)
                        {
                            // {0:X2} writes the address as two uppercase hex digits, so netAddress
                            // 10 gives "$0A332".
                            cmd = String.Format("${0:X2}332", io.netAddress);
                        }
                        else
                        {
                        }
                        p.cmd = cmd;

                        //Simulation
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int offlineIndex = -1;
                            // Dropping the first three characters (the '$' and the two address
                            // digits) leaves "332" as the sub-command stored in the offline list.
                            string offlineSubCmd = cmd.Substring(3);
                            // The first argument is the hex code of the command's leading
                            // character, so '$' becomes "24". SetCmd may fill rec, which stands in
                            // for the device reply when the module is offline.
                            io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "CHANNEL_SELECTED", offlineSubCmd, ref rec);
                            // SetCmd signals a missing entry through a negative index rather than
                            // a return value.
                            if (offlineIndex < 0)
                                ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                            else
                                ret = (short)RET.NO_ERR;
                        }

                        // In offline mode the device is not contacted, and ret and rec keep
                        // whatever the offline step produced. If there is no offline list either,
                        // ret stays at its initial zero.
                        if (!io.isOffline)
                        {
                            // An online send replaces the offline result in ret and the reply in
                            // rec, so the device's answer decides the outcome.
                            ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref rec, ref tOut);
                        }

                        if (ret == (short)RET.NO_ERR)
                        {
                            p.responseTime = tOut;
                            p.rec = rec;
                            // Only the first character of the reply is checked. Anything other
                            // than '!' turns a successful exchange into RESPONSE_STR_IS_INVALID.
                            if (rec[0] != '!')
                            {
                                ret = (short)RET.RESPONSE_STR_IS_INVALID;
                            }
                        }
                    }
                    break;

                case (short)COMPORT_PROTOCOL.MODBUS_RTU:
                case (short)COMPORT_PROTOCOL.MODBUS_ASCII:
                case (short)COMPORT_PROTOCOL.MODBUS_TCP:
                    // These are starting values. GetModbusCmd receives both by ref and may replace
                    // them with the module's own register address and value.
                    ushort add = 0x6, decValue = 489;
                    string modbusRec = string.Empty;
                    // When GetModbusCmd returns false, the method logs the command as unsupported
                    // and falls back to a hand-built frame. Otherwise it writes decValue through
                    // modWriteInt.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)VariableType.MODULE_CONFIG, ref add, ref decValue))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The frame is written as space-separated hex text, with the address and
                        // add as two digits each. For example, netAddress 1 and add 6 give "01 06
                        // 1 E9 00 02" before ModbusStrToByte turns it into bytes.
                        p.cmd = string.Format("{0:X2} {1:X2} 1 E9 00 02", io.netAddress, add);
                        byte[] msg = Protocol.ModbusStrToByte(p.cmd);
                        // The receive buffer has a fixed size of 1024 bytes. The dlyTime value
                        // that doModbusCmd returns by ref is passed together with it to
                        // ModbusByteToStr.
                        byte[] rec1 = new byte[1024];
                        ret = io.doModbusCmd(p, (short)msg.Length, msg, ref dlyTime, rec1, ref tOut);
                        if (ret == (short)RET.NO_ERR)
                        {
                            p.responseTime = tOut;
                            p.rec = Protocol.ModbusByteToStr(rec1, dlyTime);
                            ret = (short)RET.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = tOut;
                            p.rec = Protocol.ModbusByteToStr(rec1, dlyTime);
                        }
                    }
                    else
                    {
                        ret = ModFun.modWriteInt(io, ref p, (ushort)decValue, 2);
                        if (ret == (short)RET.NO_ERR)
                        {
                            ret = (short)RET.NO_ERR;
                        }
                    }
                    break;
                default:
                    ret = (short)RET.PROTOCOL_DONT_SUPPORT;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Analog Input - GET_BRIDGE_ND - Gets the half-bridge value of 7016 module
        /// </summary>
        public static short GetAI_Bridge(CIO io, ref CmdDebug p, ref short BridgeVal)
        {
            // Reads the half-bridge value into BridgeVal, only over the ASCII protocols. The
            // offline record is used both to fake a reply when offline and, after a good read, to
            // store the new reply for later offline use.
            short dlyTime = 0, tOut = 0, ret = 0;
            int offlineIndex = -1;
            string rec = string.Empty, offlineRec = string.Empty;

            p.cmdType = (short)CommandType.CMD_GET;
            switch (io.useProtocol)
            {
                case (short)COMPORT_PROTOCOL.ASCII_7BIT:
                case (short)COMPORT_PROTOCOL.FORCE: // Force ASCII_7BIT no matter value of useHexCmd
                    string cmd = string.Empty, checkSum = string.Empty;
                    if (io.module.moduleType == (short)ModuleType.Generic7000)
                    {
                        // Generic7000 modules are addressed directly, for example "~03HB". Other
                        // modules also name their slot, so address 0x03 in slot 2 gives "~03S2HB".
                        cmd = String.Format("~{0:X2}HB", io.netAddress);
                    }
                    else
                        cmd = String.Format("~{0:X2}S{1}HB", io.netAddress, io.slotLocate);

                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        offlineIndex = -1;
                        // The lookup key string must match the one used by UpdateCmd and
                        // UpdateDescr below, or the offline record will not be found.
                        offlineRec = io.GetCmd("HALF_BRIGDE", ref offlineIndex);
                        // A lookup counts as failed when it returns an empty string or a negative
                        // index.
                        if (offlineRec == string.Empty || offlineIndex < 0)
                            ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                        else
                        {
                            // Rebuilds a reply from the stored record written at the end of this
                            // method. The two characters just before the last one are a hex byte
                            // turned into a character, and the characters at positions 4 and 5 are
                            // the value. With the stored record "7EHB0A21F" and address 0x03, "21"
                            // becomes '!' and the rebuilt reply is "!030A".
                            string sign = Convert.ToChar(Convert.ToByte(offlineRec.Substring(offlineRec.Length - 3, 2), 16)).ToString();
                            string sub = offlineRec.Substring(4, 2);
                            checkSum = String.Format("{0}{1:X2}{2}", sign, io.netAddress, sub);
                            ret = (short)RET.NO_ERR;
                        }

                    }

                    if (!io.isOffline)
                    {
                        // When online, the device reply overwrites the reply rebuilt from the
                        // offline record.
                        ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref checkSum, ref tOut);
                    }
                    if (ret == (short)RET.NO_ERR)
                    {
                        p.responseTime = tOut;
                        p.rec = checkSum;

                        if (checkSum[0] == '!') //!AAVV[cs]:
                        {
                            // Characters 3 and 4, after the '!' and the two address digits, are
                            // parsed as hex. The reply "!030A" therefore gives BridgeVal 10.
                            BridgeVal = Convert.ToInt16(checkSum.Substring(3, 2), 16);
                            // After a good read, the offline record is rewritten so a later
                            // offline call can rebuild the same reply. GetCmd runs again here only
                            // to obtain the record's index for UpdateCmd.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                offlineIndex = -1;
                                offlineRec = io.GetCmd("HALF_BRIGDE", ref offlineIndex);
                                string routes = checkSum.Substring(3);
                                // "7E" is the hex code of '~' and "21" that of '!'. The reply
                                // "!030A" is stored as "7EHB0A21F", which is the layout the
                                // offline branch above parses back.
                                offlineRec = "7EHB" + routes + "21F";
                                string checksum = io.UpdateCmd(ref offlineIndex, "HALF_BRIGDE", offlineRec);
                                // The description shows the value as two hex digits with an 'h'
                                // suffix, so 10 becomes "0Ah".
                                string descr = BridgeVal.ToString("X2") + "h";
                                io.UpdateDescr(ref io, "HALF_BRIGDE", descr);
                            }
                            ret = (short)RET.NO_ERR;
                        }
                        else
                            ret = (short)RET.RESPONSE_STR_IS_INVALID;
                    }
                    break;
                default:
                    ret = (short)RET.PROTOCOL_DONT_SUPPORT;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Analog Input - SET_BRIDGE_ND - Sets the half-bridge value of 7016 module
        /// </summary>
        public static short SetAI_Bridge(CIO io, ref CmdDebug p, short BridgeVal)
        {
            // Writes the half-bridge value with "~AAHBVV" on Generic7000 modules. Address 0x03 and
            // BridgeVal 10 give "~03HB0A". Any other module type leaves the inner block, reaches
            // the break and returns the initial zero without sending anything.
            short dlyTime = 0, tOut = 0, ret = 0;

            p.cmdType = (short)CommandType.CMD_SET;
            switch (io.useProtocol)
            {
                case (short)COMPORT_PROTOCOL.ASCII_7BIT:
                case (short)COMPORT_PROTOCOL.FORCE: // Force ASCII_7BIT no matter value of useHexCmd
                    string cmd = string.Empty, checkSum = string.Empty;
                    if (io.module.moduleType == (short)ModuleType.Generic7000)
                    {
                        if (io.module.moduleType == (short)ModuleType.Generic7000)
                        {
                            cmd = String.Format("~{0:X2}HB{1:X2}", io.netAddress, BridgeVal);
                        }
                        else
                            cmd = String.Format("@{0:X2}S{1}HB{2:X2}", io.netAddress, io.slotLocate, BridgeVal);
                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int offlineIndex = -1;
                            // The sub-command keeps everything after the address, for example
                            // "HB0A". The leading '~' is passed separately as "7E".
                            string offlineSubCmd = cmd.Substring(3);
                            io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "HALF_BRIGDE", offlineSubCmd, ref checkSum);
                            if (offlineIndex < 0)
                                ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                            else
                                ret = (short)RET.NO_ERR;
                        }

                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref checkSum, ref tOut);
                        }

                        if (ret == (short)RET.NO_ERR)
                        {
                            p.responseTime = tOut;
                            p.rec = checkSum;
                            if (checkSum[0] != '!')
                            {
                                ret = (short)RET.RESPONSE_STR_IS_INVALID;
                            }
                        }
                        // The result is returned directly here, so the break below is reached only
                        // when the module type check fails.
                        return ret;
                    }
                    break;
                default:
                    ret = (short)RET.PROTOCOL_DONT_SUPPORT;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Analog Input - 7016_EXCITATION_AO - Sets the constant excitation output of 7016 module
        /// </summary>
        public static short Set16_ExcitationAO(CIO io, ref CmdDebug p, float excitation)
        {
            // Sets the excitation output with "$AAS" followed by the signed value. Modules other
            // than Generic7000 insert "S" and their slot number after the address.
            short dlyTime = 0, tOut = 0, ret = 0;

            p.cmdType = (short)CommandType.CMD_SET;
            p.cmdName = "7016_EXCITATION_AO";
            switch (io.useProtocol)
            {
                case (short)COMPORT_PROTOCOL.ASCII_7BIT:
                case (short)COMPORT_PROTOCOL.FORCE:  // Force ASCII_7BIT no matter value of useHexCmd
                    string cmd = string.Empty, rec = string.Empty;
                    if (io.module.moduleType == (short)ModuleType.Generic7000)
                    {
                        // A '+' is added only for values of zero or more. Negative values are used
                        // as Float2Str returns them, with the same (2, 3) arguments in both cases.
                        if (excitation >= 0)
                            cmd = String.Format("${0:X2}S+{1}", io.netAddress, Utility.Float2Str(excitation, 2, 3));
                        else
                            cmd = String.Format("${0:X2}S{1}", io.netAddress, Utility.Float2Str(excitation, 2, 3));
                    }
                    else
                    {
                        if (excitation >= 0)
                            cmd = String.Format("${0:X2}S{1}S+{2}", io.netAddress, io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                        else
                            cmd = String.Format("${0:X2}S{1}S{2}", io.netAddress, io.slotLocate, Utility.Float2Str(excitation, 2, 3));

                    }
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineIndex = -1;
                        // Dropping "$" and the address leaves the sub-command. On slot-addressed
                        // modules this still begins with the slot part, for example "S2S+"
                        // followed by the value.
                        string offlineSubCmd = cmd.Substring(3);
                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "EXCITATION_AO", offlineSubCmd, ref rec);
                        if (offlineIndex < 0)
                            ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                        else
                            ret = (short)RET.NO_ERR;
                    }

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref rec, ref tOut);
                    }

                    if (ret == (short)RET.NO_ERR)
                    {
                        p.responseTime = tOut;
                        p.rec = rec;
                        // As in the other setters, only a leading '!' marks the reply as accepted.
                        if (rec[0] != '!')
                        {
                            ret = (short)RET.RESPONSE_STR_IS_INVALID;
                        }
                    }
                    break;

                default:
                    ret = (short)RET.PROTOCOL_DONT_SUPPORT;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Analog Input - LINEAR_MAP_CONFIG - Sets the source/target low/high values of the linear mapping.
        /// </summary>
        public static short SetLinearMapConfig(CIO io, ref CmdDebug p, short wRangeCode, short chIndex, float fSourceLow, float fSourceHigh, float fTargetLow, float fTargetHigh)
        {
            // Checks and formats a channel's linear mapping, then sends it as two ASCII commands:
            // the source range with '6' and the target range with '7'. Over Modbus it writes four
            // registers instead. The source-order check, the range-code check and the target
            // magnitude checks all run before the protocol switch, so they also apply to the
            // Modbus path.
            short dlyTime = 0, tOut = 0, ret = 0, length;
            string rec = string.Empty, offlineRec = string.Empty, str1 = string.Empty, str2 = string.Empty, str3 = string.Empty, str4 = string.Empty;
            p.cmdType = (short)CommandType.CMD_SET;
            p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";

            // Only reversed source values are rejected, so equal low and high pass. The target
            // values are not checked for order.
            if (fSourceLow > fSourceHigh)
                return (short)RET.OUTPUTMAP_VALUE_RANGE_INVALID;

            // Each accepted range code sets how many digits Float2Str is asked to put after the
            // decimal point. A code not listed here returns OUTPUTMAP_VALUE_RANGE_INVALID before
            // any command is built.
            switch (wRangeCode)
            {
                case (short)AsyncType.__5_V:
                    length = 3;
                    break;

                case (short)AsyncType.__10_V:
                    length = 3;
                    break;

                case (short)AsyncType.__15_MV:
                    length = 2;
                    break;

                case (short)AsyncType.__50_MV:
                    length = 2;
                    break;

                case (short)AsyncType.__500_MV:
                    length = 4;
                    break;

                case (short)AsyncType.__1_V:
                    length = 4;
                    break;

                case (short)AsyncType.__20_MA:
                    length = 3;
                    break;

                case (short)AsyncType.__4_20_MA:
                    length = 2;
                    break;

                case (short)AsyncType.Thermocouple_J:
                    length = 3;
                    break;

                case (short)AsyncType.Thermocouple_T:
                    length = 4;
                    break;

                case (short)AsyncType.Thermocouple_K:
                    length = 4;
                    break;

                case (short)AsyncType.Thermocouple_E:
                    length = 2;
                    break;

                case (short)AsyncType.Thermocouple_R:
                    length = 2;
                    break;

                case (short)AsyncType.Thermocouple_S:
                    length = 3;
                    break;

                case (short)AsyncType.Thermocouple_B:
                    length = 3;
                    break;

                case (short)AsyncType.Thermocouple_N:
                    length = 1;
                    break;

                case (short)AsyncType._5_V:
                    length = 2;
                    break;

                case (short)AsyncType._10_V:
                    length = 1;
                    break;

                case (short)AsyncType._3_TAS_TAS:
                    length = 1;
                    break;

                case (short)AsyncType._2_VBR_TBS:
                    length = 1;
                    break;

                case (short)AsyncType._VX_W_X_ACTI:
                    length = 1;
                    break;

                case (short)AsyncType.__8_TO_8_NA:
                    length = 1;
                    break;

                case (short)AsyncType._9_18_V:
                    length = 1;
                    break;

                default:
                    return (short)RET.OUTPUTMAP_VALUE_RANGE_INVALID;
            }

            // The two Float2Str arguments always add up to 5 across the cases: (4,1), (3,2), (2,3)
            // or (1,4). For example, a code with length 3 formats 2 as "+" followed by
            // Float2Str(2, 2, 3), and str1 and str2 are joined directly into rec with no
            // separator.
            switch (length)
            {
                case 1:
                    // As elsewhere, '+' is prepended only for values of zero or more. Negative
                    // values keep the sign produced by Float2Str.
                    if (fSourceLow >= 0)
                        str1 = string.Format("+{0}", Utility.Float2Str(fSourceLow, 4, 1));
                    else
                        str1 = string.Format("{0}", Utility.Float2Str(fSourceLow, 4, 1));

                    if (fSourceHigh >= 0)
                        str2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 4, 1));
                    else
                        str2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 4, 1));
                    rec = str1 + str2;
                    break;

                case 2:
                    if (fSourceLow >= 0)
                        str1 = string.Format("+{0}", Utility.Float2Str(fSourceLow, 3, 2));
                    else
                        str1 = string.Format("{0}", Utility.Float2Str(fSourceLow, 3, 2));

                    if (fSourceHigh >= 0)
                        str2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 3, 2));
                    else
                        str2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 3, 2));
                    rec = str1 + str2;
                    break;

                case 3:
                    if (fSourceLow >= 0)
                        str1 = string.Format("+{0}", Utility.Float2Str(fSourceLow, 2, 3));
                    else
                        str1 = string.Format("{0}", Utility.Float2Str(fSourceLow, 2, 3));

                    if (fSourceHigh >= 0)
                        str2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 2, 3));
                    else
                        str2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 2, 3));
                    rec = str1 + str2;
                    break;

                case 4:
                    if (fSourceLow >= 0)
                        str1 = string.Format("+{0}", Utility.Float2Str(fSourceLow, 1, 4));
                    else
                        str1 = string.Format("{0}", Utility.Float2Str(fSourceLow, 1, 4));

                    if (fSourceHigh >= 0)
                        str2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 1, 4));
                    else
                        str2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 1, 4));
                    rec = str1 + str2;
                    break;

                default:
                    return (short)RET.OUTPUTMAP_VALUE_RANGE_INVALID;
            }

            // Target values are formatted by their size, not by the range code. A magnitude of
            // 19999 or more is rejected: positive values give VALUE_OVER_RANGE and negative ones
            // give VALUE_UNDER_RANGE.
            float absTargetLow = Math.Abs(fTargetLow);
            if (absTargetLow >= 19999)
            {
                if (fTargetLow > 0)
                    return (short)RET.VALUE_OVER_RANGE;
                else
                    return (short)RET.VALUE_UNDER_RANGE;
            }

            // Magnitudes of 10000 and above use the same (4,1) format as the 1000 to 9999 band.
            // Below that, each smaller band of ten trades one integer digit for one more decimal,
            // so 250 uses (3,2) and 7.5 uses (1,4).
            if (absTargetLow >= 10000)
            {
                if (fTargetLow >= 0)
                    str3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
                else
                    str3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 4, 1));
            }
            else if (absTargetLow >= 1000 && absTargetLow < 10000)
            {
                if (fTargetLow >= 0)
                    str3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
                else
                    str3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 4, 1));
            }
            else if (absTargetLow >= 100 && absTargetLow < 1000)
            {
                if (fTargetLow >= 0)
                    str3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 3, 2));
                else
                    str3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 3, 2));
            }
            else if (absTargetLow >= 10 && absTargetLow < 100)
            {
                if (fTargetLow >= 0)
                    str3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 2, 3));
                else
                    str3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 2, 3));
            }
            else if (absTargetLow >= 0 && absTargetLow < 10)
            {
                if (fTargetLow >= 0)
                    str3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 1, 4));
                else
                    str3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 1, 4));
            }

            // The high target goes through the same limit and band rules into str4.
            float absTargetHigh = Math.Abs(fTargetHigh);
            if (absTargetHigh >= 19999)
            {
                if (fTargetHigh > 0)
                    return (short)RET.VALUE_OVER_RANGE;
                else
                    return (short)RET.VALUE_UNDER_RANGE;
            }

            if (absTargetHigh >= 10000)
            {
                if (fTargetHigh >= 0)
                    str4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
                else
                    str4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 4, 1));
            }
            else if (absTargetHigh >= 1000 && absTargetHigh < 10000)
            {
                if (fTargetHigh >= 0)
                    str4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
                else
                    str4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 4, 1));
            }
            else if (absTargetHigh >= 100 && absTargetHigh < 1000)
            {
                if (fTargetHigh >= 0)
                    str4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 3, 2));
                else
                    str4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 3, 2));
            }
            else if (absTargetHigh >= 10 && absTargetHigh < 100)
            {
                if (fTargetHigh >= 0)
                    str4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 2, 3));
                else
                    str4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 2, 3));
            }
            else if (absTargetHigh >= 0 && absTargetHigh < 10)
            {
                if (fTargetHigh >= 0)
                    str4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 1, 4));
                else
                    str4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 1, 4));
            }

            switch (io.useProtocol)
            {
                case (short)COMPORT_PROTOCOL.ASCII_7BIT:
                case (short)COMPORT_PROTOCOL.FORCE: // Force ASCII_7BIT no matter value of useHexCmd
                    // The ASCII path only builds commands for Generic7000 modules. Any other type
                    // skips both commands and returns the zero left in ret after validation.
                    if (io.module.moduleType == (short)ModuleType.Generic7000)
                    {
                        string cmd = string.Empty;
                        string checkSum = string.Empty;

                        if (io.module.moduleType == (short)ModuleType.Generic7000)
                        {
                            // The command form depends on the module ID, which must be at least
                            // four characters long. IDs starting with "7014" use '$', the exact ID
                            // "87016" adds "C" and the channel as one hex digit (channel 2 gives
                            // "@AA6C2" followed by rec), and all other IDs use "@AA6".
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                cmd = String.Format("${0:X2}6{1}", io.netAddress, rec);
                            }
                            else if (io.module.ID == "87016")
                            {
                                cmd = String.Format("@{0:X2}6C{1:X1}{2}", io.netAddress, chIndex, rec);
                            }
                            else
                                cmd = String.Format("@{0:X2}6{1}", io.netAddress, rec);

                        }
                        else
                        {
                        }
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int offlineIndex = -1;
                            string offlineSubCmd = string.Empty;
                            // For "87016" the low and high source values are stored separately
                            // under per-channel keys, for example "6C2L" with str1 under
                            // CH2_LO_SOURCE_LINEAR_MAP. IDs starting with "7016" or "7014" store
                            // both values under one key, and any other ID records nothing.
                            if (io.module.ID == "87016")
                            {
                                offlineSubCmd = string.Format("6C{0:X1}L{1}", chIndex, str1);
                                offlineRec = String.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;

                                // The index is reset before the second lookup. The second SetCmd
                                // result then replaces ret, so only the high-value entry decides
                                // the offline outcome.
                                offlineIndex = -1;
                                offlineSubCmd = string.Format("6C{0:X1}H{1}", chIndex, str2);
                                offlineRec = String.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                offlineSubCmd = string.Format("6{0}{1}", str1, str2);
                                offlineRec = String.Format("7016_SOURCE_LINEAR_MAP");
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                                offlineIndex = -1;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                offlineSubCmd = string.Format("6{0}{1}", str1, str2);
                                offlineRec = String.Format("7014_SOURCE_LINEAR_MAP");
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                            }
                        }

                        if (!io.isOffline)
                        {
                            // The source command is sent only when online, and its result replaces
                            // the offline result.
                            ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref checkSum, ref tOut);
                        }

                        if (ret == (short)RET.NO_ERR)
                        {
                            p.responseTime = tOut;
                            p.rec = checkSum;
                            if (checkSum[0] != '!')
                            {
                                ret = (short)RET.RESPONSE_STR_IS_INVALID;
                            }
                        }
                        // The pause separates the source command from the target command; the
                        // target command is still sent even if the source command failed, and a
                        // source failure is kept as the result.
                        short srcRet = ret;
                        System.Threading.Thread.Sleep(100);

                        // The target command is built with the same ID rules as the source command
                        // but with '7' and str3 followed by str4. It reuses cmd, checkSum and
                        // p.cmd, so p ends up holding the target exchange.
                        if (io.module.moduleType == (short)ModuleType.Generic7000)
                        {
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                cmd = String.Format("${0:X2}7{1}", io.netAddress, str3 + str4);
                            }
                            else if (io.module.ID == "87016")
                            {
                                cmd = String.Format("@{0:X2}7C{1:X1}{2}", io.netAddress, chIndex, str3 + str4);
                            }
                            else
                                cmd = String.Format("@{0:X2}7{1}", io.netAddress, str3 + str4);
                        }
                        else
                        {
                        }
                        p.cmd = cmd;

                        // The target values are recorded in the offline list with the same key
                        // scheme as the source, using TARGET in place of SOURCE and '7' in place
                        // of '6'.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int offlineIndex = -1;
                            string offlineSubCmd = string.Empty;
                            if (io.module.ID == "87016")
                            {
                                offlineSubCmd = string.Format("7C{0:X1}L{1}", chIndex, str3);
                                offlineRec = String.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;

                                offlineIndex = -1;
                                offlineSubCmd = string.Format("7C{0:X1}H{1}", chIndex, str4);
                                offlineRec = String.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                offlineSubCmd = string.Format("7{0}{1}", str3, str4);
                                offlineRec = String.Format("7016_TARGET_LINEAR_MAP");
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                offlineSubCmd = string.Format("7{0}{1}", str3, str4);
                                offlineRec = String.Format("7014_TARGET_LINEAR_MAP");
                                io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineRec, offlineSubCmd, ref checkSum);
                                if (offlineIndex < 0)
                                    ret = (short)RET.GET_OFFLINE_CMD_FAILED;
                                else
                                    ret = (short)RET.NO_ERR;
                            }
                        }

                        if (!io.isOffline)
                        {
                            // This send overwrites ret and checkSum from the source step. The
                            // source outcome survives only through srcRet.
                            ret = io.doDCONCmd(p, ref dlyTime, p.cmd, ref checkSum, ref tOut);
                        }

                        if (ret == (short)RET.NO_ERR)
                        {
                            p.responseTime = tOut;
                            p.rec = checkSum;
                            if (checkSum[0] != '!')
                            {
                                ret = (short)RET.RESPONSE_STR_IS_INVALID;
                            }
                        }
                        if (srcRet != (short)RET.NO_ERR)
                            ret = srcRet;
                    }
                    break;

                case (short)COMPORT_PROTOCOL.MODBUS_RTU:
                case (short)COMPORT_PROTOCOL.MODBUS_ASCII:
                case (short)COMPORT_PROTOCOL.MODBUS_TCP:
                    // Starting register address and value. GetModbusCmd may replace them for this
                    // channel and module.
                    ushort add = 0x10, decValue = 160;
                    string rec1 = string.Empty;
                    ushort[] value;
                    short count;
                    // Both branches write the same four registers starting at decValue. The only
                    // difference is that the unsupported branch logs the command name first.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, (int)VariableType.MODULE_CONFIG, ref add, ref decValue))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        value = new ushort[4];
                        count = 4;
                        // Each float is truncated toward zero and its low 16 bits are kept, so
                        // -5.7 becomes -5 and is written as 65531. Fractional parts are lost on
                        // this path.
                        value[0] = (ushort)(int)fSourceLow;
                        value[1] = (ushort)(int)fSourceHigh;
                        value[2] = (ushort)(int)fTargetLow;
                        value[3] = (ushort)(int)fTargetHigh;
                        ret = ModFun.modWriteRegisters(io, ref p, decValue, count, value);
                    }
                    else
                    {
                        value = new ushort[4];
                        count = 4;
                        value[0] = (ushort)(int)fSourceLow;
                        value[1] = (ushort)(int)fSourceHigh;
                        value[2] = (ushort)(int)fTargetLow;
                        value[3] = (ushort)(int)fTargetHigh;
                        ret = ModFun.modWriteRegisters(io, ref p, decValue, count, value);
                    }
                    break;
                default:
                    ret = (short)RET.PROTOCOL_DONT_SUPPORT;
                    break;
            }

            return ret;
        }


    }
}
