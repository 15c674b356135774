// AIProtocol: AI alarm mode, enable and disable (AIAlarmCtrl); brought in from AIProtocol.8.cs and AIProtocol.7.2.cs. DisableAI_Alarm stands in AIProtocol.MultiAlarm.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Sets one channel's alarm to latch or momentary. DCON puts alarmType straight into the
        /// command, and Modbus compares it with "L". Returns 0 on success. useProtocol values
        /// outside -1 to 3 match no case, so they also return 0.
        /// </summary>
        public static Int16 EnableAI_ChAlarmMode(CIO io, ref CmdDebug p, Int16 chIndex, string alarmType)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        // Only XN modules get a DCON command here; any other module type skips the
                        // block and returns 0.
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            string BackName = string.Empty;
                            string buf = string.Empty;
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                // Modules with more than 16 AI channels use two hex digits for the
                                // channel. Example: netAddress 1, alarmType "L", chIndex 5 gives
                                // "@01EALC5", or "@01EALC05" when aiCh is 24.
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

                            // With an offline command list, the command is stored under
                            // "CH<n>_ALARM_MODE", the key GetAI_ChAlarmMode reads back. PseudoStr
                            // drops the '@' and the two address digits, so "@01EALC5" becomes
                            // "EALC5". The first argument is the hex code of '@', "40". A failed
                            // store gives result 15.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int iRev = -1;
                                string PseudoStr = BackName.Substring(3);
                                io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", PseudoStr, ref buf);
                                if (iRev < 0)
                                    resultCode = 15;
                                else
                                    resultCode = 0;
                            }

                            // Online, the module's result replaces the offline one, so a failed
                            // store is not reported once the command goes out.
                            if (!io.isOffline)
                                resultCode = io.doDCONCmd(p, ref read, p.cmd, ref buf, ref responseTime);

                            // Success needs both a zero transport result and a reply starting with
                            // '!'; anything else becomes 12. Offline, the check runs on whatever
                            // SetCmd left in buf.
                            if (resultCode == 0)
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
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        // GetModbus receives SubFun and Offset by ref so the module's table can
                        // supply them. If the lookup fails, the enable coil falls back to 320 +
                        // chIndex, so channel 5 uses 325.
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            Offset = (UInt16)(320 + chIndex);
                        }
                        // The enable coil is written first. On failure the method returns at once
                        // and the mode coil is never written.
                        resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);
                        if (resultCode != 0)
                            return resultCode;
                        // 設定AI的Alarm  (1:Latch 0:Momentary)
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        // This lookup starts from the Offset used for the enable coil. On failure
                        // the mode coil defaults to 336 + chIndex, so channel 5 uses 341.
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            Offset = (UInt16)(336 + chIndex);
                        }
                        // Any alarmType other than "L" writes momentary. This write runs only
                        // after the enable write succeeded, and its result is returned.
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
        /// Reads one channel's alarm mode into AlarmMode as 0 (Disable), 1 (Momentary) or 2 (Latch)
        /// and records the matching text with UpdateDescr. Returns 0 on success, 12 for a reply not
        /// starting with '!', 13 for an unhandled protocol and 15 when offline data is missing.
        /// </summary>
        public static Int16 GetAI_ChAlarmMode(CIO io, ref CmdDebug p, Int16 chIndex, ref Int16 AlarmMode)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            int ID = 10;
            string Msg = string.Empty;
            // Indexed by the AlarmMode value, so its order must match the codes 0, 1 and 2.
            string[] AlarmModeStr = new string[3] { "Disable", "Momentary", "Latch" };
            string CmdStr = string.Empty;
            string PseudoCmd = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string BackName = string.Empty;
                        string buf = string.Empty;
                        // Only XN modules build a command; for other module types BackName stays
                        // empty.
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // The channel takes two hex digits above 16 channels, otherwise one.
                            // Channel 10 on address 1 gives "@01RACA", or "@01RAC0A" when aiCh
                            // exceeds 16.
                            if (io.module.aiCh > 16)
                            {
                                BackName = string.Format("@{0:X2}RAC{1:X2}", io.netAddress, chIndex);
                            }
                            else
                            {
                                BackName = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                            }
                        }


                        p.cmd = BackName;
                        // Offline, a reply is rebuilt from the channel's stored command, such as
                        // the "40DAC5..." form written below. A 'D' at index 2 gives "!010".
                        // Otherwise an 'M' gives "!011", and otherwise an 'L' gives "!012".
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
                                char Adr = Convert.ToChar(Convert.ToByte(PseudoCmd.Substring(PseudoCmd.Length - 3, 2), 16));
                                if (PseudoCmd.Substring(2, 1) == "D")
                                    buf = "!010";
                                else if (PseudoCmd.IndexOf("M") >= 0)
                                    buf = "!011";
                                else if (PseudoCmd.IndexOf("L") >= 0)
                                    buf = "!012";
                                resultCode = 0;
                            }
                        }
                        // Online, the module's reply replaces the offline reply built above.
                        if (!io.isOffline)
                            resultCode = io.doDCONCmd(p, ref read, BackName, ref buf, ref responseTime);


                        if (resultCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = buf;
                            // The fourth character of the reply is read as one hex digit, so
                            // "!012" gives AlarmMode 2.
                            if (buf[0] == '!')
                            {
                                AlarmMode = Convert.ToInt16(buf.Substring(3, 1), 16);
                                // update Cmd
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    ID = -1;
                                    CmdStr = string.Empty;
                                    CmdStr = "CH" + chIndex.ToString() + "_ALARM_MODE";
                                    PseudoCmd = io.GetCmd(CmdStr, ref ID);
                                    // The stored command is replaced by one matching the mode just
                                    // read, so a later offline read rebuilds the same reply. As in
                                    // the live command, the channel uses two hex digits when aiCh
                                    // exceeds 16.
                                    if (AlarmMode == 0)
                                        PseudoCmd = "40DAC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";
                                    else if (AlarmMode == 1)
                                        PseudoCmd = "40EAMC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";
                                    else
                                        PseudoCmd = "40EALC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";
                                    io.UpdateCmd(ref ID, CmdStr, PseudoCmd);

                                    // The mode text goes to the description entry under the same
                                    // "CH<n>_ALARM_MODE" key.
                                    Msg = AlarmModeStr[AlarmMode];
                                    io.UpdateDescr(ref io, CmdStr, Msg);
                                    resultCode = 0;
                                }

                                resultCode = 0;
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
                        // value stays 0 if the enable-coil read fails. A failed read is therefore
                        // treated as disabled, and its error code is still returned.
                        Int16 value = 0;
                        // 啟動 32~39  AI Alarm_Mode Enable(Y/N)
                        p.cmdType = CmdDebug.CT_GET;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        // SubFun 1 and Offset 320 + chIndex are the defaults. When the lookup
                        // fails they are used anyway, and only a log line is written.
                        UInt16 SubFun = 1;
                        UInt16 Offset = (UInt16)(320 + chIndex);
                        byte[] Bkm = new byte[2];
                        String PseudoStr = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 1, 1, Bkm);

                        if (resultCode == 0)
                            value = Bkm[0];
                        // Var.checksumStr is indexed by the coil value, so the enable entry's
                        // description comes from that table.
                        Msg = Var.checksumStr[value];
                        io.UpdateDescr(ref io, p.cmdName, Msg);
                        // 設定AI的Alarm  (coil 1:Latch 0:Momentary)
                        if (value == 0)
                        {
                            // A disabled channel reports mode 0 and clears the mode description
                            // without reading the mode coil.
                            p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                            AlarmMode = 0;
                            Msg = "";
                            io.UpdateDescr(ref io, p.cmdName, Msg);
                        }
                        else
                        {
                            p.cmdType = CmdDebug.CT_GET;
                            p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                            // SubFun and Offset are reset before this lookup so it does not start
                            // from the enable coil's values. The default mode coil is 336 +
                            // chIndex.
                            SubFun = 1;
                            Offset = (UInt16)(336 + chIndex);
                            if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            resultCode = ModFun.modReadCoils(io, ref p, SubFun, Offset, 1, 1, Bkm);
                            if (resultCode != 0)
                                return resultCode;
                            // Adding one maps the mode coil onto the shared codes: coil 0 gives 1
                            // (Momentary) and coil 1 gives 2 (Latch).
                            AlarmMode = (Int16)(Bkm[0] + 1);
                            Msg = AlarmModeStr[AlarmMode];
                            io.UpdateDescr(ref io, p.cmdName, Msg);
                            resultCode = 0;
                        }
                        
                    }
                    break;
                default:
                    resultCode = 13;
                    break;
            }
            return resultCode;
        }


        /// <summary>
        /// Sets the alarm mode for the whole module rather than for one channel. Returns 0 on
        /// success, 12 for a reply not starting with '!', 13 for an unhandled protocol and 15 when
        /// the offline store fails.
        /// </summary>
        public static Int16 EnableSimpleAI_Alarm(CIO io, ref CmdDebug p, string alarmType)
        {
            Int16 read = 0, responseTime = 0, resultCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "ENABLE_AI_ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            string BackName = string.Empty;
                            string buf = string.Empty;
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                // Address 1 with alarmType "M" gives "@01EAM"; alarmType is
                                // inserted as given.
                                BackName = string.Format("@{0:X2}EA{1}", io.netAddress, alarmType);
                            }
                            p.cmd = BackName;

                            // The command is stored under "SET_ALARM_STATUS", the key
                            // GetSimpleAI_AlarmStatus_DIO reads to rebuild an offline reply.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int iRev = -1;
                                string PseudoStr = BackName.Substring(3);
                                io.SetCmd(ref iRev, string.Format("{0:X2}",
                                    Convert.ToByte(BackName[0])), "SET_ALARM_STATUS", PseudoStr, ref buf);
                                if (iRev < 0)
                                    resultCode = 15;
                                else
                                    resultCode = 0;

                                // After the store, cmdName becomes "ALARM_STATUS" for the rest of
                                // the call, including the debug record of the online command.
                                p.cmdName = "ALARM_STATUS";
                            }

                            if (!io.isOffline)
                                resultCode = io.doDCONCmd(p, ref read, p.cmd, ref buf, ref responseTime);

                            if (resultCode == 0)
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
                        // Function 15 and coil 261 are the defaults before the table lookup, and
                        // they are kept if the lookup fails.
                        UInt16 SubFun = 15;
                        UInt16 Offset = 261;
                        p.cmdName = "AI_ALARM_ENABLE_STATUS";
                        string Msg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // Unlike EnableAI_ChAlarmMode, a failed enable write does not stop the
                        // mode write, and a successful mode write replaces its result code.
                        resultCode = ModFun.modWriteSingleCoil(io, ref p, Offset, true);

                        // 設定AI的Alarm  (1:Latch 0:Momentary)
                        p.cmdName = "AI_ALARM_MODE";
                        // This lookup starts from whatever the first lookup left in SubFun and
                        // Offset. If it fails, the mode write is skipped, since Offset is still the
                        // enable coil, and the enable write's result is returned.
                        if (!ModbusTable.GetModbus(io, ref p, ref SubFun, ref Offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else if (alarmType == "L")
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
        /// Turns off one channel's alarm. On DCON it sends the disable command and stores it
        /// offline under "CH&lt;n&gt;_ALARM_MODE", which GetAI_ChAlarmMode reads as mode 0. On
        /// Modbus it only clears the enable coil and leaves the latch/momentary coil as it was.
        /// </summary>
        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug p, short chIndex)
        {
            short readCount = 0;
            short responseTime = 0;
            short resultCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string command = string.Empty;
                        string reply = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (io.module.aiCh > 0x10)
                            {
                                // Channel 3 on address 1 gives "@01DAC3", or "@01DAC03" above 16
                                // channels.
                                command = string.Format("@{0:X2}DAC{1:X2}", io.netAddress, chIndex);
                            }
                            else
                            {
                                command = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex);
                            }
                        }
                        p.cmd = command;
                        // Stored the same way as in EnableAI_ChAlarmMode: the address digits are
                        // dropped, so "@01DAC3" becomes "DAC3", and a failed store gives 15.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string cmd = command.Substring(3);
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(command[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", cmd, ref reply);
                            if (index < 0)
                            {
                                resultCode = 15;
                            }
                            else
                            {
                                resultCode = 0;
                            }
                        }
                        // Offline, only the command list changes. The reply is empty unless SetCmd
                        // fills it, and an empty reply is not checked offline.
                        if (!io.isOffline)
                        {
                            resultCode = io.doDCONCmd(p, ref readCount, p.cmd, ref reply, ref responseTime);
                        }
                        if (resultCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;
                            if (((reply.Length > 0) || !io.isOffline) && (reply[0] != '!'))
                            {
                                resultCode = 12;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    {
                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        // The default enable coil is 320 + chIndex, used when the lookup fails;
                        // the first ref argument starts at 0.
                        ushort mbmapAddr = (ushort) (320 + chIndex);
                        ushort modbusMappingAddr = 0;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref modbusMappingAddr, ref mbmapAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // Writing false clears the enable coil, and GetAI_ChAlarmMode reads a
                        // cleared coil as mode 0.
                        resultCode = ModFun.modWriteSingleCoil(io, ref p, mbmapAddr, false);
                        break;
                    }
                default:
                    resultCode = 13;
                    break;
            }
            return resultCode;
        }
    }
}
