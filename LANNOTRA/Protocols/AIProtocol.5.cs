/*
 * Reads the alarm mode and the digital input and output states of I/O modules over DCON ASCII
 * (io.useProtocol -1 or 0) or Modbus ASCII, RTU or TCP. The two alarm-status methods follow the
 * same path. On DCON they send one "DI" query, read the alarm mode, DO and DI from fixed character
 * positions, and write the matching SET_ALARM_STATUS command and its description back through
 * io.GetCmd, io.UpdateCmd and io.UpdateDescr. On Modbus they run up to three reads in a row (DI,
 * DO, alarm mode), each using a command from ModbusTool.GetModbusCmd or a hand-built fallback
 * frame. GetMulti_AI_DOStatus reads only the DO state and also spreads it into a per-channel bit
 * array. Each method returns a status code, and p holds debug details of the exchange.
 */
using System;
namespace LANNOTRA
{
    /// <summary>
    /// AIProtocol类
    /// </summary>
    //  它负责封装和I/O模块相关的固定格式指令，包括模拟量输入
    public static partial class AIProtocol
    {
        /// <summary>
        /// Fills AlarmStatus (0 Disable, 1 Momentary, 2 Latch, the same order as modeArr), doVal
        /// and diVal, and returns the last status code produced. AlarmStatus and diVal are written
        /// only after a successful parse, so on failure they keep the caller's values. On DCON, a
        /// parsed reply still leaves doVal at 0, because it is zeroed after parsing (see the module
        /// note below). On Modbus, doVal comes from the DO read.
        /// </summary>
        public static short GetSimpleAI_AlarmConfig(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            short length = 0;
            short wait_time = 0, ret = CIO.OK;
            Object temp = null;
            string cmd = string.Empty, getCmd = string.Empty, newCmd = string.Empty;
            string setting;
            short pointer = 0;

            // Indexed by the alarm-mode code, so code 0 maps to "Disable", 1 to "Momentary" and 2
            // to "Latch". This text becomes the description stored for the command.
            string[] modeArr = { "Disable", "Momentary", "Latch" };

            // cmdType 10 is used only for the DCON path. The Modbus branch replaces p and uses -1.
            p.cmdType = 10;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";


            // There is no default case. Any other protocol value falls through, returning CIO.OK
            // with the outputs unchanged and only p's type and name set.
            switch (io.useProtocol)
            {
                case -1:
                case 0:  /* DCON ASC */ ;
                        string tmpCmd = string.Empty;
                        string ans = string.Empty;

                        if (io.module.moduleType == CIO.AI)
                        {
                            // AI modules get the '@' prefix and other module types '$', with the
                            // address as two uppercase hex digits. For example, netAddress 1 gives
                            // "@01DI" or "$01DI".
                            tmpCmd = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        else
                        {
                            tmpCmd = string.Format("${0:X2}DI", io.netAddress);
                        }

                        p.cmd = tmpCmd;
                        //Because module v1.6.0 GET_SIMPLE_AI_ALARM_DIO_STATUS can't return correct DO value, redefine the cmd.
                        if (io.hasOfflineCmdList == false)  // jump it  when sort listCmd that will be error
                        {
                            // GetCmd takes pointer by ref and reports "not found" through a
                            // negative pointer or an empty string, so it is reset to -1 first.
                            pointer = -1;
                            getCmd = string.Empty;
                            // These module IDs skip the command-list lookup and get the fixed
                            // answer "!0100000", which parses as alarm mode 0.
                            if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                            {
                                ans = "!0100000";
                                doVal = 0;
                            }
                            else
                            {
                                getCmd = "SET_ALARM_STATUS";
                                setting = io.GetCmd(getCmd, ref pointer);

                                // Returning here means nothing is sent and none of the ref outputs
                                // except doVal change.
                                if (setting == string.Empty || pointer < 0)  /* NO CMD IN FILE!!! */
                                {
                                    return Ecode.NOT_SUPPORT_CMD;//15;
                                }
                                else
                                {
                                    // Takes the two characters before the last one as hex. For
                                    // "40EAM21F" (length 8), Substring(5, 2) is "21", which gives
                                    // iPort 0x21 = 33.
                                    String strHex = setting.Substring(setting.Length - 3, 2);
                                    Document.TLog(io.module.ID, getCmd, setting, strHex);

                                    int iPort = 0;
                                    
                                    iPort = (int)Convert.ToInt32(strHex, 16);

                                    temp = (char)((byte)((setting.Length <= 2) ? io.netAddress : iPort));

                                    string tmpStr = temp.ToString();
                                    
                                    // Builds the expected answer from the stored command. If
                                    // character 2 is 'D' the mode is 0, else an 'M' anywhere gives
                                    // 1, else an 'L' gives 2; 'M' is tested before 'L'. For
                                    // "40EAL21F", character 2 is 'E' and there is no 'M', so ans
                                    // becomes "!0120000". If nothing matches, ans stays empty.
                                    if (setting.Substring(2, 1) == "D")
                                        ans = "!0100000";
                                    else if (setting.IndexOf("M") >= 0)
                                        ans = "!0110000";
                                    else if (setting.IndexOf("L") >= 0)
                                        ans = "!0120000";

                                    doVal = 0;
                                }

                            }
                            doVal = 0;
                        }
                        // When offline, nothing is sent and the ans prepared above is parsed as
                        // the reply. When online, ans is passed by ref to receive the module's
                        // answer, and ret takes the send result.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref length, tmpCmd, ref ans, ref wait_time);
                        }

                    length = (short)ans.Length;
                    // With an empty ans (offline with an offline command list) nothing is parsed
                    // and DCON_SYSTEM_ERROR is returned, as for a reply without '!'.
                    if (ret == 0)
                    {
                        // The reply is logged on p before the '!' check, so a rejected reply is
                        // still visible in the debug record.
                        p.responseTime = wait_time;
                        p.rec = ans;

                        // Fixed positions: character 3 is the alarm mode (one hex digit),
                        // characters 4–5 are DO and 6–7 are DI (two hex digits each). For
                        // "!0110000", AlarmStatus is 1, doVal is 0x00 and diVal is 0x00.
                        if (ans.Length > 0 && ans[0] == '!')
                        {
                            AlarmStatus = (short)System.Convert.ToInt16(ans.Substring(3, 1), 16);
                            doVal = (short)System.Convert.ToInt16(ans.Substring(4, 2), 16);
                            diVal = (short)System.Convert.ToInt16(ans.Substring(6, 2), 16);
                            // Writes the mode just read back into the command list. The three
                            // fixed commands are chosen so the check above maps them back to the
                            // same mode: "40DA21F" has 'D' at index 2, "40EAM21F" contains 'M',
                            // and "40EAL21F" contains 'L'.
                            if (io.hasOfflineCmdList == false) //when sort listCmd , index will be error, jump it.
                            {
                                pointer = -1;
                                cmd = string.Empty;
                                // I-87002 and tAD4P2C2 don't need reset
                                if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                                {
                                    ;
                                }
                                else
                                {
                                    getCmd = "SET_ALARM_STATUS";
                                    // Only the pointer (the entry's index) from this lookup is
                                    // used. The returned text is overwritten by the fixed command
                                    // chosen below.
                                    cmd = io.GetCmd(getCmd, ref pointer); //pointer is index

                                    // Set new cmd
                                    if (AlarmStatus == 0)
                                        cmd = "40DA21F";
                                    else if (AlarmStatus == 1)
                                        cmd = "40EAM21F";
                                    else
                                        cmd = "40EAL21F";
                                    // Replaces the entry at the same index. UpdateDescr then
                                    // stores "Disable", "Momentary" or "Latch" as that command's
                                    // description.
                                    newCmd = io.UpdateCmd(ref pointer, getCmd, cmd);
                                    setting = modeArr[AlarmStatus];
                                    io.UpdateDescr(ref io, getCmd, setting);
                                }

                                doVal = 0;
                            }
                            doVal = 0;
                        }
                        else
                            ret = Ecode.DCON_SYSTEM_ERROR; // Return conditions error

                    }
                    break;
                // The Modbus path runs DI, then DO, then alarm mode. Each stage overwrites p and
                // ret, so the caller sees only the last executed stage's debug record and status.
                case (int)ModbusPara.ASCII:
                case (int)ModbusPara.RTU:
                case (int)ModbusPara.TCP:
                    // A new CmdDebug replaces the caller's object. Because p is passed by ref, the
                    // caller ends up holding whichever stage ran last.
                    p = new CmdDebug("");
                    p.cmdType = -1;
                    p.cmdName = "SIMPLE_AI_DI_STATUS";
                    // These are only starting values for GetModbusCmd, which may change them by
                    // ref. Whatever they hold after the DI stage is passed on into the DO and
                    // alarm-mode lookups.
                    ushort address = (ushort)ModbusHelper.DI_START_ADDRESS;
                    ushort dataNumber = 0x00A0;
                    string str = string.Empty;
                    byte[] modbusCmd;
                    byte[] temp1, temp2;

                    if (io.module.diCh > 0)
                    {
                        // Module IDs containing "DL30" skip the DI read, and diVal keeps its
                        // incoming value.
                        if (io.module.ID.IndexOf("DL30") < 0)
                        {
                            // read DI
                            if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // Fallback frame as hex text: slave address, the current address
                                // value, a two-byte start and a quantity of diCh. The listed IDs
                                // start at 0x0020 and the rest at 0x0000. For example, netAddress
                                // 1, address 2 and diCh 8 give "01 02 00 20 00 08".
                                if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, address, io.module.diCh);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, address, io.module.diCh);
                                // Turns the space-separated hex text into raw bytes before
                                // sending.
                                modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                                temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                                ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                                if (ret == 0)
                                {
                                    // Byte 3 is taken as the first data byte, after slave address,
                                    // function code and byte count. Only the first eight inputs
                                    // reach diVal.
                                    diVal = (short)(temp1[3] & 0xFF);

                                    p.responseTime = wait_time;
                                    p.rec = Protocol.ModbusByteToStr(temp1, length);
                                    ret = CIO.OK;
                                }
                                else
                                {
                                    p.responseTime = wait_time;
                                    p.rec = Protocol.ModbusByteToStr(temp1, length);
                                }
                            }
                            else
                            {
                                temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                                // With a command found, the coil read asks for diCh bits, and the
                                // first returned byte holds the first eight of them.
                                ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, (short)io.module.diCh, 1, temp1);

                                if (ret == 0)
                                {
                                    diVal = (short)(temp1[0] & 0xFF);
                                    ret = CIO.OK;
                                }
                            }
                        }
                    }

                    // The DO stage runs only for modules with output channels. Otherwise doVal
                    // keeps its incoming value on this path.
                    if (io.module.doCh > 0)
                    {
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DO_STATUS";
                        if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Setting address to 1 puts function code 01 (Read Coils) in the
                            // second frame byte. The start-address choice is the reverse of the DI
                            // stage: the listed IDs start at 0x0000 and all others at 0x0020.
                            address = 1;
                            if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("DL30") >= 0
                                || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0
                                || io.module.ID.IndexOf("CL203") >= 0)
                                p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, address, io.module.doCh);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, address, io.module.doCh);

                            modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                            temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                            ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                            if (ret == 0)
                            {
                                // As in the DI stage, only the first data byte is kept, so at most
                                // eight outputs are reported.
                                doVal = (short)(temp1[3] & 0xFF);

                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length); ;
                                ret = CIO.OK;
                            }
                            else
                            {
                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                            }
                        }
                        else
                        {
                            temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                            ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, (short)io.module.doCh, 1, temp1);
                            if (ret == 0)
                            {
                                doVal = (short)(temp1[0] & 0xFF);
                                ret = CIO.OK;
                            }
                        }
                    }

                    // Module IDs containing "DL", "CL" or "XV" skip the alarm-mode read. For them
                    // AlarmStatus keeps its incoming value and no description is updated.
                    if ((io.module.ID.IndexOf("DL") < 0) && (io.module.ID.IndexOf("CL") < 0) && (io.module.ID.IndexOf("XV") < 0))
                    {
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_ALARM_MODE";
                        if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 1;
                            if (io.module.ID.IndexOf("DL302") >= 0 || io.module.ID.IndexOf("DL301") >= 0 || io.module.ID.IndexOf("DL303") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            {
                                // Reads two coils starting at 0x0105: "AA 01 01 05 00 02" with
                                // address forced to 1 above.
                                p.cmd = string.Format("{0:X2} {1:X2} 01 05 00 02", io.netAddress, address);
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 05 00 02", io.netAddress, address);
                            }

                            modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                            temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                            ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                            if (ret == 0)
                            {
                                // Decodes the two coil bits. 0x03 gives Latch (2); otherwise a
                                // clear bit 0 gives Disable (0) and a set bit 0 gives Momentary
                                // (1). For example, 0x02 gives Disable and 0x01 gives Momentary.
                                if (temp1[3] == 3)
                                    AlarmStatus = 2;
                                else if ((temp1[3] & 1) == 0)
                                    AlarmStatus = 0;
                                else
                                    AlarmStatus = 1;

                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                                ret = CIO.OK;
                            }
                            else
                            {
                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                            }
                        }
                        else
                        {
                            temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                            temp2 = new byte[WORDUtil.MAX_WORD_SIZE];
                            // Reads two bits into temp1. Utility.toBinary then splits the first
                            // byte into temp2, one entry per bit.
                            ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, 2, 1, temp1);
                            if (ret == 0)
                            {
                                Utility.toBinary((uint)temp1[0], 2, temp2);
                                // The first bit clear means Disable. Otherwise the second bit
                                // picks Momentary (clear) or Latch (set).
                                if (temp2[0] == 0) AlarmStatus = 0;
                                else
                                {
                                    if (temp2[1] == 0) AlarmStatus = 1;
                                    else AlarmStatus = 2;
                                }
                                ret = CIO.OK;
                            }
                        }
                        p.cmdType = -1;
                        // The description is written even when the read failed, using whatever
                        // AlarmStatus holds at that point.
                        setting = modeArr[AlarmStatus];
                        io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", setting);
                    }
                    break;
            }
            // On Modbus this is the status of the last stage that ran, or CIO.OK if no stage ran.
            return ret;
        }

        /// <summary>
        /// Same flow and outputs as GetSimpleAI_AlarmConfig, with three differences. p.cmdType
        /// starts at -1. The DCON rewrite is also skipped for IDs containing "iSN10" and for
        /// "7026". On Modbus, the listed IDs skip the description update, while the others set
        /// cmdType 10 before updating it.
        /// </summary>
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            short length = 0;
            short wait_time = 0, ret = CIO.OK;
            Object temp = null;
            string CMD = string.Empty, getCMD = string.Empty, newCMD = string.Empty;
            string setting;
            short pointer = 0;

            string[] modeArr = { "Disable", "Momentary", "Latch" };
            p.cmdType = -1;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";


            // DCON covers -1 and 0, and Modbus covers the three ModbusPara cases. Other values
            // return CIO.OK without touching the outputs.
            switch (io.useProtocol)
            {
                case -1:
                case 0:  /* DCON ASC */ ;
                        string tmpCmd = string.Empty;
                        string ans = string.Empty;

                        if (io.module.moduleType == CIO.AI)
                        {
                            tmpCmd = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        else
                        {
                            tmpCmd = string.Format("${0:X2}DI", io.netAddress);
                        }

                        // The query is recorded before any command-list lookup, so p.cmd is set
                        // even when the method returns NOT_SUPPORT_CMD.
                        p.cmd = tmpCmd;
                        //Because module v1.6.0 GET_SIMPLE_AI_ALARM_DIO_STATUS can't return correct DO value, redefine the cmd.
                        if (io.hasOfflineCmdList == false)  // jump it  when sort listCmd that will be error
                        {
                            pointer = -1;
                            getCMD = string.Empty;
                            // The fixed answer "!0100000" gives these modules alarm mode 0 and
                            // zero DO/DI without reading the command list.
                            if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                            {
                                ans = "!0100000";
                                doVal = 0;
                            }
                            else
                            {
                                getCMD = "SET_ALARM_STATUS";
                                setting = io.GetCmd(getCMD, ref pointer);
                                if (setting == string.Empty || pointer < 0)  /* NO CMD IN FILE!!! */
                                {
                                    return Ecode.NOT_SUPPORT_CMD;//15;
                                }
                                else
                                {
                                    // Same derivation as above: for "40DA21F" (length 7),
                                    // Substring(4, 2) is "21", which gives 33.
                                    String strHex = setting.Substring(setting.Length - 3, 2);
                                    Document.TLog(io.module.ID, getCMD, setting, strHex);

                                    int iPort = 0;

                                    iPort = (int)Convert.ToInt32(strHex, 16);

                                    temp = (char)((byte)((setting.Length <= 2) ? io.netAddress : iPort));

                                    string tmpStr = temp.ToString();

                                    // Same mapping from the stored command to a preset answer: 'D'
                                    // at index 2 gives mode 0, an 'M' gives 1, an 'L' gives 2.
                                    if (setting.Substring(2, 1) == "D")
                                        ans = "!0100000";
                                    else if (setting.IndexOf("M") >= 0)
                                        ans = "!0110000";
                                    else if (setting.IndexOf("L") >= 0)
                                        ans = "!0120000";

                                    doVal = 0;
                                }
                            }
                            doVal = 0;
                        }
                        // No traffic when offline, and the preset ans is parsed as the reply.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref length, tmpCmd, ref ans, ref wait_time);
                        }
                    length = (short)ans.Length;
                    if (ret == 0)
                    {
                        p.responseTime = wait_time;
                        p.rec = ans;

                        // For "!0120000", AlarmStatus is 2, and DO and DI are 0.
                        if (ans.Length > 0 && ans[0] == '!')
                        {
                            AlarmStatus = (short)System.Convert.ToInt16(ans.Substring(3, 1), 16);
                            doVal = (short)System.Convert.ToInt16(ans.Substring(4, 2), 16);
                            diVal = (short)System.Convert.ToInt16(ans.Substring(6, 2), 16);

                            if (io.hasOfflineCmdList == false) // jump it  when sort listCmd that will be error
                            {
                                pointer = -1;
                                CMD = string.Empty;
                                // I-87002 and tAD4P2C2 don't need reset
                                if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID.IndexOf("iSN10") >= 0 || io.module.ID == "7026")
                                {
                                    ;
                                }
                                else
                                {
                                    getCMD = "SET_ALARM_STATUS";
                                    CMD = io.GetCmd(getCMD, ref pointer); //pointer is index

                                    // Set new cmd   GetCmd to UpdateCmd
                                    if (AlarmStatus == 0)
                                        CMD = "40DA21F"; //I-87K no chance for "40DA21F"
                                    else if (AlarmStatus == 1)
                                        CMD = "40EAM21F";//I-87K,I-87K2,I-E7000,XV300 no chance for "40EAM21F"
                                    else
                                        CMD = "40EAL21F";//I-87K,I-87K2,I-E7000,XV300 no chance for "40EAL21F"
                                    // Writes the command for the mode just read into the same list
                                    // index, keeping the stored entry and its description in step
                                    // with the module.
                                    newCMD = io.UpdateCmd(ref pointer, getCMD, CMD);
                                    setting = modeArr[AlarmStatus];
                                    io.UpdateDescr(ref io, getCMD, setting);
                                }

                                doVal = 0;
                            }
                            doVal = 0;
                        }
                        else
                            ret = Ecode.DCON_SYSTEM_ERROR; // Return conditions error

                    }
                    break;
                case (int)ModbusPara.ASCII:
                case (int)ModbusPara.RTU:
                case (int)ModbusPara.TCP:
                    // The three Modbus stages below match GetSimpleAI_AlarmConfig. p and ret end
                    // up describing the last stage that ran.
                    p = new CmdDebug("");
                    p.cmdType = -1;
                    p.cmdName = "SIMPLE_AI_DI_STATUS";
                    ushort address = (ushort)ModbusHelper.DI_START_ADDRESS;
                    ushort dataNumber = 0x00A0;
                    string str = string.Empty;
                    byte[] modbusCmd;
                    byte[] temp1, temp2;

                    if (io.module.diCh > 0)
                    {
                        if (io.module.ID.IndexOf("DL30") < 0)
                        {
                            // read DI
                            if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // The DI fallback starts at 0x0020 for the listed IDs and at
                                // 0x0000 otherwise, with diCh as the quantity.
                                if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, address, io.module.diCh);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, address, io.module.diCh);
                                modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                                temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                                ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                                if (ret == 0)
                                {
                                    // Takes the first data byte of the reply, so the first eight
                                    // inputs.
                                    diVal = (short)(temp1[3] & 0xFF);

                                    p.responseTime = wait_time;
                                    p.rec = Protocol.ModbusByteToStr(temp1, length);
                                    ret = CIO.OK;
                                }
                                else
                                {
                                    p.responseTime = wait_time;
                                    p.rec = Protocol.ModbusByteToStr(temp1, length);
                                }
                            }
                            else
                            {
                                temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                                ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, (short)io.module.diCh, 1, temp1);

                                if (ret == 0)
                                {
                                    diVal = (short)(temp1[0] & 0xFF);
                                    ret = CIO.OK;
                                }
                            }
                        }
                    }

                    if (io.module.doCh > 0)
                    {
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DO_STATUS";
                        if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // With address 1 in the second byte, the frame is a Read Coils request
                            // for doCh outputs.
                            address = 1;
                            if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("DL30") >= 0
                                || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0
                                || io.module.ID.IndexOf("CL203") >= 0)
                                p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, address, io.module.doCh);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, address, io.module.doCh);

                            modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                            temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                            ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                            if (ret == 0)
                            {
                                doVal = (short)(temp1[3] & 0xFF);

                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length); ;
                                ret = CIO.OK;
                            }
                            else
                            {
                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                            }
                        }
                        else
                        {
                            temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                            ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, (short)io.module.doCh, 1, temp1);
                            if (ret == 0)
                            {
                                doVal = (short)(temp1[0] & 0xFF);
                                ret = CIO.OK;
                            }
                        }
                    }

                    // The alarm mode is read only for IDs without "DL", "CL" or "XV" in them.
                    if ((io.module.ID.IndexOf("DL") < 0) && (io.module.ID.IndexOf("CL") < 0) && (io.module.ID.IndexOf("XV") < 0))
                    {
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_ALARM_MODE";
                        if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref address, ref dataNumber))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 1;
                            if (io.module.ID.IndexOf("DL302") >= 0 || io.module.ID.IndexOf("DL301") >= 0 || io.module.ID.IndexOf("DL303") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            {
                                // Reads two coils at 0x0105, the same frame on both branches.
                                p.cmd = string.Format("{0:X2} {1:X2} 01 05 00 02", io.netAddress, address);
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 05 00 02", io.netAddress, address);
                            }

                            modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                            temp1 = new byte[ModbusHelper.BUFFER_SIZE];
                            ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp1, ref wait_time);
                            if (ret == 0)
                            {
                                // 0x03 gives 2, an even byte gives 0 and any other odd byte gives
                                // 1.
                                if (temp1[3] == 3)
                                    AlarmStatus = 2;
                                else if ((temp1[3] & 1) == 0)
                                    AlarmStatus = 0;
                                else
                                    AlarmStatus = 1;

                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                                ret = CIO.OK;
                            }
                            else
                            {
                                p.responseTime = wait_time;
                                p.rec = Protocol.ModbusByteToStr(temp1, length);
                            }
                        }
                        else
                        {
                            temp1 = new byte[WORDUtil.MAX_WORD_SIZE];
                            temp2 = new byte[WORDUtil.MAX_WORD_SIZE];
                            // Two bits are requested, and temp2 receives them one per entry after
                            // toBinary.
                            ret = ModFun.modReadCoils(io, ref p, (ushort)address, (ushort)dataNumber, 2, 1, temp1);
                            if (ret == 0)
                            {
                                Utility.toBinary((uint)temp1[0], 2, temp2);
                                if (temp2[0] == 0) AlarmStatus = 0;
                                else
                                {
                                    if (temp2[1] == 0) AlarmStatus = 1;
                                    else AlarmStatus = 2;
                                }
                                ret = CIO.OK;
                            }
                        }
                        // For these IDs AlarmStatus is still returned, but no description is
                        // stored and p.cmdType stays -1.
                        if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101" || io.module.ID == "7026")
                        {
                            ;
                        }
                        else
                        {
                            // The description is written even if the read failed, from AlarmStatus
                            // as it stands.
                            p.cmdType = 10;
                            setting = modeArr[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", setting);
                        }

                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the DO state as one number into dOVal and splits it into one entry per output
        /// channel in bitArr. The caller must supply bitArr with room for io.module.doCh entries.
        /// Unlike the alarm-status methods, it always sends the query and has no offline path.
        /// </summary>
        public static short GetMulti_AI_DOStatus
            (
            CIO io,
            ref CmdDebug p,
            ref short dOVal,
            byte[] bitArr
            )
        {
            short length = 0;
            short wait_time = 0, ret = CIO.OK;
            short dataNumber = 0;
            int addr = -1;
            string getCmd = string.Empty;
            string newCmd = string.Empty;

            p.cmdType = -1;
            p.cmdName = "MULTI_AI_DIO_STATUS";
            // Result of DIOProtocol.toByte on the DO channel count, used as the number of reply
            // bytes combined into dOVal on Modbus.
            dataNumber = DIOProtocol.toByte(io.module.doCh);

            switch (io.useProtocol)
            {
                case -1:
                case 0:  /* DCON ASC */ ;
                    string cmd = string.Empty;
                    string ans = string.Empty;
                    if (io.module.moduleType == CIO.AI)
                    {
                        cmd = string.Format("@{0:X2}DI", io.netAddress);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}DI", io.netAddress);
                    }
                    p.cmd = cmd;
                    // Always sends the query. There is no offline preset here, so ans is whatever
                    // doDCONCmd returns.
                    ret = io.doDCONCmd(p, ref length, cmd, ref ans, ref wait_time);
                    if (ret == 0)
                    {
                        p.responseTime = wait_time;
                        p.rec = ans;

                        if (ans[0] == '!')
                        {
                            // Characters 3–4 are read here as two hex digits. For a reply whose
                            // characters 3–4 are "0A", dOVal is 10.
                            dOVal = (short)System.Convert.ToInt16(ans.Substring(3, 2), 16);
                            // Spreads dOVal into bitArr, one entry per DO channel.
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);
                            ret = CIO.OK;
                        }
                        else
                            ret = Ecode.DCON_SYSTEM_ERROR; // Return conditions error
                    }
                    break;
                case (int)ModbusPara.ASCII:
                case (int)ModbusPara.RTU:
                case (int)ModbusPara.TCP:
                    // Defaults that GetModbusCmd may replace by ref with the configured start
                    // address and bit count.
                    ushort startAddress = (ushort)ModbusHelper.DO_START_ADDRESS;
                    ushort MaxNumber = (ushort)ModbusHelper.MAX_BITS_NUMBER;
                    string str = string.Empty;
                    byte[] modbusCmd, temp;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref startAddress, ref MaxNumber))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Fallback frame with the current startAddress value as the second byte,
                        // start 0x0000 and doCh as the quantity.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, startAddress, io.module.doCh);
                        modbusCmd = Protocol.ModbusStrToByte(p.cmd);
                        temp = new byte[ModbusHelper.BUFFER_SIZE];
                        ret = io.doModbusCmd(p, (short)modbusCmd.Length, modbusCmd, ref length, temp, ref wait_time);
                        if (ret == 0)
                        {
                            dOVal = 0;
                            int i;
                            // Joins the data bytes starting at index 3, lowest byte first. With
                            // dataNumber 2, temp[3] = 0x34 and temp[4] = 0x12 give 0x1234 = 4660.
                            for (i = 0; i < dataNumber; i++)
                                dOVal += (short)((temp[3 + i] & 0xFF) << i * 8);
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);

                            p.responseTime = wait_time;
                            p.rec = Protocol.ModbusByteToStr(temp, length);
                            ret = CIO.OK;
                        }
                        else
                        {
                            p.responseTime = wait_time;
                            p.rec = Protocol.ModbusByteToStr(temp, length);
                        }
                    }
                    else
                    {
                        byte[] tempByte = new byte[WORDUtil.MAX_WORD_SIZE];
                        // modReadCoils fills tempByte from index 0, so the loop below starts there
                        // rather than at 3.
                        ret = ModFun.modReadCoils(io, ref p, startAddress, MaxNumber, io.module.doCh, dataNumber, tempByte);
                        if (ret == 0)
                        {
                            dOVal = 0;
                            int i;
                            for (i = 0; i < dataNumber; i++)
                                dOVal += (short)(tempByte[i] << i * 8);
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);
                        }
                    }
                    break;
            }
            // Holds the send or read status. On DCON it is DCON_SYSTEM_ERROR when the reply does
            // not start with '!'.
            return ret;
        }
    }
}
