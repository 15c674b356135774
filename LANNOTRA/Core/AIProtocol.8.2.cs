/*
 * Configures and reads analog-input alarm settings over one of two transports, picked by
 * io.useProtocol. Values -1 and 0 use ASCII commands of the form "@" + two-hex-digit net address +
 * mnemonic, sent through doDCONCmd; values 1 to 3 use Modbus coils, with addresses from
 * ModbusTable.GetModbus or fixed fallbacks. Each method sets p.cmdType and p.cmdName first, and
 * again before each GetModbus lookup, because the name also labels the record kept in p. When the
 * io has an offline command list (and the module is not remote8K), setters record their command in
 * that list, getters rebuild a reply from it, and offline no device is contacted at all. Results
 * are short codes: Var.ERR_None, 12 for an ASCII reply not starting with '!', 15 for a failed list
 * lookup, and 13 from the default branch of the switches that have one.
 */
using System;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        public static short EnableAI_ChAlarmMode(CIO io, ref CmdDebug p, short chIndex, string alarmType)
        {
            short sendLength = 0;
            short recLength = 0;
            short errCode = Var.ERR_None;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // Only moduleType -1 builds a command. Any other type skips the whole branch,
                    // sends nothing and returns Var.ERR_None.
                    if (io.module.moduleType == -1)
                    {
                        string cmdStr = String.Empty;
                        string rec = String.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // Modules with more than 16 AI channels get a two-digit hex channel,
                            // others a one-digit minimum. For example, address 1, type "L",
                            // channel 3 on an 8-channel module gives "@01EALC3"; the same on a
                            // 32-channel module gives "@01EALC03".
                            if (io.module.aiCh > 16)
                                cmdStr = String.Format("@{0:X2}EA{1}C{2:X2}", io.netAddress, alarmType, chIndex);
                            else
                                cmdStr = String.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex);
                        }

                        p.cmd = cmdStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int i = -1;
                            // The leading "@AA" is cut off, so the list stores only the mnemonic
                            // part, e.g. "EALC3". The '@' is passed separately as its character
                            // code in hex, "40".
                            string name = cmdStr.Substring(3);
                            io.SetCmd(ref i, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", name, ref rec);
                            // SetCmd reports its slot through i; a negative result is treated as a
                            // failed store and gives code 15.
                            if (i < 0)
                                errCode = 15;
                            else
                                errCode = Var.ERR_None;
                        }
                        // Online, doDCONCmd replaces errCode, so a code 15 from the list store is
                        // discarded when the send succeeds. Offline, rec holds whatever SetCmd
                        // returned through its ref parameter.
                        if (!io.isOffline)
                        {
                            errCode = io.doDCONCmd(p, ref sendLength, p.cmd, ref rec, ref recLength);
                        }
                        if (errCode == Var.ERR_None)
                        {
                            p.responseTime = recLength;
                            p.rec = rec;
                            // Only the first reply character is checked; the device's
                            // acknowledgement must start with '!', and anything else gives code
                            // 12.
                            if (rec[0] != '!')
                            {
                                errCode = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                    // 320 + chIndex is the enable coil used when the table has no entry for this
                    // name. For channel 2 that is coil 322.
                    ushort addr = (ushort)(320 + chIndex);
                    ushort defHeader = 0;
                    if (!ModbusTable.GetModbus(io, p, ref defHeader, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // addr is passed by ref to GetModbus. It is reset here so that a failed
                        // lookup always falls back to 320 + chIndex.
                        addr = (ushort)(320 + chIndex);
                    }
                    // This result is overwritten by the mode write below, so a failed enable write
                    // is not reported if the mode write succeeds.
                    errCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                    // The second lookup starts from the defHeader and addr left by the first
                    // lookup. If it fails, the mode coil falls back to 336 + chIndex.
                    if (!ModbusTable.GetModbus(io, p, ref defHeader, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        addr = (ushort)(336 + chIndex);
                    }
                    // "L" sets the mode coil true and any other type sets it false.
                    // GetAI_ChAlarmMode reads this coil back as 1 → Latch and 0 → Momentary.
                    if (alarmType=="L")
                        errCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                    else
                        errCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);

                        break;
            }
            return errCode;
        }

        public static short GetAI_ChAlarmMode(CIO io, ref CmdDebug p, short chIndex, ref short AlarmMode)
        {
            short sendLength = 0;
            short recLength = 0;
            short errCode = Var.ERR_None;

            //Offline command
            int found = 10;
            string name = String.Empty;
            string[] str = { "Disable", "Momentary", "Latch" };
            string cName = String.Empty;
            string cValue = String.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = String.Empty;
                    string rec = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // {1:X} gives at least one hex digit, so channel 10 on a 16-channel
                        // module, address 1, gives "@01RACA".
                        if (io.module.aiCh > 16)
                            cmd = String.Format("@{0:X2}RAC{1:X2}", io.netAddress, chIndex);
                        else
                            cmd = String.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                    }
                    
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        found = -1;
                        cName = String.Empty;
                        cName = "CH" + chIndex.ToString() + "_ALARM_MODE";
                        cValue = io.GetCmd(cName, ref found);
                        // An empty value or a negative found index means the list has no entry for
                        // CHn_ALARM_MODE, which gives code 15.
                        if (cValue == String.Empty || found < 0)
                            errCode = 15;
                        else
                        {                        
                            name = System.Convert.ToChar(Convert.ToByte(cValue.Substring(cValue.Length - 3, 2), 16)).ToString();
                            // Rebuilds a device-style reply from the stored entry. A 'D' at index
                            // 2 means disabled; otherwise the entry is searched for "M" or then
                            // "L". For example, "40EAMC121F" has 'E' at index 2 and contains "M",
                            // so it yields "!011", which is parsed below as mode 1.
                            if (cValue.Substring(2, 1) == "D")
                                rec = "!010";
                            else if (cValue.IndexOf("M") >= 0)
                                rec = "!011";
                            else if (cValue.IndexOf("L") >= 0)
                                rec = "!012";
                            // If the stored entry matches none of the three tests, rec stays empty
                            // while errCode is still Var.ERR_None.
                            errCode = Var.ERR_None;
                        }
                        // Online, the lookup error is cleared here, so a missing list entry does
                        // not by itself end the call with error 15.
                        if (!io.isOffline)
                            errCode = Var.ERR_None;
                    }
                    if (!io.isOffline)
                    {
                        // Online, the synthesized reply is replaced by the device's real reply,
                        // and errCode comes from the send only.
                        errCode = io.doDCONCmd(p, ref sendLength, cmd, ref rec, ref recLength);
                    }
                    if (errCode == Var.ERR_None)
                    {
                        p.responseTime = recLength;
                        p.rec = rec;
                        if (rec[0] == '!')
                        {
                            // The fourth reply character is one hex digit holding the mode; "!012"
                            // gives 2, which str maps to Latch.
                            AlarmMode = Convert.ToInt16(rec.Substring(3, 1), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                found = -1;
                                cName = String.Empty;
                                cName = "CH" + chIndex.ToString() + "_ALARM_MODE";
                                cValue = io.GetCmd(cName, ref found);
                                // The list entry is rewritten to match the mode just read, in the
                                // same shape the offline branch above parses: "D" at index 2 for
                                // 0, "M" for 1, and "L" for anything else. The channel is written
                                // in decimal here.
                                if (AlarmMode == 0)
                                    cValue = "40DAC" + chIndex.ToString() + "21F";
                                else if (AlarmMode == 1)
                                    cValue = "40EAMC" + chIndex.ToString() + "21F";
                                else
                                    cValue = "40EALC" + chIndex.ToString() + "21F";
                                name = io.UpdateCmd(ref found, cName, cValue);

                                // The name returned by UpdateCmd is replaced by the mode text,
                                // which becomes the entry's description; mode 1 gives "Momentary".
                                name = str[(int)AlarmMode];
                                io.UpdateDescr(ref io, cName, name);
                                errCode = Var.ERR_None;
                            }
                            errCode = Var.ERR_None;
                        }
                        else
                            errCode = 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // alarmEnable stays 0 when the enable-coil read fails, so the channel is then
                    // treated as disabled. AlarmMode becomes 0 while errCode still carries the
                    // read failure.
                    short alarmEnable = 0;
                    p.cmdType = 10;
                    p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                    ushort regCnt = 1;
                    // 320 + chIndex matches the enable coil that EnableAI_ChAlarmMode writes when
                    // its lookup fails.
                    ushort addr = (ushort)(320 + chIndex);
                    byte[] reply = new byte[2];
                    string strValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref regCnt, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    errCode = ModFun.modReadCoils(io, ref p, regCnt, addr, 1, 1, reply);
                    if (errCode == Var.ERR_None)
                    {
                        alarmEnable = reply[0];
                    }
                    // The enable coil's value (reply[0]) indexes Var.checksumStr to get the
                    // description text for the enable entry.
                    strValue = Var.checksumStr[(int)alarmEnable];
                    io.UpdateDescr(ref io, p.cmdName, strValue);
                    // A disabled channel reports mode 0 and a blank mode description, and its mode
                    // coil is not read.
                    if (alarmEnable == 0)
                    {
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        AlarmMode = 0;
                        strValue = "";
                        io.UpdateDescr(ref io, p.cmdName, strValue);
                    }
                    else
                    {
                        p.cmdType = 10;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        regCnt = 1;
                        // Unlike EnableAI_ChAlarmMode, addr is reset to 336 + chIndex before this
                        // lookup, so the first lookup's result does not carry over.
                        addr = (ushort)(336 + chIndex);
                        if (!ModbusTable.GetModbus(io, p, ref regCnt, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        errCode = ModFun.modReadCoils(io, ref p, regCnt, addr, 1, 1, reply);
                        if (errCode == Var.ERR_None)
                        {
                            // Coil value 0 maps to 1 (Momentary) and 1 maps to 2 (Latch). A
                            // disabled channel is handled above, so 0 is never produced here.
                            AlarmMode = (short)(reply[0] + 1);
                            strValue = str[(int)AlarmMode];
                            io.UpdateDescr(ref io, p.cmdName, strValue);
                            errCode = Var.ERR_None;
                        }
                    }
                    break;
                default:
                    errCode = 13;
                    break;
            }//switch
            return errCode;
        }


        /// <summary>
        /// Disables alarms. chIndex -1 means all channels. hilo -1 means no high/low limit is
        /// named, and otherwise hilo indexes Var.HiLoStr. In the Modbus path, hilo 0 picks the
        /// low-limit coil in the fallback table.
        /// </summary>
        public static short DisableAI_Alarm(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short sendLength = 0;
            short recLength = 0;
            short errCode = Var.ERR_None;

            p.cmdType = 11;
            // The command name is built from whichever of hilo and chIndex are given, e.g. a
            // channel prefix + Var.HiLoStr[hilo] + "DISABLE_AI_ALARM". Any hilo other than -1 must
            // therefore be a valid index into Var.HiLoStr.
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
                    if (io.module.moduleType == -1)
                    {
                        string cmd = String.Empty;
                        string rec = String.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // With chIndex -1 the "@AADA" command ignores hilo. With a channel,
                            // only hilo 0 sends the low command "DLC"; any other value, including
                            // -1, sends "DHC". For example, address 2, hilo 1, channel 5 gives
                            // "@02DHC5".
                            if (chIndex == -1)
                            {
                                cmd = String.Format("@{0:X2}DA", io.netAddress);
                            }
                            else
                            {
                                if (hilo == 0)
                                {
                                    cmd = String.Format("@{0:X2}DLC{1:X1}", io.netAddress, chIndex);
                                }
                                else
                                {
                                    cmd = String.Format("@{0:X2}DHC{1:X1}", io.netAddress, chIndex);
                                }
                            }
                        }
                        else
                        {
                        }
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int found = -1;
                            string cName = String.Empty;
                            string name = cmd.Substring(3);
                            if (chIndex == -1)
                            {
                                // The all-channel disable is stored under SET_ALARM_STATUS, the
                                // same entry EnableSimpleAI_Alarm writes and
                                // GetSimpleAI_AlarmConfig reads, so the last of these calls
                                // decides what the list holds.
                                io.SetCmd(ref found, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_ALARM_STATUS", name, ref rec);
                                p.cmdName = "ALARM_STATUS";
                            }
                            else
                            {
                                if (hilo == 0)
                                {
                                    // Per-channel disables go to CHn_LOW_ALARM for hilo 0 and
                                    // CHn_HIGH_ALARM otherwise, with the channel in decimal.
                                    // p.cmdName is then changed to that entry name before the send
                                    // below.
                                    cName = String.Format("CH{0}_LOW_ALARM",chIndex);
                                }
                                else
                                {
                                    cName = String.Format("CH{0}_HIGH_ALARM", chIndex);
                                }

                                io.SetCmd(ref found, String.Format("{0:X2}", Convert.ToByte(cmd[0])), cName, name, ref rec);
                                p.cmdName = cName;
                            }
                            if (found < 0)
                                errCode = 15;
                            else
                                errCode = Var.ERR_None;
                        }
                        if (!io.isOffline)
                        {
                            errCode = io.doDCONCmd(p, ref sendLength, p.cmd, ref rec, ref recLength);
                        }
                        if (errCode == Var.ERR_None)
                        {
                            p.responseTime = recLength;
                            p.rec = rec;
                            if (rec[0] != '!')
                            {
                                errCode = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // header starts at 5 and is also the function code placed in the fallback
                        // frame if GetModbus leaves it unchanged. In Modbus, function 5 writes a
                        // single coil, and the trailing "00 00" value sets it off, like the
                        // modWriteSingleCoil(..., false) in the success branch.
                        ushort header = 5;
                        ushort addr = 0;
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
                        if (!ModbusTable.GetModbus(io, p, ref header, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Fallback coils depend on the module ID, with hilo 0 choosing the low
                            // coil. For "7005" these are 328 + ch (low) and 320 + ch (high); for
                            // "Z2026" and "ZT-2026" they are 608 + ch and 576 + ch. Every other
                            // module uses 261 regardless of channel or hilo.
                            if (io.module.ID == "7005")
                            {
                                if (hilo == 0)
                                    addr = (ushort)(328 + chIndex);
                                else
                                    addr = (ushort)(320 + chIndex);
                            }
                            else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                            {
                                if (hilo == 0)
                                    addr = (ushort)(608 + chIndex);
                                else
                                    addr = (ushort)(576 + chIndex);
                            }
                            else
                            {
                                addr = 261;
                            }
                            // The coil address is split into high and low bytes with /256 and
                            // %256. For example, "7005", hilo 0, channel 2, address 1 gives addr
                            // 330 and the frame "01 05 01 4A 00 00".
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, header,addr/256, addr%256);
                            byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rec = new byte[1024];
                            // The reply is stored in p whether the send succeeds or fails, so the
                            // record shows the raw bytes either way.
                            errCode = io.doModbusCmd(p, (short)buf.Length, buf, ref sendLength, rec, ref recLength);
                            if (errCode == Var.ERR_None)
                            {
                                p.responseTime = recLength;
                                p.rec = Protocol.ModbusByteToStr(rec, sendLength);
                                errCode = Var.ERR_None;
                            }
                            else
                            {
                                p.responseTime = recLength;
                                p.rec = Protocol.ModbusByteToStr(rec, sendLength);
                            }
                        }
                        else
                        {
                            errCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        if (errCode == Var.ERR_None)
                        {
                            errCode = Var.ERR_None;
                        }
                    }
                    break;
                default:
                    errCode = 13;
                    break;
            }//switch
            return errCode;
        }//DisableAI_Alarm


        /// <summary>
        /// Enable all AI channel into simple mode: only one AI ch has alarm 
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="alarmType"> L or M </param>
        /// <returns></returns>
        public static short EnableSimpleAI_Alarm(CIO io, ref CmdDebug p, string alarmType)
        {
            short sendLength = 0;
            short recLength = 0;
            short errCode = Var.ERR_None;

            // The ASCII path sends "@AAEA{type}" for all channels at once, e.g. address 1 and "M"
            // give "@01EAM". The Modbus path writes the global enable coil true and then, only if
            // the mode lookup succeeds, writes the mode coil from alarmType. The default branch
            // returns 13.
            p.cmdType = 11;
            p.cmdName = "ENABLE_AI_ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdStr = String.Empty;
                        string rec = String.Empty;

                        if (io.module.moduleType == -1)
                        {
                            cmdStr = String.Format("@{0:X2}EA{1}", io.netAddress, alarmType);
                        }
                        else
                        {
                        }

                        p.cmd = cmdStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int i = -1;
                            string name = cmdStr.Substring(3);
                            // The entry is stored under SET_ALARM_STATUS, shared with
                            // DisableAI_Alarm's all-channel branch; a negative index after SetCmd
                            // gives code 15.
                            io.SetCmd(ref i, String.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "SET_ALARM_STATUS", name, ref rec);
                            if (i < 0)
                                errCode = 15;
                            else
                                errCode = Var.ERR_None;
                            // The record name is changed only when the list is in use, so online
                            // the send is logged under "ALARM_STATUS" as well.
                            p.cmdName = "ALARM_STATUS";
                        }
                        if (!io.isOffline)
                        {
                            errCode = io.doDCONCmd(p, ref sendLength, p.cmd, ref rec, ref recLength);
                        }
                        if (errCode == Var.ERR_None)
                        {
                            p.responseTime = recLength;
                            p.rec = rec;
                            if (rec[0] != '!')
                            {
                                errCode = 12;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // Defaults for the enable lookup are header 15 and coil 261, the same coil
                    // DisableAI_Alarm falls back to for most modules. The enable write goes ahead
                    // even when this lookup fails.
                    ushort header = 15;
                    ushort addr = 261;
                    p.cmdName = "AI_ALARM_ENABLE_STATUS";
                    if (!ModbusTable.GetModbus(io, p, ref header, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    errCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                    // The mode lookup starts from the header and addr left by the enable lookup.
                    p.cmdName = "AI_ALARM_MODE";
                    // If this lookup fails, the mode write is skipped and the enable write's
                    // result is returned.
                    if (!ModbusTable.GetModbus(io, p, ref header, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else if (alarmType == "L")
                        errCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                    else
                        errCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                    break;
                default:
                    errCode = 13;
                    break;
            }//switch
            return errCode;
        }//EnableSimpleAI_Alarm

        /// <summary>
        /// Mode: 0: Disable, 1: Momentary, 2: Latch
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="AlarmStatus"></param>
        /// <param name="doVal"></param>
        /// <param name="diVal"></param>
        /// <returns></returns>
        public static short GetSimpleAI_AlarmConfig(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            // Reads the global alarm mode into AlarmStatus (0 Disable, 1 Momentary, 2 Latch) and
            // the DO and DI bit values into doVal and diVal. The Modbus path reads each part only
            // when the module has it. This switch has no default branch, so other protocol values
            // return Var.ERR_None with the outputs unchanged.
            short sendLength = 0;
            short recLength = 0;
            short errCode = Var.ERR_None;

            //offline command
            int found = -1;
            string name = String.Empty;
            string cValue = String.Empty;
            string otherValue = "0001";
            string strValue = String.Empty;
            string[] str = { "Disable", "Momentary", "Latch" };

            p.cmdType = 10;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = String.Empty;
                    string rec = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The "@AADI" reply is read by position: character 3 is the mode as one
                        // hex digit, characters 4-5 are DO and 6-7 are DI, each in hex. For
                        // example, "!0120301" gives mode 2, doVal 3, diVal 1.
                        cmd = String.Format("@{0:X2}DI", io.netAddress);
                    }

                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        found = -1;
                        name = String.Empty;
                        // For these three module IDs the offline reply is always "!0100000"
                        // (disabled, DO 0, DI 0), and the list is never read or updated for them.
                        if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                        {
                            rec = "!0100000";
                            errCode = Var.ERR_None;
                        }
                        else
                        {
                            name = "SET_ALARM_STATUS";
                            cValue = io.GetCmd(name, ref found);
                            if (cValue == String.Empty || found < 0)
                                errCode = 15;
                            else
                            {
                                name = System.Convert.ToChar(Convert.ToByte(cValue.Substring(cValue.Length - 3, 2), 16)).ToString();
                                // The same rule as the per-channel reader: 'D' at index 2 means
                                // disabled, otherwise the entry is searched for "M" and then "L".
                                // The synthesized reply fills DO and DI with zeros.
                                if (cValue.Substring(2, 1) == "D")
                                    rec = "!0100000";
                                else if (cValue.IndexOf("M") >= 0)
                                    rec = "!0110000";
                                else if (cValue.IndexOf("L") >= 0)
                                    rec = "!0120000";
                                errCode = Var.ERR_None;
                            }
                        }
                        // Online, clears any lookup error, so a missing entry still lets the
                        // device reply be parsed.
                        if (!io.isOffline)
                            errCode = Var.ERR_None;
                    }
                    if (!io.isOffline)
                    {
                        errCode = io.doDCONCmd(p, ref sendLength, cmd, ref rec, ref recLength);
                    }
                    if (errCode == Var.ERR_None)
                    {
                        p.responseTime = recLength;
                        p.rec = rec;
                        if (rec[0] == '!')
                        {
                            AlarmStatus = Convert.ToInt16(rec.Substring(3, 1), 16);
                            doVal = Convert.ToInt16(rec.Substring(4, 2), 16);
                            diVal = Convert.ToInt16(rec.Substring(6, 2), 16);

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                found = -1;
                                name = String.Empty;
                                if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                                {
                                }
                                else
                                {
                                    name = "SET_ALARM_STATUS";
                                    cValue = io.GetCmd(name, ref found);
                                    // The SET_ALARM_STATUS entry is rewritten to match the mode
                                    // just read, so a later offline call reproduces it, and the
                                    // description is set to the mode text.
                                    if (AlarmStatus == 0)
                                        cValue = "40DA21F";
                                    else if (AlarmStatus == 1)
                                        cValue = "40EAM21F";
                                    else
                                        cValue = "40EAL21F";
                                    otherValue = io.UpdateCmd(ref found, name, cValue);

                                    strValue = str[AlarmStatus];
                                    io.UpdateDescr(ref io, name, strValue);
                                }
                                errCode = Var.ERR_None;
                            }
                            errCode = Var.ERR_None;
                        }
                        else
                            errCode = 12;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // The Modbus path does three independent reads: DI, DO, then mode. regCnt and
                    // addr are carried from one GetModbus call to the next, and errCode keeps only
                    // the last read's result. An earlier failure is therefore lost if a later read
                    // succeeds.
                    p.cmdType = -1;
                    p.cmdName = "SIMPLE_AI_DI_STATUS";
                    ushort regCnt = 2;
                    ushort addr = 160;
                    // DI is read only when the module has DI channels and its ID does not contain
                    // "DL30"; otherwise diVal keeps the caller's value.
                    if (io.module.diCh > 0)
                    {
                        if (io.module.ID.IndexOf("DL30") < 0)
                        {
                            if (!ModbusTable.GetModbus(io, p, ref regCnt, ref addr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // The fallback frame uses regCnt (2 unless the lookup changed it)
                                // as the function code and diCh as the count. The listed IDs start
                                // at 0x0020, others at 0x0000. For example, "7002", address 1, 4
                                // DI channels gives "01 02 00 20 00 04". IndexOf("026") matches
                                // any ID containing "026".
                                if (io.module.ID == "7002" || io.module.ID == "2002" ||
                                    io.module.ID.IndexOf("026") >= 0 || io.module.ID == "tAD4P2C2" ||
                                    io.module.ID == "XV308" || io.module.ID == "XV310")
                                    p.cmd = String.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, regCnt, io.module.diCh);
                                else
                                    p.cmd = String.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, regCnt, io.module.diCh);
                                byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                                byte[] recBuf = new byte[1024];
                                errCode = io.doModbusCmd(p, (short)buf.Length, buf, ref sendLength, recBuf, ref recLength);
                                if (errCode == Var.ERR_None)
                                {
                                    // recBuf[3] is taken as the DI bit byte, so only the first
                                    // eight inputs are returned.
                                    diVal = recBuf[3];
                                    p.responseTime = recLength;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, sendLength);
                                    errCode = Var.ERR_None;
                                }
                                else
                                {
                                    p.responseTime = recLength;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, sendLength);
                                }
                            }
                            else
                            {
                                byte[] reply = new byte[1];
                                errCode = ModFun.modReadCoils(io, ref p, regCnt, addr, io.module.diCh, 1, reply);
                                if (errCode == Var.ERR_None)
                                {
                                    diVal = reply[0];
                                    errCode = Var.ERR_None;
                                }
                            }
                        }
                    }
                    if (io.module.doCh > 0)
                    {
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DO_STATUS";
                        if (!ModbusTable.GetModbus(io, p, ref regCnt, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The DO fallback forces regCnt to 1 and reverses the start addresses
                            // used for DI: the listed IDs start at 0x0000, others at 0x0020. For
                            // example, "XV308", address 3, 6 DO channels gives "03 01 00 00 00
                            // 06".
                            regCnt = 1;
                            if (io.module.ID == "7002" || io.module.ID == "2002" || 
                                io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("DL30") >= 0 ||
                                io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" ||
                                io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                                p.cmd = String.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, regCnt, io.module.doCh);
                            else
                                p.cmd = String.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, regCnt, io.module.doCh);
                            byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recBuf = new byte[1024];
                            errCode = io.doModbusCmd(p, (short)buf.Length, buf, ref sendLength, recBuf, ref recLength);
                            if (errCode == Var.ERR_None)
                            {
                                doVal = recBuf[3];
                                p.responseTime = recLength;
                                p.rec = Protocol.ModbusByteToStr(recBuf, sendLength);
                                errCode = Var.ERR_None;
                            }
                            else
                            {
                                p.responseTime = recLength;
                                p.rec = Protocol.ModbusByteToStr(recBuf, sendLength);
                            }
                        }
                        else
                        {
                            byte[] reply = new byte[1];
                            // When the lookup succeeds, regCnt and addr are whatever the table
                            // returned for SIMPLE_AI_DO_STATUS, and diCh/doCh is passed as the
                            // coil count.
                            errCode = ModFun.modReadCoils(io, ref p, regCnt, addr, io.module.doCh, 1, reply);
                            if (errCode == Var.ERR_None)
                            {
                                doVal = reply[0];
                                errCode = Var.ERR_None;
                            }
                        }
                    }

                    // The mode read is skipped for IDs containing "DL", "CL" or "XV"; AlarmStatus
                    // then keeps the value the caller passed in.
                    if (io.module.ID.IndexOf("DL") < 0 && io.module.ID.IndexOf("CL") < 0 && io.module.ID.IndexOf("XV") < 0)
                    {
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_ALARM_MODE";
                        if (!ModbusTable.GetModbus(io, p, ref regCnt, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            byte[] reply1 = new byte[1];
                            byte[] reply2 = new byte[2];
                            // Two coils are read into one byte, and Utility.toBinary splits it
                            // into reply2. reply2[0] = 0 means disabled; otherwise reply2[1] picks
                            // 1 (Momentary) or 2 (Latch).
                            errCode = ModFun.modReadCoils(io, ref p, regCnt, addr, 2, 1, reply1);
                            if (errCode == Var.ERR_None)
                            {
                                Utility.toBinary(reply1[0], 2, reply2);
                                if (reply2[0] == 0)
                                    AlarmStatus = 0;
                                else
                                {
                                    if (reply2[1] == 0)
                                        AlarmStatus = 1;
                                    else
                                        AlarmStatus = 2;
                                }
                                errCode = Var.ERR_None;
                            }
                        }
                        p.cmdType = -1;
                        // The description is written even when the lookup or read failed, using
                        // whatever AlarmStatus holds at that point, which may be the caller's
                        // incoming value.
                        strValue = str[AlarmStatus];
                        io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", strValue);
                    }
                    break;
            }//switch
            return errCode;
        }//GetSimpleAI_AlarmConfig
    }
}
