/*
 * Reads and writes a module's buzzer interval, buzzer enable mask, auto-baseline value, backlight
 * level, moving-average count and sensor offsets, picking the transport from io.useProtocol.
 * Values -1 and 0 build an ASCII command for io.doDCONCmd, values 1 to 3 use a ModbusTable lookup
 * plus ModFun register or coil calls, and any other value returns 13. Each method first stamps p
 * with cmdType 10 for a read or 11 for a write. On the ASCII path a stored offline command list
 * stands in for the device while io.isOffline is set. Status codes are 0 for success, 12 for a
 * reply not led by '!', 13 for unsupported and 15 for no stored command.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region GetDL30xBuzzer
        /// <summary>
        /// Reads the buzzer interval into Interval and returns a status code. Interval is left
        /// unchanged on every failure. It is also left unchanged on the ASCII path when the module
        /// type isn't -1, and that case still returns 0.
        /// </summary>
        public static Int16 GetDL30xBuzzer(CIO io, ref CmdDebug p, ref Int16 Interval)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            // p.cmdName is set here because the Modbus branch later uses it as the key for the
            // description update.
            p.cmdType = 10;
            p.cmdName = ("BUZZER_INTERVAL");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // The ASCII branch acts only for moduleType -1. For any other type nothing is
                    // sent or parsed, and retCode stays at its initial 0.
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // The request is '@', then the address as two upper-case hex digits,
                            // then BA, with no data. Address 1 gives @01BA.
                            cmdA = String.Format("@{0:X2}BA", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        // A stored command is consulted only when io keeps an offline command list
                        // and the module isn't remote8K. Empty text or a negative cnt from GetCmd
                        // both count as no entry.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            string cmdType = "BUZZER_INTERVAL";
                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            // Code 15 only reaches the caller when io.isOffline is set. Online,
                            // doDCONCmd below overwrites retCode whatever the lookup found.
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                // The stored text keeps its data from index 4. For a stored
                                // 40BA0A21F, dataPart is 0A, and the two digits 21 just before the
                                // last character become the tag character 0x21, which is '!'.
                                String dataPart = readCmd.Substring(4, 2);

                                // Builds a reply in the layout the parser below expects: tag, then
                                // the address in two hex digits, then the data. With address 1 and
                                // the example above this is !010A, so offline reads reuse the last
                                // stored value.
                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, retCode is always replaced by the live exchange result. reC
                            // is handed over by reference for the reply, so the parsing below
                            // works on what the exchange leaves there.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            // Response time and raw reply are copied onto p only after a zero
                            // status. A failed exchange leaves p.rec as it was.
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (string.IsNullOrEmpty(reC) || reC[0] != '!')
                            {
                                // An empty reply, or one not starting with '!', is rejected with
                                // 12. In that case Interval and the stored command are left
                                // untouched.
                                retCode = 12;
                            }
                            else
                            {
                                // The two hex digits after the tag and the two address digits hold
                                // the interval. For example, !010A gives 10, which is later
                                // described as 10ms.
                                Interval = Convert.ToInt16(reC.Substring(3, 2), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BUZZER_INTERVAL";

                                    cnt = -1;
                                    // This lookup is repeated only to get the entry index into cnt
                                    // for UpdateCmd. The text it returns is overwritten on the
                                    // next lines.
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // Rebuilds the stored entry from everything after the address.
                                    // Data 0A becomes 40BA0A21F, which the Substring(4, 2) and tag
                                    // extraction above read back as !..0A.
                                    readCmd = "40BA" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    str = Interval.ToString() + "ms";
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    // Function code 3 and register 0x1F0 are only defaults. GetModbus receives
                    // both by reference, and the fixed register is forced only when it reports
                    // failure, without a log entry.
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1F0; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort w彙Val = 0;
                    // Reads one 16-bit word. The cast to Int16 below turns any word above 32767
                    // into a negative interval.
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref w彙Val);

                    if (retCode == 0)
                    {
                        Interval = (Int16)w彙Val;
                        str = Interval.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // Until io reports its first update finished, the value just read is
                            // pushed through SetDL30xBuzzer with a fresh "SET" CmdDebug. That
                            // CmdDebug has needUpdateSetCmd raised for this one call, and the
                            // setter's return code is discarded.
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDL30xBuzzer(io, ref p2, Interval);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    // A useProtocol outside -1 to 3 is unsupported, and no output parameter is
                    // touched.
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region SetDLBuzzerEnStatus
        /// <summary>
        /// Writes the buzzer enable mask Status, sized by io.module.aiCh. It returns only a status
        /// code and parses no data from the reply.
        /// </summary>
        public static Int16 SetDLBuzzerEnStatus(CIO io, ref CmdDebug p, UInt32 Status)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = 11;
            p.cmdName = ("BUZZER_STATUS");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // The hex width follows the channel count. 9 to 16 channels use 4
                            // digits, 17 to 24 use 6, 25 to 32 use 8, and anything else, including
                            // 8 or fewer, uses 2. The X format pads but never truncates, so a
                            // wider mask is sent in full.
                            if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                            {
                                // Example: address 1, 16 channels and Status 0x0805 give
                                // @01BE0805.
                                cmdA = String.Format("@{0:X2}BE{1:X4}", io.netAddress, Status);
                            }
                            else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X6}", io.netAddress, Status);
                            }
                            else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X8}", io.netAddress, Status);
                            }
                            else
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X2}", io.netAddress, Status);
                            }
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            // The stored form drops '@' and the two address digits, so @01BE0805
                            // becomes BE0805. The first character is passed separately as the two
                            // hex digits of its character code.
                            newCmd = cmdA.Substring(3);

                            String cmdType = "BUZZER_STATUS";
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            // A negative updateAnyWay means SetCmd found no matching entry. As in
                            // the getters, the resulting 15 survives only when io.isOffline is
                            // set.
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                // Only the leading '!' is checked; a write reply carries nothing
                                // else this method uses. An offline write is judged by whatever
                                // reC holds after SetCmd.
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    // Coil function 15 and base 0x1c0 are defaults, kept only when the table
                    // lookup fails. GetDLBuzzerEnStatus reads from the same 0x1c0 default.
                    UInt16 callFunc = 15;
                    byte[] sourceText = new byte[2];

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1c0; //Define By SPEC.
                    }
                    //----------------------------------------
                    Int16 cnt = Var.toByte(io.module.aiCh);
                    // The mask is split into cnt bytes, lowest byte first. Status 0x0805 with cnt
                    // 2 becomes {0x05, 0x08}, and bits above the first cnt bytes are not sent.
                    sourceText = new byte[cnt];
                    for (int i = 0; i < cnt; i++)
                    {
                        sourceText[i] = (Byte)(Status >> (i * 8));
                    }

                    // Both the raw channel count io.module.aiCh and the byte count cnt are passed,
                    // together with the split bytes.
                    retCode = ModFun.modWriteCoils(io, ref p, moduleModbusID,
                                                     io.module.aiCh, cnt, sourceText);
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region GetDLBuzzerEnStatus
        /// <summary>
        /// Reads the buzzer enable mask into Status and expands it into the caller's enBits through
        /// Utility.toBinary, using io.module.aiCh. Status and enBits are left unchanged on every
        /// failure.
        /// </summary>
        public static Int16 GetDLBuzzerEnStatus(CIO io, ref CmdDebug p, ref UInt32 Status, byte[] enBits)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "BUZZER_STATUS";

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // The read request carries no data: @01BE for address 1. The channel
                            // count only matters when the reply is decoded.
                            cmdA = String.Format("@{0:X2}BE", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            String cmdType = "BUZZER_STATUS";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                String dataPart = string.Empty;

                                // The stored data width follows the same channel ranges as the
                                // write. With 16 channels, a stored 40BE080521F gives dataPart
                                // 0805 and tag '!'.
                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    dataPart = readCmd.Substring(4, 4);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    dataPart = readCmd.Substring(4, 6);
                                }
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                {
                                    dataPart = readCmd.Substring(4, 8);
                                }
                                else
                                {
                                    dataPart = readCmd.Substring(4, 2);
                                }

                                // With address 1 the synthesized reply becomes !010805, the same
                                // layout a live reply is parsed with below.
                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // Parses the number of hex digits given by the channel range,
                                // starting after the tag and address. !010805 with 16 channels
                                // gives Status 0x0805, which is 2053.
                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 4), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 6), 16);
                                }
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 8), 16);
                                }
                                else
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 2), 16);
                                }

                                // enBits is filled only after a reply has passed the '!' check, so
                                // a rejected reply leaves the array as the caller passed it.
                                Utility.toBinary(Status, io.module.aiCh, enBits);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BUZZER_STATUS";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // The stored entry keeps every character after the address.
                                    // The width saved here is therefore whatever the reply
                                    // carried, and the next offline read cuts it back to the
                                    // channel-range width.
                                    readCmd = "40BE" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    //*****************************************************
                                    if (io.module.aiCh > 8)//~BE0800
                                    {
                                        str = Status.ToString("X4");
                                        //-----------------------------------------------------
                                    }
                                    else//~BE05
                                    {
                                        str = Status.ToString("X2");
                                    }
                                    // The description uses at least four hex digits above 8
                                    // channels and at least two otherwise. This is independent of
                                    // the 6- and 8-digit widths used on the wire, so 0x0805 is
                                    // shown as 0805.
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    byte[] readBytes = new byte[7]; //最多7組DO
                    UInt16 callFunc = 1;

                    string sourceText = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1c0; //Define By SPEC.
                    }
                    //----------------------------------------

                    short aiCh = Var.toByte(io.module.aiCh);
                    // Defaults are function 1 and coil base 0x1c0, matching the write. aiCh here
                    // is Var.toByte's result for the channel count, and it also bounds the
                    // byte-joining loop below.
                    retCode = ModFun.modReadCoils(io, ref p, callFunc, moduleModbusID,
                                                     io.module.aiCh, aiCh, readBytes);

                    if (retCode == 0)
                    {
                        Status = 0;
                        for (int i = 0; i < aiCh; i++)
                        {
                            // Bytes are joined lowest first, reversing SetDLBuzzerEnStatus's
                            // split. {0x05, 0x08} gives 0x0805.
                            Status += (UInt32)((uint)(readBytes[i] << (i * 8)));
                        }
                        //*****************************************************
                        if (io.module.aiCh > 8) //~BE0800
                        {
                            str = Status.ToString("X4");
                        }
                        else    //~BE05
                        {
                            str = Status.ToString("X2");
                        }
                        io.UpdateDescr(ref io, p.cmdName, str);
                        // Unlike the ASCII branch, the description and enBits are updated here
                        // without any offline-list condition.
                        Utility.toBinary(Status, io.module.aiCh, enBits);
                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // As in GetDL30xBuzzer, the first read of the mask is pushed through
                            // SetDLBuzzerEnStatus with needUpdateSetCmd raised. The setter's
                            // result is ignored.
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDLBuzzerEnStatus(io, ref p2, Status);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region SetDL30xAutoBaseline
        /// <summary>
        /// Writes the auto-baseline value enStatus. The ASCII branch sends one command and stores
        /// it; the Modbus branch writes one register.
        /// </summary>
        public static Int16 SetDL30xAutoBaseline(CIO io, ref CmdDebug p, Int16 enStatus)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = 11;
            p.cmdName = ("AUTO_BASELINE");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // enStatus is appended in unpadded upper-case hex, so 1 gives @01ABC1
                            // and 10 gives @01ABCA.
                            cmdA = String.Format("@{0:X2}ABC{1:X}", io.netAddress, enStatus);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            // The stored form drops '@' and the address, so @01ABC1 becomes ABC1.
                            newCmd = cmdA.Substring(3);

                            String cmdType = "AUTO_BASELINE";
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    // Function 6 and register 0x1EF are defaults. A failed lookup is logged as not
                    // supported, yet the write still goes to 0x1EF, the same register
                    // GetDL30xAutoBaseline reads.
                    UInt16 callFunc = 6;
                    string sourceText = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EF;  //Define By SPEC.
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, enStatus);

                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region GetDL30xAutoBaseline
        /// <summary>
        /// Reads the auto-baseline value into en. Only the values 0, 1 and 2 get a description
        /// text.
        /// </summary>
        public static Int16 GetDL30xAutoBaseline(CIO io, ref CmdDebug p, ref Int16 en)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = ("AUTO_BASELINE");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            cmdA = String.Format("@{0:X2}ABC", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            String cmdType = "AUTO_BASELINE";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                // The data is the single character after the five-character 40ABC
                                // prefix, so a stored 40ABC121F gives dataPart 1 and tag '!'.
                                String dataPart = readCmd.Substring(5, 1);

                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // One hex digit is parsed, so en can range from 0 to 15. !011
                                // gives 1.
                                en = Convert.ToInt16(reC.Substring(3, 1), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "AUTO_BASELINE";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // Stores the data after the address behind the ABC prefix. en
                                    // 1 becomes 40ABC121F, which the Substring(5, 1) read above
                                    // decodes again.
                                    readCmd = "40ABC" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    // 0 and 1 index Var.checksumStr directly, and 2 reuses entry 0
                                    // with an error suffix. Any other value leaves str empty, and
                                    // that empty text is still written as the description.
                                    switch (en)
                                    {
                                        case 0:
                                        case 1:
                                            str = Var.checksumStr[en];
                                            break;
                                        case 2:
                                            str = Var.checksumStr[0] + ", " + "Status[Error]";
                                            break;
                                    }
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EF; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort wIVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wIVal);
                    if (retCode == 0)
                    {
                        en = (Int16)wIVal;
                        // Same mapping as the ASCII branch. A word above 32767 turns negative
                        // through the Int16 cast and also ends with an empty description.
                        switch (en)
                        {
                            case 0:
                            case 1:
                                str = Var.checksumStr[en];
                                break;
                            case 2:
                                str = Var.checksumStr[0] + ", Status[Error]";
                                break;
                        }
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            // First-update path as in the other getters: the read value goes to
                            // SetDL30xAutoBaseline with needUpdateSetCmd raised.
                            AIProtocol.SetDL30xAutoBaseline(io, ref p2, en);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region SetDL30xBackLight
        /// <summary>
        /// Writes the backlight level in light. The ASCII branch sends it as hex; the Modbus branch
        /// writes it to one register.
        /// </summary>
        public static Int16 SetDL30xBackLight(CIO io, ref CmdDebug p, Int16 light)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = 11;
            p.cmdName = ("BACK_LIGHT");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // The level is sent as at least two hex digits, so 100 gives @01BL64
                            // for address 1.
                            cmdA = String.Format("@{0:X2}BL{1:X2}", io.netAddress, light);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            // The stored form drops '@' and the address, so @01BL64 becomes BL64.
                            newCmd = cmdA.Substring(3);

                            String cmdType = "BACK_LIGHT";
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;
                    string sourceText = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Fallback register 0x1EE is the same one GetDL30xBackLight reads. The
                        // write proceeds after the not-supported log entry.
                        moduleModbusID = 0x1EE; //Define By SPEC.
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, light);
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region GetDL30xBackLight
        /// <summary>
        /// Reads the backlight level into light. The description is its decimal text, not hex.
        /// </summary>
        public static Int16 GetDL30xBackLight(CIO io, ref CmdDebug p, ref Int16 light)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = ("BACK_LIGHT");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            cmdA = String.Format("@{0:X2}BL", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            String cmdType = "BACK_LIGHT";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                // A stored 40BL6421F gives dataPart 64 and tag '!', so an offline
                                // read returns 100.
                                String dataPart = readCmd.Substring(4, 2);

                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // Two hex digits after the address: !0164 gives light 100,
                                // described as "100".
                                light = Convert.ToInt16(reC.Substring(3, 2), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BACK_LIGHT";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    readCmd = "40BL" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    str = light.ToString();
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EE; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort wLVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wLVal);

                    if (retCode == 0)
                    {
                        // The unsigned word is cast to Int16, so values above 32767 come out
                        // negative here and in the description.
                        light = (Int16)wLVal;
                        str = light.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            // On the first update, the level is passed to SetDL30xBackLight with
                            // needUpdateSetCmd raised. The setter's status is ignored.
                            AIProtocol.SetDL30xBackLight(io, ref p2, light);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region SetMovingAverage
        /// <summary>
        /// Writes the moving-average count over Modbus only. needSave selects the EEP-named command
        /// and register 500 instead of 497 as the fallback. p is filled first because it is handed
        /// to GetModbus.
        /// </summary>
        public static Int16 SetMovingAverage(CIO io, ref CmdDebug p, Int16 averageCnt, bool needSave)
        {
            Int16 retCode = 0;
            string str = string.Empty;

            if (needSave)
            {
                p.cmdType = 11;
                p.cmdName = ("MOVING_AVERAGE_EEP");
            }
            else
            {
                p.cmdType = 11;
                p.cmdName = ("MOVING_AVERAGE");
            }


            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // The ASCII protocols have no command for this setting, so they return 13
                    // without contacting the device.
                    retCode = 13;
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;

                    // A failed lookup is not logged here, unlike in GetMovingAverage. The fallback
                    // register depends on needSave.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        if (needSave)
                        {
                            moduleModbusID = 500;
                        }
                        else
                        {
                            moduleModbusID = 497; //Define By SPEC.
                        }
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, averageCnt);

                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region GetMovingAverage
        /// <summary>
        /// Reads the moving-average count into averageCnt over Modbus only. needLoad picks the EEP
        /// name and register 500 over 497, mirroring SetMovingAverage.
        /// </summary>
        public static Int16 GetMovingAverage(CIO io, ref CmdDebug p, ref Int16 averageCnt, bool needLoad)
        {
            Int16 retCode = 0;
            String str = string.Empty;

            p.cmdType = 10;
            if (needLoad)
            {
                p.cmdName = ("MOVING_AVERAGE_EEP");
            }
            else
            {
                p.cmdName = ("MOVING_AVERAGE");
            }

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    retCode = 13;
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        // The not-supported log uses the name chosen above, so it tells which of
                        // the two registers was missed.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (needLoad)
                        {
                            moduleModbusID = 500;
                        }
                        else
                        {
                            moduleModbusID = 497; //Define By SPEC.
                        }
                    }
                    //----------------------------------------
                    ushort wBVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wBVal);

                    if (retCode == 0)
                    {
                        averageCnt = (Int16)wBVal;
                        str = averageCnt.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            // needLoad is passed as the setter's needSave, so the first-update
                            // write targets the same EEP or non-EEP entry that was just read.
                            AIProtocol.SetMovingAverage(io, ref p2, averageCnt, needLoad);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        #endregion
        #region SetSensorOffset
        /// <summary>
        /// Clamps offset to a per-sensor range and writes it. The ASCII branch sends signed text,
        /// and the Modbus branch sends a scaled integer. sensor chooses the command name, the range
        /// and the scaling.
        /// </summary>
        public static Int16 SetSensorOffset(CIO io, ref CmdDebug p, double offset, SensorType sensor)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            // address holds the scaled offset for the Modbus write, not a register number.
            Int32 address = 0;
            // hasmore marks sensors that set their own range in the switch, so the general ±100
            // clamp below is skipped for them.
            bool hasmore = false;   //setTag
            p.cmdType = 11;

            switch (sensor)
            {
                case SensorType.Humidity:
                    p.cmdName = "SENSOR_HUMIDITY_OFFSET";
                    break;
                case SensorType.Temperature:
                    p.cmdName = "SENSOR_TEMPERATURE_OFFSET";
                    break;
                case SensorType.CO:
                    p.cmdName = "SENSOR_CO_OFFSET";
                    break;
                case SensorType.CO2:
                    p.cmdName = "SENSOR_CO2_OFFSET";
                    break;
                case SensorType.O2:
                    p.cmdName = "SENSOR_O2_OFFSET";
                    break;
                case SensorType.NH3:
                    p.cmdName = "SENSOR_NH3_OFFSET";
                    break;
                case SensorType.H2S:
                    p.cmdName = "SENSOR_H2S_OFFSET";
                    break;
                case SensorType.HCHO:
                    p.cmdName = "SENSOR_HCHO_OFFSET";
                    break;
                case SensorType.TVOC:
                    p.cmdName = "SENSOR_TVOC_OFFSET";
                    break;
                case SensorType.PM25:
                    p.cmdName = "SENSOR_PM25_OFFSET";
                    break;
                case SensorType.PM1:
                    p.cmdName = "SENSOR_PM1_OFFSET";
                    break;
                case SensorType.PM10:
                    p.cmdName = "SENSOR_PM10_OFFSET";
                    break;
                case SensorType.WinDirect:
                    p.cmdName = "WIND_DIRECT_OFFSET";
                    // Wind direction is held to -360..360: 400 becomes 360 and -500 becomes -360.
                    if (offset >= 360)
                        offset = 360;
                    if (offset < -360)
                        offset = -360;

                    hasmore = true;
                    break;
                case SensorType.WinSpeed:
                    p.cmdName = "WIND_SPEED_OFFSET";
                    break;
                case SensorType.RainInsensity:
                    p.cmdName = "RAIN_INTENSITY_OFFSET";
                    break;
                case SensorType.RainAmount:
                    p.cmdName = "ACCU_RAINFALL_OFFSET";
                    // Rain amount, ATM and Altitude share a -1000..1000 range. After scaling by 10
                    // below, this reaches at most ±10000.
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.ATM:
                    p.cmdName = "ATM_OFFSET";
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.Altitude:
                    p.cmdName = "ALTITUDE_OFFSET";
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.Lux:
                    p.cmdName = "SENSOR_LUX_OFFSET";
                    // Lux allows -10000..10000 and is written unscaled, which still fits in a
                    // 16-bit register.
                    if (offset >= 10000)
                        offset = 10000;
                    if (offset < -10000)
                        offset = -10000;

                    hasmore = true; 
                    break;
                // ParticleCnt sets no command name, so p.cmdName keeps whatever the caller's p
                // held. hasmore stays false, so the ±100 clamp applies.
                case SensorType.ParticleCnt:
                    break;
            }

            if (!hasmore)
            {
                // Every sensor without its own range is held to -100..100, including ParticleCnt
                // and any value not listed above.
                if (offset >= 100)
                    offset = 100;
                if (offset < -100)
                    offset = -100;
            }

            string offStr = string.Empty;
            switch (sensor)
            {
                case SensorType.Humidity:
                case SensorType.Temperature:
                case SensorType.O2:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    // Two decimals, scaled by 100 and truncated toward zero: -1.25 gives -125 and
                    // 2.5 gives 250. Zero and positive values get an explicit '+'; negative values
                    // get nothing added to Double2Str's text.
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 3, 2));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 3, 2));
                    }
                    address = (Int32)(offset * 100);
                    break;
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    // One decimal, scaled by 10: 12.5 gives 125 and -1000 gives -10000.
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 4, 1));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 4, 1));
                    }
                    address = (Int32)(offset * 10);
                    break;
                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.NH3:
                case SensorType.H2S:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                case SensorType.ParticleCnt:
                    // Whole-number sensors are not scaled, and the cast truncates toward zero, so
                    // 3.9 gives 3 and -3.9 gives -3 for the Modbus write.
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 5, 0));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 5, 0));
                    }
                    address = (Int32)offset;
                    break;
                // Lux uses a width of 6 for its text, and the integer is again the truncated
                // offset.
                case SensorType.Lux:
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 6, -1));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 6, -1));
                    }
                    address = (Int32)offset;
                    break;
            }

            //往下執行
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // Each sensor has its own letter code between the address and offStr.
                            // Temperature, for example, becomes @01TO followed by offStr for
                            // address 1.
                            switch (sensor)
                            {
                                case SensorType.Humidity:
                                    cmdA = String.Format("@{0:X2}HO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Temperature:
                                    cmdA = String.Format("@{0:X2}TO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.O2:
                                    cmdA = String.Format("@{0:X2}OO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.CO:
                                    cmdA = String.Format("@{0:X2}CO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.CO2:
                                    cmdA = String.Format("@{0:X2}C2{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.NH3:
                                    cmdA = String.Format("@{0:X2}NO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.H2S:
                                    cmdA = String.Format("@{0:X2}SO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.HCHO:
                                    cmdA = String.Format("@{0:X2}H2{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.TVOC:
                                    cmdA = String.Format("@{0:X2}VO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM25:
                                    cmdA = String.Format("@{0:X2}PO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM1:
                                    cmdA = String.Format("@{0:X2}P1O{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM10:
                                    cmdA = String.Format("@{0:X2}P10O{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.WinDirect:
                                    cmdA = String.Format("@{0:X2}WDO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.WinSpeed:
                                    cmdA = String.Format("@{0:X2}WSO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.RainInsensity:
                                    cmdA = String.Format("@{0:X2}PIO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.ATM:
                                    cmdA = String.Format("@{0:X2}PSO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.RainAmount:
                                    cmdA = String.Format("@{0:X2}PAO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Altitude:
                                    cmdA = String.Format("@{0:X2}AO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Lux:
                                    cmdA = String.Format("@{0:X2}LO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.ParticleCnt:
                                    break;
                            }

                        }
                        p.cmd = (cmdA);
                        // ParticleCnt leaves cmdA empty, so the ASCII branch returns 13 here,
                        // after p.cmd is already set to empty. The offline store and the device
                        // are both skipped.
                        if (cmdA == string.Empty) return 13;

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            String newCmd = string.Empty;

                            // The stored form drops '@' and the address, so for Temperature
                            // @01TO... becomes TO... .
                            newCmd = cmdA.Substring(3);

                            String cmdType = p.cmdName;
                            // cnt doubles as the SetCmd result. A negative value means no stored
                            // entry for this sensor's name, giving 15 when offline.
                            io.SetCmd(ref cnt, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                // A reply led by '!' counts as success. Anything else returns 12,
                                // and no data is parsed either way.
                                retCode = 12;
                            }
                            else
                            {
                                retCode = 0;
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    // Every range above keeps the scaled value within ±10000. Masking to the low
                    // 16 bits and casting to Int16 therefore loses nothing: -125 is written as the
                    // 16-bit pattern 0xFF83.
                    UInt16 callFunc = 6;

                    // On a failed lookup only a log entry is made. No fallback register is
                    // assigned, so the write uses whatever moduleModbusID holds after GetModbus.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, (Int16)(address & 0xFFFF));
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }
            return retCode;
        }
        #endregion
    }
}
