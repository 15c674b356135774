// AIProtocol: GetSimpleAI_AlarmConfig (AIProtocol.8.cs), ReadLCAI (AIProtocol.cs) and the display
// format members (070 AIProtocol.8.cs), which part 058 calls; those files stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        public static Int16 GetSimpleAI_AlarmConfig(CIO io, ref CmdDebug p, ref Int16 AlarmStatus, ref Int16 doVal, ref Int16 diVal)
        {
            // read receives the reply length from doModbusCmd, or the timeout value from
            // doDCONCmd. resultCode starts at 0, so a protocol value outside -1..3 matches no case
            // and is returned as 0 with the ref outputs unchanged.
            Int16 read = 0, responseTime = 0, resultCode = 0;
            int ID = -1;
            string Msg = string.Empty, CmdStr = string.Empty, PseudoCmd = string.Empty;
            // Indexed by AlarmStatus (0, 1, 2) to give the description text stored with the
            // offline command list.
            string[] AlarmModeStr = new string[3] { "Disable", "Momentary", "Latch" };
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            // Values -1 and 0 take the DCON ASCII path. Values 1 to 3 take the Modbus path.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        // BackName is the DCON request. It is only built for XN modules, so any
                        // other module type sends an empty command string.
                        string BackName = string.Empty;
                        string buf = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Address 0x05 formats as "@05DI".
                            BackName = string.Format("@{0:X2}DI",
                                    io.netAddress);
                        }
                        p.cmd = BackName;

                        // When an offline command list is kept, buf is filled with a reply built
                        // from the stored pseudo command. This lets the parsing below run without
                        // a device. If the module is online, the real reply at the doDCONCmd call
                        // overwrites buf.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ID = -1;
                            CmdStr = string.Empty;
                            // These three module IDs keep no stored alarm command. They always
                            // answer the offline case with a disabled-alarm reply.
                            if ((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2") || (io.module.ID == "iSN101"))
                            {
                                buf = "!0100000";
                                resultCode = Var.noErrorCode;
                            }
                            else
                            {
                                CmdStr = "SET_ALARM_STATUS";
                                PseudoCmd = io.GetCmd(CmdStr, ref ID);
                                // Code 15 marks a missing stored command. It then blocks the
                                // parsing below unless a live reply replaces it.
                                if ((PseudoCmd == string.Empty) || (ID < 0))
                                    resultCode = 15;
                                else
                                {
                                    char Adr = Convert.ToChar(Convert.ToByte(PseudoCmd.Substring(PseudoCmd.Length - 3, 2), 16));
                                    // A stored command becomes a reply with the mode digit at
                                    // index 3. A third character of "D" gives mode 0, any "M"
                                    // gives mode 1, and any "L" gives mode 2. For example,
                                    // "!0110000" later parses as AlarmStatus 1.
                                    if (PseudoCmd.Substring(2, 1) == "D")
                                        buf = "!0100000";
                                    else if (PseudoCmd.IndexOf("M") >= 0)
                                        buf = "!0110000";
                                    else if (PseudoCmd.IndexOf("L") >= 0)
                                        buf = "!0120000";
                                    resultCode = Var.noErrorCode;
                                }
                            }
                        }

                        // Offline modules keep the resultCode from the offline-list step. Online
                        // modules always take the live result.
                        if (!io.isOffline)
                            resultCode = io.doDCONCmd(p, ref read, BackName, ref buf, ref responseTime);

                        if (resultCode == Var.noErrorCode)
                        {
                            p.responseTime = responseTime;
                            p.rec = buf;
                            // Reply layout: '!', then two characters, then the mode digit at index
                            // 3, two hex DO digits at 4..5 and two hex DI digits at 6..7. For
                            // example, "!0120000" gives AlarmStatus 2, doVal 0 and diVal 0.
                            if (buf[0] == '!')
                            {
                                AlarmStatus = Convert.ToInt16(buf.Substring(3, 1), 16);
                                doVal = Convert.ToInt16(buf.Substring(4, 2), 16);
                                diVal = Convert.ToInt16(buf.Substring(6, 2), 16);
                                // The mode just read is written back into the offline command
                                // list. This keeps the stored command and its description in step
                                // with the device.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    ID = -1;
                                    CmdStr = string.Empty;
                                    if ((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2") || (io.module.ID == "iSN101"))
                                    {
                                    }
                                    else
                                    {
                                        CmdStr = "SET_ALARM_STATUS";
                                        PseudoCmd = io.GetCmd(CmdStr, ref ID);

                                        // Each stored string is one the check above maps back to
                                        // the same mode: "D" at index 2 for 0, "M" for 1, "L"
                                        // otherwise.
                                        if (AlarmStatus == 0)
                                            PseudoCmd = "40DA21F";
                                        else if (AlarmStatus == 1)
                                            PseudoCmd = "40EAM21F";
                                        else
                                            PseudoCmd = "40EAL21F";
                                        io.UpdateCmd(ref ID, CmdStr, PseudoCmd);

                                        Msg = AlarmModeStr[AlarmStatus];
                                        io.UpdateDescr(ref io, CmdStr, Msg);
                                    }
                                    resultCode = Var.noErrorCode;
                                }

                                resultCode = Var.noErrorCode;
                            }
                            else
                                resultCode = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // On the Modbus path, cmdType is -1, and cmdName is changed before each of
                        // the up to three reads. The table lookup and the log use cmdName.
                        p.cmdType = -1;

                        // Read DI
                        p.cmdName = "SIMPLE_AI_DI_STATUS";
                        // These are the defaults for the DI read: function 2 (read discrete
                        // inputs) at offset 0xA0. They are passed by reference to
                        // ModbusTable.GetModbus, and SubFun and Offset are then shared by the DO
                        // and alarm-mode reads that follow.
                        UInt16 SubFun = 2;
                        UInt16 Offset = 0xA0;
                        // DI is skipped for modules with no DI channels and for IDs containing
                        // "DL30".
                        if (io.module.diCh > 0 && io.module.ID.IndexOf("DL30") < 0)
                        {
                            // A false result means the module has no table entry for this read. In
                            // that case a raw frame is built by hand instead.
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");

                                // 特殊機種
                                if ((io.module.ID == "7002") || (io.module.ID == "2002")
                                    || ((io.module.ID.IndexOf("026")) >= 0)
                                    || (io.module.ID == "tAD4P2C2")
                                    || (io.module.ID == "XV308")
                                    || (io.module.ID == "XV310")  )
                                {
                                    // Frame fields are: address, function, start address high/low,
                                    // and quantity high/low. The listed modules start at 0x0020
                                    // and the rest at 0x0000. For example, address 1 with 8
                                    // channels gives "01 02 00 20 00 08".
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}",
                                        io.netAddress, SubFun, io.module.diCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}",
                                        io.netAddress, SubFun, io.module.diCh);
                                }
                                byte[] MCmd = Protocol.ModbusStrToByte(p.cmd);
                                byte[] RecBuf = new byte[1024];

                                resultCode = io.doModbusCmd(p, (Int16)MCmd.Length, MCmd,
                                    ref read, RecBuf, ref responseTime);

                                if (resultCode == Var.noErrorCode)
                                {
                                    // In a Modbus RTU reply, bytes 0..2 are address, function and
                                    // byte count. Index 3 is the first data byte, holding inputs
                                    // 0..7.
                                    diVal = RecBuf[3];
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                    resultCode = Var.noErrorCode;
                                }
                                else
                                {
                                    // The reply and time are still recorded on failure so the
                                    // debug record shows what came back.
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                }
                            }
                            else
                            {
                                byte[] Bkm = new byte[1];
                                // Reads diCh points from the table's function and offset into a
                                // one-byte buffer.
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, io.module.diCh, 1, Bkm);
                                if (resultCode == Var.noErrorCode)
                                {
                                    diVal = Bkm[0];
                                    resultCode = Var.noErrorCode;
                                }
                            }
                        }

                        // Read DO
                        if (io.module.doCh > 0)
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // For DO, the fallback always uses function 1 (read coils),
                                // whatever GetModbus left in SubFun.
                                SubFun = 1;
                                // 特殊機種
                                if ((io.module.ID == "7002") || (io.module.ID == "2002")
                                    || ((io.module.ID.IndexOf("026")) >= 0)
                                    || ((io.module.ID.IndexOf("DL30")) >= 0)
                                    || (io.module.ID == "tAD4P2C2")
                                    || (io.module.ID == "XV308")
                                    || (io.module.ID == "XV310")
                                    || (io.module.ID.IndexOf("CL21") >= 0)
                                    || (io.module.ID.IndexOf("CL203") >= 0))
                                {
                                    // The start-address choice is the reverse of the DI fallback.
                                    // The listed modules use 0x0000 and the others use 0x0020.
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}",
                                        io.netAddress, SubFun, io.module.doCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}",
                                        io.netAddress, SubFun, io.module.doCh);
                                }
                                byte[] MCmd = Protocol.ModbusStrToByte(p.cmd);
                                byte[] RecBuf = new byte[1024];

                                resultCode = io.doModbusCmd(p, (Int16)MCmd.Length, MCmd,
                                    ref read, RecBuf, ref responseTime);

                                if (resultCode == Var.noErrorCode)
                                {
                                    // As with DI, the first data byte after the byte count holds
                                    // outputs 0..7.
                                    doVal = RecBuf[3];
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                    resultCode = Var.noErrorCode;
                                }
                                else
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                }
                            }
                            else
                            {
                                byte[] Bkm = new byte[1];
                                // SubFun and Offset here are whatever the DO table lookup returned
                                // through its ref parameters.
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, io.module.doCh, 1, Bkm);
                                if (resultCode == Var.noErrorCode)
                                {
                                    doVal = Bkm[0];
                                    resultCode = Var.noErrorCode;
                                }
                            }
                        }

                        // Read Alarm Mode
                        // 126x has no alarm_mode coil
                        if ((io.module.ID.IndexOf("DL") < 0)
                            && (io.module.ID.IndexOf("CL")<0)
                            && (io.module.ID.IndexOf("XV") < 0)
                            )
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            // With no table entry the mode read is skipped. AlarmStatus then keeps
                            // the value it had, which may be the caller's.
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            else
                            {
                                byte[] Bkm = new byte[1];
                                byte[] BLock = new byte[2];
                                // Two coils are read into one byte. toBinary then splits it into
                                // BLock: a zero in the first element means mode 0 (Disable), a
                                // zero in the second means 1 (Momentary), and neither means 2
                                // (Latch).
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 2, 1, Bkm);
                                if (resultCode == Var.noErrorCode)
                                {
                                    Utility.toBinary(Bkm[0], 2, BLock);
                                    if (BLock[0] == 0)
                                        AlarmStatus = 0;
                                    else if (BLock[1] == 0)
                                        AlarmStatus = 1;
                                    else
                                        AlarmStatus = 2;
                                    resultCode = Var.noErrorCode;
                                }
                            }
                            p.cmdType = -1;
                            // The description is updated even when the lookup or read failed,
                            // using AlarmStatus as it stands.
                            Msg = AlarmModeStr[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", Msg);
                        }
                    }
                    break;
            }
            return resultCode;
        }

        public static short ReadLCAI(CIO io, ref CmdDebug p, short aiCh, float[] fArr)
        {
            // internalRet receives doDCONCmd's length/timeout output and is not read afterwards.
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            // A channel count of 1 selects the single-channel command name; any other count uses
            // the two-channel name.
            if (aiCh == 1)
            {
                p.cmdName = "LC101_AI";
            }
            else
            {
                p.cmdName = "LC102_AI";
            }
            // Protocol values below 1 use DCON and values of 1 or more use Modbus. The else-if
            // therefore covers every other value.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For XN modules the request is "#" plus the two-digit hex address, for
                    // example "#0A". Other module types send an empty command.
                    cmd = "#" + string.Format("{0:X2}", io.netAddress);

                }

                p.cmd = cmd;
                if (io.isOffline)
                {
                    // Offline modules return zeros for the requested channels without sending
                    // anything.
                    for (int i = 0; i < aiCh; i++)
                        fArr[i] = 0;
                    return Var.noErrorCode;
                }

                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != Var.noErrorCode)
                {
                    return iRet;
                }
                if (iRet == Var.noErrorCode)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A valid reply starts with '>'. Otherwise iRet becomes 12 and falls through
                    // to the final return.
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        if (aiCh == 1)
                        {
                            // One channel: everything after '>' is parsed with Var.provider. For
                            // example, ">+01.234" gives 1.234.
                            fArr[0] = Convert.ToSingle(rec.Substring(1), Var.provider);
                            iRet = Var.noErrorCode;
                        }
                        else
                        {
                            // Two channels: two fixed 7-character fields at positions 1 and 8. For
                            // example, ">+01.234+05.678" gives 1.234 and 5.678.
                            fArr[0] = Convert.ToSingle(rec.Substring(1, 7), Var.provider);
                            fArr[1] = Convert.ToSingle(rec.Substring(8, 7), Var.provider);
                            iRet = Var.noErrorCode;
                        }
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun4;
                // Channel registers are consecutive, starting at AIAddr + 0x20. Channel n is read
                // at that base plus n.
                ushort addr = (ushort)(Protocol.AIAddr + 0x20);
                short chIndex = 0;
                string recMsg = string.Empty;
                while (chIndex < aiCh)
                {
                    p.cmdName = Var.CHStr(chIndex) + "AI";
                    ushort value = 0;

                    // Each channel is a separate read. A failed channel leaves its fArr entry
                    // unchanged, and the method returns only the last channel's result.
                    iRet = ModFun.modReadInt(io, ref p, funCode, (ushort)(addr + chIndex), ref value);
                    if (iRet == Var.noErrorCode)
                    {
                        // The raw register value is divided by 1000. For example, 1234 becomes
                        // 1.234.
                        fArr[chIndex] = value / 1000f;
                        // HexBytes is set to 2 only for channels read successfully.
                        io.module.aiPattern[chIndex].HexBytes = 2;

                    }
                    chIndex++;
                }
            }
            return iRet;
        }

        /// <summary>
        /// CF receives the format code. On success the return is SysLib's NO_ERR, and a reply
        /// without '!' gives ERR_RECSTR_ERR.
        /// </summary>
        public static short GetDisplayFormat(CIO io, ref CmdDebug p, ref short CF)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;
            string cmd, rec;
            short protocolType;

            int cmdIndex = -1;
            string originalCmd = string.Empty;
            string updatedCmd = string.Empty;

            returnCode = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";

            protocolType = io.useProtocol;
            if (protocolType < 1)
            {
                #region DCON
                cmd = string.Empty;
                rec = string.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For XN modules the request is "~" plus the hex address plus "D", for example
                    // "~01D".
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                else
                { }

                //存入OP Box的Command
                p.cmd = cmd;

                #region Log offline command
                // With an offline command list, rec is filled with a reply rebuilt from the stored
                // TEMPERATURE_FORMAT command. A live reply replaces it when online.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    originalCmd = io.GetCmd("TEMPERATURE_FORMAT", ref cmdIndex);
                    if (originalCmd == string.Empty || cmdIndex < 0)
                        returnCode = 15;
                    else
                    {//轉Hex碼
                        // The first reply character comes from the hex pair just before the stored
                        // command's last character. It is followed by the two-digit address and
                        // the format digit.
                        string preStr = Convert.ToChar(Convert.ToByte(originalCmd.Substring(originalCmd.Length - 3, 2), 16)).ToString();
                        string suffix = string.Empty;

                        // A fourth character of "C" gives digit "0"; anything else gives "1". For
                        // example, address 0x01 with "C" builds a reply whose Substring(3) is "0".
                        if (originalCmd.Substring(3, 1) == "C")
                            suffix = "0";
                        else
                            suffix = "1";

                        rec = string.Format("{0}{1:X2}{2}", preStr, io.netAddress, suffix);
                        returnCode = 0;
                    }
                }
                #endregion                                
                if (!io.isOffline)//Connect to real device
                {
                    returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                }

                if (returnCode == 0)
                {
                    p.responseTime = responseTime_ms;
                    p.rec = rec;

                    // A valid reply starts with '!'. The hex digit at index 3 is the format code,
                    // so "!011" gives CF = 1.
                    if (rec[0] == '!')
                    {
                        CF = Convert.ToInt16(rec.Substring(3, 1), 16);

                        #region Update command descript for CH0~CH1
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIndex = -1;
                            originalCmd = io.GetCmd("TEMPERATURE_FORMAT", ref cmdIndex);

                            // Everything from index 3 on is compared with "0". Only an exact "0"
                            // is stored as Celsius; anything else is stored as Fahrenheit.
                            string tmpStr = rec.Substring(3);
                            if (tmpStr == "0")
                            {
                                // Stores the command form whose fourth character the offline step
                                // above reads back as "C".
                                originalCmd = "7EDC21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Celsius");
                            }
                            else
                            {
                                originalCmd = "7EDF21F";
                                io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Fahrenheit");
                            }
                            updatedCmd = io.UpdateCmd(ref cmdIndex, "TEMPERATURE_FORMAT", originalCmd);
                        }
                        #endregion

                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    else
                        returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                }

                #endregion
            }
            else
            {
                #region ModbusTCP
                byte[] cmdAns = new byte[1];
                // 266 is 0x010A, matching the "01 0A" start address in the fallback frame.
                // tmpFrame_id is the function code, with 1 meaning read coils. Both are passed by
                // reference to GetModbusCmd.
                ushort frame_id = 266;
                ushort tmpFrame_id = 1;
                string tmpStr = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref tmpFrame_id, ref frame_id))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback reads one coil at 0x010A. For example, address 2 gives "02 01
                    // 01 0A 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} 01 0A 00 01", io.netAddress, tmpFrame_id);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] cmdAns1 = new byte[1024];
                    returnCode = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                                                 ref TimeOut_ms, cmdAns1, ref responseTime_ms);
                    if (returnCode == 0)
                    {
                        // Index 3 is the first data byte of the Modbus reply, after address,
                        // function and byte count.
                        CF = cmdAns1[3];
                        p.responseTime = responseTime_ms;
                        p.rec = Protocol.ModbusByteToStr(cmdAns1, TimeOut_ms);
                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    else
                    {
                        p.responseTime = responseTime_ms;
                        p.rec = Protocol.ModbusByteToStr(cmdAns1, TimeOut_ms);
                    }

                }
                else
                {
                    // The table path reads one coil at the looked-up function and address.
                    returnCode = ModFun.modReadCoils(io, ref p, tmpFrame_id, frame_id, 1, 1, cmdAns);
                    if (returnCode == 0)
                        CF = cmdAns[0];
                }
                // The description is written even after a failed read, using whatever CF held.
                if (io.module.ID == "tTH8")
                {//20160905時控送進來的格式不用Reverse
                    if (CF == 0)
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    else
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
                else
                {
                    // For other modules, a code of 1 means Fahrenheit; for tTH8 above it is 0.
                    if (CF == 1)
                        io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                    else
                        io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
                #endregion
            }
            return returnCode;
        }

        /// <summary>
        /// CF is sent as given on DCON. On Modbus only "F" is tested, and any other string selects
        /// the Celsius coil state.
        /// </summary>
        public static short SetDisplayFormat(CIO io, ref CmdDebug p, string CF)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;
            string cmd, rec;
            short Protocol;

            returnCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";

            Protocol = io.useProtocol;
            switch (Protocol)
            {
                case -1:
                case 0:
                    #region DCON
                    // For non-XN modules nothing is sent and returnCode stays 0.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        cmd = string.Empty;
                        rec = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Address 0x01 with CF "C" gives "~01DC".
                            cmd = string.Format("~{0:X2}D{1}", io.netAddress, CF);
                        }
                        else
                        { }

                        p.cmd = cmd;

                        #region Log offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;
                            // Everything after "~" and the address is stored: "DC" in the example.
                            // The first-character key is the hex of '~', which is "7E".
                            string tmpCmd = cmd.Substring(3);
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "TEMPERATURE_FORMAT", tmpCmd, ref rec);

                            // A negative index means the command could not be stored, which gives
                            // code 15. A live reply on an online module then overrides this.
                            if (cmdIndex < 0)
                                returnCode = 15;
                            else
                                returnCode = 0;
                        }
                        #endregion

                        if (!io.isOffline)
                        {// Real device on line

                            returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime_ms;
                            p.rec = rec;

                            // Any reply not starting with '!' is reported as ERR_RECSTR_ERR.
                            if (rec[0] != '!')
                            {
                                returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_RECSTR_ERR;
                            }
                        }
                    }
                    #endregion
                    break;

                case 1:
                case 2:
                case 3:
                    #region ModbusTCP
                    ushort frame_id = 266;
                    byte[] cmdAns = new byte[1];
                    ushort offset;
                    string tmpStr = string.Empty;

                    // offset defaults to 0x05 and frame_id to 266 (0x010A). Both are passed by
                    // reference to GetModbusCmd. When it reports no support, the write still goes
                    // ahead at frame_id.
                    offset = 0x05;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref frame_id))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // Modules whose moduleDLL contains "UI_Thermistor" use the opposite coil
                    // sense: "F" writes false. All others write true for "F".
                    if (io.module.moduleDLL.IndexOf("UI_Thermistor") >= 0)
                    {
                        if (CF == "F")
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, false);
                        else
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);
                    }
                    else
                    {
                        if (CF == "F")
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, true);
                        else
                            returnCode = ModFun.modWriteSingleCoil(io, ref p, frame_id, false);
                    }
                    
                    if (returnCode == 0)
                    {
                        returnCode = (short)SysLib.eTYPE_ERRCODE.NO_ERR;
                    }
                    #endregion
                    break;

                default:
                    // Protocol values outside -1..3 are reported as an unknown command.
                    returnCode = (short)SysLib.eTYPE_ERRCODE.ERR_CMD_NOT_EXISTS;
                    break;
            }
            return returnCode;
        }

    }
}
