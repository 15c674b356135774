// DIOProtocol: the distance sensor members (iSN-301) that only DIOProtocol.10.cs and DIOProtocol.11.cs
// held; those files stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the distance mode into mode and records its text against the module. A useProtocol
        /// below 1 takes the ASCII path, where the reply can be rebuilt from the offline command
        /// list, taken from doDCONCmd, or both. Any other value reads one Modbus register. Returns
        /// 0 on success or a RetNetErrCode value cast to short. On the ASCII path, p also receives
        /// the command sent, the reply and the response time.
        /// </summary>
        public static short GetDistanceMode(CIO io, ref CmdDebug p, ref ushort mode)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            // Index 0 is blank, so mode 0 shows as empty text. Only modes 0 to 3 have an entry in
            // this table.
            string[] modeStr = new string[] { "", "Short", "Medium", "Long" };
            // cmdType and cmdName are set before any branch, so every path sees "DISTANCE_MODE".
            // This includes the ModbusTable lookup, which receives p by ref.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DISTANCE_MODE";
            if (io.useProtocol < 1)
            {
                // source 1
                string getMode = string.Empty, readMode = string.Empty;
                // Only XN modules get a command; for any other type getMode stays empty, and that
                // empty text is what p.cmd carries. For example, address 0x1A gives "@1ADSM".
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getMode = string.Format("@{0:X2}DSM", io.netAddress);
                p.cmd = getMode;
                index = -1;
                #region TPC7000
                // The offline list is used only when the module has one and is not remote8K. A
                // missing entry sets Offline_cmd_not_exist and leaves readMode empty.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "DISTANCE_MODE";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        // The two characters just before the stored entry's last character are
                        // parsed as a hex byte and turned into one character. That character
                        // becomes the first character of the rebuilt reply, and the Var.cmdOKChar
                        // check below then decides whether the rebuilt reply counts as a success.
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // Data starts at index 5 because the stored prefix "40DSM" is five
                        // characters long. One character holds the mode.
                        string cmdData = cmd.Substring(5, 1);
                        // The rebuilt reply follows a module reply's layout: one character, the
                        // address as two hex digits, then the data. This lets the same parse at
                        // index 3 serve both sources. For example, address 1 and stored digit 2
                        // give that character followed by "012".
                        readMode = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                // When online, doDCONCmd's return value replaces retNetCode and it refills
                // readMode by ref. An offline-list error from above therefore survives only while
                // isOffline is true.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readMode, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readMode;
                    // Only the first character is tested. Any other first character gives
                    // Error_Response_Format and leaves mode as the caller passed it.
                    if (readMode[0] == Var.cmdOKChar)
                    {
                        // The mode is a single decimal digit after the header.
                        mode = Convert.ToUInt16(readMode.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("DISTANCE_MODE");
                            cmd = io.GetCmd(descr, ref index);
                            // Despite its name, cmdType here holds everything after the two
                            // address digits: the mode digit and anything that follows it in the
                            // reply.
                            string cmdType = readMode.Substring(3);
                            // This uses the same stored layout as the DI timeout entry, with "40"
                            // for the leading '@' and the letters DSM.
                            cmd = "40" + "DSM" + cmdType + "21F"; // endStr;
                            // GetCmd runs just before this call, so index holds the position it
                            // reported. UpdateCmd is handed that index together with descr and the
                            // new text.
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        readStr = modeStr[mode];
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
                // GetModbus fills funCode and address from io and p, which is why p.cmdName must
                // already be "DISTANCE_MODE" here.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                // A failed read returns at once. mode, the recorded text and the write-back below
                // are all left untouched.
                if (retNetCode != 0) return retNetCode;
                mode = data;
                // mode and its text are set only when the read succeeded.
                readStr = modeStr[mode];
                io.UpdateDescr(ref io, p.cmdName, readStr);
                // Until the first update has finished, the value just read is written back through
                // SetDistanceMode with a fresh CmdDebug whose needUpdateSetCmd is raised. The
                // setter's return value and p1 are discarded, so the caller's p and retNetCode
                // reflect only the read.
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

        /// <summary>
        /// Writes the distance mode. A useProtocol of -1 or 0 sends an ASCII command, 1 to 3 writes
        /// one Modbus register, and any other value returns Not_Support without sending anything.
        /// Returns 0 on success or a RetNetErrCode value cast to short.
        /// </summary>
        public static short SetDistanceMode(CIO io, ref CmdDebug p, ushort mode)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DISTANCE_MODE";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                // p.cmd is cleared first so that a non-XN module leaves it empty instead of
                // keeping whatever command p carried in.
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // The mode goes as plain decimal digits. For example, address 1 and mode 2
                    // give "@01DSM2".
                    p.cmd = string.Format("@{0:X2}DSM{1}", io.netAddress, mode);
                }
                // With an offline list, the command is registered through SetCmd under
                // "DISTANCE_MODE". Three values are passed: the first character as two hex digits,
                // the text after the address, and cmdReceive by ref. A negative fortestIndex
                // afterwards is reported as Offline_cmd_not_exist.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // Substring(3) drops the leading character and the two address digits, so
                    // "@01DSM2" gives "DSM2".
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("DISTANCE_MODE");
                    // The leading '@' is stored as "40", the same prefix the getter writes into
                    // its stored entry.
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr, ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                // When online, the module's result replaces the offline-list result above, and
                // cmdReceive is refilled by ref.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    // Only the reply's first character is checked. Nothing after it is read, so
                    // the set is not confirmed by echoing the value back.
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
                // Casting ushort to short keeps all 16 bits. For example, 65535 is passed as -1
                // with the same register pattern.
                short data = (short)mode;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// Reads the distance offset as a double. The ASCII path parses seven reply characters, and
        /// the Modbus path treats the register as signed. The offline list, doDCONCmd, the return
        /// codes and the write-back on first update follow the same order as GetDistanceMode.
        /// </summary>
        public static short GetDistanceOffset(CIO io, ref CmdDebug p, ref double offset)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DISTANCE_OFFSET";
            if (io.useProtocol < 1)
            {
                // source 1
                string getOffset = string.Empty, readOffset = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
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
                        // Unlike the other readers, the data start is found by searching for "RO"
                        // rather than by a fixed index. In the layout written further down, "RO"
                        // sits at index 2, so the data begin at index 4.
                        string cmdData = cmd.Substring(cmd.IndexOf("RO") + 2, 7);
                        // Seven characters after "RO" in the stored entry become the reply data.
                        readOffset = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                // When online, the module's reply and return code replace anything built from the
                // offline list.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readOffset, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readOffset;
                    if (readOffset[0] == Var.cmdOKChar)
                    {
                        offset = Convert.ToDouble(readOffset.Substring(3, 7));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("DISTANCE_OFFSET");
                            cmd = io.GetCmd(descr, ref index);
                            // Everything after the two address digits, including any characters
                            // beyond the seven parsed above, goes into the stored entry.
                            string cmdType = readOffset.Substring(3);
                            // This uses the same stored layout as the other readers, with "40" for
                            // '@' and the letters RO.
                            cmd = "40" + "RO" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        // The recorded text uses the default double format, so "+012.50" is
                        // recorded as "12.5", without the sign or padding.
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
                // Casting the register to short reads it as a signed 16-bit value, so 100 gives
                // 100.0 and 65535 gives -1.0.
                offset = (short)data;
                readStr = offset.ToString();
                io.UpdateDescr(ref io, p.cmdName, readStr);
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    // The offset read is handed to the setter once, until the first update has
                    // finished.
                    SetDistanceOffset(io, ref p1, offset);
                    p1.needUpdateSetCmd = false;
                }
            }
            #endregion
            return retNetCode;
        }

        /// <summary>
        /// Writes the distance offset. The ASCII path builds a signed decimal command, the Modbus
        /// path writes a whole number, and a useProtocol outside -1 to 3 returns Not_Support.
        /// Returns 0 on success or a RetNetErrCode value cast to short.
        /// </summary>
        public static short SetDistanceOffset(CIO io, ref CmdDebug p, double offset)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DISTANCE_OFFSET";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                // Cleared so that a non-XN module does not send the command p carried in.
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // The sign character is written here from the sign of offset. The digits come
                    // from Utility.Double2Str with the arguments 5 and 0.
                    if (offset >= 0.0)
                        p.cmd = string.Format("@{0:X2}RO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                    else
                        p.cmd = string.Format("@{0:X2}RO-{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                }
                // The offline-list registration works as in SetDistanceMode, under the name
                // "DISTANCE_OFFSET".
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // The leading character and the two address digits are dropped, so the text
                    // passed starts at "RO" followed by the sign.
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("DISTANCE_OFFSET");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr,
                              ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                // When online, doDCONCmd's return value replaces the offline-list result.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = cmdReceive;
                    // As in the other setters, success depends only on the reply's first
                    // character.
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
                // The cast drops the fraction toward zero. For example, 12.7 is written as 12 and
                // -3.9 as -3.
                short data = (short)offset;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// Reads the measure period in milliseconds. It follows the same order as GetDistanceMode,
        /// but the data are four decimal digits and the recorded text carries an "ms" suffix.
        /// </summary>
        public static short GetMeasurePeriod(CIO io, ref CmdDebug p, ref ushort period)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "MEASURE_PERIOD";
            if (io.useProtocol < 1)
            {
                // source 1
                string getPeriod = string.Empty, readPeriod = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getPeriod = string.Format("@{0:X2}DSP", io.netAddress);
                p.cmd = getPeriod;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "MEASURE_PERIOD";
                    cmd = io.GetCmd(descr, ref index);
                    // A missing entry reports Offline_cmd_not_exist, and readPeriod stays empty
                    // unless the module is online.
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // Data starts after the five-character stored prefix "40DSP" and is four
                        // characters long.
                        string cmdData = cmd.Substring(5, 4);
                        readPeriod = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                // When online, the module's reply and return code replace the rebuilt one.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readPeriod, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readPeriod;
                    if (readPeriod[0] == Var.cmdOKChar)
                    {
                        // Unlike the DI timeout, this value is four decimal digits, not hex. For
                        // example, "0050" gives 50.
                        period = Convert.ToUInt16(readPeriod.Substring(3, 4));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("MEASURE_PERIOD");
                            cmd = io.GetCmd(descr, ref index);
                            // Everything after the address is kept. For example, a data field of
                            // "0050" stores "40DSP005021F", whose characters at index 5 to 8 are
                            // read back above.
                            string cmdType = readPeriod.Substring(3);
                            // The stored entry follows the same layout, with "40" for '@' and the
                            // letters DSP.
                            cmd = "40" + "DSP" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        // The recorded text is the plain number with "ms", so 50 becomes "50ms"
                        // with no zero padding.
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
                // The raw register value is used as the period with no scaling.
                period = data;
                readStr = period.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, readStr);
                // Until the first update has finished, the period is written back through
                // SetMeasurePeriod. Only the read's result is returned.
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

        /// <summary>
        /// Writes the measure period. The ASCII command uses zero-padded decimal, and the Modbus
        /// path writes one register. Any useProtocol outside -1 to 3 returns Not_Support. Returns 0
        /// on success or a RetNetErrCode value cast to short.
        /// </summary>
        public static short SetMeasurePeriod(CIO io, ref CmdDebug p, ushort period)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "MEASURE_PERIOD";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                // Cleared so that a module type other than XN does not resend an earlier command.
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // The period goes as at least four decimal digits, zero-padded. For example,
                    // address 1 and 50 give "@01DSP0050".
                    p.cmd = string.Format("@{0:X2}DSP{1:0000}", io.netAddress, period);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // For example, "@01DSP0050" gives "DSP0050" as the text registered under
                    // "MEASURE_PERIOD".
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("MEASURE_PERIOD");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName,
                              fortestCmdHexStr, ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                // When online, the module's result replaces the offline-list result.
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
                // The ushort-to-short cast keeps all 16 bits, so 40000 goes out as -25536 with the
                // same register pattern.
                short data = (short)period;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// Orientation has no offline-list branch. The reply's fourth character is read as one hex
        /// digit.
        /// </summary>
        public static short GetOrientation(CIO io, ref CmdDebug p, ref ushort dir)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            string descr = string.Empty, cmd = string.Empty;
            // Index 0 is "Horizontal" and index 1 is "Vertical", in the order that the reply and
            // register values select.
            string[] modeStr = new string[] { "Horizontal", "Vertical" };
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "ORIENTATION";
            if (io.useProtocol < 1)
            {
                // source 1
                string getMode = string.Empty, readMode = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getMode = string.Format("@{0:X2}DM", io.netAddress);
                p.cmd = getMode;
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readMode, ref elapseTime);
                // Unlike the other readers, the reply is handled only when online. When offline,
                // retNetCode stays 0, dir keeps the caller's value, and nothing is recorded.
                if (retNetCode == 0 && io.isOffline == false)
                {
                    p.responseTime = elapseTime;
                    p.rec = readMode;
                    if (readMode[0] == Var.cmdOKChar)
                    {
                        // dir must be 0 or 1 to index modeStr, where 0 is Horizontal and 1 is
                        // Vertical.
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
                // GetModbus fills funCode and address from io and p, which carries "ORIENTATION"
                // as its cmdName.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                dir = data;
                // The Modbus value is used directly as the index, so only 0 and 1 have a text.
                readStr = modeStr[dir];
                // Unlike the other Modbus readers here, no write-back through a setter follows the
                // read.
                io.UpdateDescr(ref io, p.cmdName, readStr);
            }
            #endregion
            return retNetCode;
        }

        /// <summary>
        /// Reads the time budget in milliseconds. It follows the same order as GetMeasurePeriod:
        /// ASCII reply or offline list, a four-digit decimal parse, the stored entry, "ms" text,
        /// and on Modbus a write-back before the first update has finished.
        /// </summary>
        public static short GetTimeBudget(CIO io, ref CmdDebug p, ref ushort time)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string readStr = string.Empty;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "TIME_BUDGET";
            if (io.useProtocol < 1)
            {
                // source 1
                string getTime = string.Empty, readTime = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getTime = string.Format("@{0:X2}DSB", io.netAddress);
                p.cmd = getTime;
                index = -1;
                #region TPC7000
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "TIME_BUDGET";
                    cmd = io.GetCmd(descr, ref index);
                    // A missing entry reports Offline_cmd_not_exist, and readTime stays empty
                    // unless the module is online.
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // The four characters after the five-character stored prefix "40DSB" are
                        // taken as the time.
                        string cmdData = cmd.Substring(5, 4);
                        // The reply is rebuilt the same way as in the other readers: the recovered
                        // first character, the module address, then four stored data characters.
                        readTime = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                // When online, doDCONCmd's result and reply replace the offline-built ones.
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readTime, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readTime;
                    if (readTime[0] == Var.cmdOKChar)
                    {
                        // The time is four decimal digits after the header, as for the measure
                        // period.
                        time = Convert.ToUInt16(readTime.Substring(3, 4));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = string.Format("TIME_BUDGET");
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readTime.Substring(3);
                            // For example, a data field of "0033" stores "40DSB003321F", matching
                            // the fixed index 5 read above.
                            cmd = "40" + "DSB" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, descr, cmd);
                            #endregion
                        }
                        // 33 is recorded as "33ms".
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
                // The raw register value is used as the time with no scaling.
                time = data;
                readStr = time.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, readStr);
                // Until the first update has finished, the time read is written back through
                // SetTimeBudget with needUpdateSetCmd raised on p1. The setter's result is
                // discarded.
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

        /// <summary>
        /// Writes the time budget. The padded decimal ASCII command goes on -1 or 0, one Modbus
        /// register on 1 to 3, and Not_Support otherwise. Returns 0 on success or a RetNetErrCode
        /// value cast to short.
        /// </summary>
        public static short SetTimeBudget(CIO io, ref CmdDebug p, ushort time)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "TIME_BUDGET";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                // Cleared so that a module type other than XN does not resend an earlier command.
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // This uses the same padded decimal layout as the measure period. For example,
                    // 33 gives "@01DSB0033".
                    p.cmd = string.Format("@{0:X2}DSB{1:0000}", io.netAddress, time);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // For example, "@01DSB0033" gives "DSB0033" as the text registered under
                    // "TIME_BUDGET".
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = string.Format("TIME_BUDGET");
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName, fortestCmdHexStr,
                              ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                // When online, the module's result replaces the offline-list result.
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
                // The cast keeps all 16 bits, so values above 32767 go out as negative shorts with
                // the same register pattern.
                short data = (short)time;
                retNetCode = ModFun.modWriteInt(io, ref p, address, data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// Sets the region of interest from four values. The ASCII path writes each value as a hex
        /// digit, and the Modbus path writes each as a nibble.
        /// </summary>
        public static short SetROI(CIO io, ref CmdDebug p, ushort top, ushort left, ushort bottom, ushort right)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "ROI";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                // Cleared so that a module type other than XN does not resend an earlier command.
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // X1 is only a minimum width, so each of the four fields is a single hex digit
                    // only while its value is 0 to 15. For example, address 1 with 0, 0, 15, 15
                    // gives "@01DSR00FF".
                    p.cmd = string.Format("@{0:X2}DSR{1:X1}{2:X1}{3:X1}{4:X1}", io.netAddress, top, left, bottom, right);
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    // For example, "@01DSR00FF" gives "DSR00FF" as the text registered under
                    // "ROI".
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
                // As in the other setters, only the reply's first character decides success.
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
                // Each ROI value goes into one 4-bit nibble of a single register, with top in the
                // highest nibble. For example, top 1, left 2, bottom 3 and right 4 give 0x1234
                // (4660). A value above 15 spills into the next nibble up.
                Top = top * 0x10 + left;
                Bottom = bottom * 0x10 + right;
                // Top fills the high byte and Bottom the low byte. For example, top 15, left 15,
                // bottom 0 and right 0 give Top 0xFF and data 0xFF00.
                data = Top * 0x100 + Bottom;
                // The cast to short keeps all 16 bits, so packed values of 0xF000 and above go out
                // as negative numbers with the same register pattern.
                retNetCode = ModFun.modWriteInt(io, ref p, address, (short)data);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

	/// <summary>
	/// Reads the four region-of-interest coordinates, each a single hex digit from 0 to 15, and
	/// records them. Returns an ErrorCode as Int16. A useProtocol below 1 takes the ASCII path,
	/// otherwise Modbus.
	/// </summary>
	public static Int16 GetROI(CIO io,ref CmdDebug p, ref UInt16 left, ref UInt16 top, ref UInt16 right, ref UInt16 bottom)
        {
            // GetROI reports through ErrorCode rather than RetNetErrCode, and passResponse starts
            // at NoError. It therefore stays NoError when the module is offline and has no offline
            // list.
            Int16 passResponse = (Int16)ErrorCode.NoError;
            Int16 ResponseTime = 0;
            Int16 err = (Int16)ErrorCode.NoError;
            string tempStr3 = string.Empty;
            int index = -1;

            string buff = "";

            string strCmd = String.Empty;
            string rec = String.Empty;
            string tempStr = String.Empty;
            string tempStr1 = String.Empty;
            string tempStr2 = String.Empty;


            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "ROI";

            if (io.useProtocol < 1)
            {
                strCmd = string.Empty;
                tempStr = string.Empty;

                // Only normalIO modules get a command, e.g. address 1 gives "@01DSR". For other
                // types p.cmd stays empty.
                if (io.module.moduleType == (int)ModuleType.normalIO)
                    strCmd = string.Format("@{0:X2}DSR", io.netAddress);
                p.cmd = strCmd;

                index = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    tempStr3 = "ROI";
                    tempStr1 = io.GetCmd(tempStr3, ref index);
                    // A missing entry is reported as ErrorCode.TimeOut. When online, doDCONCmd
                    // replaces that result.
                    if (tempStr1 == string.Empty || index < 0)
                    {
                        passResponse = (Int16)ErrorCode.TimeOut;
                    }
                    else
                    {
                        // Rebuilds a reply from the stored entry. The two hex digits before its
                        // last character become the reply's first character, and the four
                        // characters from index 5 become the coordinates. For example, "40DSR1234"
                        // plus trailer at address 1 gives that character + "011234".
                        tempStr2 = tempStr1.Substring(tempStr1.Length - 3, 2);
                        tempStr = Convert.ToChar(Convert.ToByte(tempStr2, 16)).ToString();
                        tempStr2 = tempStr1.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", tempStr, io.netAddress, tempStr2);

                        passResponse = (Int16)ErrorCode.NoError;
                    }
                }

                if (!io.isOffline)
                {
                    // When online, the module's reply and result replace anything built from the
                    // offline list.
                    passResponse = io.doDCONCmd(p, ref err, p.cmd, ref rec, ref ResponseTime);
                }

                if (passResponse == (Int16)ErrorCode.NoError)
                {
                    p.responseTime = ResponseTime;
                    p.rec = rec;

                    // Success is tested against the literal '!' rather than Var.cmdOKChar, after a
                    // length check. An empty reply, as when offline with no stored entry, gives
                    // ResultStrCheckError instead of an index exception.
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Each of the four characters after the address is one hex digit, so
                        // "!011234" gives left 1, top 2, right 3, bottom 4.
                        left = Convert.ToUInt16(rec.Substring(3, 1), 16);
                        top = Convert.ToUInt16(rec.Substring(4, 1), 16);
                        right = Convert.ToUInt16(rec.Substring(5, 1), 16);
                        bottom = Convert.ToUInt16(rec.Substring(6, 1), 16);

                        // With an offline list, the reply data are stored back under "ROI" so that
                        // a later offline read can rebuild the same reply.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            tempStr3 = string.Format("ROI");
                            buff = io.GetCmd(tempStr3, ref index);
                            // Everything after the address is kept, so "!011234" gives "1234".
                            tempStr2 = rec.Substring(3);
                            // Keeps the layout that the offline read above parses back: prefix,
                            // everything after the address, then the trailer.
                            buff = "40DSR" + tempStr2 + "21F";
                            io.UpdateCmd(ref index, tempStr3, buff);
                        }

                        // Lists top, left, bottom, right rather than the parameter order. The
                        // example above reads "ROI Coordinate (2,1,4,3)".
                        tempStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X")
                            + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                        io.UpdateDescr(ref io, p.cmdName, tempStr);
                        passResponse = (Int16)ErrorCode.NoError;
                    }
                    else
                    {
                        passResponse = (Int16)ErrorCode.ResultStrCheckError;
                    }
                }
            }
            else
            {
                UInt16 startAdd = 0;
                UInt16 dataNum = 0;
                string name = string.Empty;
                tempStr = string.Empty;

                tempStr3 = "ROI";
                // GetModbus fills startAdd and dataNum from io and p, which is why p.cmdName is
                // set to "ROI" above.
                ModbusTable.GetModbus(io,ref p, ref startAdd, ref dataNum);

                UInt16 data = 0;

                passResponse = ModFun.modReadInt(io,ref p, startAdd, dataNum, ref data);
                if (passResponse != (Int16)ErrorCode.NoError)
                    return passResponse;

                if (passResponse == (Int16)ErrorCode.NoError)
                {
                    ushort rowColData = 0;
                    rowColData = ((ushort)(data & (ushort)0xFFFF));
                    byte dataRow = 0;
                    byte dataCol = 0;

                    // The register packs four nibbles in the same order as the ASCII reply, so
                    // 0x1234 gives left 1, top 2, right 3, bottom 4.
                    dataRow = ((byte)((byte)(rowColData >> 8) & (byte)0x00FF));
                    dataCol = ((byte)((byte)(rowColData) & (byte)0x00FF));

                    left = ((byte)((byte)(dataRow >> 4) & (byte)0x0F));
                    top = ((byte)((dataRow) & (byte)0x0F));
                    right = ((byte)((byte)(dataCol >> 4) & (byte)0x0F));
                    bottom = ((byte)((dataCol) & (byte)0x0F));

                    // This is the same text format as the ASCII path, listing top, left, bottom,
                    // right. For example, 0x1234 records "ROI Coordinate (2,1,4,3)".
                    tempStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X")
                            + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                    io.UpdateDescr(ref io, p.cmdName, tempStr);

                    // Until the first update has finished, the values just read go to SetROI while
                    // needUpdateSetCmd is raised on p. It is lowered again afterwards.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug tempP = new CmdDebug("SET");
                        SetROI(io,ref tempP, top, left, bottom, right);
                        p.needUpdateSetCmd = false;
                    }
                }
            }

            // On the Modbus path, the write-back's result is not part of this return. Only the
            // read decides passResponse.
            return passResponse;
        }

    }
}
