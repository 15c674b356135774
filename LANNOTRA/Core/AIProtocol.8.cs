/*
 * Builds, sends and decodes analog-input alarm commands for an I/O module. It picks one of two
 * paths from io.useProtocol: an ASCII "@"-prefixed command path for -1 or 0, and a Modbus coil
 * path for 1 to 3. On the ASCII path, when the module keeps an offline command list, the command
 * is first stored or looked up there, and it is sent to the device only when io.isOffline is
 * false. On the Modbus path, ModbusTable.GetModbus resolves function and address from the command
 * name held in p.cmdName, and hard-coded addresses per module ID fill in when the lookup fails.
 * Every method writes its command name, raw command, reply and response time into the caller's
 * CmdDebug and returns an Int16 status code.
 */
using System;
using System.Net.Sockets;

using LANNOTRA;

namespace LANNOTRA 
{
    /// <summary>
    /// Static helpers with no fields. Calls share state only through the CIO object (offline
    /// command list, descriptions) and the CmdDebug record passed by reference.
    /// </summary>
    public static class AIProtocol
    {
        /// <summary>
        /// Enables one channel's alarm and sets latch ("L") or momentary. The ASCII path copies
        /// alarmType into the command as given; the Modbus path treats any value other than "L" as
        /// momentary. The ASCII branch acts only when moduleType is -1. The switch has no default,
        /// so other protocol values return 0 without sending anything.
        /// </summary>
        public static Int16 EnableAI_ChAlarmMode(CIO io, ref CmdDebug p, Int16 chIndex, string alarmType)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        if (io.module.moduleType == -1)
                        {
                            string BackName = string.Empty;
                            string buf = string.Empty;
                            if (io.module.moduleType == -1)
                            {
                                // Modules with more than 16 AI channels take a two-digit hex
                                // channel, others one digit. Example: netAddress 1, alarmType "L",
                                // chIndex 3 gives "@01EALC03" or "@01EALC3".
                                if (io.module.aiCh > 16)
                                {
                                    BackName = string.Format("@{0:X2}EA{1}C{2:X2}", io.netAddress, alarmType, chIndex);
                                }
                                else
                                {
                                    BackName = string.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex);
                                }
                            }
                            p.cmd = BackName;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int iRev = -1;
                                // Substring(3) drops "@" and the two address digits, so "@01EALC3"
                                // is stored as "EALC3". The first SetCmd argument is the hex code
                                // of the leading '@', which is "40". The entry is keyed
                                // "CH3_ALARM_MODE" for channel 3.
                                string PseudoStr = BackName.Substring(3);
                                io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", PseudoStr, ref buf);
                                // Code 15 marks a failed store. It survives only when offline,
                                // because an online doDCONCmd call overwrites resultCode.
                                if (iRev < 0)
                                    resultCode = 15;
                                else
                                    resultCode = ErrorCode.Success;
                            }

                            // Online, the device reply replaces buf and resultCode from the
                            // offline step, including a 15.
                            if (!io.isOffline)
                                resultCode = io.doDCONCmd(p, ref read, p.cmd, ref buf, ref responseTime);

                            // A successful exchange still fails with 12 unless the reply starts
                            // with '!'. When offline, buf holds whatever SetCmd returned.
                            if (resultCode == ErrorCode.Success)
                            {
                                p.responseTime = responseTime;
                                p.rec = buf;
                                if (buf[0] != '!')
                                    resultCode = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // 啟動 32~39  AI AlarmMode Enable(Y/N)
                        UInt16 Offset = (UInt16)(320 + chIndex);
                        UInt16 SubFun = 0;
                        string Msg = string.Empty;
                        p.cmdType = 11;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        // The enable-coil address defaults to 320 + channel, so channel 2 gives
                        // 322. On a table hit, GetModbus supplies SubFun and Offset through ref.
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Reassigned so the default address is used whatever the failed lookup
                            // left in Offset.
                            Offset = (UInt16)(320 + chIndex);
                        }
                        // This result is overwritten by the mode write below. The returned code
                        // therefore reflects only the mode coil write.
                        resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);
                        // 設定AI的Alarm  (1:Latch 0:Momentary)
                        p.cmdType = 11;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The mode-coil default is 336 + channel, so channel 2 gives 338. A
                            // successful lookup here starts from the SubFun and Offset the enable
                            // lookup left.
                            Offset = (UInt16)(336 + chIndex);
                        }
                        // Only exactly "L" writes the coil on (latch); any other string writes it
                        // off.
                        if (alarmType == "L")
                            resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);
                        else  // "M"
                            resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, false);
                    }
                    break;
            }
            return resultCode;
        }

        /// <summary>
        /// Reads one channel's alarm mode into AlarmMode as an index into AlarmModeStr: 0 Disable,
        /// 1 Momentary, 2 Latch. On the ASCII path with an offline list it also rewrites the stored
        /// command and its description so they match the device.
        /// </summary>
        public static Int16 GetAI_ChAlarmMode(CIO io, ref CmdDebug p, Int16 chIndex, ref Int16 AlarmMode)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            int ID = 10;
            string Msg = string.Empty;
            string[] AlarmModeStr = new string[3] { "Disable", "Momentary", "Latch" };
            string CmdStr = string.Empty;
            string PseudoCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string BackName = string.Empty;
                        string buf = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            if (io.module.aiCh > 16)
                            {
                                // Example: netAddress 1, chIndex 3 gives "@01RAC03" with more than
                                // 16 channels, else "@01RAC3".
                                BackName = string.Format("@{0:X2}RAC{1:X2}", io.netAddress, chIndex);
                            }
                            else
                            {
                                BackName = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                            }
                        }


                        p.cmd = BackName;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ID = -1;
                            CmdStr = string.Empty;
                            CmdStr = "CH" + chIndex.ToString() + "_ALARM_MODE";
                            PseudoCmd = io.GetCmd(CmdStr, ref ID);
                            if ((PseudoCmd == string.Empty) || (ID < 0))
                                resultCode = 15;
                            else
                            {
                                // With the offline list, a reply is synthesized from the stored
                                // command. A "D" at index 2 gives "!010", otherwise an "M" gives
                                // "!011", otherwise an "L" gives "!012". If none matches, buf
                                // stays empty.
                                char Adr = Convert.ToChar(Convert.ToByte(PseudoCmd.Substring(PseudoCmd.Length - 3, 2), 16));
                                if (PseudoCmd.Substring(2, 1) == "D")
                                    buf = "!010";
                                else if (PseudoCmd.IndexOf("M") >= 0)
                                    buf = "!011";
                                else if (PseudoCmd.IndexOf("L") >= 0)
                                    buf = "!012";
                                resultCode = ErrorCode.Success;
                            }
                            // Any outcome of the offline step other than 15 is treated as success.
                            if (resultCode != 15)
                                resultCode = ErrorCode.Success;
                        }
                        if (!io.isOffline)
                            resultCode = io.doDCONCmd(p, ref read, BackName, ref buf, ref responseTime);


                        if (resultCode == ErrorCode.Success)
                        {
                            p.responseTime = responseTime;
                            p.rec = buf;
                            if (buf[0] == '!')
                            {
                                // The mode is the single hex digit at index 3, so "!012" gives 2,
                                // which is Latch.
                                AlarmMode = Convert.ToInt16(buf.Substring(3, 1), 16);
                                // update Cmd
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    ID = -1;
                                    CmdStr = string.Empty;
                                    CmdStr = "CH" + chIndex.ToString() + "_ALARM_MODE";
                                    PseudoCmd = io.GetCmd(CmdStr, ref ID);
                                    // Rebuilds the stored command from the mode just read, so the
                                    // offline list mirrors the device. Example: chIndex 3 with
                                    // mode 1 gives "40EAMC321F". ID comes from GetCmd and tells
                                    // UpdateCmd which entry to replace.
                                    if (AlarmMode == 0)
                                        PseudoCmd = "40DAC" + chIndex.ToString() + "21F";
                                    else if (AlarmMode == 1)
                                        PseudoCmd = "40EAMC" + chIndex.ToString() + "21F";
                                    else
                                        PseudoCmd = "40EALC" + chIndex.ToString() + "21F";
                                    io.UpdateCmd(ref ID, CmdStr, PseudoCmd);

                                    // AlarmMode indexes the three-entry name table to produce the
                                    // description stored under the same key.
                                    Msg = AlarmModeStr[AlarmMode];
                                    io.UpdateDescr(ref io, CmdStr, Msg);
                                    resultCode = 0;
                                }

                                resultCode = ErrorCode.Success;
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
                        // The Modbus read first checks the channel's enable coil, defaulting to
                        // address 320 + channel with function 1. Unlike the enable method, a
                        // failed lookup does not restore the default, so the read uses whatever
                        // Offset holds.
                        Int16 value = 0;
                        // 啟動 32~39  AI Alarm_Mode Enable(Y/N)
                        p.cmdType = 10;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        UInt16 SubFun = 1;
                        UInt16 Offset = (UInt16)(320 + chIndex);
                        byte[] Bkm = new byte[2];
                        String PseudoStr = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // Reads one coil into Bkm. If the read fails, value stays 0 and the
                        // channel is treated as disabled below.
                        resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 1, 1, Bkm);

                        if (resultCode == ErrorCode.Success)
                            value = Bkm[0];
                        // value (0 or 1) indexes Var.checksumStr for the enable-status
                        // description.
                        Msg = Var.checksumStr[value];
                        io.UpdateDescr(ref io, p.cmdName, Msg);
                        // 設定AI的Alarm  (coil 1:Latch 0:Momentary)
                        if (value == 0)
                        {
                            // A disabled channel reports mode 0 and clears the mode description.
                            // The enable read's resultCode is returned, so a failed read still
                            // surfaces its code while AlarmMode is 0.
                            p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                            AlarmMode = 0;
                            Msg = "";
                            io.UpdateDescr(ref io, p.cmdName, Msg);
                        }
                        else
                        {
                            p.cmdType = 10;
                            p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                            SubFun = 1;
                            // The mode coil is 336 + channel by default, so channel 2 gives 338.
                            Offset = (UInt16)(336 + chIndex);
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 1, 1, Bkm);
                            if (resultCode != ErrorCode.Success)
                                return resultCode;
                            // The coil is shifted up by one to fit the name table: off becomes 1
                            // (Momentary) and on becomes 2 (Latch).
                            AlarmMode = (Int16)(Bkm[0] + 1);
                            Msg = AlarmModeStr[AlarmMode];
                            io.UpdateDescr(ref io, p.cmdName, Msg);
                            resultCode = ErrorCode.Success;
                        }
                        
                    }
                    break;
                default:
                    // 13 is returned for protocol values outside -1 to 3.
                    resultCode = 13;
                    break;
            }
            return resultCode;
        }

        /// <summary>
        /// Disables alarms. hilo -1 means no side is named, 0 means low, and any other value means
        /// high. chIndex -1 means the whole module. Example: chIndex 2 with hilo 1 names the
        /// command Var.CHStr(2) + Var.HiLoStr[1] + "DISABLE_AI_ALARM".
        /// </summary>
        public static Int16 DisableAI_Alarm(CIO io, ref CmdDebug p, Int16 hilo, Int16 chIndex)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            p.cmdType = 11;
            if (hilo == -1)
            {
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + "DISABLE_AI_ALARM";
                else
                    p.cmdName = "DISABLE_AI_ALARM";
            }
            else
            {
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
                else
                    p.cmdName = Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
            }
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        if (io.module.moduleType == -1)
                        {
                            string BackName = string.Empty;
                            string buf = string.Empty;
                            if (io.module.moduleType == -1)
                            {
                                // chIndex -1 sends "@01DA" for address 1 and ignores hilo. A
                                // channel gives "@01DLC2" when hilo is 0 and "@01DHC2" for any
                                // other hilo, including -1.
                                if (chIndex == -1)
                                {
                                    BackName = string.Format("@{0:X2}DA",
                                        io.netAddress);
                                }
                                else
                                {
                                    if (hilo == 0)
                                    {
                                        BackName = string.Format("@{0:X2}DLC{1:X1}", io.netAddress, chIndex);
                                    }
                                    else
                                    {
                                        BackName = string.Format("@{0:X2}DHC{1:X1}", io.netAddress, chIndex);
                                    }
                                }
                            }
                            p.cmd = BackName;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int iRev = -1;
                                string CmdStr = string.Empty;
                                string PseudoStr = BackName.Substring(3);
                                // The module-wide disable is stored under "SET_ALARM_STATUS", the
                                // same key EnableSimpleAI_Alarm writes and GetSimpleAI_AlarmConfig
                                // reads and rewrites. p.cmdName is switched to a list-side name.
                                if (chIndex == -1)
                                {
                                    io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), "SET_ALARM_STATUS", PseudoStr, ref buf);
                                    p.cmdName = "ALARM_STATUS";
                                }
                                else
                                {
                                    // Per-channel disables go under CH{n}_LOW_ALARM when hilo is
                                    // 0, and under CH{n}_HIGH_ALARM otherwise, including hilo -1.
                                    if (hilo == 0)
                                    {
                                        CmdStr = string.Format("CH{0}_LOW_ALARM", chIndex);
                                    }
                                    else
                                    {
                                        CmdStr = string.Format("CH{0}_HIGH_ALARM", chIndex);
                                    }
                                    io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), CmdStr, PseudoStr, ref buf);
                                    p.cmdName = CmdStr;
                                }
                                if (iRev < 0)
                                    resultCode = 15;
                                else
                                    resultCode = ErrorCode.Success;
                            }


                            if (!io.isOffline)
                                resultCode = io.doDCONCmd(p, ref read, p.cmd, ref buf, ref responseTime);


                            if (resultCode == ErrorCode.Success)
                            {
                                p.responseTime = responseTime;
                                p.rec = buf;
                                if (buf[0] != '!')
                                    resultCode = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // Starts from function 5 and address 0. The command name is rebuilt with
                        // "AI_ALARM_ENABLE_STATUS" so the table lookup finds the enable coil
                        // rather than a disable entry.
                        UInt16 SubFun = 5;
                        UInt16 Offset = 0;
                        string Msg = string.Empty;
                        if (hilo == -1)
                        {
                            if (chIndex != -1)
                                p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                            else
                                p.cmdName = "AI_ALARM_ENABLE_STATUS";
                        }
                        else
                        {
                            if (chIndex != -1)
                                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "AI_ALARM_ENABLE_STATUS";
                            else
                                p.cmdName = Var.HiLoStr[hilo] + "AI_ALARM_ENABLE_STATUS";
                        }
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Fallback addresses when the table has no entry. Module 7005 uses 328
                            // + channel for low and 320 + channel otherwise. Z2026 and ZT-2026 use
                            // 608 + channel for low and 576 + channel otherwise. Every other
                            // module uses the fixed address 261.
                            if (io.module.ID == "7005")
                            {
                                if (hilo == 0)
                                    Offset = (UInt16)(328 + chIndex);
                                else
                                    Offset = (UInt16)(320 + chIndex);
                            }
                            else if ((io.module.ID == "Z2026")|| (io.module.ID == "ZT-2026"))
                            {
                                if (hilo == 0)
                                    Offset = (UInt16)(608 + chIndex);
                                else
                                    Offset = (UInt16)(576 + chIndex);
                            }
                            else
                            {
                                Offset = 261;
                            }
                            // Hand-builds a write-coil frame with value 00 00 (off), splitting the
                            // address into high and low bytes. Example: netAddress 1, SubFun 5,
                            // Offset 330 gives "01 05 01 4A 00 00".
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00",
                                io.netAddress, SubFun, Offset / 0x0100, Offset % 0x0100);
                            byte[] MCmd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] RecBuf = new byte[1024];

                            // The reply bytes and time are recorded on both success and failure,
                            // so p always shows what came back.
                            resultCode = io.doModbusCmd(p, (Int16)MCmd.Length, MCmd,
                                ref read, RecBuf, ref responseTime);

                            if (resultCode == ErrorCode.Success)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                resultCode = ErrorCode.Success;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                            }
                        }
                        else
                        {
                            // On a table hit, the coil is written off through ModFun instead of a
                            // hand-built frame.
                            resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, false);
                            if (resultCode == ErrorCode.Success)
                                resultCode = ErrorCode.Success;
                        }   
                    }
                    break;
                default:
                    resultCode = 13;
                    break;
            }
            return resultCode;
        }

        public static Int16 EnableSimpleAI_Alarm(CIO io, ref CmdDebug p, string alarmType)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            p.cmdType = 11;
            p.cmdName = "ENABLE_AI_ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        if (io.module.moduleType == -1)
                        {
                            string BackName = string.Empty;
                            string buf = string.Empty;
                            if (io.module.moduleType == -1)
                            {
                                BackName = string.Format("@{0:X2}EA{1}", io.netAddress, alarmType);
                            }
                            p.cmd = BackName;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int iRev = -1;
                                string PseudoStr = BackName.Substring(3);
                                // Stored under "SET_ALARM_STATUS", the key GetSimpleAI_AlarmConfig
                                // later reads and rewrites.
                                io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), "SET_ALARM_STATUS", PseudoStr, ref buf);
                                if (iRev < 0)
                                    resultCode = 15;
                                else
                                    resultCode = ErrorCode.Success;

                                p.cmdName = "ALARM_STATUS";
                            }

                            if (!io.isOffline)
                                resultCode = io.doDCONCmd(p, ref read, p.cmd, ref buf, ref responseTime);

                            if (resultCode == ErrorCode.Success)
                            {
                                p.responseTime = responseTime;
                                p.rec = buf;
                                if (buf[0] != '!')
                                    resultCode = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // If the enable-coil lookup fails, the defaults function 15 and address
                        // 261 stay in place. The mode lookup below then starts from whatever the
                        // enable lookup left.
                        UInt16 SubFun = 15;
                        UInt16 Offset = 261;
                        p.cmdName = "AI_ALARM_ENABLE_STATUS";
                        string Msg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);

                        // 設定AI的Alarm  (1:Latch 0:Momentary)
                        p.cmdName = "AI_ALARM_MODE";
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // With no mode coil in the table, the method stops after enabling and
                            // returns the enable write's code.
                            return resultCode;
                        }
                        if (alarmType == "L")
                            resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);
                        else  // "M"
                            resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, false);
                    }
                    break;
                default:
                    resultCode = 13;
                    break;
            }
            return resultCode;
        }

        /// <summary>
        /// Reads the module-wide alarm status (0 Disable, 1 Momentary, 2 Latch) plus DO and DI bit
        /// values. An output keeps the caller's value whenever its part is skipped or fails.
        /// </summary>
        public static Int16 GetSimpleAI_AlarmConfig(CIO io, ref CmdDebug p, ref Int16 AlarmStatus, ref Int16 doVal, ref Int16 diVal)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            int ID = -1;
            string Msg = string.Empty, CmdStr = string.Empty, PseudoCmd = string.Empty;
            string[] AlarmModeStr = new string[3] { "Disable", "Momentary", "Latch" };
            p.cmdType = 10;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string BackName = string.Empty;
                        string buf = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            BackName = string.Format("@{0:X2}DI",
                                    io.netAddress);
                        }
                        p.cmd = BackName;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ID = -1;
                            CmdStr = string.Empty;
                            // These three module IDs get a fixed offline reply of "!0100000",
                            // meaning status 0 with DO and DI 0. Their stored command is never
                            // looked up or rewritten.
                            if ((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2") || (io.module.ID == "iSN101"))
                            {
                                buf = "!0100000";
                                resultCode = ErrorCode.Success;
                            }
                            else
                            {
                                CmdStr = "SET_ALARM_STATUS";
                                PseudoCmd = io.GetCmd(CmdStr, ref ID);
                                if ((PseudoCmd == string.Empty) || (ID < 0))
                                    resultCode = 15;
                                else
                                {
                                    char Adr = Convert.ToChar(Convert.ToByte(PseudoCmd.Substring(PseudoCmd.Length - 3, 2), 16));
                                    // Uses the same mapping as the per-channel read, padded with
                                    // "0000" so the DO and DI fields parse as 0.
                                    if (PseudoCmd.Substring(2, 1) == "D")
                                        buf = "!0100000";
                                    else if (PseudoCmd.IndexOf("M") >= 0)
                                        buf = "!0110000";
                                    else if (PseudoCmd.IndexOf("L") >= 0)
                                        buf = "!0120000";
                                    resultCode = ErrorCode.Success;
                                }
                            }

                            if (resultCode != 15)
                                resultCode = ErrorCode.Success;
                        }

                        if (!io.isOffline)
                            resultCode = io.doDCONCmd(p, ref read, BackName, ref buf, ref responseTime);

                        if (resultCode == ErrorCode.Success)
                        {
                            p.responseTime = responseTime;
                            p.rec = buf;
                            if (buf[0] == '!')
                            {
                                // Fields are fixed-position hex: status at index 3, DO at 4 to 5,
                                // DI at 6 to 7. Example: "!0110F03" gives status 1, doVal 15,
                                // diVal 3.
                                AlarmStatus = Convert.ToInt16(buf.Substring(3, 1), 16);
                                doVal = Convert.ToInt16(buf.Substring(4, 2), 16);
                                diVal = Convert.ToInt16(buf.Substring(6, 2), 16);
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

                                        // Replaces the stored command with one of three fixed
                                        // strings chosen by the status just read, keeping the
                                        // offline list in step with the device.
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
                                    resultCode = ErrorCode.Success;
                                }

                                resultCode = ErrorCode.Success;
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
                        // All three Modbus reads are tagged with cmdType -1.
                        p.cmdType = -1;

                        // Read DI
                        p.cmdName = "SIMPLE_AI_DI_STATUS";
                        // The DI read defaults to function 2 at address 0xA0 for the lookup. It is
                        // skipped when the module has no DI channels or its ID contains "DL30".
                        UInt16 SubFun = 2;
                        UInt16 Offset = 0xA0;
                        if (io.module.diCh > 0 && io.module.ID.IndexOf("DL30") < 0)
                        {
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
                                    // The fallback frame reads diCh inputs starting at 0x0020 for
                                    // the listed models (and any ID containing "026"), and at 0
                                    // otherwise. Example: address 1 with 4 inputs gives "01 02 00
                                    // 20 00 04".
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

                                if (resultCode == ErrorCode.Success)
                                {
                                    // Only the byte at index 3 is taken, so at most eight input
                                    // bits reach diVal.
                                    diVal = RecBuf[3];
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                    resultCode = ErrorCode.Success;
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
                                // On a table hit, diCh inputs are read into a one-byte buffer
                                // whose value becomes diVal.
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, io.module.diCh, 1, Bkm);
                                if (resultCode == ErrorCode.Success)
                                {
                                    diVal = Bkm[0];
                                    resultCode = ErrorCode.Success;
                                }
                            }
                        }

                        // Read DO
                        if (io.module.doCh > 0)
                        {
                            // The DO lookup starts from the SubFun and Offset the DI step left, or
                            // 2 and 0xA0 if DI was skipped. The fallback uses function 1 with the
                            // start address rule reversed from DI: listed models (plus DL30, CL21
                            // and CL203) start at 0, others at 0x20.
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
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

                                if (resultCode == ErrorCode.Success)
                                {
                                    // As with DI, a single data byte at index 3 becomes doVal.
                                    doVal = RecBuf[3];
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(RecBuf, read);
                                    resultCode = ErrorCode.Success;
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
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, io.module.doCh, 1, Bkm);
                                if (resultCode == ErrorCode.Success)
                                {
                                    doVal = Bkm[0];
                                    resultCode = ErrorCode.Success;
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
                            // Reads two coils and splits Bkm[0] into BLock with toBinary. A zero
                            // first bit gives 0 (Disable), otherwise a zero second bit gives 1
                            // (Momentary), otherwise 2 (Latch). The lookup starts from the SubFun
                            // and Offset left by the earlier steps.
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            else
                            {
                                byte[] Bkm = new byte[1];
                                byte[] BLock = new byte[2];
                                resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 2, 1, Bkm);
                                if (resultCode == ErrorCode.Success)
                                {
                                    Utility.toBinary(Bkm[0], 2, BLock);
                                    if (BLock[0] == 0)
                                        AlarmStatus = 0;
                                    else if (BLock[1] == 0)
                                        AlarmStatus = 1;
                                    else
                                        AlarmStatus = 2;
                                    resultCode = ErrorCode.Success;
                                }
                            }
                            // The description is written even when the lookup or read failed,
                            // using AlarmStatus as it stands, which may be the caller's input
                            // value.
                            p.cmdType = -1;
                            Msg = AlarmModeStr[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", Msg);
                        }
                    }
                    break;
            }
            // resultCode is from the last step that ran, so a later success can mask an earlier
            // failure on the Modbus path.
            return resultCode;
        }
    }
}
